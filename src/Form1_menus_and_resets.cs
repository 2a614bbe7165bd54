/*
 * Menu, button and checkbox handlers of the main form. They delete the open project or DUT from
 * disk and reset the UI afterwards. They also open the DUT creation and DUT command panels, and
 * restore region certification test parameters from their _BACKUP copies. On the performance tab
 * they select tx power test items and decide when the PER and tx power graph panels are repainted.
 * Shared state lives in PrjData (project and DUT names and paths) and in Module1 static flags such
 * as gDemoPrjFlag, gAtest_flag, gTrasmitting_cmd, gDisp_thread_flag and gOpeningDutDataflag, which
 * most handlers check first and then return or skip work while they are nonzero.
 */
namespace LoRa
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;
    using System.Runtime;
    using Microsoft.Win32;
    using System.Security.Principal;

    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Deletes the open project after a Yes/No confirmation. It passes PrjIniName to
        /// Module1.del_myfile_by_fname, recursively deletes PrjPath, then clears project name
        /// state, test result status, the delete menu item, the text box and the bitmap list, and
        /// sets PrjName to "NONE".
        /// </summary>
        private void delCurrentProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            bool result;

            DialogResult res;
            string delMyTestPath2 = null;
            string delMyTestIni2 = null;

            result = false;
            delMyTestIni2 = null;

            // A nonzero gDemoPrjFlag returns before anything else, so the closing lines that
            // re-enable the form and clear gAtest_flag do not run on this path.
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot delete demo project\n");
                return;
            }

            // "NONE" is the marker for no open project; this method writes it back into PrjName
            // after a delete, so a second click lands in the else branch.
            if (false == PrjData.PrjName.Equals("NONE"))
            {
                res = MessageBox.Show("Would you delete the RPOJECT file? " + PrjData.PrjName, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == res)
                {
                    
                    delMyTestPath2 = PrjData.PrjPath + "\\" + PrjData.PrjName;
                    delMyTestIni2 = PrjData.PrjIniName;
                    
                    // Every exception from the ini call or either directory delete is caught by
                    // the empty handler below and dropped, so the UI reset after the try block
                    // runs whether or not the files were removed.
                    try
                    {
                        result = false;
                        // The ini file call comes before the directory delete, so an exception
                        // thrown by Directory.Delete cannot stop it.
                        Module1.del_myfile_by_fname(PrjData.PrjIniName);
                        // Directory.Delete with recursive true removes the folder and everything
                        // in it; it throws if the path is missing or an entry cannot be removed.
                        Directory.Delete(PrjData.PrjPath, true);

                        // If the folder still exists after the first recursive delete, one more
                        // attempt is made; a failure there is swallowed like the first.
                        if (true == Directory.Exists(PrjData.PrjPath))
                        {
                            result = false;
                            Directory.Delete(PrjData.PrjPath, true);
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    catch (Exception)
                    {

                    }

                    //DUT 및 프로젝트가 모두 삭제됨.

                    init_prj_name_as_NONE();
                    // Test result status is reset right after the project name, so nothing from
                    // the deleted project is left marked in the DUT views.
                    init_duts_all_test_result_status();

                    // With no project left, the delete item is disabled; this method never turns
                    // it back on.
                    delCurrentProjectToolStripMenuItem1.Enabled = false;
                    if (richTextBox1.Text.Length > 0)
                    {
                        richTextBox1.Clear();
                    }

                    // update_bmp_list receives PrjData.DutPath as it is at this point, before
                    // PrjName is overwritten with "NONE" on the next line.
                    update_bmp_list(PrjData.DutPath);
                    PrjData.PrjName = "NONE";
                    LB_CONFIG_STAT_TEXT.Text = ".";
                }
            }
            else
            {
                MessageBox.Show("There is no valid project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Reached after a confirmed delete, a declined dialog and the no-project message
            // alike, so in each of those the form ends enabled and gAtest_flag is 0.
            this.Enabled = true;
            Module1.gAtest_flag = 0;
        }

        /// <summary>
        /// Shows the DUT creation panel only when a real project is open. A demo project or an
        /// empty or "NONE" PrjIniName each stop with a message. BringToFront comes before Visible
        /// so the panel appears above sibling panels.
        /// </summary>
        private void newDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }

            // An empty ini name and the "NONE" marker both count as no project open.
            if (PrjData.PrjIniName.Length == 0
                || PrjData.PrjIniName.Equals("NONE"))
            {
                MessageBox.Show("Make or open a project first!");
                return;
            }

            PN_CREATING_DUT.BringToFront();
            PN_CREATING_DUT.Visible = true;
        }

        /// <summary>
        /// Deletes the current DUT's ini file and folder after confirmation. It then clears the DUT
        /// path field and text box, resets result status and calls update_dut_list_n_open(0). Every
        /// path past the demo check ends by refreshing the certification buttons and status bar,
        /// repainting the PER panel when no command is transmitting, and re-enabling the form.
        /// </summary>
        private void delCurrentDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot delete the dut with demo project\n");
                return;
            }

            if (false == PrjData.DutName.Equals("NONE"))
            {
                DialogResult res;

                res = MessageBox.Show("Would you delete the DUT file? " + PrjData.DutName, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == res)
                {
                    // The form stays disabled through the delete and list update; the last line of
                    // the method re-enables it.
                    this.Enabled = false;

                    // Same pattern as the project delete: ini file first, then a recursive folder
                    // delete and a Module1.Sleep(100), then a second delete and sleep only if the
                    // folder still exists; all exceptions are caught and ignored.
                    try
                    {
                        Module1.del_myfile_by_fname(PrjData.DutIniName);
                        Directory.Delete(PrjData.DutPath, true);
                        Module1.Sleep(100);
                        if (true == Directory.Exists(PrjData.DutPath))
                        {
                            Directory.Delete(PrjData.DutPath, true);
                            Module1.Sleep(100);
                        }
                    }
                    catch (Exception)
                    {

                    }

                    // The path field and text box are cleared before the list is rebuilt, so no
                    // text from the deleted DUT remains if update_dut_list_n_open opens nothing.
                    TB_DUT_PATH.Text = "";
                    richTextBox1.Text = "";
                    init_duts_all_test_result_status();

                    update_dut_list_n_open(0);
                    

                }

            }
            else
            {
                MessageBox.Show("There is no valid project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // These refresh steps also run when the dialog was declined or DutName was "NONE", not
            // only after a delete.
            click_cert_buttons_act();
            set_config_display_status_bar();
            // PN_DRAW_PER is invalidated only when gTrasmitting_cmd is 0, the same transmit guard
            // the graph controls below use.
            if (Module1.gTrasmitting_cmd == 0) PN_DRAW_PER.Invalidate();
            this.Enabled = true;
        }



        /// <summary>
        /// Restores the three EU RX12 globals (TARGET_POW, TARGET_PER, PACKET_NUM) from their
        /// _BACKUP fields and then calls setup_eu_certi_test_params with the current title index.
        /// Only title indices 3 and 4 offer a reset; any other index returns without a dialog.
        /// </summary>
        private void BT_RESET_EU_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            string aMsg = null;

            if ( (3 == Module1.gEuCerti_Title_idx)
                || (4 == Module1.gEuCerti_Title_idx) )
            {
                aMsg = "";
                // The caption is the child at gEuCerti_Title_idx under the tree's first root node,
                // so that child must exist or the Nodes indexer throws.
                aMsg = TREE_CERTI_EU_TC.Nodes[0].Nodes[Module1.gEuCerti_Title_idx].Text;

                DialogResult Y = MessageBox.Show("Are you sure to reset all parameters of\n[" + aMsg +"]\nas a default?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == Y)
                {

                    Module1.EU_CERTI_RX12_TARGET_POW = Module1.EU_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.EU_CERTI_RX12_TARGET_PER = Module1.EU_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.EU_CERTI_RX12_PACKET_NUM = Module1.EU_CERTI_RX12_PACKET_NUM_BACKUP;

                    // The setup call comes after all three restores, so it sees the restored
                    // values rather than the edited ones.
                    setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                }
            }
        }

        /// <summary>
        /// AS counterpart of the EU reset: title indices 3, 15 and 16 qualify. On Yes the three AS
        /// RX12 globals are copied back from their _BACKUP fields before setup_as_certi_test_params
        /// runs; the caption comes from TREE_CERTI_AS_TC.
        /// </summary>
        private void BT_RESET_AS_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if ((3 == Module1.gAsCerti_Title_idx)
               || (15 == Module1.gAsCerti_Title_idx)
               || (16 == Module1.gAsCerti_Title_idx))
            {
                DialogResult Y = MessageBox.Show("Are you sure to reset all parameters of\n[" + TREE_CERTI_AS_TC.Nodes[0].Nodes[Module1.gAsCerti_Title_idx].Text + "]\nas a default?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == Y)
                {
                    Module1.AS_CERTI_RX12_TARGET_POW = Module1.AS_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.AS_CERTI_RX12_TARGET_PER = Module1.AS_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.AS_CERTI_RX12_PACKET_NUM = Module1.AS_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_as_certi_test_params(Module1.gAsCerti_Title_idx);
                }
            }

        }

        /// <summary>
        /// KR counterpart: title indices 4, 13 and 14 qualify. On Yes the three KR RX12 globals are
        /// restored from _BACKUP and setup_kr_certi_test_params is called with the same index.
        /// </summary>
        private void BT_RESET_KR_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if ((4 == Module1.gKrCerti_Title_idx)
               || (13 == Module1.gKrCerti_Title_idx)
               || (14 == Module1.gKrCerti_Title_idx))
            {
                DialogResult Y = MessageBox.Show("Are you sure to reset all parameters of\n[" + TREE_CERTI_KR_TC.Nodes[0].Nodes[Module1.gKrCerti_Title_idx].Text + "]\nas a default?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == Y)
                {
                    Module1.KR_CERTI_RX12_TARGET_POW = Module1.KR_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.KR_CERTI_RX12_TARGET_PER = Module1.KR_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.KR_CERTI_RX12_PACKET_NUM = Module1.KR_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_kr_certi_test_params(Module1.gKrCerti_Title_idx);
                }
            }
        }

        /// <summary>
        /// IN counterpart: title indices 2, 10 and 11 qualify. On Yes the three IN RX12 globals are
        /// restored from _BACKUP and setup_in_certi_test_params is called; other indices do
        /// nothing.
        /// </summary>
        private void BT_RESET_IN_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if ((2 == Module1.gInCerti_Title_idx)
               || (10 == Module1.gInCerti_Title_idx)
               || (11 == Module1.gInCerti_Title_idx))
            {
                DialogResult Y = MessageBox.Show("Are you sure to reset all parameters of\n[" + TREE_CERTI_IN_TC.Nodes[0].Nodes[Module1.gInCerti_Title_idx].Text + "]\nas a default?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == Y)
                {
                    Module1.IN_CERTI_RX12_TARGET_POW = Module1.IN_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.IN_CERTI_RX12_TARGET_PER = Module1.IN_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.IN_CERTI_RX12_PACKET_NUM = Module1.IN_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_in_certi_test_params(Module1.gInCerti_Title_idx);
                }
            }
        }

        /// <summary>
        /// Points the performance tab at a tx power test item. It closes the popup, sets
        /// gPerfTestReportSel to 2, chooses gPerfPerTestItemIdx from the DUT type label, and then
        /// runs the window, parameter, result-text and graph updates.
        /// </summary>
        private void perf_setup_txpow_params(int test_item)
        {
            close_my_popup();

            Module1.gPerfTestReportSel = 2;

            // "END DEVICE" is tested before "GATEWAY". For example, a call with 19 stores 19 for
            // an end device and 8 for a gateway. A label holding neither word leaves the previous
            // index in place, and the calls below use that older value.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                Module1.gPerfPerTestItemIdx = test_item;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                Module1.gPerfPerTestItemIdx = 8;
            }

            // Each call below reads the gPerfTestReportSel or gPerfPerTestItemIdx set above, so
            // those assignments have to come first.
            move_ch_mask_loc();
            perf_sel_perf_params_window(Module1.gPerfTestReportSel);
            perf_renew_test_params(Module1.gPerfPerTestItemIdx);
            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
        }

        /// <summary>
        /// Title label for tx power item 0, which maps to test item 16 (16 + label number). It does
        /// nothing when no project or DUT is open (PrjName ".\\" or "NONE", DutName "NONE", or
        /// empty CB_DUT_LIST text) or while gDisp_thread_flag is nonzero.
        /// </summary>
        private void LB_PER_TX_POW_IDX_0_TITLE_Click(object sender, EventArgs e)
        {

            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                // move_ch_mask_loc runs even when gAtest_flag is set; only the parameter switch
                // below is skipped in that case.
                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        // When gPerfTestReportSel is already 2, the save is skipped. Otherwise the
                        // previous parameters are saved before perf_setup_txpow_params changes the
                        // selection to 2.
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(16);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as the label 0 handler; label 1 maps to test item 17.
        /// </summary>
        private void LB_PER_TX_POW_IDX_1_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(17);
                    }
                }
            }

        }

        /// <summary>
        /// Same guards and sequence as label 0; label 2 maps to test item 18.
        /// </summary>
        private void LB_PER_TX_POW_IDX_2_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(18);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 3 maps to test item 19.
        /// </summary>
        private void LB_PER_TX_POW_IDX_3_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(19);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 4 maps to test item 20.
        /// </summary>
        private void LB_PER_TX_POW_IDX_4_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(20);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 5 maps to test item 21.
        /// </summary>
        private void LB_PER_TX_POW_IDX_5_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(21);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 6 maps to test item 22.
        /// </summary>
        private void LB_PER_TX_POW_IDX_6_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(22);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 7 maps to test item 23.
        /// </summary>
        private void LB_PER_TX_POW_IDX_7_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(23);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 8 maps to test item 24.
        /// </summary>
        private void LB_PER_TX_POW_IDX_8_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(24);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 9 maps to test item 25.
        /// </summary>
        private void LB_PER_TX_POW_IDX_9_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(25);
                    }
                }
            }
        }


        /// <summary>
        /// Same guards and sequence as label 0; label 10 maps to test item 26.
        /// </summary>
        private void LB_PER_TX_POW_IDX_10_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(26);
                    }
                }
            }
        }


        /// <summary>
        /// Same guards and sequence as label 0; label 11 maps to test item 27.
        /// </summary>
        private void LB_PER_TX_POW_IDX_11_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(27);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 12 maps to test item 28.
        /// </summary>
        private void LB_PER_TX_POW_IDX_12_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(28);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 13 maps to test item 29.
        /// </summary>
        private void LB_PER_TX_POW_IDX_13_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(29);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 14 maps to test item 30.
        /// </summary>
        private void LB_PER_TX_POW_IDX_14_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(30);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and sequence as label 0; label 15 maps to test item 31, the last of the
        /// sixteen items 16 to 31.
        /// </summary>
        private void LB_PER_TX_POW_IDX_15_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\"))
                        || (PrjData.PrjName.Equals("NONE"))
                        || (PrjData.DutName.Equals("NONE"))
                        || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {

                move_ch_mask_loc();
                {
                    if (0 == Module1.gAtest_flag)
                    {
                        if (2 != Module1.gPerfTestReportSel)
                        {
                            save_prv_perf_params();
                        }
                        perf_setup_txpow_params(31);
                    }
                }
            }
        }
    


        /// <summary>
        /// US reset: six title indices (1, 2, 6, 7, 9, 10) qualify, and each restores its own group
        /// of globals from the _BACKUP fields before setup_us_certi_test_params runs. Any other
        /// index returns without a dialog.
        /// </summary>
        private void BT_RESET_US_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if ( (1 == Module1.gUsCerti_Title_idx)
                || (2 == Module1.gUsCerti_Title_idx)
                || (6 == Module1.gUsCerti_Title_idx)
                || (7 == Module1.gUsCerti_Title_idx)
                || (9 == Module1.gUsCerti_Title_idx)
                || (10 == Module1.gUsCerti_Title_idx)
                )
            {

                DialogResult Y = MessageBox.Show("Are you sure to reset all parameters of\n[" + TREE_CERTI_US_TC.Nodes[0].Nodes[Module1.gUsCerti_Title_idx].Text + "]\nas a default?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == Y)
                {
                    // Index 1 restores US_CERTI_02_04_RCV_DELAY. Indices 2, 9 and 10 restore the
                    // RX12 trio, index 6 restores the three 07_01 values, and index 7 restores
                    // US_CERTI_08_01_RCV_DELAY. The outer check allows only these six, so each
                    // confirmed reset takes exactly one branch.
                    if (1 == Module1.gUsCerti_Title_idx)
                    {
                        Module1.US_CERTI_02_04_RCV_DELAY = Module1.US_CERTI_02_04_RCV_DELAY_BACKUP;
                    }
                    else if(
                        (2 == Module1.gUsCerti_Title_idx)
                        || (9 == Module1.gUsCerti_Title_idx)
                        || (10 == Module1.gUsCerti_Title_idx)
                        )
                    {
                        Module1.US_CERTI_RX12_TARGET_POW = Module1.US_CERTI_RX12_TARGET_POW_BACKUP;
                        Module1.US_CERTI_RX12_TARGET_PER = Module1.US_CERTI_RX12_TARGET_PER_BACKUP;
                        Module1.US_CERTI_RX12_PACKET_NUM = Module1.US_CERTI_RX12_PACKET_NUM_BACKUP;
                    }
                    else if (6 == Module1.gUsCerti_Title_idx)
                    {
                        Module1.US_CERTI_07_01_RX1_DR_OFS = Module1.US_CERTI_07_01_RX1_DR_OFS_BACKUP;
                        Module1.US_CERTI_07_01_RX2_DR = Module1.US_CERTI_07_01_RX2_DR_BACKUP;
                        Module1.US_CERTI_07_01_RX2_FRQ_IDX = Module1.US_CERTI_07_01_RX2_FRQ_IDX_BACKUP;
                    }
                    else if (7 == Module1.gUsCerti_Title_idx)
                    {
                        Module1.US_CERTI_08_01_RCV_DELAY = Module1.US_CERTI_08_01_RCV_DELAY_BACKUP;
                    }

                    // Runs for every confirmed index after its branch, so the setup always reads
                    // the restored globals.
                    setup_us_certi_test_params(Module1.gUsCerti_Title_idx);
                }
            }
        }

        /// <summary>
        /// Toggling rebuilds the PER graph and text through perf_renew_per_tested_graph_and_text;
        /// unlike the graph checkboxes below, it has no flag guard.
        /// </summary>
        private void CK_RESULT_ON_ITEM_WIN_CheckedChanged(object sender, EventArgs e)
        {
            perf_renew_per_tested_graph_and_text();
        }

        /// <summary>
        /// Opens the DUT command panel only when gAtest_flag is 0. It first hides the config, DUT
        /// creation, report list, port config and RWC5020A control panels and the config window,
        /// then brings PN_DUT_CMD to the front and shows it.
        /// </summary>
        private void BT_PERF_LOAD_DUT_CMD_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                PN_CONFIG.Visible = false;
                PN_CREATING_DUT.Visible = false;
                PN_REPORT_LIST_BOX.Visible = false;

                PN_DUT_PORT_CFG.Visible = false;
                PN_RWC5020A_CONTROL.Visible = false;

                set_config_win_invisible();
                PN_DUT_CMD.BringToFront();
                PN_DUT_CMD.Visible = true;

            }
        }

        /// <summary>
        /// Returns 1 when rx_idx is 0 to 7 and the matching CK_PERF_RX1_DRn is both checked and
        /// visible, otherwise 0; indices outside 0 to 7 always give 0. Since &amp;&amp; binds
        /// tighter than ||, each line is one self-contained clause. Example: rx_idx 3 with
        /// CK_PERF_RX1_DR3 checked but hidden returns 0.
        /// </summary>
        private int Rx1_display_condition_while_test(int rx_idx)
        {
            int ret = 0;

            if ((rx_idx == 0) && (CK_PERF_RX1_DR0.Checked == true) && (CK_PERF_RX1_DR0.Visible == true)
            || (rx_idx == 1) && (CK_PERF_RX1_DR1.Checked == true) && (CK_PERF_RX1_DR1.Visible == true)
            || (rx_idx == 2) && (CK_PERF_RX1_DR2.Checked == true) && (CK_PERF_RX1_DR2.Visible == true)
            || (rx_idx == 3) && (CK_PERF_RX1_DR3.Checked == true) && (CK_PERF_RX1_DR3.Visible == true)
            || (rx_idx == 4) && (CK_PERF_RX1_DR4.Checked == true) && (CK_PERF_RX1_DR4.Visible == true)
            || (rx_idx == 5) && (CK_PERF_RX1_DR5.Checked == true) && (CK_PERF_RX1_DR5.Visible == true)
            || (rx_idx == 6) && (CK_PERF_RX1_DR6.Checked == true) && (CK_PERF_RX1_DR6.Visible == true)
            || (rx_idx == 7) && (CK_PERF_RX1_DR7.Checked == true) && (CK_PERF_RX1_DR7.Visible == true)
            )
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// RX2 indices 8 to 15 map to CK_PERF_RX2_DR0 to DR7 (DR = rx_idx − 8). For example, 10
        /// tests CK_PERF_RX2_DR2, which must be checked and visible; indices 0 to 7 return 0 here.
        /// </summary>
        private int Rx2_display_condition_while_test(int rx_idx)
        {
            int ret = 0;

            if ((rx_idx == 8) && (CK_PERF_RX2_DR0.Checked == true) && (CK_PERF_RX2_DR0.Visible == true)
            || (rx_idx == 9) && (CK_PERF_RX2_DR1.Checked == true) && (CK_PERF_RX2_DR1.Visible == true)
            || (rx_idx == 10) && (CK_PERF_RX2_DR2.Checked == true) && (CK_PERF_RX2_DR2.Visible == true)
            || (rx_idx == 11) && (CK_PERF_RX2_DR3.Checked == true) && (CK_PERF_RX2_DR3.Visible == true)
            || (rx_idx == 12) && (CK_PERF_RX2_DR4.Checked == true) && (CK_PERF_RX2_DR4.Visible == true)
            || (rx_idx == 13) && (CK_PERF_RX2_DR5.Checked == true) && (CK_PERF_RX2_DR5.Visible == true)
            || (rx_idx == 14) && (CK_PERF_RX2_DR6.Checked == true) && (CK_PERF_RX2_DR6.Visible == true)
            || (rx_idx == 15) && (CK_PERF_RX2_DR7.Checked == true) && (CK_PERF_RX2_DR7.Visible == true)
            )
            {
                ret = 1;
            }

            return ret;
        }
        /// <summary>
        /// Idle version of the RX1 check: Checked is ignored, and 1 is returned when the matching
        /// RX1 checkbox for index 0 to 7 is visible.
        /// </summary>
        private int Rx1_display_condition_while_idle(int rx_idx)
        {
            int ret = 0;

            if ((rx_idx == 0) && (CK_PERF_RX1_DR0.Visible == true)
            || (rx_idx == 1) && (CK_PERF_RX1_DR1.Visible == true)
            || (rx_idx == 2) && (CK_PERF_RX1_DR2.Visible == true)
            || (rx_idx == 3) && (CK_PERF_RX1_DR3.Visible == true)
            || (rx_idx == 4) && (CK_PERF_RX1_DR4.Visible == true)
            || (rx_idx == 5) && (CK_PERF_RX1_DR5.Visible == true)
            || (rx_idx == 6) && (CK_PERF_RX1_DR6.Visible == true)
            || (rx_idx == 7) && (CK_PERF_RX1_DR7.Visible == true)
            )
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Idle version of the RX2 check: only visibility counts, so for example 15 returns 1
        /// whenever CK_PERF_RX2_DR7 is visible.
        /// </summary>
        private int Rx2_display_condition_while_idle(int rx_idx)
        {
            int ret = 0;

            if ((rx_idx == 8) && (CK_PERF_RX2_DR0.Visible == true)
            || (rx_idx == 9) && (CK_PERF_RX2_DR1.Visible == true)
            || (rx_idx == 10) && (CK_PERF_RX2_DR2.Visible == true)
            || (rx_idx == 11) && (CK_PERF_RX2_DR3.Visible == true)
            || (rx_idx == 12) && (CK_PERF_RX2_DR4.Visible == true)
            || (rx_idx == 13) && (CK_PERF_RX2_DR5.Visible == true)
            || (rx_idx == 14) && (CK_PERF_RX2_DR6.Visible == true)
            || (rx_idx == 15) && (CK_PERF_RX2_DR7.Visible == true)
            )
            {
                ret = 1;
            }

            return ret;
        }
        /// <summary>
        /// Recomputes which monitor windows are shown, then reapplies the parameter text and graph
        /// selection for the current gPerfTestReportSel.
        /// </summary>
        private void CK_SHOW_PER_WIN_CheckedChanged(object sender, EventArgs e)
        {
            set_monitor_windows_disp();
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
        }

        /// <summary>
        /// Repaints the PER panel only when gOpeningDutDataflag, gAtest_flag and gTrasmitting_cmd
        /// are all 0.
        /// </summary>
        private void CK_PER_GRAPH_RX1_CheckedChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0) && (Module1.gTrasmitting_cmd == 0))
                PN_DRAW_PER.Invalidate();
        }

        /// <summary>
        /// Same three-flag guard as the RX1 graph checkbox.
        /// </summary>
        private void CK_PER_GRAPH_RX2_CheckedChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0) && (Module1.gTrasmitting_cmd == 0))
                PN_DRAW_PER.Invalidate();
        }

        /// <summary>
        /// Same three-flag guard; toggling the DR text option repaints PN_DRAW_PER only when all
        /// three flags are 0.
        /// </summary>
        private void CK_SHOW_DR_STR_CheckedChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0) && (Module1.gTrasmitting_cmd == 0))
            {
                PN_DRAW_PER.Invalidate();
            }
        }

        /// <summary>
        /// Invalidates PN_DRAW_TPOW_CHIDX and PN_DRAW_TPOW_PIDX together, and only when
        /// gTrasmitting_cmd is 0.
        /// </summary>
        private void refresh_tpow_graphs()
        {
            if (Module1.gTrasmitting_cmd == 0)
            {
                PN_DRAW_TPOW_CHIDX.Invalidate();
                PN_DRAW_TPOW_PIDX.Invalidate();
            }
        }
        /// <summary>
        /// A scale change repaints the PER panel under the transmit guard alone; the opening and
        /// auto test flags checked by the graph checkboxes are not consulted.
        /// </summary>
        private void NUM_PERF_PER_SCALE_ValueChanged(object sender, EventArgs e)
        {
            if (Module1.gTrasmitting_cmd == 0) PN_DRAW_PER.Invalidate();

        }

        /// <summary>
        /// Autoscale changes go through refresh_tpow_graphs, so the transmit guard applies.
        /// </summary>
        private void CK_TPOW_AUTOSCALE_CheckedChanged(object sender, EventArgs e)
        {
            refresh_tpow_graphs();
        }

        /// <summary>
        /// Sets gNum_Perf_TxPow_Test from substrings of LB_CFG_REGION.Text. The tests run top to
        /// bottom and the first match wins, and if none matches the previous count is kept. "EU_8"
        /// is tested before "EU_4" (8 versus 6). For example, a text containing both "KR" and "IN"
        /// gives 8, because KR is tested before IN, which would give 11.
        /// </summary>
        private void set_num_perf_txpow_test_ato_region(string Region)
        {
            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                Module1.gNum_Perf_TxPow_Test = 6;
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                Module1.gNum_Perf_TxPow_Test = 16;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                Module1.gNum_Perf_TxPow_Test = 16;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gNum_Perf_TxPow_Test = 11;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            else if (LB_CFG_REGION.Text.Contains("IL"))
            {
                Module1.gNum_Perf_TxPow_Test = 8;
            }
            

        } 
        /// <summary>
        /// Selects value in myCB, falling back to 0 when it is out of range; an empty combo is left
        /// untouched. With 5 items, 4 selects 4, while 5 or −1 select 0. Assigning SelectedIndex
        /// raises SelectedIndexChanged when the index actually changes.
        /// </summary>
        private void set_cb_idx(ComboBox myCB, int value) 
        {
            if (myCB.Items.Count > 0)
            {
                int mvalue;
                if (value >= 0 && value < myCB.Items.Count) mvalue = value;
                else mvalue = 0;

                myCB.SelectedIndex = mvalue;

                string serName = myCB.Items[myCB.SelectedIndex].ToString();
            }
            
        }
        /// <summary>
        /// Selection changes of CB_CLAA_MODE are forwarded unchanged to
        /// claa_ica_mode_changed_event.
        /// </summary>
        private void CB_CLAA_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            claa_ica_mode_changed_event();
        }

        /// <summary>
        /// A click on this panel calls close_my_popup, the same call perf_setup_txpow_params makes
        /// first.
        /// </summary>
        private void PN_CLOSE_PERF_TEST_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }
    }
}
