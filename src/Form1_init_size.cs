/*
 * Sets the starting layout of the main form, loads a project path and name into their text boxes,
 * and sets the default values for the gateway auto-test controls. The layout method mixes fixed
 * pixel sizes and positions with values taken from the form's current Width, Height and Size. Some
 * values are chained from controls placed earlier in the same method, so reordering its statements
 * changes the result. Many panels get negative coordinates, which puts them outside their parent's
 * client area. After the direct assignments, the layout method hands off to further layout and
 * display helpers.
 */
namespace LoRa
{
    partial class Form1
    {
        /// <summary>
        /// Runs a long series of Size and Location assignments. Later statements sometimes read
        /// values written by earlier ones, such as GR_CONFIG_KEYS, PN_GRAPH_BACK, GB_PRJ_PATH and
        /// PN_REPORT_WIN, so move statements only together with the lines that depend on them.
        /// Form-relative values use the form size at the time of the call, so calling this again
        /// after a resize recomputes them.
        /// </summary>
        private void set_init_form_size_and_pos()
        {
            PN_PERF_PER_TARGET_CH_INFO.Size = new System.Drawing.Size(230, 130);
            PN_PERF_PER_TARGET_CH_INFO.Location = new System.Drawing.Point(
                                                        30, 355);
            // DGRID_PERF_ED_PER_TARGET_CH_FREQ
            DGRID_PERF_ED_PER_TARGET_CH_FREQ.Location = new System.Drawing.Point(
                                            -4, 14);
            // X offset used for the report-area panels further down, both as their left edge and
            // as the amount subtracted from the form width when sizing them.
            const int CONF_CH_PARM_POS = 683;
            GR_MAC_CMD_EDIT.Size = new System.Drawing.Size(655, 106);

            PN_GRAPH_BACK.Location = new System.Drawing.Point(9, 5);

            PN_PERF_TXPOW_SF.Location = new System.Drawing.Point(75, 57);
            PN_PERF_CW_PARAM.Location = new System.Drawing.Point(75, 57);            
            RTB_TX_POW_TBL.Location = new System.Drawing.Point(1, 0);
            
            PN_PERF_CW_INF_FREQ_SET.Location = new System.Drawing.Point(360, 380);

            PN_GW_CW_INF_TEST.Size = new System.Drawing.Size(524, 448);            
            PN_GW_ADJ_TEST.Size = new System.Drawing.Size(524, 448);
            PN_GW_NORM_TEST.Size = new System.Drawing.Size(524, 448);
                        
            PN_PACKET_DATA_LOG_TITLE.Location = new System.Drawing.Point(3, 394);


            GR_GW_RSSI_TEST.Size = new System.Drawing.Size(250, 140);
            GR_GW_TX_POW_TEST.Size = new System.Drawing.Size(250, 140);
            GR_GW_SENS_TEST.Size = new System.Drawing.Size(250, 140);
            GR_GW_FREQ_TOL_TEST.Size = new System.Drawing.Size(250, 140);

            GR_USER_PAYLOAD.Size = new System.Drawing.Size(652, 80);
            PN_PC_REMOTE_CMD_LIST.Size = new System.Drawing.Size(450, 600);

            PN_RF_CN_RXC_INFO.Location = new System.Drawing.Point(8, 35);
            PN_CH_MASK_CK.Location = new System.Drawing.Point(11, 0 + 67);
            PN_PERF_SCENARIO.Location = new System.Drawing.Point(11, 0 + 97);
            PN_PERF_ED_RX2_FREQ.Location = new System.Drawing.Point(11, 0 + 67);
            VSCR_ADV_PARM.Size = new System.Drawing.Size(VSCR_ADV_PARM.Size.Width,
                                                         275);
            GR_PROT_PARM_CLASS_B.Location = new System.Drawing.Point(2, 152);                                         

            PN_GW_IP_CFG.Location = new System.Drawing.Point(432, 155);
            PN_GW_IP_CFG.Size = new System.Drawing.Size(274, 140);

            // Stacks PN_OTAA under PN_PROT_PARAM_ED_ACT_COND with a 3 px gap when that panel is
            // visible, for example Y 10 and height 50 gives Y 63. When it is hidden, PN_OTAA takes
            // over its Y so that no gap is left.
            if (PN_PROT_PARAM_ED_ACT_COND.Visible == true)
                PN_OTAA.Location = new System.Drawing.Point(PN_OTAA.Location.X,
                                                            PN_PROT_PARAM_ED_ACT_COND.Location.Y +
                                                            PN_PROT_PARAM_ED_ACT_COND.Size.Height +
                                                            3);                                                                
            else
                PN_OTAA.Location = new System.Drawing.Point(PN_OTAA.Location.X,
                                                            PN_PROT_PARAM_ED_ACT_COND.Location.Y);
                                                              
            // Chained below PN_OTAA with a 3 px gap, so it must come after the PN_OTAA placement
            // above.
            PN_ABP.Location = new System.Drawing.Point(PN_ABP.Location.X,
                                                       PN_OTAA.Location.Y +
                                                       PN_OTAA.Size.Height +
                                                       3);

            // Height grows to reach the bottom of PN_ABP plus 3 px, so this depends on the two
            // placements above. The width is replaced by 336 further down, but that later line
            // keeps the height computed here.
            GR_CONFIG_KEYS.Size = new System.Drawing.Size(GR_CONFIG_KEYS.Size.Width,
                                                           PN_ABP.Location.Y +
                                                           PN_ABP.Size.Height +
                                                           3);

            // Aligns these group boxes to X = 2 and keeps their existing Y positions. Their sizes
            // are set a few lines below.
            GR_PROT_PARM_TIME_INFO.Location = new System.Drawing.Point(2,
                                                    GR_PROT_PARM_TIME_INFO.Location.Y);
            GR_PROT_MAC_RESP_LINK_ANS.Location = new System.Drawing.Point(2,
                                                    GR_PROT_MAC_RESP_LINK_ANS.Location.Y);
            GR_PROT_MAC_RESP_DEV_STAT.Location = new System.Drawing.Point(2,
                                                    GR_PROT_MAC_RESP_DEV_STAT.Location.Y);
            GR_PROT_MAC_RESP_JACC.Location = new System.Drawing.Point(2,
                                                    GR_PROT_MAC_RESP_JACC.Location.Y);
            GR_PROT_LINK_PARAM.Location = new System.Drawing.Point(2,
                                                    GR_PROT_LINK_PARAM.Location.Y);

            PN_CH_GRP_ITEM.Location = new System.Drawing.Point(215, 18);
            
            GR_PROT_MAC_RESP_DEV_STAT.Size = new System.Drawing.Size(336, 64);
            GR_PROT_PARM_TIME_INFO.Size = new System.Drawing.Size(336, 143);
            GR_PROT_MAC_RESP_LINK_ANS.Size = new System.Drawing.Size(336, 64);
            GR_PROT_LINK_PARAM.Size = new System.Drawing.Size(336, 78);
            GR_CONFIG_KEYS.Size = new System.Drawing.Size(336, GR_CONFIG_KEYS.Size.Height);
            // Height follows the bottom edge of PN_PROT_BEACON_INFO plus 5 px. The width matches
            // the other 336 px protocol group boxes.
            GR_PROT_PARM_CLASS_B.Size = new System.Drawing.Size(336, 
                                                                PN_PROT_BEACON_INFO.Location.Y +
                                                                PN_PROT_BEACON_INFO.Size.Height +
                                                                5);
            GR_PROT_MAC_RESP_JACC.Size = new System.Drawing.Size(336, 124);

            PN_ADV_PARM.Size = new System.Drawing.Size(354, 380);
            PN_ADV_PARM_EXT.Size = new System.Drawing.Size(354, 275);
            PN_CH_PARM_EXT.Size = new System.Drawing.Size(354, 275);

            panel57.Size = new System.Drawing.Size(722, 400);
            panel20.Size = new System.Drawing.Size(724, 460);
            PN_PERF_TEST_CONFIG.Size = new System.Drawing.Size(737, 427);

            panel11.Location = new System.Drawing.Point(6, 383);
            // Moved above the top edge; its width is widened to 2500 later in this method.
            PN_LINK_LOG_NS_HEAD.Location = new System.Drawing.Point(0, -200);
            PN_MFG_WINDOW.Size = new System.Drawing.Size(649, 465);
            // A Y of -1000 with a height of 465 keeps the whole panel above the parent's visible
            // area.
            PN_MFG_WINDOW.Location = new System.Drawing.Point(8, -1000);

            PN_PERF_PER_PARAM.Location = new System.Drawing.Point(4, 3);

            // A left edge of -510 with a width of 208 keeps the panel off the left side. The Y
            // value centres the panel vertically, because 62 is half of the 124 px height set just
            // below. For example, a form height of 800 gives 338. A form height of 100 gives -12,
            // which is not positive, so 10 is used instead.
            PN_WAIT_WINDOW.Location = new System.Drawing.Point(-510, 
                                                               (Size.Height / 2 - 62 > 0) ? Size.Height / 2 - 62 : 10);
            // Made visible even though it stays at the off-screen X set above.
            PN_WAIT_WINDOW.Visible = true;
            PN_WAIT_WINDOW.Size = new System.Drawing.Size(208, 124);
            TB_WAIT_MSG.Size = new System.Drawing.Size(168, 22);

            // Each certification parameter panel is placed with its top at -300, and with a height
            // of 90 its bottom is at -210, so none of it shows until it is moved elsewhere.
            PN_EU_CERTI_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_US_CERTI_2_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_US_CERTI_7_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_US_CERTI_8_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_US_CERTI_PER_PARAM.Location = new System.Drawing.Point(20, -300);

            PN_US_CERTI_PER_PARAM.Size = new System.Drawing.Size(490, 90);
            PN_US_CERTI_7_PARAM.Size = new System.Drawing.Size(490, 90);
            PN_US_CERTI_8_PARAM.Size = new System.Drawing.Size(490, 90);
            PN_US_CERTI_2_PARAM.Size = new System.Drawing.Size(490, 90);

            PN_CONFIG.Location = new System.Drawing.Point(145, 26);
            
            PN_CONFIG.Size = new System.Drawing.Size(212, 384);

            PN_CREATING_DUT.Location = new System.Drawing.Point(680, 30);
            PN_CREATING_DUT.Size = new System.Drawing.Size(285, 246);

            PN_DUT_CMD.Location = new System.Drawing.Point(380, 230);
            PN_DUT_CMD.Size = new System.Drawing.Size(614, 388);

            PN_MAIN_MENU.Location = new System.Drawing.Point(5, 71);

            // These three port configuration panels share one position. PN_DUT_PORT_CFG later gets
            // its Y changed to 275 while keeping X 430.
            PN_DUT_PORT_CFG.Location = new System.Drawing.Point(430, 155);
            PN_REMOTE_PORT_CFG.Location = new System.Drawing.Point(430, 155);
            PN_CHAMBER_PORT_CFG.Location = new System.Drawing.Point(430, 155);

            PN_DUT_PORT_CFG.Size = new System.Drawing.Size(235, 112);
            PN_REMOTE_PORT_CFG.Size = new System.Drawing.Size(235, 112);
            PN_CHAMBER_PORT_CFG.Size = new System.Drawing.Size(235, 110);
            PN_NEW_CN_CHPLAN.Location = new System.Drawing.Point(72, 137);
            PN_NEW_AS_CHMODE.Location = new System.Drawing.Point(72, 137);

            PN_DRAW_PER.Size = new System.Drawing.Size(616, 210);
            PN_DRAW_TPOW_CHIDX.Size = new System.Drawing.Size(300, 210);
            PN_DRAW_TPOW_PIDX.Size = new System.Drawing.Size(300, 210);
            PN_GRAPH_BACK.Size = new System.Drawing.Size(643, 217);

            // The two left graphs start at X 10. The third starts at half of PN_GRAPH_BACK's width
            // plus 15, which is 643 / 2 + 15 = 336. This needs PN_GRAPH_BACK.Size, set just above,
            // to run first. With 300 px widths, the graphs span 10–310 and 336–636 inside 643.
            PN_DRAW_PER.Location = new System.Drawing.Point(10, PN_DRAW_PER.Location.Y);
            PN_DRAW_TPOW_CHIDX.Location = new System.Drawing.Point(10, PN_DRAW_TPOW_CHIDX.Location.Y);
            PN_DRAW_TPOW_PIDX.Location = new System.Drawing.Point(PN_GRAPH_BACK.Size.Width / 2 + 15,
                                                                  PN_DRAW_TPOW_PIDX.Location.Y);

            PN_FACE_IMG.Location = new System.Drawing.Point(373, 200);
            PN_FACE_IMG.Size = new System.Drawing.Size(600, 380);

            PN_CERTI_REGION.Location = new System.Drawing.Point(5, 3);
            PN_UTIL_TAB.Location = new System.Drawing.Point(5, 3);

            PN_REPORT_LIST_BOX.Location = new System.Drawing.Point(1000, 75);
            PN_REPORT_LIST_BOX.Size = new System.Drawing.Size(297, 544);

            // A Y of -24 places each sub-tab control 24 px above its parent's client origin.
            TAB_CERTI_SUB.Location = new System.Drawing.Point(127, 0 - 24);
            TAB_UTIL_SUB.Location = new System.Drawing.Point(127, 0 - 24);
            TAB_PERF_SUB.Location = new System.Drawing.Point(127, 0 - 24);

            PN_CW_INF_RESULT.Location = new System.Drawing.Point(0, 0);
            PN_GW_IMD_RESULT.Location = new System.Drawing.Point(0, 0);

            PN_SENS_VS_POW.Location = new System.Drawing.Point(0, 0);
            PN_PER_VS_POW.Location = new System.Drawing.Point(0, 0);
            PN_SNR_VS_POW.Location = new System.Drawing.Point(0, 0);
            PN_PER_VS_FOFFSET.Location = new System.Drawing.Point(0, 0);
            
            // The three MAC command group boxes are stacked at Y 15, 105 and 195. These steps of
            // 90 match the 90 px height each one is given. Each box's children are positioned
            // before its matching hide_gr_mac_N_cmd call.
            GRB_MAC_CMD_1.Size = new System.Drawing.Size(644, 90);
            GRB_MAC_CMD_1.Location = new System.Drawing.Point(5, 15);
            CB_UTIL_EDT_MAC_CMD_1.Location = new System.Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_1.Location = new System.Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 17);

            hide_gr_mac_1_cmd();

            GRB_MAC_CMD_2.Size = new System.Drawing.Size(644, 90);
            GRB_MAC_CMD_2.Location = new System.Drawing.Point(5, 105);
            CB_UTIL_EDT_MAC_CMD_2.Location = new System.Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_2.Location = new System.Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 17);

            hide_gr_mac_2_cmd();

            GRB_MAC_CMD_3.Size = new System.Drawing.Size(644, 90);
            GRB_MAC_CMD_3.Location = new System.Drawing.Point(5, 195);
            CB_UTIL_EDT_MAC_CMD_3.Location = new System.Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_3.Location = new System.Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 17);
            GRB_ENABLE_CW_TM_CONFIG_3.Location = new System.Drawing.Point(655, 13);

            hide_gr_mac_3_cmd();

            // Given a 3000 px height, far taller than the form itself.
            PN_MAC_SCRIPT.Size = new System.Drawing.Size(661, 3000);

            PN_USER_PAYLOAD_1.Location = new System.Drawing.Point(1, 80);

            PN_RWC5020A_CONTROL.Location = new System.Drawing.Point(1060, 26);
            PN_RWC5020A_CONTROL.Size = new System.Drawing.Size(235, 112);

            // Further certification parameter panels are parked at the same off-screen point as
            // those above.
            PN_SKT_CERTI_POW_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_SKT_CERTI_18_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_EU_CERTI_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_AS_CERTI_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_KR_CERTI_PARAM.Location = new System.Drawing.Point(20, -300);
            PN_IN_CERTI_PARAM.Location = new System.Drawing.Point(20, -300);
            
            PN_SEND_MAC_CMD_TITLE_BAR.Location = new System.Drawing.Point(1, 1);

            PN_PERF_POWER_TEST_PARAM.Location = new System.Drawing.Point(285, 3);
            PN_PERF_SENS_TEST_PARAM.Location = new System.Drawing.Point(6, 14);
            PN_PERF_POWER_TEST_PARAM.Visible = true;

            // Anchored to the form's bottom: Y is Height − 63 and the width is Width − 11. For
            // example, a form 1300 × 800 gives Y 737 and width 1289.
            PN_STATUS_BOTTOM.Location = new System.Drawing.Point(0, this.Height - 63);
            PN_STATUS_BOTTOM.Size = new System.Drawing.Size(this.Width - 11, 25);

            // Centres the text box horizontally by subtracting half its own width from half the
            // form width. The icon is placed 72 px in from the form's right edge.
            TB_CURRENT_WORK.Location = new System.Drawing.Point(this.Width / 2 - TB_CURRENT_WORK.Size.Width / 2,
                                                                TB_CURRENT_WORK.Location.Y);
            PB_EQUIP_ICO.Location = new System.Drawing.Point(this.Width - 72,
                                                             PB_EQUIP_ICO.Location.Y);

            // Fills the space to the right of CONF_CH_PARM_POS. For example, Width 1300 and Height
            // 800 give a size of 1300 − 683 − 22 = 595 by 800 − 185 = 615, with X 684.
            PN_REPORT_WIN.Size = new System.Drawing.Size(Width - CONF_CH_PARM_POS - 22,
                                                         Height - 120 - 65);
            PN_REPORT_WIN.Location = new System.Drawing.Point(CONF_CH_PARM_POS + 1, 
                                                              PN_REPORT_WIN.Location.Y);
            // Uses PN_REPORT_WIN's Y, which the line above left unchanged, so both panels share a
            // top edge. This one starts one pixel further left.
            PN_GW_AUTO_RESULT.Location = new System.Drawing.Point(CONF_CH_PARM_POS,
                                                                  PN_REPORT_WIN.Location.Y);                                                              
            PN_REPORT_PATHBOX.Location = new System.Drawing.Point(CONF_CH_PARM_POS,
                                                                  PN_REPORT_PATHBOX.Location.Y);
            // Same width formula as the report window, with a 17 px margin instead of 22.
            PN_REPORT_PATHBOX.Size = new System.Drawing.Size(Width - CONF_CH_PARM_POS - 17,
                                                             PN_REPORT_PATHBOX.Size.Height);

            // Height is the form height minus 151, for example 649 when the form is 800 tall.
            TAB_MAIN_MENU.Size = new System.Drawing.Size(TAB_MAIN_MENU.Size.Width,
                                                         this.Height - 120 - 31);

            GB_PRJ_PATH.Size = new System.Drawing.Size(680,
                                                       GB_PRJ_PATH.Size.Height);
            PN_PRJ_PATHBOX.Size = new System.Drawing.Size(674,
                                                          PN_PRJ_PATHBOX.Size.Height);

            PN_REPORT_BT.Size = new System.Drawing.Size(Width - CONF_CH_PARM_POS - 21,
                                                       PN_REPORT_BT.Size.Height);

            PRG_CREATING_DOC.Size = new System.Drawing.Size(
                                       PRG_CREATING_DOC.Size.Width,
                                       PRG_CREATING_DOC.Size.Height);

            // Width follows the report column again, this time with a 19 px margin.
            GB_REPORT_PATH.Size = new System.Drawing.Size(Width - CONF_CH_PARM_POS - 19,
                                                          GB_REPORT_PATH.Size.Height);

            // Right-aligns the panel inside GB_PRJ_PATH with a 4 px margin: X = 680 − own width −
            // 4. This depends on the 680 width set a few lines earlier.
            PN_NEW_DUT_MAKE.Location = new System.Drawing.Point(GB_PRJ_PATH.Size.Width -
                                                                PN_NEW_DUT_MAKE.Size.Width - 4,
                                                                PN_NEW_DUT_MAKE.Location.Y);

            // Height is the form height minus 162. The two other sub-tab controls copy this Size,
            // so all three match.
            TAB_CERTI_SUB.Size = new System.Drawing.Size(537, this.Height - 162);
            TAB_UTIL_SUB.Size = TAB_CERTI_SUB.Size;
            TAB_PERF_SUB.Size = TAB_CERTI_SUB.Size;

            // Overrides only the Y set earlier for this panel. X stays at 430.
            PN_DUT_PORT_CFG.Location = new System.Drawing.Point(PN_DUT_PORT_CFG.Location.X, 275);

            // These header panels are made 2500 px wide, which is wider than the form.
            PN_LINK_ANAL_TITLE.Size = new System.Drawing.Size(2500,
                                                              PN_LINK_ANAL_TITLE.Size.Height);
            PN_LINK_LOG_NS_HEAD.Size = new System.Drawing.Size(2500,
                                                              PN_LINK_LOG_NS_HEAD.Size.Height);
            PN_LINK_LOG_SIG_HEAD.Size = new System.Drawing.Size(2500,
                                                              PN_LINK_LOG_SIG_HEAD.Size.Height);
            PN_NST_MSG_BOX_TITLE.Size = new System.Drawing.Size(2500,
                                                              PN_NST_MSG_BOX_TITLE.Size.Height);

            // The 538 × 600 size is applied only when the form has a positive size. The centring
            // below runs in every case, using whatever size the panel then has. For a form of 1300
            // × 800 this gives X 650 − 269 = 381 and Y 400 − 300 = 100.
            if ((Size.Width > 0) &&
                (Size.Height > 0))
                PN_UTIL_DUT_CTRL.Size = new System.Drawing.Size(538, 600);

            PN_UTIL_DUT_CTRL.Location = new System.Drawing.Point(
                        Size.Width / 2 - PN_UTIL_DUT_CTRL.Size.Width / 2,
                        Size.Height / 2 - PN_UTIL_DUT_CTRL.Size.Height / 2);

            // Same guarded size and centring as the panel above.
            if ((Size.Width > 0) &&
                (Size.Height > 0))
                PN_UTIL_RWC_CTRL.Size = new System.Drawing.Size(538, 600);

            PN_UTIL_RWC_CTRL.Location = new System.Drawing.Point(
                        Size.Width / 2 - PN_UTIL_RWC_CTRL.Size.Width / 2,
                        Size.Height / 2 - PN_UTIL_RWC_CTRL.Size.Height / 2);

            // Same guarded size and centring for the capture panel.
            if ((Size.Width > 0) &&
                (Size.Height > 0))
                PN_UTIL_SCR_CAPT.Size = new System.Drawing.Size(538, 600);

            PN_UTIL_SCR_CAPT.Location = new System.Drawing.Point(
                        Size.Width / 2 - PN_UTIL_SCR_CAPT.Size.Width / 2,
                        Size.Height / 2 - PN_UTIL_SCR_CAPT.Size.Height / 2);

            // The remaining layout and display setup is done by these helpers. They run only after
            // every assignment above, so any of them that reads these sizes sees the values just
            // set.
            set_link_cmd_tabs_size_and_pos();
            setup_link_ana_display();

            set_perf_gw_auto_size_and_pos();
            renew_gw_auto_test_graph_and_text();

            resize_mfg_window();
            set_cert_tabs_size_and_pos();
        }

        /// <summary>
        /// Resolves the project path through Module1.find_prj_path and takes the project name from
        /// that path with Module1.get_only_filename. Both are stored in PrjData and shown in their
        /// text boxes.
        /// </summary>
        private void set_prj_name_path(string prj_path)
        {
            PrjData.PrjPath = Module1.find_prj_path(prj_path);
            PrjData.PrjName = Module1.get_only_filename(PrjData.PrjPath);

            TB_PRJ_NAME.Text = PrjData.PrjName;
            TB_PROJECT_PATH.Text = PrjData.PrjPath;
            // Reads the name back from the text box, so PrjData.PrjName holds exactly what
            // TB_PRJ_NAME now displays.
            PrjData.PrjName = TB_PRJ_NAME.Text;
        }

        /// <summary>
        /// Fills the transmit-power start, step and count controls with their defaults of 13, 1 and
        /// 8. It then resets the gateway auto-test memory and GUI state, selects the transmit-power
        /// test and applies its parameters.
        /// </summary>
        private void init_perf_gw_auto_result_gui_status()
        {
            int tx_pow_start_idx = 13;
            int tx_pow_step = 1;
            int tx_pow_nums = 8;

            // Assigning a NumericUpDown.Value outside the control's Minimum–Maximum range throws
            // ArgumentOutOfRangeException, so these defaults must lie within each control's range.
            NUM_GW_AUTO_TX_POW_START.Value = (decimal)tx_pow_start_idx;
            NUM_GW_AUTO_TX_POW_STEP.Value = (decimal)tx_pow_step;
            NUM_GW_AUTO_TX_POW_NUMS.Value = (decimal)tx_pow_nums;

            // The defaults are written before these init calls and before the parameter setup
            // below.
            init_gw_nrt_auto_all_mem();
            init_perf_gw_auto_gui_status();

            // The global selection is set first and then passed on, so the shared
            // Module1.gCurGwTestSel and the argument agree.
            Module1.gCurGwTestSel = (int)Module1.GW_TEST_SEL.SET_TX_POW;
            set_perf_gw_auto_params(Module1.gCurGwTestSel);
        }
    }
}
