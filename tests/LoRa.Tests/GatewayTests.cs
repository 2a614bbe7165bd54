/*
 * Drives a gateway DUT's screens against a Tester started with its own gateway port. The tests
 * check that binding the listener lets the app count and log forwarded uplinks, and that a test
 * downlink is sent and its acknowledgement shown. They also check that sensitivity and CW immunity
 * items run, store result files and redraw their graphs, and that a bad IP or port is rejected.
 * Each test makes a gateway DUT in a new project and then binds through the GW IP CONFIG dialog.
 * Sf7Pixels turns a saved graph image into a count of green pixels, so a drawn line can be
 * asserted without comparing images.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoRa.Tests
{
    public class GatewayTests
    {
        // the gateway listener's port: beside the tester's (5003 with 5001), so that side-by-side runs keep apart
        static readonly string GwPort = (Tester.Port + 2).ToString();

        // the gateway IP set up as the user does: GW IP CONFIG, the gateway's IP and the listener port, BIND
        static void Bind(App app, string ip, string port)
        {
            app.Click("BT_GW_IP_CONFIG");
            app.Set("TB_DUT_GW_IP", ip);
            app.Set("TB_GW_HOST_PORT", port);
            app.Click("BT_BIND_GW_IP");
        }

        // a gateway DUT of a new project: its PERFORMANCE screen is the GW auto test, which holds GW IP CONFIG
        static void Gateway(App app)
        {
            app.NewProject("GW");
            app.NewDut(0, 1);
        }

        [Fact]
        public void Bound_listener_counts_and_monitors_the_packets_the_gateway_forwards()
        {
            using (var tester = new Tester("--gw-port " + GwPort))
            using (var app = new App())
            {
                Gateway(app);
                Bind(app, "127.0.0.1", GwPort);
                // A YellowGreen GW IP CONFIG button is taken as the bound state; the reject test
                // expects White when binding fails.
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_GW_IP_CONFIG").BackColor == Color.GreenYellow));
                app.Click("BT_SEL_LINK_LOG_TAB");           // the packet monitor's switch is on the link log window
                app.Click("CK_SHOW_GW_PKTS");
                // Five packets at 868.3 MHz and -60 dBm are sent 0.02 s apart through the tester,
                // and each command must be acknowledged before the next is sent.
                foreach (var cmd in new[] { "CONF:RF:FREQ 868.3", "CONF:RF:TX_POW -60", "CONF:NST:TX:REPEAT_NUM 5", "CONF:NST:TX:PACKET_INTERVAL 0.02", "EXEC:NST:TX:RUN" })
                {
                    Assert.Equal("ACK", tester.Ask(cmd));
                }
                // The counter must read exactly 5, one per packet. The JSON log must then hold
                // five rxpk lines at 868.3 MHz, and the testing log must show the same frequency
                // and RSSI.
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_RESET_RXPK_CNT").Text == "RxPk Cnt=5"));
                var json = app.Ui(() => app.Get<RichTextBox>("RTB_GW_JSON_LOG").Lines);
                Assert.Equal(5, System.Array.FindAll(json, l => l.Contains("\"rxpk\"") && l.Contains("\"freq\": 868.3")).Length);
                Assert.Contains("RX 868.3000 MHz SF7BW125 RSSI -60", app.Ui(() => app.Get<RichTextBox>("RTB_GW_TESTING_LOG").Text));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Test_downlink_reaches_the_gateway_and_its_tx_ack_is_shown()
        {
            using (var tester = new Tester("--gw-port " + GwPort))
            using (var app = new App())
            {
                Gateway(app);
                Bind(app, "127.0.0.1", GwPort);
                // The wait is for a nonzero pull port rather than for the button colour used
                // elsewhere, before the downlink is sent.
                Assert.True(app.WaitFor(() => Module1.gGwPullPort != 0));
                app.Click("BT_SEL_LINK_LOG_TAB");           // the packet monitor's switch is on the link log window
                app.Click("CK_SHOW_GW_PKTS");
                app.Click("BT_SEND_TEST_MSG_2_GW");
                Assert.True(app.WaitFor(() => app.Get<RichTextBox>("RTB_GW_JSON_LOG").Text.Contains("txpk_ack")));
                var log = app.Ui(() => app.Get<RichTextBox>("RTB_GW_JSON_LOG").Text);
                // Both the sent txpk, marked imme true, and the gateway's txpk_ack with error NONE
                // must appear in the JSON log.
                Assert.Contains("{\"txpk\":{\"imme\":true", log);
                Assert.Contains("{\"txpk_ack\": {\"error\": \"NONE\"}}", log);
                Assert.Empty(app.Errors);
            }
        }

        // the pixels of a result graph, as the report draws it (600 x 380), in the SF7 line's YellowGreen
        static int Sf7Pixels(App app, string panel)
        {
            var file = Path.Combine(app.Dir, panel + ".bmp");
            // The panel is rendered at the report's 600 x 380 size to a bitmap in the test folder
            // and then read back from the file.
            app.Ui(() => Module1.save_pnimg_to_file2(app.Get<Panel>(panel), file, 600, 380));
            using (var bmp = new Bitmap(file))
            {
                int n = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        n += bmp.GetPixel(x, y).G - bmp.GetPixel(x, y).B > 60 ? 1 : 0;
                return n;
            }
        }

        [Fact]
        public void Sensitivity_and_cw_immunity_items_run_are_stored_and_redrawn()
        {
            using (var tester = new Tester("--gw-port " + GwPort))
            using (var app = new App())
            {
                app.NewProject("GWP");
                var dut = app.NewDut(0, 1);
                Assert.True(app.Connect());
                Bind(app, "127.0.0.1", GwPort);
                Assert.True(app.WaitFor(() => app.Get<Button>("BT_GW_IP_CONFIG").BackColor == Color.GreenYellow));

                // sensitivity and CW immunity at F1 / SF7, 3 packets 10 ms apart; CW at -1, 0, +1 MHz with a 30 dBc spec
                foreach (var item in new[] { "TX_OUT", "RSSI", "SENS", "FREQ_TOL", "CW_INF", "ADJ" })
                    app.Set("CK_UTIL_GW_" + item + "_TEST", item == "SENS" || item == "CW_INF");
                foreach (var sf in new[] { "SF7", "SF8", "SF9", "SF10", "SF11", "SF12", "SF8_500" })
                    app.Set("CK_GW_SENS_TEST_" + sf, sf == "SF7");
                app.Click("LB_GW_AUTO_SENS");               // the item's parameters
                app.Set("CK_GW_SENS_FREQ_0", true);
                app.Set("CK_GW_SENS_FREQ_1", false);
                app.Set("CK_GW_SENS_FREQ_2", false);
                app.Set("NUM_GW_SENS_NUM_PKT", 3);
                app.Click("LB_GW_AUTO_CW_INF");
                app.Set("NUM_CW_INF_NUM_PKT", 3);
                app.Set("NUM_GW_TX_INTV", 0.01);
                app.Click("BT_SET_FRERQ_CW_INF");           // the CW frequency list
                app.Set("NUM_CW_INF_FREQ_NUMBER", 3);
                app.Ui(() =>
                {
                    var grid = app.Get<DataGridView>("DGRID_CW_FREQ");
                    for (int i = 0; i < 3; i++)
                    {
                        // The three rows get offsets -1.0, 0.0 and 1.0 from (i -
                        // 1).ToString("F1"), each with a 30.0 spec.
                        grid.Rows[i].Cells[0].Value = (i - 1).ToString("F1");
                        grid.Rows[i].Cells[1].Value = "30.0";
                    }
                });
                app.Click("BT_RUN_GW_AUTO_TEST");
                // Waiting first for the flag to reach 1 keeps the next wait from passing before
                // the run has started; the wait for the finish allows 120.
                Assert.True(app.WaitFor(() => Module1.gAtest_flag == 1));
                Assert.True(app.WaitFor(() => Module1.gAtest_flag == 0 && app.Get<Button>("BT_RUN_GW_AUTO_TEST").Text == "RUN", 120));

                // stored: the files hold the PER steps and the CW levels
                var sens = new myini.INI(Path.Combine(Form1.PrjData.DutPath, dut + "_GW_SENS_RESULT.ini"));
                // Section names end in a step index k that the test reads as a power of k − 145
                // dBm, so step 40 holds -105 with SENS 0.
                Assert.Equal(0, sens.readINI("0_0_40", "SENS", -1d));
                Assert.Equal(-105, sens.readINI("0_0_40", "POW", 0d));
                // low is the first of steps 0 to 40 marked TESTED 1. It must hold SENS 1 and stand
                // for a power between -132 and -126 dBm, so k lies between 13 and 19.
                int low = Enumerable.Range(0, 41).First(k => sens.readINI("0_0_" + k, "TESTED", 0d) == 1);
                Assert.Equal(1, sens.readINI("0_0_" + low, "SENS", -1d));
                Assert.InRange(low - 145, -132, -126);
                var cw = new myini.INI(Path.Combine(Form1.PrjData.DutPath, dut + "_GW_CW_INF_RESULT.ini"));
                // The two entries are expected to differ: entry 1 is TESTED 2 with a level of 0 to
                // 15, and entry 2 is TESTED 1 with a level of 40 to 110.
                Assert.Equal(2, cw.readINI("0_0_1", "TESTED", 0d));
                Assert.InRange(cw.readINI("0_0_1", "POW", 0d), 0, 15);
                Assert.InRange(cw.readINI("0_0_2", "POW", 0d), 40, 110);
                Assert.Equal(1, cw.readINI("0_0_2", "TESTED", 0d));

                // redrawn: each item shown again reads its file and draws its SF7 line
                app.Click("LB_GW_AUTO_SENS");
                Assert.Equal(Color.Blue, app.Ui(() => app.Get<Label>("LB_GW_AUTO_SENS").ForeColor));
                // More than 100 green pixels here, and more than 50 on the CW panel, are taken as
                // the redrawn SF7 line.
                Assert.True(Sf7Pixels(app, "PN_SENS_VS_POW") > 100);
                app.Click("LB_GW_AUTO_CW_INF");
                Assert.Equal(Color.Blue, app.Ui(() => app.Get<Label>("LB_GW_AUTO_CW_INF").ForeColor));
                Assert.Contains("against interferer", app.Ui(() => app.Get<RichTextBox>("RTB_GW_AUTO_INFO").Text));
                Assert.True(Sf7Pixels(app, "PN_CW_INF_RESULT") > 50);
                // RSSI was not run, so its label is expected to stay black while the two items
                // that ran turn blue.
                Assert.Equal(Color.Black, app.Ui(() => app.Get<Label>("LB_GW_AUTO_RSSI").ForeColor));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Gateway_ip_and_port_entries_the_code_rejects()
        {
            using (var app = new App())
            {
                Gateway(app);
                // 300 is above the 255 that an IPv4 octet allows, so the bind must fail with a
                // message and leave the button white and gateway control unchecked.
                Bind(app, "300.1.2.3", GwPort);
                Assert.True(app.WaitFor(() => app.Messages().Contains("Incorrect ip string")));
                Assert.Equal(Color.White, app.Ui(() => app.Get<Button>("BT_GW_IP_CONFIG").BackColor));
                Assert.False(app.Ui(() => app.Get<CheckBox>("CK_GW_CTRL").Checked));

                Bind(app, "127.0.0.1", "port");
                // A port that is not a number is expected to be replaced by 1700, both in the box
                // and in SvrPortNumber.
                Assert.True(app.WaitFor(() => app.Get<TextBox>("TB_GW_HOST_PORT").Text == "1700"));
                Assert.Equal(1700, Module1.SvrPortNumber);
                Assert.Empty(app.Errors);
            }
        }
    }
}
