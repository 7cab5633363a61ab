/*
 * Backs the building worksheet view by keeping two parallel lists in step: observable
 * WorkSheetItem rows holding money as currency-formatted strings for display, and the model's
 * BuildingWksItemDoc items holding the numeric values. Add and edit build an AddBuildingPresenter,
 * hand it to whoever subscribes to ShowAddEditBuilding, and write the dialog's result into both
 * lists in its close callback. After an edit or a delete, the document list is rebuilt from the
 * rows by turning the currency strings back into numbers with CurrencyToDouble. The view reports
 * selected rows through SetWorksheetItemSelections, and those selections decide which buttons are
 * enabled. For FEMA flood projects, the merge-document list is loaded from the project settings by
 * template name and saved back whenever it changes, until Deinitialized unhooks the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Presenter for the building worksheet
    /// </summary>
    public class BuildingWorksheetPresenter : ClaimManagerPresenter
                                                   <BuildingWorksheetModel, FloodFlag>
    {
        /// <summary>
        /// Creates a new instance of the BuildingWorksheetPresenter
        /// </summary>
        /// <param name="model">The model to use in this presenter</param>
        public BuildingWorksheetPresenter([NotNull] BuildingWorksheetModel model)
            : base(model)
        {
            HasTemplate = true;
            Header = RS.BUILDING_WORKSHEET;

            // Add is always available. Edit and Delete start disabled because nothing is selected
            // yet, and UpdateButtons turns them on once the view reports selections.
            AddButtonCommand = new RelayCommand(OnAddClickedMethod);

            EditButtonCommand = new RelayCommand(OnEditClickedMethod) { IsEnabled = false };
            DeleteButtonCommand = new RelayCommand(OnDeleteButtonCommand) { IsEnabled = false };

            IsIncludeNFIPHeaderSelectionVisible = true;

            // Rows are built from the model's items in document order, so row i mirrors item i.
            // Money uses the "C" format of the current culture, so under en-US a RepairCost of
            // 1234.5 is shown as "$1,234.50".
            _worksheetItems = new ObservableCollection<WorkSheetItem>();
            _selectedWksItems = new ObservableCollection<WorkSheetItem>();
            foreach (BuildingWksItemDoc it in _model.WorksheetDoc.Items)
            {
                _worksheetItems.Add(
                    new WorkSheetItem
                        {
                            Description = it.Description,
                            Quantity = it.Quantity,
                            RepairCost = it.RepairCost.ToString("C"),
                            Depreciation = it.Depreciation.ToString("C"),
                            FloodLoss = it.FloodLoss.ToString("C"),
                            WindLoss = it.WindLoss.ToString("C")
                        }
                    );
            }

            InitializeMergeDocuments();
        }

        /// <summary>
        /// Initialized what is needed for the Merge Docs section
        /// </summary>
        private void InitializeMergeDocuments()
        {
            // Only Flood has Documents
            if (IsProjFemaFlood())
            {
                // A saved merge list is looked up under the worksheet's template name, the same
                // key SaveMergeDocsList writes to.
                var mergeLists = ((ProjectDoc)EstData).Setting.MergeLists;
                DocumentMergeListDoc mergeList;
                if(mergeLists.GetByName(_model.Template, out mergeList))
                {
                    // SaveMergeDocsList is passed as the callback so that changes on individual
                    // items are persisted as well as changes to the collection.
                    Documents = MergeDocumentItem.CreateCollectionFromString(mergeList.List,
                                                                                  SaveMergeDocsList);
                    // The stored string can be older than the project, so attached-template
                    // entries and photograph descriptions are refreshed against current project
                    // data.
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // With no saved list, the default is a single claim-report entry for this
                    // worksheet, described in the translator's culture. It is added before the
                    // handler is hooked, so it is not saved until something changes.
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    var culture = EstData.Xm8State.Translator.Culture;
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, Header),
                                                        _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }

                // Documents was replaced, so the view is notified to rebind to the new collection.
                OnChange(() => Documents);

                // The handler is hooked only after the collection is filled, so the initial load
                // does not trigger a save. Deinitialized removes it.
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // Non-flood projects get one entry from the shorter constructor overload and no
                // change handler, so nothing is persisted for them.
                Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header, _model.Template,false,  MergeDocumentItem.DocType.CLAIM_REPORTS) };
            }
        }

        private void OnAddClickedMethod()
        {
            var addBuildingModel = new AddBuildingModel{AddingNew = true};
            var addBuildingPresenter = new AddBuildingPresenter(addBuildingModel);

            // The callback runs when the dialog closes. Only an explicit true DialogResult adds
            // anything, so cancelling or closing with a null result leaves both lists untouched.
            addBuildingPresenter.WindowClosedEvent += new Core.Sys.Presenter<AddBuildingModel>.ClosedAction(
                returnedModel => {
                    if(returnedModel.DialogResult.GetValueOrDefault(false))
                    {
                        // The row and the document item are appended together so the two lists
                        // keep matching indices. The row gets formatted strings and the document
                        // item gets the raw numbers.
                        _worksheetItems.Add(new WorkSheetItem
                            {
                                Description = returnedModel.Description,
                                Depreciation = returnedModel.DepreciationAmount.ToString("C"),
                                FloodLoss = returnedModel.FloodLoss.ToString("C"),
                                Quantity = returnedModel.Quantity,
                                RepairCost = returnedModel.FullRepairCost.ToString("C"),
                                WindLoss = returnedModel.WindLoss.ToString("C")
                            });
                        _model.WorksheetDoc.Items.Add(new BuildingWksItemDoc
                            {
                                Description = returnedModel.Description,
                                Depreciation = returnedModel.DepreciationAmount,
                                FloodLoss = returnedModel.FloodLoss,
                                Quantity = returnedModel.Quantity,
                                RepairCost = returnedModel.FullRepairCost,
                                WindLoss = returnedModel.WindLoss
                            });
                    }});

            // ReSharper disable PossibleNullReferenceException
            ShowAddEditBuilding(addBuildingPresenter);
            // ReSharper restore PossibleNullReferenceException
        }

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Event that is to be thrown when the user clicks on the add or edit button.
        /// </summary>
        public event Action<AddBuildingPresenter> ShowAddEditBuilding;
        // ReSharper restore PossibleNullReferenceException

        private void OnEditClickedMethod()
        {
            // Editing works on exactly one row, the same rule UpdateButtons applies to the Edit
            // button.
            if (_selectedWksItems.Count != 1)
                return;

            var workSheetItemToEdit = _selectedWksItems[0];
            // The dialog is pre-filled by parsing the row's currency strings back into numbers.
            var addBuildingModel = new AddBuildingModel
                                        {
                                            AddingNew = false,
                                            Description = workSheetItemToEdit.Description,
                                            DepreciationAmount =
                                                CurrencyToDouble(workSheetItemToEdit.Depreciation),
                                            Quantity = workSheetItemToEdit.Quantity,
                                            FullRepairCost =
                                                CurrencyToDouble(workSheetItemToEdit.RepairCost),
                                            FloodLoss = CurrencyToDouble(workSheetItemToEdit.FloodLoss),
                                            WindLoss = CurrencyToDouble(workSheetItemToEdit.WindLoss),
                                        };

            var addBuildingPresenter = new AddBuildingPresenter(addBuildingModel);
            addBuildingPresenter.WindowClosedEvent += new Core.Sys.Presenter<AddBuildingModel>.ClosedAction(
                returnedModel => {
                    if(returnedModel.DialogResult.HasValue)
                        if(returnedModel.DialogResult.GetValueOrDefault(false))
                        {
                            // The row is found by reference, because the captured item is the same
                            // object held in the collection. Its fields are then updated in place
                            // rather than replacing the row.
                            var selectedWorkSheetItemIndex = _worksheetItems.IndexOf(workSheetItemToEdit);

                            var selectedWorkSheetItem = _worksheetItems[selectedWorkSheetItemIndex];
                            selectedWorkSheetItem.Description = returnedModel.Description;
                            selectedWorkSheetItem.Depreciation = returnedModel.DepreciationAmount.ToString("C");
                            selectedWorkSheetItem.FloodLoss = returnedModel.FloodLoss.ToString("C");
                            selectedWorkSheetItem.Quantity = returnedModel.Quantity;
                            selectedWorkSheetItem.RepairCost = returnedModel.FullRepairCost.ToString("C");
                            selectedWorkSheetItem.WindLoss = returnedModel.WindLoss.ToString("C");

                            // Notifies the view so the bound grid picks up the changed row values.
                            OnChange("WorkSheetItems");
                        
                            // The whole document list is rebuilt from every row, not just the
                            // edited one, which keeps its order identical to the rows. Values come
                            // back from the formatted strings, so under a two-decimal currency
                            // format an amount of 12.345 is stored as 12.35.
                            _model.WorksheetDoc.Items.RemoveAll();
                            // ReSharper disable LoopCanBeConvertedToQuery
                            foreach (var workSheetItem in WorkSheetItems)
                            {
                                _model.WorksheetDoc.Items.Add(new BuildingWksItemDoc
                                    {
                                        Description = workSheetItem.Description,
                                        Depreciation = CurrencyToDouble(workSheetItem.Depreciation),
                                        FloodLoss = CurrencyToDouble(workSheetItem.FloodLoss),
                                        Quantity = workSheetItem.Quantity,
                                        RepairCost = CurrencyToDouble(workSheetItem.RepairCost),
                                        WindLoss = CurrencyToDouble(workSheetItem.WindLoss),
                                    });
                            }
                            // ReSharper restore LoopCanBeConvertedToQuery
                        }});

            // The view must subscribe to ShowAddEditBuilding first; raising an event with no
            // subscribers throws NullReferenceException.
            ShowAddEditBuilding(addBuildingPresenter);
        }

        private void OnDeleteButtonCommand()
        {
            var selectedCount = _selectedWksItems.Count;
            // One selected row produces a confirmation naming its description. Any other count
            // produces the multi-row message, for example with 3 selected.
            var confText = selectedCount == 1
                               ? RS.XC_CM_CONTENTS_WKST_DEL_CONFIRM(_selectedWksItems[0].Description)
                               : RS.XC_CM_CONTENTS_WKST_DEL_MULT_CONFIRM(selectedCount);

            // Rows are removed only if the user answers yes, and the answer arrives through the
            // callback.
            AskYesNoQuestion(confText,
                answer => { if (answer) RemoveSelectedItems(); });
        }

        private void RemoveSelectedItems()
        {
            if (_selectedWksItems != null)
            {
                // The loop runs over a snapshot, so _selectedWksItems can change while rows are
                // being removed without breaking the enumeration.
                var tmpSelections = new List<WorkSheetItem>();
                tmpSelections.AddRange(_selectedWksItems);
                foreach (var selectedItem in tmpSelections)
                {
                    WorkSheetItems.Remove(selectedItem);
                }
                // The document items are resynchronised only once, after all selected rows have
                // been removed.
                UpdateWorksheetItems();
            }
        }

        /// <summary>
        /// Clears the model's items and recreates one per remaining row, in row order, converting
        /// each currency string back to a number.
        /// </summary>
        private void UpdateWorksheetItems()
        {
            _model.WorksheetDoc.Items.RemoveAll();
            foreach (var wSheetItem in WorkSheetItems)
            {
                _model.WorksheetDoc.Items.Add(new BuildingWksItemDoc
                {
                    Description = wSheetItem.Description,
                    Depreciation = CurrencyToDouble(wSheetItem.Depreciation),
                    FloodLoss = CurrencyToDouble(wSheetItem.FloodLoss),
                    Quantity = wSheetItem.Quantity,
                    RepairCost = CurrencyToDouble(wSheetItem.RepairCost),
                    WindLoss = CurrencyToDouble(wSheetItem.WindLoss),
                });
            }
        }

        /// <summary>
        /// Raises the DeleteButtonCommand for the view
        /// </summary>
        public void QueryDeleteRows()
        {
            // Lets the view start the same confirm-and-delete path directly. The command's
            // IsEnabled state is not checked here.
            OnDeleteButtonCommand();
        }

        /// <summary>
        /// Holds the selected rows by identity, always a subset of WorkSheetItems. Only
        /// SetWorksheetItemSelections refills it.
        /// </summary>
        private readonly ObservableCollection<WorkSheetItem> _selectedWksItems;

        /// <summary>
        /// Informs the presenter of the currently selected work sheet items
        /// </summary>
        /// <param name="selections">The currently selected items</param>
        public void SetWorksheetItemSelections([NotNull] ObservableCollection<object> selections)
        {
            // The selection is replaced wholesale on each call. Null entries and objects that are
            // not WorkSheetItem are dropped.
            _selectedWksItems.Clear();

            var objs = selections.Where(obj => obj != null);

            // ReSharper disable LoopCanBeConvertedToQuery
            foreach(var wsItem in objs.OfType<WorkSheetItem>())
            {
                _selectedWksItems.Add(wsItem);
            }
            // ReSharper restore LoopCanBeConvertedToQuery

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Edit needs exactly one selected row and Delete needs at least one, and both stay off
            // for a read-only estimate. For example, two selected rows enable Delete but not Edit.
            var isReadOnly = EstData.IsReadOnly();
            EditButtonCommand.IsEnabled = _selectedWksItems.Count == 1 && !isReadOnly;
            DeleteButtonCommand.IsEnabled = _selectedWksItems.Count > 0 && !isReadOnly;
        }

        private ObservableCollection<WorkSheetItem> _worksheetItems;

        /// <summary>
        /// Gets the Building Worksheet table's rows/items
        /// </summary>
        public ObservableCollection<WorkSheetItem> WorkSheetItems
        {
            get { return _worksheetItems; }
            set
            {
                // Swapping the collection notifies the view but does not rebuild the model's
                // document items from it.
                _worksheetItems = value;
                OnChange("WorkSheetItems");
            }
        }

        #region Commands

        /// <summary>
        /// Gets the <see cref="RelayCommand"/> that is called when the
        /// add button is clicked.
        /// </summary>
        public RelayCommandBase AddButtonCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="RelayCommand"/> that is called when the
        /// edit button is clicked.
        /// </summary>
        public RelayCommandBase EditButtonCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="RelayCommand"/> that is called when the
        /// delete button is clicked.
        /// </summary>
        public RelayCommandBase DeleteButtonCommand { get; private set; }

        #endregion

        /// <summary>
        /// Saves the merge IDs that are referenced in the Documents collection to the document being modelled
        /// </summary>
        public override void SaveMergeDocsList()
        {
            // Only flood projects persist merge lists, which matches the handler being hooked only
            // for them.
            if (!IsProjFemaFlood())
                return;

            // The Documents collection is serialised to a string and stored under the template
            // name, where InitializeMergeDocuments will find it next time.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        /// <summary>
        /// Called when the Documents collection is modified
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments of the event</param>
        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems and NewItems can be null depending on the action, for example on Reset, so
            // empty lists stand in and ResetMDIHandlers always receives sequences.
            var oldMdis = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newMdis = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();

            // A save happens only when ResetMDIHandlers reports that one is needed. Newly added
            // items are also given SaveMergeDocsList as their callback.
            if (ResetMDIHandlers(e.Action, oldMdis, newMdis, SaveMergeDocsList))
                SaveMergeDocsList();
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
                return;

            // Each photograph entry's description is recomputed from the project's current image
            // collection.
            foreach(var doc in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                doc.Description = AddMergeDocumentsModel.GetPhotoDescription(false, ((ProjectDoc)EstData).Images);
            }
        }

        /// <summary>
        /// Virtual method to let the presenters unhook events & do any other cleanup needed when a presenter is closed
        /// </summary>
        public override void Deinitialized()
        {
            // For non-flood projects the handler was never hooked, and removing a delegate that
            // was never added leaves the event unchanged.
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        /// <summary>
        /// Gets the FloodFlag type
        /// </summary>
        public override FloodFlag Type
        {
            // Identifies this presenter as the building worksheet within the FloodFlag set.
            get { return FloodFlag.BuildingWks; }
        }

        /// <summary>
        /// Property value is used for storing properties to report parameters.
        /// </summary>
        /// <returns>True if the estimate's company type is Galtavex.</returns>
        public bool IsGaltavex
        {
            // Evaluated on every read from the estimate's state, so it always reflects the current
            // company type.
            get { return CoreStateBase.IsGaltavexCompanyType(_model.EstData.Xm8State); }
        }

        /// <summary>
        /// Gets or sets the report date for this view
        /// </summary>
        public XWDateTime ReportDate
        {
            get
            {
                // The first time the worksheet is opened with no stored date, today's date is
                // assigned through the setter. That stores it in the document and raises the
                // change notification, and later reads return the stored value.
                if(_model.FirstTime && _model.WorksheetDoc.ReportDate.IsEmpty)
                {
                    var enteredDate = new XWDateTime(DateTime.Today, SaveFormat.Date);
                    ReportDate = enteredDate;
                    return enteredDate;
                }
                return  _model.WorksheetDoc.ReportDate;
            } 
            set
            {
                // The date is written straight to the worksheet document, so it is saved with the
                // claim.
                _model.WorksheetDoc.ReportDate = value;
                OnChange(() => ReportDate);
            }
        }
    }
}
