/*
 * Holds one coverage row's amounts and flags for a vendor-invoice claim summary panel. Every
 * setter raises OnPropertyChanged with its property name. The RC, Deferred, Deductible and Salvage
 * setters also raise ValueChanged with this model, while ACV raises ACVValueChanged instead.
 * RemoveCommand runs RemoveLinkClicked, which hides the row, zeroes its values, raises
 * ValueChanged once and then raises CoverageRemoved.
 */
namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    using System;
    using System.Windows.Input;
    using Core.Sys;

    public class ClaimSummaryDetailPanelModel : IModel
    {
        #region Declartions
        /// <summary>
        /// Backing fields; ClearData writes them directly, so clearing raises no per-property
        /// notifications.
        /// </summary>
        private double _rc;
        private double _deferred;
        private double _deductible;
        private double _salvage;
        private double _acv;
        private bool _isInsured;
        private bool _isLienHolder;
        private bool _isReleased;

        /// <summary>
        /// Raised with the changed property's name, as plain text.
        /// </summary>
        internal event Action<string> OnPropertyChanged;
        /// <summary>
        /// Passes this model, so a listener that watches several rows can tell which row changed.
        /// </summary>
        internal event Action<ClaimSummaryDetailPanelModel> ValueChanged;
        /// <summary>
        /// Raised without arguments when ACV is set; ACV changes do not raise ValueChanged.
        /// </summary>
        internal event Action ACVValueChanged;
        internal event VoidDelegate CoverageRemoved;
        #endregion Declartions

        #region Properties
        public ICommand RemoveCommand;
        private string _coverage = string.Empty;
        private string _perilCode = string.Empty;

        internal int ID { get; set; }

        /// <summary>
        /// These flags start true, so a new row is visible, removable and included in calculation.
        /// </summary>
        private bool _isRemoveLinkEnabled = true;
        private bool _isVisible = true;
        private bool _isRemoveLinkVisible = true;
        private bool _isCalculationEnabled = true;
        #endregion Properties

        #region Constructors

        public ClaimSummaryDetailPanelModel(int id)
        {
            ID = id;
            // RemoveCommand runs RemoveLinkClicked through RelayCommand.
            RemoveCommand = new RelayCommand(RemoveLinkClicked);
        }
        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Resets values through their fields, not their setters, so bound views get no property
        /// notifications; only ValueChanged fires, once, at the end. IsVisible, IsReleased and the
        /// remove-link flags keep their values.
        /// </summary>
        private void ClearData()
        {
            _coverage = string.Empty;
            _perilCode = string.Empty;
            _rc = 0;
            _deferred = 0.0;
            _deductible = 0.0;
            _salvage = 0;
            _acv = 0;
            _isInsured = false;
            _isLienHolder = false;
            this.OnValueChanged();
        }

        private void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this);
            }
        }

        private void OnChange(string propertyName)
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(propertyName);
            }
        }

        #endregion

        #region Internal Properties

        internal bool IsVisible
        {
            get { return _isVisible; }
            set 
            { 
                _isVisible = value; 
                OnChange("IsVisible"); 
            }
        }

        internal bool IsCalculationEnabled
        {
            get { return _isCalculationEnabled; }
            set 
            { 
                _isCalculationEnabled = value;
                OnChange("IsCalculationEnabled");
            }
        }

        internal bool IsRemoveLinkEnabled
        {
            get { return _isRemoveLinkEnabled; }
            set 
            { 
                _isRemoveLinkEnabled = value;
                OnChange("IsRemoveLinkEnabled");
            }
        }
        
        internal bool IsRemoveLinkVisible
        {
            get { return _isRemoveLinkVisible; }
            set {
                _isRemoveLinkVisible = value;
                OnChange("IsRemoveLinkVisible");
            }
        }
        

        internal string Coverage
        {
            get { return _coverage; }
            set 
            {
                _coverage = value;
                OnChange("Coverage");
            }
        }

        internal string PerilCode
        {
            get { return _perilCode; }
            set
            {
                _perilCode = value;
                OnChange("PerilCode");
            }
        }

        internal double RC
        {
            get { return _rc; }
            set
            {
                _rc = value;
                OnChange("RC");
                OnValueChanged();
            }
        }

        internal double Deferred
        {
            get { return _deferred; }
            set 
            {
                _deferred = value;
                OnChange("Deferred");
                OnValueChanged();
            }
        }

        internal double Deductible
        {
            get { return _deductible; }
            set 
            {
                _deductible = value;
                OnChange("Deductible");
                OnValueChanged();
            }
        }

        internal double Salvage
        {
            get { return _salvage; }
            set
            {
                _salvage = value;
                OnChange("Salvage");
                OnValueChanged();
            }
        }
        
        internal double ACV
        {
            get { return _acv; }
            set
            {
                _acv = value;
                OnChange("ACV");
                // Unlike the other amounts, ACV raises ACVValueChanged and not ValueChanged.
                if (ACVValueChanged != null)
                {
                    ACVValueChanged();
                }
            }
        }

        internal bool IsInsured
        {
            get { return _isInsured; }
            set 
            { 
                _isInsured = value; 
                OnChange("IsInsured"); 
            }
        }

        internal bool IsLienHolder
        {
            get { return _isLienHolder; }
            set 
            { 
                _isLienHolder = value; 
                OnChange("IsLienHolder"); 
            }
        }

        internal bool IsReleased
        {
            get { return _isReleased; }
            set
            {
                _isReleased = value;
                OnChange("IsReleased");
                // IsReleased also announces the name "IsHold", so anything bound to that name
                // re-reads whenever IsReleased changes.
                OnChange("IsHold");
            }
        }
        #endregion Internal Properties

        /// <summary>
        /// The row is hidden first, then cleared, so ValueChanged listeners see zero amounts before
        /// CoverageRemoved is raised.
        /// </summary>
        private void RemoveLinkClicked()
        {
            this.IsVisible = false;
            this.ClearData();
            if (CoverageRemoved != null)
            {
                CoverageRemoved();
            }
        }
    }
}
