using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void open_rs232(int sel, SerialPort mySerial, Button BT_CON, ComboBox CB_COMP, ComboBox CB_BAUD)
        {
            throw new NotImplementedException("issue L");
        }

        private void send_seiral_dut_cmd(SerialPort mySerial, string cmd, string arg, int eol_type)
        {
            throw new NotImplementedException("issue L");
        }

        private void BT_SEND_DUT_CTRL_CMD_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue L");
        }

        private void Ctrl_DUT_Cmds_thrd_function()
        {
            throw new NotImplementedException("issue L");
        }

        private void parse_and_send_line_command(string line, RichTextBox myRtb)
        {
            throw new NotImplementedException("issue L");
        }

        private void load_dut_ctrl_file(string fname)
        {
            throw new NotImplementedException("issue L");
        }

        private void makeTempleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue L");
        }

        private void parse_cmd_and_run()
        {
            throw new NotImplementedException("issue L");
        }
    }
}
