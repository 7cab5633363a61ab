/*
 * Adds nothing of its own; it only binds WindowBase to FormulaPresenter and FormulaModel as its
 * type arguments.
 */
using System.Windows.Forms;

using Core.UI;

using Ixrerio.UI.ProjCalcFormula;
using Ixrerio.MP.ProjCalcFormula.Model;
using Ixrerio.MP.ProjCalcFormula.Presenter;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaViewWrapper : WindowBase<FormulaPresenter, FormulaModel>
	{
		public FormulaViewWrapper()
		{
		}
	}
}
