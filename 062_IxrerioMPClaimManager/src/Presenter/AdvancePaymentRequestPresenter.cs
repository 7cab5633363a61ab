/*
 * Presents the flood advance payment request form. For FEMA flood projects, it loads the merge
 * document list stored under the model's template name in the estimate settings, falling back to
 * one default item, and saves the list whenever the collection or its items change. Other projects
 * get a fixed single claim-report item and skip both saving and photo descriptions. The request
 * text combines the reference contact name with the building-plus-contents advance payment total,
 * formatted as currency.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AdvancePaymentRequestPresenter : ClaimManagerPresenter<AdvancePaymentRequestModel, FloodFlag>
    {
        public AdvancePaymentRequestPresenter(AdvancePaymentRequestModel model) : base(model)
        {
			// initialize Merge Doc collection and handle event for new docs
            InitializeMergeDocuments();
        }

        #region MergeDocuments

        private void InitializeMergeDocuments()
        {
            if(IsProjFemaFlood())
            {
                DocumentMergeListsDoc mergeListDoc = EstData.Setting.MergeLists;
                DocumentMergeListDoc dmlDoc;
                // GetByName returns false when no list is stored under this template name, which
                // leads to the default item.
                if(mergeListDoc.GetByName(_model.Template, out dmlDoc))
                {
                    // SaveMergeDocsList is passed so that changes to individual items also trigger
                    // a save.
                    Documents = MergeDocumentItem.CreateCollectionFromString(dmlDoc.List, SaveMergeDocsList);
                    // After a stored list loads, attached and template entries and photo
                    // descriptions are brought up to date with the current estimate.
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    Documents =new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>
                                   {
                                       new MergeDocumentItem(AdvancePaymentRequestLabel, _model.Template, true, false, false,
                                                             MergeDocumentItem.DocType.CLAIM_REPORTS)
                                   };
                }
                OnChange(() => Documents);
                // Subscribed only in the flood branch. Removing a handler that was never added is
                // a no-op for .NET events, so Deinitialized can always unsubscribe.
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>
                                {new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)};
            }
        }

        public override void Deinitialized()
        {
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        /// <summary>
        /// Only flood projects persist their list. It is stored as a string under the template
        /// name.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            if(!IsProjFemaFlood())
            {
                return;
            }
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        public override void UpdateImageCountIfNecessary()
        {
            if(!IsProjFemaFlood())
            {
                return;
            }
            // Photo item descriptions are regenerated from the estimate's current image set every
            // time this runs.
            foreach(MergeDocumentItem mdi in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }                
        }

        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null OldItems or NewItems, which some actions such as Reset produce, are replaced by
            // empty lists so ResetMDIHandlers always receives sequences.
            var oldItems = e.OldItems == null ? new System.Collections.Generic.List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newItems = e.NewItems == null ? new System.Collections.Generic.List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();
            // Saves only when ResetMDIHandlers reports that the change should be persisted.
            if (ResetMDIHandlers(e.Action, oldItems, newItems, SaveMergeDocsList))
            {
                SaveMergeDocsList();
            }
        }
        #endregion

        #region Properties
        public override FloodFlag Type
        {
            get { return FloodFlag.AdvancePaymentRequest; }
        }

        private string ReferenceName
        {
            get
            {
                string refName = EstData.Contacts.Reference.Name;
                // An empty or null name becomes a blank underscore line for the reader to fill in.
                return !string.IsNullOrEmpty(refName) ? refName : "____________";
            }
        }

        public string AdvancePaymentRequestLabel
        {
            get { return RS.ADVANCE_PAYMENT_REQUEST_REPORT; }
        }

        public string AdvancePaymentRequestText
        {
            get
            {
                return string.Format(RS.ADVANCE_PAYMENT_REQUEST_TEXT(ReferenceName, FloodInsAdvancePaymentTotal));
            }
        }

        private string FloodInsAdvancePaymentTotal
        {
            get
            {
                // Building and contents advances are added before formatting. For example, 1000 +
                // 250.5 gives 1250.5, which "C" renders in the current culture, such as $1,250.50
                // under en-US.
                return (EstData.ClaimInfo.PreliminaryRpt.AdvancePayment.Building +
                        EstData.ClaimInfo.PreliminaryRpt.AdvancePayment.Contents).ToString("C");
            }
        }
        #endregion
    }
}
