/*
 * Runs the LoRa certification and performance auto-tests against the remote instrument and formats
 * the instrument's tab-separated link messages into the shared rich text log. The two Start_
 * methods are the entry points. Each locks and syncs the instrument over LAN, sets the Module1 run
 * state and flags, runs the region- or perf-specific routine, then restores flags and buttons;
 * without LAN they queue a completion handler instead. The helpers below set colours and fonts,
 * write log headers and verdict tables, forward instrument requests to the DUT serial port, push
 * key and activation settings, and send per-region receive parameters for selected item indexes.
 * They share Module1 globals such as gAtest_flag, gRunStat and the elapsed-time counters.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace LoRa
{
    partial class Form1
    {
        /// <summary>
        /// Entry point for the certification auto-test. It resets both elapsed counters and their
        /// labels first, so the run starts from 00:00:00. It then polls every 100 ms until
        /// Module1.gDisp_thread_flag is no longer 1, and only after that touches the instrument or
        /// the log.
        /// </summary>
        private unsafe void Start_LoraCertiAutoThread()
        {
            bool bTrue = true;

            Module1.gTotalElpsTime = 0;
            Module1.gCurrItemElpsTime = 0x00;
            LB_ELAPSED_TIME_TOTAL.Text = "00:00:00";
            LB_ELAPSED_TIME_CURR_ITEM.Text = "00:00:00";

            while ((int)Module1.gDisp_thread_flag == 1)
            {
                Module1.Sleep(100);
            }

            // Without the LAN checkbox nothing is sent to the instrument; the completion handler
            // is queued on the UI thread with BeginInvoke so this method returns without waiting
            // for it.
            if (CB_LAN.Checked == bTrue)
            {
                // The remote-lock query is skipped when the serial label names the model string
                // checked here.
                if (!LB_SERIAL.Text.Contains("RWC5020M"))
                {
                    query_remote_cmd(new string(Module1.lora_conf_remote_lock), 3000);
                }

                Invoke(new MyInvokeDelegate(richTextBox1.Clear));     // on the UI thread: Mono's X11 calls hang from two threads
                // gAtest_flag stays 1 for the whole run and is cleared at the end of this branch,
                // whichever sub-tab ran. Note that gRunStat is not reset here, unlike in the perf
                // path.
                Module1.gAtest_flag = 1;
                Module1.gRunStat = _run_mode_t.RUN_TX_LORAWAN_CERT;
                // Uses a 30000 timeout, ten times the 3000 passed to the per-region routines.
                send_remote_cmd(Module1.lora_conf_move_scr_link, 30000);

                // Parameters are synced after the screen-change command and before any per-region
                // routine, so each routine starts with the PC-side settings already on the
                // instrument.
                sync_param_btw_pc_2_rwc5020();

                // Only the currently selected certification sub-tab decides which region routine
                // runs. If the main tab is not the certification tab, or no sub-tab matches, no
                // test runs but the finish steps below still execute.
                if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                {
                    if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                    {
                        lora_certi_eu_test_auto_win(3000);

                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                    {
                        lora_certi_us_test_auto_win(3000);
                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                    {
                        lora_certi_as_test_auto_win(3000);
                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                    {
                        lora_certi_sk_test_auto_win(3000);
                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                    {
                        lora_certi_kr_test_auto_win(3000);
                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                    {
                        lora_certi_in_test_auto_win(3000);
                    }
                    else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                    {
                        lora_certi_all_test_auto_win(3000);
                    }
                }

                // The finish notice goes out on Serial_listener only when that port is open;
                // otherwise it is silently skipped.
                if (Serial_listener.IsOpen == true)
                {
                    Serial_listener.WriteLine("CERT TEST finished");
                }

                Module1.gAtest_flag = 0;

                timer_stop_mon.Start();
            }
            else
            {
                this.BeginInvoke(new MyInvokeDelegate(CertiAutoTestComplete));
            }
        }


        /// <summary>
        /// Entry point for the performance auto-test. After the lock and parameter sync it sets the
        /// run state, prepares the PER graph, runs do_perf_auto_win, and then redraws the graph
        /// panel, stops the link, re-enables the buttons and clears gRunStat and gAtest_flag, in
        /// that order.
        /// </summary>
        private unsafe void Start_Lora_PerfAuto_Thread()
        {
            bool bTrue = true;

            if (CB_LAN.Checked == bTrue)
            {
                if (!LB_SERIAL.Text.Contains("RWC5020M"))
                {
                    query_remote_cmd(new string(Module1.lora_conf_remote_lock), 3000);
                }

                sync_param_btw_pc_2_rwc5020();

                Module1.gRunStat = _run_mode_t.RUN_LORA_PERF_EVAL;
                set_ck_per_graph();

                do_perf_auto_win(3000);

                PRG_CREATING_DOC.Visible = false;

                zoom_per_graph();
                this.PN_DRAW_PER.Invalidate();

                // The link-stop query is sent only while gRWC5020_IsConnected is non-zero; the GUI
                // restore below runs either way.
                if (Module1.gRWC5020_IsConnected != 0)
                {
                    query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
                }

                gui_enable_all_buttons();

                BT_RUN_PERF_TEST.Enabled = true;
                BT_RUN_PERF_TEST.Text = "START TEST";
                // The button text and image are restored only after the link stop, so the start
                // button does not come back while the instrument is still running.
                system_change_bt_img_to(BT_RUN_PERF_TEST, 105);

                Module1.gRunStat = _run_mode_t.RUN_NONE;

                Module1.gAtest_flag = 0;
            }
            else
            {
                // In the non-LAN case the completion handler is queued only while serialPort1 is
                // closed; with that port open this method does nothing.
                if (serialPort1.IsOpen == false)
                {
                    this.BeginInvoke(new MyInvokeDelegate(PerfAutoTestComplete));
                }
            }
        }

        /// <summary>
        /// Maps the one-letter code in the first tab field of a link message to the text colour for
        /// the next write. "R" and "E" both give red, and "B" and "O" give two shades of blue. Any
        /// other code, such as an empty string, leaves the current colour as it is.
        /// </summary>
        private void set_link_msg_text_color(String msg)
        {
            if (msg.Equals("B"))
            {
                Color MyBlue = Color.Blue;
                set_myRtbText_fcolor(MyBlue);
            }
            else if (msg.Equals("K"))
            {
                Color MyBlack = Color.Black;
                set_myRtbText_fcolor(MyBlack);
            }
            else if (msg.Equals("O"))
            {
                Color MyOceanBlue = Color.DeepSkyBlue;
                set_myRtbText_fcolor(MyOceanBlue);
            }
            else if (msg.Equals("R"))
            {
                Color MyRed = Color.Red;
                set_myRtbText_fcolor(MyRed);
            }
            else if (msg.Equals("E"))
            {
                Color My_Red = Color.Red;
                set_myRtbText_fcolor(My_Red);
            }
            else if (msg.Equals("G"))
            {
                Color MyDarkGreen = Color.DarkGreen;
                set_myRtbText_fcolor(MyDarkGreen);
            }
            else if (msg.Equals("C"))
            {
                Color My_Green = Color.Green;
                set_myRtbText_fcolor(My_Green);
            }
            else if (msg.Equals("W"))
            {
                Color myGray = Color.SlateGray;
                set_myRtbText_fcolor(myGray);
            }
        }

        /// <summary>
        /// Picks a lighter shade for the raw-data line that follows a link message, keyed by the
        /// same one-letter code. K/W give silver, B/O sky blue, and R light coral. Other codes (G,
        /// C, E) keep whatever colour is current. The regular link font is applied in every case.
        /// </summary>
        private void set_raw_data_color(String COLOR)
        {
            if (COLOR.Equals("K") || COLOR.Equals("W"))
            {
                Color MySilver = Color.Silver;
                set_myRtbText_fcolor(MySilver);
            }
            else if (COLOR.Equals("B") || COLOR.Equals("O"))
            {
                Color MySkyBlue = Color.SkyBlue;
                set_myRtbText_fcolor(MySkyBlue);
            }
            else if (COLOR.Equals("R"))
            {
                Color MyLightCoral = Color.LightCoral;
                set_myRtbText_fcolor(MyLightCoral);
            }
            set_linktext_regular();
        }

        /// <summary>
        /// Formats one instrument link message into the log. CR and LF are stripped and the text is
        /// split on tabs. Field 0 picks the colour, and the selected tab picks the first SetText
        /// argument, the column prefix and which raw-data option applies. All exceptions, including
        /// index errors from short messages, are swallowed, so a bad line is just not shown.
        /// </summary>
        private void show_link_msg_while_test(String MSG)
        {
            String[] pch;
            int i;
            String strRtn = null;
            String strRtnRaw = null;
            int ret = 1015;

            pch = null;


            MSG = MSG.Replace("\n", "");
            MSG = MSG.Replace("\r", "");

            // Anything under three characters after removing line breaks is dropped before any
            // colour or font is changed.
            if (MSG.Length < 3)
                return;


            set_linktext_regular();
            try
            {
                i = 0;

                ////////////////////////////////////////////////////////
                int pch_length;

                strRtn = "";
                strRtnRaw = "";

                pch = MSG.Split(Module1.myStr2CharArr("\t"));

                // ret is only passed to SetText as its first argument. It starts at 1015 and is
                // overridden per tab. On the perf tab, unchecking the show-link-message box
                // switches it to 2000. On the NST utility page, a TRX selection containing "SG" or
                // "SA" picks 1016.
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (CK_SHOW_LINKMSG_WHILE_TEST.Checked == true)
                    {
                        ret = 1015;
                    }
                    else
                    {
                        ret = 2000;
                    }
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        if (CB_NST_TRX.Text.Contains("SG") || CB_NST_TRX.Text.Contains("SA"))
                        {
                            ret = 1016;
                        }
                        else
                        {
                            ret = 1015;
                        }
                    }
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {
                        ret = 1025;
                    }
                    else
                    {
                        ret = 1015;
                    }
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                {
                    ret = 1016;
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                {
                    ret = 1015;
                }

                pch_length = pch.Length;
                set_link_msg_text_color(pch[0]);

                // Lines coded C or E print only their last field, tab-indented, in green or red.
                // They print only on the four listed main tabs and never go through the column
                // formatting below.
                if (pch[0].Equals("C") || pch[0].Equals("E"))
                {

                    if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI ||
                        TAB_MAIN_MENU.SelectedTab == TAB_PERF ||
                        TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG ||
                        TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    {
                        if (pch[0].Equals("C"))
                        {
                            Color MyGreen = Color.Green;
                            set_myRtbText_fcolor(MyGreen);
                        }
                        if (pch[0].Equals("E"))
                        {
                            Color MyRed = Color.Red;
                            set_myRtbText_fcolor(MyRed);
                        }

                        SetText(ret, "\t" + pch[pch.Length - 1] + "\n");
                    }
                }
                else
                {
                    // Other lines need more than three fields to print anything. Lines with three
                    // or fewer fields only reset the colour to black.
                    if (pch_length > 3)
                    {
                        // The leading prefix aligns the row with the header: nothing on the
                        // link-log tab, five spaces on utility pages other than the FUOTA ones,
                        // and a tab elsewhere.
                        if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                        {
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                        {
                            strRtn += "\t";
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                        {
                            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                            {
                                strRtn += "\t";
                            }
                            else
                            {
                                strRtn += "     ";
                            }
                        }
                        else
                        {
                            strRtn += "\t";
                        }

                        // Fields 0–17 go through link_msg_reform, and field 18 is padded to 20
                        // characters. The last field is treated as raw data, and anything in
                        // between is appended with a trailing space. On the MFG and NST utility
                        // pages every field uses nst_msg_reform instead. For example, with 25
                        // fields, 0–17 are reformatted, 18 is padded, 19–23 are appended and 24 is
                        // raw.
                        for (i = 0; i < pch_length; i++)
                        {
                            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                            {
                                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG ||
                                    TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                                {
                                    strRtn += Module1.nst_msg_reform(i, pch[i], 2);
                                    continue;
                                }
                            }

                            // This test comes before the last-field test, so in a message of 18 or
                            // fewer fields the final field is reformatted like a column and never
                            // becomes raw data.
                            if (i < 18)
                            {
                                strRtn += Module1.link_msg_reform(i, pch[i], 2);
                            }
                            else if (i == 18)
                            {
                                strRtn += " " + pch[i];
                                // Padding example: a field 18 of "ABC" (3 characters) gets " ABC"
                                // plus 17 spaces. A field of 20 or more characters is not padded
                                // or cut.
                                if (pch[i].Length < 20)
                                {
                                    for (int sp = 0; sp < 20 - pch[i].Length; sp++)
                                    {
                                        strRtn += " ";
                                    }
                                }
                            }
                            else if (i == pch.Length - 1)
                            {
                                /* RAW Debug Msg */
                                if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                                {
                                    if (CK_LINK_SHOW_RAW_DATA.Checked == true)
                                    {
                                        pch[i] = pch[i].Replace("\r", "");
                                        pch[i] = pch[i].Replace("\n\n", "\n");

                                        if (pch[i].Length > 0)
                                        {
                                            strRtnRaw = pch[i];
                                        }
                                        else
                                        {
                                            strRtnRaw = "";
                                        }
                                    }
                                }
                                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                                {
                                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                                    {
                                        pch[i] = pch[i].Replace("\r", "");
                                        pch[i] = pch[i].Replace("\n", "");

                                        if (pch[i].Length > 0)
                                        {
                                            strRtnRaw = "\t" + pch[i];
                                        }
                                        else
                                        {
                                            strRtnRaw = "";
                                        }
                                    }
                                }
                                else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                                {
                                    if (CK_ATTACH_RAW_DAT_CERTI.Checked == true)
                                    {
                                        pch[i] = pch[i].Replace("\r", "");
                                        pch[i] = pch[i].Replace("\n\n", "");

                                        if (pch[i].Length > 0)
                                        {
                                            strRtnRaw = "\t" + pch[i];
                                        }
                                        else
                                        {
                                            strRtnRaw = "";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                strRtn += pch[i] + " ";
                            }
                        }

                        // The formatted row is written first. The raw data follows on its own line
                        // in the lighter raw colour, with a blank line after it.
                        SetText(ret, strRtn + "\n");

                        if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                        {
                            if (strRtnRaw.Length > 0 && CK_LINK_SHOW_RAW_DATA.Checked == true)
                            {
                                set_raw_data_color(pch[0]);
                                SetText(ret, "" + strRtnRaw + "\n\n");
                            }
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                        {
                            if (strRtnRaw.Length > 0 && CK_ATTACH_RAW_DAT_CERTI.Checked == true)
                            {
                                set_raw_data_color(pch[0]);
                                SetText(ret, "" + strRtnRaw + "\n\n");
                            }
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                        {
                            // Of the FUOTA pages, only FUOTA_CERT prints the raw line. FUOTA_RWC
                            // captures strRtnRaw above but never writes it.
                            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                            {
                                if (strRtnRaw.Length > 0)
                                {
                                    set_raw_data_color(pch[0]);
                                    SetText(ret, "" + strRtnRaw + "\n\n");
                                }
                            }
                        }
                        else
                        {
                            set_linktext_regular();
                        }
                    }

                    // Resets the text colour to black so the colour from field 0 does not carry
                    // into later writes.
                    Color My_Black = Color.Black;
                    set_myRtbText_fcolor(My_Black);
                }
            }
            catch (Exception e) { }
        }


        /// <summary>
        /// Asks the instrument which DUT action it wants and forwards the matching lowercase
        /// command on serialPort_dut, using the configured end-of-line type. The reply is matched
        /// exactly and case-sensitively after CR/LF removal. The method returns 0 when a command
        /// was sent, and 1 for an empty or unrecognised reply, in which case nothing is sent.
        /// </summary>
        private int send_dut_ctrl_cmd_if_need()
        {
            String ctrlCmd = null;

            int ret = 0;

            ctrlCmd = "";


            // The 3000 passed here is the query timeout; its unit is whatever query_remote_cmd
            // uses.
            ctrlCmd = query_remote_cmd("READ:CERT:DUT_CTRL?", 3000);
            ctrlCmd = ctrlCmd.Replace("\n", "");
            ctrlCmd = ctrlCmd.Replace("\r", "");

            if (ctrlCmd.Equals("SET_CLASS_A"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_a", "", Module1.gDutCmdEolType); // set dut to class_A mode
            }
            else if (ctrlCmd.Equals("SET_CLASS_B"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_b", "", Module1.gDutCmdEolType); // set dut to class_B mode
            }
            else if (ctrlCmd.Equals("SET_CLASS_C"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_c", "", Module1.gDutCmdEolType); // set dut to class_C mode
            }
            else if (ctrlCmd.Equals("SET_UL_CYCLE_OFF"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_ul_cycle_off", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_UL_CYCLE_ON"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_ul_cycle_on", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_ACTIVATION"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_activation", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_APP_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_app_key", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DEV_EUI"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dev_eui", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_APP_EUI"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_app_eui", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_APPS_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_apps_key", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_NWKS_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_nwks_key", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DEV_ADDR"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dev_addr", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("RESET_DEVICE"))
            {
                send_seiral_dut_cmd(serialPort_dut, "reset_device", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("DO_PSEUDO_JOIN"))
            {
                send_seiral_dut_cmd(serialPort_dut, "do_pseudo_join", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_ADR_EN"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_adr_en", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_ADR_DIS"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_adr_dis", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR0"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr0", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR1"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr1", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR2"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr2", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR3"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr3", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR4"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr4", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_DR5"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr5", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SET_RTR_NUM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_rtr_num", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_DATA_CFM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_cfm", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_DATA_UNCFM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_uncfm", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_DATA_CFMAX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_cfmax", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_DATA_UNCFMAX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_uncfmax", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_LINK_CHECK_REQ"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_link_check_req", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("SEND_DEV_TIME_REQ"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_dev_time_req", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("START_NS_TX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "start_ns_tx", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("START_NS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "start_ns_rx", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("GET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "get_num_pkts_rx", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("RESET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "reset_num_pkts_rx", "", Module1.gDutCmdEolType);
            }
            else if (ctrlCmd.Equals("WAIT"))
            {
                send_seiral_dut_cmd(serialPort_dut, "wait", "", Module1.gDutCmdEolType);
            }
            else
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Pushes the activation mode and every enabled key field to the instrument, each with
        /// timeout to. The activation command must go first. Each key is sent as
        /// "CONF:PROTOCOL:&lt;name&gt; 0x&lt;text&gt;" with the text box content unchecked. For
        /// example, an enabled DEV_ADDR box holding 01020304 sends "CONF:PROTOCOL:DEV_ADDR
        /// 0x01020304".
        /// </summary>
        private unsafe void send_keys_command(ushort to)
        {
            // OTAA is chosen only when the combo text contains "OTAA"; any other text, including
            // empty, selects ABP.
            if (CB_OTAA_ABP.Text.Contains("OTAA"))
            {
                query_remote_cmd("" + new string(Module1.conf_prot_activate_otaa) + "", to);

                // The EUI check setting is sent only for OTAA and only when the DUT type label
                // contains "END DEVICE".
                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                {
                    if (CK_EUI_YES.Checked == true)
                    {
                        query_remote_cmd(new string(Module1.lora_conf_check_eui_yes), to);
                    }
                    else
                    {
                        query_remote_cmd(new string(Module1.lora_conf_check_eui_no), to);
                    }
                }
            }
            else
            {
                query_remote_cmd("" + new string(Module1.conf_prot_activate_abp) + "", to);
            }

            // Enabled state, not content, decides whether a key is sent, so an enabled but empty
            // box sends a bare "0x".
            if (TB_KEY_VALUE_APP.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:APP_KEY" + " " + "0x" + TB_KEY_VALUE_APP.Text + "", to);
            }

            if (TB_KEY_VALUE_DEV_EUI.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:DEV_EUI" + " " + "0x" + TB_KEY_VALUE_DEV_EUI.Text + "", to);
            }
            if (TB_KEY_VALUE_DEV_ADDR.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:DEV_ADDR" + " " + "0x" + TB_KEY_VALUE_DEV_ADDR.Text + "", to);
            }
            if (TB_KEY_VALUE_APP_EUI.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:APP_EUI" + " " + "0x" + TB_KEY_VALUE_APP_EUI.Text + "", to);
            }
            if (TB_KEY_VALUE_NWK.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:NWK_KEY" + " " + "0x" + TB_KEY_VALUE_NWK.Text + "", to);
            }
            if (TB_KEY_VALUE_JOIN_EUI.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:JOIN_EUI" + " " + "0x" + TB_KEY_VALUE_JOIN_EUI.Text + "", to);
            }
            if (TB_KEY_VALUE_APPS.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:APPS_KEY" + " " + "0x" + TB_KEY_VALUE_APPS.Text + "", to);
            }
            if (TB_KEY_VALUE_NWKS.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:NWKS_KEY" + " " + "0x" + TB_KEY_VALUE_NWKS.Text + "", to);
            }
            if (TB_KEY_VALUE_FNWKS.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:FNWKS_IKEY" + " " + "0x" + TB_KEY_VALUE_FNWKS.Text + "", to);
            }
            if (TB_KEY_VALUE_SNWKS.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:SNWKS_IKEY" + " " + "0x" + TB_KEY_VALUE_SNWKS.Text + "", to);
            }
            if (TB_KEY_VALUE_NWKSE.Enabled == true)
            {
                query_remote_cmd("CONF:PROTOCOL:NWKS_EKEY" + " " + "0x" + TB_KEY_VALUE_NWKSE.Text + "", to);
            }
        }

        /// <summary>
        /// These flag setters only write Module1 globals; they never start or stop timer_sec.
        /// </summary>
        private void enable_item_timer()
        {
            Module1.gCurrItemTimeEn = 0x01;// ENABLED
        }

        private void enable_total_timer()
        {
            Module1.gTotalTimeEn = 0x01;// ENABLED
        }

        private void disable_item_timer()
        {
            Module1.gCurrItemTimeEn = 0x00;// DISABLED
        }

        private void disable_total_timer()
        {
            Module1.gTotalTimeEn = 0x00;// DISABLED
        }

        /// <summary>
        /// Stopping only clears the enable flag; timer_sec itself keeps running.
        /// </summary>
        private void stop_timer_Curr_item_test_time()
        {
            disable_item_timer();
        }

        private void stop_timer_total_test_time()
        {
            disable_total_timer();
        }

        /// <summary>
        /// Zeroes the per-item elapsed count before setting its flag, so the count restarts from 0.
        /// Both begin methods share timer_sec at a one-second interval, and starting it again while
        /// running is harmless. Any exception from Start is swallowed.
        /// </summary>
        private void begin_timer_Curr_item_test_time()
        {
            Module1.gCurrItemElpsTime = 0x00;// RESET
            enable_item_timer();

            timer_sec.Interval = 1000;
            try
            {
                timer_sec.Start();
            }
            catch (Exception ex) { }
        }




        /// <summary>
        /// Same as the per-item version, but for the total counter and its flag.
        /// </summary>
        private void begin_timer_total_test_time()
        {
            Module1.gTotalElpsTime = 0x00;// RESET

            enable_total_timer();

            timer_sec.Interval = 1000;
            try
            {
                timer_sec.Start();
            }
            catch (Exception ex) { }
        }



        /// <summary>
        /// Writes the link-log header: an optional test date-and-time block, the "[LINK MESSAGE]"
        /// title, and an underlined light-gray column row. It finishes by restoring a white
        /// background and the regular font. test_idx 0 omits the date block and uses a column row
        /// with slightly different spacing around Time and DEL.
        /// </summary>
        private void link_msg_header_title(int test_idx)
        {
            try
            {
                Color myWhite;
                Color myGainsboro;
                Color myWhiteSmoke;

                myWhite = Color.White;

                set_mytext_head(9.0f);
                set_mytext_bcolor(myWhite);
                if (test_idx != 0)
                {
                    // The timestamp comes from Module1.get_utc_offset_time at the moment the
                    // header is written, not when the test started.
                    SetText(1015, "\t" + "\n\t" + "[TEST DATE & TIME]\n\t" + Module1.get_utc_offset_time() + "\n\n");
                    set_mytext_head(9.0f);
                }
                SetText(1015, "\t" + "[LINK MESSAGE]\n");
                set_mytext_head(9.0f);
                SetText(1015, "\t");


                myGainsboro = Color.LightGray;
                set_mytext_bcolor(myGainsboro);
                set_mytext_underline();
                set_linktext_regular();

                if (test_idx == 0)
                {
                    SetText(1015, " L CH DR SF  BW    Pow   Time DEL FCNT Adr Ack FP AAR B Port M   Dwell   CMD\t\t     CNTS  \n");
                }
                else
                {
                    SetText(1015, " L CH DR SF  BW    Pow  Time  DEL FCNT Adr Ack FP AAR B Port M   Dwell   CMD\t\t     CNTS  \n");
                }

                myWhiteSmoke = Color.White;
                set_mytext_bcolor(myWhiteSmoke);
                set_linktext_regular();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Appends the verdict block to the log, between two rule lines: the verdict, an optional
        /// reason, and the current item's elapsed time. PASS is tested before FAIL, so a verdict
        /// containing both is drawn in blue. Verdicts with neither word are drawn in black.
        /// </summary>
        private void write_certi_test_verdic_table(String CERTI_VERDICT, String CERTI_REASON)
        {
            Color MyWhite;
            Color MyRed;
            Color MyBlack;
            Color MyBlue;
            Color MyRoyalBlue;

            MyWhite = Color.White;



            set_mytext_bcolor(MyWhite);
            set_mytext_head(9.0f);
            SetText(1015, "\n");


            set_mytext_head(9.0f);
            SetText(1015, "\t" + "[TEST RESULT]\n");

            set_mytext_head(9.0f);
            SetText(1015, "\t" + "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");

            set_mytext_head(9.0f);
            SetText(1015, "\t" + "\t" + "[VERDICT]\n" + "\t" + "\t" + "\t");

            if (CERTI_VERDICT.Contains("PASS"))
            {
                MyBlue = Color.Blue;
                set_myRtbText_fcolor(MyBlue);

                SetText(1015, CERTI_VERDICT + "\n");
            }
            else if (CERTI_VERDICT.Contains("FAIL"))
            {
                MyRed = Color.Red;
                set_myRtbText_fcolor(MyRed);

                SetText(1015, CERTI_VERDICT + "\n");
            }
            else
            {
                MyRoyalBlue = Color.Black;
                set_myRtbText_fcolor(MyRoyalBlue);

                SetText(1015, CERTI_VERDICT + "\n");
            }

            MyBlack = Color.Black;
            set_myRtbText_fcolor(MyBlack);

            // The reason section is omitted only when CERTI_REASON is exactly "NONE". An empty
            // reason still prints the heading and a blank line.
            if (!CERTI_REASON.Equals("NONE"))
            {
                set_mytext_head(9.0f);
                SetText(1015, "\t" + "\t" + "[REASON]\n");

                set_mytext_head(9.0f);
                SetText(1015, "\t" + "\t" + "\t" + CERTI_REASON + "\n");
            }


            MyWhite = Color.White;
            set_mytext_bcolor(MyWhite);


            set_mytext_head(9.0f);
            SetText(1015, "\t" + "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");

            set_mytext_head(9.0f);
            // The elapsed time is read from the per-item label as currently displayed. Callers
            // should therefore write this table before resetting or restarting the item timer.
            SetText(1015, "\t" + "\t" + "[ELAPSED TIME] " + LB_ELAPSED_TIME_CURR_ITEM.Text + "\n\n\n\n\n");

            set_mytext_head(9.0f);
        }


        /// <summary>
        /// Sets the progress bar to testing/tot_num as a truncated percentage capped at 100. For
        /// example, testing 3 of tot_num 8 gives 37.5, which becomes 37. A value the ProgressBar
        /// rejects, such as a negative one, throws and is swallowed, leaving the bar unchanged.
        /// </summary>
        private void set_test_proc_percent(int testing, int tot_num)
        {
            try
            {
                int progress;

                progress = (int)((testing * 100.0) / (tot_num));

                if (progress > 100)
                {
                    progress = 100;
                }

                PRG_CREATING_DOC.Value = progress;
            }
            catch (Exception e) { }
        }



        /// <summary>
        /// For the listed KR item indexes only (7, 8 and 30–40), sends the target power, target PER
        /// and packet count from the KR numeric boxes. Each value is appended after a space in its
        /// decimal form. The timeout is doubled and cast to ushort, so to 3000 gives 6000.
        /// </summary>
        private unsafe void setup_cert_kr_params(int items_idx, int to)
        {
            if (items_idx == 7 ||
                items_idx == 8 ||
                items_idx == 30 ||
                items_idx == 31 ||
                items_idx == 32 ||
                items_idx == 33 ||
                items_idx == 34 ||
                items_idx == 35 ||
                items_idx == 36 ||
                items_idx == 37 ||
                items_idx == 38 ||
                items_idx == 39 ||
                items_idx == 40
                )
            {
                decimal tx_pow;
                decimal per;
                decimal tot_packets;

                tx_pow = this.NUM_KR_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_tx_pow) + " " + tx_pow + "", (ushort)(to * 2));

                per = this.NUM_KR_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_per) + " " + per + "", (ushort)(to * 2));

                tot_packets = this.NUM_KR_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_num_packet) + " " + tot_packets + "", (ushort)(to * 2));
            }
        }


        /// <summary>
        /// Same pattern as the KR setup, for IN items 6, 36 and 37, using the IN numeric boxes.
        /// </summary>
        private unsafe void setup_cert_in_params(int items_idx, int to)
        {
            if (items_idx == 6 ||
                items_idx == 36 ||
                items_idx == 37)
            {
                decimal tx_pow;
                decimal per;
                decimal tot_packets;

                tx_pow = this.NUM_IN_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_tx_pow) + " " + tx_pow + "", (ushort)(to * 2));

                per = this.NUM_IN_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_per) + " " + per + "", (ushort)(to * 2));

                tot_packets = this.NUM_IN_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_num_packet) + " " + tot_packets + "", (ushort)(to * 2));
            }
        }



        /// <summary>
        /// Sends nothing to the instrument; it only writes a notice to the log, whatever item index
        /// is given.
        /// </summary>
        private void setup_cert_all_params(int items_idx, int to)
        {
            SetText(1012, "\n\n >> setup_cert_all_params() : NO action yet << \n\n");
        }


        /// <summary>
        /// Same pattern for AS items 5, 6 and 46–57, using the AS numeric boxes.
        /// </summary>
        private unsafe void setup_cert_as_params(int items_idx, int to)
        {
            if (items_idx == 5 ||
                items_idx == 6 ||
                items_idx == 46 ||
                items_idx == 47 ||
                items_idx == 48 ||
                items_idx == 49 ||
                items_idx == 50 ||
                items_idx == 51 ||
                items_idx == 52 ||
                items_idx == 53 ||
                items_idx == 54 ||
                items_idx == 55 ||
                items_idx == 56 ||
                items_idx == 57
                )
            {
                decimal tx_pow;
                decimal per;
                decimal tot_packets;

                tx_pow = this.NUM_AS_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_tx_pow) + " " + tx_pow + "", (ushort)(to * 2));

                per = this.NUM_AS_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_per) + " " + per + "", (ushort)(to * 2));

                tot_packets = this.NUM_AS_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_num_packet) + " " + tot_packets + "", (ushort)(to * 2));
            }
        }


        /// <summary>
        /// Same pattern for EU items 12 and 38–40, using the EU numeric boxes. Any other index
        /// sends nothing.
        /// </summary>
        private unsafe void setup_cert_eu_params(int items_idx, int to)
        {
            if (items_idx == 12 ||
                items_idx == 38 ||
                items_idx == 39 ||
                items_idx == 40
                )
            {
                decimal tx_pow;
                decimal per;
                decimal tot_packets;

                tx_pow = this.NUM_EU_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_tx_pow) + " " + tx_pow + "", (ushort)(to * 2));

                per = this.NUM_EU_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_per) + " " + per + "", (ushort)(to * 2));

                tot_packets = this.NUM_EU_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd("" + new string(Module1.lora_conf_certi_num_packet) + " " + tot_packets + "", (ushort)(to * 2));
            }
        }
    }
}
