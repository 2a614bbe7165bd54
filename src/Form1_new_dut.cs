/*
 * Resets the main form when a new device under test (DUT) is created inside the open project.
 * BT_NEW_DUT_Click shows the naming panel, and BT_CREAT_DUT_Click calls create_new_dut(0).
 * create_new_dut checks the name against the project folder, can delete an existing DUT of that
 * name, creates the DUT folder and copies the new-DUT combo boxes into the working configuration
 * and Module1 globals. It then calls init_duts_all_test_result_status to clear dates, results and
 * graphs, and saves the ini file. Module1.gCertTreeInitializingFlag is 1 while the result reset
 * runs and 0 at the end, and gCreating_Dut_flag is 1 during creation.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;


namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns the PER performance view to its untested state by clearing test memory and
        /// times, painting every data-rate and TX-power title black and redrawing the graphs. It
        /// sets gCertTreeInitializingFlag to 1 on entry and to 0 on exit, so a caller that needs
        /// the flag held must set it to 1 again afterward, as init_duts_all_test_result_status
        /// does.
        /// </summary>
        private void init_perf_per_result_gui_status()
        {
            Module1.gCertTreeInitializingFlag = 1;

            init_perf_per_test_mem();

            Clear_dut_perf_test_time();
            clear_begin_end_time_label();
            // SetText is passed 1001 and an empty string; the same numeric key is used unchanged
            // here.
            SetText(1001, "");

            // RX1 and RX2 title labels for data rates DR0 through DR7 go back to black; the
            // sixteen lines list each pair.
            LB_PERF_RX1_DR0.ForeColor = Color.Black;
            LB_PERF_RX2_DR0.ForeColor = Color.Black;
            LB_PERF_RX1_DR1.ForeColor = Color.Black;
            LB_PERF_RX2_DR1.ForeColor = Color.Black;
            LB_PERF_RX1_DR2.ForeColor = Color.Black;
            LB_PERF_RX2_DR2.ForeColor = Color.Black;
            LB_PERF_RX1_DR3.ForeColor = Color.Black;
            LB_PERF_RX2_DR3.ForeColor = Color.Black;
            LB_PERF_RX1_DR4.ForeColor = Color.Black;
            LB_PERF_RX2_DR4.ForeColor = Color.Black;
            LB_PERF_RX1_DR5.ForeColor = Color.Black;
            LB_PERF_RX2_DR5.ForeColor = Color.Black;
            LB_PERF_RX1_DR6.ForeColor = Color.Black;
            LB_PERF_RX2_DR6.ForeColor = Color.Black;
            LB_PERF_RX1_DR7.ForeColor = Color.Black;
            LB_PERF_RX2_DR7.ForeColor = Color.Black;


            //PERF_PER
            LB_PER_TX_POW_IDX_0_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_8_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_1_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_9_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_2_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_10_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_3_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_11_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_4_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_12_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_5_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_13_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_6_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_14_TITLE.ForeColor = Color.Black;
            LB_PER_TX_POW_IDX_7_TITLE.ForeColor = Color.Black;

            set_gw_auto_titletext_color_black();

            LB_PERF_SENS_AND_POW_TEST.ForeColor = Color.Black;
            LB_PERF_SENS_RX2.ForeColor = Color.Black;

            // Graphs are invalidated before the renew call, so they are redrawn even when that
            // call throws.
            invalidate_perf_graphs();
            // Any exception from the graph and text renewal is discarded, so an empty or partial
            // result set still lets the reset finish and clear the flag.
            try
            {
                perf_renew_per_tested_graph_and_text();
            }
            catch (Exception)
            {
            }

            Module1.gCertTreeInitializingFlag = 0;

        }

        /// <summary>
        /// Blanks the begin and finish date strings in PrjData for one test group chosen by idx.
        /// Indexes 1, 2, 3, 5, 6, 4, 7, 10 and 20 map to the EU, US, AS, KR, IN, Sk, All, Fotc and
        /// Fotr pairs; an index with no case changes nothing.
        /// </summary>
        private void clear_tested_datetime_text(int idx)
        {
            switch (idx)
            {
                case 1:
                    PrjData.EuTestBeginDate = "";
                    PrjData.EuTestFinishDate = "";
                    break;

                case 2:
                    PrjData.UsTestBeginDate = "";
                    PrjData.UsTestFinishDate = "";
                    break;

                case 3:
                    PrjData.AsTestBeginDate = "";
                    PrjData.AsTestFinishDate = "";
                    break;

                case 5:
                    PrjData.KrTestBeginDate = "";
                    PrjData.KrTestFinishDate = "";
                    break;

                case 6:
                    PrjData.InTestBeginDate = "";
                    PrjData.InTestFinishDate = "";
                    break;

                case 4:
                    PrjData.SkTestBeginDate = "";
                    PrjData.SkTestFinishDate = "";
                    break;

                case 7:
                    PrjData.AllTestBeginDate = "";
                    PrjData.AllTestFinishDate = "";
                    break;

                case 10:
                    PrjData.FotcTestBeginDate = "";
                    PrjData.FotcTestFinishDate = "";
                    break;

                case 20:
                    PrjData.FotrTestBeginDate = "";
                    PrjData.FotrTestFinishDate = "";
                    break;
            }
        }


        /// <summary>
        /// Clears every stored test date and result for a fresh DUT, renews the graphs, reloads the
        /// RX1 start, step and criteria values for the current DUT type, and rebuilds the
        /// certification summary for the visible sub-tab. create_new_dut calls it after all
        /// configuration labels and combo boxes have been set, because the steps below read
        /// LB_CFG_DUT_TYPE and the selected tabs.
        /// </summary>
        private void init_duts_all_test_result_status()
        {
            // The flag stays 1 throughout; the nested init_perf_per_result_gui_status sets it to 0
            // on exit, which is why it is set back to 1 further down.
            Module1.gCertTreeInitializingFlag = 1;
            clear_begin_end_time_label();
            Clear_cert_test_time_4_new_dut();

            // Each date group index is passed to clear_tested_datetime_text in turn; for example 1
            // blanks the EU begin and finish dates.
            clear_tested_datetime_text(1);
            clear_tested_datetime_text(2);
            clear_tested_datetime_text(3);
            clear_tested_datetime_text(5);
            clear_tested_datetime_text(6);
            clear_tested_datetime_text(4);
            clear_tested_datetime_text(7);
            clear_tested_datetime_text(10);
            clear_tested_datetime_text(20);
            clear_tested_datetime_text(21);
            clear_tested_datetime_text(22);
            clear_tested_datetime_text(23);

            Clear_dut_perf_test_time();
            init_cert_test_condition();
            init_perf_per_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_gw_auto_result_gui_status();

            // set_cert_menu_ato_sub is called after all four result-reset routines above.
            set_cert_menu_ato_sub();

            // Raised again here because init_perf_per_result_gui_status lowered it to 0.
            Module1.gCertTreeInitializingFlag = 1;

            // Each renewal is wrapped on its own, so a failure drawing PER results does not stop
            // the gateway auto-test renewal that follows.
            try
            {
                perf_renew_per_tested_graph_and_text();
            }
            catch (Exception)
            {
            }

            try
            {
                renew_gw_auto_test_graph_and_text();
            }
            catch (Exception)
            {
            }

            // The DUT type is read from the label text: "END" selects the end-device RX1 values
            // and "GATE" the gateway ones; a label with neither skips both.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                renew_edt_rx1_start_step_cri_from_mem();
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                renew_gwt_rx1_start_step_cri_from_mem();
            }
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();

            // Lowered before load_default_vary_freq and the summary-table step, so those run with
            // the flag at 0.
            Module1.gCertTreeInitializingFlag = 0;

            load_default_vary_freq();

            // The summary table is rebuilt only when the certification tab is the selected main
            // tab. The certification sub-tab picks the region enum, and the table is written into
            // richTextBox1; each call swallows its own exceptions.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_EU, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_US, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_AS, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_KR, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_IN, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_SKT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.CERT_ALL, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the new-DUT button: refuses in demo projects, hides the other configuration
        /// panels, and opens the naming panel with a default name if a project is open.
        /// </summary>
        private void BT_NEW_DUT_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project" + "\n" + "Create a new project");
                return;
            }

            PN_CONFIG.Visible = false;
            PN_CREATING_DUT.Visible = false;
            PN_REPORT_LIST_BOX.Visible = false;
            PN_DUT_CMD.Visible = false;
            PN_DUT_PORT_CFG.Visible = false;
            PN_RWC5020A_CONTROL.Visible = false;
            PN_CHAMBER_PORT_CFG.Visible = false;

            // "NONE" is the project name set by init_prj_name_as_NONE, so it means no project is
            // open.
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("Please, make or open a project first!", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                // The panel was hidden a few lines above, so this test always takes the branch
                // that shows it.
                if (PN_CREATING_DUT.Visible == false)
                {
                    PN_CREATING_DUT.Visible = true;
                }
                else
                {
                    PN_CREATING_DUT.Visible = false;
                }
                set_default_new_name();
                // Focus goes to the name box so the user can type over the default name at once.
                TB_NEW_DUT_NAME.Focus();
            }
        }

        /// <summary>
        /// Selects the certification sub-tab from a region index and the LoRaWAN version label.
        /// Versions 1.0.2 and 1.0.3 map region indexes to per-region tabs; 1.0.4 always uses the
        /// combined tab; any other version leaves the current tab as it is. For example, index 5
        /// with an operator label containing "LoRaWAN" selects the KR tab, otherwise the SKT tab.
        /// </summary>
        private void set_certi_tab(int sel_index)
        {
            // Tested before the 1.0.4 check, so a label matching both substrings takes this
            // branch.
            if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
            {// just 1.0.2 and 1.0.3 ver

                if (sel_index == 0 || sel_index == 1)
                {// EU 863-870 or EU433

                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
                else if (sel_index == 2)
                {// US
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_US;
                }
                else if (sel_index == 6)
                {// AS
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_AS;
                }
                else if (sel_index == 5)
                {
                    if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
                    {
                        TAB_CERTI_SUB.SelectedTab = TAB_CERTI_KR;
                    }
                    else
                    {
                        TAB_CERTI_SUB.SelectedTab = TAB_CERTI_SKT;
                    }
                }   
                else if (sel_index == 7)
                {// IN
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_IN;
                }
                else
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
            }
            else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
            }
        }

        /// <summary>
        /// Copies the text of the four working combo boxes into the configuration labels, which
        /// other methods then test with Contains.
        /// </summary>
        private void set_dut_cfg_labels()
        {
            LB_CFG_DUT_TYPE.Text = CB_RWC5020_MODE.Text;
            LB_CFG_REGION.Text = CB_LORA_REGION.Text;
            LB_CFG_LORA_VER.Text = CB_LORAWAN_VER.Text;
            LB_CFG_CLASS.Text = CB_CFG_CLASS.Text;
        }
        /// <summary>
        /// Replaces dst's items with string copies of src's items. An empty src returns before dst
        /// is touched, so dst keeps its old items in that case.
        /// </summary>
        private void copy_cb_items(ComboBox dst, ComboBox src)
        {
            int i;

            if (src.Items.Count == 0)
            {
                return;
            }

            if (dst.Items.Count > 0)
            {
                dst.Items.Clear();
            }

            for (i = 0; i < src.Items.Count; i++)
            {
                dst.Items.Add(src.Items[i].ToString());
            }
        }

        /// <summary>
        /// Sets the uplink data-rate index held in Module1 for each region: EU8, EU4, US, KR and IL
        /// become 0, CN becomes 4, and AU, AS, IN, RU and KZ become 2.
        /// </summary>
        private void reset_ul_dr_default_ato_resion_in_mem()
        {
            Module1.gUplinkDrIdx_EU8 = 0;
            Module1.gUplinkDrIdx_EU4 = 0;
            Module1.gUplinkDrIdx_US = 0;

            Module1.gUplinkDrIdx_CN = 4;
            Module1.gUplinkDrIdx_AU = 2;
            Module1.gUplinkDrIdx_AS = 2;
            Module1.gUplinkDrIdx_KR = 0;
            Module1.gUplinkDrIdx_IN = 2;
            Module1.gUplinkDrIdx_RU = 2;
            Module1.gUplinkDrIdx_KZ = 2;
            Module1.gUplinkDrIdx_IL = 0;
        }

        /// <summary>
        /// Creates a DUT named by TB_NEW_DUT_NAME in the open project. method 0 is the GUI path,
        /// using message boxes and prompts. method 1 is the command path, reporting through
        /// Serial_listener and never prompting. Early returns before the final block leave
        /// gCreating_Dut_flag at 1.
        /// </summary>
        private void create_new_dut(int method)
        {
            // Minimum uplink interval values applied to NUM_GWT_UL_INTEVAL further down: 5 for end
            // devices and 10 for gateways.
            int dev_min_cmd_interval = 5;
            int gwt_min_ul_interval = 10;
            int i;
            // A new DialogResult is DialogResult.None, so a method other than 0 or 1 never gets
            // Yes and an existing name leads to proceed 0.
            DialogResult dret = new DialogResult();
            string old_name;
            string old_dut_ini_name;
            string[] all_dut_name = null;
            int ret;
            int proceed;
    
            all_dut_name = null;
            old_name = null;
            old_dut_ini_name = null;

            bool bret;
            string del_cert_file_name=null;

            Module1.gCreating_Dut_flag = 1;

            // The same three checks run for both methods: a project must be open, the name must
            // not be "NONE", and it must not be empty. Only the reporting channel differs.
            if (method == 1)
            {// by cmd
                if (PrjData.PrjName.Equals("NONE"))
                {
                    Serial_listener.Write("Make or open a project first!" + "\n");
                    return;
                }

                if (TB_NEW_DUT_NAME.Text.Equals("NONE"))
                {
                    Serial_listener.Write("Forbidden DUT NAME" + "\n");
                    return;
                }

                if (TB_NEW_DUT_NAME.Text.Equals(""))
                {
                    Serial_listener.Write("NO DUT NAME!!" + "\n");
                    return;
                }
            }
            else if (method == 0)
            {// by button
                if (PrjData.PrjName.Equals("NONE"))
                {
                    MessageBox.Show("Make or open a project first!",
                                    "New DUT File",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }

                if (TB_NEW_DUT_NAME.Text.Equals("NONE"))
                {
                    MessageBox.Show("Forbidden DUT NAME",
                                    "New DUT File",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }

                if (TB_NEW_DUT_NAME.Text.Equals(""))
                {
                    MessageBox.Show("NO DUT NAME!!",
                                    "New DUT File",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }
            }

            // A case-insensitive compare with the DUT list text, so "dut1" and "DUT1" count as the
            // same name. This check shows a message box for both methods.
            if (TB_NEW_DUT_NAME.Text.ToUpper().Equals(CB_DUT_LIST.Text.ToUpper()))
            {
                MessageBox.Show("Cannot create a new DUT named same to the opened DUT");
                return;
            }

            //===============================
            old_dut_ini_name = "";
            ret = 0;

            // Directory.GetFiles lists only files in the project folder, not subfolders. If the
            // path cannot be read, the error is reported on the channel for the method and the
            // naming panel is shown again.
            try
            {
                all_dut_name = System.IO.Directory.GetFiles(PrjData.PrjPath);
            }
            catch (Exception)
            {
                if (method == 0)
                {
                    MessageBox.Show("Cannot find directory" + "\n" + "Please check if prject path is correct");

                }
                else if (method == 1)
                {
                    Serial_listener.Write("Cannot find directory" + "\n" + "Please check if prject path is correct" + "\n");
                }
                PN_CREATING_DUT.Visible = true;
                return;
            }
            
            // ret becomes 1 if any file for which find_valid_ini returns 0 has a bare name equal
            // to the new name, ignoring case.
            for (i = 0; i < all_dut_name.Length; i++)
            {
                if (Module1.find_valid_ini(all_dut_name[i]) == 0)
                {
                    if (TB_NEW_DUT_NAME.Text.ToUpper().Equals(
                    Module1.get_only_filename(all_dut_name[i]).ToUpper()))
                    {
                        ret = 1;
                    }
                }
            }

            proceed = 1;

            // For an existing name, the GUI asks whether to overwrite, while the command path
            // refuses and returns.
            if (ret == 1)
            {
                if (method == 0)
                {//gui => popup
                    dret =
                    MessageBox.Show(TB_NEW_DUT_NAME.Text + " is already existed." + "\n" + "Overwrite?", "New DUT File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else if (method == 1)
                {//method == 1 :   command
                    Serial_listener.Write(TB_NEW_DUT_NAME.Text + " is already existed. " + "Name a different one\n");
                    return;
                }

                // On Yes, the DUT's ini file and its folder (recursively) are deleted. If the
                // folder still exists after the first delete, one more delete is tried. Exceptions
                // are discarded and creation continues with proceed 1.
                if (DialogResult.Yes == dret)
                {
                    try
                    {
                        old_name = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text;
                        del_cert_file_name = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text + ".ini";

                        bret = false;
                        Module1.del_myfile_by_fname(del_cert_file_name);
                        System.IO.Directory.Delete(old_name, true);

                        if (System.IO.Directory.Exists(old_name))
                        {

                            bret = false;
                            System.IO.Directory.Delete(old_name, true);

                        }
                        else
                        {
                            bret = true;
                        }

                    }
                    catch (Exception)
                    {
                    }

                    proceed = 1;
                }
                else
                {//popup
                    proceed = 0;
                }
            }

            // Declining the overwrite reopens the naming panel and stops without changes.
            if (proceed == 0)
            {
                PN_CREATING_DUT.Visible = true;
                return;
            }

            if (proceed == 1)
            {
                //confirm creating new dut
                dret = DialogResult.No;
                if (ret == 0)
                {
                    if (method == 0)
                    {
                        dret = MessageBox.Show
                        ("Create " + TB_NEW_DUT_NAME.Text + "?", "New DUT File",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else if (method == 1)
                    {
                        dret = DialogResult.Yes;
                    }
                }
                else if (ret == 1)
                {
                    dret = DialogResult.Yes;
                }

                if (DialogResult.Yes == dret)
                {
                    // The wait window is closed by remov_wait_win at the end of the outer block or
                    // in the folder-creation error path.
                    popup_wait_win();

                    richTextBox1.Clear();

                    // When a DUT is open, its name is kept in old_dut_ini_name so it can be
                    // restored if the new folder cannot be made; otherwise that variable stays "".
                    if (!PrjData.DutIniName.Equals("NONE") && !PrjData.DutIniName.Equals(""))
                    {
                        try
                        {
                            set_dut_ini_name();
                            old_dut_ini_name = PrjData.DutName;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    PrjData.DutName = TB_NEW_DUT_NAME.Text;
                    TB_DUT_NAME.Text = TB_NEW_DUT_NAME.Text;

                    // Called after PrjData.DutName changes and before PrjData.DutPath is used to
                    // create the folder.
                    set_dut_ini_name();

                    try
                    {
                        System.IO.Directory.CreateDirectory(PrjData.DutPath);
                        System.Threading.Thread.Sleep(300);

                    }
                    catch (Exception)
                    {
                        PrjData.DutName = old_dut_ini_name;
                        set_dut_ini_name();

                        Module1.gCreating_Dut_flag = 0;
                        remov_wait_win();

                        MessageBox.Show("Cannot make folder!" + "\n" + "Same name file can be already existed");

                        PN_CREATING_DUT.Visible = true;

                        return;
                    }

                    // The operator list is copied before any SelectedIndex is taken from
                    // CB_NEW_OPERATOR, so the two lists line up by index.
                    copy_cb_items(CB_OPERATOR, CB_NEW_OPERATOR);

                    set_dut_cfg_labels();

                    // The type and region are copied by index, and each Text is then read back
                    // from the item at that index.
                    CB_RWC5020_MODE.SelectedIndex = CB_NEW_DUT_TYPE.SelectedIndex;
                    CB_RWC5020_MODE.Text = CB_RWC5020_MODE.Items[CB_RWC5020_MODE.SelectedIndex].ToString();

                    CB_LORA_REGION.SelectedIndex = CB_NEW_DUT_REGION.SelectedIndex;
                    CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();

                    // Index 0 of the new-DUT type list is treated as an end device and any other
                    // index as a gateway. Later code picks branches by testing this label for
                    // "END" or "GATE".
                    if (CB_NEW_DUT_TYPE.SelectedIndex == 0)
                    {
                        LB_CFG_DUT_TYPE.Text = "END DEVICE";
                    }
                    else
                    {
                        LB_CFG_DUT_TYPE.Text = "GATEWAY";
                    }

                    LB_CFG_REGION.Text = CB_NEW_DUT_REGION.Text;
                    // The new-DUT region and type indexes are stored in Module1 globals; the
                    // region and type values are later copied to the link, perf and func globals.
                    Module1.gLORA_PERF_ED_REGION = CB_NEW_DUT_REGION.SelectedIndex;
                    Module1.gLORA_PERF_DUT_TYPE = CB_NEW_DUT_TYPE.SelectedIndex;
                    Module1.gPrvDevTypeIdx = CB_RWC5020_MODE.SelectedIndex;
                    Module1.gPerfTestedRegion = CB_LORA_REGION.SelectedIndex;

                    reset_ul_dr_default_ato_resion_in_mem();

                    CB_LORAWAN_VER.SelectedIndex = CB_NEW_LORAWAN_VER.SelectedIndex;
                    CB_CFG_CLASS.SelectedIndex = CB_NEW_CLASS.SelectedIndex;
                    CB_CFG_CLASS.Text = CB_NEW_CLASS.Text;


                    // The PER scenario and TX power scenario lists are rebuilt for the LoRaWAN
                    // version just selected.
                    Module1.listup_perf_per_scenario(CB_ERR_CHK_METHOD,
                    CB_LORAWAN_VER.Text);



                    Module1.listup_perf_pow_scenario(CB_PERF_TXPOW_MODE,            //TX_POWER
                    CB_LORAWAN_VER.Text);



                    // KR, AS and CN regions also take the operator. AS takes the channel mode and
                    // frequency offset, and CN takes the channel plan.
                    if (LB_CFG_REGION.Text.Contains("KR") ||
                        LB_CFG_REGION.Text.Contains("AS") ||
                        LB_CFG_REGION.Text.Contains("CN"))
                    {
                        CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;

                        if (LB_CFG_REGION.Text.Contains("AS"))
                        {
                            CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                            NUM_AS_FREQ_OFS.Value = NUM_NEW_AS_FREQ_OFS.Value;
                            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();

                            save_ch_vary_as923_ato_bandmode();

                            LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                            set_as_band_mode();
                        }

                        if (LB_CFG_REGION.Text.Contains("CN"))
                        {// CN470
                            // The chosen CN plan is copied only when the working version contains
                            // "1.0.4" and the new-DUT version text contains "LoRa"; otherwise plan
                            // index 0 is used.
                            if( CB_LORAWAN_VER.Text.Contains("1.0.4")
                             && CB_NEW_LORAWAN_VER.Text.Contains("LoRa") 
                             )
                            {
                                CB_CN_CH_PLAN.SelectedIndex = CB_NEW_CN_CH_PLAN.SelectedIndex;
                            }
                            else
                            {
                                CB_CN_CH_PLAN.SelectedIndex = 0;
                            }

                            CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                            LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                            set_cn_ch_plan();
                        }
                    }

                    // Labels are copied from the combo boxes again, now that version and class
                    // have changed since the earlier call.
                    set_dut_cfg_labels();

                    set_op_params_vis_in_cfg_win();
                    change_params_ato_lora_ver();
                    act_tester_mode_ato_sel();
                    set_lora_region_ato_cb();

                    set_default_rx2_freq_dr_ato_region_in_cfg_win();

                    set_certi_tab(CB_NEW_DUT_REGION.SelectedIndex);


                    // The DUT type and region chosen above are spread to the link, perf and func
                    // copies, so every tab starts from the same values.
                    Module1.gLinkDutTypeIdx = Module1.gPrvDevTypeIdx;
                    Module1.gPerfDutTypeIdx = Module1.gPrvDevTypeIdx;
                    Module1.gFuncDutTypeIdx = Module1.gPrvDevTypeIdx;

                    Module1.gPrvRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gLinkRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gPerfRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gFuncRegionIdx = Module1.gPerfTestedRegion;


                    TAB_UTIL_SUB.SelectedIndex = 0;
                    TAB_PERF_SUB.SelectedIndex = 0;
                    
                    // For a gateway, the value is raised to 10 if it is below 10, and then the
                    // minimum is raised. For an end device, only the minimum changes, to 5.
                    if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                    {
                        NUM_GWT_UL_INTEVAL.Minimum = (Decimal)dev_min_cmd_interval;
                    }
                    else if(LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                    {
                        if (NUM_GWT_UL_INTEVAL.Value < (Decimal)gwt_min_ul_interval)
                        {
                            NUM_GWT_UL_INTEVAL.Value = (Decimal)gwt_min_ul_interval;
                        }

                        NUM_GWT_UL_INTEVAL.Minimum = (Decimal)gwt_min_ul_interval;
                    }

                    // gOpeningDutDataflag is 1 while results are reset. It is cleared after the
                    // try block, so an exception inside does not leave it set.
                    try
                    {
                        Module1.gOpeningDutDataflag = 1;

                        init_duts_all_test_result_status();

                        if(Module1.gCertTreeInitializingFlag != 0)
                        {
                            do
                            {
                                ;

                            } while (Module1.gCertTreeInitializingFlag != 0);
                        }

                    }
                    catch(Exception)
                    {

                    }
                    Module1.gOpeningDutDataflag = 0;

                    System.Threading.Thread.Sleep(200);

                    // The clicked data-rate label starts at the RX1 DR0 label's text.
                    gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;

                    backup_mfg_params();

                    backup_sg_params();
                    backup_sa_params();

                    save_fuota_params_to_mem();

                    show_ch_mask_and_rx2_freq_vis_in_perftab();

                    reset_malfunction_indi_in_linktab();

                    reset_nrt_tested_flag();

                    init_gw_nrt_auto_all_mem();

                    reset_ch_mask_value_default_in_perftab();

                    reset_chgrp_mask_default_in_cfgwin();

                    reset_target_ch_mask();

                    reset_region_ping_bc_freq();

                    // When checked, all perf, key, mfg, signal and FUOTA parameters go back to
                    // defaults. When unchecked, the current values are kept: each set is saved to
                    // testing memory, copied to tested memory and reloaded into the controls.
                    if (CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked)
                    {
                        reset_perf_params();
                        set_all_key_values();

                        reset_mfg_all_params_default();

                        reset_nst_sg_params_default();
                        reset_nst_sa_params_default();

                        reset_fuota_all_params_default();
                    }
                    else
                    {
                        // Which sets are kept depends on the device. Gateways keep PER and power.
                        // Class B end devices keep ping, and Class C end devices keep RXC. Other
                        // classes keep RX2, RX1 and TX power.
                        if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                        {
                            save_gwt_per_value_to_testing_mem();
                            copy_perf_gwt_per_params_testing_2_tested();
                            set_gwt_per_value_from_testing_mem();

                            save_perf_curr_gwt_pow_test_params();
                            copy_perf_gwt_pow_params_testing_2_tested();
                            set_gwt_pow_value_from_testing_mem();
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                        {
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                save_edt_per_ping_value_to_testing_mem();
                                copy_perf_edt_ping_params_testing_2_tested();
                                set_edt_per_ping_value_from_testing_mem();
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                save_edt_per_rxc_value_to_testing_mem();
                                copy_perf_edt_rxc_params_testing_2_tested();
                                set_edt_per_rxc_value_from_testing_mem();
                            }
                            else
                            {
                                save_edt_per_rx2_value_to_testing_mem();
                                copy_perf_edt_rx2_params_testing_2_tested();
                                set_edt_per_rx2_value_from_testing_mem();

                                save_edt_per_rx1_value_to_testing_mem();
                                copy_perf_edt_rx1_params_testing_2_tested();
                                set_edt_per_rx1_value_from_testing_mem();

                                save_edt_txpow_value_to_testing_mem();
                                copy_perf_edt_pow_params_testing_2_tested();
                                set_edt_pow_value_from_testing_mem();
                            }
                        }
                    }

                    // The region-specific operator and channel-plan settings from above are
                    // applied again, now after the parameter resets and copies.
                    if (LB_CFG_REGION.Text.Contains("KR") ||
                        LB_CFG_REGION.Text.Contains("AS") ||
                        LB_CFG_REGION.Text.Contains("CN"))
                    {
                        CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;

                        if (LB_CFG_REGION.Text.Contains("AS"))
                        {
                            CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                            NUM_AS_FREQ_OFS.Value = NUM_NEW_AS_FREQ_OFS.Value;
                            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();

                            save_ch_vary_as923_ato_bandmode();

                            LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                            set_as_band_mode();
                        }

                        if (LB_CFG_REGION.Text.Contains("CN"))
                        {// CN470
                            if (CB_LORAWAN_VER.Text.Contains("1.0.4") &&
                                CB_NEW_LORAWAN_VER.Text.Contains("LoRa"))
                            {
                                CB_CN_CH_PLAN.SelectedIndex = CB_NEW_CN_CH_PLAN.SelectedIndex;
                            }
                            else
                            {
                                CB_CN_CH_PLAN.SelectedIndex = 0;
                            }

                            CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                            LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                            set_cn_ch_plan();
                        }
                    }

                    // The new DUT's ini is written first and then the DUT list is refreshed;
                    // errors from either are discarded.
                    try
                    {
                        //backup dut
                        save_ini_dut(PrjData.DutIniName);
                        update_dut_list_n_open(1);
                    }
                    catch (Exception)
                    {
                    }

                    System.Threading.Thread.Sleep(200);

                    // The command path reports success on the serial channel, and the GUI path
                    // shows nothing more.
                    if (method == 1)
                    {
                        Serial_listener.Write(TB_NEW_DUT_NAME.Text + " is created" + "\n");
                    }



                }

                
                // This block runs whenever proceed is 1, even when the user answered No to the
                // create prompt. It re-enables the form, refreshes menus, tabs and the status bar,
                // clears gCreating_Dut_flag and closes the wait window.
                set_cert_tab_en_disen();

                this.Enabled = true;
                clear_mac_script_editor();

                set_monitor_windows_disp();

                // The GWT ABP uplink and downlink channel list is rebuilt from the current channel
                // mask count.
                init_gwt_abp_ul_dl_ch_list_in_cfg_win((int)NUM_PERF_CH_MASK.Value);

                enable_util_menu_buttons();

                click_cert_buttons_act();

                system_show_scr_ato_license();

                set_config_display_status_bar();

                click_perf_test_title(0);
                show_current_work(0);
                select_main_tab_sub_tab();

                Module1.gCreating_Dut_flag = 0;

                remov_wait_win();
            
            }

            
        }
        
        /// <summary>
        /// Handler for the create button. An empty name returns with no message, and demo projects
        /// are refused.
        /// </summary>
        private void BT_CREAT_DUT_Click(object sender, EventArgs e)
        {
            if (TB_NEW_DUT_NAME.Text.Length == 0)
                return;

            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project" + "\n" + "Create a new project");
                return;
            }

            PN_CREATING_DUT.Visible = false;
            
            // create_new_dut can return early without clearing gCreating_Dut_flag, so it is
            // cleared here after every call from this button.
            create_new_dut(0);

            Module1.gCreating_Dut_flag = 0;

            update_ch_mask_ckbox();
            set_config_display_status_bar ();
            PN_CREATING_DUT.Visible = false;

        }



        /// <summary>
        /// Puts the project and DUT paths, names and ini names into the no-project state. Other
        /// methods test for the "NONE" name, and the paths become empty strings.
        /// </summary>
        private void init_prj_name_as_NONE()
        {

            PrjData.PrjPath = "";
            TB_PROJECT_PATH.Text = "";

            //for DutFile
            PrjData.DutPath = "";
            TB_DUT_PATH.Text = "";

            PrjData.PrjIniName = "NONE";
            TB_PRJ_NAME.Text = "NONE";
            PrjData.PrjName = "NONE";


            TB_DUT_NAME.Text = "NONE";

            //for DutFile
            PrjData.DutIniName = "NONE";
            // The DUT list is emptied and its text set to "NONE", so a new DUT name compared
            // against it cannot match a real DUT.
            CB_DUT_LIST.Items.Clear();
            PrjData.DutName = "NONE";
            CB_DUT_LIST.Text = "NONE";
            PrjData.DutParmIniName = "NONE";



        }


    }

}
