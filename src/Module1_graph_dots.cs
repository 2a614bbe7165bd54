/*
 * Draws three scatter-line charts onto a panel's Graphics surface: PER against signal level, RSSI
 * channel mean and RSSI channel error. Each chart method sizes the same plot box from the panel,
 * draws a gray grid, axis labels and an optional legend (through draw_gw_gen_legend_box_s), then
 * walks a flat result array indexed by band (0–2), series (0–6) and 131 signal-level steps. The
 * band picks which of the three dot helpers marks a point, and the series picks the color.
 * Consecutive valid points of one series are joined by lines. get_gw_sf_str maps a series index to
 * its label text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class Module1
{
	/***********************************************
	// draw 함수 
	***************************** ****** ************/
	unsafe internal static void draw_per_result(System.Windows.Forms.Panel PN, System.Drawing.Graphics g, per_bcn_type* PER_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, string title_str)
	{
		// Plots PER (0..1) for every checked band and series as a percentage, with 0 at the bottom
		// edge and 100 at the top, against 131 steps starting at -140 dBm. The grid and labels are
		// drawn first and the series on top. freq_check needs at least 3 entries, sf_check at
		// least 7, and PER_TEST_RESULT at least 3*7*131 = 2751.
		int idx;
		int plt_idx;

		int band_plt_idx;

		float y_pixcel;

		float x_axis_range = 10;
		float x1, y1;

		float dx, dy;

		float draw_gap_x;

		int force_pd_csv_idx;


		Pen mypen = null;
		Brush mybrush;
		mybrush = null;

		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

		int margin_x = 30;
		int margin_y = 30;

		int zero_x_margin = 25;
		int zero_y_margin = 30;

		float ax0;
		float ay0;
		float ax1;
		float ay1;

		ax0 = margin_x;
		ay0 = margin_y;

		// The plot box runs from (30,30) to 25 px short of the right edge and 30 px short of the
		// bottom. For example, a 400x300 panel gives ax1 = 375 and ay1 = 270.
		ax1 = PN.Size.Width - zero_x_margin;
		ay1 = PN.Size.Height - zero_y_margin;

		int y_axis_range_cnt;
		int x_axis_range_cnt;

		x_axis_range_cnt = 13;
		y_axis_range_cnt = 10;

		float x_gap;
		float y_gap;
		// With 13 columns, the 400-wide example gives x_gap = 345/13 ≈ 26.5 px, and each column
		// spans 10 dB on the labels.
		x_gap = (ax1 - ax0) / x_axis_range_cnt;
		y_gap = (ay1 - ay0) / y_axis_range_cnt;

		float x_axis_width;
		float y_axis_width;

		x_axis_width = x_gap;
		y_axis_width = y_gap;

		// Each column holds ten steps, so one step of idx is one dB. In the example, idx 130 lands
		// at 30 + 130*2.65 ≈ 375, the right edge of the box.
		draw_gap_x = x_gap / x_axis_range;


		string x_axis_title = null;
		x_axis_title = "SIGNAL LEVEL (dBm)";

		g.DrawString("PER vs. POWER", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);
		// Centers the axis title roughly, assuming about 4 px per character.
		g.DrawString(x_axis_title, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ((ax1 - ax0) - (x_axis_title.Length * 4)) / 2, ay1 + 14);


		g.DrawString(title_str, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.Black, ax0 + 150, 3);


		// 사각형 x, y 축
		g.DrawRectangle(Pens.LightGray, ax0, ay0, ax1 - ax0, ay1 - ay0);


		// 가로 선

		for (idx = 0; idx < x_axis_range_cnt + 1; idx++)
		{
			// Only 13 vertical lines are drawn here because the rectangle supplies the right edge.
			// The loop's 14th pass still writes the last label.
			if (idx < x_axis_range_cnt)
			{
				g.DrawLine(Pens.LightGray, (float)(ax0 + idx * x_axis_width), (float)(ay0), (float)(ax0 + idx * x_axis_width), (float)(ay1));
			}


			if (idx >= 0)
			{
				force_pd_csv_idx = -7;
			}
			else
			{
				force_pd_csv_idx = -10;
			}


			// Labels run -140, -130, ... -10, each shifted left a few pixels so it sits under its
			// grid line.
			g.DrawString((-140 + (idx * 10)).ToString(), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 + idx * x_axis_width + force_pd_csv_idx, (float)(ay1 + 2));

		}

		// 세로 선
		for (idx = 0; idx < y_axis_range_cnt + 1; idx++)
		{
			g.DrawLine(Pens.LightGray, (float)(ax0), (float)(ay0 + idx * y_axis_width), (float)(ax1), (float)(ay0 + idx * y_axis_width));



			// Right-aligns each percent label by its length: "100" starts 19 px left of the box,
			// "50" 13 px and "0" 7 px. Labels run from 100 at the top down to 0 at the bottom.
			if ((100 - (idx * 10)).ToString("F0").Length == 4)
			{
				g.DrawString((100 - (idx * 10)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, (float)(ax0 - 25), (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((100 - (idx * 10)).ToString("F0").Length == 3)
			{
				g.DrawString((100 - (idx * 10)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 19, (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((100 - (idx * 10)).ToString("F0").Length == 2)
			{
				g.DrawString((100 - (idx * 10)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 13, (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((100 - (idx * 10)).ToString("F0").Length == 1)
			{
				g.DrawString((100 - (idx * 10)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 7, (float)(ay0 - 7 + (idx * y_axis_width)));
			}



		}


		idx = 0;
		band_plt_idx = 0;
		plt_idx = 0;


		x1 = 0;
		y1 = 0;


		int draw_test_gap = 80;
		int band_amount;
		band_amount = 0;
		// Counts the checked bands so the legend can be pushed left 80 px per band from the right
		// edge. With two bands it starts at ax1 - 160.
		for (idx = 0; idx < 3; idx++)
		{
			band_amount = band_amount + (freq_check[idx] ? 1 : 0);
		}

		if ((show_legend))
		{
			draw_gw_gen_legend_box_s(g, (int)(ax1 - band_amount * draw_test_gap), (int)(ay0 + 10), sf_check, freq_check);
		}

		for (band_plt_idx = 0; band_plt_idx < 3; band_plt_idx++)
		{

			if (freq_check[band_plt_idx])

			{

				plt_idx = 0;
				while (plt_idx < 7)
				{

					if (sf_check[plt_idx])
					{
						// The series index picks the color, and all three chart methods use the
						// same mapping.
						switch (plt_idx)
						{


							case 0:
								mypen = Pens.YellowGreen;
								mybrush = Brushes.YellowGreen;
								break;
							case 1:
								mypen = Pens.Violet;
								mybrush = Brushes.Violet;
								break;
							case 2:
								mypen = Pens.DarkGreen;
								mybrush = Brushes.DarkGreen;
								break;
							case 3:
								mypen = Pens.SkyBlue;
								mybrush = Brushes.SkyBlue;
								break;
							case 4:
								mypen = Pens.DarkRed;
								mybrush = Brushes.DarkRed;
								break;
							case 5:
								mypen = Pens.DarkBlue;
								mybrush = Brushes.DarkBlue;
								break;
							case 6:
								mypen = Pens.DimGray;
								mybrush = Brushes.DimGray;
								break;
						}



						// 10000 marks "no previous point", so the first valid point of a series
						// gets a dot but no connecting line.
						x1 = 10000;
						y1 = 10000;

						idx = 0;
						while (idx < 131)
						{
							// Entries are laid out band-major: band 1, series 2, step 5 is element
							// (1*7+2)*131+5 = 1184. Only entries with test_sw == 1 are plotted;
							// skipped entries leave the previous point in place, so the line
							// bridges them.
							if (PER_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].test_sw == 1)
							{
								y_pixcel = PER_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].per;
								// PER outside 0..1 is not drawn and resets the previous point, so
								// the line breaks across it.
								if (y_pixcel <= 1 & y_pixcel >= 0)
								{
									dx = ax0 + idx * draw_gap_x;
									// Maps PER linearly onto the box height, so 0.5 lands halfway,
									// on the 50 grid line.
									dy = (ay1 - (float)(y_pixcel * (ay1 - ay0)));

									// Band 0 draws circles, band 1 squares and band 2 crosses. An
									// exception from a draw call is caught and dropped, and the
									// loop carries on with the next point.
									if (band_plt_idx == 0)
									{
										if (y_pixcel >= 0 & y_pixcel <= 1)
										{
											try
											{
												draw_circ_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (band_plt_idx == 1)
									{
										if (y_pixcel >= 0 & y_pixcel <= 1)
										{
											try
											{
												draw_rect_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (band_plt_idx == 2)
									{
										if (y_pixcel >= 0 & y_pixcel <= 1)
										{
											try
											{
												draw_cros_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}




									// Joins this point to the previous valid point of the same
									// series.
									if (idx > 0 && x1 != 10000)
									{

										try
										{
											g.DrawLine(mypen, x1, y1, dx, dy);
										}
										catch (Exception ex)
										{
										}

									}
									x1 = dx;
									y1 = dy;

								}
								else
								{
									x1 = 10000;
									y1 = 10000;

								}


							}

							idx = idx + 1;
						}




					}
					plt_idx = plt_idx + 1;
				}




			}



		}
	}

	unsafe internal static void draw_rssi_ch_mean_result(System.Windows.Forms.Panel PN, System.Drawing.Graphics g, rssi_ch_err_type* RSSI_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, string title_str)
	{
		// Plots each series' ch_mean in dB against the same 131 signal steps, with 0 at the top of
		// the box and -120 at the bottom. Unlike draw_per_result, the series are drawn before the
		// axis labels, which come last.
		int idx;
		int plt_idx;

		int band_plt_idx;

		float x_pixcel, y_pixcel;

		float x_axis_range = 10;
		float y_axis_range = 20;

		float x2, y2;

		float dx, dy;

		float draw_gap_x, draw_gap_y;

		int force_pd_csv_idx;



		Pen mypen = null;
		Brush mybrush;
		mybrush = null;

		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

		// ax0 x0 좌표
		// ax1 x1 좌표
		// ay0 y0 좌표
		// ay1 y1 좌표

		int margin_x = 30;
		int margin_y = 30;

		int zero_x_margin = 25;
		int zero_y_margin = 30;

		float ax0;
		float ay0;
		float ax1;
		float ay1;

		ax0 = margin_x;
		ay0 = margin_y;

		ax1 = PN.Size.Width - zero_x_margin;
		ay1 = PN.Size.Height - zero_y_margin;
		float axis_margin_x, axis_margin_y;
		axis_margin_x = PN.Size.Width - zero_x_margin;
		axis_margin_y = PN.Size.Height - zero_y_margin;

		float x_gap;
		float y_gap;
		x_gap = (axis_margin_x - ax0) / 13f;
		// The box has six rows of 20 dB each. draw_gap_y below makes one value unit a twentieth of
		// a row, which is one dB.
		y_gap = (axis_margin_y - ay0) / 6f;

		float x_axis_width;
		float y_axis_width;


		int y_axis_range_cnt;
		int x_axis_range_cnt;

		x_axis_range_cnt = 13;
		y_axis_range_cnt = 6;



		x_axis_width = x_gap;
		y_axis_width = y_gap;

		draw_gap_x = x_gap / x_axis_range;
		draw_gap_y = y_gap / y_axis_range;





		string x_axis_title = null;
		x_axis_title = "SIGNAL LEVEL (dBm)";

		g.DrawString("RSSI CH MEAN", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);


		// 사각형 x, y 축
		g.DrawRectangle(Pens.LightGray, ax0, ay0, ax1 - ax0, ay1 - ay0);


		// 가로 선

		for (idx = 0; idx < x_axis_range_cnt + 1; idx++)
		{
			if (idx < x_axis_range_cnt)
			{
				g.DrawLine(Pens.LightGray, (float)(ax0 + idx * x_axis_width), (float)(ay0), (float)(ax0 + idx * x_axis_width), (float)(ay1));
			}
		}

		// 세로 선
		for (idx = 0; idx < y_axis_range_cnt + 1; idx++)
		{
			g.DrawLine(Pens.LightGray, (float)(ax0), (float)(ay0 + idx * y_axis_width), (float)(ax1), (float)(ay0 + idx * y_axis_width));

		}


		idx = 0;
		plt_idx = 0;

		band_plt_idx = 0;

		x_pixcel = 0;

		y_pixcel = 0;

		if ((show_legend))
		{
			// Here the legend sits at the top-left of the box, not against the right edge.
			draw_gw_gen_legend_box_s(g, (int)(ax0 + 10), (int)(ay0 + 10), sf_check, freq_check);
		}

		for (band_plt_idx = 0; band_plt_idx < 3; band_plt_idx++)
		{
			if (freq_check[band_plt_idx])

			{

				plt_idx = 0;
				while (plt_idx < 7)
				{
					// The previous point is reset for each series, so lines never join across
					// series.
					x2 = 1000;
					y2 = 1000;
					if (sf_check[plt_idx])
					{
						switch (plt_idx)
						{


							case 0:
								mypen = Pens.YellowGreen;
								mybrush = Brushes.YellowGreen;
								break;
							case 1:
								mypen = Pens.Violet;
								mybrush = Brushes.Violet;
								break;
							case 2:
								mypen = Pens.DarkGreen;
								mybrush = Brushes.DarkGreen;
								break;
							case 3:
								mypen = Pens.SkyBlue;
								mybrush = Brushes.SkyBlue;
								break;
							case 4:
								mypen = Pens.DarkRed;
								mybrush = Brushes.DarkRed;
								break;
							case 5:
								mypen = Pens.DarkBlue;
								mybrush = Brushes.DarkBlue;
								break;
							case 6:
								mypen = Pens.DimGray;
								mybrush = Brushes.DimGray;
								break;

						}




						idx = 0;
						while (idx < 131)
						{


							if (RSSI_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].test_sw == 1)
							{

								x_pixcel = RSSI_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].dbm;
								y_pixcel = RSSI_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].ch_mean;


								// A value of 1000 or more counts as missing: it is not drawn and
								// it breaks the line.
								if (y_pixcel < 1000)
								{

									dx = ax0 + (float)(idx * draw_gap_x);
									// Negative values move down from the top edge: ch_mean -20
									// gives ay0 + 20*(y_gap/20) = ay0 + y_gap, the -20 grid line.
									// Positive values land above the box.
									dy = (float)(ay0 - y_pixcel * draw_gap_y);



									if (band_plt_idx == 0)
									{
										if (y_pixcel < 1000)
										{
											try
											{
												draw_circ_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (band_plt_idx == 1)
									{
										if (y_pixcel < 1000)
										{
											try
											{
												draw_rect_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (band_plt_idx == 2)
									{
										if (y_pixcel < 1000)
										{
											try
											{
												draw_cros_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (idx > 0 && x2 != 1000)
									{
										try
										{
											g.DrawLine(mypen, x2, y2, dx, dy);
										}
										catch (Exception ex)
										{
										}
									}
									x2 = dx;
									y2 = dy;
								}
								else
								{
									x2 = 1000;
									y2 = 1000;
								}






							}
							idx = idx + 1;
						}
					}
					plt_idx = plt_idx + 1;
				}
			}


		}
		// Paints over the strip below the box, hiding any marks that fell under ay1, then writes
		// the x labels on top. If the labels were drawn before this fill, it would erase them.
		mybrush = Brushes.Ivory;
		g.FillRectangle(mybrush, 1, ay1, (float)(PN.Width), (float)((PN.Height - ay1) - 1));
		g.DrawString(x_axis_title, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ((ax1 - ax0)) / 2 - (x_axis_title.Length / 2), ay1 + 14);

		g.DrawString(title_str, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.Black, ax0 + 150, 3);

		for (idx = 0; idx < x_axis_range_cnt + 1; idx++)
		{
			if (idx >= 0)
			{
				force_pd_csv_idx = -7;
			}
			else
			{
				force_pd_csv_idx = -10;
			}


			g.DrawString((-140 + (idx * 10)).ToString(), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 + idx * x_axis_width + force_pd_csv_idx, (float)(ay1 + 2));

		}

		for (idx = 0; idx < y_axis_range_cnt + 1; idx++)
		{
			// Labels run from 0 at the top down to -120, right-aligned by length as in
			// draw_per_result. "-120" has 4 characters and starts 25 px left of the box.
			if ((-idx * 20).ToString("F0").Length == 4)
			{
				g.DrawString((-idx * 20).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, (float)(ax0 - 25), (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((-idx * 20).ToString("F0").Length == 3)
			{
				g.DrawString((-idx * 20).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 19, (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((-idx * 20).ToString("F0").Length == 2)
			{
				g.DrawString((-idx * 20).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 13, (float)(ay0 - 7 + (idx * y_axis_width)));
			}
			else if ((-idx * 20).ToString("F0").Length == 1)
			{
				g.DrawString((-idx * 20).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 7, (float)(ay0 - 7 + (idx * y_axis_width)));
			}
		}
	}

	unsafe internal static void draw_rssi_ch_err_result(System.Windows.Forms.Panel PN, System.Drawing.Graphics g, rssi_ch_err_type* RSSI_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, string title_str)
	{
		// Plots ch_err in dB around a zero line at mid-height, from +20 at the top to -20 at the
		// bottom in 8 rows of 5 dB. It follows the same order as draw_rssi_ch_mean_result: grid,
		// legend, series, cover strip, then labels.
		int idx;
		int plt_idx;

		int band_plt_idx;

		float x_axis_range = 10;
		float y_axis_range = 5;

		float dx, dy;



		float draw_gap_x, draw_gap_y;


		int force_pd_csv_idx;



		Pen mypen = null;
		Brush mybrush;
		mybrush = null;

		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

		// ax0 x0 좌표
		// ax1 x1 좌표
		// ay0 y0 좌표
		// ay1 y1 좌표

		int margin_x = 30;
		int margin_y = 30;


		int zero_x_margin = 25;
		int zero_y_margin = 30;

		float ax0;
		float ay0;
		float ax1;
		float ay1;

		ax0 = margin_x;
		ay0 = margin_y;

		ax1 = PN.Size.Width - zero_x_margin;
		ay1 = PN.Size.Height - zero_y_margin;
		float x_gap;
		float y_gap;

		x_gap = (ax1 - ax0) / 13f;
		y_gap = (ay1 - ay0) / 8f;

		float x_axis_width;


		int y_axis_range_cnt;
		int x_axis_range_cnt;

		x_axis_range_cnt = 13;
		y_axis_range_cnt = 8;

		x_axis_width = x_gap;

		draw_gap_x = x_gap / x_axis_range;
		// One value unit is one fifth of a row, which is one dB.
		draw_gap_y = y_gap / y_axis_range;


		string x_axis_title = null;
		x_axis_title = "SIGNAL LEVEL (dBm)";

		g.DrawString("RSSI CH ERROR", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);


		// 사각형 x, y 축
		g.DrawRectangle(Pens.LightGray, ax0, ay0, ax1 - ax0, ay1 - ay0);


		// 가로 선x

		for (idx = 0; idx < x_axis_range_cnt + 1; idx++)
		{
			if (idx < x_axis_range_cnt)
			{
				g.DrawLine(Pens.LightGray, (float)(ax0 + idx * x_gap), (float)ay0, (float)(ax0 + idx * x_gap), (float)(ay1));
			}
		}

		// 세로 선
		for (idx = 0; idx < y_axis_range_cnt + 1; idx++)
		{
			g.DrawLine(Pens.LightGray, (float)ax0, (float)(ay0 + idx * y_gap), (float)(ax1), (float)(ay0 + idx * y_gap));


		}


		idx = 0;
		// band_amount starts at 1 and the legend x adds one 80 px gap back, so the net position
		// matches draw_per_result: ax1 minus 80 per checked band.
		int band_amount = 1;
		plt_idx = 0;
		band_plt_idx = 0;

		float mean_exceed;
		int gw_pre_x2, gw_pre_y2;

		// 1000 marks "no previous point" for the int coordinates kept below.
		mean_exceed = 1000;
		gw_pre_x2 = 1000;
		gw_pre_y2 = 1000;
		int draw_test_gap = 80;

		for (idx = 0; idx < 3; idx++)
		{
			band_amount = band_amount + (freq_check[idx] ? 1 : 0);
		}

		if ((show_legend))
		{
			draw_gw_gen_legend_box_s(g, (int)(ax1 - band_amount * draw_test_gap + draw_test_gap), (int)(ay0 + 10), sf_check, freq_check);
		}

		for (band_plt_idx = 0; band_plt_idx < 3; band_plt_idx++)
		{

			if (freq_check[band_plt_idx])
			{

				plt_idx = 0;
				while (plt_idx < 7)
				{
					gw_pre_x2 = 1000;
					gw_pre_y2 = 1000;
					if (sf_check[plt_idx])
					{
						switch (plt_idx)
						{


							case 0:
								mypen = Pens.YellowGreen;
								mybrush = Brushes.YellowGreen;

								break;
							case 1:
								mypen = Pens.Violet;
								mybrush = Brushes.Violet;
								break;
							case 2:
								mypen = Pens.DarkGreen;
								mybrush = Brushes.DarkGreen;
								break;
							case 3:
								mypen = Pens.SkyBlue;
								mybrush = Brushes.SkyBlue;

								break;
							case 4:
								mypen = Pens.DarkRed;
								mybrush = Brushes.DarkRed;
								break;
							case 5:
								mypen = Pens.DarkBlue;
								mybrush = Brushes.DarkBlue;
								break;
							case 6:
								mypen = Pens.DimGray;
								mybrush = Brushes.DimGray;
								break;


						}




						for (idx = 0; idx < 131; idx++)
						{

								if (RSSI_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].test_sw == 1)

							{
								mean_exceed = RSSI_TEST_RESULT[(band_plt_idx * 7 + plt_idx) * 131 + idx].ch_err;
								if (mean_exceed < 1000)
								{


									dx = (float)(ax0 + idx * draw_gap_x);
									// Zero sits at mid-height, on the 0 label. ch_err 5 gives mid
									// - y_gap, the 5 grid line, and -5 lands on the line below the
									// middle.
									dy = (float)(((ay1 + ay0) / 2.0) - (mean_exceed * draw_gap_y));

									if (band_plt_idx == 0)
									{
										if (mean_exceed < 1000)
										{
											try
											{
												draw_circ_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}

									}
									if (band_plt_idx == 1)
									{
										if (mean_exceed < 1000)
										{
											try
											{
												draw_rect_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}
									}
									if (band_plt_idx == 2)
									{
										if (mean_exceed < 1000)
										{
											try
											{
												draw_cros_dot(g, mypen, (int)(dx), (int)(dy), 4);
											}
											catch (Exception ex)
											{

											}

										}
									}
									if (idx > 0 && gw_pre_x2 != 1000)
									{
										try
										{
											g.DrawLine(mypen, gw_pre_x2, gw_pre_y2, dx, dy);
										}
										catch (Exception ex)
										{
										}
									}

									// The previous point is kept as an int, so each connecting
									// line starts from the truncated pixel.
									gw_pre_x2 = (int)(dx);
									gw_pre_y2 = (int)(dy);


								}
								else
								{
									gw_pre_x2 = 1000;
									gw_pre_y2 = 1000;
								}


							}

						}
					}
					plt_idx = plt_idx + 1;
				}
			}


		}

		// This is the same strip cover as in draw_rssi_ch_mean_result, and it has to come before
		// the labels.
		mybrush = Brushes.Ivory;
		g.FillRectangle(mybrush, 1, ay1, (float)(PN.Width), (float)((PN.Height - ay1) - 1));
		g.DrawString(x_axis_title, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ((ax1 - ax0)) / 2 - (x_axis_title.Length / 2), ay1 + 14);

		g.DrawString(title_str, new Font("consolas", 7.0f, FontStyle.Regular), Brushes.Black, ax0 + 150, 3);

		for (idx = 0; idx < x_axis_range_cnt + 1; idx++)
		{
			if (idx >= 0)
			{
				force_pd_csv_idx = -7;
			}
			else
			{
				force_pd_csv_idx = -10;
			}


			g.DrawString((-140 + (idx * 10)).ToString(), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 + idx * x_axis_width + force_pd_csv_idx, (float)(ay1 + 2));

		}

		for (idx = 0; idx < y_axis_range_cnt + 1; idx++)
		{
			// Labels run 20, 15, ... -20 from the top. "-20" has 3 characters and starts 19 px
			// left of the box.
			if ((20 - (idx * 5)).ToString("F0").Length == 4)
			{
				g.DrawString((20 - (idx * 5)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, (float)(ax0 - 25), (float)(ay0 - 7 + (idx * y_gap)));
			}
			else if ((20 - (idx * 5)).ToString("F0").Length == 3)
			{
				g.DrawString((20 - (idx * 5)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 19, (float)(ay0 - 7 + (idx * y_gap)));
			}
			else if ((20 - (idx * 5)).ToString("F0").Length == 2)
			{
				g.DrawString((20 - (idx * 5)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 13, (float)(ay0 - 7 + (idx * y_gap)));
			}
			else if ((20 - (idx * 5)).ToString("F0").Length == 1)
			{
				g.DrawString((20 - (idx * 5)).ToString("F0"), new Font("consolas", 7.0f, FontStyle.Regular), Brushes.DarkGray, ax0 - 7, (float)(ay0 - 7 + (idx * y_gap)));
			}
		}
	}


	// draw circle dot
	internal static void draw_circ_dot(System.Drawing.Graphics g, Pen mypen, int x, int y, int size)
	{
		// size/2 is integer division, so size 4 gives a 4x4 circle whose box starts 2 px up and
		// left of (x,y).
		g.DrawEllipse(mypen, x - (size / 2), y - (size / 2), size, size);
	}

	// draw rectangle dot
	internal static void draw_rect_dot(System.Drawing.Graphics g, Pen mypen, int x, int y, int size)
	{
		// Centered the same way as draw_circ_dot, but drawn as an outlined square.
		g.DrawRectangle(mypen, x - (size / 2), y - (size / 2), size, size);
	}

	// draw cross dot
	internal static void draw_cros_dot(System.Drawing.Graphics g, Pen mypen, int x, int y, int size)
	{
		// \
		g.DrawLine(mypen, x - (size / 2), y - (size / 2), x + (size / 2), y + (size / 2));
		// /
		g.DrawLine(mypen, x - (size / 2), y + (size / 2), x + (size / 2), y - (size / 2));
	}
	/// <summary>
	/// Maps series indices 0..5 to SF7BW125..SF12BW125, so 3 gives "SF10BW125". Index 6 and any
	/// larger index give "SF8BW500".
	/// </summary>
	internal static string get_gw_sf_str(int sf_idx)
	{
		string sf_str;
		if (sf_idx < 6)
		{
			sf_str = "SF" + ((int)(sf_idx + 7)) + "BW125";
		}
		else
		{
			sf_str = "SF8BW500";
		}

		return sf_str;
	}
}
