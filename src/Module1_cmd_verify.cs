/*
 * Static helpers for the script and certification screens. Three checkers classify a command line
 * by keyword and return a numeric code, with 0 meaning well-formed; the two DUT checkers also
 * search column 1 of a command grid for unknown commands. hexstr_2_int and parsing_dut_cmd turn
 * script text into an integer or a bare command. The set_*_cert_item_black methods reset tree node
 * text color to black, either at fixed positions or recursively through reset_all_tree_color. The
 * shown methods read no shared fields and work only on their arguments.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;

// 설정 저장하고 , 가져오기 관련해서 추가
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


using System.Net; //UDP  필요 
using System.Net.Sockets;



using System.Timers;
using Timer = System.Timers.Timer;

using Microsoft.Office;

/////---20211110 : GPS관련모듈 추가
using System.Drawing.Text;

using System.Data.OleDb;


using Microsoft.Office.Interop;
using System.Xml.Linq;

    static partial class Module1
    {
        /*
        ' 유저 명령어에 대한 신텍스 에러 체크 함수 
        ' 0 : OK
        ' -1 : NG (invalid command)
        ' 1 :  SLEEP에 대한 파라메터 억세스 에러 
        ' 3 : CONF / *SAVE / START_FOR에 대한 파라메터 억세스 에러 
        ' 5 : READ / END_FOR Syntax Error 
        ' 10 : EXEC / *IDN? / *SERIAL? 에 대한 파라메터 억세스 에러 
        '*/

        internal static int verify_rwc_cmd_2(string RmtCmd)
        {
            string User_cmd = null;
            int retv;
            string[] Field = null;
            string[] SNCMD;

            SNCMD = null;
            User_cmd = "";

            // Only the text after the first '<' is checked when one is present, so "X<SLEEP 10"
            // checks "SLEEP 10". Text after a second '<' is dropped. The keyword groups below are
            // tested in this order with Contains anywhere in the text, so "CONF:A #" is handled by
            // the first group.
            SNCMD = RmtCmd.Split(myStr2CharArr("<"));

            if (SNCMD.Length > 1)
            {
                User_cmd = SNCMD[1];
            }
            else
            {
                User_cmd = RmtCmd;
            }

            // Empty command text counts as valid and returns 0; this also covers a line that ends
            // with '<'.
            if (User_cmd.Length == 0)
            {
                retv = 0;
            }
            else if (User_cmd.Contains("CONF:") || User_cmd.Contains("*SAVE") || User_cmd.Contains("START_FOR"))
            {
                // A keyword needs at least one value after it. "CONF:A 1" gives 0; "CONF:A" gives
                // 3 because there are too few fields; "CONF:A " also gives 3, because the trailing
                // space leaves an empty last field.
                Field = User_cmd.Split(myStr2CharArr(" "));

                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        retv = 3;
                    }
                    else
                    {
                        retv = 0;
                    }
                }
                else
                {
                    retv = 3;
                }
            }
            else if (User_cmd.Contains("READ:") || User_cmd.Contains("END_FOR") || User_cmd.Contains("#"))
            {
                // Only a trailing space fails here, with 5. A bare "END_FOR" passes, while
                // "END_FOR " gives 5.
                Field = User_cmd.Split(myStr2CharArr(" "));

                if (Field.Length >= 1)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        retv = 5;
                    }
                    else
                    {
                        retv = 0;
                    }
                }
                else
                {
                    retv = 8;
                }
            }
            else if (User_cmd.Contains("EXEC:") || User_cmd.Contains("*IDN?") || User_cmd.Contains("*SERIAL?"))
            {
                // A trailing space gives 10; "*IDN?" on its own gives 0.
                Field = User_cmd.Split(myStr2CharArr(" "));

                if (Field.Length >= 1)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        retv = 10;
                    }
                    else
                    {
                        retv = 0;
                    }
                }
                else
                {
                    retv = 10;
                }
            }
            else if (User_cmd.Contains("SLEEP"))
            {
                // SLEEP needs a value in the same way as CONF:. "SLEEP 100" gives 0, while "SLEEP"
                // or "SLEEP " give 1.
                Field = User_cmd.Split(myStr2CharArr(" "));

                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        retv = 1;
                    }
                    else
                    {
                        retv = 0;
                    }
                }
                else
                {
                    retv = 1;
                }
            }
            else
            {
                // Text that matches none of the keywords gives -1.
                retv = -1;
            }


            return retv;
        }


        //' PTS 테스트 케이스 용 
        //' 유저 명령어에 대한 신텍스 에러 체크 함수 
        internal static int verify_dut_cmd(string cmd, DataGridView DGRID_DUT_CMD)
        {
            int result = 0;
            string[] Field = null;
            int i;


            // Checks the whole cmd text without splitting on '<', and returns different codes from
            // verify_rwc_cmd_2. SLEEP gives 1 for a missing value and 6 for a trailing space;
            // START_FOR gives 6 and 7 for the same two cases; END_FOR or # gives 8 for a trailing
            // space.
            Field = cmd.Split(myStr2CharArr(" "));


            if (cmd.Contains("SLEEP"))
            {
                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 6;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 1;
                }
            }
            else if (cmd.Contains("START_FOR"))
            {


                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 7;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 6;
                }

            }
            else if (cmd.Contains("END_FOR") || cmd.Contains("#"))
            {


                if (Field.Length >= 1)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 8;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 8;
                }


            }
            else
            {
                // Any other text is valid only if some row's column 1 text contains it as a
                // substring, so "READ" matches a row holding "READ:X". With no match, the result
                // stays 11. The cell value is read through ToString, so every row needs that cell
                // filled.
                result = 11;
                for (i = 0; i < DGRID_DUT_CMD.Rows.Count; i++)
                {
                    if (DGRID_DUT_CMD.Rows[i].Cells[1].Value.ToString().Contains(cmd))
                    {
                        result = 0;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a separator string into the char array that Split takes. A string of several
        /// characters would split on each of them separately.
        /// </summary>
        internal static char[] myStr2CharArr(string Str)
        {
            char[] ch = null;
            ch = Str.ToCharArray();
            return ch;
        }


        /// <summary>
        /// Parses the text after the first lower-case 'x' as hex, so "0x1F" gives 31 and
        /// "0xFFFFFFFF" gives -1 because hex parsing fills all 32 bits. Any failure returns 0: no
        /// 'x' (which includes "0X1F"), a non-hex part, or a value past 32 bits. A valid "0x0" also
        /// gives 0, so 0 alone does not signal an error.
        /// </summary>
        internal static int hexstr_2_int(string hexstr)
        {
            int result;
            string[] result_list = null;

            result = 0;
            try
            {
                result_list = hexstr.Split(myStr2CharArr("x"));
                // Only the second piece is parsed, so "0x1Fx2" still gives 31.
                result = int.Parse(result_list[1], System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Uses the same codes and grid lookup as verify_dut_cmd, but first drops the text up to
        /// the first '&lt;' as verify_rwc_cmd_2 does. The grid search then looks for the remaining
        /// part.
        /// </summary>
        internal static int verify_dut_cmd_2(string DUT_CMD, DataGridView DGRID_DUT_CMD)
        {
            int result;
            string[] Field;
            string User_cmd;

            string ITEM_NAME;

            /*
            ' 01234 문자열에 대한 Split(,) 함수 결과 
            
            '
            ' "SAVE:ANT_PARAM<0;1" 라면 
            ' Split(Value, "<") 해주면 변수 배열에는
            ' SNCMD(0) = "SAVE:ANT_PARAM" 
            ' SNCMD(1) = "0;1";
            ' 두개로 쪼개지는데
            '
            ' "SAVE:ANT_PARAM" 라면 
            ' Split(Value, "<") 해주면 변수 배열에는
            ' SNCMD(0) = "SAVE:ANT_PARAM" 하나만 
            ' 쪼개지게 된다. 
            '*/

            string[] SNCMD = DUT_CMD.Split(myStr2CharArr("<"));

            User_cmd = (SNCMD.Length > 1) ? SNCMD[1] : DUT_CMD;


            Field = User_cmd.Split(myStr2CharArr(" "));

            if (User_cmd.Contains("SLEEP"))
            {
                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 6;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 1;
                }
            }
            else if (User_cmd.Contains("START_FOR"))
            {
                if (Field.Length >= 2)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 7;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 6;
                }
            }
            else if (User_cmd.Contains("END_FOR") || User_cmd.Contains("#"))
            {
                if (Field.Length >= 1)
                {
                    if (Field[Field.Length - 1].Equals(""))
                    {
                        result = 8;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = 8;
                }
            }
            else
            {
                // Unknown keywords fall back to the grid: 0 on the first row whose column 1 text
                // contains User_cmd, otherwise 11. An empty User_cmd matches the first row,
                // because every string contains the empty string.
                result = 11;
                for (int i = 0; i < DGRID_DUT_CMD.Rows.Count; i++)
                {
                    ITEM_NAME = DGRID_DUT_CMD.Rows[i].Cells[1].Value.ToString();

                    if (ITEM_NAME.Contains(User_cmd))
                    {
                        result = 0;
                        break;
                    }
                }
            }



            return result;
        }

        //' 20201202: Excel 에서 불러온 문자열에서 불 필요한 스트링을 날리기 방법
        internal static string parsing_dut_cmd(string Cmd)
        {
            // Keeps the text before the first ';', so "SLEEP 100;wait" gives "SLEEP 100". Empty
            // input, or input starting with ';', returns a single space, so the result is never an
            // empty string.
            string DutCmd;
            string[] tokens = null;

            if (Cmd.Length > 0)
            {

                tokens = Cmd.Split(myStr2CharArr(";"));

                if (tokens[0].Length > 0)
                {
                    DutCmd = tokens[0];
                }
                else
                {
                    DutCmd = " ";
                }
            }
            else
            {
                DutCmd = " ";
            }



            return DutCmd;
        }



        // ' Certification 부분에서 사용하는 treeView 색 조절 코드 !
        internal static void set_as_cert_item_black(TreeView TREE_CERTI)
        {
            // Recolors fixed positions only. The root needs at least 18 children, each with the
            // grandchildren indexed here, up to index 12 under child 14; a smaller tree makes the
            // indexer throw ArgumentOutOfRangeException. The root itself and any deeper levels
            // keep their color.
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[3].ForeColor = Color.Black;
        }
        internal static void set_in_cert_item_black(TreeView TREE_CERTI)
        {
            // Uses the same fixed-position scheme for a tree whose root has at least 14 children,
            // the largest group being nine grandchildren under child 9.
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = Color.Black;
        }

        internal static void set_fuota_cert_item_black(TreeView TREE_CERTI)
        {
            // Recolors fixed positions for five children and the grandchildren listed under each.
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;

            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
        }
        internal static void set_eu_cert_item_black(TreeView TREE_CERTI)
        {
            TreeNode parentNode = null;

            // Recolors every node under the first root, at any depth, through
            // reset_all_tree_color, so it works for any tree shape; the root keeps its own color.
            parentNode = TREE_CERTI.Nodes[0];

            //' 모든 TreeNode 색 변경 
            reset_all_tree_color(parentNode, Color.Black);
        }

        internal static void set_all_cert_item_black(TreeView TREE_CERTI)
        {
            TreeNode parentNode = null;

            // Does the same as set_eu_cert_item_black: the whole tree under Nodes[0] turns to
            // black.
            parentNode = TREE_CERTI.Nodes[0];

            //    ' 모든 TreeNode 색 변경 
            reset_all_tree_color(parentNode, Color.Black);
        }

        //' TreeNode에 표시된 Item을 모두 원래 색으로 복원
        internal static void reset_all_tree_color(TreeNode treeNode, Color setColor)
        {
            // Walks depth-first: each child gets setColor before its own children are visited.
            // treeNode itself is not recolored, only its descendants, and a node with no children
            // needs no further call.
            TreeNode node = null;

            foreach (TreeNode node_loopVariable in treeNode.Nodes)
            {
                node = node_loopVariable;
                node.ForeColor = setColor;
                if (node.Nodes.Count > 0)
                {
                    reset_all_tree_color(node, setColor);
                }
            }
        }

    }
