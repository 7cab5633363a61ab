/*
 * Backs an item-entry calculator. It picks which variable buttons to show from the kinds of sketch
 * group involved, appends function names to the expression text, and evaluates that text with the
 * Core.Sys evaluator. A nested handler resolves variable names from group data. Expression is the
 * state the public methods share: the button methods append to it, Evaluate reads it, and Save
 * hands it to the SaveCalc callback when one is set.
 */
namespace Shared.Project.ItemEntry {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Core.Data;
	using static Core.Data.CalculatorData;
	using Core.Sys;
	using EvalHandler = Core.Sys.EvalHandler;
	using Evaluator = Core.Sys.Evaluator;
	using EvalTypeHolder = Core.Sys.EvalTypeHolder;
	using EvaluatorErrorException = Core.Sys.EvaluatorErrorException;
	using EvaluatorFlags = Core.Sys.EvaluatorFlags;
	using Dim = Core.Data.Dim;
	using Jalterel.Core.Project;
	using Jalterel.Core.Project.Busi;
	using Jalterel.Core.Project.Calculations;
	using Ixrerio;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data.Forms;
	using Ixrerio.Data.ProjPLShared;
	using global::Xm8Operations;

	public class CalculatorModel {
		private const string AbsoluteValue = "ABS";
		private const string SquareRootValue = "SQR";
		private readonly List<int> _selectedGroups;
		private readonly bool _isAddMode;
		private readonly TransferItemDoc _transferItem;
		private readonly IXm8EstimateOperations _xm8EstOps;
		private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
		private readonly ISketchOperations _sketchOperations;
		private readonly EvalHandler _handler;


		public Action<string> SaveCalc { get; set; }

		public string Expression { get; set; }

		public bool IsMetric {
			get { return _xm8ItemEntryOps.IsMetric; }
		}


		public CalculatorModel(
				IXm8ItemEntryOperations xm8ItemEntryOps,
				IXm8EstimateOperations xm8EstOps,
				ISketchOperations sketchOperations,
				TransferItemDoc transferItem,
				bool isAddMode,
				List<int> selectedGroups) {
			// The ops objects and the item are always required, but selectedGroups is required
			// only in add mode. sketchOperations is not checked here.
			if (xm8ItemEntryOps == null || xm8EstOps == null || transferItem == null || (isAddMode && selectedGroups == null)) {
				throw new ArgumentNullException("One of the arguments is unexpectedly null");
			}

			_xm8ItemEntryOps = xm8ItemEntryOps;
			_xm8EstOps = xm8EstOps;
			_sketchOperations = sketchOperations;
			_transferItem = transferItem;
			_isAddMode = isAddMode;
			_selectedGroups = selectedGroups;

			Expression = string.Empty;

			_handler = new CalculatorEvalHandler(xm8ItemEntryOps, transferItem.RefItemID, _isAddMode, _transferItem.RefGrpID);
		}




		public List<CalculatorVarButton> GetCalculatorVarButtons() {
			List<CalculatorVarButton> calculatorVarButtons = new List<CalculatorVarButton>();
			foreach (VarButton varButton in this.GetCalculatorVariableButtons()) {
				// Each button keeps both its raw name and the name translated by CalcToDisplay for
				// display.
				CalculatorVarButton calculatorVarButton = new CalculatorVarButton(_xm8EstOps.CalcToDisplay(varButton.Name), varButton.Name, varButton.ToolTip, varButton.Type);
				calculatorVarButtons.Add(calculatorVarButton);
			}

			return calculatorVarButtons;
		}

		internal VarButtons GetCalculatorVariableButtons() {
			// In edit mode only the item's own group decides which buttons appear; in add mode
			// every selected group counts.
			List<int> selectedGroupIds = _isAddMode ? _selectedGroups : new int[] { _transferItem.RefGrpID }.ToList();

			bool containsRoom = false;
			bool containsRoof = false;
			bool containsLevel = false;		//Notice - not all estimates contain a level! Can go into Room sketch.

			// Each group counts toward at most one kind, tested as room first, then roof, then
			// level. The loop stops early once all three kinds are found; for example, a room
			// group and a roof group yield only Room and Roof buttons.
			foreach (int groupId in selectedGroupIds) {
				if (_sketchOperations.IsRoom(groupId, _isAddMode)) containsRoom = true;
				else if (_sketchOperations.IsRoof(groupId, _isAddMode)) containsRoof = true;
				else if (_sketchOperations.IsLevel(groupId, _isAddMode)) containsLevel = true;

				if (containsRoom && containsRoof && containsLevel) break;
			}

			VarButtons varButtons = new VarButtons();
			// The candidate buttons depend on metric units and on whether LWOS is available. A
			// button is kept only when its type matches a group kind found above, so buttons of
			// any other type are dropped.
			foreach (VarButton button in Calculator.GetVarButtons(_xm8ItemEntryOps.IsMetric, _xm8EstOps.IsAvailable(AvailableEnum.LWOS))) {
				if ((containsRoom && button.Type == ButtonType.Room)
					|| (containsRoof && button.Type == ButtonType.Roof)
					|| (containsLevel && button.Type == ButtonType.Level)) {
					varButtons.Add(button);
				}
			}
			return varButtons;
		}

		public void AbsoluteValueButtonPressed() {
			string result = _xm8EstOps.CalcToDisplay(AbsoluteValue);
			// Appends the translated function name and an opening parenthesis; closing it is left
			// to whoever edits Expression next.
			this.Expression += result + "(";
		}

		public void SquareRootButtonPressed() {
			string result = _xm8EstOps.CalcToDisplay(SquareRootValue);
			this.Expression += result + "(";
		}

		public CalculatorResult Evaluate() {
			return Evaluate(this.Expression);
		}

		public void Save() {
			if (this.SaveCalc != null) {
				this.SaveCalc(this.Expression);
			}
		}




		private CalculatorResult Evaluate(string expr) {
			// A null or empty expression counts as success, with no text and no value.
			if (string.IsNullOrEmpty(expr)) return new CalculatorResult(null, null, true);

			expr = SysConvert.RemoveCurrencies(expr);

			bool returnValue;
			string resultText;
			object result;
			try {
				// The text is upper-cased and translated from display form to calculation form,
				// then computed using the translator's culture.
				var obj = Evaluator.Calculate(this.GetCalcFromDisplay(expr.ToUpper()), _handler, _xm8EstOps.Translator.Culture);
				// An EvalTypeHolder result is shown as empty text rather than through ToString.
				resultText = (obj is EvalTypeHolder) ? string.Empty : obj.ToString();
				result = obj;
				returnValue = true;
			} catch (EvaluatorErrorException exception) {
				resultText = exception.ErrorString;
				result = null;
				returnValue = false;
			}
			return new CalculatorResult(resultText, result, returnValue);
		}

		private string GetCalcFromDisplay(string expression) {
			expression = _xm8EstOps.Translator.CalcFromDisplay(expression);
			return expression;
		}




		class CalculatorEvalHandler : EvalHandler {
			private IXm8ItemEntryOperations _xm8ItemEntryOps;
			private bool _isAdd;
			private int _groupId;

			internal CalculatorEvalHandler(
					IXm8ItemEntryOperations xm8ItemEntryOps, 
					int refItemId, 
					bool isAdd, 
					int groupId)
				// Core.Sys's evaluator always reports errors and asks EvalVar for variables; a metric
				// estimate reads no feet-inches, as the estimate's own handler (EvalEstDataHandler) does.
				: base(xm8ItemEntryOps.IsMetric ? EvaluatorFlags.NoFeetInches : EvaluatorFlags.NoFlags) {
				_xm8ItemEntryOps = xm8ItemEntryOps;
				_isAdd = isAdd;
				_groupId = groupId;
			}

			public override bool EvalVar(string var, out object result) {
				result = 0.0;
				object obj;

				// In add mode the first entry of EstItemsGroupMarks supplies the group, not the
				// stored group id.
				int group = _isAdd ? _xm8ItemEntryOps.EDPL.ED.EstItemsGroupMarks[0] : _groupId;
				if (_xm8ItemEntryOps.GetVariableValueForGroup(group, 0, var, out obj)) {
					var dbl = System.Convert.ToDouble(obj);
					result = dbl;
					return true;
				}

				// An unresolved name starting with SH is retried as HH with the same suffix, so
				// "SHW" becomes "HHW". That retry runs the whole lookup again, including the
				// legal-variable fallback below.
				if (var.Length >= 2 && string.Compare(var.Substring(0, 2), "SH", StringComparison.OrdinalIgnoreCase) == 0) {
					var hhVar = "HH" + var.Substring(2);
					return EvalVar(hhVar, out result);
				}

				// A legal dimension variable with no value in the group evaluates to 0 rather than
				// an error. Any other unknown name returns false, leaving result at 0.0.
				if (Dim.IsLegalVariable(var)) {
					result = 0.0;
					return true;
				}
				return false;
			}
		}
	}




	/// <summary>
	/// Holds one evaluation outcome; its values are set only by the constructor.
	/// </summary>
	public class CalculatorResult {
		public string ResultText { get; private set; }

		public object Result { get; private set; }

		public bool Success { get; private set; }




		public CalculatorResult(string resultText, object result, bool success) {
			ResultText = resultText;
			Result = result;
			Success = success;
		}
	}

	public class CalculatorVarButton {
		public string TranslatedName { get; private set; }
		public string Name { get; private set; }
		public string ToolTip { get; private set; }
		public ButtonType Type { get; private set; }




		public CalculatorVarButton(string translatedName, string name, string toolTip, ButtonType type) {
			TranslatedName = translatedName;
			Name = name;
			ToolTip = toolTip;
			Type = type;
		}
	}
}
