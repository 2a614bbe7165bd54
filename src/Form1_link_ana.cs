/*
 * Drives the link-analysis and protocol-configuration parts of the main form. Toggling the
 * FOpts/payload radio pair relabels the MAC-command fields, clamps the size selector, stacks the
 * group boxes vertically and then resizes the script tree. Protocol defaults flow from the shared
 * Module1 globals into the controls through clamping setters, and backupProtParams copies the
 * controls back into those globals. Other handlers send a frame-counter update command to the
 * connected tester, read a remote version file, recolour LBT channel combo boxes and write DUT and
 * LBT test headers into the report text through SetText target 1015. Several handlers use Module1
 * flags to block re-entry while they change control values.
 */
#define BATCH_DEBUG
#define _BDEBUG

using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Office.Interop.Word;
using System.Drawing.Drawing2D;

namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Both certification check boxes (ADR here, OPT_DR below) share one refresh routine, so
        /// either change rebuilds the same option state.
        /// </summary>
        private void CK_CERT_ADR_CheckedChanged(object sender, EventArgs e)
        {
            refresh_cert_ck_ato_opt();
        }

        private void CK_CERT_OPT_DR_CheckedChanged(object sender, EventArgs e)
        {
            refresh_cert_ck_ato_opt();
        }

        /// <summary>
        /// Lays out the MAC script panel and its tree below the other link-analysis groups; the
        /// button text "+" selects the layout that places the panel under the payload area, any
        /// other text moves it up to the MAC command group.
        /// </summary>
        private void set_script_editor_in_linkana()
        {
            Point MacCmdEdit_XY;
            Size MacCmdEdit_Size;
            Point PayLoad_XY;
            Size PayLoad_Size;
            Point MacCmdXY;
            Size MacCmdSize;
            Point MyScriptEdit_XY;
            Size MyScriptEdit_Size;
            Size FormSize;

            // Re-entry guard: moving or resizing controls can raise layout events that call back
            // in here, and the shared flag makes those nested calls return at once.
            if(Module1.gResizingScrt_flag == 1) { return; }

            Module1.gResizingScrt_flag = 1;

            if(BT_SCRIPT_EDIT_ENLARGE.Text.Equals("+"))
            {
                // With the payload group shown, the script panel goes 5 pixels under its bottom
                // edge, for example payload Y 300 and height 120 give a panel Y of 425.
                if(GR_USER_PAYLOAD.Visible == true)
                {
                    PayLoad_XY = GR_USER_PAYLOAD.Location;
                    PayLoad_Size = GR_USER_PAYLOAD.Size;

                    MacCmdXY = PN_MAC_SCRIPT.Location;

                    MacCmdXY = new Point(MacCmdXY.X, PayLoad_XY.Y + PayLoad_Size.Height + 5);

                    PN_MAC_SCRIPT.Location = MacCmdXY;
                }
                else
                {
                    // With the payload group hidden, the panel takes the payload group's own top
                    // so no empty gap is left where it would have been.
                    PayLoad_XY = GR_USER_PAYLOAD.Location;
                    MacCmdXY = PN_MAC_SCRIPT.Location;

                    MacCmdXY = new Point(MacCmdXY.X, PayLoad_XY.Y);

                    PN_MAC_SCRIPT.Location = MacCmdXY;
                }
                FormSize = TAB_MAIN_MENU.Size;
                MyScriptEdit_XY = PN_MAC_SCRIPT.Location;
                MyScriptEdit_Size = TREE_MAC_CMD_SCRIPT.Size;
                // The tree fills the tab height left below the panel less an 80 pixel margin: tab
                // height 700 and panel Y 425 give a tree height of 195.
                MyScriptEdit_Size = new Size(MyScriptEdit_Size.Width, FormSize.Height - MyScriptEdit_XY.Y - 80);
                TREE_MAC_CMD_SCRIPT.Size = MyScriptEdit_Size;
            }
            else
            {
                // Other layout: the panel moves up to the MAC command group's top and the tree is
                // sized from the full tab height, 700 giving 620.
                MacCmdEdit_XY = GR_MAC_CMD_EDIT.Location;
                MacCmdXY = PN_MAC_SCRIPT.Location;
                MacCmdXY = new Point(MacCmdXY.X, MacCmdEdit_XY.Y);
                PN_MAC_SCRIPT.Location = MacCmdXY;

                FormSize = TAB_MAIN_MENU.Size;
                MyScriptEdit_Size = TREE_MAC_CMD_SCRIPT.Size;
                MyScriptEdit_Size = new Size(MyScriptEdit_Size.Width, FormSize.Height - 80);
                TREE_MAC_CMD_SCRIPT.Size = MyScriptEdit_Size;
            }
            // Cleared only after all moves are done, so layout events raised above were all
            // ignored.
            Module1.gResizingScrt_flag = 0;
        }

        /// <summary>
        /// Rebuilds the MAC command area for the chosen field (FOpts or payload) and DUT type, then
        /// repositions the payload group and script editor; both radio handlers funnel into this.
        /// </summary>
        private void setup_link_ana_display()
        {
            // Size limits for the FOpts case: a size above 15 is pulled down to 15 and one below 1
            // is raised to 1; abs is the payload lower bound of 0.
            int scan_from   = 15;
            int scan_to     = 1;
            int abs = 0;

            // == SET FIELD DISPLAY PER FOPTS && PAYLOAD ==
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                // The user payload group is shown only in FOpts mode and hidden in payload mode;
                // this visibility later decides where the script panel is placed.
                GR_USER_PAYLOAD.Visible = true;

                // FOPTS
                LB_MAC_1_USER_PL_SIZE_NAME.Text = "FOPTS SIZE"; 
                LB_MAC_1_USER_PL_TYPE_NAME.Text = "FOPTS TYPE"; 
                GR_MAC_CMD_EDIT.Text = "MAC COMMAND (FOPTS)";
                label107.Text = "FOPTS";
            }
            else
            {
                GR_USER_PAYLOAD.Visible = false;

                // PAYLOAD
                LB_MAC_1_USER_PL_SIZE_NAME.Text = "PAYLOAD SIZE";
                LB_MAC_1_USER_PL_TYPE_NAME.Text = "PAYLOAD TYPE";
                GR_MAC_CMD_EDIT.Text = "MAC COMMAND (PAYLOAD)";
                label107.Text = "PAYLOAD";
            }

            // Only END DEVICE or GATEWAY types touch the extra command groups; user-defined mode
            // hides groups 2 and 3 and unticks their set boxes so hidden commands are not left
            // enabled.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") || LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (CK_USER_DEFINED_MAC.Checked == true)
                {
                    GRB_MAC_CMD_2.Visible = false;
                    GRB_MAC_CMD_3.Visible = false;
                    CK_MAC_CMD_2_SET.Checked = false;
                    CK_MAC_CMD_3_SET.Checked = false;
                }
                else
                {
                    GRB_MAC_CMD_2.Visible = true;
                    GRB_MAC_CMD_3.Visible = true;
                }
            }

            // == PORT NUM RANGE SCAN FOR USER MENUAL ==
            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                // In user-defined mode the FPort panel appears only for payload mode.
                if (RB_CMD_FIEDL_FO.Checked == true)
                {
                    PN_FPORT_SHOW.Visible = false;
                }
                else
                {
                    PN_FPORT_SHOW.Visible = true;
                }

                // The maximum is set before the value clamps below, so a switch to FOpts first
                // limits the control to 15 rather than leaving a value the new range would reject.
                if (RB_CMD_FIEDL_FO.Checked == true)
                {
                    MAC_1_USER_NUM_PL_SIZE.Maximum = 15;
                }
                else
                {
                    MAC_1_USER_NUM_PL_SIZE.Maximum = 250;
                }
            }

            // == PORT NUM RANGE SCAN FPORT ==
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                // Clamping runs whether or not the mode is user-defined, so the size always ends
                // within 1..15 in FOpts mode.
                if (MAC_1_USER_NUM_PL_SIZE.Value > scan_from)
                {
                    MAC_1_USER_NUM_PL_SIZE.Value = scan_from;
                }
            }

            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                if (MAC_1_USER_NUM_PL_SIZE.Value < scan_to)
                {
                    MAC_1_USER_NUM_PL_SIZE.Value = scan_to;
                }
            }
            if (RB_CMD_FIEDL_PL.Checked == true)
            {
                // In payload mode only the lower bound of 0 is enforced here; the upper bound
                // comes from the Maximum set above.
                if (MAC_1_USER_NUM_PL_SIZE.Value < abs)
                {
                    MAC_1_USER_NUM_PL_SIZE.Value = abs;
                }
            }

            // == RESIZE GROUP BOX ==
            if (GRB_MAC_CMD_2.Visible == true)
            {
                // The edit group grows to hold all three command groups plus 18 pixels: heights
                // 60, 60 and 60 give 198.
                Size sz1 = GRB_MAC_CMD_1.Size;
                Size sz2 = GRB_MAC_CMD_2.Size;
                Size sz3 = GRB_MAC_CMD_3.Size;
                Size sz4 = GR_MAC_CMD_EDIT.Size;
                sz4 = new Size(sz4.Width, sz1.Height + sz2.Height + sz3.Height + 18);
                GR_MAC_CMD_EDIT.Size = sz4;
            }
            else
            {
                // With group 2 hidden only group 1 is counted, so a 60 pixel group gives a height
                // of 78.
                Size sz1 = GRB_MAC_CMD_1.Size;
                Size sz4 = GR_MAC_CMD_EDIT.Size;
                sz4 = new Size(sz4.Width, sz1.Height+18);
                GR_MAC_CMD_EDIT.Size = sz4;
            }

            // == SET PAYLOAD FIELD LOCATION
            Point GB_MAC_CMD_EDIT_loc = GR_MAC_CMD_EDIT.Location;
            // The payload group is placed 2 pixels under the resized edit group, so it has to be
            // computed after the height above is set.
            Size GB_MAC_CMD_EDIT_size = GR_MAC_CMD_EDIT.Size;
            Point GR_USER_PAYLOAD_loc = GR_USER_PAYLOAD.Location;
            Point RealLoc = new Point(GR_USER_PAYLOAD_loc.X, GB_MAC_CMD_EDIT_loc.Y + GB_MAC_CMD_EDIT_size.Height + 2);
            GR_USER_PAYLOAD.Location = RealLoc;

            // Runs last because the script panel position is taken from the payload group's final
            // location and visibility.
            set_script_editor_in_linkana();
        }

        /// <summary>
        /// Refreshes the layout first and then the MAC command list, so the list is rebuilt against
        /// the labels and limits just set.
        /// </summary>
        private void RB_CMD_FIEDL_PL_CheckedChanged(object sender, EventArgs e)
        {
            setup_link_ana_display();
            refresh_mac_cmd_list_in_linktab();
        }

        /// <summary>
        /// Double-clicking the message box clears its whole content.
        /// </summary>
        private void RTB_MY_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RTB_MY.Clear();
        }

        /// <summary>
        /// The FOpts radio shares the payload handler; toggling the pair raises a change event on
        /// each button, so the refresh can run once per button.
        /// </summary>
        private void RB_CMD_FIEDL_FO_CheckedChanged(object sender, EventArgs e)
        {
            RB_CMD_FIEDL_PL_CheckedChanged(sender, e);
        }

        /// <summary>
        /// The connection status text acts as a button that reruns the tester identification query.
        /// </summary>
        private void BT_CON_STATUS_TXT_Click(object sender, EventArgs e)
        {
            system_con_dorribex_idn();
        }

        /// <summary>
        /// Reads a version text file from a remote FTP server and shows it beside the running
        /// version in the version panel.
        /// </summary>
        private void check_new_version(int show_msg_flag)
        {
            FtpWebResponse response = null;
            FtpWebRequest request = null;
            response = null;
            StreamReader streamReader;

            Stream ftpStream = null;
            streamReader = null;
            string ret = null;


            try
            {
                /* Create an FTP Request */
                RTB_VERSION_INFO.Clear();
                // The result is cast to FtpWebRequest because the URI uses the ftp scheme;
                // credentials are attached before GetResponse opens the session.
                request = (FtpWebRequest) WebRequest.Create("ftp://updates.example:30/home/DORRIBEX5020BM/version.txt");
                /* Log in to the FTP Server with the User Name and Password Provided */
                request.Credentials = new NetworkCredential(
                    "USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");

                /* Establish Return Communication with the FTP Server */
                response = (FtpWebResponse)request.GetResponse();

                /* Get the FTP Server's Response Stream */
                ftpStream = response.GetResponseStream();

                streamReader = new StreamReader(ftpStream);

                // The whole file is read as one string and inserted after "Latest " unchanged, so
                // its wording and line breaks appear as stored.
                ret = streamReader.ReadToEnd();

                // The local version is shown with three decimals, so 1.2 prints as "V1.200".
                double ver2 = Module1.AppVer;

                RTB_VERSION_INFO.AppendText("      DORRIBEX5020x Application" +
                                                "\n     Your Version = V" +
                                                ver2.ToString("F3") +
                                                "\n    Latest " + ret
                                               );

                // The panel is made visible only after a successful read; a failure at any step
                // jumps to the catch with the text box already cleared and the panel unchanged.
                PN_VERSION_INFO.Visible = true;

                /* Close the Response Object */
                response.Close();

                
            }

            catch (Exception ex)
            {
                // Every exception from the request, response or read ends here and nothing is
                // shown to the user.
                ex.ToString();
            }
        }

        /// <summary>
        /// Copies a value into a NumericUpDown after clamping it to the control's range, because
        /// assigning an out-of-range Value throws ArgumentOutOfRangeException. Example: range
        /// 0..100 and value 250 gives 100, value -5 gives 0.
        /// </summary>
        private void set_deci_value(NumericUpDown myNum, decimal Value)
        {
            if (Value > myNum.Maximum)
            {
                myNum.Value = myNum.Maximum;
            }
            else if (Value < myNum.Minimum)
            {
                myNum.Value = myNum.Minimum;
            }
            else
            {
                myNum.Value = Value;
            }
        }

        /// <summary>
        /// Writes the stored protocol settings from Module1 into the configuration controls; combo
        /// boxes go through set_cb_idx and numeric boxes through set_deci_value, so stored values
        /// outside a control's range end up at the nearest limit.
        /// </summary>
        private void load_prot_cfg_params_as_default()
        {
            // == SET ALL PROTOCOL CONFIGRUATION DEFAULT VALUE ==

            // == EUI YES OR NOT ==
            CK_EUI_YES.Checked = Module1.gProtEuiYes == 0 ? false : true;

            // == CLAA MODE CHANGE YOM ==
            set_cb_idx(CB_CLAA_MODE, Module1.gProtClaaMode);

            // == SET CHGROUP ==
            set_cb_idx(CB_RF_CHGRP, Module1.gProtChGroup);
            
            // == SET OTAA/ABP MODE ==
            set_cb_idx(CB_OTAA_ABP, Module1.gProtOtaaAbp);
            
            // == SET NW TYPE MODE ==
            set_cb_idx(CB_PROT_NW_TYPE, Module1.gProtNwType);

            // == SET NW OPERATOR CHANGE MODE ==
            set_cb_idx(CB_OPERATOR, Module1.gProtOp);
            
            // == SET NW ADR ONOFF MODE ==
            set_cb_idx(CB_PROT_ADR_ONOFF, Module1.gProtAdrOnOff);

            // == SET CLASS-B PERIODIC DL MODE (BEACON - PING SLOT MODE) ==
            set_cb_idx(CB_CLB_PERIOD_DOWN, Module1.gProtClassbPeriodicDl);

            // == SET INITIAL GAIN MODE ==
            set_cb_idx(CB_RX_INIT_GAIN, Module1.gProtRfRxinitGIdx);

            // == SET CONFIRM RESPONSE DL MODE ==
            set_cb_idx(CB_PROT_DL_SLOT, Module1.gProtDlSlot);
            // MAC response field and slot selections are restored together with the
            // confirmed-downlink slot.
            set_cb_idx(CB_PROT_MAC_RSP_FLD, Module1.gProtMacRspFld); 
            set_cb_idx(CB_PROT_MAC_RSP_SLOT, Module1.gProtMacRspSlot);

            // == GATEWAY DL UPLINK mode
            set_cb_idx(CB_PROT_GWT_UL_DR, Module1.gProtGwUlDr);
            // Gateway uplink period is restored with the uplink data rate; interval, FPort and
            // payload size follow in the numeric block below.
            set_cb_idx(CB_GWT_UL_PERIODIC, Module1.gProtGwUlPeriod);

            // == RX2 DR SETTING
            set_cb_idx(CB_PROT_RX2_DR, Module1.gProtRx2Dr);

            // == CFG RX2 DR SETTING
            set_cb_idx(CB_CFG_RX2_DR, Module1.gCfgRx2Dr);

            // == dwell time setting
            set_cb_idx(CB_UL_DWELL_T, Module1.gCfgUlDwell);
            // Uplink and downlink dwell-time selections are kept in separate globals and restored
            // separately.
            set_cb_idx(CB_DL_DWELL_T, Module1.gCfgDlDwell);

            // == CN CHANNEL PLAN ==
            set_cb_idx(CB_CN_CH_PLAN, Module1.gProtCnChPlan);
            
            // == AS CHANNEL MODE ==
            set_cb_idx(CB_AS_CH_MODE, Module1.gProtAsChMode);

            // == SET gateway Dual RSSI ON/OFF
            set_cb_idx(CB_DUAL_RSSI, Module1.gDualRssiMode);

            // == SET RX GAIN WARN NST 
            decimal val = 0;
            {
                // This warning level comes from a manufacturing global and is not written back by
                // backupProtParams.
                val = Module1.gMfg_rx_g_warn_to_back;
                set_deci_value(NUM_NST_RX_GAIN_WARN_TO, val);
            }

            // == SET GATEWAY UPLINK INTERVAL
            {
                {
                    // Every nested block reuses the one val variable; each is assigned just before
                    // its own set_deci_value call, so no value carries over between blocks.
                    val = Module1.gProtGwUlInterval;
                    set_deci_value(NUM_GWT_UL_INTEVAL, val);
                }

                // == SET GATEWAY UPLINK FPORT
                {
                    val = Module1.gProtGwUlFport;
                    set_deci_value(NUM_GWT_UL_FPORT, val);
                }

                // == SET GATEWAY UPLINK PAYLOAD SIZE
                {
                    val = Module1.gProtGwUlPlSize;
                    set_deci_value(NUM_GWT_UL_PL_SIZE, val);
                }

                // == SET RX1 DR OFS
                {
                    val = Module1.gProtRx1DrOfs;
                    set_deci_value(NUM_PROT_RX1_DR_OFS, val);
                }

                // == SET GateWay RTC-Sec
                {
                    // The gateway RTC fields (second here, day, year, hour, month and minute
                    // below) are each clamped by their own control range.
                    val = Module1.gProtGwSec;
                    set_deci_value(NUM_GW_SEC, val);
                }

                // == SET NetID
                {
                    // NetID is restored as a decimal through the same clamp, so it is limited by
                    // the numeric box range.
                    val = Module1.gProtNetId;
                    set_deci_value(NUM_PROT_NET_ID, val);
                }

                // == SET RX Dly for Class-A Confirmed
                {
                    val = Module1.gProtRxDly;
                    set_deci_value(NUM_PROT_RX_DLY, val);
                }

                // == SET BEACON TOFF 
                {
                    val = Module1.gProtBeaconTo;
                    set_deci_value(NUM_PROT_BEACON_TOFFSET, val);
                }

                // == SET BEACON PINGPERI 
                {
                    val = Module1.gProtBeaconPingPeri;
                    set_deci_value(NUM_PROT_BEACON_PING_PERI, val);
                }

                // == SET LINKMARGIN
                {
                    val = Module1.gProtLinkMargin;
                    set_deci_value(NUM_LINK_MARGIN, val);
                }

                // == SET BEACON LAN
                {
                    // Beacon latitude and longitude come in as decimals and are clamped to the
                    // numeric boxes' ranges.
                    val = Module1.gProtBeaconLat;
                    set_deci_value(NUM_PROT_BEACON_LAT, val);
                }

                // == SET GATEWAY CNT
                {
                    val = Module1.gProtGwCnt;
                    set_deci_value(NUM_GATEWAY_CNT, val);
                }

                // == SET BEACON LON
                {
                    val = Module1.gProtBeaconLon;
                    set_deci_value(NUM_PROT_BEACON_LON, val);
                }

                // == SET MAC RSP BAT
                {
                    val = Module1.gProtMacRspBat;
                    set_deci_value(NUM_PROT_MAC_RSP_BAT, val);
                }

                // == SET PING TOFF 
                {
                    val = Module1.gProtPingTo;
                    set_deci_value(NUM_PROT_PING_TOFFSET, val);
                }

                // == SET TX PER RF POWER 
                {
                    val = Module1.gProtRfTxPow;
                    set_deci_value(NUM_RF_TX_POW, val);
                }

                // == SET CHMAK - 0
                {
                    // The five channel-mask words (0 to 4) are restored one by one, interleaved
                    // with the RF offset and power values.
                    val = Module1.gProtRfChMask0;
                    set_deci_value(NUM_RF_CH_MASK_0, val);
                }

                // == SET PATH LOSS
                {
                    val = Module1.gProtRfPathloss;
                    set_deci_value(NUM_RF_PATHLOSS, val);
                }

                // == SET CHMAK - 1
                {
                    val = Module1.gProtRfChMask1;
                    set_deci_value(NUM_RF_CH_MASK_1, val);
                }

                // == SET FREQ OFFSET 
                {
                    val = Module1.gProtRfFreqOff;
                    set_deci_value(NUM_RF_FREQ_OFFSET, val);
                }

                // == SET CHMAK - 2
                {
                    val = Module1.gProtRfChMask2;
                    set_deci_value(NUM_RF_CH_MASK_2, val);
                }

                // == SET TIME OFFSET 
                {
                    val = Module1.gProtRfTimeOff;
                    set_deci_value(NUM_RF_TIME_OFFSET, val);
                }

                // == SET SYSCLK OFFSET 
                {
                    val = Module1.gProtRfSysclkOff;
                    set_deci_value(NUM_RF_SYSCLK_OFFSET, val);
                }

                // == SET CHMAK - 3
                {
                    val = Module1.gProtRfChMask3;
                    set_deci_value(NUM_RF_CH_MASK_3, val);
                }

                // == SET CHMAK - 4
                {
                    val = Module1.gProtRfChMask4;
                    set_deci_value(NUM_RF_CH_MASK_4, val);
                }

                // == SET RTC- infot - 0
                {
                    val = Module1.gProtGwDay;
                    set_deci_value(NUM_GW_DAY, val);
                }

                // == SET RTC- infot - 1
                {
                    val = Module1.gProtGwYear;
                    set_deci_value(NUM_GW_YEAR, val);
                }

                // == SET RTC- infot - 2
                {
                    val = Module1.gProtGwHour;
                    set_deci_value(NUM_GW_HOUR, val);
                }

                // == SET RTC- infot - 3
                {
                    val = Module1.gProtGwMonth;
                    set_deci_value(NUM_GW_MONTH, val);
                }

                // == SET RTC- infot - 4
                {
                    val = Module1.gProtGwMin;
                    set_deci_value(NUM_GW_MIN, val);
                }

                // == SET SESSION KEYS ==
                TB_AFCNT_VAL.Text = "FFFFFFFF";
                TB_FCNT_VAL.Text = "FFFFFFFF"; 
                TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
                TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
                TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
                TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
                TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
                TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";

                // Runs after the numeric values are set, so it works on the restored beacon
                // settings; beacon and ping frequencies are saved by backupProtParams but not
                // restored above.
                set_beacon_freq_min_max();
            }

            // These resets run after the control values are in place and rebuild channel masks,
            // target masks, uplink data rates and vary-test frequencies.
            reset_ch_mask_value_default_in_perftab();

            // === SET TARGET CH MASK ===
            reset_target_ch_mask();

            // == RESET DATA RATE in MEM ==
            reset_ul_dr_default_ato_resion_in_mem();

            // == RESET FREQ IN VARY TEST ==
            load_default_vary_freq();
        }

        /// <summary>
        /// Menu entry for the version check; it passes 1 as the message flag.
        /// </summary>
        private void checkUpgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_new_version(1);
        }

        /// <summary>
        /// Asks for confirmation before resetting; the prompt says MFG for DUT types containing
        /// "NON" and PROTOCOL otherwise.
        /// </summary>
        private void BT_DEFAULT_PARAMS_Click(object sender, EventArgs e)
        {
            string str = null;
            str = "";
            if (LB_CFG_DUT_TYPE.Text.Contains("NON"))
            {
                str = "MFG";
            }
            else
            {
                str = "PROTOCOL";
            }

            DialogResult dRes = MessageBox.Show("Are you sure to reset all " + str + " parameters as a default?", 
                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(DialogResult.Yes == dRes)
            {
                // Only non-"NON" DUT types reload protocol defaults; for "NON" types a Yes answer
                // changes nothing here.
                if (LB_CFG_DUT_TYPE.Text.Contains("NON") == false)
                {
                    load_prot_cfg_params_as_default();
                }
            }
        }

        /// <summary>
        /// Stores the current configuration control values into the Module1 globals, the reverse
        /// direction of load_prot_cfg_params_as_default, so a later load restores what was on
        /// screen.
        /// </summary>
        private void backupProtParams() {
            Module1.gProtRfFreqOff = NUM_RF_FREQ_OFFSET.Value;
            Module1.gProtOtaaAbp = CB_OTAA_ABP.SelectedIndex;
            Module1.gProtRfTimeOff = NUM_RF_TIME_OFFSET.Value;
            Module1.gProtRfSysclkOff = NUM_RF_SYSCLK_OFFSET.Value;
            // The check box is saved as 1 or 0, matching the load side that treats any nonzero
            // value as checked.
            Module1.gProtEuiYes = CK_EUI_YES.Checked ? 1 : 0;
            Module1.gProtOp = CB_OPERATOR.SelectedIndex;
            Module1.gProtGwYear = NUM_GW_YEAR.Value;
            Module1.gProtAdrOnOff = CB_PROT_ADR_ONOFF.SelectedIndex;
            Module1.gProtGwMonth = NUM_GW_MONTH.Value;
            Module1.gProtMacRspSlot = CB_PROT_MAC_RSP_SLOT.SelectedIndex;
            Module1.gProtGwDay = NUM_GW_DAY.Value;
            Module1.gProtMacRspFld = CB_PROT_MAC_RSP_FLD.SelectedIndex;
            Module1.gProtDlSlot = CB_PROT_DL_SLOT.SelectedIndex;
            Module1.gProtGwHour = NUM_GW_HOUR.Value;
            Module1.gProtGwMin = NUM_GW_MIN.Value;
            Module1.gProtBeaconPingPeri = NUM_PROT_BEACON_PING_PERI.Value;
            Module1.gProtGwSec = NUM_GW_SEC.Value;
            Module1.gProtBeaconLat = NUM_PROT_BEACON_LAT.Value;
            Module1.gProtNetId = NUM_PROT_NET_ID.Value;
            Module1.gProtBeaconLon = NUM_PROT_BEACON_LON.Value;
            Module1.gProtRx1DrOfs = NUM_PROT_RX1_DR_OFS.Value;
            Module1.gProtBeaconTo = NUM_PROT_BEACON_TOFFSET.Value;
            Module1.gProtRxDly = NUM_PROT_RX_DLY.Value;
            Module1.gProtPingTo = NUM_PROT_PING_TOFFSET.Value;
            Module1.gProtClassbPeriodicDl = CB_CLB_PERIOD_DOWN.SelectedIndex;
            Module1.gProtLinkMargin = NUM_LINK_MARGIN.Value;
            Module1.gProtGwUlInterval = NUM_GWT_UL_INTEVAL.Value;
            Module1.gProtClaaMode = CB_CLAA_MODE.SelectedIndex;
            Module1.gProtGwCnt = NUM_GATEWAY_CNT.Value;
            Module1.gProtChGroup = CB_RF_CHGRP.SelectedIndex;
            Module1.gProtMacRspBat = NUM_PROT_MAC_RSP_BAT.Value;
            Module1.gProtNwType = CB_PROT_NW_TYPE.SelectedIndex;
            Module1.gProtRfChMask0 = NUM_RF_CH_MASK_0.Value;
            Module1.gProtRfChMask1 = NUM_RF_CH_MASK_1.Value;
            // Automatic RX gain is always stored as 0, whatever the controls show.
            Module1.gProtRfRxGainAuto = 0;
            Module1.gProtRfTxPow = NUM_RF_TX_POW.Value;
            Module1.gProtRfChMask2 = NUM_RF_CH_MASK_2.Value;
            Module1.gProtRfPathloss = NUM_RF_PATHLOSS.Value;
            Module1.gProtRfChMask3 = NUM_RF_CH_MASK_3.Value;
            Module1.gProtRfRxinitGIdx = CB_RX_INIT_GAIN.SelectedIndex;
            Module1.gProtRfChMask4 = NUM_RF_CH_MASK_4.Value;
            Module1.gProtGwUlDr = CB_PROT_GWT_UL_DR.SelectedIndex;
            Module1.gProtGwUlPeriod = CB_GWT_UL_PERIODIC.SelectedIndex;
            Module1.gProtGwUlFport = NUM_GWT_UL_FPORT.Value;
            Module1.gProtGwUlPlSize = NUM_GWT_UL_PL_SIZE.Value;
            Module1.gProtRx2Dr = CB_PROT_RX2_DR.SelectedIndex;
            Module1.gCfgRx2Dr = CB_CFG_RX2_DR.SelectedIndex;

            Module1.gCfgUlDwell = CB_UL_DWELL_T.SelectedIndex;
            Module1.gCfgDlDwell = CB_DL_DWELL_T.SelectedIndex;
            // Beacon and ping frequencies are saved here although the default load does not read
            // them back.
            Module1.gProtBeaconFreq = NUM_PROT_BEACON_FREQ.Value;
            Module1.gProtPingFreq = NUM_CFG_PING_FREQ.Value;
            Module1.gProtAsChMode = CB_AS_CH_MODE.SelectedIndex;
            Module1.gProtCnChPlan = CB_CN_CH_PLAN.SelectedIndex;
        }

        /// <summary>
        /// Saves the packet count into the global of the selected certification title, then
        /// recounts the selected tests; the shared flag stops nested value-change events from
        /// re-entering.
        /// </summary>
        private void NUM_SKT_18_PARAM_PACKETS_DR0_ValueChanged(object sender, EventArgs e)
        {
            if (Module1.gSkParamChanging_Flag == 0)
            {
                Module1.gSkParamChanging_Flag = 1;

                // Only titles _SK17 and _SK18_2 store the value; for any other title the control
                // value is not saved, though the recount below still runs.
                if(Module1.gSkCerti_Title_idx == (int)Module1.SKT_TITLE_X._SK17)
                {
                    Module1.SK_CERTI_17_PACKET_NUM = (int)NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                }
                if(Module1.gSkCerti_Title_idx == (int)Module1.SKT_TITLE_X._SK18_2)
                {
                    Module1.SK_CERTI_18_PACKET_NUM = (int)NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                }
                // Called while the flag is still set, so control changes it makes do not re-enter
                // this handler or the PER handler.
                countup_sk_sel_num_certi_test();

                Module1.gSkParamChanging_Flag = 0;
            }
        }

        /// <summary>
        /// Same guard and title choice as the packet-count handler; the target PER is stored as a
        /// double and no recount follows.
        /// </summary>
        private void NUM_SKT_18_PARAM_PER_DR0_ValueChanged(object sender, EventArgs e)
        {
            if (Module1.gSkParamChanging_Flag == 0)
            {
                Module1.gSkParamChanging_Flag = 1;

                if(Module1.gSkCerti_Title_idx == (int)Module1.SKT_TITLE_X._SK17)
                {
                    Module1.SK_CERTI_17_TARGET_PER = (double)NUM_SKT_18_PARAM_PER_DR0.Value;
                }
                if (Module1.gSkCerti_Title_idx == (int)Module1.SKT_TITLE_X._SK18_2)
                {
                    Module1.SK_CERTI_18_TARGET_PER = (double)NUM_SKT_18_PARAM_PER_DR0.Value;
                }

                Module1.gSkParamChanging_Flag = 0;
            }
        }

        /// <summary>
        /// Sends the frame counter from the text box to a connected tester; without a chosen
        /// project, DUT name and DUT list entry it returns and leaves the update panel open.
        /// </summary>
        private void BT_SEND_UPDATE_CNT_Click(object sender, EventArgs e)
        {
            if(PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") ||  PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if(Module1.gDORRIBEX5020_IsConnected != Module1.NO)
            {
                // LoRaWAN 1.1 sends the counter as NFCNT and every other version text as FCNT;
                // 3000 is passed as the wait argument of query_remote_cmd.
                if (CB_LORAWAN_VER.Text.Equals("1.1"))
                {
                    query_remote_cmd("CONF:PROTOCOL:UPDATE_NFCNT " + TB_FCNT_VAL.Text, 3000);
                }
                else
                {
                    query_remote_cmd("CONF:PROTOCOL:UPDATE_FCNT " + TB_FCNT_VAL.Text, 3000);
                }
            }

            // The panel is hidden even when no tester is connected and nothing was sent.
            PN_UPDATE_FCNT.Visible = false;
        }

        /// <summary>
        /// Each of the eight LBT channel combo boxes (CH00 to CH07) recolours itself through the
        /// shared Module1 helper when its selection changes.
        /// </summary>
        private void CB_LBT_TEST_1_CH00_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH00);
        }

        private void CB_LBT_TEST_1_CH01_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH01);
        }

        private void CB_LBT_TEST_1_CH02_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH02);
        }

        private void CB_LBT_TEST_1_CH03_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH03);
        }

        private void CB_LBT_TEST_1_CH04_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH04);
        }

        private void CB_LBT_TEST_1_CH05_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH05);
        }

        private void CB_LBT_TEST_1_CH06_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH06);
        }

        private void CB_LBT_TEST_1_CH07_SelectedIndexChanged(object sender, EventArgs e)
        {
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH07);
        }

        /// <summary>
        /// Writes the DUT information block into the report output: a heading, a ruled line,
        /// project and DUT names, the given serial and date, and a closing rule followed by blank
        /// lines.
        /// </summary>
        private void display_basic_dut_data_sn_date(string SN, string Date)
        {
            // The leading tab is written before the background colour is set, so it keeps the
            // previous background while the heading and later lines use white.
            SetText(1015, "\t");
            // The regular 9 pt style is set again before every SetText call so each line gets the
            // same formatting.
            set_mytext_regular(9f);
            SetText(1015, "[DUT INFORMATION]\n");

            Color c = Color.White;
            set_mytext_bcolor(c);

            set_mytext_regular(9f);
            SetText(1015, "\t\t"+"━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");
            {
                set_mytext_regular(9f);
                SetText(1015, "\t\t\t" + "PROJECT NAME     : " + PrjData.PrjName + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t" + "DUT NAME         : " + PrjData.DutName + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t"+ "TESTER SERIAL    : " + SN + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t"+ "TEST DATE & TIME : " + Date + "\n");

            }
            set_mytext_regular(9f);
            SetText(1015, "\t\t"+"━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n\n\n");
            set_mytext_regular(9f);
        }

        /// <summary>
        /// The elapsed counter is zeroed before counting is switched on, so the LBT time never
        /// starts from a previous run's total.
        /// </summary>
        private void enable_lbt_timer()
        {
            Module1.gLbtTimeElapsed = 0;
            Module1.gCntUpLbtTime = Module1.YES;
        }

        /// <summary>
        /// Counting stops but the elapsed value stays as it is.
        /// </summary>
        private void disable_lbt_timer()
        {
            Module1.gCntUpLbtTime = Module1.NO;
        }

        /// <summary>
        /// Writes the report header for one LBT test mode; index picks channel mode or burst mode
        /// and any other index writes only the tab.
        /// </summary>
        private void display_lbt_test_header(int index)
        {
            string cStr = null;

            set_mytext_regular(9f);
            SetText(1015, "\t");

            // The title line is written on light grey and the detail lines on white.
            Color bg = Color.LightGray;
            set_mytext_bcolor(bg);

            if (index == (int)Module1._auto_test_t.AUTO_TEST_VAL_LBT_CHANNEL)
            {
                // The eight channel combo texts are joined with tabs so they fall under the CH00
                // to CH07 column labels written below.
                cStr = CB_LBT_TEST_1_CH00.Text + "\t" +
                        CB_LBT_TEST_1_CH01.Text + "\t" +
                        CB_LBT_TEST_1_CH02.Text + "\t" +
                        CB_LBT_TEST_1_CH03.Text + "\t" +
                        CB_LBT_TEST_1_CH04.Text + "\t" +
                        CB_LBT_TEST_1_CH05.Text + "\t" +
                        CB_LBT_TEST_1_CH06.Text + "\t" +
                        CB_LBT_TEST_1_CH07.Text;

                SetText(1015, " LBT TEST - CHANNEL MODE " + "\n");

                Color c = Color.White;
                set_mytext_bcolor(c);

                set_mytext_regular(9f);
                decimal dur = NUM_LBT_TEST_1_DUR.Value;
                SetText(1015, "\t\t\t" + "TEST DURATION    : " + dur.ToString() + " Min" + "\n");

                set_mytext_regular(9f);
                decimal refP = NUM_LBT_TEST_1_POW.Value;
                SetText(1015, "\t\t\t" + "REFERENCE POWER  : " + refP.ToString() + " dBm" + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t" + "RELATIVE POWER   :  CH00\tCH01\tCH02\tCH03\tCH04\tCH05\tCH06\tCH07" + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t\t\t\t" + cStr + "\n\n");
                set_mytext_regular(9f);
            }
            else if (index == (int)Module1._auto_test_t.AUTO_TEST_VAL_LBT_BURST)
            {
                // Burst mode reports the iteration count and the power and duration of the normal
                // and burst signals taken from their numeric boxes.
                SetText(1015,  " LBT TEST - BURST MODE "+"\n");

                Color c = Color.White;
                set_mytext_bcolor(c);

                set_mytext_regular(9f);
                decimal iter = NUM_LBT_TEST_2_DUR.Value;
                SetText(1015, "\t\t\t" + "TEST ITERATION   : " + iter.ToString() + " Times" + "\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t" + "NORMAL SIGNAL" + "\n");
                
                set_mytext_regular(9f);
                decimal nP = NUM_LBT_NORMAL_POW.Value;
                SetText(1015, "\t\t\t\t" + "POWER     : " + nP.ToString() + " dBm\n");

                set_mytext_regular(9f);
                decimal nT = NUM_LBT_NORMAL_TIME.Value;
                SetText(1015, "\t\t\t\t" + "DURATION  : " + nT.ToString() + " sec\n");

                set_mytext_regular(9f);
                SetText(1015, "\t\t\t" + "BURST SIGNAL" + "\n");

                set_mytext_regular(9f);
                decimal bP = NUM_LBT_BURST_POW.Value;
                SetText(1015, "\t\t\t\t" + "POWER     : " + bP.ToString() + " dBm\n");

                set_mytext_regular(9f);
                decimal bT = NUM_LBT_BURST_TIME.Value;
                SetText(1015, "\t\t\t\t" + "DURATION  : " + bT.ToString() + " sec\n\n\n");
                set_mytext_regular(9f);
            }
        }

        // ============================== Dev LBT ==============================
        private void StartLoraLbtThread()
        {
            bool bLbtAccessKey = true;

            if (CB_LAN.Checked == bLbtAccessKey)
            {
                // The auto-test flag and run state are set before the test and the flag is cleared
                // after it returns.
                Module1.gAtest_flag = 1;
                Module1.gRunStat = _run_mode_t.RUN_LBT;
                do_perf_lbt_test_auto_win(3000);
                PRG_CREATING_DOC.Visible = false;

                Module1.gAtest_flag = 0;

                // BeginInvoke queues the start of the monitor timer on the form's UI thread.
                BeginInvoke(new Action(timer_stop_mon.Start));                
            }
        }
    }
}
