/*
 * Switches the form's controls between idle and running states, and handles the FUOTA RWC test
 * start/stop button, the PER graph axis limits, text zoom, the echo-payload text boxes and the
 * dump of remote commands from the RWC5020x. State is shared through Module1 globals: gAtest_flag
 * marks a test in progress, and gRunStat and gProgRunningFlag are set when a run starts. A run
 * first calls one of the gui_disable_buttons_4_run_* or gui_disable_buttons_4_gen_doc methods to
 * lock the controls it must not touch. Later, gui_enable_all_buttons restores the idle layout,
 * button texts and button images. Several handlers skip redrawing PN_DRAW_PER while gAtest_flag is
 * 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms.VisualStyles;
using System.Timers;
using System.Security.Cryptography;
using OpenTK.Graphics.OpenGL;
using System.Security.Policy;
using OpenTK;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;




namespace LoRa
{
    public partial class Form1 : Form
    {
        // #18 FUOTA certi
        private void CK_SHOW_LOCAL_IP_ON_APP_CheckedChanged(object sender, EventArgs e)
        {
            // Only refreshes the form title; how the checkbox changes the title is decided inside
            // set_form_title_text.
            set_form_title_text();
        }
        /// <summary>
        /// The button text selects the action: "START" launches the FUOTA auto thread and "STOP"
        /// asks it to end. The interim text "Waiting..." contains neither word, so a click in that
        /// state starts or stops nothing.
        /// </summary>
        private void BT_RUN_FUOTA_RWC_TEST_Click(object sender, EventArgs e)
        {
            Button but4 = null;
            string PreferFreqProperty;
            int checkbandLCR;

            string tempTxt;
            string prefixStr;

            prefixStr = null;

            // If gDisp_thread_flag is still 1, only a wait popup is shown and no run state is
            // touched.
            if (Module1.gDisp_thread_flag == 1)      // Is the running test still running after pressing stop button
            {
                popup_wait_win();
            }
            else
            {
                but4 = BT_RUN_FUOTA_RWC_TEST;
                close_my_popup();
                int retryCnt;
                int retryDelay = 3000;
                retryCnt = 0;
                // The total-time counter is cleared and enabled before any check runs, so an early
                // return still leaves gTotalTimeEn at 1; gui_enable_all_buttons is where it goes
                // back to 0.
                Module1.gTotalElpsTime = 0;
                Module1.gTotalTimeEn = 1;
                tempTxt = "";
                prefixStr = "";
                // Returns silently, with no message, when the project path is ".\\" or "NONE", the
                // DUT name is "NONE", or the DUT combo box text is empty.
                if (LoRa.Form1.PrjData.PrjName.Equals(".\\") || LoRa.Form1.PrjData.PrjName.Equals("NONE") ||
                    LoRa.Form1.PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
                {
                    return;
                }

                // The checks run in order; the first one that fails shows its message and nothing
                // else happens on this click.
                if (Module1.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show("Connect RWC5020x First");
                }
                else if (LoRa.Form1.PrjData.PrjName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create or open a Project");
                }
                else if (LoRa.Form1.PrjData.DutName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create a DUT name");
                }
                else if (Module1.gDemoPrjFlag != 0)
                {
                    MessageBox.Show("Cannot run with demo project\n");
                }
                else if (but4.Text.Contains("START"))
                {
                    // Band option check
                    checkbandLCR = ck_band_lic();
                    // ck_band_lic returns 0 when the band licence is present. A return of 1 names
                    // 400 MHz and any other nonzero value names 900 MHz; for example, 2 shows "No
                    // BAND Option license(900 MHz)", where the closing parenthesis comes from the
                    // string itself.
                    if (checkbandLCR != 0)
                    {
                        if (checkbandLCR == 1) PreferFreqProperty = "400 MHz)";
                        else PreferFreqProperty = "900 MHz)";
                        MessageBox.Show("No BAND Option license(" + PreferFreqProperty);
                        return;
                    }

                    // When gTestWoEquip is nonzero, the equipment-connection check is skipped.
                    if (Module1.gTestWoEquip == 0)
                    {
                        if (Module1.gRWC5020_IsConnected == 0)
                        {
                            MessageBox.Show("no RWC5020x");
                            return;
                        }
                    }
                    // A label that shows only ".bin" is treated as "no firmware file chosen", and
                    // the run does not start.
                    if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                    {
                        MessageBox.Show("NO bin file is selected\nNeed to select a binary to test item");
                    }
                    else
                    {
                        // The flags, run mode and button state are all set before the thread is
                        // created, so they are in place when StartLoraFuotaAutoThread begins. The
                        // button is disabled while it shows STOP, and nothing in this handler
                        // enables it again.
                        Module1.gProgRunningFlag = 1;
                        but4.Enabled = false;
                        but4.Text = "STOP";
                        // In this file, image index 106 goes with STOP text and 105 with START/RUN
                        // text; the stop request below also switches back to 105.
                        system_change_bt_img_to(but4, 106);
                        Module1.gRunStat = _run_mode_t.FUOTA_RWC;
                        Module1.gAtest_flag = 1;
                        // A new Thread object is created and stored in thr_auto_fuota on every
                        // start.
                        thr_auto_fuota = new Thread(new ThreadStart(StartLoraFuotaAutoThread));
                        thr_auto_fuota.Start();

                        // timer_stop_mon is started on both the start path and the stop path.
                        timer_stop_mon.Start();
                    }
                }
                else if (but4.Text.Contains("STOP"))
                {
                    // Stopping only clears gAtest_flag, shows "Waiting..." and starts
                    // timer_stop_mon; this handler does not join or abort the worker thread.
                    Module1.gRunStat = _run_mode_t.FUOTA_RWC;
                    but4.Text = "Waiting...";
                    Module1.gAtest_flag = 0;
                    timer_stop_mon.Start();
                    set_rx_gain_warn_win_invisible();
                    system_change_bt_img_to(but4, 105);
                } 
            }
        }

        // 1 param check
        private void NUM_GRH_XLEFT_ValueChanged(object sender, EventArgs e)
        {
            // 조건:: XAXIS Min. 최대값, XAXIS Max. 최소값
            int Sep_gap = 10;
            decimal new_max, new_min;
            decimal temp_left;    // 10
            temp_left = 10;
            // Keeps XLEFT at least 10 above XRIGHT. For example, with XRIGHT 50, entering 55 gives
            // 55 < 60, so XLEFT becomes 60. Assigning Value raises this handler again, but 60 < 60
            // is false, so it stops. NumericUpDown throws if XRIGHT + 10 is above XLEFT.Maximum.
            temp_left = NUM_GRH_XRIGHT.Value + Sep_gap;
            if (NUM_GRH_XLEFT.Value < temp_left)
            {
                new_min = Sep_gap;
                new_max = NUM_GRH_XRIGHT.Value + new_min;

                NUM_GRH_XLEFT.Value = new_max;
            }


            // The redraw is skipped while a test is running (gAtest_flag 1).
            if (Module1.gAtest_flag == 0)
            {
                PN_DRAW_PER.Invalidate();
            }
        }
        private void NUM_GRH_XRIGHT_ValueChanged(object sender, EventArgs e)
        {
            // Condition: XAXIS Min. max, XAXIS Max. Minimum
            int Sep_gap = 10;
            decimal temp_max, temp_min;

            temp_max = 10;
            // The mirror rule: XRIGHT must be at most XLEFT − 10. With XLEFT 100, entering 95
            // fails 95 ≤ 90, so XRIGHT is clamped to 90; the re-raised event then finds 90 within
            // range and stops.
            temp_max = NUM_GRH_XLEFT.Value - Sep_gap;
            if (NUM_GRH_XRIGHT.Value > temp_max)
            {
                temp_min = Sep_gap;
                temp_min = NUM_GRH_XLEFT.Value - temp_min;
                NUM_GRH_XRIGHT.Value = temp_min;
            }

            if (Module1.gAtest_flag == 0)
            {
                PN_DRAW_PER.Invalidate();
            }

        }

        // 2. en graph.... 
        private void CK_GRH_DR_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the new graph selection through set_ck_per_graph first, then redraws, but
            // only when no test is running.
            set_ck_per_graph();
            if (Module1.gAtest_flag == 0)
                PN_DRAW_PER.Invalidate();
        }

        private void set_craet_report_bt_enable()
        {

            // The final state follows two rules. The button is disabled on a demo unit. It is also
            // disabled whenever the UTIL tab shows its MFG or NST sub-tab, even on a real unit.
            // The tab check comes second, so it can switch off a button the first rule enabled.
            if (Module1.gDemoUnit != 0)   // can be activated only in real unit
            {
                BT_CREATE_REPORT.Enabled = false;
            }
            else
            {
                BT_CREATE_REPORT.Enabled = true;
            }
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG) || (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST))
                    BT_CREATE_REPORT.Enabled = false;
            }
        }

        // when run certi
        private void gui_disable_buttons_4_run_certi()
        {
            // disable
            cert_disable_param_grp();             // parameter ctrl groups
            // Locks the controls for a certification run; gui_enable_all_buttons sets every one of
            // them back to true and hides the progress bar again.
            gui_set_cert_config_btns_false();    // Test config button
            testConfigToolStripMenuItem.Enabled = false;
            CB_DUT_LIST.Enabled = false;
            BT_SEL_LINK_LOG_TAB.Enabled = false;
            BT_SEL_UTIL_TAB.Enabled = false;
            BT_SEL_PERF_TAB.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            CK_SEND_CMD_2_DUT_CERTI.Enabled = false;
            //certi doc creator 
            PRG_CREATING_DOC.Visible = true;    //show

        }

        private void cert_enable_param_grp()
        {
            // Enables the same six regional parameter groups that cert_disable_param_grp disables;
            // the two methods must list the same groups.
            GRB_EU_CERTI_PARAMS.Enabled = true;
            GRB_US_CERTI_PARAMS.Enabled = true;
            GRB_AS_CERTI_PARAMS.Enabled = true;
            GRB_KR_CERTI_PARAMS.Enabled = true;
            GRB_IN_CERTI_PARAMS.Enabled = true;
            GRB_SKT_CERTI_PARAMS.Enabled = true;
        }

        private void cert_disable_param_grp()
        {
            GRB_EU_CERTI_PARAMS.Enabled = false;
            GRB_US_CERTI_PARAMS.Enabled = false;
            GRB_AS_CERTI_PARAMS.Enabled = false;
            GRB_KR_CERTI_PARAMS.Enabled = false;
            GRB_IN_CERTI_PARAMS.Enabled = false;
            GRB_SKT_CERTI_PARAMS.Enabled = false;
        }

        private void gui_enable_all_buttons()
        {
            // RF Config
            gui_enable_all_main_menu();
            // Restores the idle layout after any kind of run. It enables menus and buttons, resets
            // each run button's text and image to its START/RUN state, and clears the time-enable
            // flags.
            gui_set_cert_config_btns_true();
            gui_set_cert_run_btns_true();
            Update_cert_selected_nums();                            // GUI related functions have to be last.

            cert_enable_param_grp();
            projectToolStripMenuItem.Enabled = true;
            setupToolStripMenuItem.Enabled = true;
            utilityToolStripMenuItem.Enabled = true;
            hepToolStripMenuItem.Enabled = true;
            GR_PERF_TEST_CONFIG.Enabled = true;
            BT_NEW_DUT.Enabled = true;
            CB_DUT_LIST.Enabled = true;
            GB_PERF_SENS_TEST_COND.Enabled = true;
            BT_RESET_PERF_TEST_PARAMS.Enabled = true;

            // Enables BT_CREATE_REPORT only through the demo-unit and tab rules, not
            // unconditionally.
            set_craet_report_bt_enable();

            BT_OPEN_REPORT.Enabled = true;
            BT_CON_STATUS_TXT.Enabled = true;
            PN_CONNECT_SETUP.Enabled = true;
            CK_SEND_CMD_2_DUT_CERTI.Enabled = true;
            //certi doc creator 
            PRG_CREATING_DOC.Visible = false;

            set_test_menu_cfg_enable();

            BT_UTIL_LBT_CFG.Enabled = true;
            BT_RUN_UTIL_MFG.Enabled = true;
            BT_RUN_LBT.Enabled = true;
            BT_RUN_UTIL_NST.Enabled = true;
            BT_RUN_MAC_SCRIPT.Enabled = true;
            BT_PERF_PER.Enabled = true;
            BT_PERF_LBT_TEST.Enabled = true;
            PN_LBT.Enabled = true;
            BT_LBT_INDI.Enabled = true;    // spec in
            BT_UTIL_MFG_CFG.Enabled = true;
            PN_PERF_TAB.Enabled = true;
            BT_RUN_FUOTA_CERTI_TEST.Enabled = true;
            BT_RUN_FUOTA_RWC_TEST.Enabled = true;

            gui_enable_all_util_menu();

            // The MAC command panel is shown only on the link-log tab, or on the UTIL tab when the
            // NST TRX selection text contains "SG" or "SA".
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG || (TAB_MAIN_MENU.SelectedTab == TAB_UTIL &&
                (CB_NST_TRX.Text.Contains("SG") || CB_NST_TRX.Text.Contains("SA"))))
            {
                PN_MAC_COMMAND.Visible = true;
            }
            else
            {
                PN_MAC_COMMAND.Visible = false;
            }
            system_show_scr_ato_license();

            BT_RUN_FUOTA_CERTI_TEST.Text = "START TEST";
            BT_RUN_FUOTA_RWC_TEST.Text = "START TEST";

            perf_renew_per_tested_graph_and_text();
            // Both time counters are disabled after the PER graph and text are renewed.
            Module1.gTotalTimeEn = 0;
            Module1.gCurrItemTimeEn = 0;

            if (BT_RUN_PERF_TEST.Text.ToLower().Contains("waiting") && BT_RUN_PERF_TEST.Enabled == false)
            {
                BT_RUN_PERF_TEST.Text = "START TEST";
            }

            // Whatever state the performance button was in, it always ends here enabled and
            // showing "START TEST".
            BT_RUN_PERF_TEST.Text = "START TEST";
            BT_RUN_PERF_TEST.Enabled = true;

            BT_RUN_ALL_CERTI_TEST.Text = "START TEST";
            // Every certification run button goes back to "START TEST" with image 105.
            system_change_bt_img_to(BT_RUN_ALL_CERTI_TEST, 105);
            BT_RUN_EU_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_EU_CERTI_TEST, 105);
            BT_RUN_US_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_US_CERTI_TEST, 105);
            BT_RUN_AS_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_AS_CERTI_TEST, 105);
            BT_RUN_KR_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_KR_CERTI_TEST, 105);
            BT_RUN_SK_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_SK_CERTI_TEST, 105);
            BT_RUN_IN_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_IN_CERTI_TEST, 105);
            // The utility RUN labels keep their leading spaces exactly as written here.
            BT_RUN_UTIL_MFG.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);
            BT_RUN_LBT.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_LBT, 105);
            BT_RUN_UTIL_NST.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_NST, 105);
            BT_RUN_FUOTA_CERTI_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, 105);
            BT_RUN_FUOTA_RWC_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, 105);
        }

        private void gui_disable_all_main_menu()
        {
            // Locks only the four tab-selector buttons; callers add their own extra controls.
            BT_SEL_CERTI_TAB.Enabled = false;
            BT_SEL_PERF_TAB.Enabled = false;
            BT_SEL_UTIL_TAB.Enabled = false;
            BT_SEL_LINK_LOG_TAB.Enabled = false;
        }

        private void gui_enable_all_main_menu()
        {
            // The certification tab button is not simply set to true; set_cert_tab_en_disen
            // decides its state, while the other three selectors are always enabled.
            set_cert_tab_en_disen();
            BT_SEL_PERF_TAB.Enabled = true;
            BT_SEL_UTIL_TAB.Enabled = true;
            BT_SEL_LINK_LOG_TAB.Enabled = true;

        }

        private void gui_disable_all_util_menu()
        {
            // Disables the five utility sub-buttons and both NST parameter panels.
            BT_UTIL_NST_SG.Enabled = false;
            BT_UTIL_NST_SA.Enabled = false;
            BT_UTIL_MFG.Enabled = false;
            BT_UTIL_FUOTA_CERT.Enabled = false;
            BT_UTIL_FUOTA_RWC.Enabled = false;
            PN_NST_PROT_PARAMS.Enabled = false;
            PN_NST_RF_PARAMS.Enabled = false;
        }

        private void gui_enable_all_util_menu()
        {
            // Sets true only the two NST panels directly. The five sub-buttons disabled by
            // gui_disable_all_util_menu are left to set_util_sel_sub_color.
            set_util_sel_sub_color();
            PN_NST_PROT_PARAMS.Enabled = true;
            PN_NST_RF_PARAMS.Enabled = true;
        }

        private void gui_disable_menu_common()
        {
            // Shared lock used by the MFG, NST and LBT disable methods: tab selectors, utility
            // menu, menu-strip items, DUT and report controls, and connection setup.
            gui_disable_all_main_menu();
            gui_disable_all_util_menu();
            //
            projectToolStripMenuItem.Enabled = false;
            setupToolStripMenuItem.Enabled = false;
            utilityToolStripMenuItem.Enabled = false;
            hepToolStripMenuItem.Enabled = false;

            CB_DUT_LIST.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
        }

        private void gui_disable_buttons_4_run_logging()
        {
            // Logging locks the tab selectors and menus but leaves the utility sub-menu alone.
            gui_disable_all_main_menu();
            CB_DUT_LIST.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
            //
            projectToolStripMenuItem.Enabled = false;
            setupToolStripMenuItem.Enabled = false;
            utilityToolStripMenuItem.Enabled = false;
            hepToolStripMenuItem.Enabled = false;

        }

        private void gui_disable_buttons_4_run_mfg()
        {
            gui_disable_menu_common();
            BT_UTIL_MFG_CFG.Enabled = false;
            BT_RUN_UTIL_MFG.Enabled = false;
            // The message flow chart panel is shown for MFG runs; gui_enable_all_buttons does not
            // hide it.
            PN_MSG_FLOW_CHART.Visible = true;
        }

        private void gui_disable_buttons_4_run_nst()
        {
            gui_disable_menu_common();
            BT_RUN_UTIL_NST.Enabled = false;
        }

        private void gui_enable_buttons_4_run_nst()
        {
            // Restores everything first, then puts the NST run button back to its idle "RUN" text
            // and image 105.
            gui_enable_all_buttons();
            BT_RUN_UTIL_NST.Enabled = true;
            BT_RUN_UTIL_NST.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_NST, 105);

        }
        private void gui_disable_buttons_4_run_lbt()
        {
            // Besides the common lock, the LBT config, indicator and run buttons are disabled;
            // gui_enable_all_buttons enables all three again.
            gui_disable_menu_common();
            BT_UTIL_LBT_CFG.Enabled = false;
            BT_LBT_INDI.Enabled = false;
            BT_RUN_LBT.Enabled = false;
        }

        private void gui_disable_buttons_4_run_perf()
        {
            // The three gateway test panels are disabled here, but gui_enable_all_buttons does not
            // set them back to true.
            gui_disable_all_main_menu();
            GR_PERF_TEST_CONFIG.Enabled = false;
            CB_DUT_LIST.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            GB_PERF_SENS_TEST_COND.Enabled = false;
            BT_RESET_PERF_TEST_PARAMS.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            PN_PERF_TAB.Enabled = false;
            //

            PN_GW_NORM_TEST.Enabled = false;
            PN_GW_CW_INF_TEST.Enabled = false;
            PN_GW_ADJ_TEST.Enabled = false;

            projectToolStripMenuItem.Enabled = false;
            setupToolStripMenuItem.Enabled = false;
            utilityToolStripMenuItem.Enabled = false;
            hepToolStripMenuItem.Enabled = false;
        }

        private void gui_disable_buttons_4_run_script()
        {
            // A script run switches BT_RUN_MAC_SCRIPT to "STOP" with image 106 while disabling it.
            // BT_START_LOGGING and PN_MAC_SCRIPT_EDIT are not enabled again by
            // gui_enable_all_buttons.
            BT_START_LOGGING.Enabled = false;
            CB_DUT_LIST.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            PN_MAC_SCRIPT_EDIT.Enabled = false;
            BT_RUN_MAC_SCRIPT.Enabled = false;
            //
            projectToolStripMenuItem.Enabled = false;
            setupToolStripMenuItem.Enabled = false;
            utilityToolStripMenuItem.Enabled = false;
            hepToolStripMenuItem.Enabled = false;

            BT_RUN_MAC_SCRIPT.Text = "STOP";
            gui_disable_all_main_menu();
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 106);
        }
        private void gui_disable_buttons_4_gen_doc()
        {
            // Report generation disables the certification run buttons and shows the progress bar.
            // BT_RUN_GW_AUTO_TEST is disabled here and is not enabled again in
            // gui_enable_all_buttons.
            set_cert_run_btns_false();
            gui_disable_all_main_menu();
            gui_disable_all_util_menu();
            //
            PRG_CREATING_DOC.Visible = true;
            //
            projectToolStripMenuItem.Enabled = false;
            setupToolStripMenuItem.Enabled = false;
            utilityToolStripMenuItem.Enabled = false;
            hepToolStripMenuItem.Enabled = false;
            //
            CB_DUT_LIST.Enabled = false;
            BT_NEW_DUT.Enabled = false;
            GB_PERF_SENS_TEST_COND.Enabled = false;
            BT_CREATE_REPORT.Enabled = false;
            BT_OPEN_REPORT.Enabled = false;
            BT_RUN_PERF_TEST.Enabled = false;
            BT_CON_STATUS_TXT.Enabled = false;
            PN_CONNECT_SETUP.Enabled = false;
            BT_RUN_LBT.Enabled = false;
            BT_RUN_GW_AUTO_TEST.Enabled = false;
            gui_disable_all_util_menu();

        }

        private void enable_buttons_after_gen_doc()
        {
            // set_craet_report_bt_enable runs here and again inside gui_enable_all_buttons; the
            // later call determines the button's final state.
            BT_CREATE_REPORT.Text = "CREATE REPORT";
            set_craet_report_bt_enable();
            TB_STATUS.Text = "";
            gui_enable_all_buttons();
            PRG_CREATING_DOC.Visible = false;
        }

        /// <summary>
        /// Runs only while the RWC5020x is connected; otherwise it does nothing and shows no
        /// message. The do_clear argument is not read.
        /// </summary>
        private void dump_rmt_cmd(int do_clear)
        {
            RichTextBox r_buf = null;
            string fNamePath = null;
            if (Module1.gRWC5020_IsConnected != 0)
            {
                r_buf = RTB_RMT_CMD_BUF;
                r_buf.Clear();
                // The buffer is cleared before reading, so the saved file holds only the commands
                // from this read.
                read_remote_cmd_data(r_buf, 0, 3000);
                if (r_buf.Text.Length > 0)
                {
                    DateTime d_now;
                    d_now = DateTime.Now;
                    // The file goes in the DUT folder as "<DUT name>_RmtCmds_<current time with
                    // colons removed>.txt", because colons are not allowed in Windows file names.
                    fNamePath = LoRa.Form1.PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_RmtCmds_" + Module1.remove_colon(d_now.ToString()) + ".txt";
                    r_buf.SaveFile(fNamePath, RichTextBoxStreamType.PlainText);
                    // Process.Start with a .txt path opens the file in the program associated with
                    // that file type.
                    System.Diagnostics.Process.Start(fNamePath);
                }
                else
                {
                    MessageBox.Show("No remoted cmds in RWC5020x");
                }
            }
        }
        private void readCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dump_rmt_cmd(1);
        }
        private void clearCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the clear command and ignores whatever query_remote_cmd returns.
            query_remote_cmd("EXEC:INFO:REMOTE_CLEAR", 3000);
        }

        private void PN_DEBUG_WIN_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the grab point in a Module1 global that move_pop_win is given nothing else to
            // work from.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // When the mouse down event begins, start dragging 
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_DEBUG_WIN_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            // Sleeps 10 ms on the UI thread for every mouse-move event, even when no button is
            // held.
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_DEBUG_WIN);
            }
        }

        private void CK_SHOW_DEBUG_WIN_CheckedChanged(object sender, EventArgs e)
        {
            if (CK_SHOW_DEBUG_WIN.Checked == true)
            {
                System.Drawing.Point loc;

                // Places the debug panel near the form's bottom-right corner, 20 px from the right
                // and 60 px from the bottom. For example, a 1200×800 form and a 400×300 panel give
                // (780, 440).
                loc = new System.Drawing.Point(Size.Width - PN_DEBUG_WIN.Size.Width - 20, Size.Height - PN_DEBUG_WIN.Size.Height - 60);
                PN_DEBUG_WIN.Location = loc;
                PN_DEBUG_WIN.Visible = true;
            }
            else
            {
                PN_DEBUG_WIN.Visible = false;
            }
        }

        private void zoom_per_graph()
        {
            decimal temp1;
            decimal temp2, temp3, temp4, temp5;

            // Applies each stored axis value only when it lies within that control's Minimum and
            // Maximum, which avoids the NumericUpDown range exception; an out-of-range value
            // leaves that axis unchanged.
            temp5 = NUM_GRH_XLEFT.Maximum;
            if (Module1.gPerGraphXleft <= temp5)
            {
                temp4 = NUM_GRH_XLEFT.Minimum;
                if (Module1.gPerGraphXleft >= temp4)
                {
                    temp3 = Module1.gPerGraphXleft;
                    // XLEFT is set first, so its handler checks it against the old XRIGHT. With
                    // XRIGHT at 120 and stored values 100 and 50, XLEFT ends at 130, and setting
                    // XRIGHT to 50 then leaves it at 50.
                    NUM_GRH_XLEFT.Value = temp3;
                }
            }

            temp2 = NUM_GRH_XRIGHT.Maximum;
            if (Module1.gPerGraphXRight <= temp2)
            {
                temp1 = NUM_GRH_XRIGHT.Minimum;
                if (Module1.gPerGraphXRight >= temp1)
                {
                    NUM_GRH_XRIGHT.Value = Module1.gPerGraphXRight;
                }
            }
            if (Module1.gAtest_flag == 0)
            {
                PN_DRAW_PER.Invalidate();
            }
        }

        private void BT_FIT_PER_GRAPH_Click(object sender, EventArgs e)
        {
            zoom_per_graph();
        }



        // Log win scroll 
        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only during a test, a click moves the caret to the end of the log and scrolls there
            // before focus is moved to RTB_SPY.
            if (Module1.gAtest_flag == 1)
            {
                set_showtext_regular();
                richTextBox1.SelectionStart = richTextBox1.Text.Length;
                richTextBox1.ScrollToCaret();
                RTB_SPY.Focus();  // >> 이미 lock이 걸린 후. 이시점에서 lock을 푼다. 이래야 lock이 풀림
            }
        }

        private void richTextBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same as the single-click handler: this only acts during a test.
            if (Module1.gAtest_flag == 1)
            {
                set_showtext_regular();
                richTextBox1.SelectionStart = richTextBox1.Text.Length;
                richTextBox1.ScrollToCaret();
                RTB_SPY.Focus();  // >> 이미 lock이 걸린 후. 이시점에서 lock을 푼다. 이래야 lock이 풀림
            }
        }

        private void set_text_zoom(float value)
        {
            double temp_zoom;

            // Clamps the zoom to the range 0.5 to 3: for example, 4 becomes 3 and 0.2 becomes 0.5.
            // The same factor is then applied to all four log boxes.
            if (value < 0.5)
            {
                temp_zoom = 0.5;
            }
            else if (value > 3)
            {
                temp_zoom = 3;
            }
            else temp_zoom = value;
            value = (float)temp_zoom;

            RTB_LOG.ZoomFactor = value;
            RTB_MFG.ZoomFactor = value;
            richTextBox1.ZoomFactor = value;
            RTB_TX_POW_TBL.ZoomFactor = value;
        }

        private void BT_PERF_SUM_CHECK_Click(object sender, EventArgs e)
        {
            decimal temp_val;
            // The decimal index is truncated to int before the title is written.
            temp_val = NUM_PERF_TEST_IDX.Value;
            write_perf_test_cond_title((int)temp_val);
        }

        //   echo request
        private void MAC_1_ECHO_LEN_ValueChanged(object sender, EventArgs e)
        {
            int max_value = 2;
            decimal temp;
            // The payload box's MaxLength is twice the echo length, so a length of 5 allows 10
            // characters. add_zero_in_TB and the position label are then refreshed for the new
            // limit.
            temp = MAC_1_ECHO_LEN.Value * (decimal)max_value;
            MAC_1_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)temp;
            Module1.add_zero_in_TB(MAC_1_ECHO_REQ_TB_PAYLOAD);
            Module1.disp_pos_ato_TEXT(MAC_1_ECHO_REQ_TB_PAYLOAD, MAC_1_LB_ECHO_REQ_POS);
        }

        private void MAC_2_ECHO_LEN_ValueChanged(object sender, EventArgs e)
        {
            int max_value = 2;
            decimal temp;
            // Same rule for the second echo request: MaxLength is twice MAC_2_ECHO_LEN.
            temp = MAC_2_ECHO_LEN.Value * (decimal)max_value;
            MAC_2_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)temp;
            Module1.add_zero_in_TB(MAC_2_ECHO_REQ_TB_PAYLOAD);
            Module1.disp_pos_ato_TEXT(MAC_2_ECHO_REQ_TB_PAYLOAD, MAC_2_LB_ECHO_REQ_POS);
        }

        private void MAC_3_ECHO_LEN_ValueChanged(object sender, EventArgs e)
        {
            int max_value = 2;
            decimal temp;
            // Same rule for the third echo request: MaxLength is twice MAC_3_ECHO_LEN.
            temp = MAC_3_ECHO_LEN.Value * (decimal)max_value;
            MAC_3_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)temp;
            Module1.add_zero_in_TB(MAC_3_ECHO_REQ_TB_PAYLOAD);
            Module1.disp_pos_ato_TEXT(MAC_3_ECHO_REQ_TB_PAYLOAD, MAC_3_LB_ECHO_REQ_POS);
        }

        private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each keystroke goes through Module1.check_only_hex, which receives the
            // KeyPressEventArgs before the character is inserted.
            Module1.check_only_hex(e);
        }

        private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            // Refreshes the position label after each key release so it follows the caret.
            Module1.disp_pos_ato_TEXT(MAC_1_ECHO_REQ_TB_PAYLOAD, MAC_1_LB_ECHO_REQ_POS);
        }

        private void MAC_1_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_1_ECHO_REQ_TB_PAYLOAD, MAC_1_LB_ECHO_REQ_POS);
        }

        private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs add_zero_in_TB on the payload; other keys are left to the KeyPress
            // filter.
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(MAC_1_ECHO_REQ_TB_PAYLOAD);
            }
        }

        private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Second payload box: uses the same check_only_hex filter as the first.
            Module1.check_only_hex(e);
        }

        private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_2_ECHO_REQ_TB_PAYLOAD, MAC_2_LB_ECHO_REQ_POS);
        }

        private void MAC_2_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_2_ECHO_REQ_TB_PAYLOAD, MAC_2_LB_ECHO_REQ_POS);
        }

        private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(MAC_2_ECHO_REQ_TB_PAYLOAD);
            }
        }

        private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Third payload box: uses the same check_only_hex filter as the first.
            Module1.check_only_hex(e);
        }

        private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_3_ECHO_REQ_TB_PAYLOAD, MAC_3_LB_ECHO_REQ_POS);
        }

        private void MAC_3_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_3_ECHO_REQ_TB_PAYLOAD, MAC_3_LB_ECHO_REQ_POS);
        }

        private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(MAC_3_ECHO_REQ_TB_PAYLOAD);
            }
        }

        private void NUM_TEXT_ZOOM_ValueChanged(object sender, EventArgs e)
        {
            decimal temp;

            // Only the text boxes are clamped to 0.5–3; the NumericUpDown keeps its own value.
            temp = NUM_TEXT_ZOOM.Value;
            set_text_zoom((float)temp);
        }

        private void NUM_TEXT_ZOOM_DoubleClick(object sender, EventArgs e)
        {
            int max_value = 1;
            decimal temp;

            temp = (decimal)max_value;
            // Resets the zoom to 1. If the value actually changes, ValueChanged also fires, so
            // set_text_zoom can run twice with the same factor.
            NUM_TEXT_ZOOM.Value = temp;

            temp = NUM_TEXT_ZOOM.Value;
            set_text_zoom((float)temp);
        }

        private void LB_PERF_PARAM_P_START_TITLE_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                // Copies the DR0 start power to DR1–DR7 only when no test is running.
                // gOpeningDutDataflag stays at 1 while the seven values are copied and returns to
                // 0 afterwards.
                Module1.gOpeningDutDataflag = 1;
                NUM_PERF_SENS_POW_START_DR1.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR2.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR3.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR4.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR5.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR6.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                NUM_PERF_SENS_POW_START_DR7.Value = NUM_PERF_SENS_POW_START_DR0.Value;
                Module1.gOpeningDutDataflag = 0;
            }

            // These three follow-up calls run even when gAtest_flag is 1 and nothing was copied.
            save_prv_perf_params();
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
        }




    }
}
