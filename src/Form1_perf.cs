using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // graphs redrawn; without a DUT there is no tested result to show
        private void perf_renew_per_tested_graph_and_text()
        {
            invalidate_perf_graphs();
            if (PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            throw new NotImplementedException("issue H");
        }

        private void do_perf_auto_win(int to)
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_edt_ping_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_edt_pow_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_edt_rx1_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_edt_rx2_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_edt_rxc_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void copy_perf_gwt_per_params_testing_2_tested()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_edt_per_ping_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_edt_per_rx1_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_edt_per_rx2_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_edt_per_rxc_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_edt_txpow_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void save_gwt_per_value_to_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_edt_per_ping_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_edt_per_rx1_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_edt_per_rx2_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_edt_per_rxc_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_edt_pow_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_gwt_per_value_from_testing_mem()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_edt_ping_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_edt_pow_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_edt_rx1_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_edt_rx2_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_edt_rxc_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void reset_perf_gwt_per_params()
        {
            throw new NotImplementedException("issue H");
        }

        private void perf_renew_test_params(int item_idx)
        {
            throw new NotImplementedException("issue H");
        }

        private void perf_show_per_tested_single_result_to_rtb(int item_idx)
        {
            throw new NotImplementedException("issue H");
        }

        private int calc_perf_per_rx1_tested_time()
        {
            throw new NotImplementedException("issue H");
        }

        private int calc_perf_per_rx2_tested_time()
        {
            throw new NotImplementedException("issue H");
        }

        private int calc_perf_per_pow_tested_time()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_ck_per_graph()
        {
            throw new NotImplementedException("issue H");
        }

        private void write_perf_test_cond_title(int item_idx)
        {
            throw new NotImplementedException("issue H");
        }

        private void sel_perf_test_item_display_in_perftab(int mode)
        {
            throw new NotImplementedException("issue H");
        }

        private void setup_test_item_vis_ato_class_n_mode_in_perftab()
        {
            throw new NotImplementedException("issue H");
        }

        private void set_txpow_checkbox_top_in_perftab()
        {
            throw new NotImplementedException("issue H");
        }

        private double get_power_offset_ato_region(int region)
        {
            throw new NotImplementedException("issue H");
        }
    }
}

internal partial class Module1
{    internal static void listup_perf_per_scenario(ComboBox CB, string lorawan_ver)
    {
        throw new NotImplementedException("issue H");
    }

    internal static void listup_perf_pow_scenario(ComboBox CB, string lorawan_ver)
    {
        throw new NotImplementedException("issue H");
    }
}
