/*
 * A tree view that discards left-button double-click messages before the base control sees them
 * and passes every other message on.
 */
using System.Windows.Forms;

namespace xiwrapper
{
	internal class InsTreeView : TreeView
	{
		const int WM_LBUTTONDBLCLK = 0x203;

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// "Swallow" any left button double clicks.
				case WM_LBUTTONDBLCLK:
					m.Result = System.IntPtr.Zero;
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}
	}
}
