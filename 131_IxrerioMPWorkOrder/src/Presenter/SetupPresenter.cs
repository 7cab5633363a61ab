/*
 * Backs the work order setup page, keeping job, contractor, markup and job note values in
 * SetupModel and exposing them to the view. Each property setter writes to the model and raises a
 * change notice. The model's PropertyChanged callback is pointed at OnChange, so changes made
 * inside the model reach the view as well. The buttons open other dialogs through the
 * OpenContactSL and ShowImportNoteView events and apply the result when those dialogs close. The
 * shell presenter calls Save before it leaves the page and continues through the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class SetupPresenter : Presenter<SetupModel>, IWorkOrderPresenter
    {
        /// <summary>
        /// Shared by the ContractorCodeText setter and OnContractorDocSelected, so both raise the
        /// same change notice.
        /// </summary>
        private const string PROPERTY_CONTRACTOR_CODE = "ContractorCodeText";

        public event Action<DefaultNotesPresenter> ShowImportNoteView;

        public event Action<ContactSmartListPresenter> OpenContactSL;

        public RelayCommandBase ContractorCommand { get; private set; }

        public RelayCommandBase ImportCommand { get; private set; }

        public RelayCommandBase ClearCommand { get; private set; }

        public RelayCommandBase UpdateJobInfoCommand { get; private set; }

        public SetupPresenter(SetupModel model)
            : base(model)
        {
            ContractorCommand = new RelayCommand(OnContractorClick);
            ImportCommand = new RelayCommand(OnImportClick);
            ClearCommand = new RelayCommand(OnClearClick);
            UpdateJobInfoCommand = new RelayCommand(OnUpdateJobInfoClick);

            // Kept in a field because OnUpdateJobInfoClick uses it again to turn the address type
            // into display text.
            _translator = model.Data.WorkOrderEDPL.ED.Xm8State.Translator;

            LabMinCalcBoxPresenter = new CalcBoxPresenter(_model.LabMinCalcBoxModel);
            TotalTaxCalcBoxPresenter = new CalcBoxPresenter(_model.TotalTaxModel);
            var jobAddressInfo = _model.Data.WorkOrderInfo.SetupInfo.JobAddress;

            // Both country maps come back through out parameters; the flag for multiple-country
            // support decides what they contain, and they are reused whenever Address is rebuilt.
            Core.Data.Countries.GetCountryInfo(((ICoreState)model.Data.WorkOrderEDPL.ED.Xm8State).IsAvailable(AvailableEnum.MultipleCountriesSupport), out _countryToStateMap, out _countryToDisplayNameMap);

            Address = new AddressItem(jobAddressInfo, _translator.AddressTypeDescToDisplay(jobAddressInfo.Type), _countryToDisplayNameMap,
                _countryToStateMap, false);

            // Seeded with the current contractor code so the bound list shows a value before any
            // contractor is picked; OnContractorDocSelected later replaces it with the one new
            // quick code.
            DummyContractorItemsSource = new ObservableCollection<string> { _model.ContractorCodeText };

            // This is an assignment, not a subscription, so it replaces any callback the model
            // already had and sends every model change through the presenter's OnChange.
            _model.PropertyChanged = OnChange;
        }

        public override void Initialized() { }

        private void OnContractorClick()
        {
            // The current contractor code is passed to Initialize as the only entry of its string
            // array.
            var contractorModel = new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.XM8ContractorSmartListID);
            // The list shows its New button unless SL_NO_ADD is set.
            contractorModel.Initialize(_model.State.Xm8Tables.Company, _model.State, _model.State.Translator,
                new[] { ContractorCodeText }, SmartListModel.SLFlags.SL_NONE);

            var presenter = new ContactSmartListPresenter(contractorModel);
            presenter.WindowClosedEvent += returnedModel =>
            {
                if (returnedModel == null || !returnedModel.DialogAccepted)
                    return;
                // Accepting with the "none" link, which leaves no row selected, clears the
                // contractor to an empty ContractorDoc; a selected row loads that contractor.
                var rows = returnedModel.GetSelectedRows();
                if (returnedModel.UseNoneItemLink && rows.Count == 0)
                {
                    OnContractorDocSelected(null);
                    return;
                }
                // Only the first selected row is used, and its TypeName serves as the quick code
                // for the asynchronous contractor lookup.
                var quickCode = ((TypeListRow)rows[0]).TypeName;
                _model.State.Xm8Tables.Company.SelectDocAsync("Contractor", quickCode,
                    OnContractorDocSelected);
            };
            OpenContactSL(presenter);
        }

        /// <summary>
        /// Both a null byte array (the "none" choice) and bytes that Load rejects end with a new
        /// empty ContractorDoc. The list source then holds only that doc's QuickCode, the model
        /// copies the company details from it, and the contractor code change notice is raised.
        /// </summary>
        private void OnContractorDocSelected([CanBeNull] byte[] bytes)
        {
            var selectedContractor = new ContractorDoc();
            if (bytes == null || !selectedContractor.Load(bytes, true))
                selectedContractor = new ContractorDoc();

            ContDoc = selectedContractor;
            DummyContractorItemsSource.Clear();
            DummyContractorItemsSource.Add(selectedContractor.QuickCode);
            _model.LoadSelectedCompany(ContDoc);
            OnChange(PROPERTY_CONTRACTOR_CODE);
        }

        private void OnImportClick()
        {

            var defaultNotesModel = new DefaultNotesModel(ProfileDataTypes.WorkOrderJobNote, _model.State) { Title = RS.WO_UI_JOB_NOTE_IMPORT_TITLE };
            var presenter = new DefaultNotesPresenter(defaultNotesModel);
            presenter.WindowClosedEvent += returnedModel =>
            {
                // Any dialog result other than false goes on to import the note.
                if (returnedModel.DialogResult == false)
                    return;

                // The note is RTF, so emptiness is judged on its plain text after trimming; markup
                // with no visible characters is overwritten without asking, while real text
                // triggers the overwrite question first.
                if (JobInstructionsText != null && RtfParser.PlainTextFromRtf(JobInstructionsText.Trim()).Length > 0)
                    AskYesNoQuestion(RS.WO_UI_OVERWRITE_NOTE, overWriteNote => { if (overWriteNote) JobInstructionsText = returnedModel.RtfContent; });
                else
                    JobInstructionsText = returnedModel.RtfContent;
            };

            ShowImportNoteView(presenter);
        }

        private void OnClearClick()
        {
            // A null note has nothing to clear, and a note with no visible plain text is left as
            // it is without a prompt.
            if (JobInstructionsText == null) return;

            if (RtfParser.PlainTextFromRtf(JobInstructionsText.Trim()).Length > 0)
                AskYesNoQuestion(RS.WO_UI_CLEAR_JOB_NOTE, result => { if (result) JobInstructionsText = string.Empty; });
        }

        private void OnUpdateJobInfoClick()
        {
            // The model data is refreshed first, and then Address is rebuilt from the new
            // JobAddress. Address has a private setter that raises no notice, so the explicit
            // OnChange("Address") is what makes the view pick up the new item.
            _model.Data.UpdateJobInfo();
            var jobAddressInfo = _model.Data.WorkOrderInfo.SetupInfo.JobAddress;
            // We need to refresh all the Job Info fields.
            Address = new AddressItem(jobAddressInfo, _translator.AddressTypeDescToDisplay(jobAddressInfo.Type), _countryToDisplayNameMap,
                    _countryToStateMap, false);
            OnChange("Address");
        }

        [NotNull]
        public CalcBoxPresenter LabMinCalcBoxPresenter { get; set; }

        public CalcBoxPresenter TotalTaxCalcBoxPresenter { get; set; }

        public AddressItem Address { get; private set; }

        /// <summary>
        /// Returns a new editor presenter over the model's State on every call; nothing is cached.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var RTFModel = new RtfEditorModel(_model.State);
            var presenter = new RtfEditorPresenter(RTFModel);
            return presenter;
        }

        /// <summary>
        /// Set once in the constructor.
        /// </summary>
        Translator _translator = null;

        /// <summary>
        /// Filled by GetCountryInfo in the constructor and passed to every AddressItem built later.
        /// </summary>
        Dictionary<CountryType, ObservableCollection<StateInfo>> _countryToStateMap = null;

        Dictionary<CountryType, String> _countryToDisplayNameMap = null;

        [NotNull]
        public ObservableCollection<string> DummyContractorItemsSource { get; private set; }

        #region properties to contractor information data
        /// <summary>
        /// Unlike the other properties, setting ContDoc raises no change notice;
        /// OnContractorDocSelected raises the contractor code notice itself after loading.
        /// </summary>
        public ContractorDoc ContDoc
        {
            get { return _model.ContDoc; }
            set { _model.ContDoc = value; }
        }

        public string ContractorCodeText
        {
            get { return _model.ContractorCodeText; }
            set
            {
                _model.ContractorCodeText = value;
                OnChange(PROPERTY_CONTRACTOR_CODE);
            }
        }

        public string ContractorNameText
        {
            get { return _model.ContractorNameText; }
            set
            {
                _model.ContractorNameText = value;
                OnChange("ContractorNameText");
            }
        }

        public string PrimaryContactText
        {
            get { return _model.PrimaryContactText; }
            set
            {
                _model.PrimaryContactText = value;
                OnChange("PrimaryContactText");
            }
        }
        public Double MarginOrOverheadValue
        {
            get { return _model.MarginOrOverheadValue; }
            set
            {
                _model.MarginOrOverheadValue = value;
                OnChange("MarginOrOverheadValue");
            }
        }
        public Double MarkupOrProfitValue
        {
            get { return _model.MarkupOrProfitValue; }
            set
            {
                _model.MarkupOrProfitValue = value;
                OnChange("MarkupOrProfitValue");
            }
        }
        public string JobInstructionsText
        {
            get { return _model.JobInstructionsText; }
            set
            {
                _model.JobInstructionsText = value;
                OnChange("JobInstructionsText");
            }
        }
        public bool MarginAndMarkupVisible
        {
            get { return _model.MarginAndMarkupVisible; }
            set
            {
                _model.MarginAndMarkupVisible = value;
                OnChange("MarginAndMarkupVisible");
            }
        }
        public bool CumulativeOPChecked
        {
            get { return _model.CumulativeOPChecked; }
            set
            {
                _model.CumulativeOPChecked = value;
                OnChange("CumulativeOPChecked");
            }
        }

        public bool MarginChecked
        {
            get { return _model.MarginChecked; }
            set
            {
                _model.MarginChecked = value;
                OnChange("MarginChecked");
            }
        }

        public bool OverheadProfitVisible
        {
            get { return _model.OverheadProfitVisible; }
            set
            {
                _model.OverheadProfitVisible = value;
                OnChange("OverheadProfitVisible");
            }
        }

        /// <summary>
        /// Read-only and never raised through OnChange here, so the view only sees the model's
        /// value when it reads the property.
        /// </summary>
        public bool LaborCostModelVisible
        {
            get { return _model.LaborCostModelVisible; }
        }

        [NotNull]
        public string LaborCostModelLabel
        {
            // Chooses the labor minimums caption when the model's IsLaborMinimums is set and the
            // other caption otherwise, wrapped by LABEL_COLON.
            get { return RS.LABEL_COLON(_model.IsLaborMinimums ? RS.LABOR_MINIMUMS : RS.PTD_BSC); }
        }

        public bool PhoneComboBoxEnabled
        {
            get { return _model.PhoneComboBoxEnabled; }
            set
            {
                _model.PhoneComboBoxEnabled = value;
                OnChange("PhoneComboBoxEnabled");
            }
        }

        public ObservableCollection<PhoneItem> PhoneItems
        {
            get { return _model.PhoneItems; }
            set
            {
                _model.PhoneItems = value;
                OnChange("PhoneItems");
            }
        }

        public PhoneItem PhoneSelectedItem
        {
            get { return _model.PhoneSelectedItem; }
            set
            {
                _model.PhoneSelectedItem = value;
                OnChange("PhoneSelectedItem");
            }
        }

        public int PhoneSelectedIndex
        {
            get { return _model.PhoneSelectedIndex; }
            set
            {
                _model.PhoneSelectedIndex = value;
                OnChange("PhoneSelectedIndex");
            }
        }

        public string SelectedPhoneNumberLabel
        {
            get { return _model.SelectedPhoneNumberLabel; }
            set
            {
                _model.SelectedPhoneNumberLabel = value;
                OnChange("SelectedPhoneNumberLabel");
            }
        }

        #endregion

        /// <summary>
        /// Runs synchronously: onComplete is called right after the model saves. The shell relies
        /// on this to switch pages or to go on with its OK handling.
        /// </summary>
        public void Save(Action onComplete)
        {
            _model.Save();
            onComplete();
        }
    }
}
