/*
 * Draws one wall opening as plan lines, an elevation outline or 3D render-list geometry, and
 * builds the 3D polygon sets for its edges, frames, solids and window grid bars. Display is the
 * entry point: it copies the display flags, view and engine into fields that every drawing helper
 * reads, so those helpers must run after it. Plan drawing rebuilds a footprint quad for each
 * overlapping wall or exterior surface, then draws footprint sides and ends, or concentric arcs
 * for arced walls, plus an optional containment barrier. 3D drawing fills the render list only
 * while it is empty and then renders it. The geometry helpers append quads with normals and
 * texture axes to a PolygonDisplaySet, and AddToRenderList tessellates those quads into the render
 * list.
 */
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;

using Sketch.Utils;

namespace Sketch.Busi
{
	partial class DrawWallOpening : IDrawWallOpening
	{
		protected const double TICK_WIDTH = 508.0;	// 20"
		protected const double DUTCH_LOWER_ANGLE = 10.0;
		protected const double OVERHEAD_PANEL_WSCALE = 1.4; // actual width of window is 1.4 times its display width
		/// <summary>
		/// Draw3DContainmentBarrier moves a sliding door's barrier by this distance along the
		/// shape's surface normal; the negative sign moves it against the normal.
		/// </summary>
		protected const double SLIDING_DOOR_CONTAINMENT_OFFSET = -254.0;	// 10" in inch

		// member variables

		protected WallOpening	_opening;
		/// <summary>
		/// _dispFlags, _pView and _pEngine are copied from the DisplayParams by Display and are
		/// read by the drawing helpers below, which therefore depend on Display having run first.
		/// </summary>
		protected uint			_dispFlags;
		protected View			_pView;

		/// <summary>
		/// _pList is the render list that AddToRenderList writes into and Draw3D renders; Display
		/// sets it to null for non-camera views. _fillList records whether that list was empty,
		/// which tells Draw3D whether geometry still has to be generated.
		/// </summary>
		protected RenderEngine	_pEngine;
		protected RenderList	_pList;
		protected bool			_fillList;

		/// <summary>
		/// Rebuilt by InitFootprints on every plan draw: one quad per overlapping wall in
		/// _wallFootprints and one per overlapping exterior surface in _extSurfFootprints.
		/// </summary>
		protected Polygons		_wallFootprints;
		protected Polygons		_extSurfFootprints;
		/// <summary>
		/// Opening normal read once in the constructor; GetExtremePoints rotates it in XY to get
		/// the direction along the wall.
		/// </summary>
		protected PointD		_normal;

		/// <summary>
		/// Fill mode for rendering: it starts as outline, the opening's own SetDrawProps may
		/// replace it in non-camera views, and Display forces outline for wire, selected,
		/// highlighted, unset or outline-mode display.
		/// </summary>
		protected RenderFillType _rft;
		protected bool			_doLouver;	// special 3d display of dutch windows
		protected bool			_isMetric;

		// construction/destruction

		public DrawWallOpening( WallOpening opening, bool isMetric )
		{
			_isMetric = isMetric;

			_opening = opening;

			_wallFootprints		= new Polygons();
			_extSurfFootprints	= new Polygons();

			_rft				= RenderFillType.RFT_OUTLINE;
			_doLouver			= false;

			// The normal is fetched here, so the opening must be able to compute it at the time
			// this drawer is created.
			_normal				= _opening.GetNormal();
		}

		/// <summary>
		/// Clears both footprint lists and rebuilds them: the opening's four end points on its
		/// owner's surfaces are projected onto each overlapping wall's interior and exterior side,
		/// which gives one quad pa-pb-pc-pd per wall.
		/// </summary>
		protected void InitFootprints()
		{
			Dimensioneds dims = _opening.GetAllOverlapingWalls();
			_wallFootprints.Clear();
			_extSurfFootprints.Clear();

			PointD[] innerP = new PointD[2];
			PointD[] outerP = new PointD[2];
			int i = 0;
			int j = 1;
			Dimensioned owner = _opening.GetOwner();
			// Index 0 takes surface 0 for innerP and surface 1 for outerP, and index 1 swaps them.
			// After snapping, pa and pd therefore lie on the interior side and pb and pc on the
			// exterior side, so pa-pb and pc-pd are the two lines across the wall at the opening's
			// ends.
			innerP[i] = _opening.GetSurfaceEndPoint( owner, 0, i );
			outerP[i] = _opening.GetSurfaceEndPoint( owner, 1, i );
			innerP[j] = _opening.GetSurfaceEndPoint( owner, 1, j );
			outerP[j] = _opening.GetSurfaceEndPoint( owner, 0, j );

			foreach (Dimensioned dim in dims)
			{
				Polygon	intSurf = WallOpening.HelperGetSurfacePoly( dim, 0 );
				Polygon extSurf = WallOpening.HelperGetSurfacePoly( dim, 1 );

				// ROOF WALLS
				LineSeg intSeg = intSurf.GetSide( 0 );
				LineSeg extSeg = extSurf.GetSide( 0 );
				// For a roof wall whose parent is a Roof2 with a US polygon, both segments are
				// replaced by that polygon's side at FPIndex. All four corners then fall on that
				// one line, so the footprint has no width.
				if (dim.IsA( TypeID.RoofWall ))
				{
					RoofWall roofWall = (RoofWall)dim;
					if (roofWall.Parent!=null && roofWall.Parent.IsA( TypeID.Roof2 ))
					{
						Polygon usPoly = ((Roof2)roofWall.Parent).GetUSPoly();
						if (usPoly!=null)
						{
							LineSeg roofSideSeg = usPoly.GetSide( roofWall.FPIndex );
							intSeg = extSeg = roofSideSeg;
						}
					}
				}

				// Clamped snapping keeps every corner within the segment. A wall shorter than the
				// opening therefore gets a footprint no longer than the wall itself.
				PointD pa = GetSnappedPointForceInsideLine( intSeg, innerP[0] );
				PointD pb = GetSnappedPointForceInsideLine( extSeg, outerP[0] );
				PointD pc = GetSnappedPointForceInsideLine( extSeg, innerP[1] );
				PointD pd = GetSnappedPointForceInsideLine( intSeg, outerP[1] );

				Polygon footPoly = new Polygon( pa, pb, pc, pd );
				// A dimensioned item that is neither a wall nor an exterior surface still has its
				// quad computed, but the quad is not stored in either list.
				if (dim.IsA( TypeID.Wall ))
				{
					_wallFootprints.Add( footPoly );
				}
				else if (dim.IsA( TypeID.ExteriorSurface ))
				{
					_extSurfFootprints.Add( footPoly );
				}
			}
		}

		/// <summary>
		/// Projects pt onto the segment and clamps the result to the segment's ends. Example: for a
		/// segment from (0,0) to (10,0) and the point (12,3), the snap parameter is 1.2, so the
		/// method returns (10,0).
		/// </summary>
		private PointD GetSnappedPointForceInsideLine( LineSeg line, PointD pt )
		{
			double t;
			PointD p;
			t = line.SnapPoint( pt, out p );	// snap the point onto the line

			if (t.LT0())
			{
				p = line.GetPointByT( 0.0 );	// force it inside the line
			}
			else if (t.GT1())
			{
				p = line.GetPointByT( 1.0 );	// force it inside the line
			}
			return p;
		}

		// methods

		private void SetDrawProps()
		{
			// The z-order is set first so that every later pen and fill setting applies at the
			// opening's drawing level.
			SetEngineZOrder();

			// Camera views use the WALL_OPENING draw props with a beige fill. The opening's own
			// color is used only when the view's unset flag is on, and the highlight color for
			// this opening's ID is applied last.
			if (_pView.Type == View.ViewType.Camera)
			{
				int color = SysCore.STDCOLOR_BEIGE;
				DrawProps dp = DrawProps.GetDrawProp( DrawingProps.WALL_OPENING );
				if (_pView.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET )
					|| _pView.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET ))
				{
					color = _opening.Color;
				}
				dp.SetProps( _pEngine );
				_pEngine.SetFillColor( color );

				Base.SetHighlightColorCamera( _pEngine, _pView, _opening.ID );
			}
			else
			{
				// Other views let the opening set its own pen and fill and write its fill mode
				// into _rft.
				DisplayParams dp = new DisplayParams( _dispFlags, _pView, _pEngine );
				_opening.SetDrawProps( dp, out _rft );
			}

			// Invalid openings override both pen and fill with red. This check runs after the
			// other settings so that the red is the color that takes effect.
			if (!_opening.IsValidNoRedo())
			{
				_pEngine.SetPenColor( SysCore.MakeArgb( 255, 0, 0 ) );
				_pEngine.SetFillColor( SysCore.MakeArgb( 255, 0, 0 ) );
			}
		}

		/// <summary>
		/// Draws sides 1 (pb to pc) and 3 (pd to pa) of each footprint, which are the lines along
		/// the wall's two faces.
		/// </summary>
		private void DrawPlanLines( Polygons footprints )
		{
			foreach (Polygon p in footprints)
			{
				GeomD pp = p;
				LineSeg l;

				l = pp.GetSide( 1 );
				_pEngine.Line( l );

				// Side 3 runs from end 1 to end 0; reversing it makes both face lines run from the
				// opening's end 0 to its end 1.
				l = pp.GetSide( 3 );
				l = l.Reverse();
				_pEngine.Line( l );
			}
		}

		/// <summary>
		/// Sets an orange pen of width 5 and an orange fill with 128 as the second argument, and
		/// returns outline as the fill type.
		/// </summary>
		protected void SetDrawPropsContainmentBarrier( out RenderFillType fillType )
		{
			bool selected = SktMath.IsFlagOn( _dispFlags, DisplayFlags.SELECTED )
				|| SktMath.IsFlagOn( _dispFlags, DisplayFlags.HILITE )
				|| SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET )
				|| SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET )
				|| _pView.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET );

			fillType = selected ? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_OUTLINE;
			_pEngine.SetPenColor( SysCore.STDCOLOR_BRIGHTORANGE );
			_pEngine.SetLineWidth( 5 );
			_pEngine.SetFillColor( SysCore.STDCOLOR_BRIGHTORANGE, 128 );
		}

		/// <summary>
		/// Draws the given footprints as the barrier, but only for containment-barrier openings on
		/// straight walls; arced walls pass isArcWall and draw nothing here.
		/// </summary>
		protected void DrawPlanContainmentBarrier( DisplayParams dp, Polygons footprints, bool isArcWall )
		{
			if (!_opening.IsContainmentBarrier || isArcWall)
			{
				return;
			}

			// Nothing is drawn in unset-drawing modes, whether set in the draw flags or on the
			// view.
			if (SktMath.IsFlagOn( dp.dispFlags, DisplayFlags.DRAW_UNSET )
				|| dp.view.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET ))
			{
				return;
			}

			RenderFillType fillType;
			SetDrawPropsContainmentBarrier( out fillType );

			foreach (Polygon footprint in footprints)
			{
				_pEngine.Polygon( footprint, fillType );
			}
		}

		/// <summary>
		/// The 3D version of the barrier draws the opening's shape polygon instead of the wall
		/// footprints and has the same flag checks.
		/// </summary>
		protected void Draw3DContainmentBarrier( DisplayParams dp )
		{
			if (!_opening.IsContainmentBarrier)
			{
				return;
			}

			if (SktMath.IsFlagOn( dp.dispFlags, DisplayFlags.DRAW_UNSET )
				|| dp.view.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET ))
			{
				return;
			}

			RenderFillType fillType;
			SetDrawPropsContainmentBarrier( out fillType );

			Polygon shapePoly = _opening.GetShapePoly();
			// For sliding doors the shape polygon is moved in place along its own surface normal
			// before it is drawn.
			if (_opening.DoorType == DoorTypeID.SKT_DT_SLIDING)
			{
				shapePoly.Translate( shapePoly.GetSurfaceNormal() * SLIDING_DOOR_CONTAINMENT_OFFSET );
			}
			_pEngine.Polygon( shapePoly, fillType );
		}

		/// <summary>
		/// Only non-camera views are handled: the view, engine and flags are cached, then the
		/// selective view mode and fill mode are resolved before dispatching.
		/// </summary>
		public void Display( DisplayParams dp, RenderList renderList3D )
		{
			if (dp.view.Type != View.ViewType.Camera)
			{
				_dispFlags = dp.dispFlags;
				_pView = dp.view;
				_pEngine = dp.engine;

				// With the HIDE mode the method returns before any field other than the cached
				// display state is changed.
				SelectiveViewMode selectiveViewMode = _opening.GetSelectiveViewMode( _opening.PIElementType, _opening.PIElementClass, dp );
				if (selectiveViewMode == SelectiveViewMode.HIDE)
				{ return; }

				if (dp.view.IsDisplayFlagOn( ViewDisplayFlags.WIRE )
					|| SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET | DisplayFlags.SELECTED | DisplayFlags.HILITE )
					|| dp.view.IsDisplayFlagOn( DisplayFlags.VIEW_UNSET )
					|| selectiveViewMode == SelectiveViewMode.OUTLINE)
				{
					_rft = RenderFillType.RFT_OUTLINE;
				}

				if (dp.view.Type != View.ViewType.Camera)
				{
					// Plan-type drawing uses no render list, so the list reference is cleared
					// before DrawPlan runs.
					_pList = null;
					DrawPlan( dp );
				}
				else
				{
					// In this branch _fillList captures whether the list is empty before Draw3D
					// adds anything, and any mode other than outline becomes a plain fill.
					_pList = renderList3D;
					_fillList = renderList3D.IsEmpty();
					if (_rft != RenderFillType.RFT_OUTLINE)
					{
						_rft = RenderFillType.RFT_FILL;
					}
					Draw3D( dp );
				}
			}
		}

		/// <summary>
		/// Adds the opening's edge polygons under set 0 only when includeFrame is true; otherwise
		/// polySet is left unchanged.
		/// </summary>
		public virtual void Get3DPolygons( PolygonDisplaySet polySet, bool includeFrame )
		{
			if (includeFrame) { Get3DEdges( 0, polySet ); }
		}

		/// <summary>
		/// Draw props must be applied before InitFootprints runs, because the footprints are
		/// rebuilt from the current geometry each time and drawn at once.
		/// </summary>
		protected virtual void DrawPlan( DisplayParams dp )
		{
			SetDrawProps();
			InitFootprints();

			// Elevation views skip footprints and arcs and draw the opening's face outline through
			// DrawElevation.
			if (_pView.Type != View.ViewType.Elevation)
			{
				Dimensioned owner = _opening.GetOwner();
				// On an arced owner the footprint is two concentric arcs at the radius minus and
				// plus half the wall thickness. Example: a radius of 3000 with a thickness of 200
				// gives arcs at 2900 and 3100.
				bool isArc = WallOpening.HelperIsArcedWall( owner );
				if (isArc)
				{
					Arc arc	= _opening.GetOpeningArc( owner );
					double w = WallOpening.HelperThickness( owner ) * .5;

					double r = arc.Radius;
					Arc arc1 = arc.GetArcWithDiffRadius( r-w );
					Arc arc2 = arc.GetArcWithDiffRadius( r+w );

					//	draw the arc footprint
					_pEngine.Arc( arc1.Center, arc1.Radius, RenderFillType.RFT_OUTLINE, arc1.StartAngle, arc1.EndAngle );
					_pEngine.Arc( arc2.Center, arc2.Radius, RenderFillType.RFT_OUTLINE, arc2.StartAngle, arc2.EndAngle );

					// The end ticks span the same inner and outer radii at the arc's start and end
					// points.
					DrawArcTicks( arc, arc.StartPt, arc.EndPt );
				}
				else
				{
					DrawPlanLines( _wallFootprints );
					// The pen is saved so that the green tint for exterior-surface owners applies
					// only to the exterior-surface lines, and is then restored.
					int penColor = _pEngine.GetPenColor();

					// The tint is applied only in plain display; selected, highlighted and unset
					// drawing keep the pen set by SetDrawProps.
					if (owner != null && owner.IsA( TypeID.ExteriorSurface )
						&& !SktMath.IsFlagOn( _dispFlags, DisplayFlags.SELECTED )
						&& !SktMath.IsFlagOn( _dispFlags, DisplayFlags.HILITE )
						&& !SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET )
						&& !SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET ))
					{
						_pEngine.SetPenColor( SysCore.MakeArgb(100, 255, 100 ) );
					}
					DrawPlanLines( _extSurfFootprints );
					
					_pEngine.SetPenColor( penColor );
					// Only the wall footprints get end lines here.
					DrawPlanEnds( false );
				}

				// isArc is passed on so that arced walls skip the barrier.
				DrawPlanContainmentBarrier( dp, _wallFootprints, isArc );
			}
			else
			{
				DrawElevation();
			}
		}

		/// <summary>
		/// Generates the edge geometry once per empty render list, applies the draw props, and then
		/// either outlines an invalid opening or renders the list.
		/// </summary>
		protected virtual void Draw3D( DisplayParams dp )
		{
			// Geometry is added only when the list was empty at Display time; later calls reuse
			// what was stored.
			if (_fillList)
			{
				PolygonDisplaySet polySet = new PolygonDisplaySet();

				Get3DEdges( 0, polySet );

				AddToRenderList( polySet );
			}

			SetDrawProps();
			// An invalid opening is drawn only as its shape outline, in the red set by
			// SetDrawProps, and the render list is not rendered.
			if (!_opening.IsValidNoRedo())
			{
				Polygon shapePoly = _opening.GetShapePoly();
				_pEngine.Polygon( shapePoly, RenderFillType.RFT_OUTLINE );
			}
			else
			{
				// Renders set 0, the set that Get3DEdges writes its polygons into, and then
				// overlays the barrier.
				_pList.Render( 0, _pEngine, _pView.DisplayFlagsValue, _rft );
				Draw3DContainmentBarrier( dp );
			}
		}

		/// <summary>
		/// Draws the opening's face in elevation, with the shape and colors chosen by the display
		/// flags.
		/// </summary>
		protected virtual void DrawElevation()
		{
			Polygon poly;
			// This branch is plain display, with none of the selected, highlight or unset flags
			// on.
			if (!SktMath.IsFlagOn( _dispFlags, DisplayFlags.SELECTED | DisplayFlags.HILITE
				| DisplayFlags.DRAW_UNSET ))
			{
				// For a shape centered in YZ, the shape polygon is drawn. When the opening goes to
				// the top of the wall, the shape is first fitted to the owner's surface polygon.
				if (_opening.OpeningPos == WOPPosID.WOP_POS_SHAPE_CENTERED_IN_YZ)
				{
					if (!_opening.GoesToTopOfWall)
					{
						poly = _opening.GetShapePoly();
					}
					else
					{
						poly = _opening.GetSurfacePoly2( _opening.GetOwner() );
						poly = _opening.GetShapePoly( poly );
					}
					_pEngine.SetPenColor( SysCore.STDCOLOR_BLACK );
					_pEngine.SetFillColor( SysCore.STDCOLOR_WHITE );
					_pEngine.Polygon( poly, RenderFillType.RFT_OUTLINE );
				}
				else
				{
					_pEngine.SetPenColor( SysCore.STDCOLOR_BLACK );
					_pEngine.SetFillColor( SysCore.STDCOLOR_WHITE );
					// For other positions, each overlapping wall's surface polygons are drawn on
					// whichever side that wall's helper reports as the viewed one.
					Dimensioneds dims = _opening.GetAllOverlapingWalls();
					foreach (Dimensioned dim in dims)
					{
						int view = WallOpening.HelperViewedSurface( dim );
						Polygons polys = _opening.GetSurfacePolys( dim, view );
						foreach (Polygon p in polys)
						{
							_pEngine.Polygon( p, RenderFillType.RFT_OUTLINE );
						}
					}
				}
			}
			else
			{
				// Selected or highlighted openings show only the center polygon, or the owner's
				// surface polygon when the opening reaches the top of the wall, using the props
				// already set.
				if (SktMath.IsFlagOn( _dispFlags, DisplayFlags.SELECTED | DisplayFlags.HILITE ))
				{
					if (!_opening.GoesToTopOfWall)
					{
						poly = _opening.GetCenterPoly();
					}
					else
					{
						poly = _opening.GetSurfacePoly2( _opening.GetOwner() );
					}
					_pEngine.Polygon( poly, RenderFillType.RFT_OUTLINE );
				}
				else if (SktMath.IsFlagOn( _dispFlags, DisplayFlags.DRAW_UNSET ))
				{
					// Unset drawing uses the highlight props with the pen set to the fill color,
					// draws the outer polygon, and then draws the shape inside it.
					DrawProps.GetDrawProp( DrawingProps.HIGHLIGHT ).SetProps( _pEngine );
					_pEngine.SetPenColor( _pEngine.GetFillColor() );

					if (!_opening.GoesToTopOfWall)
					{
						poly = _opening.GetCenterPoly();
					}
					else
					{
						poly = _opening.GetSurfacePoly2( _opening.GetOwner() );
					}
					_pEngine.Polygon( poly, RenderFillType.RFT_OUTLINE );

					// GetShapePoly receives the polygon drawn just above as its base, so the inner
					// shape is fitted to that outline.
					if (!_opening.GoesToTopOfWall)
					{
						poly = _opening.GetShapePoly( poly );
					}
					else
					{
						poly = _opening.GetSurfacePoly2( _opening.GetOwner() );
						poly = _opening.GetShapePoly( poly );
					}

					// Doors and windows draw the inner shape in black. Other types go back to the
					// normal draw props, which also reset the z-order and may turn the pen red.
					if (_opening.OpeningType == WOPTypeID.SKT_WOP_DOOR || _opening.OpeningType == WOPTypeID.SKT_WOP_WINDOW)
					{
						_pEngine.SetPenColor( SysCore.STDCOLOR_BLACK );
					}
					else
					{
						SetDrawProps();
					}
					_pEngine.SetFillColor( SysCore.STDCOLOR_WHITE );
					_pEngine.Polygon( poly, RenderFillType.RFT_OUTLINE );
				}
			}
		}

		/// <summary>
		/// Draws a plan rectangle of the given thickness from a line. Example with thickness 100
		/// and normal (0,1): offsetDir 0 gives y from +50 to -50, and offsetDir -1 gives y from 0
		/// to -100.
		/// </summary>
		protected void DrawPlanRect( LineSeg line, PointD normal, double thickness, double offsetDir )
		{
			LineSeg l1 = line;
			PointD t = normal * ( thickness / 2.0 );

			// When centered, the first edge is moved half a thickness along the normal and the
			// step to the second edge becomes a full thickness in the opposite direction.
			if (offsetDir == 0.0)
			{
				l1 = l1.Translate( t );
				t *= -1.0;
				t *= 2.0;
			}
			else
			{
				t *= offsetDir < 0.0 ? -2 : +2;
			}
			Polygon pa = new Polygon();
			pa.P0 = l1.P0;
			pa.P1 = l1.P1;

			l1 = l1.Translate( t );
			pa.P2 = l1.P1;
			pa.P3 = l1.P0;

			// The rectangle is passed with an upward normal (0,0,1), because it lies flat in plan.
			PointD s = new PointD( 0, 0, 1 );
			_pEngine.Polygon( pa, s, _rft );
		}

		/// <summary>
		/// Copies the opening's edge polygons into polySet under setID, each with the opening's
		/// texture for the current view.
		/// </summary>
		protected void Get3DEdges( long setID, PolygonDisplaySet polySet )
		{
			Polygons polys = new Polygons();
			GeomD cp = new GeomD();
			int textureID = _opening.GetTextureID( _pView );

			_opening.GetEdgePolys( polys, cp );
			for (int i = 0; i < polys.Count; ++i)
			{
				Polygon poly = polys[i];
				// Each polygon is reversed in place before its normal is taken, so the stored
				// winding and normal are flipped relative to GetEdgePolys. P0 and side 1 then act
				// as the texture origin and up direction.
				poly.Reverse();
				PointD normal = poly.GetSurfaceNormal();
				PointD texOrigin = poly.P0;
				PointD texUp = poly.GetSideNonNormalizedVector( 1 );

				polySet.Add( poly, normal, texOrigin, texUp, textureID, setID );
			}
		}

		/// <summary>
		/// Extrudes poly into a slab of the given thickness centered on the polygon's plane, adding
		/// side quads to edgeSetID and the front and back faces to faceSetID. normal is left
		/// holding the normal of the last face added.
		/// </summary>
		protected void Get3DSolid( Polygon poly, ref PointD normal, double thickness, double offsetDir,
			long faceSetID, long edgeSetID, int texUpEdge, PolygonDisplaySet polySet )
		{
			PointD texup = poly.GetSideNonNormalizedVector( texUpEdge );
			int textureID = _opening.GetTextureID( _pView );

			Polygon[] p1 = new Polygon[2];
			p1[0] = new Polygon();
			p1[1] = new Polygon();

			p1[0].Set( poly );

			// With zero or negative thickness, only the polygon itself is added as a single face.
			if (thickness > 0.0)
			{ 
				p1[1].Set( p1[0] );
				normal = p1[0].GetSurfaceNormal();
				PointD n2 = normal * ( thickness / 2.0 );

				// The two copies are moved half the thickness each way. Example: a thickness of 40
				// puts the faces at +20 and -20 along the normal.
				p1[0].Translate( n2 );
				p1[1].Translate( -n2 );

				int nsides = p1[0].Count;
				for (int j = 0; j < nsides; ++j)
				{
					Polygon pp1 = new Polygon();
					PointD p2, p3;
					// Side quad j joins side j of the front copy to side j of the back copy, and
					// is then reversed before its normal is taken.
					p1[0].GetSide( j, out p2, out p3 );
					pp1.P0 = p2;
					pp1.P1 = p3;

					p1[1].GetSide( j, out p2, out p3 );
					pp1.P2 = p3;
					pp1.P3 = p2;

					pp1.Reverse();
					normal = pp1.GetSurfaceNormal();

					PointD texOrigin = pp1.P0;
					PointD texUp = pp1.GetSideNonNormalizedVector( 1 );
					polySet.Add( pp1, normal, texOrigin, texUp, textureID, edgeSetID );
				}
			}

			// The loop runs twice for a solid and once for a flat polygon. The back face is
			// reversed so that the two faces point in opposite directions, and its texture origin
			// comes from point 3 instead of point 0.
			for (int k = 0; k < (thickness>0 ? 2 : 1); ++k)
			{
				Polygon pp2 = new Polygon( p1[k] );

				if (k > 0) 
				{ 
					pp2.Reverse();
				}
				normal = pp2.GetSurfaceNormal();
				PointD texOrigin = pp2.GetPoint( k > 0 ? 3 : 0 );
				polySet.Add( pp2, normal, texOrigin, texup, textureID, faceSetID );
			}
		}

		/// <summary>
		/// Builds a frame around info.poly: the inner outline is inset, then both outlines are
		/// placed at two depths and joined by reveal quads, optional outer side quads, and ring
		/// quads for the front and back faces.
		/// </summary>
		protected void Get3DFrame( FRAME_INFO info, PolygonDisplaySet polySet )
		{
			Polygon[] o = new Polygon[2];
			Polygon[] i = new Polygon[2];
			for (int k = 0; k < 2; ++k)
			{
				o[k] = new Polygon();
				i[k] = new Polygon();
			}

			// The rectangle-or-trapezoid test is used only when frameWidth[1], [2] and [3] are all
			// positive and the document's CreatedVersion is at least 117; otherwise a strict
			// rectangle test is used. The rectangle path uses all four widths, while the polygon
			// path uses only frameWidth[0].
			bool makeNewFrame = _opening.Document.CreatedVersion >= 117;
			if ((info.frameWidth[1] > 0.0 && info.frameWidth[2] > 0.0 && info.frameWidth[3] > 0.0 && makeNewFrame)
				? info.poly.IsRectangleOrTrapazoidOldDeadFunction() : info.poly.IsRectangle(false))
			{
				GetInnerFrameRect( info );
			}
			else
			{
				GetInnerFramePoly( info );
			}

			// flip faces if required
			Polygon po = info.poly;
			Polygon pi = info.innerPoly;
			// Faces are flipped when offsetDir is zero or negative, and this choice is inverted
			// again when the inner outline's normal points against info.normal.
			bool flipFaces = info.offsetDir <= 0;
			PointD innerPolyNormal = info.innerPoly.GetSurfaceNormal();
			if (innerPolyNormal.DotProduct( info.normal ).LT( 0.0 ))
			{
				flipFaces = !flipFaces;
			}
			if (flipFaces)
			{
				po = po.Reverse( 1 );
				pi = pi.Reverse( 1 );
			}

			o[0].Set( po ); 
			o[1].Set( po );
			i[0].Set( pi );
			i[1].Set( pi );

			PointD offset = info.normal;
			// With offsetDir 0 the frame is centered: the front copies move half a thickness along
			// the normal and the back copies half a thickness the other way. Otherwise the front
			// stays on the plane and the back moves a full thickness toward offsetDir's sign.
			if (info.offsetDir == 0)
			{
				offset *= ( info.thickness / 2.0 );
				i[0].Translate( offset );
				o[0].Translate( offset );
				offset = -offset;
			}
			else
			{
				offset *= ( info.offsetDir < 0 ? -info.thickness: info.thickness );
			}
			i[1].Translate( offset );
			o[1].Translate( offset );

			int sides = info.poly.Count;
			int textureID = _opening.GetTextureID( _pView );
			for (int k = 0; k < sides; k++)
			{
				PointD p0 = i[0][k];
				// The k == sides-1 checks wrap the last side back to point 0, in the same way as
				// CircGetPoint below.
				PointD p1 = i[0][ k == sides-1 ? 0 : k+1 ];
				PointD n1 = i[1][ k == sides-1 ? 0 : k+1 ];
				PointD n0 = i[1][k];
				Polygon poly = new Polygon( p1, p0, n0, n1 );

				PointD normal = poly.GetSurfaceNormal();
				PointD texOrigin = poly.P0;
				PointD texUp = poly.GetSideNonNormalizedVector( 0 );
				polySet.Add( poly, normal, texOrigin, texUp, textureID, info.edgeSetID );

				// Outer side quads are added only when doOuter is set, with the opposite vertex
				// order to the inner reveal.
				if (info.doOuter)
				{
					p0 = o[0][k];
					p1 = o[0].CircGetPoint( k + 1 );
					n1 = o[1].CircGetPoint( k + 1 );
					n0 = o[1][k];
					poly = new Polygon( p0, p1, n1, n0 );

					normal = poly.GetSurfaceNormal();
					texOrigin = poly.P0;
					texUp = poly.GetSideNonNormalizedVector( 0 );
					polySet.Add( poly, normal, texOrigin, texUp, textureID, info.edgeSetID );
				}
			}

			// j 0 is the front ring and j 1 the back ring. Their vertex orders are opposite, so
			// the two rings face opposite ways; they go to faceSetID, while the reveal and side
			// quads go to edgeSetID.
			for (int j = 0; j < 2; ++j)
			{
				for (int k = 0; k < sides; k++)
				{
					PointD p0 = o[j][k];
					PointD p1 = o[j].CircGetPoint( k + 1 );
					PointD n1 = i[j].CircGetPoint( k + 1 );
					PointD n0 = i[j][k];
					Polygon poly;
					if (j == 0)
					{
						poly = new Polygon( n0, n1, p1, p0 );
					}
					else
					{
						poly = new Polygon( p0, p1, n1, n0 );
					}

					PointD normal = poly.GetSurfaceNormal();
					PointD texOrigin = poly.P0;
					PointD texUp = poly.GetSideNonNormalizedVector( 0 );
					polySet.Add( poly, normal, texOrigin, texUp, textureID, info.faceSetID );
				}
			}
		}

		/// <summary>
		/// Appends four inset corners to info.innerPoly, so innerPoly must start empty to hold
		/// exactly one point per corner. The offsets in aa[0] and aa[2] are pure Z, while aa[1] and
		/// aa[3] run along side 0.
		/// </summary>
		protected void GetInnerFrameRect( FRAME_INFO info )
		{
			PointD[] aa = new PointD[4];
			aa[3] = info.poly.GetSideVector( 0 );
			aa[1] = aa[3];
			aa[3] *= info.frameWidth[3];
			aa[1] *= -info.frameWidth[1];
			aa[0] = new PointD( 0, 0, info.frameWidth[0] );
			aa[2] = new PointD( 0, 0, -info.frameWidth[2] );

			// Corner k moves by the offsets of its two adjoining sides, aa[k-1] plus aa[k], using
			// aa[3] for k 0. Example: if side 0 runs along +X and all widths are 50, corner 0
			// moves by (+50, 0, +50) and corner 1 by (-50, 0, +50).
			int pivot = 3;
			for (int k = 0; k < 4; ++k)
			{
				PointD p = info.poly.GetPoint( k ) + aa[pivot] + aa[k];
				info.innerPoly.AddPoint( p );

				pivot = k;
			}
		}

		/// <summary>
		/// Handles non-rectangular frames with a single width. A copy is flopped into XY, each
		/// corner is inset by frameWidth[0], and the result is mapped back with the inverse matrix.
		/// </summary>
		protected void GetInnerFramePoly( FRAME_INFO info )
		{
			Mat4 flipper = new Mat4();
			Mat4 inverse = new Mat4();
			int sides;
			int k;

			sides = info.poly.Count;
			Polygon pg = new Polygon( info.poly );
			pg.DeprecatedGetFlopXYMatrix( flipper, inverse );
			pg.Transform( flipper );

			for (k=0; k<sides; ++k)
			{
				PointD p = GetInnerFramePoint( pg, k, info.frameWidth[0] );
				info.innerPoly.AddPoint( p );
			}

			info.innerPoly.Transform( inverse );
		}

		/// <summary>
		/// Returns the intersection of the previous and current sides after each is moved
		/// frameWidth along its own vector rotated -90 in XY. Which side of the outline this lands
		/// on depends on the polygon's winding.
		/// </summary>
		protected PointD GetInnerFramePoint( Polygon poly, int i, double frameWidth )
		{
			PointD p;
			LineSeg	prevSide = poly.GetSide( poly.CircIndex( i-1 ) );
			LineSeg thisSide = poly.GetSide( i );
			PointD pv = prevSide.GetVector();
			PointD tv = thisSide.GetVector();

			pv = pv.RotateXYMinus90() * frameWidth;
			tv = tv.RotateXYMinus90() * frameWidth;
			LineSeg npl2 = prevSide.Translate( pv );
			thisSide = thisSide.Translate( tv );

			// If the moved sides do not intersect, for example when they are parallel, the
			// original vertex is kept with no inset.
			if (npl2.IntersectsXY( thisSide, out _, out _, out p ) == false)
			{
				p = poly.GetPoint( i );
			}
			return p;
		}

		/// <summary>
		/// Adds window grid bars across a planar window, both sides of each bar, into polySet.
		/// Columns and rows are counted by rounding the window's width and height to the standard
		/// grid size.
		/// </summary>
		protected void Get3DGrid( Polygon poly, long setID, PolygonDisplaySet polySet )
		{
			PointD minPt;
			PointD maxPt;
			int nwide = 1;
			int ntall = 1;
			PointD origin = poly.P0;
			PointD texOrigin = poly.GetSideNonNormalizedVector( 1 );
			int textureID = 0;
			PointD normal = poly.GetSurfaceNormal();
			PointD revNormal = -normal;

			// minPt and maxPt give the horizontal extent along the wall and the Z extent, so az
			// spans the window's width in XY.
			GetExtremePoints( poly, out minPt, out maxPt );
			PointD az = PointD.VectorXY( minPt, maxPt );

			double w = az.Magnitude;
			if (w >= DimDefs.MinWindowGridWidth * 2.0)
			{
				// Integer rounding to the nearest count. Example: if StdWindowGridWidth were 300,
				// a width of 1000 gives 1150 / 300 = 3 columns. Below twice MinWindowGridWidth the
				// count stays 1, so no bars are added.
				nwide = (int)(w + DimDefs.StdWindowGridWidth / 2.0) / (int)DimDefs.StdWindowGridWidth;	// at least [MinWindowGridWidth] wide
				az *= (1.0 / nwide);
			}

			double h = maxPt.Z - minPt.Z;
			PointD ay = new PointD( 0, 0, h );
			if (ay.Z >= DimDefs.MinWindowGridHeight * 2.0)
			{
				ntall = (int)(ay.Z + DimDefs.StdWindowGridHeight / 2.0) / (int)DimDefs.StdWindowGridHeight;		// at least [MinWindowGridHeight] high
				ay = new PointD( ay.X, ay.Y, ay.Z / ntall );
			}

			// add poly vertically (the horizontal bars)
			if (nwide > 1)
			{
				// The template bar is WindowGridBarWidth wide along az, centered on minPt, and
				// runs the full height from minPt.Z to maxPt.Z.
				PointD wa = az.ScaledVector( DimDefs.WindowGridBarWidth ) * 0.5;
				PointD saz = (minPt + wa);
				PointD eaz = (minPt - wa);
				PointD sazHi = saz.SetZ( maxPt.Z );
				PointD eazHi = eaz.SetZ( maxPt.Z );
				Polygon polyBar = new Polygon( saz, sazHi, eazHi, eaz );

				// flop window to the plane, translate each side, and back
				Transform xform = new Transform();
				Transform invert = new Transform();
				// The window is flopped into XY so that each bar can be clipped against it with
				// IntersectXY. The window is restored after the loop.
				poly.DeprecatedGetFlopXYMatrix( xform, invert );
				poly.Transform( xform );

				// generate the bars
				Polygons list = new Polygons();
				for (int i=1; i<nwide; i++)
				{
					list.Clear();
					// Each pass steps the bar one column in world space, flops it, clips it, and
					// maps both the clip and the bar back. The bar has to be in world space again
					// before the next translate.
					polyBar.Translate( az );
					polyBar.Transform( xform );
					polyBar.IntersectXY( poly, list );

					Polygon pp = new Polygon( polyBar );
					if (list.Count > 0)
					{
						pp.Set( list[0] );
					}
					pp.Transform( invert );
					polyBar.Transform( invert );

					// When clipping gives no result, the unclipped bar is used. Each bar is added
					// twice, the second time reversed with the negated normal, so it shows from
					// both sides.
					polySet.Add( pp, normal, origin, texOrigin, textureID, setID );
					pp.Reverse( 1 );
					polySet.Add( pp, revNormal, origin, texOrigin, textureID, setID );
				}

				// now restore the window to its untransformed state
				poly.Transform( invert );
			}

			// add poly horizontally (the vertical bars)
			if (ntall > 1)
			{
				texOrigin = poly.GetSideNonNormalizedVector( 0 );

				// The row template spans minPt.Z plus and minus half the bar width, and each pass
				// raises it by one row. Example: with a row height of 400 and a bar width of 20,
				// the first bar spans 390 to 410 above minPt.Z.
				double midz = minPt.Z + DimDefs.WindowGridBarWidth / 2.0;
				double loz = midz - DimDefs.WindowGridBarWidth;
				PointD saz = minPt.SetZ( midz );
				PointD eaz = minPt.SetZ( loz );
				PointD eazHi = maxPt.SetZ( loz );
				PointD sazHi = maxPt.SetZ( midz ); 
				Polygon polyBar = new Polygon( saz, eaz, eazHi, sazHi );

				// flop window to the plane, translate each side, and back
				Transform xform = new Transform();
				Transform invert = new Transform();
				poly.DeprecatedGetFlopXYMatrix( xform, invert );
				poly.Transform( xform );

				// generate the bars
				Polygons list = new Polygons();
				for (int i = 1; i<ntall; i++)
				{
					list.Clear();
					polyBar.Translate( ay );
					polyBar.Transform( xform );
					polyBar.IntersectXY( poly, list );

					Polygon pp = new Polygon( polyBar );
					if (list.Count > 0)
					{
						pp.Set( list[0] );
					}
					pp.Transform( invert );
					polyBar.Transform( invert );

					polySet.Add( pp, normal, origin, texOrigin, textureID, setID );

					Polygon pr = new Polygon( pp.P1, pp.P0, pp.P3, pp.P2 );	// reverse the polygon, don't bother using the previous value for efficiency
					polySet.Add( pr, revNormal, origin, texOrigin, textureID, setID );
				}
				// now restore the window to its untransformed state
				poly.Transform( invert );
			}
		}

		/// <summary>
		/// Takes the opening's arc on its owner, its height and its lowest Z. The arch radius is
		/// computed only for round arches; every other shape passes 0.
		/// </summary>
		protected void Get3DArcGrid( PolygonDisplaySet polySet )
		{
			Arc arc = _opening.GetOpeningArc( _opening.GetOwner() );

			double archRadius = 0.0;
			double ht = _opening.Height;
			double lowestZ = _opening.GetLowestZ();

			if (_opening.Shape == WOPShapeID.SKT_WSH_ROUND_ARCH
				|| _opening.Shape == WOPShapeID.SKT_WSH_ROUND_ARCH)
			{
				archRadius = _opening.GetArcRadius( arc.Length );
			}

			Get3DArcGrid( arc, ht, lowestZ, archRadius, polySet );
		}

		/// <summary>
		/// Lays out bars in an unrolled frame where X is the distance along the arc from
		/// arc.StartPt.X, then maps each corner back onto the arc with GetPointOnArc. Bars are
		/// written to set 2 with texture 0.
		/// </summary>
		protected void Get3DArcGrid( in Arc arc, double openingHeight, double lowestZ, double archRadius, PolygonDisplaySet polySet )
		{
			PointD origin = arc.StartPt;
			double arcLength = arc.Length;
			double w			= DimDefs.StdWindowGridWidth;
			double barWidth		= DimDefs.WindowGridBarWidth * 0.5;
			bool isArch			= archRadius != 0;
			// For arches, the circle's center sits at the middle of the unrolled length, at
			// opening height minus the arch radius above lowestZ. Without an arch it sits at
			// lowestZ.
			PointD archCenter	= new PointD( arc.StartPt.X + arcLength * 0.5, 0.0, lowestZ + (isArch ? openingHeight - archRadius : 0.0) );

			PointD translateStart = new PointD( arc.StartPt.X - barWidth, 0, 0 );
			PointD translateEnd   = new PointD( arc.StartPt.X + barWidth, 0, 0 );

			// add poly vertically (the horizontal bars)
			int nwide = (int)(arcLength / w + 0.5);	// compute number of wide grids
			PointD translate = new PointD( (arcLength / nwide), 0.0, 0.0 );
			PointD normalCenter = archCenter;
			PointD widthNormal = new PointD( 0.0, 0.0, 1.0 );
			for (int i=1; i<nwide; i++)
			{
				translateStart += translate;
				translateEnd   += translate;

				double dStartArc = 0.0;
				double dEndArc	 = 0.0;

				// The bar's top follows the circle at sqrt(r² - d²) above its center. Example: r
				// 500 and d 300 give 400. A bar edge exactly on the radius gets 0.
				if (isArch)
				{
					// use the Pythagoream distance to calculate the offset
					double dStart	= translateStart.Distance2D( archCenter );
					double dEnd		= translateEnd.Distance2D( archCenter );

					if (!archRadius.EQ( dStart ))
					{
						dStartArc = Math.Sqrt( archRadius*archRadius - dStart*dStart );
					}

					if (!archRadius.EQ( dEnd ))
					{
						dEndArc = Math.Sqrt( archRadius*archRadius - dEnd * dEnd );
					}
				}
				else
				{
					// Without an arch, both bar edges rise to the full opening height above
					// lowestZ.
					dStartArc = openingHeight;
					dEndArc	  = dStartArc;
				}

				double distanceFromStart = translate.X * i;
				Arc tmpArc		= arc;
				// The two bar edges are placed half a bar width on either side of the column's
				// distance along the arc, each from a fresh copy of arc.
				PointD startPt	= tmpArc.GetPointOnArc( origin, distanceFromStart - barWidth );
				tmpArc			= arc;
				PointD endPt	= tmpArc.GetPointOnArc( origin, distanceFromStart + barWidth );

				startPt 		= startPt.SetZ( lowestZ );
				endPt			= endPt.SetZ( lowestZ );

				PointD endPath1 = endPt.SetZ( archCenter.Z + dEndArc );
				PointD endPath0 = startPt.SetZ( archCenter.Z + dStartArc );

				Polygon poly0 = new Polygon( startPt, endPt, endPath1, endPath0 );
				PointD normal0 = poly0.GetSurfaceNormal( false );
				polySet.Add( poly0, normal0, normalCenter, widthNormal, 0, 2 );

				// now reverse the polygon
				poly0 = new Polygon( poly0.P1, poly0.P0, poly0.P3, poly0.P2 );
				polySet.Add( poly0, -normal0, normalCenter, widthNormal, 0, 2 );
			}

			// now add poly horizontally (the vertical bars)
			double numVBars = (int)(openingHeight / DimDefs.StdWindowGridHeight + 0.5);		// compute number of high grids

			PointD distance = new PointD( 0, 0, openingHeight / numVBars );
			GeomD vertGeom = new GeomD();

			PointD startVert = new PointD( arc.StartPt.X, 0, 0 );
			PointD endVert	 = new PointD( arc.StartPt.X + arcLength, 0, 0 );

			LineSeg arcLine		= new LineSeg( startVert, endVert );
			// The straight unrolled span is split into points 762 apart, so each row is built from
			// pieces that are mapped onto the arc separately.
			arcLine.GetPointsOnLine( 762.0, vertGeom );

			for (int i=0; i<vertGeom.Count-1; i++)
			{
				PointD oStartPt;
				PointD oEndPt;

				vertGeom.GetSide( i, out oStartPt, out oEndPt );

				// Rows sit at equal fractions of the opening height, each rising
				// WindowGridBarWidth from its base.
				for (int j = 1; j<numVBars; ++j)
				{
					PointD startPt	= oStartPt;
					PointD endPt	= oEndPt;
					double addZ		= distance.Z * j;

					startPt = startPt.SetZ( lowestZ + addZ );
					endPt	= endPt.SetZ( lowestZ + addZ );
					PointD endPath1 = endPt.AddZ( DimDefs.WindowGridBarWidth );
					PointD endPath0 = startPt.AddZ( DimDefs.WindowGridBarWidth );

					widthNormal = PointD.NormalizedVector( startPt, endPt );

					// Above the arch center, the corners outside the circle are pulled in to X =
					// center ± sqrt(r² - dy²), where dy is measured at the bar's lower edge and
					// used for all four corners.
					if (isArch && (startPt.Z > archCenter.Z))
					{
						double dy = Math.Abs( startPt.Z - archCenter.Z );
						double dya = dy * dy;

						double ay = dy + DimDefs.WindowGridBarWidth;
						double dya2 = ay * ay;

						double startX = Math.Abs( startPt.X - archCenter.X );
						double endX	  = Math.Abs( endPt.X - archCenter.X );

						double d0	= Math.Sqrt( startX*startX + dya );
						double d1	= Math.Sqrt( endX*endX + dya );
						double d2	= Math.Sqrt( endX*endX + dya2 );
						double d3	= Math.Sqrt( startX*startX + dya2 );

						// If all four corners are outside the circle, this and every higher row of
						// the current piece are skipped, because higher rows lie further from the
						// center.
						if (d0.GE( archRadius ) && d1.GE( archRadius ) && d2.GE( archRadius ) && d3.GE( archRadius ))
						{
							break;
						}
						double fx = Math.Sqrt( archRadius*archRadius - dya );

						if (d0 > archRadius)
						{
							startPt = new PointD( startPt.X > archCenter.X ? archCenter.X + fx : archCenter.X - fx, startPt.Y, startPt.Z );
						}

						if (d1 > archRadius)
						{
						    endPt = new PointD( endPt.X > archCenter.X ? archCenter.X + fx : archCenter.X - fx, endPt.Y, endPt.Z);
						}

						if (d2 > archRadius)
						{
							endPath1 = new PointD( endPath1.X > archCenter.X ? archCenter.X + fx : archCenter.X - fx, endPath1.Y, endPath1.Z );
						}

						if (d3 > archRadius)
						{
							endPath0 = new PointD( endPath0.X > archCenter.X ? archCenter.X + fx : archCenter.X - fx, endPath0.Y, endPath0.Z );
						}
					}

					Arc tmpArc			= arc; 
					// Unrolled X values are converted back into points on the arc, and the Z
					// values computed above are restored on them.
					PointD localStart	= tmpArc.GetPointOnArc( origin, startPt.X - origin.X );
					tmpArc				= arc;
					PointD localEnd		= tmpArc.GetPointOnArc( origin, endPt.X - origin.X );
					tmpArc				= arc;
					PointD endArc0		= tmpArc.GetPointOnArc( origin, endPath1.X - origin.X );
					tmpArc				= arc;
					PointD endArc1		= tmpArc.GetPointOnArc( origin, endPath0.X - origin.X );

					localStart	= localStart.SetZ( startPt.Z );
					localEnd	= localEnd.SetZ( endPt.Z );
					endArc0		= endArc0.SetZ( endPath1.Z );
					endArc1		= endArc1.SetZ( endPath0.Z );

					Polygon poly2 = new Polygon( localStart, localEnd, endArc0, endArc1 );
					PointD normal = poly2.GetSurfaceNormal( false );
				    polySet.Add( poly2, normal, normalCenter, widthNormal, 0, 2 );

					// now reverse the polygon
					poly2 = poly2.Reverse( 1 );
					polySet.Add( poly2, -normal, normalCenter, widthNormal, 0, 2 );
				}
			}
		}

		/// <summary>
		/// Builds a curved slab along arc: two arcs at the radius minus and plus half the width,
		/// joined by top, bottom, end-cap and curved side quads, each added to every set in setIDs.
		/// </summary>
		protected void Get3DArcSolid( in Arc arc, double baseHeight, double height,
									 double width, int textureID, List<long> setIDs, PolygonDisplaySet polySet )
		{
			GeomD solidTopOut		= new GeomD();
			GeomD solidTopCenter	= new GeomD();

			Polygons outerPolys		= new Polygons();
			Polygons innerPolys		= new Polygons();

			double	halfWidth		= width * 0.5;

			// get the inner and outer arcs
			double radius			= arc.Radius;
			// Note that outer uses the smaller radius and inner the larger one.
			Arc outer				= arc.GetArcWithDiffRadius( radius - halfWidth );
			Arc inner				= arc.GetArcWithDiffRadius( radius + halfWidth );

			// get the number of tesselation points for the inner and out arcs
			double length			= outer.Length;
			double outerLength		= inner.Length;

			// get the top points for the inner and outer arcs
			outer.GetPointsOnArc( length > 1524 ? length / 32.0 : length, solidTopOut );
			// Arcs longer than 1524 are tessellated into steps of a 32nd of their length; shorter
			// arcs use one step spanning the whole arc.
			inner.GetPointsOnArc( outerLength > 1524 ? outerLength / 32.0 : outerLength, solidTopCenter );

			// The arc heights must be set based upon the tesselation
			solidTopOut.SetZs( baseHeight );
			// Both point rows are placed at baseHeight, and the opposite edge is obtained by
			// adding height to Z.
			solidTopCenter.SetZs( baseHeight );

			// all coordinates use the first point in the arc for the texture origin
			PointD	texOrigin = solidTopOut.GetPoint( 0 );

			// Start by creating the top, middle and bottom polygons which define the arced cut out
			for (int i = 0; i < solidTopOut.Count-1; ++i)
			{
				solidTopOut.GetSide( i, out PointD topOutStart, out PointD topOutEnd );
				solidTopCenter.GetSide( i, out PointD topCenterStart, out PointD topCenterEnd );

				// Create the bottoms out here
				PointD bottomOutStart	 = topOutStart.AddZ( height );
				// For each tessellation step, the top points get height added to form the matching
				// bottom points, so every quad has four known corners.
				PointD bottomOutEnd		 = topOutEnd.AddZ( height );
				PointD bottomCenterStart = topCenterStart.AddZ( height );
				PointD bottomCenterEnd	 = topCenterEnd.AddZ( height );

				PointD texUpNormal;

				// End caps are added only at the first and last segments. With a single segment
				// both caps are added on that one segment.
				if (i == 0)
				{
					// Make one for the left side ONLY ONCE
					texUpNormal = PointD.NormalizedVector( bottomOutStart, bottomCenterStart );
					polySet.Add( topOutStart, bottomOutStart, bottomCenterStart, topCenterStart, texOrigin, texUpNormal, textureID, setIDs );
				}
				if (i == (solidTopOut.Count - 2)) // Which is equivalent to the last point
				{
					// Make one for the right side ONLY ONCE
					texUpNormal = PointD.NormalizedVector( topCenterEnd, bottomCenterEnd );
					polySet.Add( topOutEnd, topCenterEnd, bottomCenterEnd, bottomOutEnd, texOrigin, texUpNormal, textureID, setIDs );
				}

				// do a seperate push because we have to change the normal
				texUpNormal = PointD.NormalizedVector( topCenterStart, topCenterEnd );
				// The top and bottom quads use the direction along the center arc's segment as
				// their texture up vector.
				polySet.Add( topCenterStart, topCenterEnd, topOutEnd, topOutStart, texOrigin, texUpNormal, textureID, setIDs );
			
				// go ahead and add the bottom as well because we know all four coodindates
				polySet.Add( bottomOutStart, bottomOutEnd, bottomCenterEnd, bottomCenterStart, texOrigin, texUpNormal, textureID, setIDs );

				// The curved side quads are collected here and added after the loop with their own
				// normals and up vectors; the center-side quad has the opposite vertex order.
				Polygon polyOut			= new Polygon( topOutStart, topOutEnd, bottomOutEnd, bottomOutStart );
				Polygon polyCenter		= new Polygon( topCenterEnd, topCenterStart, bottomCenterStart, bottomCenterEnd );

				outerPolys.Add( polyOut );
				innerPolys.Add( polyCenter );
			}

			// Add the top the edge is the same on both sides
			foreach (Polygon outerPoly in outerPolys)
			{
				PointD normal = outerPoly.GetSurfaceNormal();
				PointD polyUp = outerPoly.GetSideNonNormalizedVector( 1 );
				polySet.Add( outerPoly, normal, texOrigin, polyUp, textureID, setIDs );
			}

			foreach (Polygon innerPoly in innerPolys)
			{
				PointD normal = innerPoly.GetSurfaceNormal();
				PointD polyUp = innerPoly.GetSideNonNormalizedVector( 1 );
				polySet.Add( innerPoly, normal, texOrigin, polyUp, textureID, setIDs );
			}
		}

		/// <summary>
		/// Finds the extremes along the wall direction, which is _normal rotated 90 in XY, and the
		/// Z extremes, each measured from P0. lo and hi can combine the horizontal position of one
		/// vertex with the Z of another.
		/// </summary>
		protected void GetExtremePoints( Polygon poly, out PointD lo, out PointD hi )
		{
			PointD rotatedNormal = _normal.RotateXY90();
			double l = 0.0, h = 0.0;
			PointD p0 = poly.P0;
			lo = hi = p0;
			for (int i = 1; i < poly.Count; ++i)
			{
				PointD p = poly[i];
				PointD z = PointD.Vector( p0, p );
				double d = z.DotProduct( rotatedNormal );

				// The horizontal position and the Z are updated separately, so that a new
				// horizontal extreme keeps the Z found so far.
				if (d>h) { h = d; hi = p.SetZ( hi.Z ); }
				if (d<l) { l = d; lo = p.SetZ( lo.Z ); }

				if (p.Z>hi.Z) { hi = hi.SetZ( p.Z ); }
				if (p.Z<lo.Z) { lo = lo.SetZ( p.Z ); }
			}
		}

		/// <summary>
		/// Splits the segment at its midpoint: seg becomes the first half and seg2 the second half.
		/// </summary>
		protected void SplitLine( ref LineSeg seg, out LineSeg seg2 )
		{
			PointD midPoint = seg.GetMidPoint();

			seg2 = new LineSeg(midPoint, seg.P1);
			seg  = new LineSeg( seg.P0, midPoint );
		}

		/// <summary>
		/// Splits a quad at height z with a gap of the given size. poly keeps P0 and P1, poly2
		/// keeps P2 and P3, and the new edges are made from P0 and P1's XY.
		/// </summary>
		protected void SplitRectHoriz( Polygon poly, Polygon poly2, double z, double space )
		{
			poly2.Set( poly );
			PointD p0 = poly.P0;
			PointD p1 = poly.P1;
			space /= 2.0;

			// Example: z 1000 with space 40 puts poly's new edge at 980 and poly2's at 1020.
			p0 = p0.SetZ( z - space );
			p1 = p1.SetZ( z - space );
			poly.P3 = p0;					// bottom border
			poly.P2 = p1;

			p0 = p0.SetZ( z + space );
			p1 = p1.SetZ( z + space );
			poly2.P0 = p0;
			poly2.P1 = p1;

		}

		/// <summary>
		/// Splits a quad along side 0 at splitPos from P0, or at the middle when splitPos is 0
		/// within tolerance, with a gap of the given size. poly keeps the P0 side and poly2 takes
		/// the P1 side.
		/// </summary>
		protected void SplitRectVert( Polygon poly, Polygon poly2, double space, double splitPos )
		{
			PointD p0 = poly.P0;
			PointD p1 = poly.P3;				// note that this is P3

			PointD offSide = poly.GetSideNonNormalizedVector( 0 );
			PointD offDir = offSide.Normalize();

			// Example: a side 0 of 1200 with splitPos 0 and space 40 splits at 600, so poly ends
			// at 580 and poly2 starts at 620.
			if (splitPos.EQ( 0.0, 1 ))						// split poly at its center
			{
				offSide *= 0.5;
			}
			else
			{
				offSide = offDir * splitPos;
			}
			p0 += offSide;
			p1 += offSide;

			PointD offBarWidth = offDir * ( space * 0.5 );

			poly2.SetAsQuad( p0 + offBarWidth, poly.P1, poly.P2, p1 + offBarWidth );

			poly.P1 = p0 - offBarWidth;
			poly.P2 = p1 - offBarWidth;

			return;
		}

		/// <summary>
		/// Raises every point of poly by bt.
		/// </summary>
		protected void InflateZ( Polygon poly, double tp, double bt )
		{
			poly.AddZToPoints( bt );
		}

		/// <summary>
		/// Draws two radial lines across the wall thickness at p0 and p1, from the radius minus
		/// half the thickness to the radius plus half, to match the arcs drawn in DrawPlan.
		/// </summary>
		protected void DrawArcTicks( in Arc a, PointD p0, PointD p1 )
		{
			double w		= WallOpening.HelperThickness( _opening.GetOwner() ) * .5;
			double radius	= a.Radius;

			PointD street = a.GetPointWithRadius(p0, radius-w );
			PointD etreet = a.GetPointWithRadius(p0, radius+w );
			_pEngine.Line( street, etreet );	// line 1

			street = a.GetPointWithRadius( p1, radius-w );
			etreet = a.GetPointWithRadius( p1, radius+w );
			_pEngine.Line( street, etreet );
		}

		// The straight-wall counterpart of DrawArcTicks (DrawPlan, DrawWindow): the two end lines
		// across the wall, sides 0 and 2 of each footprint (pa-pb and pc-pd in InitFootprints).
		// extSurfaces takes the extended-surface footprints instead of the wall ones.
		protected void DrawPlanEnds( bool extSurfaces )
		{
			foreach (Polygon p in extSurfaces ? _extSurfFootprints : _wallFootprints)
			{
				GeomD pp = p;
				_pEngine.Line( pp.GetSide( 0 ) );
				_pEngine.Line( pp.GetSide( 2 ) );
			}
		}

		/// <summary>
		/// Passes each entry of the set to the single-polygon overload with its own set ID. _pList
		/// must be set, as it is in the camera branch of Display.
		/// </summary>
		protected void AddToRenderList( PolygonDisplaySet polySet )
		{
			foreach (PolygonDisplayInfo polyInfo in polySet.AllValues())
			{
				AddToRenderList( polyInfo._poly, polyInfo._normal, polyInfo._texOrigin, polyInfo._texUp, polyInfo._textureID, polyInfo._setID );
			}
		}
		
		/// <summary>
		/// Adds the quad untextured, with origin vectors and texture 0, once for each set ID.
		/// </summary>
		protected void AddToRenderList( PointD p0, PointD p1, PointD p2, PointD p3, List<long> setIDs )
		{
			Polygon poly	 = new Polygon( p0, p1, p2, p3 );
			PointD origin	 = PointD.Origin;

			foreach (long setID in setIDs)
			{
				AddToRenderList( poly, origin, origin, origin, 0, setID );
			}
		}

		protected void AddToRenderList( Polygon poly, PointD normal, PointD texOrigin, PointD texUp, int textureID, List<long> setIDs )
		{
			foreach (long setID in setIDs)
			{
				AddToRenderList( poly, normal, texOrigin, texUp, textureID, setID );
			}
		}

		/// <summary>
		/// Tessellates the polygon with its normal. When the texture resolves to a nonzero ID,
		/// coordinates are computed from texOrigin and texUp and a textured polygon is added;
		/// otherwise a plain polygon is added under setID.
		/// </summary>
		protected void AddToRenderList( Polygon poly, PointD normal, PointD texOrigin, PointD texUp, int textureID, long setID )
		{
			IHost host = _opening.Host;
			Texture tex = new Texture( textureID, host );
			int tid = tex.GetID();

			TessInfo ti = new TessInfo();
			ti.Tesselate( poly, normal );

			if (tid!=0)
			{
				GeomD tco = new GeomD();
				tex.CalculateCoords( ti, texOrigin, texUp, tco );

				_pList.TexturedPolygon( ti, tco.GetPoints(), tid, setID );
			}
			else
			{
				_pList.Polygon( ti, setID );
			}
		}

		protected void SetEngineZOrder()
		{
			_pEngine.SetZOrder( 4 ); // the wall openings' z-order, as WallOpening.DrawingAndShapes draws them
		}

		/// <summary>
		/// Looked up on each access for the metric or imperial setting, and supplies the grid sizes
		/// and bar widths used above.
		/// </summary>
		public DimDefs DimDefs {
			get { return DimDefs.GetDimDef( this._isMetric ); }
		}
	}
}
