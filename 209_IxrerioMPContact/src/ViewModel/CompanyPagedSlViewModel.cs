/*
 * Drives a paged list of companies of one kind at a time: it owns a CompanyDataHandler over the
 * company table and reads its CompanyFilter to choose the document type and the dialog title for
 * adding and editing. Add and Edit build an AddEditPresenter, raise EventShowCompanyDlg to show
 * it, and refresh the list once when that dialog closes; Delete asks for confirmation before
 * deleting the selected codes. The selection sets which buttons are enabled, drag-and-drop packs
 * selected rows into files or passes dropped files on, and combobox changes go to
 * CompanyChangeFilterInViewModels unless ChangingItems is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.MP.Contact.ViewModel
{
    #region CompanyPagedSlViewModel
    public class CompanyPagedSlViewModel : PagedSmartListViewModel
    {
        #region Constructors
        public CompanyPagedSlViewModel(IXm8State state, bool okCancelVisible)
        {
            _state = state;
            CompanyDataHandler = new CompanyDataHandler(_state.Xm8Tables.Company);

            // Page size for this list; the setter is private, so it stays 50.
            MaxRowsPerPage = 50;

            // Runs while no selection has been assigned, so Edit and Delete start disabled;
            // OkCancelVisible is still false at this point, so OkCommand is not touched.
            SetButtonsEnabling();

            OkCancelVisible = okCancelVisible;

            IsMultiSelectComboboxVisible = true;
            MultiSelectComboboxWidth = 150;
            // The order of these labels matches the indexes 0 to 5 that
            // ContactManagerPagedSlViewModel.ChangeFilterInViewModels switches on, from
            // cross-referenced estimates at 0 to contacts at 5; OnSetPayload also reads a label by
            // the selected index.
            MultiSelectComboboxItems = new ObservableCollection<string>()
            {
                RS.CONTACT_SL_CR_EST, RS.CONTACT_COMPANY_SL, RS.CONTACT_REF_SL, RS.CONTACT_CONTRACTOR_SL, RS.CONTACT_AGENCY_SL, RS.CONTACT_CONTACT_SL
            };

        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first read and cached, so the IsEnabled values set by
        /// SetButtonsEnabling stay on the instance that later reads return.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(OnAdd)); } }
        public RelayCommand EditCommand { get { return _editCommand ?? (_editCommand = new RelayCommand(OnEdit)); } }
        public RelayCommand DeleteCommand { get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(OnDelete)); } }
        #endregion

        public event Action<AddEditPresenter> EventShowCompanyDlg;

        #region XnetShareable

        public RelayCommand DraggingOverBlankAreaCommand { get { return new RelayCommand(DragOverBlankArea); } }
        public RelayCommand DraggingOverRowCommand { get { return new RelayCommand(DragOverRow); } }


        private object _dataFiles;
        public object DataFiles { get { return _dataFiles; } set { _dataFiles = value; OnChange("DataFiles"); } }


        private string _dragActionContent;
        public string DragActionContent { get { return _dragActionContent; } set { _dragActionContent = value; OnChange("DragActionContent"); } }

        private bool _isDroppingPossible = true;
        public bool IsDroppingPossible { get { return _isDroppingPossible; } set { _isDroppingPossible = value; OnChange("IsDroppingPossible"); } }


        public void DragOverRow()
        {
            DragOverBlankArea();
        }

        /// <summary>
        /// Both drag-over cases show the same action text and allow a drop.
        /// </summary>
        public void DragOverBlankArea()
        {
            string dragActionContent = RS.CREATE_PROJ_FROM_SCOPE;
            DragActionContent = dragActionContent;
            IsDroppingPossible = true;
        }

        public void OnIfDropIsPossible(object sender, IfDropIsPossibleEventArgs args)
        {
            // A drop is reported possible only when the drag began elsewhere and DataFiles has
            // been set, which OnSetPayload does; with no callback nothing is reported.
            bool dropIsPossible = !args.DragStartedByMyself && DataFiles != null;
            var cb = args.Callback;
            if (cb != null)
                cb(dropIsPossible);
        }

        public void OnDoDropFiles(object sender, DoDropFilesEventArgs doDropFilesEventArgs)
        {
            DataObject dragData = doDropFilesEventArgs.Data;
            // Only the FileDrop format is read; when the dragged data carries no file list, files
            // is null and nothing is passed on or refreshed.
            var files = (System.Array)dragData.GetData(DataFormats.FileDrop);

            if (files != null)
            {
                var flattener = new FileFlattener();
                var x = flattener.FlattenOneLevel(files) as IEnumerable<string>;
                var xffTypesAccepted = new List<XfrDataType>()
                {
                    XfrDataType.ACTIVITY,
                    XfrDataType.COMPANY_REF_CONTR_AGENCY,
                    XfrDataType.DETAIL,
                    XfrDataType.ESTIMATE,
                    XfrDataType.PROJECT,
                    XfrDataType.SCOPE_OF_WORK, 
                };

                ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(x, xffTypesAccepted, false);
                this.CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.UserInterfaceRequested, null);
            }
        }

        /// <summary>
        /// Builds the drag payload from the selection: each selected CompanyPagedSlRow is packed
        /// into a file, other row types are skipped, and only names of files the packer reports as
        /// added are kept. DataFiles is set to the list even when it is empty, and the callback
        /// gets true only when at least one file was added; e.g. three selected rows with one
        /// failing to pack give two files and true.
        /// </summary>
        public void OnSetPayload(object sender, SetPayloadEventArgs setPayloadEventArgs)
        {
            List<string> files = new List<string>();

            TempXferPacker packer = new TempXferPacker(_state);
            foreach (IPagedSmartListRow it in SelectedItems)
            {
                var row = it as CompanyPagedSlRow;
                if (row != null)
                {
                    string fileName;
                    // A row with no Type gets the label of the current combobox entry written into
                    // the row itself before packing, so the selected index must lie within the
                    // label list.
                    if (string.IsNullOrEmpty(row.Type)) { row.Type = MultiSelectComboboxItems[MultiSelectComboboxSelectedIndex]; }
                    var didFileAdd = packer.TryAddFileFromCompanyRow(row, out fileName);
                    if (didFileAdd)
                    {
                        files.Add(fileName);
                    }
                }
            }

            DataFiles = files;

            var cb = setPayloadEventArgs.Callback;
            SysAction.RunAction(cb, files.Count > 0);
        }


        #endregion

        public ObservableCollection<IPagedSmartListRow> SelectedItems
        {
            // With no collection assigned, each read returns a new empty collection that is not
            // stored, so callers can count or iterate without a null check.
            get { return _selectedItems ?? new ObservableCollection<IPagedSmartListRow>(); }
            set { _selectedItems = value; SetButtonsEnabling(); }
        }

        private void SetButtonsEnabling()
        {
            // isItemSelected is true when there is no selection; Edit and OK need exactly one row,
            // and Delete needs at least one plus the COMPANY_DELETE permission. E.g. with two rows
            // selected, Edit is off and Delete follows the permission.
            bool isItemSelected = _selectedItems == null || _selectedItems.Count == 0;
            EditCommand.IsEnabled = !isItemSelected && _selectedItems.Count == 1;
            DeleteCommand.IsEnabled = !isItemSelected && DeleteBtnVisible;
            if (OkCancelVisible)
            {
                OkCommand.IsEnabled = !isItemSelected && _selectedItems.Count == 1;
            }
        }

        public CompanyDataHandler CompanyDataHandler { get; private set; }

        public bool OkCancelVisible { get { return _okCancelVisible; } set { _okCancelVisible = value; OnChange(() => OkCancelVisible); } }

        /// <summary>
        /// Read from the state on every access, so the permission is checked again each time the
        /// buttons are set or Delete runs.
        /// </summary>
        public bool DeleteBtnVisible { get { return _state.IsAvailable(AvailableEnum.COMPANY_DELETE); } }

        public int MaxRowsPerPage { get; private set; }

        /// <summary>
        /// Set by OnOk and OnCancel before the window is asked to close.
        /// </summary>
        public bool DialogResult { get; private set; }

        [NotNull]
        public ObservableCollection<string> MultiSelectComboboxItems { get { return _multiSelectComboboxItems; } [NotNull] set { _multiSelectComboboxItems = value; OnChange(() => MultiSelectComboboxItems); } }

        public int MultiSelectComboboxSelectedIndex
        {
            get { return _multiSelectComboboxSelectedIndex; }
            set
            {
                // The value is stored before forwarding so the callback sees the new index; while
                // ChangingItems is true the change is only stored and announced, which lets the
                // manager set both lists' indexes without being called back.
                _multiSelectComboboxSelectedIndex = value;
                if (!ChangingItems)
                {
                    SysAction.RunAction(CompanyChangeFilterInViewModels, _multiSelectComboboxSelectedIndex);
                }
                OnChange(() => MultiSelectComboboxSelectedIndex);
            }
        }

        public bool IsMultiSelectComboboxVisible { get { return _isMultiSelectComboboxVisible; } set { _isMultiSelectComboboxVisible = value; OnChange(() => IsMultiSelectComboboxVisible); } }

        public int MultiSelectComboboxWidth { get { return _multiSelectComboboxWidth; } set { _multiSelectComboboxWidth = value; OnChange(() => MultiSelectComboboxWidth); } }

        public bool ChangingItems { get; set; }

        /// <summary>
        /// Calls DialogResult = false and then CloseWindow
        /// </summary>
        protected override void OnCancel()
        {
            DialogResult = false;
            SysAction.RunAction(CloseWindow);
        }

        /// <summary>
        /// Calls DialogResult = true and then CloseWindow
        /// </summary>
        protected override void OnOk()
        {
            DialogResult = true;
            SysAction.RunAction(CloseWindow);
        }

        #region Add


        public void OnRefresh()
        {
            this.CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.UserInterfaceRequested, null);
        }

        private void OnAdd()
        {
            // Add uses the add title, a blank document of the type matching the current filter,
            // and isAdding true.
            var model = new AddEditCompanyModel(GetTitle(false), _state, CreateCompanyDoc(), ContactFlags.NO_FLAGS, true);
            _addEditPresenter = new AddEditPresenter(model);
            // The handler is attached per dialog and removed when that dialog closes, so each
            // opened dialog refreshes the list once.
            _addEditPresenter.WindowClosedEvent += RefreshAddedRowOnClose;
            SysAction.RunAction(EventShowCompanyDlg, _addEditPresenter);
        }

        /// <summary>
        /// Refreshes the data handler upon the dialog being closed
        /// </summary>
        /// <param name="model"></param>
        private void RefreshAddedRowOnClose(AddEditModel model)
        {
            // After an add the list refreshes with UserInterfaceRequested; edits use Predictive
            // and deletes use SortOrderChanged.
            CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.UserInterfaceRequested);
            _addEditPresenter.WindowClosedEvent -= RefreshAddedRowOnClose;   //Must remove eventhandler. May be added to other place
        }

        public CompanyDoc CreateCompanyDoc()
        {
            // The cases match the filter strings the manager assigns; "Company", null and any
            // other value give a plain CompanyDoc, while e.g. "Contractor" gives a ContractorDoc.
            switch (CompanyDataHandler.CompanyFilter)
            {
                case "Agency":
                    return new EstAgencyDoc();
                case "Contractor":
                    return new ContractorDoc();
                case "Reference":
                    return new ReferenceDoc();
            }
            return new CompanyDoc();
        }

        #endregion // Add

        #region Edit

        /// <summary>
        /// Get the selected company to see what type of company it is,
        /// then an add/editpresenter is created from appropriate type
        /// and the screen for it is show, where you can open it for editing
        /// </summary>
        private void OnEdit()
        {
            //reads selected row data and returns the full company doc of the right type
            CreateCompanyDocAsync(OnGetReturnedCompanyDoc);
        }

        /// <summary>
        /// Callback from OnEdit. This creates the new Presenter for the Add/Edit
        /// dialog and invokes the event to show the dialog
        /// </summary>
        /// <param name="returnedCompanyDoc"></param>
        private void OnGetReturnedCompanyDoc(CompanyDoc returnedCompanyDoc)
        {
            // Unlike OnAdd, the document comes from the table and the title is the edit title for
            // the current filter.
            var model = new AddEditCompanyModel(GetTitle(edit: true), _state, returnedCompanyDoc, ContactFlags.NO_FLAGS, isAdding: false);
            _addEditPresenter = new AddEditPresenter(model);
            _addEditPresenter.WindowClosedEvent += RefreshEditedRowOnClose;
            SysAction.RunAction(EventShowCompanyDlg, _addEditPresenter);
        }

        private void RefreshEditedRowOnClose(AddEditModel model)
        {
            CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Predictive);
            _addEditPresenter.WindowClosedEvent -= RefreshEditedRowOnClose;  //Must remove eventhandler. May be added to other place
        }

        private void CreateCompanyDocAsync(Action<CompanyDoc> OnCreateComplete)
        {
            if (OnCreateComplete == null) { return; }

            //selected row
            var pagedRow = (CompanyPagedSlRow)SelectedItems[0];
            if (pagedRow == null) { return; }

            // Uses the first selected row, which is the only one when run through EditCommand,
            // since that command is enabled only for a single selection; the document is read by
            // the current filter and that row's code.
            _state.Xm8Tables.Company.SelectDocAsync
            (
                this.CompanyDataHandler.CompanyFilter,
                pagedRow.Code,
                (byte[] bytes) =>
                {
                    var companyDoc = new CompanyDoc();
                    // Missing bytes or a failed Load both make the callback receive null; a loaded
                    // document is turned into its type-specific document by GetDocBasedOnType.
                    if (bytes == null || !companyDoc.Load(bytes, true))
                    {
                        companyDoc = null;
                    }

                    //find doctype
                    companyDoc = (companyDoc == null) ? null : companyDoc.GetDocBasedOnType();

                    //return this doc
                    OnCreateComplete(companyDoc);
                }
            );
        }

        #endregion //Edit

        #region Delete
        /// <summary>
        /// Asks for confirmation and calls a database method to permanently remove the selected item(s) from the database
        /// </summary>
		private void OnDelete()
		{
			//Check delete permission
			if (!DeleteBtnVisible)
			{
				// Permission is checked again here, since it is read from the state on each
				// access.
				return;
			}

			//Create message
            var message = SelectedItems.Count > 1 ? Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS :
                                                    Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;

			//by using the callback the rest of the work get's done after the user answers the question
			base.AskYesNoQuestion(message, (performDelete) =>
			{
				if (performDelete) 
				{
					this.CompanyDataHandler.ChangeBusy(true, BusyIndicatorType.SMARTLIST);

					//Create a List of selected row codes for deletion
					var codes = new List<string>();
					// Every selected item is cast to CompanyPagedSlRow and its code collected, so
					// all selected rows are deleted from the current filter's table in one call.
					foreach (var iI in SelectedItems)
					{
						var ctRow = (CompanyPagedSlRow)iI;
						codes.Add(ctRow.Code);
					}

					_state.Xm8Tables.Company.DeleteListAsync(this.CompanyDataHandler.CompanyFilter, codes, OnDeleteComplete);
				}
			});    
		}

		/// <summary>
		/// Refreshes page when the database delete method finishes
		/// back on ui thread
		/// </summary>
		/// <param name="codesDeleted"></param>
		private void OnDeleteComplete(ObservableCollection<string> codesDeleted)
		{
			// The returned codes are not used; the whole page is reloaded with SortOrderChanged.
			this.CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.SortOrderChanged);
		}
		#endregion //Delete

		#region Localize Datagrid Names
		public string RcEditAgency { get { return RS.CONTACT_EDIT_(RS.AGENCY); } }
        public string RcAddAgency { get { return RS.CONTACT_ADD_(RS.AGENCY); } }

        public string RcEditCompany { get { return RS.CONTACT_EDIT_(RS.CONTACT_COMPANY); } }
        public string RcAddCompany { get { return RS.CONTACT_ADD_(RS.CONTACT_COMPANY); } }

        public string RcEditContractor { get { return RS.CONTACT_EDIT_(RS.CONTACT_CONTRACTOR); } }
        public string RcAddContractor { get { return RS.CONTACT_ADD_(RS.CONTACT_CONTRACTOR); } }

        public string RcEditReference
        {
            get
            {
                // Reference titles use the CONTACT_INS label when that feature is available and
                // CONTACT_REF otherwise, checked on every read.
                string whichIns = (_state.IsAvailable(AvailableEnum.CONTACT_INS)) ? RS.CONTACT_INS : RS.CONTACT_REF;
                string whichRef = RS.CONTACT_EDIT_(whichIns);
                return whichRef;
            }
        }
        public string RcAddReference
        {
            get
            {
                string whichIns = (_state.IsAvailable(AvailableEnum.CONTACT_INS)) ? RS.CONTACT_INS : RS.CONTACT_REF;
                string whichRef = RS.CONTACT_ADD_(whichIns) ;
                return whichRef;
            }
        }

        #endregion

        private string GetTitle(bool edit)
        {
            // A null filter gives an empty title; "Agency", "Contractor" and "Reference" get their
            // own titles, and any other value, including "Company", gets the company titles. E.g.
            // filter "Reference" with edit true gives RcEditReference.
            if (this.CompanyDataHandler.CompanyFilter != null)
            {
                switch (CompanyDataHandler.CompanyFilter)
                {
                    case "Agency":
                        if (edit) { return RcEditAgency; } else { return RcAddAgency; }
                    case "Contractor":
                        if (edit) { return RcEditContractor; } else { return RcAddContractor; }
                    case "Reference":
                        if (edit) { return RcEditReference; } else { return RcAddReference; }
                    default:
                        if (!edit)
                            return RcAddCompany;
                        return RcEditCompany;
                }
            }
            return string.Empty;
        }

        private delegate void ClosedDelegate();

        private event ClosedDelegate Closed;

        public void CleanUpViewModel()
        {
            // The handler list is copied first so the null check and the call see the same value.
            var closed = Closed;
            if (closed != null)
            {
                closed();
            }
        }

        #region Fields
        private readonly IXm8State _state;

        private AddEditPresenter _addEditPresenter;

        private RelayCommand _addCommand, _editCommand, _deleteCommand;

        /// <summary>
        /// Public fields assigned by ContactManagerPagedSlViewModel: CloseWindow is run by OnOk and
        /// OnCancel, and CompanyChangeFilterInViewModels receives combobox index changes.
        /// </summary>
        public Action CloseWindow;
        public Action<int> CompanyChangeFilterInViewModels;

        private bool _okCancelVisible;
        private ObservableCollection<string> _multiSelectComboboxItems;
        private int _multiSelectComboboxSelectedIndex;
        private bool _isMultiSelectComboboxVisible;
        private int _multiSelectComboboxWidth;
        #endregion
    }
    #endregion
}
