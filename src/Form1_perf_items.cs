/*
 * Event handlers and helpers on the main form that copy values from the performance, certification
 * and link-tab controls into shared state, and show, hide or enable panels and controls to match
 * the configured device. Most entry points first check that a project and device are loaded
 * through PrjData and CB_DUT_LIST. They then check the static flags in Module1: gAtest_flag,
 * gDisp_thread_flag and gOpeningDutDataflag. Branching depends on substring matches against the
 * label texts LB_CFG_DUT_TYPE, LB_CFG_CLASS and LB_CFG_REGION, not on stored enums. If those
 * labels change wording, the branch choices here change with them.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Stores the current receive-test values from the performance tab into testing memory,
        /// picking the saver by device type and class. It returns at once if the project name is
        /// ".\\" or "NONE", the DUT name is "NONE", or no DUT is selected in CB_DUT_LIST. The same
        /// guard recurs in many methods below. Nothing is saved unless TAB_PERF is the selected tab
        /// and gAtest_flag is 0.
        /// </summary>
        private void save_perf_rx1_curr_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (Module1.gAtest_flag == 0)
                {
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        // The class checks run in order B, then C, then a fallback. Any END DEVICE
                        // whose class text contains neither "Class B" nor "Class C" uses the RX1
                        // saver, including Class A or an unrecognized label.
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            save_edt_per_ping_value_to_testing_mem();
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            save_edt_per_rxc_value_to_testing_mem();
                        }
                        else
                        {
                            save_edt_per_rx1_value_to_testing_mem();
                        }
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    {
                        save_gwt_per_value_to_testing_mem();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the RX2 settings for END DEVICE types only; gateways and other types leave memory
        /// unchanged. Uses the same project, tab and gAtest_flag guards as the RX1 saver.
        /// </summary>
        private void save_perf_rx2_curr_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (Module1.gAtest_flag == 0)
                {
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        // The RX2 frequency is saved before the RX2 test values, and this order is
                        // kept as written.
                        save_rx2_freq_to_mem_in_perftab();
                        save_edt_per_rx2_value_to_testing_mem();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the end-device transmit power values under the same guards. A gateway or any other
        /// device type saves nothing here.
        /// </summary>
        private void save_perf_curr_edt_pow_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (Module1.gAtest_flag == 0)
                {
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        save_edt_txpow_value_to_testing_mem();
                    }
                }
            }
        }

        /// <summary>
        /// For a GATEWAY, copies the power limit numerics into the Module1 gateway criteria fields.
        /// It converts decimal to double, so later readers of those fields see doubles, not the
        /// decimal control values.
        /// </summary>
        private void save_perf_curr_gwt_pow_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (Module1.gAtest_flag == 0)
                {
                    if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    {
                        Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX = (double)NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                        Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN = (double)NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the text of the RX1 label matching idx (0 to 7) into gLB_CLICKED_DR. Any idx
        /// outside 0 to 7 matches no branch and leaves gLB_CLICKED_DR unchanged. The checks are
        /// separate ifs, but at most one can match.
        /// </summary>
        private void click_perf_rx1_perf_item(int idx)
        {
            if (idx == 0)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
            }
            if (idx == 1)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;
            }
            if (idx == 2)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;
            }
            if (idx == 3)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;
            }
            if (idx == 4)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;
            }
            if (idx == 5)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;
            }
            if (idx == 6)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;
            }
            if (idx == 7)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;
            }
        }

        /// <summary>
        /// Click handler for the first RX1 label; the seven handlers after it follow the same
        /// pattern. Besides the project guard, it ignores the click while gDisp_thread_flag,
        /// gOpeningDutDataflag or gAtest_flag is nonzero.
        /// </summary>
        private void LB_PERF_RX1_DR0_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // The clicked label's text is recorded before rx1_perf_dr_click runs, so that call
            // already sees the new gLB_CLICKED_DR text.
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;

            // RX1 labels pass their own index 0 to 7 as the first argument and 0 as the second.
            // For example, DR5 passes (5, 0).
            rx1_perf_dr_click(0, 0);

            // gPerfPerTestItemIdx is read only after the click call returns, so any index that
            // call stores is the one whose result is shown.
            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR1_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;

            // Index 1, second argument 0, in the RX1 numbering.
            rx1_perf_dr_click(1, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR2_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;

            // Index 2 in the RX1 range 0 to 7.
            rx1_perf_dr_click(2, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR3_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;

            // Index 3 in the RX1 range.
            rx1_perf_dr_click(3, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR4_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;

            // Index 4 in the RX1 range.
            rx1_perf_dr_click(4, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR5_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;

            // Index 5 in the RX1 range.
            rx1_perf_dr_click(5, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR6_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;

            // Index 6 in the RX1 range.
            rx1_perf_dr_click(6, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX1_DR7_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;

            // Index 7 is the last RX1 index. RX2 indices continue from 8.
            rx1_perf_dr_click(7, 0);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }


        /// <summary>
        /// Click handler for the first RX2 label, with the same four guards as the RX1 handlers.
        /// RX2 labels use indices 8 to 15, which is 8 plus the label's number, and pass 1 as the
        /// second argument to rx2_perf_dr_click.
        /// </summary>
        private void LB_PERF_RX2_DR0_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 8 equals 8 + 0 for DR0.
            rx2_perf_dr_click(8, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR1_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 9 equals 8 + 1 for DR1.
            rx2_perf_dr_click(9, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR2_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 10 equals 8 + 2 for DR2.
            rx2_perf_dr_click(10, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR3_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 11 equals 8 + 3 for DR3.
            rx2_perf_dr_click(11, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR4_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 12 equals 8 + 4 for DR4.
            rx2_perf_dr_click(12, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR5_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 13 equals 8 + 5 for DR5.
            rx2_perf_dr_click(13, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR6_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 14 equals 8 + 6 for DR6.
            rx2_perf_dr_click(14, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        private void LB_PERF_RX2_DR7_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            if (Module1.gOpeningDutDataflag != 0)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            // Index 15 equals 8 + 7 for DR7, the last one.
            rx2_perf_dr_click(15, 1);

            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
        }

        /// <summary>
        /// Shows the DUT port configuration panel with no project or flag checks, so it opens even
        /// when nothing is loaded.
        /// </summary>
        private void LB_DUT_PORT_NAME_Click(object sender, EventArgs e)
        {
            PN_DUT_PORT_CFG.Visible = true;
        }

        /// <summary>
        /// Lets the user pick a command text file and loads it, but only while gAtest_flag is 0.
        /// Otherwise the menu item does nothing.
        /// </summary>
        private void loadUserCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                OpenFileDialog pXmlOfd;

                // Any open popup is closed before the file dialog appears.
                close_my_popup();

                try
                {
                    pXmlOfd = new OpenFileDialog
                    {
                        DefaultExt = "txt",
                        Filter = "Command file|*.txt",
                        Title = "select a Commands File",
                        FileName = TB_UTIL_RMT_FNAME.Text
                    };

                    DialogResult result = pXmlOfd.ShowDialog();

                    // Cancel or close leaves the loaded commands, DutCtrlFname and the command
                    // panel unchanged.
                    if (result == DialogResult.OK) // Test result.
                    {
                        // The file is loaded before its path is stored. If load_dut_ctrl_file
                        // throws, DutCtrlFname keeps its old value, the panel stays hidden, and
                        // the catch shows the exception text.
                        load_dut_ctrl_file(pXmlOfd.FileName);
                        PrjData.DutCtrlFname = pXmlOfd.FileName;
                        PN_DUT_CMD.BringToFront();
                        PN_DUT_CMD.Visible = true;
                    }
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the performance summary table into richTextBox1, then clears the clipboard. It
        /// does nothing while gAtest_flag or gDisp_thread_flag is nonzero.
        /// </summary>
        private void process_show_perf_summary_table()
        {
            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag != 0)
            {
                return;
            }

            create_perf_summary_table(richTextBox1);

            // Pauses through Module1.Sleep(100) between building the table and clearing the
            // clipboard.
            Module1.Sleep(100);

            try
            {
                // Clipboard.Clear can throw ExternalException when another process holds the
                // clipboard. The empty catch lets the method finish normally in that case.
                Clipboard.Clear();   // clear
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the summary table when the sensitivity title is clicked. Unlike the project guard
        /// in the save methods, this guard also rejects an empty DUT name.
        /// process_show_perf_summary_table then checks gAtest_flag and gDisp_thread_flag again.
        /// </summary>
        private void LB_PERF_SENS_TITLE_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                return;
            }

            if (Module1.gAtest_flag != 0)
            {
                return;
            }

            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            process_show_perf_summary_table();
        }

        /// <summary>
        /// Brings the tester-control panel to the front every time, but only makes it visible when
        /// gAtest_flag is 0.
        /// </summary>
        private void cONNECTRWC5020AToolStripMenuItem_Click(object sender, EventArgs e)
        {           
            PN_RWC5020A_CONTROL.BringToFront();

            if (Module1.gAtest_flag == 0)
            {
                PN_RWC5020A_CONTROL.Visible = true;
            }
        }

        /// <summary>
        /// The close icon only hides the panel when gAtest_flag is 0. During a test the panel is
        /// still raised to the front and stays visible.
        /// </summary>
        private void ICO_CLOSE_RWC5020A_CONCTROL_Click(object sender, EventArgs e)
        {
            PN_RWC5020A_CONTROL.BringToFront();

            if (Module1.gAtest_flag == 0)
            {
                PN_RWC5020A_CONTROL.Visible = false;
            }
        }

        /// <summary>
        /// Same behaviour as the close icon: always raised, hidden only outside a test.
        /// </summary>
        private void BT_CLOSE_RWC5020_PN_Click(object sender, EventArgs e)
        {
            PN_RWC5020A_CONTROL.BringToFront();

            if (Module1.gAtest_flag == 0)
            {
                PN_RWC5020A_CONTROL.Visible = false;
            }
        }

        /// <summary>
        /// Shows the tester-control panel after closing popups, with no gAtest_flag check. So this
        /// label can open the panel during a test.
        /// </summary>
        private void label_serial_Click(object sender, EventArgs e)
        {
            PN_RWC5020A_CONTROL.BringToFront();
            close_my_popup();
            PN_RWC5020A_CONTROL.Visible = true;
        }

        /// <summary>
        /// Opens the tester-control panel docked near the form's right edge, only when gAtest_flag
        /// is 0 and the panel is not already visible. A second click while it is open changes
        /// nothing.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (PN_RWC5020A_CONTROL.Visible == false)
                {
                    close_my_popup();
                    PN_RWC5020A_CONTROL.BringToFront();
                    Point pos = PN_RWC5020A_CONTROL.Location;
                    // Keeps the panel's current Y and sets X to the form width minus 260. For
                    // example, a 1280-pixel-wide form puts the panel at X = 1020.
                    Point test = new Point(this.Size.Width - 260, pos.Y);
                    PN_RWC5020A_CONTROL.Location = test;
                    PN_RWC5020A_CONTROL.Visible = true;
                }
            }
        }

        /// <summary>
        /// Sets which LinkADR channel-mask controls are usable from the device type and region
        /// labels, then rebuilds the slot options. Any exception in these steps, including in
        /// listup_class_option, ends with one fixed message box.
        /// </summary>
        private void set_mac_cmd_ch_mask_visible()
        {
            try
            {
                // Substring match, so "END DEVICE" and any other type text containing "END" take
                // this branch.
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    // Regions whose label contains "US", "AU" or "CN" hide the transmit-power
                    // channel-mask panel and enable both mask controls for all three MAC entries.
                    // PN_CH_GRP_ITEM is not touched on this path.
                    if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                    {
                        PN_PERF_TXPOW_CHMASK.Visible = false;
                        
                        MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_1_LINKADR_NUM_CH_MASK.Enabled = true;

                        MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_2_LINKADR_NUM_CH_MASK.Enabled = true;
                        
                        MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_3_LINKADR_NUM_CH_MASK.Enabled = true;

                    }
                    else
                    {
                        // Other regions show the channel-mask panel and hide the channel group.
                        // Only the channel-mask numerics stay enabled, because the mask-control
                        // numerics are disabled.
                        PN_PERF_TXPOW_CHMASK.Visible = true;
                        
                        PN_CH_GRP_ITEM.Visible = false;

                        MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_1_LINKADR_NUM_CH_MASK.Enabled = true;

                        MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_2_LINKADR_NUM_CH_MASK.Enabled = true;

                        MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_3_LINKADR_NUM_CH_MASK.Enabled = true;

                    }
                }
                else
                {
                    // Non-end-device types hide the channel group and disable all six LinkADR mask
                    // numerics.
                    PN_CH_GRP_ITEM.Visible = false;
                    
                    MAC_1_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = false;
                    
                    MAC_2_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = false;
                    
                    MAC_3_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = false;
                }

                listup_class_option();
            }
            catch (Exception)
            {
                MessageBox.Show("set_mac_cmd_ch_mask_visible() error");
            }
        }
        /// <summary>
        /// Refills the MAC-response and downlink slot choices from the device type and class
        /// labels, then calls system_set_key_enable_ato_eui on every path.
        /// </summary>
        private void listup_class_option()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                // Both combo lists are cleared first, so if the class text contains none of "Class
                // A", "Class B" or "Class C", CB_PROT_DL_SLOT stays empty.
                CB_PROT_MAC_RSP_SLOT.Items.Clear();
                CB_PROT_DL_SLOT.Items.Clear();

                // For end devices the MAC-response slot always offers RX1 and RX2 and starts on
                // RX1, whatever the class.
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX1");
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX2");
                CB_PROT_MAC_RSP_SLOT.SelectedIndex = 0;
                CB_PROT_MAC_RSP_SLOT.Text = "RX1";

                // Class A is checked first, so a label containing both "Class A" and another class
                // text takes this branch. Only Class A shows the downlink-slot group, with both
                // RX1 and RX2 offered.
                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    CB_PROT_DL_SLOT.Items.Add("RX1");
                    CB_PROT_DL_SLOT.Items.Add("RX2");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "RX1";

                    GR_LINK_DL_SLOT.Visible = true;
                    LB_MAC_CMD_DL_SLOT.Text = "";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    CB_PROT_DL_SLOT.Items.Add("PING");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "PING";

                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    CB_PROT_DL_SLOT.Items.Add("RXC");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "RXC";

                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }

            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
            {
                GR_LINK_DL_SLOT.Visible = false;
            }

            system_set_key_enable_ato_eui();
        }

        /// <summary>
        /// Enables the nine certification and utility configuration buttons, but only when a
        /// project and DUT are loaded. Otherwise they keep their current state.
        /// </summary>
        private void gui_set_cert_config_btns_true()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            BT_EU_CERTI_CONFIG.Enabled = true;
            BT_US_CERTI_CONFIG.Enabled = true;
            BT_AS_CERTI_CONFIG.Enabled = true;
            BT_KR_CERTI_CONFIG.Enabled = true;
            BT_SK_CERTI_CONFIG.Enabled = true;
            BT_IN_CERTI_CONFIG.Enabled = true;
            BT_UTIL_MFG_CFG.Enabled = true;
            BT_UTIL_LBT_CFG.Enabled = true;
            BT_ALL_CERTI_CONFIG.Enabled = true;
        }

        /// <summary>
        /// Disables the same nine buttons. There is no project guard, so this always takes effect.
        /// </summary>
        private void gui_set_cert_config_btns_false()
        {
            BT_EU_CERTI_CONFIG.Enabled = false;
            BT_US_CERTI_CONFIG.Enabled = false;
            BT_AS_CERTI_CONFIG.Enabled = false;
            BT_KR_CERTI_CONFIG.Enabled = false;
            BT_SK_CERTI_CONFIG.Enabled = false;
            BT_IN_CERTI_CONFIG.Enabled = false;
            BT_UTIL_MFG_CFG.Enabled = false;
            BT_UTIL_LBT_CFG.Enabled = false;
            BT_ALL_CERTI_CONFIG.Enabled = false;
        }

        /// <summary>
        /// Enables the test-config menu item only when a project and a non-empty DUT name are
        /// loaded. Otherwise the item keeps its current state.
        /// </summary>
        private void set_test_menu_cfg_enable()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            testConfigToolStripMenuItem.Enabled = true;

        }

        /// <summary>
        /// Behind the same guard, so without a loaded project the menu item is not disabled either.
        /// </summary>
        private void set_test_menu_cfg_disable()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            testConfigToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Re-applies the mode-dependent GUI setup when a device ini is loaded. It does nothing if
        /// DutIniName is "NONE". The calls run in a fixed order: save frequencies, refresh the
        /// performance-tab visibility, rebuild the class options, set up MAC command options and
        /// region channel info.
        /// </summary>
        private void act_tester_mode_ato_sel()
        {
            // Minimum uplink intervals for the NUM_GWT_UL_INTEVAL control: 5 for end devices, 10
            // for gateways.
            int UL_Interval_Min1 = 5;
            int UL_Interval_Min2 = 10;

            if (!PrjData.DutIniName.Equals("NONE"))
            {
                save_variable_freq();
                
                show_ch_mask_and_rx2_freq_vis_in_perftab();

                setup_test_item_vis_ato_class_n_mode_in_perftab();

                listup_class_option();

                setup_mac_cmd_send_opt_in_linktab();

                setup_region_ch_info();

                // The graph and text refresh needs a loaded project and DUT. The setup calls above
                // run without that check.
                if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE") && PrjData.DutName.Length != 0 && !PrjData.DutName.Equals("NONE") && CB_DUT_LIST.Text.Length != 0)
                {
                    perf_renew_per_tested_graph_and_text();
                }
                   
                // The interval limits are set only while the performance tab is selected. On
                // another tab the control keeps its previous Minimum.
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                    {
                        setup_cfg_win_params_and_pos();
                        // For end devices the Minimum is lowered to 5. A current value above 5 is
                        // kept.
                        NUM_GWT_UL_INTEVAL.Minimum = UL_Interval_Min1;
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    {
                        setup_cfg_win_params_and_pos();

                        // For gateways the value is raised to 10 before the Minimum becomes 10, so
                        // a value of 7 ends as 10. A value of 15 is left alone.
                        if (NUM_GWT_UL_INTEVAL.Value < UL_Interval_Min2)
                        {
                            decimal tmp = (decimal)UL_Interval_Min2;
                            NUM_GWT_UL_INTEVAL.Value = tmp;
                            
                        }
                        
                        NUM_GWT_UL_INTEVAL.Minimum = UL_Interval_Min2;
                    }
                }

                // Runs whenever a device ini is loaded, regardless of the selected tab.
                show_current_work(6);
            }
        }

        /// <summary>
        /// Shows the EU parameter panel for tree items 3 and 4 and fills it from the Module1 EU
        /// values. Any other idx moves the panel away.
        /// </summary>
        private void setup_eu_certi_test_params(int idx)
        {
            if (3 == idx || 4 == idx)
            {
                // The title reads TREE_CERTI_EU_TC.Nodes[0].Nodes[idx]. That node must exist, or
                // the collection throws an index exception. The tree is not read for other idx
                // values.
                LB_EU_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_EU_TC.Nodes[0].Nodes[idx].Text + "]";
                if (3 == idx)
                {
                    LB_EU_CERT_PARAM_SUB.Text = "4.1.c-DownLink Error Rate";
                }
                if (4 == idx)
                {
                    LB_EU_CERT_PARAM_SUB.Text = "5.9.a,b,c-RX1, RX2 Receive Window Test";
                }

                // Each Module1 value is cast to decimal before being assigned. NumericUpDown.Value
                // throws ArgumentOutOfRangeException if the value lies outside the control's
                // Minimum and Maximum.
                decimal tmp = (decimal)Module1.EU_CERTI_RX12_TARGET_PER;
                NUM_EU_PARAM_RX_TARGET_PER.Value = tmp;

                tmp = (decimal)Module1.EU_CERTI_RX12_TARGET_POW;
                NUM_EU_PARAM_RX_TARGET_POW.Value = tmp;

                tmp = (decimal)Module1.EU_CERTI_RX12_PACKET_NUM;
                NUM_EU_PARAM_RX_PACKET_NUM.Value = tmp;

                // Y = 22 places the panel in view.
                Point temp = new Point(20, 22);
                PN_EU_CERTI_PARAM.Location = temp;
            }
            else
            {
                // Y = -300 puts the panel above the visible area instead of changing Visible,
                // which is how it is hidden.
                Point temp = new Point(20, -300);
                PN_EU_CERTI_PARAM.Location = temp;
            }
        }

        /// <summary>
        /// Fills or hides the IN parameter panel by tree index. Cases 2, 10 and 11 show it with the
        /// Module1 IN values, and every other index moves it off-screen.
        /// </summary>
        private void setup_in_certi_test_params(int idx)
        {
            // The title is read before the switch, so every idx passed in, including those that
            // hide the panel, must be a valid child of Nodes[0].
            LB_IN_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_IN_TC.Nodes[0].Nodes[idx].Text + "]";

            switch (idx)
            {
                case 2:
                case 10:
                case 11:

                    // temp is declared inside the first case section but is in scope for the whole
                    // switch block. That is why the default section assigns it instead of
                    // declaring it again.
                    Point temp = new Point(4, 22);
                    PN_IN_CERTI_PARAM.Location = temp;

                    // Same decimal conversion and NumericUpDown range limits as in the EU version.
                    decimal tmp = (decimal)Module1.IN_CERTI_RX12_TARGET_PER;
                    NUM_IN_PARAM_RX_TARGET_PER.Value = tmp;

                    tmp = (decimal)Module1.IN_CERTI_RX12_TARGET_POW;
                    NUM_IN_PARAM_RX_TARGET_POW.Value = tmp;

                    tmp = (decimal)Module1.IN_CERTI_RX12_PACKET_NUM;
                    NUM_IN_PARAM_RX_PACKET_NUM.Value = tmp;

                    break;
                default:
                    // Same off-screen position as the EU panel, with X = 20 rather than the 4 used
                    // when shown.
                    temp = new Point(20, -300);
                    PN_IN_CERTI_PARAM.Location = temp;
                    break;
            }
        }
    }
}
