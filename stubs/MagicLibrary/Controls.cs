// Stand-in for the Magic Library's (MagicLibrary.dll, Crownwood.Magic.Controls) tab control: a plain Windows Forms
// TabControl and TabPage with the members Ixrerio.UI.PLControls sets (Title, Selected, Appearance, PositionTop,
// DimUnselected, WhiteSpace, SelectionChanged). The look settings are kept but change nothing.
using System;

namespace Crownwood.Magic.Controls
{
	public enum VisualAppearance
	{
		MultiDocument,
		MultiForm,
		MultiBox
	}

	public class TabControl : System.Windows.Forms.TabControl
	{
		/// <summary>Raised when another page is selected.</summary>
		public event EventHandler SelectionChanged;

		public new VisualAppearance Appearance { get; set; } = VisualAppearance.MultiDocument;

		public bool DimUnselected { get; set; } = true;

		public int WhiteSpace { get; set; }

		/// <summary>Tabs along the top (true) or the bottom.</summary>
		public bool PositionTop
		{
			get { return Alignment == System.Windows.Forms.TabAlignment.Top; }
			set { Alignment = value ? System.Windows.Forms.TabAlignment.Top : System.Windows.Forms.TabAlignment.Bottom; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectionChanged?.Invoke(this, e);
		}
	}

	public class TabPage : System.Windows.Forms.TabPage
	{
		/// <summary>The text on the page's tab.</summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>Whether the page is its control's selected page; setting true selects it.</summary>
		public bool Selected
		{
			get { return Parent is TabControl tabs && tabs.SelectedTab == this; }
			set
			{
				if (value && Parent is TabControl tabs)
					tabs.SelectedTab = this;
			}
		}
	}
}
