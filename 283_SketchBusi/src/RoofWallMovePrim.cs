/*
 * Drives an interactive drag of a roof wall, either moving the wall's eave overhang offset along
 * its normal or, in height mode, changing the wall height of its parent StdRoof2. SetMoveWall must
 * run first: it clones the wall's roof, plus any selected buddy walls or roofs, under a level in a
 * temporary document and records height snap targets. BeginDrag, DragTo and EndDrag then follow.
 * DragTo turns pointer motion into a snapped, grid-stepped delta applied only to the clones, and
 * EndDrag applies the net difference between each clone and its original to the real objects. The
 * display and IMeasurable members read the clones to draw the preview and its dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
	/// <summary>
	/// Holds both the original objects and their temporary clones for one wall-move session;
	/// _moveStatus decides which drag calls take effect.
	/// </summary>
	[Serializable]
	public class RoofWallMovePrim : EditPrimitive, IMeasurable
	{	
		#region Fields
		/// <summary>
		/// When false, DragTo skips matching against neighbor offsets or other roofs' heights and
		/// follows the raw pointer movement.
		/// </summary>
		public bool UseSnapping = true;

		/// <summary>
		/// Upper clamp for the roof wall height in DragHeight; the overhang offset is clamped to
		/// DimDefs.MaxEaveOverhang instead.
		/// </summary>
		private const double MaxWallHeight = 1.524e+06;

		/// <summary>
		/// Level in the temporary document that receives the cloned roof and buddies; found by the
		/// ID returned from InitTempDoc.
		/// </summary>
		private Level _tempLevel;
		
		//temp elevations, only used when move height
		private readonly Dictionary<SktID, double> _wallSnapElevations = new Dictionary<SktID, double>();

		//walls that share the same parent as the moving wall
		private readonly RoofWalls _neighborWalls = new RoofWalls();		
						
		/// <summary>
		/// Updated on every DragTo, so each delta measures only the motion since the previous
		/// pointer event.
		/// </summary>
		private PointD 	_currentPoint;					//where mouse currently is
		/// <summary>
		/// Set only in offset mode by EndDrag, as the wall normal scaled by the applied offset
		/// change, and passed to UpdateWallObjectsProcessor.
		/// </summary>
		private PointD 	_finalVec;						//final vector

		/// <summary>
		/// Kept unsnapped: the target is the original value plus this sum, so snapping one step
		/// never loses pointer movement.
		/// </summary>
		private double	_totalDelta;					//for each drag the distance moved along the wall normal

		/// <summary>
		/// In height mode this is forced to (0,0,-1), so pointer movement toward negative Z raises
		/// the height.
		/// </summary>
		private PointD	_wallNormal;					//normal of _moveWall
		/// <summary>
		/// Refilled by GetMeasurements after each applied drag step and read through
		/// GetCurrMeasurements3d.
		/// </summary>
		private Measurements _measurements3d = new Measurements();
			
		/// <summary>
		/// Originals, not clones; EndDrag applies the final delta to these.
		/// </summary>
		private readonly Bases _moveBuddies = new Bases();		//roofwalls or roofs moved along with _moveWall
		/// <summary>
		/// Can hold fewer entries than _moveBuddies, because a roof wall buddy gets a clone only
		/// when its ID also exists in the temp document.
		/// </summary>
		private readonly Bases _tempMoveBuddies = new Bases();	//clones of _moveBuddies, at temp level

		/// <summary>
		/// Clone of _moveWall with the same ID; every preview edit goes to it.
		/// </summary>
		private RoofWall _tempMoveWall = null;		//to know what to display		
		private RoofWall _moveWall = null;			//wall to move
		private readonly bool	_moveHeight;			//user is dragging the height of the wall

		/// <summary>
		/// Changed only through SktMath.SetFlag and ClearFlag; SetMoveWall sets one bit and clears
		/// another, and EndDrag clears the first again when it issues a final DragTo.
		/// </summary>
		private UInt32 _flags = 5u;

		/// <summary>
		/// Compared with &lt;, so DragTo and EndDrag rely on WMS_NOT_STARTED and WMS_SETUP ordering
		/// before WMS_DRAGGING.
		/// </summary>
		private WALL_MOVE_STATUS _moveStatus = WALL_MOVE_STATUS.WMS_NOT_STARTED;
		private SktID _moveWallID = 0;
		/// <summary>
		/// ID handed back by InitTempDoc and used to look up the temp level.
		/// </summary>
		private SktID _tempCtr = 0;
		
		#endregion Fields

		#region Construction		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="document">document</param>
		/// <param name="moveHeight">moving height flag</param>
		public RoofWallMovePrim(Document document, bool moveHeight) : base(SKT_EP_TYPE.SKT_EPT_WALL_MOVE, document)
		{	
			_moveHeight 	= moveHeight;
			_totalDelta   	= 0;
		}
				
		/// <summary>
		/// Initializes this object with the main moving wall, and other selected RoofWalls, StdRoofs.
		/// </summary>
		/// <param name="wallID">id of the wall being moved</param>
		/// <param name="buddies">roofwalls and stdroofs sharing the same parent as the wall to move</param>
		/// <param name="moveAll">whether to move all the walls in the same roof if moveHeight is set</param>
		public bool SetMoveWall(SktID wallID, Bases buddies, bool moveAll)
		{
			// The temp document must exist before anything is cloned under its level, so this runs
			// first.
			_tempCtr = InitTempDoc();
			_moveWall = _doc.GetByID<Busi.RoofWall>(wallID);
			if (_moveWall == null) return false;			
			
			_tempLevel = _tempDoc.GetByID<Level>(_tempCtr);
			if (_tempLevel == null) return false;

			// only can move walls under roofs
			if (!_moveWall.Parent.IsA(TypeID.Roof2)) return false;

			Level lev = _moveWall.GetLevel();
			// The clone is later looked up in _tempDoc by original IDs, which relies on
			// CloneKeepIDs keeping them.
			Base roof = _moveWall.Parent.CloneKeepIDs<Base>();
			// The temp level takes the real floor elevation so the clones sit at the same heights
			// as the originals.
			_tempLevel.FloorElev = lev.FloorElev;
			roof.MoveUnder(_tempLevel);

			if (!_moveHeight)
				SetupRoofWallBuddies(buddies);
			else
			{
				// Overwrites the caller's collection with every StdRoof2 on the level;
				// SetupRoofBuddies then drops the wall's own roof through its ID check.
				if (moveAll)
				{
					buddies.Clear();
					buddies.AddRange(lev.ChildrenOfType<Busi.StdRoof2>());
				}
				SetupRoofBuddies(buddies);
			}

			// Runs after buddy setup, because roofs already in _moveBuddies are excluded from the
			// snap targets.
			SetupDragHeightSnap(lev);

			//get delta multiplier
			_wallNormal = _moveWall.GetNormal();			
			// A zero normal falls back to the surface normal of a vertical quad built from the
			// display line and that line lowered by 10000 in Z.
			if (_wallNormal.IsZero())
			{
				LineSeg rect = _moveWall.DisplayLine;
				if (rect != null)
				{
					PointD p0 = rect.P0, p1 = rect.P1;
					Polygon p = new Polygon(p0.AddZ(-10000), p1.AddZ(-10000), p1, p0);
					_wallNormal = p.GetSurfaceNormal();
				}
			}
			if (_moveHeight)
				_wallNormal = new PointD(0, 0, -1);
			
			SetTempLev(_tempCtr);
			
			// get temp main wall
			_moveWallID	   = _moveWall.ID;
			// Found by the original ID because the roof clone kept IDs; on failure the prim stays
			// unset.
			_tempMoveWall  = _tempDoc.GetByID<Busi.RoofWall>(_moveWall.ID);
			if (_tempMoveWall == null) return false;
			
			_moveStatus = WALL_MOVE_STATUS.WMS_SETUP;
			SktMath.SetFlag(ref _flags, 4u);
			SktMath.ClearFlag(ref _flags, 8u);
			return true;
		}

		/// <summary>
		/// Sets up the temp document with the walls to be moved. 
		/// Allow selection of RoofWalls, StdRoofs.
		/// </summary>
		public void SetupRoofWallBuddies(Bases buddies)
		{
			// checks to see if we should add to have move buddies
			SktIDs rids = new SktIDs() { _moveWall.Parent.ID };
			// Only roof walls whose parent is a Roof2 qualify; other selected objects are ignored.
			foreach (Base b in buddies)
			{
				if (b.IsA(TypeID.RoofWall) && b.Parent.IsA(TypeID.Roof2))
				{
					_moveBuddies.Add(b);
					// Only walls inside the cloned roof exist in the temp document, so a buddy
					// from another roof gets no clone while its original stays in _moveBuddies.
					Busi.RoofWall freshWall = _tempDoc.GetByID<Busi.RoofWall>(b.ID);
					if (freshWall != null)
					{
						_tempMoveBuddies.Add(freshWall);
						rids.Add(b.Parent.ID);
					}
				}
			}
		}

		/// <summary>
		/// Sets up the temp document with the walls to be moved. 
		/// Only allow selection of StdRoofs.
		/// </summary>
		public void SetupRoofBuddies(Bases buddies)
		{
			// checks to see if we should add to have move buddies
			SktIDs rids = new SktIDs() { _moveWall.Parent.ID };
			// rids starts with the dragged wall's roof, which is already cloned, and records each
			// added roof, so two selected walls of one roof add that roof once.
			foreach (Base b in buddies)
			{
				// skip dupes
				if (rids.Contains(b.ID)) continue;
				Base roof = null;
				//only consider roofs, or the roof that the roofwall belongs to
				if (b.IsA(TypeID.StdRoof2))
					roof = b;
				else if (b.IsA(TypeID.RoofWall) && b.Parent.IsA(TypeID.StdRoof2))
					roof = b.Parent;
				if (roof != null && !rids.Contains(roof.ID))
				{
					_moveBuddies.Add(roof);
					// Each buddy roof is cloned whole with its IDs and placed under the temp level
					// beside the main clone.
					Base freshRoof = roof.CloneKeepIDs<Base>();
					freshRoof.MoveUnder(_tempLevel);
					_tempMoveBuddies.Add(freshRoof);
					rids.Add(freshRoof.ID);
				}
			}
		}
				
		/// <summary>
		/// Fills _wallSnapElevations for every other StdRoof2 on the level that is not a buddy,
		/// shifting its wall height by the difference in minimum heights so it compares with the
		/// dragged roof. Example: wall height 2400 and minimum height 100, against a dragged roof
		/// with minimum height 300, give 2400 + (300 - 100) = 2600.
		/// </summary>
		private void SetupDragHeightSnap(Level pLevel)
		{
			if (!_moveWall.Parent.IsA(TypeID.StdRoof2)) return;
			
			StdRoof2 dragRoof = _moveWall.Parent as StdRoof2;
			if (dragRoof == null) return;
			
			IEnumerable<StdRoof2> roofs = pLevel.ChildrenOfType<StdRoof2>();
			double minElev = dragRoof.GetMinHeight();
			
			foreach (StdRoof2 r in roofs)
			{
				if (r.ID != dragRoof.ID)
				{
					bool buddy = false;
					// Roofs that move along with the drag are left out of the snap targets.
					foreach (Base b in _moveBuddies)
					{
						if (b.ID == r.ID)
						{
							buddy = true;
							break;
						}
					}
					if (!buddy)
					{
						double snapElev = r.RoofWallHeight;
						double minRElev = r.GetMinHeight();
						snapElev += (minElev - minRElev);
						
						// A repeated call overwrites the entry instead of throwing on a duplicate
						// key.
						if (_wallSnapElevations.ContainsKey(r.ID))
							_wallSnapElevations[r.ID] = snapElev;
						else
							_wallSnapElevations.Add(r.ID, snapElev);
					}
				}
			}
		}
		#endregion Construction
		
		#region Dragging

		/// <summary>
		/// Caches the current point at the beginning of the drag.
		/// </summary>
		/// <param name="view">current view</param>
		/// <param name="point">current point</param>
		public override void BeginDrag(View view, ref PointD point)
		{	
			// Later deltas are measured from this point.
			_currentPoint = point;
			_moveStatus = WALL_MOVE_STATUS.WMS_DRAGGING;
		}
		
		/// <summary>
		/// Main dragging function.  Drag the current wall and its buddies.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="point"></param>
		public override void DragTo(View view, ref PointD point)
		{
			// Before BeginDrag, or without a temp wall, only the pointer is tracked, so the first
			// real step starts from the latest point.
			if (_moveStatus < WALL_MOVE_STATUS.WMS_DRAGGING || _tempMoveWall == null)
			{	// just to keep track of where we are
				_currentPoint = point;
				return;
			}
			double gridSize = view.DocPrefs.SnapGridSize;
			PointD relPoint = point - _currentPoint;
			// Only the component along the wall normal counts; sideways motion gives zero.
			double delta = _wallNormal.DotProduct(relPoint);
			_totalDelta += delta;
			bool update = false;
			
			UpdateType flags = UpdateType.NONE;		
			if (!_moveHeight)
			{
				//horizontal eave movement
				if (DragToOverhangOffsetSnap(ref delta))
				{
					// With a positive grid size the delta is converted to grid units, passed
					// through SktMath.Ceiling and scaled back.
					if (SktMathExt.GT0(gridSize))
					{
						delta /= gridSize;
						delta = SktMath.Ceiling(delta);
						delta *= gridSize;
					}
					// Buddies get the same delta as the main wall, each clamped on its own by
					// DragToWall.
					update |= DragToWall(delta, _tempMoveWall, ref flags);
					UpdateBuddies(_tempMoveBuddies, delta, ref update, ref flags);
				}
			}
			else
			{
				// Null when the clone's parent is not a StdRoof2; DragToRoofWallHeightSnap then
				// returns false and nothing moves.
				StdRoof2 tempRoof = _tempMoveWall.Parent.IsA(TypeID.StdRoof2) ? _tempMoveWall.Parent as StdRoof2 : null;	
				
				if (DragToRoofWallHeightSnap(ref delta, tempRoof))
				{
					if (SktMathExt.GT0(gridSize))
					{
						delta /= gridSize;
						delta = SktMath.Ceiling(delta);
						delta *= gridSize;
					}
					update |= DragHeight(delta, tempRoof, ref flags);
					
					UpdateBuddies(_tempMoveBuddies, delta, ref update, ref flags);
				}
			}
			
			_currentPoint = point;
			
			if (update)
			{
				// Refreshes the temp document only, then rebuilds measurements from the updated
				// clones.
				Property.UpdateAfterSetProperty(_tempDoc, _tempLevel, flags);
				GetMeasurements();
			}
		}

		/// <summary>
		/// Replaces delta with the step from the clone's current offset to the target, which is the
		/// original offset plus _totalDelta, or a neighbor's offset within tolerance. Example:
		/// original 300 and _totalDelta 150 give 450; a neighbor at 600 is within 381, so with the
		/// clone at 300 delta becomes 300. Returns false when the step is effectively zero.
		/// </summary>
		private bool DragToOverhangOffsetSnap(ref double delta)
		{
			var tempRoof = _tempMoveWall.Parent as StdRoof2;
			if (tempRoof == null) return false;

			// Filled on the first call from the clone roof's other walls, then reused.
			if (_neighborWalls.Count < 1)
			{
				//get all the walls from the same roof parent
				foreach (RoofWall w in tempRoof.ChildrenOfType<RoofWall>())
				{
					if (w.ID != _tempMoveWall.ID)
						_neighborWalls.Add(w);
				}
			}

			double currOffset = _moveWall.OverhangOffset + _totalDelta;
			bool snapped = false;
			double newDelta = delta;
			if (UseSnapping)
			{
				//only snap to wall overhang offsets which are the same as original
				foreach (RoofWall w in _neighborWalls)
				{
					// The first neighbor within tolerance wins, not the nearest.
					if (SktMathExt.EQ(w.OverhangOffset, currOffset, 381))
					{
						//adjust delta properly
						newDelta = w.OverhangOffset - _tempMoveWall.OverhangOffset;
						snapped = true;
						break;
					}
				}
			}

			if (snapped)
				delta = newDelta;				
			else
				delta = currOffset - _tempMoveWall.OverhangOffset;

			if (SktMathExt.EQ0(delta, 1e-6)) return false;

			return true;
		}

		/// <summary>
		/// Same scheme as the overhang snap: the original roof wall height plus _totalDelta is
		/// compared with the recorded elevations of other roofs, with tolerance 508.
		/// </summary>
		private bool DragToRoofWallHeightSnap(ref double delta, StdRoof2 tempRoof)
		{
			var dragRoof = _moveWall.Parent.IsA(TypeID.StdRoof2) ? _moveWall.Parent as StdRoof2 : null;
			if (dragRoof == null || tempRoof == null)
				return false;
				
			double currHgt = dragRoof.RoofWallHeight + _totalDelta;
			bool snapped = false;
			double newDelta = delta;
			if (UseSnapping)
			{	
				//only snap relative to OTHER roofs
				foreach (KeyValuePair<SktID, double> kvp in _wallSnapElevations)
				{					
					if (SktMathExt.EQ(kvp.Value, currHgt, 508))
					{
						//adjust delta properly
						newDelta = kvp.Value - tempRoof.RoofWallHeight;
						snapped = true;
						break;
					}
				}
			}

			if (snapped)
				delta = newDelta;
			else
				delta = currHgt - tempRoof.RoofWallHeight;

			if (SktMathExt.EQ0(delta, 1e-6)) return false;

			return true;
		}

		/// <summary>
		/// Moves the item's current wall along the wall normal.
		/// </summary>
		/// <param name="delta"></param>
		/// <param name="tempWall"></param>
		/// <returns>true if anything was changed</returns>
		private bool DragToWall(double delta, RoofWall tempWall, ref UpdateType flags)
		{
			double currOffset = tempWall.OverhangOffset + delta;
			bool updateable = SktMathExt.GE0(currOffset) && SktMathExt.LE(currOffset, DimDefs.MaxEaveOverhang);
			
			if (SktMathExt.LT0(currOffset) && !SktMathExt.EQ0(tempWall.OverhangOffset))
			{
				updateable = true;
				currOffset = 0;
			}
			else if (SktMathExt.GT(currOffset, DimDefs.MaxEaveOverhang) && 
					!SktMathExt.EQ(tempWall.OverhangOffset, DimDefs.MaxEaveOverhang))
			{
				currOffset = DimDefs.MaxEaveOverhang;
				updateable = true;
			}
			
			if (updateable)
			{
				tempWall.SetProperty(new Property(
					PropID.OverhangOffset,
					_doc.GetIsMetric()) { Value = currOffset },
					ref flags, null);
			}
			return updateable;
		}

		/// <summary>
		/// Moves the item's current wall parent's height.
		/// </summary>
		/// <param name="delta"></param>
		/// <param name="tempRoof"></param>
		/// <returns>true if anything was changed</returns>
		private bool DragHeight(double delta, StdRoof2 tempRoof, ref UpdateType flags)
		{
			double userHeight = tempRoof.RoofWallHeight + delta;
			bool updateable = SktMathExt.GE0(userHeight) && SktMathExt.LE(userHeight, MaxWallHeight);

			if (SktMathExt.LT0(userHeight) &&
				!SktMathExt.EQ0(tempRoof.RoofWallHeight))
			{
				updateable = true;
				userHeight = 0;
			}
			else if (SktMathExt.GT(userHeight, MaxWallHeight) &&
				!SktMathExt.EQ(tempRoof.RoofWallHeight, MaxWallHeight))
			{
				userHeight = MaxWallHeight;
				updateable = true;
			}
			
			if (updateable)
			{
				MeasureWithOpt opt = new MeasureWithOpt(userHeight, false);
				tempRoof.SetProperty(
				  new Property(
					PropID.WallHeight, 
					_doc.GetIsMetric()
					) { Value = opt },
				  ref flags, null);
			}

			return updateable;
		}
		
		/// <summary>
		/// Applies to the real objects the difference between each clone and its original, then
		/// updates the real level once. Returns false only if dragging never started.
		/// </summary>
		public override bool EndDrag(View view, ref PointD point)
		{
			if (_moveStatus < WALL_MOVE_STATUS.WMS_DRAGGING) return false;

			PointD relPoint = point - _currentPoint;
			PointD dir = _wallNormal;
			// A final pointer step with a component along the normal goes through DragTo first, so
			// the last movement is not lost.
			if (!dir.IsRightAngleTo(relPoint))
			{
				DragTo(view, ref point);
				SktMath.ClearFlag(ref _flags, 4u);
			}
			
			Level pLevel = _moveWall.GetLevel();
			UpdateType flags = UpdateType.NONE;
			if (!_moveHeight)
			{
				//horizontal eave movement
				double delta = _tempMoveWall.OverhangOffset - _moveWall.OverhangOffset;
				_finalVec = dir * delta;
				DragToWall(delta, _moveWall, ref flags);
				bool update = false;
				UpdateBuddies(_moveBuddies, delta, ref update, ref flags);
			}
			else
			{	
				if (_tempMoveWall.Parent.IsA(TypeID.StdRoof2) && _moveWall.Parent.IsA(TypeID.StdRoof2))
				{
					StdRoof2 tempRoof = _tempMoveWall.Parent as StdRoof2;
					StdRoof2 currRoof = _moveWall.Parent as StdRoof2;

					if (tempRoof != null && currRoof != null)
					{
						double delta = tempRoof.RoofWallHeight - currRoof.RoofWallHeight;
						DragHeight(delta, currRoof, ref flags);
						
						bool update = false;
						// Buddy roofs receive the main roof's delta, not their own preview values.
						UpdateBuddies(_moveBuddies, delta, ref update, ref flags);
					}
				}
			}

				
			// Runs even when no property changed; flags then stay NONE.
			Property.UpdateAfterSetProperty(_doc, pLevel, flags);
			return true;
		}
		
		public override void DisplayDrag(DisplayParams dp)
		{
			if (_tempDoc == null) return;
			// Non-camera views show the whole temp document in plan; only camera views draw the 3D
			// outlines below.
			if (dp.view.Type != View.ViewType.Camera) 
			{
				_tempDoc.PlanDisplay(dp);
				return;
			}

			if (!_moveHeight)
				DisplayOverhangMove(dp);
			else
				DisplayHeightMove(dp);
		}
		
		/// <summary>
		/// Draws the clones dotted at width 1 and the originals solid at width 2 in highlight
		/// color, then in blue the neighbor walls whose offset is within 127 of the clone's, as
		/// snap hints.
		/// </summary>
		private void DisplayOverhangMove(DisplayParams dp)
		{
			dp.engine.BeginImmediateModeCapture();
			Polygons polys = _tempMoveWall.GetPolys();
			foreach (Base item in _tempMoveBuddies)
			{
				if (item.IsA(TypeID.RoofWall))
					polys.AddRange(((Busi.RoofWall)item).GetPolys());
				else if (item.IsA(TypeID.StdRoof2))
				{
					//get walls
					foreach (Busi.RoofWall w in item.ChildrenOfType<Busi.RoofWall>())
						polys.AddRange(w.GetPolys());
				}
			}
			dp.engine.SetFillColor(SysCore.STDCOLOR_HIGHLIGHT);
			dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
			dp.engine.SetLineWidth(1);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
			foreach (Polygon poly in polys)
				dp.engine.Polygon(poly, _wallNormal, RenderFillType.RFT_OUTLINE);
			
			polys = _moveWall.GetPolys();
			foreach (Base item in _moveBuddies)
			{
				if (item.IsA(TypeID.RoofWall))
					polys.AddRange(((Busi.RoofWall)item).GetPolys());
				else if (item.IsA(TypeID.StdRoof2))
				{
					//get walls
					foreach (Busi.RoofWall w in item.ChildrenOfType<Busi.RoofWall>())
						polys.AddRange(w.GetPolys());
				}
			}
			dp.engine.SetLineWidth(2);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			foreach (Polygon poly in polys)
				dp.engine.Polygon(poly, _wallNormal, RenderFillType.RFT_OUTLINE);
			
			dp.engine.SetFillColor(SysCore.STDCOLOR_BLUE);
			dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
			dp.engine.SetLineWidth(2);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
		
			// _neighborWalls stays empty until the first offset-mode DragTo, so no blue hints
			// appear before then.
			foreach (Busi.RoofWall w in _neighborWalls)
			{
				if (SktMathExt.EQ(w.OverhangOffset, _tempMoveWall.OverhangOffset, 127))
				{
					polys = w.GetPolys();
					foreach (Polygon poly in polys)
						dp.engine.Polygon(poly, _wallNormal, RenderFillType.RFT_OUTLINE);
				}
			}
			dp.engine.EndImmediateModeCapture();
		}

		/// <summary>
		/// Draws bottom edges of the clone roofs' walls dotted and of the original roofs' walls
		/// solid, then in blue the walls of other roofs whose snap elevation equals the clone
		/// roof's current wall height.
		/// </summary>
		private void DisplayHeightMove(DisplayParams dp)
		{
			dp.engine.BeginImmediateModeCapture();
			Roof2s roofs = new Roof2s();
			LineSegs edgesOne = new LineSegs();
			StdRoof2 oldRoof = null;

			if (_tempMoveWall.Parent.IsA(TypeID.StdRoof2))
			{
				oldRoof = _tempMoveWall.Parent as StdRoof2;
				roofs.Add(oldRoof);
			}
				
			foreach (Base b in _tempMoveBuddies)
			{
				if (b.IsA(TypeID.StdRoof2))
					roofs.Add(b as StdRoof2);
			}
			
			foreach (Roof2 r in roofs)
			{
				IEnumerable<Busi.RoofWall> walls = r.ChildrenOfType<Busi.RoofWall>();
				foreach (Busi.RoofWall w in walls)
				{
					LineSegs newEdges = w.GetBottomEdges();
					edgesOne.AddRange(newEdges);
				}
			}
			dp.engine.SetFillColor(SysCore.STDCOLOR_HIGHLIGHT);
			dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
			dp.engine.SetLineWidth(1);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
			foreach (LineSeg seg in edgesOne)
				dp.engine.Line(seg);
			
			roofs.Clear();
			edgesOne.Clear();
			
			if (_moveWall.Parent.IsA(TypeID.StdRoof2))
				roofs.Add(_moveWall.Parent as StdRoof2);
			
			foreach (Base b in _moveBuddies)
			{
				if (b.IsA(TypeID.StdRoof2))
					roofs.Add(b as StdRoof2);
			}
				
			foreach (Roof2 r in roofs)
			{
				IEnumerable<Busi.RoofWall> walls = r.ChildrenOfType<Busi.RoofWall>();
				foreach (Busi.RoofWall w in walls)
				{
					LineSegs newEdges = w.GetBottomEdges();
					edgesOne.AddRange(newEdges);
				}
			}
			
			dp.engine.SetLineWidth(2);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			foreach (LineSeg seg in edgesOne)
				dp.engine.Line(seg);
				
			// kinda lame way to do this, really need a caching mechanism to know what walls are 
			// our walls and what walls aren't
			if (oldRoof == null)
			{
				dp.engine.EndImmediateModeCapture();
				return;
			}
			
			roofs.Clear();
			Level lev = _moveWall.GetLevel();
			foreach (KeyValuePair<SktID, double> kvp in _wallSnapElevations)
			{
				if (SktMathExt.EQ(kvp.Value, oldRoof.RoofWallHeight))
				{
					// Looked up on the real level, since _wallSnapElevations is keyed by original
					// roof IDs.
					StdRoof2 r = lev.GetByID<StdRoof2>(kvp.Key);
					if (r != null)
						roofs.Add(r);
				}
			}
				
			dp.engine.SetFillColor(SysCore.STDCOLOR_BLUE);
			dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
			foreach (Roof2 r in roofs)
			{
				IEnumerable<Busi.RoofWall> walls = r.ChildrenOfType<Busi.RoofWall>();
				foreach (Busi.RoofWall w in walls)
				{
					LineSegs bottomEdges = w.GetBottomEdges();
					foreach (LineSeg seg in bottomEdges)
						dp.engine.Line(seg);
				}
			}
			
			dp.engine.EndImmediateModeCapture();
		}

		/// <summary>
		/// Offset mode moves only roof wall buddies and height mode only StdRoof2 buddies, matching
		/// what the two setup methods collect; update ends true if any buddy changed.
		/// </summary>
		public void UpdateBuddies(Bases buddies, double delta, ref bool update, ref UpdateType flags)
		{
			foreach (Base o in buddies)
			{
				if (!_moveHeight && o.IsA(TypeID.RoofWall))
				{
					var rw = o as Busi.RoofWall;
					if (rw != null)
					{
						update |= DragToWall(delta, rw, ref flags);
					}
				}
				else if (_moveHeight && o.IsA(TypeID.StdRoof2))
				{
					var str = o as StdRoof2;
					if (str != null)
					{
						update |= DragHeight(delta, str, ref flags);
					}
				}
			}
		}
		
		
		public void UpdateWallObjects(Level pLevel)
		{
			// Uses _finalVec, which only EndDrag in offset mode sets.
			var proc = new UpdateWallObjectsProcessor(_moveWallID, null, _finalVec);
			proc.Process(_doc);
		}
		#endregion Dragging
		
		#region Tools
		public bool MoveHeight
		{
			get { return _moveHeight; }
		}
		#endregion Tools
		#region IMeasurable

		#region Methods

		public Measurements GetCurrMeasurements3d()
		{
			return _measurements3d;
		}

		public void GetMeasurements()
		{
			// Calls Update only when list building succeeds.
			_measurements3d.Clear();
			if (GetMeasurements(_measurements3d, 0, true))
				_measurements3d.Update();
		}

		public bool ShouldDisplayMeasurements()
		{
			return _measurements3d.Count > 0;
		}

		/// <summary>
		/// Offset mode adds one MSR_BREAK measurement. Height mode numbers one measurement per wall
		/// with polygons, from 1 upward, across the clone roof and then each temp buddy.
		/// GetLinearMeasurement repeats this walk to map an ID back to a wall, so both loops must
		/// keep the same order and filters.
		/// </summary>
		public bool GetMeasurements(Measurements mmts, UInt32 sets, bool is3D)
		{
			if (!is3D) return false;

			if (!_moveHeight)
			{
				if (_tempMoveWall.GetPolys().Count < 1) return false;

				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, true, _doc));
			}
			else
			{
				int msrCount = 0;
				//get temporary roofwalls with height non-zero
				Bases tempBuddies = new Bases();
				tempBuddies.Add(_tempMoveWall.Parent);
				tempBuddies.AddRange(_tempMoveBuddies);

				foreach (Base b in tempBuddies)
				{
					if (b.IsA(TypeID.StdRoof2))
					{
						var str = b as Busi.StdRoof2;
						if (str != null)
						{
							RoofWalls walls = new RoofWalls() { };
							// The moving clone is placed first for its own roof, before that
							// roof's children are appended.
							if (_tempMoveWall.Parent.ID == str.ID)
								walls.Add(_tempMoveWall);

							walls.AddRange(str.ChildrenOfType<RoofWall>());

							foreach (RoofWall w in walls)
							{
                                int polyCount = w.GetPolys()?.Count ?? 0;
                                if (polyCount < 1) continue;

								++msrCount;

								mmts.Add(new LinearMeasurement(this, (MSR_TYPE)msrCount, true, _doc));
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// ID 0 gives the overhang dimension; any other ID is matched by counting walls in the
		/// order GetMeasurements used.
		/// </summary>
		public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (mmt == null || !mmt.Is3D) return false;

			int id = (int)mmt.GetID();
			if (id == 0)
			{
				Polygons polys = _tempMoveWall.GetPolys();
				if (polys.Count < 1) return false;

				// Measures from the first polygon's center back along the normal by the current
				// offset, so the segment length equals the overhang.
				pt0 = polys[0].GetCenterPoint();
				pt1 = pt0 - _wallNormal * _tempMoveWall.OverhangOffset;
				return true;
			}
			else
			{
				int msrCount = 0;

				//get temporary roofwalls with height non-zero
				Bases tempBuddies = new Bases();
				tempBuddies.Add(_tempMoveWall.Parent);
				tempBuddies.AddRange(_tempMoveBuddies);

				PointD vecDwn = new PointD(0, 0, -1);
				foreach (Base b in tempBuddies)
				{
					if (b.IsA(TypeID.StdRoof2))
					{
						var str = b as Busi.StdRoof2;
						if (str != null)
						{
							RoofWalls walls = new RoofWalls() { };
							if (_tempMoveWall.Parent.ID == str.ID)
								walls.Add(_tempMoveWall);

							walls.AddRange(str.ChildrenOfType<Busi.RoofWall>());

							double height = str.RoofWallHeight;
							// The height dimension is based at the roof's BaseElev plus its
							// minimum height.
							double baseZ = str.BaseElev + str.GetMinHeight();

							foreach (RoofWall w in walls)
							{
                                int polyCount = w.GetPolys()?.Count ?? 0;
                                if (polyCount < 1) continue;

								++msrCount;
								if (msrCount == id)
								{
									BoundingCube bc = w.GetBoundingCube();
									PointD ctr = w.GetNormal();

									// pt1 is the wall's bounding-box center moved to Z = baseZ,
									// and pt0 is pt1 translated along (0,0,-1) by the roof wall
									// height.
									pt0 = bc.CenterPoint;
									pt1 = pt0.SetZ(baseZ);
									pt0 = pt1.Translate(vecDwn, height);

									// Attaches an LMC_OffsetAlongVec built from the wall normal to
									// the measurement's 3D container.
									mmt.Container3D.Add(new LMC_OffsetAlongVec(ctr, false, true, true));
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
		{
			// No angular measurements are produced; both outputs are set to the origin.
			pt = vec = PointD.Origin;
			return false;
		}

		public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
		{
			// Arc measurements are not produced.
			return false;
		}
		#endregion Methods
		#endregion IMeasurable
	}
}
