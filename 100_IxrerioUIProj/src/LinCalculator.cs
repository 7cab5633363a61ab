/*
 * Opens a modal popup calculator for one item of an estimate, resolving values through an
 * EvalEstData built from the estimate and the group and item IDs. Metric units are turned on when
 * the estimate is metric. Variable buttons, a formula list and a subroom picker are each added
 * only on request, with button and formula labels passed through the estimate's translator.
 */
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.UI.Extended;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Global;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.UI.Proj
{
	public class LinCalculator
	{
		public static void Show(IWin32Window owner, EstData estData, int grpID, int itemID, bool showSubroomList, bool allowFormulas, bool allowVariables, string expr)
		{
			var calcMod = new CalculatorModel();
            var calcView = new PopupCalculatorView();

			var ev = new EvalEstData(estData, grpID, itemID, true);

			if (expr != null)
			{
				calcMod.Expression = expr;
			}

			calcMod.Handler = ev.Handler;
			calcMod.EvalFlags = Core.Sys.EvaluatorFlags.Formulas |
			                    Core.Sys.EvaluatorFlags.IntegerMode;

			if (estData.Info.IsMetric)
			{
				calcMod.EvalFlags |= Core.Sys.EvaluatorFlags.MetricUnits;
			}

			if (allowVariables)
			{
				var varButtons = Calculator.GetVarButtons(estData.Info.IsMetric,
				                            estData.Xm8State.IsAvailable(AvailableEnum.SQUARE_INCH_CALC_VAR));			
				calcMod.VarButtons = estData.Translator.VarButtonsToDisplay(varButtons);
			}

			if (allowFormulas)
			{
				var forms = Calculator.Formulas;
				calcMod.Formulas = estData.Translator.CalcFormulaListToDisplay(forms);
			}

			var calcPopMod = new PopupCalculatorModel(calcMod);

			if (showSubroomList)
			{
				var listData = estData.GetSubroomList(grpID);
				// A subroom list with one entry or none is left off the popup, so the picker
				// appears only when there is a choice.
				if (listData.Count > 1)
				{
					calcPopMod.ListData = listData;
				}
			}

			var calcPop = new Core.MP.Presenter.PopupCalculatorPresenter(calcPopMod);
			calcPop.AcceptButtonIsEquals = true;

			// The presenter is bound with Initialize before the owner is set and the parameterless
			// ShowDialog opens the dialog.
			calcView.Initialize(calcPop);
            calcView.SetOwner(owner);

            calcView.ShowDialog();
		}
	}
}
