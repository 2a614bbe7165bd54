/*
 * Drives the certification tabs of the main window through the App helper: it builds a project and
 * DUTs, ticks items in the region trees and presses a tab's RUN button. It then checks the labels,
 * node colours, the result text box and the verdicts written to the DUT's INI file. Ready connects
 * to the tester and creates project "PRJ" with DUT 0, and most tests begin with it. Run waits
 * first for the run to start and then for it to end. Module1 statics are shared global state that
 * the asserts read directly.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class CertiTests
    {
        /// <summary>
        /// Goes through app.Ui because WinForms controls may only be read on the thread that owns
        /// them.
        /// </summary>
        static string Text(App app, string name) => app.Ui(() => app.Get<Control>(name).Text);

        /// <summary>
        /// Nodes.Find searches the whole tree by key and the first match is taken, so a key not in
        /// the tree throws IndexOutOfRangeException instead of returning a colour.
        /// </summary>
        static Color Color(App app, string tree, string node) => app.Ui(() => app.Get<TreeView>(tree).Nodes.Find(node, true)[0].ForeColor);

        /// <summary>
        /// The file name is read from Form1.PrjData.DutIniName at call time, so this reads the INI
        /// of whichever DUT is current. The section is "TESTED_ITEM_INFO_" plus the region tag,
        /// such as "TESTED_ITEM_INFO_EU". The skip test expects "NO" for items whose run was cut
        /// short.
        /// </summary>
        static string Verdict(App app, string region, string item) => new myini.INI(Form1.PrjData.DutIniName).readINI("TESTED_ITEM_INFO_" + region, item, "NO");

        // a connected tester and an EU868 DUT of a new project, made as the user makes them
        static App Ready(Tester tester)
        {
            var app = new App();
            Assert.True(app.Connect());
            app.NewProject("PRJ");
            // DUT index 0 gives the EU868 DUT. The region table of the third test uses 2 for US, 6
            // for AS, 5 for KR and 7 for IN.
            app.NewDut(0);
            return app;
        }

        // RUN of the tab, then the end of the run: the window back to idle
        static void Run(App app, string button)
        {
            app.Click(button);
            // Checking the start flag first means a refused run fails here within 5 s rather than
            // at the 60 s wait. The failure text joins the window's messages with "|".
            Assert.True(app.WaitFor(() => Module1.gAtest_flag == 1, 5), string.Join("|", app.Messages()));
            // Both the global run state and the button label must be back before the run counts as
            // ended. On timeout, the message names the state that was still held.
            Assert.True(app.WaitFor(() => Module1.gRunStat == _run_mode_t.RUN_IDLE && app.Get<Button>(button).Text == "START TEST", 60), button + " still " + Module1.gRunStat);
        }

        [Fact]
        public void Selecting_items_sets_the_counts_the_parameter_panels_and_the_summary()
        {
            using (var app = new App())
            {
                app.NewProject("PRJ");
                app.NewDut(0);

                // the whole EU tree: the 10 items of 5.8 (ADR) stay out while ADR is off
                app.ClickNode("TREE_CERTI_EU_TC", "CERTI_EU", true);
                // Ticking the title again at 49 drops the count from 37 to 20, so 17 selected
                // items sit under chapter 5 while the ADR items stay uncounted.
                Assert.Equal("Selected:37", Text(app, "LB_EU_CERTI_SEL_NUM"));
                Assert.Equal(System.Drawing.Color.Gray, Color(app, "TREE_CERTI_EU_TC", "LORA_CERTI_EU_05_08_C_2"));
                // Ticking also sets the per-item global flag in Module1.
                Assert.True(Module1.CK_EU_CERTI_04_1eii);
                app.ClickNode("TREE_CERTI_EU_TC", "CERTI_EU_05_TITLE", true);
                Assert.Equal("Selected:20", Text(app, "LB_EU_CERTI_SEL_NUM"));

                // the root shows the summary of the DUT: nothing tested yet
                app.ClickNode("TREE_CERTI_EU_TC", "CERTI_EU");
                // Polled with WaitFor instead of read once after the click.
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("richTextBox1").Text.Contains("4.1.e.ii PHY")));
                Assert.Contains("NOT TESTED", Text(app, "richTextBox1"));

                // a title with parameters shows its panel; leaving it keeps the values (an AS923 DUT brings its page up)
                app.NewDut(6);
                app.ClickNode("TREE_CERTI_AS_TC", "CERTI_AS_04_TITLE");
                // A shown parameter panel sits at (4, 22). A hidden one is moved up to a negative
                // Top (checked at 64), not made invisible.
                Assert.Equal(new Point(4, 22), app.Ui(() => app.Get<Panel>("PN_AS_CERTI_PARAM").Location));
                Assert.Equal("[4 RX Windows PER]", Text(app, "LB_AS_CERTI_PARAM_TITLE"));
                app.Set("NUM_AS_PARAM_RX_TARGET_POW", -90);
                app.ClickNode("TREE_CERTI_AS_TC", "CERTI_AS_05_TITLE");
                Assert.True(app.WaitFor(() => app.Get<Panel>("PN_AS_CERTI_PARAM").Top < 0));
                // The value set in the numeric box reaches Module1 by the time the panel is left.
                Assert.Equal(-90, Module1.AS_CERTI_RX12_TARGET_POW);

                app.NewDut(5, op: 1);   // KR920 of the SK operator
                app.ClickNode("TREE_CERTI_SK_TC", "SKT_CERTI_18_TITLE");
                Assert.Equal(new Point(4, 22), app.Ui(() => app.Get<Panel>("PN_SKT_CERTI_18_PARAM").Location));
                app.Set("NUM_SKT_18_PARAM_PER_DR0", 0.25);
                app.ClickNode("TREE_CERTI_SK_TC", "SKT_CERTI_19_TITLE");
                Assert.Equal(new Point(4, 22), app.Ui(() => app.Get<Panel>("PN_SKT_CERTI_POW_PARAM").Location));
                // The DR0 PER box of the item 18 panel is stored in SK_CERTI_17_TARGET_PER once
                // the 19 title is selected.
                Assert.Equal(0.25, Module1.SK_CERTI_17_TARGET_PER);
                // App must have recorded no errors during the whole test.
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Two_EU_items_run_to_verdicts_stored_in_the_DUT()
        {
            using (var tester = new Tester())
            using (var app = Ready(tester))
            {
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01", true);
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_05_09_A", true);
                app.Set("NUM_EU_PARAM_RX_TARGET_POW", -130);    // below the DUT's sensitivity: the PER test fails
                // 20 packets keep the run short.
                app.Set("NUM_EU_PARAM_RX_PACKET_NUM", 20);
                Run(app, "BT_RUN_EU_CERTI_TEST");

                Assert.Equal("PASS", Verdict(app, "EU", "LORA_CERTI_EU_01_01"));
                Assert.Equal("FAIL", Verdict(app, "EU", "LORA_CERTI_EU_05_09_A"));
                // A passed item turns blue. Its failed sibling turns the chapter title red.
                Assert.Equal(System.Drawing.Color.Blue, Color(app, "TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01"));
                Assert.Equal(System.Drawing.Color.Red, Color(app, "TREE_CERTI_EU_TC", "CERTI_EU_05_TITLE"));
                // With the level below sensitivity, no packet comes through, so PER is 1.000
                // against the 0.050 limit.
                Assert.Contains("PER 1.000 > 0.050", Text(app, "richTextBox1"));
                // After the run, the label goes back to the selection count: 2 items.
                Assert.Equal("Selected:2", Text(app, "LB_EU_CERTI_SEL_NUM"));

                // a tested item shows its stored result, the root the summary
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01");
                // A tested item shows only its own stored log, without the other item's.
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("richTextBox1").Text.Contains("LORA_CERTI_EU_01_01 START")));
                Assert.DoesNotContain("05_09_A", Text(app, "richTextBox1"));
                app.ClickNode("TREE_CERTI_EU_TC", "CERTI_EU");
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("richTextBox1").Text.Contains("FAIL")));
                Assert.Contains("PASS", Text(app, "richTextBox1"));

                // above the sensitivity it passes
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01", true);
                // A click without the tick flag selects the node, which brings up its parameter
                // panel so the level can be changed.
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_05_09_A");    // its parameters show
                app.Set("NUM_EU_PARAM_RX_TARGET_POW", -100);
                Run(app, "BT_RUN_EU_CERTI_TEST");
                Assert.Equal("PASS", Verdict(app, "EU", "LORA_CERTI_EU_05_09_A"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void One_item_of_every_other_region_and_of_ALL_runs_to_a_verdict_on_the_page_of_its_DUT()
        {
            using (var tester = new Tester())
            using (var app = Ready(tester))
            {
                // the DUT made: region (KR with the SK operator, EU with LoRaWAN 1.0.4), its item, RUN, the verdict's section
                var runs = new[]
                {
                    new object[] { 2, 0, 0, "TREE_CERTI_US_TC", "CERTI_US_10_01", "BT_RUN_US_CERTI_TEST", "US" },
                    new object[] { 6, 0, 0, "TREE_CERTI_AS_TC", "CERTI_AS_16_01", "BT_RUN_AS_CERTI_TEST", "AS" },
                    new object[] { 5, 0, 0, "TREE_CERTI_KR_TC", "CERTI_KR_14_01", "BT_RUN_KR_CERTI_TEST", "KR" },
                    new object[] { 7, 0, 0, "TREE_CERTI_IN_TC", "CERTI_IN_13_01", "BT_RUN_IN_CERTI_TEST", "IN" },
                    new object[] { 5, 0, 1, "TREE_CERTI_SK_TC", "SKT_CERTI_18_1", "BT_RUN_SK_CERTI_TEST", "SKT" },
                    new object[] { 0, 2, 0, "TREE_CERTI_ALL_TC", "LORA_CERTI_ALL_01_01 ", "BT_RUN_ALL_CERTI_TEST", "EU_868" },
                };
                // Each row makes a DUT, ticks one item, runs it and reads its verdict. The section
                // tags differ from the tree names: "SKT" for the SK tree and "EU_868" for ALL. The
                // ALL item key ends in a space. It is clicked as written and trimmed only for the
                // INI lookup.
                var duts = runs.Select(r =>
                {
                    // NewDut returns the DUT's name, which is kept for SelectDut and for the
                    // report path.
                    var dut = app.NewDut((int)r[0], version: (int)r[1], op: (int)r[2]);
                    app.ClickNode((string)r[3], (string)r[4], true);
                    Run(app, (string)r[5]);
                    Assert.Equal("PASS", Verdict(app, (string)r[6], ((string)r[4]).Trim()));
                    return dut;
                }).ToList();

                // the page and the report follow the DUT picked, whichever was open before
                app.SelectDut(duts[0]);
                Assert.Equal("TAB_CERTI_US", app.Ui(() => app.Get<TabControl>("TAB_CERTI_SUB").SelectedTab.Name));
                app.Click("BT_CREATE_REPORT");
                // A second open form means a message box has appeared.
                Assert.True(app.WaitFor(() => Application.OpenForms.Count > 1, 60));
                Assert.Equal(new[] { "Opening file error happened" }, app.Messages());   // no document viewer here
                // The report file is written under Dir/PRJ/<dut>/ even though opening it failed.
                Assert.True(File.Exists(Path.Combine(app.Dir, "PRJ", duts[0], duts[0] + "_CERTIFICATION_USCA_TEST_RESULT.doc")));
                app.Click("BT_US_CERTI_CONFIG");    // the configuration window, as from EU CERTI CONFIG
                // The configuration panel counts as shown once its Left is not negative.
                Assert.True(app.WaitFor(() => app.Get<Panel>("PN_PERF_TEST_CONFIG").Left >= 0));
                app.Click("BT_CANCEL_PARAM");
                app.SelectDut(duts[5]);
                // Picking the DUT made for ALL switches the page to the ALL tab.
                Assert.Equal("TAB_CERTI_ALL", app.Ui(() => app.Get<TabControl>("TAB_CERTI_SUB").SelectedTab.Name));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Skip_ends_the_current_item_and_stop_the_run()
        {
            using (var tester = new Tester())
            using (var app = Ready(tester))
            {
                // Each of the three items is ticked; 04_01_C runs first.
                foreach (var item in new[] { "LORA_CERTI_EU_04_01_C", "LORA_CERTI_EU_05_09_A", "LORA_CERTI_EU_05_09_B" })
                {
                    app.ClickNode("TREE_CERTI_EU_TC", item, true);
                }
                app.Set("NUM_EU_PARAM_RX_PACKET_NUM", 2000);   // 20 s each
                app.Click("BT_RUN_EU_CERTI_TEST");
                // During a run, the label shows "Testing:" with the current item number and the
                // total.
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_EU_CERTI_SEL_NUM").Text == "Testing:1/3"));
                // The running node's text gets " - Testing" appended.
                Assert.Equal("4.1.c PHY - Testing", app.Ui(() => app.Get<TreeView>("TREE_CERTI_EU_TC").Nodes.Find("LORA_CERTI_EU_04_01_C", true)[0].Text));
                app.Click("BT_SKIP_CUR_ITEM_EU");
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_EU_CERTI_SEL_NUM").Text == "Testing:2/3"));
                // RUN pressed during a run stops it, so 05_09_B is never started.
                app.Click("BT_RUN_EU_CERTI_TEST");
                Assert.True(app.WaitFor(() => Module1.gRunStat == _run_mode_t.RUN_IDLE && app.Get<Button>("BT_RUN_EU_CERTI_TEST").Text == "START TEST"));

                // Neither the skipped item nor the stopped item gets a stored verdict.
                Assert.Equal("NO", Verdict(app, "EU", "LORA_CERTI_EU_04_01_C"));
                Assert.Equal("NO", Verdict(app, "EU", "LORA_CERTI_EU_05_09_A"));
                // Reads the tester's log of remote commands: first the count, then each entry by
                // index.
                var log = Enumerable.Range(0, int.Parse(tester.Ask("READ:INFO:REMOTE_NUM?"))).Select(i => tester.Ask("READ:INFO:REMOTE_CMD? " + i)).ToList();
                // Two starts (04_01_C and 05_09_A) and two stops (one from skip, one from stop).
                // The third item sent neither.
                Assert.Equal(2, log.Count(l => l.Contains("EXEC:CERT:ITEM ")));
                Assert.Equal(2, log.Count(l => l.Contains("EXEC:CERT:ITEM_STOP")));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void A_run_is_refused_without_tester_or_DUT()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01", true);
                // Without a tester connection, both the EU RUN button and the ALL RUN button are
                // disabled.
                Assert.False(app.Ui(() => app.Get<Button>("BT_RUN_EU_CERTI_TEST").Enabled || app.Get<Button>("BT_RUN_ALL_CERTI_TEST").Enabled));
                Assert.True(app.Connect());
                // Connected but with no project, RUN only shows a message. The start flag stays 0
                // and the label is unchanged.
                app.Click("BT_RUN_EU_CERTI_TEST");
                Assert.True(app.WaitFor(() => Application.OpenForms.Count > 1));
                Assert.Equal(new[] { "You have to create or open a Project" }, app.Messages());
                Assert.Equal(0, Module1.gAtest_flag);
                Assert.Equal("START TEST", Text(app, "BT_RUN_EU_CERTI_TEST"));
                Assert.Empty(app.Errors);
            }
        }
    }
}
