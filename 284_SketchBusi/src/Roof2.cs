/*
 * Models a roof as a group that owns a footprint child, one RoofWall per footprint side, a list of
 * planar faces with clipped subfaces, and ridge, valley, edge and flashing line lists, and draws,
 * selects, measures, serializes and edits it. Faces from different roofs that lie in one plane are
 * linked both ways through SharedFaceInfo, and the lowest linked unique ID serves as the whole
 * group's shared ID. UPDATE_SURFACES rebuilds every dirty roof on a level in one pass: it collects
 * roofs, finds adjacent ones, builds CSG brushes and clips faces against neighbours, builds shared
 * subfaces and perimeter flags, then rebuilds walls, ridge and valley lines and edge and flashing
 * lines, and finally sectors, shapes, reference lines and optional framing. The Dirty flag, which
 * SetDirty sets and UpdateRoofs clears, decides which roofs are regenerated. The cached render
 * list is rebuilt lazily on the next camera draw or pick.
 */
namespace Sketch.Busi;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

[Serializable]
public abstract partial class Roof2:  Group,   IDumpableObject, ICanHostShape, IHasGroup {
    
    #region --- Public constants ---
    public const string ROOF_SIDE_LBL_A				= "A";
	public const string ROOF_SIDE_LBL_B				= "B";
	public const string ROOF_SIDE_LBL_C				= "C";
	public const string ROOF_SIDE_LBL_D				= "D";
	/// <summary>
	/// Tolerance for the flat test in EdgeInfo.IsFlat and for removing duplicate points. It is
	/// doubled when coalescing sides, matching shared edges and testing perimeter sides, and
	/// tripled when a foreign piece is mapped to a footprint side.
	/// </summary>
	public const int	R2EF_EPSILON					= 6;
	public const int	PLAN_SURFACE_GRAY				= 232;
	public const int	PLAN_ROOFLINE_GRAY				= 124;
	public const int	CAMERA_UPPER_GRAY				= 190;
	public const int	CAMERA_LOWER_GRAY				= 144;
	public const int	CAMERA_FACIA_GRAY				= 160;
	public const double FACIA_WIDTH						= 3 * 254;
	/// <summary>
	/// Plan tolerance for point-on-line tests in ridge, valley and flashing work, the probe offset
	/// in GetRidgeValleyLines, and the bounds overlap that makes roofs adjacent; its square is the
	/// tail-trim threshold for clipped pieces.
	/// </summary>
	public const double	RIDGE_VALLEY_POINT_EPS			= 127;
	/// <summary>
	/// Ratio tolerance passed to the coplanarity tests in ProjectPointsToFace and
	/// GenerateSharedFaceInfo.
	/// </summary>
	public const double	RIDGE_VALLEY_VEC_EPS			= .01;
	/// <summary>
	/// Angle in degrees: a candidate segment between sorted split points is kept only when its
	/// direction is within this angle of the plane-intersection line; the same limit decides
	/// whether a valley line counts as horizontal.
	/// </summary>
	public const double RIDGE_VALLEY_ANGLE_COMPARE		= 10;
    #endregion

	#region --- Fields ---
	protected int							_color;
	protected int							_textureID;
	protected SktMaterialInfo				_renderMaterialSurface;
	protected RoofType						_roofType;
	protected PointD						_orientation;
	/// <summary>
	/// Used by GetEdgeOffsets only when _rakeOverhangDeprecated is also non-negative; otherwise
	/// unset eave sides get the type default.
	/// </summary>
	protected double						_eaveOverhangCustom;
	/// <summary>
	/// -1 marks it unset. Read fills it but Write does not store it; when it is set, it becomes the
	/// default rake overhang and enables _eaveOverhangCustom.
	/// </summary>
	protected double						_rakeOverhangDeprecated;
	private HipEndInfo						_hipEndC;
	private HipEndInfo						_hipEndD;
	/// <summary>
	/// Index 0 is side A and index 1 is side B, both relative to BaseElev; CalcOuterRect adds
	/// BaseElev to get the corner heights.
	/// </summary>
	private double[]						_eaveHeights;
	/// <summary>
	/// Indexed by (int)Side for A, B, HipC and HipD; SetEaveHeight stores whether the last non-zero
	/// height was above zero, so a later height of exactly 0 keeps the previous sign.
	/// </summary>
	private bool[]							_eavesAboveBelowFor0;
	protected bool							_isDormer;
	protected double						_slope;
	protected double						_hipWidth;
	/// <summary>
	/// -1 is a sentinel: the BaseElev getter then returns the parent Level's floor elevation.
	/// </summary>
	protected double						_baseElev;
	protected SktID							_custRoomId;
	protected bool							_thirdParty;
	protected bool							_changeToBarrel;
	protected PointD						_translateToRWF;
	/// <summary>
	/// Set by PlanSelect and CameraSelect to the shared ID of the face that was hit, and reset to
	/// default at the start of each camera pick.
	/// </summary>
	protected SktFaceID						_selectedFace;
	protected int							_ridgeCount;
	/// <summary>
	/// Number of sides for a turret footprint; Read raises values below DimDefs.MinSegmentCount to
	/// the default count, and the turret resize methods divide the full turn by it.
	/// </summary>
	protected int							_segmCount;

	/// <summary>
	/// The four line lists are cleared and refilled by UPDATE_SURFACES.UpdateRoofs for each dirty
	/// roof, and both display paths draw them.
	/// </summary>
	public List<EdgeInfo>					ValleyLines		= new List<EdgeInfo>();
	public List<EdgeInfo>					RidgeLines		= new List<EdgeInfo>();
	public List<EdgeInfo>					FlashingLines	= new List<EdgeInfo>();
	public List<EdgeInfo>					EdgeLines		= new List<EdgeInfo>();
	/// <summary>
	/// Only the unique IDs of these faces are serialized; planes, polygons and subfaces come back
	/// when faces are regenerated during a surface update.
	/// </summary>
	protected List<Face>					_faces			= new List<Face>();
	/// <summary>
	/// Under-structure polygon; CombineWallPolys reads its side at a wall's footprint index when
	/// that wall has no polygons of its own.
	/// </summary>
	protected Polygon						_usPoly			= new Polygon();
	/// <summary>
	/// The constructor seeds this with the roof's own ID. UpdateAdjacentLists clears it and refills
	/// it with neighbouring roof IDs only, and that list drives clipping, dirtiness spreading and
	/// overbuild lookup.
	/// </summary>
	private SktIDs							_adjRoofIDs		= new SktIDs();
	#endregion

	#region --- Abstract members ---
	/// <summary>
	/// Called by UPDATE_SURFACES.CreateGeometry for each dirty roof before its brushes are built,
	/// with the updater's round-slope-length setting as the argument.
	/// </summary>
	public abstract void GenerateFaces(bool endDrag);
	public abstract Result AdjustHeight(double offset);
	public abstract bool GetRidgeLine(out LineSeg ridgeLine, int ridgePosIndex, bool adjusted);
	public abstract bool IsInvalidHip();
	public abstract bool HasInvalidRoofWallFace();
	#endregion

	/// <summary>
	/// Returns an empty polygon when no face has this unique ID or the face has no footprint
	/// polygon.
	/// </summary>
	public Polygon GetPolygon(SktFaceID faceId) {
		Polygon poly		= new Polygon();
		this.GetFacePolygon(faceId, poly);
		return poly;
	}

	/// <summary>
	/// Sets poly to the polygon of the face with this unique ID (its first face polygon); false,
	/// and poly left as it was, when the roof has no such face or the face has no polygon.
	/// </summary>
	public bool GetFacePolygon(SktFaceID faceId, Polygon poly) {
		foreach (Face face in this.GetFaces()) {
			if (face.GetUniqueID() == faceId && face.FPPolys.Count > 0) {
				poly.Set(face.FPPolys[0]);
				return true;
			}
		}
		return false;
	}

	public Group GetLocalGroup() {
		return this.GetGroup();
	}

	public Group GetContainedGroup() {
		return this;
	}

	/// <summary>
	/// Returns 0 without a view; otherwise the view maps the stored texture ID for roof-surface
	/// drawing.
	/// </summary>
	public int GetTextureID(View view) {
		if (view != null) {
			return view.GetTexture(this._textureID, DrawingProps.ROOF_SURFACE);
		}
		return 0;
	}

	public SktMaterialInfo GetRenderMaterialSurface() {
		return this._renderMaterialSurface;
	}

	/// <summary>
	/// Builds the type chain by letting Group add its IDs first and then appending Roof2; the
	/// static _typeIDs below is built from it once.
	/// </summary>
	public static void AddToTypeIDs(TypeIDs typeIDs) {
		Group.AddToTypeIDs(typeIDs);
		typeIDs.Add(TypeID.Roof2);
	}

	private static TypeIDs InitTypeIDs() {
		TypeIDs typeIDs		= new TypeIDs();
		AddToTypeIDs(typeIDs);
		return typeIDs;
	}

	/// <summary>
	/// Puts every field in its "unset" state: sentinel -1 values for rake overhang and base
	/// elevation, default slope and hip width, and an orientation along -Y.
	/// </summary>
	protected Roof2(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs) : base(container, objType, objID, typeIDs) {
		this._usPoly				= new Polygon();
		this._hipEndC				= default(HipEndInfo);
		this._hipEndD				= default(HipEndInfo);
		Roof2HipEnd.SetDefaults(this._hipEndC);
		Roof2HipEnd.SetDefaults(this._hipEndD);
		this._eaveHeights			= new double[2];
		// All four above-zero flags start true, so a side whose eave height has never been
		// non-zero counts as above.
		this._eavesAboveBelowFor0	= new bool[4];
		this._eavesAboveBelowFor0[0] = true;
		this._eavesAboveBelowFor0[1] = true;
		this._eavesAboveBelowFor0[2] = true;
		this._eavesAboveBelowFor0[3] = true;
		this._orientation			= new PointD(0, -1, 0);
		this._rakeOverhangDeprecated = -1;
		this.GroupType				= SktGroupingType.Roof;
		// While a container is being read, the stream supplies the children, so the footprint
		// child is only created for a new roof.
		if (!this.Container.IsReading) {
			this.AddChildObject<Roof2FP>();
		}
		// Until the first adjacency update, the only entry is the roof itself.
		this._adjRoofIDs			= new SktIDs { this.ID };
		this._slope					= DimDefs.DefaultRoofSlope;
		this._hipWidth				= DimDefs.DefaultPartialHipWidth;
		this._baseElev				= -1;
		this._custRoomId			= default(SktID);
		this._selectedFace			= default(SktFaceID);
		this._faces					= new List<Face>();
	}

	public string DumpPoints() {
		return "";
	}

	/// <summary>
	/// Builds the under-structure outline: footprint, then eave or rake flags per side, then
	/// per-side overhangs, then an offset polygon, and records whether the result is inside the
	/// footprint, self-intersecting and usable. usPoly is left empty for an empty footprint, and in
	/// that case no walls are deleted.
	/// </summary>
	public void CalcUnderStructPoly(Polygon usPoly) {
		Polygon fp				= this.GetFPPoly();
		usPoly.Clear();
		if (fp.Count == 0) {
			return;
		}

		HashSet<SktID> activeWallIDs	= new HashSet<SktID>();
		// GetEdgeOffsets calls GetWall for each index 0..n-1, which creates any missing wall, and
		// records each visited wall in activeWallIDs. Walls at indexes at or above n are never
		// visited and are deleted below; for example, a footprint going from 5 sides to 4 removes
		// the wall at index 4.
		uint[] flags			= this.GetEdgeType(fp);
		double[] offsets		= this.GetEdgeOffsets(fp, flags, activeWallIDs);
		usPoly.Set(Polygon.CalcOffsetPoly(fp, offsets, out bool usable));
		// Tolerance 0.001 for the inside test.
		this.USPolyInsideFPPoly	= fp.IsPolyInsidePoly(usPoly, 0.001, false);
		this.USPolySelfIntersect = usPoly.SelfIntersect();
		this.USPolyUsable		= usable;

		// remove walls that are no longer attached to the footprint
		SktIDs unusedWalls		= new SktIDs();
		foreach (RoofWall wall in this.GetWalls()) {
			if (!activeWallIDs.Contains(wall.ID)) {
				unusedWalls.Add(wall.ID);
			}
		}
		// Deletion happens after the loop because GetWalls enumerates the live child list.
		this.DeleteByIDs(unusedWalls);
	}

	/// <summary>
	/// Returns one flag word per footprint side: 2 marks an eave and 4 marks a rake, as
	/// GetEdgeOffsets and the overhang setters read them. For N-sided roofs a side with no wall
	/// keeps 0. perp is the orientation rotated by -90 degrees in plan.
	/// </summary>
	public uint[] GetEdgeType(Polygon roofFP) {
		int n				= roofFP.Count;
		uint[] flags		= new uint[n];
		PointD perp			= this.Orientation.RotateXYMinus90();
		perp				= perp.Normalize();
		RoofType type		= this.RoofType;

		// Hip-family roofs. When both ends are hips, and the roof is neither half hip nor gambrel,
		// every side is an eave.
		if (type == RoofType.Hip || type == RoofType.DutchHip || type == RoofType.Gambrel || type == RoofType.HalfHip) {
			if (this.IsHipEnd(0) && this.IsHipEnd(1) && !this.IsHalfHip && type != RoofType.Gambrel) {
				for (int i = 0; i < n; i++) {
					SktMath.SetFlag(ref flags[i], 2u);
				}
			} else {
				// Otherwise each side is classed by |perp · side vector|: a value failing EQ0_1
				// makes a rake; 0 makes an eave unless the roof is half hip; 1 makes an eave only
				// for half hip. Remaining sides are placed by where their start point snaps on
				// outer-rectangle side 1 (half hip) or side 0 (others).
				GeomD outerRect		= this.CalcOuterRect(roofFP);
				LineSeg side0		= outerRect.GetSide(0);
				LineSeg side1		= outerRect.GetSide(1);
				for (int i = 0; i < n; i++) {
					PointD vec		= roofFP.GetSideVector(i);
					double dot		= Math.Abs(perp.DotProduct(vec));
					if (!dot.EQ0_1()) {
						SktMath.SetFlag(ref flags[i], 4u);
					} else if (dot.EQ0() && !this.IsHalfHip) {
						SktMath.SetFlag(ref flags[i], 2u);
					} else if (dot.EQ1() && this.IsHalfHip) {
						SktMath.SetFlag(ref flags[i], 2u);
					} else {
						PointD pt	= roofFP.GetPoint(i);
						if (this.IsHalfHip) {
							double t	= side1.SnapTXY(pt);
							SktMath.SetFlag(ref flags[i], t < 0.5 ? 4u : 2u);
						} else {
							double t	= side0.SnapTXY(pt);
							// On side 0 the parameter t tells which half of the roof the side
							// starts in; 4 is chosen when that half belongs to a hip end (t ≥ 0.5
							// with end 0, t < 0.5 with end 1), else 2.
							SktMath.SetFlag(ref flags[i], (t >= 0.5 && this.IsHipEnd(0)) || (t < 0.5 && this.IsHipEnd(1)) ? 4u : 2u);
						}
					}
				}
			}
		} else if (this._roofType == RoofType.N_Sided) {
			// N-sided roofs take the type from their walls: sides with a roof face are eaves and
			// the rest rakes; indexes outside the footprint are ignored.
			foreach (RoofWall wall in this.GetWalls()) {
				if (wall.FPIndex < n && wall.FPIndex >= 0) {
					SktMath.SetFlag(ref flags[wall.FPIndex], wall.HasRoofFace ? 2u : 4u);
				}
			}
		} else {
			for (int i = 0; i < n; i++) {
				PointD vec		= roofFP.GetSideVector(i);
				// Every turret side is an eave.
				if (this._roofType == RoofType.Turret) {
					SktMath.SetFlag(ref flags[i], 2u);
				} else {
					// Other types: a side at 90 or 270 degrees (±1) to perp is an eave and any
					// other angle a rake.
					double angle	= perp.SubtractAngle(vec);
					bool isEave		= angle.EQ(90, 1) || angle.EQ(270, 1);
					SktMath.SetFlag(ref flags[i], isEave ? 2u : 4u);
				}
			}
		}

		return flags;
	}

	/// <summary>
	/// Produces the overhang offset for each footprint side from its wall, creating missing walls
	/// via GetWall. A negative OverhangOffset means unset: it is resolved to a default and written
	/// back, so later calls see a concrete value. activeWallIDs may be null.
	/// </summary>
	public double[] GetEdgeOffsets(Polygon roofFP, uint[] flags, HashSet<SktID> activeWallIDs) {
		double[] offsets	= new double[roofFP.Count];
		for (int i = 0; i < roofFP.Count; i++) {
			double offset		= 0;
			RoofWall wall		= this.GetWall(i);
			if (wall != null) {
				offset				= wall.OverhangOffset;
				// Right after a switch to barrel, each side not flagged rake gets its overhang
				// reset to 0 once; the flag is cleared at the end of this method, so only the
				// first call after the switch does this.
				if (this._changeToBarrel && this.RoofType == RoofType.Barrel && !SktMath.IsFlagOn(flags[i], 4u)) {
					offset				= 0;
					wall.OverhangOffset	= offset;
				}

				if (offset < 0) {
					// Example: a wall with OverhangOffset -1 on a rake side, with
					// _rakeOverhangDeprecated at -1, gets DimDefs.DefaultRakeOverhang, and that
					// value is stored on the wall.
					if (SktMath.IsFlagOn(flags[i], 4u)) {
						offset			= this._rakeOverhangDeprecated >= 0 ? this._rakeOverhangDeprecated : DimDefs.DefaultRakeOverhang;
					} else if (this._rakeOverhangDeprecated >= 0 && this._eaveOverhangCustom >= 0) {
						offset			= this._eaveOverhangCustom;
					} else {
						offset			= this.RoofType == RoofType.Barrel ? DimDefs.DefaultBarrelEaveOverhang : DimDefs.DefaultEaveOverhang;
					}
					wall.OverhangOffset	= offset;
				}

				activeWallIDs?.Add(wall.ID);
			}
			offsets[i]			= offset;
		}

		this._changeToBarrel	= false;
		return offsets;
	}

	/// <summary>
	/// Tests the point against every face's shared subfaces with tolerance 3; for each match it
	/// replaces pt with its vertical projection onto that face's plane. When several faces match,
	/// the last one wins, and later tests use the already-moved point.
	/// </summary>
	public bool ProjectPtToFace(ref PointD pt) {
		bool projected		= false;
		foreach (Face face in this._faces) {
			if (IsPtInsideRoofFace(face, pt, 3)) {
				pt				= pt.ProjectZToPlane(ref face.eq);
				projected		= true;
			}
		}
		return projected;
	}

	/// <summary>
	/// Appends the sides of each face's shared subfaces that SetExtEdgeFlags marked as perimeter;
	/// subfaces whose extFlags are still null add nothing.
	/// </summary>
	public void GetExteriorEdges(LineSegs edges) {
		foreach (Face face in this._faces) {
			foreach (SubFace pSub in face.GetSharedSubfaces()) {
				for (int n = pSub.poly.Count, i = 0; i < n; i++) {
					if (pSub.extFlags != null && pSub.extFlags[i]) {
						edges.Add(pSub.poly.GetSide(i));
					}
				}
			}
		}
	}

	/// <summary>
	/// Updates every StdRoof2 that is a child of the level; see the overload for the order of
	/// steps.
	/// </summary>
	public static void UpdateRoofSurfaces(Level level, bool roundSlopeLength, bool updateFraming, bool generateItems, bool forceUpdate) {
		IEnumerable<StdRoof2> roofs		= level.ChildrenOfType<StdRoof2>();
		UpdateRoofSurfaces(level, roofs, roundSlopeLength, updateFraming, generateItems, forceUpdate);
	}

	public static void UpdateRoofSurfaces(Level level, IEnumerable<StdRoof2> roofs, bool roundSlopeLength, bool updateFraming, bool generateItems, bool forceUpdate) {
		UPDATE_SURFACES updater		= new UPDATE_SURFACES(roundSlopeLength);
		// Rebuilds surfaces first, because annotation and exterior-surface clipping both read the
		// regenerated faces and edge lines.
		updater.Update(level, roofs, updateFraming, generateItems, forceUpdate);
		RoofAnnotation.DoRoofAnnotation(level, false, roofs, out string _);
		// Exterior surfaces are clipped across the whole document, not just this level.
		ExteriorSurfaceClip.ClipAllExteriorSurfaces(level.Document);
	}

	/// <summary>
	/// Besides the group's own IDs, each face remaps its wall ID and the roof IDs in its
	/// shared-face links; face unique IDs are left as they are.
	/// </summary>
	public override void FixupIDs(Fixup<SktID> fixup) {
		base.FixupIDs(fixup);
		foreach (Face face in this._faces) {
			face.FixupIDs(fixup);
		}
	}

	/// <summary>
	/// Copies the roof-level settings and deep-copies the faces from another Roof2 and marks the
	/// roof dirty. Not copied: edge line lists, adjacency, base elevation, the above-zero flags,
	/// the deprecated rake overhang and two of the three under-structure status flags.
	/// </summary>
	protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {
		// GetFP returns the first Roof2FP child, so the current footprint child is deleted before
		// the base copy brings in the source's children.
		if (this.HasFP) {
			this.DeleteByID(this.GetFP().ID);
		}

		if (!base.CopyFrom(srcObj, fixup, pPath)) {
			return false;
		}

		// The footprint was already deleted above, so a false return here leaves the roof without
		// one.
		if (!srcObj.IsA(TypeID.Roof2)) {
			return false;
		}

		Roof2 src					= (Roof2) srcObj;
		this._eaveHeights[0]		= src._eaveHeights[0];
		this._eaveHeights[1]		= src._eaveHeights[1];
		this._ridgeCount			= src._ridgeCount;
		this._hipEndC				= src._hipEndC;
		this._hipEndD				= src._hipEndD;
		// Each face is rebuilt with this roof as its owner; Face.CopyFrom copies its geometry and
		// links.
		this._faces.Clear();
		for (int i = 0; i < src._faces.Count; i++) {
			Face face				= new Face(this);
			face.CopyFrom(src._faces[i]);
			this._faces.Add(face);
		}

		this._color					= src._color;
		this._textureID				= src._textureID;
		this._renderMaterialSurface	= src._renderMaterialSurface;
		this._orientation			= src._orientation;
		this._roofType				= src._roofType;
		this._eaveOverhangCustom	= src._eaveOverhangCustom;
		this._isDormer				= src._isDormer;
		this._slope					= src._slope;
		this._hipWidth				= src._hipWidth;
		this._custRoomId			= src._custRoomId;
		this._segmCount				= src._segmCount;
		this._thirdParty			= src._thirdParty;
		this._translateToRWF		= src._translateToRWF;
		this.USPolyUsable			= src.USPolyUsable;
		// Marks the roof for regeneration and drops cached drawing.
		this.SetDirty();
		return true;
	}

	/// <summary>
	/// Replaces the roof's whole state from the stream: children and faces are cleared first, so
	/// reading never merges with existing data. Faces come back as bare unique IDs with no
	/// geometry.
	/// </summary>
	public override bool Read(InStream stream) {
		this.DeleteAllChildren();
		this._faces.Clear();
		this.SetDirty();
		if (!base.Read(stream)) {
			return false;
		}

		stream.ReadField(SketchTag.ATTR_SKT_FN_EAVE_HEIGHTS, (ICollection<double>) this._eaveHeights);
		List<SktFaceID> faceIDs		= new List<SktFaceID>();
		stream.ReadField(SketchTag.ATTR_SKT_FN_FACE_IDS, (ICollection<SktFaceID>) faceIDs);
		for (int i = 0; i < faceIDs.Count; i++) {
			Face face				= new Face(this);
			face.SetUniqueID(faceIDs[i]);
			this._faces.Add(face);
		}

		int version					= this.Version;
		// Color and texture are read only from stored Version 111 on, and a color stored before
		// Version 121 goes through BgrToArgb.
		if (version >= 111) {
			stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref this._color);
			if (version < 121) {
				this._color			= DrawProps.BgrToArgb(this._color);
			}
			stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref this._textureID);
		}

		this._renderMaterialSurface	= SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);
		stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref this._orientation);
		// The current type is staged in an int because the stream reads an integer and the enum is
		// cast back afterwards.
		int roofType				= (int) this._roofType;
		stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_TYPE, ref roofType);
		this._roofType				= (RoofType) roofType;
		stream.ReadField(SketchTag.ATTR_SKT_FN_EAVE_OVERHANG, ref this._eaveOverhangCustom);
		stream.ReadField(SketchTag.ATTR_SKT_FN_RAKE_OVERHANG, ref this._rakeOverhangDeprecated);
		stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_DORMER, ref this._isDormer);
		stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_ATTACHED_ROOM, ref this._custRoomId);
		stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_SEGMENT_COUNT, ref this._segmCount);
		// Streams below Version 120 have no slope or hip width; -1 is stored for both.
		if (version >= 120) {
			stream.ReadField(SketchTag.ATTR_SKT_FN_SLOPE, ref this._slope);
			stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_WIDTH, ref this._hipWidth);
		} else {
			this._slope				= -1;
			this._hipWidth			= -1;
		}

		// A turret needs at least DimDefs.MinSegmentCount sides, because the turret resize methods
		// divide the full turn by this count.
		if (this._roofType == RoofType.Turret && this._segmCount < DimDefs.MinSegmentCount) {
			this._segmCount			= DimDefs.defaultSegmentCount;
		}

		stream.ReadBool(SketchTag.ATTR_SKT_FN_THIRD_PARTY, ref this._thirdParty);
		stream.ReadField(SketchTag.ATTR_SKT_FN_TRANSLATE_TO_WIREFRAME, ref this._translateToRWF);
		// Reset after the base read so the grouping type is always Roof after loading.
		this.GroupType				= SktGroupingType.Roof;
		return true;
	}

	/// <summary>
	/// Writes the same tags Read consumes; the deprecated rake overhang is not written, and the
	/// render material is written only when it is present.
	/// </summary>
	[SktSketchSchemaElement(ClassName = "Sketch.Busi.Roof2FP", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
	[SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWall", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
	[SktSketchSchemaElement(ClassName = "Sketch.Busi.RefLine", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
	[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_ROOF_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.RoofType")]
	public override void Write(OutStream stream) {
		base.Write(stream);
		stream.WriteField(SketchTag.ATTR_SKT_FN_EAVE_HEIGHTS, (ICollection<double>) this._eaveHeights, false);
		List<SktFaceID> faceIDs		= new List<SktFaceID>();
		foreach (Face face in this._faces) {
			faceIDs.Add(face.GetUniqueID());
		}
		stream.WriteField(SketchTag.ATTR_SKT_FN_FACE_IDS, (ICollection<SktFaceID>) faceIDs, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, this._color, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, this._textureID, false);
		this._renderMaterialSurface?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, this._orientation, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_TYPE, (int) this._roofType, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_EAVE_OVERHANG, this._eaveOverhangCustom, false);
		stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_DORMER, this._isDormer, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_SLOPE, this._slope, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_WIDTH, this._hipWidth, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_ATTACHED_ROOM, this._custRoomId, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_SEGMENT_COUNT, this._segmCount, false);
		stream.WriteBool(SketchTag.ATTR_SKT_FN_THIRD_PARTY, this._thirdParty, false);
		stream.WriteField(SketchTag.ATTR_SKT_FN_TRANSLATE_TO_WIREFRAME, this._translateToRWF, false);
	}

	/// <summary>
	/// Returns the rectangle around the footprint whose edges align with the orientation. Its two
	/// corners on the high-Y edge of the rotated frame get eave height A, and the other two get
	/// eave height B, both plus BaseElev. Side 0 runs p0 to p1 at height A and side 2 runs p2 to p3
	/// at height B; GetSideIdx and OffsetFPSide rely on this numbering.
	/// </summary>
	public Polygon CalcOuterRect(Polygon fp) {
		PointD orient			= this._orientation.NormalizeXY();
		// Exact comparison: only an orientation of exactly (1, 0) skips the rotation.
		bool alongX				= orient.X == 1 && orient.Y == 0;
		double heightA			= this._eaveHeights[0] + this.BaseElev;
		double heightB			= this._eaveHeights[1] + this.BaseElev;
		Mat4 mat				= null;
		// A gable with both eave heights at exactly 0 gets both corner heights raised by 1.
		if (this._roofType == RoofType.Gable && this._eaveHeights[0] == 0 && this._eaveHeights[1] == 0) {
			heightA++;
			heightB++;
		}

		BoundingCube cube;
		// Example with orientation (1, 0) and footprint corners (0,0) and (10,4): the result is
		// (0,4,A), (10,4,A), (10,0,B), (0,0,B).
		if (alongX) {
			cube				= fp.GetBoundingCube();
		} else {
			Polygon rotated		= new Polygon(fp);
			PointD xAxis		= orient.NoZ();
			PointD yAxis		= xAxis.RotateXY90();
			mat					= new Mat4();
			// The matrix rows are the unit orientation, its 90-degree turn and Z, so multiplying
			// by it expresses points in the orientation frame.
			mat.Set3x3Row(xAxis, yAxis, new PointD(0, 0, 1));
			rotated.Transform(mat);
			cube				= rotated.GetBoundingCube();
		}

		PointD p0				= new PointD(cube.Lo.X, cube.Hi.Y, heightA);
		PointD p1				= new PointD(cube.Hi.X, cube.Hi.Y, heightA);
		PointD p2				= new PointD(cube.Hi.X, cube.Lo.Y, heightB);
		PointD p3				= new PointD(cube.Lo.X, cube.Lo.Y, heightB);
		Polygon rect			= new Polygon(p0, p1, p2, p3);
		if (!alongX) {
			// The rows are orthonormal, so the transpose is the inverse rotation; it brings the
			// rectangle back to world coordinates.
			mat.Transpose();
			rect.Transform(mat);
		}
		return rect;
	}

	/// <summary>
	/// Called by UPDATE_SURFACES.UpdateRefLines after the faces are rebuilt, so reference-line
	/// control points follow the new geometry.
	/// </summary>
	protected void UpdateRefLineChildren() {
		foreach (RefLine refLine in this.ChildrenOfType<RefLine>()) {
			refLine.UpdateRefLineControlPts();
		}
	}

	/// <summary>
	/// Invalid lines are collected first and deleted in one call after the loop, so the child
	/// enumeration is not changed while it runs.
	/// </summary>
	public void CleanupRefLineChildren() {
		SktIDs invalid		= new SktIDs();
		foreach (RefLine refLine in this.ChildrenOfType<RefLine>()) {
			refLine.ValidatePosition();
			if (!refLine.IsValid) {
				invalid.Add(refLine.ID);
			}
		}
		this.DeleteByIDs(invalid);
	}

	/// <summary>
	/// The overload without the flag always adds the footprint to the extent of the face polygons.
	/// </summary>
	public override BoundingCube GetBoundingCube(DisplayParams dp = null) {
		return this.GetBoundingCube(dp, false);
	}

	/// <summary>
	/// The roof's extent: its face polygons and its footprint. For the edit handles only the faces
	/// count (the footprint when there are none yet). Assumed, as no version holds this overload:
	/// the second argument names the edit-handle case, which GetBoundingCubeForEditHandles passes;
	/// dp is not used.
	/// </summary>
	public BoundingCube GetBoundingCube(DisplayParams dp, bool forEditHandles) {
		BoundingCube cube		= BoundingCube.Empty;
		foreach (Face face in this._faces) {
			foreach (SubFace pSub in face.GetSharedSubfaces()) {
				if (pSub.poly != null && pSub.poly.Count > 0) {
					cube		= cube + pSub.poly.GetBoundingCube();
				}
			}
		}
		if (!forEditHandles || cube.IsEmpty()) {
			Polygon fp			= this.GetFPPoly();
			if (fp != null && fp.Count > 0) {
				cube			= cube + fp.GetBoundingCube();
			}
		}
		return cube;
	}

	/// <summary>
	/// When either display-flag group is on, only the face whose name matches dp.attachRef.var is
	/// drawn and every other face is skipped. With neither group on, nothing is skipped.
	/// </summary>
	public static bool ShouldFaceBeSkippedForDrawing(SktFaceID faceSharedID, DisplayParams dp) {
		if (SktMath.IsFlagOn(dp.dispFlags, 64512u) || SktMath.IsFlagOn(dp.dispFlags, 32u)) {
			if (!DoesVarMatchAnyCalcIds(dp.attachRef.var, faceSharedID)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Compares the face name with each of its three suffixes, "SF", "SQ" and "M2"; for a face name
	/// N the matches are exactly NSF, NSQ and NM2.
	/// </summary>
	public static bool DoesVarMatchAnyCalcIds(string variable, SktFaceID faceSharedID) {
		string faceName		= IDMethods.ToFaceName(faceSharedID);
		return variable == faceName + "SF" || variable == faceName + "SQ" || variable == faceName + "M2";
	}

	/// <summary>
	/// A null list matches nothing; otherwise the first variable that matches any suffix returns
	/// true.
	/// </summary>
	public static bool DoesVarMatchAnyCalcIds(List<string> variables, SktFaceID faceSharedID) {
		if (variables == null) {
			return false;
		}
		foreach (string variable in variables) {
			if (DoesVarMatchAnyCalcIds(variable, faceSharedID)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fills only faces whose shared ID equals their own unique ID, which is the face owning a
	/// shared group. Its shared subfaces already hold the other roofs' coplanar pieces, so a shared
	/// area is filled once.
	/// </summary>
	public void HighlightRoofFace(DisplayParams dp) {
		if (this.StandardSetDrawProps(dp, (int) DrawingProps.ROOF, out RenderFillType fillType)) {
			Polygon poly		= new Polygon();
			foreach (Face face in this.GetFaces()) {
				SktFaceID sharedID	= face.GetFaceSharedID();
				SktFaceID uniqueID	= face.GetUniqueID();
				if (!ShouldFaceBeSkippedForDrawing(sharedID, dp)) {
					List<SubFace> subfaces	= face.GetSharedSubfaces();
					for (int n = subfaces.Count, i = 0; i < n; i++) {
						SubFace pSub	= subfaces[i];
						poly.Set(pSub.poly);
						// Outline fill mode draws nothing here.
						if (fillType != RenderFillType.RFT_OUTLINE && sharedID == uniqueID) {
							dp.engine.SetZOrder(2);
							dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
						}
						dp.engine.SetZOrder(3);
					}
				}
			}
		}
	}

	protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline) {
		hide		= SelectiveViewFlags.ROOFS_HIDE;
		outline		= SelectiveViewFlags.ROOFS_OUTLINE;
		return true;
	}

	protected override Base.FilteredState DetermineFilteredState() {
		Group group		= this.GetGroup();
		if (group == null || !group.IsFiltered) {
			return Base.FilteredState.FS_NOT_FILTERED;
		}
		return Base.FilteredState.FS_FILTERED;
	}

	/// <summary>
	/// Plan drawing in z-order layers: a lightened footprint fill at 1, face fills at 2, ridge,
	/// valley and edge lines at 3, debug flashing at 4, and the red footprint outline at 8. It
	/// draws nothing when selective view hides roofs, and calls the base drawing in all other
	/// cases.
	/// </summary>
	public override void PlanDisplay(DisplayParams dp) {
		SelectiveViewMode mode		= this.GetSelectiveViewMode(this._piElementType, this._piElementClass, dp, false);
		if (mode == SelectiveViewMode.HIDE) {
			return;
		}

		// Outline-only mode keeps the caller's pen colour and width instead of black width 1 for
		// the roof lines.
		bool outlineOnly			= SktMath.IsFlagOn(dp.dispFlags, 8u) || dp.view.IsDisplayFlagOn(4u) || mode == SelectiveViewMode.OUTLINE;
		DrawingProps props			= mode == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.ROOF;
		if (this.StandardSetDrawProps(dp, (int) props, out RenderFillType fillType)) {
			Polygon poly			= new Polygon();
			if (mode == SelectiveViewMode.OUTLINE) {
				fillType			= RenderFillType.RFT_OUTLINE;
			}

			if (!SktMath.IsFlagOn(dp.dispFlags, 64512u) && !SktMath.IsFlagOn(dp.dispFlags, 32u) && fillType != RenderFillType.RFT_OUTLINE) {
				int oldFill			= dp.engine.GetFillColor();
				// The footprint fill is the current fill colour scaled per channel by
				// GetScaledAndClamped and is drawn under the faces; the previous fill colour is
				// restored right after.
				int fpFill			= Sketch.Sys.Color.GetScaledAndClamped(oldFill, 1.1, 0.96, 0.96);
				dp.engine.SetFillColor(fpFill);
				Polygon fp			= this.GetFPPoly();
				dp.engine.SetZOrder(1);
				dp.engine.Polygon(fp, RenderFillType.RFT_FILL);
				dp.engine.SetFillColor(oldFill);
			}

			// Stays true only when no face is skipped and no face has any shared subface; in
			// practice the red outline marks a roof whose faces have not been generated.
			bool showFPOutline		= true;
			List<Face> faces		= this.GetFaces();
			bool debugSubfaces		= dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_INT_FLAGS) || dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_SHR_FLAGS) || dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_NONE_FLAGS);
			foreach (Face face in faces) {
				SktFaceID sharedID	= face.GetFaceSharedID();
				SktFaceID uniqueID	= face.GetUniqueID();
				if (ShouldFaceBeSkippedForDrawing(sharedID, dp)) {
					showFPOutline	= false;
				} else {
					List<SubFace> subfaces	= face.GetSharedSubfaces();
					for (int n = subfaces.Count, i = 0; i < n; i++) {
						showFPOutline	= false;
						SubFace pSub	= subfaces[i];
						poly.Set(pSub.poly);
						// Only the face owning a shared group fills, as in HighlightRoofFace, so
						// coplanar pieces from other roofs are not filled twice.
						if (fillType != RenderFillType.RFT_OUTLINE && sharedID == uniqueID) {
							dp.engine.SetZOrder(2);
							dp.view.TextureOrColorPolygon(dp.engine, poly, RenderFillType.RFT_FILL, this.GetTextureID(dp.view));
							// A face named in dp.subSelections is filled a second time with a
							// fixed light blue over its texture or colour.
							if (!SktMath.IsFlagOn(dp.dispFlags, 32u) && DoesVarMatchAnyCalcIds(dp.subSelections, sharedID)) {
								int oldFill	= dp.engine.GetFillColor();
								dp.engine.SetFillColor(Sketch.Sys.Color.GetColorFromArgb(255, 175, 175, 255));
								dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
								dp.engine.SetFillColor(oldFill);
							}
						}
						dp.engine.SetZOrder(3);
						if (debugSubfaces) {
							DisplayDebugStuff(dp, pSub);
						}
					}
				}
			}

			// Pen and width are saved here so the debug branches can put them back; restorePen
			// tracks whether any branch changed them.
			double lineWidth		= dp.engine.GetLineWidth();
			int penColor			= dp.engine.GetPenColor();
			if (!outlineOnly) {
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
				dp.engine.SetLineWidth(1);
			}

			dp.engine.SetZOrder(3);
			foreach (EdgeInfo ei in this.ValleyLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}
			foreach (EdgeInfo ei in this.RidgeLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}
			foreach (EdgeInfo ei in this.EdgeLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}

			// Each debug flag draws one class of line thickly in its own colour; lines flagged
			// NotUsedForSketchVars are left out.
			bool restorePen			= false;
			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_EXT_FLAGS)) {
				restorePen			= true;
				dp.engine.SetPenColor(SysCore.STDCOLOR_LIMEGREEN);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.EdgeLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetZOrder(4);
				dp.engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.FlashingLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetZOrder(3);
			}

			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_VALLEY_FLAGS)) {
				restorePen			= true;
				dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.ValleyLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
			}

			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_INT_FLAGS)) {
				restorePen			= true;
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.RidgeLines) {
					if (ei.IsFlat && !ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetPenColor(SysCore.STDCOLOR_SLATE_BLUE);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.RidgeLines) {
					if (!ei.IsFlat && !ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
			}

			if (restorePen) {
				dp.engine.SetPenColor(penColor);
				dp.engine.SetLineWidth(lineWidth);
			}

			// z-order 8 keeps the fallback outline above every other roof layer.
			if (showFPOutline) {
				Polygon fp			= this.GetFPPoly();
				dp.engine.SetZOrder(8);
				penColor			= dp.engine.GetPenColor();
				dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
				dp.engine.Polygon(fp, RenderFillType.RFT_OUTLINE);
				dp.engine.SetPenColor(penColor);
			}

			// Roof line children draw after the roof so they appear on top of it.
			foreach (RoofLine roofLine in this.ChildrenOfType<RoofLine>()) {
				roofLine.PlanDisplay(dp);
			}
		}

		base.PlanDisplay(dp);
	}

	/// <summary>
	/// Draws one subface's side classification for debugging. Each side gets a random colour from a
	/// clock-seeded generator; shared sides or unclassified sides are drawn depending on the debug
	/// flags, and the pen and width are restored at the end.
	/// </summary>
	private static void DisplayDebugStuff(DisplayParams dp, SubFace pSub) {
		dp.engine.SetZOrder(8);
		double lineWidth	= dp.engine.GetLineWidth();
		int penColor		= dp.engine.GetPenColor();
		Polygon poly		= new Polygon();
		poly.Set(pSub.poly);
		dp.engine.SetLineWidth(3);
		Random rnd			= new Random((int) (DateTime.Now.Ticks % int.MaxValue));
		for (int i = 0; i < poly.Count; i++) {
			bool isExt		= pSub.extFlags != null && pSub.extFlags[i];
			bool isShared	= pSub.sharedFlags != null && pSub.sharedFlags[i];
			dp.engine.SetPenColor(SysCore.MakeArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255)));
			if ((dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_SHR_FLAGS) && isShared) || (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_NONE_FLAGS) && !isExt && !isShared)) {
				LineSeg side	= poly.GetSide(i);
				dp.engine.LineStrip(side.GetPoints());
			}

			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_INT_FLAGS)) {
				dp.engine.Polygon(poly, RenderFillType.RFT_OUTLINE);
			}
		}
		dp.engine.SetPenColor(penColor);
		dp.engine.SetLineWidth(lineWidth);
	}

	/// <summary>
	/// Camera drawing from the cached render list, keyed by each face's shared ID. The fill colour
	/// per face is chosen from selection, scope and highlight state; then ridge, valley and edge
	/// lines and the debug lines are drawn. Everything is drawn with this roof as the engine's
	/// current object ID.
	/// </summary>
	public override void CameraDisplay(DisplayParams dp) {
		SelectiveViewMode mode		= this.GetSelectiveViewMode(this._piElementType, this._piElementClass, dp, false);
		if (mode == SelectiveViewMode.HIDE) {
			return;
		}

		RenderFillType fillType		= RenderFillType.RFT_FILL;
		// Either display flag or outline mode switches to outline rendering, which draws no fills.
		if (dp.view.IsDisplayFlagOn(128u) || dp.view.IsDisplayFlagOn(16777216u) || mode == SelectiveViewMode.OUTLINE) {
			fillType				= RenderFillType.RFT_OUTLINE;
		}
		bool filled					= fillType != RenderFillType.RFT_OUTLINE;

		// The render list is rebuilt on demand after SetDirty or ClearRenderList emptied it.
		if (this.RenderListIsEmpty()) {
			this.FillRenderList(dp.view);
		}

		// The Cage sets the current object ID on entry and resets it to 0 and "" when the using
		// block ends, even if drawing throws.
		using (Cage cage = new Cage(() => dp.engine.SetCurrentObjectID((long) this.ID, "roof"), () => dp.engine.SetCurrentObjectID(0L, ""))) {
			dp.engine.SetPenColor(0);
			if (mode == SelectiveViewMode.OUTLINE) {
				dp.engine.SetPenColor(SysCore.GRAY(210));
			}
			dp.engine.SetLineWidth(1);

			bool wholeSelected			= false;
			bool isSelected				= dp.view.IsObjSelected(this.ID);
			List<string> selectedVars	= isSelected ? dp.view.GetSelectedVars(this.ID) : null;
			bool isHighlighted			= dp.view.IsObjHighlighted(this.ID);
			SktFaceID highlightedFace	= dp.view.GetHighlightedSharedFaceID(this.ID);
			bool isScoped				= dp.view.IsObjScoped(this.ID);
			List<string> scopedVars		= isScoped ? dp.view.GetScopedVars(this.ID) : null;

			// Colour precedence follows the order of the checks below: selection first, then
			// scope, then highlight, each overriding the one before.
			foreach (Face face in this._faces) {
				SktFaceID sharedID		= face.GetFaceSharedID();
				int fillColor			= this._color;
				if (isSelected) {
					if (dp.view.IsScoping && selectedVars != null) {
						this.SetHighlightFillColor(ref fillColor, selectedVars, sharedID, SysCore.STDCOLOR_SCOPE_HOVER);
					} else if (selectedVars != null && selectedVars.Count == 1 && selectedVars[0].Length == 0) {
						wholeSelected		= true;
						fillColor			= SysCore.STDCOLOR_SELECTED;
					} else {
						this.SetHighlightFillColor(ref fillColor, selectedVars, sharedID, SysCore.STDCOLOR_SELECTED);
					}
				}

				// Scoped faces use the scope colour, which overrides the selection colour chosen
				// above.
				if (isScoped) {
					this.SetHighlightFillColor(ref fillColor, scopedVars, sharedID, SysCore.STDCOLOR_SCOPE_SCOPED);
				}

				// During hover, a face gets the highlight colour only when its shared ID is the
				// view's highlighted face; while scoping it reuses the selected-variable match.
				if (isHighlighted) {
					if (dp.view.IsScoping && selectedVars != null) {
						this.SetHighlightFillColor(ref fillColor, selectedVars, sharedID, SysCore.STDCOLOR_SCOPE_HOVER);
					} else if (highlightedFace == sharedID) {
						fillColor			= SysCore.STDCOLOR_HIGHLIGHT;
					}
				}

				if (filled) {
					dp.engine.SetFillColor(fillColor);
					this.RenderList.Render((long) sharedID, dp.engine, dp.view.DisplayFlagsValue, fillType);
				} else {
					// In outline mode the face is only marked as rendered, so the render list's
					// bookkeeping matches a filled draw.
					this.RenderList.SetWasRendered(true, (long) sharedID);
				}
			}

			// Outline pen: light grey for selective outline, selection colour for a whole-roof
			// selection, black otherwise; a filled draw in the 3D2D view uses the roof colour
			// brightened by 1.5.
			if (fillType == RenderFillType.RFT_OUTLINE) {
				if (mode == SelectiveViewMode.OUTLINE) {
					dp.engine.SetPenColor(SysCore.GRAY(210));
				} else if (wholeSelected) {
					dp.engine.SetPenColor(SysCore.STDCOLOR_SELECTED);
				} else {
					dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
				}
			} else if (dp.view.IsView3D2D) {
				int lineColor			= Sketch.Sys.Color.GetScaledAndClamped(this._color, 1.5);
				dp.engine.SetPenColor(lineColor);
			}

			foreach (EdgeInfo ei in this.ValleyLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}
			foreach (EdgeInfo ei in this.RidgeLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}
			foreach (EdgeInfo ei in this.EdgeLines) {
				dp.engine.LineStrip(ei.Edge.GetPoints());
			}

			// Saved before the debug lines and restored at the end, so the base camera drawing
			// gets the pen and width this method had.
			double lineWidth			= dp.engine.GetLineWidth();
			int penColor				= dp.engine.GetPenColor();
			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_EXT_FLAGS)) {
				dp.engine.SetPenColor(SysCore.STDCOLOR_LIMEGREEN);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.EdgeLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetZOrder(4);
				dp.engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.FlashingLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetZOrder(3);
			}

			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_VALLEY_FLAGS)) {
				dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.ValleyLines) {
					if (!ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
			}

			if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF2_INT_FLAGS)) {
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
				dp.engine.SetLineWidth(3);
				foreach (EdgeInfo ei in this.RidgeLines) {
					if (ei.IsFlat && !ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
				dp.engine.SetPenColor(SysCore.STDCOLOR_SLATE_BLUE);
				foreach (EdgeInfo ei in this.RidgeLines) {
					if (!ei.IsFlat && !ei.NotUsedForSketchVars) {
						dp.engine.LineStrip(ei.Edge.GetPoints());
					}
				}
			}

			dp.engine.SetPenColor(penColor);
			dp.engine.SetLineWidth(lineWidth);
			base.CameraDisplay(dp);
		}
	}

	/// <summary>
	/// Sets fillColor to color when any variable names this face; callers pass the face's shared ID
	/// in uniqueID. Null or empty lists leave fillColor unchanged, and the first match stops the
	/// search.
	/// </summary>
	private void SetHighlightFillColor(ref int fillColor, List<string> vars, SktFaceID uniqueID, int color) {
		if (vars == null || vars.Count == 0) {
			return;
		}

		// Takes the digits between "F" and one of the suffixes SQ, SF or M2, parses them as a face
		// ID and compares the result with the ID passed in.
		Regex regex		= new Regex("F(\\d+)(SQ|SF|M2)");
		foreach (string variable in vars) {
			Match match		= regex.Match(variable);
			if (match.Success && IDMethods.TryParse(match.Groups[1].Value, out SktFaceID faceID) && faceID == uniqueID) {
				fillColor		= color;
				return;
			}
		}
	}

	/// <summary>
	/// Returns a copy of every shared subface polygon of every face, with a parallel list holding
	/// the owning face's plane normal at the same index. Both results are null when the roof has no
	/// faces.
	/// </summary>
	public Polygons GetRoofPolygons(out PointDs faceNormals) {
		faceNormals			= null;
		if (this._faces.Count <= 0) {
			return null;
		}

		// Capacity assumes about two pieces per face, with at least 4.
		int capacity		= Math.Max(4, this._faces.Count * 2);
		Polygons polys		= new Polygons(capacity);
		faceNormals			= new PointDs(capacity);
		foreach (Face face in this._faces) {
			PointD normal	= face.eq.GetNormal();
			foreach (SubFace pSub in face.GetSharedSubfaces()) {
				Polygon poly	= new Polygon(pSub.poly);
				polys.Add(poly);
				faceNormals.Add(normal);
			}
		}
		return polys;
	}

	/// <summary>
	/// Tessellates every face's shared subfaces into the render list under the face's shared ID.
	/// Faces without subfaces add nothing.
	/// </summary>
	private void FillRenderList(View view) {
		foreach (Face face in this._faces) {
			List<SubFace> subfaces	= face.GetSharedSubfaces();
			if (subfaces.Count != 0) {
				PointD normal		= face.eq.GetNormal();
				// Projecting the world origin vertically onto each plane gives all faces a common
				// plan anchor for texture coordinates.
				PointD origin		= PointD.Origin;
				PointD up			= new PointD(0, 0, 1);
				origin				= origin.ProjectZToPlane(ref face.eq);
				// Crossing Z with the normal, then with the normal again, gives an in-plane vector
				// along the slope, negated so that it points uphill. Example: normal (0,-s,c)
				// gives (s,0,0), then (0,-sc,-s²); normalized that is (0,-c,-s), and negated
				// (0,c,s), which is perpendicular to the normal and rises toward +Y.
				up					= PointD.CrossProduct(up, normal);
				up					= PointD.CrossProduct(up, normal);
				up					= up.Normalize();
				up					= -up;
				foreach (SubFace pSub in subfaces) {
					this.CreateTessInfo(face.GetFaceSharedID(), pSub.poly, origin, up, view);
				}
			}
		}
	}

	/// <summary>
	/// Adds one subface polygon to the render list under the face's shared ID, which Draw renders
	/// by. It is textured from origin with texUp when the roof has a texture in this view (as
	/// RoofWall does), else a plain polygon.
	/// </summary>
	private void CreateTessInfo(SktFaceID sharedID, Polygon poly, PointD origin, PointD texUp, View view) {
		TessInfo tess			= new TessInfo();
		tess.Tesselate(poly);
		Texture texture			= new Texture(this.GetTextureID(view), this.Host);
		int textureId			= texture.GetID();
		if (textureId != 0) {
			GeomD texCoords		= new GeomD();
			texture.CalculateCoords(tess, origin, texUp, texCoords);
			this.RenderList.TexturedPolygon(tess, texCoords.GetPoints(), textureId, (long) sharedID);
		} else {
			this.RenderList.Polygon(tess, (long) sharedID);
		}
	}

	/// <summary>
	/// Builds a screen-scaled rectangle on a face, sized to camera distance and oriented toward the
	/// ridge, for drawing the face label.
	/// </summary>
	protected Polygon GetFaceLabelPoly(Face pFace, DisplayParams dp) {
		bool pointToRidge		= true;
		// For roof types ordered from Hip to DutchHip, an unshared face with unique ID ≥ 2 (half
		// hip) or ≥ 3 (others) aims at the ridge start point instead of the nearest ridge point.
		if (this.RoofType >= RoofType.Hip && this.RoofType <= RoofType.DutchHip && pFace.GetSharedRoofInfo().Count == 0) {
			bool halfHip		= this.IsHalfHip;
			if ((halfHip && (int) pFace.GetUniqueID() >= 2) || (!halfHip && (int) pFace.GetUniqueID() >= 3)) {
				pointToRidge	= false;
			}
		}

		Polygon facePoly		= new Polygon();
		this.GetFacePolygon(pFace.GetUniqueID(), facePoly);
		// The face polygon is made counter-clockwise before its plane and normal are computed, so
		// the normal has a fixed orientation.
		if (facePoly.IsCWXY()) {
			facePoly.Reverse();
		}

		// Takes the middle ridge, for example index 1 of 3. With RidgeCount 0 the index becomes
		// -1, so GetRidgeLine receives -1.
		int ridgeIdx			= this.RidgeCount / 2;
		ridgeIdx				= Math.Min(ridgeIdx, this.RidgeCount - 1);
		LineSeg ridge;
		// A turret has no ridge line, so side 0 of the face polygon stands in for it.
		if (this.RoofType == RoofType.Turret) {
			ridge				= facePoly.GetSide(0);
		} else {
			this.GetRidgeLine(out ridge, ridgeIdx, true);
		}

		PlaneEq eq				= facePoly.CalcPlaneEquation();
		PointD normal			= facePoly.GetSurfaceNormal();
		PointD pos				= pFace.labelPos.ProjectZToPlane(ref eq);
		PointD ridgePt			= PointD.Origin;
		// When no ridge is found, ridgePt stays at the origin before being projected onto the
		// plane.
		if (ridge != null) {
			if (pointToRidge) {
				double t		= ridge.SnapT(pos);
				ridgePt			= ridge.GetPointByT(t);
			} else {
				ridgePt			= ridge.P0;
			}
		}

		ridgePt					= ridgePt.ProjectZToPlane(ref eq);
		// toRidge is the in-plane direction from the label position to the ridge point, and across
		// is perpendicular to it in the plane.
		PointD toRidge			= PointD.NormalizedVector(pos, ridgePt);
		PointD across			= PointD.CrossProduct(toRidge, normal);
		dp.view.GetCamera(out PointD eye, out PointD _, out PointD _);
		// Scale grows with camera distance and is clamped to 0.5..5; for example, a distance of
		// 381000 gives 10, which is clamped to 5.
		double scale			= eye.Distance(pos) / 762000 * 20;
		scale					= scale > 5 ? 5 : scale;
		scale					= scale < 0.5 ? 0.5 : scale;

		PointD back				= -toRidge;
		// The label is lifted along the normal by RIDGE_VALLEY_POINT_EPS so it sits just above the
		// face.
		pos						+= normal * RIDGE_VALLEY_POINT_EPS;
		double height			= 4572 * scale;
		double width			= 9144 * scale;
		back					*= height;
		toRidge					*= height;
		across					*= width;

		// Corners, in order: pos - across/2 + toRidge/2, then - toRidge, then + across, then +
		// toRidge. This gives a rectangle centred on the label position, with width along across
		// and height along toRidge.
		Polygon labelPoly		= new Polygon();
		PointD halfAcross		= across * -0.5;
		PointD halfUp			= toRidge * 0.5;
		pos						+= halfAcross + halfUp;
		labelPoly.AddPoint(pos);
		pos						+= back;
		labelPoly.AddPoint(pos);
		pos						+= across;
		labelPoly.AddPoint(pos);
		pos						+= toRidge;
		labelPoly.AddPoint(pos);
		return labelPoly;
	}

	/// <summary>
	/// For a point inside one of this roof's faces, adds each other roof linked to that face whose
	/// linked face carries the same shared ID. Each roof is added at most once.
	/// </summary>
	public override void GetBuddies(Bases buddies, PointD pt, DisplayParams dp) {
		HashSet<SktID> added	= new HashSet<SktID>();
		foreach (Face face in this._faces) {
			SktFaceID sharedID	= face.GetFaceSharedID();
			for (int i = 0; i < face.GetSharedSubfaces().Count; i++) {
				if (face.GetSharedSubfaces()[i].poly.IsPtInside(pt)) {
					foreach (Face.SharedFaceInfo sfi in face.GetSharedRoofInfo()) {
						if (sfi._roofID != this.ID) {
							Roof2 otherRoof		= this.GetByID<Roof2>(sfi._roofID);
							Face otherFace		= otherRoof.GetFace(sfi._faceID);
							if (otherFace != null && !added.Contains(sfi._roofID) && otherFace.GetFaceSharedID() == sharedID) {
								buddies.Add(otherRoof);
								added.Add(otherRoof.ID);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Camera pick. It fills the render list if needed, runs the base pick, then works out which
	/// face was hit and whether a shared face counts as this roof.
	/// </summary>
	public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t) {
		// A freshly built list is marked as rendered, so the base pick can use it without a prior
		// draw.
		if (this.RenderListIsEmpty()) {
			this.FillRenderList(dp.view);
			this.RenderList.SetWasRendered(true);
		}

		int result				= base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
		this._selectedFace		= default(SktFaceID);
		SelectiveViewMode mode	= this.GetSelectiveViewMode(this._piElementType, this._piElementClass, dp, false);
		// Hidden and outlined roofs cannot be picked even when the base pick hit them.
		if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE) {
			return 0;
		}

		if (result != 0) {
			foreach (Face face in this._faces) {
				for (int i = 0; i < face.GetSharedSubfaces().Count; i++) {
					if (face.GetSharedSubfaces()[i].poly.IsPtInside(intersectPt)) {
						// A hit on a shared face returns 2 only when the hit point is inside this
						// roof's own footprint, and 0 otherwise, so another roof sharing the plane
						// takes the hit there.
						if (face.GetSharedRoofInfo().Count > 0) {
							result			= 2;
							if (!this.GetFPPoly().IsPtInside(intersectPt)) {
								result		= 0;
							}
						}
						// If several faces contain the point, the last one wins.
						this._selectedFace	= face.GetFaceSharedID();
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Plan pick: the first face owning a shared group that contains pt is selected. Its name plus
	/// "SF" goes into dp.attachRef.var, which ShouldFaceBeSkippedForDrawing and the variable
	/// matchers later compare against. Returns 2 on a hit and 0 otherwise.
	/// </summary>
	public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null) {
		if (!this.CanSelect(dp)) {
			return 0;
		}

		foreach (Face face in this.GetUniqueFaces()) {
			for (int i = 0; i < face.GetSharedSubfaces().Count; i++) {
				if (face.GetSharedSubfaces()[i].poly.IsPtInside(pt)) {
					string variable		= IDMethods.ToFaceName(face.GetFaceSharedID()) + "SF";
					dp.attachRef.var	= variable;
					this._selectedFace	= face.GetFaceSharedID();
					return 2;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// A rectangle pick selects the roof whenever it overlaps the footprint.
	/// </summary>
	public override int PlanSelect(DisplayParams dp, Rect rect) {
		if (!this.CanSelect(dp)) {
			return 0;
		}

		Polygon fp		= this.GetFPPoly();
		if (!rect.Overlap(fp)) {
			return 0;
		}
		return 2;
	}

	public override bool CanSelect(DisplayParams dp) {
		return this.CanSelect(dp, false);
	}

	/// <summary>
	/// Elevation views, the two display flags tested here, and hidden or outlined roofs all make
	/// the roof unselectable.
	/// </summary>
	public override bool CanSelect(DisplayParams dp, bool lblDisplay) {
		SelectiveViewMode mode	= this.GetSelectiveViewMode(this._piElementType, this._piElementClass, dp, lblDisplay);
		bool hidden				= mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE;
		if (dp.view.Type == View.ViewType.Elevation || dp.view.IsDisplayFlagOn(4u) || dp.view.IsExtDisplayFlagOn(8u) || hidden) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Lists the roof's edit handles: a move handle, a height handle in camera views, and the
	/// footprint's vertex and edge handles retargeted to the roof. Third-party roofs report success
	/// with no handles.
	/// </summary>
	public override bool GetEditHandleInfos(DisplayParams dp, EHInfos infos) {
		bool isCamera		= dp.view.Type == View.ViewType.Camera;
		if (this.ThirdParty) {
			return true;
		}

		this.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out PointD pt);
		infos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt, true));
		if (isCamera) {
			this.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, out pt);
			infos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, pt, true));
		}

		// Turret footprints drop edge-move handles, and every handle's owner is set to the roof so
		// edits come back here.
		EHInfos fpInfos		= this.GetVertexAndEdgeHandles(dp);
		if (this.RoofType == RoofType.Turret) {
			fpInfos.RemoveAll(info => info.ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE);
		}
		fpInfos.ForEach(info => info.pObj = this);

		// In camera views the footprint handles are raised onto the roof edge lines.
		if (isCamera) {
			foreach (EditHandleInfo info in fpInfos) {
				GenerateRoofEditHandleHeight(ref info.point, info.ehType, this.EdgeLines);
			}
		}

		infos.AddRange(fpInfos);
		// Clears the temporary list after its handles were copied into infos.
		fpInfos.Clear();
		return true;
	}

	/// <summary>
	/// Locates one handle: the move handle at the label's move point, raised in camera views to the
	/// top of the face extent; the height handle 1524 above that top; any other type from the
	/// footprint.
	/// </summary>
	public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt) {
		bool isCamera		= dp.view.Type == View.ViewType.Camera;
		switch (ehType) {
		case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
			if (this.GetLabel().GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, ehID, out pt)) {
				if (isCamera) {
					BoundingCube cube	= this.GetBoundingCubeForEditHandles();
					pt					= pt.SetZ(cube.Hi.Z);
				}
				return true;
			}
			return false;
		case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
			if (isCamera && this.GetLabel().GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, ehID, out pt)) {
				BoundingCube cube	= this.GetBoundingCubeForEditHandles();
				pt					= pt.SetZ(cube.Hi.Z + 1524);
				return true;
			}
			pt				= PointD.Origin;
			return false;
		// Vertex and edge handles come from the footprint, raised onto the roof edges in camera
		// views.
		default:
			return this.GetVertexAndEdgeHandle(dp, ehType, ehID, out pt);
		}
	}

	public EHInfos GetVertexAndEdgeHandles(DisplayParams dp) {
		EHInfos infos		= new EHInfos();
		this.GetFP().GetEditHandleInfos(dp, infos);
		return infos;
	}

	public bool GetVertexAndEdgeHandle(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt) {
		bool isCamera		= dp.view.Type == View.ViewType.Camera;
		if (this.GetFP().GetEditHandlePt(dp, ehType, ehID, out pt)) {
			if (isCamera) {
				GenerateRoofEditHandleHeight(ref pt, ehType, this.EdgeLines);
			}
			return true;
		}
		return false;
	}

	public override void Highlight(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, bool hilite) {
		this.GetFP().Highlight(dp, ehType, ehID, hilite);
	}

	/// <summary>
	/// Raises a footprint handle onto the roof edges in camera views: pt takes the height of the
	/// nearest edge line in plan (for an edge handle, the nearest point along a line; for a point
	/// handle, the nearest line end). Assumed, as no version holds it; with no edge lines pt is left
	/// as it is.
	/// </summary>
	public static void GenerateRoofEditHandleHeight(ref PointD pt, SKT_EH_TYPE_ID ehType, List<EdgeInfo> edgeLines) {
		double bestDist		= double.MaxValue;
		double bestZ		= pt.Z;
		foreach (EdgeInfo ei in edgeLines) {
			PointD p0		= ei.Edge.P0;
			PointD p1		= ei.Edge.P1;
			PointD near;
			if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE) {
				near		= PlanDistSq(pt, p0) <= PlanDistSq(pt, p1) ? p0 : p1;
			} else {
				double t	= ei.Edge.SnapTXY(pt);
				// A SnapTXY result of double.MaxValue falls back to the segment start, and
				// clamping keeps the point on the segment; for example, t = 1.4 becomes 1.
				t			= t == double.MaxValue ? 0 : Math.Max(0, Math.Min(1, t));
				near		= new PointD(p0.X + (p1.X - p0.X) * t, p0.Y + (p1.Y - p0.Y) * t, p0.Z + (p1.Z - p0.Z) * t);
			}
			double dist		= PlanDistSq(pt, near);
			if (dist < bestDist) {
				bestDist	= dist;
				bestZ		= near.Z;
			}
		}
		pt					= pt.SetZ(bestZ);
	}

	/// <summary>
	/// Squared plan distance, enough for comparisons and cheaper than a square root.
	/// </summary>
	private static double PlanDistSq(PointD a, PointD b) {
		double dx			= a.X - b.X;
		double dy			= a.Y - b.Y;
		return dx * dx + dy * dy;
	}

	/// <summary>
	/// The extent the camera move and height handles are placed from (its top).
	/// </summary>
	public BoundingCube GetBoundingCubeForEditHandles() {
		return this.GetBoundingCube(null, true);
	}

	/// <summary>
	/// Applies a geometric transform to the roof. Orientation follows rotations and reflections,
	/// face label positions are transformed as points, and the roof is marked dirty.
	/// </summary>
	public override void Transform(Sketch.Sys.Transform transform, Base pSource) {
		base.Transform(transform, pSource);
		// With a source object, orientation and label positions are first reset from the source,
		// so the result is the source's values transformed rather than this object's current ones.
		// This indexes this roof's faces by the source's count, so both must have the same number
		// of faces.
		if (pSource != null) {
			Roof2 src			= (Roof2) pSource;
			this._orientation	= src._orientation;
			for (int i = 0; i < src._faces.Count; i++) {
				this._faces[i].labelPos	= src._faces[i].labelPos;
			}
		}

		if (transform.DoesRotate() || transform.DoesReflectX() || transform.DoesReflectY()) {
			this._orientation	= transform.Matrix.TransformVector(this._orientation);
			this._orientation	= this._orientation.Normalize();
			if (transform.DoesReflectX() || transform.DoesReflectY()) {
				// A reflection additionally negates the transformed orientation.
				this._orientation	= -this._orientation;
			}
		}

		foreach (Face face in this._faces) {
			face.labelPos		= transform.Matrix.Transform(face.labelPos);
		}
		this.SetDirty();
	}

	/// <summary>
	/// Custom roofs attached to a room report success without adding measurements; other roofs
	/// measure through their footprint.
	/// </summary>
	public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D) {
		if (!Measurable.AllowMeasurements(this.Document, this)) {
			return false;
		}
		if (this.IsNewCustomType()) {
			return true;
		}
		return this.GetFP().GetMeasurements(mmts, sets, is3D);
	}

	public bool GetMeasurementsVerticalOnly(Measurements mmts, uint sets, bool is3D) {
		if (this.IsNewCustomType()) {
			return true;
		}
		return this.GetFP().GetMeasurementsVerticalOnly(mmts, sets, is3D);
	}

	public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1) {
		return this.GetFP().GetLinearMeasurement(mmt, out pt0, out pt1);
	}

	public override bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec) {
		return this.GetFP().GetAngularMeasurement(id, out pt, out vec);
	}

	/// <summary>
	/// Places each face's label with FindLabelPosition over its shared subfaces. Faces with neither
	/// subfaces nor area keep their old position.
	/// </summary>
	private void UpdateFaceLabelPositions() {
		FindLabelPosition finder	= new FindLabelPosition();
		Polygons polys				= new Polygons();
		foreach (Face face in this._faces) {
			List<SubFace> subfaces	= face.GetSharedSubfaces();
			if (subfaces.Count != 0 || !face.GetArea().EQ0()) {
				polys.Clear();
				for (int i = 0; i < subfaces.Count; i++) {
					Polygon poly	= new Polygon(subfaces[i].poly);
					polys.Add(poly);
				}
				face.labelPos		= finder.Find(polys, 0.5);
				// For unshared gable faces the label is moved down 1000 in Y and its Z is set to
				// 0.
				if (face.GetRoof().RoofType == RoofType.Gable && face.GetSharedRoofInfo().Count == 0) {
					face.labelPos	= new PointD(face.labelPos.X, face.labelPos.Y - 1000, 0);
				}
			}
		}
	}

	/// <summary>
	/// Default tolerance 1e-06.
	/// </summary>
	public static bool IsPtInsideRoofFace(Face pFace, PointD pt) {
		return IsPtInsideRoofFace(pFace, pt, 1e-06);
	}

	/// <summary>
	/// True when pt is inside any shared subface of the face, within eps.
	/// </summary>
	public static bool IsPtInsideRoofFace(Face pFace, PointD pt, double eps) {
		List<SubFace> subfaces	= pFace.GetSharedSubfaces();
		for (int n = subfaces.Count, i = 0; i < n; i++) {
			if (subfaces[i].poly.IsPtInside(pt, false, out int _, eps)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the shared ID of the first face with a shared subface containing testPt; sharedID is
	/// default and the result false when none does.
	/// </summary>
	public bool IsPtInsideRoofFace(PointD testPt, out SktFaceID sharedID, bool is3D = false) {
		for (int n = this._faces.Count, i = 0; i < n; i++) {
			Face face		= this._faces[i];
			if (face.GetSharedSubfaces().Count != 0) {
				for (int m = face.GetSharedSubfaces().Count, j = 0; j < m; j++) {
					if (face.GetSharedSubfaces()[j].poly.IsPtInside(testPt)) {
						// In 3D mode a plan hit counts only when the point is on that subface's
						// plane within SysCore.epsilonVOVS.
						if (is3D) {
							if (Math.Abs(face.GetSharedSubfaces()[j].poly.CalcPlaneEquation().Eval(testPt)) > SysCore.epsilonVOVS) {
								continue;
							}
						}
						sharedID	= face.GetFaceSharedID();
						return true;
					}
				}
			}
		}
		sharedID			= default(SktFaceID);
		return false;
	}

	/// <summary>
	/// Merges polygons in an intermediate frame: each pair is moved by trans, tested for union or
	/// containment, and moved back by revTrans. The work list holds the caller's own polygon
	/// objects, so merged and cleared results appear in polys as well.
	/// </summary>
	public static Polygons GetUnionPolys(Polygons polys, Sketch.Sys.Transform trans, Sketch.Sys.Transform revTrans) {
		Polygons work		= new Polygons();
		foreach (Polygon poly in polys) {
			work.Add(poly);
		}

		// When a pair merges or one contains the other, one slot is cleared and the inner scan for
		// i stops; cleared slots are left out of the result.
		for (int i = 0; i < work.Count; i++) {
			Polygon poly0	= work[i];
			poly0.Transform(trans);
			for (int j = i + 1; j < work.Count; j++) {
				Polygon poly1	= work[j];
				poly1.Transform(trans);
				Polygon union	= new Polygon();
				if (poly0.UnionXY(poly1, union)) {
					union.Transform(revTrans);
					poly1.Set(union);
					poly0.Clear();
					break;
				}

				if (poly0.IsPolyInsidePoly(poly1)) {
					poly0.Transform(revTrans);
					poly1.Set(poly0);
					poly0.Clear();
					break;
				}

				if (poly1.IsPolyInsidePoly(poly0)) {
					poly1.Transform(revTrans);
					polys[i].Clear();
					break;
				}

				poly1.Transform(revTrans);
			}
			poly0.Transform(revTrans);
		}

		Polygons result		= new Polygons();
		foreach (Polygon poly in work) {
			if (poly.Count > 0) {
				result.Add(poly);
			}
		}
		return result;
	}

	/// <summary>
	/// Finds the footprint vertices with the smallest and largest projection onto the orientation,
	/// or onto its -90-degree turn when perp is set. For example, a rectangle with orientation
	/// (1,0) gives its leftmost and rightmost corners.
	/// </summary>
	public void CalcExtremeFPPts(Polygon fp, out PointD p0, out PointD p1, bool perp) {
		CalcExtremeFPPts(fp, this._orientation, out p0, out p1, perp);
	}

	public static void CalcExtremeFPPts(Polygon fp, PointD orient, out PointD p0, out PointD p1, bool perp) {
		PointD dir		= orient.NoZ();
		if (perp) {
			dir			= dir.RotateXYMinus90();
		}
		fp.GetMinMaxPoints(dir, out int minIdx, out int maxIdx);
		p0				= fp.GetPoint(minIdx);
		p1				= fp.GetPoint(maxIdx);
	}

	/// <summary>
	/// A stored -1 falls back to the parent Level's floor elevation; if the parent is not a Level,
	/// -1 itself is returned. Setting -1 restores the fallback.
	/// </summary>
	public double BaseElev {
		get {
			if (this._baseElev == -1) {
				Level level		= this.Parent as Level;
				if (level != null) {
					return level.FloorElev;
				}
			}
			return this._baseElev;
		}
		set => this._baseElev = value;
	}

	/// <summary>
	/// Deletes every RoofWall under the roof, searching recursively.
	/// </summary>
	public void ClearWalls() {
		this.RecursiveDeleteAllByExactType(TypeID.RoofWall);
	}

	/// <summary>
	/// Empties each wall's polygons and drawing data and marks it dirty; CreateRoofWalls calls this
	/// before appending freshly clipped wall sections.
	/// </summary>
	public void ClearWallPolys() {
		foreach (RoofWall wall in this.ChildrenOfType<RoofWall>()) {
			wall.Dirty			= true;
			wall.GetPolys().Clear();
			wall.GetSurface(0).ClearRenderList();
			wall.DisplayLine	= null;
		}
	}

	public void ClearFaces() {
		this._faces.Clear();
	}

	/// <summary>
	/// Looks up the wall for a footprint side and creates one with that index when none exists, so
	/// callers such as GetEdgeOffsets, AppendWallPoly and SetExtEdgeFlags add walls for every side
	/// they ask about. Name fixing and user-preference defaults are applied only when the
	/// container's top is a Document.
	/// </summary>
	public static RoofWall GetWall(Roof2 roof, int fpIndex) {
		foreach (RoofWall wall in roof.ChildrenOfType<RoofWall>()) {
			if (wall.FPIndex == fpIndex) {
				return wall;
			}
		}

		RoofWall newWall	= roof.AddChildObject<RoofWall>();
		newWall.FPIndex		= fpIndex;
		if (roof.Container.Top is Document) {
			FixWallName(roof.GetLevel(), newWall, true);
			newWall.InitializeFromUserPrefs(roof.Document, false);
		}
		return newWall;
	}

	public RoofWall GetWall(int fpIndex) {
		return GetWall(this, fpIndex);
	}

	/// <summary>
	/// Deletes a wall; with updateIndex, walls above the removed index move down by one so indexes
	/// keep matching footprint sides. For example, removing index 2 of 0..4 turns 3 and 4 into 2
	/// and 3. All remaining walls are marked dirty.
	/// </summary>
	public void RemoveWall(RoofWall pWall, bool updateIndex) {
		int removedIdx		= pWall.FPIndex;
		this.DeleteByID(pWall.ID);
		if (updateIndex) {
			foreach (RoofWall wall in this.GetWalls()) {
				int idx		= wall.FPIndex;
				if (idx > removedIdx) {
					wall.FPIndex	= idx - 1;
				}
				wall.Dirty	= true;
			}
		}
	}

	/// <summary>
	/// Opens a wall slot at fpIndex for a new footprint side. Walls at or above it move up by one,
	/// and the new wall is a clone of the highest-indexed wall below fpIndex, so it inherits that
	/// wall's settings. For example, with walls 0,1,2 and fpIndex 1, the old 1 and 2 become 2 and
	/// 3, and a clone of wall 0 takes index 1.
	/// </summary>
	public void InsertWall(int fpIndex) {
		RoofWall prevWall		= null;
		RoofWalls walls			= new RoofWalls(this.GetWalls());
		// Sorting by index makes prevWall end up as the closest wall below fpIndex.
		walls.Sort(this.SortWalls);
		foreach (RoofWall wall in walls) {
			int idx				= wall.FPIndex;
			if (idx < fpIndex) {
				prevWall		= wall;
			}
			if (idx >= fpIndex) {
				wall.FPIndex	= idx + 1;
			}
		}

		RoofWall newWall;
		// With no wall below, a fresh wall is created and gets user-preference defaults instead.
		if (prevWall != null) {
			newWall				= prevWall.CloneWithNewIDs<RoofWall>((Fixup<SktID>) null);
			newWall.MoveUnder(this);
		} else {
			newWall				= this.AddChildObject<RoofWall>();
		}

		newWall.FPIndex			= fpIndex;
		if (this.Container.Top is Document) {
			this.FixWallName(newWall, true);
			if (prevWall == null) {
				newWall.InitializeFromUserPrefs(this.Document, false);
			}
		}
	}

	/// <summary>
	/// Ascending order of footprint index.
	/// </summary>
	private int SortWalls(RoofWall wall0, RoofWall wall1) {
		if (wall0.FPIndex > wall1.FPIndex) {
			return 1;
		}
		if (wall0.FPIndex < wall1.FPIndex) {
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Collects the codes and names of the level and of every Dimensioned under it, leaving the
	/// wall out when excludeWall is set, and asks the level to make the wall's name and code unique
	/// among them.
	/// </summary>
	public static void FixWallName(Level pLev, RoofWall wall, bool excludeWall) {
		Namespace names		= new Namespace();
		// Turned off, presumably so duplicate names already present can still be added.
		names.SetValidation(false);
		Namespace codes		= new Namespace();
		codes.Add(pLev.Code);
		names.Add(pLev.Name);
		SktID wallID		= wall.ID;
		foreach (Dimensioned dim in pLev.AllRecursive<Dimensioned>()) {
			if (!(dim.ID == wallID && excludeWall)) {
				codes.Add(dim.Code);
				names.Add(dim.Name);
			}
		}
		pLev.MakeNamesUnique(names, codes, wall);
	}

	public void FixWallName(RoofWall wall, bool excludeWall) {
		FixWallName(this.GetLevel(), wall, excludeWall);
	}

	/// <summary>
	/// Creates the wall if needed; walls marked Ignore never receive polygons.
	/// </summary>
	public void AppendWallPoly(int fpIndex, Polygon poly) {
		RoofWall wall		= this.GetWall(fpIndex);
		if (!wall.Ignore) {
			wall.GetPolys().Add(poly);
		}
	}

	/// <summary>
	/// Walls with polygons combine them; walls without any show the under-structure side at their
	/// footprint index instead, when that index is within the polygon.
	/// </summary>
	public void CombineWallPolys() {
		foreach (RoofWall wall in this.GetWalls()) {
			if (wall.GetPolys().Count > 0) {
				wall.CombineWallPolys();
			} else if (this._usPoly != null && this._usPoly.Count > wall.FPIndex) {
				wall.DisplayLine	= this._usPoly.GetSide(wall.FPIndex);
			}
		}
	}

	/// <summary>
	/// Resets to 0 any wall overhang larger than half of either neighbouring footprint side. For
	/// example, with neighbours of 100 and 40, an overhang of 25 exceeds 20 and is reset to 0.
	/// </summary>
	public void ValidateOverhangOffsets() {
		Polygon fp		= this.GetFPPoly();
		for (int n = fp.Count, i = 0; i < n; i++) {
			RoofWall wall	= this.GetWall(i);
			int prev		= i == 0 ? n - 1 : i - 1;
			int next		= i == n - 1 ? 0 : i + 1;
			double prevLen	= fp.GetSideLengthXY(prev);
			double nextLen	= fp.GetSideLengthXY(next);
			if (wall.OverhangOffset > prevLen * 0.5 || wall.OverhangOffset > nextLen * 0.5) {
				wall.OverhangOffset	= 0;
			}
		}
	}

	/// <summary>
	/// Re-indexes walls after the footprint's point order was reversed. Each old vertex is located
	/// among the new control points, and the old side index maps to the new index minus one, taken
	/// circularly. For example, an old vertex found at new index 3 moves wall 0 to index 2.
	/// </summary>
	public void ReverseWalls(GeomD oldPts) {
		Fixup<int> fixup		= new Fixup<int>();
		GeomD newPts			= this.GetFP().GetControlPoints();
		for (int i = 0; i < oldPts.Count; i++) {
			PointD pt			= oldPts[i];
			int idx				= newPts.FindPoint(pt, 1e-06);
			fixup.AddFixup(i, newPts.CircIndex(idx - 1));
		}

		foreach (RoofWall wall in this.GetWalls()) {
			int idx				= wall.FPIndex;
			fixup.FixupID(ref idx);
			wall.FPIndex		= idx;
		}
	}

	/// <summary>
	/// Passes a footprint edit on to every wall: a vertex move updates by the wall's own index, a
	/// whole move by the move vector. Polygons removed by any wall are gathered into polysRemoved,
	/// which stays null when none were removed.
	/// </summary>
	public void UpdateObjects(bool vertexMoved, PointD movVec, out Polygons polysRemoved) {
		polysRemoved		= null;
		foreach (RoofWall wall in this.GetWalls()) {
			Polygons removed;
			if (vertexMoved) {
				wall.UpdateObjectsVM(wall.FPIndex);
				wall.UpdateSectorsVM((SktID) wall.FPIndex);
				wall.UpdateShapesVM((SktID) wall.FPIndex, out removed);
			} else {
				wall.UpdateObjectsWM();
				wall.UpdateSectorsWM(movVec);
				wall.UpdateShapesWM(movVec, out removed);
			}

			if (removed != null) {
				if (polysRemoved == null) {
					polysRemoved	= new Polygons();
				}
				polysRemoved.AddRange(removed);
			}
			wall.InitRawSurfaces();
		}
	}

	/// <summary>
	/// Shifts one side of the outer rectangle outward by offset. Sides 0 and 2 use the line joining
	/// the midpoints of sides 1 and 3 as the dividing line, and sides 1 and 3 use the line joining
	/// the midpoints of sides 0 and 2.
	/// </summary>
	protected void OffsetFPSide(int sideIdx, double offset) {
		Polygon fp			= this.GetFPPoly();
		Polygon outerRect	= this.CalcOuterRect(fp);
		PointD p0, p1;
		if (sideIdx == 0 || sideIdx == 2) {
			p0				= outerRect.GetSideMidPoint(1);
			p1				= outerRect.GetSideMidPoint(3);
		} else {
			p0				= outerRect.GetSideMidPoint(0);
			p1				= outerRect.GetSideMidPoint(2);
		}
		LineSeg dividingLine	= new LineSeg(p0, p1);
		this.OffsetFPSide(sideIdx, offset, dividingLine);
	}

	/// <summary>
	/// Resizes a turret by moving every footprint vertex outward from the centre by the same
	/// amount.
	/// </summary>
	public void SetTurretFP(double length, bool radiusAtVert) {
		double offset;
		Polygon fp			= this.GetFPPoly();
		PointD center		= fp.GetCenterPoint();
		PointD p0			= fp.P0;
		PointD p1			= fp.P1;
		// Here length is the distance from the centre to a side midpoint; the change is divided by
		// cos(half segment angle) to turn it into a vertex-radius change. Example: 8 segments give
		// 22.5 degrees and cos ≈ 0.924, so going from 100 to 120 moves each vertex out by about
		// 21.6.
		if (!radiusAtVert) {
			PointD mid		= PointD.GetMidPoint(p0, p1);
			double dist		= center.Distance(mid);
			offset			= length - dist;
			double segAngle	= 2 * Math.PI / this._segmCount;
			offset			/= Math.Cos(segAngle / 2);
		} else {
			// With radiusAtVert, length is the plan distance from the centre to a vertex.
			offset			= length - center.Distance2D(p0);
		}

		Roof2FP roofFP		= this.GetFP();
		roofFP.ClearControlPoints();
		for (int i = 0; i < fp.Count; i++) {
			p0				= fp[i];
			PointD vec		= PointD.ScaledVector(center, p0, offset);
			p0				+= vec;
			roofFP.InsertControlPoint(i, p0);
		}
	}

	/// <summary>
	/// Rebuilds a regular turret footprint of _segmCount sides whose width across flats is width.
	/// The control points are cleared first, so with no segments the footprint is left empty.
	/// </summary>
	public void SetTurretFPWidth(double width, bool afterSegCountChange) {
		double segAngle;
		Roof2FP roofFP		= this.GetFP();
		Polygon fp			= this.GetFPPoly();
		PointD center		= fp.GetCenterPoint();
		roofFP.ClearControlPoints();
		if (this._segmCount > 0) {
			segAngle		= 2 * Math.PI / this._segmCount;
		} else {
			return;
		}

		// Example with 4 segments and width 200: the angle is 90 degrees, the apothem 100, the
		// side length 2·100·tan 45° = 200, and the radius √(100² + 100²) ≈ 141.4.
		double apothem		= width / 2;
		double sideLen		= 2 * apothem * Math.Tan(segAngle / 2);
		double radius		= Math.Sqrt(apothem * apothem + sideLen * sideLen / 4);
		// After a segment-count change the first spoke starts along +Y and is turned by minus half
		// a segment, which puts a flat side toward +Y; otherwise it keeps the direction of the
		// current first vertex.
		PointD radiusVec	= afterSegCountChange ? new PointD(0, radius, 0) : PointD.ScaledVectorXY(center, fp.P0, radius);
		PointD pt			= center + radiusVec;
		LineSeg spoke		= new LineSeg(center, pt);
		if (afterSegCountChange) {
			spoke			= spoke.RotateXYCosSin(Math.Cos(-segAngle / 2), Math.Sin(-segAngle / 2), center);
		}

		pt					= spoke.P1;
		roofFP.InsertControlPoint(0, pt);
		double cos			= Math.Cos(segAngle);
		double sin			= Math.Sin(segAngle);
		// Each later vertex is the spoke turned one more segment angle about the centre.
		for (int i = 1; i < this._segmCount; i++) {
			spoke			= spoke.RotateXYCosSin(cos, sin, center);
			pt				= spoke.P1;
			roofFP.InsertControlPoint(i, pt);
		}
	}

	/// <summary>
	/// Replaces the footprint with the four outer-rectangle corners, including their eave Z values.
	/// </summary>
	protected void ResetToNormalFP() {
		Polygon fp			= this.GetFPPoly();
		Polygon outerRect	= this.CalcOuterRect(fp);
		Roof2FP roofFP		= this.GetFP();
		roofFP.ClearControlPoints();
		for (int n = outerRect.Count, i = 0; i < n; i++) {
			PointD pt		= outerRect[i];
			roofFP.InsertControlPoint(i, pt);
		}
	}

	/// <summary>
	/// Does nothing without a dividing line; otherwise offsets control points along the side
	/// normal.
	/// </summary>
	protected void OffsetFPSide(int sideIdx, double offset, LineSeg dividingLine) {
		if (dividingLine == null) {
			return;
		}
		PointD normal		= this.GetSideNormal(sideIdx);
		PointD vec			= normal * offset;
		this.GetFP().OffsetControlPoints(vec, offset, dividingLine, normal);
	}

	/// <summary>
	/// The outer-rectangle side vector turned 90 degrees in plan; it is not normalized here.
	/// </summary>
	private PointD GetSideNormal(int sideIdx) {
		Polygon fp			= this.GetFPPoly();
		PointD vec			= this.CalcOuterRect(fp).GetSideVector(sideIdx);
		vec					= vec.RotateXY90();
		return vec;
	}

	/// <summary>
	/// Maps a roof side to its outer-rectangle side index: A is side 0 (height A), B is side 2
	/// (height B), HipC is side 3 and HipD is side 1; any other value gives -1.
	/// </summary>
	private static int GetSideIdx(Side side) {
		switch (side) {
		case Side.A:
			return 0;
		case Side.B:
			return 2;
		case Side.HipC:
			return 3;
		case Side.HipD:
			return 1;
		default:
			return -1;
		}
	}

	public bool ThirdParty { get => this._thirdParty; set => this._thirdParty = value; }

	/// <summary>
	/// Checks for the footprint child; GetFP and GetFPPoly expect it to exist.
	/// </summary>
	public bool HasFP => this.GetFirstChildOfType<Roof2FP>() != null;

	public Roof2FP GetFP() {
		return this.GetFirstChildOfType<Roof2FP>();
	}

	public Polygon GetFPPoly() {
		return this.GetFP().GetControlPointsAsPoly();
	}

	/// <summary>
	/// Both overloads copy the stored outline, so callers cannot change it.
	/// </summary>
	public void GetUSPoly(Polygon usPoly) {
		usPoly.Set(this._usPoly);
	}

	public Polygon GetUSPoly() {
		Polygon poly		= new Polygon();
		poly.Set(this._usPoly);
		return poly;
	}

	public void ClearUSPoly() {
		this._usPoly.Clear();
	}

	/// <summary>
	/// The three status flags are set by CalcUnderStructPoly; the surface update reads USPolyUsable
	/// and USPolySelfIntersect to decide whether under-structure brushes are kept.
	/// </summary>
	public bool USPolyInsideFPPoly { get; private set; }

	public bool USPolySelfIntersect { get; private set; }

	public bool USPolyUsable { get; private set; }

	public RoofType RoofType => this._roofType;

	public PointD Orientation {
		get => this._orientation;
		set {
			this._orientation	= value;
			this.SetDirty();
		}
	}

	public double EaveOverhangCustom {
		get => this._eaveOverhangCustom;
		set {
			this._eaveOverhangCustom	= value;
			this.SetDirty();
		}
	}

	public PointD TranslateToRWF { get => this._translateToRWF; set => this._translateToRWF = value; }

	/// <summary>
	/// Sets one overhang on all rake sides (setRake) or all eave sides, as GetEdgeType classes
	/// them; walls whose index is beyond the footprint are skipped.
	/// </summary>
	public void SetOverhangForAllWalls(double overhang, bool setRake) {
		uint[] flags		= this.GetEdgeType(this.GetFPPoly());
		foreach (RoofWall wall in this.GetWalls()) {
			if (wall.FPIndex < flags.Length && setRake == SktMath.IsFlagOn(flags[wall.FPIndex], 4u)) {
				wall.OverhangOffset	= overhang;
			}
		}
		this.SetDirty();
	}

	public void SetOverhangForWall(int FPIndex, double overhang) {
		RoofWall wall		= this.GetWall(FPIndex);
		if (wall == null) {
			return;
		}
		wall.OverhangOffset	= overhang;
		this.SetDirty();
	}

	/// <summary>
	/// Returns the overhang of the first matching wall and sets isMultiple when any later matching
	/// wall differs by EQ. Returns 0 when no wall matches.
	/// </summary>
	public double GetOverhangFromWalls(bool getRake, out bool isMultiple) {
		isMultiple			= false;
		double overhang		= 0;
		uint[] flags		= this.GetEdgeType(this.GetFPPoly());
		bool found			= false;
		foreach (RoofWall wall in this.GetWalls()) {
			double offset	= wall.OverhangOffset;
			if (wall.FPIndex < flags.Length && getRake == SktMath.IsFlagOn(flags[wall.FPIndex], 4u)) {
				if (!found) {
					overhang	= offset;
					found		= true;
				} else if (!overhang.EQ(offset)) {
					isMultiple	= true;
					break;
				}
			}
		}
		return overhang;
	}

	/// <summary>
	/// Measures the overhang on one outer-rectangle side as the distance, along that side's normal,
	/// between the furthest footprint vertex and the furthest under-structure vertex. For example,
	/// footprint extreme at y=0 and under-structure at y=-30 with normal (0,-1) gives 30.
	/// </summary>
	public double GetOverhangForSide(int sideIdx) {
		Polygon fp			= this.GetFPPoly();
		Polygon usPoly		= this.GetUSPoly();
		if (fp.Count == 0) {
			return 0;
		}

		// The under-structure is computed into a local copy when none is stored. That call can
		// also delete walls that are not attached to footprint sides.
		if (usPoly.Count == 0) {
			this.CalcUnderStructPoly(usPoly);
		}

		PointD normal		= this.GetSideNormal(sideIdx);
		fp.GetMinMaxPoints(normal, out int minIdx, out int fpMaxIdx);
		usPoly.GetMinMaxPoints(normal, out minIdx, out int usMaxIdx);
		if (fpMaxIdx < 0 || usMaxIdx < 0) {
			return 0;
		}

		PointD fpPt			= fp.GetPoint(fpMaxIdx);
		PointD usPt			= usPoly.GetPoint(usMaxIdx);
		return fpPt.DistanceAlongVecXY(usPt, normal);
	}

	public double GetOverhangForSide(Side side) {
		return this.GetOverhangForSide(GetSideIdx(side));
	}

	/// <summary>
	/// Scales the eave heights and both hip base heights; the Dutch gable heights are scaled only
	/// on DutchHip roofs.
	/// </summary>
	public void ScaleRoofHeights(double zScale) {
		this._eaveHeights[0]		*= zScale;
		this._eaveHeights[1]		*= zScale;
		this._hipEndC.baseHeight	*= zScale;
		this._hipEndD.baseHeight	*= zScale;
		if (this.RoofType == RoofType.DutchHip) {
			this._hipEndC.gableHeight	*= zScale;
			this._hipEndD.gableHeight	*= zScale;
		}
	}

	/// <summary>
	/// A and B come from the eave heights and the hip ends from their base heights; None gives 0.
	/// </summary>
	public double GetEaveHeight(Side side) {
		switch (side) {
		case Side.A:
			return this._eaveHeights[0];
		case Side.B:
			return this._eaveHeights[1];
		case Side.HipC:
			return this._hipEndC.baseHeight;
		case Side.HipD:
			return this._hipEndD.baseHeight;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Returns true when the walls with roof faces disagree on eave height, leaving height at the
	/// first one's value; returns false when they agree or none exists, with height 0 in the latter
	/// case.
	/// </summary>
	public bool GetRoofWallEaveHeights(out double height) {
		height				= 0;
		bool first			= true;
		foreach (RoofWall wall in this.GetWalls()) {
			if (wall.HasRoofFace) {
				if (first) {
					height	= wall.RoofFaceEaveHeight;
					first	= false;
				} else if (height != wall.RoofFaceEaveHeight) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same rule as the eave-height check, applied to the roof-face slope.
	/// </summary>
	public bool GetRoofWallSlope(out double slope) {
		slope				= 0;
		bool first			= true;
		foreach (RoofWall wall in this.GetWalls()) {
			if (wall.HasRoofFace) {
				if (first) {
					slope	= wall.RoofFaceSlope;
					first	= false;
				} else if (slope != wall.RoofFaceSlope) {
					return true;
				}
			}
		}
		return false;
	}

	public void SetEaveHeight(Side side, double height) {
		switch (side) {
		case Side.A:
			this._eaveHeights[0]		= height;
			break;
		case Side.B:
			this._eaveHeights[1]		= height;
			break;
		case Side.HipC:
			this._hipEndC.baseHeight	= height;
			break;
		case Side.HipD:
			this._hipEndD.baseHeight	= height;
			break;
		default:
			return;
		}

		// A height of exactly 0 keeps the stored sign. For example, setting -50 stores false, and
		// a later 0 leaves it false.
		if (height != 0) {
			this._eavesAboveBelowFor0[(int) side]	= height > 0;
		}
		this.SetDirty();
	}

	/// <summary>
	/// Adds offset to the eave height of each wall that carries a roof face.
	/// </summary>
	public void SetEaveHeightNSided(double offset) {
		foreach (RoofWall wall in this.GetWalls()) {
			if (wall.HasRoofFace) {
				wall.RoofFaceEaveHeight	+= offset;
			}
		}
	}

	/// <summary>
	/// Indexed by the Side value, so only A, B, HipC and HipD fit the four-entry array.
	/// </summary>
	public bool GetEavesAboveBelowFor0(Side side) {
		return this._eavesAboveBelowFor0[(int) side];
	}

	public void SetEavesAboveBelowFor0(Side side, bool above) {
		this._eavesAboveBelowFor0[(int) side]	= above;
	}

	public double GetHipEndSlope(Side side) {
		switch (side) {
		case Side.HipC:
			return this._hipEndC.slope;
		case Side.HipD:
			return this._hipEndD.slope;
		default:
			return 0;
		}
	}

	public void SetHipEndSlope(Side side, double slope) {
		switch (side) {
		case Side.HipC:
			this._hipEndC.slope		= slope;
			break;
		case Side.HipD:
			this._hipEndD.slope		= slope;
			break;
		default:
			return;
		}
		this.SetDirty();
	}

	public double GetHipEndGableHeight(Side side) {
		switch (side) {
		case Side.HipC:
			return this._hipEndC.gableHeight;
		case Side.HipD:
			return this._hipEndD.gableHeight;
		default:
			return 0;
		}
	}

	public void SetHipEndGableHeight(Side side, double height) {
		switch (side) {
		case Side.HipC:
			this._hipEndC.gableHeight	= height;
			break;
		case Side.HipD:
			this._hipEndD.gableHeight	= height;
			break;
		default:
			return;
		}
		this.SetDirty();
	}

	/// <summary>
	/// HipEndInfo is a struct, so hipEnd receives a copy; changes to it reach the roof only through
	/// CopyHipEndInfo.
	/// </summary>
	protected void UpdateHipEndObj(Side side, ref HipEndInfo hipEnd) {
		if (side == Side.HipC) {
			hipEnd		= this._hipEndC;
			return;
		}
		if (side == Side.HipD) {
			hipEnd		= this._hipEndD;
		}
	}

	public void CopyHipEndInfo(Side side, HipEndInfo copyFrom) {
		if (side == Side.HipC) {
			this._hipEndC	= copyFrom;
			return;
		}
		if (side == Side.HipD) {
			this._hipEndD	= copyFrom;
		}
	}

	/// <summary>
	/// A live enumeration of the children; callers that delete walls collect them first and delete
	/// after the loop.
	/// </summary>
	public IEnumerable<RoofWall> GetWalls() {
		return this.ChildrenOfType<RoofWall>();
	}

	public List<SktFaceID> GetFaceUniqueIDs() {
		List<SktFaceID> ids		= new List<SktFaceID>(this._faces.Count);
		foreach (Face face in this._faces) {
			ids.Add(face.GetUniqueID());
		}
		return ids;
	}

	/// <summary>
	/// Looks first in this roof and its sub-roofs; otherwise looks through the other roofs linked
	/// to a face whose shared ID is faceID. Returns null when nothing matches.
	/// </summary>
	public Face GetFaceInThisRoofOrOther(SktFaceID faceID) {
		Face face			= this.GetFace(faceID);
		if (face == null) {
			Roof2s others	= this.GetOtherRoofsWithSharedFace(faceID);
			if (others != null) {
				foreach (Roof2 other in others) {
					foreach (Face otherFace in other._faces) {
						if (faceID == otherFace.GetUniqueID()) {
							return otherFace;
						}
					}
				}
			}
		}
		return face;
	}

	/// <summary>
	/// Searches this roof's faces, then each sub-group, treated as a Roof2, depth first.
	/// </summary>
	public Face GetFace(SktFaceID faceID) {
		foreach (Face face in this._faces) {
			if (faceID == face.GetUniqueID()) {
				return face;
			}
		}

		Groups subGroups	= new Groups();
		this.GetSubGroups(subGroups);
		for (int i = 0; i < subGroups.Count; i++) {
			Face face		= ((Roof2) subGroups[i]).GetFace(faceID);
			if (face != null) {
				return face;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search as GetFace, but by shared ID.
	/// </summary>
	public Face GetSharedFace(SktFaceID faceID) {
		foreach (Face face in this._faces) {
			if (faceID == face.GetFaceSharedID()) {
				return face;
			}
		}

		Groups subGroups	= new Groups();
		this.GetSubGroups(subGroups);
		for (int i = 0; i < subGroups.Count; i++) {
			Face face		= ((Roof2) subGroups[i]).GetSharedFace(faceID);
			if (face != null) {
				return face;
			}
		}
		return null;
	}

	/// <summary>
	/// A hit in a sub-roof returns the index within that sub-roof's face list, not this one's.
	/// </summary>
	public int GetFaceIndex(SktFaceID faceID) {
		int n				= this._faces.Count;
		for (int i = 0; i < n; i++) {
			if (faceID == this._faces[i].GetUniqueID()) {
				return i;
			}
		}

		Groups subGroups	= new Groups();
		this.GetSubGroups(subGroups);
		foreach (Group group in subGroups) {
			int idx			= ((Roof2) group).GetFaceIndex(faceID);
			if (idx != -1) {
				return idx;
			}
		}
		return -1;
	}

	/// <summary>
	/// An out-of-range index gives the default face ID.
	/// </summary>
	public SktFaceID GetFaceUniqueID(int idx) {
		if (idx < 0 || idx >= this._faces.Count) {
			return default(SktFaceID);
		}
		return this._faces[idx].GetUniqueID();
	}

	/// <summary>
	/// Marks the roof for the next surface update and drops cached drawing, so the next draw or
	/// pick rebuilds it.
	/// </summary>
	public void SetDirty() {
		this.Dirty		= true;
		this.ClearRenderList();
	}

	/// <summary>
	/// Clears the wall drawing caches along with the roof's own list.
	/// </summary>
	public override void ClearRenderList() {
		this.RenderListClear();
		foreach (RoofWall wall in this.GetWalls()) {
			wall.ClearDrawingCache();
		}
	}

	/// <summary>
	/// Returns a copy so callers cannot edit the adjacency list.
	/// </summary>
	public SktIDs GetAdjRoofIDs() {
		SktIDs ids		= new SktIDs();
		ids.CopyFrom(this._adjRoofIDs);
		return ids;
	}

	/// <summary>
	/// The live list; face objects added or removed by callers change the roof directly.
	/// </summary>
	public List<Face> GetFaces() {
		return this._faces;
	}

	/// <summary>
	/// Faces whose shared ID is their own unique ID, meaning they own their shared group. A group
	/// owned by a face of another roof is not represented here.
	/// </summary>
	public List<Face> GetUniqueFaces() {
		List<Face> faces		= new List<Face>();
		foreach (Face face in this._faces) {
			SktFaceID sharedID	= face.GetFaceSharedID();
			SktFaceID uniqueID	= face.GetUniqueID();
			if (sharedID == uniqueID) {
				faces.Add(face);
			}
		}
		return faces;
	}

	public int GetFaceCount() {
		return this._faces.Count;
	}

	/// <summary>
	/// Counts this roof's own subfaces only, not the shared ones.
	/// </summary>
	public int GetSubFaceCount() {
		int count		= 0;
		for (int i = 0; i < this._faces.Count; i++) {
			Face face	= this._faces[i];
			count		+= face.GetSubfaces().Count;
		}
		return count;
	}

	/// <summary>
	/// Adds each level sector whose ContainRoofFace equals faceID, skipping duplicates; nothing is
	/// added when the face is not in this roof.
	/// </summary>
	protected void GetAttachedSectors(SktFaceID faceID, Sectors sectors) {
		if (this.GetFace(faceID) != null) {
			foreach (Sector sector in this.GetLevel().GetSectors()) {
				if (faceID == sector.ContainRoofFace && !sectors.Contains(sector)) {
					sectors.Add(sector);
				}
			}
		}
	}

	/// <summary>
	/// End 0 is HipC and end 1 is HipD; an end is a hip when its slope is above 0, and any other
	/// end number gives false.
	/// </summary>
	public bool IsHipEnd(int end) {
		if (end != 0 && end != 1) {
			return false;
		}
		return this.GetHipEndSlope(end == 0 ? Side.HipC : Side.HipD) > 0;
	}

	public double GetHipBaseHeight(int end) {
		if (end != 0 && end != 1) {
			return 0;
		}
		return this.GetEaveHeight(end == 0 ? Side.HipC : Side.HipD);
	}

	public void SetHipBaseHeight(int end, double baseHeight) {
		if (end != 0 && end != 1) {
			return;
		}
		this.SetEaveHeight(end == 0 ? Side.HipC : Side.HipD, baseHeight);
		this.SetDirty();
	}

	/// <summary>
	/// An invalid end number gives 1 rather than 0.
	/// </summary>
	public double GetHipSlope(int end) {
		if (end != 0 && end != 1) {
			return 1;
		}
		return this.GetHipEndSlope(end == 0 ? Side.HipC : Side.HipD);
	}

	public void SetHipSlope(int end, double slope) {
		if (end != 0 && end != 1) {
			return;
		}
		// Setting a slope of 0 turns the hip end off and also empties the face list.
		if (slope == 0) {
			this._faces.Clear();
		}
		this.SetHipEndSlope(end == 0 ? Side.HipC : Side.HipD, slope);
		this.SetDirty();
	}

	/// <summary>
	/// A Dutch hip end is a hip end whose gable height is above 0.
	/// </summary>
	public bool IsDutchHipEnd(int end) {
		if (end != 0 && end != 1) {
			return false;
		}
		return this.IsHipEnd(end) && this.GetDutchHipGableHeight(end) > 0;
	}

	public double GetDutchHipGableHeight(int end) {
		if (end != 0 && end != 1) {
			return 0;
		}
		return this.GetHipEndGableHeight(end == 0 ? Side.HipC : Side.HipD);
	}

	public void SetDutchHipGableHeight(int end, double height) {
		if (end != 0 && end != 1) {
			return;
		}
		this.SetHipEndGableHeight(end == 0 ? Side.HipC : Side.HipD, height);
		this.SetDirty();
	}

	public int RidgeCount => this._ridgeCount;

	public int TurretSegmentCount => this._segmCount;

	public bool IsHalfHip => this._roofType == RoofType.HalfHip;

	public bool IsDormer { get => this._isDormer; set => this._isDormer = value; }

	public double Slope {
		get => this._slope;
		set {
			this._slope		= value;
			this.SetDirty();
		}
	}

	public double HipWidth {
		get => this._hipWidth;
		set {
			this._hipWidth	= value;
			this.SetDirty();
		}
	}

	public RoofType PrevRoofType { get; set; }

	/// <summary>
	/// True only for a Custom roof whose attached room ID is valid and resolves to an existing
	/// Room.
	/// </summary>
	public bool IsNewCustomType() {
		if (this.RoofType == RoofType.Custom && IDMethods.IsValid(this._custRoomId) && this.GetByID<Room>(this._custRoomId) != null) {
			return true;
		}
		return false;
	}

	public SktID CustomRoomAttach { get => this._custRoomId; set => this._custRoomId = value; }

	public SktFaceID GetSelectedFace() {
		return this._selectedFace;
	}

	/// <summary>
	/// Finds the face with this shared ID, then returns each linked roof whose linked face reports
	/// the same shared ID. The list is empty when the face is missing or unshared.
	/// </summary>
	public Roof2s GetOtherRoofsWithSharedFace(SktFaceID sharedFaceID) {
		Roof2s roofs		= new Roof2s();
		Face face			= this.GetSharedFace(sharedFaceID);
		if (face != null && face.IsFaceShared()) {
			SktFaceID sharedID	= face.GetFaceSharedID();
			foreach (Face.SharedFaceInfo sfi in face.GetSharedRoofInfo()) {
				Roof2 otherRoof	= this.GetByID<Roof2>(sfi._roofID);
				Face otherFace	= otherRoof.GetFace(sfi._faceID);
				if (otherFace != null && otherFace.GetFaceSharedID() == sharedID) {
					roofs.Add(otherRoof);
				}
			}
		}
		return roofs;
	}

	/// <summary>
	/// Built once from AddToTypeIDs when the class is first used.
	/// </summary>
	private static readonly TypeIDs _typeIDs = InitTypeIDs();

    #region --- Types ---
    /// <summary>
    /// One roof line: a segment, the plane of the face it belongs to, and the unique and shared IDs
    /// of the faces that meet on it. The line lists and flashing lists are made of these.
    /// </summary>
    [Serializable]
    public class EdgeInfo {
		public LineSeg					Edge;
		public PlaneEq					Eq;
		public List<SktFaceID>			FaceIds;
		public List<SktFaceID>			SharedFaceIds;
		/// <summary>
		/// Lines with this set are left out of the debug highlights.
		/// </summary>
		public bool						NotUsedForSketchVars;
		/// <summary>
		/// For ridge and valley lines, GetRidgeValleyLines stores its "should be flat" result here.
		/// </summary>
		public bool						IsTransition;
		/// <summary>
		/// Overhang of the footprint side the edge came from, taken from SubFace.overhangs.
		/// </summary>
		public double					Overhang;
		public PointD? outside;

        /// <summary>
        /// Every constructor replaces null ID lists with new empty lists, so FaceIds and
        /// SharedFaceIds are never null after construction.
        /// </summary>
        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, 0, []
                          , []
                           );
        }

        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, List<SktFaceID> faceIds) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, 0, faceIds ??[]
                          , []

                           );
        }

        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, List<SktFaceID> faceIds, List<SktFaceID> sharedFaceIds) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, 0, faceIds ??[]
                          , sharedFaceIds ??[]
                           );
        }

        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, double overhang) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, overhang, []
                          , []

                           );
        }

        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, double overhang, List<SktFaceID> faceIds) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, overhang, faceIds ??[]
                          , []

                           );
        }

        public EdgeInfo(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, double overhang, List<SktFaceID> faceIds, List<SktFaceID> sharedFaceIds) {
            this.Initialize(seg, eq, notForSketchVars, isTransition, overhang, faceIds ??[]
                          , sharedFaceIds ??[]
                           );
        }

        private void Initialize(LineSeg seg, PlaneEq eq, bool notForSketchVars, bool isTransition, double overhang, List<SktFaceID> faceIds, List<SktFaceID> sharedFaceIds) {
            this.Edge				= seg;
			this.Eq					= eq;
			this.NotUsedForSketchVars = notForSketchVars;
			this.IsTransition		= isTransition;
			this.Overhang			= overhang;
			this.FaceIds			= faceIds;
			this.SharedFaceIds		= sharedFaceIds;
		}

		/// <summary>
		/// Flat when both end Z values agree within R2EF_EPSILON; for example, Z values of 1000 and
		/// 1005 are flat.
		/// </summary>
		public bool IsFlat {
            get {
				PointD p = this.Edge.P0;
				PointD pE = this.Edge.P1;
				return p.Z.EQ( pE.Z, R2EF_EPSILON);
			}
		}
	}
	
	/// <summary>
	/// One planar face of a roof: its plane, the footprint polygons of the face, the clipped
	/// subfaces, the shared subfaces that merge in coplanar faces of other roofs, and the links to
	/// those faces.
	/// </summary>
	[Serializable]
	public class Face: IDumpableObject {
		/// <summary>
		/// Area tolerance used by ValidateIntersection when checking split areas.
		/// </summary>
		public const double INTERSECT_VALIDATE_EPS		= 23225.760000000002;

		public	PlaneEq		eq;
		/// <summary>
		/// GetFacePolygon reads the first polygon; GetFlashing skips faces without any.
		/// </summary>
		public	Polygons	FPPolys		= new ();
		public	PointD		labelPos	= PointD.Origin;

		private double 							_eaveHeight;
		private SktFaceID							_uniqueID;
		private SktID							_roofWallID;
		private long							_roofWallFPIndex;
		private bool							_onConcave;
		private Roof2								_pRoof;
		/// <summary>
		/// Own clipped pieces, rebuilt by UpdateRoofs from the clipped intersect polygons.
		/// </summary>
		private List<SubFace>					_subfaces;
		/// <summary>
		/// Own pieces after clean-up plus copies of linked faces' pieces, with overlaps split;
		/// drawing, picking and edge work read this list.
		/// </summary>
		private List<SubFace>					_sharedSubfaces;
		/// <summary>
		/// Links to coplanar faces of other roofs, kept both ways by AppendSharedInfo and pruned of
		/// dead entries while shared IDs and link sets are computed.
		/// </summary>
		private List<SharedFaceInfo>			_sharedFaceInfo		= new ();
		
		
		#region --- Types ---
		[Serializable]
		public class SharedFaceInfo {
			public SktID				_roofID;
			public SktFaceID			_faceID;

            public SharedFaceInfo(SktID id, SktFaceID face) {
				this._roofID		= id;
				this._faceID		= face;
			}
		}
		#endregion

		/// <summary>
		/// A new face has unique ID 0 and wall index -1, meaning no wall, until the roof assigns
		/// them.
		/// </summary>
		public Face(Roof2 pRoof) {
			this._pRoof			= pRoof;
			this._uniqueID		= 0;
			this._roofWallID	= 0;
			this._roofWallFPIndex = -1;
			this._onConcave		= false;
			this.FPPolys		= new ();
			this.eq				= new PlaneEq();
			this._subfaces		= new List<SubFace>();
			this._sharedSubfaces = new List<SubFace>();
		}

        /// <summary>
        /// Dumps subface points, or the plane when there are no subfaces.
        /// </summary>
        public string DumpPoints() {
            if (this._subfaces != null && this._subfaces.Count > 0) {
                int n = this._subfaces.Count;
                System.Text.StringBuilder sb = new ();
                for (int i = 0; i < n; i++) {
                    sb.Append(this._subfaces[i].DumpPoints());
				}
				return sb.ToString();
			}

			return this.eq.DumpPoints();
		}
		
		/// <summary>
		/// Sums the areas of all shared subfaces on this plane, so pieces of linked faces from
		/// other roofs count too.
		/// </summary>
		public double GetArea() {
            double area = 0;
			var ss = this.GetSharedSubfaces();
            for (int i = 0; i < ss.Count; i++) {
                area += ss[i].poly.Area( this.eq);
			}
			return area;
		}
		
		public List<SubFace> GetSubfaces() {
			return this._subfaces;
		}
		
		// same as subfaces, but also looks at shared subfaces
        public List<SubFace> GetSharedSubfaces() {
			// Filled by GenerateSharedSubfaces during a surface update; empty until then.
			return this._sharedSubfaces;
		}
		
		/// <summary>
		/// The live link list.
		/// </summary>
		public List<SharedFaceInfo> GetSharedRoofInfo() {
			return this._sharedFaceInfo;
		}
		
		public Roof2 GetRoof() {
			return this._pRoof;
		}
		
		public SktFaceID GetUniqueID() {
			return this._uniqueID;
		}
		
		public void SetUniqueID(SktFaceID id) {
			this._uniqueID		= id;
		}
		
		public SktID RoofWallID { get => this._roofWallID; set => this._roofWallID = value; }

		public long	RoofWallFPIndex { get => this._roofWallFPIndex; set => this._roofWallFPIndex = value; }

        public bool OnConcave { get => this._onConcave; set => this._onConcave = value; }

		// Split polys that are attached to shared faces into shared subfaces
        public void GenerateSharedSubfaces() {
			// Builds the shared-subface list: own pieces first (cleaned, kept when at least 3
			// points remain), then copies of pieces from all transitively linked faces, then
			// overlaps split, then shared sides flagged.
			this._sharedSubfaces.Clear();
			int	ssIdx	= this._subfaces.Count;
            for (int i = 0; i < ssIdx; i++) {
				Polygon sspoly = new Polygon(this._subfaces[i].poly);
				// Removes duplicate points and merges colinear sides at twice R2EF_EPSILON.
				sspoly.RemoveDuplicatePoints(R2EF_EPSILON * 2);
				((GeomD) sspoly).CoalesceColinearSidesXYDistanceMethod(true, R2EF_EPSILON * 2);
				if (((GeomD) sspoly).Count >= 3) {
					this._sharedSubfaces.Add( new SubFace(sspoly, this, this.GetRoof()));
				}
			}
			
			// Get Extra Shared Faces
			List<SktFaceID>	ignoreIDs		= new List<SktFaceID>();
			// Ignoring this face's own ID keeps the gathering from coming back to it through a
			// link cycle.
			ignoreIDs.Add(this.GetUniqueID());
			List<SubFace>	otherSubs		= new List<SubFace>();
			this.GatherSharedSubfaces(otherSubs, ignoreIDs);
            for (int i = 0; i < otherSubs.Count; i++) {
				SubFace ss	= otherSubs[i];
				// Copies keep the other face and roof as owners; GetEdgeLines and
				// GetRidgeValleyLines use that to skip foreign pieces.
				SubFace	ws	= new SubFace(ss);
				this._sharedSubfaces.Add(ws);
			}
			
			// Own pieces come before foreign ones, so an overlap split later gives the common area
			// to this face.
			this.RemoveOverlappingSubfaces();
			this.SetSharedEdgeFlags(this._sharedSubfaces);
		}

		/// <summary>
		/// Depth-first walk over the link graph collecting each linked face's cleaned subfaces;
		/// ignoreIDs holds the face unique IDs already visited, which stops cycles and repeats.
		/// </summary>
		public void GatherSharedSubfaces(List<SubFace> subfaces, ICollection<SktFaceID> ignoreIDs) {
			Roof2 roof = this.GetRoof();
			int info	= this._sharedFaceInfo.Count;

            for (int i = 0; i < info; i++) {
				SharedFaceInfo sfi				= this._sharedFaceInfo[i];
				if (!ignoreIDs.Contains(sfi._faceID)) {
					Roof2 otherRoof				= roof.GetByID<Roof2>(sfi._roofID);
					Roof2.Face	otherFace		= otherRoof.GetFace(sfi._faceID);
					if (otherFace != null) {
						int ssIdx				= otherFace.GetSubfaces().Count;
                        for (int k = 0; k < ssIdx; k++) {
							Polygon otherPoly	= new Polygon(otherFace.GetSubfaces()[k].poly);
							otherPoly.RemoveDuplicatePoints(R2EF_EPSILON);
							// Tails shorter than RIDGE_VALLEY_POINT_EPS are trimmed; the threshold
							// is passed as a square.
							otherPoly.TrimTails( RIDGE_VALLEY_POINT_EPS * RIDGE_VALLEY_POINT_EPS, true);
							if (otherPoly.Count >= 3) {
								subfaces.Add( new SubFace(otherPoly, otherFace, otherRoof));
							}
						}
						
						ignoreIDs.Add(otherFace.GetUniqueID());
						otherFace.GatherSharedSubfaces(subfaces, ignoreIDs);
					}
				}
			}
		}

        public SktFaceID GetFaceSharedID() {
			SktFaceID uniqueID		= this.GetUniqueID();
			List<SktFaceID> ignoreIDs				= new List<SktFaceID>();
			ignoreIDs.Add(uniqueID);
			// Walks every face reachable through links and keeps the lowest unique ID, so all
			// faces in a group agree. For example, linked faces 5, 3 and 8 all report 3. The walk
			// runs on each call and prunes dead links as it goes.
			this.GetSharedID(ignoreIDs, ref uniqueID);
			
			return uniqueID;
		}
		
		// the shared id is the lowest unique id of all connected faces
		protected void GetSharedID(ICollection<SktFaceID> ignoreIDs, ref SktFaceID uniqueID) {
			// Dead links (a null entry, a missing roof or a missing face) are removed in place; i
			// is stepped back so the entry moved into slot i is still checked.
			Roof2 roof			= this.GetRoof();
            for (int i = 0; i < this._sharedFaceInfo.Count; i++) {
				SharedFaceInfo sfi				= this._sharedFaceInfo[i];

				if (sfi == null) {
					this._sharedFaceInfo.RemoveAt(i);
					i--;
				} else if (!ignoreIDs.Contains(sfi._faceID)) {
					Roof2 otherRoof				= roof.GetByID<Roof2>(sfi._roofID);
					if (otherRoof == null) {
						this._sharedFaceInfo.RemoveAt(i);
						i--;
					} else {
						Roof2.Face otherFace		= otherRoof.GetFace(sfi._faceID);
						if (otherFace == null) {
							this._sharedFaceInfo.RemoveAt(i);
							i--;
						} else {
							// Keeps the smallest unique ID seen, then continues from the linked
							// face.
							if (otherFace.GetUniqueID() < uniqueID) {
								uniqueID				= otherFace.GetUniqueID();
							}
							
							ignoreIDs.Add(otherFace.GetUniqueID());
							otherFace.GetSharedID(ignoreIDs, ref uniqueID);
						}
					}
				}
			}
		}

        /// <summary>
        /// Adds a link to (roofID, faceID) plus every link reachable from this face, and gives each
        /// linked face a back link to this face. Duplicates are skipped by comparing both IDs.
        /// </summary>
        public void AppendSharedInfo(SktID roofID, SktFaceID faceID) {
			Roof2 roof			= this.GetRoof();

			List<SharedFaceInfo> info		= new List<SharedFaceInfo>();
			info.Add( new SharedFaceInfo(roofID, faceID));
			List<SktFaceID> ignoreIDs				= new List<SktFaceID>();
			ignoreIDs.Add(this.GetUniqueID());
			// Gathers the links already reachable from this face into info, so this face links
			// directly to the whole group.
			this.GetSharedFaceInfo(info, ignoreIDs);
			
			// Put into shared widget lists
			int n		= info.Count;
            for (int i = 0; i < n; i++) {
				SharedFaceInfo sfi	= info[i];
				int idx2			= FindInfos(this._sharedFaceInfo, sfi);
				if (idx2 == -1) {
					this._sharedFaceInfo.Add( new SharedFaceInfo(sfi._roofID, sfi._faceID));
				}
				
				
				// A linked roof that cannot be found ends the whole method, so remaining entries
				// get no back link.
				Roof2 otherRoof	= roof.GetByID<Roof2>(sfi._roofID);
				if (otherRoof == null) {
					return;
				}
				Roof2.Face	otherFace	= otherRoof.GetFace(sfi._faceID);
				if (otherFace != null) {
					otherFace.ShallowAppendSharedInfo(roof.ID, this.GetUniqueID());
				}
			}
		}

        /// <summary>
        /// Adds one link without following the graph, so the back links do not recurse.
        /// </summary>
        private void ShallowAppendSharedInfo(SktID roofID, SktFaceID faceID) {
			SharedFaceInfo sfi			= new SharedFaceInfo(roofID, faceID);
			int idx2					= FindInfos(this._sharedFaceInfo, sfi);
			if (idx2 == -1) {
				this._sharedFaceInfo.Add( new SharedFaceInfo(roofID, faceID));
			}
		}

        
		/// <summary>
		/// Collects every link reachable from this face into info without duplicates, pruning dead
		/// links the same way GetSharedID does.
		/// </summary>
		private void GetSharedFaceInfo( List<SharedFaceInfo> info, ICollection<SktFaceID> ignoreIDs) {
			Roof2 roof			= this.GetRoof();
            
            for (int i = 0; i < this._sharedFaceInfo.Count; i++) {
				SharedFaceInfo sfi				= this._sharedFaceInfo[i];
				if (!ignoreIDs.Contains(sfi._faceID)) {
					Roof2 otherRoof				= roof.GetByID<Roof2>(sfi._roofID);
					if (otherRoof == null) {
						this._sharedFaceInfo.RemoveAt(i);
						i--;
					} else {
						Roof2.Face otherFace		= otherRoof.GetFace(sfi._faceID);
						if (otherFace == null) {
							this._sharedFaceInfo.RemoveAt(i);
							i--;
						} else {
							int idx2					= FindInfos(info, sfi);
							if (idx2 == -1) {
								info.Add( new SharedFaceInfo(sfi._roofID, sfi._faceID));
							}
							
							ignoreIDs.Add(otherFace.GetUniqueID());
							otherFace.GetSharedFaceInfo(info, ignoreIDs);
						}
					}
				}
			}
		}

        /// <summary>
        /// Marks each side of a subface that lies on a side of a subface from a different face.
        /// Both sides get their sharedFlags bit. With exactly one subface it returns without
        /// creating flags, and readers treat null flags as not shared.
        /// </summary>
        public void SetSharedEdgeFlags(List<SubFace> subfaces) {

            int n = subfaces.Count;
            if (n == 1) return;

            // Cache the side vectors, they are slow to generate
			Dictionary<SubFace, List<PointD>> cache = new (subfaces.Count);
			// Each call gives every subface a new, all-false flag array, so flags from an earlier
			// call are discarded.
			subfaces.ForEach(pSub => {
				int count = pSub.poly.Count;
                pSub.sharedFlags	= new BitArray( count);
                List<PointD> vecs = new (count);

                for (int j = 0; j < count; j++) {
                    PointD p1 = pSub.poly.GetSideVectorXY(j);
                    vecs.Add(p1);
                }
                
                cache.Add(pSub, vecs);
            });
            
            // Each subface is compared only with the subfaces after it in the list, so each pair
            // is tested once.
            foreach (SubFace ssF   in subfaces) {
	            int j = 0;
	            int firstK = subfaces.IndexOf(ssF) + 1;
	            foreach (PointD p0   in cache[ssF]) {
                    // A side already matched is skipped, so each side pairs with at most one other
                    // side.
                    if (!ssF.sharedFlags[j]) {
						
						LineSeg lf				= ssF.poly.GetSide(j);
						
                        for (int k = firstK; k < n; k++) {
							
							SubFace ssS	= subfaces[k];
							
                            if (ssS == ssF) {
                                continue;
                            }

                            // Pieces of the same face never mark each other.
                            if (ssF.pFace == ssS.pFace) {
                                continue;
                            }

                            bool	bb				= false; // bb = break both loops
                            int		k2				= 0;
							
                            foreach (PointD p1   in cache[ssS]) {
                                PointD cross	= p1.RotateXY90();
                                // A zero dot product with the 90-degree turn means the two side
                                // directions are parallel in plan; only then is the overlap
                                // tested, within twice R2EF_EPSILON.
                                if (p0.DotProduct( cross).EQ0()) {
                                    LineSeg ls		= ssS.poly.GetSide(k2);
                                    if (lf.IsSegOnSegXY( ls, R2EF_EPSILON * 2)) {
                                        ssF.sharedFlags[j]	= true;
                                        ssS.sharedFlags[k2]	= true;
                                        bb					= true;
                                        break;
                                    }
                                }
                                
                                k2++;
                            }

                            if (bb) {
                                break;
                            }
                        }
                        
                    }
                    j++;
                }
			}
		}
		
		/// <summary>
		/// Makes the shared subfaces non-overlapping in plan. Where one piece contains another, one
		/// is dropped; where two overlap partly and the split passes the area check, both are
		/// replaced by their differences and their common part, and the scan restarts.
		/// </summary>
		private void RemoveOverlappingSubfaces() {
			int breaker		= 0;
			for (int i = 0; i < this._sharedSubfaces.Count - 1; i++) {
				breaker++;
				// Restarts can repeat, so the outer loop stops after 20 times the current list
				// length in iterations.
				if (breaker > this._sharedSubfaces.Count * 20) {
					break;
				}
				
				SubFace	pSub0	= this._sharedSubfaces[i];
				for (int j = i + 1; j < this._sharedSubfaces.Count; j++) {
					SubFace pSub1	= this._sharedSubfaces[j];
					// Only pairs whose plan bounds overlap within 0.001 are split.
					if (pSub0 != pSub1 && pSub0.poly.OverlapsBoundsXY(pSub1.poly, false, 0.001)) {
						// do intersection
						Polygons	aMinB			= new Polygons();
						Polygons	aAndB			= new Polygons();
						Polygons	bMinA			= new Polygons();
						Polygon other			= new Polygon(pSub1.poly);
						
						PolygonIntersect.PolyIntFlag result;
						if (!pSub0.poly.IntersectXY(other, aMinB, aAndB, bMinA, out result, 0.001)) {
							// When no split is produced and pSub0's polygon reports other inside
							// it, pSub1 is dropped and j steps back; in the reverse case pSub0 is
							// dropped and the inner loop ends.
							if (pSub0.poly.IsPolyInsidePoly(other)) {
								this._sharedSubfaces.Remove(pSub1);
								j--;
							} else 	if (other.IsPolyInsidePoly(pSub0.poly)) {
								this._sharedSubfaces.Remove(pSub0);
								i--;
								break;
							} else {
								continue;
							}
						} else {
							// validate intersection
							if (this.ValidateIntersection( pSub0.poly, pSub1.poly, aMinB, aAndB, bMinA)) {
								// A − B pieces and the A ∩ B pieces stay with pSub0's face, and B
								// − A pieces go to pSub1's face; pieces under 3 points after
								// cleaning are dropped.
								this._sharedSubfaces.Remove(pSub1);
								this._sharedSubfaces.Remove(pSub0);
								for (int k = 0; k < aMinB.Count; k++) {
									Polygon aMinBSplit	= new Polygon(aMinB[k]);
									aMinBSplit.RemoveDuplicatePoints(R2EF_EPSILON);
									aMinBSplit.TrimTails(RIDGE_VALLEY_POINT_EPS * RIDGE_VALLEY_POINT_EPS, true);
									
									if (aMinBSplit.Count >= 3) {
										this._sharedSubfaces.Add( new SubFace(aMinBSplit, pSub0.pFace, pSub0._pRoof));
									}
								}
								
								for (int k = 0; k < aAndB.Count; k++) {
									Polygon aAndBSplit	= new Polygon(aAndB[k]);
									aAndBSplit.RemoveDuplicatePoints(R2EF_EPSILON);
									aAndBSplit.TrimTails(RIDGE_VALLEY_POINT_EPS * RIDGE_VALLEY_POINT_EPS, true);
									
									if (aAndBSplit.Count >= 3) {
										this._sharedSubfaces.Add( new SubFace(aAndBSplit, pSub0.pFace, pSub0._pRoof));
									}
								}
								
								for (int k = 0; k < bMinA.Count; k++) {
									Polygon bMinASplit	= new Polygon(bMinA[k]);
									bMinASplit.RemoveDuplicatePoints(R2EF_EPSILON);
									bMinASplit.TrimTails(RIDGE_VALLEY_POINT_EPS * RIDGE_VALLEY_POINT_EPS, true);
									
									if (bMinASplit.Count >= 3) {
										this._sharedSubfaces.Add( new SubFace(bMinASplit, pSub1.pFace, pSub1._pRoof));
									}
								}
								
								// Setting i to -1 makes the outer loop start again at 0 over the
								// changed list.
								i			= -1;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Accepts a split only when A − B plus A ∩ B matches A's area, and A ∩ B plus B − A
		/// matches B's, each within INTERSECT_VALIDATE_EPS.
		/// </summary>
		private bool ValidateIntersection(Polygon A, Polygon B, Polygons AminB, Polygons AandB, Polygons BminA) {
			
			double areaA		= A.AreaXY();
			double areaB		= B.AreaXY();
			
			double intAreas		= 0;
			double intAreas2	= 0;
			
			// sum the areas of the split pieces of each poly
            foreach ( Polygon p in AminB) {
                intAreas += p.AreaXY();
            }

			foreach ( Polygon p in AandB   ) {
                intAreas  += p.AreaXY();
                intAreas2 += p.AreaXY();
            }

            foreach ( Polygon p in BminA ) {
                intAreas2 += p.AreaXY();
            }

            return areaA.EQ(intAreas, INTERSECT_VALIDATE_EPS) && areaB.EQ(intAreas2, INTERSECT_VALIDATE_EPS);
        }

        /// <summary>
        /// Index of the first link with the same roof and face IDs, or -1.
        /// </summary>
        private static int FindInfos(List<SharedFaceInfo> sfis, SharedFaceInfo p0) {
			int n	= sfis.Count;
            for (int i = 0; i < n; i++) {
				SharedFaceInfo	p1	= sfis[i];
				if (CompareInfos(p1, p0)) {
					return i;
				}
			}
			
			return -1;
		}

        private static bool CompareInfos(SharedFaceInfo p0, SharedFaceInfo p1) {
			return p0._roofID == p1._roofID && p0._faceID == p1._faceID;
		}
		
		/// <summary>
		/// Counts stored links, which may include dead ones until the next pruning walk.
		/// </summary>
		public bool IsFaceShared() {
			return this._sharedFaceInfo.Count != 0;
		}

        /// <summary>
        /// Remaps the wall ID and each link's roof ID; face IDs in links are kept.
        /// </summary>
        public void FixupIDs(Fixup< SktID> fixup) {
			fixup.FixupID( ref this._roofWallID);
			int n		= this._sharedFaceInfo.Count;
            for (int i = 0; i < n; i++) {
				SharedFaceInfo	info		= this._sharedFaceInfo[i];
				fixup.FixupID( ref info._roofID);
			}
		}

		/// <summary>
		/// Replaces this face's IDs, plane, label position, polygons, subfaces and links with
		/// copies from pFace. The wall footprint index, concave flag and eave height keep this
		/// face's own values.
		/// </summary>
		public void CopyFrom(Face pFace) {
			this.FPPolys.Clear();
			this._subfaces.Clear();
			this._sharedSubfaces.Clear();
			this._sharedFaceInfo.Clear();
			
			this._uniqueID			= pFace._uniqueID;
			this._roofWallID		= pFace._roofWallID;
			this.eq					= pFace.eq;
			this.labelPos			= pFace.labelPos;
			
			int n			= pFace.FPPolys.Count;
			for (int i = 0; i < n; i++) {
				this.FPPolys.Add(new Polygon(pFace.FPPolys[i]));
			}
			
			n				= pFace._subfaces.Count;
			for (int i = 0; i < n; i++) {
				// SubFace copies take over their source's owner references and flag arrays.
				this._subfaces.Add(new SubFace(pFace._subfaces[i]));
			}
			
			n				= pFace._sharedSubfaces.Count;
			for (int i = 0; i < n; i++) {
				this._sharedSubfaces.Add(new SubFace(pFace._sharedSubfaces[i]));
			}
			
			n				= pFace._sharedFaceInfo.Count;
			for (int i = 0; i < n; i++) {
				this._sharedFaceInfo.Add( new SharedFaceInfo(pFace._sharedFaceInfo[i]._roofID, pFace._sharedFaceInfo[i]._faceID));
			}
		}

        /// <summary>
        /// Holds an eave height for the face; it is only stored here.
        /// </summary>
        public double EaveHeight { get => this._eaveHeight; set => this._eaveHeight = value; }
    }
	
	[Serializable]
	public class SubFace: IDumpableObject {
		// The crossing flags FrameRoof sets on an IntersectPoint (ptFlags); named by Sketch.Busi, their
		// values are assigned here, the tree holds them nowhere.
		public static class INTERSECT_FLAGS {
			public const uint RIDGE_BIT = 0x1;
			public const uint VALLEY_OR_HIPRIDGE_BIT = 0x2;
		}
		/// <summary>
		/// Vertical projection onto the owning face's plane is applied in the main constructor.
		/// </summary>
		public	Polygon			poly;
		/// <summary>
		/// One bit per side, set by SetExtEdgeFlags when the side lies on the owning roof's
		/// footprint perimeter.
		/// </summary>
		public	BitArray		extFlags;
		/// <summary>
		/// One bit per side, set by SetSharedEdgeFlags when the side lies on a side of another
		/// face's piece.
		/// </summary>
		public	BitArray		sharedFlags;
		public	Roof2.Face		pFace;
		public	Roof2			_pRoof;
		/// <summary>
		/// Per-side overhang of the matching footprint side; only perimeter sides get values.
		/// </summary>
		public	double[]		overhangs;
		
		public SubFace() {
			this.poly				= new Polygon();
		}

        public SubFace(Polygon Poly, Face face, Roof2 pRoof) {
			this.pFace				= face;
			this._pRoof				= pRoof;
			this.poly				= new Polygon();
			this.poly.Set(Poly);
			// The Z of every point is moved onto the face plane, so the piece lies in that plane.
			this.poly.ProjectZToPlane(face.eq);
		}
		
		/// <summary>
		/// The copy shares the flag arrays and owners with the source; overhangs are not copied.
		/// </summary>
		public SubFace(SubFace subface) {
			this.extFlags			= subface.extFlags;
			this.sharedFlags		= subface.sharedFlags;
			this.pFace				= subface.pFace;
			this._pRoof				= subface._pRoof;
			this.poly				= new Polygon();
			this.poly.Set(subface.poly);
		}

        public string DumpPoints() {
			return "";
        }
    }
	
	/// <summary>
	/// A value type: assigning a HipEndInfo copies it.
	/// </summary>
	[Serializable]
	public struct HipEndInfo {
		public double					slope; // base slope.
		public double					baseHeight;
		public double					gableHeight; // DUTCH Gable Height
	}
	
	/// <summary>
	/// The order matters: (int)Side indexes the four-entry above-zero array, which has no slot for
	/// None.
	/// </summary>
	public enum Side {
		A,
		B,
		HipC,
		HipD,
		None
	}
	
	public partial class UPDATE_SURFACES {
		
		public const bool USE_OLD_COPLANAR = false;

		/// <summary>
		/// Results of FlashingClassifyPoint: the point's signed distance to the plane is negative,
		/// positive or zero within tolerance.
		/// </summary>
		private const uint FLASH_LEFT		= 1001;
		private const uint FLASH_RIGHT		= 1002;
		private const uint FLASH_ON			= 1003;

		/// <summary>
		/// A room's clipping brush with its plan and XZ bounds, gathered when a full update runs.
		/// </summary>
		private class CLIP_ROOM {
			public	BRUSH			pBrush;
			public	Rect			xyBounds			= new Rect(0, 0, 0, 0);
			public	Rect			xzBounds			= new Rect(0, 0, 0, 0);
		}
		
		/// <summary>
		/// Working state of one roof during an update: the face geometry and the brushes
		/// CreateGeometry builds for clipping faces, under-structure, edges, walls, eaves and a
		/// Dutch gable, plus plan and XZ bounds used for adjacency.
		/// </summary>
		private class CLIP_ROOF {
			public	Roof2							pRoof;

			public	BRUSH							pDutchGableBrush;
			public	INTERSECT_POLYGONS				faceGeometry		= new ();
			public	List<BRUSH>						pUnderStructureBrush= new ();
			public	INTERSECT_POLYGONS				understructureGeometry = new();
			public	List<BRUSH>						pEdgeBrush			= new (); // can end up with more then one in a valley situation
			public	INTERSECT_POLYGONS				edgeGeometry		= new ();
			
			public	INTERSECT_POLYGONS				wallGeometry		= new ();
			public	INTERSECT_POLYGONS				dutchGableGeometry	= new ();
			public	List<BRUSH>						eaveBrushes			= new ();
			
			public	Rect							xyBounds			= new Rect(0, 0, 0, 0);
			public	Rect							xzBounds			= new Rect(0, 0, 0, 0);
		}
		
		/// <summary>
		/// The surface line and wall polygons of a wall of another roof, used to find flashing
		/// where this roof meets that wall.
		/// </summary>
		private class WallLine {
			public LineSeg						SurfaceLine;
			public Polygons WallPolys	= new ();
			
			public WallLine(Polygons polys, LineSeg line) {
				this.WallPolys.AddRange(polys);
				this.SurfaceLine			= line;
			}
		}
		
		/// <summary>
		/// Passed to GenerateFaces for every dirty roof.
		/// </summary>
		private bool _roundSlopeLengths				= false;
		
		/// <summary>
		/// Lowest absolute eave height and lowest absolute roof bottom over all collected roofs;
		/// wall brushes reach down to them when a roof auto-extends walls.
		/// </summary>
		private double _minEaveHeight				= 0;
		private double _minHeight					= 0;
		
		private List<CLIP_ROOM>			_rooms		= new ();
		
		private List<CLIP_ROOF>			_roofs		= new ();
		private CSG						clipper;
		
		/// <summary>
		/// A point on a plane-intersection line with its parameter t along the line, so points can
		/// be sorted along it.
		/// </summary>
		private class RoofIntersectPoint {
			public PointD	pt;
			public	double	t;
		}
		
		/// <summary>
		/// One updater serves one update call; its lists are cleared at the start of Update.
		/// </summary>
		public UPDATE_SURFACES(bool roundSlopeLengths) {
			this._roundSlopeLengths		= roundSlopeLengths;
			this.clipper				= new CSG();
		}

        public void Update(Level parent, IEnumerable< StdRoof2> roofs, bool updateFraming, bool generateItems, bool forceUpdate) {
            // Clearing both lists keeps state from a previous call out of this run.
            this._rooms.Clear();
            this._roofs.Clear();
			
			// Get Roofs
			int n	= this.GetClipRoofs(parent, roofs, forceUpdate, out bool atLeastOneDirty);

            // If no roofs are dirty, nothing needs to be done here
            if (n != 0 && (atLeastOneDirty || forceUpdate)) {
				// Get Rooms
				this.GetClipRooms(parent);
			
				// update adjlists based on changes
				this.UpdateAdjacentLists();
				
				// UpdateRoofs clears the Dirty flag of every collected roof at its end; the steps
				// after it work on the new geometry.
				this.UpdateRoofs(parent);
				this.UpdateSectors(parent);
                this.UpdateShapes(parent, out Polygons _);
				this.UpdateRefLines();
				
				// Framing runs only after all surfaces, sectors and shapes are done, because the
				// framers read them.
				if (updateFraming) {
					this.UpdateRoofStickFraming(parent, generateItems);
					this.UpdateRoofTrussFraming(parent, generateItems);
				}
			}

            // With no roofs at all on the level, existing roof framing items of both kinds are
            // deleted.
            if (n == 0 && updateFraming) {
				Level lev = parent.GetLevel();
				if (lev.WallFramer != null) {
					lev.WallFramer.DeleteFramingItems(lev, AlgorithmType.RoofTrussFraming);
				}
				
				if (lev.WallFramer != null) {
					lev.WallFramer.DeleteFramingItems(lev, AlgorithmType.RoofStickFraming);
				}
			}
		}

        /// <summary>
        /// Regenerates the given roofs' surfaces without rooms, adjacency rebuild, sectors or
        /// framing, and returns their face, edge, under-structure and wall geometry with each
        /// polygon's id set to its roof ID.
        /// </summary>
        public void UpdateRoofSurfacesOnlyNSided(
			Level parent
		  , StdRoof2s roofs
		  , out INTERSECT_POLYGONS facePolys
		  , out INTERSECT_POLYGONS edgePolys
		  , out INTERSECT_POLYGONS understructurePolys
		  , out INTERSECT_POLYGONS wallGeometry
		  ) {

			facePolys				= new INTERSECT_POLYGONS();
			edgePolys				= new INTERSECT_POLYGONS();
			understructurePolys		= new INTERSECT_POLYGONS();
			wallGeometry			= new INTERSECT_POLYGONS();
			
			// Only roofs are cleared here; adjacency lists are left as they were, so clipping uses
			// the neighbours from the last full update.
			this._roofs.Clear();

			// Forcing the update marks every collected roof dirty, so all of them are rebuilt.
			int n = this.GetClipRoofs( parent, roofs, true, out _);
			if (n == 0 ) {
				return;
			}
			
			this.UpdateRoofs(parent);
			
			// The id field previously held a face ID or side index; it is replaced by the owning
			// roof's ID for the caller.
			foreach (CLIP_ROOF clipRoof in _roofs  ) {
				// push roof id to be used later
				foreach (INTERSECT_POLYGON ip in clipRoof.edgeGeometry) {
					ip.id = (long) clipRoof.pRoof.ID;
				}
				foreach (INTERSECT_POLYGON ip in clipRoof.faceGeometry) {
					ip.id = (long) clipRoof.pRoof.ID;
				}
				foreach (INTERSECT_POLYGON ip in clipRoof.understructureGeometry) {
					ip.id = (long) clipRoof.pRoof.ID;
				}
				foreach (INTERSECT_POLYGON ip in clipRoof.wallGeometry) {
					ip.id = (long) clipRoof.pRoof.ID;
				}
				
				facePolys.AddRange(clipRoof.faceGeometry);
				edgePolys.AddRange(clipRoof.edgeGeometry);
				understructurePolys.AddRange(clipRoof.understructureGeometry);
				wallGeometry.AddRange(clipRoof.wallGeometry);
			}
		}

		/// <summary>
		/// Rebuilds the wall polygons of each dirty roof from its clipped wall sections, whose ids
		/// are footprint side indexes (see the face loop that fills wallGeometry). Assumed, as no
		/// version holds it: it joins ClearWallPolys, AppendWallPoly and CombineWallPolys, which
		/// nothing else calls; sections with no footprint side are skipped.
		/// </summary>
		private void CreateRoofWalls() {
			foreach (CLIP_ROOF cRoof in this._roofs) {
				Roof2 roof				= cRoof.pRoof;
				if (!roof.Dirty) {
					continue;
				}
				int sides				= roof.GetFPPoly().Count;
				roof.ClearWallPolys();
				foreach (INTERSECT_POLYGON ip in cRoof.wallGeometry) {
					if (ip.wallSection && ip.id >= 0 && ip.id < sides) {
						roof.AppendWallPoly((int) ip.id, new Polygon(ip.poly));
					}
				}
				roof.CombineWallPolys();
			}
		}

        // We add any attached wall or overhang roofs to this list
        public void UpdateAdjacentLists() {

            // Restore every roof's adjacency list, including roofs that are not dirty
            var origAdjRoofLists	= new Dictionary<SktID, SktIDs>();
            // The old lists are saved before clearing so neighbours lost in this update can be
            // found later; the first entry per roof ID is kept.
            for (int i = 0; i < this._roofs.Count; i++) {
				SktIDs adjRoofIDs		= new SktIDs();
				adjRoofIDs.AddRange( this._roofs[i].pRoof._adjRoofIDs);
				SktID id			= this._roofs[i].pRoof.ID;
                if (!origAdjRoofLists.ContainsKey(id)) {
	                origAdjRoofLists.Add(id, adjRoofIDs);                   
				}
                // After clearing, a roof's own ID is no longer in its list; only neighbours are
                // added back below.
                this._roofs[i].pRoof._adjRoofIDs.Clear();
			}

            // Pairs of roofs that are not third party and whose plan bounds overlap within
            // RIDGE_VALLEY_POINT_EPS become mutual neighbours. Third-party roofs end with empty
            // lists.
            for (int i = 0; i < this._roofs.Count; i++) {
				CLIP_ROOF cRoof0		= this._roofs[i];
				if (cRoof0.pRoof.ThirdParty) {
					continue;
				}
				
				for (int j = i + 1; j < this._roofs.Count; j++) {
					CLIP_ROOF cRoof1		= this._roofs[j];
					if (cRoof1.pRoof.ThirdParty) {
						continue;
					}
					if (cRoof0.xyBounds.Overlap(cRoof1.xyBounds, RIDGE_VALLEY_POINT_EPS)) {
						cRoof0.pRoof._adjRoofIDs.AppendUnique( cRoof1.pRoof.ID);
						cRoof1.pRoof._adjRoofIDs.AppendUnique( cRoof0.pRoof.ID);
					}
				}
			}

			// Set dirty every roof that abuts a dirty roof
            for (int i = 0; i < this._roofs.Count; i++) {
				Roof2 roof			= this._roofs[i].pRoof;
				if (roof.Dirty) {
					for (int j = 0; j < roof._adjRoofIDs.Count; j++) {
						CLIP_ROOF cRoof		= this.GetClipRoof( roof._adjRoofIDs[j]);
						if (cRoof != null) {
							cRoof.pRoof.SetDirty();
						}
					}
					
					// Set previous adjacent roof dirty as well
					SktIDs			origAdjRoofs			= origAdjRoofLists[roof.ID];
					// Neighbours that dropped out of the list are made dirty too, so their
					// clipping is redone without this roof.
					for (int j = 0; j < origAdjRoofs.Count; j++) {
						if (!roof._adjRoofIDs.Contains(origAdjRoofs[j])) {
							CLIP_ROOF cRoof	= this.GetClipRoof( origAdjRoofs[j]);
							if (cRoof != null) {
								cRoof.pRoof.SetDirty();
							}
						}
					}
					
					
					// Set any roofs in the shared faces to Dirty
                    foreach (Face face in roof.GetFaces()) {
                        // Roofs holding coplanar faces linked to this roof are made dirty as well,
                        // since their shared subfaces include this roof's pieces.
                        List<Face.SharedFaceInfo> sfi = face.GetSharedRoofInfo();
                        for (int l = sfi.Count, k = 0; k < l; k++) {
							Face.SharedFaceInfo	info		= sfi[k];
							CLIP_ROOF cRoof		= this.GetClipRoof( info._roofID);
							
							if (cRoof != null) {
								cRoof.pRoof.SetDirty();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Linear search; returns null for roofs that are not part of this update.
		/// </summary>
		private CLIP_ROOF GetClipRoof(SktID id) {
			foreach (CLIP_ROOF clipRoof in this._roofs) {
				if (clipRoof.pRoof.ID == id) {
					return clipRoof;
				}
			}
			return null;
		}

        // To avoid seams showing, the faces are intersected with each other
        // so there are no overlaps and render lists split point lists cleanly.
        private void UpdateRoofs(Base parent) {
			// For avoiding redundant brush geometry generation
            var clipSets = new List<(SktID, SktID)>();
            // Brush geometry is built at most once per roof in an update, even when a roof is both
            // rebuilt and used as a clipper.
            var newBrushes = new HashSet<SktID>();
            // Pool of this roof's face pieces. Each neighbour clips the pieces it overlaps and
            // returns them, so later neighbours clip the already-clipped pieces.
            var intSect = new INTERSECT_POLYGONS();

            // Generate brushes
            foreach (var record in _roofs) {
                Roof2 roof = record.pRoof;
                // Roofs that are not dirty are not rebuilt, though they can still clip dirty
                // neighbours.
                if (!roof.Dirty) continue;

                var origID = roof.ID;
                // The cached drawing and all four line lists are dropped, because every one of
                // them is derived from the subfaces rebuilt below.
                roof.ClearRenderList();
                roof.ValleyLines.Clear();
                roof.RidgeLines.Clear();
                roof.EdgeLines.Clear();
                roof.FlashingLines.Clear();
                intSect.Clear();

                // Make sure we don't regen the brush geometry multiple times
                if (!newBrushes.Contains(origID)) {
                    // CreateGeometry also regenerates this roof's faces and puts the fresh face
                    // pieces into each face's subfaces.
                    CreateGeometry(record);
                    newBrushes.Add(origID);
                }

                // Subfaces become intersect polygons tagged with their face's unique ID; the
                // subface lists are emptied so they can be rebuilt from the clipped result.
                foreach (var face in roof.GetFaces()) {
                    foreach (var subf in face.GetSubfaces()) {
                        intSect.Add(CSG.CreateIntersectPolygon(subf.poly, face.eq, false, false, false, false, (long)face.GetUniqueID()));
                    }
                    face.GetSubfaces().Clear();
                }

                // Get adjacent roof's face geometry for clip
                for (int i = 0; i < roof._adjRoofIDs.Count; i++) {
                    var clipRoof = GetClipRoof(roof._adjRoofIDs[i]);
                    if (clipRoof != null) {
                        var otherID = clipRoof.pRoof.ID;
                        if (!newBrushes.Contains(otherID)) {
                            CreateGeometry(clipRoof);
                            newBrushes.Add(otherID);
                        }

                        // A pair already in clipSets is clipped again with false as Intersect's
                        // last argument, while a new pair passes true.
                        var exists = ClipSetExists(clipSets, origID, otherID);
                        if (!exists) clipSets.Add((origID, otherID));

                        // Decide which geometry to clip with
                        var eavesNeeded = ((StdRoof2)roof).EavesNeeded((StdRoof2)clipRoof.pRoof, out var fp, record.edgeGeometry, clipRoof.edgeGeometry);
                        // Assumes every neighbour has at least one edge brush; the under-structure
                        // choice is null when that roof has none.
                        var brush = eavesNeeded ? (clipRoof.pUnderStructureBrush.Count > 0 ? clipRoof.pUnderStructureBrush[0] : null)
                                                : clipRoof.pEdgeBrush[0];

                        // Check if maybe we need a better clip polygon for the brush
                        if (eavesNeeded && fp != null && clipRoof.pRoof.USPolyUsable && !fp.SelfIntersect() && clipRoof.pRoof.RoofType != RoofType.Custom) {
                            // A solid from the neighbour's maximum height down to _minHeight over
                            // the returned footprint replaces the under-structure brush, provided
                            // that footprint is not self-intersecting, the neighbour's
                            // under-structure is usable and the neighbour is not Custom.
                            var intersectPolys = new INTERSECT_POLYGONS();
                            CSG.CreateRoofSolidGeometry(clipRoof.pRoof.GetLevel().FloorElev + ((StdRoof2)clipRoof.pRoof).GetMaxHeight(), _minHeight, clipRoof.faceGeometry, intersectPolys, fp);
                            brush = clipper.GetBrush(intersectPolys, true);
                        }

                        // Grab overlapping geometry
                        var faceIntersect = new INTERSECT_POLYGONS();
                        // Runs backwards so RemoveAt does not skip the next piece.
                        for (var k = intSect.Count - 1; k >= 0; k--) {
                            if (brush != null && clipper.Overlap(brush, intSect[k]) || (clipRoof.pRoof.RoofType == RoofType.DutchHip && clipper.Overlap(clipRoof.pDutchGableBrush, intSect[k]))) {
                                faceIntersect.Add(intSect[k]);
                                intSect.RemoveAt(k);
                            }
                        }

                        // Third-party roofs are not clipped by the main brush, but the Dutch gable
                        // and eave brushes still apply to them.
                        if (faceIntersect.Count > 0) {
                            // Use intersection functionality to clip roof faces
                            if (!roof.ThirdParty && !clipRoof.pRoof.ThirdParty && brush != null) {
                                clipper.Intersect(brush, faceIntersect, !exists);
                            }

                            if (clipRoof.pRoof.RoofType == RoofType.DutchHip && clipRoof.pDutchGableBrush.pSplitter != null) {
                                clipper.Intersect(clipRoof.pDutchGableBrush, faceIntersect, !exists);
                            }

                            foreach (var eaveBrush in clipRoof.eaveBrushes) {
                                clipper.Intersect(eaveBrush, faceIntersect, !exists);
                            }

                            // Clipped pieces go back into the pool for the next neighbour.
                            intSect.AddRange(faceIntersect);
                        }
                    }
                }

                // Rebuilds each face's subfaces from the pool; pieces whose id matches no face are
                // dropped.
                for (var i = 0; i < intSect.Count; i++) {
                    var ip = intSect[i];

                    var face = roof.GetFace((SktFaceID)ip.id);
                    if (face != null) {
                        var subface = new SubFace(ip.poly, face, roof);
                        face.GetSubfaces().Add(subface);
                    }
                }

                // This first pass flags sides shared between this roof's own faces; the
                // shared-subface pass later flags them again with the foreign pieces included.
                foreach (var face in roof.GetFaces()) {
                    face.SetSharedEdgeFlags(face.GetSubfaces());
                }
            }

			// Need to go through all dirty roof to make sure they all have their shared face info
			List<Face>		affectedFaces	= new List<Face>();
            // All dirty roofs get their links before any shared subfaces are built, because
            // building them walks links in both directions.
            for (int j = 0; j < _roofs.Count; j++) {
				var cRoof		= this._roofs[j];
				if (cRoof.pRoof.Dirty) {
					this.GenerateSharedFaceInfo( cRoof.pRoof);
				}
			}
			
            bool isDatabaseReading = _roofs.Count > 0 && _roofs[0].pRoof.Document.CheckState(0x2u); // the reading-database state bit; no code in the tree sets it (Paste uses bit 0)
            // The order per roof matters: SetExtEdgeFlags skips sides marked shared by
            // GenerateSharedFaces, and label positions need the finished shared subfaces.
            for (int i = 0; i < _roofs.Count; i++) {
				var cRoof		= this._roofs[i];
				if (cRoof.pRoof.Dirty) {
					GenerateSharedFaces(cRoof.pRoof);
					
					// Only do this after all subfaces for that face are completed;
					if (!isDatabaseReading) {
						cRoof.pRoof.UpdateFaceLabelPositions();
					}
					
					SetExtEdgeFlags(cRoof.pRoof);
					
					// Only faces of rebuilt roofs take part in the ridge and valley search below.
					affectedFaces.AddRange(cRoof.pRoof._faces);
				}
			}

            // HostSettings.Debug_DontCreateRoofWalls skips the wall rebuild.
            if (!HostSettings.Debug_DontCreateRoofWalls) {
				CreateRoofWalls();
			}

			// Find Ridge Valley Lines
			int n			= affectedFaces.Count;
            // Each unordered pair of affected faces is tested once, including pairs within one
            // roof.
            for (int i = 0; i < n - 1; i++) {
				Face	face0		= affectedFaces[i];
				for (int j = i + 1; j < n; j++) {
					Face	face1		= affectedFaces[j];
					GetRidgeValleyLines(face0, face1);
				}
			}

            // Clears Dirty on every collected roof, rebuilt or not, then merges ridge and valley
            // pieces before edge lines are cut against them.
            for (int i = 0; i < this._roofs.Count; i++) {
				CLIP_ROOF clipRoof		= this._roofs[i];
				clipRoof.pRoof.Dirty	= false;
				
				StdRoof2.CoalesceEdgeLines(clipRoof.pRoof.RidgeLines);
				StdRoof2.CoalesceEdgeLines(clipRoof.pRoof.ValleyLines);
				this.GetEdgeLines((StdRoof2)clipRoof.pRoof);
			}
		}

        /// <summary>
        /// Keeps only the parts of each edge that overlap a footprint side within 12, producing one
        /// new EdgeInfo per overlapping piece with the same plane, overhang and face IDs.
        /// </summary>
        private void GetEdgePerimOverlap(StdRoof2 roof, List<EdgeInfo> edges, List<EdgeInfo> output) {
			var fpSides = roof.GetFPPoly().GetSides();
            foreach (var ei in edges) {
				var segs		= new LineSegs();
				var thisSeg		= new List<LineSeg>();
				thisSeg.Add(ei.Edge);
				LineSeg.GetOverlappingSegments(thisSeg, fpSides, segs, 12);
                foreach (var seg in segs) {
					output.Add(new EdgeInfo(seg, ei.Eq, false, false, ei.Overhang, ei.FaceIds, ei.SharedFaceIds));
				}
			}
		}

		/// <summary>
		/// Takes the dot product of the normal with the vector between the two points, treats
		/// magnitudes below 1e-3 as 0, and classes the result against epsilon.
		/// </summary>
		private static uint FlashingClassifyPoint(PointD pt, PointD ptOnPlane, PointD normal, double epsilon) {
			PointD	vec			= PointD.Vector(pt, ptOnPlane);
			double	D			= normal.DotProduct(vec);
			
			if (Math.Abs(D) < 1E-3) {
				D = 0;
			}
			
			if (D.LT0(epsilon)) {
				return FLASH_LEFT;
			}

            if (D.GT0(epsilon)) {
                return FLASH_RIGHT;
            }

            return FLASH_ON;
        }

        /// <summary>
        /// Finds the parts of a face's unshared sides that run along walls of other roofs standing
        /// at least as high, and adds them to the roof's flashing lines, projected onto the face
        /// plane.
        /// </summary>
        private void GetFlashing(StdRoof2 roof, Face face, LineSegs flashing, List<WallLine> wallLines) {
			
			// no coplanar polygons
			if (face.FPPolys.Count == 0) {
				return;
			}
			
            LineSegs wallLinesAll	= new LineSegs();
            PointD n	= face.eq.GetNormal();
			
			// gather wall lines that clip the flash segment.  3D
            foreach (LineSeg ls in flashing) {
				// zMax is the segment's highest Z; wall polygons whose top is below it cannot need
				// flashing and are skipped further down.
				PointD p0		= ls.P0;
				PointD p1		= ls.P1;
				double	zMax	= ls.MaxZ;
				PointD lv		= ls.GetVectorXY();

                PointD p0Proj	= p0.ProjectZToPlane( ref face.eq);

                foreach (WallLine	wl   in wallLines) {
					// A wall line qualifies when either segment end lies on it within
					// RIDGE_VALLEY_POINT_EPS in plan and it is parallel to the segment within 1
					// degree.
					LineSeg	wLine	= wl.SurfaceLine;
                    if ( wLine.IsPtOnSegXY(p0, RIDGE_VALLEY_POINT_EPS) || wLine.IsPtOnSegXY(p1, RIDGE_VALLEY_POINT_EPS)) {
						PointD sv		= wLine.GetVectorXY();
                        if ( lv.IsParallelXY(sv, Angle.Turn.Deg1_0)  ) {
                            // check each wall segment against the flash segment
                            foreach (Polygon wp   in wl.WallPolys) {
                                if (wp.GetMaxZ().LT(zMax)) {
                                    continue;
                                }
                                
                                // A wall vertex qualifies when it lies strictly inside the
                                // segment's span, or when the segment lies along one of the two
                                // wall sides meeting at that vertex.
                                for (int i = 0; i < wp.Count; i++) {
                                    PointD	p2	= wp[i];
									
									bool	skip	= false;
									double t0		= ls.SnapTXY(p2);
									// a point on the flash/ridge line that is on a wall segment
									if (t0.GT0() && t0.LT1()) {
										skip		= true;
									}
									
									// wall points supplied as the shared segment by another roof
									if (!skip) {
										LineSeg	ws2B		= wp.GetSide(i);
										if (ws2B.SnapTXY(p0).Range0_1() && ws2B.SnapTXY(p1).Range0_1()) {
											skip	= true;
										}
									}
									
									if (!skip) {
										LineSeg ws2A		= wp.GetSide( wp.CircIndex(i - 1));
										if (ws2A.SnapTXY(p0).Range0_1() && ws2A.SnapTXY(p1).Range0_1()) {
											skip	= true;
										}
									}
									
                                    // Only a qualifying vertex classed FLASH_RIGHT against the
                                    // face plane adds the wall line, and one such vertex is enough
                                    // for that wall polygon.
                                    if (skip && FlashingClassifyPoint(p2, p0Proj, n, 1E-6) == FLASH_RIGHT) {
										wallLinesAll.Add(wl.SurfaceLine);
										break;
									}
								}
							}
						}
                    }
				}
            }

            // 2D removal
            LineSegs removeLines	= new LineSegs();
			if (wallLinesAll.Count > 0) {
				// The segments are merged in place before their plan overlap with the chosen wall
				// lines is taken.
				StdRoof2.CoalesceLines(flashing);
				LineSeg.GetOverlappingSegments(flashing, wallLinesAll, removeLines, RIDGE_VALLEY_POINT_EPS);
			}

			// put line into roof as flashing lines. 3D
			var uniqueID		= face.GetUniqueID();
            var sharedFaceId	= face.GetFaceSharedID();
            foreach (var newLine in removeLines) {
                EdgeInfo ei			= new EdgeInfo(newLine.ProjectZToPlane(face.eq), face.eq, false, false);
                ei.FaceIds.Add(uniqueID);
                ei.SharedFaceIds.Add(sharedFaceId);
                roof.FlashingLines.Add(ei);
			}
		}
		
		/// <summary>
		/// Builds a roof's edge lines and flashing lines. Its own unshared perimeter sides become
		/// edges carrying overhangs, and all its unshared sides become flashing candidates against
		/// other roofs' walls; both are then cut against ridges and valleys, and edges are trimmed
		/// to the footprint.
		/// </summary>
		private void GetEdgeLines(StdRoof2 roof) {
			// get wall surface lines by wall		
			List<EdgeInfo>	edges		= new List<EdgeInfo>();
			LineSegs		tempEdges	= new LineSegs();
            List<WallLine>	wallLines	= new List<WallLine>();
			foreach (var cRoof in _roofs) {
				// Reference comparison: walls of every other collected roof take part, but not
				// this roof's own.
				if ((object) roof != cRoof.pRoof) {
					foreach (RoofWall wall in cRoof.pRoof.GetWalls()) {
						LineSeg ls		= wall.GetSurfaceLine(0);
						if (!ls.IsZeroLength()) {
                            WallLine wl		= new WallLine(wall.GetPolys(), ls);
                            wallLines.Add(wl);
						}
					}
				}
			}

			// for each surface get overhang lines and flashing lines
			List<Face> faces		= roof.GetFaces();
			for (int i = 0; i < faces.Count; i++) {
				Face face			= faces[i];
				SktFaceID uniqueID	= face.GetUniqueID();
                var sharedFaceId    = face.GetFaceSharedID();

                tempEdges.Clear();
				List<SubFace>	subfaces	= face.GetSharedSubfaces();
				for (int j = 0; j < subfaces.Count; j++) {
					SubFace pSub			= subfaces[j];
					// Pieces copied in from linked roofs belong to those roofs' edge lists.
					if ((object) pSub._pRoof != roof) {
						continue;
					}
					
					Polygon	p				= new Polygon(pSub.poly);
					
					// get overhang lines 
					for (int k = 0; k < p.Count; k++) {
						bool pExtFlags		= pSub.extFlags != null && pSub.extFlags[k];
						bool pShrFlags		= pSub.sharedFlags != null && pSub.sharedFlags[k];
						LineSeg seg		= p.GetSide(k);
						// A side that is on the perimeter and not shared becomes an edge line with
						// the overhang of its footprint side; sides missing from overhangs get 0.
						if (pExtFlags && !pShrFlags) {
							double overhang		= pSub.overhangs != null && pSub.overhangs.Length > k ? pSub.overhangs[k] : 0;
                            EdgeInfo ei			= new EdgeInfo(seg, face.eq, false, false, overhang);
                            ei.FaceIds.Add(uniqueID);
                            ei.SharedFaceIds.Add(sharedFaceId);
                            edges.Add(ei);
						}
						
						if (!pShrFlags) { // do not put shared lines into edge list
							tempEdges.Add(seg);
						}
					}
				}

				// get flashing lines
				this.GetFlashing(roof, face, tempEdges, wallLines);
			}

            // remove flashing lines that are on the ridge/valley lines
            List<EdgeInfo>	flashEdges		= new List<EdgeInfo>();
			// Flashing is cut against ridges into a temporary list, then against valleys back into
			// the cleared flashing list.
			RemoveOverlappingSegments(roof.FlashingLines, roof.RidgeLines, flashEdges);
			roof.FlashingLines.Clear();
			RemoveOverlappingSegments(flashEdges, roof.ValleyLines, roof.FlashingLines);
			
			// overlap with the perimeter to get the right overhang values and number of sections
			List<EdgeInfo>	edgePlanEdgs	= new List<EdgeInfo>();
			// Edges are first trimmed to the footprint sides, so each piece matches one side's
			// overhang.
			this.GetEdgePerimOverlap(roof, edges, edgePlanEdgs);
			
			
			StdRoof2.CoalesceEdgeLines(edgePlanEdgs, false, true);
			
			// set edges 3d
			flashEdges.Clear();
			RemoveOverlappingSegments(edgePlanEdgs, roof.RidgeLines, flashEdges);
			RemoveOverlappingSegments(flashEdges, roof.ValleyLines, roof.EdgeLines);
			StdRoof2.CoalesceEdgeLines(roof.EdgeLines, false, true);
			
			// Trimming works in plan, so edge ends are put back onto their face planes at the end.
			foreach (var edgeInfo in roof.EdgeLines) {
                edgeInfo.Edge = edgeInfo.Edge.ProjectZToPlane(edgeInfo.Eq);
            }
        }
		
		// remove segments from A that overlap anything in B.
		// any segment that overlaps another segment completely is
		// removed.  A partial overlap results in an extension/shortening
		// of the A line. 
		public static void RemoveOverlappingSegments(List<EdgeInfo> A, List<EdgeInfo> B, List<EdgeInfo> outSegs)
		{
			// Works on A in place: entries may get a null or shortened Edge, and pieces split off
			// are appended to A and processed later in the same loop. Surviving EdgeInfo objects
			// themselves go into outSegs.
			if (A == null || B == null) {
				return;
			}
			
			// 254 squared: end-point distance limit used below.
			double dSE		= 254 * 254;
			// Caps the number of split-off pieces at between 100000 and 1000000, depending on the
			// list sizes, so splitting cannot grow A without end.
			int total = Math.Min( Math.Max( A.Count * B.Count, 100000), 1000000);
			int counter	= 0;
            for (int i = 0; i < A.Count; i++) {
				EdgeInfo ei		= A[i];
				// Null and near-zero-length entries in either list are skipped.
				if (ei.Edge == null) continue;
				if (ei.Edge.GetLengthXY().EQ0(RIDGE_VALLEY_POINT_EPS)) continue;
                foreach ( var edgeInfo   in B) {
					if (edgeInfo.Edge == null) continue;
					if (edgeInfo.Edge.GetLengthXY().EQ0(RIDGE_VALLEY_POINT_EPS)) continue;
					PointD pA		= ei.Edge.GetVectorXY();
					PointD pB		= edgeInfo.Edge.GetVectorXY();
					
                    // Only pairs parallel in plan within 1 degree are compared.
                    if ( pA.IsParallelXY(pB, Angle.Turn.Deg1_0)  ) {
						PointD pA0		= ei.Edge.P0;
						PointD pA1		= ei.Edge.P1;
						
						PointD pB0		= edgeInfo.Edge.P0;
						PointD pB1		= edgeInfo.Edge.P1;
								
						PointD pB0p		= pB0.ProjectZToPlane(ref ei.Eq);
						PointD pB1p		= pB1.ProjectZToPlane(ref ei.Eq);
								
						// if z values differ after projection onto the surface plane, the lines are not on the same plane
                        if ( pB0p.Z.EQ( pB0.Z, RIDGE_VALLEY_POINT_EPS) && pB1p.Z.EQ( pB1.Z, RIDGE_VALLEY_POINT_EPS)) {
							// must have very close end points
							double sd00		= LineSeg.DistanceSquaredXY(pA0.X, pA0.Y, pA1.X, pA1.Y, pB0.X, pB0.Y);
							double sd01		= LineSeg.DistanceSquaredXY(pA0.X, pA0.Y, pA1.X, pA1.Y, pB1.X, pB1.Y);
							double sd10		= LineSeg.DistanceSquaredXY(pB0.X, pB0.Y, pB1.X, pB1.Y, pA0.X, pA0.Y);
							double sd11		= LineSeg.DistanceSquaredXY(pB0.X, pB0.Y, pB1.X, pB1.Y, pA1.X, pA1.Y);
									
                            // The pair is compared only when both ends of one segment are within
                            // 254 of the other; otherwise it goes to the next B.
                            if ( (sd00 > dSE || sd01 > dSE) && (sd10 > dSE || sd11 > dSE)) {
								continue;
                            }

                            // t0 and t1 place A's ends on B, and t2 and t3 place B's ends on A.
                            double t0		= edgeInfo.Edge.SnapTXY(pA0);
							double t1		= edgeInfo.Edge.SnapTXY(pA1);
							double t2		= ei.Edge.SnapTXY(pB0);
							double t3		= ei.Edge.SnapTXY(pB1);

                            // A lying entirely within B is removed.
                            if ( t0.Range0_1() && t1.Range0_1() ) {
									ei.Edge		= null;
									break;
							} else if ( t2.Range0_1() && t3.Range0_1()   ) {
								// B lying within A splits A: A keeps its start up to B's nearer
								// end, and a new piece from B's farther end to A's end is
								// appended. Example: A (0,0)-(100,0) and B (40,0)-(60,0) leave A
								// as (0,0)-(40,0) and append (60,0)-(100,0).
								PointD otherPoint	= t2 < t3 ? pB0 : pB1;
								PointD thisPt		= t2 < t3 ? pB1 : pB0;
								ei.Edge.SnapPointXY(otherPoint, out PointD t2NewPt);
								ei.Edge.SnapPointXY(thisPt, out PointD t3NewPt);
								LineSeg secondLine		= A[A.Count - 1].Edge;
									
								ei.Edge				= new LineSeg(pA0, t2NewPt);									
								LineSeg newLine		= new LineSeg(t3NewPt, pA1);
                                if (!newLine.GetLengthXY().EQ0( 3)) {
                                    if (secondLine.Equals(newLine)) break;
                                    // A split-off piece is not appended when it equals the last
                                    // appended piece or when the cap is reached.
                                    if (counter > total)break;
                                    counter++;
									A.Add(new EdgeInfo(newLine, ei.Eq, ei.NotUsedForSketchVars, ei.IsTransition, ei.FaceIds, ei.SharedFaceIds));
                                }
                            } else if ( t0.Range0_1() || t1.Range0_1()   ) {
                                // Partial overlap: the end of A inside B is replaced by the end of
                                // B that lies within A, snapped onto A, so A is shortened to the
                                // part outside B.
                                if (t2.Range0_1() || t3.Range0_1()) {
                                    PointD newStart		= new PointD();
                                    PointD newEnd		= new PointD();

                                    if (t0.LT0() || t0.GT1()) {
										newStart		= pA0;
										newEnd			= t2.Range0_1() ? pB0 : pB1;
                                    } else if (t1.LT0() || t1.GT1()) {
                                        newStart		= t2.Range0_1() ? pB0 : pB1;
										newEnd			= pA1;
									}
									
									PointD snappedStart		= ei.Edge.SnapPoint(newStart);
									PointD snappedEnd		= ei.Edge.SnapPoint(newEnd);
									ei.Edge					= new LineSeg(snappedStart, snappedEnd);
								}
							}
							
							// A removed or very short A needs no more comparisons.
							if (ei.Edge == null) {
								break;
							}
							
							// Checking for 3" or longer
							if (ei.Edge.GetLengthXY().EQ0( 3)) {
								break;
							}
						}
					}
				}
				
				// now put non null edges into the output list.
				if (ei.Edge != null && !ei.Edge.GetLengthXY().EQ0( 3)) {
					outSegs.Add(ei);
				}
			}
		}
		
		/// <summary>
		/// Ascending order by t along the intersection line.
		/// </summary>
		private static int SortT(RoofIntersectPoint int0, RoofIntersectPoint int1) {
			if (int0.t < int1.t) {
				return -1;
			} 
			
			if (int0.t > int1.t) {
				return 1;
			}
			
			return 0;
	
		}
		
		/// <summary>
		/// Finds where two faces meet along their plane-intersection line and records a valley or
		/// ridge on both faces' roofs. The kind is decided by the angles that probes on either side
		/// of the line make with vertical.
		/// </summary>
		private static void GetRidgeValleyLines(Face face0, Face face1) {
			// Two faces of the same barrel roof never produce lines.
			if (face0.GetRoof().RoofType == RoofType.Barrel && face1.GetRoof().RoofType == RoofType.Barrel && face0.GetRoof().ID == face1.GetRoof().ID) {
				return;
			}
			
			
			// skip planar faces, and determine the intersection line
			if ( !face0.eq.CalcIntersection(face1.eq, out PointD lineVec, out PointD pt0)) {
				return;
			}
			
			// extend line because the split algorithm cares about the beginning and ending of line
			PointD	extEnd			= lineVec + pt0;
			// The line is extended by 152400 in both directions, so every piece of both faces lies
			// within it.
			LineSeg	iLine		= LineSeg.CreateExtended(pt0, extEnd, 152400, LineSeg.ExtendDirection.Both);
			
			var	points0			= new List<RoofIntersectPoint>();
			var	points1			= new List<RoofIntersectPoint>();
            var segment = LineSeg.Empty;

			// gather split points for each face
			for (int i = 0; i < 2; i++) {
				// Split points of a face are its piece vertices within RIDGE_VALLEY_POINT_EPS of
				// the line, plus points where its piece sides cross the line; only the face's own
				// pieces are used.
				Face		face		= i == 0 ? face0 : face1;
				
				// get split points
				List<SubFace>	subfaces	= face.GetSharedSubfaces();
				for (int j = subfaces.Count, k = 0; k < j; k++) {
					SubFace		pSub		= subfaces[k];
					
					if (pSub.pFace != face) {
						continue;
					}
					
					for (int l = pSub.poly.Count, m = 0; m < l; m++) {
						PointD basePt	= pSub.poly[m];
							
						PointD projPt		= iLine.SnapPointXY(basePt);
						bool found			= false;
						if (projPt.IsEqualByDistanceXY(basePt, RIDGE_VALLEY_POINT_EPS )) {
							found				= true;
							projPt				= basePt;
						} else {
							segment	= pSub.poly.GetSide(m);
							found	= iLine.IntersectsXY(segment, out _, out _, out projPt);
						}		

						if (found) {
							var info		= new RoofIntersectPoint();
							PointD dummy		= iLine.SnapPointXY(projPt);
							info.pt				= dummy.ProjectZToPlane(ref face.eq);
							// Each point is projected onto its face's plane and keeps its
							// parameter along the line for sorting.
							info.t				= iLine.SnapTXY(info.pt);
								
							if (i == 0) {
								points0.Add(info);
							} else {
								points1.Add(info);
							}
						}
					}
				}
			}	
			
			
			// 2d intersections
			if (points0.Count > 1 && points1.Count > 1) {
				PointD		lvN			= lineVec.NormalizeXY();
				LineSegs	pil0		= new LineSegs();
				// After sorting, each pair of consecutive points makes a candidate segment, kept
				// when its plan direction is within RIDGE_VALLEY_ANGLE_COMPARE of the line.
				points0.Sort(SortT);

                for (int j = 0; j < points0.Count - 1; j++) {
                    LineSeg ls = new LineSeg(points0[j].pt, points0[j + 1].pt);

                    if (ls.GetLengthXY().GT0()) { // ensure it is a line segment
                        PointD lineNormalized = ls.GetVectorXY();
                        // get angle between vectors
                        if (GetNormalizedVectorsAngle(lvN, lineNormalized).LE( RIDGE_VALLEY_ANGLE_COMPARE)) {
                            pil0.Add(ls);
                        }
                    }
				}
				
				// place points in second side vector
				LineSegs	pil1	= new LineSegs();
				points1.Sort( SortT);
                for (int j = 0; j < points1.Count - 1; j++) {
					LineSeg ls			= new LineSeg(points1[j].pt, points1[j + 1].pt);
					if (ls.GetLengthXY().GT0()) { // ensure it is a line segment
						PointD lineNormalizedXY	= ls.GetVectorXY();
						// get angle between vectors
                        if (GetNormalizedVectorsAngle(lvN, lineNormalizedXY).LE( RIDGE_VALLEY_ANGLE_COMPARE)) {
							pil1.Add(ls);
						}
					}
				}
								
				// create valley/ridge lines
				SktFaceID	facUniqueID			= face0.GetUniqueID();
				SktFaceID	faoUniqueID			= face1.GetUniqueID();
				SktFaceID	facSharedID			= face0.GetFaceSharedID();
				SktFaceID	faoSharedID			= face1.GetFaceSharedID();
				LineSegs	overlap				= new LineSegs();
				
				// Only stretches where both faces have segments become lines.
				LineSeg.GetOverlappingSegments(pil0, pil1, overlap, RIDGE_VALLEY_POINT_EPS);
                foreach (LineSeg pil   in overlap  ) {
					PointD tmp				= pil.GetVector();
					tmp						= tmp.RotateXY90();

					PointD tmp2				= tmp.NoZ();
					PointD newBase			= pil.GetMidPoint();
					
					// Two probe points are placed RIDGE_VALLEY_POINT_EPS to either side of the
					// stretch midpoint, square to it in plan.
					PointD edge0			= tmp2 * RIDGE_VALLEY_POINT_EPS;
					PointD newPt0			= newBase + edge0;
					PointD newPt1			= newBase - edge0;
					
					// Chooses the plane each probe lies on; pairs that fail or whose planes are
					// coplanar produce nothing.
					if (ProjectPointsToFace( face0, face1, newPt0, newPt1, out PlaneEq eq0, out PlaneEq eq1)) {
						PointD dummy			= newBase + PointD.VectorXY( newBase, newPt0);
						PointD newPtA			= dummy.ProjectZToPlane( ref eq0);
						dummy					= newBase + PointD.VectorXY( newBase, newPt1);
						PointD newPtB			= dummy.ProjectZToPlane( ref eq1);
                        newBase					= newBase.ProjectZToPlane( ref eq0);
						PointD tmpN				= PointD.NormalizedVector( newBase, newPtA);
						PointD tmpN2			= PointD.NormalizedVector( newBase, newPtB);
						PointD verticalV		= new PointD( 0, 0, 1);
						
						// Angle between vertical and the direction from the midpoint to each probe
						// on its plane. Both sides sloping down by 30 degrees give 120 + 120 =
						// 240, above 182, so a ridge; both rising by 30 give 60 + 60 = 120, below
						// 178, so a valley; a sum between 178 and 182 gives neither.
						double t0				= GetNormalizedVectorsAngle( tmpN, verticalV);
						double t1				= GetNormalizedVectorsAngle( tmpN2, verticalV);
						
						dummy					= pil.P0;
						PointD P0p				= dummy.ProjectZToPlane( ref face0.eq); 
						dummy					= pil.P1;
						PointD P1p				= dummy.ProjectZToPlane( ref face0.eq);
						PointD P0o				= iLine.SnapPointXY(P0p);
						PointD P1o				= iLine.SnapPointXY(P1p);

						// The stored segment is face0's projection of the stretch, snapped onto
						// the intersection line in plan.
						LineSeg	secondSegment	= new LineSeg( P0o, P1o);
                        
                        // Valleys
                        if (t0 + t1 < 178) {
                            bool	shouldBeFlat	= false;
                            PointD	lineVecXY		= lineVec.NormalizeXY();
                            // A valley whose line is within the angle limit of horizontal is
                            // marked flat when either side's angle is at least 90.
                            if ( GetNormalizedVectorsAngle(lineVec.Normalize(), lineVecXY) < RIDGE_VALLEY_ANGLE_COMPARE) {
                                shouldBeFlat	= (t0.GE(90) || t1.GE(90));
                            }
                            
                            // Each roof gets its own EdgeInfo, holding its face's plane and both
                            // faces' unique and shared IDs.
                            EdgeInfo	info0	= new EdgeInfo( secondSegment, face0.eq, false, shouldBeFlat);
                            info0.FaceIds.Add(facUniqueID);
                            info0.FaceIds.Add(faoUniqueID);
                            info0.SharedFaceIds.Add(facSharedID);
                            info0.SharedFaceIds.Add(faoSharedID);
                            
                            EdgeInfo	info1	= new EdgeInfo( secondSegment, face1.eq, false, shouldBeFlat);
                            info1.FaceIds.Add(facUniqueID);
                            info1.FaceIds.Add(faoUniqueID);
                            info1.SharedFaceIds.Add(facSharedID);
                            info1.SharedFaceIds.Add(faoSharedID);
                            
                            face0.GetRoof().ValleyLines.Add(info0);
                            face1.GetRoof().ValleyLines.Add(info1);
                        }
                        
                        // Ridge
                        else if (t0+ t1 > 182) {
                            // A ridge is marked flat when either side's angle is at most 90.
                            bool shouldBeFlat	= (t0.LE(90) || t1.LE(90));
							EdgeInfo	info0	= new EdgeInfo( secondSegment, face0.eq, false, shouldBeFlat);
                            info0.FaceIds.Add(facUniqueID);
                            info0.FaceIds.Add(faoUniqueID);
                            info0.SharedFaceIds.Add(facSharedID);
                            info0.SharedFaceIds.Add(faoSharedID);
                            
                            EdgeInfo	info1	= new EdgeInfo( secondSegment, face1.eq, false, shouldBeFlat);
                            info1.FaceIds.Add(facUniqueID);
                            info1.FaceIds.Add(faoUniqueID);
                            info1.SharedFaceIds.Add(facSharedID);
                            info1.SharedFaceIds.Add(faoSharedID);
                            
                            face0.GetRoof().RidgeLines.Add(info0);
                            face1.GetRoof().RidgeLines.Add(info1);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the angle in degrees between two vectors from the acos of their dot product;
		/// clamping to [-1, 1] keeps rounding from sending Math.Acos to NaN.
		/// </summary>
		private static double GetNormalizedVectorsAngle(PointD vec1, PointD vec2) {
			double	D		= vec1.DotProduct(vec2);
			D				= D > 1 ? 1 : D;
			D				= D < -1 ? -1 : D;
			
			return Angle.RadToDeg(Math.Acos(D));
		}

        /// <summary>
        /// Decides which face plane each probe point belongs to. When a probe is inside both faces,
        /// the plane giving the higher Z wins. Returns false when the probes are not on opposite
        /// faces or the chosen planes are coplanar.
        /// </summary>
        public static bool ProjectPointsToFace( Face face0, Face face1, PointD p0, PointD p1, out PlaneEq eq0, out PlaneEq eq1) {
			eq0					= new PlaneEq();
			eq1					= new PlaneEq();
			
			// First case: p0 is in face0 and p1 in face1.
			if (IsPtInsideRoofFace( face0, p0) && IsPtInsideRoofFace( face1, p1)) {
				// first point side inside next side outside
				
				if (IsPtInsideRoofFace( face1, p0)) { // valley pt is located inside both faces
					PointD p0a			= p0;
					PointD p0o			= p0;
					
					p0a					= p0a.ProjectZToPlane( ref face0.eq);
					p0o					= p0o.ProjectZToPlane( ref face1.eq);
					
					eq0					= p0a.Z > p0o.Z ? face0.eq : face1.eq;
				} else { // single projection.  Can only be inside one side
					eq0					= face0.eq;
				}
				
				// second point side inside first side outside
				if (IsPtInsideRoofFace( face0, p1)) {
					PointD p0a			= p1;
					PointD p0o			= p1;
					
					p0a					= p0a.ProjectZToPlane( ref face0.eq);
					p0o					= p0o.ProjectZToPlane( ref face1.eq);
					
					eq1					= p0a.Z > p0o.Z ? face0.eq : face1.eq;
				} else { // single projection.  Can only be inside one side
					eq1					= face1.eq;
				}
			} else if (IsPtInsideRoofFace( face1, p0) && IsPtInsideRoofFace( face0, p1)) { // opposite side
				// first point side inside next side outside
				
				if (IsPtInsideRoofFace( face0, p0)) { // valley pt is located inside both faces
					PointD p0a			= p0;
					PointD p0o			= p0;
					
					p0a					= p0a.ProjectZToPlane( ref face0.eq);
					p0o					= p0o.ProjectZToPlane( ref face1.eq);
					
					eq0					= p0a.Z > p0o.Z ? face0.eq : face1.eq;
				} else { // single projection.  Can only be inside one side
					eq0					= face1.eq;
				}
				
				// second point side inside first side outside
				if (IsPtInsideRoofFace( face1, p1)) {
					PointD p0a			= p1;
					PointD p0o			= p1;
					
					p0a					= p0a.ProjectZToPlane( ref face0.eq);
					p0o					= p0o.ProjectZToPlane( ref face1.eq);
					
					eq1					= p0a.Z > p0o.Z ? face0.eq : face1.eq;
				} else { // single projection.  Can only be inside one side
					eq1					= face0.eq;
				}
			} else {
				return false;
			}
			
			// Coplanar choices would give no fold, so they are rejected.
			if (PlaneEq.CoplanarRatioD( eq0, eq1, RIDGE_VALLEY_VEC_EPS)) {
				return false;
			}
			
			return true;
		}

        // Flag the subface sides that lie on the footprint perimeter
        private static void SetExtEdgeFlags(Roof2 roof) {
			// Assumes every roof in an update is a StdRoof2.
			StdRoof2		roof2				= (StdRoof2) roof;
			Roof2FP			pRoofFP				= roof.GetFP();

			// Physical segments are rebuilt from scratch from the perimeter sides found below.
			pRoofFP.ResetPhysicalSegLists();
			int fpCount							= roof._faces.Count;
            for (int i = 0; i < fpCount; i++) {
				Face			roofFace			= roof._faces[i];
				
				int				nSS					= roofFace.GetSharedSubfaces().Count;
                for (int j = 0; j < nSS; j++) {
                    SubFace pSub = roofFace.GetSharedSubfaces()[j];
                    int n = pSub.poly.Count;
                    pSub.extFlags = new BitArray(n);
                    pSub.overhangs = new double[n];

                    // Each piece is tested against the footprint of the roof it came from, which
                    // may be a linked roof.
                    Polygon fpPoly = pSub._pRoof.GetFPPoly();

                    // GetWall creates a wall for any footprint side that lacks one.
                    double[] oHangs = new double[fpPoly.Count];
                    for (int i2 = 0; i2 < fpPoly.Count; i2++) {
                        RoofWall pWall = pSub._pRoof.GetWall(i2);
                        oHangs[i2] = pWall?.OverhangOffset ?? 0;
                    }

                    for (int k = 0; k < n; k++) {
                        // Shared sides are inner seams and are never perimeter.
                        if (pSub.sharedFlags == null || !pSub.sharedFlags[k]) {
                            pSub.poly.GetSide(k, out PointD p0, out PointD p1);
                            
                            bool	isRoofFPCW		= fpPoly.IsCWXY();
                
                            for (int l = 0; l < fpPoly.Count; l++) {
                                LineSeg pSeg			= fpPoly.GetSide(l);
                                
                                // A side is perimeter when both its ends lie within twice
                                // R2EF_EPSILON of one footprint side.
                                double t0		= pSeg.SnapPointXY(p0, out PointD outP0);
								bool equal0		= outP0.IsEqual(p0, R2EF_EPSILON * 2);
								if (equal0) {
									double t1			= pSeg.SnapPointXY(p1, out PointD outP1);
									bool equal1			= outP1.IsEqual(p1, R2EF_EPSILON * 2);
									if (equal1) {
										// The parameter test depends on footprint winding and
										// rules out sides that touch the footprint side only at
										// one end.
										if ((isRoofFPCW && t0 < 1 && t1 > 0) || (!isRoofFPCW && t1 < 1 && t0 > 0)) {
											
											pSub.extFlags[k]			= true;
											pSub.overhangs[k]			= oHangs[l];
                                
											// For a barrel roof the physical segment sits at eave
											// height A above the base elevation.
											if (roof2.RoofType == RoofType.Barrel) {
												double height		= roof.BaseElev + roof.GetEaveHeight( Side.A);
												p0	= p0.SetZ( height);
												p1	= p1.SetZ( height);
											}
											
											int sideId = l;
											// A piece from a linked roof is mapped to a side of
											// this roof's footprint lying on the same line; if
											// none exists, the side keeps its flag and overhang
											// but adds no physical segment.
											if (pSub._pRoof.ID != roof.ID) {
												bool found			= false;
												Polygon fpPoly2	= roof.GetFPPoly();
                                                for (int l2 = 0; l2 < fpPoly2.Count; l2++) {
                                                    LineSeg pSeg2 = fpPoly2.GetSide(l2);
                                                    if (pSeg2.IsPtOnLineXY(p0, R2EF_EPSILON * 3) && pSeg2.IsPtOnLineXY(p1, R2EF_EPSILON * 3)) {
														sideId	= l2;
														found	= true;
														break;										
													}
												}
												
												if (found == false) {
													break;
												}
											}
											
											pRoofFP.AddPhysicalSeg(isRoofFPCW, sideId, p0, p1);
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

		/// <summary>
		/// Refreshes sectors after the surfaces change. Walls update their own sectors; each
		/// horizontal sector contained by a collected roof is revalidated, and it is valid only
		/// when every interior point lies on one and the same face of that roof.
		/// </summary>
		private void UpdateSectors(Base parent) {
			Sectors sectors		= new Sectors(parent.ChildrenOfType<Sector>());
			foreach (CLIP_ROOF clipRoof in this._roofs) {
				Roof2 roof		= clipRoof.pRoof;
				foreach (RoofWall wall in roof.GetWalls()) {
					wall.UpdateSectors();
				}

				foreach (Sector sector in sectors) {
					if (sector.ContainGroupID == roof.ID && !sector.IsVertical) {
						sector.ValidatePosition();
						bool isValid			= true;
						SktFaceID faceID		= default(SktFaceID);
						Roof2 containRoof		= (Roof2) sector.GetContainGroup();
						foreach (PointD pt in sector.InteriorPolygon) {
							if (!containRoof.IsPtInsideRoofFace(pt, out SktFaceID ptFaceID, false)) {
								isValid			= false;
								break;
							}

							// A face ID of 0 means no face has been seen yet for this sector.
							if (faceID != 0 && faceID != ptFaceID) {
								isValid			= false;
								break;
							}
							faceID				= ptFaceID;
						}

						// A valid sector takes the face it lies on; an invalid one keeps its
						// previous face.
						if (isValid && faceID != sector.ContainRoofFace) {
							sector.ContainRoofFace	= faceID;
						}
						sector.IsValidOnRoof	= isValid;
						sector.SetWallsDirty();
					}
				}
			}
		}

		/// <summary>
		/// Updates shapes on every wall of every collected roof, collecting removed polygons; the
		/// result stays null when nothing was removed.
		/// </summary>
		private void UpdateShapes(Base parent, out Polygons polysRemoved) {
			polysRemoved		= null;
			foreach (CLIP_ROOF clipRoof in this._roofs) {
				foreach (RoofWall wall in clipRoof.pRoof.GetWalls()) {
					wall.UpdateShapes(out Polygons removed);
					if (removed != null) {
						if (polysRemoved == null) {
							polysRemoved	= new Polygons();
						}
						polysRemoved.AddRange(removed);
					}
				}
			}
		}

		/// <summary>
		/// Each collected roof moves its reference lines to the new faces.
		/// </summary>
		private void UpdateRefLines() {
			for (int n = this._roofs.Count, i = 0; i < n; i++) {
				this._roofs[i].pRoof.UpdateRefLineChildren();
			}
		}

		/// <summary>
		/// Links coplanar faces of this roof and other collected roofs that share its parent and
		/// whose footprint plan bounds overlap; third-party roofs take no part.
		/// </summary>
		private void GenerateSharedFaceInfo(Roof2 roof) {
			if (roof.ThirdParty) {
				return;
			}

			BoundingCube cube		= roof.GetFPPoly().GetBoundingCube();
			Rect roofRect			= cube.GetRectXY();
			for (int n = this._roofs.Count, i = 0; i < n; i++) {
				Roof2 otherRoof		= this._roofs[i].pRoof;
				if (roof.ID != otherRoof.ID && (object) roof.Parent == (object) otherRoof.Parent && !otherRoof.ThirdParty) {
					Rect otherRect	= otherRoof.GetFPPoly().GetBoundingCube().GetRectXY();
					if (roofRect.Overlap(otherRect)) {
						for (int j = 0; j < roof._faces.Count; j++) {
							Face face		= roof._faces[j];
							for (int k = 0; k < otherRoof._faces.Count; k++) {
								Face otherFace	= otherRoof._faces[k];
								// Faces are coplanar under the ratio tolerance and a distance of
								// 31.75; links are added in both directions, and duplicates are
								// ignored.
								if (PlaneEq.Coplanar(face.eq, otherFace.eq, RIDGE_VALLEY_VEC_EPS, 31.75, false)) {
									face.AppendSharedInfo(otherRoof.ID, otherFace.GetUniqueID());
									otherFace.AppendSharedInfo(roof.ID, face.GetUniqueID());
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds shared subfaces for every face of the roof.
		/// </summary>
		private static void GenerateSharedFaces(Roof2 roof) {
			for (int n = roof._faces.Count, i = 0; i < n; i++) {
				roof._faces[i].GenerateSharedSubfaces();
			}
		}

		/// <summary>
		/// Removes generated stick framing from the level, then runs the framer on the collected
		/// roofs that belong to this level.
		/// </summary>
		private void UpdateRoofStickFraming(Base parent, bool generateItems) {
			Level level			= parent.GetLevel();
			IStickFramer framer	= level.StickFramer;
			if (framer != null) {
				framer.RemovedGeneratedItems(level);
				level.ClearRoofFramingDrawingCache();
				Roof2s roofs	= new Roof2s();
				for (int i = 0; i < this._roofs.Count; i++) {
					if (this._roofs[i].pRoof.GetLevel().ID == level.ID) {
						roofs.Add(this._roofs[i].pRoof);
					}
				}
				framer.Execute(level, level.Document.CreatedVersion, generateItems, roofs);
			}
		}

		/// <summary>
		/// Removes generated truss framing, then generates trusses for each truss-framed roof on
		/// this level, with its larger neighbours as overbuild roofs, and runs the framer.
		/// </summary>
		private void UpdateRoofTrussFraming(Base parent, bool generateItems) {
			Level level			= parent.GetLevel();
			ITrussFramer framer	= level.TrussFramer;
			if (framer != null) {
				framer.RemovedGeneratedItems(level);
				level.ClearRoofFramingDrawingCache();
				for (int n = this._roofs.Count, i = 0; i < n; i++) {
					StdRoof2 roof	= (StdRoof2) this._roofs[i].pRoof;
					if (roof.RoofFramingType == RoofConstruction.RFT_TRUSS) {
						StdRoof2s overbuildRoofs	= new StdRoof2s();
						this.GetOverbuildRoofs(roof, overbuildRoofs);
						if (roof.Parent.ID == level.ID) {
							framer.GenerateTrusses(roof, overbuildRoofs);
						}
					}
				}
				framer.Execute(level, generateItems);
			}
		}

		/// <summary>
		/// Adds each neighbouring roof whose "SF" value is larger than this roof's.
		/// </summary>
		private void GetOverbuildRoofs(StdRoof2 pRoof, StdRoof2s roofs) {
			pRoof.GetVariable("SF", out double area, null, false);
			for (int i = 0; i < pRoof._adjRoofIDs.Count; i++) {
				CLIP_ROOF clipRoof		= this.GetClipRoof(pRoof._adjRoofIDs[i]);
				if (clipRoof != null && clipRoof.pRoof != null) {
					clipRoof.pRoof.GetVariable("SF", out double otherArea, null, false);
					if (otherArea > area) {
						roofs.Add((StdRoof2) clipRoof.pRoof);
					}
				}
			}
		}

        /// <summary>
        /// Cuts each roof's edge and eave brushes out of an exterior surface wherever they overlap
        /// it, then joins the points of all remaining pieces into one polygon. Returns null when
        /// nothing is left.
        /// </summary>
        public Polygon ClipExteriorSurface(ExteriorSurface surface) {
			INTERSECT_POLYGONS intPoly		= surface.GetIntersectPolys();
            for (int i = 0; i < this._roofs.Count; i++) {
				CLIP_ROOF		clipRoof	= this._roofs[i];

                for (int j = 0; j < clipRoof.pEdgeBrush.Count; j++) {
					bool			overlap		= false;
					for (int k = 0; k < intPoly.Count; k++) {
						if (clipper.Overlap( clipRoof.pEdgeBrush[j], intPoly[k])) {
							overlap			= true;
							break;
						}
					}
					
					if (overlap) {
						// A brush is applied only when it overlaps at least one surface piece.
						clipper.Intersect( clipRoof.pEdgeBrush[j], intPoly, invert: true, postSubtract: true);
					}
				}
				
				for (int j = 0; j < clipRoof.eaveBrushes.Count; j++) {
					bool			overlap		= false;
					for (int k = 0; k < intPoly.Count; k++) {
						if (clipper.Overlap( clipRoof.eaveBrushes[j], intPoly[k])) {
							overlap			= true;
							break;
						}
					}
					
					if (overlap) {
						clipper.Intersect( clipRoof.eaveBrushes[j], intPoly, invert: true, postSubtract: true);
					}
				}
			}
			
			Polygon	clippedPoly		= null;
			
			if (intPoly.Count > 0) {
				clippedPoly			= new Polygon();
                for (int j = 0; j < intPoly.Count; j++) {
					clippedPoly.AddPoints(intPoly[j].poly);
				}
				
				if (clippedPoly.Count == 0) {
					clippedPoly		= null;
				}
			}
			
			
			return clippedPoly;
		}

        /// <summary>
        /// True when the pair was already recorded, in either order.
        /// </summary>
        private static bool ClipSetExists(List<(SktID, SktID)> set, SktID id1, SktID id2) {
            foreach (var cSet in set) {
				SktID	id0_0		= cSet.Item1;
				SktID	id0_1		= cSet.Item2;
				if (id0_0 == id1 || id0_0 == id2) {
					if (id0_1 == id1 || id0_1 == id2) {
						return true;
					}
				}
			}
			
			return false;
		}

        /// <summary>
        /// Collects the roofs for this update and returns how many there are. With the
        /// RoofIntersectLevels preference, roofs from every level of the document are collected,
        /// not just this level's.
        /// </summary>
        private int GetClipRoofs(Level parent, IEnumerable< StdRoof2> levelRoofs, bool forceUpdate, out bool atLeastOneDirty) {
            atLeastOneDirty = false;
			IEnumerable< StdRoof2> roofs;
			if (parent.DocPrefs.RoofIntersectLevels) {
				roofs	= parent.Document.GetAllStdRoof2s();
			} else {
				roofs	= levelRoofs;
			}
			
			var roofsCount			= 0;
			// Minimum heights are reset and taken over all roofs, dirty or not.
			_minHeight		= double.MaxValue;
			_minEaveHeight	= double.MaxValue;

            foreach (var roof in roofs) {
				roofsCount++;
				// Forcing marks every roof dirty before the dirtiness check.
				if (forceUpdate) {
                    roof.SetDirty();
				}
				
                atLeastOneDirty = atLeastOneDirty || roof.Dirty;

                double elev				= roof.BaseElev;
				double roofHeight		= elev + roof.GetMinHeight();
				if (roofHeight < this._minHeight) {
                    this._minHeight		= roofHeight;
				}
				
				double eaveHeight		= elev + roof.GetHeightToEave(false, true);
                if (eaveHeight < this._minEaveHeight) {
                    this._minEaveHeight = eaveHeight;
                }
			}
			
            // When nothing is dirty, the count is returned but no clip roofs are built, and Update
            // then skips all work.
            if (!forceUpdate && !atLeastOneDirty) {
				return roofsCount;
			}

            // The roof sequence is enumerated a second time to build the clip entries with
            // footprint bounds.
            foreach (var roof in roofs) {
				BoundingCube	bCube		= ((GeomD) roof.GetFPPoly()).GetBoundingCube();

                var cr	= new Roof2.UPDATE_SURFACES.CLIP_ROOF {
					pRoof		= roof
				,	xyBounds	= bCube.GetRectXY()
				,	xzBounds	= bCube.GetRectXZ()
				};
				
                this._roofs.Add(cr);
			}

            return roofsCount;
		}
		
		/// <summary>
		/// Builds a clipping brush for every room in the document that has a ceiling and a
		/// non-empty room polygon.
		/// </summary>
		private void GetClipRooms(Base parent) {
            foreach (Room pRoom in parent.Document.GetAllRoomsNoInherited()  ) {
                var cr			= new Roof2.UPDATE_SURFACES.CLIP_ROOM();
				
				// Skip ceilings types that do not overlap with roofs anyways
				if (pRoom.CeilingType == CeilingTypeID.None) {
					continue;
				}
				
				Polygon rPoly			= pRoom.GetRoomPolygon(true, false);
				if (rPoly.Count == 0) {
					continue;
				}
				
				cr.pBrush				= this.clipper.GetRoomBrush( pRoom, rPoly);
				BoundingCube bCube		= pRoom.GetBoundingCube();
				cr.xyBounds				= bCube.GetRectXY();
				cr.xzBounds				= bCube.GetRectXZ();
				
				this._rooms.Add(cr);
			}
		}
		
		/// <summary>
		/// Builds the brushes and geometry of one roof and, when it is dirty, regenerates its faces
		/// first and puts the fresh face pieces into its subfaces.
		/// </summary>
		private void CreateGeometry(CLIP_ROOF pClipRoof) {
			if (pClipRoof.pRoof.Dirty) {
				pClipRoof.pRoof.GenerateFaces(this._roundSlopeLengths);
			}
			
			StdRoof2		roof		= (StdRoof2) pClipRoof.pRoof;
			
			double baseHeight			= roof.BaseElev;
			// With AutoExtendWalls, walls reach down to the lowest eave and lowest bottom of all
			// collected roofs; otherwise the bottom is this roof's minimum height less
			// RoofWallHeight.
			double roofHeight			= roof.AutoExtendWalls ? this._minEaveHeight : baseHeight + roof.GetMinHeight() - roof.RoofWallHeight;
			double roofMinHeight		= roof.AutoExtendWalls ? this._minHeight : baseHeight + roof.GetMinHeight() - roof.RoofWallHeight;
			
			// Without ExtendRoofWalls, the roof's own eave and minimum heights are used.
			if (!roof.ExtendRoofWalls) {
				roofHeight				= baseHeight + roof.GetHeightToEave(false, true);
				roofMinHeight			= baseHeight + roof.GetMinHeight();
			}
			
			// Example: base 3000, minimum height 500 and _minHeight 2500 give RoofWallHeight 1000.
			if (roof.AutoExtendWalls) { // update the roofwall heights
				roof.RoofWallHeight		= baseHeight + roof.GetMinHeight() - this._minHeight;
			}
			
			
			// Brush setup is not as simple as normal roofs.
			if (pClipRoof.pRoof.RoofType == RoofType.DutchHip) {
				// Used to clip the overhang lines and subsections
				INTERSECT_POLYGONS outIntPoly	= new ();
				CSG.GetDutchHipSolidGeometry(roof, roofMinHeight, pClipRoof.edgeGeometry, pClipRoof.dutchGableGeometry);
				// For a Dutch hip, the face geometry is the same collection as the edge geometry.
				pClipRoof.faceGeometry			= pClipRoof.edgeGeometry;
				
				// Brush for the adjoining eaves
				clipper.CreateEaveSections(roof, pClipRoof.edgeGeometry, pClipRoof.eaveBrushes);
				
				pClipRoof.pEdgeBrush.Add( this.clipper.GetBrush( pClipRoof.edgeGeometry));
				// Brush for the edge of dg
				pClipRoof.pDutchGableBrush				= this.clipper.GetBrush( pClipRoof.dutchGableGeometry);
				// brushes for clipping the understructure
				CSG.GetDutchHipSolidGeometry(roof, roofMinHeight, pClipRoof.understructureGeometry, outIntPoly, overlapOnly: true);
				pClipRoof.pUnderStructureBrush.Add( this.clipper.GetBrush( pClipRoof.understructureGeometry));
				
				// brush for clipping the walls/eaves
				CSG.GetDutchHipSolidGeometry(roof, roofHeight, pClipRoof.wallGeometry, outIntPoly, overlapOnly: true);
			} else {
				// An N-sided roof with any face on a concave corner takes the per-face
				// construction.
				bool isNSidedOnConcave = false;
                if (roof.RoofType == RoofType.N_Sided) {
                    var xx = roof.GetFaces();
                    for (int i = xx.Count, j = 0; j < i; j++) {
                        if (xx[j].OnConcave) isNSidedOnConcave = true;
                    }
                }

                if (roof.RoofType == RoofType.N_Sided && isNSidedOnConcave) {
					this.CreateNSidedGeometry(pClipRoof, roof, roofMinHeight, roofHeight);
				} else {
					CSG.GetFacePolygons2(roof, pClipRoof.faceGeometry);
					CSG.GetRoofSolidGeometry(roof, roofMinHeight, pClipRoof.faceGeometry, pClipRoof.edgeGeometry);
					this.clipper.CreateEaveSections( roof, pClipRoof.edgeGeometry, pClipRoof.eaveBrushes);
					
					pClipRoof.pEdgeBrush.Add( this.clipper.GetBrush(pClipRoof.edgeGeometry));
					
					CSG.GetRoofSolidGeometry( roof, roofMinHeight, pClipRoof.faceGeometry, pClipRoof.understructureGeometry, overlapOnly: true);
					pClipRoof.pUnderStructureBrush.Add( this.clipper.GetBrush(pClipRoof.understructureGeometry));
					
					CSG.GetRoofSolidGeometry( roof, roofHeight, pClipRoof.faceGeometry, pClipRoof.wallGeometry, overlapOnly: true);
					
					// An under-structure that is unusable but not self-intersecting gives no
					// brush, so UpdateRoofs falls back to null for it.
					if (!roof.USPolyUsable && !roof.USPolySelfIntersect) {
						pClipRoof.pUnderStructureBrush.Clear();
					}
				}
			}
			
			// Only dirty roofs get new subfaces; wall sections are not faces and are skipped.
			if (pClipRoof.pRoof.Dirty) {
                for (int j = 0; j < pClipRoof.faceGeometry.Count; j++) {
					INTERSECT_POLYGON ip		= pClipRoof.faceGeometry[j];

                    if (!ip.wallSection) {
						Face face				= pClipRoof.pRoof.GetFace( (SktFaceID) ip.id);
						if (face != null) {
							SubFace	subface	= new SubFace(ip.poly, face, pClipRoof.pRoof);
							
							face.GetSubfaces().Add(subface);
						}
					}
				}

                // Dutch gable pieces become subfaces too.
                if (pClipRoof.pRoof.RoofType == RoofType.DutchHip) {
                    for (int j = 0; j < pClipRoof.dutchGableGeometry.Count; j++) {
						INTERSECT_POLYGON ip		= pClipRoof.dutchGableGeometry[j];

						if (!ip.wallSection) {
							Face face				= pClipRoof.pRoof.GetFace( (SktFaceID) ip.id);
							if (face != null) {
								SubFace	subface	= new SubFace(ip.poly, face, pClipRoof.pRoof);
								
								face.GetSubfaces().Add(subface);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Builds N-sided geometry one face at a time. Each face gets its own edge, under-structure
		/// and boundary solids and its eave sections; faces are then clipped by other faces' eave
		/// sections, and wall sections are trimmed against other faces' boundaries.
		/// </summary>
		private void CreateNSidedGeometry(CLIP_ROOF pClipRoof, StdRoof2 pRoof2, double roofMinHeight /*floor of the roof bottom*/, double roofMinEaveHeight /*floor of the eave heights*/) {
            CSG.GetFacePolygons3(pRoof2, pClipRoof.faceGeometry);
            // The roof bottom is lowered to the lowest face point when a face dips below it.
            foreach (INTERSECT_POLYGON ip in pClipRoof.faceGeometry) {
                double height		= ip.poly.GetMinZ();
				if (height.LT( roofMinHeight)) {
					roofMinHeight		= height;
				}
			}
			
			// The solids that wall and roof faces are sliced off of
			double			level				= pRoof2.GetLevel().FloorElev;
			// The footprint offsets are computed without tracking walls.
			Polygon			fp					= pRoof2.GetFPPoly();
			uint[]			flags				= pRoof2.GetEdgeType(fp);
			double[]		fpOffsets			= pRoof2.GetEdgeOffsets(fp, flags, null);
			List<BRUSH>		surfaceBoundaries	= new List<BRUSH>();
			List<List<BRUSH>>	faceSections	= new List<List<BRUSH>>();
			var				edges0				= new List<INTERSECT_POLYGONS>();
			
			// Break the roof down into faces
            foreach (INTERSECT_POLYGON intPly in pClipRoof.faceGeometry) {
                // One face polygon at a time, as its own segment list.
                INTERSECT_POLYGONS Segments		= new INTERSECT_POLYGONS {
					intPly
				};
				
				Polygon polyX					= new Polygon(intPly.poly);
				INTERSECT_POLYGONS edges		= new INTERSECT_POLYGONS();
				double height					= level + pRoof2.GetMaxHeight();
				// The face's edge solid runs from level floor plus maximum roof height down to the
				// roof bottom.
				CSG.CreateRoofSolidGeometry(height, roofMinHeight, Segments, edges, polyX);
				pClipRoof.pEdgeBrush.Add(this.clipper.GetBrush(edges, true));
				
				// The face outline is made clockwise before offsets are mapped to its sides.
				if (polyX.IsCCWXY()) {
					polyX.Reverse();
				}
				
				// Get offsets (for creating understructure)
				GetEdgeOffsetsForFace(fpOffsets, flags, fp, polyX, out double[] faceFPOffsets, out uint[] faceFPFlags, out int[] faceFPIndex);
				// The face outline is offset by the overhangs of the footprint sides it lies on;
				// sides not on the footprint get 0.
				Polygon newPoly2				= Polygon.CalcOffsetPoly(polyX, faceFPOffsets, out bool _);

                // Create Understructure Geometry from the offset face poly
                INTERSECT_POLYGONS		underStructureConstraint		= new INTERSECT_POLYGONS();
				// The under-structure solid of each face is built from the offset outline.
				CSG.CreateRoofSolidGeometry(height, roofMinHeight, Segments, underStructureConstraint, newPoly2);
				pClipRoof.pUnderStructureBrush.Add( this.clipper.GetBrush(underStructureConstraint, true));

				// The offset outline is made clockwise as well.
				if (newPoly2.IsCCWXY()) {
					newPoly2.Reverse();
				}

                // Surface boundaries, so that we only cut off faces that belong to a specific face
				INTERSECT_POLYGONS temp			= new ();
				CSG.CreateRoofSolidGeometry(height, roofMinEaveHeight, Segments, temp, newPoly2);

                // Wall-section ids are changed from face-side indexes to footprint-side indexes;
                // face sides not on the footprint map to -1.
                foreach (INTERSECT_POLYGON ip0 in temp) {
					if (ip0.wallSection && ip0.id < faceFPIndex.Length && ip0.id >= 0) {
						ip0.id = faceFPIndex[ip0.id];
					}
				}
			
				// edges0 and surfaceBoundaries are indexed by face, in face-geometry order.
				edges0.Add(temp);
				surfaceBoundaries.Add(this.clipper.GetBrush(temp, true));

				Face face					= pRoof2.GetFace( (SktFaceID) intPly.id);
				if (newPoly2.IsCCWXY()) {
					newPoly2.Reverse();
				}

                // Create Eave Sections
                List<BRUSH>		eaveBrushes		= new List<BRUSH>();
				// Eave sections are built for this face alone from its outline, offset outline,
				// side types and offsets.
				clipper.CreateEaveSections( new List<Face> {face}, polyX, newPoly2, faceFPFlags, faceFPOffsets, Segments, eaveBrushes);
				faceSections.Add(eaveBrushes);
			}
			
            // Each face is clipped by the eave sections of every other face, on only the pieces
            // each section overlaps.
            int n				= pClipRoof.faceGeometry.Count;
            INTERSECT_POLYGONS faceGeom		= new INTERSECT_POLYGONS();
            for (int i = 0; i < n; i++) {
                INTERSECT_POLYGONS faceIntPoly0		= new INTERSECT_POLYGONS {
					pClipRoof.faceGeometry[i]
				};
				
                for (int j = 0; j < faceSections.Count; j++) {
                    if (i != j) {
                        foreach (BRUSH faceBrush in faceSections[j]) {
							INTERSECT_POLYGONS temp		= new INTERSECT_POLYGONS();
                            for (int k = 0; k < faceIntPoly0.Count; k++) {
                                if (clipper.Overlap(faceBrush, faceIntPoly0[k])) {
									temp.Add( faceIntPoly0[k]);
									faceIntPoly0.RemoveAt(k);
									k--;
								}
							}
							
							clipper.Intersect( faceBrush, temp, true);
                            faceIntPoly0.AddRange(temp);
                        }
                    }
				}
				
				faceGeom.AddRange(faceIntPoly0);
			}
			
			// The face geometry is replaced by the clipped pieces.
			pClipRoof.faceGeometry	= faceGeom;
            for (int i = 0; i < edges0.Count; i++) {
                for (int j = 0; j < surfaceBoundaries.Count; j++) {
                    if (i != j) {
                        // Each face's wall sections have every other face's boundary cut away,
                        // inverted; whatever remains becomes wall geometry.
                        clipper.Intersect(surfaceBoundaries[j], edges0[i], invert: true);
                    }
                }
				
				if (edges0[i].Count > 0) {
					pClipRoof.wallGeometry.AddRange(edges0[i]);
				}
			}
		}

        /// <summary>
        /// Maps each side of a face polygon to the first footprint side it lies on, and copies that
        /// side's offset and type with its index. For example, a face side lying on footprint side
        /// 2 gets fpOffsets[2], type flags[2] and mapping 2.
        /// </summary>
        public static void GetEdgeOffsetsForFace(double[] pRoofEdgeOffsets, uint[] edgeTypes, Polygon roofFP, Polygon facePoly, out double[] faceOffsets, out uint[] faceTypes, out int[] faceToRoofFPMapping) {

            faceOffsets             = new double[facePoly.Count];
            faceTypes               = new uint[facePoly.Count];
            faceToRoofFPMapping     = new int[facePoly.Count];

			for (int i = 0; i < facePoly.Count; i++) {
				bool found			= false;
				LineSeg fpLine		= facePoly.GetSide(i);
				
				for (int j = 0; j < roofFP.Count; j++) {
					LineSeg heapFPLine	= roofFP.GetSide(j);
					if (fpLine.IsSegOnSegXY(heapFPLine)) {
						found				= true;
						faceOffsets[i]			= pRoofEdgeOffsets[j];
						faceToRoofFPMapping[i]	= j;
						faceTypes[i]			= edgeTypes[j];
						break;
					}
				}

				// A side on no footprint side gets offset 0, type 0 and mapping -1.
				if (!found) {
					faceOffsets[i]			= 0;
					faceToRoofFPMapping[i]	= -1;
					faceTypes[i]			= 0;
				}
			}
		}
	}
	#endregion
}
