/*
 * Handles window resizing and the main form's small UI toggles. It marks a pending resize in
 * Module1 flags, enlarges or restores gateway test graph panels, and switches between performance
 * sub-tabs with highlighted buttons. It also manages the CW frequency table, user payload hex
 * entry, and opening the demo project. Other handlers bulk-check or bulk-clear checkbox groups and
 * show the frequency of a picked uplink channel. Most handlers change a control or a Module1 flag
 * and then call a shared renew, setup or save method on Form1 that redraws or persists the result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;
using OpenTK.Graphics.OpenGL;
using System.Linq;

using Newtonsoft.Json;



// 230822 Ver 0.0   SolreFen : before modify  ------------------------------------------------------------------
namespace LoRa
{
    public partial class Form1 : Form
    {
        private void let_resize_do()
        {
            // Nothing is recorded while gSizeChanging is non-zero, so a resize that is already
            // being handled is not queued a second time.
            if (Module1.gSizeChanging == 0)
            {
                // gWaitingResize becomes 1 when no command is being transmitted, or when one is
                // being transmitted but gBusyLBT is 0; it becomes 2 only when both
                // gTrasmitting_cmd and gBusyLBT are non-zero. Example: gTrasmitting_cmd=1,
                // gBusyLBT=0 gives 1; gTrasmitting_cmd=1, gBusyLBT=1 gives 2.
                Module1.gWaitingResize = (Module1.gTrasmitting_cmd == 0) ? 1 : ((Module1.gBusyLBT == 0) ? 1 : 2);
            }
        }

        // 230918 -----------------------------------------
        private void BT_RESET_FORM_SIZE_Click(object sender, EventArgs e) // 201210 add
        {
            // Fixed reset size of 1366 by 768 pixels for the main window.
            Size original_size = new Size(1366, 768);
            this.Size = original_size;
            // SizeChanged only fires when the size actually differs, so this explicit call still
            // queues a resize when the window was already 1366x768.
            let_resize_do();
        }

        /// <summary>
        /// Each size change, including drags and maximize/restore, goes through the same
        /// resize-request logic as the reset button.
        /// </summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            let_resize_do();
        }

        private void Form1_Move(object sender, EventArgs e)
        {
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
        }
        // ---------------------------------------------------


        /*******************************************************************************************************
         *      gw test result enlarge
         *******************************************************************************************************/
        // 240902 -----------------------------------------------
        private void set_gw_test_pn_enlarge(Panel PN, Button BT)
        {
            // The caller has already flipped the button text, so "-" here means the panel has just
            // been switched to enlarged.
            if (BT.Text.Equals("-"))
            {
                // Shared flag read elsewhere in the layout code; it is set for any enlarge request
                // and cleared for any restore, whichever panel is involved.
                Module1.gPnLarge_isRequested = 1;
                if (PN == PN_RSSI_CH_MEAN_VS_POW)
                {
                    // The enlarged panel is raised above its siblings and given the bounds of
                    // PN_CW_INF_RESULT, so it covers that area entirely.
                    PN_RSSI_CH_MEAN_VS_POW.BringToFront();
                    PN_RSSI_CH_MEAN_VS_POW.Location = PN_CW_INF_RESULT.Location;
                    PN_RSSI_CH_MEAN_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (PN == PN_RSSI_CH_ERR_VS_POW)
                {
                    PN_RSSI_CH_ERR_VS_POW.BringToFront();
                    PN_RSSI_CH_ERR_VS_POW.Location = PN_CW_INF_RESULT.Location;
                    PN_RSSI_CH_ERR_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (PN == PN_SNR_VS_POW)
                {
                    PN_SNR_VS_POW.BringToFront();
                    PN_SNR_VS_POW.Location = PN_CW_INF_RESULT.Location;
                    PN_SNR_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (PN == PN_PER_VS_POW)
                {
                    PN_PER_VS_POW.BringToFront();
                    PN_PER_VS_POW.Location = PN_CW_INF_RESULT.Location;
                    PN_PER_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
            }
            else
            {
                // On restore no panel is moved here; only the flag is cleared, and the two calls
                // below run for both enlarge and restore.
                Module1.gPnLarge_isRequested = 0;
            }
            // Layout is recomputed before the invalidate, so the repaint draws at the new sizes.
            set_gw_test_result_graph_size();
            invalidate_gw_auto_graph();
        }


        private void change_bt_text_p_m(Button myBT)
        {
            // Flips "-" to "+" and any other text, including "+", to "-".
            myBT.Text = (myBT.Text.Equals("-")) ? "+" : "-";
        }

        /// <summary>
        /// Same toggle-then-apply sequence as the RSSI mean button click handler, callable without
        /// an event.
        /// </summary>
        private void do_gw_rssich_mean_pn_enalarge()
        {
            // The text must be flipped before set_gw_test_pn_enlarge, which reads it to decide
            // between enlarge and restore.
            change_bt_text_p_m(BT_GW_RSSICH_MEAN_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_MEAN_VS_POW, BT_GW_RSSICH_MEAN_PN_ENLARGE);
        }

        private void do_gw_rssich_err_pn_enalarge()
        {
            change_bt_text_p_m(BT_GW_RSSICH_ERR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_ERR_VS_POW, BT_GW_RSSICH_ERR_PN_ENLARGE);
        }

        private void BT_GW_SNR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            // Toggle first, then apply, because the enlarge method decides its action from the new
            // button text.
            change_bt_text_p_m(BT_GW_SNR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_SNR_VS_POW, BT_GW_SNR_PN_ENLARGE);
        }

        private void BT_GW_RSSICH_MEAN_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_RSSICH_MEAN_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_MEAN_VS_POW, BT_GW_RSSICH_MEAN_PN_ENLARGE);
        }

        private void BT_GW_RSSICH_ERR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_RSSICH_ERR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_ERR_VS_POW, BT_GW_RSSICH_ERR_PN_ENLARGE);
        }

        private void BT_GW_PER_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_PER_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_PER_VS_POW, BT_GW_PER_PN_ENLARGE);
        }

        private void CK_GW_AUTO_SHOW_RESULT_F1_CheckedChanged(object sender, EventArgs e)
        {
            // gResizeGwPN asks the renew routine to redo panel sizing, not just redraw, since the
            // set of visible result curves has changed.
            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
        }

        private void CK_GW_AUTO_SHOW_RESULT_SF7_CheckedChanged(object sender, EventArgs e)
        {
            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
        }

        private void CK_SHOW_GW_LEGEND_CheckedChanged(object sender, EventArgs e)
        {
            // Showing or hiding the legend changes graph layout, so the same resize-and-renew path
            // as the filter checkboxes is used.
            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
        }

        private void label532_Click(object sender, EventArgs e)
        {
            // Checks every frequency filter box; setting Checked raises CheckedChanged only for
            // boxes whose value actually changes.
            CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
        }

        private void label243_Click(object sender, EventArgs e)
        {
            // Checks all SF7 to SF12 filters but leaves SF8_500 as it is; button2_Click below also
            // checks SF8_500.
            CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Same as label243_Click plus SF8_500, so every spreading-factor filter ends up
            // checked.
            CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Same effect as label532_Click: all three frequency filters checked.
            CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
        }







        private void configPositionerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The panel is brought to the front before being shown so it appears above other
            // overlapping panels.
            PN_CHAMBER_PORT_CFG.BringToFront();
            PN_CHAMBER_PORT_CFG.Visible = true;
        }

        private void configCommandsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void configOriginToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void configRemotePortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brought to the front and then shown, the same way as the positioner config panel.
            PN_REMOTE_PORT_CFG.BringToFront();
            PN_REMOTE_PORT_CFG.Visible = true;
        }

        private void showCmdListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The top-left corner is placed 225 px left of and 300 px above the window centre. For
            // a 1366x768 window this gives (458, 84). The offsets do not follow the panel's own
            // size.
            PN_PC_REMOTE_CMD_LIST.Location = new System.Drawing.Point(this.Size.Width / 2 - 225, this.Size.Height / 2 - 300);
            PN_PC_REMOTE_CMD_LIST.BringToFront();
            PN_PC_REMOTE_CMD_LIST.Visible = true;
        }

        private void PN_CLOSE_RMT_CMD_LIST_MouseClick(object sender, MouseEventArgs e)
        {
            // Closing only hides the panel, so its contents stay as they were for the next time it
            // is shown.
            PN_PC_REMOTE_CMD_LIST.Visible = false;
        }



        // 240626 add ---------------------------------
        private void BT_PERF_PER_Click(object sender, EventArgs e)
        {
            // The sub-tab changes and the menu refresh runs only when a different tab is picked,
            // so clicking the current one does nothing.
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_PER)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                set_perf_menu_ato_sub();
            }
        }

        private void BT_PERF_LBT_TEST_Click(object sender, EventArgs e)
        {
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                set_perf_menu_ato_sub();
            }
        }

        private void BT_PERF_GW_AUTO_TEST_Click(object sender, EventArgs e)
        {
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_GW_AUTO_TEST)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_GW_AUTO_TEST;
                set_perf_menu_ato_sub();
            }
        }

        /*******************************
         * sub perf은 DUT TYPE에 따라 구별해서 사용
         * GW는 auto sub menu로 사용. 그 외는 작동 안함
         *******************************/
        private void set_perf_sel_sub_color()
        {
            // Any DUT type text containing "GATE", such as "GATEWAY", counts as a gateway; every
            // other DUT type disables the gateway auto test button.
            bool is_gw = (LB_CFG_DUT_TYPE.Text.Contains("GATE")) ?  true : false;

            BT_PERF_GW_AUTO_TEST.Enabled = is_gw;

            // 1. init all sub buttons
            BT_PERF_PER.BackColor = Color.White;
            // Every sub button is first reset to the unselected white/cornflower style, so only
            // one ends up highlighted below.
            BT_PERF_PER.ForeColor = Color.CornflowerBlue;

            BT_PERF_LBT_TEST.BackColor = Color.White;
            BT_PERF_LBT_TEST.ForeColor = Color.CornflowerBlue;

            BT_PERF_GW_AUTO_TEST.BackColor = Color.White;
            BT_PERF_GW_AUTO_TEST.ForeColor = Color.CornflowerBlue;


            // 2. set color of selected sub button
            Color PERF_SEL_SUB_BG_COLOR = default(Color);
            Color SEL_COLOR = Color.White;      // text

            // The selected button's background follows the checked theme radio button: blue, dim
            // gray or dark green.
            if (RB_BLUE.Checked)
            {
                PERF_SEL_SUB_BG_COLOR = Color.Blue;
            }
            else if (RB_GRAY.Checked)
            {
                PERF_SEL_SUB_BG_COLOR = Color.DimGray;
            }
            else if (RB_GREEN.Checked)
            {
                PERF_SEL_SUB_BG_COLOR = Color.DarkGreen;
            }

            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
            {
                BT_PERF_PER.BackColor = PERF_SEL_SUB_BG_COLOR;
                BT_PERF_PER.ForeColor = SEL_COLOR;
            }
            else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
            {
                BT_PERF_LBT_TEST.BackColor = PERF_SEL_SUB_BG_COLOR;
                BT_PERF_LBT_TEST.ForeColor = SEL_COLOR;
            }
            else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST && LB_CFG_DUT_TYPE.Text.Contains("GATE")) 
            {
                BT_PERF_GW_AUTO_TEST.BackColor = PERF_SEL_SUB_BG_COLOR;
                BT_PERF_GW_AUTO_TEST.ForeColor = SEL_COLOR;
            }
        }


        // 240926 add -----------------------------------
        private void sort_dgrid_cw_freq()
        {
            // After sorting, the count spinner is set to the number of grid rows minus one, capped
            // at the spinner's Maximum.
            Module1.sort_dgrid(DGRID_CW_FREQ);
            // Example: 13 rows with Maximum 10 gives min(12, 10) = 10; 6 rows gives 5. Changing
            // Value raises ValueChanged, which saves and reloads the spec.
            NUM_CW_INF_FREQ_NUMBER.Value = ((DGRID_CW_FREQ.RowCount - 1) <= NUM_CW_INF_FREQ_NUMBER.Maximum) ? (decimal)(DGRID_CW_FREQ.RowCount - 1) : NUM_CW_INF_FREQ_NUMBER.Maximum;
        }

        private void BT_SORT_CW_FREQ_Click(object sender, EventArgs e)
        {
            sort_dgrid_cw_freq();
        }

        private void BT_SET_FRERQ_CW_INF_Click(object sender, EventArgs e)
        {
            // The stored spec is loaded into the grid before the editing panel becomes visible.
            open_cw_freq_spec();

            PN_PERF_CW_INF_FREQ_SET.Visible = true;
        }

        private void PN_CLOSE_INF_FRQ_SET_Click(object sender, EventArgs e)
        {
            // The grid is sorted before saving, so the spec is stored in sorted order; then the
            // panel is hidden.
            sort_dgrid_cw_freq();
            save_cw_freq_spec();

            PN_PERF_CW_INF_FREQ_SET.Visible = false;
        }

        private void NUM_CW_INF_FREQ_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            // The current grid is saved first and then reloaded, so edits are kept while the grid
            // is rebuilt for the new count.
            save_cw_freq_spec();
            open_cw_freq_spec();
        }

        private void BT_RESET_CW_FREQ_SPEC_Click(object sender, EventArgs e)
        {
            // The table is reset to its initial values and saved at once, so the reset persists
            // without closing the panel.
            init_cw_inf_freq_spec();
            save_cw_freq_spec();
        }
        // --------------------------------------------------------------



        // 241005 ------------------------------------------------------
        private void BT_SHOW_DORRIBEX_RMT_TEMPLATE_Click(object sender, EventArgs e)
        {
            // Visibility is decided from the button text before it is flipped: "+" shows the
            // template list and then becomes "-"; "-" hides it and becomes "+".
            CB_RWC5020A_USAGE_TEMPLATE.Visible = (BT_SHOW_RWC_RMT_TEMPLATE.Text.Equals("+")) ? true : false;

            BT_SHOW_RWC_RMT_TEMPLATE.Text = (BT_SHOW_RWC_RMT_TEMPLATE.Text.Equals("+")) ? "-" : "+";
        }

        private void sel_num_all_text(NumericUpDown myNum)
        {
            // Selecting the whole text on entry lets a typed number replace the old octet instead
            // of being appended to it.
            myNum.Select(0, myNum.Text.Length);
        }

        private void NUM_IPA_1_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_1);
        }

        private void NUM_IPA_2_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_2);
        }

        private void NUM_IPA_3_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_3);
        }

        private void NUM_IPA_4_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_4);
        }
        // -----------------------------------------------------------

        // 250213 -----------------------------------------
        private void BT_FOPT_PAYLOAD_EDIT_Click(object sender, EventArgs e)
        {
            // Opening the payload editor first closes other popups; it is skipped when the editor
            // is already visible.
            if (!GR_USER_PAYLOAD.Visible)
            {
                close_my_popup();

                GR_USER_PAYLOAD.Visible = true;
            }
        }

        private void CB_USER_PAYLOAD_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The payload entry panel is shown only when the payload type text is exactly "USER".
            PN_USER_PAYLOAD.Visible = (CB_USER_PAYLOAD_TYPE.Text.Equals("USER")) ? true : false;
        }

        private void TB_USER_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each keypress is passed through Module1.check_only_hex, which filters input before
            // it reaches the text box.
            Module1.check_only_hex(e);
        }

        private void TB_USER_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            // After each key release, the cursor position label is refreshed from the text box.
            Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }

        private void TB_USER_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            // A mouse click can move the caret, so the position label is updated here as well.
            Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }

        private void TB_USER_PAYLOAD_KeyDown(object sender, KeyEventArgs e) // 240731 add 개행시 때만 작동
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Only the Enter key passes the text to Module1.add_zero_in_TB; other keys leave
                // it unchanged.
                Module1.add_zero_in_TB(TB_USER_PAYLOAD);
            }
        }

        private void NUM_USER_PAYLOAD_SIZE_ValueChanged(object sender, EventArgs e)
        {
            // Factor of two characters per unit of the size spinner, matching two hex digits per
            // unit.
            int size_arr_1 = 2;
            decimal m = (decimal)size_arr_1;
            // Example: a size of 16 allows 32 characters. The decimal product is cast to int after
            // multiplying.
            TB_USER_PAYLOAD.MaxLength = (int)(NUM_USER_PAYLOAD_SIZE.Value * m);
            // After the limit changes, the text is passed to add_zero_in_TB and the position label
            // is refreshed, in that order.
            Module1.add_zero_in_TB(TB_USER_PAYLOAD);
            Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }



        // 250509 -----------------------------------------------
        private void BT_SAVE_SCR_IN_LINK_Click(object sender, EventArgs e)
        {
            // The checkbox state is saved because the screen capture handler may change it; it is
            // restored right after the capture.
            bool is_checked = CB_WITHOUT_NAME.Checked;

            BT_SCR_CAPT_Click(sender, e);

            CB_WITHOUT_NAME.Checked = is_checked;
        }

        private void openDemoProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i, is_found, ver_num = 0;
            String current_prj_file_name = null;
            String[] total_files = null;
            is_found = 0;
            total_files = null;
            // The demo file name comes from the application version times 1000, truncated to an
            // int. Example: AppVer 1.5 gives 150, then 1500, so the name is "DEMO_V1500.prj".
            ver_num = (int)(Module1.AppVer * 100);
            ver_num = ver_num * 10;

            is_found = 0;
            current_prj_file_name = "DEMO_V" + ver_num + ".prj";
            // The file dialog's FileName is set to the expected demo path whether or not the file
            // exists.
            openPrj.FileName = @".\DEMO\" + current_prj_file_name;

            // A missing DEMO directory gives an empty list, so the search below finds nothing
            // instead of throwing.
            total_files = Directory.Exists(@".\DEMO") ? Directory.GetFiles(@".\DEMO") : new String[0];

            i = 0;
            while (i < total_files.Length)
            {
                // Directory.GetFiles returns paths that start with the searched directory, so the
                // exact ordinal string match uses the same ".\DEMO" prefix built by Path.Combine.
                if (total_files[i].ToString().Equals(Path.Combine(@".\DEMO", current_prj_file_name)))
                {
                    is_found = 1;
                    break;
                }
                i = i + 1;
            }
            if (is_found != 0)
            {
                // Only when the exact versioned demo file exists does the previous project get
                // saved and the demo opened through openPrj.
                save_prvprj_open_newprj(openPrj);
            }
            else
            {
                MessageBox.Show("There is no demo project in your disk" + '\n' +
                                "Download demo project and copy project files " + '\n' +
                                 "into the DEMO directory sub of application installed dirctory");

                // Starting the browser is best effort: any exception, such as a missing
                // executable, is swallowed after the message box has been shown.
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Internet Explorer\iexplore.exe",
                                                              "http://www.vendor.example/");
                }
                catch (Exception)
                {
                    ;
                }
            }
            // The form is re-enabled on both paths, found or not found.
            this.Enabled = true;
        }

        // 250617 -----------------------------------------------
        private void CK_USER_DEFINED_MAC_CheckedChanged(object sender, EventArgs e)
        {
            // DUT type text containing "END" is tested before "GATEWAY"; a text that contains
            // "GATE" but not "GATEWAY" matches neither branch.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                set_edt_mac_cmd_1_params();

                // The three preset MAC command boxes are hidden whenever user-defined MAC is
                // checked and shown again when it is cleared; the gateway branch does the same for
                // its own boxes.
                CB_UTIL_EDT_MAC_CMD_1.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
                CB_UTIL_EDT_MAC_CMD_2.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
                CB_UTIL_EDT_MAC_CMD_3.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                set_gwt_mac_cmd_1_params();

                CB_UTIL_GWT_MAC_CMD_1.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
                CB_UTIL_GWT_MAC_CMD_2.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
                CB_UTIL_GWT_MAC_CMD_3.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;
            }
            // The link tab's send options are rebuilt for every DUT type, including types that
            // match neither branch.
            setup_mac_cmd_send_opt_in_linktab();
        }
        // -------------------------------------------------------

        // 250717 -----------------------------------------------
        private void BT_SCRIPT_EDIT_ENLARGE_Click(object sender, EventArgs e)
        {
            // Toggles the enlarge state of the script editor; setup_link_ana_display then re-lays
            // out the display for the new state.
            BT_SCRIPT_EDIT_ENLARGE.Text = (BT_SCRIPT_EDIT_ENLARGE.Text.Equals("-")) ? "+" : "-";
            setup_link_ana_display();
        }
        // -------------------------------------------------------




        // 250814 -----------------------------------------------
        private void NUM_LBT_NORMAL_POW_ValueChanged(object sender, EventArgs e)
        {
            decimal burst_p = NUM_LBT_BURST_POW.Value;
            // Only normal power strictly above burst power picks image index 152; equal or lower
            // power picks 151.
            if (NUM_LBT_NORMAL_POW.Value > burst_p)
            {
                change_pn_img_to(PN_LBT_BURST_PIC, 152);
            }
            else
            {
                change_pn_img_to(PN_LBT_BURST_PIC, 151);
            }
        }

        private void LB_LBT_CH_MODE_TITLE_Click(object sender, EventArgs e)
        {
            // Switching to channel mode is allowed only when gAtest_flag is 0 and channel mode is
            // not already the current selection.
            if (Module1.gAtest_flag == 0 && Module1.gCurLbtTestSel != 0)
            {
                set_perf_lbt_auto_params(0);    // gCurLbtTestSel is changed in it
            }
        }

        private void LB_LBT_BURST_MODE_TITLE_Click(object sender, EventArgs e)
        {
            // Same guard as the channel-mode title, for selection 1.
            if (Module1.gAtest_flag == 0 && Module1.gCurLbtTestSel != 1)
            {
                set_perf_lbt_auto_params(1);    // gCurLbtTestSel is changed in it
            }
        }
        // ------------------------------------------------------



        private void BT_SKIP_SCRIPT_RUN_Click(object sender, EventArgs e)
        {
            // The skip flag is raised only while the run button shows STOP; at any other time the
            // click does nothing.
            if(BT_RUN_MAC_SCRIPT.Text.Contains("STOP"))
            {
                Module1.gSkipScripRunFlag = 1;
            }
        }

        private void MAC_1_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            decimal new_ch = MAC_1_NEWCH_NUM_INDEX.Value;
            // The spinner's decimal value is truncated to an int and used as a line index into the
            // uplink channel list text.
            set_newch_freq_value_text((int)(new_ch), LB_MAC_1_NEW_CH_FREQ);
        }

        private void MAC_2_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            decimal new_ch = MAC_2_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)(new_ch), LB_MAC_2_NEW_CH_FREQ);
        }

        private void MAC_3_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            decimal new_ch = MAC_3_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)(new_ch), LB_MAC_3_NEW_CH_FREQ);
        }

        private void set_newch_freq_value_text(int index, Label LB)
        {
            String[] lines = null;
            String[] one_line = null;
            String arr = null;

            lines = null;
            one_line = null;
            arr = RTB_UL_CH_LISTUP.Text;

            // Lines are split on "\n" only, so with CRLF text each line keeps a trailing "\r",
            // which ends up at the end of its last token.
            lines = arr.Split(Module1.myStr2CharArr("\n"));
            // An index past the last line just shows the label prefix with no frequency.
            if (index < lines.Length)
            {
                // The line is split on single spaces and empty entries are kept, so doubled spaces
                // shift which token lands at position 2.
                one_line = lines[index].Split(Module1.myStr2CharArr(" "));
                if (one_line.Length > 2)
                {
                    // The third space-separated token is shown as the frequency. Example: line "5
                    // CH 923.2" gives "FREQUENCY : 923.2".
                    LB.Text = "FREQUENCY : " + one_line[2];
                }
                else LB.Text = "FREQUENCY : ";
            }
            else LB.Text = "FREQUENCY : ";
        }

        private void CB_GWT_UL_PERIODIC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Order matters: window parameters are set first, then the channel list is rebuilt for
            // the region, then tx power and channel mask are saved from that list.
            setup_cfg_win_params_and_pos();
            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();    // txpow related setting is changed ato ch list change always
        }

        private void CB_CLB_PERIOD_DOWN_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same three-step refresh as the periodic uplink combo box, in the same order.
            setup_cfg_win_params_and_pos();
            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();    // txpow related setting is changed ato ch list change always
        }

        private void set_perf_per_rx1_all_unck_in_perftab()
        {
            // All eight RX1 data rate boxes are cleared, including any that are hidden.
            CK_PERF_RX1_DR0.Checked = false;
            CK_PERF_RX1_DR1.Checked = false;
            CK_PERF_RX1_DR2.Checked = false;
            CK_PERF_RX1_DR3.Checked = false;
            CK_PERF_RX1_DR4.Checked = false;
            CK_PERF_RX1_DR5.Checked = false;
            CK_PERF_RX1_DR6.Checked = false;
            CK_PERF_RX1_DR7.Checked = false;

            // A white top panel marks the group as not all-checked;
            // set_rx1_checkbox_top_in_perftab tests for Black to decide between check-all and
            // clear-all.
            PN_PERF_PER_RX1_CK_TOP.BackColor = Color.White;

        }

        private void set_perf_per_rx2_all_unck_in_perftab()
        {
            // Same clear-all as RX1, for the RX2 data rate boxes.
            CK_PERF_RX2_DR0.Checked = false;
            CK_PERF_RX2_DR1.Checked = false;
            CK_PERF_RX2_DR2.Checked = false;
            CK_PERF_RX2_DR3.Checked = false;
            CK_PERF_RX2_DR4.Checked = false;
            CK_PERF_RX2_DR5.Checked = false;
            CK_PERF_RX2_DR6.Checked = false;
            CK_PERF_RX2_DR7.Checked = false;

            // Resets the RX2 all-checked marker to white so the next top click checks all.
            PN_PERF_PER_RX2_CK_TOP.BackColor = Color.White;
        }

        private void set_perf_pow_all_unck_in_perftab()
        {
            // All sixteen tx power index boxes are cleared, listed in pairs i and i+8.
            CK_PERF_TXP_IDX_0.Checked = false;
            CK_PERF_TXP_IDX_8.Checked = false;

            CK_PERF_TXP_IDX_1.Checked = false;
            CK_PERF_TXP_IDX_9.Checked = false;

            CK_PERF_TXP_IDX_2.Checked = false;
            CK_PERF_TXP_IDX_10.Checked = false;

            CK_PERF_TXP_IDX_3.Checked = false;
            CK_PERF_TXP_IDX_11.Checked = false;

            CK_PERF_TXP_IDX_4.Checked = false;
            CK_PERF_TXP_IDX_12.Checked = false;

            CK_PERF_TXP_IDX_5.Checked = false;
            CK_PERF_TXP_IDX_13.Checked = false;

            CK_PERF_TXP_IDX_6.Checked = false;
            CK_PERF_TXP_IDX_14.Checked = false;

            CK_PERF_TXP_IDX_7.Checked = false;
            CK_PERF_TXP_IDX_15.Checked = false;

            PN_PERF_TX_POW_CK_TOP.BackColor = Color.White;
            // The master tx power checkbox is cleared too, along with its top panel colour.
            CK_PERF_TX_POW.Checked = false;
        }

        private void set_rx1_checkbox_top_in_perftab()
        {
            // The flag stays 1 while the boxes change in bulk and goes back to 0 at the end;
            // CheckedChanged handlers can read it to tell a bulk change from a single click.
            Module1.gPerfRx1CheckChanging = 1;
            // The top panel colour holds the toggle state: a non-black panel means check all and
            // turn it Black; a Black panel means clear all.
            if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.Black)
            {
                CK_PERF_RX1_DR0.Checked = true;
                CK_PERF_RX1_DR1.Checked = true;
                CK_PERF_RX1_DR2.Checked = true;
                CK_PERF_RX1_DR3.Checked = true;
                CK_PERF_RX1_DR4.Checked = true;
                // DR5 to DR7 are checked only when visible, so hidden data rates end up unchecked
                // after a check-all.
                CK_PERF_RX1_DR5.Checked = (CK_PERF_RX1_DR5.Visible) ? true : false;
                CK_PERF_RX1_DR6.Checked = (CK_PERF_RX1_DR6.Visible) ? true : false;
                CK_PERF_RX1_DR7.Checked = (CK_PERF_RX1_DR7.Visible) ? true : false;
                PN_PERF_PER_RX1_CK_TOP.BackColor = Color.Black;
            }
            else
            {
                // The clear path also resets the panel to white through the helper.
                set_perf_per_rx1_all_unck_in_perftab();
            }
            Module1.gPerfRx1CheckChanging = 0;
        }

        private void set_rx2_checkbox_top_in_perftab()
        {
            // Same bulk-change guard and colour toggle as RX1, using gPerfRx2CheckChanging.
            Module1.gPerfRx2CheckChanging = 1;
            if (PN_PERF_PER_RX2_CK_TOP.BackColor != Color.Black)
            {
                CK_PERF_RX2_DR0.Checked = true;
                CK_PERF_RX2_DR1.Checked = true;
                CK_PERF_RX2_DR2.Checked = true;
                CK_PERF_RX2_DR3.Checked = true;
                CK_PERF_RX2_DR4.Checked = true;
                // As for RX1, hidden DR5 to DR7 boxes stay unchecked after a check-all.
                CK_PERF_RX2_DR5.Checked = (CK_PERF_RX2_DR5.Visible) ? true : false;
                CK_PERF_RX2_DR6.Checked = (CK_PERF_RX2_DR6.Visible) ? true : false;
                CK_PERF_RX2_DR7.Checked = (CK_PERF_RX2_DR7.Visible) ? true : false;
                PN_PERF_PER_RX2_CK_TOP.BackColor = Color.Black;
            }
            else
            {
                set_perf_per_rx2_all_unck_in_perftab();
            }
            Module1.gPerfRx2CheckChanging = 0;
        }

    }
}
