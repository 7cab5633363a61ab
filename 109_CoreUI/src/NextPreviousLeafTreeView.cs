/*
 * A tree view that moves the selection to a leaf, or tests whether such a move exists, starting
 * from the selected node. Each walk tries the node's own children first, then its sibling, then
 * the siblings of each ancestor in turn. The branch it finds is then followed down to its deepest
 * last (previous) or first (next) descendant. The allowMove flag lets moving and testing share one
 * walk: when it is false, reaching a leaf sets _canMoveNextTime instead of changing SelectedNode.
 */
using System.Windows.Forms;

namespace Core.UI;

public class NextPreviousLeafTreeView : NoFlickerTreeView
{
    /// <summary>
    /// Only the drill-down methods set this, and only to true, so each Can* method clears it before
    /// walking and reads it afterwards.
    /// </summary>
    private bool _canMoveNextTime;

    public bool CanMovePrevious()
    {
        _canMoveNextTime = false;
        PreviousLeaf(false);
        return (_canMoveNextTime);
    }

    public void PreviousLeaf()
    {
        PreviousLeaf(true);
    }

    /// <summary>
    /// With no selection there is no walk, so CanMovePrevious returns false and PreviousLeaf does
    /// nothing.
    /// </summary>
    private void PreviousLeaf(bool allowMove)
    {
        if (SelectedNode != null)
        {
            LocateBranchPrevious(SelectedNode, allowMove);
        }
    }

    /// <summary>
    /// Example: a selected node with no children, whose parent has a previous sibling P with a leaf
    /// as its last child L, ends at L by way of RecurseAncestorsPrevious.
    /// </summary>
    private void LocateBranchPrevious(TreeNode curNode, bool allowMove)
    {
        if (curNode.LastNode != null)
        {
            DrillDownLast(curNode.LastNode, allowMove);
            return;
        }
        if (curNode.PrevNode != null)
        {
            DrillDownLast(curNode.PrevNode, allowMove);
            return;
        }
        if (curNode.Parent != null)
        {
            RecurseAncestorsPrevious(curNode.Parent, allowMove);
        }
    }

    /// <summary>
    /// The ancestor itself is never chosen, only its previous sibling. If the climb reaches the
    /// root without finding one, nothing is selected and the flag stays false.
    /// </summary>
    private void RecurseAncestorsPrevious(TreeNode curNode, bool allowMove)
    {
        if (curNode.PrevNode != null)
        {
            DrillDownLast(curNode.PrevNode, allowMove);
            return;
        }
        if (curNode.Parent != null)
        {
            RecurseAncestorsPrevious(curNode.Parent, allowMove);
        }
    }

    /// <summary>
    /// Recursion ends at the first node without children, so the chosen node is always a leaf.
    /// </summary>
    private void DrillDownLast(TreeNode curNode, bool allowMove)
    {
        if (curNode.LastNode == null)
        {
            if (allowMove)
            {
                SelectedNode = curNode;
                return;
            }
            _canMoveNextTime = true;
            return;
        }
        DrillDownLast(curNode.LastNode, allowMove);
    }



    public bool CanMoveNext()
    {
        _canMoveNextTime = false;
        NextLeaf(false);
        return (_canMoveNextTime);
    }

    public void NextLeaf()
    {
        NextLeaf(true);
    }

    private void NextLeaf(bool allowMove)
    {
        if (SelectedNode != null)
        {
            LocateBranchNext(SelectedNode, allowMove);
        }
    }

    /// <summary>
    /// Mirrors LocateBranchPrevious, using the first child and the next sibling.
    /// </summary>
    private void LocateBranchNext(TreeNode curNode, bool allowMove)
    {
        if (curNode.FirstNode != null)
        {
            DrillDownFirst(curNode.FirstNode, allowMove);
            return;
        }
        if (curNode.NextNode != null)
        {
            DrillDownFirst(curNode.NextNode, allowMove);
            return;
        }
        if (curNode.Parent != null)
        {
            RecurseAncestorsNext(curNode.Parent, allowMove);
        }
    }

    /// <summary>
    /// Climbs until some ancestor has a next sibling; at the root the walk ends with no change.
    /// </summary>
    private void RecurseAncestorsNext(TreeNode curNode, bool allowMove)
    {
        if (curNode.NextNode != null)
        {
            DrillDownFirst(curNode.NextNode, allowMove);
            return;
        }
        if (curNode.Parent != null)
        {
            RecurseAncestorsNext(curNode.Parent, allowMove);
        }
    }

    /// <summary>
    /// Follows FirstNode down to a leaf, then either selects it or records that a move is possible.
    /// </summary>
    private void DrillDownFirst(TreeNode curNode, bool allowMove)
    {
        if (curNode.FirstNode == null)
        {
            if (allowMove)
            {
                SelectedNode = curNode;
                return;
            }
            _canMoveNextTime = true;
            return;
        }
        DrillDownFirst(curNode.FirstNode, allowMove);
    }
}
