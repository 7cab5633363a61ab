/*
 * Part of the Wall class: it answers room-adjacency questions between walls, reads and writes bits
 * in the shared _flags field, and sets sheathing and railing on the wall's surfaces and
 * overlapping openings. It also does geometry work: it moves wall-polygon corners onto the center
 * polygon, builds a center polygon from the two vertices, returns an elevation-transformed surface
 * polygon, and builds the footing polygon on first request. The flag methods all share _flags, so
 * each setter changes only its own bit. The footing polygon is kept in _footingInfo between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreInterface;


namespace Sketch.Busi
{
	public partial class Wall : WallBase
	{
		#region Member Variables

		static readonly VariableDefs _varDefs = new VariableDefs();
		static readonly TypeIDs _typeIDs = InitTypeIDs();

		/// <summary>
		/// Holds a footing polygon plus a cap setting for each wall end; the polygon reference is
		/// readonly but its points can still change.
		/// </summary>
		[Serializable]
		class FOOTING_INFO
		{
			public readonly Polygon footingPoly = new Polygon();
			public bool capEnd0;
			public bool capEnd1;
		}

		#endregion

		#region Methods

		//------
		private void ExtendWallPolyToVertices(Polygons allWallPolys, Polygon centerPoly)
		{
			// Corners are moved only when both room slots return a room; a wall with either room
			// missing is left unchanged.
			bool hasRoom = true;
			for (int ii = 0; ii < 2; ++ii)
			{
				if (this.GetRoom(ii) == null)
				{
					hasRoom = false;
					break;
				}
			}
			if (hasRoom == true)
			{
				foreach (Polygon wallPoly in allWallPolys)
				{
					for (int ii = 0; ii < wallPoly.Count; ++ii)
					{
						// Only polygon sides parallel to the vector (0,1,0), in either direction,
						// are processed.
						PointD Z = new PointD(0, 1, 0);
						LineSeg wallPolySide = wallPoly.GetSide(ii);
						PointD wallPolySideVec = wallPolySide.GetVector();

						// The clone is taken before any point on this side moves, so neighbor
						// lookups see the corners as they were when this side's work began.
						Polygon clone = new Polygon(wallPoly);
						if (wallPolySideVec.IsEqualOrOpposite(Z))
						{
							for (int jj = 0; jj < 2; ++jj)
							{
								// get 2 points of wallPolySide
								PointD wallPolySidePt = wallPolySide.GetPoint(jj);
								PointD wallPolySidePt_other = wallPolySide.GetPoint(SktMathExt.Other(jj));

								// get index of wallPolySide point via comparison with Polygon wallPoly's points
								int index = -1;
								for (int kk = 0; kk < wallPoly.Count; ++kk)
								{
									PointD wallPolyPt = wallPoly[kk];
									if (wallPolySidePt == wallPolyPt)
									{
										index = kk;
										break;
									}
								}

								// get the other pt via index of wallPoly
								PointD wallPolyAltPt = clone.CircGetPoint(index - 1);
								if (wallPolyAltPt == wallPolySidePt_other)
								{
									wallPolyAltPt = clone.CircGetPoint(index + 1);
								}

								// make a ray
								PointD ray_vec = wallPolySidePt - wallPolyAltPt;
								// The ray runs from the neighbor through the corner and reaches
								// MaxWallThickness times that edge's length; for an edge of length
								// 2 it reaches 2×MaxWallThickness from the neighbor.
								PointD ray_PtToExtend = wallPolyAltPt + ray_vec * DimDefs.MaxWallThickness;

								// create a linesegment to intersect with centerPoly
								LineSeg rayLnSeg = new LineSeg(wallPolyAltPt, ray_PtToExtend);

								for (int ll = 0; ll < centerPoly.Count; ++ll)
								{
									LineSeg centerPoly_Side = centerPoly.GetSide(ll);
									PointD centerPolySideVec = centerPoly_Side.GetVector();
									// Center sides that contain either point are skipped, so the
									// corner is not snapped onto a line it already touches.
									if (centerPolySideVec.IsEqualOrOpposite(Z) &&
										!centerPoly_Side.IsPtOnSegXY(wallPolyAltPt) &&
										!centerPoly_Side.IsPtOnSegXY(wallPolySidePt))
									{
										// The center side is lengthened before the test so that
										// short center sides can still meet the ray.
										centerPoly_Side = centerPoly_Side.ExtendLarge();
										PointD intersectionPt;
										uint test;
										bool crossFound;
										if (centerPoly_Side.IntersectsXY(rayLnSeg, out test, out crossFound, out intersectionPt) == true)
										{
											// The first center side the ray crosses wins, and the
											// corner is moved to the crossing point.
											wallPoly.SetPoint(index, intersectionPt);
											break;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		//------
		public double CalculateVolumeQty()
		{
			// Volume is area times thickness; for example, an area of 20 and a thickness of 0.5
			// gives 10.
			return CalculateAreaQty() * this.Thickness;
		}

		//------
		public Polygon GetFloppedSurfacePoly(int side)
		{
			Transform T = new Transform();
			Polygon poly = GetSurfacePoly(side);
			// The transform for the given side is written into T, and T is then applied to the
			// polygon in place.
			this.GetElevationTransforms(T, null, side);
			poly.Transform(T);
			return poly;
		}

		//------
		public void ResetSurfaces()
		{
		}

		//------
		public double GetMinDistSquared()
		{
			// 63.5 squared.
			return 4032.25;
		}

		//------
		public bool SharesRoomWith(Wall other)
		{
			return (this.Room0 == other.Room0 || this.Room0 == other.Room1 ||
					this.Room1 == other.Room0 || this.Room1 == other.Room1);
		}

		//------
		public bool SharesInteriorRoomWith(Wall other)
		{
			// The loose wall only has one room adjacent to it.
			bool isLooseWall = this.IsFreeStanding();
			// A free-standing wall with no room on either side never shares an interior room.
			if (isLooseWall == true && Room0.IsNone() == true && Room1.IsNone() == true)
			{
				// Do not let SharesInteriorRoomWith return true when there are no interior rooms on either side.
				return false;
			}
			// If ((this wall's room0 is valid or this wall is a LooseWall) AND
			//	 (this wall's room0 is one of the other's rooms))
			// OR the same for this wall's room1
			return (((this.Room0.IsValid() || isLooseWall == true) && (this.Room0 == other.Room0 || this.Room0 == other.Room1)) ||
					((this.Room1.IsValid() || isLooseWall == true) && (this.Room1 == other.Room0 || this.Room1 == other.Room1)));
		}

		//------
		public bool FaceSameRooms(Wall other)
		{
			// True when each of this wall's rooms appears among the other wall's rooms, in either
			// order; (A,B) against (B,A) gives true.
			return ((this.Room0 == other.Room0 || this.Room0 == other.Room1) &&
					(this.Room1 == other.Room1 || this.Room1 == other.Room0));
		}
		//------
		public SktID GetSharedRoom(Wall other)
		{   // Returns the shared room.
			// When Room0 matches neither of the other wall's rooms, Room1 is returned without
			// being compared.
			if (this.Room0 == other.Room0 || this.Room0 == other.Room1) return this.Room0;
			return this.Room1;
		}

		#region Setters/Getters

		//------
		public bool IsRoof()
		{
			return SktMath.IsFlagOn(this._flags, (uint)FlagBit.IsRoof);
		}

		//------
		public bool IsAttached()
		{
			return SktMath.IsFlagOn(this._flags, (uint)FlagBit.WallEndAttached);
		}
		public void SetAttached(bool attached)
		{
			SktMath.AssignFlag(ref _flags, (uint)FlagBit.WallEndAttached, attached);
		}

		//------
		public bool IsEndAttached(int end)
		{
			// End 0 reads End0Attached; any other value reads End1Attached, so end 1 and end 5
			// give the same result.
			return SktMath.IsFlagOn(this._flags, (end == 0 ? (uint)FlagBit.End0Attached : (uint)FlagBit.End1Attached));
		}
		public void SetEndAttached(int end, bool attached)
		{
			SktMath.AssignFlag(ref _flags, (end == 0 ? (uint)FlagBit.End0Attached : (uint)FlagBit.End1Attached), attached);
		}

		//------
		public bool HasSurfaces()
		{
			Polygon poly0 = this.GetSurface(0).GetSurfacePolyNoCopy();
			Polygon poly1 = this.GetSurface(1).GetSurfacePolyNoCopy();
			// Both surfaces need at least three points, the smallest count that forms a polygon.
			return (poly0.Count >= 3 && poly1.Count >= 3);
		}

		//------
		public bool IsRefObjEdge()
		{
			return SktMath.IsFlagOn(this._flags, (uint)FlagBit.IsRefObjEdge);
		}

		//------
		public void SetRefObjEdge(bool flag)
		{
			SktMath.AssignFlag(ref this._flags, (uint)FlagBit.IsRefObjEdge, flag);
		}

		//------
		public void SetHole(bool flag)
		{
			SktMath.AssignFlag(ref this._flags, (uint)FlagBit.IsHole, flag);
		}

		//------
		public bool IsHole()
		{
			return SktMath.IsFlagOn(this._flags, (uint)FlagBit.IsHole);
		}

		//------
		public void SetOnWall(bool flag)
		{
			SktMath.AssignFlag(ref this._flags, (uint)FlagBit.IsOnWall, flag);
		}

		//------
		public void SetBearing(bool bearing)
		{
			// StudCenter is reset only when the bearing value actually changes; setting the same
			// value leaves it as it is.
			if (bearing != this._bearing)
			{
				// This will cause the default Stud Center to be changed whenever the Structure Type is changed.
				this.StudCenter = FramingCenterID.FRMC_TWENTIFOUR;
			}
			this._bearing = bearing;
		}

		//------
		public Polygon GetFootingPoly()
		{
			// The polygon is built only when a footing construction is set and no polygon has been
			// built yet, or the stored one is empty.
			if (this.FootingConstruction != FootingConstructionID.FC_NONE)
			{
				if (this._footingInfo == null || this._footingInfo.footingPoly.IsEmpty() == true)
				{
					this.CreateFootingPoly();
				}
			}
			// This returns null when no footing info exists. With FC_NONE it returns whatever
			// polygon was stored before.
			return this._footingInfo?.footingPoly;
		}

		public void SetFrameEnd(int end, END_TYPE endType)
		{
			_frameEnds[end] = endType;
		}
		public END_TYPE GetFrameEnd(int end)
		{
			return _frameEnds[end];
		}

		#endregion // Setters/Getters		

		public string GetSheathing()
		{
			// Side 0 is preferred when both sides are exterior; if neither side is exterior, an
			// empty string is returned.
			if (this.IsSideExterior(0))
				return GetSheathing(0);
			else if (this.IsSideExterior(1))
				return GetSheathing(1);
			else
				return string.Empty;
		}

		public void SetSheathing(string code)
		{
			// A wall that is not free-standing gets sheathing only on its first exterior side, and
			// nothing is set when neither side is exterior; a free-standing wall gets it on both
			// sides.
			if (!IsFreeStandingOnLevel())
			{
				if (this.IsSideExterior(0))
					SetSheathing(0, code);
				else if (this.IsSideExterior(1))
					SetSheathing(1, code);
			}
			else
			{
				SetSheathing(0, code);
				SetSheathing(1, code);
			}
		}

		public void SetSheathing(int side, string code)
		{
			// A null code is stored as "NONE_OPTION".
			GetSurface(side).Sheathing = code == null ? "NONE_OPTION" : code;
		}

		public void TurnOnRailingForStaircaseSides()
		{
			// Every overlapping opening gets a rail, whatever room it faces.
			foreach (WallOpening op in this.GetAllOverlappingWallOpenings())
			{
				op.HasRail = true;
			}

			foreach (WallSurface surface in this.GetWallSurfaces())
			{
				Room room = surface.GetRoom();
				bool isStaircaseSide = (room != null && room.IsA(TypeID.Staircase));
				// Surfaces not facing a staircase room have their rail cleared here.
				surface.HasRail = isStaircaseSide;
			}
		}

		public void TurnOffRailingForNonStaircaseSides()
		{
			// Only non-staircase surfaces are changed; staircase sides and openings keep their
			// current rail setting.
			foreach (WallSurface surface in this.GetWallSurfaces())
			{
				Room room = surface.GetRoom();
				if (room == null || !room.IsA(TypeID.Staircase))
				{
					surface.HasRail = false;
				}
			}
		}

		public bool IsRailingConstructionTurnedOn()
		{
			bool result = false;

			// isolate out the wall surfaces
			IEnumerable<WallSurface> wallSurfaces = this.GetWallSurfaces();

			// Check if the  construction is turned on from wall surface
			foreach (WallSurface wallSurface in wallSurfaces)
			{
				// A surface counts only if it has a rail and the rail construction is Framed.
				if (wallSurface.HasRail == true && wallSurface.RailProps.RailConstruction == RailFramingConstructionType.Framed)
				{
					result = true;
					break;
				}
			}

			// If the construction is not turned on from wall surface, then check from window opening
			if (result == false)
			{
				// get all window openings
				IEnumerable<WallOpening> windowOpenings = this.GetAllOverlappingWallOpenings();
				// Openings are checked only when no surface already met the condition.
				foreach (WallOpening windowOpening in windowOpenings)
				{
					if (windowOpening.HasRail == true && 
						windowOpening.RailProps.RailConstruction == RailFramingConstructionType.Framed &&
						result == false)
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		//------
		public bool IsArcWallOnDeck(Level level)
		{
			LineSeg wallPolySideFront = this.GetSurfaceLine(0);
			LineSeg wallPolySideBack = this.GetSurfaceLine(1);

			// get deck poly
			foreach (Deck deck in level.GetDecks())
			{
				Polygon deckPoly = deck.InteriorPolygon;
				for (int ii = 0; ii < deckPoly.Count; ++ii)
				{
					LineSeg deckOuterLine = deckPoly.GetSide(ii);
					// True as soon as any side of any deck's interior polygon lies along the front
					// (side 0) or back (side 1) surface line.
					if (deckOuterLine.IsSegOnSegXY(wallPolySideFront) || (deckOuterLine.IsSegOnSegXY(wallPolySideBack)))
					{
						return true;
					}
				}
			}
			return false;
		}

		//------
		public void DeriveCenterPolyFromVerts(double bottomZ)
		{
			LevelVertex vertex0 = this.GetVertex(0);
			LevelVertex vertex1 = this.GetVertex(1);

			// With a missing vertex, CenterPoly is left unchanged.
			if (vertex0 == null || vertex1 == null)
			{
				return;
			}

			PointD p0 = vertex0.Point.SetZ(bottomZ);
			PointD p1 = vertex1.Point.SetZ(bottomZ);
			PointD p2 = p0.AddZ(this.GetSurfaceHeight(0));
			PointD p3 = p1.AddZ(this.GetSurfaceHeight(1));
			// The corner order runs bottom p0→p1, then up to p3, then across to p2, so the edges
			// do not cross. For vertices (0,0) and (10,0), bottomZ 0 and heights 8 and 9, this
			// gives (0,0,0), (10,0,0), (10,0,9), (0,0,8).
			Polygon newCenterPoly = new Polygon(p0, p1, p3, p2);
			this.CenterPoly = newCenterPoly;
		}

		#endregion
	}
}
