/*
 * Checks the main window right after start: its four tabs and menu, the buttons that select tabs,
 * the colour theme, the text zoom and the debug panel. It also checks the layout that follows a
 * resize or a size reset. Each test opens a fresh App with no tester and ends by requiring that no
 * error was recorded.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class StartTests
    {
        [Fact]
        public void Main_window_opens_with_menu_and_four_tabs()
        {
            using (var app = new App())
            {
                var tabs = app.Get<TabControl>("TAB_MAIN_MENU");
                var names = app.Ui(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray());
                // Both name lists are sorted, so only which tabs exist is checked, not their
                // order.
                Assert.Equal(new[] { "TAB_LINK_LOG", "TAB_UTIL", "TAB_LORA_CERTI", "TAB_PERF" }.OrderBy(n => n), names.OrderBy(n => n));
                Assert.True(app.Ui(() => app.Form.MainMenuStrip.Items.Count) > 0);
                app.Show("BT_RUN_EU_CERTI_TEST");
                Assert.True(app.Ui(() => app.Get<Button>("BT_RUN_EU_CERTI_TEST").Visible));
                // the menu buttons select their tabs
                app.Click("BT_SEL_PERF_TAB");
                Assert.Equal("TAB_PERF", app.Ui(() => tabs.SelectedTab.Name));
                // This button selects the NST sub tab and sets its TRX box to SA.
                app.Click("BT_UTIL_NST_SA");
                Assert.Equal(new[] { "TAB_UTIL_NST", "SA" }, app.Ui(() => new[] { app.Get<TabControl>("TAB_UTIL_SUB").SelectedTab.Name, app.Get<ComboBox>("CB_NST_TRX").Text }));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Theme_zoom_and_debug_window_follow_their_controls()
        {
            using (var app = new App())
            {
                app.Click("favorateEnvToolStripMenuItem");
                app.Click("RB_GRAY");
                var gray = app.Ui(() => app.Get<Panel>("PN_STATUS_BOTTOM").BackColor);
                app.Click("RB_GREEN");
                // The bottom status panel must change colour between the gray and green themes.
                Assert.NotEqual(gray, app.Ui(() => app.Get<Panel>("PN_STATUS_BOTTOM").BackColor));

                var zoom = app.Ui(() => app.Get<NumericUpDown>("NUM_TEXT_ZOOM").Value);
                app.Click("BT_TEXT_SCL_INC");
                // Each click adds 0.1 to the zoom, and the log box's ZoomFactor follows it to two
                // decimal places.
                Assert.Equal(zoom + 0.1m, app.Ui(() => app.Get<NumericUpDown>("NUM_TEXT_ZOOM").Value));
                Assert.Equal((float)(zoom + 0.1m), app.Ui(() => app.Get<RichTextBox>("RTB_LOG").ZoomFactor), 2);

                app.Set("CK_SHOW_DEBUG_WIN", true);
                Assert.True(app.Ui(() => app.Get<Panel>("PN_DEBUG_WIN").Visible));
                app.Set("CK_SHOW_DEBUG_WIN", false);
                Assert.False(app.Ui(() => app.Get<Panel>("PN_DEBUG_WIN").Visible));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Resize_lays_out_the_window_and_reset_restores_its_size()
        {
            using (var app = new App())
            {
                // The window counts as laid out when the bottom panel sits 63 pixels above the
                // form's bottom edge and both resize flags are back to 0.
                Func<bool> laid_out = () => app.Get<Panel>("PN_STATUS_BOTTOM").Top == app.Form.Height - 63 && Module1.gSizeChanging == 0 && Module1.gWaitingResize == 0;
                Assert.True(app.WaitFor(laid_out));
                // a drag: the loop skips a size change that comes while it lays out, the next one lands
                Assert.Contains(true, new[] { 1202, 1201, 1200 }.Select(w => { app.Ui(() => app.Form.Size = new Size(w, 700)); return app.WaitFor(laid_out, 5); }));
                // Reset must return the form to 1366 x 768; up to three clicks are tried, and one
                // success is enough.
                Assert.Contains(true, new[] { 1, 2, 3 }.Select(_ => { app.Click("BT_RESET_FORM_SIZE"); return app.WaitFor(() => app.Form.Size == new Size(1366, 768) && laid_out(), 5); }));
                Assert.Empty(app.Errors);
            }
        }
    }
}
