using System.Windows.Forms;

namespace Core.UI.Extended
{
	/// <summary>
	/// The drop-down part of the DropDownBaseEditor editors: a ToolStripDropDown showing one control (the date editor's
	/// calendar). Written from its callers (DropDownDateEditor, DropDownListEditor, DropDownColorEditor, 081's
	/// GenericDropDownEditor); no part held it.
	/// </summary>
	public class Popup : ToolStripDropDown
	{
		private readonly Control _content;

		public Popup(Control content)
		{
			_content = content;
			AutoSize = false;
			Padding = Padding.Empty;
			Margin = Padding.Empty;
			ToolStripControlHost host = new ToolStripControlHost(content);
			host.AutoSize = false;
			host.Padding = Padding.Empty;
			host.Margin = Padding.Empty;
			host.Size = content.Size;
			Size = content.Size;
			Items.Add(host);
		}

		/// <summary>The control the popup shows.</summary>
		public Control Content
		{
			get { return _content; }
		}

		/// <summary>Whether Alt+F4 closes the popup (otherwise Alt key combinations are left to the owner).</summary>
		public bool AcceptAlt { get; set; } = true;

		/// <summary>Whether the user may resize the popup; this popup keeps its content's size either way.</summary>
		public bool Resizable { get; set; }

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (!AcceptAlt && (keyData & Keys.Alt) == Keys.Alt)
				return false;
			return base.ProcessDialogKey(keyData);
		}
	}
}
