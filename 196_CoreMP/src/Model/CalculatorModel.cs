/*
 * Keeps the state behind a calculator view and evaluates its expression. Most setters raise their
 * own event or PropertyChanged so the view can refresh. Evaluate takes Expression and passes it
 * through SysConvert.RemoveCurrencies and GetCalcFromDisplay. It then hands the result to
 * Evaluator.Calculate with Handler and stores the outcome in Result and ResultText. ValidateResult
 * reads only those two values, so it reflects the last Evaluate call.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using static Core.Data.CalculatorData;
using Core.Sys;
using Core.Data.Res;

namespace Core.MP.Model
{
    public class CalculatorModel : IModel
    {
#region - - -  Fields  - - - - - - - - - - - - - - - - - -
        public static readonly char[] IGNORE_CHARS = new char[] {
                                                              '$',
                                                              '£',
                                                              '€'
                                                          };
        private VarButtons _varButtons;
        private Formulas _formulas;
        private EvaluatorFlags _evalFlags;
        private EvalHandler _handler;

        /// <summary>
        /// Starts with five function names. Replacing the whole list through StandardFunction
        /// raises SetFunctions, but changing items in the existing list raises nothing.
        /// </summary>
        [NotNull]
        private List<string> _standardFunction = new List<string> {"SQR", "RND", "INT", "ABS", "RUP"};

        public delegate void OnChangedDelegate(string propertyName);
#endregion  - - - Fields - - - - - - - - - - - - - - - - - -

#region - - -  Observables  - - - - - - - - - - - - - - - - - -
        public event OnChangedDelegate/*?*/ PropertyChanged;
        public event EventHandler SetFieldsBasedOnTheEvalFlags;
        public event EventHandler RepaintButtons;
        public event EventHandler SetFunctions;
        public event EventHandler SetFormulaButtonVisibility;
        public event Action<string> ExpressionChanded;
#endregion  - - - Observables - - - - - - - - - - - - - - - - - -

#region - - - -  CTOR and Props.  - - - - - - - - - - - - - - - - - - - - - - - - - - -
        string _expression = string.Empty;
        public string Expression
        {
            get => _expression;
            // There is no equality check, so assigning the same text still raises
            // ExpressionChanded and then PropertyChanged, in that order.
            set
            {
                _expression = value;
                ExpressionChanded?.Invoke(_expression);
                OnChange(nameof(Expression));
            }
        }

        /// <summary>
        /// Holds the calculated object on success and null after an evaluator error. ValidateResult
        /// treats any non-null value as valid.
        /// </summary>
        public Object Result { get; set; }

        private string /*?*/ _resultText;
        internal string /*?*/ ResultText
        {
            get => _resultText;
            set
            {
                _resultText = value;
                OnChange(nameof(ResultText));
			}
        }

        [NotNull]
        public List<string> StandardFunction
        {
            get => _standardFunction;
            set
            {
                _standardFunction = value;
                SetFunctions?.Invoke(null, EventArgs.Empty);
            }
        }

        public VarButtons VarButtons
        {
            get => _varButtons;
            // A null value is ignored and the old buttons are kept, yet RepaintButtons still
            // fires.
            set
            {
                if (value != null)
                {
                    _varButtons = value;
                }

                RepaintButtons?.Invoke(null, EventArgs.Empty);
            }
        }

        public Formulas Formulas
        {
            get => _formulas;
            set
            {
                _formulas = value;
                SetFormulaButtonVisibility?.Invoke(null, EventArgs.Empty);
            }
        }

        public EvaluatorFlags EvalFlags
        {
            get => _evalFlags;
            set
            {
                _evalFlags = value;
                SetFieldsBasedOnTheEvalFlags?.Invoke(null, EventArgs.Empty);
            }
        }

        [NotNull]
        public EvalHandler Handler
        {
            // Created on first read from the EvalFlags current at that moment. Later EvalFlags
            // assignments do not rebuild an existing handler.
            get {
				if (_handler == null)
				{
					_handler = new EvalHandler(EvalFlags);
				}
				return _handler;
			}
            set
            {
                // The value must not be null, since its Flags are read right away. Copying them
                // into EvalFlags raises SetFieldsBasedOnTheEvalFlags.
                _handler = value;
                EvalFlags = _handler.Flags;
            }
        }

        public bool NoParensOnFunctions { get; set; }
#endregion  - - - - CTOR and Props. - - - - - - - - - - - - - - - - - - - - - - - - - - -
        private void OnChange(string/*!*/ propName)
        {
            PropertyChanged?.Invoke(propName);
        }
#region - - -  Methods  - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        public bool Evaluate()
        {
			return Evaluate(Expression);
		}

		bool Evaluate(string expr)
        {
            // Null or empty input returns false and leaves Result and ResultText as the previous
            // call left them.
            if (string.IsNullOrEmpty(expr))
            {
                return false;
            }

            expr = SysConvert.RemoveCurrencies(expr);

            try
            {
                var handler = Handler;
                
                var calcExpr = GetCalcFromDisplay(expr);
                object result = Evaluator.Calculate(calcExpr, handler);
                // An EvalTypeHolder result is not shown as text. The view gets RS.VALID_EXPRESSION
                // instead, while Result still holds the object.
                if (result is EvalTypeHolder)
                {
                    ResultText = RS.VALID_EXPRESSION;
                }
                else
                {
                    ResultText = result.ToString();
                }
                Result = result;
                
                return true;
            }
            catch (EvaluatorErrorException ex)
            {
                // Only evaluator errors are caught here. The message becomes ResultText and Result
                // is cleared, so ValidateResult reports Invalid; other exceptions reach the
                // caller.
                ResultText = ex.ErrorString;
                Result = null;
                return false;
            }
        }

		[NotNull]
		public static string /*!*/GetCalcFromDisplay([NotNull] string expression) // swap out any decimal separators
		{
			// When a language hook is installed, it does the whole conversion and its return value
			// is used. Otherwise the delimiters are swapped in place through the ref parameter.
			if (SysLang.ReplaceDataSetLanguage != null)
			{
				return (string)SysLang.ReplaceDataSetLanguage(SysLang.CoreUIDataPiece.CalcFromDisplay, Cultures.Current, expression);
			}
			else
			{
				Evaluator.SwapFromCultureDelimiters(Cultures.CurrentInfo, ref expression);
				return expression;
			}
		}

		#endregion - - - Methods - - - - - - - - - - - - - - - - - - - - - - - - - -

#region - - -  Validation  - - - - - - - - - - - - - - - - - - - - - - - - - -
        internal ValidationResults ValidateResult(string resultText)
        {
            // Example: before any evaluation both values are null, so the result is Valid. After a
            // failed Evaluate, Result is null and ResultText holds the error, so Invalid carries
            // that text.
            if (Result != null || string.IsNullOrEmpty(ResultText))
            {
                return ValidationResults.Valid;
            }
            else
            {
                return ValidationResults.Invalid(ResultText);
            }
        }
#endregion  - - - Validation - - - - - - - - - - - - - - - - - - - - - - - - - -
    }
}
