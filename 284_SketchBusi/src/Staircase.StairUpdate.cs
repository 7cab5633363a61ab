namespace Sketch.Busi;

using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;

public partial class Staircase : Room
{
	/// <summary>
	/// Rebuilds AllStairs by stepping a tread line across the room polygon and cutting one tread
	/// off per step. roomPoly is changed in place: each cut leaves only the remaining part, and at
	/// the end it holds the top tread.
	/// </summary>
	public void UpdateStairs( Polygon roomPoly )
	{
		AllStairs.Clear();
		
		if( _badStairs != null )
			_badStairs.Clear();
		
		// The angled layout needs a center point before the start and end points can be found. The
		// first pass uses straight-layout points only to place a default center.
		if( _angledTreads && _angledTreadCenterPt == null )
		{
			
			if( !GetStartAndEndPoints( roomPoly, false, out PointD sp, out PointD ep ) )
				return;
			
			SetDefaultAngleTreadCenterPT( sp, ep );
		}

		// locations in world coords
		if( !GetStartAndEndPoints( roomPoly, _angledTreads, out _startPt, out _endPt ) )
			return;
		
		// With a stair below, the first step advances without a rise (altRiser has no Z). The
		// bottom riser then belongs to the lower flight, and no under-tread riser is built for the
		// first stair.
		_stairBelow = GetConnectedStairBelow() != null;
		
		double turnAngle = 0;
		if( _angledTreads )
		{
			// calc the turn angle between stairs
			uint riserCount = TreadCount;
			SetAngledOrientation( _startPt,0 );
			if( _angledTreadCenterPt != null )
			{
				// total angle of rotation
				double turnDeg = ((PointD)_angledTreadCenterPt).AngularDistanceXY( _startPt, _endPt, _angledTreadCW );
				// The sweep is split evenly over the risers. For example, a 90 degree sweep with 6
				// risers turns 15 degrees per tread. With 0 or 1 riser, the whole sweep is used as
				// one turn.
				if( riserCount > 1 )
					turnAngle = turnDeg / riserCount;
				else
					turnAngle = turnDeg;
			}
		}
		
		// riser vector
		PointD riser = _orientation * (TreadWidth - TreadOverhang);
		PointD altRiser = riser;
		riser = riser.SetZ( RiserHeight );
		
		// tread vector
		PointD tray = _orientation.RotateXY90();

		// set start location near base height
		_startPt = _startPt.SetZ( StairStartHeight );

		PointD curTreadPt = _startPt;

		PointD orig = PointD.Origin;
		LineSeg prevTread;
		LineSeg nextTread;
		if( _angledTreads )
		{
			if( _angledTreadCenterPt != null )
				orig = _angledTreadCenterPt.Value;

			nextTread = new LineSeg(orig,curTreadPt);
			// Clockwise flights rotate the other way. This negated value is used for every later
			// rotation, including the small probe rotation and the final step back.
			if( _angledTreadCW ) turnAngle = -turnAngle;
			// The tread ray is flattened to Z 0 so that the XY rotations about the center work on
			// a level line.
			nextTread = nextTread.SetZs( 0 );
			prevTread = nextTread;
			nextTread = nextTread.RotateXY( Angle.ToTurnDegrees( turnAngle ), orig );

			curTreadPt += !_stairBelow ? riser : altRiser;
		}
		else
		{
			prevTread = new LineSeg( curTreadPt, tray, TreadWidth - TreadOverhang );
			curTreadPt += !_stairBelow ? riser : altRiser;
			nextTread = new LineSeg( curTreadPt, tray, TreadWidth - TreadOverhang );	// stright
		}

		// The ray is made long enough to cross the whole room. Angled rays grow outward from the
		// center only, so they never reach the opposite side of the arc. Straight rays grow both
		// ways.
		nextTread = nextTread.Extend( 304800, _angledTreads ? LineSeg.ExtendDirection.End1 : LineSeg.ExtendDirection.Both); // +| or -| XY
		
		bool first = true;

		LineSegs risersStillToFind = new ();
		Polygons intPolys = new ();
		Polygons nonIntPolys = new ();
		bool? interiorOnly = null;

		// Each pass splits the remaining room along the ray. The loop ends when the ray misses, or
		// when the cut leaves nothing on one side.
		while( roomPoly.LineSegIntersectXY( nextTread, intPolys, nonIntPolys, true ) )
		{
			if( intPolys.Count == 0 || nonIntPolys.Count == 0 )
				break;
			
			// if the ray interects a polygon side,
			// split the tread into interior and exterior polygons
			// set the tread to the interior polygon
			// the ray only intersects a tread at the count is more than 2
			if( interiorOnly == null )
			{
				LineSeg interiorLinePostProcess = nextTread;
				if( _angledTreads )
				{
					interiorLinePostProcess = interiorLinePostProcess.RotateXY( Angle.ToTurnDegrees( 0.1 * Math.Sign( turnAngle ) ), orig );
				}
				else
				{
					PointD translateBy = riser * 0.01;
					interiorLinePostProcess = interiorLinePostProcess.Translate( translateBy );
				}

				interiorOnly = nonIntPolys[0].LineIntersectXY( interiorLinePostProcess, new Polygons(), new Polygons() );
			}
			
			roomPoly.Set( interiorOnly.Value ? nonIntPolys[0] : intPolys[0] );
			Polygon? tread = interiorOnly.Value ? intPolys[0] : nonIntPolys[0];
				
		
			// A cut that makes more than one piece on a side means the ray split the room into
			// separate regions. The extra pieces are kept in _badStairs at the current tread
			// height rather than used as treads. If both sides have extras, only the
			// non-intersecting extras are kept.
			if( intPolys.Count > 1 || nonIntPolys.Count > 1 )
			{
				if( _badStairs == null )
					_badStairs = new Polygons();
				
				// collect all the excess polys then add them to the room polygons list
				List<Polygon>? newPolys = null;
				if( intPolys.Count > 1 )
					newPolys = intPolys.GetRange( 1, intPolys.Count - 1 );
				
				if( nonIntPolys.Count > 1 )
					newPolys = nonIntPolys.GetRange( 1, nonIntPolys.Count - 1 );
	
				if( newPolys != null )
				{
					newPolys.ForEach( poly => poly.SetZs( curTreadPt.Z ) );
					_badStairs.AddRange( newPolys );
				}
			}
			
			// These lists are output parameters of the next intersection call, so they must be
			// empty before the loop repeats.
			intPolys.Clear();
			nonIntPolys.Clear();

			// create new stair, get the risers- risers are used to build walls and compare tread heights
			Stair stair = new Stair( riser.Z, first, false, prevTread );
			tread.SetZs( curTreadPt.Z );
			stair.Tread = tread;

			if( first )
			{
				first = false;
				
				if( !_stairBelow )
				{
					// The first tread's riser lies one rise below it. The tread is copied and
					// lowered so that its riser edge sits at floor level.
					Polygon treadUnder = new(tread);
					PointD pDown = new(0, 0, -riser.Z);
					treadUnder.Translate( pDown );
					stair.RiserLines.AddRange( FindRisers( treadUnder, stair.IntersectLine.GetVector(), nextTread, false, true ) );	// it's below so it's under the tread
				}
			}
			else
			{
				// set the riser lines
				stair.RiserLines.AddRange( risersStillToFind );
				// The riser for this stair is the shared edge found on the previous pass. Clearing
				// the list here hands each edge to exactly one stair.
				risersStillToFind.Clear();
			}

			AllStairs.Add( stair );

			// this is so the first and last stairs compute their intersect line to the full height of the stairs, not just their respective heights
			tread.CoalesceColinearSides();

			// the last line in the tread that's NOT also a line in the riser (includes the room walls themselves)
			LineSeg prevIntersectLine = LineSeg.Empty;
			// The shared edge is built from the first two tread vertices that lie on the ray,
			// within 0.001. If fewer than two are found, an empty segment is queued instead.
			List<PointD> eqPts = new();
			foreach( var v in tread )
			{
				if( !nextTread.IsPtOnLineXY( v, 0.001 ) )
					continue;
					
				eqPts.Add( v );	
				if( eqPts.Count == 2 )
				{
					prevIntersectLine = new LineSeg( eqPts[0], eqPts[1] );
					break;
				}
			}

			risersStillToFind.Add( prevIntersectLine );	
			
			// get the next ray
			prevTread = nextTread;

			if( _angledTreads )
				nextTread = nextTread.RotateXY( Angle.ToTurnDegrees( turnAngle ), orig );
			else
				nextTread = nextTread.Translate( riser );

			// For angled treads this rise carries the full riser vector, while the ray itself is
			// only rotated. So the treads still climb one RiserHeight per step.
			curTreadPt += riser;
		}

		// What is left of the room after the last cut is the top tread, at the height reached by
		// the loop.
		roomPoly.SetZs( curTreadPt.Z );
		Stair lastStair = new Stair( riser.Z, false, false, prevTread ) { Tread = roomPoly };
		// This only happens when the loop made no treads. The riser is then searched on the
		// lowered room.
		if( risersStillToFind.Count == 0 )
		{
			Polygon roomUnder = new(roomPoly);
			PointD pDown = new(0, 0, -riser.Z);
			roomUnder.Translate( pDown );
			risersStillToFind = FindRisers( roomUnder, lastStair.IntersectLine.GetVector(), nextTread, false, false ); 
		}

		lastStair.RiserLines.AddRange( risersStillToFind );
		AllStairs.Add( lastStair );

		// The end stair keeps the ray that lies past the top. The ray is stepped back one tread,
		// so the riser search is made along the last cut line.
		LineSeg oppositetread = nextTread;
		if( !_angledTreads )
		{
			PointD minusRiser = -riser.NoZ();
			nextTread = nextTread.Translate( minusRiser );
		}
		else
		{
			nextTread = nextTread.RotateXY( Angle.ToTurnDegrees( -turnAngle ), orig );
		}

		Stair endStair = new Stair( riser.Z, false, true, oppositetread ) { Last = true };
		endStair.RiserLines.AddRange( FindRisers( roomPoly, endStair.IntersectLine.GetVector(), nextTread, true, false ) );
		AllStairs.Add( endStair );
	}

	// Making this public for testing
	// This does the for loop above, but for just one point, line, or polygon.
	// The reason why it can't be used above is because we MUST have the nextTread line, but this doesn't need it,
	//  and we also need to ID the riser line to separate it from other lines
	public LineSegs FindRisers( Polygon poly, PointD stairVec, LineSeg oppositeTreadLine, bool lastStair, bool firstStair )
	{
		// Returns the riser edges of poly. Quick checks come first: a four-sided straight tread,
		// or an angled tread edge lying on a connecting stair wall. These return at most one edge.
		// Otherwise the result is all edges not on oppositeTreadLine and not on an arced wall.
		bool risersModified = false;
		LineSegs newRisers = new();
		int count = poly.Count;
		int pt0Ind;

		if( !_angledTreads )
		{
			// the first check is find the polygon that has 4 points
			// then look for the 2 lines that have the same angle
			// once we find that line, check that the lines perp distance is the width of the tread
			// if these two checks are met, that is the new riser line, we have to check the perp dist because we could run into the wrong line
			// (opposite of what we want) if the stairs are too small
			if( poly.Count == 4 )
			{
				for( int i = 0; i < count; i++ )
				{
					LineSeg currLine = poly.GetSide( i );
					PointD currVec = currLine.GetVector();

					// Only sides parallel to the stair direction count. The side on the opposite
					// tread line is skipped. A side whose perpendicular distance equals the tread
					// depth is the riser, which avoids picking the facing side on small stairs.
					if( oppositeTreadLine.IsSegOnSegXY(currLine, 0.001) ||
						!currVec.IsEqualOrOpposite( stairVec ) )
						continue;

					PointD currPt = currLine.P0;
					PointD closestPt = oppositeTreadLine.SnapPoint( currPt, 1e-6 );
					if( currPt.Distance2D( closestPt ).EQ( TreadWidth - TreadOverhang, 10 ) )
					{
						newRisers.Add( currLine );
						return newRisers;
					}
				}
			}
		}
		else
		{
			// to do angled stairs, select the walls connecting the stairwells
			// and check if we're drawing the risers from a straight side of the stairs to the arc'ed side of the stairs
			Walls walls = this.GetConnectingStairWalls();
			if( walls.Count == 2 )
			{
				for( int i = 0; i < count; i++ )
				{
					LineSeg currLine = poly.GetSide( i );
					PointD currVec = currLine.GetVector();
					foreach( Wall w in walls )
					{
						int side = w.GetSide( this.ID );
						LineSeg wRoomLine = w.GetSurfaceLine( side );
						PointD wallVec = wRoomLine.GetVector();
						if( wallVec.IsEqualOrOpposite( currVec ) )
						{
							PointD mp = currLine.GetMidPoint();
							// The projection parameter must fall inside the wall segment, and the
							// edge midpoint must lie within 1 unit of the wall surface.
							if( wRoomLine.SnapPointXY( mp, out PointD result, 1e-6 ).Range0_1() &&
								result.Distance2D( mp ) < 1.0 ) // less than 1mm apart
							{
								newRisers.Add( currLine );
								return newRisers;
							}
						}
					}
				}
			}
		}
		
		// Stays -1 if no side lies on the opposite tread line. In that case the fallback for the
		// last stair keeps every side.
		pt0Ind = -1;
		
		for( int i = 0; i < count; i++ )
		{
			LineSeg currLine = poly.GetSide( i );
			bool onSurface = oppositeTreadLine.IsSegOnSegXY(currLine, 0.001); // cur line pretty much equals one of the original lines

			if( onSurface )
			{
				pt0Ind = i;
			}
			else
			{
				// we found the tread that came off of the end of the walkway
				if( (lastStair | firstStair) )
				{
					// this should be our riser already and we don't want it to evaluate for any other reason
					PointD currLinePt0 = currLine.P0;
					PointD currLinePt1 = currLine.P1;

					// Edges of the first or last tread that touch the walkway line are left out.
					if( oppositeTreadLine.IsPtOnLineXY(currLinePt0) || oppositeTreadLine.IsPtOnLineXY(currLinePt1) )
						continue;
				}

				if( _angledTreads || 
					(poly.Count > 4) )
				{
					// check if we're pulling the current line from a CURVED surface, and not fetching all the lines if so
					IEnumerable<Wall> walls = GetWalls();

					bool onOffensiveArc = false;
					foreach( Wall w in walls )
					{
						if( w.IsArcedWall && !w.IsMissing() )
						{
							GeomD arcPoints = w.GetArcedSurfacePoints( 0 );
							for( int k = 0; k < arcPoints.Count - 1; k++ )
							{
								LineSeg arcLine = arcPoints.GetSide( k );
								if( currLine.IsSegOnSegXY( arcLine ) ) // don't add if it lies on this room's arced wall
								{
									onOffensiveArc = true;
									break;
								}
							}
							if( onOffensiveArc )
								break;
						}
					}

					if( ! onOffensiveArc )
					{
						if( !currLine.IsSegOnSegXY(oppositeTreadLine) )
						{
							newRisers.Add( currLine );
							risersModified = true;
						}
					}
				}
			}
		}

		
		// The top stair must end up with a riser. If nothing passed the filters, every side except
		// the one on the tread line is used.
		if( lastStair && newRisers.Count == 0 )
		{
			// grab everything but the isSegOnSegXY(opp,line)
			for( int i = 0; i < count; i++ )
			{
				if( i == pt0Ind )
					continue;

				LineSeg poly_i = poly.GetSide( i );
				newRisers.Add( poly_i );
			}
		}

		if( (_angledTreads && newRisers.Count > 1) && risersModified )
			newRisers = SortRiserLines( newRisers );
		
		return newRisers;
	}
	
	/// <summary>
	/// Orders the lines by angular distance from _startPt around the tread center, by insertion.
	/// Lines with the same distance as one already placed are dropped. Without a center, only the
	/// first line is returned.
	/// </summary>
	LineSegs SortRiserLines( LineSegs lines )
	{
		LineSegs orderedLines = new LineSegs();
		List<double> dists = new();

		orderedLines.Add( lines[0] );
		for( int i = 0; i < lines.Count; i++ )
		{
			LineSeg test = lines[i];
			PointD lineMidPt = test.GetMidPoint();

			if( _angledTreadCenterPt != null )
			{
				double d = ((PointD) _angledTreadCenterPt).AngularDistanceXY( _startPt, lineMidPt, _angledTreadCW );

				if( i == 0 )
					dists.Add( d );
				else if( d < dists[0] ) // it goes before the first item?
				{
					dists.Insert( 0,d );
					orderedLines.Insert( 0,test );
				}
				else if( d > dists[dists.Count - 1] ) // it goes after the last item?
				{
					dists.Add( d );
					orderedLines.Add( test );
				}
				else
				{
					for( int j = 1; j < dists.Count; j++ ) // it goes inbetween
					{
						if( d > dists[j - 1] && d < dists[j] )
						{
							dists.Insert( j,d );
							orderedLines.Insert( j,test );
							break;
						}
					}
				}
			}
		}
	   
		return orderedLines;
	}
	
	public void SetAngleTreadCenterPT( PointD newPt )
	{
		_angledTreadCenterPt = newPt.NoZ();
	}
	/// <summary>
	/// An arced wall takes priority: the center of the longest arc is used. Otherwise the center is
	/// placed 6096 units to one side (clockwise) or 12192 units to the other, measured from the
	/// start point along the rotated orientation.
	/// </summary>
	public void SetDefaultAngleTreadCenterPT( PointD startPt, PointD endPt )
	{
		bool ptFound = false;
		PointD ctPt = PointD.Origin;
		double arcRadius = -1;
		PointD tempArcCenter = PointD.Origin;

		foreach( Wall w in GetWalls() )
		{
			if( w.IsArcedWall )
			{
				double r = w.GetLength();
				if( r > arcRadius )
				{
					tempArcCenter = w.GetArcCenter();
					arcRadius = r;
				}
			}
			
			if( ptFound == false )
			{
				for( int end = 0; end < 2; end++ )
				{
					Room? room = w.GetRoom( end );
					if( room != null && room.ID != this.ID && room.IsA( TypeID.Staircase ) )
					{
						Staircase otherStairs = (Staircase) room;
						if( otherStairs.TreadBaseHeight.GE( this.TreadBaseHeight ) )
						{
							ctPt = otherStairs.GetRoomPolygon( false, true, !_hasArcedWall ).GetCenterPoint();
							ptFound = true;
							break;
						}
					}
				}
			}
		}

		// if there's an arc wall somewhere nearby, we use its center as the default
		if( arcRadius > 0 )
		{
			_angledTreadCenterPt = tempArcCenter;
		}
		else
		{
			// default the angled tread center pt 20' or 40' away from start point, to the L or right of the walkway
			Angle.Turn dir = _angledTreadCW ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0;
			double dist = _angledTreadCW ? 6096 : 12192;
			_angledTreadCenterPt = startPt + _orientation.RotateXY( dir ) * dist;
		}
		
		// The turn direction comes from which side of start to end the found point lies on. The
		// center is then placed again so that the default offset matches the new direction.
		LineSeg test = new LineSeg( startPt, endPt);
		if( ptFound )
			_angledTreadCW = !test.CCW( ctPt );
		
		if( arcRadius > 0 )
		{
			_angledTreadCenterPt = tempArcCenter;
		}
		else
		{
			Angle.Turn dir = _angledTreadCW ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0;
			double dist = _angledTreadCW ? 6096 : 12192;
			_angledTreadCenterPt = startPt + _orientation.RotateXY( dir ) * dist;
		}
	}

	public Polygons GetUnderStairsCeilingPolys()
	{
		Polygons ceilPolys = new Polygons();
		
		Polygon roomPoints = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
		// With at most one stair there are no panes to slope. The ceiling is the room outline, one
		// riser below the floor.
		if( AllStairs.Count <= 1 ) // there's only one pane (just return the full poly)
		{
			roomPoints.SetZs( this.FloorHeight - RiserHeight );
			ceilPolys.Add( roomPoints );
			return ceilPolys;
		}

		if( _angledTreads )
		{
			for( int i = 0; i < AllStairs.Count - 1; i++ )
			{
				Stair s0 = AllStairs[i];
				Stair s1 = AllStairs[i + 1];

				// if there's a stair below this one, don't draw anything, that part of the ceiling is jutting in under the treads above
				if( s0.First && _stairBelow )
				{
					ceilPolys.Add( new Polygon( s0.Tread ) );
					continue;
				}

				// if the stairs are going up, and this is the first STAIR, remove, or if this is the last tread and all the stairs are going down, remove
				if( s1.Last || s0.First )
				{
					// don't actually remove, make tread match the following tread, tread 2B -> tread 3 (for going up)
					Polygon newStairQuad = new Polygon( s0.Tread );
					LineSeg psl;
					double z;
					LineSeg oppLine;
					if( s0.First )
					{
						psl = s1.RiserLines[0];
						z = s0.Tread.P0.Z - s0.Height;
						oppLine = s0.IntersectLine;
					}
					else
					{
						if( s0.RiserLines.Count < 1 )
						{
							ceilPolys.Add( newStairQuad );
							continue;
						}
						psl = s0.RiserLines[0];
						z = s1.RiserLines[0].P0.Z;
						oppLine = s1.IntersectLine;
					}
					
					// set the new point to the opp line, and also to the new z value--this should make a perfect rectangle
					PointD? newPt = null;
					foreach( var pt in newStairQuad )
					{
						if( oppLine.IsPtOnSegXY( pt ) )
						{
							newPt = pt;
							break;
						}
					}

					if( newPt != null )
					{
						Polygon newStairTriangle = new Polygon();
						newStairTriangle.AddPoints( psl );
						PointD d2 = ((PointD) newPt).SetZ( z );
						newStairTriangle.AddPoint( d2 );
						PlaneEq planeEq0 = newStairTriangle.CalcPlaneEquation();
						newStairQuad.ProjectZToPlane( planeEq0 );
				   
					}
					ceilPolys.Add( newStairQuad );
					continue;
				}

				// we're somewhere in the middle of the walkway, so we're going to draw just two triangles above treads n and n+1
				PointD orig = PointD.Origin;
				if( _angledTreadCenterPt != null )
					orig = (PointD) _angledTreadCenterPt;

				PointD pt0 = ((PointD) s1.RiserLines[0].P0);
				PointD pt1 = ((PointD) s1.RiserLines[0].P1);
				LineSeg ptSL = new LineSeg( orig, pt0 );
				// Of each riser's ends, the one nearer the center along the center ray is taken.
				// Two triangles are formed across treads n and n+1.
				PointD p0d = (ptSL.SnapTXY( pt0 ) < ptSL.SnapTXY( pt1 )) ? pt0 : pt1;

				// do negative direction
				pt0 = ((PointD) s0.RiserLines[0].P0);
				pt1 = ((PointD) s0.RiserLines[0].P1);
				ptSL = new LineSeg( orig, pt0 );
				PointD p1d = (ptSL.SnapTXY( pt0 ) > ptSL.SnapTXY( pt1 )) ? pt0 : pt1;

				Polygon newStairTriangle1 = new Polygon();
				Polygon newStairTriangle2 = new Polygon();

				newStairTriangle1.AddPoints( s0.RiserLines[0] );
				newStairTriangle1.AddPoint(  p0d );
				newStairTriangle2.AddPoints( s1.RiserLines[0] );
				newStairTriangle2.AddPoint(  p1d );

				// A tread with more than four corners is cut along the line between the two chosen
				// points. Each half is projected onto its own triangle's plane. If the cut is not
				// a clean two-way split, the flat tread is kept.
				if( ((GeomD) s0.Tread).Count > 4 )
				{
					Polygons interiorPolys = new Polygons();
					Polygons exteriorPolys = new Polygons();
					LineSeg extorgLine = LineSeg.CreateExtended( p1d, p0d, 5e2 * 12 * 25.4, LineSeg.ExtendDirection.Both );
					extorgLine = extorgLine.SetZs( ((GeomD) s0.Tread).P0.Z );
					if( s0.Tread.LineIntersectXY( extorgLine, interiorPolys, exteriorPolys )
						&& interiorPolys.Count == 1 && exteriorPolys.Count == 1 )
					{
						PlaneEq planeEq = newStairTriangle1.CalcPlaneEquation();
						PlaneEq planeEq2 = newStairTriangle2.CalcPlaneEquation();

						((GeomD) interiorPolys[0]).ProjectZToPlane( planeEq2 );
						((GeomD) exteriorPolys[0]).ProjectZToPlane( planeEq );

						ceilPolys.Add( interiorPolys[0] );
						ceilPolys.Add( exteriorPolys[0] );

					}
					else
					{
						Polygon uh = new Polygon( s0.Tread );
						ceilPolys.Add( uh );
					}
				}
				else
				{

					ceilPolys.Add( newStairTriangle1 );
					ceilPolys.Add( newStairTriangle2 );
				}
			}
		}
		else
		{
			ceilPolys.Add( GetSlopedCeilingPoly(true) );
		}
		return ceilPolys;
	}
	
	public void GetStairPlaneEq( out PlaneEq eq )
	{
		GetStairPlaneEq( out eq, null, null );
	}
	
	/// <summary>
	/// The plane passes through the first riser height at the start and the last riser height at
	/// the end. A third point 5 feet across the flight fixes the tilt. A flight with a stair below
	/// gains one extra riser at the top. adjustVec shifts all three points.
	/// </summary>
	public void GetStairPlaneEq( out PlaneEq eq, Polygon? roomPoly, PointD? adjustVec )
	{
		// find the first/last stair lines, the first/last line from the first/last rect, then find next vec by rotating it around 1/4 turn,
		// then find the EQ for both
		if( roomPoly == null )
			roomPoly = GetRoomPolygon(false, false, !_hasArcedWall, true, null);

		if( GetStartAndEndPoints( roomPoly, false, out PointD sp, out PointD ep ) )
		{
			if( AllStairs.Count == 0 )
			{
				eq = new PlaneEq();
				return;
			}

			int firstI = 0;
			Stair firstStair = AllStairs[firstI];
			// Stairs without risers are skipped from both ends. If none has a riser, an empty
			// plane equation is returned.
			for( ; firstStair.RiserLines.Count == 0 && firstI < AllStairs.Count - 1; firstI++,
				firstStair = AllStairs[firstI] ) { }

			int lastI = AllStairs.Count - 1;
			Stair lastStair = AllStairs[lastI];
			for( ; lastStair.RiserLines.Count == 0 && lastI > 0; lastI--,
				lastStair = AllStairs[lastI] ) { }

			if( firstStair.RiserLines.Count == 0 || lastStair.RiserLines.Count == 0 )
			{
				eq = new PlaneEq();
				return;
			}
					
			double endRise = lastStair.RiserLines[0].P0.Z;
			if( _stairBelow )
			{
				endRise += RiserHeight;
			}
			
			sp = sp.SetZ( firstStair.RiserLines[0].P0.Z );
			ep = ep.SetZ( endRise );
			PointD t = sp + (_orientation.RotateXY90() * 5 * 12 * 25.4);
			Polygon p = new Polygon( sp, ep,t );
			if( adjustVec != null )
			{
				for( int i = 0; i < p.Count; i++ )
					p.AddVectToPoint( i, (PointD) adjustVec );
			}
					
			eq = p.CalcPlaneEquation();
			return;
		}
		eq = PlaneEq.Empty;
	}

	// simple: get the sloped CEILING for the stairs, above which to position the sloped walls.
	public Polygon GetSlopedCeilingPoly( bool below )
	{
		// No risers and below: the ceiling is the interior polygon, flat at tread base height.
		if( _riserCount == 0 & below )
		{
			Polygon p0 = new Polygon( _interiorPoly );
			p0.SetZs( p0.P0.Z + _treadBaseHeight );
			return p0;
		}

		Polygon stairCeilBoundary;
		PointD p0c, p1c;
		if( _riserCount == 0 )
		{
			stairCeilBoundary = new Polygon( _interiorPoly );
			stairCeilBoundary.GetMinMaxPoints( _orientation, out int minInd, out int maxInd );
			p0c = stairCeilBoundary.GetPoint( minInd );
			p1c = stairCeilBoundary.GetPoint( maxInd );
			p0c = p0c.AddZ( _treadBaseHeight + _baseCeilingHeight );
			p1c = p1c.AddZ( _treadBaseHeight + _topCeilingHeight );
		}
		else
		{
			stairCeilBoundary = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
			if( AllStairs.Count < 1 )
			{
				stairCeilBoundary.SetZs( _interiorPoly.P0.Z + _treadBaseHeight );
				return stairCeilBoundary;
			}

			Stair firstStair = AllStairs[0];
			Stair lastStair = AllStairs[AllStairs.Count - 1];

			GetStartAndEndPoints( stairCeilBoundary, false, out p0c, out p1c );
			p0c = firstStair.RiserLines.Count > 0 ? p0c.SetZ( firstStair.RiserLines[0].P0.Z ) : p0c.SetZ( StairStartHeight );

			if( lastStair.RiserLines.Count > 0 )
			{
				p1c = p1c.SetZ( lastStair.RiserLines[0].P0.Z );
			}

			// The ceiling above the stairs runs from the base ceiling height at the bottom to the
			// total rise plus the top ceiling height at the top.
			if( !below )
			{
				p1c = p1c.SetZ( p0c.Z + TotalRise + _topCeilingHeight );
				p0c = p0c.AddZ( _baseCeilingHeight );
			}
		}


		// find plane eq
		PointD t = p0c + (_orientation.RotateXY90() * 5 * 12 * 25.4);
		Polygon p = new Polygon( p0c, p1c, t );
		PlaneEq planeEq = p.CalcPlaneEquation();

		stairCeilBoundary.ProjectZToPlane( planeEq );
		return stairCeilBoundary;
	}
	

	// returns true if any of the riser lines intersects the input line, the new roof line is stored in z
	public bool IntersectsStairTop( LineSeg wallLine, double wallThickness, out double z )
	{
		Stair lastStair = AllStairs[AllStairs.Count - 1];
		foreach( var tempLine in lastStair.RiserLines )
		{
			LineSeg branchLine;
			if( tempLine.IsSegOnSegXY( wallLine, 0.001, false, wallThickness / 2, true, out branchLine ) )
			{
				// only trigger when the previous riser doesn't reach the wall line
				Stair prevStair = AllStairs[AllStairs.Count - 2];
				if( prevStair.RiserLines.Count > 0 && !prevStair.RiserLines[0].Extend( 5e2 * 12 * 25.4, LineSeg.ExtendDirection.Both ).IntersectsXY( wallLine ) )
				{
					z = tempLine.P0.Z + lastStair.Height;
					return true;
				}
			}
		}

		z = 0;
		return false;
	}
}
