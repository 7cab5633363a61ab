using Core.MP.Model.UI.Extended;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using System;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
    /// <summary>
    /// Shared state for the dialog that asks the insured for extra information or receipts.
    /// Subclasses supply the items and the visibility of each email field.
    /// </summary>
    public abstract class CollaborationModelBase : ICollaborationModel, IModel
    {
        #region Interface Implementation

        /// <summary>
        /// All items eligible to be sent to the insured and adjuster.
        /// </summary>
        public abstract ObservableCollection<CollaborationItemViewModel> ItemsList { get; protected set; }

        /// <summary>
        /// Gets a Boolean value indicating whether the assignment is complete based on the progress status and progress lock.
        /// </summary>
        public bool IsAssignmentComplete
        {
            get
            {
                // This reads through EDPL.ED.Info, so EDPL must be set before this property is
                // read.
                ProjectStatus status = EDPL.ED.Info.Status; //Gets the project status.
            //Tests whether the assignment is closed, canceled, ready for audit, or claim approved.
            return EDPL.ED.Info.ProgressLock || status == ProjectStatus.Canceled || status == ProjectStatus.Approved ||
                   status == ProjectStatus.Audited || status == ProjectStatus.Closed ||
                   status == ProjectStatus.ClaimApproved || status == ProjectStatus.Delivered;
            }
        }

        /// <summary>
        /// The EDPL linked to the view model.
        /// </summary>
        public EDPL EDPL { get; protected set; }

        /// <summary>
        /// Rich text editor model for the email message.
        /// </summary>
        public RtfEditorModel RtfEditorModel { get; protected set; }

        /// <summary>
        /// Rich text editor model for the general note.
        /// </summary>
        public RtfEditorModel NoteEditorModel { get; protected set; }

        /// <summary>
        /// True if the popup is to request additional information, false if it is to request repairs.
        /// </summary>
        public bool IsAdditionalInformationRequest { get; set; }

        /// <summary>
        /// True if the popup is to request receipts, false otherwise.
        /// </summary>
        public bool IsReceiptsRequest { get; set; }

        /// <summary>
        /// True to show the Email section, false to hide it.
        /// </summary>
        public bool EmailSectionVisible { get; set; }

        /// <summary>
        /// True to show the Additional Information Section, false to hide any details.
        /// </summary>
        public bool AdditionalInfoSectionVisible { get; protected set; }

        /// <summary>
        /// Abstract, so each subclass decides whether the insured address is shown.
        /// </summary>
        public abstract bool InsuredEmailVisible { get; }

        public string InsuredEmail { get; set; }

        public string InsuredEmailLabel { get; set; }

        /// <summary>
        /// Abstract, so each subclass decides whether the adjuster address is shown.
        /// </summary>
        public abstract bool AdjusterEmailVisible { get; }

        public string AdjusterEmail { get; set; }

        public string AdjusterEmailLabel { get; set; }

        /// <summary>
        /// Is Adjuster to be copied on email
        /// </summary>
        public bool CCAdjuster { get; set; }

        public string CCAdjusterLabel { get; set; }

        /// <summary>
        /// Abstract, so each subclass decides whether the email body is shown.
        /// </summary>
        public abstract bool EmailRtfVisible { get; }

        /// <summary>
        /// The RTF to be displayed in the Email subsection.
        /// </summary>
        public string EmailRtf { get; set; }

        /// <summary>
        /// The text for the header of the Email section.
        /// </summary>
        public string EmailRtfHeader { get; set; }

        public string MessageHeader { get; set; }

        public string MessageText { get; set; }

        /// <summary>
        /// True to show the "resend" link, false otherwise.
        /// </summary>
        public bool ResendLinkVisible { get; set; }

        /// <summary>
        /// Text for import all items link.
        /// </summary>
        public string ImportAllItemsLinkText { get; set; }

        /// <summary>
        /// The text on the General Note button.
        /// </summary>
        public string GeneralNoteButtonText { get; set; }

        public string GeneralNote { get; set; }

        public ICollaborationNoteViewModel CurrentNoteItem { get; set; }

        /// <summary>
        /// True to show the note overlay, false to hide it.
        /// </summary>
        public bool ShowNoteOverlay { get; set; }

        /// <summary>
        /// Text for the Preview button.
        /// </summary>
        public string PreviewButtonText { get; set; }

        /// <summary>
        /// Text for the Send button.
        /// </summary>
        public string SendButtonText { get; set; }

        /// <summary>
        /// Text for the Cancel button.
        /// </summary>
        public string CancelButtonText { get; set; }

        /// <summary>
        /// Whether anything has been sent.
        /// </summary>
        public bool Sent { get; set; }

        /// <summary>
        /// Whether the dialog has been closed
        /// </summary>
        public bool Closed { get; set; }

        /// <summary>
        /// Implementations load ItemsList and then call onComplete.
        /// </summary>
        public abstract void GetAllItemsListAsync(Action onComplete);

        #endregion
    }
}
