/*
 * Runs link logging and sends MAC commands to the tester. The start button sends the link-run
 * command, and timer_logging then shows logged messages while gRunStat is RUN_LOGGING. A MAC send
 * is built as a TreeNode step: its first child holds "TYPE|FIELD|timeout|slot" options, and the
 * later children are commands with parameter nodes. send_mac_step turns a step into CONF:LINK
 * commands followed by EXEC:LINK:MAC_SEND. The script runner passes each TREE_MAC_CMD_SCRIPT node
 * through that same path, changing the UI through Invoke, while Module1 flags carry run and skip
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // link logging: EXEC:LINK:RUN, then timer_logging shows the link messages until STOP
        private unsafe void BT_START_LOGGING_Click(object sender, EventArgs e)
        {
            // The button text holds the toggle state: "START" means logging is off.
            if (BT_START_LOGGING.Text.Contains("START"))
            {
                if (Module1.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show("Connect RWC5020x First");
                    return;
                }
                query_remote_cmd(new string(Module1.lora_exec_link_run), 3000);
                BT_START_LOGGING.Text = "STOP";
                system_change_bt_img_to(BT_START_LOGGING, 106);
                Module1.gAtest_flag = 1;
                timer_logging.Start();
            }
            else
            {
                timer_logging.Stop();
                Module1.gAtest_flag = 0;
                timer_stop_mon.Start();
            }
            // Both branches set gRunStat to RUN_LOGGING, so timer_logging's guard passes whenever
            // that timer runs.
            Module1.gRunStat = _run_mode_t.RUN_LOGGING;
        }

        // the main-menu selection applied on tab change as at start (shows the link tab's log and MAC panel)
        private void TAB_MAIN_MENU_SelectedIndexChanged(object sender, EventArgs e)
        {
            main_menu_tab_sel();
        }

        // a script run polls the messages itself
        private void timer_logging_Tick(object sender, EventArgs e)
        {
            if (Module1.gRunStat == _run_mode_t.RUN_LOGGING)
            {
                get_and_show_logging_msg();
            }
        }

        // the MAC commands set up in the link tab, sent as one script step; timer_mac_cmd_stat waits for the DUT's answer
        private void BT_MAC_SEND_Click(object sender, EventArgs e)
        {
            // The DUT type label chooses between the gateway and end-device command combos.
            ComboBox[] cb = LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") ? new ComboBox[] { CB_UTIL_GWT_MAC_CMD_1, CB_UTIL_GWT_MAC_CMD_2, CB_UTIL_GWT_MAC_CMD_3 }
                : new ComboBox[] { CB_UTIL_EDT_MAC_CMD_1, CB_UTIL_EDT_MAC_CMD_2, CB_UTIL_EDT_MAC_CMD_3 };
            CheckBox[] ck = { CK_MAC_CMD_1_SET, CK_MAC_CMD_2_SET, CK_MAC_CMD_3_SET };
            string field = RB_CMD_FIEDL_FO.Checked ? RB_CMD_FIEDL_FO.Text : RB_CMD_FIEDL_PL.Text;
            TreeNode step = new TreeNode();

            // If logging is off, it is started first. If the button still reads START afterwards
            // (no connection), or a send is pending (STOP), nothing is sent.
            if (BT_START_LOGGING.Text.Contains("START"))
                BT_START_LOGGING_Click(sender, e);
            if (BT_START_LOGGING.Text.Contains("START") || BT_MAC_SEND.Text.Contains("STOP"))
                return;

            // For example, type text T, field F, timeout 5 and RX1 give "T|F|5|RX1". send_mac_step
            // reads fields 0, 1 and 3, and the script runner reads field 2 as seconds.
            step.Nodes.Add((RB_MAC_CONF.Checked ? RB_MAC_CONF.Text : RB_MAC_UNCONF.Text) + "|" + field + "|" + NUM_MAC_AND_TO.Text + (RB_LA_DL_SLOT_RX2.Checked ? "|RX2" : "|RX1"));
            for (int i = 0; i < 3; i++)
            {
                // When CK_USER_DEFINED_MAC is checked, slot 0 sends the user-defined command
                // instead of its combo text.
                string cmd = (i == 0 && CK_USER_DEFINED_MAC.Checked) ? "USER_DEFINE_MAC_CMD(" + field + ")" : cb[i].Text;
                // Unchecked slots add no node, so commands are numbered by their place in the
                // step, not by combo index. A null parameter tree becomes an empty one.
                if (ck[i].Checked)
                    step.Nodes.Add(new TreeNode(cmd, get_edt_mac_cmd_params_tree(i, cmd) ?? new TreeNode[0]));
            }
            if (RB_CMD_FIEDL_FO.Checked)
                step.Nodes.Add(new TreeNode("MAC_PAYLOAD", get_edt_payload_params_tree()));

            send_mac_step(step, 3000);
            BT_MAC_SEND.Text = "STOP";
            BT_RUN_MAC_SCRIPT.Enabled = false;
            timer_mac_cmd_stat.Start();
        }

        // one script step on the tester: options "TYPE|FIELD|answer timeout|slot", MAC commands with their parameters, send
        private void send_mac_step(TreeNode step, int to)
        {
            string[] opt = step.Nodes[0].Text.Split('|');

            query_remote_cmd("CONF:LINK:MAC_MSG_TYPE " + opt[0], (ushort)to);
            query_remote_cmd("CONF:LINK:MAC_FIELD " + opt[1], (ushort)to);
            if (opt.Length > 3)
                query_remote_cmd("CONF:LINK:MAC_DL_SLOT " + opt[3], (ushort)to);
            // Index 0 is the options node. Every other child except SLEEP, including MAC_PAYLOAD,
            // goes out as MAC_CMD_j followed by its parameter nodes, so the second child is
            // MAC_CMD_1.
            for (int j = 1; j < step.Nodes.Count; j++)
            {
                if (step.Nodes[j].Text.StartsWith("SLEEP"))
                    continue;
                query_remote_cmd("CONF:LINK:MAC_CMD_" + j + " " + step.Nodes[j].Text, (ushort)to);
                foreach (TreeNode p in step.Nodes[j].Nodes)
                    query_remote_cmd("CONF:LINK:" + p.Text, (ushort)to);
            }
            query_remote_cmd("EXEC:LINK:MAC_SEND", (ushort)to);
        }

        // each step of TREE_MAC_CMD_SCRIPT sent, its answer awaited up to the step's timeout, then its SLEEP n;
        // SKIP (gSkipScripRunFlag) ends the step, STOP (gProgRunningFlag) the run
        private void lora_mac_script_auto(int to)
        {
            DateTime end = DateTime.Now;
            // The lambda reads end when it is called, so each reassignment below sets a new
            // deadline.
            Func<bool> waiting = () => DateTime.Now < end && Module1.gProgRunningFlag == 1 && Module1.gSkipScripRunFlag == 0;

            foreach (TreeNode step in TREE_MAC_CMD_SCRIPT.Nodes)
            {
                if (Module1.gProgRunningFlag == 0)
                    break;
                // The skip flag is cleared for each step, so SKIP ends only the current step.
                Module1.gSkipScripRunFlag = 0;
                Invoke(new Action(() => { BT_RUN_MAC_SCRIPT.Enabled = true; step.Text += " - Testing"; step.ForeColor = Color.Red; }));
                send_mac_step(step, to);

                // With options "T|F|5|RX1", status is polled for up to 5 s while the tester
                // reports BUSY, and messages are shown between polls.
                end = DateTime.Now.AddSeconds(double.Parse(step.Nodes[0].Text.Split('|')[2]));
                while (waiting() && query_remote_cmd("READ:LINK:MAC_SEND_STATUS?", (ushort)to).Contains("BUSY"))
                    get_and_show_logging_msg();

                // The last node is read as "SLEEP n"; for example, "SLEEP 2" keeps showing
                // messages for 2 more seconds unless STOP or SKIP is set.
                end = DateTime.Now.AddSeconds(double.Parse(step.LastNode.Text.Split(' ')[1]));
                while (waiting())
                    get_and_show_logging_msg();
                Invoke(new Action(() => { step.Text = step.Text.Replace(" - Testing", ""); }));
            }
        }
    }
}
