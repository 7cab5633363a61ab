/*
 * Generates stick-framing members for the roofs on a level and turns them into estimate take-off
 * items: rafters, ridge beams, hip and valley members, subfascia, collar ties, their labor and
 * sheathing sheets. There are two entry paths that share one set of fields. Execute with Roof2s
 * clones the stick-framed StdRoof2 roofs into a temporary document and sweeps parallel framing
 * lines across each face. Execute with RoofWireFrame2 frames a RoofTopo topology face by face,
 * using FaceFrameInfo so framing on faces that meet at a ridge lines up. In both paths, candidates
 * collect in _joists, CreateFramingItems sorts them by type flag into the FramingItems lists, and
 * ProduceTakeOffItems dedups, joins and multiplies per-level copies before filling _labor and
 * _materials; collar ties are built from the common rafter list, so they must follow
 * CreateFramingItems.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    [Serializable]
    public partial class FrameRoof : FrameBase, IStickFramer
    {
        /// <summary>Roof for which framing is being generated</summary>
        StdRoof2 _pRoof;
        /// <summary>
        /// Spacing between framing lines, set per roof by GenerateStickFrame or SetFramingOptions.
        /// Lengths are divided by it to count lines, so a zero spacing would make those counts
        /// meaningless.
        /// </summary>
        double _centers;

        /// <summary>
        /// Result lists for ridge, hip/valley (rake-flagged), common, jack, subfascia and
        /// collar-tie members. CreateFramingItems fills the first five, and
        /// AppendCollarTieFramingItem fills the last. They outlive a call: the getters hand them
        /// out, Execute clears them, and the wireframe Execute replaces them with lists accumulated
        /// over every frame.
        /// </summary>
        FramingItems _ridgeRafters = new FramingItems();
        FramingItems _hipValleyRafters = new FramingItems();
        FramingItems _commonRafters = new FramingItems();
        FramingItems _jackRafters = new FramingItems();
        FramingItems _subfascia = new FramingItems();
        FramingItems _collarTies = new FramingItems();

        /// <summary>
        /// Pairs the temporary clone that is actually framed with the level of the persistent roof
        /// it came from. UpdateRoofStickFraming builds its face de-duplication key from that real
        /// level's ID.
        /// </summary>
        [Serializable]
        readonly struct FrameStdRoof
        {
            /// <summary>
            /// Level of the persistent roof, not the temporary level the clone was moved under.
            /// </summary>
            public Level RealLevel { get; }
            public StdRoof2 TempRoof { get; }

            public FrameStdRoof(Level realLevel, StdRoof2 tempRoof)
            {
                RealLevel = realLevel;
                TempRoof = tempRoof;
            }
        }

        /// <summary>
        /// One candidate framing line before it becomes a FramingItem. Joist has a setter because
        /// DoOverbuild trims it in place. TypeFlags carries ROOF_JOISTTYPEFLAG_* bits that
        /// CreateFramingItems tests in a fixed order.
        /// </summary>
        [Serializable]
        class RoofJoist
        {
            public SktID RoofID { get; }
            public JoistID JoistID { get; }
            /// <summary>
            /// Replaced by DoOverbuild when clipping leaves exactly one region.
            /// </summary>
            public LineSeg Joist { get; set; }
            public PointD UpVec { get; }
            public uint TypeFlags { get; }

            public RoofJoist(SktID roofID, JoistID joistID, LineSeg joist, PointD upVec, uint typeFlags)
            {
                RoofID = roofID;
                JoistID = joistID;
                Joist = joist;
                UpVec = upVec;
                TypeFlags = typeFlags;
            }
        }

        /// <summary>
        /// Working list of candidates. The StdRoof path clears it per face in GenerateStickFrame,
        /// and the topology path clears it per wireframe in ClearJoistsAndFramingItems.
        /// </summary>
        List<RoofJoist> _joists = null;

        /// <summary>
        /// Document loaded by RoofSetup to hold the roof clones. It is dropped again at the end of
        /// UpdateRoofStickFraming.
        /// </summary>
        Document _pTempDoc = null;
        // Need to seperate from data loaded from library as it cannot be modified.
        Interface.SKDDItem _roughFacialItem = null, _ridgeBeamItem = null, _hipRafterItem = null, _commonRafterItem = null;

        /// <summary>
        /// A roof on the level that is not stick-framed, cached with its plan bounds, "SF" area and
        /// CSG brush. RemoveOverlap uses these to clip or remove joists of smaller overlapping
        /// stick-framed roofs.
        /// </summary>
        [Serializable]
        class OverBuildRoof
        {
            public StdRoof2 pRoof;
            /// <summary>
            /// Solid used as the clipping body in DoOverbuild; OverbuildRoofSetup replaces this
            /// default.
            /// </summary>
            public BRUSH pBrush = new BRUSH();
            public double area;
            public Rect xyBounds = new Rect(0, 0, 0, 0);

            public OverBuildRoof() { }
        }
        /// <summary>
        /// Rebuilt by OverbuildRoofSetup for every UpdateRoofStickFraming call that finds
        /// stick-framed roofs.
        /// </summary>
        List<OverBuildRoof> _overbuildRoofs = null;

        /// <summary>
        /// One CSG instance serves both roles: it builds the brushes in OverbuildRoofSetup and
        /// intersects joist quads with them in DoOverbuild.
        /// </summary>
        CSG _frameClipper = null;

        /// <summary>
        /// _labor maps a labor item code to the sum of member lengths converted by
        /// CreateLaborItems. _laborDesc keeps the display name for the same code; both are added
        /// together, so their keys stay in step.
        /// </summary>
        Dictionary<string, double> _labor = null;
        Dictionary<string, string> _laborDesc = null;

        /// <summary>
        /// Roof ID to (sheathing material code to area). GenerateSheathing writes it and
        /// ProduceSheathing reads it.
        /// </summary>
        Dictionary<SktID, Dictionary<string, double>> _sheathing = null;

        /// <summary>
        /// Used as the tolerance for alignment remainders and for the minimum joist length check.
        /// </summary>
        protected const double  FRAMING_LINEAR_TOLERANCE = 1;           // Default tolerance (by distance) to use for linear operations.
        /// <summary>
        /// Serves as a distance tolerance in the topology alignment checks. The CreateLaborItems
        /// overloads and CalcSlopeAndMaterialLength also use it as the divisor that turns a slope
        /// into the value compared with 4 and 9.
        /// </summary>
        protected const double  FRAMING_DUPLICATE_TOLERANCE = 127.0;    // Default tolerance (by distance) to determine if two framing items are duplicates.
        /// <summary>
        /// Topology joists shorter than this, after projection onto the face plane, are discarded
        /// by JoistHasValidLength.
        /// </summary>
        protected const double  MIN_JOIST_LEN = 508;                    // Smallest valid length for joist.

        /// <summary>
        /// Passed as the epsilon of every CSG.Intersect call in DoOverbuild. Because it is a public
        /// field, callers can change it between runs.
        /// </summary>
        public double OVERLAP_EPSILON = 0.1;

        /// <summary>
        /// Both dictionaries exist only while one wireframe is processed: InitFaceFrameInfo and
        /// InitJoistInfo create them, and CleanUpFaceFrameInfo and CleanUpJoistInfo set them to
        /// null. CalcSlopeAndMaterialLength reads both in between.
        /// </summary>
        protected Dictionary<RoofTopo.TopoID, FaceFrameInfo> _faceFrameInfo = null;
        protected Dictionary<JoistID, JoistInfo> _joistInfo = null;
        /// <summary>
        /// Records, for each JoistID, whether the joists came from a face sweep or from an edge
        /// line, and which topology element. Labor uses this to find the slope of the member.
        /// </summary>
        protected struct JoistInfo
        {
            public enum Source
            {
                Face,
                Line
            }

            public Source sourceType;
            public RoofTopo.TopoID topoID;

            public JoistInfo(Source srcType, RoofTopo.TopoID srcID)
            {
                sourceType = srcType;
                topoID = srcID;
            }
        }

        /// <summary>
        /// Per-face framing frame of reference. Positions are distances along _horzVector measured
        /// from _horzEdge.P0, and framing lines sit at _alignmentDist plus whole multiples of the
        /// spacing. Copying the alignment from a neighbour makes lines on both faces meet at the
        /// shared ridge.
        /// </summary>
        protected class FaceFrameInfo
        {
            public RoofTopo.TopoID _alignsWithID;           // The topo ID of the face this face aligns with.
            public PointD _alignmentPoint;                  // Point, relative to the local coordinate system, to align subsequent framing lines of this face.
            public LineSeg _horzEdge;                       // Starting edge for framing a face. Lies along the horizontal edge vector to contain _horzPoint.
            public double _horzEdgeLen;                     // Length of the horizontal edge - used for intermediate computations.
            public double _alignmentDist;                   // This distance is the value used to generate the aligned framing line. Used to aligned this face with it's adjacent face.
            public PointD _horzVector;                      // Starting edge for framing a face. Returns the unit vector along the upper edge of the slope vector.
            protected LineSeg _intersectLine;               // Line used as a prototype to generate intersecting framing lines.
            public double _slopeSKU;                        // Slope for framing this face, represented as SKU between 0 and 12.

            /// <summary>
            /// Stores the geometry and then derives _alignmentPoint and _alignmentDist from
            /// alignPt. The distance helpers read _horzEdge and _horzVector, so those must be
            /// assigned before FindLocalAlignPoint runs.
            /// </summary>
            public FaceFrameInfo(PointD alignPt, LineSeg horzEdge, double horzEdgeLen, PointD horzVector, LineSeg intersectLine,
                                 RoofTopo.TopoID alignsWith, double framingDistance, double slopeSKU)
            {
                _alignsWithID = alignsWith;
                _horzEdge = horzEdge;
                _horzEdgeLen = horzEdgeLen;
                _horzVector = horzVector;
                _intersectLine = intersectLine;
                _slopeSKU = slopeSKU;

                FindLocalAlignPoint(alignPt, framingDistance);
            }

            /// <summary>
            /// Projects the neighbour's alignment point into this face's own axis. This face's
            /// lines then fall on the same plan positions modulo the spacing, and _alignsWithID
            /// takes the neighbour's own reference.
            /// </summary>
            public void AlignWith(FaceFrameInfo srcAlignInfo, double framingDistance)
            {
                _alignsWithID = srcAlignInfo._alignsWithID;
                FindLocalAlignPoint(srcAlignInfo._alignmentPoint, framingDistance);
            }

            /// <summary>
            /// True when testPoint lies on this face's framing grid. For spacing 400 and
            /// _alignmentDist 100, a point projected at 900 gives delta 800 and remainder 0, so it
            /// is aligned. One projected at 1000 gives remainder 100, so it is not. The projected
            /// distance is returned because callers reuse it.
            /// </summary>
            public bool PointIsAligned(PointD testPoint, double framingDistance, out double projectedDist, double epsilon = FRAMING_LINEAR_TOLERANCE)
            {
                projectedDist = GetProjectedDistance(testPoint);
                double alignmentDistDelta = projectedDist - _alignmentDist;
                double aligmentRemainder = CalcAlignmentAdjustment(alignmentDistDelta, framingDistance);

                return SktMathExt.EQ0(aligmentRemainder, epsilon);
            }

            /// <summary>
            /// Reduces the projected distance of alignPt to the nearest grid offset from P0, moving
            /// negative remainders up one spacing. With spacing 400, a distance of 700 gives
            /// IEEERemainder -100 and is stored as 300. A distance of 500 gives 100 and is kept.
            /// </summary>
            protected void FindLocalAlignPoint(PointD alignPt, double framingDistance)
            {
                double projectedAlignmentDist = GetProjectedDistance(alignPt);
                double adjustment = CalcAlignmentAdjustment(projectedAlignmentDist, framingDistance);

                if ( SktMathExt.LT0(adjustment, FRAMING_LINEAR_TOLERANCE) )
                    adjustment = framingDistance + adjustment;

                _alignmentDist = adjustment;
                _alignmentPoint = _horzEdge.P0 + _horzVector * adjustment;
            }

            /// <summary>
            /// Dot product of _horzVector with the vector from P0 to the point. It is signed, so
            /// points behind P0 give negative values.
            /// </summary>
            protected double GetProjectedDistance(PointD projectPt)
            {
                PointD vector = PointD.Vector( _horzEdge.P0, projectPt );
                double dist = _horzVector.DotProduct(vector);

                return dist;
            }

            /// <summary>
            /// Math.IEEERemainder subtracts the nearest multiple, not the floor multiple, so
            /// results lie between minus and plus half the spacing. At an exact half, for example
            /// 600 with spacing 400, it rounds to the even quotient and gives -200.
            /// </summary>
            protected double CalcAlignmentAdjustment(double projectedDist, double framingDistance)
            {
                return  Math.IEEERemainder(projectedDist, framingDistance);
            }

            /// <summary>
            /// Shifts the prototype line along _horzVector by offset. Callers pass _alignmentDist
            /// plus whole spacings, or a projected vertex distance.
            /// </summary>
            public LineSeg GetIntersectLine(double offset)
            {
                PointD vector = _horzVector * offset;
                LineSeg result = _intersectLine.Translate(vector);
                return result;
            }

            /// <summary>
            /// Same as the distance overload, after projecting projectPoint onto _horzVector.
            /// </summary>
            public LineSeg GetIntersectLine(PointD projectPoint)
            {
                PointD vector = PointD.Vector(_horzEdge.P0, projectPoint);
                double projectedDist = _horzVector.DotProduct(vector);
                LineSeg result = GetIntersectLine(projectedDist);
                return result;
            }
        }

        /// <summary>
        /// Snapshot of the framing settings of the RoofWireFrameGroup that owns a wireframe. If the
        /// parent is not a group, every property keeps its default, including a CenterSpacing of 0.
        /// </summary>
        protected class StickFramingOptions
        {
            public SktID RoofId {get;}
            public string RoofName {get;}
            public double CenterSpacing {get;}
            public bool DoSheathing {get;}
            public CollarTiePosition CollarTiePosition {get;}
            public string MatIdCollarTie {get;}
            public string MatIdCommonRafter {get;}
            public string MatIdHipRafter {get;}
            public string MatIdRidgeBeam {get;}
            public string MatIdSheathing {get;}
            public string MatIdSubfacia {get;}
            public int RidgeBeamCount {get;}
            public int HipRafterCount {get;}

            public StickFramingOptions(RoofWireFrame2 rwFrame)
            {
                RoofWireFrameGroup roomGroup = rwFrame.Parent as RoofWireFrameGroup;
                if ( roomGroup == null )
                    return;

                RoofId = roomGroup.ID;
                RoofName = roomGroup.Name;
                // Spacing comes from the group's center-stick ID, converted for the frame's metric
                // setting.
                CenterSpacing = FramingItem.FRMC_GetInSKU( roomGroup.FrameCenterStickID, rwFrame.GetIsMetric() );
                CollarTiePosition = roomGroup.CollarTiePosition;
                MatIdCollarTie = roomGroup.CollarTieMatID;
                MatIdCommonRafter = roomGroup.CommonRafterMatID;
                MatIdHipRafter = roomGroup.HipRafterMatID;
                MatIdRidgeBeam = roomGroup.RidgeBeamMatID;
                MatIdSubfacia = roomGroup.SubfasciaMatID;
                // Sheathing is on only for a non-empty setting other than "NONE_OPTION". That
                // setting then becomes the material key written into _sheathing.
                DoSheathing = !string.IsNullOrEmpty( roomGroup.Sheathing ) && (roomGroup.Sheathing != "NONE_OPTION");
                MatIdSheathing = DoSheathing ? roomGroup.Sheathing : string.Empty;
                RidgeBeamCount = roomGroup.RidgeBeamCount;
                HipRafterCount = roomGroup.HipRafterCount;
            }
        }

        /// <summary>
        /// Allocates every shared collection up front. Execute, ResetLabor and ResetSheathing use
        /// them without null checks.
        /// </summary>
        public FrameRoof(Interface.IHost host, bool isMetric)
            : base(host, isMetric)
        {
            _centers = 0;
            _pRoof = null;

            _pTempDoc = null;

            _frameClipper = new CSG();

            _labor = new Dictionary<string, double>();
            _laborDesc = new Dictionary<string, string>();

            _sheathing = new Dictionary<SktID, Dictionary<string, double>>();

            _overbuildRoofs = new List<OverBuildRoof>();

            _joists = new List<RoofJoist>();

            ResetLabor();
            ResetSheathing();
        }

        /// <summary>
        /// StdRoof entry point. Lists are cleared and sheathing reset before framing, then framing
        /// fills them, ProduceTakeOffItems reads them, and only with generateItems are the results
        /// pushed into the estimate for the level's group.
        /// </summary>
        public void Execute(Level pLevel, int versionID, bool generateItems, Roof2s allRoofs)
        {
            _pLevel = pLevel;
            _ridgeRafters.Clear();
            _hipValleyRafters.Clear();
            _commonRafters.Clear();
            _jackRafters.Clear();
            _subfascia.Clear();
            _collarTies.Clear();

            _generateItems = generateItems;

            ResetSheathing();

            UpdateRoofStickFraming(pLevel, allRoofs);

            ProduceTakeOffItems(pLevel, allRoofs);

            if (generateItems)
            {
                AddItemsToEstimate(AlgorithmType.RoofStickFraming, _pLevel.GrpID);
            }
        }

        /// <summary>
        /// Frames every stick-framed roof in allRoofs, using clones so the persistent roofs are
        /// never changed. For each clone it loads the four member materials and frames each face
        /// once. Collar ties and sheathing follow.
        /// </summary>
        public void UpdateRoofStickFraming(Level pLevel, Roof2s allRoofs)
        {
            List<FrameStdRoof> frameRoofList = new List<FrameStdRoof>();

            RoofSetup(allRoofs, frameRoofList);

            // Nothing to frame: no roof is stick-framed, or the temporary document could not be
            // loaded. Sheathing is skipped as well.
            if ( frameRoofList.Count == 0 )
                return ;

            // Overbuild data must exist before GenerateStickFrame, whose RemoveOverlap reads
            // _overbuildRoofs.
            OverbuildRoofSetup(allRoofs);
            // Drops collar ties owned by roofs on pLevel, so the CalcCollarTies calls below do not
            // add a second set when this public method runs without Execute's clearing.
            ClearCollarTieFramingItems(pLevel);

            // Keys of faces already framed, built from real level ID and shared face ID.
            List<string> frameFaceSharedIDList = new List<string>();
            for ( int i = 0; i < frameRoofList.Count; i++ )
            {
                FrameStdRoof frameRoof = frameRoofList[i];

                // Get temporary roof, it's the roof that will be framed.
                StdRoof2 pRoof = frameRoof.TempRoof;
                RoofType roofType = pRoof.RoofType;
                List<Roof2.Face> faceList = pRoof.GetFaces();
                SktID roofId = pRoof.ID;
                string roofName = pRoof.Name;

                // Materials are reloaded per roof. CreateFramingItems discards joists whose
                // material is null, so a roof without, say, a ridge beam material gets no ridge
                // items.
                _roughFacialItem = _iHost.LoadDDItemFromPersistName("SKDDRF", pRoof.SubfasciaMatID, (long)roofId, roofName);
                _ridgeBeamItem = _iHost.LoadDDItemFromPersistName("SKDDRR", pRoof.RidgeBeamMatID, (long)roofId, roofName);
                _hipRafterItem = _iHost.LoadDDItemFromPersistName("SKDDHR", pRoof.HipRafterMatID, (long)roofId, roofName);
                _commonRafterItem = _iHost.LoadDDItemFromPersistName("SKDDCR", pRoof.CommonRafterMatID, (long)roofId, roofName);

                int faceCount = faceList.Count;
                for ( int j = 0; j < faceCount; j++ )
                {
                    Roof2.Face pFace = faceList[j];

                    SktFaceID faceSharedID = pFace.GetFaceSharedID();
                    // A face shared between roofs on the same real level produces the same key and
                    // is framed only once. Flat roofs bypass this check below and are framed every
                    // time.
                    string key = string.Format("{0}_{1}", frameRoof.RealLevel.ID, faceSharedID.ConvertToString());

                    if ( frameFaceSharedIDList.Contains(key) == false || roofType == RoofType.Flat )
                    {
                        // -1 means normal framing. The value 1 marks faces 2 and 3 of a shed,
                        // gable, hip or pyramid roof with a hip at either end, or face 0 of a half
                        // hip. GenerateStickFrame then picks a base side at right angles to the
                        // orientation instead of along it.
                        int force = -1;
                        if ( ( roofType == RoofType.Shed || roofType == RoofType.Gable || roofType == RoofType.Hip ||
                            roofType == RoofType.PYRAMID ) && ( ( !pRoof.IsHalfHip && ( j == 2 || j == 3 ) && 
                            ( pRoof.IsHipEnd(0) || pRoof.IsHipEnd(1) ) ) || ( pRoof.IsHalfHip && j == 0 ) ) )
                            force = 1;

                        GenerateStickFrame(pRoof, pFace, j, force);
                        frameFaceSharedIDList.Add(key);
                    }
                }

                // Runs after all faces of this roof, because CalcCollarTies pairs up the common
                // rafters that every face added.
                if ( roofType != RoofType.Flat && pRoof.CollarTiePosition != CollarTiePosition.None )
                    CalcCollarTies(pRoof);
            }

            // Uses the original roofs in allRoofs, not the clones, to compute sheathing areas.
            GenerateSheathing(pLevel, allRoofs);

            // Releases the temporary document; the clones live only inside it.
            _pTempDoc = null;
        }

        /// <summary>
        /// Builds the clones that are framed. On the first stick-framed roof it loads a default
        /// document, gives its level the floor elevation of that roof's level, and empties it.
        /// Every stick-framed roof is then cloned under that single level. Items are later looked
        /// up by ObjectID in the real level, so each clone keeps the persistent roof's ID.
        /// </summary>
        void RoofSetup(Roof2s input, List<FrameStdRoof> output)
        {
            Level pLevel = null;
            double newFloorElevation = 0;

            int inputCount = input.Count;
            for ( int i = 0; i < inputCount; i++ )
            {
                StdRoof2 pRoof = (StdRoof2)input[i];

                // no need to build roofs that do not require stick framing
                if ( pRoof.RoofFramingType != RoofConstruction.RFT_STICK_FRAME )
                    continue;

                // Initializes the temporary document's copy of the level.
                if ( pLevel == null )
                {
                    _pTempDoc = DocLoader.LoadDefaultObject(60016u, pRoof.Document);

                    // A failed load skips this roof. pLevel stays null, so the next stick-framed
                    // roof tries again.
                    if ( _pTempDoc == null )
                        continue;

                    // The container of the pasted default object is taken as the temporary level.
                    pLevel = _pTempDoc.GetByID<Level>(_pTempDoc.GetPasteInfo().ContainerID);
                    newFloorElevation = pRoof.GetLevel().FloorElev;
                    pLevel.FloorElev = newFloorElevation;

                    // Clears whatever the default document put on the level, so only clones are
                    // present.
                    pLevel.DeleteAllChildren();
                }

                // Make a temporary clone, don't touch the persistent one.
                StdRoof2 pFrameRoof = pRoof.CloneKeepIDs<StdRoof2>();
                pFrameRoof.MoveUnder(pLevel);

                // clone has different floor elevation than original roof, update clone to align with original roof
                double deltaElevation = pRoof.GetLevel().FloorElev - newFloorElevation;
                // All clones share the first roof's floor elevation. A roof on a level 3000 higher
                // is lifted by 3000, so it sits at its real height.
                if (SktMathExt.EQ0(deltaElevation) == false)
                    pFrameRoof.AdjustHeight(deltaElevation);

                FrameStdRoof pFrameStdRoof = new FrameStdRoof(pRoof.GetLevel(), pFrameRoof);
                output.Add(pFrameStdRoof);
            }

            // Roof surfaces on the temporary level are recomputed once, after every clone is under
            // it.
            if ( pLevel != null )
                Roof2.UpdateRoofSurfaces(pLevel, false, false, true, false);
        }

        /// <summary>
        /// Frames one face of a StdRoof2 clone. _pRoof and _centers set here are read by every
        /// helper it calls. The sweep adds one joist set per intersect line, then extra ridge-end
        /// lines and edge members are added; overlaps are clipped before the joists become framing
        /// items.
        /// </summary>
        void GenerateStickFrame(StdRoof2 pRoof, Roof2.Face pFace, int faceIndex, int hipEnd)
        {
            _joists.Clear();
            _pRoof = pRoof;
            _centers = FramingItem.FRMC_GetInSKU(_pRoof.FrameCenterStickID, _isMetric);

            PointD orientation = _pRoof.Orientation;
            // For half hips the orientation is turned 90 degrees, so the base side is picked
            // across the usual direction.
            if ( _pRoof.IsHalfHip )
                orientation = orientation.RotateXY(Angle.COS_90_DEGREES, Angle.SIN_90_DEGREES);

            LineSeg intersectLine;
            PointD rafterOffset;
            int intersectLineCount, rafterStartSide;
            GetIntersectInfo(pFace, faceIndex, orientation, hipEnd, out intersectLine, out rafterOffset, out intersectLineCount, out rafterStartSide);

            // Each pass adds the joists cut by the current line, then moves the line by one
            // rafterOffset, which is already scaled to the spacing.
            for ( int i = 0; i < intersectLineCount; i++ )
            {
                GenerateJoists(pFace, intersectLine);
                intersectLine = intersectLine.Translate(rafterOffset);
            }

            AppendExtraJoists(pFace, hipEnd, rafterStartSide);
            AddEdgeJoists(pFace, hipEnd);

            // Must run before CreateFramingItems so clipped or removed joists are what become
            // items.
            RemoveOverlap();
            CreateFramingItems(pRoof.ID);
        }

        void GetIntersectInfo(Roof2.Face pFace, int faceIndex, PointD orientation, int hipEnd, out LineSeg intersectLine, out PointD rafterOffset, out int numLines, out int rafterStartSide)
        {
            rafterStartSide = -1;
            numLines = 0;
            intersectLine = null;
            LineSeg lineSegment;

            // Standard roofs use a side of the oriented bounding rectangle of the face's shared
            // subfaces. Custom roofs use side faceIndex of the footprint polygon.
            if ( _pRoof.RoofType != RoofType.Custom )
            {
                lineSegment = GetIntersectSide(pFace.GetSharedSubfaces(), hipEnd, orientation);
            }
            else
            {
                lineSegment = _pRoof.GetFPPoly().GetSide(faceIndex);
            }

            // An adjoining shed, gable or hip roof, when GetCommonRoof finds one, decides the
            // alignment, so framing on both roofs follows the same ridge point.
            StdRoof2 pCommonAlignRoof = GetCommonRoof(pFace);
            if ( pCommonAlignRoof == null )
                pCommonAlignRoof = _pRoof;

            double length = lineSegment.GetLengthXY();
            PointD vector = lineSegment.GetVector();
            rafterOffset = vector;
            PointD startT = lineSegment.P0;
            bool alignRafterStart = true;

            switch (pCommonAlignRoof.RoofType)
            {
                case RoofType.Shed:
                case RoofType.Gable:
                case RoofType.Hip:
                {
                    // Side 1, or 0 for half hips, gives the ridge point that framing is aligned
                    // to.
                    rafterStartSide = pCommonAlignRoof.IsHalfHip ? 0 : 1;
                    PointD alignmentNotUsed, ridgePt;

                    bool useOverbuildRoofAlignment = false;
                    pCommonAlignRoof.GetRidgePt(rafterStartSide, out ridgePt, 0, true);

                    // we need to check whether the ridge point is actually inside of the roof, particularly for gables 
                    // around a square plan - we want to align all the way from hip ridge to hip ridge, but the ridge point is outside the gable or even shed roof
                    // we want the framing to be aligned to the outside corner (ridge point) instead (but ideally they'd match)
                    if ( !Roof2.IsPtInsideRoofFace(pFace, ridgePt) )
                    {
                        // it's not inside, so force the ridgePt check to be on the other end of the roof. We don't know which end is correct
                        // we really need to check each side to see if it matches, but we've already checked both, so we'll just use the other side on a failure
                        rafterStartSide = pCommonAlignRoof.IsHalfHip ? 3 : 2;
                        // Retries with the ridge point on the other end, side 2 or 3.
                        pCommonAlignRoof.GetRidgePt(rafterStartSide, out ridgePt, 0, true);

                        // Only use overbuild alignment on build 2100 and later
                        if ( (int)pCommonAlignRoof.Document.BuildNumber >= 2100 && 
                            pFace.GetRoof().RoofType == default(RoofType) && !Roof2.IsPtInsideRoofFace(pFace, ridgePt) )
                        {// we still didn't match for some reason.  this isn't the best solution, but better than causing multiple framing lines on top of each other
                            // what we want to do here is to match the ridge to the outside corner of whatever we're aligning against
                            // we want framing to align from one corner of this roof to the outside, which will match the one corner of the other roof
                            useOverbuildRoofAlignment = true;
                            // Fallback: lines start from the base side's P0 without ridge
                            // alignment, counted like the default case below.
                            intersectLine = lineSegment;
                            // With length 3000 and spacing 400: int(7.5 + 0.5) - 1 = 7 lines.
                            numLines = (int)((length / _centers) + 0.5) - 1;
                        }
                    }

                    if ( !useOverbuildRoofAlignment )
                    {
                        PointD startPoint = lineSegment.P0;
                        PointD endPoint = lineSegment.P1;

                        // SnapPointXY returns the parameter of the ridge point's projection onto
                        // the base side, and that projected point in alignmentNotUsed. A parameter
                        // outside 0..1 means the projection falls beyond the side.
                        double rafterStartDistance = lineSegment.SnapPointXY( ridgePt, out alignmentNotUsed );

                        double additLineIntersectHypotenuse = 0;

                        // When the projection is outside the side, the larger of its distances to
                        // the two ends is added to the length, so the line count reaches across
                        // the whole face.
                        if ( rafterStartDistance < 0 || rafterStartDistance > 1 )
                        {
                            double startPointDistance = alignmentNotUsed.Distance2D(startT);
                            double endPointDistance = alignmentNotUsed.Distance2D(endPoint);
                            additLineIntersectHypotenuse = (startPointDistance > endPointDistance) ? startPointDistance : endPointDistance;
                        }

                        // Distance from the projected ridge point to the far end, in spacings,
                        // rounded, plus one. For example 1000 with spacing 400 gives int(2.5 +
                        // 0.5) + 1 = 4.
                        int  numberOfLines = (int)((alignmentNotUsed.Distance2D(endPoint) / _centers) + 0.5) + 1;
                        PointD additLineVectorScale = vector * (_centers * numberOfLines);
                        PointD additLineStartPoint = alignmentNotUsed + additLineVectorScale;

                        // Runs from the projected ridge point to a point a whole number of
                        // spacings along the side. The sweep then starts at that far point and
                        // steps back, so every line lands a whole number of spacings from the
                        // ridge point.
                        intersectLine = new LineSeg(alignmentNotUsed, additLineStartPoint);

                        // Makes the 90-degree turn below pivot on the line's end (the far point)
                        // instead of its start.
                        alignRafterStart = false;
                        rafterOffset = -rafterOffset;
                        // For length 3000, no overhang and spacing 400: int(7.5 + 0.5) + 1 = 9
                        // lines.
                        numLines = (int)((length + additLineIntersectHypotenuse) / _centers + 0.5) + 1;
                    }
                    break;
                }

                case RoofType.Custom:
                {
                    intersectLine = lineSegment;

                    // Custom roofs: no lines up to one spacing, one line up to two spacings,
                    // otherwise the truncated quotient. For example 1000 with spacing 400 gives 2.
                    if ( length <= _centers )
                        numLines = 0;
                    else if ( length <= 2*_centers )
                        numLines = 1;
                    else
                        numLines = (int)(length / _centers);
                    break;
                }

                default:
                {
                    intersectLine = lineSegment;
                    // Rounded count minus one, starting one spacing in from P0 after the shift
                    // below. For 3000 and 400 this gives 7.
                    numLines = (int)((length / _centers) + 0.5) - 1;
                    break;
                }
            }

            // The offset becomes one spacing long, and the first line moves by it.
            rafterOffset = rafterOffset * _centers;
            intersectLine = intersectLine.Translate(rafterOffset);
            PointD pt = intersectLine.GetPoint(alignRafterStart ? 0 : 1);
            // Turning minus 90 degrees about the chosen end makes the line cross the base side at
            // right angles at that point.
            intersectLine = intersectLine.RotateXYCosSin(Angle.COS_NEG_90_DEGREES, Angle.SIN_NEG_90_DEGREES, pt);
            // Extending makes the line long enough to cross every subface of the face.
            intersectLine = intersectLine.ExtendLarge();
        }

        /// <summary>
        /// The plan rectangle that bounds every point of the shared subfaces, with its sides along
        /// the orientation and at right angles to it. No points give an empty polygon.
        /// </summary>
        static Polygon GetSharedSubfacesBoundingPoly(List<Roof2.SubFace> sharedSubfaces, PointD orientation)
        {
            // u runs along the orientation and v at right angles. Each point is projected on both,
            // and the extremes give the rectangle corners. With no points, minU stays above maxU
            // and the empty polygon is returned.
            PointD u = orientation.NormalizeXY();
            PointD v = u.RotateXY90();
            double minU = double.MaxValue, maxU = double.MinValue, minV = double.MaxValue, maxV = double.MinValue;
            foreach ( Roof2.SubFace subface in sharedSubfaces )
            {
                foreach ( PointD pt in subface.poly )
                {
                    double a = PointD.DotProductXY(pt, u);
                    double b = PointD.DotProductXY(pt, v);
                    minU = Math.Min(minU, a);
                    maxU = Math.Max(maxU, a);
                    minV = Math.Min(minV, b);
                    maxV = Math.Max(maxV, b);
                }
            }

            Polygon polygon = new Polygon();
            if ( minU > maxU )
                return polygon;
            polygon.AddPoint(u * minU + v * minV);
            polygon.AddPoint(u * maxU + v * minV);
            polygon.AddPoint(u * maxU + v * maxV);
            polygon.AddPoint(u * minU + v * maxV);
            return polygon;
        }

        /// <summary>
        /// With hipEnd -1, returns the first rectangle side not at right angles to the orientation;
        /// otherwise the first side that is. If no side matches, the last side examined is
        /// returned. An empty rectangle gives LineSeg.Empty.
        /// </summary>
        static LineSeg GetIntersectSide(List<Roof2.SubFace> sharedSubfaces, int hipEnd, PointD orientation)
        {
            Polygon polygon = GetSharedSubfacesBoundingPoly(sharedSubfaces, orientation);
            LineSeg lineSegment = LineSeg.Empty;

            int polygonCount = polygon.Count;
            for ( int i = 0; i < polygonCount; i++ )
            {
                lineSegment = polygon.GetSide(i);
                PointD vector = lineSegment.GetVector();

                if ( hipEnd != -1 )
                {
                    if ( vector.IsRightAngleTo(orientation) )
                        break;
                }
                else if ( !vector.IsRightAngleTo(orientation) )
                    break;
            }

            return lineSegment;
        }

        /// <summary>
        /// Cuts one framing line into joists. Consecutive intersection points form candidate
        /// segments, each lifted onto the face plane. A segment is kept only if its midpoint lies
        /// inside the face.
        /// </summary>
        void GenerateJoists(Roof2.Face pFace, LineSeg intersectLine)
        {
            List<IntersectPoint> intersectPoints = new List<IntersectPoint>();
            List<Roof2.SubFace> sharedSubfaceList = pFace.GetSharedSubfaces();

            // Faces with no shared subfaces, or fewer than two intersections, give no joists.
            if ( sharedSubfaceList.Count == 0 || !GetIntersectPoints(pFace, sharedSubfaceList, intersectLine, intersectPoints) )
                return ;

            for ( int i = 0; i < intersectPoints.Count - 1; i++ )
            {
                IntersectPoint iP1 = intersectPoints[i];
                IntersectPoint iP2 = intersectPoints[i + 1];

                // Both ends are lifted onto the face plane, so the joist follows the roof slope.
                iP1.pt = iP1.pt.ProjectZToPlane(ref pFace.eq);
                iP2.pt = iP2.pt.ProjectZToPlane(ref pFace.eq);

                LineSeg framingLine = new LineSeg(iP1.pt, iP2.pt);
                PointD midpoint = framingLine.GetMidPoint();

                if ( Roof2.IsPtInsideRoofFace(pFace, midpoint) )
                {
                    // A joist is common only when both ends carry a ridge or valley/hip-ridge
                    // flag; any other joist is a jack.
                    int joistType = RoofFramingEnums.ROOF_JOISTTYPEFLAG_JACK;

                    if ( SktMath.IsFlagOn(iP1.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.VALLEY_OR_HIPRIDGE_BIT)
                        || SktMath.IsFlagOn(iP1.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.RIDGE_BIT) )
                    {
                        if ( SktMath.IsFlagOn(iP2.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.VALLEY_OR_HIPRIDGE_BIT)
                            || SktMath.IsFlagOn(iP2.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.RIDGE_BIT) )
                        {
                            joistType = RoofFramingEnums.ROOF_JOISTTYPEFLAG_COMMON;
                        }
                    }

                    AddJoist(pFace.GetRoof().ID, framingLine, joistType );
                }
            }
        }

        /// <summary>
        /// Collects every crossing of intersectLine with the shared subface sides and records its
        /// parameter along the line and its point. Points are tagged by what they hit: a ridge
        /// within 12, or otherwise an exterior-flagged subface side. They are then sorted, merged
        /// and thinned before being returned for pairing.
        /// </summary>
        bool GetIntersectPoints(Roof2.Face pFace, List<Roof2.SubFace> subfaces, LineSeg intersectLine, List<IntersectPoint> intersectPoints)
        {
            // Find intersections of the intersect line with the shared subfaces.
            // In the case where the intersection lays exactly on one of our edges then we want to examine the lines making up that edge
            // and add it's points of intersection moving clockwise around the edge.  This fixes the problem of hitting hips twice and it
            // allows us to determine if the hip is up or down.
            foreach ( Roof2.SubFace pSubFace in subfaces )
            {
                for ( int j = 0; j < pSubFace.poly.Count; j++ )
                {
                    uint intersectType;
                    bool dontCare;
                    PointD intersectionPoint;

                    if ( intersectLine.IntersectsXY(pSubFace.poly.GetSide(j), out intersectType, out dontCare, out intersectionPoint) )
                    {
                        IntersectPoint iPt = new IntersectPoint();
                        iPt.t = intersectLine.SnapTXY(intersectionPoint);
                        iPt.pt = intersectionPoint;
                        foreach ( Roof2.EdgeInfo pSubFaceEdgeInfo in _pRoof.RidgeLines )
                        {
                            // Ridge takes precedence. The valley/hip flag below is set only when
                            // no ridge matched.
                            if ( pSubFaceEdgeInfo.Edge.IsPtOnLineXY(iPt.pt, 12) )
                            {
                                SktMath.SetFlag(ref iPt.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.RIDGE_BIT);
                                break;
                            }
                        }

                        if ( (SktMath.IsFlagOn(iPt.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.RIDGE_BIT) == false) && (pSubFace.extFlags != null) && (pSubFace.extFlags[j]) )
                            SktMath.SetFlag(ref iPt.ptFlags, Roof2.SubFace.INTERSECT_FLAGS.VALLEY_OR_HIPRIDGE_BIT);

                        // Flags are combined later when nearby points are merged, so a point can
                        // carry both bits.
                        intersectPoints.Add(iPt);
                    }
                }
            }

            // sort the intersection points
            SortIntersectionPointsByT(intersectPoints);

            // combine any intersection points that are "equal"
            for ( int i = 0; i < intersectPoints.Count - 1; i++ )
            {
                IntersectPoint iPt0 = intersectPoints[i];
                IntersectPoint iPt1 = intersectPoints[i + 1];

                // Points within 3 in plan become one, keeping the union of their flags.
                if ( iPt0.pt.IsEqualByDistanceXY(iPt1.pt, 3) )
                {
                    iPt0.ptFlags |= iPt1.ptFlags;
                    intersectPoints.RemoveAt(i + 1);
                }
            }

            // combine any intersection points that are *not* in our shape and are between two intersection points that are in our shape
            for ( int i = 0; i < intersectPoints.Count - 2; i++ )
            {
                int j = i + 1;
                int k = i + 2;

                IntersectPoint iPt0 = intersectPoints[i];
                IntersectPoint iPt1 = intersectPoints[j];
                IntersectPoint iPt2 = intersectPoints[k];

                PointD pt0, pt1;
                pt0 = PointD.GetMidPoint( iPt0.pt, iPt1.pt );
                pt1 = PointD.GetMidPoint( iPt1.pt, iPt2.pt );

                // When the stretches on both sides of the middle point are inside the face, that
                // point only splits one joist in two, so it is removed. The scan then restarts
                // from the start, because earlier triples may now qualify.
                if ( Roof2.IsPtInsideRoofFace(pFace, pt0) && Roof2.IsPtInsideRoofFace(pFace, pt1) )
                {
                    intersectPoints.RemoveAt(j);
                    i = -1;
                }
            }

            // No intersections, this roof is probably not aligned correctly, as such framing will always intersect 2 or more points.
            return intersectPoints.Count > 1;
        }

        /// <summary>
        /// In-place exchange sort by ascending parameter t. It is quadratic, which suits the few
        /// crossings per line.
        /// </summary>
        static void SortIntersectionPointsByT(List<IntersectPoint> intersectPoints)
        {
            for ( int i = 0; i < intersectPoints.Count; i++ )
            {
                IntersectPoint ptI = intersectPoints[i];

                for ( int j = (i + 1); j < intersectPoints.Count; j++ )
                {
                    IntersectPoint ptJ = intersectPoints[j];
                    if ( ptJ.t < ptI.t )
                    {
                        IntersectPoint temp = ptI;

                        intersectPoints[i] = ptJ;
                        intersectPoints[j] = temp;
                        ptI = intersectPoints[i];
                    }
                }
            }
        }

        /// <summary>
        /// Adds edge members for the current face. Valley lines are added as rake-flagged members.
        /// Ridge lines that are level within 6 are added as ridges and sloped ones as rake-flagged.
        /// Exterior-flagged subface sides become subfascia. For hip ends, the horizontal lines at
        /// the cut-off height become rake-flagged members, and adjacent roofs add their wall lines
        /// as subfascia.
        /// </summary>
        void AddEdgeJoists(Roof2.Face pFace, int hipEnd)
        {
            List<Roof2.SubFace> sharedSubfaces;

            foreach ( Roof2.EdgeInfo edgeInfo in _pRoof.ValleyLines )
            {
                AddJoist(_pRoof.ID, edgeInfo.Edge, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE);
            }

            foreach ( Roof2.EdgeInfo edgeInfo in _pRoof.RidgeLines )
            {
                PointD pt0 = edgeInfo.Edge.P0;
                PointD pt1 = edgeInfo.Edge.P1;

                // Level ridge lines are ridge beams; sloped ridge lines, such as hip ridges, go to
                // the hip/valley list as rake members.
                bool isFlat = pt0.Z.EQ(pt1.Z, 6);
                AddJoist( _pRoof.ID, edgeInfo.Edge, isFlat ? 
                            RoofFramingEnums.ROOF_JOISTTYPEFLAG_RIDGE : RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE
                        );
            }

            sharedSubfaces = pFace.GetSharedSubfaces();
            for ( int i = 0; i < sharedSubfaces.Count; i++ )
            {
                Roof2.SubFace subFace = sharedSubfaces[i];

                for ( int j = 0; j < subFace.poly.Count; j++ )
                {
                    LineSeg lineSegment = subFace.poly.GetSide(j);
                    // Sides shorter than 3 in plan are skipped. Exterior flags mark sides that are
                    // eaves or rakes of the roof.
                    if ( !lineSegment.GetLengthXY().EQ0(3) && (subFace.extFlags != null) && (subFace.extFlags[j]) )
                    {
                        AddJoist(_pRoof.ID, lineSegment, RoofFramingEnums.ROOF_JOISTTYPEFLAG_SUBFACIA );
                    }
                }
            }

            if ( _pRoof.RoofType == RoofType.Hip && hipEnd != -1 )
            {
                Property height = new Property(PropID.RoofWallHeight, _isMetric);

                _pRoof.GetProperty(PropID.RoofWallHeight, height);

                // For example, floor 0, wall height 2400 and hip-end gable height 600 give a
                // cut-off height of 1800. Subface sides lying level at that height form the
                // hip-end line.
                double floorElevation = _pRoof.GetLevel().FloorElev + ((MeasureWithOpt)height.Value).Value;
                double gableHeight = _pRoof.GetHipEndGableHeight(Roof2.Side.HipD);

                double cutOffHeight = floorElevation - gableHeight;

                LineSegs lines = new LineSegs();

                List<Roof2.SubFace> subfaceList = pFace.GetSubfaces();
                int subfaceListCount = subfaceList.Count;
                for ( int i = 0; i < subfaceListCount; i++ )
                {
                    Roof2.SubFace pLocalSubFace = subfaceList[i];
                    // Only subfaces that belong to this roof are searched for hip-end lines.
                    if ( pLocalSubFace._pRoof.ID != _pRoof.ID )
                        continue;

                    Polygon poly = pLocalSubFace.poly;
                    for ( int j = 0; j < poly.Count; j++ )
                    {
                        LineSeg currentSeg = poly.GetSide(j);
                        PointD pt0 = currentSeg.P0;
                        PointD pt1 = currentSeg.P1;

                        if ( pt0.Z.EQ(cutOffHeight) && pt1.Z.EQ(cutOffHeight) )
                            lines.Add(currentSeg);
                    }
                }

                // Short collinear pieces are joined, so each hip-end line becomes one member.
                StdRoof2.CoalesceLines(lines);

                int count = lines.Count;
                for ( int i = 0; i < count; i++ )
                    AddJoist(_pRoof.ID, lines[i], RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE);
            }

            OutlineAdjacentRoofs(pFace);
        }

        /// <summary>
        /// Adds subfascia where this face meets the walls of adjacent roofs. Each wall's plane is
        /// intersected with the face plane, and the resulting line is extended 152400 each way.
        /// Face sides lying on that line are collected. The parts of those sides that overlap wall
        /// lines within 6, after joining, are lifted onto the face plane and added.
        /// </summary>
        void OutlineAdjacentRoofs(Roof2.Face pFace)
        {
            Polygons wallPoly = new Polygons();
            Level parentLevel = pFace.GetRoof().GetLevel();
            LineSegs faceLines = new LineSegs();
            LineSegs wallLines = new LineSegs();

            List<SktID> adjRoofIDs = pFace.GetRoof().GetAdjRoofIDs();
            int adjRoofIDCount = adjRoofIDs.Count;
            for ( int i = 0; i < adjRoofIDCount; i++ )
            {
                Roof2 pAdjRoof = parentLevel.GetByID<Roof2>(adjRoofIDs[i]);

                List<RoofWall> permeterList = pAdjRoof.GetWalls().ToList();
                int perimeterListCount = permeterList.Count;
                for ( int j = 0; j < perimeterListCount; j++ )
                {
                    RoofWall pAdjRoofWall = permeterList[j];

                    LineSeg adjWallLine = pAdjRoofWall.GetSurfaceLine(0);

                    wallLines.Add(adjWallLine);
                    wallPoly.Clear();

                    wallPoly = pAdjRoofWall.GetSurfacePolys(0);

                    if ( wallPoly.Count == 0 )
                        continue;

                    PlaneEq wallPlaneEq = wallPoly[0].CalcPlaneEquation();
                    // Parallel planes give no intersection line, so that wall is skipped.
                    if ( pFace.eq.CalcIntersection(wallPlaneEq, out PointD planeNormal, out PointD planeOrigin) == false )
                        continue;

                    LineSeg intersectLine = LineSeg.CreateExtended( planeOrigin, planeOrigin + planeNormal, 152400, LineSeg.ExtendDirection.Both );

                    List<Roof2.SubFace> sharedSubfaces = pFace.GetSharedSubfaces();
                    for ( int k = 0; k < sharedSubfaces.Count; k++ )
                    {
                        Polygon sharedSubFacePoly = sharedSubfaces[k].poly;
                        int polyCount = sharedSubFacePoly.Count;
                        for ( int m = 0; m < polyCount; m++ )
                        {
                            LineSeg sharedSubFaceSide = sharedSubFacePoly.GetSide(m);
                            if ( intersectLine.IsSegOnSegXY(sharedSubFaceSide) )
                                faceLines.Add(sharedSubFaceSide);
                        }
                    }
                }
            }

            if ( wallLines.Count > 0 && faceLines.Count > 0 )
            {
                LineSegs graphLines = new LineSegs();

                StdRoof2.CoalesceLines(faceLines);

                // Only the stretches where wall lines and face sides coincide survive.
                LineSeg.GetOverlappingSegments(wallLines, faceLines, graphLines, 6);
                StdRoof2.CoalesceLines(graphLines);

                for ( int i = 0; i < graphLines.Count; i++ )
                {
                    LineSeg graphLine = graphLines[i];
                    LineSeg projLine = graphLine.ProjectZToPlane(pFace.eq);
                    AddJoist(pFace.GetRoof().ID, projLine, RoofFramingEnums.ROOF_JOISTTYPEFLAG_SUBFACIA);
                }
            }
        }

        /// <summary>
        /// Turns _joists into FramingItems. The flag test order is subfascia, ridge, rake, common,
        /// and anything else is a jack. Rake-flagged members use the hip rafter material, and jacks
        /// share the common rafter material. A null material drops the joist.
        /// </summary>
        void CreateFramingItems(SktID ownerRoofID)
        {
            int joistCount = _joists.Count;
            for ( int i = 0; i < joistCount; i++ )
            {
                RoofJoist pRoofJoist = _joists[i];

                FramingItem framingItem = new FramingItem();
                framingItem.CenterLine = pRoofJoist.Joist;
                framingItem.UpVector = pRoofJoist.UpVec;
                framingItem.ObjectID = pRoofJoist.RoofID;
                framingItem.joistID = pRoofJoist.JoistID;
                framingItem.OwnerID = ownerRoofID;

                if ( SktMath.IsFlagOn(pRoofJoist.TypeFlags, RoofFramingEnums.ROOF_JOISTTYPEFLAG_SUBFACIA) )
                {
                    framingItem.Material = _roughFacialItem;

                    if ( framingItem.Material != null )
                        _subfascia.Add(framingItem);
                }
                else if ( SktMath.IsFlagOn(pRoofJoist.TypeFlags, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RIDGE) )
                {
                    framingItem.Material = _ridgeBeamItem;

                    if ( framingItem.Material != null )
                        _ridgeRafters.Add(framingItem);
                }
                else if ( SktMath.IsFlagOn(pRoofJoist.TypeFlags, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE) )
                {
                    framingItem.Material = _hipRafterItem;

                    if ( framingItem.Material != null )
                        _hipValleyRafters.Add(framingItem);
                }
                else if ( SktMath.IsFlagOn(pRoofJoist.TypeFlags, RoofFramingEnums.ROOF_JOISTTYPEFLAG_COMMON) )
                {
                    framingItem.Material = _commonRafterItem;

                    if ( framingItem.Material != null )
                    {
                        _commonRafters.Add(framingItem);
                    }
                }
                else
                {
                    framingItem.Material = _commonRafterItem;

                    if ( framingItem.Material != null )
                        _jackRafters.Add(framingItem);
                }
            }
        }

        /// <summary>
        /// Accumulates labor quantities for one member list. Each member adds its converted length
        /// to the base labor code of its material. When additSlopeLbr is set, a steeper roof also
        /// adds the length to a slope labor code. The slope comes from the owning roof, looked up
        /// by ObjectID in pLevel.
        /// </summary>
        void CreateLaborItems(FramingItems framingitems, Level pLevel, bool additSlopeLbr)
        {
            int framingitemsCount = framingitems.Count;
            for ( int i = 0; i < framingitemsCount; i++ )
            {
                FramingItem lineInfo = framingitems[i];

                string readTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_LE4);
                SKDDItem readItem = lineInfo.Material.GetAdditionalItem(readTag);
                SKDDItem bevelItem = null;

                double linearFeet;
                double slope = 0.0;

                if ( _isMetric == true )
                {
                    // Metric: length divided by 5000, and slope in degrees.
                    linearFeet = lineInfo.CenterLine.GetLength() / 5000.0;
                    slope = pLevel.GetByID<StdRoof2>( lineInfo.ObjectID ).CalcSlope(0);
                    slope = SysCore.SlopeToDegree(slope);
                }
                else
                {
                    // Imperial: length divided by 1524. For example 3048 long adds 2.0. The raw
                    // slope is divided by FRAMING_DUPLICATE_TOLERANCE before the band test.
                    linearFeet = lineInfo.CenterLine.GetLength() / 1524.0;
                    slope = pLevel.GetByID<StdRoof2>( lineInfo.ObjectID ).CalcSlope(0) / FRAMING_DUPLICATE_TOLERANCE;
                }

                if ( additSlopeLbr )
                {
                    if ( !_isMetric )
                    {
                        // Imperial bands: above 4 and below 9 selects the SLOPE_GT4 item, and 9
                        // and up selects SLOPE_GT9, all with tolerance 0.1. The metric branch uses
                        // 22.4 and 36 degrees the same way.
                        if ( slope.GT(4.0, 0.1) && ( slope.LT(9.0, 0.1) ) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT4);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                        else if ( slope.GE(9.0, 0.1) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT9);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                    }
                    else
                    {
                        if ( slope.GT(22.4, 0.1) && ( slope.LT(36.0, 0.1) ) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT4);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                        else if ( slope.GE(36.0, 0.1) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT9);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                    }
                }

                // Items without a code add nothing. The first sighting of a code creates both the
                // quantity and its description.
                if ( (readItem != null) && (string.IsNullOrEmpty(readItem.ItemCode) == false) )
                {
                    if ( _labor.ContainsKey(readItem.ItemCode) == false )
                    {
                        _labor.Add(readItem.ItemCode, 0.0);
                        //Explicitly add DisplayName to laborDesc so positive labor items will have a name
                        _laborDesc.Add( readItem.ItemCode, readItem.DisplayName );
                    }

                    _labor[readItem.ItemCode] += linearFeet;
                }

                if ( (bevelItem != null) && (string.IsNullOrEmpty(bevelItem.ItemCode) == false) )
                {
                    if ( _labor.ContainsKey(bevelItem.ItemCode) == false )
                    {
                        _labor.Add(bevelItem.ItemCode, 0.0);
                        //Explicitly add DisplayName to laborDesc so positive labor items will have a name
                        _laborDesc.Add( bevelItem.ItemCode, bevelItem.DisplayName );
                    }

                    _labor[bevelItem.ItemCode] += linearFeet;
                }
            }
        }

        /// <summary>
        /// Wraps a line as a RoofJoist with an up vector of +Z. Rake-flagged joists are added twice
        /// as the same instance. They therefore become two identical hip/valley items, which
        /// RemoveDuplicateRafters merges in ProduceTakeOffItems.
        /// </summary>
        void AddJoist(SktID roofID, LineSeg joist, int type, JoistID joistID = JoistID.None)
        {
            PointD upVec = new PointD(0, 0, 1);
            RoofJoist rlInfo = new RoofJoist(roofID, joistID, joist, upVec, (uint)type);

            _joists.Add(rlInfo);

            if ( SktMath.IsFlagOn(rlInfo.TypeFlags, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE) )
                _joists.Add(rlInfo);
        }

        /// <summary>
        /// Adds one more framing line at the far ridge end when the ridge length is not a whole
        /// number of spacings, because the sweep would otherwise leave that end unframed. With
        /// spacing 400, a ridge of 4200 has IEEERemainder 200 and gets the extra line. A ridge of
        /// 4000 has remainder 0 and does not. A roof without ridge lines counts as length 0 and
        /// gets none.
        /// </summary>
        void AppendExtraJoists(Roof2.Face pFace, int hipEnd, int rafterStartSide)
        {
            // no extra joists needed for hip-end on half hips since hip-ends are always joists on top of the joists we've aligned the roof on
            // there's never a hip unique to this roof like there are on the other end of regular hip/gable/shed roofs which use our ridge and the other adjoining roofs ridge and hip ridges
            if ( _pRoof.IsHalfHip )
                return;

            RoofType roofType = _pRoof.RoofType;

            // aligns and appends extra joist to fill framing
            if ( hipEnd == -1 && ( roofType == RoofType.Shed || roofType == RoofType.Gable || roofType == RoofType.Hip ) )
            {
                // check if we need to do anything (is the ridge cleanly divisible by the framing spacing)
                if ( (Math.Abs(Math.IEEERemainder(_pRoof.RidgeLines.Count > 0 ? _pRoof.RidgeLines[0].Edge.GetLengthXY() : 0, _centers)) < 1) == false )
                {
                    PointD pt0;
                    // The extra line goes through the ridge point at the end opposite
                    // rafterStartSide: side 3 when framing started from side 1, otherwise side 1.
                    int sideForRafterSetup = rafterStartSide == 1 ? 3 : 1;
                    _pRoof.GetRidgePt(sideForRafterSetup, out pt0, 0, true);

                    PointD vector = _pRoof.Orientation.RotateXY90();
                    PointD pt1 = pt0 + vector * 1524.0;

                    // Runs at right angles to the orientation through the ridge point and is
                    // extended 152400 both ways, so it crosses the whole face.
                    LineSeg intersectLine = LineSeg.CreateExtended(pt0, pt1, 152400, LineSeg.ExtendDirection.Both);

                    GenerateJoists(pFace, intersectLine);
                }
            }
        }

        /// <summary>
        /// Finds an adjoining shed, gable or hip roof to align framing with. It applies only when
        /// the face's roof has the default RoofType and the face itself shares nothing. It checks
        /// the roof's first two faces other than pFace and returns the first qualifying roof met
        /// through their shared subfaces; otherwise it returns null.
        /// </summary>
        static StdRoof2 GetCommonRoof(Roof2.Face pFace)
        {
            StdRoof2 pRoof = (StdRoof2)pFace.GetRoof();

            if ( pRoof.RoofType != default(RoofType) || ( pFace.GetSharedRoofInfo().Count != 0 ) )
                return null;

            for ( int i = 0; i < 2; i++ )
            {
                Roof2.Face pTheFace = pRoof.GetFace(pRoof.GetFaceUniqueID(i));

                if ( pTheFace == null || ( pTheFace.GetUniqueID() == pFace.GetUniqueID() ) )
                    continue;

                // Stops the search at the first other face that shares nothing.
                if ( pTheFace.GetSharedRoofInfo().Count == 0 )
                    break;

                List<Roof2.SubFace> subFaceList = pTheFace.GetSharedSubfaces();
                int subFaceCount = subFaceList.Count;
                for ( int j = 0; j < subFaceCount; j++ )
                {
                    StdRoof2 pSharedRoof = (StdRoof2)subFaceList[j]._pRoof;
                    RoofType sharedRoofType = pSharedRoof.RoofType;

                    if ( sharedRoofType == RoofType.Shed || sharedRoofType == RoofType.Gable || sharedRoofType == RoofType.Hip )
                        return pSharedRoof;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes later items whose two end points match an earlier item's within 6, in the same
        /// or the reversed order. The survivor takes the deeper of the two materials. j is
        /// decremented after removal so the next item is not skipped.
        /// </summary>
        static void RemoveDuplicateRafters(FramingItems framingitems)
        {
            for ( int i = 0; i < framingitems.Count - 1; i++ )
            {
                FramingItem item = framingitems[i];
                PointD startPoint = item.CenterLine.P0;
                PointD endPoint = item.CenterLine.P1;

                for ( int j = i + 1; j < framingitems.Count; j++ )
                {
                    FramingItem remainingItem = framingitems[j];
                    PointD remainingStartPoint = remainingItem.CenterLine.P0;
                    PointD remainingEndPoint = remainingItem.CenterLine.P1;

                    if ( ( startPoint.IsEqualOrOpposite(remainingStartPoint, 6) && endPoint.IsEqualOrOpposite(remainingEndPoint, 6) ) ||
                        ( startPoint.IsEqualOrOpposite(remainingEndPoint, 6) && endPoint.IsEqualOrOpposite(remainingStartPoint, 6) ) )
                    {
                        if ( remainingItem.Material.Depth > item.Material.Depth )
                            item.Material = remainingItem.Material;

                        framingitems.RemoveAt(j);
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Joins items of the same roof that are parallel and share an end point within 6. The
        /// merged line spans the extreme points of both, ordered along the first item's extended
        /// line. Both originals are removed and a copy of the first with the new line is appended,
        /// and the scan restarts until no pair remains. For example, (0,0)-(1000,0) and
        /// (1000,0)-(2500,0) become (0,0)-(2500,0).
        /// </summary>
        static void CoalesceFramingItems(FramingItems framingitems)
        {
            for ( int i = 0; i < framingitems.Count - 1; i++ )
            {
                FramingItem rLineInfo = framingitems[i];
                List<IntersectPoint> intersectPoints = new List<IntersectPoint>();
                PointD pt0, pt1;

                pt0 = rLineInfo.CenterLine.P0;
                pt1 = rLineInfo.CenterLine.P1;

                PointD vector = PointD.NormalizedVector( pt0, pt1 );
                LineSeg intersectLine = rLineInfo.CenterLine.ExtendLarge();
                IntersectPoint intPoint = new IntersectPoint();

                intPoint.pt = pt0;
                intPoint.t = intersectLine.SnapTXY(pt0);
                intersectPoints.Add(intPoint);

                intPoint = new IntersectPoint();
                intPoint.pt = pt1;
                intPoint.t = intersectLine.SnapTXY(pt1);
                intersectPoints.Add(intPoint);

                for ( int j = i + 1; j < framingitems.Count; j++ )
                {
                    FramingItem rLineInfo2 = framingitems[j];

                    if ( rLineInfo.ObjectID != rLineInfo2.ObjectID )
                        continue;

                    PointD pt2, pt3;
                    pt2 = rLineInfo2.CenterLine.P0;
                    pt3 = rLineInfo2.CenterLine.P1;

                    PointD vector2 = PointD.NormalizedVector( pt2, pt3 );
                    if ( vector.IsEqualOrOpposite(vector2) == false )
                        continue;

                    if ( pt0.IsEqualByDistanceXY(pt2, 6) || pt0.IsEqualByDistanceXY(pt3, 6) || 
                         pt1.IsEqualByDistanceXY(pt2, 6) || pt1.IsEqualByDistanceXY(pt3, 6) )
                    {
                        intPoint = new IntersectPoint();
                        intPoint.pt = pt2;
                        intPoint.t = intersectLine.SnapTXY(pt2);
                        intersectPoints.Add(intPoint);

                        intPoint = new IntersectPoint();
                        intPoint.pt = pt3;
                        intPoint.t = intersectLine.SnapTXY(pt3);
                        intersectPoints.Add(intPoint);

                        SortIntersectionPointsByT(intersectPoints);

                        PointD newPt0 = intersectPoints[0].pt;
                        PointD newPt1 = intersectPoints[intersectPoints.Count - 1].pt;

                        LineSeg newLine = new LineSeg(newPt0, newPt1);

                        FramingItem newInfo = rLineInfo.CopyBasicData();
                        newInfo.CenterLine = newLine;

                        // remove offending lines and replace with new line
                        framingitems.RemoveAt(i);
                        // Removing index i first shifts the later item down by one, hence j - 1.
                        framingitems.RemoveAt(j - 1);
                        framingitems.Add(newInfo);

                        i = -1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds extra plies: for each item, RidgeBeamCount or HipRafterCount of the owning roof,
        /// minus one, copies owned by that roof. The loop bound is fixed before copying, so copies
        /// are not copied again. A count of 1 or less, or an owner not found in pLevel, adds
        /// nothing.
        /// </summary>
        static void AddAdditionalRafters(Level pLevel, FramingItems framingitems, bool ridge)
        {
            int framingitemsCount = framingitems.Count;
            for ( int i = 0; i < framingitemsCount; i++ )
            {
                FramingItem pFramingItem = framingitems[i];

                StdRoof2 pRoof = pLevel.GetByID<StdRoof2>(pFramingItem.ObjectID);

                if ( pRoof != null )
                {
                    int rafterPieceCount = ((ridge) ? (pRoof.RidgeBeamCount) : (pRoof.HipRafterCount));
                    for ( int j = 1; j < rafterPieceCount; j++ )
                    {
                        FramingItem newFramingItem = pFramingItem.CopyBasicData();
                        newFramingItem.OwnerID = pRoof.ID;

                        framingitems.Add(newFramingItem);
                    }
                }
            }
        }

        /// <summary>
        /// Sums the subface polygon areas of every face, per stick-framed roof on pLevel that has
        /// sheathing, into one entry keyed by the roof's sheathing code. Areas are divided by
        /// 25000000 for metric or 2322576 for imperial, giving the unit the sheet sizes in
        /// ProduceSheathing use.
        /// </summary>
        public void GenerateSheathing(Level pLevel, Roof2s roofs)
        {
            int roofCount = roofs.Count;
            for ( int i = 0; i < roofCount; i++ )
            {
                StdRoof2 pRoof = (StdRoof2)roofs[i];

                if ( pRoof.RoofFramingType != RoofConstruction.RFT_STICK_FRAME )
                    continue;

                if ( (pRoof.GetLevel().ID != pLevel.ID) || String.IsNullOrEmpty(pRoof.Sheathing) || pRoof.Sheathing == "NONE_OPTION" )
                    continue;

                List<Roof2.Face> faceList = pRoof.GetFaces();

                // The roof's entry is created first and then replaced by the finished mapping
                // below.
                if ( _sheathing.ContainsKey( pRoof.ID ) == false )
                    _sheathing.Add( pRoof.ID, null );

                Dictionary<string, double> sheathMapping = new Dictionary<string, double>();
                int faceCount = faceList.Count;
                for ( int j = 0; j < faceCount; j++ )
                {
                    List<Roof2.SubFace> subFaceList = faceList[j].GetSubfaces();
                    int subFaceCount = subFaceList.Count;
                    for ( int k = 0; k < subFaceCount; k++ )
                    {
                        double subFaceArea = (new Polygon(subFaceList[k].poly).Area()) / ((_isMetric) ? (25000000.0) : (2322576.0));

                        if ( sheathMapping.ContainsKey(pRoof.Sheathing) == false )
                            sheathMapping.Add(pRoof.Sheathing, 0);

                        sheathMapping[pRoof.Sheathing] += subFaceArea;
                    }
                }

                _sheathing[pRoof.ID] = sheathMapping;
            }
        }

        /// <summary>
        /// Builds the take-off for one level from per-level copies of the result lists, so the
        /// clean-up steps leave the stored lists untouched. Jack rafters and collar ties are not
        /// deduplicated or joined. Labor is rebuilt from scratch, member lists become material
        /// items through FramingItemCutter, and labor totals and sheathing follow before the
        /// collection is collated. _materials is replaced, so earlier results are discarded.
        /// </summary>
        public void ProduceTakeOffItems(Level pLevel, Roof2s roofs)
        {
            FramingItems commonRafters = new FramingItems(), jackRafters = new FramingItems(), ridgeRafters = new FramingItems(),
                         hipRafters = new FramingItems(), subFasciaFrame = new FramingItems(), collarTies = new FramingItems();

            // need to split up grid by level
            GetFramingItemsByLevel(pLevel, _commonRafters, commonRafters);
            GetFramingItemsByLevel(pLevel, _jackRafters, jackRafters);
            GetFramingItemsByLevel(pLevel, _ridgeRafters, ridgeRafters);
            GetFramingItemsByLevel(pLevel, _hipValleyRafters, hipRafters);
            GetFramingItemsByLevel(pLevel, _subfascia, subFasciaFrame);
            GetFramingItemsByLevel(pLevel, _collarTies, collarTies);

            // Dedup runs before joining, so duplicate rake members from AddJoist cannot be joined
            // into overlapping spans.
            RemoveDuplicateRafters(commonRafters);
            RemoveDuplicateRafters(ridgeRafters);
            RemoveDuplicateRafters(hipRafters);
            RemoveDuplicateRafters(subFasciaFrame);

            CoalesceFramingItems(commonRafters);
            CoalesceFramingItems(ridgeRafters);
            CoalesceFramingItems(hipRafters);
            CoalesceFramingItems(subFasciaFrame);

            // Plies are added after joining, so each ply copies the full joined length.
            AddAdditionalRafters(pLevel, ridgeRafters, true);
            AddAdditionalRafters(pLevel, hipRafters, false);

            // Ridge beams and collar ties get no slope labor.
            ResetLabor();
            CreateLaborItems(commonRafters, pLevel, true);
            CreateLaborItems(jackRafters, pLevel, true);
            CreateLaborItems(ridgeRafters, pLevel, false);
            CreateLaborItems(hipRafters, pLevel, true);
            CreateLaborItems(subFasciaFrame, pLevel, true);
            CreateLaborItems(collarTies, pLevel, false);

            FramingItemCutter cutter = new FramingItemCutter();

            _materials = new TakeOffItemCollection();
            _materials.AddRange( cutter.GetTakeOffItems(ridgeRafters, _iHost, false) );
            _materials.AddRange( cutter.GetTakeOffItems(hipRafters, _iHost, false) );
            _materials.AddRange( cutter.GetTakeOffItems(commonRafters, _iHost, false) );
            _materials.AddRange( cutter.GetTakeOffItems(jackRafters, _iHost, false) );
            _materials.AddRange( cutter.GetTakeOffItems(subFasciaFrame, _iHost, false) );
            _materials.AddRange( cutter.GetTakeOffItems(collarTies, _iHost, false) );

            foreach ( KeyValuePair<string, double> keyvalue in _labor )
            {
                // Codes whose total is zero or negative produce no labor item.
                if ( keyvalue.Value.LE0() )
                    continue;

                string code = keyvalue.Key;
                TakeOffItem labor = new TakeOffItem(_isMetric);
                labor.Code = code;
                double value = keyvalue.Value;
                // Rounded to two decimals: 1.2345 becomes 123.45, rounds to 123, and ends as 1.23.
                value = SketchMath.RoundDoubleToZeroth(value * 100.0) / 100.0;
                labor.Qty = value;
                labor.Unit = TakeOffItemUnit.EA;
                labor.IsLabor = true;
                labor.LinIDs = "";
                labor.ObjectID = pLevel.ID;

                string laborDesc;
                if ( _laborDesc.TryGetValue(code, out laborDesc) )
                    labor.LaborDesc = laborDesc;

                _materials.Add(labor);
            }

            ProduceSheathing(pLevel, roofs);

            _materials.Collate();
        }

        /// <summary>
        /// Turns the _sheathing areas of the given roofs into whole-sheet items, one per material
        /// code that the price list knows. Without a price list, no sheathing is produced.
        /// </summary>
        void ProduceSheathing(Level level, Roof2s roofs)
        {
            Dictionary<string, double> sheathingMapping = new Dictionary<string, double>();
            IPriceList pPriceList = _iHost.GetIPriceList(false);
            if ( pPriceList == null )
                return;
            int roofCount = roofs.Count;
            for ( int i = 0; i < roofCount; i++ )
            {
                Roof2 pRoof = roofs[i];
                if ( _sheathing.TryGetValue(pRoof.ID, out Dictionary<string, double> value) == false )
                    continue;

                Dictionary<string, double> dimensions = value;
                foreach ( KeyValuePair<string, double> dimension in dimensions )
                {
                    if ( dimension.Value.EQ0() )
                        continue;

                    // Codes missing from the price list are skipped entirely.
                    IPLItem pl = pPriceList.GetPLItem(dimension.Key);
                    if ( pl == null )
                        continue;

                    if ( sheathingMapping.ContainsKey(dimension.Key) == false )
                        sheathingMapping.Add(dimension.Key, 0);

                    sheathingMapping[dimension.Key] += dimension.Value;
                }
            }

            string laborDesc = null;
            foreach ( KeyValuePair<string, double> item in sheathingMapping )
            {
                if ( item.Value.EQ0() )
                    continue;

                // The description is looked up once and shared by every sheathing item.
                if ( laborDesc == null )
                    laborDesc = RC.GetStr("SKFRAMEWALL_LABOR_DESC");

                int numberOfSheath = 0;
                double sheathQty = 0;

                if ( _isMetric == false )
                {
                    // Sheets are rounded up, and the quantity is whole sheets times 32. An area of
                    // 70 gives ceil(2.1875) = 3 sheets and a quantity of 96.
                    numberOfSheath = (int)Math.Ceiling(item.Value / 32); // four units high, eight units wide
                    sheathQty = numberOfSheath * 32;
                }
                else
                {
                    // An area of 10 gives ceil(3.36) = 4 sheets and a quantity of 11.9072.
                    numberOfSheath = (int)Math.Ceiling(item.Value / 2.9768); // 1219 mm by 2439 mm => 2.9768 sq m
                    sheathQty = numberOfSheath * 2.9768;
                }

                IPLItem pl = pPriceList.GetPLItem(item.Key);
                TakeOffItem sheath = new TakeOffItem(_isMetric);
                sheath.Desc = pl != null ? pl.Description : string.Empty;
                sheath.LaborDesc = laborDesc;
                sheath.Code = item.Key;
                sheath.Qty = sheathQty;
                sheath.Unit = TakeOffItemUnit.Sheets;
                sheath.Ext["sheets"] = numberOfSheath.ToString();
                sheath.LinIDs = string.Empty;

                _materials.Add(sheath);
            }
        }

        /// <summary>
        /// Clips the current face's joists against non-stick-framed roofs that overlap this roof's
        /// plan bounds and have a larger "SF" area. Joists that DoOverbuild rejects are removed.
        /// Pieces it appends to _joists are reached by the same loop, because the count is read on
        /// every pass.
        /// </summary>
        void RemoveOverlap()
        {
            List<OverBuildRoof> runList = new List<OverBuildRoof>();
            SktID curRoofID = _pRoof.ID;

            double area;
            _pRoof.GetVariable("SF", out area, null, false);

            Rect curRoof = _pRoof.GetFPPoly().GetBoundingCube().GetRectXY();
            int overbuildRoofCount = _overbuildRoofs.Count;
            for ( int roof = 0; roof < overbuildRoofCount; roof++ )
            {
                OverBuildRoof overbuildPack = _overbuildRoofs[roof];

                if ( overbuildPack.pRoof.ID == curRoofID )
                    continue;

                // Only bounding-rectangle overlap is tested here; DoOverbuild does the exact
                // clipping.
                if ( curRoof.Overlap(overbuildPack.xyBounds) && overbuildPack.area > area )
                    runList.Add(overbuildPack);
            }

            if ( runList.Count == 0 )
                return ;

            for ( int i = 0; i < _joists.Count; i++ )
            {
                if ( DoOverbuild(_joists[i], runList) == false )
                {
                    _joists.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Turns the joist into a flat quad with corners P0, P1, P1, P0 and intersects it with each
        /// roof's brush in turn. No region left means the joist is dropped. Exactly one region
        /// replaces the joist with that region's first two points and keeps it. Several regions are
        /// appended as new joists without a JoistID, and the original is dropped.
        /// </summary>
        bool DoOverbuild(RoofJoist roofJoist, List<OverBuildRoof> roofs)
        {
            INTERSECT_POLYGONS regions = new INTERSECT_POLYGONS();
            PointD pt0 = roofJoist.Joist.P0;
            PointD pt1 = roofJoist.Joist.P1;

            INTERSECT_POLYGON ppoly = new INTERSECT_POLYGON();
            ppoly.poly.SetAsQuad(pt0, pt1, pt1, pt0);
            regions.Add(ppoly);

            for ( int roof = 0; roof < roofs.Count; roof++ )
            {
                _frameClipper.Intersect(roofs[roof].pBrush, regions, true, false, OVERLAP_EPSILON);

                // Once nothing remains, later brushes cannot restore it, so the joist is dropped
                // at once.
                if ( regions.Count == 0 )
                    return false;
            }

            if ( regions.Count == 1 )
            {
                Polygon region = regions[0].poly;
                roofJoist.Joist = new LineSeg(region.P0, region.P1);
                return true;
            }
            else
            {
                foreach ( INTERSECT_POLYGON joistPiece in regions )
                {
                    Polygon region = joistPiece.poly;
                    LineSeg newSegment = new LineSeg(region.P0, region.P1);
                    RoofJoist newJoist = new RoofJoist(roofJoist.RoofID, JoistID.None, newSegment, roofJoist.UpVec, roofJoist.TypeFlags);
                    _joists.Add(newJoist);
                }
            }

            return false;
        }

        /// <summary>
        /// Caches every roof in the list that is not stick-framed: plan bounds, "SF" area, and a
        /// CSG brush of its solid. The solid is built at the level's floor elevation plus the
        /// roof's minimum height, truncated to an int.
        /// </summary>
        void OverbuildRoofSetup(Roof2s roofList)
        {
            _overbuildRoofs.Clear();

            int roofListCount = roofList.Count;
            for ( int i = 0; i < roofListCount; i++ )
            {
                StdRoof2 pRoof = (StdRoof2)roofList[i];

                if ( pRoof.RoofFramingType == RoofConstruction.RFT_STICK_FRAME )
                    continue;

                OverBuildRoof tempOverBuildRoof = new OverBuildRoof();
                tempOverBuildRoof.pRoof = pRoof;
                Rect rectOutline = pRoof.GetFPPoly().GetBoundingCube().GetRectXY();

                tempOverBuildRoof.xyBounds = rectOutline;

                INTERSECT_POLYGONS interPoly = new INTERSECT_POLYGONS();
                CSG.GetRoofSolidGeometry(pRoof,  (int)(pRoof.GetLevel().FloorElev + pRoof.GetMinHeight()), interPoly, false);
                tempOverBuildRoof.pBrush = _frameClipper.GetBrush(interPoly, false);

                pRoof.GetVariable("SF", out tempOverBuildRoof.area, null, false);

                _overbuildRoofs.Add(tempOverBuildRoof);
            }
        }

        void CalcCollarTies(StdRoof2 pRoof)
        {
            CalcCollarTies( pRoof.ID, pRoof.Name, pRoof.CollarTieMatID, pRoof.CollarTiePosition, JoistID.None );
        }

        /// <summary>
        /// Pairs common rafters of roofID into collar ties. For each even-indexed rafter, the first
        /// later rafter that is parallel in plan (either direction) and shares an end point within
        /// 6 is taken. A point is raised from the low end of the shorter rafter, by its length
        /// scaled by the position value. Both rafters are then cut at that point's height, and the
        /// tie joins the two points.
        /// </summary>
        void CalcCollarTies(SktID roofID, string roofName, string roofCollarTieMatID, CollarTiePosition collarTiePosition, JoistID joistID)
        {
            FramingItems commonRafterList = new FramingItems();
            GetCommonRafterFramingItems(roofID, commonRafterList);

            Interface.SKDDItem item = _iHost.LoadDDItemFromPersistName("SKDDCT", roofCollarTieMatID, (long)roofID, roofName);
            int commonRafterListCount = commonRafterList.Count;
            // Only even indices start a pair, so an odd-indexed rafter is only ever a partner.
            for ( int j = 0; j < commonRafterListCount; j += 2 )
            {
                FramingItem pCommonRafterItem = commonRafterList[j];

                if ( pCommonRafterItem.ObjectID != roofID )
                    continue;

                PointD pCommonRafterPt0 = pCommonRafterItem.CenterLine.P0;
                PointD pCommonRafterPt1 = pCommonRafterItem.CenterLine.P1;
                PointD commonRafterVector = pCommonRafterItem.CenterLine.GetVector();
                PointD commonRafterVecXY = commonRafterVector.NoZ();

                for ( int k = j + 1; k < commonRafterListCount; k++ )
                {
                    FramingItem pCommonRafterItem2 = commonRafterList[k];
                    PointD pCommonRafterPt0_2 = pCommonRafterItem2.CenterLine.P0;
                    PointD pCommonRafterPt1_2 = pCommonRafterItem2.CenterLine.P1;
                    PointD commonRafterVector2 = pCommonRafterItem2.CenterLine.GetVector();
                    PointD commonRafterVecXY_2 = commonRafterVector2.NoZ();

                    if ( commonRafterVecXY.IsEqualOrOpposite(commonRafterVecXY_2) &&
                       (pCommonRafterPt0.IsEqualByDistanceXY(pCommonRafterPt0_2, 6) || pCommonRafterPt0.IsEqualByDistanceXY(pCommonRafterPt1_2, 6) || pCommonRafterPt1.IsEqualByDistanceXY(pCommonRafterPt0_2, 6) || pCommonRafterPt1.IsEqualByDistanceXY(pCommonRafterPt1_2, 6)) )
                    {
                        double commonRafterLength = pCommonRafterItem.CenterLine.GetLength();
                        double commonRafterLength2 = pCommonRafterItem2.CenterLine.GetLength();

                        PointD ptToRaise;
                        PointD vectorToRaise;
                        double verticalRiseInDistance;

                        // The shorter rafter of the pair sets the tie height, so the tie stays
                        // within both rafters.
                        if ( commonRafterLength < commonRafterLength2 )
                        {
                            if ( pCommonRafterPt0.Z < pCommonRafterPt1.Z )
                            {
                                ptToRaise = pCommonRafterPt0;
                                vectorToRaise = PointD.Vector( pCommonRafterPt0, pCommonRafterPt1 );
                            }
                            else
                            {
                                ptToRaise = pCommonRafterPt1;
                                vectorToRaise = PointD.Vector( pCommonRafterPt1, pCommonRafterPt0 );
                            }

                            verticalRiseInDistance = commonRafterLength;
                        }
                        else
                        {
                            if ( pCommonRafterPt0_2.Z < pCommonRafterPt1_2.Z )
                            {
                                ptToRaise = pCommonRafterPt0_2;
                                vectorToRaise = PointD.Vector( pCommonRafterPt0_2, pCommonRafterPt1_2 );
                            }
                            else
                            {
                                ptToRaise = pCommonRafterPt1_2;
                                vectorToRaise = PointD.Vector( pCommonRafterPt1_2, pCommonRafterPt0_2 );
                            }

                            verticalRiseInDistance = commonRafterLength2;
                        }

                        double collarTiePosValue = StdRoof2.GetCollarTiePosition( collarTiePosition );
                        vectorToRaise = vectorToRaise.ScaledVector(verticalRiseInDistance * collarTiePosValue);
                        ptToRaise = ptToRaise + vectorToRaise;
                        PointD ptIntersect, ptIntersect2;

                        // Both rafters are cut at the same height, so the tie is level.
                        pCommonRafterItem.CenterLine.GetPointByZ( ptToRaise.Z, out ptIntersect);
                        pCommonRafterItem2.CenterLine.GetPointByZ( ptToRaise.Z, out ptIntersect2 );
                        FramingItem collarTieFramingItem = new FramingItem();
                        collarTieFramingItem.CenterLine = new LineSeg(ptIntersect, ptIntersect2);
                        collarTieFramingItem.UpVector = new PointD(0, 0, 1);
                        collarTieFramingItem.ObjectID = roofID;
                        collarTieFramingItem.Material = item;
                        collarTieFramingItem.joistID = joistID;

                        // Without a collar tie material, no tie is added for this rafter.
                        if ( collarTieFramingItem.Material == null )
                            break;

                        AppendCollarTieFramingItem(collarTieFramingItem);

                        // Only the first matching partner is used for each starting rafter.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies, via CopyBasicData, the items whose object sits directly under pLevel. Objects
        /// that are missing or sit deeper in the tree are skipped.
        /// </summary>
        static void GetFramingItemsByLevel(Level pLevel, FramingItems framingItems, FramingItems levelItems)
        {
            foreach ( FramingItem framingItem in framingItems )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                FramingItem newFramingItem = framingItem.CopyBasicData();

                levelItems.Add(newFramingItem);
            }
        }

        void ResetLabor()
        {
            _labor.Clear();
            _laborDesc.Clear();
        }

        void ResetSheathing()
        {
            _sheathing.Clear();
        }

        /// <summary>
        /// The parameterless getters add the stored instances themselves, so callers share them
        /// with this object.
        /// </summary>
        public void GetRidgeRafterFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_ridgeRafters);
        }

        public void GetHipValleyRafterFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_hipValleyRafters);
        }

        public void GetCommonRafterFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_commonRafters);
        }

        public void GetJackRafterFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_jackRafters);
        }

        public void GetSubfasciaFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_subfascia);
        }

        public void GetCollarTieFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_collarTies);
        }

        /// <summary>
        /// The level overloads keep only items whose object's parent is pLevel itself, and add the
        /// stored instances.
        /// </summary>
        public void GetRidgeRafterFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _ridgeRafters )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        public void GetHipValleyRafterFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _hipValleyRafters )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        public void GetCommonRafterFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _commonRafters )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        /// <summary>
        /// Matches on ObjectID only, with no level check. CalcCollarTies uses it.
        /// </summary>
        public void GetCommonRafterFramingItems( SktID roofID, FramingItems framingItems )
        {
            int commonRafterCount = _commonRafters.Count;
            for ( int i = 0; i < commonRafterCount; i++ )
            {
                FramingItem framingItem = _commonRafters[i];

                if ( roofID == framingItem.ObjectID )
                    framingItems.Add( framingItem );
            }
        }

        public void GetJackRafterFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _jackRafters )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        public void GetSubfasciaFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _subfascia )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        public void GetCollarTieFramingItems(Level pLevel, FramingItems framingItems)
        {
            foreach ( FramingItem framingItem in _collarTies )
            {
                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject == null) || (ownerObject.Parent != pLevel) )
                    continue;

                framingItems.Add(framingItem);
            }
        }

        public void AppendCollarTieFramingItem(FramingItem pCollarTie)
        {
            _collarTies.Add(pCollarTie);
        }

        /// <summary>
        /// Removes ties owned by objects directly under pLevel; i is stepped back so the next item
        /// is not skipped.
        /// </summary>
        public void ClearCollarTieFramingItems(Level pLevel)
        {
            for ( int i = 0; i < _collarTies.Count; i++ )
            {
                FramingItem framingItem = _collarTies[i];

                Base ownerObject = pLevel.GetByID<Base>(framingItem.ObjectID);

                // Make sure the container of the object is the level.
                if ( (ownerObject != null) && (ownerObject.Parent == pLevel) )
                {
                    _collarTies.RemoveAt(i);
                    --i;
                }
            }
        }

        /// <summary>
        /// Linear search of gblFRC; returns -1 when id is not there.
        /// </summary>
        public static int FRC_GetIdx(FramingCenterID id)
        {
            int count = RoofFramingEnums.FRC_GetCount();
            for ( int i = 0; i < count; i++ )
            {
                if ( RoofFramingEnums.gblFRC[i] == id )
                    return i;
            }

            return -1;
        }

        public void RemovedGeneratedItems(Level pLevel)
        {
            RemovedGeneratedItems(pLevel, SktID.None);
        }

        /// <summary>
        /// With SktID.None, removes every item whose object pLevel finds; otherwise it removes only
        /// items of objID. Labor, sheathing and materials are cleared entirely, whatever level they
        /// came from.
        /// </summary>
        public void RemovedGeneratedItems(Level pLevel, SktID objID)
        {
            void RemoveFromFramingItems( FramingItems framingItems )
            {
                bool bRemoveEntireLevel = objID.IsNone();

                for ( int i = 0; i < framingItems.Count; ++i )
                {
                    SktID itemObjID = framingItems[i].ObjectID;
                    if ( !bRemoveEntireLevel && ( itemObjID != objID ) )
                        continue;

                    if ( pLevel.GetByID<Base>( itemObjID ) == null )
                        continue;

                    framingItems.RemoveAt( i );
                    --i;
                }
            }

            RemoveFromFramingItems( _ridgeRafters );
            RemoveFromFramingItems( _hipValleyRafters );
            RemoveFromFramingItems( _commonRafters );
            RemoveFromFramingItems( _jackRafters );
            RemoveFromFramingItems( _subfascia );
            RemoveFromFramingItems( _collarTies );

            _labor.Clear();
            _laborDesc.Clear();
            _sheathing.Clear();
            _materials?.Clear();
        }

        /// <summary>
        /// RoofTopo entry point. Each stick-framed wireframe is framed on its own, because
        /// ClearJoistsAndFramingItems empties the shared lists first. Results are copied into local
        /// lists after each frame and installed as the fields at the end, so the getters see every
        /// frame. _materials is created once in Initialize and collects all frames before being
        /// collated.
        /// </summary>
        public void Execute(Level level, int versionID, bool generateItems, List<RoofWireFrame2> rwFrameList)
        {
            Initialize(level, generateItems);

            List<RoofJoist> allJoists = new List<RoofJoist>();
            List<OverBuildRoof> allOverbuildRoofs = new List<OverBuildRoof>();
            FramingItems allRidgeRafters = new FramingItems();
            FramingItems allHipValleyRafters = new FramingItems();
            FramingItems allCommonRafters = new FramingItems();
            FramingItems allJackRafters = new FramingItems();
            FramingItems allSubfascia = new FramingItems();
            FramingItems allCollarTies = new FramingItems();

            foreach ( RoofWireFrame2 rwFrame in rwFrameList )
            {
                ClearJoistsAndFramingItems();

                // Only generate roofs that have stick framing
                RoofWireFrameGroup roomGroup = rwFrame.Parent as RoofWireFrameGroup;
                // Truss and unframed groups, and frames without a group, are skipped.
                if ( (roomGroup == null) || (roomGroup.RoofFramingType == RoofConstruction.RFT_TRUSS) || (roomGroup.RoofFramingType == RoofConstruction.RFT_NONE) )
                    continue;

                RoofTopo_RoofWireFrame roofTopo = new RoofTopo_RoofWireFrame( rwFrame );
                if ( roofTopo.NumFaces() == 0 )
                    continue;

                StickFramingOptions stickOpts = new StickFramingOptions(rwFrame);

                SetFramingOptions( stickOpts );
                // Joist and face info must exist before framing, and stay until take-off and labor
                // have read them.
                InitJoistInfo();
                InitFaceFrameInfo( roofTopo );

                UpdateRoofStickFraming( roofTopo, stickOpts );
                // Take-off and labor are computed per frame. ResetLabor inside clears _labor, so
                // each frame's labor items reflect only that frame.
                ProduceTakeOffItems( level, stickOpts, roofTopo );

                ProduceSheathing(level, roofTopo);

                // Done.
                CleanUpFaceFrameInfo();
                CleanUpJoistInfo();

                allRidgeRafters.AddRange(_ridgeRafters);
                allHipValleyRafters.AddRange(_hipValleyRafters);
                allCommonRafters.AddRange(_commonRafters);
                allJackRafters.AddRange(_jackRafters);
                allSubfascia.AddRange(_subfascia);
                allCollarTies.AddRange(_collarTies);

                allOverbuildRoofs.AddRange(_overbuildRoofs);

                allJoists.AddRange(_joists);
            }

            // Collated once, after every frame has added its items.
            _materials.Collate();

            if ( generateItems )
                AddItemsToEstimate( AlgorithmType.RoofTopoStickFraming, _pLevel.GrpID );

            _ridgeRafters = allRidgeRafters;
            _hipValleyRafters = allHipValleyRafters;
            _commonRafters = allCommonRafters;
            _jackRafters = allJackRafters;
            _subfascia = allSubfascia;
            _collarTies = allCollarTies;

            _overbuildRoofs = allOverbuildRoofs;
            _joists = allJoists;
        }

        /// <summary>
        /// Clears the result lists in place. After the wireframe Execute has installed its
        /// accumulated lists, the next call therefore empties those.
        /// </summary>
        private void ClearJoistsAndFramingItems()
        {
            _ridgeRafters.Clear();
            _hipValleyRafters.Clear();
            _commonRafters.Clear();
            _jackRafters.Clear();
            _subfascia.Clear();
            _collarTies.Clear();

            _overbuildRoofs.Clear();
            _joists.Clear();
        }

        protected void Initialize(Level pLevel, bool generateItems)
        {
            _pLevel = pLevel;

            ClearJoistsAndFramingItems();

            _generateItems = generateItems;

            ResetSheathing();

            // Fresh collection; the wireframe Execute appends to it for each frame.
            _materials = new TakeOffItemCollection();
        }

        /// <summary>
        /// Incremented after use, so IDs start at JoistID.First and are unique only until
        /// InitJoistInfo resets them for the next wireframe.
        /// </summary>
        protected JoistID _nextJoistID = JoistID.First;
        private JoistID NextJoistID()
        {
            return _nextJoistID++;
        }

        protected void InitJoistInfo()
        {
            _joistInfo = new Dictionary<JoistID, JoistInfo>();
            _nextJoistID = JoistID.First;
        }

        /// <summary>
        /// Returns JoistID.None when no info table exists. Labor for such joists then falls back to
        /// slope 0.
        /// </summary>
        protected JoistID AddJoistInfo( JoistInfo.Source srcType, RoofTopo.TopoID topoID )
        {
            if ( _joistInfo == null )
                return JoistID.None;

            JoistInfo jTopoInfo = new JoistInfo( srcType, topoID );
            JoistID jID = NextJoistID();

            _joistInfo.Add( jID, jTopoInfo );

            return jID;
        }

        protected void CleanUpJoistInfo()
        {
            _joistInfo = null;
        }

        /// <summary>
        /// Topology framing order: face sweeps, then edge members, then one CreateFramingItems over
        /// all joists. Collar ties follow, because they read the common rafters just created.
        /// </summary>
        protected void UpdateRoofStickFraming( RoofTopo roofTopo, StickFramingOptions stickOpts )
        {
            // Iterate over faces for roof topology and create stick frame for all faces.
            foreach ( RoofTopoFace rtFace in roofTopo.GetFaces().Values )
            {
                GenerateStickFrame( roofTopo, rtFace );
            }

            // Stick frame face edges.
            StickFrameFaceEdges( roofTopo );

            // Create all framing items from roof joists.
            CreateFramingItems( roofTopo.RoofID );

            // Collar ties.
            if ( stickOpts.CollarTiePosition != CollarTiePosition.None )
                CalcCollarTies( stickOpts.RoofId, stickOpts.RoofName, stickOpts.MatIdCollarTie, stickOpts.CollarTiePosition, JoistID.None );

            // Sheathing.
            GenerateSheathing( roofTopo, stickOpts );
        }

        /// <summary>
        /// Loads the four member materials for this wireframe's roof. CreateFramingItems reads
        /// them, and a missing one drops that member type.
        /// </summary>
        protected void SetFramingOptions(StickFramingOptions stickOpts)
        {
            _centers = stickOpts.CenterSpacing;

            // Needs to be sepparate from data loaded from library as it cannot be modified.
            _roughFacialItem = _iHost.LoadDDItemFromPersistName("SKDDRF", stickOpts.MatIdSubfacia, (long)stickOpts.RoofId, stickOpts.RoofName);
            _ridgeBeamItem = _iHost.LoadDDItemFromPersistName("SKDDRR", stickOpts.MatIdRidgeBeam, (long)stickOpts.RoofId, stickOpts.RoofName);
            _hipRafterItem = _iHost.LoadDDItemFromPersistName("SKDDHR", stickOpts.MatIdHipRafter, (long)stickOpts.RoofId, stickOpts.RoofName);
            _commonRafterItem = _iHost.LoadDDItemFromPersistName("SKDDCR", stickOpts.MatIdCommonRafter, (long)stickOpts.RoofId, stickOpts.RoofName);
        }

        /// <summary>
        /// The first face of each group connected by ridges creates its info, and
        /// AlignAdjacentFaces passes its alignment on to the others. Faces already reached through
        /// a neighbour are skipped.
        /// </summary>
        protected void InitFaceFrameInfo(RoofTopo roofTopo)
        {
            _faceFrameInfo = new Dictionary<RoofTopo.TopoID, FaceFrameInfo>( roofTopo.NumFaces() );

            foreach ( RoofTopoFace rtFace in roofTopo.GetFaces().Values )
            {
                if ( _faceFrameInfo.ContainsKey( rtFace.TopoID ) )
                    continue;

                CreateFaceFrameInfo( roofTopo, rtFace );
                AlignAdjacentFaces( roofTopo, rtFace );
            }
        }

        protected void CleanUpFaceFrameInfo()
        {
            _faceFrameInfo = null;
        }

        /// <summary>
        /// Builds a face's framing reference once and caches it. The horizontal edge is the lowest
        /// edge across the slope, and the alignment point is its midpoint, replaced by any ridge or
        /// hip-ridge high vertex at least as high. The prototype framing line runs up the slope
        /// from 1524 below the edge to 1524 beyond the face's span.
        /// </summary>
        protected FaceFrameInfo CreateFaceFrameInfo( RoofTopo roofTopo, RoofTopoFace rtFace )
        {
            // Check if the face info already exists.
            FaceFrameInfo info;
            if ( _faceFrameInfo.TryGetValue( rtFace.TopoID, out info ) )
                return info;

            // Find horizontal edge to start our framing.
            // Get slope for the framing.
            // Get the first framing line.
            LineSeg hEdge = GetLowestHorizontalEdge( rtFace, out PointD hVec, out double hLen );
            PointD align = hEdge.GetMidPoint();
            List<RoofTopoLine> ridges = rtFace.FindLinesOfTypes( RoofTopoLine.LineTypeFlags.Ridge | RoofTopoLine.LineTypeFlags.HipRidge );
            if ( ridges != null && ridges.Count > 0 )
            {
                foreach ( RoofTopoLine ridge in ridges )
                {
                    // Each qualifying vertex at or above the current point replaces it. For
                    // example, with vertices at heights 3000 and 3200 above an edge at 0, the one
                    // at 3200 wins.
                    PointD v = roofTopo.GetHighVertex( ridge );
                    if ( v.Z.GE( align.Z ) )
                        align = v;
                }
            }

            PointD framingLinePt0 = hEdge.P0 - rtFace.Slope2D * 1524.0;
            double span = rtFace.GetPolygon.ComputeSpan( rtFace.Slope2D );
            PointD framingLinePt1 = hEdge.P0 + ( rtFace.Slope2D * ( span + 1524.0  ) );
            LineSeg framingLine = new LineSeg( framingLinePt0, framingLinePt1 );

            // Get the slope in SKU.
            double slope = rtFace.PlaneEquation.GetSlopeSKU();

            // Create face info object.
            info = new FaceFrameInfo( align, hEdge, hLen, hVec, framingLine, rtFace.TopoID, _centers, slope );
            _faceFrameInfo.Add( rtFace.TopoID, info );

            return info;
        }

        /// <summary>
        /// Finds the vertex lowest along the face's slope in plan, then the full width of the face
        /// across the slope through that point. Returns that width as a segment, with the
        /// cross-slope direction and the width.
        /// </summary>
        protected LineSeg GetLowestHorizontalEdge( RoofTopoFace rtFace, out PointD horzVector, out double horzEdgeLen )
        {
            Polygon fPoly = rtFace.GetPolygon;
            PointD faceSlopeVector = rtFace.Slope2D;

            // Find the lowest vertex of the face.
            PointD lowPoint = fPoly.P0;
            for ( int i = 1; i < fPoly.Count; ++i )
            {
                PointD curPoint = fPoly[i];
                PointD toCurPoint = PointD.VectorXY( lowPoint, curPoint );
                // A negative dot product means curPoint lies further down the slope than the
                // current lowest point.
                if ( SktMathExt.LT0( faceSlopeVector.DotProduct( toCurPoint ) ) )
                    lowPoint = curPoint;
            }

            // Rotate the slope vector by 90 degrees to get the horizontal vector.
            horzVector = faceSlopeVector.RotateXY90();

            // Find the span along the horizontal vector that contains the lowest point.
            horzEdgeLen = fPoly.ComputeSpan( horzVector, lowPoint, out double ptMin, out double ptMax );
            PointD pt0 = lowPoint + horzVector * ptMin;
            PointD pt1 = lowPoint + horzVector * ptMax;

            return new LineSeg( pt0, pt1 );
        }

        /// <summary>
        /// Walks outward across ridges shared by exactly two faces, giving each neighbour without
        /// info the source face's alignment and recursing from it. Neighbours that already have
        /// info stop the walk, which also keeps the recursion from looping.
        /// </summary>
        protected void AlignAdjacentFaces( RoofTopo roofTopo, RoofTopoFace rtFace )
        {
            // Find our align info.
            FaceFrameInfo srcAlignInfo;
            if ( !_faceFrameInfo.TryGetValue( rtFace.TopoID, out srcAlignInfo ) )
                return ;

            // Look for adjacent faces to align to.
            // Faces are only adjacent along ridges.
            foreach ( RoofTopoLine roofLine in rtFace._orderedLines )
            {
                // Only lines whose type is exactly Ridge link faces here; combined flags and hip
                // ridges do not.
                if ( roofLine.LineType != RoofTopoLine.LineTypeFlags.Ridge || roofLine._faceIds.Count != 2 )
                    continue;

                FaceFrameInfo alignInfo = null;
                RoofTopo.TopoID otherFaceID = ( roofLine._faceIds[0] == rtFace.TopoID ) ? roofLine._faceIds[1] : roofLine._faceIds[0];

                // Does this face have align info?
                if ( _faceFrameInfo.TryGetValue( otherFaceID, out alignInfo ) )
                    continue;   // not necessary.

                // Find the other face.
                RoofTopoFace otherFace = roofTopo.GetFace( otherFaceID );
                if ( otherFace == null ) continue;

                // Create face frame info - which sets up the initial "align" point.
                alignInfo = CreateFaceFrameInfo( roofTopo, otherFace );

                // Adjust the align point to match what our source face has.
                alignInfo.AlignWith( srcAlignInfo, _centers );

                // Adjust any adjacent faces.
                AlignAdjacentFaces( roofTopo, otherFace );
            }
        }

        /// <summary>
        /// Frames one topology face: sweeps lineIntersectCount lines, spaced by one spacing along
        /// the horizontal vector, and cuts each into joists that avoid the face's holes. All joists
        /// of the face share one JoistID, so labor can find the face slope. Ridge-end lines follow.
        /// </summary>
        protected void GenerateStickFrame( RoofTopo roofTopo, RoofTopoFace rtFace )
        {
            // Get frame info for this face.
            FaceFrameInfo ffInfo;
            if ( !_faceFrameInfo.TryGetValue( rtFace.TopoID, out ffInfo ) )
                return ;

            // Find intersection info.
            GetIntersectInfo( rtFace, ffInfo, out LineSeg intersectLine, out PointD lineOffset, out int lineIntersectCount );

            // Convert rhe holes of to polys for easier intersection testing.
            // We have to convert every time because a single face can have many different poly shapes of holes.
            Polygons holePolys = null;
            // Hole outlines are rebuilt for each face, because holes differ from face to face.
            if ( rtFace._holes != null && rtFace._holes.Count > 0 )
            {
                holePolys = new Polygons( rtFace._holes.Count );
                foreach ( RoofTopoHole hole in rtFace._holes.Values )
                    holePolys.Add( hole.GetPolygon );
            }

            // All joists generated in the face need to reference this ID;
            JoistID joistID = AddJoistInfo( JoistInfo.Source.Face, rtFace.TopoID );

            // Iterate over all lines to generate joists for each line.
            for ( int i = 0; i < lineIntersectCount; ++i )
            {
                GenerateJoists( roofTopo, rtFace, intersectLine, joistID, holePolys );
                intersectLine = intersectLine.Translate( lineOffset );
            }

            // Append upper rafters if necessary.
            AppendExtraJoists( roofTopo, rtFace, ffInfo, joistID, holePolys );
        }

        /// <summary>
        /// Find the line to align framing, the amount of framing to generate for this face,
        /// and the vector to move joists along to generate necessary joists.
        /// </summary>
        /// <param name="rtFace"></param>
        /// <param name="ffInfo"></param>
        /// <param name="intersectLine"></param>
        /// <param name="rafterOffset"></param>
        /// <param name="numIntersectLines"></param>
        protected void GetIntersectInfo( RoofTopoFace rtFace, FaceFrameInfo ffInfo, out LineSeg intersectLine, out PointD rafterOffset, out int numIntersectLines )
        {
            // Horizontal edge length squared.
            double horzEdgeLen2 = ffInfo._horzEdge.GetLengthSquared();

            // Distance between align point and the start of our horizontal edge squared.
            double horzDist2 = ffInfo._horzEdge.P0.DistanceSquared( ffInfo._alignmentPoint );

            // Abort if the align point is outside the horicontal edge.
            if ( horzEdgeLen2 < horzDist2 )
            {
                // Align point farther from P0 than the edge is long: nothing is swept.
                intersectLine = null;
                rafterOffset = PointD.Origin;
                numIntersectLines = 0;
                return ;
            }

            // Horizontal edge length.
            double horzEdgeLen = ffInfo._horzEdgeLen;

            // Calculate number of joists.
            if ( SktMathExt.LE( horzEdgeLen, _centers, FRAMING_LINEAR_TOLERANCE ) )
                numIntersectLines = 0;
            else
                numIntersectLines = (int)( horzEdgeLen / _centers + 0.5 ) + 1;

            // Find the face ridge distance.
            double ridgeDist = ffInfo._alignmentDist;

            // Handle possible collapse of a framing line onto an align line.
            // This fix is necessary to ensure a continuous sheet of roof decking.
            // To determine he fix to apply, we need the face's ridge line.
            // Because we don't, we can not perform an accurate fix - we have to just guess if the
            // alignment line is on top of exactly on one of our intersect lines.
            // We will remove a line from our count because it will collapse.
            // Increse the ridge distance so the collapsed line remains accurate.
            if ( numIntersectLines > 0 && SktMathExt.EQ0( ridgeDist, FRAMING_DUPLICATE_TOLERANCE ) )
            {
                // Example: edge length 3000 and spacing 400 give int(7.5 + 0.5) + 1 = 9 lines. An
                // alignment within 127 of the edge start drops one line and starts one spacing
                // later. A far edge end that lands on the grid drops one more, leaving 7.
                --numIntersectLines;
                ridgeDist += _centers;
            }

            /*
             * If the adjusted end of our horizontal edge hits our alignment line, then we need to remove one line since it will compress
             * This is similar to the algorithm above to handle collapsing lines, but we know at least that the end of our horicontal edge is the highest
             * Point of our alignment line and as such we know it will always compress (unless there is excess deck).
            */
            if ( numIntersectLines > 0 && ffInfo.PointIsAligned( ffInfo._horzEdge.P1, _centers, out double projDist, FRAMING_DUPLICATE_TOLERANCE ) )
                --numIntersectLines;


            /*
             * The framing subdivision is independent from the framing line origin. This fixes issues where a smalled roof with different framing will have
             * the framing point somewhere in the middle (or end) of the roof. We will move the framing point to the "start" of the roof face and as such generate
             * better framing.
             */

            // Determine the offset vector for all intersect lines.
            rafterOffset = ffInfo._horzVector * _centers;

            // Find the intersect line to clone for all remaining subdivision lines.
            intersectLine = ffInfo.GetIntersectLine( ridgeDist );
        }

        /// <summary>
        /// Measures the full 3D length, so a sloped joist counts its length along the slope.
        /// </summary>
        protected bool JoistHasValidLength( LineSeg joist )
        {
            return SktMathExt.GE( joist.GetLength(), MIN_JOIST_LEN, FRAMING_LINEAR_TOLERANCE );
        }

        /// <summary>
        /// Creates joist.
        /// </summary>
        /// <param name="roofTopo"></param>
        /// <param name="rtFace"></param>
        /// <param name="intersectLine"></param>
        /// <param name="joistID"></param>
        /// <param name="holePolys"></param>
        protected void GenerateJoists( RoofTopo roofTopo, RoofTopoFace rtFace, LineSeg intersectLine, JoistID joistID, Polygons holePolys )
        {
            // Cuts one framing line into joists for a topology face. Each inside stretch is lifted
            // onto the face plane and kept if it is at least MIN_JOIST_LEN long with its midpoint
            // inside the polygon. It is marked common when both ends meet a ridge, hip ridge,
            // rake, valley or eave line, otherwise jack, and is then split around holes.
            LineSegs intersections = new LineSegs();

            // Find joist line intersections with face.
            if ( intersectLine.IntersectsXY( rtFace.GetPolygon, intersections, false, true ) == false )
                return ;

            // Create joists for each intersection.
            foreach ( LineSeg joistLine in intersections )
            {
                // Project join to face plane.
                LineSeg joist = joistLine.ProjectZToPlane( rtFace.PlaneEquation );
                PointD jMid = joist.GetMidPoint();

                if ( JoistHasValidLength( joist ) && rtFace.GetPolygon.IsPtInside( jMid, false, out _, FRAMING_LINEAR_TOLERANCE ) )
                {
                    // Assume most joints are middle.
                    int joistType = RoofFramingEnums.ROOF_JOISTTYPEFLAG_JACK;

                    // Test joist end points against ridges and hips usign non-bounded check to ensure joist doesn't "miss" a line by being slight short.
                    roofTopo.CategorizePointIntersections( rtFace, joistLine, out RoofTopoLine.LineTypeFlags e0Flags, out RoofTopoLine.LineTypeFlags e1Flags );
                    // The unprojected plan line is passed on, so ends just short of a line still
                    // get categorized.
                    const RoofTopoLine.LineTypeFlags endFlagsCheck = RoofTopoLine.LineTypeFlags.Ridge | RoofTopoLine.LineTypeFlags.HipRidge | RoofTopoLine.LineTypeFlags.HipRidge | RoofTopoLine.LineTypeFlags.Rake | RoofTopoLine.LineTypeFlags.Valley | RoofTopoLine.LineTypeFlags.Eave | RoofTopoLine.LineTypeFlags.Eave;
                    if ( SktMath.IsFlagOn( (uint)e0Flags, (uint)endFlagsCheck ) && SktMath.IsFlagOn( (uint)e1Flags, (uint)endFlagsCheck ) )
                        joistType = RoofFramingEnums.ROOF_JOISTTYPEFLAG_COMMON;

                    // When the joist crosses a hole, only the pieces outside it are added, instead
                    // of the whole joist.
                    if ( !GenerateHoleJoists( roofTopo, rtFace, joist, joistID, holePolys, joistType ) )
                        AddJoist( roofTopo.RoofID, joist, joistType, joistID );
                }
            }
        }

        /// <summary>
        /// Adds joinst to roof data that define opening inside roof face.
        /// </summary>
        /// <param name="roofTopo"></param>
        /// <param name="rtFace"></param>
        /// <param name="joist"></param>
        /// <param name="joistID"></param>
        /// <param name="holePolys"></param>
        /// <returns></returns>
        protected bool GenerateHoleJoists( RoofTopo roofTopo, RoofTopoFace rtFace, LineSeg joist, JoistID joistID, Polygons holePolys, int joistType )
        {
            // No holes, just bail.
            if ( holePolys == null || holePolys.Count == 0 )
                return false;

            // Intersect joist with holes, subtracting any intersection regions.
            bool intOut;
            // intOut false means the joist misses every hole, and the caller adds it whole.
            LineSegs intersections = LineSeg.IntersectAndSubsXY( joist, holePolys, out intOut );
            if ( intOut == false )
                return false;

            // Add joist for each intersection.
            foreach ( LineSeg joistLine in intersections )
            {
                // Pieces shorter than MIN_JOIST_LEN are dropped. True is still returned, so the
                // whole joist is not added either.
                if ( JoistHasValidLength( joistLine ) )
                    AddJoist( roofTopo.RoofID, joistLine, joistType, joistID );
            }

            // Done.
            return true;
        }

        /// <summary>
        /// Appends joists that fill in the roof face.
        /// </summary>
        /// <param name="roofTopo"></param>
        /// <param name="rtFace"></param>
        /// <param name="ffInfo"></param>
        /// <param name="joistID"></param>
        /// <param name="holePolys"></param>
        /// <returns></returns>
        protected void AppendExtraJoists( RoofTopo roofTopo, RoofTopoFace rtFace, FaceFrameInfo ffInfo, JoistID joistID, Polygons holePolys )
        {
            // Only append vertical if we don't have an face edge at the ridge.
            // Get this face's ridges.
            List<RoofTopoLine> ridges = rtFace.FindLinesOfTypes( RoofTopoLine.LineTypeFlags.Ridge );
            // Faces with no ridge lines get no extra joists.
            if ( ridges == null || ridges.Count == 0 )
                return ;

            // For each ridge, check the end points we need to fill in.
            foreach ( RoofTopoLine ridgeLine in ridges )
            {
                // End point 1.
                RoofTopoVertex v = roofTopo.GetVertex( ridgeLine.Vert0TopoID );
                if ( v != null ) AddRidgeEndJoist( v, roofTopo, rtFace, ffInfo, joistID, holePolys );

                // End point 2.
                v = roofTopo.GetVertex( ridgeLine.Vert1TopoID );
                if ( v != null ) AddRidgeEndJoist( v, roofTopo, rtFace, ffInfo, joistID, holePolys );
            }
        }

        /// <summary>
        /// Adds roof joists for filing holes for roof ridge.
        /// </summary>
        /// <param name="endVert"></param>
        /// <param name="roofTopo"></param>
        /// <param name="rtFace"></param>
        /// <param name="ffInfo"></param>
        /// <param name="joistID"></param>
        /// <param name="holePolys"></param>
        protected void AddRidgeEndJoist( RoofTopoVertex endVert, RoofTopo roofTopo, RoofTopoFace rtFace, FaceFrameInfo ffInfo, JoistID joistID, Polygons holePolys )
        {
            // Check if this endpoint doesn't already get filled in.
            double projDist;
            // Adds a line only when the ridge end is off the grid by more than 127, and lies more
            // than 127 inside both ends of the horizontal edge. With spacing 400 and
            // _alignmentDist 100, a vertex projected at 2300 gives a remainder of -200, so a line
            // is added at 2300.
            if ( !ffInfo.PointIsAligned( endVert._pos, _centers, out projDist, FRAMING_DUPLICATE_TOLERANCE ) &&
                  SktMathExt.GT0( projDist, FRAMING_DUPLICATE_TOLERANCE ) && SktMathExt.LT( projDist, ffInfo._horzEdgeLen, FRAMING_DUPLICATE_TOLERANCE ) )
            {
                LineSeg intersectLine = ffInfo.GetIntersectLine( projDist );
                GenerateJoists( roofTopo, rtFace, intersectLine, joistID, holePolys );
            }
        }

        /// <summary>
        /// Frame face edges for roof topology;  Exterior edges (Eave, Rake) and interior (Hip, Valley) edges.
        /// Production of edge stick frame utilizes the topology face visit list to determine d=knowing where
        /// the polygons have already been drawn.
        /// </summary>
        /// <param name="roofTopo"></param>
        protected void StickFrameFaceEdges( RoofTopo roofTopo )
        {
            // Stick frame face edges.  Visits are shared, only want to generate these once.
            foreach ( RoofTopoFace rtFace in roofTopo.GetFaces().Values )
            {
                // Stick frame exterior edge.  These will be orphaned lines that do not belong to other faces.
                StickFrameEdges( roofTopo, rtFace );

                // Stick frame any holes.
                if ( rtFace._holes != null )
                {
                    // Hole outlines get edge members too; AddEdgeJoist makes hole lines subfascia.
                    foreach ( RoofTopoHole rtHole in rtFace._holes.Values )
                    {
                        StickFrameEdges( roofTopo, rtHole );
                    }
                }
            }
        }

        protected void StickFrameEdges( RoofTopo roofTopo, RoofTopoBaseFace rtFace )
        {
            // Lines on one face only are always framed. Lines shared by faces are framed only when
            // vertex 0's SktID is lower than vertex 1's.
            foreach ( RoofTopoLine rtLine in rtFace._orderedLines )
            {
                SktID sktPt0ID = roofTopo.GetSktID( rtLine.Vert0TopoID );
                SktID sktPt1ID = roofTopo.GetSktID( rtLine.Vert1TopoID );

                bool framingLine = false;
                if ( rtLine._faceIds.Count == 1 )
                    framingLine = true;
                else
                    framingLine = sktPt0ID < sktPt1ID;

                if ( framingLine )
                    AddEdgeJoist( roofTopo, rtLine );
            }
        }

        /// <summary>
        /// Adds roof joists that fill in face edges.
        /// </summary>
        /// <param name="roofTopo"></param>
        /// <param name="rtLine"></param>
        protected void AddEdgeJoist( RoofTopo roofTopo, RoofTopoLine rtLine )
        {
            // Ridge takes precedence. Valleys and hip or transition ridges become rake-flagged
            // members. Eaves, rakes and flashing lines become subfascia, as do hole lines. Any
            // other line gets no member.
            if ( ( rtLine.LineType & RoofTopoLine.LineTypeFlags.Ridge ) != 0 )
                AddEdgeJoist( roofTopo, rtLine, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RIDGE );
            else if ( ( rtLine.LineType & ( RoofTopoLine.LineTypeFlags.Valley | RoofTopoLine.LineTypeFlags.TransitionValley | RoofTopoLine.LineTypeFlags.HipRidge | RoofTopoLine.LineTypeFlags.TransitionRidge ) ) != 0 )
                AddEdgeJoist( roofTopo, rtLine, RoofFramingEnums.ROOF_JOISTTYPEFLAG_RAKE );
            else if ( ( rtLine.LineType & ( RoofTopoLine.LineTypeFlags.Eave | RoofTopoLine.LineTypeFlags.Rake | RoofTopoLine.LineTypeFlags.Flash | RoofTopoLine.LineTypeFlags.StepFlash) ) != 0 )
                AddEdgeJoist( roofTopo, rtLine, RoofFramingEnums.ROOF_JOISTTYPEFLAG_SUBFACIA );
            else if ( rtLine.IsHole )
                AddEdgeJoist( roofTopo, rtLine, RoofFramingEnums.ROOF_JOISTTYPEFLAG_SUBFACIA );
        }

        /// <summary>
        /// Each edge member gets its own JoistID of Line source, so labor uses the steepest face
        /// that touches the line.
        /// </summary>
        protected void AddEdgeJoist( RoofTopo roofTopo, RoofTopoLine rtLine, int joistType )
        {
            RoofTopoVertex v0 = roofTopo.GetVertex( rtLine.Vert0TopoID );
            RoofTopoVertex v1 = roofTopo.GetVertex( rtLine.Vert1TopoID );
            LineSeg joist = new LineSeg( v0._pos, v1._pos );
            JoistID joistID = AddJoistInfo( JoistInfo.Source.Line, rtLine.TopoID );
            AddJoist( roofTopo.RoofID, joist, joistType, joistID );
        }

        /// <summary>
        /// Stores the summed net area of all faces under the single sheathing code, replacing any
        /// earlier entry for this roof.
        /// </summary>
        protected void GenerateSheathing( RoofTopo roofTopo, StickFramingOptions stickOpts )
        {
            if ( !stickOpts.DoSheathing )
                return ;

            IReadOnlyDictionary<RoofTopo.TopoID, RoofTopoFace> faceList = roofTopo.GetFaces();
            if ( faceList.Count <= 0 )
                return ;

            Dictionary<string, double> sheathMapping = new Dictionary<string, double>();
            double roofArea = 0;

            foreach ( RoofTopoFace rtFace in faceList.Values )
                roofArea += rtFace.GetNetArea(_isMetric);

            sheathMapping[stickOpts.MatIdSheathing] = roofArea;
            _sheathing[roofTopo.RoofID] = sheathMapping;
        }

        /// <summary>
        /// Per-frame take-off. It uses the same clean-up as the StdRoof path, but the ply counts
        /// come from the options and the slope from the joist info. It appends to _materials
        /// instead of replacing it.
        /// </summary>
        protected void ProduceTakeOffItems( Level level, StickFramingOptions stickOpts, RoofTopo roofTopo )
        {
            FramingItems commonRafters = new FramingItems(), jackRafters = new FramingItems(), ridgeRafters = new FramingItems(),
                         hipRafters = new FramingItems(), subFasciaFrame = new FramingItems(), collarTies = new FramingItems();

            // Need to separate by level.
            GetFramingItemsByLevel( level, _commonRafters, commonRafters );
            GetFramingItemsByLevel( level, _jackRafters, jackRafters );
            GetFramingItemsByLevel( level, _ridgeRafters, ridgeRafters );
            GetFramingItemsByLevel( level, _hipValleyRafters, hipRafters );
            GetFramingItemsByLevel( level, _subfascia, subFasciaFrame );
            GetFramingItemsByLevel( level, _collarTies, collarTies );

            // Consolidate all framing items.
            RemoveDuplicateRafters( commonRafters );
            RemoveDuplicateRafters( ridgeRafters );
            RemoveDuplicateRafters( hipRafters );
            RemoveDuplicateRafters( subFasciaFrame );
            CoalesceFramingItems( commonRafters );
            CoalesceFramingItems( ridgeRafters );
            CoalesceFramingItems( hipRafters );
            CoalesceFramingItems( subFasciaFrame );

            // Ply counts come from the frame's options, not from a roof looked up in the level.
            AddAdditionalRafters( level, ridgeRafters, stickOpts.RidgeBeamCount );
            AddAdditionalRafters( level, hipRafters, stickOpts.HipRafterCount );

            // Produce out labor items.
            ResetLabor();
            CreateLaborItems( commonRafters, level, true, roofTopo );
            CreateLaborItems( jackRafters, level, true, roofTopo );
            CreateLaborItems( ridgeRafters, level, false, roofTopo );
            CreateLaborItems( hipRafters, level, true, roofTopo );
            CreateLaborItems( subFasciaFrame, level, true, roofTopo );
            CreateLaborItems( collarTies, level, false, roofTopo );

            FramingItemCutter cutter = new FramingItemCutter();
            _materials.AddRange( cutter.GetTakeOffItems( ridgeRafters, _iHost, false ) );
            _materials.AddRange( cutter.GetTakeOffItems( hipRafters, _iHost, false ) );
            _materials.AddRange( cutter.GetTakeOffItems( commonRafters, _iHost, false ) );
            _materials.AddRange( cutter.GetTakeOffItems( jackRafters, _iHost, false ) );
            _materials.AddRange( cutter.GetTakeOffItems( subFasciaFrame, _iHost, false ) );
            _materials.AddRange( cutter.GetTakeOffItems( collarTies, _iHost, false ) );

            // Produce labor items.
            foreach ( KeyValuePair<string, double> keyvalue in _labor )
            {
                if ( keyvalue.Value.LE0() )
                    continue;

                string code = keyvalue.Key;
                TakeOffItem labor = new TakeOffItem(_isMetric);
                labor.Code = code;
                double value = keyvalue.Value;
                value = SketchMath.RoundDoubleToZeroth(value * 100.0) / 100.0;
                labor.Qty = value;
                labor.Unit = TakeOffItemUnit.EA;
                labor.IsLabor = true;
                labor.LinIDs = "";
                labor.ObjectID = level.ID;

                string laborDesc;
                if ( _laborDesc.TryGetValue(code, out laborDesc) )
                    labor.LaborDesc = laborDesc;

                _materials.Add(labor);
            }
        }

        /// <summary>
        /// Appends rafterCount - 1 copies of every original item; the fixed loop bound keeps copies
        /// from being copied again. For example, 3 plies over 2 items adds 4 copies, 6 in all.
        /// OwnerID is not changed here.
        /// </summary>
        protected static void AddAdditionalRafters( Level level, FramingItems framingitems, int rafterCount )
        {
            if ( rafterCount <= 1 )
                return ;

            int framingitemsCount = framingitems.Count;
            for ( int i = 0; i < framingitemsCount; i++ )
            {
                FramingItem pFramingItem = framingitems[i];

                for ( int j = 1; j < rafterCount; j++ )
                {
                    FramingItem newFramingItem = pFramingItem.CopyBasicData();
                    framingitems.Add( newFramingItem );
                }
            }
        }

        /// <summary>
        /// Same labor rules as the StdRoof overload, but slope and length come from
        /// CalcSlopeAndMaterialLength.
        /// </summary>
        protected void CreateLaborItems( FramingItems framingitems, Level pLevel, bool additSlopeLbr, RoofTopo roofTopo )
        {
            int framingitemsCount = framingitems.Count;
            for ( int i = 0; i < framingitemsCount; i++ )
            {
                FramingItem lineInfo = framingitems[i];

                string readTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_LE4);
                SKDDItem readItem = lineInfo.Material.GetAdditionalItem(readTag);
                SKDDItem bevelItem = null;

                double linearFeet, slope;
                CalcSlopeAndMaterialLength( lineInfo, roofTopo, out slope, out linearFeet );

                if ( additSlopeLbr )
                {
                    if ( !_isMetric )
                    {
                        if ( slope.GT(4.0, 0.1) && ( slope.LT(9.0, 0.1) ) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT4);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                        else if ( slope.GE(9.0, 0.1) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT9);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                    }
                    else
                    {
                        if ( slope.GT(22.4, 0.1) && ( slope.LT(36.0, 0.1) ) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT4);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                        else if ( slope.GE(36.0, 0.1) )
                        {
                            string bevelTag = SKDDTags.GetRoofLaborTag(lineInfo.Material.TagName, SKDDTags.RoofLaborType.SLOPE_GT9);
                            bevelItem = lineInfo.Material.GetAdditionalItem(bevelTag);
                        }
                    }
                }

                if ( (readItem != null) && (string.IsNullOrEmpty(readItem.ItemCode) == false) )
                {
                    if ( _labor.ContainsKey(readItem.ItemCode) == false )
                    {
                        _labor.Add(readItem.ItemCode, 0.0);
                        //Explicitly add DisplayName to laborDesc so positive labor items will have a name
                        _laborDesc.Add( readItem.ItemCode, readItem.DisplayName );
                    }

                    _labor[readItem.ItemCode] += linearFeet;
                }

                if ( (bevelItem != null) && (string.IsNullOrEmpty(bevelItem.ItemCode) == false) )
                {
                    if ( _labor.ContainsKey(bevelItem.ItemCode) == false )
                    {
                        _labor.Add(bevelItem.ItemCode, 0.0);
                        //Explicitly add DisplayName to laborDesc so positive labor items will have a name
                        _laborDesc.Add( bevelItem.ItemCode, bevelItem.DisplayName );
                    }

                    _labor[bevelItem.ItemCode] += linearFeet;
                }
            }
        }

        protected void CalcSlopeAndMaterialLength( FramingItem item, RoofTopo roofTopo, out double slope, out double matLen )
        {
            // Length is taken before conversion, then divided by 1524 or 5000 below.
            matLen = item.CenterLine.GetLength();

            double maxSlope = 0;
            JoistID joistID = item.joistID;
            JoistInfo joistInfo;
            // Joists without an ID, or with an ID missing from the table, keep slope 0, so they
            // get base labor only.
            if ( joistID != JoistID.None && _joistInfo.TryGetValue( joistID, out joistInfo ) )
            {
                FaceFrameInfo ffInfo;
                switch ( joistInfo.sourceType )
                {
                    case JoistInfo.Source.Face:
                        if ( _faceFrameInfo.TryGetValue( joistInfo.topoID, out ffInfo ) )
                            maxSlope = ffInfo._slopeSKU;
                        break;

                    // Edge members take the largest slope SKU of the faces the line touches; a
                    // line whose faces have no info keeps 0.
                    case JoistInfo.Source.Line:
                        RoofTopoLine rtLine = roofTopo.GetLine( joistInfo.topoID );
                        if ( rtLine != null )
                        {
                            foreach ( RoofTopo.TopoID faceTopoID in rtLine._faceIds )
                            {
                                if ( _faceFrameInfo.TryGetValue( faceTopoID, out ffInfo ) && ffInfo._slopeSKU > maxSlope )
                                    maxSlope = ffInfo._slopeSKU;
                            }
                        }
                        break;
                }
            }

            // For example, a face slope SKU of 762 gives 6, which falls in the band above 4 and
            // below 9.
            if ( !_isMetric )
            {
                slope = maxSlope / FRAMING_DUPLICATE_TOLERANCE; // Convert from SKU to simple slope.
                matLen = matLen / 1524.0;
            }
            else
            {
                slope = SysCore.SlopeToDegree( maxSlope );
                matLen = matLen / 5000.0;
            }
        }

        /// <summary>
        /// Topology variant of sheathing output. Unlike the Roof2s overload, a missing price list
        /// does not return early, but every code is then skipped, because no price-list item is
        /// found.
        /// </summary>
        private void ProduceSheathing(Level level, RoofTopo roofTopo)
        {
            Dictionary<string, double> sheathingMapping = new Dictionary<string, double>();
            IPriceList pPriceList = _iHost.GetIPriceList(false);

            if ( _sheathing.ContainsKey(roofTopo.RoofID) )
            {
                Dictionary<string, double> dimensions = _sheathing[roofTopo.RoofID];
                foreach ( KeyValuePair<string, double> dimension in dimensions )
                {
                    if ( dimension.Value.EQ0() )
                        continue;

                    IPLItem pl = ( pPriceList != null ) ? ( pPriceList.GetPLItem(dimension.Key) ) : ( null );
                    if ( pl == null )
                        continue;

                    if ( !sheathingMapping.ContainsKey(dimension.Key) )
                        sheathingMapping.Add(dimension.Key, 0);

                    sheathingMapping[dimension.Key] += dimension.Value;
                }
            }

            string laborDesc = null;
            foreach ( KeyValuePair<string, double> item in sheathingMapping )
            {
                if ( item.Value.EQ0() )
                    continue;

                if ( laborDesc == null )
                    laborDesc = RC.GetStr("SKFRAMEWALL_LABOR_DESC");

                int numberOfSheath = 0;
                double sheathQty = 0;

                if ( _isMetric == false )
                {
                    // Same whole-sheet rounding as the Roof2s overload: 70 gives 3 sheets and a
                    // quantity of 96.
                    numberOfSheath = (int)Math.Ceiling(item.Value / 32); // four units high, eight units wide
                    sheathQty = numberOfSheath * 32;
                }
                else
                {
                    numberOfSheath = (int)Math.Ceiling( item.Value / 2.9768 ); // 1219 mm by 2439 mm => 2.9768 sq m
                    sheathQty = numberOfSheath * 2.9768;
                }

                IPLItem pl = (pPriceList != null) ? (pPriceList.GetPLItem(item.Key)) : (null);
                TakeOffItem sheath = new TakeOffItem(_isMetric);
                sheath.Desc = pl != null ? pl.Description : string.Empty;
                sheath.LaborDesc = laborDesc;
                sheath.Code = item.Key;
                sheath.Qty = sheathQty;
                sheath.Unit = TakeOffItemUnit.Sheets;
                sheath.Ext["sheets"] = numberOfSheath.ToString();
                sheath.LinIDs = string.Empty;

                _materials.Add(sheath);
            }
        }
    }
}
