/*
 * Shows a dialog where the user picks one of six fixed document categories, sees the documents the
 * model holds for that category, and hands the chosen ones to a callback supplied by the caller.
 * InitializeLists must run first. It loads used documents, then available documents, through
 * chained model callbacks, and only after both have finished does it select the attached-documents
 * category. Every assignment to SelectedType writes the model and points AvailDocs at the model's
 * collection for that label. When the new list holds exactly one document, SelectOnlyDoc fires.
 * Documents passed on through AddDocuments are then removed from the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AddMergeDocumentsPresenter : PresenterDialog<AddMergeDocumentsModel>
    {
        /// <summary>
        /// These labels serve both as display text in DocTypes and as the keys compared in
        /// LoadAvailableDocs and GetSelectedDocType, so renaming one changes both the display and
        /// the matching.
        /// </summary>
        const String ATTACHED_DOCS = "Attached Documents";
        const String CLAIM_REPORTS = "Claim Reports";
        const String EST_REPORTS = "Estimate Reports";
        const String PHOTOGRAPHS = "Photographs";
        const String TEMPLATE_DOCS = "Template Documents";
        const String SKETCH = "Sketch";
        /// <summary>
        /// Set by the caller. It receives the filtered selection in AddSelectedDocuments; when it
        /// is null, the selected items are only removed.
        /// </summary>
        public Action<IList<MergeDocumentItem>> AddDocuments { get; set; }
        /// <summary>
        /// Raised after a category loads with exactly one document. It is optional, and nothing
        /// happens when it is null.
        /// </summary>
        public Action SelectOnlyDoc;

        #region Constructor
        
        public AddMergeDocumentsPresenter(AddMergeDocumentsModel model) : base(model)
        {
            // The order here is the display order, with Sketch placed before Template Documents.
            DocTypes = new ObservableCollection<String>
            {
                ATTACHED_DOCS,
                CLAIM_REPORTS,
                EST_REPORTS,
                PHOTOGRAPHS,
                SKETCH,
                TEMPLATE_DOCS
            };          
        }

        public override void Initialized()
        {
        }
        #endregion

        public ObservableCollection<String> DocTypes { get; private set; }
        /// <summary>
        /// Holds a reference to one of the model's collections, not a copy, and stays null until
        /// SelectedType is first assigned.
        /// </summary>
        public ObservableCollection<MergeDocumentItem> AvailDocs { get; private set; }    
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        public String SelectedType
        {
            get { return _model.SelectedType; }
            set
            {
                _model.SelectedType = value;
                OnChange(() => SelectedType);
                // Every assignment reloads AvailDocs, even when the same label is set again.
                LoadAvailableDocs();
            }
        }

        public void AddSelectedDocuments(IList items)
        {
            // OfType skips nulls and foreign objects, and ToList snapshots the selection so the
            // removal loop below does not enumerate a source that may shrink.
            var list = items.OfType<MergeDocumentItem>().ToList();
            // The delegate is copied to a local so the null check and the call use the same value.
            var delegates = AddDocuments;
            if (delegates != null)
            {
                delegates(list);
            }
            // Removal happens after the callback, so the callback sees every selected item.
            foreach (var mDocItem in list)
            {
                RemoveItem(mDocItem);
            }
        }

        public void InitializeLists()
        {
            IsBusy = true;
            // The nested callbacks fix the order: used documents, then available documents, then
            // the category selection. IsBusy stays true until the innermost callback runs.
            _model.LoadUsedDocuments(() =>
                _model.LoadAvailableDocuments(() =>
                {
                    // Assigning the property triggers LoadAvailableDocs through its setter.
                    SelectedType = ATTACHED_DOCS;
                    IsBusy = false;
                }));
        }

        #region Handling Available Docs to Display
        private void LoadAvailableDocs()
        {
            if (SelectedType.Equals(ATTACHED_DOCS))
            {
                AvailDocs = _model.AvailAttachDocs;
            }
            else if (SelectedType.Equals(CLAIM_REPORTS))
            {
                AvailDocs = _model.AvailClaimReports;
            }
            else if (SelectedType.Equals(EST_REPORTS))
            {
                AvailDocs = _model.AvailEstReports;
            }
            else if (SelectedType.Equals(PHOTOGRAPHS))
            {
                AvailDocs = _model.AvailPhotoDocs;
            }
            else if (SelectedType.Equals(TEMPLATE_DOCS))
            {
                AvailDocs = _model.AvailTemplateDocs;
            }
            else if (SelectedType.Equals(SKETCH))
            {
                AvailDocs = _model.AvailSketchDocs;
            }
            else
            {
                // Any unrecognised label empties the collection that is currently assigned instead
                // of swapping it.
                AvailDocs.Clear();
            }

            OnChange(() => AvailDocs);

            // The single-document check runs after the change notice, so the view already shows
            // the new list when SelectOnlyDoc fires.
            if(AvailDocs.Count == 1)
            {
                if(this.SelectOnlyDoc != null)
                {
                    this.SelectOnlyDoc();
                }
            }
        }
        #endregion

        public void RemoveItem(MergeDocumentItem item)
        {
            _model.RemoveItem(item);
        }

        /// <summary>
        /// Asks the model to rebuild the current category. AvailDocs is not reassigned; only a
        /// change notice is raised.
        /// </summary>
        public void ResetAvailDocs()
        {
            IsBusy = true;
            _model.ResetAvailDocs(GetSelectedDocType());
            OnChange(() => AvailDocs);
            IsBusy = false;
        }

        /// <summary>
        /// Maps the selected label to its DocType. Any label that fails the first five tests,
        /// Sketch included, yields SKETCH.
        /// </summary>
        private MergeDocumentItem.DocType GetSelectedDocType()
        {
            if (SelectedType.Equals(ATTACHED_DOCS))
            {
                return MergeDocumentItem.DocType.ATTACHED_DOCUMENTS;
            }
            if (SelectedType.Equals(CLAIM_REPORTS))
            {
                return MergeDocumentItem.DocType.CLAIM_REPORTS;
            }
            if (SelectedType.Equals(EST_REPORTS))
            {
                return MergeDocumentItem.DocType.ESTIMATE_REPORTS;
            }
            if (SelectedType.Equals(PHOTOGRAPHS))
            {
                return MergeDocumentItem.DocType.PHOTOGRAPHS;
            }
            if (SelectedType.Equals(TEMPLATE_DOCS))
            {
                return MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS;
            }
            return MergeDocumentItem.DocType.SKETCH;
        }
    }
}
