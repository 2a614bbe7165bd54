/*
 * Holds Form1 event handlers for three areas: range checks on sixteen numbered power-target, min
 * and max triples, the remote-command serial port, and RS232 port and panel buttons. Every triple
 * handler gates its check on two Module1 flags and the TX power mode text, then saves the
 * parameters either way. The remote listener joins incoming serial chunks through the rcmd_pending
 * field and starts a worker thread once a newline arrives. setup_ip_from_rcmd turns a remote
 * command's dotted address into the four NUM_IPA controls, then connects and reports back over the
 * same port. Port ids stay fixed across rescan and connect calls: 1 is the DUT port, 2 the chamber
 * port and 3 the remote port.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;    
using System.Linq.Expressions;  
using LoRa;
using System.Threading;
using System.IO;
using OpenTK.Graphics.ES11;

namespace LoRa
{
    public partial class Form1 : Form
    { 
        /// <summary>
        /// Index-4 target handler. Each TARGET, CRI_POW_MIN and CRI_POW_MAX handler with the same
        /// index passes the same three controls, so editing any one of them rechecks that index's
        /// whole triple.
        /// </summary>
        private void NUM_PERF_POW_TARGET_4_ValueChanged(object sender, EventArgs e)
        {
            // The check runs only when both Module1 flags are exactly 0 and the mode text contains
            // "CERTI_CW", a case-sensitive ordinal match. With any flag nonzero or another mode,
            // only the save below runs.
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_4, NUM_PERF_SENS_POW_CRI_POW_MIN_4, NUM_PERF_SENS_POW_CRI_POW_MAX_4);
            }
            // Runs whether or not the range check ran, so every value change is saved.
            save_prv_perf_params();
        }

        /// <summary>
        /// Same gated check and save as index 4, applied to the index-5 triple.
        /// </summary>
        private void NUM_PERF_POW_TARGET_5_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_5, NUM_PERF_SENS_POW_CRI_POW_MIN_5, NUM_PERF_SENS_POW_CRI_POW_MAX_5);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-6 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_6_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_6, NUM_PERF_SENS_POW_CRI_POW_MIN_6, NUM_PERF_SENS_POW_CRI_POW_MAX_6);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-7 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_7_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_7, NUM_PERF_SENS_POW_CRI_POW_MIN_7, NUM_PERF_SENS_POW_CRI_POW_MAX_7);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-8 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_8_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_8, NUM_PERF_SENS_POW_CRI_POW_MIN_8, NUM_PERF_SENS_POW_CRI_POW_MAX_8);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-9 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_9_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_9, NUM_PERF_SENS_POW_CRI_POW_MIN_9, NUM_PERF_SENS_POW_CRI_POW_MAX_9);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-10 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_10_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_SENS_POW_CRI_POW_MIN_10, NUM_PERF_SENS_POW_CRI_POW_MAX_10);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-11 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_11_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_SENS_POW_CRI_POW_MIN_11, NUM_PERF_SENS_POW_CRI_POW_MAX_11);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-12 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_12_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_SENS_POW_CRI_POW_MIN_12, NUM_PERF_SENS_POW_CRI_POW_MAX_12);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-13 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_13_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_SENS_POW_CRI_POW_MIN_13, NUM_PERF_SENS_POW_CRI_POW_MAX_13);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-14 triple: gated range check, then an unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_14_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_SENS_POW_CRI_POW_MIN_14, NUM_PERF_SENS_POW_CRI_POW_MAX_14);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Index-15 triple, the highest index handled here: gated range check, then an
        /// unconditional save.
        /// </summary>
        private void NUM_PERF_POW_TARGET_15_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_SENS_POW_CRI_POW_MIN_15, NUM_PERF_SENS_POW_CRI_POW_MAX_15);
            }
            save_prv_perf_params();
        }
        /// <summary>
        /// The lower-limit handlers for indices 0 to 15 start here. Each one checks its own index's
        /// target, min and max, under the same three conditions as the target handlers.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_0_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_0, NUM_PERF_SENS_POW_CRI_POW_MIN_0, NUM_PERF_SENS_POW_CRI_POW_MAX_0);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Lower limit of index 1, checked against target 1 and max 1.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_1_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_1, NUM_PERF_SENS_POW_CRI_POW_MIN_1, NUM_PERF_SENS_POW_CRI_POW_MAX_1);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Lower limit of index 2, checked against target 2 and max 2.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_2_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_2, NUM_PERF_SENS_POW_CRI_POW_MIN_2, NUM_PERF_SENS_POW_CRI_POW_MAX_2);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Lower limit of index 3, checked against target 3 and max 3.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_3_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_3, NUM_PERF_SENS_POW_CRI_POW_MIN_3, NUM_PERF_SENS_POW_CRI_POW_MAX_3);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Lower limit of index 4. It calls the same check as the index-4 target handler.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_4_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_4, NUM_PERF_SENS_POW_CRI_POW_MIN_4, NUM_PERF_SENS_POW_CRI_POW_MAX_4);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_5_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_5, NUM_PERF_SENS_POW_CRI_POW_MIN_5, NUM_PERF_SENS_POW_CRI_POW_MAX_5);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_6_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_6, NUM_PERF_SENS_POW_CRI_POW_MIN_6, NUM_PERF_SENS_POW_CRI_POW_MAX_6);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_7_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_7, NUM_PERF_SENS_POW_CRI_POW_MIN_7, NUM_PERF_SENS_POW_CRI_POW_MAX_7);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_8_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_8, NUM_PERF_SENS_POW_CRI_POW_MIN_8, NUM_PERF_SENS_POW_CRI_POW_MAX_8);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Lower limit of index 9, checked against target 9 and max 9.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_9_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_9, NUM_PERF_SENS_POW_CRI_POW_MIN_9, NUM_PERF_SENS_POW_CRI_POW_MAX_9);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_10_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_SENS_POW_CRI_POW_MIN_10, NUM_PERF_SENS_POW_CRI_POW_MAX_10);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_11_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_SENS_POW_CRI_POW_MIN_11, NUM_PERF_SENS_POW_CRI_POW_MAX_11);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_12_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_SENS_POW_CRI_POW_MIN_12, NUM_PERF_SENS_POW_CRI_POW_MAX_12);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_13_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_SENS_POW_CRI_POW_MIN_13, NUM_PERF_SENS_POW_CRI_POW_MAX_13);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_14_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_SENS_POW_CRI_POW_MIN_14, NUM_PERF_SENS_POW_CRI_POW_MAX_14);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Last lower-limit handler, index 15.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MIN_15_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_SENS_POW_CRI_POW_MIN_15, NUM_PERF_SENS_POW_CRI_POW_MAX_15);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// The upper-limit handlers for indices 0 to 15 start here. Each one repeats the same gated
        /// check with its own index's target and min, so a change at either end of the range is
        /// checked.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MAX_0_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_0, NUM_PERF_SENS_POW_CRI_POW_MIN_0, NUM_PERF_SENS_POW_CRI_POW_MAX_0);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Upper limit of index 1, checked against target 1 and min 1.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MAX_1_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_1, NUM_PERF_SENS_POW_CRI_POW_MIN_1, NUM_PERF_SENS_POW_CRI_POW_MAX_1);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_2_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_2, NUM_PERF_SENS_POW_CRI_POW_MIN_2, NUM_PERF_SENS_POW_CRI_POW_MAX_2);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_3_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_3, NUM_PERF_SENS_POW_CRI_POW_MIN_3, NUM_PERF_SENS_POW_CRI_POW_MAX_3);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_4_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_4, NUM_PERF_SENS_POW_CRI_POW_MIN_4, NUM_PERF_SENS_POW_CRI_POW_MAX_4);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Upper limit of index 5, checked against target 5 and min 5.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MAX_5_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_5, NUM_PERF_SENS_POW_CRI_POW_MIN_5, NUM_PERF_SENS_POW_CRI_POW_MAX_5);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_6_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_6, NUM_PERF_SENS_POW_CRI_POW_MIN_6, NUM_PERF_SENS_POW_CRI_POW_MAX_6);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_7_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_7, NUM_PERF_SENS_POW_CRI_POW_MIN_7, NUM_PERF_SENS_POW_CRI_POW_MAX_7);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_8_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_8, NUM_PERF_SENS_POW_CRI_POW_MIN_8, NUM_PERF_SENS_POW_CRI_POW_MAX_8);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_9_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_9, NUM_PERF_SENS_POW_CRI_POW_MIN_9, NUM_PERF_SENS_POW_CRI_POW_MAX_9);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Upper limit of index 10, checked against target 10 and min 10.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MAX_10_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_SENS_POW_CRI_POW_MIN_10, NUM_PERF_SENS_POW_CRI_POW_MAX_10);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_11_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_SENS_POW_CRI_POW_MIN_11, NUM_PERF_SENS_POW_CRI_POW_MAX_11);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_12_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_SENS_POW_CRI_POW_MIN_12, NUM_PERF_SENS_POW_CRI_POW_MAX_12);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_13_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_SENS_POW_CRI_POW_MIN_13, NUM_PERF_SENS_POW_CRI_POW_MAX_13);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MAX_14_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_SENS_POW_CRI_POW_MIN_14, NUM_PERF_SENS_POW_CRI_POW_MAX_14);
            }
            save_prv_perf_params();
        }

        /// <summary>
        /// Last upper-limit handler, index 15. After this the file moves on to file lookup and
        /// remote control.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRI_POW_MAX_15_ValueChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (CB_PERF_TXPOW_MODE.Text.Contains("CERTI_CW")) && (Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_SENS_POW_CRI_POW_MIN_15, NUM_PERF_SENS_POW_CRI_POW_MAX_15);
            }
            save_prv_perf_params();
        }
        /// <summary>
        /// Returns fname's position in the array that Directory.GetFiles(path) returns, or -1 if it
        /// is absent. GetFiles returns entries with the path already joined on, and Equals is an
        /// exact case-sensitive match. So fname must be in that same joined form: with path "C:\d"
        /// holding a.txt and b.txt, fname "C:\d\b.txt" gives 1, and a bare "b.txt" gives -1.
        /// </summary>
        int check_if_files_exist(string path, string fname)
        {
            int i = 0;
            string[] file_names = null;
            int result;
            // Directory.GetFiles throws if path does not exist, and this method does not catch it.
            file_names = Directory.GetFiles(path);
            // Starts at -1, so an empty directory skips the search and returns -1.
            int result_2 = -1;
            i = 0;
            if (file_names.Length > 0)
            {
                for (i = 0; i < file_names.Length; i++)
                {
                    if (file_names[i].Equals(fname))
                    {
                        // Stops with i at the first match, so the first index wins if names
                        // repeat.
                        break;
                    }
                }
                // Without a match the loop ends with i equal to Length, which is turned into -1
                // here.
                result_2 = ((i < file_names.Length) ? i : -1);
            }
            result = result_2;
            return result;
        }
        /// <summary>
        /// Reads parameter 1 of a remote command as a dotted IPv4 address and fills NUM_IPA_1 to
        /// NUM_IPA_4 in order. If all four parts are valid it connects and reports success over the
        /// listener port; otherwise it reports the text as incorrect.
        /// </summary>
        void setup_ip_from_rcmd(string cmd)
        {
            // i is an error flag: 0 means every part so far is valid, and 1 means at least one
            // part failed.
            int i = 0;
            string ip_str = null;
            string[] str_arr = null;
            ip_str = Module1.get_param_from_rcmd(cmd, 1);
            // Splits on "." with no limit. Parts after the fourth are ignored, and fewer than four
            // parts make an index throw below, which the bare catch turns into the error flag.
            str_arr = ip_str.Split(Module1.myStr2CharArr("."));
            // ip_0, ip_3, ip_2 and ip_1 hold the first, second, third and fourth parts, in that
            // order, going to NUM_IPA_1 to NUM_IPA_4.
            int ip_2, ip_1, ip_3;
            int ip_0 = 0;
            ip_3 = 0;
            ip_2 = 0;
            ip_1 = 0;
            i = 0;
            try
            {
                // int.Parse accepts leading and trailing white space, so a last part such as
                // "10\n" parses as 10, while "1a" or an empty part fails.
                ip_0 = int.Parse(str_arr[0]);
            }
            catch
            {
                i = 1;
            }
            // Each part has its own try, so every part is tried even after an earlier one fails.
            try
            {
                ip_3 = int.Parse(str_arr[1]);
            }
            catch
            {
                i = 1;
            }
            try
            {
                ip_2 = int.Parse(str_arr[2]);
            }
            catch
            {
                i = 1;
            }
            try
            {
                ip_1 = int.Parse(str_arr[3]);
            }
            catch
            {
                i = 1;
            }

            if (i == 0)
            {
                if (ip_0 >= 0 && ip_0 <= 255)
                {
                    NUM_IPA_1.Value = ip_0;
                }
                else
                {
                    i = 1;
                }

                if (ip_3 >= 0 && ip_3 <= 255)
                {
                    NUM_IPA_2.Value = ip_3;
                }
                else
                {
                    i = 1;
                }

                if (ip_2 >= 0 && ip_2 <= 255)
                {
                    NUM_IPA_3.Value = ip_2;
                }
                else
                {
                    i = 1;
                }

                if (ip_1 >= 0 && ip_1 <= 255)
                {
                    NUM_IPA_4.Value = ip_1;
                }
                else
                {
                    i = 1;
                }

                if (i == 0)
                {
                    system_con_rwc_idn();
                    // Removes the newline so the reply is printed on one line.
                    ip_str = ip_str.Replace("\n", "");
                    Serial_listener.WriteLine("RWC5020x is connected(IP=" + ip_str + ")");
                }
                else
                {
                    // Reached when a part was out of 0 to 255. The reply echoes the raw text,
                    // including any newline it carries.
                    Serial_listener.WriteLine(ip_str + " is incorrect");
                }
            }
            else
            {
                // Reached when a part was missing or did not parse as an integer.
                Serial_listener.WriteLine(ip_str + " is incorrect");
            }
        }
        /// <summary>
        /// Text received after the last newline seen on the listener port. It is kept across
        /// DataReceived calls so that a command split over several chunks is joined before it is
        /// used.
        /// </summary>
        private string rcmd_pending = "";

        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, not the UI thread. Because of
        /// that, the label below is set through Invoke and the command work is moved to its own
        /// thread.
        /// </summary>
        private void Serial_listener_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string[] args_str = null;
            string rcmd = null;
            args_str = null;
            if (Serial_listener.IsOpen == true)
            {
                // Puts any remainder from earlier reads in front of the newly available text.
                rcmd = rcmd_pending + Serial_listener.ReadExisting();
                // Keeps what follows the last newline, or all the text if there is no newline. For
                // example, with pending "" and a read of "AB\nC", rcmd is "AB\nC" and pending
                // becomes "C". A next read of "D\n" gives rcmd "CD\n", and pending becomes "".
                rcmd_pending = rcmd.Contains("\n") ? rcmd.Substring(rcmd.LastIndexOf('\n') + 1) : rcmd;
                if (rcmd.Contains("\n"))
                {
                    // Split always returns at least one element, so the length test is always
                    // true. Only the first line is shown on the label.
                    args_str = rcmd.Split(Module1.myStr2CharArr("\n"));
                    if (args_str.Length >= 1)
                    {
                        // Strips CR and LF, then adds a single "\n" back for display.
                        args_str[0] = args_str[0].Replace("\r", "");
                        args_str[0] = args_str[0].Replace("\n", "");
                        string cmd_line = args_str[0] + "\n";
                        // Invoke runs the assignment on the UI thread and waits for it to finish.
                        LB_PC_REMOTE_CMD.Invoke((MethodInvoker)delegate { LB_PC_REMOTE_CMD.Text = cmd_line; });
                    }
                    // A new thread is started for each chunk that completes a line, and the field
                    // is overwritten without waiting for an earlier thread. parse_cmd_and_run gets
                    // no argument, so rcmd is not passed to it here.
                    rmt_proc_thr = new Thread(parse_cmd_and_run);
                    rmt_proc_thr.Start();
                }
            }
        }

        /// <summary>
        /// Refills the chamber port list with id 2, the same id the chamber connect button uses.
        /// </summary>
        private void BT_RESCAN_RS232_CHAMBER_Click(object sender, EventArgs e)
        {
            Module1.init_rs232_port_list(2, Serial_Chamber_Ctrl, BT_CON_CHAMBER_RS232, CB_CHAMBER_RS232_COMP, CB_CHAMBER_RS232_BAUD);
        }

        /// <summary>
        /// Refills the remote-control port list with id 3. That port is Serial_listener, the one
        /// whose incoming data is handled above.
        /// </summary>
        private void BT_RESCAN_REMOTE_RS232_Click(object sender, EventArgs e)
        {
            Module1.init_rs232_port_list(3, Serial_listener, BT_CON_REMOTE_RS232, CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
        }

        /// <summary>
        /// Opens the remote-control port, id 3, with the selected port name and baud. Remote
        /// commands arrive only after this port is open.
        /// </summary>
        private void BT_CON_REMOTE_RS232_Click(object sender, EventArgs e)
        {
            open_rs232(3, Serial_listener, BT_CON_REMOTE_RS232, CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
        }

        /// <summary>
        /// Opens the DUT port, id 1, matching the id in the DUT rescan handler at the end.
        /// </summary>
        private void BT_CON_DUT_RS232_Click(object sender, EventArgs e)
        {
            open_rs232(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
        }

        private void BT_CON_CHAMBER_RS232_Click(object sender, EventArgs e)
        {
            // Opens the chamber port, id 2. IsOpen is read afterwards to see whether the open
            // worked.
            open_rs232(2, Serial_Chamber_Ctrl, BT_CON_CHAMBER_RS232, CB_CHAMBER_RS232_COMP, CB_CHAMBER_RS232_BAUD);
            if (Serial_Chamber_Ctrl.IsOpen == true)
            {
                // The chamber config panel closes only after a successful open. On failure it
                // stays visible so another port can be picked.
                PN_CHAMBER_PORT_CFG.Visible = false;
            }
        }

        /// <summary>
        /// A click on this panel and the close button below both only hide the remote config panel.
        /// Neither one closes the port.
        /// </summary>
        private void PN_CLOSE_REMOTE_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            PN_REMOTE_PORT_CFG.Visible = false;
        }

        private void BT_CLOSE_REMOTE_CTRL_PORT_WIN_Click(object sender, EventArgs e)
        {
            PN_REMOTE_PORT_CFG.Visible = false;
        }

        /// <summary>
        /// Hides the chamber config panel. Any chamber connection stays as it is.
        /// </summary>
        private void PN_CLOSE_CHAMBER_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            PN_CHAMBER_PORT_CFG.Visible = false;
        }

        private void BT_MOT_CTRL_CFG_Click(object sender, EventArgs e)
        {
            // BringToFront puts the panel above its sibling controls, so it is not hidden behind
            // them when it is made visible.
            PN_CHAMBER_PORT_CFG.BringToFront();
            PN_CHAMBER_PORT_CFG.Visible = true;
        }

        private void BT_RESCAN_RS232_Click(object sender, EventArgs e)
        {
            // Turns the DUT port controls off while id 1's list is rebuilt, so they can't be used
            // mid-scan. They are turned back on once init_rs232_port_list returns.
            PN_DUT_CTRL_PORT_INSIDE.Enabled = false;
            Module1.init_rs232_port_list(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
            PN_DUT_CTRL_PORT_INSIDE.Enabled = true;
        }
    }


}
