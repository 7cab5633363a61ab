/*
 * Tree node that keeps a Name key separate from its display Text, defaulting to the text, and
 * builds a path from those keys up through its PLTreeNode ancestors.
 */
using System.Windows.Forms;

namespace Ixrerio.UI.PLControls
{
	public class PLTreeNode : TreeNode
	{
		public string Name { get; set; }

        public PLTreeNode(string text, string name) : base(text) {
            this.Name = name;
        }

		public PLTreeNode (string text) : base(text) {
            this.Name = text;
		}

		public string FullRealPath
		{
			get {
				string path = this.Name;
				for (PLTreeNode node = this.Parent as PLTreeNode; node != null; node = node.Parent as PLTreeNode)
					path = path.Insert(0, node.Name + TreeView.PathSeparator);
				return path;
			}
		}
	}
}
