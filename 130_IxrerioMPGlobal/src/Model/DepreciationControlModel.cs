/*
 * Holds the state behind a depreciation options panel: checked and enabled flags for five
 * depreciation kinds, a visibility flag, and minimum and maximum depreciation values. Flags are
 * read lazily from the IsAvailable callback given to the constructor and cached. Setters report
 * changes by property name through PropertyChanged. Click handlers and the min/max setters then
 * raise DepreciateOptionsChanged with the model itself, so one subscriber can react to any option
 * change. CleanUpModel clears IsAvailable, so afterwards only cached values can still be read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.Global.Model {
    /// <summary>
    /// Implements IModel; the WPF-facing parts are the internal click handlers, whose signature
    /// matches a RoutedEventHandler.
    /// </summary>
    public class DepreciationControlModel : IModel {
        /// <summary>
        /// Receives the whole model rather than a changed value, so a subscriber re-reads whichever
        /// options it needs.
        /// </summary>
        public delegate void DepreciateOptionsChangedDelegate(DepreciationControlModel model);
        public delegate void OnPropertyChangedDelegate(string propertyName);

        public OnPropertyChangedDelegate PropertyChanged { get; set; }
        /// <summary>
        /// Answers whether a feature key is on. Every uncached flag read, every Enabled set and
        /// every DepreciateOPVisible read calls it.
        /// </summary>
        internal Func<AvailableEnum, bool> IsAvailable;
        private DepreciateOptionsChangedDelegate DepreciateOptionsChangedEvent;

        /// <summary>
        /// The limit is stored once here and has no setter, so MaxDepreciationLimit is fixed for
        /// the model's lifetime.
        /// </summary>
        public DepreciationControlModel([NotNull] Func<AvailableEnum, bool> isAvailable, Double maxDepreciationLimit) {
            IsAvailable = isAvailable;
            _maxDepreciationLimit = maxDepreciationLimit;
        }

        /// <summary>
        /// Clears IsAvailable and the public handlers, but not DepreciateOptionsChangedEvent. After
        /// this call, reading an uncached Checked or Enabled flag, setting any Enabled flag, or
        /// reading DepreciateOPVisible invokes a null delegate and throws NullReferenceException.
        /// </summary>
        public void CleanUpModel() {
            IsAvailable = null;
            MaxDeprChanged = null;
            MinDeprChanged = null;
            DepreciateMaterialClicked = null;
            DepreciateNonMaterialClicked = null;
            DepreciateRemovalClicked = null;
            DepreciateOPClicked = null;
            DepreciateSalesTaxClicked = null;
            PropertyChanged = null;
        }

        /// <summary>
        /// Uses explicit accessors over a private field so that OnDepreciateOptionsChanged can
        /// invoke the combined delegate. Delegate.Remove leaves the list unchanged if the handler
        /// was never added.
        /// </summary>
        public event DepreciateOptionsChangedDelegate DepreciateOptionsChanged {
            add { DepreciateOptionsChangedEvent = (DepreciateOptionsChangedDelegate)Delegate.Combine(DepreciateOptionsChangedEvent, value); }
            remove { DepreciateOptionsChangedEvent = (DepreciateOptionsChangedDelegate)Delegate.Remove(DepreciateOptionsChangedEvent, value); }
        }

        public event EventHandler DepreciateMaterialClicked;
        /// <summary>
        /// Forwards the click to DepreciateMaterialClicked subscribers first and then raises
        /// DepreciateOptionsChanged. The second step runs even when nobody handles the click. The
        /// other four click handlers follow the same order.
        /// </summary>
        internal void DepMaterialClicked(object sender, RoutedEventArgs e) {
            if (DepreciateMaterialClicked != null)
                DepreciateMaterialClicked(sender, e);
            OnDepreciateOptionsChanged();
        }
        public event EventHandler DepreciateNonMaterialClicked;
        internal void DepNonMaterialClicked(object sender, RoutedEventArgs e) {
            if (DepreciateNonMaterialClicked != null)
                DepreciateNonMaterialClicked(sender, e);
            OnDepreciateOptionsChanged();
        }
        public event EventHandler DepreciateRemovalClicked;
        /// <summary>
        /// Removal has its own click event, although its flags below are keyed on the
        /// DepreciateLabor entries.
        /// </summary>
        internal void DepRemovalClicked(object sender, RoutedEventArgs e) {
            if (DepreciateRemovalClicked != null)
                DepreciateRemovalClicked(sender, e);
            OnDepreciateOptionsChanged();
        }
        public event EventHandler DepreciateOPClicked;
        internal void DepOPClicked(object sender, RoutedEventArgs e) {
            if (DepreciateOPClicked != null)
                DepreciateOPClicked(sender, e);
            OnDepreciateOptionsChanged();
        }
        public event EventHandler DepreciateSalesTaxClicked;
        internal void DepSalesTaxClicked(object sender, RoutedEventArgs e) {
            if (DepreciateSalesTaxClicked != null)
                DepreciateSalesTaxClicked(sender, e);
            OnDepreciateOptionsChanged();
        }

        /// <summary>
        /// A null value means the flag has not been read yet. The first getter call fills it from
        /// IsAvailable.
        /// </summary>
        private bool? _depreciateMaterialChecked, _depreciateNonMaterialChecked, _depreciateRemovalChecked, _depreciateOpChecked, _depreciateSalesTaxChecked;

        public bool DepreciateMaterialChecked {
            get {
                // On first read the value goes through the property setter, not the field, so
                // reading raises PropertyChanged once. For example, if
                // IsAvailable(DepreciateMaterial) is true, the first get stores true, notifies
                // "DepreciateMaterialChecked" and returns true. Later reads return the cached
                // value without notifying.
                return _depreciateMaterialChecked ?? (DepreciateMaterialChecked = IsAvailable(AvailableEnum.DepreciateMaterial));
            }
            set {
                // Any value is accepted and always notifies, even when it is unchanged. Unlike the
                // Enabled setters, no availability check applies.
                _depreciateMaterialChecked = value;
                OnChange("DepreciateMaterialChecked");
            }
        }
        public bool DepreciateNonMaterialChecked {
            get {
                return _depreciateNonMaterialChecked ?? (DepreciateNonMaterialChecked = IsAvailable(AvailableEnum.DepreciateNonMaterial));
            }
            set {
                _depreciateNonMaterialChecked = value;
                OnChange("DepreciateNonMaterialChecked");
            }
        }
        public bool DepreciateRemovalChecked {
            get {
                // Seeded from the DepreciateLabor key, not a removal-named one.
                return _depreciateRemovalChecked ?? (DepreciateRemovalChecked = IsAvailable(AvailableEnum.DepreciateLabor));
            }
            set {
                _depreciateRemovalChecked = value;
                OnChange("DepreciateRemovalChecked");
            }
        }
        public bool DepreciateOPChecked {
            get {
                return _depreciateOpChecked ?? (DepreciateOPChecked = IsAvailable(AvailableEnum.DepreciateOp));
            }
            set {
                _depreciateOpChecked = value;
                OnChange("DepreciateOPChecked");
            }
        }
        public bool DepreciateSalesTaxChecked {
            get {
                return _depreciateSalesTaxChecked ?? (DepreciateSalesTaxChecked = IsAvailable(AvailableEnum.DepreciateSalesTax));
            }
            set {
                _depreciateSalesTaxChecked = value;
                OnChange("DepreciateSalesTaxChecked");
            }
        }

        /// <summary>
        /// A null value means not yet read. The first read caches the _Users availability result.
        /// </summary>
        private bool? _depreciateMaterialEnabled, _depreciateNonMaterialEnabled, _depreciateRemovalEnabled, _depreciateOpEnabled, _depreciateSalesTaxEnabled;

        public bool DepreciateMaterialEnabled {
            get {
                // This assigns the field directly, so the first read raises no notification.
                // GetValueOrDefault(false) never sees null here, because the assignment always
                // yields a bool.
                return _depreciateMaterialEnabled ?? (_depreciateMaterialEnabled = IsAvailable(AvailableEnum.DepreciateMaterial_Users)).GetValueOrDefault(false);
            }
            set {
                // The change is kept only while the _Users key is available. Otherwise the value
                // is dropped silently and nothing is notified, so the getter keeps returning its
                // previous or seeded value.
                if (IsAvailable(AvailableEnum.DepreciateMaterial_Users)) {
                    _depreciateMaterialEnabled = value;
                    OnChange("DepreciateMaterialEnabled");
                }
            }
        }

        public bool DepreciateNonMaterialEnabled {
            get {
                return _depreciateNonMaterialEnabled ?? (_depreciateNonMaterialEnabled = IsAvailable(AvailableEnum.DepreciateNonMaterial_Users)).GetValueOrDefault(false);
            }
            set {
                if (IsAvailable(AvailableEnum.DepreciateNonMaterial_Users)) {
                    _depreciateNonMaterialEnabled = value;
                    OnChange("DepreciateNonMaterialEnabled");
                }
            }
        }

        public bool DepreciateRemovalEnabled {
            get {
                return _depreciateRemovalEnabled ?? (_depreciateRemovalEnabled = IsAvailable(AvailableEnum.DepreciateLabor_Users)).GetValueOrDefault(false);
            }
            set {
                if (IsAvailable(AvailableEnum.DepreciateLabor_Users)) {
                    _depreciateRemovalEnabled = value;
                    OnChange("DepreciateRemovalEnabled");
                }
            }
        }

        public bool DepreciateOPEnabled {
            get {
                return _depreciateOpEnabled ?? (_depreciateOpEnabled = IsAvailable(AvailableEnum.DepreciateOp_Users)).GetValueOrDefault(false);
            }
            set {
                if (IsAvailable(AvailableEnum.DepreciateOp_Users)) {
                    _depreciateOpEnabled = value;
                    OnChange("DepreciateOPEnabled");
                }
            }
        }

        public bool DepreciateSalesTaxEnabled {
            get {
                return _depreciateSalesTaxEnabled ?? (_depreciateSalesTaxEnabled = IsAvailable(AvailableEnum.DepreciateSalesTax_Users)).GetValueOrDefault(false);
            }
            set {
                if (IsAvailable(AvailableEnum.DepreciateSalesTax_Users)) {
                    _depreciateSalesTaxEnabled = value;
                    OnChange("DepreciateSalesTaxEnabled");
                }
            }
        }

        /// <summary>
        /// Not cached: IsAvailable(Depr_Sys_Lsil) is called on every read, and no change
        /// notification exists for this property.
        /// </summary>
        public bool DepreciateOPVisible {
            get {
                return IsAvailable(AvailableEnum.Depr_Sys_Lsil);
            }
        }
        private double? _maxDepreciationLimit;
        public double MaxDepreciationLimit {
            get {
                // Always returns the constructor value; GetValueOrDefault is only reached through
                // the non-null field set there.
                return _maxDepreciationLimit.GetValueOrDefault();
            }
        }
        /// <summary>
        /// Reads 0 until the first set, because GetValueOrDefault falls back to 0 for a null
        /// double.
        /// </summary>
        private double? _maxDepreciation;
        public double MaxDepreciation {
            get {
                return _maxDepreciation.GetValueOrDefault();
            }
            // The order is: store, notify "MaxDepreciation", pass the new value to MaxDeprChanged,
            // then raise DepreciateOptionsChanged. Handlers that re-read the model therefore
            // already see the new value. No check against MaxDepreciationLimit or MinDepreciation
            // happens here.
            set {
                _maxDepreciation = value;
                OnChange("MaxDepreciation");
                if (MaxDeprChanged != null)
                    MaxDeprChanged(_maxDepreciation.GetValueOrDefault());
                OnDepreciateOptionsChanged();
            }
        }
        private double? _minDepreciation;
        public double MinDepreciation {
            get {
                return _minDepreciation.GetValueOrDefault();
            }
            // Follows the same store, notify, MinDeprChanged, options-changed order as
            // MaxDepreciation, and also has no range check.
            set {
                _minDepreciation = value;
                OnChange("MinDepreciation");
                if (MinDeprChanged != null)
                    MinDeprChanged(_minDepreciation.GetValueOrDefault());
                OnDepreciateOptionsChanged();
            }
        }
        /// <summary>
        /// The names passed in must match the property names exactly, or listeners keyed on those
        /// names will not react.
        /// </summary>
        private void OnChange(string propertyName) {
            if (PropertyChanged != null) PropertyChanged(propertyName);
        }

        public event Action<Double> MaxDeprChanged, MinDeprChanged;
        public String UniqueID { get; set; }

        protected void OnDepreciateOptionsChanged() {
            if (DepreciateOptionsChangedEvent != null)
                DepreciateOptionsChangedEvent(this);
        }
    }
}
