using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void do_util_fuota_rwc_auto_win(int to)
        {
            throw new NotImplementedException("issue G");
        }

        private void write_bin_to_dut(string bin_fname)
        {
            throw new NotImplementedException("issue G");
        }

        private void reset_fuota_all_params_default()
        {
            throw new NotImplementedException("issue G");
        }
    }
}
