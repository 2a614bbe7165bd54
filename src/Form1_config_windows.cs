/*
 * Drives the test-configuration panel and the display helpers around it for the main form.
 * click_test_config_bt is reached from several buttons and a menu item. It closes popups, checks a
 * remote link status and may stop it, reloads and validates parameters, then centers
 * PN_PERF_TEST_CONFIG over the form; set_config_win_invisible hides the panel by parking it
 * off-screen. Other methods recolor certification tree nodes, switch rich-text fonts and colors,
 * lay out the DUT command-response area, write a test summary into RTB_SUMMARY, and map item keys
 * onto Module1.CERTI_SKT_* flags. State is shared through static fields of Module1, PrjData and
 * SharedData rather than through return values.
 */
namespace LoRa {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class Form1 : Form {

        /// <summary>
        /// Walks the children of treeNode depth first and sets each child's ForeColor. The checks
        /// run in a fixed order, and each later match overwrites the earlier color: setColor when
        /// testedItem contains the node's Text or Name, then green for "- Testing" nodes, then gray
        /// for disabled items. A node that is both tested and disabled therefore ends up gray. The
        /// node passed in is never recolored itself; only its descendants are.
        /// </summary>
        private void
        set_certi_tested_item_color(TreeNode treeNode, string testedItem, Color setColor)
        {
            IEnumerator temp = null;

            TreeNode tempNode = null;

            // Any exception raised while walking this level is caught and discarded below. The
            // nodes already visited keep their new colors, and the rest of this level is left
            // untouched.
            try
            {
                temp = treeNode.Nodes.GetEnumerator();

                while (temp.MoveNext())
                {
                    int item_exist = 0;

                    tempNode = (TreeNode)temp.Current;

                    // Matching is substring-based in this direction, so testedItem can hold many
                    // names at once. For example, testedItem "4.1 4.2" marks a node whose Text is
                    // "4.2".
                    if ( testedItem.Contains(tempNode.Text) || testedItem.Contains(tempNode.Name))
                    {
                        tempNode.ForeColor = setColor;
                        item_exist = 1;
                    }

                    // This check comes after the tested-color check, so a "- Testing" node shows
                    // green even if it also matches testedItem. The gray rules below still
                    // override it.
                    if (tempNode.Text.Contains("- Testing"))
                    {
                        Color setColor_excuting_test = Color.Green;
                        tempNode.ForeColor = setColor_excuting_test;
                        item_exist = 1;
                    }

                    // The version check reads the label text, so "1.0.2" or "1.0.3" anywhere in it
                    // selects this rule. Because this is tested first, the "1.0.4" branch is
                    // reached only when neither appears. The gray rule here also needs the region
                    // label to contain "EU".
                    if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                    {
                        if (LB_CFG_REGION.Text.Contains("EU"))
                        {
                            // With CK_CERT_OPT_DR unchecked, nodes whose Text contains "Optional"
                            // are grayed; with CK_CERT_ADR unchecked, nodes whose Text contains
                            // "5.8" are grayed. Either condition alone is enough.
                            if (   (!CK_CERT_OPT_DR.Checked && tempNode.Text.Contains("Optional"))
                                || (!CK_CERT_ADR.Checked && tempNode.Text.Contains("5.8")))
                            {
                                Color setColor_disable_test = Color.Gray;
                                tempNode.ForeColor = setColor_disable_test;
                                item_exist = 1;
                            }
                        }
                    }
                    else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                    {
                        bool test_item_disable;
                        Color used_color;

                        // For "1.0.4" the disable decision is delegated to
                        // Module1.get_disable_item_in_all_certi, using the region label, the node
                        // itself and the CB_OTAA_ABP selection. A true result grays the node.
                        test_item_disable = Module1.get_disable_item_in_all_certi(LB_CFG_REGION.Text, tempNode, CB_OTAA_ABP.Text);

                        if (test_item_disable == true)
                        {
                            used_color = Color.Gray;
                            tempNode.ForeColor = used_color;
                            item_exist = 1;
                        }
                    }

                    // Recursing with the same testedItem and setColor colors the whole subtree.
                    // The recursive call has its own try, so an exception deep in a subtree ends
                    // only that level's walk, and this loop carries on with the next sibling.
                    if (tempNode.Nodes.Count > 0)
                    {
                        set_certi_tested_item_color(tempNode, testedItem, setColor);
                    }
                }
            } catch (Exception)
            {

            }
        }

        /// <summary>
        /// Brings the config panel to the top of the z-order and centers it on the form's outer
        /// size, storing the computed top-left in Module1.gConfig_win_x/y. Each term is halved with
        /// integer division: a 1200x800 form and a 600x400 panel give (600-300, 400-200) = (300,
        /// 200). The position is always recomputed here, never read back from the stored values.
        /// </summary>
        private void
        set_config_win_visible()
        {
            this.PN_PERF_TEST_CONFIG.BringToFront();

            Point my_point;

            Module1.gConfig_win_x = this.Size.Width / 2 - PN_PERF_TEST_CONFIG.Size.Width / 2;
            Module1.gConfig_win_y = this.Size.Height / 2 - PN_PERF_TEST_CONFIG.Size.Height / 2;

            my_point = new Point(Module1.gConfig_win_x, Module1.gConfig_win_y);

            PN_PERF_TEST_CONFIG.Location = my_point;
        }


        /// <summary>
        /// Hides the panel without touching Visible: it is sent to the back and moved past the left
        /// edge and below the bottom of the form. Its current location is saved in
        /// Module1.gConfig_win_x/y first. For a 600-wide panel on an 800-high form, the new
        /// location is (-1210, 810).
        /// </summary>
        private void
        set_config_win_invisible()
        {
            this.PN_PERF_TEST_CONFIG.SendToBack();

            Point my_point;

            Module1.gConfig_win_x = PN_PERF_TEST_CONFIG.Location.X;
            Module1.gConfig_win_y = PN_PERF_TEST_CONFIG.Location.Y;

            my_point = new Point(-PN_PERF_TEST_CONFIG.Size.Width * 2 - 10, this.Height + 10);

            PN_PERF_TEST_CONFIG.Location = my_point;
        }

        /// <summary>
        /// Shared by the click handlers below. Apart from closing the wait window and popup, it
        /// does nothing unless Module1.gAtest_flag is 0. The status defaults to "NOT", so with no
        /// connection the running prompt is skipped and the not-connected warning appears instead.
        /// The panel still opens afterwards.
        /// </summary>
        private unsafe void
        click_test_config_bt()
        {
            string LA_test_status = null;

            remov_wait_win();

            close_my_popup();

            if (Module1.gAtest_flag == 0)
            {
                LA_test_status = "NOT";
                if (Module1.gRWC5020_IsConnected != 0)
                {
                    // The remote status is queried only when the connection flag is nonzero. The
                    // command text is built from Module1.lora_read_link_status with new
                    // string(...).
                    LA_test_status = query_remote_cmd(new string(Module1.lora_read_link_status), 3000);
                }

                // Answering No returns before any parameter work, so the panel stays hidden and
                // the remote activity keeps running. Yes sends the stop command (again only when
                // connected) and falls through to the setup below.
                if (LA_test_status.Contains("RUNNING"))
                {
                    DialogResult answer = MessageBox.Show("The LinkAnalyzer is already running with a DUT\nIn order to configure parametersLinkAnalyzer must be stopped\n\nIf you click [YES] LinkAnalyzer will be stopped and you can configure parameters.\nIf you click [No] the activation will be kept and you cannot configure parameters", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (answer == DialogResult.No)
                    {
                        return;
                    }
                    else if (answer == DialogResult.Yes)
                    {
                        if (Module1.gRWC5020_IsConnected != 0)
                        {
                            query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
                        }
                    }
                }
                else
                {
                    // Reached when the status lacks "RUNNING". The warning shows only when the
                    // status also lacks "STOPPED" and contains "NOT", as the default value does.
                    // It does not stop the panel from opening.
                    if (!LA_test_status.Contains("STOPPED") && LA_test_status.Contains("NOT"))
                    {
                        MessageBox.Show("RWC5020x is not connected\nPlease confirm the RWC5020x is connected\nWithout connection, configuation the parameters can not be effective");
                    }
                }


                // Protocol parameters are reloaded through open_ini_prot_params only when
                // PrjData.DutName is not the literal "NONE" and the selected tab pair is not
                // utility/MFG. The empty branch skips the reload for that pair.
                if (!PrjData.DutName.Equals("NONE"))
                {
                    if ( TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {

                    }
                    else
                    {
                        open_ini_prot_params();
                    }

                }

                // Validation and panel setup run before set_config_win_visible, so the panel is
                // centered and brought forward only after its contents are prepared.
                validate_all_key_values();
                setup_cfg_win_params_and_pos();

                this.set_config_win_visible();
            }
        }


        /// <summary>
        /// This handler and the six after it all call click_test_config_bt. Every config entry
        /// point therefore goes through the same running-status check and setup.
        /// </summary>
        private void BT_UTIL_FUOTA_CFG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        private void BT_NST_GW_TEST_CFG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();            
        }

        private void BT_EU_CERTI_CONFIG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        private void BT_LINK_ANA_CFG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        private void testConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        private void BT_UTIL_MFG_CFG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        private void BT_UTIL_LBT_CFG_Click(object sender, EventArgs e)
        {
            this.click_test_config_bt();
        }

        /// <summary>
        /// These three MFG combo handlers call changed_nst_params first and then
        /// setup_cfg_win_params_and_pos, so the panel setup always follows the parameter change.
        /// </summary>
        private void CB_MFG_MAC_ON_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        private void CB_MFG_PL_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        private void CB_MFG_SIG_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        /// <summary>
        /// Each tick raises Module1.gFadeCnt by 0.05 and copies it into the form's Opacity;
        /// starting from 0, that takes about 20 ticks. Once the count reaches 1.0 the form becomes
        /// fully opaque, PN_FACE_IMG is shown, Module1.g_face_image_cnt is set to 2,
        /// timer_face_show starts and this timer stops. The fade therefore runs once per start of
        /// timerFadeIn.
        /// </summary>
        private void timerFadeIn_Tick(object sender, EventArgs e)
        {

            Module1.gFadeCnt = (float)(Module1.gFadeCnt + 0.05);
            if (Module1.gFadeCnt >= 1.0f)
            {
                Opacity = 1;
                timerFadeIn.Enabled = false;
                PN_FACE_IMG.Visible = true;
                Module1.g_face_image_cnt = 2;

                timer_face_show.Start();

                timerFadeIn.Stop();
                timerFadeIn.Enabled = false;
            } else
            {
                Opacity = Module1.gFadeCnt;
            }
        }

        /// <summary>
        /// Applies myColor to the current selection of all four rich text boxes in one call, so
        /// they stay in step.
        /// </summary>
        private void
        set_myRtbText_fcolor(Color myColor)
        {
            richTextBox1.SelectionColor = myColor;
            RTB_TMP.SelectionColor = myColor;
            RTB_LOG.SelectionColor = myColor;
            RTB_MFG.SelectionColor = myColor;
        }

        /// <summary>
        /// This and the helpers below replace the selection font of richTextBox1 and RTB_TMP
        /// together, each time with a new Font object measured in points. set_mytext_fsize,
        /// set_mytext_head and set_mytext_regular take the size from the caller; the others use
        /// fixed sizes.
        /// </summary>
        private void
        set_mytext_fsize(float fsize)
        {
            richTextBox1.SelectionFont = new Font("Consolas", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont      = new Font("Consolas", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_mytext_head(float fsize)
        {
            richTextBox1.SelectionFont = new Font("Calibri", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont      = new Font("Calibri", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_mytext_regular(float fsize)
        {
            richTextBox1.SelectionFont = new Font("Consolas", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont      = new Font("Consolas", fsize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Unlike the other paired helpers, the two boxes get different sizes here: 8 points in
        /// richTextBox1 and 7 in RTB_TMP.
        /// </summary>
        private void
        set_linktext_regular()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new Font("Consolas", 7, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_mytext_underline()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_mytext_bold()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_mytext_summary()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new Font("Consolas", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        }

        /// <summary>
        /// Background-color counterpart of set_myRtbText_fcolor, but applied only to richTextBox1
        /// and RTB_TMP, not to RTB_LOG or RTB_MFG.
        /// </summary>
        private void
        set_mytext_bcolor(Color myColor)
        {
            richTextBox1.SelectionBackColor = myColor;
            RTB_TMP.SelectionBackColor = myColor;
        }



        /// <summary>
        /// The set_showtext_* helpers change only richTextBox1 and leave RTB_TMP's selection font
        /// as it was.
        /// </summary>
        private void
        set_showtext_regular()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_showtext_mid_bold()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        }


        private void
        set_showtext_10_regular()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private void
        set_showtext_11_bold()
        {
            richTextBox1.SelectionFont = new Font("Consolas", 11, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Lays out the spy log and DUT response boxes according to CK_SEND_CMD_2_DUT_CERTI, and
        /// syncs the DUT port labels with serialPort_dut. A hidden checkbox is forced unchecked
        /// first, so the split layout below requires the box to be both checked and visible.
        /// </summary>
        private void
        set_dut_ctrl_condi()
        {
            if (CK_SEND_CMD_2_DUT_CERTI.Visible == false)
            {
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            }

            if (CK_SEND_CMD_2_DUT_CERTI.Checked == true && CK_SEND_CMD_2_DUT_CERTI.Visible == true)
            {
                // With SharedData.DUTShellPop_Flag nonzero, the inline response box and popup
                // button are hidden; with 0, they are shown.
                if (SharedData.DUTShellPop_Flag == 0)
                {
                    RTB_RSP_FROM_DUT.Visible = true;
                    BT_POPUP_SHELL.Visible = true;
                } else
                {
                    RTB_RSP_FROM_DUT.Visible = false;
                    BT_POPUP_SHELL.Visible = false;
                }

                

                // RTB_SPY takes half of the form width less a fixed 828 pixels, and the response
                // box copies that size and sits directly to its right. For a 1828-wide form, both
                // boxes are 500 wide.
                this.RTB_SPY.Size = new Size((this.Width - 683 - 38 - 107) / 2, this.RTB_SPY.Size.Height);
                this.RTB_RSP_FROM_DUT.Size = new Size(this.RTB_SPY.Size.Width, this.RTB_SPY.Size.Height);
                

                this.RTB_RSP_FROM_DUT.Location = new Point(this.RTB_SPY.Location.X + this.RTB_SPY.Size.Width, this.RTB_RSP_FROM_DUT.Location.Y);

                // If the port is closed, open_rs232 is tried with serialPort_dut and the DUT RS232
                // controls. The second IsOpen check then fills the labels from the port or clears
                // them, covering both the already-open and the just-opened cases.
                if (serialPort_dut.IsOpen)
                {
                    this.LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    this.LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    this.LB_INFO_DUT_CONT_PORT_NAME.Text = this.LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    open_rs232(0x01, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                }

                if (serialPort_dut.IsOpen)
                {
                    this.LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    this.LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    this.LB_INFO_DUT_CONT_PORT_NAME.Text = this.LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    this.LB_DUT_PORT_NAME.Text = "";
                    this.LB_DUT_BRATE.Text = "";
                    this.LB_INFO_DUT_CONT_PORT_NAME.Text = this.LB_DUT_PORT_NAME.Text;
                }

                // When Module1.gDutCmdLoaded is 0, the user is told to load a command file.
                // Module1.gJumpedFromEuCerti is then set to 1, the DUT command panel is shown in
                // front, and load_dut_ctrl_file is called with an empty string.
                if (Module1.gDutCmdLoaded == 0)
                {
                    MessageBox.Show("To use specifed DUT control commands,\nLoad a your own Dut Command file.\n\n  [SETUP] > [Control DUT] > [Load User Cmds]");
                    Module1.gJumpedFromEuCerti = 1;
                    PN_DUT_CMD.BringToFront();
                    PN_DUT_CMD.Visible = true;
                    load_dut_ctrl_file("");
                }


            }
            else
            {
                // Unchecked or hidden: the response box and popup button are hidden, and RTB_SPY
                // takes the full width less 828 pixels (1000 for a 1828-wide form). The response
                // box gets half that width and is placed to its right while hidden.
                RTB_RSP_FROM_DUT.Visible = false;
                BT_POPUP_SHELL.Visible = false;
                this.RTB_SPY.Size = new Size(this.Width - 683 - 38 - 107, this.RTB_SPY.Size.Height);
                this.RTB_RSP_FROM_DUT.Size = new Size(this.RTB_SPY.Size.Width / 2, this.RTB_SPY.Size.Height);

                this.RTB_RSP_FROM_DUT.Location = new Point(this.RTB_SPY.Location.X + this.RTB_SPY.Size.Width, this.RTB_RSP_FROM_DUT.Location.Y);

                // No open attempt is made on this path; the labels only reflect whether the port
                // is already open.
                if (serialPort_dut.IsOpen)
                {
                    this.LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    this.LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    this.LB_INFO_DUT_CONT_PORT_NAME.Text = this.LB_DUT_PORT_NAME.Text;
                } else
                {
                    this.LB_DUT_PORT_NAME.Text = "";
                    this.LB_DUT_BRATE.Text = "";
                    this.LB_INFO_DUT_CONT_PORT_NAME.Text = this.LB_DUT_PORT_NAME.Text;
                }
            }


        }

        /// <summary>
        /// While TAB_LORA_CERTI is selected, any sub-tab other than TAB_CERTI_SKT forces the box
        /// unchecked. Clearing Checked from true raises CheckedChanged again, so this handler then
        /// runs once nested and set_dut_ctrl_condi runs twice. On other main tabs, the box keeps
        /// the user's choice.
        /// </summary>
        private void CK_SEND_CMD_2_DUT_CERTI_CheckedChanged(object sender, EventArgs e)
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) 
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                {

                }
                else
                {
                    CK_SEND_CMD_2_DUT_CERTI.Checked = false;
                }
            }

            set_dut_ctrl_condi();
        }

        /// <summary>
        /// Empties the DUT command grid (only when it has rows), blanks the vendor label, and calls
        /// load_dut_ctrl_file with an empty string.
        /// </summary>
        private void BT_CLEAR_DUT_CMD_Click(object sender, EventArgs e)
        {
            if (DGRID_DUT_CMD.RowCount > 0) DGRID_DUT_CMD.Rows.Clear();
            LB_PERF_DUT_VENDOR_NAME.Text = "";
            load_dut_ctrl_file("");
        }

        /// <summary>
        /// Appends a formatted summary block to RTB_SUMMARY for the given project type. The block
        /// holds a title with version, model, device, EUI, equipment and serial lines,
        /// begin/finish/elapsed lines, then a chart and a closing rule. The three date lines come
        /// from the PrjData fields picked by the switch; a case that sets nothing leaves them
        /// empty, so only the fixed lines are written.
        /// </summary>
        private void
        create_cert_perf_summary_info_face(_Certi_t Cert_idx)
        {
            string prefix_tested_mod_str = null;
            string prefix_tested_start_date = null;
            string prefix_tested_total_time = null;

            string main_title_str;
            string tested_begin_str;
            string tested_finish_str;
            string Total_tested_time_str;


            // Despite their names, prefix_tested_mod_str holds the begin-date label and
            // prefix_tested_start_date holds the finish-date label; prefix_tested_total_time holds
            // the elapsed-time label.
            prefix_tested_mod_str = "\t\tTest Begin Date\t\t:\t";
            prefix_tested_start_date = "\t\tTest Finish Date\t\t:\t";
            prefix_tested_total_time = "\t\tTotal Tested Time\t\t:\t";

            main_title_str = "";
            tested_begin_str = "";

            tested_finish_str = "";
            Total_tested_time_str = "";


            switch (Cert_idx)
            {
                case _Certi_t.EU_CERTI_PRJT:

                    // The certification titles end with a space because get_cert_version_str is
                    // appended to them below. Each case reads its own begin, finish and elapsed
                    // fields from PrjData.
                    main_title_str = "\tLoRa EU Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.EuTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.EuTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.EuElapsedTime + "\n\n";
                    break;


                case _Certi_t.US_CERTI_PRJT:
                    main_title_str = "\tLoRa US Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.UsTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.UsTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.UsElapsedTime + "\n\n";
                    break;


                case _Certi_t.AS_CERTI_PRJT:
                    main_title_str = "\tLoRa AS Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.AsTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.AsTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.AsElapsedTime + "\n\n";
                    break;


                case _Certi_t.KR_CERTI_PRJT:
                    main_title_str = "\tLoRa KR Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.KrTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.KrTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.KrElapsedTime + "\n\n";
                    break;

                case _Certi_t.IN_CERTI_PRJT:
                    main_title_str = "\tLoRa IN Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.InTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.InTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.InElapsedTime + "\n\n";
                    break;


                case _Certi_t.SKT_CERTI_PRJ:
                    main_title_str = "\tLoRa SKT Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.SkTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.SkTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.SkElapsedTime + "\n\n";
                    break;


                // TRACING_CERTI_PRJ sets no strings, so its title is just the version string and
                // the date lines stay blank.
                case _Certi_t.TRACING_CERTI_PRJ:

                    break;

                // For PERF_PRJT the text depends on the selected tabs, not on Cert_idx alone.
                // Three sub-tabs of TAB_PERF are matched (PER, LBT and GW auto-test), plus the
                // FUOTA sub-tab under TAB_UTIL. With any other tab pair, every string stays empty.
                case _Certi_t.PERF_PRJT:
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                    {
                        main_title_str = "\tSENSITIVITY & POWER TEST RESULT\n\n\n";
                        tested_begin_str = prefix_tested_mod_str + PrjData.PerfTestBeginDate + "\n";
                        tested_finish_str = prefix_tested_start_date + PrjData.PerfTestFinishDate + "\n";
                        Total_tested_time_str = prefix_tested_total_time + PrjData.PerfPerElasedTime + "\n\n";
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                    {
                        main_title_str = "\t\tLBT TEST RESULT\n\n\n";
                        tested_begin_str = prefix_tested_mod_str + PrjData.PerfLbtBeginDate + "\n";
                        tested_finish_str = prefix_tested_start_date + PrjData.PerfLbtFinishDate + "\n";
                        Total_tested_time_str = prefix_tested_total_time + PrjData.PerfLbtElasedTime + "\n\n";
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    {
                        main_title_str = "\tGW V2 NON-REGRESSION TEST RESULT\n\n\n";
                        tested_begin_str = prefix_tested_mod_str + PrjData.PerfNonRegBeginDate + "\n";
                        tested_finish_str = prefix_tested_start_date + PrjData.PerfNonRegFinishDate + "\n";
                        Total_tested_time_str = prefix_tested_total_time + PrjData.PerfNonRegElasedTime + "\n\n";
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                    {
                        main_title_str = "\tLoRaWAN FUOTA TEST RESULT\n\n\n";
                        tested_begin_str = prefix_tested_mod_str + PrjData.FotrTestBeginDate + "\n";
                        tested_finish_str = prefix_tested_start_date + PrjData.FotrTestFinishDate + "\n";
                        Total_tested_time_str = prefix_tested_total_time + PrjData.FotrElapsedTime + "\n\n";
                    }
                    break;

                
                case _Certi_t.FUOTA_CERTI_PRJ:

                    main_title_str = "\tLoRa FUOTA Certification ";
                    tested_begin_str = prefix_tested_mod_str + PrjData.FotcTestBeginDate + "\n";
                    tested_finish_str = prefix_tested_start_date + PrjData.FotcTestFinishDate + "\n";
                    Total_tested_time_str = prefix_tested_total_time + PrjData.FotcElapsedTime + "\n\n";
                    break;

            }


            // The version string is appended in every case. The performance titles already end in
            // three newlines, so for them it lands on its own line below the title.
            main_title_str += get_cert_version_str(Cert_idx) + "\n\n\n";


            // Each AppendText is preceded by its own SelectionFont, so every segment gets its
            // intended size: 14 bold for the leading blank lines, 16 bold for the title, then 14
            // and 13 regular for the rule and the detail lines.
            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 14, System.Drawing.FontStyle.Bold);

            RTB_SUMMARY.AppendText("\n\n\n\n\n\t\t");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 16, System.Drawing.FontStyle.Bold);
            RTB_SUMMARY.AppendText(main_title_str);


            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 14, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\t\tTested Model Name\t\t:\t" + PrjData.PrjName + "\n");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\t\tTested Device Name\t:\t" + PrjData.DutName + "\n");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            // The "0x" prefix is added here; it is not taken from gTestedDevEUI.
            RTB_SUMMARY.AppendText("\t\tDevice EUI        \t:\t0x" + gTestedDevEUI + "\n");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);


            // The second equipment name is added whenever TAB_PERF_SUB has TAB_PERF_GW_AUTO_TEST
            // selected, regardless of Cert_idx or the main tab.
            if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_GW_AUTO_TEST)
            {
                RTB_SUMMARY.AppendText("\t\tTest Equipment\t\t:\t" + LB_RWC5020x.Text + ", RWC2020A\n");
            } else
            {
                RTB_SUMMARY.AppendText("\t\tTest Equipment\t\t:\t" + LB_RWC5020x.Text + "\n");
            }

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\t\t Serial Number\t\t:\t" + gUSED_EQUIP_SN + "\n");

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText(tested_begin_str);

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText(tested_finish_str);

            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 13, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText(Total_tested_time_str);

            // The chart is inserted after the elapsed-time line and before the pause and closing
            // rule, which keeps it inside the summary block.
            add_chart_graph(20, 2001);


            Module1.Sleep(1000);
            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 14, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

            // The block ends with a form-feed character written in a small font. The box then
            // scrolls to the caret so the newest text is in view.
            RTB_SUMMARY.SelectionFont = new System.Drawing.Font("Calibri", 8.25f, System.Drawing.FontStyle.Regular);
            RTB_SUMMARY.AppendText("\f");
            RTB_SUMMARY.ScrollToCaret();

        }


        /// <summary>
        /// Sets the Module1.CERTI_SKT_* flag whose key occurs in item to checked_. Matching is by
        /// substring and the chain stops at the first hit, so "... SKT_CERTI_19_3 ..." sets only
        /// CERTI_SKT_19_3_CK.
        /// </summary>
        private void
        Check_SkCerti_Test_Item(string item, bool checked_)
        {
            if (item.Contains("SKT_CERTI_01_1"))
            {
                Module1.CERTI_SKT_01_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_02_1"))
            {
                Module1.CERTI_SKT_02_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_03_1"))
            {
                Module1.CERTI_SKT_03_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_04_1"))
            {
                Module1.CERTI_SKT_04_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_05_1"))
            {
                Module1.CERTI_SKT_05_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_06_1"))
            {
                Module1.CERTI_SKT_06_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_07_1"))
            {
                Module1.CERTI_SKT_07_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_08_1"))
            {
                Module1.CERTI_SKT_08_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_09_1"))
            {
                Module1.CERTI_SKT_09_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_10_1"))
            {
                Module1.CERTI_SKT_10_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_11_1"))
            {
                Module1.CERTI_SKT_11_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_12_1"))
            {
                Module1.CERTI_SKT_12_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_13_1"))
            {
                Module1.CERTI_SKT_13_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_14_1"))
            {
                Module1.CERTI_SKT_14_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_15_1"))
            {
                Module1.CERTI_SKT_15_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_16_1"))
            {
                Module1.CERTI_SKT_16_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_17_1"))
            {
                Module1.CERTI_SKT_17_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_1"))
            {
                // From here on, the 18, 19 and 20 groups map each sub-item number to its own flag;
                // every other group has only a _1 key.
                Module1.CERTI_SKT_18_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_2"))
            {
                Module1.CERTI_SKT_18_2_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_3"))
            {
                Module1.CERTI_SKT_18_3_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_4"))
            {
                Module1.CERTI_SKT_18_4_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_5"))
            {
                Module1.CERTI_SKT_18_5_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_18_6"))
            {
                Module1.CERTI_SKT_18_6_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_1"))
            {
                Module1.CERTI_SKT_19_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_2"))
            {
                Module1.CERTI_SKT_19_2_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_3"))
            {
                Module1.CERTI_SKT_19_3_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_4"))
            {
                Module1.CERTI_SKT_19_4_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_5"))
            {
                Module1.CERTI_SKT_19_5_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_19_6"))
            {
                Module1.CERTI_SKT_19_6_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_1"))
            {
                Module1.CERTI_SKT_20_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_2"))
            {
                Module1.CERTI_SKT_20_2_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_3"))
            {
                Module1.CERTI_SKT_20_3_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_4"))
            {
                Module1.CERTI_SKT_20_4_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_5"))
            {
                Module1.CERTI_SKT_20_5_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_6"))
            {
                Module1.CERTI_SKT_20_6_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_7"))
            {
                Module1.CERTI_SKT_20_7_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_20_8"))
            {
                Module1.CERTI_SKT_20_8_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_21_1"))
            {
                Module1.CERTI_SKT_21_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_22_1"))
            {
                Module1.CERTI_SKT_22_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_23_1"))
            {
                Module1.CERTI_SKT_23_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_24_1"))
            {
                Module1.CERTI_SKT_24_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_25_1"))
            {
                Module1.CERTI_SKT_25_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_26_1"))
            {
                Module1.CERTI_SKT_26_1_CK = checked_;
            }

            else if (item.Contains("SKT_CERTI_27_1"))
            {
                // An item that contains none of the keys leaves every flag unchanged.
                Module1.CERTI_SKT_27_1_CK = checked_;
            }

        }
    }
}
