/*
 * Drives part of the LoRa test form's GUI. It moves the main tab to the performance view or to a
 * certification tree, based on the DUT type, version and region labels. It also resolves project
 * and DUT file names from PrjData, opens a project, enables menu items, paints colour schemes, and
 * switches and refreshes the gateway and LBT result pages. Paths flow from PrjData.PrjPath:
 * set_prj_ini_name and set_dut_ini_name build the .prj, DUT folder and DUT .ini names, and the
 * result readers look for files inside PrjData.DutPath. Module1 globals are shared state:
 * gCurGwTestSel decides which panels invalidate_gw_auto_graph repaints, while gOpeningPrjFlag,
 * gInvalidate_gw_flag and gDisp_thread_flag mark work in progress.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using myini;
using Word = Microsoft.Office.Interop.Word ;
using static myini.INI;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {



        /// <summary>
        /// Chooses what the main tab area shows, from the DUT type, version and region label texts.
        /// It acts only when the certification tab is selected, or, for a gateway, the FUOTA RWC
        /// utility sub-tab. Combinations without a certification tree move to the performance tab.
        /// Supported ones get their region tree's first node selected and a summary table drawn
        /// into richTextBox1. Every test is a substring match, so the first branch whose text fits
        /// wins.
        /// </summary>
        private void select_main_tab_sub_tab()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END") && TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                // Versions 1.0.2 and 1.0.3 use one tree per region, 1.0.4 uses the combined ALL
                // tree below, and any other version falls to the performance tab.
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                {
                    // These regions have no per-region tree for these versions, so the view leaves
                    // the certification tab. A region matching neither this test nor any branch
                    // below leaves the selected tab and the trees untouched.
                    if (LB_CFG_REGION.Text.Contains("EU_4") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("RU") || LB_CFG_REGION.Text.Contains("KZ") || LB_CFG_REGION.Text.Contains("IL"))
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }
                    else if (LB_CFG_REGION.Text.Contains("EU_8"))
                    {
                        // Nodes[0] throws if the tree holds no node, so each region tree must be
                        // populated before this method runs; the same holds for the other region
                        // trees below.
                        TREE_CERTI_EU_TC.SelectedNode = TREE_CERTI_EU_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_EUTC, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("US"))
                    {
                        TREE_CERTI_US_TC.SelectedNode = TREE_CERTI_US_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_USTC, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("KR"))
                    {
                        TREE_CERTI_KR_TC.SelectedNode = TREE_CERTI_KR_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_KRTC, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("AS"))
                    {
                        TREE_CERTI_AS_TC.SelectedNode = TREE_CERTI_AS_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_ASTC, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("IN"))
                    {
                        TREE_CERTI_IN_TC.SelectedNode = TREE_CERTI_IN_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_INTC, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("SK"))
                    {
                        TREE_CERTI_SK_TC.SelectedNode = TREE_CERTI_SK_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_SKTTC, richTextBox1);
                    }
                }
                else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                {
                    // For 1.0.4, CN and KZ go to the performance tab, and so does KR when the
                    // operator label contains "SK". Example: a KR region with operator text "SKT"
                    // goes to the performance tab, while the same region with any other operator
                    // uses the ALL tree.
                    if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KZ") || (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("SK")))
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }
                    else
                    {
                        // Unlike the per-region branches above, this branch also switches the
                        // certification sub-tab, to TAB_CERTI_ALL.
                        TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
                        TREE_CERTI_ALL_TC.SelectedNode = TREE_CERTI_ALL_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERT_ALLTC, richTextBox1);
                    }
                }
                else
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") && TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                // A gateway DUT is always moved off the certification tab to performance.
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
            }

            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") && TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
            {
                // A gateway on the FUOTA RWC utility sub-tab is also moved to performance; other
                // utility sub-tabs stay as they are.
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
            }
        }
        /// <summary>
        /// Sets the text colour of the six gateway auto-test title labels to black;
        /// init_perf_gw_auto_gui_status calls this when it resets the gateway page.
        /// </summary>
        private void set_gw_auto_titletext_color_black()
        {
            LB_GW_AUTO_TX_TABLE.ForeColor = System.Drawing.Color.Black;
            LB_GW_AUTO_SENS.ForeColor = System.Drawing.Color.Black;
            LB_GW_AUTO_RSSI.ForeColor = System.Drawing.Color.Black;
            LB_GW_AUTO_FOFS.ForeColor = System.Drawing.Color.Black;
            LB_GW_AUTO_CW_INF.ForeColor = System.Drawing.Color.Black;
            LB_GW_AUTO_ADJ.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Writes per-item certification results into the DUT INI object for certificate Cert.
        /// ITEM, TRESULT and TTIME are parallel native arrays that must each hold at least num_test
        /// entries. ITEM[i] is a null-terminated 8-bit string that new string(sbyte*) turns into
        /// the key. A num_test of zero or less writes nothing.
        /// </summary>
        private unsafe void save_cert_test_result(INI dut_ini, string Cert, int* TRESULT, sbyte** ITEM, int* TTIME, int num_test)
        {
            int i;
            // Any exception ends the loop silently, so items after the failing one stay unwritten
            // and the caller gets no signal.
            try
            {
                for (i = 0; i < num_test; i++)
                {
                    // The result code becomes text through Module1.get_result_text_ato_value and
                    // is stored in section "TESTED_ITEM_INFO_"+Cert. Example: item "TC1" with Cert
                    // "EU" is written as key TC1 in section TESTED_ITEM_INFO_EU.
                    dut_ini.writeINI("TESTED_ITEM_INFO_" + Cert, new string(ITEM[i]), Module1.get_result_text_ato_value(TRESULT[i]));
                    // A result of 0 gets no time entry, so only items with a nonzero result appear
                    // in TESTED_TIME_INFO_<Cert>, under key <item>_TIME.
                    if (TRESULT[i] != 0)
                    {
                        dut_ini.writeINI("TESTED_TIME_INFO_" + Cert, (new string(ITEM[i])) + "_TIME", TTIME[i]);
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Derives the project INI name and its mother path from PrjData.PrjPath; the project name
        /// "NONE" marks no project and blanks both. Example: PrjPath "C:\\Work\\Proj1" gives
        /// PrjIniName "C:\\Work\\Proj1.prj", a file beside the project folder, not inside it.
        /// </summary>
        private void set_prj_ini_name()
        {
            if (PrjData.PrjName.Equals("NONE"))
            {
                PrjData.PrjIniName = "NONE";
                PrjData.MotherPath = "";
            }
            else
            {
                PrjData.PrjIniName = PrjData.PrjPath + ".prj";
                // MotherPath is computed from the finished .prj name, so PrjIniName has to be set
                // first.
                PrjData.MotherPath = Module1.mother_path(PrjData.PrjIniName);
            }
        }
        /// <summary>
        /// Builds the DUT folder path and DUT INI name under PrjPath and shows the folder in
        /// TB_DUT_PATH. Example: PrjPath "C:\\Work\\Proj1" with DutName "D1" gives DutPath
        /// "C:\\Work\\Proj1\\D1" and DutIniName "C:\\Work\\Proj1\\D1.ini", beside that folder. With
        /// DutName "NONE" only DutIniName changes; DutPath and the text box keep their earlier
        /// values.
        /// </summary>
        private void set_dut_ini_name()
        {
            if (PrjData.DutName.Equals("NONE"))
            {
                PrjData.DutIniName = "NONE";
            }
            else
            {
                PrjData.DutPath = PrjData.PrjPath + "\\" + PrjData.DutName;
                TB_DUT_PATH.Text = PrjData.DutPath;
                PrjData.DutIniName = PrjData.PrjPath + "\\" + PrjData.DutName + ".ini";
            }
        }
        /// <summary>
        /// Opens the current project. It resolves the INI name, loads it with open_ini_prj, makes
        /// sure the project folder exists and selects the DUT named in PrjData.DutName. It then
        /// refreshes the button states, the status bar and the configuration labels.
        /// Module1.gOpeningPrjFlag is set to 1 while the method works.
        /// </summary>
        private void open_project_infos()
        {
            int i = 0;

            Module1.gOpeningPrjFlag = 1;
            set_prj_ini_name();
            // With no project INI there is nothing to load, so the method returns here before any
            // GUI refresh.
            if ((PrjData.PrjIniName.Length == 0) || PrjData.PrjIniName.Equals("NONE"))
            {
                return;
            }

            open_ini_prj(PrjData.PrjIniName);
            // The folder is created only for a real project with a non-empty path other than
            // ".\\"; otherwise i stays 0 and the DUT selection step is skipped.
            // Directory.CreateDirectory also succeeds when the folder already exists, so an
            // existing project sets i to 1 as well.
            if ((!PrjData.PrjName.Equals("NONE")) && (PrjData.PrjPath.Length > 0)&& (!PrjData.PrjPath.Equals(".\\")))
            {
                try
                {
                    Directory.CreateDirectory(PrjData.PrjPath);
                    i = 1;
                }
                catch (Exception)
                {
                    // A failure to create the folder, such as an invalid path or denied access,
                    // also skips DUT selection.
                    i = 0;
                }
            }
            if (i == 1)
            {
                // DUT paths are built from PrjPath, so this step runs only after the project INI
                // has been opened.
                set_dut_ini_name();
                int j = 0;

                // Looks up DutName in the combo box; if it is absent, j stays 0 and the first DUT
                // is selected instead. Example: list {A, B, C} with DutName "B" selects index 1,
                // while DutName "X" selects index 0. SelectedIndex is set before
                // select_dut_list_and_run, so that call sees the chosen entry.
                if (CB_DUT_LIST.Items.Count > 0)
                {
                    for (int k = 0; k < CB_DUT_LIST.Items.Count; k++)
                    {
                        if (CB_DUT_LIST.Items[k].ToString().Equals(PrjData.DutName))
                        {
                            j = k;
                            break;
                        }
                    }
                    CB_DUT_LIST.SelectedIndex = j;
                    select_dut_list_and_run();
                }
                else
                {
                    // An empty list shows "NONE", the same no-DUT marker PrjData uses.
                    CB_DUT_LIST.Text = "NONE";
                }

                Module1.Sleep(300);
            }
            if (PrjData.PrjName.Equals("NONE"))
            {
                // New DUTs can be added only inside a named project.
                BT_NEW_DUT.Enabled = false;
            }
            else
            {
                BT_NEW_DUT.Enabled = true;
            }

            // These run on every path past the early return, so the delete items follow the final
            // DutName and combo box text.
            set_en_dis_del_cur_dut();
            set_en_dis_del_cur_prj();

            set_config_display_status_bar();
            set_dut_cfg_labels();
            // Clears the opening flag set at the start of the method.
            Module1.gOpeningPrjFlag = 0;
        }

        /// <summary>
        /// Enables the delete-DUT menu item only when a DUT is named (neither empty nor "NONE") and
        /// the combo box shows some text.
        /// </summary>
        private void set_en_dis_del_cur_dut()
        {
            if ((PrjData.DutName.Length == 0) || PrjData.DutName.Equals("NONE") || (CB_DUT_LIST.Text.Length == 0))
            {
                /*delete this dut*/
                delCurrentDUTToolStripMenuItem1.Enabled = false;
            }
            else
            {
                delCurrentDUTToolStripMenuItem1.Enabled = true;
            }

        }

        /// <summary>
        /// Enables the delete-project item from the DUT name, not the project name: an empty name
        /// or "NONE" disables it. Unlike set_en_dis_del_cur_dut, the combo box text is not checked.
        /// </summary>
        private void set_en_dis_del_cur_prj()
        {
            if ((PrjData.DutName.Length == 0) || PrjData.DutName.Equals("NONE"))
            {
                /*delete this prj*/
                delCurrentProjectToolStripMenuItem1.Enabled = false;
            }
            else
            {
                delCurrentProjectToolStripMenuItem1.Enabled = true;
            }
        }
        /// <summary>
        /// Applies the colour scheme chosen by the RB_GRAY, RB_BLUE and RB_GREEN radio buttons to
        /// panels, labels and edit fields across the form. Ten colour roles are set up first, then
        /// each role is assigned to its group of controls. Adding a control to the scheme therefore
        /// means one more line in the matching group.
        /// </summary>
        private void setup_color_titlebar()
        {
            // These defaults apply when no scheme button is checked. They differ from the blue
            // scheme in several roles, such as panel background, edit and tree view colours.
            System.Drawing.Color clr_TitleFont = System.Drawing.Color.White;
            System.Drawing.Color clr_PanelBackGnd = System.Drawing.Color.White;



            System.Drawing.Color clr_MenuBack = System.Drawing.Color.MidnightBlue;
            System.Drawing.Color clr_EditBack = System.Drawing.Color.MidnightBlue;
            System.Drawing.Color clr_TitleBack = System.Drawing.Color.CornflowerBlue;
            System.Drawing.Color clr_DarkTitleBack = System.Drawing.Color.SkyBlue;
            System.Drawing.Color clr_GrpBoxBack = System.Drawing.Color.AliceBlue;
            System.Drawing.Color clr_GrpBoxTitle = System.Drawing.Color.ForestGreen;
            System.Drawing.Color clr_ComboBoxBack = System.Drawing.Color.AliceBlue;
            System.Drawing.Color clr_TreeViewBack = System.Drawing.Color.AliceBlue;

            // Only the first checked button, in gray, blue, green order, decides the scheme.
            if (RB_GRAY.Checked == true)
            {
                clr_TitleFont = System.Drawing.Color.White;
                clr_PanelBackGnd = System.Drawing.Color.GhostWhite;
                clr_MenuBack = System.Drawing.Color.Black;
                clr_EditBack = System.Drawing.Color.Black;
                clr_TitleBack = System.Drawing.Color.Gray;
                clr_DarkTitleBack = System.Drawing.Color.LightGray;
                clr_GrpBoxBack = System.Drawing.Color.WhiteSmoke;
                clr_GrpBoxTitle = System.Drawing.Color.LightGray;
                clr_ComboBoxBack = System.Drawing.Color.GhostWhite;
                clr_TreeViewBack = System.Drawing.Color.FloralWhite;
            }
            else if (RB_BLUE.Checked == true)
            {
                clr_TitleFont = System.Drawing.Color.White;
                clr_PanelBackGnd = System.Drawing.Color.AliceBlue;
                clr_MenuBack = System.Drawing.Color.MidnightBlue;
                clr_EditBack = System.Drawing.Color.Navy;
                clr_TitleBack = System.Drawing.Color.CornflowerBlue;
                clr_DarkTitleBack = System.Drawing.Color.LightSteelBlue;
                clr_GrpBoxBack = System.Drawing.Color.AliceBlue;
                clr_GrpBoxTitle = System.Drawing.Color.LightSteelBlue;
                clr_ComboBoxBack = System.Drawing.Color.AliceBlue;
                clr_TreeViewBack = System.Drawing.Color.Azure;
            }
            else if (RB_GREEN.Checked == true)
            {
                clr_TitleFont = System.Drawing.Color.White;
                clr_PanelBackGnd = System.Drawing.Color.Honeydew;
                clr_MenuBack = System.Drawing.Color.DarkSlateGray;
                clr_EditBack = System.Drawing.Color.DarkSlateGray;
                clr_TitleBack = System.Drawing.Color.DarkSeaGreen;
                clr_DarkTitleBack = System.Drawing.Color.Honeydew;
                clr_GrpBoxTitle = System.Drawing.Color.ForestGreen;
                clr_GrpBoxBack = System.Drawing.Color.MintCream;
                clr_ComboBoxBack = System.Drawing.Color.Honeydew;
                clr_TreeViewBack = System.Drawing.Color.MintCream;
            }

            panel38.BackColor = clr_ComboBoxBack;
            panel40.BackColor = clr_ComboBoxBack;
            PN_RF_CH_LIST.BackColor = clr_ComboBoxBack;

            PN_OTAA.BackColor = clr_TreeViewBack;
            PN_ABP.BackColor = clr_TreeViewBack;
            RTB_UL_CH_LISTUP.BackColor = clr_TreeViewBack;
            RTB_DL_CH_LISTUP.BackColor = clr_TreeViewBack;

            menuStrip1.BackColor = clr_MenuBack;
            PN_STATUS_BOTTOM.BackColor = clr_MenuBack;
            LB_RWC5020x.BackColor = clr_MenuBack;
            TB_CURRENT_WORK.BackColor = clr_MenuBack;
            TB_STATUS.BackColor = clr_MenuBack;
            PN_CONNECT_SETUP.BackColor = clr_MenuBack;


            GB_PRJ_PATH.BackColor = clr_EditBack;
            CB_DUT_LIST.BackColor = clr_EditBack;
            GB_REPORT_PATH.BackColor = clr_EditBack;
            BT_NEW_DUT.BackColor = clr_EditBack;
            TB_PRJ_NAME.BackColor = clr_EditBack;
            TB_REPORT_FNAME.BackColor = clr_EditBack;
            TB_PROJECT_PATH.BackColor = clr_EditBack;
            // This label takes the edit colour as its text colour, not as its background.
            LB_SEND_MAC_CMD_TITLE.ForeColor = clr_EditBack;
            TB_DUT_PATH.BackColor = clr_EditBack;

            PN_FUOTA_CERT_TITLE.BackColor = clr_TitleBack;
            PN_NST_TEST_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_EU_TITLE.BackColor = clr_TitleBack;

            PN_UTIL_DUT_CTRL_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_AS_TITLE.BackColor = clr_TitleBack;
            PN_UTIL_MFG_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_US_TITLE.BackColor = clr_TitleBack;
            PN_UTIL_LBT_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_KR_TITLE.BackColor = clr_TitleBack;
            PN_UTIL_GW_NST_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_SKT_TITLE.BackColor = clr_TitleBack;
            PN_LINK_ANAL_TITLE.BackColor = clr_TitleBack;
            PN_NST_MSG_BOX_TITLE.BackColor = clr_TitleBack;
            PN_MFG_LOG_TITLE.BackColor = clr_TitleBack;
            PN_PERF_TITLE.BackColor = clr_TitleBack;
            PN_CERTI_IN_TITLE.BackColor = clr_TitleBack;
            PN_LINK_MAC_TITLE.BackColor = clr_TitleBack;
            PN_MAC_SCRIPT_EDIT.BackColor = clr_TitleBack;
            PN_SCRIPT_EDITOR_HEADER.BackColor = clr_TitleBack;

            PN_CERTI_ALL_TITLE.BackColor = clr_TitleBack;
            PN_MFG_WINDOW_TITLE.BackColor = clr_TitleBack;
            PN_UTIL_SCR_TITLE_BAR.BackColor = clr_TitleBack;
            PN_UTIL_RWC_CTRL_TITLE_BAR.BackColor = clr_TitleBack;
            PN_CERT_SIDE_TITLE.BackColor = clr_TitleBack;
            PN_PERF_SIDE_TITLE.BackColor = clr_TitleBack;
            PN_UTIL_SIDE_TITLE.BackColor = clr_TitleBack;
            PN_FUOTA_CERT_TITLE.BackColor = clr_TitleBack;
            PN_FUOTA_RWC_TITLE.BackColor = clr_TitleBack;

            PN_TIMER_TITLE_BAR.BackColor = clr_DarkTitleBack;
            panel13.BackColor = clr_DarkTitleBack;
            panel30.BackColor = clr_DarkTitleBack;
            PN_PACKET_DATA_LOG_TITLE.BackColor = clr_DarkTitleBack;

            PN_CONFIG_TITLE.BackColor = clr_GrpBoxTitle;
            // Each title label inside a group title bar gets clr_TitleFont as text colour while
            // its bar gets clr_GrpBoxTitle; clr_TitleFont is white in every scheme.
            LB_CONFIG_TITLE.ForeColor = clr_TitleFont;
            PN_DUT_PORT_CFG_TITLE.BackColor = clr_GrpBoxTitle;
            label30.ForeColor = clr_TitleFont;
            panel2.BackColor = clr_GrpBoxTitle;
            LB_DUT_PORT_CFG_TITLE.ForeColor = clr_TitleFont;
            PN_RWC5020_CON.BackColor = clr_GrpBoxTitle;
            LB_RWC5020_CON_TITLE.ForeColor = clr_TitleFont;
            panel34.BackColor = clr_GrpBoxTitle;
            label73.ForeColor = clr_TitleFont;
            panel44.BackColor = clr_GrpBoxTitle;
            label60.ForeColor = clr_TitleFont;
            panel12.BackColor = clr_GrpBoxTitle;
            label29.ForeColor = clr_TitleFont;
            PN_REMOTE_CTRL_BAR.BackColor = clr_GrpBoxTitle;
            LB_REMOTE_CTRL_TITLE.ForeColor = clr_TitleFont;
            panel71.BackColor = clr_GrpBoxTitle;
            PN_CHAMBER_PORT_CFG_TITLE.BackColor = clr_GrpBoxTitle;
            PN_GW_IP_CFG_TITLE.BackColor = clr_GrpBoxTitle;

            PN_IN_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;
            PN_EU_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;
            PN_AS_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;
            PN_US_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;
            PN_KR_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;
            PN_SKT_CERTI_BUTTONS.BackColor = clr_GrpBoxBack;

            panel56.BackColor = clr_GrpBoxBack;
            panel59.BackColor = clr_GrpBoxBack;
            panel45.BackColor = clr_GrpBoxBack;

            panel18.BackColor = clr_GrpBoxBack;
            panel46.BackColor = clr_GrpBoxBack;
            panel10.BackColor = clr_GrpBoxBack;
            panel39.BackColor = clr_GrpBoxBack;
            // These two sit in the group-box block but use the group-title and tree-view roles.
            PN_MALF_TITLE.BackColor = clr_GrpBoxTitle;
            PN_CREATING_DUT.BackColor = clr_TreeViewBack;

            panel3.BackColor = clr_PanelBackGnd;
            PN_RWC5020A_CONTROL.BackColor = clr_PanelBackGnd;
            PN_DUT_PORT_CFG.BackColor = clr_PanelBackGnd;
            PN_REPORT_LIST_BOX.BackColor = clr_PanelBackGnd;
            PN_CONFIG.BackColor = clr_PanelBackGnd;
            PN_CHAMBER_PORT_CFG.BackColor = clr_PanelBackGnd;
        }
        /// <summary>
        /// Queues a repaint of the result panels for the gateway test held in
        /// Module1.gCurGwTestSel. gInvalidate_gw_flag blocks a nested call while one is running.
        /// Nothing is invalidated while Module1.gTrasmitting_cmd is nonzero. Invalidate only marks
        /// a panel for repaint; the drawing happens later, when WinForms raises its Paint event.
        /// </summary>
        private void invalidate_gw_auto_graph()
        {         

            if (Module1.gInvalidate_gw_flag == 1)
            {
                return;
            }
            Module1.gInvalidate_gw_flag = 1;

            // The RSSI test repaints four graphs. The TX power test, shown in RTB_TX_POW_TBL, has
            // no branch here, so nothing is invalidated for it.
            if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_RSSI && Module1.gTrasmitting_cmd == 0)
            {
                PN_RSSI_CH_MEAN_VS_POW.Invalidate();
                PN_RSSI_CH_ERR_VS_POW.Invalidate();
                PN_SNR_VS_POW.Invalidate();
                PN_PER_VS_POW.Invalidate();
            }
            if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_SENS && Module1.gTrasmitting_cmd == 0)
            {
                PN_SENS_VS_POW.Invalidate();
            }
            if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_FREQ_OFFSET && Module1.gTrasmitting_cmd == 0)
            {
                PN_PER_VS_FOFFSET.Invalidate();
            }
            if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_CW_INF && Module1.gTrasmitting_cmd == 0)
            {
                PN_CW_INF_RESULT.Invalidate();
            }
            if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_COM && Module1.gTrasmitting_cmd == 0)
            {
                PN_GW_IMD_RESULT.Invalidate();
            }

            // Released at the end so that the next call can run.
            Module1.gInvalidate_gw_flag = 0;
        }

        /// <summary>
        /// Refreshes the gateway auto-test view after a resize request. It runs only when no
        /// document is being created and Module1.gResizeGwPN is nonzero. For the TX power test with
        /// no automatic test running, it rereads the results from file and refills the info box.
        /// The panels of the selected test are then invalidated.
        /// </summary>
        private void renew_gw_auto_test_graph_and_text()
        {
            if (Module1.gCreatingDocFlag == 0 && Module1.gResizeGwPN != 0)
            {
                if (Module1.gCurGwTestSel == (int)Module1._PerfTest_t.PERF_GW_TX_POW && Module1.gAtest_flag == 0)
                {
                    read_perf_gw_test_result(0);
                    update_gw_sens_checked();
                    // The tested-packet count and 16 go to gw_auto_result_info, whose returned
                    // text replaces the info box content.
                    RTB_GW_AUTO_INFO.Text = gw_auto_result_info(Module1.gGwTxpowTestedPkt, 16);
                }

                invalidate_gw_auto_graph();
            }
            // The request flag is cleared even when the refresh was skipped, so a resize during
            // document creation is not replayed later.
            Module1.gResizeGwPN = 0;
        }

        /// <summary>
        /// Resets the gateway auto-test page to the TX power test and highlights its label in
        /// LightSteelBlue, the others in AliceBlue, as set_perf_gw_auto_params does. It also turns
        /// the titles black and clears the log. The closing renew call redraws only if a resize is
        /// pending.
        /// </summary>
        private void init_perf_gw_auto_gui_status()
        {
            Module1.gCurGwTestSel = (int)Module1._PerfTest_t.PERF_GW_TX_POW;

            LB_GW_AUTO_TX_TABLE.BackColor = System.Drawing.Color.LightSteelBlue;
            LB_GW_AUTO_RSSI.BackColor = System.Drawing.Color.AliceBlue;
            LB_GW_AUTO_SENS.BackColor = System.Drawing.Color.AliceBlue;
            LB_GW_AUTO_FOFS.BackColor = System.Drawing.Color.AliceBlue;
            LB_GW_AUTO_CW_INF.BackColor = System.Drawing.Color.AliceBlue;
            LB_GW_AUTO_ADJ.BackColor = System.Drawing.Color.AliceBlue;

            set_gw_auto_titletext_color_black();
            RTB_GW_TESTING_LOG.Clear();
            renew_gw_auto_test_graph_and_text();
        }

        /// <summary>
        /// Loads stored gateway results for test idx from INI files in the DUT folder, named
        /// &lt;DutPath&gt;\&lt;DutName&gt;_GW_&lt;TEST&gt;_RESULT.ini. Example: DutPath "C:\\P\\D1"
        /// with DutName "D1" and idx 2 reads "C:\\P\\D1\\D1_GW_SENS_RESULT.ini". Missing files are
        /// skipped silently, and an idx outside 0 to 5 reads nothing. The method does nothing
        /// unless a project and a DUT are both named.
        /// </summary>
        private void read_perf_gw_test_result(int idx)
        {
            string filename = null;


            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }
            // Old log text and test time are cleared before reading, so a missing file leaves both
            // empty.
            RTB_GW_TESTING_LOG.Clear();
            LB_GW_TEST_TIME.Text = "";
            // The wait window opens only after the guard, and the catch below lets remov_wait_win
            // still run if a reader throws.
            popup_wait_win();
            filename = "";
            try
            {
                switch (idx)
                {
                    case 0:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_TXPOW_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_txpow_result_fromfile(filename);
                        }
                        break;
                    // Index 1 reads two files in turn, RSSI then PER; either may be absent.
                    case 1:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_RSSI_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_rssi_result_fromfile(filename);
                        }

                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_PER_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_per_result_fromfile(filename);
                        }
                        break;
                    case 2:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_SENS_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_sens_result_fromfile(filename);
                        }

                        break;
                    case 3:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_FOFS_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_fofs_result_fromfile(filename);
                        }
                        break;
                    case 4:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_CW_INF_RESULT.ini";
                        if (File.Exists(filename))
                        {
                            read_gw_cw_inf_result_fromfile(filename);
                        }
                        break;
                    case 5:
                        // The IMD file is read only while the adjacent-test checkbox is visible,
                        // the same check set_perf_gw_auto_params makes before raising
                        // PN_GW_IMD_RESULT.
                        if (CK_UTIL_GW_ADJ_TEST.Visible == true)
                        {
                            filename = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_IMD_RESULT.ini";
                            if (File.Exists(filename))
                            {
                                read_gw_imd_result_fromfile(filename);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
            remov_wait_win();
        }
        /// <summary>
        /// Shows a stored LBT result in richTextBox1: idx 0 is the channel-mode report and idx 1
        /// the burst-mode report, both .rtf files in the DUT folder. It is skipped without a named
        /// project and DUT, during an automatic test, or while gDisp_thread_flag marks another
        /// display as busy.
        /// </summary>
        private void read_perf_lbt_test_result(int idx)
        {
            string filename = null;

            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }
            if (Module1.gAtest_flag != 0 || Module1.gDisp_thread_flag != 0)
            {
                return;
            }
            // Set here and cleared at the end, so a second call arriving meanwhile returns at the
            // check above.
            Module1.gDisp_thread_flag = 1;

            filename = "";
            try
            {
                switch (idx)
                {
                    case 0:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_EDT_LBT_CHANN_MODE_TEST_RESULT.rtf";
                        break;
                    case 1:
                        filename = PrjData.DutPath + "\\" + PrjData.DutName + "_EDT_LBT_BURST_MODE_TEST_RESULT.rtf";
                        break;
                }
            }
            catch (Exception)
            {
            }
            richTextBox1.Clear();
            write_header_text_at_showbox("LBT TEST RESULT\n");
            // The report is added after the header line written just before it.
            read_file_copy_rtb(filename, richTextBox1);


            // Moves the caret back to the top of the shown report.
            richTextBox1.SelectionStart = 0;

            // After Module1.Sleep(100) the clipboard is cleared. A failure there, which can happen
            // while another process holds the clipboard, is ignored so that the busy flag is still
            // released.
            Module1.Sleep(100);
            try
            {
                Clipboard.Clear();
            }
            catch (Exception)
            {
            }
            Module1.gDisp_thread_flag = 0;
        }
        /// <summary>
        /// Switches the gateway auto-test page to test idx: 0 TX power table, 1 RSSI, 2
        /// sensitivity, 3 frequency tolerance, 4 CW interference, 5 adjacent. It stores idx in
        /// gCurGwTestSel and gGwAutoSelIndx and moves the matching group and panel into place. It
        /// then highlights the title label and loads that test's stored results.
        /// </summary>
        private void set_perf_gw_auto_params(int idx)
        {

            // Test 0 has no transmit-interval panel, and test 4 has no test-condition picture.
            PN_GW_ATUO_TX_INTV.Visible = (idx != 0);
            PN_GW_TEST_COND_PIC.Visible = idx != 4;


            Module1.gCurGwTestSel = idx;
            Module1.gGwAutoSelIndx = idx;
            // Tests 4 and 5 use a taller lower panel, so the packet-log title moves down from y
            // 394 to y 432.
            if (idx != 4 && idx != 5)
            {
                PN_PACKET_DATA_LOG_TITLE.Location = new Point(3, 394);
            }
            else
            {
                PN_PACKET_DATA_LOG_TITLE.Location = new Point(3, 432);
            }

            // The log box sits 3 pixels below its title; a title at y 394 with height 20 puts the
            // box at y 417.
            RTB_GW_TESTING_LOG.Location = new Point(PN_PACKET_DATA_LOG_TITLE.Location.X, PN_PACKET_DATA_LOG_TITLE.Location.Y + PN_PACKET_DATA_LOG_TITLE.Size.Height + 3);

            // Only the selected top group sits at x 4, and the others are parked at x 768. Idx 4
            // and 5 therefore leave all four top groups parked.
            if (idx == 0) GR_GW_TX_POW_TEST.Location = new Point(4, 0); else GR_GW_TX_POW_TEST.Location = new Point(768, 0);
            if (idx == 1) GR_GW_RSSI_TEST.Location = new Point(4, 0); else GR_GW_RSSI_TEST.Location = new Point(768, 0);
            if (idx == 2) GR_GW_SENS_TEST.Location = new Point(4, 0); else GR_GW_SENS_TEST.Location = new Point(768, 0);
            if (idx == 3) GR_GW_FREQ_TOL_TEST.Location = new Point(4, 0); else GR_GW_FREQ_TOL_TEST.Location = new Point(768, 0);

            // In the lower area PN_GW_NORM_TEST serves tests 0 to 3, while tests 4 and 5 each have
            // their own panel.
            if (idx != 4 && idx != 5) PN_GW_NORM_TEST.Location = new Point(0, 250); else PN_GW_NORM_TEST.Location = new Point(768, 250);
            if (idx == 4) PN_GW_CW_INF_TEST.Location = new Point(4, 250); else PN_GW_CW_INF_TEST.Location = new Point(768, 250);
            if (idx == 5) PN_GW_ADJ_TEST.Location = new Point(4, 250); else PN_GW_ADJ_TEST.Location = new Point(768, 250);


            set_perf_gw_auto_size_and_pos();

            if (idx == 0) LB_GW_AUTO_TX_TABLE.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_TX_TABLE.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 1) LB_GW_AUTO_RSSI.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_RSSI.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 2) LB_GW_AUTO_SENS.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_SENS.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 3) LB_GW_AUTO_FOFS.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_FOFS.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 4) LB_GW_AUTO_CW_INF.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_CW_INF.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 5) LB_GW_AUTO_ADJ.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_GW_AUTO_ADJ.BackColor = System.Drawing.Color.AliceBlue;

            // The skip button is hidden for the TX power test.
            BT_SKIP_GW_AUTO_SENS.Visible = (idx != 0);

            // For idx 5 the IMD panel is raised only while the adjacent-test checkbox is visible.
            if (idx == 0) RTB_TX_POW_TBL.BringToFront();
            else if (idx == 1)
            {
                PN_RSSI_CH_MEAN_VS_POW.BringToFront();
                PN_RSSI_CH_ERR_VS_POW.BringToFront();
                PN_PER_VS_POW.BringToFront();
                PN_SNR_VS_POW.BringToFront();
            }
            else if (idx == 2)
            {
                PN_SENS_VS_POW.BringToFront();
            }
            else if (idx == 3)
            {
                PN_PER_VS_FOFFSET.BringToFront();
            }
            else if (idx == 4)
            {
                PN_CW_INF_RESULT.BringToFront();
            }
            else if (idx == 5 && CK_UTIL_GW_ADJ_TEST.Visible == true)
            {
                PN_GW_IMD_RESULT.BringToFront();
            }
            CK_SHOW_CW_INF_SPEC.Visible = (idx == 4);
            // The result group caption repeats the selected title label; for idx 1 it reads
            // "RESULT INFO : " followed by LB_GW_AUTO_RSSI's text.
            if (idx == 0) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_TX_TABLE.Text;
            else if (idx == 1) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_RSSI.Text;
            else if (idx == 2) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_SENS.Text;
            else if (idx == 3) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_FOFS.Text;
            else if (idx == 4) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_CW_INF.Text;
            else if (idx == 5) GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_ADJ.Text;

            // Results load last, into a page already laid out for idx.
            read_perf_gw_test_result(idx);
        }

        /// <summary>
        /// Selects LBT test idx (0 channel mode, 1 burst mode), highlights its title and clears
        /// richTextBox1. A stored result is loaded only when the selected title's text colour is
        /// not black; with a black title the box stays empty.
        /// </summary>
        private void set_perf_lbt_auto_params(int idx)
        {
            Module1.gCurLbtTestSel = idx;
            if (idx == 0) LB_LBT_CH_MODE_TITLE.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_LBT_CH_MODE_TITLE.BackColor = System.Drawing.Color.AliceBlue;

            if (idx == 1) LB_LBT_BURST_MODE_TITLE.BackColor = System.Drawing.Color.LightSteelBlue;
            else LB_LBT_BURST_MODE_TITLE.BackColor = System.Drawing.Color.AliceBlue;

            richTextBox1.Clear();
            

            if (idx == 0 && LB_LBT_CH_MODE_TITLE.ForeColor != System.Drawing.Color.Black)
            { read_perf_lbt_test_result(idx); }

            if (idx == 1 && LB_LBT_BURST_MODE_TITLE.ForeColor != System.Drawing.Color.Black)
            { read_perf_lbt_test_result(idx); }
        }

        /// <summary>
        /// Resets the gateway RSSI test accumulators before a run. The minimum starts at 0x2710
        /// (10000) and the maximum at -10000, so the first sample lowers the minimum if it is below
        /// 10000 and raises the maximum if it is above -10000. Averages and the received-packet
        /// count start at zero.
        /// </summary>
        private void init_gw_auto_rssi_testing_mem()
        {
            int ch_idx;
            int tx_idx;
            Module1.gRssiMinLin = 0x2710;
            Module1.gRssiMaxLin = -10000;
            Module1.gRssiAvgLin = 0;
            Module1.gSnrMinLin = 0x2710;
            Module1.gSnrMaxLin = -10000;
            Module1.gSnrAvgLin = 0;
            Module1.gRxpkCnt = 0;

            // 3 channel indices times 7 tx_idx values gives 21 lines reset through
            // init_rssi_testing_mem_line.
            for (ch_idx = 0; ch_idx < 3; ch_idx = ch_idx + 1)
            {
                for (tx_idx = 0; tx_idx < 7; tx_idx = tx_idx + 1)
                {
                    init_rssi_testing_mem_line(ch_idx, tx_idx);
                }
            }
        }
    }
}
