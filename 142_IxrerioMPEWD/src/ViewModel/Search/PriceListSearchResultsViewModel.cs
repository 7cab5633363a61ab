/*
 * Presents price list search results and forwards the user's commands to callbacks set by the
 * owning view. The constructor sets the mode flags, allows dragging and builds one RelayCommand
 * per action. Each command handler reads SelectedRows. Add, replace and vendor lookup pass
 * selected codes to the matching Action property through SysAction.RunAction, and skip when
 * nothing is selected or no callback is set. Show item detail builds a presenter for the first
 * selected row and raises the ShowItemDetail event. Filtering matches text against description or
 * display code, or a number against the unit price within 0.01.
 */
namespace Ixrerio.MP.EWD.ViewModel.Search
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Threading;

    using global::Core.Data;
    
    using global::Core.Sys;
    
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.EWD.Model.Search;
    using Ixrerio.MP.Proj.Presenter;
    
    public class PriceListSearchResultsViewModel : SearchResultsBaseViewModel<PriceListSearchResultRow>
    {
        /// <summary>
        /// AddIsDefault and IsSketchMode are set only by the constructor.
        /// </summary>
        public bool AddIsDefault { get; private set; }

        public bool IsSketchMode { get; private set; }

        /// <summary>
        /// Starts as true and is flipped by every vendor items command.
        /// </summary>
        public bool IsMatchingVendorItemsHidden { get; set; }

        public bool ShowOnlyInfoMenu { get; set; }

        /// <summary>
        /// These predicates may be left null by the owner.
        /// </summary>
        [CanBeNull]
        public Func<List<SmartListRow>, bool> ShouldReplaceMenuOptionBeEnabled { get; set; }

        [CanBeNull]
        public Func<List<SmartListRow>, bool> ShouldAddMenuOptionBeEnabled { get; set; }

        public event Action<ItemDefGraphicFormPresenter> ShowItemDetail;

        public ICommand AddItemCommand { get; private set; }

        public ICommand ReplaceItemCommand { get; private set; }

        public ICommand ShowVendorItemsCommand { get; private set; }

        public ICommand InfoCommand { get; private set; }

        public ICommand ShowItemDetailCommand { get; private set; }

        /// <summary>
        /// Callbacks assigned by the owner; the add, replace and vendor commands do nothing while
        /// theirs is null.
        /// </summary>
        public Action<List<string>> AddItems { get; set; }

        public Action<string> ReplaceItem { get; set; }

        public Action<string, bool> ShowMatchingVendorItems { get; set; }

        public Action<PriceListSearchResultRow> RowMouseLeftButtonDown { get; set; }

        public Action ShowInfo { get; set; }

        private EDPL _edpl;

        public PriceListSearchResultsViewModel(Dispatcher dispatcher, bool addIsDefault, bool isSketchMode, EDPL edpl)
            : base(dispatcher)
        {
            AddIsDefault = addIsDefault;
            IsSketchMode = isSketchMode;
            IsMatchingVendorItemsHidden = true;
            ShowOnlyInfoMenu = false;
            AllowDrag = true;

            _edpl = edpl;
            SetUpCommandMethods();
        }

        public void OnMouseLeftButtonDown(PriceListSearchResultRow row)
        {
            // Copying the delegate to a local before the null check means the delegate that was
            // checked is the one invoked.
            Action<PriceListSearchResultRow> onMouseLeftButtonDown = RowMouseLeftButtonDown;
            if (onMouseLeftButtonDown != null && row != null)
            {
                onMouseLeftButtonDown(row);
            }
        }

        private void SetUpCommandMethods()
        {
            AddItemCommand = new RelayCommand(this.OnAddItem);
            ReplaceItemCommand = new RelayCommand(this.OnReplaceItem);
            ShowVendorItemsCommand = new RelayCommand(this.OnShowVendorItem);
            InfoCommand = new RelayCommand(this.OnInfo);
            ShowItemDetailCommand = new RelayCommand(this.OnShowItemDetail);
        }

        /// <summary>
        /// Splits the first selected row's code into category and description pieces, builds a
        /// transfer item for them from the price list, wraps it in a graphic form model and
        /// presenter, and passes the presenter to ShowItemDetail subscribers.
        /// </summary>
        private void OnShowItemDetail()
        {
            if (SelectedRows.Any())
            {
                String catCode, descCode;
                Item.ExtractCodePieces(SelectedRows[0].Code, out catCode, out descCode);
                var transferItemDoc = SearchPadUtils.GetTransferItemDocFromPL(_edpl, catCode, descCode);
                ItemDefGraphicFormPresenter p = new ItemDefGraphicFormPresenter(new Proj.Model.ItemDefGraphicFormModel(_edpl.ED.Xm8State, _edpl, transferItemDoc));
                SysAction.RunAction(this.ShowItemDetail, p);
            }
        }

        private void OnAddItem()
        {
            // The codes of all selected rows are passed together, in SelectedRows order.
            List<string> codes = this.GetSelectedRowsCodes();
            Action<List<string>> addItemsAction = this.AddItems;
            if (codes != null && codes.Count > 0 && addItemsAction != null)
            {
                SysAction.RunAction(addItemsAction, codes);
            }
        }

        private void OnReplaceItem()
        {
            // Replace works on one item, so only the first selected row is used.
            PriceListSearchResultRow firstSelectedRow = SelectedRows.FirstOrDefault();
            Action<string> replaceItem = this.ReplaceItem;

            if (firstSelectedRow != null && replaceItem != null)
            {
                SysAction.RunAction(replaceItem, firstSelectedRow.Code);
            }
        }

        private void OnShowVendorItem()
        {
            // The flag flips before the selection check, so it toggles even when no row is
            // selected; starting from true, the first click passes false to the callback.
            IsMatchingVendorItemsHidden = !IsMatchingVendorItemsHidden;
            PriceListSearchResultRow firstSelectedRow = SelectedRows.FirstOrDefault();
            Action<string, bool> showMatchingVendorItems = this.ShowMatchingVendorItems;
            if (firstSelectedRow != null && showMatchingVendorItems != null)
            {
                SysAction.RunAction(showMatchingVendorItems, firstSelectedRow.Code, IsMatchingVendorItemsHidden);
            }
        }

        private void OnInfo()
        {
            this.RunAction(this.ShowInfo);
        }

        /// <summary>
        /// Enumerates SelectedRows directly, so that collection must not be null.
        /// </summary>
        private List<string> GetSelectedRowsCodes()
        {
            List<string> listOfCodes = new List<string>();
            foreach (PriceListSearchResultRow searchResultRow in SelectedRows)
            {
                listOfCodes.Add(searchResultRow.Code);
            }

            return listOfCodes;
        }

        protected override bool RowMatchEvaluator(string searchString, object row)
        {
            PriceListSearchResultRow plRow = row as PriceListSearchResultRow;
            if (plRow != null)
            {
                double searchDouble = 0;
                // Parses with the current culture; when parsing fails, only the text comparisons
                // apply.
                bool bSearchDouble = double.TryParse(searchString, out searchDouble);
                string desc = plRow.Description;
                // Matches against DisplayCode, not the Code that the commands pass on.
                string code = plRow.DisplayCode;
                return (desc != null && desc.IndexOf(searchString, System.StringComparison.CurrentCultureIgnoreCase) != -1)
                   || (code != null && code.IndexOf(searchString, System.StringComparison.CurrentCultureIgnoreCase) != -1)
                   || (bSearchDouble && WithinDelta(plRow.UnitPrice, searchDouble));
            }

            return false;
        }

        private static bool WithinDelta(double first, double second, double delta = 0.01)
        {
            // The strict less-than excludes differences equal to delta.
            return Math.Abs(first - second) < delta;
        }
    }
}
