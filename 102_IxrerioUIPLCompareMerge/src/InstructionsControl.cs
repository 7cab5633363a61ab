// Written from its caller (CompareMergeDialog.SetCurrentRightControl, the Instructions page): no part of
// this tree holds InstructionsControl. The caller only creates it, clears TabStop and docks it in the
// right panel. The instruction text it showed is in no resource of this tree (no RS key names it), so
// the page is a plain, empty control and no text is written for it.
using System.Windows.Forms;

using Core.UI;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// First page of the compare/merge wizard.
	/// </summary>
	public class InstructionsControl : System.Windows.Forms.UserControl
	{
		public InstructionsControl()
		{
			Name = "InstructionsControl";
			LanguageReplacer.Replace( this );
		}
	}
}
