using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Shared.Caching;
using Shared.Cryptography;
using Shared.Data;
using Shared.Documents;
using Shared.Documents.Attachment;
using Shared.Documents.Report;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Messages;
using Shared.Models;
using Shared.Networking.Errors;
using Shared.Project.Documents;
using Shared.Project.ItemEntry;
using Shared.Project.Personnel;
using Shared.Util;
using Shared;
using Shared.Xm8Operations;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.UI.Logic;
using TinyMessenger;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.SystemDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
// Names that stand in two imported namespaces: the file means the forms its docs and operations take (the
// availability flags of the estimate operations, the price-list settings of the estimate's PrmDoc, Core.Sys's
// language helper).
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;
using LCMChoice = Ixrerio.Data.LCMChoice;
using LaborEfficienciesType = Ixrerio.Data.LaborEfficienciesType;
using SysLang = Core.Sys.SysLang;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.SystemDoc.Translation;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using System.Runtime.CompilerServices;
using Ixrerio.Data.Contact;
using Core.Sys.AB;

namespace Shared.Project
{
    /// <summary>
    /// A class that encapsulates all state related to opening an estimate
    /// in Jalterel Mobile, and operations that can be done to it
    /// </summary>
    public class ProjectModel : IProjectModel, IEstimateSaver
	{
        /// <summary>
        /// Built once in the constructor and used by every availability check, profile change, save
        /// and save-time table lookup, so it must be non-null for the whole life of the model.
        /// </summary>
        private readonly IXm8EstimateOperations _xm8Operations;
        /// <summary>
        /// Rebuilt by LoadItemsModel each time the sketch workspace is loaded, so it stays null
        /// until a price list pass has run after an estimate was created or loaded.
        /// </summary>
        private IXm8ItemEntryOperations _itemEntryOperations;
        /// <summary>
        /// Root for the per-project Reports, PDFAttachments and Cache folders; the photo, video and
        /// voice note paths use the preference data directory instead.
        /// </summary>
        private readonly string _baseDataPath;
        
        private MobileCSEstUIExchange _exchange;
        private WorkspaceModel _workspaceModel;
        private WorkspaceController _workspaceController;
        private InspectionModel _inspection;
        private ItemModelFactory _itemModelFactory;
        private SketchModelFactory _sketchModelFactory;
        private ContactsJSONDataSource _contactsDataSource;
        private ScopeTypeModel _scopeType;
        private ItemsEntryNotifier _itemsEntryNotifier;

        private const string ReportsPath = "Reports";
        private const string DocumentAttachmentsPath = "PDFAttachments";
        private const string CachePath = "Cache";

        public Action<string, string, IEnumerable<string>> OnImagesDownload { get; set; }
        public Action<string, string, IEnumerable<string>> OnVideoThumbnailsDownload { get; set; }


        /// <summary>
        /// Nothing estimate-specific is set up here; CreateEstimate, LoadEstimateAsync or
        /// LoadEstimate must run before any member that reads EstimateData.
        /// </summary>
        public ProjectModel(IXm8EstimateOperations xm8Operations, string baseDataPath)
        {
            _xm8Operations = xm8Operations;
            _baseDataPath = baseDataPath;
        }

        /// <summary>
        /// The base core object storing all estimate-specific state data, such
        /// as the backing EstimateDoc
        /// </summary>
        public EstData EstimateData { get; private set; }
        /// <summary>
        /// Core container class for the priceset, version histories, price rules,
        /// favorites, and recents associated with this estimate
        /// </summary>
        public EDPL EDPL { get; set; }
        /// <summary>
        /// Wrapper over the Sketch class that models a single Sketch drawing
        /// </summary>
        public WorkspaceModel WorkspaceModel => _workspaceModel;
        /// <summary>
        /// The controller class that manages a WorkspaceBase instance; used
        /// here to update the content of a sketch
        /// </summary>
        public WorkspaceController WorkspaceController => _workspaceController;
        /// <summary>
        /// Path on the device to the estimate, where it is stored in cache
        /// </summary>
        public string MobileProjectPath
        {
            // Both accessors reach through EstimateData, so reading or writing this before an
            // estimate is created or loaded throws a NullReferenceException.
            get => EstimateData.EstimateDoc.Info.MobileProjectPath;
            set => EstimateData.EstimateDoc.Info.MobileProjectPath = value;
        }

        public bool HasBeenOpened
        {
            // The stored flag is inverted: HasBeenOpened is true exactly when Info.Unopened is
            // false.
            get => !EstimateData.EstimateDoc.Info.Unopened;
            set => EstimateData.EstimateDoc.Info.Unopened = !value;
        }

        public string DisplayName
        {
            get
            {
                var name = EstimateData.EstimateDoc.Contacts.Client?.Name;
                // Falls back to the project code when the client is missing or the client name is
                // null or empty.
                return !string.IsNullOrEmpty(name) ? name : ProjectCode;
            }
        }
        /// <summary>
        /// Code identifying the project
        /// </summary>
        public string ProjectCode => EstimateData.EstimateDoc.Info.ProjCode;
        /// <summary>
        /// The profile that is associated with this project
        /// </summary>
        public string ProfileCode => EstimateData.EstimateDoc.Info.ProfileCode;
        /// <summary>
        /// Internal unique project identifier
        /// </summary>
        public string ProjectGUID => EstimateData.EstimateDoc.Info.ProjectGUID;
        /// <summary>
        /// TRUE if this estimate is an assignment
        /// </summary>
        public bool IsAssignment => EstimateData.EstimateDoc.Info.IsAsgn;

        public bool IsFieldEstimateAvailable => _xm8Operations.IsAvailable(AvailableEnum.FieldEstimate);

        public bool IsAutoUploadFieldEstimatesAvailable => _xm8Operations.IsAvailable(AvailableEnum.AutoUploadFieldEstimates);

        public string Notes
        {
            get => EstimateData.EstimateDoc.Info.Notes;
            set => EstimateData.EstimateDoc.Info.Notes = value;
        }

        public bool IsProjectNotesModifiable
        {
            get
            {
                // Only assignments can lock the notes, and only when the AsgnNotes feature is not
                // available; a non-assignment estimate is always modifiable.
                if (EstimateData.EstimateDoc.Info.IsAsgn && (!_xm8Operations.IsAvailable(AvailableEnum.ModifyNotesOnAssignment)))
                {
                    return false;
                }

                return true;
            }
        }
        
        public bool IsContractorType => _xm8Operations.IsAvailable(AvailableEnum.Contractor);

        public bool ShouldShowCoverages => _xm8Operations.IsAvailable(AvailableEnum.Coverages);

        public bool ShouldShowForms
        {
            get
            {
                // A fresh preference object is created on every read, so the answer follows the
                // current platform setting rather than one captured at load time.
                var prefs = FactoryManager.PreferenceFactory.Create();
                return _xm8Operations.HasForms(prefs.Platform);
            }
        }

        public bool ShouldShowDocumentAttachments => AvailableAttachmentsModel.HasManuallyAttachedDocs(EstimateData) ||
                                                    AvailableAttachmentsModel.HasXAAttachedDocs(EstimateData);

        public bool ShouldShowAddons => _xm8Operations.IsAvailable(AvailableEnum.Add_Ons) ||
                                       _xm8Operations.IsAvailable(AvailableEnum.DepGroups) ||
                                       _xm8Operations.IsAvailable(AvailableEnum.Itemset);

        public bool ShouldShowReportText
        {
            get
            {
                // Each read of ReportText builds a new ReportTextModel, so it is read once here
                // and reused for the three checks.
                var reportText = ReportText;
                return reportText.ShouldShowHeader ||
                       reportText.ShouldShowOpeningStatement ||
                       reportText.ShouldShowClosingStatement;
            }
        }

        public bool ShouldShowSketchDecks => _xm8Operations.IsAvailable(AvailableEnum.NFMCXactSketchDecks);

        public bool ShouldShowCDM => RegionUtil.IsGlobal && _xm8Operations.IsAvailable(AvailableEnum.ConstructionDesignManagement);

        public bool ShouldShowClaimRep => _xm8Operations.IsAvailable(AvailableEnum.ClaimRep);

        public bool ShouldShowLaborMinimums => EstimateData.EstimateDoc.Prm.LaborCostModel.Equals(LCMChoice.LaborMinimums);
        
        /// <summary>
        /// BSC is shown only when the labor cost model is BSC and the labor efficiencies type is
        /// anything other than MinimumOnly.
        /// </summary>
        public bool ShouldShowBSC => EstimateData.EstimateDoc.Prm.LaborCostModel.Equals(LCMChoice.BSC) && !EstimateData.EstimateDoc.Prm.LaborEfficienciesTypeValue.Equals(LaborEfficienciesType.MinimumOnly);

#if false // The built EstimateUIDoc holds no such setting; only the Android app (275) reads it.
        public bool ShouldShowRequiredInfoViolations
        {
            get => EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations;
            set => EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations = value;
        }
#endif

        public bool CheckNewlyCreatedProject { get; set; }

        public static bool IsCodeValidForNewEstimate(string proposedCode, string profileCode)
        {
            // The ref values exist only to satisfy the validation call; only formattedProjectCode
            // is used afterwards.
            ProjectNameStatusEnum status = default;
            string formattedProjectCode = null;
            string message = null;
            var result = ProjectNameValidation.ValidateProjectName(false, proposedCode, profileCode, GlobalXm8StateWrapper.Xm8State, out status, out formattedProjectCode, out message);
            // The existence check uses the formatted code rather than the proposed text, so two
            // spellings that format to the same code count as a duplicate.
            return result && !GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.Exists(profileCode, formattedProjectCode);
        }

        public bool CreateEstimate(string profileCode, string code = null, ProjectType projectType = ProjectType.Standard, LossTypeData typeOfLossData = null)
        {
            // The profile must be switched first because code generation, validation and estimate
            // creation below all work against the current profile.
            if (!_xm8Operations.ChangeProfile(profileCode))
            {
                return false;
            }

            // Generate a project code, if code is left blank lets assume autocode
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
            
            EstimateData = _xm8Operations.CreateNewEstimate(profileCode, projCode);
            EstimateData.LoadSketchDocument();  // IMPORTANT - so sketch is below UI in doc for chunk loading
            // Every new estimate is stamped with this fixed mobile version string.
            EstimateData.EstimateDoc.Info.MobileVersion = "1.4";
            EstimateData.EstimateDoc.Info.IsMetric = RegionUtil.IsGlobal;
            // A brand new GUID is assigned here, so a created estimate never needs
            // GenerateProjectGUIDIfNecessary.
            EstimateData.EstimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
            EstimateData.EstimateDoc.Info.ProjType = projectType;
            // A FEMA flood project gets a flood policy; every other type gets regular (residential)
            // coverages.
            EstimateData.EstimateDoc.Adm.CoverageLossInfo.PolicyType = projectType == ProjectType.FemaFlood ? CovLossInfoDoc.PolicyTypeEnum.Flood : CovLossInfoDoc.PolicyTypeEnum.Residential;
            // Defaults are filled after the fields above are set, so they can depend on project
            // type and metric setting.
            _xm8Operations.FillEstimateDefaults(EstimateData);

            if (typeOfLossData != null)
            {
                // The untranslated description is stored, so the saved type of loss does not
                // depend on the current UI language.
                EstimateData.EstimateDoc.Adm.CoverageLossInfo.TOL = new TOLDoc { Code = typeOfLossData.Code, Desc = typeOfLossData.UntranslatedDesc };
            }

            // Set the xactnet address
            SetXactnetAddressIfNecessary();
            
            // Load User Estimate UI
            LoadUserEstimateUI(EstimateData, _xm8Operations.Xm8State, true);

            // The price list cannot be loaded until the estimate is created since the
            // id of the price list is stored in the estimate
            CreateOrLoadPriceList();
            // Has to follow CreateOrLoadPriceList, because it reads EDPL.ED, which that call has
            // just replaced.
            LoadUIExchange();
           
            // Marks the estimate as new so CopyIntoEstData also copies claim, claim rep and client
            // address data.
            CheckNewlyCreatedProject = true;
            // Runs in the background without being awaited; its result and any fault are ignored
            // through the empty continuation.
            GenerateMILCatCacheIfNecessary();

            // Add estimate guid to singleton container
            DirtyEstimateContainer.Instance.AddEstimateGuid(EstimateData.EstimateDoc.Info.ProjectGUID);
            
            return true;
        }

        public void VerifySketchDocsAreInGrouping(bool isListView)
        {
            // Only an AppDocument sketch document supplies a first wrap doc; any other kind leaves
            // wd null.
            var wd = EstimateData.SketchDocument is AppDocument appDoc ? appDoc.GetWrapDoc(0) : null;

            // Grouping is applied when the sketch was never loaded or when the first sketch doc
            // still has group ID 0, which marks an old style, ungrouped sketch.
            if (!EstimateData.SketchLoaded || (wd != null && wd.SktDoc?.GrpID == 0))
            {
                // This handles the 'old style' sketches, which have no grouping and must be applied to an initial grouping
                if (isListView)
                {
                    // This dereferences wd, so in list view it needs the first wrap doc and its
                    // sketch doc to exist even when the sketch was not yet loaded.
                    wd.SktDoc.Name = Sketch.Data.Res.RS.DOCUMENT.ToUpper() + "1";   // Will be changed when new prefs are picked up
                }
                EstimateData.SketchDocument.InsertSketchDocsIntoGrouping();
                EstimateData.SketchLoaded = true;
                // The loaded flag is set before saving the sketch info, so the grouping step is
                // not run again on the next check.
                EstimateData.SavbrimeRelInfo();
            }
        }

        public async Task<bool> LoadEstimateAsync(string profileCode, string projectCode, string projectGuid, bool checkImages = false, bool generateMILCatCache = false)
        {
            // The explicit comparison with true makes any result other than true fail the load.
            if (_xm8Operations.ChangeProfile(profileCode) != true)
            {
                return false;
            }

            try
            {
                // Load the estimate data from the previously-downloaded estimate json in cache
                string errMessage = null;
                // A null result ends the load with false and publishes no error message;
                // errMessage is not used afterwards.
                EstimateData = _xm8Operations.LoadEstDataFromTable(_xm8Operations.GetEstKey(profileCode, projectCode), out errMessage);

                if (EstimateData == null)
                {
                    return false;
                }

                EstimateData.LoadSketchDocument();

                // When checkImages is set, failing to get the image thumbnails aborts the whole
                // load before any price list or UI state is built.
                if (checkImages && !await DownloadProjectImagesAsNecessaryAsync(EstimateData))
                {
                    return false;
                }

                // Unlike the image thumbnails, the result of the video thumbnail download is
                // ignored, so a failure there does not stop the load.
                if (checkImages)
                    await DownloadProjectVideoThumbnailsAsNecessaryAsync(EstimateData);

                SetXactnetAddressIfNecessary();

                // Older estimates can lack a GUID; one has to exist before the UI is loaded and
                // before the estimate is registered in the dirty container.
                GenerateProjectGUIDIfNecessary();

                // False keeps the estimate's own ShouldShowRequiredInfoViolations value instead of
                // resetting it.
                LoadUserEstimateUI(EstimateData, _xm8Operations.Xm8State, false);

                CreateOrLoadPriceList();
                // Runs after the price list is loaded and before the UI exchange is built.
                UpdateCulture();
                LoadUIExchange();

                CheckNewlyCreatedProject = false;

                if (generateMILCatCache)
                    GenerateMILCatCacheIfNecessary();
            }
            catch (InvalidOperationException uex)
            {
                // Every failure is reported through the messenger with the caller's GUID, because
                // EstimateData may be partly loaded or null at this point.
                PublishProjectErrorMessage(projectGuid, uex.Message);
                return false;
            }
            catch (NetworkTaskException ex)
            {
                // Network errors are turned into a user-facing message instead of showing the raw
                // exception text.
                PublishProjectErrorMessage(projectGuid, NetworkTaskException.GetMessageForNetworkError(ex.Error));
                return false;
            }
            catch (Exception ex)
            {
                PublishProjectErrorMessage(projectGuid, ex.Message);
                return false;
            }
            
            // Registration happens only after the load has fully succeeded; every failure path
            // returns before this point.
            if (EstimateData != null && EstimateData.EstimateDoc?.Info != null)
            {
                DirtyEstimateContainer.Instance.AddEstimateGuid(EstimateData.EstimateDoc.Info.ProjectGUID);
            }

            return true;
        }

        private void PublishProjectErrorMessage(string projectGuid, string errMessage)
        {
            (IoCContainer.Instance.Resolve<ITinyMessengerHub>()).PublishAsync(new ProjectErrorMessage(this, errMessage, new EstimateKeyPlus(_xm8Operations.Xm8State.Instance, null, null, projectGuid)));
        }

        /// <summary>
        /// Replaces EstimateData with a document parsed from raw bytes. EDPL, the workspace, the UI
        /// exchange and the item models are not rebuilt, so they still refer to the previous
        /// estimate.
        /// </summary>
        public bool LoadEstimate(byte[] projectBytes)
        {
            EstimateData = new EstData(_xm8Operations.Xm8State);
            // If parsing fails, EstimateData is still replaced with the new, unparsed document.
            return EstimateData.EstimateDoc.Load(projectBytes, true);
        }

        private void LoadUIExchange()
        {
            // One exchange object serves as both the UI exchange and the Ewd2 communication hook
            // of the estimate document.
            _exchange = new MobileCSEstUIExchange(EDPL, _xm8Operations);
            EDPL.ED.UIExchange = _exchange;
            EDPL.ED.Ewd2Communicate = _exchange;
        }

        private void SetXactnetAddressIfNecessary()
        {
            // The address is filled only when it is missing, so an address already in the estimate
            // is kept.
            var info = EstimateData?.EstimateDoc.Info;
            if (info != null && string.IsNullOrEmpty(info.XactnetAddr))
            {
                info.XactnetAddr = _xm8Operations.GetXactnetAddress();
            }
        }

        private void GenerateProjectGUIDIfNecessary()
        {
            var info = EstimateData?.EstimateDoc.Info;
            if (info != null && string.IsNullOrEmpty(info.ProjectGUID))
            {
                info.ProjectGUID = Guid.NewGuid().ToString();
            }
        }

        private void CreateOrLoadPriceList()
        {
            PriceList priceList = null;
            // A new price list is opened only when there is none yet or its name no longer matches
            // the estimate's price list; a matching one is reused.
            if (EDPL == null || EDPL.PL == null || EDPL.PL.PLDoc.PLInfo.Name != EstimateData.EstimateDoc.Prm.PriceList)
            {
                // Only load the price list if the names don't match (which will occur if dirty or multiple project open/close)
                if (!string.IsNullOrEmpty(EstimateData.EstimateDoc.Prm.PriceList))
                {
                    // OpenPL may return null; the EDPL is then built without a price list, and
                    // IsEDPLPriceListOutOfDate stays true while the estimate names one.
                    var plDoc = global::Ixrerio.Busi.EDPL.EDPL.OpenPL(EstimateData.EstimateDoc.Prm.PriceList, EstimateData.Xm8State);
                    if (plDoc != null)
                    {
                        priceList = new PriceList(plDoc);
                    }
                }
            }
            else
            {
                priceList = EDPL.PL;
            }
            // EDPL is always rebuilt around the current EstimateData, even when the price list is
            // reused, because EstData may have changed since the last load.
            EDPL = new global::Ixrerio.Busi.EDPL.EDPL(EstimateData, priceList);

            // Load sketch and interactive workspace info (requires EDPL)
            LoadSketchWorkspace();
        }

        private void LoadItemsModel()
        {
            // The item models need both EDPL and the workspace controller; when either is missing
            // the factory keeps its previous value.
            if (EDPL != null && WorkspaceController != null)
            {
                _itemEntryOperations = new Xm8ItemEntryOperations(EDPL, WorkspaceController, WorkspaceModel);
                // The item models (260's) work on the sketch through its operations, made as
                // LoadSketchFactory makes them.
                var sketchOps = new SketchOperations(EstimateData.Xm8State, (AppDocument)EstimateData.SketchDocument, WorkspaceController);
                SketchOperations = sketchOps;
                _itemsEntryNotifier = new ItemsEntryNotifier(_itemEntryOperations, sketchOps);
                // The voice note path and cache are read now, so ProjectGUID must already be set
                // when this runs.
                _itemModelFactory = new ItemModelFactory(EstimateData, _itemsEntryNotifier,
                    _itemEntryOperations, _xm8Operations, sketchOps, FullVoiceNoteAttachmentPath, VoiceNoteAttachmentsCache);
                ItemsGroupFlattenerFactory = new ItemsGroupFlattenerFactory(IsSketchLoaded);
            }
        }

        private void LoadSketchFactory()
        {
            // Sketch can only be loaded if the EstimateData and WorkspaceController have been loaded
            if (EstimateData != null && WorkspaceController != null)
            {
                var sketchOps = new SketchOperations(EstimateData.Xm8State, (AppDocument)EstimateData.SketchDocument, WorkspaceController);
                _sketchModelFactory = new SketchModelFactory(WorkspaceController, EstimateData, sketchOps);
            }
        }

        private void LoadSketchWorkspace()
        {
            // The workspace is built from the new EDPL, so this must run after EDPL has been
            // replaced.
            _workspaceModel = new WorkspaceModel(EDPL.ED);
            _workspaceController = new WorkspaceController(
                _workspaceModel.GetWrapDoc(_workspaceModel.AppDoc.CurrDocIndex),
                true,
                null
            );
#if false // The built controller keeps its own logger (read-only).
            // The logger is resolved from the IoC container, so ISketchLogger must be registered
            // before an estimate is opened.
            _workspaceController.Logger = (ISketchLogger)IoCContainer.Instance.Resolve<ISketchLogger>();
#endif
            _workspaceController.CurrentSketchDocIndex = _workspaceModel.AppDoc.CurrDocIndex;
            // Item models are built before the sketch factory; both read the controller created
            // just above.
            LoadItemsModel();
            LoadSketchFactory();
        }

        private void GenerateMILCatCacheIfNecessary()
        {
            // Fire and forget: the MIL category cache is built when there is none; the categories
            // handed back are dropped.
            Ixrerio.Busi.Transfer.MILCatCache.GetCategoriesAsync(EstimateData.Xm8State, (_) => { });
        }

        private bool IsMetric()
        {
            // Metric applies in the global region, or whenever the culture is anything other than
            // US English.
            return RegionUtil.IsGlobal || !SysLang.IsEnglishUS(_xm8Operations.Xm8State.CultureCode);
        }

        public bool SaveEstimate()
        {
            // Ensure the estimate data has been loaded
            if (EstimateData == null)
            {
                // Saving without an estimate is a programming error, so it throws instead of
                // returning false.
                throw new InvalidOperationException("EstimateData is null.  The ProjectModel instance was not initialized with an estimate.");
            }

            // XACTI-25228 Trying to save the Estimate with no project code.
            if (string.IsNullOrWhiteSpace(EstimateData.EstimateDoc.Info.ProjCode))
            {
                // An estimate with a blank or whitespace-only project code is never saved; false
                // is returned instead.
                return false;
            }

            // Save the Estimate UI
            SaveEstimateUI(EstimateData.EstimateDoc.UI);

            var saver = new Xm8EstimateOperationsEstimateSaver(this._xm8Operations, EstimateData);
            var result = saver.SaveEstimate();
            return result;
        }

        /// <summary>
        /// The UI (form element) settings for the estimate are stored in its XML (these include filters, sort orders,
        /// tab ordering, etc. - everything in the Estimate Options dialog)
        /// However, there is 1 option (ShouldShowRequiredInfoViolations - the 'Check Required Fields' checkbox)
        /// that should not be preserved between sessions.
        /// Instead it should be stored in the user_profile table, where it is stored as a Core.Sys.XactDoc
        /// When the estimate is opened, the flag should be read in and assigned to the EstData EstimateDoc UI member
        /// When the estimate is saved, the flag should be written to the database
        /// The flag should only be set to true for a newly created EstData (it created and something binds it to the UI)
        /// and in the onse case where EstimateData is generated via the data aggregator service
        /// </summary>
        private void LoadUserEstimateUI(global::Ixrerio.Busi.EstimateData.EstData estData, IXm8State state, bool isNewEstimate)
        {
            XactDoc xmlDoc;
            // With no tables or no stored options for this user, the estimate keeps the UI doc it
            // already had.
            if (state.Xm8Tables != null && state.Xm8Tables.UserProfileData.Get(
                state.UserCode,
                UserProfileDataType.EstimateUI,
                out xmlDoc))
            {
                var uiDoc = new EstimateUIDoc();
                uiDoc.Assign(xmlDoc);

#if false // The built EstimateUIDoc holds no required-info-violations setting to keep.
                // This reads the estimate's current flag before its UI doc is replaced on the next
                // line; a new estimate always starts with the flag off.
                uiDoc.ShouldShowRequiredInfoViolations = isNewEstimate ? false : EstimateData.EstimateDoc.UI.ShouldShowRequiredInfoViolations;
#endif

                estData.EstimateDoc.UI = uiDoc;
            }
        }

        private void SaveEstimateUI(EstimateUIDoc uiDoc)
        {
            // Create a copy so other settings are not lost
            var uiDocToSave = new EstimateUIDoc(uiDoc);

#if false // The built EstimateUIDoc holds no required-info-violations setting.
            // Don't save the ShouldShowRequiredInfoViolations setting for subsequent openings
            uiDocToSave.ShouldShowRequiredInfoViolations = false;
#endif

            // Without tables the options are not saved, and no error is raised.
            var tables = _xm8Operations.Xm8State.Xm8Tables;
            if (tables != null)
            {
                tables.UserProfileData.AddOrUpdate(null, _xm8Operations.Xm8State.UserCode,
                    UserProfileDataType.EstimateUI, uiDocToSave);
            }
        }


        // XACTI-9097
        private void UpdateCulture()
        {
            // Makes the translator use the current culture for the loaded estimate.
            EstimateData.Xm8State.Translator.SetCulture(Cultures.Current, null);
        }

        public XWDateTime CreationDate
        {
            get
            {
                return EstimateData.EstimateDoc.Info.DateTimeCreated;
            }
            set
            {
                EstimateData.EstimateDoc.Info.DateTimeCreated = value;
            }

        }
        
        public bool CopyIntoEstData(EstimateDoc updateData)
        {
            var ed = EstimateData;
            var hasAdded = false;

            // Collections are read from both documents up front: each update list is copied into
            // the matching estimate list below.
            var rmDocs = updateData.RoofMeasurements;
            var ed_rmDocs = ed.EstimateDoc.RoofMeasurements;

#if false // The built EstimateDoc (194) holds no property or interior measurement lists (035's lists are of the other XactDoc family).
            var pmDocs = updateData.PropertyMeasurements;
            var ed_pmDocs = ed.EstimateDoc.PropertyMeasurements;

            var imDocs = updateData.InteriorMeasurements;
            var ed_imDocs = ed.EstimateDoc.InteriorMeasurements;
#endif

            // Using clause added for Add Structure.  Measurements in the update data
            // should be copied to the EstData regardless of whether it is a new estimate or not
            if (CheckNewlyCreatedProject)
            {
                // Copy the coverage info
                ed.EstimateDoc.Adm.CoverageLossInfo.Claim = updateData.Adm.CoverageLossInfo.Claim;

                // Copy the Claim Rep
                ed.EstimateDoc.Contacts.ClaimRep = updateData.Contacts.ClaimRep;
                if (string.IsNullOrEmpty(ed.EstimateDoc.Contacts.ClaimRep.QuickCode))
                {
                    // A missing quick code is generated from the claim rep's name with a length
                    // argument of 5.
                    ed.EstimateDoc.Contacts.ClaimRep.QuickCode = ContactModel.GenQuickCode(ed.EstimateDoc.Contacts.ClaimRep.Name, 5);
                }

                // Copy the Client addresses
                ed.EstimateDoc.Contacts.Client.Addresses = updateData.Contacts.Client.Addresses;
            }

#if false // No property measurement list in the built EstimateDoc (see above).
            // Copy the property measurements
            if (pmDocs.Count > 0)
            {
                var currPMDoc = pmDocs[0];
                // Only the first document's measurements are checked; if that one is empty, none
                // of the documents of that kind are copied.
                if (currPMDoc.Measurements != null && currPMDoc.Measurements.Length != 0)
                {
                    if (pmDocs.GetFirst(out var pmDoc))
                    {
                        do
                        {
                            var newItem = pmDoc;
                            // Items are added by reference, not copied, so the update documents
                            // are changed here as well.
                            newItem.IsProperty = true;
                            // Each imported item gets the next free ID of the estimate's list, so
                            // its ID from the update data is replaced.
                            newItem.ID = ed_pmDocs.NextAvailID();
                            newItem.ProviderName = newItem.GetProviderName(true);
                            newItem.DateImported = new XWDateTime(DateTime.Now, SaveFormat.TimeStamp); //XACT-9600 MET-265
                            ed_pmDocs.Add(newItem);
                            hasAdded = true;
                        } while (pmDocs.GetNext(ref pmDoc));
                    }
                }
            }

#endif

            // Copy the roof measurements
            if (rmDocs.Count > 0)
            {
                var currRMDoc = rmDocs[0];
                if (currRMDoc.RoofMeasurements != null && currRMDoc.RoofMeasurements.Length != 0)
                {
                    if (rmDocs.GetFirst(out var rmDoc))
                    {
                        do
                        {
                            var newItem = rmDoc;
                            // Roof measurements are stored in the roof list with IsProperty false,
                            // which keeps them apart from the property entries.
                            newItem.IsProperty = false;
                            newItem.ID = ed_rmDocs.NextAvailID();
                            newItem.ProviderName = newItem.GetProviderName(true);
                            newItem.DateImported = new XWDateTime(DateTime.Now, SaveFormat.DateTime); //XACT-9600 MET-265 (the date and time of the import)
                            ed_rmDocs.Add(newItem);
                            hasAdded = true;
                        } while (rmDocs.GetNext(ref rmDoc));
                    }
                }
            }

#if false // No interior measurement list in the built EstimateDoc (see above).
            // Copy the interior measurements
            if (imDocs.Count > 0)
            {
               
                var currIMDoc = imDocs[0];
               
                if (currIMDoc.Measurements != null && currIMDoc.Measurements.Length != 0)
                {
                    if (imDocs.GetFirst(out var imDoc))
                    {
                        do
                        {
                            var newItem = imDoc;
                            newItem.ID = ed_imDocs.NextAvailID();
                            newItem.ProviderName = newItem.GetProviderName(true);
                            newItem.DateImported = new XWDateTime(DateTime.Now, SaveFormat.TimeStamp); //XACT-9600 MET-265
                            ed_imDocs.Add(newItem);
                            hasAdded = true;
                        } while (imDocs.GetNext(ref imDoc));
                    }
                }
            }

#endif

#if false // Adds a parallel property measurement entry and reads the update's property list: the built EstimateDoc has none.
            // If no measurements were successfully added, create a structure and
            // add the sketch wrapdoc as a roof.  This way, users updating in car will get their
            // roof in a structure, assuming the update data contains a wrapdoc
            if (!hasAdded && updateData.SketchElement != null)
            {
                // Use new code copy estdoc to make a copy of the sketch data:
                var roofDoc = new RoofMeasurementDoc();
                roofDoc.ID = ed_rmDocs.NextAvailID();
                // The provider name stays null when the update has no property measurements.
                roofDoc.ProviderName = updateData.PropertyMeasurements.FirstOrDefault()?.GetProviderName(true);
                roofDoc.DateImported = new XWDateTime(DateTime.Now, SaveFormat.TimeStamp); //XACT-9600 MET-265

                Document doc = updateData.GetDOM();
                Element sketchElement = updateData.SketchElement;
                // The sketch element is copied together with its IDs into a new standalone
                // document, so the measurement bytes don't share nodes with the update DOM.
                Element copyOfSketchElement = doc.CopyElementWithID(sketchElement, true);
                Document copyDoc = new Document();
                copyDoc.AbsorbElement(copyOfSketchElement);
                copyDoc.HeadElement = copyOfSketchElement;
                Byte[] bArray = null;
                copyDoc.Write(ref bArray, false, false);
                roofDoc.Measurements = bArray;

                ed_rmDocs.Add(roofDoc);

                // Each roof gets a matching property entry built from the roof doc, with its own
                // next free ID.
                var parallelPMDoc = new PropertyMeasurementDoc(roofDoc);
                parallelPMDoc.ID = ed_pmDocs.NextAvailID();
                ed_pmDocs.Add(parallelPMDoc);
            }
#endif

            // Returns true only when at least one measurement was copied from the lists; the
            // sketch fallback alone reports false.
            if (!hasAdded)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Models the items currently inside of this estimate
        /// </summary>
        public ItemModelFactory ItemModelFactory => _itemModelFactory;
        public SketchModelFactory SketchModelFactory => _sketchModelFactory;

        // What 260's version of this model adds and the Android app (275) asks: the estimate's key, the sketch
        // operations and flatteners the item models were made with, and where the list view starts.
        public EstimateKeyPlus EstKey => EstimateData.ToKeyPlus();
        public ISketchOperations SketchOperations { get; private set; }
        public ItemsGroupFlattenerFactory ItemsGroupFlattenerFactory { get; private set; }
        public bool IsSketchLoaded => EstimateData.SketchLoaded;
        public bool IsXactContentsInstance => FactoryManager.PreferenceFactory.Create().IsXactContentsInstance;

        /// <summary>
        /// The group the list view starts at: group 1 with no sketch loaded, else the current sketch doc's group.
        /// </summary>
        public int ListViewStartingGroupId => IsSketchLoaded ? WorkspaceController.WrapDoc.SktDoc.GrpID : 1;

        /// <summary>
        /// Created on first use and kept; it keeps the EDPL it was built with even if EDPL is
        /// replaced later.
        /// </summary>
        public InspectionModel Inspection => _inspection ?? (_inspection = new InspectionModel(EDPL, FactoryManager.PreferenceFactory.Create()));
#if false // 260's RequiredInfoModel has no such constructor (nor one that fills its sections); only the Android app (275) reads it.
        /// <summary>
        /// A new model is built on every read and gets a null contacts source until
        /// InitContactsDataSource has run.
        /// </summary>
        public RequiredInfoModel RequiredInfo => new RequiredInfoModel(EDPL, Inspection, _xm8Operations, _contactsDataSource);
#endif
        public global::CustomForms.Shared.FormsListModel FormsList => new global::CustomForms.Shared.FormsListModel(EstimateData);
        public IAdminInfoModel AdminInfo => new AdminInfoModel(EstimateData, _xm8Operations);
        public ScopeTypeModel ScopeType => _scopeType ?? (_scopeType = new ScopeTypeModel(_xm8Operations));
        public CoverageLossModel Coverage => new CoverageLossModel(EstimateData, _xm8Operations, IsXactContentsInstance);
        public LossInformationModel LossInfo => new LossInformationModel(EstimateData.EstimateDoc.Adm, EstimateData.Xm8State.Xm8Tables.ProfileData,
            new LossSettings(EstimateData.EstimateDoc.Info, EstimateData.EstimateDoc.Adm.CoverageLossInfo, EstimateData.Xm8State),
            EstimateData.Xm8State.Translator, _xm8Operations, EstimateData.EstimateDoc.Info.IsFemaFlood);
        public DatesModel Dates => new DatesModel(EstimateData.EstimateDoc.Info, EstimateData.EstimateDoc.Adm, new Xm8EstimateOperations(EstimateData.Xm8State));
        public PersonnelModel Personnel => new PersonnelModel(EstimateData, new Xm8EstimateOperations(EstimateData.Xm8State), _contactsDataSource);
        public AddOnsModel Addons => new AddOnsModel(_xm8Operations, new Xm8EstDataOperations(EstimateData), _itemEntryOperations, EstimateData.EstimateDoc.Info.HasParent);
        public ReportTextModel ReportText => new ReportTextModel(EstimateData.EstimateDoc.Info.ProfileCode, EstimateData.EstimateDoc.Prm, new Xm8EstimateOperations(EstimateData.Xm8State));
        public PricingModel Pricing
        {
            get
            {
                // Reloads the price list when the estimate's price list name has changed since
                // EDPL was built.
                if (EDPL == null || IsEDPLPriceListOutOfDate())
                    CreateOrLoadPriceList();

                return new PricingModel(EDPL);
            }
        }

        private bool IsEDPLPriceListOutOfDate()
        {
            // Out of date means either a name is set but no list is loaded, or the loaded list's
            // name differs from the estimate's.
            return EDPL.PL == null && !string.IsNullOrEmpty(EstimateData.EstimateDoc.Prm.PriceList) ||
                   EDPL.PL != null && EDPL.PL.PLDoc.PLInfo.Name != EstimateData.EstimateDoc.Prm.PriceList;
        }

        public DocumentsModel Reports
        {
            get
            {
                var reportsPath = Path.Combine(_baseDataPath, ProjectGUID, ReportsPath);
                // Creates the folder on every read; this does nothing if it already exists.
                Directory.CreateDirectory(reportsPath);

                var availableReports = new AvailableReportsModel(_xm8Operations);
                var downloadManager = Singleton<DocumentDownloadManager<ReportDownload>>.Instance;
                var fileSystem = new CryptoFileSystem();

                var reports = new DocumentsModel(_xm8Operations, EstimateData, availableReports,
                    downloadManager, fileSystem, reportsPath);

                // The codes are set after construction, from the estimate as it is when the
                // property is read.
                availableReports.ProfileCode = EstimateData.EstimateDoc.Info.ProfileCode;
                availableReports.ProjectCode = EstimateData.EstimateDoc.Info.ProjCode;
                reports.ProfileCode = EstimateData.EstimateDoc.Info.ProfileCode;
                reports.ProjectCode = EstimateData.EstimateDoc.Info.ProjCode;
                reports.ProjectGUID = EstimateData.EstimateDoc.Info.ProjectGUID;

                return reports;
            }
        }

        public DocumentsModel DocumentAttachments
        {
            get
            {
                var attachmentsPath = Path.Combine(_baseDataPath, ProjectGUID, DocumentAttachmentsPath);
                Directory.CreateDirectory(attachmentsPath);

                var availableAttachments = new AvailableAttachmentsModel(EstimateData);
                var downloadManager = Singleton<DocumentDownloadManager<AttachmentDownload>>.Instance;
                var fileSystem = new CryptoFileSystem();

                var attachments = new DocumentsModel(_xm8Operations, EstimateData, availableAttachments,
                    downloadManager, fileSystem, attachmentsPath)
                {
                    ProfileCode = EstimateData.EstimateDoc.Info.ProfileCode,
                    ProjectCode = EstimateData.EstimateDoc.Info.ProjCode,
                    ProjectGUID = EstimateData.EstimateDoc.Info.ProjectGUID
                };

                return attachments;
            }
        }

        public IPhotoAlbumModel Photos
        {
            get
            {
                var fileSystem = new CryptoFileSystem();
                var builder = new PhotoAlbumBuilder(this, fileSystem, FullPhotoAttachmentPath);
                return builder.AllImagesAlbum;
            }
        }

        public IPhotoAlbumModel Videos
        {
            get
            {
                var fileSystem = new CryptoFileSystem();
                // Videos use an empty attachment path, since only the videos album is taken from
                // this builder.
                var builder = new PhotoAlbumBuilder(this, fileSystem, string.Empty);
                return builder.VideosAlbum;
            }
        }

        public string FullPhotosPath => GetFullPhotosPath(ProjectGUID);

        /// <summary>
        /// Same folder as FullPhotosPath; photos are stored in the Attachments directory.
        /// </summary>
        public string FullPhotoAttachmentPath => GetFullPhotosPath(ProjectGUID);

        public string FullVoiceNoteAttachmentPath => GetFullVoiceNotesPath(ProjectGUID);

        public string FullVideosPath => GetFullVideosPath(ProjectGUID);

        public AttachmentCache PhotoAttachmentsCache
        {
            get
            {
                var attachmentsPath = FullPhotoAttachmentPath;
                // The photo cache lives under the base data path, but the voice note cache lives
                // under the preference data directory.
                var cachePath = Path.Combine(_baseDataPath, ProjectGUID, CachePath);
                var cryptoFileSystem = new CryptoFileSystem();
                var photoAttachmentCache = new AttachmentCache(cryptoFileSystem, attachmentsPath, cachePath);
                return photoAttachmentCache;
            }
        }

        public AttachmentCache VoiceNoteAttachmentsCache
        {
            get
            {
                var attachmentsPath = FullVoiceNoteAttachmentPath;
                var cachePath = GetFullVoiceNoteCachePath(ProjectGUID);
                var cryptoFileSystem = new CryptoFileSystem();
                var voiceNoteAttachmentCache = new AttachmentCache(cryptoFileSystem, attachmentsPath, cachePath);
                return voiceNoteAttachmentCache;
            }
        }

        public ContactsJSONDataSource ContactsDataSource => _contactsDataSource;

        public static string GetFullPhotosPath(string projectGuid)
        {
            // These static paths use the preference data directory, not _baseDataPath, so both
            // roots must agree for all files of a project to sit together.
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, projectGuid, "Attachments");
        }

        public static string GetFullVideosPath(string projectGuid)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, projectGuid, "Videos");
        }

        public static string GetFullVoiceNotesPath(string projectGuid)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, projectGuid, "VoiceNotes");
        }

        public static string GetFullVoiceNoteCachePath(string projectGuid)
        {
            return Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, projectGuid, CachePath, "VoiceNotes");
        }

        public async Task<bool> DownloadProjectImagesAsNecessaryAsync(EstData estData)
        {
            // The cast uses as, so any image item that is not a ProjImageDoc gives null and throws
            // when its thumbnail file is read.
            var attachmentIds =
                from item in estData.EstimateDoc.Images.Items
                select item as ProjImageDoc into projImageDoc
                select projImageDoc.GetThumbnailImageFile(false);

            var profileCode = estData.EstimateDoc.Info.ProfileCode;
            var projectCode = estData.EstimateDoc.Info.ProjCode;
            var projectGuid = estData.EstimateDoc.Info.ProjectGUID;

            var model = new ProjectImagesDownloadModel(_baseDataPath, attachmentIds, profileCode, projectCode, projectGuid)
            {
                OnImagesDownload = OnImagesDownload
            };

            // The false argument is passed as is to the thumbnail download.
            var successful = await model.DownloadThumbNailImagesIfNeeded(false);

            return successful;
        }

        public async Task<bool> DownloadProjectVideoThumbnailsAsNecessaryAsync(EstData estData)
        {
            var videoDocs = estData.EstimateDoc.Videos.Items;

            var profileCode = estData.EstimateDoc.Info.ProfileCode;
            var projectCode = estData.EstimateDoc.Info.ProjCode;
            var projectGuid = estData.EstimateDoc.Info.ProjectGUID;

            var estKey = new EstimateKeyPlus(estData.Xm8State.Instance, profileCode, projectCode, projectGuid);
            var model = new ProjectVideoThumbnailsDownloadModel(_baseDataPath, videoDocs, estKey)
            {
                OnVideoThumbnailsDownload = (key, ids) => OnVideoThumbnailsDownload?.Invoke(key.ProfileCode, key.ProjectName, ids)
            };

            var successful = await model.DownloadThumbNailImagesIfNeededAsync(false);

            return successful;
        }

        public void InitContactsDataSource(IPreferences prefs)
        {
            _contactsDataSource = new ContactsJSONDataSource(prefs.ContactsJSONFile);

            var claimRep = new ClaimRepContactModel(EstimateData.EstimateDoc.Contacts.ClaimRep);
            // A default contact is applied only when the estimate has no claim rep.
            if (claimRep.IsEmpty())
            {
                var defaultRep = _contactsDataSource.GetDefaultContactOrNull();
                if (defaultRep != null)
                {
                    claimRep.FromContactJSON(defaultRep, _contactsDataSource.GetDefaultQuickCodeOrNull());
                    claimRep.SaveToContactDoc(true);

                    var estimator = new ContactModel(AdminContactType.Estimator, EstimateData.EstimateDoc.Contacts.Estimator);
                    // The estimator is filled from the default claim rep only when empty and only
                    // when a default rep was applied.
                    if (estimator.IsEmpty())
                    {
                        estimator.UpdateContact(claimRep);
                        estimator.SaveToContactDoc(true);
                    }
                }
            }
        }
    }
}
