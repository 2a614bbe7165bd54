/*
 * Reacts to user edits in the main form's certification test-case trees, its key and identifier
 * text boxes, and a few panels and command-file buttons. A tree check change goes through
 * TREE_TC_CheckChanged or cert_chk_item_act. Each passes the new state to child nodes and hands it
 * to a per-region Check_*_Test_Item method, then refreshes a count label from the Module1
 * counters; cert_chk_item_act also gates nodes by CK_CERT_ADR, CK_CERT_OPT_DR or region rules.
 * Module1.gAtest_flag picks the label format, and cert_chk_item_act raises Module1.gCertChkChanged
 * while it works. Each key box routes Enter to Module1.add_zero_in_TB, typed characters to
 * Module1.check_only_hex, and key releases and clicks to Module1.disp_pos_ato_TEXT with its own
 * size label. The remaining handlers show or hide panels, run a five-tick about-panel countdown,
 * and save or load the DUT command window as a text file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;

using System.IO;
using System.Security.Principal;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {


        /// <summary>
        /// Handles a check change on one of seven certification trees, matched by control
        /// reference. The node's state goes to its children, the matching region's
        /// Check_*_Test_Item gets the node name and new state, and a count label is refreshed. A
        /// tree matching none of the seven still gets the child propagation, and
        /// Update_cert_selected_nums when Module1.gAtest_flag is not 1.
        /// </summary>
        private void TREE_TC_CheckChanged(TreeView myTree, TreeNode myNode)
        {


            // Leaf nodes skip this, while a parent hands its new Checked value to
            // CheckAllChildNodes. This runs before the per-region call below, so that call comes
            // after the children were given the state.
            if (myNode.Nodes.Count > 0)
            {

                this.CheckAllChildNodes(myNode, myNode.Checked);

            }


            // These are separate ifs rather than else-ifs, so every tree field is compared even
            // after one has matched.
            if (myTree == this.TREE_CERTI_EU_TC)
            {
                Check_EuCerti_Test_Item(myNode.Name, myNode.Checked);

            }

            if (myTree == this.TREE_CERTI_US_TC)
            {
                Check_UsCerti_Test_Item(myNode.Name, myNode.Checked);

            }

            if (myTree == this.TREE_CERTI_AS_TC)
            {
                Check_AsCerti_Test_Item(myNode.Name, myNode.Checked);
            }

            if (myTree == this.TREE_CERTI_KR_TC)
            {
                Check_KrCerti_Test_Item(myNode.Name, myNode.Checked);

            }
            if (myTree == this.TREE_CERTI_IN_TC)
            {
                Check_InCerti_Test_Item(myNode.Name, myNode.Checked);

            }

            if (myTree == this.TREE_CERTI_ALL_TC)
            {
                Check_AllCerti_Test_Item(myNode.Name, myNode.Checked);

            }
            if (myTree == this.TREE_CERTI_FT_TC)
            {
                Check_FuotaCerti_Test_Item(myNode.Name, myNode.Checked);

            }

            // Only the label refresh is guarded. An exception from a recount or from
            // Update_cert_selected_nums ends in a generic "check err" box, and the exception
            // object is not shown.
            try
            {
                // With Module1.gAtest_flag at 1, only the changed tree's selection count is
                // recomputed and stored back into Module1, and its label takes the
                // "Testing:done/selected" form.
                if (Module1.gAtest_flag == 1)
                {
                    if (myTree == this.TREE_CERTI_EU_TC)
                    {
                        Module1.gEuCertiSelCnt = countup_eu_sel_num_certi_test();
                        // Example: with gEuCertiTestingCnt at 3 and the recount returning 12, the
                        // label reads "Testing:3/12". The testing count is only read here and is
                        // not changed.
                        this.LB_EU_CERTI_SEL_NUM.Text = "Testing:" + Module1.gEuCertiTestingCnt.ToString() + "/" + Module1.gEuCertiSelCnt;
                    }

                    if (myTree == this.TREE_CERTI_US_TC)
                    {
                        Module1.gUsCertiSelCnt = countup_us_sel_num_certi_test();
                        this.LB_US_CERTI_SEL_NUM.Text = "Testing:" + Module1.gUsCertiTestingCnt.ToString() + "/" + Module1.gUsCertiSelCnt;
                    }

                    if (myTree == this.TREE_CERTI_AS_TC)
                    {
                        Module1.gAsCertiSelCnt = countup_as_sel_num_certi_test();
                        this.LB_AS_CERTI_SEL_NUM.Text = "Testing:" + Module1.gAsCertiTestingCnt.ToString() + "/" + Module1.gAsCertiSelCnt;
                    }

                    if (myTree == this.TREE_CERTI_KR_TC)
                    {
                        Module1.gKrCertiSelCnt = countup_kr_sel_num_certi_test();
                        this.LB_KR_CERTI_SEL_NUM.Text = "Testing:" + Module1.gKrCertiTestingCnt.ToString() + "/" + Module1.gKrCertiSelCnt;

                    }
                    if (myTree == this.TREE_CERTI_IN_TC)
                    {
                        Module1.gInCertiSelCnt = countup_in_sel_num_certi_test();
                        this.LB_IN_CERTI_SEL_NUM.Text = "Testing:" + Module1.gInCertiTestingCnt.ToString() + "/" + Module1.gInCertiSelCnt;

                    }
                    if (myTree == this.TREE_CERTI_ALL_TC)
                    {
                        Module1.gAllCertiSelCnt = countup_all_sel_num_certi_test();
                        this.LB_ALL_CERTI_SEL_NUM.Text = "Testing:" + Module1.gAllCertiTestingCnt.ToString() + "/" + Module1.gAllCertiSelCnt;

                    }
                    if (myTree == this.TREE_CERTI_FT_TC)
                    {
                        Module1.gFuotaCertiSelCnt = countup_fuota_sel_num_certi_test();
                        this.LB_FUOTA_CERTI_SEL_NUM.Text = "Testing:" + Module1.gFuotaCertiTestingCnt.ToString() + "/" + Module1.gFuotaCertiSelCnt;
                    }
                }
                else
                {
                    // Any value of Module1.gAtest_flag other than 1 leads here, not just 0.
                    Update_cert_selected_nums();
                }

            }

            catch (Exception exptTag)
            {
               MessageBox.Show("check err");

            }
        }


   

        /// <summary>
        /// Shared check handler for one certification tree, chosen by Cert_idx. TREE is the tree to
        /// recolor and LB is the label that receives the counts picked in the switch. Unlike
        /// TREE_TC_CheckChanged, it also covers the SK region and gates nodes against the option
        /// check boxes. It writes LB on every pass that gets past the first guard.
        /// </summary>
        public void cert_chk_item_act(_Certi_t Cert_idx, TreeViewEventArgs e, TreeView TREE, Label LB)
        {

            int selCnt = 0;
            int testCnt = 0;

            string S_orig = "";

            _Certi_t idx;
            // This fixed value is written to NUM_TEXT_ZOOM near the end of the method.
            int v = 1;


            // While Module1.gOpeningDutDataflag is 1, this returns before touching
            // Module1.gCertChkChanged, the counters or the label, so check changes in that state
            // are ignored here.
            if (Module1.gOpeningDutDataflag == 1) return;

            // Set to 1 here and reset to 0 as the last step of the method.
            Module1.gCertChkChanged = 1;

            testCnt = 0;
            selCnt = 0;
            S_orig = "";
            idx = Cert_idx;


            switch (idx)
            {

                case _Certi_t.CERTI_EU:

                    // TreeView reports TreeViewAction.Unknown when Checked is changed from code,
                    // so this block runs only for mouse or keyboard changes. If the Checked
                    // assignments inside it raise the event again, that second pass skips the
                    // block.
                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }

                        // A node whose name contains "5_08" is allowed only while CK_CERT_ADR is
                        // checked. Then it turns black and keeps its state; otherwise it turns
                        // gray and is forced unchecked. Example: the user ticks such a node while
                        // CK_CERT_ADR is clear, and the node ends gray and unchecked.
                        if (e.Node.Name.Contains("5_08"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        // This is the same gating, but on the node text rather than its name, and
                        // with CK_CERT_OPT_DR. A node matching both tests ends unchecked if either
                        // box is clear, and its final color comes from this second test.
                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }


                        // Gating runs before recoloring and before Check_EuCerti_Test_Item, so the
                        // forced unchecked state is what gets reported.
                        set_certi_tested_tree_color(TREE);

                        Check_EuCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }


                    // The count is recomputed outside the Action test, so the label is refreshed
                    // for code-driven changes too.
                    Module1.gEuCertiSelCnt = countup_eu_sel_num_certi_test();

                    testCnt = Module1.gEuCertiTestingCnt;
                    selCnt = Module1.gEuCertiSelCnt;

                    break;

                case _Certi_t.CERTI_US:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }

                        // Contains is a substring test, so a name holding "9_" anywhere, for
                        // instance inside "19_", is gated by CK_CERT_ADR as well.
                        if (e.Node.Name.Contains("9_"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }


                        set_certi_tested_tree_color(TREE);

                        Check_UsCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }


                    Module1.gUsCertiSelCnt = countup_us_sel_num_certi_test();

                    testCnt = Module1.gUsCertiTestingCnt;
                    selCnt = Module1.gUsCertiSelCnt;
                    break;

                case _Certi_t.CERTI_AS:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }


                        // AS, KR, IN and SK repeat the EU steps with their own name markers:
                        // "15_", "17_", "12_" and "10_".
                        if (e.Node.Name.Contains("15_"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }

                        set_certi_tested_tree_color(TREE);

                        Check_AsCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }

                    Module1.gAsCertiSelCnt = countup_as_sel_num_certi_test();

                    testCnt = Module1.gAsCertiTestingCnt;
                    selCnt = Module1.gAsCertiSelCnt;
                    break;

                case _Certi_t.CERTI_KR:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }


                        if (e.Node.Name.Contains("17_"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }


                        set_certi_tested_tree_color(TREE);

                        Check_KrCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }

                    Module1.gKrCertiSelCnt = countup_kr_sel_num_certi_test();

                    testCnt = Module1.gKrCertiTestingCnt;
                    selCnt = Module1.gKrCertiSelCnt;
                    break;


                case _Certi_t.CERTI_IN:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }

                        if (e.Node.Name.Contains("12_"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }

                        set_certi_tested_tree_color(TREE);

                        Check_InCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }

                    Module1.gInCertiSelCnt = countup_in_sel_num_certi_test();

                    testCnt = Module1.gInCertiTestingCnt;
                    selCnt = Module1.gInCertiSelCnt;
                    break;
                // TREE_TC_CheckChanged has no SK branch, so within this form's code shown here, SK
                // selections are counted through this case.
                case _Certi_t.CERTI_SK:

                    if (e.Action != TreeViewAction.Unknown)
                    {
                        if (e.Node.Nodes.Count > 0)
                        {
                            this.CheckAllChildNodes(e.Node, e.Node.Checked);
                        }
                        if (e.Node.Name.Contains("10_"))
                        {
                            e.Node.ForeColor = CK_CERT_ADR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_ADR.Checked == true ? e.Node.Checked : false;
                        }

                        if (e.Node.Text.Contains("Option"))
                        {
                            e.Node.ForeColor = CK_CERT_OPT_DR.Checked == true ? Color.Black : Color.Gray;
                            e.Node.Checked = CK_CERT_OPT_DR.Checked == true ? e.Node.Checked : false;
                        }

                        set_certi_tested_tree_color(TREE);

                        Check_SkCerti_Test_Item(e.Node.Name, e.Node.Checked);
                    }

                    Module1.gSkCertiSelCnt = countup_sk_sel_num_certi_test();
                    testCnt = Module1.gSkCertiTestingCnt;
                    selCnt = Module1.gSkCertiSelCnt;

                    break;
                case _Certi_t.CERTI_ALL:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }

                        bool found_power;
                        found_power = false;

                        // In the ALL tree, recoloring comes first.
                        // Module1.get_disable_item_in_all_certi then decides from the
                        // LB_CFG_REGION text, the node and the CB_OTAA_ABP text whether the node
                        // must be grayed and unchecked. CK_CERT_ADR and CK_CERT_OPT_DR play no
                        // part here.
                        set_certi_tested_tree_color(TREE);

                        found_power = Module1.get_disable_item_in_all_certi(LB_CFG_REGION.Text, e.Node, CB_OTAA_ABP.Text);

                        e.Node.ForeColor = found_power == true ? Color.Gray : e.Node.ForeColor;
                        e.Node.Checked = found_power == true ? false : e.Node.Checked;

                        // A second test unchecks any node that is gray at this point, whether
                        // grayed just above or already gray, so a gray node never stays checked
                        // after a user change.
                        e.Node.Checked = e.Node.ForeColor == Color.Gray ? false : e.Node.Checked;

                        Check_AllCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }

                    Module1.gAllCertiSelCnt = countup_all_sel_num_certi_test();
                    testCnt = Module1.gAllCertiTestingCnt;
                    selCnt = Module1.gAllCertiSelCnt;

                    break;

                // CERTI_FUOTA, like default, leaves testCnt and selCnt at 0, so LB shows
                // "Selected:0" or "Testing:0/0". The FUOTA counters are refreshed in
                // CERTI_FUOTA_TIMING instead.
                case _Certi_t.CERTI_FUOTA:
                    break;

                case _Certi_t.CERTI_FUOTA_TIMING:

                    if (e.Action != TreeViewAction.Unknown)
                    {

                        if (e.Node.Nodes.Count > 0)
                        {

                            this.CheckAllChildNodes(e.Node, e.Node.Checked);

                        }

                        // This case has no ADR or option gating; it only recolors the tree and
                        // reports the change.
                        set_certi_tested_tree_color(TREE);

                        Check_FuotaCerti_Test_Item(e.Node.Name, e.Node.Checked);

                    }

                    Module1.gFuotaCertiSelCnt = countup_fuota_sel_num_certi_test();
                    testCnt = Module1.gFuotaCertiTestingCnt;
                    selCnt = Module1.gFuotaCertiSelCnt;
                    break;
                default:
                    break;
            }

            // With Module1.gAtest_flag at 1, 3 tested of 12 selected shows as "Testing:3/12"; any
            // other flag value shows just "Selected:12".
            if (Module1.gAtest_flag == 1)
            {

                LB.Text = "Testing:" + testCnt.ToString() + "/" + selCnt.ToString();

            }
            else


            {
                LB.Text = "Selected:" + selCnt.ToString();
            }


            // NUM_TEXT_ZOOM is forced to 1 on every pass, and set_text_zoom then gets the value
            // read back, 1.0f. NumericUpDown.Value throws ArgumentOutOfRangeException for a value
            // outside Minimum and Maximum, so 1 must lie within that range.
            Decimal numVal;
            numVal = ((Decimal)v);
            NUM_TEXT_ZOOM.Value = numVal;

            Decimal textVal;
            textVal = this.NUM_TEXT_ZOOM.Value;
            this.set_text_zoom((float)textVal);

            // This is cleared last, after the label and zoom updates. The early return at the top
            // skips both the setting and the clearing.
            Module1.gCertChkChanged = 0;

        }

        /// <summary>
        /// Enter in a key box hands that whole box to Module1.add_zero_in_TB. The other KeyDown
        /// handlers below follow the same pattern, each with its own box.
        /// </summary>
        private void TB_KEY_VALUE_FNWKS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_FNWKS);
            }
        }

        private void TB_KEY_VALUE_SNWKS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_SNWKS);
            }
        }

        private void TB_KEY_VALUE_NWKSE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_NWKSE);
            }
        }

        private void TB_KEY_VALUE_APP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_APP);
            }
        }

        private void TB_KEY_VALUE_DEV_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_DEV_EUI);
            }
        }

        private void TB_KEY_VALUE_APP_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_APP_EUI);
            }
        }

        private void TB_KEY_VALUE_NWK_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_NWK);
            }
        }

        private void TB_KEY_VALUE_JOIN_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_JOIN_EUI);
            }
        }

        private void TB_KEY_VALUE_APPS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_APPS);
            }
        }

        private void TB_KEY_VALUE_NWKS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_NWKS);
            }
        }

        private void TB_KEY_VALUE_DEV_ADDR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(TB_KEY_VALUE_DEV_ADDR);
            }
        }



        /// <summary>
        /// KeyPress fires before the character is inserted, so Module1.check_only_hex gets the
        /// event args and a chance to set e.Handled. Every key box below is wired to it the same
        /// way.
        /// </summary>
        private void TB_KEY_VALUE_APP_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// KeyUp and MouseClick both pass the box and its paired LB_KEY_SIZE label to
        /// Module1.disp_pos_ato_TEXT, so the label is refreshed after keyboard edits and after
        /// clicks alike. Each key box below pairs with its own label in the same way.
        /// </summary>
        private void TB_KEY_VALUE_APP_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APP, this.LB_KEY_SIZE_APP);
        }

        private void TB_KEY_VALUE_APP_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APP, this.LB_KEY_SIZE_APP);
        }

        private void TB_KEY_VALUE_DEV_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_DEV_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_DEV_EUI, this.LB_KEY_SIZE_DEV_EUI);
        }

        private void TB_KEY_VALUE_DEV_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_DEV_EUI, this.LB_KEY_SIZE_DEV_EUI);
        }

        private void TB_KEY_VALUE_APP_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_APP_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APP_EUI, this.LB_KEY_SIZE_APP_EUI);
        }

        private void TB_KEY_VALUE_APP_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APP_EUI, this.LB_KEY_SIZE_APP_EUI);
        }

        private void TB_KEY_VALUE_APPS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_APPS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APPS, this.LB_KEY_SIZE_APPS);
        }

        private void TB_KEY_VALUE_APPS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_APPS, this.LB_KEY_SIZE_APPS);
        }

        private void TB_KEY_VALUE_NWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_NWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWKS, this.LB_KEY_SIZE_NWKS);
        }

        private void TB_KEY_VALUE_NWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWKS, this.LB_KEY_SIZE_NWKS);
        }

        private void TB_KEY_VALUE_NWK_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_NWK_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWK, this.LB_KEY_SIZE_NWK);
        }

        private void TB_KEY_VALUE_NWK_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWK, this.LB_KEY_SIZE_NWK);
        }

        private void TB_KEY_VALUE_JOIN_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_JOIN_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_JOIN_EUI, this.LB_KEY_SIZE_JOIN_EUI);
        }

        private void TB_KEY_VALUE_JOIN_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_JOIN_EUI, this.LB_KEY_SIZE_JOIN_EUI);
        }

        private void TB_KEY_VALUE_FNWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_FNWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_FNWKS, this.LB_KEY_SIZE_FNWKS);
        }

        private void TB_KEY_VALUE_FNWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_FNWKS, this.LB_KEY_SIZE_FNWKS);
        }

        private void TB_KEY_VALUE_SNWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_SNWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_SNWKS, this.LB_KEY_SIZE_SNWKS);
        }

        private void TB_KEY_VALUE_SNWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_SNWKS, this.LB_KEY_SIZE_SNWKS);
        }

        private void TB_KEY_VALUE_NWKSE_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_NWKSE_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWKSE, this.LB_KEY_SIZE_NWKSE);
        }

        private void TB_KEY_VALUE_NWKSE_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_NWKSE, this.LB_KEY_SIZE_NWKSE);
        }

        private void TB_KEY_VALUE_DEV_ADDR_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        private void TB_KEY_VALUE_DEV_ADDR_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_DEV_ADDR, this.LB_KEY_SIZE_DEV_ADDR);
        }

        private void TB_KEY_VALUE_DEV_ADDR_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(this.TB_KEY_VALUE_DEV_ADDR, this.LB_KEY_SIZE_DEV_ADDR);
        }

        /// <summary>
        /// close_my_popup runs first, then the port configuration panel is shown.
        /// PN_CLOSE_DUT_PORT_CFG_MouseClick hides it again.
        /// </summary>
        private void BT_DUT_PORT_OPEN_Click(object sender, EventArgs e)
        {
            close_my_popup();

            PN_DUT_PORT_CFG.Visible = true;

        }

        private void PN_CLOSE_DUT_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            PN_DUT_PORT_CFG.Visible = false;
        }

        /// <summary>
        /// A click inside the about panel hides it at once but leaves timer_face_show running. The
        /// countdown still reaches 0, and then it only stops the timer.
        /// </summary>
        private void PN_FACE_IMG_INSIDE_MouseClick(object sender, MouseEventArgs e)
        {
            PN_FACE_IMG.Visible = false;
        }

        /// <summary>
        /// Each tick lowers Module1.g_face_image_cnt, and the tick that brings it to 0 hides the
        /// panel and stops the timer. While the count is 0, a tick has no effect.
        /// </summary>
        private void timer_face_show_Tick(object sender, EventArgs e)
        {
            if (Module1.g_face_image_cnt != 0)
            {
                Module1.g_face_image_cnt--;
                if (Module1.g_face_image_cnt == 0)
                {
                    PN_FACE_IMG.Visible = false;
                    timer_face_show.Stop();
                    timer_face_show.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Opens the about panel only when Module1.gAtest_flag is 0. Example: the count starts at
        /// 5, so the fifth tick after this hides the panel. Choosing the item again while the panel
        /// is shown puts the count back to 5.
        /// </summary>
        private void aboutApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                PN_FACE_IMG.BringToFront();
                PN_FACE_IMG.Visible = true;
                PN_FACE_IMG.Focus();
                timer_face_show.Enabled = true;
                timer_face_show.Start();
                Module1.g_face_image_cnt = 5;
            }
        }

        /// <summary>
        /// Writes the DUT command window to a text file chosen in a save dialog. When
        /// Module1.gDemoPrjFlag is nonzero, only a message is shown and nothing is written.
        /// Cancelling the dialog leaves TB_DUT_CTRL_FNAME unchanged.
        /// </summary>
        private void BT_DUT_CTRL_FILE_SAVE_Click(object sender, EventArgs e)
        {
            SaveFileDialog SFdlg = null;

            close_my_popup();

            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot run with demo project\n");

            }
            else
            {
                SFdlg = new SaveFileDialog();


                SFdlg.Filter = "txt Files|*.txt";
                SFdlg.Title = "select download file";
                if (SFdlg.ShowDialog() == DialogResult.OK)
                {
                    // RichTextBoxStreamType.PlainText writes the text without RTF formatting. The
                    // chosen path then goes into TB_DUT_CTRL_FNAME, the same box the open handler
                    // fills.
                    RTB_DUT_CMD_WIN.SaveFile(SFdlg.FileName, RichTextBoxStreamType.PlainText);
                    TB_DUT_CTRL_FNAME.Text = SFdlg.FileName;

                }

            }

        }

        /// <summary>
        /// The dialog is prefilled from TB_UTIL_RMT_FNAME.Text, but the chosen path is shown in
        /// TB_DUT_CTRL_FNAME. On cancel or an empty name, nothing changes.
        /// </summary>
        private void BT_DUT_CTRL_FILE_OPEN_Click(object sender, EventArgs e)
        {

            /// RMT command file 을 읽어서 화면에 출력해준다.


            OpenFileDialog OFdlg = null;

            string S_line;

            StreamReader objReader = null;

            S_line = null;

            close_my_popup();

            OFdlg = new OpenFileDialog();

            // DefaultExt adds ".txt" when a name is typed without an extension.
            OFdlg.DefaultExt = "txt";
            OFdlg.Filter = "Command file|*.txt";
            OFdlg.Title = "select a Commands File";
            OFdlg.FileName = TB_UTIL_RMT_FNAME.Text;

            if (OFdlg.ShowDialog() == DialogResult.OK && !OFdlg.FileName.Equals(""))
            {
                objReader = File.OpenText(OFdlg.FileName);

                TB_DUT_CTRL_FNAME.Text = OFdlg.FileName;

                S_line = "";

                int iCnt = 0;
                // Clearing first makes the loaded file replace the window contents rather than
                // extend them.
                RTB_DUT_CMD_WIN.Clear();
                while ((S_line = objReader.ReadLine()) != null)
                {
                    // ReadLine strips line terminators, and each line gets "\n" back. CRLF files
                    // therefore load with LF endings, and the last line always ends with "\n".
                    // Example: a file holding "A\r\nB" loads as "A\nB\n".
                    RTB_DUT_CMD_WIN.Text += S_line + "\n";


                } // end_while

                objReader.Close();
            }

        }




    } // End public class Form1 : System.Windows.Forms.Form

} // end LoRa namespace
