/*
 * Computes the framing pieces of a deck railing (posts, balusters, caps, shoes and rails) from the
 * geometry of a group of walls, and turns them into take-off materials and a labour line. Callers
 * queue walls with AddWall or AddWalls and then call Execute. For each wall, Execute resolves the
 * selected products, loads their materials into per-wall fields and runs FrameRailFunc.
 * FrameRailFunc builds candidate line segments in the wall's elevation frame, and GenerateStick
 * clips them against the wall and its openings before storing accepted pieces in world
 * coordinates. ProduceTakeOffItems then cuts the accumulated lists into materials, and
 * GenerateItems pushes them into the estimate.
 */
using System;

using System.Collections.Generic;


using Sketch.CoreInterface;

using Sketch.CoreEnumerations;

using Sketch.Interface;

using Sketch.Interface.Extras;

using Sketch.Sys;

using Sketch.Utils;

using RC = Sketch.Data.Res.RC;



namespace Sketch.Busi

{
    /// <summary>

    /// Calculates the quantities necessary for framing a deck railing using multiple walls,

    /// where a railing is defined as a group of walls.

    /// The framing consists of posts, balusters, caps, shoes and rails per wall.

    /// </summary>

    [Serializable]

    public class FrameRail : FrameBase, IDeckRailFramer

    {

        #region Fields



        /// <summary>
        /// Post pieces whose clipped length in world coordinates is at or below this value are
        /// dropped in GenerateStick. The test is &lt;=, so a piece exactly 127.0 long is rejected.
        /// </summary>
        public const double MIN_POST_LENGTH = 127.0; // mm, much smaller doesn't make sense



        /// <summary>
        /// Walls queued for the next Execute. Execute clears this list only when it runs to the
        /// end, so walls must be queued again before each full run.
        /// </summary>
        readonly RailingWalls _walls = new RailingWalls();

        /// <summary>
        /// The wall currently being framed. Every Calculate and Add helper reads it, so Execute
        /// sets it before calling FrameRailFunc. ProduceLabor reassigns it while looping over the
        /// walls.
        /// </summary>
        private RailingWall _pWall;

        // for a region sensitive rule we just want to know the wall's parent (region) ID

        private List<END_TYPE> _ends;

        /// <summary>
        /// Bounding cube of the current wall, with its bottom moved to the level's floor elevation
        /// in Execute.
        /// </summary>
        private BoundingCube _wallBC;



        /// <summary>
        /// The five piece lists accumulate across all walls of one Execute and are emptied at its
        /// start. Each item carries its wall's ID in ObjectID, which is what WithoutWalls filters
        /// on.
        /// </summary>
        private readonly FramingItems _balusters = new FramingItems();

        private readonly FramingItems _caps = new FramingItems();

        private readonly FramingItems _shoes = new FramingItems();

        private readonly FramingItems _rails = new FramingItems();

        /// <summary>
        /// Posts are also read while balusters and later posts are generated, to reject pieces that
        /// overlap a post. For that reason FrameRailFunc generates posts before everything else.
        /// </summary>
        private readonly FramingItems _posts = new FramingItems();



        /// <summary>
        /// Compared with each wall's Room0 in ProduceLabor to decide whether that wall's length
        /// counts toward labour. It holds the default SktID when the first constructor is used.
        /// </summary>
        private SktID _parentID;



        // Products Selected

        private string _balType;

        private string _capType;

        private string _shoeType;

        private string _railType;

        private string _postType;



        /// <summary>
        /// Material items loaded per wall from the product names. Any of them may be null. A helper
        /// that needs a missing item adds nothing, so a single null can suppress a whole kind of
        /// piece on that wall.
        /// </summary>
        private SKDDItem _shoePlateItem;

        private SKDDItem _railCapItem;

        private SKDDItem _handrailItem;

        private SKDDItem _balustersItem;

        private SKDDItem _postItem; // this is the material taken from the selected post type



        // walls whose part is set to the none option, by wall ID
        private readonly HashSet<SktID> _noBalusterWalls = new HashSet<SktID>();
        /// <summary>
        /// A wall in one of these sets keeps its generated pieces, and the getters still return
        /// them. WithoutWalls leaves those pieces out of the take-off, and HasAnyPart reads the
        /// sets to decide on labour.
        /// </summary>
        private readonly HashSet<SktID> _noCapWalls = new HashSet<SktID>();
        private readonly HashSet<SktID> _noShoeWalls = new HashSet<SktID>();
        private readonly HashSet<SktID> _noRailWalls = new HashSet<SktID>();
        private readonly HashSet<SktID> _noPostWalls = new HashSet<SktID>();



        #endregion



        /// <summary>
        /// With no parent region, ProduceLabor's Room0 test matches only walls whose Room0 equals
        /// the default SktID.
        /// </summary>
        public FrameRail(IHost host, bool isMetric) : base(host, isMetric)

        {

            _pWall = null;

            _parentID = default(SktID);

            _ends = new List<END_TYPE>(2) { END_TYPE.OUTSIDE_CORNER, END_TYPE.OUTSIDE_CORNER };

        }



        /// <summary>
        /// Stores the region ID that ProduceLabor compares against each wall's Room0.
        /// </summary>
        public FrameRail(SktID parentID, IHost host, bool isMetric) : base(host, isMetric)

        {

            _pWall = null;

            _parentID = parentID;

            _ends = new List<END_TYPE>(2) { END_TYPE.OUTSIDE_CORNER, END_TYPE.OUTSIDE_CORNER };

        }



        /// <summary>
        /// Returns false when the level is null, the wall queue is empty or no price list is
        /// available. Otherwise it returns true, even if the loop stopped early on an inconsistent
        /// wall.
        /// </summary>
        public override bool Execute(Level pLevel, bool generateItems)

        {

            // This return happens before any clearing, so the results of the previous run stay in
            // place.
            if (pLevel == null) return false;

            _pLevel = pLevel;



            // clear all the arrays holding the framing items

            _balusters.Clear();

            _caps.Clear();

            _rails.Clear();

            _posts.Clear();

            _shoes.Clear();
            _noBalusterWalls.Clear();
            _noCapWalls.Clear();
            _noShoeWalls.Clear();
            _noRailWalls.Clear();
            _noPostWalls.Clear();

            // _materials is emptied here as well, so a run that exits with false leaves no stale
            // materials behind.
            _materials.Clear();



            // Clone the document

            Document pDoc = _pLevel.Document.CloneKeepIDs<Document>();

            // Rebinds _pLevel to the level with the same ID in the cloned document. The floor
            // elevation used below is therefore read from the clone.
            _pLevel = pDoc.GetByID<Level>(_pLevel.ID);



            // Exit if no walls in this railing

            if (_walls.Count == 0) return false;



            // Get our handle to the price list

            IPriceList pPriceList = _iHost.GetIPriceList(false);

            // The default-product lists below come from this price list, so without it no wall can
            // be resolved.
            if (pPriceList == null) return false;



            // Default product lists are fetched lazily, at most once per Execute, and are shared
            // by every wall that selects the none option.
            SKDDItems iBalDD = null, iCapDD = null, iShoeDD = null, iRailDD = null, iPostDD = null;



            for (int i = 0; i < _walls.Count; i++)

            {

                _pWall = _walls[i];

                // Arced walls get no framing pieces from this loop.
                if (_pWall.IsArcedWall) continue;



                // A railing wall is inconsistent when either side, k = 0 or 1, has a valid room ID
                // that does not resolve to a room. The break stops this wall and all later ones,
                // but ProduceTakeOffItems still runs over the pieces already built.
                bool isInconsist = false;

                for (int k = 0; k < 2; k++)

                {

                    if (_pWall.IsA(TypeID.RailingWall) && _pWall.GetRoomID(k).IsValid() && _pWall.GetRoom(k) == null)

                    {

                        isInconsist = true;

                        break;

                    }

                }



                if (isInconsist) break;



                // The drawing cache is cleared only for walls that pass the consistency check.
                _pWall.ClearFramingDrawingCache();



                // A wall missing from top to bottom contributes no pieces. ProduceLabor skips it
                // with the same test.
                if (_pWall.IsMissing() && _pWall.IsMissingTopToBottom()) continue;



                // get the wallpolys and walls region

                _wallBC = _pWall.GetBoundingCube();

                double dFloorElev = _pLevel.FloorElev;



                // Products Selected

                _balType = _pWall.BalusterType;

                _capType = _pWall.RailingCap;

                _shoeType = _pWall.RailingShoe;

                _railType = _pWall.HandRailingType;

                _postType = _pWall.RailingPostType;



                // Need to check for "none option" this is for when we don't want to add one piece different overall look.

                if (_balType == "NONE_OPTION")

                {

                    // get base baluster type and set to this

                    if (iBalDD == null) iBalDD = pPriceList.GetTaggedPLItemList("SKDDDRB", ProfileCode, Translator);

                    // The none option is replaced by a real product so that pieces can still be
                    // sized. The second list entry is taken when the list has more than one,
                    // otherwise the first; a three-entry list gives index 1. The wall is recorded
                    // so its balusters are left out of the take-off.
                    _balType = iBalDD.Count > 1 ? iBalDD[1].PersistName : iBalDD[0].PersistName;

                    _noBalusterWalls.Add(_pWall.ID);

                }



                // Caps, shoes, rails and posts use the same substitution, each with its own tagged
                // list and its own exclusion set.
                if (_capType == "NONE_OPTION")

                {

                    // get base cap type and set to this

                    if (iCapDD == null) iCapDD = pPriceList.GetTaggedPLItemList("SKDDDRC", ProfileCode, Translator);

                    _capType = iCapDD.Count > 1 ? iCapDD[1].PersistName : iCapDD[0].PersistName;

                    _noCapWalls.Add(_pWall.ID);

                }



                if (_shoeType == "NONE_OPTION")

                {

                    // get base shoe type and set to this

                    if (iShoeDD == null) iShoeDD = pPriceList.GetTaggedPLItemList("SKDDDSP", ProfileCode, Translator);

                    _shoeType = iShoeDD.Count > 1 ? iShoeDD[1].PersistName : iShoeDD[0].PersistName;

                    _noShoeWalls.Add(_pWall.ID);

                }



                if (_railType == "NONE_OPTION")

                {

                    // get base rail type and set to this

                    if (iRailDD == null) iRailDD = pPriceList.GetTaggedPLItemList("SKDDDH", ProfileCode, Translator);

                    _railType = iRailDD.Count > 1 ? iRailDD[1].PersistName : iRailDD[0].PersistName;

                    _noRailWalls.Add(_pWall.ID);

                }



                if (_postType == "NONE_OPTION")

                {

                    // get base post type and set to this

                    if (iPostDD == null) iPostDD = pPriceList.GetTaggedPLItemList("SKDDDRP", ProfileCode, Translator);

                    _postType = iPostDD.Count > 1 ? iPostDD[1].PersistName : iPostDD[0].PersistName;

                    _noPostWalls.Add(_pWall.ID);

                }



                SktID wallID = _pWall.ID;

                string wallName = _pWall.Name;

                // Each material is loaded by its tag and persist name, together with the wall's ID
                // and name. A null result disables the matching pieces in the helpers.
                _shoePlateItem = _iHost.LoadDDItemFromPersistName("SKDDDSP", _shoeType, (long)wallID, wallName);

                _railCapItem = _iHost.LoadDDItemFromPersistName("SKDDDRC", _capType, (long)wallID, wallName);

                _handrailItem = _iHost.LoadDDItemFromPersistName("SKDDDH", _railType, (long)wallID, wallName);

                _balustersItem = _iHost.LoadDDItemFromPersistName("SKDDDRB", _balType, (long)wallID, wallName);

                _postItem = _iHost.LoadDDItemFromPersistName("SKDDDRP", _postType, (long)wallID, wallName);



                // set the bottom of the bounding cube to the floor elevation

                _wallBC = new BoundingCube(_wallBC.Lo.SetZ(dFloorElev), _wallBC.Hi);

                // FrameRailFunc relies on _pWall and the five material items that were just loaded
                // for this wall.
                FrameRailFunc();

            }



            // Runs once, after the loop, over the pieces of every wall that was processed.
            ProduceTakeOffItems();

            // Cleared only on this path. The early false returns above leave the queue as it was.
            _walls.Clear();



            return true;

        }



        /// <summary>
        /// Adds the materials built by the last Execute to the estimate under the given group ID,
        /// so it must be called after Execute.
        /// </summary>
        public void GenerateItems(int grpID)

        {

            AddItemsToEstimate(AlgorithmType.DeckRailingFraming, grpID);

        }



        /// <summary>
        /// Builds candidate segments for each kind of piece in the wall's elevation frame, then
        /// hands them to GenerateStick. GenerateStick clips the candidates to the wall and its
        /// openings and maps kept pieces back to world coordinates with tFL. Posts are generated
        /// first because baluster and post overlap checks read _posts.
        /// </summary>
        private void FrameRailFunc()

        {

            var possibleSticks = new LineSegs(); // our "possible balusters"

            var possibleCaps = new LineSegs(); // our possible Caps

            var possibleShoes = new LineSegs(); // possible wall bottom plates aka shoes

            var possibleRails = new LineSegs(); // possible rails for placement above "balusters"

            var possiblePosts = new LineSegs();

            var tLF = new Transform();

            var tFL = new Transform();

            // The opening polygons are taken in world coordinates. Every helper that uses them
            // transforms their center polygons with tLF first.
            var pOpenings = new WallOpenings(_pWall.GetWallOpenings());

            // The helpers treat the transformed frame as X along the wall and Y as height. Shoes
            // sit above Lo.Y, rails hang below Hi.Y, and sticks run between the two.
            _pWall.GetElevationTransforms(tLF, tFL, 0);



            // The candidate lists are declared outside the polygon loop. Candidates from earlier
            // surface polygons are therefore clipped again against each later polygon.
            if (_pWall.IsArcedWall)

            {

                var polys = _pWall.GetSurfacePolys(0);

                foreach (var surfP in polys)

                {

                    surfP.Transform(tLF);



                    CalculatePosts(surfP, possiblePosts, pOpenings, tLF);



                    // Calculate possible balusters

                    CalcluatePossibleSticks(surfP, possibleSticks, _pWall.BalusterSpacing);



                    // Calculate possible caps

                    CalculateCaps(surfP, possibleCaps);



                    // Calculate possible shoes

                    CalculateShoes(surfP, possibleShoes);



                    CalculateRails(surfP, possibleRails);



                    GenerateStick(surfP, possiblePosts, pOpenings, tLF, tFL, RAILING_PART.NEWEL_POST);

                    GenerateStick(surfP, possibleSticks, pOpenings, tLF, tFL, RAILING_PART.BALUSTER);

                    GenerateStick(surfP, possibleCaps, pOpenings, tLF, tFL, RAILING_PART.CAP);

                    GenerateStick(surfP, possibleShoes, pOpenings, tLF, tFL, RAILING_PART.SHOE);

                    GenerateStick(surfP, possibleRails, pOpenings, tLF, tFL, RAILING_PART.RAIL);

                }

            }

            else

            {

                // A straight wall is framed from its single surface polygon, index 0.
                var pWallPoly = _pWall.GetSurfacePoly(0);

                pWallPoly.Transform(tLF);



                CalculatePosts(pWallPoly, possiblePosts, pOpenings, tLF);



                // Calculate possible balusters

                CalcluatePossibleSticks(pWallPoly, possibleSticks, _pWall.BalusterSpacing);



                // Calculate possible caps

                CalculateCaps(pWallPoly, possibleCaps);



                // Calculate possible shoes

                CalculateShoes(pWallPoly, possibleShoes);



                CalculateRails(pWallPoly, possibleRails);



                // Generate Items

                GenerateStick(pWallPoly, possiblePosts, pOpenings, tLF, tFL, RAILING_PART.NEWEL_POST);

                GenerateStick(pWallPoly, possibleSticks, pOpenings, tLF, tFL, RAILING_PART.BALUSTER);

                GenerateStick(pWallPoly, possibleCaps, pOpenings, tLF, tFL, RAILING_PART.CAP);

                GenerateStick(pWallPoly, possibleShoes, pOpenings, tLF, tFL, RAILING_PART.SHOE);

                GenerateStick(pWallPoly, possibleRails, pOpenings, tLF, tFL, RAILING_PART.RAIL);

            }

        }// FrameRailFunc()



        /// <summary>
        /// Places vertical candidates from Lo.Y to Hi.Y at Z = Hi.Z. The first one is at Lo.X +
        /// spacing, not at Lo.X. With length 1000, spacing 150 and Lo.X 0, times = 6 + 1 = 7 and X
        /// = 150, 300, … 1050, so the last lies past Hi.X. A spacing of zero produces no
        /// candidates.
        /// </summary>
        private void CalcluatePossibleSticks(Polygon pWallPoly, LineSegs pPossibleBalusters, double spacing)

        {

            // Easier to loop on cube -- our walls are parallel-planed

            var wallBC = pWallPoly.GetBoundingCube();

            var wallLength = wallBC.DeltaX;

            double basePoint = wallBC.Lo.X;



            int times = 0;

            if (spacing != 0)

                times = (int)(wallLength / spacing) + 1;



            for (int i = 0; i < times; i++)

            {

                basePoint += spacing;

                var pt1 = new PointD(basePoint, wallBC.Lo.Y, wallBC.Hi.Z);

                var pt2 = new PointD(basePoint, wallBC.Hi.Y, wallBC.Hi.Z);

                var pPossibleBalusterLineSeg = new LineSeg(pt1, pt2);

                pPossibleBalusters.Add(pPossibleBalusterLineSeg);

            }

        }



        /// <summary>
        /// For each candidate, the method collects its intersection points with the wall and
        /// openings and sorts them along the candidate. Each neighbouring pair forms one piece, and
        /// the piece's midpoint decides whether it lies inside the wall, so a stick crossing an
        /// opening can give separate pieces. Inside the switch, continue moves to the next piece,
        /// while break only leaves the switch.
        /// </summary>
        private void GenerateStick(Polygon pWallPoly, LineSegs pPossibleSticks, WallOpenings pOpenings,

            Transform trans, Transform revtrans, RAILING_PART part)

        {

            int intSize = pPossibleSticks.Count;



            // Loop through all possible sticks

            for (int indx = 0; indx < intSize; indx++)

            {

                var pIntersectLocations = new GeomD();

                var pCurrentStick = pPossibleSticks[indx];

                if (GetIntersectPoints(pWallPoly, pCurrentStick, pIntersectLocations, pOpenings, trans, revtrans))

                {

                    // After sorting, the pieces taken by GetSide follow the stick in order.
                    SortIntersectionPointsByT(pCurrentStick, pIntersectLocations);

                    int iNumPoints = pIntersectLocations.Count;



                    // n intersection points give n − 1 pieces, so fewer than two points give none.
                    for (int i = 0; i < iNumPoints - 1; i++)

                    {

                        // Get the segment of the stick that is inside the wall for testing purposes

                        var pInWallTestLine = pIntersectLocations.GetSide(i);

                        var pInWallMid = pInWallTestLine.GetMidPoint();



                        switch (part)

                        {

                            case RAILING_PART.BALUSTER:

                                {

                                    if (!IsPtInsidePoly(pWallPoly, pOpenings, pInWallMid, trans, false))

                                    {

                                        // if the point is not inside of the walls then just continue

                                        continue;

                                    }



                                    var testBaluster = new FramingItem();



                                    // Balusters need the shoe material because their bottom end is
                                    // raised above the shoe. With no shoe item, no balusters are
                                    // added even if a baluster material exists.
                                    if (_shoePlateItem == null) continue;

                                    testBaluster.Material = _shoePlateItem;

                                    double dDepth = testBaluster.GetActualDepth();

                                    var ptTemp = pInWallTestLine.P0;

                                    // P0 is raised by the shoe depth plus RailingShoeHeight. With
                                    // P0.Y = 0, depth 38 and shoe height 50, the baluster starts
                                    // at Y = 88.
                                    double dHeight = ptTemp.Y + dDepth + _pWall.RailingShoeHeight;

                                    ptTemp = new PointD(ptTemp.X, dHeight, ptTemp.Z);

                                    pInWallTestLine = new LineSeg(ptTemp, pInWallTestLine.P1);

                                    pInWallTestLine = pInWallTestLine.Transform(revtrans);



                                    // if overlaping post do not add.

                                    if (OverlapsOtherItem(_posts, pInWallTestLine))

                                    {

                                        continue;

                                    }



                                    // AddBaluster also drops a piece that repeats a baluster
                                    // already stored.
                                    AddBaluster(pInWallTestLine);

                                    break;

                                }

                            case RAILING_PART.CAP:

                                {

                                    if (!IsPtInsidePoly(pWallPoly, pOpenings, pInWallMid, trans, false))

                                    {

                                        // if the point is not inside of the wall then just continue

                                        continue;

                                    }



                                    // The cap is mapped to world coordinates before it is
                                    // lengthened, so the extension is in world units.
                                    pInWallTestLine = pInWallTestLine.Transform(revtrans);





                                    var testCap = new FramingItem { ObjectID = _pWall.ID };

                                    if (_railCapItem == null) continue;

                                    testCap.Material = _railCapItem;

                                    // The cap grows by half its material width at each end. With
                                    // width 140, a 1000 line becomes 1140.
                                    pInWallTestLine = pInWallTestLine.Extend(testCap.GetActualWidth() / 2,

                                        LineSeg.ExtendDirection.Both);

                                    AddCap(pInWallTestLine);

                                    break;

                                }

                            case RAILING_PART.SHOE:

                                {

                                    if (!IsPtInsidePoly(pWallPoly, pOpenings, pInWallMid, trans, false))

                                    {

                                        // if the point is not inside of the walls then just continue

                                        continue;

                                    }



                                    pInWallTestLine = pInWallTestLine.Transform(revtrans);



                                    AddShoe(pInWallTestLine);

                                    break;

                                }

                            case RAILING_PART.NEWEL_POST:

                                {

                                    // A post piece is skipped when its midpoint lies outside the
                                    // wall, or when it sits at the wall end that an opening
                                    // touches.
                                    if (!IsPtInsidePoly(pWallPoly, pOpenings, pInWallMid, trans, false) ||

                                        IsPtAtEndOfWallWithOpening(pWallPoly, pOpenings, pInWallMid, trans))

                                    {

                                        // if the point is not inside of the walls then just continue

                                        continue;

                                    }



                                    // Both the overlap test and the minimum length below are
                                    // measured on the world-coordinate segment.
                                    pInWallTestLine = pInWallTestLine.Transform(revtrans);



                                    // if overlaping post do not add.

                                    if (OverlapsOtherItem(_posts, pInWallTestLine) ||

                                        pInWallTestLine.GetLength() <= MIN_POST_LENGTH)

                                    {

                                        continue;

                                    }



                                    AddPost(pInWallTestLine);

                                    break;

                                }

                            case RAILING_PART.RAIL:

                                {

                                    // Rails are only tested for being inside the wall. No overlap
                                    // check applies to them.
                                    if (IsPtInsidePoly(pWallPoly, pOpenings, pInWallMid, trans, false))

                                    {

                                        pInWallTestLine = pInWallTestLine.Transform(revtrans);

                                        AddRail(pInWallTestLine);

                                    }

                                    break;

                                }

                        } // switch( part )

                    } // for( int i = 0; i < iNumPoints - 1; ++i )

                }

            } //for( int indx = 0; indx < intSize; indx++ )

        }



        /// <summary>
        /// Takes the longer edge from P0 as the base line along the wall, and the shorter edge from
        /// P0 as the end edge. It returns true only when the midpoint's snapped parameter on the
        /// base line passes EQ0_1 and some side of an opening lies on that end edge. It returns
        /// false when there are no openings.
        /// </summary>
        private static bool IsPtAtEndOfWallWithOpening(Polygon wallPoly, WallOpenings pOpenings, PointD midPt,

            Transform trans)

        {

            if (wallPoly == null || pOpenings == null || pOpenings.Count == 0) return false;

            LineSeg wallBaseLine, wallOppLine;

            var p0 = wallPoly.P0;

            var p1 = wallPoly.P1;

            var p3 = wallPoly.P3;

            // Comparing the two edges from P0 picks the wall's length direction without relying on
            // the polygon's vertex order.
            if (p0.Distance2D(p1) > p0.Distance2D(p3))

            {

                wallBaseLine = new LineSeg(p0, p1);

                wallOppLine = new LineSeg(p0, p3);

            }

            else

            {

                wallBaseLine = new LineSeg(p0, p3);

                wallOppLine = new LineSeg(p0, p1);

            }



            if (!wallBaseLine.SnapTXY(midPt).EQ0_1())

            {

                return false;

            }



            for (int i = 0, count = pOpenings.Count; i < count; i++)

            {

                var opPoly = pOpenings[i].GetCenterPoly();

                // The opening polygon is moved into the same elevation frame as the wall polygon
                // before its sides are compared.
                opPoly.Transform(trans);

                for (int j = 0; j < opPoly.Count; j++)

                {

                    if (opPoly.GetSide(j).IsSegOnSegXY(wallOppLine)) return true;

                }

            }



            return false;

        }



        /// <summary>
        /// Each existing item gets a radius equal to half of the larger of its depth and width. An
        /// overlap is found when the check line's P0 is within that XY distance of the item's P0,
        /// or its P1 of the item's P1. For an 89 × 89 post the radius is 44.5, so a P0 lying 30
        /// away overlaps. Z is ignored.
        /// </summary>
        private static bool OverlapsOtherItem(FramingItems items, LineSeg pCheckLine)

        {

            var ptP0 = pCheckLine.P0;

            var ptP1 = pCheckLine.P1;



            int count = items.Count;

            for (int j = 0; j < count; j++)

            {

                FramingItem pPost = items[j];



                double dDepth = pPost.GetActualDepth() / 2.0;

                double dWidth = pPost.GetActualWidth() / 2.0;



                double dCheck = dDepth > dWidth ? dDepth : dWidth;



                var ptTestP0 = pPost.CenterLine.P0;

                var ptTestP1 = pPost.CenterLine.P1;



                // DoubleGT checks by tolerance

                if (SktMath.DoubleGT(dCheck, ptTestP0.Distance2D(ptP0)))

                {

                    return true;

                }

                else if (SktMath.DoubleGT(dCheck, ptTestP1.Distance2D(ptP1)))

                {

                    return true;

                }

            }



            return false;

        }



        /// <summary>
        /// Collects post candidates at both vertical edges of the wall's bounding box, inline at
        /// RailingPostSpacing, and at both sides of every opening. Candidates that coincide are
        /// later removed by the overlap test in GenerateStick.
        /// </summary>
        void CalculatePosts(Polygon pWallPoly, LineSegs pPossiblePosts, WallOpenings pOpenings, Transform trans)

        {

            // Calculate post corners

            PostBuilder(pWallPoly, pPossiblePosts);



            // Inline posts

            CalcluatePossibleSticks(pWallPoly, pPossiblePosts, _pWall.RailingPostSpacing);



            int iSize = pOpenings.Count;

            for (int indx = 0; indx < iSize; indx++)

            {

                var pOpeningPoly = pOpenings[indx].GetCenterPoly();

                pOpeningPoly.Transform(trans);

                PostBuilder(pOpeningPoly, pPossiblePosts);

            }

        }



        /// <summary>

        /// This is a continuous material because a rail is maximum height of posts

        /// </summary>

        void CalculateRails(Polygon pWallPoly, LineSegs pPossibleRails)

        {

            // Both the cap and the handrail materials are needed, because the rail hangs below the
            // cap. If either is missing, no rail candidate is made.
            if (_railCapItem == null || _handrailItem == null) return;



            var rail = new FramingItem { ObjectID = _pWall.ID, Material = _railCapItem };

            double dCapHeight = rail.GetActualDepth();

            rail.Material = _handrailItem;

            double dRailHeight = rail.GetActualDepth();

            // The rail line lies at Hi.Y − (cap depth + rail depth / 2). With Hi.Y 1070, cap 38
            // and rail 89, the line is at 1070 − 38 − 44.5 = 987.5. It spans the full width at Z =
            // 0.
            double dHalfOffset = dCapHeight + dRailHeight / 2.0;



            var wallBC = pWallPoly.GetBoundingCube();

            var ptP0 = new PointD(wallBC.Lo.X, wallBC.Hi.Y - dHalfOffset, 0);

            var ptP1 = new PointD(wallBC.Hi.X, wallBC.Hi.Y - dHalfOffset, 0);



            var pDecRail = new LineSeg(ptP0, ptP1);

            pPossibleRails.Add(pDecRail);

        }



        /// <summary>
        /// Adds the left and right vertical edges of the polygon's bounding box in XY as post
        /// candidates.
        /// </summary>
        private static void PostBuilder(Polygon pPoly, LineSegs pPossiblePosts)

        {

            var wallBC = pPoly.GetBoundingCube();



            // Left Line Seg of Frame

            var pLeftLine = new LineSeg(wallBC.BottomLeftXY, wallBC.TopLeftXY);

            pPossiblePosts.Add(pLeftLine);



            // Right Line Seg of Frame

            pLeftLine = new LineSeg(wallBC.BottomRightXY, wallBC.TopRightXY);

            pPossiblePosts.Add(pLeftLine);

        }



        /// <summary>
        /// The single cap candidate is the top edge of the bounding box.
        /// </summary>
        private static void CalculateCaps(Polygon pWallPoly, LineSegs pPossibleCaps)

        {

            var wallBC = pWallPoly.GetBoundingCube();

            var pTopLine = new LineSeg(wallBC.TopLeftXY, wallBC.TopRightXY);

            pPossibleCaps.Add(pTopLine);

        }



        void CalculateShoes(Polygon pWallPoly, LineSegs pPossibleShoes)

        {

            if (_shoePlateItem == null) return;



            var testShoeBC = new FramingItem { ObjectID = _pWall.ID, Material = _shoePlateItem };

            // The shoe line sits at Lo.Y + shoe depth + RailingShoeHeight. With Lo.Y 0, depth 38
            // and height 50 it is at Y = 88, the same height where balusters start.
            var dHeight = testShoeBC.GetActualDepth() + _pWall.RailingShoeHeight;

            var wallBC = pWallPoly.GetBoundingCube();

            var ptP0 = new PointD(wallBC.Lo.X, wallBC.Lo.Y + dHeight, 0);

            var ptP1 = new PointD(wallBC.Hi.X, wallBC.Lo.Y + dHeight, 0);



            var pShoeLine = new LineSeg(ptP0, ptP1);

            pPossibleShoes.Add(pShoeLine);

        }



        /// <summary>
        /// Stores a cap piece for the current wall, or nothing when no cap material was loaded.
        /// </summary>
        void AddCap(LineSeg pStick)

        {

            if (_railCapItem == null) return;



            var pNewCap = new FramingItem();

            pNewCap.ObjectID = _pWall.ID;

            pNewCap.Material = (_railCapItem);

            pNewCap.CenterLine = pStick;

            _caps.Add(pNewCap);

        }



        /// <summary>
        /// Stores a shoe piece for the current wall, or nothing when no shoe material was loaded.
        /// </summary>
        void AddShoe(LineSeg pStick)

        {

            if (_shoePlateItem == null) return;



            var pNewShoe = new FramingItem();

            pNewShoe.ObjectID = _pWall.ID;

            pNewShoe.Material = (_shoePlateItem);

            pNewShoe.CenterLine = pStick;

            _shoes.Add(pNewShoe);

        }



        void AddRail(LineSeg pStick)

        {

            // Needs both the baluster and handrail materials because the offset combines them.
            if (_balustersItem == null || _handrailItem == null) return;



            var pRail = new FramingItem();

            pRail.ObjectID = _pWall.ID;

            pRail.Material = (_balustersItem);

            double dHalfBalWidth = pRail.GetActualWidth();

            pRail.Material = (_handrailItem);

            // The offset is (handrail depth + baluster width) / 2. With depth 89 and width 38 it
            // is 63.5, so a 2000 line is shortened at both ends to 1873 and moved 63.5 along the
            // wall normal.
            double dOffset = (pRail.GetActualDepth() + dHalfBalWidth) / 2.0;



            var ptNormal = _pWall.GetNormal() * dOffset;

            var pNewCenterLine = pStick.Extend(-dOffset, LineSeg.ExtendDirection.Both);

            pNewCenterLine = pNewCenterLine.Translate(ptNormal);

            pRail.CenterLine = pNewCenterLine;

            _rails.Add(pRail);

        }



        /// <summary>
        /// Stores a post piece for the current wall, or nothing when no post material was loaded.
        /// </summary>
        void AddPost(LineSeg pStick)

        {

            if (_postItem == null) return;



            var pPost = new FramingItem();

            pPost.ObjectID = _pWall.ID;

            pPost.Material = (_postItem);

            pPost.CenterLine = pStick;

            _posts.Add(pPost);

        }



        /// <summary>
        /// Skips a baluster when an existing one starts within the baluster depth in XY and their Z
        /// ranges overlap, with touching ranges counted. For example, a new piece spanning Z 0–900
        /// at the same spot as one spanning 850–1000 is not added.
        /// </summary>
        private void AddBaluster(LineSeg pStick)

        {

            if (_balustersItem == null) return;



            var pBaluster = new FramingItem();

            pBaluster.ObjectID = _pWall.ID;

            pBaluster.Material = (_balustersItem);

            double dWidth = pBaluster.GetActualDepth();

            var ptP0 = pStick.P0;

            var ptP1 = pStick.P1;

            double dMinZ = Math.Min(ptP0.Z, ptP1.Z);

            double dMaxZ = Math.Max(ptP0.Z, ptP1.Z);



            int count = _balusters.Count;

            for (int j = 0; j < count; j++)

            {

                FramingItem pTestBaluster = _balusters[j];

                var ptP0Test = pTestBaluster.CenterLine.P0;

                var ptP1Test = pTestBaluster.CenterLine.P1;

                double dTestMinZ = Math.Min(ptP0Test.Z, ptP1Test.Z);

                double dTestMaxZ = Math.Max(ptP0Test.Z, ptP1Test.Z);



                if (ptP0.IsEqualByDistanceXY(ptP0Test, dWidth))

                {

                    // starts at about the same location

                    // test for the zs

                    if ((dMinZ.LE(dTestMinZ) && dMaxZ.GE(dTestMinZ)) || (dTestMinZ.LE(dMinZ) && dTestMaxZ.GE(dMinZ)))

                    {

                        // this baluster already exists, so we do not wish to add it again.

                        return;

                    }

                }

            }



            pBaluster.CenterLine = pStick;

            _balusters.Add(pBaluster);

        }



        /// <summary>
        /// Parts from walls whose product is set to the none option are left out of the take-off.
        /// Labour is added only when at least one part is enabled on some wall.
        /// </summary>
        private void ProduceTakeOffItems()

        {

            // Cleared again, so the take-off never mixes with materials added before this call.
            _materials.Clear();

            ProduceBalusters();

            ProduceCaps();

            ProducePosts();

            ProduceRails();

            ProduceShoes();



            // With every wall excluded for every part, no labour line is produced.
            if (HasAnyPart()) ProduceLabor();

            // Collate runs once, after every material and the labour line have been added.
            _materials.Collate();

        }



        /// <summary>
        /// Returns true as soon as some queued wall is missing from at least one exclusion set.
        /// Walls that were skipped during framing are in no set, so they also make it true. The
        /// method reads _walls, so it must run before Execute clears the queue.
        /// </summary>
        private bool HasAnyPart()
        {
            for (int i = 0; i < _walls.Count; i++)
            {
                SktID id = _walls[i].ID;
                if (!_noBalusterWalls.Contains(id) || !_noCapWalls.Contains(id) || !_noShoeWalls.Contains(id) ||
                    !_noRailWalls.Contains(id) || !_noPostWalls.Contains(id)) return true;
            }
            return false;
        }

        /// <summary>
        /// When the set is empty, the original collection is returned as is. Otherwise a new list
        /// keeps only the items whose ObjectID is not in the set.
        /// </summary>
        private static FramingItems WithoutWalls(FramingItems items, HashSet<SktID> walls)
        {
            if (walls.Count == 0) return items;
            var kept = new FramingItems();
            for (int i = 0; i < items.Count; i++)
            {
                if (!walls.Contains(items[i].ObjectID)) kept.Add(items[i]);
            }
            return kept;
        }

        /// <summary>
        /// Each Produce method cuts its filtered list with a fresh FramingItemCutter and appends
        /// the resulting take-off items to _materials.
        /// </summary>
        void ProduceBalusters()

        {

            var balustersCutter = new FramingItemCutter();



            TakeOffItemCollection balustersToBeFramed = balustersCutter.GetTakeOffItems(WithoutWalls(_balusters, _noBalusterWalls), _iHost, false);

            _materials.AddRange(balustersToBeFramed);

        }



        void ProduceCaps()

        {

            var capsCutter = new FramingItemCutter();



            TakeOffItemCollection capsToBeFramed = capsCutter.GetTakeOffItems(WithoutWalls(_caps, _noCapWalls), _iHost, false);

            _materials.AddRange(capsToBeFramed);

        }



        void ProduceShoes()

        {

            var shoesCutter = new FramingItemCutter();



            TakeOffItemCollection shoesToBeFramed = shoesCutter.GetTakeOffItems(WithoutWalls(_shoes, _noShoeWalls), _iHost, false);

            _materials.AddRange(shoesToBeFramed);

        }



        void ProducePosts()

        {

            var postsCutter = new FramingItemCutter();



            TakeOffItemCollection postsToBeFramed = postsCutter.GetTakeOffItems(WithoutWalls(_posts, _noPostWalls), _iHost, false);

            _materials.AddRange(postsToBeFramed);

        }



        void ProduceRails()

        {

            var railsCutter = new FramingItemCutter();



            TakeOffItemCollection railsToBeFramed = railsCutter.GetTakeOffItems(WithoutWalls(_rails, _noRailWalls), _iHost, false);

            _materials.AddRange(railsToBeFramed);

        }



        /// <summary>
        /// Sums the lengths of the walls that are not fully missing and that either have Room0
        /// equal to the parent ID or have an invalid room on either side. The labour item's
        /// ObjectID is the _pWall left by the loop, which is the last queued wall.
        /// </summary>
        private void ProduceLabor()

        {

            double dCouterTop = 0.0;



            for (int i = 0; i < _walls.Count; ++i)

            {

                _pWall = _walls[i];

                if (_pWall.IsMissing() && _pWall.IsMissingTopToBottom()) continue;



                // only count one instance instead of two instances of a wall on both sides of a deck railing boundary;

                // the instance on the left side of the boundary will be counted

                SktID room0 = _pWall.Room0, room1 = _pWall.Room1;

                // rules are only region specific; here we are dealing with either walls or openings

                if (room0 == _parentID || !room0.IsValid() || !room1.IsValid())

                {

                    // if room0ID is invalid or room1ID is invalid

                    // we are at the boundary we ignore this point

                    dCouterTop += _pWall.GetLength();

                }

            }



            // DoubleGT compares with a tolerance, so a near-zero total adds no labour line.
            if (SktMath.DoubleGT(dCouterTop, 0))

            {

                var pNewItem = new TakeOffItem(_isMetric);



                var pCode = FramingMaterial.GetFM(RailFramingExteriorEnums.FRAMING_LABOR);

                ResourceString uiName = pCode != null ? pCode.UiName : null;

                // Desc stays empty when the labour code has no UI name, and LaborDesc copies it.
                pNewItem.Desc = ResourceString.IsNullOrEmpty(uiName) ? "" : RC.GetStr(uiName.Code);

                pNewItem.Code = FramingMaterial.GetBaseCode(RailFramingExteriorEnums.FRAMING_LABOR);

                pNewItem.LinIDs = "";

                pNewItem.ObjectID = _pWall.ID;

                if (!_isMetric)

                {

                    // A total of 3048 gives a quantity of 2.0 here. On the metric path, a total of
                    // 10000 gives 2.0.
                    pNewItem.Qty = dCouterTop / 1524.0;

                }

                else

                {

                    pNewItem.Qty = dCouterTop / 5000.0;

                }

                pNewItem.Unit = TakeOffItemUnit.LF;

                pNewItem.IsLabor = true;

                pNewItem.LaborDesc = pNewItem.Desc;

                _materials.Add(pNewItem);

            }

        }



        #region Extenal Wall Interface



        /// <summary>
        /// Returns the queue size after the wall is added.
        /// </summary>
        public int AddWall(RailingWall value)

        {

            _walls.Add(value);

            return _walls.Count;

        }



        /// <summary>
        /// Appends every wall of the group to the queue for the next Execute.
        /// </summary>
        public void AddWalls(RailingWalls walls)

        {

            _walls.AddRange(walls);

        }



        #endregion



        #region Get Framing Materials



        /// <summary>
        /// The getters return the live lists. Their contents include pieces from none-option walls
        /// and are emptied by the next Execute.
        /// </summary>
        public FramingItems GetBalusters()

        {

            return _balusters;

        }



        public FramingItems GetCaps()

        {

            return _caps;

        }



        public FramingItems GetShoes()

        {

            return _shoes;

        }



        public FramingItems GetRails()

        {

            return _rails;

        }



        public FramingItems GetPosts()

        {

            return _posts;

        }



        #endregion

    }

}
