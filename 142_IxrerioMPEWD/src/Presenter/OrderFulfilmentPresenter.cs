/*
 * Presents the order fulfilment dialog by passing almost every property and view handler straight
 * to OrderFulfilmentModel and re-raising the model's property changes under the same names. Model
 * events for a finished send, a missing internet connection, unavailable accounts and no retailer
 * items are turned into message boxes. The view shows these boxes through the ShowMessageBox
 * delegate. Closing is controlled by two flags and a timestamp: a normal close asks for
 * confirmation, while a completed send sets the flags so the window closes without asking.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter {
    public class OrderFulfilmentPresenter : PresenterDialog<OrderFulfilmentModel> {
        /// <summary>
        /// Set by the view to display a prepared message box. When it is null, ShowMessage shows
        /// nothing and the closed handler never runs.
        /// </summary>
        public Action<MessageBoxPresenter> ShowMessageBox;
        /// <summary>
        /// True once closing needs no confirmation, either after a send or after the user answers
        /// Yes.
        /// </summary>
        private bool _skipCloseMsg;
        /// <summary>
        /// Records when the last confirmation box closed. It starts at the default DateTime, so the
        /// first close attempt is not held back by the 250 ms window in OnClosing.
        /// </summary>
        private DateTime _closeTimeStamp;
        /// <summary>
        /// Starts true; any answer other than Yes sets it to false. OnClosing allows the close only
        /// when both this flag and _skipCloseMsg are true.
        /// </summary>
        private bool _okToClose = true;

        public OrderFulfilmentPresenter(OrderFulfilmentModel model) : base(model) {

            // Each model event maps to one private handler below, and model property names are
            // re-raised unchanged, so the view binds to the model's names.
            _model.PropertyChanged += OnPropertyChange;
            _model.SendComplete += SendComplete;
            _model.InternetNotConnected += InternetNotConnected;
            _model.AccountsNotAvailable += AccountsNotAvailable;
            _model.NoRetailerItems += NoRetailerItems;
        }

        public ObservableCollection<string> RetailerData { get { return _model.RetailerData; } }

        /// <summary>
        /// Settable properties write straight into the model; any change notice comes back from the
        /// model through OnPropertyChange.
        /// </summary>
        public AccountDoc Account {
            get { return _model.Account; }
            set { _model.Account = value; }
        }

        public ObservableCollection<AccountDoc> AccountData { get { return _model.AccountData; } }


        public bool? AllSelected {
            get { return _model.AllSelected; }
            set { _model.AllSelected = value; }
        }

        public bool SelectAllEnabled { get { return _model.SelectAllEnabled; } }

        public ObservableCollection<OrderFulfilmentItem> ItemData { get { return _model.ItemData; } }

        /// <summary>
        /// The totals come from the model already formatted as strings.
        /// </summary>
        public string ItemTotal { get { return _model.ItemTotal; } }

        public string ItemTax { get { return _model.ItemTax; } }

        public string ItemGrandTotal { get { return _model.ItemGrandTotal; } }

        public string PurchaseOrderNumber {
            get { return _model.PurchaseOrderNumber; }
            set { _model.PurchaseOrderNumber = value; }
        }

        public string OrderContactName {
            get { return _model.OrderContactName; }
            set { _model.OrderContactName = value; }
        }

        public string OrderContactPhone {
            get { return _model.OrderContactPhone; }
            set { _model.OrderContactPhone = value; }
        }

        public string OrderContactEmail {
            get { return _model.OrderContactEmail; }
            set { _model.OrderContactEmail = value; }
        }

        public string DeliveryContactName {
            get { return _model.DeliveryContactName; }
            set { _model.DeliveryContactName = value; }
        }

        public string DeliveryContactAddressStreet {
            get { return _model.DeliveryContactAddressStreet; }
            set { _model.DeliveryContactAddressStreet = value; }
        }

        public string DeliveryContactAddressStreet2 {
            get { return _model.DeliveryContactAddressStreet2; }
            set { _model.DeliveryContactAddressStreet2 = value; }
        }

        public string DeliveryContactAddressStreet3 {
            get { return _model.DeliveryContactAddressStreet3; }
            set { _model.DeliveryContactAddressStreet3 = value; }
        }

        public string DeliveryContactAddressCity {
            get { return _model.DeliveryContactAddressCity; }
            set { _model.DeliveryContactAddressCity = value; }
        }

        /// <summary>
        /// Only the postal code has no setter and may be null, so the view can show it but cannot
        /// write it back.
        /// </summary>
        [CanBeNull]
        public string DeliveryContactAddressPostalCode { get { return _model.DeliveryContactAddressPostalCode; } }

        public string DeliveryContactAddressCounty {
            get { return _model.DeliveryContactAddressCounty; }
            set { _model.DeliveryContactAddressCounty = value; }
        }

        public ObservableCollection<string> DeliveryContactAddressCountyItems { get { return _model.DeliveryContactAddressCountyItems; } }

        public string DeliveryContactAddressCountry {
            get { return _model.DeliveryContactAddressCountry; }
            set { _model.DeliveryContactAddressCountry = value; }
        }

        public ObservableCollection<string> DeliveryContactAddressCountryItems { get { return _model.DeliveryContactAddressCountryItems; } }

        public string DeliveryContactPhone {
            get { return _model.DeliveryContactPhone; }
            set { _model.DeliveryContactPhone = value; }
        }

        public string DeliveryContactEmail {
            get { return _model.DeliveryContactEmail; }
            set { _model.DeliveryContactEmail = value; }
        }

        public string OrderNotes {
            get { return _model.OrderNotes; }
            set { _model.OrderNotes = value; }
        }

        /// <summary>
        /// Each ...ErrorVisible flag pairs with the ...ErrorText property of the same field below,
        /// and both are read from the model.
        /// </summary>
        public bool RetailerErrorVisible { get { return _model.RetailerErrorVisible; } }

        public bool AccountErrorVisible { get { return _model.AccountErrorVisible; } }

        public bool ItemSelectedErrorVisible { get { return _model.ItemSelectedErrorVisible; } }

        public bool PurchaseOrderNumberErrorVisible { get { return _model.PurchaseOrderNumberErrorVisible; } }

        public bool OrderContactNameErrorVisible { get { return _model.OrderContactNameErrorVisible; } }

        public bool OrderContactPhoneErrorVisible { get { return _model.OrderContactPhoneErrorVisible; } }

        public bool OrderContactEmailErrorVisible { get { return _model.OrderContactEmailErrorVisible; } }

        public bool DeliveryContactNameErrorVisible { get { return _model.DeliveryContactNameErrorVisible; } }

        public bool DeliveryContactAddressStreetErrorVisible { get { return _model.DeliveryContactAddressStreetErrorVisible; } }

        public bool DeliveryContactAddressCityErrorVisible { get { return _model.DeliveryContactAddressCityErrorVisible; } }

        public bool DeliveryContactAddressCountyErrorVisible { get { return _model.DeliveryContactAddressCountyErrorVisible; } }

        public bool DeliveryContactAddressPostcodeErrorVisible { get { return _model.DeliveryContactAddressPostcodeErrorVisible; } }

        public bool DeliveryContactAddressCountryErrorVisible { get { return _model.DeliveryContactAddressCountryErrorVisible; } }

        public string RetailerErrorText { get { return _model.RetailerErrorText; } }

        public string AccountErrorText { get { return _model.AccountErrorText; } }

        public string ItemErrorText { get { return _model.ItemErrorText; } }

        public string PurchaseOrderNumberErrorText { get { return _model.PurchaseOrderNumberErrorText; } }

        public string OrderContactNameErrorText { get { return _model.OrderContactNameErrorText; } }

        public string OrderContactPhoneErrorText { get { return _model.OrderContactPhoneErrorText; } }

        /// <summary>
        /// Unlike its neighbours, this reads the model's InvalidEmailErrorText rather than a
        /// property named after OrderContactEmail.
        /// </summary>
        public string OrderContactEmailErrorText { get { return _model.InvalidEmailErrorText; } }

        public string DeliveryContactNameErrorText { get { return _model.DeliveryContactNameErrorText; } }

        public string DeliveryContactAddressStreetErrorText { get { return _model.DeliveryContactAddressStreetErrorText; } }

        public string DeliveryContactAddressCityErrorText { get { return _model.DeliveryContactAddressCityErrorText; } }

        public string DeliveryContactAddressCountyErrorText { get { return _model.DeliveryContactAddressCountyErrorText; } }

        public string DeliveryContactAddressPostcodeErrorText { get { return _model.DeliveryContactAddressPostcodeErrorText; } }

        public string DeliveryContactAddressCountryErrorText { get { return _model.DeliveryContactAddressCountryErrorText; } }

        /// <summary>
        /// No work is needed once the view is ready, because the model is wired up in the
        /// constructor.
        /// </summary>
        public override void Initialized() { }

        /// <summary>
        /// Re-raises the model's change under the same property name.
        /// </summary>
        private void OnPropertyChange(string property) {
            OnChange(property);
        }

        /// <summary>
        /// Sets both flags before CloseWindow so that OnClosing lets the window go without the
        /// warning.
        /// </summary>
        private void SendComplete() { _skipCloseMsg = true; _okToClose = true; CloseWindow(); }

        /// <summary>
        /// Builds a box with the application's display name and the first button as the default.
        /// closedAction is attached before the box is handed to the view; a null action attaches
        /// nothing.
        /// </summary>
        private void ShowMessage(string message, MessageType messageType, Presenter<MessageBoxModel>.ClosedAction closedAction) {
            MessageBoxModel mbModel = new MessageBoxModel(messageType,
                                                          message,
                                                          null,
                                                          ApplicationData.GetApplicationForDisplay(),
                                                          null,
                                                          DefaultButton.Button1);
            MessageBoxPresenter mbPresenter = new MessageBoxPresenter(mbModel);
            mbPresenter.WindowClosedEvent += closedAction;
            if(ShowMessageBox != null)
                ShowMessageBox(mbPresenter);                
        }
        
        /// <summary>
        /// Closing this error box also closes the dialog, because InternetNotConnectedClosedHandler
        /// calls CloseWindow.
        /// </summary>
        private void InternetNotConnected() {
            ShowMessage(RS.ORDER_FULFILMENT_NO_INTERNET, MessageType.Error, InternetNotConnectedClosedHandler);            
        }

        
        private void InternetNotConnectedClosedHandler(MessageBoxModel mbModel) {
            CloseWindow();
        }

        /// <summary>
        /// Account and retailer problems only show an error box; no closed action is attached, so
        /// the dialog stays open.
        /// </summary>
        private void AccountsNotAvailable() {
            ShowMessage(RS.ORDER_FULFILMENT_ACCOUNT_NOT_AVAILABLE, MessageType.Error, null);
        }

        private void NoRetailerItems() {
            ShowMessage(RS.ORDER_FULFILMENT_NO_RETAILER_ITEMS, MessageType.Error, null);
        }

        /// <summary>
        /// Handlers raised by the view are passed to the model unchanged.
        /// </summary>
        public void _submitButton_Click(object sender, System.Windows.RoutedEventArgs e) { _model._submitButton_Click(sender, e); }

        public void _retailer_SelectionChanged(object selected) {_model._retailer_SelectionChanged(selected);}   

        public void _account_SelectionChanged(object selected) {_model._account_SelectionChanged(selected);}   

        public void _country_SelectionChanged(object selected) {_model._country_SelectionChanged(selected);}   

        public void _selectAll_Click(bool? isChecked) {_model._selectAll_Click(isChecked);}

        /// <summary>
        /// Requests a close without changing either flag.
        /// </summary>
        public void _closeButton_Click() {
            CloseWindow();
        }
        /// <summary>
        /// Records when the confirmation box closed. When a model is given, both flags are set from
        /// its result: Yes allows the close, and any other answer blocks it. With a null model only
        /// the timestamp changes.
        /// </summary>
        private void CloseClickedClosedHandler(MessageBoxModel mbModel) {
            _closeTimeStamp = DateTime.Now;
            if (mbModel != null) {
                _okToClose = _skipCloseMsg = mbModel.Result == Result.Yes;
            }
        }

        /// <summary>
        /// Shows the warning unless a send has finished or Yes was given, and holds it back for 250
        /// ms after the last answer so a repeated close does not prompt twice. The return value is
        /// read after ShowMessage, so it reflects whatever the closed handler has set by then.
        /// Example: on a first close the flags are true and false, the warning appears, and the
        /// result is false unless Yes has already been stored.
        /// </summary>
        public override bool OnClosing() {

            if (!_skipCloseMsg && _closeTimeStamp.AddMilliseconds(250) < DateTime.Now) {
                ShowMessage(RS.ORDER_FULFILMENT_CLOSE_WARNING, MessageType.Warning, CloseClickedClosedHandler);
            }
            return (_okToClose && _skipCloseMsg);
        }
    }
}
