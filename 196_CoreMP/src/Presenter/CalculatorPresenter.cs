/*
 * Presenter that connects a CalculatorModel to a calculator view. The model's own events are
 * relayed to the view through this class's events, and the view supplies the typed expression back
 * through the GetExpression delegate when the expression is synced or evaluated. The model's
 * PropertyChanged notifications are forwarded through OnChange. Pressing the formula button opens
 * a child formula-list presenter. If that list is closed with a result and a non-empty formula,
 * the expression is replaced and FormulaSelected is raised.
 */
namespace Core.MP.Presenter
{
    using System;
    using System.Collections.Generic;
    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;

    public class CalculatorPresenter : Presenter<CalculatorModel>
    {
        #region Delegates

        public delegate void DisplayTextDelegate(string str);

        public delegate string GetExpressionDelegate();

        public delegate void RepaintButtonsDelegate(CalculatorData.VarButtons varButtons);

        public delegate void SetCursorPosDelegate(int offset);

        public delegate void SetFunctionsDelegate(List<string> functions);

        public delegate void SetMaxExpressionLengthDelegate(int maxLength);

        public delegate void ShowFormulaListDelegate(CalculatorFormulaListPresnter calculatorFormulaListPresnter);

        public delegate void VisibilityDelegate(bool visibility);

        public event VisibilityDelegate SetFieldsBasedOnTheEvalFlags;

        public event RepaintButtonsDelegate RepaintButtons;

        public event VisibilityDelegate SetFormulaButtonVisibility;

        public event SetFunctionsDelegate SetFunctions;

        public event ShowFormulaListDelegate ShowFormulaList;

        public event DisplayTextDelegate AppendExpression;

        public event EventHandler BspButtonClicked;

        public event EventHandler DeleteButtonClicked;

        public event SetCursorPosDelegate SetCursorPosition;

        public event EventHandler FormulaSelected;

        #endregion

        #region Constructors

        public CalculatorPresenter(CalculatorModel model)
            : base(model)
        {
            // Subscribing here, inside the constructor, means model events raised after
            // construction reach the view events. Initialized then pushes the starting state once.
            this.InitializeEvents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// A plain delegate field, not an event. It is only called from the MaxExpressionLength
        /// setter, and nothing is called if it is null.
        /// </summary>
        public SetMaxExpressionLengthDelegate SetMaxExpressionLength;

        /// <summary>
        /// The view sets this to return its current text. UpdateExpression copies that value into
        /// the model's Expression. If no delegate is set, the model keeps its existing expression.
        /// </summary>
        public GetExpressionDelegate GetExpression;

        private CalculatorFormulaListPresnter _calcFormulaListPres;

        #region | Model |

        public string Expression
        {
            get => this._model.Expression;
            set => this._model.Expression = value;
        }

        public string ResultText
        {
            get => this._model.ResultText;
            set => this._model.ResultText = value;
        }

        /// <summary>
        /// Kept in this presenter rather than in the model. Writing the property stores the value
        /// and then pushes it to the view.
        /// </summary>
        int _maxExpressionLength;

        public int MaxExpressionLength
        {
            get => this._maxExpressionLength;
            set
            {
                this._maxExpressionLength = value;
                this.SetMaxExpressionLength?.Invoke(this._maxExpressionLength);
            }
        }

        [NotNull]
        public List<string> StandardFunction => this._model.StandardFunction;

        [NotNull]
        public EvalHandler Handler => this._model.Handler;

        public CalculatorData.VarButtons VarButtons => this._model.VarButtons;

        public EvaluatorFlags EvalFlags => this._model.EvalFlags;

        public CalculatorData.Formulas Formulas => this._model.Formulas;

        public bool NoParensOnFunctions => this._model.NoParensOnFunctions;

        #endregion

        #endregion

        #region Overides

        /// <summary>
        /// Calls the relay handlers directly with null sender and args, which they ignore. The view
        /// gets formula-button visibility and var buttons before any model event fires.
        /// </summary>
        public override void Initialized()
        {
            this._model_SetFormulaButtonVisibility(null, null);
            this._model_RepaintButtons(null, null);
        }

        #endregion

        private void InitializeEvents()
        {
            this._model.SetFieldsBasedOnTheEvalFlags += this._model_SetFieldsBasedOnTheEvalFlags;
            this._model.RepaintButtons += this._model_RepaintButtons;
            this._model.SetFormulaButtonVisibility += this._model_SetFormulaButtonVisibility;
            this._model.SetFunctions += this._model_SetFunctions;
            this._model.PropertyChanged += this.ModelPropertyChanged;
        }

        private void FormulaListClosed(string formula)
        {
            if (!string.IsNullOrEmpty(formula))
            {
                // A chosen formula "Area" becomes the expression "Area:". An empty or null formula
                // leaves the expression unchanged and raises nothing.
                this.Expression = formula + ":";
                this.FormulaSelected?.Invoke(null, EventArgs.Empty);
            }
        }

        private void ModelPropertyChanged(string propertyName)
        {
            this.OnChange(propertyName);
        }

        /// <summary>
        /// The model does the evaluation. RunValidation runs whether it succeeded or failed, and
        /// the model's success flag is returned.
        /// </summary>
        public bool Evaluate()
        {
            var result = this._model.Evaluate();

            this.RunValidation();

            return result;
        }

        public void FormulaButtonPressed()
        {
            // Builds a new list presenter and model over the model's current Formulas on every
            // press. Only the newest one is stored in the field.
            this._calcFormulaListPres = new CalculatorFormulaListPresnter(new CalculatorFormulaListModel(this._model.Formulas));
            this._calcFormulaListPres.CalcFormulaListClosed += this._calcFormulaListPres_CalcFormulaListClosed;
            this.ShowFormulaList?.Invoke(this._calcFormulaListPres);
        }

        public void UpdateExpression()
        {
            var calc = this.GetExpression;
            if (calc != null)
            {
                this._model.Expression = calc();
            }
        }

        /// <summary>
        /// Syncs the view's text into the model before evaluating, so the evaluation uses what is
        /// currently shown.
        /// </summary>
        public void EqualButtonPressed()
        {
            this.UpdateExpression();
            this.Evaluate();
        }

        /// <summary>
        /// With parentheses enabled, "sin" is sent as "sin()" with cursor offset -1. With
        /// NoParensOnFunctions, the bare name is sent with offset 0.
        /// </summary>
        public void FunctionButtonClicked(string text)
        {
            var setCursorPos = 0;
            if (!this.NoParensOnFunctions)
            {
                text += "()";
                setCursorPos = -1;
            }

            this.AppendExpression?.Invoke(text);
            this.SetCursorPosition?.Invoke(setCursorPos);
        }

        public void BackSpaceButtonClicked(object sender, EventArgs e)
        {
            this.BspButtonClicked?.Invoke(sender, e);
        }

        public void ButtonClicked(string buttonContent)
        {
            this.AppendExpression?.Invoke(buttonContent);
        }

        /// <summary>
        /// Clears both the expression and the result, then revalidates, so validation sees the
        /// empty state.
        /// </summary>
        public void ClearButtonClicked()
        {
            this.Expression = string.Empty;
            this.ResultText = string.Empty;

            this.RunValidation();
        }

        public void DeleteButtonPressed()
        {
            this.DeleteButtonClicked?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// A false dialog result discards the formula even if one was given.
        /// </summary>
        private void _calcFormulaListPres_CalcFormulaListClosed(bool dialogResult, string formula)
        {
            if (dialogResult)
            {
                this.FormulaListClosed(formula);
            }
        }

        private void _model_SetFunctions(object sender, EventArgs e)
        {
            this.SetFunctions?.Invoke(this.StandardFunction);
        }

        private void _model_SetFieldsBasedOnTheEvalFlags(object sender, EventArgs e)
        {
            // Var buttons are visible when bit 8 of the EvalFlags is not set.
            var isVisibleVarButton = ((int)this._model.EvalFlags & 8) <= 0;
            // The value 8 is masked out of the flags, so other flags are ignored. Flags 12 give 8,
            // which sends false; flags 4 give 0, which sends true.
            this.SetFieldsBasedOnTheEvalFlags?.Invoke(isVisibleVarButton);
        }

        private void _model_RepaintButtons(object sender, EventArgs e)
        {
            this.RepaintButtons?.Invoke(this.VarButtons);
        }

        private void _model_SetFormulaButtonVisibility(object sender, EventArgs e)
        {
            // The formula button is shown only when the model has a non-null Formulas collection.
            this.SetFormulaButtonVisibility?.Invoke(this.Formulas != null);
        }

        [NotNull]
        public static string GetCalcFromDisplay([NotNull] string expression)
        {
            return CalculatorModel.GetCalcFromDisplay(expression);
        }

        public ValidationResults ValidateResult(string resultText)
        {
            return this._model.ValidateResult(resultText);
        }
    }
}
