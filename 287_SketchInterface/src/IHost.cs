/*
 * Declares what a sketch component can ask of its host application: groupings (rooms), line items
 * and price-list lookups, images and imported underlay images, measurements, render assets,
 * templates, undo, translation and construction defaults. Most operations report their outcome as
 * a bool or a Status value, and many hand results back through out or ref parameters rather than
 * return values. Several members come as a blocking call plus an ...Async or queue twin that
 * passes the same kind of result to a callback or a Task instead. Grouping and line item ids
 * appear as int in some members and uint in others, so callers convert between them.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    /// <summary>
    /// IRenderAssetUpdater receives an IHost as a parameter, so render asset updates and uploads
    /// run against whatever host is passed in.
    /// </summary>
    public interface IHost
    {
        // Properties
        SketchMode SkMode { get; set; }
        string EAGLEVIEW_PROVIDER_CODE { get; }
        string LastError { get; }
        bool SketchLoaded { get; set; }
        bool ShowScrollbar { get; }
        bool SketchesExist { get; }
        bool IsOnlineType { get; }
        bool IsValbenixCustomGroupMode { get; set; }
        /// <summary>
        /// Takes an int grouping id, while the two branch and parent checks that follow take the id
        /// as uint.
        /// </summary>
        int GetGroupingIndex(int grpId);
        bool HasSketchGroupingInBranch(uint grpID);
        bool HasSketchGroupingParent(uint grpID);
        Status DoesGroupingRoomExist(GroupingElement element);
        Status CanWeInsertGroupingElement(GroupingElement element);
        /// <summary>
        /// The element is passed by ref, so the implementation can change or replace the caller's
        /// element; read it back after the call rather than keeping the old reference.
        /// </summary>
        Status InsertGroupingElement(ref GroupingElement element);
        /// <summary>
        /// Takes the elements to combine plus a ref element that the implementation can update, and
        /// reports the outcome as a Status.
        /// </summary>
        Status Group(GroupingElementCollection list, ref GroupingElement element);
        Status RenameGroupingElement(ref GroupingElement newElement);
        Status DeleteGroupingElement(GroupingElement element);
        /// <summary>
        /// Adds a slideChildren flag to the one-argument overload above, which leaves what happens
        /// to child elements to the implementation.
        /// </summary>
        Status DeleteGroupingElement(GroupingElement element, bool slideChildren);
        /// <summary>
        /// Reports a plain bool, unlike the other grouping edits, which return a Status.
        /// </summary>
        bool AttachToNewParent(int parentGrpID, GroupingElementCollection grpEltList);
        Status SetDimensions(GroupingElement element);
        Status ClearDimensions(GroupingElement element);
        /// <summary>
        /// By ref, so the extracted element can be written back into the caller's variable.
        /// </summary>
        Status ExtractElement(ref GroupingElement grpElt);
        bool ContainsLineItems(GroupingElement grpElt);
        bool ContainsSpecifiedLineItem(GroupingElement grpElt, List<string> objCode, char deliminator);
        bool AreVariablesUsed(GroupingElement grpElt, List<string> names);
        Status RenameVariables(GroupingElement grpElt, Dictionary<string, string> nameMap);
        bool GrpChildExists(int parentID, string code, int ignoreID);
        int CurrentGrpID { get; set; }
        int GetRoom(GroupingElement grpElt);
        string GetValidGroupingCodeFromName(GroupingElement ele, string dispName);
        Status SetCurrentlySelected(GroupingElementCollection groups);
        /// <summary>
        /// Returns only a Status, so the selection can come back only through the collection the
        /// caller passes in.
        /// </summary>
        Status GetCurrentlySelected(GroupingElementCollection groups);
        /// <summary>
        /// One method covers both directions; unMark chooses between marking and unmarking.
        /// </summary>
        Status MarkGroup(GroupingElement group, bool unMark);
        void JumpToWindow(JumpID jumpID);
        void DimensionRoom(int groupID);
        /// <summary>
        /// Returns nothing; the resulting element is handed to onComplete, and the parent is typed
        /// only as object.
        /// </summary>
        void GroupingCodesSmartlistAsync(object parent, GroupingElement element, bool showType, Action<GroupingElement> onComplete);
        /// <summary>
        /// Each name lookup comes as a pair, a callback form and a blocking form that returns the
        /// same dictionary type.
        /// </summary>
        void GetGroupNamesAsync(Action<Dictionary<string, SktGroupingType>> onComplete);
        Dictionary<string, SktGroupingType> GetGroupNames();
        void GetGroupDisplayNamesAsync(Action<Dictionary<string, SktGroupingType>> onComplete);
        Dictionary<string, SktGroupingType> GetGroupDisplayNames();
        bool IsKitchenOrBath(SktGroupingType t);
        bool IsBath(SktGroupingType t);
        string GetGroupUIName(SktGroupingType t);
        string GetGroupDescription(SktGroupingType t);
        /// <summary>
        /// Takes the owner window as a raw native handle and the UI culture as a plain string.
        /// </summary>
        void PrintFlooringCuts(IntPtr owner, string currentUICulture);
        int Communicate(uint msg, uint data1, uint data2);
        void Deactivated();
        /// <summary>
        /// Start and End are a matched pair by name; the interface does not check that each Start
        /// is followed by an End.
        /// </summary>
        void StartItemUpdating();
        void EndItemUpdating();
        /// <summary>
        /// Returns success as a bool and also passes out a reason string.
        /// </summary>
        bool CreateExportXMLSmartobject(string tmpFile, out string reason);
        bool CanBeExported();
        void UpdateImageInspectionModeDropdown(bool includeExteriors);
        /// <summary>
        /// The last three parameters are optional and default to null, so a caller with only the
        /// type, bytes and date can leave them out. getNextAvailExtID is a delegate rather than a
        /// value, so the implementation decides whether and when to call it.
        /// </summary>
        int AddImage(
            string type,
            byte[] imageBytes,
            DateTime date,
            Func<string> getNextAvailExtID = null,
            string textureId = null,
            string inspectionImageMetaData = null);
        /// <summary>
        /// Takes a uint image id, while the lookups below take it as int.
        /// </summary>
        bool RemoveImage(uint imageID);
        bool GetImageTypeByID(int id, out string type);
        /// <summary>
        /// The callback receives six unnamed values in this order: bytes, an int, a string and
        /// three doubles; the interface does not label them.
        /// </summary>
        void GetImageByID(int id, Action<byte[], int, string, double, double, double> onComplete);
        ISketchUnderlayImage AddImportedUnderlayImage(byte[] imageBytes, long origProjImageID);
        void RemoveAllImportedUnderlayImages();
        bool GetImportedUnderlayImage(long ID, out ISketchUnderlayImage underlayImageDoc);
        /// <summary>
        /// Same as the overload above, plus an onLargeImage callback that receives image bytes.
        /// </summary>
        bool GetImportedUnderlayImage(long ID, Action<byte[]> onLargeImage, out ISketchUnderlayImage underlayImageDoc);
        bool RemoveImportedUnderlayImage(long ID);
        /// <summary>
        /// These two lookups convert between image ids and texture ids in opposite directions.
        /// </summary>
        int GetImageIDByTextureID(string textureId);
        string GetTextureIDByImageID(int imageId);
        void RefreshView();
        void ResetImageInspectionImageAnnotations(string imageId, ImageAnnotationData annotations, List<int> validColors);
        Dictionary<string, string> GetImageMetaDataMap();
        /// <summary>
        /// The write counterpart to GetImageMetaDataMap: it stores one metadata string under one
        /// texture id and reports success.
        /// </summary>
        bool WriteImageMetaDataMapEntry(string textureId, string metadata);
        bool HasImageMetaData();
        string GetUserID();
        List<RoofNameAndId> GetMeasurementNames(bool includeDate);
        /// <summary>
        /// Returns an int and passes the roof document and provider name out; GetMeasurement below
        /// takes a roofID and also reports a type and a MeasurementStatus.
        /// </summary>
        int GetFirstMeasurement(out ISketchXMLDocument roof, out string providerName);
        bool GetMeasurement(int roofID, out ISketchXMLDocument roof, out string providerName,
            MeasurementType type, out MeasurementStatus status);
        int GetMeasurementCount();
        bool HasSketchImportedMeasurementDoc(int id, MeasurementType type);
        void SaveHasSketchImportedMeasurementDoc(int id, MeasurementType type);
        void AddMeasurement(ISketchXMLDocument measureDoc, string providerName, MeasurementType type);
        /// <summary>
        /// Answers only through the callback; there is no blocking counterpart.
        /// </summary>
        void HasMeasurements(Action<bool> onCompleted);
        bool GetProperty(out ISketchXMLDocument piDoc);
        void GetTextureImageAsync(string id, Action<string, byte[]> complete);
        /// <summary>
        /// getImages chooses whether image data is loaded into the returned record; the async form
        /// below passes the record to a callback instead.
        /// </summary>
        bool GetSketchTexture(int textureID, bool getImages, out SketchTexRec texRec);
        void GetSketchTextureAsync(int textureID, Action<SketchTexRec> callback);
        int[] GetSketchCategoryTextureIDs(int categoryID);
        void GetSketchCategoryTextureIDsAsync(int categoryID, Action<int[]> complete);
        void SetRenderAssetsApplicationID(string applicationGuid);
        string GetRenderAssetsPath();
        void SetRenderAssetsUploadPath(string uploadPath);
        string GetRenderAssetsUploadPath();
        /// <summary>
        /// Each render asset transfer comes two ways: a queue call that reports through a callback,
        /// and an async call that returns a Task with the same status type. Uploads take an extra
        /// rootPath.
        /// </summary>
        void RenderAssetQueueDownload(string assetPathName, string projectGuid, Action<RenderAssetStatus> callback);
        System.Threading.Tasks.Task<RenderAssetStatus> RenderAssetDownloadAsync(string assetPathName, string projectGuid);
        void RenderAssetQueueUpload(string assetPathName, string rootPath, string projectGuid, Action<RenderAssetStatus> callback);
        System.Threading.Tasks.Task<RenderAssetStatus> RenderAssetUploadAsync(string assetPathName, string rootPath, string projectGuid);
        /// <summary>
        /// RenderAssetsUpdate starts an update and RenderAssetsUpdateIsComplete can be polled for
        /// its end; the heartbeat call takes no arguments and returns nothing.
        /// </summary>
        void RenderAssetsHeartbeat();
        void RenderAssetsUpdate();
        bool RenderAssetsUpdateIsComplete();
        void GetSelectionItemsAsync(Action<Dictionary<int, SymObject>> onComplete);
        void GetSymbolItemAsync(int instance, int id, Action<SymObject> onComplete);
        /// <summary>
        /// Three overloads load an item from the price list: by full code, by category, selection
        /// and action pieces, or by those pieces plus a group id. BuildCode and ExtractCodePieces
        /// convert between the two forms.
        /// </summary>
        ISketchTransferItemDoc LoadLineItemFromPriceList(string code);
        ISketchTransferItemDoc LoadLineItemFromPriceList(string cat, string sel, string act);
        ISketchTransferItemDoc LoadLineItemFromPriceList(string cat, string sel, string act, int grpID);
        Status LoadLineItemFromLin(uint itemID);
        ISketchTransferItemDoc GetItemFromSum(int sumID);
        /// <summary>
        /// Returns the transfer item and also passes out the id of the new line item it creates.
        /// </summary>
        ISketchTransferItemDoc CreateTransferItemFromValbenixItem(IValbenixItemsLineItem valbenixItem, string calc,
            double qty, Dictionary<string, List<uint>> assocDict, out uint newLinID, AlgorithmType algoType);
        void AddValbenixLineItem(IValbenixItemsLineItem valbenixItem, Dictionary<string, List<uint>> assocDict, AlgorithmType algoType);
        /// <summary>
        /// Returns success as a bool and passes out the computed result, whether missing values
        /// were supplied, and an error string; calcOnly, userEntered and treatMissingVarAsOK change
        /// how the evaluation is run.
        /// </summary>
        bool EvaluateCalculationAndFormula(IntPtr parentWin, ISketchTransferItemDoc trItem, string calc, int grpID,
            int itemID, out double result, out bool missingSupplied, bool calcOnly,
            bool userEntered, out string errorStr, bool treatMissingVarAsOK);
        /// <summary>
        /// These two getters read the pair that SetFirstItem writes together.
        /// </summary>
        ISketchTransferItemDoc GetFirstItem();
        ISketchTransferItemDoc GetAttachedItem();
        void SetFirstItem(ISketchTransferItemDoc item, ISketchTransferItemDoc attachedItem);
        string GetSketchItemDesc(ISketchTransferItemDoc item);
        IPriceList GetIPriceList(bool loadSharedDefult);
        bool GetDepreciateByAge();
        bool GetDefaultRecoverable();
        List<Tuple<int, string>> GetCoverageList();
        List<Tuple<int, string>> GetCodeUpgradeCoverageList();
        /// <summary>
        /// The item is passed by ref so the lookup can replace it with the version used in the
        /// estimate.
        /// </summary>
        bool GetFromPLAsUsedInEstimate(ref ISketchTransferItemDoc trItem, string cat, string sel, string act);
        Status UpdateLineItemOptions(uint itemID, string ItemOptions, string sku);
        /// <summary>
        /// Passes out both the evaluated value and an error string alongside the Status.
        /// </summary>
        Status ValidateLineItemCalc(string calc, uint grpID, ISketchTransferItemDoc trItem, out double value, out string errorStr);
        Status CommitLineItem(uint grpID, uint itemID, int sketchCreated);
        Status ModifyLineItem(uint grpID, uint itemID, int sketchCreated);
        Status ModifyLineItem(ISketchTransferItemDoc item);
        Status ModifyLineItemCalc(ISketchTransferItemDoc item);
        Status DeleteLineItem(uint itemID);
        /// <summary>
        /// Takes the algorithm type as an int and limits deletion to the given set of group ids.
        /// </summary>
        Status DeleteAllLineItemsByAlgoType(int type, HashSet<int> fromGrpIds);
        Status DeleteSumItem(int sumID, string groupMarks);
        /// <summary>
        /// Fills the caller's ref item with the line item stored under itemID.
        /// </summary>
        Status GetLineItem(uint itemID, ref ISketchTransferItemDoc item);
        Status AddLineItem(ISketchTransferItemDoc item, uint itemID, uint grpID);
        /// <summary>
        /// Three AddLineItem forms: an existing transfer item under a chosen id, a bare code, or a
        /// code with action and calc; the last two take the algorithm type as an int.
        /// </summary>
        Status AddLineItem(string code, uint grpID, int algorithmType);
        Status AddLineItem(string code, string act, string calc, uint grpID, int algorithmType);
        /// <summary>
        /// trial runs the drop as a trial, and catSel is passed by ref so it can be changed by the
        /// call.
        /// </summary>
        Status DragDropLineItem(int itemID, uint grpID, ref string catSel, bool trial);
        /// <summary>
        /// This and the related list methods below return nothing and fill lists the caller
        /// supplies, so the caller owns and allocates those lists.
        /// </summary>
        void GetItemsByGroupCollection(List<int> groups, List<ISketchTransferItemDoc> sketchItems);
        void GetAlgorithmItems(int grpID, int algorithmType, List<ISketchTransferItemDoc> algItems);
        void GetAlgorithmItemsByGroupCollection(List<int> groups, List<ISketchTransferItemDoc> sketchItems, int algorithmType);
        bool ContainsAlgorithmItems(int grpID, int algorithmType);
        void GetAllLinItemIDs(uint grpID, List<uint> linItemIDs);
        /// <summary>
        /// Fills two caller lists, ids and option strings, from one summary id and a set of group
        /// ids.
        /// </summary>
        void GetAllLinItemIDpOpts(uint sumID, int[] grpIDs, List<uint> linItemIDs, List<string> lineOptions);
        void GetLinItems(int grpID, List<ISketchTransferItemDoc> nonSketchItems, bool isUsedOutsideEstimate);
        void GetLinItemsLikeItem(int grpID, ISketchTransferItemDoc item, List<ISketchTransferItemDoc> linItems);
        ISketchTransferItemDoc GetLinItemLikeItem(ISketchTransferItemDoc newItem, List<ISketchTransferItemDoc> linItems);
        /// <summary>
        /// The string form written by TransferItemToString is what TransferItemFromString reads
        /// back.
        /// </summary>
        ISketchTransferItemDoc TransferItemFromString(string item);
        string TransferItemToString(ISketchTransferItemDoc item);
        bool RecalculateQuantity(uint itemID);
        bool RecalculateAllQuantities(GroupingElement grp);
        bool MoveLineItems(object dimSrc, object fromSketchGroup, object toSketchGroup);
        void UIExchangeFromSketch();
        uint GetNextAvailLinID();
        /// <summary>
        /// These getters fill ref strings; the Desc and Calc forms also return a bool.
        /// </summary>
        void GetDefAct(ref string defAct);
        bool GetLineItemDesc(ref string desc);
        bool GetLineItemCalc(ref string calc);
        void GetLineItemAct(ref string act);
        bool HasPriceList();
        bool ItemModificationInProgress { get; set; }
        void DeleteGroupItems(int grpID, int AlgorithmType);
        uint CreateLineItemFromTransferItem(uint grpID, ISketchTransferItemDoc item);
        /// <summary>
        /// The paste set is an opaque object: create it for a group, add each item with
        /// AddToPasteItemSet, then pass the same object to PasteItemPostProcess.
        /// </summary>
        object CreatePasteItemSet(int grpID);
        void AddToPasteItemSet(object pasteSet, ISketchTransferItemDoc item);
        void PasteItemPostProcess(object pasteSet);
        bool TestItemsForPaste(ISketchTransferItemDoc item, out string error);
        uint GetSummaryItemID(uint linID);
        List<int> GetGroupsBySumID(int sumID);
        bool IsNameInGrpCodeList(string name);
        string GetPlItemDefaultAct(string itemCode);
        bool ItemExistsInPl(string itemCode);
        bool IsDuplicateItem(uint grpID, ISketchTransferItemDoc trItem);
        void UpdateLineItemQty(ISketchTransferItemDoc item);
        bool RunCalcFormulaDialog(ISketchTransferItemDoc item, int grpID);
        bool DoesFlooringExist(int rootGrpID);
        bool HasFeature(ClientFeature id);
        ISketchWorkspace Workspace { get; set; }
        bool HasItems { get; }
        bool DeleteFromSketch { get; set; }
        /// <summary>
        /// Write-only; there is no getter, so a value set here cannot be read back through this
        /// interface.
        /// </summary>
        bool IsXactInfo { set; }
        void HookupEstUICommunicate();
        ISketchXMLDocument GetSketchItemDefsDoc();
        void GetSketchItemDefsDocAsync(Action<ISketchXMLDocument> OnComplete);
        string GetEstimateName();
        string GetEstimateOwner();
        void GetInsuredAndClaimNumberForPrint(out string insured, out string claim);
        void GetCompanyLogoAndFooterText(out object logo, out string footerText);
        Uri GetWindowIconOverride();
        StateVariables StateVars { get; }
        void SetChanged();
        bool UpdateGalleryCredentials(string userName, string userPassword, StateVariables stateVars);
        bool AerialSketchHelpPreference { get; set; }
        bool AerialSketchLicenseAccepted { get; set; }
        List<AreaType> AreaTypes { get; }
        string UserXID { get; }
        void LogToLoupeEssential(string msg, string summary);
        bool EnableSpeechAudio { get; set; }
        /// <summary>
        /// AddUndo, Undo, Redo, PopUndo and ClearUndos each report success as a bool; the two
        /// Is...Available checks say whether Undo or Redo has anything to act on.
        /// </summary>
        bool AddUndo();
        bool Undo();
        bool Redo();
        bool ClearUndos();
        bool PopUndo();
        bool IsUndoAvailable();
        bool IsRedoAvailable();
        bool SaveEstimate();
        /// <summary>
        /// The callback receives two bools, matching the blocking form's return value and its out
        /// shared flag.
        /// </summary>
        bool IsTemplateShared(string templateName, out bool shared);
        void IsTemplateSharedAsync(string templateName, Action<bool, bool> callback);
        /// <summary>
        /// Every template operation names a template by the shared flag plus a name; rename and
        /// copy take that pair for both source and target. Each async form reports its result to a
        /// callback.
        /// </summary>
        bool LoadTemplate(bool shared, string templateName, ref ISketchXMLDocument doc);
        void LoadTemplateAsync(bool shared, string templateName, Action<bool, ISketchXMLDocument> callback);
        bool SaveTemplate(bool shared, string templateName, bool system, ISketchXMLDocument doc);
        void SaveTemplateAsync(bool shared, string templateName, bool system, ISketchXMLDocument doc, Action<bool> callback);
        bool DeleteTemplate(bool shared, string templateName);
        void DeleteTemplateAsync(bool shared, string templateName, Action<bool> callback);
        bool TemplateExists(bool shared, string templateName);
        bool RenameTemplate(bool oldShared, string oldName, bool newShared, string newName);
        void RenameTemplateAsync(bool oldShared, string oldName, bool newShared, string newName, Action<bool> callback);
        bool CopyTemplate(bool oldShared, string oldName, bool newShared, string newName);
        void CopyTemplateAsync(bool oldShared, string oldName, bool newShared, string newName, Action<bool> callback);
        /// <summary>
        /// GetFirstTemplate and GetNextTemplate take no cursor argument, so the iteration position
        /// is kept by the implementation between calls; start with First before calling Next.
        /// </summary>
        string GetFirstTemplate(out bool shared);
        void GetFirstTemplateAsync(Action<bool, string> callback);
        string GetNextTemplate(out bool shared);
        /// <summary>
        /// Phases are iterated the same way: First, then Next, with the description returned
        /// through a ref string and the implementation keeping the position.
        /// </summary>
        int GetFirstPhase(ref string phaseDesc);
        int GetNextPhase(ref string phaseDesc);
        void SaveMacro(int grpID);
        void RetrieveMacro(int grpID, int preceedingItemID);
        void RetrieveRecentMacro(int grpID, int preceedingItemID, int macIndex);
        string BuildCode(string cat, string sel);
        string BuildCode(string cat, string sel, string act);
        /// <summary>
        /// Splits a code into category and selection; the BuildCode overloads above join those
        /// pieces back into a code, with or without an action.
        /// </summary>
        void ExtractCodePieces(string itemCode, out string cat, out string sel);
        string[] GetRecentMacroList();
        bool WindowActive { set; }
        void AddAuditTrailItem(SketchAuditType type, string notes);
        void AddAuditTrailItem(SketchAuditType type, string notes, int numItems);
        bool AreTranslationsNecessary();
        ISketchTranslator Translator { get; }
        /// <summary>
        /// These translate between the stored real form and the display form; the ...FromDisplay
        /// methods go the other way for calc text, group names and templates.
        /// </summary>
        void TranslateItemPiecesToDisplay(string realCat, out string dispCat, string realSel, out string dispSel,
            string realAct, out string dispAct, string realDesc, out string dispDesc, string realUnit, out string dispUnit);
        void TranslateItemPiecesToDisplay(string itemCode, out string dispItemCode, string realDesc, out string dispDesc);
        void TranslateCalcToDisplay(string realCalc, out string dispCalc);
        void TranslateCalcFromDisplay(string dispCalc, out string realCalc);
        void TranslateItemDefStringToDisplay(string realStr, out string dispStr);
        void TranslateUnitCodeToDisplay(string realUnit, out string dispUnit);
        string TranslateGroupNameToDisplay(string realDesc);
        string TranslateGroupNameFromDisplay(string dispDesc);
        void TranslatePhaseDesc(int phaseID, string realPhase, out string displayPhase);
        void TranslatbrimeRelTemplateToDisplay(string realSkTemplate, out string dispSkTemplate);
        void TranslatbrimeRelTemplateFromDisplay(string dispSkTemplate, out string realSkTemplate);
        double GetSKUQty(string cat, string sel, string sku, int rootGrpID);
        bool MultiplbrimeRelDocs { get; set; }
        /// <summary>
        /// Passes out both the marked quantity and the total amount for the summary item.
        /// </summary>
        void GetSumItemMarkedQtyAndAmt(string groupMarks, int sumID, out double qty, out double total);
        /// <summary>
        /// The getter and setter exchange the same map from int keys to bool states.
        /// </summary>
        Dictionary<int, bool> GetPropGridCatState();
        void SetPropGridCatState(Dictionary<int, bool> catMap);
        /// <summary>
        /// Each construction area has its own getter returning its own options interface.
        /// </summary>
        IWallConstrOpts GetWallConstructionDefaults();
        IFenceConstrOpts GetFenceConstructionDefaults();
        IFootingConstrOpts GetFootingConstructionDefaults();
        IFloorConstrOpts GetFloorConstructionDefaults();
        IRoofConstrOpts GetRoofConstructionDefaults();
        IRoofWallConstrOpts GetRoofWallConstructionDefaults();
        IStaircaseConstrOpts GetStaircaseConstructionDefaults();
        IDeckConstrOpts GetDeckConstructionDefaults();
        IElectricalOpts GetElectricalDefaults();
        IPlumbingOpts GetPlumbingDefaults();
        IInsulationOpts GetInsulationDefaults();
        IHVACOpts GetHVACDefaults();
        IWallSurfaceConstrOpts GetWallSurfaceDefaults();
        void SetMetric(bool useMetric);
        /// <summary>
        /// Overloads add a flag for the default shared price list, or an object id and name;
        /// GetDDItemFromEstimate looks in the estimate instead.
        /// </summary>
        SKDDItem LoadDDItemFromPersistName(string listTag, string persistName);
        SKDDItem LoadDDItemFromPersistName(string listTag, string persistName, bool loadDefaultSharedPL);
        SKDDItem LoadDDItemFromPersistName(string listTag, string persistName, long objID, string objName);
        SKDDItem GetDDItemFromEstimate(string listTag, string persistName);
        bool HasWallLiningItems { get; }
        bool HasWallMetalStudItems { get; }
        bool HasMasonryFinishItems { get; }
        bool HasRoofWallMetalStudItems { get; }
        string VarCodeToDisplay(string str);
        bool IsSolveLio { get; }
        SktInstanceType InstanceType { get; }
        string UserCode { get; }
        string ProfileCode { get; }
        bool IsProfileSolveLio(string code);
        PrintOptionsData PrintOptions { get; set; }
        Fittings ConvertToSktFittings(object fittings);
        Balusters ConvertToSktBalusters(object balusters);
        /// <summary>
        /// The optional flag defaults to false; profile defaults can only be read, while user
        /// defaults have both a getter and a setter.
        /// </summary>
        List<ValbenixItemsScript> GetValbenixItemsScripts(bool onlyLookInDatabase = false);
        string GetValbenixItemsProfileDefaults(ScriptType type, bool onlyLookInDatabase = false);
        string GetValbenixItemsUserDefaults(ScriptType type);
        void SetValbenixItemsUserDefaults(ScriptType type, string defs);
    }
}
