/*
 * Computes and displays ice & water shield and synthetic underlayment for the faces of one roof
 * wire frame. It caches per-face geometry (PrecomputedFaceInfo) and stores per-face results
 * (ComputedFaceData), both keyed by the face's SktID. ApplyItemToFace turns one face's geometry
 * plus a FaceParams/ItemParams pair into a clipped region per selected line. Eave lines are split
 * into overlapping courses of roll width, and rakes are processed after the other lines because
 * they read the computed eave widths. Plan and camera display draw these results, and lazily built
 * render lists are cleared whenever results change. Write/Read store only the parameters, and
 * CreateRoofUnderlayUsingLoadCache rebuilds the results by re-applying them face by face.
 */
using System;
using System.Collections.Generic;

using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Busi;

namespace Sketch.Busi
{
    /// <summary>
    /// Holds the underlay computed for one roof wire frame. Each face ID can appear in two
    /// dictionaries: a geometry cache filled through AddPrecomputedFaceInfo, and the computed
    /// results that ApplyItemToFace replaces as a whole. Render lists derived from the results are
    /// cached until the next change.
    /// </summary>
    [Serializable]
    public class RoofUnderlay
    {
        // The distance unit parameterization (metric or inch) along with the
        // build number (effectively, the Sketch release in which this was created)
        // dictates the behavior of the builder for generating ice & water shield
        // and synthetic underlayment.
        public bool IsMetric { get; private set; }

        /// <summary>
        /// Compared against SketchBuildNumberEnum.BUILD_2017_MAY_SU26 in ApplyItemToLine to choose
        /// how valley lines get their offset direction, so older sketches keep their earlier
        /// layout.
        /// </summary>
        public SketchBuildNumberEnum BuildNum { get; private set; }

        /// <summary>
        /// ID of the roof wire frame; it tags the camera render list when per-face IDs are not
        /// requested, and CameraDisplay renders with it.
        /// </summary>
        public SktID                            _rwfID;
        /// <summary>
        /// Supplies MaxEaveInteriorCoverage (eave coverage in GetLineCoverage, also saved by
        /// CreateLoadCache) and MaterialEndlap (subtracted in rake adjustments and the lower bound
        /// for flash extension).
        /// </summary>
        public RoofUnderlayBuilder.UnderlayOptions    _builderOptions;

        /// <summary>
        /// Geometry cache per face ID. ApplyItemToFace does nothing for a face missing here, and
        /// FillRenderList skips such faces.
        /// </summary>
        private Dictionary<SktID, PrecomputedFaceInfo> _precomputedFaceInfo;
        /// <summary>
        /// Computed results per face ID. Only faces listed here are drawn, queried by
        /// GetFaceVarInfo, or saved by CreateLoadCache.
        /// </summary>
        private Dictionary<SktID, ComputedFaceData>    _computedFaceData;

        //
        // The following is a cache of the information needed on a per-roof face
        // basis to generate ice & water shield or synthetic underlayment.
        //
        [Serializable]
        public class PrecomputedFaceInfo
        {
            public SktID      _srcFaceID;
            public PlaneEq    _planeEq;
            public Polygon    _facePoly;
            public double     _faceArea;
            public List<LineInfo> _lines;

            /// <summary>
            /// Copies the face's plane, original polygon and area. _lines starts empty with
            /// capacity face.TotalLines and is filled by other code before ApplyItemToFace reads
            /// it.
            /// </summary>
            public PrecomputedFaceInfo(RoofUnderlayBuilder.Face face)
            {
                _srcFaceID = face.SrcID;
                _planeEq  = face._planeEq;
                _facePoly = face._origPolygon;
                _faceArea = _facePoly.Area(_planeEq);
                _lines = new List<LineInfo>(face.TotalLines);
            }

            /// <summary>
            /// Per-line geometry for one face: original and extended end points, offset vector,
            /// clip regions, and what meets each end. ApplyItemToEave and ApplyItemToLine read it
            /// without changing it.
            /// </summary>
            [Serializable]
            public class LineInfo
            {
                /// <summary>
                /// Bit flags for each end of a line. LineData's constructor tests for ValleyTop
                /// with a mask, while ComputeRakeCoverageAdjustment compares against RakeTop for
                /// exact equality, so a RakeTop combined with another flag does not match there.
                /// </summary>
                [Flags]
                public enum VertexFlags
                {
                    None            = 0,
                    ValleyTop       = 1 << 0,
                    ValleyBottom    = 1 << 1,
                    RakeTop         = 1 << 2,
                    RakeBottom      = 1 << 3,
                }
                public long  LineID { get; }    // The svGeomLinear objId
                
                public RoofUnderlayBuilder.Line.LineTypeEnum LineType { get; set; }
                
                public PointD  _v0Orig, _v1Orig; // These are the original line segment end points
                public PointD  _v0Extend, _v1Extend; // These are the extended line segment end points (only extends for ridges/valleys)
                public double  Overhang { get; set; }
                public PointD  _perpVec3D;  // For rakes and valleys, this the vector along the overhang. For eaves, transitions, & h/r it is that maximum overhang of any adjacing rakes or valleys.. Note that its magnitude is not normalized
                /// <summary>
                /// ApplyItemToEave and ApplyItemToLine clip their unclipped quad against each
                /// polygon in this set, and eave waste lines are clipped against it as well. An
                /// empty set yields no regions.
                /// </summary>
                public Polygons _maxClipRegions;
                /// <summary>
                /// Read only by ApplyItemToEave: the farthest vertex of these polygons along the
                /// to-eave direction sets how far the design vector reaches.
                /// </summary>
                public Polygons _minCoverageRegions;

                /// <summary>
                /// Type of the line meeting each end. Rakes use it, together with the adjacent line
                /// ID and cosine, to decide how far to pull that end in.
                /// </summary>
                public RoofUnderlayBuilder.Line.LineTypeEnum  V0Adjacency { get; set; }
                public RoofUnderlayBuilder.Line.LineTypeEnum  V1Adjacency { get; set; } 
                /// <summary>
                /// Cosine of the 3D angle between this line and its neighbour at each end. A value
                /// near 1 means no rake adjustment, and a negative value selects the "adjacent line
                /// above" formula.
                /// </summary>
                public double  V0AdjacentCosine3D { get; set; }
                public double  V1AdjacentCosine3D { get; set; }
                public VertexFlags V0Flags { get; set; } 
                public VertexFlags V1Flags { get; set; }
                public long  V0AdjacentLineID { get; set; }
                public long  V1AdjacentLineID { get; set; }

                /// <summary>
                /// Extended points start equal to the originals, and both region sets start empty.
                /// </summary>
                public LineInfo(long lineID, RoofUnderlayBuilder.Line.LineTypeEnum lineType, PointD v0Orig, PointD v1Orig, PointD perpVec3D)
                {
                    LineID     = lineID;
                    LineType   = lineType;
                    _v0Orig    = v0Orig;
                    _v1Orig    = v1Orig;
                    _v0Extend  = _v0Orig; // if we need to actually extend/recompute, we'll do it later
                    _v1Extend  = _v1Orig;
                    _perpVec3D = perpVec3D;
                    _maxClipRegions = new Polygons();
                    _minCoverageRegions = new Polygons();
                    // long.MaxValue means no adjacent line. If looked up, FindLineData finds
                    // nothing for it and the adjacent eave coverage stays zero.
                    V0AdjacentLineID = V1AdjacentLineID = long.MaxValue;
                    Overhang = 0.0;
                }
            }
        }

        //
        // This parameter block describes the options governing the structure/layout of a roof underlay
        // It's possible in the future we can make these more discretely specified; however, its an 
        // interesting UI problem wrt the "face" parameter block below.
        //
        [Serializable]
        public class FaceParams
        {
            /// <summary>
            /// Bit mask of line types to cover. Each line is processed only when (LineType &amp;
            /// RegionTypes) != 0. The value None makes ApplyItemToFace leave the face with no
            /// computed data.
            /// </summary>
            public RoofUnderlayBuilder.Line.LineTypeEnum RegionTypes { get; set; }
            /// <summary>
            /// When set, eave coverage is the larger roll width instead of overhang plus interior
            /// coverage, and no waste line is computed.
            /// </summary>
            public bool   EavesSingleRoll { get; set; }
            public bool   EavesCoverExact { get; set; }
            /// <summary>
            /// Interior eave coverage added to the line's overhang before scaling by the plane in
            /// ApplyItemToEave. The parameterized constructor takes it as eaveInteriorCoverage.
            /// </summary>
            public double EaveCoverage    { get; set; }

            public FaceParams()
            {
                RegionTypes     = RoofUnderlayBuilder.Line.LineTypeEnum.Eave | RoofUnderlayBuilder.Line.LineTypeEnum.Valley;
                EavesSingleRoll = false;
                EavesCoverExact = false;
                EaveCoverage    = 0.0;
            }

            public FaceParams(RoofUnderlayBuilder.Line.LineTypeEnum regionTypes, bool eavesSingleRoll, bool eavesCoverExact, double eaveInteriorCoverage)
            {
                RegionTypes     = regionTypes;
                EavesSingleRoll = eavesSingleRoll;
                EavesCoverExact = eavesCoverExact;
                EaveCoverage    = eaveInteriorCoverage;
            }

            /// <summary>
            /// A shallow clone is a full copy here because every member is a bool, double or enum.
            /// </summary>
            public FaceParams DeepCopy()
            {
                return (FaceParams) MemberwiseClone();
            }
        }

        // 
        // This parameter block describes the ice/water shield or synthetic underlayment options.
        //
        // We're using "width" for both types of material and basically specifying in both
        // cases width along with the ice/water shield lap.
        //
        [Serializable]
        public class ItemParams
        {
            public List<double> _rollWidths;                      // sorted in ascending order

            public double  FlashCoverage           { get; set; }
            public double  FlashVerticalCoverage   { get; set; }
            public double  RakeCoverage            { get; set; }
            public double  ValleyCoverage          { get; set; }
            public double  RidgeCoverage           { get; set; }
            public double  HipCoverage             { get; set; }
            /// <summary>
            /// Overlap between successive eave courses. Each course after the first adds only its
            /// width minus this value to the coverage.
            /// </summary>
            public double  CourseLap               { get; set; }  // user specified
            public double  FeltLap                 { get; set; }  // fixed

            /// <summary>
            /// Sorts the two roll widths and sets valley, ridge and hip coverage to half the larger
            /// one; for example, widths 1000 and 900 give _rollWidths [900, 1000] and a coverage of
            /// 500. Laps and flashing values come from the unit-specific DimDefs defaults, and
            /// callers may overwrite any of them afterwards.
            /// </summary>
            public ItemParams(bool   isMetric,
                              double rollWidthA, double rollWidthB,
                              double rakeRollWidth)
            {
                double rw0 = Math.Min(rollWidthA, rollWidthB);
                double rw1 = Math.Max(rollWidthA, rollWidthB);
                double rw2 = rw1 / 2.0;

                _rollWidths = new List<double>(2);
                _rollWidths.Add(rw0);
                _rollWidths.Add(rw1);

                DimDefs dd = DimDefs.GetDimDef(isMetric);

                CourseLap   = dd.IWSDefaultCourseLap;
                FeltLap     = dd.IWSDefaultFeltLap;

                FlashCoverage           = dd.IWSDefaultFlashingCoverage;
                FlashVerticalCoverage   = dd.IWSDefaultFlashVerticalCoverage;

                RakeCoverage   = rakeRollWidth;
                ValleyCoverage = rw2;
                RidgeCoverage  = rw2;
                HipCoverage    = rw2;
            }

            /// <summary>
            /// The list is copied so that changing the copy's roll widths does not affect the
            /// source. Everything else is value-typed and comes over with MemberwiseClone.
            /// </summary>
            public ItemParams DeepCopy()
            {
                ItemParams copy = (ItemParams) MemberwiseClone();
                copy._rollWidths = new List<double>(_rollWidths);
                return copy;
            }
        }

        /// <summary>
        /// Results for one face: a LineData per processed line keyed by LineID, deep copies of the
        /// parameters that produced them, and the totals from ComputeVars.
        /// </summary>
        [Serializable]
        public class ComputedFaceData
        {
            /// <summary>
            /// Covered regions and material areas for one line. The constructor that takes an
            /// EaveData measures eave courses, and the other measures a single strip of constant
            /// coverage.
            /// </summary>
            [Serializable]
            public class LineData
            {
                public long LineID { get; }    // The svGeomLinear objId

                public RoofUnderlayBuilder.Line.LineTypeEnum  LineType { get; set; }

                /// <summary>
                /// AreaWithWaste counts material as laid (course or strip rectangles). AreaNoWaste
                /// sums the areas of the clipped regions on the face plane.
                /// </summary>
                private double _areaWithWaste;
                private double _areaNoWaste;

                public double AreaWithWaste { get { return _areaWithWaste; } }
                public double AreaNoWaste   { get { return _areaNoWaste; } }

                public Polygons _clippedRegions;  // clipped to maximum coverage and to the face
                public EaveData _eaveData;        // NULL if not an eave
                public Polygon  _unclippedRegion; // region onto which the material lays (before clipping)

                /// <summary>
                /// Eave constructor: Construct runs first so _eaveData is set before the loop reads
                /// its courses. For example, courses 1000×5000 and 900×5000 give an AreaWithWaste
                /// of 9,400,000.
                /// </summary>
                public LineData(PrecomputedFaceInfo.LineInfo lineInfo, Polygons clippedRegions, EaveData eaveData, PlaneEq planeEq)
                {
                    LineID = lineInfo.LineID;

                    Construct(lineInfo, clippedRegions, eaveData);

                    _areaWithWaste = 0;
                    foreach (CourseData course in _eaveData._courses)
                    {
                        double areaCourse = course._width * course._length;
                        _areaWithWaste += areaCourse;
                    }

                    // The no-waste area comes from the clipped regions rather than the courses, so
                    // it does not count any material hanging past the regions.
                    _areaNoWaste = 0;
                    foreach (Polygon poly in clippedRegions)
                        _areaNoWaste += poly.Area(planeEq);
                }

                /// <summary>
                /// Constructor for non-eave lines: each clipped region contributes its span along
                /// the line direction times the coverage width to AreaWithWaste, and its true plane
                /// area to AreaNoWaste.
                /// </summary>
                public LineData(PrecomputedFaceInfo.LineInfo lineInfo, Polygons clippedRegions, double coverage, PlaneEq planeEq, RoofUnderlayBuilder.Line.LineTypeEnum regionTypes)
                {
                    LineID = lineInfo.LineID;

                    Construct(lineInfo, clippedRegions, null);

                    // Unit direction along the extended line, used to measure how long each region
                    // runs parallel to the line.
                    PointD normal = PointD.NormalizedVector(lineInfo._v0Extend, lineInfo._v1Extend);

                    _areaWithWaste = 0;
                    _areaNoWaste = 0;

                    foreach (Polygon poly in clippedRegions)
                    {
                        double len = ComputeSpan3D(poly, normal);
                        double areaLine = len * coverage;
                        _areaWithWaste += areaLine;
                        _areaNoWaste += poly.Area(planeEq);

                        double minDist, maxDist;

                        // Only one end is adjusted per region: a ValleyTop flag on v0 is checked
                        // first, and v1 only when v0 lacks it. minDist and maxDist come from
                        // ComputeSpan3D measured from that end point, so they give the region's
                        // extent behind and ahead of it along the line.
                        PrecomputedFaceInfo.LineInfo.VertexFlags flags0 = lineInfo.V0Flags & PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;
                        PrecomputedFaceInfo.LineInfo.VertexFlags flags1 = lineInfo.V1Flags & PrecomputedFaceInfo.LineInfo.VertexFlags.ValleyTop;

                        // Adjust dimensions due to vertices on region (valley) as this 
                        // is a rough approximation
                        if (flags0 != 0)
                        {
                            ComputeSpan3D(poly, lineInfo._v0Orig, normal, out minDist, out maxDist);
                            double areaMin = minDist * coverage;
                            _areaWithWaste -= areaMin;
                        }
                        else if (flags1 != 0)
                        {
                            ComputeSpan3D(poly, lineInfo._v1Orig, normal, out minDist, out maxDist);
                            double areaMax = maxDist * coverage;
                            _areaWithWaste += areaMax;
                        }
                    }
                }

                /// <summary>
                /// Shared setup for both constructors; a null eaveData marks a non-eave line, and
                /// display code branches on that.
                /// </summary>
                private void Construct(PrecomputedFaceInfo.LineInfo lineInfo, Polygons clippedRegions, EaveData eaveData)
                {
                    LineType = lineInfo.LineType;
                    _clippedRegions = clippedRegions;
                    _eaveData = eaveData;
                }

                /// <summary>
                /// Effective coverage across all courses, since each lap is counted twice in the
                /// summed widths. Courses 1000 and 900 with a lap of 100 give 1000 + 900 − 100 =
                /// 1800. Non-eave lines return 0.
                /// </summary>
                public double GetEaveMaterialWidth()
                {
                    if (_eaveData == null)
                        return 0.0;

                    double cWidths = 0.0;
                    foreach (CourseData course in _eaveData._courses)
                        cWidths += course._width;

                    if (_eaveData._courses.Count > 1)
                        cWidths -= (_eaveData._courses.Count - 1) * _eaveData._courseLap;

                    return cWidths;
                }
            }

            /// <summary>
            /// One clipped piece of an eave course: _width is the roll width used for it, and
            /// _length is the piece's span along the eave line.
            /// </summary>
            [Serializable]
            public class CourseData
            {
                public Polygon  _clippedCourse;
                public double   _width;
                public double   _length;
                public CourseData() {}
            }

            /// <summary>
            /// Eave-specific results: courses in laying order, the line marking the required
            /// coverage, and the course lap used, which GetEaveMaterialWidth needs later.
            /// </summary>
            [Serializable]
            public class EaveData
            {
                public List<CourseData> _courses;
                public LineSegs         _wasteLines;
                public double           _courseLap; // copied from ItemParams::CourseLap

                public EaveData(LineSegs        wasteLines,
                                List<CourseData> courses,
                                double          courseLap)
                {
                    _courses     = courses;
                    _wasteLines  = wasteLines;
                    _courseLap   = courseLap;
                }
            }

            public SktID                               _srcFaceID; // NB: If you change this, make sure you propagate the fixup on load!
            public FaceParams                          _faceParams;
            public ItemParams                          _itemParams; 
            public Dictionary<long, LineData>          _computedLines;
            public double _varIWS;   // Variance
            public double _varULAY;  // Variance
            public Polygons _IWSOverlap; // The area from each row of I&WS that overlaps the courses of below rows.
            public double _IWSOverlapArea;
            public Polygons _polyULAY; // The area of the roof face that is not I&WS.

            /// <summary>
            /// Deep copies keep the stored parameters unchanged when the caller reuses or edits its
            /// objects; CreateLoadCache saves these copies.
            /// </summary>
            public ComputedFaceData(SktID        srcFaceID,
                                    FaceParams   faceParams,
                                    ItemParams   itemParams,
                                    int          numLines)
            {
                _srcFaceID     = srcFaceID;
                _faceParams    = faceParams.DeepCopy();
                _itemParams    = itemParams.DeepCopy();
                _computedLines = new Dictionary<long, LineData>(numLines);
            }

            /// <summary>
            /// Returns null when the line has not been computed, or is not computed yet, for
            /// example a line skipped by RegionTypes or an eave looked up before the first pass
            /// adds it.
            /// </summary>
            public LineData  FindLineData(long lineID)
            {
                LineData lineData;
                if (_computedLines.TryGetValue(lineID, out lineData))
                   return lineData;
                return null;
            }

            /// <summary>
            /// _varIWS sums AreaWithWaste over every computed line. _varULAY is the face area minus
            /// the no-waste area of eave lines only, floored at zero: a face of 100 m² with 30 m²
            /// of eave coverage gives 70 m².
            /// </summary>
            public void ComputeVars(PrecomputedFaceInfo faceInfo)
            {
                _varIWS = 0.0;
                double waste = 0.0;
                foreach (var kvPair in _computedLines)
                {
                    LineData lineData = kvPair.Value;
                    _varIWS += lineData.AreaWithWaste;

                    if (lineData.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Eave)
                        waste += lineData.AreaNoWaste;
                }
                _varULAY = faceInfo._faceArea - waste;
                _varULAY = Math.Max(0.0, _varULAY);
            }
        }

        //
        // LoadCache is a plain structure used to write/read the gist of the
        // ice & water shield/underlayment computation.
        //
        [Serializable]
        public class LoadCache
        {
            /// <summary>
            /// Number of faces; each array below holds one entry per face, and the same index
            /// refers to the same face across all arrays.
            /// </summary>
            public int       _faceCount;
            public double    _maxEaveInteriorCoverage;
            public SktID[] _srcFaceIDs;
            public int    []_regionTypes;
            public double []_eaveCoverage;
            public double []_valleyCoverage;
            public double []_rakeCoverage;
            public double []_flashCoverage;
            public double []_flashVerticalCoverage;
            public double []_rollWidthA;
            public double []_rollWidthB;
            public double []_courseLap;
            public int    []_eavesSingleRoll;
            public int    []_eavesCoverExact;

            /// <summary>
            /// Allocates every per-face array at full size so that CreateLoadCache and Read can
            /// fill them by index.
            /// </summary>
            public LoadCache(int faceCount)
            {
                _faceCount               = faceCount;
                _maxEaveInteriorCoverage = 0.0;
                _srcFaceIDs              = new SktID[faceCount];
                _regionTypes             = new int[faceCount];
                _eaveCoverage            = new double[faceCount];
                _valleyCoverage          = new double[faceCount];
                _rakeCoverage            = new double[faceCount];
                _flashCoverage           = new double[faceCount];
                _flashVerticalCoverage   = new double[faceCount];
                _rollWidthA              = new double[faceCount];
                _rollWidthB              = new double[faceCount];
                _courseLap               = new double[faceCount];
                _eavesSingleRoll         = new int[faceCount];
                _eavesCoverExact         = new int[faceCount];
            }

            /// <summary>
            /// Remaps each saved face ID in place, for use when IDs change between save and load.
            /// </summary>
            public void  FixupIDs(Fixup<SktID> fixup)
            {
                for (int i = 0; i < _faceCount; i++)
                {
                    SktID id = _srcFaceIDs[i];
                    fixup.FixupID(ref id);
                    _srcFaceIDs[i] = id;
                }
            }
        }

        /// <summary>
        /// Highlight mode: IWS shows every computed region of a face, while ULAY shows only eave
        /// courses and waste lines.
        /// </summary>
        public enum HighlightModeEnum
        {
            IWS  = 0,
            ULAY = 1,
        }

        /// <summary>
        /// Lazily built render lists: one for the whole underlay, one per-face list for IWS
        /// highlights, and one per-face list for eave-only ULAY highlights. ClearRenderLists drops
        /// all three so the next display rebuilds them.
        /// </summary>
        private RenderList _renderList;
        private RenderList _faceRenderList;
        private RenderList _eaveRenderList;

        /// <summary>
        /// Starts with empty dictionaries sized for faceCount; face geometry must be added through
        /// AddPrecomputedFaceInfo before ApplyItemToFace can compute anything.
        /// </summary>
        public RoofUnderlay(SketchBuildNumberEnum buildNumber, RoofUnderlayBuilder.UnderlayOptions  options, SktID rwfID, bool isMetric, int faceCount)
        {
            Construct(buildNumber, options, rwfID, isMetric, faceCount);
        }

        private void Construct(SketchBuildNumberEnum buildNumber, RoofUnderlayBuilder.UnderlayOptions options, SktID rwfID, bool isMetric, int faceCount)
        {
            BuildNum = buildNumber;
            IsMetric     = isMetric;
            _rwfID       = rwfID;
            _builderOptions   = options;
            _precomputedFaceInfo = new Dictionary<SktID, PrecomputedFaceInfo>(faceCount);
            _computedFaceData    = new Dictionary<SktID, ComputedFaceData>(faceCount);
        } 

        /// <summary>
        /// Visibility depends only on IsVisible; the display parameters are not consulted.
        /// </summary>
        private bool AllowDisplay(DisplayParams dp)
        {
            return IsVisible;
        }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Called whenever computed data or IDs change, because the cached lists hold tessellated
        /// copies of the old regions.
        /// </summary>
        protected void ClearRenderLists()
        {
            _renderList = null;
            _faceRenderList = null;
            _eaveRenderList = null;
        }

        /// <summary>
        /// Creates the list on first access, so the property is never null;
        /// RenderListIsEmpty(RenderList) therefore only ever sees an existing list.
        /// </summary>
        protected RenderList RenderList
        {
            get { return _renderList ?? ( _renderList = new RenderList() ); }
        }

        protected bool RenderListIsEmpty(RenderList renderList)
        {
            return renderList == null || renderList.IsEmpty();
        }

        /// <summary>
        /// Tessellates the computed regions of every face whose lines match lineTypeFlags into
        /// renderList. Each polygon is tagged either with its face ID or with the roof wire frame
        /// ID. Faces without cached geometry are skipped because their plane normal is needed for
        /// the offset.
        /// </summary>
        protected void  FillRenderList(RenderList renderList, bool useFaceIdForSetId, RoofUnderlayBuilder.Line.LineTypeEnum lineTypeFlags)
        {
            foreach (KeyValuePair<SktID, ComputedFaceData> kvPair in _computedFaceData)
            {
                ComputedFaceData computedFaceData = kvPair.Value;

                // Per-face tags let the highlight lists be rendered for a single face; the full
                // camera list uses the wire frame ID for everything.
                SktID setID = (useFaceIdForSetId) ? computedFaceData._srcFaceID : _rwfID;

                PrecomputedFaceInfo srcFaceInfo;
                if (_precomputedFaceInfo.TryGetValue(computedFaceData._srcFaceID, out srcFaceInfo))
                {
                    // Restarts at 1 for each face and grows with each polygon, so overlapping
                    // regions on one face are pushed to different depths by BuildRegionTessInfo.
                    int renderOffset = 1;
                    PointD faceNormal = srcFaceInfo._planeEq.GetNormal();

                    foreach (KeyValuePair<long, ComputedFaceData.LineData> lineKVPair in computedFaceData._computedLines)
                    {
                        ComputedFaceData.LineData lineData = lineKVPair.Value;

                        if ((lineData.LineType & lineTypeFlags) != 0)
                        {
                            // Eaves are drawn as their individual courses plus dashed waste lines
                            // instead of the merged clipped region, and the waste lines use one
                            // offset step of their own.
                            if (lineData._eaveData != null)
                            {
                                foreach (ComputedFaceData.CourseData cd in lineData._eaveData._courses)
                                {
                                    TessInfo tri = BuildRegionTessInfo(cd._clippedCourse, faceNormal, renderOffset);
                                    renderList.Polygon(tri, (long)setID);
                                    ++renderOffset;
                                }
                                Build3DWasteLines(lineData, renderList, setID, faceNormal, renderOffset);
                                ++renderOffset;   
                            }
                            else
                            {
                                foreach (Polygon poly in lineData._clippedRegions)
                                {
                                    TessInfo tri = BuildRegionTessInfo(poly, faceNormal, renderOffset);
                                    renderList.Polygon(tri, (long)setID);
                                    ++renderOffset;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used for IWS highlights and filled with all line types, each tagged with its face ID.
        /// </summary>
        protected RenderList FaceRenderList
        {
            get { return _faceRenderList ?? ( _faceRenderList = new RenderList() ); }
        }

        /// <summary>
        /// Used for ULAY highlights and filled only with eave lines.
        /// </summary>
        protected RenderList EaveRenderList
        {
            get { return _eaveRenderList ?? ( _eaveRenderList = new RenderList() ); }
        }        

        // Methods to support Load.cs

        public void AddPrecomputedFaceInfo(PrecomputedFaceInfo faceInfo)
        {
            // Null is ignored. Dictionary.Add throws if a face ID is already present.
            if (faceInfo != null) {
                _precomputedFaceInfo.Add(faceInfo._srcFaceID, faceInfo);
            }
        }

        /// <summary>
        /// Projects each vertex, taken as a vector from basePt in XY, onto spanVector2D, and
        /// returns max − min. For a square with corners (0,0), (10,0), (10,10), (0,10), the base
        /// (0,0) and the vector (1,0) give projections 0, 10, 10, 0 and a span of 10. minDist and
        /// maxDist are relative to basePt.
        /// </summary>
        public static double ComputeSpan2D(Polygon poly, PointD basePt, PointD spanVector2D, out double minDist, out double maxDist)
        {
            minDist =  Double.MaxValue;
            maxDist = -Double.MaxValue;

            foreach (PointD pt in poly)
            {
                PointD delta = PointD.VectorXY(basePt, pt);
                double DP = PointD.DotProductXY(spanVector2D, delta);
                if (DP < minDist)
                    minDist = DP;

                if (DP > maxDist)
                    maxDist = DP;
            }

            return (maxDist - minDist);
        }

        /// <summary>
        /// Any base point gives the same span here; the first vertex is used only to anchor minDist
        /// and maxDist.
        /// </summary>
        public static double ComputeSpan2D(Polygon poly, PointD spanVector2D)
        {
            PointD basePt = poly.P0;
            double minDist;
            double maxDist;
            return ComputeSpan2D(poly, basePt, spanVector2D, out minDist, out maxDist);
        }

        /// <summary>
        /// Like ComputeSpan2D but with full 3D vectors. Because min and max start at zero, basePt
        /// always counts as part of the range: minDist ≤ 0 ≤ maxDist even when every vertex lies on
        /// one side of it.
        /// </summary>
        public static double ComputeSpan3D(Polygon poly, PointD basePt, PointD spanVector3D, out double minDist, out double maxDist)
        {
            minDist = 0.0;
            maxDist = 0.0;

            foreach (PointD pt in poly)
            {
                PointD delta = PointD.Vector(basePt, pt);
                double DP    = spanVector3D.DotProduct(delta);
                if (DP < minDist)
                    minDist = DP;

                if (DP > maxDist)
                    maxDist = DP;
            }

            return (maxDist - minDist);
        }

        /// <summary>
        /// With the first vertex as base the zero start value adds nothing, so this returns the
        /// polygon's true extent along spanVector3D.
        /// </summary>
        public static double ComputeSpan3D(Polygon poly, PointD spanVector3D)
        {
            PointD basePt = poly.P0;
            double minDist;
            double maxDist;
            return ComputeSpan3D(poly, basePt, spanVector3D, out minDist, out maxDist);
        }

        // Compute information for all roofing that can be applied to a face. If the face
        // (given by "SktID") has already been computed, its info is replaced (which is
        // a sensible operation for load (and fixup) and say, eave materials.

        public void ApplyItemToFace(SktID faceID, ItemParams itemParams, FaceParams faceParams)
        {
            // Clear render lists to force a refresh (FillRenderList, etc..)
            ClearRenderLists();

            // Clear existing faceID
            if (_computedFaceData.ContainsKey(faceID))
                _computedFaceData.Remove(faceID);

            // Returning here leaves the face with no computed data at all, since the old entry has
            // already been removed.
            if (faceParams.RegionTypes == RoofUnderlayBuilder.Line.LineTypeEnum.None)
                return; // nothing to do!

            // No cached geometry means nothing can be computed, and the face stays without
            // results.
            PrecomputedFaceInfo faceInfo;
            if (!_precomputedFaceInfo.TryGetValue(faceID, out faceInfo))
                return;

            // The new face data is not yet in _computedFaceData; it is passed directly to
            // ApplyItemToLine so that rake adjustments can find eaves computed in the first pass.
            ComputedFaceData faceData =
                new ComputedFaceData(faceID, faceParams, itemParams, faceInfo._lines.Count);

            // Compute eaves first; as they define valley/ridge/rake/flash

            foreach (PrecomputedFaceInfo.LineInfo li in faceInfo._lines)
            {
                // First pass: every selected line except rakes. Eaves go through the course
                // layout, and all other types through ApplyItemToLine.
                if ((li.LineType & faceParams.RegionTypes) != 0)
                {
                    ComputedFaceData.LineData lineData = null;

                    switch (li.LineType)
                    {
                        // Rakes are skipped here and handled in the second pass, after the eave
                        // widths they depend on exist.
                        case RoofUnderlayBuilder.Line.LineTypeEnum.Rake:
                            break;

                        case RoofUnderlayBuilder.Line.LineTypeEnum.Eave:
                            lineData = ApplyItemToEave(li, faceParams, itemParams, faceInfo._planeEq);
                            break;

                        default: // essentially, pass on our way to do all other lines
                            lineData = ApplyItemToLine(li, itemParams, faceInfo._planeEq, faceParams.RegionTypes, faceData);
                            break;
                    }

                    if (lineData != null)
                        faceData._computedLines[lineData.LineID] = lineData;
                }
            }

            // Now (possibly) process rakes: we had to wait to do this since 
            // the rake overhang is based on the distance from the rake to
            // intersection with the eave line.

            foreach (PrecomputedFaceInfo.LineInfo li in faceInfo._lines)
            {
                // Second pass: rakes only. GetAdjacentLineCoverage reads the eave LineData stored
                // by the first pass, and a rake whose adjustments exceed its length yields null
                // and is left out.
                if ( (li.LineType & faceParams.RegionTypes) != 0) {

                    ComputedFaceData.LineData lineData = null;

                    if (li.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Rake)
                        lineData = ApplyItemToLine(li, itemParams, faceInfo._planeEq, faceParams.RegionTypes, faceData);

                    if (lineData != null)
                        faceData._computedLines[lineData.LineID] = lineData;
                }
            }

            // Totals are computed once every line is in place; the face data is then stored under
            // faceID.
            faceData.ComputeVars(faceInfo);

            // Replace existing faceID
            _computedFaceData.Add(faceID, faceData);
        }

        /// <summary>
        /// Builds ItemParams from the given widths, then overrides the course lap and flashing
        /// values set by the constructor defaults. Nothing changes, and existing results stay, if
        /// the face has no cached geometry.
        /// </summary>
        public void SetFaceParams(RoofWireFrame rwFrame, SktID faceID, FaceParams faceParams,
                                           double rollWidthA, double rollWidthB,
                                           double eaveCourseLap,
                                           double flashingRollWidth,
                                           double flashingVerticalCoverage,
                                           double rakeRollWidth)
        {
            ItemParams itemParams = new ItemParams(rwFrame.GetIsMetric(), rollWidthA, rollWidthB, rakeRollWidth);
            itemParams.CourseLap = eaveCourseLap;
            itemParams.FlashCoverage = flashingRollWidth;
            itemParams.FlashVerticalCoverage = flashingVerticalCoverage;

            PrecomputedFaceInfo faceInfo;
            if (!_precomputedFaceInfo.TryGetValue(faceID, out faceInfo))
                return;

            ApplyItemToFace(faceID, itemParams, faceParams);
        }

        /// <summary>
        /// Chooses roll widths for eave courses until minCoverage is reached. Full-width courses
        /// are used while the remaining coverage allows, then the narrowest roll whose width minus
        /// the lap covers the rest, falling back to the widest. With rolls [900, 1000], a lap of
        /// 100 and a minimum of 1500: 1000 covers 1000, and 900 then adds 800, giving widths [1000,
        /// 900] and actualCoverage 1800, which can exceed the minimum.
        /// </summary>
        public void CalcCourseWidths(ItemParams  itemParams,
                                     double    minCoverage,
                                     out double actualCoverage,
                                     out List<double> courseWidths)
        {   
            double rw0 = itemParams._rollWidths[itemParams._rollWidths.Count - 1]; // largest roll width
            double rw  = rw0;

            // Only a capacity hint, rounded up; it does not limit the number of courses.
            courseWidths = new List<double>((int) Math.Ceiling(minCoverage / (rw - itemParams.CourseLap))); // just an estimate, without lap, with

            actualCoverage = 0.0;
            double currCoverage = minCoverage;
            // Remaining coverage is compared with a tolerance of 1.0, so a shortfall of up to that
            // amount ends the loop.
            while (currCoverage.GT0(1.0))
            {
                double selectedRotWidth = 0.0;
                if (currCoverage.GE(rw, 1.0))
                {
                    selectedRotWidth = rw0;
                }
                else
                {
                    // find smallest roll width that "fits"
                    foreach (double workingWidth in itemParams._rollWidths)
                    {
                        if ((workingWidth - itemParams.CourseLap).GE(currCoverage, 1.0))
                        {
                            selectedRotWidth = workingWidth;
                            break;
                        }
                    }
                    if (selectedRotWidth == 0.0)
                        selectedRotWidth = rw0;
                }
                // The first course counts its full width. Each later course overlaps the one
                // before by CourseLap, so it adds only width minus lap.
                double used = (courseWidths.Count == 0) ? selectedRotWidth : selectedRotWidth - itemParams.CourseLap;
                courseWidths.Add(selectedRotWidth);
                currCoverage -= used;
                actualCoverage += used;

                // After the first course, a full course adds only rw0 − CourseLap, so that is the
                // threshold for picking the widest roll again.
                rw = rw0 - itemParams.CourseLap;
            }
        }

        /// <summary>
        /// Rounds the required coverage up to a fixed unit (50 when metric, 2 × 63.5 otherwise) and
        /// trims the last course so the courses end exactly there. With a minimum of 1500 metric
        /// and courses [1000, 900] covering 1800, exactCoverage becomes 1500 and the last width 900
        /// − 300 = 600. An empty course list leaves exactCoverage set and the widths unchanged.
        /// </summary>
        public void CalcCourseWidthsExact(ItemParams  itemParams,
                                          double    minCoverage,
                                          out double exactCoverage,
                                          out List<double> courseWidths)
        {
            double actual;
            CalcCourseWidths(itemParams, minCoverage, out actual, out courseWidths);

            // next multiple metric 50 mm; inches 5"...
            double coverageUnit = (IsMetric) ? 50.0 : (2 * 63.5);
            exactCoverage = Math.Ceiling(minCoverage / coverageUnit) * coverageUnit;

            int indexOfLastValue = courseWidths.Count - 1;
            if (indexOfLastValue < 0)
                return;
            double v = courseWidths[indexOfLastValue];
            courseWidths[indexOfLastValue] = v - (actual - exactCoverage);
        }

        /// <summary>
        /// Lays each course as a quad from the current eave line out along slopeVec3D by its width,
        /// clips it to every region polygon, then moves the base line up by width − lap for the
        /// next course. The order of courseWidths is therefore the laying order from the eave.
        /// </summary>
        public List<ComputedFaceData.CourseData> CalcCourses(PrecomputedFaceInfo.LineInfo lineInfo, PointD slopeVec3D, Polygons region, List<double> courseWidths,
                                                                                    ItemParams itemParams, PlaneEq planeEq)
        {
            List<ComputedFaceData.CourseData> courses = new List<ComputedFaceData.CourseData>(courseWidths.Count);

            PointD p0 = lineInfo._v0Extend;
            PointD p1 = lineInfo._v1Extend;
            PointD lineVec = PointD.NormalizedVector(p0, p1);

            foreach (double dim in courseWidths)
            {
                // slopeVec3D is expected to be unit length, so dim is measured along the slope.
                PointD off = slopeVec3D * dim;
                PointD p2 = p0 + off;
                PointD p3 = p1 + off;

                // FixWinding normalizes the quad's orientation before it is clipped.
                Polygon clippedCourse = new Polygon(p0, p1, p3, p2);
                RoofUnderlayBuilder.FixWinding(clippedCourse);
                foreach (Polygon poly in region)
                {
                    Polygons overlap = RoofUnderlayBuilder.ClipConvexRegionToPolygon(clippedCourse, poly);
                    if (overlap.Count > 0)
                    {
                        ComputedFaceData.CourseData course = new ComputedFaceData.CourseData();
                        foreach (Polygon o in overlap)
                        {
                            // Do some clean up, project the z-coordinate back onto the face/plane
                             o.ProjectZToPlane(planeEq);

                            course._width   = dim;
                            // Length is measured along the eave direction in 3D, so the course
                            // area in LineData is width × this length.
                            course._length  = ComputeSpan3D(o, lineVec);

                            course._clippedCourse = o;
                            courses.Add(course);
                        }
                    }
                }

                // Advancing by the lapped width makes the next course overlap this one by
                // CourseLap, matching the coverage counted in CalcCourseWidths.
                PointD lineOffset = slopeVec3D * (dim - itemParams.CourseLap);
                p0 += lineOffset;
                p1 += lineOffset;
            }

            return courses;

        }

        /// <summary>
        /// Computes an eave's coverage. The direction up the slope comes from the farthest
        /// minimum-coverage vertex; the required distance comes from the overhang plus interior
        /// coverage (or one roll width); courses are chosen for it, and the resulting quad is
        /// clipped to the max clip regions. Courses are laid against the clipped regions, so the
        /// courses, not the quad, become what is drawn.
        /// </summary>
        public ComputedFaceData.LineData ApplyItemToEave(PrecomputedFaceInfo.LineInfo lineInfo,
                                                     FaceParams                    faceParams,
                                                     ItemParams                    itemParams,
                                                     PlaneEq                       planeEq)
        {                                               
            // Preliminaries
            PointD p0 = lineInfo._v0Extend;
            PointD p1 = lineInfo._v1Extend;

            // Compute to eave vector (plain)
            double e = 0.0;

            // Horizontal unit direction from the eave toward the face interior, taken from the
            // line's offset vector.
            PointD toEaveVec = lineInfo._perpVec3D.NormalizeXY();

            // e ends up as the largest XY distance from p0 to any minimum-coverage vertex in that
            // direction, and never below zero since it starts at 0.
            foreach (Polygon p in lineInfo._minCoverageRegions)
            {
                // Get the maximum 
                double minDist, maxDist;
                ComputeSpan2D(p, p0, toEaveVec, out minDist, out maxDist);
                e = Math.Max(e, maxDist);
            }

            PointD p0New = p0;
            // Projecting both ends onto the plane turns the horizontal offset into a vector that
            // runs up the sloped face.
            p0New = p0New.ProjectZToPlane(ref planeEq);

            PointD p1New = p0 + (toEaveVec * e);
            p1New = p1New.ProjectZToPlane(ref planeEq);

            PointD designVector = PointD.Vector(p0New, p1New);

            // Pull some coverage values needed

            double vzRollPercent;
            // Single roll covers exactly the larger roll width. Otherwise the plan-view overhang
            // plus interior coverage is divided by the magnitude of the plane's C coefficient; for
            // example 300 + 600 with C = −0.9 gives 1000.
            if (faceParams.EavesSingleRoll)
                vzRollPercent = Math.Max(itemParams._rollWidths[0], itemParams._rollWidths[1]);
            else
                vzRollPercent = Math.Abs((lineInfo.Overhang + faceParams.EaveCoverage) / -planeEq.C); // coverage from the eave, measured along the slope

            double exactCoverage;
            List<double> courseWidths;

            // The exact mode rounds the coverage and trims the last course. Otherwise
            // exactCoverage receives the actual lapped coverage of whole courses, which can exceed
            // vzRollPercent.
            if (faceParams.EavesCoverExact)
                CalcCourseWidthsExact(itemParams, vzRollPercent, out exactCoverage, out courseWidths);
            else
                CalcCourseWidths(itemParams, vzRollPercent, out exactCoverage, out courseWidths);

            // Unit vector up the slope. It sets the depth of the covered quad and is the direction
            // courses are stacked in.
            PointD toMaxOverhangVec = designVector.Normalize();
            PointD maxOverhangVec   = toMaxOverhangVec * exactCoverage;

            p0 = p0.ProjectZToPlane(ref planeEq);
            p1 = p1.ProjectZToPlane(ref planeEq);

            PointD p1b = p1 + maxOverhangVec;
            PointD p0b = p0 + maxOverhangVec;

            // Quad from the projected eave line up the slope by the full course coverage, before
            // clipping to the face.
            Polygon unclippedRegion = new Polygon(p0, p1, p1b, p0b);
            RoofUnderlayBuilder.FixWinding(unclippedRegion);

            // Clip the unclippedRegion to each polygon "clipRegion"

            Polygons clippedRegions = new Polygons();
            // The quad may overlap several clip polygons, and every overlap is kept.
            foreach (Polygon clipRegion in lineInfo._maxClipRegions)
            {
                Polygons overlap = RoofUnderlayBuilder.ClipConvexRegionToPolygon(unclippedRegion, clipRegion);
                clippedRegions.AddRange(overlap);
            }

            // Do some clean up, project the z-coordinate back onto the face/plane
            foreach (Polygon o in clippedRegions)
                o.ProjectZToPlane(planeEq);

            // Now onto the duty of eave computing. We look at rolling the material along the toEaveVec
            // up to (but not including) intersection with the eave; Each course of eave roofing underlay
            // yields a start point.

            LineSegs wasteLines;
            // These modes get an empty waste line set because their coverage is already set by the
            // roll width or the rounding. Only the default mode marks where the required coverage
            // falls within the courses.
            if (faceParams.EavesSingleRoll || faceParams.EavesCoverExact)
            {
                wasteLines = new LineSegs(1);
            }
            else
            {
                // The waste line is the eave line shifted by the required coverage along the
                // horizontal to-eave direction, then clipped to the max regions on the plane.
                PointD maxOverhangEaveVec = toEaveVec * vzRollPercent;
                PointD p0d = p0 + maxOverhangEaveVec;
                PointD p1d = p1 + maxOverhangEaveVec;

                wasteLines = RoofUnderlayBuilder.ClipLineSegToPolygons(new LineSeg(p0d, p1d), lineInfo._maxClipRegions, planeEq);
            }

            // Courses are clipped against the already clipped regions, so none extends past the
            // face's allowed area.
            List<ComputedFaceData.CourseData> courses = CalcCourses(lineInfo, toMaxOverhangVec, clippedRegions, courseWidths, itemParams, planeEq);

            ComputedFaceData.EaveData eaveData = new ComputedFaceData.EaveData(wasteLines, courses, itemParams.CourseLap);
            // The unclipped quad is kept alongside the results for later use with the clipped
            // data.
            return new ComputedFaceData.LineData(lineInfo, clippedRegions, eaveData, planeEq) { _unclippedRegion = unclippedRegion };
        }

        /// <summary>
        /// Returns the coverage width for a line type. Eaves use the builder's maximum interior
        /// coverage; unlisted types fall back to the valley coverage, the initial value.
        /// </summary>
        public double  GetLineCoverage(RoofUnderlayBuilder.Line.LineTypeEnum lineType, ItemParams    itemParams)
        {
            double lineCoverage = itemParams.ValleyCoverage;
            switch (lineType)
            {
                case RoofUnderlayBuilder.Line.LineTypeEnum.Eave:
                    lineCoverage = _builderOptions.MaxEaveInteriorCoverage;
                    break;
                case RoofUnderlayBuilder.Line.LineTypeEnum.Valley:
                case RoofUnderlayBuilder.Line.LineTypeEnum.TransitionValley:
                    lineCoverage = itemParams.ValleyCoverage;
                    break;
                case RoofUnderlayBuilder.Line.LineTypeEnum.Ridge:
                case RoofUnderlayBuilder.Line.LineTypeEnum.TransitionRidge:
                    lineCoverage = itemParams.RidgeCoverage;
                    break;
                case RoofUnderlayBuilder.Line.LineTypeEnum.Rake:
                    lineCoverage = itemParams.RakeCoverage;
                    break;
                case RoofUnderlayBuilder.Line.LineTypeEnum.Flash:
                case RoofUnderlayBuilder.Line.LineTypeEnum.StepFlash:
                    lineCoverage = itemParams.FlashCoverage;
                    break;
                default:
                    break;
            }
            return lineCoverage;
        }

        /// <summary>
        /// Coverage of the line meeting a rake end, or 0 when that line type is not selected in
        /// regionTypes.
        /// </summary>
        private double  GetAdjacentLineCoverage(
                RoofUnderlayBuilder.Line.LineTypeEnum    regionTypes,
                RoofUnderlayBuilder.Line.LineTypeEnum    adjLineType,
                long                                     adjLineID,
                ComputedFaceData                         faceData,
                ItemParams                               itemParams)
        {
            double adjLineCoverage = 0;
            if ((regionTypes & adjLineType) != 0)
            {
                // Note this only handles eave roll coverage.... the valley coverage and overhangs have already been computed
                // and included the waransty overlap.....
                if (adjLineType == RoofUnderlayBuilder.Line.LineTypeEnum.Eave)
                {
                    // Eaves use their laid material width, which exists only if the eave was
                    // computed in the first pass; otherwise coverage stays 0.
                    ComputedFaceData.LineData lineData = faceData.FindLineData(adjLineID);
                    if (lineData != null)
                        adjLineCoverage = lineData.GetEaveMaterialWidth();
                }else
                    adjLineCoverage = GetLineCoverage(adjLineType, itemParams);
            }
            return adjLineCoverage;
        }

        /// <summary>
        /// Distance to pull a rake end inward so its strip starts where the adjacent line's
        /// coverage ends, minus the builder's end lap and never negative. Parallel neighbours
        /// (cosine ≈ 1 within 0.01) and an eave at the rake top need none. For example, adjacent
        /// coverage 900, rake coverage 600 and cosine 0.5 give sine ≈ 0.866 and (900 − 300)/0.866 ≈
        /// 693 before the end lap.
        /// </summary>
        public double ComputeRakeCoverageAdjustment(PrecomputedFaceInfo.LineInfo.VertexFlags vertexFlags, double rakeCoverage, RoofUnderlayBuilder.Line.LineTypeEnum regionTypes, RoofUnderlayBuilder.Line.LineTypeEnum adjLineType, long adjLineID, ComputedFaceData faceData, ItemParams itemParams, double adjLineCosine)
        {
            if (adjLineCosine.EQ1(0.01))
                return 0.0;     // no adjustment needed....

            if (vertexFlags == PrecomputedFaceInfo.LineInfo.VertexFlags.RakeTop && adjLineType == RoofUnderlayBuilder.Line.LineTypeEnum.Eave)
                return 0.0;     // no adjustment needed....

            double adjLineCoverage = GetAdjacentLineCoverage(regionTypes, adjLineType, adjLineID, faceData, itemParams);
            // An unselected neighbour, or an eave not yet computed, gives no coverage and
            // therefore no adjustment.
            if (adjLineCoverage.LE0())
                return 0.0;

            // Sine of the angle between the rake and its neighbour, derived from the stored
            // cosine.
            double sine = Math.Sqrt(1 - adjLineCosine * adjLineCosine);

            // If the adjacent line is above the rake then we need to adjust the overhang.
            if (adjLineCosine.LT(0.0, 0.01))
                return Math.Max(adjLineCoverage / sine - _builderOptions.MaterialEndlap, 0.0);

            // Part of the adjacent coverage is already reached by the rake's own coverage
            // projected onto it; only the remainder is converted into a distance along the rake.
            return Math.Max((adjLineCoverage - (rakeCoverage * adjLineCosine)) / sine - _builderOptions.MaterialEndlap, 0.0);
        }

        /// <summary>
        /// Builds the covered quad for a non-eave line: the line, adjusted for rakes or rebuilt for
        /// flashing, is offset by the coverage along the line's offset direction, clipped to the
        /// max regions and measured by the strip constructor of LineData. Returns null only for a
        /// rake whose end adjustments together exceed its length.
        /// </summary>
        public ComputedFaceData.LineData ApplyItemToLine(PrecomputedFaceInfo.LineInfo  lineInfo,
                                                          ItemParams                    itemParams,
                                                          PlaneEq                       planeEq,
                                                          RoofUnderlayBuilder.Line.LineTypeEnum        regionTypes,
                                                          ComputedFaceData              faceData)
        {
            // Get coverage
            double coverage = GetLineCoverage(lineInfo.LineType, itemParams);

            // Preliminaries // The face is incline, so we project end points onto the face
            PointD v0 = lineInfo._v0Extend;
            PointD v1 = lineInfo._v1Extend;

            // Extended end points are projected onto the sloped face before any offset is applied.
            v0 = v0.ProjectZToPlane(ref planeEq);  
            v1 = v1.ProjectZToPlane(ref planeEq);

            // Get the direction vector (in 3D) normalized to 1;
            PointD normal;

            // RAKES: we need to apply the coverage logic wrt to adjacent lines....
            if (lineInfo.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Rake) {

                // The rake length is measured between the projected ends, while the adjustments
                // move the ends along the original, unextended line direction.
                double rakeLen          = v0.Distance(v1);
                PointD normalOrig       = PointD.NormalizedVector(lineInfo._v0Orig, lineInfo._v1Orig);

                double rakeCoverageAdjV0 = ComputeRakeCoverageAdjustment(lineInfo.V0Flags, coverage, regionTypes, lineInfo.V0Adjacency, lineInfo.V0AdjacentLineID, faceData, itemParams, lineInfo.V0AdjacentCosine3D);
                double rakeCoverageAdjV1 = ComputeRakeCoverageAdjustment(lineInfo.V1Flags, coverage, regionTypes, lineInfo.V1Adjacency, lineInfo.V1AdjacentLineID, faceData, itemParams, lineInfo.V1AdjacentCosine3D);

                // If both ends would cross over each other, the rake gets no coverage at all.
                if ((rakeLen - (rakeCoverageAdjV0 + rakeCoverageAdjV1)).LT0()) // make sure we don't have an adjustment larger than the rake lengths
                    return null;

                v0 += normalOrig * (rakeCoverageAdjV0);
                v1 -= normalOrig * (rakeCoverageAdjV1);
            }

            // Flash is a strange idea be cause its defined by its 
            // left-right and top lines depend on adjacency, etc.
            // If eave follow eave flashing. The values in material
            // for these are exact!
            // We simply extend the left-right flash lines along
            // their normal vector (to the roofline) and then outward
            // by the appropriate offset
            if (lineInfo.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Flash  || lineInfo.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.StepFlash)
            {
                // Flashing ignores the projected ends: each end is rebuilt from its original
                // point, moved toward its extended point.
                PointD   v0Orig    = PointD.NormalizedVector(lineInfo._v0Orig, lineInfo._v0Extend);
                PointD   v1Orig    = PointD.NormalizedVector(lineInfo._v1Orig, lineInfo._v1Extend);
                double   origLineLength = lineInfo._v0Orig.Distance(lineInfo._v1Orig);
                // The extension is what flash coverage leaves after the vertical part, capped at
                // the original line length and then raised to at least the builder's end lap. With
                // coverage 300 and vertical 100, the extension is 200; if the line is 150 long it
                // becomes 150, unless the end lap is larger.
                double   extend    = itemParams.FlashCoverage - itemParams.FlashVerticalCoverage;

                extend = Math.Min(extend, origLineLength);
                extend = Math.Max(extend, _builderOptions.MaterialEndlap);

                v0 = lineInfo._v0Orig + (v0Orig * extend);
                v1 = lineInfo._v1Orig + (v1Orig * extend);

                // Shifts both ends against the offset vector by the vertical coverage, so the
                // strip starts that far on the other side of the line.
                PointD designVec = -lineInfo._perpVec3D * itemParams.FlashVerticalCoverage;
                v0 += designVec;
                v1 += designVec;
            }

            PointD designVector;
            // For valleys in sketches older than this build, the offset direction is recomputed by
            // projecting a fixed 60-inch offset onto the plane and normalizing it. Every other
            // case uses _perpVec3D as stored.
            if (BuildNum < SketchBuildNumberEnum.BUILD_2017_MAY_SU26)
            {
                if (lineInfo.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Valley || lineInfo.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.TransitionValley)
                {
                    PointD v0Extend = v0 + (lineInfo._perpVec3D * 60 * 0.0254 * 1000); // 60 inches
                    v0Extend = v0Extend.ProjectZToPlane(ref planeEq);

                    normal = PointD.NormalizedVector(v0, v0Extend);
                }
                else
                    normal = lineInfo._perpVec3D;
            } else
                normal = lineInfo._perpVec3D;

            // Offset of the far side of the strip; its length is coverage times the magnitude of
            // normal.
            designVector = normal * coverage;

            PointD v1New = v1 + designVector;
            PointD v0New = v0 + designVector;

            // Quad spanning the line and its offset copy, wound by FixWinding before clipping.
            Polygon unclippedRegion = new Polygon(v0, v1, v1New, v0New);
            RoofUnderlayBuilder.FixWinding(unclippedRegion);

            // Clip each unclippedRegion to each polygon "clipRegion" (Needed to clipped to just the face; however,
            // its easier for the purpose of dispalying the clip region, especially odd 3D faces, to display
            // the region in an undistorted form clipped to an appriopriate material and roof overhang area.
            Polygons clippedRegions = new Polygons();
            foreach (Polygon clipRegion in lineInfo._maxClipRegions)
            {
                Polygons overlap = RoofUnderlayBuilder.ClipConvexRegionToPolygon(unclippedRegion, clipRegion);
                clippedRegions.AddRange(overlap);
            }

            // Do some clean up, project the z-coordinate back onto the face/plane
            foreach (Polygon o in clippedRegions)
                o.ProjectZToPlane(planeEq);

            // The strip constructor measures the clipped regions, and the unclipped quad is kept
            // with the result.
            return new ComputedFaceData.LineData(lineInfo, clippedRegions, coverage, planeEq, regionTypes) { _unclippedRegion = unclippedRegion };
        }

        /// <summary>
        /// Tessellates a copy of region shifted against the face normal by 7.9375 × renderOffset.
        /// The stored polygon is not moved, and successive offsets keep overlapping regions at
        /// distinct depths.
        /// </summary>
        protected TessInfo BuildRegionTessInfo(Polygon region, PointD faceNormal, int renderOffset)
        {
            PointD offset = faceNormal * -(7.9375 * renderOffset);
            Polygon wmp = new Polygon(region);
            wmp.Translate(offset);
            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(wmp, faceNormal);
            return tessInfo;
        }

        // Waste lines are drawn in 3D as a series of dashes laid on the face
        public void Build3DWasteLines(ComputedFaceData.LineData lineData, RenderList renderList, SktID setID, PointD faceNormal, int renderOffset)
        {
            // Eaves in single-roll or exact mode have no waste lines, so nothing is drawn.
            if (lineData._eaveData._wasteLines.Count <= 0)
                return;

            // One quad is reused for every dash; each dash is tessellated before the quad is
            // reset.
            Polygon dashPoly = new Polygon(4);
            foreach (LineSeg line in lineData._eaveData._wasteLines)
            {
                PointD lineVec = line.GetNonNormalizedVector();
                double lineLen = lineVec.Magnitude;
                // Segments shorter than 127 units get no dashes.
                if (lineLen < 127.0)
                    continue;

                PointD lineDir  = lineVec * (1.0 / lineLen);
                PointD sideDir  = PointD.CrossProduct(faceNormal, lineDir);
                PointD dashStart = line.P0;
                PointD dashStep  = lineDir * 1047.75;

                // Dashes start at P0 and repeat every 1047.75 along the line, each up to 762 long.
                // A 2000-long segment gives dashes at 0 and 1047.75, both 762 long; the next start
                // would leave −95.5, which ends the loop.
                for (double remaining = lineLen; remaining > 127.0; remaining -= 1047.75)
                {
                    double dashLen   = Math.Min(remaining, 762.0);
                    PointD dashVec   = lineDir * dashLen;
                    // Each dash extends 63.5 to either side of the line, across the face.
                    PointD halfWidth = sideDir * 63.5;
                    PointD c0 = dashStart + halfWidth;
                    PointD c1 = c0 + dashVec;
                    PointD c2 = dashStart + dashVec - halfWidth;
                    PointD c3 = dashStart - halfWidth;
                    dashPoly.SetAsQuad(c0, c1, c2, c3);

                    TessInfo tri = BuildRegionTessInfo(dashPoly, faceNormal, renderOffset);
                    renderList.Polygon(tri, (long)setID);
                    dashStart += dashStep;
                }
            }
        }

        /// <summary>
        /// Returns the totals stored by ComputeVars for the face, or false with both set to zero
        /// when the face has no computed data; faceArea is not read.
        /// </summary>
        public bool GetFaceVarInfo(RoofWireFace rwf, double faceArea, out double varIWS, out double varULAY)
        {
            ComputedFaceData faceData;
            if (_computedFaceData.TryGetValue(rwf.ID, out faceData))
            {
                varIWS  = faceData._varIWS;
                varULAY = faceData._varULAY;
                return true;
            }

            varIWS = varULAY = 0.0;
            return false;
        }

        /// <summary>
        /// Draws every computed region directly through the engine, with no render list. The
        /// current fill alpha is saved, alpha 64 is used while drawing, and the alpha and default
        /// draw properties are restored at the end.
        /// </summary>
        public void PlanDisplay(DisplayParams dp)
        {
            int fillAlpha = dp.engine.GetFillAlpha();
            RenderFillType fillType = RenderFillType.RFT_BOTH;

            DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY).SetProps(dp.engine);
            dp.engine.SetFillAlpha(64);

            if (_computedFaceData != null)
            {
                foreach (KeyValuePair<SktID, ComputedFaceData> kvPair in _computedFaceData)
                {
                    foreach (KeyValuePair<long, ComputedFaceData.LineData> lineKVPair in kvPair.Value._computedLines)
                    {
                        ComputedFaceData.LineData lineData = lineKVPair.Value;

                        if (lineData._eaveData != null)
                        {
                            foreach (ComputedFaceData.CourseData cd in lineData._eaveData._courses)
                                dp.engine.Polygon(cd._clippedCourse, fillType);
                        }
                        else
                        {
                            foreach (Polygon poly in lineData._clippedRegions)
                                dp.engine.Polygon(poly, fillType);
                        }

                        // Eave waste lines are drawn dashed at width 1.25, and the style is reset
                        // to solid width 1.0 for the next polygons.
                        if (lineData.LineType == RoofUnderlayBuilder.Line.LineTypeEnum.Eave && lineData._eaveData != null)
                        {
                            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                            dp.engine.SetLineWidth(1.25);
                            foreach (LineSeg line in lineData._eaveData._wasteLines)
                                dp.engine.Line(line);
                            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                            dp.engine.SetLineWidth(1.0);
                        }
                    }
                }
            }

            DrawProps.GetDrawProp(DrawingProps.DEFAULT).SetProps(dp.engine);
            dp.engine.SetFillAlpha(fillAlpha);
        }

        /// <summary>
        /// Builds the full render list on first use (all line types, tagged with the wire frame ID)
        /// and renders it with that ID. The list persists until ClearRenderLists.
        /// </summary>
        public void CameraDisplay(DisplayParams dp)
        {
            int fillAlpha = dp.engine.GetFillAlpha();

            if (RenderListIsEmpty(RenderList))
                FillRenderList(RenderList, false, RoofUnderlayBuilder.Line.LineTypeEnum.ALL);

            RenderFillType fillType = RenderFillType.RFT_BOTH;
            DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY).SetProps(dp.engine);
            dp.engine.SetFillAlpha(64);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.SetLineWidth(1.0);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetLineWidth(1.0);

            RenderList.Render((long)_rwfID, dp.engine, dp.view.DisplayFlagsValue, fillType);

            DrawProps.GetDrawProp(DrawingProps.DEFAULT).SetProps(dp.engine);
            dp.engine.SetFillAlpha(fillAlpha);
        }

        /// <summary>
        /// Uses the same drawing as plan view.
        /// </summary>
        public void SkyNetDisplay(DisplayParams dp)
        {
            PlanDisplay(dp);
        }

        /// <summary>
        /// Only plan and camera views are handled; other view types draw nothing.
        /// </summary>
        public void DrawHighlightedFace(DisplayParams dp, SktID srcFaceID, HighlightModeEnum mode)
        {
            if (dp.view.Type == View.ViewType.Plan)
            {
                DrawHighlightedFace_PlanDisplay(dp, srcFaceID, mode);
                return;
            }

            if (dp.view.Type == View.ViewType.Camera)
                DrawHighlightedFace_CameraDisplay(dp, srcFaceID, mode);
        }

        /// <summary>
        /// Draws one face's results directly. Eave courses and waste lines are drawn in both modes,
        /// and the other regions are added only in IWS mode. ULAY uses its own draw properties with
        /// alpha 196, and IWS uses alpha 64.
        /// </summary>
        private void DrawHighlightedFace_PlanDisplay(DisplayParams dp, SktID srcFaceID, HighlightModeEnum mode)
        {
            ComputedFaceData faceData;
            if (!_computedFaceData.TryGetValue(srcFaceID, out faceData))
                return;

            int fillAlpha = dp.engine.GetFillAlpha();
            RenderFillType fillType = RenderFillType.RFT_BOTH;
            DrawProps drawProps;
            int alpha;

            if (mode == HighlightModeEnum.ULAY)
            {
                drawProps = DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY_REGION_HIGHLIGHT_ULAY);
                alpha = 196;
            }
            else
            {
                drawProps = DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY_REGION_HIGHLIGHT);
                alpha = 64;
            }

            drawProps.SetProps(dp.engine);
            dp.engine.SetFillAlpha(alpha);

            foreach (KeyValuePair<long, ComputedFaceData.LineData> lineKVPair in faceData._computedLines)
            {
                ComputedFaceData.LineData lineData = lineKVPair.Value;

                if (lineData._eaveData != null)
                {
                    foreach (ComputedFaceData.CourseData cd in lineData._eaveData._courses)
                        dp.engine.Polygon(cd._clippedCourse, fillType);

                    if (lineData._eaveData._wasteLines != null)
                    {
                        dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                        dp.engine.SetLineWidth(1.25);
                        foreach (LineSeg line in lineData._eaveData._wasteLines)
                            dp.engine.Line(line);
                        dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                        dp.engine.SetLineWidth(1.0);
                    }
                }
                else if (mode == HighlightModeEnum.IWS)
                {
                    foreach (Polygon poly in lineData._clippedRegions)
                        dp.engine.Polygon(poly, fillType);
                }
            }

            drawProps = DrawProps.GetDrawProp(DrawingProps.DEFAULT);
            drawProps.SetProps(dp.engine);
            dp.engine.SetFillAlpha(fillAlpha);
        }

        /// <summary>
        /// Highlights one face through the cached per-face render lists. ULAY selects the eave-only
        /// list, and IWS the list of all line types; both are tagged with face IDs so srcFaceID can
        /// be passed to Render.
        /// </summary>
        private void DrawHighlightedFace_CameraDisplay(DisplayParams dp, SktID srcFaceID, HighlightModeEnum mode)
        {
            ComputedFaceData faceData;
            if (!_computedFaceData.TryGetValue(srcFaceID, out faceData))
                return;

            int fillAlpha = dp.engine.GetFillAlpha();
            RenderFillType fillType = RenderFillType.RFT_BOTH;
            DrawProps drawProps;
            int alpha;
            RenderList renderList = FaceRenderList;
            RoofUnderlayBuilder.Line.LineTypeEnum lineTypeFlags = RoofUnderlayBuilder.Line.LineTypeEnum.ALL;

            if (mode == HighlightModeEnum.ULAY)
            {
                drawProps = DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY_REGION_HIGHLIGHT_ULAY);
                alpha = 196;
                renderList = EaveRenderList;
                lineTypeFlags = RoofUnderlayBuilder.Line.LineTypeEnum.Eave;
            }
            else
            {
                drawProps = DrawProps.GetDrawProp(DrawingProps.ROOF_UNDERLAY_REGION_HIGHLIGHT);
                alpha = 64;
            }

            drawProps.SetProps(dp.engine);
            dp.engine.SetFillAlpha(alpha);

            // Each list is filled on first use after ClearRenderLists, with entries for every
            // face, not only srcFaceID.
            if (RenderListIsEmpty(renderList))
                FillRenderList(renderList, true, lineTypeFlags);

            renderList.Render((long)srcFaceID, dp.engine, dp.view.DisplayFlagsValue, fillType);

            drawProps = DrawProps.GetDrawProp(DrawingProps.DEFAULT);
            drawProps.SetProps(dp.engine);
            dp.engine.SetFillAlpha(fillAlpha);
        }

        /// <summary>
        /// Reads the tags in the order Write emits them. Returns null when the exists flag cannot
        /// be read or is false, or when the face count is zero; otherwise every array is sized by
        /// the count before it is filled.
        /// </summary>
        public static LoadCache Read(InStream stream)
        {
            bool exists = false;
            if (!stream.ReadBool(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EXISTS, ref exists) || !exists)
                return null;

            int faceCount = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_NUM_FACES, ref faceCount);
            if (faceCount == 0)
                return null;

            LoadCache loadCache = new LoadCache(faceCount);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_MAX_EAVE_INTERIOR_COVERAGE, ref loadCache._maxEaveInteriorCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FACE_ID, loadCache._srcFaceIDs);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_REGION_TYPES, loadCache._regionTypes);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVE_COVERAGE, loadCache._eaveCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_VALLEY_COVERAGE, loadCache._valleyCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_RAKE_COVERAGE, loadCache._rakeCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_COVERAGE, loadCache._flashCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_VERTICAL_COVERAGE, loadCache._flashVerticalCoverage);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_A, loadCache._rollWidthA);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_B, loadCache._rollWidthB);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_COURSE_LAP, loadCache._courseLap);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_SINGLE_ROLL, loadCache._eavesSingleRoll);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_COVER_EXACT, loadCache._eavesCoverExact);
            return loadCache;
        }

        /// <summary>
        /// Snapshots each computed face's parameters into parallel arrays in dictionary enumeration
        /// order. Geometry and results are not saved; they are rebuilt on load. Returns null when
        /// no face has been computed.
        /// </summary>
        public LoadCache CreateLoadCache()
        {
            int faceCount = _computedFaceData.Count;
            if (faceCount == 0)
                return null;

            LoadCache loadCache = new LoadCache(faceCount);
            loadCache._maxEaveInteriorCoverage = _builderOptions.MaxEaveInteriorCoverage;

            int i = 0;
            foreach (KeyValuePair<SktID, ComputedFaceData> kvPair in _computedFaceData)
            {
                ComputedFaceData faceData = kvPair.Value;
                loadCache._srcFaceIDs[i]            = faceData._srcFaceID;
                loadCache._regionTypes[i]           = (int)faceData._faceParams.RegionTypes;
                loadCache._eaveCoverage[i]          = faceData._faceParams.EaveCoverage;
                loadCache._valleyCoverage[i]        = faceData._itemParams.ValleyCoverage;
                loadCache._rakeCoverage[i]          = faceData._itemParams.RakeCoverage;
                loadCache._flashCoverage[i]         = faceData._itemParams.FlashCoverage;
                loadCache._flashVerticalCoverage[i] = faceData._itemParams.FlashVerticalCoverage;
                // Because ItemParams sorts its widths, A is stored as the smaller roll width and B
                // as the larger.
                loadCache._rollWidthA[i]            = faceData._itemParams._rollWidths[0];
                loadCache._rollWidthB[i]            = faceData._itemParams._rollWidths[1];
                loadCache._courseLap[i]             = faceData._itemParams.CourseLap;
                loadCache._eavesSingleRoll[i]       = faceData._faceParams.EavesSingleRoll ? 1 : 0;
                loadCache._eavesCoverExact[i]       = faceData._faceParams.EavesCoverExact ? 1 : 0;
                i++;
            }

            return loadCache;
        }

        /// <summary>
        /// Rebuilds an underlay from saved parameters: a builder with the saved maximum eave
        /// coverage attaches a new underlay to srcRWF, and each saved face is then re-applied.
        /// Ridge and hip coverage and the felt lap are not saved, so they come from the ItemParams
        /// constructor.
        /// </summary>
        public static void CreateRoofUnderlayUsingLoadCache(LoadCache loadCache, RoofWireFrame srcRWF)
        {
            if (loadCache == null || loadCache._faceCount == 0)
                return;

            // The builder attaches the new underlay to the roof wire frame
            new RoofUnderlayBuilder(new RoofUnderlayBuilder.UnderlayOptions(srcRWF.GetIsMetric()) { MaxEaveInteriorCoverage = loadCache._maxEaveInteriorCoverage }, srcRWF);
            // Read back from the wire frame, where the builder constructed above stores the
            // underlay.
            RoofUnderlay roofUnderlay = srcRWF._roofUnderlay;

            for (int i = 0; i < loadCache._faceCount; i++)
            {
                FaceParams faceParams = new FaceParams((RoofUnderlayBuilder.Line.LineTypeEnum)loadCache._regionTypes[i],
                                                       loadCache._eavesSingleRoll[i] != 0,
                                                       loadCache._eavesCoverExact[i] != 0,
                                                       loadCache._eaveCoverage[i]);

                // The constructor derives valley coverage from the roll widths; the saved values
                // assigned next replace it.
                ItemParams itemParams = new ItemParams(srcRWF.GetIsMetric(), loadCache._rollWidthA[i], loadCache._rollWidthB[i], loadCache._rakeCoverage[i]);
                itemParams.ValleyCoverage        = loadCache._valleyCoverage[i];
                itemParams.RakeCoverage          = loadCache._rakeCoverage[i];
                itemParams.FlashCoverage         = loadCache._flashCoverage[i];
                itemParams.FlashVerticalCoverage = loadCache._flashVerticalCoverage[i];
                itemParams.CourseLap             = loadCache._courseLap[i];

                // ApplyItemToFace needs the face's cached geometry, which the builder created;
                // faces whose IDs are unknown there are silently skipped.
                roofUnderlay.ApplyItemToFace(loadCache._srcFaceIDs[i], itemParams, faceParams);
            }
        }

        /// <summary>
        /// Writes nothing when there are no computed faces, so Read then finds no exists flag and
        /// returns null.
        /// </summary>
        public void Write(OutStream stream)
        {
            LoadCache loadCache = CreateLoadCache();
            if (loadCache == null || loadCache._faceCount == 0)
                return;

            int faceCount = loadCache._faceCount;
            stream.WriteBool(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EXISTS, true, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_NUM_FACES, faceCount, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_MAX_EAVE_INTERIOR_COVERAGE, loadCache._maxEaveInteriorCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FACE_ID, loadCache._srcFaceIDs, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_REGION_TYPES, loadCache._regionTypes, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVE_COVERAGE, loadCache._eaveCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_VALLEY_COVERAGE, loadCache._valleyCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_RAKE_COVERAGE, loadCache._rakeCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_COVERAGE, loadCache._flashCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_VERTICAL_COVERAGE, loadCache._flashVerticalCoverage, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_A, loadCache._rollWidthA, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_B, loadCache._rollWidthB, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_COURSE_LAP, loadCache._courseLap, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_SINGLE_ROLL, loadCache._eavesSingleRoll, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_COVER_EXACT, loadCache._eavesCoverExact, false);
        }

        /// <summary>
        /// Remaps face IDs in both dictionaries, rewriting each stored _srcFaceID and re-keying by
        /// the new ID. Render lists are dropped because their tags hold the old IDs. Dictionary.Add
        /// throws if two old IDs map to the same new one.
        /// </summary>
        public void FixupIDs(Fixup<SktID> fixup)
        {
            ClearRenderLists();

            // The computed data is remapped only inside this block, so it is left as is when the
            // geometry cache is empty.
            int count = _precomputedFaceInfo.Count;
            if (count > 0)
            {
                Dictionary<SktID, PrecomputedFaceInfo> fixedFaceInfo = new Dictionary<SktID, PrecomputedFaceInfo>(count);
                foreach (KeyValuePair<SktID, PrecomputedFaceInfo> kvPair in _precomputedFaceInfo)
                {
                    SktID id = kvPair.Value._srcFaceID;
                    fixup.FixupID(ref id);
                    kvPair.Value._srcFaceID = id;
                    fixedFaceInfo.Add(id, kvPair.Value);
                }
                _precomputedFaceInfo = fixedFaceInfo;

                // Sized from the geometry count; only the initial capacity, so any number of
                // computed entries is accepted.
                Dictionary<SktID, ComputedFaceData> fixedFaceData = new Dictionary<SktID, ComputedFaceData>(count);
                foreach (KeyValuePair<SktID, ComputedFaceData> kvPair in _computedFaceData)
                {
                    SktID id = kvPair.Value._srcFaceID;
                    fixup.FixupID(ref id);
                    kvPair.Value._srcFaceID = id;
                    fixedFaceData.Add(id, kvPair.Value);
                }
                _computedFaceData = fixedFaceData;
            }
        }
    }
}
