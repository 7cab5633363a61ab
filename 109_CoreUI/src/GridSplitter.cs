/*
 * Declares a GridSplitter that adds nothing to WPF's GridSplitter.
 */
using System.Windows.Controls;

namespace Core.UI
{
	public class GridSplitter : System.Windows.Controls.GridSplitter { }
}
