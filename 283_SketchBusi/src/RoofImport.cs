using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Sketch;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Data.Res;
using Sketch.CoreInterface;
using CoreEnumerations = Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /// <summary>
    /// imports an roof XML file by translating it to Sketch objects
    /// </summary>
    public static partial class RoofImport
    {
        #region Constant Fields
        public const double ERROR_THRESHOLD_PRCNT_LF = 0.10;
        public const double ERROR_THRESHOLD_LENGTH_LF = 30.0;
        public const double ERROR_THRESHOLD_PRCNT_SF = 0.05;
        public const double ERROR_THRESHOLD_AREA_SF = 100.0;
        public const double ERROR_THRESHOLD_IGNORE_UNDER = 2.0;
        public const double PLACEMENT_SPACING = 3048.0;
        public const double PLACMENT_MAX_X = 1524000.0;
        public const string ESSENTIALS = "GE";
        public const string RAIN_GUTTER = "rainGutter";

        const string HAS_BASEMENT = "hasBasement";
        const string FLOORS = "floors";
        const string GROUND_AC = "groundAC";
        const string CHIMNEYS = "chimneys";
        const string CARS = "cars";
        const string LIVING_SPACE = "livingSpace";
        const string NON_LIVING_SPACE = "nonLivingSpace";
        const string DETACHED_SPACE = "detachedSpace";
        const string PORCHES = "porches";
        const string ROOF_MATERIAL = "roofMaterial";
        const string ROOF_VENTS = "roofVents";
        const string SATELLITE_DISHES = "satelliteDishes";
        const string WALL_MATERIAL = "wallMaterial";
        const string ROOF_AC = "roofAC";
        const string BASEMENT = "basement";
        const string AREA = "area";
        const string PARAPETS = "parapets";
        const string PERGOLAS = "pergolas";
        const string SKYLIGHTS = "skylights";
        const string SPORT_COURTS = "sportCourts";
        const string POOLS = "pools";
        const string TERRACES = "terraces";
        const string TRAMPOLINES = "trampolines";
        const string POOL_ENCLOSED = "poolEnclosed";

        private const string POINT_PREFIX = "C";
        private const string LINE_PREFIX = "L";
        private const string POLY_PREFIX = "P";
        private const string FACE_PREFIX = "F";
        private const string WALL_PREFIX = "WALL";
        private const string ELEMENT_PREFIX = "E";
        private const string STRUCT_PREFIX = "STRUCT";
        private const string ROOF_PREFIX = "ROOF";
        private const string PRIM_PREFIX = "PRIM";

        private const string SHED = "SHED";
        private const string GABLE = "GABLE";
        private const string HIP = "HIP";
        private const string DUTCH = "DUTCH";
        private const string GAMBREL = "GAMBREL";
        private const string BARREL = "BARREL";
        private const string TURRET = "TURRET";
        private const string CORNICE_STRIP = "CORNICE_STRIP";
        private const string CORNICE_END = "CORNICE_END";
        public const string OBSTRUCTIONTYPE = "UNCERTAIN_AREA";
        public const string MAIN_BUILDING_CENTROID = "mainBuildingCentroid";

        const string ADDTIONAL_DATA_ROOF_DEFAULTS = "RoofFace.NewMaterial=Composition;RoofFace.CompositionType=Laminated";


        #endregion


        
        /// <summary>
        /// Entry point that picks the target level. Wireframe imports skip PrepareLevel and pass a
        /// null level, because the overload below always places a wireframe on the exterior level.
        /// </summary>
        public static bool ImportRoof(Document sketchDocument, ISketchXMLDocument roofDocument,
            int importID, string levelName, out CoreEnumerations.SktID levelID, out List<string> errorVars, bool testMode, out List<object> allTotals, 
            bool treatAsRifLine)
        {
            Level preparedLevel = null;
            bool importAsWireframe;
            if (roofDocument.DocumentElement != null && roofDocument.DocumentElement.GetBoolAttribute(ATTR_IMPORT_AS_WIREFRAME, out importAsWireframe) && importAsWireframe)
                preparedLevel = null; // will be placed in exterior level
            else
                preparedLevel = RoofImport.PrepareLevel(sketchDocument, levelName);

            return ImportRoof(sketchDocument, preparedLevel, roofDocument, importID, out levelID, out errorVars, testMode, out allTotals, treatAsRifLine);
        }

        public static bool ImportRoof(Document sketchDocument, Level level, ISketchXMLDocument roofDocument, int importID, out CoreEnumerations.SktID levelID,
            out List<string> errorVars, bool testMode, out List<object> allTotals, bool treatAsRifLine)
        {
            errorVars = new List<string>();
            allTotals = new List<object>();
            levelID = (CoreEnumerations.SktID)0;

            if (roofDocument.DocumentElement == null)
            {
                level.IsRiImported = false;
                return false;
            }

            bool isImportAsWireframe = false;
            // A wireframe import ignores any level that is not the exterior level. It reuses the
            // existing exterior level, or adds one if there is none, and always reports success.
            if (roofDocument.DocumentElement.GetBoolAttribute(ATTR_IMPORT_AS_WIREFRAME, out isImportAsWireframe) && isImportAsWireframe == true)
            {
                // importAsWireframe == true
                if (level == null || !level.IsExteriorLevel)
                    level = sketchDocument.GetExteriorLevel();
                if (level == null)
                    level = Level.AddExteriorLevel(sketchDocument);
                RoofImport.ImportRoofAsWireFrame(level, roofDocument, null, treatAsRifLine);
                level.IsRiImported = true;
                level.ImportID = importID;
                levelID = level.ID;
                return true;
            }

            // A non-wireframe import has nowhere to put roofs without a prepared level, so it
            // fails here and leaves levelID as 0.
            if (level == null)
                return false;

            bool successful = RoofImport.ImportAsSketchRoof(level, roofDocument, out errorVars, testMode, out allTotals);

            // The level is flagged as imported only when every totals check in ProcessResults
            // passed, but ImportID is set in either case.
            level.IsRiImported = successful;
            level.ImportID = importID;
            levelID = level.ID;

            return successful;
        }

        /// <summary>
        /// Builds real roof objects from each roof element under the structures element. Each roof
        /// element gets its own RITestResult of measured line and area totals, so that
        /// ProcessResults can compare them against the roofs that were created.
        /// </summary>
        private static bool ImportAsSketchRoof(Level level, ISketchXMLDocument roofDocument,
            out List<string> errorVars, bool testMode, out List<object> allTotals)
        {
            allTotals = new List<object>();
            Document sktDoc = level.Document;
            ISketchXMLElement docRoot = roofDocument.DocumentElement;
            for (ISketchXMLElement element = docRoot.FirstChild; element != null; element = element.NextSibling)
            {
                if (element.LocalName == TAG_STRUCTURES)
                {
                    // The inner loop stops at the first child that is not a roof element, so any
                    // roof elements after it are never read.
                    for (ISketchXMLElement structuresChild = element.FirstChild; 
                        structuresChild != null && structuresChild.LocalName == TAG_ROOF; 
                        structuresChild = structuresChild.NextSibling)
                    {
                        double flashingTotal;
                        double parapetTotal;
                        double ridgeTotal;
                        double hipTotal;
                        double valleyTotal;
                        double rakeTotal;
                        double eaveTotal;

                        Dictionary<string, RIPoint> _points = RoofImport.GetPoints(structuresChild);
                        Dictionary<string, RILineSeg> _lines = RoofImport.GetLines(sktDoc, structuresChild, _points);
                        bool tesselated;
                        List<RIFace> _faces = RoofImport.GetFaces(sktDoc, structuresChild, _lines, out tesselated); 

                        RoofImport.GetLineTotals(_lines, out eaveTotal, out rakeTotal,
                            out ridgeTotal, out hipTotal, out valleyTotal,
                            out parapetTotal, out flashingTotal);

                        // The face area is loaded together with the line totals, so each roof
                        // element is checked against its own wireframe measurements.
                        double flPolyArea = BusiCore.GetFaceTotals(_faces);

                        List<RIPrimData> _primData = GetPrimitiveData(structuresChild);

                        RITestResult totals = new RITestResult();

                        totals.LoadWireFrameTotals(flPolyArea, ridgeTotal, hipTotal, valleyTotal,
                            eaveTotal, rakeTotal, parapetTotal, flashingTotal);
                        totals.Tesselated = tesselated;

                        CreateRoofs(level, _faces, _primData, totals, 
                            dontFindOverlap: false, checkLineTypes: false, useDefaultName: false, 
                            positionTransform: null);

                        allTotals.Add(totals);
                    }
                }
            }

            // Surfaces are rebuilt once, after all roof elements are created, and before the
            // results are checked.
            level.UpdateSurfaces();

            bool success = RoofImport.ProcessResults(allTotals, out errorVars, level, forEV: true);

            return success;

        }

        /// <summary>
        /// Every result is processed even after one fails, so errorVars collects messages from all
        /// roofs. errorVars starts as null and is passed by ref, so a caller can get null back.
        /// </summary>
        public static bool ProcessResults(List<object> allTotals, out List<string> errorVars, Level newLevel, bool forEV)
        {
            errorVars = null;
            bool successful = true;

            foreach (RITestResult result in allTotals)
            {
                if (!ProcessResults(result, out errorVars, newLevel, forEV))
                    successful = false;
            }
            return successful;
        }

        /// <summary>
        /// Checks the results of one roof build (AppDocument.ProcessRoofResults and the list form
        /// above call it): null totals are ignored; otherwise the sketch names and totals are taken
        /// from the new level and compared with the wire-frame totals, and the variables that are
        /// off come back in errorVars. Returns false when any is off.
        /// </summary>
        public static bool ProcessResults(RITestResult totals, out List<string> errorVars, Level newLevel, bool forEV)
        {
            errorVars = null;
            if (totals == null)
                return true;

            totals.SetSketchNamesAndTotal(forEV, newLevel);
            return !totals.HasErrors(out errorVars);
        }

        /// <summary>
        /// Creates roofs in a fixed order: multi-face primitives first, then gable/hip primitives,
        /// then the single faces. The IDs of all roofs made are gathered so that touching roofs can
        /// be merged at the end.
        /// </summary>
        public static void CreateRoofs(Level level, List<RIFace> faces, List<RIPrimData> primData,
            RITestResult totals, bool dontFindOverlap, bool checkLineTypes, bool useDefaultName, Transform positionTransform)
        {
            SktIDs roofIDs = new SktIDs();
            // Without a caller transform, the positioning transform is worked out from these
            // faces.
            Transform transform = positionTransform != null ? positionTransform : GetPositioningTransform(level, faces, null);
            Namespace ns = new Namespace();
            // The namespace is filled with names already used on the level, so that new roof names
            // do not clash with existing ones.
            level.GetDimensionedNamesAndCodes(ns, null, null);

            if (!HostSettings.Debug_RoofImportIgnorePrimitives)
            {
                List<RIPrimMultiFace> multiFacePrims = new List<RIPrimMultiFace>();
                FindMultiFacePrims(primData, faces, multiFacePrims);

                RIPrimitives prims = new RIPrimitives();
                FindPrimitives(primData, faces, prims, dontFindOverlap, checkLineTypes);

                foreach(RIPrimMultiFace prim in multiFacePrims) { 

                    CreateRoof(prim, level, roofIDs, useDefaultName, transform, totals, ns, prim.Faces[0].Name);
                }

                for(int i=0; i< prims.Count; i++) { 
                    RIPrimGableHip roofPrim = prims[i];

                    // A gable/hip primitive is named after its first gable face.
                    string name = roofPrim.GableFaceA.Name;
                    CreateRoof(roofPrim, level, roofIDs, useDefaultName, transform, totals, ns, name);
                }
            }

            for(int i=0; i<faces.Count; i++)
            {
                RIFace roofFace = faces[i];
                CreateRoof(roofFace, level, roofIDs, useDefaultName, transform, totals, ns, roofFace.Name);

            }

            // Merging happens after every roof exists, so adjacency can be found between roofs
            // from any of the three passes above.
            CombineRoofs(level, roofIDs);
        }

        /// <summary>
        /// Where roof faces go on the level (CreateRoofs with riFaces; ConvertToNewRoofWireFrame
        /// and the UI's wire-frame conversion with wireFaces, which are already on the level).
        /// Null, so the faces keep their place, when there are none or when they lie within
        /// PLACMENT_MAX_X of the origin. Faces farther out (coordinates of the source file) are
        /// moved in XY to sit PLACEMENT_SPACING right of what the level already holds, bottom
        /// edges level, or at the origin on an empty level. The level's own wire frames holding
        /// wireFaces are not counted as what it holds.
        /// </summary>
        public static Transform GetPositioningTransform(Level level, List<RIFace> riFaces, IEnumerable<RoofWireFace> wireFaces)
        {
            BoundingCube facesBox = BoundingCube.Empty;
            if (riFaces != null)
            {
                foreach (RIFace face in riFaces)
                {
                    if (!Polygon.NullOrEmpty(face.FPPoly, 1))
                        facesBox = facesBox + face.FPPoly.GetBoundingCube();
                }
            }

            // The children of the level that hold the wire faces.
            HashSet<Base> holders = new HashSet<Base>();
            if (wireFaces != null)
            {
                foreach (RoofWireFace face in wireFaces)
                {
                    facesBox = facesBox + face.GetBoundingCube();
                    Base holder = face;
                    while (holder != null && holder.Parent != level)
                        holder = holder.Parent;
                    if (holder != null)
                        holders.Add(holder);
                }
            }

            if (level == null || facesBox.IsEmpty())
                return null;

            if (Math.Abs(facesBox.LoX) <= PLACMENT_MAX_X && Math.Abs(facesBox.HiX) <= PLACMENT_MAX_X &&
                Math.Abs(facesBox.LoY) <= PLACMENT_MAX_X && Math.Abs(facesBox.HiY) <= PLACMENT_MAX_X)
                return null;

            BoundingCube levelBox = BoundingCube.Empty;
            foreach (Base child in level.AllChildren())
            {
                if (!holders.Contains(child))
                {
                    BoundingCube childBox = child.GetBoundingCube();
                    if (!childBox.IsEmpty())
                        levelBox = levelBox + childBox;
                }
            }

            PointD target = levelBox.IsEmpty()
                ? PointD.Origin
                : new PointD(levelBox.HiX + PLACEMENT_SPACING, levelBox.LoY, 0.0);
            Transform transform = new Transform();
            transform.TranslateXY(new PointD(target.X - facesBox.LoX, target.Y - facesBox.LoY, 0.0));
            return transform;
        }

        /// <summary>
        /// Merges each group of touching roofs that were created in this import into one subgroup.
        /// It works through roofIDs as a queue. Once an ID has been combined, it is removed from
        /// the queue, so it is never processed twice.
        /// </summary>
        private static void CombineRoofs(Level level, SktIDs roofIDs)
        {
            // build the adjacency lists before we start playing with the roofs
            level.UpdateSurfaces();

            while (roofIDs.Count > 0)
            {
                // pull the first roof out of the list
                CoreEnumerations.SktID id = roofIDs[0];
                roofIDs.RemovePos(0);

                // find any roofs that are in the list that are adjacent to it
                CoreEnumerations.SktID mainID;
                // The returned set includes id itself. Roofs that were not created in this import
                // can be reached while walking the adjacency, but only IDs still in roofIDs are
                // combined below.
                SktIDs toCombine = FindAdjacentIDs(level, id, out mainID);
                if(toCombine != null)
                {
                    // remove and combine with them
                    SktIDs combineIDs = new SktIDs();
                    combineIDs.Add(id);
                    foreach (CoreEnumerations.SktID adjID in toCombine)
                    {
                        if (roofIDs.Contains(adjID))
                        {
                            combineIDs.Add(adjID);
                            roofIDs.RemoveID(adjID);
                        }
                    }

                    // A roof with no pending neighbours stays on its own; a single-ID combine is
                    // never made.
                    if (combineIDs.Count > 1)
                    {
                        SubGroup subGroup = new SubGroup(level);
                        subGroup.Combine(combineIDs, mainID, 0);
                    }

                }
            }
        }

        /// <summary>
        /// Breadth-first walk over roof adjacency from startID. It returns every roof reached, and
        /// mainID is set to the one with the largest footprint area. Example: with footprint areas
        /// A=50, B=120 and C=80 all touching, mainID is B. It returns null only when startID itself
        /// is not a usable top-level roof.
        /// </summary>
        private static SktIDs FindAdjacentIDs(Level level, CoreEnumerations.SktID startID, out CoreEnumerations.SktID mainID)
        {
            // find everything adjacent to the start roof - make the biggest roof the main one
            double mainSize;
            SktIDs allAdjacent = new SktIDs();
            allAdjacent.Add(startID);
            SktIDs checkIDs = GetAdjacentIDs(level, startID, out mainSize);
            if (checkIDs == null)
            {
                mainID = (CoreEnumerations.SktID)0;
                return null;
            }

            mainID = startID;

            while (checkIDs.Count > 0)
            {
                CoreEnumerations.SktID checkID = checkIDs[0];
                checkIDs.RemovePos(0);

                // This check against the visited set stops the walk from cycling, because
                // adjacency goes both ways.
                if (!allAdjacent.Contains(checkID))
                {
                    allAdjacent.Add(checkID);
                    double roofSize;
                    SktIDs moreAdjRoofIDs = GetAdjacentIDs(level, checkID, out roofSize);
                    // A neighbour that is a subgroup, or not a roof, is marked as visited, but it
                    // neither expands the walk nor becomes main.
                    if (moreAdjRoofIDs != null)
                    {
                        if (roofSize > mainSize)
                        {
                            mainSize = roofSize;
                            mainID = checkID;
                        }
                        checkIDs.AddRange(moreAdjRoofIDs);
                    }
                }
            }
            return allAdjacent;
        }

        public static SktIDs GetAdjacentIDs(Level level, CoreEnumerations.SktID roofID, out double roofSize)
        {
            roofSize = 0.0;
            StdRoof2 roof = level.GetByID<StdRoof2>(roofID);
            if(roof != null)
            {
                // Roofs that are already inside a subgroup are left out of merging and treated as
                // having no neighbours.
                if (roof.IsSubGroup())
                    return null; // limit this to top level roofs - who knows what we can break otherwise

                // Size is the footprint area in XY only; pitch does not count.
                roofSize = roof.GetFPPoly().AreaXY();
                return roof.GetAdjRoofIDs();
            }
            return null;
        }

#if false // another version of RoofImport.OverlapAndMerge.cs's MergeRoofs (same signature); that one, which also removes repeated names, builds and serves both callers
        /// <summary>
        /// Folds every roof in overlapRoofs into the first one, then drops the others from roofs.
        /// Owner IDs are added without duplicates. Faces, lines and points are appended as they
        /// are, so shared points can appear more than once.
        /// </summary>
        static void MergeRoofs(List<RoofImport.RIRoofGroup> roofs, List<RoofImport.RIRoofGroup> overlapRoofs)
        {
            RoofImport.RIRoofGroup firstRoof = overlapRoofs[0];
            for(int i=1; i< overlapRoofs.Count; i++)
            {
                RIRoofGroup remainingOverlapRoof = overlapRoofs[i];

                List<string> proccessedStructureOwnerIdxs = new List<string>();
                foreach (string structureOwnerId in remainingOverlapRoof.structureOwnerIds.Distinct())
                {
                    if (!firstRoof.structureOwnerIds.Any(x => x == structureOwnerId))
                        firstRoof.structureOwnerIds.Add(structureOwnerId);

                    proccessedStructureOwnerIdxs.Add(structureOwnerId);
                }

                firstRoof.Faces.AddRange(remainingOverlapRoof.Faces);
                firstRoof.Lines.AddRange(remainingOverlapRoof.Lines);
                firstRoof.Points.AddRange(remainingOverlapRoof.Points);
                roofs.Remove(remainingOverlapRoof);
            }
        }
#endif

        /// <summary>
        /// Creates a roof from the given primitive and adds it to the level.
        /// </summary>
        /// <param name="roofPrim">The roof primitive.</param>
        /// <param name="level">The level.</param>
        /// <param name="roofIDs">Receives the ID of the new roof.</param>
        /// <param name="useDefaultName">if set to <c>true</c> the default name is used.</param>
        /// <param name="transform">The positioning transform.</param>
        /// <param name="totals">Receives the new roof.</param>
        /// <param name="ns">The names already in use.</param>
        /// <param name="name">The suggested name.</param>
        public static void CreateRoof(IRIPrimClass roofPrim, Level level,  SktIDs roofIDs, bool useDefaultName, 
            Transform transform, RITestResult totals, Namespace ns, string name)
        {
            // A footprint with fewer than 3 points makes no roof. It also adds nothing to roofIDs
            // or totals, so it takes no part in merging or checking.
            if (Polygon.NullOrEmpty(roofPrim.FPPoly, 3))
                return;

            StdRoof2 roof = level.AddChildObject<StdRoof2>(); 

            string suggestedName = "Roof1";
            if (!useDefaultName && name != null)
            {
                name = name.Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    // Face names are turned into roof names by swapping the leading letter,
                    // without regard to case. Example: "F12" or "f12" becomes "R12". Names that
                    // are blank after trimming fall back to "Roof1".
                    if (name.StartsWith(FACE_PREFIX, StringComparison.CurrentCultureIgnoreCase))
                        name = "R" + name.Remove(0, 1);

                    suggestedName = name;
                }
            }

            // Uniquify makes the name distinct from those already in the namespace. Adding it
            // afterwards keeps later roofs in this import from reusing it.
            ns.Uniquify(ref suggestedName); // remove duplicates
            ns.Add(suggestedName);

            roof.Create3rdPartyRoof(roofPrim, suggestedName);
            roof.InitializeFromUserPrefs(roof.Document, false);

            if (transform != null) { 
                roof.Transform(transform);
                // The translation column of the matrix is also added to TranslateToRWF, so that
                // the roof's real-world offset follows the same shift that was applied to its
                // geometry.
                PointD ofs = new PointD(transform.Matrix[0, 3], transform.Matrix[1, 3], transform.Matrix[2, 3]);
                roof.TranslateToRWF += ofs;
            }

            level.InsertGroupingElement(roof);
            CoreEnumerations.SktID id = roof.ID;
            roofIDs.Add(id);

            // Each created roof is recorded on the totals, which ProcessResults later compares
            // with the measured values.
            totals.Roofs.Add(roof);
        }

        /// <summary>
        /// Imports the roof.
        /// </summary>
        /// <param name="sketchDocument">The sketch document.</param>
        /// <param name="roofDocument">The roof document.</param>
        /// <param name="levelName">Name of the level.</param>
        /// <returns></returns>
        public static CoreEnumerations.SktID ImportRoofAsLines(Document sketchDocument, 
            ISketchXMLDocument roofDocument, string levelName, bool onlyPerim)
        {

            // Debug-style import: draws each roof element as labelled points and coloured
            // reference lines instead of building roofs. An empty document still returns the
            // prepared level.
            Level preparedLevel = RoofImport.PrepareLevel(sketchDocument, levelName);
            if (roofDocument.DocumentElement == null)
                return preparedLevel.ID;

            for (ISketchXMLElement element = roofDocument.DocumentElement.FirstChild; element != null; element = element.NextSibling)
            {
                if (element.LocalName == TAG_STRUCTURES)
                {
                    for (ISketchXMLElement structuresChild = element.FirstChild; structuresChild != null && structuresChild.LocalName == TAG_ROOF; structuresChild = structuresChild.NextSibling)
                    {
                        TransferLines(preparedLevel, roofDocument, structuresChild, onlyPerim);
                    }
                }
            }

            preparedLevel.UpdateSurfaces(true, true);

            return preparedLevel.ID;
        }

        /// <summary>
        /// Transferrers the specified roof elem.
        /// </summary>
        /// <param name="pNewLev">The p new lev.</param>
        /// <param name="roofElem">The roof elem.</param>
        private static void TransferLines(Level pNewLev, ISketchXMLDocument roofDocument, ISketchXMLElement roofElem, bool onlyPerim)
        {
            Document sktDoc = pNewLev.Document;

            // Each point is shown as a label carrying its XML key at its position.
            Dictionary<string, RIPoint> dictionary = GetPoints(roofElem);
            foreach (KeyValuePair<string, RIPoint> pair in dictionary)
            {
                PointD point = (pair.Value as RIPoint).Point;
                Lbl text = pNewLev.AddChildObject<Lbl>(TypeID.Lbl);
                text.Text = pair.Key;
                text.Position = point;
                text.IsVisible = true;
            }

            Dictionary<string, RILineSeg> lines = GetLines(sktDoc, roofElem, dictionary);
            bool tesselated;
            // The returned face list is not kept, but the onlyPerim test below depends on each
            // line's Polys.
            GetFaces(sktDoc, roofElem, lines, out tesselated);
            foreach (KeyValuePair<string, RILineSeg> i in lines)
            {
                RILineSeg line = i.Value;
                // With onlyPerim, only edge lines that belong to at most one polygon are drawn,
                // meaning the outer boundary. Shared edges and ridge, hip and valley lines are
                // skipped.
                if (!onlyPerim || (line.LineType == RILineType.Edge && line.Polys.Count <= 1))
                {
                    PointD midPoint = ((Sketch.Sys.LineSeg)line).GetMidPoint();
                    PointD p0 = ((Sketch.Sys.LineSeg)line).P0;
                    PointD p1 = ((Sketch.Sys.LineSeg)line).P1;

                    GeomD refGeom = new GeomD();
                    refGeom.AddPoint(p0);
                    refGeom.AddPoint(p1);
                    // Colour rules: ridge is blue and valley is red. For edges, flash and
                    // stepflash are orange; rake, eave and parapet are green; any other edge is
                    // dark gray. Lines with no type, or with a type not listed, stay light gray.
                    int stdColor = SysCore.STDCOLOR_LIGHTGRAY;

                    ISketchXMLElement lineElem = roofDocument.GetElementFromIDTag(i.Key);

                    // Set line color based on type.
                    string lineType = lineElem.GetAttributeValue(ATTR_TYPE);
                    string subType = "";
                    if (lineType != null)
                    {
                        subType = lineElem.GetAttributeValue(ATTR_SUBTYPE);
                        switch(lineType.ToUpper())
                        {
                            case "RIDGE":
                              stdColor = SysCore.STDCOLOR_BLUE;
                              break;

                            case "VALLEY":
                              stdColor = SysCore.STDCOLOR_RED;
                              break;

                            case "EDGE":

                              if ((String.Compare(subType, "flash", StringComparison.CurrentCultureIgnoreCase) == 0) ||
                                (String.Compare(subType, "stepflash", StringComparison.CurrentCultureIgnoreCase) == 0)
                              )
                                  stdColor = SysCore.STDCOLOR_ORANGE;
                              else if ((String.Compare(subType, "rake", StringComparison.CurrentCultureIgnoreCase) == 0) ||
                                  (String.Compare(subType, "eave", StringComparison.CurrentCultureIgnoreCase) == 0) ||
                                  (String.Compare(subType, "parapet", StringComparison.CurrentCultureIgnoreCase) == 0)
                                              )
                                  stdColor = SysCore.STDCOLOR_GREEN;
                              else
                                  stdColor = SysCore.STDCOLOR_DARKGRAY;
                              break;
                        }
                    }

                    RefLine refline = pNewLev.AddChildObject<RefLine>();
                    refline.InitializeFromUserPrefs(pNewLev.Document);
                    refline.LineColor = stdColor;
                    refline.GetLine().SetControlPoints(refGeom);

                    Lbl text = pNewLev.AddChildObject<Lbl>();
                    string tagValue = i.Key;

                    if (subType != null)
                    {
                        // Eave and rake labels have the overhang attribute added after a slash,
                        // giving the line key, a slash and the overhang value.
                        if ( (subType.ToUpper() == "EAVE") || (subType.ToUpper() == "RAKE") )
                            tagValue = tagValue + "/" + lineElem.GetAttributeValue(ATTR_OVERHANG);
                    }

                    text.Text = tagValue;
                    text.Position = midPoint;
                    text.IsVisible = true;
                }
            }
        }

        public static CoreEnumerations.SktID ImportRoofAsWireFrame(Document sketchDocument,
            ISketchXMLDocument roofDocument, Transform positionShift, bool treatAsRifLine)
        {
            Dictionary<string, CoreEnumerations.SktFaceID> faceIds;
            return RoofImport.ImportRoofAsWireFrame(sketchDocument, roofDocument, positionShift, out faceIds, treatAsRifLine);
        }

        public static CoreEnumerations.SktID ImportRoofAsWireFrame(Document sketchDocument, 
            ISketchXMLDocument roofDocument, Transform positionShift, 
            out Dictionary<string, CoreEnumerations.SktFaceID> faceIds, bool treatAsRifLine)
        {
            // A wireframe always goes to the exterior level. One is created if the document has
            // none.
            Level preparedLevel = sketchDocument.GetExteriorLevel(); // we only want wireframe in the ext level
            if (preparedLevel == null)
                preparedLevel = Level.AddExteriorLevel(sketchDocument);
            faceIds = null;
            if (roofDocument.DocumentElement == null)
                return preparedLevel.ID;
            
            ImportRoofAsWireFrame(preparedLevel, roofDocument, positionShift, out faceIds, treatAsRifLine);
            return preparedLevel.ID;
        }

        private static void ImportRoofAsWireFrame(Level level, ISketchXMLDocument roofDocument, Transform positionShift, bool treatAsRifLine)
        {
            Dictionary<string, CoreEnumerations.SktFaceID> faceIds;
            ImportRoofAsWireFrame(level, roofDocument, positionShift, out faceIds, treatAsRifLine);
        }

        private static void ImportRoofAsWireFrame(Level level, ISketchXMLDocument roofDocument, Transform positionShift,
            out Dictionary<string, CoreEnumerations.SktFaceID> faceIds,
            bool treatAsRifLine)
        {
            ISketchXMLElement docRoot = roofDocument.DocumentElement;
            Document sktDoc = level.Document;

            double compassDirection;
            // The compass rotation is stored as the complement of the file direction. Example: a
            // direction of 90 gives a rotation of 270.
            if (RoofImport.TryGetCompassDirection(docRoot, out compassDirection))
                sktDoc.CompassRotation = 360.0 - compassDirection;

            ISketchXMLElement element = docRoot.FirstChild;
            faceIds = null;
            while (element != null)
            {
                if (element.LocalName == TAG_STRUCTURES)
                {
                    for (ISketchXMLElement structuresChild = element.FirstChild; structuresChild != null && structuresChild.LocalName == TAG_ROOF; structuresChild = structuresChild.NextSibling)
                    {
                        List<RIRoofGroup> connectedRoofs = new List<RIRoofGroup>();

                        GetConnectedRoofs(structuresChild, connectedRoofs);

                        // Portal mode hands the transfer to Portal, along with the structure IDs
                        // that the document marks as main. faceIds is overwritten by each roof
                        // element, so only the last element's map is returned.
                        if(SysCore.IsPortalMode)
                        {
                            List<string> structIdxsToTreatAsMain = Portal.GetMainStructureIds(docRoot);
                            Portal.TransferWireFrame(level, structuresChild, connectedRoofs, positionShift, structIdxsToTreatAsMain, out faceIds, treatAsRifLine);
                        }
                       else
                            TransferWireFrame(level, structuresChild, connectedRoofs, positionShift, out faceIds, treatAsRifLine);
                    }
                }
                element = element.NextSibling;
            }

            level.UpdateSurfaces(true, true);

            // there may have been an existing roof annotation in the level, so delete all the old ones
            IEnumerable<Lbl> lbls = level.ChildrenOfType<Lbl>();
            SktIDs roofAnnotationLabelIds = new SktIDs();
            foreach (var lbl in lbls)
            {
                if (lbl.IsRoofAnnotation)
                    roofAnnotationLabelIds.Add(lbl.ID);
            }
            level.DeleteByIDs(roofAnnotationLabelIds);
            
            // give the roof annotation something to lean on
            PointD position = level.GetRoofAnnotationPosition();
            Lbl lbl2 = level.AddChildObject<Lbl>();
            lbl2.Position = position;
            lbl2.IsRoofAnnotation = true;
            lbl2.IsVisible = true;
            
            // now update the text
            string message;
            // Done after UpdateSurfaces, so the annotation text is based on the newly imported
            // surfaces.
            RoofAnnotation.DoRoofAnnotation(level, false, out message);

            RoofImport.ReadValbenixItemsFields(docRoot, level.Document); 
        }

        /// <summary>
        /// Reads numbered attribute sets: script, profileDefaults and engineVer first, then
        /// script1, profileDefaults1 and engineVer1, and so on. It stops at the first index where
        /// the script or profileDefaults value is missing or empty, so a gap in the numbering ends
        /// the scan.
        /// </summary>
        internal static void ReadValbenixItemsFields(ISketchXMLElement element, Document sktDoc)
        {
            ISketchXMLElement valbenixElementItems = element.GetFirstChildByName(TAG_VALBENIX_ITEMS);
            if (valbenixElementItems == null)
                return;

            int count = 0;
            while (true)
            {
                string suffix = count == 0 ? "" : count.ToString();
                
                string valbenixScripttFileNameProp = "script" + suffix;
                string valbenixProfileDefaultsProp = "profileDefaults" + suffix;
                string valbenixEngineVerProp = "engineVer" + suffix;


                string valbenixScriptFileName = valbenixElementItems.GetAttributeValue(valbenixScripttFileNameProp);
                string valbenixProfileDefaultsString = valbenixElementItems.GetAttributeValue(valbenixProfileDefaultsProp);
                int valbenixEngineVer;
                valbenixElementItems.GetIntAttribute(valbenixEngineVerProp, out valbenixEngineVer);

                if (string.IsNullOrEmpty(valbenixScriptFileName) || 
                    string.IsNullOrEmpty(valbenixProfileDefaultsString))
                    break; // no  more valbenix info!

                sktDoc.ValbenixItemsAddScript(valbenixEngineVer, valbenixScriptFileName, valbenixProfileDefaultsString, CoreEnumerations.ScriptType.Roof);
                count++;
            }
        }

        /// <summary>
        /// Every face group starts as its own roof group with a sequential ID. The point-overlap
        /// check then begins joining groups that share points.
        /// </summary>
        private static void GetConnectedRoofs(ISketchXMLElement roofElem, List<RoofImport.RIRoofGroup> roofs)
        {
            if (roofElem == null) return;

            List<RoofImport.RIFaceGroup> flGroups = new List<RoofImport.RIFaceGroup>();
            RoofImport.GetFaceLines(roofElem, flGroups);

            RIRoofGroup connectedRoofs;
            int id = 0;
            for (int i = 0; i < flGroups.Count; i++)
            {
                RIFaceGroup faceLines = flGroups[i];
                connectedRoofs = new RIRoofGroup();

                if (!String.IsNullOrEmpty(faceLines.structureOwnerId))
                    connectedRoofs.structureOwnerIds.Add(faceLines.structureOwnerId);

                connectedRoofs.ID = id++;
                connectedRoofs.Faces.Add(faceLines.faceId);

                connectedRoofs.Lines.AddRange(faceLines.Lines);
                connectedRoofs.Points.AddRange(faceLines.Points);

                roofs.Add(connectedRoofs);

                //not exactly the merging strategy - it's a 'start merging strategy - check by points'
                CheckRiRoofGroupsOverlapByPoints(roofs, connectedRoofs, faceLines.Points);
            }
        }

        /// <summary>
        /// The most precise, but slower merging strategy:
        /// </summary>
        /// <param name="roofs"></param>
        /// <param name="facesbyname"></param>
        /// <returns></returns>
        private static void GetConnectedRoofs(List<RoofImport.RIRoofGroup> roofs, Dictionary<string, List<RIFace>> facesbyname)
        {

            var mergeList = GetMergeRoofs(roofs, facesbyname);

            foreach (List<RIRoofGroup> overlapRoofs in mergeList)
            {
                MergeRoofs(roofs, overlapRoofs);
            }
        }


        /// <summary>
        /// Groups the roofs whose 2D outlines overlap; only groups with more than one roof are returned.
        /// </summary>
        /// <param name="roofs"></param>
        /// <param name="facesbyname"></param>
        /// <returns></returns>
        private static List<List<RIRoofGroup>> GetMergeRoofs(List<RIRoofGroup> roofs, Dictionary<string, List<RIFace>> facesbyname)
        {
            List<HashSet<RIRoofGroup>> allRoofGroups = new List<HashSet<RIRoofGroup>>();
            foreach (RIRoofGroup riRoofGroup in roofs)
            {
                List<HashSet<RIRoofGroup>> overlapRoofsGroups = new List<HashSet<RIRoofGroup>>();
                foreach (HashSet<RIRoofGroup> groupRoof in allRoofGroups) 
                {
                    foreach(RIRoofGroup overlapRoof in groupRoof)
                    {
                        if (CheckRiRoofGroupsOverlapBy2DPolygon(riRoofGroup, overlapRoof, facesbyname))
                        {
                            overlapRoofsGroups.Add(groupRoof);
                            // One overlapping member is enough to link the whole group, so the
                            // scan of that group can stop.
                            break;
                        }
                    }
                }

                if (overlapRoofsGroups.Count == 0)
                    allRoofGroups.Add(new HashSet<RIRoofGroup>() { riRoofGroup });
                else if (overlapRoofsGroups.Count == 1)
                    overlapRoofsGroups[0].Add(riRoofGroup);
                else
                {
                    //need union other groups
                    var unionRoofs = new HashSet<RIRoofGroup>();
                    foreach(var roofGroup in overlapRoofsGroups)
                    {
                        allRoofGroups.Remove(roofGroup);
                        unionRoofs.UnionWith(roofGroup);
                    }
                    unionRoofs.Add(riRoofGroup);
                    allRoofGroups.Add(unionRoofs);
                }
            }

            List<List<RIRoofGroup>> mergeGroups = new List<List<RIRoofGroup>>();
            foreach(HashSet<RIRoofGroup> roofGroup in allRoofGroups)
            {
                // Groups of one roof need no merge and are left out.
                if (roofGroup.Count > 1)
                    mergeGroups.Add(new List<RIRoofGroup>(roofGroup));
            }
            return mergeGroups;
        }
    }
}
