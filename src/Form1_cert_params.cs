/*
 * Moves certification and performance test parameters between form controls and static fields of
 * Module1, and marks test progress in the test-case tree views. The setup methods read Module1
 * values into numeric and combo controls for a tree index. They show a parameter panel by placing
 * it at y=22 or hide it by parking it at y=-300. The matching cert_save methods copy control
 * values back into Module1; the EU, AS and KR versions act only while gAtest_flag is 0. The
 * tree-selection handlers record the chosen node and then either call disp_thread or build a
 * summary table. The three path-loss handlers keep several path-loss controls equal and then call
 * save_prv_perf_params.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // ----------------------------------------------------------
        // FUOTA > UTIL
        // ----------------------------------------------------------
        private void setup_fuota_certi_test_params_text(int nodeidx)
        {
            // This runs on every call. Node indices 1 and 3, and any value outside 1 to 9, change
            // nothing else, so they leave the controls as this call left them.
            set_fuota_params_invis();

            if (1 == nodeidx)
            {
                /* FotRemoteControle */
            }
            else if (2 == nodeidx)
            {
                /* [1.2] PushAppStatus */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [1.2]";
                // Only X moves to 11; passing the panel's current Location.Y keeps whatever
                // vertical position it already has.
                PN_FUOTA_1_2_APP_PARAMS.Location = new Point(11, PN_FUOTA_1_2_APP_PARAMS.Location.Y);
            }
            else if (3 == nodeidx)
            {
                /* [2.1] PushPid */
            }
            else if (4 == nodeidx)
            {
                /* [2.2] PushUptimeReset */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [2.2]";
                PN_FUOTA_2_2_RST_TIME_PARAM.Location = new Point(11, PN_FUOTA_2_2_RST_TIME_PARAM.Location.Y);
            }
            else if (5 == nodeidx)
            {
                /* [2.3] PushVersion */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [2.3]";
                PN_FUOTA_2_3_FW_VER_PARAM.Location = new Point(11, PN_FUOTA_2_3_FW_VER_PARAM.Location.Y);
            }
            else if (6 == nodeidx)
            {
                /* [3.1] FragControllerOption */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [3.1]";
                // In [3.1] the fragment count is editable and the binary-open panel is hidden. The
                // fragment panel takes the top slot (y=22) and the multicast panel sits below it
                // at y=115, 93 pixels lower.
                NUM_FUOTA_NB_FRAG.Enabled = true;
                PN_FUOTA_BIN_OPEN.Visible = false;
                PN_FUOTA_3_1_FRAG_PARAMS.Location = new Point(11, 22);
                PN_FUOTA_5_1_MULTC_PARAMS.Location = new Point(11, 115);
            }
            else if (7 == nodeidx)
            {
                /* [3.2] FragControllerForced */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [3.2]";
                // [3.2] uses only the multicast panel, so it takes the top slot at y=22 that the
                // fragment panel holds in [3.1], [4.1] and [5.1].
                PN_FUOTA_5_1_MULTC_PARAMS.Location = new Point(11, 22);
            }
            else if (8 == nodeidx)
            {
                /* [4.1] FragForceRe */
                GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [4.1]";
                // Same as [3.1] except that the multicast panel is not moved here.
                NUM_FUOTA_NB_FRAG.Enabled = true;
                PN_FUOTA_BIN_OPEN.Visible = false;
                PN_FUOTA_3_1_FRAG_PARAMS.Location = new Point(11, 22);
            }
            else if (9 == nodeidx)
            {
                /* [5.1] BinaryLoading */
                GRB_FUOTA_CONFIG.Text = (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC) ? "TEST PARAMETER" : "TEST PARAMETER [5.1]";
                // The title drops the case number when the RWC FUOTA sub-tab is selected. Unlike
                // [3.1], the binary-open panel is shown and the fragment count cannot be edited,
                // while both panels take the same two slots as in [3.1].
                PN_FUOTA_BIN_OPEN.Visible = true;
                NUM_FUOTA_NB_FRAG.Enabled = false;
                PN_FUOTA_3_1_FRAG_PARAMS.Location = new Point(11, 22);
                PN_FUOTA_5_1_MULTC_PARAMS.Location = new Point(11, 115);
            }
        }

        // ----------------------------------------------------------
        // AS
        // ----------------------------------------------------------
        private void setup_as_certi_test_params(int idx)
        {
            // idx must be a valid child index of the tree's first root node; the bracketed title
            // is that child's text.
            LB_AS_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_AS_TC.Nodes[0].Nodes[idx].Text + "]";

            // Only indices 3, 15 and 16 get the RX parameter panel. cert_save_as_test_params gates
            // on the same set, so the values shown here are the ones it stores back.
            if ((3 == idx) || (15 == idx) || (16 == idx))
            {
                // The visible slot is (4, 22); the else branch parks the panel at (20, -300),
                // above the visible area, rather than changing Visible.
                PN_AS_CERTI_PARAM.Location = new Point(4, 22);
                // Each double or int from Module1 is cast to decimal. NumericUpDown.Value throws
                // ArgumentOutOfRangeException if the stored value lies outside the control's
                // Minimum..Maximum.
                NUM_AS_PARAM_RX_TARGET_PER.Value = (decimal)Module1.AS_CERTI_RX12_TARGET_PER;
                NUM_AS_PARAM_RX_TARGET_POW.Value = (decimal)Module1.AS_CERTI_RX12_TARGET_POW;
                NUM_AS_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.AS_CERTI_RX12_PACKET_NUM;
            }
            else
            {
                PN_AS_CERTI_PARAM.Location = new Point(20, -300); ;
            }
        }

        // ----------------------------------------------------------
        // KR
        // ----------------------------------------------------------
        private void setup_kr_certi_test_params(int idx)
        {
            // idx must be a valid child index of the KR tree's first root node.
            LB_KR_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_KR_TC.Nodes[0].Nodes[idx].Text + "]";

            // The KR index set (4, 13, 14) matches the one in cert_save_kr_test_params.
            if ((4 == idx) || (13 == idx) || (14 == idx))
            {
                PN_KR_CERTI_PARAM.Location = new Point(4, 22);
                NUM_KR_PARAM_RX_TARGET_PER.Value = (decimal)Module1.KR_CERTI_RX12_TARGET_PER;
                NUM_KR_PARAM_RX_TARGET_POW.Value = (decimal)Module1.KR_CERTI_RX12_TARGET_POW;
                NUM_KR_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.KR_CERTI_RX12_PACKET_NUM;
            }
            else
            {
                // Parking at y=-300 hides the panel for every other KR index.
                PN_KR_CERTI_PARAM.Location = new Point(20, -300); ;
            }
        }

        // ----------------------------------------------------------
        // US
        // ----------------------------------------------------------
        private void cert_save_us_test_params(int idx)
        {
            // Each branch stores the control value in Module1 and then writes it back, so the
            // control shows exactly what was stored. For example, 12.7 in an int field is
            // truncated toward zero to 12 and the control then reads 12. Unlike the EU, AS and KR
            // savers, there is no gAtest_flag check. The index groups match
            // setup_us_certi_test_params.
            if (1 == idx)
            {
                Module1.US_CERTI_02_04_RCV_DELAY = (int)NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value;
                NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value = (decimal)(Module1.US_CERTI_02_04_RCV_DELAY);
            }
            else if ((2 == idx) || (9 == idx) || (10 == idx))
            {
                Module1.US_CERTI_RX12_TARGET_POW = (int)NUM_US_CERTI_PARAM_RX_TARGET_POW.Value;
                // PER is kept as a double, so it survives the decimal round trip without
                // truncation, unlike the int fields beside it.
                Module1.US_CERTI_RX12_TARGET_PER = (double)NUM_US_CERTI_PARAM_RX_TARGET_PER.Value;
                Module1.US_CERTI_RX12_PACKET_NUM = (int)NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
                NUM_US_CERTI_PARAM_RX_TARGET_POW.Value = (decimal)Module1.US_CERTI_RX12_TARGET_POW;
                NUM_US_CERTI_PARAM_RX_TARGET_PER.Value = (decimal)Module1.US_CERTI_RX12_TARGET_PER;
                NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.US_CERTI_RX12_PACKET_NUM;
            }
            else if (6 == idx)
            {
                Module1.US_CERTI_07_01_RX1_DR_OFS = (int)NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value;
                // The RX2 data rate is stored as the combo position, not as a parsed value. It is
                // -1 when nothing is selected, and writing -1 back to SelectedIndex clears the
                // selection.
                Module1.US_CERTI_07_01_RX2_DR = CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex;
                Module1.US_CERTI_07_01_RX2_FRQ_IDX = (int)NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value;
                NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value = (decimal)Module1.US_CERTI_07_01_RX1_DR_OFS;
                CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex = Module1.US_CERTI_07_01_RX2_DR;
                NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value = (decimal)Module1.US_CERTI_07_01_RX2_FRQ_IDX;
            }
            else if (7 == idx)
            {
                Module1.US_CERTI_08_01_RCV_DELAY = (int)NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value;
                NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value = (decimal)Module1.US_CERTI_08_01_RCV_DELAY;
            }
        }

        /// <summary>
        /// Stores the RX PER, power and packet count only for EU indices 3 and 4, and only while
        /// gAtest_flag is 0. Unlike the US saver, it does not write the values back to the
        /// controls. cert_sel_item_act_eu calls it with the previously selected title index.
        /// </summary>
        private void cert_save_eu_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if ((3 == idx) || (4 == idx))
                {
                    Module1.EU_CERTI_RX12_TARGET_PER = (double)NUM_EU_PARAM_RX_TARGET_PER.Value;
                    Module1.EU_CERTI_RX12_TARGET_POW = (double)NUM_EU_PARAM_RX_TARGET_POW.Value;
                    Module1.EU_CERTI_RX12_PACKET_NUM = (int)NUM_EU_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        /// <summary>
        /// Does nothing for any idx.
        /// </summary>
        private void cert_save_in_test_params(int idx)
        {
        }

        /// <summary>
        /// Stores the AS RX values only for the same indices (3, 15, 16) for which
        /// setup_as_certi_test_params shows the panel, and only while gAtest_flag is 0.
        /// </summary>
        private void cert_save_as_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if ((3 == idx) || (15 == idx) || (16 == idx))
                {
                    Module1.AS_CERTI_RX12_TARGET_PER = (double)NUM_AS_PARAM_RX_TARGET_PER.Value;
                    Module1.AS_CERTI_RX12_TARGET_POW = (double)NUM_AS_PARAM_RX_TARGET_POW.Value;
                    Module1.AS_CERTI_RX12_PACKET_NUM = (int)NUM_AS_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        /// <summary>
        /// KR counterpart using indices 4, 13 and 14, also gated on gAtest_flag being 0.
        /// </summary>
        private void cert_save_kr_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if ((4 == idx) || (13 == idx) || (14 == idx))
                {
                    Module1.KR_CERTI_RX12_TARGET_PER = (double)NUM_KR_PARAM_RX_TARGET_PER.Value;
                    Module1.KR_CERTI_RX12_TARGET_POW = (double)NUM_KR_PARAM_RX_TARGET_POW.Value;
                    Module1.KR_CERTI_RX12_PACKET_NUM = (int)NUM_KR_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        private void cert_save_all_test_params(int idx)
        {
            // Writes a fixed message through SetText with id 1012; idx is not used.
            SetText(1012, "\n\n >> cert_save_all_test_params() NO Action yet << \n\n");
        }

        /// <summary>
        /// Picks both target mask values from substrings of the region label, testing them in the
        /// order EU, KR, AS, IN, RU, KZ, IL. The first match wins, so a label containing two of
        /// these codes gets the earlier one. AS, RU and IL get 0x03 (low two bits set). The rest,
        /// and any label matching none, get 0x07 (low three bits set).
        /// </summary>
        private void reset_target_ch_mask()
        {
          if (LB_CFG_REGION.Text.Contains("EU"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x07;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x07;
          }
          else if (LB_CFG_REGION.Text.Contains("KR"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x07;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x07;
          }
          else if (LB_CFG_REGION.Text.Contains("AS"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x03;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x03;
          }
          else if (LB_CFG_REGION.Text.Contains("IN"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x07;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x07;
          }
          else if (LB_CFG_REGION.Text.Contains("RU"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x03;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x03;
          }
          else if (LB_CFG_REGION.Text.Contains("KZ"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x07;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x07;
          }
          else if (LB_CFG_REGION.Text.Contains("IL"))
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x03;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x03;
          }
          else
          {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = 0x07;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = 0x07;
          }
        }

        /// <summary>
        /// Copies the gateway power MIN and MAX from the testing fields to the tested fields in
        /// Module1; no control changes.
        /// </summary>
        private void copy_perf_gwt_pow_params_testing_2_tested()
        {
            Module1.LORA_PERF_GW_TESTED_POW_CRI_MIN = Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN;
            Module1.LORA_PERF_GW_TESTED_POW_CRI_MAX = Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX;
        }

        private void reset_perf_gwt_pow_params()
        {
            // The offset depends on the region combo position, which is -1 when no region is
            // selected.
            double outputPower = get_power_offset_ato_region((int)this.CB_LORA_REGION.SelectedIndex);

            // The window is always 2.0 wide and its top is 30.0 plus the offset. For example, an
            // offset of -3.0 gives MAX 27.0 and MIN 25.0.
            NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value = (decimal)(30.0 + outputPower + 0.0);
            NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value = (decimal)(30.0 + outputPower - 2.0);
        }

        private void reset_perf_params()
        {
            // END devices reset by class label: Class B resets the ping parameters, Class C resets
            // the RXC parameters, and any other class resets RX2, RX1 and power in that order.
            // GATEWAY resets PER and power. Any other DUT type resets none of these.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    reset_perf_edt_ping_params();
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    reset_perf_edt_rxc_params();
                }
                else
                {
                    reset_perf_edt_rx2_params();
                    reset_perf_edt_rx1_params();
                    reset_perf_edt_pow_params();
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                reset_perf_gwt_per_params();
                reset_perf_gwt_pow_params();
            }

            // These three calls run for every DUT type, including one that matched neither branch
            // above.
            check_invalid_sens_cri_range_all();
            change_sens_pow_stop();

            load_prot_cfg_params_as_default();
        }

        private void set_gwt_pow_value_from_testing_mem()
        {
            // gOpeningDutDataflag is 1 during these writes, and the selection handlers below
            // return at once while it is 1. The power target is then set equal to the new MAX
            // value.
            Module1.gOpeningDutDataflag = 1;
            NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value = (decimal)(Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX);
            NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value = (decimal)(Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN);
            this.NUM_PERF_POW_TARGET_0.Value = this.NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
            Module1.gOpeningDutDataflag = 0;
        }

        private void NUM_PERF_USER_PATH_LOSS_ValueChanged(object sender, EventArgs e)
        {
            // NumericUpDown raises ValueChanged only when Value actually changes, so copying an
            // equal value back does not start another round of updates between the linked
            // path-loss controls.
            this.NUM_RF_PATHLOSS.Value = this.NUM_PERF_USER_PATH_LOSS.Value;
            this.NUM_CERTI_PATHLOSS.Value = this.NUM_PERF_USER_PATH_LOSS.Value;
            this.NUM_PERF_TXPOW_PATH_LOSS.Value = this.NUM_PERF_USER_PATH_LOSS.Value;
            this.save_prv_perf_params();
        }

        private void NUM_SKT_CERTI_PATHLOSS_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors NUM_CERTI_PATHLOSS into the RF, user and TX-power path-loss controls before
            // saving.
            this.NUM_RF_PATHLOSS.Value = this.NUM_CERTI_PATHLOSS.Value;
            this.NUM_PERF_USER_PATH_LOSS.Value = this.NUM_CERTI_PATHLOSS.Value;
            this.NUM_PERF_TXPOW_PATH_LOSS.Value = this.NUM_CERTI_PATHLOSS.Value;
            this.save_prv_perf_params();
        }

        private void NUM_PERF_TXPOW_PATH_LOSS_ValueChanged(object sender, EventArgs e)
        {
            // Unlike the other two path-loss handlers, this one leaves NUM_RF_PATHLOSS unchanged.
            this.NUM_CERTI_PATHLOSS.Value = this.NUM_PERF_TXPOW_PATH_LOSS.Value;
            this.NUM_PERF_USER_PATH_LOSS.Value = this.NUM_PERF_TXPOW_PATH_LOSS.Value;
            this.save_prv_perf_params();
        }

        // ----------------------------------------------------------
        // TOOL - MANUAL
        // ----------------------------------------------------------
        private void fullManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        // ----------------------------------------------------------
        // US
        // ----------------------------------------------------------
        private void setup_us_certi_test_params(int index)
        {
            // index must be a valid child index of the US tree's first root node.
            LB_US_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_US_TC.Nodes[0].Nodes[index].Text + "]";

            // All four US panels are parked first, so at most one is visible after the branches
            // below. Any index outside 1, 2, 6, 7, 9 and 10 leaves all four hidden.
            PN_US_CERTI_PER_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_2_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_7_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_8_PARAM.Location = new Point(20, -300);

            // The index groups (1, then 2/9/10, then 6, then 7) are the same ones
            // cert_save_us_test_params uses to store the values back.
            if (1 == index)
            {
                PN_US_CERTI_2_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value = (decimal)Module1.US_CERTI_02_04_RCV_DELAY;
            }
            else if ((2 == index) || (9 == index) || (10 == index))
            {
                PN_US_CERTI_PER_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_RX_TARGET_POW.Value = (decimal)Module1.US_CERTI_RX12_TARGET_POW;
                NUM_US_CERTI_PARAM_RX_TARGET_PER.Value = (decimal)Module1.US_CERTI_RX12_TARGET_PER;
                NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.US_CERTI_RX12_PACKET_NUM;
            }
            else if (6 == index)
            {
                PN_US_CERTI_7_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value = (decimal)Module1.US_CERTI_07_01_RX1_DR_OFS;
                // The stored value must be between -1 and the combo's item count minus one, or
                // setting SelectedIndex throws ArgumentOutOfRangeException.
                CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex = Module1.US_CERTI_07_01_RX2_DR;
                NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value = (decimal)Module1.US_CERTI_07_01_RX2_FRQ_IDX;
            }
            else if (7 == index)
            {
                PN_US_CERTI_8_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value = (decimal)Module1.US_CERTI_08_01_RCV_DELAY;
            }
        }

        // ----------------------------------------------------------
        // RICH_TEXTBOX ALL RESULT
        // ----------------------------------------------------------
        private unsafe void return_certi_tested_item_text_color(TreeView myTR, tps_idx* item_sub_idx, int max_item_n, int n, int pass_fail)
        {
            // n is a 1-based position in item_sub_idx. Entry n-1 gives lvl, a child of the root,
            // and sub, a grandchild under it. n of 0 or above max_item_n does nothing, and the
            // pointer must reach at least max_item_n entries. Any exception, such as lvl or sub
            // out of range, is swallowed, so the tree is left as it was.
            try
            {
                if ((n > 0) && (n <= max_item_n))
                {
                    // Removes the suffix that set_tested_item_certi_testing appends. Text without
                    // the suffix is unchanged.
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].Text = myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].Text.Replace("      - Testing", "");  // 원복

                    // The final colour comes from Module1.get_color_ato_result for the pass_fail
                    // code, replacing the green set while the item was testing.
                    Color newColor = Module1.get_color_ato_result(pass_fail);
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].ForeColor = newColor;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Marks an item as in progress. It uses the same n and item_sub_idx addressing as
        /// return_certi_tested_item_text_color, so the two calls must receive matching arguments to
        /// mark and then restore the same node.
        /// </summary>
        private unsafe void set_tested_item_certi_testing(TreeView myTR, tps_idx* item_sub_idx, int max_item_n, int n)
        {
            string org_str = null;

            myDebug_msg(myTR.ToString());

            // The EU tree is only logged, so its items never turn green or get the suffix.
            if (myTR == TREE_CERTI_EU_TC) return;

            try
            {
                if ((n > 0) && (n <= max_item_n))
                {
                    org_str = myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].Text;

                    Color newColor = Color.Green;
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].ForeColor = newColor;

                    // The Contains check keeps the suffix from repeating. For example, "A" becomes
                    // "A      - Testing" on the first call and stays that way on later calls.
                    string add_str = (org_str.Contains("      - Testing") == true) ? org_str : org_str + "      - Testing";
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].Text = add_str;
                    // Scrolls the tree and expands parents as needed so the running item can be
                    // seen.
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].lvl].Nodes[item_sub_idx[n - 1].sub].EnsureVisible();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the one flag whose code appears anywhere in item, checking codes in the order
        /// listed; the first match wins. An item containing none of the codes changes no flag.
        /// </summary>
        private void Check_UsCerti_Test_Item(string item, bool @checked)
        {
            if (item.Contains("CERTI_US_01_01"))
            {
                Module1.CERTI_US_01_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_02_01"))
            {
                Module1.CERTI_US_02_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_02_02"))
            {
                Module1.CERTI_US_02_02_CK = @checked;
            }
            else if (item.Contains("CERTI_US_02_03"))
            {
                Module1.CERTI_US_02_03_CK = @checked;
            }
            else if (item.Contains("CERTI_US_02_04"))
            {
                Module1.CERTI_US_02_04_CK = @checked;
            }
            else if (item.Contains("CERTI_US_02_05"))
            {
                Module1.CERTI_US_02_05_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_01"))
            {
                Module1.CERTI_US_03_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_02"))
            {
                Module1.CERTI_US_03_02_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_03"))
            {
                Module1.CERTI_US_03_03_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_04"))
            {
                Module1.CERTI_US_03_04_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_05"))
            {
                Module1.CERTI_US_03_05_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_06"))
            {
                Module1.CERTI_US_03_06_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_07"))
            {
                Module1.CERTI_US_03_07_CK = @checked;
            }
            else if (item.Contains("CERTI_US_03_08"))
            {
                Module1.CERTI_US_03_08_CK = @checked;
            }
            else if (item.Contains("CERTI_US_04_01"))
            {
                Module1.CERTI_US_04_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_04_02"))
            {
                Module1.CERTI_US_04_02_CK = @checked;
            }
            else if (item.Contains("CERTI_US_04_03"))
            {
                Module1.CERTI_US_04_03_CK = @checked;
            }
            else if (item.Contains("CERTI_US_04_04"))
            {
                Module1.CERTI_US_04_04_CK = @checked;
            }
            else if (item.Contains("CERTI_US_05_01"))
            {
                Module1.CERTI_US_05_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_06_01"))
            {
                Module1.CERTI_US_06_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_07_01"))
            {
                Module1.CERTI_US_07_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_08_01"))
            {
                Module1.CERTI_US_08_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_01"))
            {
                Module1.CERTI_US_09_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_02"))
            {
                Module1.CERTI_US_09_02_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_03"))
            {
                Module1.CERTI_US_09_03_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_04"))
            {
                Module1.CERTI_US_09_04_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_05"))
            {
                Module1.CERTI_US_09_05_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_06"))
            {
                Module1.CERTI_US_09_06_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_07"))
            {
                Module1.CERTI_US_09_07_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_08"))
            {
                Module1.CERTI_US_09_08_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_09"))
            {
                Module1.CERTI_US_09_09_CK = @checked;
            }
            else if (item.Contains("CERTI_US_09_10"))
            {
                Module1.CERTI_US_09_10_CK = @checked;
            }
            else if (item.Contains("CERTI_US_10_01"))
            {
                Module1.CERTI_US_10_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_11_01"))
            {
                Module1.CERTI_US_11_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_12_01"))
            {
                Module1.CERTI_US_12_01_CK = @checked;
            }
            else if (item.Contains("CERTI_US_12_02"))
            {
                Module1.CERTI_US_12_02_CK = @checked;
            }
            else if (item.Contains("CERTI_US_12_03"))
            {
                Module1.CERTI_US_12_03_CK = @checked;
            }
            else if (item.Contains("CERTI_US_13_01"))
            {
                Module1.CERTI_US_13_01_CK = @checked;
            }
        }

        /// <summary>
        /// Depth-first search under treeNode; treeNode's own text is not tested. break leaves only
        /// the current level's loop, and the recursive call reports nothing back. Outer levels
        /// therefore keep searching, and a later match replaces SelectedNode. For example, with
        /// children A (containing child "X1") and "X2" and name "X", X1 is selected first and then
        /// X2.
        /// </summary>
        private void select_node_by_name(TreeView myTree, TreeNode treeNode, string name)
        {
            TreeNode nd = null;
            foreach (TreeNode node in treeNode.Nodes)
            {
                nd = (TreeNode)node;
                if (nd.Text.Contains(name))
                {
                    myTree.SelectedNode = nd;
                    break;
                }
                if (nd.Nodes.Count > 0)
                {
                    select_node_by_name(myTree, nd, name);
                }
            }
        }

        /// <summary>
        /// Handles a selection in the all-tests tree. It returns at once during a test run, while
        /// DUT data is being opened, or when no project or DUT is set. Otherwise it records the
        /// node's title index, level and index in Module1 and then either runs disp_thread(2) or
        /// builds the summary table.
        /// </summary>
        private void cert_sel_item_act_all(_Certi_t Cert_idx, TreeNode Node)
        {
            string select_item_name = null;
            string select_item_text = null;

            if (Module1.gAtest_flag == 1) return;
            if (Module1.gOpeningDutDataflag == 1) return;

            select_item_name = Node.Name;
            select_item_text = Node.Text;

            int select_node_level = Node.Level;
            int select_node_index = Node.Index;

            // ".\\" and "NONE" count as no project; an empty DUT name, "NONE", or empty DUT combo
            // text counts as no DUT.
            if ((PrjData.PrjName.Equals(".\\") == true) || (PrjData.PrjName.Equals("NONE") == true)) return;
            if ((PrjData.DutName.Length <= 0) || (PrjData.DutName.Equals("NONE") == true) || (CB_DUT_LIST.Text.Length <= 0)) return;

            try
            {
                switch (Cert_idx)
                {
                    // ----------------------------------------------------------------
                    case _Certi_t.CERT_ALL_IDX:
                        if (select_item_name.Length > 0)
                        {
                            // The title index comes from the node name, or is 0 when the name is
                            // empty. Level-1 nodes then override it with their own position.
                            Module1.gAllCerti_Title_idx = Module1.get_all_title_idx(select_item_name);
                        }
                        else
                        {
                            Module1.gAllCerti_Title_idx = 0;
                        }

                        if (Node.Level == 1)
                        {
                            Module1.gAllCerti_Title_idx = Node.Index;  // MAC, PHY, RF sub-node 에서 검색 불가..
                        }

                        if (Node.Level < 0 && Node.Level > 5)
                        {
                            Module1.gAllCerti_Title_idx = 0;
                            Module1.gAllCerti_NodeIndex = 0;
                            return;
                        }

                        // Selects the node whose text matches in TREE_CERTI_ALL_TC, using
                        // select_node_by_name's last-match behaviour.
                        select_node_by_name(TREE_CERTI_ALL_TC, TREE_CERTI_ALL_TC.Nodes[0], select_item_text);

                        Module1.gAllCerti_NodeLevel = Node.Level;
                        Module1.gAllCerti_NodeIndex = Node.Index;

                        // Any non-root node starts disp_thread(2) unless its ForeColor equals
                        // Color.Gray (held in the local LightGray). The root node builds the
                        // summary table instead.
                        if (Module1.gAllCerti_NodeLevel != 0)
                        {
                            Color LightGray = Color.Gray;
                            if (Node.ForeColor != LightGray)
                            {
                                disp_thread(2); // action
                            }
                        }
                        else
                        {
                            create_cert_summary_table(Cert_idx, richTextBox1);

                            // Module1.Sleep(1000) runs between building the table and clearing the
                            // clipboard. Clipboard errors are caught on their own and ignored.
                            Module1.Sleep(1000);
                            try
                            {
                                Clipboard.Clear();
                            }
                            catch (Exception) { }
                        }
                        break;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// EU counterpart of cert_sel_item_act_all, with the same guards. It differs in three ways:
        /// it saves the previous item's parameters first, it calls setup_eu_certi_test_params, and
        /// it starts disp_thread(3) with no colour check.
        /// </summary>
        private void cert_sel_item_act_eu(_Certi_t Cert_idx, TreeNode Node)
        {
            int select_node_level = -1;
            int select_node_index = -1;

            if (Module1.gAtest_flag == 1) return;
            if (Module1.gOpeningDutDataflag == 1) return;

            string select_item = Node.Name;
            string select_item_text = Node.Text;

            select_node_level = Node.Level;
            select_node_index = Node.Index;

            if ((PrjData.PrjName.Equals(".\\") == true) || (PrjData.PrjName.Equals("NONE") == true)) return;
            if ((PrjData.DutName.Length <= 0) || (PrjData.DutName.Equals("NONE") == true) || (CB_DUT_LIST.Text.Length <= 0)) return;

            try
            {
                switch (Cert_idx)
                {
                    // ----------------------------------------------------------------
                    case _Certi_t.CERT_EU_IDX:
                        // This must run before gEuCerti_Title_idx is overwritten below. The saver
                        // uses the old index to decide whether the PER, power and packet controls
                        // belong to the item being left.
                        if ((3 == Module1.gEuCerti_Title_idx) || (4 == Module1.gEuCerti_Title_idx))
                        {              // 마지막 항목 수정 후 변경 => 저장
                            cert_save_eu_test_params(Module1.gEuCerti_Title_idx);
                        }

                        if (select_item.Length > 0)
                        {
                            // The new title index comes from the node name, or is 0 for an empty
                            // name; level-1 nodes then use their position instead.
                            Module1.gEuCerti_Title_idx = Module1.get_eu_title_idx(select_item);
                        }
                        else
                        {
                            Module1.gEuCerti_Title_idx = 0;
                        }

                        if (Node.Level == 1)
                        {
                            Module1.gEuCerti_Title_idx = Node.Index;  // MAC, PHY, RF sub-node 에서 검색 불가..
                        }

                        if (TREE_CERTI_EU_TC.Visible == true)
                        {            // Main Screen
                            if (select_node_level < 0 && select_node_level > 5)
                            {
                                select_node_level = 0;
                                select_node_index = 0;
                                Module1.gEuCerti_Title_idx = 0;
                                Module1.gEuCerti_NodeIndex = 0;
                            }
                        }

                        // Selects the matching node in the EU tree; the level and index stored
                        // next come from the clicked Node, not from the selected one.
                        select_node_by_name(TREE_CERTI_EU_TC, TREE_CERTI_EU_TC.Nodes[0], select_item_text);

                        Module1.gEuCerti_NodeLevel = select_node_level;
                        Module1.gEuCerti_NodeIndex = select_node_index;

                        // The panel setup runs for both root and non-root selections, before the
                        // choice between disp_thread(3) and the summary table.
                        setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                        if (Module1.gEuCerti_NodeLevel != 0)
                        {
                            disp_thread(3); // action
                        }
                        else
                        {
                            create_cert_summary_table(Cert_idx, richTextBox1);

                            // Module1.Sleep(1000) runs before the clipboard is cleared, and
                            // clipboard errors are swallowed separately from the outer catch.
                            Module1.Sleep(1000);
                            try
                            {
                                Clipboard.Clear();
                            }
                            catch (Exception) { }
                        }
                        break;
                }
            }
            catch (Exception) { }
        }
    }
}
