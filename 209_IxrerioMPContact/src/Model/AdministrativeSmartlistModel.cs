/*
 * Wraps a contact-or-company pick list in a smart-list model that fills its rows from asynchronous
 * table queries and lets the user edit or delete entries. A company-bound instance reads from and
 * deletes through Company, and a contact-bound one through Contact. One of the Initialize
 * overloads must run first: it stores the state and flags, builds the columns, starts GetTypeData
 * and applies the first selected key. Rows arrive later through the query callbacks, which rebuild
 * the shared _newList, publish it as TypeList and clear WaitingForData. Editing checks that the
 * row still exists before the add/edit view is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Core.MP.Model;
using Core.Sys;

using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Contact.Model
{
    public class AdministrativeSmartlistModel
    : ContactSmartListModel
    {
        public bool Editing;
        public ICompany Company { get; internal set; }

        public IContact Contact { get; internal set; }

        /// <summary>
        /// Wraps the base selection delegate and casts every returned row to TypeListRow, so a row
        /// of any other type makes the cast throw. If no delegate is set, the list is empty.
        /// </summary>
        public List<TypeListRow> SelectedRows
        {
            get
            {
                Func<List<Core.Data.SmartListRow>> tGetSelectedRows = GetSelectedRows;
                var tRows = new List<TypeListRow>();
                if (tGetSelectedRows != null)
                    tRows.AddRange(tGetSelectedRows().Cast<TypeListRow>());
                return tRows;
            }
        }

        /// <summary>
        /// Working row list shared by GetTypeData and the query callbacks; each callback replaces
        /// or fills it, then hands it to TypeList and RefreshList.
        /// </summary>
        private List<TypeListRow> _newList;


        public AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum smartListId)
        : base(smartListId)
        { }

        /// <summary>
        /// Ignores typeList and treats the single selectedKey as a one-element selection array,
        /// loading with ContactTypeEnum.Unknown. Company is not touched here, so GetTypeData takes
        /// the company branch only if Company was already set.
        /// </summary>
        public override void Initialize(
            [NotNull] IList typeList,
            IXm8State xm8state,
            Translator translator,
            string selectedKey,
            SmartListModel.SLFlags flags)
        {
            Initialize(ContactTypeEnum.Unknown, xm8state, translator, new[] { selectedKey }, flags);
        }

        public void Initialize(
            ContactTypeEnum type,
            IXm8State xm8state,
            Translator translator,
            string[] selVals,
            SmartListModel.SLFlags flags)
        {
            // Contact and Type must be set before GetTypeData runs, because it picks its data
            // source and type filter from them.
            Contact = xm8state.Xm8Tables.Contact;
            init(xm8state, flags);

            Type = ContactType.TypeToString(type);
            SetListData(GetTypeData());

            _translator = translator;
            // The translator is stored only after the data request has started, so a callback that
            // runs synchronously cannot use it.
            InitializeSelection(selVals);
        }

        public void Initialize(
            ICompany company,
            IXm8State xm8state,
            Translator translator,
            [CanBeNull] string[] selVals,
            SmartListModel.SLFlags flags)
        {
            Company = company;
            init(xm8state, flags);

            // This chained assignment writes the company type both into the shared company table
            // and into this model's Type. It reads Xm8state, which init has just set, so the order
            // of these two calls matters.
            Type = Xm8state.Xm8Tables.Company.Type = ContactSLData.GetCompanyType(SmartListID);

            GetTypeData();
            _translator = translator;
            InitializeSelection(selVals);
        }
        /// <summary>
        /// Shared setup for both Initialize overloads. Xm8state is stored before the flags, columns
        /// and options are set up, and the column layout depends on the SmartListID given to the
        /// constructor.
        /// </summary>
        private void init(IXm8State xm8state, Core.MP.Model.SmartListModel.SLFlags flags)
        {
            Xm8state = xm8state;
            CharCasing = ContactSLData.GetCharacterCasing(SmartListID);
            SetFlags(flags);
            InitColumn();
            InitOptions();
        }
        /// <summary>
        /// Only the first value is used. A null or empty array leaves the current keys untouched.
        /// </summary>
        private void InitializeSelection([CanBeNull] string[] selVals)
        {
            // set the selection
            if (selVals != null && selVals.Length > 0)
                InitKeys(selVals[0]);
        }

        /// <summary>
        /// Callback for the company query. It builds a fresh list and skips any item whose Name
        /// equals SelectedType. Each row takes this model's Type, not a per-item type, and the rows
        /// keep the order in which they came.
        /// </summary>
        private void GetCompanyTypeData(System.Collections.ObjectModel.ObservableCollection<CompanySelectionItem> compList)
        {
            _newList = new List<TypeListRow>();
            if (compList != null)
                foreach (CompanySelectionItem oItem in compList)
                    if (oItem.Name != SelectedType)
                        _newList.Add(new TypeListRow
                            {
                                TypeName        = oItem.Code,
                                Name            = oItem.Name,
                                XactNetAddress  = oItem.XactNetAddress,
                                Phone           = oItem.Phone,
                                Street          = oItem.Street,
                                City            = oItem.City,
                                State           = oItem.State,
                                Zip             = oItem.PostalCode,
                                Country         = oItem.Country,
                                Type            = Type
                            });
            TypeList         = _newList;
            RefreshList(_newList);
            WaitingForData = false;
        }

        /// <summary>
        /// Callback for the contact query. It starts a new list and then reuses AddContactTypeData
        /// to fill and publish it.
        /// </summary>
        private void SetContactTypeData(System.Collections.ObjectModel.ObservableCollection<ContactSelectionItem> contList)
        {
            _newList = new List<TypeListRow>();
            AddContactTypeData(contList);
        }

        /// <summary>
        /// Appends to _newList, so _newList must already exist. Rows keep each item's own Type,
        /// which matters when REAL and COMPANY rows are mixed. The list is sorted by TypeName with
        /// culture-sensitive string comparison before it is published.
        /// </summary>
        private void AddContactTypeData(System.Collections.ObjectModel.ObservableCollection<ContactSelectionItem> contList)
        {
            if (contList != null)
                foreach (ContactSelectionItem oItem in contList)
                    _newList.Add(new TypeListRow
                            {
                                TypeName        = oItem.Code,
                                Name            = oItem.Name,
                                XactNetAddress  = oItem.XactNetAddress,
                                Phone           = oItem.Phone,
                                Company         = oItem.Company,
                                Position        = oItem.Position,
                                Type            = oItem.Type
                            });
            _newList.Sort((A, B) => A.TypeName.CompareTo(B.TypeName));
            TypeList = _newList;
            RefreshList(_newList);
            WaitingForData = false;
        }

        /// <summary>
        /// Starts an asynchronous load and returns whatever _newList holds when the call returns.
        /// That is null if the callback has not run yet, in which case the real rows appear later
        /// through RefreshList in the callback. WaitingForData stays true until a callback clears
        /// it. If neither Company nor Contact is set, null is returned and WaitingForData remains
        /// true.
        /// </summary>
        internal override IEnumerable<TypeListRow> GetTypeData()
        {
            if (_newList != null)
                _newList.Clear();

            _newList = null;
            WaitingForData = true;
            if (Company != null)
                Company.GetSelectionItemsAsync(Type, GetCompanyTypeData);
            else if (Contact != null)
            {
                ContactTypeEnum tType = ContactType.StringToType(Type);

                ContactTypeEnum[] tTypes = new ContactTypeEnum[] { tType };

                // A REAL list also shows COMPANY entries. For example, Type "REAL" queries {REAL,
                // COMPANY}, while Unknown sends null instead of a type filter.
                if (tType == ContactTypeEnum.REAL)
                    tTypes = new ContactTypeEnum[] { ContactTypeEnum.REAL, ContactTypeEnum.COMPANY };

                Contact.GetSelectionItemsAsync(tType == ContactTypeEnum.Unknown ? null : tTypes, SetContactTypeData);
            }

            return _newList;
        }

        /// <summary>
        /// Rebuilds the columns from scratch, so calling it again does not duplicate them. The
        /// first column's key and caption come from ContactSLData for this SmartListID. The fixed
        /// column names match the TypeListRow properties filled by the query callbacks.
        /// </summary>
        internal override void InitColumn()
        {
            ColumnsList.Clear();

            TypeCol = new SmartListColumn(
                        ContactSLData.GetUniqueColumn(SmartListID),
                        ContactSLData.GetDisplayName(SmartListID),
                        typeof(string), true, false, false, true, true, true)
                            { Width = 100 };
            ColumnsList.Add(TypeCol);
            ColumnsList.Add(new SmartListColumn("Name",
                           RS.CONTACT_NAME,    typeof(string), true, false, false, true, true, true) { Width = 80 });
            ColumnsList.Add(new SmartListColumn("XactNetAddress",
                           RS.CONTACT_XNET_ADDR, typeof(string), true, false, false, true, true, true) { Width = 100 });

            ColumnsList.Add(new SmartListColumn("Phone",
                           RS.CONTACT_PHONE,   typeof(string), true, false, false, true, true, true) { Width = 100 });

            // Only the four address lists get the address columns, and only REAL and NAMECONT get
            // Company and Position. Any other ID keeps just the four base columns.
            switch (SmartListID)
            {
                case Core.MP.Model.SmartListModel.SmartListIDEnum.CLIENT_ADDRESS:
                case Core.MP.Model.SmartListModel.SmartListIDEnum.CONTRACTOR_ADDRESS:
                case Core.MP.Model.SmartListModel.SmartListIDEnum.MANU_ADDRESS:
                case Core.MP.Model.SmartListModel.SmartListIDEnum.VENDOR_ADDRESS:
                    ColumnsList.Add(new SmartListColumn("Street",
                                   RS.CONTACT_STREET,  typeof(string), true, false, false, true, true, true) { Width = 80 });
                    ColumnsList.Add(new SmartListColumn("City",
                                   RS.CONTACT_CITY,    typeof(string), true, false, false, true, true, true) { Width = 80 });
                    ColumnsList.Add(new SmartListColumn("State",
                                   RS.CONTACT_STATE,   typeof(string), true, false, false, true, true, true) { Width = 60 });
                    ColumnsList.Add(new SmartListColumn("Zip",
                                   RS.CONTACT_ZIP,     typeof(string), true, false, false, true, true, true) { Width = 75 });
                    ColumnsList.Add(new SmartListColumn("Country",
                                   RS.CONTACT_COUNTRY, typeof(CountryType), true, false, false, true, true, true) { Width = 60 });
                    break;

                case Core.MP.Model.SmartListModel.SmartListIDEnum.REAL:
                case Core.MP.Model.SmartListModel.SmartListIDEnum.NAMECONT:
                    ColumnsList.Add(new SmartListColumn("Company",
                                   RS.CONTACT_COMPANY, typeof(string), true, false, false, true, true, true) { Width = 100 });

                    ColumnsList.Add(new SmartListColumn("Position",
                                   RS.CONTACT_POSITION, typeof(string), true, false, false, true, true, true) { Width = 60 });
                    break;
            }
        }

        /// <summary>
        /// Null rows are skipped and each remaining row contributes its TypeName as the code. An
        /// empty selection still calls DeleteItems, with an empty list.
        /// </summary>
        internal override void DeleteSelectedTypes(List<TypeListRow> selectedRows)
        {
            if (selectedRows == null) return;

            List<string> codesToDelete = new List<string>();
            foreach (var tRow in selectedRows)
                if (tRow != null)
                    codesToDelete.Add(tRow.TypeName);

            DeleteItems(codesToDelete);
        }

        internal override void DeleteItems(List<string> codesToDelete)
        {
            // With a company table, the same codes are also deleted from the paired list: COMPANY
            // deletes the matching REAL entries and REAL deletes the matching COMPANY ones. Each
            // delete refreshes the list on its own when it completes.
            if (Company != null)
            {
                Company.DeleteListAsync(Type, codesToDelete, deletedCodes => Refresh());

                // Þegar geri tengiliðum sýnilegt að 'eyða' skuli, verður eyðing fyrirtækja að fella niður fulltrúa
                if (Type == Ixrerio.Interface.ITables.ContactType.TypeToString(ContactTypeEnum.COMPANY))
                    Company.DeleteListAsync(Ixrerio.Interface.ITables.ContactType.TypeToString(ContactTypeEnum.REAL), codesToDelete, deletedCodes => Refresh());

                else if (Type == Ixrerio.Interface.ITables.ContactType.TypeToString(ContactTypeEnum.REAL))
                    Company.DeleteListAsync(Ixrerio.Interface.ITables.ContactType.TypeToString(ContactTypeEnum.COMPANY), codesToDelete, deletedCodes => Refresh());
            }
            else
            {
                // For contacts the pairing is done per code. For example, deleting code "A" under
                // COMPANY sends (A, COMPANY) and (A, REAL) in one DeleteListAsync call.
                var tType = ContactType.StringToType(Type);
                var tKeyItems = new List<ContactKeyItem>();
                foreach (string tCode in codesToDelete)
                {
                    tKeyItems.Add(new ContactKeyItem { Code = tCode, Type = tType });
                    // Þegar geri tengiliðum sýnilegt að 'eyða' skuli, verður eyðing fyrirtækja að fella niður fulltrúa
                    if (tType == ContactTypeEnum.COMPANY)
                        tKeyItems.Add(new ContactKeyItem { Code = tCode, Type = ContactTypeEnum.REAL });
                    else if (tType == ContactTypeEnum.REAL)
                        tKeyItems.Add(new ContactKeyItem { Code = tCode, Type = ContactTypeEnum.COMPANY });
                }
                Contact.DeleteListAsync(tKeyItems, deletedCodes => Refresh());
            }
        }

        /// <summary>
        /// originalText is ignored. The selection is replaced by the new text alone, so the list
        /// selects the new entry after reloading.
        /// </summary>
        internal override void SaveOrUpdateTypeText(string originalText, string newText)
        {
            SelectedKeys.Clear();
            SelectedKeys.Add(new object[] { newText });
        }

        /// <summary>
        /// The text is saved only when no record with that code exists in whichever table is set.
        /// An existing code shows CONTACT_ALREADY_EXISTS, and so does the case where neither table
        /// is set. In both outcomes _currentOldType is cleared afterwards.
        /// </summary>
        internal override void SaveOrUpdateType(string newTypeText)
        {
            CompanyRecord tCompany;
            ContactRecord tContact;
            if ((Company != null && !Company.Get(newTypeText, out tCompany)) ||
                (Contact != null && !Contact.Get(ContactType.StringToType(Type), newTypeText, out tContact)))
            {
                SaveOrUpdateTypeText(_currentOldType, newTypeText);
                InitList();
            }
            else
                EventShowError?.Invoke(RS.CONTACT_ALREADY_EXISTS(newTypeText));

            _currentOldType = string.Empty;
        }

        /// <summary>
        /// A non-empty text means editing an existing entry, and an empty one means adding. This
        /// model itself acts as the add/edit model.
        /// </summary>
        protected internal override void SetupAddEditModel(string text)
        {
            Editing = !string.IsNullOrEmpty(text);
            CurrentAddEditModel = this;
        }

        public override void AddEditClosing(bool result)
        {
            AddEditClosing(result, string.Empty);
        }

        /// <summary>
        /// A cancelled dialog (result false) changes nothing. Otherwise the list reloads and the
        /// selection is reset to the given code, which also becomes SelectedType.
        /// </summary>
        public void AddEditClosing(bool result, string selection)
        {
            if (!result) return;

            // fetch new list
            RefreshList(GetTypeData());
            SelectedKeys.Clear();
            // check if this update's CurrentAddEditModel is of the right type that can give a code for type selection
            if (CurrentAddEditModel is AdministrativeSmartlistModel)
                SelectedKeys.Add(new object[] { SelectedType = selection });
            SetSelectKeys();
        }

        /// <summary>
        /// Döðlar selected rowinu og sendir móðurskipinu.
        /// </summary>
        /// <param name="selectedRow">Row (aðeins kóðinn notaður)
        /// og sendir móðurskipinu </param>
        /// <param name="showError"> Býr til meldingu ef enginn er seleccted </param>
        public override void EditButtonClicked(TypeListRow selectedRow, bool showError)
        {
            EditButtonClicked(new List<TypeListRow>(new[] { selectedRow }), showError);
        }

        /// <summary>
        /// GetSingleSelectedRow decides whether exactly one row is usable. With no usable row, an
        /// error is shown only when showError is true. The existence check inverts "exists" into
        /// the errorOccured flag. When neither table is set, the check is skipped and editing
        /// proceeds directly.
        /// </summary>
        public void EditButtonClicked([CanBeNull] List<TypeListRow> selectedRows, bool showError)
        {
            TypeListRow tSelectedRow = GetSingleSelectedRow(selectedRows);
            if (tSelectedRow != null)
            {
                string tCode = tSelectedRow.UniqueCol.ToString();
                string tTypeName = tSelectedRow.TypeName;
                if (Company != null)
                    Company.ExistsAsync(null, tCode, exists => OnCheckThatDocExistsCompleted(!exists, tCode, tTypeName));
                else if (Contact != null)
                    Contact.ExistsAsync(
                        ContactType.StringToType(tSelectedRow.Type), 
                        tCode, 
                        exists => OnCheckThatDocExistsCompleted(!exists, tCode, tTypeName));
                else
                    OnCheckThatDocExistsCompleted(false, tCode, tTypeName);
            }
            else if (showError)
                EventShowError?.Invoke(ContactSLData.GetPredefinedMessage(SmartListID));
        }

        /// <summary>
        /// On success CurrentOldType is set to the row's TypeName before SetupAddEditModel reads
        /// it, so Editing becomes true whenever that name is non-empty.
        /// </summary>
        private void OnCheckThatDocExistsCompleted(bool errorOccured, string code, string typeName)
        {
            if (errorOccured)
                EventShowError?.Invoke(RS.IXRERIO_TBL_ITEM_NOT_FOUND(code));
            else
            {
                CurrentOldType = typeName;
                SetupAddEditModel(CurrentOldType);
                EventShowAddEdit?.Invoke(CurrentAddEditModel, ContactSLData.GetEditingTitle(SmartListID));
            }
        }
    }
}
