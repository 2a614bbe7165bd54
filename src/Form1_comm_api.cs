/*
 * Connects this form's controls to the remote device and its log files. SetText routes a text
 * string to an output box, a numeric flag picking the box, and moves the call onto the UI thread
 * when needed. Small wrappers build command strings from raw signed-byte strings and numbers, send
 * them through query_remote_cmd and parse int or float replies. Other methods handle a serial
 * query, the Manual menu, the gateway UDP listener and the device IP endpoint, PC-to-device time
 * sync, clearing logs, and a start/stop link-log file shared through swLaDump and
 * Module1.gLaDumpFlag.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1
    {
        /// <summary>
        /// Appends and then puts the caret at the end before scrolling, so the newest text stays in
        /// view. Like every caller of it in this file, it touches the control directly and must run
        /// on the UI thread, which SetText ensures.
        /// </summary>
        private void add_rtb_text_and_scroldown(RichTextBox RTB, string text)
        {
            RTB.AppendText(text);
            // scroll it automatically 
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
        }

        /// <summary>
        /// Same append without ScrollToCaret: the caret still moves to the end, so a SelectionColor
        /// set before the next append applies to the new text, but the visible part of the box does
        /// not move.
        /// </summary>
        private void add_rtb_text_no_scroll(RichTextBox RTB, string text)
        {
            RTB.AppendText(text);
            RTB.SelectionStart = RTB.Text.Length;
        }

        /// <summary>
        /// Single output point for the form: flag picks the target control and how text is added,
        /// and str is the text, or for flag 1021 a file path.
        /// </summary>
        private void SetText(int flag, string str)
        {
            String LogStr;
            int _flag = flag;
            LogStr = str;

            // InvokeRequired on richTextBox1 decides for every target control here. From a worker
            // thread the method calls itself again through Invoke, which blocks until the UI
            // thread has run the switch below.
            if (richTextBox1.InvokeRequired)
            {

                SetTextDelegate d = new SetTextDelegate(SetText);
                // The boxed arguments must keep the order of SetText's own parameters, int flag
                // then string str, or Invoke fails at run time.
                object[] buf = new object[2];
                buf[0] = flag;
                buf[1] = str;

                this.Invoke(d, buf);
            }
            else
            {
                // The switch has no default, so a flag not listed here is ignored and the text is
                // dropped.
                switch (_flag)
                {
                    case 1001:
                        // 1001 replaces the status box text rather than appending to it.
                        TB_STATUS.Text = str;
                        break;
                    case 1022:
                        add_rtb_text_and_scroldown(RTB_RSP_FROM_DUT, str);
                        break;
                    case 1015:
                        add_rtb_text_and_scroldown(RTB_TMP, str);
                        // 1015 writes the same text to two boxes, RTB_TMP and then richTextBox1.
                        add_rtb_text_and_scroldown(richTextBox1, str);
                        break;
                    case 1016:
                        add_rtb_text_and_scroldown(RTB_LOG, str);
                        // Each 1016 append is followed by trimming RTB_LOG to the line limit set
                        // in NUM_LINK_MAX_LINE, so the limit can be changed while logging runs.
                        Module1.limit_rtb_lines(RTB_LOG, (int)NUM_LINK_MAX_LINE.Value);
                        break;
                    case (2001):
                        add_rtb_text_and_scroldown(RTB_SUMMARY, str);
                        break;
                    case (2000):
                        add_rtb_text_and_scroldown(RTB_TMP, str);
                        break;
                    case 1000:
                        add_rtb_text_and_scroldown(richTextBox1, str);
                        break;
                    case 1101:
                        add_rtb_text_and_scroldown(RTB_GW_JSON_LOG, str);
                        // With gAtest_flag at 1 the user's NUM_NRT_MAX_LINE value is the limit;
                        // otherwise the control's Maximum is used, the largest limit that control
                        // allows.
                        if(Module1.gAtest_flag == 1)
                            Module1.limit_rtb_lines(RTB_GW_JSON_LOG, (int)NUM_NRT_MAX_LINE.Value);
                        else
                            Module1.limit_rtb_lines(RTB_GW_JSON_LOG, (int)NUM_NRT_MAX_LINE.Maximum);
                        break;
                    case 1012:
                        // 1012 feeds the spy window only while gLinkMessageLog_Flag is 0; with any
                        // other value the text is dropped.
                        if (Module1.gLinkMessageLog_Flag == 0)
                            add_rtb_text_and_scroldown(RTB_SPY, str);
                        break;
                    case (1103):
                        add_rtb_text_and_scroldown(RTB_GW_TESTING_LOG, str);
                        break;
                    case (1104):
                        // 1104 appends to the same box as 1103 but neither moves the caret nor
                        // scrolls.
                        RTB_GW_TESTING_LOG.AppendText(str);
                        break;
                    case (1023):
                        add_rtb_text_and_scroldown(RTB_TX_POW_TBL, str);
                        break;
                    case (1024):
                        add_rtb_text_and_scroldown(RTB_RMT_CMD_LIST, str);
                        break;
                    case (1025):
                        add_rtb_text_and_scroldown(RTB_MFG, str);
                        break;
                    case (1105):
                        add_rtb_text_and_scroldown(RTB_MY, str);
                        break;
                    case (1020):
                        // The colour comes from the first keyword found in this order and is set
                        // before the append so the new text takes it. For example "CONF:X #note"
                        // is blue, because CONF: is tested before "#"; text with no keyword is
                        // black.
                        if (str.Contains("CONF:"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Blue;
                        }
                        else if (str.Contains("EXEC:"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Purple;
                        }
                        else if (str.Contains("READ:"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Green;
                        }
                        else if (str.Contains("#"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Lavender;
                        }
                        else if (str.Contains("START_FOR"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Orange;
                        }
                        else if (str.Contains("END_FOR"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Orange;
                        }
                        else if (str.Contains("SLEEP"))
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Gray;
                        }
                        else
                        {
                            RTB_SEND_CMD.SelectionColor = Color.Black;
                        }
                        add_rtb_text_and_scroldown(RTB_SEND_CMD, str);
                        break;
                    case (1019):
                        // Checks a shorter keyword list in its own order, with START_FOR before
                        // "#", and falls back to blue instead of black.
                        if (str.Contains("START_FOR"))
                        {
                            RTB_DUT_CMD_WIN.SelectionColor = Color.Orange;
                        }
                        else if (str.Contains("#"))
                        {
                            RTB_DUT_CMD_WIN.SelectionColor = Color.Lavender;
                        }
                        else if (str.Contains("END_FOR"))
                        {
                            RTB_DUT_CMD_WIN.SelectionColor = Color.Orange;
                        }
                        else if (str.Contains("SLEEP"))
                        {
                            RTB_DUT_CMD_WIN.SelectionColor = Color.Gray;
                        }
                        else
                        {
                            RTB_DUT_CMD_WIN.SelectionColor = Color.Blue;
                        }
                        add_rtb_text_and_scroldown(RTB_DUT_CMD_WIN, str);
                        break;
                    // 1021 reads str as the path of a rich-text file. It loads the file into
                    // RTB_TMP, copies all of it to the clipboard, then pastes into richTextBox1.
                    // Load errors are ignored, and the copy and paste steps run only when RTB_TMP
                    // holds text.
                    case (1021):
                        try
                        {
                            try
                            {
                                RTB_TMP.LoadFile(str, RichTextBoxStreamType.RichText);
                            }
                            catch (Exception)
                            {

                            }

                            if (RTB_TMP.Text.Length > 0)
                            {
                                RTB_TMP.SelectAll();
                                RTB_TMP.Copy();
                            }
                            
                        }
                        catch (Exception)
                        {

                        }


                        try
                        {
                            if (RTB_TMP.Text.Length > 0)
                            {
                                // Module1.Sleep(50) runs between the Copy above and this Paste;
                                // paste errors are swallowed.
                                Module1.Sleep(50);
                                richTextBox1.Paste();
                            }
                        }
                        catch (Exception)
                        {

                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Shows the Class B title and chart only when LB_CFG_CLASS contains "Class B", and hides
        /// both in every other case.
        /// </summary>
        private void set_class_b_ping_slot_img_vis()
        {
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                LB_CLASSB_TIME_TITLE.Visible = true;
                PB_CLASSB_TIME_CHART.Visible = true;
            }
            else
            {
                LB_CLASSB_TIME_TITLE.Visible = false;
                PB_CLASSB_TIME_CHART.Visible = false;
            }
        }
        /// <summary>
        /// new string(sbyte*) reads the bytes up to the first zero using the system's default ANSI
        /// code page. The pointer must point at a zero-terminated buffer that stays valid for the
        /// call. The reply is discarded.
        /// </summary>
        unsafe private void send_remote_cmd(SByte* cmd, UInt16 hci_timeout) // 08.18
        {
            query_remote_cmd(new string(cmd), hci_timeout);
        }
        /// <summary>
        /// Adds one space and the integer as text, e.g. "CONF:X" with 5 is sent as "CONF:X 5"; the
        /// empty string adds nothing.
        /// </summary>
        unsafe private void send_remote_cmd_with_integer(SByte* cmd, int value, UInt16 hci_timeout) // 08.18
        {
            int _value = value;

            query_remote_cmd(new string(cmd) + " " + "" + _value.ToString(), hci_timeout);
        }
        /// <summary>
        /// "F4" always gives four decimals in the current culture, e.g. 1.5 is sent as "1.5000", or
        /// "1,5000" where the culture uses a decimal comma.
        /// </summary>
        unsafe private void send_remote_cmd_with_float(SByte* cmd, double value, UInt16 hci_timeout) // 08.18
        {
            double _value = value;

            query_remote_cmd(new string(cmd) + " " + "" + _value.ToString("F4"), hci_timeout);
        }
        /// <summary>
        /// Returns the parsed reply or 0. It gives 0 when the query throws, when the reply is empty
        /// and when it is not an integer, so a reply of "0" cannot be told apart from a failure.
        /// int.Parse accepts leading and trailing whitespace: " 42\r\n" gives 42, and "OK" gives 0.
        /// </summary>
        unsafe private int get_rsp_int_remote_cmd(SByte* cmd, UInt16 hci_timeout) // 08.18
        {
            String myStr = null;
            int res = 0;
            myStr = "";

            try
            {
                myStr = query_remote_cmd(new string(cmd), hci_timeout);
            }
            catch (Exception)
            {
            }

            try
            {
                if (myStr.Length > 0)
                {
                    res = int.Parse(myStr);
                }
                else
                {
                    res = 0;
                }
            }
            catch (Exception)
            {
            }

            return res;
        }
        /// <summary>
        /// Float form of the method above: the reply is parsed as a double in the current culture,
        /// then narrowed, so "3.25" gives 3.25f. Errors and empty replies give 0.
        /// </summary>
        unsafe private float get_rsp_flt_remote_cmd(SByte* cmd, UInt16 hci_timeout) // 08.18
        {
            String myStr = null;
            float res = 0;
            myStr = "";

            try
            {
                myStr = query_remote_cmd(new string(cmd), hci_timeout);
            }
            catch (Exception)
            {
            }

            try
            {
                if (myStr.Length > 0)
                {
                    res = (float)double.Parse(myStr);
                }
                else
                {
                    res = 0;
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Decides whether a command's reply is echoed to the spy window through SetText flag 1012;
        /// the empty branches mean "do not echo". Which commands are held back depends on the
        /// selected tab.
        /// </summary>
        private void set_show_hide_spy_text(string CmdStr, string myStr)
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI ||
                TAB_MAIN_MENU.SelectedTab == TAB_PERF ||
                TAB_MAIN_MENU.SelectedTab == TAB_UTIL ||
                TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                // On these four tabs more commands are held back. For example, a reply to
                // "READ:RF:RX_GAIN?" is not logged while TAB_PERF is shown, but it is logged on
                // any other tab.
                if (CmdStr.Contains("READ:RF:RX_GAIN"))
                {

                }
                else
                {

                    if (CmdStr.Contains("LINK_MSG?") ||
                        CmdStr.Contains("LINK_CMD?"))
                    {

                    }
                    else if (CmdStr.Contains(":DEBUG_MSG") ||
                        CmdStr.Contains(":SYSTEM:OPTION"))
                    {

                    }
                    else if (CmdStr.Contains("SYSTEM:OPTION"))
                    {

                    }
                    else if (CmdStr.Contains("CERT:ITEM"))
                    {

                    }
                    else if (CmdStr.Contains("INFO:SYS_TIME"))
                    {

                    }
                    else
                    {
                        SetText(1012, myStr);
                    }
                }
            }
            else
            {


                // On other tabs only SYSTEM:OPTION, CERT:ITEM and INFO:SYS_TIME replies are held
                // back, so replies to LINK_MSG? and LINK_CMD? are echoed here.
                if (CmdStr.Contains("SYSTEM:OPTION"))
                {

                }
                else if (CmdStr.Contains("CERT:ITEM"))
                {

                }
                else if (CmdStr.Contains("INFO:SYS_TIME"))
                {

                }
                else
                {
                    SetText(1012, myStr);
                }
            }
        }
        

        /// <summary>
        /// Timer poll of the device's MAC send status. gSetMacCmd_1_Flag is 1 for the length of the
        /// query and reset to 0 after it. An IDLE reply restores the SEND button, enables the
        /// script button and stops this timer; BUSY only colours the button.
        /// </summary>
        private void timer_mac_cmd_stat_Tick(object sender, EventArgs e)
        {
            String res;
            Module1.gSetMacCmd_1_Flag = 1;
            res = "";
            res = query_remote_cmd("READ:LINK:MAC_SEND_STATUS?", 3000);

            // An empty reply, or one holding neither IDLE nor BUSY, changes nothing and the timer
            // keeps polling on its next tick.
            if (res.Length > 0)
            {
                if (res.Contains("IDLE"))
                {
                    BT_MAC_SEND.Text = "SEND";
                    BT_MAC_SEND.BackColor = Color.White;
                    BT_RUN_MAC_SCRIPT.Enabled = true;
                    timer_mac_cmd_stat.Stop();
                }
                else if (res.Contains("BUSY"))
                {
                    BT_MAC_SEND.BackColor = Color.GreenYellow;
                }
            }

            Module1.gSetMacCmd_1_Flag = 0;


        }
        /// <summary>
        /// Writes cmd plus the port's newline, waits delay milliseconds, then returns whatever
        /// bytes have arrived. Bytes that come in later stay in the port buffer and show up in the
        /// next ReadExisting. A closed port gives "".
        /// </summary>
        private string query_rwc_uart(string cmd, int delay)
        {
            String myStr = null;
            myStr = "";

            if (serialPort1.IsOpen)
            {
                // The spy box colour is set before each SetText call so the command is echoed in
                // brown and the reply in orange. Neither shows while gLinkMessageLog_Flag is
                // non-zero, because flag 1012 drops the text then.
                RTB_SPY.SelectionColor = Color.Brown;
                SetText(1012, cmd);
                serialPort1.WriteLine(cmd);
                // delay must not be negative: in the default unchecked context -1 cast to UInt32
                // becomes 4294967295.
                Module1.Sleep((UInt32)delay);

                try
                {
                    myStr = serialPort1.ReadExisting();
                }
                catch (Exception)
                {

                    myStr = "";
                }

                RTB_SPY.SelectionColor = Color.Orange;
                SetText(1012, myStr);
            }

            return myStr;
        }

        /// <summary>
        /// Maps the clicked caption to a PDF name and opens .\Manual\&lt;name&gt;, relative to the
        /// working directory, through Process.Start. Two names embed AppVer with two decimals
        /// followed by a literal "1", e.g. AppVer 2.35 gives "(V2.351)". A caption not listed here
        /// is used as the file name as it stands.
        /// </summary>
        private void openManul(object sender, EventArgs e)
        {
            String filename = null;
            ToolStripItem item = null;
            filename = null;
            System.IO.FileInfo fileInfo = null;

            // sender must be a ToolStripMenuItem, otherwise the cast throws.
            item = (ToolStripMenuItem)sender;

            filename = "";
            if (item.Text.Equals("RWC5020x Application Program Manual"))
            {

                filename = "RWC5020x LoRaWAN Tester Application Program manual (V" + Module1.AppVer.ToString("F2") + "1).pdf";
            }
            else if (item.Text.Equals("RWC5020x Tester User Manual"))
            {

                filename = "RWC5020x LoRaWAN Tester User Manual "  + "(Ver " + Module1.AppVer.ToString("F2") + "1 ENG).pdf";
            }
            else if (item.Text.Equals("PC APP Release Note"))
            {

                filename = "RWC5020x PC APP Release Note.pdf";
            }
            else if(item.Text.Equals("Firmware Release Note"))
            {
                filename = "RWC5020x Firmware Release Note" + ".pdf";
            }
            else
            {
                filename = item.Text;
            }

            fileInfo = new System.IO.FileInfo(".\\Manual\\" + filename);
            // A missing file and a failed launch each show their own message box with the file
            // name.
            if (fileInfo.Exists)
            {
                try
                {
                    System.Diagnostics.Process.Start(".\\Manual\\" + filename);
                }
                catch (Exception)
                {
                    MessageBox.Show("Cannot open file\n" + filename);
                }
            }
            else
            {
                MessageBox.Show("Cannot find file\n" + filename);
            }
        }


        /// <summary>
        /// Rebuilds the Manual drop-down from scratch. Clearing it first means repeated calls do
        /// not duplicate entries. Four items are added, each wired to openManul, and their captions
        /// must match the strings openManul compares exactly.
        /// </summary>
        private void listup_manual()
        {
            int i;
            ToolStripMenuItem item = null;
            string dir = null;

            manualStripMenuItem.DropDownItems.Clear();
            dir = "";

            i = 0;

            for (i = 0; i < 4; i++)
            {
                item = new ToolStripMenuItem();
                item.Click += new EventHandler(openManul);

                if (i == 0)
                {
                    item.Text = "RWC5020x Application Program Manual";
                }
                if (i == 1)
                {
                    item.Text = "RWC5020x Tester User Manual";
                }
                if (i == 2)
                {
                    item.Text = "PC APP Release Note";
                }
                if (i == 3)
                {
                    item.Text = "Firmware Release Note";
                }




                manualStripMenuItem.DropDownItems.Add(item);
            }
        }
        /// <summary>
        /// Disables the run buttons for all six regions. Enabling goes through
        /// gui_set_cert_run_btns_true instead.
        /// </summary>
        private void set_cert_run_btns_false()
        {
            BT_RUN_EU_CERTI_TEST.Enabled = false;
            BT_RUN_US_CERTI_TEST.Enabled = false;
            BT_RUN_AS_CERTI_TEST.Enabled = false;
            BT_RUN_IN_CERTI_TEST.Enabled = false;
            BT_RUN_KR_CERTI_TEST.Enabled = false;
            BT_RUN_SK_CERTI_TEST.Enabled = false;
        }
        /// <summary>
        /// Leaves the enabled state to set_cert_tab_en_disen rather than switching all six buttons
        /// on at once.
        /// </summary>
        private void gui_set_cert_run_btns_true()
        {
            set_cert_tab_en_disen();
        }

        /// <summary>
        /// Records the connection in Module1 (connected flag, gLanOpen, connect state reset to
        /// NONE), shows CONNECTED and hides PN_RWC5020A_CONTROL.
        /// </summary>
        private void system_setup_rwc5020_stat_con()
        {
            Module1.gRWC5020_IsConnected = 1;
            BT_CON_STATUS_TXT.Text = "CONNECTED";
            Module1.gLanOpen = true;
            BT_CON_STATUS_TXT.ForeColor = Color.Black;
            BT_CON_STATUS_TXT.BackColor = Color.Lavender;
            Module1.gConnectStat = _rwc_con_stat_t.NONE;
            PN_RWC5020A_CONTROL.Visible = false;
        }
        
        /// <summary>
        /// Copies the PC clock into the six gateway time controls. Each field reads DateTime.Now on
        /// its own. NumericUpDown.Value throws ArgumentOutOfRangeException if a value falls outside
        /// that control's Minimum and Maximum.
        /// </summary>
        private void get_cur_time_info()
        {
            DateTime DT;
            DT = new DateTime();

            decimal year, month, day, hour, min, sec;

            year = DateTime.Now.Year;
            NUM_GW_YEAR.Value = year;

            month = DateTime.Now.Month;
            NUM_GW_MONTH.Value = month;

            day = DateTime.Now.Day;
            NUM_GW_DAY.Value = day;

            hour = DateTime.Now.Hour;
            NUM_GW_HOUR.Value = hour;

            min = DateTime.Now.Minute;
            NUM_GW_MIN.Value = min;

            sec = DateTime.Now.Second;
            NUM_GW_SEC.Value = sec;
        }
        /// <summary>
        /// Sends one CONF:PROTOCOL command per field, year through second, each with a 3000 timeout
        /// and in that order. Values come from the controls, so edits made after get_cur_time_info
        /// are what get sent; e.g. NUM_GW_MONTH at 7 sends "CONF:PROTOCOL:MONTH 7".
        /// </summary>
        private void system_sync_pc_time_to_equip()
        {
            decimal year, month, day, hour, min, sec;

            year = NUM_GW_YEAR.Value;
            query_remote_cmd("CONF:PROTOCOL:YEAR " + year.ToString(), 3000);

            month = NUM_GW_MONTH.Value;
            query_remote_cmd("CONF:PROTOCOL:MONTH " + month.ToString(), 3000);

            day = NUM_GW_DAY.Value;
            query_remote_cmd("CONF:PROTOCOL:DAY " + day.ToString(), 3000);

            hour = NUM_GW_HOUR.Value;
            query_remote_cmd("CONF:PROTOCOL:HOUR " + hour.ToString(), 3000);

            min = NUM_GW_MIN.Value;
            query_remote_cmd("CONF:PROTOCOL:MINUTE " + min.ToString(), 3000);

            sec = NUM_GW_SEC.Value;
            query_remote_cmd("CONF:PROTOCOL:SECOND " + sec.ToString(), 3000);
        }
        /// <summary>
        /// Only forwards the click to system_con_rwc_idn.
        /// </summary>
        private void BT_IDN_Click(object sender, EventArgs e) // 0.1.379
        {
            system_con_rwc_idn(); // 0.1.520
        }

        /// <summary>
        /// This handler and the KeyUp and KeyDown handlers below all call system_set_ip, so the
        /// address is rebuilt on value changes and on each key event.
        /// </summary>
        private void NUM_IPA_1_ValueChanged(object sender, EventArgs e) // 4.319
        {

            system_set_ip();
        }
        private void NUM_IPA_1_KeyUp(object sender, KeyEventArgs e) // 4.319
        {
            system_set_ip();
        }

        private void NUM_IPA_1_KeyDown(object sender, KeyEventArgs e) // 4.319
        {
            system_set_ip();
        }
        /// <summary>
        /// Runs only when TB_DUT_GW_IP passes validate_ip; otherwise it does nothing and shows no
        /// message. It sets GwAddress and GwIpEndPoint (port 0), creates the gateway data objects
        /// once, then rebinds myListener on the port taken from TB_GW_HOST_PORT.
        /// </summary>
        private void set_gw_ip_port() // 3953 
        {
            {
                bool v_res = Module1.validate_ip(TB_DUT_GW_IP.Text);
                if (v_res == true)
                {
                    try
                    {
                        // If parsing throws, a message box shows the error and the steps below go
                        // on with whatever GwAddress already held.
                        GwAddress = System.Net.IPAddress.Parse(TB_DUT_GW_IP.Text);
                    }
                    catch (Exception serr)
                    {
                        System.Windows.Forms.MessageBox.Show(serr.ToString());
                    }


                    try
                    {
                        GwIpEndPoint = new System.Net.IPEndPoint(GwAddress, 0);
                    }
                    catch (Exception err)
                    {
                        System.Windows.Forms.MessageBox.Show(err.ToString());
                    }

                    try // 0.1.380
                    {
                        // Created only on the first call; later calls reuse the same object graph
                        // and keep its contents.
                        if (myGwData == null) // 0.1.503
                        {
                            myGwData = new myJsonCtrl.GwCtrl();
                            myGwData.DnStrData = new myJsonCtrl.GwCtrl.LoraDnStr();
                            myGwData.DnStrData.txpk = new myJsonCtrl.GwCtrl.LoraDnStr.TxPk();
                            myGwData.UpStrData = new myJsonCtrl.GwCtrl.LoraUpStr(); // 0.1.533
                        }


                        ushort port;
                        try
                        {
                            // The old UdpClient is disposed before the new one is created, which
                            // releases its local port so the new socket can bind to it.
                            if (myListener != null) ((IDisposable)myListener).Dispose(); // 0.1.380
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            IDisposable anyEndPoint = GwAnyIpEndPoint as IDisposable;
                            if (anyEndPoint != null) anyEndPoint.Dispose();// 0.1.380
                        }
                        catch (Exception)
                        {

                        }



                        try
                        {
                            try
                            {
                                // The text is parsed as int and then cast. In the default
                                // unchecked context values above 65535 wrap, e.g. "70000" becomes
                                // 4464 and "-1" becomes 65535. Text that is not a number falls
                                // back to 1700, which is also written back into the box.
                                Module1.SvrPortNumber = (UInt16)int.Parse(TB_GW_HOST_PORT.Text);
                            }
                            catch (Exception)
                            {
                                Module1.SvrPortNumber = 1700;
                                port = Module1.SvrPortNumber;
                                TB_GW_HOST_PORT.Text = port.ToString();
                            }
                            // UdpClient(port) binds on all local interfaces. Success turns
                            // BT_GW_IP_CONFIG green-yellow; a bind error, for example a port
                            // another socket holds, turns it white.
                            myListener = new System.Net.Sockets.UdpClient(Module1.SvrPortNumber);  // 0.1.380
                            GwAnyIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                            BT_GW_IP_CONFIG.BackColor = Color.GreenYellow;

                        }
                        catch (Exception)
                        {
                            BT_GW_IP_CONFIG.BackColor = Color.White;
                        }

                    }
                    catch (Exception err)
                    {
                        System.Windows.Forms.MessageBox.Show(err.ToString());
                    }

                }
            }
        }
        
        /// <summary>
        /// Builds RemoteIpEndPoint from TB_IPADR and Module1.RwcPortNumber once the text passes
        /// validate_ip; an invalid address only shows "Not valid IP" and keeps the previous
        /// endpoint.
        /// </summary>
        private void set_rwc_ip_port()
        {
            bool v_res = Module1.validate_ip(TB_IPADR.Text);
            if (v_res == true)
            {
                try
                {
                    IDisposable remoteEndPoint = RemoteIpEndPoint as IDisposable;
                    if (remoteEndPoint != null) remoteEndPoint.Dispose(); // 0.1.380
                }
                catch (Exception)
                {
                }

                destAddress = System.Net.IPAddress.Parse(TB_IPADR.Text);
                RemoteIpEndPoint = new System.Net.IPEndPoint(destAddress,Module1.RwcPortNumber );
            }
            else
            {
                MessageBox.Show("Not valid IP");
            }
        }
       
        private void system_set_ip() // 4335
        {
            if (NUM_IPA_1.Text.Length == 0 ||
                NUM_IPA_2.Text.Length == 0 ||
                NUM_IPA_3.Text.Length == 0 ||
                NUM_IPA_4.Text.Length == 0)
            {
                return;
            }

            TB_IPADR.Text = (NUM_IPA_1.Text + "."
            + NUM_IPA_2.Text + "."
            + NUM_IPA_3.Text + "."
            + NUM_IPA_4.Text);

            init_eth_addr();
            LB_CON_STAT_TEXT.Text = "LAN:" + TB_IPADR.Text;
        
            set_rwc_ip_port();// destAddress, RemoteIpEndPoint

        }

        
        /// <summary>
        /// Clears RTB_LOG on the link-log and utility tabs and richTextBox1 on any other tab. It
        /// asks first, and only if the target box has text; an empty box is left alone with no
        /// prompt.
        /// </summary>
        private void BT_CLR_MON_2_Click(object sender, EventArgs e) // 4.2692
        {
            int yes;
            DialogResult dialogResult;

            close_my_popup();

            yes = 1;
            if(TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG ||
                TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                if (RTB_LOG.Text.Length > 0)
                    yes = 1;
                else
                    yes = 0;
            }
            else
            {
                if (richTextBox1.Text.Length > 0)
                    yes = 1;
                else
                    yes = 0;
            }

            if (yes == 1)
            {
                dialogResult = MessageBox.Show("All messages will be deleted\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG ||
                        TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    {
                        RTB_LOG.Clear();
                        int line = RTB_LOG.Lines.Length;
                        // Lines.Length of a just-cleared box is 0, so the label reads "LN=0".
                        LB_LOG_LINE_NUM.Text = "LN=" + line.ToString();// 0.1.682
                    }
                    else
                    {
                        richTextBox1.Clear();
                    }
                }
            }
        }
        
        /// <summary>
        /// Starts or stops link-log saving, choosing by the button's current text. Starting needs a
        /// non-demo project and a DUT name. The file name is either built automatically or taken
        /// from a save dialog. The file is recreated, wrapped in swLaDump and given the column
        /// header, and then gLaDumpFlag is set to 1.
        /// </summary>
        private void BT_SAVE_LOG_AS_FILE_Click(object sender, EventArgs e) // 02.1243
        {
            System.IO.FileStream aFile = null;
            System.IO.FileStream aFile2 = null;
            DateTime DT;
            String nowStr = null;
            aFile2 = null;
            aFile = null;

            close_my_popup();

            if (BT_SAVE_LOG_AS_FILE.Text.Contains("START"))
            {
                if (Module1.gDemoPrjFlag != 0)
                {
                    MessageBox.Show("Cannot save with demo project\n");
                    return;
                }

                if (CB_DUT_LIST.Text.Length == 0 || CB_DUT_LIST.Text.Equals("NONE"))
                {
                    MessageBox.Show("No DUT name\nCreate a DUT first");
                    return;
                }
                else
                {

                    if (CB_WITHOUT_NAME.Checked)
                    {
                        try
                        {
                            DT = new DateTime();
                            // The timestamp comes from the culture-dependent
                            // DateTime.Now.ToString(), with "_" changed to "-" and the result
                            // passed through Module1.remove_colon; Windows file names cannot
                            // contain ':'.
                            nowStr = Module1.remove_colon(DateTime.Now.ToString().Replace("_","-"));
                            TB_LOGGING_FNAME.Text = PrjData.DutPath + "\\" +
                                TB_DUT_NAME.Text + "_Lora_LinkMsg_Start_" + nowStr + ".txt";

                            try
                            {
                                // Any existing file of that name is deleted first, and any error
                                // from the delete is ignored.
                                System.IO.File.Delete(TB_LOGGING_FNAME.Text);
                            }
                            catch (Exception)
                            {
                            }
                            saveFileDialog_logfile.FileName = TB_LOGGING_FNAME.Text;

                            aFile = System.IO.File.Create(TB_LOGGING_FNAME.Text);
                            // swLaDump must be assigned before AppendLinkDumpStr writes the
                            // header, and it stays open across calls until the STOP branch closes
                            // it.
                            swLaDump = new System.IO.StreamWriter(aFile);
                            BT_SAVE_LOG_AS_FILE.Text = "STOP SAVING";
                            AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + "L\tCH\tDR\tSF\tBW\tPow\tTime\tDel\tFCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM\tDwell\tCMD\tCONTENTS\n");
                            Module1.gLaDumpFlag = 1;
                            PROG_LA_DUMP.Visible = true;
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Cannot save file file");
                        }
                    }
                    else
                    {
                        
                        // Dialog path: the log is created only when the user confirms with OK; a
                        // cancel leaves the button at START.
                        saveFileDialog_logfile.Filter = "txt File|*.txt";
                        saveFileDialog_logfile.Title = "save txt file";
                        saveFileDialog_logfile.FileName = "*.txt";

                        if (!saveFileDialog_logfile.FileName.Contains(".txt"))
                        {
                            saveFileDialog_logfile.FileName = saveFileDialog_logfile.FileName + ".txt";
                        }

                        if (saveFileDialog_logfile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            try
                            {
                                System.IO.File.Delete(saveFileDialog_logfile.FileName);
                            }
                            catch (Exception)
                            {
                            }

                            TB_LOGGING_FNAME.Text =
                                    saveFileDialog_logfile.FileName;

                            try
                            {
                                aFile = System.IO.File.Create(TB_LOGGING_FNAME.Text);
                                swLaDump = new System.IO.StreamWriter(aFile);
                                BT_SAVE_LOG_AS_FILE.Text = "STOP SAVING";
                                AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + "L\tCH\tDR\tSF\tBW\tPow\tTime\tDel\tFCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM\tDwell\tCMD\tCONTENTS\n");
                                Module1.gLaDumpFlag = 1;
                                PROG_LA_DUMP.Visible = true;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Cannot save file file");
                            }
                        }

                    }
                }
            }
            else if (BT_SAVE_LOG_AS_FILE.Text.Contains("STOP"))
            {
                // gLaDumpFlag is cleared and Module1.Sleep(500) runs before the writer is flushed,
                // closed and set to null.
                Module1.gLaDumpFlag = 0;
                Module1.Sleep(500);
                PROG_LA_DUMP.Visible = false;
                saveFileDialog_logfile.FileName = "*.txt";
                try
                {
                    // Flush or Close errors, including swLaDump already being null, are swallowed;
                    // the button goes back to START SAVING either way.
                    swLaDump.Flush();
                    swLaDump.Close();
                    swLaDump = null;
                    
                }
                catch (Exception)
                {

                }

                BT_SAVE_LOG_AS_FILE.Text = "START SAVING";
            }




        }
        
    }
}
