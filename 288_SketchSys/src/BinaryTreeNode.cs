using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// A node of BinaryTree, the sweep line of the self-intersection test: it holds one sweep-line
    /// edge and its links. The tree sets Tree when the node is added and clears it when removed.
    /// </summary>
    class BinaryTreeNode
    {
        public BinaryTreeNode(SelfIntersectionSweepLineNode value)
        {
            Value = value;
        }

        public SelfIntersectionSweepLineNode Value { get; set; }

        public BinaryTreeNode LeftChild { get; set; }

        public BinaryTreeNode RightChild { get; set; }

        public BinaryTreeNode Parent { get; set; }

        public BinaryTree Tree { get; set; }

        public bool HasLeftChild { get { return LeftChild != null; } }

        public bool HasRightChild { get { return RightChild != null; } }

        public bool IsLeaf { get { return ChildCount == 0; } }

        public int ChildCount { get { return (HasLeftChild ? 1 : 0) + (HasRightChild ? 1 : 0); } }

        public bool IsLeftChild { get { return Parent != null && Parent.LeftChild == this; } }

        /// <summary>
        /// The nodes next to this one in the tree's order: the one before it (if any), then the one
        /// after it (if any).
        /// </summary>
        public IEnumerable<BinaryTreeNode> GetNeighbors()
        {
            var neighbors = new List<BinaryTreeNode>(2);
            BinaryTreeNode before = Predecessor();
            if (before != null)
            {
                neighbors.Add(before);
            }
            BinaryTreeNode after = Successor();
            if (after != null)
            {
                neighbors.Add(after);
            }
            return neighbors;
        }

        private BinaryTreeNode Predecessor()
        {
            if (LeftChild != null)
            {
                BinaryTreeNode node = LeftChild;
                while (node.RightChild != null)
                {
                    node = node.RightChild;
                }
                return node;
            }
            BinaryTreeNode child = this;
            BinaryTreeNode parent = Parent;
            while (parent != null && parent.LeftChild == child)
            {
                child = parent;
                parent = parent.Parent;
            }
            return parent;
        }

        private BinaryTreeNode Successor()
        {
            if (RightChild != null)
            {
                BinaryTreeNode node = RightChild;
                while (node.LeftChild != null)
                {
                    node = node.LeftChild;
                }
                return node;
            }
            BinaryTreeNode child = this;
            BinaryTreeNode parent = Parent;
            while (parent != null && parent.RightChild == child)
            {
                child = parent;
                parent = parent.Parent;
            }
            return parent;
        }
    }
}
