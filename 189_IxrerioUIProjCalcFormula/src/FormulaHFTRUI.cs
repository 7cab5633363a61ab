using Core.Sys;
using Core.UI;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;


namespace Ixrerio.UI.ProjCalcFormula {
	public partial class FormulaHFTRUI : BaseFormulaUI {
		//============================================================================
		// DATA
		//============================================================================

		/// <summary>Current formula</summary>
		private FormulaHFTR _formulaHFTR;

	}//FormulaHFTRUI
}
