using System;
using System.IO;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // FUOTA RWC test: the .bin goes to the tester, which sends its fragments to the DUT on the multicast session
        private void do_util_fuota_rwc_auto_win(int to)
        {
            int progress;
            bool running = true;
            bool certi = false;

            // the FUOTA certification tree runs its checked items as the other certifications do; the button pressed
            // chose (its START TEST became STOP on the UI thread), not the sub tab shown by the time this thread gets here
            Invoke(new MethodInvoker(() => certi = !BT_RUN_FUOTA_CERTI_TEST.Text.Contains("START")));
            if (certi)
            {
                run_cert_items(_Certi_t.CERT_FUOTA, setup_cert_fuota_params, to);
                return;
            }

            query_remote_cmd("EXEC:LINK:MSG_RESET", (ushort)to);
            // the window only from the UI thread: Mono's controls hang when laid out or formatted from another one
            Invoke(new MethodInvoker(() =>
            {
                richTextBox1.Clear();
                set_test_begin_time("UTIL_FUOTA_RWC");
                begin_timer_total_test_time();
                begin_timer_Curr_item_test_time();
                GRB_FUOTA_CONFIG.Enabled = false;
                set_fuota_nb_frag_ato_bin();
                save_fuota_params_to_mem();
                save_fuota_params_ini();
                lora_certi_face_title(gUSED_EQUIP_SN);
                setup_cert_fuota_params(9, to);
                link_msg_header_title(1);
                BT_RUN_FUOTA_RWC_TEST.Enabled = true;
            }));
            query_remote_cmd("EXEC:FUOTA:RUN", (ushort)to);

            while (running)
            {
                if (Module1.gAtest_flag == 0)
                {
                    query_remote_cmd("EXEC:FUOTA:STOP", (ushort)to);
                }
                running = query_remote_cmd("READ:FUOTA:STATUS?", (ushort)to).Equals("RUNNING");
                show_cert_link_msgs(to);
                int.TryParse(query_remote_cmd("READ:FUOTA:PROGRESS?", (ushort)to), out progress);
                Invoke(new MethodInvoker(() => PROG_FUOTA.Value = progress));
                Module1.Sleep(200);
            }

            stop_timer_total_test_time();
            Module1.gFuotaRWCElapsedTime = Module1.gTotalElpsTime;
            string result = query_remote_cmd("READ:FUOTA:RESULT?", (ushort)to);
            Invoke(new MethodInvoker(() =>
            {
                write_certi_test_verdic_table(result, "NONE");
                set_test_finish_time("UTIL_FUOTA_RWC");
                richTextBox1.SaveFile(PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_RESULT.rtf", RichTextBoxStreamType.RichText);
            }));
        }

        // the firmware .bin to the tester, which cuts it into the fragments of the session
        private void write_bin_to_dut(string bin_fname)
        {
            byte[] bin = File.ReadAllBytes(bin_fname);

            query_remote_cmd("CONF:FUOTA:BIN_SIZE " + bin.Length, 3000);
            for (int i = 0; i < bin.Length; i += 128)
            {
                query_remote_cmd("CONF:FUOTA:BIN_DATA " + i + " " + BitConverter.ToString(bin, i, Math.Min(128, bin.Length - i)).Replace("-", ""), 3000);
            }
        }

        // FUOTA parameters back to their start values (the _bk copies)
        private void reset_fuota_all_params_default()
        {
            gFOTc_MCKEY = gFOTr_MCKEY = "12345678901234567890123456789012";
            Module1.gFotc_FrgSs = Module1.gFotr_FrgSs = Module1.gFotc_FrgSs_bk;
            Module1.gFotc_FwVer = Module1.gFotr_FwVer = Module1.gFotc_FwVer_bk;
            Module1.gFotc_FrgIdx = Module1.gFotr_FrgIdx = Module1.gFotc_FrgIdx_bk;
            Module1.gFotc_FrgSz = Module1.gFotr_FrgSz = Module1.gFotc_FrgSz_bk;
            Module1.gFotc_FrgAlg = Module1.gFotr_FrgAlg = Module1.gFotc_FrgAlg_bk;
            Module1.gFotc_FrgNb = Module1.gFotr_FrgNb = Module1.gFotc_FrgNb_bk;
            Module1.gFotc_FrgPad = Module1.gFotr_FrgPad = Module1.gFotc_FrgPad_bk;
            Module1.gFotc_McGrp = Module1.gFotr_McGrp = (int)Module1.gFotc_McGrp_bk;
            Module1.gFotc_McFrq = Module1.gFotr_McFrq = Module1.gFotc_McFrq_bk;
            Module1.gFotc_McDr = Module1.gFotr_McDr = (int)Module1.gFotc_McDr_bk;
            Module1.gFotc_McIntv = Module1.gFotr_McIntv = Module1.gFotc_McIntv_bk;
            Module1.gFotc_FrgDes = Module1.gFotr_FrgDes = Module1.gFotc_FrgDes_bk;
            Module1.gFotc_McAdr = Module1.gFotr_McAdr = Module1.gFotc_McAdr_bk;
            set_fuota_params_from_mem();
            set_fuota_nb_frag_ato_bin();
        }

        private void BT_FUOTA_FILE_OPEN_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Firmware binary|*.bin";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                LB_FUOTA_BIN_FNAME.Text = openFileDialog1.FileName;
                set_fuota_nb_frag_ato_bin();
            }
        }

        private void NUM_FUOTA_FRAG_SIZE_ValueChanged(object sender, EventArgs e)
        {
            set_fuota_nb_frag_ato_bin();
        }

        // fragments and padding the selected .bin needs at the fragment size
        private void set_fuota_nb_frag_ato_bin()
        {
            if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
            {
                return;
            }
            long fsize = new FileInfo(LB_FUOTA_BIN_FNAME.Text).Length;
            NUM_FUOTA_NB_FRAG.Value = Math.Ceiling(fsize / NUM_FUOTA_FRAG_SIZE.Value);
            Module1.gFuotaPadSize = (int)(NUM_FUOTA_NB_FRAG.Value * NUM_FUOTA_FRAG_SIZE.Value - fsize);
            LB_FUOTA_FSIZE.Text = fsize + " Bytes";
        }
    }
}
