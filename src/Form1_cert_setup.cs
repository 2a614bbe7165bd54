/*
 * Sends per-test-item settings to the device under test, writes report headers into the rich text
 * output, records test start and finish times, and restores the UI when an automatic test ends.
 * The three setup_cert_*_params methods pick commands by items_idx and send each one through
 * query_remote_cmd, with `to` as its second argument. Command text comes either from Module1
 * character arrays or from literal "CONF:LINK:" strings, followed by the current text or value of
 * a form control. set_test_begin_time and set_test_finish_time copy the label text into the
 * PrjData fields chosen by substrings of the test name. Each *AutoTestComplete method clears
 * Module1.gAtest_flag and puts Module1.gRunStat back to _CONNECT_MODE.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Timers;
using System.Drawing.Printing;
using System.Windows.Forms;
using Newtonsoft.Json;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace LoRa
{
    public unsafe partial class Form1 : Form
    {
        /// <summary>
        /// Only items 5, 10, 21, 22, 33 and 34 send anything; any other index returns without a
        /// command. The receive-delay items 5 and 22 send the same command but read it from
        /// different numeric controls. Every call turns `to` into a ushort, and items 10, 33 and 34
        /// double it first. In the default unchecked context only the low 16 bits are kept, so to =
        /// 1000 gives 2000, but to = 40000 gives 80000, which wraps to 14464.
        /// </summary>
        private void setup_cert_us_params(int items_idx, int to)
        {
            /* SEND CONFIGURATION TO DUT       */
            if (5 == items_idx)
            {
                // The command is the Module1 char array turned into a string, then a space, then
                // the control's displayed Text. The text is passed as it appears in the control.
                query_remote_cmd(new string(Module1.lora_conf_certi_rcv_delay) + " " + NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Text, (ushort)to);
            }
            else if (10 == items_idx
                || 33 == items_idx
                || 34 == items_idx)
            {
                // The three receive-test values go out in a fixed order: target power, target PER,
                // then packet count. Each one is the control's decimal Value, for example "-80",
                // and each call gets twice the `to` wait.
                decimal num_packet, rx_per, tx_power;
                tx_power = NUM_US_CERTI_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + tx_power.ToString(), (ushort)(to * 2));
                rx_per = NUM_US_CERTI_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + rx_per.ToString(), (ushort)(to * 2));
                num_packet = NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + num_packet.ToString(), (ushort)(to * 2));
            }
            else if (21 == items_idx)
            {
                // Item 21 sends three RX window settings in a row. They are the RX1 data-rate
                // offset, the RX2 data rate taken from the combo box text, and the RX2 frequency
                // index.
                query_remote_cmd(new string(Module1.lora_conf_certi_rx1_dr_ofs) + " " + NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Text, (ushort)to);
                query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr) + " " + CB_US_CERTI_PARAM_07_01_RX2_DR.Text, (ushort)to);
                query_remote_cmd(new string(Module1.lora_conf_certi_rx2_freq_idx) + " " + NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Text, (ushort)to);
            }
            else if (22 == items_idx)
            {
                query_remote_cmd(new string(Module1.lora_conf_certi_rcv_delay) + " " + NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Text, (ushort)to);
            }
        }

        /// <summary>
        /// Items 18 to 36 fall into three families of consecutive indices, and each passes its
        /// position within its family to a helper. 18–23 call send_sk_cert_18_cmd with 0–5, 24–29
        /// call send_sk_cert_19_cmd with 0–5, and 30–36 call send_sk_cert_20_cmd with 0–6. For
        /// example, items_idx 27 gives send_sk_cert_19_cmd(3) and then the rx2_dr3 command. Indices
        /// outside 18–36 send nothing. Here `to` is cast to short, so values above 32767 become
        /// negative.
        /// </summary>
        private void setup_cert_sk_params(int items_idx, int to)
        {
            /* SEND CONFIGURATION TO DUT       */
            if (18 == items_idx
                || 19 == items_idx
                || 20 == items_idx
                || 21 == items_idx
                || 22 == items_idx
                || 23 == items_idx
                || 24 == items_idx
                || 25 == items_idx
                || 26 == items_idx
                || 27 == items_idx
                || 28 == items_idx
                || 29 == items_idx
                || 30 == items_idx
                || 31 == items_idx
                || 32 == items_idx
                || 33 == items_idx
                || 34 == items_idx
                || 35 == items_idx
                || 36 == items_idx)
            {
                // The outer range test already limits items_idx to 18–36, so exactly one branch of
                // this chain runs.
                if (18 == items_idx)
                {
                    send_sk_cert_18_cmd(0, (short)to);
                }
                else if (19 == items_idx)
                {
                    send_sk_cert_18_cmd(1, (short)to);
                }
                else if (20 == items_idx)
                {
                    send_sk_cert_18_cmd(2, (short)to);
                }
                else if (21 == items_idx)
                {
                    send_sk_cert_18_cmd(3, (short)to);
                }
                else if (22 == items_idx)
                {
                    send_sk_cert_18_cmd(4, (short)to);
                }
                else if (23 == items_idx)
                {
                    send_sk_cert_18_cmd(5, (short)to);
                }
                else if (24 == items_idx)
                {
                    send_sk_cert_19_cmd(0, (short)to);
                    // After the helper call, items 24–29 also send an RX2 data-rate command with
                    // no argument. Its number (dr0–dr5) matches the helper's index, and it gets
                    // twice the `to` wait.
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr0), (ushort)(to * 2));
                }
                else if (25 == items_idx)
                {
                    send_sk_cert_19_cmd(1, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr1), (ushort)(to * 2));
                }
                else if (26 == items_idx)
                {
                    send_sk_cert_19_cmd(2, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr2), (ushort)(to * 2));
                }
                else if (27 == items_idx)
                {
                    send_sk_cert_19_cmd(3, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr3), (ushort)(to * 2));
                }
                else if (28 == items_idx)
                {
                    send_sk_cert_19_cmd(4, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr4), (ushort)(to * 2));
                }
                else if (29 == items_idx)
                {
                    send_sk_cert_19_cmd(5, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr5), (ushort)(to * 2));
                }
                else if (30 == items_idx)
                {
                    send_sk_cert_20_cmd(0, (short)to);
                }
                else if (31 == items_idx)
                {
                    send_sk_cert_20_cmd(1, (short)to);
                }
                else if (32 == items_idx)
                {
                    send_sk_cert_20_cmd(2, (short)to);
                }
                else if (33 == items_idx)
                {
                    send_sk_cert_20_cmd(3, (short)to);
                }
                else if (34 == items_idx)
                {
                    send_sk_cert_20_cmd(4, (short)to);
                }
                else if (35 == items_idx)
                {
                    send_sk_cert_20_cmd(5, (short)to);
                }
                else if (36 == items_idx)
                {
                    send_sk_cert_20_cmd(6, (short)to);
                }
            }
        }

        /// <summary>
        /// Before any command goes out, the FUOTA parameter controls are hidden, the group box
        /// title is reset, and the parameter text for the chosen item is filled in. The remaining
        /// branches then send CONF:LINK commands for items 2 and 4–9. Items 1 and 3, and any other
        /// index, only get this UI refresh.
        /// </summary>
        private void setup_cert_fuota_params(int items_idx, int to)
        {
            string _val = null;

            set_fuota_params_invis();
            GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
            _val = "";
            setup_fuota_certi_test_params_text(items_idx);

            if (1 == items_idx)
            {
            }
            else if (2 == items_idx)
            {
                // Item 2 sends only the application period, taken from the numeric control's
                // decimal Value.
                decimal app_timer_p = NUM_FUOTA_APP_PERIOD.Value;
                query_remote_cmd("CONF:LINK:APP_TIME_PERIOD " + app_timer_p.ToString(), (ushort)to);
            }
            else if (3 == items_idx)
            {
            }
            else if (4 == items_idx)
            {
                // The reboot time mode and the reboot countdown come from two independent radio
                // groups, and each group sends its own commands. When TIME is chosen, the mode
                // command comes first, followed by year, month, day, hour, minute and second in
                // that order. If no button in a group is checked, that group sends nothing.
                if (RB_FUOTA_RBT_TIME.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE TIME", (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_YEAR " + NUM_FUOTA_RBTIME_YEAR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_MONTH " + NUM_FUOTA_RBTIME_MONTH.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_DAY " + NUM_FUOTA_RBTIME_DAY.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_HOUR " + NUM_FUOTA_RBTIME_HOUR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_MINUTE " + NUM_FUOTA_RBTIME_MIN.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_SECOND " + NUM_FUOTA_RBTIME_SEC.Text, (ushort)to);
                }
                else if (RB_FUOTA_RBT_ASAP.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE ASAP", (ushort)to);
                }
                else if (RB_FUOTA_RBT_CANCEL.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE CANCEL", (ushort)to);
                }
                // The countdown is sent as the entered value for a set countdown, literal 0 for
                // ASAP, or the text "0xFFFFFF" for cancel.
                if (RB_FUOTA_RBT_CD_VAL.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD " + NUM_FUOTA_REBOOT_CD_VALUE.Text, (ushort)to);
                }
                else if (RB_FUOTA_RBT_CD_ASAP.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0", (ushort)to);
                }
                else if (RB_FUOTA_RBT_CD_CANCEL.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0xFFFFFF", (ushort)to);
                }
            }
            else if (5 == items_idx)
            {
                // Only "0x" is prepended, so the control's text is sent as hex digits exactly as
                // displayed.
                query_remote_cmd("CONF:LINK:FM_DEL_FW_VER 0x" + NUM_FUOTA_DEL_FW_VER.Text, (ushort)to);
            }
            else if (6 == items_idx
                || 9 == items_idx)
            {
                {
                    // SelectedIndex is -1 when no session is selected, and that is sent as "-1".
                    int _s_index = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                    query_remote_cmd("CONF:LINK:FRAG_INDEX " + _s_index.ToString(), (ushort)to);
                }
                {
                    // In this branch FRAG_SIZE is sent from the decimal Value. Item 8 sends the
                    // control's Text instead.
                    decimal _f_frag = NUM_FUOTA_FRAG_SIZE.Value;
                    query_remote_cmd("CONF:LINK:FRAG_SIZE " + _f_frag.ToString(), (ushort)to);
                }
                query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + NUM_FUOTA_DESC.Text, (ushort)to);
                {
                    int _algo = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                    query_remote_cmd("CONF:LINK:FRAG_ALGO " + _algo.ToString(), (ushort)to);
                }
                query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text, (ushort)to);
                {
                    // The padding size is read from the shared Module1.gFuotaPadSize, not from a
                    // control on this form.
                    int _pp = Module1.gFuotaPadSize;
                    query_remote_cmd("CONF:LINK:FRAG_PADDING " + _pp.ToString(), (ushort)to);
                }
                {
                    // These six multicast-group commands are the same ones item 7 sends alone.
                    query_remote_cmd("CONF:LINK:MC_KEY 0x" + TB_FUOTA_MCKEY.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_ADDR 0x" + NUM_FUOTA_MC_ADDR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text, (ushort)to);
                    // Item 6 stops after configuration. Only item 9 goes on to upload the binary.
                    if (9 == items_idx)
                    {
                        // The upload is skipped only when the label text is exactly ".bin"; the
                        // comparison is ordinal and case-sensitive. Any other label text is passed
                        // to write_bin_to_dut as the file name.
                        if (false == this.LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                        {
                            write_bin_to_dut(this.LB_FUOTA_BIN_FNAME.Text);
                        }
                    }
                }
            }
            else if (7 == items_idx)
            {
                {
                    // Item 7 sends the multicast-group settings only, with no fragmentation
                    // commands and no file upload.
                    query_remote_cmd("CONF:LINK:MC_KEY 0x" + TB_FUOTA_MCKEY.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_ADDR 0x" + NUM_FUOTA_MC_ADDR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text, (ushort)to);
                }
            }
            else if (8 == items_idx)
            {
                {
                    // Item 8 sends the fragmentation settings without the multicast group, then
                    // uploads the binary under the same ".bin" label rule as item 9.
                    int _s_index = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                    query_remote_cmd("CONF:LINK:FRAG_INDEX " + _s_index.ToString(), (ushort)to);
                }
                query_remote_cmd("CONF:LINK:FRAG_SIZE " + NUM_FUOTA_FRAG_SIZE.Text, (ushort)to);
                query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + NUM_FUOTA_DESC.Text, (ushort)to);
                {
                    int _algo = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                    query_remote_cmd("CONF:LINK:FRAG_ALGO " + _algo.ToString(), (ushort)to);
                }
                query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text, (ushort)to);
                {
                    int _pp = Module1.gFuotaPadSize;
                    query_remote_cmd("CONF:LINK:FRAG_PADDING " + _pp.ToString(), (ushort)to);
                }
                if (false == this.LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                {
                    write_bin_to_dut(this.LB_FUOTA_BIN_FNAME.Text);
                }
            }
        }

        /// <summary>
        /// Reads the DevEUI from the device with a wait value of 3000. Every "0x" is removed from
        /// the reply, so "0x0011223344556677" becomes "0011223344556677". The result is shown in
        /// the key text box and kept in gTestedDevEUI.
        /// </summary>
        private void get_dev_eui()
        {
            string _readstr = null;
            _readstr = query_remote_cmd("READ:PROTOCOL:DEV_EUI?", (ushort)3000);
            TB_KEY_VALUE_DEV_EUI.Text = _readstr.Replace("0x", "");
            gTestedDevEUI = TB_KEY_VALUE_DEV_EUI.Text;
        }

        /// <summary>
        /// Writes a test information block to output target 1015: leading blank lines, a heading on
        /// a lavender background, a ruled line, the project, DUT, tester serial and date fields,
        /// and a closing ruled line. The date field is filled by Module1.get_utc_offset_time().
        /// </summary>
        private void lora_certi_face_title(string SN)
        {
            string CurTime = null;
            DateTime CurTimeObj = new DateTime();
            CurTimeObj = DateTime.Now;
            CurTime = Module1.get_current_time_mystr(CurTimeObj.ToString());
            SetText(1015, System.String.Format("\n\n\t"));
            {
                System.Drawing.Color _bcolor;
                _bcolor = System.Drawing.Color.Lavender;
                // The background color and the regular size-9 font are set before each SetText, so
                // each piece of text takes the formatting active when it is written. The heading
                // uses lavender and everything after it uses white.
                set_mytext_bcolor(_bcolor);
                set_mytext_regular(9);
                SetText(1015, System.String.Format("[TEST INFORMATION]\n"));
                _bcolor = System.Drawing.Color.White;
                set_mytext_bcolor(_bcolor);
                set_mytext_regular(9);
                SetText(1015, System.String.Format("\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n"));
                set_mytext_regular(9);
                SetText(1015, "\t\tPROJECT NAME     : " + PrjData.PrjName + "\n");
                set_mytext_regular(9);
                SetText(1015, "\t\tDUT NAME         : " + PrjData.DutName + "\n");
                set_mytext_regular(9);
                SetText(1015, "\t\tTESTER SERIAL    : " + SN + "\n");
                set_mytext_regular(9);
                SetText(1015, "\t\tTEST DATE & TIME : " + Module1.get_utc_offset_time() + "\n");
                set_mytext_regular(9);
                SetText(1015, System.String.Format("\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n\n"));
                set_mytext_regular(9);
            }
        }
        /// <summary>
        /// Indentation depends on the title. A title containing "ALL REGION" gets one tab, any
        /// other title gets two, and titles shorter than 25 characters get a third. For example,
        /// "CERT US" (7 characters) gets three tabs. Any exception is discarded, so a null TITLE
        /// fails at Contains and writes nothing.
        /// </summary>
        private void write_header_text_at_showbox(string TITLE)
        {
            try{
                if (TITLE.Contains("ALL REGION")){
                    SetText(1000, System.String.Format("\n\t"));
                }else{
                    SetText(1000, System.String.Format("\n\t\t"));
                    if (TITLE.Length < 25){
                        SetText(1000, System.String.Format("\t"));
                    }
                }

                // The large underlined font has to be set before the title is written so that the
                // title takes it.
                richTextBox1.SelectionFont = new System.Drawing.Font("Calibri", (float)20, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, (byte)0);
                {
                    System.Drawing.Color _fcolor = System.Drawing.Color.DarkBlue;
                    richTextBox1.SelectionColor = _fcolor;
                    SetText(1000, TITLE + "\n");
                    // After the title, the selection is reset to 8.25-point bold black, so text
                    // written later does not keep the heading style.
                    richTextBox1.SelectionFont = new System.Drawing.Font("Calibri", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
                    _fcolor = System.Drawing.Color.Black;
                    richTextBox1.SelectionColor = _fcolor;
                }
            }catch (Exception){}
        }

        /// <summary>
        /// Stamps LB_BEGIN_TIME with the current time and clears LB_FINISH_TIME. The same string is
        /// then copied into each PrjData begin field whose key appears in TEST_NAME. The checks are
        /// separate ifs with ordinal, case-sensitive Contains, so a name holding several keys sets
        /// several fields. A name holding none of them only updates the labels.
        /// </summary>
        private void set_test_begin_time(string TEST_NAME)
        {
            DateTime CurTimeObj = new DateTime();
            CurTimeObj = DateTime.Now;
            this.LB_BEGIN_TIME.Text = Module1.get_current_time_mystr(CurTimeObj.ToString());;
            this.LB_FINISH_TIME.Text = "";
            if (TEST_NAME.Contains("CERT_EU"))
            {
                PrjData.EuTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_US"))
            {
                PrjData.UsTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_AS"))
            {
                PrjData.AsTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_KR"))
            {
                PrjData.KrTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_IN"))
            {
                PrjData.InTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_SK"))
            {
                PrjData.SkTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("CERT_ALL"))
            {
                PrjData.AllTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("MFG"))
            {
                PrjData.MfgTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("PERF_PER"))
            {
                PrjData.PerfTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("PERF_LBT"))
            {
                PrjData.PerfLbtBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("PERF_NREG"))
            {
                PrjData.PerfNonRegBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_CERT"))
            {
                PrjData.FotcTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_RWC"))
            {
                PrjData.FotrTestBeginDate = this.LB_BEGIN_TIME.Text;
            }
        }

        /// <summary>
        /// Uses the same key-to-field mapping as set_test_begin_time but leaves LB_BEGIN_TIME
        /// untouched. For each matched key it also stores an elapsed time, made by passing the
        /// matching Module1 seconds counter through change_sec2str.
        /// </summary>
        private void set_test_finish_time(string TEST_NAME)
        {
            DateTime CurTimeObj = new DateTime();
            CurTimeObj = DateTime.Now;
            this.LB_FINISH_TIME.Text = Module1.get_current_time_mystr(CurTimeObj.ToString());;
            if (TEST_NAME.Contains("CERT_EU"))
            {
                PrjData.EuTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.EuElapsedTime = Module1.change_sec2str(Module1.gEuTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_US"))
            {
                PrjData.UsTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.UsElapsedTime = Module1.change_sec2str(Module1.gUsTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_AS"))
            {
                PrjData.AsTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.AsElapsedTime = Module1.change_sec2str(Module1.gAsTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_KR"))
            {
                PrjData.KrTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.KrElapsedTime = Module1.change_sec2str(Module1.gKrTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_IN"))
            {
                PrjData.InTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.InElapsedTime = Module1.change_sec2str(Module1.gInTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_SK"))
            {
                PrjData.SkTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.SkElapsedTime = Module1.change_sec2str(Module1.gSkTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_ALL"))
            {
                PrjData.AllTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.AllElapsedTime = Module1.change_sec2str(Module1.gAllTestDoneTime);
            }
            if (TEST_NAME.Contains("MFG"))
            {
                PrjData.MfgTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.MfgElapsedTime = Module1.change_sec2str(Module1.gMfgElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_PER"))
            {
                PrjData.PerfTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.PerfPerElasedTime = Module1.change_sec2str(Module1.gPerfPerElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_LBT"))
            {
                PrjData.PerfLbtFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.PerfLbtElasedTime = Module1.change_sec2str(Module1.gPerfLbtElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_NREG"))
            {
                PrjData.PerfNonRegFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.PerfNonRegElasedTime = Module1.change_sec2str(Module1.gPerfNonRegElapsedTime);
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_CERT"))
            {
                PrjData.FotcTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.FotcElapsedTime = Module1.change_sec2str(Module1.gFuotaCertElapsedTime);
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_RWC"))
            {
                PrjData.FotrTestFinishDate = this.LB_FINISH_TIME.Text;
                PrjData.FotrElapsedTime = Module1.change_sec2str(Module1.gFuotaRWCElapsedTime);
            }
        }

        /// <summary>
        /// Re-enables the buttons used by certification tests, clears gAtest_flag, and returns
        /// gRunStat to connect mode.
        /// </summary>
        private void CertiAutoTestComplete()
        {
            string CurTimeStr = null;
            DateTime Date = new DateTime();
            Date = DateTime.Now;
            CurTimeStr = Module1.get_current_time_mystr(Date.ToString());
            enable_buttons_after_certi_test();
            Module1.gAtest_flag = 0;
            Module1.gRunStat = _run_mode_t._CONNECT_MODE;
        }

        /// <summary>
        /// Besides clearing the run state, it resets the testing item counter to 0 and shows the
        /// selected count, so 12 displays "Selected : 12". It then refreshes the parameters for the
        /// current performance item and puts the start button back to image 105 and the text "START
        /// TEST".
        /// </summary>
        private void PerfAutoTestComplete()
        {
            string CurTimeStr = null;
            DateTime Date = new DateTime();
            int CurImemCnt;
            Date = DateTime.Now;

            CurTimeStr = Module1.get_current_time_mystr(Date.ToString());
            enable_buttons_after_perf_test();
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;
            Module1.gRunStat = _run_mode_t._CONNECT_MODE;
            Module1.gPerfTestingImemCnt = 0;
            CurImemCnt = Module1.gPerfSelectedImemCnt;
            LB_PERF_TESTING_CNT.Text = "Selected : " + System.String.Format("{0}", CurImemCnt);
            perf_renew_test_params(Module1.gPerfPerTestItemIdx);
            system_change_bt_img_to(BT_RUN_PERF_TEST, 105);
            this.BT_RUN_PERF_TEST.Text = "START TEST";
        }

        /// <summary>
        /// Restores image 105 on both FUOTA run buttons and sets the certification button text
        /// back. It also re-enables the configuration group box and the certification button after
        /// all buttons have been enabled.
        /// </summary>
        private void FuotaAutoTestComplete()
        {
            string CurTimeStr = null;
            DateTime Date = new DateTime();
            Date = DateTime.Now;
            CurTimeStr = Module1.get_current_time_mystr(Date.ToString());
            gui_enable_all_buttons();
            Module1.gAtest_flag = 0;
            system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, 105);
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, 105);
            Module1.gRunStat = _run_mode_t._CONNECT_MODE;
            this.BT_RUN_FUOTA_CERTI_TEST.Text = "START TEST";
            GRB_FUOTA_CONFIG.Enabled = true;
            BT_RUN_FUOTA_CERTI_TEST.Enabled = true;
        }

        /// <summary>
        /// Only resets the run state and the script run button's label and image; no general button
        /// enabling is done here.
        /// </summary>
        private void ScriptAutoTestComplete()
        {
            string CurTimeStr = null;
            DateTime Date = new DateTime();
            Date = DateTime.Now;
            CurTimeStr = Module1.get_current_time_mystr(Date.ToString());
            Module1.gAtest_flag = 0;
            Module1.gRunStat = _run_mode_t._CONNECT_MODE;
            this.BT_RUN_MAC_SCRIPT.Text = "RUN";
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 105);
        }

        /// <summary>
        /// Draws a GDI bitmap handle onto myimg, scaled to myimg's full width and height.
        /// </summary>
        private void set_my_img(Image myimg, void* handle)
        {
            // A null handle throws Win32Exception outside the try block, so that exception reaches
            // the caller. Any exception inside the try is discarded.
            if (handle == null) { throw new Win32Exception(); }
            try
            {
                IntPtr gHandle;
                gHandle = new System.IntPtr(handle);
                // Image.FromHbitmap makes its own copy, so the handle is released with
                // DeleteObject once drawing is done.
                using (Image _img = Image.FromHbitmap(gHandle))
                using (Graphics _g = Graphics.FromImage(myimg))
                {
                    _g.DrawImage(_img, 0, 0, myimg.Width, myimg.Height);
                }
                Module1.DeleteObject(handle);
            }catch (Exception){}
        }
    }
}
