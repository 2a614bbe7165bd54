/*
 * Maps a test item name to one boolean flag on the form and writes the given checked state into
 * it. There is one setter each for the EU, ALL, KR and IN item sets. Each setter walks an else-if
 * chain from the top, stops at the first code that fits, and assigns only that flag, so a call
 * changes at most one flag and leaves all others as earlier calls set them. The EU, KR and IN
 * setters match a code anywhere inside the name. The ALL setter needs the whole name to equal a
 * code, including a trailing space. get_demo_check reads a tree node's check state, but while
 * gDemoUnit is nonzero only nodes named with 01_TITLE, 02_TITLE or 03_TITLE can report true.
 */
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.IO;
using System.IO.Ports;
using IOPath = System.IO.Path;
using static Module1;
using System.Net.Sockets;
using System.Data.OleDb;
using System.Media;
using System.Resources;

namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Sets one EU flag by substring match. string.Contains is ordinal and case-sensitive, so
        /// "LORA_CERTI_EU_02_03 extra text" still sets CK_EU_CERTI_02_3, while a lower-case code
        /// matches nothing. If a name held two codes, only the earlier branch would apply. A name
        /// that fits no branch changes no flag. A null name throws NullReferenceException at the
        /// first Contains.
        /// </summary>
        private void Check_EuCerti_Test_Item(string item, bool _checked)
        {
            // No EU code here is a substring of another: they differ in a digit or a letter at a
            // fixed place. For a name holding a single code, the order of the branches therefore
            // does not change which flag is reached.
            if (item.Contains("LORA_CERTI_EU_01_01"))
            {
                // Example: "LORA_CERTI_EU_01_01" with true sets CK_EU_CERTI_01_1 and skips every
                // other branch. The same call with false clears it, so one method both sets and
                // unsets.
                CK_EU_CERTI_01_1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_01_02"))
            {
                CK_EU_CERTI_01_2 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_02_01"))
            {
                // Section 02 has five items, 02_01 to 02_05, each written to its own flag. Setting
                // one leaves the other four as they were.
                CK_EU_CERTI_02_1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_02_02"))
            {
                CK_EU_CERTI_02_2 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_02_03"))
            {
                CK_EU_CERTI_02_3 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_02_04"))
            {
                CK_EU_CERTI_02_4 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_02_05"))
            {
                CK_EU_CERTI_02_5 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_03_01"))
            {
                // Passing false for 03_01 clears only CK_EU_CERTI_03_1. Flags set for section 01
                // or 02 by earlier calls stay as they are.
                CK_EU_CERTI_03_1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_A"))
            {
                // The A variant of 04_01 writes CK_EU_CERTI_04_1, which has no letter suffix. The
                // B to E variants below write flags ending in their letter.
                CK_EU_CERTI_04_1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_B_1"))
            {

                // The digit after the letter becomes a roman numeral in the flag name: B_1 gives
                // bi and B_2 gives bii. The 04_01_E and most 05_08 branches follow the same
                // pattern.
                CK_EU_CERTI_04_1bi = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_B_2"))
            {

                CK_EU_CERTI_04_1bii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_C"))
            {
                CK_EU_CERTI_04_1c = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_D"))
            {
                CK_EU_CERTI_04_1d = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_E_1"))
            {
                CK_EU_CERTI_04_1ei =_checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_E_2"))
            {
                CK_EU_CERTI_04_1eii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_01_E_3"))
            {
                CK_EU_CERTI_04_1eiii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_02_A"))
            {
                // The 04_02 items carry only a letter, A to D, so their flags end in a to d with
                // no numeral.
                CK_EU_CERTI_04_2a = _checked;
            }
            else if(item.Contains("LORA_CERTI_EU_04_02_B"))
            {
                CK_EU_CERTI_04_2b = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_02_C"))
            {
                CK_EU_CERTI_04_2c = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_04_02_D"))
            {
                CK_EU_CERTI_04_2d = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_01"))
            {
                // Section 05 items 01 to 07 are single checks. From 08 on they split into lettered
                // and numbered sub-items.
                CK_EU_CERTI_05_1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_02"))
            {
                CK_EU_CERTI_05_2 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_03"))
            {
                CK_EU_CERTI_05_3 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_04"))
            {
                CK_EU_CERTI_05_4 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_05"))
            {
                CK_EU_CERTI_05_5 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_06"))
            {
                CK_EU_CERTI_05_6 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_07"))
            {
                CK_EU_CERTI_05_7 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_A"))
            {
                CK_EU_CERTI_05_8a = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_B"))
            {
                CK_EU_CERTI_05_8b = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_C_1"))
            {
                // 05_08_C has four numbered parts, C_1 to C_4, written to flags ending ci, cii,
                // ciii and civ.
                CK_EU_CERTI_05_8ci = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_C_2"))
            {
                CK_EU_CERTI_05_8cii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_C_3"))
            {
                CK_EU_CERTI_05_8ciii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_C_4"))
            {
                CK_EU_CERTI_05_8civ =  _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_D"))
            {
                // D and E under 05_08 have no numbered parts, while F below has two, mapped to fi
                // and fii.
                CK_EU_CERTI_05_8d = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_E"))
            {
                CK_EU_CERTI_05_8e = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_F_1"))
            {
                CK_EU_CERTI_05_8fi = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_08_F_2"))
            {
                CK_EU_CERTI_05_8fii = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_A"))
            {
                // Section 05_09 uses letters A to D alone, then E with two numbered parts.
                CK_EU_CERTI_05_9a = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_B"))
            {
                CK_EU_CERTI_05_9b = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_C"))
            {
                CK_EU_CERTI_05_9c = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_D"))
            {
                CK_EU_CERTI_05_9d = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_E_1"))
            {
                // Unlike the roman suffixes above, 05_09_E_1 and E_2 write flags ending in ei1 and
                // ei2, keeping the digit after an i.
                CK_EU_CERTI_05_9ei1 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_09_E_2"))
            {
                CK_EU_CERTI_05_9ei2 = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_10_A"))
            {
                // A name with "LORA_CERTI_EU_05_10_A" does not contain "LORA_CERTI_EU_05_01",
                // because the "05_01" sequence never appears in it. The 05_01 branch above
                // therefore cannot capture these names.
                CK_EU_CERTI_05_10a = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_10_B"))
            {
                CK_EU_CERTI_05_10b = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_10_C"))
            {
                CK_EU_CERTI_05_10c = _checked;
            }
            else if (item.Contains("LORA_CERTI_EU_05_11"))
            {
                // Last EU branch. Any other name, the empty string included, falls through with no
                // flag changed.
                CK_EU_CERTI_05_11 = _checked;
            }
        }

        /// <summary>
        /// Sets one flag of the ALL set by string.Equals, an ordinal, case-sensitive comparison of
        /// the whole string. Every literal ends in one space, so the caller must pass the code with
        /// exactly that space. "LORA_CERTI_ALL_01_01 " sets CK_ALL_CERTI_1_1, while
        /// "LORA_CERTI_ALL_01_01", or the code with any other text added, matches nothing. Because
        /// matches are exact, branch order never affects the result. A null item throws
        /// NullReferenceException.
        /// </summary>
        private void Check_AllCerti_Test_Item(string item, bool _checked)
        {
            // Flag names drop leading zeros and lower-case the letters: section 01, item 01
            // becomes CK_ALL_CERTI_1_1.
            if (item.Equals("LORA_CERTI_ALL_01_01 "))
            {
                CK_ALL_CERTI_1_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_01_A "))
            {
                // 02_01 is split into A and B with separate flags, so checking one never changes
                // the other.
                CK_ALL_CERTI_2_1_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_01_B "))
            {
                CK_ALL_CERTI_2_1_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_02 "))
            {
                // Items 02_02 and 02_03 have no letter, so their codes end right after the item
                // number, followed by the space.
                CK_ALL_CERTI_2_2 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_03 "))
            {
                CK_ALL_CERTI_2_3 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_04_A "))
            {
                CK_ALL_CERTI_2_4_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_02_04_B "))
            {
                CK_ALL_CERTI_2_4_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_03_01_A "))
            {
                CK_ALL_CERTI_3_1_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_03_01_B "))
            {
                CK_ALL_CERTI_3_1_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_03_02_A "))
            {
                CK_ALL_CERTI_3_2_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_03_02_B "))
            {
                CK_ALL_CERTI_3_2_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_04_01_A_I "))
            {
                // Roman numerals in the code carry over in lower case: 04_01_A_II sets
                // CK_ALL_CERTI_4_1_a_ii.
                CK_ALL_CERTI_4_1_a_i = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_04_01_A_II "))
            {
                CK_ALL_CERTI_4_1_a_ii = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_04_01_B "))
            {
                CK_ALL_CERTI_4_1_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_04_02_A "))
            {
                CK_ALL_CERTI_4_2_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_04_02_B "))
            {
                CK_ALL_CERTI_4_2_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_01 "))
            {
                // Section 05 mixes plain items such as 05_01 with lettered ones such as 05_02_A.
                // Each distinct code has its own flag.
                CK_ALL_CERTI_5_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_02_A "))
            {
                CK_ALL_CERTI_5_2_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_02_B "))
            {
                CK_ALL_CERTI_5_2_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_03_A "))
            {
                CK_ALL_CERTI_5_3_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_03_B "))
            {
                CK_ALL_CERTI_5_3_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_04 "))
            {
                CK_ALL_CERTI_5_4 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_05 "))
            {
                CK_ALL_CERTI_5_5 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_06_A "))
            {
                CK_ALL_CERTI_5_6_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_06_B "))
            {
                CK_ALL_CERTI_5_6_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_07 "))
            {
                CK_ALL_CERTI_5_7 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_A "))
            {
                CK_ALL_CERTI_5_8_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_I_1 "))
            {
                // 05_08 is the deepest group. Codes such as 05_08_B_I_1 carry up to four levels
                // below the item, and each level appears in the flag name in lower case.
                CK_ALL_CERTI_5_8_b_i_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_I_2 "))
            {
                CK_ALL_CERTI_5_8_b_i_2 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_1_1 "))
            {
                CK_ALL_CERTI_5_8_b_ii_1_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_1_2 "))
            {
                CK_ALL_CERTI_5_8_b_ii_1_2 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_1_3 "))
            {
                // Example: "LORA_CERTI_ALL_05_08_B_II_1_3 " sets CK_ALL_CERTI_5_8_b_ii_1_3. The
                // same text without its trailing space reaches no branch.
                CK_ALL_CERTI_5_8_b_ii_1_3 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_2_1 "))
            {
                CK_ALL_CERTI_5_8_b_ii_2_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_2_2 "))
            {
                CK_ALL_CERTI_5_8_b_ii_2_2 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_B_II_3 "))
            {
                CK_ALL_CERTI_5_8_b_ii_3 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_C "))
            {
                // 05_08_C has a single flag, while D and E below split into roman-numbered parts.
                CK_ALL_CERTI_5_8_c = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_D_I "))
            {
                CK_ALL_CERTI_5_8_d_i = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_D_II "))
            {
                CK_ALL_CERTI_5_8_d_ii = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_E_I_1 "))
            {
                CK_ALL_CERTI_5_8_e_i_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_E_I_2 "))
            {
                CK_ALL_CERTI_5_8_e_i_2 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_08_E_II_1 "))
            {
                CK_ALL_CERTI_5_8_e_ii_1 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_09 "))
            {
                // 05_09 and 05_10 have no sub-items, so only the number and the trailing space
                // follow the section.
                CK_ALL_CERTI_5_9 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_10 "))
            {
                CK_ALL_CERTI_5_10 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_A "))
            {
                CK_ALL_CERTI_5_11_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_B "))
            {
                CK_ALL_CERTI_5_11_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_C "))
            {
                CK_ALL_CERTI_5_11_c = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_D "))
            {
                CK_ALL_CERTI_5_11_d = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_E_I "))
            {
                // Exact matching keeps E_I and E_II apart whatever their order, since each must
                // equal the whole name.
                CK_ALL_CERTI_5_11_e_i = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_11_E_II "))
            {
                CK_ALL_CERTI_5_11_e_ii = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_12_A "))
            {
                CK_ALL_CERTI_5_12_a = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_12_B "))
            {
                CK_ALL_CERTI_5_12_b = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_12_C "))
            {
                CK_ALL_CERTI_5_12_c = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_13 "))
            {
                CK_ALL_CERTI_5_13 = _checked;
            }
            else if (item.Equals("LORA_CERTI_ALL_05_14 "))
            {
                // Last ALL branch. A name outside this list, or a listed code missing its trailing
                // space, ends here with no flag changed.
                CK_ALL_CERTI_5_14 = _checked;
            }
        }

        /// <summary>
        /// Sets one KR flag by substring match. The codes carry no LORA_ prefix, so any name
        /// containing them matches: "LORA_CERTI_KR_03_02" sets CERTI_KR_03_02_CK. Matching is
        /// ordinal and case-sensitive, and the first hit wins. A name that fits no branch changes
        /// nothing, and a null name throws NullReferenceException.
        /// </summary>
        private void Check_KrCerti_Test_Item(string item, bool _checked)
        {
            // Every KR code has the form section_item with two digits each, so no code is a
            // substring of another. Branch order does not decide the flag for a name holding one
            // code.
            if (item.Contains("CERTI_KR_01_01"))
            {
                CERTI_KR_01_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_02_01"))
            {
                CERTI_KR_02_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_03_01"))
            {
                CERTI_KR_03_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_03_02"))
            {
                CERTI_KR_03_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_04_01"))
            {
                CERTI_KR_04_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_04_02"))
            {
                CERTI_KR_04_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_05_01"))
            {
                // Passing false for CERTI_KR_05_01 clears only its flag. CERTI_KR_05_02_CK keeps
                // whatever an earlier call gave it.
                CERTI_KR_05_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_05_02"))
            {
                CERTI_KR_05_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_06_01"))
            {
                CERTI_KR_06_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_06_02"))
            {
                CERTI_KR_06_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_06_03"))
            {
                CERTI_KR_06_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_06_04"))
            {
                CERTI_KR_06_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_07_01"))
            {
                CERTI_KR_07_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_07_02"))
            {
                CERTI_KR_07_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_08_01"))
            {
                // Sections 01, 02, 08, 09, 13 and 16 have one item each. Sections such as 12, 14
                // and 15 have several.
                CERTI_KR_08_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_09_01"))
            {
                CERTI_KR_09_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_10_01"))
            {
                CERTI_KR_10_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_10_02"))
            {
                CERTI_KR_10_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_10_03"))
            {
                CERTI_KR_10_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_10_04"))
            {
                CERTI_KR_10_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_10_05"))
            {
                CERTI_KR_10_05_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_11_01"))
            {
                CERTI_KR_11_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_11_02"))
            {
                CERTI_KR_11_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_12_01"))
            {
                CERTI_KR_12_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_12_02"))
            {
                CERTI_KR_12_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_12_03"))
            {
                CERTI_KR_12_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_12_04"))
            {
                CERTI_KR_12_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_12_05"))
            {
                CERTI_KR_12_05_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_13_01"))
            {
                CERTI_KR_13_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_01"))
            {
                // Section 14 runs from 01 to 06, each item written to its own flag.
                CERTI_KR_14_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_02"))
            {
                CERTI_KR_14_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_03"))
            {
                CERTI_KR_14_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_04"))
            {
                CERTI_KR_14_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_05"))
            {
                CERTI_KR_14_05_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_14_06"))
            {
                CERTI_KR_14_06_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_15_01"))
            {
                CERTI_KR_15_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_15_02"))
            {
                CERTI_KR_15_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_15_03"))
            {
                CERTI_KR_15_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_15_04"))
            {
                CERTI_KR_15_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_15_05"))
            {
                CERTI_KR_15_05_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_16_01"))
            {
                CERTI_KR_16_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_01"))
            {
                CERTI_KR_17_01_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_02"))
            {
                CERTI_KR_17_02_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_03"))
            {
                CERTI_KR_17_03_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_04"))
            {
                CERTI_KR_17_04_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_05"))
            {
                CERTI_KR_17_05_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_06"))
            {
                CERTI_KR_17_06_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_07"))
            {
                CERTI_KR_17_07_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_08"))
            {
                CERTI_KR_17_08_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_11"))
            {
                // In section 17 the numbers go from 08 to 11. A name containing CERTI_KR_17_09 or
                // CERTI_KR_17_10 matches no branch and leaves every flag unchanged.
                CERTI_KR_17_11_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_12"))
            {
                CERTI_KR_17_12_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_13"))
            {
                CERTI_KR_17_13_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_14"))
            {
                CERTI_KR_17_14_CK = _checked;
            }
            else if (item.Contains("CERTI_KR_17_15"))
            {
                // Last KR branch. There is no default case, so an unmatched name has no effect.
                CERTI_KR_17_15_CK = _checked;
            }

        }

        /// <summary>
        /// Sets one IN flag with the same substring rules as the KR setter. The codes start at
        /// section 03, so names with CERTI_IN_01 or CERTI_IN_02 fall through unchanged. Example:
        /// "CERTI_IN_12_10" sets CERTI_IN_12_10_CK.
        /// </summary>
        private void Check_InCerti_Test_Item(string item, bool _checked)
        {

            // The code must appear in the name in the same case: "certi_in_03_01" reaches no
            // branch, because Contains is case-sensitive.
            if (item.Contains("CERTI_IN_03_01"))
            {
                CERTI_IN_03_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_04_01"))
            {
                CERTI_IN_04_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_01"))
            {
                // Section 05 runs from 01 to 08 and section 12 from 01 to 10, with one flag per
                // item.
                CERTI_IN_05_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_02"))
            {
                CERTI_IN_05_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_03"))
            {
                CERTI_IN_05_03_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_04"))
            {
                CERTI_IN_05_04_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_05"))
            {
                CERTI_IN_05_05_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_06"))
            {
                CERTI_IN_05_06_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_07"))
            {
                CERTI_IN_05_07_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_05_08"))
            {
                CERTI_IN_05_08_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_06_01"))
            {
                CERTI_IN_06_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_06_02"))
            {
                CERTI_IN_06_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_06_03"))
            {
                CERTI_IN_06_03_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_06_04"))
            {
                CERTI_IN_06_04_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_07_01"))
            {
                // Sections 07, 10, 11, 13, 14 and 16 have a single item each.
                CERTI_IN_07_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_01"))
            {
                CERTI_IN_08_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_02"))
            {
                CERTI_IN_08_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_03"))
            {
                CERTI_IN_08_03_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_04"))
            {
                CERTI_IN_08_04_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_05"))
            {
                CERTI_IN_08_05_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_08_06"))
            {
                CERTI_IN_08_06_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_09_01"))
            {
                CERTI_IN_09_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_09_02"))
            {
                CERTI_IN_09_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_10_01"))
            {
                CERTI_IN_10_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_11_01"))
            {
                CERTI_IN_11_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_01"))
            {
                CERTI_IN_12_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_02"))
            {
                CERTI_IN_12_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_03"))
            {
                CERTI_IN_12_03_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_04"))
            {
                CERTI_IN_12_04_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_05"))
            {
                CERTI_IN_12_05_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_06"))
            {
                CERTI_IN_12_06_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_07"))
            {
                CERTI_IN_12_07_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_08"))
            {
                CERTI_IN_12_08_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_09"))
            {
                CERTI_IN_12_09_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_12_10"))
            {
                // "CERTI_IN_12_10" does not contain "CERTI_IN_12_01", so the 12_01 branch above
                // cannot capture it despite coming first.
                CERTI_IN_12_10_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_13_01"))
            {
                CERTI_IN_13_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_14_01"))
            {
                CERTI_IN_14_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_15_01"))
            {
                CERTI_IN_15_01_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_15_02"))
            {
                CERTI_IN_15_02_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_15_03"))
            {
                CERTI_IN_15_03_CK = _checked;
            }
            else if (item.Contains("CERTI_IN_16_01"))
            {
                // Last IN branch. Other flags are never reset here, so values from earlier calls
                // persist.
                CERTI_IN_16_01_CK = _checked;
            }

        }

        /// <summary>
        /// Returns the check state used for a tree node. When gDemoUnit is 0 it is simply
        /// Node.Checked. Otherwise only nodes whose Name contains 01_TITLE, 02_TITLE or 03_TITLE
        /// pass their state through, and every other node returns false even if it is checked.
        /// Example: with gDemoUnit at 1, a checked node named "A_02_TITLE" returns true, while a
        /// checked "A_04_TITLE" returns false.
        /// </summary>
        private bool get_demo_check(TreeNode Node)
        {
            // Any value other than 0, including a negative one, takes the restricted path below.
            if (gDemoUnit == 0) return Node.Checked;
            // Contains is ordinal, case-sensitive and looks anywhere in the name. "A_101_TITLE"
            // passes because it contains "01_TITLE", but "a_01_title" does not. An unchecked title
            // node still returns false, since its own Checked value is returned.
            if (Node.Name.Contains("01_TITLE")|| Node.Name.Contains("02_TITLE") || Node.Name.Contains("03_TITLE") ) return Node.Checked;
            else
                return false;
        }
    }
}
