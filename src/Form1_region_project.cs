/*
 * Configures a LoRa test form's region-dependent channel-mask, frequency and panel settings,
 * checks per-channel power target ranges, toggles certification test trees, and creates or opens
 * project files. setup_region_ch_info picks control values and visibility from the region text in
 * LB_CFG_REGION and the DUT type in LB_CFG_DUT_TYPE, then hands off to a region-specific
 * setup_region_op_n_ch_* routine. Module1 flags are shared state across these methods:
 * gSetting_region_ch_info blocks nested region setups, and gOpeningDutDataflag suppresses region
 * setup and work display. Project creation saves the current settings files before switching.
 * Project state lives in PrjData and is mirrored into the TB_* text boxes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Threading;
using System.Security.Cryptography;

using LoRa;

using System.Security.Permissions;
using OpenTK;
using OpenTK.Graphics.OpenGL;

using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices.ComTypes;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds channel-mask limits, multicast frequency and panel visibility for the current
        /// region and DUT type. Module1.gSetting_region_ch_info is the guard: it is set to 1 on
        /// entry and back to 0 at the very end, so a call made while a setup is already under way
        /// does nothing. If anything in between throws, the flag stays 1 and later calls skip the
        /// setup until it is cleared.
        /// </summary>
        private void setup_region_ch_info()
        {
            // Ceiling for every channel-mask NumericUpDown this method touches. 255 is binary
            // 11111111, so all eight low bits can be set. It is copied into a decimal first
            // because NumericUpDown.Maximum and Value are decimal.
            int num_ch_mask_maxi = 255;

            // Default values written into NUM_FUOTA_MC_FREQ for END devices, one per region branch
            // below. US and AU both use f0_us915.
            double f0_123    = 869.525;
            double f0_433    = 434.665;

            double f0_as923   = 921.9;
            double f0_us915   = 923.3;
            double f0_cn470   = 505.3;

            double f0_kr920 = 923.2;

            double  fin865_define = 866.55;
            double fru864_define = 869.1;
            double fkz865_define = 865.1;
            double fil917_define = 919.1;

            decimal dec_num_ch_mask_maxi;
            string str_temp = null;

            if (Module1.gSetting_region_ch_info == 1)
            {
            }
            else
            {
                Module1.gSetting_region_ch_info = 1;
                // Runs before any region branch, for every region and DUT type.
                ext_min_max_class_b_freq();
                PN_CLAA_MODE.Visible = false;

                str_temp = "";

                // Maximum is raised to 255 before any branch assigns a Value. NumericUpDown throws
                // ArgumentOutOfRangeException when Value is set outside Minimum..Maximum.
                dec_num_ch_mask_maxi = num_ch_mask_maxi;
                NUM_PERF_CH_MASK.Maximum  = dec_num_ch_mask_maxi;
                
                // Regions are matched with Contains on the label text, so the order of the else-if
                // tests decides which branch wins when a label holds more than one key.
                if (LB_CFG_REGION.Text.Contains("AS") == true)
                {
                    set_cb_idx(CB_AS_CH_MODE, Module1.gAsChMd);
                }
                else if (LB_CFG_REGION.Text.Contains("CN") == true)
                {
                    set_cb_idx(CB_CN_CH_PLAN, Module1.gCnChPlan);
                }

                // Held at 1 while this method rewrites the mask controls, and cleared to 0 before
                // the display refresh at the end.
                Module1.gChMaskChaging_flag = 1;

                // END devices get two passes over the region text. The first sets the mask panels
                // by region group. The second sets the multicast frequency and calls the region's
                // own setup.
                if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
                {
                    PN_PERF_TXPOW_CHMASK.Enabled = true;
                    BT_TARGET_CH_MASK_FREQ.Visible = true;


                    // This group and the EU_8/KZ/IL/IN group below set the same four things: both
                    // mask panels are shown and the mask maximum stays at 255.
                    if ((LB_CFG_REGION.Text.Contains("AS") == true) ||
                        (LB_CFG_REGION.Text.Contains("EU_4") == true) ||
                        (LB_CFG_REGION.Text.Contains("KR") == true) ||
                        (LB_CFG_REGION.Text.Contains("RU") == true))
                    {
                        PN_PERF_TXPOW_CHMASK.Visible = true;
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        NUM_PERF_CH_MASK.Maximum  = dec_num_ch_mask_maxi;
                    }
                    else if ((LB_CFG_REGION.Text.Contains("EU_8") == true) ||
                        (LB_CFG_REGION.Text.Contains("KZ") == true) ||
                        (LB_CFG_REGION.Text.Contains("IL") == true) ||
                        (LB_CFG_REGION.Text.Contains("IN") == true))
                    {
                        PN_PERF_TXPOW_CHMASK.Visible = true;
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        NUM_PERF_CH_MASK.Maximum  = dec_num_ch_mask_maxi;
                    }

                    else if ((LB_CFG_REGION.Text.Contains("US") == true) ||
                        (LB_CFG_REGION.Text.Contains("AU") == true) ||
                        (LB_CFG_REGION.Text.Contains("CN") == true))
                    {
                        // US, AU and CN hide the mask panel and preset the mask to 255, which sets
                        // all eight low bits. They also cap the three MAC LinkADR mask controls at
                        // the same 255.
                        PN_PERF_TXPOW_CHMASK.Visible = false;
                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        NUM_PERF_CH_MASK.Maximum  = dec_num_ch_mask_maxi;

                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        NUM_PERF_CH_MASK.Value = dec_num_ch_mask_maxi;
                        PN_CHANGE_UL_CH_FREQ.Visible = false;


                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        MAC_1_LINKADR_NUM_CH_MASK.Maximum = dec_num_ch_mask_maxi;
                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        MAC_2_LINKADR_NUM_CH_MASK.Maximum = dec_num_ch_mask_maxi;
                        dec_num_ch_mask_maxi = num_ch_mask_maxi;
                        MAC_3_LINKADR_NUM_CH_MASK.Maximum = dec_num_ch_mask_maxi;
                    }


                    // END
                    if (LB_CFG_REGION.Text.Contains("EU_868") == true)
                    {
                        // The second chain repeats PN_CHANGE_UL_CH_FREQ visibility, so its value
                        // here overrides the first chain for every region it matches. A region
                        // matching neither chain keeps whatever visibility it had before.
                        PN_CHANGE_UL_CH_FREQ.Visible = true;

                        // The double constant is cast to decimal for the NumericUpDown. The cast
                        // value must lie within that control's own Minimum..Maximum, which this
                        // method does not set.
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_123;
                        setup_region_op_n_ch_eu868();


                    }
                    else if (LB_CFG_REGION.Text.Contains("EU_433") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;

                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_433;
                        setup_region_op_n_ch_eu433();
                    }
                    else if (LB_CFG_REGION.Text.Contains("AS") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_as923;
                        setup_region_op_n_ch_as923();
                    }
                    else if (LB_CFG_REGION.Text.Contains("US") == true)
                    {
                        // US, AU and CN hide the uplink frequency panel in both chains.
                        PN_CHANGE_UL_CH_FREQ.Visible = false;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_us915;
                        setup_region_op_n_ch_us915();
                    }
                    else if (LB_CFG_REGION.Text.Contains("AU") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = false;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_us915;
                        setup_region_op_n_ch_au915();
                    }
                    else if (LB_CFG_REGION.Text.Contains("CN") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = false;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_cn470;
                        setup_region_op_n_ch_cn470();
                    }
                    else if (LB_CFG_REGION.Text.Contains("KR") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)f0_kr920;
                        setup_region_op_n_ch_kr920();
                    }
                    else if (LB_CFG_REGION.Text.Contains("IN") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)fin865_define;
                        setup_region_op_n_ch_in865();

                    }
                    else if (LB_CFG_REGION.Text.Contains("RU") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)fru864_define;
                        setup_region_op_n_ch_ru864();
                    }
                    else if (LB_CFG_REGION.Text.Contains("KZ") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)fkz865_define;
                        setup_region_op_n_ch_kz865();
                    }
                    else if (LB_CFG_REGION.Text.Contains("IL") == true)
                    {
                        PN_CHANGE_UL_CH_FREQ.Visible = true;
                        NUM_FUOTA_MC_FREQ.Value = (decimal)fil917_define;
                        setup_region_op_n_ch_il917();
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") == true)//GATEWAY
                {
                    // Gateways never show the uplink frequency panel, whatever the region.
                    PN_CHANGE_UL_CH_FREQ.Visible = false;

                    if (LB_CFG_REGION.Text.Contains("US") == true)
                    {
                        // US, AU and CN gateways disable the mask panel and hide the gateway
                        // channel list, then run the region setup. NUM_PERF_CH_MASK.Value is left
                        // unchanged here.
                        PN_PERF_TXPOW_CHMASK.Enabled = false; 
                        PN_GW_CH_LIST_ITEMS.Visible = false;
                        
                        setup_region_op_n_ch_us915();
                    }
                    else if (LB_CFG_REGION.Text.Contains("AU") == true)
                    {
                        PN_PERF_TXPOW_CHMASK.Enabled = false;
                        PN_GW_CH_LIST_ITEMS.Visible = false;

                        setup_region_op_n_ch_au915();
                    }
                    else if (LB_CFG_REGION.Text.Contains("CN") == true)
                    {
                        PN_PERF_TXPOW_CHMASK.Enabled = false;
                        PN_GW_CH_LIST_ITEMS.Visible = false;
                        setup_region_op_n_ch_cn470();
                    }
                    else
                    {
                        // Every other gateway region hides the target-mask button and enables the
                        // mask panel. The choice of mask handling then depends on the join mode
                        // text in CB_OTAA_ABP.
                        BT_TARGET_CH_MASK_FREQ.Visible = false;
                        PN_PERF_TXPOW_CHMASK.Visible = true;
                        PN_PERF_TXPOW_CHMASK.Enabled = true;

                        if (CB_OTAA_ABP.Text.Contains("OTAA") == true)
                        {
                            PN_GW_CH_LIST_ITEMS.Visible = false;


                            if (LB_CFG_REGION.Text.Contains("EU_868") == true)
                            {
                                // The mask is pow(2, n) - 1 with n taken from the region's gateway
                                // channel count. Read as 2 to the n, this sets the n low bits: n =
                                // 3 gives 8 - 1 = 7, binary 111. It is written before the region
                                // setup call runs.
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_EU8_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_eu868();
                            }
                            else if (LB_CFG_REGION.Text.Contains("EU_433") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_EU4_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_eu433();
                            }
                            else if (LB_CFG_REGION.Text.Contains("AS") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_AS_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_as923();
                            }
                            else if (LB_CFG_REGION.Text.Contains("KR") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_KR_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_kr920();
                            }
                            else if (LB_CFG_REGION.Text.Contains("IN") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_IN_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_in865();

                            }
                            else if (LB_CFG_REGION.Text.Contains("RU") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_RU_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_ru864();
                            }
                            else if (LB_CFG_REGION.Text.Contains("KZ") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_KZ_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_kz865();
                            }
                            else if (LB_CFG_REGION.Text.Contains("IL") == true)
                            {
                                NUM_PERF_CH_MASK.Value = (decimal)(Module1.pow(2.0, Module1.gNUM_IL_GW_CH_MASK) - 1.0);
                                setup_region_op_n_ch_il917();
                            }
                        }
                        else
                        {
                            // With any mode text other than OTAA, the gateway channel list is
                            // shown and the mask range is reset to 0..255. No region setup routine
                            // runs in this case.
                            PN_GW_CH_LIST_ITEMS.Visible = true;
                            dec_num_ch_mask_maxi = num_ch_mask_maxi;
                            NUM_PERF_CH_MASK.Maximum  = dec_num_ch_mask_maxi;
                        }
                    }

                }

                Module1.gChMaskChaging_flag = 0;

                // The steps after the flag is cleared refresh the perf tab, save the frequency
                // variables and relabel the three MAC new-channel frequencies. They run for every
                // DUT type and region, including ones no branch matched.
                show_ch_mask_and_rx2_freq_vis_in_perftab();

                save_variable_freq();

                // The (int) cast truncates the decimal index before it is used to look up the
                // label text.
                set_newch_freq_value_text((int)MAC_1_NEWCH_NUM_INDEX.Value, LB_MAC_1_NEW_CH_FREQ);
                set_newch_freq_value_text((int)MAC_2_NEWCH_NUM_INDEX.Value, LB_MAC_2_NEW_CH_FREQ);
                set_newch_freq_value_text((int)MAC_3_NEWCH_NUM_INDEX.Value, LB_MAC_3_NEW_CH_FREQ);

                filtout_target_mask_n_ckbox_with_ch_mask();
                // Cleared last, after filtering the target mask, so the calls above still run
                // under the guard.
                Module1.gSetting_region_ch_info = 0;
            }
        }


        /// <summary>
        /// Checks 16 power-target/min/max triplets (indices 0 to 15) only when the TX power mode
        /// text contains "CERTI_CW". Each triplet goes to Module1.check_invalid_perf_pow_range. In
        /// any other mode all 32 min/max controls are set back to black text, whatever color they
        /// held.
        /// </summary>
        private void check_pow_target_range_valid_ato_mode()
        {
            if (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW"))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_0, NUM_PERF_SENS_POW_CRI_POW_MIN_0, NUM_PERF_SENS_POW_CRI_POW_MAX_0);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_1, NUM_PERF_SENS_POW_CRI_POW_MIN_1, NUM_PERF_SENS_POW_CRI_POW_MAX_1);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_2, NUM_PERF_SENS_POW_CRI_POW_MIN_2, NUM_PERF_SENS_POW_CRI_POW_MAX_2);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_3, NUM_PERF_SENS_POW_CRI_POW_MIN_3, NUM_PERF_SENS_POW_CRI_POW_MAX_3);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_4, NUM_PERF_SENS_POW_CRI_POW_MIN_4, NUM_PERF_SENS_POW_CRI_POW_MAX_4);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_5, NUM_PERF_SENS_POW_CRI_POW_MIN_5, NUM_PERF_SENS_POW_CRI_POW_MAX_5);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_6, NUM_PERF_SENS_POW_CRI_POW_MIN_6, NUM_PERF_SENS_POW_CRI_POW_MAX_6);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_7, NUM_PERF_SENS_POW_CRI_POW_MIN_7, NUM_PERF_SENS_POW_CRI_POW_MAX_7);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_8, NUM_PERF_SENS_POW_CRI_POW_MIN_8, NUM_PERF_SENS_POW_CRI_POW_MAX_8);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_9, NUM_PERF_SENS_POW_CRI_POW_MIN_9, NUM_PERF_SENS_POW_CRI_POW_MAX_9);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_SENS_POW_CRI_POW_MIN_10, NUM_PERF_SENS_POW_CRI_POW_MAX_10);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_SENS_POW_CRI_POW_MIN_11, NUM_PERF_SENS_POW_CRI_POW_MAX_11);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_SENS_POW_CRI_POW_MIN_12, NUM_PERF_SENS_POW_CRI_POW_MAX_12);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_SENS_POW_CRI_POW_MIN_13, NUM_PERF_SENS_POW_CRI_POW_MAX_13);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_SENS_POW_CRI_POW_MIN_14, NUM_PERF_SENS_POW_CRI_POW_MAX_14);
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_SENS_POW_CRI_POW_MIN_15, NUM_PERF_SENS_POW_CRI_POW_MAX_15);
            }
            else
            {
                NUM_PERF_SENS_POW_CRI_POW_MIN_0.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_0.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_1.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_1.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_2.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_2.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_3.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_3.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_4.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_4.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_5.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_5.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_6.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_6.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_7.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_7.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_8.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_8.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_9.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_9.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_10.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_10.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_11.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_11.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_12.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_12.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_13.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_13.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_14.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_14.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MIN_15.ForeColor = Color.Black;
                NUM_PERF_SENS_POW_CRI_POW_MAX_15.ForeColor = Color.Black;
            }
        }





        /// <summary>
        /// Selects perf display item 3 and runs the full region channel setup. show_current_work(7)
        /// is called only when no DUT data is being opened, i.e. gOpeningDutDataflag is 0.
        /// </summary>
        private void setup_region_params()
        {
            sel_perf_test_item_display_in_perftab(3);
            setup_region_ch_info();

            if (Module1.gOpeningDutDataflag == 0)
            {
                show_current_work(7);
            }

        }

        /// <summary>
        /// Applies a region change. The region setup is skipped while gOpeningDutDataflag is
        /// nonzero, but the mask filtering always runs. When the setup does run, the filtering
        /// therefore happens twice: once inside setup_region_ch_info and once here.
        /// </summary>
        private void set_lora_region_ato_cb()
        {
            if (Module1.gOpeningDutDataflag == 0)
            {
                setup_region_params();
            }

            filtout_target_mask_n_ckbox_with_ch_mask();

            // A black top panel is the condition for re-running the matching RX1, RX2 or TX power
            // checkbox setup, so each of the three is handled independently.
            if (PN_PERF_PER_RX1_CK_TOP.BackColor == Color.Black)
            {
                set_rx1_checkbox_top_in_perftab();
            }

            if (PN_PERF_PER_RX2_CK_TOP.BackColor == Color.Black)
            {
                set_rx2_checkbox_top_in_perftab();
            }
            if (PN_PERF_TX_POW_CK_TOP.BackColor == Color.Black)
            {
                set_txpow_checkbox_top_in_perftab();
            }

            // Ends on display item 4, after setup_region_params has shown item 3.
            sel_perf_test_item_display_in_perftab(4);
        }


        /// <summary>
        /// Toggles a certification tree by reading the button glyph. "▼" expands every node and
        /// flips the glyph to "▲". Any other text collapses the tree and then reopens only the
        /// first root node. That second path needs at least one root node, otherwise Nodes[0]
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void set_expand_cert_items(Button BT, TreeView TREE)
        {
            if (BT.Text.Equals("▼"))
            {
                BT.Text = "▲";
                TREE.ExpandAll();
            }
            else
            {
                BT.Text = "▼";
                TREE.CollapseAll();
                TREE.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Each ALL_EXT click handler passes its own button and tree to set_expand_cert_items, so
        /// the glyph and tree state stay paired per region.
        /// </summary>
        private void BT_CERTI_FUOTA_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_FUOTA_ALL_EXT, TREE_CERTI_FT_TC);
        }

        private void BT_CERTI_EU_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_EU_ALL_EXT, TREE_CERTI_EU_TC);
        }

        private void BT_CERTI_US_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_US_ALL_EXT, TREE_CERTI_US_TC);
        }

        private void BT_CERTI_AS_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_AS_ALL_EXT, TREE_CERTI_AS_TC);
        }

        private void BT_CERTI_KR_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_KR_ALL_EXT, TREE_CERTI_KR_TC);
        }

        private void BT_CERTI_SK_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_SK_ALL_EXT, TREE_CERTI_SK_TC);
        }

        private void BT_CERTI_IN_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_IN_ALL_EXT, TREE_CERTI_IN_TC);
        }

        private void BT_CERTI_ALL_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_ALL_ALL_EXT, TREE_CERTI_ALL_TC);
        }

        /// <summary>
        /// Returns 0 when the project folder was created and the new project loaded, and -1
        /// otherwise. The extension test is a case-sensitive Contains on ".prj" or ".PRJ", so a
        /// name with only ".Prj" is rejected, while a name with ".prj" anywhere in it passes. The
        /// early return happens before the form is disabled, so the form stays usable.
        /// </summary>
        private int create_new_project(SaveFileDialog savePrj)
        {
            int create_prj_ok = 0;

            string bakup_prj_name = null, bakup_prj_path = null;
            string bakup_dut_name = null, bakup_dut_path = null;


            bakup_dut_path = null;
            bakup_prj_name = null;
            bakup_prj_path = null;
            bakup_dut_name = null;

            if ((savePrj.FileName.Contains(".prj") == false) &&
                (savePrj.FileName.Contains(".PRJ") == false))
            {
                return -1;
            }

            try
            {
                // Failures while clearing the log or saving the utility ini are swallowed, and
                // project creation continues.
                richTextBox1.Clear();

                try
                {
                    save_ini_util("rwc5020.ini");
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            Module1.gDemoPrjFlag = 0;

            // The form stays disabled until one of the two branches below re-enables it before
            // returning.
            this.Enabled = false;

            // These settings files are written while the old project is still current, before
            // set_prj_name_path switches to the new one.
            save_ini_prot_params();
            save_ini_nst();
            save_fuota_params_ini();
            save_ini_perf_parm();

            create_prj_ok = 0;

            // The four text boxes are backed up so the failure branch can restore the previous
            // project's display.
            bakup_prj_name = TB_PRJ_NAME.Text;
            bakup_prj_path = TB_PROJECT_PATH.Text;
            bakup_dut_name = TB_DUT_NAME.Text;
            bakup_dut_path = TB_DUT_PATH.Text;

            // This sets PrjData.PrjPath to the chosen file's project folder before CreateDirectory
            // uses it. Directory.CreateDirectory also succeeds when the folder already exists.
            set_prj_name_path(savePrj.FileName);

            try
            {
                System.IO.Directory.CreateDirectory(PrjData.PrjPath);
                create_prj_ok = 1;
            }
            catch (Exception)
            {
                create_prj_ok = 0;
            }

            if (create_prj_ok == 1)
            {
                // The text boxes and PrjData are reset to NONE placeholders and the DUT list is
                // cleared. set_prj_name_path is then called again because these assignments
                // overwrote the names and paths it derived from the chosen file.
                TB_PRJ_NAME.Text    = "NONE";
                TB_PROJECT_PATH.Text = ".\\";
                TB_DUT_NAME.Text = "NONE";
                TB_DUT_PATH.Text = "";

                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.DutName = TB_DUT_NAME.Text;

                PrjData.MotherPath = ".";
                CB_DUT_LIST.Items.Clear();
                CB_DUT_LIST.Text = "NONE";

                set_prj_name_path(savePrj.FileName);

                set_prj_ini_name();

                // The project ini is written only when set_prj_ini_name produced a real name
                // rather than "NONE".
                if (PrjData.PrjIniName.Equals("NONE") == false)
                {
                    save_ini_prj(PrjData.PrjIniName);
                }

                open_project_infos();

                delCurrentProjectToolStripMenuItem1.Enabled = true;


                init_duts_all_test_result_status();
                update_bmp_list(PrjData.DutPath);

                this.Enabled = true;
                return 0;
            }
            else
            {
                // On failure the previous project's text and PrjData fields come back from the
                // backups. The name and path are then re-derived from the restored project name.
                TB_PRJ_NAME.Text = bakup_prj_name;
                TB_PROJECT_PATH.Text = bakup_prj_path;
                TB_DUT_NAME.Text = bakup_dut_name;
                TB_DUT_PATH.Text = bakup_dut_path;

                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.DutName = TB_DUT_NAME.Text;

                set_prj_name_path(PrjData.PrjName);

                MessageBox.Show("Cannot create file\ndue to some reason");
                this.Enabled = true;
                return -1;
            }
        }

        /// <summary>
        /// The dialog starts on the "*.prj" pattern. The return value of create_new_project is
        /// ignored, so a rejected extension ends silently without a message.
        /// </summary>
        private void newProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            savePrj.DefaultExt = "prj";
            savePrj.Filter = "Project file|*.prj";
            savePrj.Title = "New Project file";
            savePrj.FileName = "*.prj";



            if (savePrj.ShowDialog() == DialogResult.OK)
            {
                create_new_project(savePrj);
            }
        }

        /// <summary>
        /// Loads a project from its ini path. PrjData.DutName is tested before open_project_infos
        /// runs, so it still holds the previously loaded DUT name. Any failure while resetting the
        /// DUT result status is swallowed.
        /// </summary>
        private void open_prj(string prj_name)
        {
            PrjData.PrjIniName = prj_name;
            PrjData.MotherPath = Module1.mother_path(prj_name);

            if (Module1.mother_path(prj_name).Equals("") == false && PrjData.DutName.Equals("NONE") == false)
            {
                try
                {
                    init_duts_all_test_result_status();

                }
                catch
                {
                }
            }

            set_prj_name_path(prj_name);

            open_project_infos();

            // The delete-project menu item is enabled for any loaded project except "NONE".
            if (PrjData.PrjName.Equals("NONE"))
            {
                delCurrentProjectToolStripMenuItem1.Enabled = false;
            }
            else
            {
                delCurrentProjectToolStripMenuItem1.Enabled = true;
            }

            // With no DUT selected the path box shows "NONE". Otherwise the bitmap list is rebuilt
            // from the DUT path.
            if (CB_DUT_LIST.Text.Equals("NONE"))
            {
                TB_DUT_PATH.Text = "NONE";
            }
            else
            {
                update_bmp_list(PrjData.DutPath);
            }

            // The text boxes are refreshed from PrjData only after open_project_infos has filled
            // it.
            TB_PRJ_NAME.Text = PrjData.PrjName;
            TB_PROJECT_PATH.Text = PrjData.PrjPath;
            TB_DUT_NAME.Text = PrjData.DutName;

            // The perf view is redrawn with the stored report selection only when the perf tab is
            // the one currently shown.
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                click_perf_test_title(Module1.gPerfTestReportSel);
            }
        }

        /// <summary>
        /// Rejects any file name that lacks ".prj" or contains ".ini", so "a.prj.ini" is refused.
        /// When the current project is a real one (neither ".\\" nor "NONE"), its utility and
        /// project ini files are saved before switching, with save errors swallowed.
        /// </summary>
        private void save_prvprj_open_newprj(OpenFileDialog myOpenPrj)
        {
            if ((myOpenPrj.FileName.Contains(".prj") == false) ||
                (myOpenPrj.FileName.Contains(".ini")))
            {
                MessageBox.Show("Wrong file name or format");
                remov_wait_win();
                return;
            }
            else
            {
                popup_wait_win();

                if(PrjData.PrjName.Equals(".\\")==false &&
                    PrjData.PrjName.Equals("NONE")==false)
                {
                    try
                    {
                        save_ini_util("rwc5020.ini");
                        save_ini_prj(PrjData.PrjIniName);
                        // Blocks the UI thread for 300 ms after saving the old project and before
                        // the new one is loaded.
                        Thread.Sleep(300);
                    }
                    catch
                    {
                    }
                }

                PrjData.PrjIniName = myOpenPrj.FileName;
                open_prj(PrjData.PrjIniName);

                // The tests use the newly opened project's name, so the recent-project list is
                // updated only when a real project was loaded.
                if (PrjData.PrjName.Equals(".\\") == false &&
                    PrjData.PrjName.Equals("NONE") == false)
                {
                    // Unlike the save before the switch, this save is not inside a try block, so
                    // an exception here propagates out before the form is re-enabled or the wait
                    // window removed.
                    save_ini_util("rwc5020.ini");
                    update_last_prj_list("rwc5020.ini");
                }

                this.Enabled = true;
                // Opening always ends with gAtest_flag reset to 0 and the wait window removed.
                Module1.gAtest_flag = 0;
                remov_wait_win();
            }
        }
        /// <summary>
        /// Passes the chosen file to save_prvprj_open_newprj only when the dialog returns OK.
        /// Cancel leaves the current project untouched.
        /// </summary>
        private void openProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (openPrj.ShowDialog() == DialogResult.OK)
            {
                save_prvprj_open_newprj(openPrj);
            }
        }
    }
}
