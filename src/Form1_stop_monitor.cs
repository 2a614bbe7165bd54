/*
 * Finishes runs and builds the report for the main form. A stop-monitor timer tick waits for
 * Module1.gAtest_flag to clear. It then may send a link-stop command to the connected instrument,
 * re-enables controls for the mode in Module1.gRunStat, resets that mode to idle and stops itself.
 * Chart images come from bitmap files in the working directory or from bitmap resources in the
 * executable. Each image is put on the clipboard, handed to the rich text boxes a flag selects,
 * then disposed, and the clipboard is cleared. RTB_TMP is a staging box: RTF is loaded or titles
 * are built there, then copied into a target box and cleared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using WD = System.Drawing;		

using System.Reflection;	// setText for various utilities

namespace LoRa
{
	public partial class Form1 : Form
	{
        /// <summary>
        /// Turns a GDI bitmap handle into a managed Image and puts it on the clipboard. It calls
        /// add_text_to_myrtb on the boxes chosen by flag, then releases the Image, the clipboard
        /// and the handle. add_chart_graph calls it for resource-loaded charts inside try/catch
        /// blocks, so any exception thrown here ends that chart silently.
        /// </summary>
        private unsafe void paste_img_to_rtb_with_handle(int flag, void* handle)
        {
            Image image_a = null;

            // A zero handle means the bitmap load failed. The Win32Exception picks up the last
            // Win32 error code, and nothing below runs, so no clipboard change or output happens
            // for this chart.
            if (IntPtr.Zero == (IntPtr)handle)
            {
                // Obtain the Win32 error code of the most recent invocation.
                throw new Win32Exception();
            }
            // Create a managed Bitmap from the hBitmap.
            IntPtr iPtr = new IntPtr(handle);
            // Create an Image object from the Bitmap.
            image_a = Image.FromHbitmap(iPtr);

            // The image must be on the clipboard before the switch, because the add_text_to_myrtb
            // calls below run while it is still there.
            Clipboard.SetDataObject(image_a);

            // Only these four flags produce output. Any other flag value skips the switch, but the
            // cleanup after it still runs.
            switch (flag)
            {
                // Each call is followed by a 200 ms sleep before the next step, and its exceptions
                // are swallowed so a failure in one box does not stop the cleanup.
                case (int)MyConstants.MSG_RES_ENG_TEST:
                    try { add_text_to_myrtb(richTextBox1, ""); Thread.Sleep(200); }
                    catch { }
                    break;
                case (int)MyConstants.MSG_RES_ENG_TEST_TMP:
                    try { add_text_to_myrtb(RTB_TMP, ""); Thread.Sleep(200); }
                    catch { }
                    break;
                // The summary box is given a newline instead of an empty string, unlike the other
                // cases.
                case (int)MyConstants.MSG_RES_ENG_TEST_SUM:
                    try { add_text_to_myrtb(RTB_SUMMARY, "\n"); Thread.Sleep(200); }
                    catch { }
                    break;
                // The dual-write flag feeds both richTextBox1 and RTB_TMP in turn from the same
                // clipboard image, with 200 ms after each, about 400 ms in all.
                case (int)MyConstants.MSG_RES_CERT_LORA_DUAL_WRITE:
                    try { add_text_to_myrtb(richTextBox1, ""); Thread.Sleep(200); }
                    catch { }
                    try { add_text_to_myrtb(RTB_TMP, ""); Thread.Sleep(200); }
                    catch { }
                    break;
            }
            // The order is: dispose the managed Image, empty the clipboard, then free the GDI
            // bitmap with DeleteObject. The Image made by FromHbitmap does not own the handle, so
            // the handle has to be freed separately.
            if (image_a != null) image_a.Dispose();
            try { Clipboard.Clear(); } catch { }
            Module1.DeleteObject(handle);
        }

        /// <summary>
        /// Copies nine selection counters from Module1 into their labels as "Selected:N". For
        /// example, a Module1.gKrCertiSelCnt of 4 makes LB_KR_CERTI_SEL_NUM read "Selected:4". The
        /// timer tick calls it on every stop that is not a script run.
        /// </summary>
        private void Update_cert_selected_nums()
        {
            int sel_num1, sel_num2, sel_num3, sel_num4, sel_num5, sel_num6, sel_num7, sel_num8, sel_num9;

            sel_num1 = Module1.gEuCertiSelCnt;
            LB_EU_CERTI_SEL_NUM.Text = "Selected:" + sel_num1.ToString();

            sel_num2 = Module1.gUsCertiSelCnt;
            LB_US_CERTI_SEL_NUM.Text = "Selected:" + sel_num2.ToString();

            sel_num3 = Module1.gAsCertiSelCnt;
            LB_AS_CERTI_SEL_NUM.Text = "Selected:" + sel_num3.ToString();

            sel_num4 = Module1.gKrCertiSelCnt;
            LB_KR_CERTI_SEL_NUM.Text = "Selected:" + sel_num4.ToString();

            sel_num5 = Module1.gInCertiSelCnt;
            LB_IN_CERTI_SEL_NUM.Text = "Selected:" + sel_num5.ToString();

            sel_num6 = Module1.gSkCertiSelCnt;
            LB_SK_CERTI_SEL_NUM.Text = "Selected:" + sel_num6.ToString();

            sel_num7 = Module1.gAllCertiSelCnt;
            LB_ALL_CERTI_SEL_NUM.Text = "Selected:" + sel_num7.ToString();

            sel_num8 = Module1.gFuotaCertiSelCnt;
            LB_FUOTA_CERTI_SEL_NUM.Text = "Selected:" + sel_num8.ToString();

            sel_num9 = Module1.gPerfSelectedImemCnt;
            LB_PERF_TESTING_CNT.Text = "Selected:" + sel_num9.ToString();
        }

        /// <summary>
        /// Reads the stored gateway test results in slots 0 to 4, and slot 5 only when the
        /// adjust-test checkbox is visible. Module1.gRead_gw_auto_data_flag is 0 for the whole read
        /// and 1 afterwards.
        /// </summary>
        void read_gwt_nrt_all_data()
        {
            // Cleared before the reads and set again only after the last one. Code that checks
            // this flag sees 0 while the reads are in progress.
            Module1.gRead_gw_auto_data_flag = 0;
            read_perf_gw_test_result(0);
            read_perf_gw_test_result(1);
            read_perf_gw_test_result(2);
            read_perf_gw_test_result(3);
            read_perf_gw_test_result(4);
            // Visibility of CK_UTIL_GW_ADJ_TEST, not its checked state, decides whether the sixth
            // result set is read. With it hidden, only five calls are made.
            if (CK_UTIL_GW_ADJ_TEST.Visible == true)
            {
                read_perf_gw_test_result(5);
            }
            Module1.gRead_gw_auto_data_flag = 1;
        }

        /// <summary>
        /// Stop monitor. While Module1.gAtest_flag is non-zero the tick does nothing and the timer
        /// keeps firing. On the first tick after the flag reads 0, it runs the whole wind-down once
        /// and stops the timer.
        /// </summary>
        private unsafe void timer_stop_mon_Tick(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                // A link-stop command is sent only when the instrument reports as connected. 3000
                // is passed as the second argument of query_remote_cmd.
                if (Module1.gDORRIBEX5020_IsConnected != 0)
                {
                    // On the certification tab the link is stopped only if
                    // CK_STOP_LINK_AFTER_CERT_TEST is checked. On any other tab the command is
                    // sent unconditionally.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                    {
                        if (CK_STOP_LINK_AFTER_CERT_TEST.Checked)
                        {
                            query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
                        }
                    }
                    else
                    {
                        query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
                    }
                }
                // A 300 ms pause follows the link-stop step before any controls are re-enabled.
                // The sleep blocks the thread running the tick.
                Thread.Sleep(300);

                // Module1.gRunStat is read here, before it is reset to RUN_IDLE at the end of the
                // tick. This picks the mode-specific restore step for the run that just ended.
                switch (Module1.gRunStat)
                {
                    case _run_mode_t.RUN_LOGGING:
                        enable_buttons_after_logging();
                        break;
                    case _run_mode_t.RUN_CERTI_TEST:
                        enable_buttons_after_certi_test();
                        break;
                    // Perf-test and capture runs get nothing here. The common block below still
                    // calls enable_buttons_after_perf_test whenever the mode is not RUN_SCRIPT.
                    case _run_mode_t.RUN_PERF_TEST:
                        break;
                    // A manufacturing run adds a further 1000 ms pause on top of the 300 ms above.
                    case _run_mode_t.RUN_MFG:
                        Thread.Sleep(1000);
                        break;
                    case _run_mode_t.RUN_CAPTURE:
                        break;
                    case _run_mode_t.RUN_RMT:
                        enable_buttons_after_rmt();
                        break;
                    case _run_mode_t.RUN_DUT_CTRL:
                        enable_buttons_after_dut_ctrl();
                        break;
                    case _run_mode_t.RUN_GEN_DOC:
                        enable_buttons_after_gen_doc();
                        break;
                    case _run_mode_t.RUN_LBT_TEST:
                        enable_buttons_after_lbt_test();
                        break;
                    case _run_mode_t.RUN_SCRIPT:
                        enable_buttons_after_script();
                        break;
                    case _run_mode_t.RUN_GW_AUTO:
                        enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
                        break;
                    case _run_mode_t.RUN_FUOTA_AUTO:
                        FuotaAutoTestComplete();
                        break;
                    // Both NST modes share the same restore routine.
                    case _run_mode_t.RUN_NST:
                        gui_enable_buttons_4_run_nst();
                        break;
                    case _run_mode_t.RUN_NST_2:
                        gui_enable_buttons_4_run_nst();
                        break;
                }

                // For every mode except RUN_SCRIPT, the counters are refreshed and all
                // enable_buttons_after_* routines run, whatever the mode was. A script run gets
                // only its own restore step from the switch.
                if (Module1.gRunStat != _run_mode_t.RUN_SCRIPT)
                {
                    Update_cert_selected_nums();
                    enable_buttons_after_certi_test();
                    enable_buttons_after_perf_test();
                    enable_buttons_after_rmt();
                    enable_buttons_after_dut_ctrl();
                    enable_buttons_after_gen_doc();
                    enable_buttons_after_mfg();
                    enable_buttons_after_lbt_test();
                    enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
                }
                // The warning window is hidden and all buttons enabled before the mode is set to
                // idle. The timer is stopped last, so the wind-down runs once per stop.
                set_rx_gain_warn_win_invisible();
                gui_enable_all_buttons();
                Module1.gRunStat = _run_mode_t.RUN_IDLE;
                timer_stop_mon.Stop();
            }
        }

        /// <summary>
        /// Pastes a chart image into the report boxes. idx picks the image and flag picks the
        /// boxes. Flags below 10000 use either named bitmap files through paste_img_to_rtb or
        /// executable resources. A flag of exactly 10000 uses the numbered tmpN.bmp files and
        /// writes to both richTextBox1 and RTB_TMP. Any flag above 10000 does nothing.
        /// </summary>
        private unsafe void add_chart_graph(int idx, int flag)
        {
            // load img
            Image image_b = null;
            Stream myStream = null;
            Image image_a;
            void* hbitmap;

            bool bln;
            bool hex = true;

            // If either box needs marshaling, the call is re-issued on the UI thread with idx and
            // flag boxed into the argument array. Invoke waits for that call to finish, and
            // nothing else runs in this branch.
            if (this.richTextBox1.InvokeRequired || this.RTB_SUMMARY.InvokeRequired)
            {
                AddChartDelegate d = add_chart_graph;
                object[] args = new object[2];
                args[0] = idx;
                args[1] = flag;
                Invoke(d, args);
            }
            else
            {
                // Values under 10000 are the MSG_RES_* flags passed down to paste_img_to_rtb,
                // SetText or the switch below. An idx not matched by any branch writes nothing.
                if (flag < 10000)
                {
                    // idx 0 to 2 load tmp0 to tmp2.bmp with 413 and 240 as size arguments and a
                    // newline-plus-two-tabs prefix. The other file charts below pass 0, 0 and a
                    // shorter prefix.
                    if (idx == 2)
                    {
                        openFileDialog1.FileName = "tmp2.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
                    }
                    else if (idx == 1)
                    {
                        openFileDialog1.FileName = "tmp1.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
                    }
                    else if (idx == 0)
                    {
                        openFileDialog1.FileName = "tmp0.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
                    }
                    else if (idx == 29)
                    {
                        openFileDialog1.FileName = "gw.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, " ");
                    }
                    else if (idx == 26)
                    {
                        openFileDialog1.FileName = "per.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, "\n ");
                    }
                    else if (idx == 27)
                    {
                        openFileDialog1.FileName = "pow.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, "\n ");
                    }
                    else if (idx == 28)
                    {
                        // pow2.bmp gets a single-space prefix, and a separate SetText call then
                        // adds the line feed after it.
                        openFileDialog1.FileName = "pow2.bmp";
                        paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, " ");
                        // linefeed
                        SetText(flag, "\n");
                    }
                    else if (idx == 20)
                    {
                        // idx 20 repeats the handle-to-clipboard steps of
                        // paste_img_to_rtb_with_handle inline. Here it writes through
                        // Module1.cpy_clipbd_paste_to_rtb and adds tab indents, instead of calling
                        // add_text_to_myrtb.
                        try
                        {
                            // The resource is chosen by whether gUSED_EQUIP contains "5020M". The
                            // bitmap is loaded from the module handle returned for a null module
                            // name, which is the running executable.
                            if (gUSED_EQUIP.Contains("5020M"))
                            {
                                hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_SUMMARY_CHART_MOD, (UIntPtr)0, 0, 0, 0); // 166
                            }
                            else
                            {
                                hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_RESULT_CHART, (UIntPtr)0, 0, 0, 0);        //127
                            }
                            // This exception is caught by the catch at the end of the idx 20
                            // block, so a missing resource produces no output and no error.
                            if (IntPtr.Zero == (IntPtr)hbitmap)
                            {
                                // Obtain the Win32 error code of the most recent invocation.
                                throw new Win32Exception();
                            }
                            // Create a managed Bitmap from the hBitmap.
                            IntPtr iPtr = new IntPtr(hbitmap);
                            // Create an Image object from the Bitmap.
                            image_a = Image.FromHbitmap(iPtr);

                            Clipboard.SetDataObject(image_a);

                            // Tab prefixes are appended before pasting into RTB_TMP and
                            // RTB_SUMMARY. The plain engineering-test case only gets the trailing
                            // line breaks.
                            switch (flag)
                            {
                                case (int)MyConstants.MSG_RES_ENG_TEST:
                                    Module1.cpy_clipbd_paste_to_rtb(this.richTextBox1, "\n\n");
                                    System.Threading.Thread.Sleep(200);
                                    break;
                                case (int)MyConstants.MSG_RES_ENG_TEST_TMP:
                                    RTB_TMP.AppendText("\n\t\t\t\t");
                                    Module1.cpy_clipbd_paste_to_rtb(this.RTB_TMP, "\n");
                                    System.Threading.Thread.Sleep(200);
                                    break;
                                case (int)MyConstants.MSG_RES_ENG_TEST_SUM:
                                    this.RTB_SUMMARY.AppendText("\n\t\t\t\t");
                                    Module1.cpy_clipbd_paste_to_rtb(this.RTB_SUMMARY, "\n");
                                    System.Threading.Thread.Sleep(200);
                                    break;
                                // Dual write pastes the same clipboard image into RTB_TMP and then
                                // richTextBox1, each with its own tab prefix and a 200 ms pause.
                                case (int)MyConstants.MSG_RES_CERT_LORA_DUAL_WRITE:
                                    RTB_TMP.AppendText("\n\t\t\t\t");
                                    Module1.cpy_clipbd_paste_to_rtb(this.RTB_TMP, "\n\n");
                                    System.Threading.Thread.Sleep(200);
                                    this.richTextBox1.AppendText("\n\t\t\t\t");
                                    Module1.cpy_clipbd_paste_to_rtb(this.richTextBox1, "\n\n");
                                    System.Threading.Thread.Sleep(200);
                                    break;
                            }
                            // The same release order as in paste_img_to_rtb_with_handle: Image,
                            // then clipboard, then GDI bitmap.
                            if (image_a != null) image_a.Dispose();
                            try { Clipboard.Clear(); } catch { }
                            Module1.DeleteObject(hbitmap);
                        }
                        catch { }
                    }
                    else if (idx == 30)
                    {
                        try
                        {
                            // idx 30, 7, 8, 15 and 17 each load one bitmap resource and pass the
                            // handle to paste_img_to_rtb_with_handle. Each is wrapped in its own
                            // try/catch.
                            hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_CRYSTAL_CHART, (UIntPtr)0, 0, 0, 0); //143
                            paste_img_to_rtb_with_handle(flag, hbitmap);
                        }
                        catch { }
                    }
                    else if (idx == 7)
                    {
                        try
                        {
                            hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_PER_RATE_CHART, (UIntPtr)0, 0, 0, 0); //124
                            paste_img_to_rtb_with_handle(flag, hbitmap);
                        }
                        catch { }
                    }
                    else if (idx == 8)
                    {
                        try
                        {
                            hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_PER_GW_CHART, (UIntPtr)0, 0, 0, 0); //125
                            paste_img_to_rtb_with_handle(flag, hbitmap);
                        }
                        catch { }
                    }
                    else if (idx == 15)
                    {
                        try
                        {
                            // This resource is given as the literal 129 rather than a MyConstants
                            // name.
                            hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)129, (UIntPtr)0, 0, 0, 0);
                            paste_img_to_rtb_with_handle(flag, hbitmap);
                        }
                        catch { }
                    }
                    else if (idx == 17)
                    {
                        try
                        {
                            hbitmap = Module1.LoadImageA((UIntPtr)Module1.GetModuleHandleA((UIntPtr)0), (UIntPtr)MyConstants.ID_BITMAP_TX_POW_IDX_CHART, (UIntPtr)0, 0, 0, 0); //126
                            paste_img_to_rtb_with_handle(flag, hbitmap);
                        }
                        catch { }
                    }
                }
                else if (flag == 10000)
                {
                    if (idx == 0)
                    {
                        openFileDialog1.FileName = "tmp0.bmp";
                    }
                    else if (idx == 1)
                    {
                        openFileDialog1.FileName = "tmp1.bmp";
                    }
                    else if (idx == 2)
                    {
                        openFileDialog1.FileName = "tmp2.bmp";
                    }
                    else if (idx == 3)
                    {
                        openFileDialog1.FileName = "tmp3.bmp";
                    }
                    else if (idx == 4)
                    {
                        openFileDialog1.FileName = "tmp4.bmp";
                    }
                    else if (idx == 5)
                    {
                        openFileDialog1.FileName = "tmp5.bmp";
                    }
                    else if (idx == 6)
                    {
                        openFileDialog1.FileName = "tmp6.bmp";
                    }
                    else if (idx == 7)
                    {
                        openFileDialog1.FileName = "tmp7.bmp";
                    }
                    else if (idx == 8)
                    {
                        openFileDialog1.FileName = "tmp8.bmp";
                    }
                    else if (idx == 9)
                    {
                        openFileDialog1.FileName = "tmp9.bmp";
                    }
                    else if (idx == 10)
                    {
                        openFileDialog1.FileName = "tmp10.bmp";
                    }
                    else if (idx == 11)
                    {
                        openFileDialog1.FileName = "tmp11.bmp";
                    }
                    else if (idx == 12)
                    {
                        openFileDialog1.FileName = "tmp12.bmp";
                    }

                    // Probe: OpenFile opens the file named in FileName and the stream is closed at
                    // once. bln records whether the open worked, so a missing or locked file skips
                    // the paste.
                    try
                    {
                        myStream = openFileDialog1.OpenFile();
                        myStream.Close();
                        bln = true;
                    }
                    catch (Exception)
                    {
                        // Could not read the file from disk.
                        bln = false;
                    }

                    // hex is fixed at true, so this branch runs exactly when the probe open
                    // succeeded.
                    if (bln == hex)
                    {
                        try
                        {
                            myStream = new System.IO.FileStream(openFileDialog1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                            // An Image made by FromStream needs its stream open for as long as the
                            // Image lives. That is why the stream is closed only after image_b is
                            // disposed.
                            image_b = Image.FromStream(myStream);
                            Clipboard.SetDataObject(image_b);

                            // This path feeds richTextBox1 and then RTB_TMP, each with a
                            // newline-plus-two-tabs string and a 200 ms pause, whatever the idx.
                            try { add_text_to_myrtb(richTextBox1, "\n\t\t"); System.Threading.Thread.Sleep(200); }
                            catch { }

                            try { add_text_to_myrtb(RTB_TMP, "\n\t\t"); System.Threading.Thread.Sleep(200); }
                            catch { }

                            if (image_b != null) image_b.Dispose();
                            try { Clipboard.Clear(); } catch { }
                            // Any exception from the stream, the decoding or the clipboard is
                            // swallowed by the empty catch below. The stream may then be left
                            // open.
                            myStream.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a browser executable at a fixed install path with a fixed web address. If the
        /// executable is absent or the start fails, the exception is swallowed and nothing is
        /// shown.
        /// </summary>
        private void homePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("C:\\Program Files\\Internet Explorer\\iexplore.exe", "http://www.vendor-home.example/");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves formatted content from one box to another. The whole RTF of myRtb_a replaces the
        /// current selection in myRtb_b, or is inserted at its caret, and then myRtb_a is emptied.
        /// </summary>
        static void copy_rtf_to_rtf(RichTextBox myRtb_a, RichTextBox myRtb_b)
        {
            // to for cpy summary Rtb to RTB_TMP in order to buld formated txt doc.
            try
            {
                // If this assignment throws, the source is not cleared and the exception is
                // swallowed, so the caller gets no sign of failure.
                myRtb_b.SelectedRtf = myRtb_a.Rtf;
                try { myRtb_a.Clear(); } catch { }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Loads an RTF file into the RTB_TMP staging box and moves it into myRtb. Returns 0 on
        /// success and -1 if LoadFile throws, for example when the file is missing or is not valid
        /// RTF.
        /// </summary>
        int read_file_copy_rtb(String fname, RichTextBox myRtb)
        {
            // to for cpy summary Rtb to RTB_TMP in order to buld formated txt doc.
            try
            {
                // LoadFile replaces everything in RTB_TMP, so anything being staged there is lost.
                // copy_rtf_to_rtf then leaves RTB_TMP empty.
                RTB_TMP.LoadFile(fname, RichTextBoxStreamType.RichText);
                copy_rtf_to_rtf(RTB_TMP, myRtb);
                return 0;
            }
            catch (Exception)
            {
                // Only LoadFile failures reach here, because copy_rtf_to_rtf catches its own
                // exceptions.
                return -1;
            }
        }

        /// <summary>
        /// Writes a "Not Tested" entry into myRtb for one performance item whose label is still
        /// visible. The title box is built in RTB_TMP and then moved across.
        /// </summary>
        private void show_per_not_tested_item_notice(int perf_idx, RichTextBox myRtb)
        {
            int not_tested_f = 0;

            // perf_idx layout: 0 to 7 are RX1 DR0 to DR7, 8 to 15 are RX2 DR0 to DR7, and 16 to 31
            // are Tx power index 0 to 15. For example, perf_idx 9 with LB_PERF_RX2_DR1 visible and
            // reading "DR1 - Testing" builds the title "<RX2 title> : DR1". A hidden label or an
            // index outside 0 to 31 writes nothing.
            switch (perf_idx)
            {
                case 0:
                    if (LB_PERF_RX1_DR0.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR0.Text.Replace(" - Testing", "")); }
                    break;
                case 1:
                    if (LB_PERF_RX1_DR1.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR1.Text.Replace(" - Testing", "")); }
                    break;
                case 2:
                    if (LB_PERF_RX1_DR2.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR2.Text.Replace(" - Testing", "")); }
                    break;
                case 3:
                    if (LB_PERF_RX1_DR3.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR3.Text.Replace(" - Testing", "")); }
                    break;
                case 4:
                    if (LB_PERF_RX1_DR4.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR4.Text.Replace(" - Testing", "")); }
                    break;
                case 5:
                    if (LB_PERF_RX1_DR5.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR5.Text.Replace(" - Testing", "")); }
                    break;
                case 6:
                    if (LB_PERF_RX1_DR6.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR6.Text.Replace(" - Testing", "")); }
                    break;
                case 7:
                    if (LB_PERF_RX1_DR7.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_AND_POW_TEST.Text + " : " + LB_PERF_RX1_DR7.Text.Replace(" - Testing", "")); }
                    break;
                case 8:
                    if (LB_PERF_RX2_DR0.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR0.Text.Replace(" - Testing", "")); }
                    break;
                case 9:
                    if (LB_PERF_RX2_DR1.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR1.Text.Replace(" - Testing", "")); }
                    break;
                case 10:
                    if (LB_PERF_RX2_DR2.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR2.Text.Replace(" - Testing", "")); }
                    break;
                case 11:
                    if (LB_PERF_RX2_DR3.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR3.Text.Replace(" - Testing", "")); }
                    break;
                case 12:
                    if (LB_PERF_RX2_DR4.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR4.Text.Replace(" - Testing", "")); }
                    break;
                case 13:
                    if (LB_PERF_RX2_DR5.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR5.Text.Replace(" - Testing", "")); }
                    break;
                case 14:
                    if (LB_PERF_RX2_DR6.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR6.Text.Replace(" - Testing", "")); }
                    break;
                case 15:
                    if (LB_PERF_RX2_DR7.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + LB_PERF_RX2_DR7.Text.Replace(" - Testing", "")); }
                    break;
                case 16:
                    if (LB_PER_TX_POW_IDX_0_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_0_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 17:
                    if (LB_PER_TX_POW_IDX_1_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_1_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 18:
                    if (LB_PER_TX_POW_IDX_2_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_2_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 19:
                    if (LB_PER_TX_POW_IDX_3_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_3_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 20:
                    if (LB_PER_TX_POW_IDX_4_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_4_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 21:
                    if (LB_PER_TX_POW_IDX_5_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_5_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 22:
                    if (LB_PER_TX_POW_IDX_6_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_6_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 23:
                    if (LB_PER_TX_POW_IDX_7_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_7_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 24:
                    if (LB_PER_TX_POW_IDX_8_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_8_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 25:
                    if (LB_PER_TX_POW_IDX_9_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_9_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 26:
                    if (LB_PER_TX_POW_IDX_10_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_10_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 27:
                    if (LB_PER_TX_POW_IDX_11_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_11_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 28:
                    if (LB_PER_TX_POW_IDX_12_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_12_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 29:
                    if (LB_PER_TX_POW_IDX_13_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_13_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 30:
                    if (LB_PER_TX_POW_IDX_14_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_14_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                case 31:
                    if (LB_PER_TX_POW_IDX_15_TITLE.Visible == true) { not_tested_f = 1; Module1.make_title_box(RTB_TMP, LB_PERF_T_POW_TEST_TITLE.Text + " : " + LB_PER_TX_POW_IDX_15_TITLE.Text.Replace(" - Testing", "")); }
                    break;
                default:
                    break;
            }
            // Nothing reaches myRtb unless a title box was built. copy_rtf_to_rtf also clears
            // RTB_TMP after the move.
            if (not_tested_f != 0)
            {
                copy_rtf_to_rtf(RTB_TMP, myRtb);
                myRtb.ScrollToCaret();
                // The font is set on myRtb's current selection just before the notice text is
                // appended.
                myRtb.SelectionFont = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                myRtb.AppendText("\t" + " : Not Tested" + "\n\n\n");
            }
        }

        /// <summary>
        /// A mouse click on the capture list refreshes it through the same routine as a selection
        /// change.
        /// </summary>
        private void LST_CAPT_BMP_MouseClick(object sender, MouseEventArgs e)
        {
            capt_bmp_list_update();
        }

        /// <summary>
        /// Opens the performance view for one test title: 0 is RX1 sensitivity, 1 is RX2
        /// sensitivity, 2 is Tx power. Each path records the clicked data-rate text, starts
        /// disp_thread with its own negative code and updates the elapsed-time label. Any other
        /// index does nothing.
        /// </summary>
        private void click_perf_test_title(int test_title_idx)
        {
            if (test_title_idx == 0)
            {
                // PER Summary : Present Sensitivity & Power : RX1
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
                rx1_perf_dr_click(0, 0);
                disp_thread(-1);
                
                // Update Elapsed Time Counter [min]
                LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_rx1_tested_time());
            }
            else if (test_title_idx == 1)
            {
                // PER Summary : Present Sensitivity & Power : RX2
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR0.Text;
                // show_per_not_tested_item_notice also maps index 8 to LB_PERF_RX2_DR0, the label
                // whose text is recorded just above.
                rx2_perf_dr_click(8, 1);
                disp_thread(-2);
                
                // Update Elapsed Time Counter [min]
                LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_rx2_tested_time());
            }
            else if (test_title_idx == 2)
            {
                // PER Summary : Present TxPwr vs Pout
                gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
                set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_POW_ED_TARGET_MASK_VAL);

                // Update Elapsed Time Counter [min]
                LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_pow_tested_time());
                // For Tx power, the previous params are saved before the report selection and
                // power setup change. The setup is read for power index 0, and disp_thread(-3) is
                // started only after the status bar is updated.
                save_prv_perf_params();
                Module1.gPerfTestReportSel = (int)MyConstants.PER_TESTING;
                // Read Tx power 0[dBm] setting as default power spec for tx power vs power testing
                perf_setup_txpow_params((int)MyConstants.LB_PER_TX_POW_IDX_0_TITLE);
                set_config_display_status_bar();
                disp_thread(-3);
            }
        }
        
        /// <summary>
        /// Click handler for the RX1 title. It takes focus, then goes ahead only when no display
        /// thread is running, a project and DUT are set, no DUT data is being opened and
        /// Module1.gAtest_flag is 0.
        /// </summary>
        private void LB_PERF_SENS_RX1_Click(object sender, EventArgs e)
        {
            this.Focus();
            // A display-thread flag of 1 means disp_thread is already running, so a second click
            // is ignored.
            if (Module1.gDisp_thread_flag == 1) return;
            // A project name of ".\\" or "NONE", a DUT name of "NONE", or an empty DUT combo
            // counts as nothing loaded.
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0) return;
            if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                click_perf_test_title(0);
            }
        }

        /// <summary>
        /// Same guards as the RX1 handler, leading to the RX2 view.
        /// </summary>
        private void LB_PERF_SENS_RX2_Click(object sender, EventArgs e)
        {
            this.Focus();
            if (Module1.gDisp_thread_flag == 1) return;

            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0) return;
            if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                click_perf_test_title(1);
            }
        }

        /// <summary>
        /// Same guards as the RX1 handler, leading to the Tx power view.
        /// </summary>
        private void LB_PERF_T_POW_TEST_TITLE_Click(object sender, EventArgs e)
        {
            this.Focus();
            if (Module1.gDisp_thread_flag == 1) return;

            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0) return;
            if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                click_perf_test_title(2);
            }
        }

        /// <summary>
        /// A change of selection in the capture list refreshes it, the same as a mouse click does.
        /// </summary>
        private void LST_CAPT_BMP_SelectedIndexChanged(object sender, EventArgs e)
        {
            capt_bmp_list_update();
        }

    }
}
