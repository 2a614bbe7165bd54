/*
 * Drives the performance screen against a running tester: a sensitivity sweep of two RX1 data
 * rates, the TX power items at two indexes, a stop in the middle of a run, and the red or black
 * marking of criteria that cannot be met. The run tests connect the App, build a project with one
 * DUT through Dut, and set the screen's numeric and check controls. They then start the run
 * through Run, which waits for the button to pass through STOP and back to START TEST. Result
 * clicks an item's title and returns the text shown in the result box, and the tester's state is
 * queried afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class PerfTests
    {
        // an EU868 class A end device of a new project, then the PER / TX power screen brought up
        static void Dut(App app)
        {
            app.NewProject("P1");
            app.NewDut();
            app.Show("BT_RUN_PERF_TEST");
        }

        static bool Run(App app, double seconds = 30)
        {
            // Both waits must succeed: STOP within 5 s shows the run started, and START TEST
            // within the given seconds shows it ended. The && skips the long wait when the run
            // never started, and either timeout returns false.
            app.Click("BT_RUN_PERF_TEST");
            return app.WaitFor(() => app.Get<Button>("BT_RUN_PERF_TEST").Text == "STOP", 5)
                && app.WaitFor(() => app.Get<Button>("BT_RUN_PERF_TEST").Text == "START TEST", seconds);
        }

        // the item's stored result, as a click on its title shows it
        static string Result(App app, string item)
        {
            app.Click(item);
            // Waits until the box holds a colon before reading it. The wait's own result is
            // ignored, so a timeout shows up as a failed assertion on the returned text.
            app.WaitFor(() => app.Get<RichTextBox>("richTextBox1").Text.Contains(":"));
            return app.Ui(() => app.Get<RichTextBox>("richTextBox1").Text);
        }

        [Fact]
        public void Per_sweep_of_two_rx1_drs_finds_each_drs_sensitivity_and_judges_it_by_its_criteria()
        {
            using (var tester = new Tester("--dut-interval 0.01"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                // 15 levels from a start of -125 dBm reach -139 dBm at the one dB spacing the last
                // test shows, so both expected sensitivities (-136 and -131 dBm) lie inside the
                // sweep. 10 packets per level make a single loss a PER of 10 %.
                app.Set("NUM_PERF_SENS_STEP_NUMBER", 15);
                app.Set("NUM_PERF_SENS_POW_REPEAT_NUMBER", 10);
                app.Set("NUM_PERF_SENS_POW_START_DR0", -125);  // the rows of the DRs are shown
                app.Set("NUM_PERF_SENS_POW_START_DR2", -125);
                // DR2's criteria of -135 dBm is deeper than the -131 dBm it reaches, so DR2 must
                // FAIL, while DR0 keeps its own criteria and passes.
                app.Set("NUM_PERF_SENS_POW_CRITERIA_DR2", -135);
                app.Set("CK_PERF_RX1_DR0", true);
                app.Set("CK_PERF_RX1_DR2", true);
                // The label counts the checked items, here the two RX1 DRs.
                Assert.Equal("Selected : 2", app.Ui(() => app.Get<Label>("LB_PERF_TESTING_CNT").Text));

                Assert.True(Run(app));

                // SF12 hears 5 dB (2 SF steps of 2.5 dB) deeper than SF10: -136 and -131 dBm with PER 0 over 10 packets
                string dr0 = Result(app, "LB_PERF_RX1_DR0"), dr2 = Result(app, "LB_PERF_RX1_DR2");
                Assert.Contains("RX1 SENSITIVITY : DR0_SF12BW125", dr0);
                Assert.Contains("SENSITIVITY\t-136.0 dBm\t: PASS", dr0);
                // At -132 dBm one of the 10 packets was lost, so the deepest level with PER 0 is
                // -131 dBm, one step above, which misses the -135 dBm criteria.
                Assert.Contains("-132.0 dBm\tPER 10.0 %", dr2);
                Assert.Contains("SENSITIVITY\t-131.0 dBm\t: FAIL", dr2);
                // The tested DR2 title is expected in blue, unlike the black title of the untested
                // item in the stop test.
                Assert.Equal(Color.Blue, app.Ui(() => app.Get<Label>("LB_PERF_RX1_DR2").ForeColor));
                // Each swept DR gets its graph check box ticked and its flag set in
                // Module1.gPerGraphDr, which is indexed by DR number.
                Assert.True(app.Ui(() => app.Get<CheckBox>("CK_GRH_DR0").Checked && app.Get<CheckBox>("CK_GRH_DR2").Checked));
                Assert.True(Module1.gPerGraphDr[0] && Module1.gPerGraphDr[2]);
                // After the run the tester's link must be back to STOPPED.
                Assert.Equal("STOPPED", tester.Ask("READ:LINK:STATUS?"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Tx_power_items_measure_the_devices_power_at_each_index_against_their_criteria()
        {
            using (var tester = new Tester("--dut-interval 0.01 --dut-power 14"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                app.Click("LB_PERF_T_POW_TEST_TITLE");      // the TX power test: its parameters and items
                // Index 2 gets a 5 to 8 dBm window that its 10 dBm output exceeds, so it must
                // FAIL; index 0 keeps its own criteria.
                app.Set("NUM_PERF_SENS_POW_CRI_POW_MIN_2", 5);
                app.Set("NUM_PERF_SENS_POW_CRI_POW_MAX_2", 8);
                app.Set("CK_PERF_TXP_IDX_0", true);
                app.Set("CK_PERF_TXP_IDX_2", true);
                Assert.Equal("Selected : 2", app.Ui(() => app.Get<Label>("LB_PERF_TESTING_CNT").Text));

                Assert.True(Run(app));

                // index n: the device's 14 dBm less 2n dB, 10 uplinks
                Assert.Contains("AVG 14.03 dBm, MIN 13.60 dBm, MAX 14.40 dBm\t: PASS", Result(app, "LB_PER_TX_POW_IDX_0_TITLE"));
                // Index 2 is 14 - 2 * 2 = 10 dBm. The spread around the level (AVG +0.03, MIN
                // -0.40, MAX +0.40 dB) is the same at both indexes.
                Assert.Contains("AVG 10.03 dBm, MIN 9.60 dBm, MAX 10.40 dBm\t: FAIL", Result(app, "LB_PER_TX_POW_IDX_2_TITLE"));
                // The tester's power count is 10, matching the 10 uplinks per index.
                Assert.Equal("10", tester.Ask("READ:POWER:ALL:NUM?"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Stop_ends_the_running_sweep_and_leaves_the_rest_untested()
        {
            using (var tester = new Tester("--dut-interval 0.01"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                Dut(app);
                // 50 levels make the DR1 sweep long enough to be stopped midway, before the TX
                // power item gets its turn.
                app.Set("NUM_PERF_SENS_STEP_NUMBER", 50);
                app.Set("CK_PERF_RX1_DR1", true);
                app.Click("LB_PERF_T_POW_TEST_TITLE");
                app.Set("CK_PERF_TXP_IDX_0", true);
                app.Click("BT_RUN_PERF_TEST");
                // Waits until the PER status shows a percentage and no longer begins with "0 ", so
                // the sweep is under way before STOP is pressed.
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_PER_STAT").Text.Contains("%") && !app.Get<Label>("LB_PER_STAT").Text.StartsWith("0 ")));

                app.Click("BT_RUN_PERF_TEST");
                // The second click asks for the stop. The button reads Waiting... until the run
                // winds down and returns to START TEST.
                Assert.Equal("Waiting...", app.Ui(() => app.Get<Button>("BT_RUN_PERF_TEST").Text));
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_RUN_PERF_TEST").Text == "START TEST"));

                // The tester's sweep is idle short of 100 % progress and no power was measured, so
                // the TX power item never ran.
                Assert.Equal("IDLE", tester.Ask("READ:SENSITIVITY:STATUS?"));
                Assert.True(int.Parse(tester.Ask("READ:SENSITIVITY:PROGRESS?")) < 100);
                Assert.Equal("0", tester.Ask("READ:POWER:ALL:NUM?"));
                string dr1 = Result(app, "LB_PERF_RX1_DR1");
                Assert.Contains("RX1 SENSITIVITY : DR1_SF11BW125", dr1);
                // The stopped DR1 item reports Not Tested, and its title stays black.
                Assert.Contains("\t : Not Tested", dr1);
                Assert.Equal(Color.Black, app.Ui(() => app.Get<Label>("LB_PERF_RX1_DR1").ForeColor));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Criteria_outside_the_sweep_or_below_the_target_power_show_red()
        {
            // No tester is connected, because the colours follow the values as they are set, with
            // no run.
            using (var app = new App())
            {
                Dut(app);
                // DR0 sweeps -100 .. -109 dBm: a criteria of -120 dBm can never be met
                app.Set("NUM_PERF_SENS_POW_CRITERIA_DR0", -120);
                Assert.Equal(Color.Red, app.Ui(() => app.Get<NumericUpDown>("NUM_PERF_SENS_POW_CRITERIA_DR0").ForeColor));
                // 25 levels from -99 dBm reach -123 dBm
                app.Set("NUM_PERF_SENS_STEP_NUMBER", 25);
                app.Set("NUM_PERF_SENS_POW_START_DR0", -99);
                // -120 dBm now lies inside -99 to -123 dBm, so the box goes back to black. The
                // stored criteria holds -120 in either colour.
                Assert.Equal(Color.Black, app.Ui(() => app.Get<NumericUpDown>("NUM_PERF_SENS_POW_CRITERIA_DR0").ForeColor));
                Assert.Equal(-120, Module1.gPerfTesting[0].cri);

                // CW: the DUT sends the target power, so the criteria must hold it
                app.Click("LB_PERF_T_POW_TEST_TITLE");
                // Mode index 2 with a 20 dBm target for power item 3: the maximum criteria box is
                // expected red and the minimum one black.
                app.Set("CB_PERF_TXPOW_MODE", 2);
                app.Set("NUM_PERF_POW_TARGET_3", 20);
                Assert.Equal(Color.Red, app.Ui(() => app.Get<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MAX_3").ForeColor));
                Assert.Equal(Color.Black, app.Ui(() => app.Get<NumericUpDown>("NUM_PERF_SENS_POW_CRI_POW_MIN_3").ForeColor));
                Assert.Empty(app.Errors);
            }
        }
    }
}
