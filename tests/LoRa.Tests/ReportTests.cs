/*
 * Checks the files that CREATE REPORT writes after an EU certification run, a performance sweep
 * and a FUOTA run, and when nothing was tested. Each run goes through Run, and then Report clicks
 * CREATE REPORT, answers the file-opening error and waits for generation to end. Report returns
 * the .rtf, .doc and .pdf files found under the DUT's path plus the suffix, keyed by extension.
 * PDF text is pulled out of the file's text-drawing lines by a regular expression, so assertions
 * read report lines as plain text joined by newlines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class ReportTests
    {
        // CREATE REPORT as the user clicks it. The report opens at the end, which this host cannot do (no document viewer):
        // that message is answered. Returns the text of the report's files by extension (.pdf: its text lines; others: as stored).
        static Dictionary<string, string> Report(App app, string suffix)
        {
            app.Click("BT_CREATE_REPORT");
            // Generation may take up to 60 s before the box appears.
            Assert.True(app.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"), 60));
            Assert.Equal(new[] { "Opening file error happened" }, app.Messages());
            // Generation has ended once Module1.gGenReport is back at 0 and the button is enabled
            // again.
            Assert.True(app.WaitFor(() => Module1.gGenReport == 0 && app.Get<Button>("BT_CREATE_REPORT").Enabled));
            // The file stem is the DUT folder, a backslash, the DUT name and the suffix, so only
            // the requested report type is read. Only extensions that exist become keys.
            string path = Form1.PrjData.DutPath + "\\" + Form1.PrjData.DutName + suffix;
            // Each PDF line shaped like "(text) Tj ET", optionally with "BT ... Td " before it, or
            // like "(text) '" yields its bracketed text. The texts are joined with newlines in
            // file order.
            return new[] { ".rtf", ".doc", ".pdf" }.Where(e => File.Exists(path + e)).ToDictionary(e => e, e => e == ".pdf"
                ? string.Join("\n", Regex.Matches(File.ReadAllText(path + e), @"^(?:BT .* Td )?\((.*)\) (?:'|Tj ET)$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value))
                : File.ReadAllText(path + e));
        }

        static void Run(App app, string button, int seconds = 60)
        {
            app.Click(button);
            Assert.True(app.WaitFor(() => app.Get<Button>(button).Text == "STOP", 5));
            // The run is done only when Module1.gRunStat is RUN_IDLE and the button is back to
            // START TEST.
            Assert.True(app.WaitFor(() => Module1.gRunStat == _run_mode_t.RUN_IDLE && app.Get<Button>(button).Text == "START TEST", seconds));
        }

        [Fact]
        public void Eu_certification_report_holds_the_tested_items_result_and_is_listed_with_the_dut()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("PRJ");
                var dut = app.NewDut(0);
                // the tester knows the DUT by its own DEV_EUI (EUIs not checked: the run does not set it)
                Assert.Equal("ACK", tester.Ask("CONF:PROTOCOL:DEV_EUI 0x70B3D57ED005A1F2"));
                // Only LORA_CERTI_EU_01_01 is checked, so 1.1 can pass while 1.2 stays NOT TESTED.
                app.ClickNode("TREE_CERTI_EU_TC", "LORA_CERTI_EU_01_01", true);
                Run(app, "BT_RUN_EU_CERTI_TEST");

                var files = Report(app, "_CERTIFICATION_EU_TEST_RESULT");
                // The EU certification report has no .rtf, and its .doc holds RTF text.
                Assert.Equal(new[] { ".doc", ".pdf" }, files.Keys);
                Assert.StartsWith("{\\rtf1", files[".doc"].TrimStart('\uFEFF'));
                string pdf = files[".pdf"];
                Assert.Contains("LoRa EU Certification", pdf);
                Assert.Contains("Tested Device Name    :    " + dut, pdf);
                // The EUI printed must be the one the tester reports, followed by a line end.
                Assert.Matches(@"Device EUI\s+:\s+" + tester.Ask("READ:PROTOCOL:DEV_EUI?") + "\n", pdf);
                Assert.Matches(@"1\.1 Test Mode\s+PASS\n\s+1\.2 Test Mode\s+NOT TESTED", pdf);
                Assert.Contains("LORA_CERTI_EU_01_01 START", pdf);
                Assert.Contains("1.2 Test Mode     : Not Tested", pdf);
                // The footer runs straight into the page count, for example PAGE1 of 3.
                Assert.Matches(@"FOR OFFICIAL USE ONLYPAGE1 of \d+\n", pdf);

                // the report list of the DUT, and a double click opens the selected report
                app.Click("BT_OPEN_REPORT");
                var list = app.Ui(() => app.Get<ListBox>("LST_REPORT").Items.Cast<string>().ToList());
                Assert.Contains(dut + "_CERTIFICATION_EU_TEST_RESULT.pdf", list);
                Assert.Contains(dut + "_CERTIFICATION_EU_TEST_RESULT.doc", list);
                var lst = app.Get<ListBox>("LST_REPORT");
                app.Ui(() => lst.SelectedItem = dut + "_CERTIFICATION_EU_TEST_RESULT.pdf");
                // OnMouseDoubleClick is protected, so it is reached through reflection. The call
                // is posted to the UI thread so that the message box it raises does not block the
                // test.
                app.Form.BeginInvoke(new MethodInvoker(() => typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lst, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) })));
                Assert.True(app.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")));
                // The host has no viewer, so opening the selected report ends in this message.
                Assert.Equal(new[] { "Cannot open file or find correct executables application" }, app.Messages());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Performance_report_holds_the_swept_items_sensitivity()
        {
            using (var tester = new Tester("--dut-interval 0.01"))
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.Show("BT_RUN_PERF_TEST");
                app.NewProject("P1");
                app.NewDut();
                app.Set("NUM_PERF_SENS_STEP_NUMBER", 15);
                app.Set("NUM_PERF_SENS_POW_REPEAT_NUMBER", 10);
                // This is the same DR0 sweep as the performance test: 15 levels down from -125
                // dBm, giving a sensitivity of -136 dBm.
                app.Set("NUM_PERF_SENS_POW_START_DR0", -125);
                app.Set("CK_PERF_RX1_DR0", true);
                Run(app, "BT_RUN_PERF_TEST", 30);

                string pdf = Report(app, "_ED_PERFORMANCE_TEST_RESULT")[".pdf"];
                Assert.Contains("SENSITIVITY & POWER TEST RESULT", pdf);
                Assert.Matches(@"RX1 SENSITIVITY : DR0_SF12BW125\s+-136\.0 dBm\s+PASS", pdf);
                // DR1 was not checked, so its line reads NOT TESTED.
                Assert.Matches(@"RX1 SENSITIVITY : DR1_SF11BW125\s+NOT TESTED", pdf);
                Assert.Contains("-126.0 dBm    PER 0.0 %", pdf);
                // The detail lines match the on-screen result, with four spaces where the screen
                // has a tab.
                Assert.Contains("SENSITIVITY    -136.0 dBm    : PASS", pdf);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Fuota_rwc_report_holds_the_runs_result()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Assert.True(app.Connect());
                app.NewProject("P");
                app.NewDut();
                var bin = Path.Combine(app.Dir, "fw.bin");
                // 300 zero bytes in fragments of 50 make 6 fragments. The report must state that
                // the DUT rebuilt all 300 bytes.
                File.WriteAllBytes(bin, new byte[300]);
                app.Click("BT_FUOTA_FILE_OPEN");
                app.FileDialog(bin);
                app.Set("NUM_FUOTA_FRAG_SIZE", 50);
                Run(app, "BT_RUN_FUOTA_RWC_TEST");

                var files = Report(app, "_FUOTA_RWC_TEST_RESULT");
                // The FUOTA report is written as .doc only.
                Assert.Equal(new[] { ".doc" }, files.Keys);
                Assert.Contains("FUOTA TEST REPORT", files[".doc"]);
                Assert.Contains("LoRaWAN FUOTA TEST RESULT", files[".doc"]);
                Assert.Contains("DUT rebuilt 300 bytes", files[".doc"]);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Reports_with_nothing_tested_give_not_tested_notices_and_none_without_a_dut()
        {
            using (var app = new App())
            {
                // With no project or DUT, the button starts no report: Module1.gGenReport stays 0
                // and no box appears.
                app.Click("BT_CREATE_REPORT");
                Assert.Equal(0, Module1.gGenReport);
                Assert.Empty(app.Messages());

                app.Show("BT_RUN_PERF_TEST");
                app.NewProject("P");
                app.NewDut();
                string perf = Report(app, "_ED_PERFORMANCE_TEST_RESULT")[".pdf"];
                Assert.Matches(@"RX1 SENSITIVITY : DR0_SF12BW125\s+NOT TESTED", perf);
                // Untested TX power items are listed too, for example TXPower 7.
                Assert.Matches(@"TXPower 7\s+: Not Tested", perf);

                app.Show("BT_RUN_EU_CERTI_TEST");
                string cert = Report(app, "_CERTIFICATION_EU_TEST_RESULT")[".pdf"];
                // With nothing run no item can PASS, and the report must not hold the result-file
                // error text.
                Assert.DoesNotContain("PASS", cert);
                Assert.DoesNotContain("Fail to the result file", cert);
                Assert.Contains("5.11 MAC     : Not Tested", cert);
                Assert.Empty(app.Errors);
            }
        }
    }
}
