/*
 * Turns the values in three parallel sets of MAC command controls (prefixes MAC_1_, MAC_2_ and
 * MAC_3_) into parameter nodes for the MAC command script tree, and handles that tree's
 * expand/collapse, reorder and run/stop buttons. A run click checks the connection, project, DUT
 * and tree in order, may start logging, then sets the shared Module1 flags (gProgRunningFlag,
 * gRunStat, gAtest_flag) and starts startMacScript on a new worker thread. The worker runs the
 * script through lora_mac_script_auto only when CB_LAN is checked, and sends its UI updates back
 * with BeginInvoke. A stop click clears the same flags and hands the rest to timer_stop_mon.
 * AppendLinkDumpStr writes lines to the dump writer swLaDump when one is open.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Builds the parameter child nodes for one script command. mac_cmd picks the command and
        /// idx picks the control set: 0 for MAC_1_, 1 for MAC_2_, 2 for MAC_3_. Each node's text is
        /// a keyword, a space and the control's current text, for example "RX2_DR " followed by the
        /// RX2 data-rate combo text. It returns null for commands with no parameters, for unknown
        /// commands and for an idx outside 0..2. The one exception is the user-defined fallback at
        /// the end, which can still fill the result.
        /// </summary>
        private TreeNode[] get_edt_mac_cmd_params_tree(int idx, string mac_cmd)
        {
            // Holds the result. It stays null unless a branch below assigns one of the per-command
            // arrays to it.
            TreeNode[] tr_cmd_param = null;

            // There is one local array per command and slot. Only the array for the branch that
            // runs is ever allocated, so at most one of them is non-null after a call.
            TreeNode[] tr_cmd1 = null; TreeNode[] tr_cmd2 = null; TreeNode[] tr_cmd3 = null;
            TreeNode[] tr_cmd4 = null; TreeNode[] tr_cmd5 = null; TreeNode[] tr_cmd6 = null;
            TreeNode[] tr_cmd7 = null; TreeNode[] tr_cmd8 = null; TreeNode[] tr_cmd9 = null;
            TreeNode[] tr_cmd10 = null; TreeNode[] tr_cmd11 = null; TreeNode[] tr_cmd12 = null;
            TreeNode[] tr_cmd13 = null; TreeNode[] tr_cmd14 = null; TreeNode[] tr_cmd15 = null;
            TreeNode[] tr_cmd16 = null; TreeNode[] tr_cmd17 = null; TreeNode[] tr_cmd18 = null;
            TreeNode[] tr_cmd19 = null; TreeNode[] tr_cmd20 = null; TreeNode[] tr_cmd21 = null;
            TreeNode[] tr_cmd22 = null; TreeNode[] tr_cmd23 = null; TreeNode[] tr_cmd24 = null;
            TreeNode[] tr_cmd25 = null; TreeNode[] tr_cmd26 = null; TreeNode[] tr_cmd27 = null;
            TreeNode[] tr_cmd28 = null; TreeNode[] tr_cmd29 = null; TreeNode[] tr_cmd30 = null;
            TreeNode[] tr_cmd31 = null; TreeNode[] tr_cmd32 = null; TreeNode[] tr_cmd33 = null;
            TreeNode[] tr_cmd34 = null; TreeNode[] tr_cmd35 = null; TreeNode[] tr_cmd36 = null;
            TreeNode[] tr_cmd37 = null; TreeNode[] tr_cmd38 = null; TreeNode[] tr_cmd39 = null;
            TreeNode[] tr_cmd40 = null; TreeNode[] tr_cmd41 = null; TreeNode[] tr_cmd42 = null;
            TreeNode[] tr_cmd55 = null; TreeNode[] tr_cmd56 = null;


            // string.Equals(string) is an ordinal, case-sensitive match, so "link_adr_req" matches
            // nothing here. A null mac_cmd throws on this first comparison. The empty branches
            // (DEVICE_STATUS and the *_TM commands with no fields) leave the result null.
            if (mac_cmd.Equals("DEVICE_STATUS"))
            {
            }
            else if (mac_cmd.Equals("LINK_ADR_REQ"))
            {
                // Each command repeats this three-way choice on idx. An idx of 3 or a negative idx
                // skips all three branches and leaves the result null.
                if (idx == 0)
                {
                    // Four nodes in a fixed order: data rate, TX power, NbTrans, then channel
                    // mask. Readers of the tree see them in this order.
                    tr_cmd1 = new TreeNode[4];
                    tr_cmd1[0] = new TreeNode("ADR_DR " + MAC_1_LINKADR_CB_DR.Text);
                    tr_cmd1[1] = new TreeNode("ADR_TX_POW " + MAC_1_LINKADR_NUM_TXPOW.Text);
                    tr_cmd1[2] = new TreeNode("ADR_NB_TRANS " + MAC_1_LINKADR_NUM_NB_TRANS.Text);
                    // Picks the mask keyword by substring search on the data-rate combo text. Any
                    // text containing "250" or "FSK" anywhere selects ADR_CH_MASK_OPT, and every
                    // other text selects ADR_CH_MASK.
                    if (MAC_1_LINKADR_CB_DR.Text.Contains("250") || MAC_1_LINKADR_CB_DR.Text.Contains("FSK"))
                        tr_cmd1[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_1_LINKADR_NUM_CH_MASK.Text);
                    else
                        tr_cmd1[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_1_LINKADR_NUM_CH_MASK.Text);
                    tr_cmd_param = tr_cmd1;
                }
                else if (idx == 1)
                {
                    // Same four nodes and the same mask keyword rule as slot 0, read from the
                    // MAC_2_ controls.
                    tr_cmd2 = new TreeNode[4];
                    tr_cmd2[0] = new TreeNode("ADR_DR " + MAC_2_LINKADR_CB_DR.Text);
                    tr_cmd2[1] = new TreeNode("ADR_TX_POW " + MAC_2_LINKADR_NUM_TXPOW.Text);
                    tr_cmd2[2] = new TreeNode("ADR_NB_TRANS " + MAC_2_LINKADR_NUM_NB_TRANS.Text);
                    if (MAC_2_LINKADR_CB_DR.Text.Contains("250") || MAC_2_LINKADR_CB_DR.Text.Contains("FSK"))
                        tr_cmd2[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_2_LINKADR_NUM_CH_MASK.Text);
                    else
                        tr_cmd2[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_2_LINKADR_NUM_CH_MASK.Text);

                    tr_cmd_param = tr_cmd2;
                }
                else if (idx == 2)
                {
                    // Same layout as slot 0, read from the MAC_3_ controls.
                    tr_cmd3 = new TreeNode[4];
                    tr_cmd3[0] = new TreeNode("ADR_DR " + MAC_3_LINKADR_CB_DR.Text);
                    tr_cmd3[1] = new TreeNode("ADR_TX_POW " + MAC_3_LINKADR_NUM_TXPOW.Text);
                    tr_cmd3[2] = new TreeNode("ADR_NB_TRANS " + MAC_3_LINKADR_NUM_NB_TRANS.Text);
                    if (MAC_3_LINKADR_CB_DR.Text.Contains("250") || MAC_3_LINKADR_CB_DR.Text.Contains("FSK"))
                        tr_cmd3[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_3_LINKADR_NUM_CH_MASK.Text);
                    else
                        tr_cmd3[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_3_LINKADR_NUM_CH_MASK.Text);

                    tr_cmd_param = tr_cmd3;
                }
            }
            else if (mac_cmd.Equals("DUTY_CYCLE"))
            {
                // DUTY_CYCLE has a single node for each slot.
                if (idx == 0)
                {
                    tr_cmd4 = new TreeNode[1];
                    tr_cmd4[0] = new TreeNode("DUTY_CYCLE " + MAC_1_DUTY_CYCLE.Text);
                    tr_cmd_param = tr_cmd4;
                }
                else if (idx == 1)
                {
                    tr_cmd5 = new TreeNode[1];
                    tr_cmd5[0] = new TreeNode("DUTY_CYCLE " + MAC_2_DUTY_CYCLE.Text);
                    tr_cmd_param = tr_cmd5;
                }
                else if (idx == 2)
                {
                    tr_cmd6 = new TreeNode[1];
                    tr_cmd6[0] = new TreeNode("DUTY_CYCLE " + MAC_3_DUTY_CYCLE.Text);
                    tr_cmd_param = tr_cmd6;
                }
            }
            else if (mac_cmd.Equals("RX_PARAM_SETUP"))
            {
                if (idx == 0)
                {
                    // Three nodes in order: RX1 data-rate offset, RX2 frequency, RX2 data rate.
                    // The frequency uses the control's Text, unlike the beacon and ping
                    // frequencies below.
                    tr_cmd7 = new TreeNode[3];
                    tr_cmd7[0] = new TreeNode("RX1_DR_OFFSET " + MAC_1_RXSET_NUM_RX1_DR_OFF.Text);
                    tr_cmd7[1] = new TreeNode("RX2_FREQUENCY " + MAC_1_RXSET_NUM_RX2_FREQ.Text);
                    tr_cmd7[2] = new TreeNode("RX2_DR " + MAC_1_RXSET_CB_RX2_DR.Text);
                    tr_cmd_param = tr_cmd7;
                }
                else if (idx == 1)
                {
                    tr_cmd8 = new TreeNode[3];
                    tr_cmd8[0] = new TreeNode("RX1_DR_OFFSET " + MAC_2_RXSET_NUM_RX1_DR_OFF.Text);
                    tr_cmd8[1] = new TreeNode("RX2_FREQUENCY " + MAC_2_RXSET_NUM_RX2_FREQ.Text);
                    tr_cmd8[2] = new TreeNode("RX2_DR " + MAC_2_RXSET_CB_RX2_DR.Text);
                    tr_cmd_param = tr_cmd8;
                }
                else if (idx == 2)
                {
                    tr_cmd9 = new TreeNode[3];
                    tr_cmd9[0] = new TreeNode("RX1_DR_OFFSET " + MAC_3_RXSET_NUM_RX1_DR_OFF.Text);
                    tr_cmd9[1] = new TreeNode("RX2_FREQUENCY " + MAC_3_RXSET_NUM_RX2_FREQ.Text);
                    tr_cmd9[2] = new TreeNode("RX2_DR " + MAC_3_RXSET_CB_RX2_DR.Text);
                    tr_cmd_param = tr_cmd9;
                }
            }
            else if (mac_cmd.Equals("TX_PARAM_SETUP"))
            {
                if (idx == 0)
                {
                    // Three nodes: maximum EIRP, then uplink and downlink dwell-time settings,
                    // each taken from the combo text.
                    tr_cmd10 = new TreeNode[3];
                    tr_cmd10[0] = new TreeNode("MAX_EIRP " + MAC_1_CB_MAX_EIRP.Text);
                    tr_cmd10[1] = new TreeNode("UL_TIME " + MAC_1_TXSET_CB_UL_TIME.Text);
                    tr_cmd10[2] = new TreeNode("DL_TIME " + MAC_1_TXSET_CB_DL_TIME.Text);
                    tr_cmd_param = tr_cmd10;
                }
                else if (idx == 1)
                {
                    tr_cmd11 = new TreeNode[3];
                    tr_cmd11[0] = new TreeNode("MAX_EIRP " + MAC_2_CB_MAX_EIRP.Text);
                    tr_cmd11[1] = new TreeNode("UL_TIME " + MAC_2_TXSET_CB_UL_TIME.Text);
                    tr_cmd11[2] = new TreeNode("DL_TIME " + MAC_2_TXSET_CB_DL_TIME.Text);
                    tr_cmd_param = tr_cmd11;
                }
                else if (idx == 2)
                {
                    tr_cmd12 = new TreeNode[3];
                    tr_cmd12[0] = new TreeNode("MAX_EIRP " + MAC_3_CB_MAX_EIRP.Text);
                    tr_cmd12[1] = new TreeNode("UL_TIME " + MAC_3_TXSET_CB_UL_TIME.Text);
                    tr_cmd12[2] = new TreeNode("DL_TIME " + MAC_3_TXSET_CB_DL_TIME.Text);
                    tr_cmd_param = tr_cmd12;
                }
            }
            else if (mac_cmd.Equals("NEW_CHANNEL"))
            {
                if (idx == 0)
                {
                    // Four nodes, with the maximum data rate placed before the minimum. Nothing
                    // here checks that max is at least min.
                    tr_cmd13 = new TreeNode[4];
                    tr_cmd13[0] = new TreeNode("NEW_CH_MODE " + MAC_1_NEWCH_CB_MODE.Text);
                    tr_cmd13[1] = new TreeNode("NEW_CH_INDEX " + MAC_1_NEWCH_NUM_INDEX.Text);
                    tr_cmd13[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_1_NEWCH_NUM_MAX_DR.Text);
                    tr_cmd13[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_1_NEWCH_NUM_MIN_DR.Text);
                    tr_cmd_param = tr_cmd13;
                }
                else if (idx == 1)
                {
                    tr_cmd14 = new TreeNode[4];
                    tr_cmd14[0] = new TreeNode("NEW_CH_MODE " + MAC_2_NEWCH_CB_MODE.Text);
                    tr_cmd14[1] = new TreeNode("NEW_CH_INDEX " + MAC_2_NEWCH_NUM_INDEX.Text);
                    tr_cmd14[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_2_NEWCH_NUM_MAX_DR.Text);
                    tr_cmd14[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_2_NEWCH_NUM_MIN_DR.Text);
                    tr_cmd_param = tr_cmd14;
                }
                else if (idx == 2)
                {
                    tr_cmd15 = new TreeNode[4];
                    tr_cmd15[0] = new TreeNode("NEW_CH_MODE " + MAC_3_NEWCH_CB_MODE.Text);
                    tr_cmd15[1] = new TreeNode("NEW_CH_INDEX " + MAC_3_NEWCH_NUM_INDEX.Text);
                    tr_cmd15[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_3_NEWCH_NUM_MAX_DR.Text);
                    tr_cmd15[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_3_NEWCH_NUM_MIN_DR.Text);
                    tr_cmd_param = tr_cmd15;
                }
            }
            else if (mac_cmd.Equals("RX_TIMING_SETUP"))
            {
                if (idx == 0)
                {
                    // RX_TIMING_SETUP has one node, the receive delay taken from the numeric
                    // control's text.
                    tr_cmd16 = new TreeNode[1];
                    tr_cmd16[0] = new TreeNode("RECEIVE_DELAY " + MAC_1_RXTIME_NUM_DELAY.Text);
                    tr_cmd_param = tr_cmd16;
                }
                else if (idx == 1)
                {
                    tr_cmd17 = new TreeNode[1];
                    tr_cmd17[0] = new TreeNode("RECEIVE_DELAY " + MAC_2_RXTIME_NUM_DELAY.Text);
                    tr_cmd_param = tr_cmd17;
                }
                else if (idx == 2)
                {
                    tr_cmd18 = new TreeNode[1];
                    tr_cmd18[0] = new TreeNode("RECEIVE_DELAY " + MAC_3_RXTIME_NUM_DELAY.Text);
                    tr_cmd_param = tr_cmd18;
                }
            }
            else if (mac_cmd.Equals("DL_CHANNEL"))
            {
                if (idx == 0)
                {
                    // Two nodes: the downlink channel index, then its frequency.
                    tr_cmd19 = new TreeNode[2];
                    tr_cmd19[0] = new TreeNode("DL_CH_INDEX " + MAC_1_DLCH_NUM_INDEX.Text);
                    tr_cmd19[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_1_DLCH_NUM_FREQ.Text);
                    tr_cmd_param = tr_cmd19;
                }
                else if (idx == 1)
                {
                    tr_cmd20 = new TreeNode[2];
                    tr_cmd20[0] = new TreeNode("DL_CH_INDEX " + MAC_2_DLCH_NUM_INDEX.Text);
                    tr_cmd20[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_2_DLCH_NUM_FREQ.Text);
                    tr_cmd_param = tr_cmd20;
                }
                else if (idx == 2)
                {
                    tr_cmd21 = new TreeNode[2];
                    tr_cmd21[0] = new TreeNode("DL_CH_INDEX " + MAC_3_DLCH_NUM_INDEX.Text);
                    tr_cmd21[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_3_DLCH_NUM_FREQ.Text);
                    tr_cmd_param = tr_cmd21;
                }
            }
            else if (mac_cmd.Equals("ACTIVATE_TM"))
            {
            }
            else if (mac_cmd.Equals("DEACTIVATE_TM"))
            {
            }
            else if (mac_cmd.Equals("CONFIRMED_TM"))
            {
            }
            else if (mac_cmd.Equals("UNCONFIRMED_TM"))
            {
            }
            else if (mac_cmd.Equals("ECHO_REQUEST_TM"))
            {
                if (idx == 0)
                {
                    // The length and payload come from two separate controls. Nothing here checks
                    // that the payload matches ECHO_LENGTH, so a mismatch is passed on as it is.
                    tr_cmd22 = new TreeNode[2];
                    tr_cmd22[0] = new TreeNode("ECHO_LENGTH " + MAC_1_ECHO_LEN.Text);
                    tr_cmd22[1] = new TreeNode("ECHO_PAYLOAD " + MAC_1_ECHO_REQ_TB_PAYLOAD.Text);
                    tr_cmd_param = tr_cmd22;
                }
                else if (idx == 1)
                {
                    tr_cmd23 = new TreeNode[2];
                    tr_cmd23[0] = new TreeNode("ECHO_LENGTH " + MAC_2_ECHO_LEN.Text);
                    tr_cmd23[1] = new TreeNode("ECHO_PAYLOAD " + MAC_2_ECHO_REQ_TB_PAYLOAD.Text);
                    tr_cmd_param = tr_cmd23;
                }
                else if (idx == 2)
                {
                    tr_cmd24 = new TreeNode[2];
                    tr_cmd24[0] = new TreeNode("ECHO_LENGTH " + MAC_3_ECHO_LEN.Text);
                    tr_cmd24[1] = new TreeNode("ECHO_PAYLOAD " + MAC_3_ECHO_REQ_TB_PAYLOAD.Text);
                    tr_cmd_param = tr_cmd24;
                }
            }
            else if (mac_cmd.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }
            else if (mac_cmd.Equals("ENABLE_CW_MODE_TM"))
            {
                if (idx == 0)
                {
                    // Three continuous-wave nodes: frequency, power and timeout, in that order.
                    tr_cmd25 = new TreeNode[3];
                    tr_cmd25[0] = new TreeNode("CW_FREQUENCY " + MAC_1_CW_FREQ_NUM.Text);
                    tr_cmd25[1] = new TreeNode("CW_POWER " + MAC_1_CW_POWR_NUM.Text);
                    tr_cmd25[2] = new TreeNode("CW_TIMEOUT " + MAC_1_CW_TOUT_NUM.Text);
                    tr_cmd_param = tr_cmd25;
                }
                else if (idx == 1)
                {
                    tr_cmd26 = new TreeNode[3];
                    tr_cmd26[0] = new TreeNode("CW_FREQUENCY " + MAC_2_CW_FREQ_NUM.Text);
                    tr_cmd26[1] = new TreeNode("CW_POWER " + MAC_2_CW_POWR_NUM.Text);
                    tr_cmd26[2] = new TreeNode("CW_TIMEOUT " + MAC_2_CW_TOUT_NUM.Text);
                    tr_cmd_param = tr_cmd26;
                }
                else if (idx == 2)
                {
                    tr_cmd27 = new TreeNode[3];
                    tr_cmd27[0] = new TreeNode("CW_FREQUENCY " + MAC_3_CW_FREQ_NUM.Text);
                    tr_cmd27[1] = new TreeNode("CW_POWER " + MAC_3_CW_POWR_NUM.Text);
                    tr_cmd27[2] = new TreeNode("CW_TIMEOUT " + MAC_3_CW_TOUT_NUM.Text);
                    tr_cmd_param = tr_cmd27;
                }
            }
            else if (mac_cmd.Equals("BEACON_FREQ"))
            {
                if (idx == 0)
                {
                    tr_cmd28 = new TreeNode[1];
                    // Uses the numeric Value formatted with "F3" instead of Text, so the frequency
                    // always has exactly three decimals. For example 923 becomes "923.000" and
                    // 869.5255 rounds to "869.526". The format follows the current culture, so the
                    // decimal separator can be a comma.
                    tr_cmd28[0] = new TreeNode("BEACON_FREQUENCY " + MAC_1_BEACON_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd28;
                }
                else if (idx == 1)
                {
                    tr_cmd29 = new TreeNode[1];
                    tr_cmd29[0] = new TreeNode("BEACON_FREQUENCY " + MAC_2_BEACON_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd29;
                }
                else if (idx == 2)
                {
                    tr_cmd30 = new TreeNode[1];
                    tr_cmd30[0] = new TreeNode("BEACON_FREQUENCY " + MAC_3_BEACON_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd30;
                }
            }
            else if (mac_cmd.Equals("PING_SLOT_CH_REQ"))
            {
                if (idx == 0)
                {
                    tr_cmd31 = new TreeNode[1];
                    // Same fixed three-decimal formatting as the beacon frequency, applied to the
                    // ping-slot frequency control.
                    tr_cmd31[0] = new TreeNode("PING_FREQUENCY " + MAC_1_PING_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd31;
                }
                else if (idx == 1)
                {
                    tr_cmd32 = new TreeNode[1];
                    tr_cmd32[0] = new TreeNode("PING_FREQUENCY " + MAC_2_PING_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd32;
                }
                else if (idx == 2)
                {
                    tr_cmd33 = new TreeNode[1];
                    tr_cmd33[0] = new TreeNode("PING_FREQUENCY " + MAC_3_PING_FREQ_NUM.Value.ToString("F3"));
                    tr_cmd_param = tr_cmd33;
                }
            }
            else if (mac_cmd.Equals("FORCE_REJOIN_REQ"))
            {
                if (idx == 0)
                {
                    // Four nodes: retry count, period, data rate, then rejoin type. The last two
                    // are combo texts.
                    tr_cmd34 = new TreeNode[4];
                    tr_cmd34[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_1_FORCE_REJOIN_RETRY_NUM.Text);
                    tr_cmd34[1] = new TreeNode("REJOIN_PERIOD " + MAC_1_FORCE_REJOIN_PERIOD_NUM.Text);
                    tr_cmd34[2] = new TreeNode("REJOIN_DR " + MAC_1_FORCE_REJOIN_DR_CB.Text);
                    tr_cmd34[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_1_FORCE_REJOIN_TYPE_CB.Text);
                    tr_cmd_param = tr_cmd34;
                }
                else if (idx == 1)
                {
                    tr_cmd35 = new TreeNode[4];
                    tr_cmd35[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_2_FORCE_REJOIN_RETRY_NUM.Text);
                    tr_cmd35[1] = new TreeNode("REJOIN_PERIOD " + MAC_2_FORCE_REJOIN_PERIOD_NUM.Text);
                    tr_cmd35[2] = new TreeNode("REJOIN_DR " + MAC_2_FORCE_REJOIN_DR_CB.Text);
                    tr_cmd35[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_2_FORCE_REJOIN_TYPE_CB.Text);
                    tr_cmd_param = tr_cmd35;
                }
                else if (idx == 2)
                {
                    tr_cmd36 = new TreeNode[4];
                    tr_cmd36[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_3_FORCE_REJOIN_RETRY_NUM.Text);
                    tr_cmd36[1] = new TreeNode("REJOIN_PERIOD " + MAC_3_FORCE_REJOIN_PERIOD_NUM.Text);
                    tr_cmd36[2] = new TreeNode("REJOIN_DR " + MAC_3_FORCE_REJOIN_DR_CB.Text);
                    tr_cmd36[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_3_FORCE_REJOIN_TYPE_CB.Text);
                    tr_cmd_param = tr_cmd36;
                }
            }
            else if (mac_cmd.Equals("REJOIN_SETUP_REQ"))
            {
                if (idx == 0)
                {
                    // Two nodes: rejoin maximum time, then maximum count.
                    tr_cmd37 = new TreeNode[2];
                    tr_cmd37[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_1_REJOIN_MAX_T_NUM.Text);
                    tr_cmd37[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_1_REJOIN_MAX_CNT_NUM.Text);
                    tr_cmd_param = tr_cmd37;
                }
                else if (idx == 1)
                {
                    tr_cmd38 = new TreeNode[2];
                    tr_cmd38[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_2_REJOIN_MAX_T_NUM.Text);
                    tr_cmd38[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_2_REJOIN_MAX_CNT_NUM.Text);
                    tr_cmd_param = tr_cmd38;
                }
                else if (idx == 2)
                {
                    tr_cmd39 = new TreeNode[2];
                    tr_cmd39[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_3_REJOIN_MAX_T_NUM.Text);
                    tr_cmd39[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_3_REJOIN_MAX_CNT_NUM.Text);
                    tr_cmd_param = tr_cmd39;
                }
            }
            else if (mac_cmd.Equals("ADR_SETUP_REQ"))
            {
                if (idx == 0)
                {
                    // Two nodes: the ADR setup limit, then the delay value.
                    tr_cmd40 = new TreeNode[2];
                    tr_cmd40[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_1_ADR_SETUP_LIMIT_NUM.Text);
                    tr_cmd40[1] = new TreeNode("ADR_DELAY_CM " + MAC_1_ADR_DELAY_CM_NUM.Text);
                    tr_cmd_param = tr_cmd40;
                }
                else if (idx == 1)
                {
                    tr_cmd41 = new TreeNode[2];
                    tr_cmd41[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_2_ADR_SETUP_LIMIT_NUM.Text);
                    tr_cmd41[1] = new TreeNode("ADR_DELAY_CM " + MAC_2_ADR_DELAY_CM_NUM.Text);
                    tr_cmd_param = tr_cmd41;
                }
                else if (idx == 2)
                {
                    tr_cmd42 = new TreeNode[2];
                    tr_cmd42[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_3_ADR_SETUP_LIMIT_NUM.Text);
                    tr_cmd42[1] = new TreeNode("ADR_DELAY_CM " + MAC_3_ADR_DELAY_CM_NUM.Text);
                    tr_cmd_param = tr_cmd42;
                }
            }

            // This fallback is used only when no branch produced nodes, the command is not
            // DEVICE_STATUS, the user-defined box is checked and idx is 0. So slots 1 and 2 never
            // get user-defined nodes. Commands with empty branches such as ACTIVATE_TM also reach
            // this fallback when the box is checked. An unknown mac_cmd reaches it as well.
            if (tr_cmd_param == null && !mac_cmd.Equals("DEVICE_STATUS") && CK_USER_DEFINED_MAC.Checked == true && idx ==0) //fixed for user define command
            {
                // The radio button chooses between two layouts. The FOpts layout has size and
                // payload. The other layout adds FPORT in front. Both read the same size and
                // payload controls.
                if (RB_CMD_FIEDL_FO.Checked == true)
                {
                    tr_cmd55 = new TreeNode[2];
                    tr_cmd55[0] = new TreeNode("FOPTS_SIZE " + MAC_1_USER_NUM_PL_SIZE.Text);
                    tr_cmd55[1] = new TreeNode("FOPTS " + MAC_1_USER_TB_PAYLOAD.Text);
                    tr_cmd_param = tr_cmd55;
                }
                else
                {
                    tr_cmd56 = new TreeNode[3];
                    tr_cmd56[0] = new TreeNode("FPORT " + MAC_1_USER_NUM_FPORT.Text);
                    tr_cmd56[1] = new TreeNode("PAYLOAD_SIZE " + MAC_1_USER_NUM_PL_SIZE.Text);
                    tr_cmd56[2] = new TreeNode("PAYLOAD " + MAC_1_USER_TB_PAYLOAD.Text);
                    tr_cmd_param = tr_cmd56;
                }
            }
            

            // Callers must handle a null return, because the no-parameter commands and an
            // out-of-range idx both end here with nothing built.
            return tr_cmd_param;
        }


        /// <summary>
        /// Toggles the whole script tree. A label of "-" expands every node and flips the label to
        /// "+"; any other label collapses and sets "-". On an empty tree nothing happens and the
        /// label stays as it is.
        /// </summary>
        private void BT_EXT_COL_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {

                if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("-") == true)
                {
                    BT_EXT_COL_MAC_SCRIPT.Text = "+";
                    TREE_MAC_CMD_SCRIPT.ExpandAll();
                }
                else
                {
                    BT_EXT_COL_MAC_SCRIPT.Text = "-";
                    TREE_MAC_CMD_SCRIPT.CollapseAll();
                }
            }
        }

        /// <summary>
        /// Passes 0 with the script tree to Module1.TreeItem_UpDown. The down handler passes 1.
        /// What each code does is decided inside TreeItem_UpDown.
        /// </summary>
        private void BT_TREE_MAC_ITEM_UP_Click(object sender, EventArgs e)
        {
            Module1.TreeItem_UpDown(0, TREE_MAC_CMD_SCRIPT);
        }

        private void BT_TREE_MAC_ITEM_DN_Click(object sender, EventArgs e)
        {
            Module1.TreeItem_UpDown(1, TREE_MAC_CMD_SCRIPT);
        }


        /// <summary>
        /// The button's text holds the run state. "RUN" starts a script, "STOP" requests a stop,
        /// and "Waiting..." is set here while a stop is pending. Any other text passes the checks
        /// and then does nothing.
        /// </summary>
        private void BT_RUN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // While gDisp_thread_flag is 1, the click only shows the wait popup. None of the
            // checks below run.
            if (Module1.gDisp_thread_flag == 1)
                popup_wait_win();
            else
            {

                // The checks run in order: connection, project, DUT name, then a non-empty tree.
                // The first one that fails shows its message and ends the click, so later problems
                // are reported only on a later click.
                if (Module1.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show("Connect RWC5020x First");
                    return;
                }

                if (PrjData.PrjName.Equals("NONE") == true)
                {
                    MessageBox.Show("You have to create or open a Project");
                    return;
                }

                if (PrjData.DutName.Equals("NONE") == true)
                {
                    MessageBox.Show("You have to create a DUT name");
                    return;
                }

                if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
                {
                    MessageBox.Show("No script items");
                    return;
                }


                // Before a run, logging is started through its own click handler when the logging
                // button still reads START. The 1000 ms Sleep then blocks the UI thread for a
                // second, whether or not logging had to be started.
                if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN") == true)
                {
                    if (BT_START_LOGGING.Text.Contains("START"))
                        BT_START_LOGGING_Click(sender, e);
                    Thread.Sleep(1000);
                }

                // The Text is read again here, after the logging handler ran. The flags and the
                // disabled buttons are set before Start so the worker thread sees them from its
                // first step.
                if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN") == true)
                {
                    Module1.gProgRunningFlag = 1;
                    Module1.gRunStat = _run_mode_t.AUTO_RUN;
                    Module1.gAtest_flag = 1;
                    gui_disable_buttons_4_run_script();
                    // Each run creates a new thread object in thr_auto_scrt, replacing the
                    // reference from any earlier run.
                    thr_auto_scrt = new Thread(startMacScript);

                    BT_MAC_SEND.Enabled = false;
                    thr_auto_scrt.Start();

                }
                else if (BT_RUN_MAC_SCRIPT.Text.Equals("STOP") == true)
                {
                    // Stopping does not end the worker thread directly. It clears gProgRunningFlag
                    // and gAtest_flag, disables the button under "Waiting..." so it can't be
                    // clicked again, and starts timer_stop_mon for the rest.
                    Module1.gRunStat = _run_mode_t.AUTO_RUN;
                    BT_RUN_MAC_SCRIPT.Text = "Waiting...";
                    BT_RUN_MAC_SCRIPT.Enabled = false;
                    Module1.gProgRunningFlag = 0;
                    Module1.gAtest_flag = 0;
                    timer_stop_mon.Start();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread started by the run click. All UI changes it makes are queued
        /// to the UI thread with BeginInvoke, so they run after this method has moved on.
        /// </summary>
        private void startMacScript()
        {
            // success is true, so the comparisons below only test whether CB_LAN is checked or the
            // serial port is open.
            bool success = true;

            if (CB_LAN.Checked == success)
            {
                Module1.gAtest_flag = 1;
                Module1.gRunStat = _run_mode_t.AUTO_RUN;
                // Runs the script synchronously on this thread with the argument 3000. The calls
                // after it wait until the script returns.
                lora_mac_script_auto(3000);
                // The progress indicator is hidden on the UI thread. gAtest_flag is then cleared
                // before the stop timer is queued.
                BeginInvoke(new MethodInvoker(() => PRG_CREATING_DOC.Visible = false));
                Module1.gAtest_flag = 0;
                BeginInvoke(new MyInvokeDelegate(timer_stop_mon.Start));     // on the UI thread: Mono runs a timer on the thread that starts it

            }
            else if (serialPort1.IsOpen == success)
            {

            }
            else
            {
                // Reached when CB_LAN is unchecked and the serial port is closed. No script runs,
                // and ScriptAutoTestComplete is queued on the UI thread.
                this.BeginInvoke(new MyInvokeDelegate(ScriptAutoTestComplete));
            }
        }


        /// <summary>
        /// Writes one entry to the link dump. If swLaDump is null, the line is dropped without any
        /// error. A null line throws only while a writer is open, at the Contains call.
        /// </summary>
        public void AppendLinkDumpStr(string line)
        {
            string line_;

            if (swLaDump != null)
            {
                // WriteLine already adds a line terminator. A line with no "\n" in it gets an
                // extra "\n", so "abc" is written as "abc\n" plus the terminator, leaving a blank
                // line. A line with "\n" anywhere in it, even in the middle, gets nothing extra.
                if (line.Contains("\n"))
                    line_ = "";
                else
                    line_ = "\n";

                swLaDump.WriteLine(line + line_);
            }
        }

    }

}
