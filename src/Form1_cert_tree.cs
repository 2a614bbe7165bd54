/*
 * Handles selection, keyboard and check-box events on the form's certification test trees, one
 * tree per region plus the ALL and FUOTA trees. Clicks and key releases pass a node to
 * cert_sel_item_act, or to its EU and ALL variants. That method first saves the parameters of the
 * title that was selected before, then stores the new node's title index, level and index in
 * shared Module1 fields and loads that title's parameters. After that it either rebuilds the
 * summary table for a root node or calls disp_thread for a deeper one. Key presses on + and -
 * expand or collapse a tree, check events go to cert_chk_item_act, and Check_AsCerti_Test_Item
 * maps an AS test name to a Module1 flag.
 */
namespace LoRa
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs when a node is selected in the US, AS, KR, IN, SK or FUOTA tree. It only acts when
        /// a project is open (name not ".\\" or "NONE"), a DUT name is set and not "NONE", and the
        /// DUT combo box has text. Otherwise the call changes nothing. Inside the guard, any
        /// exception is swallowed, so a failure partway through can leave some Module1 fields
        /// updated and others not.
        /// </summary>
        private void cert_sel_item_act(_Certi_t Cert_idx, TreeNode Node)
        {
            // disp_flag ends up as the stored node level of the selected node. Zero (a root node,
            // or a case that sets nothing) picks the summary-table path below.
            int level, index, disp_flag = 0;
            string str_node = null;

            // Node.Level is 0 for a root node and grows by one per nesting step. Index is the
            // node's position among its siblings.
            level = Node.Level;
            index = Node.Index;
            str_node = Node.Name;

            if ((!PrjData.PrjName.Equals(".\\")) && (!PrjData.PrjName.Equals("NONE")) && (PrjData.DutName.Length > 0) && (!PrjData.DutName.Equals("NONE")))
            {
                if (CB_DUT_LIST.Text.Length > 0)
                {
                    try
                    {
                        disp_flag = 0;
                        switch (Cert_idx)
                        {
                            case _Certi_t.CERT_EU:
                                // The save must run before gEuCerti_Title_idx is overwritten
                                // below, because it reads the old title's index. Only titles 3 and
                                // 4 are saved in the EU branch.
                                if ((Module1.gEuCerti_Title_idx == 3) || (Module1.gEuCerti_Title_idx == 4))
                                {
                                    cert_save_eu_test_params(Module1.gEuCerti_Title_idx);
                                }

                                // An empty node name maps to title 0 instead of going through
                                // get_eu_title_idx.
                                if (str_node.Length > 0)
                                {
                                    Module1.gEuCerti_Title_idx = Module1.get_eu_title_idx(str_node);
                                }
                                else
                                {
                                    Module1.gEuCerti_Title_idx = 0;
                                }

                                // For a level-1 node the sibling position replaces the name
                                // lookup. For example, the third child of a root (Index 2) gives
                                // title index 2 whatever its name is.
                                if (level == 1)
                                {
                                    Module1.gEuCerti_Title_idx = index;
                                }

                                // While the EU tree is visible, a level outside 0..5 resets level,
                                // index and title to 0. This sends the call down the summary path.
                                if ((TREE_CERTI_EU_TC.Visible == true) && ((level < 0) || (level > 5)))
                                {
                                    level = 0;
                                    index = 0;
                                    Module1.gEuCerti_Title_idx = 0;
                                }

                                Module1.gEuCerti_NodeLevel = level;
                                Module1.gEuCerti_NodeIndex = index;

                                // Loads parameters for the final title index, which may be the
                                // reset value 0.
                                setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                                disp_flag = Module1.gEuCerti_NodeLevel;
                                break;
                            case _Certi_t.CERT_US:
                                // The US branch saves titles 1, 2 and 6 through 10 before
                                // switching. Unlike EU, it has no empty-name or level-1 override,
                                // so the title comes only from get_us_title_idx.
                                if ((Module1.gUsCerti_Title_idx == 1) || (Module1.gUsCerti_Title_idx == 2) || (Module1.gUsCerti_Title_idx == 6) || (Module1.gUsCerti_Title_idx == 7) || (Module1.gUsCerti_Title_idx == 8) || (Module1.gUsCerti_Title_idx == 9) || (Module1.gUsCerti_Title_idx == 10))
                                {
                                    cert_save_us_test_params(Module1.gUsCerti_Title_idx);
                                }

                                Module1.gUsCerti_Title_idx = Module1.get_us_title_idx(str_node);
                                Module1.gUsCerti_NodeLevel = level;
                                Module1.gUsCerti_NodeIndex = index;
                                
                                setup_us_certi_test_params(Module1.gUsCerti_Title_idx);

                                disp_flag = Module1.gUsCerti_NodeLevel;

                                break;
                            case _Certi_t.CERT_AS:
                                // AS saves titles 3, 15 and 16 before the index is replaced by the
                                // lookup for the new node.
                                if ((Module1.gAsCerti_Title_idx == 3) || (Module1.gAsCerti_Title_idx == 15) || (Module1.gAsCerti_Title_idx == 16))
                                {
                                    cert_save_as_test_params(Module1.gAsCerti_Title_idx);
                                }

                                Module1.gAsCerti_Title_idx = Module1.get_as_title_idx(str_node);
                                Module1.gAsCerti_NodeLevel = level;
                                Module1.gAsCerti_NodeIndex = index;

                                setup_as_certi_test_params(Module1.gAsCerti_Title_idx);
                                disp_flag = Module1.gAsCerti_NodeLevel;
                                break;
                            case _Certi_t.CERT_KR:
                                // KR saves titles 4, 13 and 14. The order is the same as the other
                                // regions: save old, look up new, store level and index, then load
                                // parameters.
                                if ((Module1.gKrCerti_Title_idx == 4) || (Module1.gKrCerti_Title_idx == 13) || (Module1.gKrCerti_Title_idx == 14))
                                {
                                    cert_save_kr_test_params(Module1.gKrCerti_Title_idx);
                                }

                                Module1.gKrCerti_Title_idx = Module1.get_kr_title_idx(str_node);
                                Module1.gKrCerti_NodeLevel = level;
                                Module1.gKrCerti_NodeIndex = index;
                                setup_kr_certi_test_params(Module1.gKrCerti_Title_idx);
                                disp_flag = Module1.gKrCerti_NodeLevel;
                                break;
                            case _Certi_t.CERT_IN:
                                // IN saves titles 2, 10 and 11 before moving to the new node's
                                // title.
                                if ((Module1.gInCerti_Title_idx == 2) || (Module1.gInCerti_Title_idx == 10) || (Module1.gInCerti_Title_idx == 11))
                                {
                                    cert_save_in_test_params(Module1.gInCerti_Title_idx);
                                }

                                Module1.gInCerti_Title_idx = Module1.get_in_title_idx(str_node);
                                Module1.gInCerti_NodeLevel = level;
                                Module1.gInCerti_NodeIndex = index;
                                setup_in_certi_test_params(Module1.gInCerti_Title_idx);
                                disp_flag = Module1.gInCerti_NodeLevel;
                                break;
                            case _Certi_t.CERT_SK:
                                // SK saves titles 17, 18 and 19. Its level is stored in
                                // gSktCerti_NodeLevel, and disp_flag reads back that same field,
                                // while the index goes to gSkCerti_NodeIndex.
                                if ((Module1.gSkCerti_Title_idx == 17) || (Module1.gSkCerti_Title_idx == 18) || (Module1.gSkCerti_Title_idx == 19))
                                {
                                    cert_save_sk_test_params(Module1.gSkCerti_Title_idx);
                                }

                                Module1.gSkCerti_Title_idx = Module1.get_sk_title_idx(str_node);
                                Module1.gSktCerti_NodeLevel = level;
                                Module1.gSkCerti_NodeIndex = index;
                                setup_sk_certi_test_params(Module1.gSkCerti_Title_idx);
                                disp_flag = Module1.gSktCerti_NodeLevel;
                                break;
                            // CERTI_ALL and any unlisted value leave disp_flag at 0, so they fall
                            // through to the summary table for that Cert_idx.
                            case _Certi_t.CERTI_ALL:
                                break;
                            default:
                                break;
                            // FUOTA has no save step. Its parameter text is loaded for an item
                            // index that get_fuota_item_idx derives from the title index and the
                            // node's sibling position.
                            case _Certi_t.CERT_FUOTA:
                                Module1.gFuotaCerti_Title_idx = Module1.get_fuota_title_idx(str_node);
                                Module1.gFuotaCerti_NodeLevel = level;
                                Module1.gFuotaCerti_NodeIndex = index;
                                setup_fuota_certi_test_params_text(Module1.get_fuota_item_idx(Module1.gFuotaCerti_Title_idx, Module1.gFuotaCerti_NodeIndex));
                                disp_flag = Module1.gFuotaCerti_NodeLevel;
                                break;
                        }

                        // A root-level node (level 0) rebuilds the whole certification summary
                        // into richTextBox1 instead of showing a single test. The summary path
                        // then calls Module1.Sleep(1000) before clearing the clipboard, all on the
                        // thread that raised the tree event.
                        if (disp_flag == 0)
                        {
                            create_cert_summary_table(Cert_idx, richTextBox1);
                            Module1.Sleep(1000);
                            disp_flag = 0;
                            // Clipboard.Clear throws when the clipboard can't be opened. That
                            // failure is ignored here so it doesn't reach the outer catch.
                            try
                            {
                                Clipboard.Clear();
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        else
                        {
                            // Any deeper node hands off to disp_thread(0) instead of the summary.
                            disp_thread(0);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Shared KeyDown logic for every tree. Numeric-keypad + expands every node and sets the
        /// tree's button to ▲. Keypad - collapses everything, then re-expands the first root so its
        /// direct children stay visible, and sets the button to ▼. Other keys do nothing. The -
        /// branch expects the tree to have at least one root node.
        /// </summary>
        private void cert_key_down_act(KeyEventArgs e, TreeView TREE, Button BT)
        {
            if (e.KeyCode == Keys.Add)
            {
                BT.Text = "▲";
                TREE.ExpandAll();
            }
            else if (e.KeyCode == Keys.Subtract)
            {
                BT.Text = "▼";
                TREE.CollapseAll();
                TREE.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Releasing a key reselects the tree's SelectedNode, so moving with the arrow keys loads
        /// parameters just as a click does. The - key is excluded, so the collapse done on KeyDown
        /// is not followed by a reselect. Nothing runs while Module1.gAtest_flag is nonzero. EU
        /// uses cert_sel_item_act_eu rather than the shared method.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act_eu(_Certi_t.CERT_EU, TREE_CERTI_EU_TC.SelectedNode);
                }
            }
        }

        /// <summary>
        /// The ALL tree follows the same key-release rule but routes through cert_sel_item_act_all
        /// with CERTI_ALL.
        /// </summary>
        private void TREE_CERTI_ALL_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act_all(_Certi_t.CERTI_ALL, TREE_CERTI_ALL_TC.SelectedNode);
                }
            }
        }

        /// <summary>
        /// The US, AS, KR, SKT and IN key-release handlers below all use the shared
        /// cert_sel_item_act with their own region value and tree.
        /// </summary>
        private void TREE_CERTI_US_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_US, TREE_CERTI_US_TC.SelectedNode);
                }
            }
        }

        private void TREE_CERTI_AS_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_AS, TREE_CERTI_AS_TC.SelectedNode);
                }
            }
        }

        private void TREE_CERTI_KR_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_KR, TREE_CERTI_KR_TC.SelectedNode);
                }
            }
        }

        /// <summary>
        /// The SKT handlers work on TREE_CERTI_SK_TC and pass CERT_SK.
        /// </summary>
        private void TREE_CERTI_SKT_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_SK, TREE_CERTI_SK_TC.SelectedNode);
                }
            }
        }

        private void TREE_CERTI_IN_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_IN, TREE_CERTI_IN_TC.SelectedNode);
                }
            }
        }

        /// <summary>
        /// e.Node is the node that was clicked, which is not necessarily the tree's SelectedNode
        /// when this event fires. After the selection logic runs, the number of selected EU tests
        /// is recounted into gEuCerti SelCnt. Clicks are ignored while gAtest_flag is nonzero.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act_eu(_Certi_t.CERT_EU, e.Node);
                Module1.gEuCertiSelCnt = countup_eu_sel_num_certi_test();
            }
        }

        /// <summary>
        /// Same click flow for the ALL tree: the selection goes through cert_sel_item_act_all, then
        /// the count is stored in gAllCertiSelCnt.
        /// </summary>
        private void TREE_CERTI_ALL_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act_all(_Certi_t.CERTI_ALL, e.Node);
                Module1.gAllCertiSelCnt = countup_all_sel_num_certi_test();
            }
        }

        /// <summary>
        /// Each region's click handler stores its recount in that region's own Module1 counter,
        /// here gUsCertiSelCnt.
        /// </summary>
        private void TREE_CERTI_US_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_US, e.Node);
                Module1.gUsCertiSelCnt = countup_us_sel_num_certi_test();
            }
        }

        private void TREE_CERTI_AS_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_AS, e.Node);
                Module1.gAsCertiSelCnt = countup_as_sel_num_certi_test();
            }
        }

        private void TREE_CERTI_KR_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_KR, e.Node);
                Module1.gKrCertiSelCnt = countup_kr_sel_num_certi_test();
            }
        }

        private void TREE_CERTI_SKT_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_SK, e.Node);
                Module1.gSkCertiSelCnt = countup_sk_sel_num_certi_test();
            }
        }

        private void TREE_CERTI_IN_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_IN, e.Node);
                Module1.gInCertiSelCnt = countup_in_sel_num_certi_test();
            }
        }

        /// <summary>
        /// Each KeyDown handler pairs a tree with its expand/collapse button, so the button arrow
        /// follows the keyboard state. These handlers are not gated by gAtest_flag.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_EU_TC, BT_CERTI_EU_ALL_EXT);
        }

        private void TREE_CERTI_ALL_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_ALL_TC, BT_CERTI_ALL_ALL_EXT);
        }

        private void TREE_CERTI_US_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_US_TC, BT_CERTI_US_ALL_EXT);
        }

        private void TREE_CERTI_AS_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_AS_TC, BT_CERTI_AS_ALL_EXT);
        }

        private void TREE_CERTI_KR_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_KR_TC, BT_CERTI_KR_ALL_EXT);
        }

        private void TREE_CERTI_SKT_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_SK_TC, BT_CERTI_SK_ALL_EXT);
        }

        private void TREE_CERTI_IN_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_IN_TC, BT_CERTI_IN_ALL_EXT);
        }

        /// <summary>
        /// Each AfterCheck handler passes its region, tree and selection-count label to
        /// cert_chk_item_act. Unlike the click and key-release handlers, check changes are not
        /// blocked while gAtest_flag is nonzero.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_EU, e, TREE_CERTI_EU_TC, LB_EU_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_ALL_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_ALL, e, TREE_CERTI_ALL_TC, LB_ALL_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_US_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_US, e, TREE_CERTI_US_TC, LB_US_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_AS_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_AS, e, TREE_CERTI_AS_TC, LB_AS_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_KR_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_KR, e, TREE_CERTI_KR_TC, LB_KR_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_SKT_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_SK, e, TREE_CERTI_SK_TC, LB_SK_CERTI_SEL_NUM);
        }

        private void TREE_CERTI_IN_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_IN, e, TREE_CERTI_IN_TC, LB_IN_CERTI_SEL_NUM);
        }

        /// <summary>
        /// The FUOTA handlers use the tree named TREE_CERTI_FT_TC together with
        /// BT_CERTI_FUOTA_ALL_EXT and LB_FUOTA_CERTI_SEL_NUM.
        /// </summary>
        private void TREE_CERTI_FUOTA_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_FT_TC, BT_CERTI_FUOTA_ALL_EXT);
        }

        private void TREE_CERTI_FUOTA_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (e.KeyCode != Keys.Subtract)
                {
                    cert_sel_item_act(_Certi_t.CERT_FUOTA, TREE_CERTI_FT_TC.SelectedNode);
                }
            }
        }

        private void TREE_CERTI_FUOTA_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERT_FUOTA, e, TREE_CERTI_FT_TC, LB_FUOTA_CERTI_SEL_NUM);
        }

        /// <summary>
        /// Unlike the region trees, a FUOTA click runs the selection but does not store a selection
        /// count afterwards.
        /// </summary>
        private void TREE_CERTI_FUOTA_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                cert_sel_item_act(_Certi_t.CERT_FUOTA, e.Node);
            }
        }

        /// <summary>
        /// Copies a check state into the Module1 flag whose test ID appears anywhere in item.
        /// Matching is by substring in the order listed, so the first ID found wins and a name
        /// containing no listed ID changes nothing. item must not be null, since Contains is called
        /// on it directly. The MarshalAs attribute only affects interop marshaling; ordinary
        /// managed calls pass the bool unchanged.
        /// </summary>
        private void Check_AsCerti_Test_Item(string item, [MarshalAs(UnmanagedType.U1)] bool @checked)
        {
            // For example, a name that contains "CERTI_AS_06_03" skips the earlier tests and sets
            // Module1.CERTI_AS_06_03_CK to the given value.
            if (item.Contains("CERTI_AS_01_01"))
            {
                Module1.CERTI_AS_01_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_02_01"))
            {
                Module1.CERTI_AS_02_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_02_02"))
            {
                Module1.CERTI_AS_02_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_03_01"))
            {
                Module1.CERTI_AS_03_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_04_01"))
            {
                Module1.CERTI_AS_04_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_04_02"))
            {
                Module1.CERTI_AS_04_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_05_01"))
            {
                Module1.CERTI_AS_05_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_05_02"))
            {
                Module1.CERTI_AS_05_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_06_01"))
            {
                Module1.CERTI_AS_06_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_06_02"))
            {
                Module1.CERTI_AS_06_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_06_03"))
            {
                Module1.CERTI_AS_06_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_06_04"))
            {
                Module1.CERTI_AS_06_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_07_01"))
            {
                Module1.CERTI_AS_07_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_07_02"))
            {
                Module1.CERTI_AS_07_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_08_01"))
            {
                Module1.CERTI_AS_08_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_09_01"))
            {
                Module1.CERTI_AS_09_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_10_01"))
            {
                Module1.CERTI_AS_10_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_10_02"))
            {
                Module1.CERTI_AS_10_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_10_03"))
            {
                Module1.CERTI_AS_10_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_10_04"))
            {
                Module1.CERTI_AS_10_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_10_05"))
            {
                Module1.CERTI_AS_10_05_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_11_01"))
            {
                Module1.CERTI_AS_11_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_11_02"))
            {
                Module1.CERTI_AS_11_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_12_01"))
            {
                Module1.CERTI_AS_12_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_12_02"))
            {
                Module1.CERTI_AS_12_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_12_03"))
            {
                Module1.CERTI_AS_12_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_12_04"))
            {
                Module1.CERTI_AS_12_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_12_05"))
            {
                Module1.CERTI_AS_12_05_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_13_01"))
            {
                Module1.CERTI_AS_13_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_14_01"))
            {
                Module1.CERTI_AS_14_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_01"))
            {
                Module1.CERTI_AS_15_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_02"))
            {
                Module1.CERTI_AS_15_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_03"))
            {
                Module1.CERTI_AS_15_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_04"))
            {
                Module1.CERTI_AS_15_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_05"))
            {
                Module1.CERTI_AS_15_05_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_06"))
            {
                Module1.CERTI_AS_15_06_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_07"))
            {
                Module1.CERTI_AS_15_07_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_08"))
            {
                Module1.CERTI_AS_15_08_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_09"))
            {
                Module1.CERTI_AS_15_09_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_10"))
            {
                Module1.CERTI_AS_15_10_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_11"))
            {
                Module1.CERTI_AS_15_11_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_12"))
            {
                Module1.CERTI_AS_15_12_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_13"))
            {
                Module1.CERTI_AS_15_13_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_14"))
            {
                Module1.CERTI_AS_15_14_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_15_15"))
            {
                Module1.CERTI_AS_15_15_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_16_01"))
            {
                Module1.CERTI_AS_16_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_16_02"))
            {
                Module1.CERTI_AS_16_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_16_03"))
            {
                Module1.CERTI_AS_16_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_16_04"))
            {
                Module1.CERTI_AS_16_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_16_05"))
            {
                Module1.CERTI_AS_16_05_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_01"))
            {
                Module1.CERTI_AS_17_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_02"))
            {
                Module1.CERTI_AS_17_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_03"))
            {
                Module1.CERTI_AS_17_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_04"))
            {
                Module1.CERTI_AS_17_04_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_05"))
            {
                Module1.CERTI_AS_17_05_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_06"))
            {
                Module1.CERTI_AS_17_06_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_17_07"))
            {
                Module1.CERTI_AS_17_07_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_18_01"))
            {
                Module1.CERTI_AS_18_01_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_18_02"))
            {
                Module1.CERTI_AS_18_02_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_18_03"))
            {
                Module1.CERTI_AS_18_03_CK = @checked;
            }
            else if (item.Contains("CERTI_AS_18_04"))
            {
                Module1.CERTI_AS_18_04_CK = @checked;
            }
        }
    }
}
