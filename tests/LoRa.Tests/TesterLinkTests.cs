/*
 * xUnit tests that drive the WinForms app through the App helper, finding controls by name, while
 * a Tester process acts as the instrument. Each test connects, performs user actions, and then
 * checks both the app's controls and what the tester reports through READ:...? queries. Each test
 * ends by asserting that app.Errors is empty. Nested using blocks dispose App and Tester at the
 * end of each test, which kills the tester process.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class TesterLinkTests
    {
        /// <summary>
        /// Reads the control text on the UI thread and parses it with the invariant culture, so "."
        /// is the decimal separator whatever the machine locale.
        /// </summary>
        static double Num(App app, string label) => double.Parse(app.Ui(() => app.Get<Control>(label).Text), CultureInfo.InvariantCulture);

        /// <summary>
        /// A run counts as finished only when its button shows RUN again and the shared
        /// Module1.gAtest_flag is back to 0. The limit of 60 is passed to WaitFor.
        /// </summary>
        static bool Idle(App app, string run) => app.WaitFor(() => app.Get<Button>(run).Text.Contains("RUN") && Module1.gAtest_flag == 0, 60);

        [Fact]
        public void Idn_connects_with_the_testers_model_serial_and_options_and_disconnects_without_it()
        {
            using (var app = new App())
            {
                using (var tester = new Tester("--model RWC5020B --serial 0x0000042 --options EDT,NST,CERTI_US,900M"))
                {
                    Assert.True(app.Connect());
                    Assert.Equal("CONNECTED", app.Ui(() => app.Get<Button>("BT_CON_STATUS_TXT").Text));
                    Assert.Equal("RWC5020B", app.Ui(() => app.Get<Label>("LB_RWC5020x").Text));
                    Assert.Contains("0x0000042", app.Ui(() => app.Get<Label>("LB_SERIAL").Text));
                    Assert.True(app.Ui(() => app.Get<Button>("BT_RUN_UTIL_NST").Enabled && app.Get<Button>("BT_RUN_US_CERTI_TEST").Enabled));
                    Assert.False(app.Ui(() => app.Get<Button>("BT_RUN_EU_CERTI_TEST").Enabled || app.Get<Button>("BT_RUN_GW_AUTO_TEST").Enabled));
                }
                // The tester has already been disposed here, so this identity query gets no reply.
                // The app must then show DISCONNECTED and disable the option buttons.
                app.Click("BT_IDN");
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_CON_STATUS_TXT").Text == "DISCONNECTED"));
                Assert.False(app.Ui(() => app.Get<Button>("BT_RUN_UTIL_NST").Enabled || app.Get<Button>("BT_RUN_US_CERTI_TEST").Enabled));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Sync_pushes_the_changed_nst_parameters_to_the_tester()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.Set("NUM_MFG_TX_POW", -21.5);
                app.Set("NUM_MFG_FREQ", 868.3);
                app.Set("NUM_MFG_PATHLOSS", 4.5);
                app.Set("CB_MFG_SF", "SF9");
                app.Click("BT_SYNC_NST");
                // The app clears this flag once the sync has finished, and only then are the
                // tester's values read. The expected strings are compared exactly, so "868.300"
                // must keep three decimals.
                Assert.True(app.WaitFor(() => Module1.gChangedNstParmas_Flag == 0));
                Assert.Equal(new[] { "-21.5", "868.300", "4.5", "SF9", "NST_TX" },
                    new[] { "RF:TX_POW", "RF:FREQ", "RF:PATH_LOSS", "NST:TX:SF", "TESTER_MODE" }.Select(k => tester.Ask("READ:" + k + "?")));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Nst_sg_and_sa_run_and_stop_and_show_what_the_tester_measured_and_its_rx_gain_warning()
        {
            using (var tester = new Tester("--options NST,900M --dut-power 12 --dut-interval 0.3"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("P");
                app.NewDut(0, 2);
                // 433.175 MHz falls in the 400 MHz band. The tester holds only NST and 900M, so
                // the run must be refused with the license message.
                app.Set("NUM_MFG_FREQ", 433.175);
                app.Click("BT_RUN_UTIL_NST");
                Assert.True(app.WaitFor(() => app.Messages().Contains("No BAND Option license(400 MHz)")));

                app.Set("NUM_MFG_FREQ", 868.1);
                app.Click("BT_RUN_UTIL_NST");
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_LOG").Text.Contains("TX 50/50")));
                Assert.True(Idle(app, "BT_RUN_UTIL_NST"));

                // Switches the NST direction and the initial RX gain combo boxes to the values 1
                // and 0. The run must then report RXGAIN:HIGH and move the warning panel inside
                // the form's width.
                app.Set("CB_NST_TRX", 1);
                app.Set("NUM_MFG_PATHLOSS", 40);
                app.Set("CB_NST_INIT_RX_G", 0);
                app.Click("BT_RUN_UTIL_NST");
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_NST_RX_P_AVG").Text.Contains(".")));
                Assert.True(app.Ui(() => app.Get<Panel>("PN_RX_GAIN_WARNIG_BODY").Left < app.Form.Width));
                Assert.Equal("RXGAIN:HIGH", app.Ui(() => app.Get<TextBox>("TB_AGC_STAT").Text));
                // A second click on the run button stops the run.
                app.Click("BT_RUN_UTIL_NST");
                // while the run ends on its thread, the user opens Utility > DUT Control and RWC5020x Control: each brings its panel to the front
                for (var end = DateTime.Now.AddSeconds(5); DateTime.Now < end;)
                {
                    // These menu clicks repeat for 5 seconds while the stop completes on the run
                    // thread. Any error they raise fails the final Errors check.
                    app.Click("dUTControlToolStripMenuItem1");
                    app.Click("rWC5020xControlToolStripMenuItem");
                }
                Assert.True(Idle(app, "BT_RUN_UTIL_NST"));
                // After the stop, the warning panel is placed past the form's right edge.
                Assert.True(app.Ui(() => app.Get<Panel>("PN_RX_GAIN_WARNIG_BODY").Left > app.Form.Width));
                // The tester's RX status of IDLE confirms that the stop command reached the
                // tester.
                Assert.Equal("IDLE", tester.Ask("READ:NST:RX:STATUS?"));
                Assert.InRange(Num(app, "LB_NST_RX_P_AVG"), 12 - 40 - 0.5, 12 - 40 + 0.5);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Mfg_run_from_its_screen_sends_the_typed_parameters_fills_the_result_grid_from_the_tester_and_saves_it()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("P");
                app.NewDut(0, 2);
                app.Click("BT_UTIL_MFG");
                app.Set("NUM_MFG_PATHLOSS", 9);
                app.Set("NUM_MFG_PACKETS_NUM", 10);
                app.Click("BT_RUN_UTIL_MFG");
                var grid = app.Get<DataGridView>("DGRID_MFG");
                Assert.True(app.WaitFor(() => grid.Rows.Count > 0 && grid.Rows[0].Cells[5].Value != null, 30));
                app.Click("BT_RUN_UTIL_MFG");
                Assert.True(Idle(app, "BT_RUN_UTIL_MFG"));
                Assert.Equal("IDLE", tester.Ask("READ:NST:MFG:STATUS?"));
                // the tester ran in its MFG mode with the path loss and packet count typed
                Assert.Equal(new[] { "NST_MFG", "9.0", "10" }, new[] { "TESTER_MODE", "RF:PATH_LOSS", "NST:MFG:REPEAT_NUM" }.Select(k => tester.Ask("READ:" + k + "?")));
                var row = app.Ui(() => grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString()).ToArray());
                // The row is read on the UI thread. Cells 0, 2, 4 and 5 are compared as text, and
                // cell 3 is checked by range below.
                Assert.Equal(new[] { "1", "0x0000000000000001", "0.0", "PASS" }, new[] { row[0], row[2], row[4], row[5] });
                // the DUT's 10 dBm less the 9 dB path loss
                Assert.InRange(double.Parse(row[3], CultureInfo.InvariantCulture), 0.5, 1.5);

                app.Click("BT_SAVE_MFG_DATA");
                var file = Path.Combine(app.Dir, "mfg.rtf");
                // FileDialog answers the save dialog that the click opened, using the given path.
                app.FileDialog(file);
                Assert.True(app.WaitFor(() => File.Exists(file)));
                Assert.Contains("PASS", File.ReadAllText(file));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Remote_command_log_is_read_into_a_file_of_the_dut_and_cleared()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("P");
                var dut = app.NewDut();
                app.Click("readCmdsToolStripMenuItem");
                string file = null;
                // Assigning inside the lambda keeps the first matching DutPath file for
                // "<dut>_RmtCmds_*.txt" once it appears.
                Assert.True(app.WaitFor(() => (file = Directory.GetFiles(Form1.PrjData.DutPath, dut + "_RmtCmds_*.txt").FirstOrDefault()) != null));
                var log = File.ReadAllLines(file);
                // Each log line ends with a tab and the command, and connecting has sent *IDN?.
                // The file must hold one line per command the tester counted.
                Assert.Contains(log, l => l.EndsWith("\t*IDN?"));
                Assert.Equal(int.Parse(tester.Ask("READ:INFO:REMOTE_NUM?")), log.Length);

                app.Click("clearCmdsToolStripMenuItem");
                // This is asserted without waiting, so the clear must reach the tester before the
                // click returns.
                Assert.Equal("0", tester.Ask("READ:INFO:REMOTE_NUM?"));
                app.Click("readCmdsToolStripMenuItem");
                Assert.True(app.WaitFor(() => app.Messages().Contains("No remoted cmds in RWC5020x")));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Util_script_is_verified_run_stepped_sent_saved_and_opened()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("P");
                app.NewDut();
                app.Click("rWC5020xControlToolStripMenuItem");
                app.Set("RTB_SEND_CMD", "CONF:RF:TX_POW -33\nCONF:RF:FREQ\nREAD:RF:TX_POW?");
                app.Click("BT_UTIL_RMT_VERIFY_CMD");
                Assert.Contains("Line 2: CONF HAS NO PARAMS", app.Ui(() => app.Get<RichTextBox>("RTB_SPY").Text));

                var script = "CONF:RF:TX_POW -33\n# loss\nSLEEP 100\nCONF:RF:PATH_LOSS 6\nCONF:RF:FREQ 868.5";
                app.Set("RTB_SEND_CMD", script);
                app.Click("BT_UTIL_RMT_SEND_CMDS");
                // The response pane echoes each command followed by ACK. This waits for the echo
                // and ACK of the last command.
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_RSP_FROM_DUT").Text.Contains("CONF:RF:FREQ 868.5\nACK")));
                Assert.True(Idle(app, "BT_UTIL_RMT_SEND_CMDS"));
                Assert.Equal(new[] { "-33", "6", "868.5" }, new[] { "TX_POW", "PATH_LOSS", "FREQ" }.Select(k => tester.Ask("READ:RF:" + k + "?")));

                // With the value 3, the step shows CONF:RF:PATH_LOSS 6, which is the script's
                // fourth line.
                app.Set("NUM_UTIL_RMT_GET_LINE", 3);
                app.Click("BT_UTIL_RMT_STEP_SEND");
                Assert.Equal("CONF:RF:PATH_LOSS 6", app.Ui(() => app.Get<TextBox>("TB_UTIL_RMT_CMD_LINE").Text));
                // The edited line is sent on its own, so the tester's TX power changes from −33 to
                // −12.
                app.Set("TB_UTIL_RMT_CMD_LINE", "CONF:RF:TX_POW -12");
                app.Click("BT_UTIL_RMT_SEND_LINE");
                Assert.Equal("-12", tester.Ask("READ:RF:TX_POW?"));

                var file = Path.Combine(app.Dir, "script.txt");
                app.Click("BT_UTIL_RMT_SAVE_CMD");
                app.FileDialog(file);
                Assert.True(app.WaitFor(() => File.Exists(file)));
                app.Click("BT_UTIL_RMT_CLEAR_CMD");
                app.Click("BT_UTIL_RMT_OPEN_FILE");
                app.FileDialog(file);
                // The save, clear and open round trip must restore the script text, apart from
                // trailing whitespace.
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_SEND_CMD").Text.TrimEnd() == script));
                Assert.Empty(app.Errors);
            }
        }
    }
}
