/*
 * Sends the form's test settings to the connected instrument as text commands, one command per
 * setting. Each command is a prefix, a space and a control's Text or Value. One builder sends the
 * NST/MFG utility settings, and only when the shared Module1 flags say the instrument is connected
 * and those settings have changed; it clears the change flag when done. The other builder sends
 * the full protocol and RF setup, chosen by DUT type, region, LoRaWAN version and device class.
 * sync_param_btw_pc_2_rwc5020 decides which builder runs, using the selected tab, the change flag
 * and the instrument's reply to an activation-status query. The channel-mask checkbox handlers
 * only react while Module1.gTargetMask_ck_en is 1.
 */
using System.Resources;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using System.Runtime.CompilerServices;


namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
		/// <summary>
		/// Does nothing unless both Module1.gRWC5020_IsConnected and Module1.gChangedNstParmas_Flag
		/// equal exactly 1. Otherwise it saves the values to memory, sets the tester mode, sends
		/// one command per visible control and clears the flag, so a second call without new edits
		/// sends nothing.
		/// </summary>
		private unsafe void send_nst_cmds_ato_params() {
checked
				{
				short num = default(short);

				string tmp_txrx = null;

				string tmp_tester_mode = null;

				if ((Module1.gRWC5020_IsConnected == 1) && (Module1.gChangedNstParmas_Flag == 1)) {
								popup_wait_win();
								save_nst_values_to_mem();

								// Passed as the second argument of every query in this method; the
								// checked cast to ushort is fine because 3000 lies in 0..65535.
								num = 3000;

								// "SG" is tested before "SA", so text containing both maps to TX;
								// any other text, including an empty combo, falls through to MFG.
								// tmp_txrx becomes the middle segment of every CONF:NST command
								// below, e.g. "SA" text and CB_MFG_SF showing 7 give
								// "CONF:NST:RX:SF 7".
								if (CB_NST_TRX.Text.Contains("SG")) {
												tmp_txrx = "TX";
								}
								else if (CB_NST_TRX.Text.Contains("SA")) {
												tmp_txrx = "RX";
								}
								else {
												tmp_txrx = "MFG";
								}

								// Repeats the same tests in the same order, so the tester mode
								// always matches the segment picked above. The mode command is
								// sent before any parameter command.
								if (CB_NST_TRX.Text.Contains("SG")) {
												tmp_tester_mode = "CONF:TESTER_MODE NST_TX";
								}
								else if (CB_NST_TRX.Text.Contains("SA") == true) {
												tmp_tester_mode = "CONF:TESTER_MODE NST_RX";
								}
								else {
												tmp_tester_mode = "CONF:TESTER_MODE NST_MFG";
								}
								query_remote_cmd(tmp_tester_mode, (ushort)num);

								// Each block below sends only when its control is visible, so the
								// panel layout for the current mode decides which parameters go
								// out; a hidden control's value is never sent.
								if (NUM_MFG_TX_POW.Visible == true) {
												// The prefix comes from a Module1 member passed to
												// new string(...), not from a literal. The command
												// is built as prefix, space, control text.
												query_remote_cmd(new string(Module1.lora_conf_rf_pow) + " " + NUM_MFG_TX_POW.Text, (ushort)num);
								}


								if (NUM_MFG_FREQ.Visible == true) {
												query_remote_cmd(new string(Module1.lora_conf_rf_freq) + " " + NUM_MFG_FREQ.Text, (ushort)num);
								}
								if (NUM_MFG_PATHLOSS.Visible == true) {
												query_remote_cmd(new string(Module1.lora_conf_rf_pathloss) + " " + NUM_MFG_PATHLOSS.Text, (ushort)num);
								}

								// The panel's visibility gates all three receive-gain commands
								// together: initial gain, warning timeout (a decimal Value, not
								// Text) and AGC.
								if (PN_NST_RX_INIT_GAIN.Visible == true) {
												query_remote_cmd("CONF:RF:RX_GAIN " + CB_NST_INIT_RX_G.Text, (ushort)num);
												query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + NUM_NST_RX_GAIN_WARN_TO.Value, (ushort)num);
												query_remote_cmd("CONF:RF:RX_AGC " + CB_RX_AGC.Text, (ushort)num);
								}



								if (CB_MFG_SIG_MODE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":MODE" + " " + CB_MFG_SIG_MODE.Text, (ushort)num);
								}
								if (CB_MFG_NETWORT.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":NETWORK" + " " + CB_MFG_NETWORT.Text, (ushort)num);
								}


								if (CB_NST_TX_POL.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":TX_POLARITY" + " " + CB_NST_TX_POL.Text, (ushort)num);
								}

								if (CB_NST_RX_POL.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":RX_POLARITY" + " " + CB_NST_RX_POL.Text, (ushort)num);
								}



								if (CB_MFG_SF.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":SF" + " " + CB_MFG_SF.Text, (ushort)num);
								}

								if (CB_MFG_BW.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":BW" + " " + CB_MFG_BW.Text, (ushort)num);
								}

								if (CB_NST_CR.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":CR" + " " + CB_NST_CR.Text, (ushort)num);
								}

								if (NUM_NST_FSK_FM_DEV.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":FM_DEVIATION" + " " + NUM_NST_FSK_FM_DEV.Text, (ushort)num);
								}

								if (NUM_NST_FSK_DATARATE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":DATA_RATE" + " " + NUM_NST_FSK_DATARATE.Text, (ushort)num);
								}




								if (NUM_NST_FSK_SWORD_SIZE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":SYNC_WORD_SIZE" + " " + NUM_NST_FSK_SWORD_SIZE.Text, (ushort)num);
								}

								if (TB_NST_FSK_SWORD.Visible == true) {
												// "0x" is prepended here, so text "12AB" becomes
												// "CONF:NST:TX:SYNC_WORD 0x12AB" in SG mode.
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":SYNC_WORD 0x" + TB_NST_FSK_SWORD.Text, (ushort)num);
								}





								if (NUM_MFG_TIME_OUT.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":CW_TEST_INTERVAL" + " " + NUM_MFG_TIME_OUT.Text, (ushort)num);
								}
								if (NUM_MFG_PRE_SIZE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PREAMBLE_SIZE" + " " + NUM_MFG_PRE_SIZE.Text, (ushort)num);
								}
								if (NUM_MFG_PACKETS_NUM.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":REPEAT_NUM" + " " + NUM_MFG_PACKETS_NUM.Text, (ushort)num);
								}
								if (NUM_MFG_TX_INTV.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PACKET_INTERVAL" + " " + NUM_MFG_TX_INTV.Text, (ushort)num);
								}

								if (NUM_MFG_PL_SIZE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PAYLOAD_SIZE" + " " + NUM_MFG_PL_SIZE.Text, (ushort)num);
								}
								if (TB_MFG_PAYLOAD.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PAYLOAD" + " " + TB_MFG_PAYLOAD.Text, (ushort)num);
								}

								if (NUM_MFG_PER_CRI.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PER_CRITERIA" + " " + NUM_MFG_PER_CRI.Text, (ushort)num);
								}
								if (NUM_MFG_POW_UCRI.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":POW_CRITERIA_UPPER" + " " + NUM_MFG_POW_UCRI.Text, (ushort)num);
								}
								if (NUM_MFG_POW_DCRI.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":POW_CRITERIA_LOWER" + " " + NUM_MFG_POW_DCRI.Text, (ushort)num);
								}

								if (NUM_MFG_TO.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":TIME_OUT" + " " + NUM_MFG_TO.Text, (ushort)num);
								}

								// Reuses the PREAMBLE_SIZE command; if this control and
								// NUM_MFG_PRE_SIZE are both visible, this value is sent second.
								if (NUM_NST_SA_PRE_SIZE.Visible == true) {
												query_remote_cmd("CONF:NST:" + tmp_txrx + ":PREAMBLE_SIZE" + " " + NUM_NST_SA_PRE_SIZE.Text, (ushort)num);
								}



								// Cleanup lives inside the gate, matching popup_wait_win, which
								// also only ran when the gate passed. Both run buttons are reset
								// to white and the flag is cleared.
								remov_wait_win();
								BT_RUN_UTIL_NST.BackColor = Color.White;
								BT_RUN_UTIL_MFG.BackColor = Color.White;
								Module1.gChangedNstParmas_Flag = 0;
				}
				return;
				}
		}

		/// <summary>
		/// Has no connection or change-flag check of its own. It opens the wait window and runs a
		/// fixed order: tester mode, a 1000 ms pause, region, version and class, test-mode switch,
		/// keys, the region channel plan, link and Class B settings, RF power, gain and offsets,
		/// channel frequencies, RX2, activation parameters, then the wait window is closed and the
		/// thread sleeps 500 ms.
		/// </summary>
		private unsafe void send_prot_cmds_ato_params() {
checked
				{
				short num = default(short);

				decimal var;
				string as_freq_ofs;
				string tmp_CB_MFG_SIG_MODE_text_PROT = null;

				popup_wait_win();

				num = 3000;
				// DUT type is tested as END, then GATEWAY, then NON. The NON branch also needs a
				// nonzero connection flag. END and GATEWAY pass 30000 as the second argument, NST
				// modes pass 3000. If no branch matches, no tester-mode command is sent.
				if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
								query_remote_cmd("CONF:TESTER_MODE EDT", 30000);
				}
				else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) {
								query_remote_cmd("CONF:TESTER_MODE GWT", 30000);
				}
				else if (LB_CFG_DUT_TYPE.Text.Contains("NON") == true && Module1.gRWC5020_IsConnected != 0) {
								// Unlike send_nst_cmds_ato_params, MFG needs "MFG" in the text
								// here; text matching none of SG, SA or MFG sends no mode command.
								if (CB_NST_TRX.Text.Contains("SG")) {
												query_remote_cmd("CONF:TESTER_MODE NST_TX", 3000);
								}
								else if (CB_NST_TRX.Text.Contains("SA")) {
												query_remote_cmd("CONF:TESTER_MODE NST_RX", 3000);
								}
								else if (CB_NST_TRX.Text.Contains("MFG")) {
												query_remote_cmd("CONF:TESTER_MODE NST_MFG", 3000);
								}

				}

				// This pause runs whether or not a mode command was sent.
				Module1.Sleep(1000);


				query_remote_cmd("CONF:PROTOCOL:REGION" + " " + LB_CFG_REGION.Text, (ushort)num);
				// "LoRaWAN" is joined to the combo text with no space, e.g. "1.0.3" gives
				// "CONF:PROTOCOL:PROTOCOL_VER LoRaWAN1.0.3".
				query_remote_cmd("CONF:PROTOCOL:PROTOCOL_VER" + " " + "LoRaWAN" + CB_LORAWAN_VER.Text, (ushort)num);

				// If the class text contains none of "Class A", "Class B" or "Class C", no class
				// command is sent.
				if (LB_CFG_CLASS.Text.Contains("Class A")) {
								query_remote_cmd("CONF:PROTOCOL:CLASS A", (ushort)num);
				}
				else if (LB_CFG_CLASS.Text.Contains("Class B")) {
								query_remote_cmd("CONF:PROTOCOL:CLASS B", (ushort)num);
				}
				else if (LB_CFG_CLASS.Text.Contains("Class C")) {
								query_remote_cmd("CONF:PROTOCOL:CLASS C", (ushort)num);
				}


				// Uses send_remote_cmd rather than query_remote_cmd. The command is only sent for
				// END DUTs while the checkbox is visible; the checked state picks the on or off
				// command stored in Module1.
				if (LB_CFG_DUT_TYPE.Text.Contains("END") && CK_TEST_MODE_WHEN_ACTIVATE.Visible == true) {
								if (CK_TEST_MODE_WHEN_ACTIVATE.Checked == true) {
												send_remote_cmd(Module1.lora_conf_prot_set_test_mode_on, (ushort)num);
								}
								else {
												send_remote_cmd(Module1.lora_conf_prot_set_test_mode_off, (ushort)num);
								}
				}




				// Key commands go out after protocol settings and before the channel plan, with
				// the same 3000 argument.
				send_keys_command((ushort)num);



				// End-device regions are matched by Contains in the order US/AU, CN/KR, AS, and
				// anything else. CN sends operator, then ICA channel mode or CN470 plan depending
				// on the operator text, then channel group. KR and the fallback send channel mask
				// 0 as "0x" plus NUM_PERF_CH_MASK.Text.
				if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) {
								if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU")) {
												query_remote_cmd("CONF:RF:CH_GROUP" + " " + CB_RF_CHGRP.Text, (ushort)num);
												Module1.Sleep(100);
								}
								else if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KR")) {
												query_remote_cmd("CONF:PROTOCOL:OPERATOR" + " " + LB_CFG_LORA_OP.Text, (ushort)num);
												Module1.Sleep(100);

												if (LB_CFG_REGION.Text.Contains("CN")) {
																if (LB_CFG_LORA_OP.Text.Contains("ICA")) {
																				query_remote_cmd("CONF:RF:ICA_CH_MODE" + " " + CB_CLAA_MODE.Text, (ushort)num);
																				Module1.Sleep(100);
																}
																else {
																				query_remote_cmd("CONF:RF:CN470_CH_PLAN" + " " + LB_CN_AS_CH_PLAN.Text, (ushort)num);
																}
																query_remote_cmd("CONF:RF:CH_GROUP" + " " + CB_RF_CHGRP.Text, (ushort)num);
																Module1.Sleep(100);
												}
												else {
																query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, (ushort)num);
																Module1.Sleep(100);
												}
								}
								else if (LB_CFG_REGION.Text.Contains("AS")) {
												query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, (ushort)num);
												Module1.Sleep(100);

												// For versions "1.0.2" and "1.0.3" the AS923 channel
												// group is skipped and the frequency offset is
												// forced to "0". Any other version text sends
												// CB_AS_CH_MODE and NUM_AS_FREQ_OFS.Text.
												if (LB_CFG_LORA_VER.Text.Contains("1.0.2") == false
																&& LB_CFG_LORA_VER.Text.Contains("1.0.3") == false) {
																query_remote_cmd("CONF:RF:AS923_CH_GROUP" + " " + CB_AS_CH_MODE.Text, (ushort)num);
												}

												if (LB_CFG_LORA_VER.Text.Contains("1.0.2") == false
											&& LB_CFG_LORA_VER.Text.Contains("1.0.3") == false) {
																as_freq_ofs = NUM_AS_FREQ_OFS.Text;
												}
												else {
																as_freq_ofs = "0";
												}

												query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET" + " " + as_freq_ofs, (ushort)num);
								}
								else {
												query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, (ushort)num);
												Module1.Sleep(100);
								}
				}
				else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) {
								// Gateway masks are sent as decimal Values with no "0x" prefix,
								// unlike the end-device path. US/AU sends masks 0..4. CN sends
								// masks 0..5 plus operator, and the CN470 plan only when the
								// operator text contains "LoRaWAN". KR sends only the operator.
								// Other regions send nothing here.
								if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU")) {
												query_remote_cmd("CONF:RF:CH_MASK_0" + " " + NUM_RF_CH_MASK_0.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_1" + " " + NUM_RF_CH_MASK_1.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_2" + " " + NUM_RF_CH_MASK_2.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_3" + " " + NUM_RF_CH_MASK_3.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_4" + " " + NUM_RF_CH_MASK_4.Value, (ushort)num);
								}
								else if (LB_CFG_REGION.Text.Contains("CN")) {
												query_remote_cmd("CONF:RF:CH_MASK_0" + " " + NUM_RF_CH_MASK_0.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_1" + " " + NUM_RF_CH_MASK_1.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_2" + " " + NUM_RF_CH_MASK_2.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_3" + " " + NUM_RF_CH_MASK_3.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_4" + " " + NUM_RF_CH_MASK_4.Value, (ushort)num);
												query_remote_cmd("CONF:RF:CH_MASK_5" + " " + NUM_RF_CH_MASK_5.Value, (ushort)num);
												query_remote_cmd("CONF:PROTOCOL:OPERATOR" + " " + LB_CFG_LORA_OP.Text, (ushort)num);

												if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN")) {
																query_remote_cmd("CONF:RF:CN470_CH_PLAN" + " " + LB_CN_AS_CH_PLAN.Text, (ushort)num);
												}
								}
								else if (LB_CFG_REGION.Text.Contains("KR")) {
												query_remote_cmd("CONF:PROTOCOL:OPERATOR" + " " + LB_CFG_LORA_OP.Text, (ushort)num);
								}
								else if (LB_CFG_REGION.Text.Contains("AS")) {
												// Same version rule as the end-device AS branch,
												// without the channel-mask command.
												if (LB_CFG_LORA_VER.Text.Contains("1.0.2") == false
																&& LB_CFG_LORA_VER.Text.Contains("1.0.3") == false) {

																query_remote_cmd("CONF:RF:AS923_CH_GROUP" + " " + CB_AS_CH_MODE.Text, (ushort)num);
												}

												if (LB_CFG_LORA_VER.Text.Contains("1.0.2") == false
																&& LB_CFG_LORA_VER.Text.Contains("1.0.3") == false) {
																as_freq_ofs = NUM_AS_FREQ_OFS.Text;
												}
												else {
																as_freq_ofs = "0";
												}

												query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET" + " " + as_freq_ofs, (ushort)num);
								}

				}

				// Runs for every DUT type, after the region-specific block.
				send_gwt_abp_chmask_list_cmd();

				query_remote_cmd("CONF:PROTOCOL:NETWORK" + " " + CB_PROT_NW_TYPE.Text, (ushort)num);
				query_remote_cmd("CONF:PROTOCOL:ADR" + " " + CB_PROT_ADR_ONOFF.Text, (ushort)num);
				query_remote_cmd("CONF:PROTOCOL:MAC_RSP_FIELD" + " " + CB_PROT_MAC_RSP_FLD.Text, (ushort)num);


				if (CB_PROT_MAC_RSP_SLOT.Visible == true) {
								query_remote_cmd("CONF:PROTOCOL:MAC_RSP_SLOT" + " " + CB_PROT_MAC_RSP_SLOT.Text, (ushort)num);
				}

				// Gated on CB_PROT_MAC_RSP_SLOT's visibility, so DOWNLINK_SLOT and MAC_RSP_SLOT
				// are sent together or not at all.
				if (CB_PROT_MAC_RSP_SLOT.Visible == true) {
								query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT" + " " + CB_PROT_DL_SLOT.Text, (ushort)num);
				}

				// Only the exact, case-sensitive text "NONE" passes unchanged; any other value X
				// is sent as "X_DOWN". The same command can be sent again at the Class B step
				// further down.
				if (CB_CLB_PERIOD_DOWN.Visible == true) {
								if (!CB_CLB_PERIOD_DOWN.Text.Equals("NONE")) {
												tmp_CB_MFG_SIG_MODE_text_PROT = CB_CLB_PERIOD_DOWN.Text + "_DOWN";
								}
								else {
												tmp_CB_MFG_SIG_MODE_text_PROT = CB_CLB_PERIOD_DOWN.Text;
								}
								query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK" + " " + tmp_CB_MFG_SIG_MODE_text_PROT, (ushort)num);
				}


				if (LB_CFG_DUT_TYPE.Text.Contains("GATE")) {
								query_remote_cmd("CONF:PROTOCOL:UPLINK_DR" + " " + CB_PROT_GWT_UL_DR.Text, (ushort)num);
				}

				if (CB_GWT_UL_PERIODIC.Visible == true) {
								query_remote_cmd("CONF:PROTOCOL:PERIODIC_UPLINK" + " " + CB_GWT_UL_PERIODIC.Text, (ushort)num);
				}
				if (NUM_GWT_UL_INTEVAL.Visible == true) {
								query_remote_cmd("CONF:LINK:MAC_INTERVAL" + " " + NUM_GWT_UL_INTEVAL.Text, (ushort)num);
				}
				if (NUM_GWT_UL_FPORT.Visible == true) {
								query_remote_cmd("CONF:LINK:FPORT" + " " + NUM_GWT_UL_FPORT.Text, (ushort)num);
				}


				if (NUM_GWT_UL_PL_SIZE.Visible == true) {
								query_remote_cmd("CONF:LINK:PAYLOAD_SIZE" + " " + NUM_GWT_UL_PL_SIZE.Text, (ushort)num);
				}
				// When the payload box is hidden but the periodic-uplink text contains LINK_CHECK
				// or DL_COUNTER, MAC_INTERVAL is sent from NUM_GWT_UL_INTEVAL.Text even if that
				// control is hidden.
				if (TB_GW_PERIODIC_UL_PAYLOAD.Visible == true) {
								query_remote_cmd("CONF:LINK:PAYLOAD" + " " + TB_GW_PERIODIC_UL_PAYLOAD.Text, (ushort)num);
				}
				else if (CB_GWT_UL_PERIODIC.Text.Contains("LINK_CHECK") || CB_GWT_UL_PERIODIC.Text.Contains("DL_COUNTER")) {
								query_remote_cmd("CONF:LINK:MAC_INTERVAL" + " " + NUM_GWT_UL_INTEVAL.Text, (ushort)num);
				}


				if (PN_UL_DWELL_T.Visible == true) {
								query_remote_cmd("CONF:PROTOCOL:UL_DWELL_TIME" + " " + CB_UL_DWELL_T.Text, (ushort)num);
				}

				if (PN_DL_DWELL_T.Visible == true) {
								query_remote_cmd("CONF:PROTOCOL:DL_DWELL_TIME" + " " + CB_DL_DWELL_T.Text, (ushort)num);
				}


				// Inside Class B, ping periodicity goes only to gateways and position and offsets
				// only to END DUTs. Beacon and ping frequency and data rate are sent for every DUT
				// type.
				if (LB_CFG_CLASS.Text.Contains("Class B")) {
								if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) {
												query_remote_cmd("CONF:PROTOCOL:PING_PERIODICITY" + " " + NUM_PROT_BEACON_PING_PERI.Value, (ushort)num);
								}

								if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
												query_remote_cmd("CONF:PROTOCOL:LATITUDE" + " " + NUM_PROT_BEACON_LAT.Value, (ushort)num);
								}

								if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
												query_remote_cmd("CONF:PROTOCOL:LONGITUDE" + " " + NUM_PROT_BEACON_LON.Value, (ushort)num);
								}

								if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
												query_remote_cmd("CONF:PROTOCOL:BEACON_TIME_OFFSET" + " " + NUM_PROT_BEACON_TOFFSET.Value, (ushort)num);
								}

								if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
												query_remote_cmd("CONF:PROTOCOL:PING_TIME_OFFSET" + " " + NUM_PROT_PING_TOFFSET.Value, (ushort)num);
								}

								query_remote_cmd("CONF:RF:BEACON_FREQ" + " " + NUM_PROT_BEACON_FREQ.Value, (ushort)num);
								query_remote_cmd("CONF:RF:BEACON_DR" + " " + CB_PROT_BEACON_DR.Text, (ushort)num);


								query_remote_cmd("CONF:RF:PING_FREQ" + " " + NUM_CFG_PING_FREQ.Value, (ushort)num);
								query_remote_cmd("CONF:RF:PING_DR" + " " + CB_PROT_BEACON_PING_DR.Text, (ushort)num);
				}


				// RF:FREQ is sent only while the utility tab shows its MFG or NST sub-tab, using
				// NUM_MFG_FREQ.Value.
				if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL
								&& (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)) {
								query_remote_cmd("CONF:RF:FREQ" + " " + NUM_MFG_FREQ.Value, (ushort)num);
				}


				query_remote_cmd("CONF:RF:TX_POW" + " " + NUM_RF_TX_POW.Value, (ushort)num);
				query_remote_cmd("CONF:RF:RX_GAIN" + " " + CB_RX_INIT_GAIN.Text, (ushort)num);
				query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO" + " " + NUM_RX_GAIN_WARN_TO.Value, (ushort)num);

				// On the certification tab all three offsets are skipped, whatever their panels
				// show.
				if (TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI) {
								if (PN_SYSCLK_OFS.Visible == true) {
												query_remote_cmd("CONF:RF:SYSCLK_OFFSET" + " " + NUM_RF_SYSCLK_OFFSET.Value, (ushort)num);
								}
								if (PN_FREQ_OFS.Visible == true) {
												query_remote_cmd("CONF:RF:FREQ_OFFSET" + " " + NUM_RF_FREQ_OFFSET.Value, (ushort)num);
								}
								if (PN_TIME_OFS.Visible == true) {
												query_remote_cmd("CONF:RF:TIME_OFFSET" + " " + NUM_RF_TIME_OFFSET.Value, (ushort)num);
								}
				}
				query_remote_cmd("CONF:RF:PATH_LOSS" + " " + NUM_RF_PATHLOSS.Value, (ushort)num);

				send_vari_freq_ch_cmd();


				// The RX2 frequency is read from a label's text, not an input control.
				query_remote_cmd("CONF:PROTOCOL:RX2_FREQ" + " " + LB_RF_CH_INFO_RX2_FREQ.Text, (ushort)num);
				query_remote_cmd("CONF:PROTOCOL:RX2_DR" + " " + CB_CFG_RX2_DR.Text, (ushort)num);


				// For END DUTs the PC time is pushed first. Only OTAA adds network id,
				// "0x"-prefixed device address, RX1 offset, a second RX2_DR from CB_PROT_RX2_DR
				// and the receive delay. Link margin and gateway count are sent for both OTAA and
				// ABP.
				if (LB_CFG_DUT_TYPE.Text.Contains("END")) {
								system_sync_pc_time_to_equip();

								if (CB_OTAA_ABP.Text.Contains("OTAA")) {
												query_remote_cmd("CONF:PROTOCOL:NET_ID" + " " + NUM_PROT_NET_ID.Value, (ushort)num);
												query_remote_cmd("CONF:PROTOCOL:DEV_ADDR 0x" + TB_KEY_VALUE_DEV_ADDR.Text, (ushort)num);


												var = NUM_PROT_RX1_DR_OFS.Value;
												query_remote_cmd("CONF:PROTOCOL:RX1_DR_OFFSET" + " " + var, (ushort)num);
												query_remote_cmd("CONF:PROTOCOL:RX2_DR" + " " + CB_PROT_RX2_DR.Text, (ushort)num);
												decimal rx_delay = NUM_PROT_RX_DLY.Value;
												query_remote_cmd("CONF:PROTOCOL:RECEIVE_DELAY" + " " + rx_delay, (ushort)num);
								}


								decimal link_margin = NUM_LINK_MARGIN.Value;
								query_remote_cmd("CONF:PROTOCOL:LINK_MARGIN" + " " + link_margin, (ushort)num);

								decimal gateway_cnt = NUM_GATEWAY_CNT.Value;
								query_remote_cmd("CONF:PROTOCOL:GATEWAY_CNT" + " " + gateway_cnt, (ushort)num);
				}
				else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) {
								decimal battery = NUM_PROT_MAC_RSP_BAT.Value;
								query_remote_cmd("CONF:PROTOCOL:BATTERY" + " " + battery, (ushort)num);

								var = NUM_PROT_MAC_RSP_SNR_MARGIN.Value;
								query_remote_cmd("CONF:PROTOCOL:SNR_MARGIN" + " " + var, (ushort)num);
				}

				// Sent for Class B whether or not CB_CLB_PERIOD_DOWN is visible, using the same
				// NONE/_DOWN rule as above.
				if (LB_CFG_CLASS.Text.Contains("Class B")) {
								if (!CB_CLB_PERIOD_DOWN.Text.Equals("NONE")) {
												tmp_CB_MFG_SIG_MODE_text_PROT = CB_CLB_PERIOD_DOWN.Text + "_DOWN";
								}
								else {
												tmp_CB_MFG_SIG_MODE_text_PROT = CB_CLB_PERIOD_DOWN.Text;
								}
								query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK" + " " + tmp_CB_MFG_SIG_MODE_text_PROT, (ushort)num);
				}

				query_remote_cmd("CONF:LINK:MIC_ERR_DISPLAY" + " " + CB_PROT_MIC_ERR_DISP.Text, (ushort)num);



				remov_wait_win();
				// Blocks the calling thread for 500 ms after the wait window is removed.
				Thread.Sleep(500);

				return;
				}
		}

		/// <summary>
		/// Saves protocol parameters to the ini unless the DUT name is "NONE", then acts only while
		/// connected. On the utility tab, a sub-tab whose title contains "FUOTA" gets the full
		/// protocol set; otherwise the NST set is sent only if the change flag is 1. On other tabs
		/// the instrument's activation status is read, and the protocol set is resent only when the
		/// reply contains "NO". The wait window opened here wraps the one each builder opens.
		/// </summary>
		private void sync_param_btw_pc_2_rwc5020() {
checked
				{
				string text = null;

				popup_wait_win();
				if (!PrjData.DutName.Equals("NONE")) {
								save_ini_prot_params();
				}

				if (Module1.gRWC5020_IsConnected != 0) {
								if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL) {
												// The sub-tab is matched by its visible title text,
												// not by object identity as on the main tab.
												if (TAB_UTIL_SUB.SelectedTab.Text.Contains("FUOTA")) {
																send_prot_cmds_ato_params();
												}
												else if (Module1.gChangedNstParmas_Flag == 1) {
																send_nst_cmds_ato_params();
												}
								}
								else {
												text = "";
												// This reply decides everything on non-utility tabs;
												// a reply without "NO" sends nothing.
												text = query_remote_cmd("READ:LINK:ACTIVATION_STATUS?", 3000);
												if (text.Contains("NO")) {
																send_prot_cmds_ato_params();
												}
								}
				}
				remov_wait_win();
				}
		}

		/// <summary>
		/// Saves the ini parameters the same way and hides the configuration window; no instrument
		/// commands are sent from this handler.
		/// </summary>
		private void BT_SYNC_TO_RWC5020A_Click(object sender, EventArgs e) {
checked
				{
				if (!PrjData.DutName.Equals("NONE")) {
								save_ini_prot_params();
				}
				set_config_win_invisible();
				}
		}

		/// <summary>
		/// All eight channel-mask checkbox handlers do the same thing: while
		/// Module1.gTargetMask_ck_en is 1 they call set_target_mask_ck_enables_n_value_set(0, 0);
		/// any other value makes the change a no-op.
		/// </summary>
		private void CK_UL_CH_MASK_P_0_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_1_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_2_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_3_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_4_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_5_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_6_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

		private void CK_UL_CH_MASK_P_7_CheckedChanged(object sender, EventArgs e) {
checked
				{
				if (Module1.gTargetMask_ck_en == 1) {
								set_target_mask_ck_enables_n_value_set(0, 0);
				}
				}
		}

    }
}
