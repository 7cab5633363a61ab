/*
 * A WPF control that holds its depreciation settings as dependency properties. It keeps four kinds
 * of state: visibility and enabled switches, two pairs of item collection and selected item, three
 * numeric limits, and per-category "checked" and "enabled" flags. Each CLR property only wraps
 * GetValue and SetValue on its registered property. WPF bindings and XAML write through the
 * dependency property directly, so logic added to a wrapper setter would not run for them. No
 * change callbacks, validation or coercion are registered, so every value is stored exactly as it
 * is set.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using System.Collections;
using Core.UI.WPF;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for DepreciationOptions.xaml
    /// </summary>
    public partial class DepreciationOptions : ControlBase
    {
        /// <summary>
        /// Defaults to true, so this switch starts on unless a caller clears it, unlike the
        /// per-category Enabled flags below, which start false.
        /// </summary>
        public static readonly DependencyProperty MaxDepreciationEnabledProperty =
            DependencyProperty.Register("MaxDepreciationEnabled", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(true));

        /// <summary>
        /// Visibility-typed and defaulting to Visible; setting Collapsed frees the layout space,
        /// while Hidden keeps it.
        /// </summary>
        public static readonly DependencyProperty IgnoreDepreciationVisibilityProperty =
            DependencyProperty.Register("IgnoreDepreciationVisibility", typeof (Visibility), typeof (DepreciationOptions),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Also defaults to Visible, and can be set independently of the visibility property above.
        /// </summary>
        public static readonly DependencyProperty DepreciationDefaultVisibilityProperty =
            DependencyProperty.Register("DepreciationDefaultVisibility", typeof (Visibility), typeof (DepreciationOptions),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Typed as non-generic IEnumerable so any collection can be assigned; it stays null until
        /// a caller supplies one.
        /// </summary>
        public static readonly DependencyProperty DepreciationRecoverTypesProperty =
            DependencyProperty.Register("DepreciationRecoverTypes", typeof (IEnumerable), typeof (DepreciationOptions), new PropertyMetadata(
                null));

        /// <summary>
        /// Typed as object and independent of the collection above: nothing here checks that the
        /// selected value belongs to DepreciationRecoverTypes.
        /// </summary>
        public static readonly DependencyProperty SelectedDepreciationRecoverTypeProperty =
            DependencyProperty.Register("SelectedDepreciationRecoverType", typeof (object), typeof (DepreciationOptions),
                new PropertyMetadata(null));

        /// <summary>
        /// Second collection/selection pair, following the same rules as the recover-types pair:
        /// IEnumerable, null by default.
        /// </summary>
        public static readonly DependencyProperty DepreciationByTypesProperty =
            DependencyProperty.Register("DepreciationByTypes", typeof (IEnumerable), typeof (DepreciationOptions), new PropertyMetadata(null));

        /// <summary>
        /// Not checked against DepreciationByTypes; any object, including null, is accepted.
        /// </summary>
        public static readonly DependencyProperty SelectedDepreciationByTypeProperty =
            DependencyProperty.Register("SelectedDepreciationByType", typeof (object), typeof (DepreciationOptions), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to 100, while MaxValue defaults to 0; nothing in this class relates the two, so
        /// MaxValue is never clamped to this limit.
        /// </summary>
        public static readonly DependencyProperty MaximumValueForDepreciationProperty =
            DependencyProperty.Register("MaximumValueForDepreciation", typeof (double), typeof (DepreciationOptions), new PropertyMetadata(100d));

        /// <summary>
        /// Any double is stored as given, including negative values or NaN, because no validation
        /// callback is registered.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof (double), typeof (DepreciationOptions), new PropertyMetadata(0d));

        /// <summary>
        /// Starts at 0 and, like the other numeric properties, is not range-checked.
        /// </summary>
        public static readonly DependencyProperty IgnoreValueProperty =
            DependencyProperty.Register("IgnoreValue", typeof (double), typeof (DepreciationOptions), new PropertyMetadata(0d));

        /// <summary>
        /// All "Checked" flags start false, so no category is selected until a caller sets one.
        /// </summary>
        public static readonly DependencyProperty DepreciateMaterialCheckedProperty =
            DependencyProperty.Register("DepreciateMaterialChecked", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateNonMaterialCheckedProperty =
            DependencyProperty.Register("DepreciateNonMaterialChecked", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateRemovalCheckedProperty =
            DependencyProperty.Register("DepreciateRemovalChecked", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        /// <summary>
        /// The registered name must stay identical to the wrapper property name below, because XAML
        /// and bindings locate the property by that string.
        /// </summary>
        public static readonly DependencyProperty DepreciateOverheadAndProfitProperty =
            DependencyProperty.Register("DepreciateOverheadAndProfit", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateSalesTaxCheckedProperty =
            DependencyProperty.Register("DepreciateSalesTaxChecked", typeof (bool), typeof (DepreciationOptions),
                new PropertyMetadata(false));

        /// <summary>
        /// All per-category "Enabled" flags start false, unlike MaxDepreciationEnabled, which
        /// starts true.
        /// </summary>
        public static readonly DependencyProperty DepreciateMaterialEnabledProperty =
            DependencyProperty.Register("DepreciateMaterialEnabled", typeof (bool), typeof (DepreciationOptions),
                new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateNonMaterialEnabledProperty =
            DependencyProperty.Register("DepreciateNonMaterialEnabled", typeof (bool), typeof (DepreciationOptions),
                new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateRemovalEnabledProperty =
            DependencyProperty.Register("DepreciateRemovalEnabled", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        /// <summary>
        /// The string passed to Register matches the wrapper DepreciateOPEnabled exactly; both must
        /// change together.
        /// </summary>
        public static readonly DependencyProperty DepreciateOPEnabledProperty =
            DependencyProperty.Register("DepreciateOPEnabled", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty DepreciateSalesTaxEnabledProperty =
            DependencyProperty.Register("DepreciateSalesTaxEnabled", typeof (bool), typeof (DepreciationOptions), new PropertyMetadata(false));

        public DepreciationOptions()
        {
            // Loads the associated XAML; named elements from the markup are null until this runs.
            InitializeComponent();
        }

        public bool MaxDepreciationEnabled
        {
            // The unboxing cast cannot fail on a stored value, because SetValue rejects any value
            // that is not of the registered bool type.
            get { return (bool) GetValue(MaxDepreciationEnabledProperty); }
            set { SetValue(MaxDepreciationEnabledProperty, value); }
        }

        public Visibility IgnoreDepreciationVisibility
        {
            get { return (Visibility) GetValue(IgnoreDepreciationVisibilityProperty); }
            set { SetValue(IgnoreDepreciationVisibilityProperty, value); }
        }

        public Visibility DepreciationDefaultVisibility
        {
            get { return (Visibility) GetValue(DepreciationDefaultVisibilityProperty); }
            set { SetValue(DepreciationDefaultVisibilityProperty, value); }
        }

        public IEnumerable DepreciationRecoverTypes
        {
            // Returns null when no collection has been assigned, because the registered default is
            // null.
            get { return (IEnumerable) GetValue(DepreciationRecoverTypesProperty); }
            set { SetValue(DepreciationRecoverTypesProperty, value); }
        }

        public object SelectedDepreciationRecoverType
        {
            // Returned without a cast, since the property is registered as object.
            get { return GetValue(SelectedDepreciationRecoverTypeProperty); }
            set { SetValue(SelectedDepreciationRecoverTypeProperty, value); }
        }

        public IEnumerable DepreciationByTypes
        {
            get { return (IEnumerable) GetValue(DepreciationByTypesProperty); }
            set { SetValue(DepreciationByTypesProperty, value); }
        }

        public object SelectedDepreciationByType
        {
            get { return GetValue(SelectedDepreciationByTypeProperty); }
            set { SetValue(SelectedDepreciationByTypeProperty, value); }
        }

        public double MaximumValueForDepreciation
        {
            // Reads 100 until a caller overrides the default.
            get { return (double) GetValue(MaximumValueForDepreciationProperty); }
            set { SetValue(MaximumValueForDepreciationProperty, value); }
        }

        public double MaxValue
        {
            get { return (double) GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double IgnoreValue
        {
            get { return (double) GetValue(IgnoreValueProperty); }
            set { SetValue(IgnoreValueProperty, value); }
        }

        public bool DepreciateMaterialChecked
        {
            get { return (bool) GetValue(DepreciateMaterialCheckedProperty); }
            set { SetValue(DepreciateMaterialCheckedProperty, value); }
        }

        public bool DepreciateNonMaterialChecked
        {
            get { return (bool) GetValue(DepreciateNonMaterialCheckedProperty); }
            set { SetValue(DepreciateNonMaterialCheckedProperty, value); }
        }

        public bool DepreciateRemovalChecked
        {
            get { return (bool) GetValue(DepreciateRemovalCheckedProperty); }
            set { SetValue(DepreciateRemovalCheckedProperty, value); }
        }

        public bool DepreciateOverheadAndProfit
        {
            get { return (bool) GetValue(DepreciateOverheadAndProfitProperty); }
            set { SetValue(DepreciateOverheadAndProfitProperty, value); }
        }

        public bool DepreciateSalesTaxChecked
        {
            get { return (bool) GetValue(DepreciateSalesTaxCheckedProperty); }
            set { SetValue(DepreciateSalesTaxCheckedProperty, value); }
        }

        public bool DepreciateMaterialEnabled
        {
            get { return (bool) GetValue(DepreciateMaterialEnabledProperty); }
            set { SetValue(DepreciateMaterialEnabledProperty, value); }
        }

        public bool DepreciateNonMaterialEnabled
        {
            get { return (bool) GetValue(DepreciateNonMaterialEnabledProperty); }
            set { SetValue(DepreciateNonMaterialEnabledProperty, value); }
        }

        public bool DepreciateRemovalEnabled
        {
            get { return (bool) GetValue(DepreciateRemovalEnabledProperty); }
            set { SetValue(DepreciateRemovalEnabledProperty, value); }
        }

        public bool DepreciateOPEnabled
        {
            get { return (bool) GetValue(DepreciateOPEnabledProperty); }
            set { SetValue(DepreciateOPEnabledProperty, value); }
        }

        public bool DepreciateSalesTaxEnabled
        {
            get { return (bool) GetValue(DepreciateSalesTaxEnabledProperty); }
            set { SetValue(DepreciateSalesTaxEnabledProperty, value); }
        }
    }
}
