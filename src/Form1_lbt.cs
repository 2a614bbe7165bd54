/*
 * Runs the LBT performance test, routing its report, button and timer-display updates through
 * Invoke. For each checked mode the wanted and unwanted path losses are sent to the tester;
 * channel or burst mode then sets each channel's interferer power, starts the link, counts the
 * DUT's uplinks per channel by polling link messages, and stops the link. Each mode returns an
 * empty string to pass or a failure reason, which becomes the verdict row and title colour, and
 * its report text is saved as an RTF file beside the DUT data. Clearing gAtest_flag ends the
 * remaining modes and the polling loops.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // LBT test: the RWC2020A interferes on the DUT's 8 uplink channels while the link runs; the DUT must not send
        // where the interferer is above the reference power (its LBT threshold)
        private void do_perf_lbt_test_auto_win(int to)
        {
            CheckBox[] ck = { CK_LBT_TEST_1, CK_LBT_TEST_2 };
            Label[] title = { LB_LBT_CH_MODE_TITLE, LB_LBT_BURST_MODE_TITLE };
            string[] fname = { "_EDT_LBT_CHANN_MODE_TEST_RESULT.rtf", "_EDT_LBT_BURST_MODE_TEST_RESULT.rtf" };

            Invoke(new MethodInvoker(() => { set_test_begin_time("PERF_LBT"); BT_RUN_LBT.Enabled = true; }));    // STOP
            for (int idx = 0; idx < 2; idx++)
            {
                // Unchecked modes are skipped, and once gAtest_flag is 0 the remaining ones are
                // skipped too.
                if (!ck[idx].Checked || Module1.gAtest_flag == 0)
                {
                    continue;
                }
                Invoke(new MethodInvoker(() =>
                {
                    richTextBox1.Clear();
                    RTB_TMP.Clear();
                    begin_timer_Curr_item_test_time();
                    display_basic_dut_data_sn_date(gUSED_EQUIP_SN, Module1.get_utc_offset_time());
                    display_lbt_test_header(idx);
                }));
                // gLbtTestIdx is 1 for channel mode and 2 for burst mode while the LBT timer runs.
                Module1.gLbtTestIdx = idx + 1;
                enable_lbt_timer();
                query_remote_cmd("CONF:RF:PATH_LOSS " + NUM_LBT_WANTED_SIG_PATHLOSS.Value, (ushort)to);
                query_remote_cmd("CONF:RWC2020:PATH_LOSS " + NUM_LBT_UNWANTED_SIG_PATHLOSS.Value, (ushort)to);
                // An empty reason means no uplink broke the mode's rule.
                string reason = (idx == 0) ? run_lbt_channel_mode(to) : run_lbt_burst_mode(to);
                disable_lbt_timer();
                stop_timer_Curr_item_test_time();
                Invoke(new MethodInvoker(() =>
                {
                    write_certi_test_verdic_table((reason.Length == 0) ? "PASS" : "FAIL", (reason.Length == 0) ? "NONE" : reason);
                    Module1.set_result_text_color((reason.Length == 0) ? 1 : -1, title[idx]);
                    // Each mode's report goes to its own file, e.g. the DUT name followed by
                    // _EDT_LBT_CHANN_MODE_TEST_RESULT.rtf for channel mode.
                    RTB_TMP.SaveFile(PrjData.DutPath + "\\" + PrjData.DutName + fname[idx], RichTextBoxStreamType.RichText);
                }));
            }
            stop_timer_total_test_time();
            // The total elapsed time is copied only after the total timer has stopped.
            Module1.gPerfLbtElapsedTime = Module1.gTotalElpsTime;
            Invoke(new MethodInvoker(() => set_test_finish_time("PERF_LBT")));
        }

        // each channel at the reference power + its relative power (or OFF) for the test duration
        private string run_lbt_channel_mode(int to)
        {
            ComboBox[] cb = { CB_LBT_TEST_1_CH00, CB_LBT_TEST_1_CH01, CB_LBT_TEST_1_CH02, CB_LBT_TEST_1_CH03,
                              CB_LBT_TEST_1_CH04, CB_LBT_TEST_1_CH05, CB_LBT_TEST_1_CH06, CB_LBT_TEST_1_CH07 };
            int[] cnt = new int[8];
            string busy = "";

            for (int ch = 0; ch < 8; ch++)
            {
                // A channel's power is the reference plus its relative dB text, e.g. a reference
                // of -80 and +10 gives -70; OFF is sent as it is.
                lbt_set_ch_pow(ch, cb[ch].Text.Equals("OFF") ? "OFF" : (NUM_LBT_TEST_1_POW.Value + decimal.Parse(cb[ch].Text)).ToString(), to);
            }
            lbt_link_run(to);
            // The duration control is in minutes, so 2 becomes 120 seconds of counting.
            lbt_count_uplinks(cnt, (double)NUM_LBT_TEST_1_DUR.Value * 60, to);
            lbt_link_stop(to);
            SetText(1015, "\t\t\t" + "UPLINKS          :  " + string.Join("\t", cnt) + "\n");
            for (int ch = 0; ch < 8; ch++)
            {
                // Only channels with a + relative power, above the reference, must stay silent;
                // e.g. CH03 at +5 with 2 uplinks adds " CH03" to the reason.
                if (cb[ch].Text.StartsWith("+") && cnt[ch] > 0)
                {
                    busy += " CH0" + ch;
                }
            }
            return (busy.Length == 0) ? "" : "Uplinks on busy channels:" + busy;
        }

        // all channels at the normal then the burst power, NUM_LBT_TEST_2_DUR times
        private string run_lbt_burst_mode(int to)
        {
            decimal[] pow = { NUM_LBT_NORMAL_POW.Value, NUM_LBT_BURST_POW.Value };
            decimal[] sec = { NUM_LBT_NORMAL_TIME.Value, NUM_LBT_BURST_TIME.Value };
            int[][] cnt = { new int[8], new int[8] };
            int bad = 0;

            // Each cycle runs the normal phase then the burst phase; a cleared gAtest_flag ends
            // the cycles early.
            for (int i = 0; i < NUM_LBT_TEST_2_DUR.Value && Module1.gAtest_flag != 0; i++)
            {
                for (int p = 0; p < 2; p++)
                {
                    for (int ch = 0; ch < 8; ch++)
                    {
                        lbt_set_ch_pow(ch, pow[p].ToString(), to);
                    }
                    // The link is started once, at the first phase of the first cycle, and keeps
                    // running across the phase changes.
                    if (i + p == 0)
                    {
                        lbt_link_run(to);
                    }
                    lbt_count_uplinks(cnt[1 - p], 0, to);    // sent before the switch
                    lbt_count_uplinks(cnt[p], (double)sec[p], to);
                }
            }
            lbt_link_stop(to);
            SetText(1015, "\t\t\t" + "UPLINKS          :  NORMAL " + cnt[0].Sum() + "\tBURST " + cnt[1].Sum() + "\n");
            for (int p = 0; p < 2; p++)
            {
                // Uplinks count against the DUT only in a phase whose power is above the reference
                // power, e.g. reference -80, burst -70 and 3 burst uplinks give a reason ending in
                // 3.
                if (pow[p] > NUM_LBT_TEST_1_POW.Value)
                {
                    bad += cnt[p].Sum();
                }
            }
            return (bad == 0) ? "" : "Uplinks above the reference power: " + bad;
        }

        private void lbt_set_ch_pow(int ch, string pow, int to)
        {
            query_remote_cmd("CONF:RWC2020:CH_POW " + ch + " " + pow, (ushort)to);
        }

        private void lbt_link_run(int to)
        {
            Invoke(new MethodInvoker(enable_rwc2020a));
            query_remote_cmd("EXEC:LINK:MSG_RESET", (ushort)to);
            query_remote_cmd("EXEC:LINK:RUN", (ushort)to);
        }

        private void lbt_link_stop(int to)
        {
            query_remote_cmd("EXEC:LINK:STOP", (ushort)to);
            Invoke(new MethodInvoker(disable_rwc2020a));
        }

        // reads the link messages for sec seconds (0: those waiting), counting the DUT's uplinks per channel
        private void lbt_count_uplinks(int[] cnt, double sec, int to)
        {
            string msg;

            // With sec 0 the end time has already passed, so one pass drains the waiting messages
            // and stops; otherwise polling repeats every 100 ms until the end time or a stop.
            for (DateTime end = DateTime.Now.AddSeconds(sec); ; Module1.Sleep(100))
            {
                // Replies of 2 characters or fewer are taken as no message, which ends the inner
                // drain.
                while ((msg = query_remote_cmd("READ:LINK:MSG?", (ushort)to)).Length > 2)
                {
                    string[] f = msg.Split('\t');
                    // Fields are tab-separated: field 1 equal to UL marks an uplink and field 2 is
                    // its channel index, which must be 0 to 7 to index cnt.
                    if (f.Length > 2 && f[1].Equals("UL"))
                    {
                        cnt[int.Parse(f[2])]++;
                    }
                    if (CK_LBT_GET_LINK_MSG.Checked)
                    {
                        Invoke(new MethodInvoker(() => show_link_msg_while_test(msg)));
                    }
                }
                if (DateTime.Now >= end || Module1.gAtest_flag == 0)
                {
                    break;
                }
            }
        }
    }
}
