using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Serializable flooring algorithm. Every field except _materials is serialized; _materials is
    /// rebuilt empty when the object is deserialized, so take-off results never survive a round
    /// trip and must be regenerated.
    /// </summary>
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class CoverFloor : ICoverFloor, IAlgorithm
    {
        /// <summary>
        /// Groups processed by Execute. SetMaterialGroups refills this instance rather than
        /// replacing it, and Execute writes ManualFlooringCutsMode onto its entries while matching
        /// them against the groups already in the document.
        /// </summary>
        MaterialGroups _materialGroups;
        /// <summary>
        /// Owning document. The constructor tolerates null, but Execute and most helpers
        /// dereference it directly, so they need a real document. CreateCut alone treats a missing
        /// document as a late enough version to copy overcuts.
        /// </summary>
        readonly Document _pDoc;
        /// <summary>
        /// Read once in the constructor and left false when no document is given. It picks the area
        /// divisor in AddCutsTotalToRoom and the unit system of take-off items.
        /// </summary>
        readonly bool _isMetric;
        /// <summary>
        /// Per flooring group name (from BusiCore.GetFlooringGroupName), a map from the keys
        /// "FLR_RPL" and "FLR_RPL_BS" to accumulated areas. Execute clears it, AddToRoom creates or
        /// zeroes the keys, and AddCutsTotalToRoom and AddToRoom add to them.
        /// </summary>
        readonly Dictionary<string, Dictionary<String, double>> _groupTotals;
        /// <summary>
        /// MultiTryIntersectPoly checks the counter before each try and stops only once it exceeds
        /// this value, so each of its two phases makes up to 11 inflate-and-retry attempts.
        /// </summary>
        private const int FUTILE_ATTEMPTS = 10;
        /// <summary>
        /// Point-merge tolerance passed to RemoveDuplicatePointsXY when pruning Fill cuts in
        /// documents created after version 112.
        /// </summary>
        private const int CARPET_EPSILON = 4 * 4;
        /// <summary>
        /// Not serialized; OnDeserializingMethod recreates it so GetTakeOffItems does not hand back
        /// null after loading.
        /// </summary>
        [NonSerialized]
        TakeOffItemCollection _materials;
        /// <summary>
        /// True while cuts are being rebuilt and after a run that stopped early; Execute clears it
        /// only on a complete run. GetStopPaint exposes it.
        /// </summary>
        bool _stopPainting;

        /// <summary>
        /// The document may be null here. Painting starts suspended, and the collections start
        /// empty so the accessors work before the first Execute.
        /// </summary>
        public CoverFloor(Document doc)
        {
            _materialGroups = new MaterialGroups();
            _pDoc = doc;
            if (_pDoc != null)
            {
                // Metric mode is captured now; later changes to the document's unit setting are
                // not seen by _isMetric (CreateRoomTotals re-reads it).
                _isMetric = _pDoc.GetIsMetric();
            }
            _stopPainting = true;
            _materials = new TakeOffItemCollection();
            _groupTotals = new Dictionary<string, Dictionary<string, double>>();
        }

        /// <summary>
        /// Runs before the serialized fields are restored. The NonSerialized collection would
        /// otherwise stay null after deserialization.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            // To prevent nulls in take offs
            _materials = new TakeOffItemCollection();
        }

        /// <summary>
        /// Replaces the contents of the owned collection. A null argument just empties it, so a
        /// following Execute produces no groups and deletes every existing material-group object.
        /// </summary>
        public void SetMaterialGroups(MaterialGroups pGroups)
        {
            if (pGroups == null)
            {
                _materialGroups.Clear();
                return;
            }
            _materialGroups.Clear();
            _materialGroups.AddRange(pGroups);
        }

        /// <summary>
        /// Rebuilds every group's cuts and the document objects that show them. It returns false
        /// without touching anything when the document is in manual flooring cuts mode. It also
        /// returns false part-way if a null group is found, leaving painting suspended and the
        /// earlier groups already recomputed.
        /// </summary>
        public bool Execute(bool forceShowManualCutsModifiedTip)
        {
            if (_pDoc.ManualFlooringCutsMode)
                return false;

            // The tip is shown or removed on every run, depending only on the caller's flag.
            if (forceShowManualCutsModifiedTip)
            {
                _pDoc.AddTip("MANUALLY_PLACED_CUTS_WERE_MODIFIED");
            }
            else
            {
                _pDoc.RemoveTip("MANUALLY_PLACED_CUTS_WERE_MODIFIED", true);
            }

            // Painting stays suspended until the whole rebuild has finished, so a paint never sees
            // half-built cut lists.
            _stopPainting = true;
            // Snapshot of the material-group objects now in the document. The second pass removes
            // the entries it reuses, and whatever is left is deleted at the end.
            var oldMats = new MaterialGroupSketchObjects(_pDoc.ChildrenOfType<MaterialGroupSketchObject>());
            // Keyed by index into _materialGroups, so each new group takes over the ID sets of at
            // most one old manual-mode group.
            var manualModifiedGroups = new Dictionary<int, MaterialGroup>();
            // must set these before redrawing
            foreach (MaterialGroupSketchObject oldObj in oldMats)
            {
                var oldGroup = oldObj.Group;
                // Only old groups with a material that were in manual-cut mode carry their mode
                // over; the rest are left for the second pass.
                if (oldGroup.MaterialItem != null && oldGroup.ManualFlooringCutsMode)
                {
                    for (var k = 0; k < _materialGroups.Count; k++)
                    {
                        // Groups with an empty Calc string can never match, because the match
                        // needs both Calc strings to contain "FLR_RPL".
                        if (string.IsNullOrEmpty(_materialGroups[k].MaterialItem.Calc)
                            || string.IsNullOrEmpty(oldGroup.MaterialItem.Calc))
                        {
                            continue;
                        }
                        // A match needs "FLR_RPL" in both Calc strings and
                        // MaterialGroup.CompareItems reporting equal items.
                        if (!(_materialGroups[k].MaterialItem.Calc.Contains("FLR_RPL") &&
                              oldGroup.MaterialItem.Calc.Contains("FLR_RPL") &&
                              MaterialGroup.CompareItems(oldGroup.MaterialItem, _materialGroups[k].MaterialItem, _pDoc) == 0))
                        {
                            continue;
                        }
                        // The manual flag is copied for every match, even to a new group already
                        // claimed by an earlier old group; only the ID sets below are limited to
                        // the first claim.
                        _materialGroups[k].ManualFlooringCutsMode = oldGroup.ManualFlooringCutsMode;
                        if (!manualModifiedGroups.ContainsKey(k))
                        {
                            manualModifiedGroups.Add(k, oldGroup);
                            // The old group's ID sets are replaced with SktIDs built from the new
                            // group's sets, and the search stops, so one old group feeds one new
                            // index.
                            oldGroup.FLR_RPL = new SktIDs(_materialGroups[k].FLR_RPL);
                            oldGroup.FLR_RPL_BS = new SktIDs(_materialGroups[k].FLR_RPL_BS);
                            break;
                        }
                    }
                }
            }

            // Take-offs and totals are per run. _groupTotals is rebuilt by CreateRoomTotals for
            // each sheet-goods group.
            _materials.Clear();
            _groupTotals.Clear();
            var nGroups = _materialGroups.Count;
            for (var k = 0; k < nGroups; k++)
            {
                var pMatGroup = _materialGroups[k];
                // A null entry stops the whole run with false; groups before it have already had
                // their cuts computed.
                if (pMatGroup == null)
                {
                    return false;
                }
                // A group with no ItemDef fails the null-conditional test and is treated as sheet
                // goods.
                if (pMatGroup.MaterialItem.ItemDef?.IsNonSheetMaterial() == true)
                {
                    CalculateHardSurfaces(pMatGroup);
                }
                else
                {
                    CalculateSheetGoods(pMatGroup);
                }
            }

            // Collate runs once after every group is processed, before labels are placed.
            _materials.Collate();
            // Labels are numbered only after all Roll and Fill cuts exist, because numbering runs
            // through both lists.
            SetMaterialLabels();

            // Second pass: every new group whose Calc contains "FLR_RPL" gets a document object,
            // reusing a matching old object where one exists.
            for (var k = 0; k < _materialGroups.Count; k++)
            {
                var found = false;
                var pMatGroup = _materialGroups[k];
                var pMaterialDef = pMatGroup.MaterialItem;
                if (pMaterialDef == null)
                {
                    continue;
                }
                // Linear search of the remaining old objects. The match rule is the same as in the
                // first pass.
                for (var l = 0; l < oldMats.Count; l++)
                {
                    var pObj = oldMats[l];
                    var pMaterialObjDef = pObj.Group.MaterialItem;
                    if (pMaterialObjDef == null)
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(pMaterialDef.Calc) || string.IsNullOrEmpty(pMaterialObjDef.Calc))
                    {
                        continue;
                    }
                    if (!(pMaterialDef.Calc.Contains("FLR_RPL")
                          && pMaterialObjDef.Calc.Contains("FLR_RPL")
                          && MaterialGroup.CompareItems(pMaterialDef, pMaterialObjDef, _pDoc) == 0))
                    {
                        continue;
                    }
                    found = true;
                    pMatGroup.CreatbrimeRelObject(_pDoc, pObj);
                    // Removing the reused object keeps it out of the final delete loop and stops
                    // it being matched again; the break follows at once, so the shifted indices
                    // are never read.
                    oldMats.RemoveAt(l);
                    break;
                }
                // No old object matched, so a fresh object is created, again only for "FLR_RPL"
                // materials.
                if (!found && !string.IsNullOrEmpty(pMaterialDef.Calc) && pMaterialDef.Calc.Contains("FLR_RPL"))
                {
                    pMatGroup.CreatbrimeRelObject(_pDoc);
                }
            }
            // Old objects that no new group claimed are removed from the document.
            for (var k = 0; k < oldMats.Count; k++)
            {
                _pDoc.DeleteChild(oldMats[k]);
            }
            // Only a complete run re-enables painting and marks the document modified.
            _stopPainting = false;
            _pDoc.SetModified(true);
            return true;
        }

        /// <summary>
        /// Hard-surface path: each room in the group's hard-surface adjacent groups gets exactly
        /// one whole-room cut. IDs that do not resolve to a Room are skipped.
        /// </summary>
        private static void CalculateHardSurfaces(MaterialGroup pMatGroup)
        {
            var pAdjacentGroups = pMatGroup.ProduceHardSurfaceAdjacentGroups();
            var nAGroups = pAdjacentGroups.Count;
            for (var g = 0; g < nAGroups; g++)
            {
                var pAGroup = pAdjacentGroups[g];
                var pGroups = pAGroup.Groups();
                var nGroups = pGroups.Count;

                for (var j = 0; j < nGroups; j++)
                {
                    var pgs = pGroups[j];
                    var pRoom = pMatGroup.GetFromID<Room>(pgs._id);
                    if (pRoom == null)
                    {
                        continue;
                    }
                    CalculateHardSurfaces(pMatGroup, pRoom);
                }
            }
        }

        /// <summary>
        /// Produce a single <see cref="CoveringCut"/> for each <see cref="Room"/>
        /// </summary>
        private static void CalculateHardSurfaces(MaterialGroup pMatGroup, Room pRoom)
        {
            var pIRoomPoly = new AreaPolygon();
            pIRoomPoly.SetInRoomPolyFromRoom(pRoom);
            var variableName = pRoom.IsA(TypeID.Sector) ? "SF" : "F";
            double area;
            pRoom.GetVariable(variableName, out area, null, false);
            // The same in-room polygon is used as both the room shape and the roll shape, with no
            // rotation or offset. The cut goes straight into the real Roll list, so the roll, fill
            // and scrap steps never see it.
            var cut = new CoveringCut();
            cut.SetOnRollPoly(pIRoomPoly.PolyInRoom());
            cut.SetInRoomPoly(pIRoomPoly.PolyInRoom());
            cut.SetRoomID(pRoom.ID);
            pMatGroup.AddCut(cut, CoveringCut.CutType.Roll);
        }

        /// <summary>
        /// Sheet-goods path. Each room is laid out from its own start point, then the needed cuts
        /// are cut from the roll and totals are summed. Groups() and StartPoints() are read in
        /// parallel by index, so they must have the same count.
        /// </summary>
        private bool CalculateSheetGoods(MaterialGroup pMatGroup)
        {
            var pAdjacentGroups = pMatGroup.ProduceAdjacentGroups();
            var nAGroups = pAdjacentGroups.Count;
            for (var g = 0; g < nAGroups; g++)
            {
                var pAGroup = pAdjacentGroups[g];
                var groups = pAGroup.Groups();
                var pSPOints = pAGroup.StartPoints();
                var nGroups = groups.Count;

                for (var j = 0; j < nGroups; j++)
                {
                    var pgs = groups[j];
                    var pSPoint = pSPOints[j];
                    // StartPoint is set per room before the room is laid out. After the loop it
                    // holds the last room's start point, and CreateRollCuts and CreateFillCuts use
                    // that for every cut's RollDirection.
                    pMatGroup.StartPoint = pSPoint;
                    if (!Execute(pgs, pMatGroup))
                    {
                        // A failed room ends this group before any real cuts or totals are
                        // produced.
                        return false;
                    }
                }
            }
            // Roll cuts go first so that CreateFillCuts can place fill pieces into the scrap they
            // leave.
            CreateRollCuts(pMatGroup);

            CreateFillCuts(pMatGroup);
            CreateRoomTotals(pAdjacentGroups, pMatGroup);
            return true;
        }

        /// <summary>
        /// Numbers the cuts of each group from 0: Roll cuts first, then Fill cuts continuing the
        /// count. For example, 3 roll and 2 fill cuts get labels 0–2 and 3–4. Scrap and Hole cuts
        /// get no label.
        /// </summary>
        private void SetMaterialLabels()
        {
            var nGroups = _materialGroups.Count;
            for (var i = 0; i < nGroups; i++)
            {
                var pMatGroup = _materialGroups[i];
                var labelID = 0;
                var fLabelPos = new FindLabelPosition();
                {
                    var numCuts = pMatGroup.GetNumCuts(CoveringCut.CutType.Roll);
                    for (var j = 0; j < numCuts; j++)
                    {
                        var pCut = pMatGroup.GetCut(j, CoveringCut.CutType.Roll);
                        var pInRoom = new Polygon(pCut.PolyInRoom());
                        var pOnRoll = new Polygon(pCut.PolyOnRoll());
                        pCut.SetLabelID(labelID);
                        // A label point is found for both the room shape and the roll shape, using
                        // the same 0.5 parameter.
                        var ptRoom = fLabelPos.Find(pInRoom, 0.5);
                        var ptRoll = fLabelPos.Find(pOnRoll, 0.5);
                        pCut.SetRoomCenterPoint(ptRoom);
                        pCut.SetRollCenterPoint(ptRoll);
                        labelID++;
                    }
                }
                {
                    var numCuts = pMatGroup.GetNumCuts(CoveringCut.CutType.Fill);
                    for (var j = 0; j < numCuts; j++)
                    {
                        var pCut = pMatGroup.GetCut(j, CoveringCut.CutType.Fill);
                        var pInRoom = new Polygon(pCut.PolyInRoom());
                        var pOnRoll = new Polygon(pCut.PolyOnRoll());
                        pCut.SetLabelID(labelID);
                        var ptRoom = fLabelPos.Find(pInRoom, 0.5);
                        var ptRoll = fLabelPos.Find(pOnRoll, 0.5);
                        pCut.SetRoomCenterPoint(ptRoom);
                        pCut.SetRollCenterPoint(ptRoll);
                        labelID++;
                    }
                }
            }
        }

        /// <summary>
        /// Lays out one room or staircase. It works out which stair sections apply, cleans the room
        /// outline, finds the starting line and then produces needed cuts. Every path in the shown
        /// code returns true.
        /// </summary>
        private bool Execute(GroupStruct pGroup, MaterialGroup pMatGroup)
        {
            var pPoint = pMatGroup.StartPoint;
            var pFloorPtr = pMatGroup.GetFromID<Room>(pGroup._id);
            var type = StairSections.NONE;
            // For a staircase, membership in FLR_RPL_BS adds Landing and membership in FLR_RPL
            // adds Stairs. A staircase in neither set stays NONE and is laid out like an ordinary
            // room.
            if (pFloorPtr.IsA(TypeID.Staircase))
            {
                if (pMatGroup.FLR_RPL_BS.Contains(pFloorPtr.ID))
                {
                    type |= StairSections.Landing;
                }
                if (pMatGroup.FLR_RPL.Contains(pFloorPtr.ID))
                {
                    type |= StairSections.Stairs;
                }
            }
            var roomName = pFloorPtr.Code;
            var pFloorPoly = new AreaPolygon();
            var filterPoly = new Polygon(pGroup._wOpeningsPoly);
            // Tails are trimmed with the fixed tolerance 16129. If fewer than three points remain
            // there is no area to cover, and the room counts as done.
            filterPoly.TrimTails(16129d, true);
            if (filterPoly.Count < 3)
            {
                return true;
            }
            pFloorPoly.SetInRoomPoly(filterPoly);
            pFloorPoly.SetRoomID(pGroup._id);
            // Checked again after SetInRoomPoly, whose result is what the strip slicing actually
            // uses.
            if (pFloorPoly.PolyInRoom().Count < 3)
            {
                return true;
            }
            // The lay angle comes from the start point's vector. Every later rotation into lay
            // orientation is by the negative of this angle.
            pFloorPoly.SetAngle(pPoint.Vec.Angle);
            var ptStartingLinesRoom = CreateStartingLine(
                out var numPossibleCuts,
                pPoint,
                pFloorPoly,
                pMatGroup);
            // NONE gives ordinary strip layout. Stairs adds tread pieces, Landing adds strip
            // layout, and a staircase with both flags gets both.
            switch (type)
            {
                // No Stairs
                case StairSections.NONE:
                    CreatePossibleCuts(
                        ptStartingLinesRoom,
                        numPossibleCuts,
                        roomName,
                        pFloorPoly,
                        pMatGroup);
                    break;
                default:
                    {
                        if ((type & StairSections.Stairs) > 0)
                        {
                            AddStairs(pFloorPoly, roomName, pMatGroup);
                        }
                        // Bottom Landing
                        if ((type & StairSections.Landing) > 0)
                        {
                            CreatePossibleCuts(
                                ptStartingLinesRoom,
                                numPossibleCuts,
                                roomName,
                                pFloorPoly,
                                pMatGroup);
                        }
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// Turns each carpet polygon of a staircase into a Fill needed cut. The polygon's bounding
        /// box, enlarged by the stair overcut, is the piece on the roll, and the polygon itself is
        /// the piece in the room. It returns quietly when the polygon, the group or the staircase
        /// is missing.
        /// </summary>
        private void AddStairs(AreaPolygon ppFloorPoly, string roomName, MaterialGroup pMatGroup)
        {
            if (ppFloorPoly is null || pMatGroup is null)
            {
                return;
            }
            var id = ppFloorPoly.RoomID();
            var pStair = pMatGroup.GetFromID<Staircase>(id);
            if (pStair == null)
            {
                return;
            }
            // Angled treads are selected when the material's "StepStyle" sketch option is exactly
            // "2".
            var angledTread = pMatGroup.MaterialItem.GetSketchOption("StepStyle") == "2";
            var contCutsEnabled = pStair.ContinuousCutsEnabled;
            var polys = new Polygons();
            // The list is passed only when continuous cuts are enabled; otherwise null is passed
            // to GetCarpetPolys.
            var depthsOrWidths = pStair.ContinuousCutsEnabled ? new List<int>() : null;
            pStair.GetCarpetPolys(polys, angledTread, depthsOrWidths);
            var materialWidth = pMatGroup.GetMaterialWidth();
            for (var i = 0; i < polys.Count; i++)
            {
                var island = polys[i];
                var boundingCube = island.GetBoundingCube();
                AddStairOvercut(ref boundingCube, pStair.AngledTreads, pStair.StairOvercut);
                var pBox = GetCarpetBoundingSquareXY(in boundingCube);
                var treadDepth = boundingCube.DeltaY;
                var treadWidth = boundingCube.DeltaX;
                // The tread turns to -90 only when its depth is more than the material width and
                // either continuous cuts are on or it is deeper than wide. For example, with width
                // 144: depth 150 and tread width 120 gives -90; depth 150 and tread width 200
                // without continuous cuts stays 0.
                double treadAngle = 0;

                // Large width size, minimal depth
                if (treadDepth > materialWidth)
                {
                    // Continuous pieces CAN ONLY RUN HORIZONTALLY
                    if (contCutsEnabled || treadDepth > treadWidth)
                    {
                        treadAngle = -90;
                    }
                }

                var cut = CreateStairCut(
                    pBox,
                    island,
                    ppFloorPoly.RoomID(),
                    treadAngle,
                    roomName,
                    pMatGroup);
                if (cut != null)
                {
                    cut.SetIsStairPiece(true);
                    // Pieces from a staircase with no risers are flagged as landing pieces and
                    // keep that flag when cut from the roll.
                    cut.LandingPiece = pStair.RiserCount == 0;
                    pMatGroup.AddNeededCut(cut, CoveringCut.CutType.Fill);
                }
            }
        }

        /// <summary>
        /// Returns the box's XY rectangle, built from a local copy of the cube, as the stair
        /// piece's shape on the roll.
        /// </summary>
        private static Polygon GetCarpetBoundingSquareXY(in BoundingCube bc)
        {
            var cube = bc;
            return cube.GetPolygonXY(0);
        }

        /// <summary>
        /// Adds half the overcut on each side. The left and right edges always grow; the top and
        /// bottom grow only for angled treads. For example, an overcut of 2 on X 0..36 gives
        /// -1..37. An overcut of 0 leaves the box unchanged.
        /// </summary>
        private static void AddStairOvercut(ref BoundingCube bc, bool angledTreads, double stairOvercut)
        {
            if (stairOvercut == 0)
            {
                return;
            }
            var overCut = stairOvercut * 0.5;
            var widthOvercut = angledTreads ? overCut : 0;
            var hiY = bc.Hi.Y + widthOvercut;
            var hiX = bc.Hi.X + overCut;
            var loY = bc.Lo.Y - widthOvercut;
            var loX = bc.Lo.X - overCut;
            var newLoPt = new PointD(loX, loY, bc.Lo.Z);
            var newHiPt = new PointD(hiX, hiY, bc.Hi.Z);
            bc = new BoundingCube(newLoPt, newHiPt);
        }

        /************************************************************************/
        /*                                                                      */
        /*	Find all the ways to cut the material.                              */
        /*                                                                      */
        /************************************************************************/
        private void CreatePossibleCuts(
            LineSeg pLine,
            int numPossibleCuts,
            string roomName,
            AreaPolygon pFloorPoly,
            MaterialGroup pMatGroup)
        {
            // Slices the room into parallel bands, starting at the starting line and stepping
            // perpendicular to it. Each iteration splits the room with the current line, moves the
            // line one step and splits that part again, so the pieces between two consecutive
            // lines become needed cuts. A band goes to the Roll list if it is taller than half the
            // material width in lay orientation, and to the Fill list otherwise.
            var id = pFloorPoly.RoomID();
            var roomArea = pMatGroup.GetFromID<Room>(id);
            var seamOverCutForRoom = roomArea.FloorSeamOvercut;
            var forward = true;
            // Glue-down material in documents created at version 121 or later gets no seam overlap
            // between bands.
            if (_pDoc.CreatedVersion >= 121 && pMatGroup.MaterialItem.ItemDef?.FlooringType == FlooringType.GlueDown)
            {
                forward = false;
            }
            // The step is the line direction turned by -90° and scaled. For example, with width
            // 144 and seam overcut 3: several forward bands step 141, while a single band or
            // glue-down steps 144.
            var pPoint = pLine.GetVector().RotateXYMinus90();
            var bMultipleCuts = numPossibleCuts > 1;
            if (bMultipleCuts & forward)
            {
                pPoint *= pMatGroup.GetMaterialWidth() - seamOverCutForRoom;
            }
            else
            {
                pPoint *= pMatGroup.GetMaterialWidth();
            }
            var polys = new Polygons();
            var AandB = new Polygons();
            var AminB = new Polygons();
            var tempLine = pLine;

            for (var i = 0; i < numPossibleCuts; i++)
            {
                var b = pFloorPoly.PolyInRoom().LineIntersectXY(tempLine, AminB, AandB);
                AminB.Clear();
                for (var j = 0; j < AandB.Count; j++)
                {
                    AandB[j].SetZs(0);
                }
                while (RemoveDupPolys(AandB)) ;
                if (!b)
                {
                    // If the first line misses the room entirely, the whole room becomes the first
                    // part. Later misses contribute nothing.
                    if (i == 0)
                    {
                        AandB.Add(new Polygon(pFloorPoly.PolyInRoom()));
                    }
                }
                tempLine = tempLine.Translate(pPoint);
                var nPolys = AandB.Count;
                for (var j = 0; j < nPolys; j++)
                {
                    var pPoly = AandB[j];
                    b = pPoly.LineIntersectXY(tempLine, polys, AminB);
                    for (var l = 0; l < polys.Count; l++)
                    {
                        polys[l].SetZs(0);
                    }
                    while (RemoveDupPolys(polys)) ;
                    var boundsAreOk = true;
                    // Each piece is rotated into lay orientation. One piece taller than half the
                    // material width makes the whole set Roll cuts; otherwise they are Fill. For
                    // example, with width 144 the limit is 72, so a piece 80 high forces Roll.
                    for (var k = 0; k < polys.Count; k++)
                    {
                        var pClone = new Polygon(polys[k]);
                        pClone.RotateXY(Angle.ToTurnDegrees(-pFloorPoly.Angle()));
                        var box = pClone.GetBoundingCube();
                        if (!(box.DeltaY > pMatGroup.GetHalfMaterialWidth()))
                        {
                            continue;
                        }
                        boundsAreOk = false;
                        break;
                    }
                    // The moved line misses the part, so the part itself is one band and is
                    // classed Roll or Fill by the same half-width test.
                    if (!b)
                    {
                        // First piece
                        var pClone = new Polygon(pPoly);
                        pClone.RotateXY(Angle.ToTurnDegrees(-pFloorPoly.Angle()));
                        if ((pClone.GetBoundingCube().DeltaY).DoubleGT(pMatGroup.GetHalfMaterialWidth()))
                        {
                            var vec0 = PointD.Origin;
                            // With isRoom true, CreateCut rotates the roll copy into lay
                            // orientation, while the room copy stays in room coordinates.
                            var pCut = CreateCut(
                                pPoly,
                                pFloorPoly.RoomID(),
                                pFloorPoly.Angle(),
                                vec0,
                                roomName,
                                true,
                                pFloorPoly.Angle(),
                                pMatGroup);
                            if (bMultipleCuts)
                            {
                                pCut.SetMultipleRoomCuts(true);
                            }
                            pMatGroup.AddNeededCut(pCut, CoveringCut.CutType.Roll);
                        }
                        else
                        {
                            var vec0 = PointD.Origin;
                            var pCut = CreateCut(
                                pPoly,
                                pFloorPoly.RoomID(),
                                pFloorPoly.Angle(),
                                vec0,
                                roomName,
                                true,
                                pFloorPoly.Angle(),
                                pMatGroup);
                            if (bMultipleCuts)
                            {
                                pCut.SetMultipleRoomCuts(true);
                            }
                            pMatGroup.AddNeededCut(pCut, CoveringCut.CutType.Fill);
                        }
                    }
                    else
                    {
                        if (boundsAreOk)
                        {
                            AddPossibleCuts(pFloorPoly, CoveringCut.CutType.Fill, false, polys, roomName,
                                bMultipleCuts, pMatGroup);
                        }
                        else
                        {
                            AddPossibleCuts(pFloorPoly, CoveringCut.CutType.Roll, false, polys, roomName,
                                bMultipleCuts, pMatGroup);
                        }
                    }
                    // The scratch lists are reused for every part and iteration, so they are
                    // emptied here.
                    AminB.Clear();
                    polys.Clear();
                }
                AandB.Clear();
            }
        }

        /// <summary>
        /// Removes at most one later polygon that the code takes as a duplicate of an earlier one,
        /// and returns true when it removed something. A later polygon with a different point count
        /// ends the scan for the current polygon. A later polygon whose winding differs is reversed
        /// in place before the vertex comparison.
        /// </summary>
        private static bool RemoveDupPolys(Polygons polys)
        {
            var gotEm = false;
            for (var m = 0; m < polys.Count; m++)
            {
                var pSPoly = polys[m];
                var isCW = pSPoly.IsCWXY();
                for (var t = m + 1; t < polys.Count; t++)
                {
                    var pPoly = polys[t];
                    if (pSPoly.Count != pPoly.Count)
                    {
                        break;
                    }
                    if (isCW != pPoly.IsCWXY())
                    {
                        pPoly.Reverse();
                    }
                    var pPt = pSPoly.P0;
                    for (var u = 0; u < pPoly.Count; u++)
                    {
                        var pTPt = pPoly[u];
                        if (pPt != pTPt)
                        {
                            continue;
                        }
                        pTPt = pPoly.CircGetPoint(u + 1);
                        for (var p = 1; p < pSPoly.Count; p++)
                        {
                            pPt = pSPoly[p];
                            if (pPt != pTPt)
                            {
                                break;
                            }
                        }
                        polys.RemoveAt(t);
                        gotEm = true;
                        break;
                    }
                }
            }
            return gotEm;
        }

        /// <summary>
        /// Stamps every needed Roll cut with the group's roll direction, sorts them, then cuts them
        /// from the roll in that order. The sort decides where each piece lands along the roll,
        /// because every cut advances the roll X.
        /// </summary>
        private void CreateRollCuts(MaterialGroup pMatGroup)
        {
            var index = pMatGroup.GetNumNeededCuts(CoveringCut.CutType.Roll);
            for (var i = 0; i < index; i++)
            {
                pMatGroup.GetNeededCut(i, CoveringCut.CutType.Roll).RollDirection = pMatGroup.StartPoint.Vec;
            }
            if (pMatGroup.SortLargest)
            {
                pMatGroup.SortNeededCuts(LargestComparePolys, CoveringCut.CutType.Roll);
            }
            else
            {
                pMatGroup.SortNeededCuts(LongestComparePolys, CoveringCut.CutType.Roll);
            }
            for (var i = 0; i < index; i++)
            {
                var pNCut = pMatGroup.GetNeededCut(i, CoveringCut.CutType.Roll);
                CutFromRoll(pNCut, pMatGroup);
            }
        }

        /// <summary>
        /// Sorts larger in-room area first by returning area2 − area1, clamped to the int range and
        /// truncated. Areas that differ by less than 1 compare equal: 100.4 against 100.9 gives 0,
        /// and 50 against 80 gives 30, so the second cut sorts first. A NaN area on the first cut
        /// returns int.MinValue and puts it first.
        /// </summary>
        private static int LargestComparePolys(CoveringCut p1, CoveringCut p2)
        {
            var one = p1.PolyInRoom();
            var two = p2.PolyInRoom();
            var area1 = one.AreaXY();
            var area2 = two.AreaXY();
            if (double.IsNaN(area1))
            {
                return int.MinValue;
            }
            if (double.IsNaN(area2))
            {
                return int.MaxValue;
            }
            var answer = area2 - area1;
            if (answer < int.MinValue)
            {
                return int.MinValue;
            }
            if (answer > int.MaxValue)
            {
                return int.MaxValue;
            }
            return (int)answer;
        }

        /// <summary>
        /// Sorts longer extent along each cut's roll direction first, truncated to int. For
        /// example, lengths 120.7 and 130.2 give 9, and the second cut sorts first.
        /// </summary>
        private static int LongestComparePolys(CoveringCut p1, CoveringCut p2)
        {
            var one = p1.PolyInRoom();
            var two = p2.PolyInRoom();
            var vec1 = p1.RollDirection;
            var vec2 = p2.RollDirection;
            var l1 = one.GetExtentAlongVector(vec1);
            var l2 = two.GetExtentAlongVector(vec2);
            double answer = (int)(l2 - l1);
            return (int)answer;
        }

        /************************************************************************/
        /*                                                                      */
        /*	Using the un-placed rectangles, calculate the fill cuts.            */
        /*                                                                      */
        /************************************************************************/
        private void CreateFillCuts(MaterialGroup pMatGroup)
        {
            // Sorts the needed Fill cuts, retires scrap too small for any of them, and then places
            // each one. A cut goes into scrap when its room allows scrap or it is a stair piece;
            // otherwise it is cut from the roll, in several strips when it is narrow enough.
            var big = new Polygon();
            var index = pMatGroup.GetNumNeededCuts(CoveringCut.CutType.Fill);
            for (var i = 0; i < index; i++)
            {
                pMatGroup.GetNeededCut(i, CoveringCut.CutType.Fill).RollDirection = pMatGroup.StartPoint.Vec;
            }
            if (pMatGroup.SortLargest)
            {
                pMatGroup.SortNeededCuts(LargestComparePolys, CoveringCut.CutType.Fill);
            }
            else
            {
                pMatGroup.SortNeededCuts(LongestComparePolys, CoveringCut.CutType.Fill);
            }
            // The count is read again after sorting; when there are no fill cuts, nothing further
            // is done.
            index = pMatGroup.GetNumNeededCuts(CoveringCut.CutType.Fill);
            if (index == 0)
            {
                return;
            }
            // After sorting, the last entry is the smallest needed cut by the chosen order. Scrap
            // with less area than it can never be used and is marked unusable.
            var pSmallNeeded = pMatGroup.GetNeededCut(index - 1, CoveringCut.CutType.Fill);
            var nRects = pMatGroup.GetNumCuts(CoveringCut.CutType.Scrap);
            if (pSmallNeeded != null)
            {
                for (var i = 0; i < nRects; i++)
                {
                    var pCut = pMatGroup.GetCut(i, CoveringCut.CutType.Scrap);
                    if (pCut.Area() < pSmallNeeded.Area())
                    {
                        pCut.SetIsUsable(false);
                    }
                }
            }

            for (var i = 0; i < index; i++)
            {
                var pNCut = pMatGroup.GetNeededCut(i, CoveringCut.CutType.Fill);
                big.Set(pNCut.PolyInRoom());
                big.RotateXY(Angle.ToTurnDegrees(-pNCut.Angle()));
                // In documents created after version 112, near-duplicate points are merged. A cut
                // that collapses below three points is removed, and both the index and the count
                // are stepped back so the next cut is not skipped.
                if (_pDoc.CreatedVersion > 112)
                {
                    big.RemoveDuplicatePointsXY(CARPET_EPSILON);
                    if (big.Count < 3)
                    {
                        pMatGroup.RemoveNeededCut(i, CoveringCut.CutType.Fill);
                        i--;
                        index--;
                        continue;
                    }
                }
                var pBC = big.GetBoundingCube();
                var pWidth = pBC.DeltaY;
                var pLength = pBC.DeltaX;
                var pRoomID = pNCut.RoomID();
                // CheckScrap is called only when the room allows scrap or the cut is a stair
                // piece. When it places the cut, nothing is taken from the roll.
                if ((pMatGroup.GetFromID<Room>(pRoomID).FloorUseScrap || pNCut.IsStairPiece()) && CheckScrap(pNCut, pMatGroup))
                {
                    continue;
                }
                if (pWidth.LE(pMatGroup.GetHalfMaterialWidth()))
                {
                    var id = pNCut.RoomID();
                    var roomPtr = pMatGroup.GetFromID<Room>(id);
                    var minFill = roomPtr.FloorMinFillCut;
                    var seamOvercut = roomPtr.FloorSeamOvercut;
                    // The number of strips is how many times width plus seam overcut plus pattern
                    // width fits across the roll, limited by the minimum fill length. For example,
                    // with roll 144, piece width 30, seam 3 and pattern 0: 144/33 gives 4; with
                    // length 100 and minimum fill 36, 100/4 = 25 is below 36, so the count becomes
                    // 100/36, which is 2.
                    var numCuts = (int)(pMatGroup.GetMaterialWidth() / (pWidth + seamOvercut + pMatGroup.GetPatternWidth()));
                    if (numCuts > 1)
                    {
                        if (pLength / numCuts < minFill)
                        {
                            numCuts = (int)(pLength / minFill);
                        }
                    }
                    // The strip count is at least 1, exactly 1 for stair pieces, and no more than
                    // the room's maximum number of fill pieces, which also cannot push it below 1.
                    if (numCuts < 1)
                    {
                        numCuts = 1;
                    }
                    if (pNCut.IsStairPiece())
                    {
                        numCuts = 1;
                    }
                    if (roomPtr.FloorMaxFillPieces < numCuts)
                    {
                        numCuts = roomPtr.FloorMaxFillPieces;
                        if (numCuts < 1)
                        {
                            numCuts = 1;
                        }
                    }
                    CutFromRoll(pNCut, numCuts, pMatGroup);
                }
                else
                {
                    // Pieces wider than half the material are cut as a single strip.
                    CutFromRoll(pNCut, 1, pMatGroup);
                }
            }
        }

        /************************************************************************/
        /*                                                                      */
        /*	Find the scrap and place needed pieces in these rectangles.         */
        /*	Return true if applicable.                                          */
        /*                                                                      */
        /************************************************************************/
        private bool CheckScrap(CoveringCut pCut, MaterialGroup pMatGroup)
        {
            // The number of slices a needed piece may be split into is the material width divided
            // by minimum fill plus seam plus pattern width. A zero divisor is replaced by 1. The
            // count is capped by the room's maximum number of fill pieces, which can bring it to
            // 0, and is forced to 1 for stair pieces.
            var id = pCut.RoomID();
            var pRoom = pMatGroup.GetFromID<Room>(id);
            var pMinFill = pRoom.FloorMinFillCut;
            var pSeamOverCut = pRoom.FloorSeamOvercut;
            var temp = pMinFill + pSeamOverCut + pMatGroup.GetPatternWidth();
            if (temp.EQ0())
            {
                temp = 1;
            }
            var numCuts = (int)(pMatGroup.GetMaterialWidth() / temp);
            if (pRoom.FloorMaxFillPieces < numCuts)
            {
                numCuts = pRoom.FloorMaxFillPieces;
            }
            if (pCut.IsStairPiece())
            {
                numCuts = 1;
            }
            // The reference is the last needed Fill cut; without one, only the version-gated
            // search further down is tried.
            var numNeeded = pMatGroup.GetNumNeededCuts(CoveringCut.CutType.Fill);
            CoveringCut pSmallNeeded = null;
            if (numNeeded > 0)
            {
                pSmallNeeded = pMatGroup.GetNeededCut(numNeeded - 1, CoveringCut.CutType.Fill);
            }
            var aandBs = new Polygons();
            var temporary = new Polygon();
            var vec0 = PointD.Origin;

            // Merges adjacent scrap pieces before searching. A pair whose union is one polygon
            // with no extra parts, and whose area equals the sum of the two within the smaller of
            // 1% and 16129, is replaced by a merged scrap cut. Tested pairs are stored as i·10000
            // + j, which stays unique while there are fewer than 10000 scrap pieces.
            var ISpy0 = new HashSet<int>();
            for (var i = 0; i < pMatGroup.GetNumCuts(CoveringCut.CutType.Scrap); i++)
            {
                var pCurr = pMatGroup.GetCut(i, CoveringCut.CutType.Scrap).PolyOnRoll();
                var curr = pCurr.AreaXY();
                for (var j = i + 1; j < pMatGroup.GetNumCuts(CoveringCut.CutType.Scrap); j++)
                {
                    var ISpy = i * 10000 + j;
                    if (ISpy0.Contains(ISpy))
                    {
                        continue;
                    }
                    var pOther = pMatGroup.GetCut(j, CoveringCut.CutType.Scrap).PolyOnRoll();
                    aandBs.Clear();
                    if (pCurr.UnionXY(pOther, temporary, aandBs, 1e-06) && aandBs.Count == 0)
                    {
                        var other = pOther.AreaXY();
                        var pOneTwo = curr + other;
                        var out1 = temporary.AreaXY();
                        var tolerance = Math.Min(pOneTwo * 0.01, 16129d);
                        if (pOneTwo.EQ(out1, tolerance))
                        {
                            // The higher index is removed first, so index i still points at the
                            // intended piece.
                            pMatGroup.RemoveCut(j, CoveringCut.CutType.Scrap);
                            pMatGroup.RemoveCut(i, CoveringCut.CutType.Scrap);
                            var mergedCut = CreateCut(
                                temporary,
                                pCut.RoomID(),
                                0,
                                vec0,
                                pCut.GetAssociatedRoom(),
                                false,
                                pCut.Angle(),
                                pMatGroup);
                            pMatGroup.AddCut(mergedCut, CoveringCut.CutType.Scrap);
                            var ISpies = new HashSet<int>();
                            // Pairs that involve the merged pieces are dropped, and the others are
                            // renumbered for the two removals: indices between i and j drop by 1
                            // and indices above j drop by 2. For example, after merging 2 and 5,
                            // the stored pair (3,7) becomes (2,5).
                            foreach (var dupIndx in ISpy0)
                            {
                                var indxli = dupIndx / 10000;
                                var indxri = dupIndx - indxli * 10000;
                                if (indxli == i || indxli == j || indxri == i || indxri == j)
                                {
                                    continue;
                                }
                                if (indxli > i && indxli < j)
                                {
                                    --indxli;
                                }
                                else if (indxli > j)
                                {
                                    indxli -= 2;
                                }
                                if (indxri > i && indxri < j)
                                {
                                    --indxri;
                                }
                                else if (indxri > j)
                                {
                                    indxri -= 2;
                                }
                                ISpies.Add(indxli * 10000 + indxri);
                            }
                            ISpy0 = ISpies;
                            // The scan restarts at index 0 after the loop's increment, because the
                            // merged piece may combine with pieces already passed over.
                            i = -1; // start from beginning after as this new found piece may fit better
                            break;
                        }
                    }
                    ISpy0.Add(ISpy);
                }
            }
            if (pSmallNeeded != null)
            {
                // Tries each usable scrap piece in turn. A piece with less area than the needed
                // cut is skipped, and it is also retired if it is smaller than the smallest needed
                // cut.
                for (var i = 0; i < pMatGroup.GetNumCuts(CoveringCut.CutType.Scrap); i++)
                {
                    var pmCut = pMatGroup.GetCut(i, CoveringCut.CutType.Scrap);
                    if (!pmCut.IsUsable())
                    {
                        continue;
                    }
                    var cutArea = pCut.Area();
                    var rectangleArea = pmCut.Area();
                    if (cutArea > rectangleArea)
                    {
                        if (rectangleArea < pSmallNeeded.Area())
                        {
                            pmCut.SetIsUsable(false);
                        }
                        continue;
                    }
                    // One whole piece is tried first, then two halves. For more than two slices, a
                    // dry run with the full count must succeed before the real attempts from 2 up
                    // to the count are made.
                    if (RecurseCuts(pCut, pmCut.PolyOnRoll(), 1, true, pMatGroup))
                    {
                        return true;
                    }
                    if (numCuts == 2)
                    {
                        if (RecurseCuts(pCut, pmCut.PolyOnRoll(), 2, true, pMatGroup))
                        {
                            return true;
                        }
                    }
                    else if (numCuts > 2)
                    {
                        if (RecurseCuts(pCut, pmCut.PolyOnRoll(), numCuts, false, pMatGroup))
                        {
                            for (var j = 2; j <= numCuts; j++)
                            {
                                if (RecurseCuts(pCut, pmCut.PolyOnRoll(), j, true, pMatGroup))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else if (_pDoc.CreatedVersion >= 119)
            {
                // With no needed Fill cuts, documents created at version 119 or later try every
                // scrap piece with 1 up to the slice count, without the usability or area filters.
                for (var i = 0; i < pMatGroup.GetNumCuts(CoveringCut.CutType.Scrap); i++)
                {
                    var pmCut = pMatGroup.GetCut(i, CoveringCut.CutType.Scrap);
                    for (var j = 1; j <= numCuts; j++)
                    {
                        if (RecurseCuts(pCut, pmCut.PolyOnRoll(), j, true, pMatGroup))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the needed cut into numPieces slices of equal length along X in lay orientation.
        /// It checks that every slice fits the scrap piece, using a copy of the scrap, and only
        /// when all fit and DoCuts is true does it cut them from the real scrap polygon.
        /// </summary>
        private bool RecurseCuts(
            CoveringCut pCut,
            Polygon scrapPiece,
            int numPieces,
            bool DoCuts,
            MaterialGroup pMatGroup)
        {
            var good = true;
            var roomPoly = new Polygon(pCut.PolyInRoom());
            roomPoly.RotateXY(Angle.ToTurnDegrees(-pCut.Angle()));
            var arScraps = new CoveringCuts();
            if (numPieces == 1)
            {
                var newCut = new CoveringCut();
                newCut.CopyFrom(pCut);
                arScraps.Add(newCut);
            }
            else
            {
                var pScrapBox = scrapPiece.GetBoundingCube();
                var pRoomBox = roomPoly.GetBoundingCube();
                // The slice length is the room box length divided by the piece count; a slice
                // longer than the scrap box fails at once. For example, a box 120 long in 3 pieces
                // gives slices 40 long.
                var pLength = pRoomBox.DeltaX / numPieces;
                if (pLength > pScrapBox.DeltaX)
                {
                    return false;
                }
                // The cutting line runs vertically and reaches 50 past the box at top and bottom,
                // so it crosses the whole polygon.
                var point = new PointD(pRoomBox.Lo.X, pRoomBox.Hi.Y + 50, 0.0);
                var pt2 = new PointD(pRoomBox.Lo.X, pRoomBox.Lo.Y - 50, 0.0);
                var pLine = new LineSeg(point, pt2);
                var vec0 = new PointD(pLength, 0, 0);
                var polys = new Polygons();
                polys.Add(new Polygon(roomPoly));
                pLine = pLine.Translate(vec0);
                var angle = Angle.DegToRad(pCut.Angle());
                var angleCos = Math.Cos(angle);
                var angleSin = Math.Sin(angle);
                // Works as a queue. The front polygon is split by the current line, the pieces on
                // one side become slices (rotated back to the room angle), and the remainder is
                // queued. The line moves one slice length only when the queue has emptied, before
                // the remainder is added.
                while (polys.Count > 0)
                {
                    var subPolysAandB = new Polygons();
                    var subPolysAminB = new Polygons();
                    var pPoly = polys[0];
                    var b = pPoly.LineIntersectXY(pLine, subPolysAminB, subPolysAandB);
                    if (!b)
                    {
                        var pNewCut = new CoveringCut();
                        pNewCut.CopyFrom(pCut);
                        pPoly.RotateXYCosSin(angleCos, angleSin);
                        pNewCut.PolyInRoom().Set(pPoly);
                        pNewCut.SetArea(pPoly.AreaXY());
                        arScraps.Add(pNewCut);
                    }
                    else
                    {
                        var nPolys = subPolysAandB.Count;
                        for (var i = 0; i < nPolys; i++)
                        {
                            var pNewCut = new CoveringCut();
                            pNewCut.CopyFrom(pCut);
                            var pTempPoly = subPolysAandB[i];
                            pTempPoly.RotateXYCosSin(angleCos, angleSin);
                            pNewCut.PolyInRoom().Set(pTempPoly);
                            pNewCut.SetArea(pPoly.AreaXY());
                            arScraps.Add(pNewCut);
                        }
                    }
                    polys.RemoveAt(0);
                    if (polys.Count == 0)
                    {
                        pLine = pLine.Translate(vec0);
                    }
                    var nSubLefts = subPolysAminB.Count;
                    for (var i = 0; i < nSubLefts; i++)
                    {
                        polys.Add(new Polygon(subPolysAminB[i]));
                    }
                }
            }

            // The scrap polygon is made clockwise in place, so the caller's polygon may come back
            // reversed.
            if (scrapPiece.IsCCWXY())
            {
                scrapPiece.Reverse();
            }
            // The dry run cuts from a copy, because CutFromPoly and DoCut change the polygon they
            // cut from even when not committing.
            var pRoomPoly = new Polygon(scrapPiece);
            var nCs = arScraps.Count;
            for (var i = 0; i < nCs; i++)
            {
                var pNewCut = arScraps[i];
                if (!CutFromPoly(pNewCut, pRoomPoly, false, pMatGroup))
                {
                    good = false;
                    break;
                }
            }
            // In the real pass, a slice that fails sets the result to false, but the remaining
            // slices are still attempted.
            if (good & DoCuts)
            {
                var nSs = arScraps.Count;
                for (var i = 0; i < nSs; i++)
                {
                    var pNewCut = arScraps[i];
                    if (!CutFromPoly(pNewCut, scrapPiece, true, pMatGroup))
                    {
                        good = false;
                    }
                }
            }
            return good;
        }

        /************************************************************************/
        /*                                                                      */
        /*	Returns true if the piece can be cut from pPolyToCutFrom.           */
        /*                                                                      */
        /************************************************************************/
        private bool CutFromPoly(
            CoveringCut pCut,
            Polygon pPolyToCutFrom,
            bool doCut,
            MaterialGroup pMatGroup)
        {
            // Checks whether a cut fits in pPolyToCutFrom and, with doCut, performs it through
            // DoCut. It builds the cut's shape in lay orientation, inflated by half the seam and
            // pattern allowances for non-stair pieces, then tries a box of that size against each
            // axis-aligned side of the source.
            if (pCut is null || pPolyToCutFrom is null)
            {
                return false;
            }
            var oriented = new Polygon(pCut.PolyInRoom());
            oriented.RotateXY(Angle.ToTurnDegrees(-pCut.Angle()));
            // Stair pieces use their roll shape, rotated the same way, and get no inflation.
            var rect = pCut.IsStairPiece() ?
                new Polygon(pCut.PolyOnRoll()) :
                new Polygon(oriented);
            if (pCut.IsStairPiece())
            {
                rect.RotateXY(Angle.ToTurnDegrees(-pCut.Angle()));
            }
            if (!pCut.IsStairPiece())
            {
                var seamOverCut = pCut.GetSeamOverCut();
                var patternLength = pMatGroup.GetPatternLength();
                var patternWidth = pMatGroup.GetPatternWidth();
                var carpetInflator = new CarpetPolygonInflate();
                carpetInflator.InflateOrthoXY(
                    rect,
                    (seamOverCut + patternLength) * 0.5,
                    (seamOverCut + patternWidth) * 0.5,
                    int.MaxValue,
                    int.MaxValue);
            }
            var polyBC = rect.GetBoundingCube();
            var polyWidth = polyBC.DeltaY;
            var polyLength = polyBC.DeltaX;
            var interiorArea = polyWidth * polyLength;
            var botoomTopoly = pPolyToCutFrom.GetBoundingCube();
            var bottomWidth = botoomTopoly.DeltaY;
            var bottomLength = botoomTopoly.DeltaX;
            // The quick size test applies only when the shape fills more than 60% of its box. For
            // example, a 40×30 box with area 1000 exceeds 720, so a source 35 long is rejected
            // because 35 is less than 40.
            if (rect.AreaXY().DoubleGT(interiorArea * 0.6))
            {
                if (bottomLength.LT(polyLength) || bottomWidth.LT(polyWidth) || (bottomLength * bottomWidth).LT(polyLength * polyWidth))
                {
                    return false;
                }
            }
            // Only sides parallel to the X or Y axis are used. A side running in the positive
            // direction grows the candidate box towards +X and +Y, and a side running in the
            // negative direction grows it towards −X and −Y.
            var xdir = new PointD(1, 0, 0);
            var ydir = new PointD(0, 1, 0);
            var nSides = pPolyToCutFrom.Count;
            for (var i = 0; i < nSides; i++)
            {
                var xory = 0.0;
                var yory = 0.0;
                var isHorVer = false;
                var dirVector = pPolyToCutFrom.GetSideVector(i);
                if (dirVector.IsEqualOrOpposite(xdir))
                {
                    isHorVer = true;
                    if (dirVector == xdir)
                    {
                        xory = polyLength;
                        yory = polyWidth;
                    }
                    else
                    {
                        xory = -polyLength;
                        yory = -polyWidth;
                    }
                }
                else if (dirVector.IsEqualOrOpposite(ydir))
                {
                    isHorVer = true;
                    if (dirVector == ydir)
                    {
                        xory = polyLength;
                        yory = polyWidth;
                    }
                    else
                    {
                        xory = -polyLength;
                        yory = -polyWidth;
                    }
                }
                if (!isHorVer)
                {
                    continue;
                }
                pPolyToCutFrom.GetSide(i, out var pt, out var p2);
                var p0 = pt;
                var p1 = new PointD(pt.X + xory, pt.Y, 0);
                var p3 = new PointD(pt.X + xory, pt.Y + yory, 0);
                var p4 = new PointD(pt.X, pt.Y + yory, 0);
                var rpolyA = new Polygon(
                p0,
                p1,
                p3,
                p4
                );
                var strip = rpolyA;
                // First placement: the box corner sits on the side's start point. It is accepted
                // only if the box lies inside the source and DoCut succeeds.
                if (!AreAnyPointsOutsideOfPoly(pPolyToCutFrom, strip) && DoCut(strip, rect, oriented, pCut, pPolyToCutFrom, doCut, pMatGroup))
                {
                    return true;
                }
                // Second placement: the box is moved so that its corner opposite the first X
                // offset lands on the side's end point.
                pt = new PointD(pt.X, pt.Y + yory, pt.Z);
                var v = p2 - pt;
                strip.Translate(v);
                if (!AreAnyPointsOutsideOfPoly(pPolyToCutFrom, strip) && DoCut(strip, rect, oriented, pCut, pPolyToCutFrom, doCut, pMatGroup))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true, meaning the shape is rejected, when either polygon is missing or empty,
        /// the shape's box is not inside the source box within 1e-06, its first vertex or any side
        /// midpoint is not inside the source, or any pair of sides reports an intersection whose
        /// inter value is 0.
        /// </summary>
        private bool AreAnyPointsOutsideOfPoly(Polygon polyToCutFrom, Polygon cut)
        {
            if (polyToCutFrom is null || Polygon.NullOrEmpty(cut))
            {
                return true;
            }
            var toBoundingCube = polyToCutFrom.GetBoundingCube();
            var floorBC = cut.GetBoundingCube();
            if (!BoundingCube.IsAInsideBXY(ref floorBC, ref toBoundingCube, 1e-06))
            {
                return true;
            }
            if (!polyToCutFrom.IsPtInsideInternal(cut.P0))
            {
                return true;
            }

            var fSides = cut.GetSides();
            var nFSides = cut.Count;
            for (var i = 0; i < nFSides; i++)
            {
                var fMidPt = cut.GetSideMidPoint(i);
                if (!polyToCutFrom.IsPtInsideInternal(fMidPt))
                {
                    return true;
                }
            }

            var nToSides = polyToCutFrom.Count;
            for (var i = 0; i < nToSides; i++)
            {
                var toSide = polyToCutFrom.GetSide(i);
                for (var j = 0; j < nFSides; j++)
                {
                    var fSide = fSides[j];
                    if (toSide.IntersectsXY(fSide, out var inter, out _, out _, 1e-06, true, true) && inter == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves pWorkingPoly and pRoomPoly so that the working box's top-left corner meets the
        /// top-left of pRect, then intersects pFromPoly with the working shape. If that fails it
        /// falls back to pRect, and both fall back to MultiTryIntersectPoly. Any rejection moves
        /// both polygons back; on success they stay moved.
        /// </summary>
        private bool DoCut(
            Polygon pRect,
            Polygon pWorkingPoly,
            Polygon pRoomPoly,
            CoveringCut pCut,
            Polygon pFromPoly,
            bool doCut,
            MaterialGroup pMatGroup)
        {
            var roomID = pCut.RoomID();
            var pRectBox = pRect.GetBoundingCube();
            var pFromPolyBox = pWorkingPoly.GetBoundingCube();
            var from = pFromPolyBox.TopLeftXY;
            var to = pRectBox.TopLeftXY;
            var fromTo = PointD.Vector(from, to);
            // The roll offset recorded for the new cut is the move less the cut's existing offset.
            var diff = fromTo - pCut.GetOffset();
            pRoomPoly.Translate(fromTo);
            pWorkingPoly.Translate(fromTo);
            // CREATE CUTS FROM SCRAP RECTANGLES
            var AandB = new Polygons();
            var AminB = new Polygons();
            var BminA = new Polygons();
            var area = pWorkingPoly.AreaXY();
            var b = pFromPoly.IntersectXY(pWorkingPoly, AminB, AandB, BminA);
            if (!b)
            {
                if (!MultiTryIntersectPoly(pFromPoly, pWorkingPoly, AminB, AandB, BminA))
                {
                    b = pFromPoly.IntersectXY(pRect, AminB, AandB, BminA);
                    if (!b)
                    {
                        if (!MultiTryIntersectPoly(pFromPoly, pRect, AminB, AandB, BminA))
                        {
                            var zeroFromTo = -fromTo;
                            pRoomPoly.Translate(zeroFromTo);
                            pWorkingPoly.Translate(zeroFromTo);
                            return false;
                        }
                        area = pRect.AreaXY();
                    }
                }
            }
            // The overlap must be exactly one polygon; zero or several overlaps give -1, which
            // always counts as too small. Its area is compared with the working area using the
            // smaller of 16129 and 1% of that area.
            var BminAarea = AandB.Count == 1 ? AandB[0].AreaXY() : -1;
            var pMaxMin = Math.Min(16129d, area * 0.01);
            if (BminAarea.LT(area, pMaxMin))
            {
                var zeroFromTo = -fromTo;
                pRoomPoly.Translate(zeroFromTo);
                pWorkingPoly.Translate(zeroFromTo);
                return false;
            }
            var vec0 = PointD.Origin;
            var numPolys = AminB.Count;
            // The source is emptied when it is used up. Otherwise the first leftover replaces it
            // in place, even when not committing, and further leftovers become new scrap cuts only
            // when doCut is set.
            if (numPolys == 0 & b)
            {
                pFromPoly.Clear();
            }
            else
            {
                for (var i = 0; i < numPolys; i++)
                {
                    var pClose = AminB[i];
                    if (i == 0)
                    {
                        pFromPoly.Set(pClose);
                    }
                    else if (doCut)
                    {
                        var pNCut = CreateCut(
                            pClose,
                            roomID,
                            0,
                            vec0,
                            pCut.GetAssociatedRoom(),
                            false,
                            pCut.Angle(),
                            pMatGroup);
                        pMatGroup.AddCut(pNCut, CoveringCut.CutType.Scrap);
                    }
                }
            }
            if (doCut)
            {
                // The placed piece becomes a real Fill cut, with the working shape on the roll and
                // the room shape in the room.
                var newCut = CreateRealCut(
                    pWorkingPoly,
                    pRoomPoly,
                    roomID,
                    pCut.Angle(),
                    diff,
                    pCut.GetAssociatedRoom(),
                    pCut.IsStairPiece(),
                    pCut.Angle(),
                    pMatGroup);
                newCut.SetIsStairPiece(pCut.IsStairPiece());
                pMatGroup.AddCut(newCut, CoveringCut.CutType.Fill);
            }
            return true;
        }

        /// <summary>
        /// Gathers the hole polygons of a room: sectors flagged FlooringHole, sectors that own a
        /// flooring group among the host's flooring items for the room's group, and the room's
        /// reference-shape hole polygons. Host items are fetched only when the room has sectors and
        /// the host reports flooring items for the group.
        /// </summary>
        private void GetHoles(SktID roomID, Polygons polys, MaterialGroup pMatGroup)
        {
            var host = _pDoc.Host;
            var pFloor = pMatGroup.GetFromID<Room>(roomID);
            if (pFloor == null)
            {
                return;
            }
            var layerLines = pFloor.GetSectors();
            var groupID = pFloor.GetGroup().GrpID;

            var data = new List<FlooringGroup>();

            if (layerLines.Any() && host.ContainsAlgorithmItems(groupID, (int)AlgorithmType.Flooring))
            {
                var objects = new List<ISketchTransferItemDoc>();
                host.GetAlgorithmItems(groupID, (int)AlgorithmType.Flooring, objects);
                data.AddRange(pFloor.GetLevel().GetFlooringGroups(objects));
            }

            foreach (var pSect in layerLines)
            {
                var hasHole = pSect.FlooringHole;
                var found = false;
                foreach (var flGroup in data)
                {
                    if (flGroup.room.IsA(TypeID.Sector) && flGroup.room.ID == pSect.ID)
                    {
                        found = true;
                    }
                }

                if (!(hasHole || found))
                {
                    continue;
                }

                var pPoly = pSect.InteriorPolygon;
                polys.Add(pPoly);
            }
            // Get sector-based islands
            var islandPolygons = pFloor.GetRefShapeHolePolys();
            // Island holes are added whether or not any sector qualified.
            polys.AddRange(islandPolygons);
        }

        /// <summary>
        /// Clips each hole to the cut's room shape, or keeps the whole hole when they do not
        /// intersect but the hole's first point is inside. Each clipped hole is rotated by −angle,
        /// shifted by offset into roll coordinates, and added twice: as a Scrap cut marked as hole
        /// scrap, and as a copy typed Hole.
        /// </summary>
        private void HandleHolePolys(
            SktID roomID,
            double angle,
            PointD offset,
            CoveringCut cut,
            MaterialGroup pMatGroup)
        {
            var holes = new Polygons();
            GetHoles(roomID, holes, pMatGroup);
            var pRoomPoly = new Polygon(cut.PolyInRoom());
            var nHoles = holes.Count;
            for (var i = 0; i < nHoles; i++)
            {
                var clips = new Polygons();
                var pHole = new Polygon(holes[i]);

                pHole.SetZs(0);
                pRoomPoly.SetZs(0);
                var b = pRoomPoly.IntersectXY(pHole, clips);
                var pInside = false;
                if (!b)
                {
                    var pPNT = pHole.P0;
                    pInside = pRoomPoly.IsPtInside(pPNT);
                    if (pInside)
                    {
                        var pPoly = new Polygon();
                        pPoly.Set(pHole);
                        clips.Add(pPoly);
                    }
                }
                if (!b && !pInside)
                {
                    continue;
                }
                var vec0 = PointD.Origin;
                var nPolys = clips.Count;
                var rad = Angle.DegToRad(-angle);
                var radCos = Math.Cos(rad);
                var radSin = Math.Sin(rad);
                for (var j = 0; j < nPolys; j++)
                {
                    var newHole = new Polygon(clips[j]);
                    var toClip = new Polygon(clips[j]);
                    newHole.RotateXYCosSin(radCos, radSin);
                    newHole.Translate(offset);
                    var newCut = CreateRealCut(
                        newHole,
                        toClip,
                        roomID,
                        0,
                        vec0,
                        "Scrap",
                        cut.IsStairPiece(), cut.Angle(), pMatGroup);
                    newCut.SetIsHoleScrap(true);
                    pMatGroup.AddCut(newCut, CoveringCut.CutType.Scrap);
                    var newerCut = new CoveringCut();
                    newerCut.CopyFrom(newCut);
                    newerCut.Type = CoveringCut.CutType.Hole;
                    pMatGroup.AddCut(newerCut, CoveringCut.CutType.Hole);
                }
            }
        }

        /************************************************************************/
        /*                                                                      */
        /*	Cuts the piece from the roll.                                       */
        /*	The piece being cut is a complete roll.                             */
        /*                                                                      */
        /************************************************************************/
        private void CutFromRoll(CoveringCut pCut, MaterialGroup pMatGroup)
        {
            // Places one needed cut as a single piece at the current roll X. The clip rectangle is
            // the piece's length by the full material width; the overlap becomes the real Roll cut
            // and the rest of the rectangle becomes scrap. For example, with roll X at 0, length
            // 200, room overcut 3 and pattern 0, the clip is X 0..203 and the next piece starts at
            // 203.
            var id = pCut.RoomID();
            var pFloorPtr = pMatGroup.GetFromID<Room>(id);
            // When this is the room's only needed cut, pattern allowances are left out.
            var noRemainders = pMatGroup.IsThereOnlyOneNeededCutForRoom(id);
            pCut.SetSeamOverCut(pFloorPtr.FloorSeamOvercut);
            pCut.SetRoomOverCut(pFloorPtr.FloorRoomOvercut);
            // Stair pieces try scrap first and skip the roll if they fit.
            if (pCut.IsStairPiece() && CheckScrap(pCut, pMatGroup))
            {
                return;
            }
            var pPoly = new Polygon(pCut.PolyInRoom());
            pPoly.SetZs(0);
            var angle = pCut.Angle();
            pPoly.RotateXY(Angle.ToTurnDegrees(-angle));
            var pBD = pPoly.GetBoundingCube();
            var width = pBD.DeltaX;
            var patternLength = 0.0;
            var patternWidth = 0.0;
            if (!noRemainders)
            {
                patternLength = pMatGroup.GetPatternLength();
                patternWidth = pMatGroup.GetPatternWidth();
            }
            if (!pCut.IsStairPiece())
            {
                width += pCut.GetRoomOverCut() + patternLength;
            }
            var roomX1 = pMatGroup.GetRollX();
            var roomX2 = pMatGroup.GetRollX() + width;
            var roomY1 = -pMatGroup.GetMaterialWidth();
            var clip1Poly = new Polygon(
                new PointD(roomX1, 0, 0),
                new PointD(roomX1, roomY1, 0),
                new PointD(roomX2, roomY1, 0),
                new PointD(roomX2, 0, 0)
            );
            var topLeftXY = pBD.TopLeftXY;
            var corner = new PointD(roomX1, 0, 0);
            // Moves the piece so that its box's top-left corner sits at (roll X, 0), the top of
            // the clip rectangle.
            var fromClip = PointD.Vector(topLeftXY, corner);
            var clips = new Polygons();
            var copies = new Polygons();
            var newClips = new Polygons();
            pPoly.Translate(fromClip);
            clip1Poly.SetZs(0);
            pPoly.SetZs(0);
            pPoly.TrimTails(16129d, true);
            // A piece that degenerates after trimming is dropped without moving the roll X.
            if (pPoly.Count < 3)
            {
                return;
            }
            if (!pCut.IsStairPiece())
            {
                var carpetInflator = new CarpetPolygonInflate();
                carpetInflator.InflateOrthoXY(
                    pPoly,
                    pCut.GetRoomOverCut() + patternLength,
                    pCut.GetSeamOverCut() + patternWidth,
                    int.MaxValue,
                    int.MaxValue);
            }
            // The clip parts outside the piece go into clips (later scrap) and the overlap into
            // copies, where copies[0] is the piece on the roll.
            var b = clip1Poly.IntersectXY(pPoly, clips, copies, newClips);
            if (!b)
            {
                if (!MultiTryIntersectPoly(clip1Poly, pPoly, clips, copies, newClips))
                {
                    // When every intersection attempt fails, documents from builds before
                    // BUILD_2019_NOV_XO drop the piece; newer ones keep the whole inflated piece
                    // and add no scrap.
                    if (_pDoc.BuildNumber < SketchBuildNumberEnum.BUILD_2019_NOV_XO)
                    {
                        return;
                    }
                    copies.Clear();
                    clips.Clear();
                    copies.Add(pPoly);
                }
            }
            var zero = PointD.Origin;
            var newCut = CreateRealCut(
                copies[0],
                pCut.PolyInRoom(),
                pCut.RoomID(),
                0,
                zero,
                pCut.GetAssociatedRoom(),
                pCut.IsStairPiece(),
                pCut.Angle(),
                pMatGroup);
            // Holes are shifted by the same move as the piece, so hole scrap lands under the piece
            // on the roll.
            HandleHolePolys(pCut.RoomID(), pCut.Angle(), fromClip, newCut, pMatGroup);
            newCut.SetIsStairPiece(pCut.IsStairPiece());
            newCut.LandingPiece = pCut.LandingPiece;
            pMatGroup.AddCut(newCut, CoveringCut.CutType.Roll);
            var nScraps = clips.Count;
            for (var i = 0; i < nScraps; i++)
            {
                var pNewer = CreateCut(
                    clips[i],
                    pCut.RoomID(),
                    0,
                    zero,
                    pCut.GetAssociatedRoom(),
                    false,
                    pCut.Angle(),
                    pMatGroup);
                pMatGroup.AddCut(pNewer, CoveringCut.CutType.Scrap);
            }
            // The roll advances by the full piece length, including allowances.
            pMatGroup.SetRollX(pMatGroup.GetRollX() + width);
        }

        /// <summary>
        /// Rounds an area through SktUnitConvert's foot rounding. The value is scaled by 1524,
        /// formatted as English text, parsed back and divided by 1524 again.
        /// </summary>
        private static double RoundFlooring(double area)
        {
            var sint = new SktUnitConvert(false)
            {
                Rounding = SktInchRoundingEnum.Foot,
            };
            var englishText = sint.MakeEnglishString(area * 1524d, sint.Format);
            sint.MakeUnit(englishText, ref area);
            area /= 1524d;
            return area;
        }

        /// <summary>
        /// Sets rect to an axis-aligned quad in the order top-left, bottom-left, bottom-right,
        /// top-right.
        /// </summary>
        private void AddRect(Polygon rect, double leftX, double rightX, double topY, double bottomY)
        {
            rect.SetAsQuad(new PointD(leftX, topY, 0),
                new PointD(leftX, bottomY, 0),
                new PointD(rightX, bottomY, 0),
                new PointD(rightX, topY, 0));
        }

        /************************************************************************/
        /*                                                                      */
        /*	Cuts the piece from the roll in numCuts strips.                     */
        /*                                                                      */
        /************************************************************************/
        private void CutFromRoll(CoveringCut pCut, int numCuts, MaterialGroup pMatGroup)
        {
            // Cuts a piece as numCuts slices of equal length that share one roll X span and are
            // stacked down the roll width. Documents from older builds are handed to the obsolete
            // variants.
            var version = _pDoc.BuildNumber;
            if (version < SketchBuildNumberEnum.BUILD_2020_JAN_XO)
            {
                if (version < SketchBuildNumberEnum.BUILD_2019_NOV_XO)
                {
                    CutFromRoll_obsolete(pCut, numCuts, pMatGroup);
                }
                else
                {
                    CutFromRoll_obsolete2(pCut, numCuts, pMatGroup);
                }
                return;
            }

            var patternWidth = pMatGroup.GetPatternWidth();
            var patternLength = pMatGroup.GetPatternLength();
            var id = pCut.RoomID();
            var pFloorPtr = pMatGroup.GetFromID<Room>(id);
            pCut.SetSeamOverCut(pFloorPtr.FloorSeamOvercut);
            pCut.SetRoomOverCut(pFloorPtr.FloorRoomOvercut);
            var pPoly = pCut.IsStairPiece() ?
                new Polygon(pCut.PolyOnRoll()) :
                new Polygon(pCut.PolyInRoom());
            var roomPoly = new Polygon(pCut.PolyInRoom());
            var topoly = Angle.DegToRad(-pCut.Angle());
            var rotateXYCos = Math.Cos(topoly);
            var rotateXYSin = Math.Sin(topoly);
            pPoly.RotateXYCosSin(rotateXYCos, rotateXYSin);
            roomPoly.RotateXYCosSin(rotateXYCos, rotateXYSin);
            var pBD = pPoly.GetBoundingCube();
            // Slice size: each slice is 1/numCuts of the length plus seam overcut and pattern
            // length, and is as deep as the piece plus pattern width and seam overcut. For
            // example, a 300×40 piece in 3 slices with seam 3 gives slices 103 long and 43 deep at
            // Y 0, −43 and −86.
            var pLength = pBD.DeltaY + patternWidth;
            var width = pBD.DeltaX;
            var corner = pBD.TopLeftXY;
            var pWidth = width / numCuts;
            if (!pCut.IsStairPiece())
            {
                pLength += pCut.GetSeamOverCut();
                pWidth += pCut.GetSeamOverCut() + patternLength;
            }
            var pClip = new Polygon();
            PointD fromClip;
            var roombc = roomPoly.GetBoundingCube();
            var roomWidth = roombc.DeltaY;
            var roomLength = roombc.DeltaX;
            var roomCorner = roombc.TopLeftXY;
            var roomPieceLength = roomLength / numCuts;
            var pRoomClip = new Polygon();
            PointD roomFromClip;
            for (var i = 0; i < numCuts; i++)
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = -pLength * i;
                var nCornY2 = nCornY1 - pLength;
                var corner2 = new PointD(nCornX1, nCornY1, 0);
                fromClip = PointD.Vector(corner, corner2);
                AddRect(pClip, nCornX1, nCornX2, nCornY1, nCornY2);
                // The piece is moved so that the current corner, which advances one slice length
                // each pass, sits at the top of slice i's rectangle. Only that part of the piece
                // falls inside the clip.
                pPoly.Translate(fromClip);

                var nCornRoomX1 = pMatGroup.GetRollX();
                var nCornRoomX2 = pMatGroup.GetRollX() + roomPieceLength;
                var nCornRoomY1 = -roomWidth * i;
                var nCornRoomY2 = nCornRoomY1 - roomWidth;
                var cornerRoom = new PointD(nCornRoomX1, nCornRoomY1, 0);
                roomFromClip = PointD.Vector(roomCorner, cornerRoom);
                AddRect(pRoomClip, nCornRoomX1, nCornRoomX2, nCornRoomY1, nCornRoomY2);
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(fromClip);
                }
                else
                {
                    roomPoly.Translate(roomFromClip);
                }

                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                pPoly.SetZs(0);
                pPoly.TrimTails(16129d, true);
                // A degenerate or self-intersecting piece ends the whole split. Slices already
                // placed stay, but the roll X does not advance.
                if (pPoly.Count < 3 || pPoly.SelfIntersect())
                {
                    return;
                }
                var carpetInflator = new CarpetPolygonInflate();
                // From the second slice on, the piece grows in X by 2·i·(seam overcut + pattern
                // length); for example, slice 2 with seam 3 and pattern 0 grows by 12.
                carpetInflator.InflateOrthoXY(pPoly, i * pCut.GetSeamOverCut() * 2 + i * patternLength * 2,
                    0,
                    int.MaxValue, int.MaxValue);
                var clips = new Polygons();
                var copies = new Polygons();
                var newClips = new Polygons();
                var roomClips = new Polygons();
                var roomCopies = new Polygons();
                var roomNewClips = new Polygons();
                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                pPoly.SetZs(0);
                var b = pClip.IntersectXY(pPoly, clips, copies, newClips);
                var c = pRoomClip.IntersectXY(roomPoly, roomClips, roomCopies, roomNewClips);
                // If the clip and the piece will not intersect, the whole piece is used as the
                // slice and no scrap is produced.
                if (!b && !MultiTryIntersectPoly(pClip, pPoly, clips, copies, newClips))
                {
                    copies.Clear();
                    clips.Clear();
                    copies.Add(pPoly);
                }
                if (!c && !MultiTryIntersectPoly(pRoomClip, roomPoly, roomClips, roomCopies, roomNewClips))
                {
                    roomCopies.Clear();
                    roomClips.Clear();
                    roomCopies.Add(roomPoly);
                }
                var zero = PointD.Origin;
                var nScraps = copies.Count;
                var seamOverCut = pCut.GetSeamOverCut();
                if (nScraps > 0)
                {
                    var copy = copies[0];
                    // The slice grows in Y by half the seam plus the pattern width and shifts down
                    // by half the seam, then is clipped again. The second clip decides the slice's
                    // final shape and the scrap beside it.
                    var toClip = new PointD(0, -seamOverCut / 2, 0);
                    carpetInflator.InflateOrthoXY(copy, 0, seamOverCut / 2 + patternWidth, int.MaxValue, int.MaxValue);
                    copy.Translate(toClip);
                    var insertedHoles = new Polygons();
                    var clipHoles = new Polygons();
                    roomNewClips.Clear();
                    if (!pClip.IntersectXY(copy, insertedHoles, clipHoles, roomNewClips)
                        && !MultiTryIntersectPoly(pClip, copy, insertedHoles, clipHoles, roomNewClips))
                    {
                        clipHoles.Clear();
                        insertedHoles.Clear();
                        clipHoles.Add(copy);
                    }
                    var fromPoly = clipHoles[0];
                    if (clipHoles.Count > 0 && roomCopies.Count > 0)
                    {
                        // Stair pieces take their room position from the roll move; other pieces
                        // take it from the room-slice move.
                        var vec = pCut.IsStairPiece() ? fromClip : roomFromClip;
                        var newCut = CreateRealCut(
                            fromPoly,
                            roomCopies[0],
                            pCut.RoomID(),
                            pCut.Angle(),
                            vec,
                            pCut.GetAssociatedRoom(),
                            pCut.IsStairPiece(),
                            pCut.Angle(),
                            pMatGroup);
                        newCut.SetIsStairPiece(pCut.IsStairPiece());
                        pMatGroup.AddCut(newCut, CoveringCut.CutType.Fill);
                        // Holes
                        var toDiff = new PointD(i * pCut.GetSeamOverCut() + patternLength, 0, 0) + fromClip;
                        // The hole offset adds the accumulated seam and the pattern length to the
                        // slice's move.
                        HandleHolePolys(pCut.RoomID(), pCut.Angle(), toDiff, newCut, pMatGroup);
                    }
                    var startRemainder = insertedHoles.Count;
                    for (var j = 0; j < startRemainder; j++)
                    {
                        var newCut = CreateRealCut(insertedHoles[j], insertedHoles[j], pCut.RoomID(),
                            0, zero, pCut.GetAssociatedRoom(), pCut.IsStairPiece(), pCut.Angle(), pMatGroup);
                        pMatGroup.AddCut(newCut, CoveringCut.CutType.Scrap);
                    }
                }
                // The corners advance to the next slice, and both polygons are moved back by the
                // inverse move so the next pass starts from the original placement.
                corner = new PointD(corner.X + pWidth, corner.Y, corner.Z);
                roomCorner = new PointD(roomCorner.X + roomLength / numCuts, roomCorner.Y, roomCorner.Z);
                fromClip = -fromClip;
                roomFromClip = -roomFromClip;
                pPoly.Translate(fromClip);
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(fromClip);
                }
                else
                {
                    roomPoly.Translate(roomFromClip);
                }
            }
            // If the stacked slices do not fill the material width, the band below them becomes a
            // scrap cut.
            var yUpper = -(pLength * numCuts);
            if (yUpper > -pMatGroup.GetMaterialWidth())
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = yUpper;
                var nCornY2 = -pMatGroup.GetMaterialWidth();
                AddRect(pClip, nCornX1, nCornX2, nCornY1, nCornY2);
                var vec0 = PointD.Origin;
                var pNCut = CreateCut(
                    pClip,
                    pCut.RoomID(),
                    0,
                    vec0,
                    pCut.GetAssociatedRoom(),
                    false,
                    pCut.Angle(),
                    pMatGroup);
                pMatGroup.AddCut(pNCut, CoveringCut.CutType.Scrap);
            }
            pMatGroup.SetRollX(pMatGroup.GetRollX() + pWidth);
        }

        /// <summary>
        /// Used for documents from builds before BUILD_2019_NOV_XO. It follows the same slicing as
        /// the current version, but any failed intersection returns at once, leaving the remaining
        /// slices uncut and the roll X unchanged.
        /// </summary>
        private void CutFromRoll_obsolete(CoveringCut pCut, int numCuts, MaterialGroup pMatGroup)
        {
            var pWidthPlus = pMatGroup.GetPatternWidth();
            var pLengthPlus = pMatGroup.GetPatternLength();
            var id = pCut.RoomID();
            var pFloorPtr = pMatGroup.GetFromID<Room>(id);
            pCut.SetSeamOverCut(pFloorPtr.FloorSeamOvercut);
            pCut.SetRoomOverCut(pFloorPtr.FloorRoomOvercut);
            var pPoly = pCut.IsStairPiece() ?
                new Polygon(pCut.PolyOnRoll()) :
                new Polygon(pCut.PolyInRoom());
            var roomPoly = new Polygon(pCut.PolyInRoom());
            var angle = Angle.DegToRad(-pCut.Angle());
            var angleCos = Math.Cos(angle);
            var angleSin = Math.Sin(angle);
            pPoly.RotateXYCosSin(angleCos, angleSin);
            roomPoly.RotateXYCosSin(angleCos, angleSin);
            var pBD = pPoly.GetBoundingCube();
            var pLength = pBD.DeltaY + pWidthPlus;
            if (!pCut.IsStairPiece())
            {
                pLength += pCut.GetSeamOverCut();
            }
            var width = pBD.DeltaX;
            var corner = pBD.TopLeftXY;
            var pWidth = width / numCuts;
            if (!pCut.IsStairPiece())
            {
                pWidth += pCut.GetSeamOverCut() + pLengthPlus;
            }
            var pClip = new Polygon();
            PointD vFromClip;
            var roomBoundingCube = roomPoly.GetBoundingCube();
            var roomWidth = roomBoundingCube.DeltaY;
            var roomLength = roomBoundingCube.DeltaX;
            var roomCorner = roomBoundingCube.TopLeftXY;
            var roomPieceLength = roomLength / numCuts;
            var pRoomClip = new Polygon();
            PointD vRoomFromClip;
            for (var i = 0; i < numCuts; i++)
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = -pLength * i;
                var nCornY2 = nCornY1 - pLength;
                var corner2 = new PointD(nCornX1, nCornY1, 0);
                vFromClip = PointD.Vector(corner, corner2);
                pClip.SetAsQuad(
                    new PointD(nCornX1, nCornY1, 0),
                    new PointD(nCornX1, nCornY2, 0),
                    new PointD(nCornX2, nCornY2, 0),
                    new PointD(nCornX2, nCornY1, 0)
                );
                pPoly.Translate(vFromClip);

                var nCornRoomX1 = pMatGroup.GetRollX();
                var nCornRoomX2 = pMatGroup.GetRollX() + roomPieceLength;
                var nCornRoomY1 = -roomWidth * i;
                var nCornRoomY2 = nCornRoomY1 - roomWidth;
                var cornerRoom = new PointD(nCornRoomX1, nCornRoomY1, 0);
                vRoomFromClip = PointD.Vector(roomCorner, cornerRoom);
                pRoomClip.SetAsQuad(
                    new PointD(nCornRoomX1, nCornRoomY1, 0),
                    new PointD(nCornRoomX1, nCornRoomY2, 0),
                    new PointD(nCornRoomX2, nCornRoomY2, 0),
                    new PointD(nCornRoomX2, nCornRoomY1, 0)
                );
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(vFromClip);
                }
                else
                {
                    roomPoly.Translate(vRoomFromClip);
                }

                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                pPoly.SetZs(0);
                pPoly.TrimTails(16129d, true);
                if (pPoly.Count < 3 || pPoly.SelfIntersect())
                {
                    return;
                }
                var carpetInflator = new CarpetPolygonInflate();
                carpetInflator.InflateOrthoXY(
                    pPoly,
                    2 * i * (pCut.GetSeamOverCut() + pMatGroup.GetPatternLength()),
                    0.0,
                    int.MaxValue,
                    int.MaxValue
                    );
                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                pPoly.SetZs(0);
                var clips = new Polygons();
                var copies = new Polygons();
                var newClips = new Polygons();
                var roomClips = new Polygons();
                var roomCopies = new Polygons();
                var roomNewClips = new Polygons();
                var b = pClip.IntersectXY(pPoly, clips, copies, newClips);
                var c = pRoomClip.IntersectXY(roomPoly, roomClips, roomCopies, roomNewClips);
                if (!b && !MultiTryIntersectPoly(pClip, pPoly, clips, copies, newClips))
                {
                    return;
                }
                if (!c && !MultiTryIntersectPoly(pRoomClip, roomPoly, roomClips, roomCopies, roomNewClips))
                {
                    return;
                }
                var zeroPoint = PointD.Origin;
                var numCopies = copies.Count;
                var seamOverCut = pCut.GetSeamOverCut();
                if (numCopies > 0)
                {
                    var copy = copies[0];
                    var toClip = new PointD(0, -seamOverCut / 2, 0);
                    carpetInflator.InflateOrthoXY(copy, 0, seamOverCut / 2 + pWidthPlus, int.MaxValue, int.MaxValue);
                    copy.Translate(toClip);
                    var insertedHoles = new Polygons();
                    var clipHoles = new Polygons();
                    roomNewClips.Clear();
                    if (!pClip.IntersectXY(copy, insertedHoles, clipHoles, roomNewClips) && !MultiTryIntersectPoly(pClip, copy, insertedHoles, clipHoles, roomNewClips))
                    {
                        return;
                    }
                    var fromPoly = clipHoles[0];
                    if (clipHoles.Count > 0 && roomCopies.Count > 0)
                    {
                        var vec = pCut.IsStairPiece() ? vFromClip : vRoomFromClip;
                        var newCut = CreateRealCut(
                            fromPoly,
                            roomCopies[0],
                            pCut.RoomID(),
                            pCut.Angle(),
                            vec,
                            pCut.GetAssociatedRoom(),
                            pCut.IsStairPiece(),
                            pCut.Angle(),
                            pMatGroup);
                        newCut.SetIsStairPiece(pCut.IsStairPiece());
                        pMatGroup.AddCut(newCut, CoveringCut.CutType.Fill);
                        // Holes
                        var toDiff = new PointD(i * pCut.GetSeamOverCut() + pLengthPlus, 0, 0) + vFromClip;
                        HandleHolePolys(pCut.RoomID(), pCut.Angle(), toDiff, newCut, pMatGroup);
                    }
                    var numRemainders = insertedHoles.Count;
                    for (var j = 0; j < numRemainders; j++)
                    {
                        var newnewCut = CreateRealCut(insertedHoles[j], insertedHoles[j], pCut.RoomID(),
                            0, zeroPoint, pCut.GetAssociatedRoom(), pCut.IsStairPiece(), pCut.Angle(), pMatGroup);
                        pMatGroup.AddCut(newnewCut, CoveringCut.CutType.Scrap);
                    }
                }
                corner = new PointD(corner.X + pWidth, corner.Y, corner.Z);
                roomCorner = new PointD(roomCorner.X + roomLength / numCuts, roomCorner.Y, roomCorner.Z);
                vFromClip = -vFromClip;
                vRoomFromClip = -vRoomFromClip;
                pPoly.Translate(vFromClip);
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(vFromClip);
                }
                else
                {
                    roomPoly.Translate(vRoomFromClip);
                }
            }
            var yUpper = -(pLength * numCuts);
            if (yUpper > -pMatGroup.GetMaterialWidth())
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = yUpper;
                var nCornY2 = -pMatGroup.GetMaterialWidth();
                pClip.SetAsQuad(
                    new PointD(pMatGroup.GetRollX(), nCornY1, 0),
                    new PointD(nCornX1, nCornY2, 0),
                    new PointD(nCornX2, nCornY2, 0),
                    new PointD(nCornX2, nCornY1, 0)
                );
                var vec0 = PointD.Origin;
                var pNCut = CreateCut(
                    pClip,
                    pCut.RoomID(),
                    0,
                    vec0,
                    pCut.GetAssociatedRoom(),
                    false,
                    pCut.Angle(),
                    pMatGroup);
                pMatGroup.AddCut(pNCut, CoveringCut.CutType.Scrap);
            }
            pMatGroup.SetRollX(pMatGroup.GetRollX() + pWidth);
        }

        /// <summary>
        /// Used for builds from BUILD_2019_NOV_XO up to BUILD_2020_JAN_XO. The room corner starts
        /// at the piece's box rather than the room's. The seam and pattern growth is applied before
        /// the single clip, and that clip's outer parts become scrap.
        /// </summary>
        private void CutFromRoll_obsolete2(CoveringCut pCut, int numCuts, MaterialGroup pMatGroup)
        {
            var pWidthPlus = pMatGroup.GetPatternWidth();
            var pLengthPlus = pMatGroup.GetPatternLength();
            var id = pCut.RoomID();
            var roomPtr = pMatGroup.GetFromID<Room>(id);
            pCut.SetSeamOverCut(roomPtr.FloorSeamOvercut);
            pCut.SetRoomOverCut(roomPtr.FloorRoomOvercut);
            var piece = pCut.IsStairPiece() ? new Polygon(pCut.PolyOnRoll()) : new Polygon(pCut.PolyInRoom());
            var roomPoly = new Polygon(pCut.PolyInRoom());
            var angle = Angle.DegToRad(-pCut.Angle());
            var angleCos = Math.Cos(angle);
            var angleSin = Math.Sin(angle);
            piece.RotateXYCosSin(angleCos, angleSin);
            roomPoly.RotateXYCosSin(angleCos, angleSin);
            var pBD = piece.GetBoundingCube();
            var pLength = pBD.DeltaY + pWidthPlus;
            if (!pCut.IsStairPiece())
            {
                pLength += pCut.GetSeamOverCut();
            }
            var width = pBD.DeltaX;
            var corner = pBD.TopLeftXY;
            var pWidth = width / numCuts;
            if (!pCut.IsStairPiece())
            {
                pWidth += pCut.GetSeamOverCut() + pLengthPlus;
            }
            var pClip = new Polygon();
            PointD vFromClip;
            var roomBoundingCube = roomPoly.GetBoundingCube();
            var roomWidth = roomBoundingCube.DeltaY;
            var roomLength = roomBoundingCube.DeltaX;
            var roomCorner = pBD.TopLeftXY;
            var roomPieceLength = roomLength / numCuts;
            var pRoomClip = new Polygon();
            PointD vRoomFromClip;
            for (var i = 0; i < numCuts; i++)
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = -pLength * i;
                var nCornY2 = nCornY1 - pLength;
                var corner2 = new PointD(nCornX1, nCornY1, 0);
                vFromClip = PointD.Vector(corner, corner2);
                pClip.SetAsQuad(
                    new PointD(nCornX1, nCornY1, 0),
                    new PointD(nCornX1, nCornY2, 0),
                    new PointD(nCornX2, nCornY2, 0),
                    new PointD(nCornX2, nCornY1, 0)
                );
                piece.Translate(vFromClip);

                var nCornRoomX1 = pMatGroup.GetRollX();
                var nCornRoomX2 = pMatGroup.GetRollX() + roomPieceLength;
                var nCornRoomY1 = -roomWidth * i;
                var nCornRoomY2 = nCornRoomY1 - roomWidth;
                var cornerRoom = new PointD(nCornRoomX1, nCornRoomY1, 0);
                vRoomFromClip = PointD.Vector(roomCorner, cornerRoom);
                pRoomClip.SetAsQuad(
                    new PointD(nCornRoomX1, nCornRoomY1, 0),
                    new PointD(nCornRoomX1, nCornRoomY2, 0),
                    new PointD(nCornRoomX2, nCornRoomY2, 0),
                    new PointD(nCornRoomX2, nCornRoomY1, 0)
                );
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(vFromClip);
                }
                else
                {
                    roomPoly.Translate(vRoomFromClip);
                }

                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                piece.SetZs(0);
                piece.TrimTails(16129d, true);
                if (piece.Count < 3 || piece.SelfIntersect())
                {
                    return;
                }
                var carpetInflator = new CarpetPolygonInflate();
                carpetInflator.InflateOrthoXY(
                    piece, 2 * i * (pCut.GetSeamOverCut() + pMatGroup.GetPatternLength()),
                    0.0,
                    int.MaxValue,
                    int.MaxValue
                    );
                pClip.SetZs(0);
                pRoomClip.SetZs(0);
                roomPoly.SetZs(0);
                piece.SetZs(0);
                var zeroPoint = PointD.Origin;
                var seamOverCut = pCut.GetSeamOverCut();
                var toClip = new PointD(0, -seamOverCut / 2, 0);
                carpetInflator.InflateOrthoXY(piece, 0, seamOverCut / 2 + pWidthPlus, int.MaxValue, int.MaxValue);
                piece.Translate(toClip);
                var clips = new Polygons();
                var copies = new Polygons();
                var roomClips = new Polygons();
                var roomCopies = new Polygons();
                var newClips = new Polygons();
                newClips.Clear();
                if (!pClip.IntersectXY(piece, clips, copies, newClips) && !MultiTryIntersectPoly(pClip, piece, clips, copies, newClips))
                {
                    copies.Clear();
                    clips.Clear();
                    copies.Add(piece);
                }
                newClips.Clear();
                if (!pRoomClip.IntersectXY(roomPoly, roomClips, roomCopies, newClips) && !MultiTryIntersectPoly(pRoomClip, roomPoly, roomClips, roomCopies, newClips))
                {
                    roomCopies.Clear();
                    roomClips.Clear();
                    roomCopies.Add(roomPoly);
                }
                var fromPoly = copies[0];
                var vec = pCut.IsStairPiece() ? vFromClip : vRoomFromClip;
                var newCut = CreateRealCut(
                    fromPoly,
                    roomCopies[0],
                    pCut.RoomID(),
                    pCut.Angle(),
                    vec,
                    pCut.GetAssociatedRoom(),
                    pCut.IsStairPiece(),
                    pCut.Angle(),
                    pMatGroup);
                newCut.SetIsStairPiece(pCut.IsStairPiece());
                pMatGroup.AddCut(newCut, CoveringCut.CutType.Fill);
                // Holes
                var toDiff = new PointD((i * pCut.GetSeamOverCut()) + pLengthPlus, 0, 0) + vFromClip;
                HandleHolePolys(pCut.RoomID(), pCut.Angle(), toDiff, newCut, pMatGroup);
                var numRemainders = clips.Count;
                for (var j = 0; j < numRemainders; j++)
                {
                    var newnewCut = CreateRealCut(clips[j], clips[j], pCut.RoomID(),
                        0, zeroPoint, pCut.GetAssociatedRoom(), pCut.IsStairPiece(), pCut.Angle(), pMatGroup);
                    pMatGroup.AddCut(newnewCut, CoveringCut.CutType.Scrap);
                }
                corner = new PointD(corner.X + pWidth, corner.Y, corner.Z);
                roomCorner = new PointD(roomCorner.X + roomLength / numCuts, roomCorner.Y, roomCorner.Z);
                vFromClip = -vFromClip;
                vRoomFromClip = -vRoomFromClip;
                piece.Translate(vFromClip);
                if (pCut.IsStairPiece())
                {
                    roomPoly.Translate(vFromClip);
                }
                else
                {
                    roomPoly.Translate(vRoomFromClip);
                }
            }
            var yUpper = -(pLength * numCuts);
            if (yUpper > -pMatGroup.GetMaterialWidth())
            {
                var nCornX1 = pMatGroup.GetRollX();
                var nCornX2 = pMatGroup.GetRollX() + pWidth;
                var nCornY1 = yUpper;
                var nCornY2 = -pMatGroup.GetMaterialWidth();
                pClip.SetAsQuad(
                    new PointD(nCornX1, nCornY1, 0),
                    new PointD(nCornX1, nCornY2, 0),
                    new PointD(nCornX2, nCornY2, 0),
                    new PointD(nCornX2, nCornY1, 0)
                );
                var vec0 = PointD.Origin;
                var pNCut = CreateCut(
                    pClip,
                    pCut.RoomID(),
                    0,
                    vec0,
                    pCut.GetAssociatedRoom(),
                    false,
                    pCut.Angle(),
                    pMatGroup);
                pMatGroup.AddCut(pNCut, CoveringCut.CutType.Scrap);
            }
            pMatGroup.SetRollX(pMatGroup.GetRollX() + pWidth);
        }

        /// <summary>
        /// Wraps each polygon as a cut at the room's angle, with the roll copy rotated into lay
        /// orientation. It flags multi-cut rooms and adds the cuts to the real or needed list of
        /// the given type. It returns the total size of that list afterwards, not just the number
        /// added.
        /// </summary>
        private int AddPossibleCuts(
            AreaPolygon pFloorPoly,
            CoveringCut.CutType type,
            bool bIsRealCut,
            Polygons polys,
            string roomName,
            bool multipleCuts,
            MaterialGroup pMatGroup)
        {
            var vec0 = PointD.Origin;
            var nPolys = polys.Count;
            for (var i = 0; i < nPolys; i++)
            {
                var pPoly = polys[i];
                var pAmCut = CreateCut(
                    pPoly,
                    pFloorPoly.RoomID(),
                    pFloorPoly.Angle(),
                    vec0,
                    roomName,
                    true,
                    pFloorPoly.Angle(),
                    pMatGroup);
                if (multipleCuts)
                {
                    pAmCut.SetMultipleRoomCuts(true);
                }
                if (bIsRealCut)
                {
                    pMatGroup.AddCut(pAmCut, type);
                }
                else
                {
                    pMatGroup.AddNeededCut(pAmCut, type);
                }
            }
            nPolys = bIsRealCut ?
                pMatGroup.GetNumCuts(type) :
                pMatGroup.GetNumNeededCuts(type);
            return nPolys;
        }

        /// <summary>
        /// Builds a cut whose roll shape and room shape are separate polygons, taking its area from
        /// the roll shape. For non-stair cuts, the room shape is moved back by the offset and
        /// rotated by the angle.
        /// </summary>
        private CoveringCut CreateRealCut(
            Polygon rollPoly,
            Polygon roomPoly,
            SktID roomID,
            double angle,
            PointD offset,
            string roomName,
            bool isStair,
            double drawingAngle,
            MaterialGroup pMatGroup)
        {
            var cut = new CoveringCut();
            cut.SetRoomID(roomID);
            cut.SetOnRollPoly(rollPoly);
            cut.SetInRoomPoly(roomPoly);
            cut.SetAngle(angle);
            cut.SetOffset(offset);
            cut.SetAssociatedRoom(roomName);
            cut.SetArea(rollPoly.AreaXY());
            cut.SetDrawingAngle(drawingAngle);
            // Overcuts are copied from the room only for documents created at version 117 or
            // later, which requires the room ID to resolve.
            if (_pDoc.CreatedVersion >= 117)
            {
                var pRoom = pMatGroup.GetFromID<Room>(roomID);
                cut.SetSeamOverCut(pRoom.FloorSeamOvercut);
                cut.SetRoomOverCut(pRoom.FloorRoomOvercut);
            }
            if (!isStair)
            {
                cut.PolyInRoom().Translate(-offset);
                cut.PolyInRoom().RotateXY(Angle.ToTurnDegrees(angle));
            }
            return cut;
        }

        /// <summary>
        /// Builds a stair cut with no offset, a drawing angle of 0 and no overcuts. It returns null
        /// when either polygon is missing.
        /// </summary>
        private CoveringCut CreateStairCut(
            Polygon onRollpoly,
            Polygon inRoomPoly,
            SktID roomID,
            double angle,
            string roomName,
            MaterialGroup pMatGroup)
        {
            if (onRollpoly is null || inRoomPoly is null)
            {
                return null;
            }
            var cut = new CoveringCut();
            cut.SetRoomID(roomID);
            cut.SetOnRollPoly(onRollpoly);
            cut.SetInRoomPoly(inRoomPoly);
            cut.SetAngle(angle);
            cut.SetAssociatedRoom(roomName);
            cut.SetArea(onRollpoly.AreaXY());
            cut.SetDrawingAngle(0);
            return cut;
        }

        /// <summary>
        /// Builds a cut that uses one polygon for both shapes. isRoom decides which copy is moved
        /// by −offset and rotated by the angle: the roll copy for room pieces, the room copy
        /// otherwise.
        /// </summary>
        private CoveringCut CreateCut(
            Polygon poly,
            SktID roomID,
            double angle,
            PointD offset,
            string roomName,
            bool isRoom,
            double drawingAngle,
            MaterialGroup pMatGroup)
        {
            var cut = new CoveringCut();
            cut.SetRoomID(roomID);
            cut.SetOnRollPoly(poly);
            cut.SetInRoomPoly(poly);
            cut.SetAngle(angle);
            cut.SetOffset(offset);
            cut.SetAssociatedRoom(roomName);
            cut.SetArea(poly.AreaXY());
            cut.SetDrawingAngle(drawingAngle);
            if ((_pDoc?.CreatedVersion ?? 127) >= 117)
            {
                var pRoom = pMatGroup.GetFromID<Room>(roomID);
                cut.SetSeamOverCut(pRoom.FloorSeamOvercut);
                cut.SetRoomOverCut(pRoom.FloorRoomOvercut);
            }
            if (isRoom)
            {
                cut.PolyOnRoll().Translate(-offset);
                cut.PolyOnRoll().RotateXY(Angle.ToTurnDegrees(angle));
            }
            else
            {
                cut.PolyInRoom().Translate(-offset);
                cut.PolyInRoom().RotateXY(Angle.ToTurnDegrees(angle));
            }
            return cut;
        }

        /// <summary>
        /// Rebuilds the take-off list. For each sheet-goods group, it collects the distinct room
        /// group IDs, fetches the host's algorithm items for them, and keeps only items whose
        /// action is "+", as linear-foot take-offs.
        /// </summary>
        private void ProduceTakeOffItems()
        {
            _materials.Clear();

            var totalMat = _materialGroups.Count;
            for (var itemIndex = 0; itemIndex < totalMat; itemIndex++)
            {
                var pMatGroup = _materialGroups[itemIndex];
                if (pMatGroup.MaterialItem.ItemDef?.IsNonSheetMaterial() == true)
                {
                    continue;
                }
                var pGroups = pMatGroup.GetGroupIDs();
                var groupIds = new List<int>();
                for (var i = 0; i < pGroups.Count; i++)
                {
                    var room = pMatGroup.GetFromID<Room>(pGroups[i]);
                    if (room == null)
                    {
                        continue;
                    }
                    var grpID = room.GetGroup().GrpID;
                    if (groupIds.Contains(grpID))
                    {
                        continue;
                    }
                    groupIds.Add(grpID);
                }

                var moreObjs = new List<ISketchTransferItemDoc>();
                _pDoc.Host.GetAlgorithmItemsByGroupCollection(groupIds, moreObjs, 1);
                {
                    var mTotalMoreObjs = moreObjs.Count;
                    for (var l = 0; l < mTotalMoreObjs; l++)
                    {
                        var componentDoc = moreObjs[l];
                        if (componentDoc is null || componentDoc.Act != "+")
                        {
                            continue;
                        }
                        var tOffItem = new TakeOffItem(_isMetric);
                        tOffItem.Desc = componentDoc.Desc;
                        tOffItem.Qty = componentDoc.Qty;
                        tOffItem.Unit = TakeOffItemUnit.LF;
                        tOffItem.LinIDs = "";
                        tOffItem.Code = componentDoc.Code;
                        tOffItem.Act = componentDoc.Act;
                        tOffItem.RefGrpID = componentDoc.RefGrpID;
                        _materials.Add(tOffItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live collection rather than a copy, so callers see later rebuilds.
        /// </summary>
        public TakeOffItemCollection GetTakeOffItems()
        {
            return _materials;
        }

        /// <summary>
        /// Finds where the first strip line runs and how many strips the room needs. It works in
        /// lay orientation: the start point is appended to the room outline so that it rotates with
        /// it, then removed. A room that degenerates after trimming gets zero strips and an empty
        /// line.
        /// </summary>
        private LineSeg CreateStartingLine(
            out int numPossibleCuts,
            CoveringStartPoint pt,
            AreaPolygon pFloorPoly,
            MaterialGroup pMatGroup)
        {
            var roomID = pFloorPoly.RoomID();
            var roomPtr = pMatGroup.GetFromID<Room>(roomID);
            var seamOverCut = roomPtr.FloorSeamOvercut;
            var width = pMatGroup.GetMaterialWidth();
            var startPt = pt.Pt;
            var filterPoly = new Polygon(pFloorPoly.PolyInRoom());
            filterPoly.TrimTails(16129d, true);
            if (filterPoly.Count < 3)
            {
                numPossibleCuts = 0;
                return LineSeg.Empty;
            }
            var angle = pt.Vec.Angle;
            filterPoly.AddPoint(startPt);
            filterPoly.RotateXY(Angle.ToTurnDegrees(-angle));
            startPt = filterPoly.LastPoint;
            filterPoly.RemovePoint(filterPoly.Count - 1);
            var pDueDateInRoomBoundingCube = filterPoly.GetBoundingCube();
            if (_pDoc.CreatedVersion >= 121 && pMatGroup.MaterialItem.ItemDef?.FlooringType == FlooringType.GlueDown)
            {
                seamOverCut = 0;
            }
            var forward = true;
            // A room no deeper than one material width counts as not forward, which removes the
            // seam overlap in the newer branch.
            if (pDueDateInRoomBoundingCube.DeltaY.LE(width))
            {
                forward = false;
            }
            var startShift = 0.0;
            var pos = startPt.Y;
            var increment = width;
            var buildNumber = _pDoc.BuildNumber;
            // Older builds apply the start shift only when the lay direction was not set by the
            // user and the room is forward. If the shifted start falls inside the room, the shift
            // is applied in the other direction.
            if (buildNumber < SketchBuildNumberEnum.BUILD_2018_OCT_XO)
            {
                if (!roomPtr.FloorUserLayDirection && forward)
                {
                    var deltaY = pDueDateInRoomBoundingCube.DeltaY;
                    increment -= seamOverCut;
                    if (!increment.EQ0())
                    {
                        startShift = (int)deltaY % (int)increment;
                    }
                    if (startShift > 0.0 && startShift <= roomPtr.FloorMinFillCutWidth)
                    {
                        startShift = roomPtr.FloorMinFillCutWidth - startShift;
                    }
                    else
                    {
                        startShift = 0.0;
                    }
                    pos += startShift;
                    if (pos < pDueDateInRoomBoundingCube.Hi.Y && pos > pDueDateInRoomBoundingCube.Lo.Y)
                    {
                        pos = startPt.Y - startShift;
                    }
                }
            }
            else
            {
                var deltaY = pDueDateInRoomBoundingCube.DeltaY;
                if (forward)
                {
                    increment -= seamOverCut;
                }
                if (!increment.EQ0())
                {
                    // The shift makes a thin last strip at least the minimum fill width. For
                    // example, with depth 300, width 144 and seam 3, 300 mod 141 = 18; with a
                    // minimum of 24, the shift becomes 6.
                    startShift = (int)deltaY % (int)increment;
                }
                if (startShift > 0.0 && startShift <= roomPtr.FloorMinFillCutWidth)
                {
                    startShift = roomPtr.FloorMinFillCutWidth - startShift;
                }
                else
                {
                    startShift = 0.0;
                }

                if (buildNumber < SketchBuildNumberEnum.BUILD_2019_FEB_XO)
                {
                    pos += startShift;
                    if (pos < pDueDateInRoomBoundingCube.Hi.Y && pos > pDueDateInRoomBoundingCube.Lo.Y)
                    {
                        pos = startPt.Y - startShift;
                    }
                }
                else
                {
                    // Newest builds: a start within the minimum fill width of the top or bottom
                    // edge snaps to that edge, moved outward by the shift; otherwise the shift is
                    // added.
                    var distanceToHi = Math.Abs(pDueDateInRoomBoundingCube.Hi.Y - pos);
                    var distanceToLo = Math.Abs(pDueDateInRoomBoundingCube.Lo.Y - pos);
                    if (Math.Min(distanceToHi, distanceToLo) < roomPtr.FloorMinFillCutWidth)
                    {
                        if (distanceToHi < distanceToLo)
                        {
                            pos = pDueDateInRoomBoundingCube.Hi.Y + startShift;
                        }
                        else
                        {
                            pos = pDueDateInRoomBoundingCube.Lo.Y - startShift;
                        }
                    }
                    else
                    {
                        pos += startShift;
                    }
                }
            }

            // Moves the line up in steps of width minus seam (forward) until it is not below the
            // room's top. For example, starting at 0 with top 300 and step 141, it goes 141, 282,
            // 423.
            while (pos.LT(pDueDateInRoomBoundingCube.Hi.Y))
            {
                if (forward)
                {
                    pos -= seamOverCut;
                }
                pos += width;
            }

            // Strip count: the extent from the room's bottom to the line is divided by width minus
            // seam, unless it is within width + 3, when it is divided by width + 3. For example,
            // an extent of 423 with step 141 gives 3, and an extent of 100 with width 144 gives 1.
            // If width equals seam, the count stays 1.
            var extent = pos - pDueDateInRoomBoundingCube.Lo.Y;
            var cuts = 1;
            var step = width + 3.0;
            if (extent > step)
            {
                if (!width.EQ(seamOverCut))
                {
                    cuts = (int)Math.Ceiling(extent / (width - seamOverCut));
                }
            }
            else
            {
                cuts = (int)Math.Ceiling(extent / step);
            }
            numPossibleCuts = cuts;
            if (numPossibleCuts <= 0)
            {
                numPossibleCuts = 1;
            }

            // The line spans the room box, extends 2 at both ends and is rotated back to room
            // coordinates.
            var pStart = new PointD(pDueDateInRoomBoundingCube.Lo.X, pos, 0.0);
            var pEnd = new PointD(pDueDateInRoomBoundingCube.Hi.X, pos, 0.0);
            return new LineSeg(pStart, pEnd)
                .Extend(2.0, LineSeg.ExtendDirection.Both)
                .RotateXY(Angle.ToTurnDegrees(angle));
        }

        public bool GetStopPaint()
        {
            return _stopPainting;
        }

        /// <summary>
        /// First creates or zeroes the totals for every room group and its subgroups, then adds the
        /// areas of all real Roll and Fill cuts. Finally it spreads the rest of the used roll area
        /// (material width × roll X − cut area) evenly over all rooms. For example, width 144 and
        /// roll X 1000 give 144000; with 120000 cut over 4 rooms, each room gets 6000 before the
        /// unit divisor.
        /// </summary>
        public void CreateRoomTotals(AdjacentGroups pAdjacentGroups, MaterialGroup pMatGroup)
        {
            var isMetric = _pDoc.GetIsMetric();
            AddValuesToRooms(pAdjacentGroups, pMatGroup, true, 0);

            AddCutsTotalToRoom(pMatGroup, CoveringCut.CutType.Roll, out var areaOfCuts);
            AddCutsTotalToRoom(pMatGroup, CoveringCut.CutType.Fill, out var areaOfNeeds);

            pMatGroup.SetTotRoomArea(areaOfCuts + areaOfNeeds);

            var negativeArea = areaOfNeeds + areaOfCuts;
            var nTotalGroups = 0;
            var nGroups = pAdjacentGroups.Count;

            for (var j = 0; j < nGroups; j++)
            {
                var pAGroup = pAdjacentGroups[j];
                nTotalGroups += pAGroup.Groups().Count;
            }
            if (nTotalGroups <= 0)
            {
                return;
            }
            var extraScrap = (pMatGroup.GetMaterialWidth() * pMatGroup.GetRollX() - negativeArea) / nTotalGroups;
            extraScrap /= isMetric ? (5000.0 * 5000.0) : (1524.0 * 1524.0);
            AddValuesToRooms(pAdjacentGroups, pMatGroup, false, extraScrap);
        }

        /// <summary>
        /// Appends one tab-separated line (estimate name, report name, total waste, total room
        /// area) to a fixed text file, opening and closing it on each call.
        /// </summary>
        public void WriteWaste(MaterialGroup pMatGroup)
        {
            TextWriter textWriter = new StreamWriter(@"C:\Scrap2.txt", true);
            textWriter.WriteLine(_pDoc.Host.GetEstimateName() + "\t" + pMatGroup.ReportName() + "\t" + pMatGroup.GetTotalWaste() + "\t" + pMatGroup.GetTotRoomArea());
            textWriter.Close();
        }

        /// <summary>
        /// With isInit, each room and every one of its subgroups gets its totals created or zeroed.
        /// Otherwise only the room itself receives val.
        /// </summary>
        private void AddValuesToRooms(AdjacentGroups pAdjacentGroups, MaterialGroup pMatGroup, bool isInit, double val)
        {
            var nAGroups = pAdjacentGroups.Count;

            for (var i = 0; i < nAGroups; i++)
            {
                var pAGroup = pAdjacentGroups[i];
                var groups = pAGroup.Groups();
                var nGroups = groups.Count;
                for (var j = 0; j < nGroups; j++)
                {
                    var pgs = groups[j];
                    var pFloorPtr = pMatGroup.GetFromID<Group>(pgs._id);
                    var subGroups = new Groups();

                    pFloorPtr.GetGroup().GetSubGroups(subGroups);
                    AddToRoom(pFloorPtr, pMatGroup, isInit, val);
                    if (!isInit)
                    {
                        continue;
                    }
                    foreach (Room room in subGroups)
                    {
                        AddToRoom(room, pMatGroup, true, val);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for materials with an empty Calc. Initialisation creates both keys at 0 for
        /// a new name, or zeroes them for an existing one while keeping any other keys. Later calls
        /// add val to each bucket whose ID set contains the group, so a group in both sets gets it
        /// twice.
        /// </summary>
        private void AddToRoom(Group group, MaterialGroup pMatGroup, bool isInit, double val)
        {
            if (string.IsNullOrEmpty(pMatGroup.MaterialItem.Calc))
            {
                return;
            }
            var name = BusiCore.GetFlooringGroupName(pMatGroup.MaterialItem, group);
            if (isInit)
            {
                if (!_groupTotals.ContainsKey(name))
                {
                    var newDic = new Dictionary<string, double>
                        { { "FLR_RPL", 0 }, { "FLR_RPL_BS", 0 } };
                    _groupTotals.Add(name, newDic);
                    return;
                }
                if (_groupTotals[name].ContainsKey("FLR_RPL"))
                {
                    _groupTotals[name]["FLR_RPL"] = 0;
                }
                else
                {
                    _groupTotals[name].Add("FLR_RPL", 0);
                }
                if (_groupTotals[name].ContainsKey("FLR_RPL_BS"))
                {
                    _groupTotals[name]["FLR_RPL_BS"] = 0;
                }
                else
                {
                    _groupTotals[name].Add("FLR_RPL_BS", 0);
                }
                return;
            }
            if (pMatGroup.FLR_RPL_BS.Contains(group.ID))
            {
                var bsTotal = _groupTotals[name]["FLR_RPL_BS"];
                bsTotal += val;
                // Each update goes through RoundFlooring and is then multiplied by 100, rounded by
                // SketchMath.RoundDoubleToZeroth and divided by 100.
                bsTotal = RoundFlooring(bsTotal);
                bsTotal = SketchMath.RoundDoubleToZeroth(bsTotal * 100.0) / 100.0;
                _groupTotals[name]["FLR_RPL_BS"] = bsTotal;
            }
            if (!pMatGroup.FLR_RPL.Contains(group.ID))
            {
                return;
            }
            var rplTotal = _groupTotals[name]["FLR_RPL"];
            rplTotal += val;
            rplTotal = RoundFlooring(rplTotal);
            rplTotal = SketchMath.RoundDoubleToZeroth(rplTotal * 100.0) / 100.0;
            _groupTotals[name]["FLR_RPL"] = rplTotal;
        }

        /// <summary>
        /// Sums the roll area of every cut of the given type into the out value in raw units, and
        /// adds the same area, divided by the metric or imperial divisor, to the group's bucket. It
        /// depends on AddValuesToRooms having created the group's entry first.
        /// </summary>
        private void AddCutsTotalToRoom(MaterialGroup pMatGroup, CoveringCut.CutType type, out double areaOfCuts)
        {
            areaOfCuts = 0;
            var nCuts = pMatGroup.GetNumCuts(type);
            for (var i = 0; i < nCuts; i++)
            {
                var pCut = pMatGroup.GetCut(i, type);
                var pRollPoly = new Polygon(pCut.PolyOnRoll());
                var pRoom = pMatGroup.GetFromID<Room>(pCut.RoomID());
                var name = BusiCore.GetFlooringGroupName(pMatGroup.MaterialItem, pRoom);
                // Cuts in ordinary rooms and stair pieces count under "FLR_RPL"; non-stair cuts
                // inside a staircase count under "FLR_RPL_BS".
                var indx = !pRoom.IsA(TypeID.Staircase) || pCut.IsStairPiece() ? "FLR_RPL" : "FLR_RPL_BS";
                var totals = _groupTotals[name][indx];
                areaOfCuts += pRollPoly.AreaXY();
                totals += pRollPoly.AreaXY() / (_isMetric ? (5000.0 * 5000.0) : (1524.0 * 1524.0));
                _groupTotals[name][indx] = totals;
            }
        }

        /****************************************************************/
        /*																*/
        /*	Try to perturb the intersect a limited number of times		*/
        /*																*/
        /****************************************************************/
        private static bool MultiTryIntersectPoly(
            Polygon origPoly,
            Polygon polyToIntersectWith,
            Polygons AminB,
            Polygons AandB,
            Polygons BminA)
        {
            // Retries a failed intersection by growing the shapes by 3 each time. Phase one grows
            // polyToIntersectWith for up to 11 tries and restores it if none succeeds. Phase two
            // then grows origPoly for up to 11 tries without restoring it. On success, whichever
            // polygon was grown stays grown, by 3 per try made.
            var copyPolyToIntersectWith = new Polygon(polyToIntersectWith);
            var intersects = false;
            var i = 0;
            while (!intersects)
            {
                if (i > FUTILE_ATTEMPTS)
                {
                    break;
                }
                polyToIntersectWith.InflateCarpetPolyUniformXY(3.0);
                AminB.Clear();
                AandB.Clear();
                BminA.Clear();
                intersects = origPoly.IntersectXY(polyToIntersectWith, AminB, AandB, BminA);
                ++i;
            }
            if (!intersects)
            {
                polyToIntersectWith.Set(copyPolyToIntersectWith);
            }
            i = 0;
            while (!intersects)
            {
                if (i > FUTILE_ATTEMPTS)
                {
                    return false;
                }
                origPoly.InflateCarpetPolyUniformXY(3.0);
                AminB.Clear();
                AandB.Clear();
                BminA.Clear();
                intersects = origPoly.IntersectXY(polyToIntersectWith, AminB, AandB, BminA);
                ++i;
            }
            return true;
        }

        /// <summary>
        /// Builds a new collection from the groups of the document's MaterialGroupSketchObject
        /// children, which can differ from the groups set for the next Execute.
        /// </summary>
        public MaterialGroups MaterialGroups()
        {
            var replace = new MaterialGroups();
            foreach (MaterialGroupSketchObject grp in _pDoc.ChildrenOfType<MaterialGroupSketchObject>())
            {
                var group = grp.Group;
                replace.Add(group);
            }
            return replace;
        }

        /// <summary>
        /// Same as asking for NONE, which reads the "FLR_RPL" total.
        /// </summary>
        public double GetFlooringReplaceTotalsByGroup(string grpID)
        {
            return GetFlooringReplaceTotalsByGroup(grpID, StairSections.NONE);
        }

        /// <summary>
        /// Returns 0 when the group or its "FLR_RPL" key is missing. NONE and Stairs read
        /// "FLR_RPL", Landing reads "FLR_RPL_BS", and a value with both flags matches neither test
        /// and gives 0.
        /// </summary>
        public double GetFlooringReplaceTotalsByGroup(string grpID, StairSections stair)
        {
            return _groupTotals.ContainsKey(grpID) &&
                   _groupTotals[grpID].ContainsKey("FLR_RPL")
                ? stair == StairSections.NONE || stair == StairSections.Stairs
                    ? _groupTotals[grpID]["FLR_RPL"]
                    : (stair == StairSections.Landing)
                        ? _groupTotals[grpID]["FLR_RPL_BS"]
                        : 0
                : 0;
        }

        /// <summary>
        /// Returns the group's "-" entry, or 0 when the group or the key is absent.
        /// </summary>
        public double GetFlooringRemoveTotalsByGroup(string grpID)
        {
            return _groupTotals.ContainsKey(grpID) &&
                   _groupTotals[grpID].ContainsKey("-")
                ? _groupTotals[grpID]["-"]
                : 0;
        }
    }
}
