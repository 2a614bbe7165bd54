/*
 * Exercises the serial ports of the main window against python3 processes started by Line. Each
 * process creates a file named after its port in the program's working folder and plays a DUT or a
 * remote PC on it. The tests open ports through the menu items, rescan buttons and combo boxes a
 * user would use. They then read Form1's private SerialPort fields by reflection to check whether
 * the ports are open. The tests cover DUT commands from the control window, the Enter key and the
 * monitor form, DUT scripts that mix DUT and tester lines, remote PC commands, the chamber port,
 * and a port that has vanished before opening.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class DutSerialTests
    {
        // A device stand-in (stubs/serial/devices.py) on ./<port> in the program's working folder; Send/Read talk as the remote PC.
        sealed class Line : IDisposable
        {
            readonly Process proc;

            public Line(App app, string role, string port)
            {
                // The script gets the role and the port name. It runs in app.Dir so its port file
                // lands where the program's rescan looks, and its stdin and stdout are redirected
                // so the test can talk to it.
                proc = Process.Start(new ProcessStartInfo("python3", $"{Tester.Root}/stubs/serial/devices.py {role} {port}")
                {
                    UseShellExecute = false, WorkingDirectory = app.Dir, RedirectStandardInput = true, RedirectStandardOutput = true
                });
                // Waiting for the port file means the rescan that follows can list the port.
                app.WaitFor(() => File.Exists(Path.Combine(app.Dir, port)));
            }

            /// <summary>
            /// WriteLine ends the command with a newline. Write sends text without one and flushes,
            /// so half a command can reach the port on its own.
            /// </summary>
            public void Send(string cmd) => proc.StandardInput.WriteLine(cmd);

            public void Write(string text)
            {
                proc.StandardInput.Write(text);
                proc.StandardInput.Flush();
            }

            public string Read()
            {
                var line = proc.StandardOutput.ReadLineAsync();
                // Waits up to 20 s for one line and returns null if none comes.
                return line.Wait(TimeSpan.FromSeconds(20)) ? line.Result : null;
            }

            public void Dispose()
            {
                // Killing the process ends the port. The vanished-port test then waits for the
                // port file to be gone.
                proc.Kill();
                proc.WaitForExit();
            }
        }

        // the port panel as the user opens it, its rescan finding the port, then its OPEN PORT button (when given)
        static void Rescan_and_open(App app, string open_panel, string rescan, string combo, string port, string open = null)
        {
            app.Click(open_panel);
            app.Click(rescan);
            Assert.True(app.WaitFor(() => app.Get<ComboBox>(combo).Text == port));
            // Without an open button, the port is left chosen but unopened, so the caller can
            // press it later.
            if (open != null)
            {
                app.Click(open);
            }
        }

        /// <summary>
        /// Reads a private instance field of Form1 from app.Form by name. A wrong name makes
        /// GetField return null and throws on GetValue.
        /// </summary>
        static T Field<T>(App app, string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Form);

        [Fact]
        public void Dut_port_found_by_the_rescan_answers_two_commands_in_the_window_and_the_monitor()
        {
            using (var app = new App())
            using (new Line(app, "dut", "COM3"))
            {
                app.Click("dUTControlToolStripMenuItem1");     // the port window the menu opens lies over it
                Rescan_and_open(app, "openPortToolStripMenuItem", "BT_RESCAN_RS232", "CB_DUT_RS232_COMP", "COM3", "BT_CON_DUT_RS232");
                // The SerialPort field, not just the button label, shows the port is open.
                Assert.True(app.WaitFor(() => Field<SerialPort>(app, "serialPort_dut").IsOpen));
                Assert.Equal("CLOSE PORT", app.Ui(() => app.Get<Button>("BT_CON_DUT_RS232").Text));
                app.Click("dUTMonitorToolStripMenuItem");
                // Single throws unless exactly one monitor form is open.
                var monitor = app.Ui(() => Application.OpenForms.OfType<Form_dut_ctrl>().Single());
                Assert.Equal("COM3", app.Ui(() => monitor.Controls.Find("LB_COMPORT", true)[0].Text));

                app.Set("TB_DUT_CTRL_CMD", "AT+CLASS=C");
                app.Click("BT_SEND_DUT_CTRL_CMD");
                // Carriage returns are removed so the check holds whether lines end in CRLF or LF.
                // The DUT echoes the command, then answers OK.
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_RSP_FROM_DUT").Text.Replace("\r", "").Contains("AT+CLASS=C\nOK")));
                Assert.True(app.WaitFor(() => monitor.Controls.Find("richTextBox1", true)[0].Text.Replace("\r", "").Contains("AT+CLASS=C\nOK")));

                app.Set("TB_DUT_CTRL_CMD", "AT+CLASS?");
                var tb = app.Get<TextBox>("TB_DUT_CTRL_CMD");
                // Calls the protected OnKeyDown with Enter, as a key press would, to send the
                // command without the button.
                app.Ui(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { new KeyEventArgs(Keys.Enter) }));
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_RSP_FROM_DUT").Text.Replace("\r", "").Contains("AT+CLASS?\n+CLASS: C\nOK")));
                Assert.True(app.WaitFor(() => monitor.Controls.Find("richTextBox1", true)[0].Text.Replace("\r", "").Contains("+CLASS: C")));
                app.Ui(() => monitor.Close());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Dut_script_sends_dut_lines_and_loops_to_the_dut_and_tester_lines_to_the_tester()
        {
            using (var tester = new Tester())
            using (var app = new App())
            using (new Line(app, "dut", "COM3"))
            {
                Assert.True(app.Connect());
                // Sets the project and DUT names directly instead of creating them.
                Form1.PrjData.PrjName = "PRJ";    // an open project and DUT
                Form1.PrjData.DutName = "DUT";
                app.Click("makeTempleteToolStripMenuItem");
                // More than 30 rows means the template has loaded into the command grid.
                Assert.True(app.WaitFor(() => app.Get<DataGridView>("DGRID_DUT_CMD").Rows.Count > 30));
                Rescan_and_open(app, "BT_DUT_PORT_OPEN", "BT_RESCAN_RS232", "CB_DUT_RS232_COMP", "COM3", "BT_CON_DUT_RS232");
                app.Click("dUTControlToolStripMenuItem1");
                // The script runs the "D<" line twice inside START_FOR 2 … END_FOR. The CONF and
                // READ lines go to the tester instead of the DUT.
                app.Set("RTB_DUT_CMD_WIN", "# class B, two counts, a tester setting\nAT+CLASS=B\nSTART_FOR 2\nD<AT+RXPKTS?\nEND_FOR\nSLEEP 10\nCONF:RF:FREQ 868.5\nREAD:RF:FREQ?\n");
                app.Click("BT_DUT_CTRL_RUN_SEND");
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_RSP_FROM_DUT").Text.Replace("\r", "").Contains("READ:RF:FREQ?\n868.5")));
                var rsp = app.Ui(() => app.Get<RichTextBox>("RTB_RSP_FROM_DUT").Text.Replace("\r", ""));
                // The tester's reply to CONF appears as "ACK" in the same box as the DUT's
                // replies.
                Assert.StartsWith("AT+CLASS=B\nOK\nAT+RXPKTS?\n+RXPKTS: 0\nOK\nAT+RXPKTS?\n+RXPKTS: 0\nOK\nCONF:RF:FREQ 868.5\nACK\n", rsp);
                // Asking the tester directly confirms that the script's setting took effect there.
                Assert.Equal("868.5", tester.Ask("READ:RF:FREQ?"));
                // The script has ended once the start flag is back at 0 and the DUT port button is
                // enabled again.
                Assert.True(app.WaitFor(() => Module1.gAtest_flag == 0 && app.Get<Button>("BT_CON_DUT_RS232").Enabled));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Remote_pc_command_is_acted_on_and_answered_unknown_ones_are_named()
        {
            using (var tester = new Tester())
            using (var app = new App())
            using (var pc = new Line(app, "pc", "COM5"))
            {
                // Chooses the loopback entry by its index in the list.
                app.Set("CB_SERVER_IP", app.Ui(() => app.Get<ComboBox>("CB_SERVER_IP").Items.IndexOf("127.0.0.1:lo")));
                Rescan_and_open(app, "configRemotePortToolStripMenuItem", "BT_RESCAN_REMOTE_RS232", "CB_REMOTE_RS232_COMP", "COM5", "BT_CON_REMOTE_RS232");
                Assert.True(app.WaitFor(() => Field<SerialPort>(app, "Serial_listener").IsOpen));
                pc.Send("SET_IP 127.0.0.1");
                // SET_IP connects to the tester and answers the PC with the IP it used.
                Assert.Equal("RWC5020x is connected(IP=127.0.0.1)", pc.Read());
                Assert.Equal(1, Module1.gRWC5020_IsConnected);
                Assert.Equal("CONNECTED", app.Ui(() => app.Get<Button>("BT_CON_STATUS_TXT").Text));
                pc.Send("FORMAT C:");
                // An unknown command is answered with its own text followed by " is unknown".
                Assert.Equal("FORMAT C: is unknown", pc.Read());
                // a command that reaches the port in two pieces
                pc.Write("STA");
                // The one-second gap makes the two pieces arrive separately, so the reply shows
                // they were joined into "STATUS".
                Thread.Sleep(1000);
                pc.Send("TUS");
                Assert.StartsWith("IDLE ", pc.Read());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Chamber_port_opens_and_closes()
        {
            using (var app = new App())
            using (new Line(app, "pc", "COM4"))
            {
                // The field is read once, and the same object is checked after both opening and
                // closing.
                var chamber = Field<SerialPort>(app, "Serial_Chamber_Ctrl");
                Rescan_and_open(app, "configChamberToolStripMenuItem", "BT_RESCAN_RS232_CHAMBER", "CB_CHAMBER_RS232_COMP", "COM4", "BT_CON_CHAMBER_RS232");
                // Opening hides the port panel and locks the port choice.
                Assert.True(app.WaitFor(() => chamber.IsOpen && !app.Get<Panel>("PN_CHAMBER_PORT_CFG").Visible));
                Assert.False(app.Ui(() => app.Get<ComboBox>("CB_CHAMBER_RS232_COMP").Enabled));
                // The panel is reopened from the menu so its button can close the port.
                app.Click("configChamberToolStripMenuItem");
                app.Click("BT_CON_CHAMBER_RS232");
                Assert.True(app.WaitFor(() => !chamber.IsOpen && app.Get<Button>("BT_CON_CHAMBER_RS232").Text == "OPEN PORT"));
                Assert.True(app.Ui(() => app.Get<ComboBox>("CB_CHAMBER_RS232_COMP").Enabled));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Opening_a_port_that_is_gone_says_so_and_leaves_it_closed()
        {
            using (var app = new App())
            {
                using (new Line(app, "dut", "COM3"))
                {
                    // No open button is given, and the port process ends when this block closes,
                    // so COM3 is chosen but gone.
                    Rescan_and_open(app, "BT_DUT_PORT_OPEN", "BT_RESCAN_RS232", "CB_DUT_RS232_COMP", "COM3");
                }
                Assert.True(app.WaitFor(() => !File.Exists(Path.Combine(app.Dir, "COM3"))));
                app.Click("BT_CON_DUT_RS232");
                // Opening a missing port shows "Cannot open COM3".
                Assert.True(app.WaitFor(() => app.Messages().Contains("Cannot open COM3")));
                Assert.False(Field<SerialPort>(app, "serialPort_dut").IsOpen);
                Assert.Equal("OPEN PORT", app.Ui(() => app.Get<Button>("BT_CON_DUT_RS232").Text));
                // The failed open leaves the shared DUT port name empty.
                Assert.Equal("", SharedData.DUT_COMP);
                Assert.Empty(app.Errors);
            }
        }
    }
}
