/*
 * Builds and draws a room's floor and ceiling geometry, and sets a room's default properties when
 * it is constructed. FillRenderList sends the floor first and then the ceiling.
 * CreateCeilingRenderList picks a builder by ceiling type, and every builder ends in
 * TesselateCeilingPolygons, which tags its output as ceiling. Tray ceilings use
 * GetTrayCeilingPolys to derive their geometry from the room outline, the _tray settings and the
 * ceiling height; the 2D drawing and the 3D render list both share it. GetFloorPolygons assembles
 * the floor outline with merged holes, and GetFloorOpeningPolygons builds floor strips under wall
 * openings. _interiorPoly is the outline that all of these read.
 */
using System.Linq;
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Sys.Extras;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /**
     * Defines a room with properties like ceiling height.
     * This serves as the base class for other room types.
     * It also serves as the container class for the contents of its group,
     * like walls.
     */
    [Serializable]
    public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        private const int TOO_MANY_POINTS = 0x3E8;
        private static bool _lastVarDefRequestWasNonLineItem;
        private static bool _lastVarDefWasMetric;

        /// <summary>
        /// IDs of the room's walls; Construct starts it empty, and GetFloorOpeningPolygons resolves
        /// each entry with GetByID.
        /// </summary>
        protected SktIDs _walls;
        protected double _floorHeight;
        protected double _latitude;
        protected double _longitude;
        protected bool _above;
        protected CeilingTypeID _ceilingType;
        protected double _baseCeilingHeight;
        protected uint _flags;
        protected int _ceilingColor;
        protected int _floorColor;
        protected int _ceilingTextureID;
        protected int _floorTextureID;
        protected SktMaterialInfo _renderMaterialCeiling;
        protected SktMaterialInfo _renderMaterialFloor;
        protected PointD _floorFrameOrient;
        protected double _flooringMinFillCut;
        protected double _flooringMinFillCutWidth;
        protected double _seamOverCut;
        protected double _roomOverCut;
        protected int _maxNumFillPieces;
        protected CoveringStartPoint _flooringRollFromHere;
        protected bool _useFlooringRollFromHere;
        protected bool _useGroupLayDirection;
        protected PointD _layDirectionVec;
        protected SktID _layGroupID;
        protected bool _autoELEDone;
        protected bool _autoPLMDone;
        protected bool _useFloorScrap;
        protected FloorConstructionID _floorConstruction;
        protected SktID _attachedRoof;
        protected FramingCenterID _floorCenters;
        protected string _floorJoists;
        protected string _rimBoard;
        protected string _floorSheathing;
        protected string _floorBeams;
        protected bool _floorDoBeams;
        protected double _slabThickness;
        protected bool _slabIsReinforced;
        protected string _slabRebarSize;
        protected double _slabVertSpacing;
        protected double _slabHorzSpacing;
        protected int _carpetStartingWallID;
        protected SktID _waterMitigationZoneId;
        /// <summary>
        /// Room outline used as the floor outline, the floor texture anchor and the fallback tray
        /// outline. It starts as an empty polygon.
        /// </summary>
        protected Polygon _interiorPoly;
        protected PathInfo _interiorPolyPath;
        protected List<SktID> _vertIDMap;
        protected int _currID;
        protected int _numHiddenVars;
        protected bool? _cachedHasFlooring;
        /// <summary>
        /// Tray settings read by GetTrayCeilingPolys: height raises the recessed ring, and
        /// openingDistance and recessedDistance set the two offsets from the outline. Construct
        /// assigns its members directly from DimDefs defaults.
        /// </summary>
        private TRAY _tray;
        /// <summary>
        /// The six cast-beam names stay empty unless Construct finds a metric room with a price
        /// list available.
        /// </summary>
        private string _castBeamBeamBlock;
        private string _castBeamInsulation;
        private string _castBeamSlab;
        private string _castBeamReinforce;
        private string _castBeamReinforceMesh;
        private string _castBeamFloorScreed;

        /// <summary>
        /// Maps the ceiling type's integer value to resource key CEILING_TYPE_n; for example, value
        /// 3 returns the string for CEILING_TYPE_3. Any value outside 0 to 6 returns an empty
        /// string. The array is rebuilt on every call, so all seven strings are looked up each
        /// time.
        /// </summary>
        public static string GetCeilingTypeUIName(CeilingTypeID type)
        {
            string[] names = new string[]
            {
                RC.GetStr("CEILING_TYPE_0"),
                RC.GetStr("CEILING_TYPE_1"),
                RC.GetStr("CEILING_TYPE_2"),
                RC.GetStr("CEILING_TYPE_3"),
                RC.GetStr("CEILING_TYPE_4"),
                RC.GetStr("CEILING_TYPE_5"),
                RC.GetStr("CEILING_TYPE_6")
            };
            int index = (int)type;
            if (index < 0 || index >= names.Length)
                return "";
            return names[index];
        }

        public Polygon GetPolygon()
        {
            return InteriorPolygon;
        }

        public Group GetLocalGroup()
        {
            return GetGroup();
        }

        /// <summary>
        /// The room is itself the group that holds its contents, so it returns itself rather than
        /// its parent group.
        /// </summary>
        public Group GetContainedGroup()
        {
            return this;
        }

        /// <summary>
        /// Chains to Group first and then adds Room, so a room's type set holds every Group type
        /// plus Room. Derived room types can call this to extend the set further.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Room);
        }

        /// <summary>
        /// Builds a new type set by running AddToTypeIDs on an empty TypeIDs.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Plain rooms pass TypeID.Room with the shared _typeIDs set. Derived types use the
        /// protected constructor to supply their own type and set, and both constructors run
        /// Construct.
        /// </summary>
        public Room(ObjectsContainer container, SktID objID)
            : base(container, TypeID.Room, objID, _typeIDs)
        {
            Construct();
        }

        protected Room(ObjectsContainer container, TypeID sketchType, SktID objID, TypeIDs typeIDs)
            : base(container, sketchType, objID, typeIDs)
        {
            Construct();
        }

        /// <summary>
        /// UpdateLabelBitmap runs before any field below is set. Every other field gets a fixed or
        /// DimDefs/DrawProps default, and the colours come from the current ceiling and floor
        /// surface draw properties.
        /// </summary>
        private void Construct()
        {
            UpdateLabelBitmap();
            _walls = new SktIDs(Array.Empty<SktID>());
            _floorHeight = 0.0;
            _latitude = 0.0;
            _longitude = 0.0;
            _ceilingType = CeilingTypeID.FLAT_CEILING;
            _baseCeilingHeight = DimDefs.DefaultCeilingHeight;
            _ceilingColor = DrawProps.GetDrawProp(DrawingProps.CEILING_SURFACE).FillColor;
            _floorColor = DrawProps.GetDrawProp(DrawingProps.FLOOR_SURFACE).FillColor;
            _ceilingTextureID = 0;
            _floorTextureID = 0;
            _flags = 0;
            _above = true;
            _tray.height = DimDefs.DefaultTrayHeight;
            _tray.openingDistance = DimDefs.DefaultTrayDistance;
            _tray.recessedDistance = DimDefs.DefaultTrayRecessDistance;
            _floorJoists = string.Empty;
            _rimBoard = string.Empty;
            _floorSheathing = string.Empty;
            _floorBeams = string.Empty;
            _floorDoBeams = false;
            _castBeamBeamBlock = string.Empty;
            _castBeamInsulation = string.Empty;
            _castBeamSlab = string.Empty;
            _castBeamReinforce = string.Empty;
            _castBeamReinforceMesh = string.Empty;
            _castBeamFloorScreed = string.Empty;
            _slabThickness = 508.0;
            _slabIsReinforced = true;
            _slabRebarSize = string.Empty;
            _slabVertSpacing = 762.0;
            _slabHorzSpacing = 762.0;
            _autoELEDone = false;
            _autoPLMDone = false;
            _useFlooringRollFromHere = false;
            _useGroupLayDirection = false;
            _useFloorScrap = true;
            _waterMitigationZoneId = SktID.None;
            _interiorPoly = new Polygon();
            _interiorPolyPath = new PathInfo(true);
            _vertIDMap = new List<SktID>();
            _attachedRoof = SktID.None;
            _numHiddenVars = 1;

            // The cast-beam defaults are looked up only for metric rooms. If GetIPriceList(false)
            // returns null, all six stay empty.
            if (GetIsMetric())
            {
                IHost host = Host;
                IPriceList priceList = host.GetIPriceList(false);
                if (priceList != null)
                {
                    string profileCode = host.ProfileCode;
                    ISketchTranslator translator = host.Translator;
                    _castBeamBeamBlock = priceList.GetDefaultPersistName("SKDDCBBB", profileCode, translator);
                    _castBeamInsulation = priceList.GetDefaultPersistName("SKDDCBI", profileCode, translator);
                    _castBeamSlab = priceList.GetDefaultPersistName("SKDDCBS", profileCode, translator);
                    _castBeamReinforce = priceList.GetDefaultPersistName("SKDDCBR", profileCode, translator);
                    _castBeamReinforceMesh = priceList.GetDefaultPersistName("SKDDCBRM", profileCode, translator);
                    _castBeamFloorScreed = priceList.GetDefaultPersistName("SKDDCBFS", profileCode, translator);
                }
            }
        }

        /// <summary>
        /// Draws the tray ceiling in plan. It does nothing unless the ceiling type is tray and the
        /// selective view mode is not HIDE.
        /// </summary>
        private void DrawTrayCeiling(DisplayParams dp)
        {
            SelectiveViewMode selectiveViewMode = GetSelectiveViewMode(_piElementType,
             _piElementClass, dp, false);
            if (_ceilingType != CeilingTypeID.TRAY_CEILING ||
            selectiveViewMode == SelectiveViewMode.HIDE)
                return;

            // In enhanced, subtle-outline or outline drawing, the tray goes to z-order 0;
            // otherwise it goes to RenderDrawOrder.CEILING (1), above the floor.
            bool v = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.ENHANCE) ||
            dp.view.IsDisplayFlagOn(DisplayFlags.SUBTLE_OUTLINE) ||
            selectiveViewMode == SelectiveViewMode.OUTLINE;
            dp.engine.SetZOrder(v ? 0 : (int)RenderDrawOrder.CEILING);

            Polygon openingPoly = new Polygon();
            Polygon recessedPoly = new Polygon();
            Polygons trayPolys = new Polygons();
            RenderFillType renderFillType;

            // When valid tray geometry exists, each side quad is filled. Otherwise only the
            // interior outline is stroked, so a tray that cannot be built still shows the room.
            if (GetTrayCeilingPolys(openingPoly, recessedPoly, trayPolys))
            {
                DrawingProps trayFillPropID = (selectiveViewMode ==
              SelectiveViewMode.OUTLINE) ? DrawingProps.CEILING_SURFACE :
              DrawingProps.CEILING_SURFACE;
                StandardSetDrawProps(dp, trayFillPropID, out renderFillType);

                foreach (Polygon poly in trayPolys)
                    dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
            }
            else
            {
                StandardSetDrawProps(dp, DrawingProps.CEILING_SURFACE, out renderFillType);
                dp.engine.Polygon(_interiorPoly, RenderFillType.RFT_OUTLINE);
            }
        }

        /// <summary>
        /// Gives the 3D tray pieces. borderPolys holds the flat ceiling outline followed by the
        /// opening ring, recessedPoly is the raised top, and trayPolys are the slanted sides. The
        /// out values are allocated before the geometry is tried, so callers get empty objects
        /// rather than nulls when it returns false.
        /// </summary>
        public bool GetTrayCeilingPolys3D(out Polygons borderPolys,
    out Polygon recessedPoly, out Polygons trayPolys)
        {
            Polygon ceilingPoly = GetFlatCeilingPolygon();
            Polygon openingPoly = new Polygon();
            borderPolys = new Polygons(2);
            recessedPoly = new Polygon(ceilingPoly.Count);
            trayPolys = new Polygons(ceilingPoly.Count);
            if (!GetTrayCeilingPolys(openingPoly, recessedPoly, trayPolys))
                return false;
            PointD trayNormal = ceilingPoly.GetSurfaceNormal();
            borderPolys.Add(ceilingPoly);
            PointD openingPolyNormal = openingPoly.GetSurfaceNormal();
            // The opening is reversed when it faces the same way as the ceiling, so that it faces
            // opposite the outline. This follows the same hole convention that GetFloorPolygons
            // uses before tessellation.
            if (openingPolyNormal == trayNormal)
                openingPoly.Reverse();
            borderPolys.Add(openingPoly);
            return true;
        }

        /// <summary>
        /// Tessellates in three passes: the border ring (outline plus opening), the recessed top,
        /// and then each side quad on its own. One scratch list is reused across all passes.
        /// </summary>
        private void CreateTrayRenderList(View view)
        {
            Polygons borderPolys, trayPolys;
            Polygon recessedPoly;
            if (!GetTrayCeilingPolys3D(out borderPolys,
        out recessedPoly, out trayPolys))
                return;
            TesselateCeilingPolygons(borderPolys, view);
            Polygons scratchTray = new Polygons();
            scratchTray.Add(recessedPoly);
            TesselateCeilingPolygons(scratchTray, view);
            foreach (Polygon p in trayPolys)
            {
                scratchTray.Clear();
                scratchTray.Add(p);
                TesselateCeilingPolygons(scratchTray, view);
            }
        }

        /// <summary>
        /// Uses the room's own tray settings; the overload below takes any TRAY, so the geometry
        /// can be computed for other settings.
        /// </summary>
        private bool GetTrayCeilingPolys(Polygon openingPoly, Polygon recessedPoly,
            Polygons trayPolys)
        {
            return GetTrayCeilingPolys(_tray, openingPoly, recessedPoly, trayPolys);
        }

        /// <summary>
        /// Fills the opening ring, the recessed top and one side quad per opening edge. It returns
        /// false on the first rule that fails, and the output polygons may then be partly filled.
        /// </summary>
        private bool GetTrayCeilingPolys(TRAY tray, Polygon openingPoly,
            Polygon recessedPoly, Polygons trayPolys)
        {
            // Any arced wall with a non-zero arc height rules out a tray ceiling.
            foreach (Wall w in this.GetWalls())
            {
                if (w.IsArcedWall && !SktMathExt.EQ0(w.ArcHeight))
                    return false;
            }
            Polygon baseCeiling = GetRoomPolygon(false,true);
            CarpetPolygonInflate inf = new CarpetPolygonInflate(false);
            // Both rings start as copies of the outline. The opening is offset by openingDistance,
            // and the recessed ring by openingDistance plus recessedDistance; for example, 10 and
            // 5 put the recessed ring 15 from the outline.
            openingPoly.Set(baseCeiling);
            recessedPoly.Set(baseCeiling);

            if (!inf.InflateUniformXY(openingPoly, tray.openingDistance, true))
                return false;

            if (!inf.InflateUniformXY(recessedPoly, tray.openingDistance + tray.recessedDistance,true))
                return false;

            // Self-intersecting offsets are rejected. For a quadrilateral, the corner P2 of the
            // recessed ring must also lie farther from the opening's P0 than the recessed P0 does.
            if (openingPoly.SelfIntersect() || recessedPoly.SelfIntersect())
                return false;

            // Example: a 100 by 100 square inset by 10 and then 15 puts the opening P0 at (10,10),
            // the recessed P0 at (15,15), about 7.07 away, and the recessed P2 at (85,85), about
            // 106 away, so the check passes.
            if (baseCeiling.Count == 4)
            {
                PointD p0 = openingPoly.P0;
                double dist = PointD.Vector(p0, recessedPoly.P0).Magnitude;
                double diagDist = PointD.Vector(p0, recessedPoly.P2).Magnitude;
                if (diagDist <= dist)
                    return false;
            }

            // Area checks with tolerant comparisons: neither ring may exceed the outline's area,
            // and the recessed ring may not exceed the opening's area, so both must come out
            // inside the room.
            double borderArea = baseCeiling.AreaXY();
            double openingArea = openingPoly.AreaXY();
            double recessedArea = recessedPoly.AreaXY();
            if (SktMathExt.GT(openingArea, borderArea) || SktMathExt.GT(recessedArea, borderArea))
                return false;

            if (SktMathExt.LT(openingArea, recessedArea))
                return false;

            if (baseCeiling.IntersectXY(recessedPoly))
                return false;

            // If the offsets left the rings with different vertex counts, the opening is rebuilt
            // by offsetting the recessed ring by recessedDistance alone. The rebuilt opening is
            // only checked against the outline.
            if (openingPoly.Count != recessedPoly.Count)
            {
                CarpetPolygonInflate trayInflate = new CarpetPolygonInflate();
                openingPoly.Set(recessedPoly);
                trayInflate.InflateUniformXY(openingPoly, tray.recessedDistance);
                if (baseCeiling.IntersectXY(openingPoly))
                    return false;
            }

            // The opening sits at the floor elevation plus _baseCeilingHeight plus
            // FloorLevelOffset, and the recessed ring sits tray.height above that. For example,
            // elevation 0, height 96, offset 0 and tray height 12 give 96 and 108.
            double floorElev = GetLevel().FloorElev;
            double ceilingZ = floorElev + _baseCeilingHeight + FloorLevelOffset;
            openingPoly.SetZs(ceilingZ);
            recessedPoly.SetZs(ceilingZ + tray.height);

            // The label position serves as an inward target when matching opening vertices to
            // recessed vertices on rings with unequal counts.
            PointD labelPos = GetAutoLabelPosition();
            int ni = openingPoly.Count;
            int nj = recessedPoly.Count;
            // The recessed ring is rotated so that its start is the vertex closest in XY to the
            // opening's P0. Side i of both rings then faces the same wall. The tolerant LT keeps
            // the earlier index on near-ties.
            if (ni > 0 && nj > 0)
            {
                PointD p0 = openingPoly.P0;
                double dist = p0.Distance2D(recessedPoly.P0);
                int closestIndex = 0;
                for (int i = 1; i < nj; i++)
                {
                    double currDist = p0.Distance2D(recessedPoly[i]);
                    if (SktMathExt.LT(currDist, dist))
                    {
                        dist = currDist;
                        closestIndex = i;
                    }
                }
                recessedPoly.ShiftStartTo(closestIndex);
            }
            for (int i = 0; i < openingPoly.Count; ++i)
            {
                PointD startA, endA;
                openingPoly.GetSide(i, out startA, out endA);
                Polygon trayPolygon = new Polygon();
                trayPolygon.AddPoint(startA);
                trayPolygon.AddPoint(endA);
                // With equal counts, each quad runs startA, endA, endB, startB, which closes the
                // ring of four points without crossing.
                if (openingPoly.Count == baseCeiling.Count &&
                 recessedPoly.Count == baseCeiling.Count)
                {
                    PointD startB, endB;
                    recessedPoly.GetSide(i, out startB, out endB);
                    trayPolygon.AddPoint(endB);
                    trayPolygon.AddPoint(startB);
                }
                else
                {
                    // Otherwise each opening end (endA first, then startA) starts with its nearest
                    // recessed vertex, found against the PointD.Max seed. A segment from that end
                    // towards the label position then tests every recessed side. Where it crosses
                    // nearer than the current pick, the side endpoint nearer the crossing replaces
                    // it.
                    for (int j = 0; j < 2; j++)
                    {
                        PointD firstA = j == 0 ? endA : startA;
                        PointD secondB = PointD.Max;
                        foreach (PointD ptB in recessedPoly)
                        {
                            if (firstA.Distance2D(ptB) < firstA.Distance2D(secondB))
                                secondB = ptB;
                        }
                        LineSeg outLine = new LineSeg(firstA, labelPos);
                        for (int k = 0; k < recessedPoly.Count; k++)
                        {
                            LineSeg inLine = recessedPoly.GetSide(k);
                            PointD iPt;
                            uint result;
                            bool cl;
                            if (outLine.IntersectsXY(inLine, out result, out cl, out iPt))
                            {
                                if (firstA.Distance2D(iPt) < firstA.Distance2D(secondB))
                                {
                                    PointD iF = inLine.P0;
                                    PointD iL = inLine.P1;
                                    if (iPt.Distance2D(iF) < iPt.Distance2D(secondB))
                                        secondB = iF;
                                    if (iPt.Distance2D(iL) < iPt.Distance2D(secondB))
                                        secondB = iL;
                                }
                            }
                        }
                        trayPolygon.AddPoint(secondB);
                    }
                }
                // Side quads are tested for self-intersection only when recessedDistance is
                // non-zero. One bad quad rejects the whole tray.
                if (!SktMathExt.EQ0(tray.recessedDistance) && trayPolygon.SelfIntersect())
                    return false;
                trayPolys.Add(trayPolygon);
            }
            return true;
        }

        /// <summary>
        /// Tessellates a set of polygons as one ceiling surface, passing each polygon's normal as
        /// x, y, z triples alongside it. When the view's ceiling texture has a non-zero ID, the
        /// coordinates are anchored at the first polygon's first point and its side vector 1.
        /// Otherwise an untextured polygon is emitted; both cases are tagged CEILING.
        /// </summary>
        private void TesselateCeilingPolygons(Polygons polys, View view)
        {
            List<double> bndAdd = new List<double>();
            foreach (Polygon poly in polys)
            {
                PointD n = poly.GetSurfaceNormal();
                bndAdd.Add(n.X);
                bndAdd.Add(n.Y);
                bndAdd.Add(n.Z);
            }
            Texture tex = new Texture(GetCeilingTextureID(view), Host);
            int texID = tex.GetID();
            TessInfo ceilingTess = new TessInfo();
            ceilingTess.Tesselate(polys, bndAdd);
            GeomD texPolygon;
            if (texID != 0)
            {
                texPolygon = new GeomD();
                PointD firstLocation = polys[0].P0;
                PointD lineLocation = polys[0].GetSideVector(1);
                tex.CalculateCoords(ceilingTess, firstLocation, lineLocation, texPolygon);
                RenderList.TexturedPolygon(ceilingTess, texPolygon.GetPoints(), texID,
                                        (long)RenderTag.CEILING);
            }
            else
                RenderList.Polygon(ceilingTess, (long)RenderTag.CEILING);
        }

        /// <summary>
        /// Ceiling types not listed here add nothing to the render list.
        /// </summary>
        private void CreateCeilingRenderList(View view)
        {
            switch (CeilingType)
            {
                case CeilingTypeID.FLAT_CEILING:
                    CreateFlatCeilingRenderList(view);
                    break;

                case CeilingTypeID.SLOPED_CEILING:
                    CreateSlopedCeilingRenderList(view);
                    break;
                case CeilingTypeID.PEAKED_CEILING:
                    CreatePeakedCeilingRenderList(view);
                    break;

                case CeilingTypeID.TRAY_CEILING:
                    CreateTrayRenderList(view);
                    break;

                case CeilingTypeID.ATTIC_CEILING:
                    CreateAtticCeilingRenderList(view);
                    break;
            }
        }

        /// <summary>
        /// The room polygon is flattened to Z 0 and then raised by CeilingHeight plus the level's
        /// floor elevation plus FloorLevelOffset. Only the Z of the offset is ever non-zero; for
        /// example, 96, 120 and 0 put every vertex at 216.
        /// </summary>
        public Polygon GetFlatCeilingPolygon()
        {
            PointD offset = PointD.Origin;
            Polygon ceilingPoly = GetRoomPolygon(false, false);
            ceilingPoly.SetZs(0.0);
            offset = new PointD(offset.X, offset.Y, CeilingHeight + GetLevel().FloorElev +
            FloorLevelOffset);
            ceilingPoly.Translate(offset);
            return ceilingPoly;
        }

        private void CreateFlatCeilingRenderList(View view)
        {
            Polygon ceilingPoly = GetFlatCeilingPolygon();
            Polygons scratchCeiling = new Polygons();
            scratchCeiling.Add(ceilingPoly);
            TesselateCeilingPolygons(scratchCeiling, view);
        }

        /// <summary>
        /// Starts from the flat ceiling and projects each vertex's Z onto the slope plane. Without
        /// a sloped ceiling, the flat polygon is returned.
        /// </summary>
        public Polygon GetSlopedCeilingPolygon()
        {
            Polygon slopedCeilingPoly = GetFlatCeilingPolygon();
            SlopedCeiling sCeiling = GetSlopedCeiling();

            if (sCeiling != null)
            {
                PlaneEq slopeEq = sCeiling.Eq;
                slopedCeilingPoly.ProjectZToPlane(slopeEq);
            }
            return slopedCeilingPoly;
        }

        private void CreateSlopedCeilingRenderList(View view)
        {
            Polygon slopedCeilingPoly = GetSlopedCeilingPolygon();
            Polygons scratchCeiling = new Polygons();
            scratchCeiling.Add(slopedCeilingPoly);
            TesselateCeilingPolygons(scratchCeiling, view);
        }

        /// <summary>
        /// Fills face 0 and face 1 of the peaked ceiling into new lists.
        /// </summary>
        public void GetPeakedCeilingPolygons(out Polygons face0Polys, out Polygons face1Polys)
        {
            PeakedCeiling peakedCeiling = GetPeakedCeiling();
            face0Polys = new Polygons();
            face1Polys = new Polygons();
            peakedCeiling.GetFacePolys(0, face0Polys);
            peakedCeiling.GetFacePolys(1, face1Polys);
        }

        private void CreatePeakedCeilingRenderList(View view)
        {
            Polygons peakedCeilingPolys0, peakedCeilingPolys1;
            GetPeakedCeilingPolygons(out peakedCeilingPolys0, out peakedCeilingPolys1);
            TesselateCeilingPolygons(peakedCeilingPolys0, view);
            TesselateCeilingPolygons(peakedCeilingPolys1, view);
        }

        /// <summary>
        /// Fills the attic ceiling's three faces. CreateAtticCeilingRenderList treats them as left,
        /// right and base.
        /// </summary>
        public void GetAtticCeilingPolygons(out Polygons face0Polys,
        out Polygons face1Polys,out Polygons face2Polys)
        {
            AtticCeiling atticCeiling = GetAtticCeiling();
            face0Polys = new Polygons();
            face1Polys = new Polygons();
            face2Polys = new Polygons();
            atticCeiling.GetFacePolys(0, face0Polys);
            atticCeiling.GetFacePolys(1, face1Polys);
            atticCeiling.GetFacePolys(2, face2Polys);
        }

        private void CreateAtticCeilingRenderList(View view)
        {
            Polygons leftPolys, rightPolys, baseCeilingPolys;
            GetAtticCeilingPolygons(out leftPolys, out rightPolys, out baseCeilingPolys);
            TesselateCeilingPolygons(leftPolys, view);
            TesselateCeilingPolygons(rightPolys, view);
            TesselateCeilingPolygons(baseCeilingPolys, view);
        }

        /// <summary>
        /// The floor is added before the ceiling.
        /// </summary>
        private void FillRenderList(View view)
        {
            CreateFloorRenderList(view);
            CreateCeilingRenderList(view);
        }

        /// <summary>
        /// Emits the floor tessellation tagged FLOOR. A textured floor is anchored at the interior
        /// polygon's first point, with its side vector 1 normalised as the direction.
        /// </summary>
        private void CreateFloorRenderList(View view)
        {
            TessInfo tessInfo = GetFloorTessellation();
            Texture tex = new Texture(GetFloorTextureID(view), Host);
            int texID = tex.GetID();
            if (texID != 0)
            {
                GeomD texPolygon = new GeomD();
                PointD insidePt = _interiorPoly.GetPoint(0);
                PointD lineVec = _interiorPoly.GetSideVector(1);
                lineVec = lineVec.Normalize();

                tex.CalculateCoords(tessInfo, insidePt, lineVec, texPolygon);
                RenderList.TexturedPolygon(tessInfo, texPolygon.GetPoints(), texID,
                                        (long)RenderTag.FLOOR);
                // Concrete floors are emitted a second time, moved down by SlabThickness and
                // tagged FLOOR_OTHERSIDE. Translate changes tessInfo itself, so it must come after
                // the top face is sent; for example, a thickness of 508 puts the second copy 508
                // below.
                if (FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    PointD translation =
                    new PointD(0.0, 0.0, -SlabThickness);
                    tessInfo.Translate(translation);
                    RenderList.TexturedPolygon(tessInfo, texPolygon.GetPoints(), texID,
                                           (long)RenderTag.FLOOR_OTHERSIDE);
                }
            }
            else
            {
                RenderList.Polygon(tessInfo, (long)RenderTag.FLOOR);
                if (FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    PointD translation = new PointD(0.0, 0.0, -SlabThickness);
                    tessInfo.Translate(translation);
                    RenderList.Polygon(tessInfo, (long)RenderTag.FLOOR_OTHERSIDE);
                }
            }
        }

        /// <summary>
        /// Returns a list holding one Polygons: the room outline first, then the hole polygons. The
        /// holes come from sector holes and hole shapes on the surface, are raised by
        /// FloorLevelOffset, and are reversed unless they already face opposite the room's normal.
        /// </summary>
        public List<Polygons> GetFloorPolygons()
        {
            List<Polygons> entireFloorPolys = new List<Polygons>();
            PointD trans = new PointD(0.0, 0.0, FloorLevelOffset);
            Polygons floorPolys = new Polygons();
            PointD normal = this.InteriorPolygon.GetSurfaceNormal();
            Sectors sectors = new Sectors();
            GetSectorsForDisplay(sectors);

            foreach (Sector s in sectors)
            {
                if (s.Hole)
                {
                    Polygon sectorPoly = s.InteriorPolygon;
                    sectorPoly.Translate(trans);
                    PointD sectorNormal = sectorPoly.GetSurfaceNormal();
                    if (!normal.IsOpposite(sectorNormal))
                        sectorPoly.Reverse();
                    floorPolys.Add(sectorPoly);
                }
            }

            foreach (Shape onSurf in ShapeIterator.GetShapesOnSurface(this))
            {
                if (onSurf.Hole)
                {
                    Polygon shapePoly = onSurf.GetPolygon();
                    shapePoly.Translate(trans);
                    PointD shapeNormal = shapePoly.GetSurfaceNormal();
                    if (!normal.IsOpposite(shapeNormal))
                        shapePoly.Reverse();
                    floorPolys.Add(shapePoly);
                }
            }

            // Merges overlapping or nested holes. The first partner j found for slot i ends that
            // slot's pass: on a union, j takes the merged shape and i is emptied. In the first
            // containment case, i's polygon moves into j; in the second, i is dropped. Emptied
            // slots stay in the list. Example: holes A, B and C where A overlaps B leave slot 0
            // empty and slot 1 holding A∪B, which is then compared with C.
            for (int i = 0; i < floorPolys.Count; i++)
            {
                for (int j = i + 1; j < floorPolys.Count; j++)
                {
                    Polygon jointPoly = new Polygon();
                    if (floorPolys[i].UnionXY(floorPolys[j], jointPoly))
                    {
                        floorPolys[j].Set(jointPoly);
                        floorPolys[i].Clear();
                        break;
                    }
                    else if (floorPolys[i].IsPolyInsidePoly(floorPolys[j]))
                    {
                        floorPolys[j].Set(floorPolys[i]);
                        floorPolys[i].Clear();
                        break;
                    }
                    else if (floorPolys[j].IsPolyInsidePoly(floorPolys[i]))
                    {
                        floorPolys[i].Clear();
                        break;
                    }
                }
            }

            // The room outline goes first, forced counter-clockwise, since the tessellator takes
            // the first polygon as the outline. The holes were turned to face opposite the
            // interior normal.
            Polygon original = new Polygon(_interiorPoly);
            if (!original.IsCCWXY())
                original.Reverse();

            floorPolys.Insert(0, original);
            entireFloorPolys.Add(floorPolys);
            return entireFloorPolys;
        }

        /// <summary>
        /// Collects floor strips under wall openings from every wall of the room. Walls whose
        /// thickness EQ(0.0, 1.0) reports as zero are skipped, and arced walls take their own path.
        /// </summary>
        public Polygons GetFloorOpeningPolygons()
        {
            Polygons floorOpeningPolys = new Polygons();

            foreach (SktID id in _walls)
            {
                Wall wall = GetByID<Wall>(id);
                if (!wall.Thickness.EQ(0.0, 1.0))
                {
                    if (wall.IsArcedWall)
                        GetFloorOpeningPolygonsArcedWall(wall, floorOpeningPolys);
                    else
                        GetFloorOpeningPolygonsWall(wall, floorOpeningPolys);
                }
            }
            return floorOpeningPolys;
        }

        /// <summary>
        /// Adds one quad per opening that either starts at base height 0 or covers the whole wall.
        /// Each quad spans from the opening's baseline, across the wall thickness along this room's
        /// wall-side normal.
        /// </summary>
        protected void GetFloorOpeningPolygonsWall(Wall wall, Polygons floorOpeningPolys)
        {
            IEnumerable<WallOpening> allOpenings = wall.GetAllOverlappingWallOpenings();
            if (!allOpenings.Any())
                return;
            int wallSide = wall.GetSide(ID);
            // Wall sides are numbered 0 and 1, so the opposite side is 1 minus this room's side.
            int oppSide = 1 - wallSide;
            PointD wallNormal = wall.GetSurface(wallSide).GetSurfaceNormal();
            SktID oppRoomID = wall.GetRoomID(oppSide);
            PointD translationVec;
            PointD onWallOffset;
            // With no room beyond the wall, or this same room on both sides, the strip covers the
            // full thickness: the baseline shifts back by half and the far edge lies one full
            // thickness beyond it. For example, thickness 6 spans from -3 to +3 about the
            // baseline. With a different neighbouring room, it spans 0 to +3, and the neighbour
            // covers the rest.
            if (oppRoomID == SktID.None || ID == oppRoomID)
            {
                translationVec = wallNormal * wall.Thickness;
                onWallOffset = translationVec * (-0.50);
            }
            else
            {
                translationVec = wallNormal * wall.Thickness * 0.50;
                onWallOffset = PointD.Origin;
            }

            foreach (WallOpening openingItem in allOpenings)
            {
                if (openingItem.BaseHeight.EQ(0.0,1.0) ||
                    openingItem.IsCompletelyCoveringWall(wall))
                {
                    PointD endPointA = openingItem.GetBaseLineEndPoint(0) + onWallOffset;
                    PointD endPointB = openingItem.GetBaseLineEndPoint(1) + onWallOffset;
                    PointD floorA = endPointA + translationVec;
                    PointD floorB = endPointB + translationVec;
                    PointD sideVector = PointD.NormalizedVectorXY(endPointA, endPointB);
                    // The sign of the cross product between the normal and the opening's direction
                    // picks the vertex order. This keeps the quad's winding the same whichever way
                    // the opening runs along the wall.
                    double crossProduct = PointD.CrossProductXY(wallNormal, sideVector);
                    Polygon floorOpeningPoly;

                    if (crossProduct.GT0())
                        floorOpeningPoly = new Polygon(endPointB, endPointA, floorA, floorB);
                    else
                        floorOpeningPoly = new Polygon(endPointA, endPointB, floorB, floorA);
                    floorOpeningPolys.Add(floorOpeningPoly);
                }
            }
        }
    }

    /// <summary>
    /// The render sets of a room's render list, as Room builds and Room.DisplayAndRead draws them: the floor is
    /// set 0, drawn unless floor surfaces are hidden; the ceiling is the top side, drawn in the
    /// ceiling colour; the slab underside of a concrete floor is the bottom side. The numbers are
    /// assigned here: the tree holds them nowhere.
    /// </summary>
    internal enum SubGroupRenderIndex
    {
        TOP_SIDE = 1,
        BOTTOM_SIDE = 2,
    }

    /// <summary>
    /// Tags passed as long to the RenderList calls. CEILING and FLOOR_OTHERSIDE take their numbers
    /// from SubGroupRenderIndex, so each tag equals its render set index.
    /// </summary>
    internal enum RenderTag
    {
        FLOOR = 0,
        CEILING = (int)SubGroupRenderIndex.TOP_SIDE,
        FLOOR_OTHERSIDE = (int)SubGroupRenderIndex.BOTTOM_SIDE,
    }

    /// <summary>
    /// The draw order of a room's ceiling, above the floor (0). The number is assigned here: the
    /// tree holds it nowhere.
    /// </summary>
    internal enum RenderDrawOrder
    {
        /// <summary>
        /// Passed to SetZOrder when the tray ceiling is drawn in plan, except in outline-style
        /// drawing, which uses 0.
        /// </summary>
        CEILING = 1,
    }
}
