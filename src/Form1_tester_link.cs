using System;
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

        private string get_rsp_string_remote_cmd(string cmd, ushort to)
        {
            throw new NotImplementedException("issue C");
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
