/*
 * Adds AVL rebalancing on removal to a binary search tree whose nodes hold self-intersection
 * sweep-line entries. Removing a value finds its node and lets the base tree unlink it. It then
 * walks up from the removed node's old parent, computing each node's balance as right height minus
 * left height, and rotates wherever the balance reaches plus or minus two. The node class narrows
 * the base links to the AVL type so the rotations can rewire them without casts.
 */
using System;
using System.Collections.Generic;
using Sketch.Utils;

namespace Sketch.Sys
{
    internal class AVLTreeNode : BinaryTreeNode
    {
        public AVLTreeNode(SelfIntersectionSweepLineNode value)
            : base(value) { }

        public new AVLTreeNode LeftChild
        {
            get { return (AVLTreeNode)base.LeftChild; }
            set { base.LeftChild = value; }
        }
        public new AVLTreeNode RightChild
        {
            get { return (AVLTreeNode)base.RightChild; }
            set { base.RightChild = value; }
        }
        public new AVLTreeNode Parent
        {
            get { return (AVLTreeNode)base.Parent; }
            set { base.Parent = value; }
        }
    }

    internal class AVLTree : BinaryTree
    {
        public new AVLTreeNode Find(SelfIntersectionSweepLineNode value)
        {
            return (AVLTreeNode)base.Find(value);
        }

        public override bool Remove(SelfIntersectionSweepLineNode value)
        {
            AVLTreeNode node = Find(value);
            return Remove(node);
        }

        public bool Remove(AVLTreeNode valueNode)
        {
            if (valueNode == null) return false;

            // The parent must be read before the base removal unlinks the node, because afterwards
            // it can no longer be reached from it.
            AVLTreeNode pNode = valueNode.Parent;

            if (!base.Remove(valueNode)) return false;

            while (pNode != null)
            {
                int balance = GetBalance(pNode);

                // A balance of one means this subtree kept its height, so no ancestor can have
                // changed and the walk stops.
                if (Math.Abs(balance) == 1)
                {
                    break;
                }

                if (Math.Abs(balance) == 2)
                {
                    BalanceAt(pNode, balance);
                }
                // After a rotation the old node's parent is the subtree's new top, so the next
                // pass checks that node.
                pNode = pNode.Parent;
            }
            return true;
        }

        /// <summary>
        /// A right-heavy node whose right child leans right or is even needs one left rotation; a
        /// right child leaning left must first be rotated right. The left-heavy case mirrors this.
        /// </summary>
        protected virtual void BalanceAt(AVLTreeNode node, int balance)
        {
            if (balance == 2)
            {
                int rBalance = GetBalance(node.RightChild);
                if (rBalance == 1 || rBalance == 0)
                {
                    RotateLeft(node);
                }
                else if (rBalance == -1)
                {
                    RotateRight(node.RightChild);
                    RotateLeft(node);
                }
            }
            else if (balance == -2)
            {
                int lBalance = GetBalance(node.LeftChild);
                if (lBalance == 1)
                {
                    RotateLeft(node.LeftChild);
                    RotateRight(node);
                }
                else if (lBalance == -1 || lBalance == 0)
                {
                    RotateRight(node);
                }
            }
        }

        protected virtual int GetBalance(AVLTreeNode root)
        {
            return GetHeight(root.RightChild) - GetHeight(root.LeftChild);
        }
        protected virtual void RotateLeft(AVLTreeNode root)
        {
            if (root == null) return;

            AVLTreeNode top = root.RightChild;

            if (top == null) return;

            AVLTreeNode rootParent = root.Parent;
            // Which side of its parent the node hangs on, and whether it is the root, must be read
            // before the links change.
            bool topChild = rootParent != null && rootParent.LeftChild == root;
            bool isRoot = root.Tree.Root == root;

            // The right child's left subtree becomes this node's right subtree, and this node
            // becomes that child's left child.
            root.RightChild = top.LeftChild;
            top.LeftChild = root;
            root.Parent = top;
            top.Parent = rootParent;

            if (root.RightChild != null)
            {
                root.RightChild.Parent = root;
            }

            if (isRoot)
            {
                top.Tree.Root = top;
            }

            if (topChild)
            {
                rootParent.LeftChild = top;
            }
            else if (rootParent != null)
            {
                rootParent.RightChild = top;
            }
        }
        protected virtual void RotateRight(AVLTreeNode root)
        {
            if (root == null) return;

            AVLTreeNode top = root.LeftChild;

            if (top == null) return;

            AVLTreeNode rootParent = root.Parent;
            bool topChild = rootParent != null && rootParent.LeftChild == root;
            bool isRoot = root.Tree.Root == root;

            root.LeftChild = top.RightChild;
            top.RightChild = root;
            root.Parent = top;
            top.Parent = rootParent;

            if (root.LeftChild != null)
            {
                root.LeftChild.Parent = root;
            }

            if (isRoot)
            {
                top.Tree.Root = top;
            }

            if (topChild)
            {
                rootParent.LeftChild = top;
            }
            else if (rootParent != null)
            {
                rootParent.RightChild = top;
            }
        }
    }
}
