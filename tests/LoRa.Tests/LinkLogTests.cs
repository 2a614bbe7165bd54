/*
 * Exercises the link tab for an end device. The tests cover live logging with colour, columns and
 * saving to a file; a single MAC command sent and answered; and a two-step MAC script that is
 * built, saved, reopened and run in order. They also cover skipping and stopping a script run, and
 * the connect prompt each action gives without a tester. Dut opens a new project with one DUT, and
 * Log reads RTB_LOG on the UI thread. Dump flattens a script step's node tree into text, so whole
 * steps can be compared before saving and after reopening.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class LinkLogTests
    {
        // the link tab works on an end device of an open project
        static void Dut(App app)
        {
            app.NewProject("P1");
            app.NewDut();
        }

        static string Log(App app) => app.Ui(() => app.Get<RichTextBox>("RTB_LOG").Text);

        // a script step with its options, commands and parameters as one text
        static string Dump(TreeNode n) => n.Text + "{" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(Dump)) + "}";

        [Fact]
        public void Logging_shows_the_link_messages_in_colour_and_columns_and_saves_them_to_a_file()
        {
            using (var tester = new Tester("--dut-interval 0.3"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                app.Click("BT_SEL_LINK_LOG_TAB");
                // With raw data on, each decoded message gets a hex line beneath it, which the
                // join assertion below reads.
                app.Set("CK_LINK_SHOW_RAW_DATA", true);
                app.Click("BT_START_LOGGING");
                Assert.Equal("RUNNING", tester.Ask("READ:LINK:STATUS?"));
                Assert.Equal("STOP", app.Ui(() => app.Get<Button>("BT_START_LOGGING").Text));

                app.Click("screenCaptureToolStripMenuItem");
                app.Set("CB_WITHOUT_NAME", true);
                app.Click("PN_CLOSE_SCR_CAPT");
                app.Click("BT_SAVE_LOG_AS_FILE");
                // Backslashes become slashes so the name can be compared with app.Dir by prefix.
                var file = app.Ui(() => app.Get<TextBox>("TB_LOGGING_FNAME").Text).Replace('\\', '/');
                Assert.StartsWith(app.Dir, file);
                Assert.True(app.WaitFor(() => Log(app).Contains("UNCONFIRMED_DATA_UP")));
                // The second click ends saving only after an uplink has been logged, so the file
                // holds at least one data line.
                app.Click("BT_SAVE_LOG_AS_FILE");
                Assert.Equal("START SAVING", app.Ui(() => app.Get<Button>("BT_SAVE_LOG_AS_FILE").Text));

                var log = Log(app).Split('\n');
                var join = log.First(l => l.Contains("JOIN_REQUEST"));
                // The whitespace-split columns are direction, a one-digit channel, DR 5, SF 7, BW
                // 125 and power 10.0.
                Assert.Matches(@"^UL\s+\d\s+5\s+7\s+125\s+10\.0\s", join.Trim());
                Assert.Equal("4001000001010001", log[System.Array.IndexOf(log, join) + 1].Trim());
                var green = app.Ui(() =>
                {
                    var rtb = app.Get<RichTextBox>("RTB_LOG");
                    // Four characters from the start of JOIN_REQUEST are selected, so
                    // SelectionColor reads that text's colour.
                    rtb.Select(rtb.Text.IndexOf("JOIN_REQUEST"), 4);
                    return rtb.SelectionColor;
                });
                // The colours are compared by ToArgb because Color equality also compares whether
                // a colour is a named one, and the colour read back from the box is not the named
                // DarkGreen.
                Assert.Equal(Color.DarkGreen.ToArgb(), green.ToArgb());

                // Blank lines are dropped so that saved[0] is the tab-separated header.
                var saved = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
                Assert.StartsWith("L\tCH\tDR\tSF\tBW\tPow", saved[0]);
                Assert.Contains(saved, l => l.StartsWith("UL\t") && l.Contains("\tJOIN_REQUEST\t"));

                app.Click("BT_START_LOGGING");
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_START_LOGGING").Text == "START"));
                Assert.Equal("STOPPED", tester.Ask("READ:LINK:STATUS?"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Mac_command_set_up_in_the_link_tab_is_sent_and_answered()
        {
            using (var tester = new Tester("--dut-interval 0.3"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                app.Set("CK_MAC_CMD_1_SET", true);
                // Index 1 of the command list is the LINK_ADR_REQ checked in the log below, sent
                // with TX power 3, which the tester must read back.
                app.Set("CB_UTIL_EDT_MAC_CMD_1", 1);
                app.Set("MAC_1_LINKADR_NUM_TXPOW", 3);
                app.Click("BT_MAC_SEND");
                // While the command is out, SEND reads STOP and script run is disabled; both must
                // come back once the answer arrives.
                Assert.Equal("STOP", app.Ui(() => app.Get<Button>("BT_MAC_SEND").Text));
                Assert.False(app.Ui(() => app.Get<Button>("BT_RUN_MAC_SCRIPT").Enabled));
                Assert.Equal("3", tester.Ask("READ:LINK:ADR_TX_POW?"));

                Assert.True(app.WaitFor(() => app.Get<Button>("BT_MAC_SEND").Text == "SEND" && app.Get<Button>("BT_RUN_MAC_SCRIPT").Enabled));
                Assert.True(app.WaitFor(() => Log(app).Contains("LINK_ADR_ANS")));
                Assert.Contains("LINK_ADR_REQ", Log(app));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Two_step_mac_script_is_built_saved_reopened_and_run_to_its_end()
        {
            using (var tester = new Tester("--dut-interval 0.3"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                var tree = app.Get<TreeView>("TREE_MAC_CMD_SCRIPT");
                app.Set("TB_USER_PAYLOAD", "A1B2");
                app.Set("CK_MAC_CMD_1_SET", true);
                app.Set("CB_UTIL_EDT_MAC_CMD_1", 1);
                app.Click("BT_ADD_MAC_CMD");
                // Index 2 adds the DUTY_CYCLE step. Moving it up puts it first, and the run order
                // check at the end relies on that.
                app.Set("CB_UTIL_EDT_MAC_CMD_1", 2);
                app.Click("BT_ADD_MAC_CMD");
                app.Ui(() => tree.SelectedNode = tree.Nodes[1]);
                app.Click("BT_TREE_MAC_ITEM_UP");
                var steps = app.Ui(() => tree.Nodes.Cast<TreeNode>().Select(Dump).ToArray());
                Assert.Equal(2, steps.Length);
                Assert.Contains("DUTY_CYCLE", steps[0]);
                Assert.Contains("LINK_ADR_REQ", steps[1]);

                var file = Path.Combine(app.Dir, "two.scr");
                app.Click("BT_SAV_MAC_SCRIPT");
                app.FileDialog(file);
                Assert.True(app.WaitFor(() => File.Exists(file)));
                app.Ui(() => tree.SelectedNode = tree.Nodes[0]);
                app.Click("BT_DEL_MAC_CMD");
                // One step is left after the delete. The reopened file must then give exactly the
                // two saved steps, so opening is expected to replace the tree rather than add to
                // it.
                Assert.Equal(1, app.Ui(() => tree.Nodes.Count));
                app.Click("BT_OPEN_MAC_SCRIPT");
                app.FileDialog(file);
                Assert.True(app.WaitFor(() => tree.Nodes.Count == 2));
                Assert.Equal(steps, app.Ui(() => tree.Nodes.Cast<TreeNode>().Select(Dump).ToArray()));

                app.Click("BT_RUN_MAC_SCRIPT");
                Assert.Equal("STOP", app.Ui(() => app.Get<Button>("BT_RUN_MAC_SCRIPT").Text));
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_RUN_MAC_SCRIPT").Text == "RUN" && app.Get<Button>("BT_RUN_MAC_SCRIPT").Enabled, 40));
                var log = Log(app);
                // The DUTY_CYCLE answer must come before the LINK_ADR answer, matching the tree
                // order after the move.
                Assert.True(log.IndexOf("DUTY_CYCLE_ANS") > 0 && log.IndexOf("DUTY_CYCLE_ANS") < log.IndexOf("LINK_ADR_ANS"));
                Assert.Equal("STOPPED", tester.Ask("READ:LINK:STATUS?"));
                // No step may keep its " - Testing" mark once the run has ended.
                Assert.DoesNotContain(app.Ui(() => tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()), t => t.Contains("Testing"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Skip_ends_the_step_waiting_for_its_answer_and_stop_ends_the_run()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                var tree = app.Get<TreeView>("TREE_MAC_CMD_SCRIPT");
                app.Set("CK_MAC_CMD_1_SET", true);
                app.Click("BT_ADD_MAC_CMD");
                app.Click("BT_ADD_MAC_CMD");
                app.Click("BT_RUN_MAC_SCRIPT");
                // This tester runs without --dut-interval. The first step shows " - Testing" while
                // it waits for its answer, and the skip must move that mark to the second step.
                Assert.True(app.WaitFor(() => tree.Nodes[0].Text.EndsWith(" - Testing") && app.Get<Button>("BT_RUN_MAC_SCRIPT").Enabled));
                app.Click("BT_SKIP_SCRIPT_RUN");
                Assert.True(app.WaitFor(() => tree.Nodes[1].Text.EndsWith(" - Testing")));
                // The run button acts as STOP here. Afterwards the link must be stopped and no
                // DEVICE_STATUS_ANS logged.
                app.Click("BT_RUN_MAC_SCRIPT");
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_RUN_MAC_SCRIPT").Text == "RUN" && app.Get<Button>("BT_RUN_MAC_SCRIPT").Enabled));
                Assert.Equal("STOPPED", tester.Ask("READ:LINK:STATUS?"));
                Assert.DoesNotContain("DEVICE_STATUS_ANS", Log(app));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Without_a_tester_logging_mac_send_and_script_run_ask_to_connect_first()
        {
            using (var app = new App())
            {
                Dut(app);
                app.Set("CK_MAC_CMD_1_SET", true);
                app.Click("BT_ADD_MAC_CMD");
                // Each of the three buttons is expected to leave exactly that one connect message
                // and keep its caption, with the auto test flag still 0.
                foreach (var bt in new[] { "BT_RUN_MAC_SCRIPT", "BT_START_LOGGING", "BT_MAC_SEND" })
                {
                    app.Click(bt);
                    Assert.Equal(new[] { "Connect RWC5020x First" }, app.Messages());
                }
                Assert.Equal("RUN START SEND", app.Ui(() => app.Get<Button>("BT_RUN_MAC_SCRIPT").Text + " " + app.Get<Button>("BT_START_LOGGING").Text + " " + app.Get<Button>("BT_MAC_SEND").Text));
                Assert.Equal(0, Module1.gAtest_flag);
                Assert.Empty(app.Errors);
            }
        }
    }
}
