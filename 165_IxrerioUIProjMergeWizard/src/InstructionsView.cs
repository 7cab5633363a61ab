/*
 * Builds the instructions view, then hands it to LanguageReplacer once its components exist.
 */
using Core.UI;

namespace Ixrerio.UI.ProjMergeWizard
{
	public partial class InstructionsView
	{
		public InstructionsView()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}
	}
}
