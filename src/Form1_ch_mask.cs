/*
 * Keeps the performance tab's channel mask in step across its controls. NUM_PERF_CH_MASK holds an
 * 8-bit mask, the eight CK_UL_CH_MASK_P_n boxes mirror bits 0 to 7 of it, and Module1 holds the
 * PER and POW target masks plus per-region OTAA and ABP masks. A change to the numeric box runs
 * NUM_PERF_CH_MASK_ValueChanged and then update_ch_mask_ckbox, which fills the lower bits and
 * calls save_txpow_ch_mask_value_to_mem_n_update_ch_list. That method stores the value by region,
 * DUT type and activation mode, then refreshes the channel list and the mask label. Module1 flags
 * serve as re-entry guards, because setting a control value inside these methods can raise the
 * same events again; the remaining methods show or hide TX power panels per region, move panels on
 * scroll or wheel, and refresh the certification trees.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing.Printing;

using Microsoft.Office.Interop.Word;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // 20200608 SW_Utility 
        //function of changing target mask value and arranging ckbox state
        void change_target_mask_ck(int tmask)
        {
            // project loading stage check
            if (Module1.gOpeningPrjFlag == 1) return;
            // dut data loading stage check
            if (Module1.gOpeningDutDataflag == 1) return;

            // 20200619 RX ED PER / around button 찾기 parameter 적용
            int target_mask_ck_saving_var = Module1.gTargetMask_ck_en;
            // Checks each of the eight boxes only where the bit is set in both tmask and the
            // current NUM_PERF_CH_MASK value, then reads the boxes back and stores the result as
            // the PER or POW target. For example, tmask 0x0F with a channel mask of 0x07 checks
            // boxes 0 to 2, clears boxes 3 to 7 and stores 0x07. While a project or DUT data file
            // is loading, the method returns before touching anything.
            int nch_mask_value;

            // The NumericUpDown value is a decimal, so it is cast to int before being used as a
            // bit mask.
            nch_mask_value = (int)NUM_PERF_CH_MASK.Value;

            // The flag is cleared while the boxes change, so
            // set_target_mask_ck_enables_n_value_set, which returns at once when this flag is 0,
            // does nothing during these updates. At the end the value saved above is restored
            // rather than a fixed 1.
            Module1.gTargetMask_ck_en = 0;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            // 20200514 SW_Utility 

            CK_UL_CH_MASK_P_0.Checked = ((tmask & nch_mask_value & 0x01) != 0) ? true : false;
            CK_UL_CH_MASK_P_1.Checked = ((tmask & nch_mask_value & 0x02) != 0) ? true : false;
            CK_UL_CH_MASK_P_2.Checked = ((tmask & nch_mask_value & 0x04) != 0) ? true : false;
            CK_UL_CH_MASK_P_3.Checked = ((tmask & nch_mask_value & 0x08) != 0) ? true : false;
            CK_UL_CH_MASK_P_4.Checked = ((tmask & nch_mask_value & 0x10) != 0) ? true : false;
            CK_UL_CH_MASK_P_5.Checked = ((tmask & nch_mask_value & 0x20) != 0) ? true : false;
            CK_UL_CH_MASK_P_6.Checked = ((tmask & nch_mask_value & 0x40) != 0) ? true : false;
            CK_UL_CH_MASK_P_7.Checked = ((tmask & nch_mask_value & 0x80) != 0) ? true : false;

            // Rebuilds the mask with bit n taken from box n, so the stored value equals tmask &
            // channel mask limited to bits 0 to 7.
            int my_rx_ck_val = (((CK_UL_CH_MASK_P_0.Checked == true) ? 1 : 0) << 0) |
                                           (((CK_UL_CH_MASK_P_1.Checked == true) ? 1 : 0) << 1) |
                                           (((CK_UL_CH_MASK_P_2.Checked == true) ? 1 : 0) << 2) |
                                           (((CK_UL_CH_MASK_P_3.Checked == true) ? 1 : 0) << 3) |
                                           (((CK_UL_CH_MASK_P_4.Checked == true) ? 1 : 0) << 4) |
                                           (((CK_UL_CH_MASK_P_5.Checked == true) ? 1 : 0) << 5) |
                                           (((CK_UL_CH_MASK_P_6.Checked == true) ? 1 : 0) << 6) |
                                           (((CK_UL_CH_MASK_P_7.Checked == true) ? 1 : 0) << 7);

            // Selection 0 writes the PER target and selection 2 writes the POW target. Any other
            // selection stores nothing, but the label below is still rewritten.
            if (Module1.gPerfTestReportSel == 0)  //RX_PER_CH SEL
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = my_rx_ck_val;

            else if (Module1.gPerfTestReportSel == 2)  //RX_POW_CH
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = my_rx_ck_val;


            // The numeric box's Text follows "0x" as it is displayed, while both targets are shown
            // in upper-case hex with no padding. A PER of 10 and a POW of 3 give
            // "PER(0xA)POW(0x3)".
            gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text + 
                                                        ")PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") +
                                                        ")POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") +
                                                        ")";


            // Putting back the saved value keeps the enable state the caller had, including 0 if
            // the targets were already disabled.
            Module1.gTargetMask_ck_en = target_mask_ck_saving_var;
            // 20200619 RX ED PER / around button 찾기 parameter 적용
        }


        /// <summary>
        /// With set_mask_using_value 1, only the label is refreshed, because the targets are
        /// written only when it is 0. With 0, a nonzero value is stored as given, and a value of 0
        /// is replaced by the mask read from the eight boxes; for example, boxes 0 and 2 checked
        /// give 0x05.
        /// </summary>
        void set_target_mask_ck_enables_n_value_set(int set_mask_using_value, int value)
        {
            //20200529 channel list Mhz 금지 // 20200601 SW_Utility
            {
                // The info panel is hidden on every call, even when the method then returns at the
                // enable check.
                PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            }

            // gTargetMask_ck_en acts as both an enable and a re-entry guard. At 0 the method does
            // nothing; it is held at 0 while this body runs, so nested calls return, and it is set
            // back to 1 at the end.
            if (Module1.gTargetMask_ck_en == 0) return;
                Module1.gTargetMask_ck_en = 0;

            int target_mask_value;

            target_mask_value = value;

            if (set_mask_using_value == 1)
                target_mask_value = value;
            else
            {
                // In the checkbox mode, a value of 0 means the current box state is used as the
                // mask.
                if (value == 0)            // led 가 꺼졌을 경우 ALL CH 선택
                {
                    target_mask_value = 0;
                    target_mask_value = (((CK_UL_CH_MASK_P_0.Checked == true) ? 1 : 0) << 0) |
                                           (((CK_UL_CH_MASK_P_1.Checked == true) ? 1 : 0) << 1) |
                                           (((CK_UL_CH_MASK_P_2.Checked == true) ? 1 : 0) << 2) |
                                           (((CK_UL_CH_MASK_P_3.Checked == true) ? 1 : 0) << 3) |
                                           (((CK_UL_CH_MASK_P_4.Checked == true) ? 1 : 0) << 4) |
                                           (((CK_UL_CH_MASK_P_5.Checked == true) ? 1 : 0) << 5) |
                                           (((CK_UL_CH_MASK_P_6.Checked == true) ? 1 : 0) << 6) |
                                           (((CK_UL_CH_MASK_P_7.Checked == true) ? 1 : 0) << 7);
                }
            }
            // Targets are stored only when the DUT type label contains "END DEVICE", selection 0
            // going to PER and selection 2 to POW. For other DUT types only the label is
            // refreshed.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))       {            // 20200623 rx+ed saving   
                if(Module1.gPerfTestReportSel == 0){             // rx ed
                    if(set_mask_using_value == 0)                       // led enable / ckbox enable
                        Module1.gPERF_PER_ED_TARGET_MASK_VAL = target_mask_value;
                }
                else if(Module1.gPerfTestReportSel == 2){        // rx_pow
                    if(set_mask_using_value == 0)
                        Module1.gPERF_POW_ED_TARGET_MASK_VAL = target_mask_value;     // rx pow ed
                }
            }


            gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text +
                                               ")PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") + ")" +
                                               "POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + ")";
            // Always set to 1 here; the method only gets this far when the flag was 1 on entry.
            Module1.gTargetMask_ck_en = 1;
        }

        // 20200604 SW_Utility
        int get_min_ch_mask(string Region)
        {
            int tmp;

            // Returns the region's minimum mask from Module1 using the first substring found in
            // Region, tested in this order, so text containing "EU_8" never reaches the later
            // tests. A region that matches none gives 7.
            // save_txpow_ch_mask_value_to_mem_n_update_ch_list ORs this value into end-device
            // masks so its bits always stay set.
            if (Region.Contains("EU_8")) tmp = Module1.gEU8_MIN_CH_MASK;
            else if (Region.Contains("EU_4")) tmp = Module1.gEU4_MIN_CH_MASK;
            else if (Region.Contains("KR")) tmp = Module1.gKR_MIN_CH_MASK;
            else if (Region.Contains("AS")) tmp = Module1.gAS_MIN_CH_MASK;
            else if (Region.Contains("IN")) tmp = Module1.gIN_MIN_CH_MASK;
            else if (Region.Contains("RU")) tmp = Module1.gRU_MIN_CH_MASK;
            else if (Region.Contains("KZ")) tmp = Module1.gKZ_MIN_CH_MASK;
            else if (Region.Contains("US")) tmp = Module1.gUS_MIN_CH_MASK;
            else if (Region.Contains("AU")) tmp = Module1.gAU_MIN_CH_MASK;
            else if (Region.Contains("CN")) tmp = Module1.gCN_MIN_CH_MASK;
            else if (Region.Contains("IL")) tmp = Module1.gIL_MIN_CH_MASK;
            else tmp = 7;

            return tmp;
        }

        int get_max_ch_mask(string Region)
        {
            int tmp;

            // Uses the same test order and the same fallback of 7 as get_min_ch_mask, so an
            // unknown region gets the range 7 to 7.
            if (Region.Contains("EU_8")) tmp = Module1.gEU8_MAX_CH_MASK;
            else if (Region.Contains("EU_4")) tmp = Module1.gEU4_MAX_CH_MASK;
            else if (Region.Contains("KR")) tmp = Module1.gKR_MAX_CH_MASK;
            else if (Region.Contains("AS")) tmp = Module1.gAS_MAX_CH_MASK;
            else if (Region.Contains("IN")) tmp = Module1.gIN_MAX_CH_MASK;
            else if (Region.Contains("RU")) tmp = Module1.gRU_MAX_CH_MASK;
            else if (Region.Contains("KZ")) tmp = Module1.gKZ_MAX_CH_MASK;
            else if (Region.Contains("US")) tmp = Module1.gUS_MAX_CH_MASK;
            else if (Region.Contains("AU")) tmp = Module1.gAU_MAX_CH_MASK;
            else if (Region.Contains("CN")) tmp = Module1.gCN_MAX_CH_MASK;
            else if (Region.Contains("IL")) tmp = Module1.gIL_MAX_CH_MASK;
            else tmp  = 7;

            return tmp;
        }


        // 20200602 SW_Utility
        void set_tx_pow_ch_mask_range(string Region)
        {
            const int MAX_RANGE_CH_MASK = 255;
            const int MIN_RANGE_CH_MASK = 1;

            int min_ch_mask, max_ch_mask;
            int now_val;
            // gChMaskChaging_flag blocks a nested call while the range and value are being
            // changed. It is set before any control is touched and cleared as the last step.
            if (Module1.gChMaskChaging_flag == 1) return;

            Module1.gChMaskChaging_flag = 1;
            min_ch_mask = get_min_ch_mask(Region);
            max_ch_mask = get_max_ch_mask(Region);

            now_val = (int)NUM_PERF_CH_MASK.Value;
            // Clamps the current value into the region's range before the bounds change. With min
            // 3 and max 7, a current 12 becomes 7 and a current 1 becomes 3.
            now_val = now_val < min_ch_mask ? min_ch_mask
                                            : now_val > max_ch_mask ? max_ch_mask
                                                                    : now_val;

            // When Maximum or Minimum changes, a NumericUpDown pulls its Value inside the new
            // bounds, which can raise ValueChanged. The box is first opened to the full 1..255
            // range and then narrowed to the region, Maximum before Minimum.
            NUM_PERF_CH_MASK.Maximum = MAX_RANGE_CH_MASK;
            NUM_PERF_CH_MASK.Minimum = MIN_RANGE_CH_MASK;
            
            NUM_PERF_CH_MASK.Maximum = (decimal)max_ch_mask;
            NUM_PERF_CH_MASK.Minimum = (decimal)min_ch_mask;
            // End devices get the clamped value. Gateways in ABP mode get the full 1..255 range
            // and the stored gateway PER target. Gateways in other modes keep the region range but
            // have the box disabled. Any other DUT type only gets the region bounds.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)now_val;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (CB_OTAA_ABP.Text.Contains("ABP"))
                {
                    NUM_PERF_CH_MASK.Enabled = true;
                    NUM_PERF_CH_MASK.Maximum = (decimal)MAX_RANGE_CH_MASK;
                    NUM_PERF_CH_MASK.Minimum = (decimal)MIN_RANGE_CH_MASK;
                    // This value is written by the gateway ABP branch of
                    // save_txpow_ch_mask_value_to_mem_n_update_ch_list, so switching back to ABP
                    // restores the gateway's last mask.
                    NUM_PERF_CH_MASK.Value = Module1.gPERF_PER_GW_TARGET_MASK_VAL;
                }
                else
                {
                    NUM_PERF_CH_MASK.Enabled = false;
                }
            }
            Module1.gChMaskChaging_flag = 0;
        }

        void reset_ch_mask_value_default_in_perftab()
        {
            // Resets the stored OTAA and ABP masks of eight regions to 7, or to 3 for AS, RU and
            // IL, then loads the current region's ABP value into the box. Regions without a slot
            // here, such as US, keep their stored values and the box keeps its value. A Value
            // write raises ValueChanged only when the number differs, which then runs the
            // fill-and-save path.
            Module1.gEU8_CH_MASK_OTAA = 7;
            Module1.gEU8_CH_MASK_ABP = 7;
            Module1.gEU4_CH_MASK_OTAA = 7;
            Module1.gEU4_CH_MASK_ABP = 7;
            Module1.gKR_CH_MASK_OTAA = 7;
            Module1.gKR_CH_MASK_ABP = 7;
            Module1.gAS_CH_MASK_OTAA = 3;
            Module1.gAS_CH_MASK_ABP = 3;
            Module1.gIN_CH_MASK_OTAA = 7;
            Module1.gIN_CH_MASK_ABP = 7;
            Module1.gRU_CH_MASK_OTAA = 3;
            Module1.gRU_CH_MASK_ABP = 3;
            Module1.gKZ_CH_MASK_OTAA = 7;
            Module1.gKZ_CH_MASK_ABP = 7;
            Module1.gIL_CH_MASK_OTAA = 3;
            Module1.gIL_CH_MASK_ABP = 3;

            // ch list reset
            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gEU8_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gEU4_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gKR_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gAS_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gIN_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gRU_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gKZ_CH_MASK_ABP;
            }
            else if (LB_CFG_REGION.Text.Contains("IL"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)Module1.gIL_CH_MASK_ABP;
            }
        }

        // 20200604 SW_Utility
        void save_txpow_ch_mask_value_to_mem_n_update_ch_list()
        {
            // gSaving_ch_mask_val stops re-entry. The Value write below can raise ValueChanged,
            // whose path through update_ch_mask_ckbox can reach this method again, and that nested
            // call returns at once.
            if (Module1.gSaving_ch_mask_val == 1) return;
            Module1.gSaving_ch_mask_val = 1;

            // DUT type text containing "END" takes this branch. The region's minimum bits are ORed
            // in so they can never be cleared: a value of 0x10 with a minimum of 0x07 becomes
            // 0x17, and the result goes to the region's ABP slot.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                NUM_PERF_CH_MASK.Value = (int)NUM_PERF_CH_MASK.Value | get_min_ch_mask(LB_CFG_REGION.Text);

                if (LB_CFG_REGION.Text.Contains("EU_8"))
                {
                    Module1.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("EU_4"))
                {
                    Module1.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    Module1.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    Module1.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    Module1.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("RU"))
                {
                    Module1.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("KZ"))
                {
                    Module1.gKZ_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("IL"))
                {
                    Module1.gIL_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // For gateways, OTAA mode stores into the region's OTAA slot. ABP mode also copies
                // the value to gPERF_PER_GW_TARGET_MASK_VAL, which set_tx_pow_ch_mask_range later
                // loads back into the box. Gateway values are not ORed with the minimum.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    if (LB_CFG_REGION.Text.Contains("EU_8"))
                    {
                        Module1.gEU8_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("EU_4"))
                    {
                        Module1.gEU4_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("KR"))
                    {
                        Module1.gKR_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("AS"))
                    {
                        Module1.gAS_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("IN"))
                    {
                        Module1.gIN_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("RU"))
                    {
                        Module1.gRU_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("KZ"))
                    {
                        Module1.gKZ_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("IL"))
                    {
                        Module1.gIL_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                }
                else if (CB_OTAA_ABP.Text.Contains("ABP"))
                {
                    // Only EU_8, EU_4, KR, AS, IN, RU, KZ and IL have slots in each branch, so for
                    // other region text only this gateway target changes.
                    Module1.gPERF_PER_GW_TARGET_MASK_VAL = (int)NUM_PERF_CH_MASK.Value;
                    if (LB_CFG_REGION.Text.Contains("EU_8"))
                    {
                        Module1.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("EU_4"))
                    {
                        Module1.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("KR"))
                    {
                        Module1.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("AS"))
                    {
                        Module1.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("IN"))
                    {
                        Module1.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("RU"))
                    {
                        Module1.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("KZ"))
                    {
                        Module1.gKZ_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("IL"))
                    {
                        Module1.gIL_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                }
            }
            // These run after the value is stored, so the target masks, checkboxes and channel
            // list all come from the new mask. The label is written last so it shows the results
            // of both calls.
            filtout_target_mask_n_ckbox_with_ch_mask();
            // ch info update for perf tab 
            update_ch_list_ato_region_in_cfg_win();
            gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text +
                                               ")PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") +
                                               ")POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + ")";

            // Cleared only after both refresh calls, so any path from them that comes back into
            // this method is skipped.
            Module1.gSaving_ch_mask_val = 0;
        }
        void update_ch_mask_ckbox()
        {
            // update target mask chbox
            int timeout = 7;
            // timeout is used as a bit index. The loop walks down from bit 7 to the highest set
            // bit, and the OR below sets every bit beneath it, turning the mask into a run of ones
            // from bit 0 (taking Module1.pow(2, n) as 2 to the n). For example, 0x05 has bit 2 as
            // its highest bit and becomes 0x05 | 0x03 = 0x07; 0x12 becomes 0x1F; 0x80 becomes
            // 0xFF.
            int nch_mask_value = (int)NUM_PERF_CH_MASK.Value;

            while (timeout >= 0)
            {
                if (((nch_mask_value >> timeout) & 1) != 0)
                {
                    break;
                }
                timeout--;
            }
            nch_mask_value = nch_mask_value | (int)(Module1.pow(2, timeout) - 1);

            // Writing the filled value back can raise ValueChanged again. When this runs from
            // NUM_PERF_CH_MASK_ValueChanged, gPerfMask_Changing_flag makes that nested event
            // return.
            NUM_PERF_CH_MASK.Value = nch_mask_value;

            save_txpow_ch_mask_value_to_mem_n_update_ch_list();

        }

        /// <summary>
        /// Marks the wheel event as handled so the control's own wheel action, such as stepping a
        /// value, does not run. The cast expects the HandledMouseEventArgs that WinForms passes for
        /// wheel events.
        /// </summary>
        private void MY_NONE_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        // 20200604 SW_Utility
        private void NUM_PERF_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            // Value changes are ignored while gForbid_region_idx is 1. gPerfMask_Changing_flag
            // then keeps the fill-and-save path from nesting when it writes the box again.
            if (Module1.gForbid_region_idx == 1) return;

            if (Module1.gPerfMask_Changing_flag == 1) return;
            Module1.gPerfMask_Changing_flag = 1;
            update_ch_mask_ckbox();
            Module1.gPerfMask_Changing_flag = 0;
        }

        private void VSCR_NST_PROT_Scroll(object sender, ScrollEventArgs e)
        {
            // Moves the inner panel up as the bar value grows, using Top = (bar height - panel
            // height) * 5 * Value / 100 in integer steps. A 200-high bar, a 600-high panel and
            // Value 10 give Top = -200.
            Size toss = VSCR_NST_PROT.Size;
            Size size = PN_NST_PROT_INN.Size;
            PN_NST_PROT_INN.Top = (toss.Height - size.Height) * 5 * VSCR_NST_PROT.Value / 100;

        }

        void scroll_parameter_window( VScrollBar myScr, MouseEventArgs e)
        {
            // A hidden bar ignores the wheel. Otherwise one wheel event moves the bar by Delta /
            // 60, so a standard notch of 120 moves two units and wheel-up lowers the value.
            if(myScr.Visible != true) return;
            int toss = 60;
            int myval = e.Delta / toss;
            int scrolling_stat;

            scrolling_stat = myScr.Value - myval;

            // Keeps the bar inside 0..100, the range the panel offset formulas are scaled to.
            scrolling_stat = scrolling_stat < 0 ? 0 : scrolling_stat > 100 ? 100 : scrolling_stat;

            myScr.Value = scrolling_stat;
            // Setting Value in code does not raise a ScrollBar's Scroll event, so the matching
            // handler is called directly with null sender and args to move its panel.
            if (VSCR_ADV_PARM == myScr)
            {
                VSCR_ADV_PARM_Scroll(null, null);
            }
            if (VSCR_NST_PROT == myScr)
            {
                VSCR_NST_PROT_Scroll(null, null);
            }
            if (VSCR_ADV_CH_INFO == myScr)
            {
                VSCR_ADV_CH_INFO_Scroll(null, null);
            }
        }

        private void MY_VSCR_SIG_PROT_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel over this area drives VSCR_ADV_PARM; the RF handler below drives
            // VSCR_ADV_CH_INFO.
            scroll_parameter_window(VSCR_ADV_PARM, e);
        }

        private void MY_VSCR_SIG_RF_MouseWheel(object sender, MouseEventArgs e)
        {
            scroll_parameter_window(VSCR_ADV_CH_INFO, e);
        }

        private void MY_VSCR_NST_PROT_MouseWheel(object sender, MouseEventArgs e)
        {
            scroll_parameter_window(VSCR_NST_PROT, e);
        }

        // 20200604 SW_Utility
        private void CB_MFG_DUT_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lays the manufacturing window out again each time the DUT type selection changes.
            resize_mfg_window();            
        }

        // 20200608 SW_Utility
        private void NUM_RF_CH_MASK_0_ValueChanged(object sender, EventArgs e)
        {
            // Refreshes the channel list after each change unless gForbid_region_idx is 1, the
            // same guard the perf mask box uses.
            if (Module1.gForbid_region_idx == 1) return;
            update_ch_list_ato_region_in_cfg_win();
        }

        void set_tx_pow_param_gw()
        {
            // Each set_tx_pow_param_ method sets the same four panel pairs, PN_TX_POW_n with
            // PN_EDT_POWERS_n for n = 1, 6, 8 and 11, plus the extension bar. A gateway shows none
            // of them, and the bar goes back to 0.
            VSCR_TXPOW_EXT.Value = 0;

            PN_TX_POW_1.Visible = false;
            PN_TX_POW_6.Visible = false;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = false;
            PN_EDT_POWERS_6.Visible = false;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
        }

        void set_tx_pow_param_eu8()
        {
            // EU_8 shows groups 1 and 6.
            VSCR_TXPOW_EXT.Value = 0;

            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
        }

        void set_tx_pow_param_eu4()
        {
            // EU_4 shows only group 1.
            VSCR_TXPOW_EXT.Value = 0;

            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = false;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = false;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
        }

        void set_tx_pow_param_us()
        {
            // US shows groups 1, 6 and 8. Group 11 and the extension bar appear only when the
            // LoRaWAN version text does not contain "1.0.2".
            VSCR_TXPOW_EXT.Value = 0;

            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = true;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = true;

            if (CB_LORAWAN_VER.Text.Contains("1.0.2"))
            {
                PN_EDT_POWERS_11.Visible = false;
                PN_TX_POW_11.Visible = false;
                VSCR_TXPOW_EXT.Visible = false;
            }
            else
            {
                PN_EDT_POWERS_11.Visible = true;
                PN_TX_POW_11.Visible = true;
                VSCR_TXPOW_EXT.Visible = true;
            }
        }

        void set_tx_pow_param_au()
        {
            // AU follows the same rule as US, including the version test for group 11 and the bar.
            VSCR_TXPOW_EXT.Value = 0;

            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = true;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = true;

            if (CB_LORAWAN_VER.Text.Contains("1.0.2"))
            {
                PN_EDT_POWERS_11.Visible = false;
                PN_TX_POW_11.Visible = false;
                VSCR_TXPOW_EXT.Visible = false;
            }
            else
            {
                PN_EDT_POWERS_11.Visible = true;
                PN_TX_POW_11.Visible = true;
                VSCR_TXPOW_EXT.Visible = true;
            }
        }

        void set_tx_pow_param_cn()
        {
            // CN, KR, AS, IL, RU and KZ each show groups 1 and 6. In these methods the bar value
            // is reset after the bar is hidden rather than before.
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_kr()
        {
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_as()
        {

            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_il()
        {
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_ru()
        {
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_kz()
        {
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = false;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = false;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        void set_tx_pow_param_in()
        {
            // IN shows groups 1, 6 and 8, without group 11 or the bar.
            PN_TX_POW_1.Visible = true;
            PN_TX_POW_6.Visible = true;
            PN_TX_POW_8.Visible = true;
            PN_TX_POW_11.Visible = false;

            PN_EDT_POWERS_1.Visible = true;
            PN_EDT_POWERS_6.Visible = true;
            PN_EDT_POWERS_8.Visible = true;
            PN_EDT_POWERS_11.Visible = false;

            VSCR_TXPOW_EXT.Visible = false;
            VSCR_TXPOW_EXT.Value = 0;
        }
        
        //20160417_TXpower_RX1&2_고주파확장
        private void VSCR_TXPOW_EXT_Scroll(object sender, ScrollEventArgs e)
        {
            Size toss = PN_EDT_POWERS_EXT.Size;
            Size size = PN_EDT_POWERS.Size;
            // Uses the same scheme as VSCR_NST_PROT_Scroll with 30 more pixels subtracted. An
            // outer height of 300, an inner height of 500 and Value 10 give (300 - 500 - 30) * 5 *
            // 10 / 100 = -115.
            PN_EDT_POWERS.Top = (toss.Height - size.Height - 30) * 5 * VSCR_TXPOW_EXT.Value / 100;
        }
        //20160417_TXpower_RX1&2_고주파확장
        private void BT_SYNC_TIME_Click(object sender, EventArgs e)
        {
        }

        void refresh_cert_ck_ato_opt()
        {
            // Only the tree on the selected tab has its root's checked state passed to
            // CheckAllChildNodes. All seven trees get set_certi_tested_tree_color whichever tab is
            // shown. Each tree needs at least one root node, because Nodes[0] is read.
            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
            {
                CheckAllChildNodes(TREE_CERTI_EU_TC.Nodes[0], TREE_CERTI_EU_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_EU_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
            {
                CheckAllChildNodes(TREE_CERTI_US_TC.Nodes[0], TREE_CERTI_US_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_US_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
            {
                CheckAllChildNodes(TREE_CERTI_AS_TC.Nodes[0], TREE_CERTI_AS_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_AS_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
            {
                CheckAllChildNodes(TREE_CERTI_KR_TC.Nodes[0], TREE_CERTI_KR_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_KR_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
            {
                CheckAllChildNodes(TREE_CERTI_IN_TC.Nodes[0], TREE_CERTI_IN_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_IN_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
            {
                CheckAllChildNodes(TREE_CERTI_SK_TC.Nodes[0], TREE_CERTI_SK_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_SK_TC);

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
            {
                CheckAllChildNodes(TREE_CERTI_ALL_TC.Nodes[0], TREE_CERTI_ALL_TC.Nodes[0].Checked);
            }
            set_certi_tested_tree_color(TREE_CERTI_ALL_TC);
        }
    }
}
