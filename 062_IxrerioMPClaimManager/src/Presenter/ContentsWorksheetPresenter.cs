/*
 * Backs a claim's contents worksheet, a list of damaged items with replacement, loss,
 * depreciation, flood and wind amounts, plus the merge-document list used for reports. Each
 * ContentsWksItemDoc is wrapped in a ContentsItem with a 1-based row number, and WorkSheetItems
 * and the model's item list are changed together so they stay parallel. Add and edit go through an
 * AddContentsWorksheetPresenter dialog raised via ShowAddEditContentWorksheet, deletes through a
 * yes/no prompt via ShowYesNo. The display reports its selection through SetContentsSelections,
 * which also sets which buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class ContentsWorksheetPresenter : ClaimManagerPresenter<ContentsWorksheetModel, Data.ProjDoc.FloodFlag>
    {
        /// <summary>
        /// The add presenter.
        /// </summary>
        private AddContentsWorksheetPresenter _addPresenter;

        /// <summary>
        /// Rows currently selected in the display, replaced wholesale by SetContentsSelections;
        /// edit uses its first entry and delete uses all of them.
        /// </summary>
        private readonly ObservableCollection<ContentsItem> _selectedContents = new ObservableCollection<ContentsItem>();

        public ContentsWorksheetPresenter([NotNull] ContentsWorksheetModel model)
            : base(model)
        {
            // Header is set before InitializeMergeDocuments runs below, because the default merge
            // entry takes its description from it.
            Header = RS.CONTENTS_WORKSHEET;
            AddButtonCommand = new RelayCommand(AddButtonClicked);
            EditButtonCommand = new RelayCommand(EditButtonClicked);
            DeleteButtonCommand = new RelayCommand(DeleteButtonClicked);

            // Add is allowed whenever the estimate is writable; edit and delete start disabled and
            // are turned on only by SetContentsSelections once rows are selected.
            bool isEstimatorReadOnly = _model.EstData.IsReadOnly();
            IsIncludeNFIPHeaderSelectionVisible = true;
            AddButtonCommand.IsEnabled = !isEstimatorReadOnly;
            EditButtonCommand.IsEnabled = false;
            DeleteButtonCommand.IsEnabled = false;

            WorkSheetItems = new ObservableCollection<ContentsItem>();
            
            foreach (ContentsWksItemDoc item in _model.ContentsWorksheetDoc.Items)
            {
                // Index is taken from the count before the add, giving row numbers 1, 2, 3 in
                // document order.
                WorkSheetItems.Add(new ContentsItem { Doc = item, Index = WorkSheetItems.Count + 1 });
            }

            InitializeMergeDocuments();
            HasTemplate = true;
        }

        [NotNull]
        public ObservableCollection<ContentsItem> WorkSheetItems { get; set; }

        [CanBeNull]
        public XWDateTime ReportDate
        {
            get
            {
                // Reading an empty report date stores today's date in the model through the setter
                // and returns it, so the first read also fills in the document.
                if (!_model.EstData.ClaimInfo.ContentsWks.ReportDate.IsEmpty)
                {
                    return _model.EstData.ClaimInfo.ContentsWks.ReportDate;
                }

                return ReportDate = new XWDateTime(DateTime.Today);
            }

            set
            {
                _model.EstData.ClaimInfo.ContentsWks.ReportDate = value;
            }
        }

        [CanBeNull]
        public string ReplaceCostTotal { get { return string.Format("{0:C2}", GetTotal(Total.ReplaceCost)); } }

        [CanBeNull]
        public string LossDamageTotal { get { return string.Format("{0:C2}", GetTotal(Total.LossDamage)); } }

        [CanBeNull]
        public string DepreciationTotal { get { return string.Format("{0:C2}", GetTotal(Total.Depreciation)); } }

        [CanBeNull]
        public string FloodTotal { get { return string.Format("{0:C2}", GetTotal(Total.Flood)); } }

        [CanBeNull]
        public string WindTotal { get { return string.Format("{0:C2}", GetTotal(Total.Wind)); } }

        /// <summary>
        /// Follows the estimate's read-only state on every read.
        /// </summary>
        public bool WorksheetEnabled { get { return !_model.EstData.IsReadOnly(); } }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public override Data.ProjDoc.FloodFlag Type { get { return Data.ProjDoc.FloodFlag.ContentsWks; } }

        /// <summary>
        /// Gets the Add button command
        /// </summary>
        [NotNull]
        public RelayCommand AddButtonCommand { get; private set; }

        /// <summary>
        /// Gets the edit button command
        /// </summary>
        [NotNull]
        public RelayCommand EditButtonCommand { get; private set; }
         
        /// <summary>
        /// Gets the delete button command
        /// </summary>
        [NotNull]
        public RelayCommand DeleteButtonCommand { get; private set; }

        /// <summary>
        /// Indicates to the display that it should show the Add/Edit dialog.
        /// </summary>
        public event Action<AddContentsWorksheetPresenter> ShowAddEditContentWorksheet;

        /// <summary>
        /// Indicates to the display that it should show the specified message and
        /// provide a callback upon a response.
        /// </summary>
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNo;

        /// <summary>
        /// Used to specify the Contents that have been selected by
        /// the display.
        /// </summary>
        /// <param name="selections">The selections the user made. </param>
        public void SetContentsSelections([NotNull] ObservableCollection<object> selections)
        {
            // The selection is rebuilt from scratch; null entries are skipped and every other
            // entry must be a ContentsItem or the cast throws InvalidCastException.
            _selectedContents.Clear();
            foreach (var selection in selections)
            {
                if (selection != null)
                {
                    var selectionCast = (ContentsItem)selection;
                    _selectedContents.Add(selectionCast);
                }
            }

            bool isReadOnly = _model.EstData.IsReadOnly();

            // Enables the edit button only when a single item has been selected and we can edit the project. // 
            EditButtonCommand.IsEnabled = _selectedContents.Count == 1 && !isReadOnly;

            // Enables the delete button only when an item has been selected and we can edit the project. // 
            DeleteButtonCommand.IsEnabled = _selectedContents.Count > 0 && !isReadOnly;
        }

        public void AddContentsWorksheetDoc([NotNull] AddContentsWorksheetModel model)
        {
            // Copies the dialog values into a new document item, appends it to the model and adds
            // a matching row numbered one past the current last, e.g. the fourth row after three.
            // Totals are not announced here; that happens when the dialog closes.
            ContentsWksItemDoc item = new ContentsWksItemDoc
					{
						Description = model.Description,
						Depreciation = model.DepreciationAmount,
						FloodLoss = model.FloodLoss,
						Quantity = model.Quantity,
						RepairCost = model.ReplacementCost,
						WindLoss = model.WindLoss,
                        Age = model.Age,
                        LossOrDamage = model.LossOrDamage
					};

            _model.ContentsWorksheetDoc.Items.Add(item);
            WorkSheetItems.Add(new ContentsItem { Doc = item, Index = WorkSheetItems.Count + 1 });
        }

        public void EditContentsWorksheetDoc([NotNull] AddContentsWorksheetModel model)
        {
            // Acts only for a dialog opened in edit mode and only on the first selected row, which
            // is the single row the edit button requires.
            if (!model.Edit)
            {
                return;
            }

            if (_selectedContents.Count == 0)
            {
                return;
            }

            var selectedContentsWorksheetItem = _selectedContents[0];
            if (selectedContentsWorksheetItem == null)
            {
                return;
            }

            ContentsItem item = selectedContentsWorksheetItem;
            int itemIndex = WorkSheetItems.IndexOf(item);
            // The existing document item is updated in place, so the model's list needs no change.
            item.Doc.Description = model.Description;
            item.Doc.Depreciation = model.DepreciationAmount;
            item.Doc.FloodLoss = model.FloodLoss;
            item.Doc.Quantity = model.Quantity;
            item.Doc.RepairCost = model.ReplacementCost;
            item.Doc.WindLoss = model.WindLoss;
            item.Doc.Age = model.Age;
            item.Doc.LossOrDamage = model.LossOrDamage;
            // ContentsItem raises no change notices of its own, so the row is removed and
            // reinserted at the same position to make the collection announce the new values.
            WorkSheetItems.RemoveAt(itemIndex);
            WorkSheetItems.Insert(itemIndex, item);
        }

        public override void SaveMergeDocsList()
        {
            // Merge lists are persisted only for projects where IsProjFemaFlood holds; otherwise
            // the call does nothing.
            if (!IsProjFemaFlood())
            {
                return;
            }

            // Documents is serialized to one string and saved under the model's template name, the
            // same key InitializeMergeDocuments reads back.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        #region Private Methods

        public void QueryDeleteRows()
        {
            // Public entry into the same confirm-then-delete flow as the delete button.
            DeleteButtonClicked();
        }

        private void RenumberContentsItems()
        { 
            // Rewrites row numbers to 1..Count; removing and reinserting each row at its own index
            // is what makes the display pick up the new Index, e.g. rows 1, 3, 4 left after a
            // delete become 1, 2, 3.
            for (int i = 0; i < WorkSheetItems.Count; i++)
            {
                var item = WorkSheetItems[i];
                item.Index = i + 1;
                WorkSheetItems.RemoveAt(i);
                WorkSheetItems.Insert(i, item);
            }
        }

        /// <summary>
        /// Callback for when the add/edit dialog closes.
        /// </summary>
        /// <param name="model">The model</param>
        private void AddContentsWorksheetClosed([NotNull]AddContentsWorksheetModel model)
        {
            // Totals are announced once the dialog has closed, after an add or an edit; the
            // handler is then detached and the dialog presenter dropped, as each click creates a
            // new one.
            NotifyTotalsChanged();
            _addPresenter.WindowClosedEvent -= AddContentsWorksheetClosed;
            _addPresenter = null;
        }

        private void NotifyTotalsChanged()
        {
            // The names passed must match the total properties exactly, since they tell the view
            // which values to re-read.
            OnChange("ReplaceCostTotal");
            OnChange("LossDamageTotal");
            OnChange("DepreciationTotal");
            OnChange("FloodTotal");
            OnChange("WindTotal");
        }

        /// <summary>
        /// Responds to when the add button has been clicked.
        /// </summary>
        private void AddButtonClicked()
        {
            // Establishes the AddContentsWorksheetModel. //
            AddContentsWorksheetModel newModel = new AddContentsWorksheetModel { Edit = false };

            // Creates the AddContentsWorksheetPresenter. //
            _addPresenter = new AddContentsWorksheetPresenter(newModel, this);
            // The close handler recomputes totals and releases _addPresenter.
            _addPresenter.WindowClosedEvent += AddContentsWorksheetClosed;

            // Tells the display to show the AddContentsWorksheetPresenter. //
            SysAction.RunAction(ShowAddEditContentWorksheet, _addPresenter);
        }

        private void EditButtonClicked()
        {
            // Nothing to edit with no selection; with several rows selected only the first would
            // be used, though the edit button is enabled only for exactly one.
            if (_selectedContents.Count == 0)
            {
                return;
            }

            var toEdit = _selectedContents[0];
            // The dialog model is filled from the selected row so the user starts from its current
            // values; Edit = true makes EditContentsWorksheetDoc apply the result to that row.
            AddContentsWorksheetModel newModel = new AddContentsWorksheetModel
                {
                    Edit = true,
                    Age = toEdit.Age,
                    DepreciationAmount = toEdit.Depreciation,
                    Description = toEdit.Description,
                    FloodLoss = toEdit.FloodLoss,
                    LossOrDamage = toEdit.LossOrDamage,
                    Quantity = toEdit.Quantity,
                    ReplacementCost = toEdit.RepairCost,
                    WindLoss = toEdit.WindLoss
                };


            // Creates the AddContentsWorksheetPresenter. //
            _addPresenter = new AddContentsWorksheetPresenter(newModel, this);

            // Subscribes to the window closing event. //
            _addPresenter.WindowClosedEvent += AddContentsWorksheetClosed;

            // Tells the display to show the AddContentsWorksheetPresenter. //
            SysAction.RunAction(ShowAddEditContentWorksheet, _addPresenter);
        }

        /// <summary>
        /// Responds to when the delete button has been clicked.
        /// </summary>
        private void DeleteButtonClicked()
        {
            // One selected row gives a prompt naming its description; any other count gives a
            // prompt stating the number of rows.
            var messageBoxText = _selectedContents.Count == 1 ? 
                RS.XC_CM_CONTENTS_WKST_DEL_CONFIRM(_selectedContents[0].Description) : 
                RS.XC_CM_CONTENTS_WKST_DEL_MULT_CONFIRM(_selectedContents.Count);

            // Rows are removed only when the callback reports Yes; every other result leaves the
            // worksheet unchanged.
            ShowYesNo(messageBoxText, (result, messageModel) =>
            {
                // If the user selected no, allow the dialog to close without removing the selected items //
                switch (result)
                {
                    case Result.Yes:

                        RemoveSelectedItems();

                        break;
                }
            });
        }

        private void RemoveSelectedItems()
        {
            if (_selectedContents != null)
            {
                // The loop runs over a copy of the selection so it never enumerates
                // _selectedContents itself while rows are being removed.
                var itemsToDel = new List<ContentsItem>();
                itemsToDel.AddRange(_selectedContents);
                foreach (var item in itemsToDel)
                {
                    // Each row is removed from both the model document and the displayed list to
                    // keep the two parallel.
                    _model.ContentsWorksheetDoc.Items.Remove(item.Doc);
                    WorkSheetItems.Remove(item);
                }
                // Afterwards the selection is emptied, the remaining rows are renumbered from 1
                // and the totals are announced.
                _selectedContents.Clear();
                RenumberContentsItems();
                NotifyTotalsChanged();
            }
        }

        private double GetTotal(Total type)
        {
            // Sums one amount over all displayed rows; an empty worksheet gives 0.
            double total = 0;

            foreach (var item in WorkSheetItems)
            {
                switch (type)
                {
                    case Total.Depreciation:
                        total += item.Depreciation;
                        break;
                    case Total.Flood:
                        total += item.FloodLoss;
                        break;
                    case Total.LossDamage:
                        total += item.LossOrDamage;
                        break;
                    case Total.ReplaceCost:
                        total += item.RepairCost;
                        break;
                    case Total.Wind:
                        total += item.WindLoss;
                        break;
                }
            }

            return total;
        }

        /// <summary>
        /// Selects which amount GetTotal adds up.
        /// </summary>
        enum Total
        {
            ReplaceCost,
            LossDamage,
            Depreciation, 
            Flood,
            Wind
        }
        #endregion

        #region ContentsItem inner class

        /// <summary>
        /// Display row for one worksheet item: Index is the 1-based row number kept only here, not
        /// in the document, and every other property reads straight through to Doc, so changes made
        /// to Doc show on the next read.
        /// </summary>
        public class ContentsItem
        {
            public ContentsWksItemDoc Doc { get; set; }
            public int Index { get; set; }
            public string Description { get { return Doc.Description; } }
            public int Quantity { get { return Doc.Quantity; } }
            public int Age { get { return Doc.Age; } }
            public double RepairCost { get { return Doc.RepairCost; } }
            public double LossOrDamage { get { return Doc.LossOrDamage; } }
            public double Depreciation { get { return Doc.Depreciation; } }
            public double FloodLoss { get { return Doc.FloodLoss; } }
            public double WindLoss { get { return Doc.WindLoss; } }
        }

        #endregion
        #region MergeDocItem Support

        private void InitializeMergeDocuments()
        {
            // Only flood projects keep a saved, editable merge list; other projects get one fixed
            // unchecked entry and no change tracking.
            if (IsProjFemaFlood())
            {
                DocumentMergeListsDoc mergeLists = EstData.EstimateDoc.Setting.MergeLists;
                DocumentMergeListDoc mergeListDoc;
                // A list saved earlier under the template name is restored, with SaveMergeDocsList
                // passed to the factory, and then brought up to date with the current attachments,
                // templates and image count.
                if (mergeLists.GetByName(_model.Template, out mergeListDoc))
                {
                    // create Documents collection from List value of mergeListsDoc //
                    Documents = MergeDocumentItem.CreateCollectionFromString(mergeListDoc.List, SaveMergeDocsList);

                    // update has attachment or template docs if necessary
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // create initial set of merge documents //
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    // With no saved list, one checked entry is created whose description is the
                    // report description for Header in the translator's culture.
                    string culture = EstData.Xm8State.Translator.Culture;
                    Documents.Add(new MergeDocumentItem(
                        Report.GetReportDescription(culture, Header), // merge type //
                        _model.Template,    // name //
                        true,               // checked //
                        MergeDocumentItem.DocType.CLAIM_REPORTS)); // type //
                }

                OnChange(() => Documents);

                // Subscribed only in the flood case, so later adds and removes of entries can
                // persist the list through OnDocumentsChanged.
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                Documents = new ObservableCollection<MergeDocumentItem>
                                {
                                     new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                                };
            }
        }

        private void OnDocumentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // OldItems is null for an add, NewItems for a remove and both for a reset; each null
            // becomes an empty sequence, and ResetMDIHandlers then decides whether the list must
            // be saved.
            IEnumerable<MergeDocumentItem> oldItems = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            IEnumerable<MergeDocumentItem> newItems = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();
            if (ResetMDIHandlers( e.Action, oldItems, newItems, SaveMergeDocsList ))
            {
                SaveMergeDocsList();
            }
        }

        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
            {
                return;
            }

            // Only entries of the photographs type are touched; their description is rebuilt from
            // the estimate's current images.
            foreach (var mdi in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.EstimateDoc.Images);
            }
        }

        public override void Deinitialized()
        {
            // Detaches the handler added in InitializeMergeDocuments; for non-flood projects it
            // was never added, and removing it then has no effect.
            Documents.CollectionChanged -= OnDocumentsChanged;
        }
        #endregion
    }
}
