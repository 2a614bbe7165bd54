/*
 * Puts the main form into its starting state in one pass. It resets log text and panel colours,
 * places and sizes panels, and seeds global test parameters and keys. It makes the combo boxes
 * fixed lists with initial selections and disables the run buttons. It then loads an ini file and
 * parses the address text box into four numeric boxes before applying the address. Project and DUT
 * names start as "NONE", and the form is enabled only after every setup call has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Object = System.Object;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void initialize_myform()
        {
            RTB_GW_TESTING_LOG.Text = "";
            PN_GW_CW_INF_TEST.BackColor = Color.White;
            PN_GW_ADJ_TEST.BackColor = Color.White;
            PN_GW_NORM_TEST.BackColor = Color.White;
            GRB_MAC_CMD_1.BackColor = Color.Ivory;
            GRB_MAC_CMD_2.BackColor = Color.Ivory;
            GRB_MAC_CMD_3.BackColor = Color.Ivory;

            RTB_GW_TESTING_LOG.BringToFront();
            // The monitor panel is placed from the form's current size. A form 1000 wide with a
            // 300-wide panel gives X = 1000 - 300 - 20 = 680, which puts the panel near the
            // bottom-right corner.
            PN_JSON_MON.Location = new Point((this.Size.Width - PN_JSON_MON.Size.Width - 20),
                (this.Size.Height - PN_JSON_MON.Size.Height - 60));
            // The heading is built from the numeric box's value at this moment, so a value of 500
            // gives "JSON PACKET MONITOR (Max. 500 Lines)".
            LB_JSON_MON_HEAD.Text = "JSON PACKET MONITOR (Max. " + NUM_NRT_MAX_LINE.Value + " Lines)";
            CK_SHOW_SPY.Text = "View SPY MSG (Max. " + NUM_SPY_MAX_LINE.Value + " Lines)";
            set_rx_gain_warn_win_invisible();
            PN_MALF_OPT.Location = new Point(450, 175);
            PN_MALF_OPT.Visible = false;

            PN_PROT_EDT_DL_DR.Location = new Point(12, 31);
            // Point is a struct, so the GWT panel gets a copy of the EDT panel's location and both
            // panels share the same spot.
            PN_PROT_GWT_UL_DR.Location = PN_PROT_EDT_DL_DR.Location;
            gFOTc_MCKEY = "12345678901234567890123456789012";
            gFOTr_MCKEY = "12345678901234567890123456789012";
            ext_min_max_class_b_freq();
            //nst compatible test------------------------
            NST_MFG_FSK_SWORD = "C194C1";
            NST_SG_FSK_SWORD = "C194C1";
            NST_MFG_PL = "00000000000000000000000000000001";
            NST_SG_PL = "00000000000000000000000000000001";
            //fuota
            Module1.gFotc_FrgDes = (double)(NUM_FUOTA_DESC.Maximum);
            Module1.gFotc_McAdr = (double)(NUM_FUOTA_MC_ADDR.Maximum);
            Module1.gFotr_FrgDes = (double)(NUM_FUOTA_DESC.Maximum);
            Module1.gFotr_McAdr = (double)(NUM_FUOTA_MC_ADDR.Maximum);
            PERF_TESTED_WAN_VER_STR = "1.0.2";
            gUSED_EQUIP = "5020A";
            gUSED_EQUIP_SN = "0x0000001";
            // When the debug-window check box is hidden, it is forced off so the hidden option
            // cannot stay checked.
            if (!CK_SHOW_DEBUG_WIN.Visible)
            {
                CK_SHOW_DEBUG_WIN.Checked = false;
            }
            PN_NST_CRI_PARAMS.Size = new Size(362, 116);
            DGRID_MFG.Location = new Point(-1, 29);
            PN_EDT_POWERS_EXT.Size = new System.Drawing.Size(255, 239);
            PN_NST_PROT_PARM_FSK.Location = new System.Drawing.Point(13, 48);
            PN_NST_PROT_PARM_LORA.Location = new System.Drawing.Point(13, 48);
            // The panel height is the form height minus 235, with a floor of 1. A form 700 high
            // gives 465, and one 200 high gives 1 instead of a negative height.
            if (Size.Height - 235 > 0)
            {
                PN_NST_PROT_EXT.Size = new Size(PN_NST_PROT_EXT.Size.Width, Size.Height - 235);
            }
            else
            {
                PN_NST_PROT_EXT.Size = new Size(PN_NST_PROT_EXT.Size.Width, 1);
            }
            // The scroll bar uses the same height rule, so it matches the panel it scrolls.
            if (Size.Height - 235 > 0)
            {
                VSCR_NST_PROT.Size = new Size(VSCR_NST_PROT.Size.Width, Size.Height - 235);
            }
            else
            {
                VSCR_NST_PROT.Size = new Size(VSCR_NST_PROT.Size.Width, 1);
            }
            PN_UL_CH_LIST_ITEMS.Size = new System.Drawing.Size(307, 170);
            PN_UL_CH_LIST_ITEMS.Location = new Point(4, 19);
            PN_GW_CH_LIST_ITEMS.Location = new Point(4, 19);
            TREE_CERTI_EU_TC.Location = new Point(13, 68);
            GR_USER_PAYLOAD.Location = new Point(2, 78);
            GRB_US_CHGRP_CONFIG.Size = new Size(334, GRB_US_CHGRP_CONFIG.Size.Height);
            GR_RF_PARAM.Size = new Size(334, GR_RF_PARAM.Size.Height);
            PN_NST_MSG_BOX_TITLE.Location = new Point(-1, -1);
            GRB_MAC_CMD_1.Text = "";
            GRB_MAC_CMD_2.Text = "";
            GRB_MAC_CMD_3.Text = "";
            refresh_mac_cmd_list_in_linktab();
            GR_USER_PAYLOAD.SendToBack();
            NUM_PROT_DEV_ADDR.Visible = false;
            // The hidden device-address box takes its text from the key-value text box.
            NUM_PROT_DEV_ADDR.Text = TB_KEY_VALUE_DEV_ADDR.Text;
            // These settings limit the open dialog to .prj project files.
            openPrj.DefaultExt = "prj";
            openPrj.Filter = "Project file|*.prj";
            openPrj.Title = "select a Project File";
            openPrj.FileName = "*.prj";
            Module1.gDemoPrjFlag = 0;
            CB_RX_INIT_GAIN.SelectedIndex = 1;
            openDemoProjectToolStripMenuItem.Visible = true;
            PN_MAC_COMMAND.Location = new Point(8, 3);
            change_pn_img_to(PN_LBT_BURST_PIC, 151);
            PN_UPDATE_FCNT.Location = new Point(166, 8);
            PN_AFCNT.Location = new Point(166, 8);

            // The same image index is applied to every run button, so they all start with one
            // look.
            system_change_bt_img_to(BT_RUN_ALL_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_EU_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_US_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_AS_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_KR_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_SK_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_IN_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);
            system_change_bt_img_to(BT_RUN_LBT, 105);
            system_change_bt_img_to(BT_RUN_UTIL_NST, 105);
            system_change_bt_img_to(BT_START_LOGGING, 105);
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 105);
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, 105);
            NUM_PERF_CH_MASK.BackColor = Color.LightBlue;
            RB_BLUE.Checked = true;
            BT_PERF_GW_AUTO_TEST.Visible = true;
            controlDUTGWToolStripMenuItem.Visible = true;
            remoteByOtherToolStripMenuItem.Visible = true;
            // The log colours follow the black-screen check box: checked gives white text on
            // black, unchecked gives black text on white.
            richTextBox1.BackColor = CK_BLACK_SCREEN.Checked ? Color.Black : Color.White;
            richTextBox1.ForeColor = CK_BLACK_SCREEN.Checked ? Color.White : Color.Black;
            set_monitor_windows_disp();
            init_rmt_cmd_rtb();
            init_perf_gw_auto_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_per_result_gui_status();
            //format as combo box
            CB_RWC5020_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_DUT_LIST.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_DUT_TYPE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_DUT_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORA_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_OTAA_ABP.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_CFG_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_OPERATOR.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;
            // The backup is taken before the SelectedIndex assignments below, so it holds the
            // values from before those selections.
            backupProtParams();
            CB_RWC5020A_USAGE_TEMPLATE.SelectedIndex = 0;
            testConfigToolStripMenuItem.Enabled = false;
            Module1.gPerfPerTestItemIdx = 0;
            CB_LORA_REGION.SelectedIndex = 0;
            CB_NEW_DUT_TYPE.SelectedIndex = 0;
            CB_NEW_DUT_REGION.SelectedIndex = 0;
            CB_RWC5020_MODE.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_1.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_2.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_3.SelectedIndex = 0;
            // The region text is copied from item 0. The SelectedIndex = 0 above already requires
            // the list to have at least one item.
            CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();
            CB_NEW_DUT_REGION.Text = "EU_868";
            Module1.gPerfTestReportSel = 0;
            show_perf_per_chart();
            // All run buttons start disabled.
            set_cert_run_btns_false();
            BT_RUN_PERF_TEST.Enabled = false;
            BT_RUN_LBT.Enabled = false;
            BT_RUN_GW_AUTO_TEST.Enabled = false;
            LB_REGION_TITLE.Text = "REGION";
            // The address parse below reads TB_IPADR after this call and after the adapter
            // listing. Whatever those calls leave in the box is what gets parsed.
            open_ini_util("rwc5020.ini");
            listup_nic_adapter();			// List Up Network Interface
            // dhcp/static ip selection...
            if (TB_IPADR.Text.Equals("") != true)
            {
                // The text is split into its parts. A missing part throws an index exception,
                // which is caught for that octet only.
                var strx = TB_IPADR.Text.Split(Module1.myStr2CharArr("."));
                int defMinVal = 0;
                int defMaxVal = 255;
                int defFixVal = 192;
                int defFixVal2 = 168;
                int defFixVal3 = 100;
                try
                {
                    NUM_IPA_1.Value = (decimal)int.Parse(strx[0]) < (decimal)defMinVal ? (decimal)defMinVal : ((decimal)int.Parse(strx[0]) > (decimal)defMaxVal ? (decimal)defMaxVal : (decimal)int.Parse(strx[0]));
                }
                catch (Exception ex)
                {
                    NUM_IPA_1.Value = defFixVal;
                }
                try
                {
                    NUM_IPA_2.Value = (decimal)int.Parse(strx[1]) < (decimal)defMinVal ? (decimal)defMinVal : ((decimal)int.Parse(strx[1]) > (decimal)defMaxVal ? (decimal)defMaxVal : (decimal)int.Parse(strx[1]));
                }
                catch (Exception ex)
                {
                    NUM_IPA_2.Value = defFixVal2;
                }
                try
                {
                    NUM_IPA_3.Value = (decimal)int.Parse(strx[2]) < (decimal)(defMinVal) ? (decimal)defMinVal : ((decimal)int.Parse(strx[2]) > (decimal)defMaxVal ? (decimal)defMaxVal : (decimal)int.Parse(strx[2]));
                }
                catch (Exception ex)
                {
                    NUM_IPA_3.Value = (decimal)defMinVal;
                }
                try
                {
                    NUM_IPA_4.Value = (decimal)int.Parse(strx[3]) < (decimal)defMinVal ? (decimal)defMinVal : ((decimal)int.Parse(strx[3]) > (decimal)defMaxVal ? (decimal)defMaxVal : (decimal)int.Parse(strx[3]));
                }
                catch (Exception ex)
                {
                    NUM_IPA_4.Value = (decimal)defFixVal3;
                }
            }
            
            // The address is applied only after all four numeric boxes are set.
            system_set_ip();
            TB_PROJECT_PATH.Text = ".\\";
            TB_PRJ_NAME.Text = "NONE";
            TB_DUT_NAME.Text = "NONE";
            // PrjData starts from the text boxes just filled, so it holds ".\\" and "NONE" before
            // the ini-name helpers run.
            PrjData.PrjPath = TB_PROJECT_PATH.Text;
            PrjData.PrjName = TB_PRJ_NAME.Text;
            PrjData.DutName = TB_DUT_NAME.Text;
            set_prj_ini_name();
            set_dut_ini_name();
            // If current DUT Path exists...
            if (!PrjData.DutName.Equals("NONE") && !PrjData.DutPath.Contains("NONE"))
            {
                update_bmp_list(PrjData.DutPath);
            }

            // Report creation stays disabled while no DUT is selected.
            if (CB_DUT_LIST.Text.Equals("NONE"))
            {
                BT_CREATE_REPORT.Enabled = false;
            }
            setup_color_titlebar();
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
            system_setup_rwc5020_stat_uncon();
            listup_class_option();
            set_init_form_size_and_pos();
            init_cw_inf_freq_spec();
            setup_color_titlebar();
            set_main_button_color();
            set_util_sel_sub_color();
            set_perf_sel_sub_color();
            get_rx_gain_stat();
            BT_PARM_STYLE.Visible = false;
            // The style button is hidden, but its click handler is called directly with null
            // sender and args. The handler must therefore not use either argument.
            BT_PARM_STYLE_Click(null, null);
            init_nst_values_to_mem();
            close_my_popup();
            // Adding the group box to this tab moves it out of any previous parent, since a
            // WinForms control has one parent. The location set afterwards is relative to the tab.
            TAB_UTIL_FUOTA_RWC.Controls.Add(GRB_FUOTA_CONFIG);
            setup_fuota_certi_test_params_text(9);
            GRB_FUOTA_CONFIG.Location = new Point(14, 35);
            GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";
            main_menu_tab_sel();
            resize_mfg_window();
            show_current_work(0);
            //UPDATE FORM
            Enabled = true;
        }

    }
}
