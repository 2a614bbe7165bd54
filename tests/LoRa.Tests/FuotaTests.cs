/*
 * Drives the FUOTA tab through the App harness against a Tester that is queried with text
 * commands. The tests check how a firmware file is split into fragments, what a stopped RWC run
 * and a full run report, and that fragment settings stay with each DUT. Bin writes a 300-byte file
 * into the test folder. Dut connects and makes a project with one DUT. Open_bin loads the file
 * through the open button and file dialog, and the fragment counts asserted later are worked from
 * that 300-byte size.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class FuotaTests
    {
        // a firmware file of 300 bytes in the test folder
        static string Bin(App app)
        {
            var bin = Path.Combine(app.Dir, "fw.bin");
            // Byte i holds i * 7 cast to byte, so values wrap past 255: i = 37 gives 259, which is
            // stored as 3.
            File.WriteAllBytes(bin, Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray());
            return bin;
        }

        // connected, in a new project with a new DUT: its name
        static string Dut(App app)
        {
            Assert.True(app.Connect());
            app.NewProject("P");
            return app.NewDut();
        }

        static void Open_bin(App app)
        {
            app.Click("BT_FUOTA_FILE_OPEN");
            app.FileDialog(Bin(app));
            Assert.True(app.WaitFor(() => app.Get<Label>("LB_FUOTA_FSIZE").Text == "300 Bytes"));
        }

        [Fact]
        public void Rwc_run_after_a_stopped_one_sends_the_bin_and_shows_the_dut_result_kept_with_the_dut()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                var dut = Dut(app);
                Open_bin(app);
                var rtf = Form1.PrjData.DutPath + "/" + dut + "_FUOTA_RESULT.rtf";

                // a run stopped midway fails; the next run goes on to its end
                app.Set("NUM_FUOTA_FRAG_SIZE", 4);
                // A 4-byte fragment size splits 300 bytes into 75 fragments, which keeps the run
                // going long enough for the second click to stop it after progress first moves.
                app.Click("BT_RUN_FUOTA_RWC_TEST");
                Assert.True(app.WaitFor(() => app.Get<ProgressBar>("PROG_FUOTA").Value > 0));
                app.Click("BT_RUN_FUOTA_RWC_TEST");
                Assert.True(app.WaitFor(() => Module1.gProgRunningFlag == 0 && app.Get<Button>("BT_RUN_FUOTA_RWC_TEST").Text == "START TEST"));
                Assert.Equal("FAIL", tester.Ask("READ:FUOTA:RESULT?"));
                // Deleting the stopped run's result file means the later File.Exists wait passes
                // only once the second run writes its own file.
                File.Delete(rtf);

                // the FUOTA CERT tab shown right after START TEST: still the RWC run
                app.Set("NUM_FUOTA_FRAG_SIZE", 20);
                app.Click("BT_RUN_FUOTA_RWC_TEST");
                app.Click("BT_UTIL_FUOTA_CERT");
                // The FUOTA CERT click comes straight after START TEST, yet the wait expects the
                // RWC run to finish and write its file, with a timeout of 60 for the whole
                // transfer.
                Assert.True(app.WaitFor(() => File.Exists(rtf) && app.Get<Button>("BT_RUN_FUOTA_RWC_TEST").Text == "START TEST", 60));

                // 300 bytes: 15 fragments of 20 bytes, all rebuilt by the DUT
                Assert.Equal(new[] { "15", "0", "PASS" }, new[] { "READ:LINK:NB_FRAG?", "READ:LINK:FRAG_PADDING?", "READ:FUOTA:RESULT?" }.Select(tester.Ask));
                var text = app.Ui(() => app.Get<RichTextBox>("richTextBox1").Text);
                Assert.Contains("FragDataBlock 15/15", text);
                Assert.Contains("DUT rebuilt 300 bytes", text);
                Assert.Contains("PASS", text);
                Assert.Equal(100, app.Ui(() => app.Get<ProgressBar>("PROG_FUOTA").Value));

                // another DUT with its own fragment size; back on the first, its parameters come back
                app.NewDut(2);
                app.Set("NUM_FUOTA_FRAG_SIZE", 32);
                app.Show("BT_RUN_FUOTA_RWC_TEST");
                // The first DUT is picked by its index in the DUT list. The wait expects that
                // DUT's fragment size of 20, not the 32 set on the second DUT, and 300 / 20 gives
                // its 15 fragments.
                app.Set("CB_DUT_LIST", app.Ui(() => app.Get<ComboBox>("CB_DUT_LIST").Items.IndexOf(dut)));
                Assert.True(app.WaitFor(() => Form1.PrjData.DutName == dut && app.Get<NumericUpDown>("NUM_FUOTA_FRAG_SIZE").Value == 20, 60));
                Assert.Equal(15, app.Ui(() => app.Get<NumericUpDown>("NUM_FUOTA_NB_FRAG").Value));

                // the certification item 3.1 shows its fragment parameters
                app.Click("BT_UTIL_FUOTA_CERT");
                app.ClickNode("TREE_CERTI_FT_TC", "CERTI_FUOTA_03_01");
                app.Set("NUM_FUOTA_FRAG_SIZE", 24);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Rwc_run_is_refused_without_a_bin_file()
        {
            using (var tester = new Tester())
            using (var app = new App())
            {
                Dut(app);
                // No bin file was opened here, so the run must stop at the message and leave the
                // button caption and the tester's NA result unchanged.
                app.Click("BT_RUN_FUOTA_RWC_TEST");
                Assert.True(app.WaitFor(() => app.Messages().Any(m => m.StartsWith("NO bin file is selected"))));
                Assert.Equal("START TEST", app.Ui(() => app.Get<Button>("BT_RUN_FUOTA_RWC_TEST").Text));
                Assert.Equal("NA", tester.Ask("READ:FUOTA:RESULT?"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Fragments_follow_the_bin_and_fragment_size_and_reset_restores_the_defaults()
        {
            // There is no Tester and no Connect here: the app works out the fragment count and
            // padding alone from the file size and fragment size.
            using (var app = new App())
            {
                app.Show("BT_RUN_FUOTA_RWC_TEST");
                Open_bin(app);
                // With the default 16-byte fragment, 300 bytes need ceil(300 / 16) = 19 fragments,
                // leaving 19 × 16 − 300 = 4 bytes of padding.
                Assert.Equal(19, app.Ui(() => app.Get<NumericUpDown>("NUM_FUOTA_NB_FRAG").Value));
                Assert.Equal(4, Module1.gFuotaPadSize);
                app.Set("NUM_FUOTA_FRAG_SIZE", 50);
                Assert.Equal(6, app.Ui(() => app.Get<NumericUpDown>("NUM_FUOTA_NB_FRAG").Value));
                Assert.Equal(0, Module1.gFuotaPadSize);

                app.Set("NUM_FUOTA_MC_FREQ", 869.1);
                app.Set("TB_FUOTA_MCKEY", "00000000000000000000000000000001");
                // The first reset's prompt is met with DialogResult.No, so the 50-byte size must
                // survive. The second is met with Yes, and the defaults come back.
                app.Click("BT_RESET_FUOTA_RWC");
                Assert.True(app.WaitFor(() => app.Messages(DialogResult.No).Count > 0));
                Assert.Equal(50, app.Ui(() => app.Get<NumericUpDown>("NUM_FUOTA_FRAG_SIZE").Value));
                app.Click("BT_RESET_FUOTA_RWC");
                Assert.True(app.WaitFor(() => app.Messages(DialogResult.Yes).Count > 0));
                Assert.True(app.WaitFor(() => app.Get<NumericUpDown>("NUM_FUOTA_FRAG_SIZE").Value == 16));
                // The count returns to 19 because the bin is still loaded and the fragment size is
                // back to 16.
                Assert.Equal(new decimal[] { 19, 868 }, app.Ui(() => new[] { app.Get<NumericUpDown>("NUM_FUOTA_NB_FRAG").Value, app.Get<NumericUpDown>("NUM_FUOTA_MC_FREQ").Value }));
                Assert.Equal("12345678901234567890123456789012", app.Ui(() => app.Get<TextBox>("TB_FUOTA_MCKEY").Text));
                Assert.Empty(app.Errors);
            }
        }
    }
}
