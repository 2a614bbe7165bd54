/*
 * Drives the manufacturing and NST utility screens and several performance and certification
 * parameter controls. The run button toggles on its own text. RUN checks preconditions, sends
 * setup and run commands to the instrument, then starts the logging and elapsed-time timers. STOP
 * sends the stop command and restores the buttons. While a run is active, set_mfg_run_params
 * changes gCurrMfgState and mfg_state_validate repaints the flow panel, whose Paint handler
 * outlines the box for the current state. Much of the behaviour is gated by global flags from
 * Module1, chiefly gAtest_flag (test running) and gOpeningDutDataflag (DUT data being loaded).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Module1;


namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Refreshes the RX2 check status on every change, but forwards the click only when neither
        /// gPerfRx2CheckChanging nor gOpeningDutDataflag is set. A change made while either flag is
        /// nonzero updates the status only. The DR5, DR6 and DR7 handlers pass 13, 14 and 15
        /// respectively, each with 1.
        /// </summary>
        private void CK_PERF_RX2_DR5_CheckedChanged(object sender, EventArgs e)
        {
            // The status refresh is outside the guard, so it runs even when the click itself is
            // suppressed.
            check_perf_per_rx2_ck_status();
            if ((gPerfRx2CheckChanging == 0) && (gOpeningDutDataflag == 0))
            rx2_perf_dr_click(13, 1);
        }

        /// <summary>
        /// Same pattern as the DR5 handler, forwarding 14.
        /// </summary>
        private void CK_PERF_RX2_DR6_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((gPerfRx2CheckChanging == 0) && (gOpeningDutDataflag == 0))
                rx2_perf_dr_click(14, 1);
        }

        /// <summary>
        /// Same pattern as the DR5 handler, forwarding 15.
        /// </summary>
        private void CK_PERF_RX2_DR7_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((gPerfRx2CheckChanging == 0) && (gOpeningDutDataflag == 0))
                rx2_perf_dr_click(15, 1);
        }

        /// <summary>
        /// Rebuilds the signal-mode list for whichever utility sub-tab is selected: two entries on
        /// the MFG tab and three on the NST tab. The previous index is kept if it still fits the
        /// new list. If neither tab is selected the list is left as it was, but the window is still
        /// resized.
        /// </summary>
        private void set_nst_trx() 
        {
            // The index is read before Items.Clear, because clearing a ComboBox resets
            // SelectedIndex to -1 and the old choice would be lost.
            int cursel = CB_MFG_SIG_MODE.SelectedIndex;
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                //sel_mp_sig =  0:LORA, 1:FSK
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                // Falls back to 0 when the old index is out of range for the two-entry list.
                // Example: index 2 selected on the NST tab, then switching to MFG gives 2 > 1, so
                // index 0.
                CB_MFG_SIG_MODE.SelectedIndex = ((cursel < 0) || (cursel > (CB_MFG_SIG_MODE.Items.Count - 1))) ? 0 : cursel;
                // Text is set from the chosen item so the displayed string matches the restored
                // selection.
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
				//sel_nst_sig == 0; LORA
				//sel_nst_sig == 1; FSK
				//sel_nst_sig == 2; CW
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                CB_MFG_SIG_MODE.Items.Add("CW");
                // With three entries, an earlier index of 0, 1 or 2 survives. Only -1 or larger
                // values reset to 0.
                CB_MFG_SIG_MODE.SelectedIndex = ((cursel < 0) || (cursel > (CB_MFG_SIG_MODE.Items.Count - 1))) ? 0 : cursel;
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }

            // Runs for every tab, including when the list was not rebuilt.
            resize_mfg_window();
        }

        /// <summary>
        /// Any selection change re-runs the list rebuild and resize.
        /// </summary>
        private void CB_NST_TRX_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_nst_trx();
        }

        private void UpdateEstTimeInfo()
        {
            // Both estimated-time globals are formatted through change_sec2str. Nothing here
            // changes them.
            LB_ESTI_TIME_TOTAL.Text = change_sec2str(gTotalEstTime);
            LB_ESTI_TIME_CURR_ITEM.Text = change_sec2str(gCurrItemEstTime);
        }

        private void timer_sec_Tick(object sender, EventArgs e)
        {
            // Elapsed counters advance only while a test is running (gAtest_flag == 1). Each can
            // also be switched on or off separately by its own enable flag.
            if(gAtest_flag == 1)
            {
                if (gTotalTimeEn == 1)
                {
                    // Post-increment shows the value before this tick and then adds one. A counter
                    // reset to 0 shows 0 on the first tick and 1 on the next.
                    LB_ELAPSED_TIME_TOTAL.Text = change_sec2str(gTotalElpsTime++);
                }

                if (gCurrItemTimeEn == 1)
                {
                    // gCurrItemElpsTime can also be overwritten by set_mfg_run_params, which
                    // restarts this per-item display.
                    LB_ELAPSED_TIME_CURR_ITEM.Text = change_sec2str(gCurrItemElpsTime++);
                }
            }

                // The PC-time sync runs on every tick whenever its box is checked, whether or not
                // a test is running.
                if(CK_SYNC_PCTIME_AUTO.Checked)
                get_cur_time_info();
        }

        private void mfg_state_validate()
        {
            // Repaints the flow overlay only when the state differs from gPrvMfgState and no
            // command transmission, size change or pending resize is in progress. This method does
            // not copy gCurrMfgState into gPrvMfgState.
            if ((gPrvMfgState != gCurrMfgState) &&
                 (gTrasmitting_cmd == 0) && (gSizeChanging == 0) && (gWaitingResize == 0))
                PN_MFG_FLOW_IMG_TRANSP.Invalidate();
        }

        private unsafe void BT_RUN_UTIL_MFG_Click(object sender, EventArgs e)
        {
            // If the display thread is busy, the wait popup is shown and the click does nothing
            // else.
            if(gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            close_my_popup();

            // Used, cast to ushort, as the timeout for every instrument query in this handler.
            int TimeoutValue = 3000;
            int actual_num_of_rx_packets = 0;
            // The total elapsed counter is zeroed and enabled before the precondition checks. This
            // happens on every click that gets past the busy test.
            gTotalElpsTime = 0;              // for calculating test time.
            gTotalTimeEn = 1;
            string txdata = "";
            string readdata = "";


            // Checks run in order: instrument connection, project, DUT name, demo project. The
            // first failure shows a message and nothing is sent.
            if (gRWC5020_IsConnected == 0)
            {
                MessageBox.Show("Connect RWC5020x First");
            }
            else if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("You have to create or open a Project");
            }
            else if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("You have to create a DUT name");
            }
            else if (gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot run with demo project\n");
            }
            else if (BT_RUN_UTIL_MFG.Text.Contains("RUN"))
            {
                // RUN 상태

                int check_license = ck_band_freq_lic();
                // ck_band_freq_lic returns 0 when the band is licensed. A return of 1 reports the
                // 400 MHz option and any other nonzero value reports 900 MHz. Example: a return of
                // 2 shows "No BAND Option license(900 MHz)" and the run does not start.
                if (check_license != 0)
                {
                    string license_str;
                    if (check_license == 1)
                        license_str = "400 MHz)";
                    else
                        license_str = "900 MHz)";

                    MessageBox.Show("No BAND Option license(" + license_str);

                    return;
                }

                popup_wait_win();
                // An empty reply to the identity query is treated as no instrument answering.
                txdata = query_idn("*IDN?", (ushort)TimeoutValue);


                if (txdata.Length == 0)
                {
                    // The connection status is switched to unconnected and no run flags are set.
                    // The overlay, logging timer and total-time timer below are still started.
                    system_setup_rwc5020_stat_uncon();
                }
                else
                {
                    // gAtest_flag = 1 starts the elapsed counters in timer_sec_Tick. It also
                    // blocks the theme and parameter-save handlers in this file for the length of
                    // the run.
                    gProgRunningFlag = 1;
                    gAtest_flag = 1;

                    gui_disable_buttons_4_run_mfg();
                    // The new text contains "STOP", so the next click takes the stop branch. Image
                    // 106 is the stop look; stop_auto_mp_test restores image 105.
                    BT_RUN_UTIL_MFG.Text = "       STOP";
                    system_change_bt_img_to(BT_RUN_UTIL_MFG, 106);

                    // The remote-lock command is skipped when the serial label contains the model
                    // string tested here.
                    if (LB_SERIAL.Text.Contains("RWC5020M") == false)
                    {
                        query_remote_cmd(new string(lora_conf_remote_lock), (ushort)TimeoutValue);
                    }
                    // Parameters are synced to the instrument before the run command so the run
                    // uses the PC-side settings.
                    sync_param_btw_pc_2_rwc5020();

                    popup_wait_win();

                    // The run command goes out after the sync and lock commands above.
                    query_remote_cmd(new string(lora_conf_nst_mfg_run), (ushort)TimeoutValue);

                    // The button is enabled again after the other buttons are disabled, so it
                    // stays usable for stopping.
                    BT_RUN_UTIL_MFG.Enabled = true;
                }

                PN_MFG_FLOW_IMG_TRANSP.Visible = true;
                // Must come after the overlay is made visible so the repaint it may trigger draws
                // on a shown panel.
                mfg_state_validate();   // for making that state Sending info is displayed in blue ellipse.

                // The Paint handler draws its highlight only while this timer is enabled, so
                // starting it also turns the state outline on.
                timer_mfg_logging.Enabled = true;
                timer_mfg_logging.Start();

                begin_timer_total_test_time();
                remov_wait_win();
            }
            else if (BT_RUN_UTIL_MFG.Text.Contains("STOP"))
            {
                // This case can be occurred by pressing STOP button or done of NON-STOP rx certi or TIMEOUT

                gProgRunningFlag = 0;
                // The button stays disabled with "Waiting" text. stop_auto_mp_test is the method
                // here that re-enables it with RUN text and clears gMfgStop_Flag.
                BT_RUN_UTIL_MFG.Enabled = false;
                BT_RUN_UTIL_MFG.Text = "   Waiting";

                // The stop command is sent before the timers are stopped and settings are saved.
                query_remote_cmd(new string(lora_read_nst_mfg_stop), (ushort)TimeoutValue);

                PRG_MFG_RUNNING.Value = 0;

                gMfgStop_Flag = 1;
                timer_mfg_logging.Stop();
                timer_mfg_logging.Enabled = false;
                // Logging stops first, then timer_stop_mon is started.
                timer_stop_mon.Start();

                stop_timer_total_test_time();
                // The NST settings are saved on every stop.
                save_ini_nst();

                gAtest_flag = 0;    // for block cmd txed during mfg test.

                PN_MFG_FLOW_IMG_TRANSP.Visible = false;

                // Hides the RX gain warning window so it does not remain after the run.
                set_rx_gain_warn_win_invisible();

                // Unlike the run branch, the stop branch does not change the button image here;
                // stop_auto_mp_test sets image 105.
                enable_buttons_after_mfg();
            }
        }

        /// <summary>
        /// A stat of 7 leaves gCurrMfgState unchanged, and a negative cur_time_elps leaves the item
        /// counter unchanged. Example: (7, 1, -1) only enables item timing. (3, 1, 0) sets state 3,
        /// which outlines the third box, and restarts the item counter at 0.
        /// </summary>
        private void set_mfg_run_params(int stat, int cur_time_en, int cur_time_elps)
        {
            gCurrMfgState = (stat == 7) ? gCurrMfgState : stat;
            // Called after the state is assigned, so the comparison with gPrvMfgState sees the new
            // value.
            mfg_state_validate();
            
            gCurrItemTimeEn = cur_time_en;
            gCurrItemElpsTime = ((cur_time_elps >= 0) ? cur_time_elps : gCurrItemElpsTime);
        }

        private void stop_auto_mp_test()
        {
            BT_RUN_UTIL_MFG.Enabled = true;
            BT_RUN_UTIL_MFG.Text = "RUN";
            // Clears the message-read busy flag and the stop flag set by the STOP branch. This
            // lets a later run start from a clean state.
            gMfgMsgRead_Busy_Flag = 0;
            gMfgStop_Flag = 0;
            gAtest_flag = 0;
            // Hides PN_MSG_FLOW_CHART and restores the run appearance, image 105, and all buttons.
            PN_MSG_FLOW_CHART.Visible = false;
            BT_RUN_UTIL_MFG.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);
            gui_enable_all_buttons();
        }

        private void BT_SAVE_MFG_DATA_Click(object sender, EventArgs e)
        {
            int i, j;
            SaveFileDialog saveFileDialog = null;
            RichTextBox rtb_data = null;

            close_my_popup();

            saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Log Files|*.rtf";
            saveFileDialog.Title = "Save MFG result";
            
            j = 0;
            i = 0;
            // Nothing is written if the dialog is cancelled or the grid has no rows. In either
            // case no file is created.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                rtb_data = new RichTextBox();

                if (DGRID_MFG.Rows.Count > 0)
                {
                    for (i = 0; i < DGRID_MFG.Rows.Count; i++)
                    {
                        // Only the first six columns are written, each preceded by a tab. A row of
                        // cells A to F becomes "\tA\tB\tC\tD\tE\tF" followed by a newline.
                        for (j = 0; j < 6; j++)
                        {
                            rtb_data.AppendText("\t" + DGRID_MFG.Rows[i].Cells[j].Value.ToString());
                        }
                        rtb_data.AppendText("\n");
                    }

                    try
                    {
                        // Saved as RTF to match the .rtf filter. Errors while writing are caught
                        // and not reported to the user.
                        rtb_data.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.RichText);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        private void BT_CLEAR_MFG_RESULT_Click(object sender, EventArgs e)
        {
            // Nothing is cleared unless the user answers Yes.
            DialogResult ret = MessageBox.Show("Would you delete all test result?", "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == ret)
            {
                // The sequence number is reset together with the rows so numbering restarts for
                // new results.
                gMfgSeqNum = 0;
                DGRID_MFG.Rows.Clear();
            }
        }

        private void PN_MFG_FLOW_IMG_TRANSP_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = null;
            g = e.Graphics;
            // HighSpeed smoothing draws the outlines without anti-aliasing.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            int width1, height1, width2, height2, left1, left2, top1, top2, width3, height3, top3, left3;

            // The outline is drawn only while the logging timer is enabled, that is, between RUN
            // and STOP.
            if (timer_mfg_logging.Enabled == true)
            {
                // Box positions are scaled from a 638 by 508 reference layout of PN_MFG_FLOW_IMG.
                // Multiplying before dividing keeps integer precision. At 638 by 508: box 1 is at
                // (44, 70) with size 234 by 75. At 1276 by 1016 it becomes (88, 140) with size 468
                // by 150.
                left1 = PN_MFG_FLOW_IMG.Size.Width * 44 / 638;
                top1 = PN_MFG_FLOW_IMG.Size.Height * 70 / 508;
                width1 = PN_MFG_FLOW_IMG.Size.Width * 234 / 638;
                height1 = PN_MFG_FLOW_IMG.Size.Height * 75 / 508;

                left2 = left1;
                // The boxes stack vertically with a 5-pixel gap. At the reference size, box 2
                // starts at 70 + 75 + 5 = 150 and box 3 at 150 + 177 + 5 = 332.
                top2 = top1 + height1 + 5;
                width2 = width1;
                height2 = PN_MFG_FLOW_IMG.Size.Height * 177 / 508;

                left3 = left2;
                top3 = top2 + height2 + 5;
                width3 = width1;
                height3 = PN_MFG_FLOW_IMG.Size.Height * 110 / 508;

                // States 0, 1, 4, 5 and 6 outline box 1; state 2 outlines box 2; state 3 outlines
                // box 3. Any other value draws nothing.
                if ((gCurrMfgState == 0) || (gCurrMfgState == 1))
                {
                    draw_round_rect(g, left1, top1, width1, height1, 5);
                }
                if (gCurrMfgState == 2)
                {
                    draw_round_rect(g, left2, top2, width2, height2, 5);
                }
                if (gCurrMfgState == 3)
                {
                    draw_round_rect(g, left3, top3, width3, height3, 5);
                }
                if ((gCurrMfgState == 5) || (gCurrMfgState == 4) || (gCurrMfgState == 6))
                {
                    draw_round_rect(g, left1, top1, width1, height1, 5);
                }
            }
        }

        private void TB_MFG_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            // Caret position is refreshed after every key release and mouse click, so the position
            // label follows both typing and clicking.
            disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
        }

        private void TB_MFG_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
        }

        private void TB_MFG_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters typed characters through check_only_hex before they reach the payload box.
            check_only_hex(e);
        }

        private void TB_MFG_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            // pad the hex text with zeros when Enter key is down
            if (e.KeyCode == Keys.Return)
            {
                // Padding happens only on Enter, so partial hex can be typed without being padded.
                add_zero_in_TB(TB_MFG_PAYLOAD);
            }
        }

        private void TB_NST_FSK_SWORD_KeyDown(object sender, KeyEventArgs e)
        {
            // pad the hex text with zeros when Enter key is down
            if (e.KeyCode == Keys.Return)
            {
                // Same Enter-key padding as the payload box, applied to the FSK sync-word box.
                add_zero_in_TB(TB_NST_FSK_SWORD);
            }
        }

        private void TB_NST_FSK_SWORD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same hex-only filter as the payload box.
            check_only_hex(e);
        }

        //RB_BLUE, RB_GRAY, RB_GREEN 버튼 재설정 
        private void RB_BLUE_CheckedChanged(object sender, EventArgs e)
        {
            // Theme colours are reapplied only when no test is running. Selecting a radio button
            // raises CheckedChanged on both the newly checked and the unchecked button, so this
            // sequence can run twice per switch.
            if (gAtest_flag == 0)
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }

        private void RB_GRAY_CheckedChanged(object sender, EventArgs e)
        {
            // Same refresh sequence and gAtest_flag guard as the blue handler.
            if (gAtest_flag == 0)
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }

        private void RB_GREEN_CheckedChanged(object sender, EventArgs e)
        {
            // Same refresh sequence and gAtest_flag guard as the blue handler.
            if (gAtest_flag == 0)
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }

        //EU RX TEST 의 PACKET NUMBER 변경 
        private void NUM_EU_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            // Stores the packet count as an int and then recounts the selected EU certification
            // tests.
            EU_CERTI_RX12_PACKET_NUM = (int)NUM_EU_PARAM_RX_PACKET_NUM.Value;
            countup_eu_sel_num_certi_test();
        }

        private void NUM_US_CERTI_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            // Same store-and-recount pattern for the US settings.
            US_CERTI_RX12_PACKET_NUM = (int)NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
            countup_us_sel_num_certi_test();
        }

        private void NUM_AS_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            // Same store-and-recount pattern for the AS settings.
            AS_CERTI_RX12_PACKET_NUM = (int)NUM_AS_PARAM_RX_PACKET_NUM.Value;
            countup_as_sel_num_certi_test();
        }

        //KR RX TEST 의 PACKET NUMBER 변경 
        private void NUM_KR_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            // Same store-and-recount pattern for the KR settings.
            KR_CERTI_RX12_PACKET_NUM = (int)NUM_KR_PARAM_RX_PACKET_NUM.Value;
            countup_kr_sel_num_certi_test();
        }

        private void BT_INC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            // The step is 10 when the 10-step box is checked, otherwise 1. The margin of 9 keeps a
            // 10-step from going past the limit for whole-number values.
            int step_pow = (CK_PERF_PER_10STEP.Checked == true) ? 10 : 1;
            decimal inc_pow = (decimal)step_pow;
            decimal margin = (CK_PERF_PER_10STEP.Checked == true) ? 9 : 0;
            decimal margin_max = NUM_PERF_SENS_POW_CRITERIA_DR0.Maximum - margin;

            // Each data-rate control is raised only if its value is below Maximum minus the
            // margin. Example with Maximum 0 and step 10: -20 goes to -10, -10 goes to 0, and -5
            // stays because -5 is not below -9. Each control is checked separately, so one at its
            // limit does not stop the others.
            if (NUM_PERF_SENS_POW_CRITERIA_DR0.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR0.Value = NUM_PERF_SENS_POW_CRITERIA_DR0.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR1.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR1.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR1.Value = NUM_PERF_SENS_POW_CRITERIA_DR1.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR2.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR2.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR2.Value = NUM_PERF_SENS_POW_CRITERIA_DR2.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR3.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR3.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR3.Value = NUM_PERF_SENS_POW_CRITERIA_DR3.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR4.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR4.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR4.Value = NUM_PERF_SENS_POW_CRITERIA_DR4.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR5.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR5.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR5.Value = NUM_PERF_SENS_POW_CRITERIA_DR5.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR6.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR6.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR6.Value = NUM_PERF_SENS_POW_CRITERIA_DR6.Value + inc_pow;
            margin_max = NUM_PERF_SENS_POW_CRITERIA_DR7.Maximum - margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR7.Value < margin_max) NUM_PERF_SENS_POW_CRITERIA_DR7.Value = NUM_PERF_SENS_POW_CRITERIA_DR7.Value + inc_pow;
        }

        private void BT_DEC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            // Mirror of the increase handler: step 10 with margin 9 when checked, otherwise step 1
            // with margin 0.
            int step_pow = (CK_PERF_PER_10STEP.Checked == true) ? 10 : 1;
            decimal dec_pow = (decimal)step_pow;
            decimal margin = (CK_PERF_PER_10STEP.Checked == true) ? 9 : 0;
            decimal margin_min = NUM_PERF_SENS_POW_CRITERIA_DR0.Minimum + margin;

            // A control is lowered only if its value is above Minimum plus the margin. Example
            // with Minimum -140 and step 10: -130 goes to -140, and -135 stays because it is not
            // above -131.
            if (NUM_PERF_SENS_POW_CRITERIA_DR0.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR0.Value = NUM_PERF_SENS_POW_CRITERIA_DR0.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR1.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR1.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR1.Value = NUM_PERF_SENS_POW_CRITERIA_DR1.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR2.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR2.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR2.Value = NUM_PERF_SENS_POW_CRITERIA_DR2.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR3.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR3.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR3.Value = NUM_PERF_SENS_POW_CRITERIA_DR3.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR4.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR4.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR4.Value = NUM_PERF_SENS_POW_CRITERIA_DR4.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR5.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR5.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR5.Value = NUM_PERF_SENS_POW_CRITERIA_DR5.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR6.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR6.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR6.Value = NUM_PERF_SENS_POW_CRITERIA_DR6.Value - dec_pow;
            margin_min = NUM_PERF_SENS_POW_CRITERIA_DR7.Minimum + margin;
            if (NUM_PERF_SENS_POW_CRITERIA_DR7.Value > margin_min) NUM_PERF_SENS_POW_CRITERIA_DR7.Value = NUM_PERF_SENS_POW_CRITERIA_DR7.Value - dec_pow;
        }

        //repeat number 변경시 리포트 화일의 prev_param.txt 갱신 
        private void NUM_PERF_SENS_POW_REPEAT_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            // Parameters are saved only when no test is running, so changes made during a run are
            // not written out.
            if (gAtest_flag == 0)
                save_prv_perf_params();
        }

        //target per 변경시 리포트 화일의 prev_param.txt 갱신 
        private void NUM_PERF_SENS_TARGET_PER_ValueChanged(object sender, EventArgs e)
        {
            // Same gAtest_flag guard as the repeat-number handler.
            if (gAtest_flag == 0)
                save_prv_perf_params();
        }

        private void save_ul_ch_mask_and_listup_ch_after_mask_changed()
        {
            // Only gateway DUTs store masks. For other DUT types a mask change does nothing here.
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // Regions are matched in order US, AU, then CN. A label containing more than one
                // of these takes the first match.
                if (LB_CFG_REGION.Text.Contains("US"))
                {
                    // The NumericUpDown decimal values are cast to ushort for the region's mask
                    // globals. US and AU store five masks, CN stores four.
                    gChMask_US_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_US_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_US_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_US_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    gChMask_US_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    gChMask_AU_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_AU_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_AU_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_AU_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    gChMask_AU_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    gChMask_CN_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_CN_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_CN_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_CN_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                }

                // The channel list is rebuilt for every gateway, even when no region matched and
                // no mask was stored.
                update_ch_list_ato_region_in_cfg_win();
            }
        }

        private void NUM_CH_MASK_0_ValueChanged(object sender, EventArgs e)
        {
            // All mask handling is delegated to the shared save-and-relist method.
            save_ul_ch_mask_and_listup_ch_after_mask_changed();
        }

        private void NUM_IN_PARAM_RX_TARGET_PER_ValueChanged(object sender, EventArgs e)
        {
            // Stores the IN target PER as a double. Unlike the EU, US, AS and KR handlers, the IN
            // handlers trigger no test recount.
            IN_CERTI_RX12_TARGET_PER = (double)NUM_IN_PARAM_RX_TARGET_PER.Value;
        }

        private void NUM_IN_PARAM_RX_TARGET_POW_ValueChanged(object sender, EventArgs e)
        {
            // Stores the IN target power as a double.
            IN_CERTI_RX12_TARGET_POW = (double)NUM_IN_PARAM_RX_TARGET_POW.Value;
        }

        private void NUM_IN_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            // Stores the IN packet count as an int.
            IN_CERTI_RX12_PACKET_NUM = (int)NUM_IN_PARAM_RX_PACKET_NUM.Value;
        }

        private int init_mySocket()
        {
            int retValues;
            int retValues_dotnet = 0;

            // The endpoint combines the configured host address with PcPortNumber cast to int.
            localAddress = gHostIpProp.Address;
            LocalIpEndPoint = new System.Net.IPEndPoint(localAddress, (int)PcPortNumber);
            // The UDP datagram socket takes the address family of the host address, so an IPv4 or
            // IPv6 address each gets a matching socket. The socket is created but not bound in
            // this method.
            mySocket = new System.Net.Sockets.Socket(localAddress.AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);

            set_form_title_text();

            // Returns 0 whenever it completes. An exception thrown here reaches the caller
            // instead.
            retValues = retValues_dotnet;
            return retValues;
        }

        private int system_open_dotnet_winsock()
        {
            int retValues = 0;
            int retValues_dotnet;

            // The old socket is closed before a new one is made. Any exception from the close,
            // including when mySocket has not been created yet, is caught and ignored.
            try
            {
                mySocket.Close();
            }
            catch (System.Exception myException)
            {
            }

            try
            {
                // Exceptions from creating the socket are also caught, leaving retValues at 0. The
                // method returns 0 on every path shown.
                retValues = init_mySocket();
            }
            catch (System.Exception)
            {
            }


            retValues_dotnet = retValues;
            return retValues_dotnet;
        }

        private void clear_begin_end_time_label()
        {
            // Both labels are emptied; nothing else is reset.
            LB_BEGIN_TIME.Text = "";
            LB_FINISH_TIME.Text = "";
        }

        private void CB_PERF_TXPOW_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CERTI_CW mode shows the CW parameter panel and the power-target controls. Every
            // other mode shows the SF panel and hides the targets.
            if (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW"))
            {
                PN_PERF_TXPOW_SF.Visible = false;
                PN_PERF_CW_PARAM.Visible = true;
                visible_en_pow_target();
            }
            else
            {
                PN_PERF_TXPOW_SF.Visible = true;
                PN_PERF_CW_PARAM.Visible = false;
                visible_dis_pow_target();
            }
            // The range check and texts are updated after the visibility change, so they reflect
            // the newly selected mode.
            check_pow_target_range_valid_ato_mode();
            set_perf_pow_test_text();
            set_config_display_status_bar();
            // The mask refresh runs only when gPerfTestReportSel is 2.
            if (gPerfTestReportSel == 2) //to refresh channel mask tobe try to test text
            {
                show_ch_mask_and_rx2_freq_vis_in_perftab();
                change_target_mask_ck(gPERF_POW_ED_TARGET_MASK_VAL);
            }
        }

        private void visible_en_pow_target()
        {
            // Shows targets 0 to 14. Target 15 stays hidden in both this method and
            // visible_dis_pow_target.
            NUM_PERF_POW_TARGET_0.Visible = true;
            NUM_PERF_POW_TARGET_1.Visible = true;
            NUM_PERF_POW_TARGET_2.Visible = true;
            NUM_PERF_POW_TARGET_3.Visible = true;
            NUM_PERF_POW_TARGET_4.Visible = true;
            NUM_PERF_POW_TARGET_5.Visible = true;
            NUM_PERF_POW_TARGET_6.Visible = true;
            NUM_PERF_POW_TARGET_7.Visible = true;
            NUM_PERF_POW_TARGET_8.Visible = true;
            NUM_PERF_POW_TARGET_9.Visible = true;
            NUM_PERF_POW_TARGET_10.Visible = true;
            NUM_PERF_POW_TARGET_11.Visible = true;
            NUM_PERF_POW_TARGET_12.Visible = true;
            NUM_PERF_POW_TARGET_13.Visible = true;
            NUM_PERF_POW_TARGET_14.Visible = true;
            NUM_PERF_POW_TARGET_15.Visible = false;
        }

        private void visible_dis_pow_target()
        {
            // Hides all sixteen power-target controls, used for every mode other than CERTI_CW.
            NUM_PERF_POW_TARGET_0.Visible = false;
            NUM_PERF_POW_TARGET_1.Visible = false;
            NUM_PERF_POW_TARGET_2.Visible = false;
            NUM_PERF_POW_TARGET_3.Visible = false;
            NUM_PERF_POW_TARGET_4.Visible = false;
            NUM_PERF_POW_TARGET_5.Visible = false;
            NUM_PERF_POW_TARGET_6.Visible = false;
            NUM_PERF_POW_TARGET_7.Visible = false;
            NUM_PERF_POW_TARGET_8.Visible = false;
            NUM_PERF_POW_TARGET_9.Visible = false;
            NUM_PERF_POW_TARGET_10.Visible = false;
            NUM_PERF_POW_TARGET_11.Visible = false;
            NUM_PERF_POW_TARGET_12.Visible = false;
            NUM_PERF_POW_TARGET_13.Visible = false;
            NUM_PERF_POW_TARGET_14.Visible = false;
            NUM_PERF_POW_TARGET_15.Visible = false;
        }

        private void NUM_PERF_POW_TARGET_0_ValueChanged(object sender, EventArgs e)
        {
            // The range check runs only in CERTI_CW mode, when no DUT data is loading and no test
            // is running. The parameters are saved on every value change, including while DUT data
            // is being loaded.
            if ((gOpeningDutDataflag == 0) && CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")  && (gAtest_flag == 0))
            check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_0, NUM_PERF_SENS_POW_CRI_POW_MIN_0, NUM_PERF_SENS_POW_CRI_POW_MAX_0);
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_1_ValueChanged(object sender, EventArgs e)
        {
            // Same range-check guard as target 0, using the min and max controls numbered 1.
            if ((gOpeningDutDataflag == 0) && CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW") && (gAtest_flag == 0))
            check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_1, NUM_PERF_SENS_POW_CRI_POW_MIN_1, NUM_PERF_SENS_POW_CRI_POW_MAX_1);
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_2_ValueChanged(object sender, EventArgs e)
        {
            // Same range-check guard as target 0, using the min and max controls numbered 2.
            if ((gOpeningDutDataflag == 0) && CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW") && (gAtest_flag == 0))
            check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_2, NUM_PERF_SENS_POW_CRI_POW_MIN_2, NUM_PERF_SENS_POW_CRI_POW_MAX_2);
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_3_ValueChanged(object sender, EventArgs e)
        {
            // Same range-check guard as target 0, using the min and max controls numbered 3.
            if ((gOpeningDutDataflag == 0) & CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW") && (gAtest_flag == 0))
            check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_3, NUM_PERF_SENS_POW_CRI_POW_MIN_3, NUM_PERF_SENS_POW_CRI_POW_MAX_3);
            save_prv_perf_params();
        }

       
    }
}
