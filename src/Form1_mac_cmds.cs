/*
 * Partial Form1 code for the DUT tools: it previews report file names, sets skip flags, shows the
 * DUT port and command panels, and sends screen and run commands to the remote tester. Most of the
 * code picks which MAC command parameter boxes appear in the link tab.
 * setup_mac_cmd_send_opt_in_linktab reads the DUT type label and calls the end-device (edt) or
 * gateway (gwt) setter for each of the three command slots. Each setter hides its slot's boxes,
 * then shows one through set_mac_param_box_visible. A timer hands commands and responses between
 * SharedData and serialPort_dut for the popped-out shell form, and restores the inline log when
 * that form closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;

namespace LoRa
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// Previews the report file name while the pointer moves over the create-report button,
        /// recomputing it from the selected main tab and sub-tab on every move. Some branches
        /// assign nothing: an unmatched DUT type, or a performance sub-tab other than the two
        /// listed. In those cases the box keeps its earlier text until MouseLeave clears it.
        /// </summary>
        private void BT_CREATE_REPORT_MouseMove(object sender, MouseEventArgs e)
        {

            // With no DUT chosen ("NONE") or an empty DUT combo, the handler returns at once and
            // leaves the box as it was, so no name is built from a missing DUT.
            if (PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length <= 0)
            {
                return;
            }

            // Each certification sub-tab adds its own region tag to the DUT name. For example,
            // DutName "ABC" on the EU sub-tab gives "ABC_CERTIFICATION_EU_TEST_RESULT.doc".
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_EU_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_USCA_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_AS_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_KR_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_IN_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_SKT_TEST_RESULT.doc";
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_ALL_TEST_RESULT.doc";
                }
                else
                {
                    TB_REPORT_FNAME.Text = "";
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    // These are substring tests checked in order, so a label holding both "END
                    // DEVICE" and "GATEWAY" gets the ED name.
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        TB_REPORT_FNAME.Text = PrjData.DutName + "_ED_PERFORMANCE_TEST_RESULT.doc";
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    {
                        TB_REPORT_FNAME.Text = PrjData.DutName + "_GW_PERFORMANCE_TEST_RESULT.doc";
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
                    {
                        TB_REPORT_FNAME.Text = PrjData.DutName + "_NS_PERFORMANCE_TEST_RESULT.doc";
                    }



                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    TB_REPORT_FNAME.Text = PrjData.DutName + "_GW_NON_REGRESSION_TEST_RESULT.doc";
                }



            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_FUOTA_TEST_RESULT.doc";
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
            {
                TB_REPORT_FNAME.Text = PrjData.DutName + "_FUOTA_RWC_TEST_RESULT.doc";
            }
            else
            {
                TB_REPORT_FNAME.Text = "";
            }



        }

        /// <summary>
        /// Clearing the box on leave means the name shows only while the pointer is over the
        /// button.
        /// </summary>
        private void BT_CREATE_REPORT_MouseLeave(object sender, EventArgs e)
        {
            TB_REPORT_FNAME.Text = "";
        }

        /// <summary>
        /// This handler and the "all" variant below do the same thing: they set Module1.gSkipFlag
        /// to 1. No code shown here sets it back to 0.
        /// </summary>
        private void BT_SKIP_CUR_ITEM_Click(object sender, EventArgs e)
        {


            Module1.gSkipFlag = 1;

        }

        private void BT_SKIP_CUR_ITEM_ALL_Click(object sender, EventArgs e)
        {


            Module1.gSkipFlag = 1;

        }

        /// <summary>
        /// Double-clicking the DUT response box clears its whole contents.
        /// </summary>
        private void RTB_RSP_FROM_DUT_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RTB_RSP_FROM_DUT.Clear();
        }

        private void BT_CLOSE_DUT_CTRL_PORT_WIN_Click(object sender, EventArgs e)
        {
            PN_DUT_PORT_CFG.Visible = false;
        }

        /// <summary>
        /// While Module1.gAtest_flag is nonzero, this menu item does nothing. The same guard blocks
        /// the other panel openers below.
        /// </summary>
        private void openPortToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // close_my_popup runs before the port panel is brought to the front.
            close_my_popup();

            // BringToFront comes before Visible, so the panel is on top of the other controls once
            // it shows.
            PN_DUT_PORT_CFG.BringToFront();
            PN_DUT_PORT_CFG.Visible = true;
        }

        private void showCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            close_my_popup();

            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = true;
        }

        private void BT_SHOW_DUT_CTRL_CMDS2_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            close_my_popup();

            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = true;
        }

        /// <summary>
        /// Unlike the menu item above, this button refreshes the port list before it shows the port
        /// panel. It passes 1, serialPort_dut and the connect button and COM/baud combos to
        /// Module1.init_rs232_port_list.
        /// </summary>
        private void BT_SHOW_DUT_CTRL_PORT2_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            close_my_popup();

            Module1.init_rs232_port_list(1,
                        serialPort_dut,
                        BT_CON_DUT_RS232,
                        CB_DUT_RS232_COMP,
                        CB_DUT_RS232_BAUD);


            PN_DUT_PORT_CFG.BringToFront();
            PN_DUT_PORT_CFG.Visible = true;

        }

        /// <summary>
        /// Screen-change commands go out only when CB_LAN is checked and
        /// Module1.gRWC5020_IsConnected is exactly 1. Otherwise the click does nothing and gives no
        /// message. Each of these buttons passes a Module1 command constant and 30000 to
        /// send_remote_cmd.
        /// </summary>
        unsafe private void BT_MOVE_TO_LINK_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_conf_move_scr_link, 30000);
            }

        }

        unsafe private void BT_MOVE_TO_POW_TIME_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_conf_move_scr_pow_time, 30000);
            }

        }

        unsafe private void BT_MOVE_TO_POW_CH_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_conf_move_scr_pow_ch, 30000);
            }

        }

        unsafe private void BT_MOVE_TO_SENS_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_conf_move_scr_sens, 30000);
            }

        }

        /// <summary>
        /// After sending the run command, this handler and the sensitivity one call
        /// Module1.Sleep(5000). The click does not return until that call returns.
        /// </summary>
        unsafe private void BT_RUN_LINK_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_exec_link_run, 30000);
                Module1.Sleep(5000);
            }

        }

        unsafe private void BT_RUN_SENS_Click(object sender, EventArgs e)
        {

            if (CB_LAN.Checked == true && Module1.gRWC5020_IsConnected == 1)
            {
                this.send_remote_cmd(Module1.lora_exec_sens_run, 30000);
                Module1.Sleep(5000);
            }


        }

        /// <summary>
        /// Sets up the link tab's MAC command controls from the DUT type label. Text with "END"
        /// shows the script panel and the three end-device combos. Text with "GATEWAY" hides the
        /// script panel and shows the three gateway combos. Any other text only disables the script
        /// panel and changes no visibility. setup_link_ana_display runs at the end in every case.
        /// </summary>
        private void setup_mac_cmd_send_opt_in_linktab()
        {
            // The user payload panel is hidden first. The slot-1 setter called below shows it
            // again only when CK_USER_DEFINED_MAC is checked.
            this.PN_USER_PAYLOAD_1.Visible = false;

            // The test is on the substring "END", not "END DEVICE" as in the report-name code, and
            // it is checked before "GATEWAY".
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                this.PN_MAC_SCRIPT.Visible = true;
                this.PN_MAC_SCRIPT.Enabled = true;

                this.CB_UTIL_GWT_MAC_CMD_1.Visible = false;
                this.CB_UTIL_GWT_MAC_CMD_2.Visible = false;
                this.CB_UTIL_GWT_MAC_CMD_3.Visible = false;

                // In user-defined mode, slot 1 takes a raw payload instead of a chosen command, so
                // its command combo is hidden. Slots 2 and 3 stay visible either way.
                if (CK_USER_DEFINED_MAC.Checked == true)
                {
                    this.CB_UTIL_EDT_MAC_CMD_1.Visible = false;
                }
                else
                {
                    this.CB_UTIL_EDT_MAC_CMD_1.Visible = true;
                }

                CB_UTIL_EDT_MAC_CMD_2.Visible = true;
                CB_UTIL_EDT_MAC_CMD_3.Visible = true;

                // The three setters run after the combo visibility is set. Each one hides its
                // slot's parameter boxes and shows the box that matches the combo's current text.
                set_edt_mac_cmd_1_params();
                set_edt_mac_cmd_2_params();
                set_edt_mac_cmd_3_params();
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                this.PN_MAC_SCRIPT.Visible = false;
                this.PN_MAC_SCRIPT.Enabled = false;

                this.CB_UTIL_EDT_MAC_CMD_1.Visible = false;
                this.CB_UTIL_EDT_MAC_CMD_2.Visible = false;
                this.CB_UTIL_EDT_MAC_CMD_3.Visible = false;

                if (CK_USER_DEFINED_MAC.Checked == true)
                {
                    this.CB_UTIL_GWT_MAC_CMD_1.Visible = false;
                }
                else
                {
                    this.CB_UTIL_GWT_MAC_CMD_1.Visible = true;
                }



                CB_UTIL_GWT_MAC_CMD_2.Visible = true;
                CB_UTIL_GWT_MAC_CMD_3.Visible = true;

                set_gwt_mac_cmd_1_params();
                set_gwt_mac_cmd_2_params();
                set_gwt_mac_cmd_3_params();
            }
            else
            {
                this.PN_MAC_SCRIPT.Enabled = false;
            }


            setup_link_ana_display();
        }

        /// <summary>
        /// Changing the device type selection rebuilds the whole link-tab MAC setup.
        /// </summary>
        private void CB_UTIL_DEVICE_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_mac_cmd_send_opt_in_linktab();
        }

        /// <summary>
        /// Sets the payload text box's MaxLength to twice the size spinner's value, so a size of 5
        /// allows 10 characters. The text is then passed to add_zero_in_TB, and the position label
        /// is refreshed.
        /// </summary>
        private void MAC_1_USER_NUM_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int mult_num = 2;

            decimal new_len = MAC_1_USER_NUM_PL_SIZE.Value * ((decimal)mult_num);

            MAC_1_USER_TB_PAYLOAD.MaxLength = (int)new_len;

            Module1.add_zero_in_TB(MAC_1_USER_TB_PAYLOAD);

            Module1.disp_pos_ato_TEXT(MAC_1_USER_TB_PAYLOAD, MAC_1_LB_PL_POS);
        }

        /// <summary>
        /// Selects the first combo item whose text contains dr_str. If none matches, it falls back
        /// to index 0. The match is by substring, so "DR1" would select an earlier "DR10" item. The
        /// combo must hold at least one item, because index 0 is assigned before the search.
        /// </summary>
        private void maccmd_adr_dr_idx_from_str(ComboBox myCB, String dr_str)
        {
            int idx = 0;
                        
            myCB.SelectedIndex = 0;

            for (idx = 0; idx < myCB.Items.Count; idx++)
            {
                if (myCB.Items[idx].ToString().Contains(dr_str))
                {
                    myCB.SelectedIndex = idx;
                    break;
                }
            }

            // The combo's Text is set from the selected item's string, so it always matches the
            // selected entry.
            myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
        }

        /// <summary>
        /// Shows the slot-1 user payload panel exactly when CK_USER_DEFINED_MAC is checked.
        /// </summary>
        private void set_user_payload_visible()
        {
            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                this.PN_USER_PAYLOAD_1.Visible = true;
            }
            else
            {
                this.PN_USER_PAYLOAD_1.Visible = false;
            }
        }

        /// <summary>
        /// Sets up gateway slot 1. In user-defined mode, it places the user-defined parameter box,
        /// shows the payload panel, makes the group 120 tall and returns. Otherwise the group is 90
        /// tall and the box for DEVICE_MODE or RESET_IND is shown. Any other command text leaves
        /// every box hidden.
        /// </summary>
        private void set_gwt_mac_cmd_1_params()
        {
            this.PN_USER_PAYLOAD_1.Visible = false;

            hide_gr_mac_1_cmd();

            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                // The user-defined box is moved to the same (211, 8) spot that
                // set_mac_param_box_visible uses for the other boxes.
                this.GRB_USER_DEFINED_MAC_PARAM_1.Location = new Point(211, 8);

                set_user_payload_visible();

                this.GRB_MAC_CMD_1.Size = new Size(644, 120);

                return;
            }

            this.GRB_MAC_CMD_1.Size = new Size(644, 90);

            if (CB_UTIL_GWT_MAC_CMD_1.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_1);
            }
            else if (CB_UTIL_GWT_MAC_CMD_1.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_1);
            }

        }

        /// <summary>
        /// Gateway slots 2 and 3 have no user-defined mode. Their group is always 90 tall, and only
        /// DEVICE_MODE or RESET_IND shows a box.
        /// </summary>
        private void set_gwt_mac_cmd_2_params()
        {

            hide_gr_mac_2_cmd();

            this.GRB_MAC_CMD_2.Size = new Size(644, 90);

            if (CB_UTIL_GWT_MAC_CMD_2.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_2);
            }
            else if (CB_UTIL_GWT_MAC_CMD_2.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_2);
            }


        }

        private void set_gwt_mac_cmd_3_params()
        {
            hide_gr_mac_3_cmd();

            this.GRB_MAC_CMD_3.Size = new Size(644, 90);

            if (CB_UTIL_GWT_MAC_CMD_3.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_3);
            }
            else if (CB_UTIL_GWT_MAC_CMD_3.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_3);
            }
        }


        /// <summary>
        /// Each gateway combo's selection change re-runs only that slot's setter.
        /// </summary>
        private void CB_UTIL_GWT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_gwt_mac_cmd_1_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_gwt_mac_cmd_2_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_gwt_mac_cmd_3_params();
        }







        /// <summary>
        /// Moves a parameter box to (211, 8) inside its group and shows it. All boxes share that
        /// spot, so callers first run hide_gr_mac_N_cmd to keep only the chosen one on view.
        /// </summary>
        void set_mac_param_box_visible(GroupBox myBox)
        {
            myBox.Location = new Point(211, 8);

            myBox.Show();
        }



        /// <summary>
        /// Sets up end-device slot 1. In user-defined mode, it places the user-defined box, shows
        /// the payload panel and makes the group 120 tall. It then calls setup_link_ana_display,
        /// which this setter does only on that path. Otherwise the group is 90 tall and the box
        /// matching the command text is shown.
        /// </summary>
        private void set_edt_mac_cmd_1_params()
        {
            this.PN_USER_PAYLOAD_1.Visible = false;

            hide_gr_mac_1_cmd();

            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                this.GRB_USER_DEFINED_MAC_PARAM_1.Location = new Point(211, 8);

                set_user_payload_visible();

                this.GRB_MAC_CMD_1.Size = new Size(644, 120);

                setup_link_ana_display();
            }

            else
            {
                this.GRB_MAC_CMD_1.Size = new Size(644, 90);

                // Commands with an empty branch, such as DEVICE_STATUS and the
                // ACTIVATE/DEACTIVATE/CONFIRMED/UNCONFIRMED/TRIGGER_JOIN test-mode commands, show
                // no box after the hide.
                if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DEVICE_STATUS"))
                {
                    /* no parameters */
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("LINK_ADR_REQ"))
                {
                    // LINK_ADR_REQ also calls set_mac_cmd_ch_mask_visible after its box is shown.
                    // Slots 2 and 3 do the same.
                    set_mac_param_box_visible(GRB_LINK_ADR_PARAM_CONFIG_1);
                    this.set_mac_cmd_ch_mask_visible();
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DUTY_CYCLE"))
                {
                    set_mac_param_box_visible(GRB_DUTY_CYCLE_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("RX_PARAM_SETUP"))
                {
                    set_mac_param_box_visible(GRB_RX_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("TX_PARAM_SETUP"))
                {
                    set_mac_param_box_visible(GRB_TX_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("NEW_CHANNEL"))
                {
                    set_mac_param_box_visible(GRB_NEW_CH_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("RX_TIMING_SETUP"))
                {
                    set_mac_param_box_visible(GRB_RX_TIMING_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DL_CHANNEL"))
                {
                    set_mac_param_box_visible(GRB_DL_CH_PARAM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ACTIVATE_TM"))
                {
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DEACTIVATE_TM"))
                {
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("CONFIRMED_TM"))
                {
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("UNCONFIRMED_TM"))
                {
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ECHO_REQUEST_TM"))
                {
                    set_mac_param_box_visible(GRB_ECHO_RQST_TM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("TRIGGER_JOIN_REQ_TM"))
                {
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ENABLE_CW_MODE_TM"))
                {
                    set_mac_param_box_visible(GRB_ENABLE_CW_TM_CONFIG_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("BEACON_FREQ"))
                {
                    set_mac_param_box_visible(GRB_BEACON_FREQ_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("PING_SLOT_CH_REQ"))
                {
                    set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("FORCE_REJOIN_REQ"))
                {
                    set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("REJOIN_SETUP_REQ"))
                {
                    set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_1);
                }

                else if (CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ADR_SETUP_REQ"))
                {
                    set_mac_param_box_visible(GRB_ADR_SETUP_REQ_1);
                }
            }
        }

        /// <summary>
        /// End-device slots 2 and 3 leave the group size unchanged and have no user-defined path.
        /// Apart from that, they map command text to boxes the same way as slot 1, using the _2 and
        /// _3 boxes.
        /// </summary>
        unsafe private void set_edt_mac_cmd_2_params()
        {
            hide_gr_mac_2_cmd();

            if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEVICE_STATUS"))
            {
                /* no parameters */
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("LINK_ADR_REQ"))
            {
                set_mac_param_box_visible(GRB_LINK_ADR_PARAM_CONFIG_2);
                this.set_mac_cmd_ch_mask_visible();
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DUTY_CYCLE"))
            {
                set_mac_param_box_visible(GRB_DUTY_CYCLE_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_TX_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("NEW_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_NEW_CH_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_TIMING_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_TIMING_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DL_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_DL_CH_PARAM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ACTIVATE_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEACTIVATE_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("CONFIRMED_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("UNCONFIRMED_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ECHO_REQUEST_TM"))
            {
                set_mac_param_box_visible(GRB_ECHO_RQST_TM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ENABLE_CW_MODE_TM"))
            {
                set_mac_param_box_visible(GRB_ENABLE_CW_TM_CONFIG_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("BEACON_FREQ"))
            {
                set_mac_param_box_visible(GRB_BEACON_FREQ_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("PING_SLOT_CH_REQ"))
            {
                set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("FORCE_REJOIN_REQ"))
            {
                set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("REJOIN_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_2);
            }

            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ADR_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_ADR_SETUP_REQ_2);
            }
        }

        private void set_edt_mac_cmd_3_params()
        {
            hide_gr_mac_3_cmd();

            if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEVICE_STATUS"))
            {
                /* no parameters */
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("LINK_ADR_REQ"))
            {
                set_mac_param_box_visible(GRB_LINK_ADR_PARAM_CONFIG_3);
                this.set_mac_cmd_ch_mask_visible();
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DUTY_CYCLE"))
            {
                set_mac_param_box_visible(GRB_DUTY_CYCLE_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_TX_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("NEW_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_NEW_CH_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_TIMING_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_TIMING_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DL_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_DL_CH_PARAM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ACTIVATE_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEACTIVATE_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("CONFIRMED_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("UNCONFIRMED_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ECHO_REQUEST_TM"))
            {
                set_mac_param_box_visible(GRB_ECHO_RQST_TM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ENABLE_CW_MODE_TM"))
            {
                set_mac_param_box_visible(GRB_ENABLE_CW_TM_CONFIG_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("BEACON_FREQ"))
            {
                set_mac_param_box_visible(GRB_BEACON_FREQ_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("PING_SLOT_CH_REQ"))
            {
                set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("FORCE_REJOIN_REQ"))
            {
                set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("REJOIN_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_3);
            }

            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ADR_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_ADR_SETUP_REQ_3);
            }
        }



        /// <summary>
        /// Each end-device combo's selection change re-runs only that slot's setter.
        /// </summary>
        private void CB_UTIL_EDT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_edt_mac_cmd_1_params();
        }

        private void CB_UTIL_EDT_MAC_CMD_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_edt_mac_cmd_2_params();
        }

        private void CB_UTIL_EDT_MAC_CMD_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_edt_mac_cmd_3_params();
        }


        /// <summary>
        /// Each key press in the payload box is passed to Module1.check_only_hex with its event
        /// args.
        /// </summary>
        private void MAC_1_USER_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// The position label is refreshed after key-up and after a mouse click, so it follows the
        /// caret after typing or clicking.
        /// </summary>
        private void MAC_1_USER_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_1_USER_TB_PAYLOAD, MAC_1_LB_PL_POS);
        }

        private void MAC_1_USER_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_1_USER_TB_PAYLOAD, MAC_1_LB_PL_POS);
        }

        /// <summary>
        /// Pressing Return passes the box to Module1.add_zero_in_TB, the same call the size spinner
        /// makes.
        /// </summary>
        private void MAC_1_USER_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) //Padding Zero
            {
                Module1.add_zero_in_TB(MAC_1_USER_TB_PAYLOAD);
            }
        }


        /// <summary>
        /// Opens the DUT shell as a separate non-modal Form_dut_ctrl. It first sets
        /// SharedData.DUTShellPop_Flag to 1 and hides the inline response box and popup button. The
        /// timer below shows them again once SharedData.DUTShellPopClosed_Flag becomes 1.
        /// </summary>
        void popup_dut_mon_shell()
        {
            Form_dut_ctrl myForm = null;

            SharedData.DUTShellPop_Flag = 1;
            this.RTB_RSP_FROM_DUT.Visible = false;
            this.BT_POPUP_SHELL.Visible = false;

            // A new form is created on every call, and the local reference is dropped after Show.
            myForm = new Form_dut_ctrl();
            myForm.Show();

            resize_spy_dut_ctrl();
        }

        private void BT_POPUP_SHELL_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();
        }

        private void dUTMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();
        }

        /// <summary>
        /// Each tick works only when serialPort_dut is open and CK_SEND_CMD_2_DUT_CERTI is visible,
        /// and only acts when SharedData.SendDutCmd_POP_Flag is 1. It sends any pending
        /// SharedData.DUT_CMD_POP and stores whatever the port has buffered in SharedData.DUT_RSP.
        /// After that it clears the flag. The popup-closed check at the end runs on every tick that
        /// gets that far.
        /// </summary>
        private void timer_logging_dut_rsp_Tick(object sender, EventArgs e)
        {
            bool btrue = true;
            String rsp = null;

            if (serialPort_dut.IsOpen == true && CK_SEND_CMD_2_DUT_CERTI.Visible == true)
            {
                if (serialPort_dut.IsOpen)
                {

                    if (SharedData.SendDutCmd_POP_Flag == 1)
                    {
                        if (SharedData.DUT_CMD_POP.Length > 0)
                        {
                            // The command is echoed into richTextBox1 only while PN_UTIL_DUT_CTRL
                            // is visible. The command is sent to the port whether or not it is
                            // echoed.
                            if (PN_UTIL_DUT_CTRL.Visible == btrue)
                            {
                                richTextBox1.SelectionColor = Color.Blue;
                                richTextBox1.AppendText(SharedData.DUT_CMD_POP);
                                richTextBox1.ScrollToCaret();

                                // Setting the colour back to black keeps later appended text from
                                // taking the blue used for sent commands.
                                richTextBox1.SelectionColor = Color.Black;
                            }

                            if (serialPort_dut.IsOpen)
                            {
                                serialPort_dut.WriteLine(SharedData.DUT_CMD_POP);
                                // DUT_CMD_POP is emptied right after WriteLine, so a command is
                                // written once even if the flag stays set.
                                SharedData.DUT_CMD_POP = "";
                            }
                        }

                        rsp = "";
                        try
                        {
                            // ReadExisting returns only the bytes already buffered, so a reply
                            // that arrives after this tick is not included in SharedData.DUT_RSP.
                            rsp = serialPort_dut.ReadExisting();
                            SharedData.DUT_RSP = rsp;
                        }
                        catch (Exception)
                        {
                            // A failed read returns before the flag is cleared and before the
                            // popup-closed check. The next tick then reads again, and has no
                            // command left to send because it was already cleared.
                            return;
                        }
                        SharedData.SendDutCmd_POP_Flag = 0;
                    }

                }
                else
                {
                    BT_CON_DUT_RS232.Text = "OPEN PORT";
                    CB_DUT_RS232_BAUD.Enabled = true;
                    CB_DUT_RS232_COMP.Enabled = true;

                    SharedData.DUT_COMP = "";
                    SharedData.DUT_BAUD = "";
                }
            }

            // When the popup reports that it closed, the flag is reset and the inline response box
            // and popup button return. This undoes what popup_dut_mon_shell hid.
            if (SharedData.DUTShellPopClosed_Flag == 1)
            {
                SharedData.DUTShellPopClosed_Flag = 0;
                this.RTB_RSP_FROM_DUT.Visible = true;
                this.BT_POPUP_SHELL.Visible = true;
                resize_spy_dut_ctrl();
            }
        }

        /// <summary>
        /// Pressing Return in the command box runs the send button's click handler, with null
        /// passed as its EventArgs.
        /// </summary>
        private void TB_DUT_CTRL_CMD_KeyDown(object sender, KeyEventArgs e)
        {
            EventArgs e2 = null;

            if (e.KeyCode == Keys.Return)
            {
                BT_SEND_DUT_CTRL_CMD_Click(sender, e2);
            }
        }



        /// <summary>
        /// A test item label marked as not selected gets a white background and regular Consolas
        /// 8.25. A new Font object is made on each call.
        /// </summary>
        void set_perf_per_test_item_unsel(Label myLB)
        {
            myLB.BackColor = Color.White;
            myLB.Font = new System.Drawing.Font("Consolas", 8.25F, FontStyle.Regular);
        }

        /// <summary>
        /// A selected test item label gets a light steel blue background and bold Consolas 8.25.
        /// </summary>
        void set_perf_per_test_item_sel(Label myLB)
        {
            myLB.BackColor = Color.LightSteelBlue;
            myLB.Font = new System.Drawing.Font("Consolas", 8.25F, FontStyle.Bold);
        }

    }











}
