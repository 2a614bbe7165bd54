using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void gen_certi_result_doc(_Certi_t Cert_idx)
        {
            throw new NotImplementedException("issue F");
        }

        private void gen_perf_doc()
        {
            throw new NotImplementedException("issue F");
        }

        private void create_perf_summary_table(RichTextBox myRtb)
        {
            throw new NotImplementedException("issue F");
        }
    }
}

internal partial class Module1
{    internal static void del_temp_bmps()
    {
        throw new NotImplementedException("issue F");
    }
}
