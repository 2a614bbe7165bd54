/*
 * Saves and restores the main window's settings through an INI file, and holds helpers for the
 * wait panel, certification results, button enabling and performance timing. open_ini_util reads
 * sections such as LAST_PRJ, PRJ_INFO, UTIL_ENV, RS232 and MENUS into controls, PrjData and
 * Module1 globals. It then may reload the DUT control file, open the serial port and select the
 * saved tabs. save_ini_util reads the same controls back and writes the matching keys, so the key
 * names and string values in the two methods must stay paired. get_cert_test_result_from_ini fills
 * caller-owned result and time arrays from per-region sections and stores the summed time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Restores the UI from the INI at fname in a fixed order: the recent-project menu, project
        /// fields into PrjData, environment values and checkboxes, serial settings, then the DUT
        /// control file, port opening, tab selection and finally the styling calls. Any exception
        /// inside the main try skips the remaining steps, and controls set before it keep their new
        /// values.
        /// </summary>
        private void open_ini_util(string fname)
        {
            int i;
            myini.INI dut_ini = null;

            string main_menu;
            string util_sub_menu;
            string tmp_sub_menu;
            string tmp_ini_dir0;
            int used;
            string footer;
            string perf_sub_menu;
            ToolStripMenuItem tss = null;
            int index = 0;
            string tmps;
            string com_port;
            int form_width;
            int form_height;
            string prt_msge;
            string cmd = null;
            prt_msge  = null;
            perf_sub_menu  = null;
            footer  = null;
            main_menu  = null;
            util_sub_menu  = null;
            tmp_sub_menu = null;
            com_port = null;
            tmps = null;
            // Hidden before loading starts and again after the main try, so the panel ends up
            // off-screen even when loading threw.
            remov_wait_win();

            dut_ini = new myini.INI(fname);
            form_width = 1366;
            form_height = 768;

            try
            {
                // Cleared first so repeated calls rebuild the list instead of appending to it.
                this.projectListToolStripMenuItem1.DropDownItems.Clear();
                tmp_ini_dir0 = "";
                used = 0;
                // Up to 7 recent projects, read from PRJ_0 upward. The key uses used, not i, so an
                // empty or ".\\" entry stops the list from growing: with PRJ_0 = "a.prj" and PRJ_1
                // = "" the menu gets one item, and every later pass re-reads PRJ_1, so PRJ_2 and
                // beyond are never reached.
                for (i = 0; i < 7; i++)
                {
                    index = used;
                    tmp_ini_dir0 = dut_ini.readINI("LAST_PRJ", "PRJ_" + index.ToString(), "");
                   
                    try
                    {
                        if ((tmp_ini_dir0.Length > 0) && (!tmp_ini_dir0.Equals(".\\")))
                        {
                            tss = new ToolStripMenuItem();
                            tss.Text = tmp_ini_dir0;
                            // Each entry opens its project through the shared BT_OPEN_PRJ_Click
                            // handler; save_ini_util reads these items' text back to rewrite the
                            // list.
                            tss.Click += new System.EventHandler(this.BT_OPEN_PRJ_Click);

                            projectListToolStripMenuItem1.DropDownItems.Add(tss);
                            used++;
                        }
                    }
                    catch (Exception e1)
                    {}
                }
                TB_PROJECT_PATH.Text = dut_ini.readINI("PRJ_INFO", "LAST_PRJ_PATH", ".\\");
                TB_PRJ_NAME.Text = dut_ini.readINI("PRJ_INFO", "LAST_PRJ_NAME", "NONE");
                TB_DUT_NAME.Text = dut_ini.readINI("PRJ_INFO", "LAST_DUT_NAME", "NONE");
                // PrjData copies the text boxes, so it holds the defaults "NONE" or ".\\" when
                // keys are missing; enable_util_menu_buttons treats those values as no project.
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.DutName = TB_DUT_NAME.Text;

                gHostNIC_NAME = dut_ini.readINI("UTIL_ENV", "NIC_NAME", "NIC_NONE");
                gHostNIC_IP = dut_ini.readINI("UTIL_ENV", "NIC_IP", "0.0.0.0");

                TB_IPADR.Text = dut_ini.readINI("UTIL_ENV", "IP_ADDR", "192.168.0.33");
                TB_DUT_GW_IP.Text = dut_ini.readINI("UTIL_ENV", "DUT_GW_ADDR", "192.168.0.2");
                TB_GW_HOST_PORT.Text = dut_ini.readINI("UTIL_ENV", "DUT_GW_HOST_PORT", "1780");
                // Window size falls back to 1366 by 768 when the keys are absent; save_ini_util
                // writes the current Size back on each save.
                form_width = (int)dut_ini.readINI("UTIL_ENV", "FORM_W", 1366);
                form_height = (int)dut_ini.readINI("UTIL_ENV", "FORM_H", 768);
                this.Size = new System.Drawing.Size(form_width, form_height);
                // These three strings are only compared later, after the serial and menu steps.
                cmd = dut_ini.readINI("UTIL_ENV", "REMOTE_WIN", "NEW");
                prt_msge = dut_ini.readINI("UTIL_ENV", "FILE_SAVE_ASK", "NONE");
                footer = dut_ini.readINI("UTIL_ENV", "VIEW_SPY", "ENABLE");

                // Integer flags: any nonzero value checks the box; missing keys use the default
                // shown, 1 for the first two and 0 for reload-at-start.
                if (dut_ini.readINI("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", 1) != 0)
                    CK_PASTE_CAPTURED_IMG.Checked = true;
                else
                    CK_PASTE_CAPTURED_IMG.Checked = false;

                if (dut_ini.readINI("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", 1) != 0)
                    CK_SHOW_LINKMSG_WHILE_TEST.Checked = true;
                else
                    CK_SHOW_LINKMSG_WHILE_TEST.Checked = false;

                if (dut_ini.readINI("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", 0) != 0)
                    CK_RELOAD_DUT_CTRL_AT_START.Checked = true;
                else
                    CK_RELOAD_DUT_CTRL_AT_START.Checked = false;

                // Empty when unset, which skips the DUT control file load further down.
                PrjData.DutCtrlFname = dut_ini.readINI("UTIL_ENV", "DUT_CTRL_FILE_NAME", "");
                // For these three flags the default is the checkbox's current state, so a missing
                // key leaves the box as it was.
                if (dut_ini.readINI("UTIL_ENV", "CK_PER_GRAPH", CK_SHOW_PER_WIN.Checked == true ? 1:0) != 0)
                    CK_SHOW_PER_WIN.Checked = true;
                else
                    CK_SHOW_PER_WIN.Checked = false;

                // The state set here is overwritten later by the VIEW_SPY string, so VIEW_SPY
                // decides the final state of CK_SHOW_SPY.
                if (dut_ini.readINI("UTIL_ENV", "CK_SPY", CK_SHOW_SPY.Checked == true ? 1 : 0) != 0)
                    CK_SHOW_SPY.Checked = true;
                else
                    CK_SHOW_SPY.Checked = false;

                if (dut_ini.readINI("UTIL_ENV", "CK_PERF_PARAM_INIT", CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked == true ? 1 : 0) != 0)
                    CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked = true;
                else
                    CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked = false;

                // NumericUpDown.Value throws when the number is outside the control's Minimum and
                // Maximum; that ends the restore at the outer catch and leaves the later settings
                // unapplied.
                double linespy = dut_ini.readINI("UTIL_ENV", "MAX_LN_SPY", 300);
                NUM_SPY_MAX_LINE.Value = (decimal)linespy;
                double linela = dut_ini.readINI("UTIL_ENV", "MAX_LN_LA", 300);
                NUM_LINK_MAX_LINE.Value = (decimal)linela;
                double linenrt = dut_ini.readINI("UTIL_ENV", "MAX_LN_NRT_JSON", 300);
                NUM_NRT_MAX_LINE.Value = (decimal)linenrt;

                // Text zoom is set to 1 on every load rather than from the file, and applied
                // through set_text_zoom.
                tmps = "1";
                NUM_TEXT_ZOOM.Value = Convert.ToDecimal(tmps);
                set_text_zoom((float)NUM_TEXT_ZOOM.Value);

                // Reset on each load; save_ini_util writes it as UTIL_GW TEST_SCR.
                Module1.gGwAutoSelIndx = 0;
                if (dut_ini.readINI("RS232", "AUTO_OPEN", 0) != 0)
                    CK_OPEN_DUT_PORT_AT_START.Checked = true;
                else
                    CK_OPEN_DUT_PORT_AT_START.Checked = false;

                // Default port if the read throws. "NONE", which save_ini_util writes when nothing
                // was selected, matches no list entry and so ends up as the first port below.
                com_port = "COM1";
                try
                {
                    com_port = dut_ini.readINI("RS232", "COM_PORT", "COM1");
                }
                catch (Exception e1)
                {
                    com_port = "COM1";
                }

                if (CK_OPEN_DUT_PORT_AT_START.Checked)
                {
                    try
                    {
                         // Failures here are ignored, so the checks below must cope with an empty
                         // combo.
                         Module1.init_rs232_port_list(1, serialPort_dut
                                                 , BT_CON_DUT_RS232, CB_DUT_RS232_COMP 
                                                 ,CB_DUT_RS232_BAUD);
                    }
                    catch (Exception e1)
                    {}

                    try
                    {
                        // Keeps SelectedIndex within 0..Count-1 when there are entries, so later
                        // indexing of Items stays valid.
                        if (CB_DUT_RS232_COMP.Items.Count > 0)
                        {
                            if (CB_DUT_RS232_COMP.SelectedIndex < 0)
                                CB_DUT_RS232_COMP.SelectedIndex = 0;
                            if (CB_DUT_RS232_COMP.SelectedIndex >= CB_DUT_RS232_COMP.Items.Count)
                                CB_DUT_RS232_COMP.SelectedIndex = 0;
                        }
                    }
                    catch (Exception e1)
                    {
                        CB_DUT_RS232_COMP.SelectedIndex = 0;
                    }
                    
                }

                // Defaults for tab selection if the MENUS reads throw.
                main_menu = "CERTI";
                tmp_sub_menu = "CERTI_EU";
                util_sub_menu = "UTIL_REMOTE";
                perf_sub_menu = "PERF_PER_TEST";
                tmps = "";

                try
                {
                    main_menu = dut_ini.readINI("MENUS", "MAIN_MENU", "CERTI");

                    tmp_sub_menu = dut_ini.readINI("MENUS", "TAB_CERTI_SUB", "CERTI_EU");
                    tmp_sub_menu = "CERTI_EU";
                    util_sub_menu = dut_ini.readINI("MENUS", "TAB_UTIL_SUB", "UTIL_REMOTE");
                }
                catch (Exception e3)
                { }

                // Any REMOTE_WIN other than "NEW" unchecks the box; save_ini_util writes "NEW" or
                // "NO".
                if (cmd.Equals("NEW"))
                    CK_REMOTE_NEW_WIN.Checked = true;
                else
                    CK_REMOTE_NEW_WIN.Checked = false;

                // "NONE" checks CB_WITHOUT_NAME; save_ini_util writes "NONE" or "ASK".
                if (prt_msge.Equals("NONE"))
                    CB_WITHOUT_NAME.Checked = true;
                else
                    CB_WITHOUT_NAME.Checked = false;

                // Runs after the CK_SPY read above, so VIEW_SPY is the value that sticks.
                if (footer.Equals("ENABLE"))
                    CK_SHOW_SPY.Checked = true;
                else
                    CK_SHOW_SPY.Checked = false;

                // Each radio is set independently; an unrecognised theme unchecks all three.
                tmps = dut_ini.readINI("MENUS", "THEME", "BLUE");
                if (tmps.Equals("BLUE"))
                    RB_BLUE.Checked = true;
                else
                    RB_BLUE.Checked = false;

                if (tmps.Equals("GRAY"))
                    RB_GRAY.Checked = true;
                else
                    RB_GRAY.Checked = false;

                if (tmps.Equals("GREEN"))
                    RB_GREEN.Checked = true;
                else
                    RB_GREEN.Checked = false;

                // The control file step runs only when a name is stored; with reload-at-start off,
                // load_dut_ctrl_file gets an empty name instead of the stored one. Errors in
                // either call are ignored.
                if (PrjData.DutCtrlFname.Length > 0)
                {
                    if (CK_RELOAD_DUT_CTRL_AT_START.Checked)
                    {
                        try
                        {
                            load_dut_ctrl_file(PrjData.DutCtrlFname);
                        }
                        catch (Exception e1)
                        { }
                    }
                    else
                    {
                        try
                        {
                            load_dut_ctrl_file("");
                        }
                        catch (Exception e1)
                        { }
                    }
                }

                // Start from the first port, then pick the entry whose text equals the saved name
                // exactly: saved "COM3" with items COM1, COM3 selects index 1, while saved "COM9"
                // leaves index 0.
                if (CK_OPEN_DUT_PORT_AT_START.Checked)
                {
                    if (CB_DUT_RS232_COMP.Items.Count > 0)
                        CB_DUT_RS232_COMP.SelectedIndex = 0;
                    for (i = 0; i < CB_DUT_RS232_COMP.Items.Count; i++)
                    {
                        if (CB_DUT_RS232_COMP.Items[i].ToString().Equals(com_port))
                        {
                            CB_DUT_RS232_COMP.SelectedIndex = i;
                            break;
                        }
                    }

                    // open_rs232 only runs with at least one port listed; its errors are ignored.
                    if (CB_DUT_RS232_COMP.Items.Count > 0)
                    {
                        try
                        {
                            open_rs232(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                        }
                        catch (Exception e1)
                        { }
                    }
                }

                // The NST tab serves both directions: "SG" in CB_NST_TRX pairs with UTIL_NST_TX
                // and "SA" with UTIL_NST_RX, matching how save_ini_util maps them back. Unknown
                // values leave the sub tab as it was.
                if (util_sub_menu.Equals("UTIL_NST_TX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SG";
                }
                else if (util_sub_menu.Equals("UTIL_NST_RX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SA";
                }
                else if (util_sub_menu.Equals("UTIL_MFG"))
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;
                else if (util_sub_menu.Equals("UTIL_FUOTA_CERT"))
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_CERT;
                else if (util_sub_menu.Equals("UTIL_FUOTA_DORRIBEX"))
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_RWC;

                // perf_sub_menu is not read from the file, so this selects TAB_PERF_PER from its
                // preset value.
                if (perf_sub_menu.Equals("PERF_PER_TEST"))
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                else if (perf_sub_menu.Equals("PERF_LBT_TEST"))
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                else if (perf_sub_menu.Equals("PERF_GW_AUTO"))
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_GW_AUTO_TEST;

                // Unknown main menu names leave the current tab selected.
                if (main_menu.Equals("PERF"))
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                else if (main_menu.Equals("CERTI"))
                    TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
                else if (main_menu.Equals("UTIL"))
                    TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
                else if (main_menu.Equals("LINK_LOG"))
                    TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;

                // Styling and button setup run after the tabs are chosen; the main tab choice is
                // applied again afterwards so the saved tab is the one left selected.
                close_my_popup();
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
                click_cert_buttons_act();

                if (main_menu.Equals("PERF"))
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                else if (main_menu.Equals("CERTI"))
                    TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
                else if (main_menu.Equals("UTIL"))
                    TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
                else if (main_menu.Equals("LINK_LOG"))
                    TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;

                show_current_work(0);
            }
            catch (Exception e)
            {
            }

            remov_wait_win();

            return;
        }

        /// <summary>
        /// Writes the current UI state to the INI at fname, mirroring open_ini_util. The menu
        /// strings start empty, so a tab outside the known set is saved as "" and open_ini_util
        /// then leaves that tab unchanged on load.
        /// </summary>
        private void save_ini_util(string fname)
        {
            myini.INI dut_ini = null;
            int index;
            int i;
            string tmps;
            int used;
            string main_menu;
            string util_sub_menu;
            string tmp_sub_menu;
            string report;
            string footer;
            string prt_msge;
            string cmd;
            string perf_sub_menu;
            tmps = null;
            main_menu  = null;
            util_sub_menu  = null;
            tmp_sub_menu = null;
            report  = null;
            footer  = null;
            prt_msge  = null;
            cmd  = null;
            perf_sub_menu  = null;

            try
            {
                try
                {
                    // If the INI object cannot be created the user is told and nothing is written.
                    dut_ini = new myini.INI(fname);
                }
                catch (Exception e)
                {
                    MessageBox.Show("cannot save util_ini file");
                    return;
                }

                // report is never filled and is saved as an empty REPORT_FORMAT; tmp_sub_menu
                // likewise stays empty for TAB_CERTI_SUB.
                report = "";
                cmd = "";
                prt_msge = "";
                footer = "";
                main_menu = "";
                tmp_sub_menu = "";
                util_sub_menu = "";
                perf_sub_menu = "";

                // These strings are the exact values open_ini_util compares against.
                if (CK_REMOTE_NEW_WIN.Checked)
                    cmd = "NEW";
                else
                    cmd = "NO";

                if (CB_WITHOUT_NAME.Checked)
                    prt_msge = "NONE";
                else
                    prt_msge = "ASK";

                if (CK_SHOW_SPY.Checked)
                    footer = "ENABLE";
                else
                    footer = "DISALBE";

                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    main_menu = "PERF";
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                    main_menu = "CERTI";
                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    main_menu = "UTIL";
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    main_menu = "LINK_LOG";

                // Combo text with neither "SG" nor "SA" leaves util_sub_menu empty.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    // 2020.08.12 trx을 SG  SA로 통일함
                    if (CB_NST_TRX.Text.Contains("SG"))
                        util_sub_menu = "UTIL_NST_TX";
                    else if (CB_NST_TRX.Text.Contains("SA"))
                        util_sub_menu = "UTIL_NST_RX";
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    util_sub_menu = "UTIL_MFG";
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                    util_sub_menu = "UTIL_FUOTA_CERT";
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                    util_sub_menu = "UTIL_FUOTA_DORRIBEX";

                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                    perf_sub_menu = "PERF_PER_TEST";
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                    perf_sub_menu = "PERF_LBT_TEST";
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    perf_sub_menu = "PERF_GW_AUTO";

                // Rebuilds PRJ_0..PRJ_6 with the current project first, followed by the old menu
                // entries minus any duplicate of it. Example: path "C:\p\x" with menu items
                // "a.prj", "C:\p\x.prj", "b.prj" writes PRJ_0 "C:\p\x.prj", PRJ_1 "a.prj", PRJ_2
                // "b.prj", and PRJ_3 to PRJ_6 as "".
                try
                {
                    tmps = TB_PROJECT_PATH.Text + ".prj";
                    // With an empty menu only PRJ_0 is written, and only when a project is open;
                    // other slots keep what the file held.
                    if(projectListToolStripMenuItem1.DropDownItems.Count == 0)
                    {
                        if(!PrjData.PrjName.Equals("NONE"))
                        {
                            dut_ini.writeINI("LAST_PRJ", "PRJ_" + 0, tmps);
                        }
                    }
                    else
                    {
                        used = 0;
                        index = 0;
                        // index is the number of slots the current project takes, 0 or 1, so old
                        // entries start at PRJ_index.
                        if(!PrjData.PrjName.Equals("NONE"))
                        {
                            dut_ini.writeINI("LAST_PRJ", "PRJ_0", tmps);
                            index = 1;
                        }
                        else
                        {
                            index = 0;
                        }

                        if(projectListToolStripMenuItem1.DropDownItems.Count > 0)
                        {
                            for(i = 0; i < projectListToolStripMenuItem1.DropDownItems.Count; i++)
                            {
                                // Bounds the menu position, not the written count, so at most 7 -
                                // index entries are examined.
                                if(i < 7 - index)
                                {
                                    // Skips the current project's own entry and empty texts;
                                    // ToolStripItem.ToString returns the item text.
                                    if((!projectListToolStripMenuItem1.DropDownItems[i].ToString().Equals(tmps)) && (projectListToolStripMenuItem1.DropDownItems[i].ToString().Length > 0 ))
                                    {
                                        dut_ini.writeINI("LAST_PRJ", "PRJ_" + (used + index), projectListToolStripMenuItem1.DropDownItems[i].ToString());
                                        used++;
                                    }
                                }
                            }
                        }

                        // Clears slots after the last written one so stale entries from earlier
                        // saves do not reappear; on load the first empty slot ends the list.
                        for(i = used + index; i < 7; i++)
                        {
                            dut_ini.writeINI("LAST_PRJ", "PRJ_" + i, "");
                        }
                    }
                
                }
                catch(Exception e)
                {
                    // List errors are reported, but the rest of the settings are still written.
                    MessageBox.Show("writing last project file error");
                } 

                dut_ini.writeINI("PRJ_INFO", "LAST_PRJ_PATH", TB_PROJECT_PATH.Text);
                dut_ini.writeINI("PRJ_INFO", "LAST_PRJ_NAME", TB_PRJ_NAME.Text);
                dut_ini.writeINI("PRJ_INFO", "LAST_DUT_NAME", TB_DUT_NAME.Text);
                // The NIC name written comes from gHostAdapt, not from gHostNIC_NAME read at load.
                dut_ini.writeINI("UTIL_ENV", "NIC_NAME", gHostAdapt.Description.ToString());
                dut_ini.writeINI("UTIL_ENV", "IP_ADDR", TB_IPADR.Text);
                dut_ini.writeINI("UTIL_ENV", "DUT_GW_ADDR", TB_DUT_GW_IP.Text);
                dut_ini.writeINI("UTIL_ENV", "DUT_GW_HOST_PORT", TB_GW_HOST_PORT.Text);
                // Current window size, restored by open_ini_util on the next load.
                dut_ini.writeINI("UTIL_ENV", "FORM_W", this.Size.Width);
                dut_ini.writeINI("UTIL_ENV", "FORM_H", this.Size.Height);
                dut_ini.writeINI("UTIL_ENV", "REPORT_FORMAT", report);
                dut_ini.writeINI("UTIL_ENV", "REMOTE_WIN", cmd);
                dut_ini.writeINI("UTIL_ENV", "FILE_SAVE_ASK", prt_msge);
                dut_ini.writeINI("UTIL_ENV", "VIEW_SPY", footer);
                // CREATE_DOC is written as 1 on every save.
                dut_ini.writeINI("UTIL_ENV", "CREATE_DOC", 1);
                dut_ini.writeINI("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", CK_PASTE_CAPTURED_IMG.Checked == true ? 1 : 0);
                dut_ini.writeINI("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", CK_SHOW_LINKMSG_WHILE_TEST.Checked == true ? 1 : 0);
                dut_ini.writeINI("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", CK_RELOAD_DUT_CTRL_AT_START.Checked == true ? 1 : 0);
                dut_ini.writeINI("UTIL_ENV", "DUT_CTRL_FILE_NAME", PrjData.DutCtrlFname);

                dut_ini.writeINI("UTIL_ENV", "CK_PER_GRAPH", CK_SHOW_PER_WIN.Checked == true ? 1 : 0);
                dut_ini.writeINI("UTIL_ENV", "CK_SPY", CK_SHOW_SPY.Checked == true ? 1 : 0);
                dut_ini.writeINI("UTIL_ENV", "CK_PERF_PARAM_INIT", CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked == true ? 1 : 0);

                // ZOOM_SCALE is written as text; open_ini_util does not read it back.
                dut_ini.writeINI("UTIL_ENV", "ZOOM_SCALE", NUM_TEXT_ZOOM.Value.ToString());
                // Decimal values are cast to int, dropping any fraction: 300.7 saves as 300.
                dut_ini.writeINI("UTIL_ENV", "MAX_LN_SPY", (int)NUM_SPY_MAX_LINE.Value);
                dut_ini.writeINI("UTIL_ENV", "MAX_LN_LA", (int)NUM_LINK_MAX_LINE.Value);
                dut_ini.writeINI("UTIL_ENV", "MAX_LN_NRT_JSON", (int)NUM_NRT_MAX_LINE.Value);

                dut_ini.writeINI("UTIL_GW", "TEST_SCR", (int)(Module1.gGwAutoSelIndx));

                // "NONE" when no port is listed or none is selected.
                if (CB_DUT_RS232_COMP.Items.Count > 0 && CB_DUT_RS232_COMP.SelectedIndex >= 0)
                {
                    dut_ini.writeINI("RS232", "COM_PORT"
                            , CB_DUT_RS232_COMP.Items[CB_DUT_RS232_COMP.SelectedIndex].ToString());
                }
                else
                {
                    dut_ini.writeINI("RS232", "COM_PORT", "NONE");
                }

                dut_ini.writeINI("RS232", "AUTO_OPEN", CK_OPEN_DUT_PORT_AT_START.Checked == true ? 1 : 0);

                dut_ini.writeINI("MENUS", "MAIN_MENU", main_menu);
                dut_ini.writeINI("MENUS", "TAB_CERTI_SUB", tmp_sub_menu);
                dut_ini.writeINI("MENUS", "TAB_UTIL_SUB", util_sub_menu);

                // With no theme radio checked, no THEME key is written.
                if (RB_BLUE.Checked)
                    dut_ini.writeINI("MENUS", "THEME", "BLUE");
                else if (RB_GRAY.Checked)
                    dut_ini.writeINI("MENUS", "THEME", "GRAY");
                else if (RB_GREEN.Checked)
                    dut_ini.writeINI("MENUS", "THEME", "GREEN");

                // Assigning Hidden alone replaces the file's whole attribute set, clearing flags
                // such as ReadOnly or Archive.
                FileInfo file_ini = new FileInfo(fname);
                file_ini.Attributes = FileAttributes.Hidden;


                try
                {
                    // saveINI commits the writes; a failure is reported, and the object is still
                    // disposed afterwards.
                    dut_ini.saveINI();
                }
                catch (Exception err)
                {
                    MessageBox.Show("cannot save util_ini file");
                }

                ((IDisposable)dut_ini).Dispose();
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Shows the wait panel by moving it near the form's centre; the fixed 110 and 62 pixel
        /// offsets shift its top-left corner up and left of the centre point. A 1366 by 768 form
        /// puts it at (573, 322).
        /// </summary>
        private void popup_wait_win()
        {
            PN_WAIT_WINDOW.BringToFront();
            Point loc = new Point(this.Size.Width/2 -110, this.Size.Height/2 -62);
            PN_WAIT_WINDOW.Location = loc;
            return;
        }

        /// <summary>
        /// Hides the panel by moving it to x = -510, off the form's left edge, at the same vertical
        /// position popup_wait_win uses.
        /// </summary>
        private void remov_wait_win()
        {
            PN_WAIT_WINDOW.BringToFront();
            Point loc = new Point(-510, this.Size.Height / 2 - 62);
            PN_WAIT_WINDOW.Location = loc;
            return;
        }

        /// <summary>
        /// Fills TRESULT and TTIME for items 1 to num_test-1, using ITEM[i] as each key, then
        /// stores the summed time for the region. The pointers belong to the caller and must hold
        /// at least num_test entries; slot 0 is never touched.
        /// </summary>
        private unsafe void get_cert_test_result_from_ini(myini.INI dut_ini, _Certi_t Cert_idx, string TestedStr, int* TRESULT, sbyte** ITEM, int* TTIME, int num_test)
        {
            int i;
            string tmps0;
            int total_time;
            string line = null;

            tmps0 = null;


            i = 0;
            total_time = 0;
            line = "";
            tmps0 = "";

            try
            {
                // For 1.0.2 and 1.0.3 the section suffix comes from Cert_idx; otherwise only
                // GLORA_CERTI_ALL gets one, from LB_CFG_REGION. Any other case leaves it "", so
                // the sections read are "TESTED_ITEM_INFO_" and "TESTED_TIME_INFO_".
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                {
                    if (Cert_idx == _Certi_t.GLORA_CERTI_EU)
                        tmps0 = "EU";
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_US)
                        tmps0 = "US";
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_AS)
                        tmps0 = "AS";
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_KT)
                        tmps0 = "KR";
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_SK)
                        tmps0 = "SKT";
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_IN)
                        tmps0 = "IN";
                }
                else if (Cert_idx == _Certi_t.GLORA_CERTI_ALL)
                    tmps0 = LB_CFG_REGION.Text;

                // FUOTA replaces whatever suffix was chosen above, for any version.
                if (Cert_idx == _Certi_t.GLORA_CERTI_FUOTA)
                    tmps0 = "FUOTA";
                // A substring test, so "NONE" as well as "NO" marks every item untested; TTIME is
                // left unchanged and total_time stays 0, which is then stored.
                if (TestedStr.Contains("NO"))
                {
                    for (i = 1; i < num_test; i++)
                    {
                        TRESULT[i] = 0;
                    }
                }
                else
                {
                    for (i = 1; i < num_test; i++)
                    {

                        // ITEM[i] is a null-terminated sbyte string turned into a key by new
                        // string(sbyte*); a missing key returns "NO" and maps to 0.
                        line = dut_ini.readINI("TESTED_ITEM_INFO_" + tmps0, new string(ITEM[i]), "NO");
                        // PASS is tested first, so text holding both words counts as a pass.
                        if (line.Contains("PASS"))
                        {
                            TRESULT[i] = 1;
                        }
                        else if (line.Contains("FAIL"))
                        {
                            TRESULT[i] = -1;
                        }
                        else
                        {
                            TRESULT[i] = 0;
                        }
                        // Time is read only for passed or failed items; untested items keep
                        // whatever TTIME held. Example: a PASS with 10 and a FAIL with 20 plus one
                        // untested item give total_time 30.
                        if (TRESULT[i] != 0)
                        {
                            TTIME[i] = (int)dut_ini.readINI("TESTED_TIME_INFO_" + tmps0, new string(ITEM[i]) + "_TIME", 0);
                            total_time += TTIME[i];
                        }
                    }
                }


                // The total and tree colouring are stored only for the version and region pairs
                // below; other combinations fill the arrays but store no total.
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                {
                    if (Cert_idx == _Certi_t.GLORA_CERTI_EU)
                    {
                        Module1.gEuTestDoneTime = total_time;
                        PrjData.EuElapsedTime = Module1.change_sec2str(Module1.gEuTestDoneTime);

                        set_certi_tested_tree_color(TREE_CERTI_EU_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_US)
                    {
                        Module1.gUsTestDoneTime = total_time;
                        PrjData.UsElapsedTime = Module1.change_sec2str(Module1.gUsTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_US_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_AS)
                    {
                        Module1.gAsTestDoneTime = total_time;
                        PrjData.AsElapsedTime = Module1.change_sec2str(Module1.gAsTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_AS_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_KT)
                    {
                        Module1.gKrTestDoneTime = total_time;
                        PrjData.KrElapsedTime = Module1.change_sec2str(Module1.gKrTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_KR_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_SK)
                    {
                        Module1.gSkTestDoneTime = total_time;
                        PrjData.SkElapsedTime = Module1.change_sec2str(Module1.gSkTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_SK_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_IN)
                    {
                        Module1.gInTestDoneTime = total_time;
                        PrjData.InElapsedTime = Module1.change_sec2str(Module1.gInTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_IN_TC);
                    }
                    else if (Cert_idx == _Certi_t.GLORA_CERTI_FUOTA)
                    {
                        // The FUOTA total is stored only under 1.0.2 or 1.0.3, even though its
                        // suffix is set for any version.
                        Module1.gFuotaTestDoneTime = total_time;
                        PrjData.FotcElapsedTime = Module1.change_sec2str(Module1.gFuotaTestDoneTime);

                        set_certi_tested_tree_color(TREE_CERTI_FT_TC);
                    }
                }
                // 2020.11.06 
                else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                {
                    // Under 1.0.4 only the ALL set keeps a total.
                    if (Cert_idx == _Certi_t.GLORA_CERTI_ALL)
                    {
                        Module1.gAllTestDoneTime = total_time;
                        PrjData.AllElapsedTime = Module1.change_sec2str(Module1.gAllTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_ALL_TC);
                    }
                }
            }
            catch (Exception err)
            {
                // The message names the suffix being read; results filled before the failure stay
                // in the arrays.
                MessageBox.Show("Fail to read tested result data-" + tmps0);
            }
        }

        /// <summary>
        /// Disables when the project name is ".\\" or "NONE", the DUT name is empty or "NONE", or
        /// CB_DUT_LIST has no text. Both branches touch the same controls, so a control added to
        /// one branch must be added to the other.
        /// </summary>
        private void enable_util_menu_buttons()
        {
            // Utilities의 각 탭에 있는 버튼들을 Project와 DUT가 생성되지 않는 경우 Disable한다.
            if ((PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length == 0))
            {
                gui_set_cert_config_btns_false();
                set_perf_config_btns_false();

                BT_LINK_ANA_CFG.Enabled = false;
                BT_START_LOGGING.Enabled = false;

                PN_AFCNT.Enabled = false;
                PN_FCNT_TITLE.Enabled = false;
                PN_UPDATE_FCNT.Enabled = false;

                BT_UTIL_MFG_CFG.Enabled = false;

                BT_UTIL_FUOTA_CFG.Enabled = false;       //2020.08.11
                BT_UTIL_FUOTA_RWC_CFG.Enabled = false;  // 2020.09.02

                dUTControlToolStripMenuItem.Enabled = false;
                delCurrentDUTToolStripMenuItem1.Enabled = false;
                dUTControlToolStripMenuItem.Enabled = false;
                controlDUTGWToolStripMenuItem.Enabled = false;
                remoteByOtherToolStripMenuItem.Enabled = false;
            }
            else
            {
                gui_set_cert_config_btns_true();
                set_perf_config_btns_true();

                BT_LINK_ANA_CFG.Enabled = true;
                BT_START_LOGGING.Enabled = true;

                PN_AFCNT.Enabled = true;
                PN_FCNT_TITLE.Enabled = true;
                PN_UPDATE_FCNT.Enabled = true;

                BT_UTIL_MFG_CFG.Enabled = true;

                BT_UTIL_FUOTA_CFG.Enabled = true;       // 2020.08.11
                BT_UTIL_FUOTA_RWC_CFG.Enabled = true;  // 2020.09.02

                dUTControlToolStripMenuItem.Enabled = true;
                delCurrentDUTToolStripMenuItem1.Enabled = true;
                dUTControlToolStripMenuItem.Enabled = true;
                controlDUTGWToolStripMenuItem.Enabled = true;
                remoteByOtherToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Reset first so repeated calls do not accumulate; the total of the RX1, RX2 and power
        /// parts is converted by change_sec2str into PrjData.
        /// </summary>
        private void calc_perf_tested_time()
        {
            Module1.gPerfPerElapsedTime = 0;
            Module1.gPerfPerElapsedTime += calc_perf_per_rx1_tested_time();
            Module1.gPerfPerElapsedTime += calc_perf_per_rx2_tested_time();
            Module1.gPerfPerElapsedTime += calc_perf_per_pow_tested_time();
            PrjData.PerfPerElasedTime = Module1.change_sec2str(Module1.gPerfPerElapsedTime);
        }

    }
}
