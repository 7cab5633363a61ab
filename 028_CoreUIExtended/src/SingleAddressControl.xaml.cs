/*
 * Edits one IAddressItem in a WPF control by showing it through a country-specific data template
 * and turning validation errors from named inner fields into bindable error text and visibility
 * flags. Setting Address swaps the content and picks a template for the item's country while
 * change events are held back. It then looks up an optional post code command by reflection and
 * calls OnViewReady on the item. Picking a country in the combo re-runs the same template choice
 * and raises CountryChanged. The state combo jumps to abbreviations by typed letters, and
 * CleanUpControl detaches the validation handler that the constructor added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Core.Data;
using Core.Sys;
using ICommand = System.Windows.Input.ICommand;

namespace Core.UI.Extended;

public partial class SingleAddressControl : ControlBase, INotifyPropertyChanged {
    /// <summary>
    /// Label column widths in device-independent units; the constructor picks 140 when
    /// UseLongAddressLabels is true for the current culture, otherwise 100.
    /// </summary>
    public const double WIDTH_FOR_LONG_ADDRESS_LABELS = 140;
    public const double WIDTH_FOR_NORMAL_ADDRESS_LABELS = 100;

    /// <summary>
    /// Defaults to true; the change callback shows or hides both the country label and the country
    /// combo directly.
    /// </summary>
    public static readonly DependencyProperty ShowCountryProperty = DependencyProperty.Register(
        "ShowCountry", typeof (bool), typeof (SingleAddressControl),
        new PropertyMetadata(true, OnShowCountryChanged));

    public static readonly DependencyProperty ShowStreetProperty = DependencyProperty.Register(
        "ShowStreet", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));

    /// <summary>
    /// Defaults to false; the change callback shows or hides the GPS coordinate panel.
    /// </summary>
    public static readonly DependencyProperty ShowGPSCoordinatesProperty = DependencyProperty.Register(
        "ShowGPSCoordinates", typeof (bool), typeof (SingleAddressControl),
        new PropertyMetadata(false, OnShowGPSCoordinatesChanged));

    /// <summary>
    /// The metadata default of 100 is overwritten in the constructor by the culture-based width.
    /// </summary>
    public static readonly DependencyProperty LabelWidthProperty = DependencyProperty.Register("LabelWidth",
        typeof (GridLength), typeof (SingleAddressControl),
        new PropertyMetadata(new GridLength(WIDTH_FOR_NORMAL_ADDRESS_LABELS)));

    public static readonly DependencyProperty EnableStreetInputProperty = DependencyProperty.Register(
        "EnableStreetInput", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));

    public static readonly DependencyProperty EnableCityInputProperty = DependencyProperty.Register(
        "EnableCityInput", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));

    public static readonly DependencyProperty EnablePostalInputProperty = DependencyProperty.Register(
        "EnablePostalInput", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));

    public static readonly DependencyProperty EnableStateChangesProperty = DependencyProperty.Register(
        "EnableStateChanges", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));

    public static readonly DependencyProperty EnableCountryChangesProperty = DependencyProperty.Register(
        "EnableCountryChanges", typeof (bool), typeof (SingleAddressControl), new PropertyMetadata(true));


    /// <summary>
    /// Every change runs OnAddressItemChanged, which sets the content, template, primary checkbox
    /// visibility and post code command.
    /// </summary>
    public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
        "Address", typeof (IAddressItem), typeof (SingleAddressControl),
        new PropertyMetadata(null, OnAddressItemChanged));

    public event EventHandler<SelectionChangedEventArgs> CountryChanged;
    public event EventHandler AddressIsPrimaryChanged;
    /// <summary>
    /// Public delegate field that is cleared in CleanUpControl so it no longer holds its target.
    /// </summary>
    public Action StateLostFocus;

    /// <summary>
    /// Kept in a field so the same delegate instance can be passed to RemoveHandler in
    /// CleanUpControl.
    /// </summary>
    private EventHandler<ValidationErrorEventArgs> OnValidationErrorDelegate;

    /// <summary>
    /// Backing fields for the error properties; OnValidationError is the only code here that writes
    /// them, through the private setters.
    /// </summary>
    private bool _streetErrorVisible;
    private bool _cityErrorVisible;
    private bool _stateErrorVisible;
    private bool _postalErrorVisible;
    private string _streetError;
    private string _cityError;
    private string _stateError;
    private string _postalError;

    /// <summary>
    ///     Set to true to prevent events from occurring when an address template is reset.
    /// </summary>
    private bool _preventChangeEvents;

    /// <summary>
    /// Letter prefix typed into the state combo, at most two characters, together with how many
    /// same-letter matches to skip.
    /// </summary>
    private string _stateKeyPress;
    private int _stateKeyPressRepeat;
    /// <summary>
    /// Taken from the address's RunPostCodeValidationCommand property when it has one; null
    /// otherwise.
    /// </summary>
    private ICommand _addressPostCodeLostFocusCommand;

    public bool ShowCountry {
        get { return (bool) GetValue(ShowCountryProperty); }
        set { SetValue(ShowCountryProperty, value); }
    }

    public bool ShowStreet {
        get { return (bool) GetValue(ShowStreetProperty); }
        set { SetValue(ShowStreetProperty, value); }
    }

    public bool ShowGPSCoordinates {
        get { return (bool) GetValue(ShowGPSCoordinatesProperty); }
        set { SetValue(ShowGPSCoordinatesProperty, value); }
    }

    [TypeConverter(typeof (GridLengthConverter))]
    public GridLength LabelWidth {
        get { return (GridLength) GetValue(LabelWidthProperty); }
        set { SetValue(LabelWidthProperty, value); }
    }

    public bool EnableCountryChanges {
        get { return (bool) GetValue(EnableCountryChangesProperty); }
        set { SetValue(EnableCountryChangesProperty, value); }
    }

    public bool EnableStateChanges {
        get { return (bool) GetValue(EnableStateChangesProperty); }
        set { SetValue(EnableStateChangesProperty, value); }
    }

    public bool EnablePostalInput {
        get { return (bool) GetValue(EnablePostalInputProperty); }
        set { SetValue(EnablePostalInputProperty, value); }
    }

    public bool EnableCityInput {
        get { return (bool) GetValue(EnableCityInputProperty); }
        set { SetValue(EnableCityInputProperty, value); }
    }

    public bool EnableStreetInput {
        get { return (bool) GetValue(EnableStreetInputProperty); }
        set { SetValue(EnableStreetInputProperty, value); }
    }

    // Bound to Address Input
    [CanBeNull]
    public IAddressItem Address {
        get { return (IAddressItem) GetValue(AddressProperty); }
        set { SetValue(AddressProperty, value); }
    }

    private static void OnAddressItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
        var addressInput = sender as SingleAddressControl;

        // don't process events that aren't for this type
        if (addressInput == null) {
            return;
        }

        var newAddress = args.NewValue as IAddressItem;

        // The flag is set so that country selection changes raised while content and template are
        // swapped do not fire CountryChanged.
        addressInput._preventChangeEvents = true;
        // The primary checkbox only appears for multi-address items; a null address hides it.
        addressInput._inputPrimary.Visibility = newAddress is IMultiAddressItem
            ? Visibility.Visible : Visibility.Collapsed;
        addressInput._addressContent.Content = newAddress;
        if (newAddress != null) {
            // With a null address the previous template is left in place.
            addressInput.ResetAddressTemplate(newAddress.Country);
        }
        addressInput._preventChangeEvents = false;

        // Looks for a public property of that name with an ICommand type. If it is absent, or
        // Address is null, the command is cleared so post code lost focus does nothing.
        Type runPostCodeOntoSuburbCommandType = newAddress == null ? null : newAddress.GetType();
        var runPostCodeOntoSuburbCommandProperty = runPostCodeOntoSuburbCommandType == null
            ? null
            : runPostCodeOntoSuburbCommandType.GetProperty("RunPostCodeValidationCommand", typeof (ICommand));

        if (runPostCodeOntoSuburbCommandProperty != null) {
            addressInput._addressPostCodeLostFocusCommand =
                runPostCodeOntoSuburbCommandProperty.GetValue(newAddress, null) as ICommand;
        } else {
            addressInput._addressPostCodeLostFocusCommand = null;
        }

        // We have linked a new address to the address control, so lets fire any code that depends on that.
        if (newAddress != null) {
            // Called last, after the template and command are in place.
            newAddress.OnViewReady();
        }
    }

    private static void OnShowGPSCoordinatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
        var addressInput = sender as SingleAddressControl;
        // Values that are not bools are ignored.
        if (addressInput == null || !(args.NewValue is bool)) {
            return;
        }

        var showGPSCoordinates = (bool) args.NewValue;
        addressInput._gpsCoordinatePanel.Visibility = showGPSCoordinates ? Visibility.Visible : Visibility.Collapsed;
    }


    private static void OnShowCountryChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
        var addressInput = sender as SingleAddressControl;

        if (addressInput == null || !(args.NewValue is bool)) {
            return;
        }

        var showCountry = (bool) args.NewValue;
        addressInput._countryLabel.Visibility = showCountry ? Visibility.Visible : Visibility.Collapsed;
        addressInput._countryCombo.Visibility = showCountry ? Visibility.Visible : Visibility.Collapsed;
    }

    public SingleAddressControl() {
        InitializeComponent();
        // Chosen at construction from the current culture only; later culture changes do not
        // update it, but SetLabelWidth can.
        LabelWidth = UseLongAddressLabels()
            ? new GridLength(WIDTH_FOR_LONG_ADDRESS_LABELS)
            : new GridLength(WIDTH_FOR_NORMAL_ADDRESS_LABELS);
        _stateKeyPress = string.Empty;
        OnValidationErrorDelegate = OnValidationError;
        // handledEventsToo is true so that errors already marked handled by inner elements still
        // reach OnValidationError. The event only comes from bindings that have
        // NotifyOnValidationError set.
        AddHandler(System.Windows.Controls.Validation.ErrorEvent, OnValidationErrorDelegate, true);
    }

    // Binded from Country Combo
    [CanBeNull]
    public string Country {
        // Null when nothing is selected or the selected value is not a string.
        get { return _countryCombo.SelectedValue as string; }
    }

    /// <summary>
    /// Each error property raises PropertyChanged through OnChange so the templates can bind to it.
    /// </summary>
    public bool StreetErrorVisible {
        get { return _streetErrorVisible; }
        private set {
            _streetErrorVisible = value;
            OnChange("StreetErrorVisible");
        }
    }

    public bool CityErrorVisible {
        get { return _cityErrorVisible; }
        private set {
            _cityErrorVisible = value;
            OnChange("CityErrorVisible");
        }
    }

    public bool StateErrorVisible {
        get { return _stateErrorVisible; }
        private set {
            _stateErrorVisible = value;
            OnChange("StateErrorVisible");
        }
    }

    public bool PostalErrorVisible {
        get { return _postalErrorVisible; }
        private set {
            _postalErrorVisible = value;
            OnChange("PostalErrorVisible");
        }
    }

    public string StreetError {
        get { return _streetError; }
        private set {
            _streetError = value;
            OnChange("StreetError");
        }
    }

    public string CityError {
        get { return _cityError; }
        private set {
            _cityError = value;
            OnChange("CityError");
        }
    }

    public string StateError {
        get { return _stateError; }
        private set {
            _stateError = value;
            OnChange("StateError");
        }
    }

    public string PostalError {
        get { return _postalError; }
        private set {
            _postalError = value;
            OnChange("PostalError");
        }
    }

    private void _inputPostCode_LostFocus(object sender, RoutedEventArgs e) {
        // The command runs only when it exists and CanExecute(null) is true.
        if (_addressPostCodeLostFocusCommand != null
            && _addressPostCodeLostFocusCommand.CanExecute(null)) {
            _addressPostCodeLostFocusCommand.Execute(null);
        }
    }

    private void OnValidationError(object sender, ValidationErrorEventArgs e) {
        var source = e.OriginalSource as FrameworkElement;
        if (source == null) {
            return;
        }

        // Reads the element's current error state rather than whether the error was added or
        // removed. When the last error is removed, isError is false, the text becomes empty and
        // the flag turns off.
        var isError = System.Windows.Controls.Validation.GetHasError(source);
        string errorText = string.Empty;
        var errors = System.Windows.Controls.Validation.GetErrors(source);
        var error = errors.FirstOrDefault();

        if (isError && error != null) {
            // ErrorContent that is not a string yields null text.
            errorText = error.ErrorContent as string;
        }

        // Maps the element's Name to its property pair; elements with any other name are ignored.
        switch (source.Name) {
            case "_street1":
                StreetError = errorText;
                StreetErrorVisible = isError;
                break;
            case "_city":
                CityError = errorText;
                CityErrorVisible = isError;
                break;
            case "_state":
                StateError = errorText;
                StateErrorVisible = isError;
                break;
            case "_inputPostCode":
                PostalError = errorText;
                PostalErrorVisible = isError;
                break;
            default:
                return;
        }
    }

    private void Country_SelectionChanged([CanBeNull] object sender, [NotNull] SelectionChangedEventArgs e) {
        var handler = CountryChanged;
        // CountryChanged is suppressed while an Address assignment is in progress, but the
        // template reset below still runs.
        if (handler != null && !_preventChangeEvents) {
            handler(this, e);
        }

        // UNKNOWN falls to the default case in ResetAddressTemplate, which leaves the current
        // template unchanged.
        var country = CountryType.UNKNOWN;

        if (e.AddedItems.Count > 0) {
            object item = e.AddedItems[0];
            // Only KeyValuePair<CountryType, string> items are understood; any other item is
            // treated as UNKNOWN.
            if (item is KeyValuePair<CountryType, string>) {
                country = ((KeyValuePair<CountryType, string>) item).Key;
            }
        }

        ResetAddressTemplate(country);
    }

    private void _inputPrimary_Checked([CanBeNull] object sender, [CanBeNull] RoutedEventArgs e) {
        var control = sender as CheckBox;
        if (control != null) {
            // Pushes IsChecked to the bound source before AddressIsPrimaryChanged is raised, so
            // handlers see the new value.
            var expression = control.GetBindingExpression(ToggleButton.IsCheckedProperty);
            if (expression != null) {
                expression.UpdateSource();
            }
        }
        SysEventHandler.RunEvent(AddressIsPrimaryChanged, this, e);
    }

    private void StateComboBox_KeyDown([CanBeNull] object sender, [NotNull] KeyEventArgs e) {
        var stateComboBox = sender as Telerik.Windows.Controls.RadComboBox;
        // Need to convert to uppercase so that we don't depend on the shift key
        // to know if we are matching uppercase or lowecase letters
        string pressedKey = e.Key.ToString().ToUpper();

        IAddressItem address = Address;
        IList<StateInfo> states = address == null ? null : address.StateItems;

        // Jump to appropriate state if a letter is pressed
        if (pressedKey.Length != 1 || states == null || stateComboBox == null) {
            return;
        }

        char ch = pressedKey[0];
        if (!char.IsLetter(ch)) {
            return;
        }

        // Determine where to list state matches from based on the key pressed.
        // E.g. if the users pressed "S", then "SA" would be the first match.
        // If the user presses "S" again, we want "SC" to be the first match.
        // If the user presses "S" a third time, it should start at "SA" again.
        // In other words, it remembers the last state result (if exists)
        // and returns a different one when the same letter is pressed twice.
        StateInfo results = null;

        // Worked example with states SA, SC, SD: the first S sets the prefix here and the fallback
        // below picks SA. A second S raises the repeat count to 1, so one match is skipped and SC
        // is picked. A third S gives SD. A fourth S finds no fourth match, so the count resets and
        // SA is picked again.
        if (_stateKeyPress.Length != 1) {
            _stateKeyPress = pressedKey;
        } else if (_stateKeyPress.Equals(pressedKey)) {
            // Same key pressed repeatedly
            int count = _stateKeyPressRepeat = _stateKeyPressRepeat + 1;
            results = states.FirstOrDefault(stateItem => {
                if (stateItem.Abbreviation.StartsWith(_stateKeyPress)) {
                    return count-- == 0;
                } else {
                    return false;
                }
            });
        } else {
            // Different letter pressed
            _stateKeyPress += pressedKey;
            results = states.FirstOrDefault(
                stateItem => stateItem.Abbreviation.StartsWith(_stateKeyPress));

            // Start fresh with new letter if state is not found
            if (results == null) {
                _stateKeyPress = pressedKey;
            }
        }

        if (results == null) {
            // Start at the first letter when pressed key results in 
            // no match or states keywords has started to repeat
            _stateKeyPressRepeat = 0;
            results = states.FirstOrDefault(
                stateItem => stateItem.Abbreviation.StartsWith(_stateKeyPress));
        }

        if (results != null) {
            stateComboBox.SelectedItem = results;

            // Open pulldown to show the selected item
            stateComboBox.IsDropDownOpen = true;

            // Only marked handled when a state was selected; unmatched letters go on to the combo
            // box's own key handling.
            e.Handled = true;
        }
    }

    /// <summary>
    ///     Clean up anything we have created.
    /// </summary>
    public override void CleanUpControl() {
        // Removes the exact delegate instance added in the constructor.
        RemoveHandler(System.Windows.Controls.Validation.ErrorEvent, OnValidationErrorDelegate);
        OnValidationErrorDelegate = null;
        StateLostFocus = null;

        base.CleanUpControl();
    }

    /// <summary>
    /// Focuses the first empty field in the template's entry order and returns true only if that
    /// field is found and accepts focus.
    /// </summary>
    public bool SetFocusToFirstEmptyField() {
        // Find the first empty field
        var address = Address;
        if (address == null) {
            return false;
        }
        bool street = string.IsNullOrWhiteSpace(address.Street1);
        bool city = string.IsNullOrWhiteSpace(address.City);
        // The state counts as empty when it is missing or its abbreviation equals string.Empty. A
        // whitespace abbreviation counts as filled.
        bool state = address.State == null || address.State.Abbreviation == string.Empty;
        bool postCode = string.IsNullOrWhiteSpace(address.PostCode);

        string fieldName = string.Empty;
        switch (address.Country) {
            case CountryType.NETHERLANDS:
            // These countries follow the street, post code, city order and never pick the state.
            case CountryType.BELGIUM: case CountryType.DENMARK: case CountryType.SWITZERLAND: case CountryType.AUSTRIA: case CountryType.FINLAND: // the other European countries (European_Non_Spain)
            case CountryType.SPAIN:
                if (street) {
                    fieldName = "_street1";
                    break;
                }
                // Example: for Spain with a street filled in and an empty post code, the post code
                // field is chosen even if the city is also empty.
                if (postCode) {
                    fieldName = "_inputPostCode";
                } else if (city) {
                    fieldName = "_city";
                }
                break;
            // Every other country uses the order street, city, state, post code.
            default:
                if (street) {
                    fieldName = "_street1";
                    break;
                }
                if (city) {
                    fieldName = "_city";
                } else if (state) {
                    fieldName = "_state";
                } else if (postCode) {
                    fieldName = "_inputPostCode";
                }
                break;
        }

        if (fieldName.Length > 0) {
            // The fields live inside the content template, so they are found by Name in the visual
            // tree rather than as members of this control.
            var control = FindDescendant(_addressContent, fieldName);
            var element = control as Control;

            return element != null && element.Focus();
        }

        return false;
    }

    public void CloseStateDropDown() {
        var stateControl = FindDescendant(_addressContent, "_state") as Telerik.Windows.Controls.RadComboBox;
        if (stateControl != null) {
            stateControl.IsDropDownOpen = false;
            stateControl.Focus();
        }
    }

    public static bool UseLongAddressLabels() {
        // Exact culture name match; only these three cultures get the wider labels.
        switch (Cultures.Current) {
            case "de-DE":
            case "pt-BR":
            case "es-ES":
                return true;

            default:
                break;
        }
        return false;
    }

    public void SetLabelWidth(int length) {
        // The int becomes a fixed pixel-unit GridLength, replacing the culture-based width.
        LabelWidth = new GridLength(length);
    }

    /// <summary>
    /// Depth-first search of the visual tree that returns the first Control with the given Name.
    /// Elements that are not Controls never match by name, though their children are still
    /// searched. Elements not yet in the visual tree are not found.
    /// </summary>
    private static DependencyObject FindDescendant(
        [CanBeNull] DependencyObject element, [CanBeNull] string nameToFind) {

        if (element == null || string.IsNullOrEmpty(nameToFind)) {
            return null;
        }

        var control = element as Control;
        if (control != null && control.Name == nameToFind) {
            return control;
        }

        int count = VisualTreeHelper.GetChildrenCount(element);
        for (int i = 0; i < count; ++i) {
            var child = VisualTreeHelper.GetChild(element, i);
            var result = FindDescendant(child, nameToFind);
            if (result != null) {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// UK and Ireland share one template. Countries not listed, including UNKNOWN, leave the
    /// current template untouched.
    /// </summary>
    private void ResetAddressTemplate(CountryType country) {
        string templateName;

        switch (country) {
            case CountryType.UK:
            case CountryType.IRELAND:
                templateName = "AddressUK";
                break;
            case CountryType.USA:
                templateName = "AddressUSA";
                break;
            case CountryType.CANADA:
                templateName = "AddressCanada";
                break;
            case CountryType.NETHERLANDS:
                templateName = "AddressNetherlands";
                break;
            case CountryType.BELGIUM: case CountryType.DENMARK: case CountryType.SWITZERLAND: case CountryType.AUSTRIA: case CountryType.FINLAND: // the other European countries (European_Non_Spain)
            case CountryType.SPAIN:
            case CountryType.FRANCE:
            case CountryType.GERMANY:
                templateName = "AddressEuropeGeneric";
                break;
            case CountryType.BRAZIL:
                templateName = "AddressBrazil";
                break;
            case CountryType.AUSTRALIA:
                templateName = "AddressAustralia";
                break;
            case CountryType.NEW_ZEALAND:
                templateName = "AddressNewZealand";
                break;
            default:
                return;
        }

        var resourceDict = LayoutRoot.Resources;

        // A missing key also leaves the template unchanged. A resource that is not a DataTemplate
        // sets the template to null.
        if (resourceDict.Contains(templateName)) {
            _addressContent.ContentTemplate = resourceDict[templateName] as DataTemplate;
        }
    }

    private void OnChange(string propertyName) {
        // Copies the handler first so that unsubscribing between the null check and the call
        // cannot cause a null invocation.
        var handler = PropertyChanged;
        if (handler != null) {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
