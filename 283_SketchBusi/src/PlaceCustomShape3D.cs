/*
 * Places a custom shape on a host surface such as a wall, roof, room, exterior surface or the
 * floor level, either by drawing a new shape or by moving a cloned existing one. While drawing,
 * DoHover, EndDrag and AddPolyPoint move State from Initial into Rectangle or Polygon mode and
 * build _vertPoly from clicked points plus one trailing hover point. While moving, DoHover
 * transforms the shape's polygon onto the hovered surface. Validate checks that the polygon lies
 * within the host, and DisplayTemp draws it. Place then names the shape, attaches it to the
 * surface and sets its oriented polygon. Measurements report each side and its distance to the
 * host outline.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
	public class PlaceCustomShape3D : Place3D {
		Shape _shape;
		Polygon _vertPoly;
		/// <summary>
		/// Points up to this count are fixed clicks; any extra point beyond it is a hover point
		/// that AddPolyPoint and RemoveHoverPoint may drop.
		/// </summary>
		int _clickedShapePts; // # of clicked points.

		public ShapeOpState State { get; set; }
		/// <summary>
		/// Reference normal for a moved shape's stored polygon; Transform tilts the polygon from
		/// this plane onto the hovered surface.
		/// </summary>
		PointD  _origNormal = new PointD( 0.0, 0.0, 1.0 );

		/// <summary>
		/// Drawing mode: a new temporary RefShape named Shape1 is prepared, and State starts at
		/// Initial.
		/// </summary>
		public PlaceCustomShape3D( Document document ) :
		base( document ) {
			_vertPoly = new Polygon();
			AllowPlaceOnLevel = true;
			ObjectsManager manager = document.Manager;
			_shape = manager.CreateTempObject<RefShape>();
			_shape.Name = "Shape1";
			State = ShapeOpState.Initial;
		}

		/// <summary>
		/// Move mode: the shape is cloned with fresh IDs and the source is detached from its
		/// parent, so the clone is what gets placed.
		/// </summary>
		public PlaceCustomShape3D(Document document, Shape shape)
			: base(document) {
				_vertPoly = new Polygon();
				_origNormal = new PointD( 0.0, 0.0, 1.0 );
				_shape = shape.CloneWithNewIDs<Shape>();
				shape.DisconnectFromParent();
				_isMove = true;
				AllowPlaceOnLevel = true;
		}
		
		public override void DoHover( DisplayParams dp, Base pCand, PointD startPt, PointD endPt ) {
			_lastPosValid = true;
			// With no candidate, both points drop to the lowest floor level and that level becomes
			// the host.
			if( pCand == null ) {
				startPt = SnapToFloor( startPt );
				endPt = SnapToFloor( endPt );
				pCand = (Base) _floorLevel;
			}
			if( !(pCand is ICanHostShape ) ) {
				_hoverObj = null;
				_lastPosValid = false;
				_vertPoly.Clear();
				return;
			}
			// Arced walls cannot host a shape here, so the polygon is cleared and the position
			// marked invalid.
			if( pCand.IsA(TypeID.WallSurface) && ((WallSurface)pCand).GetWall().IsArcedWall ) {
				_hoverObj = null;
				_lastPosValid = false;
				_vertPoly.Clear();
				return;
			}
			// A surface of a roof wall is replaced by the roof wall itself, which later code
			// handles through its own polygons.
			if( pCand.IsA(TypeID.WallSurface) && ((WallSurface)pCand).GetWall().IsA( TypeID.RoofWall ) ) {
				pCand = ((WallSurface) pCand).GetWall();
			}
			_hoverObj = pCand;
			PointD normal, up;
			// The second output is the polygon's in-plane right axis; it is the direction the
			// rectangle corner is projected along below.
			GetLocalAxis( dp, pCand, out normal, out up );
			if( !_isMove && startPt != endPt ) {
				// A drag longer than 76.2 units in the Initial state commits to rectangle mode;
				// shorter drags end in polygon mode through EndDrag.
				if( State == ShapeOpState.Initial && endPt.Distance( startPt ) > 76.2 ) {
					State = ShapeOpState.Rectangle;
				}
				if( State == ShapeOpState.Rectangle ) {
					// Project the clicked point onto the surface to get another corner.
					PointD vector = PointD.Vector( startPt, endPt );
					// Example: start (0,0,0), end (100,50,0) and axis (0,1,0) give a projection of
					// 50, so the corners are (0,50,0) and (100,0,0), and the quad runs start,
					// (0,50,0), end, (100,0,0).
					double proj_vec_dist = vector.DotProduct( up );
					up *= proj_vec_dist;
					PointD pt1 = startPt + up;
					PointD pt2 = endPt - up;
					_vertPoly.SetAsQuad( startPt, pt1, endPt, pt2 );
					_clickedShapePts = _vertPoly.Count;
				}
				else if( State == ShapeOpState.Polygon ) {
					AddPolyPoint( endPt );
				}
			}
			else if( _isMove ) {
				// Align the new shape with the new Contain object;
				Polygon poly = _shape.Poly;
				// On a level the target point is raised by half the polygon's height, which keeps
				// the centred polygon resting on the floor rather than cutting through it.
				if( pCand.IsA( TypeID.Level ) ) {
					double z_extents = poly.GetBoundingCube().DeltaZ;
					endPt = endPt.AddZ( z_extents * 0.5 );
				}
				Transform( poly, endPt, normal, _origNormal );
				_vertPoly.Set( poly );
			}
			// Validation and measurements run only when there is a polygon to test.
			if( _vertPoly.Count > 0 ) {
				_lastPosValid = Validate( pCand );
				GetMeasurements( dp, pCand );
			}
		}
		/// <summary>
		/// Like the base GetLocalAxis, but without the roof flattening and the polygon output. It
		/// returns only the normal and right axis, both flipped together toward the camera.
		/// </summary>
		public static void GetLocalAxis( DisplayParams dp, Base pCand, out PointD normal, out PointD right ) {
			normal = new PointD( 0, 0, 1 );
			right = new PointD( 1, 0, 0 );
			if( pCand == null ) {
				return;
			}
			Polygon polygon = new Polygon();
			if( pCand.IsA( TypeID.Roof2 ) ) {
				Roof2 roof = (Roof2) pCand;
				SktFaceID face = roof.GetSelectedFace();
				if( face.IsValid() ) {
					roof.GetFacePolygon( face, polygon );
				}
			}
			else if( pCand.IsA( TypeID.RoofWall ) ) {
				Polygons polys = ((RoofWall)pCand).GetPolys();
				if( polys.Count != 0 ) {
					polygon = new Polygon( polys[0] );
				}
			}
			else if( pCand is IHasPolygon ) {
				polygon = ((IHasPolygon)pCand).GetPolygon();
			}
			if( polygon.Count > 0 ) {
				PointD start, to, up, normalizedVec;
				if( polygon.WindingXY() < 0 ) {
					polygon.Reverse();
				}
				normal = polygon.GetSurfaceNormal();
				polygon.GetLocalAxis( out up, out right );
				dp.view.GetCamera( out start, out to, out up );
				normalizedVec = PointD.NormalizedVector( start, to );
				if( normalizedVec.DotProduct(normal) > 0 ) {
					normal = -normal;
					right = -right;
				}
			}
		}
		/// <summary>
		/// The base type check comes first. A shape host is then resolved to its containing wall
		/// surface, exterior surface or group, and the polygon is tested against that host's
		/// outline.
		/// </summary>
		protected override bool Validate( Base pObj ) {
			if (!base.Validate(pObj)) {
				return false;
			}
			Polygon vertPoly = _vertPoly;
			Base surface = pObj;
			if( surface.IsA( TypeID.Shape ) ) {
				Shape shape = (Shape)surface;
				WallBase wall = shape.GetContainWall();
				if( wall != null ) {
					surface = (Base)wall.GetSurface( shape.ContainWallSurface );
				} else {
					Base ext_surface = shape.GetContainExteriorSurface();
					if( ext_surface == null ) {
						ext_surface = shape.GetGroup(); 
					}
					surface = ext_surface;
				}
			}
			// Only these host kinds are accepted; a Level passes without any containment test.
			if( surface == null || !surface.IsA( TypeID.Room ) && !surface.IsA( TypeID.Roof2 ) &&
				!surface.IsA( TypeID.WallSurface ) && !surface.IsA( TypeID.RoofWall ) && !surface.IsA( TypeID.RoofWireFace ) &&
				!surface.IsA( TypeID.ExteriorSurface ) && !surface.IsA( TypeID.Level ) ) {
				return false;
			}
			// Wall points and wall outlines are moved into the wall's elevation space together,
			// and every vertex must lie inside at least one wall polygon.
			if( surface.IsA( TypeID.WallSurface ) || surface.IsA( TypeID.RoofWall ) ) {
				bool is_wall_surface = surface.IsA( TypeID.WallSurface );
				Transform transform = new Transform();
				WallBase wall = is_wall_surface ? ((WallSurface) surface).GetWall() : (WallBase)surface;
				int side = is_wall_surface ? ((WallSurface) surface).Side : 0;
				wall.GetElevationTransforms( transform, null, side );
				GeomD pts = new Polygon();
				Polygons wall_polys = wall.GetSurfacePolys( side );
				pts.Set( vertPoly );
				pts.Transform( transform );
				wall_polys.Transform( transform );
				foreach( PointD check_pt in pts ) {
					bool inside_poly = false;
					foreach( Polygon wall_poly in wall_polys ) {
						if( wall_poly.IsPtInside( check_pt ) ) {
							inside_poly = true;
							break;
						}
					}
					if( !inside_poly ) {
						return false;
					}
				}
			}
			else if( surface.IsA( TypeID.Roof2 ) || surface.IsA( TypeID.RoofWireFace ) ) {
				GeomD pts = new GeomD( vertPoly );
				List<PointsInPoly> polyRelationships = PtInPoly.AllPointsInRoofOrWireFrameFace( surface.GetLevel(), pts );
				bool anyPtInside = false;
				for( int i = 0; i < polyRelationships.Count; ++i ) {
					if( polyRelationships[i] == PointsInPoly.ALL_IN_POLY ) {
						anyPtInside = true;
						break;
					}
				}
				if( !anyPtInside ) {
					return false;
				}
			}
			else if( surface.IsA( TypeID.Room ) ) {
				if( vertPoly.Count > 0 ) {
					if (!((Room)surface).InteriorPolygon.IsPolyInsidePoly(vertPoly, 0.001, true)) {
						return false;
					}
				}
			}
			else if( surface.IsA( TypeID.ExteriorSurface ) && vertPoly.Count > 0 ) {
				ExteriorSurface ext_surface = (ExteriorSurface) surface;
				Transform transform = new Transform();
				ext_surface.GetElevationTransforms( transform, null );
				Polygon copy_sfc_poly = ext_surface.GetSurfacePolyCopy();
				copy_sfc_poly.Transform( transform );
				Polygon copy_vert_poly = new Polygon( vertPoly );
				copy_vert_poly.Transform( transform );
				if( !copy_sfc_poly.IsPolyInsidePoly( copy_vert_poly, 0.001, true ) ) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Nothing is drawn below two points, and two points draw a single line. Otherwise an
		/// outline is drawn, offset toward the camera, in black when the position is valid and red
		/// when it is not.
		/// </summary>
		public override void DisplayTemp( DisplayParams dp ) {
			Polygon vertPolygon = _vertPoly;
			if( vertPolygon.Count < 2 ) {
				return;
			}
			dp.engine.BeginImmediateModeCapture();
			dp.engine.SetPenColor( _lastPosValid ? SysCore.STDCOLOR_BLACK : SysCore.STDCOLOR_RED );
			if( vertPolygon.Count < 3 ) {
				// We have a line
				LineSeg line = vertPolygon.GetSide(0);
				dp.engine.Line(line);
			} else {
				Polygon poly = new Polygon(vertPolygon);
				PointD normal = poly.GetSurfaceNormal();
				PointD start, to, up, normalized_vec;
				dp.view.GetCamera( out start, out to, out up );
				normalized_vec = PointD.NormalizedVector( start, to );
				if( normalized_vec.DotProduct( normal ) > 0 ) {
					normal = -normal;
				}
				PointD up_shift = normal * 127.0;  // pick a value that isn't near the surface itself.
				poly.Translate( up_shift );
				dp.engine.Polygon( poly, normal, RenderFillType.RFT_OUTLINE );
			}
			dp.engine.EndImmediateModeCapture();
		}
		/// <summary>
		/// Roof walls need any points. On a level a move is always accepted, and a drawn polygon's
		/// first two sides must each be at least 6.0 long. Other hosts accept any points or a
		/// pending item.
		/// </summary>
		public bool IsPolygonValid( Base pCand, bool withItem ) {
			if( pCand.IsA( TypeID.RoofWall ) ) {
				return _vertPoly.Count != 0;
			} else if( pCand.IsA( TypeID.Level ) ) {
				if( _isMove ) {
					return true;
				}
				if( _vertPoly.Count == 0 ) {
					return false;
				}
				const double DEFAULT_SIDE_LIMIT = 6.0;
				if( _vertPoly.Count > 2 ) {
					LineSeg first_side = _vertPoly.GetSide(0);
					LineSeg second_side = _vertPoly.GetSide(1);
					if (SktMathExt.LT(first_side.GetLength(), DEFAULT_SIDE_LIMIT) ||
						SktMathExt.LT(second_side.GetLength(), DEFAULT_SIDE_LIMIT)) {
						return false;
					}
				}
				return true;
			}
			return ( _vertPoly.Count != 0 ) || withItem;
		}
		public override TypeIDs GetValidTypes() {
			// allows any type
			return new TypeIDs();
		}
		/// <summary>
		/// Each guard returns null without changes: an invalid position, a host with no group or
		/// shape support, fewer than three points, or a polygon rejected by IsPolygonValid. Only
		/// after all checks does the shape get renamed, re-parented and given its polygon.
		/// </summary>
		public override Base Place(DisplayParams dp, Base pCand, bool withItem, out bool needsClearSelection) { 
			needsClearSelection = false;
			if( !_lastPosValid || !(pCand is IHasGroup) ) {
				return null;
			}
			IHasGroup valid_cand = (IHasGroup)pCand;
			if( _vertPoly.Count < 3 ) {
				return null;
			}
			Group surface_group = valid_cand.GetLocalGroup();
			if( surface_group == null ) {
				return null;
			}
			Level level = Shape.GetSurfaceLevel(pCand);
			if( !IsPolygonValid( pCand, withItem ) ) {
				return null;
			}
			if( !( pCand is ICanHostShape ) ) {
				return null;
			}
			ICanHostShape surface = (ICanHostShape) pCand;
			if( _vertPoly.Count == 0 ) {
				if( pCand.IsA( TypeID.RoofWall ) ) {
					return null;
				}
				_vertPoly = new Polygon(GetPolygon( surface, _shape.FaceID ));
			}
			// A top-level group is replaced by its parent; the result is used only for the
			// damaged-area check below.
			if (!surface_group.IsSubGroup()) {
				surface_group = surface_group.GetGroup();
			}
			// The shape's name is made unique against the names and codes on its level, and its
			// code is derived from that unique name.
			Namespace names = new Namespace();
			Namespace codes = new Namespace();
			level.GetDimensionedNamesAndCodes(names, codes, _shape.ID);
			String shpName = _shape.Name;
			names.Uniquify(ref shpName);
			_shape.Name = shpName;
			_shape.Code = Dimensioned.GetValidCodeFromName(level.Host, shpName, codes);
			_shape.MoveUnder(level);
			_shape.SetContainObject(pCand);
			// The polygon's winding is aligned with the host normal so the stored interior polygon
			// faces the same way as the surface.
			Polygon offsetPolygon = OffsetPolygon( _vertPoly, GetSurfaceNormal( surface, _shape, dp.view ) );
			_shape.SetInteriorPolygon( offsetPolygon );
			// Shapes in a damaged-area group have automatic stretching turned off.
			if( surface_group.IsA( TypeID.DamagedAreaShape ) ) {
				_shape.AutoStretch = false;
			}
			return _shape;
		}
		public override Boolean ShouldDisplayMeasurements() {
			return _measurements3d.Count > 0 && _vertPoly.Count > 0;
		}
		/// <summary>
		/// Produces two measurements per vertex, only in 3D, and only for a valid position over one
		/// of the listed host kinds.
		/// </summary>
		public override bool GetMeasurements( Measurements mmts, uint sets, bool is3D ) {
			if( !is3D ) {
				return false;
			}
			if( _hoverObj == null ) {
				return false;
			}
			Base pObj = _hoverObj;
			if( !_lastPosValid || !(
				pObj.IsA( TypeID.WallSurface ) || pObj.IsA( TypeID.Room ) ||
				pObj.IsA( TypeID.Roof2 ) || pObj.IsA( TypeID.RoofWall ) ||
				pObj.IsA( TypeID.RoofWireFace ) || pObj.IsA( TypeID.ExteriorSurface ) ) ) {
				return false;
			}
			// A quad gives eight measurements: IDs 0 to 3 are its sides, and IDs 4 to 7 measure
			// from each side outward to the host outline.
			int totalMeasurements = _vertPoly.Count * 2;
			for( int i = 0; i < totalMeasurements; i++ ) {
				mmts.Add( new LinearMeasurement( this, (MSR_TYPE) i, true, _document ) );
			}
			return true;
		}
		/// <summary>
		/// IDs below the vertex count return that side's endpoints. Higher IDs are reduced by the
		/// count and resolved against the host outline. Both kinds are offset along the polygon
		/// normal.
		/// </summary>
		public override Boolean GetLinearMeasurement( LinearMeasurement mmt, out PointD pt0, out PointD pt1 ) {
			pt0 = pt1 = PointD.Origin;
			if( mmt == null || !mmt.Is3D ) {
				return false;
			}
			if( _hoverObj == null ) {
				return false;
			}
			if( _vertPoly.Count < 3 ) {
				return false;
			}
			Base pObj = _hoverObj;
			PointD normal = _vertPoly.GetSurfaceNormal();
			int msrID = (int)mmt.GetID();
			if( msrID < _vertPoly.Count ) {
				LineSeg side = _vertPoly.GetSide(msrID);
				pt0 = side.P0;
				pt1 = side.P1;
				mmt.Container3D.Add( new LMC_OffsetAlongVec( normal, false, true, true ) );
				return true;
			} 
			// For example, with four vertices, ID 5 becomes 1 and measures from side 1 to the
			// host.
			msrID -= _vertPoly.Count;
			if( msrID < _vertPoly.Count ) {
				// find the place inside (not vertPoly) for the wall surface or zone.
				// It may be clockwise or counter-clockwise, so we can't trust the index.
				Polygons wall_polys = null;
				if( pObj.IsA( TypeID.RoofWall ) ) {
					wall_polys = ((RoofWall)pObj).GetSurfacePolys( 0 );
				} else {
					ICanHostShape rmm = pObj as ICanHostShape;
					if( rmm != null ) {
						wall_polys = new Polygons();
						Polygon poly = GetPolygon( rmm, _shape.FaceID );
						wall_polys.Add( poly );
					}
				}
				if (wall_polys != null) {
					MeasurableHelper.GetOutside3DMeasurementPoints( _vertPoly, wall_polys, msrID, out pt0, out pt1 );
				}
				mmt.Container3D.Add( new LMC_OffsetAlongVec( normal, false, true, true ) );
				return true;
			}
			return false;
		}

		/// <summary>Finish drag, and return if we are done with the shape.</summary>
		public bool EndDrag( PointD endPt ) {
			if( State == ShapeOpState.Initial ) {
				State = ShapeOpState.Polygon;
			}
			if( State == ShapeOpState.Rectangle ) {
				State = ShapeOpState.Finished;
			} else if( State == ShapeOpState.Polygon ) {
				AddPolyPoint( endPt );
				_clickedShapePts = _vertPoly.Count;
			}
			return State == ShapeOpState.Finished;
		}
		/// <summary>
		/// If the last point is a hover point beyond the clicked count, it is replaced. A point
		/// within 0.001 of the current last point is not added, which avoids zero-length sides.
		/// </summary>
		void AddPolyPoint(PointD pt) {
			if(_vertPoly.Count > 1 && _vertPoly.Count > _clickedShapePts) {
				_vertPoly.RemovePoint(_vertPoly.Count - 1);
			}
			if(_vertPoly.Count == 0 || _vertPoly[_vertPoly.Count - 1].Distance( pt ) >= 0.001) {
				_vertPoly.AddPoint( pt );
			}
		}

		/// <summary>
		/// Drops the trailing hover point, if any, so that only clicked vertices remain.
		/// </summary>
		public void RemoveHoverPoint() {
			if( _clickedShapePts < _vertPoly.Count ) {
				_vertPoly.RemovePoint(_vertPoly.Count - 1);
			}
		} // RemoveHoverPoint


		/// <summary>
		/// After the hover point is removed, fewer than three vertices abandons the shape by
		/// detaching it and returns false.
		/// </summary>
		public bool FinishCreatingVertices() {
			RemoveHoverPoint();
			if( _vertPoly.Count < 3 )  {
				_shape?.DisconnectFromParent();
				return false;
			}
			_hoverObj = null;
			if( _shape != null )
				_shape.HighlightedVertex = -1;
			return true;
		}
		/// <summary>
		/// Roofs use the requested face, roof walls their first polygon, and other polygon hosts
		/// their own outline; any other host gives null.
		/// </summary>
		public static Polygon GetPolygon(ICanHostShape surface, SktFaceID faceID = SktFaceID.None) {
			if (surface.IsA( TypeID.Roof2)) {
				return ((Roof2)(Base)surface).GetPolygon(faceID);
			}
			if (surface.IsA(TypeID.RoofWall)) {
				return ((RoofWall)surface).GetPolys()[0];
			}
			if( surface is IHasPolygon ) {
				return ((IHasPolygon)surface).GetPolygon();
			}
			return null;
		}
		public static Polygon GetSelectionPolygon( Base baseObj, ICanHostShape surface ){
			SktFaceID face_id = Shape.GetSelectionFace(baseObj);
			return GetPolygon( surface, face_id );
		}
		
		/// <summary>
		/// Returns a copy, reversed when its normal is opposite wNormal, so its winding agrees with
		/// the host normal; the points are not moved.
		/// </summary>
		public static Polygon OffsetPolygon(Polygon polygon, PointD wNormal) {
			Polygon flippedPolygon = new Polygon( polygon );
			PointD surfNormal = flippedPolygon.GetSurfaceNormal();
			if(surfNormal.IsOpposite(wNormal)) {
				flippedPolygon.Reverse();
				surfNormal = flippedPolygon.GetSurfaceNormal();
			}
			return flippedPolygon;
		}
		/// <summary>
		/// A level always yields +Z. Other hosts use the normal of their positively wound outline,
		/// turned toward the camera; with no view the result is +Z.
		/// </summary>
		public static PointD GetSurfaceNormal(ICanHostShape surface, Shape shape, View view) {
			PointD normal = new PointD(0.0, 0.0, 1.0);
			PointD up;
			if( surface.IsA(TypeID.Level) ) {
				return normal;
			}

			if (view != null) {
				Polygon polygon = GetPolygon( surface, shape.FaceID );
				if (polygon.Count > 0) {
					if( polygon.WindingXY() < 0 ) {
						polygon.Reverse();
					}
					normal = polygon.GetSurfaceNormal();
					PointD normalizedVector, start, to;
					view.GetCamera(	out start, out to, out up );
					normalizedVector = PointD.NormalizedVector( start, to );
					if( normalizedVector.DotProduct( normal ) > 0 ) {
						normal = -normal;
					}
				}
			}
			return normal;
		}
	}
}
