/*
 * Runs the certification tabs. Each certification value selects one row of controls: tree, count
 * label, RUN button and tab. The other methods reach that row through cert_ctl and map a control
 * back through cert_of. Verdicts stored in the DUT INI colour the trees and fill the summary,
 * using ANSI tables of item names and texts that are built once per tree and kept in cert_tables.
 * prepare_and_run_cert_test checks the preconditions, sets gAtest_flag to 1 and starts the run
 * thread. The lora_certi_*_test_auto_win wrappers call run_cert_items, which walks the checked
 * items, polls the tester and hands every UI change to the form thread with Invoke. Clearing
 * gAtest_flag ends the run after the current item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // C-string item tables of the trees (see cert_item_table)
        private readonly Dictionary<string, IntPtr> cert_tables = new Dictionary<string, IntPtr>();

        // re-apply the selected cert sub tab: its DUT-control option and, on the cert tab, its summary
        private void click_cert_buttons_act()
        {
            // The summary is rebuilt only while the certification main tab is in front; on other
            // tabs only the DUT-control option is refreshed.
            set_cmd_2_dut_certi_visible();
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                show_cert_summary_table();
            }
        }

        // tree, "Selected" label, RUN button and tab of a certification, by _Certi_t
        private Control[] cert_ctl(_Certi_t Cert_idx)
        {
            // The enum value is used as the row index, so these rows, cert_key's suffixes and
            // run_cert_items' test names must all keep the same order. The columns are fixed: 0
            // tree, 1 count label, 2 RUN button, 3 tab page. A new array is built on every call.
            return new Control[][]
            {
                new Control[] { TREE_CERTI_EU_TC, LB_EU_CERTI_SEL_NUM, BT_RUN_EU_CERTI_TEST, TAB_CERTI_EU },
                new Control[] { TREE_CERTI_US_TC, LB_US_CERTI_SEL_NUM, BT_RUN_US_CERTI_TEST, TAB_CERTI_US },
                new Control[] { TREE_CERTI_AS_TC, LB_AS_CERTI_SEL_NUM, BT_RUN_AS_CERTI_TEST, TAB_CERTI_AS },
                new Control[] { TREE_CERTI_KR_TC, LB_KR_CERTI_SEL_NUM, BT_RUN_KR_CERTI_TEST, TAB_CERTI_KR },
                new Control[] { TREE_CERTI_IN_TC, LB_IN_CERTI_SEL_NUM, BT_RUN_IN_CERTI_TEST, TAB_CERTI_IN },
                new Control[] { TREE_CERTI_SK_TC, LB_SK_CERTI_SEL_NUM, BT_RUN_SK_CERTI_TEST, TAB_CERTI_SKT },
                new Control[] { TREE_CERTI_ALL_TC, LB_ALL_CERTI_SEL_NUM, BT_RUN_ALL_CERTI_TEST, TAB_CERTI_ALL },
                new Control[] { TREE_CERTI_FT_TC, LB_FUOTA_CERTI_SEL_NUM, BT_RUN_FUOTA_CERTI_TEST, TAB_UTIL_FUOTA_CERT },
            }[(int)Cert_idx];
        }

        // the certification whose control sits in column col of cert_ctl
        private _Certi_t cert_of(Control ctl, int col)
        {
            // Tries rows 0 to 7 in order and returns the first row whose column col holds this
            // exact control. A control found in no row makes First throw
            // InvalidOperationException. Example: TAB_CERTI_KR in column 3 gives row 3.
            return (_Certi_t)Enumerable.Range(0, 8).First(i => cert_ctl((_Certi_t)i)[col] == ctl);
        }

        // the certification of the tab in front
        private _Certi_t cert_cur()
        {
            // When another main tab is shown, the FUOTA row is assumed, so callers then get
            // TREE_CERTI_FT_TC.
            return (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) ? cert_of(TAB_CERTI_SUB.SelectedTab, 3) : _Certi_t.CERT_FUOTA;
        }

        // section suffix of the DUT INI verdicts (as get_cert_test_result_from_ini reads them)
        private string cert_key(_Certi_t Cert_idx)
        {
            // The ALL row has no fixed suffix: it takes the region label's current text, so its
            // verdicts go to the section of whatever region is configured at that moment. Example:
            // CERT_SK gives "SKT", so set_certi_tested_tree_color reads section
            // TESTED_ITEM_INFO_SKT.
            return new string[] { "EU", "US", "AS", "KR", "IN", "SKT", LB_CFG_REGION.Text, "FUOTA" }[(int)Cert_idx];
        }

        // the items (leaves) of a tree in tree order: item n (from 1) of the index tables is element n - 1
        private IEnumerable<TreeNode> cert_items(TreeNode node)
        {
            // Depth-first and in node order. A node without children is an item at any depth,
            // including one directly under the root. Example: a root with title A (a1, a2) and
            // title B (b1) yields a1, a2, b1, which are numbered 1, 2, 3 in the tables and in
            // run_cert_items.
            return node.Nodes.Cast<TreeNode>().SelectMany(nd => nd.Nodes.Count == 0 ? new[] { nd } : cert_items(nd));
        }

        // C-string table of a tree's items from 1 (0: the root), by text or by name, for the first-commit table helpers
        private unsafe sbyte** cert_item_table(TreeView TREE, bool by_text)
        {
            IntPtr tbl;
            // The cache key joins the tree name and the flag, e.g. "TREE_CERTI_US_TCFalse", so
            // each tree has at most one text table and one name table. Once built, a table does
            // not follow later renaming or re-texting of nodes.
            if (!cert_tables.TryGetValue(TREE.Name + by_text, out tbl))
            {
                // Entry 0 is the root so that item n sits at index n, matching the 1-based loops
                // of find_tested_item_index_by_name and run_cert_items. The table length is the
                // item count plus one, which callers pass as the list length.
                TreeNode[] nodes = new[] { TREE.Nodes[0] }.Concat(cert_items(TREE.Nodes[0])).ToArray();
                tbl = Marshal.AllocHGlobal(IntPtr.Size * nodes.Length);
                for (int i = 0; i < nodes.Length; i++)
                {
                    // Each entry is its own ANSI copy. Names are trimmed so they match the INI
                    // keys and the EXEC:CERT:ITEM argument; texts are kept as shown.
                    Marshal.WriteIntPtr(tbl, i * IntPtr.Size, Marshal.StringToHGlobalAnsi(by_text ? nodes[i].Text : nodes[i].Name.Trim()));
                }
                cert_tables[TREE.Name + by_text] = tbl;
            }
            return (sbyte**)tbl;
        }

        /// <summary>
        /// Compares entries 1 to list_numb - 1 with ordinal string equality and returns the first
        /// match. A result of 0, the root slot, means not found, so searching for the root's own
        /// string also returns 0.
        /// </summary>
        private unsafe int find_tested_item_index_by_name(sbyte** item_name, string name, int list_numb)
        {
            for (int i = 1; i < list_numb; i++)
            {
                if (new string(item_name[i]).Equals(name))
                {
                    return i;
                }
            }
            return 0;
        }

        // without a DUT nothing is tested: empty summary; else the items and titles with their stored verdicts
        private unsafe void create_cert_summary_table(_Certi_t Cert_idx, RichTextBox myRtb)
        {
            myRtb.Clear();
            // DutName "NONE" means no DUT is chosen: the box stays empty and the tree colours are
            // left untouched.
            if (PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            TreeView TREE = (TreeView)cert_ctl(Cert_idx)[0];
            // EU and ALL hand the text table to the table builder; the other certifications hand
            // the name table.
            bool by_text = (Cert_idx == _Certi_t.CERT_EU || Cert_idx == _Certi_t.CERT_ALL);

            // Colours are refreshed first, from the same DUT INI, so the tree agrees with the
            // table that follows.
            set_certi_tested_tree_color(TREE);
            string tb = disp_cert_result_n_make_table(Cert_idx, TREE.Nodes[0], cert_item_table(TREE, by_text), cert_items(TREE.Nodes[0]).Count() + 1, "", 0);
            // The rows are spliced into a minimal RTF document: Calibri at fs22, which is 11 pt
            // because RTF counts half points, with a bold heading of root text and DUT name.
            myRtb.Rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Calibri;}}{\colortbl ;\red0\green0\blue0;}\f0\fs22\b " + TREE.Nodes[0].Text + " : " + PrjData.DutName + @"\b0\par " + tb + @"\pard\par}";
            Module1.set_pass_fail_text_change(myRtb);
        }

        // the stored result of the selected item, or of the items under a selected title
        private unsafe void disp_test_result()
        {
            // The tree is looked up before the tab check; off the certification tab, cert_cur
            // falls back to the FUOTA tree.
            TreeView TREE = (TreeView)cert_ctl(cert_cur())[0];
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                return;
            }
            // With no node selected, nothing is cleared, so the previous result stays in
            // richTextBox1.
            if (TREE.SelectedNode == null)
            {
                return;
            }
            richTextBox1.Clear();
            // Both tables go in, with the item count plus one as their length; the stored results
            // are read from files under DutPath.
            disp_cert_result_in_showbox(richTextBox1, TREE.SelectedNode, PrjData.DutPath + "\\", cert_item_table(TREE, true), cert_item_table(TREE, false), cert_items(TREE.Nodes[0]).Count() + 1);
        }

        // tree colours by the verdicts stored in the DUT (items PASS blue, FAIL red, else black; gray items stay gray);
        // a title is red when one of its items failed, blue when all passed
        private void set_certi_tested_tree_color(TreeView TREE)
        {
            // Column 0 of cert_of maps the tree back to its certification, so this works for any
            // tree in cert_ctl. A new INI object is opened on every call, so it reads what the run
            // thread last saved.
            color_tested_node(TREE.Nodes[0], new myini.INI(PrjData.DutIniName), "TESTED_ITEM_INFO_" + cert_key(cert_of(TREE, 0)));
        }

        private int color_tested_node(TreeNode node, myini.INI ini, string sec)
        {
            int res;
            if (node.Nodes.Count == 0)
            {
                // A missing key yields "NO", which counts as untested (0).
                string line = ini.readINI(sec, node.Name.Trim(), "NO");
                // Contains is used, not equality: any stored line mentioning PASS counts as a
                // pass, and PASS is checked before FAIL.
                res = line.Contains("PASS") ? 1 : line.Contains("FAIL") ? -1 : 0;
            }
            else
            {
                int[] r = node.Nodes.Cast<TreeNode>().Select(nd => color_tested_node(nd, ini, sec)).ToArray();
                // Examples: children 1, -1, 0 give -1; children 1, 1 give 1; children 1, 0 give 0.
                // A title with no children is handled as an item above.
                res = r.Contains(-1) ? -1 : r.All(v => v == 1) ? 1 : 0;
            }
            // Gray nodes keep their colour, but their result still counts toward their title.
            if (node.ForeColor != Color.Gray)
            {
                node.ForeColor = Module1.get_color_ato_result(res);
            }
            return res;
        }

        // checked items of the tree; "Selected:n" when no test runs
        private int countup_sel_num(_Certi_t Cert_idx)
        {
            Control[] ctl = cert_ctl(Cert_idx);
            // Only checked items are counted; a checked title with no checked items adds nothing.
            int n = cert_items(((TreeView)ctl[0]).Nodes[0]).Count(nd => nd.Checked);
            // While a test runs, the label shows the run thread's "Testing:x/y" text, which this
            // must not overwrite.
            if (Module1.gAtest_flag == 0)
            {
                ctl[1].Text = "Selected:" + n;
            }
            return n;
        }

        private int countup_eu_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_EU);
        }

        private int countup_us_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_US);
        }

        private int countup_as_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_AS);
        }

        private int countup_kr_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_KR);
        }

        private int countup_in_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_IN);
        }

        private int countup_sk_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_SK);
        }

        private int countup_all_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_ALL);
        }

        private int countup_fuota_sel_num_certi_test()
        {
            return countup_sel_num(_Certi_t.CERT_FUOTA);
        }

        // SKT 18 (title 17) and 20 (title 19): PER target and packets of the DR sweep; SKT 19 (title 18): TX power limits
        private void setup_sk_certi_test_params(int title_idx)
        {
            // title_idx picks a child of the SKT root. SK17 and SK18_2 share one panel but load
            // different stored values.
            bool sk17 = (title_idx == (int)Module1.SKT_TITLE_X._SK17);

            LB_SKT_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_SK_TC.Nodes[0].Nodes[title_idx].Text + "]";
            // Both panels are first moved above the visible area (y = -300) to hide them. The
            // matching panel is then moved back to (4, 22); any other title leaves both hidden.
            PN_SKT_CERTI_18_PARAM.Location = new Point(20, -300);
            PN_SKT_CERTI_POW_PARAM.Location = new Point(20, -300);
            // gSkParamChanging_Flag is 1 only while the numeric controls are written below.
            Module1.gSkParamChanging_Flag = 1;
            if (sk17 || title_idx == (int)Module1.SKT_TITLE_X._SK18_2)
            {
                PN_SKT_CERTI_18_PARAM.Location = new Point(4, 22);
                NUM_SKT_18_PARAM_PER_DR0.Value = (decimal)(sk17 ? Module1.SK_CERTI_17_TARGET_PER : Module1.SK_CERTI_18_TARGET_PER);
                NUM_SKT_18_PARAM_PACKETS_DR0.Value = sk17 ? Module1.SK_CERTI_17_PACKET_NUM : Module1.SK_CERTI_18_PACKET_NUM;
            }
            else if (title_idx == (int)Module1.SKT_TITLE_X._SK18_1)
            {
                PN_SKT_CERTI_POW_PARAM.Location = new Point(4, 22);
            }
            Module1.gSkParamChanging_Flag = 0;
        }

        private void cert_save_sk_test_params(int title_idx)
        {
            // Edits are stored only while no test runs, so the values a running item uses stay
            // fixed. Titles other than SK17 and SK18_2 store nothing here.
            if (Module1.gAtest_flag == 0)
            {
                if (title_idx == (int)Module1.SKT_TITLE_X._SK17)
                {
                    Module1.SK_CERTI_17_TARGET_PER = (double)NUM_SKT_18_PARAM_PER_DR0.Value;
                    Module1.SK_CERTI_17_PACKET_NUM = (int)NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                }
                else if (title_idx == (int)Module1.SKT_TITLE_X._SK18_2)
                {
                    Module1.SK_CERTI_18_TARGET_PER = (double)NUM_SKT_18_PARAM_PER_DR0.Value;
                    Module1.SK_CERTI_18_PACKET_NUM = (int)NUM_SKT_18_PARAM_PACKETS_DR0.Value;
                }
            }
        }

        // RUN / STOP of a certification tab: refused without project, DUT, tester, band option or items; STOP ends after the current item
        private void prepare_and_run_cert_test(int mode, Button BT_RUN)
        {
            // This is checked first because, while a run is on, the same button acts as STOP.
            // Clearing gAtest_flag lets the run thread stop the current item and leave. The button
            // stays disabled with "Waiting..." until the thread resets it to START TEST.
            if (BT_RUN.Text.Contains("STOP"))
            {
                BT_RUN.Enabled = false;
                BT_RUN.Text = "Waiting...";
                Module1.gAtest_flag = 0;
                return;
            }
            // Project names ".\" and "NONE" both mean no project is open.
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("You have to create or open a Project");
                return;
            }
            if (PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                MessageBox.Show("You have to create a DUT name");
                return;
            }
            if (Module1.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show("Connect RWC5020x First");
                return;
            }
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot run with demo project\n");
                return;
            }
            // A return of 0 means licensed. 1 is reported as the 400 MHz option, and any other
            // non-zero value as the 900 MHz option.
            int r = ck_band_lic();
            if (r != 0)
            {
                MessageBox.Show("No BAND Option license(" + (r == 1 ? "400 MHz)" : "900 MHz)"));
                return;
            }
            // Column 2 of cert_of finds the certification of the pressed button. Because
            // gAtest_flag is still 0 here, this count also refreshes that tab's "Selected:n"
            // label.
            if (countup_sel_num(cert_of(BT_RUN, 2)) == 0)
            {
                MessageBox.Show("No test item is selected");
                return;
            }

            BT_RUN.Text = "STOP";
            system_change_bt_img_to(BT_RUN, 106);
            gui_disable_buttons_4_run_certi();
            // Every RUN button is disabled, then only the pressed one is re-enabled so it can
            // serve as STOP.
            set_cert_run_btns_false();
            BT_RUN_ALL_CERTI_TEST.Enabled = false;
            BT_RUN.Enabled = true;
            Module1.gRunStat = _run_mode_t.RUN_CERTI_TEST;
            // gAtest_flag must be 1 before the thread starts, because run_cert_items keeps looping
            // only while it equals 1.
            Module1.gAtest_flag = 1;
            begin_timer_total_test_time();

            thr_auto_cert = new Thread(Start_LoraCertiAutoThread);
            thr_auto_cert.Start();
            timer_stop_mon.Start();
        }

        /// <summary>
        /// Each wrapper binds one certification to its parameter setup, which receives the 1-based
        /// item number and the timeout.
        /// </summary>
        private void lora_certi_eu_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_EU, setup_cert_eu_params, to);
        }

        private void lora_certi_us_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_US, setup_cert_us_params, to);
        }

        private void lora_certi_as_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_AS, setup_cert_as_params, to);
        }

        private void lora_certi_kr_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_KR, setup_cert_kr_params, to);
        }

        private void lora_certi_in_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_IN, setup_cert_in_params, to);
        }

        private void lora_certi_sk_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_SK, setup_cert_sk_params, to);
        }

        private void lora_certi_all_test_auto_win(int to)
        {
            run_cert_items(_Certi_t.CERT_ALL, setup_cert_all_params, to);
        }

        // run thread: each checked item in turn: its parameters, EXEC:CERT:ITEM, link messages and DUT control while it runs,
        // STOP (gAtest_flag) and SKIP (gSkipFlag) end it; its verdict and seconds go into the DUT INI, its messages into <DutPath>\<item>.rtf
        private unsafe void run_cert_items(_Certi_t Cert_idx, Action<int, int> setup_params, int to)
        {
            Control[] ctl = cert_ctl(Cert_idx);
            TreeView TREE = (TreeView)ctl[0];
            TreeNode[] items = cert_items(TREE.Nodes[0]).ToArray();
            bool nested = (Cert_idx == _Certi_t.CERT_EU || Cert_idx == _Certi_t.CERT_ALL);
            // The test names follow the same row order as cert_ctl; they label the begin and
            // finish times.
            string test_name = new string[] { "CERT_EU", "CERT_US", "CERT_AS", "CERT_KR", "CERT_IN", "CERT_SK", "CERT_ALL", "UTIL_FUOTA_CERT" }[(int)Cert_idx];
            // sel is counted once at the start. Each item's box is still read when it is reached,
            // so changing a box mid-run changes what runs but not the total shown.
            int sel = items.Count(nd => nd.Checked), testing = 0;

            // Invoke blocks this thread until the form thread has run the delegate, so UI steps
            // and tester commands stay in order.
            Invoke(new MethodInvoker(() => set_test_begin_time(test_name)));
            send_keys_command((ushort)to);
            Invoke(new MethodInvoker(get_dev_eui));     // the tester's DEV_EUI, as the report shows it (gTestedDevEUI)
            // n counts every item, checked or not, so it stays the 1-based index into the item
            // tables; testing counts only checked items. Example: with items 1 and 3 checked, n is
            // 1 then 3, testing is 1 then 2, and sel is 2.
            for (int n = 1; n <= items.Length && Module1.gAtest_flag == 1; n++)
            {
                TreeNode node = items[n - 1];
                string text = node.Text, res;
                if (!node.Checked)
                {
                    continue;
                }
                testing++;
                // SKIP is reset for each item, so a skip affects only the item running when it was
                // set.
                Module1.gSkipFlag = 0;
                Invoke(new MethodInvoker(() =>
                {
                    // pos is built inside the delegate because its address is passed on. lvl is
                    // the title's index and sub is the item's index under that title.
                    tps_idx pos = new tps_idx { lvl = node.Parent.Index, sub = node.Index };
                    ctl[1].Text = "Testing:" + testing + "/" + sel;
                    if (nested)
                    {
                        // EU and ALL items are marked by their text; the other trees are marked by
                        // title and item position.
                        Module1.set_eu_certi_testing_str_text_n_color(TREE.Nodes[0], text);
                    }
                    else
                    {
                        set_tested_item_certi_testing(TREE, &pos, 1, 1);
                    }
                    RTB_TMP.Clear();
                    lora_certi_face_title(gUSED_EQUIP_SN);
                    SetText(1015, "\t[TEST ITEM]\n\t\t" + text + "\n\n");
                    link_msg_header_title(n);
                    begin_timer_Curr_item_test_time();
                }));

                // Parameters go to the tester before the item starts, sent from this thread.
                setup_params(n, to);
                query_remote_cmd("EXEC:CERT:ITEM " + node.Name.Trim(), (ushort)to);
                // Polls every 200 ms and leaves only when the answer is no longer "TESTING". After
                // STOP or SKIP, the stop command is repeated on each pass until the tester ends
                // the item.
                do
                {
                    Module1.Sleep(200);
                    if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
                    {
                        query_remote_cmd("EXEC:CERT:ITEM_STOP", (ushort)to);
                    }
                    show_cert_link_msgs(to);
                    // Exceptions from the DUT control step are dropped so that polling goes on.
                    try
                    {
                        send_dut_ctrl_cmd_if_need();
                    }
                    catch (Exception)
                    {
                    }
                    res = query_remote_cmd("READ:CERT:ITEM_RESULT?", (ushort)to);
                } while (res.Equals("TESTING"));
                show_cert_link_msgs(to);
                stop_timer_Curr_item_test_time();

                // The answer is tab-separated: the verdict first, then an optional detail that
                // becomes "NONE" when absent. Example: "FAIL\tPER 12%" gives result -1 and detail
                // "PER 12%".
                string[] v = res.Split('\t');
                int result = v[0].Equals("PASS") ? 1 : v[0].Equals("FAIL") ? -1 : 0, shown = result;
                // Only PASS or FAIL is stored. Any other answer leaves the INI and the item's .rtf
                // unchanged, but the tree is still recoloured below.
                if (result != 0)
                {
                    int sec = Module1.gCurrItemElpsTime;
                    myini.INI ini = new myini.INI(PrjData.DutIniName);
                    // cert_item_table(TREE, false) + n points at item n's trimmed name, which is
                    // the INI key; the count of 1 stores just this entry.
                    save_cert_test_result(ini, cert_key(Cert_idx), &result, cert_item_table(TREE, false) + n, &sec, 1);
                    ini.saveINI();
                    // The DUT folder is created if it is missing, before the .rtf is saved into
                    // it.
                    Directory.CreateDirectory(PrjData.DutPath);
                    Invoke(new MethodInvoker(() =>
                    {
                        write_certi_test_verdic_table(v[0], v.Length > 1 ? v[1] : "NONE");
                        RTB_TMP.SaveFile(PrjData.DutPath + "\\" + node.Name.Trim() + ".rtf", RichTextBoxStreamType.RichText);
                    }));
                }
                Invoke(new MethodInvoker(() =>
                {
                    tps_idx pos = new tps_idx { lvl = node.Parent.Index, sub = node.Index };
                    if (nested)
                    {
                        Module1.clear_eu_certi_testing_str(TREE.Nodes[0], text);
                    }
                    else
                    {
                        return_certi_tested_item_text_color(TREE, &pos, 1, 1, shown);
                    }
                    set_certi_tested_tree_color(TREE);
                    set_test_proc_percent(testing, sel);
                }));
            }

            // The arrays are sized to the item count plus one, matching the table layout with the
            // root at index 0.
            int num = items.Length + 1;
            int[] tres = new int[num], ttime = new int[num];
            Invoke(new MethodInvoker(() =>
            {
                // fixed pins both arrays so their addresses stay valid for the duration of the
                // call.
                fixed (int* pr = tres, pt = ttime)
                {
                    get_cert_test_result_from_ini(new myini.INI(PrjData.DutIniName), Cert_idx, "YES", pr, cert_item_table(TREE, false), pt, num);
                }
                set_test_finish_time(test_name);
                // The run thread's last Invoke resets the RUN button, which ends the "Waiting..."
                // state set by STOP.
                ctl[2].Text = "START TEST";
                system_change_bt_img_to((Button)ctl[2], 105);
            }));
        }

        // the tester's link messages of the running item into the result window
        private unsafe void show_cert_link_msgs(int to)
        {
            List<string> msgs = new List<string>();
            // Reads one message per query until the answer is empty or "NA". All messages are then
            // shown in one Invoke, so this thread waits on the UI only once.
            for (string msg = query_remote_cmd(new string(Module1.lora_read_link_msg), (ushort)to); msg.Length > 0 && !msg.Equals("NA"); msg = query_remote_cmd(new string(Module1.lora_read_link_msg), (ushort)to))
            {
                msgs.Add(msg);
            }
            Invoke(new MethodInvoker(() => msgs.ForEach(show_link_msg_while_test)));
        }

        // SKT items 18 (RX1, item 18 values), 19 (RX2, caller sets the RX2 DR) and 20 (item 20 values): the DR's power, PER target, packets
        private void send_sk_cert_18_cmd(int dr_idx, short to)
        {
            // Items 18 and 19 both send the SK17 PER target and packet count; item 20 sends the
            // SK18 values.
            send_sk_cert_dr_cmd(dr_idx, Module1.SK_CERTI_17_TARGET_PER, Module1.SK_CERTI_17_PACKET_NUM, to);
        }

        private void send_sk_cert_19_cmd(int dr_idx, short to)
        {
            send_sk_cert_dr_cmd(dr_idx, Module1.SK_CERTI_17_TARGET_PER, Module1.SK_CERTI_17_PACKET_NUM, to);
        }

        private void send_sk_cert_20_cmd(int dr_idx, short to)
        {
            send_sk_cert_dr_cmd(dr_idx, Module1.SK_CERTI_18_TARGET_PER, Module1.SK_CERTI_18_PACKET_NUM, to);
        }

        private unsafe void send_sk_cert_dr_cmd(int dr_idx, double per, int packets, short to)
        {
            NumericUpDown[] pow = { NUM_SKT_18_PARAM_POW_DR0, NUM_SKT_18_PARAM_POW_DR1, NUM_SKT_18_PARAM_POW_DR2, NUM_SKT_18_PARAM_POW_DR3, NUM_SKT_18_PARAM_POW_DR4, NUM_SKT_18_PARAM_POW_DR5 };

            // The power control is picked by DR, and indexes above 5 use DR5's control: dr_idx 7
            // reads NUM_SKT_18_PARAM_POW_DR5. Each query waits twice the given timeout, e.g. 1000
            // becomes 2000.
            query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + pow[Math.Min(dr_idx, 5)].Value, (ushort)(to * 2));
            query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + per, (ushort)(to * 2));
            query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + packets, (ushort)(to * 2));
        }

        // the DUT's certification tab: LoRaWAN 1.0.4 -> ALL, else its region's (KR with the SK operator -> SKT)
        private void set_cert_menu_ato_sub()
        {
            string[] regions = { "EU", "US", "AS", "KR", "IN" };
            // FindIndex returns the first region string contained in the label, and that index is
            // also the certification row. Example: "AS923" gives 2, the AS tab. It returns -1 when
            // nothing matches.
            int i = Array.FindIndex(regions, LB_CFG_REGION.Text.Contains);

            // Precedence: version 1.0.4 beats the region, and KR with an SK operator beats plain
            // KR. When nothing matches, the tab is left unchanged.
            if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
            }
            else if (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("SK"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_SKT;
            }
            else if (i >= 0)
            {
                TAB_CERTI_SUB.SelectedTab = (TabPage)cert_ctl((_Certi_t)i)[3];
            }
        }
    }
}
