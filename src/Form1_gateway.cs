/*
 * Runs the gateway radio tests: a background thread works through the checked items, commanding
 * the tester with query_remote_cmd, while listen_gw_eth answers the gateway's UDP forwarder and
 * collects every reported reception into gw_rxpk. get_gw_nst_per joins the two sides: it clears
 * gw_rxpk, fires one tester burst and turns the packets that came back into a PER. Each item's
 * loops store these results in the Module1 "Testing" memories and write each frequency and SF line
 * to an INI result file. The read_*_fromfile methods load those files into the "Tested" memories,
 * and draw_gw_result paints from Testing while a run is on and from Tested otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using RxPk = myJsonCtrl.GwCtrl.LoraUpStr.RxPk;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // the gateway's receptions since the last clear (listen_gw_eth), for the running test
        List<RxPk> gw_rxpk = new List<RxPk>();
        // CW offsets / specs of the CW immunity results (record j at offset j), IMD interferer sweep {start, step, number}
        cw_freq_cond[] gw_cw_cond = new cw_freq_cond[33];
        /// <summary>
        /// Number of gw_cw_cond entries in use. get_gw_cw_cond sets it from the grid before a CW
        /// run, reading a CW file sets it from NUM_FREQ_OFS, and the CW graph receives it.
        /// </summary>
        int gw_cw_num;
        /// <summary>
        /// With these defaults the sweep is -100, -95 … -55 dBm (10 powers, 5 dB apart). A run
        /// replaces it with its five-value pcond. Reading the IMD file replaces it with the three
        /// values of the last tested line.
        /// </summary>
        float[] gw_imd_cond = { -100, 5, 10 };

        // clear one [freq][SF] line of the gateway result memories
        private void init_rssi_testing_mem_line(int freq_idx, int sf_idx)
        {
            // default(...) returns the whole [freq, SF] struct to its zero value, so every tested
            // flag and measurement of that line reads 0. The methods below do the same for the
            // other memories; the Testing ones are cleared just before a line is measured again.
            Module1.gGwRssiTesting[freq_idx, sf_idx] = default(rssi_sf_result);
        }

        private void init_rssi_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwRssiTested[freq_idx, sf_idx] = default(rssi_sf_result);
        }

        private void init_gw_auto_per_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwPerTesting[freq_idx, sf_idx] = default(per_sf_result);
        }

        private void init_gw_auto_per_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwPerTested[freq_idx, sf_idx] = default(per_sf_result);
        }

        private void init_gw_auto_sens_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwSensTesting[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_sens_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwSensTested[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_fofs_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwFofsTesting[freq_idx, sf_idx] = default(fofs_sf_result);
        }

        private void init_gw_auto_fofs_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwFofsTested[freq_idx, sf_idx] = default(fofs_sf_result);
        }

        private void init_gw_auto_tx_tbl_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwTxTblTesting[freq_idx, sf_idx] = default(txpow_sf_result);
        }

        private void init_gw_auto_tx_tbl_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwTxTblTested[freq_idx, sf_idx] = default(txpow_sf_result);
        }

        private void init_gw_auto_cw_inf_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwCwInfTesting[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_cw_inf_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwCwInfTested[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_adj_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwAdjTesting[freq_idx, sf_idx] = default(adj_sf_result);
        }

        private void init_gw_auto_adj_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwAdjTested[freq_idx, sf_idx] = default(adj_sf_result);
        }

        // Semtech UDP packet forwarder: PUSH_DATA(0) -> PUSH_ACK(1), PULL_DATA(2) -> PULL_ACK(4) (its port takes the PULL_RESP),
        // the JSON of PUSH_DATA (rxpk, stat) and TX_ACK(5) after the 8-byte gateway EUI
        private void listen_gw_eth()
        {
            // gw is overwritten by each Receive with the sender's endpoint, and that is where the
            // 4-byte ACK is sent back.
            UdpClient listener = myListener;
            IPEndPoint gw = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                // With a 500 ms ReceiveTimeout, Receive throws a SocketException when nothing
                // arrives. That is caught inside the loop, so the stop flag and the thread check
                // are re-read at least twice a second.
                listener.Client.ReceiveTimeout = 500;
                // The loop also ends when thr_ethernet points at another thread, so a newly
                // started listener thread retires this one without the socket being closed.
                while (Module1.gStopListenProc == 0 && thr_ethernet == Thread.CurrentThread)
                {
                    try
                    {
                        byte[] buf = listener.Receive(ref gw);
                        // Byte 3 is the packet identifier, bytes 1 and 2 the token the ACK must
                        // echo, byte 0 the protocol version. Example: 02 A1 B2 00 (PUSH_DATA) is
                        // answered with 02 A1 B2 01, and 02 A1 B2 02 (PULL_DATA) with 02 A1 B2 04.
                        if (buf.Length >= 4 && (buf[3] == 0 || buf[3] == 2))
                        {
                            listener.Send(new byte[] { buf[0], buf[1], buf[2], (byte)(buf[3] == 0 ? 1 : 4) }, 4, gw);
                            // Only a PULL_DATA moves gGwPullPort, to the source port of that
                            // datagram; a PUSH_DATA leaves it unchanged.
                            Module1.gGwPullPort = (buf[3] == 2) ? gw.Port : Module1.gGwPullPort;
                        }
                        // The header is 4 bytes plus the 8-byte EUI, so the JSON starts at offset
                        // 12, and a datagram of exactly 12 bytes is skipped. A malformed body
                        // throws JsonException, which is caught so one bad packet does not end the
                        // listening.
                        if (buf.Length > 12 && (buf[3] == 0 || buf[3] == 5))
                        {
                            show_gw_json(Encoding.UTF8.GetString(buf, 12, buf.Length - 12));
                        }
                    }
                    catch (SocketException)
                    {
                    }
                    catch (JsonException)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // the listener was closed: bound again or the program ends
            }
        }

        // one forwarder JSON: its rxpk counted and kept for the running test, shown in the JSON monitor and the packet log
        private void show_gw_json(string json)
        {
            // Runs on the listener thread. The parsed message is also left in myGwData.UpStrData,
            // where each datagram replaces it.
            myGwData.UpStrData = JsonConvert.DeserializeObject<myJsonCtrl.GwCtrl.LoraUpStr>(json);
            List<RxPk> rxpk = myGwData.UpStrData.rxpk;

            // gw_rxpk is shared with get_gw_nst_per on the test thread, which clears and copies it
            // under the same lock. That way a burst never sees part of an AddRange.
            lock (gw_rxpk)
            {
                gw_rxpk.AddRange(rxpk);
                Module1.gRxpkCnt += rxpk.Count;
            }
            // BeginInvoke posts the display work to the UI thread without waiting, so the receive
            // loop returns to Receive at once. The lambda keeps its own reference to this rxpk
            // list.
            BeginInvoke(new Action(() =>
            {
                BT_RESET_RXPK_CNT.Text = "RxPk Cnt=" + Module1.gRxpkCnt;
                if (CK_SHOW_GW_PKTS.Checked)
                {
                    SetText(1101, json + "\n");
                }
                foreach (RxPk p in rxpk)
                {
                    // One log line per packet, e.g. "RX 868.1000 MHz SF7BW125 RSSI -57 SNR 9.5
                    // size 16".
                    SetText(1103, string.Format("RX {0:F4} MHz {1} RSSI {2} SNR {3:F1} size {4}\n", p.freq, p.datr, p.rssi, p.lsnr, p.size));
                }
            }));
        }

        // the checked gateway items one after another: the tester transmits, the gateway reports what it received
        private void Start_LoraGwAutoThread()
        {
            // The four arrays share the item number 0..5 (TX table, RSSI, sensitivity, frequency
            // tolerance, CW, IMD). get_gw_result_fname uses the same order for its names.
            CheckBox[] ck = { CK_UTIL_GW_TX_OUT_TEST, CK_UTIL_GW_RSSI_TEST, CK_UTIL_GW_SENS_TEST, CK_UTIL_GW_FREQ_TOL_TEST, CK_UTIL_GW_CW_INF_TEST, CK_UTIL_GW_ADJ_TEST };
            Label[] lb = { LB_GW_AUTO_TX_TABLE, LB_GW_AUTO_RSSI, LB_GW_AUTO_SENS, LB_GW_AUTO_FOFS, LB_GW_AUTO_CW_INF, LB_GW_AUTO_ADJ };
            Array[] tested = { Module1.gGwTxTblTested, Module1.gGwRssiTested, Module1.gGwSensTested, Module1.gGwFofsTested, Module1.gGwCwInfTested, Module1.gGwAdjTested };
            Array[] testing = { Module1.gGwTxTblTesting, Module1.gGwRssiTesting, Module1.gGwSensTesting, Module1.gGwFofsTesting, Module1.gGwCwInfTesting, Module1.gGwAdjTesting };
            // The IMD item runs only while its check box is visible, whatever its checked state.
            bool adj = CK_UTIL_GW_ADJ_TEST.Visible;

            query_remote_cmd("CONF:RF:PATH_LOSS " + NUM_GW_WANT_PLOSS.Value, 3000);
            // A zero gAtest_flag ends the run before the next item; the item methods check the
            // same flag inside their own loops.
            for (int idx = 0; idx < 6 && Module1.gAtest_flag != 0; idx++)
            {
                if (!ck[idx].Checked || (idx == 5 && !adj))
                {
                    continue;
                }
                // the item's stored results shown, then tested on
                Invoke(new Action(() =>
                {
                    // Invoke waits for the UI thread, so the captured idx still holds this
                    // iteration's value when the lambda runs.
                    set_perf_gw_auto_params(idx);
                    lb[idx].Text += " - Testing";
                    set_gw_nrt_test_test_color(idx);
                }));
                // Array.Copy treats a [3, 7] array as 21 elements in row order, so every stored
                // line is copied into the Testing memory. Lines this run does not measure again
                // keep showing their stored values. The PER memory is copied for every item
                // because the RSSI item fills it too.
                Array.Copy(tested[idx], testing[idx], 21);
                Array.Copy(Module1.gGwPerTested, Module1.gGwPerTesting, 21);
                // Items 0..3 share one loop over frequency and SF; CW (4) and IMD (5) have their
                // own, since they also drive the interferer generator.
                if (idx < 4)
                {
                    do_perf_gw_norm_test(idx, 3000);
                }
                else if (idx == 4)
                {
                    do_perf_gw_cw_inf_test(3000);
                }
                else
                {
                    do_perf_gw_adj_test(3000);
                }
                Invoke(new Action(() =>
                {
                    lb[idx].Text = lb[idx].Text.Replace(" - Testing", "");
                    read_perf_gw_test_result(idx);
                }));
            }
            set_gwt_nrt_bt_en();
            // BeginInvoke starts the timer on the UI thread without this thread waiting for it.
            BeginInvoke(new Action(timer_stop_mon.Start));
        }

        private string get_gw_result_fname(int idx)
        {
            // Index 6 (PER) has no item of its own: the RSSI item writes that file beside its RSSI
            // file. For example, idx 1 with DutName "GW1" gives
            // "<DutPath>\GW1_GW_RSSI_RESULT.ini".
            string[] item = { "TXPOW", "RSSI", "SENS", "FOFS", "CW_INF", "IMD", "PER" };

            return PrjData.DutPath + "\\" + PrjData.DutName + "_GW_" + item[idx] + "_RESULT.ini";
        }

        // a gateway item begins, on the UI thread: its log cleared, the begin time shown and kept in its result file, STOP enabled
        private void show_gw_item_begin(string result_fname)
        {
            // Invoke is synchronous, so the begin time is saved to the result file before the test
            // thread sends its first command.
            Invoke(new Action(() =>
            {
                RTB_GW_TESTING_LOG.Clear();
                LB_GW_TEST_TIME.Text = DateTime.Now.ToString();
                Module1.save_gw_autotest_test_begin_time(result_fname, LB_GW_TEST_TIME.Text);
                BT_RUN_GW_AUTO_TEST.Enabled = true;
            }));
        }

        private float[] get_gw_test_freqs()
        {
            // The three centre frequencies are read from the boxes on every call. Index f matches
            // the f of the result memories and of flag_test_enable_ato_freq.
            return new float[] { (float)NUM_GW_SENS_FREQ_0.Value, (float)NUM_GW_SENS_FREQ_1.Value, (float)NUM_GW_SENS_FREQ_2.Value };
        }

        // TX table, RSSI/PER, sensitivity, frequency tolerance: each checked frequency and SF (as do_perf_gw_cw_inf_test)
        private unsafe void do_perf_gw_norm_test(int idx, short to)
        {
            // pkt is indexed by idx, so only items 0..3 may enter here.
            NumericUpDown[] pkt = { NUM_GW_TX_POW_TABLE_PKT, NUM_GW_RSSI_NUM_PKT, NUM_GW_SENS_NUM_PKT, NUM_GW_FOFS_NUM_PKT };

            begin_timer_Curr_item_test_time();
            show_gw_item_begin(get_gw_result_fname(idx));

            // These burst settings hold for every line of the item: a 16-byte payload, the item's
            // packet count as the repeat number, and the TX interval. get_gw_nst_per sets the
            // level per burst.
            query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE 16", (UInt16)to);
            query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + pkt[idx].Value, (UInt16)to);
            query_remote_cmd(new string(Module1.lora_conf_nst_tx_t_intv) + " " + NUM_GW_TX_INTV.Value, (UInt16)to);
            for (int f = 0; f < 3 && Module1.gAtest_flag != 0; f++)
            {
                if (flag_test_enable_ato_freq(f) == 0)
                {
                    continue;
                }
                // The tester is tuned once per frequency and keeps that frequency across the SF
                // loop. The frequency-tolerance line retunes it and restores it afterwards.
                query_remote_cmd("CONF:RF:FREQ " + get_gw_test_freqs()[f].ToString("F4"), (UInt16)to);
                for (int sf = 0; sf < 7 && Module1.gAtest_flag != 0; sf++)
                {
                    if (flag_test_enable_ato_sf(sf) != 0)
                    {
                        do_perf_gw_norm_sf_sub_test(idx, f, sf, (int)pkt[idx].Value, to);
                    }
                }
            }
            save_ini_dut(PrjData.DutIniName);
            stop_timer_Curr_item_test_time();
        }

        // one SF of a TX table / RSSI / sensitivity / frequency tolerance item, stored in its result file
        private void do_perf_gw_norm_sf_sub_test(int idx, int f, int sf, int num, short to)
        {
            // The line's start time in milliseconds; save_gw_line_time turns it into seconds.
            int t0 = Environment.TickCount;
            float[] freq = get_gw_test_freqs();
            // per starts at 0 so the RSSI and sensitivity loops make at least one measurement.
            // They stop after the first level whose PER reaches 1, and that level is still stored.
            float ploss = (float)NUM_GW_WANT_PLOSS.Value, per = 0;
            List<RxPk> rx = new List<RxPk>();
            myini.INI ini = new myini.INI(get_gw_result_fname(idx));
            int start = (int)NUM_GW_AUTO_TX_POW_START.Value, step = (int)NUM_GW_AUTO_TX_POW_STEP.Value, nums = (int)NUM_GW_AUTO_TX_POW_NUMS.Value;

            // Cleared for each line; once it is non-zero, this line's loops stop and the line is
            // saved with what it holds so far.
            Module1.gSkipGWtest_per_item = 0;
            Invoke(new Action(() => set_cur_testing_item_color(f, sf)));
            // Sets the tester's transmit SF and bandwidth for the line; the TX table item also
            // sets its receive side just below.
            send_remote_cmd_gw_tx_sf_bw(sf, to);
            if (idx == 0)
            {
                // the gateway sends the downlinks at each power, the tester's NST RX measures them
                send_remote_cmd_gw_rx_sf_bw(sf, to);
                init_gw_auto_tx_tbl_testing_mem_line(f, sf);
                // Example: start 10, step 2, nums 5 gives targets 10, 12, 14, 16, 18 dBm. The
                // last, start + step × (nums − 1) = 18, is saved as the end power.
                for (int j = 0; j < nums && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; j++)
                {
                    query_remote_cmd("EXEC:NST:RX:RUN", (UInt16)to);
                    for (int k = 0; k < num; k++)
                    {
                        do_perf_gw_test_send_gw_packet(freq[f], start + step * j, sf);
                        // For sf 0..5 the wait doubles with each SF, from 50 ms at sf 0 to 1600 ms
                        // at sf 5. The 500 kHz line (sf 6) waits 50 ms.
                        Module1.Sleep((uint)(sf < 6 ? 50 << sf : 50));      // about one packet's airtime
                    }
                    Module1.Sleep(300);
                    // tested is 1 only when the tester counted at least one power measurement.
                    // read_gw_value turns an unparsable reply into 0.
                    Module1.gGwTxTblTesting[f, sf].result[j] = new txpow_val { tested = read_gw_value("READ:NST:RX:POW_NUM?", to) > 0 ? 1 : 0,
                        tgt_pow = start + step * j, avg_pow = read_gw_value("READ:NST:RX:POW_AVG?", to),
                        min_pow = read_gw_value("READ:NST:RX:POW_MIN?", to), max_pow = read_gw_value("READ:NST:RX:POW_MAX?", to) };
                    query_remote_cmd("EXEC:NST:RX:STOP", (UInt16)to);
                }
                Module1.save_gw_txpow_result_sfdata_tofile(ini, ploss, start, step, start + step * (nums - 1), nums, num, freq, f, sf, Module1.gGwTxTblTesting);
            }
            if (idx == 1)
            {
                // RSSI / SNR / PER: 5 dB steps down from -30 dBm until nothing gets through
                init_rssi_testing_mem_line(f, sf);
                init_gw_auto_per_testing_mem_line(f, sf);
                // The record index is lvl + 140: -30 dBm lands at 110 and -140 dBm at 0. At most
                // 23 levels therefore fill every fifth record of the line.
                for (int lvl = -30; lvl >= -140 && per < 1 && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; lvl -= 5)
                {
                    per = get_gw_nst_per(lvl, num, to, rx);
                    // PER is stored for every level, RSSI only when at least one packet came back,
                    // so RSSI records at levels with no reception stay zero.
                    Module1.gGwPerTesting[f, sf].result[lvl + 140] = new per_bcn_type { tested = 1, per = per, pow = lvl };
                    if (rx.Count > 0)
                    {
                        // The ch_* values come from each packet's rssi and the sig_* values from
                        // its rssis. Each error is the average minus the set level: an average of
                        // -62.5 at -60 dBm gives -2.5 dB.
                        Module1.gGwRssiTesting[f, sf].result[lvl + 140] = new RSSI_RESULT_T { tested = 1,
                            ch_min = rx.Min(p => p.rssi), ch_avg = (float)rx.Average(p => p.rssi), ch_max = rx.Max(p => p.rssi), ch_err = (float)rx.Average(p => p.rssi) - lvl,
                            sig_min = rx.Min(p => p.rssis), sig_avg = (float)rx.Average(p => p.rssis), sig_max = rx.Max(p => p.rssis), sig_err = (float)rx.Average(p => p.rssis) - lvl,
                            snr = (float)rx.Average(p => p.lsnr) };
                    }
                    invalidate_gw_auto_graph();
                }
                Module1.save_gw_rssi_result_sfdata_tofile(ini, ploss, num, freq, f, sf, Module1.gGwRssiTesting);
                // The PER curve goes to its own file (name index 6) and is saved here at once. The
                // RSSI file is saved later by save_gw_line_time.
                myini.INI per_ini = new myini.INI(get_gw_result_fname(6));
                Module1.save_gw_per_result_sfdata_tofile(per_ini, ploss, num, freq, f, sf, Module1.gGwPerTesting);
                per_ini.saveINI();
            }
            if (idx == 2)
            {
                // sensitivity: 1 dB steps down from -105 dBm (record k at k - 145 dBm) until nothing gets through
                init_gw_auto_sens_testing_mem_line(f, sf);
                // k runs from 40 down to 0, that is -105 dBm down to -145 dBm in 1 dB steps. That
                // gives 41 records per line, matching read_gw_sens_result_fromfile and the -105,
                // -1, 41 passed to the summary.
                for (int k = 40; k >= 0 && per < 1 && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; k--)
                {
                    per = get_gw_nst_per(k - 145, num, to, rx);
                    Module1.gGwSensTesting[f, sf].result[k] = new nv { tested = 1, pow = per, per = k - 145 };
                    invalidate_gw_auto_graph();
                }
                Module1.save_gw_sens_result_sfdata_tofile(ini, ploss, num, freq, f, sf, Module1.gGwSensTesting);
            }
            if (idx == 3)
            {
                // frequency tolerance: -40..+40 ppm carrier offset at -80 dBm, well above the sensitivity
                init_gw_auto_fofs_testing_mem_line(f, sf);
                // There is no stop on PER here: all 81 offsets are measured unless the run or the
                // line is stopped. Example: 868.1 MHz at +10 ppm is sent as 868.108681 MHz.
                for (int ppm = -40; ppm <= 40 && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; ppm++)
                {
                    query_remote_cmd("CONF:RF:FREQ " + (freq[f] * (1 + ppm * 1e-6)).ToString("F6"), (UInt16)to);
                    // Record ppm + 40 holds offset ppm, so -40 ppm is record 0 and +40 ppm is
                    // record 80, each measured at -80 dBm.
                    Module1.gGwFofsTesting[f, sf].result[ppm + 40] = new qt { tested = 1, per = get_gw_nst_per(-80, num, to, rx), fofs = ppm };
                    invalidate_gw_auto_graph();
                }
                // Restores the nominal frequency, so the next SF at this frequency starts without
                // an offset.
                query_remote_cmd("CONF:RF:FREQ " + freq[f].ToString("F4"), (UInt16)to);
                Module1.save_gw_fofs_result_sfdata_tofile(ini, ploss, num, freq, f, sf, Module1.gGwFofsTesting);
            }
            // Every item ends its line here, so the line's test time and tested flag go into the
            // same file as its data.
            save_gw_line_time(ini, f, sf, t0);
        }

        // the line's test time and tested flag, the file written, the graph redrawn
        private void save_gw_line_time(myini.INI ini, int f, int sf, int t0)
        {
            // Elapsed whole seconds: the tick difference is in milliseconds and integer division
            // drops the remainder, so 12345 ms gives 12. The final 1 marks the line as tested.
            Module1.set_gwnr_item_test_time(ini, f, sf, (Environment.TickCount - t0) / 1000, 1);
            ini.saveINI();
            invalidate_gw_auto_graph();
        }

        private float read_gw_value(string cmd, short to)
        {
            float val;

            // TryParse leaves val at 0 when the reply is not a number, so a failed read counts as
            // 0.
            float.TryParse(query_remote_cmd(cmd, (UInt16)to), out val);
            return val;
        }

        // one NST TX burst of num packets at level dBm: what the gateway received into rx, the PER (0..1) back
        private float get_gw_nst_per(float level, int num, short to, List<RxPk> rx)
        {
            // Clearing first means only receptions reported after this point count toward this
            // burst.
            lock (gw_rxpk)
            {
                gw_rxpk.Clear();
            }
            query_remote_cmd("CONF:RF:TX_POW " + level.ToString("F1"), (UInt16)to);
            query_remote_cmd("EXEC:NST:TX:RUN", (UInt16)to);
            // Polls every 20 ms. A zero gAtest_flag ends the wait, but the collection and PER
            // below still run.
            while (Module1.gAtest_flag != 0 && query_remote_cmd("READ:NST:TX:STATUS?", (UInt16)to).Equals("RUNNING"))
            {
                Module1.Sleep(20);
            }
            // the forwarder's PUSH_DATA of the last packets
            for (int i = 0; i < 16 && gw_rxpk.Count < num; i++)
            {
                // Waits up to 16 × 30 ms = 480 ms, ending early once num packets are in.
                Module1.Sleep(30);
            }
            lock (gw_rxpk)
            {
                rx.Clear();
                // rx gets a copy, so the caller can read it while the listener keeps adding to
                // gw_rxpk.
                rx.AddRange(gw_rxpk);
            }
            SetText(1103, string.Format("{0:F1} dBm: {1}/{2} packets received\n", level, rx.Count, num));
            // Packets beyond num are capped, so PER never drops below 0. With num 20, 17 received
            // gives 0.15 and 22 received gives 0.
            return 1f - (float)Math.Min(rx.Count, num) / num;
        }

        // the CW offsets (MHz) and specs (dBc) of the frequency table into gw_cw_cond; their number back
        private int get_gw_cw_cond()
        {
            // The count is capped at the grid's row count less one, so the grid's last row is
            // never used. Unparsable cells read as 0.
            gw_cw_num = Math.Min((int)NUM_CW_INF_FREQ_NUMBER.Value, DGRID_CW_FREQ.RowCount - 1);
            for (int i = 0; i < gw_cw_num; i++)
            {
                float.TryParse(Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[0].Value), out gw_cw_cond[i].freq);
                float.TryParse(Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[1].Value), out gw_cw_cond[i].spec);
            }
            return gw_cw_num;
        }

        // CW immunity: per checked SF the highest CW level (dBc over the wanted signal) at each offset of the table that keeps
        // the PER within the target, found by halving 0..110 dBc; marked 1 when it meets the offset's spec, else 2
        private void do_perf_gw_cw_inf_sf_sub_test(int freq_idx, float freq, short to)
        {
            // Indexed by sf 0..6 (SF7..SF12, then SF8 at 500 kHz): the wanted-signal level of each
            // line.
            NumericUpDown[] sig = { NUM_CW_INF_POWER_SF7, NUM_CW_INF_POWER_SF8, NUM_CW_INF_POWER_SF9, NUM_CW_INF_POWER_SF10, NUM_CW_INF_POWER_SF11, NUM_CW_INF_POWER_SF12, NUM_CW_INF_POWER_SF8_500 };
            // get_gw_cw_cond runs once per frequency and re-reads the offset table from the grid
            // each time.
            int num = (int)NUM_CW_INF_NUM_PKT.Value, nofs = get_gw_cw_cond();
            List<RxPk> rx = new List<RxPk>();

            query_remote_cmd("CONF:RWC2020:RF_OUT ON", (UInt16)to);
            for (int sf = 0; sf < 7 && Module1.gAtest_flag != 0; sf++)
            {
                if (flag_test_enable_ato_sf(sf) == 0)
                {
                    continue;
                }
                int t0 = Environment.TickCount;
                float level = (float)sig[sf].Value;
                Module1.gSkipGWtest_per_item = 0;
                Invoke(new Action(() => set_cur_testing_item_color(freq_idx, sf)));
                send_remote_cmd_gw_tx_sf_bw(sf, to);
                init_gw_auto_cw_inf_testing_mem_line(freq_idx, sf);
                for (int j = 0; j < nofs && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; j++)
                {
                    // -1 and 111 bracket 0..110 dBc. At the end lo is the highest level that
                    // passed, or -1 if even 0 dBc failed.
                    int lo = -1, hi = 111;
                    float lo_per = 1;
                    query_remote_cmd("CONF:RWC2020:FREQUENCY " + (freq + gw_cw_cond[j].freq).ToString("F4"), (UInt16)to);
                    // Each pass halves the bracket, about seven bursts per offset. With spec 60:
                    // 55 passes, 83 fails, 69 fails, 62 fails, 58 passes, 60 passes, 61 fails. lo
                    // 60 and hi 61 end the search, so 60 dBc is stored and meets the spec.
                    while (hi - lo > 1 && Module1.gAtest_flag != 0)
                    {
                        int mid = (lo + hi) / 2;
                        // The CW on channel 0 is set relative to the wanted level: a wanted -120
                        // dBm with mid 55 puts the CW at -65 dBm. The wanted signal itself stays
                        // at level.
                        query_remote_cmd("CONF:RWC2020:CH_POW 0 " + (level + mid).ToString("F1"), (UInt16)to);
                        float per = get_gw_nst_per(level, num, to, rx);
                        // The target box is a percentage and per is a fraction, so a per of 0.05
                        // passes a 10 % target.
                        if (per * 100 <= (float)NUM_CW_INF_TARGET_PER.Value)
                        {
                            lo = mid;
                            lo_per = per;
                        }
                        else
                        {
                            hi = mid;
                        }
                    }
                    // An offset where nothing passed is stored as 0 dBc with PER 1 (lo_per's start
                    // value). It is marked 2 for any spec of 0 or more.
                    Module1.gGwCwInfTesting[freq_idx, sf].result[j] = new nv { tested = (lo >= gw_cw_cond[j].spec) ? 1 : 2, pow = Math.Max(lo, 0), per = lo_per };
                    invalidate_gw_auto_graph();
                }
                // A new INI is opened per SF, so each line's result is written to file before the
                // next SF starts.
                myini.INI ini = new myini.INI(get_gw_result_fname(4));
                Module1.save_gw_cw_inf_result_sfdata_tofile(ini, (double)NUM_GW_WANT_PLOSS.Value, (double)NUM_CW_INF_UNWANT_PLOSS.Value, level, num, (int)NUM_CW_INF_PL_SIZE.Value,
                    nofs, gw_cw_cond, get_gw_test_freqs(), freq_idx, sf, Module1.gGwCwInfTesting);
                save_gw_line_time(ini, freq_idx, sf, t0);
            }
            // Reached after the SF loop ends, also when the run was stopped, so the interferer
            // output is switched off either way.
            query_remote_cmd("CONF:RWC2020:RF_OUT OFF", (UInt16)to);
        }

        // IMD: per checked SF the PER of the wanted signal against each interferer power of the sweep (both tones alike)
        private void do_perf_gw_adj_sf_sub_test(int freq_idx, float freq, short to)
        {
            NumericUpDown[] sig = { NUM_GW_ADJ_POW_SF7, NUM_GW_ADJ_POW_SF8, NUM_GW_ADJ_POW_SF9, NUM_GW_ADJ_POW_SF10, NUM_GW_ADJ_POW_SF11, NUM_GW_ADJ_POW_SF12, NUM_GW_ADJ_POW_SF8_500 };
            int num = (int)NUM_GW_ADJ_NUM_PKT.Value;
            // inf holds the number of interferer tones (2 when the second box is checked, else 1)
            // and the two interferer frequencies; these go to the result file as they are.
            float[] inf = { CK_GW_NRT_ADJ_INF2.Checked ? 2 : 1, (float)NUM_GW_NRT_ADJ_INF_FREQ1.Value, (float)NUM_GW_NRT_ADJ_INF_FREQ2.Value };
            // pcond holds start, step and number of powers (capped at 50, the records per line
            // read back for IMD), then the wanted and interferer path losses.
            float[] pcond = { (float)NUM_GW_NRT_ADJ_POW_START.Value, (float)NUM_GW_NRT_ADJ_POW_STEP.Value, Math.Min((float)NUM_GW_NRT_ADJ_POW_NUMS.Value, 50),
                              (float)NUM_GW_WANT_PLOSS.Value, (float)NUM_CW_INF_UNWANT_PLOSS.Value };
            List<RxPk> rx = new List<RxPk>();

            // From here on the IMD graph takes this run's sweep.
            gw_imd_cond = pcond;
            query_remote_cmd("CONF:RWC2020:RF_OUT ON", (UInt16)to);
            for (int sf = 0; sf < 7 && Module1.gAtest_flag != 0; sf++)
            {
                if (flag_test_enable_ato_sf(sf) == 0)
                {
                    continue;
                }
                int t0 = Environment.TickCount;
                float level = (float)sig[sf].Value;
                Module1.gSkipGWtest_per_item = 0;
                Invoke(new Action(() => set_cur_testing_item_color(freq_idx, sf)));
                send_remote_cmd_gw_tx_sf_bw(sf, to);
                init_gw_auto_adj_testing_mem_line(freq_idx, sf);
                // Example: start -100, step 5, number 10 gives interferer powers -100 … -55 dBm in
                // records 0..9. Unlike CW and sensitivity, there is no stop on PER.
                for (int k = 0; k < pcond[2] && Module1.gAtest_flag != 0 && Module1.gSkipGWtest_per_item == 0; k++)
                {
                    float ipow = pcond[0] + pcond[1] * k;
                    query_remote_cmd("CONF:RWC2020:CH_POW 0 " + ipow.ToString("F1"), (UInt16)to);
                    query_remote_cmd("CONF:RWC2020:CH_POW 1 " + ipow.ToString("F1"), (UInt16)to);
                    // The wanted signal stays at level, and both interferer channels get the same
                    // power. Record k keeps that power and the PER.
                    Module1.gGwAdjTesting[freq_idx, sf].result[k] = new rq { tested = 1, pow = ipow, per = get_gw_nst_per(level, num, to, rx) };
                    invalidate_gw_auto_graph();
                }
                myini.INI ini = new myini.INI(get_gw_result_fname(5));
                Module1.save_gw_adj_result_sfdata_tofile(ini, 1, level, num, (int)NUM_GW_ADJ_PL_SIZE.Value, get_gw_test_freqs(), freq_idx, sf, inf, pcond, Module1.gGwAdjTesting);
                save_gw_line_time(ini, freq_idx, sf, t0);
            }
            query_remote_cmd("CONF:RWC2020:RF_OUT OFF", (UInt16)to);
        }

        // the records of a result file into a [3 freq, 7 SF] memory of num records per line, one float per key; non-zero when tested
        private unsafe int read_gw_records(myini.INI ini, float* mem, int num, string keys)
        {
            // Each record is key.Length consecutive floats, so the key order must follow the field
            // order of the record in memory.
            string[] key = keys.Split(' ');
            int tested = 0;

            // The memory is 21 lines of num records, with line index f × 7 + sf in the row order
            // of the [3, 7] arrays. Example: num 41 and i 100 give 100 / 41 = 2, so freq 0, SF
            // index 2, record 100 % 41 = 18, section "0_2_18".
            for (int i = 0; i < 21 * num; i++)
            {
                string line = (i / num / 7) + "_" + (i / num % 7) + "_" + (i % num);
                for (int k = 0; k < key.Length; k++)
                {
                    // Writes 21 × num × key count floats through mem, so the memory must hold at
                    // least that many. A key absent from the file reads 0.
                    mem[i * key.Length + k] = (float)ini.readINI(line, key[k], 0d);
                }
                // Non-zero when any record's first key is non-zero; every caller passes TESTED
                // first.
                tested |= (mem[i * key.Length] != 0) ? 1 : 0;
            }
            return tested;
        }

        // the item's summary (write_gw_auto_summary_*) into the result info box from what its file holds
        private unsafe void show_gw_summary(myini.INI ini, int idx)
        {
            float* freq = stackalloc float[3];
            int* ftested = stackalloc int[3];
            // Each of the three structs is used as 7 ints (sft) or 7 floats (sfp), one per SF, so
            // index i = f × 7 + sf reaches frequency f, SF sf.
            SolreFen.dorribex5020_sf* sft = stackalloc SolreFen.dorribex5020_sf[3];
            SolreFen.dorribex5020_pow* sfp = stackalloc SolreFen.dorribex5020_pow[3];
            double ploss = ini.readINI("TEST_COND", "PATHLOSS", 0d), iploss = ini.readINI("TEST_COND", "INF_PLOSS", 0d), intv = (double)NUM_GW_TX_INTV.Value;
            int elap = Module1.get_gwnr_item_test_time(ini);
            // Ends as the prefix of the last tested line, or "0_0_" when none is tested. Only IMD
            // reads its packet count through it.
            string line = "0_0_";

            for (int i = 0; i < 21; i++)
            {
                string fs = (i / 7) + "_" + (i % 7) + "_";
                ((int*)sft)[i] = (int)ini.readINI("TESTED_FLAG", fs + "TESTED", 0d);
                ((float*)sfp)[i] = (float)ini.readINI("TEST_COND", fs + (idx == 4 ? "TESTED_POW" : "SIG_POW"), 0d);
                line = (((int*)sft)[i] != 0) ? fs : line;
            }
            for (int f = 0; f < 3; f++)
            {
                freq[f] = (float)ini.readINI("FREQ", "FREQ" + f, 0d);
                // Non-zero when any SF of that frequency was tested.
                ftested[f] = sft[f].sf7_tested | sft[f].sf8_tested | sft[f].sf9_tested | sft[f].sf10_tested | sft[f].sf11_tested | sft[f].sf12_tested | sft[f].sf8bw500_tested;
            }
            // The TX table keeps its count as PKT_NUM and IMD keeps one NUM_PKT per line; the
            // other items keep a single NUM_PKT.
            int pkt = (int)ini.readINI("TEST_COND", (idx == 0) ? "PKT_NUM" : (idx == 5) ? line + "NUM_PKT" : "NUM_PKT", 0d);
            if (idx == 0)
                Module1.write_gw_auto_summary_tx_out(RTB_GW_AUTO_INFO, freq, ftested, sft, ploss, intv, ini.readINI("TEST_COND", "POW_START", 0d),
                    ini.readINI("TEST_COND", "POW_STEP", 0d), (int)ini.readINI("TEST_COND", "POW_NUM", 0d), pkt, elap);
            // 5 is the RSSI item's level step in dB.
            if (idx == 1)
                Module1.write_gw_auto_summary_rssi(RTB_GW_AUTO_INFO, freq, ftested, sft, ploss, intv, 5, pkt, elap);
            // -105, -1 and 41 are the sensitivity loop's start, step and number of levels.
            if (idx == 2)
                Module1.write_gw_auto_summary_sens(RTB_GW_AUTO_INFO, freq, ftested, sft, ploss, intv, -105, -1, 41, pkt, elap);
            // -40, 1 and 81 are the tolerance loop's start in ppm, step and number of offsets.
            if (idx == 3)
                Module1.write_gw_auto_summary_fofs(RTB_GW_AUTO_INFO, freq, ftested, sft, ploss, intv, -40, 1, 81, pkt, elap);
            // The target PER comes from the box as set now, the packet size from the file.
            if (idx == 4)
                Module1.write_gw_auto_summary_cw(RTB_GW_AUTO_INFO, freq, ftested, sft, sfp, ploss, iploss, (double)NUM_CW_INF_TARGET_PER.Value,
                    ini.readINI("TEST_COND", "PL_SIZE", 0d), pkt, elap);
            // The target PER and packet size come from the boxes as set now, the sweep start from
            // gw_imd_cond.
            if (idx == 5)
                Module1.write_gw_auto_summary_imd(RTB_GW_AUTO_INFO, freq, ftested, sft, sfp, ploss, iploss, gw_imd_cond[0], gw_imd_cond[0],
                    (double)NUM_CW_INF_TARGET_PER.Value, (double)NUM_GW_ADJ_PL_SIZE.Value, pkt, elap);
        }

        private unsafe void read_gw_rssi_result_fromfile(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            // fixed pins the array while read_gw_records writes through the pointer. The 131
            // records per line cover levels -140..-10 dBm at index level + 140.
            fixed (rssi_sf_result* p = Module1.gGwRssiTested)
            {
                Module1.gGwNrt_Rssi_Tested_flag = read_gw_records(ini, (float*)p, 131, "TESTED CH_MIN CH_AVG CH_MAX CH_ERR SIG_MIN SIG_AVG SIG_MAX SIG_ERR SNR");
            }
            show_gw_result(ini, 1);
        }

        private unsafe void read_gw_per_result_fromfile(string fname)
        {
            fixed (per_sf_result* p = Module1.gGwPerTested)
            {
                // The PER file has the same layout as RSSI; no tested flag is kept, and only the
                // PER graph is repainted.
                read_gw_records(new myini.INI(fname), (float*)p, 131, "TESTED PER POW");
            }
            PN_PER_VS_POW.Invalidate();
        }

        private unsafe void read_gw_sens_result_fromfile(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            fixed (cw_sens_sf_result* p = Module1.gGwSensTested)
            {
                // 41 records per line: the sensitivity levels -145..-105 dBm.
                Module1.gGwNrt_Sens_Tested_flag = read_gw_records(ini, (float*)p, 41, "TESTED SENS POW");
            }
            show_gw_result(ini, 2);
        }

        private unsafe void read_gw_fofs_result_fromfile(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            fixed (fofs_sf_result* p = Module1.gGwFofsTested)
            {
                // 81 records per line: the offsets -40..+40 ppm.
                Module1.gGwNrt_FTol_Tested_flag = read_gw_records(ini, (float*)p, 81, "TESTED PER FOFS");
            }
            show_gw_result(ini, 3);
        }

        // the CW results and their offsets: the file keeps the upper half of a symmetric table (CW_TEST_F_INFO)
        private unsafe void read_gw_cw_inf_result_fromfile(string fname)
        {
            myini.INI ini = new myini.INI(fname);
            // The default of 1 gives half = 0 when NUM_FREQ is not in the file.
            int half = (int)ini.readINI("CW_TEST_F_INFO", "NUM_FREQ", 1d) - 1;

            fixed (cw_sens_sf_result* p = Module1.gGwCwInfTested)
            {
                Module1.gGwNrt_CW_Tested_flag = read_gw_records(ini, (float*)p, 41, "TESTED POW PER");
            }
            // gw_cw_num comes from NUM_FREQ_OFS, separately from NUM_FREQ, which sets the size of
            // the rebuilt table.
            gw_cw_num = (int)ini.readINI("TEST_COND", "NUM_FREQ_OFS", 0d);
            // Rebuilds 2 × half + 1 offsets mirrored about index half. Example: NUM_FREQ 3 with
            // FREQ_1 0.1 and FREQ_2 0.2 fills indices 0..4 with -0.2, -0.1, the negated FREQ_0,
            // 0.1, 0.2, each mirrored pair sharing SPEC_i.
            for (int i = 0; i <= half; i++)
            {
                gw_cw_cond[half + i].freq = (float)ini.readINI("CW_TEST_F_INFO", "FREQ_" + i, 0d);
                gw_cw_cond[half + i].spec = gw_cw_cond[half - i].spec = (float)ini.readINI("CW_TEST_F_INFO", "SPEC_" + i, 0d);
                gw_cw_cond[half - i].freq = -gw_cw_cond[half + i].freq;
            }
            show_gw_result(ini, 4);
        }

        private unsafe void read_gw_imd_result_fromfile(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            fixed (adj_sf_result* p = Module1.gGwAdjTested)
            {
                // 50 records per line, the same cap the IMD run puts on its number of powers.
                Module1.gGwNrt_Adj_Tested_flag = read_gw_records(ini, (float*)p, 50, "TESTED POW PER");
            }
            // Each tested line overwrites gw_imd_cond, so the last one in index order wins. With
            // no tested line it keeps its earlier value.
            for (int i = 0; i < 21; i++)
            {
                string fs = (i / 7) + "_" + (i % 7) + "_";
                if (ini.readINI("TESTED_FLAG", fs + "TESTED", 0d) != 0)
                {
                    gw_imd_cond = new float[] { (float)ini.readINI("TEST_COND", fs + "START_POW", 0d), (float)ini.readINI("TEST_COND", fs + "STEP_POW", 0d),
                                                (float)ini.readINI("TEST_COND", fs + "NUM_POW", 0d) };
                }
            }
            show_gw_result(ini, 5);
        }

        /// <summary>
        /// Follows every result-file read: the item's summary text, its colour, then a graph
        /// repaint.
        /// </summary>
        private void show_gw_result(myini.INI ini, int idx)
        {
            show_gw_summary(ini, idx);
            set_gw_nrt_test_test_color(idx);
            invalidate_gw_auto_graph();
        }

        // the stored TX table into the memory, and as text into myRtb; non-zero when a line was tested
        private unsafe int read_gw_txpow_data_only(myini.INI ini, RichTextBox myRtb)
        {
            // POW_NUM sets how many rows per line are printed; the memory is read as 41 records
            // per line either way.
            int tested, num = (int)ini.readINI("TEST_COND", "POW_NUM", 0d);

            fixed (txpow_sf_result* p = Module1.gGwTxTblTested)
            {
                tested = read_gw_records(ini, (float*)p, 41, "TESTED TGT_POW AVG_POW MIN_POW MAX_POW");
            }
            for (int i = 0; i < 21; i++)
            {
                // Untested lines are skipped. Each printed block starts with the frequency string
                // from the file and the SF name.
                if (ini.readINI("TESTED_FLAG", (i / 7) + "_" + (i % 7) + "_TESTED", 0d) == 0)
                {
                    continue;
                }
                myRtb.AppendText(string.Format("\n\t{0} MHz  {1}\n\tTARGET\tAVG\tMIN\tMAX (dBm)\n", ini.readINI("FREQ", "FREQ" + (i / 7), ""), Module1.get_gw_sf_str(i % 7)));
                for (int j = 0; j < num; j++)
                {
                    txpow_val r = Module1.gGwTxTblTested[i / 7, i % 7].result[j];
                    myRtb.AppendText(string.Format("\t{0:F1}\t{1:F1}\t{2:F1}\t{3:F1}\n", r.tgt_pow, r.avg_pow, r.min_pow, r.max_pow));
                }
            }
            // After the rows, the item-0 summary goes to RTB_GW_AUTO_INFO, whichever box myRtb is.
            show_gw_summary(ini, 0);
            return tested;
        }

        private void clear_gw_imd_test_data_tofile()
        {
            // Deletes the IMD result file, resets the stored IMD memory and clears its tested
            // flag.
            Module1.del_myfile_by_fname(get_gw_result_fname(5));
            init_gw_auto_adj_tested_mem();
            Module1.gGwNrt_Adj_Tested_flag = 0;
        }

        // non-zero when an IMD line was tested with another interferer sweep than the one set now
        private int check_tested_value_differece_cond(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            for (int i = 0; i < 21; i++)
            {
                string fs = (i / 7) + "_" + (i % 7) + "_";
                // The box decimals are converted to double and compared exactly. The first tested
                // line that differs in start, step or number returns 1.
                if (ini.readINI("TESTED_FLAG", fs + "TESTED", 0d) != 0 && (ini.readINI("TEST_COND", fs + "START_POW", 0d) != (double)NUM_GW_NRT_ADJ_POW_START.Value
                    || ini.readINI("TEST_COND", fs + "STEP_POW", 0d) != (double)NUM_GW_NRT_ADJ_POW_STEP.Value || ini.readINI("TEST_COND", fs + "NUM_POW", 0d) != (double)NUM_GW_NRT_ADJ_POW_NUMS.Value))
                {
                    return 1;
                }
            }
            return 0;
        }

        private void update_gw_sens_checked()
        {
            // Copies the three frequency check states into Module1.
            Module1.gCK_GW_SENS_FREQ0 = CK_GW_SENS_FREQ_0.Checked;
            Module1.gCK_GW_SENS_FREQ1 = CK_GW_SENS_FREQ_1.Checked;
            Module1.gCK_GW_SENS_FREQ2 = CK_GW_SENS_FREQ_2.Checked;
        }

        // the result graphs: what a run is testing, else what was read back; frequencies and SFs as their boxes show
        private unsafe void draw_gw_result(Panel PN, Graphics g)
        {
            CheckBox[] ck = { CK_GW_AUTO_SHOW_RESULT_F1, CK_GW_AUTO_SHOW_RESULT_F2, CK_GW_AUTO_SHOW_RESULT_F3, CK_GW_AUTO_SHOW_RESULT_SF7, CK_GW_AUTO_SHOW_RESULT_SF8,
                              CK_GW_AUTO_SHOW_RESULT_SF9, CK_GW_AUTO_SHOW_RESULT_SF10, CK_GW_AUTO_SHOW_RESULT_SF11, CK_GW_AUTO_SHOW_RESULT_SF12, CK_GW_AUTO_SHOW_RESULT_SF8_500 };
            // Ten flags: fr[0..2] are the frequencies, and sf = fr + 3 points at the seven SF
            // flags in box order (SF7..SF12, then SF8 500 kHz).
            bool* fr = stackalloc bool[10];
            bool* sf = fr + 3;
            float* sens_cond = stackalloc float[] { -145f, 5f, 8f };
            bool run = (Module1.gAtest_flag != 0), legend = CK_SHOW_GW_LEGEND.Checked;
            string title = PrjData.DutName;

            for (int i = 0; i < 10; i++)
            {
                fr[i] = ck[i].Checked;
            }
            // run picks the Testing memories while gAtest_flag is non-zero, so the graphs follow a
            // live run. Each fixed pins its chosen array for the pointer-based drawing routines.
            fixed (rssi_sf_result* rssi = run ? Module1.gGwRssiTesting : Module1.gGwRssiTested)
            fixed (per_sf_result* per = run ? Module1.gGwPerTesting : Module1.gGwPerTested)
            fixed (cw_sens_sf_result* sens = run ? Module1.gGwSensTesting : Module1.gGwSensTested, cw = run ? Module1.gGwCwInfTesting : Module1.gGwCwInfTested)
            fixed (fofs_sf_result* fofs = run ? Module1.gGwFofsTesting : Module1.gGwFofsTested)
            fixed (adj_sf_result* adj = run ? Module1.gGwAdjTesting : Module1.gGwAdjTested)
            fixed (cw_freq_cond* xval = gw_cw_cond)
            fixed (float* imd = gw_imd_cond, dur = Module1.CW_INF_DUR.val, spec = Module1.CW_INF_SPEC.val)
            {
                // Chosen by panel identity; any panel not listed gets the IMD graph.
                if (PN == PN_PER_VS_POW)
                    Module1.draw_per_result(PN, g, (per_bcn_type*)per, sf, fr, legend, title);
                else if (PN == PN_RSSI_CH_MEAN_VS_POW)
                    Module1.draw_rssi_ch_mean_result(PN, g, (rssi_ch_err_type*)rssi, sf, fr, legend, title);
                else if (PN == PN_RSSI_CH_ERR_VS_POW)
                    Module1.draw_rssi_ch_err_result(PN, g, (rssi_ch_err_type*)rssi, sf, fr, legend, title);
                else if (PN == PN_SNR_VS_POW)
                    Module1.draw_snr_result(PN, g, (RSSI_RESULT_T*)rssi, sf, fr, legend, title);
                else if (PN == PN_SENS_VS_POW)
                    Module1.draw_sens_result(PN, g, (nv*)sens, sf, fr, sens_cond, legend, title);
                else if (PN == PN_PER_VS_FOFFSET)
                    Module1.draw_fofs_result(PN, g, (qt*)fofs, sf, fr, legend, title);
                else if (PN == PN_CW_INF_RESULT)
                    Module1.draw_cw_inf_result(CK_SHOW_CW_INF_SPEC.Checked, g, gw_cw_num, PN, dur, spec, (cw_inf_val*)xval, (cw_inf_result_val*)cw, fr, sf, legend, title);
                else
                    Module1.draw_gw_adj_result(PN, g, (rq*)adj, sf, fr, imd, legend, title);
            }
        }

        /// <summary>
        /// Every paint handler passes its own panel to draw_gw_result, so each repaint re-checks
        /// whether the run or the stored memories are shown.
        /// </summary>
        private void PN_PER_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_PER_VS_POW, e.Graphics);
        }

        private void PN_RSSI_CH_MEAN_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_RSSI_CH_MEAN_VS_POW, e.Graphics);
        }

        private void PN_RSSI_CH_ERR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_RSSI_CH_ERR_VS_POW, e.Graphics);
        }

        private void PN_SNR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_SNR_VS_POW, e.Graphics);
        }

        private void PN_SENS_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_SENS_VS_POW, e.Graphics);
        }

        private void PN_PER_VS_FOFFSET_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_PER_VS_FOFFSET, e.Graphics);
        }

        private void PN_CW_INF_RESULT_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_CW_INF_RESULT, e.Graphics);
        }

        private void PN_GW_IMD_RESULT_Paint(object sender, PaintEventArgs e)
        {
            draw_gw_result(PN_GW_IMD_RESULT, e.Graphics);
        }
    }
}

internal partial class Module1
{
    // gateway auto-test result memories [3 freq, 7 SF]: being tested and stored
    internal static rssi_sf_result[,] gGwRssiTesting = new rssi_sf_result[3, 7], gGwRssiTested = new rssi_sf_result[3, 7];
    internal static per_sf_result[,] gGwPerTesting = new per_sf_result[3, 7], gGwPerTested = new per_sf_result[3, 7];
    internal static cw_sens_sf_result[,] gGwSensTesting = new cw_sens_sf_result[3, 7], gGwSensTested = new cw_sens_sf_result[3, 7];
    internal static fofs_sf_result[,] gGwFofsTesting = new fofs_sf_result[3, 7], gGwFofsTested = new fofs_sf_result[3, 7];
    internal static txpow_sf_result[,] gGwTxTblTesting = new txpow_sf_result[3, 7], gGwTxTblTested = new txpow_sf_result[3, 7];
    /// <summary>
    /// The CW memory uses the sensitivity struct: both are read back as 41 records of three floats
    /// per line.
    /// </summary>
    internal static cw_sens_sf_result[,] gGwCwInfTesting = new cw_sens_sf_result[3, 7], gGwCwInfTested = new cw_sens_sf_result[3, 7];
    internal static adj_sf_result[,] gGwAdjTesting = new adj_sf_result[3, 7], gGwAdjTested = new adj_sf_result[3, 7];
}
