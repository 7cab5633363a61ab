/*
 * Edits a single permit fee document through display strings. Two dictionaries map resource text
 * to the fee's calculation-type and tax-as enums, and the selection setters turn a chosen string
 * back into the enum on the fee. Most other properties read or write fee fields directly, while
 * the Enabled and Visible properties follow from the current calculation type. The fee-taking
 * constructor first runs the plain one, whose defaults land on a throwaway fee, then swaps in the
 * real fee and matches the selections to its stored values.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using System.Collections.Generic;
using Ixrerio.Data.Res;
using System.Collections.ObjectModel;
using static Core.Data.PreferenceChanges;
using System;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class AdditionalChargeModel : IModel
    {
        /// <summary>
        /// Maps display text to calculation type; SetCalculationTypes fills it, and the plain
        /// constructor leaves it empty when not all types are available.
        /// </summary>
        private readonly Dictionary<string, PermitFeeCalcType> _calculationTypes;
        private readonly Dictionary<string, PermitFeeTaxAsType> _taxAsTypes;

        private PermitFeeDoc _fee;

        [NotNull]
        private string _currentCalculation;

        /// <summary>
        /// Set only by the fee-taking constructor's lookup or by SelectedTaxAsItems; the plain
        /// constructor leaves it null.
        /// </summary>
        [NotNull]
        public string _currentTaxAsItem;

        /// <summary>
        /// Starts as an empty delegate, so the Definition setter can invoke it without a null
        /// check.
        /// </summary>
        public Action<string> DefinitionChanged = delegate{};
        
        public AdditionalChargeModel(
            [NotNull] ObservableCollection<string> coveragesFromSettings,
            [NotNull] ObservableCollection<string> tags,
            bool allCalcTypesAvailable)
        {
            _fee = new PermitFeeDoc();
            Coverages = coveragesFromSettings;
            ItemsList = tags;
            _calculationTypes = new Dictionary<string, PermitFeeCalcType>();

            // When not all types are available, the dictionary stays empty here and no calculation
            // is selected; the fee-taking constructor fills it later.
            if (allCalcTypesAvailable)
            {
                SetCalculationTypes(true);
                SelectedCalculationType = CalculationTypes[0];
            }

            _taxAsTypes = new Dictionary<string, PermitFeeTaxAsType>
            {
                {RS.FEE_TAX_AS_TYPE_NONE, PermitFeeTaxAsType.None},
                {RS.FEE_TAX_AS_TYPE_LABOR, PermitFeeTaxAsType.Labor},
                {RS.FEE_TAX_AS_TYPE_MATERIAL, PermitFeeTaxAsType.Material},
                {RS.FEE_TAX_AS_TYPE_EQUIPMENT, PermitFeeTaxAsType.Equipment},
            };
            
            // Throws if tags is empty, unlike coverages, whose count is checked first.
            SelectedItemList = ItemsList[0];

            if (Coverages.Count > 0)
            {
                SelectedCoverage = Coverages[0];
            }

            RateValue = 0;
            MaxValue = 0;
        }

        public AdditionalChargeModel(
            [NotNull] PermitFeeDoc fee,
            [NotNull] ObservableCollection<string> coveragesFromSettings,
            [NotNull] ObservableCollection<string> tags,
            bool allCalcTypesAvailable)
            : this(coveragesFromSettings, tags, allCalcTypesAvailable)
        {
            // Because the fee is replaced here, the defaults the chained constructor wrote (first
            // tag, first coverage, zero rate and max, first calculation type) stay on the
            // discarded fee, and the given fee keeps its own values.
            _fee = fee;

            if (!allCalcTypesAvailable)
            {
                // For a restricted list, SetCalculationTypes reads the fee's current type, so it
                // has to run after the fee is swapped in.
                SetCalculationTypes(allCalcTypesAvailable);
            }

            // If no key matches, _currentCalculation keeps the first-key choice made by the
            // chained constructor, or stays null in the restricted case.
            foreach (KeyValuePair<string, PermitFeeCalcType> calculationType in _calculationTypes)
            {
                if (calculationType.Value == _fee.CalculationType)
                {
                    _currentCalculation = calculationType.Key;
                }
            }

            foreach (var key in _taxAsTypes)
            {
                if (key.Value == _fee.TaxAsType)
                {
                    _currentTaxAsItem = key.Key;
                }
            }
        }

        private void SetCalculationTypes(bool allCalcTypesAvailable)
        {
            // Flat is always offered; each other type is added when all types are allowed or when
            // it is the fee's current type. Example: a restricted fee stored as LaborHours gets
            // Flat and LaborHours only, so it can keep its type but cannot switch to another
            // restricted one.
            _calculationTypes.Add(RS.FEE_CALC_TYPE_FLAT, PermitFeeCalcType.Flat);
            if (allCalcTypesAvailable || _fee.CalculationType == PermitFeeCalcType.PercentOfCoverage)
            {
                _calculationTypes.Add(RS.FEE_CALC_TYPE_COV, PermitFeeCalcType.PercentOfCoverage);
            }
            if (allCalcTypesAvailable || _fee.CalculationType == PermitFeeCalcType.PercentOfItems)
            {
                _calculationTypes.Add(RS.FEE_CALC_TYPE_ITEMS, PermitFeeCalcType.PercentOfItems);
            }
            if (allCalcTypesAvailable || _fee.CalculationType == PermitFeeCalcType.PerPersonDay)
            {
                _calculationTypes.Add(RS.FEE_CALC_TYPE_PERSON_DAY, PermitFeeCalcType.PerPersonDay);
            }
            if (allCalcTypesAvailable || _fee.CalculationType == PermitFeeCalcType.LaborHours)
            {
                _calculationTypes.Add(RS.FEE_CALC_TYPE_LABOR_HOURS, PermitFeeCalcType.LaborHours);
            }
        }

        /// <summary>
        /// Builds a new collection on every read, so adding to the returned collection does not
        /// change the dictionary.
        /// </summary>
        public ObservableCollection<string> CalculationTypes
        {
            get { return new ObservableCollection<string>(_calculationTypes.Keys); }
        }

        [NotNull]
        public string SelectedCalculationType
        {
            get { return _currentCalculation; }
            // An unknown string falls back to the first listed type instead of being rejected;
            // with an empty list, that fallback index throws.
            set
            {
                if (_calculationTypes.ContainsKey(value))
                {
                    _currentCalculation = value;
                    _fee.CalculationType = _calculationTypes[value];
                }
                else
                {
                    _currentCalculation = CalculationTypes[0];
                    _fee.CalculationType = _calculationTypes[_currentCalculation];
                }
            }
        }

        [NotNull]
        public ObservableCollection<string> Coverages { get; set; }

        [NotNull]
        public string SelectedCoverage
        {
            get { return _fee.CoverageName; }
            set
            {
                _fee.CoverageName = value;
            }
        }

        public ObservableCollection<string> ItemsList { get; set; }
        public string SelectedItemList
        {
            get { return _fee.ItemList; }
            set
            {
                _fee.ItemList = value;
            }
        }

        public ObservableCollection<string> TaxAsItems
        {
            get { return new ObservableCollection<string>(_taxAsTypes.Keys); }
        }

        [NotNull]
        public string SelectedTaxAsItems
        {
            get { return _currentTaxAsItem; }
            // Unlike the calculation setter, an unknown string here throws from the dictionary
            // lookup.
            set
            {
                _currentTaxAsItem = value;
                _fee.TaxAsType = _taxAsTypes[_currentTaxAsItem];
            }
        }

        public NumberBoxFormat RateFormat
        {
            get
            {
                // Needs a selected calculation type that is in the dictionary; reading this before
                // one is set throws.
                PermitFeeCalcType calcType = _calculationTypes[_currentCalculation];
                if (calcType == PermitFeeCalcType.PercentOfCoverage || calcType == PermitFeeCalcType.PercentOfItems)
                {
                    return NumberBoxFormat.Percent;
                }
                
                return NumberBoxFormat.Currency;
            }
        }

        public double RateValue
        {
            get { return _fee.Amount; }
            set { _fee.Amount = value; }
        }

        public string Definition
        {
            get
            {
                return _fee.Description;
            }
            set
            {
                _fee.Description = value;
                DefinitionChanged(value);
            }
        }
        public bool ApplyOandP
        {
            get { return _fee.ApplyAddons; }
            set
            {
                _fee.ApplyAddons = value;
            }
        }

        public double MaxValue
        {
            get { return _fee.Max; }
            set { _fee.Max = value; }
        }

        public bool CoveragesEnabled
        {
            // Reads the fee's stored type directly, while the next two properties go through
            // _currentCalculation; the calculation setter updates both together.
            get { return _fee.CalculationType == PermitFeeCalcType.Flat || _fee.CalculationType == PermitFeeCalcType.PercentOfCoverage; }
        }

        public bool ItemsListEnabled
        {
            get { return _calculationTypes[_currentCalculation] == PermitFeeCalcType.PercentOfItems || _calculationTypes[_currentCalculation] == PermitFeeCalcType.PerPersonDay; }
        }

        public bool MaxEnabled
        {
            get { return _calculationTypes[_currentCalculation] != PermitFeeCalcType.Flat;}
        }

        public bool TagsVisible
        {
            get { return _fee.CalculationType == PermitFeeCalcType.PerPersonDay; }
        }

        public bool TextBoxItemsVisible
        {
            get { return !TagsVisible; }
        }

        /// <summary>
        /// The parent list uses this ID to remove the fee from its document.
        /// </summary>
        public int ID
        {
            get { return _fee.ID; }
        }
    }
}
