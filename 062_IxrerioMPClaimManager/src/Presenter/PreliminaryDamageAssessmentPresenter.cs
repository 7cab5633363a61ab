/*
 * Backs a preliminary damage assessment form. The first insured's name, policy, address,
 * valuations, carrier, adjuster and date of loss are read from the estimate data. The FICO number,
 * first repair cost and every second and third insured field read and write straight through to
 * the model's assessment document. The constructor derives the per-field editability flags from
 * the estimate's read-only status, then builds the merge document list. For FEMA flood projects
 * that list is loaded from or defaulted into settings, and later collection changes are saved
 * back. Deinitialized removes the collection handler attached during initialization.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Core.MP;
using Core.Data;
using Core.Data.Res;
using Core.Rpt.Res;
using Core.Rpt.Data;
using Core.Sys;
using Core.Busi.XactNet;
using Core.Interface.ITables;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;

using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Identifies itself to the base presenter as the preliminary damage report flag through Type,
    /// and binds to a PreliminaryDamageAssessmentModel.
    /// </summary>
    public class PreliminaryDamageAssessmentPresenter : ClaimManagerPresenter<PreliminaryDamageAssessmentModel, FloodFlag>
    {
        #region Properties

        [CanBeNull]
        public string InsuranceCompany
        {
            get { return _model.EstData.Contacts.Reference.Name; }
        }

        [CanBeNull]
        public string Adjuster
        {
            get { return _model.EstData.Contacts.ClaimRep.Name; }
        }

        [CanBeNull]
        public string DateOfLoss
        {
            get
            {
                // A default DateTime has zero ticks, so an unset date of loss shows as blank
                // instead of being formatted as the minimum date.
                if (_model.EstData.Adm.DateOfLoss.Ticks <= 0L)
                {
                    return string.Empty;
                }
                return _model.EstData.Adm.DateOfLoss.ToShortDateString();
            }
        }

        [CanBeNull]
        public string FICO
        {
            // Writes go straight to the assessment document; the 15-character limit in
            // FICONumMaxTxtLen is only exposed for the view and is not enforced here.
            get { return _model.AssessmentDoc.FICONumber; }
            set { _model.AssessmentDoc.FICONumber = value; }
        }

        [CanBeNull]
        public string FirstInsured
        {
            get { return _model.EstData.Client.Name; }
        }

        [CanBeNull]
        public string FirstPolicyNo
        {
            get { return _model.EstData.Adm.CoverageLossInfo.Policy; }
        }

        [CanBeNull]
        public string FirstStreet
        {
            get
            {
                string street, csz;
                // FirstStreet and FirstCSZ each run their own lookup of the property address, so
                // reading both performs the lookup twice.
                GetAddress(_model.EstData.Client.Addresses, RS.XC_CM_PROPERTY, out street, out csz);
                return street;
            }
        }

        [CanBeNull]
        public string FirstCSZ
        {
            get
            {
                string street, csz;
                GetAddress(_model.EstData.Client.Addresses, RS.XC_CM_PROPERTY, out street, out csz);
                return csz;
            }
        }

        /// <summary>
        /// The only editable value for the first insured; its RCV and ACV are computed from
        /// coverages and returned as text.
        /// </summary>
        public double FirstPRC
        {
            get { return _model.AssessmentDoc.RepairCost1st; }
            set { _model.AssessmentDoc.RepairCost1st = value; }
        }

        [CanBeNull]
        public string FirstRCV
        {
            get
            {
                // Formatted as currency with two decimals in the current culture, e.g. 1234.5
                // becomes "$1,234.50" under en-US.
                double rcv = _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCVValuation();
                return string.Format("{0:C2}", rcv);
            }
        }

        [CanBeNull]
        public string FirstACV
        {
            get
            {
                double acv = _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation();
                return string.Format("{0:C2}", acv);
            }
        }

        /// <summary>
        /// Second and third insured data has no source in the estimate and exists only as free text
        /// and numbers on the assessment document.
        /// </summary>
        [CanBeNull]
        public string SecondInsured
        {
            get { return _model.AssessmentDoc.Insured2nd; }
            set { _model.AssessmentDoc.Insured2nd = value; }
        }

        [CanBeNull]
        public string SecondPolicyNo
        {
            get { return _model.AssessmentDoc.PolicyNo2nd; }
            set { _model.AssessmentDoc.PolicyNo2nd = value; }
        }

        [CanBeNull]
        public string SecondStreet
        {
            get { return _model.AssessmentDoc.Street2nd; }
            set { _model.AssessmentDoc.Street2nd = value; }
        }

        [CanBeNull]
        public string SecondCSZ
        {
            get { return _model.AssessmentDoc.CityStZip2nd; }
            set { _model.AssessmentDoc.CityStZip2nd = value; }
        }

        public double SecondPRC
        {
            get { return _model.AssessmentDoc.RepairCost2nd; }
            set { _model.AssessmentDoc.RepairCost2nd = value; }
        }

        /// <summary>
        /// Unlike FirstRCV, the second and third valuations are raw doubles that the user edits.
        /// </summary>
        public double SecondRCV
        {
            get { return _model.AssessmentDoc.RCV2nd; }
            set { _model.AssessmentDoc.RCV2nd = value; }
        }

        public double SecondACV
        {
            get { return _model.AssessmentDoc.ACV2nd; }
            set { _model.AssessmentDoc.ACV2nd = value; }
        }

        [CanBeNull]
        public string ThirdInsured
        {
            get { return _model.AssessmentDoc.Insured3rd; }
            set { _model.AssessmentDoc.Insured3rd = value; }
        }

        [CanBeNull]
        public string ThirdPolicyNo
        {
            get { return _model.AssessmentDoc.PolicyNo3rd; }
            set { _model.AssessmentDoc.PolicyNo3rd = value; }
        }

        [CanBeNull]
        public string ThirdStreet
        {
            get { return _model.AssessmentDoc.Street3rd; }
            set { _model.AssessmentDoc.Street3rd = value; }
        }

        [CanBeNull]
        public string ThirdCSZ
        {
            get { return _model.AssessmentDoc.CityStZip3rd; }
            set { _model.AssessmentDoc.CityStZip3rd = value; }
        }

        public double ThirdPRC
        {
            get { return _model.AssessmentDoc.RepairCost3rd; }
            set { _model.AssessmentDoc.RepairCost3rd = value; }
        }

        public double ThirdRCV
        {
            get { return _model.AssessmentDoc.RCV3rd; }
            set { _model.AssessmentDoc.RCV3rd = value; }
        }

        public double ThirdACV
        {
            get { return _model.AssessmentDoc.ACV3rd; }
            set { _model.AssessmentDoc.ACV3rd = value; }
        }

        /// <summary>
        /// Plain auto-properties without change notification; SetReadOnlyInternal sets them so that
        /// every ReadOnly flag equals the read-only state and every Enabled flag is its inverse.
        /// </summary>
        public bool FICOReadOnly { get; set; }
        public bool FirstPRCEnabled { get; set; }

        public bool SecondInsuredReadOnly { get; set; }
        public bool SecondPolicyNoReadOnly { get; set; }
        public bool SecondStreetReadOnly { get; set; }
        public bool SecondCSZReadOnly { get; set; }
        public bool SecondPRCEnabled { get; set; }
        public bool SecondRCVEnabled { get; set; }
        public bool SecondACVEnabled { get; set; }

        public bool ThirdInsuredReadOnly { get; set; }
        public bool ThirdPolicyNoReadOnly { get; set; }
        public bool ThirdStreetReadOnly { get; set; }
        public bool ThirdCSZReadOnly { get; set; }
        public bool ThirdPRCEnabled { get; set; }
        public bool ThirdRCVEnabled { get; set; }
        public bool ThirdACVEnabled { get; set; }

        /// <summary>
        /// Fixed input lengths the view can bind to for its text boxes.
        /// </summary>
        public int FICONumMaxTxtLen
        {
            get { return 15; }
        }

        public int InsuredTxtMaxLen
        {
            get { return 85; }
        }

        public int PolicyNumTxtMaxLen
        {
            get { return 30; }
        }

        public int PropertyAddressTxtMaxLen
        {
            get { return 60; }
        }

        public int CSZTxtMaxLen
        {
            get { return 60; }
        }

        public override FloodFlag Type
        {
            get { return FloodFlag.PreliminaryDamageReport; }
        }

        #endregion

        #region Constructor

        public PreliminaryDamageAssessmentPresenter([NotNull] PreliminaryDamageAssessmentModel model)
            : base(model)
        {
            // Header must be set before InitializeMergeDocuments, which uses it as the description
            // of the main report item.
            Header = RS.PRELIMINARY_DAMAGE_ASSESSMENT;
            // Applies the estimate's own read-only status at construction; later calls to
            // SetReadOnly override it.
            SetReadOnlyInternal(_model.EstData.IsReadOnlyStatus());
            HasTemplate = true;
            IsIncludeNFIPHeaderSelectionVisible = true;
            InitializeMergeDocuments();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the merge documents.
        /// </summary>
        private void InitializeMergeDocuments()
        {
            // Only FEMA flood projects get a persisted, editable merge list; every other project
            // gets one fixed report item.
            if (IsProjFemaFlood())
            {
                DocumentMergeListsDoc docMergeListsDoc = EstData.Setting.MergeLists;
                DocumentMergeListDoc docMergeListDoc;
                bool wasFound;
				
				// The saved merge list is keyed by the model's template name.
				wasFound = docMergeListsDoc.GetByName(_model.Template, out docMergeListDoc);
				
                if (wasFound)
                {
                    // Each item created from the stored string gets SaveMergeDocsList as its
                    // callback, so edits to an item can persist the list.
                    Documents = MergeDocumentItem.CreateCollectionFromString(docMergeListDoc.List, this.SaveMergeDocsList);
                    // After loading, attached template documents and the photo item description
                    // are refreshed to match the current estimate.
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>();
                    string culture = EstData.Xm8State.Translator.Culture;
                    // Builds a fresh list holding just the main report, described in the
                    // translator's culture.
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, this.Header), _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS)); // Decided the main report cannot be moved or removed.
                }
                // Notifies the view that Documents was replaced, then attaches the change handler
                // so the list built above does not trigger a save.
                OnChange(() => Documents);
                Documents.CollectionChanged += this.OnDocumentsChanged;
            }
            else
            {
                // No change handler is attached here, and SaveMergeDocsList returns early for
                // these projects, so edits to this list are never stored.
                Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>() { 
                    new MergeDocumentItem(this.Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) 
                };
            }
        }

        private void GetAddress(AddressesDoc addresses, string type, out string street, out string csz)
        {
            // Both outputs start empty so callers get blanks when no address of the requested type
            // exists.
            street = "";
            csz = "";
            AddressDoc addr;
            if (addresses.Get(type, out addr))
            {
                bool isEmptyAddr = IsAddressEmpty(addr);
                street = isEmptyAddr ? "" : addr.Street;
                string city = isEmptyAddr ? "" : addr.City;
                string state = isEmptyAddr ? "" : addr.State;
                string postal = isEmptyAddr ? "" : addr.Postal;
                // A populated address gives e.g. "Denver, CO 80202"; an address judged empty still
                // gives the separators, a comma followed by two spaces.
                csz = string.Format("{0}, {1} {2}", city, state, postal);
            }
        }

        /// <summary>
        /// Sets the view SetReadOnly property to the value passes as parameter, and sets each view SetReadOnly to true or false depending on the isReadOnly value passed as parameter.
        /// </summary>
        /// <param name="isReadOnly">The value.</param>
        private void SetReadOnlyInternal(bool isReadOnly)
        {
            // Text fields are driven by ReadOnly flags, while numeric fields are driven by Enabled
            // flags, so the latter take the inverse.
            FICOReadOnly = isReadOnly;

            FirstPRCEnabled = !isReadOnly;


            SecondInsuredReadOnly = isReadOnly;
            SecondPolicyNoReadOnly = isReadOnly;
            SecondStreetReadOnly = isReadOnly;
            SecondCSZReadOnly = isReadOnly;
            SecondPRCEnabled = !isReadOnly;
            SecondRCVEnabled = !isReadOnly;
            SecondACVEnabled = !isReadOnly;

            ThirdInsuredReadOnly = isReadOnly;
            ThirdPolicyNoReadOnly = isReadOnly;
            ThirdStreetReadOnly = isReadOnly;
            ThirdCSZReadOnly = isReadOnly;
            ThirdPRCEnabled = !isReadOnly;
            ThirdRCVEnabled = !isReadOnly;
            ThirdACVEnabled = !isReadOnly;
        }

        #endregion

        #region View exposed methods

        public override void SetReadOnly(bool isReadOnly)
        {
            // The base state is updated before the per-field flags so both stay in step for the
            // view.
            base.SetReadOnly(isReadOnly);
            SetReadOnlyInternal(isReadOnly);
        }

        public override void SaveMergeDocsList()
        {
            if (!IsProjFemaFlood()) return;
            // Serializes the current collection and stores it under the template name, the same
            // key InitializeMergeDocuments reads.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        /// <summary>
        /// Called when Documents changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnDocumentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Some actions leave OldItems or NewItems null (an add has no old items, a reset has
            // neither), so null is replaced by an empty sequence.
            IEnumerable<MergeDocumentItem> oldItems = (e.OldItems == null) ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            IEnumerable<MergeDocumentItem> newItems = (e.NewItems == null) ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();
            // Detaches or attaches item handlers as the action requires and reports whether the
            // list actually changed.
            bool changed = ResetMDIHandlers(e.Action, oldItems, newItems, this.SaveMergeDocsList);

            if (changed)
            {
                SaveMergeDocsList(); // since it changed need to save changes back
            }
        }

        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood()) return;

            // Only photograph items are touched; their description is recomputed from the
            // estimate's current images.
            foreach (MergeDocumentItem mdi in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }
        }
        #endregion

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public override void Deinitialized()
        {
            // Detaches the handler so further collection changes no longer save the list; for
            // non-FEMA projects none was attached and the removal has no effect.
            Documents.CollectionChanged -= this.OnDocumentsChanged;
        }
    }
}
