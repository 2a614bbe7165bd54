using System.Windows.Forms;

namespace LoRa
{
    // remote command monitor window opened by CK_SHOW_RMT_SCR_IN_LOGGING
    public class Form_rmon : Form
    {
        public Form_rmon()
        {
            Text = "Remote Command Monitor";
        }
    }
}
