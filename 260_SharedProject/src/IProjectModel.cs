/*
 * Defines the central project contract, which loads or creates an estimate and then exposes its
 * data, keys and a sub-model for each section. Flags such as ShouldShowCDM or
 * IsFieldEstimateAvailable report which optional sections and features are enabled. It also
 * exposes attachment folders and caches, the sketch workspace and the sketch operations, and it
 * inherits saving from IEstimateSaver.
 */
using System.Threading.Tasks;
using Shared.Caching;
using Shared.Data;
using Shared.Project.ItemEntry;
using Shared.Project.Personnel;
using Shared.Project.Documents;
using Sketch.CoreInterface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;
using Shared.Project.Macros;
using Shared.Project.Naviagtion;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using Sketch.UI.Logic;

namespace Shared.Project
{
	public interface IProjectModel : IEstimateSaver
	{
		EstData EstimateData { get; }
		EDPL EDPL { get; }
		EstimateKeyPlus EstKey { get; }
		bool ShouldShowForms { get; }
		bool ShouldShowAddons { get; }
		bool ShouldShowSketchDecks{ get; }
		bool ShouldShowCDM { get; }
		bool ShouldShowLaborMinimums { get; }
		bool ShouldShowBSC { get; }
		bool IsFieldEstimateAvailable { get; }
		bool IsAutoUploadFieldEstimatesAvailable { get; }
		bool IsAssignment { get; }
        bool IsXactContentsInstance { get; }

		/// <summary>
		/// Gets if sketch plugin has been loaded on this estimate.
		/// </summary>
		bool IsSketchLoaded { get; }

		/// <summary>
		/// Gets the first group at which the list view of the sketch UI control should display.
		/// </summary>
		int ListViewStartingGroupId { get; }

		/// <summary>
		/// Only profileCode is required. Code and typeOfLossData default to null, and projectType
		/// defaults to the enum's zero value.
		/// </summary>
		bool CreateEstimate(string profileCode, string code = null, ProjectType projectType = default(ProjectType), LossTypeData typeOfLossData = null);

		/// <summary>
		/// Loads by key asynchronously, and both extra checks stay off unless a caller passes true;
		/// LoadEstimate instead takes the whole project as bytes.
		/// </summary>
		Task<bool> LoadEstimateAsync(EstimateKeyPlus estKey, bool checkImages = false, bool generateMILCatCache = false);

		bool LoadEstimate(byte[] projectBytes);
		void VerifySketchDocsAreInGrouping (bool isListView);

		IAdminInfoModel AdminInfo { get; }
		ItemModelFactory ItemModelFactory { get; }
		DatesModel Dates { get; }
		PersonnelModel Personnel { get; }
		LossInformationModel LossInfo { get; }
		CoverageLossModel Coverage { get; }
		PricingModel Pricing { get; }
		AddOnsModel Addons { get; }
		ReportTextModel ReportText { get; }
		DocumentsModel Reports { get; }
		/// <summary>
		/// Reports and DocumentAttachments share the DocumentsModel type, as Photos and Videos
		/// share IPhotoAlbumModel, so callers can tell them apart only by property.
		/// </summary>
		DocumentsModel DocumentAttachments { get; }
        IPhotoAlbumModel Photos { get; }
        IPhotoAlbumModel Videos { get; }

		string FullPhotoAttachmentPath { get; }
		string FullVideosPath { get; }
		string FullVoiceNoteAttachmentPath { get; }
        AttachmentCache PhotoAttachmentsCache { get; }
		AttachmentCache VoiceNoteAttachmentsCache { get; }

		WorkspaceController WorkspaceController { get; }
		WorkspaceModel WorkspaceModel { get; }
		ISketchOperations SketchOperations { get; }




	}
}
