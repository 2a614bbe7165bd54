/*
 * Decides which certification items are disabled for a region and mode, and updates how the items
 * in a certification tree look. get_disable_item_in_all_certi matches a node's text against a list
 * of item numbers that depends on the region and on the activation-mode string. The two recursive
 * methods walk a node's descendants. One marks the items being tested green with a " - Testing"
 * suffix, and the other turns them black and strips that suffix. They match on the same
 * testedItem, so a clear call undoes an earlier set call. The two reset methods turn fixed index
 * positions black in trees of a known shape.
 */
using System.Drawing;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Returns true when node.Text contains any item pattern from the list of the first region
    /// branch whose code REGION contains. Some patterns count only when OTAA contains "OTAA" or
    /// "ABP". A region string that matches no branch gives false.
    /// </summary>
    internal static bool get_disable_item_in_all_certi(string REGION, TreeNode node, string OTAA)
    {
        // Only the node's visible text is checked. A " - Testing" suffix added elsewhere in this
        // file does not stop a match, because each test is a substring search.
        var hex2 = node.Text;
        var ok = false;

        // The branches are tried in order, and String.Contains here is ordinal and case-sensitive.
        // "EU868" takes this branch and "eu868" takes none. A string holding both "EU" and "US"
        // stops at this first branch.
        if (REGION.Contains("EU") || REGION.Contains("IN") || REGION.Contains("RU") || REGION.Contains("IL"))
        {
            // && binds tighter than ||, so only "3.1 " and "3.1.a " depend on OTAA and every other
            // pattern counts on its own. The trailing space keeps "3.2 " from matching "3.2.a ",
            // and keeps "5.8.b.ii.1 " from matching "5.8.b.ii.1.1 ". That is why each sub-item is
            // listed separately.
            if (hex2.Contains("2.1.b ") || hex2.Contains("2.4.b ") || hex2.Contains("3.1 ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.a ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.b ") || hex2.Contains("3.2 ") || hex2.Contains("3.2.a ") || hex2.Contains("3.2.b ") || hex2.Contains("5.2.a ") || hex2.Contains("5.3.a ") || hex2.Contains("5.6.b ") || hex2.Contains("5.8.b.ii.1 ") || hex2.Contains("5.8.b.ii.1.1 ") || hex2.Contains("5.8.b.ii.1.2 ") || hex2.Contains("5.8.b.ii.1.3 ") || hex2.Contains("5.8.b.ii.2 ") || hex2.Contains("5.8.b.ii.2.1 ") || hex2.Contains("5.8.b.ii.2.2 ") || hex2.Contains("5.8.b.ii.3 ") || hex2.Contains("5.8.e.ii.1 "))
                ok = true;
        }
        else if (REGION.Contains("AS"))
        {
            // Differs from the first branch in three ways: "3.1.b " also needs OTAA to contain
            // "OTAA", "3.2 " is not listed, and "5.6.a " replaces "5.6.b ".
            if (hex2.Contains("2.1.b ") || hex2.Contains("2.4.b ") || hex2.Contains("3.1 ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.a ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.b ") && OTAA.Contains("OTAA") || hex2.Contains("3.2.a ") || hex2.Contains("3.2.b ") || hex2.Contains("5.2.a ") || hex2.Contains("5.3.a ") || hex2.Contains("5.6.a ") || hex2.Contains("5.8.b.ii.1 ") || hex2.Contains("5.8.b.ii.1.1 ") || hex2.Contains("5.8.b.ii.1.2 ") || hex2.Contains("5.8.b.ii.1.3 ") || hex2.Contains("5.8.b.ii.2 ") || hex2.Contains("5.8.b.ii.2.1 ") || hex2.Contains("5.8.b.ii.2.2 ") || hex2.Contains("5.8.b.ii.3 ") || hex2.Contains("5.8.e.ii.1 "))
                ok = true;
        }
        else if (REGION.Contains("KR"))
        {
            // Same list as the first branch plus "5.8.d.ii ".
            if (hex2.Contains("2.1.b ") || hex2.Contains("2.4.b ") || hex2.Contains("3.1 ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.a ") && OTAA.Contains("OTAA") || hex2.Contains("3.1.b ") || hex2.Contains("3.2 ") || hex2.Contains("3.2.a ") || hex2.Contains("3.2.b ") || hex2.Contains("5.2.a ") || hex2.Contains("5.3.a ") || hex2.Contains("5.6.b ") || hex2.Contains("5.8.b.ii.1 ") || hex2.Contains("5.8.b.ii.1.1 ") || hex2.Contains("5.8.b.ii.1.2 ") || hex2.Contains("5.8.b.ii.1.3 ") || hex2.Contains("5.8.b.ii.2 ") || hex2.Contains("5.8.b.ii.2.1 ") || hex2.Contains("5.8.b.ii.2.2 ") || hex2.Contains("5.8.b.ii.3 ") || hex2.Contains("5.8.d.ii ") || hex2.Contains("5.8.e.ii.1 "))
                ok = true;
        }
        else if (REGION.Contains("US"))
        {
            // Here "2.4 " and "2.4.b " count only when OTAA contains "ABP", and "3.2 " and "3.2.a
            // " only when it contains "OTAA". For example, text "2.4 x" with OTAA "ABP" gives
            // true, but with OTAA "OTAA" it gives false because no other pattern matches.
            if (hex2.Contains("2.1.a ") || hex2.Contains("2.4 ") && OTAA.Contains("ABP") || hex2.Contains("2.4.a ") || hex2.Contains("2.4.b ") && OTAA.Contains("ABP") || hex2.Contains("3.1 ") || hex2.Contains("3.1.a ") || hex2.Contains("3.1.b ") || hex2.Contains("3.2 ") && OTAA.Contains("OTAA") || hex2.Contains("3.2.a ") && OTAA.Contains("OTAA") || hex2.Contains("3.2.b ") || hex2.Contains("5.2.b ") || hex2.Contains("5.3.b ") || hex2.Contains("5.6.b ") || hex2.Contains("5.8.b.i ") || hex2.Contains("5.8.b.i.1 ") || hex2.Contains("5.8.b.i.2 ") || hex2.Contains("5.8.d.ii ") || hex2.Contains("5.8.e.i ") || hex2.Contains("5.8.e.i.1 ") || hex2.Contains("5.8.e.i.2 "))
                ok = true;
        }
        else if (REGION.Contains("AU"))
        {
            // Same as the previous branch except that "3.2 " is absent and "3.2.b " now also
            // requires OTAA to contain "OTAA".
            if (hex2.Contains("2.1.a ") || hex2.Contains("2.4 ") && OTAA.Contains("ABP") || hex2.Contains("2.4.a ") || hex2.Contains("2.4.b ") && OTAA.Contains("ABP") || hex2.Contains("3.1 ") || hex2.Contains("3.1.a ") || hex2.Contains("3.1.b ") || hex2.Contains("3.2.a ") && OTAA.Contains("OTAA") || hex2.Contains("3.2.b ") && OTAA.Contains("OTAA") || hex2.Contains("5.2.b ") || hex2.Contains("5.3.b ") || hex2.Contains("5.6.b ") || hex2.Contains("5.8.b.i ") || hex2.Contains("5.8.b.i.1 ") || hex2.Contains("5.8.b.i.2 ") || hex2.Contains("5.8.d.ii ") || hex2.Contains("5.8.e.i ") || hex2.Contains("5.8.e.i.1 ") || hex2.Contains("5.8.e.i.2 "))
                ok = true;
        }

        // Stays false when REGION matched no branch or the text matched no pattern in that branch.
        return ok;
    }



    /// <summary>
    /// Walks every descendant of treeNode depth-first, but not treeNode itself, and highlights each
    /// non-title node whose text contains testedItem. Matching is by substring, so testedItem "3.1"
    /// also highlights "3.1.a ..." nodes.
    /// </summary>
    internal static void set_eu_certi_testing_str_text_n_color(TreeNode treeNode, string testedItem)
    {
        foreach (TreeNode childNode in treeNode.Nodes)
        {
            // Every TITLE node passed on the walk is expanded, whether or not it matches.
            if (childNode.Text.Contains("TITLE")) childNode.Expand();

            // TITLE nodes are left out so that a heading whose text happens to contain the item is
            // not coloured or suffixed.
            if (childNode.Text.Contains(testedItem) && !childNode.Text.Contains("TITLE"))
            {
                childNode.ForeColor = Color.Green;
                // Expands the node's ancestors and scrolls the view so the highlighted item can be
                // seen.
                childNode.EnsureVisible();
                // Stops a repeated call for the same item from adding the suffix twice. The check
                // looks for "- Testing" without the leading space.
                if (!childNode.Text.Contains("- Testing"))
                    childNode.Text = childNode.Text + " - Testing";
            }

            // Recursion happens for every node with children, matched or not, so matches at any
            // depth are found.
            if (childNode.Nodes.Count > 0) set_eu_certi_testing_str_text_n_color(childNode, testedItem);
        }
    }

    /// <summary>
    /// Reverses the set method over all descendants. Unlike it, this method does not skip TITLE
    /// nodes, and it leaves expanded nodes expanded. The text still contains testedItem after the
    /// suffix was added, so the same argument finds the same nodes. Replace removes every
    /// occurrence of the suffix.
    /// </summary>
    internal static void clear_eu_certi_testing_str(TreeNode treeNode, string testedItem)
    {
        foreach (TreeNode childNode in treeNode.Nodes)
        {
            if (childNode.Text.Contains(testedItem))
            {
                // Black is the same colour the reset methods below use as the neutral state.
                childNode.ForeColor = Color.Black;
                childNode.Text = childNode.Text.Replace(" - Testing", "");
            }

            if (childNode.Nodes.Count > 0) clear_eu_certi_testing_str(childNode, testedItem);
        }
    }

    /// <summary>
    /// Resets colours by position in a tree whose first root has 13 children at indexes 0 to 12,
    /// plus set numbers of grandchildren under each. Deeper nodes and the root itself are not
    /// touched. A tree with fewer nodes at any listed index makes the indexer throw
    /// ArgumentOutOfRangeException partway through, leaving earlier nodes already reset.
    /// </summary>
    internal static void set_us_cert_item_black(TreeView TREE_CERTI)
    {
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


        // Grandchild counts per child: 1, 5, 8, 4, 1, 1, 1, 1, 10, 1, 1, 3 and 1, in child order.
        TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[4].ForeColor = Color.Black;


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
        TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[6].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[7].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[8].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[8].Nodes[9].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
    }

    /// <summary>
    /// Same positional reset for a larger layout whose first root has 17 children at indexes 0 to
    /// 16. It throws in the same way if the tree has fewer nodes than listed.
    /// </summary>
    internal static void set_kr_cert_item_black(TreeView TREE_CERTI)
    {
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



        // Grandchild counts per child: 1, 1, 2, 2, 2, 4, 2, 1, 1, 5, 2, 5, 1, 6, 5, 1 and 13, in
        // child order.
        TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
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
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[1].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[2].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[3].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[4].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[5].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[6].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[7].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[8].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[9].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[10].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[11].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[12].ForeColor = Color.Black;
    }
}
