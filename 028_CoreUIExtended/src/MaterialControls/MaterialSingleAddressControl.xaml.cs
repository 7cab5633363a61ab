/*
 * A WPF control for editing one address item. The item is shown in _addressContent, and that
 * element's DataTemplate is picked from this control's resources according to the country. Setting
 * Address runs a fixed sequence: swap the content, choose a template, look up an optional
 * post-code validation command by reflection, then call OnViewReady on the item. Changing the
 * country selection raises CountryChanged, unless a load is in progress, and picks the template
 * again. Typing letters in the state combo searches state abbreviations. A recursive visual-tree
 * search by name lets the control focus the first empty field or close the state drop-down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Core.Data;
using Core.Sys.Windows;
using Telerik.Windows.Controls;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;

namespace Core.UI.Extended.MaterialControls
{
    using Core.Sys.NoRes;

    public partial class MaterialSingleAddressControl : ControlBase
    {
        /// <summary>
        /// Only cleared in CleanUpControl, so the control stops holding a reference to whatever
        /// delegate was assigned.
        /// </summary>
        public Action StateLostFocus;
        // while we are loading controls, we may receive events that we don't want to propogate
        bool _preventChangeEvents;
        /// <summary>
        /// Letters typed so far in the state combo search; an empty string means no search group is
        /// in progress.
        /// </summary>
        string _stateKeyPress;
        /// <summary>
        /// How many extra times the same single letter has been pressed; it selects the Nth
        /// abbreviation starting with that letter and is reset to 0 whenever the search falls back
        /// to the first match.
        /// </summary>
        int _stateKeyPressRepeat;
        /// <summary>
        /// Taken from the current address by reflection and run when the post code field loses
        /// focus; null when the address type has no such property.
        /// </summary>
        ICommand _addressPostCodeLostFocusCommand;

        /// <summary>
        /// Owner type shared by every dependency property registered below.
        /// </summary>
        private static readonly Type ControlType = typeof(MaterialSingleAddressControl);
        /// <summary>
        /// The callback runs only when the value actually changes, so while the default of true is
        /// kept the country combo's visibility comes from its own markup.
        /// </summary>
        private static readonly DependencyProperty ShowCountryProperty =
            DependencyProperty.Register("ShowCountry", typeof(bool),
                ControlType, new PropertyMetadata(true, OnShowCountryChanged));
        /// <summary>
        /// Has no change callback, and nothing in this class reads it.
        /// </summary>
        private static readonly DependencyProperty ShowStreetProperty =
            DependencyProperty.Register("ShowStreet", typeof(bool),
                ControlType, new PropertyMetadata(true));
        /// <summary>
        /// Defaults to false; the callback shows or collapses _gpsCoordinatePanel when the value
        /// changes.
        /// </summary>
        private static readonly DependencyProperty ShowGPSCoordinatesProperty =
            DependencyProperty.Register("ShowGPSCoordinates", typeof(bool),
                ControlType, new PropertyMetadata(false, OnShowGPSCoordinatesChanged));
        private static readonly DependencyProperty EnableStreetInputProperty =
            DependencyProperty.Register("EnableStreetInput", typeof(bool), ControlType, new PropertyMetadata(true));
        private static readonly DependencyProperty EnableCityInputProperty =
            DependencyProperty.Register("EnableCityInput", typeof(bool), ControlType, new PropertyMetadata(true));
        private static readonly DependencyProperty EnablePostalInputProperty =
            DependencyProperty.Register("EnablePostalInput", typeof(bool), ControlType, new PropertyMetadata(true));
        private static readonly DependencyProperty EnableStateChangesProperty =
            DependencyProperty.Register("EnableStateChanges", typeof(bool), ControlType, new PropertyMetadata(true));
        private static readonly DependencyProperty EnableCountryChangesProperty =
            DependencyProperty.Register("EnableCountryChanges", typeof(bool), ControlType, new PropertyMetadata(true));
        /// <summary>
        /// Its callback swaps the displayed content and template; see OnAddressItemChanged.
        /// </summary>
        private static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(IAddressItem), ControlType, new PropertyMetadata(null, OnAddressItemChanged));
        /// <summary>
        /// ShowInSight and the two Allow*AvailabilityQuery properties have no callbacks. They are
        /// read only when EnableRoofInSight or EnablePropertyInSight changes, so set them first for
        /// the button visibility to reflect them.
        /// </summary>
        private static readonly DependencyProperty ShowInSightProperty =
            DependencyProperty.Register("ShowInSight", typeof(bool), ControlType, new PropertyMetadata(false));
        private static readonly DependencyProperty AllowRIAvailabilityQueryProperty =
            DependencyProperty.Register("AllowRIAvailabilityQuery", typeof(bool), ControlType, new PropertyMetadata(false));
        private static readonly DependencyProperty AllowPIAvailabilityQueryProperty =
            DependencyProperty.Register("AllowPIAvailabilityQuery", typeof(bool), ControlType, new PropertyMetadata(false));
        private static readonly DependencyProperty EnableRoofInSightProperty =
            DependencyProperty.Register("EnableRoofInSight", typeof(bool), ControlType, new PropertyMetadata(false, OnEnableRoofInsightChanged));
        private static readonly DependencyProperty EnablePropertyInSightProperty =
            DependencyProperty.Register("EnablePropertyInSight", typeof(bool), ControlType, new PropertyMetadata(false, OnEnablePropertyInsightChanged));

        /// <summary>
        /// Raised from Country_SelectionChanged, except while _preventChangeEvents is set during an
        /// address swap.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> CountryChanged;
        /// <summary>
        /// Raised after the primary checkbox has pushed its value to the binding source.
        /// </summary>
        public event EventHandler AddressIsPrimaryChanged;
        /// <summary>
        /// Raised with no arguments by the post-code lost-focus handler and by the shared
        /// OnAnyAddressFieldLostFocus handler.
        /// </summary>
        public event Action AnyAddressFieldLostFocus;
        public event Action PIRequestButtonPressed;
        public event Action RIRequestButtonPressed;

        /// <summary>
        /// Null when nothing is selected or when the selected value is not a string.
        /// </summary>
        [CanBeNull]
        public string Country => _countryCombo.SelectedValue as string;
        public bool ShowCountry { get { return (bool)GetValue(ShowCountryProperty); } set { SetValue(ShowCountryProperty, value); } }
        public bool ShowStreet { get { return (bool)GetValue(ShowStreetProperty); } set { SetValue(ShowStreetProperty, value); } }
        public bool ShowGPSCoordinates { get { return (bool)GetValue(ShowGPSCoordinatesProperty); } set { SetValue(ShowGPSCoordinatesProperty, value); } }
        public bool EnableCountryChanges { get { return (bool)GetValue(EnableCountryChangesProperty); } set { SetValue(EnableCountryChangesProperty, value); } }
        public bool EnableStateChanges { get { return (bool)GetValue(EnableStateChangesProperty); } set { SetValue(EnableStateChangesProperty, value); } }
        public bool EnablePostalInput { get { return (bool)GetValue(EnablePostalInputProperty); } set { SetValue(EnablePostalInputProperty, value); } }
        public bool EnableCityInput { get { return (bool)GetValue(EnableCityInputProperty); } set { SetValue(EnableCityInputProperty, value); } }
        public bool EnableStreetInput { get { return (bool)GetValue(EnableStreetInputProperty); } set { SetValue(EnableStreetInputProperty, value); } }

        /// <summary>
        /// Pass in an address to edit and the view will correspond and provide an editable version of that address
        /// when the view has been shown, and/or the address was edited.
        /// </summary>
        [CanBeNull]
        public IAddressItem Address { get { return (IAddressItem)GetValue(AddressProperty); } set { SetValue(AddressProperty, value); } }

        public bool AllowRIAvailabilityQuery { get { return (bool)GetValue(AllowRIAvailabilityQueryProperty); } set { SetValue(AllowRIAvailabilityQueryProperty, value); } }
        public bool AllowPIAvailabilityQuery { get { return (bool)GetValue(AllowPIAvailabilityQueryProperty); } set { SetValue(AllowPIAvailabilityQueryProperty, value); } }
        public bool ShowInSight { get { return (bool)GetValue(ShowInSightProperty); } set { SetValue(ShowInSightProperty, value); } }
        public bool EnableRoofInSight { get { return (bool)GetValue(EnableRoofInSightProperty); } set { SetValue(EnableRoofInSightProperty,value);} }
        public bool EnablePropertyInSight { get { return (bool)GetValue(EnablePropertyInSightProperty); } set { SetValue(EnablePropertyInSightProperty, value); } }

        static void OnAddressItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as MaterialSingleAddressControl;
            if (control == null) return;

            var newAddress = args.NewValue as IAddressItem;
            // Suppresses CountryChanged while the new content and template load and the country
            // combo reports its selection.
            control._preventChangeEvents = true;
            // The primary checkbox is only meaningful for multi-address items, so it is collapsed
            // for every other item, including null.
            control._inputPrimary.Visibility = newAddress is IMultiAddressItem ? Visibility.Visible : Visibility.Collapsed;

            control._addressContent.Content = newAddress;
            // Change Address Template
            if (newAddress != null)
                control.ResetAddressTemplate(newAddress.Country);

            // Cleared before the command lookup, so selection changes raised from here on do
            // propagate CountryChanged.
            control._preventChangeEvents = false;

            // if there is a validation function, we can set it here.
            var addreType = newAddress?.GetType();
            // Asks for a public property of exactly this name and of return type ICommand; any
            // other type or a null address gives null.
            var postCodeValFunctionInfo = addreType?.GetProperty("RunPostCodeValidationCommand", typeof(ICommand));
            if (postCodeValFunctionInfo != null)
            {
                control._addressPostCodeLostFocusCommand = postCodeValFunctionInfo.GetValue(newAddress) as ICommand;
            }
            else
            {
                // Cleared so a command from the previous address is never run against the new one.
                control._addressPostCodeLostFocusCommand = null;
            }

            // Called last, after the content, template and command are all in place.
            newAddress?.OnViewReady();
        }

        static void OnShowGPSCoordinatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as MaterialSingleAddressControl;
            // Ignores the change unless it comes from this control and carries a bool.
            if (control == null || !(args.NewValue is bool)) return;

            bool visible = (bool)args.NewValue;
            control._gpsCoordinatePanel.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        static void OnShowCountryChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as MaterialSingleAddressControl;
            if (control == null || !(args.NewValue is bool)) return;

            Visibility visible = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._countryCombo.Visibility = visible;
        }

        private static void OnEnableRoofInsightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as MaterialSingleAddressControl;
            if (control == null || !(args.NewValue is bool)) return;

            var incomingEnableRoofInsightValue = (bool) args.NewValue;
            // Enabled state follows the value directly, but visibility needs all three flags. For
            // example, ShowInSight true, AllowRIAvailabilityQuery false and a value of true leave
            // the button enabled but collapsed.
            control._riDataBtn.IsEnabled = incomingEnableRoofInsightValue;
            control._riDataBtn.Visibility = control.ShowInSight && control.AllowRIAvailabilityQuery && incomingEnableRoofInsightValue ? Visibility.Visible : Visibility.Collapsed;
        }

        private static void OnEnablePropertyInsightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as MaterialSingleAddressControl;
            if (control == null || !(args.NewValue is bool)) return;

            var incomingEnablePropertyInsightValue = (bool) args.NewValue;
            // Same rule as the roof button: enabled follows the value, and it is visible only when
            // ShowInSight, AllowPIAvailabilityQuery and the new value are all true.
            control._piDataBtn.IsEnabled = incomingEnablePropertyInsightValue;
            control._piDataBtn.Visibility = control.ShowInSight && control.AllowPIAvailabilityQuery && incomingEnablePropertyInsightValue ? Visibility.Visible : Visibility.Collapsed;
        }

        public MaterialSingleAddressControl()
        {
            InitializeComponent();
            // An empty search string has length 0, so the first letter typed in the state combo
            // starts a new group.
            _stateKeyPress = string.Empty;
        }

        /// <summary>
        /// The validation command runs only when present and CanExecute(null) is true;
        /// AnyAddressFieldLostFocus is raised either way.
        /// </summary>
        void _inputPostCode_LostFocus(object sender, RoutedEventArgs e)
        {
            // Check Post Code
            if ((_addressPostCodeLostFocusCommand != null) && _addressPostCodeLostFocusCommand.CanExecute(null))
                _addressPostCodeLostFocusCommand.Execute(null);

            OnAnyAddressFieldLostFocus(sender, e);
        }


        void Country_SelectionChanged([CanBeNull] object sender, [NotNull] SelectionChangedEventArgs e)
        {
            // Subscribers are notified only outside an address load, but the template reset below
            // always runs, even during a load.
            var handlers = CountryChanged;
            if (handlers != null && !_preventChangeEvents)
            {
                handlers(this, e);
            }

            // When nothing was added or the item is not a CountryType/string pair, the default
            // CountryType is used, and the template changes only if that value matches a case in
            // ResetAddressTemplate.
            var country = default(CountryType);
            if (e.AddedItems.Count > 0)
            {
                var countryItem = e.AddedItems[0];
                if (countryItem is KeyValuePair<CountryType, string>)
                {
                    country = ((KeyValuePair<CountryType, string>)countryItem).Key;
                }
            }

            ResetAddressTemplate(country);
        }

        void _inputPrimary_Checked([CanBeNull] object sender, [CanBeNull] RoutedEventArgs e)
        {
            var primaryCheckBox = sender as CheckBox;
            var bindingExp = primaryCheckBox?.GetBindingExpression(CheckBox.IsCheckedProperty);
            // Pushes IsChecked to the source before the event, so subscribers read the new primary
            // flag from the bound address.
            bindingExp?.UpdateSource();
            SysEventHandler.RunEvent<RoutedEventArgs>(AddressIsPrimaryChanged, this, e);
        }

        void StateComboBox_KeyDown([CanBeNull] object sender, [NotNull] KeyEventArgs e)
        {
            // Tab is left unhandled so focus moves on normally.
            if (e.Key == Key.Tab)
            {
                return;
            }

            // Multiple dash state items were showing up as KeyValuePairs in the control instead of StateInfo items so we will populate the dropdown from the data view model again.
            var combo = sender as ComboBox;
            // Only single-character key names are searched. Others, such as "D1", "Space" or arrow
            // keys, are marked handled and swallowed, as is every key when there are no states or
            // the sender is not a ComboBox.
            var keyCode = e.Key.ToString().ToUpper();
            var allStates = Address?.StateItems;

            if ((keyCode.Length != 1) || (allStates == null) || (combo == null))
            {
                e.Handled = true;
                return;
            }

            // The key name was upper-cased, and StartsWith is case-sensitive, so only
            // abbreviations beginning with upper-case letters can match.
            var keyVal = keyCode[0];

            if (!char.IsLetter(keyVal))
            {
                return;
            }

            var currentState = (StateInfo)null;

            // New group, reset search array.
            if (_stateKeyPress.Length != 1)
            {
                // A length other than 1 means no search or a finished two-letter search, so this
                // letter starts a new group; currentState stays null and the fallback below picks
                // the first match.
                _stateKeyPress = keyCode;
            }

            // Group repeat, we want to advance the dropdown each time.
            else if (_stateKeyPress.Equals(keyCode))
            {
                // Example with MA, MD, ME, MI. After "M" selects MA, a second M makes count 1: MA
                // fails the test (1 == 0) and drops count to 0, then MD passes. A third M selects
                // ME. Pressing past the last match returns null, and the fallback wraps back to
                // MA.
                int count = ++_stateKeyPressRepeat;
                currentState = allStates.FirstOrDefault(stateItem =>
                {
                    if (stateItem.Abbreviation.StartsWith(_stateKeyPress))
                    {
                        return (count-- == 0);
                    }

                    return false;
                });
            }
                // one more character added for search.
            else
            {
                // A different letter extends the search; "M" then "I" searches for "MI". A
                // two-letter string has length 2, so the next key starts a new group.
                _stateKeyPress += keyCode;
                currentState = allStates.FirstOrDefault(stateItem => stateItem.Abbreviation.StartsWith(_stateKeyPress));

                if (currentState == null)
                {
                    // No state matches the combined prefix, so the search restarts from just this
                    // letter.
                    _stateKeyPress = keyCode;
                }
            }

            if (currentState == null)
            {
                _stateKeyPressRepeat = 0;
                // Fallback: reset the repeat count and take the first abbreviation with the
                // current prefix.
                currentState = allStates.FirstOrDefault(stateItem => stateItem.Abbreviation.StartsWith(_stateKeyPress));
            }

            if (currentState != null)
            {
                combo.SelectedItem = currentState;
            }
            else
            {
                // Nothing matches even the single letter, so the next key starts fresh.
                _stateKeyPress = string.Empty;
            }

            // Handled, so the combo's own text search does not also move the selection.
            e.Handled = true;
        }

        void _piDataBtn_Click(object sender, RoutedEventArgs e)
        {
            PIRequestButtonPressed?.Invoke();
        }

        void _riDataBtn_Click(object sender, RoutedEventArgs e)
        {
            RIRequestButtonPressed?.Invoke();
        }

        public override void CleanUpControl()
        {
            StateLostFocus = null;
            // The local delegate is cleared before the base class's cleanup runs.
            base.CleanUpControl();
        }

        public bool SetFocusToFirstEmptyField()
        {
            // Expects Address to be set; its fields decide which named element gets focus.
            var address = Address;

            bool street1Null = string.IsNullOrWhiteSpace(address.Street1);
            bool cityNull = string.IsNullOrWhiteSpace(address.City);
            // A State whose Abbreviation is null does not count as empty here; only a null State
            // or an empty abbreviation does.
            bool stateNull = address.State == null || address.State.Abbreviation == string.Empty;
            bool postCodeNull = string.IsNullOrWhiteSpace(address.PostCode);

            // find out which element to focus on
            string controlName = string.Empty;
            switch (address.Country)
            {
                // Netherlands, Germany and EuCore check street, then post code, then city, and
                // skip state. All other countries check street, city, state, then post code.
                case CountryType.Netherlands:
                case CountryType.Germany:
                case CountryType.EuCore:
                    if (street1Null)
                        controlName = "_street1";
                    else if (postCodeNull)
                        controlName = "_inputPostCode";
                    else if (cityNull)
                        controlName = "_city";
                    break;
                default:
                    if (street1Null)
                        controlName = "_street1";
                    else if (cityNull)
                        controlName = "_city";
                    else if (stateNull)
                        controlName = "_state";
                    else if (postCodeNull)
                        controlName = "_inputPostCode";
                    break;
            }

            // change focus
            if (controlName.Length > 0)
            {
                // These names live inside the data template rather than being fields of this
                // class, so they are found by walking the rendered visual tree.
                var foundElem = FindDescendant(_addressContent, controlName) as Control;
                if (foundElem != null)
                    return foundElem.Focus();
            }
            // False when no field is empty, the named element is missing, or Focus() fails.
            return false;
        }

        public void CloseStateDropDown()
        {
            // Does nothing when no Control named "_state" exists or when it is not a ComboBox;
            // otherwise it closes the list and gives the combo keyboard focus.
            if (FindDescendant(_addressContent, "_state") is ComboBox combo)
            {
                combo.IsDropDownOpen = false;
                combo.Focus();
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first Control whose Name matches.
        /// Elements that are not Controls are searched through but never returned, and null or
        /// empty inputs return null.
        /// </summary>
        [CanBeNull]
        static DependencyObject FindDescendant([CanBeNull] DependencyObject element, [CanBeNull] string nameToFind)
        {
            if (element == null || String.IsNullOrEmpty(nameToFind)) return null;
            var control = element as Control;
            if (control != null && control.Name == nameToFind) return control;

            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var foundElem = FindDescendant(child, nameToFind);
                if (foundElem != null)
                    return foundElem;
            }
            return null;
        }

        private void ResetAddressTemplate(CountryType country)
        {
            // Countries not listed here return early and keep whatever template is already
            // applied. Germany, EuCore, France and Belgium share one generic template.
            var templateKey = string.Empty;
            switch (country)
            {
                case CountryType.UK:
                    templateKey = "AddressUK";
                    break;
                case CountryType.Ireland:
                    templateKey = "AddressIreland";
                    break;
                case CountryType.USA:
                    templateKey = "AddressUSA";
                    break;
                case CountryType.Canada:
                    templateKey = "AddressCanada";
                    break;
                case CountryType.Netherlands:
                    templateKey = "AddressNetherlands";
                    break;
                case CountryType.Germany:
                case CountryType.EuCore:
                case CountryType.France:
                case CountryType.Belgium:
                    templateKey = "AddressEuropeGeneric";
                    break;
                case CountryType.Brazil:
                    templateKey = "AddressBrazil";
                    break;
                case CountryType.Australia:
                    templateKey = "AddressAustralia";
                    break;
                case CountryType.NewZealand:
                    templateKey = "AddressNewZealand";
                    break;
                default:
                    return;
            }

            var resources = Resources;
            // A missing key leaves the template unchanged. A resource that is not a DataTemplate
            // sets the template to null through the as cast.
            if (resources.Contains(templateKey))
            {
                _addressContent.ContentTemplate = resources[templateKey] as DataTemplate;
            }
        }

        /// <summary>
        /// Shared lost-focus handler for the address fields; it forwards to
        /// AnyAddressFieldLostFocus without the sender or arguments.
        /// </summary>
        void OnAnyAddressFieldLostFocus(object sender, RoutedEventArgs e)
        {
            this.AnyAddressFieldLostFocus?.Invoke();
        }
    }
}
