/*
 * Adjusts the region-dependent controls of the LoRa test form: which per-data-rate rows of the
 * performance test are shown, the ranges and values of the beacon and ping frequency spinners, the
 * data-rate combo lists, the channel-mask limits and defaults, and the operator list. Nearly every
 * decision is a substring test on label texts such as LB_CFG_REGION, LB_CFG_DUT_TYPE and
 * GRB_PERF_TEST_PARAM, so those labels must already hold the current configuration when these
 * methods run. In each if/else-if chain the first matching substring wins. Several methods write
 * Module1 static fields together with the controls, and some raise a Module1 flag only while
 * controls are being changed.
 */
using System;
using System.Security.Authentication.ExtendedProtection;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// title_chararr is read as an array of pointers to zero-terminated sbyte strings. Entries
        /// 0 to max(num_rx1, num_rx2)-1 are read, at most 8, so the caller must supply that many
        /// valid pointers. RX1 rows are handled for every DUT type, but RX2 rows only for an end
        /// device. The test-parameter panels and graph check boxes are then derived from those row
        /// states.
        /// </summary>
        unsafe private void set_perf_rx1_rx2_test_vis(sbyte** title_chararr, int num_rx1, int num_rx2)
        {
            // Compared with CK_PERF_PARAM_SYNC.Checked below, so that branch runs exactly when the
            // sync box is checked.
            bool I18n = true;

            // Resets DR0 to DR4 panels and RX1 check boxes to visible. No later RX1 step hides
            // these five rows, so with num_rx1 = 3 the DR3 and DR4 check boxes stay visible and
            // their labels keep their earlier text and visibility.
            PN_TEST_PARMS_DR0.Visible = true;
            CK_PERF_RX1_DR0.Visible = true;
            PN_TEST_PARMS_DR1.Visible = true;
            CK_PERF_RX1_DR1.Visible = true;
            PN_TEST_PARMS_DR2.Visible = true;
            CK_PERF_RX1_DR2.Visible = true;
            PN_TEST_PARMS_DR3.Visible = true;
            CK_PERF_RX1_DR3.Visible = true;
            PN_TEST_PARMS_DR4.Visible = true;
            CK_PERF_RX1_DR4.Visible = true;
            // Restores the default DR6 title, which the IN-region branch below may change to
            // "DR7".
            LB_PERF_TEST_ITEM_TITLE_DR6.Text = "DR6";
            // Row n is shown and titled from entry n when num_rx1 > n. Example: num_rx1 = 6 shows
            // DR0 to DR5 and hides DR6 and DR7.
            if (num_rx1 > 0)
            {
                CK_PERF_RX1_DR0.Visible = true;
                LB_PERF_RX1_DR0.Visible = true;
                LB_PERF_RX1_DR0.Text = new String(*title_chararr);
            }
            if (num_rx1 > 1)
            {
                CK_PERF_RX1_DR1.Visible = true;
                LB_PERF_RX1_DR1.Visible = true;
                LB_PERF_RX1_DR1.Text = new String(*(title_chararr + 1));
            }
            if (num_rx1 > 2)
            {
                CK_PERF_RX1_DR2.Visible = true;
                LB_PERF_RX1_DR2.Visible = true;
                LB_PERF_RX1_DR2.Text = new String(*(title_chararr + 2));
            }
            if (num_rx1 > 3)
            {
                CK_PERF_RX1_DR3.Visible = true;
                LB_PERF_RX1_DR3.Visible = true;
                LB_PERF_RX1_DR3.Text = new String(*(title_chararr + 3));
            }
            if (num_rx1 > 4)
            {
                CK_PERF_RX1_DR4.Visible = true;
                LB_PERF_RX1_DR4.Visible = true;
                LB_PERF_RX1_DR4.Text = new String(*(title_chararr + 4));
            }
            // From DR5 upward, a row that is not needed is hidden and also unchecked, so a
            // selection can't remain on a row the user can no longer see.
            if (num_rx1 > 5)
            {
                CK_PERF_RX1_DR5.Visible = true;
                LB_PERF_RX1_DR5.Visible = true;
                LB_PERF_RX1_DR5.Text = new String(*(title_chararr + 5));
            }
            else
            {
                CK_PERF_RX1_DR5.Visible = false;
                CK_PERF_RX1_DR5.Checked = false;
                LB_PERF_RX1_DR5.Visible = false;
            }
            if (num_rx1 > 6)
            {
                CK_PERF_RX1_DR6.Visible = true;
                LB_PERF_RX1_DR6.Visible = true;
                LB_PERF_RX1_DR6.Text = new String(*(title_chararr + 6));
            }
            else
            {
                CK_PERF_RX1_DR6.Visible = false;
                CK_PERF_RX1_DR6.Checked = false;
                LB_PERF_RX1_DR6.Visible = false;
            }
            if (num_rx1 > 7)
            {
                CK_PERF_RX1_DR7.Visible = true;
                LB_PERF_RX1_DR7.Visible = true;
                LB_PERF_RX1_DR7.Text = new String(*(title_chararr + 7));
            }
            else
            {
                CK_PERF_RX1_DR7.Visible = false;
                CK_PERF_RX1_DR7.Checked = false;
                LB_PERF_RX1_DR7.Visible = false;
            }
            // For any other DUT type the RX2 rows keep whatever state they already had. The RX2
            // titles use the same entries of title_chararr as RX1.
            if (this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if (num_rx2 > 0)
                {
                    CK_PERF_RX2_DR0.Visible = true;
                    LB_PERF_RX2_DR0.Visible = true;
                    LB_PERF_RX2_DR0.Text = new String(*title_chararr);
                }
                else
                {
                    CK_PERF_RX2_DR0.Visible = false;
                    CK_PERF_RX2_DR0.Checked = false;
                    LB_PERF_RX2_DR0.Visible = false;
                }
                if (num_rx2 > 1)
                {
                    CK_PERF_RX2_DR1.Visible = true;
                    LB_PERF_RX2_DR1.Visible = true;
                    LB_PERF_RX2_DR1.Text = new String(*(title_chararr + 1));
                }
                else
                {
                    CK_PERF_RX2_DR1.Visible = false;
                    CK_PERF_RX2_DR1.Checked = false;
                    LB_PERF_RX2_DR1.Visible = false;
                }
                if (num_rx2 > 2)
                {
                    CK_PERF_RX2_DR2.Visible = true;
                    LB_PERF_RX2_DR2.Visible = true;
                    LB_PERF_RX2_DR2.Text = new String(*(title_chararr + 2));
                }
                else
                {
                    CK_PERF_RX2_DR2.Visible = false;
                    CK_PERF_RX2_DR2.Checked = false;
                    LB_PERF_RX2_DR2.Visible = false;
                }
                if (num_rx2 > 3)
                {
                    CK_PERF_RX2_DR3.Visible = true;
                    LB_PERF_RX2_DR3.Visible = true;
                    LB_PERF_RX2_DR3.Text = new String(*(title_chararr + 3));
                }
                else
                {
                    CK_PERF_RX2_DR3.Visible = false;
                    CK_PERF_RX2_DR3.Checked = false;
                    LB_PERF_RX2_DR3.Visible = false;
                }
                if (num_rx2 > 4)
                {
                    CK_PERF_RX2_DR4.Visible = true;
                    LB_PERF_RX2_DR4.Visible = true;
                    LB_PERF_RX2_DR4.Text = new String(*(title_chararr + 4));
                }
                else
                {
                    CK_PERF_RX2_DR4.Visible = false;
                    CK_PERF_RX2_DR4.Checked = false;
                    LB_PERF_RX2_DR4.Visible = false;
                }
                if (num_rx2 > 5)
                {
                    CK_PERF_RX2_DR5.Visible = true;
                    LB_PERF_RX2_DR5.Visible = true;
                    LB_PERF_RX2_DR5.Text = new String(*(title_chararr + 5));
                }
                else
                {
                    CK_PERF_RX2_DR5.Visible = false;
                    CK_PERF_RX2_DR5.Checked = false;
                    LB_PERF_RX2_DR5.Visible = false;
                }
                if (num_rx2 > 6)
                {
                    CK_PERF_RX2_DR6.Visible = true;
                    LB_PERF_RX2_DR6.Visible = true;
                    LB_PERF_RX2_DR6.Text = new String(*(title_chararr + 6));
                }
                else
                {
                    // DR6 and DR7 also hide their parameter panels here. The panel-selection steps
                    // further down may reassign them.
                    CK_PERF_RX2_DR6.Visible = false;
                    CK_PERF_RX2_DR6.Checked = false;
                    LB_PERF_RX2_DR6.Visible = false;
                    PN_TEST_PARMS_DR6.Visible = false;
                }
                if (num_rx2 > 7)
                {
                    CK_PERF_RX2_DR7.Visible = true;
                    LB_PERF_RX2_DR7.Visible = true;
                    LB_PERF_RX2_DR7.Text = new String(*(title_chararr + 7));
                }
                else
                {
                    CK_PERF_RX2_DR7.Visible = false;
                    CK_PERF_RX2_DR7.Checked = false;
                    LB_PERF_RX2_DR7.Visible = false;
                    PN_TEST_PARMS_DR7.Visible = false;
                }

                // Applies to any region text containing "IN". RX1 DR7 and RX2 DR7 lose their
                // titles, and when RX2 has more than six rates the DR6 title label reads "DR7".
                if (this.LB_CFG_REGION.Text.Contains("IN"))
                {
                    if (num_rx1 > 6)
                    {
                        LB_PERF_RX1_DR6.Text = new String(*(title_chararr + 6));
                        LB_PERF_RX1_DR7.Text = "";
                    }
                    if (num_rx2 > 6)
                    {
                        LB_PERF_RX2_DR6.Text = new String(*(title_chararr + 6));
                        LB_PERF_TEST_ITEM_TITLE_DR6.Text = "DR7";
                        LB_PERF_RX2_DR7.Text = "";
                    }
                }
            }
            // Four ways to choose which row set drives the parameter panels. For RXC, PING or a
            // gateway, DR4 to DR7 follow the RX1 check boxes and DR0 to DR3 stay visible from the
            // top. A checked sync box makes all eight follow RX2. An end device in RX1 mode
            // follows RX1 like the first case, and any other case follows RX2.
            if (this.GRB_PERF_TEST_PARAM.Text.Contains("(RXC)") || this.GRB_PERF_TEST_PARAM.Text.Contains("(PING)")
                || this.LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                PN_TEST_PARMS_DR4.Visible = CK_PERF_RX1_DR4.Visible;
                PN_TEST_PARMS_DR5.Visible = CK_PERF_RX1_DR5.Visible;
                PN_TEST_PARMS_DR6.Visible = CK_PERF_RX1_DR6.Visible;
                PN_TEST_PARMS_DR7.Visible = CK_PERF_RX1_DR7.Visible;
            }
            else if (CK_PERF_PARAM_SYNC.Checked == I18n)
            {
                // All eight panels mirror the RX2 check boxes, so an end-device RX2 count of 3
                // leaves only DR0 to DR2 panels shown.
                PN_TEST_PARMS_DR0.Visible = CK_PERF_RX2_DR0.Visible;
                PN_TEST_PARMS_DR1.Visible = CK_PERF_RX2_DR1.Visible;
                PN_TEST_PARMS_DR2.Visible = CK_PERF_RX2_DR2.Visible;
                PN_TEST_PARMS_DR3.Visible = CK_PERF_RX2_DR3.Visible;
                PN_TEST_PARMS_DR4.Visible = CK_PERF_RX2_DR4.Visible;
                PN_TEST_PARMS_DR5.Visible = CK_PERF_RX2_DR5.Visible;
                PN_TEST_PARMS_DR6.Visible = CK_PERF_RX2_DR6.Visible;
                PN_TEST_PARMS_DR7.Visible = CK_PERF_RX2_DR7.Visible;
            }
            else if ((LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && GRB_PERF_TEST_PARAM.Text.Contains("(RX1)")))
            {
                // Same mapping as the first case: only DR4 to DR7 follow RX1, and DR0 to DR3 keep
                // the visible state set at the top.
                PN_TEST_PARMS_DR4.Visible = CK_PERF_RX1_DR4.Visible;
                PN_TEST_PARMS_DR5.Visible = CK_PERF_RX1_DR5.Visible;
                PN_TEST_PARMS_DR6.Visible = CK_PERF_RX1_DR6.Visible;
                PN_TEST_PARMS_DR7.Visible = CK_PERF_RX1_DR7.Visible;
            }
            else
            {
                // Default case, identical to the sync branch.
                PN_TEST_PARMS_DR0.Visible = CK_PERF_RX2_DR0.Visible;
                PN_TEST_PARMS_DR1.Visible = CK_PERF_RX2_DR1.Visible;
                PN_TEST_PARMS_DR2.Visible = CK_PERF_RX2_DR2.Visible;
                PN_TEST_PARMS_DR3.Visible = CK_PERF_RX2_DR3.Visible;
                PN_TEST_PARMS_DR4.Visible = CK_PERF_RX2_DR4.Visible;
                PN_TEST_PARMS_DR5.Visible = CK_PERF_RX2_DR5.Visible;
                PN_TEST_PARMS_DR6.Visible = CK_PERF_RX2_DR6.Visible;
                PN_TEST_PARMS_DR7.Visible = CK_PERF_RX2_DR7.Visible;
            }
            // Graph check boxes follow the RX2 rows while the RX2 test panel is shown, and
            // otherwise follow the parameter panels chosen above.
            if (PN_PERF_RX2_TEST.Visible)
            {
                CK_GRH_DR0.Visible = CK_PERF_RX2_DR0.Visible;
                CK_GRH_DR1.Visible = CK_PERF_RX2_DR1.Visible;
                CK_GRH_DR2.Visible = CK_PERF_RX2_DR2.Visible;
                CK_GRH_DR3.Visible = CK_PERF_RX2_DR3.Visible;
                CK_GRH_DR4.Visible = CK_PERF_RX2_DR4.Visible;
                CK_GRH_DR5.Visible = CK_PERF_RX2_DR5.Visible;
                CK_GRH_DR6.Visible = CK_PERF_RX2_DR6.Visible;
                CK_GRH_DR7.Visible = CK_PERF_RX2_DR7.Visible;
            }
            else
            {
                CK_GRH_DR0.Visible = PN_TEST_PARMS_DR0.Visible;
                CK_GRH_DR1.Visible = PN_TEST_PARMS_DR1.Visible;
                CK_GRH_DR2.Visible = PN_TEST_PARMS_DR2.Visible;
                CK_GRH_DR3.Visible = PN_TEST_PARMS_DR3.Visible;
                CK_GRH_DR4.Visible = PN_TEST_PARMS_DR4.Visible;
                CK_GRH_DR5.Visible = PN_TEST_PARMS_DR5.Visible;
                CK_GRH_DR6.Visible = PN_TEST_PARMS_DR6.Visible;
                CK_GRH_DR7.Visible = PN_TEST_PARMS_DR7.Visible;
            }
            // Every visible graph box is checked and every hidden one unchecked, so earlier graph
            // selections are discarded on each call.
            CK_GRH_DR0.Checked = CK_GRH_DR0.Visible;
            CK_GRH_DR1.Checked = CK_GRH_DR1.Visible;
            CK_GRH_DR2.Checked = CK_GRH_DR2.Visible;
            CK_GRH_DR3.Checked = CK_GRH_DR3.Visible;
            CK_GRH_DR4.Checked = CK_GRH_DR4.Visible;
            CK_GRH_DR5.Checked = CK_GRH_DR5.Visible;
            CK_GRH_DR6.Checked = CK_GRH_DR6.Visible;
            CK_GRH_DR7.Checked = CK_GRH_DR7.Visible;
        }

        /// <summary>
        /// Acts on the current selection, or on text typed next at the caret: light blue background
        /// with black text.
        /// </summary>
        private void make_linefont_impact(RichTextBox RB)
        {
            RB.SelectionBackColor = System.Drawing.Color.LightBlue;
            RB.SelectionColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Highlighted variant with royal blue text on light blue.
        /// </summary>
        private void make_linefont_impactblue(RichTextBox RB)
        {
            RB.SelectionBackColor = System.Drawing.Color.LightBlue;
            RB.SelectionColor = System.Drawing.Color.RoyalBlue;
        }

        /// <summary>
        /// Royal blue text on the box's own background, which removes any highlight.
        /// </summary>
        private void make_linefont_blue(RichTextBox RB)
        {
            RB.SelectionBackColor = RB.BackColor;
            RB.SelectionColor = System.Drawing.Color.RoyalBlue;
        }

        /// <summary>
        /// Resets the selection to black text on the box's background, undoing the other three
        /// styles.
        /// </summary>
        private void make_linefont_unimpact(RichTextBox RB)
        {
            RB.SelectionBackColor = RB.BackColor;
            RB.SelectionColor = System.Drawing.Color.Black;
        }




        /// <summary>
        /// Opens the beacon and ping spinners to the full 0 to 1100 range so a later Value
        /// assignment within that span can't throw ArgumentOutOfRangeException.
        /// </summary>
        private void ext_min_max_class_b_freq()
        {
            Decimal max, min;

            max = 1100;
            min = 0;
            // gChaing_ping_freq is 1 exactly while the four range assignments run and 0
            // afterwards. Any handler triggered by these changes sees 1.
            Module1.gChaing_ping_freq = 1;
            NUM_PROT_BEACON_FREQ.Minimum = min;
            NUM_PROT_BEACON_FREQ.Maximum = max;
            NUM_CFG_PING_FREQ.Minimum = min;
            NUM_CFG_PING_FREQ.Maximum = max;
            Module1.gChaing_ping_freq = 0;
        }


        /// <summary>
        /// Applies a new range and value without tripping the NumericUpDown bounds check on Value,
        /// which throws when the new value lies outside the current range.
        /// </summary>
        private void set_beacon_ping_freq_min_max_val_each(NumericUpDown myNum, decimal min, decimal max, decimal val)
        {
            Decimal MAX, MIN;

            // Widening first matters. A spinner left at EU_4 bounds 400 to 510 would reject val =
            // 868 for EU_8, but at 0 to 1100 it accepts it. A val outside 0 to 1100 still throws.
            MAX = 1100;
            MIN = 0;
            myNum.Minimum = MIN;
            myNum.Maximum = MAX;
            myNum.Value = val;
            // The final bounds are applied after the value. If val falls outside min..max, the
            // control pulls Value to the nearer bound.
            myNum.Minimum = min;
            myNum.Maximum = max;
        }

        /// <summary>
        /// Chooses one min, max and value from the region label and applies them to the three ping
        /// spinners, the three beacon spinners and both protocol spinners.
        /// </summary>
        private void set_beacon_freq_min_max()
        {
            Decimal max, min, val;

            double EU8first, EU8last, EU4first, EU4last, offset;

            // Bounds in use: the EU_8-style range is 862 to 960, the EU_4-style range is 400 to
            // 510, and US, AU and CN start at 0.
            EU8first = 862.0;
            EU8last = 960.0;
            EU4first = 400.0;
            EU4last = 510.0;
            offset = 0.0;

            // Opens NUM_PROT_BEACON_FREQ and NUM_CFG_PING_FREQ first. The per-spinner helper
            // widens each control again anyway.
            ext_min_max_class_b_freq();

            // If no region substring matches, min, max and value all stay 0 and every spinner is
            // pinned to 0.
            min = 0;
            max = 0;
            val = 0;

            // "EU_8" and "EU_4" are tested before the shorter codes. Example: "CN" gives 0 to 510
            // with gPingFreq_CN, and "US" gives 0 to 960 with gPingFreq_US.
            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_EU8;
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                min = (decimal)EU4first;
                max = (decimal)EU4last;
                val = (decimal)Module1.gPingFreq_EU4;
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                min = (decimal)offset;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_US;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                min = (decimal)offset;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_AU;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_KR;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                min = (decimal)offset;
                max = (decimal)EU4last;
                val = (decimal)Module1.gPingFreq_CN;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_IN;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_AS;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_RU;
            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_KZ;
            }
            else if (LB_CFG_REGION.Text.Contains("IL"))
            {
                min = (decimal)EU8first;
                max = (decimal)EU8last;
                val = (decimal)Module1.gPingFreq_IL;
            }

            // The one region value, from gPingFreq_*, seeds both ping and beacon spinners.
            set_beacon_ping_freq_min_max_val_each(NUM_CFG_PING_FREQ, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_1_PING_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_2_PING_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_3_PING_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(NUM_PROT_BEACON_FREQ, min, max, val);

            set_beacon_ping_freq_min_max_val_each(MAC_1_BEACON_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_2_BEACON_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_3_BEACON_FREQ_NUM, min, max, val);
        }

        /// <summary>
        /// Fills the gateway data-rate combos for the given region. Nothing changes while
        /// gAtest_flag is nonzero.
        /// </summary>
        private void set_gw_dr_list(int region)
        {
            if (Module1.gAtest_flag == 0)
            {
                // The uplink DR and TX-power combos get 0 as the last argument, while the beacon,
                // ping and both RX2 combos get 1.
                setup_region_gw_dr(CB_PROT_GWT_UL_DR, region, 0);

                setup_region_gw_dr(CB_PERF_TXPOW_DR, region, 0);
                setup_region_gw_dr(CB_PROT_BEACON_DR, region, 1);
                setup_region_gw_dr(CB_PROT_BEACON_PING_DR, region, 1);
                setup_region_gw_dr(CB_PROT_RX2_DR, region, 1);
                setup_region_gw_dr(CB_CFG_RX2_DR, region, 1);
            }
        }


        /// <summary>
        /// Fills the end-device data-rate combos, gated on gAtest_flag like set_gw_dr_list. The
        /// RX2, beacon and TX-power combos are shared with that method, so whichever of the two
        /// runs last decides their content.
        /// </summary>
        private void set_edt_dr_list(int region, int num_ed_rx1_dr, int num_ed_rx2_dr, int ping_dr_idx, int rejoin_dr_idx, int rx2_idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                // LinkADR, ping and force-rejoin combos use the RX1 rate count. Rejoin combos take
                // rejoin_dr_idx, and the others take ping_dr_idx.
                setup_region_edt_dr(MAC_1_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_2_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_3_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_1_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_2_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_3_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_1_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);
                setup_region_edt_dr(MAC_2_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);
                setup_region_edt_dr(MAC_3_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);

                // RX2, beacon, ping-slot, TX-power and FUOTA combos use the RX2 rate count.
                setup_region_edt_dr(CB_PROT_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(CB_CFG_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(CB_PROT_BEACON_DR, region, num_ed_rx2_dr, ping_dr_idx);
                setup_region_edt_dr(CB_PROT_BEACON_PING_DR, region, num_ed_rx2_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_1_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(MAC_2_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(MAC_3_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                // Unlike the others, the index here is read from get_current_ul_dr_index() at the
                // moment of the call.
                setup_region_edt_dr(CB_PERF_TXPOW_DR, region, num_ed_rx2_dr, get_current_ul_dr_index());
                setup_region_edt_dr(CB_FUOTA_DL_DR, region, num_ed_rx2_dr, ping_dr_idx);
            }
        }

        /// <summary>
        /// Sets the channel-mask limit of the three LinkADR spinners: 0xFFFF (65535) for US or AU,
        /// and 0xFF (255) for other regions.
        /// </summary>
        private void update_link_adr_mask_max()
        {
            int MAC_CH_MASK_MAX = 0xFFFF;
            int MAC_CH_MASK_MAX_OTHER = 0xFF;
            // In this branch only the Maximum is raised. Current values are left as they are.
            if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
            {
                decimal num;
                num = (decimal)MAC_CH_MASK_MAX;
                MAC_1_LINKADR_NUM_CH_MASK.Maximum = num;
                num = (decimal)MAC_CH_MASK_MAX;
                MAC_2_LINKADR_NUM_CH_MASK.Maximum = num;
                num = (decimal)MAC_CH_MASK_MAX;
                MAC_3_LINKADR_NUM_CH_MASK.Maximum = num;
            }
            else
            {
                decimal num;

                // Values above 255 are cut to 255 before the Maximum is lowered. Example: 0x1234
                // (4660) becomes 255.
                if (MAC_1_LINKADR_NUM_CH_MASK.Value > MAC_CH_MASK_MAX_OTHER)
                {
                    MAC_1_LINKADR_NUM_CH_MASK.Value = (decimal)MAC_CH_MASK_MAX_OTHER;
                }
                else
                {
                    MAC_1_LINKADR_NUM_CH_MASK.Value = MAC_1_LINKADR_NUM_CH_MASK.Value;
                }
                if (MAC_2_LINKADR_NUM_CH_MASK.Value > MAC_CH_MASK_MAX_OTHER)
                {
                    MAC_2_LINKADR_NUM_CH_MASK.Value = (decimal)MAC_CH_MASK_MAX_OTHER;
                }
                else
                {
                    MAC_2_LINKADR_NUM_CH_MASK.Value = MAC_2_LINKADR_NUM_CH_MASK.Value;
                }
                if (MAC_3_LINKADR_NUM_CH_MASK.Value > MAC_CH_MASK_MAX_OTHER)
                {
                    MAC_3_LINKADR_NUM_CH_MASK.Value = (decimal)MAC_CH_MASK_MAX_OTHER;
                }
                else
                {
                    MAC_3_LINKADR_NUM_CH_MASK.Value = MAC_3_LINKADR_NUM_CH_MASK.Value;
                }
                // Lowered only after the values already fit, so no spinner holds a value above its
                // new Maximum.
                num = (decimal)MAC_CH_MASK_MAX_OTHER;
                MAC_1_LINKADR_NUM_CH_MASK.Maximum = num;
                num = (decimal)MAC_CH_MASK_MAX_OTHER;
                MAC_2_LINKADR_NUM_CH_MASK.Maximum = num;
                num = (decimal)MAC_CH_MASK_MAX_OTHER;
                MAC_3_LINKADR_NUM_CH_MASK.Maximum = num;
            }
        }


        /// <summary>
        /// Adds the message and a line break through SetText only when RTB_MY is visible. When it
        /// is hidden the message is dropped.
        /// </summary>
        private void myDebug_msg(string msg)
        {
            if (false == RTB_MY.Visible)
            {
                return;
            }

            // 1105 is passed unchanged to SetText.
            SetText(1105, msg + "\n");
        }
        /// <summary>
        /// Resets the channel-group mask spinners and their Module1 mirrors to defaults for US, AU
        /// or CN. For any other region, nothing is changed.
        /// </summary>
        private void reset_chgrp_mask_default_in_cfgwin()
        {
            int CH_COUNT_MAX_US = 0xFF;
            int CH_COUNT_MIN = 0;
            int CH_COUNT_BIGGER = 1;
            // US and AU defaults: mask 0 = 255, masks 1 to 3 = 0, mask 4 = 1. Each value goes to
            // the spinner and to the matching Module1 field, so both agree.
            if (LB_CFG_REGION.Text.Contains("US"))
            {
                decimal num;
                num = CH_COUNT_MAX_US;
                NUM_RF_CH_MASK_0.Value = num;
                Module1.gChMask_US_0 = CH_COUNT_MAX_US;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_1.Value = num;
                Module1.gChMask_US_1 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_2.Value = num;
                Module1.gChMask_US_2 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_3.Value = num;
                Module1.gChMask_US_3 = CH_COUNT_MIN;
                num = CH_COUNT_BIGGER;
                NUM_RF_CH_MASK_4.Value = num;
                Module1.gChMask_US_4 = CH_COUNT_BIGGER;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                decimal num;
                num = CH_COUNT_MAX_US;
                NUM_RF_CH_MASK_0.Value = num;
                Module1.gChMask_AU_0 = CH_COUNT_MAX_US;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_1.Value = num;
                Module1.gChMask_AU_1 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_2.Value = num;
                Module1.gChMask_AU_2 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_3.Value = num;
                Module1.gChMask_AU_3 = CH_COUNT_MIN;
                num = CH_COUNT_BIGGER;
                NUM_RF_CH_MASK_4.Value = num;
                Module1.gChMask_AU_4 = CH_COUNT_BIGGER;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                // CN uses six masks: mask 0 = 255 and masks 1 to 5 = 0. NUM_RF_CH_MASK_5 is
                // written only in this branch.
                decimal num;
                num = CH_COUNT_MAX_US;
                NUM_RF_CH_MASK_0.Value = num;
                Module1.gChMask_CN_0 = CH_COUNT_MAX_US;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_1.Value = num;
                Module1.gChMask_CN_1 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_2.Value = num;
                Module1.gChMask_CN_2 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_3.Value = num;
                Module1.gChMask_CN_3 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_4.Value = num;
                Module1.gChMask_CN_4 = CH_COUNT_MIN;
                num = CH_COUNT_MIN;
                NUM_RF_CH_MASK_5.Value = num;
                Module1.gChMask_CN_5 = CH_COUNT_MIN;
            }
        }

        /// <summary>
        /// Each region variant runs setup_rf_ch_grp before its update_ch_list_* call, in that
        /// order.
        /// </summary>
        private void setup_region_op_n_ch_eu868()
        {
            setup_rf_ch_grp();
            update_ch_list_eu868();
        }

        private void setup_region_op_n_ch_eu433()
        {
            setup_rf_ch_grp();
            update_ch_list_eu433();
        }
        private void setup_region_op_n_ch_us915()
        {
            setup_rf_ch_grp();
            update_ch_list_us915();
        }
        private void setup_region_op_n_ch_au915()
        {
            setup_rf_ch_grp();
            update_ch_list_au915();
        }
        private void setup_region_op_n_ch_as923()
        {
            setup_rf_ch_grp();
            update_ch_list_as923();
        }
        private void setup_region_op_n_ch_kr920()
        {
            setup_rf_ch_grp();
            update_ch_list_kr920();
        }
        private void setup_region_op_n_ch_cn470()
        {
            setup_rf_ch_grp();
            update_ch_list_cn470();
        }
        private void setup_region_op_n_ch_in865()
        {
            setup_rf_ch_grp();
            update_ch_list_in865();
        }
        private void setup_region_op_n_ch_ru864()
        {
            setup_rf_ch_grp();
            update_ch_list_ru864();
        }
        private void setup_region_op_n_ch_kz865()
        {
            setup_rf_ch_grp();
            update_ch_list_kz865();
        }

        //IL917
        private void setup_region_op_n_ch_il917()
        {
            setup_rf_ch_grp();
            update_ch_list_il917();
        }

        /// <summary>
        /// Rebuilds the operator combo for AS, CN or KR and copies the final choice into
        /// LB_CFG_LORA_OP. For other regions the list is left as it is and only the label is
        /// refreshed.
        /// </summary>
        private void setup_operator_ato_region_version()
        {

            // gSetting_Ch_Group is 1 only while the list is rebuilt and 0 afterwards, so handlers
            // that fire from the Clear, Add or index changes see 1.
            Module1.gSetting_Ch_Group = 1;
            int pop;
            // Saved before Clear, which drops the selection. A value of -1, meaning nothing
            // selected, passes the bound check later and leaves the combo unselected.
            pop = CB_OPERATOR.SelectedIndex;
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                // AS offers only "LoRaWAN".
                CB_OPERATOR.Items.Clear();
                CB_OPERATOR.Items.Add("LoRaWAN");
                CB_OPERATOR.SelectedIndex = 0;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                // CN offers "ICA" only when the version label contains 1.0.2 or 1.0.3. Other
                // versions get "LoRaWAN" alone.
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                {
                    CB_OPERATOR.Items.Clear();
                    CB_OPERATOR.Items.Add("LoRaWAN");
                    CB_OPERATOR.Items.Add("ICA");
                    // The old index is kept if it still fits the new list. Example: a saved 1
                    // survives in the two-item list.
                    if (pop < CB_OPERATOR.Items.Count)
                    {
                        CB_OPERATOR.SelectedIndex = pop;
                    }
                    else
                    {
                        CB_OPERATOR.SelectedIndex = 0;
                    }

                    // set_cb_idx runs with gChinaOp after the index is restored.
                    set_cb_idx(CB_OPERATOR, Module1.gChinaOp);
                }
                else
                {
                    CB_OPERATOR.Items.Clear();
                    CB_OPERATOR.Items.Add("LoRaWAN");
                    CB_OPERATOR.SelectedIndex = 0;

                    set_cb_idx(CB_OPERATOR, Module1.gChinaOp);
                }
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                CB_OPERATOR.Items.Clear();
                CB_OPERATOR.Items.Add("LoRaWAN");
                CB_OPERATOR.Items.Add("SKT");
                if (pop < CB_OPERATOR.Items.Count)
                {
                    CB_OPERATOR.SelectedIndex = pop;
                }
                else
                {
                    CB_OPERATOR.SelectedIndex = 0;
                }

                set_cb_idx(CB_OPERATOR, Module1.gKoreaOp);
            }
            // Reads the combo text after all the index changes, so the label shows the final
            // selection.
            LB_CFG_LORA_OP.Text = CB_OPERATOR.Text;
            // Cleared only after the label update.
            Module1.gSetting_Ch_Group = 0;
        }
    }
}
