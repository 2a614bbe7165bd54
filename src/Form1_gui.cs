/*
 * Keeps the main form's screens in step with the selected menu, the tester connection and the DUT
 * type. Menu and sub-menu buttons are recoloured and enabled, and the shared NST/MFG and FUOTA
 * parameter panels are moved onto whichever util page is in front. The report, spy, MFG and
 * gateway graph panels are laid out from the sizes and positions of their neighbours. RUN buttons
 * depend on the DUT type label (text containing "GATE" marks a gateway) and on the option flags in
 * Module1, which the disconnect handler clears. The CW interference table is loaded from and saved
 * to a per-DUT INI file, and jbl stops worker loops and frees ports, sockets and threads when the
 * form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // teardown of Dispose(true): stop the worker loops, close ports and sockets, free the components
        private void jbl()
        {
            // The stop flags are set before anything is closed; loops such as the LBT ones in this
            // form end when gAtest_flag reads 0.
            Module1.gStop_resizing = 1;
            Module1.gStopListenProc = 1;
            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;

            // Only ports that are open are closed, so a port that was never opened is left alone.
            foreach (SerialPort port in new SerialPort[] { serialPort_dut, serialPort1, Serial_Chamber_Ctrl, Serial_listener })
            {
                if (port.IsOpen)
                {
                    port.Close();
                }
            }
            if (mySocket != null)
            {
                mySocket.Close();
            }
            if (myListener != null)
            {
                myListener.Close();
            }

            // Thread fields may be null, so each is checked for null and for being alive before
            // Abort.
            foreach (Thread thr in new Thread[] { thr_auto_perf, thr_auto_link, thr_auto_cert, thr_auto_nst, thr_auto_gwnrt, thr_auto_fuota,
                                                  thr_auto_lbt, thr_auto_scrt, thr_ethernet, thr_open_dut, Send_Cmd_thr, thr_gen, thr_del_dut,
                                                  thr_init_params, disp_rslt_thr, eu_check_change_thr, rmt_proc_thr, refrash_per_thr, thr_resize,
                                                  thr_gwt_nrt_graph_update, thr_save_spy, mfg_proc_thr })
            {
                if (thr != null && thr.IsAlive)
                {
                    thr.Abort();
                }
            }
            // Components are freed last, after every port, socket and thread above has been
            // handled.
            DisposeComponents();
        }

        /*******************************************************************************************************
         *      menu button colours (as set_perf_sel_sub_color)
         *******************************************************************************************************/
        private void set_menu_button_color(Button BT, bool selected)
        {
            // Selected buttons take the theme colour: blue by default, dim gray or dark green when
            // RB_GRAY or RB_GREEN is checked; unselected buttons are white with cornflower-blue
            // text.
            Color SEL_BG_COLOR = Color.Blue;

            if (RB_GRAY.Checked)
            {
                SEL_BG_COLOR = Color.DimGray;
            }
            else if (RB_GREEN.Checked)
            {
                SEL_BG_COLOR = Color.DarkGreen;
            }
            BT.BackColor = selected ? SEL_BG_COLOR : Color.White;
            BT.ForeColor = selected ? Color.White : Color.CornflowerBlue;
        }

        private void set_main_button_color()
        {
            // The button whose page is in front gets the selected colour and the other three get
            // the plain one.
            set_menu_button_color(BT_SEL_CERTI_TAB, TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI);
            set_menu_button_color(BT_SEL_PERF_TAB, TAB_MAIN_MENU.SelectedTab == TAB_PERF);
            set_menu_button_color(BT_SEL_UTIL_TAB, TAB_MAIN_MENU.SelectedTab == TAB_UTIL);
            set_menu_button_color(BT_SEL_LINK_LOG_TAB, TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG);
        }

        // util sub buttons back on (FUOTA only for end devices) and the selected one coloured
        private void set_util_sel_sub_color()
        {
            // A DUT type label containing "GATE" marks a gateway, and both FUOTA buttons are
            // disabled for it while the NST and MFG buttons are always enabled.
            bool is_gw = LB_CFG_DUT_TYPE.Text.Contains("GATE");
            bool is_nst = (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST);

            BT_UTIL_NST_SG.Enabled = true;
            BT_UTIL_NST_SA.Enabled = true;
            BT_UTIL_MFG.Enabled = true;
            BT_UTIL_FUOTA_CERT.Enabled = !is_gw;
            BT_UTIL_FUOTA_RWC.Enabled = !is_gw;

            // SG and SA share TAB_UTIL_NST, so the mode text in CB_NST_TRX decides which of the
            // two is highlighted.
            set_menu_button_color(BT_UTIL_NST_SG, is_nst && CB_NST_TRX.Text.Equals("SG"));
            set_menu_button_color(BT_UTIL_NST_SA, is_nst && CB_NST_TRX.Text.Equals("SA"));
            set_menu_button_color(BT_UTIL_MFG, TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG);
            set_menu_button_color(BT_UTIL_FUOTA_CERT, TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT);
            set_menu_button_color(BT_UTIL_FUOTA_RWC, TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC);
        }

        // the menu buttons select their tab as its header does
        private void BT_SEL_CERTI_TAB_Click(object sender, EventArgs e)
        {
            TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
        }

        private void BT_SEL_PERF_TAB_Click(object sender, EventArgs e)
        {
            TAB_MAIN_MENU.SelectedTab = TAB_PERF;
        }

        private void BT_SEL_UTIL_TAB_Click(object sender, EventArgs e)
        {
            TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
        }

        private void BT_SEL_LINK_LOG_TAB_Click(object sender, EventArgs e)
        {
            TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
        }

        // A util screen: its sub tab and, for NST SG / SA / MFG, the mode in CB_NST_TRX (SG, SA, MFG: the tester mode
        // send_nst_cmds_ato_params sets). The NST / MFG parameters (PN_NST_PROT_EXT: one set of fields, kept per mode by
        // backup_*_params / set_nst_values_from_mem) and the FUOTA parameters (GRB_FUOTA_CONFIG) go onto the screen in
        // front, as the start puts GRB_FUOTA_CONFIG onto FUOTA RWC; the report side shows the screen's window.
        private void sel_util_sub_tab(TabPage page, int nst_mode = -1)
        {
            // changed must be computed before SelectedTab is reassigned below, or the page
            // comparison would always be equal. A new mode on the same page also counts, e.g. SG
            // to SA on TAB_UTIL_NST; FUOTA pages pass the default -1, so only the page test
            // applies to them.
            bool nst = (page == TAB_UTIL_NST || page == TAB_UTIL_MFG);
            bool changed = (page != TAB_UTIL_SUB.SelectedTab) || (nst_mode >= 0 && nst_mode != CB_NST_TRX.SelectedIndex);

            // Values are saved while CB_NST_TRX still holds the old mode, before the index is
            // switched further down.
            if (nst && changed)
            {
                save_nst_values_to_mem();   // the screen left keeps its values
            }
            TAB_UTIL_SUB.SelectedTab = page;
            if (nst)
            {
                resize_mfg_window();
                // Adding the panel to this page takes it off the other one, since a control has a
                // single parent; the one panel is shared by NST and MFG.
                page.Controls.Add(PN_NST_PROT_EXT);     // at the designer's (3, 29) on either page
                // The mode index is set before set_nst_values_from_mem and changed_nst_params run,
                // so both see the new mode.
                CB_NST_TRX.SelectedIndex = nst_mode;
                if (changed)
                {
                    set_nst_values_from_mem();
                    changed_nst_params();   // another tester mode: the parameters go to the tester at the next run or sync
                }
            }
            else if (page == TAB_UTIL_FUOTA_RWC)
            {
                // as the start sets FUOTA RWC up: the bin file, fragment and multicast parameters
                page.Controls.Add(GRB_FUOTA_CONFIG);
                setup_fuota_certi_test_params_text(9);
                // On this page the panel sits at a fixed (14, 35) rather than below the
                // certification tree.
                GRB_FUOTA_CONFIG.Location = new Point(14, 35);
                GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";
            }
            else
            {
                // under the items (as do_resize places it), with the parameters of the item chosen last
                page.Controls.Add(GRB_FUOTA_CONFIG);
                // Item parameters are loaded only when gFuotaCerti_NodeLevel is 2; otherwise the
                // panel keeps what it last showed.
                if (Module1.gFuotaCerti_NodeLevel == 2)
                {
                    setup_fuota_certi_test_params_text(Module1.get_fuota_item_idx(Module1.gFuotaCerti_Title_idx, Module1.gFuotaCerti_NodeIndex));
                }
                // The top is 3 pixels below the tree's bottom, e.g. a tree at y 40 with height 300
                // puts the panel at y 343.
                GRB_FUOTA_CONFIG.Location = new Point(14, TREE_CERTI_FT_TC.Location.Y + TREE_CERTI_FT_TC.Size.Height + 3);
            }
            set_util_sel_sub_color();
            // The report side is refreshed only while the util menu is in front, so selecting a
            // sub tab from another menu leaves it alone.
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                show_current_work(0);
            }
        }

        private void BT_UTIL_NST_SG_Click(object sender, EventArgs e)
        {
            sel_util_sub_tab(TAB_UTIL_NST, 0);
        }

        private void BT_UTIL_NST_SA_Click(object sender, EventArgs e)
        {
            sel_util_sub_tab(TAB_UTIL_NST, 1);
        }

        private void BT_UTIL_MFG_Click(object sender, EventArgs e)
        {
            sel_util_sub_tab(TAB_UTIL_MFG, 2);
        }

        private void BT_UTIL_FUOTA_CERT_Click(object sender, EventArgs e)
        {
            sel_util_sub_tab(TAB_UTIL_FUOTA_CERT);
        }

        private void BT_UTIL_FUOTA_RWC_Click(object sender, EventArgs e)
        {
            sel_util_sub_tab(TAB_UTIL_FUOTA_RWC);
        }

        // the selected main tab: menu colours, then the report area of the tab and its sub tab
        private void main_menu_tab_sel()
        {
            // Main and util button colours are refreshed on every tab change; for the perf tab,
            // set_perf_menu_ato_sub recolours the perf sub buttons and refreshes the report area,
            // and the else branch does those same two steps for the other tabs.
            set_main_button_color();
            set_util_sel_sub_color();
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                set_perf_menu_ato_sub();
            }
            else
            {
                set_perf_sel_sub_color();
                show_current_work(0);
            }
        }

        // perf sub tab (PER / LBT / GW auto) changed
        private void set_perf_menu_ato_sub()
        {
            set_perf_sel_sub_color();
            // PER redraws its parameters and graph for gPerfTestReportSel, GW auto resizes its
            // panels and result graphs, and any other perf sub tab only gets the colours and the
            // report refresh.
            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
            {
                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                sel_perf_test_item_display_in_perftab(0);   // the DR rows and graph switches, with the PER page shown
            }
            else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
            {
                set_perf_gw_auto_size_and_pos();
                set_gw_test_result_graph_size();
            }
            show_current_work(0);
        }

        /*******************************************************************************************************
         *      layout
         *******************************************************************************************************/
        // report window: PER graph on top (perf PER tab), spy window above the time bar, report text between
        private void set_monitor_windows_disp()
        {
            // The PER graph takes the top only when CK_SHOW_PER_WIN is checked and the perf PER
            // page is in front; the report text then starts 3 px below it.
            bool show_graph = CK_SHOW_PER_WIN.Checked && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER);
            // For example a graph panel of height 300 gives top 306, and with the time bar at y
            // 700, bottom starts at 697.
            int top = show_graph ? 3 + PN_GRAPH_BACK.Size.Height + 3 : 3;
            int bottom = PN_TIME_WINDOW.Location.Y - 3;

            if (!show_graph)
            {
                set_perf_per_pow_disable();
            }

            PN_SPY_WINDOW.Visible = CK_SHOW_SPY.Checked;
            // The spy panel's height is fitted to RTB_SPY's bottom plus 2 before it is positioned,
            // because the position is computed from that height.
            PN_SPY_WINDOW.Size = new Size(PN_SPY_WINDOW.Size.Width, RTB_SPY.Location.Y + RTB_SPY.Size.Height + 2);
            // With the spy shown, it ends 3 px above the time bar and the report text ends 3 px
            // above the spy: a 150-high spy sits at y 547, bottom becomes 544, and the text from
            // 306 is 238 high.
            if (CK_SHOW_SPY.Checked)
            {
                PN_SPY_WINDOW.Location = new Point(PN_SPY_WINDOW.Location.X, bottom - PN_SPY_WINDOW.Size.Height);
                bottom = PN_SPY_WINDOW.Location.Y - 3;
            }

            richTextBox1.Location = new Point(richTextBox1.Location.X, top);
            // The height is kept at least 1 so overlapping panels never produce a zero or negative
            // size; the width follows the spy panel.
            richTextBox1.Size = new Size(PN_SPY_WINDOW.Size.Width, Math.Max(bottom - top, 1));
            resize_spy_dut_ctrl();
        }

        // spy text alone, or beside the DUT response text while DUT control is on and its shell is not popped out
        private void resize_spy_dut_ctrl()
        {
            // The form width less 828 in fixed margins, e.g. a 1500-wide form gives 672, or 336
            // for each box when split in two.
            int spy_width = this.Width - 683 - 38 - 107;

            if (CK_SEND_CMD_2_DUT_CERTI.Checked && SharedData.DUTShellPop_Flag == 0)
            {
                spy_width = spy_width / 2;
            }
            RTB_SPY.Size = new Size(spy_width, RTB_SPY.Size.Height);
            // The DUT response box always gets the spy box's size and starts right where the spy
            // box ends.
            RTB_RSP_FROM_DUT.Size = new Size(spy_width, RTB_SPY.Size.Height);
            RTB_RSP_FROM_DUT.Location = new Point(RTB_SPY.Location.X + RTB_SPY.Size.Width, RTB_RSP_FROM_DUT.Location.Y);
        }

        // MFG window (at y 3) fills the report area above the spy window when that is shown, else above the time bar,
        // as the report text does (set_monitor_windows_disp); the flow picture's overlay follows the picture
        private void resize_mfg_window()
        {
            // bottom is 3 px above whichever panel lies below; the window starts at y 3, hence the
            // second subtraction. Its width is the report panel less 16, and the grid is 2 px
            // wider than the window.
            int bottom = (CK_SHOW_SPY.Checked ? PN_SPY_WINDOW.Location.Y : PN_TIME_WINDOW.Location.Y) - 3;
            PN_MFG_WINDOW.Size = new Size(PN_REPORT_WIN.Size.Width - 16, Math.Max(bottom - 3, 1));
            DGRID_MFG.Size = new Size(PN_MFG_WINDOW.Size.Width + 2, DGRID_MFG.Size.Height);
            // The transparent overlay copies the picture's bounds so it stays exactly over it.
            PN_MFG_FLOW_IMG_TRANSP.Location = PN_MFG_FLOW_IMG.Location;
            PN_MFG_FLOW_IMG_TRANSP.Size = PN_MFG_FLOW_IMG.Size;
        }

        // gateway result graphs: full-size ones take the CW-INF result area, the RSSI graphs share it in quarters
        // unless one of them is enlarged (set_gw_test_pn_enlarge)
        private void set_gw_test_result_graph_size()
        {
            Point pos = PN_CW_INF_RESULT.Location;
            Size full = PN_CW_INF_RESULT.Size;
            // Each quarter is half of each side in integer pixels, e.g. an 800x600 area gives
            // 400x300.
            Size quarter = new Size(full.Width / 2, full.Height / 2);

            // The three full-size graphs all get the same bounds as the CW-INF result area.
            PN_GW_IMD_RESULT.Location = pos;
            PN_GW_IMD_RESULT.Size = full;
            PN_SENS_VS_POW.Location = pos;
            PN_SENS_VS_POW.Size = full;
            PN_PER_VS_FOFFSET.Location = pos;
            PN_PER_VS_FOFFSET.Size = full;

            // While an enlargement is requested, the RSSI, SNR and PER graphs keep their present
            // bounds, so the enlarged one is not shrunk back.
            if (Module1.gPnLarge_isRequested == 1)
            {
                return;
            }
            // Quarters go left to right, then top to bottom: for an 800x600 area at (10, 20), mean
            // is at (10, 20), error at (410, 20), SNR at (10, 320) and PER at (410, 320), each
            // 400x300.
            PN_RSSI_CH_MEAN_VS_POW.Location = pos;
            PN_RSSI_CH_MEAN_VS_POW.Size = quarter;
            PN_RSSI_CH_ERR_VS_POW.Location = new Point(pos.X + quarter.Width, pos.Y);
            PN_RSSI_CH_ERR_VS_POW.Size = quarter;
            PN_SNR_VS_POW.Location = new Point(pos.X, pos.Y + quarter.Height);
            PN_SNR_VS_POW.Size = quarter;
            PN_PER_VS_POW.Location = new Point(pos.X + quarter.Width, pos.Y + quarter.Height);
            PN_PER_VS_POW.Size = quarter;
        }

        /*******************************************************************************************************
         *      tester state
         *******************************************************************************************************/
        private void system_setup_rwc5020_stat_uncon()
        {
            // The disconnected state shows a red status label and the tester control panel.
            Module1.gRWC5020_IsConnected = 0;
            BT_CON_STATUS_TXT.Text = "DISCONNECTED";
            BT_CON_STATUS_TXT.ForeColor = Color.White;
            BT_CON_STATUS_TXT.BackColor = Color.Red;
            PN_RWC5020A_CONTROL.Visible = true;

            // no tester, no options
            Module1.gOptEdt = false;
            Module1.gOptGwt = false;
            Module1.gOptNst = false;
            Module1.gOptCertiEu = false;
            Module1.gOptCertiUs = false;
            Module1.gOptCertiAs = false;
            Module1.gOptCertiKr = false;
            Module1.gOptCertiSkt = false;
            // With every option cleared, this disables all option-gated RUN buttons, and the IN
            // and ALL certification buttons too, since gRWC5020_IsConnected is now 0.
            system_show_scr_ato_license();
        }

        // RUN buttons the tester's options allow (read at connect)
        private void system_show_scr_ato_license()
        {
            bool is_gw = LB_CFG_DUT_TYPE.Text.Contains("GATE");

            // A gateway's perf RUN needs the gateway option and an end device's needs the
            // end-device option; LBT and GW auto are each limited to one DUT type, and NST and MFG
            // both follow the NST option.
            BT_RUN_PERF_TEST.Enabled = is_gw ? Module1.gOptGwt : Module1.gOptEdt;
            BT_RUN_LBT.Enabled = !is_gw && Module1.gOptEdt;
            BT_RUN_GW_AUTO_TEST.Enabled = is_gw && Module1.gOptGwt;
            BT_RUN_UTIL_NST.Enabled = Module1.gOptNst;
            BT_RUN_UTIL_MFG.Enabled = Module1.gOptNst;
            set_cert_tab_en_disen();
        }

        // certification is for end devices; each region's RUN button needs its certification option
        private void set_cert_tab_en_disen()
        {
            // IN and ALL need only a connected tester, not a region option, and the certification
            // tab button needs only an end device.
            bool is_edt = !LB_CFG_DUT_TYPE.Text.Contains("GATE");
            bool is_con = (Module1.gRWC5020_IsConnected != 0);

            BT_SEL_CERTI_TAB.Enabled = is_edt;
            BT_RUN_EU_CERTI_TEST.Enabled = is_edt && Module1.gOptCertiEu;
            BT_RUN_US_CERTI_TEST.Enabled = is_edt && Module1.gOptCertiUs;
            BT_RUN_AS_CERTI_TEST.Enabled = is_edt && Module1.gOptCertiAs;
            BT_RUN_KR_CERTI_TEST.Enabled = is_edt && Module1.gOptCertiKr;
            BT_RUN_SK_CERTI_TEST.Enabled = is_edt && Module1.gOptCertiSkt;
            BT_RUN_IN_CERTI_TEST.Enabled = is_edt && is_con;
            BT_RUN_ALL_CERTI_TEST.Enabled = is_edt && is_con;
        }

        /*******************************************************************************************************
         *      start-up values
         *******************************************************************************************************/
        // empty script editors with their line-number gutters
        private void init_rmt_cmd_rtb()
        {
            RTB_SEND_CMD.Clear();
            TB_UTIL_RMT_CMD_LINE.Text = "";
            // The line-number gutters are recomputed after clearing so they match the now empty
            // editors.
            calc_line_num_of_script(RTB_SEND_CMD, RTB_UTIL_RMT_CMD_LINES);
            calc_line_num_of_script(RTB_DUT_CMD_WIN, RTB_DUT_CMD_LINE);
        }

        // stop power of each DR sweep = start - step x (number of steps - 1)
        private void change_sens_pow_stop_values()
        {
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR0, TB_NUM_PERF_STOP_POW_DR0);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR1, TB_NUM_PERF_STOP_POW_DR1);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR2, TB_NUM_PERF_STOP_POW_DR2);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR3, TB_NUM_PERF_STOP_POW_DR3);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR4, TB_NUM_PERF_STOP_POW_DR4);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR5, TB_NUM_PERF_STOP_POW_DR5);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR6, TB_NUM_PERF_STOP_POW_DR6);
            set_stop_value_ato_start_step(NUM_PERF_SENS_POW_START_DR7, TB_NUM_PERF_STOP_POW_DR7);
        }

        private void change_sens_pow_stop()
        {
            change_sens_pow_stop_values();
        }

        private void check_invalid_sens_cri_range_all()
        {
            // Each DR's criterion, start and stop controls are passed together, DR0 to DR7 in
            // order, for Module1 to check.
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0, NUM_PERF_SENS_POW_START_DR0, TB_NUM_PERF_STOP_POW_DR0);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1, NUM_PERF_SENS_POW_START_DR1, TB_NUM_PERF_STOP_POW_DR1);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2, NUM_PERF_SENS_POW_START_DR2, TB_NUM_PERF_STOP_POW_DR2);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3, NUM_PERF_SENS_POW_START_DR3, TB_NUM_PERF_STOP_POW_DR3);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4, NUM_PERF_SENS_POW_START_DR4, TB_NUM_PERF_STOP_POW_DR4);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5, NUM_PERF_SENS_POW_START_DR5, TB_NUM_PERF_STOP_POW_DR5);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6, NUM_PERF_SENS_POW_START_DR6, TB_NUM_PERF_STOP_POW_DR6);
            Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7, NUM_PERF_SENS_POW_START_DR7, TB_NUM_PERF_STOP_POW_DR7);
        }

        // MAC commands of the link tab: by LoRaWAN version and field (FOpts, or payload with the test-mode commands)
        private void refresh_mac_cmd_list_in_linktab()
        {
            // Every version gets the eight end-device commands. Class B commands are added unless
            // the version text contains "1.0.2", the 1.1 commands when it contains "1.1", and
            // test-mode commands when the payload field is chosen; for example 1.1 with payload
            // gives all twenty.
            string[] edt_cmds = { "DEVICE_STATUS", "LINK_ADR_REQ", "DUTY_CYCLE", "RX_PARAM_SETUP", "NEW_CHANNEL", "RX_TIMING_SETUP", "TX_PARAM_SETUP", "DL_CHANNEL" };
            string[] class_b_cmds = { "PING_SLOT_CH_REQ", "BEACON_FREQ" };
            string[] v11_cmds = { "FORCE_REJOIN_REQ", "REJOIN_SETUP_REQ", "ADR_SETUP_REQ" };
            string[] tm_cmds = { "ACTIVATE_TM", "DEACTIVATE_TM", "CONFIRMED_TM", "UNCONFIRMED_TM", "ECHO_REQUEST_TM", "TRIGGER_JOIN_REQ_TM", "ENABLE_CW_MODE_TM" };
            string[] gwt_cmds = { "RESET_IND", "DEVICE_MODE" };
            List<string> cmds = new List<string>(edt_cmds);

            if (!CB_LORAWAN_VER.Text.Contains("1.0.2"))
            {
                cmds.AddRange(class_b_cmds);
            }
            if (CB_LORAWAN_VER.Text.Contains("1.1"))
            {
                cmds.AddRange(v11_cmds);
            }
            if (RB_CMD_FIEDL_PL.Checked)
            {
                cmds.AddRange(tm_cmds);
            }
            // Each combo gets its own ToArray copy, and the gateway combos always get just the two
            // gateway commands.
            fill_mac_cmd_combo(CB_UTIL_EDT_MAC_CMD_1, cmds.ToArray());
            fill_mac_cmd_combo(CB_UTIL_EDT_MAC_CMD_2, cmds.ToArray());
            fill_mac_cmd_combo(CB_UTIL_EDT_MAC_CMD_3, cmds.ToArray());
            fill_mac_cmd_combo(CB_UTIL_GWT_MAC_CMD_1, gwt_cmds);
            fill_mac_cmd_combo(CB_UTIL_GWT_MAC_CMD_2, gwt_cmds);
            fill_mac_cmd_combo(CB_UTIL_GWT_MAC_CMD_3, gwt_cmds);
        }

        // refill a combo, keeping its command when it is still in the list
        private void fill_mac_cmd_combo(ComboBox CB, string[] cmds)
        {
            // The current text is read before Items.Clear would lose it; a command no longer
            // listed falls back to the first entry, e.g. REJOIN_SETUP_REQ after switching to 1.0.2
            // becomes DEVICE_STATUS.
            string cur_cmd = CB.Text;
            int idx;

            CB.Items.Clear();
            CB.Items.AddRange(cmds);
            idx = CB.Items.IndexOf(cur_cmd);
            CB.SelectedIndex = (idx < 0) ? 0 : idx;
        }

        /*******************************************************************************************************
         *      CW interference frequency / spec table (DGRID_CW_FREQ), kept per DUT
         *******************************************************************************************************/
        private string get_cw_freq_spec_fname()
        {
            // There is one file per DUT, named after the DUT and kept in its folder.
            return PrjData.DutPath + "\\" + PrjData.DutName + "_CW_FREQ_SPEC.ini";
        }

        // gNum_cw_inf_fofs offsets around the carrier, 1 MHz apart, spec 0 dB
        private void init_cw_inf_freq_spec()
        {
            // Offsets run symmetrically from -half to half, e.g. a count of 5 gives half 2 and
            // rows -2.0, -1.0, 0.0, 1.0, 2.0.
            int half = (Module1.gNum_cw_inf_fofs - 1) / 2;

            DGRID_CW_FREQ.Rows.Clear();
            for (int i = -half; i <= half; i++)
            {
                DGRID_CW_FREQ.Rows.Add(i.ToString("F1"), "0.0");
            }
            // The code treats the grid's last row as the new-row placeholder, hence RowCount - 1
            // data rows; the count control is capped at its Maximum.
            NUM_CW_INF_FREQ_NUMBER.Value = Math.Min((decimal)(DGRID_CW_FREQ.RowCount - 1), NUM_CW_INF_FREQ_NUMBER.Maximum);
        }

        // the DUT's table when it has one; the grid keeps NUM_CW_INF_FREQ_NUMBER rows
        private void open_cw_freq_spec()
        {
            myini.INI ini = null;
            string fname = get_cw_freq_spec_fname();
            // Without a file, or with DutName NONE, the grid is fitted to the count already in
            // NUM_CW_INF_FREQ_NUMBER.
            int num = (int)NUM_CW_INF_FREQ_NUMBER.Value;

            if (!PrjData.DutName.Equals("NONE") && File.Exists(fname))
            {
                ini = new myini.INI(fname);
                // The stored NUM is capped at the control's Maximum before it is used.
                num = (int)Math.Min((decimal)ini.readINI("CW_FREQ_SPEC", "NUM", (double)num), NUM_CW_INF_FREQ_NUMBER.Maximum);
            }
            // Data rows are removed from the end (RowCount - 2 is the last data row) or padded
            // with 0.0 rows until they match num, e.g. 5 rows and NUM 3 removes two, while NUM 7
            // adds two.
            while (DGRID_CW_FREQ.RowCount - 1 > num)
            {
                DGRID_CW_FREQ.Rows.RemoveAt(DGRID_CW_FREQ.RowCount - 2);
            }
            while (DGRID_CW_FREQ.RowCount - 1 < num)
            {
                DGRID_CW_FREQ.Rows.Add("0.0", "0.0");
            }
            if (ini != null)
            {
                for (int i = 0; i < num; i++)
                {
                    // Each cell's current value is the default, so keys missing from the file
                    // leave that row unchanged.
                    DGRID_CW_FREQ.Rows[i].Cells[0].Value = ini.readINI("CW_FREQ_SPEC", "FREQ_" + i, Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[0].Value));
                    DGRID_CW_FREQ.Rows[i].Cells[1].Value = ini.readINI("CW_FREQ_SPEC", "SPEC_" + i, Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[1].Value));
                }
                ini.Dispose();
            }
            // The count control is set last, to the number of rows actually kept.
            NUM_CW_INF_FREQ_NUMBER.Value = num;
        }

        private void save_cw_freq_spec()
        {
            myini.INI ini = null;

            // With no DUT (NONE) nothing is written.
            if (PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            ini = new myini.INI(get_cw_freq_spec_fname());
            // NUM is written from the control, then FREQ_i and SPEC_i for each data row, the same
            // keys open_cw_freq_spec reads back.
            ini.writeINI("CW_FREQ_SPEC", "NUM", (int)NUM_CW_INF_FREQ_NUMBER.Value);
            for (int i = 0; i < DGRID_CW_FREQ.RowCount - 1; i++)
            {
                ini.writeINI("CW_FREQ_SPEC", "FREQ_" + i, Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[0].Value));
                ini.writeINI("CW_FREQ_SPEC", "SPEC_" + i, Convert.ToString(DGRID_CW_FREQ.Rows[i].Cells[1].Value));
            }
            // saveINI writes the file before the object is disposed.
            ini.saveINI();
            ini.Dispose();
        }
    }
}
