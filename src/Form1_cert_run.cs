/*
 * Implements part of the main form: the handlers for the regional certification-test buttons, a
 * check that the key fields needed by the chosen activation mode and LoRaWAN version are filled
 * in, and the layout of the performance-test panels, labels and charts. Each run button refuses to
 * start while gDisp_thread_flag is 1; otherwise it passes itself to prepare_and_run_cert_test. The
 * chart helpers keep each panel's X position and show or hide it by moving it to Y 3 or off-screen
 * to a negative Y. Shared fields such as gPerfPerTestItemIdx, gAtest_flag and gPerfTestReportSel
 * decide which chart, checkbox labels and parameter-group title appear.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

using static Module1;

using Microsoft.Office.Interop.Word;

namespace LoRa
{
    #region Form1
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns -1 when every key field required by the selected activation mode (OTAA or ABP)
        /// and version family (1.0.x or 1.1) holds text. Otherwise it returns a code for one empty
        /// field. Each later check overwrites CurItem, so the code is for the last empty field in
        /// check order, not the first. The same code always means the same text box: 0 app key, 1
        /// device address, 2 device EUI, 4 TB_KEY_VALUE_APPS, 6 TB_KEY_VALUE_NWK, 7 join EUI.
        /// </summary>
        private int verify_keys()
        {
            // Stays -1 when nothing is missing. It also stays -1 when the mode text contains
            // neither "OTAA" nor "ABP", or the version text matches neither family, because then
            // no field is checked at all.
            int CurItem = -1;
            // The mode and version are matched by substring on the combo-box text, so the exact
            // wording of the combo items decides which branch runs.
            if (CB_OTAA_ABP.Text.Contains("OTAA"))
            {
                // The "1.0." pattern, dot included, matches any 1.0.x version; "1.1" is tested
                // only when this does not match.
                if (CB_LORAWAN_VER.Text.Contains("1.0."))
                {
                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                    {
                        CurItem = 0;
                    }
                    // In OTAA 1.0.x the two EUI fields are required only while CK_EUI_YES is
                    // ticked; unticked, only the app key is checked.
                    if (CK_EUI_YES.Checked == true)
                    {
                        if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                        {
                            CurItem = 2;
                        }
                        // Example: ticked, with the app key and device EUI both empty and the app
                        // EUI filled, CurItem becomes 0 and then 2, so 2 is returned.
                        if (TB_KEY_VALUE_APP_EUI.Text.Length == 0)
                        {
                            CurItem = 3;
                        }
                    }
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1"))
                {
                    // OTAA 1.1 checks four fields in this order. If TB_KEY_VALUE_NWK and
                    // TB_KEY_VALUE_JOIN_EUI are both empty, CurItem goes 6 then 7, and 7 is
                    // returned.
                    if (TB_KEY_VALUE_NWK.Text.Length == 0)
                    {
                        CurItem = 6;
                    }
                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                    {
                        CurItem = 0;
                    }
                    if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                    {
                        CurItem = 2;
                    }
                    if (TB_KEY_VALUE_JOIN_EUI.Text.Length == 0)
                    {
                        CurItem = 7;
                    }
                }

            }
            else if (CB_OTAA_ABP.Text.Contains("ABP"))
            {
                // ABP 1.0.x needs TB_KEY_VALUE_APPS, TB_KEY_VALUE_NWKS and the device address. The
                // address is checked last, so an empty address always wins with code 1.
                if (CB_LORAWAN_VER.Text.Contains("1.0."))
                {
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                    {
                        CurItem = 4;
                    }
                    if (TB_KEY_VALUE_NWKS.Text.Length == 0)
                    {
                        CurItem = 5;
                    }
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                    {
                        CurItem = 1;
                    }
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1"))
                {
                    // ABP 1.1 checks five fields, with TB_KEY_VALUE_APPS last. An empty APPS field
                    // therefore always yields 4, whatever else is empty.
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                    {
                        CurItem = 1;
                    }
                    if (TB_KEY_VALUE_FNWKS.Text.Length == 0)
                    {
                        CurItem = 8;
                    }
                    if (TB_KEY_VALUE_SNWKS.Text.Length == 0)
                    {
                        CurItem = 9;
                    }
                    if (TB_KEY_VALUE_NWKSE.Text.Length == 0)
                    {
                        CurItem = 10;
                    }
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                    {
                        CurItem = 4;
                    }
                }
            }
            // Callers can treat any non-negative value as "a required key is missing" and use the
            // code to find which field.
            return CurItem;
        }
        /// <summary>
        /// Each regional run handler follows the same pattern: it first checks the shared
        /// display-thread flag, then starts the run with itself as the originating button.
        /// </summary>
        private void BT_RUN_EU_CERTI_TEST_Click(object sender, EventArgs e)
        {
            // A value of 1 means a display thread is still busy. The handler only shows the wait
            // popup and returns, so no second test is started on top of it.
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            // The first argument is 0 in every handler here. Only the button passed differs, so
            // prepare_and_run_cert_test must tell the regions apart by that control.
            prepare_and_run_cert_test(0, BT_RUN_EU_CERTI_TEST);
        }
        private void BT_RUN_US_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            prepare_and_run_cert_test(0, BT_RUN_US_CERTI_TEST);
        }
        private void BT_RUN_AS_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            prepare_and_run_cert_test(0, BT_RUN_AS_CERTI_TEST);
        }

        private void BT_RUN_KR_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            prepare_and_run_cert_test(0, BT_RUN_KR_CERTI_TEST);
        }
        private void BT_RUN_IN_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            prepare_and_run_cert_test(0, BT_RUN_IN_CERTI_TEST);
        }
        private void BT_RUN_SKT_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            // This handler passes the control named BT_RUN_SK_CERTI_TEST, not a control named
            // after its own handler.
            prepare_and_run_cert_test(0, BT_RUN_SK_CERTI_TEST);
        }
        /// <summary>
        /// The ALL button uses the same guard and call, handing BT_RUN_ALL_CERTI_TEST to
        /// prepare_and_run_cert_test.
        /// </summary>
        private void BT_RUN_ALL_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            prepare_and_run_cert_test(0, BT_RUN_ALL_CERTI_TEST);
        }
        /// <summary>
        /// Swaps the two parameter panels between X 4 (front slot) and X 285 (second slot), both at
        /// Y 3, and selects the matching chart. A value of 2 chooses the power-test layout; every
        /// other value, including 0 and negatives, chooses the PER layout.
        /// </summary>
        private void perf_sel_perf_params_window(int parm_win)
        {
            Point point3;
            Point point2;
            // The channel-mask control is repositioned before the panels are swapped.
            move_ch_mask_loc();
            // For 2 the power parameters move to X 4 and the PER parameters to X 285; the else
            // branch below does the reverse.
            if (parm_win == 2)
            {
                show_perf_pow_chart();
                Point empty = new Point(285, 3);
                PN_PERF_PER_PARAM.Location = empty;
                point2 = new Point(4, 3);
                PN_PERF_POWER_TEST_PARAM.Location = point2;
            }
            else
            {
                show_perf_per_chart();
                point3 = new Point(4, 3);
                PN_PERF_PER_PARAM.Location = point3;
                point2 = new Point(285, 3);
                PN_PERF_POWER_TEST_PARAM.Location = point2;
            }
        }
        /// <summary>
        /// Stopping a PER run means clearing gProgRunningFlag and then redrawing the tested graph
        /// and text from whatever results exist.
        /// </summary>
        private void set_stop_perf_per(ushort to)
        {
            // The flag is cleared before the redraw, so the refresh already sees the run as
            // stopped.
            gProgRunningFlag = 0;
            perf_renew_per_tested_graph_and_text();
        }
        /// <summary>
        /// Maps a PER test-item index to its label text without the " - Testing" marker that
        /// set_perf_testing_text appends. Indices 0 to 7 are the RX1 DR0 to DR7 labels and 8 to 15
        /// the RX2 DR0 to DR7 labels.
        /// </summary>
        private string get_target_per_str(int test_item)
        {
            string result = null;
            result = "";
            // Example: test_item 10 gives 10 - 8 = 2 in the RX2 block, so LB_PERF_RX2_DR2 is read.
            // Any index outside 0 to 15 matches no case.
            switch (test_item)
            {
                case 0:
                    result = LB_PERF_RX1_DR0.Text.Replace(" - Testing", "");
                    break;
                case 1:
                    result = LB_PERF_RX1_DR1.Text.Replace(" - Testing", "");
                    break;
                case 2:
                    result = LB_PERF_RX1_DR2.Text.Replace(" - Testing", "");
                    break;
                case 3:
                    result = LB_PERF_RX1_DR3.Text.Replace(" - Testing", "");
                    break;
                case 4:
                    result = LB_PERF_RX1_DR4.Text.Replace(" - Testing", "");
                    break;
                case 5:
                    result = LB_PERF_RX1_DR5.Text.Replace(" - Testing", "");
                    break;
                case 6:
                    result = LB_PERF_RX1_DR6.Text.Replace(" - Testing", "");
                    break;
                case 7:
                    result = LB_PERF_RX1_DR7.Text.Replace(" - Testing", "");
                    break;
                case 8:
                    result = LB_PERF_RX2_DR0.Text.Replace(" - Testing", "");
                    break;
                case 9:
                    result = LB_PERF_RX2_DR1.Text.Replace(" - Testing", "");
                    break;
                case 10:
                    result = LB_PERF_RX2_DR2.Text.Replace(" - Testing", "");
                    break;
                case 11:
                    result = LB_PERF_RX2_DR3.Text.Replace(" - Testing", "");
                    break;
                case 12:
                    result = LB_PERF_RX2_DR4.Text.Replace(" - Testing", "");
                    break;
                case 13:
                    result = LB_PERF_RX2_DR5.Text.Replace(" - Testing", "");
                    break;
                case 14:
                    result = LB_PERF_RX2_DR6.Text.Replace(" - Testing", "");
                    break;
                case 15:
                    result = LB_PERF_RX2_DR7.Text.Replace(" - Testing", "");
                    break;
            }
            // An out-of-range index returns an empty string, not null.
            return result;
        }
        /// <summary>
        /// Marks one PER test item as the one running, using the same 0 to 15 index layout as
        /// get_target_per_str. For a valid index it stores the index in gPerfPerTestItemIdx and
        /// reloads that item's parameters. It then appends " - Testing" once to the label and turns
        /// the label green.
        /// </summary>
        private void set_perf_testing_text(int test_idx)
        {
            // An index outside 0 to 15 changes nothing, not even gPerfPerTestItemIdx, so the
            // previously marked item stays current.
            switch (test_idx)
            {
                case 0:
                    // The shared index is updated before perf_renew_test_params runs, so code
                    // reached from that call sees the new item.
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    // The Contains guard stops repeated calls from stacking the marker, which
                    // keeps get_target_per_str's single Replace enough to restore the base text.
                    if (LB_PERF_RX1_DR0.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR0.Text = LB_PERF_RX1_DR0.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR0.ForeColor = Color.Green;
                    break;
                case 1:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR1.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR1.Text = LB_PERF_RX1_DR1.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR1.ForeColor = Color.Green;
                    break;
                case 2:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR2.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR2.Text = LB_PERF_RX1_DR2.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR2.ForeColor = Color.Green;
                    break;
                case 3:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR3.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR3.Text = LB_PERF_RX1_DR3.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR3.ForeColor = Color.Green;
                    break;
                case 4:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR4.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR4.Text = LB_PERF_RX1_DR4.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR4.ForeColor = Color.Green;
                    break;
                case 5:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR5.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR5.Text = LB_PERF_RX1_DR5.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR5.ForeColor = Color.Green;
                    break;
                case 6:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR6.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR6.Text = LB_PERF_RX1_DR6.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR6.ForeColor = Color.Green;
                    break;
                case 7:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX1_DR7.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX1_DR7.Text = LB_PERF_RX1_DR7.Text + " - Testing";
                    }
                    LB_PERF_RX1_DR7.ForeColor = Color.Green;
                    break;
                case 8:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR0.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR0.Text = LB_PERF_RX2_DR0.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR0.ForeColor = Color.Green;
                    break;
                case 9:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR1.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR1.Text = LB_PERF_RX2_DR1.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR1.ForeColor = Color.Green;
                    break;
                case 10:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR2.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR2.Text = LB_PERF_RX2_DR2.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR2.ForeColor = Color.Green;
                    break;
                case 11:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR3.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR3.Text = LB_PERF_RX2_DR3.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR3.ForeColor = Color.Green;
                    break;
                case 12:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR4.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR4.Text = LB_PERF_RX2_DR4.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR4.ForeColor = Color.Green;
                    break;
                case 13:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR5.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR5.Text = LB_PERF_RX2_DR5.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR5.ForeColor = Color.Green;
                    break;
                case 14:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR6.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR6.Text = LB_PERF_RX2_DR6.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR6.ForeColor = Color.Green;
                    break;
                case 15:
                    gPerfPerTestItemIdx = test_idx;
                    perf_renew_test_params(gPerfPerTestItemIdx);
                    if (LB_PERF_RX2_DR7.Text.Contains(" - Testing") == false)
                    {
                        LB_PERF_RX2_DR7.Text = LB_PERF_RX2_DR7.Text + " - Testing";
                    }
                    LB_PERF_RX2_DR7.ForeColor = Color.Green;
                    break;
            }
        }
        /// <summary>
        /// Reloads the first-window start, step and criterion values from the stored testing
        /// values, choosing the source by DUT class and type. It then recalculates the
        /// sensitivity-power stop values.
        /// </summary>
        private void renew_edt_rx1_start_step_cri_from_mem()
        {
            // Class B and Class C are checked before the DUT type. A gateway DUT whose class text
            // contains either of them loads the ping or RXC values, not the gateway values.
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                set_edt_per_ping_value_from_testing_mem();
            }
            else if (LB_CFG_CLASS.Text.Contains("Class C"))
            {
                set_edt_per_rxc_value_from_testing_mem();
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                set_gwt_per_value_from_testing_mem();
            }
            else
            {
                set_edt_per_rx1_value_from_testing_mem();
            }
            // Runs after every branch, so the stop values always follow the values just loaded.
            change_sens_pow_stop_values();
        }
        /// <summary>
        /// The RX2 and gateway variants below skip the class selection and load one fixed source
        /// before the same stop-value recalculation.
        /// </summary>
        private void renew_edt_rx2_start_step_cri_from_mem()
        {
            set_edt_per_rx2_value_from_testing_mem();
            change_sens_pow_stop_values();
        }
        private void renew_gwt_rx1_start_step_cri_from_mem()
        {
            set_gwt_per_value_from_testing_mem();
            change_sens_pow_stop_values();
        }
        /// <summary>
        /// The label marker helpers are idempotent: adding never duplicates " - Testing" and
        /// removing does nothing when it is absent.
        /// </summary>
        private void add_testing_text(Label myLB)
        {
            if (myLB.Text.Contains(" - Testing") == false)
            {
                myLB.Text = myLB.Text + " - Testing";
            }
        }
        private void remove_testing_text(Label myLB)
        {
            if (myLB.Text.Contains(" - Testing") == true)
            {
                myLB.Text = myLB.Text.Replace(" - Testing", "");
            }
        }
        /// <summary>
        /// Sends the gateway channel setup, but only when the DUT type contains "GATEWAY" and the
        /// activation mode contains "ABP"; any other combination sends nothing. The mask goes
        /// first, then one uplink and one downlink channel command per row.
        /// </summary>
        private void send_gwt_abp_chmask_list_cmd()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") && (CB_OTAA_ABP.Text.Contains("ABP")))
            {
                // The mask text is sent with a "0x" prefix. NUM_PERF_CH_MASK is therefore expected
                // to hold hexadecimal digits without a prefix of its own.
                query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, 3000);
                if (DGRID_GW_UL_CH_LIST.RowCount != 0)
                {
                    int row;
                    // Rows are sent in order, and the row index is the channel number in each
                    // command. Row 0 becomes "CONF:RF:UL_CH 0 <value>".
                    for (row = 0; row < DGRID_GW_UL_CH_LIST.RowCount; row++)
                    {
                        // Column 1 holds the channel value. It must be non-null, because ToString
                        // is called on it directly.
                        query_remote_cmd("CONF:RF:UL_CH " + row.ToString() + " " + DGRID_GW_UL_CH_LIST.Rows[row].Cells[1].Value.ToString(), 3000);
                        // The downlink grid is indexed with the uplink grid's row, so it needs at
                        // least as many rows as the uplink grid or this access throws.
                        query_remote_cmd("CONF:RF:DL_CH " + row.ToString() + " " + DGRID_GW_DL_CH_LIST.Rows[row].Cells[1].Value.ToString(), 3000);
                    }
                }
            }
        }
        /// <summary>
        /// Layout for the PER chart alone. The background and PER drawing panels move to Y 3, and
        /// both power drawing panels move to Y -300 so they sit above the visible area. Each panel
        /// keeps its X.
        /// </summary>
        private void set_perf_per_chart_enable()
        {
            // The background panel is raised only when the show checkbox is ticked and both the
            // PERF main tab and the PER sub-tab are selected. Otherwise it is pushed behind its
            // siblings. The same test opens the next three layout methods.
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            // Location is a struct, so the current X is read, a new Point is built with the wanted
            // Y, and the whole value is assigned back.
            Point point = PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            PN_GRAPH_BACK.Location = point2;
            point = PN_DRAW_PER.Location;
            Point point3 = new Point(point.X, 3);
            PN_DRAW_PER.Location = point3;
            point = PN_DRAW_TPOW_CHIDX.Location;
            // -300 is the off-screen Y used for hidden chart panels throughout this file.
            Point point4 = new Point(point.X, -300);
            
            PN_DRAW_TPOW_CHIDX.Location = point4;
            point = PN_DRAW_TPOW_PIDX.Location;
            Point point5 = new Point(point.X, -300);
            PN_DRAW_TPOW_PIDX.Location = point5;
        }
        /// <summary>
        /// Layout for the power charts. It mirrors set_perf_per_chart_enable: the PER panel goes
        /// off-screen while both power panels move to Y 3.
        /// </summary>
        private void set_perf_pow_chart_enable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            PN_GRAPH_BACK.Location = point2;
            point = PN_DRAW_PER.Location;
            // The PER drawing panel is hidden here so it does not overlap the power charts that
            // take its place.
            Point point3 = new Point(point.X, -300);

            PN_DRAW_PER.Location = point3;
            point = PN_DRAW_TPOW_CHIDX.Location;
            Point point4 = new Point(point.X, 3);

            PN_DRAW_TPOW_CHIDX.Location = point4;
            point = PN_DRAW_TPOW_PIDX.Location;
            Point point5 = new Point(point.X, 3);
            PN_DRAW_TPOW_PIDX.Location = point5;
            // Both power panels are raised after being moved, so they draw above the background
            // panel even when that panel was just brought to front.
            PN_DRAW_TPOW_CHIDX.BringToFront();
            PN_DRAW_TPOW_PIDX.BringToFront();
        }

        /// <summary>
        /// Shows all four chart panels together at Y 3.
        /// </summary>
        private void set_perf_per_pow_enable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            PN_GRAPH_BACK.Location = point2;
            point = PN_DRAW_PER.Location;
            Point point3 = new Point(point.X, 3);
            PN_DRAW_PER.Location = point3;
            point = PN_DRAW_TPOW_CHIDX.Location;
            Point point4 = new Point(point.X, 3);

            PN_DRAW_TPOW_CHIDX.Location = point4;
            point = PN_DRAW_TPOW_PIDX.Location;
            Point point5 = new Point(point.X, 3);
            PN_DRAW_TPOW_PIDX.Location = point5;
        }
        /// <summary>
        /// Hides all four chart panels at Y -300 but still applies the same z-order test to the
        /// background panel first.
        /// </summary>
        private void set_perf_per_pow_disable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, -300);
            PN_GRAPH_BACK.Location = point2;
            point = PN_DRAW_PER.Location;
            Point point3 = new Point(point.X, -300);
            PN_DRAW_PER.Location = point3;
            point = PN_DRAW_TPOW_CHIDX.Location;
            Point point4 = new Point(point.X, -300);
            PN_DRAW_TPOW_CHIDX.Location = point4;
            point = PN_DRAW_TPOW_PIDX.Location;
            Point point5 = new Point(point.X, -300);
            PN_DRAW_TPOW_PIDX.Location = point5;
        }
        /// <summary>
        /// The RX1 and RX2 graph checkboxes are shown at Y 3 and hidden at Y -100. Only Y changes,
        /// so their X placement is kept.
        /// </summary>
        private void show_ck_per_graph_rx1()
        {
            Point point2;
            Point point = CK_PER_GRAPH_RX1.Location;
            point2 = new Point(point.X, 3);
            CK_PER_GRAPH_RX1.Location = point2;
        }
        private void hide_ck_per_graph_rx1()
        {
            Point point2;
            Point point = CK_PER_GRAPH_RX1.Location;
            point2 = new Point(point.X, -100);
            CK_PER_GRAPH_RX1.Location = point2;
        }
        private void show_ck_per_graph_rx2()
        {
            Point point2;
            Point point = CK_PER_GRAPH_RX2.Location;
            point2 = new Point(point.X, 3);
            CK_PER_GRAPH_RX2.Location = point2;
        }
        private void hide_ck_per_graph_rx2()
        {
            Point point2;
            Point point = CK_PER_GRAPH_RX2.Location;
            point2 = new Point(point.X, -100);
            CK_PER_GRAPH_RX2.Location = point2;
        }
        /// <summary>
        /// Sets up the performance tab for the current report, DUT type and class. It chooses which
        /// chart panels are visible, what the RX1 graph checkbox reads, whether the RX2 checkbox
        /// and sync checkbox appear, and the title of the test-parameter group. The MAC command
        /// panel is hidden in every case.
        /// </summary>
        private void set_perf_param_text_and_sel_test_graph_in_perftab(int SelReport)
        {
            PN_MAC_COMMAND.Visible = false;
            // With the PER window option off, only the sync checkbox and group title are updated,
            // and all chart panels are hidden at the end.
            if (CK_SHOW_PER_WIN.Checked == true)
            {
                // SelReport 0 or 1 selects the PER chart. The power-chart branch that follows is
                // chosen by the shared gPerfTestReportSel being 2, not by this parameter.
                if ((SelReport == 0) || (SelReport == 1))
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    {
                        // Outside the PERF tab all chart panels are moved off-screen instead of
                        // showing the PER chart.
                        set_perf_per_chart_enable();
                    }
                    else
                    {
                        set_perf_per_pow_disable();
                    }
                    // With gAtest_flag 1 the class decides the RX1 checkbox caption. Class B gives
                    // "PING" and Class C gives "RXC", and both hide the RX2 checkbox and the sync
                    // option. Every other class shows both checkboxes and the sync option.
                    if (gAtest_flag == 1)
                    {
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            CK_PER_GRAPH_RX1.Text = "PING";
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            CK_PER_GRAPH_RX1.Text = "RXC";
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else
                        {
                            CK_PER_GRAPH_RX1.Text = "RX1";
                            show_ck_per_graph_rx1();
                            show_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                        // The gateway check runs after the class check and overrides it. Both
                        // graph checkboxes are hidden, but RX1 is forced on so the single uplink
                        // curve is still selected.
                        if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                            hide_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PER_GRAPH_RX1.Checked = true;
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                    }
                    else if (gAtest_flag == 0)
                    {
                        // In this mode the DUT type comes first: end devices get the class-based
                        // checkboxes plus a title, gateways get the uplink setup, and any other
                        // type gets a plain single-graph layout.
                        if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                        {
                            // RX1, RX2
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                CK_PER_GRAPH_RX1.Text = "PING";
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                CK_PER_GRAPH_RX1.Text = "RXC";
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else
                            {
                                CK_PER_GRAPH_RX1.Text = "RX1";
                                show_ck_per_graph_rx1();
                                show_ck_per_graph_rx2();

                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                            // Items below IDX_END_OF_RX1 belong to the first receive window, which
                            // Class B and Class C label as PING or RXC. Items at or above it are
                            // titled as RX2.
                            if (gPerfPerTestItemIdx < IDX_END_OF_RX1)
                            {
                                if (LB_CFG_CLASS.Text.Contains("Class B"))
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(PING)";
                                    CK_PERF_PARAM_SYNC.Visible = false;
                                }
                                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RXC)";
                                    CK_PERF_PARAM_SYNC.Visible = false;
                                }
                                else
                                {
                                    // A ticked sync checkbox means one shared parameter set, so
                                    // the title drops the window suffix.
                                    if (CK_PERF_PARAM_SYNC.Checked == true)
                                    {
                                        GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                                    }
                                    else
                                    {
                                        GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RX1)";
                                    }
                                    CK_PERF_PARAM_SYNC.Visible = true;
                                }
                            }
                            else
                            {
                                // The RX2 title ignores the class, so a Class B or C device shows
                                // the sync checkbox again once the item index reaches the RX2
                                // range.
                                if (CK_PERF_PARAM_SYNC.Checked == true)
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                                }
                                else
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RX2)";
                                }
                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            // The title is set before the checkbox is forced on and both graph
                            // checkboxes are hidden, matching the gAtest_flag 1 gateway override.
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                            CK_PER_GRAPH_RX1.Checked = true;
                            CK_PERF_PARAM_SYNC.Visible = false;
                            hide_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                        }
                        else
                        {
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                            CK_PERF_PARAM_SYNC.Visible = false;
                            // This branch re-applies the PER layout even when the PERF tab is not
                            // selected, undoing the hide done at the top of this path.
                            set_perf_per_chart_enable();
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                        }
                    }
                    // Forces a repaint so the PER chart reflects the checkbox changes made above.
                    PN_DRAW_PER.Invalidate();
                }
                else if (gPerfTestReportSel == 2)
                {
                    // The power layout is applied only while the PERF tab is selected; otherwise
                    // every chart panel is hidden before the power graphs are refreshed.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    {
                        set_perf_pow_chart_enable();
                    }
                    else
                    {
                        set_perf_per_pow_disable();
                    }
                    refresh_tpow_graphs();
                }
            }
            else
            {
                // Without the chart window, gAtest_flag 1 only updates sync-checkbox visibility by
                // class. The group title keeps whatever text it already had.
                if (gAtest_flag == 1)
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                    }
                    else
                    {
                        CK_PERF_PARAM_SYNC.Visible = true;
                    }
                }
                else if (gAtest_flag == 0)
                {
                    // This mirrors the title rules of the charted end-device path, without
                    // touching the graph checkboxes.
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else
                        {
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                        // RX1, RX2
                        if (gPerfPerTestItemIdx < IDX_END_OF_RX1)
                        {
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(PING)";
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RXC)";
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else
                            {
                                if (CK_PERF_PARAM_SYNC.Checked == true)
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                                }
                                else
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RX1)";
                                }
                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                        }
                        else
                        {
                            if (CK_PERF_PARAM_SYNC.Checked == true)
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                            }
                            else
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RX2)";
                            }
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                        GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                    }
                    else
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                        GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                    }
                }
                // Every chart panel leaves the visible area whenever the PER window option is off,
                // whatever the DUT type or flags.
                set_perf_per_pow_disable();
            }
        }
    }
    #endregion
}
