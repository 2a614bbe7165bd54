using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // PC side UDP socket of the tester link (local NIC address, PcPortNumber)
        private void init_eth_addr()
        {
            system_open_dotnet_winsock();
        }

        // DORRIBEX5020 name of the same job
        private void system_con_dorribex_idn()
        {
            system_con_rwc_idn();
        }

        // LAN: one command datagram to the tester, its one answer datagram back within to ms
        private string get_rsp_string_remote_cmd(string cmd, ushort to)
        {
            string rsp = "";
            EndPoint from = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                if (mySocket.LocalEndPoint == null)
                {
                    mySocket.Bind(LocalIpEndPoint);
                }
                receiveBuffer = new byte[65536];
                while (mySocket.Available > 0)
                {
                    mySocket.ReceiveFrom(receiveBuffer, ref from);  // late answers of earlier commands
                }
                sendBuffer = Encoding.ASCII.GetBytes(cmd + "\n");
                mySocket.SendTo(sendBuffer, RemoteIpEndPoint);
                mySocket.ReceiveTimeout = to;
                rsp = Encoding.ASCII.GetString(receiveBuffer, 0, mySocket.ReceiveFrom(receiveBuffer, ref from));
            }
            catch (Exception)
            {
            }
            set_show_hide_spy_text(cmd, rsp);
            return rsp;
        }

        // the tester at the IP in NUM_IPA_1..4: *IDN? answers "<model>,<version>,<serial>"; then the options it holds
        private void system_con_rwc_idn()
        {
            system_set_ip();
            string[] idn = query_idn("*IDN?", 3000).Split(',');

            if (idn.Length < 3)
            {
                system_setup_rwc5020_stat_uncon();
                return;
            }
            LB_RWC5020x.Text = idn[0];
            LB_VERSION.Text = idn[1];
            gUSED_EQUIP_SN = idn[2];
            LB_SERIAL.Text = idn[0] + " " + idn[2];
            system_setup_rwc5020_stat_con();

            Module1.gOptEdt = read_option("EDT");
            Module1.gOptGwt = read_option("GWT");
            Module1.gOptNst = read_option("NST");
            Module1.gOptCertiEu = read_option("CERTI_EU");
            Module1.gOptCertiUs = read_option("CERTI_US");
            Module1.gOptCertiAs = read_option("CERTI_AS");
            Module1.gOptCertiKr = read_option("CERTI_KR");
            Module1.gOptCertiSkt = read_option("CERTI_SKT");
            Module1.gOpt400M = read_option("400M");
            Module1.gOpt900M = read_option("900M");
            system_show_scr_ato_license();
            set_form_title_text();
        }

        private bool read_option(string opt)
        {
            return query_remote_cmd("READ:SYSTEM:OPTION_" + opt + "?", 3000).Equals("YES");
        }

        // 0 = licensed, 1 = no 400 MHz option, 2 = no 900 MHz option: for the region
        private int ck_band_lic()
        {
            return band_lic(LB_CFG_REGION.Text.Contains("433") || LB_CFG_REGION.Text.Contains("470"));
        }

        // the same for the NST / MFG frequency
        private int ck_band_freq_lic()
        {
            return band_lic(NUM_MFG_FREQ.Value < 600);
        }

        private int band_lic(bool band_400)
        {
            if (band_400)
            {
                return Module1.gOpt400M ? 0 : 1;
            }
            return Module1.gOpt900M ? 0 : 2;
        }

        // the tester's remote-command log, one "<time>\t<command>" line each; do_clear empties it after
        private void read_remote_cmd_data(RichTextBox rtb, int do_clear, int to)
        {
            int num;

            int.TryParse(query_remote_cmd("READ:INFO:REMOTE_NUM?", (ushort)to), out num);
            for (int i = 0; i < num; i++)
            {
                rtb.AppendText(query_remote_cmd("READ:INFO:REMOTE_CMD? " + i, (ushort)to) + "\n");
            }
            if (do_clear != 0)
            {
                query_remote_cmd("EXEC:INFO:REMOTE_CLEAR", (ushort)to);
            }
        }

        // MFG run: the tester's stage on the flow picture, its messages, one result row per DUT, then the next DUT
        private unsafe void timer_mfg_logging_Tick(object sender, EventArgs e)
        {
            string st = query_remote_cmd("READ:NST:MFG:STATUS?", 3000);
            int stat = Array.IndexOf(new string[] { "IDLE", "WAIT_DUT", "PER_TEST", "POW_TEST", "PASS", "FAIL" }, st);

            get_and_show_logging_msg();
            set_mfg_run_params(stat < 0 ? 7 : stat, 1, -1);
            PRG_MFG_RUNNING.Value = Math.Max(0, Math.Min(stat, 4)) * 25;
            if (stat >= 4)
            {
                DGRID_MFG.Rows.Add(++Module1.gMfgSeqNum, DateTime.Now.ToString("HH:mm:ss"), query_remote_cmd("READ:NST:MFG:DUT_INFO?", 3000),
                    query_remote_cmd("READ:NST:MFG:POW?", 3000), query_remote_cmd("READ:NST:MFG:PER?", 3000), st);
                query_remote_cmd(new string(Module1.lora_conf_nst_mfg_run), 3000);
            }
        }
    }
}

internal partial class Module1
{
    // band options read at connect (READ:SYSTEM:OPTION_400M? / _900M?)
    internal static bool gOpt400M, gOpt900M;
}
