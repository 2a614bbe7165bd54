using System;
using System.IO;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // screen captures (*.bmp) of the DUT folder
        private void update_bmp_list(string dut_path)
        {
            LST_CAPT_BMP.Items.Clear();
            if (!Directory.Exists(dut_path))
            {
                return;
            }
            foreach (string fname in Directory.GetFiles(dut_path, "*.bmp"))
            {
                LST_CAPT_BMP.Items.Add(Path.GetFileName(fname));
            }
        }

        private void Clear_dut_perf_test_time()
        {
            Module1.gPerfPerDoneTime = 0;
            Module1.gPerfLbtDoneTime = 0;
            Module1.gPerfNonRegDoneTime = 0;
            Module1.gPerfPerElapsedTime = 0;
            Module1.gPerfLbtElapsedTime = 0;
            Module1.gPerfNonRegElapsedTime = 0;
            PrjData.PerfPerElasedTime = Module1.change_sec2str(0);
            PrjData.PerfLbtElasedTime = Module1.change_sec2str(0);
            PrjData.PerfNonRegElasedTime = Module1.change_sec2str(0);
        }

        private void init_perf_per_test_mem()
        {
            Module1.gPerfTestingImemCnt = 0;
        }

        private void open_ini_prj(string fname)
        {
            throw new NotImplementedException("issue D");
        }

        private void save_ini_prj(string fname)
        {
            throw new NotImplementedException("issue D");
        }

        private void open_ini_dut(int mode)
        {
            throw new NotImplementedException("issue D");
        }

        private void save_ini_dut(string fname)
        {
            throw new NotImplementedException("issue D");
        }

        private void save_ini_perf_parm()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_last_prj_list(string fname)
        {
            throw new NotImplementedException("issue D");
        }

        private void update_report_list(string dut_path)
        {
            throw new NotImplementedException("issue D");
        }

        private void BT_SCR_CAPT_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue D");
        }

        private void Clear_cert_test_time_4_new_dut()
        {
            throw new NotImplementedException("issue D");
        }

        private void init_cert_test_condition()
        {
            throw new NotImplementedException("issue D");
        }

        private void load_default_vary_freq()
        {
            throw new NotImplementedException("issue D");
        }

        private void save_ch_vary_as923_ato_bandmode()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_vary_as923_ato_bandmode()
        {
            throw new NotImplementedException("issue D");
        }

        private void set_as_band_mode()
        {
            throw new NotImplementedException("issue D");
        }

        private void set_cn_ch_plan()
        {
            throw new NotImplementedException("issue D");
        }

        private void setup_china_ch_mode_group_list_ato_op_in_cfg_win()
        {
            throw new NotImplementedException("issue D");
        }

        private void setup_rf_ch_grp()
        {
            throw new NotImplementedException("issue D");
        }

        private void set_default_rx2_freq_dr_ato_region_in_cfg_win()
        {
            throw new NotImplementedException("issue D");
        }

        private void init_gwt_abp_ul_dl_ch_list_in_cfg_win(int ch_mask)
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_eu868()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_eu433()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_us915()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_au915()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_as923()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_kr920()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_cn470()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_in865()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_ru864()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_kz865()
        {
            throw new NotImplementedException("issue D");
        }

        private void update_ch_list_il917()
        {
            throw new NotImplementedException("issue D");
        }

        private void setup_region_edt_dr(ComboBox CB, int region, int num_dr, int sel_idx)
        {
            throw new NotImplementedException("issue D");
        }

        private void setup_region_gw_dr(ComboBox CB, int region, int mode)
        {
            throw new NotImplementedException("issue D");
        }

        private int get_current_ul_dr_index()
        {
            throw new NotImplementedException("issue D");
        }

        private void save_rx2_dr_to_mem_in_linktab()
        {
            throw new NotImplementedException("issue D");
        }

        private void save_rx2_freq_to_mem_in_perftab()
        {
            throw new NotImplementedException("issue D");
        }
    }
}

internal partial class Module1
{    internal static void set_mac_linkadr_ch_mask(string dr_text, NumericUpDown ch_mask)
    {
        throw new NotImplementedException("issue D");
    }
}
