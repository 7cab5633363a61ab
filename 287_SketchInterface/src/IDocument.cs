/*
 * Operates on a sketch document that holds several sub-documents, chosen by a docIndex. It opens
 * from bytes or a ScaledXML document and merges and writes back into an XML document. It renders
 * levels, groupings, views, walls, roof reports and flooring pages, and exports to VRML, DXF, PDF
 * and XAML files. It also answers queries and change messages about grouping elements, line items
 * and variables. Most operations report their outcome as a bool, while the grouping element
 * messages return a Status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.Itables;

namespace Sketch.Interface {
	public interface IDocument : IDocumentObject {
		bool OpenDocument(byte[] data);
		bool OpenDocument(Core.Sys.ScaledXML.Document doc);
		bool OpenPrevLossDocument(Core.Sys.ScaledXML.Document doc, string claimNum);
		bool MergeIntoXactdoc(Core.Sys.ScaledXML.Document xactdoc);
		bool MergeIntoXactdoc(Core.Sys.ScaledXML.Document xactdoc, bool isClosing);
		bool SetFeatureFlag(UInt32 flag, bool state);
		bool HasConverted { get; }
		void UpdateGroupingBecauseHasConverted();
		void UpdateGroupingForMerge();
		void SyncGroupingWithSketchObjects(List<string> docNames);
		void InsertSketchDocsIntoGrouping();
		/// <summary>
		/// Write takes the document by ref, so an implementation may leave a different Document
		/// object in the caller's variable; the isClosing overload mirrors the one on
		/// MergeIntoXactdoc.
		/// </summary>
		bool Write(ref Core.Sys.ScaledXML.Document doc);
		bool Write(ref Core.Sys.ScaledXML.Document doc, bool isClosing);
		/// <summary>
		/// Renders come in up to three forms with the same arguments: image bytes, a UI element
		/// typed as object, or drawing into caller-supplied directContent and directContentUnder
		/// objects with nothing returned.
		/// </summary>
		byte[] GetSketchGroupingImage(SketchRect rect, int grpID, int subroomNum, UInt32 displayFlags);
		object GetSketchGroupingImageUIElement(SketchRect rect, int grpID, int subroomNum, UInt32 displayFlags);
		void GetSketchGroupingPDF(SketchRect rect, int grpID, int subroomNum, uint displayFlags, object directContent, object directContentUnder);
		byte[] GetLevelPrintImage(int docIndex, SketchRect rect, Int64 levelID, UInt32 displayFlags, bool forReport);
		object GetLevelPrintImageUIElement(int docIndex, SketchRect rect, Int64 levelID, UInt32 displayFlags, bool forReport);
		void GetLevelPrintPDF(int docIndex, SketchRect rect, Int64 levelID, UInt32 displayFlags, bool forReport, object directContent, object directContentUnder);
		void RenderLevelPDF(int docIndex, SketchRect rect, Int64 levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder);
		UInt32 GetSketchWorkingViewDisplayFlags(int docIndex);
		/// <summary>
		/// Roof report images are picked by imageIdx; GetRoofReportImagesCount takes the same
		/// docIndex, rect, scale and level arguments and returns how many there are.
		/// </summary>
		byte[] GetRoofReport(int docIndex, SketchRect rect, double rectScale, Int64 levelID, int imageIdx, bool areaView, bool lengthsView);
		void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, long levelID, int imageIdx,
			bool areaView, bool lengthsView, object directContent, object directContentUnder);
		int GetRoofReportImagesCount(int docIndex, SketchRect rect, double rectScale, Int64 levelID);
		List<Int64> GetLevelsWithRoofs(int docIdx, bool aerialOnly);
		bool UsedAerialSketch { get; }
		void UpdateTakeOff();
		/// <summary>
		/// The takeoff collection comes back through the ref argument, and the bool reports the
		/// outcome.
		/// </summary>
		bool GetTakeOff(TakeOff type, ref TakeOffItemCollection takeOff);
		void UpdateFlooring();
		void UpdateFlooringNoItemModify();
		bool RunMacro(IMacroData macroData, int[] markedGrpIDs, bool fromSketch);
		bool HasRoof();
		/// <summary>
		/// These per-document accessors take a docIndex; DocCount gives the number of
		/// sub-documents.
		/// </summary>
		Int64 GetID(int docIndex);
		string GetName(int docIndex);
		void SetName(string name, int docIndex);
		bool Modified(int docIndex);
		void ClearModified(int docIndex);
		bool IsPrintable(int docIndex);
		bool UsingExistingProposed(int docIndex);
		/// <summary>
		/// ImportRoof returns the level ID and any bad variable names through out parameters; the
		/// longer overload adds a testMode flag and returns totals as a list of objects.
		/// </summary>
		bool ImportRoof(Core.Sys.ScaledXML.Document doc, string levelName, out Int64 levelID, out List<string> badVars);
		bool ImportRoof(Core.Sys.ScaledXML.Document doc, string levelName, out Int64 levelID, out List<string> badVars,
			bool testMode, out List<Object> allTotals);
		Int64 ImportRoofAsLines(Core.Sys.ScaledXML.Document doc, string levelName);
		byte[] GetViewPrintImage(int docIndex, SketchRect rect, Int64 viewID, UInt32 displayFlags);
		void GetViewPrintPDF(int docIndex, SketchRect rect, Int64 viewID, UInt32 displayFlags, object directContent, object directContentUnder);
		bool SaveVRML(int docIndex, string filename, Int64 levelID);
		bool SaveDXF(int docIndex, SketchRect rect, string dxfFilename, Int64 levelID);
		bool SavePDF(int docIndex, SketchRect rect, string dxfFilename, Int64 levelID);
		/// <summary>
		/// SavePDF has three forms: one level by ID, several levels keyed by ID in a dictionary, or
		/// only a rect and filename with no docIndex.
		/// </summary>
		bool SavePDF(int docIndex, SketchRect rect, string dxfFilename, Dictionary<Int64, string> levels);
		bool SaveLevelsPDF(SketchRect rect, string filename, double scale, Int64[] levelIDs, PaperSizes paperSize, bool isLandscape);
		bool SavePDF(SketchRect rect, string filename);
		bool SaveVRML(int docIndex, string filename);
		bool SaveXaml(int docIndex, SketchRect rect, string xamlFilename, Int64 levelID);
		/// <summary>
		/// Flooring materials are addressed by materialIdx and their cuts by cutIdx, with counts
		/// from GetFlooringMaterialCount and GetFlooringMaterialCutCount; page counts and page
		/// renders both take the same feetPerPage value.
		/// </summary>
		int GetFlooringMaterialCount(int docIndex);
		int GetFlooringMaterialCutCount(int docIndex, int materialIdx);
		int GetFlooringPagesForMaterial(int docIndex, int materialIdx, int feetPerPage);
		byte[] GetFlooringPagePrintImage(int docIndex, SketchRect rect, int materialIdx, int page, int feetPerPage);
		void GetFlooringPagePrintPDF(int docIndex, SketchRect rect, int materialIdx, int page, int feetPerPage, object directContent, object directContentUnder);
		/// <summary>
		/// The cut letter, dimensions and room come back through the ref string _answer instead of
		/// a return value.
		/// </summary>
		void GetFlooringMaterialCutLetter(int docIndex, int matIdx, int cutIdx, ref string _answer);
		void GetFlooringMaterialCutDimensions(int docIndex, int matIdx, int cutIdx, ref string _answer);
		void GetFlooringMaterialCutRoom(int docIndex, int matIdx, int cutIdx, ref string _answer);
		string GetFlooringMaterialCode(int docIndex, int materialIdx);
		double GetFlooringMaterialSqFeet(int docIndex, int materialIdx);
		double GetFlooringMaterialSqYardsOrMeters(int docIndex, int materialIdx);
		double GetFlooringMaterialWasteRate(int docIndex, int materialIdx);
		string GetFlooringMaterialRollSize(int docIndex, int materialIdx);
		bool GetLevelSizeInSktUnits(int docIndex, int levelID, out int xSize, out int ySize);

		uint GetStructureCount(int docIndex);
		IStructure GetStructureByID(int docIndex, long id);
		List<IStructure> GetStructures(int docIndex);
		uint GetViewList(int docIndex, out string views);

		//Messages to interact with the spreadsheet.
		Status RenameGroupingElement(GroupingElement newElement);
		Status DeleteGroupingElement(GroupingElement element);
		bool UpdateGroupParent(GroupingElement grpElt);
		bool GetObjectList(GroupingElement element, out Dictionary<string, string> objList);
		bool GetDimensions(GroupingElement element);
		bool GetAllVariables(GroupingElement element);
		string GetItemDefaultSketchCalc(ISketchTransferItemDoc item, int grpID);
		//Messages to propagate items from spreadsheet into sketch.
		void UpdateSurfaces();
		void UpdatbrimeRelDocNames(Core.Sys.ScaledXML.Document xactdoc);
		Status LineItemDeleted(ISketchTransferItemDoc item);
		void ChangeLinID(UInt32 grpID, UInt32 oldLinID, UInt32 newLinID);
		bool DeletbrimeRelItem(UInt32 grpID, UInt32 itemID);
		/// <summary>
		/// Called once after a run of DeletbrimeRelItem calls, with the parent window handle.
		/// </summary>
		void FinishedDeletingItems(Core.Sys.IWindowHandle parentWin);
		//Messages to get data from sketch for spreadsheet.
		Status GetVariable(UInt32 groupID, ISketchTransferItemDoc item, string name, ref double value);
		/// <summary>
		/// These checks key groups by UInt32 grpID; those with out parameters return the name, type
		/// ID or roof types there.
		/// </summary>
		bool AllowGroupUnder(UInt32 parentID, UInt32 childID);
		bool IsRoom(UInt32 grpID);
		bool AllowTypeChange(UInt32 grpID);
		bool GetSketchObjectName(UInt32 grpID, out string name);
		bool GetSketchObjectType(UInt32 grpID, out Int32 typeID);
		bool GetSketchObjectRoofTypes(UInt32 grpID, out List<RoofType> roofTypes);
		bool IsSketchStaircaseType(UInt32 grpID);
		bool IsLevelOrRoof(UInt32 grpID);
		bool IsLevel(UInt32 grpID);
		bool IsDeleteable(UInt32 grpID);

		void TestingSnapShot(Core.Sys.SnapShotDoc snapShotDoc);

		Core.Sys.ScaledXML.Document CreatbrimeRelXMLData(bool roofAnnot, bool wireAreas);
		bool GetSketchDocumentInfo(int grpID, out string docName);

		void UnderlayImageModified(int startDocIdx, int docCount, Int64 oldId, Int64 newId);
		void ImageModified(int oldIdx, int newIdx);
		void UpdateImages(string name, UInt32 localKey);
		void DeleteUnderlayImageByProvider(List<string> providerIDs);

		/// <summary>
		/// Returns nothing directly; results go only into the three lists the caller passes in.
		/// </summary>
		void GetLevelNamesAndIds(List<string> levelName, List<int> docIndexes, List<Int64> levelID);
		StateVariables StateVars { get; }
		string GetNameForNewDoc();
		/// <summary>
		/// Also void, so it works only through the caller's lists of bad items, selected items and
		/// level indices.
		/// </summary>
		void CorrectBadDDItems(List<BadDDItem> badItems, List<SKDDItem> selectedItems, List<int> levelIndices);
		int DocCount { get; }
		void UpdateDocPrefsFromUserPrefs();
	};
}
