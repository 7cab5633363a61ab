using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Sketch.Busi {
/// <summary>
/// An estimating document.
/// </summary>
[Serializable]
public class AppDocument : IDocument, IDocumentObject {
	#region AlgorithmFactory

	/// <summary>Initialize</summary>
	static AppDocument() {
		// This static constructor runs before AppDocument is first used and wires each
		// AlgorithmFactory hook to a concrete type in this layer. Code that calls AlgorithmFactory
		// before this class is touched gets no implementations.
		AlgorithmFactory.FramerImpl = NewFramer;
		AlgorithmFactory.ASV2InteriorLineFinderImpl = NewASV2InteriorLineFinder;
		AlgorithmFactory.CopyGroupsAndSectorsImpl = NewCopyGroupsAndSectors;
		AlgorithmFactory.CopyPrimImpl = NewCopyPrim;
		AlgorithmFactory.CoverFloorDisplayImpl = NewCoverFloorDisplay;
		AlgorithmFactory.CoverFloorImpl = NewCoverFloor;
		AlgorithmFactory.CreateRoofsImpl = CreateRoofs;
		AlgorithmFactory.DrawWallOpeningImpl = NewDrawWallOpening;
		AlgorithmFactory.MoveFreeWallPrimImpl = NewMoveFreeWallPrim;
		AlgorithmFactory.ProcessRoofResultsImpl = ProcessRoofResults;
		AlgorithmFactory.ConvertRWF = ConvertRWF;
		AlgorithmFactory.RITestResultImpl = NewRITestResult;
		AlgorithmFactory.ScopeImpl = NewScopePrim;
		AlgorithmFactory.SectorContainedAlgorithmImpl = NewSectorContainedAlgorithm;
		AlgorithmFactory.SectorUpdateImpl = NewSectorUpdate;
		AlgorithmFactory.SvgDrawImpl = NewSvgDraw;
		AlgorithmFactory.ValidateDistanceImpl = NewValidateDistance;
		AlgorithmFactory.ValidateRefPointImpl = NewValidateRefPoint;
		AlgorithmFactory.ValidateSectorOnWallImpl = NewValidateSectorOnWall;
		AlgorithmFactory.ValidateTempSectorInRoomImpl = NewValidateTempSectorInRoom;
		AlgorithmFactory.ValidateWallIntersectionImpl = NewValidateWallIntersection;
		AlgorithmFactory.WallGrowImpl = WallGrow;
	}

	/// <summary>Create a new framer</summary>
	/// <param name="type"></param>
	/// <param name="parentID">The owner of the framer</param>
	/// <param name="host"></param>
	/// <param name="isMetric">true if metric, false if imperial</param>
	/// <returns>The new framer</returns>
	static IFramer NewFramer(FramerType type, SktID parentID, IHost host, bool isMetric) {
		// Each framer type maps to one concrete framer. Only FT_RAIL also takes the owner id. Any
		// type not listed yields null, so callers must handle a null framer.
		switch (type) {
		case FramerType.Wall:
			return new FrameWall(host, isMetric);
		case FramerType.FoundationMason:
			return new FoundationMason(host, isMetric);
		case FramerType.Floor:
			return new FrameFloor(host, isMetric);
		case FramerType.Staircase:
			return new FrameStaircase(host, isMetric);
		case FramerType.Railing:
			return new FrameRailing(host, isMetric);
		case FramerType.StickRoof:
			return new FrameRoof(host, isMetric);
		case FramerType.TrussRoof:
			return new TrussRoof(host, isMetric);
		case FramerType.Fence:
			return new FrameFence(host, isMetric);
		case FramerType.BeamBlock:
			return new FrameBeamBlock(host, isMetric);
		case FramerType.CavityWall:
			return new FrameCavityWall(host, isMetric);
		case FramerType.Deck:
			return new FrameDeck(host, isMetric);
		case FramerType.Rail:
			return new FrameRail(parentID, host, isMetric);
		case FramerType.WallLining:
			return new FrameWallLining(host, isMetric);
		default:
			return null;
		}
	}

	/// <summary>Create a new opening drawer</summary>
	/// <param name="type"></param>
	/// <param name="opening">The owner of the opening</param>
	/// <param name="isMetric">true if metric, false if imperial</param>
	/// <returns>The new drawer</returns>
	public static IDrawWallOpening NewDrawWallOpening(DrawOpeningType type,
		WallOpening opening, bool isMetric) {
		// Any opening type not listed yields null rather than a default drawer.
		switch(type) {
		case DrawOpeningType.Standard:
			return new DrawWallOpening(opening, isMetric);
		case DrawOpeningType.Door:
			return new DrawDoor(opening, isMetric);
		case DrawOpeningType.Window:
			return new DrawWindow(opening, isMetric);
		default:
			return null;
		}
	}

	/// <summary>Create a new cover floor algorithm.</summary>
	/// <param name="doc">The current document.</param>
	/// <returns>The new alogorithm.</returns>
	public static ICoverFloor NewCoverFloor(Document doc) {
		return new CoverFloor(doc);
	}

	/// <summary>Create a new scope primitive algorithm.</summary>
	/// <param name="doc">The current document.</param>
	/// <param name="isMetric">true if in metric units.</param>
	/// <returns>The new algorithm.</returns>
	public static IScopePrim NewScopePrim(Document doc, bool isMetric) {
		return new ScopePrim(doc, isMetric);
	}

	/// <summary>Create a new algorithm</summary>
	/// <returns>The algorithm.</returns>
	public static ISectorContainedAlgorithm NewSectorContainedAlgorithm() {
		return new SectorContainedAlgorithm();
	}

	/// <summary>Create a new algorithm</summary>
	/// <returns>The algorithm.</returns>
	public static ICoverFloorDisplay NewCoverFloorDisplay() {
		return new CoverFloorDisplay();
	}

	/// <summary>Create a new algorithm</summary>
	/// <param name="sector">The sector that was just changed.</param>
	/// <param name="pt">If the reason is corner move then this is the anchor.</param>
	/// <returns>The new algorithm.</returns>
	public static ISectorUpdate NewSectorUpdate(Sector sector, PointD? pt) {
		return new SectorUpdate(sector, pt);
	}

	/// <summary>
	/// Create a new algorithm.
	/// </summary>
	/// <param name="rect"></param>
	/// <returns>The new algorithm, or null.</returns>
	public static IASV2InteriorLineFinder NewASV2InteriorLineFinder(AnnoRectNew rect) {
		return new ASV2InteriorLineFinder(rect);
	}

	/// <summary>
	/// Create a new algorithm.
	/// </summary>
	/// <param name="level"></param>
	/// <returns>The new algorithm, or null.</returns>
	public static ICopyGroupsAndSectors NewCopyGroupsAndSectors(Level level) {
		return new CopyGroupsAndSectors(level);
	}

	/// <summary>
	/// Create a new copy algorithm.
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	public static ICopyPrim NewCopyPrim(Base obj) {
		return new Copy(obj);
	}

	/// <summary>Create a new svg draw algorithm.</summary>
	/// <param name="usbrimeRelUnits">    If true the algorithm scales the image to adjust
	/// for sketch units.  A greater zoom will produce a larger image and a smaller
	/// zoom a smaller image.</param>
	/// <returns>The new algorithm.</returns>
	public static ISvgDraw NewSvgDraw(bool usbrimeRelUnits) {
		return new SvgDraw(usbrimeRelUnits);
	}

	/// <summary>Create the new algorithm.</summary>
	/// <param name="valInfo">Dragging state info at mouse up. Used to update on undo.</param>
	/// <param name="tempLevel">temp level.</param>
	/// <param name="destLevel">real destination level.</param>
	/// <param name="multiWallMove">true if this is move of multiple walls.</param>
	/// <returns>The algorithm.</returns>
	public static IValidateWallIntersection NewValidateWallIntersection(ValidateInfo valInfo,
		Level tempLevel, Level destLevel, bool multiWallMove) {
		return new ValidateWallIntersection(valInfo, tempLevel, destLevel, multiWallMove);
	}

	/// <summary>Create a free wall move algorithm.</summary>
	/// <param name="doc">The document.</param>
	/// <param name="levelID">The drag end level.</param>
	/// <param name="undo">Method to call to record undo info.</param>
	/// <returns>The new algorithm.</returns>
	public static IMoveFreeWallPrim NewMoveFreeWallPrim(Document doc, SktID levelID, Action undo) {
		return new MoveFreeWallPrim(doc, levelID, undo);
	}

	/// <summary>Create the new algorithm.</summary>
	/// <param name="valInfo">Dragging state info at mouse up. Used to update on undo.</param>
	/// <param name="tempLevel">Destination level.</param>
	/// <param name="destLevel">Real destination level.</param>
	/// <param name="sharedIDs">If true allow ref pt to anchor to sector ids from real level
	/// too.</param>
	/// <param name="ignoreRoomIDs">The ids of sectors to ignore.</param>
	/// <returns>The algorithm.</returns>
	public static IValidateRefPoint NewValidateRefPoint(ValidateInfo valInfo,
		Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs) {
		return new ValidateRefPoint(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs);
	}

	/// <summary>Create the new algorithm.</summary>
	/// <param name="valInfo">Dragging state info at mouse up. Used to update on undo.</param>
	/// <param name="tempLevel">Destination level.</param>
	/// <param name="destLevel">Real destination level.</param>
	/// <param name="sharedIDs">If true allow ref pt to anchor to sector ids from real level
	/// too.</param>
	/// <param name="ignoreRoomIDs">The ids of sectors to ignore.</param>
	/// <returns>The algorithm.</returns>
	public static IValidateTempSectorInRoom NewValidateTempSectorInRoom(ValidateInfo valInfo,
		Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs) {
		return new ValidateTempSectorInRoom(valInfo, tempLevel, destLevel, sharedIDs,
			ignoreRoomIDs);
	}

	/// <summary>Create the new algorithm.</summary>
	/// <param name="valInfo">Dragging state info at mouse up. Used to update on undo.</param>
	/// <param name="tempLevel">Destination level.</param>
	/// <param name="destLevel">Real destination level.</param>
	/// <param name="sharedIDs">If true allow ref pt to anchor to sector ids from real level
	/// too.</param>
	/// <param name="ignoreRoomIDs">The ids of sectors to ignore.</param>
	/// <returns>The algorithm.</returns>
	public static IValidateSectorOnWall NewValidateSectorOnWall(ValidateInfo valInfo,
		Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs) {
		return new ValidateSectorOnWall(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs);
	}

	/// <summary>Create the algorithm.</summary>
	/// <param name="valInfo">The state from the drag about when to undo.</param>
	/// <param name="tempLevel">The level from which we moved.</param>
	/// <param name="destLevel">The level to which we moved.</param>
	/// <returns>The algorithm.</returns>
	public static IValidateDistance NewValidateDistance(ValidateInfo valInfo,
		Level tempLevel, Level destLevel) {
		return new ValidateDistance(valInfo, tempLevel, destLevel);
	}

	/// <summary>Create a new test result.</summary>
	/// <returns>The new result.</returns>
	public static IRITestResult NewRITestResult() {
		return new RoofImport.RITestResult();
	}

	/// <summary>
	/// Performs the specified wall growing algorithm.
	/// </summary>
	/// <param name="type">The algorithm type.</param>
	/// <param name="room">The room to grow.</param>
	public static void WallGrow(WallGrowAlgorithmType type, Room room) {
		// A wall grow type that is not listed does nothing to the room.
		switch (type) {
		case WallGrowAlgorithmType.Sloped:
			SlopedCeilingWallGrowAlgo.GrowWalls(room);
			break;
		case WallGrowAlgorithmType.Peaked:
			PeakedCeilingWallGrowAlgo.GrowWalls(room);
			break;
		case WallGrowAlgorithmType.Attic:
			AtticCeilingWallGrowAlgo.GrowWalls(room);
			break;
		}
	}

	/// <summary>From a roof set create the roof and delete it's roof primitives.</summary>
	/// <param name="level">The level onto which to place the roof.</param>
	/// <param name="faces">The roof lines set.</param>
	/// <param name="primData">
	/// If not 0 then existing prim values will be converted to
	/// radians and saved as entries in the sector structure obtained from
	/// GetDefaultStructure.</param>
	/// <param name="totals">Gathers info from the build of the roof.</param>
	/// <param name="dontFindOverlap">Don't try to find sector at roof end
	/// points when creating temp anno rects.  When importing faces skip it,
	/// when applying a seed roof we need to do it.</param>
	/// <param name="checkLineTypes">Check the line types so that gutter
	/// can be added only to main/horz</param>
	/// <param name="useDefaultName">use default roof name instead of auto
	/// naming based on how many roofs</param>
	/// <param name="positionTransform">Apply this transformation to each entry
	/// in faces.  If null then no transform.</param>
	public static void CreateRoofs(Level level, List<RIFace> faces,
		List<RIPrimData> primData, IRITestResult totals, bool dontFindOverlap,
		bool checkLineTypes, bool useDefaultName, Transform positionTransform) {
		// The totals object is passed on only if it is a RoofImport.RITestResult. Any other
		// implementation of IRITestResult arrives as null.
		RoofImport.CreateRoofs(level, faces, primData, totals as RoofImport.RITestResult,
			dontFindOverlap, checkLineTypes, useDefaultName, positionTransform);
	}

	/// <summary>Check a build of a roof results.</summary>
	/// <param name="totals">The totals from the build.  If null then ignore.</param>
	/// <param name="errorVars">The list of error vars to return.</param>
	/// <param name="newLevel">If created a new level then the level.</param>
	/// <param name="forImport">true to check for import, false for reconfiguarion</param>
	/// <returns>true if param vars have changed.</returns>
	public static bool ProcessRoofResults(IRITestResult totals, ref List<string> errorVars,
		Level newLevel, bool forImport) {
		// As in CreateRoofs, totals that are not a RoofImport.RITestResult are passed on as null.
		return RoofImport.ProcessResults(totals as RoofImport.RITestResult, out errorVars,
			newLevel, forImport);
	}

	/// <summary>
	/// If the passed roof doesn't have vars then add them.  This assumes
	/// that new point codes use v for vertice so existing code using p is
	/// old.
	/// </summary>
	/// <param name="rwf">The rwf to convert/build vars for.</param>
	/// <returns>true if var rwf.</returns>
	public static bool ConvertRWF(RoofWireFrame rwf) {
		return RoofImport.ConvertToNewRoofWireFrame(rwf);
	}

	#endregion

	#region fields

	/// <summary>
	/// These are shared by every doc in _docs. Containers made from them give the loaded docs their
	/// ids.
	/// </summary>
	private readonly ObjectsManager _man;	// manages the objects
	private List<WrapDocument> _docs;		// the set of sketch docs
	/// <summary>
	/// This is the index into _docs of the selected doc. It is changed through CurrDocIndex so that
	/// the docs' IsSelected flags stay in step.
	/// </summary>
	private int _docIndex;					// the current doc
	/// <summary>
	/// This is the length limit handed to Namespace.Uniquify for doc names. It is used when names
	/// are made unique and when names are made for imported docs.
	/// </summary>
	const int MAXLENGROUPDESC = 50;         // maximum number of allowable characters in grp description

	#endregion

	#region constructors

	/// <summary>
	/// Initialization of context.
	/// </summary>
	/// <param name="sv">Global variables.</param>
	/// <param name="iHost">Interface containing more information
	/// about the context.</param>
	public AppDocument(StateVariables sv, IHost iHost) {
		_docs = new List<WrapDocument>();
		_docIndex = 0;
		// The roof hiding feature is read once here. CreateNewDoc checks it again when it picks
		// the default template.
		var hasRoofHide = iHost.HasFeature(ClientFeature.CF_HIDE_ROOF_UI);
		_man = new ObjectsManager(hasRoofHide, sv, iHost);
	}

	#endregion

	#region properties

	/// <summary>Gets the count of docs.</summary>
	public int DocCount {
		get { return _docs.Count; }
	}

	/// <summary>Gets the aerial sketch count set during our constructed deserialization.</summary>
	public int AerialSketchCount {
		get; private set;
	}

	/// <summary>
	/// Gets the aerial image count.
	/// </summary>
	public int AerialImagesCount {
		get; private set;
	}

	/// <summary>Does any doc has a roof in any level.</summary>
	/// <returns>true if in any doc.</returns>
	public bool HasRoof() {
		// This stops at the first level with a roof and returns false when there are no docs.
		foreach (WrapDocument wrapDoc in _docs) {
			foreach (Level level in wrapDoc.SktDoc.GetAllLevels()) {
				if (level.HasRoof()) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Generate Notes (primarily to support autonotes) when there are moisture readings
	/// marked on an image. (job 6687)This is only meaningful for exterior elevations.</summary>
	/// <param name="imageID">ImageID</param>
	/// <returns>A description of the autonote</returns>
	public string CreateAutoNoteForReports(int imageID) {
		// Only the first doc whose exterior level has inspection marks is used. If no doc has such
		// a level, the result is an empty string.
		foreach (WrapDocument wrapDoc in _docs) {
			var exteriorLevel = wrapDoc.SktDoc.GetExteriorLevel();
			if (exteriorLevel != null && exteriorLevel.HasImageInspectionMarks()) {
				var textureID = exteriorLevel.Host.GetTextureIDByImageID(imageID);
				return exteriorLevel.CreateAutoNoteForReports(textureID);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Gets or sets the current doc index.
	/// </summary>
	public int CurrDocIndex {
		get { return _docIndex; }
		set {
			// A value at or past DocCount, or equal to the current index, is ignored. Otherwise
			// only the newly chosen doc is left with IsSelected set.
			if (_docIndex != value && value < DocCount) {
				_docIndex = value;
				foreach (WrapDocument doc in _docs) {
					doc.SktDoc.IsSelected = false;
				}
				_docs[_docIndex].SktDoc.IsSelected = true;
			}
		}
	}

	/// <summary>Gets the objects manager.</summary>
	public ObjectsManager Manager {
		get { return _man; }
	}

	/// <summary>Gets the host interface that is passed in during
	/// construction.</summary>
	public IHost Host {
		get { return _man.Host; }
	}

	/// <summary>
	/// Gets the state variables.
	/// </summary>
	public StateVariables StateVars {
		get { return _man.StateVars; }
	}

	/// <summary>Gets whether all of loaded documents have been converted.</summary>
	public bool HasConverted {
		get {
			// Starting at true means an empty doc list counts as converted. The loop stops at the
			// first doc that is not converted.
			bool retVal = true;
			foreach (WrapDocument doc in _docs) {
				retVal = doc.HasConverted;
				if (!retVal)
					break;
			}
			return retVal;
		}
	}

	#endregion

	#region interface implementations

	/// <summary>Gets sketch id.</summary>
	public SktID ID {
		// The app level object always reports id 0. Real ids belong to the individual sketch docs.
		get { return 0; }
	}

	/// <summary>
	/// Saves the document in xml format to galtetra in the format.
	/// </summary>
	/// <param name="galtetra">The documents to replace with this document.</param>
	/// <param name="isClosing">When isClosing is false the defaults are to be used</param>
	/// <returns>True if the save was successful, else false.</returns>
	public bool MergeIntoGaltetra(ISketchXMLDocument galtetra, bool isClosing = false) {
		var rootEle = galtetra.DocumentElement;
		var curXMLDocumentsEle = rootEle.GetFirstChildByName("SKETCHDOCUMENTS");
		var sktXmlDoc = new SketchXMLDocument();
		// The old SKETCHDOCUMENTS element is removed only after Write succeeds. When no doc is
		// written, galtetra is left unchanged and false is returned.
		if (Write(sktXmlDoc, isClosing)) {
			if (curXMLDocumentsEle != null) {
				// remove the current SKETCHDOCUMENTS
				rootEle.RemoveChild(curXMLDocumentsEle);
			}
			// The new element is built in a separate document, so a deep clone is what gets
			// appended to galtetra.
			var newSktEle = sktXmlDoc.DocumentElement.CloneNode(true);
			galtetra.DocumentElement.AppendChild(newSktEle);
			return true;
		}
		return false;
	}

	/// <summary>See header.</summary>
	public byte[] MergeIntoGaltetra(byte[] galtetraData, bool isClosing = false) {
		// Null input gives null, and so does a failed merge. Callers cannot tell these two cases
		// apart.
		if (galtetraData == null) {
			return null;
		}
		var galteTra = new SketchXMLDocument(galtetraData);
		if (MergeIntoGaltetra(galteTra, isClosing)) {
			byte[] docData;
			galteTra.Write(out docData);
			return docData;
		}
		return null;
	}

	/// <summary>Opens/Reads a sketch document.  Will release any existing
	/// SketchDoc documents.</summary>
	/// <param name="data">An in memory blob of binary data.  If null then
	/// new doc will be created.</param>
	/// <returns>True if the open successful, if false the args is set to
	/// null.</returns>
	public bool OpenDocument(byte[] data) {
		// Null data is passed on as a null xml doc, which replaces every doc with one new default
		// doc.
		if (data == null) {
			ISketchXMLDocument doc = null;
			return OpenDocument(doc);
		}
		// Any exception while parsing the bytes is turned into false. In that case _docs has not
		// been touched yet.
		try {
			var xmlDoc = new SketchXMLDocument(data);
			return OpenDocument(xmlDoc);
		} catch (Exception) {
			// bad data
		}
		return false;
	}

	/// <summary>Opens a sketch document or a prev loss document.</summary>
	/// <param name="doc">The xml docment from which to open the sketch
	/// document.  If null then new doc will be created.</param>
	/// <returns>True if the open successful, if false the args is set to
	/// null.</returns>
	/// <exception cref="NullReferenceException">A parameter was null.</exception>
	public bool OpenDocument(ISketchXMLDocument doc) {
		foreach (WrapDocument wDoc in _docs) {
			if (wDoc != null) {
				wDoc.SktDoc.ShouldAddToGroupingEvent +=
					ShouldAddToGrouping;
			}
		}
		List<WrapDocument> newDocs = null;
		if (doc != null) {
			ISketchXMLElement rootEle = doc.DocumentElement;
			bool found = false;
			// A root named SKETCHDOCUMENT holds one doc in the older layout and is read with
			// ReadOldVersion. SKETCHDOCUMENTS holds a list and is read with Read. Both names are
			// matched ignoring case.
			bool multi = string.Compare(doc.DocumentElement.Name, "SKETCHDOCUMENT",
				StringComparison.CurrentCultureIgnoreCase) == 0;
			if (string.Compare(doc.DocumentElement.Name, "SKETCHDOCUMENTS",
					StringComparison.CurrentCultureIgnoreCase) == 0 || multi) {
				found = true;
			} else {
				// Only the direct children of the document element are searched. The first one
				// named SKETCHDOCUMENTS or SKETCHDOCUMENT is used.
				rootEle = doc.DocumentElement.FirstChild;
				for(;rootEle != null; rootEle = rootEle.NextSibling) {
					multi = string.Compare(rootEle.Name, "SKETCHDOCUMENT",
						StringComparison.CurrentCultureIgnoreCase) == 0;
					if (string.Compare(rootEle.Name, "SKETCHDOCUMENTS",
							StringComparison.CurrentCultureIgnoreCase) == 0 || multi) {
						found = true;
						break;
					}
				}
			}
			// If no matching element is found, or it has no children, newDocs stays null. A fresh
			// default doc is then created and true is returned.
			if (found && rootEle.FirstChild != null) {
				var xin = new XInStream(rootEle);
				xin.SetRootToCurrent();

				// read the aerial sketch count
				var iVal = 0;
				// The aerial sketch count is read before the docs are loaded, because LoadDoc
				// copies it into each new doc.
				xin.ReadField(SketchTag.ATTR_SKT_FN_AERIAL_SKETCH_COUNT, ref iVal);
				AerialSketchCount = iVal;
				iVal = 0;
				xin.ReadField(SketchTag.ATTR_SKT_FN_AERIAL_IMAGES_COUNT, ref iVal);
				AerialImagesCount = iVal;
				if (multi) {
					newDocs = ReadOldVersion(rootEle);
				} else {
					newDocs = Read(rootEle);
				}
				// If the element is found but yields no docs, false is returned and the existing
				// _docs are kept.
				if (newDocs == null) {
					return false;
				}
			}
		}
		if (newDocs == null) {
			// create a new doc
			_docs = new List<WrapDocument>();
			CreateNewDoc();
		} else {
			_docs = newDocs;
			// Conversion runs on the new list before symbols are gathered and group filters are
			// set up.
			ConvertDocs(_docs);
		}
		LoadSymbols(_docs);
		// With a single doc the current index is left as it is. With several docs, the first one
		// flagged IsSelected becomes current.
		if (_docs.Count > 1) {
			for (int n = 0; n < _docs.Count; n++) {
				if (_docs[n].SktDoc.IsSelected) {
					CurrDocIndex = n;
					break;
				}
			}
		}
		// Group filters are set up last, after conversion and after the current doc is chosen.
		foreach (var wrapDoc in _docs) {
			wrapDoc.InitializeGroupFilter();
		}
		return true;
	}

	/// <summary>Processes the converted documents.</summary>
	/// <param name="docs">The WrapDocs to process.</param>
	void ConvertDocs(List<WrapDocument> docs) {
		// Each doc is converted at most once per version, because ConvertedVersion is raised to
		// Version. Prev loss data marked PLS_POLO is converted once and then marked
		// PLS_POLO_CONVERTED.
		var loopCount = docs.Count;
		for (var icVar = 0; icVar < loopCount; icVar++) {
			var doc = docs[icVar].SktDoc;
			// perform the conversion
			if (doc.ConvertedVersion < doc.Version) {
				doc.ConvertClientData();
				doc.ConvertedVersion = doc.Version;
				// Algorithms are refreshed only for docs that were actually converted just now.
				UpdateAlgorithmsAfterDDConversion(doc);
			}
			if (doc.FromPrevLoss == PrevLossState.UnconvertedPrevLoss) {
				doc.ConvertFromPrevLoss();
				doc.FromPrevLoss = PrevLossState.ConvertedPrevLoss;
			}
		}
	}

	/// <summary>Adds all symbols to the symbol cache.</summary>
	/// <param name="docs">Docs to work with.</param>
	void LoadSymbols(List<WrapDocument> docs) {
		// Symbol ids from all the docs are gathered into one list, so only one async cache request
		// is made. No request is made when no doc uses a symbol.
		var symbolIDList = new List<int>();
		foreach (var wrapDoc in docs) {
			var doc = wrapDoc.SktDoc;
			var proc = new GatherSymbolIDsProcessor();
			proc.Process(doc);
			symbolIDList.AddRange(proc.IDs);
		}
		if (symbolIDList.Count > 0) {
			SymbolCache.GetSymbolByIdAsync(symbolIDList, Host);
		}
	}

	/// <summary>After a deferred data load an irrigation may have occured.
	/// This will make sure the calculations will occur.  Should only be called
	/// after conversion.</summary>
	/// <param name="doc">The doc whose algorithms need to be updated.</param>
	static void UpdateAlgorithmsAfterDDConversion(Document doc) {
		// Every level gets its material algorithms updated. Flooring is then updated once,
		// starting from the first level returned.
		Level firstLevel = null;
		foreach (var level in doc.GetAllLevels()) {
			if (firstLevel == null) {
				firstLevel = level;
			}
			level.UpdateMaterialAlgorithms(true, false);
		}
		// This check covers a doc with no levels.
		if (firstLevel != null) {	// may be last level is roof
			firstLevel.UpdateFlooring(false, false);
		}
	}

	/// <summary>Does a handful of more special conversions that have no need to
	/// be downloaded from ever during the sketch session.</summary>
	/// <param name="doc">The newly imported sketch document to check for conversion on.
	/// </param>
	static void ImportedSketchDocAdjustments(Document doc) {
		// This runs only on imported docs. It removes underlay image rectangles, so aerial images
		// with clashing ids are not carried into this estimate.
		foreach (var level in doc.GetAllLevels()) {
			// clear image annotation
			// In case if aerial images have duplicate IDs when merging files.
			var ids = new SktIDs();
			foreach (AnnoRectNew rect in level.ChildrenOfExactType<AnnoRectNew>()) {
				if (rect.HasUnderLayImage) {
					ids.Add(rect.ID);
				}
			}
			// The ids are collected first and deleted after the loop, so the level's children are
			// not changed while they are being enumerated.
			level.DeleteByIDs(ids);

			// fixup bad roof framing types and bad wall constructions
			bool doUpdate = false;
			// Imported roofs and their walls are forced to have no framing or construction. The
			// materials are recalculated only if something was changed.
			foreach (StdRoof2 roof in level.ChildrenOfType<StdRoof2>()) {
				if (roof.RoofFramingType != RoofConstruction.RFT_NONE) {
					roof.RoofFramingType = RoofConstruction.RFT_NONE;
					roof.SetDirty();
					doUpdate = true;		// roof will do update walls on dirty set
				}
				foreach (RoofWall wall in roof.GetWalls()) {
					if (wall.WallConstruction != WallConstructionID.WC_NONE) {
						wall.WallConstruction = WallConstructionID.WC_NONE;
						wall.Dirty = true;
						doUpdate = true;
					}
				}
			}
			if (doUpdate) {
				level.UpdateMaterialAlgorithms(true, false);
			}
		}
	}

	/// <summary>Imports Sketch documents from a sketch document containing an
	/// import action tag.</summary>
	/// <param name="xmlDoc">The xml document to readl from.</param>
	/// <param name="providerName">The name of the vendor of the import.</param>
	/// <param name="importedDocIdxes">The new indexes given to the imported sketch
	/// docs.  Null if failed.</param>
	/// <returns>Returns false if the sketch docs could not be parsed end
	/// extracted from the xmlDoc.  Pity the fool who attempts to call this
	/// with anything but an import action doc.</returns>
	public bool LoadImportedSketchDocs(ISketchXMLDocument xmlDoc, string providerName,
			out List<int>importedDocIdxes) {
		// importedDocIdxes stays null on every path that returns false before a project sketch
		// element is found.
		importedDocIdxes = null;
		if (xmlDoc == null || xmlDoc.DocumentElement == null) {
			return false;
		}
		ISketchXMLElement rootEle = null;
		var found = false;
		// The tag is matched on LocalName, exactly and with case. Only the root element and its
		// direct children are searched.
		if (xmlDoc.DocumentElement.LocalName == SketchTag.ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH) {
			rootEle = xmlDoc.DocumentElement;
			found = true;
		} else {
			rootEle = xmlDoc.DocumentElement.FirstChild;
			for(;rootEle != null; rootEle = rootEle.NextSibling) {
				if (rootEle.LocalName == SketchTag.ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH) {
					found = true;
					break;
				}
			}
		}
		// free the group id assigned to imported doc so as not to conflict
		if (found) {
			// Group keys are stripped before the docs are read. This way the imported groups do
			// not reuse keys that docs already in the estimate hold.
			ClearGrpIDS(rootEle);
			importedDocIdxes = new List<int>();
			var newDocs = new List<WrapDocument>();
			// uniquifyIds is true here, so the imported docs get new object ids that cannot clash
			// with the loaded docs.
			LoadDocs(rootEle, newDocs, true);
			if (newDocs.Count > 0) {
				ConvertDocs(newDocs);

				// Imported docs are always appended after the existing ones. Their new indexes
				// start at the old count. For example, with 2 docs loaded, two imported docs get
				// indexes 2 and 3.
				var insertIdx = _docs.Count;
				foreach (var wrapDoc in newDocs) {
					var doc = wrapDoc.SktDoc;
					// Set the imported sketch doc description as the provider
					//	name. Else even if there are sketch docs in the exchange
					//	xml the description displayed is empty. Fix for WIN00473974.
					doc.Name = providerName;
					importedDocIdxes.Add(insertIdx);
					_docs.Add(wrapDoc);
					ImportedSketchDocAdjustments(doc);
					++insertIdx;
				}
				// If the project sketch element holds no readable doc, false is returned. The
				// returned index list is then empty, not null.
				Host.MultiplbrimeRelDocs = _docs.Count > 1;
				UniquifySketchDocNames();
				return true;
			}
		}
		return false;
	}

	/// <summary>Removes the group key attributes from the elements and their children.</summary>
	/// <param name="importDocsEle">The element that contains the docs.</param>
	void ClearGrpIDS(ISketchXMLElement importDocsEle) {
		// This walks the given element, all of its following siblings and, recursively, all of
		// their children.
		for(;importDocsEle != null; importDocsEle = importDocsEle.NextSibling) {
			importDocsEle.RemoveAttribute("parentKey");
			importDocsEle.RemoveAttribute("key");
			ClearGrpIDS(importDocsEle.FirstChild);
		}
	}

	/// <summary>Makes sure that all doc names are unique.</summary>
	public void UniquifySketchDocNames() {
		// first have to gather the namespaces
		var codeSpace = new Namespace();
		// Names are checked only for uniqueness, with validation off, and are limited to
		// MAXLENGROUPDESC characters.
		codeSpace.SetValidation(false);
		var newNamespace = new Namespace();
		var secondLoopCount = _docs.Count;
		for (int n = 0; n < secondLoopCount; n++) {
			var doc = _docs[n].SktDoc;
			var name = doc.Name;
			// An empty name gets the doc count plus one, not its own position. With 3 docs, each
			// empty name starts as "Sketch4", and Uniquify then makes the names distinct.
			if (string.IsNullOrEmpty(name)) {
				name = string.Format("Sketch{0}", (secondLoopCount + 1).ToString());
			}
			// Docs earlier in the list keep their names. Later docs with the same name are the
			// ones changed.
			codeSpace.Uniquify(ref name, MAXLENGROUPDESC);
			codeSpace.Add(name);
			doc.Name = name;
			// Codes are derived from the names once they are unique. Each code is checked against
			// the codes given out earlier in this loop.
			var code = Dimensioned.GetValidCodeFromName(Host, name, newNamespace);
			doc.Code = code;
			newNamespace.Add(code);
		}
	}

	/// <summary>Opens a prev loss doc from a cc645 message.</summary>
	/// <remarks>This is designed to be called once when loading estimate. PL should
	/// not be altered or subsequently loaded.</remarks>
	/// <param name="doc">The xml document to read.  If null
	/// will create a new document.</param>
	/// <param name="claimNum">The claim number of the prev loss to open.</param>
	/// <returns>True if the data was parsed successfully, else false.</returns>
	public bool OpenPrevLossDocument(ISketchXMLDocument doc, string claimNum) {
		var rootEleName = SketchTag.ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH;
		List<WrapDocument> newDocs = null;

		// grab the property document from the message
		if (doc != null) {
			var found = false;
			var rootEle = doc.DocumentElement.FirstChild;
			for(;rootEle != null; rootEle = rootEle.NextSibling) {
				// The search looks for the PREV_LOSSES_IXRERIO child first. Inside it, the entries are
				// compared to claimNum on the claimNumber attribute, exactly and with case.
				if (string.Compare(rootEle.Name, "PREV_LOSSES_IXRERIO",
							StringComparison.CurrentCultureIgnoreCase) == 0) {
					for (var openingSlot = rootEle.GetFirstChildByName("PREV_LOSS_IXRERIO");
							openingSlot != null; openingSlot = openingSlot.NextSibling) {
						var removed = openingSlot.GetAttributeValue("claimNumber");
						if (claimNum == removed) {
							openingSlot = openingSlot.GetFirstChildByName(rootEleName);
							// A matching claim with no project sketch element fails the whole
							// open. _docs is left unchanged.
							if (openingSlot == null) {
								return false;
							}
							rootEle = openingSlot;
							found = true;
							break;
						}
					}
				}
				if (found) {
					break;
				}
			}
			// If the claim is not found, the existing docs are replaced by one default doc and
			// true is returned.
			if (found) {
				newDocs = Read(rootEle);
				if (newDocs == null) {
					return false;
				}
			}
		}
		if (newDocs == null) {
			// create a new doc
			_docs = new List<WrapDocument>();
			CreateNewDoc();
		} else {
			_docs = newDocs;
			// Prev loss docs get only the client data conversion. They get no algorithm refresh,
			// symbol loading, prev loss conversion or selection, unlike OpenDocument.
			foreach (var wrapDoc in _docs) {
				var sktDoc = wrapDoc.SktDoc;
				if (sktDoc.ConvertedVersion < sktDoc.Version) {
					sktDoc.ConvertClientData();
					sktDoc.ConvertedVersion = sktDoc.Version;
				}
			}
		}
		return true;
	}

	/// <summary>Gets the id of a doc.</summary>
	public long GetID(int docIndex) {
		// docIndex is not checked here. An index out of range throws from the list.
		return (long)_docs[docIndex].SktDoc.ID;
	}

	/// <summary>Gets the name of a doc.</summary>
	public string GetName(int docIndex) {
		return _docs[docIndex].SktDoc.Name;
	}

	/// <summary>Sets the name of a doc.</summary>
	public void SetName(string name, int docIndex) {
		_docs[docIndex].SktDoc.Name = name;
	}

	/// <summary>Gets whether the doc uses existing/proposed structures.</summary>
	public bool UsingExistingProposed(int docIndex) {
		return _docs[docIndex].UsingExistingProposed();
	}

	/// <summary>Gets whether the doc was modified.</summary>
	public bool Modified(int docIndex) {
		return _docs[docIndex].Modified();
	}

	/// <summary>Sets the modified state of the doc.</summary>
	public void SetModified(bool mod, int docIndex) {
		_docs[docIndex].SetModified(mod);
	}

	/// <summary>Clears the modified state of the doc.</summary>
	public void ClearModified(int docIndex) {
		_docs[docIndex].ClearModified();
	}

	/// <summary>Gets whether the doc can be printed.</summary>
	public bool IsPrintable(int docIndex) {
		return _docs[docIndex].IsPrintable();
	}

	/// <summary>Writes all docs into the xml document.</summary>
	public bool Write(ISketchXMLDocument doc) {
		return Write(doc, false);
	}

	/// <summary>Writes all docs into the xml document.</summary>
	/// <param name="doc">The document to write to.</param>
	/// <param name="isClosing">If true the aerial counts are gathered from the docs.</param>
	/// <returns>true if any doc was written.</returns>
	public bool Write(ISketchXMLDocument doc, bool isClosing) {
		var xout = new XOutStream(doc);
		xout.WritbrimeRelDocumentsBegin();
		var failed = true;
		// When closing, the aerial counts are rebuilt from the docs' own content. Otherwise the
		// counts read when the estimate was opened are written back unchanged.
		var sketchCount = isClosing ? 0 : AerialSketchCount;
		var imagesCount = isClosing ? 0 : AerialImagesCount;
		foreach (WrapDocument wrapDoc in _docs) {
			var sktDoc = wrapDoc.SktDoc;
			if (isClosing) {
				int docImagesCount;
				sketchCount += sktDoc.GetAerialSketchCount(out docImagesCount);
				imagesCount += docImagesCount;
			}
			if (xout.Write(sktDoc)) {
				failed = false;
			}
		}
		// A count of zero is left out of the xml, and reading it back then gives 0.
		if (sketchCount > 0) {
			xout.WriteField(SketchTag.ATTR_SKT_FN_AERIAL_SKETCH_COUNT, sketchCount, false);
		}
		if (imagesCount > 0) {
			xout.WriteField(SketchTag.ATTR_SKT_FN_AERIAL_IMAGES_COUNT, imagesCount, false);
		}
		xout.WritbrimeRelNodeEnd();
		// The result is true when at least one doc was written. Docs that fail to write are simply
		// missing from the output.
		return !failed;
	}

	/// <summary>Sets a feature flag on all docs.</summary>
	/// <returns>Always false.</returns>
	public bool SetFeatureFlag(uint flag, bool state) {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.SetFeatureFlag(flag, state);
		}
		return false;
	}

	/// <summary>Saves a level of a doc as VRML.</summary>
	public bool SaveVRML(int docIndex, string filename, SktID levelID) {
		return _docs[docIndex].SaveVRML(filename, levelID);
	}

	/// <summary>Saves a level of a doc as DXF.</summary>
	public bool SaveDXF(int docIndex, SketchRect rect, string filename, SktID levelID) {
		return _docs[docIndex].SaveDXF(rect, filename, levelID);
	}

	/// <summary>Saves a level of a doc as PDF.</summary>
	public bool SavePDF(int docIndex, SketchRect rect, string filename, SktID levelID) {
		return _docs[docIndex].SavePDF(rect, filename, levelID);
	}

	/// <summary>Saves the given levels of a doc as PDF.</summary>
	public bool SavePDF(int docIndex, SketchRect rect, string filename,
		Dictionary<SktID, string> levels) {
		return _docs[docIndex].SavePDF(rect, filename, levels);
	}

	/// <summary>Starts a PDF with a page for each level of the current doc found.</summary>
	/// <returns>true if any of the levels is in the current doc.</returns>
	public bool SaveLevelsPDF(SketchRect rect, string filename, double scale, SktID[] levelIDs,
		PaperSizes pageSize, bool isLandscape) {
		var found = false;
		// Only the current doc's levels count. A page break is added after each matched level,
		// except when that level is last in levelIDs.
		var engine = new BusiHook().GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_PDF, false);
		engine.Start(filename, pageSize, isLandscape);
		var clipRect = new Rect(rect);
		// The false flag here differs from the true used in OutputPDFToEngine.
		engine.GetRect(ref clipRect, false);
		var levels = new Dictionary<SktID, string>();
		GetLevelNamesAndIdsOnOnbrimeRel(_docIndex, levels);
		for (int n = 0; n < levelIDs.Length; n++) {
			if (levels.ContainsKey(levelIDs[n])) {
				found = true;
				if (n != levelIDs.Length - 1) {
					engine.CreateNewPage();
				}
			}
		}
		engine.EndDocument();
		return found;
	}

	/// <summary>Saves all docs as PDF.  The file is deleted on failure.</summary>
	public bool SavePDF(SketchRect rect, string filename) {
		var retVal = false;
		var engine = new BusiHook().GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_PDF, false);
		try {
			// This overload starts the engine through RenderEngine. The cast throws if the engine
			// is not a RenderEngine.
			if (!((RenderEngine)engine).Start(filename)) {
				return false;
			}
			retVal = OutputPDFToEngine(rect, engine);
		} finally {
			// The finally block runs on a false result and on an exception as well, so no partial
			// PDF is left behind.
			if (!retVal) {
				File.Delete(filename);
			}
		}
		return retVal;
	}

	/// <summary>Saves all docs as PDF.  The file is deleted on failure.</summary>
	public bool SavePDF(SketchRect rect, string filename, PaperSizes pageSize, bool isLandscape) {
		var retVal = false;
		var engine = new BusiHook().GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_PDF, false);
		try {
			if (!engine.Start(filename, pageSize, isLandscape)) {
				return false;
			}
			retVal = OutputPDFToEngine(rect, engine);
		} finally {
			if (!retVal) {
				File.Delete(filename);
			}
		}
		return retVal;
	}

	/// <summary>Renders each doc on its own page of the engine.</summary>
	/// <returns>true if any doc was rendered.</returns>
	protected bool OutputPDFToEngine(SketchRect rect, RenderBase2d engine) {
		var retVal = false;
		var clipRect = new Rect(rect);
		// The clip rect is taken once and shared by every doc's page.
		engine.GetRect(ref clipRect, true);
		for (int n = 0; n < _docs.Count; n++) {
			var levels = new Dictionary<SktID, string>();
			GetLevelNamesAndIdsOnOnbrimeRel(n, levels);
			if (_docs[n].SaveOnbrimeRel(engine, levels, clipRect)) {
				retVal = true;
			}
			// Pages are added between docs only, so N docs give N pages.
			if (n != _docs.Count - 1) {
				engine.CreateNewPage();
			}
		}
		engine.EndDocument();
		return retVal;
	}

	/// <summary>Saves a doc as VRML.</summary>
	public bool SaveVRML(int docIdx, string filename) {
		if (docIdx < _docs.Count) {
			// The level id 0 is passed, and the result of SaveVRML is ignored. The return value
			// only reports whether docIdx was in range.
			_docs[docIdx].SaveVRML(filename, 0);
			return true;
		}
		return false;
	}

	/// <summary>Saves a level of a doc as xaml.</summary>
	public bool SaveXaml(int docIndex, SketchRect rect, string filename, SktID levelID) {
		return _docs[docIndex].SaveXaml(rect, filename, levelID);
	}

	/// <summary>Gets the size of a level in sketch units.</summary>
	public bool GetLevelSizeInSktUnits(int docIndex, SktID levelID, out int xSize, out int ySize) {
		return _docs[docIndex].GetLevelSizeInSktUnits(levelID, out xSize, out ySize);
	}

	/// <summary>Gets the structure count of a doc.</summary>
	public uint GetStructureCount(int docIndex) {
		return _docs[docIndex].GetStructureCount();
	}

	/// <summary>Gets a structure of a doc by id.</summary>
	public IStructure GetStructureByID(int docIndex, SktID id) {
		return _docs[docIndex].GetStructureByID(id);
	}

	/// <summary>Gets the structures of a doc.</summary>
	public List<IStructure> GetStructures(int docIndex) {
		return _docs[docIndex].GetStructures();
	}

	/// <summary>Gets the views of a doc.</summary>
	public uint GetViewList(int docIndex, out string views) {
		return _docs[docIndex].GetViewList(out views);
	}

	/// <summary>Updates the surfaces of a doc.</summary>
	public void UpdateSurfaces(int docIndex) {
		_docs[docIndex].UpdateSurfaces();
	}

	/// <summary>Updates the surfaces of all docs.</summary>
	public void UpdateSurfaces() {
		// This calls the indexed overload for each doc in turn.
		var loopCount = _docs.Count;
		for (int n = 0; n < loopCount; n++) {
			UpdateSurfaces(n);
		}
	}

	/// <summary>Updates the takeoff of all docs.</summary>
	public void UpdateTakeOff() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.UpdateTakeOff();
		}
	}

	/// <summary>Updates the flooring of all docs without modifying items.</summary>
	public void UpdateFlooringNoItemModify() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.UpdateFlooring(false);
		}
	}

	/// <summary>Updates the flooring of all docs.</summary>
	public void UpdateFlooring() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.UpdateFlooring(true);
		}
	}

	/// <summary>Gathers the takeoff of all docs.</summary>
	/// <returns>true if any item was gathered.</returns>
	public bool GetTakeOff(TakeOff type, ref TakeOffItemCollection takeOff) {
		// The collection is cleared first, so it holds only items from this call. The return value
		// is false when no doc added an item.
		takeOff.Clear();
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.GetTakeOff(type, takeOff);
		}
		return takeOff.Count > 0;
	}

	/// <summary>Writes a testing snapshot of all docs.</summary>
	public void TestingSnapShot(ISnapShot snapShotDoc) {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.TestingSnapShot(snapShotDoc);
		}
	}

	/// <summary>Writes a testing snapshot of all docs.</summary>
	public void TestingSnapShot(object snapShotDoc) {
		TestingSnapShot(snapShotDoc as ISnapShot);
	}

	/// <summary>Creates the sketch data report of all docs.</summary>
	public XmlDocument CreatbrimeRelXMLData(bool roofAnnot, bool wireAreas) {
		var xmlDoc = new XmlDocument();
		var rootEle = xmlDoc.CreateElement("EstimateDataReport");
		xmlDoc.AppendChild(rootEle);
		var sketchGroup = xmlDoc.CreateElement("GROUP");
		xmlDoc.DocumentElement.AppendChild(sketchGroup);
		sketchGroup.WriteAttribute("name", "SKETCH");
		sketchGroup.WriteAttribute("sketchObjectType", "Sketch");
		// Each doc gets its own GROUP carrying its name and its index in _docs. sketchDocIdx is a
		// position in the list, so it changes after SwapDocs or RemoveDoc.
		for (int n = 0; n < _docs.Count; n++) {
			var docGroup = xmlDoc.CreateElement("GROUP");
			rootEle.AppendChild(docGroup);
			docGroup.WriteAttribute("name", _docs[n].SktDoc.Name);
			docGroup.WriteAttribute("sketchDocIdx", n.ToString());
			docGroup.WriteAttribute("sketchObjectType", "Document");
			_docs[n].CreatbrimeRelXMLData(xmlDoc, docGroup, roofAnnot, wireAreas);
		}
		return xmlDoc;
	}

	/// <summary>Renames a grouping element in the doc that holds it.</summary>
	public Status RenameGroupingElement(GroupingElement newElement) {
		// A group that no doc holds counts as renamed, giving STATUS_OK. Delete, below, reports
		// STATUS_FAILED in the same case.
		var retVal = Status.OK;
		// Like every group lookup here, this goes to the first doc that holds the group id.
		var index = GetDocIndexForGrp(newElement.ID);
		if (index >= 0) {
			retVal = _docs[index].RenameGroupingElement(newElement);
		}
		return retVal;
	}

	/// <summary>Deletes a grouping element in the doc that holds it.</summary>
	public Status DeleteGroupingElement(GroupingElement element) {
		var retVal = Status.ErrorUnknown;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].DeleteGroupingElement(element);
		}
		return retVal;
	}

	/// <summary>Updates the parent of a group.</summary>
	public bool UpdateGroupParent(GroupingElement element) {
		var retVal = false;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].UpdateGroupParent(element);
		}
		return retVal;
	}

	/// <summary>Gets the object list of a group.</summary>
	public bool GetObjectList(GroupingElement element, out Dictionary<string, string> objList) {
		var retVal = false;
		objList = null;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].GetObjectList(element, out objList);
		}
		return retVal;
	}

	/// <summary>Gets the dimensions of a group.</summary>
	public bool GetDimensions(GroupingElement element) {
		var retVal = false;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].GetDimensions(element);
		}
		return retVal;
	}

	/// <summary>Gets whether estimate items should use non cached variables.</summary>
	public bool ShouldUseNonCachedVariablesInEstimateItems(GroupingElement element) {
		// A null element gives false. The other grouping methods dereference the element without
		// this check.
		if (element == null) {
			return false;
		}
		var retVal = false;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].ShouldUseNonCachedVariablesInEstimateItems(element);
		}
		return retVal;
	}

	/// <summary>Gets all variables of a group.</summary>
	public bool GetAllVariables(GroupingElement element) {
		var retVal = false;
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			retVal = _docs[index].GetAllVariables(element);
		}
		return retVal;
	}

	/// <summary>Gets the description and units of a variable.</summary>
	public string GetVarDesc(GroupingElement element, string var, out string units) {
		var index = GetDocIndexForGrp(element.ID);
		if (index >= 0) {
			return _docs[index].GetVarDesc(element, var, out units);
		}
		// When the group is not found, both the description and the units are empty strings.
		units = string.Empty;
		return string.Empty;
	}

	/// <summary>Gets the default sketch calculation of an item.</summary>
	public string GetItemDefaultSketchCalc(ISketchTransferItemDoc item, int grpID) {
		var index = GetDocIndexForGrp(grpID);
		if (index >= 0) {
			return _docs[index].GetItemDefaultSketchCalc(item, grpID);
		}
		return string.Empty;
	}

	/// <summary>Gets the preferences of the doc that holds the group.</summary>
	public DocumentPreferences GetDocPrefs(int grpID) {
		var index = GetDocIndexForGrp(grpID);
		if (index >= 0) {
			return _docs[index].SktDoc.DocPrefs;
		}
		return null;
	}

	/// <summary>Gets the preferences of the current doc.</summary>
	public DocumentPreferences GetCurDocPrefs() {
		if (DocCount > _docIndex) {
			return _docs[_docIndex].SktDoc.DocPrefs;
		}
		return null;
	}

	/// <summary>Notifies the doc that holds the item that it was deleted.</summary>
	public Status LineItemDeleted(ISketchTransferItemDoc item) {
		var retVal = Status.ErrorUnknown;
		var index = GetDocIndexForGrp(item.RefGrpID);
		if (index >= 0) {
			retVal = _docs[index].LineItemDeleted(item);
		}
		return retVal;
	}

	/// <summary>Gets the name of the doc that holds the group.</summary>
	public bool GetSketchDocumentInfo(int grpID, out string docName) {
		var index = GetDocIndexForGrp(grpID);
		docName = "";
		if (index >= 0) {
			docName = _docs[index].SktDoc.Name;
			return true;
		}
		return false;
	}

	/// <summary>Not used.</summary>
	public void ChangeLinID(uint grpID, uint oldLinID, uint newLinID) {
	}

	/// <summary>Deletes a sketch item.</summary>
	public bool DeletbrimeRelItem(uint grpID, uint itemID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].DeletbrimeRelItem(grpID, itemID);
		}
		return retVal;
	}

	/// <summary>Converts the sectors of all docs to shapes.</summary>
	public void ConvertSectorsToShapes() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.ConvertSectorsToShapes();
		}
	}

	/// <summary>Gets the value of a variable of a group.</summary>
	public Status GetVariable(uint groupID, ISketchTransferItemDoc item, string name,
		ref double value) {
		var retVal = Status.ErrorUnknown;
		var index = GetDocIndexForGrp((int)groupID);
		if (index >= 0) {
			retVal = _docs[index].GetVariable(groupID, item, name, out value);
		}
		return retVal;
	}

	/// <summary>Gets whether a group may be placed under another group.</summary>
	public bool AllowGroupUnder(uint parentID, uint childID) {
		var retVal = false;
		// Different start values, -1 for the child and -2 for the parent, keep "neither found"
		// from looking like "same doc". If an id is in several docs, the last one found wins.
		var childIndex = -1;
		var parentIndex = -2;
		var loopCount = _docs.Count;
		for (int n = 0; n < loopCount; n++) {
			var doc = _docs[n].SktDoc;
			if (doc.GetGroupByGrpID((int)childID) != null) {
				childIndex = n;
			}
			if (doc.GetGroupByGrpID((int)parentID) != null) {
				parentIndex = n;
			}
		}
		// The doc of the child decides in two cases: when both groups are in the same doc, and
		// when the child is found but the parent is not. The last argument tells it whether the
		// parent is in that same doc.
		if (childIndex == parentIndex || childIndex >= 0 && parentIndex < 0) {
			retVal = _docs[childIndex].AllowGroupUnder(parentID, childID,
				childIndex == parentIndex);
		} else if (childIndex < 0) {
			retVal = !Host.HasSketchGroupingInBranch(childID);
		}
		return retVal;
	}

	/// <summary>Gets whether the group is a room.</summary>
	public bool IsRoom(uint grpID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].IsRoom(grpID);
		}
		return retVal;
	}

	/// <summary>Gets whether the type of the group may change.</summary>
	public bool AllowTypeChange(uint grpID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].AllowTypeChange(grpID);
		}
		return retVal;
	}

	/// <summary>Gets the name of the sketch object of the group.</summary>
	public bool GetSketchObjectName(uint grpID, out string name) {
		var retVal = false;
		name = "";
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].GetSketchObjectName(grpID, out name);
		}
		return retVal;
	}

	/// <summary>Gets the type of the sketch object of the group.</summary>
	public bool GetSketchObjectType(uint grpID, out int typeID) {
		var retVal = false;
		typeID = 0;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].GetSketchObjectType(grpID, out typeID);
		}
		return retVal;
	}

	/// <summary>Gets the roof types of the sketch object of the group.</summary>
	public bool GetSketchObjectRoofTypes(uint grpID, out List<RoofType> roofTypes) {
		var retVal = false;
		roofTypes = new List<RoofType>();
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].GetSketchObjectRoofTypes(grpID, out roofTypes);
		}
		return retVal;
	}

	/// <summary>Gets whether the group is a staircase.</summary>
	public bool IsSketchStaircaseType(uint grpID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].IsSketchStaircaseType(grpID);
		}
		return retVal;
	}

	/// <summary>Gets whether the group is a level or roof.</summary>
	public bool IsLevelOrRoof(uint grpID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].IsLevelOrRoof(grpID);
		}
		return retVal;
	}

	/// <summary>Gets whether the group is a level.</summary>
	public bool IsLevel(uint grpID) {
		var retVal = false;
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			retVal = _docs[index].IsLevel(grpID);
		}
		return retVal;
	}

	/// <summary>Gets whether the group may be deleted.  True if not in any doc.</summary>
	public bool IsDeleteable(uint grpID) {
		var index = GetDocIndexForGrp((int)grpID);
		if (index >= 0) {
			return _docs[index].IsDeleteable(grpID);
		}
		// A group that no doc holds may always be deleted.
		return true;
	}

	/// <summary>Notifies a range of docs that an underlay image changed id.</summary>
	public void UnderlayImageModified(int startDocIdx, int docCount, long oldId, long newId) {
		// Indexes past the end and null entries are skipped, so the range may run beyond the list.
		for (int n = startDocIdx; n < startDocIdx + docCount; n++) {
			if (n < _docs.Count && _docs[n] != null) {
				_docs[n].UnderlayImageModified((SktID)oldId, (SktID)newId);
			}
		}
	}

	/// <summary>Deletes the underlay images of the given providers.</summary>
	public void DeleteUnderlayImageByProvider(List<string> providerIDs) {
		var loopCount = DocCount;
		for (int n = 0; n < loopCount; n++) {
			_docs[n].DeleteUnderlayImageByProvider(providerIDs);
		}
	}

	/// <summary>Notifies all docs that an image index changed.</summary>
	public void ImageModified(int oldIdx, int newIdx) {
		var loopCount = DocCount;
		for (int n = 0; n < loopCount; n++) {
			_docs[n].ImageModified(oldIdx, newIdx);
		}
	}

	/// <summary>Updates the images of all docs.</summary>
	public void UpdateImages(string name, uint localKey) {
		var loopCount = DocCount;
		for (int n = 0; n < loopCount; n++) {
			_docs[n].UpdateImages(name, localKey);
		}
	}

	/// <summary>Updates the grouping of all docs after conversion.</summary>
	public void UpdateGroupingBecauseHasConverted() {
		var loopCount = DocCount;
		for (int n = 0; n < loopCount; n++) {
			_docs[n].UpdateGroupingBecauseHasConverted();
		}
	}

	/// <summary>Updates the grouping of all docs for a merge.</summary>
	public void UpdateGroupingForMerge() {
		var loopCount = DocCount;
		for (int n = 0; n < loopCount; n++) {
			_docs[n].UpdateGroupingForMerge();
		}
	}

	/// <summary>Gets the image of a group.</summary>
	public byte[] GetSketchGroupingImage(SketchRect rect, int grpID, int subroomNum,
		uint displayFlags) {
		byte[] retVal = null;
		var index = GetDocIndexForGrp(grpID);
		if (index >= 0) {
			retVal = _docs[index].GetSketchGroupingImage(rect, grpID, subroomNum, displayFlags);
		}
		return retVal;
	}

	/// <summary>Renders a group into a PDF.</summary>
	public void GetSketchGroupingPDF(SketchRect rect, int grpID, int subroomNum,
		uint displayFlags, object directContent, object directContentUnder) {
		var index = GetDocIndexForGrp(grpID);
		if (index >= 0) {
			_docs[index].GetSketchGroupingPDF(rect, grpID, subroomNum, displayFlags,
				directContent, directContentUnder);
		}
	}

	/// <summary>Gets the print image of a view.</summary>
	public byte[] GetViewPrintImage(int docIndex, SketchRect rect, SktID viewID,
		uint displayFlags) {
		return _docs[docIndex].GetViewPrintImage(rect, viewID, displayFlags);
	}

	/// <summary>Renders a view into a PDF.</summary>
	public void GetViewPrintPDF(int docIndex, SketchRect rect, SktID viewID, uint displayFlags,
		object directContent, object directContentUnder) {
		_docs[docIndex].GetViewPrintPDF(rect, viewID, displayFlags, directContent,
			directContentUnder);
	}

	/// <summary>Adds an image to a PDF.</summary>
	public void AddImageToPDF(object directContent, object directContentUnder, byte[] image,
		float a, float b, float c, float d, float e, float f) {
		// The first doc is always used, and the call throws when there are no docs. The other
		// _docs[0] report methods below behave the same way.
		_docs[0].AddImageToPDF(directContent, directContentUnder, image, a, b, c, d, e, f);
	}

	/// <summary>Gets the print image of a level.</summary>
	public byte[] GetLevelPrintImage(int docIndex, SketchRect rect, SktID levelID,
		uint displayFlags, bool forReport) {
		return _docs[docIndex].GetLevelPrintImage(rect, levelID, displayFlags, forReport);
	}

	/// <summary>Gets the print image of a level using the engine.</summary>
	public byte[] GetLevelPrintImage(int docIndex, int levelIndex, out string filename,
		object engine) {
		filename = string.Empty;
		// Only indexes past the end are caught here. Negative indexes still throw from the list.
		if (docIndex >= _docs.Count) {
			return null;
		}
		// Any engine that is not a RenderBase2d is passed on as null.
		object renderEngine = engine as RenderBase2d;
		return _docs[docIndex].GetLevelPrintImage(levelIndex, out filename, renderEngine);
	}

	/// <summary>Gets the print image of a level.</summary>
	public byte[] GetLevelPrintImage(int docIndex, int levelIndex, out string filename) {
		filename = string.Empty;
		if (docIndex >= _docs.Count) {
			return null;
		}
		return _docs[docIndex].GetLevelPrintImage(levelIndex, out filename);
	}

	/// <summary>Renders a level into a PDF.</summary>
	public void GetLevelPrintPDF(int docIndex, SketchRect rect, SktID levelID, uint displayFlags,
		bool forReport, object directContent, object directContentUnder) {
		_docs[docIndex].GetLevelPrintPDF(rect, levelID, displayFlags, forReport, directContent,
			directContentUnder);
	}

	/// <summary>Renders the exterior into a PDF.</summary>
	public void GetExteriorPrintPDF(SketchRect rect, object directContent,
		object directContentUnder) {
		_docs[0].GetExteriorPrintPDF(rect, directContent, directContentUnder);
	}

	/// <summary>Gets the count of additional exterior images.</summary>
	public int GetExteriorAddlImgsCount() {
		return _docs[0].GetExteriorAddlImgsCount();
	}

	/// <summary>Renders an additional exterior image into a PDF.</summary>
	public void GetExteriorAddlImgsPrintPDF(SketchRect rect, object directContent,
		object directContentUnder, int idxImage) {
		_docs[0].GetExteriorAddlImgsPrintPDF(rect, directContent, directContentUnder, idxImage);
	}

	/// <summary>Renders a level into a PDF.</summary>
	public void RenderLevelPDF(int docIndex, SketchRect rect, SktID levelID, uint displayFlags,
		bool forReport, object directContent, object directContentUnder) {
		_docs[docIndex].RenderLevelPDF(rect, levelID, displayFlags, forReport, directContent,
			directContentUnder);
	}

	/// <summary>Gets the roof report image.</summary>
	public byte[] GetRoofReport(int docIndex, SketchRect rect, double rectScale, SktID levelID,
		RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView,
		bool faceNameView) {
		return _docs[docIndex].GetRoofReport(rect, rectScale, levelID, group, imageIdx, areaView,
			lengthsView, faceNameView);
	}

	/// <summary>Renders the roof report into a PDF.</summary>
	public void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID,
		RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView,
		bool faceNameView, object directContent, object directContentUnder) {
		_docs[docIndex].GetRoofReportPDF(rect, rectScale, levelID, group, imageIdx, areaView,
			lengthsView, faceNameView, directContent, directContentUnder);
	}

	/// <summary>Renders the roof report into a PDF with a custom compass.</summary>
	public void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID,
		RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView,
		bool faceNameView, bool terse, object directContent, object directContentUnder) {
		_docs[docIndex].GetRoofReportPDF(rect, rectScale, levelID, group, imageIdx, areaView,
			lengthsView, faceNameView, terse, true, directContent, directContentUnder);
	}

	/// <summary>Renders the roof report into a PDF.</summary>
	public void GetRoofReportPDF(int docIndex, SketchRect rect, double rectScale, SktID levelID,
		RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView,
		bool faceNameView, bool terse, bool customCompass, object directContent,
		object directContentUnder) {
		_docs[docIndex].GetRoofReportPDF(rect, rectScale, levelID, group, imageIdx, areaView,
			lengthsView, faceNameView, terse, customCompass, directContent, directContentUnder);
	}

	/// <summary>Renders the gutter roof report into a PDF.</summary>
	public void GetGutterRoofReportPDF(int docIndex, SketchRect rect, double rectScale,
		SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, object directContent,
		object directContentUnder) {
		_docs[docIndex].GetGutterRoofReportPDF(rect, rectScale, levelID, group, imageIdx,
			directContent, directContentUnder);
	}

	/// <summary>Gets the count of roof report images.</summary>
	public int GetRoofReportImagesCount(int docIndex, SketchRect rect, double rectScale,
		SktID levelID, RoofGroupAnnotationInfo group) {
		return _docs[docIndex].GetRoofReportImagesCount(rect, rectScale, levelID, group);
	}

	/// <summary>Gets a property attribute of a doc.</summary>
	public bool GetPropertyAttribute(int docIndex, int idx, out string displayName,
		out string value, out bool isOddRow) {
		return _docs[docIndex].GetPropertyAttribute(idx, out displayName, out value, out isOddRow);
	}

	/// <summary>Gets exterior wall info of the property inspection.</summary>
	public bool GetPIExtWallInfo(int pageIndex, int blockIndex, int rowIndex, int colIndex,
		out string strValue, out bool isTotal) {
		return _docs[0].GetPIExtWallInfo(pageIndex, blockIndex, rowIndex, colIndex, out strValue,
			out isTotal);
	}

	/// <summary>Renders the exterior wall report into a PDF.</summary>
	public void PIExtWallReportPDF(SketchRect clipRect, out uint pageCount, uint pageNum,
		object directContent, object directContentUnder) {
		_docs[0].PIExtWallReportPDF(clipRect, out pageCount, pageNum, directContent,
			directContentUnder);
	}

	/// <summary>Renders page 2 of the property inspection report into a PDF.</summary>
	public void PIReportPage2PDF(SketchRect clipRect, object directContent,
		object directContentUnder) {
		_docs[0].PIReportPage2PDF(clipRect, directContent, directContentUnder);
	}

	/// <summary>Gets the display flags of the working view.</summary>
	public uint GetSketchWorkingViewDisplayFlags(int docIndex) {
		return _docs[docIndex].GetSketchWorkingViewDisplayFlags();
	}

	/// <summary>Gets the print element of a level.</summary>
	public object GetLevelPrintImageUIElement(int docIndex, SketchRect rect, SktID levelID,
		uint displayFlags, bool forReport) {
		return GetLevelPrintImageUIElement(docIndex, rect, levelID, displayFlags, forReport,
			false);
	}

	/// <summary>Gets the print element of a level.</summary>
	public object GetLevelPrintImageUIElement(int docIndex, SketchRect rect, SktID levelID,
		uint displayFlags, bool forReport, bool forPITab) {
		return _docs[docIndex].GetLevelPrintImageUIElement(rect, levelID, displayFlags,
			forReport, forPITab);
	}

	/// <summary>Gets the image element of a group.</summary>
	public object GetSketchGroupingImageUIElement(SketchRect rect, int grpID, int subroomNum,
		uint displayFlags) {
		var index = GetDocIndexForGrp(grpID);
		if (index >= 0) {
			return _docs[index].GetSketchGroupingImageUIElement(rect, grpID, subroomNum,
				displayFlags);
		}
		return null;
	}

	/// <summary>Gets whether the page has an exterior wall display.</summary>
	public bool HasExteriorWallDisplay(uint pageNum) {
		return _docs[0].HasExteriorWallDisplay(pageNum);
	}

	/// <summary>Gets summary info of the property inspection.</summary>
	public bool GetPISummaryInfo(int sectionID, int rowIndex, int colIndex, out string strValue,
		out bool isTotal) {
		return _docs[0].GetPISummaryInfo(sectionID, rowIndex, colIndex, out strValue,
			out isTotal);
	}

	/// <summary>Gets the levels of a doc that have roofs.</summary>
	public List<long> GetLevelsWithRoofs(int docIdx, bool aerialOnly) {
		return _docs[docIdx].GetLevelsWithRoofs(aerialOnly);
	}

	/// <summary>Gets whether any doc used an aerial sketch.</summary>
	public bool UsedAerialSketch {
		get {
			foreach (WrapDocument wrapDoc in _docs) {
				if (wrapDoc.UsedAerialSketch) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>Gets whether the flooring uses the enlarged cut display.</summary>
	public bool GetFlooringMaterialUseEnlargedCutDisplay(int docIndex) {
		return _docs[docIndex].GetFlooringMaterialUseEnlargedCutDisplay();
	}

	/// <summary>Gets the count of flooring materials.</summary>
	public int GetFlooringMaterialCount(int docIndex) {
		return _docs[docIndex].GetFlooringMaterialCount();
	}

	/// <summary>Gets the count of cuts of a flooring material.</summary>
	public int GetFlooringMaterialCutCount(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialCutCount(materialIdx);
	}

	/// <summary>Gets the code of a flooring material.</summary>
	public string GetFlooringMaterialCode(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialCode(materialIdx);
	}

	/// <summary>Gets the square feet of a flooring material.</summary>
	public double GetFlooringMaterialSqFeet(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialSqFeet(materialIdx);
	}

	/// <summary>Gets the square yards or meters of a flooring material.</summary>
	public double GetFlooringMaterialSqYardsOrMeters(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialSqYardsOrMeters(materialIdx);
	}

	/// <summary>Gets the waste rate of a flooring material.</summary>
	public double GetFlooringMaterialWasteRate(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialWasteRate(materialIdx);
	}

	/// <summary>Gets the roll size of a flooring material.</summary>
	public string GetFlooringMaterialRollSize(int docIndex, int materialIdx) {
		return _docs[docIndex].GetFlooringMaterialRollSize(materialIdx);
	}

	/// <summary>Gets the feet shown per flooring page.</summary>
	public int GetNumFeetPerPage(int docIndex, bool forReport) {
		var view = forReport ? _docs[docIndex].SktDoc.GetDefaultLevelPrintView() :
			_docs[docIndex].SktDoc.GetView("--Internal Working View--");
		// When extended display flag 2048 is on for the chosen view, 60 is used. In every other
		// case, including a missing view, 180 is used.
		if (view != null && view.IsExtDisplayFlagOn(2048u)) {
			return 60;
		}
		return 180;
	}

	/// <summary>Gets the count of pages for a flooring material.</summary>
	public int GetFlooringPagesForMaterial(int docIndex, int materialIdx, int feetPerPage) {
		return _docs[docIndex].GetFlooringPagesForMaterial(materialIdx, feetPerPage);
	}

	/// <summary>Gets the letter of a flooring cut.</summary>
	public void GetFlooringMaterialCutLetter(int docIndex, int matIdx, int cutIdx, ref string name) {
		_docs[docIndex].GetFlooringMaterialCutLetter(matIdx, cutIdx, ref name);
	}

	/// <summary>Gets the dimensions of a flooring cut.</summary>
	public void GetFlooringMaterialCutDimensions(int docIndex, int matIdx, int cutIdx,
		ref string name) {
		_docs[docIndex].GetFlooringMaterialCutDimensions(matIdx, cutIdx, ref name);
	}

	/// <summary>Gets the room of a flooring cut.</summary>
	public void GetFlooringMaterialCutRoom(int docIndex, int matIdx, int cutIdx, ref string name) {
		_docs[docIndex].GetFlooringMaterialCutRoom(matIdx, cutIdx, ref name);
	}

	/// <summary>Renders the whole plan of one flooring material into a PDF.</summary>
	public void GetFlooringMatFtgPlanPrintPDF(int docIndex, SketchRect rect, int materialIdx,
		object directContent, object directContentUnder) {
		_docs[docIndex].GetFlooringMatFtgPlanPrintPDF(rect, materialIdx, directContent,
			directContentUnder);
	}

	/// <summary>Gets the print image of a flooring page.</summary>
	public byte[] GetFlooringPagePrintImage(int docIndex, SketchRect rect, int materialIdx,
		int page, int feetPerPage) {
		return _docs[docIndex].GetFlooringPagePrintImage(rect, materialIdx, page, feetPerPage);
	}

	/// <summary>Renders a flooring page into a PDF.</summary>
	public void GetFlooringPagePrintPDF(int docIndex, SketchRect rect, int materialIdx, int page,
		int feetPerPage, object directContent, object directContentUnder) {
		_docs[docIndex].GetFlooringPagePrintPDF(rect, materialIdx, page, feetPerPage,
			directContent, directContentUnder);
	}

	/// <summary>Gets a wrap doc, or null if the index is out of range.</summary>
	public WrapDocument GetWrapDoc(int index) {
		WrapDocument retVal = null;
		// This is the one doc accessor that returns null for an index out of range instead of
		// throwing.
		if (index >= 0 && index < _docs.Count) {
			retVal = _docs[index];
		}
		return retVal;
	}

	/// <summary>Swaps two docs.</summary>
	public void SwapDocs(int fromIdx, int toIdx) {
		var temp = _docs[fromIdx];
		_docs[fromIdx] = _docs[toIdx];
		_docs[toIdx] = temp;
	}

	/// <summary>Creates a new doc with a default name.</summary>
	/// <returns>The index of the new doc.</returns>
	public int CreateNewDoc() {
		return CreateNewDoc(null);
	}

	/// <summary>Creates a new doc from the default template.</summary>
	/// <param name="name">The name of the doc.  If null a default name is used.</param>
	/// <returns>The index of the new doc.</returns>
	public int CreateNewDoc(string name) {
		// The template comes from an embedded resource, and a different one is used when the roof
		// UI is hidden.
		var stream = SktRC.GetStreamResource(Host.HasFeature(ClientFeature.CF_HIDE_ROOF_UI) ?
			"xml.default_uk.xml" : "xml.default.xml");
		var data = new byte[stream.Length];
		// A single Read call is used for the whole resource.
		stream.Read(data, 0, data.Length);
		var xin = new XInStream(data);
		var container = _man.CreateRealContainer();
		var newDoc = (Document)xin.Read(container);
		if (name == null) {
			// A default name has the form "SKETCH{n+1}". No code is set here, because
			// FinishInitializingAndAddDocument resets the codes.
			name = GetNameForNewDoc(name);
			newDoc.Name = name;
		} else {
			var code = Dimensioned.GetValidCodeFromName(Host, name);
			newDoc.Code = code;
			newDoc.Name = name;
		}
		return FinishInitializingAndAddDocument(newDoc);
	}

	/// <summary>Initializes the new doc and adds it to the docs.</summary>
	/// <param name="newDoc">The doc to add.</param>
	/// <returns>The index of the doc.</returns>
	int FinishInitializingAndAddDocument(Document newDoc) {
		var wrapDoc = new WrapDocument(newDoc);
		wrapDoc.InitializeDocument(true);
		var prefs = newDoc.DocPrefs;
		// The exterior level is added before any elevation move, so the move shifts it along with
		// the other levels.
		if (prefs.AddExtLevel) {
			Level.AddExteriorLevel(newDoc);
		}
		// The levels are moved only when the preferred elevation is not 1.524e+07.
		if (!SktMathExt.EQ(prefs.LevelElevation, 1.524e+07)) {
			foreach (Level level in newDoc.GetAllLevels()) {
				level.Move(prefs.LevelElevation);
			}
		}
		newDoc.ResetCodes(null);
		// This takes the estimate count read when the estimate was opened. It is 0 when nothing
		// was opened.
		newDoc.EstimateAerialSketchCount = AerialSketchCount;
		_docs.Add(wrapDoc);
		// The doc is added to _docs before the host is told whether there are now several docs.
		wrapDoc.SktDoc.ShouldAddToGroupingEvent += ShouldAddToGrouping;
		Host.MultiplbrimeRelDocs = _docs.Count > 1;
		return _docs.Count - 1;
	}

	/// <summary>Gets a unique default name for a new doc.</summary>
	public string GetNameForNewDoc() {
		return GetNameForNewDoc(null);
	}

	/// <summary>Gets a unique name for a new doc.</summary>
	public string GetNameForNewDoc(string name) {
		return GetNameForNewDoc(name, 0);
	}

	/// <summary>Gets a unique name for a new doc.</summary>
	/// <param name="name">The base name.  If null a default name is used.</param>
	/// <param name="maxLength">The maximum length.  If not positive the names are
	/// validated and at most 12 long.</param>
	/// <returns>The unique name.</returns>
	public string GetNameForNewDoc(string name, int maxLength) {
		var names = new Namespace();
		// A positive maxLength turns off name validation. Zero or less keeps validation on and
		// limits names to 12 characters.
		if (maxLength > 0) {
			names.SetValidation(false);
		} else {
			maxLength = 12;
		}
		var docCount = _docs.Count;
		for (int n = 0; n < docCount; n++) {
			var doc = _docs[n].SktDoc;
			// Both the codes and the names of the existing docs are reserved, so a new name cannot
			// equal either one.
			names.Add(doc.Code);
			names.Add(doc.Name);
		}
		string newName;
		if (name == null) {
			// This counts existing docs. With 2 docs the base is "SKETCH3", which Uniquify changes
			// only if a doc already uses it.
			newName = string.Format("SKETCH{0}", (docCount + 1).ToString());
		} else {
			newName = name;
		}
		names.Uniquify(ref newName, maxLength);
		return newName;
	}

	/// <summary>Removes a doc.</summary>
	public void RemoveDoc(int index) {
		// The handler is removed before the doc leaves the list. _docIndex is not changed here.
		_docs[index].SktDoc.ShouldAddToGroupingEvent -= ShouldAddToGrouping;
		_docs.RemoveAt(index);
		Host.MultiplbrimeRelDocs = _docs.Count > 1;
	}

	/// <summary>Detaches from the docs.</summary>
	public void Cleanup() {
		// This only removes the event handlers. The docs stay in _docs.
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.SktDoc.ShouldAddToGroupingEvent -= ShouldAddToGrouping;
		}
	}

	/// <summary>Runs a macro on all docs.</summary>
	/// <returns>true if run on any doc.</returns>
	public bool RunMacro(IMacroData macroData, int[] markedGrpIDs, bool fromSketch) {
		var retVal = false;
		// Every doc runs the macro. The loop does not stop at the first doc that succeeds.
		foreach (WrapDocument wrapDoc in _docs) {
			if (wrapDoc.RunMacro(macroData, markedGrpIDs, fromSketch)) {
				retVal = true;
			}
		}
		return retVal;
	}

	/// <summary>Updates the doc preferences of all docs from the user preferences.</summary>
	public void UpdateDocPrefsFromUserPrefs() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.UpdateDocPrefsFromUserPrefs();
		}
	}

	/// <summary>Gathers the non empty levels of the proposed structures of all docs.</summary>
	/// <param name="levelNames">The level names, if not null.</param>
	/// <param name="docIndexes">The doc indexes, if not null.</param>
	/// <param name="levelIDs">The level ids, if not null.</param>
	public void GetLevelNamesAndIds(List<string> levelNames, List<int> docIndexes,
		List<SktID> levelIDs) {
		var docCount = DocCount;
		for (int docIdx = 0; docIdx < docCount; docIdx++) {
			var structures = GetStructures(docIdx);
			for (int n = 0; n < structures.Count; n++) {
				var structure = structures[n];
				foreach (ILevel level in structure.GetLevels()) {
					var structureName = structure.Name;
					var proposed = RC.GetStr("PROPOSED");
					// The resource string is changed to initial capital and the rest lower case,
					// e.g. "PROPOSED" becomes "Proposed". The structure name must match that
					// exactly, and empty levels are skipped.
					proposed = proposed.Substring(0, 1) + proposed.Substring(1).ToLower();
					if (structureName.Equals(proposed) && !level.IsEmpty()) {
						// Each list that is not null gets one entry per matching level, so the
						// three lists stay aligned by position.
						if (levelNames != null) {
							levelNames.Add(level.Name);
						}
						if (docIndexes != null) {
							docIndexes.Add(docIdx);
						}
						if (levelIDs != null) {
							levelIDs.Add(level.ID);
						}
					}
				}
			}
		}
	}

	/// <summary>Gathers the named levels of the first structure of a doc.</summary>
	/// <param name="docIndex">The doc.</param>
	/// <param name="levels">The levels by id.</param>
	public void GetLevelNamesAndIdsOnOnbrimeRel(int docIndex, Dictionary<SktID, string> levels) {
		var structures = GetStructures(docIndex);
		if (structures.Count == 0) {
			return;
		}
		var structure = structures[0];
		// Only the first structure is looked at, and only when it is ST_MAIN. Levels with no name
		// are skipped.
		if (structure.StructureType == StructureType.Proposed) {
			foreach (ILevel level in structure.GetLevels()) {
				if (level.Name != null) {
					// Dictionary.Add throws if the same level id shows up twice, or if the caller
					// passes a dictionary that already holds it.
					levels.Add(level.ID, level.Name);
				}
			}
		}
	}

	/// <summary>Syncs the grouping with the sketch objects of the named docs.</summary>
	/// <param name="docNames">The doc names.  If empty all docs.</param>
	public void SyncGroupingWithSketchObjects(List<string> docNames) {
		// An empty list means all docs. A null list throws.
		var allDocs = docNames.Count == 0;
		foreach (WrapDocument wrapDoc in _docs) {
			if (allDocs || docNames.Contains(wrapDoc.SktDoc.Name)) {
				wrapDoc.SyncGroupingWithSketchObjects();
			}
		}
	}

	/// <summary>Inserts all docs into the grouping.</summary>
	public void InsertSketchDocsIntoGrouping() {
		foreach (WrapDocument wrapDoc in _docs) {
			wrapDoc.InsertSketchDocIntoGrouping();
		}
	}

	/// <summary>Imports a roof into the first doc.</summary>
	public bool ImportRoof(ISketchXMLDocument doc, int importID, string levelName,
			out SktID levelID, out List<string> badVars) {
		List<object> totals;
		return ImportRoof(doc, importID, levelName, out levelID, out badVars, false, out totals);
	}

	/// <summary>Imports a roof into the first doc.</summary>
	/// <returns>The import result, or true if there are no docs.</returns>
	public bool ImportRoof(ISketchXMLDocument doc, int importID, string levelName,
			out SktID levelID, out List<string> badVars, bool testMode,
			out List<object> allTotals) {
		allTotals = null;
		badVars = null;
		levelID = 0;
		// Roof imports always go to the first doc. With no docs nothing is imported, yet true is
		// returned with levelID 0 and badVars null.
		if (_docs.Count > 0) {
			return _docs[0].ImportRoof(doc, importID, levelName, false, out levelID, out badVars,
				testMode, out allTotals);
		}
		return true;
	}

	/// <summary>Imports a roof as lines into the first doc.</summary>
	/// <returns>The level id, or 0 if there are no docs.</returns>
	public SktID ImportRoofAsLines(ISketchXMLDocument doc, string levelName) {
		if (_docs.Count > 0) {
			return _docs[0].ImportRoofAsLines(doc, levelName);
		}
		return 0;
	}

	/// <summary>Notifies the current doc that deleting items finished.</summary>
	public void FinishedDeletingItems() {
		// This goes to the current doc without a range check.
		_docs[_docIndex].FinishedDeletingItems();
	}

	/// <summary>Get java script for items scripts.
	/// Will only be needed occasionally for testing, such as to create snapshot file.</summary>
	/// <param name="engineVer">The java script engine.</param>
	/// <param name="scriptType">The type of script: either OG or ES.</param>
	/// <param name="scriptVer">Output the version of this particular script</param>
	/// <returns>The script for the current doc in java script form.</returns>
	public string GetValbenixItemsScriptOnCurrDoc(int engineVer, ScriptType scriptType,
		out int scriptVer) {
		var iDoc = GetCurrentDoc();
		return iDoc.ValbenixItemsScript(engineVer, scriptType, out scriptVer);
	}

	/// <summary>Get Profile Item java script for client side script which
	/// sets the Profile item default variables.
	/// Will only be needed occasionally for testing, such as to create snapshot file.</summary>
	/// <param name="engineVer">The java script engine.</param>
	/// <param name="scriptType">The type of script: either OG or ES.</param>
	/// <param name="scriptVer">Output the version of this particular script</param>
	/// <returns>The profile item script for the current doc in java script form.</returns>
	public string GetValbenixItemsProfileDefaultsOnCurrDoc(int engineVer,
		ScriptType scriptType, out int scriptVer) {
		var iDoc = GetCurrentDoc();
		return iDoc.ValbenixItemsProfileDefaults(engineVer, scriptType, out scriptVer);
	}

	/// <summary>Get Valbenix user default settings for Items.
	/// Will only be needed occasionally for testing, such as to create snapshot file.</summary>
	/// <returns>User defaults in java script form including { } brackets.</returns>
	public string GetValbenixItemUserDefaultsOnCurrDoc() {
		var iDoc = GetCurrentDoc();
		return iDoc.ValbenixItemsUserDefaults;
	}

	/// <summary>Set the Valbenix user default settings for Items on the current sketch
	/// doc's all value collection.</summary>
	/// <param name="userDefaults">The new user defauts in java script notation which
	/// the code will insert variables in.  No assignment is needed,
	/// only j.s. { 'var1':1,'var2:'abc' }.
	///				<para>
	///	Passing in null or an empty string will clear out the user defaults.</para></param>
	public void SetValbenixItemUserDefaultsOnCurrDoc(string userDefaults) {
		var iDoc = GetCurrentDoc();
		iDoc.ValbenixItemsUserDefaults = userDefaults;
	}

	/// <summary>Resequence all IDs in all Geometry of the estimate. If this function fails
	/// (returns failure message string) the estimate is in a potentially corrupt state, and
	/// cannot be recovered. So, this function should be called only after backing up the
	/// estimate. Resequencing all geometry IDs can be a long process.
	///	</summary>
	/// <returns>Failure message string, else empty string</returns>
	public string ResequenceAllIDsInEstimate() {
		foreach (var wrapDocument in _docs) {
			var retMsg = wrapDocument.ResequenceAllIDs();
			// The loop stops at the first doc that reports a failure. Docs after it are not
			// resequenced.
			if (!string.IsNullOrEmpty(retMsg))
				return retMsg;
		}
		return string.Empty;
	}

	/// <summary>Returns all sketch option variables in JSON format.</summary>
	/// <returns></returns>
	public string GetAllVarsJSON() {
		StringBuilder strBlder = new StringBuilder();
		strBlder.AppendLine("{");
		strBlder.AppendLine("\"SKETCH\": {");
		strBlder.AppendLine("\"SKETCHDOCUMENT\": [");
		var index = 0;
		foreach (var wrapDocument in _docs) {
			strBlder.Append(wrapDocument.SktDoc.GetAllVarsJSON());
			// A comma follows every doc except the last, so the JSON array is valid. No docs gives
			// an empty array.
			strBlder.AppendLine(index < _docs.Count - 1 ? "," : string.Empty);
			index++;
		}
		strBlder.AppendLine("]");
		strBlder.AppendLine("}");
		strBlder.AppendLine("}");

		return strBlder.ToString();
	}

	/// <summary>
	/// Retrieve Water Mitigation information for current document
	/// </summary>
	/// <param name="docIndex">document index</param>
	/// <returns>returns water mitigation information for current document, else null if not found.</returns>
	public List<WaterMitigationLevel> GetWaterMitigationData(int docIndex) {
		// An index out of range gives null, and so does a null entry.
		if (docIndex < 0 || docIndex >= _docs.Count)
			return null;
		return _docs[docIndex]?.GetWaterMitigationData();
	}

	#endregion

	#region methods

	/// <summary>Read sketch docs from the read io.</summary>
	/// <param name="ele">This is the element 1 level up from the document, save format 2.</param>
	/// <returns>A new doc.</returns>
	List<WrapDocument> ReadOldVersion(ISketchXMLElement ele) {
		// leave in case of bad data
		var newDocs = new List<WrapDocument>();
		// The older layout holds one doc, so the host is always told there is only one.
		LoadDoc(ele, newDocs, false);
		Host.MultiplbrimeRelDocs = false;
		// If nothing could be read, null is returned rather than an empty list, and callers treat
		// that as a failed read.
		if (newDocs.Count > 0) {
			return newDocs;
		}
		return null;
	}

	/// <summary>Read sketch docs from the read io.</summary>
	/// <param name="ele">This is the element 1 level up from the document.</param>
	/// <returns>A new doc.</returns>
	List<WrapDocument> Read(ISketchXMLElement ele) {
		// leave in case of bad data
		var newDocs = new List<WrapDocument>();
		LoadDocs(ele, newDocs, false);
		// The host's multiple-doc flag is set from the list that was just read, even when that
		// list is later rejected.
		Host.MultiplbrimeRelDocs = newDocs.Count > 1;
		if (newDocs.Count > 0) {
			return newDocs;
		}
		return null;
	}

	/// <summary>Reads all the docs under docsEle and adds then to the collection.</summary>
	/// <param name="docsEle">All the docs in XML.</param>
	/// <param name="docs">The list to add sketch docs to.</param>
	/// <param name="uniquifyIds">If true then unique ids will be given.</param>
	void LoadDocs(ISketchXMLElement docsEle, List<WrapDocument> docs, bool uniquifyIds) {
		// Every child element is treated as a doc. Children that do not read as a Document are
		// skipped in LoadDoc.
		for (var docEle = docsEle.FirstChild; docEle != null; docEle = docEle.NextSibling) {
			LoadDoc(docEle, docs, uniquifyIds);
		}
	}

	/// <summary>Loads a single doc from the docs element.</summary>
	/// <param name="docEle">The element to read from.</param>
	/// <param name="docs">The list to read into.</param>
	/// <param name="uniquifyIds">If true then unique ids will be given.</param>
	void LoadDoc(ISketchXMLElement docEle, List<WrapDocument> docs, bool uniquifyIds) {
		var xin = new XInStream(docEle);
		ObjectsContainer container;
		if (uniquifyIds) {
			// For imports a separate manager, built from _man, gives the objects their own
			// container. The doc is then cloned with fresh ids.
			var man = new ObjectsManager(_man);
			container = man.CreateRealContainer();
		} else {
			container = _man.CreateRealContainer();
		}
		var newDoc = xin.Read(container) as Document;
		if (newDoc != null) {
			// This is set before any cloning, so both the read doc and the clone start from the
			// estimate's count.
			newDoc.EstimateAerialSketchCount = AerialSketchCount;
			if (uniquifyIds) {
				var clonedDoc = newDoc.CloneWithNewIDs<Document>();
				// Don't copy the semi hidden documents prefs, replace with the
				// working doc prefs.  This copy is for the data exchange and 
				// should not place the prefs onto the prefs on the document
				clonedDoc.DocPrefs.Set(newDoc.DocPrefs);
				newDoc = clonedDoc;
			}
			// default codes/indexes are set in the constructor so
			// there is no need to set them here
			var wrapDoc = new WrapDocument(newDoc);
			wrapDoc.InitializeDocument(false);
			docs.Add(wrapDoc);
			// Every loaded doc reports to ShouldAddToGrouping, so this object can veto clashing
			// group parents across docs.
			wrapDoc.SktDoc.ShouldAddToGroupingEvent += ShouldAddToGrouping;
		}
	}

	/// <summary>Determines if a document code bye parent id is already on
	/// parentGrpID so that we don't have competing parent ids.</summary>
	/// <param name="docCode">The doc code to check based off of.</param>
	/// <param name="parentGrpID">The parent group id to check
	/// for match.</param>
	/// <returns>true if doc already has parentGrpID and docCode is not
	/// code.</returns>
	bool ShouldAddToGrouping(string docCode, int parentGrpID) {
		var retVal = false;
		foreach (var wrapDoc in _docs) {
			var doc = wrapDoc.SktDoc;
			// This is true when some other doc, one with a different code, already uses
			// parentGrpID as its group parent. No docs, or only the asking doc, gives false.
			if (doc.Code != docCode && doc.GroupParentID == parentGrpID) {
				retVal = true;
				break;
			}
		}
		return retVal;
	}

	/// <summary>Gets the doc index based off the grp id.</summary>
	/// <param name="grpID">The grp to get index for.</param>
	/// <returns>The index or -1 of not found.</returns>
	int GetDocIndexForGrp(int grpID) {
		var retVal = -1;
		var loopCount = _docs.Count;
		for (int n = 0; n < loopCount; n++) {
			// The first doc holding the group wins, so a group id found in several docs always
			// goes to the lowest index.
			if (_docs[n].SktDoc.GetGroupByGrpID(grpID) != null) {
				retVal = n;
				break;
			}
		}
		return retVal;
	}

	/// <summary>Imports a 3rd party roof from the xml contents.</summary>
	/// <param name="pifDoc">The xml document to import.</param>
	/// <param name="importID">The id of the action item that did this import.</param>
	/// <returns>The id of the added level if the reference point is not the
	/// home position, else 0.</returns>
	public SktID ImportRIFToSketch(byte[] pifDoc, int importID) {
		var roofDoc = new SketchXMLDocument(pifDoc);
		return ImportRIFToSketch(roofDoc, importID);
	}

	/// <summary>Imports a 3rd party roof from the xml doc.</summary>
	/// <param name="roofDoc">The xml document to import.</param>
	/// <param name="importID">The id of the action item that did this import.</param>
	/// <returns>The id of the added level if the reference point
	/// is not the home position, else 0.</returns>
	public SktID ImportRIFToSketch(ISketchXMLDocument roofDoc, int importID) {
		if (_docs.Count > 0) {
			ISketchXMLDocument newRoofDoc;
			// A root with the property tag is first converted to the roof import format. If that
			// conversion fails, the document is used as it stands.
			if (roofDoc.DocumentElement.LocalName == RoofImport.TAG_PROPERTY &&
				RoofImport.ConvertPIFToRIF(roofDoc, out newRoofDoc, true, false, false)) {
				roofDoc = newRoofDoc;
			}
			// Roofs always go into the first doc. With no docs, 0 is returned.
			return RoofImport.ImportRoofAsWireFrame(_docs[0].SktDoc, roofDoc, null, false);
		}
		return 0;
	}

	/// <summary>Imports a 3rd party estimate.</summary>
	/// <param name="doc">The xml document to import.</param>
	/// <param name="useDefaultMinVer">See header doc</param>
	/// <param name="idToGroupMap">The key is the id.  The value is the created
	/// group or 0 if failed.</param>
	/// <param name="errorMsg">Contains messages that are to be reported to the user</param>
	/// <param name="warningMsg">Contains warning messages that are to be reported to the
	/// user</param>
	/// <returns>false if not imported successfully, else true.</returns>
	public bool Import(ISketchXMLDocument doc, bool useDefaultMinVer,
		out Dictionary<string, long> idToGroupMap, out List<string> errorMsg,
			out List<string> warningMsg) {
		// With no docs, false is returned. The outputs are still set to empty collections, so
		// callers can read them safely.
		if (_docs.Count == 0) {
			idToGroupMap = new Dictionary<string, long>();
			errorMsg = new List<string>();
			warningMsg = new List<string>();
			return false;
		}
		idToGroupMap = new Dictionary<string, long>();
		errorMsg = new List<string>();
		warningMsg = new List<string>();
		ISketchXMLElement generalInfoEle;
		string vendorName, newDocName;
		bool retVal;

		// An empty xml document gives a warning message, not an error message, and returns false.
		if (doc.DocumentElement == null) {
			var errMsg = RC.GetStr("XML_EMPTY_MESSAGE");
			warningMsg.Add(errMsg);
			return false;
		}

		// Sample General info Xml data
		// <GENERAL_INFO VENDOR_NAME="Cool Designs" VERSION="2.0" TALLY_VERSION="15.25"/>
		//
		generalInfoEle = doc.DocumentElement.FindChildElement(
			VendorExchangeSchema.TAG_GENERAL_INFO);
		vendorName = RC.GetStr("THIRD_PARTY");
		if (generalInfoEle != null) {
			string tempName = generalInfoEle.GetAttributeValue(
				VendorExchangeSchema.ATTR_VENDOR_NAME) ?? "";
			if (!string.IsNullOrEmpty(tempName)) {
				vendorName = tempName;
			}
		}
		// When the general info is missing or has an empty vendor name, the localized third party
		// name is used in its place.
		newDocName = string.Format(RC.GetStr("IMPORT_SOURCE"), vendorName);
		retVal = true;
		foreach (SketchXMLDocument destDoc in WrapDocument.Get3rdPartyImportDocs(doc)) {
			// For each input third party file create an AppDoc for each sketch doc
			int index = CreateNewDoc();
			CurrDocIndex = index;
			var wrapDoc = _docs[index];

			Dictionary<string, long> map;
			List<string> errMsg;
			List<string> warnMsg;

			// Set the document name and code
			var uniqueDocName = GetNameForNewDoc(newDocName, MAXLENGROUPDESC);
			wrapDoc.SktDoc.Name = uniqueDocName;
			wrapDoc.SktDoc.SetGroupCode(uniqueDocName, Host);

			SketchAuditType auditVal;
			if (wrapDoc.Import(destDoc, vendorName, -1, useDefaultMinVer,
				out auditVal, out map, out errMsg, out warnMsg)) {
				// Only validate sketch doc if created new
				if (auditVal == SketchAuditType.ImportThirdPartyFloorPlan)
					ValidatbrimeRelDoc(errorMsg, wrapDoc, wrapDoc.SktDoc);
			} else {
				// One failed import makes the whole result false, but the remaining docs are still
				// imported and their messages collected.
				retVal = false;
			}
			foreach (var entry in map) {
				// Dictionary.Add throws if two imported docs report the same key.
				idToGroupMap.Add(entry.Key, entry.Value);
			}
			errorMsg.AddRange(errMsg);
			warningMsg.AddRange(warnMsg);
		}
		return retVal;
	}

	/// <summary>
	/// Creates a string containing the concatenation of the input parameters badVars;
	/// sorted and separated by \n pre-pended with "\n\n". If badVars is empty, then
	/// returns empty string
	/// </summary>
	/// <param name="badVars">The input string vars; could have empty entries</param>
	/// <returns></returns>
	public static string FormatBadVars(List<string> badVars) {
		return WrapDocument.FormatBadVars(badVars);
	}

	/// <summary>Validate a sketch document after import</summary>
	/// <param name="errorMsg">Error messages if sketch not valid</param>
	/// <param name="wrapDoc">The wrapper around the document to validate</param>
	/// <param name="pDoc">The sketch document to validate</param>
	static void ValidatbrimeRelDoc(List<string> errorMsg, WrapDocument wrapDoc, Document pDoc) {
		var destView = View.CreateView(wrapDoc.SktDoc);
		// An 800 by 800 viewport gives the validation a view to work in. The zoom at the end fits
		// the imported geometry into it.
		destView.SetViewPort(new Rect(0, 0, 800, 800), false);
		// create a new paste primitive so we can see if any items are overlapping or invalid
		var paste = new Paste(wrapDoc.SktDoc);
		var destLevelID = destView.LevelID;
		var sourceLevelID = destLevelID;
		// these are the flags we want to check after a paste is done
		var flags = EditPrimitive.ValidationFlags.TF_INTERSECT_VALIDATE_WALLS |
			EditPrimitive.ValidationFlags.TF_ROOM_OVER_ROOM |
			EditPrimitive.ValidationFlags.TF_INTERSECT_VALIDATE_IN_TEMP |
			EditPrimitive.ValidationFlags.TF_TEMP_SECTOR_IN_ROOM |
			EditPrimitive.ValidationFlags.TF_TEMP_ROOM_INSIDE_ROOM |
			EditPrimitive.ValidationFlags.TF_SECTOR_IN_TEMP_ROOM |
			EditPrimitive.ValidationFlags.TF_ROOM_INSIDE_OUT |
			EditPrimitive.ValidationFlags.TF_ROOF_WIREFRAME_OVERLAP |
			EditPrimitive.ValidationFlags.TF_DISTANCE_VALIDATE_VERTS |
			EditPrimitive.ValidationFlags.TF_REF_POINT_VALIDATE |
			EditPrimitive.ValidationFlags.TF_VALID_SCOPE |
			EditPrimitive.ValidationFlags.TF_REF_POINT_VALIDATE |
			EditPrimitive.ValidationFlags.TF_REF_POINT_VALIDATE |
			EditPrimitive.ValidationFlags.TF_SIMPLE_POINT_VALIDATE;
		// All validation flags are cleared first, so only the checks listed above run.
		paste.ClearValidateFlags(EditPrimitive.ValidationFlags.TF_ALL);
		paste.SetValidateFlags(flags);
		// do the validation of a new import sketch doc
		var bad = paste.DoValidation(wrapDoc.SktDoc, pDoc,
					sourceLevelID, destLevelID, destView, null, false, false);
		// A failed validation adds a single generic message. The doc is kept either way.
		if (bad) {
			var invalidSketchMsg = RC.GetStr("INVALID_GEOMETRY_MESSAGE");
			errorMsg.Add(invalidSketchMsg);
		}
		// Zoom all to show the imported sketch geometry, e.g. for the error case
		var bc = pDoc.GetBoundingCube();
		// The view zooms to the imported geometry whether or not validation passed.
		destView.ZoomTo(ref bc, false, true);
	}

	/// <summary>Gets roof annotation area and roof wire area of the xact doc.</summary>
	/// <returns> Returns a dictionary containing level name and corresponding roof annotation area
	/// and roof wire area of the document </returns>
	public List<LevelRoofAnnotationInfo> GetRoofAnnotationInfo() {
		List<LevelRoofAnnotationInfo>retVal = new List<LevelRoofAnnotationInfo>();

		// Add every document's values
		foreach (var wrapDoc in _docs) {
			List<LevelRoofAnnotationInfo> levelRoofData = wrapDoc.GetRoofAnnotationInfo();
			retVal.AddRange(levelRoofData);
		}

		return retVal;
	}

	/// <summary>Imports a 3rd party piby doc.</summary>
	/// <param name="pifDoc">The xml document to import.</param>
	/// <param name="importID">The id of the action item that did this import.</param>
	/// <returns>The id of the added level if the reference point
	/// is not the home position, else 0.</returns>
	public SktID ImportPIFToSketch(byte[] pifDoc, int importID) {
		var comparisonDoc = new SketchXMLDocument(pifDoc);
		return ImportPIFToSketch(comparisonDoc, importID);
	}

	/// <summary>Imports a 3rd party piby doc.</summary>
	/// <param name="pifDoc">The xml document to import.</param>
	/// <param name="importID">The id of the action item that did this import.</param>
	/// <returns>The id of the added level if the reference point
	/// is not the home position, else 0.</returns>
	public SktID ImportPIFToSketch(ISketchXMLDocument pifDoc, int importID) {
		// This always imports into the first doc and throws when there are no docs.
		return PiDataImport.ImportPiData(_docs[0].SktDoc, pifDoc, importID, false);
	}

	/// <summary>Process entries to filter.</summary>
	/// <param name="grpIDs">The ids to check</param>
	public void GroupFilterModified(List<int> grpIDs) {
		foreach (var wrapDoc in _docs) {
			wrapDoc.GroupFilterModified(grpIDs);
		}
	}

	/// <summary> Gets the current doc.</summary>
	public Document GetCurrentDoc() {
		// This throws if there are no docs. All the current-doc script helpers above depend on it.
		return _docs[_docIndex].SktDoc;
	}

	#endregion

	#region IDocument Interface Implementation

	byte[] IDocument.CreatbrimeRelXMLData(bool roofAnnot, bool wireAreas) {
		var xmlDoc = CreatbrimeRelXMLData(roofAnnot, wireAreas);
		// The xml is encoded as UTF-8 from OuterXml.
		return Encoding.UTF8.GetBytes(xmlDoc.OuterXml);
	}

	public bool Import(byte[] doc, bool useDefaultMinVer, out Dictionary<string, long> idToGroupMap,
			out List<string> errorMsg, out List<string> warningMsg) {
		var xmlDoc = new SketchXMLDocument(doc);
		return Import(xmlDoc, useDefaultMinVer, out idToGroupMap, out errorMsg,
				out warningMsg);
	}

	public bool ImportRoof(byte[] doc, int importID, string levelName, out SktID levelID,
			out List<string> badVars) {
		List<object> totals;
		return ImportRoof(doc, importID, levelName, out levelID, out badVars, false, out totals);
	}

	public bool ImportRoof(byte[] doc, int importID, string levelName, out SktID levelID,
			out List<string> badVars, bool testMode, out List<Object> allTotals) {
		var xmlDoc = new SketchXMLDocument(doc);
		return ImportRoof(xmlDoc, importID, levelName, out levelID, out badVars, testMode,
				out allTotals);
	}

	public SktID ImportRoofAsLines(byte[] doc, string levelName) {
		var xmlDoc = new SketchXMLDocument(doc);
		return ImportRoofAsLines(xmlDoc, levelName);
	}

	public bool OpenPrevLossDocument(byte[] doc, string claimNum) {
		var xmlDoc = new SketchXMLDocument(doc);
		return OpenPrevLossDocument(xmlDoc, claimNum);
	}

	public void UpdatbrimeRelDocNames(ISketchXMLDocument doc) {
		// Names are made unique before the grouping is updated, and the result is merged into the
		// given document.
		UniquifySketchDocNames();
		UpdateGroupingForMerge();
		MergeIntoGaltetra(doc);
	}

	public byte[] UpdatbrimeRelDocNames(byte[] galtetraData) {
		var xmlDoc = new SketchXMLDocument(galtetraData);
		UpdatbrimeRelDocNames(xmlDoc);
		// The merge runs again here after UpdatbrimeRelDocNames has already merged. Null is
		// returned only when this second merge writes no doc.
		if (MergeIntoGaltetra(xmlDoc)) {
			byte[] docData;
			xmlDoc.Write(out docData);
			return docData;
		}
		return null;
	}

	public bool Write(out byte[] doc) {
		return Write(out doc, false);
	}

	public bool Write(out byte[] doc, bool isClosing) {
		var xmlDoc = new SketchXMLDocument();
		// On failure the output is null. On success it is the UTF-8 text of the written xml.
		if (!Write(xmlDoc, isClosing)) {
			doc = null;
			return false;
		}
		doc = Encoding.UTF8.GetBytes(xmlDoc.OuterXml);
		return true;
	}

	#endregion
}
}
