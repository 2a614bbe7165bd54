/*
 * Declares the tool's shared value types: run-mode and status enums whose alias names fold onto a
 * few base values, SF and bandwidth indexes, SetText target and bitmap id constants, and the float
 * records that store gateway test results. Each record kind has a table struct holding a fixed
 * float buffer sized as records times fields. Its indexer hands out a ref to one record in place,
 * and a *_sf_result struct wraps one table. Module1 adds enums for test selection, script check
 * codes and the node indexes of each certification tree.
 */
using System.Runtime.InteropServices;

// what the tool is running; timer_stop_mon_Tick switches on the first set, the setters use the aliases
internal enum _run_mode_t
{
    /// <summary>
    /// Base modes take 0 to 15 in order. The aliases below reuse these values, so a switch can name
    /// each mode only once.
    /// </summary>
    RUN_LOGGING,
    RUN_CERTI_TEST,
    RUN_PERF_TEST,
    RUN_MFG,
    RUN_CAPTURE,
    RUN_RMT,
    RUN_DUT_CTRL,
    RUN_GEN_DOC,
    RUN_LBT_TEST,
    RUN_SCRIPT,
    RUN_GW_AUTO,
    RUN_FUOTA_AUTO,
    RUN_NST,
    RUN_NST_2,
    RUN_IDLE,
    RUN_STAT_MPC_LOGGING,

    RUN_TX_LORAWAN_CERT = RUN_CERTI_TEST,
    RUN_LORA_PERF_EVAL = RUN_PERF_TEST,
    RUN_MODE_RwcCmds = RUN_RMT,
    RUN_MODE_DutCmds = RUN_DUT_CTRL,
    RUN_STAT_GENERATING_DOC = RUN_GEN_DOC,
    RUN_LBT = RUN_LBT_TEST,
    AUTO_RUN = RUN_SCRIPT,
    RUN_GW_AD_TEST = RUN_GW_AUTO,
    RUN_STAT_GWSIM_AUTO = RUN_GW_AUTO,
    RUN_EVB_GW_FUNC_ATO = RUN_GW_AUTO,
    FUOTA_RWC = RUN_FUOTA_AUTO,
    RUN_FUOTA = RUN_FUOTA_AUTO,
    /// <summary>
    /// TEST_NST equals RUN_NST_2, not RUN_NST. IDLE_NST, _CONNECT_MODE, RUN_NONE and RUN_MODE_None
    /// all equal RUN_IDLE (14) and can't be told apart.
    /// </summary>
    TEST_NST = RUN_NST_2,
    RUN_NONE = RUN_IDLE,
    RUN_MODE_None = RUN_IDLE,
    _CONNECT_MODE = RUN_IDLE,
    IDLE_NST = RUN_IDLE,
}

internal enum _rwc_con_stat_t
{
    /// <summary>
    /// NONE is 0, so a default-initialized field starts as NONE.
    /// </summary>
    NONE,
    CONNECTING,
}

// MFG flow chart state (PN_MFG_FLOW_IMG_TRANSP_Paint: 0/1 first box)
internal enum _mfg_state_t
{
    MFG_IDLE,
    MFG_RUN_WAIT,
}

internal enum _equip_id_t
{
    RF_TEST_GEN_4,
}

internal enum _tester_mode_t
{
    MASS_PROD,
}

// SF column of the gateway results ([freq, sf]): SF7..SF12, then SF8/BW500
internal enum eCfg_sf_type
{
    /// <summary>
    /// SF7 is column 0 and SF8_BW500 column 6, seven columns in all.
    /// </summary>
    SF7,
    SF8,
    SF9,
    SF10,
    SF11,
    SF12,
    SF8_BW500,
}

internal enum eCfg_bw_type
{
    BW125,
    BW250,
    BW500,
    /// <summary>
    /// SF_FSK is set to 6 explicitly; no names are given to 3, 4 or 5.
    /// </summary>
    SF_FSK = 6,
}

internal static class MyConstants
{
    // SetText targets
    internal const int MSG_RES_ENG_TEST = 1000;
    internal const int MSG_RES_ENG_TEST_TMP = 2000;
    /// <summary>
    /// The report code passes the literal 2001 to SetText and add_chart_graph, so it matches this
    /// constant by value, not by name.
    /// </summary>
    internal const int MSG_RES_ENG_TEST_SUM = 2001;
    internal const int MSG_RES_CERT_LORA_DUAL_WRITE = 1015;

    // bitmap resource ids
    internal const int ID_BITMAP_PER_RATE_CHART = 124;
    internal const int ID_BITMAP_PER_GW_CHART = 125;
    internal const int ID_BITMAP_TX_POW_IDX_CHART = 126;
    internal const int ID_BITMAP_RESULT_CHART = 127;
    internal const int ID_BITMAP_CRYSTAL_CHART = 143;
    internal const int ID_BITMAP_SUMMARY_CHART_MOD = 166;

    // gPerfTestReportSel of the TX power title, perf item index of TX power 0 dBm
    internal const int PER_TESTING = 2;
    /// <summary>
    /// create_perf_summary_table takes its label group as i / 8, giving eight perf items per group.
    /// So item 16 is the first of the third group: 16 / 8 = 2.
    /// </summary>
    internal const int LB_PER_TX_POW_IDX_0_TITLE = 16;
}

// certification tree item: title node, sub node
internal struct tps_idx
{
    internal int lvl;
    internal int sub;
}

// gateway result records, [3 freq, 7 SF] memories of them
internal struct txpow_val
{
    /// <summary>
    /// Five floats, 20 bytes; tested is a float like the values.
    /// </summary>
    internal float tested;
    internal float tgt_pow;
    internal float avg_pow;
    internal float min_pow;
    internal float max_pow;
}

// sensitivity / CW interference record (sensitivity: PER in pow, power in per, as save_gw_sens_* writes SENS/POW)
internal struct nv
{
    internal float tested;
    internal float pow;
    internal float per;
}

internal struct cw_inf_result_val
{
    internal float tested;
    internal float pow;
    internal float per;
}

internal struct qt
{
    internal float tested;
    internal float per;
    internal float fofs;
}

internal struct rq
{
    internal float tested;
    internal float pow;
    internal float per;
}

/// <summary>
/// tested and test_sw share offset 0, so writing one overwrites the other. per and pow follow at 4
/// and 8, giving the 12-byte record that per_bcn_tbl's three floats per entry expect.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct per_bcn_type
{
    [FieldOffset(0)] internal float tested;
    [FieldOffset(0)] internal float test_sw;
    [FieldOffset(4)] internal float per;
    [FieldOffset(8)] internal float pow;
}

internal struct RSSI_RESULT_T
{
    internal float tested;
    internal float ch_min;
    internal float ch_avg;
    internal float ch_max;
    internal float ch_err;
    internal float sig_min;
    internal float sig_avg;
    internal float sig_max;
    internal float sig_err;
    internal float snr;
}

// RSSI record seen by the channel mean / error graphs
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct rssi_ch_err_type
{
    [FieldOffset(0)] internal float test_sw;
    [FieldOffset(8)] internal float ch_mean;
    [FieldOffset(16)] internal float ch_err;
    [FieldOffset(24)] internal float dbm;
}

// inline record tables, indexed like arrays (blittable, so the memories can be passed by pointer)
internal unsafe struct txpow_val_tbl
{
    /// <summary>
    /// 205 floats hold 41 txpow_val records of five floats each. The indexer casts the buffer start
    /// to txpow_val* and returns a ref to record i, so writes through it change the table in place;
    /// i must stay in 0 to 40.
    /// </summary>
    fixed float v[41 * 5];
    internal ref txpow_val this[int i] { get { fixed (float* p = v) { return ref ((txpow_val*)p)[i]; } } }
}

internal unsafe struct nv_tbl
{
    /// <summary>
    /// 123 floats, 41 nv records of three floats, i from 0 to 40.
    /// </summary>
    fixed float v[41 * 3];
    internal ref nv this[int i] { get { fixed (float* p = v) { return ref ((nv*)p)[i]; } } }
}

internal unsafe struct qt_tbl
{
    /// <summary>
    /// 81 qt records, i from 0 to 80.
    /// </summary>
    fixed float v[81 * 3];
    internal ref qt this[int i] { get { fixed (float* p = v) { return ref ((qt*)p)[i]; } } }
}

internal unsafe struct rq_tbl
{
    /// <summary>
    /// 50 rq records, i from 0 to 49.
    /// </summary>
    fixed float v[50 * 3];
    internal ref rq this[int i] { get { fixed (float* p = v) { return ref ((rq*)p)[i]; } } }
}

internal unsafe struct per_bcn_tbl
{
    /// <summary>
    /// 131 per_bcn_type records of 12 bytes each, i from 0 to 130.
    /// </summary>
    fixed float v[131 * 3];
    internal ref per_bcn_type this[int i] { get { fixed (float* p = v) { return ref ((per_bcn_type*)p)[i]; } } }
}

internal unsafe struct rssi_tbl
{
    /// <summary>
    /// 131 RSSI_RESULT_T records of ten floats, 5240 bytes in all.
    /// </summary>
    fixed float v[131 * 10];
    internal ref RSSI_RESULT_T this[int i] { get { fixed (float* p = v) { return ref ((RSSI_RESULT_T*)p)[i]; } } }
}

internal struct txpow_sf_result
{
    /// <summary>
    /// Each *_sf_result wraps one table, and assigning it copies the whole fixed buffer: 41 × 5 × 4
    /// = 820 bytes here.
    /// </summary>
    internal txpow_val_tbl result;
}

internal struct cw_sens_sf_result
{
    internal nv_tbl result;
}

internal struct fofs_sf_result
{
    internal qt_tbl result;
}

internal struct adj_sf_result
{
    internal rq_tbl result;
}

internal struct per_sf_result
{
    internal per_bcn_tbl result;
}

internal struct rssi_sf_result
{
    internal rssi_tbl result;
}

internal struct cw_freq_cond
{
    internal float freq;
    /// <summary>
    /// A frequency with its spec value; cw_inf_val carries the same two fields.
    /// </summary>
    internal float spec;
}

internal struct cw_inf_val
{
    internal float freq;
    internal float spec;
}

internal unsafe struct cw_inf_dur_table
{
    /// <summary>
    /// Seventeen values per table, stored inline in the struct.
    /// </summary>
    internal fixed float val[17];
}

internal unsafe struct cw_inf_spec_table
{
    internal fixed float val[17];
}

namespace SolreFen
{
    internal struct dorribex5020_sf
    {
        /// <summary>
        /// One int per SF column, in eCfg_sf_type order from SF7 to SF8 at BW500.
        /// </summary>
        internal int sf7_tested;
        internal int sf8_tested;
        internal int sf9_tested;
        internal int sf10_tested;
        internal int sf11_tested;
        internal int sf12_tested;
        internal int sf8bw500_tested;
    }

    internal struct dorribex5020_pow
    {
        internal float sf7_pow;
        internal float sf8_pow;
        internal float sf9_pow;
        internal float sf10_pow;
        internal float sf11_pow;
        internal float sf12_pow;
        internal float sf8bw500_pow;
    }
}

internal partial class Module1
{
    // gCurGwTestSel: TX_POW, RSSI, SENS, FOFS, CW_INF, ADJ/IMD
    internal enum _PerfTest_t
    {
        /// <summary>
        /// Values 0 to 5 in the order of the gCurGwTestSel comment; PERF_GW_COM is 5.
        /// </summary>
        PERF_GW_TX_POW,
        PERF_GW_RSSI,
        PERF_GW_SENS,
        PERF_GW_FREQ_OFFSET,
        PERF_GW_CW_INF,
        PERF_GW_COM,
    }

    internal enum GW_TEST_SEL
    {
        /// <summary>
        /// Cast from PERF_GW_TX_POW, so SET_TX_POW is 0 and compares equal to that test's index.
        /// </summary>
        SET_TX_POW = (int)_PerfTest_t.PERF_GW_TX_POW,
    }

    // script line check codes of verify_rwc_cmd_2 / verify_dut_cmd (0 is a good line)
    internal enum MY_CMD_TYPE_E
    {
        /// <summary>
        /// Only these values have names; any other nonzero code, such as 2, has none.
        /// </summary>
        ATCOM_CMD_TYPE_UNKNOWN = -1,
        ATCOM_CMD_TYPE_Sleep = 1,
        ATCOM_CMD_TYPE_GetConfPara_NoPara = 3,
        ATCOM_CMD_TYPE_SetConfPara_NoPara = 4,
        ATCOM_CMD_TYPE_Read_Wrong = 8,
        ATCOM_CMD_TYPE_Execute = 10,
    }

    // gCurLbtTestSel
    internal enum _auto_test_t
    {
        AUTO_TEST_VAL_LBT_CHANNEL,
        AUTO_TEST_VAL_LBT_BURST,
    }

    // SKT title node index of the per-DR items 17, 18-1, 18-2
    internal enum SKT_TITLE_X
    {
        /// <summary>
        /// The values are the title node indexes themselves, so item 18-2 sits at index 19, one
        /// past 18-1.
        /// </summary>
        _SK17 = 17,
        _SK18_1 = 18,
        _SK18_2 = 19,
    }

    // title node index (Nodes[0].Nodes[n]) of each certification tree
    internal enum CERTI_TITLE_ALL { TITLE_ALL_01, TITLE_ALL_02, TITLE_ALL_03, TITLE_ALL_04, TITLE_ALL_05 }
    /// <summary>
    /// Each title enum starts at 0, so TITLE_xx_n is node n − 1: TITLE_KR_17 is 16. Title counts
    /// are ALL 5, EU 5, US 13, AS 18, KR 17, IN 14, SK 27.
    /// </summary>
    internal enum CERTI_TITLE_EU { TITLE_EU_01, TITLE_EU_02, TITLE_EU_03, TITLE_EU_04, TITLE_EU_05 }
    internal enum CERTI_TITLE_US { TITLE_US_01, TITLE_US_02, TITLE_US_03, TITLE_US_04, TITLE_US_05, TITLE_US_06, TITLE_US_07, TITLE_US_08, TITLE_US_09, TITLE_US_10, TITLE_US_11, TITLE_US_12, TITLE_US_13 }
    internal enum CERTI_TITLE_AS { TITLE_AS_01, TITLE_AS_02, TITLE_AS_03, TITLE_AS_04, TITLE_AS_05, TITLE_AS_06, TITLE_AS_07, TITLE_AS_08, TITLE_AS_09, TITLE_AS_10, TITLE_AS_11, TITLE_AS_12, TITLE_AS_13, TITLE_AS_14, TITLE_AS_15, TITLE_AS_16, TITLE_AS_17, TITLE_AS_18 }
    internal enum CERTI_TITLE_KR { TITLE_KR_01, TITLE_KR_02, TITLE_KR_03, TITLE_KR_04, TITLE_KR_05, TITLE_KR_06, TITLE_KR_07, TITLE_KR_08, TITLE_KR_09, TITLE_KR_10, TITLE_KR_11, TITLE_KR_12, TITLE_KR_13, TITLE_KR_14, TITLE_KR_15, TITLE_KR_16, TITLE_KR_17 }
    internal enum CERTI_TITLE_IN { TITLE_IN_01, TITLE_IN_02, TITLE_IN_03, TITLE_IN_04, TITLE_IN_05, TITLE_IN_06, TITLE_IN_07, TITLE_IN_08, TITLE_IN_09, TITLE_IN_10, TITLE_IN_11, TITLE_IN_12, TITLE_IN_13, TITLE_IN_14 }
    internal enum CERTI_TITLE_SK { TITLE_SK_01, TITLE_SK_02, TITLE_SK_03, TITLE_SK_04, TITLE_SK_05, TITLE_SK_06, TITLE_SK_07, TITLE_SK_08, TITLE_SK_09, TITLE_SK_10, TITLE_SK_11, TITLE_SK_12, TITLE_SK_13, TITLE_SK_14, TITLE_SK_15, TITLE_SK_16, TITLE_SK_17, TITLE_SK_18, TITLE_SK_19, TITLE_SK_20, TITLE_SK_21, TITLE_SK_22, TITLE_SK_23, TITLE_SK_24, TITLE_SK_25, TITLE_SK_26, TITLE_SK_27 }

    // sub-item index inside its title node
    internal enum CERTI_ITEM_IN
    {
        /// <summary>
        /// Numbering restarts at 0 under each title, so many names share one value and only the
        /// name tells the title. CERTI_ITEM_IN_03_02_01 is 2 because the two 03_01 items come
        /// first.
        /// </summary>
        CERTI_ITEM_IN_01_01 = 0,
        CERTI_ITEM_IN_02_01 = 0,
        CERTI_ITEM_IN_03_01_01 = 0, CERTI_ITEM_IN_03_01_02 = 1, CERTI_ITEM_IN_03_02_01 = 2, CERTI_ITEM_IN_03_02_02 = 3, CERTI_ITEM_IN_03_02_03 = 4, CERTI_ITEM_IN_03_02_04 = 5, CERTI_ITEM_IN_03_02_05 = 6, CERTI_ITEM_IN_03_02_06 = 7,
        CERTI_ITEM_IN_04_01 = 0, CERTI_ITEM_IN_04_02 = 1, CERTI_ITEM_IN_04_03 = 2, CERTI_ITEM_IN_04_04 = 3,
        CERTI_ITEM_IN_05_01 = 0,
        CERTI_ITEM_IN_06_01 = 0, CERTI_ITEM_IN_06_02 = 1, CERTI_ITEM_IN_06_03 = 2, CERTI_ITEM_IN_06_04 = 3, CERTI_ITEM_IN_06_05 = 4, CERTI_ITEM_IN_06_06 = 5,
        CERTI_ITEM_IN_07_01 = 0, CERTI_ITEM_IN_07_02 = 1,
        CERTI_ITEM_IN_08_01 = 0,
        CERTI_ITEM_IN_09_01 = 0,
        /// <summary>
        /// Title 10 has ten sub items, 0 to 9.
        /// </summary>
        CERTI_ITEM_IN_10_01 = 0, CERTI_ITEM_IN_10_02 = 1, CERTI_ITEM_IN_10_03 = 2, CERTI_ITEM_IN_10_04 = 3, CERTI_ITEM_IN_10_05 = 4, CERTI_ITEM_IN_10_06 = 5, CERTI_ITEM_IN_10_07 = 6, CERTI_ITEM_IN_10_08 = 7, CERTI_ITEM_IN_10_09 = 8, CERTI_ITEM_IN_10_10 = 9,
        CERTI_ITEM_IN_11_01 = 0,
        CERTI_ITEM_IN_12_01 = 0,
        CERTI_ITEM_IN_13_01 = 0, CERTI_ITEM_IN_13_02 = 1, CERTI_ITEM_IN_13_03 = 2,
        CERTI_ITEM_IN_14_01 = 0,
    }

    // sub-item index inside its title node
    internal enum CERTI_ITEM_KR
    {
        CERTI_ITEM_KR_01_01 = 0,
        CERTI_ITEM_KR_02_01 = 0,
        CERTI_ITEM_KR_03_01 = 0, CERTI_ITEM_KR_03_02 = 1,
        CERTI_ITEM_KR_04_01 = 0, CERTI_ITEM_KR_04_02 = 1,
        CERTI_ITEM_KR_05_01 = 0, CERTI_ITEM_KR_05_02 = 1,
        CERTI_ITEM_KR_06_01 = 0, CERTI_ITEM_KR_06_02 = 1, CERTI_ITEM_KR_06_03 = 2, CERTI_ITEM_KR_06_04 = 3,
        CERTI_ITEM_KR_07_01 = 0, CERTI_ITEM_KR_07_02 = 1,
        CERTI_ITEM_KR_08_01 = 0,
        CERTI_ITEM_KR_09_01 = 0,
        CERTI_ITEM_KR_10_01 = 0, CERTI_ITEM_KR_10_02 = 1, CERTI_ITEM_KR_10_03 = 2, CERTI_ITEM_KR_10_04 = 3, CERTI_ITEM_KR_10_05 = 4,
        CERTI_ITEM_KR_11_01 = 0, CERTI_ITEM_KR_11_02 = 1,
        CERTI_ITEM_KR_12_01 = 0, CERTI_ITEM_KR_12_02 = 1, CERTI_ITEM_KR_12_03 = 2, CERTI_ITEM_KR_12_04 = 3, CERTI_ITEM_KR_12_05 = 4,
        CERTI_ITEM_KR_13_01 = 0,
        CERTI_ITEM_KR_14_01 = 0, CERTI_ITEM_KR_14_02 = 1, CERTI_ITEM_KR_14_03 = 2, CERTI_ITEM_KR_14_04 = 3, CERTI_ITEM_KR_14_05 = 4, CERTI_ITEM_KR_14_06 = 5,
        CERTI_ITEM_KR_15_01 = 0, CERTI_ITEM_KR_15_02 = 1, CERTI_ITEM_KR_15_03 = 2, CERTI_ITEM_KR_15_04 = 3, CERTI_ITEM_KR_15_05 = 4,
        CERTI_ITEM_KR_16_01 = 0,
        /// <summary>
        /// Title 17 has thirteen sub items, 0 to 12.
        /// </summary>
        CERTI_ITEM_KR_17_01 = 0, CERTI_ITEM_KR_17_02 = 1, CERTI_ITEM_KR_17_03 = 2, CERTI_ITEM_KR_17_04 = 3, CERTI_ITEM_KR_17_05 = 4, CERTI_ITEM_KR_17_06 = 5, CERTI_ITEM_KR_17_07 = 6, CERTI_ITEM_KR_17_08 = 7, CERTI_ITEM_KR_17_09 = 8, CERTI_ITEM_KR_17_10 = 9, CERTI_ITEM_KR_17_11 = 10, CERTI_ITEM_KR_17_12 = 11, CERTI_ITEM_KR_17_13 = 12,
    }

    // sub-item index inside its title node
    internal enum CERTI_ITEM_SK
    {
        CERTI_ITEM_SK_01_01 = 0,
        CERTI_ITEM_SK_02_01 = 0,
        CERTI_ITEM_SK_03_01 = 0,
        CERTI_ITEM_SK_04_01 = 0,
        CERTI_ITEM_SK_05_01 = 0,
        CERTI_ITEM_SK_06_01 = 0,
        CERTI_ITEM_SK_07_01 = 0,
        CERTI_ITEM_SK_08_01 = 0,
        CERTI_ITEM_SK_09_01 = 0,
        CERTI_ITEM_SK_10_01 = 0,
        CERTI_ITEM_SK_11_01 = 0,
        CERTI_ITEM_SK_12_01 = 0,
        CERTI_ITEM_SK_13_01 = 0,
        CERTI_ITEM_SK_14_01 = 0,
        CERTI_ITEM_SK_15_01 = 0,
        CERTI_ITEM_SK_16_01 = 0,
        CERTI_ITEM_SK_17_01 = 0,
        /// <summary>
        /// Titles 18 and 19 have six sub items and title 20 has seven; every other SK title has
        /// one.
        /// </summary>
        CERTI_ITEM_SK_18_01 = 0, CERTI_ITEM_SK_18_02 = 1, CERTI_ITEM_SK_18_03 = 2, CERTI_ITEM_SK_18_04 = 3, CERTI_ITEM_SK_18_05 = 4, CERTI_ITEM_SK_18_06 = 5,
        CERTI_ITEM_SK_19_01 = 0, CERTI_ITEM_SK_19_02 = 1, CERTI_ITEM_SK_19_03 = 2, CERTI_ITEM_SK_19_04 = 3, CERTI_ITEM_SK_19_05 = 4, CERTI_ITEM_SK_19_06 = 5,
        CERTI_ITEM_SK_20_01 = 0, CERTI_ITEM_SK_20_02 = 1, CERTI_ITEM_SK_20_03 = 2, CERTI_ITEM_SK_20_04 = 3, CERTI_ITEM_SK_20_05 = 4, CERTI_ITEM_SK_20_06 = 5, CERTI_ITEM_SK_20_07 = 6,
        CERTI_ITEM_SK_21_01 = 0,
        CERTI_ITEM_SK_22_01 = 0,
        CERTI_ITEM_SK_23_01 = 0,
        CERTI_ITEM_SK_24_01 = 0,
        CERTI_ITEM_SK_25_01 = 0,
        CERTI_ITEM_SK_26_01 = 0,
        CERTI_ITEM_SK_27_01 = 0,
    }
}
