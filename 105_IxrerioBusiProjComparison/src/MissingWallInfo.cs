/*
 * Gives one subroom's missing walls a single read interface over two sources, a sketch element or
 * a document list, chosen once from subroomInfo.IsSketch. Count is 0 when the source is missing.
 * Every getter looks the wall up by index in the chosen source and returns false when that yields
 * null, leaving its out values at their defaults.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    public class MissingWallInfo
    {
	    /// <summary>
	    /// Replaces the opens-into name when a wall opens to the exterior, so two exterior walls
	    /// compare equal whatever names they store.
	    /// </summary>
	    internal const string OPENS_INTO_EXTERIOR = "E";

		[CanBeNull] private readonly Sketch.CoreInterface.DimensionsElement _sketchMissingWalls;
	    [CanBeNull] private readonly DimMissingWallsDoc _missingWalls;
		

		public bool IsSketch { get; private set; }
	    public int Count { get; private set; }
	    
		/// <summary>
		/// Only the field for the chosen source is set; the other stays null.
		/// </summary>
		public MissingWallInfo([NotNull] SubroomInfo subroomInfo, int subroomIdx)
	    {
		    IsSketch = subroomInfo.IsSketch;
		    if (IsSketch)
		    {
				_sketchMissingWalls = subroomInfo.GetSketchMissingWalls(subroomIdx);
				Count = _sketchMissingWalls != null ? _sketchMissingWalls.MissingWallCount : 0;
			}
		    else
		    {
			    _missingWalls = subroomInfo.GetMissingWalls(subroomIdx);
				Count = _missingWalls?.Count ?? 0;
			}
	    }

		[CanBeNull]
	    private Sketch.CoreInterface.MissingWallElement GetSketchMissingWall(int idx)
		{
			return _sketchMissingWalls?.GetMissingWall(idx);
		}

		[CanBeNull]
		private DimMissingWallDoc GetMissingWall(int idx)
		{
			return _missingWalls?[idx];
		}

	    public bool GetSketchType(int idx, out Sketch.CoreEnumerations.WOPTypeID type)
	    {
		    // Non-sketch data carries no type, so type stays at this placeholder and the method
		    // still returns true when the wall exists.
		    type = (Sketch.CoreEnumerations.WOPTypeID)(-1);
		    if (IsSketch)
		    {
			    var missingWall = GetSketchMissingWall(idx);
			    if (missingWall == null) return false;

			    type = (Sketch.CoreEnumerations.WOPTypeID)missingWall.Type;
			    return true;
		    }
		    else
		    {
			    var missingWall = GetMissingWall(idx);
			    return missingWall != null;
		    }
	    }

		public bool GetOpensTo(int idx, out bool opensToFloor, out bool opensToCeiling)
	    {
		    opensToFloor = opensToCeiling = false;
		    if (IsSketch)
		    {
			    var missingWall = GetSketchMissingWall(idx);
			    if (missingWall == null) return false;

			    opensToFloor = missingWall.OpensToFloor;
			    opensToCeiling = missingWall.OpensToCeil;
			    return true;
		    }
		    else
		    {
			    var missingWall = GetMissingWall(idx);
			    if (missingWall == null) return false;

			    opensToFloor = missingWall.OpensToFloor;
			    opensToCeiling = missingWall.OpensToCeil;
			    return true;
		    }
	    }

		/// <summary>
		/// Returns whether it got the Quantity.
		/// </summary>
	    public bool GetQuantity(int idx, out int quantity)
	    {
		    // Sketch walls have no quantity field and count as 1 each, so two sketch walls always
		    // have equal quantity.
		    quantity = 0;
		    if (IsSketch)
		    {
			    var missingWall = GetSketchMissingWall(idx);
			    if (missingWall != null)
			    {
					quantity = 1;
					return true;
				}
				return false;
		    }
		    else
		    {
				var missingWall = GetMissingWall(idx);
				if (missingWall != null)
				{
					quantity = missingWall.Qty;
					return true;
				}
				return false;
			}
		}

		public bool GetDimensions(int idx, out double length, out double height)
		{
			length = height = 0;
			if (IsSketch)
			{
				var missingWall = GetSketchMissingWall(idx);
				if (missingWall == null) return false;

				length = missingWall.Length;
				height = missingWall.Height;
				return true;
			}
			else
			{
				var missingWall = GetMissingWall(idx);
				if (missingWall == null) return false;

				length = missingWall.Length;
				height = missingWall.Height;
				return true;
			}
		}

		public bool GetOpensInto(int idx, [CanBeNull] out string opensInto)
		{
			opensInto = null;
			if (IsSketch)
			{
				var missingWall = GetSketchMissingWall(idx);
				if (missingWall == null) return false;

				// The exterior flag takes precedence over the stored name; sketch walls supply
				// OpensInto, while document walls supply OpensIntoRoomName.
				opensInto = missingWall.OpensIntoExterior ? OPENS_INTO_EXTERIOR : missingWall.OpensInto;
				return true;
			}
			else
			{
				var missingWall = GetMissingWall(idx);
				if (missingWall == null) return false;
			
				opensInto = missingWall.OpensIntoExterior ? OPENS_INTO_EXTERIOR : missingWall.OpensIntoRoomName;
				return true;
			}
		}
    }
}
