/*
 * Stores gateway radio test results in INI files through myini.INI and captures WinForms panels as
 * images. Each per-SF writer puts one frequency and spreading-factor pair's test conditions and
 * rows into the INI object it is given, and the matching "_tofile" wrapper loops over the 3 × 7
 * grid of pairs. Nothing reaches disk until saveINI is called: some writers call it themselves and
 * others leave it to their wrapper. Every method catches and drops its own exceptions, so a failed
 * write never reaches the caller. The panel helpers resize the panel temporarily, render it to a
 * bitmap, then restore its size.
 */
using System;
using System.Drawing;
using System.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;

using System.Runtime.InteropServices;
using System.Windows.Forms;

using MsWord = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;




using OpenTK;


internal partial class Module1
{
    /// <summary>
    /// Writes the test conditions and one row per power step for a single frequency/SF pair. Row
    /// sections are named "freq_sf_step", so freq_idx 1, sf_idx 3, j 5 gives section "1_3_5". The
    /// shared FREQ and TEST_COND keys are overwritten on every call, so the last call's values
    /// remain.
    /// </summary>
    internal static void save_gw_txpow_result_sfdata_tofile(myini.INI my_ini, double pathloss, float pow_start, float pow_step, float pow_stop, int pow_num, int pkt_num, float[] freq, int freq_idx, int sf_idx, txpow_sf_result[,] RESULT)
    {
        try 
        {
            // Indexing freq here throws on a bad freq_idx before the range check further down; the
            // catch swallows that and the method goes straight to saveINI.
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());
            my_ini.writeINI("TEST_COND", "POW_START", pow_start.ToString("F1"));
            my_ini.writeINI("TEST_COND", "POW_STEP", pow_step.ToString("F1"));
            my_ini.writeINI("TEST_COND", "POW_STOP", pow_stop.ToString("F1"));
            my_ini.writeINI("TEST_COND", "POW_NUM", pow_num.ToString());
            my_ini.writeINI("TEST_COND", "PKT_NUM", pkt_num.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString());

            // The grid is 3 frequencies by 7 SFs. Indices outside it still get the shared keys
            // written but no rows.
            if ((freq_idx < 3)&&(sf_idx < 7))
            {
                // pow_num must not exceed the length of the pair's result array, or the index
                // throws part-way through and the rows already written for this pair stay in the
                // INI.
                for (int j = 0; j < pow_num; j++)
                {                    
                    // TESTED is formatted with "F0", so a non-integer value is rounded to a whole
                    // number; the power values keep one decimal.
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", RESULT[freq_idx, sf_idx].result[j].tested.ToString("F0"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TGT_POW", RESULT[freq_idx, sf_idx].result[j].tgt_pow.ToString("F1"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "AVG_POW", RESULT[freq_idx, sf_idx].result[j].avg_pow.ToString("F1"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "MIN_POW", RESULT[freq_idx, sf_idx].result[j].min_pow.ToString("F1"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "MAX_POW", RESULT[freq_idx, sf_idx].result[j].max_pow.ToString("F1"));
                }
            }
        }
        catch (Exception ex) 
        {
        }
        // Runs after the try/catch, so whatever was written before any failure is still saved.
        my_ini.saveINI();
    }

    /// <summary>
    /// Visits all 21 pairs, frequency index outer and SF index inner. Each inner call saves the
    /// file itself, so the file is saved 21 times and this wrapper does no final save.
    /// </summary>
    internal static void save_gw_txpow_result_tofile(myini.INI my_ini, double pathloss, float pow_start, float pow_step, float pow_stop, int pow_num, int pkt_num, float[] freq, txpow_sf_result[,] RESULT)
    {
        int i;
        try
        {
            for (int fnum = 0; fnum < 3; fnum++)
            {
                for (i = 0; i < 7; i++)
                { 
                    save_gw_txpow_result_sfdata_tofile(my_ini, pathloss, pow_start, pow_step, pow_stop, pow_num, pkt_num, freq, fnum, i, RESULT);
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Opens the named file as a new INI object, records the start time under TIME_INFO/TEST_TIME
    /// and saves straight away. A failing constructor is not caught, because it runs before the
    /// try.
    /// </summary>
    internal static void save_gw_autotest_test_begin_time(string fname, string beging_time)
    {
        myini.INI my_ini = null;    
        my_ini = new myini.INI(fname);
        try
        {
            my_ini.writeINI("TIME_INFO", "TEST_TIME", beging_time);
            my_ini.saveINI();
        }
        catch (Exception ex)
        {
        }        
    }
    
    /// <summary>
    /// Writes the adjacent-channel test for one pair. Unlike the shared keys in the other writers,
    /// most TEST_COND keys here carry a "freq_sf_" prefix, so each pair keeps its own settings.
    /// </summary>
    internal static void save_gw_adj_result_sfdata_tofile(myini.INI my_ini, int tested, float sig_pow, int num_pkt, int plsize, float[] freq, int freq_idx, int sf_idx, float[] inf_cond, float[] ipow_cond, adj_sf_result[,] RESULT)
    {
        try
        {
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());

            // ipow_cond is read by position: [0] start power, [1] step, [2] number of powers, [3]
            // path loss, [4] interferer path loss. It needs at least 5 entries.
            my_ini.writeINI("TEST_COND", "PATHLOSS", ipow_cond[3].ToString("F1"));
            my_ini.writeINI("TEST_COND", "INF_PLOSS", ipow_cond[4].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "NUM_PKT", num_pkt.ToString());
            // inf_cond is read by position as well: [0] number of tones, [1] and [2] the two tone
            // frequencies.
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "NUM_TONES", inf_cond[0].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "TONE1_F", inf_cond[1].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "TONE2_F", inf_cond[2].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "SIG_POW", sig_pow.ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "START_POW", ipow_cond[0].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "STEP_POW", ipow_cond[1].ToString("F1"));
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + "NUM_POW", ipow_cond[2].ToString("F0"));

            if ((freq_idx < 3) && (sf_idx < 7))
            {
                // The step count is a float, so the int counter is compared as a double. For
                // example, 5.0 gives rows 0 to 4, and 4.5 gives rows 0 to 4 as well.
                for (int j = 0; (double)j < ipow_cond[2]; j++)
                {
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", RESULT[freq_idx, sf_idx].result[j].tested.ToString("F0"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "POW", RESULT[freq_idx, sf_idx].result[j].pow.ToString("F1"));
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "PER", RESULT[freq_idx, sf_idx].result[j].per.ToString("F1"));
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes the CW-interferer result for one pair, along with a table of the tested offsets taken
    /// from tested_cond.
    /// </summary>
    internal static void save_gw_cw_inf_result_sfdata_tofile(myini.INI my_ini, double sig_ploss, double inf_ploss, float sig_pow, int num_pkt, int plsize, int num_cw_fofs, cw_freq_cond[] tested_cond, float[] freq, int freq_idx, int sf_idx, cw_sens_sf_result[,] RESULT)
    {            
    try
        {
            int numof_freq;
            // Integer division counts the middle offset and those above it. For example,
            // num_cw_fofs 9 gives (8 / 2) + 1 = 5.
            numof_freq = (num_cw_fofs - 1) / 2 + 1;
            int fcnt = 0;

            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());

            my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
            my_ini.writeINI("TEST_COND", "PL_SIZE", plsize.ToString());
            my_ini.writeINI("TEST_COND", "NUM_FREQ_OFS", num_cw_fofs.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", sig_ploss.ToString());
            my_ini.writeINI("TEST_COND", "INF_PLOSS", inf_ploss.ToString());

            // Uses the writeINI overload that takes a double, so the value is not formatted with a
            // fixed number of decimals.
            my_ini.writeINI("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED_POW", (double)sig_pow);

            my_ini.writeINI("CW_TEST_F_INFO", "NUM_FREQ", numof_freq.ToString());

            // Reads tested_cond from the middle index upward. With 5 frequencies, fcnt 0 to 4
            // reads entries 4 to 8, so tested_cond needs at least 2 × numof_freq − 1 entries.
            for (; fcnt < numof_freq; fcnt++)
            {
                my_ini.writeINI("CW_TEST_F_INFO", "FREQ_" + fcnt, tested_cond[fcnt + numof_freq - 1].freq.ToString());
                my_ini.writeINI("CW_TEST_F_INFO", "SPEC_" + fcnt, tested_cond[fcnt + numof_freq - 1].spec.ToString());
            }
            
            // FREQ_INFO is written once the frequency index is in range, even when sf_idx is not.
            if (freq_idx < 3)
            {
                my_ini.writeINI("FREQ_INFO", "FREQ_" + freq_idx, freq[freq_idx].ToString());
                if (sf_idx < 7)
                {
                    // Writes one row for every offset, num_cw_fofs in all, not just the half
                    // listed in CW_TEST_F_INFO. PER keeps two decimals here.
                    for (int j = 0; j < num_cw_fofs; j++)
                    {
                        my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j, "TESTED", RESULT[freq_idx, sf_idx].result[j].tested.ToString("F0"));
                        my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j, "POW", RESULT[freq_idx, sf_idx].result[j].pow.ToString("F1"));
                        my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j, "PER", RESULT[freq_idx, sf_idx].result[j].per.ToString("F2"));
                    }
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes 131 fixed rows of RSSI and SNR statistics for one pair. There is no save here, so the
    /// caller has to call saveINI.
    /// </summary>
    internal static void save_gw_rssi_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, int freq_idx, int sf_idx, rssi_sf_result[,] RESULT)
    {
        try
        {
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());
            my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString());
            if ((freq_idx < 3)&&(sf_idx < 7))
            {
                my_ini.writeINI("FREQ_INFO", "FREQ_" + freq_idx.ToString(), freq[freq_idx].ToString());
                // The count is fixed rather than taken from a parameter, so each pair's result
                // array needs at least 131 entries.
                for (int j = 0; j < 131; j++)
                {
                    // Each value is cast to double and goes through the double overload of
                    // writeINI instead of a formatted string.
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", (double)RESULT[freq_idx, sf_idx].result[j].tested);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "CH_MIN", (double)RESULT[freq_idx, sf_idx].result[j].ch_min);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "CH_AVG", (double)RESULT[freq_idx, sf_idx].result[j].ch_avg);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "CH_MAX", (double)RESULT[freq_idx, sf_idx].result[j].ch_max);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "CH_ERR", (double)RESULT[freq_idx, sf_idx].result[j].ch_err);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SIG_MIN", (double)RESULT[freq_idx, sf_idx].result[j].sig_min);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SIG_AVG", (double)RESULT[freq_idx, sf_idx].result[j].sig_avg);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SIG_MAX", (double)RESULT[freq_idx, sf_idx].result[j].sig_max);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SIG_ERR", (double)RESULT[freq_idx, sf_idx].result[j].sig_err);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SNR", (double)RESULT[freq_idx, sf_idx].result[j].snr);
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills all 21 pairs into the one INI object, then saves once at the end, because the per-pair
    /// RSSI writer does not save.
    /// </summary>
    internal static void save_gw_rssi_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, rssi_sf_result[,] RESULT)
    {
        int i;
        try
        {
            for (int fnum = 0; fnum < 3; fnum++)
            {
                for (i = 0; i < 7; i++)
                {
                    save_gw_rssi_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, fnum, i, RESULT);
                }
            }
        }
        catch (Exception ex)
        {
        }
        // Placed outside the try, so the file is saved even if one pair threw part-way through.
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes 41 fixed rows per pair from the tested, pow and per fields, then saves on every call.
    /// </summary>
    internal static void save_gw_sens_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, int freq_idx, int sf_idx, cw_sens_sf_result[,] RESULT)
    {
        try
        {
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());
            my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString());

            if ((freq_idx < 3)&&(sf_idx < 7))
            {
                // Each pair's result array needs at least 41 entries.
                for (int j = 0; j < 41; j++)
                {
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", (double)RESULT[freq_idx, sf_idx].result[j].tested);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "SENS", (double)RESULT[freq_idx, sf_idx].result[j].pow);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "POW", (double)RESULT[freq_idx, sf_idx].result[j].per);
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Loops over the same 3 × 7 grid and adds one more save after the 21 saves made by the
    /// per-pair calls.
    /// </summary>
    internal static void save_gw_sens_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, cw_sens_sf_result[,] RESULT)
    {
        int i;
        try
        {
            for (int fnum = 0; fnum < 3; fnum++)
            {
                for (i = 0; i < 7; i++)
                {
                    save_gw_sens_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, fnum, i, RESULT);
                }
            }
        }
        catch (Exception ex)
        {
        }        
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes 131 fixed rows of tested, PER and power for one pair. Like the RSSI writer, it leaves
    /// saving to the caller.
    /// </summary>
    internal static void save_gw_per_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, int freq_idx, int sf_idx, per_sf_result[,] RESULT)
    {
        try
        {
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());
            my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString());

            if ((freq_idx < 3) && (sf_idx < 7))
            {
                for (int j = 0; j < 131; j++)
                {
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", (double)RESULT[freq_idx, sf_idx].result[j].tested);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "PER", (double)RESULT[freq_idx, sf_idx].result[j].per);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "POW", (double)RESULT[freq_idx, sf_idx].result[j].pow);
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Collects all 21 pairs and saves them once. This is the only point where PER results reach
    /// disk.
    /// </summary>
    internal static void save_gw_per_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, per_sf_result[,] RESULT)
    {
        int i;
        try
        {
            for (int fnum = 0; fnum < 3; fnum++)
            {
                for (i = 0; i < 7; i++)
                {
                    save_gw_per_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, fnum, i, RESULT);
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes 81 fixed frequency-offset rows per pair, so each result array needs at least 81
    /// entries. Saves on every call.
    /// </summary>
    internal static void save_gw_fofs_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, int freq_idx, int sf_idx, fofs_sf_result[,] RESULT)
    {
        try
        {
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString());
            my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString());

            if ((freq_idx < 3) && (sf_idx < 7))
            {
                for (int j = 0; j < 81; j++)
                {
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", (double)RESULT[freq_idx, sf_idx].result[j].tested);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "PER", (double)RESULT[freq_idx, sf_idx].result[j].per);
                    my_ini.writeINI(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "FOFS", (double)RESULT[freq_idx, sf_idx].result[j].fofs);
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Same grid loop as the other wrappers, with a final save after the per-pair saves.
    /// </summary>
    internal static void save_gw_fofs_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float[] freq, fofs_sf_result[,] RESULT)
    {
        int i;
        try
        {
            for (int fnum = 0; fnum < 3; fnum++)
            {
                for (i = 0; i < 7; i++)
                {
                    save_gw_fofs_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, fnum, i, RESULT);
                }
            }
        }
        catch (Exception ex)
        {
        }
        my_ini.saveINI();
    }

    /// <summary>
    /// Renders the panel's client area at its current size into an image file. The image format is
    /// left to Bitmap.Save, which works it out from the file name.
    /// </summary>
    internal static void save_pnimg_to_file(Panel PN, String fname)
    {
        Bitmap bitmap = null;              
        try
        {
            // The bitmap is one pixel larger than the client area in each direction. DrawToBitmap
            // only fills ClientRectangle, so the extra row and column are left unpainted.
            bitmap = new Bitmap(PN.ClientSize.Width + 1, PN.ClientSize.Height + 1);
            System.Drawing.Rectangle targetRect = PN.ClientRectangle;
            PN.DrawToBitmap(bitmap, targetRect);
            bitmap.Save(fname);
        }
        catch (System.Exception excpt)
        {
        }
        // Called whether or not the save succeeded.
        Module1.Sleep(100);
    }

    /// <summary>
    /// Like save_pnimg_to_file, but the panel is resized to resize_x × resize_y for the capture and
    /// then put back.
    /// </summary>
    internal static void save_pnimg_to_file2(Panel PN, String fname, int resize_x, int resize_y)
    {
        Bitmap bitmap = null;
        System.Drawing.Size sWrk;
        System.Drawing.Rectangle targetRect;
        int pn_width;
        int pn_height;

        // The outer Size is recorded, not ClientSize, so the restore below puts back the panel's
        // original outer dimensions.
        pn_width = PN.Size.Width;
        pn_height = PN.Size.Height;
        
        sWrk = new System.Drawing.Size(resize_x, resize_y);
        // The resize happens before the try, so an exception here is not caught and the panel
        // keeps its new size.
        PN.Size = sWrk;

        try
        {
            bitmap = new Bitmap(PN.ClientSize.Width + 1, PN.ClientSize.Height + 1);
            targetRect = PN.ClientRectangle;
            PN.DrawToBitmap(bitmap, targetRect);
            bitmap.Save(fname);
        }
        catch (System.Exception excpt)
        {
        }

        // Runs after the try/catch, so the panel is restored even if rendering or saving failed.
        // Invalidate asks for a repaint at the restored size.
        sWrk = new System.Drawing.Size(pn_width, pn_height);
        PN.Size = sWrk;
        PN.Invalidate();
        Module1.Sleep(100);
    }

    /// <summary>
    /// Renders the panel at resize_x × resize_y onto the clipboard and tells the user with a
    /// message box when a step fails, instead of failing silently.
    /// </summary>
    internal static void copy_pnimg_to_clipbd(Panel PN, int resize_x, int resize_y)
    {
        Bitmap bitmap = null;
        System.Drawing.Size sWrk;
        System.Drawing.Rectangle targetRect;
        int pn_width;
        int pn_height;

        pn_width = PN.Size.Width;
        pn_height = PN.Size.Height;
        
        try
        {
            sWrk = new System.Drawing.Size(resize_x, resize_y);
            PN.Size = sWrk;
            PN.Invalidate();
            // Here the bitmap is exactly the requested size, without the extra pixel the file
            // savers add. If the client area is smaller than the outer size, the bitmap's right
            // and bottom edges stay unpainted.
            bitmap = new Bitmap(resize_x, resize_y);
            targetRect = PN.ClientRectangle;
            PN.DrawToBitmap(bitmap, targetRect);   
            Module1.Sleep(100);         
        }
        catch(Exception e)
        {
            MessageBox.Show("Fail to draw bitmap " + PN.Text);
        }

        // Runs even when drawing failed, so bitmap can still be null, or only partly drawn, when
        // it reaches the clipboard.
        try
        {            
            Clipboard.SetDataObject(bitmap);
        }
        catch(Exception e)
        {
            MessageBox.Show("Fail to copy bitmap " + PN.Text);
        }
        
        // Restores the original outer size whatever happened in either try block, so the panel
        // always gets its layout back.
        sWrk = new System.Drawing.Size(pn_width, pn_height);
        PN.Size = sWrk;
        PN.Invalidate();
        Module1.Sleep(100);
    }


    /// <summary>
    /// Appends text to the debug box only while it is visible; text sent while it is hidden is
    /// dropped, not buffered.
    /// </summary>
    internal static void myDebugTracer(RichTextBox RTB, String debugStr)
    {        
        if (RTB.Visible == true)
        {
            RTB.AppendText(debugStr);
            // Keeps the newest appended text in view after each append.
            RTB.ScrollToCaret();
        }
    }
} 

/* end of Module1.cs */
