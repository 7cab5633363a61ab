/*
 * Acts as an IHost with no estimating application behind it. Most members return fixed values
 * (false, null, empty strings or collections, Status.OK or Status.ErrorUnknown) or do nothing, so
 * the sketch side can run on its own. A few members hold real state. AddUndo snapshots the
 * document set through AppDoc, and Undo restores the newest snapshot and notifies the Workspace.
 * SetMetric drives both HasFeature and every construction-defaults factory. AddImage hands out
 * increasing image IDs. ItemDefsPath points GetSketchItemDefsDoc at an XML file on disk. Set
 * AppDoc before relying on AddUndo, and set Workspace if restored undos must refresh the view.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public class SketchClientNoOp : IHost
    {
        /// <summary>
        /// Holds the parsed snapshots produced by AddUndo. Undo reads bytes from it and then pops,
        /// IsUndoAvailable and PopUndo forward to it, and ClearUndos empties it.
        /// </summary>
        private readonly NoOpUndos _undos = new NoOpUndos();
        /// <summary>
        /// Nothing in this class assigns this field, so LastError reports the empty string for the
        /// life of the object.
        /// </summary>
        private string _lastError = string.Empty;
		/// <summary>
		/// Starts false and changes only through SetMetric. HasFeature reads it for both Metric and
		/// GlobalFeature, and each Get...Defaults method passes it to SetDefaults.
		/// </summary>
		private bool _useMetric = false;

		/// <summary>
		/// Set only by the constructor and exposed read-only through StateVars. The constructor
		/// does not check it for null.
		/// </summary>
		protected StateVariables _stateVars;
		/// <summary>
		/// Document being edited, set through AppDoc. AddUndo serializes it and Undo reopens it
		/// from snapshot bytes.
		/// </summary>
		protected IDocument _doc;
		/// <summary>
		/// Set through Workspace. Undo checks it for null before asking it to refresh, so undo
		/// still restores the document when no workspace is attached.
		/// </summary>
		protected ISketchWorkspace _workspace;
		protected IUserPreferences _userPreferences;
        /// <summary>
        /// File path read by GetSketchItemDefsDoc. A null, empty or missing path makes that method
        /// return null.
        /// </summary>
        protected string _itemDefsPath;

		/// <summary>
		/// Backing store for the DeleteFromSketch property; it is only stored and returned here.
		/// </summary>
		private bool _deleteFromEstimate = false;

		/// <summary>
		/// This flag and the next back AerialSketchHelpPreference and AerialSketchLicenseAccepted.
		/// Both start false and are only stored and returned.
		/// </summary>
		private bool _showAerialHelp = false;
		private bool _aerialLicAccepted = false;

        /// <summary>
        /// Next ID AddImage will return. It starts at 1 and is never reset except by constructing a
        /// new instance.
        /// </summary>
        private int _nextImageID = 1;

		/// <summary>
		/// Backing store for the virtual MultiplbrimeRelDocs property.
		/// </summary>
		private bool _multiplbrimeRelDocs = false;
		/// <summary>
		/// No setter writes this field, so ShowScrollbar reports false.
		/// </summary>
		private bool _showScrollbar = false;

		protected bool _hasUnsavedChanges = false;

		/// <summary>
		/// Null until SetPropGridCatState is called. After that, GetPropGridCatState returns the
		/// same dictionary instance the caller supplied.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, bool> _catMap = null;

		/// <summary>
		/// Backing store for SkMode. The constructor assigns the same default again.
		/// </summary>
		private SketchMode _sketchMode = SketchMode.IXRERIO;

		/// <summary>
		/// This property and the next are read by HasFeature for AllowRoofImportFromFile and
		/// AllowRoofLineHotKeys, so setting them changes the reported features straight away.
		/// </summary>
		public bool AllowRoofImport { get; set; } = false;
		public bool AllowRoofLineHotKeys { get; set; } = false;

		/// <summary>
		/// Stores the state variables and resets the image counter, sketch mode and scrollbar flag
		/// to the same values their initializers already gave.
		/// </summary>
		public SketchClientNoOp( StateVariables stateVars )
		{
			_stateVars = stateVars;
			_nextImageID = 1;
			_sketchMode = SketchMode.IXRERIO;
			_showScrollbar = false;
		}
		/// <summary>
		/// No price list or estimate is attached, so every SKU quantity comes back as 0.0.
		/// </summary>
		public double GetSKUQty( string cat, string sel, string sku, int rootGrpID ) { return 0.0; }

		public bool SketchLoaded { get; set; }

		public bool ShowScrollbar
		{
			get { return _showScrollbar; }
		}

		public bool DeleteFromSketch
		{
			get { return _deleteFromEstimate; }
			set { _deleteFromEstimate = value; }
		}

		public IDocument AppDoc
		{
			get { return _doc; }
			set { _doc = value; }
		}

        public string ItemDefsPath
        {
            get { return _itemDefsPath; }
            set { _itemDefsPath = value; }
        }

        /// <summary>
        /// Snapshots the current document for undo. The document writes itself into a byte buffer,
        /// and on success the buffer is parsed into a fresh SketchXMLDocument and handed to the
        /// undo store. The return value is Write's result: false with no AppDoc, or false when
        /// Write fails, and in both cases nothing is stored.
        /// </summary>
        public bool AddUndo()
		{
			if ( _doc is null )
			{
				return false;
			}

			bool wr = _doc.Write(out byte[] undoBuf);
			if ( wr )
			{
				ISketchXMLDocument xmlDoc = new SketchXMLDocument();
				xmlDoc.ReadFromBuffer(undoBuf);
				_undos.AddUndo(xmlDoc);
			}

			return wr;

		}

		/// <summary>
		/// Reports true unconditionally after emptying the undo store.
		/// </summary>
		public bool ClearUndos()
		{
			_undos.ClearUndos();
			return true;
		}

		/// <summary>
		/// Answers feature queries from fixed values and the instance's own flags. HandlesUndos,
		/// UsbrimeRelRoofTransitionVars and RoofsExcludeUngroupedValleys are true; Metric and
		/// GlobalFeature both follow _useMetric; the two roof flags follow their properties; any
		/// other id falls through to false. Example: after SetMetric(true), HasFeature(Metric) and
		/// HasFeature(GlobalFeature) are both true, while HasFeature(AllowRoofImportFromFile) stays
		/// false until AllowRoofImport is set.
		/// </summary>
		public bool HasFeature( ClientFeature id )
		{
			switch ( id )
			{
			case ClientFeature.HandlesUndos:
				return true;
			case ClientFeature.Metric:
				return _useMetric;
			case ClientFeature.GlobalFeature:
				return _useMetric;
			case ClientFeature.AllowRoofImportFromFile:
				return AllowRoofImport;
			case ClientFeature.AllowRoofLineHotKeys:
				return AllowRoofLineHotKeys;
			case ClientFeature.UsbrimeRelRoofTransitionVars:
				return true;
			case ClientFeature.RoofsExcludeUngroupedValleys:
				return true;
			}
			return false;
		}


		public bool IsUndoAvailable()
		{
			return _undos.IsUndoAvailable();
		}

		public bool PopUndo()
		{
			return _undos.PopUndo();
		}

		/// <summary>
		/// Redo is not supported: this and IsRedoAvailable report false, and the undo path keeps no
		/// redo history.
		/// </summary>
		public bool Redo()
		{
			return false;
		}

		public bool IsRedoAvailable()
		{
			return false;
		}

		public bool SaveEstimate()
		{
			return false;
		}
		/// <summary>
		/// Restores the newest snapshot. The bytes are taken from GetUndoInstance and the document
		/// reopened from them before PopUndo is called, and only then is the workspace told the
		/// sketch changed and asked to refresh. The return value is false whether or not a snapshot
		/// was applied, so callers must check IsUndoAvailable first rather than test the result.
		/// </summary>
		public bool Undo()
		{
			if ( _undos.IsUndoAvailable() )
			{
				byte[] bytes = _undos.GetUndoInstance();
				_doc.OpenDocument(bytes);
				_undos.PopUndo();
                if (Workspace != null)
                {
                    Workspace.ClientModifiedSketch();
                    Workspace.RefreshCtrl(false, true, false);
                }
            }

			return false;
		}

        /// <summary>
        /// Audit trail entries are discarded; both overloads do nothing.
        /// </summary>
        public void AddAuditTrailItem(SketchAuditType type, string notes) { }

        public void AddAuditTrailItem(SketchAuditType type, string notes, int numItems) { }

        public void UIExchangeFromSketch() { }

		/// <summary>
		/// Ignores the image bytes, timestamp and optional arguments and only allocates an ID.
		/// Example: on a new instance, the first call returns 1 and the second returns 2.
		/// </summary>
		public virtual int AddImage(string type, byte[] image, System.DateTime dt, System.Func<string> getNextAvailExtID = null, string textureId = null, string inspectionImageMetaData = null)
		{
			int id = _nextImageID;
			_nextImageID += 1;
			return id;
		}

		/// <summary>
		/// Each AddLineItem overload and DragDropLineItem reports ErrorUnknown, because there is no
		/// estimate to hold line items.
		/// </summary>
		public Status AddLineItem(ISketchTransferItemDoc item, uint itemID, uint grpID)
		{
			return Status.ErrorUnknown;
		}

		public Status AddLineItem(string code, uint grpID, int algorithmType)
		{
			return Status.ErrorUnknown;
		}

		public Status AddLineItem(string code, string act, string calc, uint grpID, int algorithmType)
		{
			return Status.ErrorUnknown;
		}

		public Status DragDropLineItem(int itemID, uint grpID, ref string catSel, bool trial)
		{
			return Status.ErrorUnknown;
		}

		public bool IsKitchenOrBath(SktGroupingType t) { return false; }

		public bool IsBath(SktGroupingType t) { return false; }

		public string GetGroupUIName(SktGroupingType t) { return string.Empty; }

		public string GetGroupDescription(SktGroupingType t) { return string.Empty; }

		public void PrintFlooringCuts(System.IntPtr owner, string currentUICulture) { }

		public bool AreTranslationsNecessary() { return false; }

        public bool AreVariablesUsed(GroupingElement grpElt, System.Collections.Generic.List<string> names) { return false; }

        public bool AttachToNewParent(int parentGrpID, GroupingElementCollection grpEltList) { return false; }

		/// <summary>
		/// Joins category and selection with nothing between them. Example: BuildCode("AB", "12")
		/// gives "AB12".
		/// </summary>
		public string BuildCode(string cat, string sel) { return string.Format("{0}{1}", cat, sel); }

		/// <summary>
		/// Builds on the two-part overload and appends the activity in parentheses. Example:
		/// BuildCode("AB", "12", "R") gives "AB12 (R)".
		/// </summary>
		public string BuildCode(string cat, string sel, string act) { return string.Format("{0} ({1})", BuildCode(cat, sel), act); }

		public Status CanWeInsertGroupingElement(GroupingElement element) { return Status.OK; }

		public Status UpdateLineItemOptions(uint itemID, string ItemOptions, string sku) { return Status.OK; }

		public Status ClearDimensions(GroupingElement element) { return Status.OK; }

		/// <summary>
		/// Commit reports ErrorUnknown, while delete and option-update calls on line items report
		/// OK.
		/// </summary>
		public Status CommitLineItem(uint grpID, uint itemID, int sketchCreated) { return Status.ErrorUnknown; }

        public int Communicate(uint msg, uint data1, uint data2)
        {
            return 0;
        }

        public bool ContainsLineItems(GroupingElement grpElt) { return false; }

        public bool ContainsSpecifiedLineItem(GroupingElement grpElt, System.Collections.Generic.List<string> objCode, char deliminator) { return false; }

		public virtual bool CopyTemplate(bool oldShared, string oldName, bool newShared, string newName) { return false; }

		public virtual void CopyTemplateAsync(bool oldShared, string oldName, bool newShared, string newName,
			System.Action<bool> callback)
		{
		}

		public uint CreateLineItemFromTransferItem(uint grpID, ISketchTransferItemDoc item) { return 0; }

		/// <summary>
		/// Returns a new plain object as an opaque token. AddToPasteItemSet and
		/// PasteItemPostProcess accept it and ignore it.
		/// </summary>
		public object CreatePasteItemSet(int grpID) { return new object(); }

		public void AddToPasteItemSet(object pasteSet, ISketchTransferItemDoc item) { }

		public void PasteItemPostProcess(object pasteSet) { }

		/// <summary>
		/// Lets any item through with an empty error string.
		/// </summary>
		public bool TestItemsForPaste(ISketchTransferItemDoc item, out string error) { error = ""; return true; }

        public void DeleteGroupItems( int grpID, int AlgorithmType ) { }

		/// <summary>
		/// Reports group 1 for every read and discards any value assigned.
		/// </summary>
		public int CurrentGrpID
		{
			get { return 1; }
			set { }
		}

		public void Deactivated() { }

		public Status DeleteGroupingElement(GroupingElement element, bool slideChildren ) { return Status.OK; }

		public Status DeleteGroupingElement(GroupingElement element) { return Status.OK; }

		public Status DeleteLineItem(uint itemID) { return Status.OK; }

        public Status DeleteAllLineItemsByAlgoType(int algorithmType, System.Collections.Generic.HashSet<int> fromGrpIDs) { return Status.OK; }

        public Status DeleteSumItem(int sumID, string groupMarks) { return Status.OK; }

		/// <summary>
		/// Template deletion reports success even though no template store exists, while copy,
		/// rename, save and load report false.
		/// </summary>
		public virtual bool DeleteTemplate(bool shared, string templateName) { return true; }

		/// <summary>
		/// Like the other template Async methods here, this never invokes its callback, so code
		/// waiting on the callback gets no result.
		/// </summary>
		public virtual void DeleteTemplateAsync( bool shared, string templateName, System.Action<bool> callback)
		{
		}


		public void DimensionRoom(int groupID) { }

		public Status DoesGroupingRoomExist(GroupingElement element) { return Status.OK; }

        /// <summary>
        /// Reports true on every read and ignores writes.
        /// </summary>
        public bool EnableSpeechAudio { get { return true; } set { } }

        /// <summary>
        /// Does not split the code: the whole string goes to cat and sel is empty. So it does not
        /// undo BuildCode; "AB12" yields cat "AB12" and sel "".
        /// </summary>
        public void ExtractCodePieces(string itemCode, out string cat, out string sel)
        {
            cat = itemCode;
            sel = string.Empty;
        }

        public Status ExtractElement(ref GroupingElement grpElt) { return Status.ErrorUnknown; }

        public bool GetFromPLAsUsedInEstimate(ref ISketchTransferItemDoc trItem, string cat, string sel, string act) { return false; }

        public void GetLinItems( int grpID, System.Collections.Generic.List<ISketchTransferItemDoc> nonSketchItems, bool isUsedOutsideEstimate) { }

        public void GetAlgorithmItems( int grpID, int algorithmType, System.Collections.Generic.List<ISketchTransferItemDoc> algItems ) { }
        public bool ContainsAlgorithmItems( int grpID, int algorithmType ) { return false; }

        public void GetAlgorithmItemsByGroupCollection( System.Collections.Generic.List<int> groups, System.Collections.Generic.List<ISketchTransferItemDoc> sketchItems, int algorithmType) {}
        public void GetAllLinItemIDs(uint grpID, System.Collections.Generic.List<uint> linItemIDs) { }

        public void GetAllLinItemIDpOpts(uint sumID, int[] grpIDs, System.Collections.Generic.List<uint> linItemIDs, System.Collections.Generic.List<string> lineOptions) { }

        public void GetLinItemsLikeItem(int grpID, ISketchTransferItemDoc item, System.Collections.Generic.List<ISketchTransferItemDoc> linItems) { }

        public ISketchTransferItemDoc GetLinItemLikeItem(ISketchTransferItemDoc newItem, System.Collections.Generic.List<ISketchTransferItemDoc> linItems) { return null; }

        public bool DoesFlooringExist(int rootGrpID) { return false; }

		public ISketchTransferItemDoc TransferItemFromString(string item) { return null; }

        public string TransferItemToString(ISketchTransferItemDoc item) { return ""; }

		/// <summary>
		/// Calls onComplete synchronously with null image bytes, the requested id echoed back, an
		/// empty string and three zeros. A null onComplete is allowed and skipped.
		/// </summary>
		public virtual void GetImageByID(int id, System.Action<byte[], int, string, double, double, double> onComplete)
		{
			onComplete?.Invoke(null, id, "", 0.0, 0.0, 0.0);
		}

		public int GetImageIDByTextureID(string textureId) { return 0; }

		public string GetTextureIDByImageID(int imageId) { return ""; }

		public void ResetImageInspectionImageAnnotations(string imageId, ImageAnnotationData annotations, System.Collections.Generic.List<int> validColors) { }

		/// <summary>
		/// Returns a new empty dictionary on each call, so callers may change it freely.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> GetImageMetaDataMap()
		{
			return new System.Collections.Generic.Dictionary<string, string>();
		}

		public bool WriteImageMetaDataMapEntry(string textureId, string metadata)
		{
			return false;
		}

		public bool HasImageMetaData()
		{
			return false;
		}

		public void GetItemsByGroupCollection( System.Collections.Generic.List<int> groups, System.Collections.Generic.List<ISketchTransferItemDoc> sketchItems ) { }

		public void GetSumItemMarkedQtyAndAmt(string groupMarks, int sumID, out double qty, out double total) { qty = 0.0; total = 0.0; }

		public ISketchTransferItemDoc GetAttachedItem() { return null; }

		public Status GetCurrentlySelected(GroupingElementCollection groups) { return Status.ErrorUnknown; }

        public bool CreateExportXMLSmartobject(string fileName, out string reason) { reason = ""; return false; }

        public bool CanBeExported() { return false; }

        public void UpdateImageInspectionModeDropdown(bool includeExteriors) { }

        public void GetDefAct(ref string defAct) { }

        public ISketchTransferItemDoc GetFirstItem() { return null; }

		public int GetFirstPhase(ref string phaseDesc) { return 0; }

		public string GetEstimateName() { return string.Empty; }

		public string GetEstimateOwner() { return string.Empty; }

        public void GetInsuredAndClaimNumberForPrint(out string insured, out string claim) { insured = ""; claim = ""; }

        public void GetCompanyLogoAndFooterText(out object logo, out string footerText) { logo = null; footerText = null; }


		/// <summary>
		/// No templates exist, so the first and next template lookups both return an empty name
		/// with shared set false.
		/// </summary>
		public virtual string GetFirstTemplate(out bool shared)
		{
			shared = false;
			return string.Empty;
		}

		public virtual void GetFirstTemplateAsync(System.Action<bool, string> callback)
		{
		}

		/// <summary>
		/// Never calls onComplete, unlike the synchronous GetGroupNames, which returns an empty
		/// dictionary.
		/// </summary>
		public void GetGroupNamesAsync(System.Action<System.Collections.Generic.Dictionary<string, SktGroupingType>> onComplete)
		{ }

		public virtual System.Collections.Generic.Dictionary<string, SktGroupingType> GetGroupNames()
		{
			return new System.Collections.Generic.Dictionary<string, SktGroupingType>();
		}
		public void GetGroupDisplayNamesAsync(System.Action<System.Collections.Generic.Dictionary<string, SktGroupingType>> onComplete)
		{ }

		/// <summary>
		/// Builds a new dictionary of 38 fixed room names on each call, with capacity 50. Only
		/// "Room" maps to SktGroupingType.Room; every other name maps to Parallel. "Entry/Foyer"
		/// and "Foyer/Entry" are separate keys. The initializer calls Add, so a repeated key added
		/// to this list would throw ArgumentException each time the method runs.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, SktGroupingType> GetGroupDisplayNames()
		{
			var groupDict = new System.Collections.Generic.Dictionary<string, SktGroupingType>(50)
			{
				{ "Area", SktGroupingType.Parallel },
				{ "Basement", SktGroupingType.Parallel },
				{ "Bathroom", SktGroupingType.Parallel },
				{ "Bedroom", SktGroupingType.Parallel },
				{ "Breakfast Area/Room", SktGroupingType.Parallel },
				{ "Closet", SktGroupingType.Parallel },
				{ "Computer Area/Room", SktGroupingType.Parallel },
				{ "Deck", SktGroupingType.Parallel },
				{ "Dining Room", SktGroupingType.Parallel },
				{ "Entry/Foyer", SktGroupingType.Parallel },
				{ "Family Room", SktGroupingType.Parallel },
				{ "Foyer/Entry", SktGroupingType.Parallel },
				{ "Game Room", SktGroupingType.Parallel },
				{ "Garage", SktGroupingType.Parallel },
				{ "Guest Room", SktGroupingType.Parallel },
				{ "Hallway", SktGroupingType.Parallel },
				{ "Hobby Area/Room", SktGroupingType.Parallel },
				{ "Kitchen", SktGroupingType.Parallel },
				{ "Laundry Room", SktGroupingType.Parallel },
				{ "Library", SktGroupingType.Parallel },
				{ "Linen Closet", SktGroupingType.Parallel },
				{ "Living Room", SktGroupingType.Parallel },
				{ "Lobby", SktGroupingType.Parallel },
				{ "Master Bath", SktGroupingType.Parallel },
				{ "Master Bedroom", SktGroupingType.Parallel },
				{ "Office", SktGroupingType.Parallel },
				{ "Pantry", SktGroupingType.Parallel },
				{ "Patio", SktGroupingType.Parallel },
				{ "Play Area/Room", SktGroupingType.Parallel },
				{ "Pool Enclosure", SktGroupingType.Parallel },
				{ "Porch", SktGroupingType.Parallel },
				{ "Room", SktGroupingType.Room },
				{ "Stairway", SktGroupingType.Parallel },
				{ "Storage Area/Room", SktGroupingType.Parallel },
				{ "Utility Room", SktGroupingType.Parallel },
				{ "Vanity Area/Room", SktGroupingType.Parallel },
				{ "Walk-in Closet", SktGroupingType.Parallel },
				{ "Work Area/Room", SktGroupingType.Parallel },
			};
			return groupDict;
		}

		public IStaircaseRefWin GetIStaircaseRefWin() { return null; }

		public IPriceList GetIPriceList(bool loadSharedDefault) { return null; }

		public bool GetDefaultRecoverable() { return false; }

		/// <summary>
		/// Both coverage lists come back as null rather than empty, so callers must check for null.
		/// </summary>
		public System.Collections.Generic.List<System.Tuple<int, string>> GetCoverageList() { return null; }

        public System.Collections.Generic.List<System.Tuple<int, string>> GetCodeUpgradeCoverageList() { return null; }

		public virtual bool GetImageTypeByID(int id, out string type)
		{
			type = string.Empty;
			return false;
		}

		/// <summary>
		/// Reports OK but leaves the passed item reference as it was.
		/// </summary>
		public Status GetLineItem(uint itemID, ref ISketchTransferItemDoc item) { return Status.OK; }

        /// <summary>
        /// Sets act to null rather than to an empty string.
        /// </summary>
        public void GetLineItemAct( ref string act ) { act = null; }

		public bool GetLineItemCalc(ref string calc) { return false; }

		public bool GetLineItemDesc(ref string desc) { return false; }

		public uint GetNextAvailLinID() { return 0; }

		public int GetNextPhase(ref string phaseDesc) { return 0; }

		public virtual string GetNextTemplate(out bool shared)
		{
			shared = false;
			return string.Empty;
		}

		public string GetPlItemDefaultAct(string itemCode) { return string.Empty; }

		public string[] GetRecentMacroList() { return null; }

		/// <summary>
		/// Returns a new zero-length array. The Async variant never calls its completion delegate.
		/// </summary>
		public int[] GetSketchCategoryTextureIDs(int categoryID) { return new int[0]; }

		public void GetSketchCategoryTextureIDsAsync(int categoryID, System.Action<int[]> complete)
		{
		}

		public void SetRenderAssetsApplicationID(string applicationGuid) { }

		/// <summary>
		/// Resolves against the process's current working directory at the time of the call, so
		/// changing that directory changes the result. Example: with working directory C:\work the
		/// result is C:\work\RenderAssets. The folder is not created here.
		/// </summary>
		public string GetRenderAssetsPath()
		{
			var path = Path.Combine(Directory.GetCurrentDirectory(), "RenderAssets");
			return path;
		}

		public void SetRenderAssetsUploadPath(string uploadPath) { }

		/// <summary>
		/// The upload path is the same folder as GetRenderAssetsPath, because
		/// SetRenderAssetsUploadPath stores nothing.
		/// </summary>
		public string GetRenderAssetsUploadPath()
		{
			var path = GetRenderAssetsPath();
			return path;
		}

		/// <summary>
		/// Reports a failed download synchronously through onComplete, carrying the requested path.
		/// A null onComplete is skipped.
		/// </summary>
		public void RenderAssetQueueDownload(string assetPathName, string projectGuid,
			System.Action<RenderAssetStatus> onComplete)
		{
			if (onComplete != null)
			{
				onComplete(new RenderAssetStatus(RenderAssetStatus.StatusType.Failed, assetPathName,
					RenderAssetStatus.TransferType.Download));
			}
		}

		/// <summary>
		/// Builds the Task with its constructor, so it starts unstarted and completes only after a
		/// caller calls Start; once run it yields a Failed download status for the path.
		/// </summary>
		public Task<RenderAssetStatus> RenderAssetDownloadAsync(string assetPathName, string projectGuid)
		{
			return new Task<RenderAssetStatus>(() => new RenderAssetStatus(RenderAssetStatus.StatusType.Failed,
				assetPathName, RenderAssetStatus.TransferType.Download));
		}

		/// <summary>
		/// Upload counterpart of RenderAssetQueueDownload: onComplete, if given, is called at once
		/// with a Failed status marked as an Upload.
		/// </summary>
		public void RenderAssetQueueUpload(string assetPathName, string rootPath, string projectGuid,
			System.Action<RenderAssetStatus> onComplete)
		{
			if (onComplete != null)
			{
				onComplete(new RenderAssetStatus(RenderAssetStatus.StatusType.Failed, assetPathName,
					RenderAssetStatus.TransferType.Upload));
			}
		}

		/// <summary>
		/// Also returns an unstarted Task, this one yielding a Failed upload status once started.
		/// </summary>
		public Task<RenderAssetStatus> RenderAssetUploadAsync(string assetPathName, string rootPath,
			string projectGuid)
		{
			return new Task<RenderAssetStatus>(() => new RenderAssetStatus(RenderAssetStatus.StatusType.Failed,
				assetPathName, RenderAssetStatus.TransferType.Upload));
		}

		public void RenderAssetsHeartbeat() { }

        public void RenderAssetsUpdate() { }

        /// <summary>
        /// Reports the update as complete because RenderAssetsUpdate does nothing.
        /// </summary>
        public bool RenderAssetsUpdateIsComplete() { return true; }

        /// <summary>
        /// Loads the item definitions file named by ItemDefsPath into a new SketchXMLDocument. It
        /// returns null when the path is null, empty or does not name an existing file. The file is
        /// read fresh on each call.
        /// </summary>
        public ISketchXMLDocument GetSketchItemDefsDoc()
		{

            if (string.IsNullOrEmpty(_itemDefsPath) || !System.IO.File.Exists(_itemDefsPath))
                return null;

            var xmldoc = new SketchXMLDocument();
            if (System.IO.File.Exists(_itemDefsPath))
            {
                xmldoc.ReadFromFile(_itemDefsPath);
                return xmldoc;
            }

            return null; 
		}

        /// <summary>
        /// Never calls OnComplete; the synchronous GetSketchItemDefsDoc is the only loader here.
        /// </summary>
        public void GetSketchItemDefsDocAsync(System.Action<ISketchXMLDocument> OnComplete)
        {
        }

        public virtual void GetSelectionItemsAsync(System.Action<System.Collections.Generic.Dictionary<int, SymObject>> onComplete)
        {

        }

		public virtual void GetSymbolItemAsync(int instance, int id, System.Action<SymObject> onComplete)
		{ }

        public string GetUserID() { return string.Empty;  }

		public string GetSketchItemDesc(ISketchTransferItemDoc item)
		{
			return string.Empty;
		}

		/// <summary>
		/// Calls complete synchronously with the id and an empty byte array. There is no null
		/// check, so complete must not be null.
		/// </summary>
		public void GetTextureImageAsync(string id, System.Action<string, byte[]> complete)
		{

            complete(id, new byte[0]); 
			
        }

		/// <summary>
		/// No textures exist: texRec comes back null and the result is false. The Async variant
		/// never calls its callback.
		/// </summary>
		public bool GetSketchTexture(int textureID, bool getImages, out SketchTexRec texRec)
		{
			texRec = null;
			return false;
		}

		public void GetSketchTextureAsync(int textureID, System.Action<SketchTexRec> callback)
		{
		}

		public int GetSketchTextureHighestID() { return 0; }

		public uint GetSummaryItemID(uint linID) { return 0; }
        public System.Collections.Generic.List<int> GetGroupsBySumID( int sumID )
        {
            return new System.Collections.Generic.List<int>();
        }

        /// <summary>
        /// Grouping edits such as Group, InsertGroupingElement and MarkGroup report OK without
        /// changing anything, and element is left as passed.
        /// </summary>
        public Status Group(GroupingElementCollection list, ref GroupingElement element)
		{
			return Status.OK;
		}

		public bool GroupingCodesSmartlist(System.IntPtr parentWin, GroupingElement element, bool showType)
		{
			return false;
		}

		public void GroupingCodesSmartlistAsync(object parent, GroupingElement element, bool showType,
			System.Action<GroupingElement> onComplete)
		{ }

		public bool GrpChildExists(int parentID, string code, int ignoreID) { return false; }

		public bool HasPriceList() { return false; }

        /// <summary>
        /// Reports -1 for every group id.
        /// </summary>
        public int GetGroupingIndex( int grpId ) { return -1; }

		public bool HasSketchGroupingInBranch(uint grpID) { return false; }

		public bool HasSketchGroupingParent(uint grpID) { return false; }

		public void HookupEstUICommunicate() { }

		public Status InsertGroupingElement(ref GroupingElement element) { return Status.OK; }

		/// <summary>
		/// Accepts any name as a valid grouping code.
		/// </summary>
		public bool IsNameInGrpCodeList(string name) { return true; }

		/// <summary>
		/// Write-only property whose value is discarded.
		/// </summary>
		public bool IsXactInfo { set { } }

        public bool HasItems => false;

        public bool ItemExistsInPl(string itemCode) { return false; }

		public bool ItemModificationInProgress { get { return false; } set { } }

		public bool IsDuplicateItem(uint grpID, ISketchTransferItemDoc trItem) { return false; }

		public void JumpToWindow(JumpID jumpID) { }

		public void RefreshView()
		{
        }

		/// <summary>
		/// Reads _lastError, which nothing in this class sets.
		/// </summary>
		public string LastError => _lastError;

		public Status LoadLineItemFromLin(uint itemID) { return Status.ErrorUnknown; }

		public ISketchTransferItemDoc GetItemFromSum(int sumID) { return null; }

		public int GetRoom(GroupingElement element) { return 0; }

		public ISketchTransferItemDoc LoadLineItemFromPriceList(string code) { return null; }

		public ISketchTransferItemDoc LoadLineItemFromPriceList(string cat, string sel, string act)
		{
			return null;
		}

		public ISketchTransferItemDoc LoadLineItemFromPriceList(string cat, string sel, string act, int grpID)
		{
			return null;
		}

		public virtual bool LoadTemplate(bool shared, string templateName, ref ISketchXMLDocument doc)
		{
			return false;
		}

		public virtual void LoadTemplateAsync(bool shared, string templateName, System.Action<bool, ISketchXMLDocument> callback)
		{
		}

		public Status MarkGroup(GroupingElement group, bool unMark) { return Status.OK; }

		public Status ModifyImage(System.IntPtr parentWin, ref string imageType, ref uint imageID, bool readOnly)
		{
			return Status.ErrorUnknown;
		}

		/// <summary>
		/// Every ModifyLineItem variant reports ErrorUnknown because no line items exist.
		/// </summary>
		public Status ModifyLineItem(uint grpID, uint itemID, int sketchCreated) { return Status.ErrorUnknown; }
		public Status ModifyLineItem(ISketchTransferItemDoc item) { return Status.ErrorUnknown; }
		public Status ModifyLineItemCalc(ISketchTransferItemDoc item) { return Status.ErrorUnknown; }

		public virtual bool MultiplbrimeRelDocs
		{
			get { return _multiplbrimeRelDocs; }
			set { _multiplbrimeRelDocs = value; }
		}

		/// <summary>
		/// Recalculation reports success without computing anything.
		/// </summary>
		public bool RecalculateQuantity(uint itemID) { return true; }

		public bool RecalculateAllQuantities(GroupingElement grp) { return true; }

        public virtual bool RemoveImage(uint imageID) { return true; }

		/// <summary>
		/// Reports -1 and shows no list.
		/// </summary>
		public int RoofMeasurmentsSmartList(System.IntPtr parentWin) { return -1; }

        public virtual System.Collections.Generic.List<RoofNameAndId> GetMeasurementNames(bool includeDate)
        {
            return null;
        }

        /// <summary>
        /// No measurements exist: both outputs come back null and the index is -1.
        /// </summary>
        public virtual int GetFirstMeasurement(out ISketchXMLDocument roof, out string providerName)
        {
            providerName = null;
            roof = null;
            return -1;
        }

        /// <summary>
        /// Sets status to Success even though no roof is returned and the result is false, so
        /// callers must test the return value rather than status.
        /// </summary>
        public virtual bool GetMeasurement(int roofIdx, out ISketchXMLDocument roof, out string providerName, MeasurementType type, out MeasurementStatus status)
        {
            status = MeasurementStatus.Success;
            providerName = null;
            roof = null;
            return false;
        }

        public bool MoveLineItems(object dimSrc, object fromSketchGroup, object toSketchGroup) { return false; }

		public virtual int GetMeasurementCount()
		{
			return 0;
		}

		public bool HasSketchImportedMeasurementDoc(int id, MeasurementType type)
		{
			return false;
		}

		public void SaveHasSketchImportedMeasurementDoc(int id, MeasurementType type)
		{ }

		public void AddMeasurement(ISketchXMLDocument measureDoc, string providerName, MeasurementType type)
		{ }

		/// <summary>
		/// Never calls hasMeasurement, so code waiting on it gets no answer.
		/// </summary>
		public void HasMeasurements(System.Action<bool> hasMeasurement)
		{ }

		public bool GetProperty(out ISketchXMLDocument piDoc)
		{
			piDoc = null;
			return false;
		}

		public Status RenameGroupingElement(ref GroupingElement newElement) { return Status.OK; }

		public virtual bool IsTemplateShared(string templateName, out bool shared)
		{
			shared = false;
			return false;
		}

		/// <summary>
		/// Unlike the other template Async methods, this one calls back synchronously with (false,
		/// false). There is no null check, so callback must not be null.
		/// </summary>
		public virtual void IsTemplateSharedAsync( string templateName, System.Action<bool, bool> callback)
		{
			callback(false, false);
		}

		public virtual bool TemplateExists(bool shared, string templateName) { return false; }

		public virtual bool RenameTemplate(bool oldShared, string oldName, bool newShared, string newName) { return false; }

		public virtual void RenameTemplateAsync(bool oldShared, string oldName, bool newShared, string newName,
			System.Action<bool> callback)
		{
		}

		public Status RenameVariables(GroupingElement grpElt, System.Collections.Generic.Dictionary<string, string> nameMap) { return Status.OK; }

		public void StartItemUpdating() { }

		public void EndItemUpdating() { }

		public void RetrieveMacro(int handle, int preceedingItemID) { }

		public void SaveMacro(int grpID) { }

		/// <summary>
		/// No template store exists, so saving reports false and the Async variant never calls
		/// back.
		/// </summary>
		public virtual bool SaveTemplate(bool shared, string templateName, bool system, ISketchXMLDocument doc) { return false; }

		public virtual void SaveTemplateAsync(bool shared, string templateName, bool system,
			ISketchXMLDocument doc,
			System.Action<bool> callback)
		{
		}

		public Status SetCurrentlySelected(GroupingElementCollection groups) { return Status.OK; }

		public Status SetDimensions(GroupingElement element) { return Status.OK; }

        public void SetFirstItem(ISketchTransferItemDoc item, ISketchTransferItemDoc attachedItem) { }

        /// <summary>
        /// Ignores onLargeImage and forwards to the virtual two-argument overload, so a subclass
        /// that overrides that overload changes both.
        /// </summary>
        public bool GetImportedUnderlayImage(long ID, System.Action<byte[]> onLargeImage, out ISketchUnderlayImage underlayImageDoc)
        {
            return GetImportedUnderlayImage(ID, out underlayImageDoc);
        }

        public virtual bool GetImportedUnderlayImage( long ID, out ISketchUnderlayImage underlayImageDoc )
        {
            underlayImageDoc = null;
            return false;
        }

        /// <summary>
        /// Stores nothing and returns null. Removal of one or all underlay images reports success.
        /// </summary>
        public virtual ISketchUnderlayImage AddImportedUnderlayImage(byte[] imageBytes, long origProjImageID)
        {
            return null;
        }

        public virtual bool RemoveImportedUnderlayImage( long ID ) { return true; }
        public virtual void RemoveAllImportedUnderlayImages() { }

		public bool SketchTextureAdd(SketchTexRec texRec) { return true; }

		public bool SketchesExist
		{
			get { return false; }
		}

		// No estimating application is attached, so this is not the online product.
		public bool IsOnlineType
		{
			get { return false; }
		}

		public virtual void SetChanged() { }

        /// <summary>
        /// Read-only view of the object passed to the constructor.
        /// </summary>
        public StateVariables StateVars
        {
            get { return _stateVars; }
        }

        /// <summary>
        /// Returns null. The Translate methods below copy their input to their output unchanged,
        /// which matches AreTranslationsNecessary reporting false.
        /// </summary>
        public ISketchTranslator Translator
		{
			get { return null; }
		}

		/// <summary>
		/// Identity mapping: display and stored calculation text are treated as the same string.
		/// </summary>
		public void TranslateCalcFromDisplay(string dispCalc, out string realCalc)
		{
			realCalc = dispCalc;
		}

		public void TranslateCalcToDisplay(string realCalc, out string dispCalc)
		{
			dispCalc = realCalc;
		}

		public void TranslateItemDefStringToDisplay(string realStr, out string dispStr)
		{
			dispStr = realStr;
		}

		public void TranslateItemPiecesToDisplay( string itemCode, out string dispItemCode, string realDesc, out string dispDesc )
		{
			dispItemCode = itemCode;
			dispDesc = realDesc;
		}

		/// <summary>
		/// Each out parameter receives its matching input unchanged, for example dispUnit =
		/// realUnit.
		/// </summary>
		public void TranslateItemPiecesToDisplay(string realCat,
												 out string dispCat, string realSel, out string dispSel,
												 string realAct, out string dispAct, string realDesc,
												 out string dispDesc, string realUnit, out string dispUnit)
		{
			dispCat = realCat;
			dispSel = realSel;
			dispAct = realAct;
			dispDesc = realDesc;
			dispUnit = realUnit;
		}

		public void TranslatePhaseDesc(int phaseID, string realPhase, out string displayPhase)
		{
			displayPhase = realPhase;
		}

		public void TranslatbrimeRelTemplateToDisplay(string realSkTemplate, out string dispSkTemplate)
		{
			dispSkTemplate = realSkTemplate;
		}

		public void TranslatbrimeRelTemplateFromDisplay(string dispSkTemplate, out string realSkTemplate)
		{
			realSkTemplate = dispSkTemplate;
		}

		public string TranslateGroupNameToDisplay(string realDesc) { return realDesc; }

		public string TranslateGroupNameFromDisplay(string dispDesc) { return dispDesc; }

		public void TranslateUnitCodeToDisplay(string realUnit, out string dispUnit)
		{
			dispUnit = realUnit;
		}

		/// <summary>
		/// Accepts any calculation as OK with value 0 and an empty error string; the calc text is
		/// not parsed.
		/// </summary>
		public Status ValidateLineItemCalc(string calc, uint grpID, ISketchTransferItemDoc trItem,
			out double value, out string errorStr)
		{
			value = 0;
			errorStr = string.Empty;
			return Status.OK;
		}

		public void VirtualKey(uint key, uint count, uint parms) { }

		/// <summary>
		/// Write-only property whose value is discarded.
		/// </summary>
		public bool WindowActive { set { } }

        /// <summary>
        /// Undo tests this for null, so leaving it unset only skips the refresh after an undo.
        /// </summary>
        public ISketchWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;
            }
        }

		public void RetrieveRecentMacro(int grpID, int preceedingItemID, int macIndex) { }

		public void UpdateLineItemQty(ISketchTransferItemDoc item) { }

		public bool RunCalcFormulaDialog(ISketchTransferItemDoc item, int grpID)
		{
			return false;
		}

		/// <summary>
		/// This and each Get...Defaults method below create a new options object on every call and
		/// call SetDefaults with two nulls, an empty string and the current metric flag. Calling
		/// SetMetric later does not change objects already returned, only those built afterwards.
		/// </summary>
		public IWallConstrOpts GetWallConstructionDefaults() 
		{
			var val = new WallConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IWallSurfaceConstrOpts GetWallSurfaceDefaults() 
		{
			var val = new WallSurfaceConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IFootingConstrOpts GetFootingConstructionDefaults() 
		{
			var val = new FootingConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IFloorConstrOpts GetFloorConstructionDefaults() 
		{ 
			var val = new FloorConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IFenceConstrOpts GetFenceConstructionDefaults() 
		{ 
			var val = new FenceConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IRoofConstrOpts GetRoofConstructionDefaults() 
		{ 
			var val = new RoofConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IRoofWallConstrOpts GetRoofWallConstructionDefaults() 
		{ 
			var val = new RoofWallConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IStaircaseConstrOpts GetStaircaseConstructionDefaults() 
		{ 
			var val = new StaircaseConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IDeckConstrOpts GetDeckConstructionDefaults() 
		{ 
			var val = new DeckConstrOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IElectricalOpts GetElectricalDefaults() 
		{ 
			var val = new ElectricalOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IPlumbingOpts GetPlumbingDefaults() 
		{ 
			var val = new PlumbingOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		public IInsulationOpts GetInsulationDefaults() 
		{ 
			var val = new InsulationOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val;
		}

		/// <summary>
		/// Last of the defaults factories; it follows the same pattern as the others.
		/// </summary>
		public IHVACOpts GetHVACDefaults() 
		{ 
			var val = new HVACOpts();
			val.SetDefaults(null, null, "", _useMetric);
			return val; 
		}

		/// <summary>
		/// Returns the stored dictionary itself, or null if SetPropGridCatState has not been
		/// called.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, bool> GetPropGridCatState() { return _catMap; }

        public void SetPropGridCatState(System.Collections.Generic.Dictionary<int, bool> catMap) { _catMap = catMap; }

        /// <summary>
        /// Ignores ele and upper-cases dispName with the current culture's rules. Example:
        /// "Kitchen" gives "KITCHEN". A null dispName throws NullReferenceException.
        /// </summary>
        public string GetValidGroupingCodeFromName( GroupingElement ele, string dispName )
		{
			return dispName.ToUpper();
		}

		/// <summary>
		/// Affects HasFeature at once and the construction defaults built after this call.
		/// </summary>
		public void SetMetric(bool useMetric) { _useMetric = useMetric; }

		/// <summary>
		/// Stores no credentials and reports success.
		/// </summary>
		public bool UpdateGalleryCredentials(string userName, string userPassword, StateVariables stateVars) { return true; }

        public bool AerialSketchHelpPreference
        {
            get { return _showAerialHelp; }
            set { _showAerialHelp = value; }
        }

        public bool AerialSketchLicenseAccepted
        { 
			get
			{
				return _aerialLicAccepted; 
			}
			
			set
			{
				_aerialLicAccepted = value; 
			} 
		}

		/// <summary>
		/// No estimate or price list exists, so each LoadDDItemFromPersistName overload and
		/// GetDDItemFromEstimate returns null.
		/// </summary>
		public SKDDItem LoadDDItemFromPersistName(string listTag, string selectedPersistName)
        {
            return null;
        }

        public SKDDItem LoadDDItemFromPersistName(string listTag, string selectedPersistName, bool loadDefaultSharedPL)
        {
            return null;
        }

        public SKDDItem LoadDDItemFromPersistName(string listTag, string selectedPersistName, long objID, string objName)
        {
            return null;
        }

        public SKDDItem GetDDItemFromEstimate(string listTag, string persistName)
        {
            return null;
        }

        /// <summary>
        /// Each Has...Items property reports false because no estimate items exist.
        /// </summary>
        public bool HasWallLiningItems { get { return false; } }
        public bool HasWallMetalStudItems { get { return false; } }
        public bool HasRoofWallMetalStudItems { get { return false; } }
        public bool HasMasonryFinishItems { get { return false; } }
        public string VarCodeToDisplay( string str ) { return str; }
        /// <summary>
        /// Get-only with no initializer and no assignment, so it reads false.
        /// </summary>
        public bool IsSolveLio { get; }

        /// <summary>
        /// The private setters are not used in this class, so UserCode and ProfileCode read null,
        /// and InstanceType holds the enum's default value.
        /// </summary>
        public string UserCode { get; private set; }
        public string ProfileCode { get; private set; }

        public bool IsProfileSolveLio(string code) { return false; }

        public SktInstanceType InstanceType { get; private set; }

		public SketchMode SkMode
		{
			get
			{
				return _sketchMode;
			}
			set
			{
				_sketchMode = value;
			} 
		}

        /// <summary>
        /// Null until assigned; the property is virtual so subclasses can supply a list.
        /// </summary>
        public virtual List<AreaType> AreaTypes { get; set; }

        public string UserXID { get { return ""; } }

        public void LogToLoupeEssential(string msg, string summary) { }

        /// <summary>
        /// Fixed provider code string, returned on every read.
        /// </summary>
        public string EAGLEVIEW_PROVIDER_CODE { get { return "EagleView"; } }


        /// <summary>
        /// No item is created: newLinID is 0 and the result is null.
        /// </summary>
        public ISketchTransferItemDoc CreateTransferItemFromValbenixItem( IValbenixItemsLineItem valbenixItem, string calc, double qty,
             Dictionary<string, List<uint>> assocDict, out uint newLinID, AlgorithmType algoType )
        {
            newLinID = 0;
            return null;
        }

        public void AddValbenixLineItem( IValbenixItemsLineItem valbenixItem, Dictionary<string, List<uint>> assocDict, AlgorithmType algoType ) { }

        /// <summary>
        /// Profile and user defaults come back empty, and SetValbenixItemsUserDefaults stores
        /// nothing.
        /// </summary>
        public string GetValbenixItemsProfileDefaults( ScriptType type, bool onlyLookInDatabase )
        { return ""; }

        public string GetValbenixItemsUserDefaults( ScriptType type ) { return ""; }

        public void SetValbenixItemsUserDefaults( ScriptType type, string defs ) { }

        /// <summary>
        /// Evaluates nothing: result is 0.0, missingSupplied is false, errorStr carries a fixed
        /// message, and the method returns false.
        /// </summary>
        public bool EvaluateCalculationAndFormula(System.IntPtr parentWin, ISketchTransferItemDoc trItem, string calc, 
                                                  int grpID, int itemID, out double result, out bool missingSupplied, 
                                                  bool calcOnly, bool userEntered, out string errorStr, bool treatMissingVarAsOK)
		{
            result = 0.0;
            missingSupplied = false;
            errorStr = "NOT IMPLEMENTED";
            return false;
        }

        public System.Uri GetWindowIconOverride() { return null; }

        public bool GetDepreciateByAge() { return false; }

        /// <summary>
        /// Both converters ignore their argument and return a new default-constructed object.
        /// </summary>
        public Fittings ConvertToSktFittings(object fittings) { return new Fittings(); }
        public Balusters ConvertToSktBalusters(object balusters) { return new Balusters(); }

        /// <summary>
        /// Returns a new empty list on each call, whatever onlyLookInDatabase is.
        /// </summary>
        public List<ValbenixItemsScript> GetValbenixItemsScripts( bool onlyLookInDatabase = false ) { return new List<ValbenixItemsScript>(); }

        /// <summary>
        /// Null until assigned; this class does not read it.
        /// </summary>
        public PrintOptionsData PrintOptions { get; set; }

        /// <summary>
        /// Reports false and ignores writes.
        /// </summary>
        public bool IsValbenixCustomGroupMode { get { return false; } set { } }
    }
}
