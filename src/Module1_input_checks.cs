/*
 * Static helpers shared by the form code: recoloring fixed TreeView nodes, filtering KeyPress
 * input to decimal, decimal-with-dot or hex characters, parsing a hex string, zero-padding or
 * trimming a TextBox from the left, rewriting a time string into a dash-separated form, and
 * turning a (title, sub) tree position or an item code into a flat 1-based item number. No method
 * keeps state between calls or calls another method in this file, so they can be used in any
 * order. The key filters take the KeyPress event arguments and drop a typed character by setting
 * Handled. The index lookups return 0 for any position or code they do not list, so callers can
 * treat 0 as not found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using OpenTK.Graphics;
using System.Linq;

partial class Module1
{

    /* Text color init */
    internal static void set_sk_cert_item_black(TreeView TREE_CERTI)
    {
        // Indexes are fixed: the tree needs a root at Nodes[0] with at least 20 children, plus
        // every grandchild touched below. A missing node makes the TreeNodeCollection indexer
        // throw ArgumentOutOfRangeException part-way, leaving the nodes after it with their old
        // color. This first pass recolors children 0 to 19.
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
        TREE_CERTI.Nodes[0].Nodes[18].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].ForeColor = Color.Black;

        // Second pass recolors grandchildren. Only the first grandchild is reset under children 0
        // to 16, grandchildren 0 to 5 under children 17 and 18, and 0 to 6 under child 19. Any
        // other grandchild keeps its current color.
        TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[6].ForeColor = Color.Black; 
    }

    /* Limit keyboard input */
    internal static void check_only_dec(System.Windows.Forms.KeyPressEventArgs e)
    {
        // Code 8 is backspace, let through so the user can still delete. Every other non-digit,
        // including minus and dot, is dropped by setting Handled.
        char KeyAscii = e.KeyChar;
        if ((KeyAscii > '9' || KeyAscii < '0') && KeyAscii != 8)
            e.Handled = true;
    }
    /// <summary>
    /// Same filter as check_only_dec with '.' also allowed. The number of dots is not counted, so
    /// "1.2.3" can still be typed.
    /// </summary>
    internal static void check_only_dec_dot(System.Windows.Forms.KeyPressEventArgs e)
    {
        char KeyAscii = e.KeyChar;
        if ((KeyAscii > '9' || KeyAscii < '0') && KeyAscii != 8 && KeyAscii != '.')
            e.Handled = true;
    }
    /// <summary>
    /// Lets through A-F in either case, digits, the characters '%' through '(' (codes 37 to 40) and
    /// backspace (8). It also passes codes 3 and 22, which Ctrl+C and Ctrl+V produce in KeyPress.
    /// Everything else, including G-Z, is dropped. Lower-case letters stay lower case here;
    /// add_zero_in_TB upper-cases the text when it pads.
    /// </summary>
    internal static void check_only_hex(System.Windows.Forms.KeyPressEventArgs e)
    {
        char KeyAscii = e.KeyChar;
        if ((KeyAscii < 'A' || KeyAscii > 'F') && (KeyAscii < 'a' || KeyAscii > 'f') && (KeyAscii < '%' || KeyAscii > '(') && (KeyAscii < '0' || KeyAscii > '9') && KeyAscii != 8 && KeyAscii != 3 && KeyAscii != 22)
            e.Handled = true;
    }

    /* Convert hex to int */
    internal static Int32 hexstr2int(string hex)
    {
        // The sum is built in a double and only truncated to Int32 at the return.
        double data = 0;
        // The loop bound leaves out the last two characters of hex. Digits are read from index
        // Length-3 back to index 0, with i as the place value. Strings of length 2 or less run no
        // iteration and return 0, and a null string throws. Example: for "2A00", i = 0 reads 'A'
        // and adds 10 × pow(16, 0), then i = 1 reads '2' and adds 2 × pow(16, 1).
        for (int i = 0; i < hex.Length - 2; i++)
        {
            int cur_idx = hex.Length - i - 3;
            if (cur_idx < 0) break;
            // Each character is compared against all sixteen cases, and only 0-9 and upper-case
            // A-F add anything. Lower-case a-f and any other character count as zero instead of
            // raising an error, so "ff00" gives 0.
            if (hex[cur_idx].ToString().Equals("0")) data = data + 0 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("1")) data = data + 1 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("2")) data = data + 2 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("3")) data = data + 3 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("4")) data = data + 4 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("5")) data = data + 5 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("6")) data = data + 6 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("7")) data = data + 7 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("8")) data = data + 8 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("9")) data = data + 9 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("A")) data = data + 10 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("B")) data = data + 11 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("C")) data = data + 12 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("D")) data = data + 13 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("E")) data = data + 14 * (pow(16, i));
            if (hex[cur_idx].ToString().Equals("F")) data = data + 15 * (pow(16, i));
        }
        // Up to seven hex digits ahead of the two skipped characters stay below Int32.MaxValue;
        // larger sums do not fit this cast.
        return ((Int32)data);
    }

    /* Add zero */
    internal static void add_zero_in_TB_ato_sz(decimal size, TextBox TB)
    {
        int i;
        string dummy = null;
        dummy = TB.Text;
        // size is the signed change in length: a positive value prepends that many '0' characters
        // and a negative one drops that many characters from the front. The int casts truncate
        // toward zero, so 2.7 pads two zeros and -0.5 counts as 0, leaving only the upper-casing.
        if ((int)size >= 0)
        {
            // Every pass assigns TB.Text, so a TextChanged handler on the box runs once per added
            // zero. Example: "1A" with size 2 becomes "01A" and then "001A".
            for (i = 0; i < (int)size; i++)
            {
                TB.Text = "0" + TB.Text;
            }
        }
        else
        {
            // Remove throws ArgumentOutOfRangeException when -size exceeds the text length.
            // Example: "001A" with size -2 becomes "1A". The caret is then moved to the start.
            TB.Text = dummy.Remove(0, -(int)size);
            TB.SelectionStart = 0;
        }
        // Upper-casing runs after both branches, so hex typed in lower case leaves in upper case.
        TB.Text = TB.Text.ToUpper();
    }
    internal static void add_zero_in_TB(TextBox TB)
    {
        int i;
        string dummy =  null;
        dummy = TB.Text;
        // pad is the distance from MaxLength. Padding or trimming from the left always leaves
        // exactly MaxLength characters and keeps the rightmost ones. Example: MaxLength 8 with
        // "1a2b" gives pad 4 and "00001A2B"; with "123456789A" pad is -2 and the result is
        // "3456789A". At the TextBox default MaxLength of 32767, an empty box gets 32767 zeros.
        int pad = TB.MaxLength - TB.Text.Length;
        if (pad >= 0)
        {
            for (i = 0; i < pad; i++)
            {
                TB.Text = "0" + TB.Text;
            }
        }
        else
        {
            // Reached only when the text is longer than MaxLength. This can happen because
            // MaxLength limits typed input, not text assigned in code. The leading characters are
            // dropped.
            TB.Text = dummy.Remove(0, -pad);
            TB.SelectionStart = 0;
        }
        TB.Text = TB.Text.ToUpper();
    }
    internal static string remove_colon(string TimeStr)
    {
        // Each pattern is a plain literal with no regex special characters, so Replace swaps every
        // occurrence.
        Regex r1 = new Regex(":");
        Regex r2 = new Regex(" ");
        Regex r3 = new Regex("/");
        Regex r4 = new Regex("오전");
        Regex r5 = new Regex("오후");

        // Slash, colon and space all become '-', and the two Korean markers then become AM and PM.
        // Example: "오후 3:04:05" becomes "오후-3-04-05" and then "PM-3-04-05". Characters such as '.'
        // pass through unchanged.
        string tmp1 = r3.Replace(TimeStr, "-");
        string tmp2 = r1.Replace(tmp1, "-");
        string tmp3 = r2.Replace(tmp2, "-");
        string tmp4 = r4.Replace(tmp3, "AM");
        string tmp5 = r5.Replace(tmp4, "PM");

        return tmp5;
    }

    /* Get Index */
    internal static int get_tested_item_index_as_certi_test(int title_index, int sub_index)
    {
        // Flattens a (title, sub) position into a 1-based running number. Each title's subs are
        // numbered in order after all subs of lower titles, so the result equals the number of
        // pairs listed for lower titles plus sub_index + 1. Titles 0 to 17 have 1, 2, 1, 2, 2, 4,
        // 2, 1, 1, 5, 2, 5, 1, 1, 15, 5, 7 and 4 subs, giving 1 to 61. Example: (14, 3) has 30
        // earlier pairs, so it returns 30 + 3 + 1 = 34. Any other pair, including negative
        // indexes, returns 0.
        if (title_index == 0 && sub_index == 0) return 1;
        else if (title_index == 1 && sub_index == 0) return 2;
        else if (title_index == 1 && sub_index == 1) return 3;
        else if (title_index == 2 && sub_index == 0) return 4;
        else if (title_index == 3 && sub_index == 0) return 5;
        else if (title_index == 3 && sub_index == 1) return 6;
        else if (title_index == 4 && sub_index == 0) return 7;
        else if (title_index == 4 && sub_index == 1) return 8;
        else if (title_index == 5 && sub_index == 0) return 9;
        else if (title_index == 5 && sub_index == 1) return 10;
        else if (title_index == 5 && sub_index == 2) return 11;
        else if (title_index == 5 && sub_index == 3) return 12;
        else if (title_index == 6 && sub_index == 0) return 13;
        else if (title_index == 6 && sub_index == 1) return 14;
        else if (title_index == 7 && sub_index == 0) return 15;
        else if (title_index == 8 && sub_index == 0) return 16;
        else if (title_index == 9 && sub_index == 0) return 17;
        else if (title_index == 9 && sub_index == 1) return 18;
        else if (title_index == 9 && sub_index == 2) return 19;
        else if (title_index == 9 && sub_index == 3) return 20;
        else if (title_index == 9 && sub_index == 4) return 21;
        else if (title_index == 10 && sub_index == 0) return 22;
        else if (title_index == 10 && sub_index == 1) return 23;
        else if (title_index == 11 && sub_index == 0) return 24;
        else if (title_index == 11 && sub_index == 1) return 25;
        else if (title_index == 11 && sub_index == 2) return 26;
        else if (title_index == 11 && sub_index == 3) return 27;
        else if (title_index == 11 && sub_index == 4) return 28;
        else if (title_index == 12 && sub_index == 0) return 29;
        else if (title_index == 13 && sub_index == 0) return 30;
        else if (title_index == 14 && sub_index == 0) return 31;
        else if (title_index == 14 && sub_index == 1) return 32;
        else if (title_index == 14 && sub_index == 2) return 33;
        else if (title_index == 14 && sub_index == 3) return 34;
        else if (title_index == 14 && sub_index == 4) return 35;
        else if (title_index == 14 && sub_index == 5) return 36;
        else if (title_index == 14 && sub_index == 6) return 37;
        else if (title_index == 14 && sub_index == 7) return 38;
        else if (title_index == 14 && sub_index == 8) return 39;
        else if (title_index == 14 && sub_index == 9) return 40;
        else if (title_index == 14 && sub_index == 10) return 41;
        else if (title_index == 14 && sub_index == 11) return 42;
        else if (title_index == 14 && sub_index == 12) return 43;
        else if (title_index == 14 && sub_index == 13) return 44;
        else if (title_index == 14 && sub_index == 14) return 45;
        else if (title_index == 15 && sub_index == 0) return 46;
        else if (title_index == 15 && sub_index == 1) return 47;
        else if (title_index == 15 && sub_index == 2) return 48;
        else if (title_index == 15 && sub_index == 3) return 49;
        else if (title_index == 15 && sub_index == 4) return 50;
        else if (title_index == 16 && sub_index == 0) return 51;
        else if (title_index == 16 && sub_index == 1) return 52;
        else if (title_index == 16 && sub_index == 2) return 53;
        else if (title_index == 16 && sub_index == 3) return 54;
        else if (title_index == 16 && sub_index == 4) return 55;
        else if (title_index == 16 && sub_index == 5) return 56;
        else if (title_index == 16 && sub_index == 6) return 57;
        else if (title_index == 17 && sub_index == 0) return 58;
        else if (title_index == 17 && sub_index == 1) return 59;
        else if (title_index == 17 && sub_index == 2) return 60;
        else if (title_index == 17 && sub_index == 3) return 61;
        else return 0; /* Error */
    }
    /// <summary>
    /// Same running numbering over titles 0 to 4, with 2, 3, 2, 1 and 1 subs, giving 1 to 9.
    /// Example: (1, 2) has 2 earlier pairs and returns 2 + 2 + 1 = 5. Unlisted pairs return 0.
    /// </summary>
    internal static int get_tested_item_index_fuota_certi_test(int title_index, int sub_index)
    {
        if (title_index == 0 && sub_index == 0) return 1;
        else if (title_index == 0 && sub_index == 1) return 2;
        else if (title_index == 1 && sub_index == 0) return 3;
        else if (title_index == 1 && sub_index == 1) return 4;
        else if (title_index == 1 && sub_index == 2) return 5;
        else if (title_index == 2 && sub_index == 0) return 6;
        else if (title_index == 2 && sub_index == 1) return 7;
        else if (title_index == 3 && sub_index == 0) return 8;
        else if (title_index == 4 && sub_index == 0) return 9;
        else return 0; /* Error */
    }
    /// <summary>
    /// Same running numbering over titles 0 to 12, with 1, 5, 8, 4, 1, 1, 1, 1, 10, 1, 1, 3 and 1
    /// subs, giving 1 to 38. Example: (8, 9) has 22 earlier pairs and returns 22 + 9 + 1 = 32.
    /// Unlisted pairs return 0.
    /// </summary>
    internal static int get_tested_item_index_us_certi_test(int title_index, int sub_index)
    {
        if (title_index == 0 && sub_index == 0) return 1;
        else if (title_index == 1 && sub_index == 0) return 2;
        else if (title_index == 1 && sub_index == 1) return 3;
        else if (title_index == 1 && sub_index == 2) return 4;
        else if (title_index == 1 && sub_index == 3) return 5;
        else if (title_index == 1 && sub_index == 4) return 6;
        else if (title_index == 2 && sub_index == 0) return 7;
        else if (title_index == 2 && sub_index == 1) return 8;
        else if (title_index == 2 && sub_index == 2) return 9;
        else if (title_index == 2 && sub_index == 3) return 10;
        else if (title_index == 2 && sub_index == 4) return 11;
        else if (title_index == 2 && sub_index == 5) return 12;
        else if (title_index == 2 && sub_index == 6) return 13;
        else if (title_index == 2 && sub_index == 7) return 14;
        else if (title_index == 3 && sub_index == 0) return 15;
        else if (title_index == 3 && sub_index == 1) return 16;
        else if (title_index == 3 && sub_index == 2) return 17;
        else if (title_index == 3 && sub_index == 3) return 18;
        else if (title_index == 4 && sub_index == 0) return 19;
        else if (title_index == 5 && sub_index == 0) return 20;
        else if (title_index == 6 && sub_index == 0) return 21;
        else if (title_index == 7 && sub_index == 0) return 22;
        else if (title_index == 8 && sub_index == 0) return 23;
        else if (title_index == 8 && sub_index == 1) return 24;
        else if (title_index == 8 && sub_index == 2) return 25;
        else if (title_index == 8 && sub_index == 3) return 26;
        else if (title_index == 8 && sub_index == 4) return 27;
        else if (title_index == 8 && sub_index == 5) return 28;
        else if (title_index == 8 && sub_index == 6) return 29;
        else if (title_index == 8 && sub_index == 7) return 30;
        else if (title_index == 8 && sub_index == 8) return 31;
        else if (title_index == 8 && sub_index == 9) return 32;
        else if (title_index == 9 && sub_index == 0) return 33;
        else if (title_index == 10 && sub_index == 0) return 34;
        else if (title_index == 11 && sub_index == 0) return 35;
        else if (title_index == 11 && sub_index == 1) return 36;
        else if (title_index == 11 && sub_index == 2) return 37;
        else if (title_index == 12 && sub_index == 0) return 38;
        else return 0; /* Error */
    }
    /// <summary>
    /// Same running numbering over titles 0 to 4, with 2, 5, 1, 12 and 27 subs, giving 1 to 47.
    /// Example: (3, 11) has 8 earlier pairs and returns 8 + 11 + 1 = 20. Unlisted pairs return 0.
    /// </summary>
    internal static int get_tested_item_index_eu_certi_test(int title_index, int sub_index)
    {
        if (title_index == 0 && sub_index == 0) return 1;
        else if (title_index == 0 && sub_index == 1) return 2;
        else if (title_index == 1 && sub_index == 0) return 3;
        else if (title_index == 1 && sub_index == 1) return 4;
        else if (title_index == 1 && sub_index == 2) return 5;
        else if (title_index == 1 && sub_index == 3) return 6;
        else if (title_index == 1 && sub_index == 4) return 7;
        else if (title_index == 2 && sub_index == 0) return 8;
        else if (title_index == 3 && sub_index == 0) return 9;
        else if (title_index == 3 && sub_index == 1) return 10;
        else if (title_index == 3 && sub_index == 2) return 11;
        else if (title_index == 3 && sub_index == 3) return 12;
        else if (title_index == 3 && sub_index == 4) return 13;
        else if (title_index == 3 && sub_index == 5) return 14;
        else if (title_index == 3 && sub_index == 6) return 15;
        else if (title_index == 3 && sub_index == 7) return 16;
        else if (title_index == 3 && sub_index == 8) return 17;
        else if (title_index == 3 && sub_index == 9) return 18;
        else if (title_index == 3 && sub_index == 10) return 19;
        else if (title_index == 3 && sub_index == 11) return 20;
        else if (title_index == 4 && sub_index == 0) return 21;
        else if (title_index == 4 && sub_index == 1) return 22;
        else if (title_index == 4 && sub_index == 2) return 23;
        else if (title_index == 4 && sub_index == 3) return 24;
        else if (title_index == 4 && sub_index == 4) return 25;
        else if (title_index == 4 && sub_index == 5) return 26;
        else if (title_index == 4 && sub_index == 6) return 27;
        else if (title_index == 4 && sub_index == 7) return 28;
        else if (title_index == 4 && sub_index == 8) return 29;
        else if (title_index == 4 && sub_index == 9) return 30;
        else if (title_index == 4 && sub_index == 10) return 31;
        else if (title_index == 4 && sub_index == 11) return 32;
        else if (title_index == 4 && sub_index == 12) return 33;
        else if (title_index == 4 && sub_index == 13) return 34;
        else if (title_index == 4 && sub_index == 14) return 35;
        else if (title_index == 4 && sub_index == 15) return 36;
        else if (title_index == 4 && sub_index == 16) return 37;
        else if (title_index == 4 && sub_index == 17) return 38;
        else if (title_index == 4 && sub_index == 18) return 39;
        else if (title_index == 4 && sub_index == 19) return 40;
        else if (title_index == 4 && sub_index == 20) return 41;
        else if (title_index == 4 && sub_index == 21) return 42;
        else if (title_index == 4 && sub_index == 22) return 43;
        else if (title_index == 4 && sub_index == 23) return 44;
        else if (title_index == 4 && sub_index == 24) return 45;
        else if (title_index == 4 && sub_index == 25) return 46;
        else if (title_index == 4 && sub_index == 26) return 47;
        else return 0; /* Error */
    }
    /// <summary>
    /// Maps an item string to the same 1 to 47 range by finding a code inside it with ordinal,
    /// case-sensitive Contains. The codes fall under prefixes _01_ to _05_ in groups of 2, 5, 1, 12
    /// and 27, the same sizes as the title groups of get_tested_item_index_eu_certi_test. So
    /// "LORA_CERTI_EU_04_02_D" gives 20, as (3, 11) does there.
    /// </summary>
    internal static int get_tested_item_index_eu_certi_test_v16(string item)
    {
        // Checks run top to bottom and the first hit wins, so a string holding two codes gets the
        // earlier one. A string with no listed code returns 0, and a null string throws.
        if (item.Contains("LORA_CERTI_EU_01_01")) return 1;
        else if (item.Contains("LORA_CERTI_EU_01_02")) return 2;
        else if (item.Contains("LORA_CERTI_EU_02_01")) return 3;
        else if (item.Contains("LORA_CERTI_EU_02_02")) return 4;
        else if (item.Contains("LORA_CERTI_EU_02_03")) return 5;
        else if (item.Contains("LORA_CERTI_EU_02_04")) return 6;
        else if (item.Contains("LORA_CERTI_EU_02_05")) return 7;
        else if (item.Contains("LORA_CERTI_EU_03_01")) return 8;
        else if (item.Contains("LORA_CERTI_EU_04_01_A")) return 9;
        else if (item.Contains("LORA_CERTI_EU_04_01_B_1")) return 10;
        else if (item.Contains("LORA_CERTI_EU_04_01_B_2")) return 11;
        else if (item.Contains("LORA_CERTI_EU_04_01_C")) return 12;
        else if (item.Contains("LORA_CERTI_EU_04_01_D")) return 13;
        else if (item.Contains("LORA_CERTI_EU_04_01_E_1")) return 14;
        else if (item.Contains("LORA_CERTI_EU_04_01_E_2")) return 15;
        else if (item.Contains("LORA_CERTI_EU_04_01_E_3")) return 16;
        else if (item.Contains("LORA_CERTI_EU_04_02_A")) return 17;
        else if (item.Contains("LORA_CERTI_EU_04_02_B")) return 18;
        else if (item.Contains("LORA_CERTI_EU_04_02_C")) return 19;
        else if (item.Contains("LORA_CERTI_EU_04_02_D")) return 20;
        else if (item.Contains("LORA_CERTI_EU_05_01")) return 21;
        else if (item.Contains("LORA_CERTI_EU_05_02")) return 22;
        else if (item.Contains("LORA_CERTI_EU_05_03")) return 23;
        else if (item.Contains("LORA_CERTI_EU_05_04")) return 24;
        else if (item.Contains("LORA_CERTI_EU_05_05")) return 25;
        else if (item.Contains("LORA_CERTI_EU_05_06")) return 26;
        else if (item.Contains("LORA_CERTI_EU_05_07")) return 27;
        else if (item.Contains("LORA_CERTI_EU_05_08_A")) return 28;
        else if (item.Contains("LORA_CERTI_EU_05_08_B")) return 29;
        else if (item.Contains("LORA_CERTI_EU_05_08_C_1")) return 30;
        else if (item.Contains("LORA_CERTI_EU_05_08_C_2")) return 31;
        else if (item.Contains("LORA_CERTI_EU_05_08_C_3")) return 32;
        else if (item.Contains("LORA_CERTI_EU_05_08_C_4")) return 33;
        else if (item.Contains("LORA_CERTI_EU_05_08_D")) return 34;
        else if (item.Contains("LORA_CERTI_EU_05_08_E")) return 35;
        else if (item.Contains("LORA_CERTI_EU_05_08_F_1")) return 36;
        else if (item.Contains("LORA_CERTI_EU_05_08_F_2")) return 37;
        else if (item.Contains("LORA_CERTI_EU_05_09_A")) return 38;
        else if (item.Contains("LORA_CERTI_EU_05_09_B")) return 39;
        else if (item.Contains("LORA_CERTI_EU_05_09_C")) return 40;
        else if (item.Contains("LORA_CERTI_EU_05_09_D")) return 41;
        else if (item.Contains("LORA_CERTI_EU_05_09_E_1")) return 42;
        else if (item.Contains("LORA_CERTI_EU_05_09_E_2")) return 43;
        else if (item.Contains("LORA_CERTI_EU_05_10_A")) return 44;
        else if (item.Contains("LORA_CERTI_EU_05_10_B")) return 45;
        else if (item.Contains("LORA_CERTI_EU_05_10_C")) return 46;
        else if (item.Contains("LORA_CERTI_EU_05_11")) return 47;
        else return 0; /* Error */
    }
}
