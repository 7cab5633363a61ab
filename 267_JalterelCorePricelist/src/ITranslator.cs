/*
 * Converts between stored codes and descriptions and their culture-specific display text for
 * categories, selectors, components, items, groups, activities, sketch symbols, coverages and item
 * activity definitions. The culture is chosen through SetCulture or SetCultureAsync and reported
 * by Culture. Many methods take a flag telling whether the price list is non-English based.
 */
using System;

namespace Jalterel.Core.Pricelist
{
	public interface ITranslator
	{
		/// <summary>
		/// Shows whether translation is in effect.
		/// </summary>
		bool TranslationActive { get; }
		string GetUserDefinedCategory(bool nonEnglishBase);
		string GetMiscSelector(bool nonEnglishBase);

		string ItemDescToDisplay(string realCat, string realSel, string realDesc, bool nonEnlgishBase);
		string GrpDescToDisplay(string grpCode); //Integer group codes
		string ActCodeToDisplay(string act);
		string Culture { get; }

		/// <summary>
		/// These calls run the other way from the ToDisplay calls: they take text as shown to the
		/// user and give back the stored code or description, paired with CatCodeToDisplay,
		/// SelCodeToDisplay, CmpCodeToDisplay and ItemDescToDisplay.
		/// </summary>
		string CatCodeFromDisplay(string cat, bool nonEnlgishBase);
		string SelCodeFromDisplay(string cat, string sel, bool nonEnlgishBase);
		string CmpCodeFromDisplay(string div, string dispCode, bool nonEnglishBasedPL);
		string ItemDescFromDisplay(string cat, string sel, string dispDesc, bool nonEnlgishBase);

		string CatDescToDisplay(string cat, string desc, bool nonEnlgishBase);
		string CatCodeToDisplay(string cat, bool nonEnlgishBase);
		string SelCodeToDisplay(string cat, string sel, bool nonEnlgishBase);
		string CmpCodeToDisplay(string div, string code, bool nonEnglishBasedPL);
		string CmpDescToDisplay(string div, string code, string desc, bool nonEnglishBasedPL);
		string SketchSymbolToDisplay(string name);
		string SketchSymbolCategoryToDisplay(string category);
		string CoverageDescToDisplay(string coverage);

		string TOLCodeToDisplay(string realTOL, string realDesc);
		string TOLDescToDisplay(string realTOL, string realDesc);
		/// <summary>
		/// Returns no Task, so work that depends on the new culture goes in onComplete.
		/// </summary>
		void SetCultureAsync(string culture, Action onComplete);
		void SetCulture(string culture); //legacy

        #region ReportViewer stuff
        /// <summary>
        /// Each of these looks up definition text by category, selector and activity codes and gets
        /// the stored text to translate.
        /// </summary>
        string ItemActDefnNotesToDisplay(string realCat, string realSel, string realAct, string realDefnNotes, bool nonEnglishBase);
        string ItemActDefnIncludedToDisplay(string realCat, string realSel, string realAct, string realDefnIncluded, bool nonEnglishBase);
        string ItemActDefnExcludedToDisplay(string realCat, string realSel, string realAct, string realDefnExcluded, bool nonEnglishBase);
        string ItemActDefnQualityToDisplay(string realCat, string realSel, string realAct, string realDefnQuality, bool nonEnglishBase);
        string ItemActDefnReferenceToDisplay(string realCat, string realSel, string realAct, string realDefnReference, bool nonEnglishBase);
        string ItemActDefnGreenToDisplay(string realCat, string realSel, string realAct, string realDefnGreen, bool nonEnglishBase);
        #endregion

    }
}
