namespace SolreFen
{
	internal partial class Module1
	{
		public static int gAsCerti_NodeIndex;
		public static int gAsCerti_Sub_idx;
		public static int gAsCertiSelCnt;
		public static int gAsCertiTestingCnt;
		public static double gAsChMode_Ofs_1 = 0d;
		public static double gAsChMode_Ofs_2 = -1.8;
		public static double gAsChMode_Ofs_3 = -6.6;
		public static int gAsTestDoneTime;

		public static bool CERTI_AS_01_01_CK;
		public static bool CERTI_AS_02_01_CK, CERTI_AS_02_02_CK;
		public static bool CERTI_AS_03_01_CK;
		public static bool CERTI_AS_04_01_CK, CERTI_AS_04_02_CK;
		public static bool CERTI_AS_05_01_CK, CERTI_AS_05_02_CK;
		public static bool CERTI_AS_06_01_CK, CERTI_AS_06_02_CK, CERTI_AS_06_03_CK, CERTI_AS_06_04_CK;
		public static bool CERTI_AS_07_01_CK, CERTI_AS_07_02_CK;
		public static bool CERTI_AS_08_01_CK;
		public static bool CERTI_AS_09_01_CK;
		public static bool CERTI_AS_10_01_CK, CERTI_AS_10_02_CK, CERTI_AS_10_03_CK, CERTI_AS_10_04_CK, CERTI_AS_10_05_CK;
		public static bool CERTI_AS_11_01_CK, CERTI_AS_11_02_CK;
		public static bool CERTI_AS_12_01_CK, CERTI_AS_12_02_CK, CERTI_AS_12_03_CK, CERTI_AS_12_04_CK, CERTI_AS_12_05_CK;
		public static bool CERTI_AS_13_01_CK;
		public static bool CERTI_AS_14_01_CK;
		public static bool CERTI_AS_15_01_CK, CERTI_AS_15_02_CK, CERTI_AS_15_03_CK, CERTI_AS_15_04_CK, CERTI_AS_15_05_CK;
		public static bool CERTI_AS_15_06_CK, CERTI_AS_15_07_CK, CERTI_AS_15_08_CK, CERTI_AS_15_09_CK, CERTI_AS_15_10_CK;
		public static bool CERTI_AS_15_11_CK, CERTI_AS_15_12_CK, CERTI_AS_15_13_CK, CERTI_AS_15_14_CK, CERTI_AS_15_15_CK;
		public static bool CERTI_AS_16_01_CK, CERTI_AS_16_02_CK, CERTI_AS_16_03_CK, CERTI_AS_16_04_CK, CERTI_AS_16_05_CK;
		public static bool CERTI_AS_17_01_CK, CERTI_AS_17_02_CK, CERTI_AS_17_03_CK, CERTI_AS_17_04_CK, CERTI_AS_17_05_CK, CERTI_AS_17_06_CK, CERTI_AS_17_07_CK;
		public static bool CERTI_AS_18_01_CK, CERTI_AS_18_02_CK, CERTI_AS_18_03_CK, CERTI_AS_18_04_CK;

		public static double AS_CERTI_RX12_TARGET_POW = -30d;
		public static double AS_CERTI_RX12_TARGET_PER = 0.05;
		public static int AS_CERTI_RX12_PACKET_NUM = 60;
		public static double AS_CERTI_RX12_TARGET_POW_BACKUP = -30d;
		public static double AS_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
		public static int AS_CERTI_RX12_PACKET_NUM_BACKUP = 60;

		public static int gSktCerti_NodeLevel;
		public static int gSkCerti_Title_idx;
		public static int gSkCerti_NodeIndex;
		public static int gSkCertiSelCnt;
		public static int gSkCertiTestingCnt;
		public static int gSkTestDoneTime;
		public static int gSkParamChanging_Flag;

		public static bool CERTI_SKT_01_1_CK;
		public static bool CERTI_SKT_02_1_CK;
		public static bool CERTI_SKT_03_1_CK;
		public static bool CERTI_SKT_04_1_CK;
		public static bool CERTI_SKT_05_1_CK;
		public static bool CERTI_SKT_06_1_CK;
		public static bool CERTI_SKT_07_1_CK;
		public static bool CERTI_SKT_08_1_CK;
		public static bool CERTI_SKT_09_1_CK;
		public static bool CERTI_SKT_10_1_CK;
		public static bool CERTI_SKT_11_1_CK;
		public static bool CERTI_SKT_12_1_CK;
		public static bool CERTI_SKT_13_1_CK;
		public static bool CERTI_SKT_14_1_CK;
		public static bool CERTI_SKT_15_1_CK;
		public static bool CERTI_SKT_16_1_CK;
		public static bool CERTI_SKT_17_1_CK;
		public static bool CERTI_SKT_18_1_CK, CERTI_SKT_18_2_CK, CERTI_SKT_18_3_CK, CERTI_SKT_18_4_CK, CERTI_SKT_18_5_CK, CERTI_SKT_18_6_CK;
		public static bool CERTI_SKT_19_1_CK, CERTI_SKT_19_2_CK, CERTI_SKT_19_3_CK, CERTI_SKT_19_4_CK, CERTI_SKT_19_5_CK, CERTI_SKT_19_6_CK;
		public static bool CERTI_SKT_20_1_CK, CERTI_SKT_20_2_CK, CERTI_SKT_20_3_CK, CERTI_SKT_20_4_CK, CERTI_SKT_20_5_CK, CERTI_SKT_20_6_CK, CERTI_SKT_20_7_CK, CERTI_SKT_20_8_CK;
		public static bool CERTI_SKT_21_1_CK;
		public static bool CERTI_SKT_22_1_CK;
		public static bool CERTI_SKT_23_1_CK;
		public static bool CERTI_SKT_24_1_CK;
		public static bool CERTI_SKT_25_1_CK;
		public static bool CERTI_SKT_26_1_CK;
		public static bool CERTI_SKT_27_1_CK;

		public static double SK_CERTI_17_TARGET_PER = 0.1;
		public static int SK_CERTI_17_PACKET_NUM = 100;
		public static double SK_CERTI_18_TARGET_PER = 0.1;
		public static int SK_CERTI_18_PACKET_NUM = 100;
		public static double SK_CERTI_17_TARGET_PER_BACKUP = 0.1;
		public static int SK_CERTI_17_PACKET_NUM_BACKUP = 100;
		public static double SKT_CERTI_18_TARGET_PER_BACKUP = 0.1;
		public static int SK_CERTI_18_PACKET_NUM_BACKUP = 100;

		public static int gKrCerti_NodeLevel;
		public static int gKrCerti_Title_idx;
		public static int gKrCerti_NodeIndex;
		public static int gKrCerti_Sub_idx;
		public static int gKrCertiSelCnt;
		public static int gKrCertiTestingCnt;
		public static int gKrTestDoneTime;

		public static bool CERTI_KR_01_01_CK;
		public static bool CERTI_KR_02_01_CK;
		public static bool CERTI_KR_03_01_CK, CERTI_KR_03_02_CK;
		public static bool CERTI_KR_04_01_CK, CERTI_KR_04_02_CK;
		public static bool CERTI_KR_05_01_CK, CERTI_KR_05_02_CK;
		public static bool CERTI_KR_06_01_CK, CERTI_KR_06_02_CK, CERTI_KR_06_03_CK, CERTI_KR_06_04_CK;
		public static bool CERTI_KR_07_01_CK, CERTI_KR_07_02_CK;
		public static bool CERTI_KR_08_01_CK;
		public static bool CERTI_KR_09_01_CK;
		public static bool CERTI_KR_10_01_CK, CERTI_KR_10_02_CK, CERTI_KR_10_03_CK, CERTI_KR_10_04_CK, CERTI_KR_10_05_CK;
		public static bool CERTI_KR_11_01_CK, CERTI_KR_11_02_CK;
		public static bool CERTI_KR_12_01_CK, CERTI_KR_12_02_CK, CERTI_KR_12_03_CK, CERTI_KR_12_04_CK, CERTI_KR_12_05_CK;
		public static bool CERTI_KR_13_01_CK;
		public static bool CERTI_KR_14_01_CK, CERTI_KR_14_02_CK, CERTI_KR_14_03_CK, CERTI_KR_14_04_CK, CERTI_KR_14_05_CK, CERTI_KR_14_06_CK;
		public static bool CERTI_KR_15_01_CK, CERTI_KR_15_02_CK, CERTI_KR_15_03_CK, CERTI_KR_15_04_CK, CERTI_KR_15_05_CK;
		public static bool CERTI_KR_16_01_CK;
		public static bool CERTI_KR_17_01_CK, CERTI_KR_17_02_CK, CERTI_KR_17_03_CK, CERTI_KR_17_04_CK, CERTI_KR_17_05_CK;
		public static bool CERTI_KR_17_06_CK, CERTI_KR_17_07_CK, CERTI_KR_17_08_CK;
		public static bool CERTI_KR_17_11_CK, CERTI_KR_17_12_CK, CERTI_KR_17_13_CK, CERTI_KR_17_14_CK, CERTI_KR_17_15_CK;

		public static double KR_CERTI_RX12_TARGET_POW = -30d;
		public static double KR_CERTI_RX12_TARGET_PER = 0.05;
		public static int KR_CERTI_RX12_PACKET_NUM = 60;
		public static double KR_CERTI_RX12_TARGET_POW_BACKUP = -30d;
		public static double KR_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
		public static int KR_CERTI_RX12_PACKET_NUM_BACKUP = 60;

		public static int gEuCertCheckChanging;
		public static int gEuCerti_NodeLevel;
		public static int gEuCerti_Title_idx;
		public static int gEuCerti_NodeIndex;
		public static int gEuCerti_Sub_idx;
		public static int gEuCertiSelCnt;
		public static int gEuCertiTestingCnt;
		public static int gEuTestDoneTime;

		public static double EU_CERTI_RX12_TARGET_POW = -30d;
		public static double EU_CERTI_RX12_TARGET_PER = 0.05;
		public static int EU_CERTI_RX12_PACKET_NUM = 60;
		public static double EU_CERTI_RX12_TARGET_POW_BACKUP = -30d;
		public static double EU_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
		public static int EU_CERTI_RX12_PACKET_NUM_BACKUP = 60;

		public static bool CK_EU_CERTI_01_1, CK_EU_CERTI_01_2;
		public static bool CK_EU_CERTI_02_1, CK_EU_CERTI_02_2, CK_EU_CERTI_02_3, CK_EU_CERTI_02_4, CK_EU_CERTI_02_5;
		public static bool CK_EU_CERTI_03_1;
		public static bool CK_EU_CERTI_04_1, CK_EU_CERTI_04_1bi, CK_EU_CERTI_04_1bii, CK_EU_CERTI_04_1c, CK_EU_CERTI_04_1d;
		public static bool CK_EU_CERTI_04_1ei, CK_EU_CERTI_04_1eii, CK_EU_CERTI_04_1eiii;
		public static bool CK_EU_CERTI_04_2a, CK_EU_CERTI_04_2b, CK_EU_CERTI_04_2c, CK_EU_CERTI_04_2d;
		public static bool CK_EU_CERTI_05_1, CK_EU_CERTI_05_2, CK_EU_CERTI_05_3, CK_EU_CERTI_05_4, CK_EU_CERTI_05_5;
		public static bool CK_EU_CERTI_05_6, CK_EU_CERTI_05_7, CK_EU_CERTI_05_8a, CK_EU_CERTI_05_8b;
		public static bool CK_EU_CERTI_05_8ci, CK_EU_CERTI_05_8cii, CK_EU_CERTI_05_8ciii, CK_EU_CERTI_05_8civ, CK_EU_CERTI_05_8d, CK_EU_CERTI_05_8e;
		public static bool CK_EU_CERTI_05_8fi, CK_EU_CERTI_05_8fii, CK_EU_CERTI_05_9a, CK_EU_CERTI_05_9b, CK_EU_CERTI_05_9c, CK_EU_CERTI_05_9d;
		public static bool CK_EU_CERTI_05_9ei1, CK_EU_CERTI_05_9ei2, CK_EU_CERTI_05_10a, CK_EU_CERTI_05_10b, CK_EU_CERTI_05_10c, CK_EU_CERTI_05_11;

		public static int gUsCerti_NodeLevel;
		public static int gUsCerti_Title_idx;
		public static int gUsCerti_NodeIndex;
		public static int gUsCerti_Sub_idx;
		public static int gUsCertiSelCnt;
		public static int gUsCertiTestingCnt;
		public static int gUsTestDoneTime;

		public static int US_CERTI_02_04_RCV_DELAY = 2;
		public static int US_CERTI_07_01_RX1_DR_OFS = 1;
		public static int US_CERTI_07_01_RX2_DR = 0;
		public static int US_CERTI_07_01_RX2_FRQ_IDX = 1;
		public static int US_CERTI_08_01_RCV_DELAY = 2;
		public static int US_CERTI_02_04_RCV_DELAY_BACKUP = 2;
		public static int US_CERTI_07_01_RX1_DR_OFS_BACKUP = 1;
		public static int US_CERTI_07_01_RX2_DR_BACKUP = 0;
		public static int US_CERTI_07_01_RX2_FRQ_IDX_BACKUP = 1;
		public static int US_CERTI_08_01_RCV_DELAY_BACKUP = 2;
		public static double US_CERTI_RX12_TARGET_PER = 0.05;
		public static double US_CERTI_RX12_TARGET_POW = -30d;
		public static int US_CERTI_RX12_PACKET_NUM = 60;
		public static double US_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
		public static double US_CERTI_RX12_TARGET_POW_BACKUP = -30d;
		public static int US_CERTI_RX12_PACKET_NUM_BACKUP = 60;

		public static bool CERTI_US_01_01_CK;
		public static bool CERTI_US_02_01_CK, CERTI_US_02_02_CK, CERTI_US_02_03_CK, CERTI_US_02_04_CK, CERTI_US_02_05_CK;
		public static bool CERTI_US_03_01_CK, CERTI_US_03_02_CK, CERTI_US_03_03_CK, CERTI_US_03_04_CK, CERTI_US_03_05_CK, CERTI_US_03_06_CK, CERTI_US_03_07_CK, CERTI_US_03_08_CK;
		public static bool CERTI_US_04_01_CK, CERTI_US_04_02_CK, CERTI_US_04_03_CK, CERTI_US_04_04_CK;
		public static bool CERTI_US_05_01_CK;
		public static bool CERTI_US_06_01_CK;
		public static bool CERTI_US_07_01_CK;
		public static bool CERTI_US_08_01_CK;
		public static bool CERTI_US_09_01_CK, CERTI_US_09_02_CK, CERTI_US_09_03_CK, CERTI_US_09_04_CK, CERTI_US_09_05_CK;
		public static bool CERTI_US_09_06_CK, CERTI_US_09_07_CK, CERTI_US_09_08_CK, CERTI_US_09_09_CK, CERTI_US_09_10_CK;
		public static bool CERTI_US_10_01_CK;
		public static bool CERTI_US_11_01_CK;
		public static bool CERTI_US_12_01_CK, CERTI_US_12_02_CK, CERTI_US_12_03_CK;
		public static bool CERTI_US_13_01_CK;

		public static int gInCertCheckChanging;
		public static int gInCerti_NodeLevel;
		public static int gInCerti_Title_idx;
		public static int gInCerti_NodeIndex;
		public static int gInCerti_Sub_idx;
		public static int gInCertiSelCnt;
		public static int gInCertiTestingCnt;
		public static int gInTestDoneTime;

		public static bool CERTI_IN_03_01_CK;
		public static bool CERTI_IN_04_01_CK;
		public static bool CERTI_IN_05_01_CK, CERTI_IN_05_02_CK, CERTI_IN_05_03_CK, CERTI_IN_05_04_CK, CERTI_IN_05_05_CK, CERTI_IN_05_06_CK, CERTI_IN_05_07_CK, CERTI_IN_05_08_CK;
		public static bool CERTI_IN_06_01_CK, CERTI_IN_06_02_CK, CERTI_IN_06_03_CK, CERTI_IN_06_04_CK;
		public static bool CERTI_IN_07_01_CK;
		public static bool CERTI_IN_08_01_CK, CERTI_IN_08_02_CK, CERTI_IN_08_03_CK, CERTI_IN_08_04_CK, CERTI_IN_08_05_CK, CERTI_IN_08_06_CK;
		public static bool CERTI_IN_09_01_CK, CERTI_IN_09_02_CK;
		public static bool CERTI_IN_10_01_CK;
		public static bool CERTI_IN_11_01_CK;
		public static bool CERTI_IN_12_01_CK, CERTI_IN_12_02_CK, CERTI_IN_12_03_CK, CERTI_IN_12_04_CK, CERTI_IN_12_05_CK, CERTI_IN_12_06_CK, CERTI_IN_12_07_CK, CERTI_IN_12_08_CK, CERTI_IN_12_09_CK, CERTI_IN_12_10_CK;
		public static bool CERTI_IN_13_01_CK;
		public static bool CERTI_IN_14_01_CK;
		public static bool CERTI_IN_15_01_CK, CERTI_IN_15_02_CK, CERTI_IN_15_03_CK;
		public static bool CERTI_IN_16_01_CK;

		public static double IN_CERTI_RX12_TARGET_POW = -30d;
		public static double IN_CERTI_RX12_TARGET_PER = 0.05;
		public static int IN_CERTI_RX12_PACKET_NUM = 60;
		public static double IN_CERTI_RX12_TARGET_POW_BACKUP = -30d;
		public static double IN_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
		public static int IN_CERTI_RX12_PACKET_NUM_BACKUP = 60;

		public static double gGwRssiPathloss = 0d;
		public static double gGwSensPathloss = 0d;
		public static double gGwTxtablePathloss = 0d;
		public static double gGwFofsPathloss = 0d;
		public static double gGwCwPathloss = 0d;
		public static double gGwCwInfPathloss = 0d;

		public static int gGwTxpowTestedPkt = 0;
		public static int gGwRssiTestedPkt = 0;
		public static int gGwPERTestedPkt = 0;
		public static int gGwSENSTestedPkt = 0;
		public static int gGwCwTestedPkt = 0;
		public static int gGwFofsTestedPkt = 0;
		public static int gGwAdjTestedPkt = 0;
		public static int gGwTxpowTestingPkt = 0;
		public static int gGwRssiTestingPkt = 0;
		public static int gGwPERTestingPkt = 0;
	}
}
