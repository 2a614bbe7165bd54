/*
 * Gives certification regions and report kinds one enum in which many alias names fold onto ten
 * underlying values. It also keeps the open project's and DUT's names, paths, per-region version
 * strings and test dates in one static _prj_data_t instance. Report code reads that instance:
 * CREATE REPORT builds its file name from DutPath, and the performance summary puts DutName in its
 * title.
 */
namespace LoRa
{
    public partial class Form1
    {
        // certification region / report kind; the names of one region are one value
        public enum _Certi_t
        {
            /// <summary>
            /// The ten base names take 0 to 9 in order, and every later name equals one of them. So
            /// two aliases of one region can't both be case labels in one switch, and which name
            /// ToString prints for a shared value isn't fixed.
            /// </summary>
            CERT_EU,
            CERT_US,
            CERT_AS,
            CERT_KR,
            CERT_IN,
            CERT_SK,
            CERT_ALL,
            CERT_FUOTA,
            CERT_FUOTA_RWC_IDX,
            TRACING_CERTI_PRJ,

            CERTI_EU = CERT_EU, CERT_EU_IDX = CERT_EU, CERT_EUTC = CERT_EU, CERT_PARAM_EU = CERT_EU, GLORA_CERTI_EU = CERT_EU, EU_CERTI_PRJT = CERT_EU,
            CERTI_US = CERT_US, CERT_US_IDX = CERT_US, CERT_USTC = CERT_US, CERT_PARAM_US = CERT_US, GLORA_CERTI_US = CERT_US, US_CERTI_PRJT = CERT_US,
            CERTI_AS = CERT_AS, CERT_AS_IDX = CERT_AS, CERT_ASTC = CERT_AS, CERT_PARAM_AU = CERT_AS, GLORA_CERTI_AS = CERT_AS, AS_CERTI_PRJT = CERT_AS,
            CERTI_KR = CERT_KR, CERT_KR_IDX = CERT_KR, CERT_KRTC = CERT_KR, CERT_PARAM_KR = CERT_KR, GLORA_CERTI_KT = CERT_KR, KR_CERTI_PRJT = CERT_KR,
            CERTI_IN = CERT_IN, CERT_IN_IDX = CERT_IN, CERT_INTC = CERT_IN, CERT_PARAM_IN = CERT_IN, GLORA_CERTI_IN = CERT_IN, IN_CERTI_PRJT = CERT_IN,
            CERTI_SK = CERT_SK, CERT_SKT = CERT_SK, CERT_SK_IDX = CERT_SK, CERT_SKTTC = CERT_SK, CERT_PARAM_SKT = CERT_SK, GLORA_CERTI_SK = CERT_SK, SKT_CERTI_PRJ = CERT_SK,
            CERTI_ALL = CERT_ALL, CERT_ALL_IDX = CERT_ALL, CERT_ALLTC = CERT_ALL, CERT_PARAM_ALL = CERT_ALL, GLORA_CERTI_ALL = CERT_ALL,
            // FUOTA certification: its tree is counted by the CERTI_FUOTA_TIMING case of cert_chk_item_act
            CERTI_FUOTA_TIMING = CERT_FUOTA, CERT_FUOTA_IDX = CERT_FUOTA, GLORA_CERTI_FUOTA = CERT_FUOTA, FUOTA_CERTI_PRJ = CERT_FUOTA,
            // FUOTA RWC test: reported under PERF_PRJT of create_cert_perf_summary_info_face
            CERTI_FUOTA = CERT_FUOTA_RWC_IDX, PERF_PRJT = CERT_FUOTA_RWC_IDX,
        }

        // project / DUT names, paths and test dates of the open project
        internal class _prj_data_t
        {
            /// <summary>
            /// "NONE" and the empty strings are the values before a project or DUT is loaded.
            /// DutPath is the folder the report files land in, joined to the report name with a
            /// backslash.
            /// </summary>
            internal string PrjName = "NONE";
            internal string PrjPath = "";
            internal string PrjIniName = "NONE";
            internal string MotherPath = "";
            internal string DutName = "NONE";
            internal string DutPath = "";
            internal string DutIniName = "NONE";
            internal string DutParmIniName = "NONE";
            internal string DutCtrlFname = "";
            internal string LINK_LOG_HEAD_TEXT = "";
            internal int num_dut;

            /// <summary>
            /// One version text per certification kind, empty until filled.
            /// </summary>
            internal string EU_VER_STR = "";
            internal string US_VER_STR = "";
            internal string AS_VER_STR = "";
            internal string KR_VER_STR = "";
            internal string IN_VER_STR = "";
            internal string SK_VER_STR = "";
            internal string ALL_VER_STR = "";
            internal string FUOTA_VER_STR = "";

            /// <summary>
            /// Dates and elapsed times are kept as text, a begin/finish/elapsed triple per test
            /// kind, all empty until a run fills them.
            /// </summary>
            internal string EuTestBeginDate = "", EuTestFinishDate = "", EuElapsedTime = "";
            internal string UsTestBeginDate = "", UsTestFinishDate = "", UsElapsedTime = "";
            internal string AsTestBeginDate = "", AsTestFinishDate = "", AsElapsedTime = "";
            internal string KrTestBeginDate = "", KrTestFinishDate = "", KrElapsedTime = "";
            internal string InTestBeginDate = "", InTestFinishDate = "", InElapsedTime = "";
            internal string SkTestBeginDate = "", SkTestFinishDate = "", SkElapsedTime = "";
            internal string AllTestBeginDate = "", AllTestFinishDate = "", AllElapsedTime = "";
            internal string FotcTestBeginDate = "", FotcTestFinishDate = "", FotcElapsedTime = "";
            internal string FotrTestBeginDate = "", FotrTestFinishDate = "", FotrElapsedTime = "";
            internal string MfgTestBeginDate = "", MfgTestFinishDate = "", MfgElapsedTime = "";
            internal string PerfTestBeginDate = "", PerfTestFinishDate = "", PerfPerElasedTime = "";
            internal string PerfLbtBeginDate = "", PerfLbtFinishDate = "", PerfLbtElasedTime = "";
            internal string PerfNonRegBeginDate = "", PerfNonRegFinishDate = "", PerfNonRegElasedTime = "";
        }

        /// <summary>
        /// Static, so every Form1 and all code in the class share this one project record. It
        /// exists from type initialization with the defaults above.
        /// </summary>
        internal static _prj_data_t PrjData = new _prj_data_t();
    }
}
