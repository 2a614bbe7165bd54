/*
 * Shows the commands sent to a device under test and the responses it returns, together with the
 * current port and baud rate, and exchanges all of this with the rest of the program only through
 * static SharedData fields. Text typed into the command box is stored in SharedData.DUT_CMD_POP
 * and flagged for sending. A 250 ms timer polls SharedData, echoing outgoing commands in blue and
 * incoming responses in maroon, and empties each buffer once it is shown. Closing the form sets
 * flags for the parent form to read.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace LoRa
{
    public partial class Form_dut_ctrl : Form
    {
        public Form_dut_ctrl()
        {
            InitializeComponent();

            // These labels are filled here and refreshed again on every timer tick, so later
            // changes in SharedData still appear.
            LB_COMPORT.Text = SharedData.DUT_COMP;
            LB_BAUDRATE.Text = SharedData.DUT_BAUD;
            this.Text = "DUT Control Monitor";

        }

        //#################################################################################
        // [COMPORT] : TextBox Key-Down Event.
        //#################################################################################
        private void TB_POPUP_DUT_CTRL_CMD_KeyDown(object sender, KeyEventArgs e)
        {
            // Empty input is ignored, so a bare Enter never sets the send flag.
            if (e.KeyCode == Keys.Enter && TB_POPUP_DUT_CTRL_CMD.Text.Length > 0)
            {
                // The end-of-line string is added before storing, so both the echo below and the
                // reader of DUT_CMD_POP get the complete line.
                SharedData.DUT_CMD_POP = TB_POPUP_DUT_CTRL_CMD.Text + SharedData.DUT_EOL;

                richTextBox1.SelectionColor = Color.Blue;
                richTextBox1.AppendText(SharedData.DUT_CMD_POP);

                TB_POPUP_DUT_CTRL_CMD.Text = "";

                richTextBox1.SelectionColor = Color.Maroon;
                // The flag is set last, after DUT_CMD_POP is filled, so whoever sees the flag
                // finds the command already in place.
                SharedData.SendDutCmd_POP_Flag = 1;
            }
        }

        //#################################################################################
        // [ *** Form Timer custom event ***]
        //#################################################################################
        private void timer_cmd_shell_Tick(object sender, EventArgs e)
        {
            LB_COMPORT.Text = SharedData.DUT_COMP;
            LB_BAUDRATE.Text = SharedData.DUT_BAUD;
            //===========================================================================
            // DUT or COMM2 Tx Command Monitoring
            //===========================================================================
            if ((SharedData.SendDutCmd_Flag == 1) && (SharedData.DUT_CMD.Length > 0)) 
            {
                //=======================================
                // Tx Command
                //=======================================
                richTextBox1.SelectionColor = Color.Blue;
                // With Show time checked, the line gets the current local time in brackets as a
                // prefix, and get_current_time_mystr turns the Korean morning and afternoon
                // markers into AM and PM, e.g. "오후 3:05:10" becomes "PM 3:05:10".
                if (CK_SHOW_TIME.Checked == true)
                {
                    richTextBox1.AppendText(get_current_time_mystr("[ " + DateTime.Now.ToString() + " ] " + SharedData.DUT_CMD));
                }
                else
                {
                    richTextBox1.AppendText(get_current_time_mystr(SharedData.DUT_CMD));
                }

                // The buffer is emptied and the flag reset so the same command is not echoed again
                // on the next tick.
                SharedData.DUT_CMD = "";
                richTextBox1.ScrollToCaret();
                richTextBox1.SelectionColor = Color.Maroon;
                SharedData.SendDutCmd_Flag = 0;
            }

            //========================================
            // Rx Response
            //========================================
            if (SharedData.DUT_RSP.Length > 0)
            {
                // Any exception is swallowed, and DUT_RSP is then not cleared, so the same text is
                // tried again on the next tick.
                try
                {
                    richTextBox1.SelectionColor = Color.Maroon;
                    richTextBox1.AppendText(get_current_time_mystr(SharedData.DUT_RSP));
                    richTextBox1.ScrollToCaret();
                    richTextBox1.SelectionColor = Color.Blue;
                    SharedData.DUT_RSP = "";
                }
                catch (Exception)
                {
                }
            }
        }


        private void Form_dut_ctrl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both flags tell the parent form that this popup is no longer open.
            SharedData.DUTShellPop_Flag = 0;
            SharedData.DUTShellPopClosed_Flag = 1; // [Shared data with Parent Form]
        }


        private void BT_CLR_LOG_Click(object sender, EventArgs e)
        {
            richTextBox1.Clear();
        }

        /// <summary>
        /// Only the Korean morning and afternoon words are replaced, and all other text passes
        /// through unchanged.
        /// </summary>
        private string get_current_time_mystr(string DateStr)
        {
            Regex rgex = null;
            Regex rgex2 = null;
            string result2 = null;
            string result = null;

            rgex = new Regex("오전");
            rgex2 = new Regex("오후");

            result2 = rgex.Replace(DateStr, "AM");
            result = rgex2.Replace(result2, "PM");

            return result;
        }

        private void NUM_DUT_MON_FSIZE_ValueChanged(object sender, EventArgs e)
        {
            // The control limits values to 7 through 12 in steps of 0.5, so the font is always
            // built within that range.
            decimal font_size = NUM_DUT_MON_FSIZE.Value;

            richTextBox1.Font = new Font("Consolas", (float)font_size, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        }

        private void BT_SAVE_LOG_Click(object sender, EventArgs e)
        {
            string file_name = null;
            string result4 = null;
            string result3 = null;
            string result2 = null;
            string result = null;
            string Temp_Str = null;
            Regex rgex4 = null;
            Regex rgex3 = null;
            Regex rgex2 = null;
            Regex rgex = null;

            // An empty log shows a message instead of writing an empty file.
            if (richTextBox1.Text.Length == 0)
            {

                System.Windows.Forms.MessageBox.Show("The LOG box is empty");
            }
            else
            {
                try
                {
                    Temp_Str = DateTime.Now.ToString();
                    rgex = new Regex(":");
                    rgex2 = new Regex(" ");
                    rgex3 = new Regex("/");
                    rgex4 = new Regex("오전");
                    Regex rgex5 = new Regex("오후");

                    // Slashes, colons and spaces in the current date-time text become underscores
                    // so that the text can be used as a file name, e.g. "3:05:10" becomes
                    // "3_05_10".
                    result = rgex3.Replace(Temp_Str, "_");
                    result2 = rgex.Replace(result, "_");
                    result3 = rgex2.Replace(result2, "_");
                    result4 = rgex4.Replace(result3, "AM");
                    result = rgex5.Replace(result4, "PM");

                    file_name = "DUT_CTRL_LOG_" + result + ".txt";
                    // The relative name writes into the current working directory, and
                    // Process.Start then opens the file with the default program for .txt; any
                    // failure is silently ignored.
                    richTextBox1.SaveFile(file_name, RichTextBoxStreamType.PlainText);
                    Process.Start(file_name);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
