/*
 * Backs a grid of CategoryItem rows for choosing categories and their percents, then writes the
 * edits back into a work order category document. The percent column is hidden in blank mode.
 */
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class CatPercentGridModel : IModel
    {

        public CatPercentGridModel([NotNull] IXm8State state, bool isEnabled, bool blankMode)
        {

            State = state;
            CategoryList = new ObservableCollection<CategoryItem>();
            IsEnabled = isEnabled;

            if (blankMode)
            {
                PercentColumnVisible = false;
            }
            else
            {
                PercentColumnVisible = true;
            }

        }

        public ObservableCollection<CategoryItem> CategoryList { get; set; }

        public CategoryItem SelectedCategory { get; set; }

        public IXm8State State { get; set; }

        public bool PercentColumnVisible { get; set; }

        public bool IsEnabled { get; set; }

        public void SaveGrid(WorkOrderCatsDoc catsDocToSaveTo, bool removeDefaulted)
        {

            WorkOrderCatDoc catDoc;

            foreach (var item in CategoryList)
            {
                // Rows are matched by translating the display code to a category code. A row with
                // no matching entry in the document is skipped, not added.
                if (catsDocToSaveTo.Get(State.Translator.CatCodeFromDisplay(item.Code), out catDoc))
                {

                    // When asked, entries left at 100 percent are removed instead of stored. For
                    // example, an item at 100 is dropped while one at 60 is saved as 60.
                    if (removeDefaulted && item.Percent == 100)
                    {
                        catsDocToSaveTo.Remove(catDoc);
                    }
                    else
                    {
                        catDoc.Percent = item.Percent;

                        catDoc.Blank = item.Percent == 0 && item.Checked; //We don't want to mark 1 category for WO as Blank.
                        // So set to false if any categories have %
                    }
                }
            }
        }
    }
}
