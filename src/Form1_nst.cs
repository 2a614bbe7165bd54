/*
 * Handles the network-server-test (NST) and FUOTA screens of a WinForms tool that drives an
 * RWC5020x instrument through text commands (query_remote_cmd). Edits to the controls are stored
 * in per-region globals on Module1, or they mark the NST parameters as changed. The RUN/STOP and
 * START/STOP buttons check the project and connection state, then start a worker thread. The
 * worker polls the instrument until the shared Module1.gAtest_flag is cleared or the instrument
 * reports it is idle. The UI thread and the worker coordinate only through that flag and
 * BeginInvoke calls. Small handlers let the utility popups be dragged, and they keep paired
 * controls in step.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace LoRa
{
    public partial class Form1
    {
        /// <summary>
        /// Rebuilds the low 7 bits of the NetID from the top 7 bits of the hex DevAddr. Example:
        /// DevAddr "26011BDA" is 0x26011BDA, and &gt;&gt;25 &amp;0x7F gives 0x13; with NetID
        /// 0x000000 the low-7-bit mask keeps 0, so the NetID becomes 0x13. An empty box is ignored,
        /// because "0x" alone would not parse.
        /// </summary>
        private void TB_KEY_VALUE_DEV_ADDR_TextChanged(object sender, EventArgs e)
        {
            UInt32 net_id;
            UInt32 nid;
            decimal net_id_decimal;

            if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
            {
                return;
            }

            // Module1.gIntNetIDChnaging_Flag stays at 1 while NUM_PROT_NET_ID is rewritten, so any
            // handler that tests the same flag sees an update in progress; finally resets it even
            // when parsing fails.
            if (Module1.gIntNetIDChnaging_Flag == 0)
            {
                Module1.gIntNetIDChnaging_Flag = 1;
                try
                {
                    // The decimal-to-UInt32 cast throws OverflowException for a negative or
                    // too-large value, which the catch below absorbs.
                    net_id = (UInt32)NUM_PROT_NET_ID.Value;

                    // Convert.ToUInt32 accepts the "0x" prefix in base 16. Non-hex text raises
                    // FormatException, and more than 8 hex digits raises OverflowException; both
                    // leave the NetID unchanged.
                    nid = (((Convert.ToUInt32("0x" + TB_KEY_VALUE_DEV_ADDR.Text, 16)) >> 25) & 0x7F);
                    // 0xFFFF80 keeps bits 7..23 of a 24-bit NetID and clears the low 7 bits, so
                    // the OR below replaces them and leaves the rest untouched.
                    net_id = net_id & 0xFFFF80;
                    net_id = net_id | nid;

                    net_id_decimal = Convert.ToDecimal(net_id);
                    NUM_PROT_NET_ID.Value = net_id_decimal;
                }
                catch (FormatException) { }
                catch (OverflowException) { }
                finally
                {
                    Module1.gIntNetIDChnaging_Flag = 0;
                }
            }
        }

        /// <summary>
        /// Sends the AFCntDown update only when a project and DUT are open, the instrument is
        /// connected and the LoRaWAN version is exactly "1.1". The AFCNT panel is hidden whether or
        /// not the command was sent.
        /// </summary>
        private void BT_SEND_UPDATE_AFCNT_Click(object sender, EventArgs e)
        {
            // @".\" and "NONE" are the project and DUT name values treated here as "nothing open";
            // an empty DUT list also stops the handler.
            if (PrjData.PrjName.Equals(@".\") == true || PrjData.PrjName.Equals("NONE") == true || PrjData.DutName.Equals("NONE") == true || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if ((Module1.gRWC5020_IsConnected != 0) && (CB_LORAWAN_VER.Text.Equals("1.1") == true))
            {
                query_remote_cmd("CONF:PROTOCOL:UPDATE_AFCNT " + TB_AFCNT_VAL.Text, 3000);
            }
            PN_AFCNT.Visible = false;
        }

        /// <summary>
        /// Each of the four address-octet boxes re-applies the IP setting on every key press.
        /// KeyPress is raised before the typed character reaches the control, so system_set_ip runs
        /// with the control's value from before that key.
        /// </summary>
        private void NUM_IPA_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_4_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        /// <summary>
        /// Copies the beacon-frequency control into the Module1 slot of the region named in
        /// LB_CFG_REGION. Each Contains test is independent, so a label matching more than one
        /// substring updates every matching slot, and a label matching none stores nothing.
        /// </summary>
        void save_region_Bcon_freq()
        {

            // While gForbid_region_idx is 1, value changes on the control are not stored into any
            // region slot.
            if (Module1.gForbid_region_idx == 1)
            {
                return;
            }
            if (LB_CFG_REGION.Text.Contains("EU_8") == true)
            {
                Module1.gBconFreq_EU8 = (double)(NUM_PROT_BEACON_FREQ.Value);
            }

            if (LB_CFG_REGION.Text.Contains("EU_4") == true)
            {
                Module1.gBconFreq_EU4 = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("US") == true)
            {
                Module1.gBconFreq_US = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("AU") == true)
            {
                Module1.gBconFreq_AU = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("CN") == true)
            {
                Module1.gBconFreq_CN = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("KR") == true)
            {
                Module1.gBconFreq_KR = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("AS") == true)
            {
                Module1.gBconFreq_AS = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("IN") == true)
            {
                Module1.gBconFreq_IN = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("RU") == true)
            {
                Module1.gBconFreq_RU = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("KZ") == true)
            {
                Module1.gBconFreq_KZ = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
            if (LB_CFG_REGION.Text.Contains("IL") == true)
            {
                Module1.gBconFreq_IL = (double)(NUM_PROT_BEACON_FREQ.Value);
            }
        }

        /// <summary>
        /// Same per-region storing as save_region_Bcon_freq, but for the ping-slot frequency. It
        /// also first refreshes the Class B frequency limits through ext_min_max_class_b_freq.
        /// </summary>
        void save_region_Ping_freq()
        {
            if (Module1.gForbid_region_idx == 1)
            {
                return;
            }
            // gChaing_ping_freq stops re-entry. If ext_min_max_class_b_freq changes
            // NUM_CFG_PING_FREQ, the nested ValueChanged finds the flag at 1 and returns without
            // storing.
            if (Module1.gChaing_ping_freq == 0)
            {
                Module1.gChaing_ping_freq = 1;
                ext_min_max_class_b_freq();
                if (LB_CFG_REGION.Text.Contains("EU_8") == true)
                {
                    Module1.gPingFreq_EU8 = (double)(NUM_CFG_PING_FREQ.Value);
                }

                if (LB_CFG_REGION.Text.Contains("EU_4") == true)
                {
                    Module1.gPingFreq_EU4 = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("US") == true)
                {
                    Module1.gPingFreq_US = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("AU") == true)
                {
                    Module1.gPingFreq_AU = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("CN") == true)

                {
                    Module1.gPingFreq_CN = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("KR") == true)

                {
                    Module1.gPingFreq_KR = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("AS") == true)
                {
                    Module1.gPingFreq_AS = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("IN") == true)
                {
                    Module1.gPingFreq_IN = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("RU") == true)
                {
                    Module1.gPingFreq_RU = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("KZ") == true)
                {
                    Module1.gPingFreq_KZ = (double)(NUM_CFG_PING_FREQ.Value);
                }
                if (LB_CFG_REGION.Text.Contains("IL") == true)
                {
                    Module1.gPingFreq_IL = (double)(NUM_CFG_PING_FREQ.Value);
                }
                // The flag is cleared only on this path, after all the region checks have run.
                Module1.gChaing_ping_freq = 0;
            }
        }

        /// <summary>
        /// Restores the default beacon and ping frequencies for every region, then picks CN from
        /// the channel plan and re-applies the beacon control limits. RU is the only region whose
        /// beacon (869.1) and ping (868.9) defaults differ. US, AU and CN default to 0.
        /// </summary>
        void reset_region_ping_bc_freq()
        {
            Module1.gBconFreq_EU8 = 869.525;
            Module1.gPingFreq_EU8 = 869.525;
            Module1.gBconFreq_EU4 = 434.665;
            Module1.gPingFreq_EU4 = 434.665;
            Module1.gBconFreq_US = 0;
            Module1.gPingFreq_US = 0;
            Module1.gBconFreq_AU = 0;
            Module1.gPingFreq_AU = 0;
            Module1.gBconFreq_CN = 0;
            Module1.gPingFreq_CN = 0;
            Module1.gBconFreq_KR = 923.1;
            Module1.gPingFreq_KR = 923.1;
            Module1.gBconFreq_AS = 923.4;
            Module1.gPingFreq_AS = 923.4;
            Module1.gBconFreq_IN = 866.55;
            Module1.gPingFreq_IN = 866.55;
            Module1.gBconFreq_RU = 869.1;
            Module1.gPingFreq_RU = 868.9;
            Module1.gBconFreq_KZ = 866.7;
            Module1.gPingFreq_KZ = 866.7;
            Module1.gBconFreq_IL = 918.7;
            Module1.gPingFreq_IL = 918.7;

            // CN gets a non-zero frequency only when the version label holds neither "1.0.2" nor
            // "1.0.3", the operation label contains "WAN", and the plan is 26M_A (494.9) or 26M_B
            // (504.9). The 20M plans, any other plan text and the else branch all give 0.
            if ((LB_CFG_LORA_VER.Text.Contains("1.0.2") == false) && (LB_CFG_LORA_VER.Text.Contains("1.0.3") == false) && LB_CFG_LORA_OP.Text.Contains("WAN"))
            {
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") == true)
                {
                    Module1.gPingFreq_CN = 0;
                    Module1.gBconFreq_CN = 0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B") == true)
                {
                    Module1.gPingFreq_CN = 0;
                    Module1.gBconFreq_CN = 0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A") == true)
                {
                    Module1.gPingFreq_CN = 494.9;
                    Module1.gBconFreq_CN = 494.9;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B") == true)
                {
                    Module1.gPingFreq_CN = 504.9;
                    Module1.gBconFreq_CN = 504.9;
                }
            }
            else
            {
                Module1.gPingFreq_CN = 0;
                Module1.gBconFreq_CN = 0;
            }
            // Runs after every slot is set, so the limits it applies see the new defaults.
            set_beacon_freq_min_max();
        }

        /// <summary>
        /// Every change of the beacon control is saved to the current region's slot, unless saving
        /// is blocked by gForbid_region_idx.
        /// </summary>
        private void NUM_PROT_BEACON_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Bcon_freq();
        }

        private void NUM_CFG_PING_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Ping_freq();
        }

        /// <summary>
        /// Keeps the NST-page gain combo in step with this one. ComboBox raises
        /// SelectedIndexChanged only when the index actually changes, so the mirror handler's
        /// write-back ends the exchange after one bounce.
        /// </summary>
        private void CB_RX_INIT_GAIN_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_NST_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;
            // Refreshes the input-power-range label for the selected gain, using the instrument
            // model text in LB_RWC5020x.
            Module1.disp_init_g_text(LB_RWC5020x.Text, CB_RX_INIT_GAIN, LB_INPUT_POW_RANGE);
            set_cur_rx_gain_stat();
        }

        /// <summary>
        /// Both counter boxes pass each keystroke to Module1.check_only_hex, which decides whether
        /// the character is kept.
        /// </summary>
        private void TB_FCNT_VAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_AFCNT_VAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// Only the button that became checked acts. The one being unchecked also raises
        /// CheckedChanged but fails the Checked test. The FCnt and AFCnt panels are shown one at a
        /// time.
        /// </summary>
        private void RBT_NFCNT_EN_CheckedChanged(object sender, EventArgs e)
        {
            if (RBT_NFCNT_EN.Checked == true)
            {
                PN_AFCNT.Visible = false;
                PN_UPDATE_FCNT.Visible = true;
            }
        }

        private void RBT_AFCNT_EN_CheckedChanged(object sender, EventArgs e)
        {
            if (RBT_AFCNT_EN.Checked == true)
            {
                PN_UPDATE_FCNT.Visible = false;
                PN_AFCNT.Visible = true;
            }
        }

        /// <summary>
        /// Repeats the CheckedChanged panel swap on a click, so clicking the already-checked button
        /// (which raises no CheckedChanged) still brings its panel back.
        /// </summary>
        private void RBT_NFCNT_EN_MouseClick(object sender, MouseEventArgs e)
        {
            if (RBT_NFCNT_EN.Checked == true)
            {
                PN_AFCNT.Visible = false;
                PN_UPDATE_FCNT.Visible = true;
            }
        }

        private void RBT_AFCNT_EN_MouseClick(object sender, MouseEventArgs e)
        {
            if (RBT_AFCNT_EN.Checked == true)
            {
                PN_UPDATE_FCNT.Visible = false;
                PN_AFCNT.Visible = true;
            }
        }

        /// <summary>
        /// The three Utility menu items each raise one popup panel above the other controls and
        /// show it; the close handlers below only hide it, so its contents persist.
        /// </summary>
        private void dUTControlToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();
            PN_UTIL_DUT_CTRL.Visible = true;
        }

        private void rWC5020xControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();
            PN_UTIL_RWC_CTRL.Visible = true;
        }

        private void screenCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PN_UTIL_SCR_CAPT.BringToFront();
            PN_UTIL_SCR_CAPT.Visible = true;
        }

        private void PN_CLOSE_DUT_CTRL_Click(object sender, EventArgs e)
        {
            PN_UTIL_DUT_CTRL.Visible = false;
        }

        private void PN_CLOSE_RWC_CTRL_Click(object sender, EventArgs e)
        {
            PN_UTIL_RWC_CTRL.Visible = false;
        }

        private void PN_CLOSE_SCR_CAPT_Click(object sender, EventArgs e)
        {
            PN_UTIL_SCR_CAPT.Visible = false;
        }

        /// <summary>
        /// Drag support: MouseDown on a popup's title label or panel records the grab point in the
        /// shared Module1.myPanelMouseDownLocation; MouseMove with the left button then passes it
        /// to move_pop_win. All three popups share that one location, and each drag's MouseDown
        /// overwrites it first.
        /// </summary>
        private void label545_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_SCR_CAPT.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// The 10 ms Sleep blocks the UI thread on every move event, which slows how often the
        /// popup is repositioned while dragging.
        /// </summary>
        private void label545_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_SCR_CAPT);
            }
        }

        private void panel89_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_SCR_CAPT.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel89_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_SCR_CAPT);
            }
        }

        private void label427_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// Unlike the other move handlers, this one also raises the RWC control popup on every move
        /// event, not just on MouseDown.
        /// </summary>
        private void label427_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            PN_UTIL_RWC_CTRL.BringToFront();
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_RWC_CTRL);
            }
        }

        private void PN_UTIL_RWC_CTRL_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_UTIL_RWC_CTRL_TITLE_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_RWC_CTRL);
            }
        }

        private void label505_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void label505_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_DUT_CTRL);
            }
        }

        private void panel87_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel87_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_DUT_CTRL);
            }
        }

        /// <summary>
        /// Puts the NST controls back to idle: clears the run and test flags, swaps the button
        /// image to run, sets the run state to IDLE_NST and restores the RUN caption. The timestamp
        /// string it builds is not used further here.
        /// </summary>
        private void NstTxTestComplete()
        {
            string ts_str = null;
            String date;
            DateTime now;

            now = DateTime.Now;
            date = now.ToString();
            ts_str = Module1.get_current_time_mystr(date);

            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            system_change_bt_img_to(BT_RUN_UTIL_NST, 105); // 105 is run; 106 is stop
            Module1.gRunStat = _run_mode_t.IDLE_NST;
            BT_RUN_UTIL_NST.Text = "       RUN";
        }

        /// <summary>
        /// Worker-thread body for an NST run, started by BT_RUN_UTIL_NST_Click. "SG" in CB_NST_TRX
        /// runs the instrument's transmit test and "SA" runs its receive test; any other text goes
        /// straight to EXIT_NST. The loop ends when the UI clears Module1.gAtest_flag, which sends
        /// the matching STOP command, or, in SG mode, when the instrument reports IDLE.
        /// </summary>
        void lora_nst_sga_test()
        {
            string msg = null;
            string rbuff = null;
            string rs = null;

            Module1.gAtest_flag = 1;

            if (CB_NST_TRX.Text.Contains("SG"))
            {
                // Clears the instrument's link-message buffer so the polling below shows only
                // messages from this run.
                query_remote_cmd("EXEC:LINK:MSG_RESET", 3000);
                Module1.gRunStat = _run_mode_t.RUN_NST;
                begin_timer_total_test_time();

                query_remote_cmd("EXEC:NST:TX:RUN", 3000);
                // Runs on the worker thread, so the button is re-enabled through BeginInvoke on
                // the UI thread; this lets the user press STOP after the run has started.
                BeginInvoke((MethodInvoker)delegate { BT_RUN_UTIL_NST.Enabled = true; });

                while (true)
                {
                    get_rx_gain_stat();
                    // The stop flag is checked once per outer pass and again on every inner read,
                    // so a STOP is noticed within about one query timeout plus one sleep.
                    if (Module1.gAtest_flag == 0)
                    {
                        query_remote_cmd("EXEC:NST:TX:STOP", 3000);
                        Module1.Sleep(1000);
                        break;
                    }

                    // Drains queued link messages: it keeps reading until the reply is empty or
                    // contains "NA", then moves on to the status check.
                    while (true)
                    {
                        if (Module1.gAtest_flag == 0)
                        {
                            query_remote_cmd("EXEC:NST:TX:STOP", 3000);
                            Module1.Sleep(1000);
                            goto EXIT_NST;
                        }
                        msg = "";
                        msg = query_remote_cmd("READ:NST:LINK_MSG?", 3000);
                        show_link_msg_while_test(msg);

                        if (msg.Length == 0 || msg.Contains("NA"))
                        {
                            break;
                        }
                        Module1.Sleep(100);
                    }

                    // SG mode ends on its own when the status reply contains "IDLE", leaving
                    // through the loop's break without sending TX:STOP.
                    rs = query_remote_cmd("READ:NST:TX:STATUS?", 3000);
                    if (rs.Contains("IDLE"))
                    {
                        break;
                    }
                    Module1.Sleep(500);
                }
            }
            else if (CB_NST_TRX.Text.Contains("SA"))
            {
                query_remote_cmd("EXEC:LINK:MSG_RESET", 3000);
                // Covers a STOP pressed before the receive test starts: RX:STOP is sent and
                // nothing is run.
                if (Module1.gAtest_flag == 0)
                {
                    query_remote_cmd("EXEC:NST:RX:STOP", 3000);
                    Module1.Sleep(1000);
                    goto EXIT_NST;
                }

                Module1.gRunStat = _run_mode_t.TEST_NST;
                begin_timer_total_test_time();
                query_remote_cmd("EXEC:NST:RX:RUN", 3000);
                // The one-second pause after RX:RUN comes before the first poll and before the
                // button is re-enabled.
                Module1.Sleep(1000);

                BeginInvoke((MethodInvoker)delegate { BT_RUN_UTIL_NST.Enabled = true; });
                while (true)
                {
                    get_rx_gain_stat();

                    if (Module1.gAtest_flag == 0)
                    {
                        query_remote_cmd("EXEC:NST:RX:STOP", 3000);
                        Module1.Sleep(1000);
                        break;
                    }

                    msg = "";
                    rs = "";

                    while (true)
                    {
                        if (Module1.gAtest_flag == 0)
                        {
                            query_remote_cmd("EXEC:NST:RX:STOP", 3000);
                            Module1.Sleep(1000);
                            goto EXIT_NST;
                        }

                        rbuff = "";
                        rbuff = query_remote_cmd("READ:NST:LINK_MSG?", 3000);
                        show_link_msg_while_test(rbuff);

                        // Same draining rule as the SG loop, polled every 200 ms instead of 100
                        // ms.
                        if (rbuff.Length == 0 || rbuff.Contains("NA"))
                        {
                            break;
                        }
                        Module1.Sleep(200);
                    }
                    // p_min, p_avg and p_max are declared inside the loop, so each BeginInvoke
                    // closure keeps its own pass's readings even if the worker has moved on before
                    // the UI runs it.
                    string p_min = query_remote_cmd("READ:NST:RX:POW_MIN?", 3000);
                    string p_avg = query_remote_cmd("READ:NST:RX:POW_AVG?", 3000);
                    string p_max = query_remote_cmd("READ:NST:RX:POW_MAX?", 3000);
                    BeginInvoke((MethodInvoker)delegate
                    {
                        LB_NST_RX_P_MIN.Text = p_min;
                        LB_NST_RX_P_AVG.Text = p_avg;
                        LB_NST_RX_P_MAX.Text = p_max;
                    });

                    // Measured-frequency statistics are read only for RWC5020B or RWC5020M serial
                    // numbers, and only in CW signal mode.
                    if (LB_SERIAL.Text.Contains("RWC5020B") == true || LB_SERIAL.Text.Contains("RWC5020M") == true)
                    {
                        if (CB_MFG_SIG_MODE.Text.Equals("CW"))
                        {
                            string f_min = query_remote_cmd("READ:RF:MEASURED_FREQ_MIN?", 3000);
                            string f_avg = query_remote_cmd("READ:RF:MEASURED_FREQ_AVG?", 3000);
                            string f_max = query_remote_cmd("READ:RF:MEASURED_FREQ_MAX?", 3000);
                            BeginInvoke((MethodInvoker)delegate
                            {
                                LB_NST_RX_F_MIN.Text = f_min;
                                LB_NST_RX_F_AVG.Text = f_avg;
                                LB_NST_RX_F_MAX.Text = f_max;
                            });
                        }
                    }

                    Module1.Sleep(500);
                }
            }

        // Reached by goto from an inner stop check, by a break out of either outer loop, or
        // directly when the mode text matches neither branch. The flag is cleared here in every
        // case, and the UI clean-up is posted to the UI thread.
        EXIT_NST:
            Module1.gAtest_flag = 0;
            BeginInvoke((MethodInvoker)delegate
            {
                timer_stop_mon.Start();

                gui_enable_buttons_4_run_nst();     // enable buttons

                stop_timer_total_test_time();
            });
        }
        /// <summary>
        /// The button caption holds the state: "RUN" starts a test and "STOP" requests one to end.
        /// Starting checks the display thread, the connection, the project, the DUT, demo mode, the
        /// band license and a live *IDN? reply, then starts lora_nst_sga_test on thr_auto_nst.
        /// </summary>
        private unsafe void BT_RUN_UTIL_NST_Click(object sender, EventArgs e)
        {
            Button bt = null;
            string net_id_str = null;
            string s;
            int g_r = 0;

            // While gDisp_thread_flag is 1, the click only shows the wait window and does nothing
            // else.
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            bt = BT_RUN_UTIL_NST;
            close_my_popup();

            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            net_id_str = "";

            if (Module1.gRWC5020_IsConnected == 0)
            {
                System.Windows.Forms.MessageBox.Show("Connect RWC5020x First");
                return;
            }
            if (PrjData.PrjName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create or open a Project");
                return;
            }
            if (PrjData.DutName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create a DUT name");
                return;
            }
            if (Module1.gDemoPrjFlag != 0)
            {
                System.Windows.Forms.MessageBox.Show("Cannot run with demo project\n");
                return;
            }
            if (bt.Text.Contains("RUN") == true)
            {
                // ck_band_freq_lic returns 0 when allowed; 1 names the 400 MHz option in the
                // message and any other non-zero value names the 900 MHz option.
                g_r = ck_band_freq_lic();
                if (g_r != 0)
                {
                    if (g_r == 1) { s = "400 MHz)"; }
                    else { s = "900 MHz)"; }
                    System.Windows.Forms.MessageBox.Show("No BAND Option license(" + s);
                    return;
                }

                popup_wait_win();

                net_id_str = query_idn("*IDN?", 3000);

                // An empty *IDN? reply is treated as a lost connection: the instrument status is
                // set to unconnected and nothing is started.
                if (net_id_str.Length == 0)
                {
                    system_setup_rwc5020_stat_uncon();
                    remov_wait_win();
                    return;
                }

                // Both flags are set before the thread starts, so its first checks of gAtest_flag
                // see 1.
                Module1.gProgRunningFlag = 1;
                Module1.gAtest_flag = 1;
                gui_disable_buttons_4_run_nst();

                bt.Text = "       STOP";
                system_change_bt_img_to(bt, 106);

                // Every model except RWC5020M first receives the command held in
                // Module1.lora_conf_remote_lock.
                if (LB_SERIAL.Text.Contains("RWC5020M") == false)
                {
                    query_remote_cmd(new string(Module1.lora_conf_remote_lock), 3000);
                }

                // Parameters are pushed to the instrument before the worker is created, so the
                // test runs with the current PC settings.
                sync_param_btw_pc_2_rwc5020();

                thr_auto_nst = new Thread(lora_nst_sga_test);
                thr_auto_nst.Start();
                timer_stop_mon.Start();
                remov_wait_win();
            }
            else if (bt.Text.Contains("STOP") == true)
            {
                // Stopping only clears the flag and disables the button; the worker sends the STOP
                // command and runs the UI clean-up at EXIT_NST.
                Module1.gAtest_flag = 0;
                Module1.gProgRunningFlag = 0;
                bt.Enabled = false;
                BT_RUN_UTIL_NST.Text = "   Waiting";
                Module1.gAtest_flag = 0;

                // The NST settings are saved to the ini file when the user stops a run, not when
                // the run starts.
                save_ini_nst();
                timer_stop_mon.Start();
                stop_timer_total_test_time();
                set_rx_gain_warn_win_invisible();
            }
        }

        /// <summary>
        /// Worker-thread body for the FUOTA certification run. Over LAN it syncs the parameters and
        /// runs the automated FUOTA sequence to completion on this thread. On the serial path it
        /// only posts FuotaAutoTestComplete when the port is closed. Both paths end by clearing the
        /// test and running flags.
        /// </summary>
        private void StartLoraFuotaAutoThread() 
        {
            bool b = true;

            if (CB_LAN.Checked == b)   // LAN
            {
                Module1.gAtest_flag = 1;
                Module1.gRunStat = _run_mode_t.RUN_FUOTA;
                sync_param_btw_pc_2_rwc5020();
                do_util_fuota_rwc_auto_win(3000);
                Module1.gAtest_flag = 0;
                BeginInvoke(new MyInvokeDelegate(timer_stop_mon.Start));     // on the UI thread: Mono runs a timer on the thread that starts it
            }
            else
            {
                if (!serialPort1.IsOpen)
                {
                    BeginInvoke(new MyInvokeDelegate(FuotaAutoTestComplete));
                }
            }

            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
        }

        /// <summary>
        /// Caption-driven like the NST button, but the states are "START" and "STOP". Starting adds
        /// a license check through ck_band_lic, an equipment check unless gTestWoEquip is set, and
        /// a binary-file check when item 5.1 is selected. It then starts StartLoraFuotaAutoThread
        /// on thr_auto_fuota.
        /// </summary>
        private void BT_RUN_FUOTA_CERTI_TEST_Click(object sender, EventArgs e)
        {
            bool tb = true;
            Button bt = null;
            string s;

            s = null;

            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            bt = BT_RUN_FUOTA_CERTI_TEST;
            close_my_popup();

            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            s = "";

            // Returns silently when no project or DUT is open, before the message-box checks
            // below.
            if (PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gRWC5020_IsConnected == 0)
            {
                System.Windows.Forms.MessageBox.Show("Connect RWC5020x First");
                return;
            }
            if (PrjData.PrjName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create or open a Project");
                return;
            }
            if (PrjData.DutName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create a DUT name");
                return;
            }
            if (Module1.gDemoPrjFlag != 0)
            {
                System.Windows.Forms.MessageBox.Show("Cannot run with demo project\n");
                return;
            }
            if (bt.Text.Contains("START"))
            {
                int r;
                r = ck_band_lic();
                if (r != 0)
                {
                    if (r == 1) { s = "400 MHz)"; }
                    else { s = "900 MHz)"; }
                    System.Windows.Forms.MessageBox.Show("No BAND Option license(" + s);
                    return;
                }

                // With gTestWoEquip non-zero, the run may start without a connected instrument
                // from this check.
                if (Module1.gTestWoEquip == 0)
                {
                    if (Module1.gRWC5020_IsConnected == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("no RWC5020x");
                        return;
                    }
                }

                if (Module1.CERTI_FUOTA_05_01_CK == tb)
                {
                    // A file label that reads exactly ".bin" counts as no binary chosen, so item
                    // 5.1 cannot run.
                    if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                    {
                        System.Windows.Forms.MessageBox.Show("Item 5.1 is checked.\nBut NO bin file is selected" +
                        "\nNeed to select a binary to test item 5.1");
                        return;
                    }
                }

                Module1.gProgRunningFlag = 1;
                bt.Text = "STOP";
                // The button stays disabled after a start; this handler does not re-enable it.
                bt.Enabled = false;

                system_change_bt_img_to(bt, 106);
                Module1.gRunStat = _run_mode_t.RUN_FUOTA;
                Module1.gAtest_flag = 1;

                thr_auto_fuota = new Thread(StartLoraFuotaAutoThread);
                thr_auto_fuota.Start();
                timer_stop_mon.Start();
            }
            else if (bt.Text.Contains("STOP"))
            {
                bt.Enabled = false;
                Module1.gRunStat = _run_mode_t.RUN_FUOTA;
                system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, 105); // 105 is run; 106 stop
                bt.Text ="Waiting...";
                // Clearing gAtest_flag is the stop request; timer_stop_mon is started again to
                // watch for the end of the run.
                Module1.gAtest_flag = 0;
                timer_stop_mon.Start();
                set_rx_gain_warn_win_invisible();
            }
        }

        /// <summary>
        /// Records that NST parameters were edited and tints both the manufacturing and NST run
        /// buttons pale green as a visual cue. Every parameter handler below calls it.
        /// </summary>
        void changed_nst_params()
        {
            Module1.gChangedNstParmas_Flag = 1;
            Color sa = Color.PaleGreen;
            BT_RUN_UTIL_MFG.BackColor = sa;
            Color sf = Color.PaleGreen;
            BT_RUN_UTIL_NST.BackColor = sf;
        }

        /// <summary>
        /// Displays the FUOTA application period as 128 × Module1.pow(2, n) seconds. For example, n
        /// = 3 gives 128 × 8 = 1024, shown as "1024 Sec (+/-30)".
        /// </summary>
        private void NUM_FUOTA_APP_PERIOD_ValueChanged(object sender, EventArgs e)
        {
            double t;
            double fuotaval;
            decimal ni = 0;
            ni = NUM_FUOTA_APP_PERIOD.Value;
            t = 128 * Module1.pow(2, (double)(ni));
            fuotaval = t;
            LB_FUOTA_APP_PERIOD.Text = fuotaval.ToString() + " Sec (+/-30)";
        }

        /// <summary>
        /// Mirror of CB_RX_INIT_GAIN_SelectedIndexChanged for the NST page; it also marks the
        /// parameters as changed.
        /// </summary>
        private void CB_NST_INIT_RX_G_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_RX_INIT_GAIN.SelectedIndex = CB_NST_INIT_RX_G.SelectedIndex;
            Module1.disp_init_g_text(LB_RWC5020x.Text, CB_NST_INIT_RX_G, LB_NST_RX_GAIN);
            changed_nst_params();
            set_cur_rx_gain_stat();
        }

        /// <summary>
        /// Sends the NST parameters to the instrument only when it is connected; otherwise the
        /// click does nothing.
        /// </summary>
        private void BT_SYNC_NST_Click(object sender, EventArgs e)
        {
            if (Module1.gRWC5020_IsConnected != 0)
            {
                send_nst_cmds_ato_params();
            }
        }

        private void CB_MFG_SF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "ANY" spreading factor forces bandwidth index 0 and locks the bandwidth combo. Any
            // other choice unlocks it without changing its selection.
            if (CB_MFG_SF.Text.Contains("ANY") == true)
            {
                CB_MFG_BW.SelectedIndex = 0;
                CB_MFG_BW.Enabled = false;
                changed_nst_params();
            }
            else
            {
                CB_MFG_BW.Enabled = true;
                changed_nst_params();
            }
        }

        /// <summary>
        /// The payload box holds hex text, two characters per byte, so its maximum length is the
        /// byte count × 2. For example, 16 bytes allow 32 characters. Padding and the
        /// cursor-position label are then refreshed for the new length.
        /// </summary>
        private void NUM_MFG_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int c = 0;
            decimal len;
            c = 2;
            decimal q = 0;
            q = (decimal)(c);
            len = NUM_MFG_PL_SIZE.Value * q;
            TB_MFG_PAYLOAD.MaxLength = (int)(len);
            Module1.add_zero_in_TB(TB_MFG_PAYLOAD);
            Module1.disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
            changed_nst_params();
        }

        private void NUM_MFG_TX_POW_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        /// <summary>
        /// The license check's result is not used here; the frequency change is marked as changed
        /// whatever it returns.
        /// </summary>
        private void NUM_MFG_FREQ_ValueChanged(object sender, EventArgs e)
        {
            ck_band_freq_lic();
            changed_nst_params();
        }

        private void NUM_MFG_PATHLOSS_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_MFG_NETWORT_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_NST_TX_POL_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_NST_RX_POL_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_MFG_BW_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_NST_CR_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TIME_OUT_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_FSK_FM_DEV_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_FSK_DATARATE_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_FSK_SWORD_SIZE_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void TB_NST_FSK_SWORD_TextChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PRE_SIZE_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TX_INTV_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PACKETS_NUM_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PER_CRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_POW_UCRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_POW_DCRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TO_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CK_NST_RX_AGC_CheckedChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }
    }
}
