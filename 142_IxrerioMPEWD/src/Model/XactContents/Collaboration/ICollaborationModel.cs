/*
 * Contract for a collaboration request model built on IModel. It exposes the EDPL, the item view
 * models, two RtfEditorModel editors, request kind flags, insured and adjuster email fields with
 * their labels, message and note texts, button captions, and sent and closed flags. Most members
 * have setters as well as getters.
 */
using System;
using Core.MP.Model.UI.Extended;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
	public interface ICollaborationModel : IModel
	{
		/// <summary>
		/// EDPL and ItemsList are the only members marked NotNull.
		/// </summary>
		[NotNull]
		EDPL EDPL { get; }

		[NotNull]
		ObservableCollection<CollaborationItemViewModel> ItemsList { get; }

		RtfEditorModel RtfEditorModel { get; }
		
		RtfEditorModel NoteEditorModel { get; }
		
		bool IsAdditionalInformationRequest { get; set; }
		
		bool IsReceiptsRequest { get; set; }
		
		bool EmailSectionVisible { get; set; }
		
		/// <summary>
		/// This flag, the other Visible flags below and IsAssignmentComplete have getters only, so
		/// a view can read them but not assign them.
		/// </summary>
		bool AdditionalInfoSectionVisible { get; }
		
		string InsuredEmail { get; set; }

		string InsuredEmailLabel { get; set; }

		bool InsuredEmailVisible { get; }
		
		string AdjusterEmail { get; set; }

		string AdjusterEmailLabel { get; set; }

		bool AdjusterEmailVisible { get; }

		bool CCAdjuster { get; set; }

		string CCAdjusterLabel { get; set; }

		string EmailRtf { get; set; }

		string EmailRtfHeader { get; set; }

		bool EmailRtfVisible { get; }

		string MessageHeader { get; set; }

		string MessageText { get; set; }

		bool ResendLinkVisible { get; set; }

		string ImportAllItemsLinkText { get; set; }

		string GeneralNoteButtonText { get; set; }

		string GeneralNote { get; set; }

		ICollaborationNoteViewModel CurrentNoteItem { get; set; }

		bool ShowNoteOverlay { get; set; }

		string PreviewButtonText { get; set; }

		string SendButtonText { get; set; }

		string CancelButtonText { get; set; }

		bool Sent { get; set; }

		bool Closed { get; set; }

		bool IsAssignmentComplete { get; }

		/// <summary>
		/// The only method; it returns nothing and reports completion only through onComplete,
		/// which takes no arguments.
		/// </summary>
		void GetAllItemsListAsync(Action onComplete);
	}
}
