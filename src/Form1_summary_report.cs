/*
 * Builds test report documents inside the main form and restores the form's controls after test
 * runs finish. StartGenReport prepares the form and calls make_summary_doc, which picks a report
 * generator from the selected main and sub tab. Report content is gathered in RTB_SUMMARY, often
 * staged first in RTB_TMP. Text, images and whole RTF files reach their target box through the
 * Windows clipboard and a paste at the end of that box, so these steps overwrite whatever the
 * clipboard held. Shared state includes RTB_TMP, the clipboard, openFileDialog1.FileName and the
 * Module1 flags gCreatingDocFlag, gRunStat, gProgRunningFlag and gAtest_flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Threading;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void RTB_SEND_CMD_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers the call; every other key is left to the RichTextBox's
            // default handling.
            if (e.KeyCode == Keys.Return)
            {
                Module1.ctrl_cmd_indexing_showing(RTB_SEND_CMD, NUM_UTIL_RMT_GET_LINE, TB_UTIL_RMT_CMD_LINE);
            }
        }

        private void RTB_SEND_CMD_VScroll(object sender, EventArgs e)
        {
            // Scrolling and text changes both call the same routine with the same pair of boxes,
            // so the companion box RTB_UTIL_RMT_CMD_LINES is refreshed whether the user scrolls or
            // edits.
            calc_line_num_of_script(RTB_SEND_CMD, RTB_UTIL_RMT_CMD_LINES);
        }

        private void RTB_SEND_CMD_TextChanged(object sender, EventArgs e)
        {
            calc_line_num_of_script(RTB_SEND_CMD, RTB_UTIL_RMT_CMD_LINES);
        }

        private void RTB_DUT_CMD_WIN_VScroll(object sender, EventArgs e)
        {
            // Same pairing as the remote-command box, here for RTB_DUT_CMD_WIN and
            // RTB_DUT_CMD_LINE.
            calc_line_num_of_script(RTB_DUT_CMD_WIN, RTB_DUT_CMD_LINE);
        }

        private void RTB_DUT_CMD_WIN_TextChanged(object sender, EventArgs e)
        {
            calc_line_num_of_script(RTB_DUT_CMD_WIN, RTB_DUT_CMD_LINE);
        }

        private void just_take_time(string @string)
        {
            // Shows the status message, then blocks the calling thread for 300 ms.
            TB_STATUS.Text = @string;
            Thread.Sleep(300);
        }

        private void add_summary_report(RichTextBox myRtb, string filename)
        {
            // Also leaves openFileDialog1.FileName set to this path as a side effect.
            openFileDialog1.FileName = filename;

            try
            {
                // The file is loaded into the staging box RTB_TMP, replacing its contents. Going
                // through select-all, copy and paste keeps the RTF formatting and embedded images
                // when the content is appended to myRtb.
                RTB_TMP.LoadFile(filename, RichTextBoxStreamType.RichText);
                RTB_TMP.SelectAll();
                RTB_TMP.Copy();
                // Moving the caret to the end of the target makes the paste append rather than
                // overwrite the current selection.
                myRtb.SelectionStart = myRtb.Text.Length;
                myRtb.ScrollToCaret();
                myRtb.Paste();
            }
            catch (Exception) { }
        }

        private void cpy_rtb_2_rtb(RichTextBox RTB_A, RichTextBox RTB_B)
        {
            // Assigning SelectedRtf inserts all of RTB_A's RTF at RTB_B's current selection,
            // replacing that selection. The caret is moved to the end afterwards so the next
            // insertion follows this one.
            RTB_B.SelectedRtf = RTB_A.Rtf;
            RTB_B.SelectionStart = RTB_B.Text.Length;
            RTB_B.ScrollToCaret();
            Module1.Sleep(200);
            // RTB_A is cleared only after the copy, so a staging box can be refilled for the next
            // block.
            RTB_A.Clear();
            Module1.Sleep(100);
        }

        /// <summary>
        /// Builds the FUOTA real-world report: charts, summary info, title box, then the DUT's
        /// saved FUOTA result file. It saves RTB_SUMMARY as RTF, runs the PDF step only if that
        /// save worked, and then opens the .doc. The whole form is disabled while it runs.
        /// </summary>
        private void gen_fuota_rwc_doc()
        {
            int file_succss;
            string src_file = null;
            this.Enabled = false;
            PRG_CREATING_DOC.Value = 0;
            // gCreatingDocFlag stays at 1 for the whole build and is reset to 0 just before the
            // form is enabled again.
            Module1.gCreatingDocFlag = 1;

            src_file = "";
            add_chart_graph(17, 2001);
            System.Threading.Thread.Sleep(200);
            add_chart_graph(7, 2001);
            System.Threading.Thread.Sleep(200);

            create_cert_perf_summary_info_face(_Certi_t.CERT_FUOTA_RWC_IDX);

            RTB_SUMMARY.ScrollToCaret();

            // The title box is built in RTB_TMP and then moved into RTB_SUMMARY by cpy_rtb_2_rtb,
            // which also clears RTB_TMP.
            Module1.make_title_box(RTB_TMP, "FUOTA TEST REPORT");
            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
            
            SetText(1001, "Creating TUOTA TEST report...");
            SetText(2001, "\f");

            // Example: DutPath "P" and DutName "N" give "P\N_FUOTA_RESULT.rtf". If that file is
            // missing, add_summary_report appends nothing and the build continues.
            add_summary_report(RTB_SUMMARY, PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_RESULT.rtf");
   
            file_succss = 0;
            try
            {
                // saveFileDialog1.FileName is used as a base name without extension; ".rtf" is
                // appended here and ".doc" below.
                RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
            }
            catch (Exception)
            {
                // file_succss works inverted: 0 means the save succeeded and 1 means it failed.
                file_succss = 1;
            }
            if (file_succss == 0)
            {
                Module1.Create_pdf_doc(saveFileDialog1.FileName, 1);
            }

            try
            {
                // Process.Start on a document path opens it with the shell's associated
                // application. This is attempted even when the RTF save failed, and an error only
                // shows a message box.
                Process.Start(saveFileDialog1.FileName + ".doc");
            }
            catch (Exception)
            {
                MessageBox.Show("Opening file error happened");
            }
            Module1.gCreatingDocFlag = 0;

            this.Enabled = true;
        }

        /// <summary>
        /// For each result view chosen by the radio buttons, sets the checkboxes to filter one
        /// frequency or SF at a time, redraws myPanel and saves it as gw.bmp at 600x380. It then
        /// adds the chart through add_chart_graph(29, 2000) and a caption through SetText(2000,
        /// ...). The output builds up in RTB_TMP, which is cleared first. freq_val must point to at
        /// least three floats when the frequency view is chosen.
        /// </summary>
        private unsafe void redraw_gw_auto_result_wrt_freq_sf(Panel myPanel, string DESCRIPT, float* freq_val)
        {
            int idx, f_idx, sf_idx;
            Module1.gCreatingDocFlag = 1;

            RTB_TMP.Clear();

            // The three views are separate if blocks, not an else chain, so each checked view runs
            // in the order frequency, SF, then combined.
            if (RB_GW_AUTO_WRT_FREQ.Checked)
            {
                CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;

                // Per-frequency pass: all six SF boxes stay on, and exactly one of F1..F3 is on in
                // each of the three iterations.
                for (idx = 0; idx < 3; idx++)
                {
                    CK_GW_AUTO_SHOW_RESULT_F1.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_F2.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_F3.Checked = false;
                    if (idx == 0)
                        CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                    if (idx == 1)
                        CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                    if (idx == 2)
                        CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;

                    myPanel.Invalidate();
                    Module1.save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);
                    add_chart_graph(29, 2000);
                    f_idx = idx;
                    // freq_val is read at the loop index, 0..2. Example: 868.1 formatted with "F4"
                    // gives the caption "\t\t" + DESCRIPT + " @ FREQ 868.1000MHz]\n\n".
                    SetText(2000, "\t\t" + DESCRIPT + " @ FREQ " + freq_val[f_idx].ToString("F4") + "MHz]\n\n");
                    // Keeps RTB_TMP's caret at its end so the next chart and caption append after
                    // this one.
                    RTB_TMP.SelectionStart = RTB_TMP.Text.Length;
                    RTB_TMP.ScrollToCaret();
                }
            } // if (RB_GW_AUTO_WRT_FREQ.Checked)
            if (RB_GW_AUTO_WRT_SF.Checked)
            {
                CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;

                // Per-SF pass over seven views: SF7 to SF12, then SF8 at BW500. All three
                // frequency boxes stay on.
                for (idx = 0; idx < 7; idx++)
                {
                    CK_GW_AUTO_SHOW_RESULT_SF7.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF8.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF9.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF10.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF11.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF12.Checked = false;
                    CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = false;

                    if (idx == 0)
                        CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                    if (idx == 1)
                        CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                    if (idx == 2)
                        CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                    if (idx == 3)
                        CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                    if (idx == 4)
                        CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                    if (idx == 5)
                        CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
                    if (idx == 6)
                        CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;

                    myPanel.Invalidate();
                    Module1.save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);
                    add_chart_graph(29, 2000);
                    // Maps the loop index to a spreading factor: idx 0 gives 7, idx 5 gives 12,
                    // and idx 6 gives 8, with "BW500" added to the caption.
                    sf_idx = (idx == 6) ? 8 : idx + 7;
                    SetText(2000, "\t\t" + DESCRIPT + " @ SF" + sf_idx.ToString() + ((idx == 6) ? "BW500" : "") + "]\n\n");
                    RTB_TMP.SelectionStart = RTB_TMP.Text.Length;
                    RTB_TMP.ScrollToCaret();
                }
            }
            
            // Combined view: every frequency and SF7..SF12 box is turned on, and a single chart
            // with the bare DESCRIPT caption is produced.
            if (RB_GW_AUTO_WRT_FSF.Checked)
            {
                CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;

                CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;

                myPanel.Invalidate();
                Module1.save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);
                add_chart_graph(29, 2000);
                SetText(2000, "\t\t" + DESCRIPT + "]\n\n");
                RTB_TMP.SelectionStart = RTB_TMP.Text.Length;
                RTB_TMP.ScrollToCaret();
            }
            Module1.gCreatingDocFlag = 0;
        }

        /// <summary>
        /// Returns the version string stored in PrjData for the given certification. Any value not
        /// listed, such as CERT_FUOTA_RWC_IDX, gives an empty string.
        /// </summary>
        private string get_cert_version_str(_Certi_t Cert_idx)
        {
            string str = null;
            str = "";

            if (Cert_idx == _Certi_t.CERT_EU_IDX)
            {
                str = PrjData.EU_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_US_IDX)
            {
                str = PrjData.US_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_AS_IDX)
            {
                str = PrjData.AS_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_KR_IDX)
            {
                str = PrjData.KR_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_IN_IDX)
            {
                str = PrjData.IN_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_SK_IDX)
            {
                str = PrjData.SK_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_ALL_IDX)
            {
                str = PrjData.ALL_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERT_FUOTA_IDX)
            {
                str = PrjData.FUOTA_VER_STR;
            }
            return str;
        }

        /// <summary>
        /// Returns a fixed number of test categories per certification, for example 13 for US and
        /// 27 for SK. Unlisted values return 0.
        /// </summary>
        private int get_cert_num_category(_Certi_t CERT_ID)
        {
            int item_num = 0;

            if (_Certi_t.CERT_EU_IDX == CERT_ID)
            {
                item_num = 5;
            }
            else if (_Certi_t.CERT_US_IDX == CERT_ID)
            {
                item_num = 13;
            }
            else if (_Certi_t.CERT_AS_IDX == CERT_ID)
            {
                item_num = 18;
            }
            else if (_Certi_t.CERT_KR_IDX == CERT_ID)
            {
                item_num = 17;
            }
            else if (_Certi_t.CERT_IN_IDX == CERT_ID)
            {
                item_num = 14;
            }
            else if (_Certi_t.CERT_SK_IDX == CERT_ID)
            {
                item_num = 27;
            }
            else if (_Certi_t.CERT_ALL_IDX == CERT_ID)
            {
                item_num = 5;
            }
            else if (_Certi_t.CERT_FUOTA_IDX == CERT_ID)
            {
                item_num = 5;
            }
            return item_num;
        }

        /// <summary>
        /// Reads a category title from the certification's test-case tree: child cate_idx of the
        /// first root node, followed by two newlines. An index outside the tree throws from the
        /// node collection, and unlisted certifications give "".
        /// </summary>
        private string get_cert_test_category_str(_Certi_t CERT_ID, int cate_idx)
        {
            string str = null;
            str = "";

            if (_Certi_t.CERT_EU_IDX == CERT_ID)
            {
                str = TREE_CERTI_EU_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_ALL_IDX == CERT_ID)
            {
                str = TREE_CERTI_ALL_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_US_IDX == CERT_ID)
            {
                str = TREE_CERTI_US_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_AS_IDX == CERT_ID)
            {
                str = TREE_CERTI_AS_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_KR_IDX == CERT_ID)
            {
                str = TREE_CERTI_KR_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_IN_IDX == CERT_ID)
            {
                str = TREE_CERTI_IN_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_SK_IDX == CERT_ID)
            {
                str = TREE_CERTI_SK_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_FUOTA_IDX == CERT_ID)
            {
                str = TREE_CERTI_FT_TC.Nodes[0].Nodes[cate_idx].Text + "\n\n";
            }
            return str;
        }
        
        /// <summary>
        /// Reads a sub-item title one level below the category in the same tree, followed by two
        /// newlines. EU and ALL trees are not read; they always return "".
        /// </summary>
        private string get_cert_test_sub_item_str(_Certi_t CERT_ID, int cate_idx, int sub_idx)
        {
            string str = null;
            str = "";

            if (_Certi_t.CERT_EU_IDX == CERT_ID)
            {
                str = "";
            }
            else if (_Certi_t.CERT_ALL_IDX == CERT_ID)
            {
                str = "";
            }
            else if (_Certi_t.CERT_US_IDX == CERT_ID)
            {
                str = TREE_CERTI_US_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_AS_IDX == CERT_ID)
            {
                str = TREE_CERTI_AS_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_KR_IDX == CERT_ID)
            {
                str = TREE_CERTI_KR_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_IN_IDX == CERT_ID)
            {
                str = TREE_CERTI_IN_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_SK_IDX == CERT_ID)
            {
                str = TREE_CERTI_SK_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            else if (_Certi_t.CERT_FUOTA_IDX == CERT_ID)
            {
                str = TREE_CERTI_FT_TC.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }
            return str;
        }

        /// <summary>
        /// Maps a test item name to an index through Module1, only for EU and ALL. The two checks
        /// are independent ifs, and any other certification returns 0.
        /// </summary>
        private int get_cert_tested_item_index_2(_Certi_t CERT_ID, string item)
        {
            int test_idx = 0;

            if (_Certi_t.CERT_EU_IDX == CERT_ID)
            {
                test_idx = Module1.get_tested_item_index_eu_certi_test_v16(item);
            }
            if (_Certi_t.CERT_ALL_IDX == CERT_ID)
            {
                test_idx = Module1.get_tested_item_index_all_certi_test(item);
            }

            return test_idx;
        }

        /// <summary>
        /// Maps a (test, sub-test) index pair to an item index through Module1's per-certification
        /// routine. Unlisted certifications return 0.
        /// </summary>
        private int get_cert_tested_item_index(_Certi_t CERT_ID, int test_idx, int sub_idx)
        {
            int item_idx = 0;

            if (_Certi_t.CERT_EU_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_eu_certi_test(test_idx, sub_idx); 
            }
            else if (_Certi_t.CERT_US_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_us_certi_test(test_idx, sub_idx);
            }
            else if (_Certi_t.CERT_AS_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_as_certi_test(test_idx, sub_idx);
            }
            else if (_Certi_t.CERT_KR_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_kr_certi_test(test_idx, sub_idx);
            }
            else if (_Certi_t.CERT_IN_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_in_certi_test(test_idx, sub_idx);
            }
            else if (_Certi_t.CERT_SK_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_sk_certi_test(test_idx, sub_idx);
            }
            else if (_Certi_t.CERT_FUOTA_IDX == CERT_ID)
            {
                item_idx = Module1.get_tested_item_index_fuota_certi_test(test_idx, sub_idx);
            }

            return item_idx;
        }

        /// <summary>
        /// Chooses the report generator from the selected main tab and sub tab. If no tab
        /// combination matches, nothing is generated. Every generator call is wrapped so that an
        /// exception ends that report silently instead of reaching StartGenReport.
        /// </summary>
        private void make_summary_doc()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_EU_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_US_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_SK_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_KR_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_IN_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_AS_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_ALL_IDX);
                    }
                    catch (Exception) { }
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                try
                {
                    gen_perf_doc();
                }
                catch (Exception) { }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                // Under the utility tab, the FUOTA certification sub tab uses the generic
                // certification report, while the FUOTA RWC sub tab uses gen_fuota_rwc_doc.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERT_FUOTA_IDX);
                    }
                    catch (Exception) { }
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                {
                    try
                    {
                        gen_fuota_rwc_doc();
                    }
                    catch (Exception) { }
                }
            }
        }
       
        /// <summary>
        /// Runs a full report build. It disables buttons and clears RTB_SUMMARY, marks the program
        /// as generating a document, builds the report, and then resets the flags. Finally it
        /// starts timer_stop_mon, deletes temporary bitmaps through Module1 and re-enables buttons.
        /// </summary>
        private void StartGenReport()
        {
            gui_disable_buttons_4_gen_doc();
            PRG_CREATING_DOC.Value = 0;
            // RTB_SUMMARY is cleared first so each report starts from an empty document.
            RTB_SUMMARY.Clear();

            just_take_time("Creating report document...");
            Module1.gRunStat = _run_mode_t.RUN_STAT_GENERATING_DOC;
            Module1.gProgRunningFlag = 1;

            make_summary_doc(); 

            // Both flags are reset after make_summary_doc returns; exceptions inside it are caught
            // there, so this cleanup still runs.
            Module1.gProgRunningFlag= 0;
            Module1.gGenReport = 0;
            timer_stop_mon.Start();

            Module1.del_temp_bmps();
            enable_buttons_after_gen_doc();

        }

        /// <summary>
        /// Closes any open popup, refreshes the report list from the DUT folder, and shows the list
        /// panel.
        /// </summary>
        private void BT_OPEN_REPORT_Click(object sender, EventArgs e)
        {
            close_my_popup();
            update_report_list(PrjData.DutPath);
            PN_REPORT_LIST_BOX.Visible = true;
        }

        private void BT_CLEAR_MSG_Click(object sender, EventArgs e)
        {
            close_my_popup();

            // ret_type records whether the box for the current tab holds any text: 1 when it does,
            // 0 when it is empty. An empty box skips the confirmation dialog entirely.
            int ret_type = 1;

            // The link-log tab and the utility NST sub tab both check RTB_LOG, the utility MFG sub
            // tab checks RTB_MFG, and any other tab falls back to richTextBox1.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                if (RTB_LOG.Text.Length > 0)
                {
                    ret_type = 1;
                }
                else
                {
                    ret_type = 0;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
                if (RTB_LOG.Text.Length > 0)
                {
                    ret_type = 1;
                }
                else
                {
                    ret_type = 0;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                if (RTB_MFG.Text.Length > 0)
                {
                    ret_type = 1;
                }
                else
                {
                    ret_type = 0;
                }
            }
            else if (richTextBox1.Text.Length > 0)
            {
                ret_type = 1;
            }
            else
            {
                ret_type = 0;
            }


            if (ret_type == 1)
            {
                DialogResult result = MessageBox.Show("All messages will be deleted\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Deletion happens only on an explicit Yes. The target box is chosen again from
                // the current tabs, using the same tests as above.
                if (result == DialogResult.Yes)
                {
                    int lv;
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    {
                        RTB_LOG.Clear();
                        lv = RTB_LOG.Lines.Length;
                        // After Clear the Lines array is empty, so the label reads "LN=0".
                        LB_LOG_LINE_NUM.Text = "LN=" + lv.ToString();
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        RTB_LOG.Clear();
                        lv = RTB_LOG.Lines.Length;
                        LB_LOG_LINE_NUM.Text = "LN=" + lv.ToString();
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {
                        RTB_MFG.Clear();
                        lv = RTB_LOG.Lines.Length;
                        LB_LOG_LINE_NUM.Text = "LN=" + lv.ToString();
                    }
                    else
                    {
                        richTextBox1.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the form after a logging run. The START button is reset unless a logging run is
        /// still active in RUN_STAT_MPC_LOGGING, and the MAC send button is reset if it was still
        /// in its STOP state.
        /// </summary>
        private void enable_buttons_after_logging()
        {
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;
            if (Module1.gRunStat != _run_mode_t.RUN_STAT_MPC_LOGGING)
            {
                BT_START_LOGGING.Text = "START";
                system_change_bt_img_to(BT_START_LOGGING, 105);
                BT_START_LOGGING.Enabled = true;
            }
            // A caption containing "STOP" marks a repeating MAC command. Its timer is stopped and
            // the button, colour and flag return to the idle SEND state.
            if (BT_MAC_SEND.Text.Contains("STOP"))
            {
                timer_mac_cmd_stat.Stop();
                BT_MAC_SEND.Text = "SEND";
                System.Drawing.Color CC = System.Drawing.Color.White;
                BT_MAC_SEND.BackColor = CC;
                Module1.gSetMacCmd_1_Flag = 0;
                BT_START_LOGGING.Enabled = true;
            }
        }

        /// <summary>
        /// Restores the manufacturing view: hides the flow chart panel, resets the RUN button
        /// caption and image, and re-enables all buttons.
        /// </summary>
        private void enable_buttons_after_mfg()
        {
            Module1.gAtest_flag = 0;
            PN_MSG_FLOW_CHART.Visible = false;

            BT_RUN_UTIL_MFG.Enabled = true;
            BT_RUN_UTIL_MFG.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);
            gui_enable_all_buttons();
        }

        private void enable_buttons_after_certi_test()
        {
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;
        }

        /// <summary>
        /// Besides the shared re-enable, resets the LBT RUN button and unlocks its panel.
        /// </summary>
        private void enable_buttons_after_lbt_test()
        {
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;
            BT_RUN_LBT.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_LBT, 105);
            BT_RUN_LBT.Enabled = true;
            PN_LBT.Enabled = true;
        }

        /// <summary>
        /// Restores the script view: resets the RUN button, strips the " - Testing" mark and
        /// restores the colour of every top-level script node, then re-enables the edit panel and
        /// the logging and send buttons.
        /// </summary>
        private void enable_buttons_after_script()
        {
            Module1.gAtest_flag = 0;
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 105);
            BT_RUN_MAC_SCRIPT.Text = "RUN";

            if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {
                // Only top-level nodes are visited. Each node's text and colour updates are
                // wrapped separately, so a failure on one does not stop the rest.
                for (int ccTIKK = 0; ccTIKK < TREE_MAC_CMD_SCRIPT.Nodes.Count; ccTIKK++)
                {
                    try
                    {
                        TREE_MAC_CMD_SCRIPT.Nodes[ccTIKK].Text = TREE_MAC_CMD_SCRIPT.Nodes[ccTIKK].Text.Replace(" - Testing", "");
                    }
                    catch (Exception) { }

                    try
                    {
                        System.Drawing.Color CC = System.Drawing.Color.DarkSlateBlue;
                        TREE_MAC_CMD_SCRIPT.Nodes[ccTIKK].ForeColor = CC;
                    }
                    catch (Exception) { }
                }
            }

            BT_RUN_MAC_SCRIPT.Enabled = true;
            PN_MAC_SCRIPT_EDIT.Enabled = true;

            BT_START_LOGGING.Enabled = true;
            BT_MAC_SEND.Enabled = true;
        }

        /// <summary>
        /// Restores the gateway auto-test view after a run and leaves gRunStat set to
        /// RUN_STAT_GWSIM_AUTO.
        /// </summary>
        private void enable_buttons_after_gw_auto(Button BT)
        {
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;

            // The JSON-mode-off command is sent only when the instrument is connected and the
            // gateway auto-test sub tab is still showing.
            if ((0 != Module1.gRWC5020_IsConnected) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
            {
                query_remote_cmd("CONF:PROTOCOL:JSON_MODE OFF", 3000);
            }

            system_change_bt_img_to(BT, 105);
            PN_GW_NORM_TEST.Enabled = true;
            PN_GW_CW_INF_TEST.Enabled = true;
            PN_GW_ADJ_TEST.Enabled = true;
            BT.Enabled = true;
            BT.Text = "RUN";

            // Each of the six result labels loses its " - Testing" mark, and its colour is reset
            // by index 0..5, in the same order as the labels.
            LB_GW_AUTO_TX_TABLE.Text = LB_GW_AUTO_TX_TABLE.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(0);

            LB_GW_AUTO_RSSI.Text = LB_GW_AUTO_RSSI.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(1);

            LB_GW_AUTO_SENS.Text = LB_GW_AUTO_SENS.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(2);

            LB_GW_AUTO_FOFS.Text = LB_GW_AUTO_FOFS.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(3);

            LB_GW_AUTO_CW_INF.Text = LB_GW_AUTO_CW_INF.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(4);

            LB_GW_AUTO_ADJ.Text = LB_GW_AUTO_ADJ.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(5);

            Module1.gRunStat = _run_mode_t.RUN_STAT_GWSIM_AUTO;
        }

        /// <summary>
        /// Returns the performance tab to idle: reselects the graph for the current report
        /// selection, clears the PER status, and resets the start button.
        /// </summary>
        private void enable_buttons_after_perf_test()
        {
            Module1.gAtest_flag = 0;
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
            LB_PER_STAT.Text = "";
            BT_RUN_PERF_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_PERF_TEST, 105);
        }

        /// <summary>
        /// Appends str, moves the caret to the end, and then pastes the current clipboard content
        /// there. Callers put an image on the clipboard first, so the text acts as the separator
        /// before the image.
        /// </summary>
        private void add_text_to_myrtb(RichTextBox RTB, string str)
        {
            RTB.AppendText(str);
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
            RTB.Paste();
        }

        /// <summary>
        /// Renders the panel into a bitmap one pixel larger than its client area and pastes it at
        /// Rtb's caret through the clipboard. Example: a 600x380 client area gives a 601x381
        /// bitmap. The clipboard is cleared afterwards, and all failures are swallowed.
        /// </summary>
        private void copy_img_to_rtb(Panel PN, RichTextBox Rtb)
        {
            Bitmap bmp = null;
            try
            {
                bmp = new System.Drawing.Bitmap(PN.ClientSize.Width + 1, PN.ClientSize.Height + 1);
                PN.DrawToBitmap(bmp, PN.ClientRectangle);
                Clipboard.SetDataObject(bmp);

                try
                {
                    Rtb.ScrollToCaret();
                    Rtb.Paste();
                }
                catch (Exception) { }

                try
                {
                    Clipboard.Clear();
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Inserts an image file into the box chosen by rtb_idx through the clipboard. The selector
        /// values are 2001 for RTB_SUMMARY, 0 for richTextBox1, 2000 for RTB_TMP, and 2002 for both
        /// richTextBox1 and RTB_TMP. Other values paste nothing.
        /// </summary>
        private  void paste_img_to_rtb(int rtb_idx, string file_name, int width_t, int height_t, string linefeed)
        {
            bool to;
            Stream Mystr = null;
            Stream testStr = null;

            openFileDialog1.FileName = file_name;
            // Opening and closing the file through the dialog checks that it can be read. If this
            // fails, the method returns without touching any box.
            try
            {
                testStr = openFileDialog1.OpenFile();
                testStr.Close();
                to = true;
            }
            catch (Exception)
            {
                to = false;
            }

            if (to == true)
            {
                try
                {
                    Mystr = new FileStream(file_name, FileMode.Open, FileAccess.Read);
                    System.Drawing.Image Img = System.Drawing.Image.FromStream(Mystr);
                    // A width or height of 0 keeps the image's own size for that side. Example: an
                    // 800x500 image with width_t 600 and height_t 0 becomes 600x500, stretched
                    // without keeping the aspect ratio.
                    Bitmap sbmp = new System.Drawing.Bitmap(Img, (width_t == 0)? Img.Size.Width : width_t, (height_t == 0)? Img.Size.Height : height_t);

                    Clipboard.SetDataObject(sbmp);
                    
                    switch(rtb_idx)
                    {
                        case (2001):
                            try
                            {
                                RTB_SUMMARY.ScrollToCaret();
                                add_text_to_myrtb(RTB_SUMMARY, linefeed);
                                Module1.Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        case (0):
                            try
                            {
                                richTextBox1.ScrollToCaret();
                                add_text_to_myrtb(richTextBox1, linefeed);
                                Module1.Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        case (2000):
                            try
                            {
                                RTB_TMP.ScrollToCaret();
                                add_text_to_myrtb(RTB_TMP, linefeed);
                                Module1.Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        // The same bitmap stays on the clipboard, so it is pasted into both boxes,
                        // each after its own linefeed.
                        case (2002):
                            try
                            {
                                richTextBox1.ScrollToCaret();
                                add_text_to_myrtb(richTextBox1, linefeed);
                                Module1.Sleep(200);
                            }
                            catch (Exception) { }

                            try
                            {
                                RTB_TMP.ScrollToCaret();
                                add_text_to_myrtb(RTB_TMP, linefeed);
                                Module1.Sleep(200);
                            }
                            catch (Exception) { }
                            break;
                    }
                    // Only Img and the stream are released, and only on the success path. The
                    // scaled bitmap handed to the clipboard is not disposed here.
                    Img.Dispose();

                    try
                    {
                        Clipboard.Clear();
                    }
                    catch (Exception) { }
                    Mystr.Close();
                }
                catch (Exception) { }
            }
        }
    }
}
