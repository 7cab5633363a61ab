/*
 * Drives the contact-letter screen: it edits the letter's mailing address, its "address to" line
 * and its RTF body, and it shows read-only claim details taken from the estimate. The constructor
 * defaults an unknown country, builds the address item and RTF editor, and hooks address changes
 * so that any edit marks the estimate as changed. Importing a template raises ShowTemplateSl with
 * a fresh picker presenter. When the picker closes with a selection, the chosen template is
 * fetched asynchronously and replaces the letter body. Deinitialized undoes both event
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Contact.ViewModel;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class ContactLetterPresenter : ClaimManagerPresenter<ContactLetterModel, GaltavexReportFlag>
    {
        //  Private Member Variables
        private RtfTemplateSlPresenter _rtfTemplateSlPresenter;

        //  Public Commands
        [NotNull]
        public RelayCommandBase ImportTemplateCommand { get; private set; }

        /// <summary>
        /// Address setup comes first, because AddressModel must exist before its AddressChanged
        /// event can be subscribed further down.
        /// </summary>
        public ContactLetterPresenter([NotNull]ContactLetterModel model)
            : base(model)
        {
            Header = RS.CONTACT_LETTER;
            IXm8State xstate = EstData.Xm8State;
            AddressDoc addressDoc = EstData.ClaimInfo.ContactLetter.Address;
            bool internationalFeatureIsAvailable = xstate.IsAvailable(AvailableEnum.ClaimInternationalAddressFeatureAccess);
            // An unknown country is replaced before the address item is built. With the
            // international address feature available it becomes CANADA; without it, USA. This
            // assignment writes into the estimate's stored address.
            if (addressDoc.Country == CountryType.UNKNOWN)
            {
                addressDoc.Country = internationalFeatureIsAvailable ? CountryType.CANADA : CountryType.USA;
            }
            Dictionary<CountryType, string> countryKeyValuePairs;
            Dictionary<CountryType, ObservableCollection<StateInfo>> statesLists;
            // The same feature flag that chose the default country also selects which country and
            // state lists are loaded, so the choices and the default agree.
            Countries.GetCountryInfo(internationalFeatureIsAvailable, out statesLists, out countryKeyValuePairs);
            AddressModel = new AddressItem(addressDoc, xstate.Translator.AddressTypeDescToDisplay(addressDoc.Type), countryKeyValuePairs, statesLists, false);
            // Setup the RTF View
            ContactLetterRTFModel = new RtfEditorModel(xstate);
            ContactLetterRTFPresenter = new RtfEditorPresenter(ContactLetterRTFModel);

            ImportTemplateCommand = new RelayCommand(ImportTemplateClickedMethod);

            // Any change reported by the address item flows to OnAddressPropertyChanged, which
            // marks the estimate as changed.
            AddressModel.AddressChanged += OnAddressPropertyChanged;
            // The letter is disabled whenever the estimate reports a read-only status. This is
            // evaluated once here, and ContactLetterEnabled does not notify if it is set later.
            ContactLetterEnabled = !model.EstData.IsReadOnlyStatus();

            // Documents starts with one merge item built from the model's template under the
            // header text.
            this.Documents = new ObservableCollection<MergeDocumentItem>() { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        public override void Deinitialized() {

            // Detaches the handlers attached in the constructor and in ImportTemplateClickedMethod
            // before base cleanup runs. The picker handler exists only if a template import was
            // opened.
            AddressModel.AddressChanged -= OnAddressPropertyChanged;
            if (_rtfTemplateSlPresenter != null)
            {
                _rtfTemplateSlPresenter.WindowClosedEvent -= SLDialogClosed;
            }
            base.Deinitialized();
        }

        #region Button Processing

        /// <summary>
        /// Import template button been clicked to open the dialog.
        /// </summary>
        private void ImportTemplateClickedMethod()
        {
            // Each click builds a new picker model and presenter for contact-letter templates and
            // hands it to the view through ShowTemplateSl.
            RtfTemplateSlModel slModel = new RtfTemplateSlModel(InstanceDataType.ContactLetterRTFTemplate, _model.EstData.Xm8State);
            _rtfTemplateSlPresenter = new RtfTemplateSlPresenter(slModel);
            _rtfTemplateSlPresenter.WindowClosedEvent += SLDialogClosed;
            ShowTemplateSl(_rtfTemplateSlPresenter);
        }

        /// <summary>
        /// Required to mark the job as being modified because of the address update.
        /// </summary>
        private void OnAddressPropertyChanged(IAddressItem address)
        {
            // Only the changed flag is set here; the address item itself already holds the edited
            // values.
            _model.EstData.Changed = true;
        }

        /// <summary>
        /// Called when the dialog box is closed.
        /// </summary>
        private void SLDialogClosed(RtfTemplateSlModel model)
        {
            // A cancelled dialog leaves the letter untouched.
            if (!model.DialogResult)
            {
                return;
            }

            List<SmartListRow> selectedRows = model.GetSelectedRows();
            // Only the first selected row is used. If it is not an RtfTemplateSlRow, nothing
            // happens.
            RtfTemplateSlRow rtfTemplateSlRow = selectedRows[0] as RtfTemplateSlRow;
            if (rtfTemplateSlRow != null)
            {
                IXm8State xstate = model.XState;
                // The template is fetched by the row's Code. The callback loads the returned data
                // as a TextDoc and takes its Text as the new letter body.
                xstate.CoreTables.InstanceData.GetAsync(InstanceDataType.ContactLetterRTFTemplate, rtfTemplateSlRow.Code, (b, s, arg3) =>
                {
                    TextDoc textDoc = new TextDoc();
                    textDoc.Load(arg3, true);
                    // The body is replaced, and the estimate marked changed, only when the loaded
                    // text differs from the current letter.
                    if (ContactLetterText != textDoc.Text)
                    {
                        ContactLetterText = textDoc.Text;
                        EstData.Changed = true;
                        OnChange(() => ContactLetterText);
                    }
                });
            }
        }

        #endregion Button Processing

        #region Properties

        [NotNull]
        public string Insured { get { return EstData.Client.Name; } }

        [NotNull]
        public string StreetAddress
        {
            get
            {
                // Both address lines come from the client's primary address via GetPrimary. The
                // letter's own address, AddressModel, is separate from these.
                AddressDoc primary;
                EstData.Client.Addresses.GetPrimary(out primary);
                return primary.Street;
            }
        }

        [NotNull]
        public string CityStateZip {
            get
            {
                AddressDoc primary;
                EstData.Client.Addresses.GetPrimary(out primary);
                return primary.CityStatePostal;
            }
        }
        [NotNull]
        public string TypeOfLoss {
            get
            {
                CovLossInfoDoc covLossInfo = EstData.Adm.CoverageLossInfo;
                return EstData.Translator.TOLDescToDisplay(covLossInfo.TOLCode, covLossInfo.TOLDesc);
            }
        }
        [NotNull]
        public string PolicyNumber { get { return EstData.Adm.CoverageLossInfo.Policy; } }
        [NotNull]
        public string DateOfLoss { get { return (string)EstData.Adm.DateOfLoss; } }
        [NotNull]
        public string ClaimNumber { get { return EstData.Adm.CoverageLossInfo.Claim; } }

        [NotNull]
        public string AddressTo
        {
            get
            {
                // Reading has a side effect: an empty value is replaced by the client name and
                // stored. For example, with an empty AddressTo and client name N, the first read
                // stores and returns N. EstData.Changed is not set by this default.
                if (String.IsNullOrEmpty(EstData.ClaimInfo.ContactLetter.AddressTo))
                {

                    EstData.ClaimInfo.ContactLetter.AddressTo = EstData.Client.Name;
                }
                return EstData.ClaimInfo.ContactLetter.AddressTo;
            }
            set
            {
                // The comparison uses the getter, so the default may be filled first. Setting the
                // client name over an empty value is therefore a no-op.
                if (value == AddressTo)
                {
                    return;
                }
                EstData.ClaimInfo.ContactLetter.AddressTo = value;
                EstData.Changed = true;
                OnChange(() => AddressTo);
            }
        }
        [NotNull]
        public string ContactLetterText
        {
            // The letter body is stored as RTF text on the estimate. The setter marks the estimate
            // changed and notifies only on a real difference.
            get { return EstData.ClaimInfo.ContactLetter.LetterRtf; }
            set
            {
                if (ContactLetterText != value)
                {
                    EstData.ClaimInfo.ContactLetter.LetterRtf = value;
                    _model.EstData.Changed = true;
                    OnChange(() => ContactLetterText);
                }
            }
        }

        [NotNull]
        public AddressItem AddressModel { get; private set; }
        [NotNull]
        public RtfEditorModel ContactLetterRTFModel { get; set; }
        [NotNull]
        public RtfEditorPresenter ContactLetterRTFPresenter { get; set; }
        /// <summary>
        /// Set in the constructor from the estimate's read-only status.
        /// </summary>
        public bool ContactLetterEnabled { get; set; }

        #endregion 

        #region Events

        /// <summary>
        /// Raised by ImportTemplateClickedMethod to ask the view to display the template picker.
        /// </summary>
        public event Action<RtfTemplateSlPresenter> ShowTemplateSl;

        #endregion

        #region Overrides

        /// <summary>
        /// Identifies this presenter by the ContactLetter report flag.
        /// </summary>
        public override GaltavexReportFlag Type
        {
            get { return GaltavexReportFlag.ContactLetter; }
        }
        #endregion

       
        /// <summary>
        /// Left empty: this presenter performs no merge-list saving of its own.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }
        public override void UpdateImageCountIfNecessary()
        {
            //no images to update
        }
    }
}
