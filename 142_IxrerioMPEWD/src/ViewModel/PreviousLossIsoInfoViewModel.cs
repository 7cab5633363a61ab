/*
 * Builds the info page for an ISO previous loss: the insured parties, chosen by name, and the
 * single insurer, each with an address item and a phone list. InitializeDataFromPreviousLoss loads
 * the country tables first, then fills the insured map and selects the first insured, then fills
 * the insurer. Address items need those tables, so that order matters. Selecting another insured
 * rebuilds only the insured fields from the map. AmountItem turns a coverage amount document into
 * currency strings for one table row.
 */
using Core.Sys.MVVM;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Contact.ViewModel;

namespace Ixrerio.MP.EWD.ViewModel {
    public class PreviousLossIsoInfoViewModel : PreviousLossXm8ViewModel<PrevLossISODoc> {
        /// <summary>
        /// Country-to-states and country-to-name tables filled by GetCountryInfo; every AddressItem
        /// built here takes them, so they must be loaded before any address is built.
        /// </summary>
        private Dictionary<Core.Sys.CountryType, ObservableCollection<Core.Data.StateInfo>> _countryStates;
        private Dictionary<Core.Sys.CountryType, string> _countryNames;
        /// <summary>
        /// Name of the insured whose details are shown; it is also the key into InsuredCollection.
        /// </summary>
        private string _selectedInsured;
        private ObservableCollection<Ixrerio.Data.Contact.PhoneDoc> _insuredPhoneCollection;
        private ObservableCollection<Ixrerio.Data.Contact.PhoneDoc> _insurerPhoneCollection;

        private readonly Translator _translator;

        public PreviousLossIsoInfoViewModel(PrevLossISODoc previousLoss, Translator translator) :base(previousLoss) {
            _translator = translator;
        }

        public override string GetHeaderTitle() {
            return Ixrerio.Data.Res.RS.PROJ_UI_INFO;
        }

        public override void InitializeDataFromPreviousLoss() {
            // Loaded on each initialization, ahead of PopulateInsured and PopulateInsurer, which
            // pass these tables to AddressItem.
            Core.Data.Countries.GetCountryInfo(false, out _countryStates, out _countryNames);

            PopulateInsured();
            PopulateInsurer();
        }

        public IAddressItem InsuredAddress { get; set; }
        public Dictionary<string, ISOInsuredDoc> InsuredCollection { get; set; }
        public ObservableCollection<Ixrerio.Data.Contact.PhoneDoc> InsuredPhoneCollection { get { return _insuredPhoneCollection; } set { _insuredPhoneCollection = value; } }
        /// <summary>
        /// Changing the selection rebuilds the insured details; address, occupation and the
        /// replaced phone collection raise change notices.
        /// </summary>
        public string SelectedInsured { 
            get { return _selectedInsured; } 
            set {
                if (_selectedInsured != value) {
                    _selectedInsured = value;
                    SetCurrentInsured();

                    OnChange("InsuredAddress");
                    OnChange("InsuredOccupation");
                    OnChange("InsuredPhoneCollection");
                }
            }
        }
        public string InsuredOccupation { get; set; }
        public ObservableCollection<Ixrerio.Data.Contact.PhoneDoc> InsurerPhoneCollection { get { return _insurerPhoneCollection; } set { _insurerPhoneCollection = value; } }
        public string InsurerName { get; set; }
        public IAddressItem InsurerAddress { get; set; }
        #region Populating insured and insurer

        /// <summary>
        /// Rebuilds the name-to-insured map by walking the insureds list with GetFirst and GetNext
        /// until the cursor comes back null, then shows the first insured. Names act as keys, so
        /// two insureds with the same name would make Dictionary.Add throw.
        /// </summary>
        private void PopulateInsured() {
            InsuredCollection = new Dictionary<string, ISOInsuredDoc>();

            ISOInsuredsDoc insuredsDoc = PreviousLoss.Insureds;
            ISOInsuredDoc insuredDoc;
            if (insuredsDoc.GetFirst(out insuredDoc)) {
                // Written to the field rather than the property, so no change notices fire during
                // initialization.
                _selectedInsured = insuredDoc.Name;
            }
            while (insuredDoc != null) {
                InsuredCollection.Add(insuredDoc.Name, insuredDoc);
                insuredsDoc.GetNext(ref insuredDoc);
            }

            SetCurrentInsured();
        }

        /// <summary>
        /// A null or empty selection returns early and leaves the insured fields as they were,
        /// which is null before any insured has been set.
        /// </summary>
        private void SetCurrentInsured() {
            if (string.IsNullOrEmpty(_selectedInsured)) {
                return;
            }
            ISOInsuredDoc insuredDoc = InsuredCollection[_selectedInsured];

            InsuredAddress = new AddressItem(insuredDoc.Address, _translator.AddressTypeDescToDisplay(insuredDoc.Address.Type), _countryNames, _countryStates);

            InsuredOccupation = insuredDoc.Occupation;

            // A fresh collection is made each time, which is why the SelectedInsured setter raises
            // a notice for InsuredPhoneCollection rather than relying on collection-change events.
            _insuredPhoneCollection = new ObservableCollection<Ixrerio.Data.Contact.PhoneDoc>();
            BuildPhoneCollection(_insuredPhoneCollection, insuredDoc.ContactMethods);
        }

        private void PopulateInsurer() {
            ISOInsurerDoc insurer = PreviousLoss.Insurer;

            InsurerName = insurer.Name;
            InsurerAddress = new AddressItem(insurer.Address, _translator.AddressTypeDescToDisplay(insurer.Address.Type),_countryNames, _countryStates);

            _insurerPhoneCollection = new ObservableCollection<Ixrerio.Data.Contact.PhoneDoc>();
            BuildPhoneCollection(_insurerPhoneCollection, insurer.ContactMethods);
        }

        /// <summary>
        /// Fills the given collection with the contact's phones, walking GetFirstPhone and
        /// GetNextPhone until the cursor is null; clearing first keeps only this contact's numbers.
        /// </summary>
        private void BuildPhoneCollection(ObservableCollection<Ixrerio.Data.Contact.PhoneDoc> phoneDocCollection, Ixrerio.Data.Contact.ContactMethodsDoc contactMethods) {
            phoneDocCollection.Clear();

            Ixrerio.Data.Contact.PhoneDoc phoneDoc;
            contactMethods.GetFirstPhone(out phoneDoc);
            while (phoneDoc != null) {
                phoneDocCollection.Add(phoneDoc);
                contactMethods.GetNextPhone(ref phoneDoc);
            }
        }

        #endregion
    }

    public class AmountItem {
        /// <summary>
        /// Standard currency format in the current culture; for example, 1234.5 shows as $1,234.50
        /// under en-US.
        /// </summary>
        public const string AMOUNT_FORMAT = "C";

        public AmountItem(string header, Ixrerio.Data.ClaimDoc.ISOCSAmountDoc doc) {
            Header = header;
            Building = doc.Building.ToString(AMOUNT_FORMAT);
            Contents = doc.Contents.ToString(AMOUNT_FORMAT);
            Stock = doc.Stock.ToString(AMOUNT_FORMAT);
            UseAndOccupy = doc.Use.ToString(AMOUNT_FORMAT);
            Other = doc.Other.ToString(AMOUNT_FORMAT);
        }

        public string Header { get; set; }
        public string Building { get; set; }
        public string Contents { get; set; }
        public string Stock { get; set; }
        public string UseAndOccupy { get; set; }
        public string Other { get; set; }
    }
}
