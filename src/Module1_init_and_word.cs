/*
 * Resets a large set of shared static fields to fixed starting values, one small Init_ method per
 * field, and starts the Windows Forms UI on its own single-threaded apartment thread. Word is
 * driven through COM interop: each converter opens FnameStr.rtf, saves it as PDF and/or Word
 * document format, quits Word through QuitWord, and then deletes the source .rtf only if every
 * earlier step succeeded. The file also holds an integer-exponent power routine, string helpers
 * that split paths and file names into directory, name and extension, and a syntax check that maps
 * a command string to a numeric status code.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Word;

internal partial class Module1
{
	/// <summary>
	/// Zeroes one shared counter; like every Init_ method here it only assigns a constant, so the
	/// calls can run in any order except where one field copies another, as Init_gHugeVal does.
	/// </summary>
	internal static void Init_gGwSENSTestingPkt()
	{
		gGwSENSTestingPkt = 0;
	}

	internal static void Init_gGwCwTestingPkt()
	{
		gGwCwTestingPkt = 0;
	}

	internal static void Init_gGwFofsTestingPkt()
	{
		gGwFofsTestingPkt = 0;
	}

	internal static void Init_gGwAdjTestingPkt()
	{
		gGwAdjTestingPkt = 0;
	}

	internal static void Init_gGwTxpowTestedPlSize()
	{
		gGwTxpowTestedPlSize = 0;
	}

	internal static void Init_gGwRssiTestedPlSize()
	{
		gGwRssiTestedPlSize = 0;
	}

	internal static void Init_gGwPERTestedPlSize()
	{
		gGwPERTestedPlSize = 0;
	}

	internal static void Init_gGwSENSTestedPlSize()
	{
		gGwSENSTestedPlSize = 0;
	}

	internal static void Init_gGwCwTestedPlSize()
	{
		gGwCwTestedPlSize = 0;
	}

	internal static void Init_gGwAdjTestedPlSize()
	{
		gGwAdjTestedPlSize = 0;
	}

	internal static void Init_gGwFofsTestedPlSize()
	{
		gGwFofsTestedPlSize = 0;
	}

	internal static void Init_gGwTxpowTestingPlSize()
	{
		gGwTxpowTestingPlSize = 0;
	}

	internal static void Init_gGwRssiTestingPlSize()
	{
		gGwRssiTestingPlSize = 0;
	}

	internal static void Init_gGwPERTestingPlSize()
	{
		gGwPERTestingPlSize = 0;
	}

	internal static void Init_gGwSENSTestingPlSize()
	{
		gGwSENSTestingPlSize = 0;
	}

	internal static void Init_gGwCwTestingPlSize()
	{
		gGwCwTestingPlSize = 0;
	}

	internal static void Init_gGwAdjTestingPlSize()
	{
		gGwAdjTestingPlSize = 0;
	}

	internal static void Init_gGwFofsTestingPlSize()
	{
		gGwFofsTestingPlSize = 0;
	}

	/// <summary>
	/// The minimum starts at 10000 and the matching maximum at -10000, so until values are recorded
	/// the stored minimum sits above the stored maximum; the averages start at 0.
	/// </summary>
	internal static void Init_gRssiMinLin()
	{
		gRssiMinLin = 10000f;
	}

	internal static void Init_gRssiMaxLin()
	{
		gRssiMaxLin = -10000f;
	}

	internal static void Init_gRssiAvgLin()
	{
		gRssiAvgLin = 0f;
	}

	internal static void Init_gSnrMinLin()
	{
		gSnrMinLin = 10000f;
	}

	internal static void Init_gSnrMaxLin()
	{
		gSnrMaxLin = -10000f;
	}

	internal static void Init_gSnrAvgLin()
	{
		gSnrAvgLin = 0f;
	}

	/// <summary>
	/// The starting count here is 33 rather than 0; it is set as a literal and not derived from any
	/// other field.
	/// </summary>
	internal static void Init_gNum_cw_inf_fofs()
	{
		gNum_cw_inf_fofs = 33;
	}

	internal static void Init_gAllCertCheckChanging()
	{
		gAllCertCheckChanging = 0;
	}

	internal static void Init_gAllCerti_NodeLevel()
	{
		gAllCerti_NodeLevel = 0;
	}

	internal static void Init_gAllCerti_Title_idx()
	{
		gAllCerti_Title_idx = 0;
	}

	internal static void Init_gAllCerti_NodeIndex()
	{
		gAllCerti_NodeIndex = 0;
	}

	internal static void Init_gAllCerti_Sub_idx()
	{
		gAllCerti_Sub_idx = 0;
	}

	internal static void Init_gAllCertiSelCnt()
	{
		gAllCertiSelCnt = 0;
	}

	internal static void Init_gAllCertiTestingCnt()
	{
		gAllCertiTestingCnt = 0;
	}

	internal static void Init_gAllTestDoneTime()
	{
		gAllTestDoneTime = 0;
	}

	/// <summary>
	/// Clears one selection flag; every CK_ALL_CERTI_ and CERTI_FUOTA_ flag below is likewise reset
	/// to false, with no flag set to true by these methods.
	/// </summary>
	internal static void Init_CK_ALL_CERTI_1_1()
	{
		CK_ALL_CERTI_1_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_2_1_a()
	{
		CK_ALL_CERTI_2_1_a = false;
	}

	internal static void Init_CK_ALL_CERTI_2_1_b()
	{
		CK_ALL_CERTI_2_1_b = false;
	}

	internal static void Init_CK_ALL_CERTI_2_2()
	{
		CK_ALL_CERTI_2_2 = false;
	}

	internal static void Init_CK_ALL_CERTI_2_3()
	{
		CK_ALL_CERTI_2_3 = false;
	}

	internal static void Init_CK_ALL_CERTI_2_4_a()
	{
		CK_ALL_CERTI_2_4_a = false;
	}

	internal static void Init_CK_ALL_CERTI_2_4_b()
	{
		CK_ALL_CERTI_2_4_b = false;
	}

	internal static void Init_CK_ALL_CERTI_3_1_a()
	{
		CK_ALL_CERTI_3_1_a = false;
	}

	internal static void Init_CK_ALL_CERTI_3_1_b()
	{
		CK_ALL_CERTI_3_1_b = false;
	}

	internal static void Init_CK_ALL_CERTI_3_2_a()
	{
		CK_ALL_CERTI_3_2_a = false;
	}

	internal static void Init_CK_ALL_CERTI_3_2_b()
	{
		CK_ALL_CERTI_3_2_b = false;
	}

	internal static void Init_CK_ALL_CERTI_4_1_a_i()
	{
		CK_ALL_CERTI_4_1_a_i = false;
	}

	internal static void Init_CK_ALL_CERTI_4_1_a_ii()
	{
		CK_ALL_CERTI_4_1_a_ii = false;
	}

	internal static void Init_CK_ALL_CERTI_4_1_b()
	{
		CK_ALL_CERTI_4_1_b = false;
	}

	internal static void Init_CK_ALL_CERTI_4_2_a()
	{
		CK_ALL_CERTI_4_2_a = false;
	}

	internal static void Init_CK_ALL_CERTI_4_2_b()
	{
		CK_ALL_CERTI_4_2_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_1()
	{
		CK_ALL_CERTI_5_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_2_a()
	{
		CK_ALL_CERTI_5_2_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_2_b()
	{
		CK_ALL_CERTI_5_2_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_3_a()
	{
		CK_ALL_CERTI_5_3_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_3_b()
	{
		CK_ALL_CERTI_5_3_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_4()
	{
		CK_ALL_CERTI_5_4 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_5()
	{
		CK_ALL_CERTI_5_5 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_6_a()
	{
		CK_ALL_CERTI_5_6_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_6_b()
	{
		CK_ALL_CERTI_5_6_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_7()
	{
		CK_ALL_CERTI_5_7 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_a()
	{
		CK_ALL_CERTI_5_8_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_i_1()
	{
		CK_ALL_CERTI_5_8_b_i_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_i_2()
	{
		CK_ALL_CERTI_5_8_b_i_2 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_1_1()
	{
		CK_ALL_CERTI_5_8_b_ii_1_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_1_2()
	{
		CK_ALL_CERTI_5_8_b_ii_1_2 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_1_3()
	{
		CK_ALL_CERTI_5_8_b_ii_1_3 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_2_1()
	{
		CK_ALL_CERTI_5_8_b_ii_2_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_2_2()
	{
		CK_ALL_CERTI_5_8_b_ii_2_2 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_b_ii_3()
	{
		CK_ALL_CERTI_5_8_b_ii_3 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_c()
	{
		CK_ALL_CERTI_5_8_c = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_d_i()
	{
		CK_ALL_CERTI_5_8_d_i = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_d_ii()
	{
		CK_ALL_CERTI_5_8_d_ii = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_e_i_1()
	{
		CK_ALL_CERTI_5_8_e_i_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_e_i_2()
	{
		CK_ALL_CERTI_5_8_e_i_2 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_8_e_ii_1()
	{
		CK_ALL_CERTI_5_8_e_ii_1 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_9()
	{
		CK_ALL_CERTI_5_9 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_10()
	{
		CK_ALL_CERTI_5_10 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_a()
	{
		CK_ALL_CERTI_5_11_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_b()
	{
		CK_ALL_CERTI_5_11_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_c()
	{
		CK_ALL_CERTI_5_11_c = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_d()
	{
		CK_ALL_CERTI_5_11_d = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_e_i()
	{
		CK_ALL_CERTI_5_11_e_i = false;
	}

	internal static void Init_CK_ALL_CERTI_5_11_e_ii()
	{
		CK_ALL_CERTI_5_11_e_ii = false;
	}

	internal static void Init_CK_ALL_CERTI_5_12_a()
	{
		CK_ALL_CERTI_5_12_a = false;
	}

	internal static void Init_CK_ALL_CERTI_5_12_b()
	{
		CK_ALL_CERTI_5_12_b = false;
	}

	internal static void Init_CK_ALL_CERTI_5_12_c()
	{
		CK_ALL_CERTI_5_12_c = false;
	}

	internal static void Init_CK_ALL_CERTI_5_13()
	{
		CK_ALL_CERTI_5_13 = false;
	}

	internal static void Init_CK_ALL_CERTI_5_14()
	{
		CK_ALL_CERTI_5_14 = false;
	}

	/// <summary>
	/// The FUOTA position indexes, selection and testing counters reset to 0 the same way as the
	/// gAllCerti_ group above.
	/// </summary>
	internal static void Init_gFuotaCerti_NodeLevel()
	{
		gFuotaCerti_NodeLevel = 0;
	}

	internal static void Init_gFuotaCerti_Title_idx()
	{
		gFuotaCerti_Title_idx = 0;
	}

	internal static void Init_gFuotaCerti_NodeIndex()
	{
		gFuotaCerti_NodeIndex = 0;
	}

	internal static void Init_gFuotaCerti_Sub_idx()
	{
		gFuotaCerti_Sub_idx = 0;
	}

	internal static void Init_gFuotaCertiSelCnt()
	{
		gFuotaCertiSelCnt = 0;
	}

	internal static void Init_gFuotaCertiTestingCnt()
	{
		gFuotaCertiTestingCnt = 0;
	}

	internal static void Init_gFuotaRwciTestingCnt()
	{
		gFuotaRwciTestingCnt = 0;
	}

	internal static void Init_gFuotaTestDoneTime()
	{
		gFuotaTestDoneTime = 0;
	}

	internal static void Init_CERTI_FUOTA_01_01_CK()
	{
		CERTI_FUOTA_01_01_CK = false;
	}

	internal static void Init_CERTI_FUOTA_01_02_CK()
	{
		CERTI_FUOTA_01_02_CK = false;
	}

	internal static void Init_CERTI_FUOTA_02_01_CK()
	{
		CERTI_FUOTA_02_01_CK = false;
	}

	internal static void Init_CERTI_FUOTA_02_02_CK()
	{
		CERTI_FUOTA_02_02_CK = false;
	}

	internal static void Init_CERTI_FUOTA_02_03_CK()
	{
		CERTI_FUOTA_02_03_CK = false;
	}

	internal static void Init_CERTI_FUOTA_03_01_CK()
	{
		CERTI_FUOTA_03_01_CK = false;
	}

	internal static void Init_CERTI_FUOTA_03_02_CK()
	{
		CERTI_FUOTA_03_02_CK = false;
	}

	internal static void Init_CERTI_FUOTA_04_01_CK()
	{
		CERTI_FUOTA_04_01_CK = false;
	}

	internal static void Init_CERTI_FUOTA_05_01_CK()
	{
		CERTI_FUOTA_05_01_CK = false;
	}

	internal static void Init_RWC_FUOTA_ITEM_TEST_TIME()
	{
		RWC_FUOTA_ITEM_TEST_TIME = 0;
	}

	internal static void Init_RWC_FUOTA_ITEM_TESTED_TIME()
	{
		RWC_FUOTA_ITEM_TESTED_TIME = 0;
	}

	internal static void Init_RWC_FUOTA_TEST_ITEM()
	{
		RWC_FUOTA_TEST_ITEM = 0;
	}

	internal static void Init_RWC_FUOTA_TESTED_ITEM()
	{
		RWC_FUOTA_TESTED_ITEM = 0;
	}

	/// <summary>
	/// The gFotc_ group starts from mixed defaults, not all zeros: fragment size and count 16,
	/// group 1, interval 0.1 and two fields at 4.2E+07.
	/// </summary>
	internal static void Init_gFotc_FrgSs()
	{
		gFotc_FrgSs = 0;
	}

	internal static void Init_gFotc_FwVer()
	{
		gFotc_FwVer = 0;
	}

	internal static void Init_gFotc_FrgIdx()
	{
		gFotc_FrgIdx = 0;
	}

	internal static void Init_gFotc_FrgSz()
	{
		gFotc_FrgSz = 16;
	}

	internal static void Init_gFotc_FrgAlg()
	{
		gFotc_FrgAlg = 0;
	}

	internal static void Init_gFotc_FrgNb()
	{
		gFotc_FrgNb = 16;
	}

	internal static void Init_gFotc_FrgPad()
	{
		gFotc_FrgPad = 0;
	}

	internal static void Init_gFotc_McGrp()
	{
		gFotc_McGrp = 1;
	}

	internal static void Init_gFotc_McFrq()
	{
		gFotc_McFrq = 868.1;
	}

	internal static void Init_gFotc_McDr()
	{
		gFotc_McDr = 0;
	}

	internal static void Init_gFotc_McIntv()
	{
		gFotc_McIntv = 0.1;
	}

	internal static void Init_gFotc_FrgDes()
	{
		gFotc_FrgDes = 4.2E+07;
	}

	internal static void Init_gFotc_McAdr()
	{
		gFotc_McAdr = 4.2E+07;
	}

	/// <summary>
	/// The gFotr_ fields take exactly the same starting values as the gFotc_ fields above, field by
	/// field.
	/// </summary>
	internal static void Init_gFotr_FrgSs()
	{
		gFotr_FrgSs = 0;
	}

	internal static void Init_gFotr_FwVer()
	{
		gFotr_FwVer = 0;
	}

	internal static void Init_gFotr_FrgIdx()
	{
		gFotr_FrgIdx = 0;
	}

	internal static void Init_gFotr_FrgSz()
	{
		gFotr_FrgSz = 16;
	}

	internal static void Init_gFotr_FrgAlg()
	{
		gFotr_FrgAlg = 0;
	}

	internal static void Init_gFotr_FrgNb()
	{
		gFotr_FrgNb = 16;
	}

	internal static void Init_gFotr_FrgPad()
	{
		gFotr_FrgPad = 0;
	}

	internal static void Init_gFotr_McGrp()
	{
		gFotr_McGrp = 1;
	}

	internal static void Init_gFotr_McFrq()
	{
		gFotr_McFrq = 868.1;
	}

	internal static void Init_gFotr_McDr()
	{
		gFotr_McDr = 0;
	}

	internal static void Init_gFotr_McIntv()
	{
		gFotr_McIntv = 0.1;
	}

	internal static void Init_gFotr_FrgDes()
	{
		gFotr_FrgDes = 4.2E+07;
	}

	internal static void Init_gFotr_McAdr()
	{
		gFotr_McAdr = 4.2E+07;
	}

	/// <summary>
	/// Starting values for the gFotc_..._bk fields; McGrp, McFrq, McDr and McIntv are written as
	/// double literals.
	/// </summary>
	internal static void Init_gFotc_FrgSs_bk()
	{
		gFotc_FrgSs_bk = 0;
	}

	internal static void Init_gFotc_FwVer_bk()
	{
		gFotc_FwVer_bk = 0;
	}

	internal static void Init_gFotc_FrgIdx_bk()
	{
		gFotc_FrgIdx_bk = 0;
	}

	internal static void Init_gFotc_FrgSz_bk()
	{
		gFotc_FrgSz_bk = 16;
	}

	internal static void Init_gFotc_FrgAlg_bk()
	{
		gFotc_FrgAlg_bk = 0;
	}

	internal static void Init_gFotc_FrgNb_bk()
	{
		gFotc_FrgNb_bk = 16;
	}

	internal static void Init_gFotc_FrgPad_bk()
	{
		gFotc_FrgPad_bk = 0;
	}

	internal static void Init_gFotc_McGrp_bk()
	{
		gFotc_McGrp_bk = 1.0;
	}

	internal static void Init_gFotc_McFrq_bk()
	{
		gFotc_McFrq_bk = 868.0;
	}

	internal static void Init_gFotc_McDr_bk()
	{
		gFotc_McDr_bk = 0.0;
	}

	internal static void Init_gFotc_McIntv_bk()
	{
		gFotc_McIntv_bk = 0.1;
	}

	internal static void Init_gFotc_FrgDes_bk()
	{
		gFotc_FrgDes_bk = 4.2E+07;
	}

	internal static void Init_gFotc_McAdr_bk()
	{
		gFotc_McAdr_bk = 4.2E+07;
	}

	/// <summary>
	/// The run state starts idle and the connection state starts at CONNECTING, not at a
	/// disconnected value.
	/// </summary>
	internal static void Init_gRunStat()
	{
		gRunStat = _run_mode_t.RUN_IDLE;
	}

	internal static void Init_gConnectStat()
	{
		gConnectStat = _rwc_con_stat_t.CONNECTING;
	}

	internal static unsafe void Init_hPort()
	{
		// hPort starts at -1 rather than 0.
		hPort = -1;
	}

	/// <summary>
	/// Runs on the thread created in main; EnableVisualStyles and SetCompatibleTextRenderingDefault
	/// must come before the first window is created, since Windows Forms rejects the rendering
	/// default once a window exists. Application.Run blocks until Form1 closes.
	/// </summary>
	internal static void StartNewStaThread()
	{
		System.Windows.Forms.Application.EnableVisualStyles();
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(defaultValue: false);
		System.Windows.Forms.Application.Run(new LoRa.Form1());
	}

	/// <summary>
	/// Returns 0 right after starting the UI thread without joining it; a new Thread is a
	/// foreground thread by default, so the process stays alive while the form runs. The STA
	/// apartment is needed because Windows Forms relies on COM features such as the clipboard and
	/// drag-and-drop.
	/// </summary>
	internal static int main(string[] args)
	{
		Thread thread = null;
		thread = new Thread(StartNewStaThread);
		thread.ApartmentState = ApartmentState.STA;
		thread.Start();
		return 0;
	}

	/// <summary>
	/// Computes _X raised to an integer power by repeated squaring: each set bit of |_Y| multiplies
	/// the result by the current square. For _X = 2, _Y = 5 (binary 101): bit 1 gives 2, _X becomes
	/// 4 then 16, the third bit gives 2 * 16 = 32. A negative _Y inverts at the end, so _Y = -2
	/// gives 1 / 4 = 0.25; _Y = 0 returns 1.0.
	/// </summary>
	internal static double _Pow_int(double _X, int _Y)
	{
		uint num;
		if (_Y < 0)
		{
			// For int.MinValue the negation wraps back to int.MinValue, but the uint cast still
			// yields 2147483648, the correct magnitude.
			num = (uint)(-_Y);
		}
		else
		{
			num = (uint)_Y;
		}
		double num2 = 1.0;
		while (true)
		{
			if ((num & 1u) != 0)
			{
				num2 *= _X;
			}
			num >>= 1;
			if (num == 0)
			{
				double result;
				if (_Y < 0)
				{
					result = 1.0 / num2;
				}
				else
				{
					result = num2;
				}
				return result;
			}
			// Squaring happens only after the zero check, so no extra, unused square is computed
			// on the last round.
			_X *= _X;
		}
	}

	internal static void Init_gVcNo()
	{
		gVcNo = vc_attributes.YesNoMaybe.No;
	}

	internal static void Init_gVcYes()
	{
		gVcYes = vc_attributes.YesNoMaybe.Yes;
	}

	internal static void Init_gVcMaybe()
	{
		gVcMaybe = vc_attributes.YesNoMaybe.Maybe;
	}

	internal static void Init_gVcNoAccess()
	{
		gVcNoAccess = vc_attributes.AccessType.NoAccess;
	}

	internal static void Init_gVcRead()
	{
		gVcRead = vc_attributes.AccessType.Read;
	}

	internal static void Init_gVcWrite()
	{
		gVcWrite = vc_attributes.AccessType.Write;
	}

	internal static void Init_gVcReadWrite()
	{
		gVcReadWrite = vc_attributes.AccessType.ReadWrite;
	}

	/// <summary>
	/// Passes straight through to the Win32 DeleteFileA, which returns nonzero on success and zero
	/// on failure.
	/// </summary>
	internal static unsafe int DeleteFile(sbyte* lpFileName)
	{
		return DeleteFileA(lpFileName);
	}

	internal static void Init_gHuge()
	{
		gHuge = double.PositiveInfinity;
	}

	/// <summary>
	/// Copies gHuge, so Init_gHuge must run first or gHugeVal takes whatever gHuge held before.
	/// </summary>
	internal static void Init_gHugeVal()
	{
		gHugeVal = gHuge;
	}

	/// <summary>
	/// Opens FnameStr.rtf in Word, adds a centered bold footer with a bottom border, the text FOR
	/// OFFICIAL USE ONLY and a PAGE n of m line, then saves under FnameStr as given: type 0 as PDF,
	/// 1 in Word document format, 2 both, and any other value saves nothing.
	/// </summary>
	internal static unsafe void Create_pdf_doc(string FnameStr, int type)
	{
		object result = null;
		object FidDoc = null;
		object Fid_rtfDoc = null;
		object fmtPDF = null;
		object fmt72_DOC = null;
		object fmt16_RTF = null;
		object missing = null;
		object readOnly = null;
		object isVisible = null;
		object endOfDoc = null;
		Microsoft.Office.Interop.Word.Application wordApp = null;
		Microsoft.Office.Interop.Word.Document docExport = null;
		try
		{
			result = FnameStr + ".rtf";
			FidDoc = FnameStr;
			Fid_rtfDoc = FnameStr;
			fmtPDF = WdSaveFormat.wdFormatPDF;
			fmt72_DOC = WdSaveFormat.wdFormatDocument;
			fmt16_RTF = WdSaveFormat.wdFormatRTF;
			missing = Type.Missing;
			readOnly = false;
			isVisible = true;
			endOfDoc = "\\endofdoc";
			// Removes FnameStr.doc before Word starts.
			del_myfile_by_fname(FnameStr + ".doc");
			wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
			try
			{
				// A failed Open is swallowed and leaves docExport null; the formatting steps then
				// fail in their own catches, and the first SaveAs or the window close throws into
				// the outer catch, so the method returns with the .rtf still on disk.
				docExport = wordApp.Documents.Open(ref result, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			}
			catch (Exception)
			{
			}
			// Each formatting step has its own empty catch so that a failure in one, such as a
			// missing footer, does not skip the remaining steps or the save.
			try
			{
				docExport.Activate();
			}
			catch (Exception)
			{
			}
			try
			{
				// Moving to the main document first and then to the current page footer puts the
				// selection in the footer, where the border and the typed text below land.
				docExport.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekMainDocument;
				docExport.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekCurrentPageFooter;
				docExport.ActiveWindow.Selection.Borders[WdBorderType.wdBorderBottom].LineStyle = WdLineStyle.wdLineStyleSingle;
				docExport.ActiveWindow.Selection.Borders[WdBorderType.wdBorderBottom].LineWidth = WdLineWidth.wdLineWidth075pt;
				docExport.ActiveWindow.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
				docExport.ActiveWindow.Selection.Font.Name = "Calibri";
				docExport.ActiveWindow.Selection.Font.Size = 10f;
				docExport.ActiveWindow.Selection.Font.Bold = 1;
				docExport.ActiveWindow.Selection.TypeText("FOR OFFICIAL USE ONLY");
			}
			catch (Exception)
			{
			}
			// Continues typing at the same footer selection, so this line follows the first one;
			// the two fields are inserted at the cursor and show the current page and the page
			// count.
			try
			{
				docExport.ActiveWindow.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
				docExport.ActiveWindow.Selection.Font.Name = "Calibri";
				docExport.ActiveWindow.Selection.Font.Size = 10f;
				docExport.ActiveWindow.Selection.Font.Bold = 1;
				docExport.ActiveWindow.Selection.TypeText("PAGE");
				object field = WdFieldType.wdFieldPage;
				docExport.ActiveWindow.Selection.Fields.Add(docExport.ActiveWindow.Selection.Range, ref field, ref missing, ref missing);
				docExport.ActiveWindow.Selection.TypeText(" of ");
				object fieldNumPages = WdFieldType.wdFieldNumPages;
				docExport.ActiveWindow.Selection.Fields.Add(docExport.ActiveWindow.Selection.Range, ref fieldNumPages, ref missing, ref missing);
			}
			catch (Exception)
			{
			}
			if (type == 0)
			{
				docExport.SaveAs(ref FidDoc, ref fmtPDF, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			}
			else if (type == 1)
			{
				docExport.SaveAs(ref Fid_rtfDoc, ref fmt72_DOC, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			}
			else if (type == 2)
			{
				docExport.SaveAs(ref Fid_rtfDoc, ref fmt72_DOC, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
				// Waits two seconds between the document-format save and the PDF save of the same
				// open document.
				Sleep(2000u);
				docExport.SaveAs(ref FidDoc, ref fmtPDF, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			}
			docExport.ActiveWindow.Close(ref missing, ref missing);
			if (!(docExport is IDisposable value3))
			{
			}
			else
			{
				value3.Dispose();
			}
		}
		catch (Exception)
		{
			// On any failure the finally block still quits Word, but this return skips the .rtf
			// deletion below.
			return;
		}
		finally
		{
			QuitWord(wordApp);
		}
		try
		{
			// Runs only after a successful conversion. Attribute value 32 replaces the file's
			// attributes with the archive flag alone, clearing any read-only flag so that
			// DeleteFile can remove the .rtf.
			sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(FnameStr + ".rtf").ToPointer();
			SetFileAttributesA(ptr, 32u);
			DeleteFile(ptr);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Takes object so callers can pass a null or not-yet-created instance; Quit and
	/// ReleaseComObject sit in separate try blocks so the COM reference is released even when Quit
	/// throws.
	/// </summary>
	private static void QuitWord(object wordApp)
	{
		// Null means Word was never started, for example when creating ApplicationClass threw.
		if (wordApp == null)
		{
			return;
		}
		object missing = Type.Missing;
		try
		{
			((Microsoft.Office.Interop.Word._Application)wordApp).Quit(ref missing, ref missing, ref missing);
		}
		catch (Exception)
		{
		}
		try
		{
			Marshal.ReleaseComObject(wordApp);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Converts FnameStr.rtf to FnameStr.pdf without changing its content, then deletes the .rtf;
	/// any failure returns early, keeps the .rtf and still quits Word through finally.
	/// </summary>
	internal static unsafe void CreatePdf(string FnameStr)
	{
		object wordApp = null;
		try
		{
			wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
			object FidDoc = FnameStr + ".pdf";
			object Fid_rtfDoc = FnameStr + ".rtf";
			object Fid_Doc = FnameStr + ".doc";
			object missing = Type.Missing;
			object fmtPDF = WdSaveFormat.wdFormatPDF;
			object fmt72_DOC = WdSaveFormat.wdFormatDocument;
			object fmt16_RTF = WdSaveFormat.wdFormatRTF;
			object readOnly = false;
			object isVisible = true;
			// Only Fid_rtfDoc, FidDoc and fmtPDF are used by this conversion; the .doc name and
			// other formats are built but not passed to Word.
			Microsoft.Office.Interop.Word.Document doc = ((Microsoft.Office.Interop.Word._Application)wordApp).Documents.Open(ref Fid_rtfDoc, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			((Microsoft.Office.Interop.Word._Document)doc).Activate();
			((Microsoft.Office.Interop.Word._Document)doc).SaveAs(ref FidDoc, ref fmtPDF, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			((Microsoft.Office.Interop.Word._Document)doc).ActiveWindow.Close(ref missing, ref missing);
			if (!(doc is IDisposable value))
			{
			}
			else
			{
				value.Dispose();
			}
		}
		catch (Exception)
		{
			return;
		}
		finally
		{
			QuitWord(wordApp);
		}
		try
		{
			// Reached only when the PDF save and window close did not throw.
			sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(FnameStr + ".rtf").ToPointer();
			SetFileAttributesA(ptr, 32u);
			DeleteFile(ptr);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same steps as CreatePdf, but saves FnameStr.doc in Word document format instead of a PDF.
	/// </summary>
	internal static unsafe void CreateDoc(string FnameStr)
	{
		object wordApp = null;
		try
		{
			wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
			object FidDoc = FnameStr + ".pdf";
			object Fid_rtfDoc = FnameStr + ".rtf";
			object Fid_Doc = FnameStr + ".doc";
			object missing = Type.Missing;
			object fmtPDF = WdSaveFormat.wdFormatPDF;
			object fmt72_DOC = WdSaveFormat.wdFormatDocument;
			object fmt16_RTF = WdSaveFormat.wdFormatRTF;
			object readOnly = false;
			object isVisible = true;
			Microsoft.Office.Interop.Word.Document doc = ((Microsoft.Office.Interop.Word._Application)wordApp).Documents.Open(ref Fid_rtfDoc, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			((Microsoft.Office.Interop.Word._Document)doc).Activate();
			((Microsoft.Office.Interop.Word._Document)doc).SaveAs(ref Fid_Doc, ref fmt72_DOC, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			((Microsoft.Office.Interop.Word._Document)doc).ActiveWindow.Close(ref missing, ref missing);
			// Pauses one second after closing the window and before Word is quit and the .rtf
			// deleted.
			Sleep(1000u);
			if (!(doc is IDisposable value))
			{
			}
			else
			{
				value.Dispose();
			}
		}
		catch (Exception)
		{
			return;
		}
		finally
		{
			QuitWord(wordApp);
		}
		try
		{
			sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(FnameStr + ".rtf").ToPointer();
			SetFileAttributesA(ptr, 32u);
			DeleteFile(ptr);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Integer division rounds down, so 1023 bytes gives 0 and 2047 gives 1; FileInfo.Length throws
	/// when the file does not exist, and nothing here catches it.
	/// </summary>
	internal static int get_file_size_kb(string fname)
	{
		FileInfo fileInfo = null;
		fileInfo = new FileInfo(fname);
		return (int)(fileInfo.Length / 1024);
	}

	/// <summary>
	/// Returns the text after the last tab separator, for example "3\t12:00\treport.txt" gives
	/// "report.txt" and a line with no tab is returned whole; a null string throws inside the try
	/// and yields "".
	/// </summary>
	internal static string find_fname_in_list(string @string)
	{
		string[] array = null;
		string text = null;
		string result;
		try
		{
			array = @string.Split(myStr2CharArr("\t"));
			text = array[array.Length - 1];
			result = text;
			return result;
		}
		catch (Exception)
		{
		}
		result = "";
		return result;
	}

	/// <summary>
	/// Returns the last path component when its text after the final dot matches ext exactly, with
	/// case sensitivity and ext given without a dot: "out/rep.pdf" with "pdf" gives "rep.pdf",
	/// "rep.PDF" gives "". The path split sits outside the try, so a null path still throws to the
	/// caller.
	/// </summary>
	internal static string find_name(string @string, string ext)
	{
		string[] array = null;
		string text = null;
		string[] array2 = null;
		array = @string.Split(myStr2CharArr("\\/"));
		text = array[array.Length - 1];
		array2 = text.Split(myStr2CharArr("."));
		string result;
		try
		{
			if (!array2[array2.Length - 1].Equals(ext))
			{
				result = "";
			}
			else
			{
				result = text;
			}
			return result;
		}
		catch (Exception)
		{
		}
		result = "";
		return result;
	}

	/// <summary>
	/// Returns the text after the last dot of the last path component: "a/b.tar.gz" gives "gz", a
	/// name with no dot comes back whole and a trailing dot gives "".
	/// </summary>
	internal static string find_ext(string @string)
	{
		string[] array = null;
		string text = null;
		string[] array2 = null;
		array = @string.Split(myStr2CharArr("\\/"));
		text = array[array.Length - 1];
		array2 = text.Split(myStr2CharArr("."));
		return array2[array2.Length - 1];
	}

	/// <summary>
	/// Strips the last extension only when it is exactly "prj" or "ini", and leaves other names
	/// untouched. "C:\\x\\proj.v2.prj" splits into proj, v2, prj; with num = 1 the loop joins the
	/// first two as "proj.v2". "log.txt" keeps num = 0 and rebuilds "log.txt".
	/// </summary>
	internal static string get_only_filename(string full_path_file_name)
	{
		string[] array = null;
		string text = null;
		string[] array2 = null;
		string text2 = null;
		array = full_path_file_name.Split(myStr2CharArr("\\/"));
		text = array[array.Length - 1];
		array2 = text.Split(myStr2CharArr("."));
		int num = 0;
		if (array2[array2.Length - 1].Equals("prj") || array2[array2.Length - 1].Equals("ini"))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		string result;
		if (array2.Length > 1)
		{
			text2 = "";
			int num2 = 0;
			while (num2 < array2.Length - num)
			{
				checked
				{
					text2 = text2 + array2[num2];
					// The dot is added only between kept parts, so no trailing dot is left after
					// the last one.
					if (num2 < array2.Length - 1 - num)
					{
						text2 += ".";
					}
					num2++;
				}
			}
			result = text2;
		}
		else
		{
			result = text;
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the directory with a backslash after every component, so forward slashes come out
	/// as backslashes, then appends the file name with a final ".prj" removed; unlike
	/// get_only_filename, ".ini" is kept. "C:/w/p.prj" gives "C:\\w\\p", and a bare "p.prj" gives
	/// "p".
	/// </summary>
	internal static string find_prj_path(string full_path_file_name)
	{
		string[] array = null;
		string text = null;
		string[] array2 = null;
		string text2 = "";
		array = null;
		text = "";
		array2 = null;
		array = full_path_file_name.Split(myStr2CharArr("\\/"));
		checked
		{
			int num = array.Length - 2;
			for (int i = 0; i <= num; i++)
			{
				text = text + array[i] + "\\";
			}
			int num2 = 0;
			array2 = array[array.Length - 1].Split(myStr2CharArr("."));
			num2 = ((!array2[array2.Length - 1].Equals("prj")) ? 0 : 1);
			string value;
			if (array2.Length > 1)
			{
				int num3 = array2.Length - num2 - 1;
				for (int i = 0; i <= num3; i++)
				{
					text2 = text2 + array2[i];
					if (i < array2.Length - 1 - num2)
					{
						text2 += ".";
					}
				}
				value = text + text2;
			}
			else
			{
				value = text + array2[array2.Length - 1];
			}
			return value;
		}
	}

	/// <summary>
	/// Returns the parent directory joined with backslashes and no trailing separator:
	/// "C:\\a\\b\\f.ini" gives "C:\\a\\b". A single-component path gives "", and a leading
	/// separator leaves an empty first part, so "/x/y" gives "\\x".
	/// </summary>
	internal static string mother_path(string full_path_prj_ini)
	{
		string text = null;
		string[] array = null;
		text = "";
		int num = 0;
		array = full_path_prj_ini.Split(myStr2CharArr("\\/"));
		if (array.Length > 1)
		{
			checked
			{
				int num2 = array.Length - 1 - 1;
				for (int i = 0; i <= num2; i++)
				{
					text = text + ((i == 0) ? array[i] : "\\" + array[i]);
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Returns 0 only for the extensions "ini" or "INI"; mixed case such as "Ini" gives -1.
	/// </summary>
	internal static int find_valid_ini(string fname)
	{
		int result;
		if (!find_ext(fname).Equals("ini") && !find_ext(fname).Equals("INI"))
		{
			result = -1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Maps a command to a status code: 0 for an empty string or an accepted command, 3, 5, 8, 10
	/// or 1 by command family when the argument after the last space is empty or missing, and -1
	/// when no known keyword appears.
	/// </summary>
	internal static int verify_rwc_cmd(string cmd)
	{
		string[] array = null;
		int result;
		if (cmd.Length == 0)
		{
			result = 0;
		}
		else
		{
			array = cmd.Split(myStr2CharArr(" "));
			// Keywords are matched as substrings anywhere in cmd and in this order, so a command
			// holding both "CONF:" and "READ:" is judged by the first rule. Here an argument is
			// required: "CONF:X" has one part and gives 3, "CONF:X " ends with an empty part and
			// also gives 3.
			if (cmd.Contains("CONF:") || cmd.Contains("*SAVE") || cmd.Contains("START_FOR"))
			{
				result = ((array.Length < 2) ? 3 : (array[array.Length - 1].Equals("") ? 3 : 0));
			}
			else if (cmd.Contains("READ:") || cmd.Contains("END_FOR") || cmd.Contains("#"))
			{
				// These commands need no argument; only a trailing space, which leaves an empty
				// last part, gives 5.
				result = ((array.Length < 1) ? 8 : (array[array.Length - 1].Equals("") ? 5 : 0));
			}
			else if (cmd.Contains("EXEC:") || cmd.Contains("*IDN?") || cmd.Contains("*SERIAL?"))
			{
				result = ((array.Length >= 1) ? (array[array.Length - 1].Equals("") ? 10 : 0) : 10);
			}
			else if (cmd.Contains("SLEEP"))
			{
				// "SLEEP 100" splits into two parts and passes with 0, while "SLEEP" and "SLEEP "
				// both give 1.
				result = ((array.Length < 2) ? 1 : (array[array.Length - 1].Equals("") ? 1 : 0));
			}
			else
			{
				result = -1;
			}
		}
		return result;
	}
}
