/*
 * Drives the automated gateway test screen of the main form, sending text commands through
 * query_remote_cmd to set up the packet generator and the RWC2020 interferer. The run button
 * checks the project, DUT, instrument connection, gateway IP, band licence and chosen items, and
 * asks before overwriting results. It then sets the Module1 run flags and starts a worker thread.
 * The IMD and CW interference sweeps configure the instruments, start a background Ethernet
 * listener, run a sub-test for each checked frequency slot, and then stop the listener and save.
 * Module1 static flags carry the run and stop state between the button handlers, the sweep loops
 * and the listener thread.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using myini;

// Project LoRa_win_csharp_app

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets up the IMD run, then sweeps up to three frequency slots. The interferer runs dual
        /// tone or single tone, the payload is all zero, and repeat count, path loss and TX
        /// interval come from the form. The timeout `to` is cast to UInt16 for every command.
        /// </summary>
        unsafe void do_perf_gw_adj_test(short to)
        {
            int gw_sf_num;
            string pl_data = null, str;
            decimal ipwr;
            pl_data = "";

            begin_timer_Curr_item_test_time();

            // The per-item result file is built from the DUT path and name and given to
            // show_gw_item_begin.
            str = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_IMD_RESULT.ini";

            show_gw_item_begin(str);

            pl_data = "";
            // The payload is sent as hex, two characters per byte, and the control value is
            // truncated to int. For example, a payload size of 4 gives "00000000", sent as
            // "0x00000000".
            for (int i = 0; i < (int)NUM_GW_ADJ_PL_SIZE.Value * 2; i++)
                pl_data = pl_data + "0";
            // In dual tone mode the second tone is sent as an offset from the first, formatted to
            // four decimals. For example, FREQ1 900.0 and FREQ2 900.5 send FREQ2_OFFSET 0.5000.
            // FREQ1 itself is sent as the control's Text, not as a formatted Value.
            if (CK_GW_NRT_ADJ_INF2.Checked == true)
            {
                query_remote_cmd("CONF:RWC2020:OP_MODE DUAL_TONE", (UInt16)to);
                query_remote_cmd("CONF:RWC2020:FREQ1 " + NUM_GW_NRT_ADJ_INF_FREQ1.Text, (UInt16)to);
                decimal ifreq1, ifreq2;
                ifreq1 = NUM_GW_NRT_ADJ_INF_FREQ1.Value;
                ifreq2 = NUM_GW_NRT_ADJ_INF_FREQ2.Value - ifreq1;
                query_remote_cmd("CONF:RWC2020:FREQ2_OFFSET " + ifreq2.ToString("F4"), (UInt16)to);
            }
            else
            {
                query_remote_cmd("CONF:RWC2020:OP_MODE SINGLE_TONE", (UInt16)to);
                query_remote_cmd("CONF:RWC2020:FREQUENCY " + NUM_GW_NRT_ADJ_INF_FREQ1.Text, (UInt16)to);
            }

            decimal ipls = NUM_GW_ADJ_PL_SIZE.Value;
            query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE " + ipls.ToString(), (UInt16)to);
            query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + pl_data, (UInt16)to);


            // The repeat count is taken from the IMD packet-number control.
            ipwr = NUM_GW_ADJ_NUM_PKT.Value;
            query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + ipwr.ToString(), (UInt16)to);

            decimal ipl;
            // The path loss comes from the CW interference unwanted path-loss control, so both
            // interference tests share this setting.
            ipl = NUM_CW_INF_UNWANT_PLOSS.Value;
            query_remote_cmd("CONF:RWC2020:PATH_LOSS " + ipl.ToString(), (UInt16)to);

            decimal istv;
            istv = NUM_GW_TX_INTV.Value;
            // The interval command prefix is held as a char array in Module1 and turned into a
            // string before the value is appended.
            query_remote_cmd(new
        string(Module1.lora_conf_nst_tx_t_intv) + " " + istv.ToString(), (UInt16)to);

            // Forces the IMD result panel to repaint before the sweep starts.
            PN_GW_IMD_RESULT.Invalidate();

            // The listener thread is started once, before any slot is run, and stopped only after
            // the loop ends.
            listen_eth_thread_start();

            /* start test */
            for (gw_sf_num = 0; gw_sf_num < 3; gw_sf_num++)
            {
                // gAtest_flag is cleared by the STOP path or by set_gwt_nrt_bt_en. This check runs
                // only between slots, so a sub-test already running is not cut short here.
                if (Module1.gAtest_flag == 0)
                    break;

                // Each index runs its slot only when that slot's checkbox is checked. The RF
                // frequency is sent with three decimals, and the same value is passed to the
                // sub-test as a float.
                if (gw_sf_num == 0 && CK_GW_SENS_FREQ_0.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_0.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_0.Value;
                    do_perf_gw_adj_sf_sub_test(gw_sf_num, (float)sf, to);
                }
                if (gw_sf_num == 1 && CK_GW_SENS_FREQ_1.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_1.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_1.Value;
                    do_perf_gw_adj_sf_sub_test(gw_sf_num, (float)sf, to);
                }
                if (gw_sf_num == 2 && CK_GW_SENS_FREQ_2.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_2.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_2.Value;
                    do_perf_gw_adj_sf_sub_test(gw_sf_num, (float)sf, to);
                }

            }

            // Stopping only sets a flag and does not wait for the thread. Two one-second sleeps
            // follow before the results are saved.
            set_listen_eth_thread_stop();
            Module1.Sleep(1000);
            Module1.Sleep(1000);

            // The item timer is stopped last, so the item time includes the two-second wait and
            // the save.
            save_ini_dut(PrjData.DutIniName);
            stop_timer_Curr_item_test_time();
        }
        /// <summary>
        /// Follows the same order as the IMD test: configure, start the listener, sweep three
        /// slots, stop, save. The differences are always single tone, the CW payload and packet
        /// controls, an extra CH_POW command, and the CW sub-test.
        /// </summary>
        unsafe void do_perf_gw_cw_inf_test(short to)
        {
            int gw_sf_num;
            string pl_data = null, str;
            decimal ipwr;
            pl_data = "";

            begin_timer_Curr_item_test_time();

            str = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_CW_INF_RESULT.ini";

            show_gw_item_begin(str);

            // Unlike the single tone branch of the IMD test, no FREQUENCY command is sent here.
            query_remote_cmd("CONF:RWC2020:OP_MODE SINGLE_TONE", (UInt16)to);
            decimal ipls = NUM_CW_INF_PL_SIZE.Value;
            query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE " + ipls.ToString(), (UInt16)to);
            pl_data = "";
            for (int i = 0; i < (int)NUM_CW_INF_PL_SIZE.Value * 2; i++)
                pl_data = pl_data + "0";
            query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + pl_data, (UInt16)to);


            // The repeat count is taken from the CW packet-number control.
            ipwr = NUM_CW_INF_NUM_PKT.Value;
            query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + ipwr.ToString(), (UInt16)to);

            decimal ipl;
            ipl = NUM_CW_INF_UNWANT_PLOSS.Value;
            query_remote_cmd("CONF:RWC2020:PATH_LOSS " + ipl.ToString(), (UInt16)to);

            decimal istv;
            istv = NUM_GW_TX_INTV.Value;
            query_remote_cmd(new
        string(Module1.lora_conf_nst_tx_t_intv) + " " + istv.ToString(), (UInt16)to);
            // CH_POW is sent after the interval command and before the listener starts.
            query_remote_cmd("CONF:RWC2020:CH_POW 0 0", (UInt16)to);

            PN_CW_INF_RESULT.Invalidate();
            listen_eth_thread_start();

            /* start test */
            for (gw_sf_num = 0; gw_sf_num < 3; gw_sf_num++)
            {
                // This is the same between-slot stop check as in the IMD sweep.
                if (Module1.gAtest_flag == 0)
                    break;

                if (gw_sf_num == 0 && CK_GW_SENS_FREQ_0.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_0.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_0.Value;
                    do_perf_gw_cw_inf_sf_sub_test(gw_sf_num, (float)sf, to);
                }
                if (gw_sf_num == 1 && CK_GW_SENS_FREQ_1.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_1.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_1.Value;
                    do_perf_gw_cw_inf_sf_sub_test(gw_sf_num, (float)sf, to);
                }
                if (gw_sf_num == 2 && CK_GW_SENS_FREQ_2.Checked)
                {
                    decimal dgw_sen_fr400 = NUM_GW_SENS_FREQ_2.Value;
                    query_remote_cmd("CONF:RF:FREQ " + dgw_sen_fr400.ToString("F3"), (UInt16)to);
                    decimal sf;
                    sf = NUM_GW_SENS_FREQ_2.Value;
                    do_perf_gw_cw_inf_sf_sub_test(gw_sf_num, (float)sf, to);
                }

            }
            // The same stop sequence as the IMD test: flag the listener, wait two seconds, save,
            // then stop the item timer.
            set_listen_eth_thread_stop();
            Module1.Sleep(1000);
            Module1.Sleep(1000);

            save_ini_dut(PrjData.DutIniName);
            stop_timer_Curr_item_test_time();
        }
        /// <summary>
        /// gStopListenProc must be reset to 0 before the new thread starts, or a value of 1 left
        /// from the last stop would still be set. Each call makes a new Thread and replaces the
        /// reference in thr_ethernet. A background thread does not keep the process alive on exit.
        /// </summary>
        void listen_eth_thread_start()
        {
            Module1.gStopListenProc = 0;

            thr_ethernet = new Thread(listen_gw_eth);
            thr_ethernet.IsBackground = true;
            thr_ethernet.Start();
        }
        /// <summary>
        /// Stopping is cooperative: the listener is only flagged and never joined. Painting
        /// BT_GW_IP_CONFIG white puts it in the state the run handler reads as "IP not set up". So
        /// after any stop, the gateway IP has to be set again before the next run.
        /// </summary>
        void set_listen_eth_thread_stop()
        {
            CK_GW_CTRL.Checked = false;
            System.Drawing.Color back_color;
            back_color = Color.White;
            BT_GW_IP_CONFIG.BackColor = back_color;
            Module1.gStopListenProc = 1;
        }
        /// <summary>
        /// Puts the screen back into idle: the RUN label, cleared run flags and enabled panels. Any
        /// exception is swallowed, so a reset that fails partway leaves the later controls
        /// unchanged.
        /// </summary>
        void set_gwt_nrt_bt_en()
        {
            try
            {
                LB_GW_AUTO_STAT.Text = "";
                BT_RUN_GW_AUTO_TEST.Text = "RUN";
                Module1.gAtest_flag = 0;
                Module1.gProgRunningFlag = 0;
                PRG_CREATING_DOC.Visible = false;
                PN_GW_NORM_TEST.Enabled = true;
                PN_GW_CW_INF_TEST.Enabled = true;
                BT_RUN_GW_AUTO_TEST.Enabled = true;
                PN_GW_ADJ_TEST.Enabled = true;
                PN_GWT_NRT_FREQS.Enabled = true;
                PN_GWT_NRT_PLOSS.Enabled = true;
                PN_GWT_NRT_RESULT_CK_BOX.Enabled = true;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The button text selects the action: "RUN" starts a test and "STOP" asks the running test
        /// to stop. While gDisp_thread_flag is 1, the click only shows the wait popup.
        /// </summary>
        private void BT_RUN_GW_AUTO_TEST_Click(object sender, EventArgs e)
        {
            string stt, fname;
            int errcnt = 0;
            string str = null, inistr = null, test_items = null;
            stt = null; test_items = null;

            if (Module1.gDisp_thread_flag == 1)
                popup_wait_win();
            else
            {
                close_my_popup();
                SetText(1001, "");

                // Each check shows a message and returns before any run state is changed.
                if (Module1.gDemoPrjFlag != 0)
                {
                    MessageBox.Show("Cannot run with demo project\n");
                    return;
                }

                if (PrjData.PrjName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create or open a Project");
                    return;
                }

                if (PrjData.DutName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create a DUT name");
                    return;
                }


                if (Module1.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show("Connect RWC5020x First");
                    return;
                }
                // A CW interference run also needs the RWC2020, checked through
                // check_is_rwc2020_connedted.
                if (CK_UTIL_GW_CW_INF_TEST.Checked == true)
                {
                    if (!check_is_rwc2020_connedted())
                    {
                        MessageBox.Show("In order to test interference\nRWC2020A must be connected\nCheck it again");
                        return;
                    }
                }

                // The total time counters are reset here, before the RUN branch checks, so they
                // are reset even when a later check returns early.
                Module1.gTotalElpsTime = 0;
                Module1.gTotalTimeEn = 1;
                int num_test_items = 0;

                errcnt = 0; inistr = ""; test_items = ""; str = "";


                if (BT_RUN_GW_AUTO_TEST.Text == "RUN")
                {
                    System.Drawing.Color back_color;
                    back_color = Color.White;

                    // A white IP config button means the gateway IP has not been set up, which is
                    // the same colour set_listen_eth_thread_stop leaves behind.
                    if (BT_GW_IP_CONFIG.BackColor == back_color)
                    {
                        MessageBox.Show("Setup GW IP First");
                        PN_GW_IP_CFG.Visible = true;
                        return;
                    }

                    int ires = 0;

                    // ck_band_lic returns 0 when the licence is present. A return of 1 reports the
                    // 400 MHz option as missing, and any other nonzero value reports 900 MHz.
                    ires = ck_band_lic();

                    if (ires != 0)
                    {
                        if (ires == 1)
                            stt = "400 MHz)";
                        else
                            stt = "900 MHz)";
                        MessageBox.Show("No BAND Option license(" + stt);
                        return;
                    }

                    // At least one of the six test items has to be checked.
                    if (      CK_UTIL_GW_TX_OUT_TEST.Checked == false &&
                              CK_UTIL_GW_RSSI_TEST.Checked == false &&
                              CK_UTIL_GW_SENS_TEST.Checked == false &&
                              CK_UTIL_GW_FREQ_TOL_TEST.Checked == false &&
                              CK_UTIL_GW_CW_INF_TEST.Checked == false &&
                              CK_UTIL_GW_ADJ_TEST.Checked == false
                        )
                    {
                        MessageBox.Show("Have to check at least ONE item");
                        return;
                    }
                    // A label that is not black was already tested (blue) or is testing (green),
                    // per set_gw_nrt_test_test_color. Such labels are added to the overwrite
                    // prompt and counted.
                    if (CK_UTIL_GW_TX_OUT_TEST.Checked == true)
                        if (LB_GW_AUTO_TX_TABLE.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_TX_TABLE.Text);
                            num_test_items++;

                        }
                    if (CK_UTIL_GW_RSSI_TEST.Checked == true)
                        if (LB_GW_AUTO_RSSI.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_RSSI.Text);
                            num_test_items++;
                        }
                    if (CK_UTIL_GW_SENS_TEST.Checked == true)
                        if (LB_GW_AUTO_SENS.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_SENS.Text);
                            num_test_items++;
                        }
                    if (CK_UTIL_GW_FREQ_TOL_TEST.Checked == true)
                        if (LB_GW_AUTO_FOFS.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_FOFS.Text);
                            num_test_items++;
                        }

                    if (CK_UTIL_GW_CW_INF_TEST.Checked == true)
                        if (LB_GW_AUTO_CW_INF.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_CW_INF.Text);
                            num_test_items++;
                        }
                    // The IMD item counts only when its checkbox is visible, as also in the IMD
                    // condition check and in label518_Click.
                    if (CK_UTIL_GW_ADJ_TEST.Visible == true && CK_UTIL_GW_ADJ_TEST.Checked == true)
                        if (LB_GW_AUTO_ADJ.ForeColor != Color.Black)
                        {
                            test_items = test_items + string.Format("\n[{0}]", LB_GW_AUTO_ADJ.Text);
                            num_test_items++;
                        }

                    // The count picks the verb. For example, two items end with "\nare already
                    // tested".
                    if (test_items.Length != 0)
                    {
                        if (num_test_items == 1)
                            test_items = test_items + "\nis ";
                        else
                            test_items = test_items + "\nare ";
                        test_items = test_items + "already tested\n"
                            + "If you continue, tested item result is going to be overwritten.\n"
                            + "Do you want to continue to test?";

                        var res = MessageBox.Show(test_items, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (res == DialogResult.No)
                            return;
                    }

                    // For an IMD item with earlier results, check_tested_value_differece_cond
                    // compares the saved conditions. If they differ, the user must either clear
                    // all IMD data or cancel the run.
                    if (CK_UTIL_GW_ADJ_TEST.Visible == true && CK_UTIL_GW_ADJ_TEST.Checked == true)
                    {
                        if (LB_GW_AUTO_ADJ.ForeColor != Color.Black)
                        {
                            /* test with different condition */
                            fname = "";
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_IMD_RESULT.ini";
                            if (check_tested_value_differece_cond(fname) != 0)
                            {
                                var result = MessageBox.Show("The test condition of IMD test is different with tested ones. If you continue this test, all IMD tested result will be deleted. Will you continue?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    clear_gw_imd_test_data_tofile();
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // gSockLister_run_flag is cleared and then a two-second wait follows. After
                    // the wait, the IP colour is checked again.
                    Module1.gSockLister_run_flag = 0;
                    Module1.Sleep(2000);

                    {
                        back_color = Color.White;

                        if (BT_GW_IP_CONFIG.BackColor == back_color)
                        {
                            MessageBox.Show("The IP of Gateway must be set before test");
                            PN_GW_IP_CFG.Visible = true;
                            return;
                        }
                    }

                    // The connection was already required above, so this normally holds unless the
                    // flag changed during the wait. JSON mode is turned on with a 3000 timeout.
                    if (Module1.gRWC5020_IsConnected != 0)
                        query_remote_cmd("CONF:PROTOCOL:JSON_MODE ON", 3000);

                    // The run flags are set before the worker thread starts, so gAtest_flag is 1
                    // when the sweep loops first check it. The button shows STOP but stays
                    // disabled.
                    Module1.gRunStat = _run_mode_t.RUN_GW_AD_TEST;
                    Module1.gProgRunningFlag = 1;
                    Module1.gAtest_flag = 1;
                    BT_RUN_GW_AUTO_TEST.Text = "STOP";
                    system_change_bt_img_to(BT_RUN_GW_AUTO_TEST, 106);
                    BT_RUN_GW_AUTO_TEST.Enabled = false;

                    BT_RESET_RXPK_CNT.Visible = true;
                    gui_disable_buttons_4_run_perf();
                    begin_timer_total_test_time();

                    // The worker is a foreground thread, stored in thr_auto_gwnrt.
                    thr_auto_gwnrt = new System.Threading.Thread(Start_LoraGwAutoThread);
                    thr_auto_gwnrt.Start();

                }
                else if (BT_RUN_GW_AUTO_TEST.Text == "STOP")
                {
                    // Clearing gProgRunningFlag and gAtest_flag is the stop request the sweep
                    // loops poll between slots. The button shows "   Waiting" and stays disabled,
                    // and timer_stop_mon is started.
                    Module1.gRunStat = _run_mode_t.RUN_GW_AD_TEST;
                    Module1.gProgRunningFlag = 0;
                    Module1.gAtest_flag = 0;
                    BT_RUN_GW_AUTO_TEST.Text = "   Waiting";
                    BT_RUN_GW_AUTO_TEST.Enabled = false;
                    set_listen_eth_thread_stop();
                    timer_stop_mon.Start();
                    PN_GWT_NRT_FREQS.Enabled = true;
                    PN_GWT_NRT_RESULT_CK_BOX.Enabled = true;
                    PN_GWT_NRT_PLOSS.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Computes the last TX power of the table as start + step × (num − 1). For example, start
        /// 13, step 1 and num 8 give "20". A num of 0 gives start − step.
        /// </summary>
        string gw_atuo_tx_pow_table_stop(int start, int step, int num)
        {
            string tmps = null;

            tmps = "";

            int val = start + step * (num - 1);

            tmps = val.ToString();

            return tmps;
        }

        /// <summary>
        /// The received-packet count can be reset only while no automatic test is running.
        /// </summary>
        private void BT_RESET_RXPK_CNT_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                Module1.gRxpkCnt = 0;
                BT_RESET_RXPK_CNT.Text = "RxPk Cnt=0";
            }

        }

        private void CK_SHOW_CW_INF_SPEC_CheckedChanged(object sender, EventArgs e)
        {
            PN_CW_INF_RESULT.Invalidate();
        }

        /// <summary>
        /// Each item label handler works only when idle, and only when that item is not already
        /// selected. Indices 0 to 5 match the label order in set_gw_nrt_test_test_color.
        /// </summary>
        private void LB_GW_AUTO_TX_TABLE_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 0)
                {
                    set_perf_gw_auto_params(0);
                }
            }
        }

        private void LB_GW_AUTO_RSSI_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 1)
                {
                    set_perf_gw_auto_params(1);
                }
            }
        }

        private void LB_GW_AUTO_SENS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 2)
                {
                    set_perf_gw_auto_params(2);
                }
            }
        }

        private void LB_GW_AUTO_FOFS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 3)
                {
                    set_perf_gw_auto_params(3);
                }
            }

        }

        private void LB_GW_AUTO_CW_INF_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 4)
                {
                    set_perf_gw_auto_params(4);
                }
            }
        }

        private void LB_GW_AUTO_IMD_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gCurGwTestSel != 5)
                {
                    set_perf_gw_auto_params(5);
                }
            }
        }


        /// <summary>
        /// All three power-table controls recompute the stop value the same way. Each control value
        /// is truncated to int first.
        /// </summary>
        private void NUM_GW_AUTO_TX_POW_START_ValueChanged(object sender, EventArgs e)
        {
            decimal nums = NUM_GW_AUTO_TX_POW_NUMS.Value;
            decimal step = NUM_GW_AUTO_TX_POW_STEP.Value;
            decimal start = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)start, (int)step, (int)nums);

        }

        private void NUM_GW_AUTO_TX_POW_STEP_ValueChanged(object sender, EventArgs e)
        {
            decimal nums = NUM_GW_AUTO_TX_POW_NUMS.Value;
            decimal step = NUM_GW_AUTO_TX_POW_STEP.Value;
            decimal start = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)start, (int)step, (int)nums);

        }

        private void NUM_GW_AUTO_TX_POW_NUMS_ValueChanged(object sender, EventArgs e)
        {
            decimal nums = NUM_GW_AUTO_TX_POW_NUMS.Value;
            decimal step = NUM_GW_AUTO_TX_POW_STEP.Value;
            decimal start = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)start, (int)step, (int)nums);
        }
        /// <summary>
        /// Clears all six tested flags. The label colours are not refreshed here.
        /// </summary>
        void reset_nrt_tested_flag()
        {
            Module1.gGwNrt_TxTable_Tested_flag=0;
            Module1.gGwNrt_Rssi_Tested_flag=0;
            Module1.gGwNrt_Sens_Tested_flag = 0;
            Module1.gGwNrt_FTol_Tested_flag = 0;
            Module1.gGwNrt_CW_Tested_flag = 0;
            Module1.gGwNrt_Adj_Tested_flag = 0;
        }
        /// <summary>
        /// The three text boxes are cleared first. If the INI cannot be opened, the method returns
        /// with the boxes empty and the tested flag unchanged.
        /// </summary>
        void read_gw_txpow_result_fromfile(string fname)
        {

            INI ini = null;

            RTB_TX_POW_TBL.Clear();
            RTB_GW_TESTING_LOG.Clear();
            RTB_TMP.Clear();

            int gwnr_raw_tpow_t;

            int err = 0;
            {
                try
                {
                    ini = new myini.INI(fname);
                }
                catch (Exception ix)
                {
                    return;
                }
                int result = 0;
                try
                {
                    int start_tx_vdc, nums_tx_vdc;
                    int gdw_sat_cnt, gmv_sat_cnt = 0, gen_sat_cnt = 0;
                    double tvalue, tstep;
                    int pow_num_set, pkt_num;

                    // Missing keys fall back to defaults: start power 13, step 1, 8 power points
                    // and 0 packets.
                    tvalue = ini.readINI("TEST_COND", "POW_START", 13d);
                    tstep = ini.readINI("TEST_COND", "POW_STEP", 1d);
                    nums_tx_vdc = (int)ini.readINI("TEST_COND", "POW_NUM", 8d);
                    pkt_num = (int)ini.readINI("TEST_COND", "PKT_NUM", 0d);

                    gwnr_raw_tpow_t = Module1.get_gwnr_item_test_time(ini);
                    // The item elapsed-time label is updated only when the GW auto test tab is
                    // showing. The header line below uses whatever text that label holds.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    {
                        LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(gwnr_raw_tpow_t);
                    }

                    Module1.gGwTxpowTestedPkt = pkt_num;
                    LB_GW_TEST_TIME.Text = ini.readINI("TIME_INFO", "TEST_TIME", "");


                    // The condition header is written through SetText with id 2000, after
                    // RTB_TMP's selection background is set to light gray.
                    SetText(2000, string.Format("\n\t"));
                    System.Drawing.Color back_color;
                    back_color = Color.LightGray;
                    RTB_TMP.SelectionBackColor = back_color;
                    SetText(2000, "[ TEST CONDITION ]\n");
                    SetText(2000, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                    SetText(2000, string.Format("\tDUT NAME\t\t:\t{0}\n", PrjData.DutName));
                    SetText(2000, string.Format("\tTEST EQUIPMENT\t\t:\t{0}\n", LB_RWC5020x.Text));
                    double dvalue;
                    dvalue = tvalue;
                    SetText(2000, string.Format("\tSTART POWER\t\t:\t{0}\n", dvalue.ToString("F1")));
                    dvalue = tstep;
                    SetText(2000, string.Format("\tSTEP POWER\t\t:\t{0}\n", dvalue.ToString("F1")));
                    pow_num_set = nums_tx_vdc;
                    SetText(2000, string.Format("\tNUMBER OF POWER\t\t:\t{0}\n", pow_num_set.ToString()));
                    pow_num_set = pkt_num;
                    SetText(2000, string.Format("\tNUMBER OF PACKETS\t:\t{0}\n", pow_num_set.ToString()));

                    SetText(2000, string.Format("\tELAPSED TIME\t\t:\t{0}\n", LB_ELAPSED_TIME_CURR_ITEM.Text));
                    SetText(2000, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                    // The value returned by read_gw_txpow_data_only becomes the tested flag. If
                    // any step in the try throws, result stays 0, so the label turns black.
                    result = read_gw_txpow_data_only(ini, RTB_TMP);
                }
                catch (Exception ix)
                {
                }
                Module1.gGwNrt_TxTable_Tested_flag = result;

                // The built text is copied from RTB_TMP into the visible table, and then the item
                // label colour is updated.
                copy_rtf_to_rtf(RTB_TMP, RTB_TX_POW_TBL);
                RTB_TX_POW_TBL.SelectionLength = 0;
                set_gw_nrt_test_test_color(0);
            }
        }
        /// <summary>
        /// A label is green if its text contains "Testing", otherwise blue if its tested flag is
        /// above 0, otherwise black. idx selects the label from 0 to 5, and any other value changes
        /// nothing.
        /// </summary>
        void set_gw_nrt_test_test_color(int idx)
        {
            if (idx == 0)
            {
                LB_GW_AUTO_TX_TABLE.ForeColor = LB_GW_AUTO_TX_TABLE.Text.Contains("Testing") ? Color.Green 
                    : (Module1.gGwNrt_TxTable_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
            if (idx == 1)
            {
                LB_GW_AUTO_RSSI.ForeColor = LB_GW_AUTO_RSSI.Text.Contains("Testing") ? Color.Green 
                    : (Module1.gGwNrt_Rssi_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
            if (idx == 2)
            {
                LB_GW_AUTO_SENS.ForeColor = LB_GW_AUTO_SENS.Text.Contains("Testing") ? Color.Green 
                    : (Module1.gGwNrt_Sens_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
            if (idx == 3)
            {
                LB_GW_AUTO_FOFS.ForeColor = LB_GW_AUTO_FOFS.Text.Contains("Testing") ? Color.Green 
                    : (Module1.gGwNrt_FTol_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
            if (idx == 4)
            {
                LB_GW_AUTO_CW_INF.ForeColor = LB_GW_AUTO_CW_INF.Text.Contains("Testing") ? Color.Green
                    : (Module1.gGwNrt_CW_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
            if (idx == 5)
            {
                LB_GW_AUTO_ADJ.ForeColor = LB_GW_AUTO_ADJ.Text.Contains("Testing") ? Color.Green
                    : (Module1.gGwNrt_Adj_Tested_flag > 0 ? Color.Blue : Color.Black);
            }
        }

        /// <summary>
        /// The skip request is only recorded while a test runs, by setting gSkipGWtest_per_item to
        /// 1.
        /// </summary>
        private void BT_SKIP_GW_AUTO_SENS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 1)
            {
                BT_SKIP_GW_AUTO_SENS.Text = "Skipping..";
                Module1.gSkipGWtest_per_item = 1;
            }
        }

        private void BT_CLEAR_GW_PACKET_LOG_Click(object sender, EventArgs e)
        {
            RTB_GW_TESTING_LOG.Clear();
        }

        /// <summary>
        /// Checks all three sensitivity frequency slots used by the interference sweeps.
        /// </summary>
        private void label536_Click(object sender, EventArgs e)
        {
            CK_GW_SENS_FREQ_0.Checked = true;
            CK_GW_SENS_FREQ_1.Checked = true;
            CK_GW_SENS_FREQ_2.Checked = true;

        }

        /// <summary>
        /// change_bt_text_p_m toggles the button text first. The JSON log is hidden when the button
        /// then reads "+" and shown otherwise.
        /// </summary>
        private void BT_SHOW_GW_TEST_SENS_LOG_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_SHOW_GW_TEST_SENS_LOG);
            RTB_GW_JSON_LOG.Visible = BT_SHOW_GW_TEST_SENS_LOG.Text.Equals("+") ? false : true;
        }

        /// <summary>
        /// Checks every test item. Frequency tolerance is checked only when enabled, and IMD only
        /// when visible, which matches what the run handler will count.
        /// </summary>
        private void label518_Click(object sender, EventArgs e)
        {
            CK_UTIL_GW_TX_OUT_TEST.Checked = true;
            CK_UTIL_GW_RSSI_TEST.Checked = true;
            CK_UTIL_GW_SENS_TEST.Checked = true;
            CK_UTIL_GW_CW_INF_TEST.Checked = true;
            if (CK_UTIL_GW_FREQ_TOL_TEST.Enabled == true)
                CK_UTIL_GW_FREQ_TOL_TEST.Checked = true;
            if (CK_UTIL_GW_ADJ_TEST.Visible == true)
                CK_UTIL_GW_ADJ_TEST.Checked = true;
        }

        /// <summary>
        /// Checks every spreading-factor checkbox, including the SF8 500 one.
        /// </summary>
        private void label528_Click(object sender, EventArgs e)
        {
            CK_GW_SENS_TEST_SF7.Checked = true;
            CK_GW_SENS_TEST_SF8.Checked = true;
            CK_GW_SENS_TEST_SF9.Checked = true;
            CK_GW_SENS_TEST_SF10.Checked = true;
            CK_GW_SENS_TEST_SF11.Checked = true;
            CK_GW_SENS_TEST_SF12.Checked = true;
            CK_GW_SENS_TEST_SF8_500.Checked = true;
        }
    }
}
