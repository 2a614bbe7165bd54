using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void do_perf_lbt_test_auto_win(int to)
        {
            throw new NotImplementedException("issue J");
        }
    }
}
