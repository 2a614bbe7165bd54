/*
 * Manages the main window's popup panels, its file lists and the layout for each tab. The
 * captured-image and report lists build a path from PrjData.DutPath plus the selected item and
 * test it with openFileDialog1.OpenFile. A captured image that opens is copied into pictureBox2,
 * and a report that opens is handed to the shell; pressing Delete removes the file and reloads its
 * list. show_current_work is the central layout routine: it resets the timer labels, shows or
 * hides panels for the selected main tab and sub-tab, and fills the caption and elapsed time from
 * PrjData before rebuilding the status bar. close_my_popup hides every floating panel and is
 * called from many click handlers, and several actions run only while Module1.gAtest_flag is 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;                  // trace.write
using System.Media;

using System.Text.RegularExpressions;                 // wildcard
using System.Drawing.Drawing2D;

using System.Runtime.InteropServices;           // Marshal.Copy
using System.Runtime.CompilerServices;

using OpenTK;
using OpenTK.Graphics.OpenGL; // 1.0 (rip) in order to get the basic gl* methods without vertex arrays, shader
using OpenTK.Graphics;
using System.IO.Ports;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;
using System.IO;
using Microsoft.Win32.SafeHandles;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32;             /* need to add refer since add external library*/

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the selected captured image. It clamps the selection into range, writes the full
        /// path to TB_CAPTURED_FNAME and loads the file into pictureBox2 only if a first open
        /// through the dialog succeeded. Both exceptions are swallowed, so any failure leaves the
        /// previous image in place.
        /// </summary>
        private void capt_bmp_list_update()
        {
            bool boo_flag = true;
            bool isfile_come = false;
            Stream reader;
            reader = null;
            
            // An empty list skips everything, so TB_CAPTURED_FNAME and pictureBox2 keep their old
            // contents.
            if (LST_CAPT_BMP.Items.Count > 0)
            {
                // Clamps SelectedIndex: an index past the end moves to the last item, and -1 (no
                // selection) moves to 0, so the indexer below cannot go out of range for a
                // non-empty list.
                if (LST_CAPT_BMP.SelectedIndex > LST_CAPT_BMP.Items.Count - 1)
                {
                    LST_CAPT_BMP.SelectedIndex = LST_CAPT_BMP.Items.Count - 1;
                }
                else if (LST_CAPT_BMP.SelectedIndex < 0)
                {
                    LST_CAPT_BMP.SelectedIndex = 0;
                }
                // The path is DutPath, a backslash and the item text; for example, DutPath dut and
                // item a.bmp give dut\a.bmp.
                TB_CAPTURED_FNAME.Text = PrjData.DutPath + "\\" + LST_CAPT_BMP.Items[LST_CAPT_BMP.SelectedIndex].ToString();

                openFileDialog1.FileName = TB_CAPTURED_FNAME.Text;

                // Opening and at once closing the stream only checks that the file exists and can
                // be opened; isfile_come becomes true only if OpenFile did not throw.
                try
                {
                    reader = openFileDialog1.OpenFile();
                    reader.Close();
                    isfile_come = true;
                }
                catch (Exception)
                {
                }

                // The second open runs only after the check succeeded, so a missing file never
                // reaches the image decoder.
                if (isfile_come == boo_flag)
                {
                    try
                    {
                        reader = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);

                        // The decoded image is copied into a new Bitmap inside the using block, so
                        // pictureBox2 holds a copy that stays valid after img is disposed and the
                        // stream is closed.
                        using (Image img = Image.FromStream(reader))
                        {
                            pictureBox2.Image = new Bitmap(img);
                        }
                        reader.Close();
                    }
                    catch (Exception)
                    {                      
                    }
                }
            }
        }

        /// <summary>
        /// Pressing Enter in the new-DUT name box acts like clicking BT_CREAT_DUT, with a null
        /// EventArgs.
        /// </summary>
        private void TB_NEW_DUT_NAME_KeyDown(object sender, KeyEventArgs e)
        {
            EventArgs my_e = null;
            if (e.KeyCode == Keys.Return)
            {
                BT_CREAT_DUT_Click(sender, my_e);
            }
        }

        private void TB_NEW_DUT_NAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character filtering for the new-DUT name is left to Module1.check_char_valid, which
            // receives the raw key event.
            Module1.check_char_valid(e);
        }

        private void PN_CLOSEBOX_NEW_DUT_MouseClick(object sender, MouseEventArgs e)
        {
            PN_CREATING_DUT.Visible = false;
        }

        private void PN_CLOSEBOX_SET_FAVOR_MouseClick(object sender, MouseEventArgs e)
        {
            PN_CONFIG.Visible = false;
        }

        private void BT_CLOSE_REPORT_BOX_Click(object sender, EventArgs e)
        {
            PN_REPORT_LIST_BOX.Visible = false;
        }

        /// <summary>
        /// Clamps the list selection, builds the path from PrjData.DutPath and the selected item,
        /// and returns whether the file could be opened. Only for LST_REPORT is the file also
        /// passed to Process.Start, so the shell opens it with its associated program. An empty
        /// list returns false without touching the dialog. A failed launch shows a message box, but
        /// the return value still reflects only the open check.
        /// </summary>
        private bool Select_n_open_file_in_list(ListBox LST)
        {
            bool boo_flag = true;
            bool isfile_come = false;
            Stream xx = null;

            if (LST.Items.Count > 0)
            {
                if (LST.SelectedIndex > LST.Items.Count - 1)
                {
                    LST.SelectedIndex = LST_REPORT.Items.Count - 1;
                }
                else if (LST.SelectedIndex < 0)
                {
                    LST.SelectedIndex = 0;
                }
                // Setting FileName on the dialog makes OpenFile below act on this exact path,
                // without showing the dialog.
                openFileDialog1.FileName = PrjData.DutPath + "\\" + LST.Items[LST.SelectedIndex].ToString();
                // If the check throws, the method returns false at once and nothing is launched.
                try
                {
                    xx = openFileDialog1.OpenFile();
                    xx.Close();
                    isfile_come = true;
                }
                catch (Exception)
                {
                    isfile_come = false;
                    return isfile_come;
                }
                if (isfile_come == boo_flag)
                {
                    if (LST == LST_REPORT)
                    {
                        try
                        {
                            // Process.Start with a document path lets the shell choose the program
                            // registered for that file extension.
                            Process.Start(openFileDialog1.FileName);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Cannot open file or find correct executables application");
                        }
                    }
                }             
            }
            return isfile_come;
        }

        /// <summary>
        /// The report panel is hidden only when the selected file could be opened; a failed check
        /// leaves the panel up so another item can be chosen.
        /// </summary>
        private void LST_REPORT_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            bool boo_flag = true;
            bool isfile_opend = Select_n_open_file_in_list(LST_REPORT);
            if (isfile_opend == boo_flag)
            {
                PN_REPORT_LIST_BOX.Visible = false;
            }
        }

        private void LST_REPORT_MouseHover(object sender, EventArgs e)
        {
            // The hint label is visible only while the pointer is over the report list; the leave
            // handler below hides it again.
            LB_REPORT_BOX_MSG.Visible = true;
        }

        private void LST_REPORT_MouseLeave(object sender, EventArgs e)
        {
            LB_REPORT_BOX_MSG.Visible = false;
        }

        private void PN_CLOSE_REPORT_BOX_MouseClick(object sender, MouseEventArgs e)
        {
            PN_REPORT_LIST_BOX.Visible = false;
        }

        /// <summary>
        /// Clicking the menu bar dismisses all popup panels, but not while Module1.gAtest_flag is
        /// nonzero.
        /// </summary>
        private void menuStrip1_MouseClick(object sender, MouseEventArgs e)
        {            
            if (Module1.gAtest_flag == 0)
            {
                close_my_popup();
            }
        }

        /// <summary>
        /// Always writes the elapsed time and a "PRE-CERTIFICATION - region version" caption. Only
        /// when gAtest_flag is 0 does it also rebuild the certification summary in richTextBox1.
        /// Errors from create_cert_summary_table are swallowed, leaving whatever the text box
        /// already held.
        /// </summary>
        private void create_report_ato_cert(_Certi_t CERTI_REG, string ElapsedTime, string RegStr ,string VerStr)
        {
            LB_ELAPSED_TIME_TOTAL.Text = ElapsedTime;
            // With an empty VerStr, as every caller in this file passes, the caption ends in a
            // trailing space, for example "PRE-CERTIFICATION - EU_868 ".
            TB_CURRENT_WORK.Text = "PRE-CERTIFICATION - " + RegStr + " " + VerStr;
            if (Module1.gAtest_flag == 0)
            {
                try
                {
                    create_cert_summary_table(CERTI_REG, richTextBox1);
                }
                catch (Exception)
                {
                }           
            }
        }

        /// <summary>
        /// Repaints the three performance graph panels, but skips the repaint while
        /// Module1.gTrasmitting_cmd is nonzero.
        /// </summary>
        private void invalidate_perf_graphs()
        {
            if (Module1.gTrasmitting_cmd == 0)
            {
                PN_DRAW_TPOW_CHIDX.Invalidate();
                PN_DRAW_TPOW_PIDX.Invalidate();
                PN_DRAW_PER.Invalidate();
            }
        }

        /// <summary>
        /// Enables the test-config menu and BT_PERF_CONFIG; the disable counterpart below also
        /// turns off testConfigToolStripMenuItem directly.
        /// </summary>
        private void set_perf_config_btns_true(){
            set_test_menu_cfg_enable();
            BT_PERF_CONFIG.Enabled = true;
        }

        private void set_perf_config_btns_false()
        {
            set_test_menu_cfg_disable();
            testConfigToolStripMenuItem.Enabled = false;
            BT_PERF_CONFIG.Enabled = false;
        }

        /// <summary>
        /// Maps the selected certification sub-tab to its parameter set, its elapsed time from
        /// PrjData and its region caption. The SKT and KR tabs share the caption KR_920 but use
        /// different parameter sets and elapsed times. The ALL tab takes its caption from
        /// LB_CFG_REGION. If no tab matches, nothing is shown.
        /// </summary>
        private void show_cert_summary_table()
        {
            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_EU, PrjData.EuElapsedTime, "EU_868", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_US, PrjData.UsElapsedTime, "US_915", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_SKT, PrjData.SkElapsedTime, "KR_920", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_KR, PrjData.KrElapsedTime, "KR_920", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_AU, PrjData.AsElapsedTime, "AS_923", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_IN, PrjData.InElapsedTime, "IN_865", "");
            }
            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
            {
                create_report_ato_cert(_Certi_t.CERT_PARAM_ALL, PrjData.AllElapsedTime, LB_CFG_REGION.Text, "");
            }
        }

        /// <summary>
        /// CK_SEND_CMD_2_DUT_CERTI is hidden only on the certification tab when a sub-tab other
        /// than SKT is selected; on every other main tab it is visible.
        /// </summary>
        private void set_cmd_2_dut_certi_visible()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab)
                {
                    CK_SEND_CMD_2_DUT_CERTI.Visible = true;
                }
                else
                {
                    CK_SEND_CMD_2_DUT_CERTI.Visible = false;
                }
            }
            else
            {
                CK_SEND_CMD_2_DUT_CERTI.Visible = true;
            }
        }

        /// <summary>
        /// Reconfigures the work area for the selected main tab and sub-tab. It first resets the
        /// four time labels, enables the report and utility buttons, moves PN_MFG_WINDOW off-screen
        /// and narrows PN_TIME_WIN to a width of 115. The branches for each tab then set
        /// visibility, caption, widths and elapsed time. The closing calls refresh the status bar
        /// and layout for whichever tab was chosen.
        /// </summary>
        private void show_current_work(int call_f_idx)
        {
            LB_ESTI_TIME_TOTAL.Text = "00:00:00";
            LB_ESTI_TIME_CURR_ITEM.Text = "00:00:00";

            LB_ELAPSED_TIME_TOTAL.Text = "00:00:00";
            LB_ELAPSED_TIME_CURR_ITEM.Text = "00:00:00";
            Module1.Sleep(1);
            set_craet_report_bt_enable();
            enable_util_menu_buttons();
            bool is_link_log_element_visible, boo_val;
            Point PN_MFG_WINDOW_LP, PN_DUT_PORT_CFG_LP, PN_REMOTE_PORT_CFG_LP, PN_CHAMBER_PORT_CFG_LP;
            Point PN_PWR_SUPPLY_USB_PORT_LP, PN_LABKIT_PORT_CFG_LP, PN_LINK_LOG_SIG_HEAD_LP, PN_LINK_LOG_NS_HEAD_LP;

            Size PN_TIME_WIN_SZ;

            // A Y of -1000 puts the MFG panel outside the visible client area, hiding it while its
            // Visible flag stays unchanged; the MFG branch later moves it back to (8, 3).
            PN_MFG_WINDOW.Location = new Point(5, -1000);
            PN_MFG_WINDOW.SendToBack();

            // after resize size can be changed so let me add some new calibration
            Size PN_TIME_WIN_initial_size = PN_TIME_WIN.Size;
            // Only the width is reset; the current height is kept so that a resize done elsewhere
            // is not undone. The certification branch widens the window to 175.
            PN_TIME_WIN_SZ = new Size(115, PN_TIME_WIN_initial_size.Height);
            PN_TIME_WIN.Size = PN_TIME_WIN_SZ;
            
            // The MAC command panel starts out visible on the link-log tab, or on the utility tab
            // when CB_NST_TRX contains SG or SA; later branches can still override this.
            if ((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) ||
                (((TAB_MAIN_MENU.SelectedTab == TAB_UTIL) && CB_NST_TRX.Text.Contains("SG"))) ||
                (((TAB_MAIN_MENU.SelectedTab == TAB_UTIL) && CB_NST_TRX.Text.Contains("SA"))))

            {
                is_link_log_element_visible = true;
            }
            else
            {
                is_link_log_element_visible = false;
            }
            PN_MAC_COMMAND.Visible = is_link_log_element_visible;
            PN_NST_RX_POW_FREQ.Visible = false;
            
            // Certification tab: clears and shows richTextBox1, hides the gateway result and MAC
            // title bar, widens the time window, and then rebuilds the summary through
            // show_cert_summary_table.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                richTextBox1.Clear();
                set_perf_per_pow_disable();
                PN_NST_RX_POW_FREQ.Visible = false;
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                set_cmd_2_dut_certi_visible();
                GR_GW_AUTO_REPORT_OPT.Visible = false;

                PN_TIME_WIN.Visible = true;
                PN_GW_AUTO_RESULT.Visible = false;
                PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;
                richTextBox1.Visible = true;
                GRB_CERT_OPT_TEST_CK.Visible = true;
                PN_TIME_WIN_SZ = new Size(175, PN_TIME_WIN.Size.Height);
                PN_TIME_WIN.Size = PN_TIME_WIN_SZ;

                show_cert_summary_table();
                set_cmd_2_dut_certi_visible();
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                PN_NST_RX_POW_FREQ.Visible = false;
                set_cmd_2_dut_certi_visible();
                set_craet_report_bt_enable();

                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    TB_CURRENT_WORK.Text = "PERFORMANCE - PER & TxPow : " + CB_LORAWAN_VER.Text;
                    // Controls.Add moves each panel out of its previous parent, because a control
                    // can have only one parent, so the PER parameter and RX panels appear inside
                    // this tab's containers.
                    PN_PERF_SENS_TEST_PARAM.Controls.Add(PN_PERF_PER_PARAM);
                    groupBox2.Controls.Add(PN_PERF_PER_RX);
                    PN_TIME_WIN.Visible = true;
                    richTextBox1.Visible = true;
                    PN_GW_AUTO_RESULT.Visible = false;
                    PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;
                    // A DUT named NONE disables the config button, and nothing in this branch
                    // enables it again.
                    if (PrjData.DutName.Equals("NONE")) {
                        BT_PERF_CONFIG.Enabled = false;
                    }
                    // The report title is reloaded only when no automatic test is running, a real
                    // project is loaded (its name is neither .\ nor NONE), the DUT name is set and
                    // not NONE, and the DUT combo text is not empty.
                    if (Module1.gAtest_flag == 0 && !PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE") && PrjData.DutName.Length > 0 && !PrjData.DutName.Equals("NONE") && CB_DUT_LIST.Text.Length > 0)
                
                    {
                        click_perf_test_title(Module1.gPerfTestReportSel);
                    }
                    invalidate_perf_graphs();

                    // Each performance sub-tab shows its own stored elapsed time: PER, LBT and
                    // non-regression use separate PrjData fields.
                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfPerElasedTime;

                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    // LBT sub-tab: clears the text area and keeps the MFG window off-screen; the
                    // automatic parameters for Module1.gCurLbtTestSel are loaded only while
                    // gAtest_flag is 0.
                    set_perf_per_pow_disable();
                    TB_CURRENT_WORK.Text = "PERFORMANCE - LBT";
                    richTextBox1.Clear();                    
                    PN_GW_AUTO_RESULT.Visible = false;
                    richTextBox1.Visible = true;
                    PN_TIME_WIN.Visible = true;
                    PN_MFG_WINDOW.Location = new Point(5, -1000);
                    PN_MFG_WINDOW.SendToBack();
                    if (Module1.gAtest_flag == 0)
                    {
                        set_perf_lbt_auto_params(Module1.gCurLbtTestSel);
                    }

                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfLbtElasedTime;
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    // Gateway non-regression sub-tab: the result panel is raised above the text
                    // area, and its graph and text are rebuilt by
                    // renew_gw_auto_test_graph_and_text.
                    set_perf_per_pow_disable(); 
                    TB_CURRENT_WORK.Text = "PERFORMANCE - NON-REGRESSION OF GW";
                    PN_GW_AUTO_RESULT.Visible = true;
                    PN_GW_AUTO_RESULT.BringToFront();
                    PN_TIME_WIN.Visible = true;
                    renew_gw_auto_test_graph_and_text();

                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfNonRegElasedTime;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                // Link-log tab: the signalling header goes to (0, 36) and the NS header to Y -100,
                // out of view; the utility tab below swaps these two positions.
                set_perf_per_pow_disable(); 
                PN_NST_RX_POW_FREQ.Visible = false;
                PN_MAC_COMMAND.Visible = true;

                PN_LINK_LOG_SIG_HEAD_LP = new Point(0, 36);
                PN_LINK_LOG_SIG_HEAD.Location = PN_LINK_LOG_SIG_HEAD_LP;

                PN_LINK_LOG_NS_HEAD_LP = new Point(0, -100);
                PN_LINK_LOG_NS_HEAD.Location = PN_LINK_LOG_NS_HEAD_LP;
                TB_CURRENT_WORK.Text = "LINK ANALYZER " + CB_LORAWAN_VER.Text;
                // The Visible getter also depends on the parent being shown, so the title panel is
                // raised only when the MAC panel is actually displayed.
                if (PN_MAC_COMMAND.Visible == true)
                {
                    PN_LINK_ANAL_TITLE.BringToFront();
                    PN_LINK_ANAL_TITLE.Visible = true;
                }
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = true;
                set_cmd_2_dut_certi_visible();
                PN_TIME_WIN.Visible = false;
                PN_SEND_MAC_CMD_TITLE_BAR.Visible = true;
                PN_GW_AUTO_RESULT.Visible = false;
                PN_MAC_COMMAND.Enabled = true;
                set_craet_report_bt_enable();
                richTextBox1.Visible = false;
                PN_MAC_COMMAND.Show();
                // The NST TRX combo is shown only when the DUT type label contains NON.
                CB_NST_TRX.Visible = (LB_CFG_DUT_TYPE.Text.Contains("NON")) ? true : false;
                set_mac_cmd_ch_mask_visible();
                setup_link_ana_display();
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                set_perf_per_pow_disable();
                PN_LINK_LOG_SIG_HEAD_LP = new Point(0, -100);
                PN_LINK_LOG_SIG_HEAD.Location = PN_LINK_LOG_SIG_HEAD_LP;
                
                PN_LINK_LOG_NS_HEAD_LP = new Point(0, 36);
                PN_LINK_LOG_NS_HEAD.Location = PN_LINK_LOG_NS_HEAD_LP;

                // The caption starts as FUNCTIONAL TEST, and each utility sub-tab below appends
                // its own suffix to it.
                TB_CURRENT_WORK.Text = "FUNCTIONAL TEST";
                richTextBox1.Clear();
                if (PN_MAC_COMMAND.Visible == true)
                {
                    PN_LINK_ANAL_TITLE.BringToFront();
                    PN_LINK_ANAL_TITLE.Visible = true;
                }
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                set_cmd_2_dut_certi_visible();

                PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;
                PN_GW_AUTO_RESULT.Visible = false;

                // NST sub-tab: report creation is turned off. These checks compare the CB_NST_TRX
                // text for exact equality, unlike the Contains checks at the top, so text that
                // only contains SG or SA shows the MAC panel but adds no suffix here.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    BT_CREATE_REPORT.Enabled = false;
                    PN_NST_RX_POW_FREQ.Visible = false;
                    if (CB_NST_TRX.Text.Equals("SG"))
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - NST SG";
                    }
                    if (CB_NST_TRX.Text.Equals("SA"))
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - NST SA";
                        PN_NST_RX_POW_FREQ.Visible = true;
                        // The SA frequency panel appears only when LB_RWC5020x mentions 5020M or
                        // 5020B.
                        PN_NST_SA_FREQ.Visible = ((LB_RWC5020x.Text.Contains("5020M") || LB_RWC5020x.Text.Contains("5020B"))) ? true : false;
                    }
                    PN_NST_MSG_BOX_TITLE.BringToFront();
                    PN_NST_MSG_BOX_TITLE.Visible = true;
                    richTextBox1.Visible = false;
                    PN_TIME_WIN.Visible = false;
                    PN_MFG_WINDOW.Location = new Point(5, -1000);
                    PN_MFG_WINDOW.SendToBack();
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                {
                    BT_CREATE_REPORT.Enabled = false;
                    TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - MFG";
                    richTextBox1.Visible = false;
                    PN_TIME_WIN.Visible = true;
                    PN_MFG_WINDOW.Location = new Point(8, 3);
                    PN_MFG_WINDOW.BringToFront();
                    PN_DUT_PORT_CFG.Location = new Point(450, 195);
                }
                else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT) ||
                        (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC))
                {
                    set_craet_report_bt_enable();
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - FUOTA CERTIFICATION";
                    }
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - FUOTA TEST";
                    }
                    PN_MAC_COMMAND.Visible = false;
                    richTextBox1.Visible = true;
                    PN_TIME_WIN.Visible = true;
                    richTextBox1.BringToFront();

                    PN_NST_MSG_BOX_TITLE.Visible = false;
                    PN_MFG_WINDOW.Location = new Point(5, -1000);
                    PN_DUT_PORT_CFG.Location = new Point(450, 195);

                    if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT))
                    {
                        LB_ELAPSED_TIME_TOTAL.Text = PrjData.FotcElapsedTime;
                    }
                    else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC))
                    {
                        LB_ELAPSED_TIME_TOTAL.Text = PrjData.FotrElapsedTime;
                    }
                }
        }
        else
		{
                // Any other main tab hides the time window.
                set_cmd_2_dut_certi_visible();
                PN_TIME_WIN.Visible = false;
            }
            // These calls run after every branch, so the status bar, class B image and spy control
            // match the new tab; Module1.gWaitingResize is raised only after all of them.
            set_config_display_status_bar();
            set_class_b_ping_slot_img_vis();
            resize_spy_dut_ctrl();
            Module1.gWaitingResize = 1;
        }

        /// <summary>
        /// Builds "type / region / version / CLASS / activation", removing " TEST" from the type
        /// and upper-casing the class. For example, "DEV TEST", EU868, 1.0.3, a and OTAA become
        /// "DEV / EU868 / 1.0.3 / A / OTAA". On the link-log and performance tabs, the KR, AS and
        /// CN regions append the operator, and AS and CN can add channel settings. On a main tab
        /// other than the four checked here, the label keeps its old text.
        /// </summary>
        private void set_config_display_status_bar() {
            string config_string = null;
            config_string =
                LB_CFG_DUT_TYPE.Text.Replace(" TEST", "") + " / " +
                    LB_CFG_REGION.Text + " / " + CB_LORAWAN_VER.Text + " / " +
                        LB_CFG_CLASS.Text.ToUpper() + " / " + CB_OTAA_ABP.Text;

            if ((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) || (TAB_MAIN_MENU.SelectedTab == TAB_PERF))
            {
                if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    // Region matching uses Contains on the label, so any region text that includes
                    // KR takes this branch.
                    LB_CONFIG_STAT_TEXT.Text = config_string + " / " + CB_OPERATOR.Text;
                }
                else if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    LB_CONFIG_STAT_TEXT.Text = config_string + " / " + CB_OPERATOR.Text;

                    if (!LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                    {
                        LB_CONFIG_STAT_TEXT.Text += " / CH-MODE : " + CB_AS_CH_MODE.Text + " / FOST : " + LB_CFG_AS_F_OFS.Text;
                    }
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    // For CN, an operator label containing LoRa selects the LoRa layout with its
                    // channel plan; anything else appends the CLAA mode instead.
                    if (LB_CFG_LORA_OP.Text.Contains("LoRa"))
                    {
                        LB_CONFIG_STAT_TEXT.Text = config_string + " / " + CB_OPERATOR.Text;

                        if (!LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                        {
                            LB_CONFIG_STAT_TEXT.Text += " / CH-PLAN : " + LB_CN_AS_CH_PLAN.Text;
                        }
                    }
                    else
                    {
                        LB_CONFIG_STAT_TEXT.Text = config_string + " / " + CB_OPERATOR.Text + " / MODE : " + CB_CLAA_MODE.Text;
                    }
                }
                else
                {
                    LB_CONFIG_STAT_TEXT.Text = config_string;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                LB_CONFIG_STAT_TEXT.Text = config_string;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                LB_CONFIG_STAT_TEXT.Text = config_string;
            }
        }

        /// <summary>
        /// Returns the length of the longest item text in CB_DUT_LIST, or 0 when the list is empty.
        /// </summary>
        private int get_dut_fname_max_leng() 
        {
            int i;
            int max_filename_len = 0;
            if (CB_DUT_LIST.Items.Count > 0)
            {
                for (i = 0; i < CB_DUT_LIST.Items.Count;i++)
                {
                    if (max_filename_len < CB_DUT_LIST.Items[i].ToString().Length)
                    {
                        max_filename_len = CB_DUT_LIST.Items[i].ToString().Length;
                    }
                }            
            }
            return max_filename_len;
        }

        /// <summary>
        /// Mode 0 restores the fixed 279x21 size. Any other mode widens the combo to 7 pixels per
        /// character when the longest name is over 45 characters; for example, 50 characters give a
        /// width of 350. A name of 45 characters or fewer keeps 279. The height is always 21.
        /// </summary>
        private void set_dut_list_size_normal(int mode) 
        {
            Size DUT_CB_SIZE;
            int max_fname;
            if (mode == 0)
            {
                CB_DUT_LIST.Size = new Size(279, 21);
            }
            else
            {
                max_fname = get_dut_fname_max_leng();
                if (max_fname > 45)
                {
                    DUT_CB_SIZE = new Size(max_fname * 7, 21);
                }
                else
                {
                    DUT_CB_SIZE = new Size(279, 21);
                }
                CB_DUT_LIST.Size = DUT_CB_SIZE;
            }        
        }

        /// <summary>
        /// Hides every floating popup panel and the config windows, and shrinks the DUT list back
        /// to its fixed width. Handlers such as BT_SHOW_DUT_CMD_Click call it before showing their
        /// own panel, so earlier popups are closed first.
        /// </summary>
        private void close_my_popup()
        {
            PN_CONFIG.Visible = false;
            PN_CREATING_DUT.Visible = false;
            PN_REPORT_LIST_BOX.Visible = false;
            PN_PERF_CW_INF_FREQ_SET.Visible = false;
            PN_DUT_CMD.Visible = false;
            PN_DUT_PORT_CFG.Visible = false;
            PN_REMOTE_PORT_CFG.Visible = false;
            PN_CHAMBER_PORT_CFG.Visible = false;
            PN_RWC5020A_CONTROL.Visible = false;            
            set_config_win_invisible();
            PN_GW_IP_CFG.Visible = false;
            PN_PC_REMOTE_CMD_LIST.Visible = false;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            set_dut_list_size_normal(0);
        }

        private void LST_CAPT_BMP_KeyDown(object sender, KeyEventArgs e)
        {
            KeyAction_in_list(LST_CAPT_BMP, e);
        }

        // OPEN_PROJECT
        private void BT_OPEN_PRJ_Click(object sender, EventArgs e)
        {
            ToolStripItem M = null;
            int i = 0;
            System.IO.FileInfo F = null;

            // The sender is a project-list menu item whose Text is the project file path; choosing
            // the project that is already open (TB_PROJECT_PATH plus .prj) returns at once.
            M = (ToolStripMenuItem)sender;

            if(M.Text.Equals(TB_PROJECT_PATH.Text + ".prj"))
            {
                return;
            }

            // The form stays disabled and the wait window stays up for the whole switch. Both
            // paths below remove the wait window, and the form is re-enabled and gAtest_flag
            // cleared at the end.
            this.Enabled = false;
            popup_wait_win();

            // save now
            if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
            {
                // The utility and project ini files are saved only when a real project is loaded,
                // before open_prj replaces PrjData.
                save_ini_util("rwc5020.ini");
                save_ini_prj(PrjData.PrjIniName);
                Module1.Sleep(300);
            }

            // Existence is checked with FileInfo before open_prj. After a successful open, the
            // utility ini and the recent-project list are saved again, so the new project is
            // recorded.
            F = new System.IO.FileInfo(M.Text);

            if(F.Exists)
            {
                open_prj(M.Text);

                if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
                {
                    save_ini_util("rwc5020.ini");
                    update_last_prj_list("rwc5020.ini");
                }
                remov_wait_win();
            }
            else
            {
                remov_wait_win();
                // A missing file offers to drop its entry from the project list menu; answering
                // Yes removes entries whose text equals the path and then saves the utility ini.
                DialogResult res = MessageBox.Show("Failed to open the project\nRemove the project from the list?\n\n" + M.Text, "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    for (i = 0; i < projectListToolStripMenuItem1.DropDownItems.Count; i++)
                    {
                        if (projectListToolStripMenuItem1.DropDownItems[i].ToString().Equals(M.Text))
                        {
                            projectListToolStripMenuItem1.DropDownItems.RemoveAt(i);
                        }
                    }
                    save_ini_util("rwc5020.ini");
                }
            }

            this.Enabled = true;
            Module1.gAtest_flag = 0;
        }

        private void FavorateEnvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The configuration panel opens only while no automatic test is running, after any
            // other popup has been closed.
            if (Module1.gAtest_flag == 0)
            {
                close_my_popup();
                PN_CONFIG.BringToFront();
                PN_CONFIG.Visible = true;
            }
        }

        private void RTB_SEND_CMD_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking into the command box, the log or a tab page dismisses any open popups.
            close_my_popup();
        }

        private void TAB_PERF_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void RTB_LOG_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void TAB_UTIL_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        /// <summary>
        /// On Delete, removes the selected file after a Yes/No prompt, using the same clamped
        /// selection and DutPath join as the open paths. It then reloads the list the file came
        /// from, so the deleted entry disappears. Other keys and an empty list do nothing. Only
        /// LST_REPORT and LST_CAPT_BMP are refreshed afterwards.
        /// </summary>
        private void KeyAction_in_list(ListBox LST, KeyEventArgs e)
        {
            string fname = null;
            if (e.KeyCode == Keys.Delete)
            {
                if (LST.Items.Count > 0)
                {
                    if (LST.SelectedIndex > LST.Items.Count - 1)
                    {
                        LST.SelectedIndex = LST.Items.Count - 1;
                    }
                    else if (LST.SelectedIndex < 0)
                    {
                        LST.SelectedIndex = 0;
                    }
                    fname = PrjData.DutPath + "\\" + LST.Items[LST.SelectedIndex].ToString();
                    DialogResult res = MessageBox.Show("Delete file?\n" + LST.Items[LST.SelectedIndex].ToString(), "File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        // The full path goes to Module1.del_myfile_by_fname, while the prompt
                        // above shows only the item text.
                        Module1.del_myfile_by_fname(fname);
                        if (LST == LST_REPORT)
                        {
                            update_report_list(PrjData.DutPath);
                        }
                        if (LST == LST_CAPT_BMP)
                        {
                            update_bmp_list(PrjData.DutPath);
                        }
                    }
                }
            }
        }

        private void LST_REPORT_KeyDown(object sender, KeyEventArgs e)
        {
            KeyAction_in_list(LST_REPORT, e);
        }

        /// <summary>
        /// Counts Module1.gLoraLinkTOVal down by one per tick and reports the remaining count
        /// through SetText id 1001; at 0 it shows TimeOUt and stops the timer. For example, a value
        /// of 2 shows "Left time : 1", then TimeOUt on the next tick. A value already at 0 stops on
        /// the first tick, and a negative value is not decremented and keeps the timer running.
        /// </summary>
        private void timer_lora_link_to_Tick(object sender, EventArgs e)
        {
            if (Module1.gLoraLinkTOVal > 0)
            {
                Module1.gLoraLinkTOVal--;                
            }

            if (Module1.gLoraLinkTOVal == 0)
            {
                SetText(1001, "TimeOUt");
                timer_lora_link_to.Stop();           
            }
            else
            {
                SetText(1001, "Left time : " + Module1.gLoraLinkTOVal.ToString());
                timer_lora_link_to.Start();
            }
        }

        private void BT_SHOW_DUT_CMD_Click(object sender, EventArgs e)
        {
            close_my_popup();
            // Closing the other popups first leaves the DUT command panel as the only one shown,
            // and raised above its siblings.
            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = true;        
        }
        
        private void BT_CLOSE_DUT_CMD_Click(object sender, EventArgs e)
        {
            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = false;
        }

        /// <summary>
        /// Checking opens a new Form_rmon window, mirrors the state into SharedData.CK_SHOW_RMON
        /// and starts timer_rmon. Unchecking clears the shared checkbox and stops the timer. Each
        /// check creates another Form_rmon instance.
        /// </summary>
        private void CK_SHOW_RMT_SCR_IN_LOGGING_CheckedChanged(object sender, EventArgs e)
        {
            Form_rmon form_child = null;
            if (CK_SHOW_RMT_SCR_IN_LOGGING.Checked == true)
            {
                form_child = new Form_rmon();
                form_child.Show();
                SharedData.CK_SHOW_RMON.Checked = true;
                // decimal.ToInt32 truncates toward zero, and a Windows Forms timer interval is in
                // milliseconds.
                timer_rmon.Interval = decimal.ToInt32(NUM_RMON_INTVAL.Value);
                timer_rmon.Enabled = true;
                timer_rmon.Start();
            }
            else
            {
                SharedData.CK_SHOW_RMON.Checked = false;
                timer_rmon.Stop();                
                timer_rmon.Enabled = false;
            }
        }

        /// <summary>
        /// Computes the last power of a sweep from its start, step size and step count as start
        /// minus step times (count minus 1). For example, a start of -60, a step of 2.5 and 11
        /// steps give -60 - 25 = -85.0. The result goes into STOP_VAL with one decimal place and
        /// turns red when it is below -150.
        /// </summary>
        private void set_stop_value_ato_start_step(NumericUpDown START_VAL, System.Windows.Forms.TextBox STOP_VAL) 
        {
            int i = 1;
            double stop_val_temp = 0;
            decimal pow_gap;
            decimal stop_pow_diff;
            decimal diff1;
            
            diff1 = Convert.ToDecimal(i);
            // One is subtracted because the first step sits at the start value itself, so N steps
            // span N-1 gaps.
            stop_pow_diff = NUM_PERF_SENS_STEP_NUMBER.Value - diff1;
            pow_gap = NUM_PERF_SENS_POW_STEP.Value * (stop_pow_diff);
            stop_val_temp = Convert.ToDouble(START_VAL.Value - pow_gap);

            double step_val = stop_val_temp;
            STOP_VAL.Text = step_val.ToString("F1");
            // The colour check uses the unrounded value, so a result such as -150.04, shown as
            // -150.0, is still red.
            if ((stop_val_temp) < -150)
            {
                STOP_VAL.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                STOP_VAL.ForeColor = System.Drawing.Color.Black;
            }
        }

    }
}
