/*
 * Builds the plain-text test summaries shown in a RichTextBox for the gateway tests: transmit
 * power, frequency offset, sensitivity, RSSI, CW interference and IMD. Each summary clears the box
 * and appends fixed sections in order: purpose, condition, parameters and result. The
 * per-frequency datarate block is either shared through display_sum_sf_tested_str or written
 * inline with per-datarate power. The rest of the class holds helpers: per-item test time kept in
 * an INI object, a DataGridView sort, visible-line lookup in a RichTextBox, pen and brush
 * palettes, a 23-bit shift-register sequence used to fill coefficient rows, and unmanaged 2-D
 * double arrays and dB conversions built on C runtime exports from MSVCR90.dll.
 */
using System;
using System.Drawing;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualC;

using Word = Microsoft.Office.Interop.Word;



internal partial class Module1
{
    /// <summary>
    /// Imports the C runtime allocator. Memory from this malloc must be released with the free
    /// imported below from the same DLL, because another heap cannot release it.
    /// </summary>
    [DllImport("MSVCR90.dll",
    SetLastError = true,
    CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(uint p0);

    /// <summary>
    /// Counterpart of the malloc import; create_dbl_ptr and free_dbl_ptr use the pair.
    /// </summary>
    [DllImport("MSVCR90.dll",
         SetLastError = true,
         CallingConvention = CallingConvention.Cdecl, EntryPoint = "free")]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(void* p0);

    /// <summary>
    /// C runtime base-10 logarithm used by dec_2_db. It returns negative infinity for 0 and NaN for
    /// negative input, with no exception.
    /// </summary>
    [DllImport("MSVCR90.dll",
CallingConvention = CallingConvention.Cdecl, EntryPoint= "log10",
            SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double log10(double p0);

    /// <summary>
    /// C runtime power function used by db_2_dec to raise 10 to a dB-derived exponent.
    /// </summary>
    [DllImport("MSVCR90.dll",
CallingConvention = CallingConvention.Cdecl, EntryPoint = "pow",
        SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double pow(double p0, double p1);


    //---------------------
    //---------------------
    internal static unsafe void write_gw_auto_summary_tx_out(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
    {
        // Clearing first makes each call replace the summary rather than add to it.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure accuracy of output power of DUT(gateway)\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        // Writes one frequency and datarate block for each tested frequency slot. Freq,
        // freq_tested and sf_tested must each hold at least three entries.
        display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);

        RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1") + "\tsec\n\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tPOWER START\t:\t" + start_p.ToString("F1") + "\tdBm\n");
        RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1") + "\tdB\n");
        // num_pow is an int, but the "F1" format still adds a decimal, so 20 prints as "20.0"; the
        // packet count prints the same way.
        RTB.AppendText("\t\t# POWERS\t:\t" + num_pow.ToString("F1") + "\n");

        // Stop power is derived rather than passed in. For example, start -30 dBm, step 2 dB and
        // 10 powers give -30 + 2*10 = -10 dBm.
        double pow_stop = start_p + step_p * num_pow;
        RTB.AppendText("\t\tPOWER STOP\t:\t" + pow_stop.ToString("F1") + "\tdBm\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1") + "\n\n");

        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe TX Output Power was measured.\n\t\tRefer to the following result\n\n");
    }

    //-------------------------------
    //-------------------------------
    internal static unsafe void display_sum_sf_tested_str(int* freq_tested, float* Freq, SolreFen.dorribex5020_sf* sf_tested, RichTextBox RTB)
    {
        // Exactly three frequency slots are scanned; a slot is printed only when its freq_tested
        // entry is nonzero, so an all-zero array prints nothing here.
        for (int i = 0; i < 3; i++)
        {
            if (freq_tested[i] != 0)
            {
                RTB.AppendText("\t\tFREQUENCY\t:\t");
                RTB.AppendText(Freq[i].ToString("F4"));
                RTB.AppendText(" Mhz\n");
                RTB.AppendText("\t\tDATARATE\t:\t");
                // Each nonzero flag appends its datarate on the same line. Only SF7BW125 is
                // written without a leading "/", so flags for SF7 and SF9 give
                // "SF7BW125/SF9BW125".
                if (sf_tested[i].sf7_tested != 0)
                {
                    RTB.AppendText("SF7BW125");
                }
                if (sf_tested[i].sf8_tested != 0)
                {
                    RTB.AppendText("/SF8BW125");
                }
                if (sf_tested[i].sf9_tested != 0)
                {
                    RTB.AppendText("/SF9BW125");
                }
                if (sf_tested[i].sf10_tested != 0)
                {
                    RTB.AppendText("/SF10BW125");
                }
                if (sf_tested[i].sf11_tested != 0)
                {
                    RTB.AppendText("/SF11BW125");
                }
                if (sf_tested[i].sf12_tested != 0)
                {
                    RTB.AppendText("/SF12BW125");
                }
                if (sf_tested[i].sf8bw500_tested != 0)
                {
                    RTB.AppendText("/SF8BW500");
                }
                // Ends the datarate line once, after every flag for this frequency has been
                // checked.
                RTB.AppendText("\n");
            }
        }
    }

    //-------------------------------
    //-------------------------------
    internal static unsafe void write_gw_auto_summary_fofs(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
    {
        // Same layout as the other summaries, but the parameter section has fixed text instead of
        // a power sweep.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure the immunity of DUT(gateway) against frequency offset\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);

        RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1") + "\tsec\n\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        // The offset range and the packet size of 16 below are literal text, not values taken from
        // the arguments.
        RTB.AppendText("\t\tOFFSET RANGE\t:\t-40 ~ +40 ppm\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1") + "\n");

        RTB.AppendText("\t\tPACKETS SIZE\t:\t16\n\n");

        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe immunity against frequency offset was tested successfully.\n\t\tRefer to the following result and figure(s)\n\n");

    }

    //-------------------------------
    //-------------------------------
    internal static unsafe void write_gw_auto_summary_sens(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
    {
        // Sensitivity summary; its condition and parameter sections match the TX output summary,
        // and only the purpose and result text differ.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure sensitivity of DUT(gateway)\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);

        RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1") + "\tsec\n\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tPOWER START\t:\t" + start_p.ToString("F1") + "\tdBm\n");
        RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\t# POWERS\t:\t" + num_pow.ToString("F1") + "\n");

        // Same derivation as the TX summary: start + step * count.
        double pow_stop = start_p + step_p * num_pow;
        RTB.AppendText("\t\tPOWER STOP\t:\t" + pow_stop.ToString("F1") + "\tdBm\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1") + "\n\n");


        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tSensitivity was measured successfully.\n\t\tRefer to the following result and figure(s)\n\n");
    }

    //-------------------------------
    //-------------------------------
    internal static unsafe void write_gw_auto_summary_rssi(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, double pathloss, double interval, double step_p, int num_pkt, int elap_t)
    {
        // RSSI/SNR/PER summary; it takes only a power step, so no start or stop power is printed.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure accuracy of RSSI/SNR and PER of DUT(gateway)\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);
        // Adds a blank line after the datarate block that the other shared-block summaries do not
        // add.
        RTB.AppendText("\n");

        RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1") + "\tsec\n\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tPWER STEP\t:\t" + step_p.ToString("F1") + "\tdB\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1") + "\n\n");

        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe PER/RSSI/SNR was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");
    }

    //-------------------------------
    //-------------------------------
    internal static unsafe void write_gw_auto_summary_cw(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, SolreFen.dorribex5020_pow* sf_pow, double sig_ploss, double inf_ploss, double target_per, double size_pkt, int num_pkt, int elap_t)
    {
        // CW interference summary. The datarate block is written inline here because each tested
        // datarate also shows its own wanted-signal power from sf_pow.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure immunity of DUT(gateway) against interferer\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        // Same three-slot scan as display_sum_sf_tested_str. Here sf_pow[i] must line up with
        // sf_tested[i] for the same frequency slot.
        for (int i = 0; i < 3; i++)
        {
            if (freq_tested[i] != 0)
            {
                RTB.AppendText("\t\tFREQUENCY\t:\t");
                RTB.AppendText(Freq[i].ToString("F4"));
                RTB.AppendText(" Mhz\n");
                RTB.AppendText("\t\tDATARATE\t:\t");
                // Each tested datarate gets its own line ending in its power. The first appends
                // directly after the "DATARATE :" label, and later ones start with five tabs to
                // sit under it.
                if (sf_tested[i].sf7_tested != 0)
                {
                    RTB.AppendText("SF7BW125");
                    // Widened to double so it can use the same "F1" format as the other values;
                    // -120 prints as "-120.0".
                    double tmp = sf_pow[i].sf7_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf8_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF8BW125");
                    double tmp = sf_pow[i].sf8_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf9_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF9BW125");
                    double tmp = sf_pow[i].sf9_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf10_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF10BW125");
                    double tmp = sf_pow[i].sf10_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf11_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF11BW125");
                    double tmp = sf_pow[i].sf11_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf12_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF12BW125");
                    double tmp = sf_pow[i].sf12_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf8bw500_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF8BW500");
                    double tmp = sf_pow[i].sf8bw500_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
            }
        }
        // Path losses use ToString() with no format, so they print at full precision in the
        // current culture, unlike the one-decimal values above.
        RTB.AppendText("\t\tWANTED SIGNAL PATHLOSS\t:\t" + sig_ploss.ToString() + "\tdB\n");
        RTB.AppendText("\t\tINTERFERE PATHLOSS\t:\t" + inf_ploss.ToString() + "\tdB\n");
        RTB.AppendText("\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tTARGET PER\t:\t" + target_per.ToString("F1") + "\n");
        // Packet count and size also print with no format here, so 100 stays "100" rather than the
        // "100.0" printed by the other summaries.
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString() + "\n");
        RTB.AppendText("\t\tPACKET SIZE\t:\t" + size_pkt.ToString() + "\n\n");

        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe Immunity against interferer was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");

    }


    //----------------------------
    //----------------------------
    internal static unsafe void write_gw_auto_summary_imd(RichTextBox RTB, float* Freq, int* freq_tested, SolreFen.dorribex5020_sf* sf_tested, SolreFen.dorribex5020_pow* sf_pow, double sig_ploss, double inf_ploss, double inf1_pow, double inf2_pow, double target_per, double size_pkt, int num_pkt, int elap_t)
    {
        // IMD summary: the same layout as the CW summary, plus the powers of two interferers in
        // the condition section.
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure immunity of DUT(gateway) against interferer\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");

        // Same inline per-datarate power block as in write_gw_auto_summary_cw; changes to one
        // usually need to be made in the other.
        for (int i = 0; i < 3; i++)
        {
            if (freq_tested[i] != 0)
            {
                RTB.AppendText("\t\tFREQUENCY\t:\t");
                RTB.AppendText(Freq[i].ToString("F4"));
                RTB.AppendText(" Mhz\n");
                RTB.AppendText("\t\tDATARATE\t:\t");
                if (sf_tested[i].sf7_tested != 0)
                {
                    RTB.AppendText("SF7BW125");
                    double tmp = sf_pow[i].sf7_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf8_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF8BW125");
                    double tmp = sf_pow[i].sf8_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf9_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF9BW125");
                    double tmp = sf_pow[i].sf9_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf10_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF10BW125");
                    double tmp = sf_pow[i].sf10_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf11_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF11BW125");
                    double tmp = sf_pow[i].sf11_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf12_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF12BW125");
                    double tmp = sf_pow[i].sf12_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
                if (sf_tested[i].sf8bw500_tested != 0)
                {
                    RTB.AppendText("\t\t\t\t\tSF8BW500");
                    double tmp = sf_pow[i].sf8bw500_pow;
                    RTB.AppendText("\t( @POW=" + tmp.ToString("F1") + " dBm )\n");
                }
            }
        }
        RTB.AppendText("\t\tWANTED SIGNAL PATHLOSS\t:\t" + sig_ploss.ToString() + "\tdB\n");
        RTB.AppendText("\t\tINTERFERE PATHLOSS\t:\t" + inf_ploss.ToString() + "\tdB\n");
        // The two interferer powers are printed as given, with no pathloss adjustment.
        RTB.AppendText("\t\tINTERFERE1 POWER\t:\t" + inf1_pow.ToString() + "\tdBm\n");
        RTB.AppendText("\t\tINTERFERE2 POWER\t:\t" + inf2_pow.ToString() + "\tdBm\n");
        RTB.AppendText("\n");

        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tTARGET PER\t:\t" + target_per.ToString("F1") + "\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString() + "\n");
        RTB.AppendText("\t\tPACKET SIZE\t:\t" + size_pkt.ToString() + "\n\n");

        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe Immunity against interferer was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");
    }

    //----------------------------
    //----------------------------
    internal static unsafe int get_gwnr_item_test_time(myini.INI my_ini)
    {
        // Adds up stored test times for every frequency/datarate item flagged as tested, reading
        // values written by set_gwnr_item_test_time.
        int ret;
        int total_time = 0;
        int sf, freq;

        int tested_flag = 0;

        try
        {
            // Covers 3 frequency indices × 7 datarate indices. Keys are "freq_sf_TESTED" in
            // section TESTED_FLAG and "freq_sf_TIME" in TIME_INFO, for example "2_4_TIME".
            for (freq = 0; freq < 3; freq++)
            {
                for (sf = 0; sf < 7; sf++)
                {
                    // A missing key reads as the 0.0 default, which counts as not tested. The cast
                    // truncates, so 1.9 becomes 1.
                    tested_flag = (int)my_ini.readINI("TESTED_FLAG", freq.ToString() + "_" + sf.ToString() + "_TESTED", 0.0);
                    if (tested_flag != 0)
                    {
                        // Times are truncated to int before adding. A flagged item with no stored
                        // time adds 0.
                        total_time += (int)my_ini.readINI("TIME_INFO", freq.ToString() + "_" + sf.ToString() + "_TIME", 0.0);
                    }
                }
            }
            ret = total_time;
        }
        catch (Exception)
        {
            // Any exception from the INI reads drops the partial sum and reports 0, not the time
            // counted so far.
            ret = 0;
            return ret;
        }

        ret = total_time;

        return ret;
    }

    //----------------------------
    //----------------------------
    internal static unsafe void set_gwnr_item_test_time(myini.INI my_ini, int f_i, int sf_i, int time, int tf)
    {
        // Writes the flag and the time as a pair under the same "f_sf" key stem that
        // get_gwnr_item_test_time reads. A zero tf makes the stored time ignored by that sum.
        my_ini.writeINI("TESTED_FLAG", f_i.ToString() + "_" + sf_i.ToString() + "_TESTED", (double)tf);
        my_ini.writeINI("TIME_INFO", f_i.ToString() + "_" + sf_i.ToString() + "_TIME", (double)time);
    }

    //--------------------------
    //--------------------------
    internal static unsafe void sort_dgrid(DataGridView DGRID)
    {
        // Bubble-sorts the grid rows by the numeric value in column 0, ascending, and moves column
        // 1 with it; other columns are not swapped.
        double tmp_x = 0;
        double tmp_y = 0;
        double    x = 0;
        double    y = 0;
        

        if (DGRID.RowCount > 0)
        {
            // The last row is left out of the sort because num is RowCount - 1. A grid with one
            // row does nothing.
            int num = DGRID.RowCount - 1;
            // Worked pass with column 0 values 3, 1, 2 plus the excluded last row: num = 3; i = 0
            // swaps to 1, 3, 2 and then 1, 2, 3; i = 1 checks only the first pair and stops.
            for (int i = 0; i < num - 1; i++)
            {
                for (int j = 0; j < (num - i - 1); j++)
                {
                    try
                    {
                        // If a cell is empty or not numeric, parsing throws and is ignored, so the
                        // variable keeps the value from the previous comparison.
                        tmp_x = double.Parse(DGRID.Rows[j].Cells[0].Value.ToString());
                        tmp_y = double.Parse(DGRID.Rows[j].Cells[1].Value.ToString());
                    }
                    catch (System.Exception) { }
                    try
                    {
                        x = double.Parse(DGRID.Rows[j + 1].Cells[0].Value.ToString());
                        y = double.Parse(DGRID.Rows[j + 1].Cells[1].Value.ToString());
                    }
                    catch (System.Exception) { }

                    // Only a strictly larger value moves down, so rows with equal keys keep their
                    // order.
                    if (tmp_x > x)
                    {
                        // Swapped values are written back as double.ToString() strings, so text
                        // such as "1.50" becomes "1.5" after it moves.
                        DGRID.Rows[j].Cells[0].Value = x.ToString();
                        DGRID.Rows[j].Cells[1].Value = y.ToString();

                        DGRID.Rows[j + 1].Cells[0].Value = tmp_x.ToString();
                        DGRID.Rows[j + 1].Cells[1].Value = tmp_y.ToString();
                    }
                } // for(j)
            } // for(i)
        }
      
    }

    //--------------------------
    //--------------------------
    internal static System.Drawing.Point get_first_last_line_nums(RichTextBox myRTB)
    {
        // Returns the first and last visible line numbers of the RichTextBox in a Point, with X as
        // the first line and Y as the last.
        int e, t;
        System.Drawing.Point p = new System.Drawing.Point(0, 0);
        System.Drawing.Point ep;
        int last;

        p.Y = 0;
        p.X = 0;
        // The character nearest the client area's top-left corner gives the first visible line.
        t = myRTB.GetCharIndexFromPosition(p);
        e = myRTB.GetLineFromCharIndex(t);

        // The character nearest the bottom-right corner gives the last visible line; it is the
        // text's last line when the text ends above the bottom.
        p.X = myRTB.ClientRectangle.Width;
        p.Y = myRTB.ClientRectangle.Height;
        last = myRTB.GetCharIndexFromPosition(p);
        t = myRTB.GetLineFromCharIndex(last);

        // The Point is used as a pair of line indices here, not as screen coordinates.
        p.X = e;
        p.Y = t;
        ep = p;

        return ep;
    }
    //--------------------------
    //--------------------------
    internal static unsafe void ctrl_cmd_indexing_showing(RichTextBox myRTB, NumericUpDown myNUM, TextBox myTXT)
    {
        
        // Treats myNUM as a 1-based line number: it is limited to the last visible line, then that
        // line's text is copied into myTXT.
        int idx = 1;
        
        int end_y;
        string[] rich_text_lines = null;

        // An empty box changes nothing, so myNUM and myTXT keep their values.
        if (myRTB.Text.Length > 0)
        {
            rich_text_lines = myRTB.Lines;
            System.Drawing.Point ep = get_first_last_line_nums(myRTB);
            int st_y = ep.X;
            end_y = ep.Y;

            // Clamp example: if the last visible line index is 9 and myNUM is 15, 9 < 14, so myNUM
            // becomes 10 and Lines[9] is shown. The new value must lie within the control's
            // Minimum and Maximum, or NumericUpDown throws.
            if (end_y < (myNUM.Value - idx))
            {
                int step = idx;
                decimal tmp = end_y + step;
                myNUM.Value = tmp;
            }
            decimal num1 = myNUM.Value;
            // Converts the 1-based number back to a 0-based index into Lines; myNUM values below 1
            // would give a negative index.
            myTXT.Text = rich_text_lines[(int)(num1 - 1)];
        }
    }
    //---------------------
    //---------------------
    internal static int get_iter_from_mask(int mask)
    {
        // Counts the set bits among the low 8 bits of mask; higher bits are ignored. For example,
        // 0x15 gives 3 and 0x100 gives 0.
        int k;
        int iter = 0;
        for (k = 0; k < 8; k++)
        {
            if (((mask >> k) & 0x1) != 0)
            {
                iter = iter + 1;
            }
        }
        return iter;
    }

    //------------------------
    //------------------------
    internal static unsafe System.Drawing.Pen get_my_pen(int idx)
    {
        // Maps indices 0 to 15 to fixed colours. Any other index, including a negative one, falls
        // back to Black, the same as index 4.
        System.Drawing.Pen myPen = System.Drawing.Pens.Black;
        if (idx == 0)
        {
            // Returns shared stock Pens instances, so callers should not dispose or change them.
            myPen = System.Drawing.Pens.DarkRed;
        }
        else if (idx == 1)
        {
            myPen = System.Drawing.Pens.DarkBlue;
        }
        else if (idx == 2)
        {
            myPen = System.Drawing.Pens.DarkGreen;
        }
        else if (idx == 3)
        {
            myPen = System.Drawing.Pens.DarkMagenta;
        }
        else if (idx == 4)
        {
            myPen = System.Drawing.Pens.Black;
        }
        else if (idx == 5)
        {
            myPen = System.Drawing.Pens.DarkViolet;
        }
        else if (idx == 6)
        {
            myPen = System.Drawing.Pens.DarkSlateBlue;
        }
        else if (idx == 7)
        {
            myPen = System.Drawing.Pens.DeepPink;
        }
        else if (idx == 8)
        {
            myPen = System.Drawing.Pens.Red;
        }
        else if (idx == 9)
        {
            myPen = System.Drawing.Pens.Blue;
        }
        else if (idx == 10)
        {
            myPen = System.Drawing.Pens.LightGreen;
        }
        else if (idx == 11)
        {
            myPen = System.Drawing.Pens.Magenta;
        }
        else if (idx == 12)
        {
            myPen = System.Drawing.Pens.DarkGray;
        }
        else if (idx == 13)
        {
            myPen = System.Drawing.Pens.Violet;
        }
        else if (idx == 14)
        {
            myPen = System.Drawing.Pens.LightSteelBlue;
        }
        else if (idx == 15)
        {
            myPen = System.Drawing.Pens.LightPink;
        }
        return myPen;
    }

    //----------------------------
    //----------------------------
    internal static unsafe System.Drawing.Brush get_my_brush(int idx)
    {
        // Same index-to-colour table as get_my_pen, so the brush and pen for one index match.
        System.Drawing.Brush myBrush;
        myBrush = System.Drawing.Brushes.Black;

        if (idx == 0)
        {
            // These are shared stock Brushes instances and should not be disposed by callers.
            myBrush = System.Drawing.Brushes.DarkRed;
        }
        else if (idx == 1)
        {
            myBrush = System.Drawing.Brushes.DarkBlue;
        }
        else if (idx == 2)
        {
            myBrush = System.Drawing.Brushes.DarkGreen;
        }
        else if (idx == 3)
        {
            myBrush = System.Drawing.Brushes.DarkMagenta;
        }
        else if (idx == 4)
        {
            myBrush = System.Drawing.Brushes.Black;
        }
        else if (idx == 5)
        {
            myBrush = System.Drawing.Brushes.DarkViolet;
        }
        else if (idx == 6)
        {
            myBrush = System.Drawing.Brushes.DarkSlateBlue;
        }
        else if (idx == 7)
        {
            myBrush = System.Drawing.Brushes.DeepPink;
        }
        else if (idx == 8)
        {
            myBrush = System.Drawing.Brushes.Red;
        }
        else if (idx == 9)
        {
            myBrush = System.Drawing.Brushes.Blue;
        }
        else if (idx == 10)
        {
            myBrush = System.Drawing.Brushes.LightGreen;
        }
        else if (idx == 11)
        {
            myBrush = System.Drawing.Brushes.Magenta;
        }
        else if (idx == 12)
        {
            myBrush = System.Drawing.Brushes.DarkGray;
        }
        else if (idx == 13)
        {
            myBrush = System.Drawing.Brushes.Violet;
        }
        else if (idx == 14)
        {
            myBrush = System.Drawing.Brushes.LightSteelBlue;
        }
        else if (idx == 15)
        {
            myBrush = System.Drawing.Brushes.LightPink;
        }
        return myBrush;
    }

    //--------------------
    //--------------------
    internal static unsafe uint prbs23(uint start)
    {
        // Advances a shift register one step: bits 0 and 5 are XORed, the value is shifted right
        // by one, and the result enters at bit 22, keeping a 23-bit state.
        uint ret;
        uint res;
        uint fb_b18;
        uint fb_b23;

        res = start;
        fb_b18 = 0;
        fb_b23 = 0;

        // Bit 0 of the input feeds the value named fb_b18.
        if ((res & 1) != 0)
        {
            fb_b18 = 1;
        }
        // Mask 32 selects bit 5, which feeds the value named fb_b23.
        if ((res & 32) != 0)
        {
            fb_b23 = 1;
        }
        // Worked example: start = 1 has bit 0 = 1 and bit 5 = 0, so the XOR is 1 and the result is
        // (1 >> 1) + (1 << 22) = 4194304.
        res = (res >> 1) + ((fb_b18 ^ fb_b23) << 22);
        ret = res;

        return ret;
    }

    //------------------------------
    //------------------------------
    internal static unsafe void matrix_line(uint idx, uint NbFrag, byte* coeff)
    {

        // Fills coeff[0..NbFrag-1] with a 0/1 row chosen by idx. coeff must hold at least NbFrag
        // bytes, and the same idx and NbFrag always give the same row.
        uint temp, NN, i, pn;
        uint NSpace;

        NSpace = 0;

        i = 0;
        while (i < NbFrag)
        {
            // Clears the row first, because the loop below only sets ones.
            coeff[i] = 0;
            ++i;
        }

        i = 0;

        // NSpace becomes 1 only when NbFrag is an exact power of two; it widens the modulus below
        // by one.
        while (i < 32)
        {
            if (1 << (int)i == (int)NbFrag)
            {
                NSpace = 1;
            }

            ++i;
        }

        // Seeds the sequence from the row index, so idx 0 starts at 1 and idx 2 starts at 2003.
        pn = (idx * 1001) + 1;

        NN = 0;
        // Runs NbFrag/2 draws; NbFrag of 0 or 1 leaves the row all zero. A position can be drawn
        // twice, so the row can have fewer than NbFrag/2 ones.
        while (NN < (NbFrag >> 1))
        {
            // The 65536 start forces at least one draw on each pass for NbFrag up to 65536.
            temp = 65536;

            // Draws are repeated until the remainder is a valid position. With NbFrag = 4 the
            // modulus is 5, and a remainder of 4 is rejected and drawn again.
            while (temp >= NbFrag)
            {
                // pn carries over between passes, so each pass continues the sequence rather than
                // restarting it.
                pn = prbs23(pn) + 0;

                temp = pn % (NbFrag + NSpace);
            }

            coeff[temp] = 1;
            NN = NN + 1;
        }
    }


    //------------------------------
    //------------------------------
    internal static unsafe double** free_dbl_ptr(double** data, int s1)
    {
        // Releases an array made by create_dbl_ptr. s1 must equal the row count used there, and
        // the memory must come from the same MSVCR90 allocator.
        int i;

        if (data != null)
        {
            for (i = 0; i < s1; i++)
            {
                // Rows are freed before the pointer array because their addresses are read from
                // it.
                free(data[i]);
            }
            free(data);

        }

        // The returned pointer is the same address just freed, so it must not be dereferenced
        // afterwards.
        return data;
    }

    //--------------------------
    //--------------------------
    internal static unsafe double** create_dbl_ptr(int s1, int s2)
    {
        // Allocates s1 separately malloc'd rows of s2 doubles each; the contents start
        // uninitialized.
        int i;

        double** data = null;

        // The pointer array is sized with sizeof(double*), so it takes 4 or 8 bytes per row
        // depending on process bitness.
        data = (double**)malloc((uint)(s1 * sizeof(double*)));

        for (i = 0; i < s1; i++)
        {

            // The literal 8 is the size of a double, so s1 = 3 and s2 = 100 gives three 800-byte
            // rows.
            data[i] = ((double*)malloc((uint)(s2 * 8)));
        }

        return data;
    }
    //---------------------------
    //---------------------------
    internal static double dec_2_db(double db)
    {
        // Converts a linear power ratio to decibels as 10·log10(x): 100 gives 20 and 2 gives about
        // 3.01. A zero or negative input gives negative infinity or NaN.
        double ret;

        ret = 10.0f * Module1.log10(db);

        return ret;

    }

    //---------------------------
    //---------------------------
    internal static double db_2_dec(double lin)
    {
        double ret;

        // Inverse of dec_2_db: 10^(x/10), so 3 gives about 1.995 and -10 gives 0.1.
        ret = Module1.pow(10, lin / 10.0f);

        return ret;
    }

    //-------------------------
    //-------------------------
    internal static int get_fuota_item_idx(int title, int idx)
    {
        // Flattens a (title, idx) pair into a running 1-based item number: title 0 → 1–2, title 1
        // → 3–5, title 2 → 6–7, title 3 → 8, title 4 → 9. Any other pair returns 0.
        int ret = 0;

        if (title == 0)
        {
            if (idx == 0)
            {
                ret = 1;
            }
            else if (idx == 1)
            {
                ret = 2;
            }            
        }
        if (title == 1)
        {
            if (idx == 0)
            {
                ret = 3;
            }
            else if (idx == 1)
            {
                ret = 4;
            }
            else if (idx == 2)
            {
                ret = 5;
            }
        }
        if (title == 2)
        {
            if (idx == 0)
            {
                ret = 6;
            }
            else if (idx == 1)
            {
                ret = 7;
            }            
        }
        if (title == 3)
        {
            if (idx == 0)
            {
                ret = 8;
            }

        }
        if (title == 4)
        {
            if (idx == 0)
            {
                ret = 9;
            }
        }

        return ret;
    }

    //------------------------
    //------------------------
    internal static void disp_init_g_text(string Equip, ComboBox myCB, Label myLB)
    {
        // Sets the label to the level range picked in the combo box. Equipment strings containing
        // "5020B" or "5020M" get four ranges; any other string gets three.
        if ((Equip.Contains("5020B")) || (Equip.Contains("5020M")))
        {
            // "LOWER" must be tested before "LOW" because "LOWER" also contains "LOW"; swapping
            // the order would show the "+10 ~ -15dBm" range for LOWER.
            if (myCB.Text.Contains("LOWER"))
            {
                myLB.Text = "Over +10dBm";
            }
            else if (myCB.Text.Contains("LOW"))
            {
                myLB.Text = "+10 ~ -15dBm";
            }
            else if (myCB.Text.Contains("MEDIUM"))
            {
                myLB.Text = "-15 ~ -40dBm";
            }
            else if (myCB.Text.Contains("HIGH"))
            {
                myLB.Text = "Less -40dBm";
            }
        }
        else
        {
            // In this branch a text containing "LOWER" matches "LOW" and shows "Over -15dBm". Text
            // matching no level leaves the label unchanged.
            if (myCB.Text.Contains("LOW"))
            {
                myLB.Text = "Over -15dBm";
            }
            else if (myCB.Text.Contains("MEDIUM"))
            {
                myLB.Text = "-15 ~ -40dBm";
            }
            else if (myCB.Text.Contains("HIGH"))
            {
                myLB.Text = "Less -40dBm";
            }
        }
    }
}
