using System;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // re-apply the selected cert sub tab: its DUT-control option and, on the cert tab, its summary
        private void click_cert_buttons_act()
        {
            set_cmd_2_dut_certi_visible();
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                show_cert_summary_table();
            }
        }

        // without a DUT nothing is tested: empty summary
        private void create_cert_summary_table(_Certi_t Cert_idx, RichTextBox myRtb)
        {
            myRtb.Clear();
            if (PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            throw new NotImplementedException("issue E");
        }

        private int countup_eu_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_us_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_as_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_kr_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_in_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_sk_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_all_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private int countup_fuota_sel_num_certi_test()
        {
            throw new NotImplementedException("issue E");
        }

        private void setup_sk_certi_test_params(int title_idx)
        {
            throw new NotImplementedException("issue E");
        }

        private void cert_save_sk_test_params(int title_idx)
        {
            throw new NotImplementedException("issue E");
        }

        private void prepare_and_run_cert_test(int mode, Button BT_RUN)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_eu_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_us_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_as_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_kr_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_in_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_sk_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void lora_certi_all_test_auto_win(int to)
        {
            throw new NotImplementedException("issue E");
        }

        private void send_sk_cert_18_cmd(int dr_idx, short to)
        {
            throw new NotImplementedException("issue E");
        }

        private void send_sk_cert_19_cmd(int dr_idx, short to)
        {
            throw new NotImplementedException("issue E");
        }

        private void send_sk_cert_20_cmd(int dr_idx, short to)
        {
            throw new NotImplementedException("issue E");
        }

        private void set_certi_tested_tree_color(TreeView TREE)
        {
            throw new NotImplementedException("issue E");
        }

        private void set_cert_menu_ato_sub()
        {
            throw new NotImplementedException("issue E");
        }

        private unsafe int find_tested_item_index_by_name(sbyte** item_name, string name, int list_numb)
        {
            throw new NotImplementedException("issue E");
        }

        private void disp_test_result()
        {
            throw new NotImplementedException("issue E");
        }
    }
}
