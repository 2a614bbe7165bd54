/*
 * Moves radio-test and FUOTA settings between the Module1 globals, the form's controls and a
 * per-device Param.ini file. For the test parameters, set_nst_values_from_mem copies the gMfg,
 * gNst_Sg or gNst_Sa set into one shared group of controls, chosen by the selected sub-tab and the
 * transceiver combo text. The reset path first restores the gMfg set from its _back copies and
 * then repaints. FUOTA settings are kept as two parallel sets, gFotc/gFOTc and gFotr/gFOTr, stored
 * under the FUOTA_C and FUOTA_R sections. save_fuota_params_to_mem fills both sets from the
 * controls, and set_fuota_params_from_mem shows one set according to the selected tab; the INI
 * writer takes the multicast and fragment keys from memory, so controls must be copied to memory
 * first for edits to be saved.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;


using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;

using myini;

using LoRa;

using System.Net.NetworkInformation;

using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Fills one shared set of controls from whichever in-memory parameter set matches the
        /// current view, so the same NUM_MFG_/CB_MFG_ controls show MFG, SG or SA values at
        /// different times. If the selected sub-tab is neither MFG nor NST, or the NST transceiver
        /// text contains neither "SG" nor "SA", no branch runs and the controls keep what they
        /// showed.
        /// </summary>
        private void set_nst_values_from_mem()
        {
            // The MFG sub-tab is tested first and takes no account of CB_NST_TRX.
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                // Progress is logged only while RTB_MY is visible.
                if (RTB_MY.Visible)
                {
                    SetText(1105, "getting MFG from mem\n");
                }
                // Assigning NumericUpDown.Value throws ArgumentOutOfRangeException outside
                // Minimum..Maximum, and SelectedIndex throws when it is below -1 or past the item
                // count, so each stored value must fit its control's range.
                NUM_MFG_TX_POW.Value = (decimal)Module1.gMfg_tx_pow;
                NUM_MFG_FREQ.Value = (decimal)Module1.gMfg_freq;
                NUM_MFG_PATHLOSS.Value = (decimal)Module1.gMfg_ploss;
                CB_MFG_SIG_MODE.SelectedIndex = Module1.gMfg_sig_mode;
                CB_MFG_NETWORT.SelectedIndex = Module1.gMfg_network;
                CB_MFG_SF.SelectedIndex = Module1.gMfg_sf;
                CB_MFG_BW.SelectedIndex = Module1.gMfg_bw;
                CB_NST_CR.SelectedIndex = Module1.gMfg_cr;
                CB_NST_TX_POL.SelectedIndex = Module1.gMfg_tx_pol;
                CB_NST_RX_POL.SelectedIndex = Module1.gMfg_rx_pol;
                NUM_MFG_TIME_OUT.Value = (decimal)Module1.gMfg_tout;
                NUM_NST_FSK_FM_DEV.Value = (decimal)Module1.gMfg_fsk_fm_dev;
                NUM_NST_FSK_DATARATE.Value = (decimal)Module1.gMfg_fsk_dr;
                NUM_NST_FSK_SWORD_SIZE.Value = (decimal)Module1.gMfg_fsk_swd_sz ;
                NUM_MFG_PRE_SIZE.Value = (decimal)Module1.gMfg_pre_sz;
                NUM_MFG_TX_INTV.Value = (decimal)Module1.gMfg_tx_intv;
                NUM_MFG_PACKETS_NUM.Value = (decimal)Module1.gMfg_pkt_num ;
                NUM_MFG_PL_SIZE.Value = (decimal)Module1.gMfg_pl_sz;
                NUM_MFG_PER_CRI.Value = (decimal)Module1.gMfg_per_cri;
                NUM_MFG_POW_UCRI.Value = (decimal)Module1.gMfg_pow_ucri;
                NUM_MFG_POW_DCRI.Value = (decimal)Module1.gMfg_pow_dcri;
                NUM_MFG_TO.Value = (decimal)Module1.gMfg_to ;
                // The FSK sync word and payload come from form fields, not from Module1.
                TB_NST_FSK_SWORD.Text = NST_MFG_FSK_SWORD;
                TB_MFG_PAYLOAD.Text = NST_MFG_PL;
                NUM_NST_RX_GAIN_WARN_TO.Value =(decimal) Module1.gMfg_rx_gain_warn_to;
                // The second gain-warning control is given the same value as the NST one, so both
                // always agree after this call.
                NUM_RX_GAIN_WARN_TO.Value = NUM_NST_RX_GAIN_WARN_TO.Value;
                CB_RX_AGC.SelectedIndex = (int)Module1.gMfg_Rx_AGC;

            }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SG"))
            {
                // "SG" is tested before "SA", so combo text containing both picks the SG set.
                if (RTB_MY.Visible)
                {
                    SetText(1105, "getting SG from mem\n");
                }
                NUM_MFG_TX_POW.Value = (decimal)Module1.gNst_Sg_tx_pow;
                NUM_MFG_FREQ.Value = (decimal)Module1.gNst_Sg_freq;
                NUM_MFG_PATHLOSS.Value = (decimal)Module1.gNst_Sg_ploss;
                CB_MFG_SIG_MODE.SelectedIndex = Module1.gNst_Sg_sig_mode;
                CB_MFG_NETWORT.SelectedIndex = Module1.gNst_Sg_network;
                CB_MFG_SF.SelectedIndex = Module1.gNst_Sg_sf;
                CB_MFG_BW.SelectedIndex = Module1.gNst_Sg_bw;
                CB_NST_CR.SelectedIndex = Module1.gNst_Sg_cr;
                CB_NST_TX_POL.SelectedIndex = Module1.gNst_Sg_tx_pol;
                CB_NST_RX_POL.SelectedIndex = Module1.gNst_Sg_rx_pol;
                NUM_MFG_TIME_OUT.Value = (decimal)Module1.gNst_Sg_tout;
                NUM_NST_FSK_FM_DEV.Value = (decimal)Module1.gNst_Sg_fsk_fm_dev;
                NUM_NST_FSK_DATARATE.Value = (decimal)Module1.gNst_Sg_fsk_dr;
                NUM_NST_FSK_SWORD_SIZE.Value = (decimal)Module1.gNst_Sg_fsk_swd_sz;
                NUM_MFG_PRE_SIZE.Value = (decimal)Module1.gNst_Sg_pre_sz;
                NUM_MFG_TX_INTV.Value = (decimal)Module1.gNst_Sg_tx_intv;
                NUM_MFG_PACKETS_NUM.Value = (decimal)Module1.gNst_Sg_pkt_num;
                NUM_MFG_PL_SIZE.Value = (decimal)Module1.gNst_Sg_pl_sz;
                // SG keeps its own sync-word and payload strings, separate from the MFG ones.
                TB_NST_FSK_SWORD.Text = NST_SG_FSK_SWORD;
                TB_MFG_PAYLOAD.Text = NST_SG_PL;
                CB_RX_AGC.SelectedIndex = (int)Module1.gNst_Sg_Rx_AGC;
            }

            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SA"))
            {
                if (RTB_MY.Visible)
                {
                    SetText(1105, "getting SA from mem\n");
                }
                // Unlike the other two branches, this one leaves the FSK sync word, payload and
                // PER/power criteria controls as they were and sets the SA-only preamble control
                // instead.
                NUM_MFG_TX_POW.Value = (decimal)Module1.gNst_Sa_tx_pow;
                NUM_MFG_FREQ.Value = (decimal)Module1.gNst_Sa_freq;
                NUM_MFG_PATHLOSS.Value = (decimal)Module1.gNst_Sa_ploss;
                CB_MFG_SIG_MODE.SelectedIndex = Module1.gNst_Sa_sig_mode;
                CB_MFG_NETWORT.SelectedIndex = Module1.gNst_Sa_network;
                CB_MFG_SF.SelectedIndex = Module1.gNst_Sa_sf;
                CB_MFG_BW.SelectedIndex = Module1.gNst_Sa_bw;
                CB_NST_CR.SelectedIndex = Module1.gNst_Sa_cr;
                CB_NST_TX_POL.SelectedIndex = Module1.gNst_Sa_tx_pol;
                CB_NST_RX_POL.SelectedIndex = Module1.gNst_Sa_rx_pol;
                NUM_MFG_TIME_OUT.Value = (decimal)Module1.gNst_Sa_tout;
                NUM_NST_FSK_FM_DEV.Value = (decimal)Module1.gNst_Sa_fsk_fm_dev;
                NUM_NST_FSK_DATARATE.Value = (decimal)Module1.gNst_Sa_fsk_dr;
                NUM_NST_FSK_SWORD_SIZE.Value = (decimal)Module1.gNst_Sa_fsk_swd_sz;
                NUM_MFG_PRE_SIZE.Value = (decimal)Module1.gNst_Sa_pre_sz;
                NUM_MFG_TX_INTV.Value = (decimal)Module1.gNst_Sa_tx_intv;
                NUM_MFG_PACKETS_NUM.Value = (decimal)Module1.gNst_Sa_pkt_num;
                NUM_MFG_PL_SIZE.Value = (decimal)Module1.gNst_Sa_pl_sz;
                // This control is written only for SA.
                NUM_NST_SA_PRE_SIZE.Value = (decimal)Module1.gNst_Sa_pre_size;
                CB_RX_AGC.SelectedIndex = (int)Module1.gNst_Sa_Rx_AGC;
            }

        }




        /// <summary>
        /// Restores every gMfg parameter from its matching _back copy and then repaints the
        /// controls. gMfg_rx_g is reset here but is not shown by set_nst_values_from_mem.
        /// </summary>
        private void reset_mfg_all_params_default()
        {
            Module1.gMfg_tx_pow = Module1.gMfg_tx_pow_back;
            Module1.gMfg_freq = Module1.gMfg_freq_back ;
            Module1.gMfg_ploss = Module1.gMfg_ploss_back ;
            Module1.gMfg_rx_g = Module1.gMfg_rx_g_back ;
            Module1.gMfg_sig_mode = Module1.gMfg_sig_mode_back ;
            Module1.gMfg_network = Module1.gMfg_network_back; 
            Module1.gMfg_sf = Module1.gMfg_sf_back ;
            Module1.gMfg_bw = Module1.gMfg_bw_back ;
            Module1.gMfg_cr = Module1.gMfg_cr_back;
            Module1.gMfg_tx_pol = Module1.gMfg_tx_pol_back ;
            Module1.gMfg_rx_pol = Module1.gMfg_rx_pol_back ;
            Module1.gMfg_tout = Module1.gMfg_tout_back;
            Module1.gMfg_fsk_fm_dev = Module1.gMfg_fsk_fm_dev_back;
            Module1.gMfg_fsk_dr = Module1.gMfg_fsk_dr_back ;
            Module1.gMfg_fsk_swd_sz = Module1.gMfg_fsk_sword_sz_back ;
            Module1.gMfg_pre_sz = Module1.gMfg_pre_sz_back ;
            Module1.gMfg_tx_intv = Module1.gMfg_tx_intv_back ;
            Module1.gMfg_pkt_num = Module1.gMfg_pkt_num_back;
            Module1.gMfg_pl_sz = Module1.gMfg_pl_sz_back ;
            Module1.gMfg_per_cri = Module1.gMfg_per_cri_back ;
            Module1.gMfg_pow_ucri = Module1.gMfg_pow_ucri_back ;
            Module1.gMfg_pow_dcri = Module1.gMfg_pow_dcri_back ;
            Module1.gMfg_to = Module1.gMfg_to_back ;
            // These two strings are reset to fixed literals rather than from backup fields.
            NST_MFG_FSK_SWORD = "C194C1";
            NST_MFG_PL = "00000000000000000000000000000001";
            // The gain-warning value is restored and pushed straight into both of its controls,
            // not only through the final repaint.
            Module1.gMfg_rx_gain_warn_to = Module1.gMfg_rx_g_warn_to_back;
            NUM_NST_RX_GAIN_WARN_TO.Value = (decimal)Module1.gMfg_rx_gain_warn_to;
            CB_RX_AGC.SelectedIndex = Module1.gMfg_Rx_AGC_back;
            NUM_RX_GAIN_WARN_TO.Value = (decimal)Module1.gMfg_rx_gain_warn_to;
            // The repaint reads whichever set the current tab selects, so the restored gMfg values
            // appear in the shared controls only when the MFG sub-tab is selected; on an SG or SA
            // view those values are repainted instead.
            set_nst_values_from_mem();
        }


        /// <summary>
        /// Nothing changes unless the user answers Yes in the confirmation box.
        /// </summary>
        private void BT_RESET_MFG_PARAMS_Click(object sender, EventArgs e) 
        {
            DialogResult ret;

            ret = MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (ret == DialogResult.Yes)
            {
                reset_mfg_all_params_default();
            }
        }



        /// <summary>
        /// Writes the FUOTA settings of the current device into its Param.ini. The app period,
        /// reboot-time and countdown fields come from the controls and go only to FUOTA_C; the
        /// multicast and fragment fields come from both in-memory sets and go to FUOTA_C and
        /// FUOTA_R.
        /// </summary>
        private void save_fuota_params_ini()
        {
            INI ini = null;

            // Nothing is written while no real project or device is selected or the device list
            // shows no text.
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE")
                || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            // Besides repeating the first checks, this adds an empty device name and a device type
            // other than END DEVICE as reasons to skip saving.
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE")) return;
            if (PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE")) return;
            if (!LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) return;

            try
            {
                // The file name is built from the name text box, not from PrjData.DutName, e.g.
                // DutPath + "\" + "Node1" + "Param.ini". Any exception from the INI constructor
                // ends the save silently.
                ini = new INI(PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "Param.ini");
            }
            catch (Exception)
            {
                return;
            }

            decimal value;

            // NumericUpDown values are decimals and are stored through the double overload of
            // writeINI.
            value = NUM_FUOTA_APP_PERIOD.Value;  ini.writeINI("FUOTA_C", "APP_TIME_PERIOD", (double)value);

            // When none of the three radio buttons is checked, no key is written, so the file
            // keeps any earlier RB_TIME_MODE.
            if (RB_FUOTA_RBT_TIME.Checked) ini.writeINI("FUOTA_C", "RB_TIME_MODE", "TIME");
            else if (RB_FUOTA_RBT_ASAP.Checked) ini.writeINI("FUOTA_C", "RB_TIME_MODE", "ASAP");
            else if (RB_FUOTA_RBT_CANCEL.Checked) ini.writeINI("FUOTA_C", "RB_TIME_MODE", "CANCEL");

            // The reboot date and time are stored as six separate numeric keys, each read back on
            // its own by open_fuota_params_ini.
            value = NUM_FUOTA_RBTIME_YEAR.Value; ini.writeINI("FUOTA_C", "RB_YEAR", (double)value);
            value = NUM_FUOTA_RBTIME_MONTH.Value; ini.writeINI("FUOTA_C", "RB_MONTH", (double)value);
            value = NUM_FUOTA_RBTIME_DAY.Value; ini.writeINI("FUOTA_C", "RB_DAY", (double)value);
            value = NUM_FUOTA_RBTIME_HOUR.Value; ini.writeINI("FUOTA_C", "RB_HOUR", (double)value);
            value = NUM_FUOTA_RBTIME_MIN.Value; ini.writeINI("FUOTA_C", "RB_MINUTE", (double)value);
            value = NUM_FUOTA_RBTIME_SEC.Value; ini.writeINI("FUOTA_C", "RB_SECOND", (double)value);

            // Same rule as the reboot-time mode: with no countdown radio checked, RB_CD_MODE is
            // left untouched.
            if (RB_FUOTA_RBT_CD_VAL.Checked) ini.writeINI("FUOTA_C", "RB_CD_MODE", "TIME");
            else if (RB_FUOTA_RBT_CD_ASAP.Checked) ini.writeINI("FUOTA_C", "RB_CD_MODE", "ASAP");
            else if (RB_FUOTA_RBT_CD_CANCEL.Checked) ini.writeINI("FUOTA_C", "RB_CD_MODE", "CANCEL");
            value = NUM_FUOTA_REBOOT_CD_VALUE.Value; ini.writeINI("FUOTA_C", "RB_CD_VAL", (double)value);
            

            // These keys come from the Module1 and form fields, not from the FUOTA controls, so
            // control edits reach the file only after save_fuota_params_to_mem has run.
            ini.writeINI("FUOTA_C", "MC_KEY", gFOTc_MCKEY);
            ini.writeINI("FUOTA_R", "MC_KEY", gFOTr_MCKEY);
            ini.writeINI("FUOTA_C", "FRAG_ALGO", (double)Module1.gFotc_FrgAlg);
            ini.writeINI("FUOTA_R", "FRAG_ALGO", (double)Module1.gFotr_FrgAlg);
            ini.writeINI("FUOTA_C", "MC_GROUP_ID", (double)Module1.gFotc_McGrp);
            ini.writeINI("FUOTA_R", "MC_GROUP_ID", (double)Module1.gFotr_McGrp);
            ini.writeINI("FUOTA_C", "MC_DR", (double)Module1.gFotc_McDr);
            ini.writeINI("FUOTA_R", "MC_DR", (double)Module1.gFotr_McDr);
            ini.writeINI("FUOTA_C", "FRAG_INDEX", (double)Module1.gFotc_FrgSs);
            ini.writeINI("FUOTA_R", "FRAG_INDEX", (double)Module1.gFotr_FrgSs);
            ini.writeINI("FUOTA_C", "FRAG_PADDING", (double)Module1.gFotc_FrgPad);
            ini.writeINI("FUOTA_R", "FRAG_PADDING", (double)Module1.gFotr_FrgPad);
            ini.writeINI("FUOTA_C", "DEL_FW_VER", (double)Module1.gFotc_FwVer);
            ini.writeINI("FUOTA_R", "DEL_FW_VER", (double)Module1.gFotr_FwVer);
            ini.writeINI("FUOTA_C", "FRAG_SIZE", (double)Module1.gFotc_FrgSz);
            ini.writeINI("FUOTA_R", "FRAG_SIZE", (double)Module1.gFotr_FrgSz);
            ini.writeINI("FUOTA_C", "FRAG_DESCRIPTOR", Module1.gFotc_FrgDes);
            ini.writeINI("FUOTA_R", "FRAG_DESCRIPTOR", Module1.gFotr_FrgDes);
            ini.writeINI("FUOTA_C", "NB_FRAG", (double)Module1.gFotc_FrgNb);
            ini.writeINI("FUOTA_R", "NB_FRAG", (double)Module1.gFotr_FrgNb);
            ini.writeINI("FUOTA_C", "MC_ADDR", Module1.gFotc_McAdr);
            ini.writeINI("FUOTA_R", "MC_ADDR", Module1.gFotr_McAdr);
            ini.writeINI("FUOTA_C", "MC_FREQ", Module1.gFotc_McFrq);
            ini.writeINI("FUOTA_R", "MC_FREQ", Module1.gFotr_McFrq);
            ini.writeINI("FUOTA_C", "MC_INTERVAL", Module1.gFotc_McIntv);
            ini.writeINI("FUOTA_R", "MC_INTERVAL", Module1.gFotr_McIntv);


            ((IDisposable)ini).Dispose();
        }

        /// <summary>
        /// Loads the FUOTA settings of the current device from its Param.ini into memory and the
        /// controls. Each read passes the current value as the default, so a missing key leaves
        /// that value unchanged.
        /// </summary>
        private void open_fuota_params_ini()
        {
            INI ini = null;

            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE")
                || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            // Unlike the save path, an empty device name is not checked here, but the project,
            // device list and END DEVICE checks match.
            if (!LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) return;

            try
            {
                // Same path rule as the save: a constructor exception aborts the load with nothing
                // changed.
                ini = new INI(PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "Param.ini");
            }
            catch (Exception)
            {
                return;
            }

            

            decimal value;
            string value_str = "TIME";

            // A stored number outside the control's Minimum..Maximum makes the Value assignment
            // throw.
            value = (decimal)ini.readINI("FUOTA_C", "APP_TIME_PERIOD", (double)NUM_FUOTA_APP_PERIOD.Value); NUM_FUOTA_APP_PERIOD.Value = value;

            // The default "TIME" means a missing key selects the TIME button. Because Contains is
            // tested in the order TIME, ASAP, CANCEL, text matching none of them leaves the radio
            // buttons as they were.
            value_str = ini.readINI("FUOTA_C", "RB_TIME_MODE", "TIME");
            if (value_str.Contains("TIME")) RB_FUOTA_RBT_TIME.Checked = true;
            else if (value_str.Contains("ASAP")) RB_FUOTA_RBT_ASAP.Checked = true;
            else if (value_str.Contains("CANCEL")) RB_FUOTA_RBT_CANCEL.Checked = true;

            value = (decimal)ini.readINI("FUOTA_C", "RB_YEAR", (double)NUM_FUOTA_RBTIME_YEAR.Value); NUM_FUOTA_RBTIME_YEAR.Value = value;
            value = (decimal)ini.readINI("FUOTA_C", "RB_MONTH", (double)NUM_FUOTA_RBTIME_MONTH.Value); NUM_FUOTA_RBTIME_MONTH.Value = value;
            value = (decimal)ini.readINI("FUOTA_C", "RB_DAY", (double)NUM_FUOTA_RBTIME_DAY.Value); NUM_FUOTA_RBTIME_DAY.Value = value;
            value = (decimal)ini.readINI("FUOTA_C", "RB_HOUR", (double)NUM_FUOTA_RBTIME_HOUR.Value); NUM_FUOTA_RBTIME_HOUR.Value = value;
            value = (decimal)ini.readINI("FUOTA_C", "RB_MINUTE", (double)NUM_FUOTA_RBTIME_MIN.Value); NUM_FUOTA_RBTIME_MIN.Value = value;
            value = (decimal)ini.readINI("FUOTA_C", "RB_SECOND", (double)NUM_FUOTA_RBTIME_SEC.Value); NUM_FUOTA_RBTIME_SEC.Value = value;

            // The countdown mode follows the same default and matching order as the reboot-time
            // mode.
            value_str = ini.readINI("FUOTA_C", "RB_CD_MODE", "TIME");
            if (value_str.Contains("TIME")) RB_FUOTA_RBT_CD_VAL.Checked = true;
            else if (value_str.Contains("ASAP")) RB_FUOTA_RBT_CD_ASAP.Checked = true;
            else if (value_str.Contains("CANCEL")) RB_FUOTA_RBT_CD_CANCEL.Checked = true;

            value = (decimal)ini.readINI("FUOTA_C", "RB_CD_VAL", (double)NUM_FUOTA_REBOOT_CD_VALUE.Value); NUM_FUOTA_REBOOT_CD_VALUE.Value = value;


            gFOTc_MCKEY = ini.readINI("FUOTA_C", "MC_KEY", gFOTc_MCKEY);
            gFOTr_MCKEY = ini.readINI("FUOTA_R", "MC_KEY", gFOTr_MCKEY);
            // Numbers are read as double and cast to int, which truncates toward zero, e.g. a
            // stored 3.7 becomes 3.
            Module1.gFotc_FrgAlg = (int)ini.readINI("FUOTA_C", "FRAG_ALGO", (double)Module1.gFotc_FrgAlg);
            Module1.gFotr_FrgAlg = (int)ini.readINI("FUOTA_R", "FRAG_ALGO", (double)Module1.gFotr_FrgAlg);
            Module1.gFotc_McGrp = (int)ini.readINI("FUOTA_C", "MC_GROUP_ID", (double)Module1.gFotc_McGrp);
            Module1.gFotr_McGrp = (int)ini.readINI("FUOTA_R", "MC_GROUP_ID", (double)Module1.gFotr_McGrp);
            Module1.gFotc_McDr = (int)ini.readINI("FUOTA_C", "MC_DR", (double)Module1.gFotc_McDr);
            Module1.gFotr_McDr = (int)ini.readINI("FUOTA_R", "MC_DR", (double)Module1.gFotr_McDr);
            Module1.gFotc_FrgSs = (int)ini.readINI("FUOTA_C", "FRAG_INDEX", (double)Module1.gFotc_FrgSs);
            Module1.gFotr_FrgSs = (int)ini.readINI("FUOTA_R", "FRAG_INDEX", (double)Module1.gFotr_FrgSs);
            Module1.gFotc_FrgPad = (int)ini.readINI("FUOTA_C", "FRAG_PADDING", (double)Module1.gFotc_FrgPad);
            Module1.gFotr_FrgPad = (int)ini.readINI("FUOTA_R", "FRAG_PADDING", (double)Module1.gFotr_FrgPad);
            Module1.gFotc_FwVer  = (int)ini.readINI("FUOTA_C", "DEL_FW_VER", (double)Module1.gFotc_FwVer);
            Module1.gFotr_FwVer = (int)ini.readINI("FUOTA_R", "DEL_FW_VER", (double)Module1.gFotr_FwVer);
            Module1.gFotc_FrgSz = (int)ini.readINI("FUOTA_C", "FRAG_SIZE", (double)Module1.gFotc_FrgSz);
            Module1.gFotr_FrgSz = (int)ini.readINI("FUOTA_R", "FRAG_SIZE", (double)Module1.gFotr_FrgSz);
            // Descriptor, multicast address, frequency and interval are kept as double in memory,
            // so they are read without an int cast.
            Module1.gFotc_FrgDes = ini.readINI("FUOTA_C", "FRAG_DESCRIPTOR", Module1.gFotc_FrgDes);
            Module1.gFotr_FrgDes = ini.readINI("FUOTA_R", "FRAG_DESCRIPTOR", Module1.gFotr_FrgDes);
            Module1.gFotc_FrgNb = (int)ini.readINI("FUOTA_C", "NB_FRAG", (double)Module1.gFotc_FrgNb);
            Module1.gFotr_FrgNb = (int)ini.readINI("FUOTA_R", "NB_FRAG", (double)Module1.gFotr_FrgNb);
            Module1.gFotc_McAdr = ini.readINI("FUOTA_C", "MC_ADDR", Module1.gFotc_McAdr);
            Module1.gFotr_McAdr = ini.readINI("FUOTA_R", "MC_ADDR", Module1.gFotr_McAdr);
            Module1.gFotc_McFrq = ini.readINI("FUOTA_C", "MC_FREQ", Module1.gFotc_McFrq);
            Module1.gFotr_McFrq = ini.readINI("FUOTA_R", "MC_FREQ", Module1.gFotr_McFrq);
            Module1.gFotc_McIntv = ini.readINI("FUOTA_C", "MC_INTERVAL", Module1.gFotc_McIntv);
            Module1.gFotr_McIntv = ini.readINI("FUOTA_R", "MC_INTERVAL", Module1.gFotr_McIntv);

            // Loading ends by pushing the set that matches the selected tab into the controls.
            set_fuota_params_from_mem();
        }


        /// <summary>
        /// Copies the single group of FUOTA controls into both parallel sets, so after this call
        /// the FUOTA_C and FUOTA_R values in memory are identical.
        /// </summary>
        private void save_fuota_params_to_mem()
        {
            gFOTc_MCKEY = TB_FUOTA_MCKEY.Text;
            Module1.gFotc_FrgAlg = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
            Module1.gFotc_McGrp = CB_FUOTA_MC_GRP.SelectedIndex;
            Module1.gFotc_McDr = CB_FUOTA_DL_DR.SelectedIndex;
            Module1.gFotc_FrgSs = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
            // The padding value comes from the Module1.gFuotaPadSize global, not from a control;
            // set_fuota_params_from_mem does the reverse assignment.
            Module1.gFotc_FrgPad = Module1.gFuotaPadSize; 
            Module1.gFotc_FwVer = (int)NUM_FUOTA_DEL_FW_VER.Value;
            Module1.gFotc_FrgSz = (int)NUM_FUOTA_FRAG_SIZE.Value;
            Module1.gFotc_FrgDes = (double)NUM_FUOTA_DESC.Value;
            Module1.gFotc_FrgNb = (int)NUM_FUOTA_NB_FRAG.Value;
            Module1.gFotc_McAdr = (double)NUM_FUOTA_MC_ADDR.Value;
            Module1.gFotc_McFrq = (double)NUM_FUOTA_MC_FREQ.Value;
            Module1.gFotc_McIntv = (double)NUM_FUOTA_MC_INTV.Value;
            gFOTr_MCKEY = TB_FUOTA_MCKEY.Text;
            Module1.gFotr_FrgAlg = (int)CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
            Module1.gFotr_McGrp = (int)CB_FUOTA_MC_GRP.SelectedIndex;
            Module1.gFotr_McDr = (int)CB_FUOTA_DL_DR.SelectedIndex;
            Module1.gFotr_FrgSs = (int)CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
            Module1.gFotr_FrgPad = Module1.gFuotaPadSize;
            Module1.gFotr_FwVer = (int)NUM_FUOTA_DEL_FW_VER.Value;
            Module1.gFotr_FrgSz = (int)NUM_FUOTA_FRAG_SIZE.Value;
            Module1.gFotr_FrgDes = (double)NUM_FUOTA_DESC.Value;
            Module1.gFotr_FrgNb = (int)NUM_FUOTA_NB_FRAG.Value;
            Module1.gFotr_McAdr = (double)NUM_FUOTA_MC_ADDR.Value;
            Module1.gFotr_McFrq = (double)NUM_FUOTA_MC_FREQ.Value;
            Module1.gFotr_McIntv = (double)NUM_FUOTA_MC_INTV.Value;
        }

        /// <summary>
        /// Shows one of the two in-memory FUOTA sets in the controls. The _R set is used only when
        /// the main menu is on TAB_UTIL and the sub-tab is TAB_UTIL_FUOTA_RWC; any other tab falls
        /// back to the _C set.
        /// </summary>
        private void set_fuota_params_from_mem()
        {
            // mode starts at 0, so the _C set is the default when neither FUOTA tab is selected.
            int mode = 0;
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT) mode = 0;
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC) mode = 1;

            TB_FUOTA_MCKEY.Text = mode == 0 ? gFOTc_MCKEY : gFOTr_MCKEY;
            CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex = mode == 0 ? Module1.gFotc_FrgAlg : Module1.gFotr_FrgAlg;
            CB_FUOTA_MC_GRP.SelectedIndex = mode == 0 ? Module1.gFotc_McGrp : Module1.gFotr_McGrp;
            CB_FUOTA_DL_DR.SelectedIndex = mode == 0 ? Module1.gFotc_McDr : Module1.gFotr_McDr;
            CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex = mode == 0 ? Module1.gFotc_FrgSs : Module1.gFotr_FrgSs;
            // The chosen set's padding is written back to the global rather than to a control.
            Module1.gFuotaPadSize = mode == 0 ? Module1.gFotc_FrgPad : Module1.gFotr_FrgPad;
            // Only the firmware-version control below is clamped; these assignments throw if the
            // stored value is outside the control's range.
            NUM_FUOTA_FRAG_SIZE.Value = mode == 0 ? Module1.gFotc_FrgSz : Module1.gFotr_FrgSz ;
            NUM_FUOTA_DESC.Value = mode == 0 ? (decimal)Module1.gFotc_FrgDes : (decimal)Module1.gFotr_FrgDes;
            NUM_FUOTA_NB_FRAG.Value = mode == 0 ? (decimal)Module1.gFotc_FrgNb : (decimal)Module1.gFotr_FrgNb;
            NUM_FUOTA_MC_ADDR.Value = mode == 0 ? (decimal)Module1.gFotc_McAdr : (decimal)Module1.gFotr_McAdr;
            NUM_FUOTA_MC_FREQ.Value = mode == 0 ? (decimal)Module1.gFotc_McFrq : (decimal)Module1.gFotr_McFrq;
            NUM_FUOTA_MC_INTV.Value = mode == 0 ? (decimal)Module1.gFotc_McIntv : (decimal)Module1.gFotr_McIntv;
            // The stored firmware version is clamped into the control's range before assignment,
            // e.g. with Maximum 255 a stored 300 shows as 255 while the in-memory value stays 300.
            if (mode == 0) NUM_FUOTA_DEL_FW_VER.Value = NUM_FUOTA_DEL_FW_VER.Maximum < Module1.gFotc_FwVer ? NUM_FUOTA_DEL_FW_VER.Maximum : (NUM_FUOTA_DEL_FW_VER.Minimum > Module1.gFotc_FwVer ? NUM_FUOTA_DEL_FW_VER.Minimum : Module1.gFotc_FwVer);
            else NUM_FUOTA_DEL_FW_VER.Value = NUM_FUOTA_DEL_FW_VER.Maximum < Module1.gFotr_FwVer ? NUM_FUOTA_DEL_FW_VER.Maximum : (NUM_FUOTA_DEL_FW_VER.Minimum > Module1.gFotr_FwVer ? NUM_FUOTA_DEL_FW_VER.Minimum : Module1.gFotr_FwVer);
        }


    }
}
