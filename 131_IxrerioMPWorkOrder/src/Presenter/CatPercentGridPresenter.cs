/*
 * Presents a grid of work-order categories, each with a percent, reading and writing the model's
 * category list and selection and raising change notifications. LoadCats refills the list from a
 * categories document, translating codes and descriptions for display. It ticks each category that
 * has a positive percent or is marked blank. SetZeroPercent and ApplyDefaults rewrite percents on
 * the existing items, and Save hands the target document to the model's SaveGrid.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.WorkOrderDoc;
using Core.Rpt.Data;
using Ixrerio.Data;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class CatPercentGridPresenter : Presenter<CatPercentGridModel>
    {
        public CatPercentGridPresenter(CatPercentGridModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// True when at least one item reports a change; false for an empty list.
        /// </summary>
        public bool Changed
        {
            get
            {
                return CategoryList.Any(item => item.Changed);
            }
        }

        public ObservableCollection<CategoryItem> CategoryList
        {
            get { return _model.CategoryList; }
            set
            {
                _model.CategoryList = value;
                OnChange("CategoryList");
            }
        }

        public CategoryItem SelectedCategory
        {
            get { return _model.SelectedCategory; }
            set
            {
                _model.SelectedCategory = value;
                OnChange("SelectedCategory");
            }
        }

        public void LoadCats(WorkOrderCatsDoc catsDoc)
        {
            // The existing collection is cleared and refilled rather than replaced, so no
            // CategoryList change notification is raised here.
            CategoryList.Clear();

            foreach (WorkOrderCatDoc cat in catsDoc)
            {
                CategoryList.Add(new CategoryItem()
                {
                    Code = _model.State.Translator.CatCodeToDisplay(cat.Code),
                    Description = _model.State.Translator.CatDescToDisplay(cat.Code, cat.Desc),
                    Percent = cat.Percent,
                    Checked = (cat.Percent > 0) || cat.Blank
                });
            }
        }

        public bool PercentColumnVisible
        {
            get { return _model.PercentColumnVisible; }
            set
            {
                _model.PercentColumnVisible = value;
                OnChange("PercentColumnVisible");
            }
        }

        public bool IsEnabled
        {
            get { return _model.IsEnabled; }
            set
            {
                _model.IsEnabled = value;
                OnChange("IsEnabled");
            }
        }

        /// <summary>
        /// Blank mode hides the percent column and sets every percent to 0. Otherwise checked
        /// categories get 100 and unchecked ones get 0. A checked item gives 100 when blank is
        /// false and 0 when blank is true.
        /// </summary>
        public void SetZeroPercent(bool blank)
        {
            PercentColumnVisible = !blank;
            if (CategoryList != null && CategoryList.Count > 0)
            {
                foreach (var category in CategoryList)
                {
                    category.BlankMode = blank;
                    category.Percent = !blank && category.Checked ? 100 : 0;
                }
            }
        }

        /// <summary>
        /// Works either on SelectedCategory alone or on the whole list. With useDefaults and a
        /// defaults document, each percent comes from the matching default category, looked up by
        /// the code converted back from display form, or is 100 when none matches. Otherwise every
        /// item gets percentage, and a null selection is skipped.
        /// </summary>
        public void ApplyDefaults(bool applyToSelected, bool useDefaults, WorkOrderCatsDoc defaultCats, double percentage)
        {
            ObservableCollection<CategoryItem> itemsToApply;
            if (applyToSelected)
            {
                itemsToApply = new ObservableCollection<CategoryItem>() { SelectedCategory };
            }
            else
            {
                itemsToApply = CategoryList;
            }

            if (itemsToApply != null && itemsToApply.Count > 0)
            {
                foreach (var category in itemsToApply)
                {
                    if (category != null)
                    {
                        if (useDefaults && defaultCats != null)
                        {
                            WorkOrderCatDoc defaultCat;
                            if (defaultCats.Get(_model.State.Translator.CatCodeFromDisplay(category.Code), out defaultCat))
                            {
                                category.Percent = defaultCat.Percent;
                            }
                            else
                            {
                                category.Percent = 100;
                            }
                        }
                        else
                        {
                            category.Percent = percentage;
                        }
                    }
                }

                // Raised once with an empty name after all the items have been updated.
                OnChange(string.Empty);
            }
        }

        /// <summary>
        /// The caller supplies the target document, and removeDefaulted is passed through to
        /// SaveGrid unchanged.
        /// </summary>
        public void Save(WorkOrderCatsDoc catsDocToSaveTo, bool removeDefaulted)
        {
            _model.SaveGrid(catsDocToSaveTo, removeDefaulted);
        }
    }
}
