/*
 * Holds the window states of the editor, header and footer windows.
 */
using System.Windows.Forms;

namespace Ixrerio.UI.Reporting
{
	public struct WindowState
	{
		public FormWindowState editorState;
		public FormWindowState headerState;
		public FormWindowState footerState;

		/// <summary>
		/// The parameter order is editor, footer, header, which differs from the field order.
		/// </summary>
		public WindowState( FormWindowState editorState, FormWindowState footerState, FormWindowState headerState )
		{
			this.editorState = editorState;
			this.footerState = footerState;
			this.headerState = headerState;
		}
	}
}
