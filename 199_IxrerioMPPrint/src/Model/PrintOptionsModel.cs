/*
 * Collects the print filters for an estimate, which cover coverages, activities and categories,
 * and keeps them in step with the estimate's saved settings. The constructor lists the coverages
 * the estimate uses, once with their sub-limits and once without. Coverages and categories each
 * follow one cycle. A Set method replaces the marked items from the user's selection and sets the
 * Select flag, and a Save method writes them into EstimateDoc.Setting. A Get method then reloads
 * them from the settings and rebuilds the summary text: empty, one display name, or the "multiple"
 * resource string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys.Windows;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Ixrerio.MP.Global.Model.Low;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Jalterel.Core.Project.Extensions;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Collections;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;

namespace Ixrerio.MP.Print.Model
{
    public class PrintOptionsModel : IModel
    {
        public IXm8State State { get; private set; }
        public EstData EstData { get; private set; }

        public TemplateTypeEnum TemplateType { get; set; }
        public ReportDoc2 ReportDoc { get; set; }

        /// <summary>
        /// _cats holds code and description pairs for every category of the embedded price list,
        /// and _markedCats holds the codes that are selected; GetCategorySettings rebuilds both.
        /// </summary>
        private readonly List<string[]> _cats = new List<string[]>();
        private readonly List<string> _markedCats = new List<string>();

        public List<string[]> Cats { get { return _cats; } }

        public List<string> MarkedCats { get { return _markedCats; } }

        public CoveragePrintFilters MarkedCoverages { get; private set; }

        public KeyList MarkedActivities { get; set; }

        [NotNull]
        internal CoveragePrintFilters Coverages { get; private set; }

        [NotNull]
        internal CoveragePrintFilters CoveragesWithoutSublimits { get; private set; }


        /// <summary>
        /// The legal activities string is built on first read and kept in a static field, so every
        /// instance shares it.
        /// </summary>
        public string LegalActivities
        {
            get { return _legalActs ?? (_legalActs = ActivityInfo.GetLegalActivitiesString()); }
        }

        public LetterHeadEnum PaperType { get; set; }

        public string CoveragesText { get; set; }

        public string ActivitiesText { get; set; }

        internal string CategoriesText { get; set; }

        /// <summary>
        /// Each read builds a new collection from the scenarios in use.
        /// </summary>
        public ObservableCollection<string> Scenarios
        {
            get { return new ObservableCollection<string>(EstData.QuickLookup.GetUsedScenarios()); }
        }

        public bool IsValuation { get; private set; }
        private static string _legalActs;

        public bool PrintActivitiesSelect
        {
            get { return EstData.EstimateDoc.Setting.PrintActivities.Select; }
        }

        public bool CoverageTypesSelect
        {
            get { return EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect; }
        }

        public bool PrintCategoriesSelect
        {
            get { return EstData.EstimateDoc.Setting.PrintCategories.CategorySelect; }
        }

        public PrintOptionsModel(EstData estData, bool isValuation, ReportDoc2 reportDoc, TemplateTypeEnum templateType)
        {
            EstData = estData;
            State = EstData.Xm8State;
            TemplateType = templateType;
            ReportDoc = reportDoc;
            if (ReportDoc == null)
                ReportDoc = ReportDoc = new ReportDoc2();
            // Coverages also lists each sub-limit under its sub-coverage name, while
            // CoveragesWithoutSublimits holds base coverages only. Coverage IDs the document
            // cannot resolve are skipped. Additional coverages keep their additional type, and all
            // others get None.
            Coverages = new CoveragePrintFilters();
            CoveragesWithoutSublimits = new CoveragePrintFilters();
            CoverageDoc cov;
            foreach (var covid in EstData.GetCoveragesUsed(true))
            {
                if (EstData.EstimateDoc.Get(covid, out cov))
                {
                    var name = cov.Name;
                    Coverages.Add(name, cov.Type,
                        cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.None);
                    CoveragesWithoutSublimits.Add(name, cov.Type,
                        cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.None);
                    foreach (var subLimit in cov.SubLimits.Items)
                        Coverages.Add(EstData.GetSubCovName(cov.ID, subLimit.ID), cov.Type,
                            cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.None);
                }
            }
            IsValuation = isValuation;
        }

        internal void GetCoverageSettings()
        {
            // Works on a new filter set built from the saved filters. If selection is on but no
            // filter is saved, the select flag is switched off.
            MarkedCoverages = new CoveragePrintFilters(EstData.EstimateDoc.Setting.CoverageTypes.CoveragePrintFilters);
            CoveragePrintFilter filter;
            if (CoverageTypesSelect && !MarkedCoverages.GetFirst(out filter))
                EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect = false;
            int count = 0;
            string shownCovName = "";
            int len = MarkedCoverages.Count;
            // Filters for coverages no longer in Coverages are removed in place, and i and len
            // step back so that the item shifted into slot i is checked next. Only filters without
            // an additional type are counted, and shownCovName keeps the last of them. Example:
            // saved base filters A and B plus an additional coverage of A give a count of 2 and
            // the multiple text. A filter for a coverage no longer in the estimate is dropped and
            // not counted.
            for (int i = 0; i < len; ++i)
            {
                // Items lists them as Jalterel.Core.Project's interface; the filter's own coverage type is Ixrerio.Data's.
                var item = (CoveragePrintFilter)MarkedCoverages.Items[i];
                if (!Coverages.Find(item))
                {
                    MarkedCoverages.Items.RemoveAt(i);
                    --i;
                    --len;
                }
                else
                {
                    if (item.AdditionalCoverageType == AdditionalCovType.None)
                    {
                        string covName = item.CovName;

                        shownCovName = EstData.Xm8State.Translator.CoverageDescToDisplay(covName);
                        ++count;
                    }
                }
            }
            if (count == 0)
                CoveragesText = "";
            else if (count == 1)
                CoveragesText = shownCovName;
            else if (count > 1)
                CoveragesText = RS.PRINT_UI_CD_MULT;
        }

        internal void SetCoverages(CoverageData[] selectedCovs)
        {
            bool anySelected = false;

            if (MarkedCoverages == null)
                MarkedCoverages = new CoveragePrintFilters(EstData.EstimateDoc.Setting.CoverageTypes.CoveragePrintFilters);

            MarkedCoverages.RemoveAll();

            // Names arrive in display form and are converted back before they are stored. Each
            // base coverage is added with type None, followed by the additional coverages that the
            // admin coverage list links to its ID. A name with no matching coverage doc gets no
            // additional entries.
            for (int i = 0, count = selectedCovs.Length; i < count; ++i)
            {
                string cov = selectedCovs[i].Name;
                cov = EstData.Xm8State.Translator.CoverageDescFromDisplay(cov);
                string lcov = cov;
                MarkedCoverages.Add(lcov, selectedCovs[i].Type, AdditionalCovType.None);
                anySelected = true;

                var covDocs = EstData.EstimateDoc.Adm.CoverageLossInfo.Coverages;
                var covDoc = covDocs.GetByName(lcov);
                if (covDoc != null)
                {
                    int id = covDoc.ID;

                    foreach (var aCov in covDocs.GetListOfAdditionalCoverages(true, id))
                        MarkedCoverages.Add(aCov.Name, aCov.Type, aCov.AdditionalCoverageType);
                }
            }

            // An empty selection leaves the filters empty and turns coverage selection off. Saving
            // and then reloading prunes unknown coverages and refreshes CoveragesText.
            EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect = anySelected;

            SaveCoverageSettings();
            GetCoverageSettings();
        }

        internal void SaveCoverageSettings()
        {
            // Replaces the stored filters with a set built from MarkedCoverages.
            // GetCoverageSettings reads this stored set, not MarkedCoverages itself.
            EstData.EstimateDoc.Setting.CoverageTypes.CoveragePrintFilters = new CoveragePrintFilters(MarkedCoverages);
        }

        internal void GetActivitySettings()
        {
            // When activity selection is off, MarkedActivities and ActivitiesText keep their
            // previous values, which are null on a new instance. One marked activity shows its
            // display name, and more than one shows the multiple text.
            if (PrintActivitiesSelect)
            {
                MarkedActivities = new KeyList(EstData.EstimateDoc.Setting.PrintActivities.GetSelectedActivities());

                int count = MarkedActivities.Count;
                if (count == 0)
                    ActivitiesText = "";
                else if (count == 1)
                    ActivitiesText = EstData.Translator.ActCodeToDisplay(MarkedActivities[0]);
                else ActivitiesText = RS.PRINT_UI_CD_MULT;
            }
        }

        internal void GetCategorySettings()
        {
            var cats = EstData.EstimateDoc.EmbeddedPL.Categories;
            // CategoriesText is cleared on every call, but _cats and _markedCats are refreshed
            // only when category selection is on.
            CategoriesText = "";
            if (PrintCategoriesSelect)
            {
                int count = 0;
                string category = "";
                _markedCats.Clear();

                CategoryDoc catDoc;
                // If there is no removal category and removals are not accumulated with their
                // category, a general demolition category is added to the category list. This
                // happens only when some summary item has act "-" or "&", so that those items have
                // a category that can be selected. Ixrerio's accumulation pools removals under the fixed code
                // "DMO" (Ixrerio.Busi.ProjAccum's ProjAmounts and CategoryInfo).
                if (!cats.Get("DMO", out catDoc) && !EstData.EstimateDoc.Setting.AccumulateRemovalWithCategory)
                {
                    bool foundR = false;
                    foreach (var sitem in EstData.EstimateDoc.EmbeddedPL.SumItems.Items)
                    {
                        if (sitem.Act == "-" || sitem.Act == "&")
                        {
                            foundR = true;
                            break;
                        }
                    }
                    // The new category goes into the estimate's embedded price list, so it also
                    // appears in the list built below.
                    if (foundR)
                    {
                        var newCat = new CategoryDoc
                        {
                            Code = "DMO",
                            Desc = RC.GetStr("PRINT_UI_CD_GEN_DMO")
                        };
                        cats.Add(newCat);
                    }
                }

                var selCats = EstData.EstimateDoc.Setting.PrintCategories.GetCategoriesSelected();

                _cats.Clear();

                CategoryDoc item;
                // Every category is listed, and a code is marked when a selected code equals it
                // and it is not marked already. Only the first marked code is kept in category,
                // because with a count above one the text is the multiple string. Example:
                // categories A, B and C with B and C selected give _markedCats B, C, a count of 2
                // and the multiple text.
                if (cats.GetFirst(out item))
                    do
                    {
                        _cats.Add(new[] { item.Code, item.Desc });
                        string code = item.Code;

                        foreach (string scat in selCats)
                        {
                            if (code == scat && !_markedCats.Contains(code))
                            {
                                _markedCats.Add(item.Code);
                                ++count;
                                if (count != 1)
                                    break;
                                category = item.Code;
                                break;
                            }
                        }
                    } while (cats.GetNext(ref item));

                if (count == 0)
                    CategoriesText = "";
                else if (count == 1)
                {
                    // A null display name falls back to empty text.
                    CategoriesText = EstData.Translator.CatCodeToDisplay(category);
                    CategoriesText = CategoriesText ?? "";
                }
                else if (count > 1)
                    CategoriesText = RC.GetStr("PRINT_UI_CD_MULT");
            }
        }


        internal void SetCategories(IEnumerable<CatSLModelRow> selectedRows)
        {
            bool anySelected = false;

            // The rows' codes replace the marked list, and passing no rows turns category
            // selection off. The codes are then saved and reloaded, so codes that match no
            // category in the list drop out of _markedCats.
            _markedCats.Clear();
            foreach (CatSLModelRow catRow in selectedRows)
            {
                _markedCats.Add(catRow.Code);
                anySelected = true;
            }

            EstData.EstimateDoc.Setting.PrintCategories.CategorySelect = anySelected;

            SaveCategorySettings();
            GetCategorySettings();
        }

        internal void SaveCategorySettings()
        {
            // With nothing marked, the stored selection is left untouched; the Select flag alone
            // then turns category filtering off.
            if (_markedCats.Count > 0)
            {
                // Codes are translated on the way out, so the selected categories hold the form
                // returned by CatCodeFromDisplay.
                var cats = from x in _markedCats
                    select EstData.Xm8State.Translator.CatCodeFromDisplay(x);
                var selected = new KeyList();
                foreach (var cat in cats)
                    selected.Add(cat);
                EstData.EstimateDoc.Setting.PrintCategories.PutCategoriesSelected(selected);
            }
        }
    }

}
