/*
 * Central contract for an open project: its estimate data, identity codes, feature visibility
 * flags, per-section models, media albums, attachment paths and caches. It extends the
 * estimate-saving contract, so every implementation also provides SaveEstimate. An estimate enters
 * through one of three calls: CreateEstimate, LoadEstimateAsync by profile code, project code and
 * GUID, or LoadEstimate from raw bytes. Each of the three reports a bool result.
 */
using System.Threading.Tasks;
using Shared.Caching;
using Shared.Project.Documents;
using Shared.Project.Personnel;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.UI.Logic;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Jalterel.Core.Project;
using Shared.Data;

namespace Shared.Project
{
    public interface IProjectModel : IEstimateSaver
    {
        EstData EstimateData { get; }
        EDPL EDPL { get; }

        string ProjectGUID { get; }
        string ProfileCode { get; }
        string ProjectCode { get; }
        // The estimate's key, whether this is an Xact Contents instance, whether a sketch is loaded and its sketch
        // operations, as 260's version of this interface gives them (the Android app, 275, asks them).
        Ixrerio.Interface.ITables.EstimateKeyPlus EstKey { get; }
        bool IsXactContentsInstance { get; }
        bool IsSketchLoaded { get; }
        global::Xm8Operations.ISketchOperations SketchOperations { get; }

        /// <summary>
        /// Per-feature show flags; CDM, LaborMinimums, BSC and add-ons also appear as navigation
        /// drawer identifiers.
        /// </summary>
        bool ShouldShowForms { get; }
        bool ShouldShowAddons { get; }
        bool ShouldShowSketchDecks { get; }
        bool ShouldShowCDM { get; }
        bool ShouldShowLaborMinimums { get; }
        bool ShouldShowBSC { get; }

        bool IsFieldEstimateAvailable { get; }
        bool IsAutoUploadFieldEstimatesAvailable { get; }
        bool IsAssignment { get; }


        /// <summary>
        /// Only the profile code is required; omitted arguments fall back to null or the
        /// ProjectType default.
        /// </summary>
        bool CreateEstimate(string profileCode, string code = null,
                ProjectType projectType = default(ProjectType), LossTypeData typeOfLossData = null);

        /// <summary>
        /// Both optional flags default to false, so callers opt in to checkImages and
        /// generateMILCatCache.
        /// </summary>
        Task<bool> LoadEstimateAsync(string profileCode, string projectCode, string projectGuid, bool checkImages = false, bool generateMILCatCache = false);

        bool LoadEstimate(byte[] projectBytes);

        void VerifySketchDocsAreInGrouping(bool isListView);

        IAdminInfoModel AdminInfo { get; }
        DatesModel Dates { get; }
        PersonnelModel Personnel { get; }
        LossInformationModel LossInfo { get; }
        CoverageLossModel Coverage { get; }
        PricingModel Pricing { get; }
        AddOnsModel Addons { get; }
        ReportTextModel ReportText { get; }
        /// <summary>
        /// Reports and DocumentAttachments share the DocumentsModel type but are separate members.
        /// </summary>
        DocumentsModel Reports { get; }
        DocumentsModel DocumentAttachments { get; }
        /// <summary>
        /// Photos and Videos are both album models, so media in either goes through the same album
        /// operations.
        /// </summary>
        IPhotoAlbumModel Photos { get; }
        IPhotoAlbumModel Videos { get; }

        string FullPhotoAttachmentPath { get; }
        string FullVideosPath { get; }
        string FullVoiceNoteAttachmentPath { get; }

        AttachmentCache PhotoAttachmentsCache { get; }
        AttachmentCache VoiceNoteAttachmentsCache { get; }

        WorkspaceController WorkspaceController { get; }
        WorkspaceModel WorkspaceModel { get; }

    }
}
