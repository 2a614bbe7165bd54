using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Word;

internal partial class Module1
{
	internal static void iku()
	{
		gGwSENSTestingPkt = 0;
	}

	internal static void ikv()
	{
		gGwCwTestingPkt = 0;
	}

	internal static void ikw()
	{
		gGwFofsTestingPkt = 0;
	}

	internal static void ikx()
	{
		gGwAdjTestingPkt = 0;
	}

	internal static void iky()
	{
		gGwTxpowTestedPlSize = 0;
	}

	internal static void ikz()
	{
		gGwRssiTestedPlSize = 0;
	}

	internal static void ila()
	{
		gGwPERTestedPlSize = 0;
	}

	internal static void ilb()
	{
		gGwSENSTestedPlSize = 0;
	}

	internal static void ilc()
	{
		gGwCwTestedPlSize = 0;
	}

	internal static void ild()
	{
		gGwAdjTestedPlSize = 0;
	}

	internal static void ile()
	{
		gGwFofsTestedPlSize = 0;
	}

	internal static void ilf()
	{
		gGwTxpowTestingPlSize = 0;
	}

	internal static void ilg()
	{
		gGwRssiTestingPlSize = 0;
	}

	internal static void ilh()
	{
		gGwPERTestingPlSize = 0;
	}

	internal static void ili()
	{
		gGwSENSTestingPlSize = 0;
	}

	internal static void ilj()
	{
		gGwCwTestingPlSize = 0;
	}

	internal static void ilk()
	{
		gGwAdjTestingPlSize = 0;
	}

	internal static void ill()
	{
		gGwFofsTestingPlSize = 0;
	}

	internal static void ilm()
	{
		gRssiMinLin = 10000f;
	}

	internal static void iln()
	{
		gRssiMaxLin = -10000f;
	}

	internal static void ilo()
	{
		gRssiAvgLin = 0f;
	}

	internal static void ilp()
	{
		gSnrMinLin = 10000f;
	}

	internal static void ilq()
	{
		gSnrMaxLin = -10000f;
	}

	internal static void ilr()
	{
		gSnrAvgLin = 0f;
	}

	internal static void ilt()
	{
		gNum_cw_inf_fofs = 33;
	}

	internal static void ima()
	{
		gAllCertCheckChanging = 0;
	}

	internal static void imc()
	{
		gAllCerti_NodeLevel = 0;
	}

	internal static void imd()
	{
		gAllCerti_Title_idx = 0;
	}

	internal static void ime()
	{
		gAllCerti_NodeIndex = 0;
	}

	internal static void imf()
	{
		gAllCerti_Sub_idx = 0;
	}

	internal static void img()
	{
		gAllCertiSelCnt = 0;
	}

	internal static void imh()
	{
		gAllCertiTestingCnt = 0;
	}

	internal static void imi()
	{
		gAllTestDoneTime = 0;
	}

	internal static void imq()
	{
		CK_ALL_CERTI_1_1 = false;
	}

	internal static void imr()
	{
		CK_ALL_CERTI_2_1_a = false;
	}

	internal static void ims()
	{
		CK_ALL_CERTI_2_1_b = false;
	}

	internal static void imt()
	{
		CK_ALL_CERTI_2_2 = false;
	}

	internal static void imu()
	{
		CK_ALL_CERTI_2_3 = false;
	}

	internal static void imv()
	{
		CK_ALL_CERTI_2_4_a = false;
	}

	internal static void imw()
	{
		CK_ALL_CERTI_2_4_b = false;
	}

	internal static void imx()
	{
		CK_ALL_CERTI_3_1_a = false;
	}

	internal static void imy()
	{
		CK_ALL_CERTI_3_1_b = false;
	}

	internal static void imz()
	{
		CK_ALL_CERTI_3_2_a = false;
	}

	internal static void ina()
	{
		CK_ALL_CERTI_3_2_b = false;
	}

	internal static void inb()
	{
		CK_ALL_CERTI_4_1_a_i = false;
	}

	internal static void inc()
	{
		CK_ALL_CERTI_4_1_a_ii = false;
	}

	internal static void ind()
	{
		CK_ALL_CERTI_4_1_b = false;
	}

	internal static void ine()
	{
		CK_ALL_CERTI_4_2_a = false;
	}

	internal static void inf()
	{
		CK_ALL_CERTI_4_2_b = false;
	}

	internal static void ing()
	{
		CK_ALL_CERTI_5_1 = false;
	}

	internal static void inh()
	{
		CK_ALL_CERTI_5_2_a = false;
	}

	internal static void ini()
	{
		CK_ALL_CERTI_5_2_b = false;
	}

	internal static void inj()
	{
		CK_ALL_CERTI_5_3_a = false;
	}

	internal static void ink()
	{
		CK_ALL_CERTI_5_3_b = false;
	}

	internal static void inl()
	{
		CK_ALL_CERTI_5_4 = false;
	}

	internal static void inm()
	{
		CK_ALL_CERTI_5_5 = false;
	}

	internal static void inn()
	{
		CK_ALL_CERTI_5_6_a = false;
	}

	internal static void ino()
	{
		CK_ALL_CERTI_5_6_b = false;
	}

	internal static void inp()
	{
		CK_ALL_CERTI_5_7 = false;
	}

	internal static void inq()
	{
		CK_ALL_CERTI_5_8_a = false;
	}

	internal static void inr()
	{
		CK_ALL_CERTI_5_8_b_i_1 = false;
	}

	internal static void ins()
	{
		CK_ALL_CERTI_5_8_b_i_2 = false;
	}

	internal static void inu()
	{
		CK_ALL_CERTI_5_8_b_ii_1_1 = false;
	}

	internal static void inv()
	{
		CK_ALL_CERTI_5_8_b_ii_1_2 = false;
	}

	internal static void inw()
	{
		CK_ALL_CERTI_5_8_b_ii_1_3 = false;
	}

	internal static void inx()
	{
		CK_ALL_CERTI_5_8_b_ii_2_1 = false;
	}

	internal static void iny()
	{
		CK_ALL_CERTI_5_8_b_ii_2_2 = false;
	}

	internal static void inz()
	{
		CK_ALL_CERTI_5_8_b_ii_3 = false;
	}

	internal static void ioa()
	{
		CK_ALL_CERTI_5_8_c = false;
	}

	internal static void iob()
	{
		CK_ALL_CERTI_5_8_d_i = false;
	}

	internal static void ioc()
	{
		CK_ALL_CERTI_5_8_d_ii = false;
	}

	internal static void iod()
	{
		CK_ALL_CERTI_5_8_e_i_1 = false;
	}

	internal static void ioe()
	{
		CK_ALL_CERTI_5_8_e_i_2 = false;
	}

	internal static void iof()
	{
		CK_ALL_CERTI_5_8_e_ii_1 = false;
	}

	internal static void iog()
	{
		CK_ALL_CERTI_5_9 = false;
	}

	internal static void ioh()
	{
		CK_ALL_CERTI_5_10 = false;
	}

	internal static void ioi()
	{
		CK_ALL_CERTI_5_11_a = false;
	}

	internal static void ioj()
	{
		CK_ALL_CERTI_5_11_b = false;
	}

	internal static void iok()
	{
		CK_ALL_CERTI_5_11_c = false;
	}

	internal static void iol()
	{
		CK_ALL_CERTI_5_11_d = false;
	}

	internal static void iom()
	{
		CK_ALL_CERTI_5_11_e_i = false;
	}

	internal static void ion()
	{
		CK_ALL_CERTI_5_11_e_ii = false;
	}

	internal static void ioo()
	{
		CK_ALL_CERTI_5_12_a = false;
	}

	internal static void iop()
	{
		CK_ALL_CERTI_5_12_b = false;
	}

	internal static void ioq()
	{
		CK_ALL_CERTI_5_12_c = false;
	}

	internal static void ior()
	{
		CK_ALL_CERTI_5_13 = false;
	}

	internal static void ios()
	{
		CK_ALL_CERTI_5_14 = false;
	}

	internal static void iou()
	{
		gFuotaCerti_NodeLevel = 0;
	}

	internal static void iov()
	{
		gFuotaCerti_Title_idx = 0;
	}

	internal static void iow()
	{
		gFuotaCerti_NodeIndex = 0;
	}

	internal static void iox()
	{
		gFuotaCerti_Sub_idx = 0;
	}

	internal static void ioy()
	{
		gFuotaCertiSelCnt = 0;
	}

	internal static void ioz()
	{
		gFuotaCertiTestingCnt = 0;
	}

	internal static void ipa()
	{
		gFuotaRwciTestingCnt = 0;
	}

	internal static void ipb()
	{
		gFuotaTestDoneTime = 0;
	}

	internal static void ipc()
	{
		CERTI_FUOTA_01_01_CK = false;
	}

	internal static void ipd()
	{
		CERTI_FUOTA_01_02_CK = false;
	}

	internal static void ipe()
	{
		CERTI_FUOTA_02_01_CK = false;
	}

	internal static void ipf()
	{
		CERTI_FUOTA_02_02_CK = false;
	}

	internal static void ipg()
	{
		CERTI_FUOTA_02_03_CK = false;
	}

	internal static void iph()
	{
		CERTI_FUOTA_03_01_CK = false;
	}

	internal static void ipi()
	{
		CERTI_FUOTA_03_02_CK = false;
	}

	internal static void ipj()
	{
		CERTI_FUOTA_04_01_CK = false;
	}

	internal static void ipk()
	{
		CERTI_FUOTA_05_01_CK = false;
	}

	internal static void ipl()
	{
		RWC_FUOTA_ITEM_TEST_TIME = 0;
	}

	internal static void ipm()
	{
		RWC_FUOTA_ITEM_TESTED_TIME = 0;
	}

	internal static void ipn()
	{
		RWC_FUOTA_TEST_ITEM = 0;
	}

	internal static void ipo()
	{
		RWC_FUOTA_TESTED_ITEM = 0;
	}

	internal static void ipy()
	{
		gFotc_FrgSs = 0;
	}

	internal static void ipz()
	{
		gFotc_FwVer = 0;
	}

	internal static void iqa()
	{
		gFotc_FrgIdx = 0;
	}

	internal static void iqb()
	{
		gFotc_FrgSz = 16;
	}

	internal static void iqc()
	{
		gFotc_FrgAlg = 0;
	}

	internal static void iqd()
	{
		gFotc_FrgNb = 16;
	}

	internal static void iqe()
	{
		gFotc_FrgPad = 0;
	}

	internal static void iqf()
	{
		gFotc_McGrp = 1;
	}

	internal static void iqg()
	{
		gFotc_McFrq = 868.1;
	}

	internal static void iqh()
	{
		gFotc_McDr = 0;
	}

	internal static void iqi()
	{
		gFotc_McIntv = 0.1;
	}

	internal static void iqj()
	{
		gFotc_FrgDes = 4.2E+07;
	}

	internal static void iqk()
	{
		gFotc_McAdr = 4.2E+07;
	}

	internal static void iql()
	{
		gFotr_FrgSs = 0;
	}

	internal static void iqm()
	{
		gFotr_FwVer = 0;
	}

	internal static void iqn()
	{
		gFotr_FrgIdx = 0;
	}

	internal static void iqo()
	{
		gFotr_FrgSz = 16;
	}

	internal static void iqp()
	{
		gFotr_FrgAlg = 0;
	}

	internal static void iqq()
	{
		gFotr_FrgNb = 16;
	}

	internal static void iqr()
	{
		gFotr_FrgPad = 0;
	}

	internal static void iqs()
	{
		gFotr_McGrp = 1;
	}

	internal static void iqt()
	{
		gFotr_McFrq = 868.1;
	}

	internal static void iqu()
	{
		gFotr_McDr = 0;
	}

	internal static void iqv()
	{
		gFotr_McIntv = 0.1;
	}

	internal static void iqw()
	{
		gFotr_FrgDes = 4.2E+07;
	}

	internal static void iqx()
	{
		gFotr_McAdr = 4.2E+07;
	}

	internal static void iqy()
	{
		gFotc_FrgSs_bk = 0;
	}

	internal static void iqz()
	{
		gFotc_FwVer_bk = 0;
	}

	internal static void ira()
	{
		gFotc_FrgIdx_bk = 0;
	}

	internal static void irb()
	{
		gFotc_FrgSz_bk = 16;
	}

	internal static void irc()
	{
		gFotc_FrgAlg_bk = 0;
	}

	internal static void ird()
	{
		gFotc_FrgNb_bk = 16;
	}

	internal static void ire()
	{
		gFotc_FrgPad_bk = 0;
	}

	internal static void irf()
	{
		gFotc_McGrp_bk = 1.0;
	}

	internal static void irg()
	{
		gFotc_McFrq_bk = 868.0;
	}

	internal static void irh()
	{
		gFotc_McDr_bk = 0.0;
	}

	internal static void iri()
	{
		gFotc_McIntv_bk = 0.1;
	}

	internal static void irj()
	{
		gFotc_FrgDes_bk = 4.2E+07;
	}

	internal static void irk()
	{
		gFotc_McAdr_bk = 4.2E+07;
	}

	internal static void jam()
	{
		gRunStat = (_run_mode_t)14;
	}

	internal static void jan()
	{
		gConnectStat = (_rwc_con_stat_t)1;
	}

	internal static unsafe void jao()
	{
		hPort = -1;
	}

	internal static void StartNewStaThread()
	{
		System.Windows.Forms.Application.EnableVisualStyles();
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(defaultValue: false);
		System.Windows.Forms.Application.Run(new LoRa.Form1());
	}

	internal static int main(string[] args)
	{
		Thread thread = null;
		int result;
		thread = new Thread(StartNewStaThread);
		thread.ApartmentState = ApartmentState.STA;
		thread.Start();
		result = 0;
		return result;
	}

	internal static double jaq(double _X, int _Y)
	{
		uint num;
		if (_Y < 0)
		{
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
					double num3 = 1.0 / num2;
					result = num3;
				}
				else
				{
					result = num2;
				}
				return result;
			}
			_X *= _X;
		}
	}

	internal static void jar()
	{
		gib = vc_attributes.YesNoMaybe.No;
	}

	internal static void jas()
	{
		gii = vc_attributes.YesNoMaybe.Yes;
	}

	internal static void jat()
	{
		gif = vc_attributes.YesNoMaybe.Maybe;
	}

	internal static void jau()
	{
		ghx = vc_attributes.AccessType.NoAccess;
	}

	internal static void jav()
	{
		gih = vc_attributes.AccessType.Read;
	}

	internal static void jaw()
	{
		ghu = vc_attributes.AccessType.Write;
	}

	internal static void jax()
	{
		ghz = vc_attributes.AccessType.ReadWrite;
	}

	internal static unsafe int DeleteFile(sbyte* lpFileName)
	{
		int result = DeleteFileA(lpFileName);
		return result;
	}

	internal static void jay()
	{
		ght = double.PositiveInfinity;
	}

	internal static void jaz()
	{
		ghw = ght;
	}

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
			del_myfile_by_fname(FnameStr + ".doc");
			wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
			try
			{
				docExport = wordApp.Documents.Open(ref result, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			}
			catch (Exception)
			{
			}
			try
			{
				docExport.Activate();
			}
			catch (Exception)
			{
			}
			try
			{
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

	private static void QuitWord(object wordApp)
	{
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
			sbyte* ptr = (sbyte*)Marshal.StringToHGlobalAnsi(FnameStr + ".rtf").ToPointer();
			SetFileAttributesA(ptr, 32u);
			DeleteFile(ptr);
		}
		catch (Exception)
		{
		}
	}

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

	internal static int get_file_size_kb(string fname)
	{
		FileInfo fileInfo = null;
		fileInfo = new FileInfo(fname);
		int result = (int)(fileInfo.Length / 1024);
		return result;
	}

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

	internal static string find_ext(string @string)
	{
		string[] array = null;
		string text = null;
		string[] array2 = null;
		array = @string.Split(myStr2CharArr("\\/"));
		text = array[array.Length - 1];
		array2 = text.Split(myStr2CharArr("."));
		string result = array2[array2.Length - 1];
		return result;
	}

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
			if (cmd.Contains("CONF:") || cmd.Contains("*SAVE") || cmd.Contains("START_FOR"))
			{
				result = ((array.Length < 2) ? 3 : (array[array.Length - 1].Equals("") ? 3 : 0));
			}
			else if (cmd.Contains("READ:") || cmd.Contains("END_FOR") || cmd.Contains("#"))
			{
				result = ((array.Length < 1) ? 8 : (array[array.Length - 1].Equals("") ? 5 : 0));
			}
			else if (cmd.Contains("EXEC:") || cmd.Contains("*IDN?") || cmd.Contains("*SERIAL?"))
			{
				result = ((array.Length >= 1) ? (array[array.Length - 1].Equals("") ? 10 : 0) : 10);
			}
			else if (cmd.Contains("SLEEP"))
			{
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
