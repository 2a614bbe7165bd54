/*
 * Draws three result charts onto a panel's Graphics: a value called per against signal level,
 * against frequency offset in ppm, and against interferer power. Each method measures a plot
 * rectangle from fixed pixel margins around the panel size, draws a grey grid with axis labels
 * and, if asked, the legend from draw_gw_gen_legend_box. It then reads a raw result block as 3
 * frequency groups × 7 sf groups × a row of 12-byte records. A record is plotted only when its
 * first float equals 1. Colour comes from the sf index and marker shape from the frequency index,
 * and neighbouring valid points are joined with lines, using 10000 as a "no previous point"
 * sentinel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// cond[0] is the first X label, cond[1] the units per grid division and cond[2] the number of
    /// divisions; records are placed one unit apart.
    /// </summary>
    internal static unsafe void draw_sens_result(Panel PN, Graphics g, nv* SENS_TEST_RESULT, bool* sf_check, bool* freq_check, float* cond, [MarshalAs(UnmanagedType.U1)] bool show_legend, string title_str)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        // Left, top, right and bottom margins in pixels, leaving room for the titles and axis
        // labels.
        float dir = 30f; float cmd = 30f; float brd = 25f; float ant = 30f;
        float xDivs = cond[2]; float yDivs = 10f;
        float signalStep = cond[1]; float perStep = 10f;
        float width = (float)PN.Size.Width;
        float height = (float)PN.Size.Height;
        float x0 = dir; float y0 = cmd;
        float w = width - dir - brd; float h = height - cmd - ant;
        float x1 = width - brd; float y1 = height - ant;
        float scaleX = (x1 - x0) / xDivs;
        float scaleY = (y1 - y0) / yDivs;
        // Pixels per record: each of the xDivs divisions spans signalStep units, so record k sits
        // at value cond[0] + k. With cond = {-120, 5, 8}, the 41 records cover -120 to -80
        // exactly.
        float pointStep = scaleX / signalStep;
        Font axisFont = new Font("consolas", 7f, FontStyle.Regular);
        string xTitle = "SIGNAL LEVEL (dBm)";
        g.DrawString("SENSITIVITY vs. POWER", new Font("Calibri", 8f, FontStyle.Bold), Brushes.Black, 3f, 3f);
        // Roughly centres the axis title by estimating 4 pixels per character.
        g.DrawString(xTitle, axisFont, Brushes.DarkGray, (x1 - x0 - xTitle.Length * 4) / 2f, y1 + 14f);
        g.DrawString(title_str, axisFont, Brushes.Black, x0 + 200f, 3f);
        g.DrawRectangle(Pens.LightGray, x0, y0, w, h);

        for (int k = 0; k < xDivs + 1f; k++)
        {
            float x = x0 + k * scaleX;
            // The last vertical line would fall on x1, which the rectangle border already draws.
            if (k < xDivs) g.DrawLine(Pens.LightGray, x, y0, x, y1);
            float val = cond[0] + k * signalStep;
            g.DrawString(val.ToString(), axisFont, Brushes.DarkGray, x - 7f, y1 + 2f);
        }
        for (int k = 0; k < yDivs + 1f; k++)
        {
            float y = y0 + k * scaleY;
            g.DrawLine(Pens.LightGray, x0, y, x1, y);
            // Y labels run from 100 at the top edge down to 0 at the bottom, matching a per of 1
            // to 0.
            string s = (100d - k * (double)perStep).ToString("F0");
            if (s.Length >= 1 && s.Length <= 4)
                g.DrawString(s, axisFont, Brushes.DarkGray, x0 - (6f * s.Length + 1f), y - 7f);
        }
        if (show_legend) draw_gw_gen_legend_box(g, (int)x1, (int)(y0 + 120f), sf_check, freq_check);

        Pen pen = null;
        // prevX/prevY hold the last plotted point of the current series; 10000 marks that there is
        // none.
        float prevX = 0f; float prevY = 0f;
        for (int f = 0; f < 3; f++)
        {
            if (!freq_check[f]) continue;
            for (int j = 0; j < 7; j++)
            {
                if (!sf_check[j]) continue;
                // j is limited to 0..6, so every selected sf gets one of these pens before it is
                // drawn.
                switch (j)
                {
                    case 0: pen = Pens.YellowGreen; break;
                    case 1: pen = Pens.Violet; break;
                    case 2: pen = Pens.DarkGreen; break;
                    case 3: pen = Pens.SkyBlue; break;
                    case 4: pen = Pens.DarkRed; break;
                    case 5: pen = Pens.DarkBlue; break;
                    case 6: pen = Pens.DimGray; break;
                }
                // Resetting here stops a new series from being joined to the previous series' last
                // point.
                prevX = 10000f;
                for (int k = 0; k < 41; k++)
                {
                    // Records are 12 bytes: 41 records make 492 bytes per sf row, and 7 rows make
                    // 3444 bytes per frequency group.
                    byte* entry = (byte*)SENS_TEST_RESULT + f * 3444 + j * 492 + k * 12;
                    // Records whose flag isn't 1 are skipped without touching prevX, so the line
                    // bridges straight across them.
                    if (*(float*)entry != 1f) continue;
                    float per = *(float*)(entry + 4);
                    // Only per values in 0..1 are plotted; anything else breaks the line at this
                    // point.
                    if (per <= 1f && per >= 0f)
                    {
                        float px = x0 + k * pointStep;
                        float py = y1 - per * (y1 - y0);
                        // Drawing failures are swallowed so that one bad point does not stop the
                        // rest of the chart.
                        try
                        {
                            if (f == 0) draw_circ_dot(g, pen, (int)px, (int)py, 4);
                            else if (f == 1) draw_rect_dot(g, pen, (int)px, (int)py, 4);
                            else draw_cros_dot(g, pen, (int)px, (int)py, 4);
                        }
                        catch (Exception) { }
                        if (k > 0 && prevX != 10000f)
                        {
                            try { g.DrawLine(pen, prevX, prevY, px, py); }
                            catch (Exception) { }
                        }
                        prevX = px; prevY = py;
                    }
                    else
                    {
                        // Breaks the line so the next valid point starts a new segment.
                        prevX = 10000f; prevY = 10000f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same layout as draw_sens_result, but with a fixed X axis from -40 to +40 ppm in 16 divisions
    /// of 5 ppm.
    /// </summary>
    internal static unsafe void draw_fofs_result(Panel PN, Graphics g, qt* FOFS_TEST_RESULT, bool* sf_check, bool* freq_check, [MarshalAs(UnmanagedType.U1)] bool show_legend, string title_str)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float dir = 30f; float cmd = 30f; float brd = 25f; float ant = 30f; float offsetDivs = 16f; float yDivs = 10f;
        float ppmStep = 5f; float perStep = 10f;
        float width = (float)PN.Size.Width; float height = (float)PN.Size.Height;
        float x0 = dir; float y0 = cmd;
        float w = width - dir - brd; float h = height - cmd - ant;
        float x1 = width - brd; float y1 = height - ant;
        float scaleX = (x1 - x0) / offsetDivs;
        float scaleY = (y1 - y0) / yDivs;
        // One record per ppm: record k sits at -40 + k, so the 81 records span -40 to +40.
        float pointStep = scaleX / ppmStep;
        Font axisFont = new Font("consolas", 7f, FontStyle.Regular);
        string xTitle = "Frequency Offset (ppm)";
        g.DrawString("FREQUENCY ERROR TOLERANCE", new Font("Calibri", 8f, FontStyle.Bold), Brushes.Black, 3f, 3f);
        g.DrawString(xTitle, axisFont, Brushes.DarkGray, (x1 - x0 - xTitle.Length * 4) / 2f, y1 + 14f);
        g.DrawString(title_str, axisFont, Brushes.Black, x0 + 230f, 3f);
        g.DrawRectangle(Pens.LightGray, x0, y0, w, h);

        for (int k = 0; k < offsetDivs + 1f; k++)
        {
            float x = x0 + k * scaleX;
            if (k < offsetDivs) g.DrawLine(Pens.LightGray, x, y0, x, y1);
            float val = -40f + k * ppmStep;
            g.DrawString(val.ToString(), axisFont, Brushes.DarkGray, x - 7f, y1 + 2f);
        }
        for (int k = 0; k < yDivs + 1f; k++)
        {
            float y = y0 + k * scaleY;
            g.DrawLine(Pens.LightGray, x0, y, x1, y);
            string s = (100d - k * (double)perStep).ToString("F0");
            if (s.Length >= 1 && s.Length <= 4)
                g.DrawString(s, axisFont, Brushes.DarkGray, x0 - (6f * s.Length + 1f), y - 7f);
        }
        // Places the legend near the middle of the plot rather than at the right edge.
        if (show_legend) draw_gw_gen_legend_box(g, (int)((x1 - x0) / 2f + 65f), (int)((y1 - y0) / 2f - 30f), sf_check, freq_check);

        Pen pen = null;
        // The sentinel is not reset per series. A series' first record is either invalid, which
        // resets it, or is at k = 0, where the k > 0 test suppresses the joining line.
        float prevX = 10000f; float prevY = 10000f;
        for (int f = 0; f < 3; f++)
        {
            if (!freq_check[f]) continue;
            for (int j = 0; j < 7; j++)
            {
                if (!sf_check[j]) continue;
                switch (j)
                {
                    case 0: pen = Pens.YellowGreen; break;
                    case 1: pen = Pens.Violet; break;
                    case 2: pen = Pens.DarkGreen; break;
                    case 3: pen = Pens.SkyBlue; break;
                    case 4: pen = Pens.DarkRed; break;
                    case 5: pen = Pens.DarkBlue; break;
                    case 6: pen = Pens.DimGray; break;
                }
                for (int k = 0; k < 81; k++)
                {
                    // 81 records × 12 bytes = 972 bytes per sf row; 7 rows = 6804 bytes per
                    // frequency group.
                    byte* entry = (byte*)FOFS_TEST_RESULT + f * 6804 + j * 972 + k * 12;
                    // Unlike draw_sens_result, a record whose flag isn't 1 breaks the line here
                    // rather than being bridged.
                    if (*(float*)entry == 1f)
                    {
                        float per = *(float*)(entry + 4);
                        float px = x0 + k * pointStep;
                        float py = y1 - per * (y1 - y0);
                        // An out-of-range per gets no marker but still takes part in the
                        // connecting line and becomes the previous point.
                        if (per >= 0f && per <= 1f)
                        {
                            if (f == 0) draw_circ_dot(g, pen, (int)px, (int)py, 4);
                            else if (f == 1) draw_rect_dot(g, pen, (int)px, (int)py, 4);
                            else draw_cros_dot(g, pen, (int)px, (int)py, 4);
                        }
                        if (k > 0 && prevX != 10000f)
                            g.DrawLine(pen, prevX, prevY, px, py);
                        prevX = px; prevY = py;
                    }
                    else
                    {
                        prevX = 10000f; prevY = 10000f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// test_condi[0] is the first X label, test_condi[1] the label step and test_condi[2] the
    /// number of divisions. Here each division holds exactly one record.
    /// </summary>
    internal static unsafe void draw_gw_adj_result(Panel PN, Graphics g, rq* RESULT, bool* sf_check, bool* freq_check, float* test_condi, [MarshalAs(UnmanagedType.U1)] bool show_legend, string title_str)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float cmd = 30f; float brd = 30f; float ant = 25f; float legend_h = 30f; float adjCount = test_condi[2]; float yDivs = 10f;
        float step = test_condi[1]; float perStep = 10f;
        float width = (float)PN.Size.Width; float height = (float)PN.Size.Height;
        float x0 = cmd; float y0 = brd;
        float w = width - cmd - ant; float h = height - brd - legend_h;
        float x1 = width - ant; float y1 = height - legend_h;
        // One record per grid column. With adjCount = 10 on a 400-pixel panel, x0 = 30 and x1 =
        // 375, so records are 34.5 pixels apart.
        float hscale = (x1 - x0) / adjCount;
        float vscale = (y1 - y0) / yDivs;
        Font axisFont = new Font("consolas", 7f, FontStyle.Regular);
        string xTitle = "INTERFERE POWER (dBm)";
        g.DrawString("SENSITIVITY vs. INTERFERE POWER", new Font("Calibri", 8f, FontStyle.Bold), Brushes.Black, 3f, 3f);
        g.DrawString(xTitle, axisFont, Brushes.DarkGray, (x1 - x0 - xTitle.Length * 4) / 2f, y1 + 14f);
        g.DrawString(title_str, axisFont, Brushes.Black, x0 + 200f, 3f);
        g.DrawRectangle(Pens.LightGray, x0, y0, w, h);

        for (int k = 0; k < adjCount + 1f; k++)
        {
            float x = x0 + k * hscale;
            if (k < adjCount) g.DrawLine(Pens.LightGray, x, y0, x, y1);
            float num = test_condi[0] + k * step;
            g.DrawString(num.ToString(), axisFont, Brushes.DarkGray, x - 7f, y1 + 2f);
        }
        for (int k = 0; k < yDivs + 1f; k++)
        {
            float y = y0 + k * vscale;
            g.DrawLine(Pens.LightGray, x0, y, x1, y);
            string num = (100d - k * (double)perStep).ToString("F0");
            if (num.Length >= 1 && num.Length <= 4)
                g.DrawString(num, axisFont, Brushes.DarkGray, x0 - (6f * num.Length + 1f), y - 7f);
        }
        // Same right-edge legend placement as draw_sens_result.
        if (show_legend) draw_gw_gen_legend_box(g, (int)x1, (int)(y0 + 120f), sf_check, freq_check);

        Pen pen = null;
        float prevX = 0f; float prevY = 0f;
        for (int f = 0; f < 3; f++)
        {
            if (!freq_check[f]) continue;
            for (int j = 0; j < 7; j++)
            {
                if (!sf_check[j]) continue;
                switch (j)
                {
                    case 0: pen = Pens.YellowGreen; break;
                    case 1: pen = Pens.Violet; break;
                    case 2: pen = Pens.DarkGreen; break;
                    case 3: pen = Pens.SkyBlue; break;
                    case 4: pen = Pens.DarkRed; break;
                    case 5: pen = Pens.DarkBlue; break;
                    case 6: pen = Pens.DimGray; break;
                }
                prevX = 10000f;
                // Only adjCount records are read. The last label, at k = adjCount, has no point,
                // and a row holds 50 records, so adjCount above 50 would read into the next sf
                // row.
                for (int k = 0; k < adjCount; k++)
                {
                    // 50 records × 12 bytes = 600 bytes per sf row; 7 rows = 4200 bytes per
                    // frequency group.
                    byte* entry = (byte*)RESULT + f * 4200 + j * 600 + k * 12;
                    if (*(float*)entry != 1f) continue;
                    // This block keeps per at byte offset 8 of the record, not 4 as in the other
                    // two layouts.
                    float per = *(float*)(entry + 8);
                    if (per <= 1f && per >= 0f)
                    {
                        float px = x0 + k * hscale;
                        float py = y1 - per * (y1 - y0);
                        try
                        {
                            if (f == 0) draw_circ_dot(g, pen, (int)px, (int)py, 4);
                            else if (f == 1) draw_rect_dot(g, pen, (int)px, (int)py, 4);
                            else draw_cros_dot(g, pen, (int)px, (int)py, 4);
                        }
                        catch (Exception) { }
                        // Joins to the previous point only when one exists in this series,
                        // bridging records skipped by the flag test above.
                        if (k > 0 && prevX != 10000f)
                        {
                            try { g.DrawLine(pen, prevX, prevY, px, py); }
                            catch (Exception) { }
                        }
                        prevX = px; prevY = py;
                    }
                    else
                    {
                        // An out-of-range per ends the segment; the next valid point starts a new
                        // one.
                        prevX = 10000f; prevY = 10000f;
                    }
                }
            }
        }
    }
}
