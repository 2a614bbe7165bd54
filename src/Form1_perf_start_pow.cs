/*
 * Keeps eight per-data-rate start powers (DR0 to DR7) and their criteria on the performance tab
 * consistent, and also handles a few panel and layout actions of the same form. Start powers
 * change through the increment and decrement buttons or through direct edits. Either path ends in
 * change_per_start_stop_pow, which snaps every start power toward zero to a multiple of 0.5 and
 * then calls change_sens_pow_stop_values; after that the parameters are saved and a range check
 * runs. Two shared flags in Module1 gate this: a non-zero gAtest_flag blocks the rounding pass and
 * the range checks, and a gOpeningDutDataflag of 1 makes the value-changed handlers skip
 * recalculation and saving. set_cert_tabs_size_and_pos sizes the certification tab from the form
 * and sub-tab sizes, and its own flag makes nested calls return at once.
 */
using System;


using System.Timers;

using System.Drawing;
using System.Windows.Forms;
using System.Resources;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Word = Microsoft.Office.Interop.Word;

using OpenTK;
using OpenTK.Graphics.OpenGL4;
using OpenTK.Input;

using SolreFen;



namespace LoRa
{
	public partial class Form1 : System.Windows.Forms.Form
	{

			#region TEST11

			/// <summary>
			/// Rounds all eight start-power controls in one pass, then has the stop values
			/// recomputed from the rounded starts.
			/// </summary>
			private void change_per_start_stop_pow()
			{
			  int cari;
			  int prv_flag;

			  int max_pow;
			  decimal tmp_res;
			  decimal pow = 0;

      // Skipped while the flag is already 1, which covers both outside loading and a pass that is
      // already running, and also while gAtest_flag is set.
      if (Module1.gOpeningDutDataflag == 1) return;
      if (Module1.gAtest_flag != 0) return;

      // prv_flag can never hold 1 here because of the early return above. Setting the flag to 1
      // makes the start-power ValueChanged handlers, which test for 0, skip their own rounding and
      // saving while this loop writes to the controls.
      prv_flag = Module1.gOpeningDutDataflag;
      Module1.gOpeningDutDataflag = 1;

      try
      {
			// cari picks the data rate: the first switch reads that control's value and the second
			// writes the rounded value back to the same control.
			for (cari = 0; cari <= 7; cari++)
			{
			  switch (cari)
				{
				  case 0:
              pow = NUM_PERF_SENS_POW_START_DR0.Value;
              break;
          case 1:
              pow = NUM_PERF_SENS_POW_START_DR1.Value;
              break;
          case 2:
              pow = NUM_PERF_SENS_POW_START_DR2.Value;
              break;
          case 3:
              pow = NUM_PERF_SENS_POW_START_DR3.Value;
              break;
          case 4:
              pow = NUM_PERF_SENS_POW_START_DR4.Value;
              break;
          case 5:
              pow = NUM_PERF_SENS_POW_START_DR5.Value;
              break;
          case 6:
              pow = NUM_PERF_SENS_POW_START_DR6.Value;
              break;
          case 7:
              pow = NUM_PERF_SENS_POW_START_DR7.Value;
              break;
       }
			 // Doubling and then truncating to int drops everything finer than half a unit, toward
			 // zero. For example, 12.7 gives 25.4, then 25; -12.7 gives -25.4, then -25.
			 max_pow = (int)((double)pow * 2.0);
			 // max_pow * 5 / 10.0 is max_pow / 2, so 25 becomes 12.5 and -25 becomes -12.5. A
			 // value that is already a multiple of 0.5 comes back unchanged.
			 tmp_res = (decimal)(max_pow * 5 / 10.0);
			 switch (cari)
			 {
			  case 0:  NUM_PERF_SENS_POW_START_DR0.Value = tmp_res;break;
				case 1:  NUM_PERF_SENS_POW_START_DR1.Value = tmp_res;break;
				case 2:  NUM_PERF_SENS_POW_START_DR2.Value = tmp_res;break;
				case 3:  NUM_PERF_SENS_POW_START_DR3.Value = tmp_res;break;
				case 4:  NUM_PERF_SENS_POW_START_DR4.Value = tmp_res;break;
				case 5:  NUM_PERF_SENS_POW_START_DR5.Value = tmp_res;break;
				case 6:  NUM_PERF_SENS_POW_START_DR6.Value = tmp_res;break;
				case 7:  NUM_PERF_SENS_POW_START_DR7.Value = tmp_res;break;
			 }
			}

			// Runs only after all eight start values are rounded, so the stop values are derived
			// from the snapped starts.
			change_sens_pow_stop_values();
      }
      catch (Exception)
      {
      }

      // Reached even when the empty catch has swallowed an exception. In that case the flag is
      // restored, but controls after the failing one stay unrounded and the stop values are not
      // recomputed.
      Module1.gOpeningDutDataflag = prv_flag;
			}

			/// <summary>
			/// Moves all eight start powers up by 1, or by 10 when the 10-step box is checked. The
			/// controls are bounded separately, so one control at its top does not stop the others.
			/// </summary>
			private void BT_INC_PER_START_POW_Click(object sender, System.EventArgs e)
			{
				int tens;

				decimal step;
				decimal smax_lim;
				decimal max_lim;

				// Ignored while data is being loaded. This check does not test gAtest_flag, but
				// the rounding pass and the range check at the end test it themselves.
				if (Module1.gOpeningDutDataflag == 1) return;

				if (CK_PERF_PER_10STEP.Checked) step = 10 ;
				else  step = 1;

				// tens always equals step. It only serves as the headroom needed below Maximum.
				if (CK_PERF_PER_10STEP.Checked) tens=10 ;
				else  tens=1;

				// A control is raised only if a full step still fits under its Maximum. For
				// example, with Maximum 20 and 10-step: 9 becomes 19, but 15 stays at 15 because
				// 15 > 10.
				smax_lim=NUM_PERF_SENS_POW_START_DR0.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR0.Value <= smax_lim)
			  {

            NUM_PERF_SENS_POW_START_DR0.Value = NUM_PERF_SENS_POW_START_DR0.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR1.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR1.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR1.Value = NUM_PERF_SENS_POW_START_DR1.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR2.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR2.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR2.Value = NUM_PERF_SENS_POW_START_DR2.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR3.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR3.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR3.Value = NUM_PERF_SENS_POW_START_DR3.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR4.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR4.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR4.Value = NUM_PERF_SENS_POW_START_DR4.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR5.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR5.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR5.Value = NUM_PERF_SENS_POW_START_DR5.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR6.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR6.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR6.Value = NUM_PERF_SENS_POW_START_DR6.Value + step;
			  }

				max_lim=NUM_PERF_SENS_POW_START_DR7.Maximum - tens;
        if (NUM_PERF_SENS_POW_START_DR7.Value <= max_lim)
			  {

            NUM_PERF_SENS_POW_START_DR7.Value = NUM_PERF_SENS_POW_START_DR7.Value + step;
			  }

				// Order matters: the start values are rounded and the stop values recomputed
				// first, the result is saved next, and the criteria, start and stop trios are
				// validated last.
				change_per_start_stop_pow();
				save_prv_perf_params();

				check_invalid_sens_cri_range_all();

			}

			/// <summary>
			/// Mirror of the increment button: moves every start power down by 1 or 10, and only
			/// where a full step stays at or above the control's Minimum.
			/// </summary>
			private void BT_DEC_PER_START_POW_Click(object sender, System.EventArgs e)
			{
				int tens;

				decimal step;
				decimal min_lim;

				if (Module1.gOpeningDutDataflag == 1) return;

				if (CK_PERF_PER_10STEP.Checked) step = 10 ;
				else  step = 1;

				if (CK_PERF_PER_10STEP.Checked) tens=10 ;
				else  tens=1;

        // For example, with Minimum -130 and 10-step: -115 becomes -125, while -125 stays because
        // -125 < -120.
        min_lim=NUM_PERF_SENS_POW_START_DR0.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR0.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR0.Value = NUM_PERF_SENS_POW_START_DR0.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR1.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR1.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR1.Value = NUM_PERF_SENS_POW_START_DR1.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR2.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR2.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR2.Value = NUM_PERF_SENS_POW_START_DR2.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR3.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR3.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR3.Value = NUM_PERF_SENS_POW_START_DR3.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR4.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR4.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR4.Value = NUM_PERF_SENS_POW_START_DR4.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR5.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR5.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR5.Value = NUM_PERF_SENS_POW_START_DR5.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR6.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR6.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR6.Value = NUM_PERF_SENS_POW_START_DR6.Value - step;
			  }

				min_lim=NUM_PERF_SENS_POW_START_DR7.Minimum + tens;
        if (NUM_PERF_SENS_POW_START_DR7.Value >= min_lim)
			  {

            NUM_PERF_SENS_POW_START_DR7.Value = NUM_PERF_SENS_POW_START_DR7.Value - step;
			  }


				// The same rounding, saving and validation sequence as after an increment.
				change_per_start_stop_pow();
				save_prv_perf_params();

				check_invalid_sens_cri_range_all();

			}


			/// <summary>
			/// Copies the RX2 frequency into the matching config-window control and saves it.
			/// Unlike the start-power handlers, this one checks neither flag, so it also runs
			/// during loading and auto-test.
			/// </summary>
			private void NUM_PERF_RX2_FREQ_ValueChanged(object sender, System.EventArgs e)
			{

			NUM_CFG_RX2_FREQ.Value=NUM_PERF_RX2_FREQ.Value;

			save_rx2_freq_to_mem_in_perftab();

			}

			/// <summary>
			/// An edit to one start power re-rounds all eight, because change_per_start_stop_pow
			/// always processes every data rate.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR0_ValueChanged(object sender, System.EventArgs e)
			{
				// Both flags must be 0. While gOpeningDutDataflag is 1, writes made by
				// change_per_start_stop_pow or by loading land here without starting another pass
				// or another save.
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				// The range check depends only on gAtest_flag, so it still runs during loading. It
				// receives the DR0 criteria, start control and stop text box as one trio.
				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0,
																																				NUM_PERF_SENS_POW_START_DR0,
																																				TB_NUM_PERF_STOP_POW_DR0);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR1 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR1_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1,
																																				NUM_PERF_SENS_POW_START_DR1,
																																				TB_NUM_PERF_STOP_POW_DR1);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR2 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR2_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2,
																																				NUM_PERF_SENS_POW_START_DR2,
																																				TB_NUM_PERF_STOP_POW_DR2);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR3 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR3_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3,
																																				NUM_PERF_SENS_POW_START_DR3,
																																				TB_NUM_PERF_STOP_POW_DR3);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR4 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR4_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4,
																																				NUM_PERF_SENS_POW_START_DR4,
																																				TB_NUM_PERF_STOP_POW_DR4);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR5 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR5_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5,
																																				NUM_PERF_SENS_POW_START_DR5,
																																				TB_NUM_PERF_STOP_POW_DR5);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR6 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR6_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6,
																																				NUM_PERF_SENS_POW_START_DR6,
																																				TB_NUM_PERF_STOP_POW_DR6);

			}

			/// <summary>
			/// Same flow as the DR0 handler, applied to the DR7 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_START_DR7_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gAtest_flag==0)&&(Module1.gOpeningDutDataflag==0))
				{
					 change_per_start_stop_pow();
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7,
																																				NUM_PERF_SENS_POW_START_DR7,
																																				TB_NUM_PERF_STOP_POW_DR7);

			}


			/// <summary>
			/// A criteria edit only saves and re-checks its own trio. It does not run the rounding
			/// pass, so the start and stop values stay as they were.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR0_ValueChanged(object sender, System.EventArgs e)
			{
				// Saving is suppressed during loading or auto-test, the same way as for the
				// start-power handlers.
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}
				// Re-validates the DR0 trio against the new criteria whenever gAtest_flag is 0.
				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0,
																																				NUM_PERF_SENS_POW_START_DR0,
																																				TB_NUM_PERF_STOP_POW_DR0);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR1 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR1_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1,
																																				NUM_PERF_SENS_POW_START_DR1,
																																				TB_NUM_PERF_STOP_POW_DR1);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR2 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR2_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2,
																																				NUM_PERF_SENS_POW_START_DR2,
																																				TB_NUM_PERF_STOP_POW_DR2);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR3 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR3_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}
				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3,
																																				NUM_PERF_SENS_POW_START_DR3,
																																				TB_NUM_PERF_STOP_POW_DR3);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR4 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR4_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4,
																																				NUM_PERF_SENS_POW_START_DR4,
																																				TB_NUM_PERF_STOP_POW_DR4);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR5 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR5_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5,
																																				NUM_PERF_SENS_POW_START_DR5,
																																				TB_NUM_PERF_STOP_POW_DR5);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR6 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR6_ValueChanged(object sender, System.EventArgs e)
			{
				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6,
																																				NUM_PERF_SENS_POW_START_DR6,
																																				TB_NUM_PERF_STOP_POW_DR6);

			}

			/// <summary>
			/// Same flow as the DR0 criteria handler, applied to the DR7 trio.
			/// </summary>
			private void NUM_PERF_SENS_POW_CRITERIA_DR7_ValueChanged(object sender, System.EventArgs e)
			{

				if ((Module1.gOpeningDutDataflag==0)&&(Module1.gAtest_flag==0))
				{
					 save_prv_perf_params();
				}

				if(Module1.gAtest_flag==0) Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7,
																																				NUM_PERF_SENS_POW_START_DR7,
																																				TB_NUM_PERF_STOP_POW_DR7);

			}


			/// <summary>
			/// Changing the error-check method changes which test items are visible on the
			/// performance tab, and the status bar then reflects the new configuration.
			/// </summary>
			private void CK_ERR_CHK_METHOD_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			 // Selection changes made while data is loading are ignored, so visibility is not
			 // recalculated mid-load.
			 if(Module1.gOpeningDutDataflag==1) return;

					setup_test_item_vis_ato_class_n_mode_in_perftab();

					set_config_display_status_bar();

			}

			/// <summary>
			/// Hides the five overlay panels and the config window. Outside the certification tab,
			/// it also refreshes the channel list for the current region.
			/// </summary>
			private void BT_DUT_PORT_OPEN_2_Click(object sender, System.EventArgs e)
			{

			// Ignored while gAtest_flag is non-zero, so panels are not hidden during auto-test.
			if (Module1.gAtest_flag!=0) return;


			PN_CONFIG.Visible=false;
			PN_CREATING_DUT.Visible=false;
			PN_REPORT_LIST_BOX.Visible=false;

			PN_DUT_CMD.Visible=false;
			PN_RWC5020A_CONTROL.Visible=false;


			set_config_win_invisible();

			// On the certification tab only the panels are hidden; the channel list is left
			// untouched.
			if(TAB_MAIN_MENU.SelectedTab==TAB_LORA_CERTI)
			{
			}
			else
			{

					update_ch_list_ato_region_in_cfg_win();

			}


			}



			#endregion


			#region TEST11

			/// <summary>
			/// Derives every size and position from the form height and the TAB_CERTI_SUB size. For
			/// example, with an 800x600 sub-tab the group boxes become 765 wide at y 453, the trees
			/// 765x381, and the side panels 362 high.
			/// </summary>
			private void set_cert_tabs_size_and_pos()
			{
        // If the flag is already 1, a nested call made while a layout is in progress returns at
        // once. The flag is cleared again at the end of this method.
        if (Module1.gResizingCertWin_flag == 1) return;
        Module1.gResizingCertWin_flag = 1;

      // The region panel becomes the form height minus 196, and its shadow is one pixel taller at
      // minus 195.
      PN_CERTI_REGION.Size = new System.Drawing.Size(PN_CERTI_REGION.Size.Width, this.Height - 170 - 26);

      PN_CERTI_REGION_SHAOW.Size = new System.Drawing.Size(PN_CERTI_REGION_SHAOW.Size.Width, this.Height - 170 - 25);

      // Five of the six parameter group boxes are widened to the sub-tab width minus 35. The IN
      // group box is only moved below and keeps its width.
      GRB_EU_CERTI_PARAMS.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, GRB_EU_CERTI_PARAMS.Size.Height);

      GRB_US_CERTI_PARAMS.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, GRB_US_CERTI_PARAMS.Size.Height);

      GRB_AS_CERTI_PARAMS.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, GRB_AS_CERTI_PARAMS.Size.Height);
      GRB_KR_CERTI_PARAMS.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, GRB_KR_CERTI_PARAMS.Size.Height);

      GRB_SKT_CERTI_PARAMS.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, GRB_SKT_CERTI_PARAMS.Size.Height);


      // The group boxes are placed 147 pixels above the sub-tab's bottom edge, so they follow the
      // tab as it grows or shrinks.
      GRB_EU_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_EU_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
      GRB_US_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_US_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);

      GRB_AS_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_AS_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
      GRB_KR_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_KR_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);

      GRB_IN_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_IN_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);

      GRB_SKT_CERTI_PARAMS.Location = new System.Drawing.Point(GRB_SKT_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);

      // All seven test-case trees get the sub-tab width minus 35 and its height minus 219, which
      // leaves room for the group boxes underneath.
      TREE_CERTI_EU_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);

      TREE_CERTI_ALL_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);

      TREE_CERTI_US_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);

      TREE_CERTI_AS_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
      TREE_CERTI_KR_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
      TREE_CERTI_IN_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);

      TREE_CERTI_SK_TC.Size = new System.Drawing.Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);

      // These panels read the tree heights set just above, so the trees must be resized first.
      // Each panel ends 19 pixels shorter than its tree.
      panel50.Size = new System.Drawing.Size(panel50.Size.Width, TREE_CERTI_EU_TC.Size.Height - 19);
      panel54.Size = new System.Drawing.Size(panel54.Size.Width, TREE_CERTI_US_TC.Size.Height - 19);

      panel65.Size = new System.Drawing.Size(panel65.Size.Width, TREE_CERTI_AS_TC.Size.Height - 19);
      panel78.Size = new System.Drawing.Size(panel78.Size.Width, TREE_CERTI_KR_TC.Size.Height - 19);

      panel66.Size = new System.Drawing.Size(panel66.Size.Width, TREE_CERTI_SK_TC.Size.Height - 19);


				// Clearing the flag re-enables layout for the next call. It is not cleared if a
				// resize above throws.
				Module1.gResizingCertWin_flag=0;
			}


			#endregion




    }
}
