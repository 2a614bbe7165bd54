/*
 * Clears stored gateway test results and sets the size, position, colour and visibility of
 * WinForms controls on the main form. Each init_gw_auto_*_mem method walks a grid of SF_loop 0..2
 * and gw_number 0..6 and passes each cell to a matching per-line initializer.
 * init_gw_nrt_auto_all_mem runs fourteen such initializers and then empties three log text boxes.
 * The other methods reset LBT colours, fit the gateway performance panels to one group box's
 * width, move the numbered sets of MAC command group boxes to one shared point, and move FUOTA
 * parameter panels sideways.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        #region Database Structure.
        /// <summary>
        /// Calls init_rssi_tested_mem_line once per cell of a 3 by 7 grid, 21 calls in all. This
        /// initializer uses a different name pattern from its sibling,
        /// init_gw_auto_rssi_testing_mem, so search for both names when changing it.
        /// </summary>
        private void init_gw_auto_rssi_tested_mem()
        {
            // SF_loop runs 0, 1, 2 and gw_number runs 0 to 6. If the stores gain more rows or
            // columns, these bounds must change in every initializer in this region.
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_rssi_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk as above; each (SF_loop, gw_number) pair is passed unchanged to the
        /// per-line PER testing initializer.
        /// </summary>
        private void init_gw_auto_per_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_per_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk, filling the PER tested store line by line.
        /// </summary>
        private void init_gw_auto_per_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_per_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the sens testing store.
        /// </summary>
        private void init_gw_auto_sens_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_sens_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the sens tested store.
        /// </summary>
        private void init_gw_auto_sens_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_sens_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the fofs testing store.
        /// </summary>
        private void init_gw_auto_fofs_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_fofs_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the fofs tested store.
        /// </summary>
        private void init_gw_auto_fofs_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_fofs_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the tx_tbl testing store.
        /// </summary>
        private void init_gw_auto_tx_tbl_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_tx_tbl_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the tx_tbl tested store.
        /// </summary>
        private void init_gw_auto_tx_tbl_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_tx_tbl_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the cw_inf testing store.
        /// </summary>
        private void init_gw_auto_cw_inf_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_cw_inf_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the cw_inf tested store.
        /// </summary>
        private void init_gw_auto_cw_inf_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_cw_inf_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the adj testing store.
        /// </summary>
        private void init_gw_auto_adj_testing_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_adj_testing_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Same 3 by 7 walk for the adj tested store.
        /// </summary>
        private void init_gw_auto_adj_tested_mem()
        {
            for (int SF_loop = 0; SF_loop < 3; SF_loop++)
            {
                for (int gw_number = 0; gw_number < 7; gw_number++)
                {
                    init_gw_auto_adj_tested_mem_line(SF_loop, gw_number);
                }
            }
        }
        /// <summary>
        /// Full reset: each store is cleared as a testing and tested pair, then the TX power table
        /// and both gateway log boxes are emptied.
        /// </summary>
        private void init_gw_nrt_auto_all_mem()
        {
            // The call order here places cw_inf before tx_tbl, unlike the order of the method
            // definitions above.
            init_gw_auto_rssi_testing_mem();
            init_gw_auto_rssi_tested_mem();
            init_gw_auto_per_testing_mem();
            init_gw_auto_per_tested_mem();
            init_gw_auto_sens_testing_mem();
            init_gw_auto_sens_tested_mem();
            init_gw_auto_fofs_testing_mem();
            init_gw_auto_fofs_tested_mem();
            init_gw_auto_cw_inf_testing_mem();
            init_gw_auto_cw_inf_tested_mem();
            init_gw_auto_tx_tbl_testing_mem();
            init_gw_auto_tx_tbl_tested_mem();
            init_gw_auto_adj_testing_mem();
            init_gw_auto_adj_tested_mem();
            // Emptying the text boxes only after the stores are reset means no earlier results
            // stay on screen once this method returns.
            RTB_TX_POW_TBL.Clear();
            RTB_GW_TESTING_LOG.Clear();
            RTB_GW_JSON_LOG.Clear();
        }
        #endregion

        /// <summary>
        /// Sets both LBT title labels back to black and passes each of the eight channel
        /// checkboxes, CH00 to CH07, to Module1.set_lbt_ch_color.
        /// </summary>
        private void init_perf_lbt_result_gui_status()

        {
            LB_LBT_CH_MODE_TITLE.ForeColor = Color.Black;
            LB_LBT_BURST_MODE_TITLE.ForeColor = Color.Black;

            // Each checkbox is passed one at a time, so adding a channel needs its own line here.
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH00);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH01);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH02);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH03);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH04);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH05);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH06);
            Module1.set_lbt_ch_color(CB_LBT_TEST_1_CH07);
        }

        #region For Performance
        
        /// <summary>
        /// Makes the packet-log title, normal, CW interference and adj panels, and the testing log
        /// all as wide as GRB_GWT_NRT_SF_BOX, then stretches the log down to the tab's bottom edge.
        /// </summary>
        private void set_perf_gw_auto_size_and_pos()
        {
            // Module1.gResizingPerfGwAuto_flag works as a re-entrancy guard: while it is 1, any
            // nested call returns at once. This way size changes made below that lead back into
            // this method do nothing.
            if (Module1.gResizingPerfGwAuto_flag == 1) return;
            Module1.gResizingPerfGwAuto_flag = 1;

            // The packet-log title keeps its current height; only its width is changed.
            Size perf_pkt_dat_log_size    = this.PN_PACKET_DATA_LOG_TITLE.Size;
            Size perf_all_gw_box_size     = this.GRB_GWT_NRT_SF_BOX.Size;
            PN_PACKET_DATA_LOG_TITLE.Size = new Size(perf_all_gw_box_size.Width, perf_pkt_dat_log_size.Height);
            // The normal test panel height is fixed at 142, and the CW interference and adj panels
            // at 180. Only the width follows the group box.
            PN_GW_NORM_TEST.Size          = new Size(perf_all_gw_box_size.Width,  142);
            PN_GW_CW_INF_TEST.Size        = new Size(perf_all_gw_box_size.Width, 180);
            PN_GW_ADJ_TEST.Size           = new Size(perf_all_gw_box_size.Width, 180);
            // Both the tab size and the log location are read after the panels above have been
            // resized.
            Size perf_gw_auto_size        = TAB_PERF_GW_AUTO_TEST.Size;
            Point perf_gw_auto_testlog_pt = RTB_GW_TESTING_LOG.Location;
            // Log height = tab height - log top Y - 4. For example, a tab 600 high with the log at
            // Y 400 gives a height of 196, which leaves a 4-pixel margin at the bottom.
            RTB_GW_TESTING_LOG.Size       = new Size(perf_all_gw_box_size.Width,perf_gw_auto_size.Height-perf_gw_auto_testlog_pt.Y-4);
            // Clearing the flag here allows the next resize to run again.
            Module1.gResizingPerfGwAuto_flag = 0;
        }
        /// <summary>
        /// Moves every set-1 MAC command group box to the same point (655, 13), so they all overlap
        /// at one place. Only Location is changed; Visible is left as it is.
        /// </summary>
        private void hide_gr_mac_1_cmd()
        {
            // Each box gets its own new Point, so changing the coordinate means editing every line
            // in all three methods.
            this.GRB_GWT_RESET_INDI_1.Location             = new System.Drawing.Point(655, 13);
            this.GRB_GWT_DEV_MD_INDI_1.Location            = new System.Drawing.Point(655, 13);
            this.GRB_USER_DEFINED_MAC_PARAM_1.Location     = new System.Drawing.Point(655, 13);
            this.GRB_LINK_ADR_PARAM_CONFIG_1.Location      = new System.Drawing.Point(655, 13);
            this.GRB_RX_PARAM_CONFIG_1.Location            = new System.Drawing.Point(655, 13);
            this.GRB_TX_PARAM_CONFIG_1.Location             = new System.Drawing.Point(655, 13);
            this.GRB_NEW_CH_PARAM_CONFIG_1.Location        = new System.Drawing.Point(655, 13);
            this.GRB_RX_TIMING_PARAM_CONFIG_1.Location     = new System.Drawing.Point(655, 13);
            this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
            this.GRB_DUTY_CYCLE_PARAM_CONFIG_1.Location    = new System.Drawing.Point(655, 13);
            this.GRB_DL_CH_PARAM_CONFIG_1.Location         = new System.Drawing.Point(655, 13);
            this.GRB_FORCE_REJOIN_REQ_1.Location           = new System.Drawing.Point(655, 13);
            this.GRB_ADR_SETUP_REQ_1.Location              = new System.Drawing.Point(655, 13);
            this.GRB_PING_SLOT_CH_REQ_1.Location           = new System.Drawing.Point(655, 13);
            this.GRB_BEACON_FREQ_1.Location                = new System.Drawing.Point(655, 13);
            this.GRB_REJOIN_SETUP_REQ_1.Location           = new System.Drawing.Point(655, 13);
            this.GRB_ECHO_RQST_TM_CONFIG_1.Location        = new System.Drawing.Point(655, 13);
            this.GRB_ENABLE_CW_TM_CONFIG_1.Location        = new System.Drawing.Point(655, 13);

        }
        /// <summary>
        /// Set-2 version of the method above. It moves 17 boxes; unlike set 1, it has no
        /// GRB_USER_DEFINED_MAC_PARAM line.
        /// </summary>
        private void hide_gr_mac_2_cmd()
        {
            this.GRB_GWT_RESET_INDI_2.Location              = new System.Drawing.Point(655, 13);
            this.GRB_GWT_DEV_MD_INDI_2.Location             = new System.Drawing.Point(655, 13);

            this.GRB_LINK_ADR_PARAM_CONFIG_2.Location       = new System.Drawing.Point(655, 13);
            this.GRB_RX_PARAM_CONFIG_2.Location             = new System.Drawing.Point(655, 13);
            this.GRB_TX_PARAM_CONFIG_2.Location             = new System.Drawing.Point(655, 13);
            this.GRB_NEW_CH_PARAM_CONFIG_2.Location         = new System.Drawing.Point(655, 13);
            this.GRB_RX_TIMING_PARAM_CONFIG_2.Location      = new System.Drawing.Point(655, 13);
            this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
            this.GRB_DUTY_CYCLE_PARAM_CONFIG_2.Location     = new System.Drawing.Point(655, 13);
            this.GRB_DL_CH_PARAM_CONFIG_2.Location          = new System.Drawing.Point(655, 13);
            this.GRB_FORCE_REJOIN_REQ_2.Location            = new System.Drawing.Point(655, 13);
            this.GRB_ADR_SETUP_REQ_2.Location               = new System.Drawing.Point(655, 13);
            this.GRB_PING_SLOT_CH_REQ_2.Location            = new System.Drawing.Point(655, 13);
            this.GRB_BEACON_FREQ_2.Location                 = new System.Drawing.Point(655, 13);
            this.GRB_REJOIN_SETUP_REQ_2.Location            = new System.Drawing.Point(655, 13);
            this.GRB_ECHO_RQST_TM_CONFIG_2.Location         = new System.Drawing.Point(655, 13);
            this.GRB_ENABLE_CW_TM_CONFIG_2.Location         = new System.Drawing.Point(655, 13);
        }
        /// <summary>
        /// Set-3 version, moving the same 17 box names as set 2 to (655, 13).
        /// </summary>
        private void hide_gr_mac_3_cmd()
        {
            this.GRB_GWT_RESET_INDI_3.Location              = new System.Drawing.Point(655, 13);
            this.GRB_GWT_DEV_MD_INDI_3.Location             = new System.Drawing.Point(655, 13);
            this.GRB_LINK_ADR_PARAM_CONFIG_3.Location       = new System.Drawing.Point(655, 13);
            this.GRB_RX_PARAM_CONFIG_3.Location             = new System.Drawing.Point(655, 13);
            this.GRB_TX_PARAM_CONFIG_3.Location             = new System.Drawing.Point(655, 13);
            this.GRB_NEW_CH_PARAM_CONFIG_3.Location         = new System.Drawing.Point(655, 13);
            this.GRB_RX_TIMING_PARAM_CONFIG_3.Location      = new System.Drawing.Point(655, 13);
            this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
            this.GRB_DUTY_CYCLE_PARAM_CONFIG_3.Location     = new System.Drawing.Point(655, 13);
            this.GRB_DL_CH_PARAM_CONFIG_3.Location          = new System.Drawing.Point(655, 13);
            this.GRB_FORCE_REJOIN_REQ_3.Location            = new System.Drawing.Point(655, 13);
            this.GRB_ADR_SETUP_REQ_3.Location               = new System.Drawing.Point(655, 13);
            this.GRB_PING_SLOT_CH_REQ_3.Location            = new System.Drawing.Point(655, 13);
            this.GRB_BEACON_FREQ_3.Location                 = new System.Drawing.Point(655, 13);
            this.GRB_REJOIN_SETUP_REQ_3.Location            = new System.Drawing.Point(655, 13);
            this.GRB_ECHO_RQST_TM_CONFIG_3.Location         = new System.Drawing.Point(655, 13);
            this.GRB_ENABLE_CW_TM_CONFIG_3.Location         = new System.Drawing.Point(655, 13);
        }
        
        /// <summary>
        /// Renames the FUOTA group box to "TEST PARAMETER", hides the file-open panel, and moves
        /// five parameter panels to X 1000 while each keeps its Y. Only Location changes on those
        /// five panels, so they stay visible and keep their vertical order.
        /// </summary>
        private void set_fuota_params_invis()
        {
            // FUOTA test parameter top title
            GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
            // Choose FUOTA file
            PN_FUOTA_BIN_OPEN.Visible = false;

            // Each fuota parameter chk_box begins with 1_1
            // So, this Pn is 1_2            
            PN_FUOTA_1_2_APP_PARAMS.Location    = new Point(1000, PN_FUOTA_1_2_APP_PARAMS.Location.Y);
            // So, this Pn is 2_2            
            PN_FUOTA_2_2_RST_TIME_PARAM.Location = new Point(1000, PN_FUOTA_2_2_RST_TIME_PARAM.Location.Y);
            // So, this Pn is 2_3            
            PN_FUOTA_2_3_FW_VER_PARAM.Location  = new Point(1000, PN_FUOTA_2_3_FW_VER_PARAM.Location.Y);
            // So, this Pn is 3_1            
            PN_FUOTA_3_1_FRAG_PARAMS.Location   = new Point(1000, PN_FUOTA_3_1_FRAG_PARAMS.Location.Y);
            // So, this Pn is 5_1            
            PN_FUOTA_5_1_MULTC_PARAMS.Location  = new Point(1000, PN_FUOTA_5_1_MULTC_PARAMS.Location.Y);
        }
        #endregion
    }
}
