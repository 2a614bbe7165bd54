/*
 * Keeps the main form's layout and its channel-related controls in step with the window size and
 * the configured region. A polling loop reads shared flags in Module1. When a resize has been
 * requested and none is running, it marshals a long chain of size and position assignments onto
 * the UI thread. It stops that chain part way, and leaves the request pending, whenever a command
 * transmission or link-message read reports busy. The other methods send a region-specific uplink
 * channel frequency command, enable and clear eight uplink channel-mask checkboxes from the bits
 * of NUM_PERF_CH_MASK, and refresh region channel lists and new-channel frequency labels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Sockets;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json.Linq;
using OpenTK.Input;
using OpenTK.Platform;
using Application = Microsoft.Office.Interop.Word.Application;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Control = System.Windows.Forms.Control;
using DataFormats = System.Windows.Forms.DataFormats;
using DataGridView = System.Windows.Forms.DataGridView;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Form = System.Windows.Forms.Form;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Label = System.Windows.Forms.Label;
using ListBox = System.Windows.Forms.ListBox;
using MessageBox = System.Windows.Forms.MessageBox;
using Panel = System.Windows.Forms.Panel;
using RadioButton = System.Windows.Forms.RadioButton;
using RichTextBox = System.Windows.Forms.RichTextBox;
using TabPage = System.Windows.Forms.TabPage;
using TreeView = System.Windows.Forms.TreeView;
using VScrollBar = System.Windows.Forms.VScrollBar;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Gives each of these MAC command group boxes, three per command kind, one fixed 425 by 75
        /// size; their locations are not touched.
        /// </summary>
        void set_link_cmd_tabs_size_and_pos()
        {
            GRB_USER_DEFINED_MAC_PARAM_1.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_RESET_INDI_1.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_RESET_INDI_2.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_RESET_INDI_3.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_DEV_MD_INDI_1.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_DEV_MD_INDI_2.Size = new System.Drawing.Size(425, 75);
            GRB_GWT_DEV_MD_INDI_3.Size = new System.Drawing.Size(425, 75);
            GRB_ECHO_RQST_TM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_ECHO_RQST_TM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_ECHO_RQST_TM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_ADR_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_ADR_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_ADR_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_RX_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_RX_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_RX_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_TX_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_TX_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_TX_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_NEW_CH_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_NEW_CH_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_NEW_CH_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_RX_TIMING_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_RX_TIMING_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_RX_TIMING_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_DUTY_CYCLE_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_DUTY_CYCLE_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_DUTY_CYCLE_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_DL_CH_PARAM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_DL_CH_PARAM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_DL_CH_PARAM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
            GRB_FORCE_REJOIN_REQ_1.Size = new System.Drawing.Size(425, 75);
            GRB_FORCE_REJOIN_REQ_2.Size = new System.Drawing.Size(425, 75);
            GRB_FORCE_REJOIN_REQ_3.Size = new System.Drawing.Size(425, 75);
            GRB_ADR_SETUP_REQ_1.Size = new System.Drawing.Size(425, 75);
            GRB_ADR_SETUP_REQ_2.Size = new System.Drawing.Size(425, 75);
            GRB_ADR_SETUP_REQ_3.Size = new System.Drawing.Size(425, 75);
            GRB_PING_SLOT_CH_REQ_1.Size = new System.Drawing.Size(425, 75);
            GRB_PING_SLOT_CH_REQ_2.Size = new System.Drawing.Size(425, 75);
            GRB_PING_SLOT_CH_REQ_3.Size = new System.Drawing.Size(425, 75);
            GRB_BEACON_FREQ_1.Size = new System.Drawing.Size(425, 75);
            GRB_BEACON_FREQ_2.Size = new System.Drawing.Size(425, 75);
            GRB_BEACON_FREQ_3.Size = new System.Drawing.Size(425, 75);
            GRB_REJOIN_SETUP_REQ_1.Size = new System.Drawing.Size(425, 75);
            GRB_REJOIN_SETUP_REQ_2.Size = new System.Drawing.Size(425, 75);
            GRB_REJOIN_SETUP_REQ_3.Size = new System.Drawing.Size(425, 75);
            GRB_ENABLE_CW_TM_CONFIG_1.Size = new System.Drawing.Size(425, 75);
            GRB_ENABLE_CW_TM_CONFIG_2.Size = new System.Drawing.Size(425, 75);
            GRB_ENABLE_CW_TM_CONFIG_3.Size = new System.Drawing.Size(425, 75);
        }

        /// <summary>
        /// Loops until Module1.gStop_resizing is 1, sleeping between polls and reaching the
        /// controls through Invoke, so it occupies whatever thread runs it for the whole time.
        /// </summary>
        void do_resize()
        {
            while (true)
            {
                // Acts only when no pass is already running (gSizeChanging 0) and a resize has
                // been requested (gWaitingResize 1); gSizeChanging stays 1 for the rest of this
                // pass.
                if (Module1.gSizeChanging == 0 && Module1.gWaitingResize == 1)
                {
                    myDebug_msg("resizing");
                    Module1.gSizeChanging = 1;
                    // Records whether the layout stopped on a busy flag; if it did, the request is
                    // left set so a later poll retries it.
                    bool resize_deferred = false;

                    // When minimized, no layout is done but the request is still cleared below,
                    // because resize_deferred stays false.
                    if (this.WindowState != FormWindowState.Minimized)
                    {
                        // Any exception from Invoke or from the layout code is swallowed; the
                        // flags are still reset afterwards, using whatever resize_deferred held
                        // when the throw happened.
                        try
                        {
                            // the controls are the UI thread's: resized there
                            Invoke(new Action(() =>
                            {
                            // The do/while(false) lets each busy check use break to skip every
                            // remaining step of the lambda.
                            do
                            {
                                // Any of the three busy flags at 1 re-arms the request and ends
                                // this pass; the same check recurs between groups of steps, and
                                // controls already moved keep their new values.
                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }
                                // 683 is used throughout as the x where the right-hand area begins
                                // (PN_REPORT_WIN sits at 684); e.g. Width 1600 gives a graph panel
                                // 1600-683-40 = 877 wide.
                                PN_GRAPH_BACK.Size = new System.Drawing.Size(this.Width - 683 - 40, 217);


                                Point move = PN_DRAW_PER.Location;
                                System.Drawing.Size chared = PN_GRAPH_BACK.Size;
                                System.Drawing.Size mysize = PN_DRAW_PER.Size;
                                // Centres PN_DRAW_PER in the graph panel and keeps its Y; with 877
                                // and a 300-wide panel, x = 438-150 = 288 (integer division).
                                PN_DRAW_PER.Location = new System.Drawing.Point(chared.Width / 2 - mysize.Width / 2, move.Y);


                                Point move1 = PN_DRAW_TPOW_CHIDX.Location;
                                System.Drawing.Size chared1 = PN_GRAPH_BACK.Size;
                                System.Drawing.Size mysize1 = PN_DRAW_TPOW_CHIDX.Size;
                                // The two TPOW panels flank the centre with a 10-pixel gap: CHIDX
                                // ends 5 px left of it and PIDX starts 5 px right of it. With
                                // centre 438 and CHIDX 200 wide, they land at x 233 and 443.
                                PN_DRAW_TPOW_CHIDX.Location = new System.Drawing.Point(chared1.Width / 2 - mysize1.Width - 5, move1.Y);



                                Point move2 = PN_DRAW_TPOW_PIDX.Location;
                                System.Drawing.Size chared2 = PN_GRAPH_BACK.Size;
                                PN_DRAW_TPOW_PIDX.Location = new System.Drawing.Point(chared2.Width / 2 + 5, move2.Y);
                                // Width 1600 places this panel at x = 1600-683-206 = 711.
                                PN_TIME_WIN.Location = new Point(this.Size.Width - 683 - 206, 1);
                                // Pins the status bar 63 px above the form's outer bottom edge and
                                // makes it 11 px narrower than the form.
                                PN_STATUS_BOTTOM.Location = new Point(0, this.Height - 63);
                                PN_STATUS_BOTTOM.Size = new System.Drawing.Size(this.Width - 11, 25);

                                Point tmp = TB_CURRENT_WORK.Location;
                                // Centres TB_CURRENT_WORK across the form width and keeps its Y.
                                TB_CURRENT_WORK.Location = new Point(this.Width / 2 - TB_CURRENT_WORK.Width / 2, tmp.Y);

                                Point tmp1 = PB_EQUIP_ICO.Location;
                                // This icon and PN_CONNECT_SETUP keep fixed offsets from the
                                // form's right edge, so they follow it when the form widens.
                                PB_EQUIP_ICO.Location = new Point(this.Width - 72, tmp1.Y);

                                Point connectsetup = PN_CONNECT_SETUP.Location;
                                PN_CONNECT_SETUP.Location = new Point(this.Width - 350, connectsetup.Y);

                                Point left = PN_REPORT_WIN.Location;
                                PN_REPORT_WIN.Location = new Point(683 + 1, left.Y);


                                // The report window fills the right-hand area; a 1600 by 900 form
                                // gives 1600-705 = 895 by 900-185 = 715.
                                PN_REPORT_WIN.Size = new System.Drawing.Size(this.Width - 683 - 22, this.Height - 120 - 65);

                                Point pnlReportLeft = PN_REPORT_PATHBOX.Location;
                                PN_REPORT_PATHBOX.Location = new Point(683, pnlReportLeft.Y);
                                PN_REPORT_PATHBOX.Size = new System.Drawing.Size(this.Width - 683 - 20, PN_REPORT_PATHBOX.Size.Height);
                                // Only the height of the main tab control follows the form; its
                                // width is kept.
                                TAB_MAIN_MENU.Size = new System.Drawing.Size(TAB_MAIN_MENU.Size.Width, this.Height - 120 - 31);

                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }

                                PN_MAIN_MENU.Size = new System.Drawing.Size(PN_MAIN_MENU.Size.Width, PN_MAIN_MENU.Size.Height);

                                // The project path box and its panel use fixed widths that do not
                                // scale with the form.
                                GB_PRJ_PATH.Size = new System.Drawing.Size(670 + 10, GB_PRJ_PATH.Size.Height);
                                PN_PRJ_PATHBOX.Size = new System.Drawing.Size(674, PN_PRJ_PATHBOX.Size.Height);

                                PN_REPORT_BT.Size = new System.Drawing.Size(this.Width - 683 - 21, PN_REPORT_BT.Height);
                                PRG_CREATING_DOC.Size = new System.Drawing.Size(this.Width - 683 - 21, PRG_CREATING_DOC.Height);



                                GB_REPORT_PATH.Size = new System.Drawing.Size(this.Width - 683 - 19, GB_REPORT_PATH.Height);

                                // Both text boxes are 104 px narrower than GB_REPORT_PATH, so they
                                // depend on that box being sized on the line above.
                                TB_DUT_PATH.Size = new System.Drawing.Size(GB_REPORT_PATH.Width - 104, TB_DUT_PATH.Height);
                                TB_REPORT_FNAME.Size = new System.Drawing.Size(GB_REPORT_PATH.Width - 104, TB_REPORT_FNAME.Height);

                                Point pnlMakeProjectMove = PN_NEW_DUT_MAKE.Location;
                                // Right-aligns PN_NEW_DUT_MAKE inside GB_PRJ_PATH with a 4 px
                                // margin, using the 680 width set just above: x = 680 - panel
                                // width - 4.
                                PN_NEW_DUT_MAKE.Location = new Point(GB_PRJ_PATH.Width - PN_NEW_DUT_MAKE.Width - 4, pnlMakeProjectMove.Y);

                                // The three sub-tab controls share one size, a fixed 537 wide and
                                // 162 shorter than the form.
                                TAB_CERTI_SUB.Size = new System.Drawing.Size(537, this.Height - 162);
                                TAB_UTIL_SUB.Size = TAB_CERTI_SUB.Size;
                                TAB_PERF_SUB.Size = TAB_CERTI_SUB.Size;
                                System.Threading.Thread.Sleep(5);
                                // The shadow panels are sized from TAB_UTIL_SUB's new height, 33
                                // px shorter, so they must follow that assignment.
                                PN_UTIL_TAB_SHADOW.Size = new System.Drawing.Size(PN_UTIL_TAB_SHADOW.Width, TAB_UTIL_SUB.Size.Height - 33);
                                PN_PERF_TAB_SHADOW.Size = PN_UTIL_TAB_SHADOW.Size;

                                PN_UTIL_TAB.Size = new System.Drawing.Size(PN_UTIL_TAB.Width, this.Height - 196);
                                PN_PERF_TAB.Size = PN_UTIL_TAB.Size;

                                Point movebt = GRB_CERT_OPT_TEST_CK.Location;
                                // Bottom-aligns GRB_CERT_OPT_TEST_CK within PN_PERF_TAB's new
                                // height and keeps its X.
                                GRB_CERT_OPT_TEST_CK.Location = new Point(movebt.X, PN_PERF_TAB.Size.Height - GRB_CERT_OPT_TEST_CK.Size.Height);
                                PN_SPY_WINDOW.Size = new System.Drawing.Size(this.Width - 683 - 38, PN_SPY_WINDOW.Size.Height + 4);


                                Point move_time_widnow = PN_TIME_WINDOW.Location;
                                // Puts PN_TIME_WINDOW 29 px above the bottom of PN_REPORT_WIN,
                                // relying on the report window's height set earlier in this pass.
                                PN_TIME_WINDOW.Location = new Point(move_time_widnow.X, PN_REPORT_WIN.Size.Height - 29);
                                PN_TIME_WINDOW.Size = new System.Drawing.Size(this.Width - 683 - 37, PN_TIME_WINDOW.Height);

                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }
                                // Extra layout is done only for the tab that is currently
                                // selected; the other tabs are left as they are.
                                if (this.TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                                    set_cert_tabs_size_and_pos();

                                Module1.Sleep(5);
                                // Makes PN_GW_AUTO_RESULT cover PN_MAC_COMMAND exactly, with the
                                // same size and location.
                                PN_GW_AUTO_RESULT.Size = PN_MAC_COMMAND.Size;
                                PN_GW_AUTO_RESULT.Location = PN_MAC_COMMAND.Location;

                                // Derived from TAB_MAIN_MENU's height set earlier: a 900-high form
                                // gives 749, so this panel is 749-40 = 709 high.
                                PN_LINK_MSG.Size = new System.Drawing.Size(PN_LINK_MSG.Size.Width, this.TAB_MAIN_MENU.Size.Height - 1 - 39);

                                Point pnlpos = PN_RWC5020A_CONTROL.Location;
                                // Keeps this control panel 260 px from the form's right edge.
                                PN_RWC5020A_CONTROL.Location = new Point(this.Size.Width - 260, pnlpos.Y);

                                Module1.Sleep(10);
                                // Centres the version panel in the form both horizontally and
                                // vertically.
                                PN_VERSION_INFO.Location = new Point(this.Size.Width / 2 - PN_VERSION_INFO.Size.Width / 2, this.Size.Height / 2 - PN_VERSION_INFO.Height / 2 + 0);

                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }

                                if (this.TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                                    set_script_editor_in_linkana();

                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }

                                if (this.TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                                    set_perf_gw_auto_size_and_pos();

                                Module1.Sleep(5);

                                // The protocol panel and its scrollbar get the same height, 235 px
                                // less than the form.
                                PN_NST_PROT_EXT.Size = new System.Drawing.Size(PN_NST_PROT_EXT.Width, this.Size.Height - 235);
                                VSCR_NST_PROT.Size = new System.Drawing.Size(VSCR_NST_PROT.Width, this.Size.Height - 235);
                                // GRB_FUOTA_CONFIG follows the selected utility sub-tab: on the
                                // certification tab it sits 3 px below TREE_CERTI_FT_TC, on the
                                // RWC tab at (14, 35); on any other tab it is not moved.
                                if (this.TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                                {
                                    GRB_FUOTA_CONFIG.Location = new Point(14, TREE_CERTI_FT_TC.Location.Y + TREE_CERTI_FT_TC.Size.Height + 3);
                                }
                                else if (this.TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                                {
                                    GRB_FUOTA_CONFIG.Location = new Point(14, 35);
                                }

                                if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gLinkMsgRead_Busy_Flag == 1)
                                {
                                    Module1.gWaitingResize = 1;
                                    resize_deferred = true;
                                    break;
                                }
                                // Reached only when no busy check tripped during this pass.
                                set_monitor_windows_disp();
                            } while (false);
                            }));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The request is cleared on completion, when minimized, or on an exception
                    // thrown before any deferral. gSizeChanging is reset in every case so the next
                    // poll can start a pass.
                    if (!resize_deferred)
                        Module1.gWaitingResize = 0;
                    Module1.gSizeChanging = 0;
                }
                // The 500 ms wait spaces the polls, so a deferred resize is retried every half
                // second. The stop flag is read only after the wait, so stopping takes effect
                // after any running pass and within about 500 ms.
                System.Threading.Thread.Sleep(500);
                if (Module1.gStop_resizing == 1)
                    break;
            }
        }

        


        /// <summary>
        /// Acts only when the DUT type label contains "END". It picks a channel index and a
        /// frequency from Module1 by a substring match on the region label, taking the first match
        /// in this order. It then sends "CONF:RF:UL_CH &lt;idx&gt; &lt;freq&gt;" with the frequency
        /// in four decimals in the current culture, plus a 30000 argument. For example, AS with
        /// 923.6 sends "CONF:RF:UL_CH 2 923.6000". An unmatched region sends nothing.
        /// </summary>
        void send_vari_freq_ch_cmd()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    // The indices differ by region: 2 for AS and IN, 3 for EU_8, and 4 for RU, KZ,
                    // IL, KR and EU_4.
                    int idx = 2; // AS F1
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_AS;
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("RU"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_RU;
                    int idx = 4; // 5 CH entry
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("KZ"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_KZ;
                    int idx = 4; // 5 CH entry
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("IL"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_IL;
                    int idx = 4; // 5 CH entry
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    // KR splits on the operator combo text; when it contains neither "LoRaWAN" nor
                    // "SKT", no command is sent.
                    if (CB_OPERATOR.Text.Contains("LoRaWAN"))
                    {
                        float mytmpfvalue = 0;
                        mytmpfvalue = Module1.gCH_VERI_FREQ_KR;
                        int idx = 4; // 5 CH entry
                        query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                    }
                    else if (CB_OPERATOR.Text.Contains("SKT"))
                    {
                        float mytmpfvalue = 0;
                        mytmpfvalue = Module1.gCH_VERI_FREQ_SKT;
                        int idx = 4; // 5 CH entry
                        query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                    }
                }
                else if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_IN;
                    int idx = 2;
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("EU_8"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_EU8;
                    int idx = 3; // 4 CH entry
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
                else if (LB_CFG_REGION.Text.Contains("EU_4"))
                {
                    float mytmpfvalue = 0;
                    mytmpfvalue = Module1.gCH_VERI_FREQ_EU4;
                    int idx = 4;
                    query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + mytmpfvalue.ToString("F4"), 30000);
                }
            }
        }





        /// <summary>
        /// Bit i of NUM_PERF_CH_MASK (cast to int, truncating the decimal) enables checkbox i; e.g.
        /// mask 0x05 enables boxes 0 and 2 and disables the other six. Bits above 7 are ignored.
        /// </summary>
        void target_mask_enabled_with_chmask()
        {
            CK_UL_CH_MASK_P_0.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x1) != 0 ? true : false;
            CK_UL_CH_MASK_P_1.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x2) != 0 ? true : false;
            CK_UL_CH_MASK_P_2.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x4) != 0 ? true : false;
            CK_UL_CH_MASK_P_3.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x8) != 0 ? true : false;
            CK_UL_CH_MASK_P_4.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x10) != 0 ? true : false;
            CK_UL_CH_MASK_P_5.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x20) != 0 ? true : false;
            CK_UL_CH_MASK_P_6.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x40) != 0 ? true : false;
            CK_UL_CH_MASK_P_7.Enabled = ((int)NUM_PERF_CH_MASK.Value & 0x80) != 0 ? true : false;
        }

        /// <summary>
        /// Can only clear checkboxes, never set them: a box stays checked only if it already was
        /// and its mask bit is 1. With mask 0x05, a checked box 1 becomes unchecked and box 2 keeps
        /// its state.
        /// </summary>
        void target_mask_ck_with_chmask()
        {
            CK_UL_CH_MASK_P_0.Checked = (CK_UL_CH_MASK_P_0.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 0) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_1.Checked = (CK_UL_CH_MASK_P_1.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 1) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_2.Checked = (CK_UL_CH_MASK_P_2.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 2) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_3.Checked = (CK_UL_CH_MASK_P_3.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 3) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_4.Checked = (CK_UL_CH_MASK_P_4.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 4) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_5.Checked = (CK_UL_CH_MASK_P_5.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 5) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_6.Checked = (CK_UL_CH_MASK_P_6.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 6) & 0x1) == 1) ? true : false;
            CK_UL_CH_MASK_P_7.Checked = (CK_UL_CH_MASK_P_7.Checked == true && (((int)NUM_PERF_CH_MASK.Value >> 7) & 0x1) == 1) ? true : false;
        }

        /// <summary>
        /// Drops from both target-mask globals every channel not in the channel mask, e.g. target
        /// 0x0F with mask 0x05 leaves 0x05. It then brings the checkboxes' enabled and checked
        /// states into line with that mask.
        /// </summary>
        void filtout_target_mask_n_ckbox_with_ch_mask()
        {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL = Module1.gPERF_PER_ED_TARGET_MASK_VAL & (int)NUM_PERF_CH_MASK.Value;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL = Module1.gPERF_POW_ED_TARGET_MASK_VAL & (int)NUM_PERF_CH_MASK.Value;
            target_mask_enabled_with_chmask();
            target_mask_ck_with_chmask();
        }


        /// <summary>
        /// Does nothing while gForbid_region_idx is 1. Otherwise it saves the variable frequency
        /// first and then rebuilds the channel list for the region whose token the label contains
        /// first in this order; with no match, only the save happens.
        /// </summary>
        void update_ch_list_ato_region_in_cfg_win()
        {
            if (Module1.gForbid_region_idx == 1)
                return;

            save_variable_freq();

            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                update_ch_list_eu868();
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                update_ch_list_eu433();
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                update_ch_list_kr920();
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                update_ch_list_in865();
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                update_ch_list_as923();
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                update_ch_list_ru864();
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                update_ch_list_au915();
            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                update_ch_list_kz865();
            }
            else if (LB_CFG_REGION.Text.Contains("IL"))
            {
                update_ch_list_il917();
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                update_ch_list_us915();
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                update_ch_list_cn470();
            }
        }


        /// <summary>
        /// Refreshes the region channel list first, then updates the frequency label of each of the
        /// three new-channel selectors from its index, with the decimal value truncated to int.
        /// </summary>
        void save_num_ch_verify_freq_value()
        {
            update_ch_list_ato_region_in_cfg_win();
            decimal idx0;
            idx0 = MAC_1_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)idx0, LB_MAC_1_NEW_CH_FREQ);
            decimal idx1;
            idx1 = MAC_2_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)idx1, LB_MAC_2_NEW_CH_FREQ);
            decimal idx2;
            idx2 = MAC_3_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)idx2, LB_MAC_3_NEW_CH_FREQ);
        }

        /// <summary>
        /// Any change to the verify-frequency value refreshes the channel lists and the three
        /// new-channel frequency labels.
        /// </summary>
        private void NUM_CH_VERI_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_num_ch_verify_freq_value();
        }
    }
}
