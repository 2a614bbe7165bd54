/*
 * Keeps the performance tab's test-selection checkboxes and its summary state in step: eight RX1
 * data-rate boxes, eight RX2 data-rate boxes and fifteen TX-power-index boxes. Each checkbox
 * handler first refreshes its group's header panel colour, master checkbox and the selected-item
 * count. It then routes to rx1_perf_dr_click or rx2_perf_dr_click, which set the shared Module1
 * report selection (0 RX1, 1 RX2, 2 TX power) and item index, and then reposition the channel
 * mask, chart panels and graphs. Module1 flags (gOpeningDutDataflag, gAtest_flag,
 * gPerfRx1CheckChanging/gPerfRx2CheckChanging) decide whether a click only updates the counters or
 * also switches the view. The current report's parameters are saved by save_prv_perf_params before
 * gPerfTestReportSel changes.
 */
namespace LoRa
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using Microsoft.Office.Interop.Word;
  using Word = Microsoft.Office.Interop.Word;

  using Newtonsoft.Json.Linq;
  using System.Runtime.CompilerServices;
  using static Module1;
  using System.Drawing.Printing;
  using Font = System.Drawing.Font;
  using OpenTK.Graphics.OpenGL;
  using OpenTK;

  public partial class Form1 : Form
  {
        /// <summary>
        /// Counts the boxes that are both checked and visible across all 31 selection checkboxes
        /// and stores the result in Module1.gPerfSelectedImemCnt. For example, three checked RX1
        /// boxes plus two checked TX boxes, one of them hidden, gives 4. The label reads "Selected
        /// : N" when gAtest_flag is 0. Otherwise it reads "Testing : i/N", where i is
        /// gPerfTestingImemCnt, which this method only reads.
        /// </summary>
        private void count_Perf_test_items()
        {
            // Order is irrelevant for counting, but a checkbox missing from this array is never
            // counted in the label.
            System.Windows.Forms.CheckBox[] perfItems =
            {
                CK_PERF_RX1_DR0, CK_PERF_RX1_DR1, CK_PERF_RX1_DR2, CK_PERF_RX1_DR3,
                CK_PERF_RX1_DR4, CK_PERF_RX1_DR5, CK_PERF_RX1_DR6, CK_PERF_RX1_DR7,
                CK_PERF_RX2_DR0, CK_PERF_RX2_DR1, CK_PERF_RX2_DR2, CK_PERF_RX2_DR3,
                CK_PERF_RX2_DR4, CK_PERF_RX2_DR5, CK_PERF_RX2_DR6, CK_PERF_RX2_DR7,
                CK_PERF_TXP_IDX_0, CK_PERF_TXP_IDX_1, CK_PERF_TXP_IDX_2, CK_PERF_TXP_IDX_3,
                CK_PERF_TXP_IDX_4, CK_PERF_TXP_IDX_5, CK_PERF_TXP_IDX_6, CK_PERF_TXP_IDX_7,
                CK_PERF_TXP_IDX_8, CK_PERF_TXP_IDX_9, CK_PERF_TXP_IDX_10, CK_PERF_TXP_IDX_11,
                CK_PERF_TXP_IDX_12, CK_PERF_TXP_IDX_13, CK_PERF_TXP_IDX_14
            };

            Module1.gPerfSelectedImemCnt = 0;
            foreach (System.Windows.Forms.CheckBox item in perfItems)
            {
                // A box that stays checked after being hidden by the current configuration is left
                // out, so hidden selections do not inflate the count.
                if (item.Checked && item.Visible)
                {
                    Module1.gPerfSelectedImemCnt++;
                }
            }

            if (Module1.gAtest_flag == 0)
            {
                LB_PERF_TESTING_CNT.Text = "Selected : " + Module1.gPerfSelectedImemCnt.ToString();
            }
            else
            {
                LB_PERF_TESTING_CNT.Text = "Testing : " + Module1.gPerfTestingImemCnt.ToString() + "/" + Module1.gPerfSelectedImemCnt.ToString();
            }
        }


        /// <summary>
        /// Writes the parameters of the currently selected report back to storage, so it must run
        /// before gPerfTestReportSel is changed. Report 0 saves RX1 first and also saves RX2 when
        /// CK_PERF_PARAM_SYNC is checked. Report 1 does the reverse. Report 2 saves the end-device
        /// or gateway power parameters, chosen by the DUT type label.
        /// </summary>
        private void save_prv_perf_params()
        {
            // No project (name "NONE" or ".\\"), no DUT name, or an empty DUT list text means
            // there is nothing to save to, so the empty branch does nothing.
            if ((PrjData.PrjName.Equals("NONE")) || (PrjData.PrjName.Equals(".\\")) ||
              (PrjData.DutName.Equals("NONE")) || this.CB_DUT_LIST.Text.Length.Equals(0))
            {
            }
            else
            {
                // Saving is skipped while DUT data is being opened, so values being loaded into
                // the controls are not written straight back. It is also skipped unless the
                // performance tab is the selected tab, checked by reference comparison.
                if (((Module1.gOpeningDutDataflag != 1) && ((object)this.TAB_MAIN_MENU.SelectedTab == (object)this.TAB_PERF)))
                {
                    if (Module1.gPerfTestReportSel == 0)
                    {
                        save_perf_rx1_curr_test_params();
                        if (CK_PERF_PARAM_SYNC.Checked)
                        {
                            save_perf_rx2_curr_test_params();
                        }
                    }
                    else if (Module1.gPerfTestReportSel == 1)
                    {
                        save_perf_rx2_curr_test_params();
                        if (CK_PERF_PARAM_SYNC.Checked)
                        {
                            save_perf_rx1_curr_test_params();
                        }
                    }
                    else if (Module1.gPerfTestReportSel == 2)
                    {
                        // Matching is by substring on the type label. A type containing neither
                        // "END DEVICE" nor "GATEWAY" saves nothing for report 2.
                        if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                        {
                            save_perf_curr_edt_pow_test_params();
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            save_perf_curr_gwt_pow_test_params();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the RX1 view in three steps: pick the parameter window for report 0, redraw
        /// the tested graph and text, then set the parameter text and graph selection for report 0.
        /// The argument matches the gPerfTestReportSel value for RX1.
        /// </summary>
        private void show_perf_graph_rx1()
        {
            perf_sel_perf_params_window(0);

            perf_renew_per_tested_graph_and_text();

            set_perf_param_text_and_sel_test_graph_in_perftab(0);
        }

        /// <summary>
        /// Same sequence as show_perf_graph_rx1 for report 1 (RX2).
        /// </summary>
        private void show_perf_graph_rx2()
        {
            perf_sel_perf_params_window(1);

            perf_renew_per_tested_graph_and_text();

            set_perf_param_text_and_sel_test_graph_in_perftab(1);
        }



        /// <summary>
        /// The RX1 handlers record the clicked data-rate label in gLB_CLICKED_DR, which the mask
        /// visibility code tests for "FSK" or "250". They then refresh the group status and, unless
        /// a bulk change or DUT load is in progress, open item N (the DR number) under report 0.
        /// The status refresh runs before the guard, so the header colour and count follow even
        /// bulk changes.
        /// </summary>
        private void CK_PERF_RX1_DR0_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
            check_perf_per_rx1_ck_status();
            // The Module1.gPerfRx1CheckChanging guard keeps programmatic mass checking from
            // triggering a full view switch for every box.
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(0, 0);
            }
        }

        private void CK_PERF_RX1_DR1_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(1, 0);
            }
        }

        private void CK_PERF_RX1_DR2_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(2, 0);
            }
        }

        private void CK_PERF_RX1_DR3_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(3, 0);
            }
        }

        private void CK_PERF_RX1_DR4_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(4, 0);
            }
        }

        private void CK_PERF_RX1_DR5_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(5, 0);
            }
        }

        private void CK_PERF_RX1_DR6_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(6, 0);
            }
        }

        private void CK_PERF_RX1_DR7_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;
            check_perf_per_rx1_ck_status();
            if (Module1.gPerfRx1CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx1_perf_dr_click(7, 0);
            }
        }

        private void CK_EUI_YES_CheckedChanged(object sender, EventArgs e)
        {
            system_set_key_enable_ato_eui();
        }

        /// <summary>
        /// The two chart panels swap places: the PER panel goes to the top at (8,12) and the TX
        /// power panel is pushed down to y=500. show_perf_pow_chart is the exact inverse.
        /// </summary>
        private void show_perf_per_chart()
        {
            Point loc1 = new Point(8, 12);
            PN_PERF_PER_RX.Location = loc1;

            Point loc2 = new Point(8, 500);
            PN_PERF_TX_POWER.Location = loc2;
        }

        private void show_perf_pow_chart()
        {
            Point loc1 = new Point(8, 500);
            PN_PERF_PER_RX.Location = loc1;

            Point loc2 = new Point(8, 12);
            PN_PERF_TX_POWER.Location = loc2;
        }

        /// <summary>
        /// Sets the two TX power titles from the DUT type and the text of LB_RWC5020x. A doubled
        /// "&amp;&amp;" is needed because a WinForms label with mnemonics enabled shows a single
        /// "&amp;" for it.
        /// </summary>
        private void set_perf_pow_test_text()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                // For an end device whose instrument label contains none of "5020A", "5020B" or
                // "5020M", both titles keep their previous text.
                if (LB_RWC5020x.Text.Contains("5020A"))
                {
                    LB_PERF_T_POW_TEST_TITLE.Text = "TX POWER TEST";
                    LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                }
                else if (LB_RWC5020x.Text.Contains("5020B"))
                {
                    LB_PERF_T_POW_TEST_TITLE.Text = "TX POWER && FREQ TEST";
                    // With "5020B" (and likewise "5020M"), CW mode in the mode combo shows power
                    // and frequency, and any other mode shows the power index title.
                    if (CB_PERF_TXPOW_MODE.Text.Contains("CW"))
                    {
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    }
                    else
                    {
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                    }
                }
                else if (LB_RWC5020x.Text.Contains("5020M"))
                {
                    LB_PERF_T_POW_TEST_TITLE.Text = "TX POWER && FREQ TEST";
                    if (CB_PERF_TXPOW_MODE.Text.Contains("CW"))
                    {
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    }
                    else
                    {
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                    }
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                LB_PERF_T_POW_TEST_TITLE.Text = "TX POWER TEST";
                LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
            }
        }
                
        /// <summary>
        /// Moves the single channel-mask panel between hosts. Adding it to another Controls
        /// collection removes it from its former parent. Reports 0 and 1 put it in panel18 at
        /// (11,67) and load the PER end-device mask. Report 2 puts it in panel56 at (11,0) and
        /// loads the power end-device mask. Any other report value leaves it where it is.
        /// </summary>
        private void move_ch_mask_loc()
        {
            if (Module1.gPerfTestReportSel == 0 || Module1.gPerfTestReportSel == 1)
            {
                panel18.Controls.Add(PN_CH_MASK_CK);

                System.Drawing.Point loc = new System.Drawing.Point(11, 67);
                PN_CH_MASK_CK.Location = loc;
                change_target_mask_ck(Module1.gPERF_PER_ED_TARGET_MASK_VAL);
            }
            else if (Module1.gPerfTestReportSel == 2)
            {
                panel56.Controls.Add(PN_CH_MASK_CK);

                System.Drawing.Point loc = new System.Drawing.Point(11, 0);
                PN_CH_MASK_CK.Location = loc;
                change_target_mask_ck(Module1.gPERF_POW_ED_TARGET_MASK_VAL);
            }

            // The same rule is applied again by show_ch_mask_and_rx2_freq_vis_in_perftab on the
            // next line, so that call sets the final visibility.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && (Module1.gPerfTestReportSel == 0))
            {
                BT_TARGET_CH_MASK_FREQ.Visible = true;
            }
            else
            {
                BT_TARGET_CH_MASK_FREQ.Visible = false;
            }

            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }
        /// <summary>
        /// TX power index 0 handler. It refreshes the TX group status (which already recounts),
        /// then acts only when a project and DUT are set and no DUT data is being opened. In manual
        /// mode (gAtest_flag 0) it leaves early while gDisp_thread_flag is set. Otherwise it saves
        /// the previous report before switching to report 2, because saving after the switch would
        /// take the power branch instead. It then recounts.
        /// </summary>
        private void CK_PERF_TXP_IDX_0_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_txpow_ck_status();
            if ((PrjData.PrjName.Equals("NONE")) || (PrjData.PrjName.Equals(".\\")) ||
              (PrjData.DutName.Equals("NONE")) || this.CB_DUT_LIST.Text.Length.Equals(0))
            {
            }
            else if (Module1.gOpeningDutDataflag == 0)
            {
                if (Module1.gAtest_flag == 0)
                {
                    // This return also skips the count_Perf_test_items call below, so the label
                    // relies on the count made inside check_perf_txpow_ck_status.
                    if (Module1.gDisp_thread_flag != 0)
                    {
                        return;
                    }

                    save_prv_perf_params();

                    Module1.gPerfTestReportSel = 2;
                    set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                }

                count_Perf_test_items();
            }
        }

        /// <summary>
        /// Computes a three-state summary of the fifteen TX power boxes: totcnt counts visible
        /// boxes and ckedcnt counts visible checked ones. The header panel turns White when none
        /// are checked, Black when every visible box is checked, and LightGray for a partial
        /// selection. CK_PERF_TX_POW is checked exactly when at least one is checked. For example,
        /// 10 visible with 4 checked gives LightGray with the master checked.
        /// </summary>
        private void check_perf_txpow_ck_status()
        {
            int ckedcnt = 0;
            int totcnt = 0;

            if (CK_PERF_TXP_IDX_0.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_0.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_1.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_1.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_2.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_2.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_3.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_3.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_4.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_4.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_5.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_5.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_6.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_6.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_7.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_7.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_8.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_8.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_9.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_9.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_10.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_10.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_11.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_11.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_12.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_12.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_13.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_13.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_TXP_IDX_14.Visible)
            {
                totcnt++;
                if (CK_PERF_TXP_IDX_14.Checked)
                {
                    ckedcnt++;
                }
            }

            // This also covers the case where no box is visible (both counts 0), which gives
            // White.
            if (ckedcnt == 0)
            {
                Color c = Color.White;
                PN_PERF_TX_POW_CK_TOP.BackColor = c;
                CK_PERF_TX_POW.Checked = false;
            }
            else
            {
                // ckedcnt can never exceed totcnt, so this test is true only when the two are
                // equal.
                if (totcnt <= ckedcnt)
                {
                    Color c = Color.Black;
                    PN_PERF_TX_POW_CK_TOP.BackColor = c;
                }
                else
                {
                    Color c = Color.LightGray;
                    PN_PERF_TX_POW_CK_TOP.BackColor = c;
                }
                CK_PERF_TX_POW.Checked = true;
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Same three-state summary for the eight RX1 data-rate boxes, driving
        /// PN_PERF_PER_RX1_CK_TOP and CK_PERF_SENS_RX1. Here the master box is set before the
        /// colour, and the count is refreshed at the end.
        /// </summary>
        private void check_perf_per_rx1_ck_status()
        {
            int ckedcnt = 0, totcnt = 0;

            if (CK_PERF_RX1_DR0.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR0.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR1.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR1.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR2.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR2.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR3.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR3.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR4.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR4.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR5.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR5.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR6.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR6.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX1_DR7.Visible)
            {
                totcnt++;
                if (CK_PERF_RX1_DR7.Checked)
                {
                    ckedcnt++;
                }
            }
            if (ckedcnt == 0)
            {
                Color c = Color.White;
                PN_PERF_PER_RX1_CK_TOP.BackColor = c;
                CK_PERF_SENS_RX1.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX1.Checked = true;

                if (totcnt <= ckedcnt)
                {
                    Color c = Color.Black;
                    PN_PERF_PER_RX1_CK_TOP.BackColor = c;
                }
                else
                {
                    Color c = Color.LightGray;
                    PN_PERF_PER_RX1_CK_TOP.BackColor = c;
                }
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Same three-state summary for the eight RX2 data-rate boxes, driving
        /// PN_PERF_PER_RX2_CK_TOP and CK_PERF_SENS_RX2.
        /// </summary>
        private void check_perf_per_rx2_ck_status()
        {
            int ckedcnt = 0, totcnt = 0;

            if (CK_PERF_RX2_DR0.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR0.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR1.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR1.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR2.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR2.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR3.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR3.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR4.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR4.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR5.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR5.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR6.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR6.Checked)
                {
                    ckedcnt++;
                }
            }
            if (CK_PERF_RX2_DR7.Visible)
            {
                totcnt++;
                if (CK_PERF_RX2_DR7.Checked)
                {
                    ckedcnt++;
                }
            }
            if (ckedcnt == 0)
            {
                Color c = Color.White;
                PN_PERF_PER_RX2_CK_TOP.BackColor = c;
                CK_PERF_SENS_RX2.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX2.Checked = true;
                if (totcnt <= ckedcnt)
                {
                    Color c = Color.Black;
                    PN_PERF_PER_RX2_CK_TOP.BackColor = c;
                }
                else
                {
                    Color c = Color.LightGray;
                    PN_PERF_PER_RX2_CK_TOP.BackColor = c;
                }
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Narrows both end-device target masks to the bits allowed by NUM_PERF_CH_MASK. The
        /// decimal is cast to int, which drops any fraction. For example, a target of 0xFF ANDed
        /// with 0x0F leaves 0x0F. The gateway masks are used as stored and are not narrowed. Only
        /// reports 0 and 2 apply a mask; report 1 changes nothing here before the visibility pass.
        /// </summary>
        private void show_ch_mask_ato_dr()
        {
            decimal maskVal = NUM_PERF_CH_MASK.Value;
            gPERF_PER_ED_TARGET_MASK_VAL = gPERF_PER_ED_TARGET_MASK_VAL & (int)maskVal;

            gPERF_POW_ED_TARGET_MASK_VAL = gPERF_POW_ED_TARGET_MASK_VAL & (int)NUM_PERF_CH_MASK.Value;

            // The trace line goes only to the visible debug text box.
            if (RTB_MY.Visible)
            {
                RTB_MY.AppendText($"show_ch_mask_ato_dr();  calling set_target_mask_ck_enables_n_value_set()\n");
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if (Module1.gPerfTestReportSel == 0)
                {
                    set_target_mask_ck_enables_n_value_set(1, gPERF_PER_ED_TARGET_MASK_VAL);
                }
                else if (Module1.gPerfTestReportSel == 2)
                {
                    set_target_mask_ck_enables_n_value_set(1, gPERF_POW_ED_TARGET_MASK_VAL);
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (Module1.gPerfTestReportSel == 0)
                {
                    set_target_mask_ck_enables_n_value_set(1, gPERF_PER_GW_TARGET_MASK_VAL);
                }
                else if (Module1.gPerfTestReportSel == 2)
                {
                    set_target_mask_ck_enables_n_value_set(1, gPERF_POW_GW_TARGET_MASK_VAL);
                }
            }

            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }

        /// <summary>
        /// Handles a click on an RX1 data-rate box. In manual mode with a valid project, it records
        /// the report and item index, then rebuilds the view in order: parameter text and graph,
        /// mask placement, PER chart on top, test parameters for the item, status bar, and RX1
        /// graph. In automatic mode only the count is refreshed. The early return for a missing
        /// project skips the count as well.
        /// </summary>
        private void rx1_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();
            if (Module1.gAtest_flag == 0)
            {
                //개별 양산 테스트.
                if ((PrjData.PrjName.Equals("NONE"))
                || (PrjData.PrjName.Equals(".\\")) ||
                     (PrjData.DutName.Equals("NONE"))
                  || this.CB_DUT_LIST.Text.Length.Equals(0))
                {
                    return;
                }
                // These globals must be set first, because move_ch_mask_loc and
                // show_ch_mask_and_rx2_freq_vis_in_perftab read gPerfTestReportSel to pick the
                // mask panel and visibility.
                Module1.gPerfTestReportSel = report_idx;
                Module1.gPerfPerTestItemIdx = test_idx;

                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);

                //'체크 마스크.
                move_ch_mask_loc();
                //'PER 그래프 출력.
                show_perf_per_chart();
                // The item index selects which parameter set is loaded: 0 to 7 come from the RX1
                // handlers and 8 onward from the RX2 handlers.
                perf_renew_test_params(Module1.gPerfPerTestItemIdx);

                set_config_display_status_bar();
                show_perf_graph_rx1();
            }

            count_Perf_test_items();
        }

        /// <summary>
        /// Mirror of rx1_perf_dr_click for RX2. It follows the same order and guards and ends in
        /// the RX2 graph; report 1 also shows the RX2 frequency panel.
        /// </summary>
        private void rx2_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();

            if (Module1.gAtest_flag == 0)
            {
                //개별 양산 테스트.
                if ((PrjData.PrjName.Equals("NONE"))
                 || (PrjData.PrjName.Equals(".\\")) ||
                    (PrjData.DutName.Equals("NONE"))
                 || this.CB_DUT_LIST.Text.Length.Equals(0))
                {
                    return;
                }

                Module1.gPerfTestReportSel = report_idx;
                Module1.gPerfPerTestItemIdx = test_idx;

                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                //'체크 마스크.
                move_ch_mask_loc();

                //'PER 그래프 출력.
                show_perf_per_chart();
                perf_renew_test_params(Module1.gPerfPerTestItemIdx);

                set_config_display_status_bar();
                show_perf_graph_rx2();
            }

            count_Perf_test_items();
        }

        /// <summary>
        /// Decides which of the mask panel, RX2 frequency panel and TX DR panel are shown. For end
        /// devices, report 0 hides the RX2 frequency panel, and the mask is hidden for Class B,
        /// Class C and regions whose label contains US, AU or CN. Otherwise the mask shows unless
        /// the clicked DR label contains "FSK" or "250". Report 1 shows the RX2 frequency panel and
        /// hides the mask.
        /// </summary>
        private void show_ch_mask_and_rx2_freq_vis_in_perftab()
        {
            // This test uses the shorter substring "END", while the button rule below needs "END
            // DEVICE".
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                PN_PERF_TXPOW_DR.Visible = true;
                if (Module1.gPerfTestReportSel == 0)
                {
                    PN_PERF_ED_RX2_FREQ.Visible = false;

                    // Class B
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        PN_CH_MASK_CK.Visible = false;
                    }
                    // Class C
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        PN_CH_MASK_CK.Visible = false;
                    }
                    // 특수 국가에서는 DR 선택에 무관하게 Improved mask로 시험
                    else if ((LB_CFG_REGION.Text.Contains("US")) || (LB_CFG_REGION.Text.Contains("AU")) || (LB_CFG_REGION.Text.Contains("CN")))
                    {
                        PN_CH_MASK_CK.Visible = false;
                    }
                    else
                    {
                        // For example, a clicked label containing "FSK" hides the mask, and its
                        // checkbox values are still reloaded from the PER target.
                        PN_CH_MASK_CK.Visible = (!this.gLB_CLICKED_DR.Text.Contains("FSK") && !this.gLB_CLICKED_DR.Text.Contains("250"));
                        change_target_mask_ck(gPERF_PER_ED_TARGET_MASK_VAL);
                    }
                }
                else if (Module1.gPerfTestReportSel == 1)
                {
                    PN_PERF_ED_RX2_FREQ.Visible = true;
                    PN_CH_MASK_CK.Visible = false;
                }
                else if (Module1.gPerfTestReportSel == 2)
                {
                    // For report 2 the same regions hide the mask. Otherwise it is hidden when the
                    // TX DR combo contains "FSK" or "250", or the mode contains "CW", and the
                    // power mask values are reloaded in every case.
                    if ((LB_CFG_REGION.Text.Contains("US")) || (LB_CFG_REGION.Text.Contains("AU")) || (LB_CFG_REGION.Text.Contains("CN")))
                    {
                        PN_CH_MASK_CK.Visible = false;
                    }
                    else
                    {
                        PN_CH_MASK_CK.Visible = ((!this.CB_PERF_TXPOW_DR.Text.Contains("FSK") && !this.CB_PERF_TXPOW_DR.Text.Contains("250")) && (!this.CB_PERF_TXPOW_MODE.Text.Contains("CW")));
                    }
                    //'CW 모드에서는 FSK 설정이 있을수 있음.
                    change_target_mask_ck(gPERF_POW_ED_TARGET_MASK_VAL);
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // A gateway shows none of the three panels, whatever the report.
                PN_CH_MASK_CK.Visible = false;
                PN_PERF_ED_RX2_FREQ.Visible = false;
                PN_PERF_TXPOW_DR.Visible = false;
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && (Module1.gPerfTestReportSel == 0))
            {
                BT_TARGET_CH_MASK_FREQ.Visible = true;
            }
            else
            {
                BT_TARGET_CH_MASK_FREQ.Visible = false;
            }
        }
                
        /// <summary>
        /// The RX2 handlers map DR number N to item index 8+N under report 1 and are guarded by
        /// gPerfRx2CheckChanging. gLB_CLICKED_DR is left as it is, and report 1 hides the mask
        /// panel without consulting it.
        /// </summary>
        private void CK_PERF_RX2_DR0_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if (Module1.gPerfRx2CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx2_perf_dr_click(8, 1);
            }
        }

        private void CK_PERF_RX2_DR1_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if (Module1.gPerfRx2CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx2_perf_dr_click(9, 1);
            }
        }

        private void CK_PERF_RX2_DR2_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if (Module1.gPerfRx2CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx2_perf_dr_click(10, 1);
            }
        }

        private void CK_PERF_RX2_DR3_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if (Module1.gPerfRx2CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx2_perf_dr_click(11, 1);
            }
        }

        private void CK_PERF_RX2_DR4_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if (Module1.gPerfRx2CheckChanging == 0 && Module1.gOpeningDutDataflag == 0)
            {
                rx2_perf_dr_click(12, 1);
            }
        }
    }
}
