/*
 * Drives the LoRa configuration window: it picks which operator, channel-plan and key panels are
 * shown, stacks the visible key panels, and lets pop-up panels be dragged by their title bars.
 * Channel-group choices are kept per region, plan and mode in static Module1 fields.
 * save_claa_mode_idx writes the CB_RF_CHGRP index into the field that matches the current labels,
 * and claa_ica_mode_changed_event reads that field back into the combo. The drag handlers share
 * Module1.myPanelMouseDownLocation: MouseDown records the press point and MouseMove hands the
 * offset to move_pop_win. setup_key_box_pos lays out the OTAA and ABP key rows according to DUT
 * type and LoRaWAN version, then resizes their containers.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Puts the remembered channel group for the current CN plan or ICA mode back into
        /// CB_RF_CHGRP, clears the setting flag, saves the index and rebuilds the CN470 channel
        /// list.
        /// </summary>
        private void claa_ica_mode_changed_event()
        {
            // A flag of 1 makes the whole call a no-op and leaves the flag at 1. Any value other
            // than 0 or 1 still restores the group but skips the perf-tab refresh, and is then
            // cleared to 0.
            if (Module1.gSetting_Ch_Group == 1)
            {
                return;
            }

            // Each chain of Contains tests stops at the first match. A plan text that contained
            // both "20M_A" and "26M_A" would use the 20M_A field.
            if (LB_CN_AS_CH_PLAN.Text.Contains("LoRa") == true)
            {
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gCnChGrp20A);
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gCnChGrp20B);
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gCnChGrp26A);
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gCnChGrp26B);
                }                    
            }
            else if (LB_CFG_LORA_OP.Text.Contains("ICA") == true)
            {
                // The ICA mode index is recorded before the text test, so gICAMode follows the
                // combo even when the mode text contains neither INTER nor SAME.
                Module1.gICAMode = CB_CLAA_MODE.SelectedIndex;

                // INTER is tested before SAME, so a mode text containing both restores the
                // inter-group index.
                if (CB_CLAA_MODE.Text.Contains("INTER") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gIcaChGrpInter);
                }
                else if (CB_CLAA_MODE.Text.Contains("SAME") == true)
                {
                    set_cb_idx(CB_RF_CHGRP, Module1.gIcaChGrpSame);
                }
            }

            // The perf-tab item display is refreshed only on the normal path, where the flag was 0
            // on entry.
            if (Module1.gSetting_Ch_Group == 0)
            {
                sel_perf_test_item_display_in_perftab(5);
            }

            // The flag is reset so that the next call is not skipped or treated as a special case.
            Module1.gSetting_Ch_Group = 0;

            // Writes the combo's current index back through save_claa_mode_idx. That method also
            // needs the region label to contain "CN" and picks its branch from LB_CFG_LORA_OP, not
            // from the plan label.
            save_claa_mode_idx();

            // The channel list is rebuilt last, after the group combo and the Module1 fields have
            // been updated.
            update_ch_list_cn470();
        }

        /// <summary>
        /// Stores CB_RF_CHGRP's index in exactly one Module1 field, chosen by region, operator and
        /// plan or mode text. Example: region "CN", operator "LoRa", plan "26M_B" and combo index 3
        /// give gCnChGrp26B = 3. If no substring matches, no group field changes, although the ICA
        /// branch still updates gICAMode.
        /// </summary>
        private void save_claa_mode_idx()
        {
            if (LB_CFG_REGION.Text.Contains("CN") == true)
            {
                if (LB_CFG_LORA_OP.Text.Contains("LoRa") == true)
                {
                    if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") == true)
                    {
                        Module1.gCnChGrp20A = CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B") == true)
                    {
                        Module1.gCnChGrp20B = CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A") == true)
                    {
                        Module1.gCnChGrp26A = CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B") == true)
                    {
                        Module1.gCnChGrp26B = CB_RF_CHGRP.SelectedIndex;
                    }
                }
                else if (LB_CFG_LORA_OP.Text.Contains("ICA") == true)
                {
                    Module1.gICAMode = CB_CLAA_MODE.SelectedIndex;

                    if (CB_CLAA_MODE.Text.Contains("INTER") == true)
                    {
                        Module1.gIcaChGrpInter = CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (CB_CLAA_MODE.Text.Contains("SAME") == true)
                    {
                        Module1.gIcaChGrpSame = CB_RF_CHGRP.SelectedIndex;
                    }
                }
            }
        }


        /// <summary>
        /// Stores the newly selected channel group for the current region, then refreshes the
        /// region's channel list. Example: region "US915" with index 2 selected sets gUsChGrpA = 2.
        /// US is tested before AU and CN. Regions matching none of them still get the list refresh.
        /// </summary>
        private void CB_RF_CHGRP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the text back to black on every selection change, whatever colour the combo had
            // before.
            CB_RF_CHGRP.ForeColor = Color.Black;

            if (LB_CFG_REGION.Text.Contains("US") == true)
            {
                Module1.gUsChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AU") == true)
            {
                Module1.gAuChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("CN") == true)
            {
                save_claa_mode_idx();                
            }

            update_ch_list_ato_region_in_cfg_win();
        }



        /// <summary>
        /// Hides the four optional panels first and then re-shows only those the current region,
        /// version and operator call for, so a panel from the previous region is never left
        /// showing. Along the way it copies the operator and mode combo indexes into the region's
        /// Module1 fields.
        /// </summary>
        private void set_op_params_vis_in_cfg_win()
        {
            PN_CLAA_MODE.Visible = false;
            PN_RF_CN_RXC_INFO.Visible = false;
            LB_CFG_AS_F_OFS.Visible = false;
            PN_CN_AS_CH.Visible = false;

            if (LB_CFG_REGION.Text.Contains("KR") == true)
            {
                Module1.gKoreaOp = CB_OPERATOR.SelectedIndex;
            }     
            else if (LB_CFG_REGION.Text.Contains("AS") == true)
            {
                Module1.gAsOp = CB_OPERATOR.SelectedIndex;
                Module1.gAsChMd = CB_AS_CH_MODE.SelectedIndex;

                // The offset label and the CN/AS channel panel appear only when the version text
                // contains neither "1.0.2" nor "1.0.3". For example, "1.1" shows both and "1.0.3"
                // hides both.
                LB_CFG_AS_F_OFS.Visible = (!LB_CFG_LORA_VER.Text.Contains("1.0.2") && !LB_CFG_LORA_VER.Text.Contains("1.0.3")) ? true : false;
                PN_CN_AS_CH.Visible = (!LB_CFG_LORA_VER.Text.Contains("1.0.2") && !LB_CFG_LORA_VER.Text.Contains("1.0.3")) ? true : false;
            }
            else if (LB_CFG_REGION.Text.Contains("CN") == true)
            {
                Module1.gChinaOp = CB_OPERATOR.SelectedIndex;

                Module1.gCnChPlan = CB_CN_CH_PLAN.SelectedIndex;

                // The CN RX info panel depends only on the operator text containing "CLAA",
                // whatever the version.
                PN_RF_CN_RXC_INFO.Visible = (LB_CFG_LORA_OP.Text.Contains("CLAA") == true) ? true : false;

                // Both conditions must hold: version 1.0.2 or 1.0.3 and a CLAA operator. Version
                // "1.0.3" with CLAA shows the panel, while "1.1" with CLAA hides it.
                PN_CLAA_MODE.Visible = (((LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3")) == true)
                    && (LB_CFG_LORA_OP.Text.Contains("CLAA") == true)) ? true : false;


                // For CN, the channel panel needs a version other than 1.0.2 or 1.0.3 and an
                // operator text containing "LoRa".
                PN_CN_AS_CH.Visible = (!LB_CFG_LORA_VER.Text.Contains("1.0.2") && !LB_CFG_LORA_VER.Text.Contains("1.0.3")
                        && LB_CFG_LORA_OP.Text.Contains("LoRa")) ? true : false;
                
            }

            // Runs after the operator and plan indexes are stored, so the channel group is saved
            // under the field for the now-current labels.
            save_claa_mode_idx();
        }



        /// <summary>
        /// Updates panel visibility and the Module1 operator indexes first. It then rebuilds the
        /// China channel-mode group list, the variable frequencies, the channel list and the status
        /// bar, and re-lays out the window only after every panel's visibility for this operator is
        /// settled.
        /// </summary>
        private void CB_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_op_params_vis_in_cfg_win();

            setup_china_ch_mode_group_list_ato_op_in_cfg_win();
            load_variable_freq_in_cfg_win();
            update_ch_list_ato_region_in_cfg_win();
            set_config_display_status_bar();
            setup_cfg_win_params_and_pos();
        }



        /// <summary>
        /// Forwards the click to the template menu item's handler with the same sender and
        /// arguments.
        /// </summary>
        private void BT_MAKE_DUT_CTRL_TEMPLATE_Click(object sender, EventArgs e)
        {
            makeTempleteToolStripMenuItem_Click(sender, e);
        }

        private void BT_DUT_CTRL_HELP_Click(object sender, EventArgs e)
        {

        }



   

        /// <summary>
        /// Moves a panel by the distance the mouse has travelled since the press point recorded in
        /// Module1.myPanelMouseDownLocation. The title bar moves with the panel, so the offset
        /// stays relative. Example: panel at (100,50), press at (10,5), mouse now at (25,8) gives
        /// (115,53). A move that would leave the form's outer size is dropped, not clamped. Y may
        /// be 0, but X must be greater than 0.
        /// </summary>
        private void move_pop_win(MouseEventArgs e, System.Windows.Forms.Panel PN)
        {
            int destX;
            int destY;

            destX = PN.Location.X + (e.X - Module1.myPanelMouseDownLocation.X);
            destY = PN.Location.Y + (e.Y - Module1.myPanelMouseDownLocation.Y);

            // Both upper bounds are strict, measured against this.Size (the form's outer size)
            // minus the panel's size.
            if ((destY >= 0) && (destY < (this.Size.Height - PN.Size.Height)) &&  (destX > 0) && (destX < (this.Size.Width - PN.Size.Width)))
            {
                Point newLocation = new Point(destX, destY);

                PN.Location = newLocation;
            }
        }

        /// <summary>
        /// Records the press point only for the left button. The one shared field serves every
        /// draggable title bar, so only one drag is tracked at a time.
        /// </summary>
        private void panel44_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel44_MouseMove(object sender, MouseEventArgs e)
        {
            // Module1.Sleep(10) runs on every mouse move before the button check, so it happens
            // even when nothing is being dragged.
            Module1.Sleep(10);

            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_DUT_CMD);
            }
        }

        /// <summary>
        /// Same press-point capture as the other title bars, used to drag the performance test
        /// config panel.
        /// </summary>
        private void PN_CONFIG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_CONFIG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);

            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_PERF_TEST_CONFIG);
            }
        }

        /// <summary>
        /// Press-point capture for dragging the DUT port config panel.
        /// </summary>
        private void PN_DUT_PORT_CFG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_DUT_PORT_CFG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);

            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_DUT_PORT_CFG);
            }
        }

        /// <summary>
        /// Press-point capture for dragging the chamber port config panel.
        /// </summary>
        private void PN_CHAMBER_PORT_CFG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_CHAMBER_PORT_CFG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);

            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_CHAMBER_PORT_CFG);
            }
        }

        /// <summary>
        /// Only when the DUT type contains "GATEWAY", fills the three pairs of indicator labels
        /// with "LoRaWAN " plus the version and the uppercased class. Example: version "1.0.3" and
        /// class "class a" give "LoRaWAN 1.0.3" and "CLASS A".
        /// </summary>
        private void setup_gwt_mac_cmd_text()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") == true)
            {
                LB_GWT_MAC_RESET_INDI_1.Text = ("LoRaWAN " + CB_LORAWAN_VER.Text);
                LB_GWT_MAC_DEV_MD_INDI_1.Text = (LB_CFG_CLASS.Text.ToUpper());
                LB_GWT_MAC_RESET_INDI_2.Text = ("LoRaWAN " + CB_LORAWAN_VER.Text);
                LB_GWT_MAC_DEV_MD_INDI_2.Text = (LB_CFG_CLASS.Text.ToUpper());
                LB_GWT_MAC_RESET_INDI_3.Text = ("LoRaWAN " + CB_LORAWAN_VER.Text);
                LB_GWT_MAC_DEV_MD_INDI_3.Text = (LB_CFG_CLASS.Text.ToUpper());
            }
        }

        /// <summary>
        /// Only hides the chamber port panel and changes no stored settings.
        /// </summary>
        private void BT_CLOSE_CHAMBER_PORT_WIN_Click(object sender, EventArgs e)
        {
            PN_CHAMBER_PORT_CFG.Visible = false;
        }


        /// <summary>
        /// A class change on the perf tab only updates which ping-slot image is visible.
        /// </summary>
        private void CB_PERF_TEST_CLASS_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_class_b_ping_slot_img_vis();
        }



        private void setup_key_box_pos()
        {
            // The Class B group is hidden on every layout pass, for any DUT type.
            GR_PROT_PARM_CLASS_B.Visible = false;

            int count = 0;
            int cnt_in_otaa = 0;

            int cnt_in_abp = 0;

            // The activation-condition panel appears for any DUT type containing "END". The key
            // layout branch below needs the longer text "END DEVICE".
            PN_PROT_PARAM_ED_ACT_COND.Visible = (LB_CFG_DUT_TYPE.Text.Contains("END") == true) ? true : false;

            // Every key text box is disabled first and is enabled again only if its panel is
            // stacked in the branch taken, so hidden keys never stay editable.
            TB_KEY_VALUE_APP.Enabled = false;
            TB_KEY_VALUE_NWK.Enabled = false;
            TB_KEY_VALUE_DEV_EUI.Enabled = false;
            TB_KEY_VALUE_APP_EUI.Enabled = false;
            TB_KEY_VALUE_JOIN_EUI.Enabled = false;

            TB_KEY_VALUE_DEV_ADDR.Enabled = false;
            TB_KEY_VALUE_APPS.Enabled = false;
            TB_KEY_VALUE_NWKS.Enabled = false;
            TB_KEY_VALUE_FNWKS.Enabled = false;
            TB_KEY_VALUE_SNWKS.Enabled = false;
            TB_KEY_VALUE_NWKSE.Enabled = false;

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") == true)
            {
                // LoRaWAN 1.0.x end device: a single FCNT counter, with the AFCNT controls hidden
                // and the counter row moved down to y=12.
                if (CB_LORAWAN_VER.Text.Contains("1.0.") == true)
                {
                    LB_FCNT_TITLE.Text = "FCNT";

                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;

                    LB_FCNT_TITLE.Location = new Point(2, 12);
                    RBT_NFCNT_EN.Location = new Point(44, 12);

                    PN_APP_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;
                    PN_NWKS_KEY.Visible = true;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;

                    count = 0;
                    // Rows are stacked in the order of these if-blocks, at y = count*22+6.
                    // Example: APP_KEY, DEV_EUI and APP_EUI land at 6, 28 and 50, giving
                    // cnt_in_otaa = 3. In WinForms, reading Visible also reflects the parents, so
                    // if the containing window is hidden these checks see false and no rows are
                    // stacked.
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = (true);
                        PN_APP_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        // EUI boxes are editable only while CK_EUI_YES is checked. The key boxes
                        // are always enabled once their panel is shown.
                        TB_KEY_VALUE_DEV_EUI.Enabled = (CK_EUI_YES.Checked);
                        PN_DEV_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APP_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_APP_EUI.Enabled = (CK_EUI_YES.Checked);
                        PN_APP_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = (true);
                        PN_NWK_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = (true);
                        PN_JOIN_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_otaa = count;


                    // The ABP stack restarts at row 0. This branch does not set PN_DEV_ADDR's
                    // visibility, so it keeps whatever it had. With it visible, DEV_ADDR, APPS and
                    // NWKS give three rows.
                    count = 0;
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = (true);
                        PN_DEV_ADDR.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = (true);
                        PN_APPS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = (true);
                        PN_NWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = (true);
                        PN_FNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = (true);
                        PN_SNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_abp = count;
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1") == true)
                {
                    LB_AFCNT_TITLE.Visible = true;
                    RBT_AFCNT_EN.Visible = true;

                    LB_FCNT_TITLE.Location = new Point(2, 2);
                    RBT_NFCNT_EN.Location = new Point(44, 2);

                    LB_FCNT_TITLE.Text = "NFCNT";

                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    count = 0;
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = (true);
                        PN_NWK_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = (true);
                        PN_APP_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = (CK_EUI_YES.Checked);
                        PN_DEV_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = (CK_EUI_YES.Checked);
                        PN_JOIN_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    // For 1.1, OTAA has four rows (NWK, APP, DEV_EUI, JOIN_EUI) at y 6, 28, 50 and
                    // 72.
                    cnt_in_otaa = count;

                    count = 0;
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = (true);
                        PN_DEV_ADDR.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = (true);
                        PN_FNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = (true);
                        PN_SNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWKSE_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = (true);
                        PN_NWKSE_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = (true);
                        PN_APPS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    // For 1.1, ABP has five rows: DEV_ADDR, FNWKS, SNWKS, NWKSE and APPS.
                    cnt_in_abp = count;
                }

                // Container height allows 20 pixels per row plus 20 for OTAA or 15 for ABP.
                // Example: 4 OTAA rows give 100 and 5 ABP rows give 115.
                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, cnt_in_otaa * 20 + 20); ;
                PN_ABP.Size = new Size(PN_ABP.Size.Width, cnt_in_abp * 20 + 15);
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") == true)
            {
                // A gateway always uses the single FCNT layout. Its EUI boxes are enabled
                // regardless of CK_EUI_YES, and DEV_ADDR is made visible explicitly.
                LB_AFCNT_TITLE.Visible = false;
                RBT_AFCNT_EN.Visible = false;

                LB_FCNT_TITLE.Location = new Point(2, 12);
                RBT_NFCNT_EN.Location = new Point(44, 12);

                LB_FCNT_TITLE.Text = "FCNT";

                if (CB_LORAWAN_VER.Text.Contains("1.0.") == true)
                {
                    PN_APP_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;
                    PN_NWKS_KEY.Visible = true;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    count = 0;
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = (true);
                        PN_APP_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = (true);
                        PN_DEV_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APP_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_APP_EUI.Enabled = (true);
                        PN_APP_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = (true);
                        PN_NWK_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = (true);
                        PN_JOIN_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_otaa = count;

                    count = 0;
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = (true);
                        PN_DEV_ADDR.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = (true);
                        PN_NWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = (true);
                        PN_FNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = (true);
                        PN_SNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = (true);
                        PN_APPS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_abp = count;
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1") == true)
                {
                    // The 1.1 gateway case repeats the single-counter settings already applied
                    // above, so it keeps the FCNT row at y=12 without AFCNT.
                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;

                    LB_FCNT_TITLE.Location = new Point(2, 12);
                    RBT_NFCNT_EN.Location = new Point(44, 12);

                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    count = 0;
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = (true);
                        PN_NWK_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = (true);
                        PN_APP_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = (true);
                        PN_DEV_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = (true);
                        PN_JOIN_EUI.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_otaa = count;

                    count = 0;
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = (true);
                        PN_DEV_ADDR.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = (true);
                        PN_FNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = (true);
                        PN_SNWKS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_NWKSE_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = (true);
                        PN_NWKSE_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = (true);
                        PN_APPS_KEY.Location = new Point(0, count * 22 + 6);
                        count = count + 1;
                    }
                    cnt_in_abp = count;
                }

                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, cnt_in_otaa * 20 + 20); ;
                PN_ABP.Size = new Size(PN_ABP.Size.Width, cnt_in_abp * 20 + 15);
            }
            else
            {
                // For any other DUT type only the AFCNT panel is hidden. No key rows are stacked
                // and the OTAA and ABP heights are left as they were.
                PN_AFCNT.Visible = false;
                LB_FCNT_TITLE.Text = "FCNT";
            }

            // Channel-group configuration is disabled only when the DUT type contains
            // "NON-SIGNAL".
            GRB_US_CHGRP_CONFIG.Enabled = (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL") == true) ? false : true;

            // The OTAA and ABP panels are shown for every DUT type, including those that skip the
            // stacking above.
            PN_OTAA.Visible = true;
            PN_ABP.Visible = true;

            // OTAA goes 3 pixels below the activation panel when that panel reports visible,
            // otherwise it takes that panel's Y.
            if (PN_PROT_PARAM_ED_ACT_COND.Visible == true)
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y
                    + PN_PROT_PARAM_ED_ACT_COND.Size.Height + 3);
            }
            else
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y);
            }

            // ABP sits directly under OTAA, and the keys group ends 3 pixels below ABP. Example:
            // OTAA at Y 40 with height 100 puts ABP at 140, and an ABP height of 115 makes the
            // group 258 high.
            PN_ABP.Location = new Point(PN_ABP.Location.X, PN_OTAA.Location.Y + PN_OTAA.Size.Height);

            GR_CONFIG_KEYS.Size = new Size(GR_CONFIG_KEYS.Size.Width, PN_ABP.Location.Y + PN_ABP.Size.Height + 3);
        }

        /// <summary>
        /// Retitles the current-work box for the perf or link-log tab (other tabs keep their text),
        /// then refreshes the window layout, MAC command list, status bar, perf item display and
        /// gateway MAC texts so they reflect the selected LoRaWAN version.
        /// </summary>
        private void change_params_ato_lora_ver()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                TB_CURRENT_WORK.Text = ("PERFORMANCE " + CB_LORAWAN_VER.Text);
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                TB_CURRENT_WORK.Text = ("LINK ANALYZER " + CB_LORAWAN_VER.Text);
            }

            setup_cfg_win_params_and_pos();

            refresh_mac_cmd_list_in_linktab();

            set_config_display_status_bar();

            sel_perf_test_item_display_in_perftab(6);

            setup_gwt_mac_cmd_text();
        }
    }
}
