/*
 * Wraps an evaluator error code, plus optional detail text, as an exception that can turn the code
 * into a localized message on demand. ErrorString maps each known code to a resource string from
 * RS and appends the detail after a colon. GetCultureErrorString switches the thread's UI culture
 * around that same lookup, so the resource text comes out in the requested language.
 */
using System;
using Sketch.Data;
using Sketch.Data.Res;

namespace Sketch.Busi.Data{
	internal class SktEvaluatorErrorException:Exception
	{
		private readonly SktEvaluatorError _error;
		/// <summary>
		/// Empty by default, so with the one-argument constructor ErrorString appends no suffix.
		/// </summary>
		private readonly string _info = "";

		public SktEvaluatorErrorException(SktEvaluatorError error)
		{
			_error = error;
		}

		public SktEvaluatorErrorException(SktEvaluatorError error,string info)
		{
			_error = error;
			_info = info;
		}

		public SktEvaluatorError Error 
		{
			get {return _error;}
		}

		public string Info
		{
			get {return _info;}
		}

		public string ErrorString
		{
			get
			{
				string errorString;
				switch (_error)
				{
					case SktEvaluatorError.DivideBy0:
						errorString = RS.EVAL_DIVIDE_BY_0;
						break;
					case SktEvaluatorError.IllegalEndOperator:
						errorString = RS.EVAL_ILLEGAL_END_OPERATOR;
						break;
					case SktEvaluatorError.IllegalNumber:
						errorString = RS.EVAL_ILLEGAL_NUMBER;
						break;
					case SktEvaluatorError.IllegalOperator:
						errorString = RS.EVAL_ILLEGAL_OPERATOR;
						break;
					case SktEvaluatorError.IllegalType:
						errorString = RS.EVAL_ILLEGAL_TYPE;
						break;
					case SktEvaluatorError.ImpliedMultiplyNotAllowed:
						errorString = RS.EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED;
						break;
					case SktEvaluatorError.MissingLeftParen:
						errorString = RS.EVAL_MISSING_LEFT_PAREN;
						break;
					case SktEvaluatorError.MissingOperator:
						errorString = RS.EVAL_MISSING_OPERATOR;
						break;
					case SktEvaluatorError.MissingQuote:
						errorString = RS.EVAL_MISSING_QUOTE;
						break;
					case SktEvaluatorError.MissingRightParen:
						errorString = RS.EVAL_MISSING_RIGHT_PAREN;
						break;
					case SktEvaluatorError.NegativeSquareRoot:
						errorString = RS.EVAL_NEGATIVE_SQUARE_ROOT;
						break;
					case SktEvaluatorError.UndefinedVar:
						errorString = RS.EVAL_UNDEFINED_VARIABLE;
						break;
					case SktEvaluatorError.UnknownOperator:
						errorString = RS.EVAL_UNKNOWN_OPERATOR;
						break;
					case SktEvaluatorError.WrongNumParams:
						errorString = RS.EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION;
						break;
					// A code with no mapping returns an empty string straight away, so any Info
					// text is dropped as well.
					default:
						return "";
				}	
				// Example: DivideBy0 with info "x / y" gives the divide-by-zero resource text
				// followed by ": x / y".
				if (Info.Length > 0)
					errorString += ": " + Info;
				return errorString;
			}
		}

		/// <summary>
		/// ErrorString read with the thread's UI culture set to the given culture for the duration.
		/// </summary>
		public string GetCultureErrorString(string culture)
		{
			var previousCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			// CultureInfo's constructor throws for an unknown culture name; because that happens
			// before the try, the thread culture is left unchanged.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
			try
			{
				return ErrorString;
			}
			finally
			{
				// Restores the caller's culture even when the lookup throws, so the switch never
				// outlives this call.
				System.Threading.Thread.CurrentThread.CurrentUICulture = previousCulture;
			}
		}
	}
}
