/*
 * Runs the LBT test tab and builds scripts in the MAC command script editor. The run button checks
 * the RWC5020x link, the project and DUT names, the band license, the RWC2020A link and an *IDN?
 * reply. It then sets the shared Module1 run flags, syncs parameters to the instrument and starts
 * StartLoraLbtThread, and a second click clears those flags. check_is_rwc2020_connedted polls the
 * instrument for the RWC2020A and updates its status label and indicator button, and the RF output
 * helpers call it before switching the output. A timer advances the shared LBT elapsed-time
 * counter, and the MAC handler turns the checked commands and options into one script node,
 * inserted after the selected script.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles both start and stop of the LBT test, using the button's own text as the state,
        /// so the compared strings must keep their exact leading spaces. After a stop the text is "
        /// Waiting", which matches neither branch, so a click in that state does nothing further.
        /// </summary>
        private unsafe void BT_RUN_LBT_Click(object sender, EventArgs e)
        {
            string idn = null;
            string band;
            int result;
            bool connected;
            int STRING_QUERY_TIMEOUT;
            // While the display thread flag is 1, the click only shows the wait popup and returns
            // without touching any test state.
            if (1 == Module1.gDisp_thread_flag)
            {
                this.popup_wait_win();
            }
            else
            {
                this.close_my_popup();
                if (0 != Module1.gDemoPrjFlag)
                {
                    MessageBox.Show("Cannot run with demo project\n");
                }
                else
                {
                    // 3000 is the same value as the 0xbb8 literal passed to the other queries in
                    // this file.
                    STRING_QUERY_TIMEOUT = 3000;
                    // Resets the shared total-time counter and turns on its counting before any of
                    // the checks below. A click that fails a check leaves these two values set.
                    Module1.gTotalElpsTime = 0;
                    Module1.gTotalTimeEn = 1;
                    idn = "";
                    if (Module1.gRWC5020_IsConnected == 0)
                    {
                        MessageBox.Show("Connect RWC5020x First");
                    }
                    else if (PrjData.PrjName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create or open a Project");
                    }
                    else if (PrjData.DutName.Equals("NONE"))
                    {
                        MessageBox.Show("You have to create a DUT name");
                    }
                    else if (this.BT_RUN_LBT.Text == "       RUN")
                    {
                        result = this.ck_band_lic();
                        if (result != 0)
                        {
                            // A nonzero license result means a band option is missing: 1 selects
                            // the 400 MHz text and any other value the 900 MHz text. The closing
                            // parenthesis is kept in band so the message reads, for example, "No
                            // BAND Option license(400 MHz)".
                            if (result == 1)
                            {
                                band = "400 MHz)";
                            }
                            else
                            {
                                band = "900 MHz)";
                            }
                            MessageBox.Show("No BAND Option license(" + band);
                        }
                        else
                        {
                            connected = this.check_is_rwc2020_connedted();
                            if (!connected)
                            {
                                MessageBox.Show("RWC2020A must be connected\nCheck it again");
                            }
                            else
                            {
                                idn = this.query_idn("*IDN?", 0xbb8);
                                // An empty *IDN? reply marks the RWC5020 as unconnected, and no
                                // test thread is started.
                                if (idn.Length == 0)
                                {
                                    this.system_setup_rwc5020_stat_uncon();
                                }
                                else
                                {
                                    if (!this.CK_LBT_TEST_1.Checked && !this.CK_LBT_TEST_2.Checked)
                                    {
                                        MessageBox.Show("None of test scenario was selected");
                                        // Returns before the GUI is disabled and before the
                                        // total-time timer starts, so a click with no scenario
                                        // selected leaves the form unchanged.
                                        return;
                                    }
                                    // These two flags are the shared state that the stop branch
                                    // below clears. They are set before the GUI is locked and the
                                    // thread starts.
                                    Module1.gProgRunningFlag = 1;
                                    Module1.gAtest_flag = 1;
                                    this.gui_disable_buttons_4_run_lbt();
                                    this.BT_RUN_LBT.Text = "       STOP";
                                    this.system_change_bt_img_to(this.BT_RUN_LBT, 106);
                                    // The remote lock command is sent only when the serial label
                                    // does not contain "RWC5020M".
                                    if (!this.LB_SERIAL.Text.Contains("RWC5020M"))
                                    {
                                        this.query_remote_cmd(new string(Module1.lora_conf_remote_lock), (ushort)STRING_QUERY_TIMEOUT);
                                    }
                                    // Parameters are synced to the instrument before the worker
                                    // thread is created, so the thread starts only after the sync
                                    // call returns.
                                    this.sync_param_btw_pc_2_rwc5020();
                                    this.BT_RUN_LBT.Enabled = false;
                                    this.PN_LBT.Enabled = false;
                                    this.thr_auto_lbt = new Thread(StartLoraLbtThread);
                                    this.thr_auto_lbt.Start();
                                }
                                // Runs whenever the RWC2020A check passed, including the case
                                // where *IDN? came back empty and no thread was started.
                                this.begin_timer_total_test_time();
                            }
                        }
                    }
                    else if (this.BT_RUN_LBT.Text == "       STOP")
                    {
                        // Stop clears the flags set at start and disables the button while showing
                        // "   Waiting". The button is not re-enabled anywhere in this file.
                        Module1.gProgRunningFlag = 0;
                        Module1.gAtest_flag = 0;
                        this.BT_RUN_LBT.Text = "   Waiting";
                        this.BT_RUN_LBT.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// The U1 attribute marshals the bool as a one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool check_is_rwc2020_connedted()
        {
            // Only the value 1 counts as connected: any other value returns false with no query
            // and no UI change.
            if (Module1.gRWC5020_IsConnected == 1)
            {
                // With retries at 2 the do-while sends the query at most twice and sleeps 1000
                // after each failed attempt, including the last, so a device that never answers
                // YES costs two queries and two sleeps.
                int retries = 2;
                this.BT_LBT_INDI.Text = "wait...";
                string reply = "";
                this.BT_LBT_INDI.Enabled = false;
                bool found = false;
                do
                {
                    reply = this.query_remote_cmd("READ:RWC2020:CONNECTED?", 0xbb8);
                    // Any reply containing "YES" counts as connected, so a reply with extra text
                    // around it still passes.
                    if (reply.Contains("YES"))
                    {
                        found = true;
                        break;
                    }
                    Module1.Sleep(1000u);
                    retries--;
                }
                while (retries != 0);
                if (found)
                {
                    // On success the indicator button stays disabled and its text goes from
                    // "wait..." back to "RWC2020A" below.
                    this.LB_RWC2010A_STAT.Text = "RWC2020A : CONNECTED";
                    Color paleGreen = Color.PaleGreen;
                    this.LB_RWC2010A_STAT.BackColor = paleGreen;
                    Color blue = Color.Blue;
                    this.LB_RWC2010A_STAT.ForeColor = blue;
                    Color greenYellow = Color.GreenYellow;
                    this.BT_LBT_INDI.BackColor = greenYellow;
                }
                else if (!found)
                {
                    // On failure the indicator button is re-enabled so the user can click it to
                    // retry. Its text stays "wait..." because this path returns before the text is
                    // reset.
                    this.BT_LBT_INDI.Enabled = true;
                    this.LB_RWC2010A_STAT.Text = "RWC2020A : NOT CONNECTED";
                    Color transparent = Color.Transparent;
                    this.LB_RWC2010A_STAT.BackColor = transparent;
                    Color white = Color.White;
                    this.LB_RWC2010A_STAT.ForeColor = white;
                    Color floralWhite = Color.FloralWhite;
                    this.BT_LBT_INDI.BackColor = floralWhite;
                    return false;
                }
                this.BT_LBT_INDI.Text = "RWC2020A";
                return true;
            }
            return false;
        }

        private void enable_rwc2020a()
        {
            // Refreshes the shared Rwc2020ConStat on every call. RF output is switched on only
            // when the link check passed.
            Module1.Rwc2020ConStat = this.check_is_rwc2020_connedted();
            if (Module1.Rwc2020ConStat)
            {
                this.query_remote_cmd("CONF:RWC2020:RF_OUT ON", 0xbb8);
            }
        }

        private void disable_rwc2020a()
        {
            // Same pattern as enable_rwc2020a: the link state is refreshed first, and RF_OUT OFF
            // is sent only when the RWC2020A answered.
            Module1.Rwc2020ConStat = this.check_is_rwc2020_connedted();
            if (Module1.Rwc2020ConStat)
            {
                this.query_remote_cmd("CONF:RWC2020:RF_OUT OFF", 0xbb8);
            }
        }

        private void BT_LBT_INDI_Click(object sender, EventArgs e)
        {
            // The result is ignored. The click only refreshes the status label and the indicator
            // button.
            this.check_is_rwc2020_connedted();
        }

        private void TMR_LBT_TIME_ELAPSE_Tick(object sender, EventArgs e)
        {
            // The counter advances only while the LBT sub-tab of the performance tab is on screen.
            // Ticks on any other tab are lost, not deferred.
            if ((this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF) && (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_LBT_TEST))
            {
                int elapsed;
                if (0 != Module1.gCntUpLbtTime)
                {
                    // Each tick adds one whenever counting is on, but a label is updated only for
                    // test index 1 or 2. For example, with gLbtTestIdx at 2 and the counter at 14,
                    // the tick shows "RunTime:15" on the second label.
                    Module1.gLbtTimeElapsed++;
                    if (Module1.gLbtTestIdx == 1)
                    {
                        elapsed = Module1.gLbtTimeElapsed;
                        this.LB_LBT_TEST_TIME_1.Text = "RunTime:" + elapsed.ToString();
                    }
                    else if (Module1.gLbtTestIdx == 2)
                    {
                        elapsed = Module1.gLbtTimeElapsed;
                        this.LB_LBT_TEST_TIME_2.Text = "RunTime:" + elapsed.ToString();
                    }
                }
            }
        }

        private void CB_PERF_TEST_CLASS_Click(object sender, EventArgs e)
        {
            if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF)
            {
                // Saves the previous performance parameters only when the performance tab is
                // selected.
                this.save_prv_perf_params();
            }
        }

        private TreeNode[] get_edt_payload_params_tree()
        {
            // Builds three leaf nodes, each shown as a keyword, a space and the control's raw
            // text. An empty field gives a label that ends after the space.
            return new TreeNode[] { new TreeNode("PAYLOAD_SIZE " + this.NUM_USER_PAYLOAD_SIZE.Text), new TreeNode("PAYLOAD_PORT " + this.NUM_USER_PAYLOAD_FPORT.Text), new TreeNode("PAYLOAD " + this.TB_USER_PAYLOAD.Text) };
        }

        private TreeNode[] get_edt_user_defined_params_tree()
        {
            TreeNode[] payload_nodes = null;
            TreeNode[] fopts_nodes = null;
            TreeNode[] no_nodes = null;
            // The PAYLOAD radio is tested first and yields three nodes. FOPTS yields two nodes
            // that reuse the size and payload controls. With neither radio checked the result is
            // null.
            if (this.RB_CMD_FIEDL_PL.Checked)
            {
                payload_nodes = new TreeNode[] { new TreeNode("PAYLOAD_SIZE " + this.MAC_1_USER_NUM_PL_SIZE.Text), new TreeNode("FPORT " + this.MAC_1_USER_NUM_FPORT.Text), new TreeNode("PAYLOAD " + this.MAC_1_USER_TB_PAYLOAD.Text) };
                return payload_nodes;
            }
            if (this.RB_CMD_FIEDL_FO.Checked)
            {
                fopts_nodes = new TreeNode[] { new TreeNode("FOPTS_SIZE " + this.MAC_1_USER_NUM_PL_SIZE.Text), new TreeNode("FOPTS " + this.MAC_1_USER_TB_PAYLOAD.Text) };
                return fopts_nodes;
            }
            return no_nodes;
        }

        private void BT_ADD_MAC_CMD_Click(object sender, EventArgs e)
        {
            int pos;
            string options;
            TreeNode script_node = null;
            TreeNode[] cmd1_params = null;
            int index;
            TreeNode[] cmd2_params = null;
            TreeNode[] cmd3_params = null;
            TreeNode[] payload_params = null;
            TreeNode cmd1_node = null;
            TreeNode cmd2_node = null;
            TreeNode cmd3_node = null;
            TreeNode payload_node = null;
            TreeNode options_node = null;
            options = null;
            // Does nothing unless the DUT type label contains "END DEVICE"; other DUT types get no
            // message.
            if (this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if ((this.CK_MAC_CMD_1_SET.Checked || this.CK_MAC_CMD_2_SET.Checked) || this.CK_MAC_CMD_3_SET.Checked)
                {
                    pos = -1;                   // Insert(++pos) appends: Mono does not clamp the index
                    if (this.CK_MAC_CMD_1_SET.Checked)
                    {
                        if (this.CK_USER_DEFINED_MAC.Checked)
                        {
                            cmd1_params = this.get_edt_user_defined_params_tree();
                        }
                        else
                        {
                            cmd1_params = this.get_edt_mac_cmd_params_tree(0, this.CB_UTIL_EDT_MAC_CMD_1.Text);
                        }
                    }
                    if (this.CK_MAC_CMD_2_SET.Checked)
                    {
                        cmd2_params = this.get_edt_mac_cmd_params_tree(1, this.CB_UTIL_EDT_MAC_CMD_2.Text);
                    }
                    if (this.CK_MAC_CMD_3_SET.Checked)
                    {
                        cmd3_params = this.get_edt_mac_cmd_params_tree(2, this.CB_UTIL_EDT_MAC_CMD_3.Text);
                    }
                    // In FOPTS mode the payload editor's values are also collected, because the
                    // script then gets a separate MAC_PAYLOAD child.
                    if (this.RB_CMD_FIEDL_FO.Checked)
                    {
                        payload_params = this.get_edt_payload_params_tree();
                    }
                    if (this.CK_MAC_CMD_1_SET.Checked)
                    {
                        if (this.CK_USER_DEFINED_MAC.Checked)
                        {
                            TreeNode new_node;
                            if (this.RB_CMD_FIEDL_PL.Checked)
                            {
                                new_node = new TreeNode("USER_DEFINE_MAC_CMD(PAYLOAD)", cmd1_params);
                            }
                            else
                            {
                                new_node = new TreeNode("USER_DEFINE_MAC_CMD(FOPTS)", cmd1_params);
                            }
                            cmd1_node = new_node;
                        }
                        else
                        {
                            TreeNode new_node;
                            // A null parameter array produces a plain node with no children.
                            if (cmd1_params == null)
                            {
                                new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_1.Text);
                            }
                            else
                            {
                                new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_1.Text, cmd1_params);
                            }
                            cmd1_node = new_node;
                        }
                    }
                    if (this.CK_MAC_CMD_2_SET.Checked)
                    {
                        TreeNode new_node;
                        if (cmd2_params == null)
                        {
                            new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_2.Text);
                        }
                        else
                        {
                            new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_2.Text, cmd2_params);
                        }
                        cmd2_node = new_node;
                    }
                    if (this.CK_MAC_CMD_3_SET.Checked)
                    {
                        TreeNode new_node;
                        if (cmd3_params == null)
                        {
                            new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_3.Text);
                        }
                        else
                        {
                            new_node = new TreeNode(this.CB_UTIL_EDT_MAC_CMD_3.Text, cmd3_params);
                        }
                        cmd3_node = new_node;
                    }
                    if (this.RB_CMD_FIEDL_FO.Checked)
                    {
                        TreeNode new_node;
                        if (payload_params == null)
                        {
                            new_node = new TreeNode("MAC_PAYLOAD");
                        }
                        else
                        {
                            new_node = new TreeNode("MAC_PAYLOAD", payload_params);
                        }
                        payload_node = new_node;
                    }
                    // The shared counter is incremented before naming, and this handler never
                    // resets it. For example, DUT name "D1" with the counter at 2 gives the script
                    // "D1_MAC_Script_Proc_3".
                    Module1.gMacScriptCnt++;
                    int gMacScriptCnt = Module1.gMacScriptCnt;
                    script_node = new TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + gMacScriptCnt.ToString());
                    script_node.NodeFont = new Font("Calibri", 9f, FontStyle.Bold);
                    // The options string joins the checked confirm mode, the field radio and
                    // NUM_MAC_AND_TO with "|". When the RX slot radios are visible, "|RX1" or
                    // "|RX2" is appended, giving for example "<conf>|<field>|5|RX1".
                    options = "";
                    if (this.RB_MAC_CONF.Checked)
                    {
                        options = options + this.RB_MAC_CONF.Text + "|";
                    }
                    if (this.RB_MAC_UNCONF.Checked)
                    {
                        options = options + this.RB_MAC_UNCONF.Text + "|";
                    }
                    if (this.RB_CMD_FIEDL_FO.Checked)
                    {
                        options = options + this.RB_CMD_FIEDL_FO.Text + "|";
                        options = options + this.NUM_MAC_AND_TO.Text;
                    }
                    else
                    {
                        options = options + this.RB_CMD_FIEDL_PL.Text + "|";
                        options = options + this.NUM_MAC_AND_TO.Text;
                    }
                    if (this.RB_LA_DL_SLOT_RX1.Visible)
                    {
                        if (this.RB_LA_DL_SLOT_RX1.Checked)
                        {
                            options = options + "|RX1";
                        }
                        if (this.RB_LA_DL_SLOT_RX2.Checked)
                        {
                            options = options + "|RX2";
                        }
                    }
                    // Children go in a fixed order: options, then the checked commands 1 to 3,
                    // then MAC_PAYLOAD in FOPTS mode, then "SLEEP 1". For example, with commands 1
                    // and 3 checked in PAYLOAD mode, pos runs 0, 1, 2, 3 for options, cmd1, cmd3
                    // and SLEEP.
                    options_node = new TreeNode(options);
                    pos++;
                    script_node.Nodes.Insert(pos, options_node);
                    if (this.CK_MAC_CMD_1_SET.Checked)
                    {
                        pos++;
                        script_node.Nodes.Insert(pos, cmd1_node);
                    }
                    if (this.CK_MAC_CMD_2_SET.Checked)
                    {
                        pos++;
                        script_node.Nodes.Insert(pos, cmd2_node);
                    }
                    if (this.CK_MAC_CMD_3_SET.Checked)
                    {
                        pos++;
                        script_node.Nodes.Insert(pos, cmd3_node);
                    }
                    if (this.RB_CMD_FIEDL_FO.Checked)
                    {
                        pos++;
                        script_node.Nodes.Insert(pos, payload_node);
                    }
                    pos++;
                    script_node.Nodes.Insert(pos, "SLEEP 1");
                    // An empty tree, or a tree with no selection, gets the new script at the end.
                    if (this.TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
                    {
                        this.TREE_MAC_CMD_SCRIPT.Nodes.Add(script_node);
                    }
                    else if (this.TREE_MAC_CMD_SCRIPT.SelectedNode != null)
                    {
                        // The script goes right after the top-level script that holds the
                        // selection, found by walking up from level 1 or 2. A selection deeper
                        // than level 2 leaves index at 0 and inserts the script at the top.
                        index = 0;
                        if (this.TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0)
                        {
                            index = this.TREE_MAC_CMD_SCRIPT.SelectedNode.Index + 1;
                        }
                        else if (this.TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 1)
                        {
                            index = this.TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Index + 1;
                        }
                        else if (this.TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 2)
                        {
                            index = this.TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Parent.Index + 1;
                        }
                        this.TREE_MAC_CMD_SCRIPT.Nodes.Insert(index, script_node);
                    }
                    else
                    {
                        this.TREE_MAC_CMD_SCRIPT.Nodes.Add(script_node);
                    }
                    // The tree is expanded only when the expand/collapse button shows "+".
                    if (this.BT_EXT_COL_MAC_SCRIPT.Text.Equals("+"))
                    {
                        this.TREE_MAC_CMD_SCRIPT.ExpandAll();
                    }
                }
                else
                {
                    // Shown only for END DEVICE DUTs when none of the three command checkboxes is
                    // checked.
                    MessageBox.Show("At least one mac command should be selected");
                }
            }
        }
    }
}
