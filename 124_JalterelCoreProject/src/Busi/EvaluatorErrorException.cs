/*
 * Wraps an EvaluatorError code, plus optional extra text, in an exception so evaluator failures
 * can be thrown and later turned into a readable message. ErrorString maps the code to a resource
 * string and appends the info text after a colon. GetCultureErrorString does the same lookup while
 * the current thread's UI culture is switched, then puts the old culture back.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public class EvaluatorErrorException : System.Exception
    {
        private readonly EvaluatorError _error;
        /// <summary>
        /// Starts empty, so an exception built with only an error code reports no extra info.
        /// </summary>
        private readonly string _info = "";

        //------------------------------------------------------------
        public EvaluatorErrorException(EvaluatorError error)
        {
            _error = error;
        }

        //------------------------------------------------------------
        public EvaluatorErrorException(EvaluatorError error, string info)
        {
            _error = error;
            _info = info;
        }

        //------------------------------------------------------------
        public EvaluatorError Error
        {
            get { return _error; }
        }

        public string Info
        {
            get { return _info; }
        }

        //------------------------------------------------------------
        public string ErrorString
        {
            get
            {
                string result;

                // Each known code selects one resource string. The lookup happens when the
                // property is read, and GetCultureErrorString relies on that timing when it
                // changes the culture first.
                switch (_error)
                {
                    case EvaluatorError.DivideBy0:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_DIVIDE_BY_0;
                        break;

                    case EvaluatorError.IllegalEndOperator:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_ILLEGAL_END_OPERATOR;
                        break;

                    case EvaluatorError.IllegalNumber:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_ILLEGAL_NUMBER;
                        break;

                    case EvaluatorError.IllegalOperator:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_ILLEGAL_OPERATOR;
                        break;

                    case EvaluatorError.IllegalType:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_ILLEGAL_TYPE;
                        break;

                    case EvaluatorError.ImpliedMultiplyNotAllowed:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED;
                        break;

                    case EvaluatorError.MissingLeftParen:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_MISSING_LEFT_PAREN;
                        break;

                    case EvaluatorError.MissingOperator:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_MISSING_OPERATOR;
                        break;

                    case EvaluatorError.MissingQuote:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_MISSING_QUOTE;
                        break;

                    case EvaluatorError.MissingRightParen:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_MISSING_RIGHT_PAREN;
                        break;

                    case EvaluatorError.NegativeSquareRoot:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_NEGATIVE_SQUARE_ROOT;
                        break;

                    case EvaluatorError.UndefinedVar:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_UNDEFINED_VARIABLE;
                        break;

                    case EvaluatorError.UnknownOperator:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_UNKNOWN_OPERATOR;
                        break;

                    case EvaluatorError.WrongNumParams:
                        result = Jalterel.Core.ResourceStrings.General.RS.EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION;
                        break;

                    // An unlisted code returns an empty string at once, so any Info text is
                    // dropped as well.
                    default:
                        return "";
                }

                // For example, DivideBy0 with info "x / y" yields the divide-by-zero text followed
                // by ": x / y". With empty info, no colon is added.
                if (Info.Length > 0)
                    result += ": " + Info;

                return result;
            }
        }

        /// <summary>
        /// Returns ErrorString, read under the given culture.
        /// </summary>
        public string GetCultureErrorString(string culture)
        {
            // The whole thread sees the new UI culture until the finally block restores the saved
            // one. The finally block also runs if the lookup throws, so the thread is never left
            // on the temporary culture.
            var previousCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
            try
            {
                return ErrorString;
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = previousCulture;
            }
        }
    }
}
