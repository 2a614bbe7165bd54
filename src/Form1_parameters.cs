/*
 * Moves the protocol, RF, gateway-clock, channel-mask and key settings of the parameter window
 * between its controls and a per-DUT INI file, section PROT_PARAMS. save_ini_prot_params writes
 * each control under a key. open_ini_prot_params reads the same keys back, passing each control's
 * current value as the default, so a missing key leaves that control unchanged. Both build the
 * file path from PrjData.DutPath and the DUT name text box. The other methods reset the scroll
 * panels, flip the basic/advanced button and rebuild the layout, fill default key strings, and
 * enable the EUI boxes according to the device type and the EUI checkbox.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Microsoft.Office.Interop;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Puts the three scrollable parameter panels back at their top and zeroes their scroll
        /// bars, so each panel's offset and the position of its scroll bar agree again.
        /// </summary>
        private void init_param_scrol_values()
        {
            PN_ADV_PARM.Top = 0;
            PN_ADV_CH.Top = 0;
            PN_NST_PROT_INN.Top = 0;

            this.VSCR_ADV_PARM.Value = 0;
            this.VSCR_ADV_CH_INFO.Value = 0;
            this.VSCR_NST_PROT.Value = 0;
        }

        /// <summary>
        /// Switches the parameter window between its two display modes and rebuilds the window for
        /// the new one.
        /// </summary>
        private void BT_PARM_STYLE_Click(object sender, EventArgs e)
        {
            // The button label holds the mode. A label containing ▼ becomes "▲ BASIC" and any
            // other label becomes "▼ ADVANCED", so successive clicks alternate between the two.
            if(this.BT_PARM_STYLE.Text.Contains("▼"))
            {
                this.BT_PARM_STYLE.Text = "▲ BASIC";
            }
            else
            {
                this.BT_PARM_STYLE.Text = "▼ ADVANCED";
            }
            // Both setup calls run after the label has changed, so the region channel info and the
            // window layout are rebuilt on every click.
            setup_region_ch_info();
            setup_cfg_win_params_and_pos();
        }

        /// <summary>
        /// Only hides the window. This handler writes nothing to the INI file, so values edited
        /// since the last save are not stored by this path.
        /// </summary>
        private void BT_CANCEL_PARAM_Click(object sender, EventArgs e)
        {
            set_config_win_invisible();
        }

        /// <summary>
        /// Writes every protocol control of the window into the DUT's INI file. Combo boxes are
        /// stored as their selected index, numeric controls as text, and key and counter boxes as
        /// their raw text. Key names must match those read by open_ini_prot_params, or a value
        /// saved here will not be restored.
        /// </summary>
        private void save_ini_prot_params()
        {
            myini.INI iniFile = null;

            // Nothing is saved unless a real project is open, a DUT is named and the DUT combo box
            // shows some text. For example, a project name of "NONE" returns here before any file
            // is touched.
            if(PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || this.CB_DUT_LIST.Text.Length==0) return;

            if (PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE"))
            {
                return;
            }
            // Of the repeated checks, only the empty DUT name adds a stop that the combined
            // condition above does not already cover.
            if (PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE"))
            {
                return;
            }

            if (!PrjData.DutName.Equals("NONE"))
            {
                try
                {
                    // The file name comes from the DUT name text box, not from PrjData.DutName.
                    // For example, a DUT path of "P\DUT" and a box text of "Node1" give
                    // "P\DUT\Node1Param.ini".
                    iniFile = new myini.INI(PrjData.DutPath + "\\" + this.TB_DUT_NAME.Text + "Param.ini");
                }
                catch (Exception)
                {
                    // If the INI object cannot be built, the method returns silently and nothing
                    // is saved.
                    return;
                }

                // Combo box indexes are stored as doubles. A combo box with no selection has
                // SelectedIndex -1, so -1 is what gets written.
                iniFile.writeINI("PROT_PARAMS", "ACTIVATION", (double)this.CB_OTAA_ABP.SelectedIndex);
                // The checkbox is stored as 1 or 0. On load, any non-zero value counts as checked.
                iniFile.writeINI("PROT_PARAMS", "CK_EUI_YES", (double)(this.CK_EUI_YES.Checked == true ? 1 : 0));
                // Key, EUI and address texts are written exactly as typed, with no length or hex
                // check here.
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_APP", this.TB_KEY_VALUE_APP.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_NWK", this.TB_KEY_VALUE_NWK.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_DEV_EUI", this.TB_KEY_VALUE_DEV_EUI.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_JOIN_EUI", this.TB_KEY_VALUE_JOIN_EUI.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_APP_EUI", this.TB_KEY_VALUE_APP_EUI.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_APPS", this.TB_KEY_VALUE_APPS.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_DEV_ADDR", this.TB_KEY_VALUE_DEV_ADDR.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_NWKS", this.TB_KEY_VALUE_NWKS.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_FNWKS", this.TB_KEY_VALUE_FNWKS.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_SNWKS", this.TB_KEY_VALUE_SNWKS.Text);
                iniFile.writeINI("PROT_PARAMS", "KEY_VALUE_NWKSE", this.TB_KEY_VALUE_NWKSE.Text);

                iniFile.writeINI("PROT_PARAMS", "OPERATOR", (double)this.CB_OPERATOR.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_ADR_ONOFF", (double)this.CB_PROT_ADR_ONOFF.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_MIC_ERR_DISP", (double)this.CB_PROT_MIC_ERR_DISP.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_MAC_RSP_SLOT", (double)this.CB_PROT_MAC_RSP_SLOT.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_MAC_RSP_FLD", (double)this.CB_PROT_MAC_RSP_FLD.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_DL_SLOT", (double)this.CB_PROT_DL_SLOT.SelectedIndex);
                // Numeric control values are written with decimal.ToString(), which formats with
                // the current culture. open_ini_prot_params reads them back as doubles and
                // converts them to decimal.
                decimal prot_beacon_ping_peri = this.NUM_PROT_BEACON_PING_PERI.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_PING_PERI", prot_beacon_ping_peri.ToString() );
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_PING_DR", (double)this.CB_PROT_BEACON_PING_DR.SelectedIndex);
                decimal prot_beacon_lat = this.NUM_PROT_BEACON_LAT.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_LAT", prot_beacon_lat.ToString() );
                decimal prot_beacon_lon = this.NUM_PROT_BEACON_LON.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_LON", prot_beacon_lon.ToString() );
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_DR", (double)this.CB_PROT_BEACON_DR.SelectedIndex);
                decimal prot_beacon_freq = this.NUM_PROT_BEACON_FREQ.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_FREQ", prot_beacon_freq.ToString() );
                decimal prot_beacon_tofs = this.NUM_PROT_BEACON_TOFFSET.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_BEACON_TOFS", prot_beacon_tofs.ToString() );
                decimal rf_tx_pow = this.NUM_RF_TX_POW.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_TX_POW", rf_tx_pow.ToString() );
                decimal rf_pathloss = this.NUM_RF_PATHLOSS.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_PATHLOSS", rf_pathloss.ToString() );
                decimal rf_sysclk_offset = this.NUM_RF_SYSCLK_OFFSET.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_SYSCLK_OFFSET", rf_sysclk_offset.ToString() );
                decimal rf_freq_offset = this.NUM_RF_FREQ_OFFSET.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_FREQ_OFFSET", rf_freq_offset.ToString() );
                decimal rf_time_offset = this.NUM_RF_TIME_OFFSET.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_TIME_OFFSET", rf_time_offset.ToString() );

                iniFile.writeINI("PROT_PARAMS", "CLAA_MODE", (double)this.CB_CLAA_MODE.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "CH_GROUP", (double)this.CB_RF_CHGRP.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "PROT_NW_TYPE", (double)this.CB_PROT_NW_TYPE.SelectedIndex);
                // The two frame counter values are stored as plain text. Loading puts the same
                // text back into the boxes.
                iniFile.writeINI("PROT_PARAMS", "PROT_UPDATE_CNT", this.TB_FCNT_VAL.Text);
                iniFile.writeINI("PROT_PARAMS", "PROT_UPDATE_AFCNT", this.TB_AFCNT_VAL.Text);
                decimal gw_year = this.NUM_GW_YEAR.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_YEAR", gw_year.ToString() );
                decimal gw_month = this.NUM_GW_MONTH.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_MONTH", gw_month.ToString() );
                decimal gw_day = this.NUM_GW_DAY.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_DAY", gw_day.ToString() );
                decimal gw_hour = this.NUM_GW_HOUR.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_HOUR", gw_hour.ToString() );
                decimal gw_min = this.NUM_GW_MIN.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_MIN", gw_min.ToString() );
                decimal gw_sec = this.NUM_GW_SEC.Value; 
                iniFile.writeINI("PROT_PARAMS", "GW_SEC", gw_sec.ToString() );

                decimal prot_net_id = this.NUM_PROT_NET_ID.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_NET_ID", prot_net_id.ToString() );
                decimal prot_rx1_dr_ofs = this.NUM_PROT_RX1_DR_OFS.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_RX1_DR_OFS", prot_rx1_dr_ofs.ToString() );
                iniFile.writeINI("PROT_PARAMS", "PROT_RX2_DR", (double)this.CB_PROT_RX2_DR.SelectedIndex);
                decimal prot_rx_dly = this.NUM_PROT_RX_DLY.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_RX_DLY", prot_rx_dly.ToString() );
                decimal link_margin = this.NUM_LINK_MARGIN.Value; 
                iniFile.writeINI("PROT_PARAMS", "LINK_MARGIN", link_margin.ToString() );
                decimal gateway_cnt = this.NUM_GATEWAY_CNT.Value; 
                iniFile.writeINI("PROT_PARAMS", "GATEWAY_CNT", gateway_cnt.ToString() );
                decimal rsp_fld_bat = this.NUM_PROT_MAC_RSP_BAT.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", rsp_fld_bat.ToString() );
                // PROT_MAC_RSP_BAT is written twice from the same control, so the key ends up
                // holding that control's value either way.
                decimal prot_mac_rsp_bat = this.NUM_PROT_MAC_RSP_BAT.Value; 
                iniFile.writeINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", prot_mac_rsp_bat.ToString() );
                // The six channel mask values are saved without limits. On load, only mask 4 is
                // checked against a region-dependent maximum.
                decimal rf_ch_mask_0 = this.NUM_RF_CH_MASK_0.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_0", rf_ch_mask_0.ToString() );
                decimal rf_ch_mask_1 = this.NUM_RF_CH_MASK_1.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_1", rf_ch_mask_1.ToString() );
                decimal rf_ch_mask_2 = this.NUM_RF_CH_MASK_2.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_2", rf_ch_mask_2.ToString() );
                decimal rf_ch_mask_3 = this.NUM_RF_CH_MASK_3.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_3", rf_ch_mask_3.ToString() );
                decimal rf_ch_mask_4 = this.NUM_RF_CH_MASK_4.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_4", rf_ch_mask_4.ToString() );
                decimal rf_ch_mask_5 = this.NUM_RF_CH_MASK_5.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_CH_MASK_5", rf_ch_mask_5.ToString() );
                decimal rf_vary_freq = this.NUM_CH_VERI_FREQ.Value; 
                iniFile.writeINI("PROT_PARAMS", "RF_VARY_FREQ", rf_vary_freq.ToString() );

                // Dwell time indexes are stored like the other combo boxes. On load they are
                // assigned directly, not through set_cb_idx.
                iniFile.writeINI("PROT_PARAMS", "RX2_DR", (double)this.CB_CFG_RX2_DR.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "UL_DWELL_T", (double)this.CB_UL_DWELL_T.SelectedIndex);
                iniFile.writeINI("PROT_PARAMS", "DL_DWELL_T", (double)this.CB_DL_DWELL_T.SelectedIndex);
                // The values are saved before the object is disposed, and the object is not used
                // afterwards.
                iniFile.saveINI();
                iniFile.Dispose();
            }
        }

        /// <summary>
        /// Overwrites every key, EUI and address box with its default value. The default is 32 hex
        /// digits for the key boxes, 16 for the three EUI boxes and 8 for the device address,
        /// ending in 1. These are the same strings validate_all_key_values and open_ini_prot_params
        /// use as defaults.
        /// </summary>
        private void set_all_key_values()
        {
            this.TB_KEY_VALUE_APP.Text      = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_NWK.Text      = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_DEV_EUI.Text  = "0000000000000001";
            this.TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            this.TB_KEY_VALUE_APP_EUI.Text  = "0000000000000001";
            this.TB_KEY_VALUE_APPS.Text     = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
            this.TB_KEY_VALUE_NWKS.Text     = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_FNWKS.Text    = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_SNWKS.Text    = "00000000000000000000000000000001";
            this.TB_KEY_VALUE_NWKSE.Text    = "00000000000000000000000000000001";
        }

        /// <summary>
        /// Fills only the boxes that are empty with the same defaults as set_all_key_values. Any
        /// non-empty text is left as it is, whatever its length or content.
        /// </summary>
        private void validate_all_key_values()
        {
            if (this.TB_KEY_VALUE_APP.Text.Length == 0)
            {
                this.TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_NWK.Text.Length == 0)
            {
                this.TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
            {
                this.TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
            }
            if (this.TB_KEY_VALUE_JOIN_EUI.Text.Length == 0)
            {
                this.TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            }
            if (this.TB_KEY_VALUE_APP_EUI.Text.Length == 0)
            {
                this.TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
            }
            if (this.TB_KEY_VALUE_APPS.Text.Length == 0)
            {
                this.TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
            {
                this.TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
            }
            if (this.TB_KEY_VALUE_NWKS.Text.Length == 0)
            {
                this.TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_FNWKS.Text.Length == 0)
            {
                this.TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_SNWKS.Text.Length == 0)
            {
                this.TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
            }
            if (this.TB_KEY_VALUE_NWKSE.Text.Length == 0)
            {
                this.TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
            }
        }

        /// <summary>
        /// Loads the DUT's INI file into the parameter window controls in a fixed order, key by
        /// key. Every read passes the control's current value as its default. Any exception ends
        /// the whole load silently, so the controls after the failing step keep their previous
        /// values.
        /// </summary>
        private void open_ini_prot_params()
        {
            // These are the upper limits applied to channel mask 4: 255 for US/AU regions, 65535
            // otherwise. A US/AU value above 255 is replaced by 1.
            int US915_AU915_MAX_NB_CHANNELS = 255;
            int US915_AU915_HYBRID_RND_CHANNELS = 1;
            int EU868_KR920_AS923_MAX_NB_CHANNELS = 65535;

            myini.INI iniFile = null;

            // Unlike saving, loading checks only the project name. An empty or "NONE" DUT name
            // still leads to a file path being built.
            if(PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE")) return;

            int tmp = 0;
            double tmpR = 0.0;
            byte  tmpD = 0;
            decimal tmpVal;
            
            try
            {
                // Uses the same path rule as saving. If construction throws, iniFile stays null,
                // the first readINI below throws, and the outer catch ends the load with no
                // control changed.
                iniFile = new myini.INI(PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "Param.ini");
            }
            catch (Exception)
            {
            }

            try
            {
                // Each double read for a combo box is cast to int, which truncates toward zero,
                // before set_cb_idx applies it.
                tmp = (int)iniFile.readINI("PROT_PARAMS", "ACTIVATION", (double)this.CB_OTAA_ABP.SelectedIndex);
                set_cb_idx(CB_OTAA_ABP, tmp);
                // Any non-zero stored value checks the box, so both 1 and 2 load as checked.
                tmp = (int)iniFile.readINI("PROT_PARAMS", "CK_EUI_YES", (double)(this.CK_EUI_YES.Checked == true ? 1 : 0));
                if(tmp!=0)tmpD = 1;
                else      tmpD = 0;
                this.CK_EUI_YES.Checked = (tmpD == 0 ? false : true);
                // A missing key falls back to the same default strings set_all_key_values uses,
                // not to the current box text.
                TB_KEY_VALUE_APP.Text       = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_APP",       "00000000000000000000000000000001");
                TB_KEY_VALUE_NWK.Text       = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_NWK",       "00000000000000000000000000000001");
                TB_KEY_VALUE_DEV_EUI.Text   = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_DEV_EUI",   "0000000000000001");
                TB_KEY_VALUE_JOIN_EUI.Text  = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_JOIN_EUI",  "0000000000000001");
                TB_KEY_VALUE_APP_EUI.Text   = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_APP_EUI",   "0000000000000001");
                TB_KEY_VALUE_APPS.Text      = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_APPS",      "00000000000000000000000000000001");
                TB_KEY_VALUE_DEV_ADDR.Text  = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_DEV_ADDR",  "00000001");
                TB_KEY_VALUE_NWKS.Text      = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_NWKS",      "00000000000000000000000000000001");
                TB_KEY_VALUE_FNWKS.Text     = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_FNWKS",     "00000000000000000000000000000001");
                TB_KEY_VALUE_SNWKS.Text     = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_SNWKS",     "00000000000000000000000000000001");
                TB_KEY_VALUE_NWKSE.Text     = iniFile.readINI("PROT_PARAMS", "KEY_VALUE_NWKSE",     "00000000000000000000000000000001");

                tmp = (int)iniFile.readINI("PROT_PARAMS", "OPERATOR", (double)this.CB_OPERATOR.SelectedIndex);
                set_cb_idx(CB_OPERATOR, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_ADR_ONOFF", (double)this.CB_PROT_ADR_ONOFF.SelectedIndex);
                set_cb_idx(CB_PROT_ADR_ONOFF, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_MIC_ERR_DISP", (double)this.CB_PROT_MIC_ERR_DISP.SelectedIndex);
                set_cb_idx(CB_PROT_MIC_ERR_DISP, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_MAC_RSP_SLOT", (double)this.CB_PROT_MAC_RSP_SLOT.SelectedIndex);
                set_cb_idx(CB_PROT_MAC_RSP_SLOT, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_MAC_RSP_FLD", (double)this.CB_PROT_MAC_RSP_FLD.SelectedIndex);
                set_cb_idx(CB_PROT_MAC_RSP_FLD, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_DL_SLOT", (double)this.CB_PROT_DL_SLOT.SelectedIndex);
                set_cb_idx(CB_PROT_DL_SLOT, tmp);
                // The current value is passed in as the default. The NumericUpDown Value setter
                // throws if the result lies outside the control's Minimum and Maximum. That throw
                // skips every later field, including the tail steps after the reads.
                tmpVal = this.NUM_PROT_BEACON_PING_PERI.Value; 
                NUM_PROT_BEACON_PING_PERI.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_PING_PERI", (double)tmpVal );
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_PING_DR", (double)this.CB_PROT_BEACON_PING_DR.SelectedIndex);
                set_cb_idx(CB_PROT_BEACON_PING_DR, tmp);
                tmpVal = this.NUM_PROT_BEACON_LAT.Value; 
                NUM_PROT_BEACON_LAT.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_LAT", (double)tmpVal );
                tmpVal = this.NUM_PROT_BEACON_LON.Value; 
                NUM_PROT_BEACON_LON.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_LON", (double)tmpVal );
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_DR", (double)this.CB_PROT_BEACON_DR.SelectedIndex);
                set_cb_idx(CB_PROT_BEACON_DR, tmp);
                tmpVal = this.NUM_PROT_BEACON_FREQ.Value; 
                NUM_PROT_BEACON_FREQ.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_FREQ", (double)tmpVal );
                tmpVal = this.NUM_PROT_BEACON_TOFFSET.Value; 
                NUM_PROT_BEACON_TOFFSET.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_BEACON_TOFS", (double)tmpVal );
                tmpVal = this.NUM_RF_TX_POW.Value; 
                NUM_RF_TX_POW.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_TX_POW", (double)tmpVal );
                tmpVal = this.NUM_RF_PATHLOSS.Value; 
                NUM_RF_PATHLOSS.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_PATHLOSS", (double)tmpVal );
                tmpVal = this.NUM_RF_SYSCLK_OFFSET.Value; 
                NUM_RF_SYSCLK_OFFSET.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_SYSCLK_OFFSET", (double)tmpVal );
                tmpVal = this.NUM_RF_FREQ_OFFSET.Value; 
                NUM_RF_FREQ_OFFSET.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_FREQ_OFFSET", (double)tmpVal );
                tmpVal = this.NUM_RF_TIME_OFFSET.Value; 
                NUM_RF_TIME_OFFSET.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_TIME_OFFSET", (double)tmpVal );

                tmp = (int)iniFile.readINI("PROT_PARAMS", "CLAA_MODE", (double)this.CB_CLAA_MODE.SelectedIndex);
                set_cb_idx(CB_CLAA_MODE, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "CH_GROUP", (double)this.CB_RF_CHGRP.SelectedIndex);
                set_cb_idx(CB_RF_CHGRP, tmp);
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_NW_TYPE", (double)this.CB_PROT_NW_TYPE.SelectedIndex);
                set_cb_idx(CB_PROT_NW_TYPE, tmp);
                // The counter boxes use their own current text as the default, so a missing key
                // leaves them unchanged.
                TB_FCNT_VAL.Text = iniFile.readINI("PROT_PARAMS", "PROT_UPDATE_CNT", TB_FCNT_VAL.Text);
                TB_AFCNT_VAL.Text = iniFile.readINI("PROT_PARAMS", "PROT_UPDATE_AFCNT", TB_AFCNT_VAL.Text);
                tmpVal = this.NUM_GW_YEAR.Value; 
                NUM_GW_YEAR.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_YEAR", (double)tmpVal );
                tmpVal = this.NUM_GW_MONTH.Value; 
                NUM_GW_MONTH.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_MONTH", (double)tmpVal );
                tmpVal = this.NUM_GW_DAY.Value; 
                NUM_GW_DAY.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_DAY", (double)tmpVal );
                tmpVal = this.NUM_GW_HOUR.Value; 
                NUM_GW_HOUR.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_HOUR", (double)tmpVal );
                tmpVal = this.NUM_GW_MIN.Value; 
                NUM_GW_MIN.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_MIN", (double)tmpVal );
                tmpVal = this.NUM_GW_SEC.Value; 
                NUM_GW_SEC.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GW_SEC", (double)tmpVal );

                tmpVal = this.NUM_PROT_NET_ID.Value; 
                NUM_PROT_NET_ID.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_NET_ID", (double)tmpVal );
                tmpVal = this.NUM_PROT_RX1_DR_OFS.Value; 
                NUM_PROT_RX1_DR_OFS.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_RX1_DR_OFS", (double)tmpVal );
                tmp = (int)iniFile.readINI("PROT_PARAMS", "PROT_RX2_DR", (double)this.CB_PROT_RX2_DR.SelectedIndex);
                set_cb_idx(CB_PROT_RX2_DR, tmp);
                tmpVal = this.NUM_PROT_RX_DLY.Value; 
                NUM_PROT_RX_DLY.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_RX_DLY", (double)tmpVal );
                tmpVal = this.NUM_LINK_MARGIN.Value; 
                NUM_LINK_MARGIN.Value = (decimal)iniFile.readINI("PROT_PARAMS", "LINK_MARGIN", (double)tmpVal );
                tmpVal = this.NUM_GATEWAY_CNT.Value; 
                NUM_GATEWAY_CNT.Value = (decimal)iniFile.readINI("PROT_PARAMS", "GATEWAY_CNT", (double)tmpVal );
                tmpVal = this.NUM_PROT_MAC_RSP_BAT.Value; 
                NUM_PROT_MAC_RSP_BAT.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)tmpVal );
                tmpVal = this.NUM_PROT_MAC_RSP_BAT.Value; 
                NUM_PROT_MAC_RSP_BAT.Value = (decimal)iniFile.readINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)tmpVal );
                tmpVal = this.NUM_RF_CH_MASK_0.Value; 
                NUM_RF_CH_MASK_0.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_0", (double)tmpVal );
                tmpVal = this.NUM_RF_CH_MASK_1.Value; 
                NUM_RF_CH_MASK_1.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_1", (double)tmpVal );
                tmpVal = this.NUM_RF_CH_MASK_2.Value; 
                NUM_RF_CH_MASK_2.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_2", (double)tmpVal );
                tmpVal = this.NUM_RF_CH_MASK_3.Value; 
                NUM_RF_CH_MASK_3.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_3", (double)tmpVal );
                tmpVal = this.NUM_RF_CH_MASK_4.Value; 
                // Mask 4 is read into tmpR first, because its limit has to be set from the region
                // before the value is assigned.
                tmpR = iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_4", (double)tmpVal );
                // A plain substring test: any region label containing "US" or "AU" takes the 255
                // limit.
                if(LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
                {
                    // Maximum is lowered before the value is assigned, so a loaded value within
                    // 255 fits. Lowering Maximum also pulls a larger current Value down to the new
                    // limit.
                    this.NUM_RF_CH_MASK_4.Maximum = (decimal)US915_AU915_MAX_NB_CHANNELS;
                    // For example, a stored 4095 in a US region is replaced by 1. A stored 200 is
                    // kept as 200.
                    if( tmpR > 255)
                    {
                        NUM_RF_CH_MASK_4.Value = (decimal)US915_AU915_HYBRID_RND_CHANNELS;
                    }
                    else
                    {
                        NUM_RF_CH_MASK_4.Value = (decimal)tmpR;
                    }
                }
                else
                {
                    // In any other region the limit is 65535, and the stored value is used as is.
                    // For example, 4095 stays 4095.
                    this.NUM_RF_CH_MASK_4.Maximum = (decimal)EU868_KR920_AS923_MAX_NB_CHANNELS;
                    NUM_RF_CH_MASK_4.Value = (decimal)tmpR;
                }
                tmpVal = this.NUM_RF_CH_MASK_5.Value; 
                NUM_RF_CH_MASK_5.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_CH_MASK_5", (double)tmpVal );
                tmpVal = this.NUM_CH_VERI_FREQ.Value; 
                NUM_CH_VERI_FREQ.Value = (decimal)iniFile.readINI("PROT_PARAMS", "RF_VARY_FREQ", (double)tmpVal );

                // The RX2 data rate is applied to its combo box first, and then passed on to the
                // link table through save_rx2_dr_to_mem_in_linktab.
                tmp = (int)iniFile.readINI("PROT_PARAMS", "RX2_DR", (double)this.CB_CFG_RX2_DR.SelectedIndex);
                set_cb_idx(CB_CFG_RX2_DR, tmp);
                save_rx2_dr_to_mem_in_linktab();

                // These two are assigned directly. An index below -1 or beyond the item count
                // throws ArgumentOutOfRangeException, and the load stops before the tail steps.
                CB_UL_DWELL_T.SelectedIndex = (int)iniFile.readINI("PROT_PARAMS", "UL_DWELL_T", (double)this.CB_UL_DWELL_T.SelectedIndex);
                CB_DL_DWELL_T.SelectedIndex = (int)iniFile.readINI("PROT_PARAMS", "DL_DWELL_T", (double)this.CB_DL_DWELL_T.SelectedIndex);

                // The tail steps run only if every read above succeeded. Refreshing the EUI box
                // states here makes them follow the checkbox value that was just loaded.
                save_variable_freq();
                system_set_key_enable_ato_eui();
                // If the channel group combo box has no selection, Items[-1] throws. The catch
                // below then swallows the exception.
                CB_RF_CHGRP.Text = CB_RF_CHGRP.Items[CB_RF_CHGRP.SelectedIndex].ToString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets whether the three EUI boxes can be edited. The key boxes are not affected.
        /// </summary>
        private void system_set_key_enable_ato_eui()
        {
            // For a device type label containing "END", the EUI boxes follow the EUI checkbox:
            // checked enables all three, unchecked disables them.
            if(this.LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                this.TB_KEY_VALUE_DEV_EUI.Enabled = this.CK_EUI_YES.Checked;
                this.TB_KEY_VALUE_APP_EUI.Enabled = this.CK_EUI_YES.Checked;
                this.TB_KEY_VALUE_JOIN_EUI.Enabled = this.CK_EUI_YES.Checked;
            }
            else
            {
                // For any other device type, the three EUI boxes are always editable, whatever the
                // checkbox shows.
                this.TB_KEY_VALUE_DEV_EUI.Enabled = true;
                this.TB_KEY_VALUE_APP_EUI.Enabled = true;
                this.TB_KEY_VALUE_JOIN_EUI.Enabled = true;
            }
        }

    }
}
