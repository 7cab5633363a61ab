/*
 * Carries the details of a code clash as an exception: the code already in use, the code that was
 * wanted, a proposed alternative, which kind of record clashed, and an optional div string. Every
 * value stays writable after construction, so a handler can adjust it before rethrowing.
 */
namespace Ixrerio.Data.PLDoc
{
	using System;
	using Core.Sys;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class DuplicateException : Exception
	{
		
		private string _oldCode;
		private string _newCode;
		private string _alternativeCode;
		private DuplicateException.DuplicateType _type;
		private string _div;

		/// <summary>
		/// Passes an empty string as div, so this overload never leaves Div null.
		/// </summary>
		public DuplicateException(string oldCode, string newCode, string alternativeCode,DuplicateException.DuplicateType type)
			: this(oldCode, newCode, alternativeCode, type, "")
		{
		}
		/// <summary>
		/// No message is handed to the base Exception, so callers read the clash from these
		/// properties.
		/// </summary>
		public DuplicateException(string oldCode,string newCode,string alternativeCode,DuplicateException.DuplicateType type,string div)
		{
			_oldCode = oldCode;
			_newCode = newCode;
			_alternativeCode = alternativeCode;
			_type = type;
			_div = div;
		}

		public string OldCode
		{
			set
			{
				_oldCode = value;
			}
			get
			{
				return _oldCode;
			}
		}
		public string NewCode
		{
			set
			{
				_newCode = value;
			}
			get
			{
				return _newCode;
			}
		}

		public string Div
		{
			set
			{
				_div = value;
			}
			get
			{
				return _div;
			}
		}

		public string AlternativeCode
		{
			set
			{
				_alternativeCode = value;
			}
			get
			{
				return _alternativeCode;
			}
		}

		public DuplicateException.DuplicateType Type
		{
			set
			{
				_type = value;
			}
			get
			{
				return _type;
			}
		}

		public enum DuplicateType
		{
			Header = 0,
			Item = 1,
			Category = 2,
			/// <summary>
			/// The unnumbered members continue from Category, so Component is 3 and LaborMinGroup
			/// is 12.
			/// </summary>
			Component,
			SupportingEvent,
			BurdenTax,
			Jurisdiction,
			SalesTax,
			SalesTaxItemList,
			TaxableDefaults,
			Exception,
			ExceptionItem,
			LaborMinGroup

		}
	}

}
