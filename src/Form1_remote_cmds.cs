/*
 * Fills the DUT combo from the valid ini files in the project folder, loads the chosen DUT, and
 * runs command scripts against the test equipment or the DUT serial port. The RUN/STOP handlers
 * set the Module1 run flags (gRunStat, gProgRunningFlag, gAtest_flag) and start a worker thread.
 * The RWC worker copies the script through Invoke and verifies every line. It then sends the lines
 * one by one, handling SLEEP and one START_FOR/END_FOR loop, until gAtest_flag or gRunStopFlag
 * stops it. Shared flags such as gUpdating_dut_list_flag and gOpeningDutDataflag keep the combo's
 * change handler from loading a DUT while code changes the list. Other helpers put bitmap
 * resources on controls and draw line numbers beside script boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Drawing.Printing;
using Word = Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System.Media;
using System.Net.NetworkInformation;
using OpenTK.Graphics.OpenGL;


namespace LoRa
{
    public partial class Form1 : Form
    {


        #region Dut List Methods

        /// <summary>
        /// Rebuilds CB_DUT_LIST from the files in PrjData.PrjPath for which Module1.find_valid_ini
        /// returns 0, and stores the count in PrjData.num_dut. With mode 0 no DUT is selected. Any
        /// other mode selects the entry whose name matches TB_NEW_DUT_NAME (case-insensitive) and
        /// loads it with open_ini_dut(1). gUpdating_dut_list_flag stays 1 for the whole rebuild, so
        /// CB_DUT_LIST_SelectedIndexChanged does not load a DUT while items are cleared and
        /// re-added.
        /// </summary>
        private void update_dut_list_n_open(int mode)
        {
            // Fixed at 1 and used only for the text zoom near the end.
            int dut_cnt = 1;
            int i;
            int nRet;
            string[] dir_list = null;

            // The combo stays disabled until the last line, so the user cannot pick an entry
            // during the rebuild.
            CB_DUT_LIST.Enabled = false;
            DGRID_MFG.Rows.Clear();
            Module1.gUpdating_dut_list_flag = 1;

            // Read outside the try block, so an exception here (for example a missing project
            // folder) goes to the caller.
            dir_list = Directory.GetFiles(PrjData.PrjPath);


            int prev_file_cnt = 0;
            int cur_file_cnt = 0;
            try
            {
                prev_file_cnt = CB_DUT_LIST.Items.Count;        // get prev dut cnt

                CB_DUT_LIST.Items.Clear();
                CB_DUT_LIST.Text = "";

                for (i = 0; i < dir_list.Length; i++)
                {
                    // Only accepted files are listed, and only by file name.
                    if (Module1.find_valid_ini(dir_list[i]) == 0)
                    {
                        CB_DUT_LIST.Items.Add(Module1.get_only_filename(dir_list[i]));

                        cur_file_cnt = cur_file_cnt + 1;
                    }
                }

                nRet = cur_file_cnt;                // get current dut list cnt
                PrjData.num_dut = cur_file_cnt;
                // No DUT files, or mode 0, leaves the text blank and sets PrjData.DutName to NONE,
                // the marker that the other handlers here test for.
                if (cur_file_cnt == 0)
                {
                    CB_DUT_LIST.Text = "";
                    PrjData.DutName = "NONE";
                }
                else if (mode == 0)
                {//File Changed call by another function
                    CB_DUT_LIST.Text = "";
                    PrjData.DutName = "NONE";
                }
                else
                {
                    try
                    {
                        if (CB_DUT_LIST.Items.Count > 0)
                        {
                            // The loop does not stop at a match, so if two names differ only in
                            // case, the later one ends up selected.
                            for (i = 0; i < CB_DUT_LIST.Items.Count; i++)
                            {
                                if (CB_DUT_LIST.Items[i].ToString().ToLower().Equals(TB_NEW_DUT_NAME.Text.ToLower()))
                                {
                                    CB_DUT_LIST.SelectedIndex = i;
                                    CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                                }
                            }
                            PrjData.DutName = CB_DUT_LIST.Text;
                            // Both paths come from the chosen name: DUT "A1" in project folder P
                            // gives DutPath P\A1 and DutIniName P\A1.ini.
                            PrjData.DutPath = PrjData.PrjPath + "\\" + PrjData.DutName;
                            PrjData.DutIniName = PrjData.PrjPath + "\\" + PrjData.DutName + ".ini";

                            // If no entry matched, SelectedIndex is still -1 after the Clear
                            // above, so this indexer throws. The catch below then resets the text
                            // and sets DutName to NONE, while DutPath and DutIniName keep the
                            // paths built from the empty name.
                            CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                            open_ini_dut(1);
                        }
                        else
                        {
                            CB_DUT_LIST.Text = "";
                            PrjData.DutName = "NONE";
                        }
                    }
                    catch (Exception w)
                    {
                        CB_DUT_LIST.Text = "";
                        PrjData.DutName = "NONE";
                    }
                }

                // NumericUpDown.Value throws when set above Maximum, so the step value is copied
                // only when it fits the target's maximum.
                decimal pMax = NUM_PERF_PER_SCALE.Maximum;
                if (NUM_PERF_SENS_POW_STEP.Value <= pMax)
                {
                    decimal pVal = NUM_PERF_SENS_POW_STEP.Value;
                    NUM_PERF_PER_SCALE.Value = pVal;
                }


                if (CB_DUT_LIST.Text.Equals("NONE"))
                {
                    delCurrentDUTToolStripMenuItem1.Enabled = false;
                }
                else
                {
                    delCurrentDUTToolStripMenuItem1.Enabled = true;
                }

                try
                {
                    // The project ini is rewritten after every rebuild, and a failure here is
                    // ignored so that the refresh still completes.
                    save_ini_prj(PrjData.PrjIniName);
                }
                catch (Exception w)
                {
                }

            }
            catch (Exception w) { }

            bool enableFlag;
            // Recomputed after the try, so the delete menu item matches the final text even when
            // an exception ended the block early. Unlike the check above, an empty text also
            // disables it.
            enableFlag = !(CB_DUT_LIST.Text.Length == 0 || CB_DUT_LIST.Text.Equals("NONE"));
            delCurrentDUTToolStripMenuItem1.Enabled = enableFlag;

            // Sets the zoom control to 1 and passes the value read back from the control to
            // set_text_zoom.
            decimal tVal = (decimal)dut_cnt;
            NUM_TEXT_ZOOM.Value = tVal;
            decimal zVal = NUM_TEXT_ZOOM.Value;
            set_text_zoom((float)zVal);

            // Cleared only after the list and any loaded DUT are settled; from here on the change
            // handler reacts to selections again.
            Module1.gUpdating_dut_list_flag = 0;

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                disp_thread(0);
            }

            CB_DUT_LIST.Enabled = true;
        }

        #endregion
        #region Event handler for Dut Info

        /// <summary>
        /// Drops the pending new DUT name and hides the creation panel.
        /// </summary>
        private void BT_CANCEL_DUT_Click(object sender, EventArgs e)
        {
            TB_NEW_DUT_NAME.Text = "";
            PN_CREATING_DUT.Visible = false;
        }
        private void saveDUTDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // NONE means no DUT is open, so there is no DUT ini to save.
            if (!PrjData.DutName.Equals("NONE"))
            {
                save_ini_dut(PrjData.DutIniName);
            }
        }

        /// <summary>
        /// Loads the DUT named in CB_DUT_LIST. It resets the per-DUT test result status, sets the
        /// ini name, and reads it with open_ini_dut(2). It then refreshes the region label, the
        /// certification menu and, if that tab is open, the certification summary. After that it
        /// reloads the bitmap and report lists from PrjData.DutPath. Each stage has its own empty
        /// catch, so a failure in one stage does not stop the later ones or the final re-enable of
        /// the combo.
        /// </summary>
        private void select_dut_list_and_run()
        {
            // Set so that selection changes raised while loading do not re-enter this method
            // through CB_DUT_LIST_SelectedIndexChanged.
            Module1.gUpdating_dut_list_flag = 1;
            if (CB_DUT_LIST.Items.Count != 0)
            {
                popup_wait_win();
                CB_DUT_LIST.Enabled = false;
                // An empty or NONE entry skips the load, but the popup is still closed and the
                // lists are still reloaded for the current DutPath.
                if (CB_DUT_LIST.Text.Equals("") == false && CB_DUT_LIST.Text.Equals("NONE") == false)
                {
                    init_duts_all_test_result_status();

                    // The name goes from the combo text to TB_DUT_NAME and then to PrjData.DutName
                    // before set_dut_ini_name runs.
                    TB_DUT_NAME.Text = CB_DUT_LIST.Text;
                    PrjData.DutName = TB_DUT_NAME.Text;
                    set_dut_ini_name();
                    try
                    {
                        open_ini_dut(2);

                        LB_CFG_REGION.Text = CB_LORA_REGION.Text;
                        set_cert_menu_ato_sub();    // the certification page of the DUT picked, now that its region is read
                        if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                        {
                            show_cert_summary_table();
                        }

                        // Blocks the calling UI thread for 500 ms while the wait popup is shown.
                        Thread.Sleep(500);
                    }
                    catch (Exception w)
                    {
                    }
                }
                try
                {
                    close_my_popup();
                }
                catch (Exception w)
                {
                }

                try
                {
                    update_bmp_list(PrjData.DutPath);
                }
                catch (Exception w)
                {
                }

                try
                {
                    update_report_list(PrjData.DutPath);
                }
                catch (Exception w)
                {
                }

                CB_DUT_LIST.Enabled = true;
            }

            Module1.gUpdating_dut_list_flag = 0;
            Module1.gPrvDutListIdx = CB_DUT_LIST.SelectedIndex; // save orignal idx : allow rollback when user select wrong

            set_dut_cfg_labels();
        }


        /// <summary>
        /// Calls select_dut_list_and_run only when no automatic test is running (gAtest_flag is 0)
        /// and none of the list-rebuild, DUT-loading or project-opening flags is set, since those
        /// flags mark selection changes made by code. The form is disabled during the load and
        /// re-enabled afterwards in every case.
        /// </summary>
        private void CB_DUT_LIST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Module1.gOpeningDutDataflag == 1)
            {//To blocking update
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                this.Enabled = false;
                set_dut_list_size_normal(0);
                if (Module1.gUpdating_dut_list_flag == 1) { }
                else
                {
                    if (Module1.gOpeningDutDataflag == 1) { }
                    else
                    {
                        if (Module1.gOpeningPrjFlag == 1) { }
                        else
                        {
                            select_dut_list_and_run();
                        }
                    }
                }
            }
            // Raised around the editor clear and the status bar update, so any nested call to this
            // handler returns at the guard at the top.
            Module1.gOpeningDutDataflag = 1;
            clear_mac_script_editor();
            set_config_display_status_bar();

            this.Enabled = true;
            Module1.gOpeningDutDataflag = 0;

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                // When the performance tab is visible, the report chosen in gPerfTestReportSel is
                // shown again.
                click_perf_test_title(Module1.gPerfTestReportSel);
            

            }

            remov_wait_win();
        }
        #endregion

        #region Event handler for Main UI
        /// <summary>
        /// Loads bitmap resource IMG from the running module (the handle from
        /// GetModuleHandleA(null)) with LoadImageA type 0, the Win32 IMAGE_BITMAP kind, at its
        /// stored size. Image.FromHbitmap makes its own GDI+ copy, so the GDI handle can be deleted
        /// right after. A missing resource gives a null handle and a Win32Exception carrying the
        /// last Win32 error. Failures after loading are swallowed and leave the old image in place.
        /// </summary>
        private unsafe void change_pn_img_to(Panel BT, int IMG)
        {
            void* hBitmap = Module1.LoadImageA(
                Module1.GetModuleHandleA(null),
                (UInt16)IMG, 0u, 0, 0, 0u);
            if (hBitmap == null) throw new Win32Exception();

            try//To fix Resource error
            {
                IntPtr hBitmapIntPtr = new IntPtr(hBitmap);
                BT.BackgroundImage = Image.FromHbitmap(hBitmapIntPtr);
                Module1.DeleteObject(hBitmap);
            }
            catch (Exception w)
            {
            }

        }

        /// <summary>
        /// Same resource loading as change_pn_img_to, but the bitmap becomes the PictureBox's Image
        /// instead of a background image.
        /// </summary>
        private unsafe void system_change_pb_img_to(PictureBox Pb, int IMG)
        {
            void* hBitmap = Module1.LoadImageA(
                Module1.GetModuleHandleA(null),
                (UInt16)IMG, 0u, 0, 0, 0u);
            if (hBitmap == null) throw new Win32Exception();

            try//To fix Resource error
            {
                IntPtr hBitmapIntPtr = new IntPtr(hBitmap);
                Pb.Image = Image.FromHbitmap(hBitmapIntPtr);
                Module1.DeleteObject(hBitmap);
            }
            catch (Exception w)
            {
            }
        }

        /// <summary>
        /// Same resource loading, applied to a Button's Image. The run handlers use it to switch
        /// the icon to resource 106 while running and back to 105 when idle.
        /// </summary>
        private unsafe void system_change_bt_img_to(Button BT, int IMG)
        {
            void* hBitmap = Module1.LoadImageA(
                Module1.GetModuleHandleA(null),
                (UInt16)IMG, 0u, 0, 0, 0u);
            if (hBitmap == null) throw new Win32Exception();

            try//To fix Resource error
            {
                IntPtr hBitmapIntPtr = new IntPtr(hBitmap);
                BT.Image = Image.FromHbitmap(hBitmapIntPtr);
                Module1.DeleteObject(hBitmap);
            }
            catch (Exception w)
            {
            }
        }
        #endregion

        #region Event handler for Remote/RWC Control Cmds

        /// <summary>
        /// Starts or stops the RWC script. The button text, leading spaces included, is the toggle
        /// state, so it must match the exact RUN and STOP strings set here and in
        /// enable_buttons_after_rmt. RUN needs a non-empty script, a connection (one attempt is
        /// made through system_con_rwc_idn if none exists), an open project and a DUT. It then sets
        /// the run flags and starts Send_Rwc_Rmt_Cmds_thrd_function on Send_Cmd_thr. STOP only
        /// clears gAtest_flag, which the worker checks before each line, and starts timer_stop_mon.
        /// </summary>
        private void BT_UTIL_RMT_SEND_CMDS_Click(object sender, EventArgs e)
        {
            close_my_popup();
            int i;

            if (RTB_SEND_CMD.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }
            else
            {
                if (Module1.gRWC5020_IsConnected == 0) system_con_rwc_idn();
                if (Module1.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show("RWC5020x is not connected");
                    system_setup_rwc5020_stat_uncon();
                }
                else if (Module1.gRWC5020_IsConnected != 0)
                {
                    if (PrjData.PrjName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create or open a Project");
                        return;
                    }
                    else if (PrjData.DutName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create a DUT name");
                        return;
                    }
                    else if (BT_UTIL_RMT_SEND_CMDS.Text == "       RUN")
                    {
                        BT_UTIL_RMT_SEND_CMDS.Text = "       STOP";
                        system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 106);

                        Module1.gRunStat = _run_mode_t.RUN_MODE_RwcCmds;
                        Module1.gProgRunningFlag = 1;
                        Module1.gAtest_flag = 1;
                        Send_Cmd_thr = new System.Threading.Thread(Send_Rwc_Rmt_Cmds_thrd_function);
                        Send_Cmd_thr.Start();
                    }
                    else if (BT_UTIL_RMT_SEND_CMDS.Text == "       STOP")
                    {
                        BT_UTIL_RMT_SEND_CMDS.Text = "       RUN";
                        system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 105);
                        Module1.gAtest_flag = 0;
                        timer_stop_mon.Start();
                    }
                }
            }
        }

        /// <summary>
        /// DUT counterpart of the RWC handler. It needs an open serialPort_dut instead of an
        /// equipment connection and starts Ctrl_DUT_Cmds_thrd_function in mode RUN_MODE_DutCmds.
        /// </summary>
        private void BT_DUT_CTRL_RUN_SEND_Click(object sender, EventArgs e)
        {
            close_my_popup();
            if (RTB_DUT_CMD_WIN.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }
            else
            {
                if (!serialPort_dut.IsOpen)
                {
                    MessageBox.Show("Connect serial port to DUT");
                    return;
                }
                if (serialPort_dut.IsOpen)
                {
                    if (PrjData.PrjName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create or open a Project");
                        return;
                    }
                    else if (PrjData.DutName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create a DUT name");
                        return;
                    }
                    else if (BT_DUT_CTRL_RUN_SEND.Text == "       RUN")
                    {
                        system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 106);

                        BT_DUT_CTRL_RUN_SEND.Text = "       STOP";

                        Module1.gRunStat = _run_mode_t.RUN_MODE_DutCmds;
                        Module1.gProgRunningFlag = 1;
                        Module1.gAtest_flag = 1;
                        Send_Cmd_thr = new System.Threading.Thread(Ctrl_DUT_Cmds_thrd_function);
                        Send_Cmd_thr.Start();
                    }
                    else if (BT_DUT_CTRL_RUN_SEND.Text == "       STOP")
                    {
                        system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 105);

                        BT_DUT_CTRL_RUN_SEND.Text = "       RUN";
                        Module1.gAtest_flag = 0;
                        timer_stop_mon.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the loop markers in RTB_SEND_CMD. Each line containing START_FOR or END_FOR
        /// overwrites gForStartIdx or gForEndIdx, so only the last marker of each kind is kept. The
        /// count is the last space-separated token of the START_FOR line. "START_FOR 3" gives 3, a
        /// non-number, a negative number or a trailing space gives 1, and a bare "START_FOR" leaves
        /// gFOR_ITER at 0. gFOR_RUN_NUM is reset so the iteration headers start at 1.
        /// </summary>
        private void rmt_scan_cmds_for_context()
        {
            int i, j;
            string[] str_arr;
            string[] strr_arr = null;
            string[] cmd_lines;                           //59
            str_arr = null;
            int nLines;
            Object sender = null;
            EventArgs e = null;

            i = 0;
            Module1.gForStartIdx = 0;
            Module1.gForEndIdx = 0;
            Module1.gFOR_ITER = 0;
            Module1.gFOR_RUN_NUM = 0;

            strr_arr = RTB_SEND_CMD.Lines;
            nLines = strr_arr.Length;

            for (i = 0; i < nLines; i++)
            {
                if (strr_arr[i].Contains("START_FOR"))
                {
                    Module1.gForStartIdx = i;
                    str_arr = strr_arr[i].Split(Module1.myStr2CharArr(" "));
                    if (str_arr.Length >= 2)
                    {
                        if (!str_arr[str_arr.Length - 1].Equals(""))
                        {
                            int gITer; if (!int.TryParse(str_arr[str_arr.Length - 1], out gITer) || gITer < 0) gITer = 1;
                            Module1.gFOR_ITER = gITer;
                        }
                        else
                        {
                            Module1.gFOR_ITER = 1;
                        }
                    }
                }
                if (strr_arr[i].Contains("END_FOR"))
                {
                    Module1.gForEndIdx = i;
                }
            }

            // Verification rewrites RTB_SEND_CMD. The worker reads .Lines only after this returns,
            // so it gets the rewritten text.
            BT_UTIL_RMT_VERIFY_CMD_Click(sender, e);

        }



        /// <summary>
        /// Locks the main menu and script editing while a script runs. The send button stays
        /// enabled because it also acts as STOP.
        /// </summary>
        private void disable_buttons_for_rmt()
        {
            gui_disable_all_main_menu();
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = false;
            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;
            RTB_SEND_CMD.Enabled = false;
        }
        /// <summary>
        /// Undoes the script-control lock and puts the send button back to the exact RUN text and
        /// idle icon that the click handler tests for.
        /// </summary>
        private void enable_buttons_after_rmt()
        {
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = true;
            BT_UTIL_RMT_OPEN_FILE.Enabled = true;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = true;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = true;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = true;
            BT_UTIL_RMT_STEP_SEND.Enabled = true;
            BT_UTIL_RMT_SEND_LINE.Enabled = true;
            RTB_SEND_CMD.Enabled = true;

            //131218
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SEND_CMDS.Text = "       RUN";
            system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 105);
        }

        /// <summary>
        /// Same lock as for RWC scripts plus the DUT serial controls. BT_DUT_CTRL_RUN_SEND stays
        /// enabled to act as STOP, while BT_UTIL_RMT_SEND_CMDS is disabled during the DUT run.
        /// </summary>
        private void disable_buttons_for_dut_ctrl()
        {
            gui_disable_all_main_menu();
            BT_UTIL_RMT_SEND_CMDS.Enabled = false;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = false;
            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;
            BT_DUT_CTRL_RUN_SEND.Enabled = true;
            BT_CLEAR_DUT_CMD_SCR.Enabled = false;
            BT_CON_DUT_RS232.Enabled = false;
            BT_SHOW_DUT_CMD.Enabled = false;
            BT_DUT_CTRL_FILE_SAVE.Enabled = false;
            BT_DUT_CTRL_FILE_OPEN.Enabled = false;
            BT_SEND_DUT_CTRL_CMD.Enabled = false;
            BT_SEND_DUT_CTRL_CMD_LINE.Enabled = false;
            RTB_SEND_CMD.Enabled = false;
            
        }
        /// <summary>
        /// Re-enables the tab buttons (the certification tab through set_cert_tab_en_disen) and all
        /// script controls, then resets the DUT run button to the RUN text and icon.
        /// </summary>
        private void enable_buttons_after_dut_ctrl()
        {
            BT_SEL_LINK_LOG_TAB.Enabled = true;
            BT_SEL_UTIL_TAB.Enabled = true;
            BT_SEL_PERF_TAB.Enabled = true;
            set_cert_tab_en_disen();
            
            
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = true;
            BT_UTIL_RMT_OPEN_FILE.Enabled = true;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = true;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = true;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = true;
            BT_UTIL_RMT_STEP_SEND.Enabled = true;
            BT_UTIL_RMT_SEND_LINE.Enabled = true;
            BT_DUT_CTRL_RUN_SEND.Enabled = true;
            BT_CLEAR_DUT_CMD_SCR.Enabled = true;
            BT_CON_DUT_RS232.Enabled = true;
            BT_SHOW_DUT_CMD.Enabled = true;
            BT_DUT_CTRL_FILE_SAVE.Enabled = true;
            BT_DUT_CTRL_FILE_OPEN.Enabled = true;
            BT_SEND_DUT_CTRL_CMD.Enabled = true;
            BT_SEND_DUT_CTRL_CMD_LINE.Enabled = true;
            RTB_SEND_CMD.Enabled = true;

            //131218
            BT_DUT_CTRL_RUN_SEND.Text = "       RUN";
            system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 105);
        }
        #endregion


        #region String config
        /// <summary>
        /// Returns the reply to one command, using LAN when CB_LAN is checked and serialPort1
        /// otherwise, with a timeout of 3000. It returns an empty string for empty input or when
        /// neither path is available.
        /// </summary>
        private string send_rwc_rmt_cmd_str(string str)
        {
            string strr = "";
            strr = "";
            if (str.Equals(""))
            {
                return strr;
            }

            if (CB_LAN.Checked)
            {
                strr = query_remote_cmd(str, 3000);
            }
            else if (serialPort1.IsOpen)
            {
                strr = query_rwc_uart(str, 3000);
            }
            return strr;
        }

        /// <summary>
        /// Sends cmd over LAN (CB_LAN checked) or serialPort1 and returns the reply with every CR
        /// and LF removed, so "1.23\r\n" becomes "1.23". Nothing is sent, and an empty string is
        /// returned, when gRWC5020_IsConnected is 0, gOpeningDutDataflag is 1 or cmd is empty.
        /// gTrasmitting_cmd is 1 while the exchange is in progress.
        /// </summary>
        private string query_remote_cmd(string cmd, ushort to)
        {
            string rcv_val = null;
            if (Module1.gRWC5020_IsConnected == 0) return "";
            Module1.gTrasmitting_cmd = 1; 

            // A single Replace pass only shortens runs of spaces: four spaces become two and three
            // spaces also become two.
            cmd = cmd.Replace("  ", " ");
            rcv_val = "";


            if (Module1.gOpeningDutDataflag == 1)
            {
            }
            else
            {
                int idx = 0;
                if (cmd.Equals("") == true) {  }
                else
                {
                    
                    if (CB_LAN.Checked)
                    {
                        rcv_val = get_rsp_string_remote_cmd(cmd, to);
                    }
                    else if (serialPort1.IsOpen)
                    {
                        rcv_val = query_rwc_uart(cmd, to);
                    }

                    
                }
                Module1.gTrasmitting_cmd = 0; 
                rcv_val = rcv_val.Replace("\n", "");
                rcv_val = rcv_val.Replace("\r", "");
                // Once a command finishes, a pending gWaitingResize state of 2 moves to 1.
                if (Module1.gWaitingResize == 2) Module1.gWaitingResize = 1;

                Module1.gTrasmitting_cmd = 0;
                return rcv_val;
            }

            Module1.gTrasmitting_cmd = 0;
            rcv_val = "";
            return rcv_val;

        }

        /// <summary>
        /// Same exchange as query_remote_cmd but without the gRWC5020_IsConnected check, so it can
        /// run while that flag is still 0.
        /// </summary>
        private string query_idn(string cmd, ushort to)
        {
            string rcv_val = null;
            Module1.gTrasmitting_cmd = 1; 

            cmd = cmd.Replace("  ", " ");
            rcv_val = "";


            if (Module1.gOpeningDutDataflag == 1)
            {
            }
            else
            {
                int idx = 0;
                if (cmd.Equals("") == true) { }
                else
                {

                    if (CB_LAN.Checked)
                    {
                        rcv_val = get_rsp_string_remote_cmd(cmd, to);
                    }
                    else if (serialPort1.IsOpen)
                    {
                        rcv_val = query_rwc_uart(cmd, to);
                    }


                }
                Module1.gTrasmitting_cmd = 0; 
                rcv_val = rcv_val.Replace("\n", "");
                rcv_val = rcv_val.Replace("\r", "");
                if (Module1.gWaitingResize == 2) Module1.gWaitingResize = 1;

                Module1.gTrasmitting_cmd = 0;
                return rcv_val;
            }

            Module1.gTrasmitting_cmd = 0;
            rcv_val = "";
            return rcv_val;

        }
        #endregion

        #region Thread for Remote(RWC Control, DUT Contro) Cmds

        /// <summary>
        /// Worker-thread body for an RWC script run; it touches UI controls only through Invoke.
        /// Every line is verified first: lines containing D&lt; are checked against DGRID_DUT_CMD,
        /// and the rest as RWC commands. Any failure skips sending and reports an error. Otherwise
        /// the lines are walked in order. Lines containing # are skipped, SLEEP waits, START_FOR
        /// prints an iteration header, and other lines go to parse_and_send_line_command. The run
        /// state is cleared and the buttons restored whether or not anything was sent.
        /// </summary>
        private void Send_Rwc_Rmt_Cmds_thrd_function()
        {
            int i;
            string[] cmd_lines = null;                           //59
            int nLines;
            int nRet;
            int cLen;
            string[] str_arr;
            string[] strr_arr = null;
            int confCheck;

            // RichTextBox access has to happen on the UI thread, so the marker scan and the copy
            // of the lines run inside Invoke, and the loops below use that copy.
            this.Invoke((MethodInvoker)delegate
            {
                rmt_scan_cmds_for_context();
                strr_arr = RTB_SEND_CMD.Lines;
            });
            nLines = strr_arr.Length;
            cLen = 0;
            confCheck = 0;

            nRet = 0;
            i = 0;
            for (i = 0; i < nLines; i++)
            {
                if (strr_arr[i].Contains("D<"))
                {
                    nRet = Module1.verify_dut_cmd_2(strr_arr[i], DGRID_DUT_CMD);
                }
                else
                {
                    nRet = Module1.verify_rwc_cmd_2(strr_arr[i]);
                }
                if (nRet != 0)
                {
                    confCheck = confCheck + 1;
                }
            }
            if (confCheck == 0)
            {
                this.Invoke((MethodInvoker)delegate { disable_buttons_for_rmt(); });
            }
            else
            {
                SetText(1012, "Still there are some wrong commands");
            }

            // Because confCheck is part of the condition, the body never runs after a verification
            // failure. gAtest_flag and gRunStopFlag are checked before each line.
            for (int k = 0; confCheck == 0 && k < nLines; k++)
            {
                if (Module1.gAtest_flag == 0) break;
                if (Module1.gRunStopFlag == 1) break;
                // The label shows the 0-based index k, and the copy gives the delegate its own
                // variable.
                int nnn = k;
                this.Invoke((MethodInvoker)delegate { LB_SENDING_LINE.Text = "Sending:" + nnn.ToString(); });
                if (strr_arr[k].Contains("#"))
                {
                }
                else if (strr_arr[k].Equals("\n")) { }
                else if (strr_arr[k].Contains("SLEEP"))
                {
                    str_arr = strr_arr[k].Split(Module1.myStr2CharArr(" "));
                    if (str_arr.Length >= 2)
                    {
                        // The last token is the amount passed to Module1.Sleep. The wait is
                        // skipped if a stop has already cleared gAtest_flag.
                        if (Module1.gAtest_flag != 0) Module1.Sleep((uint)int.Parse(str_arr[str_arr.Length - 1]));
                    }
                }
                else if (strr_arr[k].Contains("START_FOR"))
                {
                    // gFOR_RUN_NUM counts loop-backs, so the header reads ITER:1 on the first
                    // pass, ITER:2 after the first jump back, and so on.
                    int iT = Module1.gFOR_RUN_NUM + 1;
                    SetText(1012, "-->ITER:" + iT.ToString() + "\n");
                }
                else if (strr_arr[k].Contains("END_FOR")) { }
                else parse_and_send_line_command(strr_arr[k], RTB_RSP_FROM_DUT);

                if (Module1.gFOR_ITER > 1)
                {
                    if (k == (Module1.gForEndIdx - 1))
                    {
                        Module1.gFOR_RUN_NUM = Module1.gFOR_RUN_NUM + 1;
                        k = Module1.gForStartIdx - 1;
                        Module1.gFOR_ITER = Module1.gFOR_ITER - 1;
                    }
                }
            }

            this.Invoke((MethodInvoker)delegate { LB_SENDING_LINE.Text = ""; });
            // Reached after a normal end, a stop or a verification failure, so the run state is
            // reset in all three cases.
            Module1.gAtest_flag = 0;//131218
            Module1.gProgRunningFlag = 0;
            Module1.gRunStat = _run_mode_t.RUN_MODE_None;
            this.Invoke((MethodInvoker)delegate
            {
                timer_stop_mon.Start();

                // Also resets the send button to RUN, which covers a run that ended at
                // verification.
                enable_buttons_after_rmt();
            });
            return;
        }

        #endregion




        #region Event handler for Remote/RWC Control Cmds
        /// <summary>
        /// Only clears gAtest_flag; the worker finishes its current line and then leaves the loop.
        /// </summary>
        private void BT_UTIL_RMT_STOP_CMD_Click(object sender, EventArgs e)
        {
            LB_SENDING_LINE.Text = "";
            Module1.gAtest_flag = 0;
            timer_stop_mon.Start();
        }

        private void BT_UTIL_RMT_SAVE_CMD_Click(object sender, EventArgs e)
        {

            SaveFileDialog saveFileDialog1 = null;
            {
                close_my_popup();
                // Saving is refused while a demo project is open (gDemoPrjFlag non-zero).
                if (Module1.gDemoPrjFlag != 0)//190224
                {
                    MessageBox.Show("Cannot run with demo project\n");
                }
                else
                {
                    saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "txt Files|*.txt";
                    saveFileDialog1.Title = "select download file";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // Saved as plain text, and the path becomes the starting name for the next
                        // open dialog.
                        RTB_SEND_CMD.SaveFile(saveFileDialog1.FileName, RichTextBoxStreamType.PlainText);
                        TB_UTIL_RMT_FNAME.Text = saveFileDialog1.FileName;
                    }
                }




            }
        }

        /// <summary>
        /// Replaces RTB_SEND_CMD with the chosen file, read line by line with "\n" added after each
        /// line. The dialog starts at the last path in TB_UTIL_RMT_FNAME.
        /// </summary>
        private void BT_UTIL_RMT_OPEN_FILE_Click(object sender, EventArgs e)
        {

            OpenFileDialog OpenFileDialog1 = null;
            string strr = null;
            StreamReader rd = null;
            strr = null;

            {
                close_my_popup();
                OpenFileDialog1 = new OpenFileDialog();
                OpenFileDialog1.DefaultExt = "txt";
                OpenFileDialog1.Filter = "Command file|*.txt";
                OpenFileDialog1.Title = "select a Commands File";
                OpenFileDialog1.FileName = TB_UTIL_RMT_FNAME.Text;

                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (OpenFileDialog1.FileName.Equals("") == false)
                    {
                        RTB_SEND_CMD.Clear();
                        rd = File.OpenText(OpenFileDialog1.FileName);
                        TB_UTIL_RMT_FNAME.Text = OpenFileDialog1.FileName;
                        strr = "";
                        for (int nn = 0; ; nn++)
                        {
                            strr = rd.ReadLine();
                            if (strr == null) break;
                            RTB_SEND_CMD.Text = RTB_SEND_CMD.Text + strr + "\n";
                        }
                        rd.Close();
                    }



                }
            }
        }

        /// <summary>
        /// Checks every line of myRTB again and reports each non-zero result through SetText(1012)
        /// as "Line n: label", with n counted from 1. RTB_SEND_CMD lines use verify_dut_cmd_2 or
        /// verify_rwc_cmd_2 depending on D&lt;. RTB_DUT_CMD_WIN lines use verify_dut_cmd. Codes not
        /// in the chain below give an empty label.
        /// </summary>
        private void verify_cmd_and_show_result(RichTextBox myRTB)
        {

            int i;
            int nRet, cLen;
            string[] cmd_lines;                           //59
            int nLines;
            string sResult = null;


            // An empty box returns before any clearing or checking.
            if (myRTB.Text.Length == 0) return;

            {
                int nnn = 0;
                cmd_lines = myRTB.Lines;
                nLines = cmd_lines.Length;
                i = 0;
                nRet = 0;
                cLen = 0;
                nnn = 0;
                // The lines were copied above, so clearing the box does not lose them. Each line
                // is passed to SetText with a newline on every line but the last, which keeps the
                // line count the same.
                myRTB.Clear();
                for (int nn = 0; nn < nLines; nn++)
                {

                    if (myRTB == RTB_SEND_CMD)
                    {
                        if (cmd_lines[nn].Contains("D<"))
                        {
                            nRet = Module1.verify_dut_cmd_2(cmd_lines[nn], DGRID_DUT_CMD);
                        }
                        else
                        {
                            nRet = Module1.verify_rwc_cmd_2(cmd_lines[nn]);
                        }

                        if (nn < (nLines - 1)) SetText(1020, cmd_lines[nn] + "\n");
                        else SetText(1020, cmd_lines[nn]);
                    }
                    if (myRTB == RTB_DUT_CMD_WIN)
                    {
                        nRet = Module1.verify_dut_cmd(cmd_lines[nn], DGRID_DUT_CMD);
                        if (nn < (nLines - 1)) SetText(1019, cmd_lines[nn] + "\n");
                        else SetText(1019, cmd_lines[nn]);
                    }


                    if (nRet != 0)
                    {
                        if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_GetConfPara_NoPara)
                        {
                            sResult = "CONF HAS NO PARAMS";
                        }
                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_SetConfPara_NoPara)
                        {
                            sResult = "CONF HAS INCORRECT PARAMS";
                        }
                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_GetConfPara_NoPara)
                        {
                            sResult = "READ HAS NO PARAMS";
                        }
                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_Read_Wrong)
                        { sResult = "READ INCORRECT"; }
                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_Execute)
                        { sResult = "EXEC"; }


                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_Sleep)
                        { sResult = "SLEEP"; }
                        else if (nRet == (int)Module1.MY_CMD_TYPE_E.ATCOM_CMD_TYPE_UNKNOWN)
                        { sResult = "UNKOWN"; }
                        else sResult = "";
                        SetText(1012, "Line " + (nn + 1) + ": " + sResult + "\n");
                    }
                }
                // The line pickers are refreshed after the box has been rewritten.
                if (myRTB == RTB_DUT_CMD_WIN) Module1.ctrl_cmd_indexing_showing(myRTB, NUM_DUT_CTRL_CMD, TB_DUT_CTRL_CMD);//190104 For Scrollbar Cmd num
                if (myRTB == RTB_SEND_CMD) Module1.ctrl_cmd_indexing_showing(myRTB, NUM_UTIL_RMT_GET_LINE, TB_UTIL_RMT_CMD_LINE);//190104 For Scrollbar Cmd num

            }
        }

        private void BT_UTIL_RMT_VERIFY_CMD_Click(object sender, EventArgs e)
        {
            verify_cmd_and_show_result(RTB_SEND_CMD);
        }

        private void BT_UTIL_RMT_CLEAR_CMD_Click(object sender, EventArgs e)
        {
            RTB_SEND_CMD.Clear();
            TB_UTIL_RMT_CMD_LINE.Text = "";
        }

        /// <summary>
        /// Moves NUM_UTIL_RMT_GET_LINE forward by one, then sends TB_UTIL_RMT_CMD_LINE. The value
        /// change raises NUM_UTIL_RMT_GET_LINE_ValueChanged synchronously, so
        /// ctrl_cmd_indexing_showing runs before the text box is read for the send.
        /// </summary>
        private void BT_UTIL_RMT_STEP_SEND_Click(object sender, EventArgs e)
        {
            int temp;
            temp = 1;//210617 To change step for loop is different from Num scrollbar line

            if (TB_UTIL_RMT_CMD_LINE.Text.Equals(""))
            {
                return;
            }
            else
            {
                if (Module1.gRWC5020_IsConnected != 0)
                {
                    if (TB_UTIL_RMT_CMD_LINE.Text.Length > 0)
                    {
                        NUM_UTIL_RMT_GET_LINE.Value += ((decimal)temp);//210617 To change step for loop is different from Num scrollbar lin    
                        send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
                    }
                }
                else
                {
                    MessageBox.Show("Connect equipment first");
                }
            }


        }

        /// <summary>
        /// Sends one script line outside a run. Lines containing #, SLEEP, START_FOR or END_FOR,
        /// and a single space, are skipped, because only Send_Rwc_Rmt_Cmds_thrd_function acts on
        /// them. Other lines are sent only when verification returns 0. An empty line does nothing,
        /// and a missing connection shows a message.
        /// </summary>
        private void send_rwc_rmt_cmd(string RMT_CMD)
        {
            if (Module1.gRWC5020_IsConnected != 0)
            {
                if (RMT_CMD.Length > 0)
                {
                    int nRet = 0;
                    if (RMT_CMD.Contains("#") == true) ;
                    else if ((RMT_CMD.Contains("SLEEP")
                    || RMT_CMD.Contains("START_FOR") || RMT_CMD.Contains("END_FOR")
                    || RMT_CMD.Equals(" ")))
                    { ; }
                    else
                    {
                        if (RMT_CMD.Contains("D<"))
                        {
                            nRet = Module1.verify_dut_cmd_2(RMT_CMD, DGRID_DUT_CMD);
                        }
                        else
                        {
                            nRet = Module1.verify_rwc_cmd_2(RMT_CMD);
                        }

                        if (nRet == 0)
                        {
                            parse_and_send_line_command(RMT_CMD, RTB_RSP_FROM_DUT);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Connect equipment first");
            }
        }

        /// <summary>
        /// Sends the line shown in TB_UTIL_RMT_CMD_LINE without moving the line picker.
        /// </summary>
        private void BT_UTIL_RMT_SEND_LINE_Click(object sender, EventArgs e)
        {

            if (TB_UTIL_RMT_CMD_LINE.Text.Equals(""))
            {
                return;
            }
            else
            {
                send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
            }


        }

        private void NUM_DUT_CTRL_CMD_ValueChanged(object sender, EventArgs e)
        {
            Module1.ctrl_cmd_indexing_showing(RTB_DUT_CMD_WIN, NUM_DUT_CTRL_CMD, TB_DUT_CTRL_CMD);//190104 For Scrollbar Cmd num
        }

        private void NUM_UTIL_RMT_GET_LINE_ValueChanged(object sender, EventArgs e)
        {
            Module1.ctrl_cmd_indexing_showing(RTB_SEND_CMD, NUM_UTIL_RMT_GET_LINE, TB_UTIL_RMT_CMD_LINE);//190104 For Scrollbar Cmd num
        }
        #endregion


        #region Displaying with RTB_Script Text
        /// <summary>
        /// Rewrites RTB_LINES with 1-based numbers from the first to the last line that
        /// Module1.get_first_last_line_nums returns as the point's X and Y. First 0 and last 2 give
        /// the text "1\n2\n3\n".
        /// </summary>
        private void updateNumberLabel(RichTextBox Rtb_Scr, RichTextBox RTB_LINES)
        {
            int i;
            int firstIndex;
            int firstLine;
            int lastIndex;
            int lastLine;

            Point pos = Module1.get_first_last_line_nums(Rtb_Scr);
            firstLine = pos.X;
            lastLine = pos.Y;

            RTB_LINES.Text = "";


            for (
             i = firstLine;
             i <= lastLine;
             i++)
            {
                RTB_LINES.Text += (i + 1) + "\n";
            }
        }
        private void calc_line_num_of_script(RichTextBox myRTBcmd, RichTextBox myRTB_LineNum)
        {

            Point RTB_CMD_TITLE_TOP;
            int nYOffset;

            // When the script scrolls, the Y of character 0 moves up, and its remainder by 15
            // shifts the number column by the same partial step. Y = -37 gives -37 % 15 = -7 in
            // C#, so the column sits 7 pixels up.
            Point myPoint = myRTBcmd.GetPositionFromCharIndex(0);
            nYOffset = myPoint.Y % 15;

            RTB_CMD_TITLE_TOP = new Point(0, nYOffset);
            myRTB_LineNum.Location = RTB_CMD_TITLE_TOP;
            updateNumberLabel(myRTBcmd, myRTB_LineNum); // update new lines
        }
        #endregion
    }
}
