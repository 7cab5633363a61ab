/*
 * Backs a smart list for picking a contact type. Depending on SmartListID, it shows plain type
 * names from TypeList, or one row per phone or address taken from a contact document. One of three
 * Initialize overloads sets the state, flags, translator, columns, options, list data and starting
 * selection. Add and Edit build an AddTypeModel and raise EventShowAddEdit; AddEditClosing then
 * adds or renames the type through SaveOrUpdateType, which rejects duplicates and refreshes the
 * list. OK, None and Cancel set SelectedType and SelectedKeys, then raise EventCloseForm through
 * CloseForm. TypeList, ListData, SelectedKeys and _currentOldType are shared across these steps
 * and must be kept in step with each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Translator = Ixrerio.Interface.ITables.Translator;

namespace Ixrerio.MP.Contact.Model
{
    public class ContactSmartListModel : SmartListModel
    {
        #region Events
        /// <summary>
        /// Raised by AddButtonClicked and EditButtonClicked with the freshly built add/edit model
        /// and a title from ContactSLData for adding or editing.
        /// </summary>
        public delegate void DelegateAddEditTypeShowDialog(IModel addEditModel, string title);
        public DelegateAddEditTypeShowDialog EventShowAddEdit { get; set; }
        
        /// <summary>
        /// Listeners get accept as true from OK and None, and false from Cancel.
        /// </summary>
        public delegate void DelegateCloseListView(Boolean accept);

        /// <summary>
        /// Raised with the duplicate-name message from SaveOrUpdateType, or with the predefined
        /// message when Edit is pressed without a row.
        /// </summary>
        public delegate void DelegateShowError(string text);
        public DelegateShowError EventShowError { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Backing store for EventCloseForm; the custom accessors combine into it and CloseForm
        /// invokes it.
        /// </summary>
        private DelegateCloseListView m_delegateCloseListView;
        /// <summary>
        /// Source of the phone rows; while null, GetTypeData returns no rows for the phone list.
        /// </summary>
        private ContactMethodsDoc _contactMethods;
        /// <summary>
        /// Source of the address rows; while null, GetTypeData returns no rows for the address
        /// list.
        /// </summary>
        private AddressesDoc _addressesDoc;
        /// <summary>
        /// Holds the AddTypeModel made by SetupAddEditModel, so AddEditClosing can read back the
        /// name the dialog accepted.
        /// </summary>
        private IModel _currentAddEditModel;
        protected Translator _translator;
        private IXm8State _xm8state;
        /// <summary>
        /// Name of the type being edited; empty means the dialog is adding a new type.
        /// SaveOrUpdateType resets it after every attempt.
        /// </summary>
        protected string _currentOldType = String.Empty;
        /// <summary>
        /// Copied from ContactSLData.GetCompanyType in every Initialize overload, and written at
        /// the same time to Xm8Tables.Company.Type.
        /// </summary>
        protected internal string Type;
        #endregion

        #region Constructor

        #region SmartListModel

        /// <summary>
        /// Drops the Send To item, then lifts each child of OtherOptionsMni into the top-level
        /// options menu, so the menu has no submenu level.
        /// </summary>
        public ContactSmartListModel(SmartListIDEnum smartListId) : base(smartListId)
        {
            OptionsMenu.Remove(SendToMni);
            
            var otherOptions = OtherOptionsMni;
            if (otherOptions != null)
            {
                OptionsMenu.Remove(otherOptions);
                foreach (var contextMenuController in otherOptions.MenuItems)
                {
                    OptionsMenu.Add(contextMenuController);
                }
            }
        }
        #endregion

        #region Initialize

        #region ITables

        /// <summary>
        /// Runs the shared static setup first with whatever TypeList already holds. The async
        /// callback then replaces TypeList, rebuilds the rows and reapplies the selected key.
        /// </summary>
        public virtual void Initialize([NotNull] ILists typeList, [NotNull] IXm8State xm8State,
            Translator translator, string selectedKey, SLFlags flags)
        {
            Xm8state = xm8State;

            Type = Xm8state.Xm8Tables.Company.Type =
                ContactSLData.GetCompanyType(SmartListID);

            CharCasing = ContactSLData.GetCharacterCasing(SmartListID);
            
            SetFlags(flags); // set flags before getting data

            _translator = translator; // translator to be used on type names

            CommonStaticInitStuff(selectedKey);

            // get list of types
            typeList.GetFilteredItemsAsync(
                ContactSLData.ConvertToListsType(SmartListID),
                delegate(ObservableCollection<string> typeListValue)
                    {
                        // A null result becomes an empty collection, so GetTypeData and
                        // TypeListContains still have a list to work on.
                        TypeList = typeListValue ?? new ObservableCollection<String>();
                        SetListData(GetTypeData());
                        // Cleared because the earlier InitKeys checked the key against the old
                        // list and may have marked it missing by mistake.
                        SelectionNotFound = null;
                        InitKeys(selectedKey);
                        SetSelectKeys();
                    });
        }
        

        #endregion
        #region ObservableCollection
        /// <summary>
        /// Takes the collection as given, with no null fallback. SetListData runs here and runs
        /// again inside CommonStaticInitStuff.
        /// </summary>
        public virtual void Initialize([NotNull]ObservableCollection<string> typeList, [NotNull] IXm8State xm8State,
            Translator translator, string selectedKey, SLFlags flags)
        {
            Xm8state = xm8State;
            Type = Xm8state.Xm8Tables.Company.Type = ContactSLData.GetCompanyType(SmartListID);
            CharCasing = ContactSLData.GetCharacterCasing(SmartListID);
            SetFlags(flags); // set flags before getting data

            _translator = translator; // translator to be used on type names
            TypeList = typeList;
            SetListData(GetTypeData());
            CommonStaticInitStuff(selectedKey);
        }
        #endregion

        #region old type with IList

        /// <summary>
        /// A null list is replaced with an empty List&lt;ListsSelectionItem&gt; before the shared
        /// setup runs.
        /// </summary>
        public virtual void Initialize(IList typeList, [NotNull] IXm8State xm8State, Translator translator, string selectedKey, SLFlags flags)
        {
            Xm8state = xm8State;

            Type = Xm8state.Xm8Tables.Company.Type =
                ContactSLData.GetCompanyType(SmartListID);

            CharCasing = ContactSLData.GetCharacterCasing(SmartListID);

            SetFlags(flags); // set flags before getting data

            _translator = translator; // translator to be used on type names

            TypeList = typeList ?? new List<ListsSelectionItem>();

            CommonStaticInitStuff(selectedKey);
        }
        #endregion

        /// <summary>
        /// Columns and options are set before the rows are built, and the key is applied last, so
        /// InitKeys checks against a filled TypeList.
        /// </summary>
        private void CommonStaticInitStuff(string selectedKey)
        {
            InitColumn();
            InitOptions();

            // fill in the list of data
            SetListData(GetTypeData());

            InitKeys(selectedKey);
        }

        #endregion

        /// <summary>
        /// When direct-dial hot keys are not available, HasRegularSpeedDial is added on top of the
        /// flags passed in.
        /// </summary>
        protected void SetFlags(SLFlags flags)
        {
            Flags = flags;
            if(!Xm8state.IsAvailable(AvailableEnum.DIRECT_DIAL_HOT_KEYS))
            {
                Flags |= SmartListModel.SLFlags.HasRegularSpeedDial;
            }
        }

        // initializes the field docs
        public void InitializeDocs(ContactMethodsDoc contactMethods)
        {
            // Phone rows appear only after this call; the rows are rebuilt right away so the list
            // shows them.
            _contactMethods = contactMethods; // set references

            // fill in the list of data
            SetListData(GetTypeData());
        }
        public void InitializeDocs(AddressesDoc addressesDoc)
        {
            // Address counterpart of the overload above; it rebuilds the rows so the address
            // entries show up.
            _addressesDoc = addressesDoc; // set references

            // fill in the list of data
            SetListData(GetTypeData());
        }

        /// <summary>
        /// A key found in TypeList is selected. A key not found is stored in SelectionNotFound,
        /// unless it is the none marker. SelectedType takes the key in every case, even when it is
        /// null.
        /// </summary>
        protected void InitKeys(string selectedKey)
        {
            // Set key for None
            SelectedKeys.Clear();
            if (selectedKey != null)
            {
                if (TypeListContains(selectedKey))
                {
                    SelectedKeys.Add(new object[] {selectedKey});
                }
                else
                {
                    if (!IsNoneString(selectedKey))
                        SelectionNotFound = selectedKey;
                }
            }
            SelectedType = selectedKey;
        }

        private static bool IsNoneString(string strToTest)
        {
            // Trims '<', '>' and spaces from both ends, then compares to RS.NONE ignoring case;
            // for example " <abc> " is compared as "abc".
            return RS.NONE.Equals(strToTest.Trim(new[] {'<', '>', ' '}), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        /// <summary>
        /// Used after a successful add or rename, so the saved name shows up in the rows.
        /// </summary>
        protected void InitList()
        {
            Refresh();
        }

        internal void SetTypeList(ObservableCollection<string> value)
        {
            // A null value becomes an empty collection, and the rows are rebuilt at once from the
            // new list.
            TypeList = value ?? new ObservableCollection<string>();
            SetListData(GetTypeData());
        }

        #region Properties

        public IXm8State Xm8state
        {
            [NotNull]
            get { return _xm8state; }
            [NotNull]
            protected set { _xm8state = value; }
        }
        internal IModel CurrentAddEditModel
        {
            get { return _currentAddEditModel; }
            set { _currentAddEditModel = value; }
        }
        internal string CurrentOldType
        {
            get { return _currentOldType; }
            set { _currentOldType = value; }
        }
        public SmartListColumn TypeCol { get; set; }
        /// <summary>
        /// Holds strings, TypeListRow objects or ListsSelectionItem objects, depending on which
        /// Initialize overload filled it. The lookup helpers below branch on this.
        /// </summary>
        protected internal IList TypeList { get; protected set; }
        /// <summary>
        /// The requested key that was not in TypeList and was not the none marker; null when there
        /// is no such key.
        /// </summary>
        protected internal string SelectionNotFound { get; protected set; }
        public bool CheckForContactNotFound { get; set; }
        public string SelectedType { get; internal set; }
        public string SelectedName { get; internal set; }
        public bool DialogAccepted { get; internal set; }
        public TextValidator.CharacterCasing CharCasing { get; set; }
        #endregion

        #region Delegates

        /// <summary>
        /// Custom accessors combine handlers into the backing field, so CloseForm can take one copy
        /// of it and invoke that copy.
        /// </summary>
        public event DelegateCloseListView EventCloseForm
        {
            add { m_delegateCloseListView = (DelegateCloseListView)Delegate.Combine(m_delegateCloseListView, value); }
            remove { m_delegateCloseListView = (DelegateCloseListView)Delegate.Remove(m_delegateCloseListView, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the keys of the current selection before the rows are reloaded, and restores them
        /// afterwards, so the selection survives a refresh.
        /// </summary>
        public void Refresh()
        {
            if (GetSelectedRows != null)
            {
                var keys = GetKeys(GetSelectedRows());
            
                RefreshList<TypeListRow>(GetTypeData());
                SelectedKeys = keys;
            }
            else
            {
                // With no selected-rows callback set, the current SelectedKeys are kept as they
                // are.
                RefreshList<TypeListRow>(GetTypeData());
            }
            SetSelectKeys();
        }

        /// <summary>
        /// Builds address rows, phone rows or plain rows, depending on SmartListID. It returns an
        /// empty list when the needed document or TypeList is missing.
        /// </summary>
        internal virtual IEnumerable<TypeListRow> GetTypeData()
        {
            var wl = new List<TypeListRow>();

            if (SmartListID == SmartListIDEnum.CONTACT_ADDRESS_TYPES)
            {
                if (_addressesDoc == null) return wl; // no smartlist if no $addresses set weird

                AddressDoc addressDoc;

                // The do-while handles the entry from GetFirst before GetNext is called, so the
                // first address is always read.
                _addressesDoc.GetFirst(out addressDoc);
                do
                {
                    var typeName = _translator != null ? _translator.AddressTypeDescToDisplay(addressDoc.Type) : addressDoc.Type;
                    // A row whose display name equals SelectedType is left out. For example, with
                    // SelectedType "Home", the translated "Home" address is not offered again.
                    if (typeName != SelectedType)
                        wl.Add(new TypeListRow
                        {
                            Primary = addressDoc.Primary,
                            TypeName = typeName,
                            Street = addressDoc.Street,
                            City = addressDoc.City,
                            State = addressDoc.State,
                            Zip = addressDoc.Postal,
                            CountryEnum = addressDoc.Country,
                            Type = addressDoc.Type
                        });
                } while (_addressesDoc.GetNext(ref addressDoc));
            }
            else if (SmartListID == SmartListIDEnum.CONTACT_PHONE_TYPES)
            {
                // Returning early when PhoneCount is 0 keeps the do-while below from reading a
                // phone entry that does not exist.
                if (_contactMethods == null || _contactMethods.PhoneCount == 0) return wl; // no smartlist if no $contactmethods set weird
                PhoneDoc phoneDoc;
                _contactMethods.GetFirstPhone(out phoneDoc);
                do
                {
                    // Without a translator, the raw stored type is shown and compared against
                    // SelectedType.
                    string typeName = _translator != null ? _translator.PhoneTypeDescToDisplay(phoneDoc.Type) : phoneDoc.Type;
                    if (typeName != SelectedType)
                        wl.Add(new TypeListRow
                        {
                            Primary = phoneDoc.Primary,
                            TypeName = typeName,
                            Phone = phoneDoc.Phone,
                            Extension = phoneDoc.Extension,
                            Type = phoneDoc.Type
                        });
                } while (_contactMethods.GetNextPhone(ref phoneDoc));
            } 
            else if (TypeList != null)
            {
                // Each entry becomes its ToString text, with null turned into "". Each text then
                // becomes one row through AddRowFromUniqueType, so three entries give three rows.
                var arr = new string[TypeList.Count];
                for (var i = 0; i < TypeList.Count; i++)
                    arr[i] = (TypeList[i] ?? "").ToString();

                if (arr.Length > 0)
                    wl.AddRange(arr.Select(type => AddRowFromUniqueType(type)));
            }

            return wl;
        }

        /// <summary>
        /// Fills only the unique column that ContactSLData names for this list; subclasses may
        /// override this to add more.
        /// </summary>
        protected virtual TypeListRow AddRowFromUniqueType(string type)
        {
            return new TypeListRow(ContactSLData.GetUniqueColumn(SmartListID))
            {
                UniqueCol = type
            };
        }

        /// <summary>
        /// Rows are keyed by the single unique column that ContactSLData returns for this
        /// SmartListID.
        /// </summary>
        internal virtual string[] SetKeyColumns()
        {
            return new[] {ContactSLData.GetUniqueColumn(SmartListID)};
        }

        /// <summary>
        /// Reads column index from the first selected key array and casts the value to string.
        /// </summary>
        public string GetSelectedKey(int index)
        {
            return (string)SelectedKeys[0][index];
        }

        /// <summary>
        /// The first entry decides how matching works: TypeListRow entries match on TypeName,
        /// string entries match by equality, and anything else falls back to IList.Contains. An
        /// empty or null list gives false.
        /// </summary>
        internal bool TypeListContains(string value)
        {
            return TypeList != null &&
                    (TypeList.Count > 0 && TypeList[0] is TypeListRow ? TypeList.Cast<TypeListRow>().Any(item => (item != null && item.TypeName == value)) : 
                     (TypeList.Count > 0 && TypeList[0] is string? TypeList.Cast<string>().Any(item => (item != null && item == value)) : 
                     TypeList.Contains(value))); 
        }

        /// <summary>
        /// Removes only the first entry whose TypeName or text matches. The break also stops the
        /// loop from going on over a list it has just changed.
        /// </summary>
        private void TypeListRemove(string value)
        {
            if (TypeList != null)
                foreach (object item in TypeList.Cast<object>().Where(item => (item is TypeListRow ? ((TypeListRow)item).TypeName : (item ?? "").ToString()) == value))
                {
                    TypeList.Remove(item);
                    break;
                }
        }

        /// <summary>
        /// Compares each entry cast to string; returns -1 when TypeList is null or no entry
        /// matches.
        /// </summary>
        private int TypeListIndexOf(string value)
        {
            if (TypeList != null)
                foreach (var item in TypeList.Cast<object>().Where(item => ((string)item) == value))
                    return TypeList.IndexOf(item);

            return -1;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Phone and address lists lose Add, Edit, Delete, View and Open, because their rows come
        /// from documents. Every list loses cut, copy, paste, duplicate and select-all.
        /// </summary>
        protected virtual void InitOptions()
        {
            if (SmartListID == SmartListIDEnum.CONTACT_PHONE_TYPES || 
                SmartListID == SmartListIDEnum.CONTACT_ADDRESS_TYPES)
            {
                RemoveButtons(new List<ButtonController>
                {AddButton, EditButton, DeleteButton, ViewButton, OpenButton});
                RemoveOptions(new List<ContextMenuController> {CutMni, CopyMni, PasteMni, DuplicateMni,  SelectAllMni});
            }
            else
            {
                RemoveButtons(new List<ButtonController> {OpenButton, ViewButton});
                RemoveOptions(new List<ContextMenuController> {CutMni, CopyMni, PasteMni, DuplicateMni, SelectAllMni});
            }
        }

        /// <summary>
        /// Rebuilds ColumnsList from scratch. TypeCol always points at the unique type column, so
        /// the columns match the row fields that GetTypeData fills.
        /// </summary>
        internal virtual void InitColumn()
        {
            ColumnsList.Clear();

            if (ContactSLData.IsSingleRow(SmartListID))
            {
                // Single-row lists get a fixed 150-wide type column in place of an automatic
                // width.
                TypeCol = new SmartListColumn(
                ContactSLData.GetUniqueColumn(SmartListID), ContactSLData.GetDisplayName(SmartListID),
                typeof(string), true, false, false, true, true, true) { AutoWidth = false, Width = 150 };
                ColumnsList.Add(TypeCol);
            }
            else if (SmartListID == SmartListIDEnum.CONTACT_PHONE_TYPES)
            {
                ColumnsList.Add(new SmartListColumn("Primary", RS.PRIMARY, typeof(bool), false, false, false, false, false, true));

                TypeCol = new SmartListColumn(ContactSLData.GetUniqueColumn(SmartListID), ContactSLData.GetDisplayName(SmartListID),
                typeof(string), true, false, false, true, true, true);
                ColumnsList.Add(TypeCol);

                ColumnsList.Add(new SmartListColumn("Phone", RS.CONTACT_PHONE, typeof(string), true, false, false, true, true, true));
                ColumnsList.Add(new SmartListColumn("Extension", RS.CONTACT_EXT, typeof(string), true, false, false, true, true, true));
            }
            else if (SmartListID == SmartListIDEnum.CONTACT_ADDRESS_TYPES)
            {
                ColumnsList.Add(new SmartListColumn("Primary", RS.PRIMARY, typeof(bool), false, false, false, false, false, true));

                TypeCol = new SmartListColumn(ContactSLData.GetUniqueColumn(SmartListID), ContactSLData.GetDisplayName(SmartListID),
                typeof(string), true, false, false, true, true, true);
                ColumnsList.Add(TypeCol);
                
                ColumnsList.Add(new SmartListColumn("Street", RS.CONTACT_STREET, typeof(string), true, false, false, true, true, true));
                ColumnsList.Add(new SmartListColumn("City", RS.CONTACT_CITY, typeof(string), true, false, false, true, true, true));
                ColumnsList.Add(new SmartListColumn("State", RS.CONTACT_STATE, typeof(string), true, false, false, true, true, true));
                ColumnsList.Add(new SmartListColumn("Zip", RS.CONTACT_ZIP, typeof(string), true, false, false, true, true, true));
                ColumnsList.Add(new SmartListColumn("Country", RS.CONTACT_COUNTRY, typeof(CountryType), true, false, false, true, true, true));
            }
            
        }
        
        internal virtual void DeleteSelectedTypes(List<TypeListRow> selectedRows)
        {
            // Each non-null row is taken out of both TypeList (by its TypeName) and ListData, so
            // the two stay matched.
            if (selectedRows == null) return;
            foreach (var row in selectedRows)
            {
                var selectedRow = row;
                if(selectedRow != null)
                {
                    var typeName = selectedRow.TypeName;
                    TypeListRemove(typeName);

                    ListData.Remove(selectedRow);
                }
            }
        }

        internal virtual void DeleteItems(List<string> codesToDelete)
        {
            // Null codes are skipped. When a code has no row in ListData, FirstOrDefault passes
            // null to Remove.
            if (codesToDelete == null) return;
            foreach (string code in codesToDelete)
            {
                if (code == null) continue;

                var typeName = code;
                TypeListRemove(typeName);
                ListData.Remove(ListData.FirstOrDefault(item => ((TypeListRow)item).TypeName == typeName));
            }
        }

        internal virtual void SaveOrUpdateTypeText(string originalText, string newText)
        {
            // An empty original means an add: the text goes to the end of TypeList, and a new row
            // marked Primary is added to ListData.
            if (string.IsNullOrEmpty(originalText))
            {
                TypeList.Add(newText);
                ListData.Add(new TypeListRow
                {
                    UniqueCol = newText,
                    Primary = true
                });
            }
            else
            {
                // A rename happens only if the old name is still present; otherwise nothing
                // changes.
                if (TypeListContains(originalText))
                {
                    // The entry is replaced in the same position, so the order of TypeList is
                    // kept.
                    TypeList[TypeListIndexOf(originalText)] = newText;

                    if (ListData != null)
                    {
                        TypeListRow row = ListData.Cast<TypeListRow>().FirstOrDefault(item => originalText == item.TypeName);
                        if (row != null)
                            row.TypeName = newText;
                    }
                }         
            }
        }

        internal void CloseForm(bool accept)
        {
            // DialogAccepted is set before the listeners run, so a handler that reads it sees the
            // current result.
            DialogAccepted = accept;

            // The delegate is copied to a local first, and the null check and the call both use
            // that copy.
            DelegateCloseListView dcfl = m_delegateCloseListView;
            if (dcfl != null)
                dcfl(accept);
        }

        protected internal virtual void SetupAddEditModel(string text)
        {
            // MaxLength comes from ContactSLData for this list; a null text starts the dialog
            // empty.
            CurrentAddEditModel = new AddTypeModel
                {
                    MaxLength = ContactSLData.GetMaxTypeNameLength(SmartListID),
                    Type = text ?? ""
                };
        }

        /// <summary>
        /// Replaces any selection with a single key, SelectedType, then pushes that key to the
        /// list.
        /// </summary>
        internal void SetSelectedItem()
        {
            SelectedKeys.Clear();
            SelectedKeys.Add(new object[] { SelectedType });
            SetSelectKeys();
        }

        #endregion

        #region EventHendlers

        internal void RefreshMenuHandler(object sender, EventArgs e)
        {
            Refresh();
        }

        public virtual void AddButtonClicked()
        {
            // Clearing the old type makes SaveOrUpdateType take the add path later.
            CurrentOldType = string.Empty;
            SetupAddEditModel(null);

            // fire event to open addedit dialog
            DelegateAddEditTypeShowDialog d = EventShowAddEdit;
            if (d != null) d(CurrentAddEditModel, ContactSLData.GetAddingTitle(SmartListID));
        }

        public virtual void AddEditClosing(bool result)
        {
            // Whether to save depends on the model's own DialogAccepted, not on the result
            // argument.
            if (CurrentAddEditModel is AddTypeModel && (CurrentAddEditModel as AddTypeModel).DialogAccepted)
            {
                SaveOrUpdateType((CurrentAddEditModel as AddTypeModel).Type);
            }
        }

        public void CancelPressed()
        {
            CloseForm(false);
        }

        public void DeleteButtonClicked(TypeListRow selectedRow)
        {
            if(selectedRow != null)
            {
                // Wraps the single row so it goes through the same removal as a multi-row delete.
                DeleteSelectedTypes(new List<TypeListRow>{selectedRow});
            }
        }

        public void EditButtonClicked(TypeListRow selectedRow)
        {
            // Passing true means a missing row still reports the predefined message.
            EditButtonClicked(selectedRow, true);
        }

        /// <summary>
        /// With a row, this records its name as the old type and opens the dialog pre-filled with
        /// it. Without a row, it shows the predefined message only when showError is true.
        /// </summary>
        public virtual void EditButtonClicked(TypeListRow selectedRow, bool showError)
        {
            if(selectedRow != null)
            {
                var typeName = selectedRow.TypeName;
                CurrentOldType = typeName;

                SetupAddEditModel(CurrentOldType);
                
                // fire event to open addedit dialog
                DelegateAddEditTypeShowDialog d = EventShowAddEdit;
                if (d != null) d(CurrentAddEditModel, ContactSLData.GetEditingTitle(SmartListID));
            }
            else if (showError)
            {
                DelegateShowError d = EventShowError;
                if (d != null) d(ContactSLData.GetPredefinedMessage(SmartListID));
            }
        }

        public void InsertKeyPressed(object sender, EventArgs eventArgs)
        {
            // The Insert key runs the same path as the Add button.
            AddButtonClicked();
        }

        public void OkButtonClicked(TypeListRow selectedRow)
        {
            // With no row, the dialog still closes as accepted, and the earlier selection is kept.
            if (selectedRow != null)
            {
                SelectedType = selectedRow.TypeName;
                SelectedName = selectedRow.Name;
                SelectedKeys.Clear();
                SelectedKeys.Add(new object[] {selectedRow.TypeName});
            }
            CloseForm(true);
        }

        public void NoneButtonClicked()
        {
            // SelectedType becomes empty rather than null, so callers get "" after choosing None.
            SelectedType = String.Empty;
            SelectedKeys.Clear();
            CloseForm(true);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// A name already in TypeList is refused and reported; otherwise it is added or renamed and
        /// the list is refreshed. For example, adding "Home" when "Home" exists changes nothing and
        /// raises EventShowError.
        /// </summary>
        internal virtual void SaveOrUpdateType(string newTypeText)
        {
            if (!TypeListContains(newTypeText))
            {
                SaveOrUpdateTypeText(_currentOldType, newTypeText);
                InitList();
            }
            else
            {
                DelegateShowError errnmsg = EventShowError;
                if (errnmsg != null)
                errnmsg(RS.CONTACT_ALREADY_EXISTS(newTypeText));
            }
            // Reset on both paths, so the next save counts as an add unless Edit sets the old name
            // again.
            _currentOldType = string.Empty;
        }

        [CanBeNull]
        internal TypeListRow GetSingleSelectedRow([CanBeNull] IList<TypeListRow> selectedRows)
        {
            if (selectedRows != null && selectedRows.Count > 0)
            {
                var row = selectedRows[0];
                return row;
            }
            return null;
        }

        #endregion  
    }
}
