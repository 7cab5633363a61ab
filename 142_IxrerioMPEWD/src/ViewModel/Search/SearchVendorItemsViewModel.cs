/*
 * Two view models for the search page's vendor items. SearchVendorItemsViewModel keeps the show or
 * hide state of the vendor items section in its model. Toggling that state refreshes the link text
 * and reports the new value through SectionVisibilityChanged. SearchVendorItemViewModel wraps one
 * search result for display and formats its description, best-price flag, price date and tooltip
 * lines. Its link command passes the result's URL to the ShowWebrowser callback.
 */
using System;
using Core.Sys;
using Core.Data;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.Data.Res;
using Core.Sys.MVVM;


namespace Ixrerio.MP.EWD.ViewModel.Search
{
public class SearchVendorItemsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private SearchVendorItemsModel _model;

        /// <summary>
        /// Event to be raised when the user clicks on the show/hide vendor items link
        /// </summary>
        public event Action<bool> SectionVisibilityChanged;

        public SearchVendorItemsViewModel([NotNull] SearchVendorItemsModel model)
        {
            _model = model;
            ShowHideVendorItemsCommand = new RelayCommand(OnShowHideVendorItemsCommandExecuted);
        }

        [NotNull]
        public RelayCommand ShowHideVendorItemsCommand { get; set; }

        [NotNull]
        public string CommandText
        {
            get
            {
                // The link offers the opposite of the current state: while the section is visible
                // it shows the hide text.
                return IsVendorItemsSectionVisible ? RS.HIDE_MATCHING_VENDOR_ITEMS : RS.SHOW_MATCHING_VENDOR_ITEMS;
            }
        }

        public bool IsContentsEnabled
        {
            get
            {
                return _model.IsContentsEnabled;
            }
        }

        /// <summary>
        /// Are the vendor items section (in the search page) visible or not
        /// </summary>
        public bool IsVendorItemsSectionVisible
        {
            get
            {
                return _model.IsVendorItemsSectionVisible;
            }

            set
            {
                // Setting the current value again does nothing, so no notifications or event are
                // raised.
                if (_model.IsVendorItemsSectionVisible != value)
                {
                    _model.IsVendorItemsSectionVisible = value;

                    // CommandText depends on this property, so both are notified before
                    // subscribers hear of the new visibility.
                    OnChange(() => this.IsVendorItemsSectionVisible);
                    OnChange(() => this.CommandText);
                    OnSectionVisibilityChanged(value);
                }
            }
        }

        private void OnShowHideVendorItemsCommandExecuted()
        {
            // Each click flips the state and goes through the setter, so the notifications and the
            // event follow.
            this.IsVendorItemsSectionVisible = !this.IsVendorItemsSectionVisible;
        }

        private void OnSectionVisibilityChanged(bool value)
        {
            // Passes the new visibility to SectionVisibilityChanged subscribers through
            // SysAction.RunAction.
            SysAction.RunAction(SectionVisibilityChanged, value);
        }
    }

public class SearchVendorItemViewModel
    {
        private SearchResultItem _item;

        public SearchVendorItemViewModel([NotNull] SearchResultItem item)
        {
            _item = item;
            LinkCommand = new RelayCommand(OnClick);
        }

        public bool IsDiscontinued
        {
            get
            {
                // Discontinued status comes only from the item's drill-down type. It changes
                // Description and blanks PriceDate.
                return _item.DrillDownType == SearchResultItem.DrillDownEnum.IsDiscontinued;
            }
        }

        public string ImageSource { get { return _item.ImageURL; } }

        public string Description
        {
            get
            {
                // A discontinued item is shown as the discontinued label, a dash, then its
                // description.
                return IsDiscontinued ? string.Format("{0} - {1}", RS.EWD2_DISCONTINUED, _item.Description) : _item.Description;
            }
        }
        public double Price { get { return _item.Price; } }
        public string BestPrice
        {
            get
            {
                // Empty unless the item has the lowest price. TooltipContent uses that empty value
                // to leave out the best-price line.
                return !_item.IsLowestPrice ? string.Empty : RS.YES;
            }
        }
        public string Brand { get { return _item.Manufacturer; } }
        public string Model { get { return _item.Model; } }
        public string Vendor { get { return _item.Vendor; } }
        public string PriceDate 
        { 
            get 
            {
                // Discontinued items keep the empty string. Others get the short date, followed by
                // a space and the not-in-stock label when the item is out of stock.
                string priceDate = string.Empty;

                if(!IsDiscontinued)
                {
                     priceDate = _item.PriceDate.ToShortDateString();
                     priceDate = _item.IsInStock ? priceDate : priceDate + " " + RS.SL3_NOT_IN_STOCK;
                }

                return priceDate;
            }
        }
        public string URL { get { return _item.URL; } }

        [NotNull]
        public RelayCommand LinkCommand { get; private set; }

        [NotNull]
        public Action<string> ShowWebrowser { get; set; }

        [NotNull]
        public SearchResultItem Item
        {
            get
            {
                return _item;
            }
        }

        //Build the tool tip for the vendor item display
        public System.Collections.Generic.List<string> TooltipContent
        {
            get
            {
                System.Collections.Generic.List<string> contents = new System.Collections.Generic.List<string>();
                contents.Add(string.Format("{0}: {1}", RS.EWD2_DESCRIPTION, this.Description));
                // The C2 format shows the price as currency with two decimal places in the current
                // culture.
                contents.Add(string.Format("{0}: {1:C2}", RS.EWD2_PRICE, this.Price));
                if (!string.IsNullOrEmpty(this.BestPrice))
                    contents.Add(string.Format("{0}: {1}", RS.EWD2_BEST_PRCE, this.BestPrice));
                contents.Add(string.Format("{0}: {1}", RS.EWD2_SEARCHPAD_BRAND, this.Brand));
                contents.Add(string.Format("{0}: {1}", RS.EWD2_SEARCHPAD_MODEL, this.Model));
                contents.Add(string.Format("{0}: {1}", RS.EWD2_VENDOR, this.Vendor));
                contents.Add(string.Format("{0}: {1}", RS.EWD2_PRICE_DATE, (this.PriceDate != null ? this.PriceDate : "")));
                return contents;
            }
        }

        private void OnClick()
        {
            // Does nothing when no ShowWebrowser callback has been assigned.
            Action<string> showWebrowser = ShowWebrowser;
            if (showWebrowser != null)
                showWebrowser(URL);
        }
    }
}
