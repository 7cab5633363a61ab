/*
 * Declares conversion between stored ("real") price-list codes and descriptions and the strings
 * shown to users, for items, categories, selectors, components, activities, taxes, phases and many
 * other lookup values. Most ToDisplay members take the stored value and return a display string,
 * and several have a FromDisplay partner that maps a displayed value back. Many members take a
 * non-English-base flag, so one implementation serves both English-based and non-English-based
 * price lists. Culture reads the culture in use, and SetCulture changes it and reports completion
 * through a callback.
 */
using System;

namespace Jalterel.Core.Pricelist
{
    public interface ITranslator
    {
		bool TranslationActive { get; }
        string GetUserDefinedCategory(bool nonEnglishBase);
        string GetMiscSelector(bool nonEnglishBase);
        /// <summary>
        /// Callers using named arguments must write nonEnlgishBase, which is the parameter name
        /// this member and several others declare.
        /// </summary>
        string ItemCodeToDisplay(string realItemCode, bool nonEnlgishBase);
        string ItemDescToDisplay(string realCat, string realSel, string realDesc, bool nonEnlgishBase);
        string GrpDescToDisplay(string grpCode);
        string ActCodeToDisplay(string act);
        string ActDescToDisplay(string realAct, string realDesc);
        string UnitCodeToDisplay(string code, bool nonEnglishBasedPL);
        string TagTypeDescToDisplay(string realDesc);
        string MiscStrToDisplay(string realDesc);
        string MiscStrFromDisplay(string dispDesc);
        string Culture { get; }
        /// <summary>
        /// Counterpart of CatCodeToDisplay: it takes a displayed category code.
        /// </summary>
        string CatCodeFromDisplay(string cat, bool nonEnlgishBase);
        /// <summary>
        /// Takes the category along with the selector, so each selector is resolved in the context
        /// of its category.
        /// </summary>
        string SelCodeFromDisplay(string cat, string sel, bool nonEnlgishBase);
		/// <summary>
		/// Component codes are qualified by division here and in CmpCodeToDisplay and
		/// CmpDescToDisplay.
		/// </summary>
		string CmpCodeFromDisplay(string div, string dispCode, bool nonEnglishBasedPL);
        string ItemDescFromDisplay(string cat, string sel, string dispDesc, bool nonEnlgishBase);
        string CatDescToDisplay(string cat, string desc, bool nonEnlgishBase);
        string CatCodeToDisplay(string cat, bool nonEnlgishBase);
        string SelCodeToDisplay(string cat, string sel, bool nonEnlgishBase);
		string CmpCodeToDisplay(string div, string code, bool nonEnglishBasedPL);
        string CmpDescToDisplay(string div, string code, string desc, bool nonEnglishBasedPL);

        /// <summary>
        /// Unlike most code conversions, the sketch symbol and symbol-category members take no base
        /// flag.
        /// </summary>
        string SketchSymbolToDisplay(string name);
        string SketchSymbolFromDisplay(string name);
        string SketchSymbolCategoryToDisplay(string category);
        string SketchSymbolCategoryFromDisplay(string category);

        string CoverageDescToDisplay(string coverage);

        /// <summary>
        /// Each TOL member takes both a code and a description, in either direction, not just one
        /// value.
        /// </summary>
        string TOLCodeToDisplay(string realTOL, string realDesc);
        string TOLCodeFromDisplay(string dispTOL, string dispDesc);
        string TOLDescToDisplay(string realTOL, string realDesc);
        string TOLDescFromDisplay(string dispTOL, string dispDesc);

        /// <summary>
        /// Returns void and signals completion through onComplete, so work that depends on the new
        /// culture belongs in that callback.
        /// </summary>
        void SetCulture(string culture, System.Action onComplete);

        string PhoneTypeDescToDisplay(string realDesc);
        string ItemPrefixDescToDisplay(string realDesc);
        /// <summary>
        /// Definition-text members key by category and selector, and the item-activity members
        /// below also key by activity.
        /// </summary>
        string ItemDefnNotesToDisplay(string realCat, string realSel, string realDefnNotes, bool nonEnglishBase);
        string ItemActDefnNotesToDisplay(string realCat, string realSel, string realAct, string realDefnNotes, bool nonEnglishBase);
        string ItemActDefnIncludedToDisplay(string realCat, string realSel, string realAct, string realDefnIncluded, bool nonEnglishBase);
        string ItemActDefnExcludedToDisplay(string realCat, string realSel, string realAct, string realDefnExcluded, bool nonEnglishBase);
        string ItemActDefnQualityToDisplay(string realCat, string realSel, string realAct, string realDefnQuality, bool nonEnglishBase);
        string ItemActDefnReferenceToDisplay(string realCat, string realSel, string realAct, string realDefnReference, bool nonEnglishBase);
        string ItemActDefnGreenToDisplay(string realCat, string realSel, string realAct, string realDefnGreen, bool nonEnglishBase);

        string CmpBSCDescToDisplay(string realCmp, string realDesc, bool nonEnglishBase);
        string DivTypeToDisplay(string realDivType, bool nonEnglishBase);
        string SptCodeToDisplay(string div, string realSpt, bool nonEnglishBase);
        string SptDescToDisplay(string div, string realSpt, string realDesc, bool nonEnglishBase);
        string SptLaborDescToDisplay(string realSpt, string realDesc, bool nonEnglishBase);
        string BurdenTaxDescToDisplay(string realDesc, bool nonEnglishBase);
        string SalesTaxDescToDisplay(string realDesc, bool nonEnglishBase);
        string JobTypeToDisplay(string jobType);
        string ExpenseCodeToDisplay(string realCode);
        string ProcessCodeToDisplay(string realCode);
        string ProcessActivityDescToDisplay(string realStr);
        string MacroCodeToDisplay(string realCode);
        string SecurityGrpCodeToDisplay(string realCode);
        string SecurityGrpDescToDisplay(string realDesc);
        string SimpleItemDescToDisplay(string realDesc);
        string SubroomDescToDisplay(string realDesc);
        string AdditionalChargesDescToDisplay(string realDesc);
        string DimShapeToDisplay(string realDesc);
        string AddressTypeDescToDisplay(string realDesc);
        string SuppReasonsDescToDisplay(string realDesc);
        string SketchTemplateDescToDisplay(string realDesc);
        string CalcToDisplay(string realCalc);
        string ReferenceSearchDescToDisplay(string realDesc);
        string ItemDefToDisplay(string realDesc);
        string DeprListDescToDisplay(string realDesc);
        string PLFilterCodeToDisplay(string realCode);
        string PLFilterExactCodeToDisplay(string realCode);
        string ProjFilterCodeToDisplay(string realCode);
        string TokenCodeToDisplay(string realToken);
        string ProcessActivityToDisplay(string realProcess, string realStr);
        string SalesTaxBaseToDisplay(string realCalc, bool nonEnglishBase);
        /// <summary>
        /// Both phase members take the numeric phase ID alongside the stored description.
        /// </summary>
        string PhaseDescToDisplayStripID(int phaseID, string realDesc);
        string PhaseDescToDisplay(int phaseID, string realDesc);
    }
}
