/*
 * Computes floor framing and takeoff quantities for one level. Rooms are queued through
 * AddFloorSection, each with its cleaned floor polygon, hole polygons, elevation and chosen
 * material codes. Execute then loads each room's joist, rim board and cross-beam materials and
 * lays out joists as parallel sweep lines across the polygon, rim boards along exterior wall faces
 * and hole edges, cross beams beside holes and sill plates under walls. Sheathing area is pooled
 * per code and turned into whole sheets. All items become collated takeoff items, are optionally
 * added to the estimate, and stay readable through the Get methods until the next Execute, which
 * needs the rooms queued again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// Item lists and sheathing tallies are per-instance state reset at the start of each level
	/// run; the section queue is emptied at its end.
	/// </summary>
	[Serializable]
	public class FrameFloor : FrameBase, IFloorFramer
	{
		/// <summary>
		/// Per-room working record; OrientVec and PerpVec are rewritten during AddJoists, and
		/// PerpVec ends up scaled to one joist step.
		/// </summary>
		[Serializable]
		private class FloorFloorSection : FloorSection
		{
			public Room pRoom;
			public FramingCenterID Center;
			public string JoistType;
			public string RimBoardType;
			public bool DoBeams;
			public string CrossBeamType;
			public string Sheathing;
			/// <summary>
			/// Stays the zero vector unless the room has a nonzero frame orientation, and a zero
			/// vector makes AddJoists fall back to the longest side.
			/// </summary>
			public PointD OrientVec;
			public PointD PerpVec;

			public RefLines Beams = new RefLines();
		}

		private FramingItems _joists = new FramingItems();
		private FramingItems _rimboards = new FramingItems();
		private FramingItems _crossBeams = new FramingItems();
		private FramingItems _sillPlates = new FramingItems();
		/// <summary>
		/// Rebuilt for every run over the padded level bounds so RemoveOverlapingRim can query only
		/// rim boards near a joist.
		/// </summary>
		private SketchQuadTree<FramingItem> _rimBoardQuadTree;

		private List<FloorFloorSection> _floorSections;

		/// <summary>
		/// The three sheathing maps are keyed by sheathing code and are seeded together, so they
		/// always hold the same keys: sheet count, summed net area, and the ID of the first room
		/// that used the code.
		/// </summary>
		private Dictionary<string, int> _sheathing;
		private Dictionary<string, double> _sheathedArea;
		private Dictionary<string, SktID> _sheathingRoomID;

		/// <summary>
		/// Reloaded per section before that section is framed; AddJoist, AddRimBoard and
		/// AddCrossBeam read whichever materials are current.
		/// </summary>
		private SKDDItem _joistItem;
		private SKDDItem _rimBoardItem;
		private SKDDItem _crossBeamItem;

		private const double BOUNDING_RECT_PADDING = 1524.0;
		private const double MIN_QUAD_AREA = 38100.0;

		public FrameFloor(IHost host, bool isMetric) : base(host, isMetric)
		{
			_floorSections = new List<FloorFloorSection>();

			_materials = new TakeOffItemCollection();
			_sheathing = new Dictionary<string, int>(30);
			_sheathedArea = new Dictionary<string, double>(30);
			_sheathingRoomID = new Dictionary<string, SktID>(30);
		}

		#region IAlgorithm Members

		public override bool Execute(Level pLevel, bool generateItems)
		{
			// The run starts from a blank state so repeated runs do not accumulate items.
			pLevel.ClearFloorFramingDrawingCache();
			_pLevel = pLevel;

			_joists.Clear();
			_rimboards.Clear();
			// GetBoundingRect reads _pLevel, so the quad tree has to be built after the assignment
			// above.
			_rimBoardQuadTree = new SketchQuadTree<FramingItem>(GetBoundingRect(), MIN_QUAD_AREA);
			_crossBeams.Clear();
			_sillPlates.Clear();

			_materials.Clear();
			_sheathing.Clear();
			_sheathedArea.Clear();
			_sheathingRoomID.Clear();

			_generateItems = generateItems;

			for (int i = 0, floorCount = _floorSections.Count; i < floorCount; ++i)
			{
				FloorFloorSection floor = _floorSections[i];

				SktID ID = floor.pRoom.ID;
				string name = floor.pRoom.Name;
				// Materials are resolved by persist name per room, passing the room ID and name
				// along with the code.
				_joistItem = _iHost.LoadDDItemFromPersistName("SKDDJST", floor.JoistType, (long)ID, name);
				_rimBoardItem = _iHost.LoadDDItemFromPersistName("SKDDRB", floor.RimBoardType, (long)ID, name);
				_crossBeamItem = _iHost.LoadDDItemFromPersistName("SKDDFAH", floor.CrossBeamType, (long)ID, name);

				Execute(floor);
			}

			//Sheathing
			foreach ( KeyValuePair<string, double> sheathPair in _sheathedArea )
			{
				if ( !sheathPair.Value.EQ0() )
				{
					if ( !_isMetric )
					{
						// Example: an area of 100,000,000 gives 100,000,000 / 74,322,432 ≈ 1.35,
						// rounded up to 2 sheets. Codes whose area is zero are skipped and keep a
						// count of 0.
						_sheathing[sheathPair.Key] += (int)Math.Ceiling( sheathPair.Value / 74322432.0 );
					}
					else
					{
						_sheathing[sheathPair.Key] += (int)Math.Ceiling( sheathPair.Value / 74420000.0 );
					}
				}
			}

			ProduceTakeOffItems();

			if ( generateItems )
			{
				AddItemsToEstimate( AlgorithmType.FloorFraming, _pLevel.GrpID );
			}

			// Sections are consumed by this run; the produced item lists remain for the Get
			// methods.
			_floorSections.Clear();

			return true;
		}

		#endregion

		/// <summary>
		/// Frames one section, returning false and producing nothing, not even sill plates, when
		/// the polygon has fewer than 3 vertices. Joists are laid before rim boards because the
		/// overlap pass and the hole-edge check need the joists and cross beams already placed.
		/// </summary>
		private bool Execute( FloorFloorSection section )
		{
			int floorCount = section.Poly.Count;

			if ( floorCount < 3 )
			{
				return false;
			}

			if ( !section.Poly.IsCCWXY() )
			{
				// The layout and intersection steps expect a counterclockwise outline, so a
				// clockwise one is reversed in place.
				section.Poly.Reverse();
			}

			if ( section.JoistType != "NONE_OPTION" )
			{
				AddJoists( section );
			}

			if ( section.Sheathing != "NONE_OPTION" )
			{
				// Net area is the outline minus every hole, e.g. 20,000 minus holes of 3,000 and
				// 1,000 leaves 16,000.
				double pArea = section.Poly.AreaXY();

				for ( int i = 0; i < section.HolePolys.Count; i++ )
				{
					pArea -= section.HolePolys[i].AreaXY();
				}

				double value;
				// On the first use of a code, all three maps are seeded, and the room ID kept is
				// that of this first section.
				if ( !_sheathedArea.TryGetValue( section.Sheathing, out value ) )
				{
					_sheathedArea.Add( section.Sheathing, 0 );
					_sheathing.Add( section.Sheathing, 0 );
					_sheathingRoomID.Add( section.Sheathing, section.pRoom.ID );
				}

				_sheathedArea[section.Sheathing] += pArea;
			}

			if ( section.RimBoardType != "NONE_OPTION" )
			{
				FindRimBoard( section );
				// Runs over every joist collected so far in this run, including earlier sections,
				// against all rim boards in the quad tree.
				RemoveOverlapingRim();
			}

			// Sill plates depend only on each wall's own sill setting, not on the section's
			// options.
			FindSillPlates( section );

			return true;
		}

		/// <summary>
		/// Sweeps a long line across the floor in equal steps and keeps, for each position, the
		/// segments lying inside the floor and outside holes. The line starts at the top edge of
		/// the polygon's bounding box taken in a frame rotated so joists lie along an axis. It is
		/// lengthened by the bounding diagonal at both ends and moved by PerpVec after each pass.
		/// Example: a diagonal of 6000 and a step of 400 give 6000 / 400 + 1 = 16 passes.
		/// </summary>
		private void AddJoists( FloorFloorSection section )
		{
			int polyCount = section.Poly.Count;
			bool needChoose = true;

			// figure out the PERP vec if it's not smart framing
			if ( section.OrientVec.X != 0 || section.OrientVec.Y != 0 ) // safety check
			{
				needChoose = false;
				section.PerpVec = section.OrientVec; // orientVec & perpVec swapped when setting them
				section.PerpVec = section.PerpVec.RotateXY90(); // need to turn this the right way at the start
				bool found = false;
				for ( int i = 0; i < polyCount; ++i )
				{
					var sideVec = section.Poly.GetSideVector( i );
					if ( sideVec.IsEqualOrOpposite( section.PerpVec ) )
					{
						found = true; // we can use the orientation vector as the perp vec
						break;
					}
				}
				if ( !found ) // only if we can't use the orientation vector
				{
					needChoose = true; // choose the longest side
				}
			}

			if ( needChoose )
			{
				// ChooseSide leaves the longest side's vector in PerpVec, and the joist direction
				// is that vector turned back by 90 degrees.
				ChooseSide( section ); // choose the longest side
				section.OrientVec = section.PerpVec;
				section.OrientVec = section.OrientVec.RotateXYMinus90();
			}

			double theta = section.OrientVec.Angle; // we should get these into the same turn direction

			// find a reasonably large line (3x something big) along the length of our polygon, parallel to the joists...
			var invertedPoly = new Polygon( section.Poly ); //clone our polygon
			// A rotated copy is used so the section's own polygon keeps its coordinates.
			invertedPoly.RotateXY( Angle.ToTurnDegrees( -theta ) ); // with the floor aligned

			// get the joist end-line from the lower left corner - to lower right corner, at the very bottom of our polygon
			var alignedFloorBoundingCube = invertedPoly.GetBoundingCube();
			var endLine = new LineSeg( alignedFloorBoundingCube.TopLeftXY, alignedFloorBoundingCube.TopRightXY );
			endLine = endLine.RotateXY( Angle.ToTurnDegrees( theta ) ); // back to rotated floor

			// find out the origin|normal pair for the new direction
			section.PerpVec = section.OrientVec;
			// This is the direction the end line is stepped in; it is scaled to the joist step
			// further down.
			section.PerpVec = section.PerpVec.RotateXYMinus90(); // find out the new direction vector

			// get the shortest dimension of the polygon. This is the depth of the joist line
			var floorBndCube = section.Poly.GetBoundingCube();
			// The XY diagonal is at least any width of the polygon, and it sets both how far the
			// line is lengthened and how many steps are taken.
			double depth = floorBndCube.DiagonalLengthXY;
			endLine = endLine.Extend( (depth), LineSeg.ExtendDirection.Both ); // extend the end-line a little

			int joistCounter = (int)( (depth) / FramingItem.FRMC_GetInSKU( section.Center, _isMetric ) + 1 );
			section.PerpVec = section.PerpVec.ScaledVector( FramingItem.FRMC_GetInSKU( section.Center, _isMetric ) );

			// Holds the joist doubled up when the sweep first meets a hole, marking the start of a
			// run of passes that cross holes.
			FramingItem pJoist = null; // first one, each framing section doesn't have one at first
			var holes = new HashSet<int>(); // no holes yet ...
			for ( int i = 0; i < joistCounter; ++i )
			{

				// start at the end-line
				// go along the perpendicular line, starting at the end-line, stepping across the lent of the polygon

				GeomD intersectPoints = new GeomD();

				var startLine = endLine;

				if ( GetIntersectionPoints( section, startLine, intersectPoints, out var floorHoles ) )
				{
					// With beams on, a pass that hits holes records them and, at the first such
					// pass, doubles the previous joist; the first clear pass after that run
					// doubles the current last joist and adds cross beams between the two doubled
					// joists.
					bool addRim = false;
					if ( section.DoBeams )
					{
						if ( floorHoles.Count > 0 ) // keep track of the holes that have intersected with our lines
						{
							holes.UnionWith( floorHoles );

							if ( pJoist == null ) // save the last joist
							{
								pJoist = DoubleUpPreviousJoist( section );
							}
						}
						else if ( pJoist != null )
						{ // tell the code below to add crossbeams with our stored holes from the _joists with intersections and the last _joists
							addRim = true;
						}
					}

					// Duplicates are dropped and the points sorted along the line so each
					// neighbouring pair bounds one candidate segment.
					intersectPoints.RemoveDuplicatePointsXY(); // ugly work around because we can get duplicate points
					SortIntersectionPointsByT( startLine, intersectPoints ); // sort the points from left to right, top, to bottom

					// go across each pair of points, add a joist to the pair if that pair isn't in a hole
					for ( int j = intersectPoints.Count - 1, k = 0; k < j; ++k )
					{
						LineSeg jLine = intersectPoints.GetSide( k );
						var pt = jLine.GetMidPoint();

						if ( IsPtInsideFloorPoly( section, pt, out var inHole ) )
						{
							AddJoist( section, jLine );
						}

						if ( addRim ) // add building's 'rim' as crossbeams 
						{
							FramingItem pJoist2 = DoubleUpPreviousJoist( section ); // save the current joist
							AddCrossBeams( section, holes, pJoist, pJoist2 );

							// Clearing the stored joist only on the last pair stops later passes
							// from reusing it as the start of a new run.
							if ( k == j - 1 )
							{
								pJoist = null; // will shorten the joist - otherwise it'll look like modified crossbeams
							}
							holes.Clear();
						}
					}
				}

				// The line is advanced one step whether or not it met the floor.
				endLine = endLine.Translate( section.PerpVec );
			}
		}

		/// <summary>
		/// Places rim boards on the exterior face of each wall with an exterior side, then on every
		/// hole edge not already lying on a cross beam. Exterior sides come from the wall query for
		/// newer build numbers and from a missing room on that side for older ones.
		/// </summary>
		private void FindRimBoard( FloorFloorSection section )
		{
			SketchBuildNumberEnum buildNum = section.pRoom.GetLevel().BuildNumber;

			foreach ( Wall wall in section.pRoom.GetWalls() )
			{
				//wall not touching a hole in the floor - need to take poly.polys into account
				bool isOuterSideExterior;
				bool isInnerSideExterior;

				if ( buildNum >= SketchBuildNumberEnum.BUILD_2017_MAY_SU26 )
				{
					isOuterSideExterior = wall.IsSideExterior( 0 );
					isInnerSideExterior = wall.IsSideExterior( 1 );
				}
				else
				{
#pragma warning disable CS0618 // Type or member is obsolete
					isOuterSideExterior = wall.Room0.IsNone();
					isInnerSideExterior = wall.Room1.IsNone();
#pragma warning restore CS0618 // Type or member is obsolete
				}

				if ( isOuterSideExterior || isInnerSideExterior )
				{
					LineSegs pExtLines = new LineSegs();
					if ( !wall.IsArcedWall )
					{
						LineSeg pExtWallLine = wall.GetSurfaceLine( isOuterSideExterior ? 0 : 1 ); // queried
						pExtLines.Add( pExtWallLine );
					}
					else
					{
						// Arced walls are approximated by their surface polygons, taking the first
						// side of each as one straight rim board.
						Polygons pExtWallPolys = wall.GetSurface( isOuterSideExterior ? 0 : 1 ).GetArcedSurfacePolys();
						foreach ( Polygon pWallPoly in pExtWallPolys )
						{
							pExtLines.Add( pWallPoly.GetSide( 0 ) );
						}
					}

					foreach ( var line in pExtLines )
					{
						AddRimBoard( section, line );
					}
				}
			}

			for ( int i = 0; i < section.HolePolys.Count; i++ )
			{
				Polygon holePoly = section.HolePolys[i];
				for ( int j = 0; j < holePoly.Count; j++ )
				{
					LineSeg wallLine = holePoly.GetSide( j );
					// Cross beams exist at this point only from AddJoists on this and earlier
					// sections, so hole edges covered by them get no rim board.
					if ( !LineOnBeam( wallLine, _crossBeams ) )
					{
						AddRimBoard( section, wallLine );
					}
				}
			}
		}

		/// <summary>
		/// Pads the level's bounding cube by BOUNDING_RECT_PADDING on every side and converts
		/// low/high corners to origin plus size.
		/// </summary>
		private SketchRect GetBoundingRect()
		{
			var cube = _pLevel.GetBoundingCube( null );
			double loX = cube.LoX - BOUNDING_RECT_PADDING;
			double loY = cube.LoY - BOUNDING_RECT_PADDING;
			double hiX = cube.HiX + BOUNDING_RECT_PADDING;
			double hiY = cube.HiY + BOUNDING_RECT_PADDING;
			return new SketchRect( loX, loY, hiX - loX, hiY - loY );
		}

		/// <summary>
		/// Removes joists that duplicate a rim board: a parallel rim board whose start point lies
		/// within half its depth minus 1 of the joist's start point in XY, with overlapping Z
		/// ranges. Example: a joist and rim board both at Z 2880 overlap because each minimum is
		/// within the other's range.
		/// </summary>
		private void RemoveOverlapingRim()
		{
			for ( int i = _joists.Count, j = 0; j < i; j++ )
			{
				FramingItem joist = _joists[j];

				List<FramingItem> rimBoards = _rimBoardQuadTree.GetItems( joist.QuadTreeRectangle );
				var joistVec = joist.CenterLine.GetVector();

				foreach ( FramingItem rimboard in rimBoards )
				{
					LineSeg rimBoardLine = rimboard.CenterLine;
					var rimBoardVec = rimBoardLine.GetVector();
					if ( !joistVec.IsEqualOrOpposite( rimBoardVec ) )
					{
						continue;
					}

					double offset = rimboard.GetActualDepth() * .5;

					PointD jPoint = joist.CenterLine.P0;
					PointD rbPoint = rimBoardLine.P0;
					PointD rbPoint1 = rimBoardLine.P1;
					double rbMinZ = Math.Min( rbPoint.Z, rbPoint1.Z );
					double rbMaxZ = Math.Max( rbPoint.Z, rbPoint1.Z );

					if ( rbPoint.IsEqualByDistanceXY( jPoint, offset - 1.0 ) )
					{
						bool overlaped = false;

						PointD jPoint1 = joist.CenterLine.P1;
						double jMinZ = Math.Min( jPoint.Z, jPoint1.Z );
						double jMaxZ = Math.Max( jPoint.Z, jPoint1.Z );

						if ( (jMinZ.LE( rbMinZ ) && jMaxZ.GE( rbMinZ )) ||
							 rbMinZ.LE( jMinZ ) && rbMaxZ.GE( jMinZ ) )
						{
							overlaped = true;
						}

						if ( overlaped )
						{
							// Decrementing both i and j keeps the joist shifted into slot j from
							// being skipped, and break stops testing the removed joist.
							_joists.RemoveAt( j );
							i -= 1;
							j -= 1;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// For each wall with a sill code, builds sill lines along the wall centre line lengthened
		/// by half the wall thickness at each end, e.g. a 3000 wall 150 thick gives a 3150 sill. A
		/// sill is placed when the outer side is exterior, when the inner side is exterior and the
		/// sill state is AUTO_SILL, or when the state is ADD_SILL.
		/// </summary>
		private void FindSillPlates( FloorFloorSection section )
		{
			SketchBuildNumberEnum buildNum = section.pRoom.GetLevel().BuildNumber;

			foreach ( Wall wall in section.pRoom.GetWalls() )
			{
				//wall not touching a hole in the floor - need to take poly.polys into account
				bool isOuterSideExterior;
				bool isInnerSideExterior;

				if ( buildNum >= SketchBuildNumberEnum.BUILD_2017_MAY_SU26 )
				{
					isOuterSideExterior = wall.IsSideExterior( 0 );
					isInnerSideExterior = wall.IsSideExterior( 1 );
				}
				else
				{
#pragma warning disable CS0618 // Type or member is obsolete
					isOuterSideExterior = wall.Room0.IsNone();
					isInnerSideExterior = wall.Room1.IsNone();
#pragma warning restore CS0618 // Type or member is obsolete
				}

				string sillType = wall.FoundationSill;
				if ( sillType != "NONE_OPTION" )
				{
					LineSegs sillLines = new LineSegs();
					if ( !wall.IsArcedWall )
					{
						LineSeg pSill = wall.GetCenterLine();
						pSill = pSill.Extend( wall.Thickness / 2.0, LineSeg.ExtendDirection.Both );
						sillLines.Add( pSill );
					}
					else
					{
						Polygons pSillWallPolys = wall.GetArcCenterPolys();
						foreach ( Polygon pWallPoly in pSillWallPolys )
						{
							LineSeg pSill = pWallPoly.GetSide( 0 );
							pSill = pSill.Extend( wall.Thickness / 2.0, LineSeg.ExtendDirection.Both );
							sillLines.Add( pSill );
						}
					}

					// The sill material is resolved per wall because each wall carries its own
					// sill code.
					var sillPlateItem = _iHost.LoadDDItemFromPersistName( "SKDDFSP", sillType, (long)section.pRoom.ID, section.pRoom.Name );

					if ( isOuterSideExterior || (isInnerSideExterior && wall.FoundationSillState == FoundationSillID.AUTO_SILL) )
					{
						foreach ( var line in sillLines )
						{
							AddSillPlate( section, line, sillPlateItem, wall );
						}
					}
					else if ( wall.FoundationSillState == FoundationSillID.ADD_SILL )
					{
						foreach ( var line in sillLines )
						{
							AddSillPlate( section, line, sillPlateItem, wall );
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds up to two cross beams, each a perpendicular line between the centre lines of the
		/// two doubled joists through one of the two points GetClosestPt returns; a point with no
		/// such line adds nothing.
		/// </summary>
		private void AddCrossBeams( FloorFloorSection section, IEnumerable<int> holes, FramingItem pJoist1, FramingItem pJoist2 )
		{
			// can't do sorting out where to split, holes-wise, the beams
			// we can pick up the ends of the beams from the joists...

			GetClosestPt( pJoist1, holes, section, out var pta, out var ptb );

			if ( FrameBase.GetPerpIntersectingLine( pta, pJoist1.CenterLine, pJoist2.CenterLine, out var a ) )
			{
				AddCrossBeam( section, a );
			}
			if ( FrameBase.GetPerpIntersectingLine( ptb, pJoist1.CenterLine, pJoist2.CenterLine, out var b ) )
			{
				AddCrossBeam( section, b );
			}
		}

		/// <summary>
		/// Collects where the line meets the outline and the holes. An outline side collinear with
		/// the line contributes both its endpoints, while hole sides contribute only proper
		/// crossings and record the hole index. Returns true when any point was found.
		/// </summary>
		private static bool GetIntersectionPoints(
			FloorFloorSection section,
			LineSeg line,
			GeomD intersectPoints,
			out HashSet<int> intersectedHoles )
		{
			intersectedHoles = new HashSet<int>();

			int polyCount = section.Poly.Count;
			for ( int i = 0; i < polyCount; i++ )
			{
				LineSeg l0 = section.Poly.GetSide( i );
				if ( line.IntersectsXY( l0, out uint x, out bool collinear, out var pt ) )
				{
					intersectPoints.AddPoint( pt );
				}
				else if ( collinear ) // tangential
				{
					pt = l0.P0;
					intersectPoints.AddPoint( pt );
					pt = l0.P1;
					intersectPoints.AddPoint( pt );
				}
			}

			// find the intersections with our floor holes that overlap our line
			for ( int i = 0; i < section.HolePolys.Count; i++ )
			{
				Polygon holePoly = section.HolePolys[i];

				for ( int j = 0; j < holePoly.Count; j++ )
				{
					LineSeg holeLine = holePoly.GetSide( j );
					if ( line.IntersectsXY( holeLine, out uint x, out bool collinear, out var pt ) )
					{
						intersectPoints.AddPoint( pt );
						intersectedHoles.Add( i );
					}
				}
			}

			return intersectPoints.Count != 0;
		}

		/// <summary>
		/// A point outside the outline returns false with inHole false; a point in any hole returns
		/// false with inHole true.
		/// </summary>
		private static bool IsPtInsideFloorPoly( FloorFloorSection section, PointD pt, out bool inHole )
		{
			inHole = false;
			if ( !section.Poly.IsPtInside( pt ) )
			{
				return false;
			}

			for ( int i = 0; i < section.HolePolys.Count; i++ )
			{
				if ( section.HolePolys[i].IsPtInside( pt ) )
				{
					inHole = true;
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Without a joist material the new item is returned but not stored. The centre line is
		/// lowered by half the joist width below the floor elevation.
		/// </summary>
		private FramingItem AddJoist( FloorFloorSection section, LineSeg joist )
		{
			FramingItem pJoist = new FramingItem();
			pJoist.Material = _joistItem;

			if ( pJoist.Material == null )
			{
				return pJoist;
			}

			pJoist.ObjectID = section.ObjectID;
			pJoist.CenterLine = joist.SetZs( section.FloorElev - pJoist.GetActualWidth() / 2.0 );

			_joists.Add( pJoist );

			return pJoist;
		}

		/// <summary>
		/// Sill plates sit below the joists: Z = floor elevation − (sill width / 2 + joist width).
		/// Example: elevation 3000, joist width 235, sill width 38 gives 3000 − (19 + 235) = 2746.
		/// A joist material is needed to read that offset, so without one no sill is stored.
		/// </summary>
		private FramingItem AddSillPlate( FloorFloorSection section, LineSeg sill, SKDDItem sillItem, Wall wall )
		{
			FramingItem pSill = new FramingItem();
			pSill.Material = _joistItem;

			if ( pSill.Material == null )
			{
				return pSill;
			}
			double zOffsetAddition = pSill.GetActualWidth();

			pSill.Material = sillItem;
			if ( pSill.Material == null )
			{
				return pSill;
			}

			pSill.ObjectID = section.ObjectID;
			pSill.CenterLine = sill.SetZs( section.FloorElev - (pSill.GetActualWidth() / 2.0 + zOffsetAddition) );

			_sillPlates.Add( pSill );

			return pSill;
		}

		/// <summary>
		/// Splits the last joist into a pair by moving it to one side by its vector scaled by half
		/// its depth and adding a copy moved the same amount to the other side; the copy is
		/// returned. Returns null when there are no joists yet.
		/// </summary>
		private FramingItem DoubleUpPreviousJoist( FloorFloorSection section )
		{
			if ( _joists.Count == 0 )
			{
				return null;
			}

			FramingItem pJoist1 = _joists[_joists.Count - 1];
			if ( pJoist1 == null )
			{
				return null;
			}

			double height = pJoist1.GetActualDepth();

			// offset it up and down - but first, save a reference to itself...

			var pCLTmp = pJoist1.CenterLine;

			var vec1 = pJoist1.CenterLine.GetVector() * (height / 2.0);

			var vec2 = vec1;
			vec1 = vec1.RotateXYMinus90();
			vec2 = vec2.RotateXY90();

			pJoist1.CenterLine = pJoist1.CenterLine.Translate( vec1 );

			pCLTmp = pCLTmp.Translate( vec2 );

			return AddJoist( section, pCLTmp );
		}

		/// <summary>
		/// Each rim board goes into both the list and the quad tree so the overlap pass can find
		/// it. Returns the rim board count, whether or not one was added.
		/// </summary>
		private int AddRimBoard( FloorFloorSection section, LineSeg rimboard )
		{
			FramingItem pRimBoard = new FramingItem();
			pRimBoard.Material = _rimBoardItem;
			if ( pRimBoard.Material != null )
			{
				pRimBoard.ObjectID = section.ObjectID;
				pRimBoard.CenterLine = rimboard.SetZs( section.FloorElev - pRimBoard.GetActualWidth() / 2.0 );
				_rimboards.Add( pRimBoard );
				_rimBoardQuadTree.Add( pRimBoard );
			}

			return _rimboards.Count;
		}

		// could be a joist, could be a beam, but only needs 2 ends - either skewed or dropped...
		private int AddCrossBeam( FloorFloorSection section, LineSeg beamLine )
		{
			// Returns the cross-beam count; nothing is added when no cross-beam material was
			// loaded.
			FramingItem pCrossBeam = new FramingItem();

			pCrossBeam.Material = _crossBeamItem;
			if ( pCrossBeam.Material != null )
			{
				pCrossBeam.CenterLine = beamLine.SetZs( section.FloorElev - pCrossBeam.GetActualWidth() / 2.0 );
				_crossBeams.Add( pCrossBeam );
			}

			return _crossBeams.Count;
		}

		/// <summary>
		/// Uses a strict comparison, so the first of equally long sides wins; if every side has
		/// zero length, PerpVec is left unchanged.
		/// </summary>
		private static void ChooseSide( FloorFloorSection section )
		{
			double maxLen = 0.0;

			for ( int i = 0, polyCount = section.Poly.Count; i < polyCount; ++i )
			{
				LineSeg pLine = section.Poly.GetSide( i );
				double currLen = pLine.GetLengthXY();
				if ( currLen > maxLen )
				{
					maxLen = currLen;
					section.PerpVec = pLine.GetVector();
				}
			}
		}

		private void ProduceTakeOffItems()
		{
			// Lumber
			ProduceJoists();
			ProduceRimBoard();
			ProduceCrossBeams();
			ProduceSheathing();
			ProduceSillPlates();
			// Collation runs once, after all categories have been appended.
			_materials.Collate();
		}

		// Sheathing
		private void ProduceSheathing()
		{
			var pl = _iHost.GetIPriceList( false );
			foreach ( KeyValuePair<string, int> sheathPair in _sheathing )
			{
				if ( sheathPair.Value != 0 )
				{
					IPLItem item = null;
					if ( pl != null )
					{
						item = pl.GetPLItem( sheathPair.Key );
					}

					if ( item != null )
					{
						var sheathing = new TakeOffItem( _isMetric );
						sheathing.LaborDesc = RC.GetStr( "SKFRAMEFLOOR_LABOR_DESC" );
						sheathing.Code = sheathPair.Key;
						sheathing.Desc = item.Description;
						if ( _isMetric )
						{
							sheathing.Qty = (sheathPair.Value * (2.9768));
						}
						else
						{
							sheathing.Qty = (sheathPair.Value * 32);
						}
						sheathing.Unit = TakeOffItemUnit.Sheets;
						sheathing.Ext["sheets"] = sheathPair.Value.ToString();
						sheathing.LinIDs = "";
						_materials.Add( sheathing );
					}
				}
			}
		}

		// Lumber Takeoff Items
		private TakeOffItemCollection ProduceJoists()
		{
			// Each Produce method cuts one item list into takeoff items, appends them to the
			// shared materials and returns them.
			var fic = new FramingItemCutter();
			TakeOffItemCollection newTakeOffItems = fic.GetTakeOffItems( _joists, _iHost, false );
			_materials.AddRange( newTakeOffItems );
			return newTakeOffItems;
		}
		// Sill Plates are Lumber too
		private TakeOffItemCollection ProduceSillPlates()
		{
			var fic = new FramingItemCutter();
			TakeOffItemCollection newTakeOffItems = fic.GetTakeOffItems( _sillPlates, _iHost, false );
			_materials.AddRange( newTakeOffItems );
			return newTakeOffItems;
		}

		private TakeOffItemCollection ProduceRimBoard()
		{
			var fic = new FramingItemCutter();
			TakeOffItemCollection newTakeOffItems = fic.GetTakeOffItems( _rimboards, _iHost, false );
			_materials.AddRange( newTakeOffItems );
			return newTakeOffItems;
		}

		// CrossBeams are lumber takeoff items
		private TakeOffItemCollection ProduceCrossBeams()
		{
			var fic = new FramingItemCutter();
			TakeOffItemCollection newTakeOffItems = fic.GetTakeOffItems( _crossBeams, _iHost, false );
			_materials.AddRange( newTakeOffItems );
			return newTakeOffItems;
		}

		#region IFloorFramer Members

		public void AddFloorSection( Room pRoom, RefLines beams )
		{
			// Without doLanding a concrete landing is framed at the plain room elevation.
			AddFloorSection( pRoom, beams, false );
		}

		public void AddFloorSection( Room pRoom, RefLines beams, bool doLanding )
		{
			FloorFloorSection pFloor = new FloorFloorSection();
			pFloor.pRoom = pRoom;

			// Elevation is the level floor plus the room offset; a staircase with no risers built
			// as a concrete landing is raised by its tread base height only when doLanding is set.
			double elev = pRoom.GetLevel().FloorElev + pRoom.FloorLevelOffset;
			if ( pRoom.IsA( TypeID.Staircase ) && (pRoom as Staircase).RiserCount == 0 &&
				(pRoom as Staircase).StaircaseConstruction == StaircaseFramingConstructionType.ConcreteLanding && doLanding )
			{
				elev += (pRoom as Staircase).TreadBaseHeight;
			}

			// get hole polys the polygons 
			Polygons holePolys = new Polygons();
			// Holes come from both hole sectors and hole shapes on the room surface, and all are
			// subtracted from sheathing and skipped by joists.
			foreach ( Sector s in pRoom.GetSectors() )
			{
				if ( s.Hole )
				{
					Polygon pPoly = s.InteriorPolygon;
					holePolys.Add( pPoly );
				}
			}

			foreach ( Shape shape in ShapeIterator.GetShapesOnSurface( pRoom ) )
			{
				if ( shape.Hole )
				{
					holePolys.Add( shape.GetPolygon() );
				}
			}

			Polygon poly = pRoom.GetRoomPolygon( true, true );
			pFloor.Poly.Set( poly );
			pFloor.JoistType = pRoom.GetFloorJoists();
			// A null material code is treated as "NONE_OPTION", which turns that part of the
			// layout off.
			pFloor.RimBoardType = pRoom.RimBoard == null ? "NONE_OPTION" : pRoom.RimBoard;
			pFloor.DoBeams = pRoom.FloorDoBeams;
			pFloor.CrossBeamType = pRoom.FloorBeams == null ? "NONE_OPTION" : pRoom.FloorBeams;
			pFloor.Center = pRoom.GetFloorCenters();
			pFloor.Sheathing = pRoom.FloorSheathing == null ? "NONE_OPTION" : pRoom.FloorSheathing;
			pFloor.Beams.AddRange( beams );
			pFloor.HolePolys.AddRange( holePolys );
			pFloor.FloorElev = elev;
			pFloor.ObjectID = pRoom.ID;

			// get orientation vec out
			PointD pointTmp = pRoom.FloorFrameOrientation;
			if ( pointTmp.X != 0 || pointTmp.Y != 0 ) // safety checking
			{
				pFloor.OrientVec = pointTmp; // orient vec is the opposite of our perpendicular vec
			}

			// The outline is cleaned of tails, duplicate points and collinear runs before its Z is
			// set to the floor elevation.
			pFloor.Poly.TrimTails();
			pFloor.Poly.RemoveDuplicatePointsXY();
			pFloor.Poly.CoalesceColinearSidesXY();
			pFloor.Poly.SetZs( elev );

			_floorSections.Add( pFloor );
		}

		public int GetJoists( FramingItems joists )
		{
			// Each Get method appends to the caller's collection and returns the size of this
			// framer's list, not of the caller's.
			joists.AddRange( _joists );
			return _joists.Count;
		}

		public int GetRimBoards( FramingItems rimboards )
		{
			rimboards.AddRange( _rimboards );
			return _rimboards.Count;
		}

		public int GetCrossBeams( FramingItems crossBeams )
		{
			crossBeams.AddRange( _crossBeams );
			return _crossBeams.Count;
		}

		public int GetSillPlates( FramingItems sillPlates )
		{
			sillPlates.AddRange( _sillPlates );
			return _sillPlates.Count;
		}

		#endregion
	}
}
