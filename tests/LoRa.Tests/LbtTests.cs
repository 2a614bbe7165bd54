/*
 * Checks the LBT tab's channel mode and burst mode runs against a Tester started with DUT options.
 * Each run's uplink counts are read out of the report shown in richTextBox1. Ready connects, makes
 * a project and DUT, shows the LBT tab and returns the DUT folder joined with the DUT name; each
 * test adds a result file suffix to that. Uplinks takes the text after the first colon of the
 * first line that mentions UPLINKS, and throws if there is no such line.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class LbtTests
    {
        /// <summary>
        /// This matches the button caption exactly, leading spaces included, since the tests
        /// compare it with ==.
        /// </summary>
        const string RUN = "       RUN";

        // connected, with a new project and DUT, on the LBT tab; returns the DUT's result file name start
        static string Ready(App app)
        {
            Assert.True(app.Connect());
            app.NewProject("P");
            var dut = app.NewDut();
            app.Show("BT_RUN_LBT");
            return Path.Combine(app.Dir, "P", dut, dut);
        }

        static string Shown(App app) => app.Ui(() => app.Get<RichTextBox>("richTextBox1").Text);

        static string Uplinks(string report) => report.Split('\n').First(l => l.Contains("UPLINKS")).Split(':')[1].Trim();

        [Fact]
        public void Channel_mode_run_keeps_the_dut_off_the_channels_above_the_reference_and_shows_its_result_file()
        {
            using (var tester = new Tester("--dut-interval 0.2"))
            using (var app = new App())
            {
                var dut = Ready(app);
                app.Set("CK_LBT_TEST_1", true);
                app.Set("CB_LBT_TEST_1_CH02", 0);     // +5 dB
                app.Set("CB_LBT_TEST_1_CH05", 2);     // +3 dB
                app.Set("CB_LBT_TEST_1_CH07", 11);    // OFF
                app.Click("BT_RUN_LBT");
                // The label must show a run time of 3 before the second click stops the run.
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_LBT_TEST_TIME_1").Text == "RunTime:3"));
                app.Click("BT_RUN_LBT");              // STOP
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_RUN_LBT").Text == RUN, 30));
                Assert.True(File.Exists(dut + "_EDT_LBT_CHANN_MODE_TEST_RESULT.rtf"));
                // Once stopped, the tester is expected to report its RF output off.
                Assert.Equal("OFF", tester.Ask("READ:RWC2020:RF_OUT?"));
                Assert.Equal(Color.Blue, app.Ui(() => app.Get<Label>("LB_LBT_CH_MODE_TITLE").ForeColor));

                // Switching to the burst title and back makes the channel mode result show again,
                // and the report is read from that.
                app.Click("LB_LBT_BURST_MODE_TITLE");
                app.Click("LB_LBT_CH_MODE_TITLE");
                var report = Shown(app);
                Assert.Contains("LBT TEST RESULT", report);
                Assert.Contains("LBT TEST - CHANNEL MODE", report);
                var cnt = Uplinks(report).Split('\t').Select(int.Parse).ToArray();
                // The tab-separated counts are for channels 0 to 7. Channels 2 and 5, raised above
                // the reference, must get no uplinks; all others, including the OFF channel 7,
                // must get some.
                Assert.True(cnt[2] == 0 && cnt[5] == 0 && new[] { 0, 1, 3, 4, 6, 7 }.All(ch => cnt[ch] > 0), Uplinks(report));
                Assert.Contains("PASS", report);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Burst_mode_run_passes_a_dut_that_waits_out_the_bursts_and_fails_one_whose_threshold_is_above_them()
        {
            using (var app = new App())
            {
                string dut = null;
                foreach (var threshold in new[] { "-80", "-60" })
                {
                    using (var tester = new Tester("--dut-interval 0.2 --dut-lbt-threshold " + threshold))
                    {
                        // The DUT is made only on the first pass, and the second pass reuses it
                        // with a new Tester. The old file is deleted so the wait sees only this
                        // pass's file.
                        var file = (dut = dut ?? Ready(app)) + "_EDT_LBT_BURST_MODE_TEST_RESULT.rtf";
                        File.Delete(file);
                        app.Set("CK_LBT_TEST_2", true);
                        app.Set("NUM_LBT_TEST_2_DUR", 1);
                        app.Set("NUM_LBT_NORMAL_TIME", 1);
                        app.Set("NUM_LBT_BURST_TIME", 1);
                        app.Click("BT_RUN_LBT");
                        Assert.True(app.WaitFor(() => app.Get<Button>("BT_RUN_LBT").Text == RUN && File.Exists(file), 30));
                        app.Click("LB_LBT_CH_MODE_TITLE");
                        app.Click("LB_LBT_BURST_MODE_TITLE");
                        var report = Shown(app);
                        Assert.Contains("LBT TEST - BURST MODE", report);
                        var up = Uplinks(report).Split('\t');
                        Assert.NotEqual("NORMAL 0", up[0]);
                        // A DUT threshold of -80 must give a BURST count of 0, PASS and a blue
                        // title. A threshold of -60 must send during the bursts and fail in red.
                        var pass = threshold == "-80";
                        Assert.Equal(pass, up[1] == "BURST 0");
                        Assert.Contains(pass ? "PASS" : "Uplinks above the reference power", report);
                        Assert.Equal(pass ? Color.Blue : Color.Red, app.Ui(() => app.Get<Label>("LB_LBT_BURST_MODE_TITLE").ForeColor));
                        // Leaving for the logging screen and coming back checks that the elapsed
                        // time label is filled from PerfLbtElasedTime, which must not be the
                        // zero-second text.
                        app.Show("BT_START_LOGGING");
                        app.Show("BT_RUN_LBT");
                        Assert.Equal(Form1.PrjData.PerfLbtElasedTime, app.Ui(() => app.Get<Label>("LB_ELAPSED_TIME_TOTAL").Text));
                        Assert.NotEqual(Module1.change_sec2str(0), Form1.PrjData.PerfLbtElasedTime);
                    }
                }
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Run_is_refused_when_the_tester_reports_the_rwc2020a_absent()
        {
            using (var tester = new Tester("--no-rwc2020"))
            using (var app = new App())
            {
                var dut = Ready(app);
                app.Set("CK_LBT_TEST_1", true);
                app.Click("BT_RUN_LBT");
                Assert.True(app.WaitFor(() => app.Messages().Contains("RWC2020A must be connected\nCheck it again")));
                Assert.Equal("RWC2020A : NOT CONNECTED", app.Ui(() => app.Get<Label>("LB_RWC2010A_STAT").Text));
                Assert.Equal(RUN, app.Ui(() => app.Get<Button>("BT_RUN_LBT").Text));
                Assert.Equal("STOPPED", tester.Ask("READ:LINK:STATUS?"));
                // Path.GetDirectoryName drops the name prefix that Ready added and leaves the DUT
                // folder, which must hold no LBT file.
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dut), "*LBT*"));
                Assert.Empty(app.Errors);
            }
        }
    }
}
