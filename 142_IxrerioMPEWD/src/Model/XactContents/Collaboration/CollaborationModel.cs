namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Core.Interface.ITables;
    using Core.MP.Model.UI.Extended;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;

    /// <summary>
    /// Model class to handles business and data functions relating to the contents collaboration process.
    /// </summary>
    public class CollaborationModel : CollaborationModelBase
    {
        /// <summary>
        /// Backing list of IDs for the items to be sent via collaboration.
        /// </summary>
        private readonly ICollection<int> _filteredItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollaborationModel"/> class.
        /// </summary>
        /// <param name="edpl">The current EDPL instance.</param>
        /// <param name="filteredItems">The filtered list of item IDs that will be contents collaboration requests.</param>
        public CollaborationModel([NotNull]EDPL edpl, ICollection<int> filteredItems)
        {
            _filteredItems = filteredItems;

            // Initialize must run before the editor models are built, because it assigns EDPL, and
            // the items query reads _filteredItems, which is set just above.
            Initialize(edpl);

            var state = edpl.ED.Xm8State;
            RtfEditorModel = new RtfEditorModel(state);
            NoteEditorModel = new RtfEditorModel(state);
        }

        /// <summary>
        ///  Gets the list of items for display within the Collab wizard
        /// </summary>
        public override ObservableCollection<CollaborationItemViewModel> ItemsList { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether the Insured Email display is visible within Collaboration.
        /// </summary>
        public override bool InsuredEmailVisible
        {
            get
            {
                return EDPL.ED.Xm8State.IsAvailable(AvailableEnum.BoolCollab_AditionalInfoInsuredEmailRecipient);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Adjuster Email display is visible within Collaboration.
        /// </summary>
        public override bool AdjusterEmailVisible
        {
            get
            {
                // The flag disables entry, so it is inverted: the field shows unless the option is
                // on.
                return !EDPL.ED.Xm8State.IsAvailable(AvailableEnum.BoolCollab_DisableAdjusterEmailEntry);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the additional information email rich text box is visible within Collaboration.
        /// </summary>
        public override bool EmailRtfVisible
        {
            get
            {
                return !EDPL.ED.Xm8State.IsAvailable(AvailableEnum.BoolCollab_DisbaleEmailMessageEntry);
            }
        }

        private void Initialize([NotNull] EDPL edpl)
        {
            EDPL = edpl;
            var estData = EDPL.ED;
            var hasProject = estData.HasCollabProject;
            var collabProject = hasProject ? estData.CollabProject : null;

            // A complete estimate always counts as a receipts request and never as an
            // additional-information request, even when a project exists.
            IsAdditionalInformationRequest = hasProject && !estData.IsCompleteStatus();
            IsReceiptsRequest = estData.IsCompleteStatus();
            GeneralNoteButtonText = RS.ADD_GENERAL_NOTE;
            EmailSectionVisible = !hasProject;
            // This reads IsAssignmentComplete as it stands at this point in Initialize, after
            // IsReceiptsRequest has been set.
            AdditionalInfoSectionVisible = !IsReceiptsRequest && !IsAssignmentComplete;
            ResendLinkVisible = hasProject;
            // Values already saved on the collaboration project win over the estimate's own
            // contacts. Without a project, or when it has no project info, the client's and claim
            // rep's addresses are used instead.
            InsuredEmail = hasProject && collabProject.HasProjectInfo ? collabProject.ProjectInfo.InsuredEmail : estData.Client.ContactMethods.Email.Address;
            AdjusterEmail = hasProject && collabProject.HasProjectInfo ? collabProject.ProjectInfo.ClaimRepDoc.Email : estData.Contacts.ClaimRep.ContactMethods.Email.Address;
            // With no project info this is false rather than a lookup, so a new request starts
            // with CC turned off.
            CCAdjuster = hasProject && collabProject.HasProjectInfo && collabProject.ProjectInfo.CCAdjuster;
            // A new request, or a project with no info, starts with an empty message body.
            EmailRtf = hasProject && collabProject.HasProjectInfo ? collabProject.ProjectInfo.EmailContent : string.Empty;
            ItemsList = new ObservableCollection<CollaborationItemViewModel>(GetItemsList());
        }

        [NotNull]
        private IEnumerable<CollaborationItemViewModel> GetItemsList()
        {
            var estData = EDPL.ED;

            // Only pairs whose RefItemID is in the filtered ID set and that count as contents
            // items are listed. An empty filter yields an empty list.
            return estData.GetAllItemPairs()
                          .Where(x => x != null && _filteredItems.Contains(x.TransferItem.RefItemID) && x.TransferItem.IsContentsItem(estData.Xm8State))
                          .Select(x => x == null ? null : new CollaborationItemViewModel
                          {
                              ID = x.TransferItem.RefItemID,
                              Number = x.TransferItem.LineNumber,
                              Room = x.Grouping.Desc,
                              RoomID = x.Grouping.ID,
                              Description = estData.Translator.ItemDescToDisplay(x.TransferItem.Cat, x.TransferItem.Sel, x.TransferItem.Desc),
                              ReportedCost = x.TransferItem.ReportedCost,
                              Qty = x.TransferItem.Qty,
                              Age = x.TransferItem.Age
                          });
        }

        /// <summary>
        /// Populates the all items list and then triggers the given action.
        /// </summary>
        /// <param name="onComplete">An optional action to call after this operation is complete.</param>
        public override void GetAllItemsListAsync(Action onComplete)
        {
            // The purchased-contents flag is cached before the list is rebuilt, because
            // IsContentsItem is evaluated against the same Xm8State. onComplete runs only from
            // inside that callback.
            TransferItemDoc.CacheHasPurchasedXactContents(
                EDPL.ED.Xm8State,
                () =>
                    {
                        GetAllItemsList();
                        SysAction.RunAction(onComplete);
                    });
        }

        private void GetAllItemsList()
        {
            var estData = EDPL.ED;

            // The existing collection is cleared and refilled rather than replaced, so bindings
            // keep the same ItemsList instance. Unlike GetItemsList, no ID filter is applied, so
            // every contents item is shown.
            ItemsList.Clear();
            estData.GetAllItemPairs()
                   .Where(x => x != null && x.TransferItem.IsContentsItem(estData.Xm8State))
                   .Select(x => x == null ? null : new CollaborationItemViewModel
                   {
                       ID = x.TransferItem.RefItemID,
                       Number = x.TransferItem.LineNumber,
                       Room = x.Grouping.Desc,
                       RoomID = x.Grouping.ID,
                       Description = estData.Translator.ItemDescToDisplay(x.TransferItem.Cat, x.TransferItem.Sel, x.TransferItem.Desc),
                       ReportedCost = x.TransferItem.ReportedCost,
                       Qty = x.TransferItem.Qty,
                       Age = x.TransferItem.Age
                   }).ForEach(collaborationItem => ItemsList.Add(collaborationItem));
        }

        /// <summary>
        /// Updates the collaboration document's insured email.
        /// </summary>
        public void Commit()
        {
            var estData = EDPL.ED;
            // With no collaboration project there is nothing to save, and the edited email is
            // dropped.
            if (!estData.HasCollabProject)
            {
                return;
            }

            var proj = estData.CollabProject;
            if (proj.HasProjectInfo)
            {
                // Only the insured email is written back. Adjuster email, CC and message text
                // edits are not saved here.
                proj.ProjectInfo.InsuredEmail = InsuredEmail;
            }
        }
    }
}
