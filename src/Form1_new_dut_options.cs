/*
 * Event handlers for Form1's new-DUT and utility controls. They show or hide region panels and
 * rebuild the operator list, set the AS frequency offset, relabel monitor headers, mirror RX2
 * settings into the performance tab, open the log file, and drag and close the JSON monitor panel.
 * They also copy sensitivity limits across rows, route the AGC choice by tab, and refresh LinkADR
 * channel masks. State is shared through Module1 globals: a re-entry guard for set_new_dut_opt, a
 * bulk-copy flag, the panel drag anchor and per-tab AGC indices.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.XPath;
using System.Dynamic;
using System.Drawing.Printing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using System.Runtime.CompilerServices;

namespace LoRa
{
    public partial class Form1
    {

        private void set_new_dut_opt()
        {
            bool enbl;
            bool vs;

            // Module1.gSet_new_dut_opt is a re-entry guard. It is 1 only while this method runs,
            // so a nested call, for example one raised by the combo box changes below, returns at
            // once instead of rebuilding the lists again.
            if (Module1.gSet_new_dut_opt == 1)
                return;

            Module1.gSet_new_dut_opt = 1;

            // The operator panel is shown only for regions whose text contains KR, CN or AS. The
            // three blocks that follow each clear CB_NEW_OPERATOR, so if the region text matched
            // several of them, the last matching block decides the list.
            if (CB_NEW_DUT_REGION.Text.Contains("KR") || CB_NEW_DUT_REGION.Text.Contains("CN") || CB_NEW_DUT_REGION.Text.Contains("AS"))
            {
                PN_NEW_OPERATOR.Visible = true;
            }
            else
            {
                PN_NEW_OPERATOR.Visible = false;
            }

            if (CB_NEW_DUT_REGION.Text.Contains("CN"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");

                // For CN with version 1.0.2 or 1.0.3, the list becomes LoRaWAN plus ICA and the CN
                // channel-plan panel is hidden. With any other version, only LoRaWAN is listed and
                // the panel is shown.
                if (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") || CB_NEW_LORAWAN_VER.Text.Contains("1.0.3"))
                {
                    CB_NEW_OPERATOR.Items.Add("ICA");
                }

                if (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") || CB_NEW_LORAWAN_VER.Text.Contains("1.0.3"))
                {
                    vs = false;
                }
                else
                {
                    vs = true;
                }

                PN_NEW_CN_CHPLAN.Visible = vs;

                // This selects the first entry and copies its text into Text, so the box always
                // shows LoRaWAN after a rebuild.
                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = (CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex]).ToString();
            }
            else
            {
                PN_NEW_CN_CHPLAN.Visible = false;
            }

            if (CB_NEW_DUT_REGION.Text.Contains("AS"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");

                // The AS channel-mode panel is hidden for versions 1.0.2 and 1.0.3 and shown for
                // all others.
                if (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") || CB_NEW_LORAWAN_VER.Text.Contains("1.0.3"))
                {
                    enbl = false;
                }
                else
                {
                    enbl = true;
                }
                PN_NEW_AS_CHMODE.Visible = enbl;

                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = (CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex]).ToString();

            }
            else
            {
                PN_NEW_AS_CHMODE.Visible = false;
            }

            if (CB_NEW_DUT_REGION.Text.Contains("KR"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                CB_NEW_OPERATOR.Items.Add("SKT");

                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = (CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex]).ToString();
            }
            Module1.gSet_new_dut_opt = 0;

        }

        private void CB_NEW_AS_CH_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            Int32 val_0 = 0;
            Double val_2 = (Double)(-1.8);
            Double val_3 = (Double)(-6.6);

            // Mode text is tested in the order -1, -2, -3, giving offsets of 0, -1.8 and -6.6.
            // Text matching none leaves the offset unchanged, but the default name is still
            // rebuilt. The control's range must admit -6.6, because NumericUpDown throws when
            // Value is set outside Minimum..Maximum.
            if (CB_NEW_AS_CH_MODE.Text.Contains("-1"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)val_0;
            }
            else if (CB_NEW_AS_CH_MODE.Text.Contains("-2"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)val_2;
            }
            else if (CB_NEW_AS_CH_MODE.Text.Contains("-3"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)val_3;
            }
            set_default_new_name();
        }

        private void NUM_LINK_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {

        }

        private void NUM_NRT_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {

            // A value of 500 yields the header "JSON PACKET MONITOR (Max. 500 Lines)".
            var add_label_0 = (decimal)NUM_NRT_MAX_LINE.Value;

            LB_JSON_MON_HEAD.Text = "JSON PACKET MONITOR (Max. " + add_label_0.ToString() + " Lines)";
        }

        private void NUM_SPY_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {
            var add_label = (decimal)NUM_SPY_MAX_LINE.Value;


            CK_SHOW_SPY.Text = "View SPY MSG (Max. " + add_label.ToString() + " Lines)";

        }

        private void NUM_CFG_RX2_FREQ_ValueChanged(object sender, EventArgs e)
        {
            // The config-tab RX2 frequency is pushed into the performance-tab control before
            // saving, so both tabs hold the same value.
            decimal val_0 = NUM_CFG_RX2_FREQ.Value;
            NUM_PERF_RX2_FREQ.Value = val_0;
            save_rx2_freq_to_mem_in_perftab();
        }

        private void CB_CFG_RX2_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            save_rx2_dr_to_mem_in_linktab();
        }

        private void TB_LOGGING_FNAME_DoubleClick(object sender, EventArgs e)
        {
            FileInfo gP;
            gP = null;

            // Existence is checked first, so a missing path reports "Cannot find file". Any
            // exception from starting the file reports "Cannot open file" instead.
            gP = new FileInfo(TB_LOGGING_FNAME.Text);
            if (gP.Exists)
            {
                try
                {
                    Process.Start(TB_LOGGING_FNAME.Text);
                }
                catch (Exception e8)
                {
                    MessageBox.Show("Cannot open file\n" + TB_LOGGING_FNAME.Text);
                }
            }
            else
            {
                MessageBox.Show("Cannot find file\n" + TB_LOGGING_FNAME.Text);
            }

        }

        private void PN_CLOSE_JSON_MON_MouseClick(object sender, MouseEventArgs e)
        {
            // Closing the panel also clears the show checkbox, so the checkbox and the panel's
            // visibility stay in step.
            CK_SHOW_GW_PKTS.Checked = false;
            PN_JSON_MON.Visible = false;
        }

        private void LB_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
        {
            // This records where the left button went down within the header. The label and the
            // header panel both write this same field, so a drag can start from either one.
            if (e.Button == MouseButtons.Left)
                Module1.myPanelMouseDownLocation = e.Location;
        }

        private void LB_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
        {
            // Module1.Sleep(10) runs on every move event, even when no button is held. The panel
            // moves only while the left button is down.
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_JSON_MON);
            }
        }

        private void PN_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Module1.myPanelMouseDownLocation = e.Location;
        }

        private void PN_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_JSON_MON);
            }
        }

        private void label45_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // Row 0's minimum is copied into rows 1 through 15, which is fifteen controls, but
            // only when Module1.gAtest_flag is 0. gOpeningDutDataflag is 1 during the copies and
            // back to 0 afterwards. Saving and the range check run in either case.
            if (Module1.gAtest_flag == 0)
            {
                Module1.gOpeningDutDataflag = 1;
                NUM_PERF_SENS_POW_CRI_POW_MIN_1.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_2.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_3.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_4.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_5.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_6.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_7.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_8.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_9.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_10.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_11.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_12.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_13.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_14.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MIN_15.Value = NUM_PERF_SENS_POW_CRI_POW_MIN_0.Value;

                Module1.gOpeningDutDataflag = 0;
            }

            save_prv_perf_params();
            check_pow_target_range_valid_ato_mode();
        }

        private void label52_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // This is the same pattern as label45 for the maximum limits. Row 0's maximum is
            // copied into rows 1 through 15 while gOpeningDutDataflag is 1, and saving and
            // checking happen whatever gAtest_flag is.
            if (Module1.gAtest_flag == 0)
            {
                Module1.gOpeningDutDataflag = 1;
                NUM_PERF_SENS_POW_CRI_POW_MAX_1.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_2.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_3.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_4.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_5.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_6.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_7.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_8.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_9.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_10.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_11.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_12.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_13.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_14.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;
                NUM_PERF_SENS_POW_CRI_POW_MAX_15.Value = NUM_PERF_SENS_POW_CRI_POW_MAX_0.Value;

                Module1.gOpeningDutDataflag = 0;
            }

            save_prv_perf_params();
            check_pow_target_range_valid_ato_mode();
        }

        private void CK_PERF_PARAM_SYNC_CheckedChanged(object sender, EventArgs e)
        {

            // The order is: save the current parameters, redraw text and graph for the selected
            // report, then display test item 0.
            save_prv_perf_params();
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
            sel_perf_test_item_display_in_perftab(0);

        }

        private void CB_RX_AGC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is stored in one of three globals. The MFG tab uses the MFG slot.
            // The NST tab uses the SG or SA slot depending on CB_NST_TRX, and SG is checked first.
            // On any other tab, nothing is stored, but changed_nst_params still runs.
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                Module1.gMfg_Rx_AGC = CB_RX_AGC.SelectedIndex;
            else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) && CB_NST_TRX.Text.Contains("SG"))
                Module1.gNst_Sg_Rx_AGC = CB_RX_AGC.SelectedIndex;
            else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) && CB_NST_TRX.Text.Contains("SA"))
                Module1.gNst_Sa_Rx_AGC = CB_RX_AGC.SelectedIndex;

            changed_nst_params();
        }

        private void MAC_1_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            // Each of the three LinkADR rows passes its own data-rate text and mask control to the
            // shared Module1 helper.
            Module1.set_mac_linkadr_ch_mask(MAC_1_LINKADR_CB_DR.Text, MAC_1_LINKADR_NUM_CH_MASK);
        }

        private void MAC_2_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            Module1.set_mac_linkadr_ch_mask(MAC_2_LINKADR_CB_DR.Text, MAC_2_LINKADR_NUM_CH_MASK);
        }

        private void MAC_3_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            Module1.set_mac_linkadr_ch_mask(MAC_3_LINKADR_CB_DR.Text, MAC_3_LINKADR_NUM_CH_MASK);
        }

        private void MAC_1_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A data-rate change recomputes the mask only when the text contains "250" or "FSK".
            // Other data rates leave the mask as it is.
            if (MAC_1_LINKADR_CB_DR.Text.Contains("250") || MAC_1_LINKADR_CB_DR.Text.Contains("FSK"))
            {
                Module1.set_mac_linkadr_ch_mask(MAC_1_LINKADR_CB_DR.Text, MAC_1_LINKADR_NUM_CH_MASK);
            }

        }

        private void MAC_2_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MAC_2_LINKADR_CB_DR.Text.Contains("250") || MAC_2_LINKADR_CB_DR.Text.Contains("FSK"))
            {
                Module1.set_mac_linkadr_ch_mask(MAC_2_LINKADR_CB_DR.Text, MAC_2_LINKADR_NUM_CH_MASK);
            }
        }

        private void MAC_3_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MAC_3_LINKADR_CB_DR.Text.Contains("250") || MAC_3_LINKADR_CB_DR.Text.Contains("FSK"))
            {
                Module1.set_mac_linkadr_ch_mask(MAC_3_LINKADR_CB_DR.Text, MAC_3_LINKADR_NUM_CH_MASK);
            }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
        {
            // On disposing, jbl() runs first. base.Dispose(true) sits in finally, so base cleanup
            // still happens if jbl() throws. The finalizer path skips jbl() entirely.
            if ((e == true))
            {
                try
                {
                    jbl();
                }

                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// These are parameterless delegate types. InvokeDelegate and MyInvokeDelegate have
        /// identical signatures.
        /// </summary>
        private delegate void InvokeDelegate();
        private delegate void MyInvokeDelegate();
        /// <summary>
        /// These delegates take an index and value for a chart, and a flag and text for setting
        /// text.
        /// </summary>
        private delegate void AddChartDelegate(int idx, int val);
        private delegate void SetTextDelegate(int flag, string text);

        /// <summary>
        /// These buffers are static, so every Form1 instance shares the same 2048-byte send buffer
        /// and 1024-byte receive buffer.
        /// </summary>
        private static byte[] sendBytes = new byte[2048];
        private static byte[] rcv_msg = new byte[1024];
    }
}

/// <summary>
/// The enum values are explicit, so casts to and from int are fixed. Because ed is 0,
/// default(Device_Type) is ed even though gw is declared first.
/// </summary>
public enum Device_Type
{
    gw = 1,
    ed = 0,
}
