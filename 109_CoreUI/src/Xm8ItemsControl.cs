/*
 * Plain ItemsControl subclass adding no members; it behaves as its base.
 */
using System.Windows.Controls;

namespace Core.UI {
	public class Xm8ItemsControl : ItemsControl {}
}
