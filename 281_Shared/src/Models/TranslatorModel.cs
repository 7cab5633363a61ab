/*
 * Forwards each display/real-value conversion to the Translator held by the given IXm8State. The
 * Translator is read fresh on every call. The item code, item description and sales-tax methods
 * also pass IsPricelistNonEnglishBased, so set it before calling them. The unit methods always
 * pass false, and the coverage, calc, activity and reference methods take no such flag.
 */
using Core.Sys;
using Core.Sys.NoRes;
using System.Runtime.CompilerServices;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
	public class TranslatorModel
	{
		public TranslatorModel (Ixrerio.Interface.ITables.IXm8State xm8state)
		{
			Xm8State = xm8state;
		}

		/// <summary>
		/// Private state, set once by the constructor and used by every conversion.
		/// </summary>
		IXm8State Xm8State {get;set;}

		/// <summary>
		/// Defaults to false and is only read by the item and sales-tax conversions.
		/// </summary>
		public bool IsPricelistNonEnglishBased {get;set;}

		/// <summary>
		/// Returns whatever Translator the state holds at the moment of the call.
		/// </summary>
		public Translator Translator { get { return Xm8State.Translator; } }

		public string CoverageDescToDisplay(string coverageName)
		{
			return Xm8State.Translator.CoverageDescToDisplay(coverageName);
		}
			
		public string CoverageDescFromDisplay(string displayName)
		{
			return Xm8State.Translator.CoverageDescFromDisplay(displayName);
		}

		public string ItemCodeToDisplay(string realItemCode)
		{
			return Xm8State.Translator.ItemCodeToDisplay(realItemCode, IsPricelistNonEnglishBased);
		}

		public string ItemDescToDisplay(string realCat, string realSel, string realDesc)
		{
			return Xm8State.Translator.ItemDescToDisplay(realCat, realSel, realDesc, IsPricelistNonEnglishBased);
		}

		public string ItemDescFromDisplay(string realCat, string realSel, string displayDesc)
		{
			return Xm8State.Translator.ItemDescFromDisplay(realCat, realSel, displayDesc, IsPricelistNonEnglishBased);
		}

		public string CalcFromDisplay(string displayCalc)
		{
			return Xm8State.Translator.CalcFromDisplay(displayCalc);
		}

		public string CalcToDisplay(string displayCalc)
		{
			return Xm8State.Translator.CalcToDisplay(displayCalc);
		}

		public string ActCodeToDisplay(string realAct)
		{
			return Xm8State.Translator.ActCodeToDisplay(realAct);
		}

		public string ActDescToDisplay([NotNull] string realAct, string realDesc)
		{
			return Xm8State.Translator.ActDescToDisplay(realAct, realDesc);
		}

		public string ReferenceSearchDescToDisplay(string realDesc)
		{
			return Xm8State.Translator.ReferenceSearchDescToDisplay(realDesc);
		}


		public string UnitCodeToDisplay(string realCode)
		{
			// Passes false no matter what IsPricelistNonEnglishBased is set to.
			return Xm8State.Translator.UnitCodeToDisplay(realCode, false);
		}

		public string UnitDescToDisplay(string realCode, string realDesc)
		{
			return Xm8State.Translator.UnitDescToDisplay(realCode, realDesc, false);
		}

		public string SalesTaxDescToDisplay(string realDesc)
		{
			return Xm8State.Translator.SalesTaxDescToDisplay(realDesc, IsPricelistNonEnglishBased);
		}
	}
}
