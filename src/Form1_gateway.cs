using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // clear one [freq][SF] line of the gateway result memories
        private void init_rssi_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwRssiTesting[freq_idx, sf_idx] = default(rssi_sf_result);
        }

        private void init_rssi_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwRssiTested[freq_idx, sf_idx] = default(rssi_sf_result);
        }

        private void init_gw_auto_per_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwPerTesting[freq_idx, sf_idx] = default(per_sf_result);
        }

        private void init_gw_auto_per_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwPerTested[freq_idx, sf_idx] = default(per_sf_result);
        }

        private void init_gw_auto_sens_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwSensTesting[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_sens_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwSensTested[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_fofs_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwFofsTesting[freq_idx, sf_idx] = default(fofs_sf_result);
        }

        private void init_gw_auto_fofs_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwFofsTested[freq_idx, sf_idx] = default(fofs_sf_result);
        }

        private void init_gw_auto_tx_tbl_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwTxTblTesting[freq_idx, sf_idx] = default(txpow_sf_result);
        }

        private void init_gw_auto_tx_tbl_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwTxTblTested[freq_idx, sf_idx] = default(txpow_sf_result);
        }

        private void init_gw_auto_cw_inf_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwCwInfTesting[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_cw_inf_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwCwInfTested[freq_idx, sf_idx] = default(cw_sens_sf_result);
        }

        private void init_gw_auto_adj_testing_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwAdjTesting[freq_idx, sf_idx] = default(adj_sf_result);
        }

        private void init_gw_auto_adj_tested_mem_line(int freq_idx, int sf_idx)
        {
            Module1.gGwAdjTested[freq_idx, sf_idx] = default(adj_sf_result);
        }

        private void listen_gw_eth()
        {
            throw new NotImplementedException("issue I");
        }

        private void Start_LoraGwAutoThread()
        {
            throw new NotImplementedException("issue I");
        }

        private void do_perf_gw_adj_sf_sub_test(int freq_idx, float freq, short to)
        {
            throw new NotImplementedException("issue I");
        }

        private void do_perf_gw_cw_inf_sf_sub_test(int freq_idx, float freq, short to)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_rssi_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_per_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_sens_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_fofs_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_cw_inf_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void read_gw_imd_result_fromfile(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private int read_gw_txpow_data_only(myini.INI ini, RichTextBox myRtb)
        {
            throw new NotImplementedException("issue I");
        }

        private void clear_gw_imd_test_data_tofile()
        {
            throw new NotImplementedException("issue I");
        }

        private int check_tested_value_differece_cond(string fname)
        {
            throw new NotImplementedException("issue I");
        }

        private void update_gw_sens_checked()
        {
            throw new NotImplementedException("issue I");
        }
    }
}

internal partial class Module1
{
    // gateway auto-test result memories [3 freq, 7 SF]: being tested and stored
    internal static rssi_sf_result[,] gGwRssiTesting = new rssi_sf_result[3, 7], gGwRssiTested = new rssi_sf_result[3, 7];
    internal static per_sf_result[,] gGwPerTesting = new per_sf_result[3, 7], gGwPerTested = new per_sf_result[3, 7];
    internal static cw_sens_sf_result[,] gGwSensTesting = new cw_sens_sf_result[3, 7], gGwSensTested = new cw_sens_sf_result[3, 7];
    internal static fofs_sf_result[,] gGwFofsTesting = new fofs_sf_result[3, 7], gGwFofsTested = new fofs_sf_result[3, 7];
    internal static txpow_sf_result[,] gGwTxTblTesting = new txpow_sf_result[3, 7], gGwTxTblTested = new txpow_sf_result[3, 7];
    internal static cw_sens_sf_result[,] gGwCwInfTesting = new cw_sens_sf_result[3, 7], gGwCwInfTested = new cw_sens_sf_result[3, 7];
    internal static adj_sf_result[,] gGwAdjTesting = new adj_sf_result[3, 7], gGwAdjTested = new adj_sf_result[3, 7];
}
