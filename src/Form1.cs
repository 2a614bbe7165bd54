/*
 * Builds the main window: it fixes the thread culture, lays out the designer controls, places the
 * debug panel and starts a background thread running do_resize. If any step throws, the finally
 * block disposes the partly built form and the exception still propagates.
 */
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using LoRa;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // -------------------------------

        public Form1()
        {
            CultureInfo cul = null;
            bool completed = false;

            // -------------------------------

            try {
                // culture 設定
                cul = new CultureInfo("en-us");
                cul.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
                cul.DateTimeFormat.LongTimePattern = "HH:mm:ss";
                Thread.CurrentThread.CurrentCulture = cul;
                // Setting the default culture as well makes threads started later, such as
                // thr_resize, use these formats too.
                CultureInfo.DefaultThreadCurrentCulture = cul;

                InitializeComponent();

                // -------------------------------
                // Debug window
                CK_SHOW_DEBUG_WIN.Checked = CK_SHOW_DEBUG_WIN.Visible;
                // Anchors the panel 20 px from the right and 60 px from the bottom edge; an
                // 800x600 form with a 200x100 panel gives (580, 440).
                Point point = new Point(
                    Size.Width - PN_DEBUG_WIN.Size.Width - 20,
                    Size.Height - PN_DEBUG_WIN.Size.Height - 60);
                PN_DEBUG_WIN.Location = point;
                if (CK_SHOW_DEBUG_WIN.Visible)
                {
                    PN_DEBUG_WIN.Visible = true;
                }

                testConfigToolStripMenuItem.Enabled = BT_EU_CERTI_CONFIG.Enabled;
                invalidate_perf_graphs();

                set_config_win_invisible();

                // -------------------------------
                listup_manual();

                // -------------------------------
                // 画面サイズ記録
                Module1.gThisSizeWidth = Size.Width;
                Module1.gThisSizeHeight = Size.Height;

                // -------------------------------
                BT_RUN_FUOTA_CERTI_TEST.Visible = false;
                initialize_myform();
                thr_resize = new Thread(do_resize);
                // Background status lets the process exit without waiting for this thread.
                thr_resize.IsBackground = true;
                thr_resize.Start();
                completed = true;
            } // try
            finally
            {
                // completed is set only after every step succeeds.
                if (!completed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            // components is null when the designer created no container.
            if (components != null) {
                components.Dispose();
            }
        }
    } // class
} // namespace
