/*
 * Unbalanced binary search tree of BinaryTreeNode objects ordered by CompareTo on their values.
 * Add sends greater values right and equal or smaller ones left. Find descends the same way but
 * matches with Equals. Remove keeps size and each node's Tree link in step, and uses that link to
 * refuse nodes of another tree.
 */
using System;

namespace Sketch.Sys
{
	class BinaryTree
	{
		public virtual BinaryTreeNode Root
		{
			get
			{
				return head;
			}
			set
			{
				head = value;
			}
		}

		private BinaryTreeNode head;
		private int size;

		public virtual int Count
		{
			get
			{
				return size;
			}
		}

		public BinaryTree()
		{
			head = null;
			size = 0;
		}

		/// <summary>
		/// node.Parent is the descent cursor, moved down one level per recursive call until a free
		/// child slot is found; a preset Parent starts the search there instead of at the root.
		/// Adding 5, 3, 5 sends the second 5 left of the root, then right of 3.
		/// </summary>
		public virtual void Add(BinaryTreeNode node)
		{
			if (head == null)
			{
				head = node;
				node.Tree = this;
				size++;
				return;
			}

			if (node.Parent == null)
			{
				node.Parent = head;
			}

			if (comparer(node.Value, node.Parent.Value) > 0)
			{
				if (node.Parent.RightChild == null)
				{
					node.Parent.RightChild = node;
					size++;
					node.Tree = this;
				}
				else
				{
					node.Parent = node.Parent.RightChild;
					Add(node);
					return;
				}
			}
			else
			{
				if (node.Parent.LeftChild == null)
				{
					node.Parent.LeftChild = node;
					size++;
					node.Tree = this;
				}
				else
				{
					node.Parent = node.Parent.LeftChild;
					Add(node);
					return;
				}
			}
		}

		public virtual BinaryTreeNode Find(SelfIntersectionSweepLineNode value)
		{
			BinaryTreeNode node = head;
			while (node != null)
			{
				if (node.Value.Equals(value))
				{
					return node;
				}

				node = (comparer(value, node.Value) < 0) ? node.LeftChild : node.RightChild;
			}

			return null;
		}

		public virtual bool Remove(SelfIntersectionSweepLineNode value)
		{
			BinaryTreeNode node = Find(value);
			return Remove(node);
		}

		public virtual bool Remove(BinaryTreeNode removeNode)
		{
			if (removeNode == null || removeNode.Tree != this)
			{
				return false;
			}

			bool isHeadRemoved = removeNode == head;
			// With one node left it must be the root, so the tree becomes empty.
			if (Count == 1)
			{
				head = null;
				removeNode.Tree = null;
				size--;
				return true;
			}

			if (removeNode.IsLeaf)
			{
				if (removeNode.IsLeftChild)
				{
					removeNode.Parent.LeftChild = null;
				}
				else
				{
					removeNode.Parent.RightChild = null;
				}
				removeNode.Tree = null;
				removeNode.Parent = null;
				size--;
				return true;
			}

			if (removeNode.ChildCount == 1)
			{
				if (removeNode.HasLeftChild)
				{
					removeNode.LeftChild.Parent = removeNode.Parent;
					if (isHeadRemoved)
					{
						Root = removeNode.LeftChild;
					}
					else
					{
						if (removeNode.IsLeftChild)
						{
							removeNode.Parent.LeftChild = removeNode.LeftChild;
						}
						else
						{
							removeNode.Parent.RightChild = removeNode.LeftChild;
						}
					}
				}
				else
				{
					removeNode.RightChild.Parent = removeNode.Parent;
					if (isHeadRemoved)
					{
						Root = removeNode.RightChild;
					}
					else
					{
						if (removeNode.IsLeftChild)
						{
							removeNode.Parent.LeftChild = removeNode.RightChild;
						}
						else
						{
							removeNode.Parent.RightChild = removeNode.RightChild;
						}
					}
				}

				removeNode.Tree = null;
				removeNode.Parent = null;
				removeNode.LeftChild = null;
				removeNode.RightChild = null;
				size--;
				return true;
			}

			// Two children: copy the in-order predecessor's value (the rightmost node of the left
			// subtree) into removeNode, then remove that node. It has no right child, so it takes
			// the leaf or one-child path.
			BinaryTreeNode current = removeNode.LeftChild;
			while (current.RightChild != null)
			{
				current = current.RightChild;
			}
			removeNode.Value = current.Value;
			Remove(current);

			return true;
		}

		/// <summary>
		/// Counts nodes on the longest downward path: 0 for null, 1 for a lone node.
		/// </summary>
		public virtual int GetHeight(BinaryTreeNode startNode)
		{
			if (startNode == null)
			{
				return 0;
			}

			return 1 + Math.Max(GetHeight(startNode.LeftChild), GetHeight(startNode.RightChild));
		}

		public static int CompareElements(IComparable x, IComparable y)
		{
			var result = x.CompareTo(y);
			return result;
		}

		readonly Comparison<IComparable> comparer = new Comparison<IComparable>(BinaryTree.CompareElements);
	}
}
