/*
 * Declares the main document contract, and through IDocumentObject every document also exposes an
 * ID. It covers loading, writing and merging byte data with Galtetra content, and keeping the
 * grouping in step with sketch objects. It renders levels, views, roofs, exterior walls, reports
 * and flooring as image bytes, UI element objects or PDF drawing. It also handles take-off and
 * flooring updates, structure and grouping queries, imports, and Valbenix item script access.
 * Per-sketch calls take an int docIndex, while grouping calls take a group ID as either int or
 * uint.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public interface IDocument : IDocumentObject
	{
		// --------------------------- open/print/save/new -------------------------------

		bool OpenDocument(byte[] data);
		bool OpenPrevLossDocument(byte[] doc, string claimNum);
		/// <summary>
		/// Both merge forms take the optional isClosing, default false; the XML form returns
		/// success as bool and the byte form returns a byte array.
		/// </summary>
		bool MergeIntoGaltetra(ISketchXMLDocument galtetra, bool isClosing = false);
		byte[] MergeIntoGaltetra(byte[] galtetraData, bool isClosing = false);
		bool SetFeatureFlag(uint flag, bool state);

		bool HasConverted { get; }
		void UpdateGroupingBecauseHasConverted();

		void UpdateGroupingForMerge();

		void SyncGroupingWithSketchObjects(List<string> docNames);

		void InsertSketchDocsIntoGrouping();

		/// <summary>
		/// Success is the return value and the written bytes come back through doc; the second
		/// overload adds the same isClosing flag the merge calls take.
		/// </summary>
		bool Write(out byte[] doc);
		bool Write(out byte[] doc, bool isClosing);

		/// <summary>
		/// The grouping view comes in three forms with the same leading arguments: encoded image
		/// bytes, an untyped UI element object, or drawing onto the two object-typed PDF layers
		/// passed in.
		/// </summary>
		byte[] GetSketchGroupingImage(SketchRect rect, int grpID, int subroomNum, uint displayFlags);
		object GetSketchGroupingImageUIElement(SketchRect rect, int grpID, int subroomNum, uint displayFlags);

		void GetSketchGroupingPDF(SketchRect rect, int grpID, int subroomNum, uint displayFlags, object directContent, object directContentUnder);

		/// <summary>
		/// Levels are picked either by SktID with a rectangle and display flags, or by levelIndex,
		/// where a filename comes back through an out parameter; the last of these overloads also
		/// takes an untyped engine object.
		/// </summary>
		byte[] GetLevelPrintImage(int docIndex, SketchRect rect, SktID levelID, uint displayFlags, bool forReport);

		byte[] GetLevelPrintImage(int docIndex, int levelIndex, out string filename);
        byte[] GetLevelPrintImage(int docIndex, int levelIndex, out string filename, object engine);

        object GetLevelPrintImageUIElement(int docIndex, SketchRect rect, SktID levelID, uint displayFlags, bool forReport);
		object GetLevelPrintImageUIElement(int docIndex, SketchRect rect, SktID levelID, uint displayFlags, bool forReport, bool forPITab);

		void GetLevelPrintPDF(int docIndex, SketchRect rect, SktID levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder);

		void GetExteriorPrintPDF(SketchRect rect, object directContent, object directContentUnder);

		/// <summary>
		/// The count pairs with the idxImage argument of GetExteriorAddlImgsPrintPDF, which draws
		/// one image per call.
		/// </summary>
		int GetExteriorAddlImgsCount();

		void GetExteriorAddlImgsPrintPDF(SketchRect rect, object directContent, object directContentUnder, int idxImage);

		void RenderLevelPDF(int docIndex, SketchRect rect, SktID levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder);

		uint GetSketchWorkingViewDisplayFlags(int docIndex);

		byte[] GetRoofReport(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView);

		/// <summary>
		/// Each further PDF overload adds one flag before the two PDF layers: first terse, then
		/// customCompass.
		/// </summary>
		void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView, object directContent, object directContentUnder);
		void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView, bool terse, object directContent, object directContentUnder);
		void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView, bool terse, bool customCompass, object directContent, object directContentUnder);

		void GetGutterRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, object directContent, object directContentUnder);

		/// <summary>
		/// Each cell is addressed by indices and returns its text through strValue along with an
		/// isTotal flag; the bool result reports whether a value was found.
		/// </summary>
		bool GetPIExtWallInfo(int pageIndex, int blockIndex, int rowIndex, int colIndex, out string strValue, out bool isTotal);

		bool GetPISummaryInfo(int sectionID, int rowIndex, int colIndex, out string strValue, out bool isTotal);

		/// <summary>
		/// pageNum is an input while pageCount comes back through an out parameter;
		/// HasExteriorWallDisplay takes the same uint page number.
		/// </summary>
		void PIExtWallReportPDF(SketchRect clipRect, out uint pageCount, uint pageNum, object directContent, object directContentUnder);

		void PIReportPage2PDF(SketchRect clipRect, object directContent, object directContentUnder);

		bool HasExteriorWallDisplay(uint pageNum);

		/// <summary>
		/// Takes the same leading arguments as the roof report calls up to group, so the count can
		/// be fetched before passing each imageIdx.
		/// </summary>
		int GetRoofReportImagesCount(int docIndex, SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group);

		bool GetPropertyAttribute(int docIndex, int idx, out string displayName, out string value, out bool isOddRow);

		List<long> GetLevelsWithRoofs(int docIdx, bool aerialOnly);

		bool UsedAerialSketch { get; }

		void UpdateTakeOff();
		
		/// <summary>
		/// takeOff is passed by ref, so the implementation may fill the caller's collection or
		/// assign a new one; a TakeOffItemCollection can then be collated, sorted or written out as
		/// XML.
		/// </summary>
		bool GetTakeOff(TakeOff type, ref TakeOffItemCollection takeOff);

		void UpdateFlooring();

		void UpdateFlooringNoItemModify();

		bool RunMacro(IMacroData macroData, int[] markedGrpIDs, bool fromSketch);

		bool HasRoof();

		string CreateAutoNoteForReports(int imageID);

		long GetID(int docIndex);
		string GetName(int docIndex);
		void SetName(string name, int docIndex);

		bool Modified(int docIndex);
		void ClearModified(int docIndex);

		bool IsPrintable(int docIndex);

		bool UsingExistingProposed(int docIndex);

		/// <summary>
		/// Roof import takes XML or bytes; the longer overloads add testMode and an out list of
		/// totals, and ImportRoofAsLines returns a SktID directly instead of a bool.
		/// </summary>
		bool ImportRoof(ISketchXMLDocument doc, int importID, string levelName, out SktID levelID, out List<string> badVars, bool testMode, out List<object> allTotals);
		bool ImportRoof(byte[] doc, int importID, string levelName, out SktID levelID, out List<string> badVars);
		bool ImportRoof(byte[] doc, int importID, string levelName, out SktID levelID, out List<string> badVars, bool testMode, out List<object> allTotals);
		SktID ImportRoofAsLines(byte[] doc, string levelName);

		byte[] GetViewPrintImage(int docIndex, SketchRect rect, SktID viewID, uint displayFlags);

		void GetViewPrintPDF(int docIndex, SketchRect rect, SktID viewID, uint displayFlags, object directContent, object directContentUnder);

		// save


		bool SaveVRML(int docIndex, string filename, SktID levelID);
		bool SaveDXF(int docIndex, SketchRect rect, string dxfFilename, SktID levelID);
		bool SavePDF(int docIndex, SketchRect rect, string dxfFilename, SktID levelID);
		/// <summary>
		/// This SavePDF overload takes several levels as a map from SktID to string, where the
		/// others take a single levelID.
		/// </summary>
		bool SavePDF(int docIndex, SketchRect rect, string dxfFilename, Dictionary<SktID, string> levels);

		/// <summary>
		/// Takes an array of level IDs together with a scale, a paper size and an orientation flag.
		/// </summary>
		bool SaveLevelsPDF(SketchRect rect, string filename, double scale, SktID[] levelIDs, PaperSizes paperSize, bool isLandscape);

		bool SavePDF(SketchRect rect, string filename);
		bool SavePDF(SketchRect rect, string filename, PaperSizes paperSize, bool isLandscape);
		bool SaveVRML(int docIndex, string filename);

		bool SaveXaml(int docIndex, SketchRect rect, string xamlFilename, SktID levelID);

		// flooring

		bool GetFlooringMaterialUseEnlargedCutDisplay(int docIndex);

		int GetFlooringMaterialCount(int docIndex);

		int GetFlooringMaterialCutCount(int docIndex, int materialIdx);

		/// <summary>
		/// feetPerPage is the same int the page print calls take; GetNumFeetPerPage returns a value
		/// of that type, chosen by forReport.
		/// </summary>
		int GetFlooringPagesForMaterial(int docIndex, int materialIdx, int feetPerPage);

		byte[] GetFlooringPagePrintImage(int docIndex, SketchRect rect, int materialIdx, int page, int feetPerPage);

		void GetFlooringPagePrintPDF(int docIndex, SketchRect rect, int materialIdx, int page, int feetPerPage, object directContent, object directContentUnder);

		/// <summary>
		/// Draws the whole plan of one flooring material into a PDF, unpaged; GetFlooringPagePrintPDF
		/// draws it page by page.
		/// </summary>
		void GetFlooringMatFtgPlanPrintPDF(int docIndex, SketchRect rect, int materialIdx, object directContent, object directContentUnder);

		/// <summary>
		/// These three return their text through the ref string _answer rather than a return value,
		/// and address one cut by matIdx and cutIdx.
		/// </summary>
		void GetFlooringMaterialCutLetter(int docIndex, int matIdx, int cutIdx, ref string _answer);
		void GetFlooringMaterialCutDimensions(int docIndex, int matIdx, int cutIdx, ref string _answer);
		void GetFlooringMaterialCutRoom(int docIndex, int matIdx, int cutIdx, ref string _answer);

		string GetFlooringMaterialCode(int docIndex, int materialIdx);

		double GetFlooringMaterialSqFeet(int docIndex, int materialIdx);

		double GetFlooringMaterialSqYardsOrMeters(int docIndex, int materialIdx);

		double GetFlooringMaterialWasteRate(int docIndex, int materialIdx);

		string GetFlooringMaterialRollSize(int docIndex, int materialIdx);

		int GetNumFeetPerPage(int docIndex, bool forReport);

		// querying structures

		bool GetLevelSizeInSktUnits(int docIndex, SktID levelID, out int xSize, out int ySize);

		uint GetStructureCount(int docIndex);
		IStructure GetStructureByID(int docIndex, SktID id);
		List<IStructure> GetStructures(int docIndex);


		// querying views

		uint GetViewList(int docIndex, out string views);

		// grouping
		Status RenameGroupingElement(GroupingElement newElement);
		Status DeleteGroupingElement(GroupingElement element);


    // Update parent element of the given GroupingElemnt
    bool UpdateGroupParent(GroupingElement grpElt);

    /// <summary>Finds the object defintion for given element.</summary>
    /// <param name="element">grouping element.</param>
    /// <param name="objList">The dictionary to populate with objects.</param>
    /// <returns>Whether or not the objects could be found.</returns>
    bool GetObjectList(GroupingElement element, out Dictionary <string, string> objList);
		/// <summary>
		/// These take only the element and report success as bool, so nothing they compute is
		/// handed back through the signature.
		/// </summary>
		bool GetDimensions(GroupingElement element);
		bool ShouldUseNonCachedVariablesInEstimateItems(GroupingElement element);
		bool GetAllVariables(GroupingElement element);
		string GetVarDesc(GroupingElement element, string var, out string units);
		string GetItemDefaultSketchCalc(ISketchTransferItemDoc item, int grpID);
		void UpdateSurfaces();
		/// <summary>
		/// Like MergeIntoGaltetra, this has an XML-document form and a byte-array form that returns
		/// bytes.
		/// </summary>
		void UpdatbrimeRelDocNames(ISketchXMLDocument doc);
		byte[] UpdatbrimeRelDocNames(byte[] galtetra);
		DocumentPreferences GetDocPrefs(int grpID);
		DocumentPreferences GetCurDocPrefs();
        Status LineItemDeleted(ISketchTransferItemDoc item);
        void ChangeLinID(uint grpID, uint oldLinID, uint newLinID);
		bool DeletbrimeRelItem(uint grpID, uint itemID);
		/// <summary>
		/// Called once after a run of DeletbrimeRelItem calls so follow-up work is done a single
		/// time.
		/// </summary>
		void FinishedDeletingItems();
		/// <summary>
		/// The value travels through ref double, with a Status as the result.
		/// </summary>
		Status GetVariable(uint groupID, ISketchTransferItemDoc item, string name, ref double value);
		void AddImageToPDF(object directContent, object directContentUnder, byte[] image, float a, float b, float c, float d, float e, float f);
		/// <summary>
		/// These grouping checks take a uint group ID; the GetSketchObject calls return their data
		/// through out parameters and report success as bool.
		/// </summary>
		bool AllowGroupUnder(uint parentID, uint childID);
		bool IsRoom(uint grpID);
		bool AllowTypeChange(uint grpID);
		bool GetSketchObjectName(uint grpID, out string name);
		bool GetSketchObjectType(uint grpID, out int typeID);
		bool GetSketchObjectRoofTypes(uint grpID, out List<RoofType> roofTypes);
		bool IsSketchStaircaseType(uint grpID);
		bool IsLevelOrRoof(uint grpID);
		bool IsLevel(uint grpID);
		bool IsDeleteable(uint grpID);
		void TestingSnapShot(object snapShotDoc);
		byte[] CreatbrimeRelXMLData(bool roofAnnot, bool wireAreas);
		bool GetSketchDocumentInfo(int grpID, out string docName);
		/// <summary>
		/// Covers a run of docCount documents starting at startDocIdx, with old and new long ids.
		/// </summary>
		void UnderlayImageModified(int startDocIdx, int docCount, long oldId, long newId);
		void ImageModified(int oldIdx, int newIdx);
		void UpdateImages(string name, uint localKey);
		void DeleteUnderlayImageByProvider(List<string> providerIDs);
		/// <summary>
		/// The caller supplies the three lists for the implementation to fill.
		/// </summary>
		void GetLevelNamesAndIds(List<string> levelName, List<int> docIndexes, List<SktID> levelID);
		string GetNameForNewDoc();
		void UpdateDocPrefsFromUserPrefs();

		// properties

		StateVariables StateVars { get; }
		int DocCount { get; }

		// importing

		SktID ImportRIFToSketch(byte[] roofDocc, int importID);
		/// <summary>
		/// RIF and PIF imports each take either bytes or an XML document and return a SktID.
		/// </summary>
		SktID ImportRIFToSketch(ISketchXMLDocument roofDoc, int importID);

		SktID ImportPIFToSketch(byte[] pifDocc, int importID);
		SktID ImportPIFToSketch(ISketchXMLDocument pifDoc, int importID);

		/// <summary>
		/// Import reports its results through out parameters: a map from string to long, plus lists
		/// of error and warning messages.
		/// </summary>
		bool Import(byte[] doc, bool useDefaultMinVer, out Dictionary<string, long> idToGroupMap, out List<string> errorMsg, out List<string> warningMsg);

		List<LevelRoofAnnotationInfo> GetRoofAnnotationInfo();

        /// <summary>
        /// engineVer is passed in and scriptVer comes back through out; both script calls also take
        /// a ScriptType.
        /// </summary>
        string GetValbenixItemsScriptOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer);

        string GetValbenixItemsProfileDefaultsOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer);

        string GetValbenixItemUserDefaultsOnCurrDoc();

        void SetValbenixItemUserDefaultsOnCurrDoc(string userDefaults);

        string GetAllVarsJSON();

        List<WaterMitigationLevel> GetWaterMitigationData(int docIndex);
    }
}
