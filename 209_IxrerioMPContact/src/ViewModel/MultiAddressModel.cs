/*
 * Keeps one editable item per address type for a contact, built from the AddressesDoc plus an
 * empty placeholder for every other known type, and handles selection, the single-primary rule,
 * "same as" links between addresses, custom types and input locking for assignments. The
 * constructor or Refresh reads the document (renaming duplicate types), adds placeholders, sorts
 * the merged list by type, wraps each doc in an AddressItemAsMultiAddressItem and subscribes to
 * its events, then SetSelected picks the item to show. Item edits come back through
 * OnAddressChanged, which adds a placeholder to the document once it has content and copies the
 * selected address into the items linked to it. The dictionary of types already in the document is
 * shared state that most methods consult, and ExtractAddressItems must fill it before
 * CreateAddressesForOtherTypes runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.MP.Contact.ViewModel
{
    /// <summary>
    /// Raises PropertyChanged through OnChange and passes each item's violation change on through
    /// UpdateViolationStatus.
    /// </summary>
    public class MultiAddressModel : INotifyPropertyChanged, IInspectionViolation
    {
        /// <summary>
        /// Set only while UpdateSameAsAddresses copies data into linked items, so that
        /// OnAddressChanged ignores the change events those copies can raise and does not start
        /// another round of copying.
        /// </summary>
        private bool _isUpdatingSameAs;
        /// <summary>
        /// Taken from the GLOBAL availability flag; chooses the country data and the default
        /// country and format (USA on global builds, CANADA otherwise).
        /// </summary>
        private readonly bool _isGlobalBuild;
        /// <summary>
        /// Filled through out parameters by InitializeCountryInfo and passed to every item created,
        /// so it must be set before the first item exists.
        /// </summary>
        private Dictionary<CountryType, ObservableCollection<StateInfo>> _countryStates;
        private Dictionary<CountryType, string> _countryNames;
        /// <summary>
        /// Keyed by address type and holding only docs that are really in _addressesDoc;
        /// placeholders are absent until they get content, which is how "in the document" is
        /// checked throughout.
        /// </summary>
        private readonly Dictionary<string, AddressDoc> _addressItemsInAddressesDoc;
        /// <summary>
        /// The caller's document; AddToAddressesDoc appends to it and Refresh reads it again.
        /// </summary>
        private readonly AddressesDoc _addressesDoc;
        /// <summary>
        /// Non-null while the selected address is a copy of another type; the four Enable*Input
        /// getters then return false.
        /// </summary>
        private string _matchingAddressType;
        private bool _isBusy;
        private bool _showGPS;
        /// <summary>
        /// These flags start true; DisableFieldsIfAssignment is the only code here that clears
        /// them.
        /// </summary>
        private bool _enableStateInput = true;
        private bool _enableCityInput = true;
        private bool _enablePostalInput = true;
        private bool _enableStreetInput = true;
        private bool _enableAddressModifications = true;
        private bool _isAssignment;
        private readonly IXm8State _xm8State;
        private AddressItemAsMultiAddressItem _selectedAddressItem;
        private string _sameAsText;
        private string _defaultAddressType;
        private ContactSmartListModel _sameAsSLModel;
        /// <summary>
        /// Post code and state as they were at selection or at the last edit flag; OnAddressChanged
        /// compares against them to detect edits.
        /// </summary>
        private string _unmodifiedPostCode;
        private StateInfo _unmodifiedState;
        private bool _isAddressRequired;
        /// <summary>
        /// Set once by MarkErrors, after which every newly selected item is told to mark its errors
        /// too.
        /// </summary>
        private bool _doMarkErrors;
        /// <summary>
        /// Taken from the translator in the constructor and used to give each new item its display
        /// name.
        /// </summary>
        private Func<string, string> ConvertAddressTypeToDisplay;
        private bool _postalEdited;
        private bool _stateEdited;

        [NotNull]
        public ObservableCollection<AddressItemAsMultiAddressItem> AddressItems { get; private set; }

        /// <summary>
        /// Null, or the item that is already selected, is ignored, so the selection can't be
        /// cleared through this setter.
        /// </summary>
        [CanBeNull]
        public AddressItemAsMultiAddressItem SelectedAddressItem
        {
            get
            {
                return _selectedAddressItem;
            }
            set
            {
                if ((value != _selectedAddressItem) && (value != null))
                {
                    // The country default is applied before the view is notified so the new item
                    // never shows an unset country; the same-as state and the baselines are
                    // rebuilt before SelectedAddressTypeChanged runs.
                    _selectedAddressItem = value;

                    // initialize country if required
                    SetCountryIfNeeded(_selectedAddressItem);

                    // at last we can notify any listener
                    OnChange("SelectedAddressItem");

                    // disable fields if assignment
                    DisableFieldsIfAssignment();

                    // reset the same as status for further currency check
                    ResetSameAs();

                    // update unmodified stuff
                    _unmodifiedPostCode = value.PostCode;
                    _unmodifiedState = value.State;

                    SysAction.RunAction(SelectedAddressTypeChanged, value.AddressType);
                    if (_selectedAddressItem != null)
                    {
                        // Marks errors only once MarkErrors has been called on this model.
                        if (_doMarkErrors)
                        {
                            _selectedAddressItem.MarkErrors();
                        }
                        _selectedAddressItem.Refresh();
                    }
                }
            }
        }

        [NotNull]
        public ICommand CurrentItemPrimaryChangeCommand { get; private set; }

        [NotNull]
        public ICommand SameAsCommand { get; private set; }

        [NotNull]
        public ICommand CustomAddressTypeCommand { get; private set; }

        /// <summary>
        /// True while an asynchronous list fetch in Refresh or SameAsLinkClicked is pending; it is
        /// cleared inside the callback.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    OnChange("IsBusy");
                }
            }
        }

        public bool ShowGPSCoordinates
        {
            get { return _showGPS; }
            set
            {
                if (value != _showGPS)
                {
                    _showGPS = value;
                    OnChange("ShowGPSCoordinates");
                }
            }
        }


        /// <summary>
        /// The stored flag is combined with the same-as lock, so setting true does not enable input
        /// while the address mirrors another; the setter notifies only when the stored flag
        /// changes.
        /// </summary>
        public bool EnableStateInput
        {
            get { return (_enableStateInput) && MatchingAddressType == null; }
            set
            {
                if (value != _enableStateInput)
                {
                    _enableStateInput = value;
                    OnChange("EnableStateInput");
                }
            }
        }

        public bool EnableCityInput
        {
            get { return (_enableCityInput) && MatchingAddressType == null; }
            set
            {
                if (value != _enableCityInput)
                {
                    _enableCityInput = value;
                    OnChange("EnableCityInput");
                }
            }
        }

        public bool EnablePostalInput
        {
            get { return (_enablePostalInput) && MatchingAddressType == null; }
            set
            {
                if (value != _enablePostalInput)
                {
                    _enablePostalInput = value;
                    OnChange("EnablePostalInput");
                }
            }
        }

        public bool EnableStreetInput
        {
            get { return (_enableStreetInput) && MatchingAddressType == null; }
            set
            {
                if (value != _enableStreetInput)
                {
                    _enableStreetInput = value;
                    OnChange("EnableStreetInput");
                }
            }
        }

        /// <summary>
        /// Unlike the Enable*Input properties, this one does not depend on MatchingAddressType.
        /// </summary>
        public bool EnableAddressModifications
        {
            get { return _enableAddressModifications; }
            set
            {
                if (value != _enableAddressModifications)
                {
                    _enableAddressModifications = value;
                    OnChange("EnableAddressModifications");
                }
            }
        }

        /// <summary>
        /// Both are set by ResetSameAs, which raises their change notifications itself because
        /// these setters do not.
        /// </summary>
        public bool ShowSameAsLink { get; private set; }

        public bool ShowSameAsCheckBox { get; private set; }

        /// <summary>
        /// Setting it runs DisableFieldsIfAssignment again; setting it back to false does not turn
        /// the fields back on.
        /// </summary>
        public bool IsAssignment
        {
            get
            {
                return _isAssignment;
            }

            set
            {
                if (value != _isAssignment)
                {
                    _isAssignment = value;
                    DisableFieldsIfAssignment();
                }
            }
        }

        [CanBeNull]
        public string SameAsText
        {
            get
            {
                return _sameAsText;
            }
            private set
            {
                if (_sameAsText != value)
                {
                    _sameAsText = value;
                    OnChange("SameAsText");
                }
            }
        }

        /// <summary>
        /// True when the selected item copies another type; setting false breaks the link, setting
        /// true does nothing, because links are made through SameAsCommand. Clearing needs a
        /// selected item.
        /// </summary>
        public bool UseSameAsAddress
        {
            get
            {
                return (SelectedAddressItem != null) && (!string.IsNullOrEmpty(SelectedAddressItem.SameAsAddressType));
            }
            set
            {
                if (!value)
                {
                    SelectedAddressItem.SameAsAddressType = String.Empty;
                    ResetSameAs();
                }
            }
        }

        /// <summary>
        /// Setting true moves the baseline to the current post code, so later comparisons in
        /// OnAddressChanged measure against the edited value.
        /// </summary>
        public bool PostalCodeEdited
        {
            get { return _postalEdited; }
            set
            {
                _postalEdited = value;

                if (value && (SelectedAddressItem != null))
                {
                    _unmodifiedPostCode = SelectedAddressItem.PostCode;
                }

            }
        }

        /// <summary>
        /// Same pattern as PostalCodeEdited, for the state.
        /// </summary>
        public bool StateEdited
        {
            get { return _stateEdited; }
            set
            {
                _stateEdited = value;

                if (value && (SelectedAddressItem != null))
                {
                    _unmodifiedState = SelectedAddressItem.State;
                }

            }
        }

        public event Action<ContactSmartListPresenter> ShowSameAsContactSL;
        public event Action<AddTypePresenter, string> ShowAddCustomType;
        public event Action<IAddressItem> AddressChanged;

        /// <summary>
        /// Every assignment notifies the four Enable*Input properties, since their getters read
        /// this value.
        /// </summary>
        internal string MatchingAddressType
        {
            get { return _matchingAddressType; }
            set
            {
                _matchingAddressType = value;
                OnChange("EnableStateInput");
                OnChange("EnableCityInput");
                OnChange("EnablePostalInput");
                OnChange("EnableStreetInput");
            }
        }
        public event Action<string> SelectedAddressTypeChanged;
        public event Action UpdateViolationStatus;


        /// <summary>
        /// Country info is loaded before any item is made, because items receive the country
        /// dictionaries; IsAssignment is applied while no item is selected, and the selection
        /// setter applies it again to the chosen item.
        /// </summary>
        public MultiAddressModel
            ([NotNull] AddressesDoc addresses,
             [CanBeNull] string initialDisplayAddressType,
             [NotNull] IXm8State xm8state,
             [CanBeNull] List<string> allAddressTypes,
             bool isAssignment,
             bool isAddressRequired)
        {
            _isAddressRequired = isAddressRequired;
            _addressesDoc = addresses;
            _xm8State = xm8state;

            // The translator must exist here, although TranslateTypeToDisplay allows for a missing
            // one later.
            ConvertAddressTypeToDisplay = _xm8State.Translator.AddressTypeDescToDisplay;

            _defaultAddressType = initialDisplayAddressType;
            _isGlobalBuild = ((ICoreState)xm8state).IsAvailable(AvailableEnum.GLOBAL);

            _addressItemsInAddressesDoc = new Dictionary<string, AddressDoc>();

            AddressItems = new ObservableCollection<AddressItemAsMultiAddressItem>();

            CurrentItemPrimaryChangeCommand = new RelayCommand(ChangePrimaryStatus);

            SameAsCommand = new RelayCommand(SameAsLinkClicked);

            CustomAddressTypeCommand = new RelayCommand(AddCustomTypeClicked);

            InitializeCountryInfo();

            IsAssignment = isAssignment;

            // With no type list, for example null or an empty list, Refresh fetches all types
            // asynchronously and items arrive in its callback; otherwise the list is built at
            // once.
            if ((allAddressTypes == null) || (allAddressTypes.Count == 0))
            {
                Refresh();
            }
            else
            {
                // Extraction must come first: it fills the dictionary that
                // CreateAddressesForOtherTypes uses to skip types that already have a doc.
                var itemsInDoc = ExtractAddressItems(addresses);
                var dummyAddresses = CreateAddressesForOtherTypes(allAddressTypes);
                var result = MergeAndSort(itemsInDoc, dummyAddresses);

                PopulateAddressItems(result);

                SetSelected(initialDisplayAddressType);
            }
        }

        /// <summary>
        /// Convenience form for a non-assignment contact whose address is not required.
        /// </summary>
        public MultiAddressModel
            ([NotNull] AddressesDoc addresses,
             [CanBeNull] string initialDisplayAddressType,
             [NotNull] IXm8State xm8state,
             [CanBeNull] List<string> allAddressTypes)
            : this(addresses, initialDisplayAddressType, xm8state, allAddressTypes, false, false)
        {
        }

        /// <summary>
        /// Keeps at most one primary address. When the selected doc has just become primary, every
        /// other item flagged primary is cleared, matched by doc reference; when it was switched
        /// off nothing else changes, so no address may be primary.
        /// </summary>
        private void ChangePrimaryStatus()
        {
            if (SelectedAddressItem == null)
            {
                return;
            }

            var selectedAddressDoc = SelectedAddressItem.AddressDoc;

            // ignore, if it is to be switched off.
            if (!selectedAddressDoc.Primary)
            {
                return;
            }

            // swith off all other primaries.
            foreach (var item in AddressItems.Where(addressItem => addressItem.IsPrimary).Where(addressItem => !ReferenceEquals(addressItem.AddressDoc, selectedAddressDoc)))
            {
                item.IsPrimary = false;
            }
        }

        /// <summary>
        /// With exactly one other non-empty, unlinked address the link is made at once; otherwise
        /// the address-select list is fetched asynchronously and a chooser is shown, listing only
        /// the candidate source addresses.
        /// </summary>
        private void SameAsLinkClicked()
        {
            if (SelectedAddressItem == null)
            {
                return;
            }

            string otherType;
            int addressItemCount;

            if (OneOtherAddress(out otherType, out addressItemCount))
            {
                // simply set this one, user ensured with click.
                MakeCurrentAddressSameAs(otherType);
            }
            else
            {
                string currentType = SelectedAddressItem.AddressType;

                // open the chooser.
                IsBusy = true;

                var lt = ContactSLData.ConvertToListsType(Core.MP.Model.SmartListModel.SmartListIDEnum.ADDRESS_SELECT);

                _xm8State.CoreTables.Lists.GetFilteredItemsAsync(lt, typeList =>
                    {
                        _sameAsSLModel = new ContactSmartListModel(Core.MP.Model.SmartListModel.SmartListIDEnum.ADDRESS_SELECT);

                        // OK, we stuff all the strings into it first.
                        IEnumerable<AddressDoc> addressDocs = AddressItems
                            .Where(item =>
                                item.AddressType != currentType &&
                                _addressItemsInAddressesDoc.ContainsKey(item.AddressType) &&
                                string.IsNullOrEmpty(item.SameAsAddressType) &&
                                !item.AddressDoc.IsAddressEmpty())
                            .Select(item => item.AddressDoc);

                        var ados = new AddressesDoc();
                        foreach (AddressDoc ado in addressDocs)
                        {
                            ados.Add(ado);
                        }

                        // close the door on closing.
                        _sameAsSLModel.Initialize(typeList, _xm8State, _xm8State.Translator, "", SLFlags.LISTVIEW_BROWSING);
                        _sameAsSLModel.InitializeDocs(ados);
                        // Cleared before the chooser is raised, so the view is no longer busy
                        // while the user chooses.
                        IsBusy = false;

                        var sameAsSLPresenter = new ContactSmartListPresenter(_sameAsSLModel);

                        // capture event for chaging back.
                        _sameAsSLModel.EventCloseForm += SameAsSLClosed;
                        SysAction.RunAction(ShowSameAsContactSL, sameAsSLPresenter);
                    });
            }
        }

        /// <summary>
        /// The accepted argument is not used; OnSameAsSLClosed reads DialogAccepted from the model.
        /// The null check stops a second close event from working on a released model.
        /// </summary>
        private void SameAsSLClosed(bool accepted)
        {
            if (_sameAsSLModel == null)
            {
                return;
            }

            OnSameAsSLClosed(_sameAsSLModel);
            _sameAsSLModel.EventCloseForm -= SameAsSLClosed;
            _sameAsSLModel = null;
        }

        /// <summary>
        /// The chooser returns the display text of the type, so it is turned back into the stored
        /// type before MakeCurrentAddressSameAs looks it up.
        /// </summary>
        private void OnSameAsSLClosed([NotNull] ContactSmartListModel model)
        {
            if (model.DialogAccepted)
            {
                // translate to type
                string typeTo = _xm8State.Translator.AddressTypeDescFromDisplay(model.SelectedType);
                MakeCurrentAddressSameAs(typeTo);
            }
        }

        /// <summary>
        /// Opens the add-type dialog with an empty name of at most 12 characters; the result is
        /// handled in OnAddTypeClosed.
        /// </summary>
        private void AddCustomTypeClicked()
        {
            var atm = new AddTypeModel();
            atm.MaxLength = 12;
            atm.Type = "";
            var atp = new AddTypePresenter(atm);
            atp.WindowClosedEvent += OnAddTypeClosed;
            SysAction.RunAction(ShowAddCustomType, atp, RS.CONTACT_ADD_TYPE);
        }

        /// <summary>
        /// An existing type is simply selected. For a new name, for example "Cabin", an empty doc
        /// with the build's default country is made, appended to the end of the list without
        /// re-sorting, added to the document at once (unlike placeholders, which wait for content)
        /// and selected.
        /// </summary>
        private void OnAddTypeClosed([NotNull] AddTypeModel addTypeModel)
        {
            if (addTypeModel.DialogAccepted)
            {
                string newType = addTypeModel.Type;

                // search it in our current list.
                AddressItemAsMultiAddressItem addressItem =
                    AddressItems.FirstOrDefault(item => item.AddressType == newType);

                if (addressItem == null)
                {
                    // need to create a new address item :( 
                    AddressDoc newDoc = CreateEmptyAddressDoc(newType);
                    addressItem = CreateAndAddAddressItem(newDoc);
                    AddToAddressesDoc(addressItem);
                }

                SelectedAddressItem = addressItem;
            }
        }

        /// <summary>
        /// First drops placeholder items (types not in the document) and their handlers right away;
        /// the callback then rebuilds every item from the document plus all known types and
        /// restores the selection.
        /// </summary>
        public void Refresh()
        {
            IsBusy = true;

            // first get rid of all the addresses that are not in addressdoc
            var addressItemsNotInDoc = new List<AddressItemAsMultiAddressItem>();

            foreach (AddressItemAsMultiAddressItem address in AddressItems)
            {
                if (!_addressItemsInAddressesDoc.ContainsKey(address.AddressType))
                {
                    addressItemsNotInDoc.Add(address);
                }
            }

            foreach (AddressItemAsMultiAddressItem address in addressItemsNotInDoc)
            {
                RemoveAddress(address);
            }

            _xm8State.CoreTables.Lists.GetFilteredItemsAsync
                (ListsType.AddressType,
                 allAddressTypes =>
                     {
                         // detach events first
                         foreach (AddressItemAsMultiAddressItem address in AddressItems)
                         {
                             DetachEventsFromAddress(address);
                         }

                         AddressItems.Clear();
                         _addressItemsInAddressesDoc.Clear();

                         var itemsInDoc = ExtractAddressItems(_addressesDoc);
                         var dummyAddresses = CreateAddressesForOtherTypes(allAddressTypes);
                         var result = MergeAndSort(itemsInDoc, dummyAddresses);

                         // The old selection object is still held after Clear, so its type is
                         // used; on first load nothing is selected and the constructor's initial
                         // type is used instead.
                         string oldType = SelectedAddressItem == null ? _defaultAddressType : SelectedAddressItem.AddressType;

                         foreach (AddressDoc addressDoc in result)
                         {
                             CreateAndAddAddressItem(addressDoc);
                         }

                         // SetSelected prefers a primary address over oldType, so a refresh may
                         // move the selection to the primary.
                         SetSelected(oldType);
                         IsBusy = false;
                     });
        }

        /// <summary>
        /// Removes the outward listeners and detaches this model from every item so the items no
        /// longer call back into it.
        /// </summary>
        public void Cleanup()
        {
            ShowSameAsContactSL = null;
            ShowAddCustomType = null;
            SelectedAddressTypeChanged = null;
            AddressChanged = null;

            foreach (AddressItemAsMultiAddressItem address in AddressItems)
            {
                DetachEventsFromAddress(address);
            }
        }

        /// <summary>
        /// The flag stays set, so later selections also mark errors; returns false when nothing is
        /// selected, otherwise the item's own result.
        /// </summary>
        public bool MarkErrors()
        {
            _doMarkErrors = true;
            return SelectedAddressItem != null && SelectedAddressItem.MarkErrors();
        }

        /// <summary>
        /// Priority is primary, then the given type, then the first item. With Home primary and
        /// Work requested, Home wins; with an empty list the result is null, which the setter
        /// ignores, so any earlier selection remains.
        /// </summary>
        private void SetSelected([CanBeNull] string type)
        {
            // always primary first fall back to type. 
            var selected = AddressItems.FirstOrDefault(address => address.AddressDoc.Primary);

            if ((selected == null) && (!string.IsNullOrEmpty(type)))
            {
                selected = AddressItems.FirstOrDefault(address => address.AddressType == type);
            }

            if (selected == null)
            {
                selected = AddressItems.FirstOrDefault();
            }

            SelectedAddressItem = selected;
        }

        /// <summary>
        /// A Country of 0 counts as unset and gets the build's default; any other value is kept.
        /// </summary>
        private void SetCountryIfNeeded([CanBeNull] AddressItemAsMultiAddressItem addressItem)
        {
            if ((addressItem == null) || (addressItem.Country != 0))
            {
                return;
            }

            addressItem.Country = _isGlobalBuild ? CountryType.USA : CountryType.CANADA;
        }

        /// <summary>
        /// Appends without sorting and attaches events; it does not add the doc to _addressesDoc,
        /// which callers do when needed.
        /// </summary>
        [NotNull]
        private AddressItemAsMultiAddressItem CreateAndAddAddressItem([NotNull] AddressDoc addressDoc)
        {
            var addressItem = new AddressItemAsMultiAddressItem
                (addressDoc,
                 ConvertAddressTypeToDisplay(addressDoc.Type),
                 _countryNames,
                 _countryStates,
                 _isAddressRequired);

            AddressItems.Add(addressItem);

            AttachEventsToAddress(addressItem);
            return addressItem;
        }

        /// <summary>
        /// Events are detached before removal so the removed item can no longer reach this model;
        /// the document and the dictionary are left unchanged.
        /// </summary>
        private void RemoveAddress([NotNull] AddressItemAsMultiAddressItem item)
        {
            DetachEventsFromAddress(item);

            AddressItems.Remove(item);
        }

        private void AttachEventsToAddress([NotNull] AddressItemAsMultiAddressItem item)
        {
            item.AddressChanged += OnAddressChanged;
            item.UpdateViolationStatus += OnItemUpdateViolationStatus;
        }

        /// <summary>
        /// Passes an item's violation change on to this model's own listeners.
        /// </summary>
        private void OnItemUpdateViolationStatus()
        {
            var handler = UpdateViolationStatus;
            if (handler != null)
            {
                handler();
            }
        }

        private void DetachEventsFromAddress([NotNull] AddressItemAsMultiAddressItem item)
        {
            item.AddressChanged -= OnAddressChanged;
            item.UpdateViolationStatus -= OnItemUpdateViolationStatus;
        }

        /// <summary>
        /// Changes raised while links are being copied are ignored. The edit flags are sticky: once
        /// a post code or state differs from its baseline they stay true.
        /// </summary>
        private void OnAddressChanged([CanBeNull] IAddressItem item)
        {
            if (_isUpdatingSameAs == false)
            {
                var address = item as AddressItemAsMultiAddressItem;

                if (address != null)
                {
                    PostalCodeEdited = PostalCodeEdited || (address.PostCode != _unmodifiedPostCode);
                    StateEdited = StateEdited || (address.State != _unmodifiedState);

                    // store last used coutry in profile
                    if (!string.IsNullOrEmpty(_xm8State.ProfileCode))
                    {
                        _xm8State.GetProfileDefaultsAsync((successful, projDefaultsDoc) =>
                                                              {
                                                                  projDefaultsDoc.LossDefaults.LastUsedCountry =
                                                                      address.Country;
                                                              });
                    }

                    // A placeholder joins the document on its first change that leaves it
                    // non-empty; a type already in the dictionary is never added twice.
                    if (!_addressItemsInAddressesDoc.ContainsKey(address.AddressType) && !address.AddressDoc.IsAddressEmpty())
                    {
                        AddToAddressesDoc(address);
                    }
                }
                // Copying uses the selected item as the source, for every item linked to its type;
                // AddressChanged is raised even when the item was not of the expected type, with
                // null.
                UpdateSameAsAddresses();
                SysAction.RunAction(AddressChanged, address);
            }
        }

        private void InitializeCountryInfo()
        {
            // Initialize country related info
            Countries.GetCountryInfo(_isGlobalBuild, out _countryStates, out _countryNames);
        }

        /// <summary>
        /// Unlinked: counts possible sources; exactly one gives text naming it, any other count the
        /// generic text, and the link is shown when there is at least one. For example, with Work
        /// and Mailing both non-empty and unlinked, the count is 2 and the generic text is used.
        /// Linked: the checkbox is shown and the inputs are locked to the source type.
        /// </summary>
        private void ResetSameAs()
        {
            ShowSameAsLink = false;
            ShowSameAsCheckBox = false;

            if ((SelectedAddressItem == null) || (string.IsNullOrEmpty(SelectedAddressItem.SameAsAddressType)))
            {
                string addressType;
                int addressItemCount;

                OneOtherAddress(out addressType, out addressItemCount);

                SameAsText = (addressItemCount == 1) ?
                RS.CONTACT_SAME_AS(TranslateTypeToDisplay(addressType)) : RS.CONTACT_SAME_AS_;

                ShowSameAsLink = (addressItemCount > 0);
                MatchingAddressType = null;
            }
            else
            {
                ShowSameAsCheckBox = true;
                MatchingAddressType = SelectedAddressItem.SameAsAddressType;
                SameAsText = RS.CONTACT_SAME_AS(TranslateTypeToDisplay(SelectedAddressItem.SameAsAddressType));
            }

            OnChange("ShowSameAsCheckBox");
            OnChange("ShowSameAsLink");
            OnChange("UseSameAsAddress");
        }

        /// <summary>
        /// Used on the constructor path; after all items exist, links that point to a type not in
        /// the document are removed, since there would be no data to copy from.
        /// </summary>
        private void PopulateAddressItems([NotNull] List<AddressDoc> addressDocList)
        {
            foreach (AddressDoc addressDoc in addressDocList)
            {
                CreateAndAddAddressItem(addressDoc);
            }

            // remove same as from all cleared items.
            foreach (AddressItemAsMultiAddressItem addressItem in AddressItems)
            {
                var type = addressItem.SameAsAddressType;

                if ((!string.IsNullOrEmpty(type)) && (!_addressItemsInAddressesDoc.ContainsKey(type)))
                {
                    addressItem.SameAsAddressType = string.Empty;
                }
            }
        }

        /// <summary>
        /// Clears the dictionary and walks the document with GetFirst/GetNext, renaming duplicate
        /// types in place by adding a counter from 2. For Home, Home, Home2 the result is Home,
        /// Home2, then Home22, because Home2 is already taken when the third doc is reached.
        /// </summary>
        [NotNull]
        private List<AddressDoc> ExtractAddressItems([NotNull] AddressesDoc addresses)
        {
            _addressItemsInAddressesDoc.Clear();
            AddressDoc addressDoc;
            var result = new List<AddressDoc>();

            if (addresses.GetFirst(out addressDoc))
            {
                // some cleansing before assembling, in any case there would
                // be NO dummy addresse. These are picked up from doc.
                do
                {
                    if (_addressItemsInAddressesDoc.ContainsKey(addressDoc.Type))
                    {
                        // typename mangling first.
                        string newType = addressDoc.Type;
                        int idx = 2;

                        do
                        {
                            addressDoc.Type = string.Format("{0}{1}", newType, idx++);
                        }
                        while (_addressItemsInAddressesDoc.ContainsKey(addressDoc.Type));
                    }

                    result.Add(addressDoc);
                    _addressItemsInAddressesDoc.Add(addressDoc.Type, addressDoc);
                }
                while (addresses.GetNext(ref addressDoc));
            }

            return result;
        }

        /// <summary>
        /// Orders by ordinal, case-sensitive comparison of Type, so "Work" sorts before "home"; a
        /// doc with a null Type sorts after one with a Type.
        /// </summary>
        [NotNull]
        private static List<AddressDoc> MergeAndSort
            ([NotNull] List<AddressDoc> list1,
             [NotNull] List<AddressDoc> list2)
        {
            var items = new List<AddressDoc>(list1);
            items.AddRange(list2);

            items.Sort((item1, item2) =>
                       item2.Type == null || item1.Type == null
                           ? item1.Type == null ? 1 : -1
                           : string.CompareOrdinal(item1.Type, item2.Type));

            return items;
        }

        /// <summary>
        /// Makes an empty doc for each listed type that the dictionary does not yet hold; a null
        /// list gives an empty result.
        /// </summary>
        [NotNull]
        private List<AddressDoc> CreateAddressesForOtherTypes([CanBeNull] IList<string> allAddressTypes)
        {
            if (allAddressTypes == null)
            {
                return new List<AddressDoc>();
            }

            var result = new List<AddressDoc>();

            foreach (AddressDoc addressDoc in allAddressTypes
                .Where(type => !_addressItemsInAddressesDoc.ContainsKey(type))
                .Select(CreateEmptyAddressDoc))
            {
                result.Add(addressDoc);
            }

            return result;
        }

        /// <summary>
        /// Counts items other than the selected type whose doc has no same-as type and is not
        /// empty. The type is returned only when the count is exactly 1, and the result is true
        /// only then; with nothing selected both stay at their empty values.
        /// </summary>
        private bool OneOtherAddress(out string type, out int count)
        {
            type = "";
            count = 0;

            if (SelectedAddressItem == null)
            {
                return false;
            }

            for (int i = 0, l = AddressItems.Count; i < l; i++)
            {
                AddressDoc addressDoc = AddressItems[i].AddressDoc;
                string sameAsType = addressDoc.SameAsType;

                if ((addressDoc.Type != SelectedAddressItem.AddressType) && (sameAsType.Length == 0) &&
                    (!addressDoc.IsAddressEmpty()))
                {
                    type = addressDoc.Type;
                    count++;
                }
            }

            if (count != 1)
            {
                type = "";
            }

            return count == 1;
        }

        /// <summary>
        /// Copies the selected address into each item linked to its type, with the guard flag set
        /// so the resulting change events are not handled again.
        /// </summary>
        private void UpdateSameAsAddresses()
        {
            _isUpdatingSameAs = true;

            foreach (AddressItemAsMultiAddressItem item in AddressItems)
            {
                if (!string.IsNullOrEmpty(item.SameAsAddressType) &&
                    item.SameAsAddressType == SelectedAddressItem.AddressType)
                {
                    MakeAddressAsSameAs(item, SelectedAddressItem);
                }
            }

            _isUpdatingSameAs = false;
        }

        /// <summary>
        /// Does nothing if nothing is selected or no item has the given type; otherwise the
        /// selected item becomes a copy of that type and its inputs are locked.
        /// </summary>
        private void MakeCurrentAddressSameAs([NotNull] string type)
        {
            AddressItemAsMultiAddressItem independentInAddressItem =
                AddressItems.FirstOrDefault(item => type == item.AddressType);

            if ((SelectedAddressItem != null) && (independentInAddressItem != null))
            {
                MakeAddressAsSameAs(SelectedAddressItem, independentInAddressItem);
                MatchingAddressType = type;
            }
        }

        /// <summary>
        /// Builds a copy of the source that keeps the dependent's own type and primary flag and
        /// records the source type as its same-as type, then puts it into the dependent's existing
        /// AddressDoc through Assign instead of replacing the object.
        /// </summary>
        private void MakeAddressAsSameAs(AddressItemAsMultiAddressItem dependentItem, AddressItemAsMultiAddressItem independentItem)
        {
            string uiDisplayType = dependentItem.AddressType;

            // lets setup the source address that has all the data including its
            // type.
            AddressDoc independentDoc = independentItem.AddressDoc;

            // assign the type first
            var newAddressDoc = new AddressDoc(independentDoc)
            {
                Type = uiDisplayType,
                SameAsType = independentItem.AddressType,
                Primary = dependentItem.IsPrimary
            };

            dependentItem.AddressDoc.Assign(newAddressDoc);

            // if not in our list add them to addresses otherwise they will be removed in the
            // commit which causes tab total incorrectly.
            if (!_addressItemsInAddressesDoc.ContainsKey(uiDisplayType))
            {
                AddToAddressesDoc(dependentItem);
            }

            dependentItem.Refresh();

            // Items that copied the dependent are pointed at the new source and take its data, so
            // links never chain: if Mailing copies Home and Home is then made to copy Work,
            // Mailing copies Work.
            ChangeSameAsTypes(dependentItem, independentItem);
            ResetSameAs();
        }

        /// <summary>
        /// A null type becomes an empty string; format and country follow the build, North America
        /// with USA on global builds, Canada format with CANADA otherwise.
        /// </summary>
        [NotNull]
        private AddressDoc CreateEmptyAddressDoc([CanBeNull] string type)
        {
            var addressDoc = new AddressDoc { Type = type ?? String.Empty };

            if (_isGlobalBuild)
            {
                addressDoc.Format = AddressFormats.NorthAmerica;
                addressDoc.Country = CountryType.USA;
            }
            else
            {
                addressDoc.Format = AddressFormats.CanadaFormat;
                addressDoc.Country = CountryType.CANADA;
            }

            return addressDoc;
        }

        /// <summary>
        /// Each item linked to oldItem's type takes newItem's data and type as its source, keeping
        /// its own type and primary flag.
        /// </summary>
        private void ChangeSameAsTypes
            ([NotNull] AddressItemAsMultiAddressItem oldItem,
             [NotNull] AddressItemAsMultiAddressItem newItem)
        {
            string oldType = oldItem.AddressType;
            string newType;
            AddressDoc newDoc;

            newType = newItem.AddressType;
            newDoc = newItem.AddressDoc;

            foreach (AddressItemAsMultiAddressItem addressItem in AddressItems.Where(addressItem =>
                                                                                     addressItem.SameAsAddressType ==
                                                                                     oldType))
            {
                AddressDoc addressDoc = addressItem.AddressDoc;

                addressDoc.Assign(new AddressDoc(newDoc)
                                      {
                                          Type = addressDoc.Type,
                                          SameAsType = newType,
                                          Primary = addressDoc.Primary
                                      });

                addressItem.Refresh();
            }
        }

        /// <summary>
        /// The dictionary's Add throws on a type that is already present, so callers check the type
        /// before calling.
        /// </summary>
        private void AddToAddressesDoc([NotNull] AddressItemAsMultiAddressItem addressItem)
        {
            // add it to master list and list on view
            _addressesDoc.Add(addressItem.AddressDoc);
            _addressItemsInAddressesDoc.Add(addressItem.AddressType, addressItem.AddressDoc);
        }

        /// <summary>
        /// Without a translator the stored type is returned as it is; a null translation becomes an
        /// empty string, so the same-as text never gets null.
        /// </summary>
        [NotNull]
        private string TranslateTypeToDisplay([NotNull] string type)
        {
            if (_xm8State.Translator != null)
            {
                string result = _xm8State.Translator.AddressTypeDescToDisplay(type);

                if (result == null)
                {
                    return string.Empty;
                }

                return result;
            }

            return type;
        }

        /// <summary>
        /// Works only on assignments whose selected type is a locked assignment type: city, street
        /// and state are locked unless city/state location is available, and the post code unless
        /// post code location is available. This method never sets the flags back to true, so they
        /// stay off for later selections.
        /// </summary>
        private void DisableFieldsIfAssignment()
        {
            if (IsAssignment)
            {
                string type = (SelectedAddressItem == null) ? "" : SelectedAddressItem.AddressType;

                if (AddressDoc.isLockedAssignmentType(type))
                {
                    if (!_xm8State.IsAvailable(AvailableEnum.ASSIGNMENT_CITY_STATE_LOCATION))
                    {
                        EnableCityInput = false;
                        EnableStreetInput = false;
                        EnableStateInput = false;
                    }
                    if (!_xm8State.IsAvailable(AvailableEnum.ASSIGNMENT_POSTCODE_LOCATION))
                    {
                        EnablePostalInput = false;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so a listener that unsubscribes on another thread
        /// can't make the call hit null.
        /// </summary>
        private void OnChange([NotNull] string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
