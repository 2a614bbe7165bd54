/*
 * Draws, with GDI+, a CW interferer immunity chart and three kinds of legend box, and pads short
 * text fields to fixed column widths. draw_cw_inf_result works out a 32-by-12 grid from the panel
 * size. It can draw a mirrored, stepped red mask from two 17-entry float arrays and can call
 * draw_gw_gen_legend_box. It then plots one polyline for each checked frequency (flag indices 0–2)
 * and each checked SF (flag indices 0–6), read from a packed unmanaged result buffer. Every
 * drawing routine uses the same seven-colour palette indexed by SF and a marker style chosen by
 * frequency index, so legend rows match plotted curves. nst_msg_reform and link_msg_reform are
 * separate string helpers: each maps an index to a width, pads the text by an alignment code and
 * appends a separator.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

    internal partial class Module1
    {
        
        /// <summary>
        /// FixedAddressValueType keeps each static value-type field at one address for its whole
        /// lifetime, so a pointer taken to it stays valid. Inside draw_cw_inf_result, parameters
        /// with these same two names hide these fields, so that method reads whatever the caller
        /// passes and not these statics.
        /// </summary>
        [System.Runtime.CompilerServices.FixedAddressValueType()]
        internal static cw_inf_dur_table CW_INF_DUR;
        [System.Runtime.CompilerServices.FixedAddressValueType()]
        internal static cw_inf_spec_table CW_INF_SPEC;
        
        /// <summary>
        /// Draws a legend anchored at its bottom-right corner (x_stop, y_stop). It has one block
        /// per checked frequency and one row per checked SF in each block. Each row holds the label
        /// text on the left and a coloured sample line with markers at both ends. sf_check must be
        /// readable for indices 0–6 and freq_check for 0–2. When no SF flag is set, nothing is
        /// drawn at all, not even the box.
        /// </summary>
        unsafe internal static void draw_gw_gen_legend_box(System.Drawing.Graphics g, int x_stop, int y_stop, bool* sf_check, bool* freq_check)
        {
            int box_width;
            Pen temp_pen = null;
            int temp2;
            int temp3;
            int temp5;
            int temp7;
            int temp8;
            int temp9;
            Brush temp_brd = null;
            int max_breadth;
            int temp;
            int tmep2;
            int draw_x;
            int draw_y;
            int freq_total_num;
            int k;
            int GAP;
            int sf_total_num;
            int draw_pos_x;
            int draw_pos_y;
            // Layout constants: box_width is the box width in pixels, GAP is the row pitch (14
            // px), temp5 is the length of the sample line and temp9 starts at 5 as the gap between
            // frequency blocks when sizing the box.
            box_width = 95;
            draw_x = 0;
            GAP = 14;
            temp5 = 20;
            freq_total_num = 0;
            temp9 = 5;
            k = 0;
            
            // freq_total_num becomes the number of set flags among freq_check[0..2]; it sets how
            // many blocks are stacked, and therefore the box height.
            for (k = 0; (k < 3); k = (k + 1))
            {
                if (freq_check[k])
                {
                    freq_total_num = (freq_total_num + 1);
                }
            }
            
            // draw_x builds up the height of one frequency block, 14 px per checked SF; for
            // example, three checked SFs give 42.
            for (k = 0; (k < 7); k = (k + 1))
            {
                if (sf_check[k])
                {
                    draw_x = (draw_x + GAP);
                }
            }
            // draw_x can only be 0 or a positive multiple of 14 here, so sf_total_num simply
            // equals draw_x; the copy back on the next line leaves it unchanged.
            if ((draw_x > 0))
            {
                sf_total_num = draw_x;
            }
            else
            {
                sf_total_num = 0;
            }
            draw_x = sf_total_num;
            // box_width is a constant 95, so in practice this test only checks that at least one
            // SF is selected.
            if (((draw_x > 0) 
                        && (box_width > 0)))
            {
                // The box sits 10 px inside the given stop point, and its top is raised by only
                // one block's height. For example, x_stop 140, y_stop 150 and two SFs give
                // draw_pos_x 35 and draw_pos_y 112. Any further frequency blocks extend downward
                // from that line.
                draw_pos_x = ((x_stop - box_width) 
                            - 10);
                draw_pos_y = ((y_stop - draw_x) 
                            - 10);
                // Height is one block per checked frequency plus 5 px between blocks. For example,
                // three SFs (draw_x 42) and two frequencies give 42*2 + 5*1 = 89 px. Fill and
                // outline use the same rectangle.
                g.FillRectangle(System.Drawing.Brushes.White, draw_pos_x, draw_pos_y, box_width, ((draw_x * freq_total_num) 
                                + (temp9 * (freq_total_num - 1))));
                g.DrawRectangle(System.Drawing.Pens.LightGray, draw_pos_x, draw_pos_y, box_width, ((draw_x * freq_total_num) 
                                + (temp9 * (freq_total_num - 1))));
                // temp2 counts drawn rows across all blocks and is never reset per frequency, so
                // rows keep stacking downward. temp7 is the sample line's offset right of the box
                // centre. temp9 is now reused as the extra vertical gap built up so far, starting
                // at 0.
                temp2 = 0;
                temp = 0;
                draw_y = 0;
                temp7 = 20;
                temp9 = 0;
                draw_y = 0;
                
                // draw_y here is the frequency index 0–2. Unchecked frequencies add no rows and no
                // extra gap.
                for (draw_y = 0; (draw_y < 3); draw_y = (draw_y + 1))
                {
                    if (freq_check[draw_y])
                    {
                        temp = 0;
                        
                        for (temp = 0; (temp < 7); temp = (temp + 1))
                        {
                            // The SF index picks the colour: 0 YellowGreen, 1 Violet, 2 DarkGreen,
                            // 3 SkyBlue, 4 DarkRed, 5 DarkBlue, 6 DimGray. draw_cw_inf_result uses
                            // the same mapping, so legend colours match the curves. The pen and
                            // brush are chosen even for unchecked SFs, but they are only used when
                            // the SF flag is set.
                            switch (temp)
                            {
                                case 0:
                                    {
                                        temp_pen = System.Drawing.Pens.YellowGreen;
                                        temp_brd = System.Drawing.Brushes.YellowGreen;
                                        break;
                                    }
                                case 1:
                                    {
                                        temp_pen = System.Drawing.Pens.Violet;
                                        temp_brd = System.Drawing.Brushes.Violet;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkGreen;
                                        temp_brd = System.Drawing.Brushes.DarkGreen;
                                        break;
                                    }
                                case 3:
                                    {
                                        temp_pen = System.Drawing.Pens.SkyBlue;
                                        temp_brd = System.Drawing.Brushes.SkyBlue;
                                        break;
                                    }
                                case 4:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkRed;
                                        temp_brd = System.Drawing.Brushes.DarkRed;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkBlue;
                                        temp_brd = System.Drawing.Brushes.DarkBlue;
                                        break;
                                    }
                                case 6:
                                    {
                                        temp_pen = System.Drawing.Pens.DimGray;
                                        temp_brd = System.Drawing.Brushes.DimGray;
                                        break;
                                    }
                            }
                            // Sample-line endpoints: x runs from centre+20 to centre+40. With
                            // draw_pos_x 35 that is 102 to 122. y is the row centre: draw_pos_y +
                            // 7 + 14*row + block gap, so the first row of the first block lies at
                            // 119 when draw_pos_y is 112.
                            temp3 = ((draw_pos_x 
                                        + (box_width / 2)) 
                                        + temp7);
                            max_breadth = (((draw_pos_y 
                                        + (GAP / 2)) 
                                        + (GAP * temp2)) 
                                        + temp9);
                            temp8 = ((draw_pos_x 
                                        + (box_width / 2)) 
                                        + (temp5 + temp7));
                            tmep2 = (((draw_pos_y 
                                        + (GAP / 2)) 
                                        + (GAP * temp2)) 
                                        + temp9);
                            // The three branches differ only in frequency index, marker helper
                            // (draw_circ_dot, draw_rect_dot or draw_cros_dot) and label prefix
                            // F1_/F2_/F3_. Each branch requires the SF flag to be set, so only
                            // checked SFs use up a row.
                            if (((draw_y == 0) 
                                        && sf_check[temp]))
                            {
                                g.DrawLine(temp_pen, temp3, max_breadth, temp8, tmep2);
                                draw_circ_dot(g, temp_pen, temp3, max_breadth, 4);
                                draw_circ_dot(g, temp_pen, temp8, tmep2, 4);
                                // The label starts at the box's left edge, 5 px above the row
                                // centre, so that the 7-pt text lines up with the sample line. The
                                // text after the prefix comes from get_gw_sf_str for this SF
                                // index.
                                g.DrawString(("F1_" 
                                                + get_gw_sf_str(temp)), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)(draw_pos_x)), ((float)((((draw_pos_y 
                                                + (GAP / 2)) 
                                                + ((GAP * temp2) 
                                                - 5)) 
                                                + temp9))));
                                // Advancing temp2 only after a row is drawn keeps the rows dense,
                                // with no blank slots for unchecked SFs.
                                temp2 = (temp2 + 1);
                            }
                            if (((draw_y == 1) 
                                        && sf_check[temp]))
                            {
                                g.DrawLine(temp_pen, temp3, max_breadth, temp8, tmep2);
                                draw_rect_dot(g, temp_pen, temp3, max_breadth, 4);
                                draw_rect_dot(g, temp_pen, temp8, tmep2, 4);
                                g.DrawString(("F2_" 
                                                + get_gw_sf_str(temp)), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)(draw_pos_x)), ((float)((((draw_pos_y 
                                                + (GAP / 2)) 
                                                + ((GAP * temp2) 
                                                - 5)) 
                                                + temp9))));
                                // Same row advance as for the first frequency; the counter carries
                                // on into the next block.
                                temp2 = (temp2 + 1);
                            }
                            if (((draw_y == 2) 
                                        && sf_check[temp]))
                            {
                                g.DrawLine(temp_pen, temp3, max_breadth, temp8, tmep2);
                                draw_cros_dot(g, temp_pen, temp3, max_breadth, 4);
                                draw_cros_dot(g, temp_pen, temp8, tmep2, 4);
                                g.DrawString(("F3_" 
                                                + get_gw_sf_str(temp)), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)(draw_pos_x)), ((float)((((draw_pos_y 
                                                + (GAP / 2)) 
                                                + ((GAP * temp2) 
                                                - 5)) 
                                                + temp9))));
                                // Same row advance for the third frequency.
                                temp2 = (temp2 + 1);
                            }
                        }
                        // After each checked frequency block, the following rows shift down 5 px
                        // more, which matches the 5 px per gap counted in the box height. For
                        // example, the first row of the second block sits at draw_pos_y + 7 +
                        // 14*rowsSoFar + 5.
                        temp9 = (temp9 + 5);
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws a compact legend anchored at its top-left corner (l_x_start, l_y_start).
        /// Frequencies are laid out side by side as 80 px columns and checked SFs as 10 px rows
        /// within each column. It draws its markers directly (ellipse, square, X) instead of
        /// calling the dot helpers, and it uses a 6-pt font. The flag arrays need the same index
        /// ranges as draw_gw_gen_legend_box.
        /// </summary>
        unsafe internal static void draw_gw_gen_legend_box_s(System.Drawing.Graphics g, int l_x_start, int l_y_start, bool* sf_check, bool* freq_check)
        {
            int size_x;
            Pen temp_pen = null;
            int temp;
            int k;
            int size_y;
            int GW_SF_MAX;
            int box_x;
            int box_y;
            int y_shift;
            int line_len;
            Brush temp_brd = null;
            // size_x is the width of one frequency column, GW_SF_MAX is the row pitch in pixels,
            // and line_len is the length of each sample line.
            size_x = 80;
            size_y = 0;
            GW_SF_MAX = 10;
            line_len = 10;
            k = 0;
            temp = 0;
            int freq_total_num;
            int y_gap;
            int SF_txt_x_pos;
            int breath;
            int i;
            int sf_total_num;
            freq_total_num = 0;
            // Count of checked frequencies among indices 0–2; it becomes the number of columns and
            // so the box width.
            for (k = 0; (k < 3); k = (k + 1))
            {
                if (freq_check[k])
                {
                    freq_total_num = (freq_total_num + 1);
                }
            }
            // size_y grows by 10 per checked SF and becomes the content height of every column;
            // for example, three SFs give 30.
            for (i = 0; (i < 7); i = (i + 1))
            {
                if (sf_check[i])
                {
                    size_y = (size_y + GW_SF_MAX);
                }
            }
            if ((size_y > 0))
            {
                sf_total_num = size_y;
            }
            else
            {
                sf_total_num = 0;
            }
            // size_x is the constant 80, so this only checks whether any SF is selected; without
            // one, nothing is drawn.
            if (((sf_total_num > 0) 
                        && (size_x > 0)))
            {
                box_x = l_x_start;
                box_y = l_y_start;
                // Box size is 80 px per checked frequency by the SF height plus 5 px of padding.
                // For example, two frequencies and three SFs give 160×35.
                g.FillRectangle(System.Drawing.Brushes.White, box_x, box_y, (size_x * freq_total_num), (sf_total_num + 5));
                g.DrawRectangle(System.Drawing.Pens.LightGray, box_x, box_y, (size_x * freq_total_num), (sf_total_num + 5));
                // breath is the row within the current column, y_shift is the column index,
                // SF_txt_x_pos is the sample line's offset from the column centre, and y_gap is
                // the vertical offset of the first row (also added to x).
                breath = 0;
                k = 0;
                temp = 0;
                y_shift = 0;
                SF_txt_x_pos = 15;
                y_gap = 7;
                temp = 0;
                
                for (temp = 0; (temp < 3); temp = (temp + 1))
                {
                    // breath restarts for every frequency, so each column begins again at the top
                    // row, unlike draw_gw_gen_legend_box, which stacks all rows vertically.
                    breath = 0;
                    if (freq_check[temp])
                    {
                        k = 0;
                        
                        for (k = 0; (k < 7); k = (k + 1))
                        {
                            // The same SF-to-colour palette as the other legends and the plot.
                            switch (k)
                            {
                                case 0:
                                    {
                                        temp_pen = System.Drawing.Pens.YellowGreen;
                                        temp_brd = System.Drawing.Brushes.YellowGreen;
                                        break;
                                    }
                                case 1:
                                    {
                                        temp_pen = System.Drawing.Pens.Violet;
                                        temp_brd = System.Drawing.Brushes.Violet;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkGreen;
                                        temp_brd = System.Drawing.Brushes.DarkGreen;
                                        break;
                                    }
                                case 3:
                                    {
                                        temp_pen = System.Drawing.Pens.SkyBlue;
                                        temp_brd = System.Drawing.Brushes.SkyBlue;
                                        break;
                                    }
                                case 4:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkRed;
                                        temp_brd = System.Drawing.Brushes.DarkRed;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_pen = System.Drawing.Pens.DarkBlue;
                                        temp_brd = System.Drawing.Brushes.DarkBlue;
                                        break;
                                    }
                                case 6:
                                    {
                                        temp_pen = System.Drawing.Pens.DimGray;
                                        temp_brd = System.Drawing.Brushes.DimGray;
                                        break;
                                    }
                            }
                            if (((temp == 0) 
                                        && sf_check[k]))
                            {
                                int draw_pos_x;
                                int draw_pos_y;
                                int rwc_x;
                                int rwc_y;
                                // Sample-line start x = box_x + 40 + 15 + 80*column + 7 + 2 =
                                // box_x + 64 + 80*column, and the end is 10 px further right. So
                                // the second column's line runs from box_x+144 to box_x+154.
                                draw_pos_x = (((((box_x 
                                            + (size_x / 2)) 
                                            + SF_txt_x_pos) 
                                            + (size_x * y_shift)) 
                                            + y_gap) 
                                            + 2);
                                // Row centre y = box_y + 10*row + 7, so with three rows the
                                // centres sit at +7, +17 and +27, inside the 35 px box.
                                draw_pos_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                rwc_x = ((((((box_x 
                                                + (size_x / 2)) 
                                                + SF_txt_x_pos) 
                                                + (size_x * y_shift)) 
                                                + line_len) 
                                                + y_gap) 
                                                + 2);
                                rwc_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                g.DrawLine(temp_pen, draw_pos_x, draw_pos_y, rwc_x, rwc_y);
                                // Each marker is a 4×4 ellipse centred on the endpoint, which is
                                // why 2 is subtracted from both coordinates.
                                g.DrawEllipse(temp_pen, (draw_pos_x - 2), (draw_pos_y - 2), 4, 4);
                                g.DrawEllipse(temp_pen, (rwc_x - 2), (rwc_y - 2), 4, 4);
                                // The label starts 2 px inside the left edge of its column and 4
                                // px above the row centre.
                                g.DrawString(("F1_" 
                                                + get_gw_sf_str(k)), new System.Drawing.Font("consolas", 6f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, (float)((box_x + ((y_shift * size_x) 
                                                + 2))), (float)((draw_pos_y - 4)));
                                // The row advances only for a checked SF, so the rows in a column
                                // stay packed.
                                breath = (breath + 1);
                            }
                            if (((temp == 1) 
                                        && sf_check[k]))
                            {
                                int draw_pos_x;
                                int draw_pos_y;
                                int add_x;
                                int add_y;
                                draw_pos_x = (((((box_x 
                                            + (size_x / 2)) 
                                            + SF_txt_x_pos) 
                                            + (size_x * y_shift)) 
                                            + y_gap) 
                                            + 2);
                                draw_pos_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                add_x = ((((((box_x 
                                                + (size_x / 2)) 
                                                + SF_txt_x_pos) 
                                                + (size_x * y_shift)) 
                                                + line_len) 
                                                + y_gap) 
                                                + 2);
                                add_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                g.DrawLine(temp_pen, draw_pos_x, draw_pos_y, add_x, add_y);
                                // Frequency index 1 uses 4×4 outlined squares centred on each
                                // endpoint.
                                g.DrawRectangle(temp_pen, (draw_pos_x - 2), (draw_pos_y - 2), 4, 4);
                                g.DrawRectangle(temp_pen, (add_x - 2), (add_y - 2), 4, 4);
                                g.DrawString(("F2_" 
                                                + get_gw_sf_str(k)), new System.Drawing.Font("consolas", 6f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, (float)((box_x + ((y_shift * size_x) 
                                                + 2))), (float)((draw_pos_y - 4)));
                                breath = (breath + 1);
                            }
                            if (((temp == 2) 
                                        && sf_check[k]))
                            {
                                int draw_pos_x;
                                int draw_pos_y;
                                int add_x;
                                int add_y;
                                draw_pos_x = (((((box_x 
                                            + (size_x / 2)) 
                                            + SF_txt_x_pos) 
                                            + (size_x * y_shift)) 
                                            + y_gap) 
                                            + 2);
                                draw_pos_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                add_x = ((((((box_x 
                                                + (size_x / 2)) 
                                                + SF_txt_x_pos) 
                                                + (size_x * y_shift)) 
                                                + line_len) 
                                                + y_gap) 
                                                + 2);
                                add_y = ((box_y + (GW_SF_MAX * breath)) 
                                            + y_gap);
                                g.DrawLine(temp_pen, draw_pos_x, draw_pos_y, add_x, add_y);
                                // Frequency index 2 draws an X at each endpoint from two 4-px
                                // diagonals through the point.
                                g.DrawLine(temp_pen, (draw_pos_x - 2), (draw_pos_y - 2), (draw_pos_x + 2), (draw_pos_y + 2));
                                g.DrawLine(temp_pen, (draw_pos_x - 2), (draw_pos_y + 2), (draw_pos_x + 2), (draw_pos_y - 2));
                                g.DrawLine(temp_pen, (add_x - 2), (add_y - 2), (add_x + 2), (add_y + 2));
                                g.DrawLine(temp_pen, (add_x - 2), (add_y + 2), (add_x + 2), (add_y - 2));
                                g.DrawString(("F3_" 
                                                + get_gw_sf_str(k)), new System.Drawing.Font("consolas", 6f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, (float)((box_x + ((y_shift * size_x) 
                                                + 2))), (float)((draw_pos_y - 4)));
                                breath = (breath + 1);
                            }
                        }
                        // The column advances only after a checked frequency, so unchecked
                        // frequencies leave no empty column.
                        y_shift = (y_shift + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws a legend anchored at its bottom-right corner, with one 14 px row for each checked
        /// frequency (0–2) and SF (0–6) pair. The parameters come in the order freq_check then
        /// sf_check, the reverse of the other two legend routines. Here freq_check must be readable
        /// for indices 0–3, because the height sum reads four flags.
        /// </summary>
        unsafe internal static void draw_gw_cw_inf_legend_box(System.Drawing.Graphics g, int x_stop, int y_stop, bool* freq_check, bool* sf_check)
        {
            int h;
            int k;
            int box_y;
            int box_height;
            Pen temp2 = null;
            int temp3;
            int temp4;
            int temp7;
            Brush temp_brd = null;
            k = 0;
            
            int draw_pos_x;
            int draw_pos_y;
            
            int draw_pos_y2;
            
            // keyH is the sample-line length and box_total the box width; h (set below) is the row
            // pitch.
            int keyH = 20;
            int box_total = 90;
            
            // Box height is 14 px per set flag among freq_check[0..3], independent of the SF
            // selection. For example, two checked frequencies give a 28 px box.
            h = 14;
            if (freq_check[0])
            {
                k = (k + h);
            }
            if (freq_check[1])
            {
                k = (k + h);
            }
            if (freq_check[2])
            {
                k = (k + h);
            }
            if (freq_check[3])
            {
                k = (k + h);
            }
            int delta_y;
            if ((k > 0))
            {
                delta_y = k;
            }
            else
            {
                delta_y = 0;
            }
            k = delta_y;
            // With no frequency flag set, nothing is drawn.
            if ((k > 0))
            {
                // Despite its name, box_y is the box's left x: x_stop - 90 - 10. alpha_y is its
                // top, 10 px above y_stop less the height.
                box_y = ((x_stop - box_total) 
                            - 10);
                int alpha_y;
                alpha_y = ((y_stop - k) 
                            - 10);
                // box_height is used only as a 15 px horizontal offset of the sample line right of
                // the box centre.
                box_height = 15;
                g.FillRectangle(System.Drawing.Brushes.White, box_y, alpha_y, box_total, k);
                g.DrawRectangle(System.Drawing.Pens.LightGray, box_y, alpha_y, box_total, k);
                // draw_pos_x is the row counter. It is not reset between frequencies, so rows for
                // later frequencies continue below earlier ones.
                draw_pos_x = 0;
                k = 0;
                temp7 = 0;
                
                for (temp7 = 0; (temp7 < 3); temp7 = (temp7 + 1))
                {
                    if (freq_check[temp7])
                    {
                        k = 0;
                        
                        for (k = 0; (k < 7); k = (k + 1))
                        {
                            if (sf_check[k])
                            {
                                switch (k)
                                {
                                    case 0:
                                        {
                                            temp2 = System.Drawing.Pens.YellowGreen;
                                            temp_brd = System.Drawing.Brushes.YellowGreen;
                                            break;
                                        }
                                    case 1:
                                        {
                                            temp2 = System.Drawing.Pens.Violet;
                                            temp_brd = System.Drawing.Brushes.Violet;
                                            break;
                                        }
                                    case 2:
                                        {
                                            temp2 = System.Drawing.Pens.DarkGreen;
                                            temp_brd = System.Drawing.Brushes.DarkGreen;
                                            break;
                                        }
                                    case 3:
                                        {
                                            temp2 = System.Drawing.Pens.SkyBlue;
                                            temp_brd = System.Drawing.Brushes.SkyBlue;
                                            break;
                                        }
                                    case 4:
                                        {
                                            temp2 = System.Drawing.Pens.DarkRed;
                                            temp_brd = System.Drawing.Brushes.DarkRed;
                                            break;
                                        }
                                    case 5:
                                        {
                                            temp2 = System.Drawing.Pens.DarkBlue;
                                            temp_brd = System.Drawing.Brushes.DarkBlue;
                                            break;
                                        }
                                    case 6:
                                        {
                                            temp2 = System.Drawing.Pens.DimGray;
                                            temp_brd = System.Drawing.Brushes.DimGray;
                                            break;
                                        }
                                }
                                // The line runs horizontally from box_y+45+15 = box_y+60 to
                                // box_y+80 at y = alpha_y + 7 + 14*row. For example, the third row
                                // overall sits 35 px below the box top.
                                temp3 = ((box_y 
                                            + (box_total / 2)) 
                                            + box_height);
                                temp4 = ((alpha_y 
                                            + (h / 2)) 
                                            + (h * draw_pos_x));
                                draw_pos_y = (((box_y 
                                            + (box_total / 2)) 
                                            + keyH) 
                                            + box_height);
                                draw_pos_y2 = ((alpha_y 
                                            + (h / 2)) 
                                            + (h * draw_pos_x));
                                g.DrawLine(temp2, temp3, temp4, draw_pos_y, draw_pos_y2);
                                
                                // Frequency index chooses the marker helper for both line ends: 0
                                // draw_circ_dot, 1 draw_rect_dot, 2 draw_cros_dot.
                                if ((temp7 == 0))
                                {
                                    draw_circ_dot(g, temp2, ((int)(temp3)), ((int)(temp4)), 4);
                                    draw_circ_dot(g, temp2, ((int)(draw_pos_y)), ((int)(draw_pos_y2)), 4);
                                }
                                
                                if ((temp7 == 1))
                                {
                                    draw_rect_dot(g, temp2, ((int)(temp3)), ((int)(temp4)), 4);
                                    draw_rect_dot(g, temp2, ((int)(draw_pos_y)), ((int)(draw_pos_y2)), 4);
                                }
                                
                                if ((temp7 == 2))
                                {
                                    draw_cros_dot(g, temp2, ((int)(temp3)), ((int)(temp4)), 4);
                                    draw_cros_dot(g, temp2, ((int)(draw_pos_y)), ((int)(draw_pos_y2)), 4);
                                }
                                int temp10;
                                int nd;
                                int nd2;
                                // For SF indices 0–5 the label number is index+7, so index 0 gives
                                // F1_SF7 and index 5 gives F1_SF12. Index 6 gets a fixed literal
                                // label instead. Text is placed 5 px right of the box edge and 5
                                // px above the row centre.
                                if ((temp7 == 0))
                                {
                                    if ((k < 6))
                                    {
                                        nd = (k + 7);
                                        g.DrawString(("F1_SF" 
                                                        + nd), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                    else
                                    {
                                        g.DrawString("F1_SF8-5", new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                }
                                // Same labelling rule with the F2_ prefix for frequency index 1.
                                if ((temp7 == 1))
                                {
                                    if ((k < 6))
                                    {
                                        nd2 = (k + 7);
                                        g.DrawString(("F2_SF" 
                                                        + nd2), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                    else
                                    {
                                        g.DrawString("F2_SF8-5", new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                }
                                // Same labelling rule with the F3_ prefix for frequency index 2.
                                if ((temp7 == 2))
                                {
                                    if ((k < 6))
                                    {
                                        temp10 = (k + 7);
                                        g.DrawString(("F3_SF" 
                                                        + temp10), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                    else
                                    {
                                        g.DrawString("F3_SF8-5", new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, ((float)((box_y + 5))), ((float)(((alpha_y + (h / 2)) 
                                                        + ((h * draw_pos_x) - 5)))));
                                    }
                                }
                                // One row is used for each drawn frequency/SF pair.
                                draw_pos_x = (draw_pos_x + 1);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Renders the whole CW interferer chart onto g, using PN's size: title, axis captions,
        /// grid and tick labels, an optional red mask, an optional legend, then the measured
        /// curves. The pointer parameters CW_INF_DUR and CW_INF_SPEC hide the static fields of the
        /// same name. The mask reads 17 floats from each. For each plotted point, CW_INF_X_VAL is
        /// read with an 8-byte stride and CW_INF_RESULT_VAL with fixed byte strides by frequency,
        /// SF and point, for NUM_ITEMS points.
        /// </summary>
        unsafe internal static void draw_cw_inf_result(bool show_spec, System.Drawing.Graphics g, int NUM_ITEMS, System.Windows.Forms.Panel PN, float* CW_INF_DUR, float* CW_INF_SPEC, cw_inf_val* CW_INF_X_VAL, cw_inf_result_val* CW_INF_RESULT_VAL, bool* freq_check, bool* sf_check, bool show_legend, string title_str)
        {
            int mode_index;
            Pen temp_breath = null;
            float old_point_y;
            float relative_y;
            Brush temp_brd = null;
            int spec_index;
            float relative_x;
            float temp2;
            float value_y;
            float half_sc;
            int font_size;
            float y_data;
            float dif_SC_DUR;
            float x_coor;
            int item_index;
            float old_draw_x;
            float old_draw_y;
            float y_coor;
            float a_x;
            float b_x;
            float xx_val;
            string temp;
            float c_x;
            float mode_index_max;
            float y_gap;
            float point_x;
            float point_y;
            float last_x;
            float last_y;
            string temp0;
            // old_point_y holds the previous mask level for the vertical step lines; it is only
            // read from the second mask segment on.
            old_point_y = 0;
            item_index = 0;
            spec_index = 0;
            mode_index = 0;

            float InterferenceTestUnit_width;
            float InterferenceTestUnit_height;
            // Anti-aliasing applies to every shape drawn through g from here on, including the
            // legend and markers.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Size newSize4 = PN.Size;
            // Plot frame: left and top margins are 30 px, the right edge is Width-25 and the
            // bottom is Height-30, so the rectangle is Width-55 by Height-60. For example, a
            // 655×390 panel gives a plot from (30,30) to (630,360).
            a_x = (float)((float)((float)newSize4.Width - 30) - 25);
            Size newSize2 = PN.Size;
            b_x = (float)((float)((float)newSize2.Height - 30) - 30);
            c_x = 30;
            y_coor = 30F;
            Size newSize3 = PN.Size;
            InterferenceTestUnit_width = (float)((float)newSize3.Width - 25);
            Size newSize = PN.Size;
            InterferenceTestUnit_height = (float)((float)newSize.Height - 30);
            // x_coor is pixels per horizontal grid unit (32 units across), and value_y is pixels
            // per vertical division (12 divisions). For a 655×390 panel: 600/32 = 18.75 and 330/12
            // = 27.5.
            x_coor = (float)((float)((InterferenceTestUnit_width - c_x) / 32f));
            value_y = (float)((float)((InterferenceTestUnit_height - y_coor) / 12f));
            temp = "RELATIVE CW INTERFERER FREQUENCY(MHz)";
            temp0 = "CW INTERFERER POWER(dBc)";
            g.DrawString("CW INTERFERER IMMUNITY", new System.Drawing.Font("Calibri", 8f, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, 3, 3);
            // The x-axis caption is roughly centred by assuming about 4 px per character, and is
            // placed 14 px below the plot bottom.
            g.DrawString(temp, new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (float)((((InterferenceTestUnit_width - c_x) / 2) 
                        - (float)((temp.Length * 4) / 2))), (float)((InterferenceTestUnit_height + 14)));
            // The caller's title goes on the top line at x = 330, after the fixed heading.
            g.DrawString(title_str, new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.Black, (c_x + 150 + 150), 3);
            g.DrawRectangle(System.Drawing.Pens.LightGray, c_x, y_coor, a_x, b_x);
            // The loop runs for 33 indices, 0–32, so there is one tick label for every vertical
            // grid position including the right edge.
            for (item_index = 0; (item_index < ((float)(32f + 1))); item_index = (item_index + 1))
            {
                // Index 32 falls on the frame's right edge, so no grid line is drawn there, only
                // its label.
                if ((((float)(item_index)) 
                            < ((float)(32f))))
                {
                    g.DrawLine(System.Drawing.Pens.LightGray, (float)((c_x 
                                        + (((float)(item_index)) 
                                        * x_coor))), y_coor, (float)((c_x 
                                        + (((float)(item_index)) 
                                        * x_coor))), InterferenceTestUnit_height);
                }
                if ((item_index >= 0))
                {
                    font_size = -7;
                }
                else
                {
                    font_size = -10;
                }
                // Tick labels run from -16 to +16, so 0 sits at the horizontal centre, index 16 (x
                // = 330 in the example). Each label is shifted 7 px left to sit under its line.
                g.DrawString((item_index - 16).ToString(), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (float)((c_x 
                                        + (((float)(item_index)) 
                                        * x_coor)) 
                                        + font_size), (float)((InterferenceTestUnit_height + 2)));
            }
            // Twelve horizontal grid lines from the top edge down, spaced value_y apart; the
            // bottom edge comes from the frame.
            for (spec_index = 0; (((float)(spec_index)) 
                        < ((float)(12f))); spec_index = (spec_index + 1))
            {
                g.DrawLine(System.Drawing.Pens.LightGray, c_x, (float)((y_coor 
                                    + (((float)(spec_index)) 
                                    * value_y))), InterferenceTestUnit_width, (float)((y_coor 
                                    + (((float)(spec_index)) 
                                    * value_y))));
                // Labels are inverted against the line index: label i*10 goes at (12-i) divisions
                // below the top. So 0 sits on the bottom edge and 110 one division below the top.
                // The x offset grows 6 px per digit (7, 13, 19, 25) to right-align the numbers
                // against the left margin.
                if ((((spec_index * 10)).ToString().Length == 4))
                {
                    g.DrawString((spec_index * 10).ToString(), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (c_x - 25), (float)(((y_coor - 7) 
                                        + ((((float)(12)) 
                                        - ((float)(spec_index))) 
                                        * value_y))));
                }
                else
                {
                    if ((((spec_index * 10)).ToString().Length == 3))
                    {
                        g.DrawString((spec_index * 10).ToString(), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (c_x - 19), (float)(((y_coor - 7) 
                                            + ((((float)(12)) 
                                            - ((float)(spec_index))) 
                                            * value_y))));
                    }
                    else
                    {
                        if ((((spec_index * 10)).ToString().Length == 2))
                        {
                            g.DrawString((spec_index * 10).ToString(), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (c_x - 13), (float)(((y_coor - 7) 
                                                + ((((float)(12)) 
                                                - ((float)(spec_index))) 
                                                * value_y))));
                        }
                        else
                        {
                            if ((((spec_index * 10)).ToString().Length == 1))
                            {
                                g.DrawString((spec_index * 10).ToString(), new System.Drawing.Font("consolas", 7f, System.Drawing.FontStyle.Regular), System.Drawing.Brushes.DarkGray, (c_x - 7), (float)(((y_coor - 7) 
                                                    + ((((float)(12)) 
                                                    - ((float)(spec_index))) 
                                                    * value_y))));
                            }
                        }
                    }
                }
            }
            // Mask state: xx_val is the left-side cursor starting at the left edge, relative_y is
            // the right-side cursor starting at the right edge, and half_sc keeps the previous
            // left cursor.
            relative_x = 0F;
            relative_y = InterferenceTestUnit_width;
            half_sc = c_x;
            xx_val = c_x;
            y_data = 1F;
            dif_SC_DUR = 10F;
            // temp2 is pixels per x unit (x_coor/1). y_gap is pixels per value unit, since each
            // vertical division spans 10 units; in the example 27.5/10 = 2.75.
            temp2 = (x_coor / y_data);
            y_gap = (value_y / dif_SC_DUR);
            if (show_spec)
            {
                font_size = 0;
                
                // Each of the 17 entries is a segment: CW_INF_DUR gives its width in x units and
                // CW_INF_SPEC its level in value units. The loop variable is font_size, reused as
                // a plain counter.
                for (font_size = 0; (font_size < 17); font_size = (font_size + 1))
                {
                    relative_x = (x_coor * CW_INF_DUR[font_size]);
                    half_sc = xx_val;
                    xx_val = (half_sc + relative_x);
                    // Level in pixels: bottom minus SPEC/10 divisions. For example, SPEC 50 with
                    // value_y 27.5 gives 360 - 137.5 = 222.5. Both old_draw_x and old_draw_y hold
                    // this same value, so each segment is horizontal.
                    old_draw_x = (InterferenceTestUnit_height 
                                - ((CW_INF_SPEC[font_size] / dif_SC_DUR) 
                                * value_y));
                    old_draw_y = old_draw_x;
                    g.DrawLine(System.Drawing.Pens.Red, half_sc, old_draw_y, xx_val, old_draw_x);
                    // From the second segment on, a vertical line at the segment's start joins
                    // this level to the previous one, turning the segments into a staircase.
                    if ((font_size > 0))
                    {
                        g.DrawLine(System.Drawing.Pens.Red, half_sc, old_draw_y, half_sc, old_point_y);
                    }
                    // The right-hand copy grows leftward from the right edge by the same widths. A
                    // left x of c_x + cum maps to (Width-25) - cum, which mirrors the left side
                    // about the plot's horizontal centre.
                    relative_y = (relative_y - relative_x);
                    g.DrawLine(System.Drawing.Pens.Red, relative_y, old_draw_y, (relative_y + relative_x), old_draw_x);
                    if ((font_size > 0))
                    {
                        // The mirrored step sits at the right end of each right-side segment,
                        // matching the step at the start of the left-side one.
                        g.DrawLine(System.Drawing.Pens.Red, (relative_y + relative_x), old_draw_y, (relative_y + relative_x), old_point_y);
                    }
                    old_point_y = old_draw_x;
                }
            }
            if (show_legend)
            {
                // Passes a stop point of (140, 150). Given draw_gw_gen_legend_box's 95 px width
                // and 10 px inset, the legend's left edge lands at x 35, 5 px inside the plot
                // frame.
                draw_gw_gen_legend_box(g, ((int)((c_x + 110))), ((int)((y_coor + 120))), sf_check, freq_check);
            }
            spec_index = 0;
            item_index = 0;
            mode_index = 0;
            // 10000 is a sentinel meaning there is no previous point to connect to. It is reset
            // only when a value is out of range, not between curves.
            last_x = 10000;
            last_y = 10000;
            mode_index_max = 0;
            relative_x = 0;
            point_x = 0;
            point_y = 0;
            font_size = 0;
            temp = "";
            // Curves are drawn for frequency index 0–2 and, inside that, SF index 0–6, in that
            // order; later curves paint over earlier ones where they cross.
            for (item_index = 0; (item_index < 3); item_index = (item_index + 1))
            {
                if (freq_check[item_index])
                {
                    spec_index = 1;
                }
                else
                {
                    spec_index = 0;
                }
                if ((spec_index != 0))
                {
                    mode_index = 0;
                    
                    for (mode_index = 0; (mode_index < 7); mode_index = (mode_index + 1))
                    {
                        if (sf_check[mode_index])
                        {
                            // The same SF-to-colour palette as every legend routine; the pen is
                            // used for outline markers and lines, the brush for filled markers.
                            switch (mode_index)
                            {
                                case 0:
                                    {
                                        temp_breath = System.Drawing.Pens.YellowGreen;
                                        temp_brd = System.Drawing.Brushes.YellowGreen;
                                        break;
                                    }
                                case 1:
                                    {
                                        temp_breath = System.Drawing.Pens.Violet;
                                        temp_brd = System.Drawing.Brushes.Violet;
                                        break;
                                    }
                                case 2:
                                    {
                                        temp_breath = System.Drawing.Pens.DarkGreen;
                                        temp_brd = System.Drawing.Brushes.DarkGreen;
                                        break;
                                    }
                                case 3:
                                    {
                                        temp_breath = System.Drawing.Pens.SkyBlue;
                                        temp_brd = System.Drawing.Brushes.SkyBlue;
                                        break;
                                    }
                                case 4:
                                    {
                                        temp_breath = System.Drawing.Pens.DarkRed;
                                        temp_brd = System.Drawing.Brushes.DarkRed;
                                        break;
                                    }
                                case 5:
                                    {
                                        temp_breath = System.Drawing.Pens.DarkBlue;
                                        temp_brd = System.Drawing.Brushes.DarkBlue;
                                        break;
                                    }
                                case 6:
                                    {
                                        temp_breath = System.Drawing.Pens.DimGray;
                                        temp_brd = System.Drawing.Brushes.DimGray;
                                        break;
                                    }
                            }
                            spec_index = 0;
                            
                            // Each record is found by byte offsets from frequency, SF and point
                            // index. Its first float acts as a flag and the float 4 bytes further
                            // on is the plotted value.
                            for (spec_index = 0; (spec_index < NUM_ITEMS); spec_index = (spec_index + 1))
                            {
                                // A zero flag skips the point and leaves last_x/last_y untouched,
                                // so the curve's line bridges straight across such a gap to the
                                // next valid point.
                                if ((*(float*)((byte*)CW_INF_RESULT_VAL + item_index * 3444 + mode_index * 492 + spec_index * 12) != 0))
                                {
                                    mode_index_max = *(float*)((byte*)CW_INF_RESULT_VAL + item_index * 3444 + mode_index * 492 + spec_index * 12 + 4);
                                    // Only values from 0 to 110 inclusive are plotted, which
                                    // matches the labelled vertical range. Anything else breaks
                                    // the line.
                                    if (((mode_index_max <= 110) 
                                                && (mode_index_max >= 0)))
                                    {
                                        // The x value is in grid units with 0 at the plot's
                                        // centre. For example, with x_coor 18.75, x = -4 gives 30
                                        // - 75 + 300 = 255, four divisions left of the centre line
                                        // at 330.
                                        relative_x = (temp2 * *(float*)((byte*)CW_INF_X_VAL + spec_index * 8));
                                        point_x = ((c_x + relative_x) 
                                                    + ((InterferenceTestUnit_width - c_x) / 2));
                                        // The y pixel is the bottom minus value × y_gap. For
                                        // example, value 50 with y_gap 2.75 lands at 360 - 137.5 =
                                        // 222.5, on the line labelled 50.
                                        point_y = (InterferenceTestUnit_height - (mode_index_max * y_gap));
                                        // A flag of exactly 1 draws a filled 4×4 marker (ellipse
                                        // for frequencies 0 and 2, square for 1). Any other
                                        // nonzero flag draws an outline through the frequency's
                                        // dot helper.
                                        if ((*(float*)((byte*)CW_INF_RESULT_VAL + item_index * 3444 + mode_index * 492 + spec_index * 12) == 1))
                                        {
                                            if ((item_index == 0))
                                            {
                                                g.FillEllipse(temp_brd, (point_x - 2), (point_y - 2), 4, 4);
                                            }
                                            if ((item_index == 1))
                                            {
                                                g.FillRectangle(temp_brd, (point_x - 2), (point_y - 2), 4, 4);
                                            }
                                            if ((item_index == 2))
                                            {
                                                g.FillEllipse(temp_brd, (point_x - 2), (point_y - 2), 4, 4);
                                            }
                                        }
                                        else
                                        {
                                            if ((item_index == 0))
                                            {
                                                draw_circ_dot(g, temp_breath, ((int)(point_x)), ((int)(point_y)), 4);
                                            }
                                            if ((item_index == 1))
                                            {
                                                draw_rect_dot(g, temp_breath, ((int)(point_x)), ((int)(point_y)), 4);
                                            }
                                            if ((item_index == 2))
                                            {
                                                draw_cros_dot(g, temp_breath, ((int)(point_x)), ((int)(point_y)), 4);
                                            }
                                        }
                                        // A segment is drawn only when this is not the first point
                                        // index and a real previous point exists.
                                        if (((spec_index > 0) 
                                                    && (last_x != 10000)))
                                        {
                                            g.DrawLine(temp_breath, last_x, last_y, point_x, point_y);
                                        }
                                        last_x = point_x;
                                        last_y = point_y;
                                    }
                                    else
                                    {
                                        // An out-of-range value resets the sentinel, so the next
                                        // valid point starts a new segment instead of joining
                                        // across the gap.
                                        last_x = 10000;
                                        last_y = 10000;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        ///Pads MSG_STR to the column width that belongs to msg_idx and returns the
        /// padded string. align_t selects right (2), centred (1) or left (0) alignment.
        /// NOTE: possiblity for misalignment due to irregular characters e.g 'μ'
        ///</summary>
        internal static string nst_msg_reform(int msg_idx, string MSG_STR, int align_t)
        {
            int align_idx;
            string outputSTR;
            int leftToCenter;
            int rightToCenter;
            int buffer_center;
            int temp2;
            int k;
            int buffer;
            buffer = 0;
            buffer_center = 0;
            rightToCenter = 0;
            leftToCenter = 0;
            temp2 = 0;
            // Index 0 always yields an empty string, whatever MSG_STR and align_t are.
            if ((msg_idx == 0))
            {
                outputSTR = "";
            }
            else
            {
                // Column widths by index: 1→4, 2→2, 3→3, 4→6, 5→8, 6→4. Index 7 gets two leading
                // spaces with no padding or separator, and any other index returns the text
                // unchanged.
                if ((msg_idx == 1))
                {
                    align_idx = 4;
                }
                else
                {
                    if ((msg_idx == 2))
                    {
                        align_idx = 2;
                    }
                    else
                    {
                        if ((msg_idx == 3))
                        {
                            align_idx = 3;
                        }
                        else
                        {
                            if ((msg_idx == 4))
                            {
                                align_idx = 6;
                            }
                            else
                            {
                                if ((msg_idx == 5))
                                {
                                    align_idx = 8;
                                }
                                else
                                {
                                    if ((msg_idx == 6))
                                    {
                                        align_idx = 4;
                                    }
                                    else
                                    {
                                        if ((msg_idx == 7))
                                        {
                                            return ("  " + MSG_STR);
                                        }
                                        return MSG_STR;
                                    }
                                }
                            }
                        }
                    }
                }
                // When the text is already as wide as or wider than the column, buffer is zero or
                // negative, the loop does not run and the text is neither padded nor cut.
                if ((align_t == 2))
                {
                    // right-aligned: pad with leading spaces
                    buffer = (align_idx - MSG_STR.Length);
                    temp2 = 0;
                    
                    for (temp2 = 0; (temp2 < buffer); temp2 = (temp2 + 1))
                    {
                        MSG_STR = (" " + MSG_STR);
                    }
                }
                else
                {
                    if ((align_t == 1))
                    {
                        // The left pad gets the larger half. For example, width 8 and "abc" give 5
                        // spaces of slack, split as 3 before and 2 after. Slack of 6 splits as 3
                        // and 3.
                        temp2 = (align_idx 
                                    - MSG_STR.Length);
                        buffer_center = (temp2 - (temp2 / 2));
                        rightToCenter = (temp2 - buffer_center);
                        k = 0;
                        
                        for (k = 0; (k < buffer_center); k = (k + 1))
                        {
                            MSG_STR = (" " + MSG_STR);
                        }
                        temp2 = 0;
                        
                        for (temp2 = 0; (temp2 < rightToCenter); temp2 = (temp2 + 1))
                        {
                            MSG_STR = (MSG_STR + " ");
                        }
                    }
                    else
                    {
                        // An align_t other than 0, 1 or 2 leaves the text unpadded, but the
                        // separator below is still appended.
                        if ((align_t == 0))
                        {
                            // left-aligned: pad with trailing spaces
                            rightToCenter = (align_idx 
                                        - MSG_STR.Length);
                            leftToCenter = 0;
                            
                            for (leftToCenter = 0; (leftToCenter < rightToCenter); leftToCenter = (leftToCenter + 1))
                            {
                                MSG_STR = (MSG_STR + " ");
                            }
                        }
                    }
                }
                // Index 6 gets a three-space separator and every other index two. For example,
                // nst_msg_reform(4, "12", 2) returns "    12  ".
                if ((msg_idx == 6))
                {
                    outputSTR = (MSG_STR + "   ");
                }
                else
                {
                    outputSTR = (MSG_STR + "  ");
                }
            }
            return outputSTR;
        }
        
        /// <summary>
        ///Pads MSG_STR to the column width that belongs to msg_idx and returns the
        /// padded string. align_t selects right (2), centred (1) or left (0) alignment.
        /// NOTE: possiblity for misalignment due to irregular characters e.g 'μ'
        ///</summary>
        internal static string link_msg_reform(int msg_idx, string MSG_STR, int align_t)
        {
            int buffer_center;
            int align_idx;
            string outputSTR;
            int rightToCenter;
            int leftToCenter;
            int buffer;
            buffer = 0;
            rightToCenter = 0;
            leftToCenter = 0;
            buffer_center = 0;
            // As in nst_msg_reform, index 0 returns an empty string.
            if ((msg_idx == 0))
            {
                outputSTR = "";
            }
            else
            {
                align_idx = 0;
                // Column widths by index 1–17: 2,2,2,2,4,6,6,1,5,2,2,4,3,1,4,1,6. Any other index
                // returns MSG_STR unchanged, without padding or separator.
                if ((msg_idx == 1))
                {
                    align_idx = 2;
                }
                else
                {
                    if ((msg_idx == 2))
                    {
                        align_idx = 2;
                    }
                    else
                    {
                        if ((msg_idx == 3))
                        {
                            align_idx = 2;
                        }
                        else
                        {
                            if ((msg_idx == 4))
                            {
                                align_idx = 2;
                            }
                            else
                            {
                                if ((msg_idx == 5))
                                {
                                    align_idx = 4;
                                }
                                else
                                {
                                    if ((msg_idx == 6))
                                    {
                                        align_idx = 6;
                                    }
                                    else
                                    {
                                        if ((msg_idx == 7))
                                        {
                                            align_idx = 6;
                                        }
                                        else
                                        {
                                            if ((msg_idx == 8))
                                            {
                                                align_idx = 1;
                                            }
                                            else
                                            {
                                                if ((msg_idx == 9))
                                                {
                                                    align_idx = 5;
                                                }
                                                else
                                                {
                                                    if ((msg_idx == 10))
                                                    {
                                                        align_idx = 2;
                                                    }
                                                    else
                                                    {
                                                        if ((msg_idx == 11))
                                                        {
                                                            align_idx = 2;
                                                        }
                                                        else
                                                        {
                                                            if ((msg_idx == 12))
                                                            {
                                                                align_idx = 4;
                                                            }
                                                            else
                                                            {
                                                                if ((msg_idx == 13))
                                                                {
                                                                    align_idx = 3;
                                                                }
                                                                else
                                                                {
                                                                    if ((msg_idx == 14))
                                                                    {
                                                                        align_idx = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        if ((msg_idx == 15))
                                                                        {
                                                                            align_idx = 4;
                                                                        }
                                                                        else
                                                                        {
                                                                            if ((msg_idx == 16))
                                                                            {
                                                                                align_idx = 1;
                                                                            }
                                                                            else
                                                                            {
                                                                                if ((msg_idx == 17))
                                                                                {
                                                                                    align_idx = 6;
                                                                                }
                                                                                else
                                                                                {
                                                                                    return MSG_STR;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Leading-space padding; a negative buffer leaves longer text as it is.
                if ((align_t == 2))
                {
                    buffer = (align_idx - MSG_STR.Length);
                    rightToCenter = 0;
                    
                    for (rightToCenter = 0; (rightToCenter < buffer); rightToCenter = (rightToCenter + 1))
                    {
                        MSG_STR = (" " + MSG_STR);
                    }
                }
                else
                {
                    if ((align_t == 1))
                    {
                        // Centring puts the larger half on the left. For example, width 5 and "ab"
                        // leave 3 spaces, giving two before and one after: "  ab ".
                        buffer_center = (align_idx 
                                    - MSG_STR.Length);
                        leftToCenter = (buffer_center - (buffer_center / 2));
                        buffer = (buffer_center - leftToCenter);
                        rightToCenter = 0;
                        
                        for (rightToCenter = 0; (rightToCenter < leftToCenter); rightToCenter = (rightToCenter + 1))
                        {
                            MSG_STR = (" " + MSG_STR);
                        }
                        rightToCenter = 0;
                        
                        for (rightToCenter = 0; (rightToCenter < buffer); rightToCenter = (rightToCenter + 1))
                        {
                            MSG_STR = (MSG_STR + " ");
                        }
                    }
                    else
                    {
                        if ((align_t == 0))
                        {
                            // Trailing-space padding up to the column width.
                            buffer = (align_idx 
                                        - MSG_STR.Length);
                            rightToCenter = 0;
                            
                            for (rightToCenter = 0; (rightToCenter < buffer); rightToCenter = (rightToCenter + 1))
                            {
                                MSG_STR = (MSG_STR + " ");
                            }
                        }
                    }
                }
                // A single trailing space is appended unless the text contains the case-sensitive
                // substring "FSK". For example, link_msg_reform(5, "FSK", 0) returns "FSK " and
                // link_msg_reform(9, "ab", 1) returns "  ab  ".
                if (!(MSG_STR.Contains("FSK")))
                {
                    MSG_STR = (MSG_STR + " ");
                }
                outputSTR = MSG_STR;
            }
            return outputSTR;
        }
    }
