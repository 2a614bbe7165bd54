/*
 * Static strings and int flags for the DUT link, shared across forms, plus a CheckBox created on
 * first use of the class.
 */
using System.Windows.Forms;

namespace LoRa
{
    // shared between Form1 and the DUT control monitor (Form_dut_ctrl)
    internal static class SharedData
    {
        internal static string DUT_COMP = "";
        internal static string DUT_BAUD = "";
        internal static string DUT_CMD = "";
        internal static string DUT_CMD_POP = "";
        internal static string DUT_RSP = "";
        internal static string DUT_EOL = "";

        /// <summary>
        /// Int flags, 0 until a form sets them.
        /// </summary>
        internal static int SendDutCmd_Flag;
        internal static int SendDutCmd_POP_Flag;
        internal static int DUTShellPop_Flag;
        internal static int DUTShellPopClosed_Flag;

        internal static CheckBox CK_SHOW_RMON = new CheckBox();
    }
}
