/*
 * Opens a modal popup calculator owned by the given window, optionally seeded with a starting
 * expression. It evaluates formulas in integer mode, and its accept button acts as equals.
 */
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.UI.Extended;

namespace Ixrerio.UI.Proj
{
	public class GenericCalculator
	{
		public static void Show(IWin32Window owner, string expr)
		{
			var calcMod = new CalculatorModel();

			// A null expression leaves the model's default expression in place.
			if (expr != null)
			{
				calcMod.Expression = expr;
			}

			calcMod.EvalFlags = Core.Sys.EvaluatorFlags.Formulas |
			                    Core.Sys.EvaluatorFlags.IntegerMode;

			var calcPopMod = new PopupCalculatorModel(calcMod);
			var calcPop = new Core.MP.Presenter.PopupCalculatorPresenter(calcPopMod);
			calcPop.AcceptButtonIsEquals = true;

			var calcView = new PopupCalculatorView();
            calcView.SetOwner(owner);

			calcView.ShowDialog(calcPop);
		}
	}
}
