/*
 * Collects candidate snapping edges as SnapLineRecord entries, each holding an edge, the object it
 * came from and a side index, and then queries, filters, copies or draws them. Set stores the
 * reference surface, tolerances and a Z window that the AddIfParallel and AddLines families read,
 * so it needs to be called before them. The AddIfParallel overloads gather edges from walls,
 * exterior surfaces and roof models and keep only those parallel in plan to the reference surface;
 * AddLines adds edges without the angle test. The resulting list is then narrowed with
 * FindParallelLines, FindTouchingParallelLines, RemoveDuplicates or the static filters.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Core.Sys;
using Sketch.Data;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Busi;

namespace Sketch.Busi
{
    using PointD = Sketch.Sys.PointD;

    /// <summary>
    /// A list of snapping edges; the fields below are configuration shared by the add methods
    /// rather than per-record data.
    /// </summary>
    public class SnapLineRecords : List<SnapLineRecord>
    {
        /// <summary>
        /// Reference surface whose plan-view segment gives the angle for the AddIfParallel
        /// overloads; when null those overloads add nothing.
        /// </summary>
        public ExteriorSurface ExSurf;
        /// <summary>
        /// When true, roof overloads also add the sides of each StdRoof2 understructure polygon.
        /// </summary>
        public bool IncludeUnderstructure;
        /// <summary>
        /// When false, edges added through the generic paths are projected to XY by ProjectXY; when
        /// true, they are stored as given.
        /// </summary>
        public bool LinesAre3D;
        /// <summary>
        /// Angle tolerance handed to ExteriorSurfaceOperator.ParallelCheck.
        /// </summary>
        public double EpsilonAngle;
        /// <summary>
        /// Enables the Z window test using MinZ and MaxZ, with EpsilonMinMax as tolerance.
        /// </summary>
        public bool HeightRangeCheck;
        public double MinZ;
        public double MaxZ;
        public double EpsilonMinMax;

        /// <summary>
        /// Stores all configuration in one call; existing records are kept, so changing settings
        /// later affects only edges added afterwards.
        /// </summary>
        public void Set( ExteriorSurface exSurf, bool includeUnderstructure,
             bool linesAre3D,
            double epsilonAngle,
             bool heightRangeCheck,
            double minZ, double maxZ, double epsilonMinMax
            )
        {
            IncludeUnderstructure = includeUnderstructure;
            ExSurf = exSurf;
            LinesAre3D = linesAre3D;
            EpsilonAngle = epsilonAngle;
            HeightRangeCheck = heightRangeCheck;
            MinZ = minZ;
            MaxZ = maxZ;
            EpsilonMinMax = epsilonMinMax;
        }

        public SnapLineRecords()
            : base()
        { }

        /// <summary>
        /// Pre-sizes the backing list; the static filters pass the input count, since their result
        /// never holds more records than the input.
        /// </summary>
        public SnapLineRecords( int capasity )
            :
            base( capasity )
        { }

        /// <summary>
        /// Returns a new list of records whose edge, treated as a line, carries the full length of
        /// the given segment: each endpoint is snapped onto the edge by parameter, and the squared
        /// distance between the two snapped points is compared with the segment's squared length.
        /// If the snapped points are perpendicular feet, tilting the edge by an angle a shortens
        /// that distance by cos a, so a 3-4-5 segment (squared length 25) at 60 degrees maps to 2.5
        /// (6.25) and is rejected, while a parallel edge keeps 25.
        /// </summary>
        public SnapLineRecords FindParallelLines( LineSeg lineSegToBeParallelTo )
        {
            SnapLineRecords ret = new SnapLineRecords();
            PointD p1 = lineSegToBeParallelTo.GetPoint( 0 );
            PointD p2 = lineSegToBeParallelTo.GetPoint( 1 );
            // Squared length avoids a square root; it is compared below with the squared gap
            // between the snapped points.
            double sameLength = lineSegToBeParallelTo.GetLengthSquared();

            for( int i = this.Count, ci = 0; ci < i; ci++ ) {
                SnapLineRecord r = this[ci];
                LineSeg line = r.Edge;
                double tp1 = line.SnapT( p1 );
                PointD px = default( PointD );
                px = line.GetPointByT( tp1 );
                double tp2 = line.SnapT( p2 );
                PointD py = default( PointD );
                py = line.GetPointByT( tp2 );

                // Only edges whose two snap parameters pass LineSeg.Overlap are measured; the rest
                // are skipped regardless of direction.
                if( LineSeg.Overlap( tp1, tp2 ) ) {
                    PointD sub = px.Subtract( py );
                    double subMag = sub.MagnitudeSquared;

                    // SysMathExt.EQ with its default tolerance decides whether the two squared
                    // lengths match.
                    if( SysMathExt.EQ( subMag, sameLength ) )
                        ret.Add( r );
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds the plan line of each wall that yields one, with SideID -1 because the record
        /// stands for the whole wall rather than one polygon side.
        /// </summary>
        public void AddIfParallel( WallSurfaces wallSurfaces )
        {
            if( wallSurfaces == null || ! wallSurfaces.Any() || ExSurf == null )
                return;

            // The reference angle is computed once per call from ExSurf and reused for every
            // candidate edge.
            LineSeg within2D = ExSurf.Get2DSegment();
            double exLineAngle = within2D.GetAngleXY();

            for( int i = wallSurfaces.Count, ci = 0; ci < i; ci++ ) {
                WallSurface wallSurface = wallSurfaces[ci];
                LineSeg line;

                // Walls for which no line segment can be obtained are skipped without adding
                // anything.
                if( ExteriorSurfaceOperator.GetLineSegFromWallSurface( wallSurface, out line ) == true )
                    AddParallelLineGeneric( line, wallSurface, -1, exLineAngle );
            }
        }

        public void AddIfParallel( ExteriorSurfaces surfaces )
        {
            if( surfaces == null || ! surfaces.Any() || ExSurf == null )
                return;

            LineSeg within2D = ExSurf.Get2DSegment();
            double exLineAngle = within2D.GetAngleXY();

            for( int i = surfaces.Count, ci = 0; ci < i; ci++ ) {
                ExteriorSurface exSurf = surfaces[ci];
                LineSeg line = exSurf.Get2DSegment();

                // Each surface contributes its plan segment as one record with SideID -1.
                AddParallelLineGeneric( line, exSurf, -1, exLineAngle );
            }
        }

        /// <summary>
        /// Adds parallel roof edges with SideID set to the edge index; with IncludeUnderstructure
        /// the understructure polygon sides follow, indexed by polygon side, so both sets number
        /// from zero.
        /// </summary>
        public void AddIfParallel( StdRoof2s rfs )
        {
            if( rfs == null || ! rfs.Any() || ExSurf == null )
                return;

            LineSeg within2D = ExSurf.Get2DSegment();
            double exLineAngle = within2D.GetAngleXY();

            for( int i = rfs.Count, ci = 0; ci < i; ci++ ) {
                StdRoof2 rf = rfs[ci];

                for( int i1 = rf.EdgeLines.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                    LineSeg line = rf.EdgeLines[ci1].Edge;

                    AddParallelLineGeneric( line, rf, ci1, exLineAngle );
                }

                if( IncludeUnderstructure ) {
                    Polygon poly = rf.GetUSPoly();

                    for( int i1 = poly.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                        LineSeg side = poly.GetSide( ci1 );

                        AddParallelLineGeneric( side, rf, ci1, exLineAngle );
                    }
                }
            }
        }

        /// <summary>
        /// For each wire frame, every face is turned into a polygon by the frame itself and each
        /// side is tested; SideID is the side index within that face, so it repeats across faces of
        /// the same frame.
        /// </summary>
        public void AddIfParallel( RoofWireFrames rfs )
        {
            if( rfs == null || ! rfs.Any() || ExSurf == null )
                return;

            LineSeg within2D = ExSurf.Get2DSegment();
            double exLineAngle = within2D.GetAngleXY();

            for( int i = rfs.Count, ci = 0; ci < i; ci++ ) {
                RoofWireFrame rf = rfs[ci];
                RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());

                if( faces != null ) {
                    for( int i1 = faces.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                        RoofWireFace face = faces[ci1];
                        Polygon poly = rf.GetPolygon( face );

                        for( int i2 = poly.Count, ci2 = 0; ci2 < i2; ci2++ ) {
                            LineSeg side = poly.GetSide( ci2 );

                            AddParallelLineGeneric( side, rf, ci2, exLineAngle );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the RoofWireFrames overload, but each face builds its own polygon and faces
        /// yielding no polygon are skipped.
        /// </summary>
        public void AddIfParallel( List<RoofWireFrame2> rfs )
        {
            if( rfs == null || ! rfs.Any() || ExSurf == null )
                return;

            int count = rfs.Count;
            LineSeg within2D = ExSurf.Get2DSegment();
            double exLineAngle = within2D.GetAngleXY();

            for( int i = 0; i < count; i++ ) {
                RoofWireFrame2 rf = rfs[i];
                RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());

                // Frames with no faces contribute nothing.
                if( faces == null || ! faces.Any() )
                    continue;

                for( int i1 = faces.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                    RoofWireFace face = faces[ci1];
                    Polygon poly = face.GetPoly();

                    if( poly != null ) {
                        for( int i2 = poly.Count, ci2 = 0; ci2 < i2; ci2++ ) {
                            LineSeg side = poly.GetSide( ci2 );

                            AddParallelLineGeneric( side, rf, ci2, exLineAngle );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared filter for the AddIfParallel overloads: rejects edges whose plan angle is outside
        /// EpsilonAngle of exLineAngle, then, with HeightRangeCheck, edges outside the MinZ to MaxZ
        /// window, and finally stores the edge, 3D or flattened per LinesAre3D.
        /// </summary>
        public void AddParallelLineGeneric( LineSeg line, Base baseObj, int sideId, double exLineAngle )
        {
            // The test compares plan angles, so a sloped edge whose XY projection is parallel to
            // the reference still passes.
            double lineAngle = line.GetAngleXY();

            if( ! ExteriorSurfaceOperator.ParallelCheck( lineAngle, exLineAngle, EpsilonAngle ) )
                return;

            // The angle test runs first, so the Z test is only evaluated for edges that are
            // already parallel.
            if( HeightRangeCheck && ! ExteriorSurfaceOperator.IsLineWithinZ( line, MinZ, MaxZ, EpsilonMinMax ) )
                return;

            SnapLineRecord r = new SnapLineRecord();
            r.Edge = LinesAre3D ? line : line.ProjectXY();
            r.ObjPtr = baseObj;
            r.SideID = sideId;

            this.Add( r );
        }

        /// <summary>
        /// In 3D mode every side of each wall polygon is added through AddLineGeneric with its side
        /// index; in 2D mode a wall adds a single projected line with SideID -1, optionally after a
        /// bounding-cube height test.
        /// </summary>
        public void AddLines( WallSurfaces wallSurfaces )
        {
            if( wallSurfaces == null || ! wallSurfaces.Any() )
                return;

            for( int i = wallSurfaces.Count, ci = 0; ci < i; ci++ ) {
                WallSurface wallSurface = wallSurfaces[ci];

                if( LinesAre3D ) {
                    Polygon poly = wallSurface.GetSurfacePolyNoCopy();

                    for( int i1 = poly.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                        LineSeg line = poly.GetSide( ci1 );

                        AddLineGeneric( line, wallSurface, ci1 );
                    }
                    continue;
                }
                else {
                    // The 2D path tests the wall's bounding cube rather than its line against the
                    // height window; a wall that fails either comparison is skipped.
                    if( HeightRangeCheck ) {
                        var min = PointD.Max;
                        var max = PointD.Min;
                        { BoundingCube bc = wallSurface.GetBoundingCube(); min = bc.Lo; max = bc.Hi; }

                        double wallMaxZ = min.Z;
                        double wallMinZ = max.Z;

                        if( SysMathExt.GT( MinZ, wallMinZ, EpsilonMinMax ) )
                            continue;

                        if( SysMathExt.LT( MaxZ, wallMaxZ, EpsilonMinMax ) )
                            continue;
                    }

                    LineSeg linetoAdd;
                    bool success = ExteriorSurfaceOperator.GetLineSegFromWallSurface( wallSurface, out linetoAdd );

                    // Unlike AddLineGeneric, this record is always flattened and is not passed
                    // through IsLineWithinZ.
                    if( success ) {
                        SnapLineRecord record = new SnapLineRecord();
                        record.Edge = linetoAdd.ProjectXY();
                        record.ObjPtr = wallSurface;
                        record.SideID = -1;

                        this.Add( record );
                    }
                }
            }
        }

        /// <summary>
        /// Delegates each surface to the single-surface overload, so all of them share its 3D and
        /// 2D handling.
        /// </summary>
        public void AddLines( ExteriorSurfaces surfaces )
        {
            if( surfaces == null || ! surfaces.Any() )
                return;

            for( int i = surfaces.Count, ci = 0; ci < i; ci++ ) {
                ExteriorSurface surface = surfaces[ci];

                AddLines( surface );
            }
        }

        /// <summary>
        /// 3D mode adds every polygon side with its index via AddLineGeneric; 2D mode adds one
        /// flattened record with SideID -1 for the surface's plan segment, returning early if the
        /// height test fails or no segment exists.
        /// </summary>
        public void AddLines( ExteriorSurface wallSurface )
        {
            if( LinesAre3D ) {
                LineSegs lines = wallSurface.GetPolygon().GetSides();

                for( int i = lines.Count, ci = 0; ci < i; ci++ ) {
                    LineSeg line = lines[ci];

                    AddLineGeneric( line, wallSurface, ci );
                }
            }
            else {
                if( HeightRangeCheck ) {
                    var min = PointD.Max;
                    var max = PointD.Min;
                    { BoundingCube bc = wallSurface.GetBoundingCube(); min = bc.Lo; max = bc.Hi; }

                    double wallMaxZ = min.Z;
                    double wallMinZ = max.Z;

                    if( SysMathExt.GT( MinZ, wallMinZ, EpsilonMinMax ) )
                        return;

                    if( SysMathExt.LT( MaxZ, wallMaxZ, EpsilonMinMax ) )
                        return;
                }

                // As ExteriorSurfaceOperator.GetLineSegFromWallSurface: side 0 stands for the line.
                LineSeg removeOrNot = wallSurface.Get2DSegment();
                if( removeOrNot == null )
                    return;

                SnapLineRecord record = new SnapLineRecord();
                record.Edge = removeOrNot.ProjectXY();
                record.ObjPtr = wallSurface;
                record.SideID = -1;

                this.Add( record );
            }
        }

        /// <summary>
        /// Iterates the surfaces and delegates; null or empty input adds nothing.
        /// </summary>
        public void AddLinesFromDisplayablePolygon( ExteriorSurfaces surfaces )
        {
            if( surfaces == null || ! surfaces.Any() )
                return;

            for( int i = surfaces.Count, ci = 0; ci < i; ci++ ) {
                ExteriorSurface surface = surfaces[ci];

                AddLinesFromDisplayablePolygon( surface );
            }
        }

        /// <summary>
        /// Adds each side of the surface's merged polygon as-is, without projection or height
        /// filtering. Edges run from the previous vertex to the current one, starting with the
        /// closing edge, and SideID is one-based: for vertices A, B, C, D the records are D to A
        /// (1), A to B (2), B to C (3), C to D (4).
        /// </summary>
        public void AddLinesFromDisplayablePolygon( ExteriorSurface surface )
        {
            Polygon poly = surface.GetMergedPolyCopy();
            PointD[] points = poly.ToArray();

            int count = points.Count();
            // Starting at the last vertex makes the first edge close the ring; an empty polygon
            // adds nothing because the loop never runs.
            int lastI = count - 1;

            for( int i = 0; i < count; i++ ) {
                SnapLineRecord record = new SnapLineRecord();
                record.Edge = new LineSeg( points[lastI], points[i] );
                record.ObjPtr = surface;
                record.SideID = i + 1;
                this.Add( record );

                // The current vertex becomes the start of the next edge.
                lastI = i;
            }
        }

        /// <summary>
        /// Roofs with no edge lines are skipped entirely, including their understructure; each line
        /// goes through AddLineGeneric, so LinesAre3D and the height window apply.
        /// </summary>
        public void AddLines( StdRoof2s rfs )
        {
            if( rfs == null || ! rfs.Any() )
                return;

            for( int i = rfs.Count, ci = 0; ci < i; ci++ ) {
                StdRoof2 rf = rfs[ci];

                if( rf.EdgeLines != null && rf.EdgeLines.Any() ) {
                    for( int i1 = rf.EdgeLines.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                        LineSeg line = rf.EdgeLines[ci1].Edge;

                        AddLineGeneric( line, rf, ci1 );
                    }

                    if( IncludeUnderstructure ) {
                        Polygon poly = rf.GetUSPoly();

                        if( poly != null ) {
                            for( int i1 = poly.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                                LineSeg side = poly.GetSide( ci1 );

                                AddLineGeneric( side, rf, ci1 );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the RoofWireFrames AddIfParallel overload without the angle test, and skips
        /// faces for which the frame returns no polygon.
        /// </summary>
        public void AddLines( RoofWireFrames rfs )
        {
            if( rfs == null || ! rfs.Any() )
                return;

            for( int i = rfs.Count, ci = 0; ci < i; ci++ ) {
                RoofWireFrame rf = rfs[ci];
                RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());

                if( faces != null ) {
                    for( int i1 = faces.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                        RoofWireFace face = faces[ci1];
                        Polygon poly = rf.GetPolygon( face );

                        if( poly != null ) {
                            for( int i2 = poly.Count, ci2 = 0; ci2 < i2; ci2++ ) {
                                LineSeg side = poly.GetSide( ci2 );

                                AddLineGeneric( side, rf, ci2 );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the previous overload, but each face supplies its own polygon.
        /// </summary>
        public void AddLines( List<RoofWireFrame2> rfs )
        {
            if( rfs == null || ! rfs.Any() )
                return;

            for( int i = rfs.Count, ci = 0; ci < i; ci++ ) {
                RoofWireFrame2 rf = rfs[ci];
                RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());

                if( faces == null || ! faces.Any() )
                    continue;

                for( int i1 = faces.Count, ci1 = 0; ci1 < i1; ci1++ ) {
                    RoofWireFace face = faces[ci1];
                    Polygon poly = face.GetPoly();

                    if( poly != null ) {
                        for( int i2 = poly.Count, ci2 = 0; ci2 < i2; ci2++ ) {
                            LineSeg side = poly.GetSide( ci2 );

                            AddLineGeneric( side, rf, ci2 );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared path for the AddLines overloads: applies only the optional height window, then
        /// stores the edge 3D or flattened with the given owner and side index.
        /// </summary>
        public void AddLineGeneric( LineSeg line, Base baseObj, int sideId )
        {
            if( HeightRangeCheck && ! ExteriorSurfaceOperator.IsLineWithinZ( line, MinZ, MaxZ, EpsilonMinMax ) )
                return;

            SnapLineRecord r = new SnapLineRecord();
            r.Edge = LinesAre3D ? line : line.ProjectXY();
            r.ObjPtr = baseObj;
            r.SideID = sideId;

            this.Add( r );
        }

        /// <summary>
        /// Extrudes each polygon side into a four-edge vertical rectangle, so an n-sided polygon
        /// adds 4n records; no configuration fields are consulted.
        /// </summary>
        public void AddLines( Polygon poly, Base ownerObject, double minZ, double maxZ )
        {
            for( int i = poly.Count, ci = 0; ci < i; ci++ ) {
                AddLinesAsPoly( poly.GetSide( ci ), ownerObject, minZ, maxZ );
            }
        }

        /// <summary>
        /// Adds the raw polygon sides with no projection or filtering; SideID is not set and keeps
        /// its default value.
        /// </summary>
        public void AddLines( Polygon poly, Base ownerObject )
        {
            for( int i = poly.Count, ci = 0; ci < i; ci++ ) {
                SnapLineRecord r = new SnapLineRecord();
                r.Edge = poly.GetSide( ci );
                r.ObjPtr = ownerObject;

                this.Add( r );
            }
        }

        /// <summary>
        /// Builds a closed loop of four edges around a vertical panel over the given edge: bottom
        /// t1n to t2n at minZ, then up to t1nd, across to t2nd and back down to t1n. The top
        /// corners are the original endpoints lifted by maxZ minus minZ from their own Z. Example:
        /// an edge at Z=0 with minZ 0 and maxZ 3 gives a bottom at 0 and a top at 3. SideID is left
        /// at its default on all four records.
        /// </summary>
        public void AddLinesAsPoly( LineSeg edgeToConvertToPoly, Base ownerObject, double minZ, double maxZ )
        {
            double depth = maxZ - minZ;
            PointD t1 = edgeToConvertToPoly.GetPoint( 0 );
            PointD t2 = edgeToConvertToPoly.GetPoint( 1 );

            PointD t1n = t1.SetZ( minZ );
            PointD t2n = t2.SetZ( minZ );

            PointD t1nd = t2.AddZ( depth );
            PointD t2nd = t1.AddZ( depth );

            LineSeg l1 = new LineSeg( t1n, t2n );
            LineSeg l2 = new LineSeg( t2n, t1nd );
            LineSeg l3 = new LineSeg( t1nd, t2nd );
            LineSeg l4 = new LineSeg( t2nd, t1n );

            SnapLineRecord r;

            r = new SnapLineRecord();
            r.Edge = l1;
            r.ObjPtr = ownerObject;

            this.Add( r );

            r = new SnapLineRecord();
            r.Edge = l2;
            r.ObjPtr = ownerObject;

            this.Add( r );

            r = new SnapLineRecord();
            r.Edge = l3;
            r.ObjPtr = ownerObject;

            this.Add( r );

            r = new SnapLineRecord();
            r.Edge = l4;
            r.ObjPtr = ownerObject;

            this.Add( r );
        }

        public void AddLinesAsPoly( StdRoof2s rfs )
        {
            foreach( StdRoof2 rf in rfs )
                this.AddLinesAsPoly( rf );
        }

        /// <summary>
        /// Uses the roof's bounding cube to get the vertical range, then extrudes every edge line
        /// and every understructure side between its lowest and highest Z, so the roof is outlined
        /// by vertical panels.
        /// </summary>
        public void AddLinesAsPoly( StdRoof2 rf )
        {
            var min = PointD.Max;
            var max = PointD.Min;
            { BoundingCube bc = rf.GetBoundingCube(null); min = bc.Lo; max = bc.Hi; }

            foreach( var edge in rf.EdgeLines )
                this.AddLinesAsPoly( edge.Edge, rf, min.Z, max.Z );

            this.AddLines( rf.GetUSPoly(), rf, min.Z, max.Z );
        }

        /// <summary>
        /// Collects records whose edge lies within espl3D of the start point of lineSeg, measured
        /// as perpendicular distance; the other endpoint and the direction of lineSeg are not used.
        /// </summary>
        public SnapLineRecords FindTouchingParallelLines( LineSeg lineSeg, double espl3D )
        {
            PointD p = lineSeg.GetPoint( 0 );

            // Squared so it can be compared with the squared distance: espl3D 0.5 becomes 0.25, so
            // an edge 0.4 away (0.16) is kept while one 0.6 away (0.36) is not.
            espl3D = espl3D * espl3D;
            int i = this.Count;
            SnapLineRecords ret = new SnapLineRecords();

            for( int ci = 0; ci < i; ci++ ) {
                LineSeg test = this[ci].Edge;
                double dist = test.PerpendicularDistanceSquared( p );

                if( SysMathExt.LE( dist, espl3D ) ) {
                    ret.Add( this[ci] );
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes later records whose edge IsEqual to an earlier one, keeping the first occurrence
        /// and its owner; comparisons are pairwise, so cost grows with the square of the count.
        /// </summary>
        public void RemoveDuplicates()
        {
            for( int c = this.Count, i = 0; i < c; i++ ) {
                for( int j = i + 1; j < c; j++ ) {
                    if( this[i].Edge.IsEqual( this[j].Edge ) ) {
                        // After RemoveAt the following record moves into slot j, so j is stepped
                        // back to test it and c shrinks to match the new count; with edges [A, A,
                        // A] the second and third are both removed, leaving [A].
                        this.RemoveAt( j );
                        c--;
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one point per ExteriorSurface record: the start of side 3 when the record's
        /// SideID is 1, otherwise the start of side 1; records owned by other types add nothing.
        /// </summary>
        public PointDs GetOppositePoints()
        {
            SnapLineRecords list = this;
            PointDs ret = new PointDs();

            if( ! list.Any() )
                return ret;

            for( int i = list.Count, ci = 0; ci < i; ci++ ) {
                SnapLineRecord rec = list[ci];

                if( rec.ObjPtr.IsA( TypeID.ExteriorSurface, false ) ) {
                    ExteriorSurface surf = (ExteriorSurface)rec.ObjPtr;
                    // SideID 1 maps to side 3; every other value, including -1 from the 2D paths,
                    // maps to side 1.
                    int sideId = rec.SideID == 1 ? 3 : 1;
                    LineSeg side = surf.GetSide( sideId );
                    PointD p = side.GetPoint( 0 );

                    ret.Add( p );
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns a new list with records whose edge is horizontal within epsilon removed; order
        /// is preserved and the input list is left unchanged.
        /// </summary>
        public static SnapLineRecords FilterOutHorizontalLines( SnapLineRecords list, double epsilon )
        {
            int count = list.Count;
            SnapLineRecords ret = new SnapLineRecords( count );

            for( int i = 0; i < count; i++ ) {
                SnapLineRecord rec = list[i];

                bool horizontal = rec.Edge.IsHorizontal( epsilon );

                if( ! horizontal ) {
                    ret.Add( rec );
                }
            }
            return ret;
        }

        /// <summary>
        /// Counterpart of FilterOutHorizontalLines that drops vertical edges instead.
        /// </summary>
        public static SnapLineRecords FilterOutVerticalLines( SnapLineRecords list, double epsilon )
        {
            int count = list.Count;
            SnapLineRecords ret = new SnapLineRecords( count );

            for( int i = 0; i < count; i++ ) {
                SnapLineRecord rec = list[i];

                bool vertical = rec.Edge.IsVertical( epsilon );

                if( ! vertical ) {
                    ret.Add( rec );
                }
            }
            return ret;
        }

        /// <summary>
        /// Draws this list's edges through the static overload.
        /// </summary>
        public void RenderLines( DisplayParams dp )
        {
            RenderLines( dp, this );
        }

        /// <summary>
        /// Draws each edge as a line with the display engine; a null display, a null list or an
        /// empty list draws nothing.
        /// </summary>
        public static void RenderLines( DisplayParams dp, SnapLineRecords lines )
        {
            if( dp == null || lines == null || ! lines.Any() )
                return;

            for( int i = lines.Count, ci = 0; ci < i; ci++ ) {
                SnapLineRecord line = lines[ci];

                dp.engine.Line( line.Edge );
            }
        }

        public SnapLineRecords SetToHeight( double height )
        {
            return SetToHeight( this, height );
        }

        /// <summary>
        /// Returns copies of the records with both endpoints of each edge set to the given Z,
        /// keeping owner and SideID; the source records are not modified. Example: an edge (0,0,2)
        /// to (4,0,7) at height 10 becomes (0,0,10) to (4,0,10). Null or empty input gives a new
        /// empty list.
        /// </summary>
        public static SnapLineRecords SetToHeight( SnapLineRecords lines, double height )
        {
            if( lines == null || ! lines.Any() )
                return new SnapLineRecords();

            int count = lines.Count;
            SnapLineRecords ret = new SnapLineRecords( count );

            for( int i = 0; i < count; i++ ) {
                SnapLineRecord rec = lines[i];
                PointD p1 = default( PointD ), p2 = default( PointD );
                p1 = rec.Edge.P0; p2 = rec.Edge.P1;

                p1 = p1.SetZ( height );
                p2 = p2.SetZ( height );

                SnapLineRecord r = new SnapLineRecord();
                r.Edge = new LineSeg( p1, p2 );
                r.ObjPtr = rec.ObjPtr;
                r.SideID = rec.SideID;

                ret.Add( r );
            }
            return ret;
        }

        /// <summary>
        /// Collects the ExteriorSurface owners of the records in order; a surface appears once per
        /// record it owns, so 3D side records can list the same surface several times.
        /// </summary>
        public static ExteriorSurfaces ToList( SnapLineRecords records )
        {
            ExteriorSurfaces ret = new ExteriorSurfaces();

            if( records == null )
                return ret;

            for( int i = records.Count, ci = 0; ci < i; ci++ ) {
                SnapLineRecord rec = records[ci];

                if( rec.ObjPtr.IsA( TypeID.ExteriorSurface ) ) {
                    ExteriorSurface exSurf = (ExteriorSurface)rec.ObjPtr;
                    ret.Add( exSurf );
                }
            }
            return ret;
        }
    }
}
