/*
 * Shows a jurisdiction's sales taxes as a list. The constructor walks the JurisdictionDoc's
 * SalesTaxes in order and copies each one into a SalesTaxItem, with display strings for job type,
 * tax operation and items to tax. Each item also gets a 1-based order number and a tax-operation
 * heading. The wording of that heading and of the operation depends on whether margin and markup
 * is available. Only the item's TaxOpName raises change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class SalesTaxViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public SalesTaxViewModel([NotNull]JurisdictionDoc jurisDoc, bool useTaxableDefaults, bool marginAndMarkupAvail)
        {
            SalesTaxItems = new ObservableCollection<SalesTaxItem>();
            _jurisdictionDoc = jurisDoc;
            UseTaxableDefaults = useTaxableDefaults;
            _marginAndMarkupAvail = marginAndMarkupAvail;
            // Must run after _marginAndMarkupAvail is set, because the loader reads it for the
            // heading and operation text.
            LoadInformationIntoGrid();
        }

        private void LoadInformationIntoGrid()
        {
            string taxOpName = _marginAndMarkupAvail ? RS.PL_UI_TAX_MARGIN_MARKUP : RS.PL_UI_TAX_OP;
            SalesTaxDoc salestax;
            // Order numbers start at 1 and are written with the invariant culture, so the first
            // tax shows "1".
            var counter = 1;

            // GetFirst already loads the first tax, so a do/while handles it before GetNext
            // advances; with no taxes the collection stays empty.
            if (_jurisdictionDoc.SalesTaxes.GetFirst(out salestax))
            {
                do
                {
                    SalesTaxItems.Add(new SalesTaxItem
                    {
                        Order = (counter++).ToString(CultureInfo.InvariantCulture),
                        Type = salestax.Type,
                        Rate = salestax.Rate,
                        Base = salestax.Base,
                        Result = salestax.Result,
                        TaxJob = salestax.GetTaxJobTypeString(salestax.TaxJob),
                        TaxOp = GetTaxOpDesc(salestax.TaxOP.ToString()),
                        Exceptions = salestax.ExceptionsName,
                        ItemsToTax = salestax.GetItemsToTaxTypeDisplayString(salestax.ItemsToTax),
                        ItemList = salestax.ItemList,
                        ItemListContents = salestax.ItemListContents,
                        TaxOpName = taxOpName
                    });
                } while (_jurisdictionDoc.SalesTaxes.GetNext(ref salestax));
            }
        }

        /// <summary>
        /// Maps the tax operation's enum name to resource text. For example, "TaxOnOP" becomes
        /// RS.PLD_TAX_MM when margin and markup is available and RS.PLD_TAX_OP otherwise. Any other
        /// name is returned unchanged.
        /// </summary>
        private string GetTaxOpDesc(string origDesc)
        {
            var desc = origDesc;
            if (_marginAndMarkupAvail)
            {
                if (origDesc == "OPOnTax")
                {
                    desc = RS.PLD_MM_ON_TAX;
                }
                else if (origDesc == "TaxOnOP")
                {
                    desc = RS.PLD_TAX_MM;
                }
            }
            else
            {
                if (origDesc == "OPOnTax")
                {
                    desc = RS.PLD_OP_TAX;
                }
                else if (origDesc == "TaxOnOP")
                {
                    desc = RS.PLD_TAX_OP;
                }
            }

            return desc;
        }

        private readonly JurisdictionDoc _jurisdictionDoc;
        private readonly bool _marginAndMarkupAvail;

        public bool UseTaxableDefaults { get; set; }

        public string WindowHeader
        {
            // Resource text built around the jurisdiction's name.
            get { return RS.PL_UI_SALES_TAXES(_jurisdictionDoc.Name); }
        }

        public ObservableCollection<SalesTaxItem> SalesTaxItems { get; set; }
    }

    /// <summary>
    /// One display row per sales tax; the plain auto-properties raise no change events, and only
    /// TaxOpName notifies.
    /// </summary>
    public class SalesTaxItem : INotifyPropertyChangedHandler, System.ComponentModel.INotifyPropertyChanged
    {
        public string Order { get; set; }
        public string Type { get; set; }
        public double Rate { get; set; }
        public string Base { get; set; }
        public string Result { get; set; }
        public string TaxJob { get; set; }
        public string TaxOp { get; set; }
        public string Exceptions { get; set; }
        public string ItemsToTax { get; set; }
        public string ItemList { get; set; }
        public string ItemListContents { get; set; }

        private string _taxOpName;
        public string TaxOpName
        {
            get { return _taxOpName; }
            set
            {
                _taxOpName = value;
                OnChange(() => TaxOpName);
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region INotifyPropertyChangedHandler Members

        public void OnChange([CanBeNull] string property)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Hands the property expression to the shared extension, which raises PropertyChanged for
        /// the property it names.
        /// </summary>
        public void OnChange<T>([CanBeNull] System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange((INotifyPropertyChangedHandler)this, propertyExpression);
        }

        #endregion
    }
}
