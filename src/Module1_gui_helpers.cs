/*
 * Static GUI helpers for a Windows Forms test tool. They map integer result codes (-1, 1, 0,
 * other) to colors and text, including RTF table-row fragments, and read CERTI title tags. They
 * also keep a USER_DEFINED entry in combo boxes, filter key presses, and reorder tree nodes.
 * Others split and classify script command strings, snap numeric step boxes, and check IPv4 text.
 * The largest one draws an SNR chart from raw result buffers passed as pointers. No method shown
 * here reads or writes a field of the class; each works only on its arguments and the controls
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;
using System.Xml;
using System.Text.RegularExpressions;
using System.Drawing;

#region common module

#endregion

internal partial class Module1
{
        #region util function

        /// <summary>
        /// Maps a node string holding a CERTI_IN_nn tag to nn minus 3, so CERTI_IN_03 gives 0 and
        /// CERTI_IN_16 gives 13. The tests are separate ifs, not else-if, so when a string holds
        /// several tags the last matching test wins: CERTI_IN_04 together with CERTI_IN_12 returns
        /// 9. A string with no tag returns 0, the same as CERTI_IN_03.
        /// </summary>
        internal static int get_in_title_idx(string node_str)
        {
            int tr_idx = 0;
            if (node_str.Contains("CERTI_IN_03"))
                tr_idx = 0;
            if (node_str.Contains("CERTI_IN_04"))
                tr_idx = 1;
            if (node_str.Contains("CERTI_IN_05"))
                tr_idx = 2;
            if (node_str.Contains("CERTI_IN_06"))
                tr_idx = 3;
            if (node_str.Contains("CERTI_IN_07"))
                tr_idx = 4;
            if (node_str.Contains("CERTI_IN_08"))
                tr_idx = 5;
            if (node_str.Contains("CERTI_IN_09"))
                tr_idx = 6;
            if (node_str.Contains("CERTI_IN_10"))
                tr_idx = 7;
            if (node_str.Contains("CERTI_IN_11"))
                tr_idx = 8;
            if (node_str.Contains("CERTI_IN_12"))
                tr_idx = 9;
            if (node_str.Contains("CERTI_IN_13"))
                tr_idx = 10;
            if (node_str.Contains("CERTI_IN_14"))
                tr_idx = 11;
            if (node_str.Contains("CERTI_IN_15"))
                tr_idx = 12;
            if (node_str.Contains("CERTI_IN_16"))
                tr_idx = 13;

            return (int)tr_idx;
        }

        /// <summary>
        /// Maps CERTI_FUOTA_nn to nn minus 1, giving 0 to 4. As above, the last matching test wins
        /// and a string with no tag returns 0.
        /// </summary>
        internal static int get_fuota_title_idx(string node_str)
        {
            int tr_idx = 0;
            if (node_str.Contains("CERTI_FUOTA_01"))
                tr_idx = 0;
            if (node_str.Contains("CERTI_FUOTA_02"))
                tr_idx = 1;
            if (node_str.Contains("CERTI_FUOTA_03"))
                tr_idx = 2;
            if (node_str.Contains("CERTI_FUOTA_04"))
                tr_idx = 3;
            if (node_str.Contains("CERTI_FUOTA_05"))
                tr_idx = 4;

            return (int)tr_idx;
        }

        /// <summary>
        /// Result code to label color: -1 is red, 1 is blue, 0 is black and any other value is sky
        /// blue. This is the same mapping get_color_ato_result returns, so labels and drawn items
        /// agree.
        /// </summary>
        internal static void set_result_text_color(int result, Label label)
        {
            if (result == -1)
                label.ForeColor = Color.Red;
            else if (result == 1)
                label.ForeColor = Color.Blue;
            else if (result == 0)
                label.ForeColor = Color.Black;
            else
                label.ForeColor = Color.SkyBlue;
        }


        /// <summary>
        /// Text-based counterpart of set_result_text_color, tested in the order FAIL, PASS, NO.
        /// "NOT TESTED" reaches the NO branch and turns black, and text holding both FAIL and PASS
        /// turns red. Contains is case-sensitive, so "pass" and the blank text from
        /// get_result_text_ato_value both fall to sky blue.
        /// </summary>
        internal static void set_result_text_color_ato_str(string str,Label label)
        {
            if (str.Contains("FAIL"))
                label.ForeColor = Color.Red;
            else if (str.Contains("PASS"))
                label.ForeColor = Color.Blue;
            else if (str.Contains("NO"))
                label.ForeColor = Color.Black;
            else
                label.ForeColor = Color.SkyBlue;
        }


        /// <summary>
        /// Builds an RTF fragment in which each \cell ends a table cell and \row ends the row. The
        /// text first closes the cell the caller has open, then adds an empty cell and a result
        /// cell, then ends the row. The leading spaces before PASS and FAIL pad them toward the
        /// width of NOT TESTED.
        /// </summary>
        internal static string get_result_text_for_table(int result)
        {
            string ret_str;
            
            if(result == 1)
            {
                // The doubled backslash in a normal C# literal yields one backslash, so the RTF
                // reader sees the control word \cell.
                ret_str = "\\cell " + @" " + "\\cell " + "   PASS" + "\\cell "
                       + "\\row ";
            }
            else if(result == -1)
            {
                ret_str = "\\cell " + " " + "\\cell " + "   FAIL" + "\\cell "
                     + "\\row ";
            }
            else if (result == 0)
            {
                ret_str = "\\cell " + @" " + "\\cell " + "NOT TESTED" + "\\cell "
                     + "\\row ";
            }
            else
            {
                // Any code other than 1, -1 or 0 still closes all three cells and the row, leaving
                // the result cell blank so the table layout stays intact.
                ret_str = "\\cell " + " " + "\\cell " + "          " + "\\cell " + "\\row ";
            }
            return ret_str;
        }


        /// <summary>
        /// Same code mapping as get_result_text_for_table, but as plain text; an unknown code gives
        /// a single space rather than an empty string.
        /// </summary>
        internal static string get_result_text_ato_value(int result)
        {
            string ret_str;
            
            if (result == 0)
                ret_str = "NOT TESTED";
            else if (result == 1)
                ret_str = "PASS";
            else if (result == -1)
                ret_str = "FAIL";
            else
                ret_str = " ";
            return ret_str;
        }

        /// <summary>
        /// Color form of the result mapping, for callers that paint rather than set a label.
        /// </summary>
        internal static Color get_color_ato_result(int result)
        {
            Color re_color;
             if (result == 0)
                re_color = Color.Black;
            else if (result == 1)
                re_color = Color.Blue;
            else if (result == -1)
                re_color = Color.Red;
            else
                re_color = Color.SkyBlue;
            return re_color;
        }

        #endregion

        /// <summary>
        /// Walks every item, and whenever an item's text contains USER_DEFINED it calls
        /// Items.Remove with the exact string "USER_DEFINED". That removes the first item equal to
        /// that string, or nothing if no item is equal.
        /// </summary>
        internal static void remove_user_define_item_from_cb(ComboBox CB)
        {
            int idx = 0;
            int prv_sel_idx = CB.SelectedIndex;            
            for (idx = 0; idx < CB.Items.Count; idx++)
            {
                if (CB.Items[idx].ToString().Contains("USER_DEFINED"))
                {                                       
                    CB.Items.Remove("USER_DEFINED");
                }
            }
            // If the old selection index now lies past the last item, it is stepped back one. With
            // five items and the last (index 4) selected, removal leaves four items and the
            // selection moves to 3. A selection of -1 is left alone.
            if (prv_sel_idx > CB.Items.Count - 1)
            {
                CB.SelectedIndex = prv_sel_idx - 1;
            }
        }

        /// <summary>
        /// Appends USER_DEFINED only when no item already contains it, so repeated calls never add
        /// a second copy.
        /// </summary>
        internal static void add_user_define_item_to_cb(ComboBox CB)
        {
            int idx = 0;
            int exist_flag = 0;
            for (idx = 0; idx < CB.Items.Count; idx++)
            {
                if (CB.Items[idx].ToString().Contains("USER_DEFINED"))
                {
                    exist_flag = 1;
                    break;
                }
            }
            if (exist_flag == 0)
            {
                CB.Items.Add("USER_DEFINED");                
            }            
        }

        /// <summary>
        /// Outlines a rounded rectangle in red with a 2 px pen. Each arc is a quarter of a 2r by 2r
        /// ellipse whose bounding box sits in that corner.
        /// </summary>
        internal static void draw_round_rect(Graphics g, int x, int y, int width, int height, int r)
        {
            Pen pen = null;
            pen = new Pen(Color.Red);
            pen.Width = 2;

            // Straight edges stop r short of both corners. GDI+ angles run clockwise from the
            // positive x axis, so 180 to 270 is top-left, 270 to 360 top-right, 0 to 90
            // bottom-right and 90 to 180 bottom-left. For x 0, y 0, width 100, height 50 and r 10,
            // the top edge runs from x 10 to 90 and the top-left arc box is (0,0,20,20).
            g.DrawLine(pen, x + r, y, x - r + width, y);//上     
            g.DrawArc(pen, x, y, r * 2, r * 2, 180, 90);//左上角     
            g.DrawLine(pen, x + r, y + height, x - r + width, y + height);//下   
            g.DrawArc(pen, x + width - r - r, y, r * 2, r * 2, 270, 90);//右上角     
            g.DrawLine(pen, x, y + r, x, y + height - r);//左     
            g.DrawArc(pen, x + width - r - r, y + height - r - r, r * 2, r * 2, 0, 90);//右下角   
            g.DrawLine(pen, x + width, y + r, x + width, y + height - r);//右
            g.DrawArc(pen, x, y + height - r - r, r * 2, r * 2, 90, 90);//左下角  
        }

        /// <summary>
        /// For a KeyPress handler: setting Handled to true makes the control drop the character, so
        /// only '0' to '9' reach the box. Control characters such as Backspace (8) lie below 48 and
        /// are dropped as well.
        /// </summary>
        internal static void check_num_valid(KeyPressEventArgs e)
        {
            char pressedkey = e.KeyChar;
            if (pressedkey < 48 || pressedkey > 57) // 48-57 ASCII Code - Numeric Characters 
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// Letters A-Z, a-z and digits pass untouched. Any other character goes to the switch,
        /// where the listed control keys and punctuation fall through with break and everything
        /// else is dropped by the default branch.
        /// </summary>
        internal static void check_char_valid(KeyPressEventArgs e)
        {
            char pressedkey = e.KeyChar;
            if ((pressedkey < 65 || pressedkey > 90)) // 65-90 ASCII Code - Capital Letters
            {
                if (pressedkey < 97 || pressedkey > 122) // 97-122 ASCII Code - Lower Case Letter
                {
                    if (pressedkey < 48 || pressedkey > 57)  // 48-57 ASCII Code - Numeric Characters
                    {
                        // The char case labels convert implicitly to their int codes, so they
                        // match the switch on (int)pressedkey directly.
                        switch ((int)pressedkey)
                        {
                            case '\u0003': // Ctrl+C
                                break;
                            case '\u0008': // Backspace
                                break;
                            case '\u001A': // Ctrl+Z
                                break;
                            case '\u001B': // Escape
                                break;
                            case' ':
                                break;
                            case '(':
                                break;
                            case ')':
                                break;
                            case '+':
                                break;
                            case '-':
                                break;
                            case '.':
                                break;
                            case '=':
                                break;
                            case '@':
                                break;
                            case '[':
                                break;                            
                            case ']':
                                break;
                            case '_':
                                break;                            
                            case '{':
                                break;
                            case '}':
                                break;
                            case '\u007F': // Delete
                                break;
                            default:
                                e.Handled = true; // Reject Characters
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sets the back color from the box's exact text: +1 to +5 get warmer colors, 0 gets Linen,
        /// -1 to -5 get cooler blues and OFF gets gray. Equals is an exact, case-sensitive match,
        /// so any other text, such as "+6" or "off", leaves the current BackColor as it is.
        /// </summary>
        internal static void set_lbt_ch_color(ComboBox CB)
        {
            if (CB.Text.Equals("+5"))
            {
                CB.BackColor = Color.OrangeRed;
            }                
            if (CB.Text.Equals("+4"))
            {
                CB.BackColor = Color.Tomato;
            }
            if (CB.Text.Equals("+3"))
            {
                CB.BackColor = Color.Salmon;
            }
            if (CB.Text.Equals("+2"))
            {
                CB.BackColor = Color.Orange;
            }
            if (CB.Text.Equals("+1"))
            {
                CB.BackColor = Color.NavajoWhite;
            }
            if (CB.Text.Equals("0"))
            {
                CB.BackColor = Color.Linen;
            }
            if (CB.Text.Equals("-1"))
            {
                CB.BackColor = Color.LightCyan;
            }
            if (CB.Text.Equals("-2"))
            {
                CB.BackColor = Color.PowderBlue;
            }
            if (CB.Text.Equals("-3"))
            {
                CB.BackColor = Color.LightSkyBlue;
            }
            if (CB.Text.Equals("-4"))
            {
                CB.BackColor = Color.SkyBlue;
            }
            if (CB.Text.Equals("-5"))
            {
                CB.BackColor = Color.DeepSkyBlue;
            }
            if (CB.Text.Equals("OFF"))
            {
                CB.BackColor = Color.Gray;
            }
        }


        /// <summary>
        /// Moves the selected node one place among the tree's top-level nodes: dir 0 moves up, dir
        /// 1 moves down, and any other dir does nothing. Any exception is caught and ignored, so
        /// the call then has no effect. An example is no node being selected when
        /// SelectedNode.Index is read.
        /// </summary>
        internal static void TreeItem_UpDown(int dir,TreeView myTREE)
        {
            
            TreeView newTREE = null;
            TreeNode currentNode = null;
            int index, ok = 0, is_move = 0;
            TreeNode pNode = null;
            try
            {                
                // ok becomes 1 only if the move stays inside the list: up needs Index above 0,
                // down needs Index below Nodes.Count - 1. Index is the node's position within its
                // own parent's collection.
                if (myTREE.Nodes.Count > 1)
                {
                    //get the index of the selected node
                    if (dir == 0)
                        ok = myTREE.SelectedNode.Index > 0 ? 1 : 0;
                    else if (dir == 1)
                        ok = myTREE.SelectedNode.Index < myTREE.Nodes.Count - 1 ? 1 : 0;                    
                }

                // Trees with fewer than two root nodes, and a selection already at the end it
                // would move past, leave here untouched.
                if ((ok == 0) || (myTREE.Nodes.Count < 2)) return;
            
                if (ok != 0 && myTREE.Nodes.Count > 1)
                {
                    currentNode = myTREE.SelectedNode; //get selected node
                    pNode = currentNode.Parent;  //get parent node
                    newTREE = currentNode.TreeView; //get the treeview handel
                    // A node with a parent is only refocused and never moved, so only root nodes
                    // change order.
                    if(pNode != null)
                    {
                        myTREE.SelectedNode.TreeView.Focus(); //fix focus lost after move
                    }
                    else if (newTREE.Nodes.Contains(currentNode))
                    {                   
                        // The bound check is repeated on the position in the root collection,
                        // which for a root node matches the Index tested above.
                        index = newTREE.Nodes.IndexOf(currentNode);

                        if (dir == 0)
                            is_move = index > 0 ? 1 : 0;
                        else if (dir == 1)
                            is_move = index < myTREE.Nodes.Count - 1 ? 1 : 0;
                        
                        if (is_move != 0)
                        {
                            // The node is removed and reinserted rather than swapped. Up inserts
                            // at index - 1, before its former previous sibling. For down, the old
                            // next sibling sits at index after removal, so inserting at index + 1
                            // places the node after it: roots A,B,C with B moving down become A,C
                            // and then A,C,B.
                            newTREE.Nodes.RemoveAt(index); 

                            if (dir == 0)
                            {
                                newTREE.Nodes.Insert(index - 1, currentNode); 
                                // The new selection is taken relative to whatever node the tree
                                // reports as selected after the remove and insert, not from
                                // currentNode itself.
                                myTREE.SelectedNode = newTREE.SelectedNode.PrevNode;

                                if(index < myTREE.Nodes.Count - 1)
                                {
                                    myTREE.SelectedNode = newTREE.SelectedNode.PrevNode;
                                }
                            }
                            else if (dir == 1)
                            {
                                newTREE.Nodes.Insert(index + 1, currentNode); 
                                myTREE.SelectedNode = newTREE.SelectedNode.NextNode;                                
                            }
                            myTREE.SelectedNode.TreeView.Focus();  //fix focus lost after move
                        }
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Returns the second field of CMD_PARAMS split at the characters myStr2CharArr gives for "
        /// ", or "" when there is no second field. Only that field is kept. If the separator is a
        /// single space, "LINK_ADR_REQ 03 FF" yields "03". Two separators in a row leave an empty
        /// second field, which also yields "".
        /// </summary>
        internal static string split_prm_from_script(string CMD_PARAMS)
        {
            string[] splited = null;
            string ret_str = null;
            ret_str = "";           
            splited = CMD_PARAMS.Split(myStr2CharArr(" "));
            if (splited.Length > 1)
            {
                if (splited[1].Length > 0)
                    ret_str = splited[1];
                else
                    ret_str = "";
            }
            return ret_str;
        }

        /// <summary>
        /// Returns the first field only when at least two fields exist. A bare command with no
        /// parameter, such as "DEVICE_STATUS", gives "" rather than the command, and so does text
        /// starting with the separator.
        /// </summary>
        internal static string split_cmd_from_script(string CMD_PARAMS)
        {
            string[] splited = null;
            string ret_str = null;
            ret_str = "";
            splited = CMD_PARAMS.Split(myStr2CharArr(" "));
            if (splited.Length > 1)
            {
                if (splited[0].Length > 0)
                    ret_str = splited[0];
                else
                    ret_str = "";
            }
            return ret_str;
        }


        /// <summary>
        /// Maps a script command to a short tag by the first substring test that matches, from top
        /// to bottom, and returns "" when none matches. Several tags differ from the text tested:
        /// DEVICE_STATUS gives DEV_STATUS, LINK_ADR_REQ gives LINK_ADR, and PING_SLOT_CH_REQ gives
        /// PING_SLOT_CH.
        /// </summary>
        internal static string find_script_mac(string myCMD)
        {
            string ret_str = null;
            ret_str = "";

            if (myCMD.Contains("DEVICE_STATUS"))
            {
                ret_str = "DEV_STATUS";
            }
            else if (myCMD.Contains("LINK_ADR_REQ"))
            {
                ret_str = "LINK_ADR";
            }
            else if (myCMD.Contains("DUTY_CYCLE"))
            {
                ret_str = "DUTY_CYCLE";
            }
            else if (myCMD.Contains("RX_PARAM_SETUP"))
            {
                ret_str = "RX_PARAM_SETUP";
            }
            else if (myCMD.Contains("TX_PARAM_SETUP"))
            {
                ret_str = "TX_PARAM_SETUP";
            }
            else if (myCMD.Contains("NEW_CHANNEL"))
            {
                ret_str = "NEW_CHANNEL";
            }
            else if (myCMD.Contains("RX_TIMING_SETUP"))
            {
                ret_str = "RX_TIMING_SETUP";
            }
            else if (myCMD.Contains("DL_CHANNEL"))
            {
                ret_str = "DL_CHANNEL";
            }
            else if (myCMD.Contains("ACTIVATE_TM") && !myCMD.Contains("DEACTIVATE_TM"))
            {
                // ACTIVATE_TM is a substring of DEACTIVATE_TM, so the extra test above keeps a
                // DEACTIVATE_TM command from being tagged ACTIVATE_TM. The CONFIRMED_TM branch
                // does the same for UNCONFIRMED_TM.
                ret_str = "ACTIVATE_TM";
            }
            else if (myCMD.Contains("DEACTIVATE_TM"))
            {
                ret_str = "DEACTIVATE_TM";
            }
            else if (myCMD.Contains("CONFIRMED_TM") && !myCMD.Contains("UNCONFIRMED_TM"))
            {
                ret_str = "CONFIRMED_TM";
            }
            else if (myCMD.Contains("UNCONFIRMED_TM"))
            {
                ret_str = "UNCONFIRMED_TM";
            }
            else if (myCMD.Contains("ECHO_REQUEST_TM"))
            {
                ret_str = "ECHO_REQUEST_TM";
            }
            else if (myCMD.Contains("TRIGGER_JOIN_REQ_TM"))
            {
                ret_str = "TRIGGER_JOIN_REQ_TM";
            }
            else if (myCMD.Contains("ENABLE_CW_MODE_TM"))
            {
                ret_str = "ENABLE_CW_MODE_TM";
            }
            else if (myCMD.Contains("BEACON_FREQ"))
            {
                ret_str = "BEACON_FREQ";
            }
            else if (myCMD.Contains("PING_SLOT_CH_REQ"))
            {
                ret_str = "PING_SLOT_CH";
            }
            else if (myCMD.Contains("FORCE_REJOIN_REQ"))
            {
                ret_str = "FORCE_REJOIN";
            }
            else if (myCMD.Contains("REJOIN_SETUP_REQ"))
            {
                ret_str = "REJOIN_SETUP";
            }
            else if (myCMD.Contains("ADR_SETUP_REQ"))
            {
                ret_str = "ADR_SETUP";
            }
            else if (myCMD.Contains("USER_DEFINED"))
            {
                ret_str = "USER_DEFINED";
            }

            return ret_str;
        }

        /// <summary>
        /// Snaps the box to a divisor of 180 so the theta step splits 180 degrees evenly. The
        /// search runs in the direction the user moved: upward if the value rose above prv_val,
        /// downward if it fell or stayed equal. From 30 up to 31, the values 31 to 35 fail and 36
        /// is set; from 36 down to 35, the search stops at 30.
        /// </summary>
        internal static void validate_theta_step_value(NumericUpDown NUM, int prv_val)
        {
            int set_val = 0;
            int diff;
            if ((int)NUM.Value > prv_val)
            {
                diff = 1;
            }
            else
            {
                diff = -1;
            }
            set_val = (int)NUM.Value;
            // For a start between 1 and 180, the loop ends at the latest at 180 going up or at 1
            // going down. A value of 0 makes 180 % 0 throw DivideByZeroException. A snapped value
            // outside the control's Minimum to Maximum makes the Value assignment throw.
            while (180 % set_val != 0)
            {
                set_val = set_val + diff;
            }

            NUM.Value = (decimal)set_val;
        }

        /// <summary>
        /// Same snapping as validate_theta_step_value, but against 360. From 24 up to 25, the
        /// values 25 to 29 fail and 30 is set; from 24 down to 23, the values 23 to 21 fail and 20
        /// is set.
        /// </summary>
        internal static void validate_phi_step_value(NumericUpDown NUM, int prv_val)
        {
            int set_val = 0;
            int diff;
            if ((int)NUM.Value > prv_val)
            {
                diff = 1;
            }
            else
            {
                diff = -1;
            }
            set_val = (int)NUM.Value;
            // The same bounds hold as in the theta loop with 360 in place of 180: the start must
            // be nonzero and within 1 to 360 for the search to settle.
            while (360 % set_val != 0)
            {
                set_val = set_val + diff;
            }
            NUM.Value = (decimal)set_val;
        }

        /// <summary>
        /// Returns field idx of myCMD split at the characters myStr2CharArr gives for "|", with idx
        /// clamped into range. For "A|B|C", an idx of 5 gives "C" and -1 gives "A". If indexing
        /// fails, the catch leaves "" as the result.
        /// </summary>
        internal static string get_info_from_cmd_params(int idx, string myCMD)
        {
            string[] splited = null;
            string ret_str = null;
            ret_str = "";

            splited = myCMD.Split(myStr2CharArr("|"));

            try
            {
                if (idx >= splited.Length)
                    idx = splited.Length - 1;
                else if (idx < 0)
                    idx = 0;
                ret_str = splited[(int)idx];
            }
            catch (Exception) { }

            return ret_str;
        }

        /// <summary>
        /// Moving the caret to the end first makes Paste insert the clipboard contents after the
        /// existing text, not at the user's caret or over a selection. linefeed then follows the
        /// pasted block, and the final scroll keeps the end in view.
        /// </summary>
        internal static void cpy_clipbd_paste_to_rtb(RichTextBox RTB, string linefeed)
        {
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
            // Paste with Formatting
            RTB.Paste();
            RTB.AppendText(linefeed); 
            RTB.ScrollToCaret();
        }

        /// <summary>
        /// Shows the text length and how many characters lie after the caret, as len(posN). For
        /// example, "HELLO" with the caret after "HE" gives "5(pos3)".
        /// </summary>
        internal static void disp_pos_ato_TEXT(TextBox TB, Label LB)
        {
            int len,pos;
           
            if(TB.Text.Length < 2)
            {
                pos = TB.Text.Length - TB.SelectionStart;
                len = TB.Text.Length; 
                LB.Text = len.ToString() + "("+"pos"+pos.ToString()+")";
            }else
            {                
                pos = TB.Text.Length - TB.SelectionStart;
                len = TB.Text.Length;                
                LB.Text = len.ToString() + "(" + "pos" + pos.ToString() + ")";
            }
        }

        internal static Boolean validate_ip(string IPADDR)
        {
            bool check = false;
            string pattern = null;
            Regex reg = null;
            check = false;
            pattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            reg = new Regex(pattern);
            // The empty string is rejected here, before the regex runs.
            if (IPADDR == "")
            {
                check = false;
            }
            else
            {
                check = reg.IsMatch(IPADDR);
            }
            return check;
        }

        /// <summary>
        /// Turns a channel group label into a zero-based index. The OP text picks the table, with
        /// LoRa tested before ICA, and 0 is returned when OP or ch_grp matches nothing, the same as
        /// the first group.
        /// </summary>
        internal static int get_cn_grp_idx(string OP,string ch_grp)
        {
            int ret_val = 0;
            if(OP.Contains("LoRa"))
            {
                // Each LoRa group covers eight channels, so the index is the first channel divided
                // by 8: "40~47" gives 5.
                if (ch_grp.Contains("00~07"))
                    ret_val = 0;
                else if (ch_grp.Contains("08~15"))
                    ret_val = 1;
                else if (ch_grp.Contains("16~23"))
                    ret_val = 2;
                else if (ch_grp.Contains("24~31"))
                    ret_val = 3;
                else if (ch_grp.Contains("32~39"))
                    ret_val = 4;
                else if (ch_grp.Contains("40~47"))
                    ret_val = 5;
                else if (ch_grp.Contains("48~55"))
                    ret_val = 6;
                else if (ch_grp.Contains("56~63"))
                    ret_val = 7;
                else if (ch_grp.Contains("64~71"))
                    ret_val = 8;
                else if (ch_grp.Contains("72~79"))
                    ret_val = 9;
                else if (ch_grp.Contains("80~87"))
                    ret_val = 10;
                else if (ch_grp.Contains("88~95"))
                    ret_val = 11;
            }else if(OP.Contains("ICA"))
            {
                // The ICA index is 8 for B or 0 for A, plus 2 times (first digit - 1), plus (last
                // digit - 1). For example, "3B2" gives 8 + 4 + 1 = 13 and "2A1" gives 2.
                if (ch_grp.Contains("1A1"))
                    ret_val = 0;
                else if (ch_grp.Contains("1A2"))
                    ret_val = 1;
                else if (ch_grp.Contains("2A1"))
                    ret_val = 2;
                else if (ch_grp.Contains("2A2"))
                    ret_val = 3;
                else if (ch_grp.Contains("3A1"))
                    ret_val = 4;
                else if (ch_grp.Contains("3A2"))
                    ret_val = 5;
                else if (ch_grp.Contains("4A1"))
                    ret_val = 6;
                else if (ch_grp.Contains("4A2"))
                    ret_val = 7;
                else if (ch_grp.Contains("1B1"))
                    ret_val = 8;
                else if (ch_grp.Contains("1B2"))
                    ret_val = 9;
                else if (ch_grp.Contains("2B1"))
                    ret_val = 10;
                else if (ch_grp.Contains("2B2"))
                    ret_val = 11;
                else if (ch_grp.Contains("3B1"))
                    ret_val = 12;
                else if (ch_grp.Contains("3B2"))
                    ret_val = 13;
                else if (ch_grp.Contains("4B1"))
                    ret_val = 14;
                else if (ch_grp.Contains("4B2"))
                    ret_val = 15;
            }
            return ret_val;
        }


        /// <summary>
        /// Draws an SNR-against-signal-level chart on g, sized to PN: a 13 by 9 grid, one polyline
        /// per checked frequency and SF, then the axis labels. RSSI_TEST_RESULT, sf_check and
        /// freq_check are raw pointers read by byte offset. Their buffers must cover the 3
        /// frequency flags, 7 SF flags and 3 x 7 x 131 records the loops read.
        /// </summary>
        internal static unsafe void draw_snr_result(Panel PN, Graphics g,RSSI_RESULT_T *RSSI_TEST_RESULT,bool *sf_check, bool *freq_check, bool show_legend,string title_str)
        {
            int i,j;
            float px_x_gap, px_y_gap;
            float x_margin,y_margin,x_bttm_margin, y_right_margin, graph_w, graph_h, x_pos, y_pos,txt_ofs_y;
            float x_org, y_org, x_max, y_max,temp_x,temp_y,prv_x,prv_y;
            float ch_gap_x,x_div,y_div;
            float disp_div_x,disp_div_y;
            Pen line_color = null;
            Brush fill_color = null;
            string x_ttl = null;
            string y_ttl = null;
            double rssi_y;
            int g_cnt = 0;
            int xxy;
            float* tx_result;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The plot area runs from (30,30) to (Width - 25, Height - 30). x_org and y_org are
            // its width and height rather than an origin, which is why DrawRectangle below takes
            // them as a size.
            x_margin = 30;
            y_margin = 30;
            x_bttm_margin = 25;
            y_right_margin = 30;
            x_div = 13;
            y_div = 9;

            x_org = (float)(PN.Size.Width - x_margin - x_bttm_margin);
            y_org = (float)(PN.Size.Height - y_margin - y_right_margin);
            x_pos = x_margin;
            y_pos = y_margin;
            x_max = (float)(PN.Size.Width - x_bttm_margin);
            y_max = (float)(PN.Size.Height - y_right_margin);
            // graph_w and graph_h are the size of one grid cell. Each column spans 10 records
            // (ch_gap_x), so px_x_gap is pixels per record; each row spans 5 dB (disp_div_y), so
            // px_y_gap is pixels per dB. For a 400 px wide panel, the plot is 345 px, a column
            // about 26.5 px and a record step about 2.65 px.
            graph_w = (float)((x_max - x_pos) / x_div);
            graph_h = (float)((y_max - y_pos) / y_div);
            ch_gap_x = (float)((float)10);
            disp_div_y = 5;

            px_x_gap = (float)((double)graph_w / (double)ch_gap_x);
            px_y_gap = (float)((double)graph_h / disp_div_y);
            disp_div_x = 80;

            x_ttl = "SIGNAL LEVEL (dBm)";
            y_ttl = "SNR (dB)";

            // The fixed chart heading sits in the top margin, left of title_str, which is drawn
            // later at x_pos + 150.
            g.DrawString("SNR vs. POWER", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);

            g.DrawRectangle(Pens.LightGray, x_pos, y_pos, x_org, y_org);
            // The last vertical line (i = 13) is skipped because the rectangle's right edge
            // already draws it. All ten horizontal lines, top and bottom included, are drawn.
            for (i = 0; i < x_div + 1; i++)
            {
                if ((float)i < x_div)
                {
                    g.DrawLine(Pens.LightGray, (float)(x_pos + ((float)(i)) * graph_w), y_pos, (float)(x_pos + ((float)(i)) * graph_w), y_max);
                }
            }

            for (i = 0; i < y_div + 1; i++)
            {
                g.DrawLine(Pens.LightGray, x_pos, (float)(y_pos + ((float)(i)) * graph_h), x_max, (float)(y_pos + ((float)(i)) * graph_h));
            }
            g_cnt = 0;
            prv_x = 1000;
            prv_y = 1000;
            xxy = 0;
                // Adds up the first three bytes of freq_check, one bool flag per byte, which
                // counts the checked frequencies when each holds 0 or 1. The legend is pushed left
                // by 80 px per checked frequency.
                for (g_cnt = 0; g_cnt < 3; g_cnt++)
                {
                    xxy = xxy + (int)*((byte *)freq_check + g_cnt);
                }
                if (show_legend == true)
                {
                    // The legend is drawn before the curves, so data points that fall on it paint
                    // over it.
                    draw_gw_gen_legend_box_s(g, (int)(x_max - ((float)xxy) * disp_div_x), (int)(y_max - 100), sf_check, freq_check);
                }
                // g_cnt picks the frequency and the marker shape (circle, square or cross for 0, 1
                // or 2), and i picks the SF row and its color.
                for (g_cnt = 0; g_cnt < 3; g_cnt++)
                {
                    if (*((byte *)freq_check + g_cnt) != 0)
                    {
                        for (i = 0; i < 7; i++)
                        {
                            if (*((byte *)sf_check + i) != 0)
                            {
                                // The color comes from matching i against the enum values; an i
                                // that matches none keeps the pen from the previous pass.
                                switch (i)
                                {
                                    case (int)eCfg_sf_type.SF7:
                                        line_color = Pens.YellowGreen;
                                        fill_color = Brushes.YellowGreen;
                                        break;
                                    case (int)eCfg_sf_type.SF8:
                                        line_color = Pens.Violet;
                                        fill_color = Brushes.Violet;
                                        break;
                                    case (int)eCfg_sf_type.SF9:
                                        line_color = Pens.DarkGreen;
                                        fill_color = Brushes.DarkGreen;
                                        break;
                                    case (int)eCfg_sf_type.SF10:
                                        line_color = Pens.SkyBlue;
                                        fill_color = Brushes.SkyBlue;
                                        break;
                                    case (int)eCfg_sf_type.SF11:
                                        line_color = Pens.DarkRed;
                                        fill_color = Brushes.DarkRed;
                                        break;
                                    case (int)eCfg_sf_type.SF12:
                                        line_color = Pens.DarkBlue;
                                        fill_color = Brushes.DarkBlue;
                                        break;
                                    case (int)eCfg_bw_type.SF_FSK:
                                        line_color = Pens.DimGray;
                                        fill_color = Brushes.DimGray;
                                        break;
                                    default:
                                        break;
                                }
                                // prv_x set to 1000 means there is no previous point, so each
                                // curve starts fresh and is not joined to the one drawn before.
                                prv_x = 1000;
                                prv_y = 1000;
                                for (j = 0; j < 131; j++)
                                {
                                    // Byte offset of record j: each record is 40 bytes (10
                                    // floats), 131 records make one SF block of 5240 bytes, and 7
                                    // SF blocks make one frequency block of 36680 bytes. For
                                    // example, g_cnt 1, i 2, j 3 gives 36680 + 10480 + 120 =
                                    // 47280.
                                    tx_result = (float*)((byte*)RSSI_TEST_RESULT + g_cnt * 36680 + i * 5240 + j * 40);
                                    // Float 0 equal to 1 marks the record as filled; float 9 is
                                    // the value plotted on the y axis.
                                    if (tx_result[0] == 1)
                                    {
                                        rssi_y = tx_result[9];
                                        // A value of 1000 or more is not drawn and resets prv_x,
                                        // so the polyline breaks at that record instead of
                                        // bridging the gap.
                                        if (rssi_y < 1000)
                                        {
                                            // x maps record j to -140 + j on the axis labels, so j
                                            // from 0 to 130 spans -140 to -10. y puts 0 dB four
                                            // rows below the top, matching the label 20 - 4*5 = 0,
                                            // and rises px_y_gap pixels per dB, so 20 dB lands
                                            // exactly on y_pos.
                                            temp_x = (float)((float)x_pos + ((float)j) * px_x_gap);
                                            temp_y = (float)((float)y_pos + (float)4*graph_h - rssi_y * px_y_gap);
                                            if(g_cnt == 0)
                                            {
                                                try
                                                {
                                                    draw_circ_dot(g, line_color, (int)temp_x, (int)temp_y, (int)4);
                                                }
                                                catch (Exception e)
                                                {

                                                }
                                            }
                                            else if(g_cnt == 1)
                                            {
                                                try
                                                {
                                                    draw_rect_dot(g, line_color, (int)temp_x, (int)temp_y, (int)4);
                                                }
                                                catch (Exception e)
                                                {

                                                }
                                            }else if(g_cnt == 2)
                                            {
                                                try
                                                {
                                                    draw_cros_dot(g, line_color, (int)temp_x, (int)temp_y, (int)4);
                                                }
                                                catch (Exception e)
                                                {

                                                }
                                            }

                                            // A segment is drawn only when a previous point
                                            // exists, that is, after the first record and with no
                                            // break since.
                                            if ((j > 0) && (prv_x != 1000))
                                            {
                                                try
                                                {
                                                    g.DrawLine(line_color, prv_x, prv_y, temp_x, temp_y);
                                                }
                                                catch(Exception e)
                                                {

                                                }
                                            }

                                            prv_x = temp_x;
                                            prv_y = temp_y;
                                        }
                                        else
                                        {
                                            prv_x = 1000;
                                            prv_y = 1000;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            // The Ivory strip below y_max paints over anything the curves drew beneath the plot
            // area before the x labels are placed on it.
            fill_color = Brushes.Ivory;

            g.FillRectangle(fill_color, 1,y_max,PN.Width,PN.Height-y_max-1);
            // x_ttl.Length/2 is integer division on a character count, applied as a pixel shift.
            g.DrawString(x_ttl, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_org/2-(x_ttl.Length/2)), (float)(y_max + 14));
            g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, (float)(x_pos+150), (float)(3));

            for (i = 0; i < x_div + 1; i++)
            {
                if (i >= 0)
                    txt_ofs_y = -7;
                else
                    txt_ofs_y = -10;
                // X labels run from -140 to -10 in steps of 10, one per grid line, each shifted 7
                // px left to sit roughly centred on its line.
                g.DrawString((-140 + ((float)i) * ch_gap_x).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_pos + ((float)i) * graph_w + txt_ofs_y), (float)(y_max + 2));
            }

            // Y labels run from 20 down to -25 in steps of 5, one per horizontal line, and are
            // right-aligned by length. Each extra character moves the text 6 px further left (1
            // char at -7, 2 at -13, 3 at -19, 4 at -25), so "-25" goes at x_pos - 19 and "0" at
            // x_pos - 7.
            for (i = 0; i < y_div + 1; i++)
            {
                if ((20 - (float)i * disp_div_y).ToString("F0").Length == 4)
                {
                    g.DrawString((20 - (float)i * disp_div_y).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_pos - 25), (float)(y_pos - 7 + ((float)i) * graph_h));
                }
                else if ((20 - (float)i * disp_div_y).ToString("F0").Length == 3)
                {
                    g.DrawString((20 - (float)i * disp_div_y).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_pos - 19), (float)(y_pos - 7 + ((float)i) * graph_h));
                }
                else if ((20 - (float)i * disp_div_y).ToString("F0").Length == 2)
                {
                    g.DrawString((20 - (float)i * disp_div_y).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_pos - 13), (float)(y_pos - 7 + ((float)i) * graph_h));
                }
                else if ((20 - (float)i * disp_div_y).ToString("F0").Length == 1)
                {
                    g.DrawString((20 - (float)i * disp_div_y).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x_pos - 7), (float)(y_pos - 7 + ((float)i) * graph_h));
                }
            }
        }
    }
