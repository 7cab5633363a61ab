/*
 * Declares a TreeViewControl that adds nothing to WPF's TreeView.
 */
using System.Windows.Controls;

namespace Core.UI
{
	public class TreeViewControl : TreeView { }
}
