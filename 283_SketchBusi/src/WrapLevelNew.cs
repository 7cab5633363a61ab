using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi {

	#region Class WrapLevelNew
	/// <summary>
	/// Used to create a wrapper around real level object to pass back to the map/UI code.
	/// </summary>
	class WrapLevelNew : ILevel {

		#region Fields and Properties

		/// <summary>
		/// Set by GetFirstRoom, so GetNextRoom relies on GetFirstRoom having been called first.
		/// </summary>
		IEnumerator<Group> _groupIterator;
		public Level Level { get; }

		#endregion


		#region Init

		public WrapLevelNew(Level lev) {
			Level = lev;	// store the level object.
		}

		#endregion


		#region Methods

		// Return the level elevation in inches. 
		public double LevelElevation {
			get { return Level.FloorElev; }
		}

		// Returns the level name
		public string Name => Level.Name;

		// Returns the unique config id.
		public SktID ID => Level.ID;

		// Returns the wrapper object's group ID.
		public int GroupID => Level.GrpID;

		// Returns the wrapper's parent group ID.
		public int ParentGroupID => Level.GroupParentID;

		// Get the geometric size of the object passed. The return is the size in meters.
		public void GetSize(out double x, out double y) {

			// Get the bounding cube.
			BoundingCube bc = Level.GetBoundingCube();
			// An empty bounding cube reports a size of 0 by 0 instead of its deltas.
			if (bc.IsEmpty()) { x = y = 0; return; }

			// Get the current 2D size.
			x = bc.DeltaX / 1524.0;
			// Both axes use the same divisor, so the ratio of x to y matches the bounding cube's.
			y = bc.DeltaY / 1524.0;
		}

		// Returns boolean true or false if objects are below.
		public bool IsEmpty() {
			// Only child objects count, so a level with a name and an elevation but no children
			// still reports empty.
			if (Level.HasChildren()) return false;
			return true;
		}


		// Get an enumerator to work over all of the walls. Need to do this since the build-in
		//  functions have optimizations that do not include staircase walls.  Also there is a bug
		//  that roof gables aren't included if they are skipped in the plan (door above).
		IEnumerable<WallBase> GetWalls() {
			// Staircase and roof walls are appended after the plan walls. That order fixes which
			// wall each index maps to, and GetWallCount and the print methods depend on it.
			IEnumerable<WallBase> walls = Level.GetWalls(false);
			walls = walls.Concat(Level.GetStaircaseWalls());
			walls = walls.Concat(Level.GetRoofWalls());
			foreach (WallBase wb in walls) {
				// Only framed walls that are not missing are yielded, so indexes and the count
				// skip every other wall.
				if (wb.WallConstruction == WallConstructionID.WC_FRAMED && !wb.IsMissing()) yield return wb;
			}
		}

		// Loops over all the walls and return the indexed one. This is the process to get a 
		//  wall object from some kind of index value.
		WallBase GetWallByIndex(int wallIdx) {
			// The walls are enumerated again on every call, so looking up wall N costs N+1 steps
			// and assumes the set has not changed since the caller counted it.
			int i = 0;
			foreach (WallBase wb in GetWalls()) {
				if (i == wallIdx) return wb;
				++i;
			}
			// An index that is negative, or equal to or above GetWallCount(), ends up here.
			return null;
		}

		// Get the bitmap print of the specified wall in the specificed level and rect. Here we receive an 
		//  offset value since a 3d view might not be positioned the same as a 2D floor plan.
		public byte[] GetWallPrintImage(SketchRect r, int wallIdx, uint displayFlags) {
			// The index has to come from the same filtered order that GetWallCount uses.
			WallBase wb = GetWallByIndex(wallIdx);
			if (wb != null) {

				// Get the engine to print our wall.
				BusiHook hook = new BusiHook();
				IPrint imgPrinter = hook.GetPrinter();
				if (imgPrinter != null) {
					// The 2D raster engine must be started on the rectangle before the wall is
					// printed into it.
					RenderBase2d render2d = hook.GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_2D);

					// Get the screen rectangle.
					Rect rect = new Rect(r);
					render2d.Start(rect);

					// Same as normal plan printing. Force visibility for this to render.
					imgPrinter.PrintWallToDisplay(Level.Document, render2d, rect, wb.ID, displayFlags, 1.0);
					// The output is cast with "as", so a non-byte result returns null instead of
					// throwing.
					return render2d.GetRenderOutput(RenderBase2d.RenderOutputType.Png) as byte[];
				}
			}
			// A missing wall or printer gives a one-byte array, not null or an empty array.
			return new byte[1];
		}

		// Get the Pdf print image of the specified wall in the level and active view.
		public void GetWallPrintPDF(SketchRect r, int wallIdx, uint displayFlags, object directContent, object directContentUnder) {

			WallBase wb = GetWallByIndex(wallIdx);
			if (wb != null) {

				// Get the engine to print our wall.
				var hook = new BusiHook();
				IPrint imgPrinter = hook.GetPrinter();
				if (imgPrinter != null) {
					// The PDF engine is started on the caller's two content targets and draws
					// straight into them, so nothing is returned.
					RenderBase2d render2d = hook.GetEngine<RenderBase2d>(SysCore.EngineType.RENDER_PDF);
					// pass externals render engine back to sys engine
					render2d.Start(directContent, directContentUnder);

					// Get the print rectangle.
					Rect rect = new Rect(r);

					// Same as normal plan printing. Force visibility for this to render.
					imgPrinter.PrintWallToDisplay(Level.Document, render2d, rect, wb.ID, displayFlags, 1.0);
				}
			}
		}

		// Return count of eligible structural walls in this level.
		public int GetWallCount() {
			return GetWalls().Count();
		}
		// Starts the walk over the level's rooms; null when the level has none.
		public IRoom GetFirstRoom() {
			_groupIterator = Level.GetRooms(true).Cast<Group>().GetEnumerator();
			WrapRoomNew room = new WrapRoomNew();
			return GetNextRoom(room) ? room : null;
		}

		// Moves to the next room group and sets it into the passed room wrapper.
		public bool GetNextRoom(IRoom iRoom) {
			// If the iterator has no more groups, the passed wrapper keeps its previous room.
			bool retValue = false;		// assume we won't find any more rooms.
			if (_groupIterator.MoveNext()) {
				
				Group group = _groupIterator.Current;
				((WrapRoomNew)iRoom).SktRoom = group;
				retValue = true;

			}
			return retValue;
		}

		public LevelRoofAnnotationInfo GetRoofAnnotationInfo() {

			return Level.GetRoofAnnotationInfo();
		}
		#endregion

	}	// Class WrapLevelNew
	#endregion

}
