/*
 * Extends the main form with four groups of handlers. One polls a remote device for link log lines
 * and displays them, optionally dumping them as well. Another edits the tree of MAC command
 * scripts and saves or reloads that tree as a .scr INI file with a fixed section and key layout. A
 * third binds the gateway IP settings and pushes serialized JSON downlink packets through
 * myListener. The last maps frequency and SF indexes for the gateway sensitivity tests onto remote
 * commands, checkbox states and highlight colours. The tree layout written by the save handler is
 * the same one the open routine reads back, so both must change together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;
using System.Runtime.InteropServices;
using OpenTK.Graphics;
using System.Media;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using Newtonsoft.Json;


namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Polls the device for link messages until it gets an empty reply or one containing "NA",
        /// or until the pass limit runs out. Module1.gGetting_link_msg stays 1 for the whole loop
        /// and returns to 0 only after it ends. The read command depends on the selected tab: the
        /// MFG and NST utility sub-tabs use lora_read_nst_link_msg, and every other tab uses
        /// lora_read_link_msg.
        /// </summary>
        private unsafe void get_and_show_logging_msg()
        {
            string rcv_str = null;

            // Pass budget for the do-while. With 100, the post-decrement in the loop condition and
            // the break on 0 allow at most 101 passes. A pass that takes the size-change continue
            // still goes through the condition, so it uses up budget too.
            int delay_lim_while = 100;
            string tmpstr;

            rcv_str = "";
            tmpstr = "";

            Module1.gGetting_link_msg = 1;
            do
            {
                rcv_str = "";

                Module1.Sleep(50);                 // 함수가 실행 중 에러가 발생할 경우 다음 열이 작동하지 않으므로 대기시간을 둔다.

                // While the form is resizing, the pass skips the query entirely but still counts
                // down, so the loop can end without having received anything.
                if (Module1.gSizeChanging == 1)
                {                    // 폼 사이즈가 변경 중이면 메세지 수신을 중단함.
                    rcv_str = "";                    // 단 루프 카운트가 줄기 때문에 수신을 하지 않아도 종료될 수 있다.  
                    tmpstr = "";
                    continue;
                }
                

                if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        // Calls mfg_state_validate only when the MFG state has changed and the new
                        // state is MFG_RUN_WAIT. It runs before the next read so the validation
                        // sees the fresh state.
                        if (Module1.gCurrMfgState != Module1.gPrvMfgState && Module1.gCurrMfgState == (int)(_mfg_state_t.MFG_RUN_WAIT))
                        {
                            mfg_state_validate();
                        }

                        // Each query uses a 5000 timeout. An empty string comes back when nothing
                        // arrives, and that ends the loop at the check below.
                        rcv_str = query_remote_cmd(new string(Module1.lora_read_nst_link_msg), 5000);

                    }
                    else
                    {
                        rcv_str = query_remote_cmd(new string(Module1.lora_read_link_msg), 5000);
                    }
                }
                else
                {
                    rcv_str = query_remote_cmd(new string(Module1.lora_read_link_msg), 5000);
                }

                // An empty reply or any reply containing "NA" means no more link messages are
                // pending, so polling stops at once instead of spending the remaining budget.
                if (rcv_str.Length == 0 || rcv_str.Contains("NA"))
                {
                    break;
                }

                show_link_msg_while_test(rcv_str);

                if (Module1.gLaDumpFlag == 1)
                {
                    // The dump gets the reply without its first two characters, while the display
                    // call above gets the full string.
                    AppendLinkDumpStr(rcv_str.Remove(0, 2));
                }

                Module1.Sleep(50);

                if (delay_lim_while == 0)              // 중요함. 이것이 없으면 수신이 없을 경우 게속 루프 수행.
                {                                       // 프로그램이 아주 지저분해짐. 
                    break;
                }

            } while (delay_lim_while-- != 0);

            Module1.gGetting_link_msg = 0;

        }

        /// <summary>
        /// Checks the gateway control box before calling set_gw_ip_port, so that method runs with
        /// gateway control already enabled.
        /// </summary>
        private void enable_gw_ip_port()
        {
            CK_GW_CTRL.Checked = true;
            set_gw_ip_port();
        }


        /// <summary>
        /// Validates the typed gateway IP. An invalid address disposes any existing listener and
        /// endpoint, resets the config button and unchecks gateway control, so later pushes are
        /// skipped. A valid address enables the port, hides the config panel and starts the
        /// Ethernet listen thread.
        /// </summary>
        private void BT_BIND_GW_IP_Click(object sender, EventArgs e)
        {
            bool iptf;
            iptf = Module1.validate_ip(TB_DUT_GW_IP.Text);

            if(!iptf)
            {
                // Disposal errors are ignored on purpose, so the UI reset and the message below
                // always happen.
                try
                {
                    if(myListener != null)
                    {
                        ((IDisposable)myListener).Dispose();
                    }

                    IDisposable anyEndPoint = GwAnyIpEndPoint as IDisposable;
                    if(anyEndPoint != null)
                    {
                        anyEndPoint.Dispose();
                    }
                }
                catch(Exception err)
                {

                }
             
                BT_GW_IP_CONFIG.BackColor = Color.White;
                CK_GW_CTRL.Checked = false;

               MessageBox.Show("Incorrect ip string");
            }

            else
            {
                enable_gw_ip_port();                      
                PN_GW_IP_CFG.Visible = false;
                listen_eth_thread_start();
            }

        }

        /// <summary>
        /// Removes the selected node only when it is a top-level script (Level 0), so single
        /// commands and parameters inside a script cannot be deleted here. Any exception, such as
        /// when nothing is selected, is swallowed and the tree is left as it was.
        /// </summary>
        private void Del_mac_cmd_in_script()
        {

            try {
                if ((TREE_MAC_CMD_SCRIPT.Nodes.Count > 0) && (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0) && (TREE_MAC_CMD_SCRIPT.SelectedNode != null))
                {
                    TREE_MAC_CMD_SCRIPT.Nodes.Remove(TREE_MAC_CMD_SCRIPT.SelectedNode);

                    // Moves focus back to the tree after the removal so that keyboard handling,
                    // including the Delete key below, keeps working on it.
                    TREE_MAC_CMD_SCRIPT.SelectedNode.TreeView.Focus();              // important . 관련된 버그는 못찾음               
                }
            }
            catch(Exception err)
            {

            }

        }
        private void BT_DEL_MAC_CMD_Click(object sender, EventArgs e)
        {
            Del_mac_cmd_in_script();
        }

        private void TREE_MAC_CMD_SCRIPT_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets the Delete key do the same as the delete button.
            if(e.KeyCode == Keys.Delete)
            {
                Del_mac_cmd_in_script();
            }
        }

        /// <summary>
        /// Asks before clearing, and only if the tree has nodes. It first switches to the link log
        /// tab so the dialog appears with the script tree in view.
        /// </summary>
        private void clear_mac_script_editor()
        {
                if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
                {

                    if (TAB_MAIN_MENU.SelectedTab != TAB_LINK_LOG)
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
                    }

                    DialogResult result = MessageBox.Show("Remove all Scripts?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            TREE_MAC_CMD_SCRIPT.Nodes.Clear();
                            // Resetting the counter restarts the numbering used by
                            // open_script_file when it builds its procedure node name.
                            Module1.gMacScriptCnt = 0;
                        }
                        catch (Exception err)
                        {

                        }

                    }

                }
          
        }


        private void BT_CLR_MAC_CMD_Click(object sender, EventArgs e)
        {
            clear_mac_script_editor();
        }

        /// <summary>
        /// Writes the script tree to a .scr INI file. The INFO section holds DUT_NAME, SCRIP_NUM
        /// and one SCR_i_TITLE per script. Each script's section, named after its title, holds num
        /// and MAC_CMD_j for each command. Commands strictly between the first and the last also
        /// get a section named "i_j" holding their parameters.
        /// </summary>
        private void BT_SAV_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            myini.INI ini_sav = null;

            int i, j;

            SaveFileDialog saveFileDialog1 = null;
            
            {
                // Demo projects and empty trees are rejected before any dialog opens.
                if (Module1.gDemoPrjFlag != 0)
                {
                    // 데모 프로젝트는 Save 안되게끔.
                    MessageBox.Show("Cannot save with demo project\n");
                }
                else if(TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
                {
                    MessageBox.Show("You have to insert at least one commad");
                }
                else if (Module1.gDisp_thread_flag == 0)                  // 수신쓰레드 동작시 Busy //
                {
                    Module1.gDisp_thread_flag = 1;

                    saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "script File|*.scr";
                    saveFileDialog1.Title = "save script file";
                    DialogResult result = saveFileDialog1.ShowDialog();

                    // Adds the extension when it is missing, for example "test" becomes
                    // "test.scr". This runs before the OK check, so it also runs on cancel.
                    if (saveFileDialog1.FileName.Contains(".scr"))
                    {

                    }
                    else
                    {
                        saveFileDialog1.FileName = saveFileDialog1.FileName + ".scr";
                    }
               
                    if (result == DialogResult.OK)
                    {
                        popup_wait_win();

                        if (TREE_MAC_CMD_SCRIPT.Nodes.Count != 0)
                        {
                            try
                            {
                                // Any existing file is deleted first, so the INI object starts
                                // from an empty file instead of merging with old keys.
                                Module1.del_myfile_by_fname(saveFileDialog1.FileName);
                            }
                            catch (Exception err)
                            {

                            }

                            try
                            {
                                ini_sav = new myini.INI(saveFileDialog1.FileName);
                            }
                            catch (Exception err)
                            {
                                MessageBox.Show("cannot save : err-" + err.ToString());
                            }

                            // If the INI object could not be created, nothing is written, but the
                            // wait window and busy flag are still cleared below.
                            if (ini_sav != null)
                            {
                            ini_sav.writeINI("INFO", "DUT_NAME", PrjData.DutName);

                            ini_sav.writeINI("INFO", "SCRIP_NUM", TREE_MAC_CMD_SCRIPT.Nodes.Count.ToString());

                            for (i = 0; i < TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                            {
                                ini_sav.writeINI("INFO", "SCR_" + i.ToString() + "_TITLE",
                                  TREE_MAC_CMD_SCRIPT.Nodes[i].Text);
                            }

                            for (i = 0; i < TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                            {
                                for (j = 0; j < TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count; j++)
                                {
                                    // The command count is written once per script, on its first
                                    // command, so an empty script gets no num key. The reader then
                                    // falls back to 0 for it.
                                    if (j == 0)             // 해당 스크립트 안에 몇개의 MAC_CMD가 들어가있는지를 표시한다.
                                    {
                                        ini_sav.writeINI(TREE_MAC_CMD_SCRIPT.Nodes[i].Text,
                                          "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count);
                                    }

                                    ini_sav.writeINI(TREE_MAC_CMD_SCRIPT.Nodes[i].Text,
                                        "MAC_CMD_" + j.ToString(), TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text);

                                    // Parameters are saved only for middle commands. In a
                                    // 4-command script, only j = 1 and j = 2 get an "i_j" section,
                                    // and open_script_file reads back with the same bounds.
                                    if ((j > 0) && (j < (TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count - 1)))
                                    {
                                        for (int k = 0; k < TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count; k++)
                                        {
                                            if (k == 0)
                                            {
                                                ini_sav.writeINI(i.ToString() + "_" + j.ToString(),
                                                  "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count);
                                            }

                                            string strtmp = TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text;
                                            string[] splist;

                                            // The key prefix for each parameter is the first piece
                                            // of the command text after splitting on the
                                            // characters from myStr2CharArr(" : "). The parameters
                                            // are stored as "<prefix>_k" with k counting from 0.
                                            splist = strtmp.Split(Module1.myStr2CharArr(" : "));

                                            ini_sav.writeINI(i.ToString() + "_" + j.ToString(),
                                                splist[0] + "_" + k.ToString(),
                                                TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes[k].Text);
                                        }

                                    }
                                }
                            }

                            try
                            {
                                ini_sav.saveINI();
                            }
                            catch (Exception err)
                            {
                                MessageBox.Show("Cannot save the scripts");
                            }
                            }

                        }

                    }
                    else
                    {
                        SetText(1001, "Saving script file  : Canceled");
                    }

                    // Reached on both OK and cancel, so the wait window is removed and the busy
                    // flag released either way.
                    remov_wait_win();
                    Module1.gDisp_thread_flag = 0;
                                            
                }

            }

        }

       
        /// <summary>
        /// Closes any open popup before showing the file dialog, and passes the file on only when
        /// OK was pressed and a name was chosen.
        /// </summary>
        private void BT_OPEN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            {
                OpenFileDialog openFileDialog1 = null;

                close_my_popup();

                openFileDialog1 = new OpenFileDialog();
                openFileDialog1.DefaultExt = "scr";
                openFileDialog1.Filter = "Script file|*.scr";
                openFileDialog1.Title = "select a Commands File";

                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (openFileDialog1.FileName != "")
                    {                      
                        open_script_file(openFileDialog1.FileName);
                    }

                }
            }
        }
        
        /// <summary>
        /// Rebuilds the script tree from a .scr file written by the save handler. The tree is
        /// cleared before the file is read, so a file whose SCRIP_NUM is 0 or missing leaves the
        /// tree empty and shows "Not valid". Missing keys fall back to the defaults "actN", 0,
        /// "MAC_CMD_j" and "PARAM_k", so a partial file still loads with placeholder text.
        /// </summary>
        private void open_script_file(string scr_fname)
        {
            int i, j, k;
            myini.INI ini_read = null;

            int scr_num;
            string[] scr_title=null;
            TreeNode scr_catm = null;
            int scr_cmd_num;
            int para_num;
            string[] ostr1 = null;
            TreeNode Tc_catm = null;
            string[] ostr3 = null;
            string[] ostr4 = null;

            string tmpstr, tmpstr2;
            
            tmpstr = null;

            TREE_MAC_CMD_SCRIPT.Nodes.Clear();

            i = j = k = 0;
            scr_num = scr_cmd_num = para_num = 0;
            scr_title = new string[5];

            tmpstr2 = "NONE";

            ini_read = new myini.INI(scr_fname);

            // SCRIP_NUM decides everything that follows: 0 shows a message and loads nothing, and
            // a positive count loads that many scripts.
            scr_num = (int)ini_read.readINI("INFO", "SCRIP_NUM", 0);

            // DUT_NAME is read here but not used anywhere further in this method.
            tmpstr2 = ini_read.readINI("INFO", "DUT_NAME", "NONE");

            if (scr_num == 0)
            {
                MessageBox.Show("Not valid");
            }
            else if(scr_num > 0)
            {

                scr_title = new string[scr_num];

                // Increments the shared script counter on every successful open.
                // clear_mac_script_editor resets it to 0.
                Module1.gMacScriptCnt = Module1.gMacScriptCnt + 1;
                scr_catm = new TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + Module1.gMacScriptCnt);

                for (i = 0; i < scr_num; i++)
                {
                    scr_title[i] = ini_read.readINI("INFO", "SCR_" + i.ToString() + "_TITLE", "act" + i);

                    // The command count is read from the section named after the script title,
                    // matching the save layout, so the title text is the lookup key.
                    scr_cmd_num = (int)ini_read.readINI(scr_title[i], "num", 0);
                    scr_catm = new TreeNode(scr_title[i]);


                    ostr1 = new string[scr_cmd_num];
                    
                    for (j = 0; j < scr_cmd_num; j++)
                    {
                        ostr1[j] = ini_read.readINI(scr_title[i], "MAC_CMD_" + j.ToString(), "MAC_CMD_" + j.ToString());
                        
                        Tc_catm = new TreeNode(ostr1[j]);

                        // Same middle-command bounds as the save, with num from section "i_j". A
                        // command with para_num 0 gets no child nodes.
                        if ((j > 0) && (j < (scr_cmd_num - 1)))
                        {
                            para_num = (int)ini_read.readINI(i + "_" + j, "num", 0);

                            if (para_num > 0)
                            {

                                ostr3 = new string[para_num];

                                tmpstr = ostr1[j];

                                // The prefix is split the same way as on save so the "<prefix>_k"
                                // keys match. For example, with k = 0 the first parameter is read
                                // from "<prefix>_0".
                                ostr4 = tmpstr.Split(Module1.myStr2CharArr(" : "));

                                for (k = 0; k < para_num; k++)
                                {
                                    ostr3[k] = ini_read.readINI(i + "_" + j, ostr4[0] + "_" + k, "PARAM_" + k);
                                                
                                    Tc_catm.Nodes.Add(ostr3[k]);
                                }
                            }

                        }
                       
                        scr_catm.Nodes.Add(Tc_catm);
                    }

                    scr_catm.NodeFont = new Font("Calibri", 9, FontStyle.Bold);
                    
                    TREE_MAC_CMD_SCRIPT.Nodes.Add(scr_catm);

                }

                try
                {
                    // Expands the whole tree only while the expand/collapse button shows "+".
                    if ((BT_EXT_COL_MAC_SCRIPT.Text.Equals("+")))
                    {
                        TREE_MAC_CMD_SCRIPT.ExpandAll();
                    }
                }
                catch(Exception err)
                {

                }
            }
        }

        /// <summary>
        /// Updates the cursor position label for the payload box on click, and on key release in
        /// the KeyUp handler.
        /// </summary>
        private void TB_GW_PERIODIC_UL_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return pads the payload box by calling add_zero_in_TB.
                Module1.add_zero_in_TB(TB_GW_PERIODIC_UL_PAYLOAD);
            }
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters typed characters through check_only_hex, so the box holds hex text.
            Module1.check_only_hex(e);
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
        }

        /// <summary>
        /// Sets the payload box limit to twice the byte count, since each byte takes two hex
        /// characters. For example, 16 bytes allow 32 characters. The box is then re-padded and the
        /// position label refreshed.
        /// </summary>
        private void NUM_GWT_UL_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int pl_times = 2;

            try
            {
                TB_GW_PERIODIC_UL_PAYLOAD.MaxLength = (int)(NUM_GWT_UL_PL_SIZE.Value * pl_times); ;
                Module1.add_zero_in_TB(TB_GW_PERIODIC_UL_PAYLOAD);
                Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
            }

            catch(Exception err)
            {

            }
        }

       
        /// <summary>
        /// Frames the JSON text behind a 4-byte header (STX, 0xCD, 0xAB, ETX) and sends it to
        /// GwIpEndPoint on gGwPullPort, but only while gateway control is checked. Any exception is
        /// swallowed, so a failed send leaves no trace.
        /// </summary>
        private void query_push_resp_to_gw(string JsonStr)
        {

            int i;
            byte[] PushBuffer = null;
            Int16 BfLine;

            string qcmd;

            byte[] non_hex_buff = null;

            // The buffer is fixed at 2048 bytes. A JSON string longer than 2043 characters makes
            // the copy throw, the catch below takes it, and nothing is sent.
            PushBuffer = new byte[2048];                                
            non_hex_buff = new byte[2048];

            i = 1;
            int err_cnt = 0;
            BfLine = 4;
            qcmd = "";

            PushBuffer[0] = Convert.ToByte(Module1.STX);
            PushBuffer[1] = 0xCD;
            PushBuffer[2] = 0xAB;
            PushBuffer[3] = Convert.ToByte(Module1.ETX);


            try
            {

                for (i = 0; i < JsonStr.Length; i++)
                {
                    // Each char is cast to a byte, so only its low 8 bits are kept.
                    PushBuffer[BfLine + i] = (byte)JsonStr[i];
                }

                // A zero byte is written after the text, but the send length below is BfLine + i,
                // so it is not transmitted. For example, 10 JSON characters give 14 bytes on the
                // wire.
                PushBuffer[BfLine + i] = 0;

                // The endpoint port is overwritten with gGwPullPort before each send.
                GwIpEndPoint.Port = Module1.gGwPullPort;

                if (CK_GW_CTRL.Checked)
                {
                    myListener.Send(PushBuffer, BfLine + i, GwIpEndPoint);
                    Debug.WriteLine("pushed GW_JSON_ACK[PULL_RESP]:" + UTF8Encoding.UTF8.GetString(PushBuffer));
                }

            }

            catch (Exception err)
            {

            }

        }


        /// <summary>
        /// Sends one test packet at the first frequency field, with power 20 and sf_idx 0.
        /// </summary>
        private void BT_GWT_TEST_CMD_Click(object sender, EventArgs e)
        {
            decimal freq = NUM_GW_SENS_FREQ_0.Value;
              float ffreq = (float)freq;
            int pow = 20;

            do_perf_gw_test_send_gw_packet(ffreq, pow, 0);

        }

        private void PN_CLOSEBOX_GW_IP_MouseClick(object sender, MouseEventArgs e)
        {
            PN_GW_IP_CFG.Visible = false;

        }

        private void configIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    PN_GW_IP_CFG.BringToFront();
                    PN_GW_IP_CFG.Visible = true;
                }
            }

        }

        private void BT_UTIL_GWT_JSON_IP_CFG_Click(object sender, EventArgs e)
        {
            close_my_popup();
            PN_GW_IP_CFG.Visible = true;
        }


        /// <summary>
        /// Builds the result header line. With DUT name X, 100 packets and a 16-byte payload, it
        /// starts with "DUT=X  PKT=100  PLSize=16" followed by a newline. The text of each checked
        /// F1/F2/F3 box is then appended, and those labels are set by set_cur_testing_item_color.
        /// </summary>
        string gw_auto_result_info(int pkpts, int plsize)
        {
            string gw_sens_test_info;

            int _pkpts = pkpts;
            int _plsize = plsize;

            gw_sens_test_info = "DUT=" + PrjData.DutName + "  PKT=" + _pkpts + "  PLSize=" +_plsize +"\n";

            if (CK_GW_AUTO_SHOW_RESULT_F1.Checked)
            {
                gw_sens_test_info = gw_sens_test_info + CK_GW_AUTO_SHOW_RESULT_F1.Text + "  ";
            }

            if (CK_GW_AUTO_SHOW_RESULT_F2.Checked)
            {
                gw_sens_test_info = gw_sens_test_info + CK_GW_AUTO_SHOW_RESULT_F2.Text + "  ";
            }

            if (CK_GW_AUTO_SHOW_RESULT_F3.Checked)
            {
                gw_sens_test_info = gw_sens_test_info + CK_GW_AUTO_SHOW_RESULT_F3.Text;
            }

            return gw_sens_test_info;
        }


        /// <summary>
        /// Zeros the shared received-packet counter and resets its button so it matches.
        /// </summary>
        void reset_RxPkCnt()
        {  
            Module1.gRxpkCnt = 0;

            BT_RESET_RXPK_CNT.BackColor = Color.White;
            BT_RESET_RXPK_CNT.Text = "RxPk Cnt=0";

        }

        #region perf_gw_id_design

        /// <summary>
        /// Maps the SF index to remote TX settings. Indexes 0 to 5 give BW 125 with SF7 to SF12,
        /// for example 3 gives SF10. Any other index, including 6, gives BW 500 with SF8. This is
        /// the same index scheme that flag_test_enable_ato_sf and set_cur_testing_item_color use.
        /// </summary>
        void send_remote_cmd_gw_tx_sf_bw(int sf_idx, Int16 to)
        {
            if (sf_idx < 6)
            {
                query_remote_cmd("CONF:NST:TX:BW 125", (UInt16)to);
                query_remote_cmd("CONF:NST:TX:SF SF" + (sf_idx + 7), (UInt16)to);
            }

            else
            {
                query_remote_cmd("CONF:NST:TX:BW 500", (UInt16)to);
                query_remote_cmd("CONF:NST:TX:SF SF8", (UInt16)to);
            }
        }


        /// <summary>
        /// The RX counterpart of the TX mapping above, with the same index rules and timeout cast.
        /// </summary>
        void send_remote_cmd_gw_rx_sf_bw(int sf_idx, Int16 to)
        {
            if (sf_idx < 6)
            {
                query_remote_cmd("CONF:NST:RX:BW 125", (UInt16)to);
                query_remote_cmd("CONF:NST:RX:SF SF" + (sf_idx + 7), (UInt16)to);
            }

            else
            {
                query_remote_cmd("CONF:NST:RX:BW 500", (UInt16)to);
                query_remote_cmd("CONF:NST:RX:SF SF8", (UInt16)to);
            }
        }

        /// <summary>
        /// Fills the shared downlink txpk structure, serializes it with JsonConvert and hands the
        /// result to query_push_resp_to_gw. The data rate string comes from
        /// Module1.get_gw_sf_str(sf_idx). The packet text is echoed to output 1101 only when
        /// CK_SHOW_GW_PKTS is checked.
        /// </summary>
        void do_perf_gw_test_send_gw_packet(float freq, int pow, int sf_idx)
        {
            string sendstring = null;
          
            try
            {
                // These fields modify myGwData.DnStrData in place, so later serializations start
                // from these values.
                myGwData.DnStrData.txpk.imme = true;
                myGwData.DnStrData.txpk.freq = freq;

                myGwData.DnStrData.txpk.powe = pow;
                myGwData.DnStrData.txpk.rfch = 0;
                myGwData.DnStrData.txpk.modu = "LORA";
                myGwData.DnStrData.txpk.datr = Module1.get_gw_sf_str(sf_idx);
                myGwData.DnStrData.txpk.codr = "4/5";
                myGwData.DnStrData.txpk.ipol = true;
                myGwData.DnStrData.txpk.size = 16;
                myGwData.DnStrData.txpk.data = "VEVTVF9QQUNLRVRfMTIzNA==";
                myGwData.DnStrData.txpk.ncrc = true;

                Debug.Write("pushstring:" + myGwData.DnStrData);

                // Serialize and push failures are swallowed here. The outer catch shows errors
                // only from the field assignments.
                try
                {

                    sendstring = JsonConvert.SerializeObject(myGwData.DnStrData );

                    if (CK_SHOW_GW_PKTS.Checked)
                    {
                        SetText(1101, sendstring);
                    }

                    query_push_resp_to_gw(sendstring);

                }

                catch(Exception err)
                {

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// Returns 1 when the checkbox for frequency index 0, 1 or 2 is checked, otherwise 0. Any
        /// other index returns 0.
        /// </summary>
        int flag_test_enable_ato_freq(int freq_idx)
        {
            bool state = true;

            int test_enb = 0;

            if (freq_idx == 0)
            {
                test_enb = (CK_GW_SENS_FREQ_0.Checked == state) ? 1 : 0;
            }

            if (freq_idx == 1)
            {
                test_enb = (CK_GW_SENS_FREQ_1.Checked == state) ? 1 : 0;
            }

            if (freq_idx == 2)
            {
                test_enb = (CK_GW_SENS_FREQ_2.Checked == state) ? 1 : 0;
            }

            return test_enb;
        }

        /// <summary>
        /// Returns 1 when the checkbox for the SF index (0 to 5 for SF7 to SF12, 6 for SF8 at 500)
        /// is checked, otherwise 0. Out-of-range indexes return 0.
        /// </summary>
        int flag_test_enable_ato_sf(int sf_idx)
        {
            bool state = true;

            int test_enb = 0;

            if (sf_idx == 0)
            {
                test_enb = CK_GW_SENS_TEST_SF7.Checked ? 1 : 0;
            }

            if (sf_idx == 1)
            {
                test_enb = CK_GW_SENS_TEST_SF8.Checked ? 1 : 0;
            }

            if (sf_idx == 2)
            {
                test_enb = CK_GW_SENS_TEST_SF9.Checked ? 1 : 0;
            }

            if (sf_idx == 3)
            {
                test_enb = CK_GW_SENS_TEST_SF10.Checked ? 1 : 0;
            }

            if (sf_idx == 4)
            {
                test_enb = CK_GW_SENS_TEST_SF11.Checked ? 1 : 0;
            }

            if (sf_idx == 5)
            {
                test_enb = CK_GW_SENS_TEST_SF12.Checked ? 1 : 0;
            }

            if (sf_idx == 6)
            {
                test_enb = CK_GW_SENS_TEST_SF8_500.Checked ? 1 : 0;
            }

            return test_enb;
        }


        /// <summary>
        /// Resets every frequency and SF control to GhostWhite, then highlights only the pair being
        /// tested. The selected frequency's result label gets four decimals, for example
        /// "F1:868.1000" for 868.1.
        /// </summary>
        void set_cur_testing_item_color(int freq_idx, int sf_idx)
        {
            BT_SKIP_GW_AUTO_SENS.Text = "SKIP";

            NUM_GW_SENS_FREQ_0.BackColor = Color.GhostWhite;
            NUM_GW_SENS_FREQ_1.BackColor = Color.GhostWhite;
            NUM_GW_SENS_FREQ_2.BackColor = Color.GhostWhite;

            CK_GW_SENS_TEST_SF7.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF8.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF9.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF10.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF11.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF12.BackColor = Color.GhostWhite;
            CK_GW_SENS_TEST_SF8_500.BackColor = Color.GhostWhite;

            if (freq_idx == 0)
            {
                NUM_GW_SENS_FREQ_0.BackColor = Color.LightSteelBlue;
                CK_GW_AUTO_SHOW_RESULT_F1.Text = "F1:" + NUM_GW_SENS_FREQ_0.Value.ToString("F4");
            }

            if (freq_idx == 1)
            {
                NUM_GW_SENS_FREQ_1.BackColor = Color.LightSteelBlue;
                CK_GW_AUTO_SHOW_RESULT_F2.Text = "F2:" + NUM_GW_SENS_FREQ_1.Value.ToString("F4");
            }

            if (freq_idx == 2)
            {
                NUM_GW_SENS_FREQ_2.BackColor = Color.LightSteelBlue;
                CK_GW_AUTO_SHOW_RESULT_F3.Text = "F3:" + NUM_GW_SENS_FREQ_2.Value.ToString("F4");
            }

            if (sf_idx == 0)
            {
                CK_GW_SENS_TEST_SF7.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 1)
            {
                CK_GW_SENS_TEST_SF8.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 2)

            {
                CK_GW_SENS_TEST_SF9.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 3)
            {
                CK_GW_SENS_TEST_SF10.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 4)
            {
                CK_GW_SENS_TEST_SF11.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 5)
            {
                CK_GW_SENS_TEST_SF12.BackColor = Color.LightSteelBlue;
            }

            if (sf_idx == 6)
            {
                CK_GW_SENS_TEST_SF8_500.BackColor = Color.LightSteelBlue;
            }


            // In the gateway automatic run, the result checkboxes copy the highlight colours, so
            // exactly the current frequency and SF are checked. gw_auto_result_info then lists
            // only that frequency label.
            if (Module1.gAtest_flag == 1 && Module1.gRunStat == _run_mode_t.RUN_EVB_GW_FUNC_ATO)
            {
                CK_GW_AUTO_SHOW_RESULT_F1.Checked = (NUM_GW_SENS_FREQ_0.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_F2.Checked = (NUM_GW_SENS_FREQ_1.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_F3.Checked = (NUM_GW_SENS_FREQ_2.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF7.Checked = (CK_GW_SENS_TEST_SF7.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF8.Checked = (CK_GW_SENS_TEST_SF8.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF9.Checked = (CK_GW_SENS_TEST_SF9.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF10.Checked = (CK_GW_SENS_TEST_SF10.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF11.Checked = (CK_GW_SENS_TEST_SF11.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF12.Checked = (CK_GW_SENS_TEST_SF12.BackColor == Color.LightSteelBlue) ? true : false;
                CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = (CK_GW_SENS_TEST_SF8_500.BackColor == Color.LightSteelBlue) ? true : false;
            }

        }
        #endregion


    }

}
