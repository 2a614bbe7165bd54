/*
 * Sets the static fields of the partial class Module1 to fixed starting values, one field per
 * method. Each Init_ method takes no arguments, returns nothing and writes one field. Every method
 * but one assigns a literal or enum member, so calling it again restores the same value and the
 * calls can run in any order. The exception is Init_IDX_GWT_POW, which copies whatever
 * IDX_END_OF_RX1 holds when it runs, so it yields 8 only after Init_IDX_END_OF_RX1 has run. The
 * (float) casts on literals such as -10.0, 900.0 and 1.5 do not change the numbers, because each
 * of these is exact in single precision.
 */
using System.IO.Ports;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// The gUplinkDrIdx_ fields differ by region. US, KR and IL start at 0, CN starts at 4, and AU,
    /// AS, IN, RU and KZ start at 2. Each region has its own field and its own method, so resetting
    /// one region leaves the others unchanged.
    /// </summary>
    internal static void Init_gUplinkDrIdx_US()
    {
        gUplinkDrIdx_US = 0;
    }
    internal static void Init_gUplinkDrIdx_CN()
    {
        // CN is the only region whose index starts above 2; the other regions use 0 or 2.
        gUplinkDrIdx_CN = 4;
    }
    internal static void Init_gUplinkDrIdx_AU()
    {
        gUplinkDrIdx_AU = 2;
    }
    internal static void Init_gUplinkDrIdx_AS()
    {
        gUplinkDrIdx_AS = 2;
    }
    internal static void Init_gUplinkDrIdx_KR()
    {
        gUplinkDrIdx_KR = 0;
    }
    internal static void Init_gUplinkDrIdx_IN()
    {
        gUplinkDrIdx_IN = 2;
    }
    internal static void Init_gUplinkDrIdx_RU()
    {
        gUplinkDrIdx_RU = 2;
    }
    internal static void Init_gUplinkDrIdx_KZ()
    {
        gUplinkDrIdx_KZ = 2;
    }
    internal static void Init_gUplinkDrIdx_IL()
    {
        gUplinkDrIdx_IL = 0;
    }
    /// <summary>
    /// The previous-selection, region and DUT-type indices for the Prv, Link, Perf and Func
    /// variants all start at 0, so they agree with one another right after reset.
    /// </summary>
    internal static void Init_gPrvDevTypeIdx()
    {
        gPrvDevTypeIdx = 0;
    }
    internal static void Init_gPrvRegionIdx()
    {
        gPrvRegionIdx = 0;
    }
    internal static void Init_gLinkRegionIdx()
    {
        gLinkRegionIdx = 0;
    }
    internal static void Init_gPerfRegionIdx()
    {
        gPerfRegionIdx = 0;
    }
    internal static void Init_gFuncRegionIdx()
    {
        gFuncRegionIdx = 0;
    }
    internal static void Init_gLinkDutTypeIdx()
    {
        gLinkDutTypeIdx = 0;
    }
    internal static void Init_gPerfDutTypeIdx()
    {
        gPerfDutTypeIdx = 0;
    }
    internal static void Init_gFuncDutTypeIdx()
    {
        gFuncDutTypeIdx = 0;
    }
    /// <summary>
    /// The remote command counters and processing flags come in plain and Chmb pairs:
    /// gRemoteCmdBnum with gChmbRemoteCmdBnum, and gRmtProcFlag with gChmbRmtProcFlag. Every one
    /// resets to 0 through its own method, so calling only one method of a pair leaves the other
    /// field at its current value.
    /// </summary>
    internal static void Init_gRemoteCmdBnum()
    {
        gRemoteCmdBnum = 0;
    }
    internal static void Init_gChmbRemoteCmdBnum()
    {
        gChmbRemoteCmdBnum = 0;
    }
    internal static void Init_gRmtProcFlag()
    {
        gRmtProcFlag = 0;
    }
    internal static void Init_gChmbRmtProcFlag()
    {
        gChmbRmtProcFlag = 0;
    }
    internal static void Init_gUpdatePerfTestResultFlag()
    {
        gUpdatePerfTestResultFlag = 0;
    }
    /// <summary>
    /// The operator and channel-plan selectors gChinaOp, gKoreaOp, gAsOp, gAsChMd and gCnChPlan all
    /// start at 0. The gProt variants further down do the same.
    /// </summary>
    internal static void Init_gChinaOp()
    {
        gChinaOp = 0;
    }
    internal static void Init_gKoreaOp()
    {
        gKoreaOp = 0;
    }
    internal static void Init_gAsOp()
    {
        gAsOp = 0;
    }
    internal static void Init_gAsChMd()
    {
        gAsChMd = 0;
    }
    internal static void Init_gCnChPlan()
    {
        gCnChPlan = 0;
    }
    /// <summary>
    /// The Claa and ICA mode fields, the Claa group modes A through E, and gIcaChGrpInter,
    /// gIcaChGrpSame and gSetting_Ch_Group all reset to 0.
    /// </summary>
    internal static void Init_gClaaMode()
    {
        gClaaMode = 0;
    }
    internal static void Init_gICAMode()
    {
        gICAMode = 0;
    }
    internal static void Init_gClaaGrpModeA()
    {
        gClaaGrpModeA = 0;
    }
    internal static void Init_gClaaGrpModeB()
    {
        gClaaGrpModeB = 0;
    }
    internal static void Init_gClaaGrpModeC()
    {
        gClaaGrpModeC = 0;
    }
    internal static void Init_gClaaGrpModeD()
    {
        gClaaGrpModeD = 0;
    }
    internal static void Init_gClaaGrpModeE()
    {
        gClaaGrpModeE = 0;
    }
    internal static void Init_gIcaChGrpInter()
    {
        gIcaChGrpInter = 0;
    }
    internal static void Init_gIcaChGrpSame()
    {
        gIcaChGrpSame = 0;
    }
    internal static void Init_gSetting_Ch_Group()
    {
        gSetting_Ch_Group = 0;
    }
    internal static void Init_gChangingRegionMask()
    {
        gChangingRegionMask = 0;
    }
    /// <summary>
    /// gLoaded and gTimerPlayFlag take false, while most neighbouring flags take the number 0.
    /// </summary>
    internal static void Init_gLoaded()
    {
        gLoaded = false;
    }
    internal static void Init_gTimerPlayFlag()
    {
        gTimerPlayFlag = false;
    }
    /// <summary>
    /// x_dir, y_dir and gdir each start at 1, not 0, so none of them begins in the zero state that
    /// most other fields here use.
    /// </summary>
    internal static void Init_x_dir()
    {
        x_dir = 1;
    }
    internal static void Init_y_dir()
    {
        y_dir = 1;
    }
    internal static void Init_gdir()
    {
        gdir = 1;
    }
    /// <summary>
    /// The US channel mask fields _0 to _4 start as 255, 0, 0, 0, 1. As bit patterns, 255 is 0xFF
    /// with all eight low bits set, and 1 sets only bit 0. That gives nine set bits across the five
    /// fields, none of them in _1 to _3.
    /// </summary>
    internal static void Init_gChMask_US_0()
    {
        gChMask_US_0 = 255;
    }
    internal static void Init_gChMask_US_1()
    {
        gChMask_US_1 = 0;
    }
    internal static void Init_gChMask_US_2()
    {
        gChMask_US_2 = 0;
    }
    internal static void Init_gChMask_US_3()
    {
        gChMask_US_3 = 0;
    }
    internal static void Init_gChMask_US_4()
    {
        gChMask_US_4 = 1;
    }
    /// <summary>
    /// AU repeats the US pattern exactly: 255, 0, 0, 0, 1 in _0 to _4.
    /// </summary>
    internal static void Init_gChMask_AU_0()
    {
        gChMask_AU_0 = 255;
    }
    internal static void Init_gChMask_AU_1()
    {
        gChMask_AU_1 = 0;
    }
    internal static void Init_gChMask_AU_2()
    {
        gChMask_AU_2 = 0;
    }
    internal static void Init_gChMask_AU_3()
    {
        gChMask_AU_3 = 0;
    }
    internal static void Init_gChMask_AU_4()
    {
        gChMask_AU_4 = 1;
    }
    /// <summary>
    /// CN has six fields, _0 to _5, and only _0 is non-zero (255). Unlike US and AU, its _4 starts
    /// at 0, so CN begins with eight set bits in total instead of nine.
    /// </summary>
    internal static void Init_gChMask_CN_0()
    {
        gChMask_CN_0 = 255;
    }
    internal static void Init_gChMask_CN_1()
    {
        gChMask_CN_1 = 0;
    }
    internal static void Init_gChMask_CN_2()
    {
        gChMask_CN_2 = 0;
    }
    internal static void Init_gChMask_CN_3()
    {
        gChMask_CN_3 = 0;
    }
    internal static void Init_gChMask_CN_4()
    {
        gChMask_CN_4 = 0;
    }
    internal static void Init_gChMask_CN_5()
    {
        gChMask_CN_5 = 0;
    }
    /// <summary>
    /// The UI, file and message-state flags from here through gSaving_file_flag mostly reset to 0.
    /// The exceptions are gShowPeriodicDutRsp and gRead_gw_auto_data_flag at 1,
    /// gNum_Perf_TxPow_Test at 16, and gToggleBlink at false.
    /// </summary>
    internal static void Init_gSizeChanging()
    {
        gSizeChanging = 0;
    }
    internal static void Init_gOpeningDutDataflag()
    {
        gOpeningDutDataflag = 0;
    }
    internal static void Init_gOpeningPrjFlag()
    {
        gOpeningPrjFlag = 0;
    }
    internal static void Init_gDelDutFlag()
    {
        gDelDutFlag = 0;
    }
    internal static void Init_gPrvDutIdx()
    {
        gPrvDutIdx = 0;
    }
    internal static void Init_gLinkMsgCnt()
    {
        gLinkMsgCnt = 0;
    }
    internal static void Init_Form_running_flag()
    {
        Form_running_flag = 0;
    }
    internal static void Init_gDemoUnit()
    {
        gDemoUnit = 0;
    }
    internal static void Init_gDutCmdLoaded()
    {
        gDutCmdLoaded = 0;
    }
    internal static void Init_gShow_slide_adj_flag()
    {
        gShow_slide_adj_flag = 0;
    }
    internal static void Init_gPrvSelectedList()
    {
        gPrvSelectedList = 0;
    }
    internal static void Init_gPerfRx1CheckChanging()
    {
        gPerfRx1CheckChanging = 0;
    }
    internal static void Init_gPerfRx2CheckChanging()
    {
        gPerfRx2CheckChanging = 0;
    }
    internal static void Init_gOpeningPrjIniFlag()
    {
        gOpeningPrjIniFlag = 0;
    }
    internal static void Init_gCertTreeInitializingFlag()
    {
        gCertTreeInitializingFlag = 0;
    }
    internal static void Init_gLinkMessageLog_Flag()
    {
        gLinkMessageLog_Flag = 0;
    }
    internal static void Init_gLinkMsgRead_Busy_Flag()
    {
        gLinkMsgRead_Busy_Flag = 0;
    }
    internal static void Init_gMfgMsgRead_Busy_Flag()
    {
        gMfgMsgRead_Busy_Flag = 0;
    }
    internal static void Init_gMfgStop_Flag()
    {
        gMfgStop_Flag = 0;
    }
    internal static void Init_gSetMacCmd_1_Flag()
    {
        gSetMacCmd_1_Flag = 0;
    }
    internal static void Init_gSetMacCmd_2_Flag()
    {
        gSetMacCmd_2_Flag = 0;
    }
    internal static void Init_gSetMacCmd_3_Flag()
    {
        gSetMacCmd_3_Flag = 0;
    }
    internal static void Init_gSetMacCmd_4_Flag()
    {
        gSetMacCmd_4_Flag = 0;
    }
    internal static void Init_gDisplay_Perf_Table()
    {
        gDisplay_Perf_Table = 0;
    }
    /// <summary>
    /// This is one of the two flags in this run that reset to 1 instead of 0.
    /// </summary>
    internal static void Init_gShowPeriodicDutRsp()
    {
        gShowPeriodicDutRsp = 1;
    }
    internal static void Init_gDisp_thread_flag()
    {
        gDisp_thread_flag = 0;
    }
    internal static void Init_gPerfPerTestItemIdx()
    {
        gPerfPerTestItemIdx = 0;
    }
    internal static void Init_gPerfTestReportSel()
    {
        gPerfTestReportSel = 0;
    }
    /// <summary>
    /// 16 equals the width of the POW index range set further down: IDX_END_OF_POW 32 minus
    /// IDX_STT_OF_POW 16.
    /// </summary>
    internal static void Init_gNum_Perf_TxPow_Test()
    {
        gNum_Perf_TxPow_Test = 16;
    }
    internal static void Init_gMfgResizing_Flag()
    {
        gMfgResizing_Flag = 0;
    }
    internal static void Init_gSpyResizing_Flag()
    {
        gSpyResizing_Flag = 0;
    }
    internal static void Init_gInvalidate_gw_flag()
    {
        gInvalidate_gw_flag = 0;
    }
    internal static void Init_gPrvMfgState()
    {
        gPrvMfgState = 0;
    }
    internal static void Init_gCurrMfgState()
    {
        gCurrMfgState = 0;
    }
    internal static void Init_gToggleBlink()
    {
        gToggleBlink = false;
    }
    internal static void Init_gMfgSeqNum()
    {
        gMfgSeqNum = 0;
    }
    /// <summary>
    /// This flag resets to 1, unlike the gSaving_file_flag that follows it.
    /// </summary>
    internal static void Init_gRead_gw_auto_data_flag()
    {
        gRead_gw_auto_data_flag = 1;
    }
    internal static void Init_gSaving_file_flag()
    {
        gSaving_file_flag = 0;
    }
    /// <summary>
    /// The channel-group selectors for US and AU, for the CN 20A/20B and 26A/26B groups, and for
    /// the Claa and Ica variants all start at 0.
    /// </summary>
    internal static void Init_gUsChGrpA()
    {
        gUsChGrpA = 0;
    }
    internal static void Init_gAuChGrpA()
    {
        gAuChGrpA = 0;
    }
    internal static void Init_gCnChGrp20A()
    {
        gCnChGrp20A = 0;
    }
    internal static void Init_gCnChGrp20B()
    {
        gCnChGrp20B = 0;
    }
    internal static void Init_gCnChGrp26A()
    {
        gCnChGrp26A = 0;
    }
    internal static void Init_gCnChGrp26B()
    {
        gCnChGrp26B = 0;
    }
    internal static void Init_gCnChGrpClaa()
    {
        gCnChGrpClaa = 0;
    }
    internal static void Init_gCnChGrpIca()
    {
        gCnChGrpIca = 0;
    }

    /// <summary>
    /// The gNUM_ GW_CH_MASK values are 3 for EU8, EU4, KR, IN and KZ, and 2 for AS, RU and IL.
    /// </summary>
    internal static void Init_gNUM_EU8_GW_CH_MASK()
    {
        gNUM_EU8_GW_CH_MASK = 3;
    }
    internal static void Init_gNUM_EU4_GW_CH_MASK()
    {
        gNUM_EU4_GW_CH_MASK = 3;
    }
    internal static void Init_gNUM_AS_GW_CH_MASK()
    {
        gNUM_AS_GW_CH_MASK = 2;
    }
    internal static void Init_gNUM_KR_GW_CH_MASK()
    {
        gNUM_KR_GW_CH_MASK = 3;
    }
    internal static void Init_gNUM_IN_GW_CH_MASK()
    {
        gNUM_IN_GW_CH_MASK = 3;
    }
    internal static void Init_gNUM_RU_GW_CH_MASK()
    {
        gNUM_RU_GW_CH_MASK = 2;
    }
    internal static void Init_gNUM_KZ_GW_CH_MASK()
    {
        gNUM_KZ_GW_CH_MASK = 3;
    }
    internal static void Init_gNUM_IL_GW_CH_MASK()
    {
        gNUM_IL_GW_CH_MASK = 2;
    }
    /// <summary>
    /// The four PERF target mask values start at 0x7, binary 111, which sets the lowest three bits.
    /// The PER and POW variants for both ED and GW begin identical.
    /// </summary>
    internal static void Init_gPERF_PER_ED_TARGET_MASK_VAL()
    {
        gPERF_PER_ED_TARGET_MASK_VAL = 0x7;
    }
    internal static void Init_gPERF_POW_ED_TARGET_MASK_VAL()
    {
        gPERF_POW_ED_TARGET_MASK_VAL = 0x7;
    }
    internal static void Init_gPERF_PER_GW_TARGET_MASK_VAL()
    {
        gPERF_PER_GW_TARGET_MASK_VAL = 0x7;
    }
    internal static void Init_gPERF_POW_GW_TARGET_MASK_VAL()
    {
        gPERF_POW_GW_TARGET_MASK_VAL = 0x7;
    }
    /// <summary>
    /// The OTAA masks are 0x7 (bits 0 to 2) for EU8, EU4, AS, IN and KZ, and 3 (bits 0 and 1) for
    /// KR, RU and IL. The ABP masks below use exactly the same split per region, so after reset
    /// each region's OTAA mask equals its ABP mask.
    /// </summary>
    internal static void Init_gEU8_CH_MASK_OTAA()
    {
        gEU8_CH_MASK_OTAA = 0x7;
    }
    internal static void Init_gEU4_CH_MASK_OTAA()
    {
        gEU4_CH_MASK_OTAA = 0x7;
    }
    internal static void Init_gAS_CH_MASK_OTAA()
    {
        gAS_CH_MASK_OTAA = 0x7;
    }
    internal static void Init_gKR_CH_MASK_OTAA()
    {
        gKR_CH_MASK_OTAA = 3;
    }
    internal static void Init_gIN_CH_MASK_OTAA()
    {
        gIN_CH_MASK_OTAA = 0x7;
    }
    internal static void Init_gRU_CH_MASK_OTAA()
    {
        gRU_CH_MASK_OTAA = 3;
    }
    internal static void Init_gKZ_CH_MASK_OTAA()
    {
        gKZ_CH_MASK_OTAA = 0x7;
    }
    internal static void Init_gIL_CH_MASK_OTAA()
    {
        gIL_CH_MASK_OTAA = 3;
    }
    /// <summary>
    /// Each ABP default is written separately from its OTAA counterpart, so changing one region's
    /// value here leaves its OTAA value as it was.
    /// </summary>
    internal static void Init_gEU8_CH_MASK_ABP()
    {
        gEU8_CH_MASK_ABP = 0x7;
    }
    internal static void Init_gEU4_CH_MASK_ABP()
    {
        gEU4_CH_MASK_ABP = 0x7;
    }
    internal static void Init_gAS_CH_MASK_ABP()
    {
        gAS_CH_MASK_ABP = 0x7;
    }
    internal static void Init_gKR_CH_MASK_ABP()
    {
        gKR_CH_MASK_ABP = 3;
    }
    internal static void Init_gIN_CH_MASK_ABP()
    {
        gIN_CH_MASK_ABP = 0x7;
    }
    internal static void Init_gRU_CH_MASK_ABP()
    {
        gRU_CH_MASK_ABP = 3;
    }
    internal static void Init_gKZ_CH_MASK_ABP()
    {
        gKZ_CH_MASK_ABP = 0x7;
    }
    internal static void Init_gIL_CH_MASK_ABP()
    {
        gIL_CH_MASK_ABP = 3;
    }

    /// <summary>
    /// Each MIN_CH_MASK field starts at 1, which sets only bit 0, for all eleven regions: US, AU,
    /// CN, EU8, EU4, KR, AS, IN, RU, KZ and IL.
    /// </summary>
    internal static void Init_gUS_MIN_CH_MASK()
    {
        gUS_MIN_CH_MASK = 1;
    }
    internal static void Init_gAU_MIN_CH_MASK()
    {
        gAU_MIN_CH_MASK = 1;
    }
    internal static void Init_gCN_MIN_CH_MASK()
    {
        gCN_MIN_CH_MASK = 1;
    }
    internal static void Init_gEU8_MIN_CH_MASK()
    {
        gEU8_MIN_CH_MASK = 1;
    }
    internal static void Init_gEU4_MIN_CH_MASK()
    {
        gEU4_MIN_CH_MASK = 1;
    }
    internal static void Init_gKR_MIN_CH_MASK()
    {
        gKR_MIN_CH_MASK = 1;
    }
    internal static void Init_gAS_MIN_CH_MASK()
    {
        gAS_MIN_CH_MASK = 1;
    }
    internal static void Init_gIN_MIN_CH_MASK()
    {
        gIN_MIN_CH_MASK = 1;
    }
    internal static void Init_gRU_MIN_CH_MASK()
    {
        gRU_MIN_CH_MASK = 1;
    }
    internal static void Init_gKZ_MIN_CH_MASK()
    {
        gKZ_MIN_CH_MASK = 1;
    }
    internal static void Init_gIL_MIN_CH_MASK()
    {
        gIL_MIN_CH_MASK = 1;
    }

    /// <summary>
    /// MAX_CH_MASK is 255 (0xFF, eight bits) for every region except IN. For every region, the MIN
    /// value of 1 stays below the MAX value.
    /// </summary>
    internal static void Init_gUS_MAX_CH_MASK()
    {
        gUS_MAX_CH_MASK = 255;
    }
    internal static void Init_gAU_MAX_CH_MASK()
    {
        gAU_MAX_CH_MASK = 255;
    }
    internal static void Init_gCN_MAX_CH_MASK()
    {
        gCN_MAX_CH_MASK = 255;
    }
    internal static void Init_gEU8_MAX_CH_MASK()
    {
        gEU8_MAX_CH_MASK = 255;
    }
    internal static void Init_gEU4_MAX_CH_MASK()
    {
        gEU4_MAX_CH_MASK = 255;
    }
    internal static void Init_gKR_MAX_CH_MASK()
    {
        gKR_MAX_CH_MASK = 255;
    }
    internal static void Init_gAS_MAX_CH_MASK()
    {
        gAS_MAX_CH_MASK = 255;
    }
    /// <summary>
    /// 127 is 0x7F: bit 7 is clear and seven bits are set, one short of the 255 the other regions
    /// use.
    /// </summary>
    internal static void Init_gIN_MAX_CH_MASK()
    {
        gIN_MAX_CH_MASK = 127;
    }
    internal static void Init_gRU_MAX_CH_MASK()
    {
        gRU_MAX_CH_MASK = 255;
    }
    internal static void Init_gKZ_MAX_CH_MASK()
    {
        gKZ_MAX_CH_MASK = 255;
    }
    internal static void Init_gIL_MAX_CH_MASK()
    {
        gIL_MAX_CH_MASK = 255;
    }
    /// <summary>
    /// All three gCK_GW_SENS_FREQ flags start false.
    /// </summary>
    internal static void Init_gCK_GW_SENS_FREQ0()
    {
        gCK_GW_SENS_FREQ0 = false;
    }
    internal static void Init_gCK_GW_SENS_FREQ1()
    {
        gCK_GW_SENS_FREQ1 = false;
    }
    internal static void Init_gCK_GW_SENS_FREQ2()
    {
        gCK_GW_SENS_FREQ2 = false;
    }
    /// <summary>
    /// gBusyLBT resets to 0, together with the total and current-item estimated and elapsed times
    /// and their two enable fields.
    /// </summary>
    internal static void Init_gBusyLBT()
    {
        gBusyLBT = 0;
    }
    internal static void Init_gTotalEstTime()
    {
        gTotalEstTime = 0;
    }
    internal static void Init_gTotalElpsTime()
    {
        gTotalElpsTime = 0;
    }
    internal static void Init_gCurrItemEstTime()
    {
        gCurrItemEstTime = 0;
    }
    internal static void Init_gCurrItemElpsTime()
    {
        gCurrItemElpsTime = 0;
    }
    internal static void Init_gTotalTimeEn()
    {
        gTotalTimeEn = 0;
    }
    internal static void Init_gCurrItemTimeEn()
    {
        gCurrItemTimeEn = 0;
    }
    internal static void Init_gStop_resizing()
    {
        gStop_resizing = 0;
    }
    internal static void Init_gClassSelected()
    {
        gClassSelected = 0;
    }
    internal static void Init_gDutCmdEolType()
    {
        gDutCmdEolType = 0;
    }
    /// <summary>
    /// 1.5 is the only non-zero value in this run, and it is exact in single precision, so the
    /// float cast keeps it unchanged.
    /// </summary>
    internal static void Init_gDutCmdSeqCmdIntv()
    {
        gDutCmdSeqCmdIntv = (float)(1.5);
    }
    internal static void Init_gRWC5020_IsConnected()
    {
        gRWC5020_IsConnected = 0;
    }
    /// <summary>
    /// gLanOpen starts true, whereas port_open further down starts false and gRWC5020_IsConnected
    /// starts at 0.
    /// </summary>
    internal static void Init_gLanOpen()
    {
        gLanOpen = true;
    }
    internal static void Init_g_RunStatCnt()
    {
        g_RunStatCnt = 0;
    }
    internal static void Init_gGenReport()
    {
        gGenReport = 0;
    }
    internal static void Init_gAtest_flag()
    {
        gAtest_flag = 0;
    }
    internal static void Init_gProgRunningFlag()
    {
        gProgRunningFlag = 0;
    }
    internal static void Init_gSkipFlag()
    {
        gSkipFlag = 0;
    }
    /// <summary>
    /// gForStartIdx and gForEndIdx both start at 0, so the start value equals the end value.
    /// gFOR_ITER and gFOR_RUN_NUM also start at 0.
    /// </summary>
    internal static void Init_gForStartIdx()
    {
        gForStartIdx = 0;
    }
    internal static void Init_gForEndIdx()
    {
        gForEndIdx = 0;
    }
    internal static void Init_gFOR_ITER()
    {
        gFOR_ITER = 0;
    }
    internal static void Init_gFOR_RUN_NUM()
    {
        gFOR_RUN_NUM = 0;
    }
    internal static void Init_gRunStopFlag()
    {
        gRunStopFlag = 0;
    }
    internal static void Init_gPerfSelectedImemCnt()
    {
        gPerfSelectedImemCnt = 0;
    }
    internal static void Init_gPerfTestingImemCnt()
    {
        gPerfTestingImemCnt = 0;
    }
    /// <summary>
    /// gEquipId and gTesterMode are set from the named members RF_TEST_GEN_4 and MASS_PROD, not
    /// from numbers. Their underlying values therefore follow whatever those members are defined as
    /// in _equip_id_t and _tester_mode_t.
    /// </summary>
    internal static void Init_gEquipId()
    {
        gEquipId = _equip_id_t.RF_TEST_GEN_4;
    }
    internal static void Init_gTesterMode()
    {
        gTesterMode = _tester_mode_t.MASS_PROD;
    }
    internal static void Init_gTesterRecog()
    {
        gTesterRecog = 0;
    }
    internal static void Init_gDabInfoSelected()
    {
        gDabInfoSelected = 0;
    }
    internal static void Init_gDrmInfoSelected()
    {
        gDrmInfoSelected = 0;
    }
    /// <summary>
    /// gDabInfoPopNum starts at 2 and gDrmInfoPopNum at 1, while the two matching Selected fields
    /// start at 0.
    /// </summary>
    internal static void Init_gDabInfoPopNum()
    {
        gDabInfoPopNum = 2;
    }
    internal static void Init_gDrmInfoPopNum()
    {
        gDrmInfoPopNum = 1;
    }
    internal static void Init_gLoraLinkTOVal()
    {
        gLoraLinkTOVal = 0;
    }
    /// <summary>
    /// The four gJumpedFrom fields (EuCerti, UsCerti, KrCerti and SKTCerti) reset to 0
    /// independently of one another.
    /// </summary>
    internal static void Init_gJumpedFromEuCerti()
    {
        gJumpedFromEuCerti = 0;
    }
    internal static void Init_gJumpedFromUsCerti()
    {
        gJumpedFromUsCerti = 0;
    }
    internal static void Init_gJumpedFromKrCerti()
    {
        gJumpedFromKrCerti = 0;
    }
    internal static void Init_gJumpedFromSKTCerti()
    {
        gJumpedFromSKTCerti = 0;
    }
    internal static void Init_gSubIpValid()
    {
        gSubIpValid = 0;
    }
    /// <summary>
    /// gPerfPowStepResol starts at 1, not 0.
    /// </summary>
    internal static void Init_gPerfPowStepResol()
    {
        gPerfPowStepResol = 1;
    }
    internal static void Init_port_open()
    {
        port_open = false;
    }
    internal static void Init_gPerfTestedRegion()
    {
        gPerfTestedRegion = 0;
    }
    internal static void Init_gDemoPrjFlag()
    {
        gDemoPrjFlag = 0;
    }

    // frequencies
    internal static void Init_gBconFreq_EU8()
    {
        // The beacon values are 0 for US, AU and CN and non-zero for the rest: EU8 869.525, EU4
        // 434.665, KR 923.1, AS 923.4, IN 866.55, RU 869.1, KZ 866.7 and IL 918.7. These are
        // double literals with no cast, so a decimal fraction such as 869.525 is held as the
        // nearest binary double, not exactly.
        gBconFreq_EU8 = 869.525;
    }
    internal static void Init_gBconFreq_EU4()
    {
        gBconFreq_EU4 = 434.665;
    }
    internal static void Init_gBconFreq_US()
    {
        gBconFreq_US = 0;
    }
    internal static void Init_gBconFreq_AU()
    {
        gBconFreq_AU = 0;
    }
    internal static void Init_gBconFreq_CN()
    {
        gBconFreq_CN = 0;
    }
    internal static void Init_gBconFreq_KR()
    {
        gBconFreq_KR = 923.1;
    }
    internal static void Init_gBconFreq_AS()
    {
        gBconFreq_AS = 923.4;
    }
    internal static void Init_gBconFreq_IN()
    {
        gBconFreq_IN = 866.55;
    }
    internal static void Init_gBconFreq_RU()
    {
        gBconFreq_RU = 869.1;
    }
    internal static void Init_gBconFreq_KZ()
    {
        gBconFreq_KZ = 866.7;
    }
    internal static void Init_gBconFreq_IL()
    {
        gBconFreq_IL = 918.7;
    }
    /// <summary>
    /// The ping values match the beacon values region by region, with one exception: RU gets 868.9
    /// here against a beacon value of 869.1. As with the beacon values, US, AU and CN are 0.
    /// </summary>
    internal static void Init_gPingFreq_EU8()
    {
        gPingFreq_EU8 = 869.525;
    }
    internal static void Init_gPingFreq_EU4()
    {
        gPingFreq_EU4 = 434.665;
    }
    internal static void Init_gPingFreq_US()
    {
        gPingFreq_US = 0;
    }
    internal static void Init_gPingFreq_AU()
    {
        gPingFreq_AU = 0;
    }
    internal static void Init_gPingFreq_CN()
    {
        gPingFreq_CN = 0;
    }
    internal static void Init_gPingFreq_KR()
    {
        gPingFreq_KR = 923.1;
    }
    internal static void Init_gPingFreq_AS()
    {
        gPingFreq_AS = 923.4;
    }
    internal static void Init_gPingFreq_IN()
    {
        gPingFreq_IN = 866.55;
    }
    internal static void Init_gPingFreq_RU()
    {
        // This is the only region whose ping value differs from its beacon value.
        gPingFreq_RU = 868.9;
    }
    internal static void Init_gPingFreq_KZ()
    {
        gPingFreq_KZ = 866.7;
    }
    internal static void Init_gPingFreq_IL()
    {
        gPingFreq_IL = 918.7;
    }
    /// <summary>
    /// gProtAsChMode and gProtCnChPlan start at 0, the same as gAsChMd and gCnChPlan.
    /// </summary>
    internal static void Init_gProtAsChMode()
    {
        gProtAsChMode = 0;
    }
    internal static void Init_gProtCnChPlan()
    {
        gProtCnChPlan = 0;
    }
    /// <summary>
    /// The Mfg settings reset to the following values. Power is -10.0, frequency 900.0, ploss 0.0,
    /// rx_g 1 and the warn field 60. sig_mode, network, sf, bw, cr and both pol fields are 0. tout
    /// is 2, FSK fm_dev and dr are 50, swd_sz is 3 and pre_sz is 8. tx_intv is 0.05, pkt_num 50 and
    /// pl_sz 16. The Nst_Sg and Nst_Sa groups use the same numbers for every field name they share.
    /// </summary>
    internal static void Init_gMfg_Rx_AGC()
    {
        gMfg_Rx_AGC = 0;
    }
    internal static void Init_gMfg_tx_pow()
    {
        gMfg_tx_pow = (float)-10.0;
    }
    internal static void Init_gMfg_freq()
    {
        gMfg_freq = (float)900.0;
    }
    internal static void Init_gMfg_ploss()
    {
        gMfg_ploss = (float)0.0;
    }
    internal static void Init_gMfg_rx_g()
    {
        gMfg_rx_g = 1;
    }
    internal static void Init_gMfg_rx_gain_warn_to()
    {
        gMfg_rx_gain_warn_to = 60;
    }
    internal static void Init_gMfg_sig_mode()
    {
        gMfg_sig_mode = 0;
    }
    internal static void Init_gMfg_network()
    {
        gMfg_network = 0;
    }
    internal static void Init_gMfg_sf()
    {
        gMfg_sf = 0;
    }
    internal static void Init_gMfg_bw()
    {
        gMfg_bw = 0;
    }
    internal static void Init_gMfg_cr()
    {
        gMfg_cr = 0;
    }
    internal static void Init_gMfg_tx_pol()
    {
        gMfg_tx_pol = 0;
    }
    internal static void Init_gMfg_rx_pol()
    {
        gMfg_rx_pol = 0;
    }
    internal static void Init_gMfg_tout()
    {
        // gMfg_tout starts at 2 and gMfg_to at 5; each is a separate field with its own default.
        gMfg_tout = 2;
    }
    internal static void Init_gMfg_fsk_fm_dev()
    {
        gMfg_fsk_fm_dev = 50;
    }
    internal static void Init_gMfg_fsk_dr()
    {
        gMfg_fsk_dr = 50;
    }
    internal static void Init_gMfg_fsk_swd_sz()
    {
        gMfg_fsk_swd_sz = 3;
    }
    internal static void Init_gMfg_pre_sz()
    {
        gMfg_pre_sz = 8;
    }
    internal static void Init_gMfg_tx_intv()
    {
        // 0.05 here, and 0.1 in gMfg_per_cri, carry no float cast. Neither number has an exact
        // binary form, so the stored value is the nearest representable one.
        gMfg_tx_intv = 0.05;
    }
    internal static void Init_gMfg_pkt_num()
    {
        gMfg_pkt_num = 50;
    }
    internal static void Init_gMfg_pl_sz()
    {
        gMfg_pl_sz = 16;
    }
    internal static void Init_gMfg_per_cri()
    {
        gMfg_per_cri = 0.1;
    }
    /// <summary>
    /// The defaults keep gMfg_pow_ucri above gMfg_pow_dcri, 14 against -30, a gap of 44.
    /// </summary>
    internal static void Init_gMfg_pow_ucri()
    {
        gMfg_pow_ucri = (float)14.0;
    }
    internal static void Init_gMfg_pow_dcri()
    {
        gMfg_pow_dcri = (float)-30.0;
    }
    internal static void Init_gMfg_to()
    {
        gMfg_to = 5;
    }
    /// <summary>
    /// The Nst_Sg group repeats the Mfg defaults field for field: -10.0, 900.0, 0.0, 0, 1, zeros
    /// for the mode and polarity selectors, then 2, 50, 50, 3, 8, 0.05, 50 and 16.
    /// </summary>
    internal static void Init_gNst_Sg_tx_pow()
    {
        gNst_Sg_tx_pow = (float)-10.0;
    }
    internal static void Init_gNst_Sg_freq()
    {
        gNst_Sg_freq = (float)900.0;
    }
    internal static void Init_gNst_Sg_ploss()
    {
        gNst_Sg_ploss = (float)0.0;
    }
    internal static void Init_gNst_Sg_Rx_AGC()
    {
        gNst_Sg_Rx_AGC = 0;
    }
    internal static void Init_gNst_Sg_rx_g()
    {
        gNst_Sg_rx_g = 1;
    }
    internal static void Init_gNst_Sg_sig_mode()
    {
        gNst_Sg_sig_mode = 0;
    }
    internal static void Init_gNst_Sg_network()
    {
        gNst_Sg_network = 0;
    }
    internal static void Init_gNst_Sg_sf()
    {
        gNst_Sg_sf = 0;
    }
    internal static void Init_gNst_Sg_bw()
    {
        gNst_Sg_bw = 0;
    }
    internal static void Init_gNst_Sg_cr()
    {
        gNst_Sg_cr = 0;
    }
    internal static void Init_gNst_Sg_tx_pol()
    {
        gNst_Sg_tx_pol = 0;
    }
    internal static void Init_gNst_Sg_rx_pol()
    {
        gNst_Sg_rx_pol = 0;
    }
    internal static void Init_gNst_Sg_tout()
    {
        gNst_Sg_tout = 2;
    }
    internal static void Init_gNst_Sg_fsk_fm_dev()
    {
        gNst_Sg_fsk_fm_dev = 50;
    }
    internal static void Init_gNst_Sg_fsk_dr()
    {
        gNst_Sg_fsk_dr = 50;
    }
    internal static void Init_gNst_Sg_fsk_swd_sz()
    {
        gNst_Sg_fsk_swd_sz = 3;
    }
    internal static void Init_gNst_Sg_pre_sz()
    {
        gNst_Sg_pre_sz = 8;
    }
    internal static void Init_gNst_Sg_tx_intv()
    {
        gNst_Sg_tx_intv = 0.05;
    }
    internal static void Init_gNst_Sg_pkt_num()
    {
        gNst_Sg_pkt_num = 50;
    }
    internal static void Init_gNst_Sg_pl_sz()
    {
        gNst_Sg_pl_sz = 16;
    }
    /// <summary>
    /// The Nst_Sa group repeats the Nst_Sg defaults exactly.
    /// </summary>
    internal static void Init_gNst_Sa_tx_pow()
    {
        gNst_Sa_tx_pow = (float)-10.0;
    }
    internal static void Init_gNst_Sa_freq()
    {
        gNst_Sa_freq = (float)900.0;
    }
    internal static void Init_gNst_Sa_ploss()
    {
        gNst_Sa_ploss = (float)0.0;
    }
    internal static void Init_gNst_Sa_Rx_AGC()
    {
        gNst_Sa_Rx_AGC = 0;
    }
    internal static void Init_gNst_Sa_rx_g()
    {
        gNst_Sa_rx_g = 1;
    }
    internal static void Init_gNst_Sa_sig_mode()
    {
        gNst_Sa_sig_mode = 0;
    }
    internal static void Init_gNst_Sa_network()
    {
        gNst_Sa_network = 0;
    }
    internal static void Init_gNst_Sa_sf()
    {
        gNst_Sa_sf = 0;
    }
    internal static void Init_gNst_Sa_bw()
    {
        gNst_Sa_bw = 0;
    }
    internal static void Init_gNst_Sa_cr()
    {
        gNst_Sa_cr = 0;
    }
    internal static void Init_gNst_Sa_tx_pol()
    {
        gNst_Sa_tx_pol = 0;
    }
    internal static void Init_gNst_Sa_rx_pol()
    {
        gNst_Sa_rx_pol = 0;
    }
    internal static void Init_gNst_Sa_tout()
    {
        gNst_Sa_tout = 2;
    }
    internal static void Init_gNst_Sa_fsk_fm_dev()
    {
        gNst_Sa_fsk_fm_dev = 50;
    }
    internal static void Init_gNst_Sa_fsk_dr()
    {
        gNst_Sa_fsk_dr = 50;
    }
    internal static void Init_gNst_Sa_fsk_swd_sz()
    {
        gNst_Sa_fsk_swd_sz = 3;
    }
    internal static void Init_gNst_Sa_pre_sz()
    {
        gNst_Sa_pre_sz = 8;
    }
    internal static void Init_gNst_Sa_tx_intv()
    {
        gNst_Sa_tx_intv = 0.05;
    }
    internal static void Init_gNst_Sa_pkt_num()
    {
        gNst_Sa_pkt_num = 50;
    }
    internal static void Init_gNst_Sa_pl_sz()
    {
        gNst_Sa_pl_sz = 16;
    }
    /// <summary>
    /// gNst_Sa_pre_size and gNst_Sa_pre_sz are distinct fields, and both are set to 8, so they
    /// agree right after reset.
    /// </summary>
    internal static void Init_gNst_Sa_pre_size()
    {
        gNst_Sa_pre_size = 8;
    }
    /// <summary>
    /// Each _back field starts with the same value as its counterpart without the suffix, so right
    /// after both are reset they compare equal. For example, gMfg_tx_pow_back is -10.0 and
    /// gMfg_pkt_num_back is 50. Some names differ from their partners: gMfg_rx_g_warn_to_back
    /// matches gMfg_rx_gain_warn_to (both 60), and the fsk_sword_sz_back fields match fsk_swd_sz
    /// (both 3).
    /// </summary>
    internal static void Init_gMfg_Rx_AGC_back()
    {
        gMfg_Rx_AGC_back = 0;
    }
    internal static void Init_gMfg_tx_pow_back()
    {
        gMfg_tx_pow_back = (float)-10.0;
    }
    internal static void Init_gMfg_freq_back()
    {
        gMfg_freq_back = (float)900.0;
    }
    internal static void Init_gMfg_ploss_back()
    {
        gMfg_ploss_back = (float)0.0;
    }
    internal static void Init_gMfg_rx_g_back()
    {
        gMfg_rx_g_back = 1;
    }
    internal static void Init_gMfg_rx_g_warn_to_back()
    {
        gMfg_rx_g_warn_to_back = 60;
    }
    internal static void Init_gMfg_sig_mode_back()
    {
        gMfg_sig_mode_back = 0;
    }
    internal static void Init_gMfg_network_back()
    {
        gMfg_network_back = 0;
    }
    internal static void Init_gMfg_sf_back()
    {
        gMfg_sf_back = 0;
    }
    internal static void Init_gMfg_bw_back()
    {
        gMfg_bw_back = 0;
    }
    internal static void Init_gMfg_cr_back()
    {
        gMfg_cr_back = 0;
    }
    internal static void Init_gMfg_tx_pol_back()
    {
        gMfg_tx_pol_back = 0;
    }
    internal static void Init_gMfg_rx_pol_back()
    {
        gMfg_rx_pol_back = 0;
    }
    internal static void Init_gMfg_tout_back()
    {
        gMfg_tout_back = 2;
    }
    internal static void Init_gMfg_fsk_fm_dev_back()
    {
        gMfg_fsk_fm_dev_back = 50;
    }
    internal static void Init_gMfg_fsk_dr_back()
    {
        gMfg_fsk_dr_back = 50;
    }
    internal static void Init_gMfg_fsk_sword_sz_back()
    {
        gMfg_fsk_sword_sz_back = 3;
    }
    internal static void Init_gMfg_pre_sz_back()
    {
        gMfg_pre_sz_back = 8;
    }
    internal static void Init_gMfg_tx_intv_back()
    {
        gMfg_tx_intv_back = 0.05;
    }
    internal static void Init_gMfg_pkt_num_back()
    {
        gMfg_pkt_num_back = 50;
    }
    internal static void Init_gMfg_pl_sz_back()
    {
        gMfg_pl_sz_back = 16;
    }
    internal static void Init_gMfg_per_cri_back()
    {
        gMfg_per_cri_back = 0.1;
    }
    internal static void Init_gMfg_pow_ucri_back()
    {
        gMfg_pow_ucri_back = (float)14.0;
    }
    internal static void Init_gMfg_pow_dcri_back()
    {
        gMfg_pow_dcri_back = (float)-30.0;
    }
    internal static void Init_gMfg_to_back()
    {
        gMfg_to_back = 5;
    }
    /// <summary>
    /// The Nst_Sg _back fields mirror the live Nst_Sg defaults: -10.0, 900.0, 0.0, 1, zeros for the
    /// selectors, then 2, 50, 50, 3, 8, 0.05, 50 and 16.
    /// </summary>
    internal static void Init_gNst_Sg_tx_pow_back()
    {
        gNst_Sg_tx_pow_back = (float)-10.0;
    }
    internal static void Init_gNst_Sg_freq_back()
    {
        gNst_Sg_freq_back = (float)900.0;
    }
    internal static void Init_gNst_Sg_ploss_back()
    {
        gNst_Sg_ploss_back = (float)0.0;
    }
    internal static void Init_gNst_Sg_rx_g_back()
    {
        gNst_Sg_rx_g_back = 1;
    }
    internal static void Init_gNst_Sg_sig_mode_back()
    {
        gNst_Sg_sig_mode_back = 0;
    }
    internal static void Init_gNst_Sg_network_back()
    {
        gNst_Sg_network_back = 0;
    }
    internal static void Init_gNst_Sg_sf_back()
    {
        gNst_Sg_sf_back = 0;
    }
    internal static void Init_gNst_Sg_bw_back()
    {
        gNst_Sg_bw_back = 0;
    }
    internal static void Init_gNst_Sg_cr_back()
    {
        gNst_Sg_cr_back = 0;
    }
    internal static void Init_gNst_Sg_tx_pol_back()
    {
        gNst_Sg_tx_pol_back = 0;
    }
    internal static void Init_gNst_Sg_rx_pol_back()
    {
        gNst_Sg_rx_pol_back = 0;
    }
    internal static void Init_gNst_Sg_tout_back()
    {
        gNst_Sg_tout_back = 2;
    }
    internal static void Init_gNst_Sg_fsk_fm_dev_back()
    {
        gNst_Sg_fsk_fm_dev_back = 50;
    }
    internal static void Init_gNst_Sg_fsk_dr_back()
    {
        gNst_Sg_fsk_dr_back = 50;
    }
    internal static void Init_gNst_Sg_fsk_sword_sz_back()
    {
        gNst_Sg_fsk_sword_sz_back = 3;
    }
    internal static void Init_gNst_Sg_pre_sz_back()
    {
        gNst_Sg_pre_sz_back = 8;
    }
    internal static void Init_gNst_Sg_tx_intv_back()
    {
        gNst_Sg_tx_intv_back = 0.05;
    }
    internal static void Init_gNst_Sg_pkt_num_back()
    {
        gNst_Sg_pkt_num_back = 50;
    }
    internal static void Init_gNst_Sg_pl_sz_back()
    {
        gNst_Sg_pl_sz_back = 16;
    }
    /// <summary>
    /// The Nst_Sa _back fields use the same defaults as the Nst_Sg _back fields and as the live
    /// Nst_Sa fields.
    /// </summary>
    internal static void Init_gNst_Sa_tx_pow_back()
    {
        gNst_Sa_tx_pow_back = (float)-10.0;
    }
    internal static void Init_gNst_Sa_freq_back()
    {
        gNst_Sa_freq_back = (float)900.0;
    }
    internal static void Init_gNst_Sa_ploss_back()
    {
        gNst_Sa_ploss_back = (float)0.0;
    }
    internal static void Init_gNst_Sa_rx_g_back()
    {
        gNst_Sa_rx_g_back = 1;
    }
    internal static void Init_gNst_Sa_sig_mode_back()
    {
        gNst_Sa_sig_mode_back = 0;
    }
    internal static void Init_gNst_Sa_network_back()
    {
        gNst_Sa_network_back = 0;
    }
    internal static void Init_gNst_Sa_sf_back()
    {
        gNst_Sa_sf_back = 0;
    }
    internal static void Init_gNst_Sa_bw_back()
    {
        gNst_Sa_bw_back = 0;
    }
    internal static void Init_gNst_Sa_cr_back()
    {
        gNst_Sa_cr_back = 0;
    }
    internal static void Init_gNst_Sa_tx_pol_back()
    {
        gNst_Sa_tx_pol_back = 0;
    }
    internal static void Init_gNst_Sa_rx_pol_back()
    {
        gNst_Sa_rx_pol_back = 0;
    }
    internal static void Init_gNst_Sa_tout_back()
    {
        gNst_Sa_tout_back = 2;
    }
    internal static void Init_gNst_Sa_fsk_fm_dev_back()
    {
        gNst_Sa_fsk_fm_dev_back = 50;
    }
    internal static void Init_gNst_Sa_fsk_dr_back()
    {
        gNst_Sa_fsk_dr_back = 50;
    }
    internal static void Init_gNst_Sa_fsk_sword_sz_back()
    {
        gNst_Sa_fsk_sword_sz_back = 3;
    }
    internal static void Init_gNst_Sa_pre_sz_back()
    {
        gNst_Sa_pre_sz_back = 8;
    }
    internal static void Init_gNst_Sa_tx_intv_back()
    {
        gNst_Sa_tx_intv_back = 0.05;
    }
    internal static void Init_gNst_Sa_pkt_num_back()
    {
        gNst_Sa_pkt_num_back = 50;
    }
    internal static void Init_gNst_Sa_pl_sz_back()
    {
        gNst_Sa_pl_sz_back = 16;
    }

    /// <summary>
    /// gPERF_EMU_ERR, gPERF_EMU_CNT and gPERF_EMU_ITR all reset to 0.
    /// </summary>
    internal static void Init_gPERF_EMU_ERR()
    {
        gPERF_EMU_ERR = 0;
    }
    internal static void Init_gPERF_EMU_CNT()
    {
        gPERF_EMU_CNT = 0;
    }
    internal static void Init_gPERF_EMU_ITR()
    {
        gPERF_EMU_ITR = 0;
    }
    /// <summary>
    /// The index bounds split 0 to 32 into three ranges that touch end to start: RX1 runs from 0 to
    /// 8, RX2 from 8 to 16 and POW from 16 to 32, giving widths of 8, 8 and 16. Changing one END
    /// value without the next STT value leaves a gap or an overlap between neighbouring ranges.
    /// </summary>
    internal static void Init_IDX_STT_OF_RX1()
    {
        IDX_STT_OF_RX1 = 0;
    }
    internal static void Init_IDX_END_OF_RX1()
    {
        // Init_IDX_GWT_POW copies this field, so changing 8 here also changes IDX_GWT_POW,
        // provided that method runs afterwards.
        IDX_END_OF_RX1 = 8;
    }
    internal static void Init_IDX_STT_OF_RX2()
    {
        IDX_STT_OF_RX2 = 8;
    }
    internal static void Init_IDX_END_OF_RX2()
    {
        IDX_END_OF_RX2 = 16;
    }
    internal static void Init_IDX_STT_OF_POW()
    {
        IDX_STT_OF_POW = 16;
    }
    internal static void Init_IDX_END_OF_POW()
    {
        IDX_END_OF_POW = 32;
    }
    internal static void Init_DUT_INI_Ver()
    {
        DUT_INI_Ver = 1.13;
    }
    internal static void Init_IDX_GWT_POW()
    {
        // This method copies the current IDX_END_OF_RX1 instead of a literal. If
        // Init_IDX_END_OF_RX1 has already run, the result is 8, which also equals IDX_STT_OF_RX2.
        // If it has not, IDX_GWT_POW takes whatever IDX_END_OF_RX1 holds at that moment. A later
        // reassignment of IDX_END_OF_RX1 does not reach IDX_GWT_POW until this method runs again.
        IDX_GWT_POW = IDX_END_OF_RX1;
    }
    internal static void Init_gPerGraphXleft()
    {
        gPerGraphXleft = -140;
    }
    internal static void Init_gPerGraphXRight()
    {
        gPerGraphXRight = -150;
    }
    internal static void Init_gXPIX_PER()
    {
        gXPIX_PER = 10;
    }
    /// <summary>
    /// gUpdataing_per_graph and gDoRefrashPer both reset to 0, and so does PERF_GW_FREQ_PF below.
    /// </summary>
    internal static void Init_gUpdataing_per_graph()
    {
        gUpdataing_per_graph = 0;
    }
    internal static void Init_gDoRefrashPer()
    {
        gDoRefrashPer = 0;
    }
    internal static void Init_PERF_GW_FREQ_PF()
    {
        PERF_GW_FREQ_PF = 0;
    }
    /// <summary>
    /// The done-time and elapsed-time fields all reset to 0. They cover RfCerti, Mfg, PerfPer,
    /// PerfNonReg, PerfLbt and Fuota, with separate Cert and RWC elapsed fields for Fuota.
    /// </summary>
    internal static void Init_gRfCertiDoneTime()
    {
        gRfCertiDoneTime = 0;
    }
    internal static void Init_gMfgDoneTime()
    {
        gMfgDoneTime = 0;
    }
    internal static void Init_gPerfPerDoneTime()
    {
        gPerfPerDoneTime = 0;
    }
    internal static void Init_gPerfNonRegDoneTime()
    {
        gPerfNonRegDoneTime = 0;
    }
    internal static void Init_gPerfLbtDoneTime()
    {
        gPerfLbtDoneTime=0;
    }
    internal static void Init_gFuotaDoneTime()
    {
        gFuotaDoneTime=0;
    }
    internal static void Init_gMfgElapsedTime()
    {
        gMfgElapsedTime = 0;
    }
    internal static void Init_gPerfPerElapsedTime()
    {
        gPerfPerElapsedTime = 0;
    }
    internal static void Init_gPerfLbtElapsedTime()
    {
        gPerfLbtElapsedTime=0;
    }
    internal static void Init_gPerfNonRegElapsedTime()
    {
        gPerfNonRegElapsedTime=0;
    }
    internal static void Init_gFuotaCertElapsedTime()
    {
        gFuotaCertElapsedTime=0;
    }
    internal static void Init_gFuotaRWCElapsedTime()
    {
        gFuotaRWCElapsedTime=0;
    }
    /// <summary>
    /// The RX1 and RX2 defaults are identical: POW_STEP 1, NUM_POW 10, TARGET_PER 0.1 and
    /// NUM_PACKET 60. The GW set further down repeats the same four values.
    /// </summary>
    internal static void Init_LORA_PERF_MEASURING_POW_IDX()
    {
        LORA_PERF_MEASURING_POW_IDX = 0;
    }
    internal static void Init_LORA_PERF_RX1_LAST_POW_STEP()
    {
        LORA_PERF_RX1_LAST_POW_STEP = 1;
    }
    internal static void Init_LORA_PERF_RX1_LAST_NUM_POW()
    {
        LORA_PERF_RX1_LAST_NUM_POW = 10;
    }
    internal static void Init_LORA_PERF_RX1_LAST_TARGET_PER()
    {
        // This 0.1 is the same literal as gMfg_per_cri.
        LORA_PERF_RX1_LAST_TARGET_PER = 0.1;
    }
    internal static void Init_LORA_PERF_RX1_LAST_NUM_PACKET()
    {
        // 60 here differs from the 50 used by gMfg_pkt_num and the Nst pkt_num fields.
        LORA_PERF_RX1_LAST_NUM_PACKET = 60;
    }
    internal static void Init_LORA_PERF_RX2_LAST_POW_STEP()
    {
        LORA_PERF_RX2_LAST_POW_STEP = 1;
    }
    internal static void Init_LORA_PERF_RX2_LAST_NUM_POW()
    {
        LORA_PERF_RX2_LAST_NUM_POW = 10;
    }
    internal static void Init_LORA_PERF_RX2_LAST_TARGET_PER()
    {
        LORA_PERF_RX2_LAST_TARGET_PER = 0.1;
    }
    internal static void Init_LORA_PERF_RX2_LAST_NUM_PACKET()
    {
        LORA_PERF_RX2_LAST_NUM_PACKET = 60;
    }
    internal static void Init_gLORA_PERF_MEASURING_PER_IDX()
    {
        gLORA_PERF_MEASURING_PER_IDX = 0;
    }
    internal static void Init_LORA_PERF_GW_MEASURED_POW_MX()
    {
        // MX, AV and MN all start at -1000, so they are equal to one another until something
        // overwrites them.
        LORA_PERF_GW_MEASURED_POW_MX = -1000;
    }
    internal static void Init_LORA_PERF_GW_MEASURED_POW_AV()
    {
        LORA_PERF_GW_MEASURED_POW_AV = -1000;
    }
    internal static void Init_LORA_PERF_GW_MEASURED_POW_MN()
    {
        LORA_PERF_GW_MEASURED_POW_MN = -1000;
    }
    internal static void Init_LORA_PERF_GW_TESTING_POW_CRI_MIN()
    {
        // The GW power criteria come in three pairs, TESTING, BACKUP and TESTED, and each pair
        // resets to a MIN of 29 and a MAX of 30. All three pairs therefore agree after reset, and
        // in each one MAX is one above MIN.
        LORA_PERF_GW_TESTING_POW_CRI_MIN = 29;
    }
    internal static void Init_LORA_PERF_GW_TESTING_POW_CRI_MAX()
    {
        LORA_PERF_GW_TESTING_POW_CRI_MAX = 30;
    }
    internal static void Init_LORA_PERF_GW_POW_CRI_MIN_BACKUP()
    {
        LORA_PERF_GW_POW_CRI_MIN_BACKUP = 29;
    }
    internal static void Init_LORA_PERF_GW_POW_CRI_MAX_BACKUP()
    {
        LORA_PERF_GW_POW_CRI_MAX_BACKUP = 30;
    }
    internal static void Init_LORA_PERF_GW_TESTED_POW_CRI_MIN()
    {
        LORA_PERF_GW_TESTED_POW_CRI_MIN = 29;
    }
    internal static void Init_LORA_PERF_GW_TESTED_POW_CRI_MAX()
    {
        LORA_PERF_GW_TESTED_POW_CRI_MAX = 30;
    }
    /// <summary>
    /// The GW defaults match the RX1 and RX2 values: step 1, 10, target 0.1 and 60.
    /// </summary>
    internal static void Init_LORA_PERF_GW_LAST_POW_STEP()
    {
        LORA_PERF_GW_LAST_POW_STEP = 1;
    }
    internal static void Init_LORA_PERF_GW_LAST_NUM_POW()
    {
        LORA_PERF_GW_LAST_NUM_POW = 10;
    }
    internal static void Init_LORA_PERF_GW_LAST_TARGET_PER()
    {
        LORA_PERF_GW_LAST_TARGET_PER = 0.1;
    }
    internal static void Init_LORA_PERF_GW_LAST_NUM_PACKET()
    {
        LORA_PERF_GW_LAST_NUM_PACKET = 60;
    }
    internal static void Init_LORA_PERF_GW_MEASURING_PER_IDX()
    {
        LORA_PERF_GW_MEASURING_PER_IDX = 0;
    }
    /// <summary>
    /// The region and DUT-type selectors for the GW and ED perf tests, and the gAsCerti node level
    /// and title index, all start at 0.
    /// </summary>
    internal static void Init_gLORA_PERF_GW_REGION()
    {
        gLORA_PERF_GW_REGION = 0;
    }
    internal static void Init_gLORA_PERF_ED_REGION()
    {
        gLORA_PERF_ED_REGION = 0;
    }
    internal static void Init_gLORA_PERF_DUT_TYPE()
    {
        gLORA_PERF_DUT_TYPE = 0;
    }
    internal static void Init_gAsCerti_NodeLevel()
    {
        gAsCerti_NodeLevel = 0;
    }
    internal static void Init_gAsCerti_Title_idx()
    {
        gAsCerti_Title_idx = 0;
    }
}
