/*
 * Helper routines shared through the partial Module1 class for the certification test screens.
 * Several lookups turn a test item into a 1-based sequential position, with 0 for no match; the
 * item is either a name string or a title/item enum pair for one certification group. Others turn
 * a tree-node string into the matching title enum value. The rest act directly on the WinForms
 * controls and SerialPort they are given: coloring numeric fields by range, drawing an RTF title
 * box, coloring verdict words and filling a combo box with the COM ports that open. No fields are
 * kept, so all state lives in the arguments and each call stands alone.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;




using Microsoft.Win32;


//-------------------------------------------------------------------------------------------



//-------------------------------------------------------------------------------------------





using System.Runtime.ExceptionServices;
using System.Security.Permissions;



using System.Collections.Concurrent;


partial class Module1
{
	//['Sleep  ms
	public static void Sleep(uint p0)
	{
		// The cast is unchecked, so values above int.MaxValue wrap to negatives. uint.MaxValue
		// becomes -1, which Thread.Sleep treats as an infinite wait, and any other negative result
		// makes Thread.Sleep throw ArgumentOutOfRangeException. The calling thread is blocked for
		// the whole time, so on the UI thread the form stops repainting until it returns.
		System.Threading.Thread.Sleep((int)p0);
	}

	/// <summary>
	/// Maps a test item label to its 1-based position in a fixed list of 54 item names, returning 0
	/// when nothing matches. The checks run in order and the first hit wins. Because they use
	/// substring search, the label may carry other text around the item name. Every pattern ends
	/// with a space, so the name must be followed by a space in item; a name at the very end of the
	/// string with nothing after it yields 0.
	/// </summary>
	internal static int get_tested_item_index_all_certi_test(string item)
	{
		// The trailing space keeps names that share a prefix apart. "CERTI_ITEM_ALL_05_08_B_I_1 "
		// is not found inside "CERTI_ITEM_ALL_05_08_B_II_1_1 ", because after "_B_I" the longer
		// name continues with another "I" rather than "_1 ". Contains here is ordinal and
		// case-sensitive, and a null item throws NullReferenceException on this first call.
		if (item.Contains("CERTI_ITEM_ALL_01_01 "))
		{
			return 1;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_01_A "))
		{
			return 2;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_01_B "))
		{
			return 3;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_02 "))
		{
			return 4;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_03 "))
		{
			return 5;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_04_A "))
		{
			return 6;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_04_B "))
		{
			return 7;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_01_A "))
		{
			return 8;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_01_B "))
		{
			return 9;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_02_A "))
		{
			return 10;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_02_B "))
		{
			return 11;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_A_I "))
		{
			return 12;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_A_II "))
		{
			return 13;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_B "))
		{
			return 14;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_02_A "))
		{
			return 15;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_02_B "))
		{
			return 16;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_01 "))
		{
			return 17;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_02_A "))
		{
			return 18;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_02_B "))
		{
			return 19;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_03_A "))
		{
			return 20;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_03_B "))
		{
			return 21;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_04 "))
		{
			return 22;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_05 "))
		{
			return 23;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_06_A "))
		{
			return 24;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_06_B "))
		{
			return 25;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_07 "))
		{
			return 26;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_A "))
		{
			return 27;
		}

		//CERTI_ITEM_ALL_05_08_B_I_1
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_I_1 "))
		{
			// Numbering runs straight on through the sub-items. The A entry above is 27, so the
			// B_I and B_II variants take 28 to 35 in the order tested, and any entry inserted
			// mid-chain would shift every later number by one.
			return 28;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_I_2 "))
		{
			return 29;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_1 "))
		{
			return 30;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_2 "))
		{
			return 31;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_3 "))
		{
			return 32;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_2_1 "))
		{
			return 33;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_2_2 "))
		{
			return 34;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_3 "))
		{
			return 35;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_C "))
		{
			return 36;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_D_I "))
		{
			return 37;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_D_II "))
		{
			return 38;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_I_1 "))
		{
			return 39;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_I_2 "))
		{
			return 40;
		}

		//CERTI_ITEM_ALL_05_08_E_II_1
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_II_1 "))
		{
			return 41;
		}

		else if (item.Contains("CERTI_ITEM_ALL_05_09 "))
		{
			return 42;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_10 "))
		{
			return 43;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_A "))
		{
			return 44;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_B "))
		{
			return 45;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_C "))
		{
			return 46;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_D "))
		{
			return 47;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_E_I "))
		{
			return 48;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_E_II "))
		{
			return 49;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_A "))
		{
			return 50;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_B "))
		{
			return 51;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_C "))
		{
			return 52;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_13 "))
		{
			return 53;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_14 "))
		{
			return 54;
		}
		else
		{
			// Unknown labels fall through to 0, which lies outside the 1 to 54 range the matches
			// produce, so callers can tell it apart from any real item.
			return 0;
		}
	}

	/// <summary>
	/// Same scheme as the label lookup, but keyed by a title/item enum pair. A branch hits only
	/// when both values equal the listed pair, and the result is that pair's position, 1 to 41. An
	/// item value passed with a title it is not listed under gives 0. Title 03 holds eight items at
	/// positions 3 to 10, so TITLE_IN_03 with CERTI_ITEM_IN_03_02_01 returns 5, and title 10 holds
	/// ten items at 26 to 35.
	/// </summary>
	internal static int get_tested_item_index_in_certi_test(int title_index, int sub_index)
	{
		// Both enums are compared as their underlying int values, so callers pass plain ints and
		// equality depends only on those numbers.
		if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_01 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_01_01)
		{
			return 1;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_02 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_02_01)
		{
			return 2;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_01_01)
		{
			return 3;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_01_02)
		{
			return 4;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_01)
		{
			return 5;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_02)
		{
			return 6;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_03)
		{
			return 7;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_04)
		{
			return 8;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_05)
		{
			return 9;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_03 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_03_02_06)
		{
			return 10;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_04 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_04_01)
		{
			return 11;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_04 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_04_02)
		{
			return 12;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_04 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_04_03)
		{
			return 13;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_04 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_04_04)
		{
			return 14;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_05 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_05_01)
		{
			return 15;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_01)
		{
			return 16;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_02)
		{
			return 17;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_03)
		{
			return 18;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_04)
		{
			return 19;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_05)
		{
			return 20;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_06 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_06_06)
		{
			return 21;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_07 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_07_01)
		{
			return 22;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_07 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_07_02)
		{
			return 23;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_08 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_08_01)
		{
			return 24;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_09 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_09_01)
		{
			return 25;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_01)
		{
			return 26;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_02)
		{
			return 27;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_03)
		{
			return 28;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_04)
		{
			return 29;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_05)
		{
			return 30;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_06)
		{
			return 31;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_07)
		{
			return 32;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_08)
		{
			return 33;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_09)
		{
			return 34;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_10 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_10_10)
		{
			return 35;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_11 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_11_01)
		{
			return 36;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_12 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_12_01)
		{
			return 37;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_13 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_13_01)
		{
			return 38;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_13 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_13_02)
		{
			return 39;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_13 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_13_03)
		{
			return 40;
		}
		else if (title_index == (int)CERTI_TITLE_IN.TITLE_IN_14 && sub_index == (int)CERTI_ITEM_IN.CERTI_ITEM_IN_14_01)
		{
			return 41;
		}
		else
		{
			// 0 is the not-found result for any pair missing from the list above.
			return 0;
		}
	}

	/// <summary>
	/// Pair lookup for the KR group with 54 positions. Titles with several items take consecutive
	/// numbers: title 17 has thirteen items filling 42 to 54, so TITLE_KR_17 with
	/// CERTI_ITEM_KR_17_13 returns 54. A pair not listed returns 0.
	/// </summary>
	internal static int get_tested_item_index_kr_certi_test(int title_index, int sub_index)
	{
		if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_01 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_01_01)
		{
			return 1;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_02 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_02_01)
		{
			return 2;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_03 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_03_01)
		{
			return 3;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_03 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_03_02)
		{
			return 4;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_04 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_04_01)
		{
			return 5;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_04 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_04_02)
		{
			return 6;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_05 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_05_01)
		{
			return 7;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_05 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_05_02)
		{
			return 8;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_06 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_06_01)
		{
			return 9;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_06 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_06_02)
		{
			return 10;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_06 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_06_03)
		{
			return 11;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_06 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_06_04)
		{
			return 12;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_07 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_07_01)
		{
			return 13;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_07 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_07_02)
		{
			return 14;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_08 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_08_01)
		{
			return 15;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_09 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_09_01)
		{
			return 16;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_10 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_10_01)
		{
			return 17;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_10 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_10_02)
		{
			return 18;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_10 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_10_03)
		{
			return 19;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_10 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_10_04)
		{
			return 20;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_10 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_10_05)
		{
			return 21;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_11 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_11_01)
		{
			return 22;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_11 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_11_02)
		{
			return 23;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_12 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_12_01)
		{
			return 24;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_12 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_12_02)
		{
			return 25;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_12 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_12_03)
		{
			return 26;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_12 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_12_04)
		{
			return 27;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_12 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_12_05)
		{
			return 28;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_13 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_13_01)
		{
			return 29;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_01)
		{
			return 30;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_02)
		{
			return 31;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_03)
		{
			return 32;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_04)
		{
			return 33;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_05)
		{
			return 34;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_14 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_14_06)
		{
			return 35;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_15 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_15_01)
		{
			return 36;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_15 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_15_02)
		{
			return 37;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_15 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_15_03)
		{
			return 38;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_15 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_15_04)
		{
			return 39;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_15 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_15_05)
		{
			return 40;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_16 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_16_01)
		{
			return 41;
		}
		//CERTI_TITLE_KR_17
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_01)
		{
			return 42;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_02)
		{
			return 43;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_03)
		{
			return 44;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_04)
		{
			return 45;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_05)
		{
			return 46;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_06)
		{
			return 47;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_07)
		{
			return 48;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_08)
		{
			return 49;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_09)
		{
			return 50;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_10)
		{
			return 51;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_11)
		{
			return 52;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_12)
		{
			return 53;
		}
		else if (title_index == (int)CERTI_TITLE_KR.TITLE_KR_17 && sub_index == (int)CERTI_ITEM_KR.CERTI_ITEM_KR_17_13)
		{
			return 54;
		}
		else
		{
			// Any pair not listed above ends here as 0.
			return 0;
		}
	}
	/// <summary>
	/// Pair lookup for the SK group with 43 positions. Titles 01 to 17 each have one item, so up to
	/// 17 the position equals the title number. Title 18 has six items at 18 to 23 and title 20 has
	/// seven at 30 to 36, so past 17 that no longer holds: TITLE_SK_19 with its first item returns
	/// 24.
	/// </summary>
	internal static int get_tested_item_index_sk_certi_test(int title_index, int sub_index)

	{
		if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_01 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_01_01)
		{
			return 1;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_02 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_02_01)
		{
			return 2;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_03 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_03_01)
		{
			return 3;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_04 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_04_01)
		{
			return 4;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_05 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_05_01)
		{
			return 5;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_06 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_06_01)
		{
			return 6;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_07 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_07_01)
		{
			return 7;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_08 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_08_01)
		{
			return 8;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_09 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_09_01)
		{
			return 9;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_10 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_10_01)
		{
			return 10;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_11 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_11_01)
		{
			return 11;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_12 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_12_01)
		{
			return 12;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_13 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_13_01)
		{
			return 13;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_14 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_14_01)
		{
			return 14;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_15 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_15_01)
		{
			return 15;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_16 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_16_01)
		{
			return 16;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_17 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_17_01)
		{
			return 17;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_01)
		{
			return 18;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_02)
		{
			return 19;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_03)
		{
			return 20;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_04)
		{
			return 21;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_05)
		{
			return 22;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_18 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_18_06)
		{
			return 23;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_01)
		{
			return 24;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_02)
		{
			return 25;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_03)
		{
			return 26;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_04)
		{
			return 27;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_05)
		{
			return 28;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_19 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_19_06)
		{
			return 29;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_01)
		{
			return 30;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_02)
		{
			return 31;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_03)
		{
			return 32;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_04)
		{
			return 33;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_05)
		{
			return 34;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_06)
		{
			return 35;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_20 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_20_07)
		{
			return 36;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_21 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_21_01)
		{
			return 37;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_22 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_22_01)
		{
			return 38;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_23 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_23_01)
		{
			return 39;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_24 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_24_01)
		{
			return 40;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_25 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_25_01)
		{
			return 41;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_26 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_26_01)
		{
			return 42;
		}
		else if (title_index == (int)CERTI_TITLE_SK.TITLE_SK_27 && sub_index == (int)CERTI_ITEM_SK.CERTI_ITEM_SK_27_01)
		{
			return 43;
		}
		else
		{
			// 0 again marks a pair that is not in the list.
			return 0;
		}
	}
	//-------------------------------------------------------------
	internal static void check_invalid_sens_cri_range(NumericUpDown criteria, NumericUpDown start, TextBox stop)
	{
		// The box is black only when stop <= criteria <= start, so start acts as the upper bound
		// and stop as the lower. With start 10 and stop text "2", criteria 5 is black while 12 or
		// 1 is red. If start is below stop, every value is red. stop is parsed from its TextBox on
		// each call, and decimal.Parse throws FormatException on text that is not a number, such
		// as an empty box; it also reads the current culture's decimal separator. Only criteria's
		// color changes.
		if (criteria.Value <= start.Value && criteria.Value >= decimal.Parse(stop.Text))
		{
			criteria.ForeColor = Color.Black;
		}
		else
		{
			criteria.ForeColor = Color.Red;
		}

	}
	//-------------------------------------------------------------
	internal static string change_sec2str(int sec)
	{
		// Formats non-negative seconds as two-digit hours, minutes and seconds joined by colons.
		string time_str = null;
		if (sec >= 0)
		{
			time_str = "";
			int hour = 0;
			int min = 0;
			int sec_int = 0;
			// Worked case 3725: 3725 % 60 = 5 seconds, and 3725 / 60 = 62 with 62 % 60 = 2
			// minutes. 3725 / 3600 = 1 hour, so the result is "01:02:05".
			sec_int = sec % 60;
			min = (sec / 60) % 60;
			// Hours wrap at 24, so whole days are dropped. 90000 seconds is 25 hours, which gives
			// 1 here and the string "01:00:00".
			hour = (sec / 3600) % 24;
			time_str = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec_int.ToString("D2");
			return time_str;
		}
		else
		{
			// Any negative input yields a zero time rather than a negative reading.
			return "00:00:00";
		}
	}
	/// <summary>
	/// Checks target against a min/max pair and colors the bound controls, not target. min turns
	/// red when target is below it and max turns red when target is above it; each turns black
	/// otherwise.
	/// </summary>
	internal static void check_invalid_perf_pow_range(NumericUpDown target, NumericUpDown min, NumericUpDown max)
	{
		if (target.Value >= min.Value)
		{
			min.ForeColor = Color.Black;
		}
		else
		{
			min.ForeColor = Color.Red;
		}

		// This test is independent of the one above, so both bounds can be red together. When min
		// exceeds max, at least one of them is red whatever target is, and both are red when
		// target lies between max and min.
		if (target.Value <= max.Value)
		{
			max.ForeColor = Color.Black;
		}
		else
		{
			max.ForeColor = Color.Red;
		}

	}
	/// <summary>
	/// Replaces the box's content with a one-row, one-cell RTF table with a single-line border on
	/// every side. The cell holds str in bold at 10 pt (fs20 counts half-points) and is followed by
	/// two empty paragraphs.
	/// </summary>
	internal static void make_title_box(RichTextBox rtb, string str)
	{
		rtb.Clear();
		// \cellx9000 puts the cell's right edge at 9000 twips, which is 6.25 inches. str is
		// spliced into the RTF unescaped, so any backslash or brace in it is read as RTF syntax
		// rather than shown as text.
		rtb.Rtf = @"{\rtf1\fbidis\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fswiss\fprq2\fcharset0 Calibri;}{\f1\fnil\fcharset0 Microsoft Calibri;}}" +
		@"{\colortbl ;\red0\green0\blue0;}" +
		@"\viewkind4\uc1\trowd\trgaph208\trleft-108\trbrdrt\brdrs\brdrw10\brdrcf1 \trbrdrl\brdrs\brdrw10\brdrcf1 \trbrdrb\brdrs\brdrw10\brdrcf1 \trbrdrr\brdrs\brdrw10\brdrcf1 " +
		@"\clbrdrt\brdrw15\brdrs\clbrdrl\brdrw15\brdrs\clbrdrb\brdrw15\brdrs\clbrdrr\brdrw15\brdrs " +
		@"\cellx9000\pard\intbl\ltrpar\sl276\slmult1\f0\fs20 " +
		@"\b " + str + @"\b0" +
		@"\cell" +
		@"\row" +
		@"\pard\ltrpar\sa200\sl276\slmult1\par" +
		@"\pard\ltrpar\f1\fs17\par}";

		// Blocks the calling thread for 10 ms after the RTF is loaded, through the Sleep helper at
		// the top of this class.
		Sleep(10);
	}
	//-------------------------------------------------------------
	internal static void set_pass_fail_text_change(RichTextBox rtb)
	{
		// Colors every occurrence of PASS blue, FAIL red and NOT TESTED gray by selecting each
		// match and setting SelectionColor.
		string PASS = null;
		string FAIL = null;
		string NOT_TESTED = null;
		Regex r_P = null;
		Regex r_F = null;
		Regex r_N = null;
		Match m_p = null;
		Match m_f = null;
		Match m_n = null;
		PASS = "PASS";
		FAIL = "FAIL";
		NOT_TESTED = "NOT TESTED";
		// None of the three words contains a regex metacharacter, so each pattern matches its text
		// literally, space included. Matching is case-sensitive and works on substrings, so
		// "PASSED" gets its first four letters colored while "Pass" is left alone.
		r_P = new Regex(PASS);
		r_F = new Regex(FAIL);
		r_N = new Regex(NOT_TESTED);
		// The text is read again for each word. Coloring does not change the characters, so the
		// match indexes stay valid positions for Select.
		m_p = r_P.Match(rtb.Text);

		while (m_p.Success)
		{
			rtb.Select(m_p.Index, m_p.Length);
			rtb.SelectionColor = Color.Blue;
			m_p = m_p.NextMatch();
		}
		m_f = r_F.Match(rtb.Text);
		while (m_f.Success)
		{
			rtb.Select(m_f.Index, m_f.Length);
			rtb.SelectionColor = Color.Red;
			m_f = m_f.NextMatch();
		}
		// On return the selection stays on the last word colored, or where it was if no word was
		// found. Callers that depend on the caret or selection must reset it.
		m_n = r_N.Match(rtb.Text);
		while (m_n.Success)
		{
			rtb.Select(m_n.Index, m_n.Length);
			rtb.SelectionColor = Color.Gray;
			m_n = m_n.NextMatch();
		}
	}
	//-------------------------------------------------------------
	internal static string get_param_from_rcmd(string cmd, int pos)
	{
		// Returns token number pos of cmd after splitting it on the separators from
		// myStr2CharArr(" "), or "" when there are too few tokens.
		string[] tokens = null;
		tokens = cmd.Split(myStr2CharArr(" "));
		// If those separators are just the space, "SET 5 10" with pos 1 gives "5" and pos 3 gives
		// "". Doubled spaces produce empty tokens that still count toward the position, because
		// Split keeps empty entries by default. A negative pos passes this test and then throws
		// IndexOutOfRangeException on the array access.
		if (tokens.Length > pos)
		{
			return tokens[pos];
		}
		else
		{
			return "";
		}
	}
	//-------------------------------------------------------------
	internal static int get_verdic_value(string CERTI_VERDICT)
	{
		// Only text containing PASS scores 1. PASS is tested first, so a string holding both PASS
		// and FAIL counts as 1.
		if (CERTI_VERDICT.Contains("PASS"))
		{
			return 1;
		}
		else if (CERTI_VERDICT.Contains("FAIL"))
		{
			return -1;
		}
		else
		{
			// Everything without PASS scores -1, including FAIL, NOT TESTED and the empty string,
			// so this method has no neutral result.
			return -1;
		}
	}
	//-------------------------------------------------------------
	internal static string get_current_time_mystr(string DateStr)
	{
		// Rewrites a date-time string so the first Korean marker becomes "AM" and the second
		// becomes "PM", leaving every other character as it was.
		string DateStr2 = null;
		string DateStr3 = null;
		Regex r1 = null;
		Regex r2 = null;
		DateStr3 = null;
		DateStr2 = null;
		r1 = new Regex("오전");
		r2 = new Regex("오후");
		// Replace changes every occurrence, not just the first, and a string with neither marker
		// comes back unchanged. Neither replacement text contains the other pattern, so the two
		// steps can run in either order. A null DateStr makes Regex.Replace throw
		// ArgumentNullException.
		DateStr3 = r1.Replace(DateStr, "AM");
		DateStr2 = r2.Replace(DateStr3, "PM");
		return DateStr2;
	}
	//-------------------------------------------------------------
	internal static void del_myfile_by_fname(string fname)
	{
		// Deletes fname and swallows every exception. A missing file, a bad path and a locked file
		// all end silently, so the caller cannot tell whether the file is gone.
		FileInfo fi = null;
		try
		{
			fi = new FileInfo(fname);
			// Setting the attributes to Archive alone clears ReadOnly, which would otherwise make
			// the delete fail with UnauthorizedAccessException. On a path that does not exist this
			// assignment throws, and the catch ends the method.
			fi.Attributes = FileAttributes.Archive;
			fi.Delete();
		}
		catch (Exception ex)
		{
		}
	}
	//-------------------------------------------------------------
	internal static void init_rs232_port_list(int sel, SerialPort mySerial, Button BT_CON, ComboBox CB_COMP, ComboBox CB_BAUD)
	{
		// Rebuilds CB_COMP with the COM ports that can be opened right now, by trying COM1 to
		// COM70 on mySerial. Any open connection is closed first and the controls are put back in
		// the not-connected state. Ports held by another program fail to open and are not listed.
		int i = 0;
		int com_no = 0;
		int old_port_open = 0;
		SerialPort tmp_serial = null;
		i = 0;
		old_port_open = 0;
		tmp_serial = new SerialPort();

		// The close must come before the scan, because SerialPort refuses a PortName change while
		// the port is open. Without it, the first name assignment in the loop would throw outside
		// any try block.
		if (mySerial.IsOpen == true)
		{
			old_port_open = 1;
			try
			{
				mySerial.Close();
				// The button label and the enabled combo boxes return to the not-connected state
				// so the user can pick a port and baud rate again.
				BT_CON.Text = "OPEN PORT";
				CB_BAUD.Enabled = true;
				CB_COMP.Enabled = true;
			}
			catch (Exception ex)
			{
			}
		}
		// Old entries are dropped so the list shows only ports found by this scan.
		if (CB_COMP.Items.Count > 0)
		{
			try
			{
				CB_COMP.Items.Clear();
			}
			catch (Exception ex)
			{
			}
		}
		// 70 names with a 30 ms pause after each, so one scan blocks the calling thread for at
		// least 2.1 seconds plus the time every Open attempt takes. Each Open uses whatever baud
		// rate and other settings mySerial already has.
		for (i = 0; i < 70; i += 1)
		{
			com_no = i + 1;
			// After the loop, mySerial is left closed with PortName set to the last name tried. A
			// caller must set PortName from the combo box before opening again.
			mySerial.PortName = "COM" + com_no.ToString();
			try
			{
				// A failed open, whether the port is absent, busy or denied, is ignored; the
				// IsOpen check below decides whether the port is listed.
				mySerial.Open();
			}
			catch (Exception ex)
			{
			}
			if (mySerial.IsOpen == true)
			{
				// add port list to combobox
				CB_COMP.Items.Add(mySerial.PortName);
				// Closed straight away so the next pass can change PortName without an exception.
				mySerial.Close();
			}
			Sleep(30);
		}
		// The first port found is preselected. With none found the text is blanked so no stale
		// port name remains in the box.
		if (CB_COMP.Items.Count > 0)
		{
			CB_COMP.SelectedIndex = 0;
			CB_COMP.Text = CB_COMP.Items[CB_COMP.SelectedIndex].ToString();
		}
		else
		{
			CB_COMP.Text = "";
		}
	}
	//-------------------------------------------------------------
	internal static int get_all_title_idx(string node_str)
	{
		// Maps a node string to a TITLE_ALL value by substring search. Every check runs because
		// there is no else, so when several markers appear the last one checked wins: text with
		// both "CERTI_ALL_01" and "CERTI_ALL_04" gives TITLE_ALL_04. With no marker the result
		// stays TITLE_ALL_01, so an unmatched string looks the same as the first title.
		int cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_01);
		if (node_str.Contains("CERTI_ALL_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_01);
		}
		if (node_str.Contains("CERTI_ALL_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_02);
		}
		if (node_str.Contains("CERTI_ALL_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_03);
		}
		if (node_str.Contains("CERTI_ALL_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_04);
		}
		if (node_str.Contains("CERTI_ALL_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_ALL.TITLE_ALL_05);
		}
		return (cur_title_index);
	}
	//-------------------------------------------------------------
	internal static int get_eu_title_idx(string node_str)
	{
		// Same rules for the five EU titles: every check runs, the last marker found wins, and a
		// string with no marker falls back to TITLE_EU_01.
		int cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_01);
		if (node_str.Contains("CERTI_EU_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_01);
		}
		if (node_str.Contains("CERTI_EU_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_02);
		}
		if (node_str.Contains("CERTI_EU_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_03);
		}
		if (node_str.Contains("CERTI_EU_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_04);
		}
		if (node_str.Contains("CERTI_EU_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_EU.TITLE_EU_05);
		}
		return (cur_title_index);
	}
	//-------------------------------------------------------------
	internal static int get_us_title_idx(string node_str)
	{
		// Same rules for 13 US titles. The two-digit markers keep "CERTI_US_12" from also matching
		// "CERTI_US_01", so it maps to TITLE_US_12 alone. A longer suffix such as "CERTI_US_100"
		// still contains "CERTI_US_10" and maps to that title.
		int cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_01);
		if (node_str.Contains("CERTI_US_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_01);
		}
		if (node_str.Contains("CERTI_US_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_02);
		}
		if (node_str.Contains("CERTI_US_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_03);
		}
		if (node_str.Contains("CERTI_US_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_04);
		}
		if (node_str.Contains("CERTI_US_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_05);
		}
		if (node_str.Contains("CERTI_US_06"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_06);
		}
		if (node_str.Contains("CERTI_US_07"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_07);
		}
		if (node_str.Contains("CERTI_US_08"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_08);
		}
		if (node_str.Contains("CERTI_US_09"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_09);
		}
		if (node_str.Contains("CERTI_US_10"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_10);
		}
		if (node_str.Contains("CERTI_US_11"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_11);
		}
		if (node_str.Contains("CERTI_US_12"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_12);
		}
		if (node_str.Contains("CERTI_US_13"))
		{
			cur_title_index = (int)(CERTI_TITLE_US.TITLE_US_13);
		}
		return (cur_title_index);
	}
	//-------------------------------------------------------------
	internal static int get_as_title_idx(string node_str)
	{
		// Same scheme for 18 AS titles. The default and no-match result is TITLE_AS_01, and when
		// two markers occur the higher-numbered check, being later, wins.
		int cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_01);
		if (node_str.Contains("CERTI_AS_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_01);
		}
		if (node_str.Contains("CERTI_AS_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_02);
		}
		if (node_str.Contains("CERTI_AS_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_03);
		}
		if (node_str.Contains("CERTI_AS_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_04);
		}
		if (node_str.Contains("CERTI_AS_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_05);
		}
		if (node_str.Contains("CERTI_AS_06"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_06);
		}
		if (node_str.Contains("CERTI_AS_07"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_07);
		}
		if (node_str.Contains("CERTI_AS_08"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_08);
		}
		if (node_str.Contains("CERTI_AS_09"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_09);
		}
		if (node_str.Contains("CERTI_AS_10"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_10);
		}
		if (node_str.Contains("CERTI_AS_11"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_11);
		}
		if (node_str.Contains("CERTI_AS_12"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_12);
		}
		if (node_str.Contains("CERTI_AS_13"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_13);
		}
		if (node_str.Contains("CERTI_AS_14"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_14);
		}
		if (node_str.Contains("CERTI_AS_15"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_15);
		}
		if (node_str.Contains("CERTI_AS_16"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_16);
		}
		if (node_str.Contains("CERTI_AS_17"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_17);
		}
		if (node_str.Contains("CERTI_AS_18"))
		{
			cur_title_index = (int)(CERTI_TITLE_AS.TITLE_AS_18);
		}
		return (cur_title_index);
	}
	//-------------------------------------------------------------
	internal static int get_kr_title_idx(string node_str)
	{
		// Same scheme for 17 KR titles, with TITLE_KR_01 as both the default and the no-match
		// result.
		int cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_01);
		if (node_str.Contains("CERTI_KR_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_01);
		}
		if (node_str.Contains("CERTI_KR_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_02);
		}
		if (node_str.Contains("CERTI_KR_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_03);
		}
		if (node_str.Contains("CERTI_KR_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_04);
		}
		if (node_str.Contains("CERTI_KR_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_05);
		}
		if (node_str.Contains("CERTI_KR_06"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_06);
		}
		if (node_str.Contains("CERTI_KR_07"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_07);
		}
		if (node_str.Contains("CERTI_KR_08"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_08);
		}
		if (node_str.Contains("CERTI_KR_09"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_09);
		}
		if (node_str.Contains("CERTI_KR_10"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_10);
		}
		if (node_str.Contains("CERTI_KR_11"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_11);
		}
		if (node_str.Contains("CERTI_KR_12"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_12);
		}
		if (node_str.Contains("CERTI_KR_13"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_13);
		}
		if (node_str.Contains("CERTI_KR_14"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_14);
		}
		if (node_str.Contains("CERTI_KR_15"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_15);
		}
		if (node_str.Contains("CERTI_KR_16"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_16);
		}
		if (node_str.Contains("CERTI_KR_17"))
		{
			cur_title_index = (int)(CERTI_TITLE_KR.TITLE_KR_17);
		}
		return (cur_title_index);
	}
	//-------------------------------------------------------------
	internal static int get_sk_title_idx(string node_str)
	{
		// The 27 markers here put the group prefix before CERTI and end in a two-digit number from
		// 01 to 27, unlike the CERTI_xx_nn form the other title lookups search for. The rest works
		// the same way: every check runs, the last marker found wins, and no match gives
		// TITLE_SK_01.
		int cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_01);
		if (node_str.Contains("SKT_CERTI_01"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_01);
		}
		if (node_str.Contains("SKT_CERTI_02"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_02);
		}
		if (node_str.Contains("SKT_CERTI_03"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_03);
		}
		if (node_str.Contains("SKT_CERTI_04"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_04);
		}
		if (node_str.Contains("SKT_CERTI_05"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_05);
		}
		if (node_str.Contains("SKT_CERTI_06"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_06);
		}
		if (node_str.Contains("SKT_CERTI_07"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_07);
		}
		if (node_str.Contains("SKT_CERTI_08"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_08);
		}
		if (node_str.Contains("SKT_CERTI_09"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_09);
		}
		if (node_str.Contains("SKT_CERTI_10"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_10);
		}
		if (node_str.Contains("SKT_CERTI_11"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_11);
		}
		if (node_str.Contains("SKT_CERTI_12"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_12);
		}
		if (node_str.Contains("SKT_CERTI_13"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_13);
		}
		if (node_str.Contains("SKT_CERTI_14"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_14);
		}
		if (node_str.Contains("SKT_CERTI_15"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_15);
		}
		if (node_str.Contains("SKT_CERTI_16"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_16);
		}
		if (node_str.Contains("SKT_CERTI_17"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_17);
		}
		if (node_str.Contains("SKT_CERTI_18"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_18);
		}
		if (node_str.Contains("SKT_CERTI_19"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_19);
		}
		if (node_str.Contains("SKT_CERTI_20"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_20);
		}
		if (node_str.Contains("SKT_CERTI_21"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_21);
		}
		if (node_str.Contains("SKT_CERTI_22"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_22);
		}
		if (node_str.Contains("SKT_CERTI_23"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_23);
		}
		if (node_str.Contains("SKT_CERTI_24"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_24);
		}
		if (node_str.Contains("SKT_CERTI_25"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_25);
		}
		if (node_str.Contains("SKT_CERTI_26"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_26);
		}
		if (node_str.Contains("SKT_CERTI_27"))
		{
			cur_title_index = (int)(CERTI_TITLE_SK.TITLE_SK_27);
		}
		// A string with none of the 27 markers still returns TITLE_SK_01 here.
		return (cur_title_index);
	}
	//-------------------------------------------------------------
}
