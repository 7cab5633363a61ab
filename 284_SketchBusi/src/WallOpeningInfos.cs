using System.Collections.Generic;
using System;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	#region WallOpeningInfos Class -----------------------------------------------

	/// <summary>
	/// Holds wallOpeningInfos.
	/// </summary>
	public class WallOpeningInfos : List<WallOpeningInfo>
	{
		private bool _endMissing0;
		private bool _endMissing1;

		public WallOpeningInfos(WallBase wall)
		{
			_endMissing0 = _endMissing1 = false;

			// place object into elevation, if we're elevated:
			bool	tfmd = false;
			int		surface = 0;
			Transform	xFrwd = new Transform ();
			Transform	xBack = new Transform ();
			if (wall.ViewedInElevation)
			{
				surface = wall.ViewedSurface;
				wall.GetElevationTransforms (xFrwd, xBack, surface);	
				wall.TransformElevationObjects (xBack, surface, true);
				tfmd = true;
			}

			LineSeg			cltn = wall.GetCenterLine ();			// cl of wall, in project space
			Arc? arcInfo = null;
			if (wall.IsArcedWall)
				arcInfo = wall.GetArcInfo();

			foreach (WallOpening wo in wall.GetAllOverlappingWallOpenings())
			{
				PointD	start	= wo.GetBaseLineEndPoint (0);			// in project space
				PointD	stop	= wo.GetBaseLineEndPoint (1);			//   "
				double startT, stopT;
				if (!arcInfo.HasValue)
				{
					startT = cltn.SnapTXY(start);
					stopT  = cltn.SnapTXY(stop);
				}
				else
				{
					startT = arcInfo.Value.T (start);
					stopT = arcInfo.Value.T (stop);
				}

				//......................................................... store info
				WallOpeningInfo	woi = new WallOpeningInfo ();
				woi.id = wo.ID;
				woi.valid = wo.IsValid;
				// start and stop are stored in order, so every entry has start <= stop until
				// Reverse swaps them.
				woi.start	= Math.Min (startT, stopT);
				woi.stop	= Math.Max (startT, stopT);
				woi.zBottom	= start.Z;
				woi.zTop	= start.Z + wo.Height;
				woi.opening = wo;

				Add (woi);

				// track if we're missing end[s]:
				if (wo.IsEndAttachedToVertex (wall, wo.IsReversedOnWall () ? 1 : 0))
					_endMissing0 = true;
				if (wo.IsEndAttachedToVertex (wall, wo.IsReversedOnWall () ? 0 : 1))
					_endMissing1 = true;
			}
			
			// sort and reverse if concave:
			Sort ();
			// Concave arced walls are reversed after sorting so the order follows the direction
			// the arc's T values run; Reverse also swaps each start and stop.
			if (arcInfo.HasValue && wall.IsArcConcave())
				Reverse ();

			// if we've transformed to elevation, turn back again
			if (tfmd)
				wall.TransformElevationObjects (xFrwd, surface, false);

			// An empty list is returned here because the merge below reads this[0].
			if (Count == 0)
				return;

			// remove duplicates
			//
			//  |--|---|       we need to join |--|--| into |--|--|
			//   |--|--|                         |--|--|   |--|--|
			//

			WallOpeningInfo woInA = this [0];
			// swapped is true when the first entry's start is below its stop, which after Sort
			// holds unless Reverse swapped the ends; it picks which end of an entry counts as its
			// leading edge during the merge.
			bool	swapped = woInA.start < woInA.stop;
			double mergeStart = 0, mergeStop = 0;
			double zBot = 0, zTop = 0;
			for (int i = 0; i < Count; i ++)
			{
				WallOpeningInfo woInB = this[i];

				if (i == 0)
				{
					mergeStart = mergeStop = swapped ? Math.Max (woInB.start, woInB.stop) : Math.Min (woInB.start, woInB.stop);
					zBot = woInB.zBottom;
					zTop = woInB.zTop;
					continue;
				}

				// An entry is merged into the one before it only when its leading edge has not
				// passed the running merge point and its height band partly overlaps the previous
				// band; bands that only touch, or that match exactly, are not merged.
				if  ((swapped ? mergeStart >= woInB.start : woInB.start >= mergeStart) &&
					((zBot < woInB.zBottom && zTop > woInB.zBottom) || (woInB.zBottom < zBot && woInB.zTop > zBot)))
				{
					mergeStart = mergeStop = swapped ? Math.Max (woInB.start, woInB.stop) : Math.Min (woInB.start, woInB.stop);
					zBot = woInB.zBottom;
					zTop = woInB.zTop;

					// The earlier entry takes over the later one's edge and the later one is
					// removed, so i steps back one to re-test the entry that slides into this
					// slot.
					woInA = this[i - 1];
					woInA.stop = mergeStop;
					RemoveAt (i);
					--i;
					continue;
				}

				// With no overlap the merge point moves to this entry's stop, and the next entry
				// is compared against it.
				mergeStart = mergeStop = woInB.stop;
				zBot = woInB.zBottom;
				zTop = woInB.zTop;
			}
		}

		/// <summary>
		/// Returns whether there's a missing end[s].  Call after sorting and/or reversing.
		/// </summary>
		public bool IsEndMissing(int end)
		{
			// Any end value other than 0 returns the flag for end 1.
			return (end == 0) ? _endMissing0 : _endMissing1;
		}		

		/// <summary>
		/// Reverses the list.
		/// </summary>
		public new void Reverse ()
		{
			// After base.Reverse each entry's start and stop are swapped too, so entries keep
			// their ends consistent with the new order.
			base.Reverse ();

			// swap the ends, so the list is still sorted with starts in ascending order
			int	count = Count;
			for (int i = 0; i < count; i ++)
			{
				WallOpeningInfo	woi = this [i];
				double temp = woi.start;
				woi.start = woi.stop;
				woi.stop = temp;
			}

		}

		/// <summary>
		/// Given an ID, returns the WallOpening.
		/// </summary>
		public WallOpening GetOpening(SktID id)
		{
			int count = Count;
			for (int i = 0; i < count; i ++)
			{
				if (this[i].id == id)
					return this[i].opening;
			}
			// Returns null when no entry has the given id; if ids repeat, the first match wins.
			return null;
		}

	}
		#endregion

	#region WallSegSel Class ----------------------------------------------

	[Serializable]
	public class WallSegSel : Measurable
	{
		/// <summary>
		/// Shortest drag, in model units, that counts as a real break; a shorter one is collapsed
		/// to a single point in EndDrag.
		/// </summary>
		public const double MIN_WSSEL_DRAG = 762.0;
		/// <summary>
		/// Default vertex snap distance; Display and DisplayArc also use it as the half-width of
		/// the break ticks on zero-thickness surfaces.
		/// </summary>
		public const double WSSEL_VERT_SNAP = 254.0;

		//==================================================================[member variables]
		private PointD _wallNormal; // unit normal for baseline
                        
		private PointD _startPoint; // hold the dragged start/end points..
		private PointD _currPoint;
		private double _startPointT;
		private double _currPointT;
		private double	_surfacePoint0T;	// how far along the cl do the surfaces cross, in 0
		private double	_surfacePoint1T;	// how far along the cl do the surfaces cross, in 1
		private double _wallThickness;	// thickness of wall, 0 for surfaces.

		private Base _wall;	// the wall to eval
		private SktID _wallID;										// the id to eval

		// ---- flags
		private bool _isDragging;
		//==================================================================[member functions]
	public WallSegSel()	
	{
		_wall = null;
		_wallID = default(SktID);
		_isDragging = false;

		_startPointT = 0.0;
		_currPointT = 0.0;
		_surfacePoint0T = 0.0;
		_surfacePoint1T = 0.0;
		_wallThickness = 0.0;
	}

		//..........................................................[dragging functions]
		public void BeginDrag(WallBase wall, SktID id, PointD click)
		{
			BeginDrag((Base)wall, id, click, WSSEL_VERT_SNAP);
		}
			
		/// <summary>
		/// Called by SchState. Begins a drag.
		/// </summary>
		/// <param name="wall">The wall object.</param>
		public void BeginDrag(Base wall, SktID id, PointD click, double vertexSnapDist)
		{
			_wall = wall;
			_wallID = id;

							// get normal:
			if (wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)wall;
				_wallNormal = wb.GetNormal ();

				// The start is snapped onto the wall first and then pulled onto a vertex if it
				// lies within vertexSnapDist.
				_startPointT = GetSnap(click, out _startPoint);
				wb.SnapToVertex(ref _startPoint, ref _startPointT, vertexSnapDist);
			
				_currPointT = _startPointT;
				_currPoint = _startPoint;
				_wallThickness = wb.Thickness;

				// get the valid start/end's along the baseline:
				// 0:
				_surfacePoint0T = 0.0;
				PointD sp = wb.GetSurfacePt (0, 0);
				double newT = wb.GetSnap (sp, out _);
				if (SktMath.DoubleGT(newT, _surfacePoint0T ))
					_surfacePoint0T = newT;
				sp = wb.GetSurfacePt (1, 0);
				newT = wb.GetSnap(sp, out _);
				if (SktMath.DoubleGT(newT, _surfacePoint0T))
					_surfacePoint0T = newT;
				// 1:
				_surfacePoint1T = 1.0;
				sp = wb.GetSurfacePt (0, 1);
				newT = wb.GetSnap (sp, out _);
				if (newT.LT(_surfacePoint1T))
					_surfacePoint1T = newT;
				sp = wb.GetSurfacePt (1, 1);
				newT = wb.GetSnap (sp, out _);
				if (newT.LT(_surfacePoint1T))
					_surfacePoint1T = newT;
			}
			else if (wall.IsA (TypeID.ExteriorSurface))
			{
				ExteriorSurface surf = (ExteriorSurface)wall;
				LineSeg curve = surf.Get2DSegment ();

				// compute normal from the surface polygon.
				Polygon poly = surf.GetSurfacePolyCopy();
				_wallNormal = poly.GetSurfaceNormal();

				_startPointT = curve.SnapPoint(click, out _startPoint, 1e-06);

				// adjust, if appropriate
				PointD vertex0 = curve.P0;
				PointD vertex1 = curve.P1;
				WallBase.SnapToVertex (ref vertex0, ref vertex1, ref _startPoint, ref _startPointT, vertexSnapDist);
				
				_currPointT = _startPointT;
				_currPoint = _startPoint;
				_wallThickness = 0.0;

				// A surface has no thickness, so its valid range is the whole segment.
				_surfacePoint0T = 0.0;
				_surfacePoint1T = 1.0;
			}

			_isDragging = true;
		}
		
		public void DragTo(ref PointD curr)
		{
			PointD newPt;
			// newPt is used only on the straight path; the arced branch snaps again to set
			// _currPoint.
			_currPointT = GetSnap(curr, out newPt);
			
			// if we're arced, let the arc info tell us where to go:
			if (IsArced())
			{
				GetSnap(curr, out _currPoint);
				return;
			}

			//...................................................... constrain to valid places
			if (_currPointT.LE(_surfacePoint0T))
			{
				_currPointT = 0.0;
				_currPoint = GetBaseLinePoint(_currPointT);
				return;
			}

			if (_currPointT.GE(_surfacePoint1T))
			{
				_currPointT = 1.0;
				_currPoint = GetBaseLinePoint(_currPointT);
				return;
			}

			_currPoint = newPt;
		}
		
		public void DragToBetweenSurfaces(PointD curr)
		{
			if (_wall == null)
				return;

			PointD p0, p1, newPt;
			LineSeg seg;
			Arc arcInfo = new Arc ();

			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				seg = wb.GetWallSegmentBetweenSurfaces();
				// For arced walls the point is pulled onto the arc below, not clamped to seg.
				if (wb.IsArcedWall)	// always between surfaces for arcs
					arcInfo = wb.GetArcInfo();
			}
			else if (_wall.IsA (TypeID.ExteriorSurface))
			{
				ExteriorSurface surf = (ExteriorSurface)_wall;
				seg = surf.Get2DSegment();
			}
			else
				return;

			// get the valid start/end's along the baseline:
			p0 = seg.P0;
			p1 = seg.P1;

			// snap
			_currPointT = GetSnap(curr, out newPt);

			// if we're arced, let the arc info tell us where to go:
			if (IsArced())
			{
				arcInfo.ConstrainPointToArc (ref newPt);
				_currPointT = GetSnap (newPt, out _currPoint);
				return;
			}

			//...................................................... constrain to valid places
			if (seg.IsPtOnSegXY (newPt))
			{
				_currPoint = newPt;
				return;
			}

			// Points off the segment go to its nearer end and T is recomputed from that end.
			if (newPt.Distance2D(p0) < newPt.Distance2D(p1))
			{
				_currPoint = p0;
				_currPointT = GetSnap(_currPoint, out newPt);
			}
			else
			{
				_currPoint = p1;
				_currPointT = GetSnap(_currPoint, out newPt);
			}
		}
		
		public void EndDrag(PointD endPoint)
		{
			// we can end the drag in 'odd' places when the mouse goes up off surfaces, so
			// constrain the end point between the surfaces first.
			DragToBetweenSurfaces(endPoint);
			
			// make sure start < end
			if (_currPointT.LT(_startPointT))
				SwapPoints();

			// if drag was under minimum, or clicked on a vertex, make sure they're the same..
			// unless : the break spans the whole object.
			if (_startPoint.Distance(_currPoint) < MIN_WSSEL_DRAG || _currPointT.EQ0())
			{
				if (_startPointT.EQ0() && _currPointT.EQ1())
				{
					// we're all the way across, put the break in the middle
					LineSeg blcurve;
					if (_wall.IsA (TypeID.WallBase))
					{
						WallBase wb = (WallBase)_wall;
						blcurve = new LineSeg (wb.GetBaseLineEndPoint (0), wb.GetBaseLineEndPoint (1));
					}
					else if (_wall.IsA (TypeID.ExteriorSurface))
					{
						ExteriorSurface surf = (ExteriorSurface)_wall;
						blcurve = surf.Get2DSegment();
					}
					else
						return;

					// A break across the whole object is put at the midpoint of the base line, T
					// 0.5, keeping the start's Z.
					_startPoint = new PointD ((blcurve.P0.X + blcurve.P1.X) / 2, 
						(blcurve.P0.Y + blcurve.P1.Y) / 2, _startPoint.Z);
					_currPoint = _startPoint;
					_currPointT = _startPointT = 0.5;
				}
				else
				{
					_currPointT = _startPointT;
					_currPoint = _startPoint;
				}
			}
			
			_isDragging = false;
		}
		
		//..........................................................[get drag points]
		public PointD GetDragStartPoint()
		{
			return _startPoint;
		}

		public PointD GetDragEndPoint()
		{
			return _currPoint;
		}
		
		public SktID GetWallID ()
		{
			return _wallID;
		}

		//..........................................................[display]
		/// <summary>
		/// Displays the Break Segment in plan view.
		/// </summary>
		/// <param name="dp">The display params.</param>
		public void Display(DisplayParams dp)
			{ Display (dp, false); }
		
		/// <summary>
		/// Displays the Break Segment for a particular vertex in plan view.
		/// </summary>
		/// <param name="dp">The display params.</param>
		/// <param name="vertex">Should be false.</param>
		public void Display (DisplayParams dp, bool vertex)
		{
			// vertex true always draws nothing.
			if (_wall == null | vertex)
				return;

			if (_wall.IsA (TypeID.WallBase) && ((WallBase)_wall).IsArcedWall)
			{
				DisplayArc (dp);
				return;
			}

			//....................................................................... render segment
			// if _wallThickness == 0, it's a surface; offset by the vertex snap distance from the cl.
			PointD	off = (_wallThickness.EQ0()) ? (_wallNormal * WSSEL_VERT_SNAP) : (_wallNormal * (_wallThickness / 2.0)),
						ptNN = _startPoint + off, ptFF = _startPoint - off;
			LineSeg lineStart	= new LineSeg (ptNN, ptFF);
			LineSeg lineCenter  = new LineSeg (_startPoint, _currPoint);
				
					ptNN = _currPoint + off; ptFF = _currPoint - off;
			LineSeg lineEnd		= new LineSeg (ptNN, ptFF);

			//............................................................... render break ends, draw segment
			DrawProps dpr = DrawProps.GetDrawProp(DrawingProps.HIDDEN);
			if (dpr != null)
				dpr.SetProps (dp.engine);
			
			// draw the break segment (if we're dragging, also draw the center line)
			if (SktMath.DoubleGT(lineCenter.GetLengthXY(), 0.0))
			{
				if (_isDragging)
				{
					dp.engine.Line (lineStart);
					dp.engine.Line (lineCenter);
					dp.engine.Line (lineEnd);
				}
				else
				{
					// The light-grey prop is used without a null check, unlike the dark-grey one
					// above.
					dpr = DrawProps.GetDrawProp(DrawingProps.UNDERLAY);
					dp.engine.SetPenColor (dpr.LineColor);
					dp.engine.Line (lineStart);
					dp.engine.Line (lineEnd);
				}
			}
		}

		private double GetSnap(PointD click, out PointD snap)
		{
			if (_wall != null)
			{
				// single wall or free standing surface..
				if (_wall.IsA (TypeID.WallBase))
				{
					WallBase wb = (WallBase)_wall;
					return wb.GetSnap(click, out snap);
				}
				else if (_wall.IsA (TypeID.ExteriorSurface))
				{
					ExteriorSurface surf = (ExteriorSurface)_wall;
					return surf.Get2DSegment().SnapPoint(click, out snap, 1e-06); 
				}
			}
			// With no wall or an unknown type, the snap is the origin at T 0.
			snap = PointD.Origin;
			return 0.0;
		}

		private PointD GetBaseLinePoint(double t)
		{
			if (_wall == null)
				return PointD.Origin;

			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				return wb.GetBaseLinePoint(t);
			}
			else if (_wall.IsA (TypeID.ExteriorSurface))
			{
				ExteriorSurface surf = (ExteriorSurface)_wall;
				return surf.Get2DSegment().GetPointByT(t);
			}

			return PointD.Origin;
		}

		private bool IsArced()
		{
			if (_wall == null)
				return false;

			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wall = (WallBase)_wall;
				return wall.IsArcedWall;
			}

			return false;
		}

		// side = 0/1, end = 0/1
		private PointD GetSurfacePt(int side, int end)
		{
			if (_wall==null)
				return PointD.Origin;

			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				return wb.GetSurfacePt (side, end);
			}

			if (_wall.IsA (TypeID.ExteriorSurface))
			{
				ExteriorSurface surf = (ExteriorSurface)_wall;
				return surf.Get2DSegment().GetPoint(end);
			}

			return PointD.Origin;
		}

		private void DisplayArc (DisplayParams dp)
		{
			if (_wall == null || !_wall.IsA (TypeID.WallBase))
				return;

			WallBase	wb = (WallBase)_wall;
			
			// set line colors, etc..
			DrawProps	dpr = DrawProps.GetDrawProp(DrawingProps.HIDDEN);
			dpr.SetProps(dp.engine);

			// do a chord and display it.
			bool  isSurface = _wallThickness.EQ0();
			// Ticks reach thick either side of the radius through each end point; for a 300 wall
			// that is radius minus and plus 150.
			double   thick = _wallThickness * 0.5;
			if (isSurface)
				thick = WSSEL_VERT_SNAP;
			Arc		arcInfo = wb.GetArcInfo();
			double		rad = arcInfo.Radius;
			PointD	p0 = arcInfo.GetPointWithRadius (_startPoint, rad - thick),
					p1 = arcInfo.GetPointWithRadius (_startPoint, rad + thick);
			dp.engine.Line (p0, p1);

			p0 = arcInfo.GetPointWithRadius (_currPoint, rad - thick);
			p1 = arcInfo.GetPointWithRadius (_currPoint, rad + thick);
			dp.engine.Line (p0, p1);

			// draw an arc:
			Arc	wb_arcFinal = arcInfo.GetArcSplitOnPoints(_startPoint, _currPoint);
			dp.engine.Arc (wb_arcFinal.Center, wb_arcFinal.Radius, RenderFillType.RFT_OUTLINE, wb_arcFinal.StartAngle, wb_arcFinal.EndAngle);
		}

		public void Erase(DisplayParams dp)
			{ Display (dp); } 
        
		//..........................................................[highlight a segment]
		public void Highlight (DisplayParams dp, WALL_BREAK_SEG segID)
			{ Highlight (dp, segID, true); }	// defaults to highlight
		
		public void Highlight (DisplayParams dp, WALL_BREAK_SEG segID, bool hilite)
		{
			// Only walls are highlighted; surfaces fall through with nothing drawn. _wall must not
			// be null here.
			if (_wall.IsA (TypeID.WallBase))
			{
				LineSeg wsel_hilt = LineSeg.Empty;
				LineSeg wsel_hilt2 = LineSeg.Empty;
				WallBase wb = (WallBase)_wall;

				// dispFlags is changed several times below; the finally block restores it even
				// after an early return or exception.
				uint	dispFlagsSave = dp.dispFlags;
				uint	us = dp.dispFlags | 128u;	// wall unselected
				uint	iso = dp.dispFlags | 256u;	// wall isolated

				try
				{
					// see used calcs below:
					PointD	norm = _wallNormal * (_wallThickness / 2.0);

					switch (segID)
					{
						//...................................................................
						case WALL_BREAK_SEG.BREAK_VERTEX:
							dp.dispFlags = hilite ? us : iso;
							_wall.PlanDisplay (dp);
							dp.dispFlags = dispFlagsSave;
							return;

						//...................................................................
						case WALL_BREAK_SEG.X_VERTEX_0:
							LevelVertex vert = wb.GetVertex(0);
							dp.dispFlags = us;
							vert.PlanDisplay(dp);
							{
								if (hilite)
								{
									dp.dispFlags = iso;
									_wall.PlanDisplay(dp);
								}                                        

								// two surface segs:
								PointD	wall2 = wb.GetSurfacePt(0,0);
								wsel_hilt = new LineSeg (wall2, norm + _startPoint); 
								PointD	wall3 = wb.GetSurfacePt(1, 0);
								wsel_hilt2 = new LineSeg (wall3, _startPoint - norm);
							} break;

						//...................................................................
						case WALL_BREAK_SEG.X_VERTEX_1:
							dp.dispFlags = us;
							LevelVertex vert1 = wb.GetVertex(1);
							vert1.PlanDisplay(dp);

							if (hilite)
							{
								dp.dispFlags = iso;
								_wall.PlanDisplay(dp);
							}

							PointD	wall4 = wb.GetSurfacePt(0, 1);
							wsel_hilt = new LineSeg (wall4, norm + _startPoint);
							PointD	wall5 = wb.GetSurfacePt(1, 1);
							wsel_hilt2 = new LineSeg (wall5, _startPoint - norm);
							break;
						//...................................................................
						case WALL_BREAK_SEG.X_WALL_0:

							PointD	wall6 = wb.GetSurfacePt(0, 0);
							wsel_hilt = new LineSeg (wall6, norm + _startPoint);
							PointD	wall7 = wb.GetSurfacePt(1, 0);
							wsel_hilt2 = new LineSeg (wall7, _startPoint - norm);
							break;
						//...................................................................
						case WALL_BREAK_SEG.BREAK_WALL:
							wsel_hilt = new LineSeg (norm + _startPoint, norm + _currPoint);
							wsel_hilt2 = new LineSeg (_currPoint - norm, _startPoint - norm);
							break;
						//...................................................................
						case WALL_BREAK_SEG.X_WALL_1:

							PointD	wall8 = wb.GetSurfacePt(0, 1);
							wsel_hilt = new LineSeg (wall8, norm + _currPoint);
							PointD	wall9 = wb.GetSurfacePt(1, 1);
							wsel_hilt2 = new LineSeg (wall9, _currPoint - norm);
							break;
					}

					//...................................................................
					// draw dimension segments
					DrawProps dpr = DrawProps.GetDrawProp(hilite ? DrawingProps.HIGHLIGHT : DrawingProps.HIGHLIGHT);
					if (dpr == null) 
						return;

					dpr.SetProps (dp.engine);
					dp.engine.Line(wsel_hilt);
					dp.engine.Line(wsel_hilt2);
				
					// if not highlighted, redraw the wall isolated
					if (!hilite)
					{
						dp.dispFlags = iso;
						_wall.PlanDisplay(dp);
					}
				}
				finally
				{
					dp.dispFlags = dispFlagsSave;
				}
			}
		}
		
		//--------------------------------------------------------------------
		// other funcs..
		
		// swap start/currs
		protected void SwapPoints ()
		{
			PointD	temp	= _startPoint;
			double	tempT	= _startPointT;
			_startPoint = _currPoint;
			_startPointT = _currPointT;
			_currPoint	= temp;
			_currPointT	= tempT;
		}

		//------------------------------------------------------ measurements..
		public override bool GetMeasurements (Measurements mmts, uint sets, bool is3D)
			{ return GetMeasurements (mmts, sets, is3D, false); }

		public bool GetMeasurements (Measurements mmts, uint sets, bool is3D, bool coalesceNonMiddle)
		{
			Document	doc = null;
			if (_wall != null)
			{
				doc = _wall.Document;
				// same for all specifics:
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, doc));
			}

			//... our rules so far: If we're a single wall, break into IN & OUT measurements.
					// get room ids for this wall
			SktID rmA = GetWallRoomID(0);
			SktID rmB = GetWallRoomID(1);
			// A room on side 0 gives the inside measurements and a room on side 1 the outside
			// ones; with neither, all four are added below.
			if (rmA.IsValid())
			{
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_IN, doc, coalesceNonMiddle));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_B_IN, doc, coalesceNonMiddle));
			}

			if (rmB.IsValid())
			{
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_OUT, doc, coalesceNonMiddle));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_B_OUT, doc, coalesceNonMiddle));
			}

			// report everything, if we have no room ids..
			if (_wall != null && !rmA.IsValid() && !rmB.IsValid())
			{	
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_IN, doc, coalesceNonMiddle));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_B_IN, doc, coalesceNonMiddle));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_OUT, doc, coalesceNonMiddle));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_B_OUT, doc, coalesceNonMiddle));
			}
			return true;
		}
		
		// fills in pt0 and pt1 for a specific measurement; returns false for arced walls.
		public override bool GetLinearMeasurement (LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (_wall == null || IsArced ())
				return false;

			MSR_TYPE msrID = (MSR_TYPE)mmt.GetID();

			//................................................... displacement of points
			// surfaces have a 0 wall thickness, so they get no offset
			PointD offset;
			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				offset = _wallNormal * (wb.Thickness / 2.0);
			}
			else if (_wall.IsA (TypeID.ExteriorSurface))
			{
				offset = PointD.Origin;
			}
			else
				return false;
			

			//................................................... populate points for measurement
			mmt.SetDisplayFlags(0);
			switch (msrID)
			{
				//...................................................................
				case MSR_TYPE.MSR_BREAK:		// break with plan

					pt0 = _startPoint;
					// Break ends outside the valid T range are pulled back to the face crossing
					// before the offset is added.
					if (_startPointT.LT(_surfacePoint0T))
						pt0 = GetBaseLinePoint(_surfacePoint0T);
					if (_startPointT.GT(_surfacePoint1T))
						pt0 = GetBaseLinePoint(_surfacePoint1T);
						
					pt1 = _currPoint;
					if (_currPointT.LT(_surfacePoint0T))
						pt1 = GetBaseLinePoint(_surfacePoint0T);
					if (_currPointT.GT(_surfacePoint1T))
						pt1 = GetBaseLinePoint(_surfacePoint1T);

					pt0 = pt0 + offset;
					pt1 = pt1 + offset;
					break;

				//...................................................................
				case MSR_TYPE.MSR_A_IN:			// In a to break:
					pt0 = GetSurfacePt(0, 0);

					if (_startPointT.LT(_currPointT))
					{
						pt1 = _startPoint;
						if (_startPointT.LT(_surfacePoint0T))
							pt1 = GetBaseLinePoint(_surfacePoint0T);
					}
					else
					{
						pt1 = _currPoint;
						if (_currPointT.LT(_surfacePoint0T))
							pt1 = GetBaseLinePoint(_surfacePoint0T);
					}
					pt1 = pt1 + offset;
					break;

				//...................................................................
				case MSR_TYPE.MSR_B_IN:
					// In b to break:
					pt1 = GetSurfacePt(0, 1);

					if (_startPointT.LT(_currPointT))
					{
						pt0 = _currPoint;
						if (_currPointT.GT(_surfacePoint1T))
							pt0 = GetBaseLinePoint(_surfacePoint1T);
					}
					else
					{
						pt0 = _startPoint;
						// This test uses _currPointT while pt0 comes from _startPoint.
						if (_currPointT.GT(_surfacePoint1T))
							pt0 = GetBaseLinePoint(_surfacePoint1T);
					}
					pt0 = pt0 + offset;
					break;

				//...................................................................
				case MSR_TYPE.MSR_A_OUT:		// Out a to break
					pt1 = GetSurfacePt(1, 0);
					
					if (_startPointT.LT(_currPointT))
					{
						pt0 = _startPoint;
						if (_startPointT.LT(_surfacePoint0T))
							pt0 = GetBaseLinePoint(_surfacePoint0T);
					}
					else
					{
						pt0 = _currPoint;
						if (_currPointT.LT(_surfacePoint0T))
							pt0 = GetBaseLinePoint(_surfacePoint0T);
					}
					pt0 = pt0 - offset;
					break;

				//...................................................................
				case MSR_TYPE.MSR_B_OUT:		// Out b to break:
					pt0 = GetSurfacePt (1, 1);

					if (_startPointT.LT(_currPointT))
					{
						pt1 = _currPoint;
						if (_currPointT.GT(_surfacePoint1T))
							pt1 = GetBaseLinePoint(_surfacePoint1T);
					}
					else
					{
						pt1 = _startPoint;
						if (_currPointT.GT(_surfacePoint1T))
							pt1 = GetBaseLinePoint(_surfacePoint1T);
					}
					pt1 = pt1 - offset;
					break;
			}

			return true;
		}

		/// <summary>
		/// Tells if wall is zero length - this is used by arced calcs 'below' and allows us to treat
		/// arced breaks as just one break, if the possible arc description (known prior to finding
		/// actual break arc points) is being violated.
		/// </summary>
		bool IsZeroLength()
		{
			// _wall must be set; any other object type counts as zero length.
			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				return wb.IsZeroLength();
			}

			if (_wall.IsA (TypeID.ExteriorSurface))
			{
				ExteriorSurface sf = (ExteriorSurface)_wall;
				return sf.Get2DSegment().IsZeroLength();
			}
			return true;
		}
        
		// supplies the arc part of this break for the given measurement
		public override bool GetLinearArcMeasurement (MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
		{
			// just send lines, if we're not arced..
			if (!IsArced())
				return false;

			// if arced description is 0 length, just treat all measurements as a single exterior wall!
			if (IsZeroLength())
				return true;	// we're always outside here

			// get the correct arc bits for this break..
			int		surface = 0;
			// Outside measurements use the arc of surface 1; all others use surface 0.
			if (id == MSR_TYPE.MSR_A_OUT || id == MSR_TYPE.MSR_B_OUT)
				surface = 1;

			Arc originalArcDescription;
			if (_wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				originalArcDescription = wb.GetArcInfo(surface);
			}
			else
				return false;
				
			// now split this into parts, start/mod/end.
			Arc leftPart, modPart, rightPart;

			// The surface arc is split at the break ends: the part before the break goes to the A
			// measurements, the break part to MSR_BREAK, and the part after it to the B
			// measurements.
			originalArcDescription.SplitArcOnPoints(_startPoint, _currPoint, out leftPart, out modPart, out rightPart);


			//...................................................................
			switch (id)
			{
				case MSR_TYPE.MSR_A_IN:
				case MSR_TYPE.MSR_A_OUT:
					arcInfo = leftPart;
					break;

				case MSR_TYPE.MSR_B_IN:
				case MSR_TYPE.MSR_B_OUT:
					arcInfo = rightPart;
				break;

				case MSR_TYPE.MSR_BREAK:
					arcInfo = modPart;
				break;
			}

			// turn off origin, and bullseye display
			dispFlags &= ~1u;	// points
			dispFlags &= ~2u;	// radius line

			// chord and bulge only on the outside surface
			if (surface == 1)
				dispFlags |= 16u;
			else
				dispFlags &= ~16u;

			return true;
		}

		public bool IsDragging () { return _isDragging; }
		public bool IsValidDrag()
		{
			// Same threshold as EndDrag; a break collapsed there is never valid.
			return _startPoint.Distance(_currPoint) >= MIN_WSSEL_DRAG;
		}
			
		public double GetStartPointT() { return _startPointT; }
		public double GetEndPointT() { return _currPointT; }

		public SktID GetWallRoomID(int side)
		{
			if (_wall != null && _wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				return wb.GetRoomID(side);
			}

			// For surfaces and when no wall is set, the default id is returned, which
			// GetMeasurements tests with IsValid.
			return default(SktID);
		}

		public SktID GetWallVertexID(int end)
		{
			if (_wall != null && _wall.IsA (TypeID.WallBase))
			{
				WallBase wb = (WallBase)_wall;
				return wb.GetVertexID(end);
			}

			return default(SktID);
		}
	}
	#endregion


}
