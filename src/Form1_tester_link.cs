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

        private void system_con_rwc_idn()
        {
            throw new NotImplementedException("issue C");
        }

        private int ck_band_lic()
        {
            throw new NotImplementedException("issue C");
        }

        private int ck_band_freq_lic()
        {
            throw new NotImplementedException("issue C");
        }

        private void read_remote_cmd_data(RichTextBox rtb, int do_clear, int to)
        {
            throw new NotImplementedException("issue C");
        }
    }
}
