/*
 * Handles the serial side: opening the DUT and remote-PC ports, sending DUT commands looked up by
 * name in DGRID_DUT_CMD, running the RTB_DUT_CMD_WIN script on a worker thread, and answering a
 * remote PC's commands. load_dut_ctrl_file and the template writer fill the grid through which
 * send_seiral_dut_cmd translates names. The last DUT command, answer, port and line ending are
 * published in SharedData. gAtest_flag stops the script, and gRmtProcFlag keeps remote commands
 * from overlapping.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // end of line of a DUT command by gDutCmdEolType
        static readonly string[] DUT_EOLS = { "\r\n", "\r", "\n" };

        /// <summary>
        /// Toggles the port: an open port is closed, and a closed one is opened with the combo
        /// values. A failed open, such as a bad port or a non-numeric baud, only shows a message
        /// and leaves the port closed. The button and combos then follow the real IsOpen state.
        /// </summary>
        private void open_rs232(int sel, SerialPort mySerial, Button BT_CON, ComboBox CB_COMP, ComboBox CB_BAUD)
        {
            if (mySerial.IsOpen)
            {
                mySerial.Close();
            }
            else
            {
                try
                {
                    mySerial.PortName = CB_COMP.Text;
                    mySerial.BaudRate = int.Parse(CB_BAUD.Text);
                    mySerial.Open();
                }
                catch (Exception)
                {
                    MessageBox.Show("Cannot open " + CB_COMP.Text);
                }
            }
            BT_CON.Text = mySerial.IsOpen ? "CLOSE PORT" : "OPEN PORT";
            CB_COMP.Enabled = CB_BAUD.Enabled = !mySerial.IsOpen;

            // sel 1 is the DUT port: its name and baud are published, or emptied when closed. The
            // line ending is indexed by gDutCmdEolType: 0 is CRLF, 1 is CR, 2 is LF.
            if (sel == 1)
            {
                SharedData.DUT_COMP = mySerial.IsOpen ? mySerial.PortName : "";
                SharedData.DUT_BAUD = mySerial.IsOpen ? CB_BAUD.Text : "";
                SharedData.DUT_EOL = DUT_EOLS[Module1.gDutCmdEolType];
            }
            else if (sel == 3 && mySerial.IsOpen && Type.GetType("Mono.Runtime") != null)
            {
                // Mono never raises DataReceived: look for the remote PC's command while the port is open
                Timer poll = new Timer { Interval = 100 };
                poll.Tick += (s, e) =>
                {
                    // The timer disposes itself on the first tick after the port closes, so each
                    // reopen under Mono starts a fresh timer.
                    if (!mySerial.IsOpen) poll.Dispose();
                    else if (mySerial.BytesToRead > 0) Serial_listener_DataReceived(mySerial, null);
                };
                poll.Start();
            }
        }

        // cmd is a NAME of the DUT command table (sent as its command) or a DUT command; the answer goes to RTB_RSP_FROM_DUT
        private void send_seiral_dut_cmd(SerialPort mySerial, string cmd, string arg, int eol_type)
        {
            string rsp = "";

            // The first row whose name equals cmd exactly replaces it with that row's command;
            // with no match, cmd is sent as given. Example: "set_dr3" with arg "" and type 0 sends
            // "AT+DR=3\r\n", and "set_dev_eui" with an argument puts it after the "=".
            for (int i = 0; i < DGRID_DUT_CMD.Rows.Count; i++)
            {
                if (DGRID_DUT_CMD.Rows[i].Cells[0].Value.ToString().Equals(cmd))
                {
                    cmd = DGRID_DUT_CMD.Rows[i].Cells[1].Value.ToString();
                    break;
                }
            }
            cmd = cmd + arg + DUT_EOLS[eol_type];
            mySerial.Write(cmd);
            SharedData.DUT_CMD = cmd;
            SharedData.SendDutCmd_Flag = 1;

            // up to 1 s for the answer, then until the DUT stops sending
            for (int i = 0; i < 50 && (rsp.Length == 0 || mySerial.BytesToRead > 0); i++)
            {
                Module1.Sleep(20);
                // rsp keeps growing until something has arrived and no bytes are pending, or after
                // 50 waits of 20 ms.
                rsp += mySerial.ReadExisting();
            }
            SharedData.DUT_RSP = rsp;
            // The echo includes the line ending that was appended to cmd.
            SetText(1022, cmd + rsp);
        }

        private void BT_SEND_DUT_CTRL_CMD_Click(object sender, EventArgs e)
        {
            if (!serialPort_dut.IsOpen)
            {
                MessageBox.Show("Connect serial port to DUT");
                return;
            }
            send_seiral_dut_cmd(serialPort_dut, TB_DUT_CTRL_CMD.Text, "", Module1.gDutCmdEolType);
        }

        // RTB_DUT_CMD_WIN: DUT commands, D<...> and tester lines, # comments, SLEEP <ms>, START_FOR <n> ... END_FOR
        private void Ctrl_DUT_Cmds_thrd_function()
        {
            string[] lines = RTB_DUT_CMD_WIN.Lines;
            int for_idx = 0;
            int for_num = 0;

            Invoke(new Action(disable_buttons_for_dut_ctrl));
            // Lines run in order while gAtest_flag is non-zero; clearing it stops the script
            // before the next line.
            for (int k = 0; k < lines.Length && Module1.gAtest_flag != 0; k++)
            {
                string num = Module1.get_param_from_rcmd(lines[k], 1);

                // Any line containing # is skipped whole, even when a command comes before the #.
                if (lines[k].Contains("#") || lines[k].Trim().Length == 0)
                {
                }
                else if (lines[k].Contains("START_FOR"))
                {
                    // Only one loop level is kept: a later START_FOR replaces the earlier one.
                    for_idx = k;
                    for_num = int.Parse(num);
                }
                else if (lines[k].Contains("END_FOR"))
                {
                    // k goes back to the START_FOR line, and k++ resumes right after it. Example:
                    // START_FOR 3 runs the body three times, with for_num going 2, 1, 0.
                    if (--for_num > 0) k = for_idx;
                }
                else if (lines[k].Contains("SLEEP"))
                {
                    Module1.Sleep(uint.Parse(num));
                }
                else if (lines[k].Contains("D<") || Module1.verify_rwc_cmd_2(lines[k]) == 0)
                {
                    // Checks run in order: a line containing SLEEP or a loop word is taken as that
                    // keyword before any command test. Tester lines are those for which
                    // verify_rwc_cmd_2 returns 0; the rest go to the DUT as written.
                    parse_and_send_line_command(lines[k], RTB_RSP_FROM_DUT);
                }
                else
                {
                    send_seiral_dut_cmd(serialPort_dut, lines[k], "", Module1.gDutCmdEolType);
                }
            }
            // The flags are reset whether the script ended or was stopped, then the buttons are
            // re-enabled on the UI thread.
            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            Module1.gRunStat = _run_mode_t.RUN_MODE_None;
            Invoke(new Action(enable_buttons_after_dut_ctrl));
        }

        private void parse_and_send_line_command(string line, RichTextBox myRtb)
        {
            if (line.Contains("D<"))
            {
                // Only the text between the first '<' and any next '<' is sent: "D<set_dr3" sends
                // the set_dr3 command.
                send_seiral_dut_cmd(serialPort_dut, line.Split('<')[1], "", Module1.gDutCmdEolType);
            }
            else
            {
                string rsp = send_rwc_rmt_cmd_str(line);
                // Invoke is needed because this runs on the script thread.
                Invoke(new Action(() => add_rtb_text_and_scroldown(myRtb, line + "\n" + rsp + "\n")));
            }
        }

        // a DUT command table file: one "NAME<TAB>COMMAND[<TAB>COMMENT]" line each, # comments; "" empties the table
        private void load_dut_ctrl_file(string fname)
        {
            // gDutCmdLoaded stays 0 until every line has been read; if reading throws, the grid
            // stays empty and the flag stays 0.
            DGRID_DUT_CMD.Rows.Clear();
            Module1.gDutCmdLoaded = 0;
            if (fname.Length == 0)
            {
                return;
            }
            foreach (string line in File.ReadAllLines(fname))
            {
                string[] cells = line.Split('\t');
                // Lines with fewer than two tab fields are skipped; the comment column is
                // optional.
                if (!line.StartsWith("#") && cells.Length >= 2)
                {
                    DGRID_DUT_CMD.Rows.Add(cells[0], Module1.parsing_dut_cmd(cells[1]), cells.Length > 2 ? cells[2] : "");
                }
            }
            Module1.gDutCmdLoaded = 1;
        }

        // the table of the NAMEs the certification tests send, with AT commands to adapt to the DUT
        private void makeTempleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Written relative to the current directory, replacing any older file, then loaded and
            // recorded as the project's DUT control file. Commands ending in "=" take the argument
            // that send_seiral_dut_cmd appends.
            string fname = Path.GetFullPath("DUT_CTRL_TEMPLATE.txt");

            File.WriteAllLines(fname, new string[]
            {
                "# NAME\tCOMMAND\tCOMMENT",
                "set_class_a\tAT+CLASS=A", "set_class_b\tAT+CLASS=B", "set_class_c\tAT+CLASS=C",
                "set_ul_cycle_off\tAT+ULCYCLE=0", "set_ul_cycle_on\tAT+ULCYCLE=1", "set_activation\tAT+ACTIVATION=OTAA",
                "set_app_key\tAT+APPKEY=", "set_dev_eui\tAT+DEVEUI=", "set_app_eui\tAT+APPEUI=", "set_apps_key\tAT+APPSKEY=",
                "set_nwks_key\tAT+NWKSKEY=", "set_dev_addr\tAT+DEVADDR=", "reset_device\tATZ", "do_pseudo_join\tAT+JOIN",
                "set_adr_en\tAT+ADR=1", "set_adr_dis\tAT+ADR=0", "set_dr0\tAT+DR=0", "set_dr1\tAT+DR=1", "set_dr2\tAT+DR=2",
                "set_dr3\tAT+DR=3", "set_dr4\tAT+DR=4", "set_dr5\tAT+DR=5", "set_rtr_num\tAT+RTRNUM=",
                "send_data_cfm\tAT+SEND=1", "send_data_uncfm\tAT+SEND=0", "send_data_cfmax\tAT+SENDMAX=1",
                "send_data_uncfmax\tAT+SENDMAX=0", "send_link_check_req\tAT+LINKCHECK", "send_dev_time_req\tAT+DEVTIME",
                "start_ns_tx\tAT+NSTX", "start_ns_rx\tAT+NSRX", "get_num_pkts_rx\tAT+RXPKTS?", "reset_num_pkts_rx\tAT+RXPKTS=0",
                "wait\tAT",
            });
            load_dut_ctrl_file(fname);
            PrjData.DutCtrlFname = fname;
            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = true;
        }

        // a remote PC's command on Serial_listener (the list in RTB_RMT_CMD_LIST), answered on it
        private void parse_cmd_and_run()
        {
            string cmd = LB_PC_REMOTE_CMD.Text.Trim();

            // A command that arrives while another is being processed is answered BUSY and
            // dropped.
            if (Module1.gRmtProcFlag != 0)
            {
                Serial_listener.WriteLine("BUSY");
                return;
            }
            Module1.gRmtProcFlag = 1;
            // Invoke waits for the UI thread, so the flag is cleared only after the command has
            // finished there.
            Invoke(new Action(() =>
            {
                string param = Module1.get_param_from_rcmd(cmd, 1);
                // The first parameter names the certification: "RUN_CERT eu" looks up
                // BT_RUN_EU_CERTI_TEST. Without such a button, RUN_CERT falls through to the
                // unknown answer. On a running certification the button reads STOP, so RUN_CERT
                // stops it.
                Control[] run = Controls.Find("BT_RUN_" + param.ToUpper() + "_CERTI_TEST", true);

                switch (Module1.get_param_from_rcmd(cmd, 0).ToUpper())
                {
                    case "SET_IP":
                        setup_ip_from_rcmd(cmd);
                        break;
                    case "NEW_DUT":
                        TB_NEW_DUT_NAME.Text = param;
                        create_new_dut(1);
                        break;
                    case "RUN_CERT" when run.Length > 0:
                        prepare_and_run_cert_test(0, (Button)run[0]);
                        break;
                    case "STATUS":
                        Serial_listener.WriteLine((Module1.gAtest_flag != 0 ? "RUNNING " : "IDLE ") + PrjData.PrjName + " " + PrjData.DutName);
                        break;
                    default:
                        Serial_listener.WriteLine(cmd + " is unknown");
                        break;
                }
            }));
            Module1.gRmtProcFlag = 0;
        }
    }
}
