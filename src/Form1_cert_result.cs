/*
 * Walks certification test-item trees of TreeNodes to produce result output and to keep selection
 * state. Each node's ForeColor carries its state: Gray marks an unavailable item, Black an
 * untested one, Blue a pass and Red a fail. The result-gathering methods look up each node's text
 * in the native item_name array with find_tested_item_index_by_name, then use that index in the
 * parallel tested_fname array to pick the .rtf result file to copy. The table builder turns the
 * same colours into RTF table rows. The check-propagation method pushes a parent's check state
 * down the tree, greys out items tied to the ADR and optional checkboxes, and records each item's
 * state in Module1 flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Point = System.Drawing.Point;
using Word = Microsoft.Office.Interop.Word;

namespace LoRa
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Appends to RTB_SUMMARY, depth-first, the headings and results for treeNode and its
		/// descendants. item_name and tested_fname are parallel arrays of native strings with
		/// list_numb entries. A lookup index counts only when it lies in 1..list_numb-1, so index 0
		/// and out-of-range results write nothing for that node. Each result file path is FnamePath
		/// + tested_fname[index] + ".rtf".
		/// </summary>
		private unsafe void gather_cert_result_in_summary(TreeNode treeNode, string FnamePath, sbyte** item_name, sbyte** tested_fname, int list_numb)
		{
			TreeNode treeNode2 = null;
			// Writes nothing when no project or DUT is selected or the DUT combo box is empty; the
			// recursive calls hit the same guard.
			if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || this.CB_DUT_LIST.Text.Length == 0)
			{
				return;
			}
			// The enumerator is taken outside both try blocks, so the child loop below still runs
			// if reporting the node itself throws.
			IEnumerator enumerator = treeNode.Nodes.GetEnumerator();
			int num = 0;
			try
			{
				RichTextBox rtb_SUMMARY = this.RTB_SUMMARY;
				Font font = new Font("Calibri", 10f, FontStyle.Underline);
				rtb_SUMMARY.SelectionFont = font;
				// The node passed in is reported here, before its children; at the top of the tree
				// this is the root.
				num = this.find_tested_item_index_by_name(item_name, treeNode.Text, list_numb);
				if (num > 0 && num < list_numb)
				{
					// For the node passed in, Gray and Black both lead to "Not Tested"; only other
					// colours try to load a result file.
					if (treeNode.ForeColor != Color.Gray && treeNode.ForeColor != Color.Black)
					{
						this.SetText(2001, treeNode.Text);
						// A nonzero return from read_file_copy_rtb is treated as failure. The node
						// title is then built in RTB_TMP and copied over, so the failure note
						// still has a heading.
						if (this.read_file_copy_rtb(FnamePath + new string(tested_fname[num]) + ".rtf", this.RTB_SUMMARY) != 0)
						{
							Module1.make_title_box(this.RTB_TMP, treeNode.Text);
							Form1.copy_rtf_to_rtf(this.RTB_TMP, this.RTB_SUMMARY);
							this.SetText(2001, "\t" + " : Fail to the result file\n\n\n");
						}
					}
					else
					{
						Module1.make_title_box(this.RTB_TMP, treeNode.Text);
						Form1.copy_rtf_to_rtf(this.RTB_TMP, this.RTB_SUMMARY);
						this.SetText(2001, "\t" + " : Not Tested\n\n\n");
					}
				}
			}
			catch (Exception)
			{
			}
			// A separate try, so an exception in the root part above does not stop the children
			// from being reported.
			try
			{
				while (enumerator.MoveNext())
				{
					treeNode2 = (TreeNode)enumerator.Current;
					// The indent is two spaces for each split piece beyond the first. For example,
					// text that splits into three pieces gets four spaces.
					string[] array = treeNode2.Text.Split(Module1.myStr2CharArr("."));
					int num2 = array.Length - 1;
					string text = "";
					for (int i = 0; i < num2; i++)
					{
						text += "  ";
					}
					// The child heading is written bold, then the selection font goes back to
					// underlined Calibri 10 for the status text that follows.
					this.set_showtext_11_bold();
					this.SetText(2001, string.Concat(new string[]
					{
						text,
						treeNode2.Text,
						"\n\n"
					}));
					RichTextBox rtb_SUMMARY2 = this.RTB_SUMMARY;
					Font font2 = new Font("Calibri", 10f, FontStyle.Underline);
					rtb_SUMMARY2.SelectionFont = font2;
					// Nodes whose Name contains "TITLE" are section headings: only the heading
					// line is written and no result is looked up.
					if (!treeNode2.Name.Contains("TITLE"))
					{
						num = this.find_tested_item_index_by_name(item_name, treeNode2.Text, list_numb);
						if (num > 0 && num < list_numb)
						{
							this.SetText(2001, text + treeNode2.Text);
							// For children, Gray means "Not available item", Black means "Not
							// Tested", and any other colour loads the result file.
							if (treeNode2.ForeColor == Color.Gray)
							{
								this.SetText(2001, " : Not available item\n\n\n");
							}
							else if (treeNode2.ForeColor != Color.Black)
							{
								if (this.read_file_copy_rtb(FnamePath + new string(tested_fname[num]) + ".rtf", this.RTB_SUMMARY) != 0)
								{
									this.SetText(2001, "\t" + " : Fail to the result file\n\n\n");
								}
							}
							else
							{
								this.SetText(2001, "\t" + " : Not Tested\n\n\n");
							}
						}
					}
					// Recursion reuses the same arrays and path. The short sleep comes before each
					// descent.
					if (treeNode2.Nodes.Count > 0)
					{
						Thread.Sleep(10);
						this.gather_cert_result_in_summary(treeNode2, FnamePath, item_name, tested_fname, list_numb);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds RTF table rows for every descendant of treeNode, appends them to tb and returns
		/// the grown string. Callers thread tb through recursion, so rows come out in depth-first
		/// order. text4 opens a bordered row of three cells whose right edges sit at 6000, 7500 and
		/// 9000 twips.
		/// </summary>
		private unsafe string disp_cert_result_n_make_table(Form1._Certi_t Cert_idx, TreeNode treeNode, sbyte** item_name, int list_numb, string tb, int level)
		{
			string text = null;
			int num = 0;
			string text4 = "".ToString();
			text4 += "\\trowd\\trgaph208\\trleft-108\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs \\cellx6000 \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs \\cellx7500 \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs \\cellx9000 \\intbl\\fs20 ".ToString();
			int level2 = 0;
			string text6 = "";
			// level is raised on entry, so the indent is (level - 1) groups of four spaces. A
			// first call with level 0 gives direct children no indent and grandchildren four
			// spaces.
			level++;
			try
			{
				for (int i = 0; i < level - 1; i++)
				{
					text6 += "    ";
				}
				for (int j = 0; j < treeNode.Nodes.Count; j++)
				{
					// level2 encodes the colour as 1 for Blue, -1 for Red and 0 otherwise; item
					// rows pass it to Module1.get_result_text_for_table.
					if (treeNode.Nodes[j].ForeColor == Color.Blue)
					{
						level2 = 1;
					}
					else if (treeNode.Nodes[j].ForeColor == Color.Red)
					{
						level2 = -1;
					}
					else
					{
						level2 = 0;
					}
					// This status word fills the second cell of TITLE rows only.
					text = ((treeNode.Nodes[j].ForeColor == Color.Blue) ? "   PASS" : ((treeNode.Nodes[j].ForeColor == Color.Red) ? "   FAIL" : "NOT TESTED"));
					if (treeNode.Nodes[j].Name.Contains("TITLE"))
					{
						// Titles containing a dot are written plain and titles without one are set
						// bold with \b. Both kinds end with \b0, so bold never leaks into the next
						// row.
						if (treeNode.Nodes[j].Text.Contains("."))
						{
							tb += string.Concat(new string[]
							{
								text6,
								text4,
								treeNode.Nodes[j].Text,
								"  \\cell ",
								text,
								"\\cell ",
								" \\b0 \\cell \\row "
							});
						}
						else
						{
							tb += string.Concat(new string[]
							{
								text6,
								text4,
								"\\b ",
								treeNode.Nodes[j].Text,
								"  \\cell ",
								text,
								"\\cell ",
								" \\b0 \\cell \\row "
							});
						}
					}
					else
					{
						// EU and ALL trees look items up by node Text; every other certification
						// looks them up by node Name.
						if (Cert_idx == Form1._Certi_t.CERTI_EU)
						{
							num = this.find_tested_item_index_by_name(item_name, treeNode.Nodes[j].Text, list_numb);
						}
						else if (Cert_idx == Form1._Certi_t.CERTI_ALL)
						{
							num = this.find_tested_item_index_by_name(item_name, treeNode.Nodes[j].Text, list_numb);
						}
						else
						{
							num = this.find_tested_item_index_by_name(item_name, treeNode.Nodes[j].Name, list_numb);
						}
						// An item row is emitted only when the lookup index is in range, so
						// unknown items are dropped from the table.
						if (num > 0 && num < list_numb)
						{
							tb += string.Concat(new string[]
							{
								text6,
								text4,
								treeNode.Nodes[j].Text,
								Module1.get_result_text_for_table(level2)
							});
						}
					}
					// The returned string replaces tb, so rows from deeper levels land after their
					// parent row.
					if (treeNode.Nodes[j].Nodes.Count > 0)
					{
						tb = this.disp_cert_result_n_make_table(Cert_idx, treeNode.Nodes[j], item_name, list_numb, tb, level);
					}
				}
			}
			catch (Exception)
			{
				// On an exception a message is shown and the rows built so far are still returned.
				MessageBox.Show("summary table error");
			}
			return tb;
		}

		/// <summary>
		/// Follows the same traversal as gather_cert_result_in_summary but writes to any
		/// RichTextBox through AppendText, in regular font and with a fixed two-space indent. The
		/// node passed in is written only when its lookup index is in range.
		/// </summary>
		private unsafe void disp_cert_result_in_showbox(RichTextBox TargetRtb, TreeNode treeNode, string FnamePath, sbyte** item_name, sbyte** tested_fname, int list_numb)
		{
			TreeNode treeNode2 = null;
			if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || this.CB_DUT_LIST.Text.Length == 0)
			{
				return;
			}
			IEnumerator enumerator = treeNode.Nodes.GetEnumerator();
			int num = 0;
			int num2 = 0;
			try
			{
				this.set_showtext_regular();
				num = this.find_tested_item_index_by_name(item_name, treeNode.Text, list_numb);
				if (num > 0 && num < list_numb)
				{
					TargetRtb.AppendText(treeNode.Text + "\n\n");
					if (treeNode.ForeColor != Color.Gray && treeNode.ForeColor != Color.Black)
					{
						// The file read has its own try, so a throw while reading one result does
						// not abort the rest of the tree.
						try
						{
							num2 = this.read_file_copy_rtb(FnamePath + new string(tested_fname[num]) + ".rtf", TargetRtb);
						}
						catch (Exception)
						{
						}
						if (num2 != 0)
						{
							TargetRtb.AppendText("\t" + " : Fail to the result file\n\n\n");
						}
					}
					else
					{
						TargetRtb.AppendText("\t" + " : Not Tested\n\n\n");
					}
				}
			}
			catch (Exception)
			{
			}
			try
			{
				while (enumerator.MoveNext())
				{
					treeNode2 = (TreeNode)enumerator.Current;
					this.set_showtext_regular();
					string text = "  ";
					TargetRtb.AppendText(text + treeNode2.Text + "\n\n");
					// TITLE children get only their heading line.
					if (!treeNode2.Name.Contains("TITLE"))
					{
						num = this.find_tested_item_index_by_name(item_name, treeNode2.Text, list_numb);
						if (num > 0 && num < list_numb)
						{
							if (treeNode2.ForeColor == Color.Gray)
							{
								TargetRtb.AppendText("\t" + " : Not available item\n\n\n");
							}
							else if (treeNode2.ForeColor != Color.Black)
							{
								try
								{
									num2 = this.read_file_copy_rtb(FnamePath + new string(tested_fname[num]) + ".rtf", TargetRtb);
								}
								catch (Exception)
								{
								}
								if (num2 != 0)
								{
									Thread.Sleep(10);
									TargetRtb.AppendText("\t" + " : Fail to the result file\n\n\n");
								}
							}
							else
							{
								TargetRtb.AppendText("\t" + " : Not Tested\n\n\n");
							}
						}
					}
					if (treeNode2.Nodes.Count > 0)
					{
						this.disp_cert_result_in_showbox(TargetRtb, treeNode2, FnamePath, item_name, tested_fname, list_numb);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Refreshes the test result display and then resets the text zoom to 1. It does nothing
		/// without a selected project and DUT, or while a DUT is being opened, created or its list
		/// updated.
		/// </summary>
		private void disp_thread(int num)
		{
			int num2 = 1;
			if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || this.CB_DUT_LIST.Text.Length == 0)
			{
				return;
			}
			if (Module1.gOpeningDutDataflag == 1 || Module1.gCreating_Dut_flag == 1 || Module1.gUpdating_dut_list_flag == 1)
			{
				return;
			}
			this.disp_test_result();
			// The zoom is written to NUM_TEXT_ZOOM and read back from it, so the control and the
			// applied zoom stay equal.
			this.NUM_TEXT_ZOOM.Value = (decimal)num2;
			decimal value = this.NUM_TEXT_ZOOM.Value;
			this.set_text_zoom((float)value);
		}

		/// <summary>
		/// Passes the Name of every descendant, depth-first, to listup_EuCerti_Test_Item, which
		/// adds only names containing one of the known EU item ids to myLst.
		/// </summary>
		private void ScanAllChildNodes(TreeNode treeNode, ListBox myLst)
		{
			TreeNode treeNode2 = null;
			IEnumerator enumerator = treeNode.Nodes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				treeNode2 = (TreeNode)enumerator.Current;
				this.listup_EuCerti_Test_Item(treeNode2.Name, myLst);
				if (treeNode2.Nodes.Count > 0)
				{
					this.ScanAllChildNodes(treeNode2, myLst);
				}
			}
		}

		/// <summary>
		/// Sets every descendant's Checked to nodeChecked, then applies rules chosen by the
		/// immediate parent's Name and records the final state in that region's Module1 flags.
		/// Because the parent name is tested with Contains in a fixed order, a name matching two
		/// region ids takes the first branch.
		/// </summary>
		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
		{
			bool flag = true;
			TreeNode treeNode2 = null;
			IEnumerator enumerator = treeNode.Nodes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				treeNode2 = (TreeNode)enumerator.Current;
				treeNode2.Checked = nodeChecked;
				if (treeNode.Name.Contains("CERTI_EU"))
				{
					if (treeNode2.Name.Contains("5_08"))
					{
						// Example: with CK_CERT_ADR unchecked and nodeChecked true, a matching
						// child turns Gray and ends unchecked; with the box checked it turns Black
						// and stays checked.
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && treeNode2.Checked);
					}
					// A child matching both the ADR rule and this rule takes this rule's colour.
					// It stays checked only if both checkboxes are set, because this line reads
					// the Checked value the ADR rule left.
					if (treeNode2.Text.Contains("Optional"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_EuCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_ALL"))
				{
					bool flag2 = false;
					// flag is always true, so flag2 != flag means the item is not disabled for the
					// current region and OTAA/ABP choice. A disabled item turns Gray and is
					// unchecked.
					flag2 = Module1.get_disable_item_in_all_certi(this.LB_CFG_REGION.Text, treeNode2, this.CB_OTAA_ABP.Text);
					treeNode2.ForeColor = (flag2 ? Color.Gray : treeNode2.ForeColor);
					bool flag3;
					if (flag2 != flag)
					{
						Color foreColor = treeNode2.ForeColor;
						Color gray = Color.Gray;
						// A node that was already Gray stays unchecked even when it is not
						// disabled now.
						flag3 = (foreColor != gray && treeNode2.Checked);
					}
					else
					{
						flag3 = false;
					}
					treeNode2.Checked = flag3;
					this.Check_AllCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_US"))
				{
					if (treeNode2.Name.Contains("9_"))
					{
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && treeNode2.Checked);
					}
					if (treeNode2.Text.Contains("Option"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_UsCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_AS"))
				{
					if (treeNode2.Name.Contains("15_"))
					{
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && treeNode2.Checked);
					}
					if (treeNode2.Text.Contains("Option"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_AsCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_KR"))
				{
					if (treeNode2.Name.Contains("17_"))
					{
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						// This uses nodeChecked rather than treeNode2.Checked; the result is the
						// same because Checked was set to nodeChecked just above.
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && nodeChecked);
					}
					if (treeNode2.Text.Contains("Option"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_KrCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("SKT_CERTI"))
				{
					if (treeNode2.Name.Contains("10_"))
					{
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && treeNode2.Checked);
					}
					if (treeNode2.Text.Contains("Option"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_SkCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_IN"))
				{
					if (treeNode2.Name.Contains("12_"))
					{
						treeNode2.ForeColor = (this.CK_CERT_ADR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_ADR.Checked && treeNode2.Checked);
					}
					if (treeNode2.Text.Contains("Option"))
					{
						treeNode2.ForeColor = (this.CK_CERT_OPT_DR.Checked ? Color.Black : Color.Gray);
						treeNode2.Checked = (this.CK_CERT_OPT_DR.Checked && treeNode2.Checked);
					}
					this.Check_InCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				else if (treeNode.Name.Contains("CERTI_FUOTA"))
				{
					// FUOTA items only record their state; no colour rules apply.
					this.Check_FuotaCerti_Test_Item(treeNode2.Name, treeNode2.Checked);
				}
				// Grandchildren get the original nodeChecked, and the rules at their level depend
				// on their own parent's Name.
				if (treeNode2.Nodes.Count > 0)
				{
					this.CheckAllChildNodes(treeNode2, nodeChecked);
				}
			}
		}

		/// <summary>
		/// Copies a check state into the Module1 flag for the first FUOTA id the item name
		/// contains. Matching uses Contains, so any name holding an id matches. Names matching no
		/// id change nothing.
		/// </summary>
		private void Check_FuotaCerti_Test_Item(string item, bool @checked)
		{
			if (item.Contains("CERTI_FUOTA_01_01"))
			{
				Module1.CERTI_FUOTA_01_01_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_01_02"))
			{
				Module1.CERTI_FUOTA_01_02_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_02_01"))
			{
				Module1.CERTI_FUOTA_02_01_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_02_02"))
			{
				Module1.CERTI_FUOTA_02_02_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_02_03"))
			{
				Module1.CERTI_FUOTA_02_03_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_03_01"))
			{
				Module1.CERTI_FUOTA_03_01_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_03_02"))
			{
				Module1.CERTI_FUOTA_03_02_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_04_01"))
			{
				Module1.CERTI_FUOTA_04_01_CK = @checked;
				return;
			}
			if (item.Contains("CERTI_FUOTA_05_01"))
			{
				Module1.CERTI_FUOTA_05_01_CK = @checked;
			}
		}

		/// <summary>
		/// Adds item to myLst once if it contains any of the listed EU ids; otherwise the list is
		/// unchanged. Every branch does the same Add, so the order of the tests does not change the
		/// result. ListBox.Items allows duplicates, so scanning the same tree twice adds each name
		/// twice.
		/// </summary>
		private void listup_EuCerti_Test_Item(string item, ListBox myLst)
		{
			if (item.Contains("LORA_CERTI_EU_01_01"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_01_02"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_02_01"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_02_02"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_02_03"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_02_04"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_02_05"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_03_01"))
			{
				myLst.Items.Add(item);
				return;
			}
			// Ids such as "_04_01_A" and "_04_01_B_1" are tested separately. A name containing
			// either one is added exactly once, because each branch returns.
			if (item.Contains("LORA_CERTI_EU_04_01_A"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_B_1"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_B_2"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_C"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_D"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_E_1"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_E_2"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_01_E_3"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_02_A"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_02_B"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_02_C"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_04_02_D"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_01"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_02"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_03"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_04"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_05"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_06"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_07"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_A"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_B"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_C_1"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_C_2"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_C_3"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_C_4"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_D"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_E"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_F_1"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_08_F_2"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_A"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_B"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_C"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_D"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_E_1"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_09_E_2"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_10_A"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_10_B"))
			{
				myLst.Items.Add(item);
				return;
			}
			if (item.Contains("LORA_CERTI_EU_05_10_C"))
			{
				myLst.Items.Add(item);
				return;
			}
			// This is the last id tested; a name matching none of the ids falls through without
			// being added.
			if (item.Contains("LORA_CERTI_EU_05_11"))
			{
				myLst.Items.Add(item);
			}
		}
	}
}
