/*
 * Carries an evaluator error code plus optional detail text, and turns them into a readable,
 * localized message. ErrorString maps each known code to a SysRS resource string and appends ": "
 * and Info when Info is not empty. GetCultureErrorString switches the calling thread's UI culture
 * for the duration of that lookup, then restores it. Neither constructor passes text to the base
 * Exception, so Message keeps its default and ErrorString is where the readable text comes from.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace Core.Sys
{
	public class EvaluatorErrorException : Exception
	{
		private readonly EvaluatorError _error;
		/// <summary>
		/// Starts as empty, so the one-argument constructor leaves Info with length zero and
		/// ErrorString adds no suffix.
		/// </summary>
		private readonly string _info = "";

		#region Constructor

		public EvaluatorErrorException(EvaluatorError error)
		{
			_error = error;
		}

		public EvaluatorErrorException(EvaluatorError error, string info)
		{
			_error = error;
			_info = info;
		}

		#endregion

		#region Properties

		public EvaluatorError Error
		{
			get { return _error; }
		}

		public string Info
		{
			get { return _info; }
		}

		/// <summary>
		/// Return a string that explains the error.
		/// </summary>
        public string ErrorString
        {
            get
            {
                string retVal;
                // For example, DivideBy0 with Info "x/y" gives the DivideBy0 resource text
                // followed by ": x/y".
                switch (_error)
                {
                    case EvaluatorError.DivideBy0: retVal = SysRS.EVAL_DIVIDE_BY_0; break;
                    case EvaluatorError.IllegalEndOperator: retVal = SysRS.EVAL_ILLEGAL_END_OPERATOR; break;
                    case EvaluatorError.IllegalNumber: retVal = SysRS.EVAL_ILLEGAL_NUMBER; break;
                    case EvaluatorError.IllegalOperator: retVal = SysRS.EVAL_ILLEGAL_OPERATOR; break;
                    case EvaluatorError.IllegalType: retVal = SysRS.EVAL_ILLEGAL_TYPE; break;
                    case EvaluatorError.ImpliedMultiplyNotAllowed: retVal = SysRS.EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED; break;
                    case EvaluatorError.MissingLeftParen: retVal = SysRS.EVAL_MISSING_LEFT_PAREN; break;
                    case EvaluatorError.MissingOperator: retVal = SysRS.EVAL_MISSING_OPERATOR; break;
                    case EvaluatorError.MissingQuote: retVal = SysRS.EVAL_MISSING_QUOTE; break;
                    case EvaluatorError.MissingRightParen: retVal = SysRS.EVAL_MISSING_RIGHT_PAREN; break;
                    case EvaluatorError.NegativeSquareRoot: retVal = SysRS.EVAL_NEGATIVE_SQUARE_ROOT; break;
                    case EvaluatorError.UndefinedVar: retVal = SysRS.EVAL_UNDEFINED_VARIABLE; break;
                    case EvaluatorError.UnknownOperator: retVal = SysRS.EVAL_UNKNOWN_OPERATOR; break;
                    case EvaluatorError.WrongNumParams: retVal = SysRS.EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION; break;
                    // A code with no case here returns empty text directly, without the Info
                    // suffix.
                    default:
                        return "";
                }
                if (Info.Length > 0)
                {
                    retVal += ": " + Info;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Get the error string.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public string GetCultureErrorString(string culture)
        {
            // Saved before switching so that the finally block can put it back; otherwise the
            // thread would keep the requested culture after this call.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentUICulture;
            // This sits outside the try: if building the culture throws, the thread's culture has
            // not yet changed and there is nothing to restore.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try
            {
                // ErrorString reads its resource texts under the current UI culture.
                return ErrorString;
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previousCulture;
            }
        }

		#endregion

	}
}
