/*
 * Event handlers for the main form. Reset buttons ask for confirmation and then copy the backed-up
 * NST signal-generator or signal-analyzer settings in Module1 back into the live globals before
 * refreshing the controls. Other handlers keep linked numeric inputs within range, filter text-box
 * keys, save the gateway test log, build the malfunction indicator, pan or zoom the graph axis,
 * query the RX gain state and build an automatic name for a new DUT. Module1.gAtest_flag set to
 * non-zero suppresses several mouse and key handlers and changes how log files are named.
 * Module1.gChecking_gw_adj stops the power-sweep handlers from re-entering while the validation
 * routine rewrites the same controls.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using LoRa;

namespace LoRa
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		private void BT_RESET_FUOTA_RWC_Click(System.Object sender, System.EventArgs e)
		{
			// Choosing No leaves every parameter as it is; only Yes leads to the reset.
			DialogResult result = MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				reset_fuota_all_params_default();
			}
		}
		private void BT_RESET_FUOTA_CERT_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				reset_fuota_all_params_default();
			}
		}
		/// <summary>
		/// Copies each *_back global into its live SG counterpart, then calls
		/// set_nst_values_from_mem so the form shows the restored values. The sync-word size is
		/// read from gNst_Sg_fsk_sword_sz_back, a name that differs from the target field
		/// gNst_Sg_fsk_swd_sz.
		/// </summary>
		private void reset_nst_sg_params_default()
		{
			Module1.gNst_Sg_tx_pow = Module1.gNst_Sg_tx_pow_back;
			Module1.gNst_Sg_freq = Module1.gNst_Sg_freq_back;
			Module1.gNst_Sg_ploss = Module1.gNst_Sg_ploss_back;
			Module1.gNst_Sg_rx_g = Module1.gNst_Sg_rx_g_back;
			Module1.gNst_Sg_sig_mode = Module1.gNst_Sg_sig_mode_back;
			Module1.gNst_Sg_network = Module1.gNst_Sg_network_back;
			Module1.gNst_Sg_sf = Module1.gNst_Sg_sf_back;
			Module1.gNst_Sg_bw = Module1.gNst_Sg_bw_back;
			Module1.gNst_Sg_cr = Module1.gNst_Sg_cr_back;
			Module1.gNst_Sg_tx_pol = Module1.gNst_Sg_tx_pol_back;
			Module1.gNst_Sg_rx_pol = Module1.gNst_Sg_rx_pol_back;
			Module1.gNst_Sg_tout = Module1.gNst_Sg_tout_back;
			Module1.gNst_Sg_fsk_fm_dev = Module1.gNst_Sg_fsk_fm_dev_back;
			Module1.gNst_Sg_fsk_dr = Module1.gNst_Sg_fsk_dr_back;
			Module1.gNst_Sg_fsk_swd_sz = Module1.gNst_Sg_fsk_sword_sz_back;
			Module1.gNst_Sg_pre_sz = Module1.gNst_Sg_pre_sz_back;
			Module1.gNst_Sg_tx_intv = Module1.gNst_Sg_tx_intv_back;
			Module1.gNst_Sg_pkt_num = Module1.gNst_Sg_pkt_num_back;
			Module1.gNst_Sg_pl_sz = Module1.gNst_Sg_pl_sz_back;
			// These two strings are set to fixed literals instead of being copied from a backup
			// global.
			NST_SG_FSK_SWORD = "C194C1";
			NST_SG_PL = "00000000000000000000000000000001";

			set_nst_values_from_mem();
		}

		/// <summary>
		/// Same restore as the SG routine but for the SA globals. No sync-word or payload string is
		/// reset here.
		/// </summary>
		private void reset_nst_sa_params_default()
		{
			Module1.gNst_Sa_tx_pow = Module1.gNst_Sa_tx_pow_back;
			Module1.gNst_Sa_freq = Module1.gNst_Sa_freq_back;
			Module1.gNst_Sa_ploss = Module1.gNst_Sa_ploss_back;
			Module1.gNst_Sa_rx_g = Module1.gNst_Sa_rx_g_back;
			Module1.gNst_Sa_sig_mode = Module1.gNst_Sa_sig_mode_back;
			Module1.gNst_Sa_network = Module1.gNst_Sa_network_back;
			Module1.gNst_Sa_sf = Module1.gNst_Sa_sf_back;
			Module1.gNst_Sa_bw = Module1.gNst_Sa_bw_back;
			Module1.gNst_Sa_cr = Module1.gNst_Sa_cr_back;
			Module1.gNst_Sa_tx_pol = Module1.gNst_Sa_tx_pol_back;
			Module1.gNst_Sa_rx_pol = Module1.gNst_Sa_rx_pol_back;
			Module1.gNst_Sa_tout = Module1.gNst_Sa_tout_back;
			Module1.gNst_Sa_fsk_fm_dev = Module1.gNst_Sa_fsk_fm_dev_back;
			Module1.gNst_Sa_fsk_dr = Module1.gNst_Sa_fsk_dr_back;
			Module1.gNst_Sa_fsk_swd_sz = Module1.gNst_Sa_fsk_sword_sz_back;
			Module1.gNst_Sa_pre_sz = Module1.gNst_Sa_pre_sz_back;
			Module1.gNst_Sa_tx_intv = Module1.gNst_Sa_tx_intv_back;
			Module1.gNst_Sa_pkt_num = Module1.gNst_Sa_pkt_num_back;
			Module1.gNst_Sa_pl_sz = Module1.gNst_Sa_pl_sz_back;

			set_nst_values_from_mem();
		}

		private void reset_nst_all_params_default()
		{
			// Runs only while the NST tab is selected. SG is tested first, so if the combo text
			// contains both "SG" and "SA", the SG reset is the one that runs.
			if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SG"))
			{
				reset_nst_sg_params_default();
			}
			else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SA"))
			{
				reset_nst_sa_params_default();
			}

			// Runs even when neither branch matched, so the controls are refreshed from memory in
			// every case. After a reset it runs a second time, following the call inside the
			// sub-reset.
			set_nst_values_from_mem();
		}

		private void BT_RESET_NST_PARAMS_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				reset_nst_all_params_default();
			}
		}

		private void BT_SEND_TEST_MSG_2_GW_Click(System.Object sender, System.EventArgs e)
		{
			// Sends one test packet to the gateway using fixed arguments instead of values taken
			// from the form.
			do_perf_gw_test_send_gw_packet(868.1f, 10, 0);
		}

		private void TB_DUT_GW_IP_KeyPress(System.Object sender, KeyPressEventArgs e)
		{
			// Keystroke filtering is handled by Module1.
			Module1.check_only_dec_dot(e);
		}

		private void TB_GW_HOST_PORT_KeyPress(System.Object sender, KeyPressEventArgs e)
		{
			Module1.check_only_dec(e);
		}

		/// <summary>
		/// Clamps the port after each key. For example, "70000" becomes "65535" and "0" becomes
		/// "1". Text that int.Parse rejects, such as a value too large for an int, falls to the
		/// catch and becomes "1700". Empty text is left untouched.
		/// </summary>
		private void TB_GW_HOST_PORT_KeyUp(System.Object sender, KeyEventArgs e)
		{
			try
			{
				if (TB_GW_HOST_PORT.Text.Length > 0)
				{
					int port_num = int.Parse(TB_GW_HOST_PORT.Text);
					TB_GW_HOST_PORT.Text = port_num > 65535 ? "65535" : port_num <= 0 ? "1" : TB_GW_HOST_PORT.Text;
				}
			}
			catch (Exception err)
			{
				TB_GW_HOST_PORT.Text = "1700";
			}
		}

		private void BT_SAVE_GW_JSON_MSG_Click(System.Object sender, System.EventArgs e)
		{
			string filename = null;
			try
			{
				// Returns without saving when no project is open (name ".\\" or "NONE") or when
				// the log is empty.
				if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE"))
				{
					return;
				}

				if (RTB_GW_TESTING_LOG.Text.Length == 0)
				{
					return;
				}

				filename = "";
				// In manual mode the file-name tag follows gCurGwTestSel 0 to 5. In automated mode
				// the name is only the DUT name plus the timestamp.
				if (Module1.gAtest_flag == 0)
				{
					if (Module1.gCurGwTestSel == 0)
					{
						// The timestamp comes from DateTime.Now.ToString() passed through
						// Module1.remove_colon, so its exact form depends on the current culture.
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_TX_PW_RESULT_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
					if (Module1.gCurGwTestSel == 1)
					{
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_PER_RSSI_RESULT_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
					if (Module1.gCurGwTestSel == 2)
					{
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_SENSITIVITY_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
					if (Module1.gCurGwTestSel == 3)
					{
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_FREQ_TOL_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
					if (Module1.gCurGwTestSel == 4)
					{
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_CW_IMM_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
					if (Module1.gCurGwTestSel == 5)
					{
						DateTime now_time = DateTime.Now;

						filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_IMD_" + Module1.remove_colon(now_time.ToString()) + ".txt";
					}
				}
				else
				{
					DateTime now_time = DateTime.Now;
					filename = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_" + Module1.remove_colon(now_time.ToString()) + ".txt";
				}

				// Writes the log as plain text, then opens it through Process.Start with the
				// shell's default handler. Any exception from saving or opening is caught and
				// ignored.
				RTB_GW_TESTING_LOG.SaveFile(filename, RichTextBoxStreamType.PlainText);
				System.Diagnostics.Process.Start(filename);
			}
			catch (Exception err)
			{

			}
		}
		/// <summary>
		/// Rebuilds the label from the three check boxes. For example, MIC and FHDR checked gives
		/// "MIC " then "MIC +" then "MIC +FHDR ". With none checked the label reads "NONE". The
		/// config button turns Tomato when any box is checked and White otherwise.
		/// </summary>
		private void set_malfunction_ind()
		{
			LB_MALF_IND.Text = "";
			if (CK_MALF_MIC_ERR.Checked)
			{
				LB_MALF_IND.Text = LB_MALF_IND.Text + "MIC ";
			}
			if (CK_MALF_MHDR.Checked)
			{
				if (LB_MALF_IND.Text.Length > 0)
				{
					LB_MALF_IND.Text = LB_MALF_IND.Text + "+";
				}
				LB_MALF_IND.Text = LB_MALF_IND.Text + "MHDR ";
			}
			if (CK_MALF_FHDR.Checked)
			{
				if (LB_MALF_IND.Text.Length > 0)
				{
					LB_MALF_IND.Text = LB_MALF_IND.Text + "+";
				}
				LB_MALF_IND.Text = LB_MALF_IND.Text + "FHDR ";
			}

			if (!(CK_MALF_MIC_ERR.Checked) && !(CK_MALF_MHDR.Checked) && !(CK_MALF_FHDR.Checked))
			{
				LB_MALF_IND.Text = "NONE";
			}

			BT_CFG_MALF.BackColor = CK_MALF_MIC_ERR.Checked | CK_MALF_MHDR.Checked | CK_MALF_FHDR.Checked ? Color.Tomato : Color.White;
		}

		/// <summary>
		/// Clears all three malfunction options and leaves the label and button in the same state
		/// set_malfunction_ind produces when nothing is checked.
		/// </summary>
		private void reset_malfunction_indi_in_linktab()
		{
			LB_MALF_IND.Text = "";

			CK_MALF_MIC_ERR.Checked = false;
			CK_MALF_MHDR.Checked = false;
			CK_MALF_FHDR.Checked = false;

			LB_MALF_IND.Text = "NONE";
			BT_CFG_MALF.BackColor = Color.White;
		}
		private void CK_MALF_MIC_ERR_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			set_malfunction_ind();
		}
		private void CK_MALF_MHDR_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			set_malfunction_ind();
		}
		private void CK_MALF_FHDR_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			set_malfunction_ind();
		}
		private void PN_CLOSE_MALF_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PN_MALF_OPT.Visible = false;
		}
		private void BT_CFG_MALF_Click(System.Object sender, System.EventArgs e)
		{
			PN_MALF_OPT.Visible = true;
		}
		/// <summary>
		/// Enter and leaving the box both pass the header text to Module1.add_zero_in_TB. The
		/// KeyPress handler limits typed characters through Module1.check_only_hex.
		/// </summary>
		private void TB_MALF_MHDR_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Module1.add_zero_in_TB(TB_MALF_MHDR);
			}
		}
		private void TB_MALF_MHDR_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Module1.check_only_hex(e);
		}
		private void TB_MALF_MHDR_Leave(System.Object sender, System.EventArgs e)
		{
			Module1.add_zero_in_TB(TB_MALF_MHDR);
		}
		private void TB_MALF_FHDR_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Module1.add_zero_in_TB(TB_MALF_FHDR);
			}
		}
		private void TB_MALF_FHDR_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Module1.check_only_hex(e);
		}
		private void TB_MALF_FHDR_Leave(System.Object sender, System.EventArgs e)
		{
			Module1.add_zero_in_TB(TB_MALF_FHDR);
		}

		private void NUM_AS_FREQ_OFS_ValueChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The three sensitivity sweep inputs store their previous values only in manual mode
		/// (gAtest_flag == 0).
		/// </summary>
		private void NUM_PERF_SENS_POW_REPEAT_NUMBER_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				save_prv_perf_params();
			}
		}

		private void NUM_PERF_SENS_STEP_NUMBER_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				save_prv_perf_params();
			}
		}

		private void NUM_PERF_SENS_POW_STEP_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				save_prv_perf_params();
			}
		}

		/// <summary>
		/// In manual mode set_dut_list_size_normal gets 1 while the pointer enters or moves over
		/// the list, unless the list shows "NONE". It gets 0 when the pointer leaves the list or
		/// enters the project path or label15. Leaving and entering the path also move focus to the
		/// form.
		/// </summary>
		private void CB_DUT_LIST_MouseLeave(System.Object sender, System.EventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				set_dut_list_size_normal(0);
				this.Focus();
			}
		}

		private void CB_DUT_LIST_MouseEnter(System.Object sender, System.EventArgs e)
		{
			if (Module1.gAtest_flag == 0 && !CB_DUT_LIST.Text.Equals("NONE"))
			{
				set_dut_list_size_normal(1);
			}
		}

		private void CB_DUT_LIST_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Module1.gAtest_flag == 0 && !CB_DUT_LIST.Text.Equals("NONE"))
			{
				set_dut_list_size_normal(1);
			}
		}

		private void TB_PROJECT_PATH_MouseEnter(System.Object sender, System.EventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				set_dut_list_size_normal(0);
				this.Focus();
			}
		}

		private void label15_MouseEnter(System.Object sender, System.EventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				set_dut_list_size_normal(0);
			}
		}

		/// <summary>
		/// With the left button held, the wheel pans: both axis bounds shift by the raw Delta, but
		/// only if both stay strictly inside their Minimum and Maximum. Without it, the wheel zooms
		/// by one unit per notch. The range checks keep NumericUpDown.Value from being set outside
		/// its limits, which would throw.
		/// </summary>
		private void PN_DRAW_PER_MouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			decimal zoom_size = e.Delta;

			int step = 0;

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				if ((decimal)(e.Delta) < step)
				{
					if (NUM_GRH_XLEFT.Value + zoom_size > NUM_GRH_XLEFT.Minimum)
					{
						if (NUM_GRH_XRIGHT.Value + zoom_size > NUM_GRH_XRIGHT.Minimum)
						{
							NUM_GRH_XLEFT.Value = (decimal)(NUM_GRH_XLEFT.Value + zoom_size);
							NUM_GRH_XRIGHT.Value = (decimal)(NUM_GRH_XRIGHT.Value + zoom_size);
						}
					}
				}

				if ((decimal)(e.Delta) > step)
				{
					if (NUM_GRH_XLEFT.Value + zoom_size < NUM_GRH_XLEFT.Maximum)
					{
						if (NUM_GRH_XRIGHT.Value + zoom_size < NUM_GRH_XRIGHT.Maximum)
						{
							NUM_GRH_XLEFT.Value = (decimal)(NUM_GRH_XLEFT.Value + zoom_size);
							NUM_GRH_XRIGHT.Value = (decimal)(NUM_GRH_XRIGHT.Value + zoom_size);
						}
					}
				}
			}
			else
			{
				// Integer division sets the direction. Delta 120 gives 2, so the step is +1: left
				// rises and right falls, narrowing the range. Delta -120 gives -1, widening it.
				// Delta 30 or 0 gives 0, which is not above 0, so it also widens.
				int zoom_step = (e.Delta / 60 > step) ? 1 : -1;
				if ((decimal)(zoom_step) < step)
				{
					if (NUM_GRH_XLEFT.Value + zoom_step >= NUM_GRH_XLEFT.Minimum)
					{
						if (NUM_GRH_XRIGHT.Value - zoom_step <= NUM_GRH_XRIGHT.Maximum)
						{
							NUM_GRH_XLEFT.Value = (decimal)(NUM_GRH_XLEFT.Value + zoom_step);
							NUM_GRH_XRIGHT.Value = (decimal)(NUM_GRH_XRIGHT.Value - zoom_step);
						}
					}
				}

				if ((decimal)(zoom_step) > step)
				{
					if (NUM_GRH_XLEFT.Value + zoom_step <= NUM_GRH_XLEFT.Maximum)
					{
						if (NUM_GRH_XRIGHT.Value - zoom_step >= NUM_GRH_XRIGHT.Minimum)
						{
							NUM_GRH_XLEFT.Value = (decimal)(NUM_GRH_XLEFT.Value + zoom_step);
							NUM_GRH_XRIGHT.Value = (decimal)(NUM_GRH_XRIGHT.Value - zoom_step);
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps FREQ2 between FREQ1 + 0.2 and FREQ1 + 20. For example, with FREQ1 at 868.0,
		/// entering 868.1 is raised to 868.2 and entering 900 is lowered to 888.0.
		/// </summary>
		private void NUM_GW_NRT_ADJ_INF_FREQ2_ValueChanged(System.Object sender, System.EventArgs e)
		{
			double freq1_limit = 0.2;
			int freq2_limit = 20;

			if (NUM_GW_NRT_ADJ_INF_FREQ2.Value < (NUM_GW_NRT_ADJ_INF_FREQ1.Value + (decimal)freq1_limit))
			{
				NUM_GW_NRT_ADJ_INF_FREQ2.Value = NUM_GW_NRT_ADJ_INF_FREQ1.Value + (decimal)freq1_limit;
			}
			if (NUM_GW_NRT_ADJ_INF_FREQ2.Value > (NUM_GW_NRT_ADJ_INF_FREQ1.Value + (decimal)freq2_limit))
			{
				NUM_GW_NRT_ADJ_INF_FREQ2.Value = NUM_GW_NRT_ADJ_INF_FREQ1.Value + (decimal)freq2_limit;
			}
		}

		/// <summary>
		/// When FREQ1 moves within 0.2 of FREQ2, FREQ2 is pushed to FREQ1 + 0.2. The upper limit of
		/// 20 is checked only when FREQ2 itself changes.
		/// </summary>
		private void NUM_GW_NRT_ADJ_INF_FREQ1_ValueChanged(System.Object sender, System.EventArgs e)
		{
			double freq1_limit = 0.2;

			if (NUM_GW_NRT_ADJ_INF_FREQ1.Value > (NUM_GW_NRT_ADJ_INF_FREQ2.Value - (decimal)freq1_limit))
			{
				NUM_GW_NRT_ADJ_INF_FREQ2.Value = NUM_GW_NRT_ADJ_INF_FREQ1.Value + (decimal)freq1_limit;
			}
		}

		/// <summary>
		/// Setting gChecking_gw_adj makes the three power-sweep ValueChanged handlers skip their
		/// checks while this method writes to those controls, which stops the writes from
		/// recursing. The end power is truncated to an int before it is compared with max.
		/// </summary>
		private void check_gw_adj_pow_valid(double max, NumericUpDown start_pow, NumericUpDown step_pow, NumericUpDown num_pow)
		{
			Module1.gChecking_gw_adj = 1;
			int num_pow_limit = 2;

			decimal num_count = num_pow.Value;
			double finish_pow_with_num = (int)(start_pow.Value + (step_pow.Value * num_count));
			if (finish_pow_with_num > max)
			{
				// Example with max -20, start -30, step 2, count 10: the end power is -10, which
				// is above -20, so the limit is (-20 + 30 + 2) / 2 = 6. With start -21 the limit
				// is 3 / 2 = 1. That is raised to 2, and start moves to its control's Maximum
				// minus twice the step.
				num_pow_limit = (int)((max - (double)start_pow.Value + (double)step_pow.Value) / (double)step_pow.Value);

				if (num_pow_limit < 2)
				{
					num_pow_limit = 2;
					start_pow.Value = start_pow.Maximum - (step_pow.Value * 2);
				}
				num_pow.Value = (decimal)num_pow_limit;
			}

			Module1.gChecking_gw_adj = 0;
		}
		/// <summary>
		/// Brings the panel to the front and centres it on the form's outer size.
		/// </summary>
		private void set_rx_gain_warn_win_visible()
		{
			PN_RX_GAIN_WARNIG_BODY.BringToFront();

			PN_RX_GAIN_WARNIG_BODY.Location = new System.Drawing.Point(this.Size.Width / 2 - PN_RX_GAIN_WARNIG_BODY.Size.Width / 2, this.Size.Height / 2 - PN_RX_GAIN_WARNIG_BODY.Size.Height / 2);
		}
		private void set_rx_gain_warn_win_invisible()
		{
			// The panel is hidden by moving it off the form to the right and above, not by
			// clearing Visible.
			PN_RX_GAIN_WARNIG_BODY.Location = new System.Drawing.Point(this.Size.Width + 100, -500);
		}
		/// <summary>
		/// PN_JSON_MON's visibility follows the check box and it is brought to the front.
		/// </summary>
		private void CK_SHOW_GW_PKTS_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			PN_JSON_MON.Visible = (CK_SHOW_GW_PKTS.Checked) ? true : false;
			PN_JSON_MON.BringToFront();
		}

		private void NUM_GW_NRT_ADJ_POW_START_ValueChanged(System.Object sender, System.EventArgs e)
		{
			if (Module1.gChecking_gw_adj == 0)
			{
				check_gw_adj_pow_valid(-20, NUM_GW_NRT_ADJ_POW_START, NUM_GW_NRT_ADJ_POW_STEP, NUM_GW_NRT_ADJ_POW_NUMS);
			}
		}

		private void NUM_GW_NRT_ADJ_POW_STEP_ValueChanged(System.Object sender, System.EventArgs e)
		{
			if (Module1.gChecking_gw_adj == 0)
			{
				check_gw_adj_pow_valid(-20, NUM_GW_NRT_ADJ_POW_START, NUM_GW_NRT_ADJ_POW_STEP, NUM_GW_NRT_ADJ_POW_NUMS);
			}
		}

		private void NUM_GW_NRT_ADJ_POW_NUMS_ValueChanged(System.Object sender, System.EventArgs e)
		{
			if (Module1.gChecking_gw_adj == 0)
			{
				check_gw_adj_pow_valid(-20, NUM_GW_NRT_ADJ_POW_START, NUM_GW_NRT_ADJ_POW_STEP, NUM_GW_NRT_ADJ_POW_NUMS);
			}
		}
		/// <summary>
		/// Carriage returns and line feeds are stripped before matching. Text is tested for HIGH,
		/// then MEDIUM, so a reply containing both maps to index 0. A serial containing "5020A"
		/// maps anything else to index 2. Other serials map "LOWER" to 3 and the rest to 2.
		/// </summary>
		private void get_rx_gain_stat()
		{
			string ret = null;

			ret = "";
			ret = query_remote_cmd("READ:RF:RX_GAIN?", 3000);
			ret = ret.Replace("\r", "").Replace("\n", "");

			if (LB_SERIAL.Text.Contains("5020A"))
			{
				CB_RX_INIT_GAIN.SelectedIndex = ret.Contains("HIGH") ? 0 : ret.Contains("MEDIUM") ? 1 : 2;
			}
			else
			{
				CB_RX_INIT_GAIN.SelectedIndex = ret.Contains("HIGH") ? 0 : ret.Contains("MEDIUM") ? 1 : ret.Contains("LOWER") ? 3 : 2;
			}


			// The NST combo mirrors the same index so both tabs show one gain.
			CB_NST_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;
			TB_AGC_STAT.Text = "RXGAIN:" + CB_NST_INIT_RX_G.Text;
			set_cur_rx_gain_stat();

			ret = query_remote_cmd("READ:RF:RX_GAIN_WARNING?", 3000);
			// Any reply containing "ON" shows the warning panel; any other reply hides it.
			if (ret.Contains("ON"))
			{
				set_rx_gain_warn_win_visible();
			}
			else
			{
				set_rx_gain_warn_win_invisible();
			}
		}
		/// <summary>
		/// Refreshes both gain labels from the current selections in the two gain combos.
		/// </summary>
		private void set_cur_rx_gain_stat()
		{
			LB_RX_AGC_STAT.Text = "Current Status : RX GAIN (" + CB_RX_INIT_GAIN.Text + ")";
			TB_AGC_STAT.Text = "RXGAIN:" + CB_NST_INIT_RX_G.Text;
		}
		private void LB_RX_GAIN_WARNING_TITLE_Click(System.Object sender, System.EventArgs e)
		{
			set_rx_gain_warn_win_invisible();
		}
		/// <summary>
		/// The two timeout boxes mirror each other and Module1.gMfg_rx_gain_warn_to. NumericUpDown
		/// raises ValueChanged only when the value actually changes, so the copy back from the
		/// other box stops after one round.
		/// </summary>
		private void NUM_NST_RX_GAIN_WARN_TO_ValueChanged(System.Object sender, System.EventArgs e)
		{
			changed_nst_params();
			NUM_RX_GAIN_WARN_TO.Value = NUM_NST_RX_GAIN_WARN_TO.Value;
			Module1.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
		}

		private void NUM_RX_GAIN_WARN_TO_ValueChanged(System.Object sender, System.EventArgs e)
		{
			changed_nst_params();
			NUM_NST_RX_GAIN_WARN_TO.Value = NUM_RX_GAIN_WARN_TO.Value;
			Module1.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
		}

		private void CK_EU_CERT_V16_CheckedChanged(object sender, EventArgs e)
		{
			TREE_CERTI_EU_TC.Visible = CK_EU_CERT_V16.Checked;
		}

		private void CB_NEW_DUT_TYPE_SelectedIndexChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		private void CK_AUTO_DUT_NAMING_CheckedChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		private void CB_NEW_CN_CH_PLAN_SelectedIndexChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		private void NUM_NEW_AS_FREQ_OFS_ValueChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		private void CB_NEW_CLASS_SelectedIndexChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		/// <summary>
		/// set_new_dut_opt runs before the name is rebuilt, so any change it makes to the controls
		/// read by set_default_new_name is reflected in the name.
		/// </summary>
		private void CB_NEW_DUT_REGION_SelectedIndexChanged(object sender, EventArgs e)
		{
			set_new_dut_opt();
			set_default_new_name();
		}

		private void CB_NEW_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
		{

			set_default_new_name();
		}

		private void CB_NEW_LORAWAN_VER_SelectedIndexChanged(object sender, EventArgs e)
		{
			set_new_dut_opt();
			set_default_new_name();
		}

		/// <summary>
		/// When auto naming is on, builds the name from the DUT type, region, LoRaWAN version and
		/// class. Operator and plan fields are added only for regions whose text contains KR, AS or
		/// CN. For example, type "END", region "AS_923", version "1.0.3", class "CLASS A", operator
		/// "abc" and a visible offset of 0 give "EDT_AS923_V103_CLASSA_ABC_Fofs0".
		/// </summary>
		private void set_default_new_name()
		{
			string _default_new_name = null;

			if (CK_AUTO_DUT_NAMING.Checked == true)
			{
				_default_new_name = "";

				_default_new_name = _default_new_name + (CB_NEW_DUT_TYPE.Text.Contains("END") ? "EDT" : "GWT");
				_default_new_name = _default_new_name + "_" + CB_NEW_DUT_REGION.Text.Replace("_", "");
				_default_new_name = _default_new_name + "_" + "V" + CB_NEW_LORAWAN_VER.Text.Replace(".", "");
				_default_new_name = _default_new_name + "_" + CB_NEW_CLASS.Text.Replace(" ", "");

				if (CB_NEW_DUT_REGION.Text.Contains("KR") || CB_NEW_DUT_REGION.Text.Contains("AS") || CB_NEW_DUT_REGION.Text.Contains("CN"))
				{
					_default_new_name = _default_new_name + "_" + CB_NEW_OPERATOR.Text.ToUpper();

					if (CB_NEW_DUT_REGION.Text.Contains("CN"))
					{
						// The CN channel plan and AS frequency offset are added only while their
						// controls are visible.
						_default_new_name = _default_new_name + (CB_NEW_CN_CH_PLAN.Visible ? "_" + CB_NEW_CN_CH_PLAN.Text : "");
					}
					if (CB_NEW_DUT_REGION.Text.Contains("AS"))
					{
						_default_new_name = _default_new_name + (NUM_NEW_AS_FREQ_OFS.Visible ? "_Fofs" + NUM_NEW_AS_FREQ_OFS.Value.ToString() : "");
					}
				}

				TB_NEW_DUT_NAME.Text = _default_new_name;
			}
			else
			{
				// With auto naming off, the name box is cleared for manual entry.
				TB_NEW_DUT_NAME.Text = "";
			}
		}
	}
}
