/*
 * Recomputes the visibility, enabled state, position and height of the LoRa configuration panels
 * from the device type, class, region, LoRa version, join mode, instrument serial text and the
 * selected tabs. Every text test uses Contains, so a label matches whenever it includes the
 * substring anywhere. The method first decides which panels show, then stacks the visible ones top
 * to bottom, each one either placed just below the previous panel or taking its slot when hidden,
 * and sums their heights to size the enclosing groups. It ends by setting the uplink interval
 * minimum and calling resize_mfg_window, with a flag in Module1 guarding the whole pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void setup_cfg_win_params_and_pos()
        {
            // These three locals are set once and never reassigned: the flag is compared against
            // the system clock panel's visibility, 5 becomes the end-device interval minimum and
            // 10 the gateway interval minimum.
            bool mic_err_inc_status;
            int payload_size_min;
            int gw_interval;

            mic_err_inc_status = true;
            payload_size_min = 5;
            gw_interval = 10;
            // Reentrancy guard on a flag shared through Module1: while one pass is running, any
            // nested call returns at once without touching the layout.
            if (Module1.gChanging_conf_params_flag == 1)
            {
                return;
            }
            // The flag is cleared only on the last line, so any early return added below must
            // reset it to 0 or every later call will return immediately.
            Module1.gChanging_conf_params_flag = 1;

            #region " protocol info. param ajust "
            if (CB_GWT_UL_PERIODIC.Text.Contains("CONFIRMED"))
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;
            else
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = false;

            if (CB_CLB_PERIOD_DOWN.Text.Contains("NONE"))
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = false;
            else
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;

            // An end device in Class A hides the uplink interval panel. Any other class or device
            // type shows it.
            if (LB_CFG_DUT_TYPE.Text.Contains("END")
                && LB_CFG_CLASS.Text.Contains("Class A"))
                PN_PROT_UPLNK_INTV.Visible = false;
            else
                PN_PROT_UPLNK_INTV.Visible = true;

            if (LB_CFG_DUT_TYPE.Text.Contains("END")
                && LB_CFG_CLASS.Text.Contains("Class A"))
                PN_PROT_UPLNK_INTV.Visible = false;
            else
                PN_PROT_UPLNK_INTV.Visible = true;

            // The signalling sub-panel is pinned to a fixed spot at (0, 88) on every pass.
            PN_SIGNALING_PARM_SUB.Location = new Point(0, 88);
            #endregion

            #region " region/device/class별로 항목 show/hide 처리 "
            // For an end device, the region operation panel shows for CN, KR or AS, and the
            // channel group item shows for US, AU or CN. The gateway channel mask is hidden.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_REGION.Text.Contains("CN")
                    || LB_CFG_REGION.Text.Contains("KR")
                    || LB_CFG_REGION.Text.Contains("AS"))
                    PN_REGION_OP.Visible = true;
                else
                    PN_REGION_OP.Visible = false;

                if (LB_CFG_REGION.Text.Contains("US")
                    || LB_CFG_REGION.Text.Contains("AU")
                    || LB_CFG_REGION.Text.Contains("CN"))
                    PN_CH_GRP_ITEM.Visible = true;
                else
                    PN_CH_GRP_ITEM.Visible = false;

                PN_RF_GWT_CH_MASK.Visible = false;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_CFG_REGION.Text.Contains("CN")
                    || LB_CFG_REGION.Text.Contains("KR")
                    || LB_CFG_REGION.Text.Contains("AS"))
                    PN_REGION_OP.Visible = true;
                else
                    PN_REGION_OP.Visible = false;

                // A gateway in US, AU or CN shows the channel mask with rows 3 and 4 and hides the
                // channel group item. The mask width is 272 for US or AU and 329 for CN, while its
                // height is kept.
                if (LB_CFG_REGION.Text.Contains("US")
                    || LB_CFG_REGION.Text.Contains("AU")
                    || LB_CFG_REGION.Text.Contains("CN"))
                {
                    PN_RF_GWT_CH_MASK.Visible = true;
                    PN_CHMASK_3.Visible = true;
                    PN_CHMASK_4.Visible = true;
                    PN_CH_GRP_ITEM.Visible = false;
                    if (LB_CFG_REGION.Text.Contains("US")
                        || LB_CFG_REGION.Text.Contains("AU"))
                        PN_RF_GWT_CH_MASK.Size = new System.Drawing.Size(272, PN_RF_GWT_CH_MASK.Size.Height);
                    if (LB_CFG_REGION.Text.Contains("CN"))
                        PN_RF_GWT_CH_MASK.Size = new System.Drawing.Size(329, PN_RF_GWT_CH_MASK.Size.Height);

                }
                else
                {
                    PN_RF_GWT_CH_MASK.Visible = false;
                    PN_CH_GRP_ITEM.Visible = false;
                }
            }

            // Dwell time panels: AS shows both. AU shows only the uplink one, unless the LoRa
            // version is 1.0.2 or 1.0.3, which hides both. Every other region hides both.
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                PN_UL_DWELL_T.Visible = true;
                PN_DL_DWELL_T.Visible = true;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2")
                    || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                {
                    PN_UL_DWELL_T.Visible = false;
                    PN_DL_DWELL_T.Visible = false;
                }
                else
                {
                    PN_UL_DWELL_T.Visible = true;
                    PN_DL_DWELL_T.Visible = false;
                }

            }
            else
            {
                PN_UL_DWELL_T.Visible = false;
                PN_DL_DWELL_T.Visible = false;
            }
            // This runs after the region choice and overrides it, so the dwell panels appear only
            // on the link log tab whatever the region is.
            if (TAB_MAIN_MENU.SelectedTab != TAB_LINK_LOG)
            {
                PN_UL_DWELL_T.Visible = false;
                PN_DL_DWELL_T.Visible = false;
            }
            // The RX2 info panel is shown only on the link log tab. Its height later feeds the
            // channel sub-info height.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                PN_RF_RX2_INFO.Visible = true;
            else
                PN_RF_RX2_INFO.Visible = false;

            // This runs before the stacking below, which reads GR_CONFIG_KEYS's location and
            // height to place the link parameter group and size PN_ADV_PARM.
            setup_key_box_pos();

            // These groups are reset to visible here, so the device and tab branches below only
            // ever need to hide them.
            GR_PROT_MAC_RESP_LINK_ANS.Visible = true;
            GR_PROT_MAC_RESP_JACC.Visible = true;
            VSCR_ADV_CH_INFO.Visible = true;
            GR_RF_CH_INFO.Visible = true;

            // Class B shows its RF parameters. For an end device, the Class B group also shows
            // beacon info and ends 5 px below that panel's bottom. For a gateway, beacon info is
            // hidden and the group is fixed at 60 px. Any other device type hides the Class B
            // group.
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                GR_PROT_PARM_CLASS_B.Visible = true;
                PN_CLB_RF_PARAM.Visible = true;
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    PN_PROT_BEACON_INFO.Visible = true;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;
                    GR_PROT_PARM_CLASS_B.Size = new System.Drawing.Size(GR_PROT_PARM_CLASS_B.Size.Width,
                        PN_PROT_BEACON_INFO.Location.Y + PN_PROT_BEACON_INFO.Size.Height + 5);
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    PN_PROT_BEACON_INFO.Visible = false;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;
                    GR_PROT_PARM_CLASS_B.Size = new System.Drawing.Size(GR_PROT_PARM_CLASS_B.Size.Width, 60);
                }
                else
                {
                    GR_PROT_PARM_CLASS_B.Visible = false;
                }
            }
            else
            {
                PN_CLB_RF_PARAM.Visible = false;
                GR_PROT_PARM_CLASS_B.Visible = false;
            }

            // On the certification tab, the ADR, downlink slot and all three offset panels are
            // hidden. The US sub-tab then shows the US channel group config and hides the CLAA
            // mode panel.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                PN_PROT_COM_ADR_ONOFF.Visible = false;
                PN_EDT_DL_SLOT.Visible = false;
                PN_FREQ_OFS.Visible = false;
                PN_TIME_OFS.Visible = false;
                PN_SYSCLK_OFS.Visible = false;

                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                {
                    GRB_US_CHGRP_CONFIG.Visible = true;
                    PN_CLAA_MODE.Visible = false;
                }
                else
                {
                    GRB_US_CHGRP_CONFIG.Visible = false;
                }
            }
            else
            {
                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = true;
                GRB_US_CHGRP_CONFIG.Visible = true;
                PN_FREQ_OFS.Visible = true;
                PN_TIME_OFS.Visible = true;
                // Off the certification tab, the system clock offset panel depends on the serial
                // text: hidden for RWC5020A, shown for RWC5020B or RWC5020M. Any other serial
                // leaves its visibility unchanged.
                if (LB_SERIAL.Text.Contains("RWC5020A"))
                {
                    PN_SYSCLK_OFS.Visible = false;
                }
                else if (LB_SERIAL.Text.Contains("RWC5020B"))
                {
                    PN_SYSCLK_OFS.Visible = true;
                }
                else if (LB_SERIAL.Text.Contains("RWC5020M"))
                {
                    PN_SYSCLK_OFS.Visible = true;
                }
            }

            // The comparison is against true, so it tests whether the system clock offset is
            // visible. If it is, the frequency and time offsets sit below it at y 115 and 136
            // (only those panels that are visible are moved). If it is not, both move up one 21 px
            // row to 94 and 115.
            if (PN_SYSCLK_OFS.Visible == mic_err_inc_status)
            {
                if (PN_FREQ_OFS.Visible == true)
                    PN_FREQ_OFS.Location = new Point(PN_FREQ_OFS.Location.X, 115);
                if (PN_TIME_OFS.Visible == true)
                    PN_TIME_OFS.Location = new Point(PN_TIME_OFS.Location.X, 136);
            }
            else
            {
                PN_FREQ_OFS.Location = new Point(PN_FREQ_OFS.Location.X, 94);
                PN_TIME_OFS.Location = new Point(PN_TIME_OFS.Location.X, 115);
            }

            // End device: shows the time info group and the downlink data-rate panel, and hides
            // the gateway uplink data-rate panel. This also re-shows ADR and the downlink slot,
            // even on the certification tab where they were hidden above.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                GR_PROT_PARM_TIME_INFO.Visible = true;
                PN_PROT_EDT_DL_DR.Visible = true;
                PN_PROT_GWT_UL_DR.Visible = false;

                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = true;

                // The join accept response group applies only to OTAA. The device status group is
                // never shown for an end device.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    GR_PROT_MAC_RESP_JACC.Visible = true;
                else
                    GR_PROT_MAC_RESP_JACC.Visible = false;

                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
                if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                    GR_PROT_MAC_RESP_LINK_ANS.Visible = false;
                else
                    GR_PROT_MAC_RESP_LINK_ANS.Visible = true;

                // Re-shows the time offset panel off the certification tab, because the serial
                // branch above could not hide it.
                if (TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI)
                    PN_TIME_OFS.Visible = true;

                PN_GW_CH_LIST_ITEMS.Visible = false;
                PN_UL_CH_LIST_ITEMS.Visible = true;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                PN_PROT_EDT_DL_DR.Visible = false;
                PN_PROT_GWT_UL_DR.Visible = true;

                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = false;
                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU")
                    || LB_CFG_REGION.Text.Contains("CN"))
                {
                    PN_GW_CH_LIST_ITEMS.Visible = false;
                    PN_UL_CH_LIST_ITEMS.Visible = true;
                    PN_PERF_TXPOW_CHMASK.Visible = false;
                }
                else
                {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = false;
                        PN_UL_CH_LIST_ITEMS.Visible = true;
                    }
                    else
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = true;
                        PN_UL_CH_LIST_ITEMS.Visible = false;
                    }
                }
                // A gateway swaps the join accept, link answer and time info groups for the device
                // status group, and drops the time offset panel.
                GR_PROT_PARM_TIME_INFO.Visible = false;
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = true;
                GR_PROT_MAC_RESP_LINK_ANS.Visible = false;
                PN_TIME_OFS.Visible = false;
            }
            else
            {
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
            }
            #endregion
            #region "advanced configuration group box resizing"
            // The link parameter group height is 35 px plus the height of each visible row. For
            // example, with three visible 21 px rows it becomes 35 + 63 = 98 px.
            int mylength = 35;
            if (PN_PROT_EDT_DL_DR.Visible == true)
                mylength += PN_PROT_EDT_DL_DR.Size.Height;
            if (PN_PROT_GWT_UL_DR.Visible == true)
                mylength += PN_PROT_GWT_UL_DR.Size.Height;
            if (PN_PROT_UPLNK_INTV.Visible == true)
                mylength += PN_PROT_UPLNK_INTV.Size.Height;
            if (PN_PROT_COM_UPLNK_PAYLOARD.Visible == true)
                mylength += PN_PROT_COM_UPLNK_PAYLOARD.Size.Height;

            if (PN_PROT_COM_ADR_ONOFF.Visible == true)
                mylength += PN_PROT_COM_ADR_ONOFF.Size.Height;
            if (PN_EDT_DL_SLOT.Visible == true)
                mylength += PN_EDT_DL_SLOT.Size.Height;
            if (PN_MIC_ERR_DISP.Visible == true)
                mylength += PN_MIC_ERR_DISP.Size.Height;
            if (PN_UL_DWELL_T.Visible == true)
                mylength += PN_UL_DWELL_T.Size.Height;
            if (PN_DL_DWELL_T.Visible == true)
                mylength += PN_DL_DWELL_T.Size.Height;

            GR_PROT_LINK_PARAM.Size = new System.Drawing.Size(GR_PROT_LINK_PARAM.Size.Width, mylength);

            Point temp_1;
            // The uplink interval panel starts under whichever data-rate panel this device type
            // shows. For an end device it overlaps that panel by 1 px.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                temp_1 = new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_EDT_DL_DR.Location.Y + PN_PROT_EDT_DL_DR.Size.Height - 1);
            }
            else
            {
                temp_1 = new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_GWT_UL_DR.Location.Y + PN_PROT_GWT_UL_DR.Size.Height);
            }
            PN_PROT_UPLNK_INTV.Location = temp_1;

            // Chained layout: each panel goes just below the previous one when that one is
            // visible, otherwise it takes the previous panel's location, so hidden rows leave no
            // gap.
            if (PN_PROT_UPLNK_INTV.Visible == true)
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Location = new Point(PN_PROT_COM_UPLNK_PAYLOARD.Location.X,
                    PN_PROT_UPLNK_INTV.Location.Y
                    + PN_PROT_UPLNK_INTV.Size.Height - 2);
            }
            else
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Location = PN_PROT_UPLNK_INTV.Location;
            }

            if (PN_PROT_COM_UPLNK_PAYLOARD.Visible == true)
            {
                PN_PROT_COM_ADR_ONOFF.Location = new Point(PN_PROT_COM_ADR_ONOFF.Location.X,
                                    PN_PROT_COM_UPLNK_PAYLOARD.Location.Y
                                    + PN_PROT_COM_UPLNK_PAYLOARD.Size.Height
                                    );
            }
            else
            {
                PN_PROT_COM_ADR_ONOFF.Location = PN_PROT_COM_UPLNK_PAYLOARD.Location;
            }
            // The downlink slot is always placed under the ADR panel, whether or not that panel is
            // visible.
            PN_EDT_DL_SLOT.Location = new Point(PN_EDT_DL_SLOT.Location.X,
                PN_PROT_COM_ADR_ONOFF.Location.Y
                + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);

            // The MIC error panel follows the downlink slot for an end device. For a gateway,
            // which hides the slot, it follows ADR.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                PN_MIC_ERR_DISP.Location = new Point(PN_EDT_DL_SLOT.Location.X,
                PN_EDT_DL_SLOT.Location.Y
                + PN_EDT_DL_SLOT.Size.Height - 1);
            }
            else
            {
                PN_MIC_ERR_DISP.Location = new Point(PN_PROT_COM_ADR_ONOFF.Location.X,
                PN_PROT_COM_ADR_ONOFF.Location.Y
                + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);
            }

            // The dwell time panels chain below the MIC error panel regardless of visibility. They
            // must come last, since their positions depend on all the rows above.
            PN_UL_DWELL_T.Location = new Point(PN_MIC_ERR_DISP.Location.X,
                PN_MIC_ERR_DISP.Location.Y
                + PN_MIC_ERR_DISP.Size.Height - 1);
            PN_DL_DWELL_T.Location = new Point(PN_UL_DWELL_T.Location.X,
                PN_UL_DWELL_T.Location.Y
                + PN_UL_DWELL_T.Size.Height - 1);

            // The RF parameter group is 99 px plus the height of each visible offset panel.
            int mytemp = 99;
            if (PN_SYSCLK_OFS.Visible == true)
                mytemp += PN_SYSCLK_OFS.Size.Height;
            if (PN_FREQ_OFS.Visible == true)
                mytemp += PN_FREQ_OFS.Size.Height;
            if (PN_TIME_OFS.Visible == true)
                mytemp += PN_TIME_OFS.Size.Height;

            GR_RF_PARAM.Size = new System.Drawing.Size(GR_RF_PARAM.Size.Width, mytemp);


            // The join accept group ends 3 px below the response option panel when that panel is
            // visible. Otherwise it falls back to 57 px.
            if (PN_MAC_RSP_OPT.Visible == true)
                GR_PROT_MAC_RESP_JACC.Size = new System.Drawing.Size(GR_PROT_MAC_RESP_JACC.Size.Width,
                    PN_MAC_RSP_OPT.Location.Y + PN_MAC_RSP_OPT.Size.Height + 3);
            else
                GR_PROT_MAC_RESP_JACC.Size = new System.Drawing.Size(GR_PROT_MAC_RESP_JACC.Size.Width, 57);



            // The US channel group config sits 2 px below the RF parameter group, which was sized
            // just above, so the resize must come first.
            GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X,
                GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);

            // Left column stack with 2 px gaps: keys, then link parameters, then Class B. When
            // Class B is hidden, the next group starts 2 px below Class B's top instead of its
            // bottom.
            GR_PROT_LINK_PARAM.Location = new Point(GR_PROT_LINK_PARAM.Location.X,
                GR_CONFIG_KEYS.Location.Y + GR_CONFIG_KEYS.Size.Height + 2);

            GR_PROT_PARM_CLASS_B.Location = new Point(GR_PROT_PARM_CLASS_B.Location.X,
                                GR_PROT_LINK_PARAM.Location.Y + GR_PROT_LINK_PARAM.Size.Height + 2);
            if (GR_PROT_PARM_CLASS_B.Visible == true)
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X,
                    GR_PROT_PARM_CLASS_B.Location.Y + GR_PROT_PARM_CLASS_B.Size.Height + 2);
            else
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X,
                    GR_PROT_PARM_CLASS_B.Location.Y + 2);

            // Device status and join accept share one slot. Each device branch above shows at most
            // one of them.
            GR_PROT_MAC_RESP_DEV_STAT.Location = GR_PROT_MAC_RESP_JACC.Location;

            // When join accept is hidden, the link answer group takes the shared slot. Time info
            // then follows link answer, or sits 2 px below its top if link answer is hidden.
            if (GR_PROT_MAC_RESP_JACC.Visible == true)
                GR_PROT_MAC_RESP_LINK_ANS.Location = new Point(GR_PROT_MAC_RESP_LINK_ANS.Location.X,
                    GR_PROT_MAC_RESP_JACC.Location.Y + GR_PROT_MAC_RESP_JACC.Size.Height + 2);
            else
                GR_PROT_MAC_RESP_LINK_ANS.Location = GR_PROT_MAC_RESP_DEV_STAT.Location;

            if (GR_PROT_MAC_RESP_LINK_ANS.Visible == true)
                GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X,
                    GR_PROT_MAC_RESP_LINK_ANS.Location.Y + GR_PROT_MAC_RESP_LINK_ANS.Size.Height + 2);
            else
                GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X,
                    GR_PROT_MAC_RESP_LINK_ANS.Location.Y + 2);

            // PN_ADV_PARM's height is the key group's height plus each visible group's height,
            // plus 40 px of margin.
            int PN_ADV_PARM_LENGTH;
            PN_ADV_PARM_LENGTH = 0;
            PN_ADV_PARM_LENGTH += GR_CONFIG_KEYS.Size.Height;
            if (GR_PROT_LINK_PARAM.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_LINK_PARAM.Size.Height;
            if (GR_PROT_PARM_CLASS_B.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_PARM_CLASS_B.Size.Height;
            if (GR_PROT_MAC_RESP_JACC.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_MAC_RESP_JACC.Size.Height;
            if (GR_PROT_MAC_RESP_DEV_STAT.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_MAC_RESP_DEV_STAT.Size.Height;
            if (GR_PROT_MAC_RESP_LINK_ANS.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_MAC_RESP_LINK_ANS.Size.Height;
            if (GR_PROT_PARM_TIME_INFO.Visible)
                PN_ADV_PARM_LENGTH += GR_PROT_PARM_TIME_INFO.Size.Height;

            PN_ADV_PARM.Size = new System.Drawing.Size(PN_ADV_PARM.Size.Width, PN_ADV_PARM_LENGTH + 40);

            #endregion
            #region "advanced_configuration vertical scroll size & location setting"
            // The channel sub-info height is the sum of the visible RX2, CN RX and Class B RF
            // panels. Those panels are chained the same way as above, and Class B gets a 3 px gap
            // after the CN panel.
            int PN_CH_LIST_Y = 0;
            if (PN_RF_RX2_INFO.Visible)
                PN_CH_LIST_Y += PN_RF_RX2_INFO.Size.Height;
            if (PN_RF_CN_RXC_INFO.Visible)
                PN_CH_LIST_Y += PN_RF_CN_RXC_INFO.Size.Height;
            if (PN_CLB_RF_PARAM.Visible)
                PN_CH_LIST_Y += PN_CLB_RF_PARAM.Size.Height;

            if (PN_RF_RX2_INFO.Visible)
                PN_RF_CN_RXC_INFO.Location = new Point(PN_RF_RX2_INFO.Location.X,
                    PN_RF_RX2_INFO.Location.Y + PN_RF_RX2_INFO.Size.Height);
            else
                PN_RF_CN_RXC_INFO.Location = PN_RF_RX2_INFO.Location;
            if (PN_RF_CN_RXC_INFO.Visible)
                PN_CLB_RF_PARAM.Location = new Point(PN_RF_CN_RXC_INFO.Location.X,
                      PN_RF_CN_RXC_INFO.Location.Y + PN_RF_CN_RXC_INFO.Size.Height + 3);
            else
                PN_CLB_RF_PARAM.Location = PN_RF_CN_RXC_INFO.Location;
            PN_PARAM_CH_SUB_INFO.Size = new System.Drawing.Size(PN_PARAM_CH_SUB_INFO.Size.Width, PN_CH_LIST_Y + 5);

            // The channel list sits 3 px below the sub-info panel and 10 px to its left.
            PN_RF_CH_LIST.Location = new Point(PN_PARAM_CH_SUB_INFO.Location.X - 10,
                PN_PARAM_CH_SUB_INFO.Location.Y + PN_PARAM_CH_SUB_INFO.Size.Height + 3);

            int GWT_NET_INFO_height;
            int GWT_PARAM_GRB_height;
            // Despite its name, this value is a 0/1 flag that is set when any network-info row
            // above the channel mask is visible.
            if (PN_REGION_OP.Visible || PN_CLAA_MODE.Visible
                || PN_CH_GRP_ITEM.Visible || PN_PERF_TXPOW_CHMASK.Visible)
                GWT_NET_INFO_height = 1;
            else
                GWT_NET_INFO_height = 0;

            if (PN_CLB_RF_PARAM.Visible)
                GWT_PARAM_GRB_height = PN_CLB_RF_PARAM.Size.Height + 3;
            else
                GWT_PARAM_GRB_height = 0;

            // With no row above it, the channel mask moves up to y 18. Otherwise it sits at y 58,
            // 40 px lower.
            if (GWT_NET_INFO_height == 0)
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
            else
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 58);

            // The group config height is 108 only when both the mask and a row above it show.
            // Otherwise it is 68, the same 40 px difference.
            if (PN_RF_GWT_CH_MASK.Visible && GWT_NET_INFO_height != 0)
                GRB_US_CHGRP_CONFIG.Size = new System.Drawing.Size(GRB_US_CHGRP_CONFIG.Size.Width, 108);
            else
                GRB_US_CHGRP_CONFIG.Size = new System.Drawing.Size(GRB_US_CHGRP_CONFIG.Size.Width, 68);

            int GR_CH_LIST_height;
            GR_CH_LIST_height = 0;
            // The channel list is 30 px taller than the uplink items. The gateway items copy that
            // height at a fixed 307 px width, so either list fills the same frame.
            PN_RF_CH_LIST.Size = new System.Drawing.Size(PN_RF_CH_LIST.Size.Width,
            PN_UL_CH_LIST_ITEMS.Size.Height + 30);
            PN_GW_CH_LIST_ITEMS.Size = new System.Drawing.Size(307, PN_UL_CH_LIST_ITEMS.Size.Height);

            if (PN_CLB_RF_PARAM.Visible)
                GR_CH_LIST_height = GR_CH_LIST_height + PN_PARAM_CH_SUB_INFO.Size.Height;
            if (PN_RF_CH_LIST.Visible)
                GR_CH_LIST_height = GR_CH_LIST_height + PN_RF_CH_LIST.Size.Height;
            // The RF channel info group follows the US group config, or starts at its top when
            // hidden. Its width copies the group config, and its height reaches 5 px past the
            // channel list's bottom.
            if (GRB_US_CHGRP_CONFIG.Visible)
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X,
                    GRB_US_CHGRP_CONFIG.Location.Y + GRB_US_CHGRP_CONFIG.Size.Height);
            else
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X,
                    GRB_US_CHGRP_CONFIG.Location.Y);
            GR_RF_CH_INFO.Size = new System.Drawing.Size(GRB_US_CHGRP_CONFIG.Size.Width, PN_RF_CH_LIST.Location.Y
                + PN_RF_CH_LIST.Size.Height + 5);

            // PN_ADV_CH's height is the sum of the visible RF groups plus 35 px.
            int PN_ADV_CH_height;
            PN_ADV_CH_height = 0;
            if (GR_RF_PARAM.Visible)
                PN_ADV_CH_height = PN_ADV_CH_height + GR_RF_PARAM.Size.Height;
            if (GRB_US_CHGRP_CONFIG.Visible)
                PN_ADV_CH_height = PN_ADV_CH_height + GRB_US_CHGRP_CONFIG.Size.Height;
            if (GR_RF_CH_INFO.Visible)
                PN_ADV_CH_height = PN_ADV_CH_height + GR_RF_CH_INFO.Size.Height;
            if (PN_CLB_RF_PARAM.Visible)
                GR_CH_LIST_height = GR_CH_LIST_height + PN_CLB_RF_PARAM.Size.Height;
            PN_ADV_CH.Size = new System.Drawing.Size(PN_ADV_CH.Size.Width, PN_ADV_CH_height + 35);
            #endregion

            #region "advanced configuration fixed panel sizes"
            // These containers get fixed sizes on every pass, independent of what is visible. Both
            // 12 px scroll bars match PN_ADV_PARM_EXT's 367 px height.
            panel57.Size = new System.Drawing.Size(panel57.Size.Width, 491);
            panel20.Size = new System.Drawing.Size(panel20.Size.Width, 503);            
            PN_PERF_TEST_CONFIG.Size = new System.Drawing.Size(PN_PERF_TEST_CONFIG.Size.Width, 516);
            PN_ADV_PARM_EXT.Size = new System.Drawing.Size(PN_ADV_PARM_EXT.Size.Width, 367);
            PN_CH_PARM_EXT.Size = new System.Drawing.Size(PN_ADV_PARM_EXT.Size.Width, 367);
            panel11.Location = new Point(6, 476);
            VSCR_ADV_CH_INFO.Size = new System.Drawing.Size(12, PN_ADV_PARM_EXT.Size.Height);
            VSCR_ADV_PARM.Size = new System.Drawing.Size(12, PN_ADV_PARM_EXT.Size.Height);
            #endregion
            #region "region/protocol/device별로 항목 enable/disable"
            // An end device can edit the channel mask and network ID. A gateway never edits the
            // network ID, and edits the channel mask only for ABP.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                NUM_PERF_CH_MASK.Enabled = true;
                NUM_PROT_NET_ID.Enabled = true;
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X,
                    GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
            }
            else
            {
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X,
                    GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    NUM_PERF_CH_MASK.Enabled = false;
                else
                    NUM_PERF_CH_MASK.Enabled = true;
                NUM_PROT_NET_ID.Enabled = false;
            }

            // The end-device interval minimum is 5.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {

                decimal v = (decimal)payload_size_min;
                NUM_GWT_UL_INTEVAL.Minimum = (decimal)v;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                // For a gateway, a value below 10 is first raised to 10, for example 7 becomes 10,
                // before the minimum becomes 10. Values of 10 or more are kept.
                if (NUM_GWT_UL_INTEVAL.Value < gw_interval)
                {
                    decimal v = (decimal)gw_interval;
                    NUM_GWT_UL_INTEVAL.Value = (decimal)v;
                }
                decimal v1 = (decimal)gw_interval;
                NUM_GWT_UL_INTEVAL.Minimum = (decimal)v1;
            }

            // This is called last, after every panel size in this pass has been set.
            resize_mfg_window();
            #endregion

            // Clearing the flag lets the next call run a full pass again.
            Module1.gChanging_conf_params_flag = 0;
        }
    }
}
