/*
 * Exercises projects and DUTs as a user handles them in the main window. It covers creating a
 * project and DUTs of several regions, switching between them, saving, and reopening them in a
 * second App after a restart. It also covers refused DUT names, the channel plans that AS923 and
 * CN470 options produce, and the recent projects and window settings carried by rwc5020.ini. The
 * last tests cover the DUT folder's captures, reports and parameters until deletion, and the demo
 * project and manuals. Helpers answer message boxes (Answer), read control text and rich text
 * lines (Text, Lines), check that a saved bitmap is not blank (Several_colours), and change one
 * configuration value (Configure).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class ProjectDutTests
    {
        // waits for a message box and answers it
        static List<string> Answer(App app, DialogResult answer = DialogResult.OK)
        {
            // Polls the open forms for a visible MessageBoxForm. The wait's result is ignored, so
            // app.Messages is called either way, and the caller's assertion on the returned texts
            // fails when no box came.
            app.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm" && f.Visible));
            return app.Messages(answer);
        }

        static string Text(App app, string name) => app.Ui(() => app.Get<Control>(name).Text);

        /// <summary>
        /// Empty entries are dropped, so index 0 is the first channel line even when the box begins
        /// or ends with a newline.
        /// </summary>
        static string[] Lines(App app, string rtb) => Text(app, rtb).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

        // a saved capture shows the window: not a single colour
        static bool Several_colours(string bmp_file)
        {
            using (var bmp = new Bitmap(bmp_file))
            {
                // Walks each pixel in row-major order, with i % Width as the column and i / Width
                // as the row, and is true once a second distinct colour exists. A 1200 x 700
                // capture means 840,000 GetPixel calls, and a zero-size bitmap gives false.
                return Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width)).Distinct().Skip(1).Any();
            }
        }

        // the configuration window as the user opens it (tester not connected: a notice), one value, SAVE
        static void Configure(App app, string name, object value)
        {
            app.Click("BT_LINK_ANA_CFG");
            // Opening the window without a tester raises a notice first; only the first message is
            // checked.
            Assert.Contains("RWC5020x is not connected", Answer(app)[0]);
            app.Set(name, value);
            // This click is the SAVE step. Callers then check its effect in the main window's
            // channel list.
            app.Click("BT_SYNC_TO_RWC5020A");
        }

        [Fact]
        public void Two_duts_of_two_regions_bring_their_settings_back_after_switching_and_restart()
        {
            string dir;
            using (var app = new App())
            {
                // The folder is kept so that the second App, standing for a restart, can open the
                // same project file.
                dir = app.Dir;
                app.NewProject("PRJ1");
                Assert.True(File.Exists(Path.Combine(dir, "PRJ1.prj")) && Directory.Exists(Path.Combine(dir, "PRJ1")));
                var eu = app.NewDut(0);
                Assert.Equal("EDT_EU868_V102_ClassA", eu);
                // The third space-separated field of the first uplink line is the frequency.
                Assert.Equal("868.1000", Lines(app, "RTB_UL_CH_LISTUP")[0].Split(' ')[2]);
                var us = app.NewDut(2);
                Assert.Equal("US_915", Text(app, "LB_CFG_REGION"));
                Assert.Equal("CH 00 902.3000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[0]);
                Assert.Equal("923.300", Text(app, "LB_RF_CH_INFO_RX2_FREQ"));

                // config window: sub-band 2 of US915; EU868 verify channel 867.5 MHz; saved with each DUT
                Configure(app, "CB_RF_CHGRP", 1);
                Assert.Equal("CH 08 903.9000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[0]);
                // MFG screen: SF11 for the US DUT, kept as the screen is left and saved with the DUT
                app.Click("BT_UTIL_MFG");
                app.Set("CB_MFG_SF", "SF11");
                // Leaving the MFG screen keeps SF11, and the DUT save that follows writes it with
                // the US DUT.
                app.Click("BT_UTIL_NST_SG");
                app.Click("saveDUTDataToolStripMenuItem");
                app.SelectDut(eu);
                Assert.Equal("EU_868", Text(app, "LB_CFG_REGION"));
                // Before the change, the EU verify channel at line index 3 reads 867.1 MHz.
                Assert.Equal("CH 03 867.1000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[3]);
                Assert.Equal("DR0_SF12BW125", Text(app, "CB_CFG_RX2_DR"));
                Configure(app, "NUM_CH_VERI_FREQ", 867.5);
                Assert.Equal("CH 03 867.5000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[3]);
                // a DevAddr typed wrong, then right: the network ID takes the right one's top 7 bits
                app.Click("BT_LINK_ANA_CFG");
                Answer(app);
                app.Set("TB_KEY_VALUE_DEV_ADDR", "26X");
                // 0xFE000000 shifted right by 25 leaves 0x7F, with all seven top bits set. The
                // invalid 26X typed first does not change that result.
                app.Set("TB_KEY_VALUE_DEV_ADDR", "FE000000");
                Assert.Equal(0x7F, app.Ui(() => app.Get<NumericUpDown>("NUM_PROT_NET_ID").Value));
                app.Click("BT_SYNC_TO_RWC5020A");
                app.SelectDut(us);
                // Switching back restores the US DUT's sub-band and its own RX2 data rate.
                Assert.Equal("CH 08 903.9000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[0]);
                Assert.Equal("DR8_SF12BW500", Text(app, "CB_CFG_RX2_DR"));
                Assert.Empty(app.Errors);
            }

            // A fresh App stands for the restart, and the project is opened from its .prj file in
            // the kept folder.
            using (var app = new App())
            {
                app.Click("openProjectToolStripMenuItem1");
                app.FileDialog(Path.Combine(dir, "PRJ1.prj"));
                // Waits until both the project name and a real DUT name are loaded; NONE is the
                // name shown when no DUT is open.
                Assert.True(app.WaitFor(() => Form1.PrjData.PrjName == "PRJ1" && Form1.PrjData.DutName != "NONE"));
                // The list is sorted before comparing, so only its contents count, not their
                // order.
                Assert.Equal(new[] { "EDT_EU868_V102_ClassA", "EDT_US915_V102_ClassA" }, app.Ui(() => app.Get<ComboBox>("CB_DUT_LIST").Items.Cast<string>().OrderBy(n => n).ToArray()));
                // The US DUT, open when the first App closed, comes back as the open DUT with the
                // sub-band and SF11 saved earlier.
                Assert.True(app.WaitFor(() => app.Get<Label>("LB_CFG_REGION").Text == "US_915"));
                Assert.Equal("CH 08 903.9000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[0]);
                app.Click("BT_UTIL_MFG");
                Assert.Equal("SF11", Text(app, "CB_MFG_SF"));
                app.SelectDut("EDT_EU868_V102_ClassA");
                // The EU DUT still carries its verify channel of 867.5 MHz.
                Assert.Equal("CH 03 867.5000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[3]);
                Assert.Empty(app.Errors);
            }
        }

        // NEW DUT, the name typed, CREATE: the messages
        static List<string> Create(App app, string name)
        {
            // Opens the new DUT dialog; Answer then returns the messages the CREATE click raises.
            app.Click("BT_NEW_DUT");
            app.Set("TB_NEW_DUT_NAME", name);
            app.Click("BT_CREAT_DUT");
            return Answer(app);
        }

        [Fact]
        public void Dut_names_empty_none_open_or_existing_are_refused_and_auto_naming_follows_the_choices()
        {
            using (var app = new App())
            {
                app.Click("BT_NEW_DUT");
                // Without a project, NEW DUT gives only this notice.
                Assert.Contains("Please, make or open a project first!", Answer(app));
                app.NewProject("PRJ2");
                var eu = app.NewDut(0);

                app.Click("BT_NEW_DUT");
                app.Set("CB_NEW_DUT_REGION", 6);
                app.Set("CB_NEW_LORAWAN_VER", 2);
                app.Set("CB_NEW_AS_CH_MODE", 1);
                // With auto naming on, the name is built from the chosen region, version and AS
                // channel mode.
                Assert.Equal("EDT_AS923_V104_ClassA_LORAWAN_Fofs-1.8", Text(app, "TB_NEW_DUT_NAME"));
                app.Set("CK_AUTO_DUT_NAMING", false);
                // Turning auto naming off clears the name box.
                Assert.Equal("", Text(app, "TB_NEW_DUT_NAME"));
                app.Click("BT_CREAT_DUT");
                Assert.Empty(app.Messages());
                Assert.Contains("Forbidden DUT NAME", Create(app, "NONE"));
                // The lower-case form of the open DUT's name is refused as well, so the name check
                // ignores case.
                Assert.Contains("Cannot create a new DUT named same to the opened DUT", Create(app, eu.ToLower()));
                // A hand-made folder and .ini make OTHER look like an existing DUT, which raises
                // the overwrite question.
                Directory.CreateDirectory(Path.Combine(app.Dir, "PRJ2", "OTHER"));
                File.WriteAllText(Path.Combine(app.Dir, "PRJ2", "OTHER.ini"), "");
                app.Click("BT_NEW_DUT");
                app.Set("TB_NEW_DUT_NAME", "OTHER");
                app.Click("BT_CREAT_DUT");
                // Answering No keeps the open DUT and adds nothing to the DUT list.
                Assert.Contains("OTHER is already existed.\nOverwrite?", Answer(app, DialogResult.No));
                Assert.Equal(eu, Form1.PrjData.DutName);
                Assert.Equal(new[] { eu }, app.Ui(() => app.Get<ComboBox>("CB_DUT_LIST").Items.Cast<string>().ToArray()));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void As923_band_mode_and_cn470_plan_set_the_channels_and_rx2()
        {
            using (var app = new App())
            {
                app.NewProject("PRJ3");
                app.Click("BT_NEW_DUT");
                app.Set("CB_NEW_LORAWAN_VER", 2);
                app.Set("CB_NEW_DUT_REGION", 6);
                app.Set("CB_NEW_AS_CH_MODE", 1);
                app.Click("BT_CREAT_DUT");
                // The confirm box is answered Yes. Creation then runs until
                // Module1.gCreating_Dut_flag drops to 0, with up to 60 s allowed.
                Answer(app, DialogResult.Yes);
                Assert.True(app.WaitFor(() => Form1.PrjData.DutName.StartsWith("EDT_AS923") && Module1.gCreating_Dut_flag == 0, 60));
                // AS923 in channel mode 1 lists 921.4, 921.6 and then 920.4 MHz, and RX2 takes
                // 921.4 MHz at DR2.
                Assert.Equal(new[] { "CH 00 921.4000 MHz", "CH 01 921.6000 MHz", "CH 02 920.4000 MHz" }, Lines(app, "RTB_UL_CH_LISTUP").Take(3));
                Assert.Equal("921.400", Text(app, "LB_RF_CH_INFO_RX2_FREQ"));
                Assert.Equal("DR2_SF10BW125", Text(app, "CB_CFG_RX2_DR"));

                app.Click("BT_NEW_DUT");
                app.Set("CB_NEW_DUT_REGION", 3);
                // CN470 plan index 2 shows as LoRa_26M_A, with six channel groups and separate
                // uplink and downlink lists.
                app.Set("CB_NEW_CN_CH_PLAN", 2);
                app.Click("BT_CREAT_DUT");
                Answer(app, DialogResult.Yes);
                Assert.True(app.WaitFor(() => Form1.PrjData.DutName.StartsWith("EDT_CN470") && Module1.gCreating_Dut_flag == 0, 60));
                Assert.Equal("LoRa_26M_A", Text(app, "LB_CN_AS_CH_PLAN"));
                Assert.Equal(6, app.Ui(() => app.Get<ComboBox>("CB_RF_CHGRP").Items.Count));
                Assert.Equal("CH 00 470.3000 MHz", Lines(app, "RTB_UL_CH_LISTUP")[0]);
                Assert.Equal("CH 00 490.1000 MHz", Lines(app, "RTB_DL_CH_LISTUP")[0]);
                Assert.Equal("492.500", Text(app, "LB_RF_CH_INFO_RX2_FREQ"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Recent_projects_theme_window_and_tab_come_back_at_the_next_start()
        {
            string ini, prj_a, prj_b;
            using (var app = new App())
            {
                app.NewProject("PRJ_A");
                // The .prj path of PRJ_A is kept to compare with the recent list at the next
                // start.
                prj_a = Form1.PrjData.PrjPath + ".prj";
                app.Click("favorateEnvToolStripMenuItem");
                app.Click("RB_GRAY");
                app.Click("PN_CLOSEBOX_SET_FAVOR");
                // The size, the theme and the sub tab shown here are what the next start must
                // restore.
                app.Ui(() => app.Form.Size = new Size(1200, 700));
                app.Show("TAB_PERF_SUB");
                app.NewProject("PRJ_B");
                prj_b = Form1.PrjData.PrjPath + ".prj";
                ini = Path.Combine(app.Dir, "rwc5020.ini");
            }
            // The second App gets the first one's rwc5020.ini copied into its folder before it
            // starts, so only what that file holds carries over.
            using (var app = new App(dir => File.Copy(ini, Path.Combine(dir, "rwc5020.ini"))))
            {
                Assert.True(app.Ui(() => app.Get<RadioButton>("RB_GRAY").Checked));
                Assert.Equal(new Size(1200, 700), app.Ui(() => app.Form.Size));
                // Showing TAB_PERF_SUB earlier leaves TAB_PERF as the selected main tab.
                Assert.Equal("TAB_PERF", app.Ui(() => app.Get<TabControl>("TAB_MAIN_MENU").SelectedTab.Name));
                Func<string[]> recent = () => app.Ui(() => app.Get<ToolStripMenuItem>("projectListToolStripMenuItem1").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                // The recent list holds only PRJ_A; PRJ_B, open when the first App closed, is not
                // listed.
                Assert.Equal(new[] { prj_a }, recent());
                app.Ui(() => app.Get<ToolStripMenuItem>("projectListToolStripMenuItem1").DropDownItems[0].PerformClick());
                Assert.True(app.WaitFor(() => Form1.PrjData.PrjName == "PRJ_A"));
                app.Click("openProjectToolStripMenuItem1");
                // The path is given with forward slashes, yet the recent list shows the original
                // backslash path.
                app.FileDialog(prj_b.Replace('\\', '/'));
                Assert.True(app.WaitFor(() => Form1.PrjData.PrjName == "PRJ_B"));
                // The latest project comes first, and PRJ_A is not listed twice.
                Assert.Equal(new[] { prj_b, prj_a }, recent());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Dut_folder_keeps_captures_reports_and_parameters_until_deleted()
        {
            using (var app = new App())
            {
                app.NewProject("PRJ4");
                var dut = app.NewDut(0);
                var dut_dir = Path.Combine(app.Dir, "PRJ4", dut);

                app.Click("BT_SCR_CAPT");
                // A capture lands in the DUT folder and appears as the list's only entry.
                Assert.True(app.WaitFor(() => app.Get<ListBox>("LST_CAPT_BMP").Items.Count == 1));
                Assert.True(Several_colours(Path.Combine(dut_dir, (string)app.Ui(() => app.Get<ListBox>("LST_CAPT_BMP").Items[0]))));
                app.Click("screenCaptureToolStripMenuItem");
                // With CB_WITHOUT_NAME off, the save asks for a file name, which is given through
                // the file dialog.
                app.Set("CB_WITHOUT_NAME", false);
                app.Click("BT_SAVE_SCR_IN_LINK");
                app.FileDialog(Path.Combine(dut_dir, "LINK.bmp"));
                Assert.True(app.WaitFor(() => app.Get<ListBox>("LST_CAPT_BMP").Items.Contains("LINK.bmp")));
                Assert.True(Several_colours(Path.Combine(dut_dir, "LINK.bmp")));
                // There are now two captures, the first one and LINK.bmp, and the picture box
                // holds an image.
                Assert.Equal("2", Text(app, "LB_CAPT_BMP_NUM"));
                Assert.NotNull(app.Ui(() => app.Get<PictureBox>("pictureBox2").Image));
                app.Click("PN_CLOSE_SCR_CAPT");

                foreach (var ext in new[] { ".rtf", ".doc", ".pdf" })
                {
                    // Empty files in three formats are written, and the report list is expected to
                    // keep only the .doc and .pdf.
                    File.WriteAllText(Path.Combine(dut_dir, "REPORT" + ext), "");
                }
                app.Click("BT_OPEN_REPORT");
                Assert.Equal(new[] { "REPORT.doc", "REPORT.pdf" }, app.Ui(() => app.Get<ListBox>("LST_REPORT").Items.Cast<string>().ToArray()));

                app.Set("NUM_PERF_SENS_POW_STEP", 2);
                app.Click("saveDUTDataToolStripMenuItem");
                // Saving the DUT writes its parameters to the DUT name plus Param.ini inside the
                // DUT folder. Nothing named after the DUT is written to the app folder.
                Assert.True(app.WaitFor(() => File.ReadAllText(Path.Combine(dut_dir, dut + "Param.ini")).Contains("NUM_PERF_SENS_POW_STEP=2")));
                Assert.False(File.Exists(Path.Combine(app.Dir, dut)));

                app.Click("delCurrentDUTToolStripMenuItem1");
                // Deleting the DUT asks for confirmation by name. Yes removes both its folder and
                // its .ini, and the DUT name returns to NONE.
                Assert.Contains("Would you delete the DUT file? " + dut, Answer(app, DialogResult.Yes));
                Assert.True(app.WaitFor(() => Form1.PrjData.DutName == "NONE"));
                Assert.False(Directory.Exists(dut_dir) || File.Exists(dut_dir + ".ini"));
                app.Click("delCurrentProjectToolStripMenuItem1");
                // The project is deleted the same way, and its folder and .prj file are removed.
                Assert.Contains("Would you delete the RPOJECT file? PRJ4", Answer(app, DialogResult.Yes));
                Assert.True(app.WaitFor(() => Form1.PrjData.PrjName == "NONE"));
                Assert.False(Directory.Exists(Path.Combine(app.Dir, "PRJ4")) || File.Exists(Path.Combine(app.Dir, "PRJ4.prj")));
                Assert.Empty(app.Errors);
            }
        }

        static void CopyDir(string from, string to)
        {
            // Directories are made first, so every file copied next has its target folder. Each
            // path is mapped by replacing the from part with to.
            foreach (var d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(d.Replace(from, to));
            }
            foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                File.Copy(f, f.Replace(from, to));
            }
        }

        [Fact]
        public void Demo_project_and_manuals_open_from_the_menus()
        {
            // The app folder is filled with the test data before the App starts.
            using (var app = new App(dir => CopyDir(Path.Combine(Tester.Root, "data"), dir)))
            {
                app.Click("openDemoProjectToolStripMenuItem");
                Assert.True(app.WaitFor(() => Form1.PrjData.PrjName == "DEMO_V2000" && Form1.PrjData.DutName == "EDT_EU868_DEMO"));
                Assert.Equal("EU_868", Text(app, "LB_CFG_REGION"));
                Assert.Equal("2B7E151628AED2A6ABF7158809CF4F3C", Text(app, "TB_KEY_VALUE_APP"));
                app.Click("BT_NEW_DUT");
                // The demo project refuses new DUTs.
                Assert.Contains("Cannot create a dut with demo project\nCreate a new project", Answer(app));

                var manuals = app.Ui(() => app.Get<ToolStripMenuItem>("manualStripMenuItem").DropDownItems.Cast<ToolStripItem>().ToArray());
                Assert.Equal(4, manuals.Length);
                foreach (var item in manuals)
                {
                    // Each click is posted to the UI thread, so the message box it raises does not
                    // block this thread. Every box is answered, and none may report a file it
                    // cannot find.
                    app.Form.BeginInvoke(new Action(() => item.PerformClick()));
                    Assert.DoesNotContain(Answer(app), m => m.StartsWith("Cannot find file"));
                }
                Assert.Empty(app.Errors);
            }
        }
    }
}
