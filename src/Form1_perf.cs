/*
 * Runs the performance tab's sensitivity (PER sweep) and TX power tests on the tester through
 * remote commands, and keeps their parameters and results in two 32-item arrays. The RUN click
 * checks the preconditions, sets gAtest_flag and starts a worker thread. do_perf_auto_win then
 * walks the checked items and hands each to run_perf_sens_item or run_perf_pow_item. Both
 * configure and poll the tester through run_perf_tester until it finishes or STOP drops
 * gAtest_flag to 0. gPerfTesting holds the parameters as edited and is copied item by item into
 * gPerfTested, which the result text and both paint handlers read. Save, set and reset helpers
 * move values between gPerfTesting and the tab's numeric controls, which are found by field name
 * through reflection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // RUN / STOP of the PER / TX power tab: the checked items run on Start_Lora_PerfAuto_Thread; STOP ends the running item
        private void BT_RUN_PERF_TEST_Click(object sender, EventArgs e)
        {
            // A click while a run is active only clears gAtest_flag; the worker's wait loops test
            // it and end the current item.
            if (BT_RUN_PERF_TEST.Text.Contains("STOP"))
            {
                // The button is disabled so it cannot be clicked again while the worker is still
                // winding down.
                BT_RUN_PERF_TEST.Enabled = false;
                BT_RUN_PERF_TEST.Text = "Waiting...";
                Module1.gAtest_flag = 0;
                return;
            }
            // A result of 0 means the band is licensed; 1 reports the 400 MHz option and any other
            // nonzero value the 900 MHz one.
            int band = ck_band_lic();
            // The checks run in this order and only the first failing one is shown; null means
            // every check passed.
            string err = PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") ? "You have to create or open a Project"
                : PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0 ? "You have to create a DUT name"
                : Module1.gRWC5020_IsConnected == 0 ? "Connect RWC5020x First"
                : band != 0 ? "No BAND Option license(" + (band == 1 ? "400 MHz)" : "900 MHz)")
                : Module1.gPerfSelectedImemCnt == 0 ? "No test item is selected" : null;
            if (err != null)
            {
                MessageBox.Show(err);
                return;
            }

            // The previous parameters are saved and the buttons disabled before the flag is set
            // and the thread starts.
            save_prv_perf_params();
            gui_disable_buttons_4_run_perf();
            BT_RUN_PERF_TEST.Text = "STOP";
            system_change_bt_img_to(BT_RUN_PERF_TEST, 106);
            Module1.gRunStat = _run_mode_t.RUN_PERF_TEST;
            // This must be 1 before the thread starts, because every wait loop on the worker ends
            // as soon as it reads 0.
            Module1.gAtest_flag = 1;
            set_test_begin_time("PERF_PER");
            begin_timer_total_test_time();

            // The items run on this thread, so anything they change on the form from there has to
            // go through Invoke.
            thr_auto_perf = new Thread(Start_Lora_PerfAuto_Thread);
            thr_auto_perf.Start();
        }

        // the checked RX1 (PING, RXC) / RX2 DR sweeps and TX power indexes, in item order, until STOP
        private unsafe void do_perf_auto_win(int to)
        {
            // Both arrays are indexed by item index 0..31, in the order perf_ck and perf_lb
            // concatenate them.
            CheckBox[] ck = perf_ck();
            Label[] lb = perf_lb();
            // The slot is sent as DOWNLINK_SLOT for items below IDX_STT_OF_RX2, and RX2 items
            // always send "RX2". For example, a "Class C" label gives RXC, and a label with
            // neither B nor C gives RX1.
            string slot = LB_CFG_CLASS.Text.Contains("Class B") ? "PING" : LB_CFG_CLASS.Text.Contains("Class C") ? "RXC" : "RX1";

            // The counter restarts at 0 on each run and counts only the checked, visible items
            // that actually start.
            Module1.gPerfTestingImemCnt = 0;
            // Starts the link and then polls its activation status every 200 ms until "YES". If
            // STOP comes first, the item loop below does not run either.
            query_remote_cmd(new string(Module1.lora_exec_link_run), (ushort)to);
            while (Module1.gAtest_flag != 0 && !query_remote_cmd("READ:LINK:ACTIVATION_STATUS?", (ushort)to).Equals("YES"))
            {
                Module1.Sleep(200);
            }

            for (int i = 0; i < Module1.IDX_END_OF_POW && Module1.gAtest_flag != 0; i++)
            {
                // Hidden items are skipped even if they are checked.
                if (!ck[i].Checked || !ck[i].Visible)
                {
                    continue;
                }
                Module1.gPerfTestingImemCnt++;
                count_Perf_test_items();
                Module1.gPerfPerTestItemIdx = i;
                // Maps the item to a report group, capped at 2: items 0-7 give 0, 8-15 give 1 and
                // 16-31 give 2. For example, i = 20 gives 20/8 = 2.
                Module1.gPerfTestReportSel = Math.Min(i / 8, 2);
                perf_sel_perf_params_window(Module1.gPerfTestReportSel);
                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                perf_renew_test_params(i);
                add_testing_text(lb[i]);
                lb[i].ForeColor = Color.Green;

                // The time is stored in whole seconds by integer division, so 2500 ms is stored as
                // 2.
                int t0 = Environment.TickCount;
                // The item's parameters are copied into the tested slot before the run, so the
                // results the item writes sit beside the parameters it used.
                Module1.gPerfTested[i] = Module1.gPerfTesting[i];
                bool done = i < Module1.IDX_STT_OF_POW ? run_perf_sens_item(i, i < Module1.IDX_STT_OF_RX2 ? slot : "RX2", to) : run_perf_pow_item(i, to);
                // A refused start or a STOP marks the item untested, but any results already
                // written stay in the slot.
                Module1.gPerfTested[i].tested = done ? 1 : 0;
                Module1.gPerfTested[i].time = (Environment.TickCount - t0) / 1000;
                remove_testing_text(lb[i]);
                perf_renew_per_tested_graph_and_text();
            }
            calc_perf_tested_time();
            set_test_finish_time("PERF_PER");
        }

        // PER of each level as the sweep goes, then the sensitivity at the target PER against the criteria
        private bool run_perf_sens_item(int i, string slot, int to)
        {
            perf_item p = Module1.gPerfTesting[i];
            // TARGET_DR takes the digits after the first "DR" in the item label, so "DR3_SF9BW125"
            // sends 3. Levels and steps are formatted with one decimal place.
            string[] conf = { "DOWNLINK_SLOT " + slot, "SCENARIO " + CB_ERR_CHK_METHOD.Text, "TARGET_DR " + Regex.Match(perf_lb()[i].Text, @"DR(\d+)").Groups[1].Value,
                "START_POW " + p.start.ToString("F1"), "STEP_POW " + p.step.ToString("F1"), "NUM_POW " + p.num_pow, "PACKET_NUM " + p.num_pkt, "TARGET_PER " + p.per };
            bool done = run_perf_tester("SENSITIVITY", conf, to, () =>
            {
                // The end state is read before PER, so the poll that sees the end still fetches
                // the final PER list.
                bool end = !query_remote_cmd("READ:SENSITIVITY:STATUS?", (ushort)to).Equals("RUNNING");
                string per = query_remote_cmd("READ:SENSITIVITY:PER?", (ushort)to);
                // Every number in the answer is divided by 100; for example "12.5, 3" becomes
                // 0.125 and 0.03. Each poll replaces the whole array, which PN_DRAW_PER paints.
                Module1.gPerfTested[i].lvl_per = Regex.Matches(per, @"\d+\.?\d*").Cast<Match>().Select(m => double.Parse(m.Value) / 100).ToArray();
                string prog = query_remote_cmd("READ:SENSITIVITY:PROGRESS?", (ushort)to);
                // This callback runs on the worker, so the label and the panel are updated through
                // Invoke.
                Invoke((MethodInvoker)(() => { LB_PER_STAT.Text = prog + " %"; PN_DRAW_PER.Invalidate(); }));
                return end;
            });
            // Read even after a STOP; an answer that is not a number stores NaN.
            Module1.gPerfTested[i].sens = perf_read("READ:SENSITIVITY:LEVEL?", to);
            // Passes when the sensitivity is at or below the criterion: -110 against -105 passes.
            // NaN compares false, so it fails.
            Module1.gPerfTested[i].pass = Module1.gPerfTested[i].sens <= p.cri ? 1 : 0;
            return done;
        }

        // PKT_NUM uplinks at the TX power index (CERTI_CW: CW at the target power), average within the criteria
        private bool run_perf_pow_item(int i, int to)
        {
            perf_item p = Module1.gPerfTesting[i];
            // MODE is the offset within the power block, so item IDX_STT_OF_POW+2 sends MODE 2.
            // The channel mask is sent as two hex digits, and only CW_POW uses the item's target.
            string[] conf = { "SCENARIO " + CB_PERF_TXPOW_MODE.Text, "PKT_NUM " + NUM_PERF_TXPOW_PKT.Value, "UL_DR " + CB_PERF_TXPOW_DR.SelectedIndex,
                "TARGET_CH_MASK 0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X2"), "CW_FREQ " + NUM_PERF_CW_FREQ.Value, "CW_POW " + p.target.ToString("F1"),
                "CW_TIMEOUT " + NUM_PERF_CW_TOUT.Value, "MODE " + (i - Module1.IDX_STT_OF_POW) };
            // The tester's power data is cleared before the run, so the packet count polled below
            // starts from zero.
            query_remote_cmd("EXEC:POWER:CLEAR_DATA", (ushort)to);
            bool done = run_perf_tester("POWER", conf, to, () =>
            {
                int n;
                // An answer that does not parse leaves n at 0, so polling simply continues.
                int.TryParse(query_remote_cmd("READ:POWER:ALL:NUM?", (ushort)to), out n);
                Invoke((MethodInvoker)(() => LB_PER_STAT.Text = n + " / " + NUM_PERF_TXPOW_PKT.Value));
                // The item is done once the received count reaches the packet number set on the
                // tab.
                return n >= NUM_PERF_TXPOW_PKT.Value;
            });
            Module1.gPerfTested[i].pow_avg = perf_read("READ:POWER:ALL:AVG?", to);
            Module1.gPerfTested[i].pow_min = perf_read("READ:POWER:ALL:MIN?", to);
            Module1.gPerfTested[i].pow_max = perf_read("READ:POWER:ALL:MAX?", to);
            // Passes when the average lies within cri_min..cri_max, both ends included; a NaN
            // average fails.
            Module1.gPerfTested[i].pass = p.cri_min <= Module1.gPerfTested[i].pow_avg && Module1.gPerfTested[i].pow_avg <= p.cri_max ? 1 : 0;
            return done;
        }

        // one item on the tester: CONF:<fam> settings, EXEC:<fam>:RUN, polled until done; false when refused or stopped
        private bool run_perf_tester(string fam, string[] conf, int to, Func<bool> done)
        {
            // Every setting is sent before the run starts, and their answers are not checked.
            foreach (string c in conf)
            {
                query_remote_cmd("CONF:" + fam + ":" + c, (ushort)to);
            }
            // Only an exact "ACK" starts polling; any other answer returns false at once.
            if (!query_remote_cmd("EXEC:" + fam + ":RUN", (ushort)to).Equals("ACK"))
            {
                return false;
            }
            // The done callback is called right away and then every 200 ms for as long as the flag
            // stays nonzero.
            while (Module1.gAtest_flag != 0 && !done())
            {
                Module1.Sleep(200);
            }
            // The tester is told to stop only when it was STOP, not completion, that ended the
            // loop.
            if (Module1.gAtest_flag == 0)
            {
                query_remote_cmd("EXEC:" + fam + ":STOP", (ushort)to);
            }
            // True only when the done callback ended the loop.
            return Module1.gAtest_flag != 0;
        }

        // a number the tester answers, NaN for NA or no answer
        private double perf_read(string cmd, int to)
        {
            double v;
            // Any answer that double.TryParse rejects, such as NA or an empty reply, gives NaN.
            return double.TryParse(query_remote_cmd(cmd, (ushort)to), out v) ? v : double.NaN;
        }

        // controls <prefix>0..n-1<suffix> of the perf tab, read from the window's fields: worker threads call this, and a
        // walk of the control collections (Controls.Find) fails there while the UI thread changes them
        private T[] perf_ctrls<T>(string prefix, int n, string suffix = "") where T : Control
        {
            // The field name is prefix + index + suffix; for example "LB_PERF_RX1_DR" with i = 3
            // gives LB_PERF_RX1_DR3. A name with no matching field makes GetField return null, and
            // GetValue then throws.
            return Enumerable.Range(0, n).Select(i => (T)typeof(Form1).GetField(prefix + i + suffix, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).ToArray();
        }

        // item labels / check boxes by perf item index (0-7 RX1, 8-15 RX2, 16-31 TX power)
        private Label[] perf_lb()
        {
            // The TX power labels carry a "_TITLE" suffix, for example LB_PER_TX_POW_IDX_5_TITLE.
            return perf_ctrls<Label>("LB_PERF_RX1_DR", 8).Concat(perf_ctrls<Label>("LB_PERF_RX2_DR", 8)).Concat(perf_ctrls<Label>("LB_PER_TX_POW_IDX_", 16, "_TITLE")).ToArray();
        }

        /// <summary>
        /// Built in the same order as perf_lb, so a check box and its label share one index.
        /// </summary>
        private CheckBox[] perf_ck()
        {
            return perf_ctrls<CheckBox>("CK_PERF_RX1_DR", 8).Concat(perf_ctrls<CheckBox>("CK_PERF_RX2_DR", 8)).Concat(perf_ctrls<CheckBox>("CK_PERF_TXP_IDX_", 16)).ToArray();
        }

        // tested items in blue, the others black; graphs redrawn; the shown item's result when asked for
        private void perf_renew_per_tested_graph_and_text()
        {
            // The graphs are redrawn even when no DUT is open; only the label colors and result
            // text wait for one.
            invalidate_perf_graphs();
            if (PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            Label[] lb = perf_lb();
            for (int i = 0; i < lb.Length; i++)
            {
                // A label still showing " - Testing" keeps the green color the item loop gave it.
                if (!lb[i].Text.Contains(" - Testing"))
                {
                    lb[i].ForeColor = Module1.gPerfTested[i].tested != 0 ? Color.Blue : Color.Black;
                }
            }
            // The single-item result is written only when no run is active.
            if (CK_RESULT_ON_ITEM_WIN.Checked && Module1.gAtest_flag == 0)
            {
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        private void copy_perf_edt_ping_params_testing_2_tested()
        {
            copy_perf_edt_rx1_params_testing_2_tested();
        }

        private void copy_perf_edt_pow_params_testing_2_tested()
        {
            // Copies the 16 TX power items, starting at IDX_STT_OF_POW.
            Array.Copy(Module1.gPerfTesting, Module1.IDX_STT_OF_POW, Module1.gPerfTested, Module1.IDX_STT_OF_POW, 16);
        }

        private void copy_perf_edt_rx1_params_testing_2_tested()
        {
            // PING, RXC and the gateway copies all reuse these first eight rows.
            Array.Copy(Module1.gPerfTesting, 0, Module1.gPerfTested, 0, 8);
        }

        private void copy_perf_edt_rx2_params_testing_2_tested()
        {
            // Copies the eight RX2 rows.
            Array.Copy(Module1.gPerfTesting, Module1.IDX_STT_OF_RX2, Module1.gPerfTested, Module1.IDX_STT_OF_RX2, 8);
        }

        private void copy_perf_edt_rxc_params_testing_2_tested()
        {
            copy_perf_edt_rx1_params_testing_2_tested();
        }

        private void copy_perf_gwt_per_params_testing_2_tested()
        {
            copy_perf_edt_rx1_params_testing_2_tested();
        }

        // PING, RXC and the gateway UL DRs use the RX1 rows of the memories
        private void save_edt_per_ping_value_to_testing_mem()
        {
            save_per_value_to_testing_mem(0);
        }

        private void save_edt_per_rx1_value_to_testing_mem()
        {
            save_per_value_to_testing_mem(0);
        }

        private void save_edt_per_rx2_value_to_testing_mem()
        {
            save_per_value_to_testing_mem(Module1.IDX_STT_OF_RX2);
        }

        private void save_edt_per_rxc_value_to_testing_mem()
        {
            save_per_value_to_testing_mem(0);
        }

        private void save_gwt_per_value_to_testing_mem()
        {
            save_per_value_to_testing_mem(0);
        }

        // the DR rows (start, criteria) and the common sweep parameters into items first..first+7
        private void save_per_value_to_testing_mem(int first)
        {
            // Each DR row takes its own start and criterion. Step, target PER, level count and
            // packet count come from the common controls and are the same in all eight rows.
            NumericUpDown[] start = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_START_DR", 8), cri = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRITERIA_DR", 8);
            for (int i = 0; i < 8; i++)
            {
                // The row is replaced whole, so its power fields and results become zero, or null
                // for lvl_per.
                Module1.gPerfTesting[first + i] = new perf_item
                {
                    start = (double)start[i].Value, cri = (double)cri[i].Value, step = (double)NUM_PERF_SENS_POW_STEP.Value, per = (double)NUM_PERF_SENS_TARGET_PER.Value,
                    num_pow = (int)NUM_PERF_SENS_STEP_NUMBER.Value, num_pkt = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value
                };
            }
        }

        private void save_edt_txpow_value_to_testing_mem()
        {
            NumericUpDown[] tgt = perf_ctrls<NumericUpDown>("NUM_PERF_POW_TARGET_", 16), min = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MIN_", 16),
                max = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MAX_", 16);
            for (int i = 0; i < 16; i++)
            {
                // The row is replaced whole, so the sensitivity fields of the power rows become
                // zero.
                Module1.gPerfTesting[Module1.IDX_STT_OF_POW + i] = new perf_item { target = (double)tgt[i].Value, cri_min = (double)min[i].Value, cri_max = (double)max[i].Value };
            }
        }

        private void set_edt_per_ping_value_from_testing_mem()
        {
            set_per_value_from_testing_mem(0);
        }

        private void set_edt_per_rx1_value_from_testing_mem()
        {
            set_per_value_from_testing_mem(0);
        }

        private void set_edt_per_rx2_value_from_testing_mem()
        {
            set_per_value_from_testing_mem(Module1.IDX_STT_OF_RX2);
        }

        private void set_edt_per_rxc_value_from_testing_mem()
        {
            set_per_value_from_testing_mem(0);
        }

        private void set_gwt_per_value_from_testing_mem()
        {
            set_per_value_from_testing_mem(0);
        }

        // items first..first+7 into the DR rows and the common sweep parameters, without saving back
        private void set_per_value_from_testing_mem(int first)
        {
            NumericUpDown[] start = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_START_DR", 8), cri = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRITERIA_DR", 8);
            // The common sweep controls take their values from the first row only.
            perf_item p = Module1.gPerfTesting[first];
            int prv = Module1.gOpeningDutDataflag;
            // gOpeningDutDataflag is set to 1 while the controls change, and its previous value is
            // put back once they are all set.
            Module1.gOpeningDutDataflag = 1;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
            // control's Minimum..Maximum.
            NUM_PERF_SENS_POW_STEP.Value = (decimal)p.step;
            NUM_PERF_SENS_STEP_NUMBER.Value = p.num_pow;
            NUM_PERF_SENS_TARGET_PER.Value = (decimal)p.per;
            NUM_PERF_SENS_POW_REPEAT_NUMBER.Value = p.num_pkt;
            for (int i = 0; i < 8; i++)
            {
                start[i].Value = (decimal)Module1.gPerfTesting[first + i].start;
                cri[i].Value = (decimal)Module1.gPerfTesting[first + i].cri;
            }
            Module1.gOpeningDutDataflag = prv;
            // The stop values and range checks run only after every control holds its new value.
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
        }

        private void set_edt_pow_value_from_testing_mem()
        {
            NumericUpDown[] tgt = perf_ctrls<NumericUpDown>("NUM_PERF_POW_TARGET_", 16), min = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MIN_", 16),
                max = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MAX_", 16);
            // The same save-and-restore of gOpeningDutDataflag as in
            // set_per_value_from_testing_mem surrounds the writes into the 16 rows of controls.
            int prv = Module1.gOpeningDutDataflag;
            Module1.gOpeningDutDataflag = 1;
            for (int i = 0; i < 16; i++)
            {
                perf_item p = Module1.gPerfTesting[Module1.IDX_STT_OF_POW + i];
                tgt[i].Value = (decimal)p.target;
                min[i].Value = (decimal)p.cri_min;
                max[i].Value = (decimal)p.cri_max;
            }
            Module1.gOpeningDutDataflag = prv;
            check_pow_target_range_valid_ato_mode();
        }

        private void reset_perf_edt_ping_params()
        {
            reset_perf_edt_rx1_params();
        }

        // TX power index n: the region's top power - 2n dB, criteria +-2 dB
        private void reset_perf_edt_pow_params()
        {
            // For example, a region offset of -16 gives top = 14, so index 3 targets 8 dBm with
            // criteria 6..10 dBm.
            double top = 30.0 + get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);
            for (int i = 0; i < 16; i++)
            {
                Module1.gPerfTesting[Module1.IDX_STT_OF_POW + i] = new perf_item { target = top - 2 * i, cri_min = top - 2 * i - 2, cri_max = top - 2 * i + 2 };
            }
            // Pushes the new rows into the target and criteria controls.
            set_edt_pow_value_from_testing_mem();
        }

        private void reset_perf_edt_rx1_params()
        {
            // PING and RXC reset through this method too, so they get the RX1 defaults.
            reset_per_params(0, Module1.LORA_PERF_RX1_LAST_POW_STEP, Module1.LORA_PERF_RX1_LAST_NUM_POW, Module1.LORA_PERF_RX1_LAST_TARGET_PER, Module1.LORA_PERF_RX1_LAST_NUM_PACKET);
        }

        private void reset_perf_edt_rx2_params()
        {
            reset_per_params(Module1.IDX_STT_OF_RX2, Module1.LORA_PERF_RX2_LAST_POW_STEP, Module1.LORA_PERF_RX2_LAST_NUM_POW, Module1.LORA_PERF_RX2_LAST_TARGET_PER, Module1.LORA_PERF_RX2_LAST_NUM_PACKET);
        }

        private void reset_perf_edt_rxc_params()
        {
            reset_perf_edt_rx1_params();
        }

        private void reset_perf_gwt_per_params()
        {
            // The gateway resets the same rows 0-7 as RX1, but with its own default constants.
            reset_per_params(0, Module1.LORA_PERF_GW_LAST_POW_STEP, Module1.LORA_PERF_GW_LAST_NUM_POW, Module1.LORA_PERF_GW_LAST_TARGET_PER, Module1.LORA_PERF_GW_LAST_NUM_PACKET);
        }

        // every DR from -100 dBm with criteria -105 dBm
        private void reset_per_params(int first, double step, int num_pow, double per, int num_pkt)
        {
            for (int i = 0; i < 8; i++)
            {
                // Each row is replaced whole, so any power fields and results in these rows are
                // cleared.
                Module1.gPerfTesting[first + i] = new perf_item { start = -100, cri = -105, step = step, num_pow = num_pow, per = per, num_pkt = num_pkt };
            }
            set_per_value_from_testing_mem(first);
        }

        private void perf_renew_test_params(int item_idx)
        {
            // The gateway power item is tested first, so it takes precedence over the general
            // power branch.
            if (item_idx == Module1.IDX_GWT_POW && LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                set_gwt_pow_value_from_testing_mem();
            }
            else if (item_idx >= Module1.IDX_STT_OF_POW)
            {
                set_edt_pow_value_from_testing_mem();
            }
            else if (item_idx >= Module1.IDX_STT_OF_RX2)
            {
                renew_edt_rx2_start_step_cri_from_mem();
            }
            else
            {
                renew_edt_rx1_start_step_cri_from_mem();
            }
        }

        private void perf_show_per_tested_single_result_to_rtb(int item_idx)
        {
            perf_item p = Module1.gPerfTested[item_idx];
            richTextBox1.Clear();
            // An untested item shows only its notice.
            if (p.tested == 0)
            {
                show_per_not_tested_item_notice(item_idx, richTextBox1);
                return;
            }
            write_perf_test_cond_title(item_idx);
            // The item test in the loop condition means power items print no level lines. Level k
            // is start - k*step; for example start -100 and step 1 give -102.0 dBm for k = 2.
            for (int k = 0; item_idx < Module1.IDX_STT_OF_POW && k < p.lvl_per.Length; k++)
            {
                richTextBox1.AppendText("\t" + (p.start - k * p.step).ToString("F1") + " dBm\tPER " + (p.lvl_per[k] * 100).ToString("F1") + " %\n");
            }
            // A NaN sensitivity is printed as NA.
            richTextBox1.AppendText(item_idx < Module1.IDX_STT_OF_POW
                ? "\n\tSENSITIVITY\t" + (double.IsNaN(p.sens) ? "NA" : p.sens.ToString("F1") + " dBm")
                : "\tTX POWER\tAVG " + p.pow_avg.ToString("F2") + " dBm, MIN " + p.pow_min.ToString("F2") + " dBm, MAX " + p.pow_max.ToString("F2") + " dBm");
            richTextBox1.AppendText("\t: " + (p.pass != 0 ? "PASS" : "FAIL") + "\n");
        }

        private int calc_perf_per_rx1_tested_time()
        {
            // Sums the seconds stored for the items before IDX_END_OF_RX1.
            return Module1.gPerfTested.Take(Module1.IDX_END_OF_RX1).Sum(p => p.time);
        }

        private int calc_perf_per_rx2_tested_time()
        {
            // Sums the eight RX2 items starting at IDX_STT_OF_RX2.
            return Module1.gPerfTested.Skip(Module1.IDX_STT_OF_RX2).Take(8).Sum(p => p.time);
        }

        private int calc_perf_per_pow_tested_time()
        {
            // Sums every item from IDX_STT_OF_POW to the end of the array.
            return Module1.gPerfTested.Skip(Module1.IDX_STT_OF_POW).Sum(p => p.time);
        }

        // the DR switches of the PER graph
        private void set_ck_per_graph()
        {
            // The seven switches CK_GRH_DR0..6 map one to one onto gPerGraphDr.
            CheckBox[] dr = perf_ctrls<CheckBox>("CK_GRH_DR", 7);
            for (int i = 0; i < 7; i++)
            {
                Module1.gPerGraphDr[i] = dr[i].Checked;
            }
        }

        // item title and the conditions it was tested with
        private void write_perf_test_cond_title(int item_idx)
        {
            // The title label is picked by item_idx / 8, so power items 16-23 and 24-31 both use
            // the TX power title.
            Label[] grp = { LB_PERF_SENS_AND_POW_TEST, LB_PERF_SENS_RX2, LB_PERF_T_POW_TEST_TITLE, LB_PERF_T_POW_TEST_TITLE };
            perf_item p = Module1.gPerfTested[item_idx];
            // The " - Testing" marker is dropped from the item label before it goes into the
            // title.
            Module1.make_title_box(RTB_TMP, grp[item_idx / 8].Text + " : " + perf_lb()[item_idx].Text.Replace(" - Testing", ""));
            copy_rtf_to_rtf(RTB_TMP, richTextBox1);
            richTextBox1.AppendText(item_idx < Module1.IDX_STT_OF_POW
                ? "\tSTART " + p.start.ToString("F1") + " dBm, STEP " + p.step.ToString("F1") + " dB x " + p.num_pow + ", " + p.num_pkt + " PACKETS, TARGET PER "
                  + p.per + " %, CRITERIA " + p.cri.ToString("F1") + " dBm\n\n"
                : "\t" + CB_PERF_TXPOW_MODE.Text + ", CRITERIA " + p.cri_min.ToString("F1") + " ~ " + p.cri_max.ToString("F1") + " dBm\n\n");
        }

        // DR items of the region (RX2 only for end devices) and TX power indexes of the region
        private unsafe void sel_perf_test_item_display_in_perftab(int mode)
        {
            string[] dr = Module1.get_perf_dr_titles(LB_CFG_REGION.Text);
            // The titles are copied to ANSI strings on the unmanaged heap and freed right after
            // the call, so they are valid only during it.
            sbyte** title = stackalloc sbyte*[dr.Length];
            for (int i = 0; i < dr.Length; i++)
            {
                title[i] = (sbyte*)Marshal.StringToHGlobalAnsi(dr[i]);
            }
            // The title count is passed for both counts.
            set_perf_rx1_rx2_test_vis(title, dr.Length, dr.Length);
            for (int i = 0; i < dr.Length; i++)
            {
                Marshal.FreeHGlobal((IntPtr)title[i]);
            }

            set_num_perf_txpow_test_ato_region(LB_CFG_REGION.Text);
            CheckBox[] ck = perf_ck();
            Label[] lb = perf_lb();
            NumericUpDown[] min = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MIN_", 16), max = perf_ctrls<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MAX_", 16);
            for (int i = 0; i < 16; i++)
            {
                // Only the first gNum_Perf_TxPow_Test indexes are shown.
                bool vis = i < Module1.gNum_Perf_TxPow_Test;
                // The &= only unchecks indexes that are now hidden; it never checks a visible one.
                ck[Module1.IDX_STT_OF_POW + i].Checked &= vis;
                ck[Module1.IDX_STT_OF_POW + i].Visible = lb[Module1.IDX_STT_OF_POW + i].Visible = min[i].Visible = max[i].Visible = vis;
                lb[Module1.IDX_STT_OF_POW + i].Text = "TXPower " + i;
            }
            check_perf_per_rx1_ck_status();
            check_perf_per_rx2_ck_status();
            check_perf_txpow_ck_status();
        }

        // RX1 items become PING (class B) / RXC (class C) / UL (gateway); RX2 only for class A, TX power also for gateways
        private void setup_test_item_vis_ato_class_n_mode_in_perftab()
        {
            // class_a is false for any gateway, whatever the class label says.
            bool gw = LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"), class_a = !gw && LB_CFG_CLASS.Text.Contains("Class A");
            LB_PERF_SENS_AND_POW_TEST.Text = (gw ? "UL" : LB_CFG_CLASS.Text.Contains("Class B") ? "PING" : LB_CFG_CLASS.Text.Contains("Class C") ? "RXC" : "RX1") + " SENSITIVITY";
            LB_PERF_SENS_RX2.Text = "RX2 SENSITIVITY";
            PN_PERF_RX2_TEST.Visible = class_a;
            PN_PERF_TX_POW_SEL.Visible = class_a || gw;
            // RX2 items are unchecked whenever their panel is hidden.
            if (!class_a)
            {
                set_perf_per_rx2_all_unck_in_perftab();
            }
            if (!class_a && !gw)
            {
                set_perf_pow_all_unck_in_perftab();
            }
            set_perf_pow_test_text();
            // Runs last, so the region's item visibility is applied on top of the class settings
            // above.
            sel_perf_test_item_display_in_perftab(0);
        }

        private void set_txpow_checkbox_top_in_perftab()
        {
            // The panel's black BackColor serves as the toggle state. When it is not black, every
            // visible power item is checked and the panel turns black; when it is black, all power
            // items are unchecked.
            if (PN_PERF_TX_POW_CK_TOP.BackColor != Color.Black)
            {
                foreach (CheckBox ck in perf_ck().Skip(Module1.IDX_STT_OF_POW))
                {
                    // Checked is set to Visible, so hidden items end up unchecked.
                    ck.Checked = ck.Visible;
                }
                PN_PERF_TX_POW_CK_TOP.BackColor = Color.Black;
            }
            else
            {
                set_perf_pow_all_unck_in_perftab();
            }
        }

        // conducted top power of the region less 30 dBm (CB_LORA_REGION order)
        private double get_power_offset_ato_region(int region)
        {
            // There are 11 entries, so a larger index throws IndexOutOfRangeException.
            double[] ofs = { -16, -20, 0, -13, 0, -16, -16, 0, -16, -16, -16 };
            return ofs[region];
        }

        // PER vs. level of the tested RX1 (band 0) and RX2 (band 1) DR items as the gateway graph draws them
        private unsafe void PN_DRAW_PER_Paint(object sender, PaintEventArgs e)
        {
            // Band 0 holds the RX1 rows and band 1 the RX2 rows; band 2 receives no results here.
            per_sf_result[,] res = new per_sf_result[3, 7];
            bool* rx = stackalloc bool[3];
            rx[0] = CK_PER_GRAPH_RX1.Checked;
            rx[1] = CK_PER_GRAPH_RX2.Checked;
            // Maps i through i/7*8 + i%7; for example i = 9 gives item 10, which is RX2 DR2. The
            // eighth DR of each group (items 7 and 15) is never drawn.
            for (int i = 0; i < 14; i++)
            {
                perf_item p = Module1.gPerfTested[i / 7 * 8 + i % 7];
                for (int k = 0; p.lvl_per != null && k < p.lvl_per.Length; k++)
                {
                    // The column is the rounded level + 140, so -100 dBm lands at 40. Columns
                    // 0..130 keep levels from -140 to -10 dBm; anything outside is dropped.
                    int x = (int)Math.Round(p.start - k * p.step) + 140;
                    if (x >= 0 && x <= 130)
                    {
                        res[i / 7, i % 7].result[x].test_sw = 1;
                        res[i / 7, i % 7].result[x].per = (float)p.lvl_per[k];
                    }
                }
            }
            // Both arrays are pinned so their pointers stay valid for the drawing call.
            fixed (per_sf_result* r = res)
            fixed (bool* dr = Module1.gPerGraphDr)
            {
                Module1.draw_per_result(PN_DRAW_PER, e.Graphics, (per_bcn_type*)r, dr, rx, false, LB_CFG_REGION.Text);
            }
        }

        // measured TX power per index: min-max bar and average (blue in criteria, red out), criteria marks
        private void PN_DRAW_TPOW_PIDX_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Font font = new Font("consolas", 7.0f, FontStyle.Regular);
            // n is at least 1 so the slot width never divides by zero; w and h are the panel size
            // less its margins.
            int n = Math.Max(1, Module1.gNum_Perf_TxPow_Test), w = PN_DRAW_TPOW_PIDX.Width - 50, h = PN_DRAW_TPOW_PIDX.Height - 55;
            // Maps 40 dBm to y = 25 and -20 dBm to y = 25+h; for example 10 dBm lands at 25 + h/2.
            Func<double, float> y = v => 25 + (float)((40 - v) / 60 * h);
            g.DrawString("TX POWER vs. INDEX", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);
            for (int v = -20; v <= 40; v += 10)
            {
                g.DrawLine(Pens.LightGray, 30, y(v), 30 + w, y(v));
                g.DrawString(v.ToString(), font, Brushes.DarkGray, 5, y(v) - 6);
            }
            for (int i = 0; i < n; i++)
            {
                perf_item p = Module1.gPerfTested[Module1.IDX_STT_OF_POW + i];
                // Each index is centred in its w/n slot; for example n = 8, w = 400 and i = 0 give
                // x = 55.
                float x = 30 + (i + 0.5f) * w / n;
                g.DrawString(i.ToString(), font, Brushes.DarkGray, x - 4, 27 + h);
                if (p.tested != 0)
                {
                    g.DrawLine(Pens.DarkGray, x - 4, y(p.cri_max), x + 4, y(p.cri_max));
                    g.DrawLine(Pens.DarkGray, x - 4, y(p.cri_min), x + 4, y(p.cri_min));
                    g.DrawLine(Pens.SkyBlue, x, y(p.pow_min), x, y(p.pow_max));
                    // The average dot is blue when the item passed and red when it failed.
                    Module1.draw_circ_dot(g, p.pass != 0 ? Pens.Blue : Pens.Red, (int)x, (int)y(p.pow_avg), 4);
                }
            }
        }
    }
}

// perf item parameters (testing: as set; tested: of the last run) and results
internal struct perf_item
{
    internal double start, cri, step, per, target, cri_min, cri_max;   // sweep start / criteria / step (dB) / target PER (%); TX power target, criteria
    internal int num_pow, num_pkt, tested, pass, time;                // levels, packets per level; tested, passed, seconds taken
    internal double[] lvl_per;                                         // PER (0..1) of each level from start down by step
    internal double sens, pow_avg, pow_min, pow_max;                   // sensitivity at the target PER (NaN: none); TX power
}

internal partial class Module1
{
    // perf items 0-7 RX1 (PING, RXC, gateway UL) DR, 8-15 RX2 DR, 16-31 TX power index; the designer's defaults
    internal static perf_item[] gPerfTesting = new_perf_mem(), gPerfTested = new_perf_mem();
    /// <summary>
    /// One graph switch per DR, filled by set_ck_per_graph.
    /// </summary>
    internal static bool[] gPerGraphDr = new bool[7];

    static perf_item[] new_perf_mem()
    {
        // Repeating a struct gives 32 independent copies, each with lvl_per null, which the PER
        // paint checks before use.
        return Enumerable.Repeat(new perf_item { start = -100, cri = -105, step = 1, per = 0.1, num_pow = 10, num_pkt = 60, target = 14, cri_min = 12, cri_max = 16 }, 32).ToArray();
    }

    // downlink DRs of the region: US/AU DR8-13 at 500 kHz, the others DR0-5 and DR6 SF7BW250 where the region has it
    internal static string[] get_perf_dr_titles(string region)
    {
        // A region label containing "US" or "AU" anywhere counts as a 500 kHz region.
        bool wide = region.Contains("US") || region.Contains("AU");
        // For example, i = 2 gives "DR10_SF10BW500" for a 500 kHz region and "DR2_SF10BW125"
        // otherwise.
        string[] dr = Enumerable.Range(0, 6).Select(i => "DR" + (wide ? i + 8 : i) + "_SF" + (12 - i) + (wide ? "BW500" : "BW125")).ToArray();
        // The pattern matches anywhere in the region label; only a matching region gets
        // DR6_SF7BW250 as a seventh title.
        return Regex.IsMatch(region, "EU|AS|RU|KZ|IL") ? dr.Concat(new[] { "DR6_SF7BW250" }).ToArray() : dr;
    }

    internal static void listup_perf_per_scenario(ComboBox CB, string lorawan_ver)
    {
        CB.Items.Clear();
        // The PER scenarios are the same for every version; the first one is selected.
        CB.Items.AddRange(new object[] { "NORMAL_UL", "CERTI_ECHO" });
        CB.SelectedIndex = 0;
    }

    internal static void listup_perf_pow_scenario(ComboBox CB, string lorawan_ver)
    {
        CB.Items.Clear();
        // The power scenario list is the same for every version; the first one is selected.
        CB.Items.AddRange(new object[] { "NORMAL_UL", "CERTI_UL", "CERTI_CW", "CERTI_DL_CNT" });
        CB.SelectedIndex = 0;
    }
}
