/*
 * Holds the state of a default category percent options dialog: the full category list, the
 * current category document, a percent value starting at 100, the default and apply-all choices,
 * and a horizontal button list. It also owns a CatPercentGridModel whose grid is editable only
 * when the dialog is not read-only.
 */
using System.Windows.Controls;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class DefaultCatPercentModel : IModel
    {
        internal CategoryList AllCatsList { get; set; }

        internal WorkOrderCatsDoc CurrentCats { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        internal WorkOrderCatsDoc DefaultCats { get; set; }

        internal CatPercentGridModel CatPercentGridModel { get; set; }

        internal IXm8State State { get; set; }

        internal bool ReadOnly { get; set; }

        internal bool DefaultChecked { get; set; }

        internal bool ApplyAllChecked { get; set; }

        internal ButtonListModel ApplyButtonList { get; set; }

        internal bool ViewAllChecked { get; set; }

        public double PercentageValue { get; set; }

        public bool DialogResult { get; set; }

        internal string Title
        {
            get { return RS.DEFAULT_OPTIONS; }
        }

        public DefaultCatPercentModel(WorkOrderCatsDoc currentCats, CategoryList allCats, bool readOnly, IXm8State xm8State)
        {
            AllCatsList = allCats;
            ReadOnly = readOnly;
            CurrentCats = currentCats;
            PercentageValue = 100;
            State = xm8State;
            DefaultChecked = true;
            ApplyAllChecked = false;
            ApplyButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            // The third argument false turns blank mode off, so this grid always shows its percent
            // column.
            CatPercentGridModel = new CatPercentGridModel(xm8State, !ReadOnly, false);

        }

    }
}
