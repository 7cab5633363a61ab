/*
 * Represents a sector's edge as a zero-thickness wall: it draws only its center line, chooses hide
 * and outline rules from the owning sector, and stores a fixed-length flag. The owning sector is
 * found through Room0 when valid, else Room1, in every method that needs it. InitRawSurfaces
 * stores the plane of the containing roof face in _eq. GetLinearMeasurement later projects
 * measured points onto that plane, and CopyFrom carries it to copies. A sloped sector's own plane
 * takes precedence over _eq. IsFixedLength is written to and read back from the stream.
 */
using System;
using System.Diagnostics;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using RenderFillType = Sketch.Sys.RenderFillType;

namespace Sketch.Busi
{
	[Serializable]
	public class SectorWall : Wall
	{
		/// <summary>
		/// Adds SectorWall after Wall's chain of IDs, so IsA checks for the base types still
		/// succeed.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			Wall.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.SectorWall);
		}
		// The names this class reads, which no version holds. The measurement bits are the ones
		// LinearMeasurement tests: 0x80000000 measures the 3D length, 0x40000000 keeps the plan (2D)
		// length beside it. The print view is the document's default level print view, by the
		// code Document gives it.
		private static class Constants
		{
			public static class LinearMeasurementFlags
			{
				public const uint LM_FLAG_3D_POINT = 0x80000000u;
				public const uint LM_FLAG_2D_POINT = 0x40000000u;
			}
			public const string SKETCH_VIEW_NAME_PRINT = "Default Print View";
		}

		/// <summary>
		/// Built once when the class initializes and shared by every instance through the base
		/// constructor.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		/// <summary>
		/// Plane of the containing roof face. All four coefficients zero is the marker for no
		/// plane.
		/// </summary>
		private PlaneEq _eq;

		public SectorWall(ObjectsContainer container, SktID objID)
			: base(container, TypeID.SectorWall, objID, _typeIDs)
		{
			// Zero thickness, so the wall reads as a plain edge line rather than a solid wall.
			this.SetThickness(0, false);
			this.Code = "SW";
			this.IsFixedLength = false;
			// The name defaults to the code only for newly created objects, not for objects being
			// loaded.
			if (!container.IsReading)
			{
				this.Name = this.Code;
			}
		}
		public bool IsFixedLength { get; set; }

		/// <summary>
		/// Uses the base endpoints, then lifts them onto a plane when one is known. The sloped
		/// sector's plane replaces the stored _eq.
		/// </summary>
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			if (!base.GetLinearMeasurement(mmt, out pt0, out pt1))
				return false;

			PlaneEq eq = _eq;

			var sector = GetSector();
			if (sector != null && sector.HasSlope)
				eq = sector.GetSlopedPoly().CalcPlaneEquation();

			// With an all-zero plane the points keep their z and only the 2D flag gets set.
			if (eq.A != 0 || eq.B != 0 || eq.C != 0 || eq.D != 0)
			{
				pt0 = pt0.ProjectZToPlane(ref eq);
				pt1 = pt1.ProjectZToPlane(ref eq);
				mmt.SetDisplayFlag(Constants.LinearMeasurementFlags.LM_FLAG_3D_POINT, true);
			}

			mmt.SetDisplayFlag(Constants.LinearMeasurementFlags.LM_FLAG_2D_POINT, true);
			return true;
		}

		/// <summary>
		/// Picks one pair of flags, in this order: trees by element type, then roofs by class, else
		/// reference areas. Always returns true.
		/// </summary>
		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			var sector = GetSector();
			if (sector != null)
			{
				string edType = sector.PIElementType;
				if (!string.IsNullOrEmpty(edType))
				{
					// Compares only the text before the first dot, so a type with a suffix after a
					// dot still matches. A dot at position 0 leaves the whole string.
					int iDot = edType.IndexOf(".");
					if (iDot > 0)
						edType = edType.Substring(0, iDot);

					if (edType == Dimensioned.PI_TYPE_TREE)
					{
						hide = SelectiveViewFlags.TREES_HIDE;
						outline = SelectiveViewFlags.TREES_OUTLINE;
						return true;
					}
				}

				if (sector.PIElementClass == Dimensioned.PI_CLASS_ROOF)
				{
					hide = SelectiveViewFlags.ROOFS_HIDE;
					outline = SelectiveViewFlags.ROOFS_OUTLINE;
					return true;
				}
			}

			hide = SelectiveViewFlags.REFERENCE_AREAS_HIDE;
			outline = SelectiveViewFlags.REFERENCE_AREAS_OUTLINE;
			return true;
		}

		/// <summary>
		/// Elevation views draw exactly as plan views do.
		/// </summary>
		public override void ElevationDisplay(DisplayParams dp)
		{
			PlanDisplay(dp);
		}

		public override void PlanDisplay(DisplayParams dp)
		{
			if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.HideRefObjsOnReport))
				return;

			var mode = this.GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
			if (mode == SelectiveViewMode.HIDE)
				return;

			var sktID = Room0.IsValid() ? Room0 : Room1;
			var drawType = DrawingProps.SECTOR_SURFACE;

			var sector = this.GetByID<Sector>(sktID);
			// Sectors shown as a symbol or image rectangle draw nothing for their edges.
			if (sector != null && (sector.SymbolID > 0 || sector.IsImageRect))
				return;

			bool isHighBlue = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.SELECTED) || mode == SelectiveViewMode.OUTLINE;
			dp.engine.SetZOrder(isHighBlue ? 0 : 7); // highlighted as Room does (0), else the sector order (7, as Sector)

			// Draw type precedence is: outline mode, then active-area edge, then hole, else sector
			// surface.
			if (mode == SelectiveViewMode.OUTLINE)
				drawType = DrawingProps.HIDDEN;
			else if (IsActAreaEdge)
				drawType = DrawingProps.ACT_AREA;
			else if (IsHole())
				drawType = DrawingProps.BACKGROUND;

			if (StandardSetDrawProps(dp, (int)drawType, out RenderFillType fillType, out bool hasBuildingLOD))
			{
				if (mode != SelectiveViewMode.OUTLINE)
				{
					if (sector != null && sector.UnderStairs)
					{
						// When the view's VIEW_UNSET flag is on, an under-stairs sector keeps
						// sector-surface props and order 7. Otherwise it takes stairs-surface
						// props.
						var underStairsForCAD = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);
						DrawProps.GetDrawProp(underStairsForCAD ? DrawingProps.SECTOR_SURFACE : DrawingProps.STAIRS_SURFACE).SetProps(dp.engine);
						if (underStairsForCAD)
							dp.engine.SetZOrder(7);
					}

					if (sector != null)
					{
						// A sector's own reference-area color is applied as the pen only when it
						// differs from the default sector fill and no building LOD is in effect.
						if (!hasBuildingLOD && sector.GetRefAreaColor() !=
							DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor)
						{
							dp.engine.SetPenColor(sector.GetRefAreaColor());
						}
					}
				}

				// The width is saved so the tripled width used for on-wall edges in plan does not
				// carry over to later drawing.
				double lineWidth = dp.engine.GetLineWidth();
				if (IsOnWall() && dp.view.Type == View.ViewType.Plan)
					dp.engine.SetLineWidth(lineWidth * 3);

				PointD pt0 = CenterPoly.P0;
				PointD pt1 = CenterPoly.P1;

				dp.engine.Line(pt0, pt1);
				dp.engine.SetLineWidth(lineWidth);
			}
		}

		public override void CameraDisplay(DisplayParams dp)
		{
			var sector = GetSector();
			if (sector != null)
			{
				var mode = sector.GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
				if (mode == SelectiveViewMode.HIDE)
					return;
			}

			// Camera views draw the edge only when DRAW_UNSET is set, and then through the plan
			// routine.
			if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET))
			{
				dp.engine.SetZOrder(8);
				PlanDisplay(dp);
			}
		}

		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;

			// The type is checked only after the base copy has run. A mismatch returns false, and
			// debug builds assert.
			if (!srcObj.IsA(TypeID.SectorWall))
			{
				Debug.Assert(false);
				return false;
			}

			SectorWall source = (SectorWall)srcObj;
			// Copying the plane lets the copy measure against the same face without running
			// InitRawSurfaces first.
			_eq = source._eq;
			this.IsFixedLength = source.IsFixedLength;

			return true;
		}

		public override BoundingCube GetBoundingCube(DisplayParams dp)
		{
			var view = dp?.view;
			if (view != null)
			{
				// Empty bounds in views with EXT_UNSET on, or in the print view when the sector is
				// a tree. Otherwise the bounds come from the center line.
				if (view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) ||
					view.Code == Constants.SKETCH_VIEW_NAME_PRINT && GetSector()?.PIElementType == PI_TYPE_TREE)
					return BoundingCube.Empty;
			}

			return this.CenterPoly.GetBoundingCube();
		}

		public override void GetProperties(Properties props)
		{
		}

		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.HideRefObjsOnReport))
				return false;

			var sector = (Sector)this.GetRoom(0);
			if (sector == null)
			{
				sector = (Sector)this.GetRoom(1);
				if (sector == null)
					return false;
			}

			if (sector.IsImageRect)
				return false;

			// Plain sectors (no symbol, not fixed width) use the base handles. Other sectors get
			// at most one move handle, and only on walls whose IsFixedLength equals the sector's
			// FixedWidth. The result is true even when no handle is added.
			if (sector.SymbolID <= 0 && !sector.FixedWidth)
				return base.GetEditHandleInfos(dp, ehInfos);

			if (sector.FixedWidth == this.IsFixedLength)
			{
				bool res = this.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out PointD pt);
				Debug.Assert(res);
				ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt));
			}

			return true;
		}

		public override bool HasPropertiesHotspot()
		{
			return false;
		}

		public override bool HasMoveHotspot()
		{
			return false;
		}
		public override bool CanSelect(DisplayParams dp)
		{
			var mode = this.GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
			if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
				return false;

			if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.HideRefObjsOnReport))
				return false;

			var sktID = Room0.IsValid() ? Room0 : Room1;

			var sector = this.GetByID<Sector>(sktID);
			var secUnderStairs = sector != null && sector.UnderStairs;
			var cadView = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);

			// Selectable only when the VIEW_UNSET flag and under-stairs agree. With the flag on,
			// an under-stairs sector's edge passes; an ordinary one does not.
			if (cadView && !secUnderStairs || !cadView && secUnderStairs)
				return false;

			return base.CanSelect(dp);
		}

		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;

			bool isFixedLength = false;
			// The local starts false and is passed by ref to the reader.
			stream.ReadBool(SketchTag.ATTR_SKT_FN_SECTOR_FIXED_LENGTH_WALL, ref isFixedLength);
			this.IsFixedLength = isFixedLength;

			return true;
		}

		public override void Write(OutStream stream)
		{
			base.Write(stream);

			stream.WriteBool(SketchTag.ATTR_SKT_FN_SECTOR_FIXED_LENGTH_WALL, this.IsFixedLength, false);
		}

		public override Group GetGroup()
		{
			// Returns the sector's group, so the edge groups with its sector.
			var sktID = Room0.IsValid() ? Room0 : Room1;

			var sector = this.GetByID<Sector>(sktID);
			if (sector != null)
				return sector.GetGroup();

			return base.GetGroup();
		}

		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			return false;
		}

		public override string GetDefaultCode()
		{
			return "SW";
		}

		/// <summary>
		/// Both sides share the one group.
		/// </summary>
		public override Group GetGroup(int side)
		{
			return GetGroup();
		}

		public override void InitRawSurfaces(bool calculateArc)
		{
			base.InitRawSurfaces(calculateArc);

			var sktID = Room0.IsValid() ? Room0 : Room1;
			var sector = this.GetByID<Sector>(sktID);
			if (sector == null)
				return;

			// Reset happens only once a sector is found. With no sector, _eq keeps its earlier
			// value.
			_eq = new PlaneEq(0, 0, 0, 0);

			var group = sector.GetContainGroup();
			if (group == null ||
				!group.IsA(TypeID.Roof2) && !group.IsA(TypeID.RoofWireFrameGroup) && !group.IsA(TypeID.RoofWireFace))
				return;

			// Roof2 looks up its face with ContainRoofFace, while the two wire types use
			// ContainWireFace. A face that is not found leaves the plane all zero.
			if (group.IsA(TypeID.Roof2))
			{
				var face = ((Roof2)group).GetFace(sector.ContainRoofFace);
				if (face == null)
					return;

				_eq = face.eq;
				return;
			}

			if (group.IsA(TypeID.RoofWireFrameGroup))
			{
				var wireFace = ((RoofWireFrameGroup)group).RWF2.GetFaceByFaceID(sector.ContainWireFace);
				if (wireFace != null)
				{
					_eq = wireFace.FacePlaneEq;
					return;
				}
			}
			else if (group.IsA(TypeID.RoofWireFace))
			{
				var wireFace = ((RoofWireFace)group).GetFaceByIDInFaceGroup(sector.ContainWireFace);
				if (wireFace != null)
					_eq = wireFace.FacePlaneEq;
			}
		}

		protected override void CreateVisibleSurfaces(Polygon surface0, Polygon surface1,
															double wallHalfWidth, double basez, double z0, double z1)
		{
			var sector = GetSector();
			var group = sector?.GetContainGroup();
			// Falls back to the base surfaces unless the sector is vertical or sits in one of the
			// three roof group types.
			if (sector == null || group == null || (!sector.IsVertical && !group.IsA(TypeID.Roof2) &&
				 !group.IsA(TypeID.RoofWireFrameGroup) && !group.IsA(TypeID.RoofWireFace)))
			{
				base.CreateVisibleSurfaces(surface0, surface1, wallHalfWidth, basez, z0, z1);
				return;
			}

			// Both faces are the center line. surface1 is reversed so the two face opposite ways.
			surface0?.Set(this.CenterPoly);
			if (surface1 != null)
			{
				surface1.Set(this.CenterPoly);
				surface1.Reverse();
			}
		}

		/// <summary>
		/// Returns the GetByID&lt;Sector&gt; result for Room0 when it is valid, else for Room1.
		/// </summary>
		public Sector GetSector()
		{
			var sktID = Room0.IsValid() ? Room0 : Room1;

			return this.GetByID<Sector>(sktID);
		}
	}
}
