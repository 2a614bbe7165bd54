using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // Mono's collector (SGen, arm64) misses the last 512-byte card of a large object when it looks in old
        // objects for references to new ones: the window's last fields (its worker threads) then point to moved
        // objects. Plain bytes at the end keep every reference out of that card.
        internal gc_tail_t gc_tail;

        // files of the DUT folder with the given extensions into a list, and their number
        private void list_dut_files(ListBox LST, Label LB_NUM, string dut_path, params string[] exts)
        {
            LST.Items.Clear();
            if (Directory.Exists(dut_path))
            {
                foreach (string fname in Directory.GetFiles(dut_path).Where(f => exts.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f))
                {
                    LST.Items.Add(Path.GetFileName(fname));
                }
            }
            LB_NUM.Text = LST.Items.Count.ToString();
        }

        // screen captures (*.bmp) of the DUT folder
        private void update_bmp_list(string dut_path)
        {
            list_dut_files(LST_CAPT_BMP, LB_CAPT_BMP_NUM, dut_path, ".bmp");
        }

        // the reports (*.doc, *.pdf made from the *.rtf summary) of the DUT folder
        private void update_report_list(string dut_path)
        {
            list_dut_files(LST_REPORT, LB_LST_REPORT_NUM, dut_path, ".doc", ".pdf");
        }

        private void Clear_dut_perf_test_time()
        {
            Module1.gPerfPerDoneTime = 0;
            Module1.gPerfLbtDoneTime = 0;
            Module1.gPerfNonRegDoneTime = 0;
            Module1.gPerfPerElapsedTime = 0;
            Module1.gPerfLbtElapsedTime = 0;
            Module1.gPerfNonRegElapsedTime = 0;
            PrjData.PerfPerElasedTime = Module1.change_sec2str(0);
            PrjData.PerfLbtElasedTime = Module1.change_sec2str(0);
            PrjData.PerfNonRegElasedTime = Module1.change_sec2str(0);
        }

        // no perf results for a new or newly opened DUT: the tested memory holds the current parameters only
        private void init_perf_per_test_mem()
        {
            Module1.gPerfTestingImemCnt = 0;
            Module1.gPerfTested = (perf_item[])Module1.gPerfTesting.Clone();
        }

        // the values of controls in one INI section, by control name
        private void save_ctrl_values(myini.INI ini, string sec, params Control[] ctrls)
        {
            foreach (Control c in ctrls)
            {
                if (c is NumericUpDown)
                    ini.writeINI(sec, c.Name, ((NumericUpDown)c).Value.ToString(CultureInfo.InvariantCulture));
                else if (c is ComboBox)
                    ini.writeINI(sec, c.Name, ((ComboBox)c).SelectedIndex);
                else if (c is CheckBox)
                    ini.writeINI(sec, c.Name, ((CheckBox)c).Checked ? 1 : 0);
                else
                    ini.writeINI(sec, c.Name, c.Text);
            }
        }

        private void open_ctrl_values(myini.INI ini, string sec, params Control[] ctrls)
        {
            foreach (Control c in ctrls)
            {
                string val = ini.readINI(sec, c.Name, "");
                if (val.Length == 0)
                    continue;
                if (c is NumericUpDown)
                    ((NumericUpDown)c).Value = decimal.Parse(val, CultureInfo.InvariantCulture);
                else if (c is ComboBox)
                    set_cb_idx((ComboBox)c, int.Parse(val));
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = val.Equals("1");
                else
                    c.Text = val;
            }
        }

        // project INI: DUT list and the DUT opened last
        private void open_ini_prj(string fname)
        {
            myini.INI ini = new myini.INI(fname);
            int num_dut = (int)ini.readINI("PRJ_INFO", "NUM_DUT", 0);

            CB_DUT_LIST.Items.Clear();
            for (int i = 0; i < num_dut; i++)
            {
                string dut = ini.readINI("DUT_LIST", "DUT_" + i, "");
                if (File.Exists(PrjData.PrjPath + "\\" + dut + ".ini"))
                {
                    CB_DUT_LIST.Items.Add(dut);
                }
            }
            PrjData.num_dut = CB_DUT_LIST.Items.Count;
            PrjData.DutName = ini.readINI("PRJ_INFO", "CUR_DUT", "NONE");
            Module1.gDemoPrjFlag = (int)ini.readINI("PRJ_INFO", "DEMO", 0);
        }

        private void save_ini_prj(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            ini.writeINI("PRJ_INFO", "PRJ_NAME", PrjData.PrjName);
            ini.writeINI("PRJ_INFO", "CUR_DUT", PrjData.DutName);
            ini.writeINI("PRJ_INFO", "NUM_DUT", CB_DUT_LIST.Items.Count);
            ini.writeINI("PRJ_INFO", "DEMO", Module1.gDemoPrjFlag);
            for (int i = 0; i < CB_DUT_LIST.Items.Count; i++)
            {
                ini.writeINI("DUT_LIST", "DUT_" + i, CB_DUT_LIST.Items[i].ToString());
            }
            ini.saveINI();
        }

        // test dates and times of the DUT (PrjData ...Date / ...Time fields)
        private FieldInfo[] dut_date_fields()
        {
            return typeof(_prj_data_t).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.Name.EndsWith("Date") || f.Name.EndsWith("Time")).ToArray();
        }

        private Control[] dut_ini_ctrls()
        {
            return new Control[] { CB_RWC5020_MODE, CB_LORA_REGION, CB_LORAWAN_VER, CB_CFG_CLASS, CB_OTAA_ABP, CB_AS_CH_MODE, NUM_AS_FREQ_OFS, CB_CN_CH_PLAN, CB_OPERATOR };
        }

        // DUT INI: type, region, version, class, operator and channel plan of the DUT, its test dates;
        // the Param INI (DUT folder) gets the protocol, NST, FUOTA and perf parameters.
        // mode 1: the DUT was just created from the controls, which hold its values already
        private void open_ini_dut(int mode)
        {
            if (mode == 1)
            {
                return;
            }
            myini.INI ini = new myini.INI(PrjData.DutIniName);

            open_ctrl_values(ini, "DUT_CFG", dut_ini_ctrls());
            set_dut_cfg_labels();
            // operators of the region, then the DUT's
            setup_operator_ato_region_version();
            open_ctrl_values(ini, "DUT_CFG", CB_OPERATOR);
            LB_CFG_LORA_OP.Text = CB_OPERATOR.Text;
            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
            LB_CN_AS_CH_PLAN.Text = LB_CFG_REGION.Text.Contains("AS") ? CB_AS_CH_MODE.Text : CB_CN_CH_PLAN.Text;
            foreach (FieldInfo f in dut_date_fields())
            {
                f.SetValue(PrjData, ini.readINI("TEST_DATE", f.Name, (string)f.GetValue(PrjData)));
            }

            Module1.gPrvDevTypeIdx = Module1.gLinkDutTypeIdx = Module1.gPerfDutTypeIdx = Module1.gFuncDutTypeIdx
                = Module1.gLORA_PERF_DUT_TYPE = CB_RWC5020_MODE.SelectedIndex;
            Module1.gPerfTestedRegion = Module1.gLORA_PERF_ED_REGION = Module1.gPrvRegionIdx = Module1.gLinkRegionIdx
                = Module1.gPerfRegionIdx = Module1.gFuncRegionIdx = CB_LORA_REGION.SelectedIndex;

            set_op_params_vis_in_cfg_win();
            change_params_ato_lora_ver();
            act_tester_mode_ato_sel();
            set_lora_region_ato_cb();
            set_default_rx2_freq_dr_ato_region_in_cfg_win();

            open_ini_prot_params();
            open_ini_nst();
            open_fuota_params_ini();
            open_ctrl_values(new myini.INI(PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "Param.ini"), "PERF_PARAMS", perf_ini_ctrls());
            update_ch_list_ato_region_in_cfg_win();
            init_cert_test_condition();
        }

        private void save_ini_dut(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            save_ctrl_values(ini, "DUT_CFG", dut_ini_ctrls());
            foreach (FieldInfo f in dut_date_fields())
            {
                ini.writeINI("TEST_DATE", f.Name, (string)f.GetValue(PrjData));
            }
            ini.saveINI();

            save_ini_prot_params();
            save_ini_nst();
            save_fuota_params_ini();
            save_ini_perf_parm();
        }

        // perf-tab parameters kept with the DUT
        private Control[] perf_ini_ctrls()
        {
            return new Control[] { NUM_PERF_CH_MASK, NUM_PERF_RX2_FREQ, CB_PERF_TXPOW_DR, CB_PERF_TXPOW_MODE, CB_ERR_CHK_METHOD, NUM_PERF_TXPOW_PKT,
                NUM_PERF_USER_PATH_LOSS, NUM_PERF_SENS_POW_STEP, NUM_PERF_SENS_POW_REPEAT_NUMBER,
                NUM_PERF_SENS_POW_START_DR0, NUM_PERF_SENS_POW_START_DR1, NUM_PERF_SENS_POW_START_DR2, NUM_PERF_SENS_POW_START_DR3,
                NUM_PERF_SENS_POW_START_DR4, NUM_PERF_SENS_POW_START_DR5, NUM_PERF_SENS_POW_START_DR6, NUM_PERF_SENS_POW_START_DR7 };
        }

        private void save_ini_perf_parm()
        {
            if (PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            myini.INI ini = new myini.INI(PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "Param.ini");
            save_ctrl_values(ini, "PERF_PARAMS", perf_ini_ctrls());
            ini.saveINI();
        }

        // recent projects of the util INI into the project list menu
        private void update_last_prj_list(string fname)
        {
            myini.INI ini = new myini.INI(fname);

            projectListToolStripMenuItem1.DropDownItems.Clear();
            for (int i = 0; i < 7; i++)
            {
                string prj = ini.readINI("LAST_PRJ", "PRJ_" + i, "");
                if (prj.Length > 0 && !prj.Equals(".\\"))
                {
                    ToolStripMenuItem tss = new ToolStripMenuItem(prj);
                    tss.Click += new System.EventHandler(this.BT_OPEN_PRJ_Click);
                    projectListToolStripMenuItem1.DropDownItems.Add(tss);
                }
            }
        }

        // the window as a bitmap in the DUT folder, named by time or by the user
        private void BT_SCR_CAPT_Click(object sender, EventArgs e)
        {
            string name = "SCR_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".bmp";
            string fname = PrjData.DutPath + "\\" + name;

            if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("Make or open a DUT first!");
                return;
            }
            if (!CB_WITHOUT_NAME.Checked)
            {
                SaveFileDialog_ScrCapt.Filter = "Bitmap file|*.bmp";
                SaveFileDialog_ScrCapt.InitialDirectory = PrjData.DutPath;
                SaveFileDialog_ScrCapt.FileName = name;
                if (SaveFileDialog_ScrCapt.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fname = SaveFileDialog_ScrCapt.FileName;
                name = Path.GetFileName(fname);
                Application.DoEvents();     // the window repainted where the dialog was, before the screen is copied
            }
            using (Bitmap bmp = new Bitmap(Width, Height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (FileStream fs = File.Create(fname))
            {
                g.CopyFromScreen(Location, Point.Empty, Size);     // what the screen shows: Mono's DrawToBitmap draws no controls
                bmp.Save(fs, ImageFormat.Bmp);
            }
            update_bmp_list(PrjData.DutPath);
            LST_CAPT_BMP.SelectedIndex = LST_CAPT_BMP.Items.IndexOf(name);
        }

        private void Clear_cert_test_time_4_new_dut()
        {
            Module1.gEuTestDoneTime = 0;
            Module1.gUsTestDoneTime = 0;
            Module1.gAsTestDoneTime = 0;
            Module1.gKrTestDoneTime = 0;
            Module1.gInTestDoneTime = 0;
            Module1.gSkTestDoneTime = 0;
            Module1.gAllTestDoneTime = 0;
            Module1.gFuotaTestDoneTime = 0;
            PrjData.EuElapsedTime = PrjData.UsElapsedTime = PrjData.AsElapsedTime = PrjData.KrElapsedTime = Module1.change_sec2str(0);
            PrjData.InElapsedTime = PrjData.SkElapsedTime = PrjData.AllElapsedTime = PrjData.FotcElapsedTime = Module1.change_sec2str(0);
        }

        // cert trees coloured by the verdicts of the open DUT (none for a new DUT)
        private void init_cert_test_condition()
        {
            for (int i = 0; i < 8; i++)
            {
                set_certi_tested_tree_color((TreeView)cert_ctl((_Certi_t)i)[0]);
            }
        }

        // channel-verify (vary) frequency of each region: a channel of its 8-channel plan
        private void load_default_vary_freq()
        {
            Module1.gCH_VERI_FREQ_EU8 = 867.1f;
            Module1.gCH_VERI_FREQ_EU4 = 433.975f;
            Module1.gCH_VERI_FREQ_KR = 922.9f;
            Module1.gCH_VERI_FREQ_SKT = 922.9f;
            Module1.gCH_VERI_FREQ_IN = 865.985f;
            Module1.gCH_VERI_FREQ_RU = 864.5f;
            Module1.gCH_VERI_FREQ_KZ = 865.9f;
            Module1.gCH_VERI_FREQ_IL = 917.7f;
            save_ch_vary_as923_ato_bandmode();
            load_variable_freq_in_cfg_win();
            update_ch_list_ato_region_in_cfg_win();
        }

        // AS923 vary channel of the band mode: 922.2 MHz of AS923-1 moved by the band offset
        private void save_ch_vary_as923_ato_bandmode()
        {
            Module1.gCH_VERI_FREQ_AS = (float)(922.2 + (double)NUM_AS_FREQ_OFS.Value);
        }

        private void update_ch_vary_as923_ato_bandmode()
        {
            NUM_CH_VERI_FREQ.Value = (decimal)Module1.gCH_VERI_FREQ_AS;
        }

        private void set_as_band_mode()
        {
            Module1.gAsChMd = CB_AS_CH_MODE.SelectedIndex;
            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
            update_ch_vary_as923_ato_bandmode();
            update_ch_list_as923();
        }

        private void set_cn_ch_plan()
        {
            Module1.gCnChPlan = CB_CN_CH_PLAN.SelectedIndex;
            setup_rf_ch_grp();
            update_ch_list_cn470();
        }

        private void setup_china_ch_mode_group_list_ato_op_in_cfg_win()
        {
            LB_CFG_LORA_OP.Text = CB_OPERATOR.Text;
            if (LB_CFG_REGION.Text.Contains("CN"))
            {
                setup_rf_ch_grp();
            }
        }

        // CN470 plan: -1 for the 96-channel plan of LoRaWAN 1.0.2/1.0.3 (and ICA), else 20M_A, 20M_B, 26M_A, 26M_B
        private int cn_plan()
        {
            if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3") || !LB_CFG_LORA_OP.Text.Contains("LoRa"))
            {
                return -1;
            }
            return CB_CN_CH_PLAN.SelectedIndex;
        }

        // channel groups of 8 channels: US915 / AU915 sub-bands, CN470 groups of the plan
        private void setup_rf_ch_grp()
        {
            int num_grp = 8, sel = Module1.gUsChGrpA;

            LB_CFG_LORA_OP.Text = CB_OPERATOR.Text;
            if (LB_CFG_REGION.Text.Contains("AU"))
            {
                sel = Module1.gAuChGrpA;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                num_grp = new int[] { 12, 8, 8, 6, 6 }[cn_plan() + 1];
                sel = new int[] { Module1.gCnChGrpIca, Module1.gCnChGrp20A, Module1.gCnChGrp20B, Module1.gCnChGrp26A, Module1.gCnChGrp26B }[cn_plan() + 1];
            }
            else if (!LB_CFG_REGION.Text.Contains("US"))
            {
                return;
            }
            Module1.gSetting_Ch_Group = 1;
            CB_RF_CHGRP.Items.Clear();
            for (int i = 1; i <= num_grp; i++)
            {
                CB_RF_CHGRP.Items.Add(i.ToString());
            }
            set_cb_idx(CB_RF_CHGRP, sel);
            Module1.gSetting_Ch_Group = 0;
        }

        private void set_default_rx2_freq_dr_ato_region_in_cfg_win()
        {
            int r = CB_LORA_REGION.SelectedIndex;
            double[] cn_rx2 = { 505.3, 485.3, 486.9, 492.5, 502.5 };

            if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                set_gw_dr_list(r);
            }
            else
            {
                set_edt_dr_list(r, Module1.region_ul_dr_num[r], Module1.region_dr(r).Length, Module1.region_bcn_dr[r], 0, Module1.region_rx2_dr[r]);
            }
            NUM_CFG_RX2_FREQ.Value = (decimal)(LB_CFG_REGION.Text.Contains("CN") ? cn_rx2[cn_plan() + 1]
                : Module1.region_rx2_freq[r] + (LB_CFG_REGION.Text.Contains("AS") ? (double)NUM_AS_FREQ_OFS.Value : 0));
            save_rx2_freq_to_mem_in_perftab();
            save_rx2_dr_to_mem_in_linktab();
        }

        // gateway-test ABP channel grids: channel number and frequency of the channels on in the mask,
        // taken from the region's UL / DL channel tables
        private void init_gwt_abp_ul_dl_ch_list_in_cfg_win(int ch_mask)
        {
            DataGridView[] grid = { DGRID_GW_UL_CH_LIST, DGRID_GW_DL_CH_LIST };
            RichTextBox[] rtb = { RTB_UL_CH_LISTUP, RTB_DL_CH_LISTUP };

            update_ch_list_ato_region_in_cfg_win();
            for (int g = 0; g < 2; g++)
            {
                grid[g].Rows.Clear();
                for (int i = 0; i < rtb[g].Lines.Length; i++)
                {
                    string[] word = rtb[g].Lines[i].Split(' ');
                    if (((ch_mask >> i) & 1) != 0 && word.Length > 2)
                    {
                        grid[g].Rows.Add(word[1], word[2]);
                    }
                }
            }
        }

        // the UL / DL channel tables of the config window, one "CH nn freq MHz" line per channel (the
        // frequency is the 3rd word); channels on in the channel mask highlighted, the vary channel in blue
        private void write_ch_list(int[] ch, double[] ul, double[] dl, int vary_idx)
        {
            RichTextBox[] rtb = { RTB_UL_CH_LISTUP, RTB_DL_CH_LISTUP };
            double[][] freq = { ul, dl };

            for (int r = 0; r < 2; r++)
            {
                rtb[r].Clear();
                for (int i = 0; i < ch.Length; i++)
                {
                    bool on = (((int)NUM_PERF_CH_MASK.Value >> i) & 1) != 0;
                    rtb[r].SelectionStart = rtb[r].TextLength;
                    if (i == vary_idx)
                    {
                        if (on) make_linefont_impactblue(rtb[r]); else make_linefont_blue(rtb[r]);
                    }
                    else
                    {
                        if (on) make_linefont_impact(rtb[r]); else make_linefont_unimpact(rtb[r]);
                    }
                    rtb[r].SelectedText = "CH " + ch[i].ToString("D2") + " " + freq[r][i].ToString("F4", CultureInfo.InvariantCulture) + " MHz\n";
                }
            }
        }

        // fixed channels with RX1 on the uplink channel, the vary channel at vary_idx
        private void write_fixed_ch_list(int vary_idx, double vary, params double[] ul)
        {
            ul[vary_idx] = vary;
            write_ch_list(Enumerable.Range(0, ul.Length).ToArray(), ul, ul, vary_idx);
        }

        // US915 / AU915 sub-band: eight 125 kHz channels and one 500 kHz channel, RX1 on 923.3 + 0.6 (n mod 8)
        private void write_us_au_ch_list(double f125, double f500)
        {
            int g = Math.Max(CB_RF_CHGRP.SelectedIndex, 0);
            int[] ch = Enumerable.Range(8 * g, 8).Concat(new int[] { 64 + g }).ToArray();

            write_ch_list(ch, ch.Select(n => (n < 64) ? f125 + 0.2 * n : f500 + 1.6 * g).ToArray(), ch.Select(n => 923.3 + 0.6 * (n % 8)).ToArray(), -1);
        }

        private void update_ch_list_eu868()
        {
            write_fixed_ch_list(3, Module1.gCH_VERI_FREQ_EU8, 868.1, 868.3, 868.5, 0, 867.3, 867.5, 867.7, 867.9);
        }

        private void update_ch_list_eu433()
        {
            write_fixed_ch_list(4, Module1.gCH_VERI_FREQ_EU4, 433.175, 433.375, 433.575, 433.775, 0, 434.175, 434.375, 434.575);
        }

        private void update_ch_list_us915()
        {
            write_us_au_ch_list(902.3, 903.0);
        }

        private void update_ch_list_au915()
        {
            write_us_au_ch_list(915.2, 915.9);
        }

        private void update_ch_list_as923()
        {
            double ofs = (double)NUM_AS_FREQ_OFS.Value;
            write_fixed_ch_list(2, Module1.gCH_VERI_FREQ_AS, new double[] { 923.2, 923.4, 0, 922.4, 922.6, 922.8, 923.0, 922.0 }.Select(f => f + ofs).ToArray());
        }

        private void update_ch_list_kr920()
        {
            write_fixed_ch_list(4, CB_OPERATOR.Text.Contains("SKT") ? Module1.gCH_VERI_FREQ_SKT : Module1.gCH_VERI_FREQ_KR, 922.1, 922.3, 922.5, 922.7, 0, 923.1, 923.3, 921.9);
        }

        // CN470 group: 96-channel plan (RX1 500.3 + 0.2 (n mod 48)), 20 MHz plans A/B (RX1 on the uplink
        // channel), 26 MHz plans A/B (RX1 490.1 / 500.1 + 0.2 (n mod 24))
        private void update_ch_list_cn470()
        {
            int p = cn_plan();
            int[] ch = Enumerable.Range(8 * Math.Max(CB_RF_CHGRP.SelectedIndex, 0), 8).ToArray();
            Func<int, double> ul = n => 470.3 + 0.2 * n, dl = n => 500.3 + 0.2 * (n % 48);

            if (p == 0 || p == 1)
            {
                ul = dl = n => ((n < 32) ? new double[] { 470.3, 476.9 }[p] : new double[] { 497.1, 490.5 }[p]) + 0.2 * n;
            }
            else if (p > 1)
            {
                ul = n => new double[] { 470.3, 480.3 }[p - 2] + 0.2 * n;
                dl = n => new double[] { 490.1, 500.1 }[p - 2] + 0.2 * (n % 24);
            }
            write_ch_list(ch, ch.Select(ul).ToArray(), ch.Select(dl).ToArray(), -1);
        }

        private void update_ch_list_in865()
        {
            write_fixed_ch_list(2, Module1.gCH_VERI_FREQ_IN, 865.0625, 865.4025, 0, 866.185, 866.385, 866.585, 866.785);
        }

        private void update_ch_list_ru864()
        {
            write_fixed_ch_list(4, Module1.gCH_VERI_FREQ_RU, 868.9, 869.1, 864.1, 864.3, 0, 864.7, 864.9, 868.7);
        }

        private void update_ch_list_kz865()
        {
            write_fixed_ch_list(4, Module1.gCH_VERI_FREQ_KZ, 865.1, 865.3, 865.5, 865.7, 0, 866.1, 866.3, 866.5);
        }

        private void update_ch_list_il917()
        {
            write_fixed_ch_list(4, Module1.gCH_VERI_FREQ_IL, 916.9, 917.1, 917.3, 917.5, 0, 917.9, 918.1, 918.3);
        }

        // the first num_dr data rates of the region; sel_idx selected
        private void setup_region_edt_dr(ComboBox CB, int region, int num_dr, int sel_idx)
        {
            CB.Items.Clear();
            CB.Items.AddRange(Module1.region_dr(region).Take(num_dr).ToArray());
            set_cb_idx(CB, sel_idx);
        }

        // gateway test: uplink data rates (mode 0) or downlink data rates (mode 1, RX2 default selected) of the region
        private void setup_region_gw_dr(ComboBox CB, int region, int mode)
        {
            string[] dr = Module1.region_dr(region);
            int n = Module1.region_ul_dr_num[region];

            CB.Items.Clear();
            CB.Items.AddRange((mode == 0) ? dr.Take(n).ToArray() : (n < dr.Length) ? dr.Skip(n).ToArray() : dr);
            set_cb_idx(CB, (mode == 0 || n < dr.Length) ? 0 : Module1.region_rx2_dr[region]);
        }

        private int get_current_ul_dr_index()
        {
            return new int[] { Module1.gUplinkDrIdx_EU8, Module1.gUplinkDrIdx_EU4, Module1.gUplinkDrIdx_US, Module1.gUplinkDrIdx_CN,
                Module1.gUplinkDrIdx_AU, Module1.gUplinkDrIdx_KR, Module1.gUplinkDrIdx_AS, Module1.gUplinkDrIdx_IN,
                Module1.gUplinkDrIdx_RU, Module1.gUplinkDrIdx_KZ, Module1.gUplinkDrIdx_IL }[Math.Max(CB_LORA_REGION.SelectedIndex, 0)];
        }

        private void save_rx2_dr_to_mem_in_linktab()
        {
            Module1.gCfgRx2Dr = CB_CFG_RX2_DR.SelectedIndex;
            LB_RF_CH_INFO_RX2_DR.Text = CB_CFG_RX2_DR.Text;
        }

        private void save_rx2_freq_to_mem_in_perftab()
        {
            LB_RF_CH_INFO_RX2_FREQ.Text = NUM_CFG_RX2_FREQ.Value.ToString("F3", CultureInfo.InvariantCulture);
        }
    }
}

internal unsafe struct gc_tail_t
{
    fixed byte b[512];
}

internal partial class Module1
{
    // LoRaWAN Regional Parameters by region index (EU_868, EU_433, US_915, CN_470, AU_915, KR_920, AS_923, IN_865,
    // RU_864, KZ_865, IL_917): number of uplink DRs, RX2 frequency, RX2 and beacon DR as index in region_dr
    internal static readonly int[] region_ul_dr_num = { 8, 8, 5, 6, 7, 6, 8, 7, 8, 8, 8 };
    internal static readonly double[] region_rx2_freq = { 869.525, 434.665, 923.3, 505.3, 923.3, 921.9, 923.2, 866.55, 869.1, 865.1, 919.1 };
    internal static readonly int[] region_rx2_dr = { 0, 0, 5, 0, 7, 0, 2, 2, 0, 0, 0 };
    internal static readonly int[] region_bcn_dr = { 3, 3, 5, 2, 7, 3, 3, 4, 3, 3, 3 };

    static string[] dr_names(int dr0, int sf0, int n, string bw)
    {
        return Enumerable.Range(0, n).Select(i => "DR" + (dr0 + i) + "_SF" + (sf0 - i) + "BW" + bw).ToArray();
    }

    // data rate names of the region, e.g. DR6_SF7BW250, DR7_FSK
    internal static string[] region_dr(int region)
    {
        string[] bw125 = dr_names(0, 12, 6, "125");

        switch (region)
        {
            case 2: return dr_names(0, 10, 4, "125").Concat(new string[] { "DR4_SF8BW500" }).Concat(dr_names(8, 12, 6, "500")).ToArray();
            case 4: return bw125.Concat(new string[] { "DR6_SF8BW500" }).Concat(dr_names(8, 12, 6, "500")).ToArray();
            case 3: case 5: return bw125;
            case 7: return bw125.Concat(new string[] { "DR7_FSK" }).ToArray();
            default: return bw125.Concat(new string[] { "DR6_SF7BW250", "DR7_FSK" }).ToArray();
        }
    }

    // LinkADR channel mask for a 250 kHz or FSK data rate: those run on the three default channels only
    internal static void set_mac_linkadr_ch_mask(string dr_text, NumericUpDown ch_mask)
    {
        if (dr_text.Contains("250") || dr_text.Contains("FSK"))
        {
            ch_mask.Value = (int)ch_mask.Value & 0x7;
        }
    }
}
