/*
 * Holds one depreciation line item for editing and keeps its derived values current, reporting
 * every property change by name through OnPropertyChanged. Setting Age or LifeExpectancy
 * recomputes Depreciation as a percentage of life used, and setting FinalDepreciation picks the
 * RDF tier. The constructor loads the values from a VIDeprItemDoc and then sets Depreciation from
 * the stored percentage, so the loaded value wins over the one computed while loading.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    using System;

    public class ItemDepreciationListModel : IModel
    {
        #region Events
        internal event Action<string> OnPropertyChanged;
        #endregion
        #region Private pro members
        private string _item;
        private double _age;
        private double _lifeExpectancy;
        private double _depreciation;
        private double _finalDepreciation;
        private double _rdf;
        #endregion

        #region Public properties
        #region Properties directly from ItemRow
        internal string SelectedDeprAdjustment
        {
            get { return _selectedDeprAdjustment; }
            set
            {
                _selectedDeprAdjustment = value;
                OnChange("SelectedDeprAdjustment");
            }
        }
        internal string Item
        {
            get { return _item; }
            set
            {
                _item = value;
                OnChange("Item");
            }
        }
        internal double Age
        {
            get { return _age; }
            set
            {
                _age = value;
                OnChange("Age");
                OnAgeChanged();
            }
        }
        internal double LifeExpectancy
        {
            get { return _lifeExpectancy; }
            set
            {
                _lifeExpectancy = value;
                OnChange("LifeExpectancy");
                OnLifeExpectancyChanged();
            }
        }
        internal double FinalDepreciation
        {
            get
            {

                return _finalDepreciation;
            }
            set
            {
                _finalDepreciation = value;
                OnChange("FinalDepreciation");
                OnFinalDepreciationChanged();
            }
        }
        private string _selectedDeprAdjustment;
        #endregion
        #region Properties can be changed by interactions with other properties
        internal double Depreciation
        {
            get { return _depreciation; }
            set
            {
                _depreciation = value;
                OnChange("Depreciation");
            }
        }

        internal double RDF
        {
            get { return _rdf; }
            set
            {
                _rdf = value;
                OnChange("RDF");
            }
        }
        #endregion
        #region Depreciation Adjustments
        /// <summary>
        /// The three depreciation adjustment basis texts offered as the choices for
        /// SelectedDeprAdjustment.
        /// </summary>
        internal List<string> DeprAdjustments { get; private set; }
        private void InitDepreciationAdjustment()
        {
            DeprAdjustments = new List<string>
            {
                RS.DEPR_ADJ_BASIS_AVG, RS.DEPR_ADJ_BASIS_BELOW_AVG, RS.DEPR_ADJ_BASIS_ABOVE_AVG
            };
        }
        #endregion
        #endregion

        #region Initializations

        public ItemDepreciationListModel(VIDeprItemDoc deprItem)
        {
            InitDepreciationAdjustment();
            // RDF starts at 1.0 and is recalculated once FinalDepreciation is set at the end of
            // the constructor.
            RDF = 1.0;
            Item = deprItem.Item;
            // Age is set while LifeExpectancy is still 0, so the first computed Depreciation is 0,
            // and the next line recomputes it.
            Age = deprItem.Age;
            LifeExpectancy = deprItem.LifeExp;
            // Overwrites the percentage computed from age and life expectancy with the stored one.
            Depreciation = deprItem.DepreciationPct;
            SelectedDeprAdjustment = deprItem.GetDeprAdjBasisText();
            FinalDepreciation = deprItem.FinalDeprPct;
        }
        #endregion

        #region Private methods
        #region Final Depreciation logic
        /// <summary>
        /// Maps the final depreciation percentage to RDF: 36 to 65 gives 1.5, 66 and above gives 2,
        /// and below 36 gives 1. For example, 50 gives 1.5 and 80 gives 2.
        /// </summary>
        private void OnFinalDepreciationChanged()
        {
            var rdf = 1.0;
            if (_finalDepreciation >= 36 && _finalDepreciation <= 65)
                rdf = 1.5;
            else if (_finalDepreciation >= 66)
                rdf = 2;
            RDF = rdf;
        }
        #endregion
        #region Depreciation logic
        private void OnLifeExpectancyChanged()
        {
            CalculateDepreciationPct();
        }

        private void OnAgeChanged()
        {
            CalculateDepreciationPct();
        }

        private void CalculateDepreciationPct()
        {
            // Age as a percentage of life expectancy, capped at 100: age 5 over 20 years gives 25,
            // and age 30 over 20 gives 100. A life expectancy of zero or less gives 0 instead of
            // dividing.
            Depreciation = _lifeExpectancy > 0 ? Math.Min(100, 100.0 * (_age / _lifeExpectancy)) : 0;
        }
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached, which is the case throughout the constructor.
        /// </summary>
        private void OnChange(string propertyName)
        {
            if (OnPropertyChanged != null)
                OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
