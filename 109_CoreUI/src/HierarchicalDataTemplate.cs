/*
 * Declares a HierarchicalDataTemplate that adds nothing to WPF's own.
 */
using System.Windows;

namespace Core.UI
{
	public class HierarchicalDataTemplate : System.Windows.HierarchicalDataTemplate { }
}
