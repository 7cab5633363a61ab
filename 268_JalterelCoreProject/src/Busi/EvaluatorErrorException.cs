using Jalterel.Core.ResourceStrings.General;

namespace Jalterel.Core.Project.Busi
{
	/// <summary>
	/// This class holds the errors that can be encountered in the calculation.
	/// </summary>
	public class EvaluatorErrorException : System.Exception
	{
		/// <summary>
		/// Defaults to empty so ErrorString can test Info.Length when the one-argument constructor
		/// was used.
		/// </summary>
		private readonly EvaluatorError _error;
		private readonly string _info = "";

		/// <summary>
		/// The class constructor. Use this when not returning a detail "Info" supporting error message
		/// </summary>
		/// <param name="error">A members from <see cref="EvaluatorError">EvaluatorError</see> enumeration.</param>
		public EvaluatorErrorException(EvaluatorError error)
		{
			_error = error;
		}

		/// <summary>
		/// The class constructor. Use this when returning a detail "Info" supporting error message
		/// </summary>
		/// <param name="error">A members from <see cref="EvaluatorError">EvaluatorError</see> enumeration.</param>
		/// <param name="info">A detail "Info" supporting string</param>
		public EvaluatorErrorException(EvaluatorError error, string info)
		{
			_error = error;
			_info = info;
		}

		public string Info => _info;

		/// <summary>
		/// The error's description string.
		/// </summary>
		public string ErrorString
		{
			get
			{
				string ret;
				// Each known error maps to a localized resource string; any other value yields an
				// empty string with no Info appended.
				switch (_error)
				{
					case EvaluatorError.DivideBy0:
						ret = RS.EVAL_DIVIDE_BY_0;
						break;
					case EvaluatorError.IllegalEndOperator:
						ret = RS.EVAL_ILLEGAL_END_OPERATOR;
						break;
					case EvaluatorError.IllegalNumber:
						ret = RS.EVAL_ILLEGAL_NUMBER;
						break;
					case EvaluatorError.IllegalOperator:
						ret = RS.EVAL_ILLEGAL_OPERATOR;
						break;
					case EvaluatorError.IllegalType:
						ret = RS.EVAL_ILLEGAL_TYPE;
						break;
					case EvaluatorError.ImpliedMultiplyNotAllowed:
						ret = RS.EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED;
						break;
					case EvaluatorError.MissingLeftParen:
						ret = RS.EVAL_MISSING_LEFT_PAREN;
						break;
					case EvaluatorError.MissingOperator:
						ret = RS.EVAL_MISSING_OPERATOR;
						break;
					case EvaluatorError.MissingQuote:
						ret = RS.EVAL_MISSING_QUOTE;
						break;
					case EvaluatorError.MissingRightParen:
						ret = RS.EVAL_MISSING_RIGHT_PAREN;
						break;
					case EvaluatorError.NegativeSquareRoot:
						ret = RS.EVAL_NEGATIVE_SQUARE_ROOT;
						break;
					case EvaluatorError.UndefinedVar:
						ret = RS.EVAL_UNDEFINED_VARIABLE;
						break;
					case EvaluatorError.UnknownOperator:
						ret = RS.EVAL_UNKNOWN_OPERATOR;
						break;
					case EvaluatorError.WrongNumParams:
						ret = RS.EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION;
						break;
					default:
						return "";
				}

				// A null info passed to the two-argument constructor would throw here, so callers
				// should pass an empty string instead.
				if (Info.Length > 0)
					ret += ": " + Info;
				return ret;
			}
		}
	}
}
