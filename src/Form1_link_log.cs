using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void BT_START_LOGGING_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue K");
        }

        private void lora_mac_script_auto(int to)
        {
            throw new NotImplementedException("issue K");
        }
    }
}
