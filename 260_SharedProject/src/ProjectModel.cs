/*
 * Keeps one estimate in EstimateData and builds the objects the app works through around it.
 * Creating, loading and the EstData constructor share much of one chain. It fills a missing
 * Xactnet address and project GUID and applies the user's saved UI doc. CreateOrLoadPriceList then
 * rebuilds EDPL, the sketch operations and the item factories, and LoadUIExchange, which needs the
 * new EDPL, runs after it. Section properties such as Coverage, Reports or Photos build a fresh
 * model on every read; Inspection and ScopeType are cached. SaveEstimate stores the per-user UI
 * doc first and then the estimate, and photo, video and voice-note paths sit in a per-project
 * folder under the preferences data directory.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using Shared.Util;
using Shared.Managers;
using Xm8Operations;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.SystemDoc.Translation;
using Ixrerio.Data.PLDoc;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.SystemDoc;
using Jalterel.Core.Pricelist;
using Sketch.UI.Logic;
using Sketch.Busi;
using Sketch.Data.Res;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EDPL.EmbeddedPriceList;
using Shared.Interfaces;
using System.IO.Abstractions;
using Shared.Project.ItemEntry;
using Shared.Models;
using Shared.Cryptography;
using Shared.Caching;
using Shared.Networking.Errors;
using Shared.Logging;
using TinyMessenger;
using Shared.Data;
using Shared.IoC;
using Shared.Xm8Operations;
using System.Collections;
using Shared.Messages;
using Shared.Conversion;
using Shared.Documents;
using Shared.Project.Personnel;
using Shared.Project.Documents;
using Ixrerio.Data.Documents;
using System.Globalization;
using Jalterel.Core.Project.ProjDoc;
using Core.Sys;

namespace Shared.Project
{
    using Shared.Project.ItemEntry;

    /// <summary>
    /// Most properties dereference EstimateData, so CreateEstimate, LoadEstimateAsync, LoadEstimate
    /// or the three-argument constructor has to run before they are read; on a bare instance
    /// EstimateData is null.
    /// </summary>
    public class ProjectModel : IProjectModel, IEstimateSaver
    {
        readonly IXm8EstimateOperations _xm8Operations;
        IXm8ItemEntryOperations _itemEntryOperations;
        readonly string _baseDataPath;
        /// <summary>
        /// A new exchange is made on each LoadUIExchange call and assigned to EDPL.ED in two roles;
        /// the field keeps the latest one.
        /// </summary>
        MobileCSEstUIExchange _exchange;
        InspectionModel _inspection;
        ScopeTypeModel _scopeType;
        ItemsEntryNotifier _itemsEntryNotifier;
        /// <summary>
        /// Resolved during LoadEstimateAsync; its callbacks are pointed at this instance's
        /// OnImageReceived, OnNoteReceived and OnUrlReceived.
        /// </summary>
        IVideoCollaborationService _videoCollaborationService;

        /// <summary>
        /// Read once from preferences when the instance is built: true unless this is an
        /// XactContents instance. It decides whether the sketch document is loaded and a sketch
        /// workspace is built, or NullSketchOperations is used instead.
        /// </summary>
        public bool ShouldLoadSketch { get; set; } = !FactoryManager.PreferenceFactory.Create().IsXactContentsInstance;
        
        /// <summary>
        /// Passed into a new ProjectImagesDownloadModel on every
        /// DownloadProjectImagesAsNecessaryAsync call, so it must be set before LoadEstimateAsync
        /// runs with checkImages.
        /// </summary>
        public Action<EstimateKeyPlus, IEnumerable<string>> OnImagesDownload { get; set; }

        public Action<EstimateKeyPlus, IEnumerable<string>> OnVideoThumbnailsDownload { get; set; } 

        #region Constructors
        /// <summary>
        /// Leaves EstimateData, EDPL and every factory null; an estimate still has to be created or
        /// loaded on this instance.
        /// </summary>
        public ProjectModel(IXm8EstimateOperations xm8Operations, string baseDataPath)
        {
            _xm8Operations = xm8Operations;
            _baseDataPath = baseDataPath;
        }

        /// <summary>
        /// The order matters: CreateOrLoadPriceList is what sets EDPL, and LoadUIExchange
        /// dereferences it, so swapping the two fails when EDPL is still null.
        /// CheckNewlyCreatedProject is set false so that CopyIntoEstData leaves the claim and
        /// contacts of this existing estimate alone.
        /// </summary>
        public ProjectModel(IXm8EstimateOperations xm8Operations, string baseDataPath, EstData estData)
            : this(xm8Operations, baseDataPath)
        {
            EstimateData = estData;
            SetXactnetAddressIfNecessary();
            GenerateProjectGUIDIfNecessary();
            LoadUserEstimateUI(EstimateData, _xm8Operations.Xm8State);
            CreateOrLoadPriceList();
            UpdateCulture();
            LoadUIExchange();
            CheckNewlyCreatedProject = false;
        }
        #endregion

        public EstData EstimateData { get; private set; }
        public EDPL EDPL { get; set; }
        public WorkspaceModel WorkspaceModel { get; private set; }
        public WorkspaceController WorkspaceController { get; private set; }
        public ISketchOperations SketchOperations { get; private set; }

        public string MobileProjectPath
        {
            get { return EstimateData.EstimateDoc.Info.MobileProjectPath; }
            set { EstimateData.EstimateDoc.Info.MobileProjectPath = value; }
        }

        public bool HasBeenOpened
        {
            // Inverts the stored Unopened flag in both directions, so setting true writes Unopened
            // = false.
            get { return !EstimateData.EstimateDoc.Info.Unopened; }
            set { EstimateData.EstimateDoc.Info.Unopened = !value; }
        }

        public string DisplayName
        {
            get
            {
                var clientInfo = EstimateData.EstimateDoc.Contacts.Client;
                var name = clientInfo?.Name;
                // With no client contact, or a client with an empty name, the name comes from the
                // estimate key's ProjectName instead.
                return !string.IsNullOrEmpty(name) ? name : EstKey.ProjectName;
            }
        }

        public EstimateKeyPlus EstKey
        {
            // A new key is built from EstimateData on every read, and the attachment path and
            // cache properties below derive from it.
            get { return EstimateData.ToKeyPlus(); }
        }

        public bool IsAssignment
        {
            get { return EstimateData.EstimateDoc.Info.IsAsgn(); }
        }

        public bool IsFieldEstimateAvailable
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.XABudgetingCreationCheck); }
        }

        public bool IsAutoUploadFieldEstimatesAvailable
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.XABudgetingAutomaticUploadCheck); }
        }

        public bool IsSketchLoaded
        {
            get { return EstimateData.SketchLoaded; }
        }

        public bool IsXactContentsInstance
        {
            get { return FactoryManager.PreferenceFactory.Create().IsXactContentsInstance; }
        }

        /// <summary>
        /// Return the group id where list view should start showing items
        /// </summary>
        public int ListViewStartingGroupId
        {
            // With no sketch loaded, the list starts at group 1. Otherwise it starts at the group
            // of the workspace controller's wrap doc, which LoadSketchWorkspace alone sets.
            get { return IsSketchLoaded ? WorkspaceController.WrapDoc.SktDoc.GrpID : 1; }
        }

        public string Notes
        {
            get { return EstimateData.EstimateDoc.Info.Notes; }
            set
            {
                EstimateData.EstimateDoc.Info.Notes = value;
            }
        }

        public bool IsProjectNotesModifiable
        {
            get
            {
                // Evaluates to false only for an assignment whose user lacks the notes-edit
                // permission. An assignment with the permission, or any non-assignment, gives
                // true.
                return EstimateData.EstimateDoc.Info.IsAsgn() && !_xm8Operations.IsAvailable(AvailableEnum.UserMayEditEstimateNotesOnAssignment) ? false : true;
            }
        }

        public bool IsContractorType
        {
            get
            {
                return _xm8Operations.IsAvailable(AvailableEnum.ProjectTypeEnumContractor);
            }
        }

        #region Section show/hide properties
        public bool ShouldShowCoverages
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.AdmCoverageVisible); }
        }

        public bool ShouldShowForms
        {
            get
            {
                // A new preferences object is created per read to pass its Platform to HasForms.
                var preferences = FactoryManager.PreferenceFactory.Create();
                return _xm8Operations.HasForms(preferences.Platform);
            }
        }

        public bool ShouldShowDocumentAttachments
        {
            // Shows the section when there are either manually attached documents or documents
            // attached by XA.
            get { return AvailableAttachmentsModel.HasManuallyAttachedDocs(EstimateData) || AvailableAttachmentsModel.HasXAAttachedDocs(EstimateData); }
        }

        public bool ShouldShowAddons
        {
            get
            {
                return _xm8Operations.IsAvailable(AvailableEnum.AddOnsVisible) || 
                       _xm8Operations.IsAvailable(AvailableEnum.DisplayXAReport) ||
                       _xm8Operations.IsAvailable(AvailableEnum.DisplayXADocuments);
            }
        }

        public bool ShouldShowReportText
        {
            get
            {
                var reportText = ReportText;
                // Builds a new ReportTextModel through the ReportText property on each read, then
                // shows the section if any of the three parts should be shown.
                return reportText.ShouldShowHeader || reportText.ShouldShowOpeningStatement || reportText.ShouldShowClosingStatement;
            }
        }

        public bool ShouldShowSketchDecks
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.CondoEnabled); }
        }

        public bool ShouldShowCDM
        {
            get { 
                // Needs both the global region and the non-US field-list permission.
                return RegionUtil.IsGlobal && _xm8Operations.IsAvailable(AvailableEnum.UseNonUSREFieldList);
            }
        }

        public bool ShouldShowClaimRep
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.AdminEditClaimrepInfo); }
        }

        public bool ShouldShowLaborMinimums
        {
            // Requires the LaborMinimums cost model and also hides the section on an XactContents
            // instance.
            get { return EstimateData.EstimateDoc.Prm.LaborCostModel.Equals(LCMChoice.LaborMinimums) && !IsXactContentsInstance; }
        }

        public bool ShouldShowBSC
        {
            get
            {
                // Requires the BSC labor cost model with a labor efficiencies type other than
                // None.
                if (EstimateData.EstimateDoc.Prm.LaborCostModel.Equals(LCMChoice.BSC)
                    && !EstimateData.EstimateDoc.Prm.LaborEfficienciesTypeValue.Equals(LaborEfficienciesType.None))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        public bool ShouldShowRequiredInfoViolations
        {
            // Kept in the estimate's UI doc. LoadUserEstimateUI carries it over only for estimates
            // that are not new, and SaveEstimateUI stores the per-user copy with it cleared.
            get { return EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations; }
            set { EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations = value; }
        }

        /// <summary>
        /// True after CreateEstimate and false after loading or the EstData constructor;
        /// CopyIntoEstData reads it to decide whether claim and contact data get copied.
        /// </summary>
        public bool CheckNewlyCreatedProject { get; set; }


        #region Methods

        #region Estimate Creation/Loading/Saving
        /// <summary>
        /// Uses the global Xm8 state rather than an instance's operations. Returns false when name
        /// validation fails, logging its error text when there is any. Otherwise it checks that the
        /// validated project name from the out parameter, not the raw proposed code, is not already
        /// used by an estimate under that profile.
        /// </summary>
        public static bool IsCodeValidForNewEstimate(string proposedCode, string profileCode)
        {
            var state = GlobalXm8StateWrapper.Xm8State;
            ProjectNameStatusEnum validateStatus;
            string projectName, errorText;
            if (!ProjectNameValidation.ValidateProjectName(false, proposedCode, profileCode, state, out validateStatus, out projectName, out errorText))
            {
                if (!errorText.IsDefaultOrNull())
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, errorText);
                return false;
            }

            //check to see if the estimate exists in the database (since we're creating a new estimate and therefore this name shouldn't already be used)
            return !state.Xm8Tables.Estimate.ExistsByName(new EstimateNameKey(state.Instance, profileCode, projectName));
        }

        /// <summary>
        /// Returns false without touching EstimateData when the profile switch fails or a supplied
        /// code is rejected. A null code gets a generated project code, and any other code must
        /// pass IsCodeValidForNewEstimate.
        /// </summary>
        public bool CreateEstimate(string profileCode, string code = null, ProjectType projectType = ProjectType.StandardPolicy, LossTypeData typeOfLossData = null)
        {
            if (!_xm8Operations.ChangeProfile(profileCode))
                return false;

            string projCode;
            if (code == null)
            {
                projCode = _xm8Operations.GenerateProjectCode(profileCode);
            }
            else if (IsCodeValidForNewEstimate(code, profileCode))
            {
                projCode = code;
            }
            else
            {
                return false;
            }

            // Replaces EstimateData; EDPL, sketch operations and factories still belong to any
            // previous estimate until CreateOrLoadPriceList runs further down.
            EstimateData = _xm8Operations.CreateNewEstimate(profileCode, projCode);

            // LoadSketchDocument(false) runs before defaults are filled and before the price list
            // and workspace are built.
            if (ShouldLoadSketch)
                EstimateData.LoadSketchDocument(false);

            EstimateData.EstimateDoc.Info.MobileVersion = "1.4";
            EstimateData.EstimateDoc.Info.IsMetric = RegionUtil.IsGlobal;
            EstimateData.EstimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
            EstimateData.EstimateDoc.Info.ProjType = projectType;
            // PublicFlood maps to the Flood policy type; every other project type maps to Primary.
            EstimateData.EstimateDoc.Adm.CoverageLossInfo.PolicyType = projectType == ProjectType.PublicFlood ? PolicyTypeEnum.Flood : PolicyTypeEnum.Primary;

            _xm8Operations.FillEstimateDefaults(EstimateData);
            // Applied after FillEstimateDefaults, so a supplied type of loss replaces whatever TOL
            // the defaults left; its untranslated description is stored.
            if (typeOfLossData != null)
            {
                EstimateData.EstimateDoc.Adm.CoverageLossInfo.TOL = new TOLDoc { Code = typeOfLossData.Code, Desc = typeOfLossData.UntranslatedDesc };
            }

            SetXactnetAddressIfNecessary();

            // Passing true makes the per-user UI doc arrive with ShouldShowRequiredInfoViolations
            // false, so a new estimate does not open showing violations.
            LoadUserEstimateUI(EstimateData, _xm8Operations.Xm8State, true);
            CreateOrLoadPriceList();
            LoadUIExchange();
            // Lets the next CopyIntoEstData call copy claim, claim rep and client addresses into
            // this fresh estimate.
            CheckNewlyCreatedProject = true;

            // The cache task is not awaited, so CreateEstimate returns before it finishes.
            GenerateMILCatCacheIfNecessary();

            // Registers the new estimate's key with DirtyEstimateContainer.
            DirtyEstimateContainer.Instance.AddEstimateGuid(this.EstimateData.ToKey());

            return true;
        }

        public void VerifySketchDocsAreInGrouping(bool isListView)
        {
            // The as-cast yields null when the sketch document is not an AppDocument, and then
            // nothing is changed. Only the wrap doc at index 0 is checked.
            var doc = (EstimateData.SketchDocument as AppDocument)?.GetWrapDoc(0);
            // Acts only when a sketch is loaded and that wrap doc has GrpID 0; any other group id
            // leaves the sketch as it is.
            if (EstimateData.SketchLoaded && (doc != null && doc.SktDoc.GrpID == 0))
            {
                // Only the list view renames the document, to the upper-cased DOCUMENT resource
                // followed by "1".
                if (isListView)
                    doc.SktDoc.Name = RS.DOCUMENT.ToUpper() + "1";
                EstimateData.SketchDocument.InsertSketchDocsIntoGrouping();
                EstimateData.SketchLoaded = true;
                EstimateData.SavbrimeRelInfo();
            }
        }

        /// <summary>
        /// Loads the estimate from the table, switches to its profile, optionally loads the sketch
        /// and downloads thumbnails, then runs the same setup chain as the EstData constructor. It
        /// returns false on a missing estimate, a failed profile switch, failed image downloads or
        /// any exception; exceptions are also published as a ProjectErrorMessage.
        /// </summary>
        public async Task<bool> LoadEstimateAsync(EstimateKeyPlus estKey, bool checkImages = false, bool generateMILCatCache = false)
        {
            try
            {
                string msg;
                // The out message is not used; a null result returns false without publishing any
                // error.
                EstimateData = _xm8Operations.LoadEstDataFromTable(estKey, out msg);

                if (EstimateData == null)
                {
                    return false;
                }

                // The profile is switched to the one stored in the loaded estimate, after loading,
                // because the key alone is used to read the table.
                if (!_xm8Operations.ChangeProfile(EstimateData.ProfileCode))
                    return false;

                if (ShouldLoadSketch)
                    EstimateData.LoadSketchDocument(false);

                // A failed image download aborts the load with false. The video thumbnail result
                // below is awaited but ignored.
                if (checkImages && !(await DownloadProjectImagesAsNecessaryAsync(EstimateData)))
                    return false;

                if (checkImages)
                {
                    await DownloadProjectVideoThumbnailsAsNecessaryAsync(EstimateData);
                }

                SetXactnetAddressIfNecessary();
                GenerateProjectGUIDIfNecessary();

                LoadUserEstimateUI(EstimateData, _xm8Operations.Xm8State);
                CreateOrLoadPriceList();
                UpdateCulture();
                LoadUIExchange();
                CheckNewlyCreatedProject = false;

                FixXAUtil.FixPlaceHolderCoverageIfNeeded(EstimateData);

                if (generateMILCatCache)
                    GenerateMILCatCacheIfNecessary();

                // Resolve may yield null, which is checked. The three callbacks are assigned to
                // this instance, replacing any handlers set by a previously loaded model.
                _videoCollaborationService = IoCContainer.Instance.Resolve<IVideoCollaborationService>();
                if (_videoCollaborationService != null)
                {
                    _videoCollaborationService.ImageReceived = OnImageReceived;
                    _videoCollaborationService.NoteReceived = OnNoteReceived;
                    _videoCollaborationService.UrlReceived = OnUrlReceived;
                }

                // Awaited last, so an exception here returns false even though EstimateData, EDPL
                // and the factories are already fully built.
                await IoCContainer.Instance.Resolve<IFormTemplateLoader>().RedownloadTemplatesIfNecessary();
            }
            catch (InvalidOperationException ex)
            {
                // The exception's own message text is what the user-facing error carries.
                PublishProjectErrorMessage(estKey, ex.Message);
                return false;
            }
            catch (NetworkTaskException ex)
            {
                // Network failures are turned into a message from their error code through
                // GetMessageForNetworkError.
                PublishProjectErrorMessage(estKey, NetworkTaskException.GetMessageForNetworkError(ex.Error));
                return false;
            }
            catch (Exception ex)
            {
                PublishProjectErrorMessage(estKey, ex.Message);
                return false;
            }
            finally
            {
                // The finally block runs on every exit, including the early returns and the catch
                // paths. Any estimate that was read with its Info doc is registered as dirty even
                // when the method returns false.
                if (EstimateData != null && EstimateData.EstimateDoc.Info != null)
                {
                    DirtyEstimateContainer.Instance.AddEstimateGuid(this.EstimateData.ToKey());
                }

            }

            return true;
        }

        void PublishProjectErrorMessage(EstimateKeyPlus estKey, string errMessage)
        {
            var msg = new ProjectErrorMessage(this, errMessage, estKey);
            // PublishAsync is not awaited; the error is delivered after this method has already
            // returned.
            IoCContainer.Instance.Resolve<ITinyMessengerHub>().PublishAsync(msg);
        }

        /// <summary>
        /// Only rebuilds EstimateData from the bytes; it does not run the price list, UI exchange
        /// or sketch setup, so EDPL and the factories keep whatever they held before. Conversion
        /// runs only when Load succeeds, and Load's result is returned.
        /// </summary>
        public bool LoadEstimate(byte[] projectBytes)
        {
            EstimateData = new EstData(_xm8Operations.Xm8State);

            var result = EstimateData.EstimateDoc.Load(projectBytes, true);

            if(result)
                EstimateConversion.ConvertProjectIfNeeded(_xm8Operations.Xm8State, EstimateData);

            return result;
        }

        void LoadUIExchange()
        {
            // Requires a non-null EDPL, which CreateOrLoadPriceList always sets just before this
            // is called.
            _exchange = new MobileCSEstUIExchange(EDPL, _xm8Operations);
            EDPL.ED.UIExchange = _exchange;
            EDPL.ED.Ewd2Communicate = _exchange;
        }

        void SetXactnetAddressIfNecessary()
        {
            var infoDoc = EstimateData?.EstimateDoc.Info;
            // Fills the address only when it is missing or empty, so an existing address survives
            // reloads; with a null EstimateData this does nothing.
            if (infoDoc != null && string.IsNullOrEmpty(infoDoc.XactnetAddr))
            {
                infoDoc.XactnetAddr = _xm8Operations.GetXactnetAddress();
            }
        }

        void GenerateProjectGUIDIfNecessary()
        {
            var infoDoc = EstimateData?.EstimateDoc.Info;
            // Same guard pattern as the address. CreateEstimate sets the GUID directly instead of
            // calling this.
            if (infoDoc != null && string.IsNullOrEmpty(infoDoc.ProjectGUID))
            {
                infoDoc.ProjectGUID = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Reuses the current price list when EDPL already holds one whose name matches the
        /// estimate's Prm price list; otherwise it opens one. EDPL is then always replaced by a new
        /// instance over the current EstimateData. Sketch operations and item factories follow, in
        /// that order.
        /// </summary>
        void CreateOrLoadPriceList()
        {
            PriceList pl = null;
            //if EDPL is null then no price list is loaded or if the name of Prm doc is different than the loaded name, then we load a new one
            //otherwise we use the existing EDPL pricelist
            if (EDPL == null || EDPL.PL == null || EDPL.PL.PLDoc.PLInfo.Name != EstimateData.EstimateDoc.Prm.PriceList)
            {
                // An empty price-list name leaves pl null, and EDPL is then built without a price
                // list.
                if (!string.IsNullOrEmpty(EstimateData.EstimateDoc.Prm.PriceList))
                {
                    // Picks the price-list culture that best matches the current UI culture for
                    // the estimate's PL code.
                    var best = PLCompatibility.GetBestMatchPLCulture(EstimateData.PLCode, System.Globalization.CultureInfo.CurrentUICulture.Name, _xm8Operations.Xm8State);
                    var doc = EDPL.OpenPL(new PriceListKeyObject(EstimateData.PLCode, best, _xm8Operations.Xm8State), EstimateData.Xm8State);
                    // Estimate data is updated from price-list data only when a document actually
                    // opened; a null document leaves pl null.
                    if (doc != null)
                    {
                        pl = new PriceList(doc);
                        PriceListDataUpdater.UpdateEstDataWithPLData(EstimateData, pl);
                    }
                }
            }
            else
            {
                pl = EDPL.PL;
            }

            // EDPL is rebuilt even when the price list is reused, so it binds to the EstimateData
            // that is current now.
            EDPL = new EDPL(EstimateData, pl);
            // SketchOperations must be set before LoadItemsModel, which hands it to the item entry
            // operations, the notifier and ItemModelFactory.
            if (ShouldLoadSketch)
            {
                LoadSketchWorkspace();
            }
            else
            {
                SketchOperations = new NullSketchOperations();
            }
            LoadItemsModel();
        }

        void LoadSketchWorkspace()
        {
            // A direct cast, not an as-cast. The workspace is built on the wrap doc at the
            // document's current index.
            var appDoc = (AppDocument)EDPL.ED.SketchDocument;
            WorkspaceController = new WorkspaceController(appDoc.GetWrapDoc(appDoc.CurrDocIndex), true, null);
            SketchOperations = new SketchOperations(GlobalXm8StateWrapper.Xm8State, appDoc, WorkspaceController);
            WorkspaceModel = new WorkspaceModel(EDPL.ED);
            // Called last because SketchModelFactory needs the WorkspaceController created above.
            LoadSketchFactory();
        }

        void LoadItemsModel()
        {
            if (EDPL != null)
            {
                // EDPL is always non-null here when called from CreateOrLoadPriceList; the check
                // only matters for other callers.
                _itemEntryOperations = new Xm8ItemEntryOperations(EDPL, SketchOperations);
                _itemsEntryNotifier = new ItemsEntryNotifier(_itemEntryOperations, SketchOperations);
                // FullVoiceNoteAttachmentPath and VoiceNoteAttachmentsCache are read now, from the
                // EstKey of the current estimate, and handed to the factory.
                ItemModelFactory = new ItemModelFactory(EstimateData, _itemsEntryNotifier, _itemEntryOperations, _xm8Operations, SketchOperations, FullVoiceNoteAttachmentPath, VoiceNoteAttachmentsCache);
                // Takes IsSketchLoaded as it stands at this moment; a later sketch load does not
                // change it.
                ItemsGroupFlattenerFactory = new ItemsGroupFlattenerFactory(IsSketchLoaded);
            }
        }

        void LoadSketchFactory()
        {
            // WorkspaceController is set only by LoadSketchWorkspace, so on an instance that never
            // loaded a sketch no SketchModelFactory is built.
            if (EstimateData != null && WorkspaceController != null)
            {
                SketchModelFactory = new SketchModelFactory(WorkspaceController, EstimateData, SketchOperations);
            }
        }

        void GenerateMILCatCacheIfNecessary()
        {
            // The returned task is not awaited; the empty continuation only chains onto it, and
            // the caller moves on at once.
            EstimateData.GenerateMILCatCacheIfNecessaryAsync().ContinueWith(_ => { });
        }

        public bool SaveEstimate()
        {
            // Throws rather than returning false, because no estimate was ever created or loaded
            // on this instance.
            if (EstimateData == null)
                throw new InvalidOperationException("EstimateData is null.  The ProjectModel instance was not initialized with an estimate.");

            // A blank or whitespace project code makes the save return false before anything is
            // written, including the UI doc.
            if (string.IsNullOrWhiteSpace(EstimateData.EstimateDoc.Info.ProjCode))
                return false;

            // The per-user UI doc is stored first, so it is kept even if the estimate save then
            // fails.
            SaveEstimateUI(EstimateData.EstimateDoc.UI);

            var saver = new Xm8EstimateOperationsEstimateSaver(_xm8Operations, EstimateData);
            return saver.SaveEstimate();
        }

        void LoadUserEstimateUI(EstData estData, IXm8State state, bool isNewEstimate = false)
        {
            XactDoc list;
            // With null tables or no stored UI doc for this user, the estimate keeps its own UI
            // doc.
            if (state.Xm8Tables != null && state.Xm8Tables.UserProfileData.Get(state.UserCode, UserProfileDataType.EstimateUIDoc, out list))
            {
                var uiDoc = new EstimateUIDoc();
                uiDoc.Assign(list);
                // The flag is carried over from the estimate being replaced, except for new
                // estimates, which always start with it false.
                uiDoc.ShouldShowRequiredInfoViolations = !isNewEstimate && EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations;
                estData.EstimateDoc.UI = uiDoc;
            }
        }

        void SaveEstimateUI(EstimateUIDoc uiDoc)
        {
            // Works on a copy so that clearing the flag for storage does not change the live doc
            // the estimate still uses.
            var copy = new EstimateUIDoc(uiDoc);
            copy.ShouldShowRequiredInfoViolations = false;

            if (_xm8Operations.Xm8State.Xm8Tables != null)
                _xm8Operations.Xm8State.Xm8Tables.UserProfileData.AddOrUpdate(userCode: _xm8Operations.Xm8State.UserCode, dataType: UserProfileDataType.EstimateUIDoc, doc: copy);
        }

        void UpdateCulture()
        {
            // Sets the translator of the estimate's state to the current culture.
            this.EstimateData.Xm8State.Translator.SetCulture(Cultures.Current);
        }

        public XWDateTime CreationDate
        {
            get { return EstimateData.EstimateDoc.Info.DateTimeCreated; }
            set { EstimateData.EstimateDoc.Info.DateTimeCreated = value; }
        }
        #endregion

        /// <summary>
        /// Imports property, roof and interior measurements from updateData into this estimate,
        /// renumbering each imported entry. When the project is newly created, claim data and
        /// contacts come first. Returns true when anything was added or when an empty measurement
        /// was found and skipped. Example: two roof entries, one empty, gives one added and true;
        /// only one empty entry adds nothing and still returns true.
        /// </summary>
        public bool CopyIntoEstData(Ixrerio.Data.ProjDoc.EstimateDoc updateData)
        {
            var estData = this.EstimateData;
            var returnVal = false;
            var RoofMeasurements = updateData.RoofMeasurements;
            var newRoof = estData.EstimateDoc.RoofMeasurements;
            var propertyMeasurements = updateData.PropertyMeasurements;
            var newProperty = estData.EstimateDoc.PropertyMeasurements;
            var interiorMeasurements = updateData.InteriorMeasurements;
            var newInterior = estData.EstimateDoc.InteriorMeasurements;


            // Only a project made by CreateEstimate takes the claim, claim rep and client
            // addresses from updateData; loaded estimates keep their own.
            if (CheckNewlyCreatedProject)
            {
                estData.EstimateDoc.Adm.CoverageLossInfo.Claim = updateData.Adm.CoverageLossInfo.Claim;
                estData.EstimateDoc.Contacts.ClaimRep = updateData.Contacts.ClaimRep;
                // A claim rep without a quick code gets one generated from the claim rep's name.
                if(estData.EstimateDoc.Contacts.ClaimRep.QuickCode.IsNullOrEmptyWS())
                    estData.EstimateDoc.Contacts.ClaimRep.QuickCode = ContactModel.GenQuickCode(estData.EstimateDoc.Contacts.ClaimRep.Name);
                estData.EstimateDoc.Contacts.Client.Addresses = updateData.Contacts.Client.Addresses.CopyAll();
            }

            #region Binding data to estData
            bool hasEmptyMeasurements = false;
            // Each list is walked only when its first entry has a non-empty Measurements array. If
            // the first entry's array is empty, the whole list is skipped, even when later entries
            // have data.
            if (propertyMeasurements.Count > 0)
            {
                var p = (PropertyMeasurementDoc)propertyMeasurements[0];
                if (p.Measurements != null && p.Measurements.Length > 0)
                {
                    if (propertyMeasurements.GetFirst(out var aProp))
                    {
                        do
                        {
                            // check if this measurement is empty. We don't support empty measurements
                            if (aProp.IsMeasurementsEmpty)
                            {
                                hasEmptyMeasurements = true;
                                // In a do-while, continue jumps to the while condition, so GetNext
                                // still advances; the empty entry is skipped but still counts
                                // toward the return value.
                                continue;
                            }

                            var copy = aProp;
                            // IsProperty is true only for property entries; roof and interior
                            // entries get false.
                            copy.IsProperty = true;
                            // The ID is taken from the target list before each Add, so imported
                            // entries do not reuse IDs already in this estimate.
                            copy.ID = newProperty.NextAvailID();
                            copy.ProviderName = copy.GetProviderName(true);
                            copy.DateImported = new XWDateTime(DateTime.Now);
                            newProperty.Add(copy);
                            returnVal = true;
                        } while (propertyMeasurements.GetNext(ref aProp));
                    }
                }
            }

            if (RoofMeasurements.Count > 0)
            {
                var r = RoofMeasurements[0];
                if (r.Measurements != null && r.Measurements.Length > 0)
                {
                    if (RoofMeasurements.GetFirst(out var aRoof))
                    {
                        do
                        {
                            // check if this measurement is empty. We don't support empty measurements
                            if (aRoof.IsMeasurementsEmpty)
                            {
                                hasEmptyMeasurements = true;
                                continue;
                            }

                            var copy = aRoof;
                            copy.IsProperty = false;
                            copy.ID = newRoof.NextAvailID();
                            copy.ProviderName = copy.GetProviderName(true);
                            copy.DateImported = new XWDateTime(DateTime.Now);
                            newRoof.Add(copy);
                            returnVal = true;
                        } while (RoofMeasurements.GetNext(ref aRoof));
                    }
                }
            }

            if (interiorMeasurements.Count > 0)
            {
                var i = interiorMeasurements[0];
                if (i.Measurements != null && i.Measurements.Length > 0)
                {
                    if (interiorMeasurements.GetFirst(out var aInterior))
                    {
                        do
                        {
                            // check if this measurement is empty. We don't support empty measurements
                            if (aInterior.IsMeasurementsEmpty)
                            {
                                hasEmptyMeasurements = true;
                                continue;
                            }

                            var copy = aInterior;
                            copy.IsProperty = false;
                            copy.ID = newInterior.NextAvailID();
                            copy.ProviderName = copy.GetProviderName(true);
                            copy.DateImported = new XWDateTime(DateTime.Now);
                            newInterior.Add(copy);
                            returnVal = true;
                        } while (interiorMeasurements.GetNext(ref aInterior));
                    }
                }
            }
            #endregion

            #region Legacy boundry SketchXML
            // Runs only when nothing was imported, no empty measurement was seen and updateData
            // carries a SketchElement. ProviderName is taken from the first property measurement,
            // or is null when there is none.
            if (!returnVal && !hasEmptyMeasurements && updateData.SketchElement != null)
            {
                var newMeasurement = new RoofMeasurementDoc
                {
                    ID = newRoof.NextAvailID(),
                    ProviderName = updateData.PropertyMeasurements.FirstOrDefault()?.GetProviderName(true),
                    DateImported = new XWDateTime(DateTime.Now)
                };
                // Copies the sketch element into a new Document with it as the head, then
                // serializes that document into bytes for one roof measurement.
                var document = updateData.GetDOM();
                var element = updateData.SketchElement;
                var newElement = document.CopyElementWithID(element);
                var newDocument = new Document();
                newDocument.AbsorbElement(newElement);
                newDocument.HeadElement = newElement;

                byte[] byteArray = null;
                // Write fills byteArray through the ref argument; false is passed as its second
                // argument.
                newDocument.Write(ref byteArray, false);
                newMeasurement.Measurements = byteArray;
                newRoof.Add(newMeasurement);

                // A property measurement is built from the new roof measurement and given its own
                // next ID, so both lists gain one entry.
                var prop = new PropertyMeasurementDoc(newMeasurement) { ID = newProperty.NextAvailID() };
                newProperty.Add(prop);
                returnVal = true;
            }
            #endregion

            // False only when nothing was added and no empty measurement was seen; an update
            // containing only empty measurements still counts as true.
            if (!returnVal && !hasEmptyMeasurements)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        public ItemModelFactory ItemModelFactory { get; private set; }
        public ItemsGroupFlattenerFactory ItemsGroupFlattenerFactory { get; private set; }
        public SketchModelFactory SketchModelFactory { get; private set; }

        #region Section Models
        public InspectionModel Inspection
        {
            get
            {
                var preferences = FactoryManager.PreferenceFactory.Create();
                // Built once with the EDPL current at first access and returned on every later
                // read.
                return _inspection ?? (_inspection = new InspectionModel(this.EDPL, preferences));
            }
        }

        public RequiredInfoModel RequiredInfo
        {
            get
            {
                // New on every read. ContactsDataSource stays null until InitContactsDataSource
                // has run.
                return new RequiredInfoModel(EDPL, Inspection, _xm8Operations, ContactsDataSource);
            }
        }

        public IAdminInfoModel AdminInfo
        {
            get { return new AdminInfoModel(EstimateData, _xm8Operations); }
        }

        public ScopeTypeModel ScopeType
        {
            get { return _scopeType ?? (_scopeType = new ScopeTypeModel(_xm8Operations)); }
        }

        public CoverageLossModel Coverage
        {
            get { return new CoverageLossModel(EstimateData, _xm8Operations, IsXactContentsInstance); }
        }

        public DatesModel Dates
        {
            // Gets a new Xm8EstimateOperations over the estimate's own state rather than the
            // injected operations; Personnel and ReportText do the same.
            get { return new DatesModel(EstimateData.EstimateDoc.Info, EstimateData.EstimateDoc.Adm, new Xm8EstimateOperations(EstimateData.Xm8State)); }
        }

        public PersonnelModel Personnel
        {
            get { return new PersonnelModel(EstimateData, new Xm8EstimateOperations(EstimateData.Xm8State), ContactsDataSource); }
        }

        public AddOnsModel Addons
        {
            // HasParent is passed so the add-ons model knows whether this estimate has a parent.
            get { return new AddOnsModel(_xm8Operations, EstimateData, _itemEntryOperations, EstimateData.EstimateDoc.Info.HasParent); }
        }

        public ReportTextModel ReportText
        {
            get { return new ReportTextModel(EstimateData.EstimateDoc.Info.ProfileCode, EstimateData.EstimateDoc.Prm, new Xm8EstimateOperations(EstimateData.Xm8State)); }
        }

        public PricingModel Pricing
        {
            get
            {
                // Rebuilds EDPL, and with it the sketch operations and item factories, when it is
                // null or its price list no longer matches the estimate. The null check comes
                // first because IsEDPLPriceListOutOfDate dereferences EDPL.
                if (EDPL == null || IsEDPLPriceListOutOfDate())
                    CreateOrLoadPriceList();

                return new PricingModel(EDPL);
            }
        }

        bool IsEDPLPriceListOutOfDate()
        {
            // Examples: no loaded list and Prm name "A" gives true; a loaded "A" against Prm "B"
            // gives true; no loaded list and an empty Prm name gives false.
            return ((EDPL.PL == null && !string.IsNullOrEmpty(EstimateData.EstimateDoc.Prm.PriceList)) ||
                (EDPL.PL != null && EDPL.PL.PLDoc.PLInfo.Name != EstimateData.EstimateDoc.Prm.PriceList));
        }

        public DocumentsModel Reports
        {
            get 
            {
                var estKey = EstimateData.ToKeyPlus();
                // The Reports folder sits under the constructor's base data path, whereas photos,
                // videos and voice notes use the preferences DataDir.
                var estPath = Path.Combine(_baseDataPath, estKey.GetProjectIDFolder());
                var reportsPath = Path.Combine(estPath, "Reports");
                // CreateDirectory does nothing when the folder already exists, so every read can
                // call it safely.
                Directory.CreateDirectory(reportsPath);

                var availableReports = new AvailableReportsModel(_xm8Operations);

                var downloadManager = Singleton<DocumentDownloadManager<Shared.Documents.Report.ReportDownload>>.Instance;
                var cryptoFileSystem = new CryptoFileSystem();

                var docsModel = new DocumentsModel(_xm8Operations, EstimateData, availableReports, downloadManager, cryptoFileSystem, reportsPath);
                // The key is set after the documents model is built, on the same
                // AvailableReportsModel instance it received.
                availableReports.EstKey = EstimateData.ToKeyPlus();
                docsModel.ProfileCode = EstimateData.EstimateDoc.Info.ProfileCode;
                docsModel.ProjectCode = EstimateData.EstimateDoc.Info.ProjCode;
                docsModel.ProjectGUID = EstimateData.EstimateDoc.Info.ProjectGUID;
                
                return docsModel;
            }
        }

        public DocumentsModel DocumentAttachments
        {
            get
            {
                const string docAttachmentPath = "PDFAttachments";
                var estKey = EstimateData.ToKeyPlus();
                var estPath = Path.Combine(_baseDataPath, estKey.GetProjectIDFolder());
                var documentAttachmentsPath = Path.Combine(estPath, docAttachmentPath);
                // Same layout as Reports, but the folder is PDFAttachments and the listing comes
                // from the estimate's attachments.
                Directory.CreateDirectory(documentAttachmentsPath);

                var availableAttachments = new AvailableAttachmentsModel(EstimateData);

                var downloadManager = Singleton<DocumentDownloadManager<Shared.Documents.Attachment.AttachmentDownload>>.Instance;
                var cryptoFileSystem = new CryptoFileSystem();
                var docsModel = new DocumentsModel(_xm8Operations, EstimateData, availableAttachments, downloadManager, cryptoFileSystem, documentAttachmentsPath)
                {
                    ProfileCode = EstimateData.EstimateDoc.Info.ProfileCode,
                    ProjectCode = EstimateData.EstimateDoc.Info.ProjCode,
                    ProjectGUID = EstimateData.EstimateDoc.Info.ProjectGUID
                };

                return docsModel;
            }
        }

        public IPhotoAlbumModel Photos
        {
            get
            {
                var cryptoFileSystem = new CryptoFileSystem();
                // A new builder, file system and photo cache are made on every read, so repeated
                // reads do not share state.
                var albumBuilder = new PhotoAlbumBuilder(this, cryptoFileSystem, PhotoAttachmentsCache);
                return albumBuilder.AllImagesAlbum;
            }
        }

        public IPhotoAlbumModel Videos
        {
            get
            {
                var cryptoFileSystem = new CryptoFileSystem();
                // Videos get no attachment cache; null is passed.
                var albumBuilder = new PhotoAlbumBuilder(this, cryptoFileSystem, null);
                return albumBuilder.VideosAlbum;
            }
        }

        /// <summary>
        /// Path to photo attachments
        /// </summary>
        public string FullPhotosPath
        {
            get { return GetFullPhotosPath(EstKey); }
        }

        /// <summary>
        /// Path to photo attachments
        /// </summary>
        public string FullPhotoAttachmentPath
        {
            // Returns the same Attachments folder as FullPhotosPath.
            get { return GetFullPhotosPath(EstKey); }
        }

        public string FullVoiceNoteAttachmentPath
        {
            get { return GetFullVoiceNotesPath(EstKey); }
        }

        public string FullVideosPath
        {
            get { return GetFullVideosPath(EstKey); }
        }

        public AttachmentCache PhotoAttachmentsCache
        {
            // A new cache object is made on every read through GetPhotoAttachmentCache.
            get { return GetPhotoAttachmentCache(EstKey); }
        }

        public AttachmentCache VoiceNoteAttachmentsCache
        {
            get
            {
                // Voice notes are read from the VoiceNotes folder and cached in Cache/VoiceNotes
                // of the same project folder.
                var pathIn = FullVoiceNoteAttachmentPath;
                var pathOut = GetFullVoiceNoteCachePath(EstKey);
                return new AttachmentCache(new CryptoFileSystem(), pathIn, pathOut);
            }
        }

        /// <summary>
        /// Null until InitContactsDataSource has run.
        /// </summary>
        public ContactsJSONDataSource ContactsDataSource { get; private set; }

        /// <summary>
        /// For project folder P under DataDir D, the input is D/P/Attachments and the cache output
        /// is D/P/Cache.
        /// </summary>
        public static AttachmentCache GetPhotoAttachmentCache(EstimateKeyPlus estKey)
        {
            var preferences = FactoryManager.PreferenceFactory.Create();
            var photosPath = GetFullPhotosPath(estKey);
            var estBasePath = Path.Combine(preferences.DataDir, estKey.GetProjectIDFolder());
            var testPath = Path.Combine(estBasePath,"Cache");
            return new AttachmentCache(new CryptoFileSystem(), photosPath, testPath);
        }

        /// <summary>
        /// Static so that paths can be built from a key without a loaded model.
        /// </summary>
        public static string GetFullPhotosPath(EstimateKeyPlus estKey)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, estKey.GetProjectIDFolder(), "Attachments");
        }

        public static string GetFullVideosPath(EstimateKeyPlus estKey)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, estKey.GetProjectIDFolder(), "Videos");
        }

        public static string GetFullVoiceNotesPath(EstimateKeyPlus estKey)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, estKey.GetProjectIDFolder(), "VoiceNotes");
        }

        public static string GetFullVoiceNoteCachePath(EstimateKeyPlus estKey)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, estKey.GetProjectIDFolder(), "Cache", "VoiceNotes");
        }

        public static AttachmentCache GetVoiceNotesAttachmentCache(EstimateKeyPlus estKey)
        {
            var photosPath = GetFullVoiceNotesPath(estKey);
            var testPath = GetFullVoiceNoteCachePath(estKey);
            return new AttachmentCache(new CryptoFileSystem(), photosPath, testPath);
        }

        public async Task<bool> DownloadProjectImagesAsNecessaryAsync(EstData estData)
        {
            // Items that are not ProjImageDoc become null entries through the as-cast and ?.
            // operator. The sequence is lazy, so it is evaluated only when the download model
            // enumerates it.
            var images = estData.EstimateDoc.Images.Items.Select(item => item as ProjImageDoc).
                Select((item) => item?.GetThumbnailImageFile());

            var estKey = estData.ToKeyPlus();
            // Returns the download model's result, which LoadEstimateAsync uses to abort a load.
            return await new ProjectImagesDownloadModel(_baseDataPath, images, estKey) { OnImagesDownload = OnImagesDownload }.DownloadThumbNailImagesIfNeeded(false);

        }

        public async Task<bool> DownloadProjectVideoThumbnailsAsNecessaryAsync(EstData estData)
        {
            var videos = estData.EstimateDoc.Videos.Items;
            var estKey = estData.ToKeyPlus();
            // Its result is returned here, but LoadEstimateAsync awaits it without checking it.
            return await new ProjectVideoThumbnailsDownloadModel(_baseDataPath, videos, estKey) { OnVideoThumbnailsDownload = OnVideoThumbnailsDownload }.DownloadThumbNailImagesIfNeededAsync(false);
        }

        /// <summary>
        /// Creates the contacts source from the preferences JSON file. When the claim rep is empty
        /// and a default contact exists, the claim rep is filled from it.
        /// </summary>
        public void InitContactsDataSource(IPreferences prefs)
        {
            ContactsDataSource = new ContactsJSONDataSource(prefs.ContactsJSONFile);
            var claimRepContactModel = new ClaimRepContactModel(EstimateData.EstimateDoc.Contacts.ClaimRep);
            if (claimRepContactModel.IsEmpty())
            {

                var defaultContactJSON = ContactsDataSource.GetDefaultContactOrNull();
                if (defaultContactJSON != null)
                {
                    claimRepContactModel.FromContactJSON(defaultContactJSON, ContactsDataSource.GetDefaultQuickCodeOrNull());
                    claimRepContactModel.SaveToContactDoc(overrideIndPrimeConts: true);

                    // Reached only when a default contact was applied. The estimator is filled
                    // from the claim rep only when it is also empty.
                    var estimator = new ContactModel(AdminContactType.Estimator, this.EstimateData.EstimateDoc.Contacts.Estimator);
                    if(estimator.IsEmpty())
                    {
                        estimator.UpdateContact(claimRepContactModel);
                        estimator.SaveToContactDoc(overrideIndPrimeConts: true);
                    }
                }
            }


        }


        void OnUrlReceived(string url)
        {
            // Appends after a blank line. Example: notes "A" and url "B" give "A\n\nB"; empty
            // notes just become "B".
            EstimateData.EstimateDoc.Info.Notes = string.IsNullOrEmpty(EstimateData.EstimateDoc.Info.Notes) ? url : EstimateData.EstimateDoc.Info.Notes + "\n\n" + url;
        }

        void OnNoteReceived(string note)
        {
            // Same appending rule as OnUrlReceived.
            EstimateData.EstimateDoc.Info.Notes = string.IsNullOrEmpty(EstimateData.EstimateDoc.Info.Notes) ? note : EstimateData.EstimateDoc.Info.Notes + "\n\n" + note;
        }

        void OnImageReceived(byte[] sourceBytes)
        {
            // Each received image goes through a newly built photo album from the Photos property.
            Photos.AddNewPhoto(sourceBytes);
        }

        #endregion
    }
}
