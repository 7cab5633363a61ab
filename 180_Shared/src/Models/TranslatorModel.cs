/*
 * Passes display conversions for coverages, items, calculations, activities, references, units and
 * sales tax straight to the translator of the supplied state, reading it afresh on every call so a
 * translator replaced in the state is picked up. IsPricelistNonEnglishBased is its only state of
 * its own and is forwarded only to the item code, item description and sales tax conversions. Each
 * conversion method dereferences the state's translator directly, so the state must hold one
 * before any of them is called.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class TranslatorModel
    {
        public TranslatorModel(IXm8State xm8state)
        {
            this.Xm8State = xm8state;
        }
        private IXm8State Xm8State { get; set; }
        /// <summary>
        /// Defaults to false and is read on every call, so set it before converting item or sales
        /// tax text.
        /// </summary>
        public bool IsPricelistNonEnglishBased { get; set; }

        public Translator Translator { get => Xm8State.Translator; }

        public string CoverageDescToDisplay(string coverageName)
        {
            return this.Xm8State.Translator.CoverageDescToDisplay(coverageName);
        }

        public string CoverageDescFromDisplay(string displayName)
        {
            return this.Xm8State.Translator.CoverageDescFromDisplay(displayName);
        }

        public string ItemCodeToDisplay(string realItemCode)
        {
            return Xm8State.Translator.ItemCodeToDisplay(realItemCode, this.IsPricelistNonEnglishBased);
        }

        public string ItemDescToDisplay(string realCat, string realSel, string realDesc)
        {
            return Xm8State.Translator.ItemDescToDisplay(realCat, realSel, realDesc, this.IsPricelistNonEnglishBased);
        }

        public string ItemDescFromDisplay(string realCat, string realSel, string displayDesc)
        {
            return Xm8State.Translator.ItemDescFromDisplay(realCat, realSel, displayDesc, this.IsPricelistNonEnglishBased);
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
            return this.Xm8State.Translator.ReferenceSearchDescToDisplay(realDesc);
        }
        public string UnitCodeToDisplay(string realCode)
        {
            return this.Xm8State.Translator.UnitCodeToDisplay(realCode);
        }
        public string UnitDescToDisplay(string realCode, string realDesc)
        {
            return this.Xm8State.Translator.UnitDescToDisplay(realCode, realDesc);
        }
        public string SalesTaxDescToDisplay(string realDesc)
        {
            return this.Xm8State.Translator.SalesTaxDescToDisplay(realDesc, this.IsPricelistNonEnglishBased);
        }
    }
}
