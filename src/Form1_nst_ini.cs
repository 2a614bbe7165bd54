/*
 * Moves three parallel groups of radio test settings, MFG, SG and SA, between the form's shared
 * controls, static slots on Module1 (plus a few string fields on the form) and a per-DUT Param.ini
 * file. The backup methods copy the controls into one group's slots, and save_nst_values_to_mem
 * picks that group from the selected tab and the CB_NST_TRX text. save_ini_nst writes all three
 * groups from memory, not from the controls, so on-screen edits reach the file only after a backup
 * has run. open_ini_nst reads the file back into memory and then calls set_nst_values_from_mem.
 * The file also handles text zoom buttons and a double click that copies the DR0 sensitivity
 * criterion to DR1–DR7.
 */
namespace LoRa
{
	using System;
	using System.CodeDom.Compiler;
	using System.Windows.Forms;
	public partial class Form1 : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// While gAtest_flag is 0, copies the DR0 sensitivity criterion into the seven controls DR1
		/// to DR7, so one edit sets every data rate. gOpeningDutDataflag is held at 1 during the
		/// seven assignments and set back to 0 afterward. Each copy goes through the NumericUpDown
		/// Value setter, which throws if the DR0 value lies outside that control's Minimum to
		/// Maximum. The save and range check after the if block run whatever gAtest_flag is.
		/// </summary>
		private void LB_PERF_PARAM_P_CRI_TITLE_MouseDoubleClick(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			if (global::Module1.gAtest_flag == 0)
			{
				global::Module1.gOpeningDutDataflag = 1;
				decimal num = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR1.Value = num;
				decimal num2 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR2.Value = num2;
				decimal num3 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR3.Value = num3;
				decimal num4 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR4.Value = num4;
				decimal num5 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR5.Value = num5;
				decimal num6 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR6.Value = num6;
				decimal num7 = this.NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				this.NUM_PERF_SENS_POW_CRITERIA_DR7.Value = num7;
				global::Module1.gOpeningDutDataflag = 0;
			}
			// The previous parameters are saved and the sensitivity criteria are range-checked
			// even when the flag blocked the copy.
			this.save_prv_perf_params();
			this.check_invalid_sens_cri_range_all();
		}

		/// <summary>
		/// Raises the text zoom by 0.1 while the control is below its Maximum, then applies the
		/// control's value. For example, 1.0 becomes 1.1 and set_text_zoom receives 1.1f.
		/// </summary>
		private void BT_TEXT_SCL_INC_Click(object sender, global::System.EventArgs e)
		{
			double num = 0.1;
			decimal value = this.NUM_TEXT_ZOOM.Maximum;
			if (this.NUM_TEXT_ZOOM.Value < value)
			{
				// Converting the double 0.1 to decimal rounds to 15 significant digits, so the
				// step is exactly 0.1m and repeated clicks do not build up binary rounding error.
				decimal num2 = (decimal)num;
				decimal value2 = this.NUM_TEXT_ZOOM.Value + num2;
				this.NUM_TEXT_ZOOM.Value = value2;
				// The value is read back from the control, not taken from value2, so the zoom
				// applied is whatever the control now holds.
				decimal value3 = this.NUM_TEXT_ZOOM.Value;
				this.set_text_zoom((float)value3);
			}
		}

		/// <summary>
		/// Mirror of BT_TEXT_SCL_INC_Click. It steps down by 0.1 while the value is above Minimum,
		/// so 1.0 becomes 0.9 and then set_text_zoom receives 0.9f.
		/// </summary>
		private void BT_TEXT_SCL_DEC_Click(object sender, global::System.EventArgs e)
		{
			double num = 0.1;
			decimal value = this.NUM_TEXT_ZOOM.Minimum;
			if (this.NUM_TEXT_ZOOM.Value > value)
			{
				decimal num2 = (decimal)num;
				decimal value2 = this.NUM_TEXT_ZOOM.Value - num2;
				this.NUM_TEXT_ZOOM.Value = value2;
				decimal value3 = this.NUM_TEXT_ZOOM.Value;
				this.set_text_zoom((float)value3);
			}
		}

		/// <summary>
		/// Writes the in-memory MFG, SG and SA settings to the DUT's Param.ini. Nothing is written
		/// unless a real project and DUT are selected: the project name is neither ".\\" nor
		/// "NONE", the DUT name is not "NONE", and the DUT combo has text. The file name is
		/// DutPath, a backslash, the DUT name text box and "Param.ini", so a DUT named D1 gives
		/// D1Param.ini inside DutPath. If the INI object cannot be constructed, the method returns
		/// silently and writes nothing.
		/// </summary>
		private void save_ini_nst()
		{
			myini.INI iNI = null;
			if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE") && !PrjData.DutName.Equals("NONE") && !(this.CB_DUT_LIST.Text.Length == 0))
			{
				try
				{
					iNI = new myini.INI(PrjData.DutPath + "\\" + this.TB_DUT_NAME.Text + "Param.ini");
				}
				catch (Exception)
				{
					return;
				}
				// Integer settings are widened to double so they go through the same writeINI
				// overload as the real-valued ones. Under MFG, the packet count is keyed PKT_NUM,
				// while SG and SA use PACKETS.
				iNI.writeINI("MFG", "MFG_TX_POW", global::Module1.gMfg_tx_pow);
				iNI.writeINI("MFG", "MFG_FREQ", global::Module1.gMfg_freq);
				iNI.writeINI("MFG", "MFG_PLOSS", global::Module1.gMfg_ploss);
				iNI.writeINI("MFG", "INIT_RX_G", (double)global::Module1.gMfg_rx_g);
				iNI.writeINI("MFG", "SIG_MODE", (double)global::Module1.gMfg_sig_mode);
				iNI.writeINI("MFG", "SF", (double)global::Module1.gMfg_sf);
				iNI.writeINI("MFG", "NETWORK", (double)global::Module1.gMfg_network);
				iNI.writeINI("MFG", "CR", (double)global::Module1.gMfg_cr);
				iNI.writeINI("MFG", "BW", (double)global::Module1.gMfg_bw);
				iNI.writeINI("MFG", "RX_POL", (double)global::Module1.gMfg_rx_pol);
				iNI.writeINI("MFG", "TX_POL", (double)global::Module1.gMfg_tx_pol);
				iNI.writeINI("MFG", "FSK_FM_DEV", (double)global::Module1.gMfg_fsk_fm_dev);
				iNI.writeINI("MFG", "TIME_OUT", (double)global::Module1.gMfg_tout);
				iNI.writeINI("MFG", "FSK_SWORD_SZ", (double)global::Module1.gMfg_fsk_swd_sz);
				iNI.writeINI("MFG", "FSK_DR", (double)global::Module1.gMfg_fsk_dr);
				iNI.writeINI("MFG", "TX_INTV", global::Module1.gMfg_tx_intv);
				iNI.writeINI("MFG", "PRE_SIZE", (double)global::Module1.gMfg_pre_sz);
				iNI.writeINI("MFG", "PL_SIZE", (double)global::Module1.gMfg_pl_sz);
				iNI.writeINI("MFG", "PKT_NUM", (double)global::Module1.gMfg_pkt_num);
				iNI.writeINI("MFG", "POW_UCRI", global::Module1.gMfg_pow_ucri);
				iNI.writeINI("MFG", "PER_CRI", global::Module1.gMfg_per_cri);
				iNI.writeINI("MFG", "TO", (double)global::Module1.gMfg_to);
				iNI.writeINI("MFG", "POW_DCRI", global::Module1.gMfg_pow_dcri);
				// Payload and FSK sync word are strings kept in form fields, not Module1.
				// gMfg_rx_gain_warn_to and gMfg_Rx_AGC are filled by backup_mfg_params but are
				// neither written here nor read in open_ini_nst.
				iNI.writeINI("MFG", "PL", this.NST_MFG_PL);
				iNI.writeINI("MFG", "FSK_SWORD", this.NST_MFG_FSK_SWORD);
				// The SG section reuses the MFG_ key names (MFG_TX_POW, MFG_FREQ, MFG_PLOSS). Keys
				// are unique only within a section, so section name and key must match
				// open_ini_nst exactly.
				iNI.writeINI("SG", "MFG_TX_POW", global::Module1.gNst_Sg_tx_pow);
				iNI.writeINI("SG", "MFG_FREQ", global::Module1.gNst_Sg_freq);
				iNI.writeINI("SG", "MFG_PLOSS", global::Module1.gNst_Sg_ploss);
				iNI.writeINI("SG", "INIT_RX_G", (double)global::Module1.gNst_Sg_rx_g);
				iNI.writeINI("SG", "SIG_MODE", (double)global::Module1.gNst_Sg_sig_mode);
				iNI.writeINI("SG", "NETWORK", (double)global::Module1.gNst_Sg_network);
				iNI.writeINI("SG", "SF", (double)global::Module1.gNst_Sg_sf);
				iNI.writeINI("SG", "BW", (double)global::Module1.gNst_Sg_bw);
				iNI.writeINI("SG", "CR", (double)global::Module1.gNst_Sg_cr);
				iNI.writeINI("SG", "TX_POL", (double)global::Module1.gNst_Sg_tx_pol);
				iNI.writeINI("SG", "RX_POL", (double)global::Module1.gNst_Sg_rx_pol);
				iNI.writeINI("SG", "TIME_OUT", (double)global::Module1.gNst_Sg_tout);
				iNI.writeINI("SG", "FSK_FM_DEV", (double)global::Module1.gNst_Sg_fsk_fm_dev);
				iNI.writeINI("SG", "FSK_DR", (double)global::Module1.gNst_Sg_fsk_dr);
				iNI.writeINI("SG", "FSK_SWORD_SZ", (double)global::Module1.gNst_Sg_fsk_swd_sz);
				iNI.writeINI("SG", "PRE_SIZE", (double)global::Module1.gNst_Sg_pre_sz);
				iNI.writeINI("SG", "TX_INTV", global::Module1.gNst_Sg_tx_intv);
				iNI.writeINI("SG", "PACKETS", (double)global::Module1.gNst_Sg_pkt_num);
				iNI.writeINI("SG", "PL_SIZE", (double)global::Module1.gNst_Sg_pl_sz);
				iNI.writeINI("SG", "FSK_SWORD", this.NST_SG_FSK_SWORD);
				iNI.writeINI("SG", "PL", this.NST_SG_PL);
				// The SA section has no FSK_SWORD or PL keys. gNst_Sa_pre_size and gNst_Sa_Rx_AGC,
				// set in backup_sa_params, are not stored.
				iNI.writeINI("SA", "MFG_TX_POW", global::Module1.gNst_Sa_tx_pow);
				iNI.writeINI("SA", "MFG_FREQ", global::Module1.gNst_Sa_freq);
				iNI.writeINI("SA", "MFG_PLOSS", global::Module1.gNst_Sa_ploss);
				iNI.writeINI("SA", "INIT_RX_G", (double)global::Module1.gNst_Sa_rx_g);
				iNI.writeINI("SA", "SIG_MODE", (double)global::Module1.gNst_Sa_sig_mode);
				iNI.writeINI("SA", "NETWORK", (double)global::Module1.gNst_Sa_network);
				iNI.writeINI("SA", "SF", (double)global::Module1.gNst_Sa_sf);
				iNI.writeINI("SA", "BW", (double)global::Module1.gNst_Sa_bw);
				iNI.writeINI("SA", "CR", (double)global::Module1.gNst_Sa_cr);
				iNI.writeINI("SA", "TX_POL", (double)global::Module1.gNst_Sa_tx_pol);
				iNI.writeINI("SA", "RX_POL", (double)global::Module1.gNst_Sa_rx_pol);
				iNI.writeINI("SA", "TIME_OUT", (double)global::Module1.gNst_Sa_tout);
				iNI.writeINI("SA", "FSK_FM_DEV", (double)global::Module1.gNst_Sa_fsk_fm_dev);
				iNI.writeINI("SA", "FSK_DR", (double)global::Module1.gNst_Sa_fsk_dr);
				iNI.writeINI("SA", "FSK_SWORD_SZ", (double)global::Module1.gNst_Sa_fsk_swd_sz);
				iNI.writeINI("SA", "PRE_SIZE", (double)global::Module1.gNst_Sa_pre_sz);
				iNI.writeINI("SA", "TX_INTV", global::Module1.gNst_Sa_tx_intv);
				iNI.writeINI("SA", "PACKETS", (double)global::Module1.gNst_Sa_pkt_num);
				iNI.writeINI("SA", "PL_SIZE", (double)global::Module1.gNst_Sa_pl_sz);
				// saveINI is called once, after every key is written and before the object is
				// disposed.
				iNI.saveINI();
				((IDisposable)iNI).Dispose();
			}
		}

		/// <summary>
		/// Loads the three setting groups from the same Param.ini path and under the same guard as
		/// save_ini_nst. It returns silently if the INI object cannot be built. Each readINI call
		/// passes the value now in memory along with the section and key, and the result is
		/// assigned back. Integer settings pass through double and are cast back with (int), which
		/// truncates toward zero: 3.7 becomes 3 and -2.5 becomes -2.
		/// </summary>
		private void open_ini_nst()
		{
			myini.INI iNI = null;
			if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE") && !PrjData.DutName.Equals("NONE") && !(this.CB_DUT_LIST.Text.Length == 0))
			{
				try
				{
					iNI = new myini.INI(PrjData.DutPath + "\\" + this.TB_DUT_NAME.Text + "Param.ini");
				}
				catch (Exception)
				{
					return;
				}
				// The MFG reads cover the same keys that save_ini_nst writes, in a different
				// order, which does not matter for keyed lookup.
				global::Module1.gMfg_tx_pow = iNI.readINI("MFG", "MFG_TX_POW", global::Module1.gMfg_tx_pow);
				global::Module1.gMfg_freq = iNI.readINI("MFG", "MFG_FREQ", global::Module1.gMfg_freq);
				global::Module1.gMfg_ploss = iNI.readINI("MFG", "MFG_PLOSS", global::Module1.gMfg_ploss);
				global::Module1.gMfg_rx_g = (int)iNI.readINI("MFG", "INIT_RX_G", (double)global::Module1.gMfg_rx_g);
				global::Module1.gMfg_sig_mode = (int)iNI.readINI("MFG", "SIG_MODE", (double)global::Module1.gMfg_sig_mode);
				global::Module1.gMfg_network = (int)iNI.readINI("MFG", "NETWORK", (double)global::Module1.gMfg_network);
				global::Module1.gMfg_sf = (int)iNI.readINI("MFG", "SF", (double)global::Module1.gMfg_sf);
				global::Module1.gMfg_bw = (int)iNI.readINI("MFG", "BW", (double)global::Module1.gMfg_bw);
				global::Module1.gMfg_cr = (int)iNI.readINI("MFG", "CR", (double)global::Module1.gMfg_cr);
				global::Module1.gMfg_tx_pol = (int)iNI.readINI("MFG", "TX_POL", (double)global::Module1.gMfg_tx_pol);
				global::Module1.gMfg_rx_pol = (int)iNI.readINI("MFG", "RX_POL", (double)global::Module1.gMfg_rx_pol);
				global::Module1.gMfg_tout = (int)iNI.readINI("MFG", "TIME_OUT", (double)global::Module1.gMfg_tout);
				global::Module1.gMfg_fsk_fm_dev = (int)iNI.readINI("MFG", "FSK_FM_DEV", (double)global::Module1.gMfg_fsk_fm_dev);
				global::Module1.gMfg_fsk_dr = (int)iNI.readINI("MFG", "FSK_DR", (double)global::Module1.gMfg_fsk_dr);
				global::Module1.gMfg_fsk_swd_sz = (int)iNI.readINI("MFG", "FSK_SWORD_SZ", (double)global::Module1.gMfg_fsk_swd_sz);
				global::Module1.gMfg_pre_sz = (int)iNI.readINI("MFG", "PRE_SIZE", (double)global::Module1.gMfg_pre_sz);
				global::Module1.gMfg_tx_intv = iNI.readINI("MFG", "TX_INTV", global::Module1.gMfg_tx_intv);
				global::Module1.gMfg_pkt_num = (int)iNI.readINI("MFG", "PKT_NUM", (double)global::Module1.gMfg_pkt_num);
				global::Module1.gMfg_pl_sz = (int)iNI.readINI("MFG", "PL_SIZE", (double)global::Module1.gMfg_pl_sz);
				global::Module1.gMfg_per_cri = iNI.readINI("MFG", "PER_CRI", global::Module1.gMfg_per_cri);
				global::Module1.gMfg_pow_ucri = iNI.readINI("MFG", "POW_UCRI", global::Module1.gMfg_pow_ucri);
				global::Module1.gMfg_pow_dcri = iNI.readINI("MFG", "POW_DCRI", global::Module1.gMfg_pow_dcri);
				global::Module1.gMfg_to = (int)iNI.readINI("MFG", "TO", (double)global::Module1.gMfg_to);
				// The two string fields are read with the string overload, taking the current
				// field value in the same way as the numeric reads.
				this.NST_MFG_FSK_SWORD = iNI.readINI("MFG", "FSK_SWORD", this.NST_MFG_FSK_SWORD);
				this.NST_MFG_PL = iNI.readINI("MFG", "PL", this.NST_MFG_PL);
				// SG and SA keys must match the MFG_-prefixed names and PACKETS spelling used when
				// saving, or the read returns whatever readINI yields for a missing key.
				global::Module1.gNst_Sg_tx_pow = iNI.readINI("SG", "MFG_TX_POW", global::Module1.gNst_Sg_tx_pow);
				global::Module1.gNst_Sg_freq = iNI.readINI("SG", "MFG_FREQ", global::Module1.gNst_Sg_freq);
				global::Module1.gNst_Sg_ploss = iNI.readINI("SG", "MFG_PLOSS", global::Module1.gNst_Sg_ploss);
				global::Module1.gNst_Sg_rx_g = (int)iNI.readINI("SG", "INIT_RX_G", (double)global::Module1.gNst_Sg_rx_g);
				global::Module1.gNst_Sg_sig_mode = (int)iNI.readINI("SG", "SIG_MODE", (double)global::Module1.gNst_Sg_sig_mode);
				global::Module1.gNst_Sg_network = (int)iNI.readINI("SG", "NETWORK", (double)global::Module1.gNst_Sg_network);
				global::Module1.gNst_Sg_sf = (int)iNI.readINI("SG", "SF", (double)global::Module1.gNst_Sg_sf);
				global::Module1.gNst_Sg_bw = (int)iNI.readINI("SG", "BW", (double)global::Module1.gNst_Sg_bw);
				global::Module1.gNst_Sg_cr = (int)iNI.readINI("SG", "CR", (double)global::Module1.gNst_Sg_cr);
				global::Module1.gNst_Sg_tx_pol = (int)iNI.readINI("SG", "TX_POL", (double)global::Module1.gNst_Sg_tx_pol);
				global::Module1.gNst_Sg_rx_pol = (int)iNI.readINI("SG", "RX_POL", (double)global::Module1.gNst_Sg_rx_pol);
				global::Module1.gNst_Sg_tout = (int)iNI.readINI("SG", "TIME_OUT", (double)global::Module1.gNst_Sg_tout);
				global::Module1.gNst_Sg_fsk_fm_dev = (int)iNI.readINI("SG", "FSK_FM_DEV", (double)global::Module1.gNst_Sg_fsk_fm_dev);
				global::Module1.gNst_Sg_fsk_dr = (int)iNI.readINI("SG", "FSK_DR", (double)global::Module1.gNst_Sg_fsk_dr);
				global::Module1.gNst_Sg_fsk_swd_sz = (int)iNI.readINI("SG", "FSK_SWORD_SZ", (double)global::Module1.gNst_Sg_fsk_swd_sz);
				global::Module1.gNst_Sg_pre_sz = (int)iNI.readINI("SG", "PRE_SIZE", (double)global::Module1.gNst_Sg_pre_sz);
				global::Module1.gNst_Sg_tx_intv = iNI.readINI("SG", "TX_INTV", global::Module1.gNst_Sg_tx_intv);
				global::Module1.gNst_Sg_pkt_num = (int)iNI.readINI("SG", "PACKETS", (double)global::Module1.gNst_Sg_pkt_num);
				global::Module1.gNst_Sg_pl_sz = (int)iNI.readINI("SG", "PL_SIZE", (double)global::Module1.gNst_Sg_pl_sz);
				this.NST_SG_FSK_SWORD = iNI.readINI("SG", "FSK_SWORD", this.NST_SG_FSK_SWORD);
				this.NST_SG_PL = iNI.readINI("SG", "PL", this.NST_SG_PL);
				global::Module1.gNst_Sa_tx_pow = iNI.readINI("SA", "MFG_TX_POW", global::Module1.gNst_Sa_tx_pow);
				global::Module1.gNst_Sa_freq = iNI.readINI("SA", "MFG_FREQ", global::Module1.gNst_Sa_freq);
				global::Module1.gNst_Sa_ploss = iNI.readINI("SA", "MFG_PLOSS", global::Module1.gNst_Sa_ploss);
				global::Module1.gNst_Sa_rx_g = (int)iNI.readINI("SA", "INIT_RX_G", (double)global::Module1.gNst_Sa_rx_g);
				global::Module1.gNst_Sa_sig_mode = (int)iNI.readINI("SA", "SIG_MODE", (double)global::Module1.gNst_Sa_sig_mode);
				global::Module1.gNst_Sa_network = (int)iNI.readINI("SA", "NETWORK", (double)global::Module1.gNst_Sa_network);
				global::Module1.gNst_Sa_sf = (int)iNI.readINI("SA", "SF", (double)global::Module1.gNst_Sa_sf);
				global::Module1.gNst_Sa_bw = (int)iNI.readINI("SA", "BW", (double)global::Module1.gNst_Sa_bw);
				global::Module1.gNst_Sa_cr = (int)iNI.readINI("SA", "CR", (double)global::Module1.gNst_Sa_cr);
				global::Module1.gNst_Sa_tx_pol = (int)iNI.readINI("SA", "TX_POL", (double)global::Module1.gNst_Sa_tx_pol);
				global::Module1.gNst_Sa_rx_pol = (int)iNI.readINI("SA", "RX_POL", (double)global::Module1.gNst_Sa_rx_pol);
				global::Module1.gNst_Sa_tout = (int)iNI.readINI("SA", "TIME_OUT", (double)global::Module1.gNst_Sa_tout);
				global::Module1.gNst_Sa_fsk_fm_dev = (int)iNI.readINI("SA", "FSK_FM_DEV", (double)global::Module1.gNst_Sa_fsk_fm_dev);
				global::Module1.gNst_Sa_fsk_dr = (int)iNI.readINI("SA", "FSK_DR", (double)global::Module1.gNst_Sa_fsk_dr);
				global::Module1.gNst_Sa_fsk_swd_sz = (int)iNI.readINI("SA", "FSK_SWORD_SZ", (double)global::Module1.gNst_Sa_fsk_swd_sz);
				global::Module1.gNst_Sa_pre_sz = (int)iNI.readINI("SA", "PRE_SIZE", (double)global::Module1.gNst_Sa_pre_sz);
				global::Module1.gNst_Sa_tx_intv = iNI.readINI("SA", "TX_INTV", global::Module1.gNst_Sa_tx_intv);
				global::Module1.gNst_Sa_pkt_num = (int)iNI.readINI("SA", "PACKETS", (double)global::Module1.gNst_Sa_pkt_num);
				global::Module1.gNst_Sa_pl_sz = (int)iNI.readINI("SA", "PL_SIZE", (double)global::Module1.gNst_Sa_pl_sz);
				// Called once, only after all three sections are in memory, so the controls are
				// refreshed from the complete loaded state.
				this.set_nst_values_from_mem();
			}
		}

		/// <summary>
		/// Copies the shared NUM_MFG_*, CB_MFG_* and CB_NST_* controls into the MFG slots. The SG
		/// and SA backups read the same controls, so the group that receives the values depends
		/// only on which method is called. Decimal values cast to int are truncated, so 12.9
		/// becomes 12. A combo box with no selection has SelectedIndex -1, which is stored as is.
		/// </summary>
		private void backup_mfg_params()
		{
			// The trace line goes to RTB_MY only while it is visible. The copying below runs
			// either way.
			if (this.RTB_MY.Visible)
			{
				this.SetText(1105, "saving MFG to mem\n");
			}
			global::Module1.gMfg_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
			global::Module1.gMfg_freq = (double)this.NUM_MFG_FREQ.Value;
			global::Module1.gMfg_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
			global::Module1.gMfg_sig_mode = this.CB_MFG_SIG_MODE.SelectedIndex;
			global::Module1.gMfg_network = this.CB_MFG_NETWORT.SelectedIndex;
			global::Module1.gMfg_sf = this.CB_MFG_SF.SelectedIndex;
			global::Module1.gMfg_bw = this.CB_MFG_BW.SelectedIndex;
			global::Module1.gMfg_cr = this.CB_NST_CR.SelectedIndex;
			global::Module1.gMfg_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
			global::Module1.gMfg_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
			global::Module1.gMfg_tout = (int)this.NUM_MFG_TIME_OUT.Value;
			global::Module1.gMfg_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
			global::Module1.gMfg_fsk_dr = (int)this.NUM_NST_FSK_DATARATE.Value;
			global::Module1.gMfg_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
			global::Module1.gMfg_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
			global::Module1.gMfg_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
			global::Module1.gMfg_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
			global::Module1.gMfg_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
			// Only the MFG group keeps PER and power pass criteria and the TO value. The SG and SA
			// backups have no equivalents.
			global::Module1.gMfg_per_cri = (double)this.NUM_MFG_PER_CRI.Value;
			global::Module1.gMfg_pow_ucri = (double)this.NUM_MFG_POW_UCRI.Value;
			global::Module1.gMfg_pow_dcri = (double)this.NUM_MFG_POW_DCRI.Value;
			global::Module1.gMfg_to = (int)this.NUM_MFG_TO.Value;
			// Sync word and payload are kept as raw text in form fields, not parsed.
			this.NST_MFG_FSK_SWORD = this.TB_NST_FSK_SWORD.Text;
			this.NST_MFG_PL = this.TB_MFG_PAYLOAD.Text;
			// Kept in memory only. These two are not part of the INI written by save_ini_nst.
			global::Module1.gMfg_rx_gain_warn_to = (int)this.NUM_NST_RX_GAIN_WARN_TO.Value;
			global::Module1.gMfg_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
		}

		/// <summary>
		/// Copies the shared controls into the SG slots. It is the same mapping as the MFG backup,
		/// minus the pass criteria, TO and the RX gain warning value. The AGC choice goes to its
		/// own gNst_Sg_Rx_AGC slot.
		/// </summary>
		private void backup_sg_params()
		{
			if (this.RTB_MY.Visible)
			{
				this.SetText(1105, "saving SG to mem\n");
			}
			global::Module1.gNst_Sg_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
			global::Module1.gNst_Sg_freq = (double)this.NUM_MFG_FREQ.Value;
			global::Module1.gNst_Sg_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
			global::Module1.gNst_Sg_sig_mode = this.CB_MFG_SIG_MODE.SelectedIndex;
			global::Module1.gNst_Sg_network = this.CB_MFG_NETWORT.SelectedIndex;
			global::Module1.gNst_Sg_sf = this.CB_MFG_SF.SelectedIndex;
			global::Module1.gNst_Sg_bw = this.CB_MFG_BW.SelectedIndex;
			global::Module1.gNst_Sg_cr = this.CB_NST_CR.SelectedIndex;
			global::Module1.gNst_Sg_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
			global::Module1.gNst_Sg_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
			global::Module1.gNst_Sg_tout = (int)this.NUM_MFG_TIME_OUT.Value;
			global::Module1.gNst_Sg_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
			global::Module1.gNst_Sg_fsk_dr = (int)this.NUM_NST_FSK_DATARATE.Value;
			global::Module1.gNst_Sg_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
			global::Module1.gNst_Sg_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
			global::Module1.gNst_Sg_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
			global::Module1.gNst_Sg_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
			global::Module1.gNst_Sg_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
			this.NST_SG_FSK_SWORD = this.TB_NST_FSK_SWORD.Text;
			this.NST_SG_PL = this.TB_MFG_PAYLOAD.Text;
			global::Module1.gNst_Sg_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
		}

		/// <summary>
		/// Copies the shared controls into the SA slots. Unlike the other groups, it also reads
		/// NUM_NST_SA_PRE_SIZE, and keeps no sync-word or payload text.
		/// </summary>
		private void backup_sa_params()
		{
			if (this.RTB_MY.Visible)
			{
				this.SetText(1105, "saving SA to mem\n");
			}
			global::Module1.gNst_Sa_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
			global::Module1.gNst_Sa_freq = (double)this.NUM_MFG_FREQ.Value;
			global::Module1.gNst_Sa_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
			global::Module1.gNst_Sa_sig_mode = this.CB_MFG_SIG_MODE.SelectedIndex;
			global::Module1.gNst_Sa_network = this.CB_MFG_NETWORT.SelectedIndex;
			global::Module1.gNst_Sa_sf = this.CB_MFG_SF.SelectedIndex;
			global::Module1.gNst_Sa_bw = this.CB_MFG_BW.SelectedIndex;
			global::Module1.gNst_Sa_cr = this.CB_NST_CR.SelectedIndex;
			global::Module1.gNst_Sa_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
			global::Module1.gNst_Sa_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
			global::Module1.gNst_Sa_tout = (int)this.NUM_MFG_TIME_OUT.Value;
			global::Module1.gNst_Sa_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
			global::Module1.gNst_Sa_fsk_dr = (int)this.NUM_NST_FSK_DATARATE.Value;
			global::Module1.gNst_Sa_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
			global::Module1.gNst_Sa_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
			global::Module1.gNst_Sa_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
			global::Module1.gNst_Sa_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
			global::Module1.gNst_Sa_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
			// gNst_Sa_pre_size is a separate slot from gNst_Sa_pre_sz above. It comes from the
			// SA-specific control, and only gNst_Sa_pre_sz is saved to the INI.
			global::Module1.gNst_Sa_pre_size = (int)this.NUM_NST_SA_PRE_SIZE.Value;
			global::Module1.gNst_Sa_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
		}

		/// <summary>
		/// Runs all three backups back to back from the same control values, so MFG, SG and SA
		/// start out holding identical settings until one of them is edited and backed up on its
		/// own.
		/// </summary>
		private void init_nst_values_to_mem()
		{
			this.backup_mfg_params();
			this.backup_sg_params();
			this.backup_sa_params();
		}

		/// <summary>
		/// Backs up only the group the controls are showing. The MFG tab selects MFG. The NST tab
		/// selects SG when CB_NST_TRX text contains "SG", otherwise SA when it contains "SA". Any
		/// other tab or text backs up nothing. The Contains check is case-sensitive.
		/// </summary>
		private void save_nst_values_to_mem()
		{
			if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_MFG)
			{
				this.backup_mfg_params();
			}
			else
			{
				// SG is tested before SA, and the return stops the SA test, so a text containing
				// both substrings backs up SG only.
				if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_NST && this.CB_NST_TRX.Text.Contains("SG"))
				{
					this.backup_sg_params();
					return;
				}
				if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_NST && this.CB_NST_TRX.Text.Contains("SA"))
				{
					this.backup_sa_params();
				}
			}
		}
	}
}
