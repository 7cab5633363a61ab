/*
 * Collects the depreciation settings for a global estimate change: kind and amount, recoverable
 * status, use, age, and which items they apply to. The view reads the lists and selected indexes,
 * sets properties, and is told of changes through OnPropertyChange. Choosing a depreciation kind
 * reconfigures the CalcBoxModel that holds the amount. FillGlobalEstChangesReturn turns the
 * selections into values and "Change…" flags on the GlobalEstChangesReturn passed to the
 * constructor, where each flag tells whether its value applies.
 */
using System;
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class DepreciationModel : IModel
    {
        /// <summary>
        /// The item scope a depreciation change targets; the field starts at All because that is
        /// the first value.
        /// </summary>
        enum ReplaceItem
        {
            All,
            OnlyWithNoDepr,
            OnlyWithDepr,
        }
        internal Action<string> OnPropertyChange;
        readonly GlobalEstChangesReturn _ret;
        readonly EstData _estData;
        bool _isVisible;
        readonly List<DeprecType> _deprList = new List<DeprecType>();
        CalcBoxModel _deprCalcBoxModel;
        bool _isDepreciateBy;
        bool _isAgeUseEnabled;
        /// <summary>
        /// Age is left unchanged by default until the view clears this flag.
        /// </summary>
        bool _doNotChangeAge = true;
        List<String> _useList = new List<string>();
        List<String> _deprTypeList = new List<string>();
        ReplaceItem _replaceItem;
        private double _age;
        KeyValuePair<DeprecType, string> _selectedDepreciation;
        int _selectedUseIndex;
        int _selectedDeprTypeIndex;
        bool _isDeprCalcBoxVisible;

        public DepreciationModel(GlobalEstChangesReturn ret, EstData estData)
        {
            _ret = ret;
            _estData = estData;
            // The calc box is created first, so it exists before any depreciation kind selection
            // reconfigures it.
            InitDeprCalcBox();
            InitDepreciationList();
            InitDepreciationTypeList();
            InitUseList();
        }
        internal bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnChange("IsVisible");
            }
        }
        internal double Age
        {
            get { return _age; }
            set
            {
                _age = value;
                OnChange("Age");
            }
        }
        internal CalcBoxModel DeprCalcBoxModel
        {
            get
            {
                return _deprCalcBoxModel;
            }
            set
            {
                _deprCalcBoxModel = value;
                OnChange("DeprCalcBoxModel");
            }
        }
        internal bool IsDepreciateByChecked
        {
            get
            {
                return _isDepreciateBy;
            }
            set
            {
                _isDepreciateBy = value;
                OnChange("IsDepreciateByChecked");
            }
        }
        /// <summary>
        /// This property is the inverse view of the same field as IsDepreciateByChecked, so exactly
        /// one of the two options reads as checked.
        /// </summary>
        internal bool DoNotChangeDeprChecked
        {
            get { return !_isDepreciateBy; }
            set { _isDepreciateBy = !value; }
        }

        /// <summary>
        /// The three scope properties act like radio buttons. Setting one to true selects its
        /// scope, and setting false is ignored, so clearing the old button cannot undo the newly
        /// chosen one.
        /// </summary>
        internal bool IsAllItems
        {
            get { return _replaceItem == ReplaceItem.All; }
            set
            {
                if (value) _replaceItem = ReplaceItem.All;
            }
        }
        internal bool IsItemsWithDepr
        {
            get { return _replaceItem == ReplaceItem.OnlyWithDepr; }
            set
            {
                if (value) _replaceItem = ReplaceItem.OnlyWithDepr;
            }
        }
        internal bool IsItemsWithNoDepr
        {
            get { return _replaceItem == ReplaceItem.OnlyWithNoDepr; }
            set
            {
                if (value) _replaceItem = ReplaceItem.OnlyWithNoDepr;
            }
        }
        internal bool DoNotChangeAge
        {
            get
            {
                return _doNotChangeAge;
            }
            set
            {
                _doNotChangeAge = value;
                OnChange("DoNotChangeAge");
            }
        }
        public bool IsAgeUseEnabled
        {
            get
            {
                return _isAgeUseEnabled;
            }
            set
            {
                _isAgeUseEnabled = value;
                OnChange("IsAgeUseEnabled");
            }
        }
        internal List<DeprecType> DeprList
        {
            get { return _deprList; }
        }
        internal KeyValuePair<DeprecType, string> SelectedDepreciation
        {
            get
            {
                return _selectedDepreciation;
            }
            set
            {
                _selectedDepreciation = value;
                OnChange("SelectedDepreciation");
                // Every assignment, even of the same kind, resets the amount to 0 through
                // SelectedDepreciationChanged.
                SelectedDepreciationChanged();
            }
        }
        internal List<String> UseList
        {
            get { return _useList; }
        }
        internal int SelectedUseIndex
        {
            get
            {
                return _selectedUseIndex;
            }
            set
            {
                _selectedUseIndex = value;
                OnChange("SelectedUseIndex");
            }
        }
        internal List<String> DeprTypeList
        {
            get { return _deprTypeList; }
        }
        internal int SelectedDeprTypeIndex
        {
            get
            {
                return _selectedDeprTypeIndex;
            }
            set
            {
                _selectedDeprTypeIndex = value;
                OnChange("SelectedDeprTypeIndex");
            }
        }
        internal bool IsDeprCalcBoxVisible
        {
            get { return _isDeprCalcBoxVisible; }
            set
            {
                _isDeprCalcBoxVisible = value;
                OnChange("IsDeprCalcBoxVisible");
            }
        }
        void InitDepreciationTypeList()
        {
            // This order fixes the index meanings used in FillGlobalEstChangesReturn: 0 leaves it
            // unchanged, 1 is recoverable and 2 is non-recoverable.
            _deprTypeList.AddRange(new List<string> {RS.PL_UI_EXT_DONT_CHANGE, RS.RECOVERABLE, RS.DEPR_NON_RECOVERABLE});
            SelectedDeprTypeIndex = 0;
        }
        void InitUseList()
        {
            // The order must match the use switch in FillGlobalEstChangesReturn: 0 leaves use
            // unchanged, and 1 to 5 map to Heavy, InsReplaced, Light, New and Normal.
            _useList.AddRange(new List<string> { RS.PL_UI_EXT_DONT_CHANGE, RS.DEPREC_USE_HEAVY, RS.DEPREC_USE_INS_REPLACED, RS.DEPREC_USE_LIGHT, RS.DEPREC_USE_NEW, RS.DEPREC_USE_NORMAL });
            SelectedUseIndex = 0;
        }
        void InitDeprCalcBox()
        {
            DeprCalcBoxModel = new CalcBoxModel {Format = CalcBoxFormat.Number};
        }
        void InitDepreciationList()
        {
            _deprList.Clear();
            _deprList.Add(DeprecType.DeprPhysical);
            _deprList.Add(DeprecType.DeprMoral);
            _deprList.Add(DeprecType.DeprEcon);
        }
        void OnChange(string propName)
        {
            Action<string> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }

        void SelectedDepreciationChanged()
        {
            // A wide upper bound is restored first, so a cap left by an earlier physical selection
            // does not carry over to another kind.
            DeprCalcBoxModel.MaxValue = Convert.ToDouble(999999999999.99);
            DeprCalcBoxModel.DoubleVal = 0;
            // Economic depreciation takes no amount, so the box is hidden for it.
            IsDeprCalcBoxVisible = SelectedDepreciation.Key != DeprecType.DeprEcon;
            // Only physical depreciation is capped, by the limit in the system settings.
            if (SelectedDepreciation.Key == DeprecType.DeprPhysical)
                DeprCalcBoxModel.MaxValue = _estData.Xm8State.SystemSettings.MaxDepreciationLimit;
        }
        public void FillGlobalEstChangesReturn()
        {
            if (DoNotChangeDeprChecked)
                _ret.ChangeDepreciation = false;
            else
            {
                _ret.ChangeDepreciation = true;
                // The kind is written only when one was picked; otherwise DepreciationType keeps
                // whatever the return object already held.
                if (SelectedDepreciation.Key != DeprecType.Unknown) _ret.DepreciationType = SelectedDepreciation.Key;
            }

            // An index outside 0 to 2 leaves ChangeRecoverable untouched.
            switch (SelectedDeprTypeIndex)
            {
                case 0: _ret.ChangeRecoverable = false; break;
                case 1:
                    _ret.ChangeRecoverable = true; _ret.Recoverable = true; break;
                case 2:
                    _ret.ChangeRecoverable = true; _ret.Recoverable = false; break;
            }
            switch (SelectedUseIndex)
            {
                case 0:
                    _ret.ChangeUse = false;
                    break;
                case 1:
                    _ret.ChangeUse = true;
                    _ret.NewDeprUse = DeprecUse.Heavy;
                    break;
                case 2:
                    _ret.ChangeUse = true;
                    _ret.NewDeprUse = DeprecUse.InsReplaced;
                    break;
                case 3:
                    _ret.ChangeUse = true;
                    _ret.NewDeprUse = DeprecUse.Light;
                    break;
                case 4:
                    _ret.ChangeUse = true;
                    _ret.NewDeprUse = DeprecUse.New;
                    break;
                // Index 5 (Normal) lands here, as would any other index not listed above.
                default:
                    _ret.ChangeUse = true;
                    _ret.NewDeprUse = DeprecUse.Normal;
                    break;
            }
            // The item scope is written whether or not depreciation itself changes.
            if (_replaceItem == ReplaceItem.OnlyWithDepr)
                _ret.ReplaceOptionSelected = GlobalEstChangesReturn.ReplaceOption.OnlyWith;
            else if (_replaceItem == ReplaceItem.OnlyWithNoDepr)
                _ret.ReplaceOptionSelected = GlobalEstChangesReturn.ReplaceOption.OnlyWithout;
            else
                _ret.ReplaceOptionSelected = GlobalEstChangesReturn.ReplaceOption.AllItems;
            // The amount is copied even when depreciation is not being changed; ChangeDepreciation
            // and DepreciationChanged, which always hold the same value, tell whether it applies.
            _ret.NewDepr = _deprCalcBoxModel.DoubleVal;
            _ret.DepreciationChanged = !DoNotChangeDeprChecked;
            // When age is kept, neither NewAge nor ChangeAge is written, so both keep whatever the
            // return object already held.
            if (!_doNotChangeAge)
            {
                _ret.NewAge = Age;
                _ret.ChangeAge = true;
            }
        }
    }
}
