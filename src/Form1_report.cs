using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // CREATE REPORT: the report of the tab in front, named as the button shows it (TB_REPORT_FNAME), in the DUT folder;
        // made on the UI thread after the click (its boxes and graphs must not be drawn from another thread)
        private void BT_CREATE_REPORT_Click(object sender, EventArgs e)
        {
            close_my_popup();
            BT_CREATE_REPORT_MouseMove(sender, null);
            if (TB_REPORT_FNAME.Text.Length == 0)
            {
                return;
            }
            saveFileDialog1.FileName = PrjData.DutPath + "\\" + Path.GetFileNameWithoutExtension(TB_REPORT_FNAME.Text);
            Module1.gGenReport = 1;
            BeginInvoke(new MethodInvoker(StartGenReport));
        }

        // face, summary table, then each item's stored result or its "Not Tested" notice
        private unsafe void gen_certi_result_doc(_Certi_t Cert_idx)
        {
            TreeView TREE = (TreeView)cert_ctl(Cert_idx)[0];

            create_cert_perf_summary_info_face(Cert_idx);
            create_cert_summary_table(Cert_idx, RTB_TMP);
            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
            SetText(2001, "\f");
            gather_cert_result_in_summary(TREE.Nodes[0], PrjData.DutPath + "\\", cert_item_table(TREE, true), cert_item_table(TREE, false), cert_items(TREE.Nodes[0]).Count() + 1);
            save_report_doc();
        }

        // face, summary table, PER and TX power graphs, then each item's result or its "Not Tested" notice
        private void gen_perf_doc()
        {
            create_cert_perf_summary_info_face(_Certi_t.PERF_PRJT);
            create_perf_summary_table(RTB_TMP);
            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
            Module1.save_pnimg_to_file2(PN_DRAW_PER, "per.bmp", 600, 380);
            add_chart_graph(26, 2001);
            Module1.save_pnimg_to_file2(PN_DRAW_TPOW_PIDX, "pow.bmp", 600, 380);
            add_chart_graph(27, 2001);
            SetText(2001, "\f");
            for (int i = 0; i < Module1.IDX_END_OF_POW; i++)
            {
                perf_show_per_tested_single_result_to_rtb(i);
                copy_rtf_to_rtf(richTextBox1, RTB_SUMMARY);
            }
            save_report_doc();
        }

        // the items of the region: measured value and verdict
        private void create_perf_summary_table(RichTextBox myRtb)
        {
            Label[] grp = { LB_PERF_SENS_AND_POW_TEST, LB_PERF_SENS_RX2, LB_PERF_T_POW_TEST_TITLE, LB_PERF_T_POW_TEST_TITLE };
            Label[] lb = perf_lb();
            string row = @"\trowd\trgaph108" + string.Concat(new[] { 5500, 7500, 9000 }.Select(x => @"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx" + x)) + @"\pard\intbl ";
            string tb = "";

            for (int i = 0; i < lb.Length; i++)
            {
                perf_item p = Module1.gPerfTested[i];
                if (lb[i].Visible)
                {
                    string val = p.tested == 0 ? "" : i >= Module1.IDX_STT_OF_POW ? p.pow_avg.ToString("F2") + " dBm" : double.IsNaN(p.sens) ? "NA" : p.sens.ToString("F1") + " dBm";
                    tb += row + grp[i / 8].Text + " : " + lb[i].Text.Replace(" - Testing", "") + @"\cell   " + val + @"\cell   " + (p.tested == 0 ? "NOT TESTED" : p.pass != 0 ? "PASS" : "FAIL") + @"\cell\row ";
                }
            }
            myRtb.Rtf = @"{\rtf1\ansi{\fonttbl{\f0\fswiss Calibri;}}\f0\fs20\b PERFORMANCE SUMMARY : " + PrjData.DutName + @"\b0\par " + tb + @"\pard\par}";
            Module1.set_pass_fail_text_change(myRtb);
        }

        // RTB_SUMMARY as <report>.rtf, converted to <report>.doc and .pdf, then opened
        private void save_report_doc()
        {
            string fname = saveFileDialog1.FileName;

            RTB_SUMMARY.SaveFile(fname + ".rtf", RichTextBoxStreamType.RichText);
            Module1.Create_pdf_doc(fname, 2);
            try
            {
                Process.Start(fname + ".pdf");
            }
            catch (Exception)
            {
                MessageBox.Show("Opening file error happened");
            }
        }
    }
}

internal partial class Module1
{
    // the graph images the report pastes (add_chart_graph)
    internal static void del_temp_bmps()
    {
        foreach (string fname in new[] { "gw", "per", "pow", "pow2" }.Concat(Enumerable.Range(0, 13).Select(i => "tmp" + i)))
        {
            del_myfile_by_fname(fname + ".bmp");
        }
    }
}
