/*
 * Implements the shared state and geometry of a sketch wall: a four-point center polygon, a vertex
 * ID at each end, a room ID on each side, a word of per-wall flag bits, framing and lining
 * settings, and an optional arc set by a control point. Child WallSurface objects hold the two
 * faces, which InitRawSurfaces rebuilds from the center polygon, thickness, ceiling heights and
 * room bases. CreatePlanPolys and the arc helpers cut the plan outline around openings taken from
 * this wall and from snapped exterior surfaces. Setting Dirty to true drops the plan polygons,
 * render lists, framing caches and cached length state, so most edits end that way and the next
 * draw rebuilds them. Properties pass through GetProperties, GetProperty and SetProperty, and
 * persistence through Read, Write, CopyFrom and ConvertClientData.
 */
namespace Sketch.Busi
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Sketch.CoreInterface;
	using Sketch.CoreEnumerations;
	using Sketch.Utils;
	using Sketch.Sys;
	using Sketch.Interface;
	using Sketch.Interface.Extras;
	using Sketch.Data.Res;

	/// <summary>
	/// Abstract base for the wall kinds. Behaviour for roof, railing, fence, sector and staircase
	/// walls is picked inside these methods by IsA checks rather than by overrides. Subclasses
	/// supply the room, group, sheathing, exterior-side and opening-height queries.
	/// </summary>
	[Serializable()]
	public abstract class WallBase : Dimensioned, IDumpableObject
	{
		// default flags
		const uint DFLT_FLAGS = 0x03200000u;

		// The bits of _flags that InternalFlags and FlagBit (Wall) name. Their values are assigned
		// here: the tree holds them nowhere. Known from the code: IsOnWall is 0x100 (Wall.IsOnWall),
		// the four end caps are 0x20000..0x100000 (DrawEndCapsStraightWall, Wall's 0x1E0000); the
		// low 16 bits are the ones copied and kept on load, the upper ones are per-instance state.
		// The rest take free bits, apart from the default bits 0x17000000 and 0x03200000.
		[Flags]
		protected enum InternalFlags : uint
		{
			/// <summary>
			/// IsArcedWallIncludeDegenerate tests only this bit. IsArcedWall also needs an arc
			/// height above 0 and a wall no shorter than its thickness.
			/// </summary>
			IsArcedWall = 0x1,
			/// <summary>
			/// TransformElevationObjects sets this bit on a forward transform and clears it on a
			/// reverse one.
			/// </summary>
			ViewedInElevation = 0x2,
			/// <summary>
			/// Chooses the side ViewedSurface reports: set means side 1, clear means side 0.
			/// </summary>
			SURF1_VIEWED = 0x4,
			/// <summary>
			/// Read by HasRightAngleIntersection. The first digit is the side and the second the
			/// end, so HasRightAngle10 means side 1 at end 0.
			/// </summary>
			HasRightAngle00 = 0x400,
			HasRightAngle01 = 0x800,
			HasRightAngle10 = 0x1000,
			HasRightAngle11 = 0x2000,
			/// <summary>
			/// InitRawSurfaces returns before rebuilding anything only when both inhibit bits are
			/// on. InhibitSurfCalc sets one bit per call.
			/// </summary>
			SurfaceCalcInhibit0 = 0x10000,
			/// <summary>
			/// Cap bits per end and side, as AddCap assigns them: SouthStart0 is end 0 side 0,
			/// SouthEnd0 is end 0 side 1, NorthEnd0 is end 1 side 0 and NorthStart0 is end 1 side
			/// 1.
			/// </summary>
			IsCapped0SouthStart0 = 0x20000,
			IsCapped0SouthEnd0 = 0x40000,
			IsCapped1NorthEnd0 = 0x80000,
			IsCapped1NorthStart0 = 0x100000,
			/// <summary>
			/// IsCapped tests this mask for end 0 and CapEnd sets the whole mask. InitRawSurfaces
			/// clears both masks on every rebuild.
			/// </summary>
			IsCapped0Mask = IsCapped0SouthStart0 | IsCapped0SouthEnd0,
			IsCapped1Mask = IsCapped1NorthEnd0 | IsCapped1NorthStart0,
			SurfaceCalcInhibit1 = 0x400000,
			/// <summary>
			/// Read by GetTempDisplay. DrawSegments skips a wall with this bit on unless the
			/// display flags carry bit 0x1.
			/// </summary>
			TemporarilyHidden = 0x800000,
			/// <summary>
			/// IsSurfaceValid writes its side-0 result here and its side-1 result into
			/// IsInWrongOrder1.
			/// </summary>
			IsInWrongOrder0 = 0x8000000,
			IsInWrongOrder1 = 0x20000000,
		}

		// The framing textures DrawFraming takes. No version holds the names: Framing is texture
		// slot 5, the one Level's roof framing scales its framing cubes by; Builtin, for metal
		// studs, is no texture (0), as the metal framing takes its silver colour.
		private static class TexturePackID
		{
			public const int Builtin = 0;
			public const int Framing = 5;
		}

		[Flags]
		protected enum FlagBit : uint
		{
			IsRoof = 0x8,
			WallEndAttached = 0x10,
			End0Attached = 0x20,
			End1Attached = 0x40,
			IsRefObjEdge = 0x80,
			IsOnWall = 0x100,
			IsHole = 0x200,
		}

		/// <summary>
		/// So we can have an option that allows the user to eliminate and include walls whose height is less than this number.
		/// </summary>
		public const double VERY_THIN_WALL = 2.5 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;     // 2.5 in.

		/// <summary>
		/// Division value passed to GetPointsOnArc when arc centers and validation outlines are
		/// split into facets. UpdateSurfacePt scales it by the radius ratio for offset arcs.
		/// </summary>
		public const double ArcDivs = 1524.0;          // 5 ft.  2.5 inch max deviation for 40' diameter circle

		/// <summary>
		/// Built once for the class. AddToTypeIDs adds Dimensioned's IDs first and then WallBase,
		/// so IsA checks see the whole chain.
		/// </summary>
		static readonly TypeIDs _typeIDs = InitTypeIDs();

		/// <summary>
		/// Points 0 and 3 belong to end 0 and points 1 and 2 to end 1 (see MoveEnd). P0 and P1 are
		/// the base-line ends that length, normal and arc geometry are taken from. The polygon
		/// starts as four origin points.
		/// </summary>
		Polygon _centerPoly;
		protected WallConstructionID _wallConstruction;
		protected FramingCenterID _studCenter;
		protected FramingCenterID _metalStudCenter;
		/// <summary>
		/// Persist name of the stud item. While _studSizeAuto is set, it holds the concrete size
		/// GetAutoStudSize resolved, not the auto option itself.
		/// </summary>
		protected string _studSize;
		protected string _metalStudSize;
		protected string _headTrack;
		protected string _floorTrack;
		protected string _masonryFinish;
		/// <summary>
		/// True when the user chose the auto stud option. Thickness or construction changes then
		/// recompute _studSize.
		/// </summary>
		protected bool _studSizeAuto;
		protected FrameWallTrimmerStyleID _trimmerStyle;
		protected string _headerSize;
		/// <summary>
		/// Holds the InternalFlags state (arc, caps, inhibit, hidden and order bits). It is copied
		/// and persisted as one value.
		/// </summary>
		protected uint _flags;
		protected double _thickness;
		protected bool _bearing;

		protected PointD _arcCntrlPt;           // control point for wall arc (outside wall)
		/// <summary>
		/// When set, exterior-facing or deck-facing surfaces are pushed down by
		/// _extendExtSurfDownLength in TranslateBasedOnRooms. The public getter also reports false
		/// for older deck walls.
		/// </summary>
		protected bool _extendExtSurfDown;
		protected double _extendExtSurfDownLength;

		bool _railing;					// replacement for deck rail item
		string _cavityLWBlock = string.Empty;
		string _cavityInsulation = string.Empty;
		string _cavityBrickFacing = string.Empty;

		/// <summary>
		/// Per-end ID of a colinear neighbouring wall, set through SetColinearWallID and carried
		/// over by CopyFrom.
		/// </summary>
		SktID _colinearWall0;
		SktID _colinearWall1;
		/// <summary>
		/// Sheathing values copied into a surface only when GetSurface has to create that surface.
		/// </summary>
		string _sheathing0;
		string _sheathing1;

		/// <summary>
		/// Forward and reverse elevation transforms. The public properties hand out copies, so
		/// callers never hold these instances.
		/// </summary>
		protected Transform _trans;
		protected Transform _revTrans;

		/// <summary>
		/// Plan framing marks cached by CacheXPoints. Each wood item adds four points (two X lines)
		/// and each metal item adds six (a five-line channel). Setting Dirty empties the cache.
		/// </summary>
		protected PointDs _xPts;					// points, t0 is screen x, t1 is screen y

		/// <summary>
		/// Surface heights per side, measured from the center polygon's base z. SetSurfaceHeight
		/// keeps both sides equal while the other side has no room.
		/// </summary>
		double _surfaceHeight0;
		double _surfaceHeight1;
		/// <summary>
		/// Per-side z offsets applied in TranslateBasedOnRooms. SetSurfaceBase is empty here, so
		/// only subclasses or CopyFrom change them.
		/// </summary>
		protected double _surfaceBase0;
		protected double _surfaceBase1;

		/// <summary>
		/// Cap end points, named end then side (_capPoint01 is end 0, side 1). The end-cap drawing
		/// methods draw one when its matching cap bit is on.
		/// </summary>
		PointD _capPoint00;
		PointD _capPoint01;
		PointD _capPoint10;
		PointD _capPoint11;

		/// <summary>
		/// Plan outline pieces between openings, created lazily. Dirty and ClearDrawingCache empty
		/// the list, so CreatePlanPolys runs again on the next request.
		/// </summary>
		Polygons _planPolys;
		/// <summary>
		/// Per-side room IDs kept apart from Room0 and Room1 and reached only through
		/// GetLastGoodRoomID and SetLastGoodRoomID.
		/// </summary>
		SktID _lastGoodRoom0;
		SktID _lastGoodRoom1;
		/// <summary>
		/// Cached answer of IsZeroLength. UNKNOWN forces a new measurement, and Dirty resets the
		/// value to UNKNOWN.
		/// </summary>
		LENGTH_STATE _lengthState;

		protected PointD _arcCenter;		// center of arc that forms wall
		/// <summary>
		/// -1 until CalculateArc runs, which derives it from the half-chord and the arc height.
		/// </summary>
		protected double _arcRadius;		// radius of arc that forms wall
		/// <summary>
		/// Distance from the chord midpoint to the control point. -1 means not yet calculated and 0
		/// means flat; IsArcedWall needs a value above 0.
		/// </summary>
		protected double _arcHeight;		// actual height of arc
		/// <summary>
		/// Signed height that MoveEnd saves for a revert. The magnitude is the height, and a
		/// negative sign records a concave arc.
		/// </summary>
		protected double _oldArcHeight;

		protected Polygons _arcCenterPolys;		// middle of wall (used for 3D)
		/// <summary>
		/// 3D framing quads built by CacheFraming and reused until ClearFramingDrawingCache sets
		/// the field to null.
		/// </summary>
		protected RenderPrimitiveBatch _framingRenderQuads;

		#region Abstract members

		public abstract bool IsMissing();

		public abstract void SetIsMissing( bool value );

		public abstract string GetSheathing( int side );

		public abstract void GetElevationTransforms( Transform trans, Transform revTrans, int surface );

		public abstract bool IsExterior( out int extSide );

		public abstract Room GetRoom( int side );

		/// <summary>
		/// Names of the two surface (side) indexes, 0 and 1, that WorkspaceController (289) picks
		/// surfaces and rooms by. No version held it; assumed from that caller, which pairs
		/// SURFACE_EXTERIOR with side 0 ("surface0") and SURFACE_INTERIOR with side 1. Which side
		/// really faces out is IsExterior's answer, not these names.
		/// </summary>
		public enum SurfaceIndexes
		{
			SURFACE_EXTERIOR = 0,
			SURFACE_INTERIOR = 1,
		}

		public abstract Group GetGroup( int side );

		public abstract double GetMaxOpeningHeight();

		#endregion Abstract members

		/// <summary>
		/// Room on side 0, the side whose surface CreateVisibleSurfaces offsets along GetNormal.
		/// SktID.None when there is no room.
		/// </summary>
		public SktID Room0 { get; protected set; }

		public SktID Room1 { get; protected set; }

		/// <summary>
		/// Vertex at end 0. MoveEnd and SetEnd compare a vertex ID with V0 and then V1 to choose
		/// the end.
		/// </summary>
		public SktID V0 { get; protected set; }

		public SktID V1 { get; protected set; }

		protected static void AddToTypeIDs( TypeIDs typeIDs )
		{
			Dimensioned.AddToTypeIDs( typeIDs );
			typeIDs.Add( TypeID.WallBase );
		}

		static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs( typeIDs );
			return typeIDs;
		}

		/// <summary>
		/// Uses WallBase's own type list. Subclasses that have their own TypeIDs call the
		/// four-argument form.
		/// </summary>
		protected WallBase( ObjectsContainer container, TypeID objType, SktID objID )
			: this( container, objType, objID, _typeIDs )
		{
		}

		/// <summary>
		/// Sets framing, cavity and geometry defaults and pulls default item names from the host
		/// price list when one exists. Railing walls get the railing height instead of the ceiling
		/// height.
		/// </summary>
		protected WallBase( ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs )
			: base( container, objType, objID, typeIDs )
		{
			_flags = DFLT_FLAGS;
			_studCenter = FramingCenterID.FRMC_SIXTEEN;
			_trimmerStyle = FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER;
			_wallConstruction = WallConstructionID.WC_NONE;
			_thickness = DimDefs.DefaultWallThickness;
			_bearing = false;
			_extendExtSurfDown = true;
			_extendExtSurfDownLength = 1524.0;     // 5 ft.
			_lengthState = LENGTH_STATE.UNKNOWN;

			IHost iHost = Host;
			// With no price list, the stud and header sizes stay null and the other names get
			// NONE_OPTION below.
			IPriceList pl = iHost.GetIPriceList( false );
			if( pl != null )
			{
				string profileCode = iHost.ProfileCode;
				ISketchTranslator translator = iHost.Translator;
				// If the default is the auto option, the StudSize setter resolves a concrete size
				// through GetAutoStudSize. That call reads Thickness, so _thickness must already
				// be set above.
				StudSize = pl.GetDefaultPersistName( "SKDDWS", profileCode, translator );
				_headerSize = pl.GetDefaultPersistName( "SKDDWH", profileCode, translator );
				MetalStudSize = pl.GetDefaultPersistName( "SKDDMS", profileCode, translator );
				HeadTrack = pl.GetDefaultPersistName( "SKDDMSHT", profileCode, translator );
				FloorTrack = pl.GetDefaultPersistName( "SKDDMSFT", profileCode, translator );
				MasonryFinish = pl.GetDefaultPersistName( "SKDDMF", profileCode, translator );
			}

			_cavityBrickFacing = DataDrivenMethods.NONE_OPTION;
			_cavityInsulation = DataDrivenMethods.NONE_OPTION;
			_cavityLWBlock = DataDrivenMethods.NONE_OPTION;
			_metalStudSize = DataDrivenMethods.NONE_OPTION;
			_headTrack = DataDrivenMethods.NONE_OPTION;
			_floorTrack = DataDrivenMethods.NONE_OPTION;
			_metalStudCenter = FramingCenterID.FRMC_SIXTEEN;
			_masonryFinish = DataDrivenMethods.NONE_OPTION;

			_framingRenderQuads = null;
			_xPts = new PointDs();

			Room0 = Room1 = SktID.None;
			V0 = V1 = SktID.None;

			// Four coincident origin points give MoveEnd and CreateVisibleSurfaces the index slots
			// they address before the real ends are set.
			_centerPoly = new Polygon( PointD.Origin, PointD.Origin, PointD.Origin, PointD.Origin );

			// Railing walls start at the railing height; every other kind starts at the ceiling
			// height.
			if( IsA( TypeID.RailingWall ) )
			{
				_surfaceHeight0 = DimDefs.DefaultRailingHeight;
				_surfaceHeight1 = DimDefs.DefaultRailingHeight;
			}
			else
			{
				_surfaceHeight0 = DimDefs.DefaultCeilingHeight;
				_surfaceHeight1 = DimDefs.DefaultCeilingHeight;
			}
			_surfaceBase0 = 0.0;
			_surfaceBase1 = 0.0;
			_sheathing0 = string.Empty;
			_sheathing1 = string.Empty;
			_colinearWall0 = SktID.None;
			_colinearWall1 = SktID.None;
			_lastGoodRoom0 = SktID.None;
			_lastGoodRoom1 = SktID.None;

			_arcCntrlPt = PointD.Origin;
			_arcCenter = PointD.Origin;
			// -1 marks the arc as not calculated. GetArcCenter and GetArcRadius call CalculateArc
			// when they see it, and InitRawArcSurf recalculates when the height is negative.
			_arcRadius = -1.0;
			_arcHeight = -1.0;
			_oldArcHeight = -1.0;

			// Starts empty rather than null, so the snap-record methods can call IsEmpty,
			// AppendUnique and Clear without a null check.
			SharedSnapRecordIDs = new SktIDs();

			// Clears bit 0x100, the value FlagBit names IsOnWall.
			SktMath.AssignFlag( ref _flags, 0x00000100u, false );
			// The Dirty override also clears plan polygons and framing caches, which are still
			// empty at this point.
			Dirty = true;

			Code = "W";
			// When loading, Name and ShowLabel come from the stream, so these defaults are written
			// only for walls created in code.
			if( !container.IsReading )
			{
				Name = Code;
				ShowLabel = false;
			}
		}

		#region Plan and arc polygon containers

		/// <summary>
		/// Creates the list on first use. Callers append outline pieces in order along the wall.
		/// </summary>
		protected void AddPlanPoly( Polygon newPoly )
		{
			if( _planPolys == null )
			{
				_planPolys = new Polygons();
			}
			_planPolys.Add( newPoly );
		}

		protected void ClearPlanPolys()
		{
			_planPolys?.Clear();
		}

		/// <summary>
		/// A list that was never created counts as empty, the same as an empty one. Callers use
		/// this to decide whether to rebuild.
		/// </summary>
		protected bool IsPlanPolysEmpty()
		{
			return _planPolys == null || _planPolys.Count == 0;
		}

		protected void AddArcCenterPoly( Polygon newPoly )
		{
			if( _arcCenterPolys == null )
			{
				_arcCenterPolys = new Polygons();
			}
			_arcCenterPolys.Add( newPoly );
		}

		protected void ClearArcCenterPolys()
		{
			_arcCenterPolys?.Clear();
		}

		protected bool IsArcCenterPolysEmpty()
		{
			return _arcCenterPolys == null || _arcCenterPolys.Count == 0;
		}

		/// <summary>
		/// Builds one polygon per arc from the arced surface polygons that lie between the arc's end points.
		/// </summary>
		static Polygons GetPolysFromArcsAndPolys( List<Arc> arcs, Polygons polys )
		{
			// For each arc, finds the surface polygon whose first side holds the arc start and the
			// one holding its end. It then chains the base points of those polygons into one
			// polyline from start to end.
			Polygons result = new Polygons();
			for( int i = 0; i < arcs.Count; i++ )
			{
				Arc arc = arcs[i];
				PointD startPt = PointD.Origin;
				PointD endPt = PointD.Origin;
				int startIndex = -1;
				int endIndex = -1;

				for( int j = 0; j < polys.Count; j++ )
				{
					LineSeg side = polys[j].GetSide( 0 );
					// A t within 0..1, allowing 0.1 slack, plus a snap closer than the radius,
					// counts as a hit. A later polygon that also matches replaces the earlier hit
					// until both ends are found and the loop stops.
					double startT = side.SnapPoint( arc.StartPt, out PointD snapPt, 1e-6 );
					double radius = arc.Radius;
					if( SktMathExt.Range0_1( startT, 0.1 ) && snapPt.Distance2D( arcs[i].StartPt ) < radius )
					{
						startPt = snapPt;
						startIndex = j;
					}
					if( SktMathExt.Range0_1( side.SnapPoint( arc.EndPt, out snapPt, 1e-6 ), 0.1 ) && snapPt.Distance2D( arcs[i].EndPt ) < radius )
					{
						endPt = snapPt;
						endIndex = j;
					}
					if( startIndex != -1 && endIndex != -1 )
					{
						break;
					}
				}

				// When an end is never found, its point stays at the origin.
				Polygon poly = new Polygon();
				poly.AddPoint( startPt );
				PointD lastPt = startPt;
				// Adds P0 and P1 of polygons startIndex up to endIndex-1, skipping a point equal
				// to the last one added so shared corners appear once. For example, a start in
				// polygon 2 and an end in polygon 4 adds the points of polygons 2 and 3, followed
				// by the end snap.
				for( int k = startIndex; k < endIndex; k++ )
				{
					PointD p0 = polys[k].P0;
					PointD p1 = polys[k].P1;
					if( p0 != lastPt )
					{
						poly.AddPoint( p0 );
					}
					if( p1 != p0 )
					{
						poly.AddPoint( p1 );
					}
					lastPt = p1;
				}
				poly.AddPoint( endPt );
				result.Add( poly );
			}
			return result;
		}

		/// <summary>
		/// Builds the plan outline of an arced wall as one closed polygon per solid stretch between
		/// openings: the side-0 polyline forward, then the side-1 polyline in reverse.
		/// </summary>
		void CreateArcPlanPolys()
		{
			Arc baseArc = GetArcInfo();
			Arc front = GetArcInfo( 0 );
			Arc back = GetArcInfo( 1 );
			Arc curFront = front;
			Arc curBack = back;
			List<Arc> frontArcs = new List<Arc>();
			List<Arc> backArcs = new List<Arc>();

			// Each opening splits both surface arcs in turn. a is the piece before the opening, c
			// the piece across it (not kept), and b the rest, which the next opening splits again.
			List<double[]> arcOpens = GetArcOpeningInfo();
			if( arcOpens != null )
			{
				foreach( double[] openingValues in arcOpens )
				{
					PointD s = baseArc.GetPointByT( openingValues[0] );
					PointD e = baseArc.GetPointByT( openingValues[1] );

					curFront.SplitArcOnPoints( s, e, out Arc a, out Arc c, out Arc b );
					frontArcs.Add( a );
					curFront = b;

					curBack.SplitArcOnPoints( s, e, out a, out c, out b );
					backArcs.Add( a );
					curBack = b;
				}
			}
			frontArcs.Add( curFront );
			backArcs.Add( curBack );

			Polygons frontSurfacePolys = GetSurface( 0 ).GetArcedSurfacePolys();
			Polygons frontPolys = GetPolysFromArcsAndPolys( frontArcs, frontSurfacePolys );
			Polygons backSurfacePolys = GetSurface( 1 ).GetArcedSurfacePolys();
			Polygons backPolys = GetPolysFromArcsAndPolys( backArcs, backSurfacePolys );

			// Pairs front and back pieces by index. The first piece starts at one base-line end
			// and the last ends at the other; the ends are swapped for a concave arc because
			// GetArcInfo then runs from end 1 to end 0.
			for( int i = 0; i < frontPolys.Count && i < backPolys.Count; i++ )
			{
				Polygon planPoly = new Polygon();
				if( i == 0 )
				{
					PointD bl = GetBaseLineEndPoint( IsArcConcave() ? 1 : 0 );
					planPoly.AddPoint( bl );
				}
				planPoly.AddPoints( frontPolys[i] );
				if( i == frontPolys.Count - 1 )
				{
					PointD bl = GetBaseLineEndPoint( IsArcConcave() ? 0 : 1 );
					planPoly.AddPoint( bl );
				}
				Polygon backPoly = backPolys[i];
				// Back points go in reverse, so the outline runs out along the front and returns
				// along the back without crossing itself.
				for( int j = backPoly.Count - 1; j >= 0; j-- )
				{
					PointD pt = backPoly[j];
					planPoly.AddPoint( pt );
				}
				AddPlanPoly( planPoly );
			}
		}

		static void GenerateArcPolys( in Arc arc, double arcDivs, double basez, Polygons arcPolys )
		{
			GenerateArcPolys( in arc, arcDivs, basez, arcPolys, null );
		}

		/// <summary>
		/// Splits the arc into points and turns each consecutive pair into a quad (p0, p1, p1, p0)
		/// lying flat at basez. Points 2 and 3 are the top corners that callers lift later, so n
		/// arc points give n-1 quads.
		/// </summary>
		static void GenerateArcPolys( in Arc arc, double arcDivs, double basez, Polygons arcPolys, PointD? midPt )
		{
			arcPolys.Clear();
			GeomD points = new GeomD();
			Arc arcCopy = arc;
			arcCopy.GetPointsOnArc( arcDivs, points, midPt );

			int count = points.Count;
			for( int i = 0; i < count - 1; i++ )
			{
				points.GetSide( i, out PointD p0, out PointD p1 );
				p0 = p0.SetZ( basez );
				p1 = p1.SetZ( basez );
				Polygon poly = new Polygon( p0, p1, p1, p0 );
				arcPolys.Add( poly );
			}
		}

		/// <summary>
		/// Returns the sorted, merged start and end t values of the openings along the arc.
		/// </summary>
		List<double[]> GetArcOpeningInfo()
		{
			// Returns null, not an empty list, for a wall that is not truly arced; callers then
			// treat it as having no openings to split at.
			if( !IsArcedWall ) return null;

			Arc arc = GetArcInfo();
			List<double[]> openings = new List<double[]>();
			// Covers this wall's openings plus overlapping ones from snapped exterior surfaces;
			// invalid openings are skipped.
			foreach( WallOpening wo in GetAllOverlappingWallOpenings() )
			{
				if( wo.IsValid )
				{
					PointD p0 = wo.GetBaseLineEndPoint( 0 );
					PointD p1 = wo.GetBaseLineEndPoint( 1 );
					// Each opening's base-line ends become t values on the center arc, ordered low
					// to high, since an opening may be drawn in either direction.
					double t0 = arc.T( p0 );
					double t1 = arc.T( p1 );
					double[] values = new double[2];
					values[0] = Math.Min( t0, t1 );
					values[1] = Math.Max( t0, t1 );

					// Insertion sort by start t. The new pair goes before the first entry with a
					// larger start, so equal starts keep their arrival order.
					int insertAt = 0;
					for( ; insertAt < openings.Count; insertAt++ )
					{
						if( values[0] < openings[insertAt][0] )
						{
							break;
						}
					}
					openings.Insert( insertAt, values );
				}
			}

			// merge overlapping openings
			for( int i = 0; i < openings.Count - 1; i++ )
			{
				// Two pairs merge only when the current end lies strictly past the next start, and
				// the merge is written into the current pair in place. For example, [0.2, 0.4] and
				// [0.35, 0.5] become [0.2, 0.5], while [0.2, 0.4] and [0.4, 0.6] stay apart.
				double[] cur = openings[i];
				double[] next = openings[i + 1];
				if( cur[1] > next[0] )
				{
					if( cur[1] < next[1] )
					{
						cur[1] = next[1];
					}
					openings.RemoveAt( i + 1 );
				}
			}
			return openings;
		}

		#endregion Plan and arc polygon containers

		#region Lining helpers

		/// <summary>
		/// Finds the option whose persist name matches the board of the lined side or sides. When
		/// both sides are lined with different boards, it sets isMultiple and shows side 0's board.
		/// </summary>
		SKDDItem GetWallLiningBoard( out bool isMultiple, Property prop )
		{
			string persistName = string.Empty;
			isMultiple = false;
			ISketchTranslator translator = Host.Translator;
			WallSurface ws0 = GetSurface( 0 );
			WallSurface ws1 = GetSurface( 1 );

			// LiningConstID combines the two surfaces' settings. Any combination it cannot name
			// maps to None, which leaves persistName empty.
			switch( LiningConstID )
			{
				case LiningConstructionID.None:
					break;
				case LiningConstructionID.Both:
					persistName = ws0.LiningBoard;
					if( persistName != ws1.LiningBoard )
					{
						isMultiple = true;
					}
					break;
				case LiningConstructionID.Side0:
					persistName = ws0.LiningBoard;
					break;
				case LiningConstructionID.Side1:
					persistName = ws1.LiningBoard;
					break;
				default:
					isMultiple = true;
					break;
			}

			// With no matching option, a new empty item is returned rather than null, so callers
			// can assign it directly.
			SktListItem[] options = prop.GetOptions();
			if( options != null && options.Length != 0 )
			{
				foreach( SktListItem option in options )
				{
					if( option.Item is SKDDItem item && item.PersistName == persistName )
					{
						return item;
					}
				}
			}
			return new SKDDItem( translator );
		}

		/// <summary>
		/// Writes the board to the surface or surfaces the current lining covers. With None,
		/// nothing changes.
		/// </summary>
		void SetWallLiningBoard( string value )
		{
			switch( LiningConstID )
			{
				case LiningConstructionID.Side0:
					GetSurface( 0 ).LiningBoard = value;
					break;
				case LiningConstructionID.Side1:
					GetSurface( 1 ).LiningBoard = value;
					break;
				case LiningConstructionID.Both:
					GetSurface( 0 ).LiningBoard = value;
					GetSurface( 1 ).LiningBoard = value;
					break;
			}
		}

		/// <summary>
		/// Same lookup as GetWallLiningBoard, applied to each surface's finish.
		/// </summary>
		SKDDItem GetWallLiningFinish( out bool isMultiple, Property prop )
		{
			string persistName = string.Empty;
			isMultiple = false;
			ISketchTranslator translator = Host.Translator;
			WallSurface ws0 = GetSurface( 0 );
			WallSurface ws1 = GetSurface( 1 );

			switch( LiningConstID )
			{
				case LiningConstructionID.None:
					break;
				case LiningConstructionID.Both:
					persistName = ws0.LiningFinish;
					if( persistName != ws1.LiningFinish )
					{
						isMultiple = true;
					}
					break;
				case LiningConstructionID.Side0:
					persistName = ws0.LiningFinish;
					break;
				case LiningConstructionID.Side1:
					persistName = ws1.LiningFinish;
					break;
				default:
					isMultiple = true;
					break;
			}

			SktListItem[] options = prop.GetOptions();
			if( options != null )
			{
				foreach( SktListItem option in options )
				{
					if( option.Item is SKDDItem item && item.PersistName == persistName )
					{
						return item;
					}
				}
			}
			return new SKDDItem( translator );
		}

		void SetWallLiningFinish( string value )
		{
			switch( LiningConstID )
			{
				case LiningConstructionID.Side0:
					GetSurface( 0 ).LiningFinish = value;
					break;
				case LiningConstructionID.Side1:
					GetSurface( 1 ).LiningFinish = value;
					break;
				case LiningConstructionID.Both:
					GetSurface( 0 ).LiningFinish = value;
					GetSurface( 1 ).LiningFinish = value;
					break;
			}
		}

		/// <summary>
		/// Returns the layer of the lined side or sides, or NONE when the wall is unlined.
		/// isMultiple flags two lined sides whose layers differ.
		/// </summary>
		LiningLayerID GetWallLiningLayers( out bool isMultiple )
		{
			LiningLayerID layer = LiningLayerID.NONE;
			isMultiple = false;
			WallSurface ws0 = GetSurface( 0 );
			WallSurface ws1 = GetSurface( 1 );

			switch( LiningConstID )
			{
				case LiningConstructionID.None:
					break;
				case LiningConstructionID.Both:
					layer = ws0.LiningLayer;
					if( layer != ws1.LiningLayer )
					{
						isMultiple = true;
					}
					break;
				case LiningConstructionID.Side0:
					layer = ws0.LiningLayer;
					break;
				case LiningConstructionID.Side1:
					layer = ws1.LiningLayer;
					break;
				default:
					isMultiple = true;
					break;
			}
			return layer;
		}

		void SetWallLiningLayers( LiningLayerID layer )
		{
			switch( LiningConstID )
			{
				case LiningConstructionID.Side0:
					GetSurface( 0 ).LiningLayer = layer;
					break;
				case LiningConstructionID.Side1:
					GetSurface( 1 ).LiningLayer = layer;
					break;
				case LiningConstructionID.Both:
					GetSurface( 0 ).LiningLayer = layer;
					GetSurface( 1 ).LiningLayer = layer;
					break;
			}
		}

		/// <summary>
		/// Translates the dropdown choice into per-surface settings, where each surface holds
		/// either Both (lined) or None. What the Side0 and Side1 values mean depends on whether one
		/// wall or several are selected.
		/// </summary>
		void SetWallLiningID( LiningConstructionID id )
		{
			WallSurface ws0 = GetSurface( 0 );
			WallSurface ws1 = GetSurface( 1 );

			switch( id )
			{
				case LiningConstructionID.Side0:
					{
						// Single wall: Side0 lines surface 0 only, which LiningConstID then
						// reports back as Side0.
						if( !MultiWallsSelected )
						{
							ws0.LiningConstID = LiningConstructionID.Both;
							ws1.LiningConstID = LiningConstructionID.None;
							break;
						}
						// line the sides that face a room
						Room r0 = GetRoom( 0 );
						Room r1 = GetRoom( 1 );
						// Multiple walls: each wall lines whichever of its surfaces faces a room,
						// so a wall with rooms on both sides is lined on both.
						ws0.LiningConstID = r0 != null ? LiningConstructionID.Both : LiningConstructionID.None;
						ws1.LiningConstID = r1 != null ? LiningConstructionID.Both : LiningConstructionID.None;
					}
					break;
				case LiningConstructionID.Side1:
					{
						if( !MultiWallsSelected )
						{
							ws1.LiningConstID = LiningConstructionID.Both;
							ws0.LiningConstID = LiningConstructionID.None;
							break;
						}
						// line the sides that face the exterior
						Room r0 = GetRoom( 0 );
						Room r1 = GetRoom( 1 );
						// Here a surface is lined when it has no room. A wall with no rooms on
						// either side gets both sides lined.
						ws0.LiningConstID = r0 == null ? LiningConstructionID.Both : LiningConstructionID.None;
						ws1.LiningConstID = r1 == null ? LiningConstructionID.Both : LiningConstructionID.None;
					}
					break;
				case LiningConstructionID.Both:
					ws0.LiningConstID = LiningConstructionID.Both;
					ws1.LiningConstID = LiningConstructionID.Both;
					break;
				case LiningConstructionID.None:
					ws0.LiningConstID = LiningConstructionID.None;
					ws1.LiningConstID = LiningConstructionID.None;
					break;
			}
		}

		/// <summary>
		/// Adds the lining options for a multiple wall selection. Returns false if this is not a multiple selection.
		/// </summary>
		bool AddMultiWallsLiningOptions( Property prop )
		{
			// Scans the selection to learn whether any side has a room, whether any side is
			// exterior, and whether more than one room is involved. The scan stops once all three
			// are true.
			if( MultiWallsSelected && SelectedWalls != null && SelectedWalls.Count > 0 )
			{
				bool hasRoomSide = false;
				bool hasExteriorSide = false;
				bool hasMultipleRooms = false;
				SktID firstRoomID = SktID.None;

				foreach( WallBase wall in SelectedWalls )
				{
					Room r0 = wall.GetRoom( 0 );
					Room r1 = wall.GetRoom( 1 );
					if( r0 == null || r1 == null )
					{
						hasExteriorSide = true;
					}
					if( r0 != null )
					{
						hasRoomSide = true;
						// The first room seen becomes the reference; any later side with a
						// different room sets hasMultipleRooms.
						if( IDMethods.IsNone( firstRoomID ) )
						{
							firstRoomID = r0.ID;
						}
						else if( firstRoomID != r0.ID )
						{
							hasMultipleRooms = true;
						}
					}
					if( r1 != null )
					{
						hasRoomSide = true;
						if( IDMethods.IsNone( firstRoomID ) )
						{
							firstRoomID = r1.ID;
						}
						else if( firstRoomID != r1.ID )
						{
							hasMultipleRooms = true;
						}
					}
					if( hasRoomSide && hasExteriorSide && hasMultipleRooms )
					{
						break;
					}
				}

				// With more than one room, each label gets a '-' and the multiple-rooms text
				// appended.
				string suffix = hasMultipleRooms ? "-" + RC.GetStr( "MULTIPLE_ROOMS" ) : "";

				prop.AddOption( LiningConstructionID.None, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.None ) ) );
				// The interior and exterior choices are offered only when the selection has both
				// kinds of side; otherwise only None and Both appear.
				if( hasRoomSide && hasExteriorSide )
				{
					prop.AddOption( LiningConstructionID.Side0,
						String.Format( RC.GetStr( "LINING_SIDES" ), RC.GetStr( "SKWALL_INTERIOR" ) ) + suffix );
					prop.AddOption( LiningConstructionID.Side1,
						String.Format( RC.GetStr( "LINING_SIDES" ), RC.GetStr( "SKWALL_EXTERIOR" ) ) + suffix );
				}
				prop.AddOption( LiningConstructionID.Both, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.Both ) ) + suffix );

				WallSurface ws0 = GetSurface( 0 );
				WallSurface ws1 = GetSurface( 1 );
				// The value comes from this wall's own surfaces. Both lined maps to Side0
				// (interior) when both sides have rooms, to Side1 (exterior) when neither does,
				// and to Both for a mixed wall. Any combination not listed leaves the value unset.
				if( ws0.LiningConstID == LiningConstructionID.None && ws1.LiningConstID == LiningConstructionID.None )
				{
					prop.Value = LiningConstructionID.None;
				}
				else if( ws0.LiningConstID == LiningConstructionID.Both && ws1.LiningConstID == LiningConstructionID.Both )
				{
					Room r0 = GetRoom( 0 );
					Room r1 = GetRoom( 1 );
					if( r0 != null && r1 != null )
					{
						prop.Value = LiningConstructionID.Side0;
					}
					else if( r0 == null && r1 == null )
					{
						prop.Value = LiningConstructionID.Side1;
					}
					else
					{
						prop.Value = LiningConstructionID.Both;
					}
				}
				else if( ws0.LiningConstID == LiningConstructionID.Both && ws1.LiningConstID == LiningConstructionID.None )
				{
					prop.Value = LiningConstructionID.Side0;
				}
				else if( ws0.LiningConstID == LiningConstructionID.None && ws1.LiningConstID == LiningConstructionID.Both )
				{
					prop.Value = LiningConstructionID.Side1;
				}
				return true;
			}
			// False makes GetProperty fall back to the single-wall options.
			return false;
		}

		#endregion Lining helpers

		/// <summary>
		/// True when the vertex at that end lies within epsilon of the point in plan (XY). A
		/// missing vertex counts as no match.
		/// </summary>
		bool IsVertexAtPoint( int vertexIndex, PointD intersection, double epsilon )
		{
			LevelVertex vert = GetVertex( vertexIndex );
			if( vert == null ) return false;
			return ( vert.Point - intersection ).MagnitudeXY < epsilon;
		}

		#region Properties

		/// <summary>
		/// Gets or sets whether the wall is for a railing
		/// </summary>
		public bool Rail
		{
			get
			{
				return _railing;
			}
			set
			{
				_railing = value;
			}
		}

		public virtual double Thickness
		{
			get
			{
				return _thickness;
			}
		}

		/// <summary>
		/// Stores the new thickness and marks the wall and every overlapping opening dirty, since
		/// their outlines depend on it.
		/// </summary>
		public virtual void SetThickness( double thickness, bool recalcAutoStud )
		{
			// update stud size if needed
			if( ( WallConstruction == WallConstructionID.WC_FRAMED ) & recalcAutoStud
				&& _studSizeAuto && _thickness != thickness )
			{
				// Recomputes an auto stud size only for framed walls, when asked, and when the
				// thickness really changes. This runs before _thickness is overwritten, so the
				// comparison sees the old value.
				StudSize = GetAutoStudSize( thickness );
			}

			_thickness = thickness;

			Dirty = true;

			foreach( WallOpening wo in GetAllOverlappingWallOpenings() )
			{
				wo.Dirty = true;
			}
		}

		/// <summary>
		/// Gets whether the stud size should be longer for longer walls
		/// </summary>
		public bool IsStudSizeAuto
		{
			get
			{
				return _studSizeAuto;
			}
		}

		/// <summary>
		/// Gets or sets the land between chords that is used to define an arc.
		/// </summary>
		public double ArcHeight
		{
			get
			{
				return _arcHeight;
			}

			// Stores the value only. Unlike ArcCntrlPt, it neither moves the control point nor
			// rebuilds surfaces; SetArcCntrlPtFromHeight does both.
			set
			{
				_arcHeight = value;
			}
		}

		public bool ViewedInElevation
		{
			get { return SktMath.IsFlagOn( _flags, (uint)InternalFlags.ViewedInElevation ); }
			set { SktMath.AssignFlag( ref _flags, (uint)InternalFlags.ViewedInElevation, value ); }
		}

		public Transform ElevationTrans
		{
			get
			{
				// Returns a copy, or a new default Transform when none is stored, so callers never
				// hold the cached instance.
				if( _trans == null ) return new Transform(); else return new Transform( _trans );
			}
			set
			{
				// The first assignment stores a copy; later ones overwrite the stored instance in
				// place.
				if( _trans == null ) _trans = new Transform( value );
				else _trans.Set( value );
			}
		}

		public Transform ElevationRevTrans
		{
			get
			{
				if( _revTrans == null ) return new Transform(); else return new Transform( _revTrans );
			}
			set
			{
				if( _revTrans == null ) _revTrans = new Transform( value );
				else _revTrans.Set( value );
			}
		}

		public WallConstructionID WallConstruction
		{
			get
			{
				return _wallConstruction;
			}

			set
			{
				// Switching to framed construction with auto studs resolves the size from the
				// current thickness before the new construction is stored.
				if( value == WallConstructionID.WC_FRAMED && _wallConstruction != value && _studSizeAuto )
				{
					StudSize = GetAutoStudSize( Thickness );
				}
				_wallConstruction = value;
			}
		}

		public FramingCenterID StudCenter
		{
			get
			{
				return _studCenter;
			}

			set
			{
				_studCenter = value;
			}
		}

		public FramingCenterID MetalStudCenter
		{
			// Any stored spacing other than 16 or 24 is replaced by 16 and saved, so reading this
			// property can change the field.
			get
			{
				//this should never be needed because of the defaults but for some reason in the UI this is not sinking in
				if( _metalStudCenter != FramingCenterID.FRMC_SIXTEEN
					&& _metalStudCenter != FramingCenterID.FRMC_TWENTIFOUR ) _metalStudCenter = FramingCenterID.FRMC_SIXTEEN;
				return _metalStudCenter;
			}

			set
			{
				_metalStudCenter = value;
			}
		}

		public string StudSize
		{
			get
			{
				return _studSize;
			}

			set
			{
				// Choosing auto stores the resolved concrete size and sets the auto flag. Any
				// other value is kept as given and clears the flag.
				if( value == DataDrivenMethods.AUTO_OPTION ) // auto
				{
					// the stud size is set to the default or the previously
					// saved user selection and updated by SetHeight().
					_studSize = GetAutoStudSize( Thickness );
					_studSizeAuto = true;
				}
				else
				{
					_studSize = value;
					_studSizeAuto = false;
				}
			}
		}

		public string MetalStudSize
		{
			get
			{
				// A null name is replaced with NONE_OPTION on first read and stored; the track and
				// finish getters below do the same.
				if( _metalStudSize == null )
				{
					_metalStudSize = DataDrivenMethods.NONE_OPTION;
				}
				return _metalStudSize;
			}
			set
			{
				_metalStudSize = value;
			}
		}

		public string HeadTrack
		{
			get
			{
				// a bug was introduced that cleared metal track data a lot. fix here
				// and also write a fixup. sept 2002.
				if( _headTrack == null )
				{
					_headTrack = DataDrivenMethods.NONE_OPTION;
				}
				return _headTrack;
			}
			set
			{
				_headTrack = value;
			}
		}

		public string FloorTrack
		{
			get
			{
				// a bug was introduced that cleared metal track data a lot. fix here
				// and also write a fixup. sept 2002.
				if( _floorTrack == null )
				{
					_floorTrack = DataDrivenMethods.NONE_OPTION;
				}
				return _floorTrack;
			}
			set
			{
				_floorTrack = value;
			}
		}

		public string MasonryFinish
		{
			get
			{
				// a bug was introduced that cleared data a lot. fix here
				// and also write a fixup. sept 2002.
				if( _masonryFinish == null )
				{
					_masonryFinish = DataDrivenMethods.NONE_OPTION;
				}
				return _masonryFinish;
			}
			set
			{
				_masonryFinish = value;
			}
		}

		/// <summary>
		/// Lining construction for all surfaces of this object (as opposed to lining layers for an individual surface)
		/// </summary>
		public LiningConstructionID LiningConstID
		{
			// Read-only; each surface holds Both (lined) or None. Both lined gives Both, only
			// surface 0 gives Side0, only surface 1 gives Side1, and anything else, including
			// unlined, gives None. Reading it creates missing surfaces through GetSurface.
			get
			{
				WallSurface ws0 = GetSurface( 0 );
				WallSurface ws1 = GetSurface( 1 );

				LiningConstructionID lc0 = ws0.LiningConstID;
				LiningConstructionID lc1 = ws1.LiningConstID;

				if( lc0 == LiningConstructionID.None &&
					lc1 == LiningConstructionID.None )
				{
					return LiningConstructionID.None;
				}
				else if( lc0 == LiningConstructionID.Both &&
						 lc1 == LiningConstructionID.Both )
				{
					return LiningConstructionID.Both;
				}
				else if( lc0 == LiningConstructionID.Both &&
						 lc1 == LiningConstructionID.None )
				{
					return LiningConstructionID.Side0;
				}
				else if( lc0 == LiningConstructionID.None &&
						 lc1 == LiningConstructionID.Both )
				{
					return LiningConstructionID.Side1;
				}
				else
				{
					return LiningConstructionID.None;
				}
			}
		}

		/// <summary>
		/// Determines the best fitting wall stud size for the wall (for the default price list)
		/// </summary>
		/// <param name="wallThickness">The wall thickness</param>
		public string GetAutoStudSize( double wallThickness )
		{
			// Sorts the price list's stud items widest first and returns the widest one narrower
			// than the wall, skipping the auto entry. For example, widths 140, 89 and 64 with a
			// wall 100 thick return the 89 item.
			IHost iHost = Host;
			IPriceList pl = iHost.GetIPriceList( false );
			if( pl != null )
			{
				var studSizes = pl.GetTranslatedTaggedPLItemList( "SKDDWS", iHost.ProfileCode, iHost.Translator );
				// With one item or none, or with no price list, the result is NONE_OPTION.
				if( studSizes.Count > 1 )
				{
					studSizes.Sort( ( item1, item2 ) => item2.Width.CompareTo( item1.Width ) );
					foreach( var item in studSizes )
					{
						if( item.PersistName != DataDrivenMethods.AUTO_OPTION && item.Width < wallThickness )
						{
							return item.PersistName;
						}
					}
					// in case a catalog has all of the studs < thickness, return the second to last option,
					// which is normally 2x6 but could be something else in other catalogs.
					return studSizes[studSizes.Count - 2].PersistName;
				}
			}
			return DataDrivenMethods.NONE_OPTION;
		}

		public string HeaderSize
		{
			get
			{
				return _headerSize;
			}

			set
			{
				_headerSize = value;
			}
		}

		public FrameWallTrimmerStyleID TrimmerStyle
		{
			get
			{
				// Metric documents always report a single trimmer, whatever value is stored.
				return GetIsMetric() ? FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER : _trimmerStyle;
			}

			set
			{
				_trimmerStyle = value;
			}
		}

		public virtual bool Bearing
		{
			get
			{
				return _bearing;
			}
			set
			{
				// A change of bearing resets stud centers to 16, the only spacing
				// IsValidStudCenter accepts for both bearing and non-bearing walls.
				if( value == _bearing ) return;

				// stud center value depends on the bearing state
				StudCenter = FramingCenterID.FRMC_SIXTEEN;

				_bearing = value;

				UpdateFlag = UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
				Dirty = true;
			}
		}

		public bool ExtendExtSurfaceDown
		{
			get
			{
				// Deck walls from builds before SECTORWALLS_VISIBLE report false whatever is
				// stored; every other wall returns the stored flag.
				IsPartOfDeck( out bool isPartOfDeck, out bool isPartOfRoom );
				return ( BuildNumber >= SketchBuildNumberEnum.SECTORWALLS_VISIBLE || !isPartOfDeck ) && _extendExtSurfDown;
			}
			set
			{
				_extendExtSurfDown = value;
			}
		}

		public double ExtendExtSurfaceDownLength
		{
			get
			{
				IsPartOfDeck( out bool isPartOfDeck, out bool isPartOfRoom );
				// Same rule for the length: older deck walls report 0.
				return BuildNumber < SketchBuildNumberEnum.SECTORWALLS_VISIBLE && isPartOfDeck
					? 0.0
					: _extendExtSurfDownLength;
			}
			set
			{
				_extendExtSurfDownLength = value;
			}
		}

		public string CavityLwBlock
		{
			get
			{
				return _cavityLWBlock;
			}
			set
			{
				_cavityLWBlock = value;
			}
		}

		public string CavityInsulation
		{
			get
			{
				return _cavityInsulation;
			}
			set
			{
				_cavityInsulation = value;
			}
		}

		public string CavityBrickFacing
		{
			get
			{
				return _cavityBrickFacing;
			}
			set
			{
				_cavityBrickFacing = value;
			}
		}

		public bool IsCalculatingVars { get; set; } = false;

		/// <summary>
		/// IDs of exterior surfaces snapped to this wall. GetAllSnappedExteriorSurfaces resolves
		/// them on the exterior level in this order.
		/// </summary>
		public SktIDs SharedSnapRecordIDs { get; set; } = null;

		/// <summary>
		/// When true, the lining options and SetWallLiningID treat the wall as one of
		/// SelectedWalls.
		/// </summary>
		public bool MultiWallsSelected { get; set; }

		public WallBases SelectedWalls { get; set; }

		#endregion Properties

		/// <summary>
		/// Checks whether a property is valid for this wall
		/// </summary>
		/// <param name="prop">The property</param>
		/// <returns>True if the property is valid, false otherwise</returns>
		public override bool IsValidProperty( Property prop )
		{
			// A null property is never valid.
			if( prop == null ) return false;

			bool returnVal = false;

			switch( prop.ID )
			{
				case PropID.SNAP_RECORD_IDS:
					{
						returnVal = true;
					}
					break;
				case PropID.Lining:
					{
						// Lining is offered only when the host has the wall-lining feature. Its
						// layer, board and finish are valid only once some lining is on.
						returnVal = Host.HasFeature( ClientFeature.WallLining );
					}
					break;
				case PropID.WallLiningLayers:
				case PropID.WallLiningBoard:
				case PropID.WallLiningFinish:
					{
						returnVal = LiningConstID != LiningConstructionID.None;
					}
					break;
				case PropID.IsContainmentBarrier:
					{
						// The containment barrier applies only to walls whose surfaces are
						// missing.
						returnVal = IsMissing();
					}
					break;
				// These properties return false here instead of going to the base class.
				case PropID.Name:
				case PropID.ShowLabel:
				case PropID.Thickness:
				case PropID.Bearing:
				case PropID.WallConstruction:
				case PropID.WallFramingCenters:
				case PropID.WallFramingStuds:
				case PropID.WallFramingHeaders:
				case PropID.WallFramingTrimmers:
				case PropID.WallArced:
				case PropID.ArcHeight:
					break;
				default:
					{
						returnVal = base.IsValidProperty( prop );
					}
					break;
			}

			return returnVal;
		}

		protected override bool CopyFrom( Base srcObj, Fixup<SktID> fixup, SktIDPath pPath )
		{
			// Base data copies first; a source that is not a WallBase then fails.
			if( !base.CopyFrom( srcObj, fixup, pPath ) )
			{
				return false;
			}

			if( !srcObj.IsA( TypeID.WallBase ) )
			{
				return false;
			}

			WallBase pSource = (WallBase)srcObj;
			Room0 = pSource.Room0;
			Room1 = pSource.Room1;
			V0 = pSource.V0;
			V1 = pSource.V1;
			// In this method, room, vertex and colinear-wall IDs are copied as they are; only
			// SharedSnapRecordIDs go through the fixup below.
			_surfaceHeight0 = pSource._surfaceHeight0;
			_surfaceHeight1 = pSource._surfaceHeight1;
			_surfaceBase0 = pSource._surfaceBase0;
			_surfaceBase1 = pSource._surfaceBase1;
			_sheathing0 = pSource._sheathing0;
			_sheathing1 = pSource._sheathing1;
			_flags = pSource._flags;
			_thickness = pSource._thickness;
			_bearing = pSource._bearing;
			_wallConstruction = pSource._wallConstruction;
			_railing = pSource._railing;
			_cavityBrickFacing = pSource._cavityBrickFacing;
			_cavityInsulation = pSource._cavityInsulation;
			_cavityLWBlock = pSource._cavityLWBlock;
			_metalStudSize = pSource._metalStudSize;
			_metalStudCenter = pSource._metalStudCenter;
			_headTrack = pSource._headTrack;
			_floorTrack = pSource._floorTrack;
			_masonryFinish = pSource._masonryFinish;
			_extendExtSurfDown = pSource._extendExtSurfDown;
			_extendExtSurfDownLength = pSource._extendExtSurfDownLength;
			_studCenter = pSource._studCenter;
			_studSize = pSource._studSize;
			_studSizeAuto = pSource._studSizeAuto;
			_trimmerStyle = pSource._trimmerStyle;
			_headerSize = pSource._headerSize;
			// Set copies the points into the existing polygon, so this wall keeps its own
			// instance.
			_centerPoly.Set( pSource._centerPoly );

			// Transforms and arc polygons are deep-copied, so later edits to either wall leave the
			// other alone.
			_trans = pSource._trans != null ? new Transform( pSource._trans ) : null;
			_revTrans = pSource._revTrans != null ? new Transform( pSource._revTrans ) : null;
			_arcCntrlPt = pSource._arcCntrlPt;
			_arcCenter = pSource._arcCenter;
			_arcRadius = pSource._arcRadius;
			_arcHeight = pSource._arcHeight;
			_oldArcHeight = pSource._oldArcHeight;
			ClearArcCenterPolys();
			if( !pSource.IsArcCenterPolysEmpty() )
			{
				for( int i = 0; i < pSource._arcCenterPolys.Count; i++ )
				{
					Polygon poly = new Polygon( pSource._arcCenterPolys[i] );
					AddArcCenterPoly( poly );
				}
			}
			// Copies each side's arced surface polygons. GetSurface on either wall creates a
			// surface that is missing.
			for( int surface = 0; surface < 2; surface++ )
			{
				Polygons polysCopy = pSource.GetSurface( surface ).GetArcedSurfacePolys();
				Polygons copyPolys = new Polygons();
				for( int i = 0; i < polysCopy.Count; i++ )
				{
					Polygon poly = new Polygon( polysCopy[i] );
					copyPolys.Add( poly );
				}
				GetSurface( surface ).SetArcedSurfacePolys( copyPolys );
			}
			_capPoint00 = pSource._capPoint00;
			_capPoint01 = pSource._capPoint01;
			_capPoint10 = pSource._capPoint10;
			_capPoint11 = pSource._capPoint11;
			_colinearWall0 = pSource._colinearWall0;
			_colinearWall1 = pSource._colinearWall1;

			// A new list, remapped through the fixup when one is given.
			SharedSnapRecordIDs = new SktIDs( pSource.SharedSnapRecordIDs );
			if( fixup != null )
			{
				fixup.FixupIDs( SharedSnapRecordIDs );
			}

			Dirty = true;
			return true;
		}

		public override bool ConvertClientData()
		{
			if( !base.ConvertClientData() ) return false;

			// Files older than FIXED_WALL_FRAME_STUD_NAMES hold stud and header sizes as numbers.
			// Strings that parse as integers are mapped to the matching names; other strings are
			// left alone.
			if( Document.ConvertedVersion < (int)SketchBuildNumberEnum.FIXED_WALL_FRAME_STUD_NAMES )
			{
				// convert integers to strings
				int tmpInt;
				if( Int32.TryParse( StudSize, out tmpInt ) )
				{
					StudSize = DataDrivenMethods.GetWallStudSize( (FrameWallStudSizeID)tmpInt );
				}
				if( Int32.TryParse( HeaderSize, out tmpInt ) )
				{
					HeaderSize = DataDrivenMethods.GetHeaderSize( tmpInt );
				}
			}

			return true;
		}

		public override void ConvertFromPrevLoss()
		{
			base.ConvertFromPrevLoss();

			// set the wall construction to sw by default, the
			// debacle was reading it in as neither sw not frame...
			_wallConstruction = WallConstructionID.WC_NONE;
		}

		/// <summary>
		/// Reads the wall's tagged fields after the base data, then sets Dirty so every derived
		/// shape is rebuilt from what was loaded.
		/// </summary>
		public override bool Read( InStream stream )
		{
			if( !base.Read( stream ) )
			{
				return false;
			}

			// room ids
			SktID[] rooms = new SktID[2];
			// Room and vertex IDs are stored as two-element arrays, index 0 holding side or end 0.
			stream.ReadField( SketchTag.ATTR_SKT_FN_ROOM_IDS, rooms );
			Room0 = rooms[0];
			Room1 = rooms[1];

			// center poly
			stream.ReadField( SketchTag.ATTR_SKT_FN_POLYGON, _centerPoly );

			// vertices
			SktID[] verts = new SktID[2];
			stream.ReadField( SketchTag.ATTR_SKT_FN_VERTEX_IDS, verts );
			V0 = verts[0];
			V1 = verts[1];

			// flags
			stream.ReadField( SketchTag.ATTR_SKT_FN_FLAGS, ref _flags );

			// wall construction
			int tmpInt = (int)_wallConstruction;
			// Enums travel as integers, and the local is seeded with the current value before each
			// read.
			stream.ReadField( SketchTag.ATTR_SKT_FN_WALL_CONSTRUCTION, ref tmpInt );
			_wallConstruction = (WallConstructionID)tmpInt;

			// thickness
			stream.ReadField( SketchTag.ATTR_SKT_FN_THICKNESS, ref _thickness );

			// bearing
			stream.ReadBool( SketchTag.ATTR_SKT_FN_BEARING, ref _bearing );

			// extend exterior surfaces of deck walls down
			stream.ReadBool( SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN, ref _extendExtSurfDown );
			stream.ReadField( SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, ref _extendExtSurfDownLength );
			// Files with Version below 122 get the extension turned off and its length set to 0,
			// whatever was read.
			if( Version < 122 ) _extendExtSurfDown = false;
			if( Version < 122 ) _extendExtSurfDownLength = 0.0;

			// stud center
			tmpInt = (int)_studCenter;
			stream.ReadField( SketchTag.ATTR_SKT_FN_WFRM_CENTERS, ref tmpInt );
			_studCenter = (FramingCenterID)tmpInt;

			// stud size
			stream.ReadField( SketchTag.ATTR_SKT_FN_WFRM_STUD_SIZE, ref _studSize );
			stream.ReadBool( SketchTag.ATTR_SKT_FN_WFRM_STUD_SIZE_AUTO, ref _studSizeAuto );

			// read metal stud walls
			stream.ReadField( SketchTag.ATTR_SKT_FN_METAL_STUD_SIZE, ref _metalStudSize );
			stream.ReadField( SketchTag.ATTR_SKT_FN_WALL_HEAD_TRACK, ref _headTrack );
			stream.ReadField( SketchTag.ATTR_SKT_FN_WALL_FLOOR_TRACK, ref _floorTrack );
			stream.ReadField( SketchTag.ATTR_SKT_FN_WALL_MASONRY_FINISH, ref _masonryFinish );
			tmpInt = (int)_metalStudCenter;
			stream.ReadField( SketchTag.ATTR_SKT_FN_METAL_STUD_CENTER, ref tmpInt );
			_metalStudCenter = (FramingCenterID)tmpInt;

			// trimmer style
			tmpInt = (int)_trimmerStyle;
			stream.ReadField( SketchTag.ATTR_SKT_FN_WFRM_TRIMMER_STYLE, ref tmpInt );
			_trimmerStyle = (FrameWallTrimmerStyleID)tmpInt;

			// header size
			stream.ReadField( SketchTag.ATTR_SKT_FN_WFRM_HEADER_SIZE, ref _headerSize );

			// rail
			stream.ReadBool( SketchTag.ATTR_SKT_FN_DECK_ADD_HAND_RAIL, ref _railing );

			stream.ReadField( SketchTag.ATTR_SKT_FN_WALL_ARC_CTRL_PT, ref _arcCntrlPt );

			// new cavity stuff
			string tmpString = _cavityInsulation;
			// Two insulation tags are read into the same local in this order, and only its final
			// value is stored. Write emits only ATTR_SKT_FN_CB_INSULATION.
			stream.ReadField( SketchTag.ATTR_SKT_FN_CAV_INSULATION, ref tmpString );
			stream.ReadField( SketchTag.ATTR_SKT_FN_CB_INSULATION, ref tmpString );
			_cavityInsulation = tmpString;

			tmpString = _cavityBrickFacing;
			stream.ReadField( SketchTag.ATTR_SKT_FN_BRICK_FACING, ref tmpString );
			_cavityBrickFacing = tmpString;

			tmpString = _cavityLWBlock;
			stream.ReadField( SketchTag.ATTR_SKT_FN_CB_BEAM_BLOCK, ref tmpString );
			_cavityLWBlock = tmpString;

			// A new list replaces any previous records before the read fills it.
			SharedSnapRecordIDs = new SktIDs();
			stream.ReadField( SketchTag.ATTR_SKT_FN_SHAREDSNAPRECORDS_IDS, SharedSnapRecordIDs );

			Dirty = true;
			return true;
		}

		[SktSketchSchemaSimpleType( TAG = "ATTR_SKT_FN_WALL_CONSTRUCTION", TypeOfData = SktTypeOfData.type_integer, FullEnumName = "Sketch.Interface.WallConstructionID" )]
		[SktSketchSchemaSimpleType( TAG = "ATTR_SKT_FN_WFRM_CENTERS", TypeOfData = SktTypeOfData.type_integer, FullEnumName = "Sketch.Interface.FramingCenterID" )]
		[SktSketchSchemaSimpleType( TAG = "ATTR_SKT_FN_WFRM_TRIMMER_STYLE", TypeOfData = SktTypeOfData.type_integer, FullEnumName = "Sketch.Interface.FrameWallTrimmerStyleID" )]
		[SktSketchSchemaElement( ClassName = "Sketch.Busi.WallSurface", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany )]
		[SktSketchSchemaElement( ClassName = "Sketch.Busi.WallOpening", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany )]
		public override void Write( OutStream stream )
		{
			// Writes every tag Read reads, except the ATTR_SKT_FN_CAV_INSULATION tag.
			base.Write( stream );

			// room ids
			stream.WriteField( SketchTag.ATTR_SKT_FN_ROOM_IDS, new SktID[] { Room0, Room1 }, true );

			// center poly
			stream.WriteField( SketchTag.ATTR_SKT_FN_POLYGON, _centerPoly );

			// vertices
			stream.WriteField( SketchTag.ATTR_SKT_FN_VERTEX_IDS, new SktID[] { V0, V1 }, true );

			// flags
			stream.WriteField( SketchTag.ATTR_SKT_FN_FLAGS, _flags );

			// wall construction
			stream.WriteField( SketchTag.ATTR_SKT_FN_WALL_CONSTRUCTION, (int)_wallConstruction );

			// thickness
			stream.WriteField( SketchTag.ATTR_SKT_FN_THICKNESS, _thickness, true );

			// bearing
			stream.WriteBool( SketchTag.ATTR_SKT_FN_BEARING, _bearing );

			// extend exterior surfaces of deck walls down
			stream.WriteBool( SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN, _extendExtSurfDown );
			stream.WriteField( SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, _extendExtSurfDownLength );

			// stud center
			stream.WriteField( SketchTag.ATTR_SKT_FN_WFRM_CENTERS, (int)_studCenter );

			// stud size
			stream.WriteField( SketchTag.ATTR_SKT_FN_WFRM_STUD_SIZE, _studSize );
			stream.WriteBool( SketchTag.ATTR_SKT_FN_WFRM_STUD_SIZE_AUTO, _studSizeAuto );

			// trimmer style
			stream.WriteField( SketchTag.ATTR_SKT_FN_WFRM_TRIMMER_STYLE, (int)_trimmerStyle );

			// header size
			stream.WriteField( SketchTag.ATTR_SKT_FN_WFRM_HEADER_SIZE, _headerSize );

			// rail
			stream.WriteBool( SketchTag.ATTR_SKT_FN_DECK_ADD_HAND_RAIL, _railing );

			// new cavity stuff
			stream.WriteField( SketchTag.ATTR_SKT_FN_CB_BEAM_BLOCK, _cavityLWBlock );
			stream.WriteField( SketchTag.ATTR_SKT_FN_CB_INSULATION, _cavityInsulation );
			stream.WriteField( SketchTag.ATTR_SKT_FN_BRICK_FACING, _cavityBrickFacing );

			// added to stop 4.0 crashing when writing REC
			stream.WriteField( SketchTag.ATTR_SKT_FN_METAL_STUD_SIZE, _metalStudSize );
			stream.WriteField( SketchTag.ATTR_SKT_FN_METAL_STUD_CENTER, (int)_metalStudCenter );
			stream.WriteField( SketchTag.ATTR_SKT_FN_WALL_HEAD_TRACK, _headTrack );
			stream.WriteField( SketchTag.ATTR_SKT_FN_WALL_FLOOR_TRACK, _floorTrack );
			stream.WriteField( SketchTag.ATTR_SKT_FN_WALL_MASONRY_FINISH, _masonryFinish );

			stream.WriteField( SketchTag.ATTR_SKT_FN_WALL_ARC_CTRL_PT, _arcCntrlPt );

			// A null record list is written as an empty one.
			stream.WriteField( SketchTag.ATTR_SKT_FN_SHAREDSNAPRECORDS_IDS, SharedSnapRecordIDs ?? new SktIDs() );
		}

		#region Properties

		public override void GetProperties( Properties props )
		{
			base.GetProperties( props );

			Document doc = this.Document;

			// send real ids
			if( HostSettings.Debug_ShowSketchDebugMenu )
			{
				// Snap record IDs are listed only when the debug menu is enabled and the internal
				// working view has its ID debug flag on.
				View view = doc.GetView( "--Internal Working View--" );
				if( view != null && view.IsDebugFlagOn( DEBUG_FLAGS.DEBUG_IDS ) )
				{
					AddProperty( PropID.SNAP_RECORD_IDS, props );
				}
			}

			// arc wall properties
			AddProperty( PropID.WallArced, props );
			AddProperty( PropID.ArcHeight, props );

			// wall framing properties
			AddProperty( PropID.WallConstruction, props );
			AddProperty( PropID.WallFramingHeaders, props );
			AddProperty( PropID.WallFramingCenters, props );
			AddProperty( PropID.WallFramingStuds, props );
			AddProperty( PropID.WallFramingTrimmers, props );

			// metric wall framing properties
			if( GetIsMetric() )
			{
				// Cavity properties appear only in metric documents.
				AddProperty( PropID.CavityBlock, props );
				AddProperty( PropID.CavityInsulation, props );
				AddProperty( PropID.CavityBrickFacing, props );
			}

			// wall lining
			if( Host.HasFeature( ClientFeature.WallLining ) )
			{
				AddProperty( PropID.Lining, props );
				AddProperty( PropID.WallLiningLayers, props );
				AddProperty( PropID.WallLiningBoard, props );
				AddProperty( PropID.WallLiningFinish, props );
			}

			// masonry finish
			if( Host.HasFeature( ClientFeature.MasonryFinish ) )
			{
				AddProperty( PropID.WallMasonryFinish, props );
			}

			AddProperty( PropID.IsContainmentBarrier, props );
		}

		public override bool GetProperty( PropID id, Property prop )
		{
			switch( id )
			{

				case PropID.SNAP_RECORD_IDS:
					{
						// Lists the IDs by their ToString, comma-separated with no trailing comma.
						// An empty list shows "Empty".
						string outString = "";

						if( SharedSnapRecordIDs.IsEmpty() )
						{
							outString = "Empty";
						}
						else
						{
							int i = 0;
							for( ; i < SharedSnapRecordIDs.Count - 1; i++ )
							{
								outString += SharedSnapRecordIDs[i].ToString() + ",";
							}
							if( i < SharedSnapRecordIDs.Count )
							{
								outString += SharedSnapRecordIDs[i].ToString();
							}
						}

						prop.Value = outString;
						prop.UIName = RC.GetStr( "SKPROPDEF_SNAP_RECORD_IDS" );
					}
					break;
				case PropID.WallConstruction: // wall construction method
					{
						// The value is the stored construction, even when it is not one of the two
						// options offered.
						prop.Value = _wallConstruction;
						prop.AddOption( WallConstructionID.WC_NONE, RC.GetStr( SketchResIDAttribute.GetSketchResID( WallConstructionID.WC_NONE ) ) );
						prop.AddOption( WallConstructionID.WC_FRAMED, RC.GetStr( SketchResIDAttribute.GetSketchResID( WallConstructionID.WC_FRAMED ) ) );
					}
					break;
				case PropID.WallFramingCenters: // stud centers
					{
						prop.Value = StudCenter;
						bool isMetric = GetIsMetric();
						// Straight walls offer 12 and 16 centers when bearing, and 16 and 24
						// otherwise. Arced walls offer 4 through 16, plus 24 when not bearing.
						if( !IsArcedWall )
						{
							if( Bearing )
							{
								prop.AddOption( FramingCenterID.FRMC_TWELVE, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TWELVE, isMetric ) ) );
								prop.AddOption( FramingCenterID.FRMC_SIXTEEN, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_SIXTEEN, isMetric ) ) );
							}
							else
							{
								prop.AddOption( FramingCenterID.FRMC_SIXTEEN, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_SIXTEEN, isMetric ) ) );
								prop.AddOption( FramingCenterID.FRMC_TWENTIFOUR, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TWENTIFOUR, isMetric ) ) );
							}
						}
						else
						{
							prop.AddOption( FramingCenterID.FRMC_FOUR, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_FOUR, isMetric ) ) );
							prop.AddOption( FramingCenterID.FRMC_SIX, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_SIX, isMetric ) ) );
							prop.AddOption( FramingCenterID.FRMC_EIGHT, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_EIGHT, isMetric ) ) );
							prop.AddOption( FramingCenterID.FRMC_TEN, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TEN, isMetric ) ) );
							prop.AddOption( FramingCenterID.FRMC_TWELVE, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TWELVE, isMetric ) ) );
							prop.AddOption( FramingCenterID.FRMC_SIXTEEN, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_SIXTEEN, isMetric ) ) );
							if( !Bearing )
							{
								prop.AddOption( FramingCenterID.FRMC_TWENTIFOUR, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TWENTIFOUR, isMetric ) ) );
							}
						}
					}
					break;
				case PropID.WallMetalStudCenters:
					{
						prop.Value = MetalStudCenter;
						bool isMetric = GetIsMetric();
						prop.AddOption( FramingCenterID.FRMC_SIXTEEN, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_SIXTEEN, isMetric ) ) );
						prop.AddOption( FramingCenterID.FRMC_TWENTIFOUR, RC.GetStr( FramingItem.FRMC_GetSketchResID( FramingCenterID.FRMC_TWENTIFOUR, isMetric ) ) );
					}
					break;
				case PropID.Lining:
					{
						//If the user selected multiple walls, generate a set of lining construction options that
						//distinguish the room sides from the exterior sides of the selection
						if( MultiWallsSelected && AddMultiWallsLiningOptions( prop ) )
						{
							break;
						}

						//Implicitly, if we are here, we are doing the normal lining options for a single selected wall
						prop.Value = LiningConstID;

						// Single wall: the Side0 and Side1 labels are filled with the room name on
						// that side, or the exterior text. They are offered only when at least one
						// side has a room.
						Room r0 = GetRoom( 0 );
						Room r1 = GetRoom( 1 );

						prop.AddOption( LiningConstructionID.None, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.None ) ) );

						if( r0 != null || r1 != null )
						{
							string side0 = r0 != null ? r0.Name : RC.GetStr( "SKWALL_EXTERIOR" );
							string side1 = r1 != null ? r1.Name : RC.GetStr( "SKWALL_EXTERIOR" );

							string liningInterior = String.Format( RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.Side0 ) ), side0 );
							string liningExterior = String.Format( RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.Side1 ) ), side1 );

							prop.AddOption( LiningConstructionID.Side0, liningInterior );
							prop.AddOption( LiningConstructionID.Side1, liningExterior );
						}
						prop.AddOption( LiningConstructionID.Both, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningConstructionID.Both ) ) );

					}
					break;

				case PropID.WallLiningLayers: // wall lining layers
					{
						// Shows the shared layer, or flags mixed values across the two lined
						// sides.
						prop.Value = GetWallLiningLayers( out bool isMult );
						prop.AddOption( LiningLayerID.SINGLE, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningLayerID.SINGLE ) ) );
						prop.AddOption( LiningLayerID.DOUBLE, RC.GetStr( SketchResIDAttribute.GetSketchResID( LiningLayerID.DOUBLE ) ) );
						prop.IsMultipleValue = isMult;
					}
					break;
				case PropID.WallLiningBoard: // wall lining board
					{
						// Options are loaded first, because GetWallLiningBoard picks the current
						// value out of them.
						prop.LoadFromSKDDItems( Host, "SKDDWLB", "", (long)ID, Name, GetLevel() );
						prop.Value = GetWallLiningBoard( out bool isMult, prop );
						prop.IsMultipleValue = isMult;
					}
					break;
				case PropID.WallLiningFinish: // wall lining finish
					{
						prop.LoadFromSKDDItems( Host, "SKDDWLF", "", (long)ID, Name, GetLevel() );
						prop.Value = GetWallLiningFinish( out bool isMult, prop );
						prop.IsMultipleValue = isMult;
					}
					break;
				case PropID.WallMasonryFinish: // wall masonry finish
					{
						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDMF", _masonryFinish, (long)ID, Name, GetLevel() );
					}
					break;
				case PropID.WallFramingStuds: // stud size
					{
						// For an auto wall, the list selects the auto entry rather than the
						// resolved size.
						string studSize = _studSize;
						if( _studSizeAuto )
						{
							// user's choice was auto
							studSize = DataDrivenMethods.AUTO_OPTION;
						}

						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDWS", studSize, (long)ID, Name, GetLevel() );

						// The auto entry's label gets the size auto would pick appended in
						// parentheses. The item's display name is used when it is found, and the
						// persist name otherwise.
						SktListItem[] options = prop.GetOptions();
						if( options != null )
						{
							SktListItem autoStud = null;
							string chosenStudName = null;
							string otherAutoStud = GetAutoStudSize( Thickness );
							foreach( var option in options )
							{
								var stud = (SKDDItem)option.Item;
								if( stud.PersistName == DataDrivenMethods.AUTO_OPTION )
								{
									autoStud = option;
								}
								if( stud.PersistName == otherAutoStud )
								{
									chosenStudName = stud.DisplayName;
								}
							}
							if( autoStud != null )
							{
								autoStud.DisplayString = autoStud.DisplayString + "(" + ( chosenStudName ?? otherAutoStud ) + ")";
							}
						}
					}
					break;
				case PropID.WallFramingTrimmers: // trimmer style
					{
						prop.Value = TrimmerStyle;
						prop.AddOption( FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER, RC.GetStr( SketchResIDAttribute.GetSketchResID( FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER ) ) );
						prop.AddOption( FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER, RC.GetStr( SketchResIDAttribute.GetSketchResID( FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER ) ) );
					}
					break;
				case PropID.WallFramingHeaders: // header size
					{
						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDWH", HeaderSize, (long)ID, Name, GetLevel() );
					}
					break;
				case PropID.WallArced: // arc wall
					{
						// Includes degenerate arcs, so a wall marked arced but flat still shows as
						// arced.
						prop.Value = IsArcedWallIncludeDegenerate;
					}
					break;
				case PropID.ArcHeight:
					{
						prop.Value = ArcHeight;
						prop.SetRange( 0.0, DimDefs.MaxArcHeight, 127.0 );    // default 5 in.
					}
					break;
				case PropID.CavityBlock: // Cavity LW block
					{
						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDCB", CavityLwBlock, (long)ID, Name, GetLevel() );
					}
					break;
				case PropID.CavityInsulation:
					{
						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDCI", CavityInsulation, (long)ID, Name, GetLevel() );
					}
					break;
				case PropID.CavityBrickFacing:
					{
						// prop, price list, selected part name, selected item id, selected tagged string
						prop.LoadFromSKDDItems( Host, "SKDDCBF", CavityBrickFacing, (long)ID, Name, GetLevel() );
					}
					break;
				case PropID.IsContainmentBarrier:
					{

						// Reads the flag from the first opening only. Walls with surfaces, or with
						// no openings, report false.
						if( IsMissing() )
						{
							// Containment barrier applies only to an opening (doorway) of a wall with missing surfaces.
							WallOpening wo = GetWallOpenings().FirstOrDefault();
							prop.Value = wo?.IsContainmentBarrier ?? false;
						}
						else
						{
							prop.Value = false;
						}
					}
					break;
				default:
					{
						return base.GetProperty( id, prop );
					}
			}
			return true;
		}

		public override Result SetProperty( Property prop, ref UpdateType updateFlags, Properties dependentProps )
		{
			// Every handled change sets Dirty and requests a bounding-cube update and an immediate
			// refresh; arc changes also request redraw, geometry and position updates.
			Result result = new Result();
			switch( prop.ID )
			{
				case PropID.WallConstruction: // wall construction method
					{
						WallConstruction = (WallConstructionID)prop.Value;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallFramingCenters: // stud centers
					{
						StudCenter = (FramingCenterID)prop.Value;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallFramingStuds: // stud size
					{
						// The StudSize setter clears the auto flag when it receives a concrete
						// name, so the flag is set back to true after the auto size is stored.
						string persistName = ((SKDDItem)prop.Value).PersistName;
						if( persistName == DataDrivenMethods.AUTO_OPTION ) // auto
						{
							StudSize = GetAutoStudSize( Thickness );
							_studSizeAuto = true;
						}
						else
						{
							StudSize = persistName;
							_studSizeAuto = false;
						}
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallMetalStudCenters:
					{
						MetalStudCenter = (FramingCenterID)prop.Value;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallMetalHeadTrack:
					{
						HeadTrack = ((SKDDItem)prop.Value).PersistName;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallMetalFloorTrack:
					{
						FloorTrack = ((SKDDItem)prop.Value).PersistName;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallMetalStuds:
					{
						MetalStudSize = ((SKDDItem)prop.Value).PersistName;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.Lining: // wall lining
					{
						// The dropdown value is mapped onto both surfaces; see SetWallLiningID for
						// the single- and multiple-selection rules.
						SetWallLiningID( (LiningConstructionID)prop.Value );

						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;

						Dirty = true;
					}
					break;

				case PropID.WallLiningLayers: // wall lining layers
					{
						SetWallLiningLayers( (LiningLayerID)prop.Value );

						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;
				case PropID.WallLiningBoard: // wall lining board
					{
						string persistName = ( (SKDDItem)prop.Value ).PersistName;

						SetWallLiningBoard( persistName );

						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;

						Dirty = true;
					}
					break;
				case PropID.WallLiningFinish: // wall lining finish
					{
						string persistName = ((SKDDItem)prop.Value).PersistName;

						SetWallLiningFinish( persistName );

						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;

						Dirty = true;
					}
					break;
				case PropID.WallMasonryFinish: // wall masonry finish
					{
						MasonryFinish = ( (SKDDItem)prop.Value ).PersistName;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallFramingTrimmers: // trimmer style
					{
						TrimmerStyle = (FrameWallTrimmerStyleID)prop.Value;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallFramingHeaders: // header size
					{
						HeaderSize = ( (SKDDItem)prop.Value ).PersistName;
						// may have to redraw
						updateFlags |= UpdateType.UpdateBoundingCube | UpdateType.UpdateNow;
						Dirty = true;
					}
					break;

				case PropID.WallArced: // arc wall
					{
						// if going flat reset arcHeight
						if( ( (bool)prop.Value == false ) && !SetArcCntrlPtFromHeight( 0.0 ) )
						{
							// Flattening is first tried on a cloned document. A failure returns
							// before the arc flag changes.
							return new Result( ResultCodes.RC_VALIDATION_FAILED, RC.GetStr( "SKT_RESULT_BAD_ARC_RESET" ) );
						}

						// The flag changes only when it differs. The IsArcedWall setter moves the
						// control point to the chord midpoint and rebuilds the surfaces.
						if( IsArcedWallIncludeDegenerate != (bool)prop.Value && prop.Value != null )
						{
							IsArcedWall = (bool)prop.Value;
						}

						// may have to redraw
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.Geometry;
						updateFlags |= UpdateType.POSITION;
						updateFlags |= UpdateType.UpdateBoundingCube;
						updateFlags |= UpdateType.UpdateBoundingCube;
						updateFlags |= UpdateType.UpdateNow;
						Dirty = true;

						UpdateObjectsWM();
					}
					break;

				case PropID.ArcHeight:
					{
						// The old arc and concavity are captured before the height changes, so
						// MoveWallOpenings can place the openings at the same relative positions
						// on the new arc.
						Arc oldArc = GetArcInfo();
						bool oldConcave = IsArcConcave();

						if( !SetArcCntrlPtFromHeight( (double)prop.Value ) )
						{
							return new Result( ResultCodes.RC_VALIDATION_FAILED, RC.GetStr( "SKT_RESULT_BAD_ARC_HEIGHT" ) );
						}

						// Only Wall objects get their openings moved; other wall kinds keep their
						// opening coordinates.
						if( IsA( TypeID.Wall ) )
						{
							MoveWallOpenings( (Wall)this, oldArc, oldConcave );
						}

						// may have to redraw
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.Geometry;
						updateFlags |= UpdateType.POSITION;
						updateFlags |= UpdateType.UpdateBoundingCube;
						updateFlags |= UpdateType.UpdateBoundingCube;
						Dirty = true;
					}
					break;

				case PropID.IsContainmentBarrier:
					{
						// Ignored for walls that have surfaces. Otherwise the value goes to the
						// first opening, if there is one.
						if( prop.Value != null && IsMissing() )
						{
							// Containment barrier applies only to an opening (doorway) of a wall with missing surfaces.
							WallOpening wo = GetWallOpenings().FirstOrDefault();
							if( wo != null ) wo.IsContainmentBarrier = (bool)prop.Value;
						}
					}
					break;

				default:
					{
						result = base.SetProperty( prop, ref updateFlags, dependentProps );
					}
					break;
			}
			return result;
		}
		#endregion Properties

		#region Wall methods

		/// <summary>
		/// Keeps each opening at the same relative place when the wall's arc changes. On a flat
		/// result both ends snap to the chord; otherwise the opening's center t and length on the
		/// old shape are applied to the new arc.
		/// </summary>
		public static void MoveWallOpenings( Wall pWall, in Arc oldArc, bool oldConcave )
		{
			Arc newArc = pWall.GetArcInfo();
			bool flipArcValues = pWall.IsArcConcave() != oldConcave;

			foreach( WallOpening pNext in pWall.GetWallOpenings() )
			{
				// convert old wall points to new wall location
				PointD pt0 = pNext.GetBaseLineEndPoint( 0 );
				PointD pt1 = pNext.GetBaseLineEndPoint( 1 );

				if( newArc.Flat )
				{
					LineSeg tempLS = new LineSeg( newArc.StartPt, newArc.EndPt );
					pt0 = tempLS.SnapPoint( pt0, 1e-6 );
					pt1 = tempLS.SnapPoint( pt1, 1e-6 );
				}
				else
				{
					// find how far along the old arc the opening
					// started and keep it there.
					double oldOpenLength, oldT;
					// For a flat old wall, the length is the straight distance and t comes from
					// the midpoint projected on the chord. For an arced old wall, both come from
					// the sub-arc between the ends.
					if( oldArc.Flat )
					{
						oldOpenLength = pt0.Distance( pt1 );
						LineSeg tempLS = new LineSeg( oldArc.StartPt, oldArc.EndPt );
						PointD midPt = PointD.GetMidPoint( pt0, pt1 );
						oldT = tempLS.SnapT( midPt );
					}
					else
					{
						// convert old wall points to old arc t's
						Arc subArc = oldArc.GetArcSplitOnPoints( pt0, pt1 );
						oldOpenLength = subArc.Length;
						oldT = oldArc.T( subArc.GetCenterPointOnArc() );
					}
					// GetArcInfo swaps start and end for concave arcs, so t is mirrored when
					// concavity flips; for example, 0.25 becomes 0.75.
					if( flipArcValues ) oldT = 1.0 - oldT;

					// get new arc points on opening locations
					PointD centerPointOnArc = newArc.GetPointByT( oldT );

					// The opening (doorway) length may be negative or invalid until Validation is run at the end of this routine.
					if( !pNext.IsEndAttachedToVertex( pWall, 0 ) )
						pt0 = newArc.GetPointOnArc( centerPointOnArc, -oldOpenLength * 0.5 );
					// An end attached to a wall vertex keeps its point. A free end sits half the
					// old length from the new center along the arc; for example, an opening 900
					// long centered at t 0.5 gets ends 450 either way.
					if( !pNext.IsEndAttachedToVertex( pWall, 1 ) )
						pt1 = newArc.GetPointOnArc( centerPointOnArc, oldOpenLength * 0.5 );
				}

				// The opening receives its new ends and the new arc, then is marked for rebuild.
				pNext.UpdatePositionForArc( pt0, pt1, newArc );
				pNext.Dirty = true;
			}
		}

		public override void InitializeFromUserPrefs( Busi.Document pDoc, bool limitPrefsForImport = false )
		{
			// Applies the host's construction defaults, then its surface defaults to both
			// surfaces. A null document leaves the wall unchanged.
			if( pDoc == null ) return;

			IHost iHost = pDoc.Host;
			InitializeFromOpts( iHost.GetWallConstructionDefaults() );
			InitializeFromOpts( iHost.GetWallSurfaceDefaults() );
		}

		/// <summary>
		/// Applies the transform to the arc data as well as the base geometry; the arc center and
		/// control point stay in plan because their z is dropped.
		/// </summary>
		public override void Transform( Transform transform, Base pSource )
		{
			// if it's the cut wall operation then source is a pointer to the 
			// selected wall.
			if( ( pSource != null ) && IsArcedWallIncludeDegenerate )
			{
				// This transform with non-null source happens only on cut of wall.
				WallBase other = (WallBase)pSource;

				// On a wall cut, the new piece takes its arc polygons, center, control point and
				// height from the source wall before the transform is applied.
				ClearArcCenterPolys();
				Wall pSrcWall = (Wall)pSource;
				if( !pSrcWall.IsArcCenterPolysEmpty() )
				{
					for( int i = 0; i < pSrcWall._arcCenterPolys.Count; i++ )
					{
						Polygon tempPoly = new Polygon( pSrcWall._arcCenterPolys[i] );
						AddArcCenterPoly( tempPoly );
					}
				}
				_arcCenter = pSrcWall._arcCenter;
				_arcCntrlPt = pSrcWall._arcCntrlPt;
				_arcHeight = other._arcHeight;
			}

			// apply the transform
			if( IsArcedWallIncludeDegenerate )
			{
				// Runs for degenerate arcs too, so a flat arced wall keeps its control point in
				// line with its ends.
				_arcCenterPolys?.Transform( transform );
				_arcCenter = transform.Matrix.Transform( _arcCenter );
				_arcCenter = _arcCenter.NoZ();
				_arcCntrlPt = transform.Matrix.Transform( _arcCntrlPt );
				_arcCntrlPt = _arcCntrlPt.NoZ();
				Dirty = true;
			}

			// The base transform runs last, after the arc data has moved.
			base.Transform( transform, pSource );
		}

		#endregion
		#region IRenderable

		public override bool Dirty
		{
			set
			{
				// Only a true value clears the caches; false passes through without touching them.
				base.Dirty = value;
				if( Dirty )
				{
					ClearDrawingCache();
					ClearFramingDrawingCache();
					// Forces IsZeroLength to measure again.
					_lengthState = LENGTH_STATE.UNKNOWN;
					RenderListClear();
				}
			}
		}

		/// <summary>
		/// Call this whenever a wall is moved, then recalculate all objects on this wall. If the wall is
		/// being deleted, set dirty state but don't do any recalcuations.
		/// </summary>
		public void MakeThisAndAllAttachedWallsDirty()
		{
			// Each end vertex then marks its walls dirty; a missing vertex is skipped.
			Dirty = true;
			for( int i = 0; i < 2; i++ )
			{
				LevelVertex vert = GetVertex( i );
				vert?.SetWallsDirty();
			}
		}

		public override bool HasPropertiesHotspot()
		{
			return true;
		}

		public override int PlanSelect( DisplayParams dp, Rect rect )
		{
			// Walls that fail CanSelect in this display are never hit.
			if( !CanSelect( dp ) ) return 0;
			return base.PlanSelect( dp, rect );
		}

		public override int PlanSelect( DisplayParams dp, PointD pt, SelectionRecord record = null )
		{
			if( !CanSelect( dp ) ) return 0;
			return base.PlanSelect( dp, pt, record );
		}

		public override void PlanDisplay( DisplayParams dp )
		{
			// Draw any wall opening (or the wall opening part of rail) in the dom tree item, even if that part was defined for
			// another wall, e.g., snapped wall or accidental wall opening
			foreach( var wo in GetAllOverlappingWallOpenings() )
			{
				// Openings owned by another parent, such as a snapped exterior surface, are not
				// children of this wall, so they are drawn here. Openings whose parent is this
				// wall are skipped in this loop.
				if( wo.Parent.ID != ID ) wo.PlanDisplay( dp );
			}

			base.PlanDisplay( dp );
		}


		#endregion IRenderable

		#region IObjectCopyable
		public override void FixupIDs( Fixup<SktID> fixup )
		{
			// Remaps the snap record IDs before the base class fixes its own.
			fixup.FixupIDs( SharedSnapRecordIDs );
			base.FixupIDs( fixup );
		}

		#endregion IObjectCopyable
		#region protected methods

		protected virtual bool IsValidWallConstruction( object boxedEnum )
		{
			// Irregular, CMU and cavity construction are refused; every other value is accepted.
			bool temp = true;
			WallConstructionID id = (WallConstructionID)boxedEnum;

			// don't allow invalid, masonry or cavity construction
			if( id == WallConstructionID.WC_IRREGULAR || id == WallConstructionID.WC_CMU || id == WallConstructionID.WC_CAVITY )
			{
				temp = false;
			}

			return temp;
		}

		protected virtual bool IsValidStudCenter( object boxedEnum )
		{
			// 16 is always valid, 12 only on bearing walls and 24 only on non-bearing walls; any
			// other spacing is refused.
			bool temp = false;
			switch( (FramingCenterID)boxedEnum )
			{
				case FramingCenterID.FRMC_SIXTEEN:
					temp = true;
					break;
				case FramingCenterID.FRMC_TWELVE: // 3/0 only allowed on bearing walls
					temp = Bearing;
					break;
				case FramingCenterID.FRMC_TWENTIFOUR: // no bearing walls allow this
					temp = !Bearing;
					break;
			}
			return temp;
		}

		public virtual void InitializeFromOpts( IWallConstrOpts opts )
		{
			if( opts != null )
			{
				// Assigns through the properties, so an auto stud size is resolved to a concrete
				// one from the current thickness. Null options leave the wall untouched.
				WallConstruction = opts.WallConst;
				StudCenter = opts.FramingWallCenter;
				StudSize = opts.FramingWallMaterial;
				HeaderSize = opts.FramingWallHeaderMaterial;
				TrimmerStyle = opts.FramingWallTrimmerStyle;
				CavityBrickFacing = opts.CavityBrickFacing;
				CavityInsulation = opts.CavityInsulation;
				CavityLwBlock = opts.CavityLWBlock;
				MetalStudCenter = opts.MetalStudCenter;
				MetalStudSize = opts.MetalStudMaterial;
				HeadTrack = opts.HeadTrack;
				FloorTrack = opts.FloorTrack;
				MasonryFinish = opts.MasonryFinish;
			}
		}

		public virtual void InitializeFromOpts( IWallSurfaceConstrOpts opts )
		{
			// walls
			if( opts != null )
			{
				for( int i = 0; i < 2; i++ )
				{
					// Each surface copies its own settings from the same options.
					GetSurface( i ).InitializeFromOpts( opts );
				}
			}
		}

		public virtual bool IsZeroLength()
		{
			// compare end points rather than the length, and cache the result in the length state

			if( _lengthState == LENGTH_STATE.UNKNOWN )
			{
				// Ends closer than 3.0 in plan with equal z count as zero length: ends 2 apart at
				// the same height are zero, ends 4 apart are not. The answer is cached until Dirty
				// is set.
				PointD end0 = _centerPoly.P0;
				PointD end1 = _centerPoly.P1;

				if( end0.IsEqualByDistanceXY( end1, 3.0 ) && Interface.Extras.SktMathExt.EQ( end0.Z, end1.Z ) )
				{
					_lengthState = LENGTH_STATE.ZERO;
				}
				else
				{
					_lengthState = LENGTH_STATE.NONZERO;
				}
			}

			return _lengthState == LENGTH_STATE.ZERO;

		}

		/// <summary>
		/// Moves everything on one surface into or out of elevation space: sectors contained on
		/// that surface, the surface's children and this wall's openings. The state is recorded in
		/// ViewedInElevation.
		/// </summary>
		public virtual void TransformElevationObjects( Transform trans, int surface, bool reverseTrans )
		{
			// get the wall transforms
			foreach( Sector pSector in GetLevel().GetSectors() )
			{
				if( pSector.ContainWallID == ID && pSector.ContainWallSurface == surface )
				{
					Transform pNextTrans = new Transform();
					Transform pNextRevTrans = new Transform();
					pSector.GetWallTransforms( pNextTrans, pNextRevTrans );

					// if this is a forward trans then revert back to normal view space
					// so it's in the same spot as everything else.
					if( !reverseTrans )
					{
						pSector.TransformSector( pNextRevTrans );
					}

					// apply eb transform
					pSector.TransformSector( trans );

					// update the sector's attached flags
					if( !reverseTrans )
					{
						pSector.UpdateAttachedFlags();
					}

					// if reverting back to the real spot then use the normal view copy. this
					// prevents floating point loss over each transition
					if( reverseTrans )
					{
						pSector.TransformSector( pNextTrans );
					}
				}
			}

			// Forward transforms set the elevation flag; reverse ones clear it.
			ViewedInElevation = !reverseTrans;

			// transform surfaces, their detail attachments will traverse the tree levels
			foreach( Base pChild in GetSurface( surface ).AllChildren() )
			{
				pChild.Transform( trans );
			}

			// transform any openings or rails
			foreach( WallOpening pOpen in GetWallOpenings() )
			{
				pOpen.Transform( trans );
				if( reverseTrans )
				{
					// Back in plan, each opening recomputes itself from the wall.
					pOpen.WallChanged();
				}
			}
		}

		public virtual void ClearDrawingCache()
		{
			// Empties the plan polygons and the render list. The framing caches are left alone,
			// unlike with Dirty.
			ClearPlanPolys();
			RenderListClear();
		}

		public virtual LineSeg GetSurfaceLine( int side )
		{
			WallSurface surface = GetSurface( side );
			// An empty surface polygon means the surfaces were never built, so they are built now,
			// arc included, before the line is read.
			if( surface.GetSurfacePolyNoCopy().Count == 0 )
			{
				InitRawSurfaces();
			}
			return surface.GetSurfaceLine();
		}

		/// <summary>
		/// Initialize the raw surface just prior to elevation tranformation.
		/// </summary>
		/// <param name="calculateArc"></param>
		public virtual void InitRawSurfaces( bool calculateArc )
		{
			// Ceiling heights are refreshed from the rooms first, so z0 and z1 use the current
			// room heights. The base z is the center polygon's first point.
			SetCeilingHeight();
			double basez = _centerPoly.P0.Z;
			double z0 =  basez + _surfaceHeight0;
			double z1 = basez + _surfaceHeight1;

			// check if only need one side since we are only displaying one of the sides
			if( IsSurfCalcInhibited( 0 ) && IsSurfCalcInhibited( 1 ) )
			{
				// With both sides inhibited nothing is rebuilt, not even the arc, and the existing
				// cap bits stay.
				return;
			}

			// this will clear away any old caps
			SktMath.ClearFlag( ref _flags,
				(uint)InternalFlags.IsCapped0Mask | (uint)InternalFlags.IsCapped1Mask );

			// Each surface sits half the thickness from the center line; for example, a thickness
			// of 127 puts the surfaces 63.5 either side.
			double wallHalfWidth = 0.5 * Thickness;

			if( IsArcedWallIncludeDegenerate )
			{
				// Arced walls, including flat-marked ones, first rebuild their arced surface
				// polygons; TranslateBasedOnRooms below then lifts these together with the
				// straight ones.
				InitRawArcSurf( calculateArc, wallHalfWidth, z0, z1, basez );
			}
			Polygon[] surf = new Polygon[2];
			for( int x = 0; x < 2; x++ )
			{
				surf[x] = new Polygon();
			}
			CreateVisibleSurfaces( surf[0], surf[1], wallHalfWidth, basez, z0, z1 );
			// Base offsets and downward extension are applied once the surfaces exist, to both the
			// straight and the arced polygons.
			TranslateBasedOnRooms( surf[0], surf[1] );
			for( int i = 0; i < 2; i++ )
			{
				WallSurface surface = GetSurface( i );
				surface.SetSurfacePoly( surf[i] );
				// Any stairs polygon is dropped on each rebuild.
				surface.SetStairsPoly( null );
			}
		}

		public virtual PointD GetBaseLinePoint( double t )
		{
			PointD pt;

			// t runs from 0 to 1 along the chord for a straight wall, or along GetArcInfo's arc,
			// which starts at end 1 when the arc is concave.
			if( !IsArcedWall )
			{
				pt = _centerPoly.GetSide( 0 ).GetPointByT( t );
			}
			else
			{
				pt = GetArcInfo().GetPointByT( t );
			}

			return pt;
		}

		public virtual PointD GetBaseLinePointBetweenSurfacesOnStraightWall( double t )
		{
			return GetWallSegmentBetweenSurfaces().GetPointByT( t );
		}

		public virtual PointD GetBaseLineEndPoint( int index )
		{
			// Indexes 0 and 1 are the two base-line ends; 2 and 3 are the other center points.
			return _centerPoly[index];
		}

		public Polygon GetSurfacePoly( int side )
		{
			// Returns a copy the caller may edit; GetSurfacePolyNoCopy returns the stored polygon
			// itself.
			return GetSurface( side ).GetSurfacePolyCopy();
		}

		public Polygon GetSurfacePolyNoCopy( int side )
		{
			return GetSurface( side ).GetSurfacePolyNoCopy();
		}

		public virtual Polygon GetSurfacePolyForDisplay( int side )
		{
			return GetSurfacePoly( side );
		}

		public virtual Polygons GetSurfacePolys( int side )
		{
			// returns empty Polygons if surfaces haven't been calculated yet
			return GetSurface( side ).GetArcedSurfacePolys();
		}

		public virtual void SetSurfacePolys( int side, Polygons polys )
		{
			GetSurface( side ).SetArcedSurfacePolys( polys );
		}

		/// <summary>
		/// Returns a wall surface, creating it if it is not present in the DOM tree.
		/// </summary>
		/// <param name="side"></param>
		/// <returns></returns>
		public WallSurface GetSurface( int side )
		{
			return GetSurface( side, true );
		}

		public WallSurface GetSurface( int side, bool createIfNotPresent )
		{
			WallSurface surface;

			// Surfaces are matched by their Side value among the child objects, not by position.
			foreach( WallSurface child in GetWallSurfaces() )
			{
				if( child.Side == side )
				{
					// found!
					return child;
				}
			}

			// not found, create
			surface = null;
			if( createIfNotPresent )
			{
				// A new surface takes its texture, colour and sheathing from this wall, and the
				// wall is marked dirty so geometry is rebuilt with it.
				surface = AddChildObject<WallSurface>();
				surface.Side = side;
				surface.SetSurfaceTextureID( GetSurfaceTextureID( side ) );
				surface.SurfaceColor = GetSurfaceColor( side );

				// sheathing is often changed externally (by wizard) so we can't
				// rely on the object's copy. So we cache it here and re-soak
				// any time the surface is created.
				surface.Sheathing = ( side == 0 ) ? _sheathing0 : _sheathing1;

				Dirty = true;
			}

			return surface;
		}

		public virtual GeomD GetPlanSurfaceSegments( int side )
		{
			// Straight walls only: builds plan polygons when needed, then takes from each piece
			// the edge on the requested side.
			GeomD geom = new GeomD();

			if( IsArcedWall )
			{
				// Arced walls only use arc interface and skip this routine
				return geom;
			}

			// make sure polys exist
			if( IsPlanPolysEmpty() )
			{
				CreatePlanPolys();
			}

			geom = new GeomD();
			if( !IsPlanPolysEmpty() )
			{
				int i;
				Polygon poly;
				LineSeg seg;
				// Middle pieces have four points: side 0 is the surface-0 edge and side 2 the
				// surface-1 edge.
				for( i = 0; i < _planPolys.Count - 1; i++ )
				{
					poly = _planPolys[i];
					seg = poly.GetSide( ( side == 0 ) ? 0 : 2 );
					geom.AddPoints( seg );
				}
				// The last piece normally ends at vertex 1, so its surface-1 edge is side 3, after
				// the vertex point. When the wall is missing at end 1, the last piece is an
				// ordinary one and side 2 is used.
				poly = _planPolys[i];
				if( IsMissingAtEnd( 1 ) )
				{
					seg = poly.GetSide( ( side == 0 ) ? 0 : 2 );
				}
				else
				{
					seg = poly.GetSide( ( side == 0 ) ? 0 : 3 );
				}
				geom.AddPoints( seg );

				// handle a free standing wall's caps
				LineSeg freeEndCap = GetFreeEndCap( side );
				// A free-standing wall adds the cross edge of an unconnected end to the segments.
				if( freeEndCap != null )
				{
					geom.AddPoints( freeEndCap );
				}
			}
			return geom;
		}

		public virtual void UpdateSectors()
		{
		}

		public virtual void UpdateShapes( out Polygons polysRemoved )
		{
			polysRemoved = null;
		}

		public virtual double GetMaxSurfaceHeight()
		{
			// The height is the z extent of the whole bounding cube.
			return GetBoundingCube( null ).DeltaZ;
		}

		/// <summary>
		/// Sequence: Walls DisplayPlan, GenObjTempDisplay.DisplayPlan, 3DObject, 3DRoof, ... ...
		/// </summary>
		/// <returns></returns>
		public virtual bool GetTempDisplay()
		{
			return SktMath.IsFlagOn( _flags, (uint)InternalFlags.TemporarilyHidden );
		}

		public virtual void SetTempDisplay( bool flag )
		{
			SktMath.AssignFlag( ref _flags, (uint)InternalFlags.TemporarilyHidden, flag );
		}

		public virtual bool IsSurfCalcInhibited( int end )
		{
			// End 0 reads SurfaceCalcInhibit0; any other value reads SurfaceCalcInhibit1.
			return SktMath.IsFlagOn( _flags,
				(uint)( ( end == 0 ) ? ( InternalFlags.SurfaceCalcInhibit0 ) : ( InternalFlags.SurfaceCalcInhibit1 ) ) );
		}

		public virtual void InhibitSurfCalc( int end )
		{
			SktMath.SetFlag( ref _flags, (uint)( ( end == 0 ) ? ( InternalFlags.SurfaceCalcInhibit0 ) : ( InternalFlags.SurfaceCalcInhibit1 ) ) );
		}

		public virtual double GetSurfaceBase( int side )
		{
			return side == 0 ? _surfaceBase0 : _surfaceBase1;
		}

		public virtual void SetSurfaceBase( int side, double newBase )
		{
		}

		public virtual bool IsOnWall()
		{
			return false;
		}

		public virtual bool IsMissingTopToBottom()
		{
			return false;
		}

		/// <summary>
		///  ONLY USE WHERE A WALLBASE OBJECT IS USED THROUGH ITS BASE TYPE ELSE USE THE METHOD OF THE SAME NAME IN THOSE DERIVED CLASSES WHERE MEANINGFUL
		/// </summary>
		/// <param name="end"></param>
		/// <returns></returns>
		public virtual bool IsMissingAtEnd( int end )
		{
			return false;
		}

		/// <summary>
		///  ONLY USE WHERE A WALLBASE OBJECT IS USED THROUGH ITS BASE TYPE ELSE USE THE METHOD OF THE SAME NAME IN THOSE DERIVED CLASSES WHERE MEANINGFUL
		/// </summary>
		/// <param name="pOtherWall"></param>
		/// <param name="checkNormal"></param>
		/// <returns></returns>
		public virtual bool IsCoalescable( WallBase pOtherWall, bool checkNormal )
		{
			return false;
		}

		public virtual double GetSurfaceHeight( int side )
		{
			return side == 0 ? _surfaceHeight0 : _surfaceHeight1;
		}

		public virtual int GetSurfaceTextureID( int side )
		{
			// not relevant
			return 0;
		}

		public virtual int GetSurfaceColor( int side )
		{
			// this is extended by roof wall to set color of wall to 
			// the same color as the roof.
			return SysCore.InvalidColor;
		}

		public SktID GetRoomID( int side )
		{
			return side == 0 ? Room0 : Room1;
		}

		public bool ContainsRoomID( SktID roomID )
		{
			return Room0 == roomID || Room1 == roomID;
		}

		public void FlipRoomIDs()
		{
			// Swaps the room IDs only; surface geometry is not touched.
			SktID tmp = Room0;
			Room0 = Room1;
			Room1 = tmp;
		}

		public virtual void SetRoomID( int side, SktID newID )
		{
			if( side == 0 )
			{
				Room0 = newID;
			}
			else
			{
				Room1 = newID;
			}
		}

		public virtual SktID GetLastGoodRoomID( int side )
		{
			return side == 0 ? _lastGoodRoom0 : _lastGoodRoom1;
		}

		public virtual void SetLastGoodRoomID( int side, SktID newID )
		{
			if( side == 0 )
			{
				_lastGoodRoom0 = newID;
			}
			else
			{
				_lastGoodRoom1 = newID;
			}
		}

		public void SetSurfaceHeight( int side, double newHeight )
		{
			// A negative height is replaced by the default ceiling height. 0 is kept, and
			// SetCeilingHeight uses it for sector rooms.
			if( newHeight < 0 )
			{
				newHeight = DimDefs.DefaultCeilingHeight;
			}
			if( side == 0 )
			{
				_surfaceHeight0 = newHeight;
			}
			else
			{
				_surfaceHeight1 = newHeight;
			}

			// When the opposite side has no room ID, it takes the same height, so both surfaces
			// stay equal.
			int other = SktMathExt.Other( side );
			if( IDMethods.IsNone( GetRoomID( other ) ) )
			{
				if( other == 0 )
				{
					_surfaceHeight0 = newHeight;
				}
				else
				{
					_surfaceHeight1 = newHeight;
				}
			}

			Dirty = true;
		}
		#endregion protected methods
		#region private methods

		/// <summary>
		/// Property getter and setter
		/// </summary>
		public double WallHeight
		{
			// Reads side 0 only; setting writes both sides.
			get { return _surfaceHeight0; }
			set
			{
				SetSurfaceHeight( 0, value );
				SetSurfaceHeight( 1, value );
			}
		}

		/// <summary>
		/// Adds plan marks for each framing item of this wall that stands vertically (or any item
		/// on an arced wall), centered on the item's base point.
		/// </summary>
		protected void DrawFramingPlan( DisplayParams dp, FramingItems items )
		{
			PointD vert = new PointD( 0, 0, 1 );

			// normVect runs along the wall and rotNormVect across it. On arced walls the across
			// direction becomes the radius through the item instead.
			PointD normVect = GetVector();
			PointD rotNormVect = normVect.RotateXY90();

			for( int i1 = items.Count, i = 0; i < i1; i++ )
			{
				FramingItem fi = items[i];
				if( fi.ObjectID == ID )
				{
					PointD vect = fi.CenterLine.GetVector();

					// use the vertical component for curved walls
					if( IsArcedWall || vect.IsEqualOrOpposite( vert ) )
					{
						PointD pt = fi.CenterLine.P0;

						PointD myNormVect = rotNormVect;
						PointD myRotNormVect = normVect;

						if( IsArcedWall )
						{
							myNormVect = PointD.NormalizedVectorXY( GetArcCenter(), pt );
							myRotNormVect = myNormVect.RotateXYMinus90();
						}

						// Metal studs become six points forming a C channel (lip, flange, web,
						// flange, lip), which DisplayFraming draws as five connected lines.
						if( WallConstruction == WallConstructionID.WC_METAL_STUD )
						{
							// Sideways items swap the 3 in. and 7 in. half-extents between the
							// across and along directions.
							if( fi.TurnedSideways )
							{
								myNormVect *= 3.0 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
								myRotNormVect *= 7.0 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
							}
							else
							{
								myNormVect *= 7.0 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
								myRotNormVect *= 3.0 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
							}

							// Points 1, 4, 3 and 5 are the box corners. Points 2 and 6 sit 30% of
							// the across extent in from 1 and 5 and form the lips.
							PointD pt1 = pt + myNormVect - myRotNormVect;
							PointD pt2 = pt1 - myNormVect * 0.3;
							PointD pt3 = pt - myNormVect + myRotNormVect;
							PointD pt4 = pt + myRotNormVect + myNormVect;
							PointD pt5 = pt - myRotNormVect - myNormVect;
							PointD pt6 = pt5 + myNormVect * 0.3;

							_xPts.Add( pt2 );
							_xPts.Add( pt1 );
							_xPts.Add( pt4 );
							_xPts.Add( pt3 );
							_xPts.Add( pt5 );
							_xPts.Add( pt6 );
						}
						else
						{
							// Wood items are an X: the two diagonals of a box 8.75 in. across and
							// 3.75 in. along the wall (swapped when sideways), stored as two point
							// pairs.
							if( fi.TurnedSideways )
							{
								myNormVect *= 3.75 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
								myRotNormVect *= 8.75 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
							}
							else
							{
								myNormVect *= 8.75 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
								myRotNormVect *= 3.75 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerInch;
							}

							_xPts.Add( pt + myNormVect - myRotNormVect );
							_xPts.Add( pt - myNormVect + myRotNormVect );
							_xPts.Add( pt + myRotNormVect + myNormVect );
							_xPts.Add( pt - myRotNormVect - myNormVect );
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a transform that lays the wall face flat for elevation: move the cube center to
		/// the origin, turn the normal onto +Y, then tip the YZ plane by -90 degrees. The reverse
		/// applies the inverse steps in the opposite order.
		/// </summary>
		protected void GetElevationTransforms( Transform trans, Transform revTrans, PointD normal, in BoundingCube bc )
		{
			// center the wall on the axis
			PointD center = bc.CenterPoint;

			double xNormal = normal.X;
			// transform the walls to center axis
			PointD yVect = new PointD( 0.0, 1.0, 0.0 );

			// Angle between the normal and +Y, signed by the normal's x. A normal of (1,0,0) gives
			// 90, (-1,0,0) gives -90 and (0,1,0) gives 0.
			double angle = Angle.RadToDeg( Math.Acos( normal.DotProduct( yVect ) ) );

			if( xNormal < 0 )
			{
				angle = -angle;
			}

			// forward
			Mat4 mat = new Mat4();
			mat.TranslateXY( -center );
			mat.RotateXY( Angle.ToTurnDegrees( angle ) );
			mat.RotateYZ( Angle.Turn.Neg90_0 );
			trans.Set( mat, Sketch.Sys.Transform.TransformFlags.ROTATE | Sketch.Sys.Transform.TransformFlags.TRANSLATE );

			// reverse
			if( revTrans != null )
			{
				Mat4 rMat = new Mat4();
				rMat.RotateYZ( Angle.Turn.Deg90_0 );
				rMat.RotateXY( Angle.ToTurnDegrees( -angle ) );
				rMat.TranslateXY( center );
				revTrans.Set( rMat, Sketch.Sys.Transform.TransformFlags.ROTATE | Sketch.Sys.Transform.TransformFlags.TRANSLATE );
			}
		}

		protected void DisplayFraming( DisplayParams dp, bool is3D )
		{
			// 3D draws the cached quads, building them on first use. Plan draws the marks in
			// _xPts, building them when the list is empty.
			if( is3D )
			{
				if( _framingRenderQuads == null || _framingRenderQuads.NumPrims == 0 )
				{
					CacheFraming( dp );
				}

				// Metal studs draw silver and wood draws pine.
				int color = ( WallConstruction == WallConstructionID.WC_METAL_STUD ) ? SysCore.STDCOLOR_SILVER : SysCore.STDCOLOR_WOOD_PINE;

				dp.engine.SetPenColor( color );
				dp.engine.SetFillColor( color );

				// Display flag 0x80 switches to outlines. Texturing is used only when the batch
				// has a texture ID.
				RenderFillType fillType = dp.view.IsDisplayFlagOn( 0x00000080 ) ? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_FILL;
				_framingRenderQuads.Render( dp.engine, fillType, _framingRenderQuads.TextureID != 0 );
			}
			else
			{
				dp.engine.SetPenColor( SysCore.STDCOLOR_BLACK );
				dp.engine.SetLineWidth( 1.0 );

				// setup the x pts if need be
				if( _xPts.Count == 0 )
				{
					CacheXPoints( dp );
				}

				int i, i1 = _xPts.Count;

				dp.engine.SetLineStyle( RenderLineStyle.RLS_SOLID );
				if( WallConstruction != WallConstructionID.WC_METAL_STUD )
				{
					// Wood marks come in point pairs, one line per pair.
					for( i = 0; i < i1; i += 2 )
					{
						PointD p0 = _xPts[i];
						PointD p1 = _xPts[i + 1];
						dp.engine.Line( p0, p1 );
					}
				}
				else
				{
					// Metal marks come in groups of six points joined by five lines.
					for( i = 0; i < i1; i += 6 )
					{
						for( int j = i; j < i + 5; j++ )
						{
							PointD p0 = _xPts[j];
							PointD p1 = _xPts[j + 1];
							dp.engine.Line( p0, p1 );
						}
					}
				}
			}
		}

		protected void CacheXPoints( DisplayParams dp )
		{
			// Collects plan marks from the level's wall framer and from every deck's rail framer.
			// DrawFramingPlan keeps only the items whose ObjectID is this wall.
			Level level = GetLevel();
			IWallFramer framer = level.WallFramer;

			// get the associated framing items
			FramingItems studs = framer.GetStuds();
			FramingItems kingStuds = framer.GetKingStuds();
			FramingItems topPlates = framer.GetTopPlates();

			// add them to the x list
			DrawFramingPlan( dp, studs );

			// King studs and top plates are skipped on arced walls.
			if( !IsArcedWall )
			{
				DrawFramingPlan( dp, kingStuds );
				DrawFramingPlan( dp, topPlates );
			}

			// and rail items
			foreach( Deck deck in level.GetDecks() )
			{
				IDeckRailFramer railFramer = deck.DeckRailFramer;
				FramingItems balusters = railFramer.GetBalusters();
				FramingItems posts = railFramer.GetPosts();

				// add them to the x list
				DrawFramingPlan( dp, balusters );
				DrawFramingPlan( dp, posts );
			}
		}

		protected void CacheFraming( DisplayParams dp )
		{
			// Drops any old batch, then packs every framing category into one quad batch that
			// shares points, normals and texture coordinates.
			_framingRenderQuads = null;

			Level level = GetLevel();
			IWallFramer framer = level.WallFramer;

			// get the associated framing items
			FramingItems studs = framer.GetStuds();
			FramingItems kingStuds = framer.GetKingStuds();
			FramingItems trimmers = framer.GetTrimmers();
			FramingItems cripples = framer.GetCripples();
			FramingItems topPlates = framer.GetTopPlates();
			FramingItems bottomPlates = framer.GetBottomPlates();
			FramingItems headers = framer.GetHeaders();
			FramingItems sillPlates = framer.GetSillPlates();

			// Metal uses the builtin slot (0) and wood the framing texture. The texture's size
			// scales the cube texture coordinates.
			Texture tex = new Texture( WallConstruction == WallConstructionID.WC_METAL_STUD ? TexturePackID.Builtin : TexturePackID.Framing, Host );
			double texWidth = tex.GetWidth();
			double texHeight = tex.GetHeight();

			// data vectors shared by all the framing.
			var framingPts = new List<double>();
			var framingNormals = new List<float>();
			var framingTexCoords = new List<float>();

			Cache3DFraming( dp, studs, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, kingStuds, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, trimmers, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, cripples, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, topPlates, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, bottomPlates, DRAWING_PROPS.NO_CHANGE,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			// DRAW_HEADER makes Cache3DFraming swap width and depth for headers.
			Cache3DFraming( dp, headers, DRAWING_PROPS.DRAW_HEADER,
				framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
			Cache3DFraming( dp, sillPlates, DRAWING_PROPS.NO_CHANGE
				, framingPts, framingNormals, framingTexCoords, texWidth, texHeight );

			_framingRenderQuads = new RenderPrimitiveBatch( RenderPrimitiveBatch.PrimType.Quads,
				tex.GetID(), framingPts, framingNormals, framingTexCoords );
		}

		protected void Cache3DFraming( DisplayParams dp, FramingItems items, DRAWING_PROPS drawProps,
			List<double> framingPts, List<float> framingNormals, List<float> framingTexCoords, double texWidth, double texHeight )
		{
			// Each item of this wall becomes a box along its center line: the line's length is the
			// box height, and width and depth follow the item unless swapped.
			PointD normalizedOrigWallVector = GetVector();
			normalizedOrigWallVector = normalizedOrigWallVector.Normalize();

			foreach( FramingItem fi in items )
			{
				if( fi.ObjectID == ID )
				{
					double width, depth, height;
					PointD localAxis;
					PointD xProd;
					PointD center;
					PointD vector;

					// roof framing is set up the same as a wall, so the center lines are
					// adjusted to make it look like wall framing.
					if( IsA( TypeID.RoofWall ) )
					{
						// The shifted center line is written back to the item itself.
						PointD normalVect = GetNormal() * ( fi.GetActualWidth() / 2.0 );
						fi.CenterLine = fi.CenterLine.Translate( normalVect );
					}

					width = fi.GetActualWidth();
					depth = fi.GetActualDepth();

					// Headers, rails and sideways items swap width and depth.
					bool isBool = ( drawProps == DRAWING_PROPS.DRAW_HEADER || drawProps == DRAWING_PROPS.DRAW_RAIL || fi.TurnedSideways );

					if( isBool )
					{
						width = fi.GetActualDepth();
						depth = fi.GetActualWidth();
					}

					height = fi.CenterLine.GetLength();
					center = fi.CenterLine.GetMidPoint();
					vector = fi.CenterLine.GetVector();

					// calculate xProduct BEFORE doing z check.
					Polygon.GetLocalAxis( vector, out localAxis, out xProd );

					// Otherwise, when the item's cross axis lies along the wall, width and depth
					// are swapped.
					if( !isBool && normalizedOrigWallVector.IsEqualOrOpposite( xProd ) )
					{
						width = fi.GetActualDepth();
						depth = fi.GetActualWidth();
					}

					dp.engine.Cube( center, vector, xProd, localAxis, height, width, depth,
						framingPts, framingNormals, framingTexCoords, texWidth, texHeight );
				}
			}
		}

		protected void SetCeilingHeight()
		{
			// Fences keep their own heights.
			if( IsA( TypeID.Fence ) )
			{
				return;
			}

			for( int side = 0; side < 2; side++ )
			{
				if( IDMethods.IsValid( GetRoomID( side ) ) )
				{
					Room room = GetRoom( side );
					if( room != null )
					{
						TypeID rType = room.SketchType;
						// A deck side takes the other side room's CeilingHeight, not its absolute
						// ceiling height.
						if( room.SketchType == TypeID.Deck )
						{
							// first one must be a deck then
							Room otherRoom = GetRoom( side.Other() );
							if( otherRoom != null )
							{
								SetSurfaceHeight( side, otherRoom.CeilingHeight );
							}
						}
						else if( rType != TypeID.Sector )
						{
							// Ordinary rooms give their absolute ceiling height; sector rooms
							// store 0.
							SetSurfaceHeight( side, room.AbsoluteCeilingHeight );
						}
						else
						{
							// for now leaving a zero will cause us to look for the first room below.
							// BUT - if there are multiple rooms below we need to arbitrate.
							SetSurfaceHeight( side, 0 );
						}
					}
				}
			}
		}

		protected virtual void CreateVisibleSurfaces( Polygon surface0, Polygon surface1, double wallHalfWidth, double basez, double z0, double z1 )
		{
			PointD halfWidthVec;
			// halfWidthVec points along GetNormal, so surface 0 lies on the normal side and
			// surface 1 on the other.
			PointD halfWidthVecReverse = -( halfWidthVec = GetNormal() * wallHalfWidth );

			// add children in order, if you add them in reverse order they stay visible, ex. bricks on and off walls.
			int myCount = _centerPoly.Count;

			// add left facing half width for both walls
			for( int i = 0; i < _centerPoly.Count; i++ )
			{
				// increment z for the top wall option
				PointD pt = _centerPoly[i] + halfWidthVec;
				// Points above the base keep their xy position but take the side-0 top height z0.
				if( !pt.Z.EQ( basez ) )
				{
					pt = pt.SetZ( z0 );
				}
				surface0.SetPoint( i, pt );
			}
			// Surface 1 runs the other way: its P0 is at end 1 and its P1 at end 0. GetSurfacePt
			// and the other readers swap the end index for side 1 for this reason.
			surface1.P0 = _centerPoly.P1 + halfWidthVecReverse;
			surface1.P1 = _centerPoly.P0 + halfWidthVecReverse;
			// add right facing half width for both walls
			int pointI = 2;
			// The upper points come from the center polygon in reverse, from its last index down
			// to 2. A four-point center gives surface-1 points 2 and 3 from center points 3 and 2.
			for( int i = myCount - 1; i > 1; i-- )
			{
				PointD pt = _centerPoly[i] + halfWidthVecReverse;
				if( !pt.Z.EQ( basez ) )
				{
					pt = pt.SetZ( z1 );
				}
				surface1.SetPoint( pointI++, pt );
			}
		}

		protected void TranslateBasedOnRooms( Polygon surface0, Polygon surface1 )
		{
			Room room0 = null;
			Room room1 = null;
			if( IDMethods.IsValid( Room0 ) )
			{
				room0 = GetRoom( 0 );
			}

			if( IDMethods.IsValid( Room1 ) )
			{
				room1 = GetRoom( 1 );
			}

			// handle separate decks
			double base0 = _surfaceBase0;
			double base1 = _surfaceBase1;
			// A deck beside a non-deck room takes that room's base, so both surfaces start at the
			// same level.
			if( room0 != null && room0.IsA( TypeID.Deck, false ) &&
				room1 != null && !room1.IsA( TypeID.Deck, false ) )
			{
				base0 = base1;
			}
			if( room1 != null && room1.IsA( TypeID.Deck, false ) &&
				room0 != null && !room0.IsA( TypeID.Deck, false ) )
			{
				base1 = base0;
			}

			// translate based on base ZS
			if( base0 != 0 )
			{
				// The arced polygons are lifted too: side 0 with AddZToPoints and side 1 with a
				// translation, both by the base value.
				if( IsArcedWall )
				{
					Polygons arcPolys = GetSurface( 0 ).GetArcedSurfacePolys();
					foreach( Polygon ap in arcPolys )
					{
						ap.AddZToPoints( base0 );
					}
					GetSurface( 0 ).SetArcedSurfacePolys( arcPolys );
				}

				surface0.AddZToPoints( base0 );
			}
			if( base1 != 0 )
			{
				PointD zOffset = new PointD( 0, 0, base1 );
				if( IsArcedWall )
				{
					Polygons arcPolys = GetSurface( 1 ).GetArcedSurfacePolys();
					foreach( Polygon ap in arcPolys )
					{
						ap.Translate( zOffset );
					}
					GetSurface( 1 ).SetArcedSurfacePolys( arcPolys );
				}
				surface1.Translate( zOffset );
			}

			// for deck walls we need to make sure the exterior wall 
			bool isOldBuildNumber = BuildNumber < SketchBuildNumberEnum.DECK_WALL_LENGTHEN;
			if( ( room0 == null ) ||
				( !isOldBuildNumber && room0.IsA( TypeID.Deck ) ) )
			{
				if( ExtendExtSurfaceDown )
				{
					ExtendSurfacesDown( surface0, 0 );
				}
			}
			if( ( room1 == null ) ||
				( !isOldBuildNumber && room1.IsA( TypeID.Deck ) ) )
			{
				if( ExtendExtSurfaceDown )
				{
					ExtendSurfacesDown( surface1, 1 );
				}
			}
		}

		public GeomD GetArcedCenterPoints()
		{
			return GetArcedPoints( -1 );
		}

		public GeomD GetArcedSurfacePoints( int side )
		{
			return GetArcedPoints( side );
		}

		private GeomD GetArcedPoints( int side )
		{
			// Returns null for walls that are not truly arced. Side -1 selects the center
			// polygons.
			if( !IsArcedWall ) return null;

			Polygons polys;
			if( side == -1 )
			{
				polys = GetArcCenterPolys();
			}
			else
			{
				polys = GetSurfacePolys( side );
			}
			GeomD points = new GeomD();
			// Takes each polygon's P0 and then the last one's P1, giving one point per facet
			// boundary; 4 polygons give 5 points.
			foreach( Polygon seg in polys )
			{
				PointD pt = seg.P0;
				points.AddPoint( pt );
			}
			PointD pt1 = polys[polys.Count - 1].P1;
			points.AddPoint( pt1 );
			return points;
		}

		protected void InitRawArcSurf( bool calculateArc, double wallHalfWidth, double z0, double z1, double basez )
		{
			// Recalculates the arc when asked, or when no height has been computed yet.
			if( calculateArc || _arcHeight < 0 )
			{
				CalculateArc();
			}

			Arc arc = GetArcInfo();
			if( !arc.Flat )
			{
				if( _arcCenterPolys == null )
				{
					_arcCenterPolys = new Polygons();
				}
				// The center facets are rebuilt and stored, then offset radially by half the
				// thickness to form the two surfaces. For example, radius 3000 and thickness 127
				// give radii of 3063.5 and 2936.5.
				GenerateArcPolys( arc, ArcDivs, basez, _arcCenterPolys );

				Polygons convexPolys = new Polygons();
				Polygons concavePolys = new Polygons();

				// this is just geometry for a circle radius/arcHeight
				double radius = arc.Radius;
				double convexRad = radius + wallHalfWidth;
				double concaveRad = radius - wallHalfWidth;

				foreach( Polygon poly in _arcCenterPolys )
				{
					Polygon convexPoly = new Polygon();
					Polygon concavePoly = new Polygon();
					for( int i = 0; i < poly.Count; i++ )
					{
						PointD pt = poly[i];
						PointD cPt = arc.GetPointWithRadius( pt, convexRad );
						PointD ccPt = arc.GetPointWithRadius( pt, concaveRad );
						// Points 2 and 3 are the top corners: the convex ones rise to z1 and the
						// concave ones to z0.
						if( i > 1 )
						{
							cPt = cPt.SetZ( z1 );
							ccPt = ccPt.SetZ( z0 );
						}
						convexPoly.AddPoint( cPt );
						concavePoly.AddPoint( ccPt );
					}
					convexPolys.Add( convexPoly );
					concavePolys.Add( concavePoly );
				}

				bool concave = IsArcConcave();

				// smash the concave and convex ones into the right position of main render container
				GetSurface( ( !concave ) ? 1 : 0 ).SetArcedSurfacePolys( convexPolys );
				GetSurface( concave ? 1 : 0 ).SetArcedSurfacePolys( concavePolys );
			}
			else
			{
				// A flat arc clears the arced surfaces and puts the control point back on the
				// chord midpoint.
				ClearArcCenterPolys();

				Polygons emptyPolys = new Polygons();
				GetSurface( 1 ).SetArcedSurfacePolys( emptyPolys );
				GetSurface( 0 ).SetArcedSurfacePolys( emptyPolys );

				PointD p0 = GetBaseLineEndPoint( 0 );
				PointD p1 = GetBaseLineEndPoint( 1 );
				_arcCntrlPt = PointD.GetMidPoint( p0, p1 );
			}
		}

		protected void ExtendSurfacesDown( Polygon surface, int arcSurfSide )
		{
			// Moves the two base points (0 and 1) down by the extension length; 1524 takes the
			// surface 5 ft below its base.
			PointD v = new PointD( 0, 0, -ExtendExtSurfaceDownLength ); // negative is down
			if( IsA( TypeID.SectorWall ) )
			{
				// check if the sector is vertical, if so, we extend it along its normal
				Sector pSector = ( (SectorWall)this ).GetSector();
				if( ( pSector != null ) && pSector.IsVertical )
				{
					// A vertical sector's wall extends against the sector's surface normal instead
					// of straight down.
					v = pSector.InteriorPolygon.GetSurfaceNormal() * -ExtendExtSurfaceDownLength;
				}
			}
			surface.AddVectToPoint( 0, v );
			surface.AddVectToPoint( 1, v );

			// Arced walls extend the base points of each facet the same way; the facets are edited
			// in place, then stored back.
			if( IsArcedWall )
			{
				Polygons arcs = GetSurface( arcSurfSide ).GetArcedSurfacePolys();
				foreach( Polygon arc in arcs )
				{
					GeomD poly = arc;
					poly.AddVectToPoint( 0, v );
					poly.AddVectToPoint( 1, v );
				}
				GetSurface( arcSurfSide ).SetArcedSurfacePolys( arcs );
			}
		}

		/// <summary>
		/// Derives height, radius and center in plan from the chord and the control point. For
		/// half-chord h and height a, the radius is (h*h/a + a)/2, and the center lies one radius
		/// back from the control point through the chord midpoint.
		/// </summary>
		protected void CalculateArc()
		{
			// gets the arc center
			PointD e0 = _centerPoly.P0.NoZ();
			PointD e1 = _centerPoly.P1.NoZ();
			PointD mid = PointD.GetMidPointXY( e0, e1 );

			_arcCntrlPt = _arcCntrlPt.NoZ();
			double dHalfHeight = e0.Distance2D( mid );
			_arcHeight = _arcCntrlPt.Distance2D( mid );

			// if Height is 0.0 then don't do anything because walls are coaxial
			if( _arcHeight == 0 )
			{
				// A control point on the chord leaves the radius and center as they were.
				return;
			}

			// For example, a chord of 2000 (h = 1000) with height 200 gives a radius of (5000 +
			// 200) / 2 = 2600. The center is then 2400 from the midpoint, on the side away from
			// the control point.
			_arcRadius = 0.5 * ( dHalfHeight * dHalfHeight / _arcHeight + _arcHeight );
			PointD n = PointD.ScaledVector( mid, _arcCntrlPt, _arcRadius );
			_arcCenter = _arcCntrlPt - n;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Get vector from initial click towards opening. Affected by arc wall flip.
		/// </summary>
		/// <returns></returns>
		public PointD GetVector() { return GetVector( true /*e0ToE1*/ ); }

		/// <summary>
		/// Unit plan direction from end 0 to end 1, reversed when e0ToE1 is false.
		/// </summary>
		public PointD GetVector( bool e0ToE1 )
		{
			PointD p0 = GetBaseLineEndPoint( 0 );
			PointD p1 = GetBaseLineEndPoint( 1 );

			PointD v = PointD.NormalizedVectorXY( p0, p1 );

			if( !e0ToE1 ) v = -v;
			return v;
		}

		public PointD GetWallVertexTangentVec( int index )
		{
			PointD tangentPoint;
			// For an arced wall the tangent follows the first center facet away from the vertex,
			// or the last facet reversed when the vertex is at the other end.
			if( IsArcedWall )
			{
				PointD vertex = GetBaseLineEndPoint( index );

				if( IsArcCenterPolysEmpty() )
				{
					return PointD.Origin;
				}
				Polygon segment = _arcCenterPolys[0];
				PointD tanPt = segment.P0;
				PointD nextPt = segment.P1;
				// A facet shorter than 508 (20 in.) uses the next facet's far point instead, for a
				// steadier direction.
				if( tanPt.Distance2D( nextPt ) < 508.0 )
				{
					// If arc radius is very small then
					// tanPt and nextPt may be within tolerance, so skip ahead.
					nextPt = _arcCenterPolys[1].P1;
				}
				if( !tanPt.IsEqualByDistanceXY( vertex ) )
				{
					segment = _arcCenterPolys[_arcCenterPolys.Count - 1];
					tanPt = segment.P1;
					nextPt = segment.P0;
					if( tanPt.Distance2D( nextPt ) < 508.0 )
					{
						// If arc radius is very small then
						// tanPt and nextPt may be within tolerance, so skip ahead.
						nextPt = _arcCenterPolys[_arcCenterPolys.Count - 2].P0;
					}
				}
				// The tangent is flipped when needed to agree with the vector from the control
				// point to the vertex, so it points out of the wall.
				tangentPoint = PointD.NormalizedVectorXY( tanPt, nextPt );
				// workaround for arc center reversal
				PointD tmpVector = PointD.NormalizedVector( _arcCntrlPt, tanPt );
				if( tangentPoint.DotProduct( tmpVector ) < 0.0 )
				{
					tangentPoint = -tangentPoint;
				}
			}
			else
			{
				// For a straight wall the tangent also points outward: end 0 gets the
				// end-1-to-end-0 direction and end 1 the reverse.
				tangentPoint = GetVector( index != 0 );
			}
			return tangentPoint;
		}

		/// <summary>
		/// Normal to E0 side.
		/// </summary>
		/// <returns></returns>
		public virtual PointD GetNormal()
		{
			// Now normal to first side, but indep of e0ToE1
			return _centerPoly.GetSideVectorXY( 0 ).RotateXYMinus90();
		}

		public double GetLength() { return GetLength( null ); }

		/// <summary>
		/// Straight walls measure between the base-line ends, first projected onto the plane when
		/// one is given. Arced walls use the arc length and ignore the plane.
		/// </summary>
		public double GetLength( PlaneEq? planeEq )
		{
			double length;
			if( !IsArcedWall )
			{
				PointD p0 = GetBaseLineEndPoint( 0 );
				PointD p1 = GetBaseLineEndPoint( 1 );
				if( planeEq != null )
				{
					PlaneEq tmpPlaneEq = (PlaneEq)planeEq;
					p0 = p0.ProjectZToPlane( ref tmpPlaneEq );
					tmpPlaneEq = (PlaneEq)planeEq;
					p1 = p1.ProjectZToPlane( ref tmpPlaneEq );
				}
				length = p0.Distance( p1 );
			}
			else
			{
				Arc arc = GetArcInfo();
				length = arc.Length;
			}
			return length;
		}

		public bool HasOpenings()
		{
			// Checks only this wall's own children, not the openings of snapped surfaces.
			return this.GetFirstChildOfType<WallOpening>() != null;
		}

		public void ClearFramingDrawingCache()
		{
			_framingRenderQuads = null;

			if( _xPts.Count > 0 )
			{
				_xPts.Clear();
			}
		}

		public WallOpening AddOpening( double startT, double endT, WOPTypeID type ) => AddOpening( startT, endT, type, false );

		/// <summary>
		/// Adds an opening to the wall.
		/// </summary>
		/// <param name="startT"></param>
		/// <param name="endT"></param>
		/// <param name="type"></param>
		/// <param name="force">Add the opening, even if invalid</param>
		/// <returns></returns>
		public WallOpening AddOpening( double startT, double endT, WOPTypeID type, bool force )
		{
			// The opening is added as a child first. If it is invalid and not forced, it is
			// deleted again and null is returned.
			WallOpening pOpening = AddChildObject<WallOpening>();

			// This opening may be invalid and request deletion.
			if( !pOpening.Initialize( type, startT, endT ) && !force )
			{
				DeleteByID( pOpening.ID );
				return null;
			}

			Dirty = true;
			pOpening.UpdateArcInfo();
			// After a successful add, the snapped exterior surfaces are offered this wall's
			// openings.
			GiveOpeningsToSnappedExteriorSurfaces();
			return pOpening;
		}

		public WallOpening AddOpeningFromScope( double startT, double endT, WOPTypeID type, bool force )
		{
			// Same as AddOpening, but arc info is not updated and openings are not offered to
			// snapped surfaces.
			WallOpening pOpening = AddChildObject<WallOpening>();

			// This opening may be invalid and request deletion.
			if( !pOpening.InitializeOpeningFromScope( type, startT, endT ) && !force )
			{
				DeleteByID( pOpening.ID );
				return null;
			}

			Dirty = true;
			return pOpening;
		}

		public WallOpening AddOpening( WallOpening pOpen ) { return AddOpening( pOpen, null ); }
		public WallOpening AddOpening( WallOpening pOpen, Fixup<SktID> pFixUp )
		{
			// Adds a clone with new IDs, not the given opening. Its base height and arc info are
			// recomputed for this wall, and any non-standard position is reset except on staircase
			// walls.
			WallOpening pFinalOpen = pOpen.CloneWithNewIDs<WallOpening>( pFixUp );
			pFinalOpen.MoveUnder( this );

			Dirty = true;

			pFinalOpen.UpdateBaseHeight();
			pFinalOpen.UpdateArcInfo();

			if( pFinalOpen.OpeningPos != WOPPosID.WOP_POS_STANDARD && !IsA( TypeID.StaircaseWall ) )
			{
				pFinalOpen.OpeningPos = WOPPosID.WOP_POS_STANDARD;
			}

			return pFinalOpen;
		}

		public void GiveOpeningsToSnappedExteriorSurfaces()
		{
			// Each snapped surface is offered a list holding only this wall.
			WallBases pWallByItself = new WallBases();
			pWallByItself.Add( this );
			foreach( ExteriorSurface surf in GetAllSnappedExteriorSurfaces() )
			{
				surf.StealOpeningsFromSnappedWalls( pWallByItself );
			}
		}


		/// <summary>
		/// Recalc opening polys.
		/// </summary>
		public void UpdateOpenings()
		{
			foreach( WallOpening opening in GetAllOverlappingWallOpenings() )
			{
				opening.WallChanged();
			}
			Dirty = true;
		}

		public void UpdateObjectsWM()
		{
			// e.g., Projection Centers
			foreach( Dimensioned d in this.ChildrenOfType<Dimensioned>() )
				d.WallMoved();
		}

		public void UpdateObjectsVM( int end )
		{
			// e.g., Projection Centers
			foreach( Dimensioned d in this.ChildrenOfType<Dimensioned>() )
				d.VertexMoved( end );
		}

		public void InitRawSurfaces()
		{
			InitRawSurfaces( true );
		}

		public bool CleanupOpenings()
		{
			// Gathers invalid openings first and deletes them in a second pass, so the child list
			// is not changed while it is enumerated. Returns false when no opening was invalid.
			WallOpenings pOpeningsToRemove = null;

			foreach( WallOpening pWebWindow in GetWallOpenings() )
			{
				if( !pWebWindow.IsValid )
				{
					if( pOpeningsToRemove == null )
						pOpeningsToRemove = new WallOpenings();
					pOpeningsToRemove.Add( pWebWindow );
				}
			}

			if( pOpeningsToRemove == null )
				return false;

			foreach( WallOpening pWebWindow in pOpeningsToRemove )
			{
				if( !pWebWindow.IsValid )
				{
					// An opening attached at both ends spans the whole wall; after it is deleted,
					// the thickness goes back to the default.
					bool bWasItColinear = pWebWindow.IsEndAttachedToVertex( this, 0 ) && pWebWindow.IsEndAttachedToVertex( this, 1 );

					DeleteByID( pWebWindow.ID );

					if( bWasItColinear )
					{
						// the wall might have been colinear with perfectly overlapping side walls.
						// on cleanup we found out there were still colinear walls and need to revert back the wall thickness.
						SetThickness( DefaultWallThickness, true );
					}
					Dirty = true;
				}
			}
			return true;
		}

		public double GetSnap( PointD click, out PointD snap )
		{
			// Returns the t of the nearest point on the arc or the center line, and that point
			// through snap.
			if( IsArcedWall )
			{
				Arc arc = GetArcInfo();
				return arc.SnapPoint( click, out snap );
			}
			return _centerPoly.GetSide( 0 ).SnapPoint( click, out snap, 1e-6 );
		}

		public Polygons GetArcCenterPolys()
		{
			// Returns copies, or an empty list when none exist.
			Polygons polys = new Polygons();
			if( !IsArcCenterPolysEmpty() )
			{
				foreach( Polygon poly in _arcCenterPolys )
				{
					polys.Add( new Polygon( poly ) );
				}
			}
			return polys;
		}

		public void SetEnd( SktID vertexID, PointD vector )
		{
			// Concavity is used only for walls that carry the arc flag.
			SetEnd( vertexID, vector, IsArcedWallIncludeDegenerate && IsArcConcave() );
		}

		public void SetEnd( SktID vertexID, PointD vector, bool concave )
		{
			PointD point;
			// The end is chosen by vertex ID; an ID that matches neither end does nothing.
			if( V0 == vertexID )
			{
				point = _centerPoly.P0;
			}
			else if( V1 == vertexID )
			{
				point = _centerPoly.P1;
			}
			else
			{
				return;
			}

			// compare distance from the other end to the new point. We must fit
			// some distance so if we are in a panning mode then this will now be correct.
			PointD vect = vector - point;

			// The vector argument is a target position, turned into a move from the current end
			// point. z is dropped unless the wall is on a wall.
			if( !IsOnWall() )
			{
				vect = vect.NoZ();
			}

			// Moves the end with the arc center held fixed.
			MoveEnd( vertexID, vect, false, true, concave );
			Dirty = true;
		}

		public void MoveEnd( SktID vertexID, PointD vector )
		{
			MoveEnd( vertexID, vector, false /*revert*/ );
		}

		public void MoveEnd( SktID vertexID, PointD vector, bool revert ) => MoveEnd( vertexID, vector, revert, false, IsArcConcave() );
		public void MoveEnd( SktID vertexID, PointD vector, bool revert, bool arcMaintainCenter, bool concave )
		{
			// z is ignored for walls that are not on a wall.
			PointD v = vector;
			if( !IsOnWall() )
			{
				v = v.NoZ();
			}

			bool oldConcave = false;
			// Concavity is read before the end moves, since the move changes the normal.
			if( IsArcedWallIncludeDegenerate ) oldConcave = IsArcConcave();

			const int END1 = 0, END2 = 3;
			const int END1_ALT = 1, END2_ALT = 2; // as if reversed

			if( V0 == vertexID )
			{
				// Both center points at the chosen end move, so the four-point polygon stays
				// consistent.
				_centerPoly.AddVectToPoint( END1, v );
				_centerPoly.AddVectToPoint( END2, v );
			}
			else if( V1 == vertexID )
			{
				_centerPoly.AddVectToPoint( END1_ALT, v );
				_centerPoly.AddVectToPoint( END2_ALT, v );
			}
			else
			{
				return;
			}

			if( IsArcedWallIncludeDegenerate ) // degenerate arc walls have ArcHeight 0 but still act like arc walls
			{
				// A flat-marked arc wall keeps its control point on the chord midpoint.
				if( !IsArcedWall )
				{
					PointD p0 = GetBaseLineEndPoint( 0 );
					PointD p1 = GetBaseLineEndPoint( 1 );
					_arcCntrlPt = PointD.GetMidPointXY( p0, p1 );
				}
				else if( arcMaintainCenter )
				{
					// With the center held, the new control point is the middle of the arc between
					// the new ends around the old center, and the height is measured again from
					// the chord.
					PointD e0 = _centerPoly.GetPoint( concave ? END1_ALT : END1 );  // p0'
					PointD e1 = _centerPoly.GetPoint( concave ? END1 : END1_ALT );  // p1'
					PointD chord = PointD.GetMidPointXY( e0, e1 );
					Arc arcSeg = new Arc( _arcCenter, e0, e1 );
					_arcCntrlPt = arcSeg.GetCenterPointOnArc();
					_arcHeight = _arcCntrlPt.Distance2D( chord );
				}
				else
				{
					PointD p0 = _centerPoly.P0;
					PointD p1 = _centerPoly.P1;
					PointD chord = PointD.GetMidPointXY( p0, p1 );

					// With the height held, the control point goes back out along the normal from
					// the new chord midpoint, on the side the old concavity gives. A revert takes
					// both height and side from the signed _oldArcHeight.
					bool useConcaveHeight = oldConcave;
					if( revert )
					{
						useConcaveHeight = _oldArcHeight < 0;
						_arcHeight = Math.Abs( _oldArcHeight );
					}

					PointD newHeight = GetNormal() * _arcHeight;
					if( !useConcaveHeight ) newHeight = -newHeight;

					_arcCntrlPt = chord + newHeight;

					// Saves the height signed by concavity, so a concave arc of height 200 stores
					// -200 for a later revert.
					if( !revert ) _oldArcHeight = _arcHeight * ( oldConcave ? -1 : 1 );
				}
				// Rebuilds the surfaces, recalculating the arc unless the center was held fixed.
				InitRawSurfaces( !arcMaintainCenter );
			}

			// don't re-set the thickness and rooms because we cannot perform this
			// on an object until it is in a level tree. This causes a crash in
			// merge operations and conversion from 4.x.
			Dirty = true;
		}

		/// <summary>
		/// NOT normalized.
		/// </summary>
		/// <param name="connectedVert"></param>
		/// <returns></returns>
		public PointD GetNonNormVectorFromEnd( SktID connectedVert )
		{
			PointD pt0 = GetBaseLineEndPoint( 0 );
			PointD pt1 = GetBaseLineEndPoint( 1 );

			// z isn't important
			if( !IsOnWall() )
			{
				pt0 = pt0.NoZ();
				pt1 = pt1.NoZ();
			}

			// get the direction from the selected end (pt0) to the unselected end (pt1)
			pt1 -= pt0;
			// use the selected end first always
			if( V1 == connectedVert )
			{
				// The vector runs from the connected vertex toward the other end, flipped when
				// that vertex is V1. An unknown vertex gets the V0 direction.
				pt1 = -pt1;
			}

			return pt1;
		}

		public PointD GetNormalizedVectorFromEnd( SktID connectedVert )
		{
			PointD pt1 = GetNonNormVectorFromEnd( connectedVert );

			// normalize it
			pt1 = pt1.Normalize();

			return pt1;
		}

		public void UpdateSurfacePt( int side, int end, PointD point )
		{

			// Moves one end of one surface to a point. Straight walls set the base and top corners
			// at that end, keeping their z; arced walls rebuild that surface's facets on a trimmed
			// arc.
			if( IsArcedWall )
			{
				if( IsArcConcave() )
				{
					// flip it
					end = ( end == 0 ) ? 1 : 0;
				}

				// For a concave arc the end index is swapped first, matching GetArcInfo's reversed
				// start and end. End 0 then trims the arc start.
				bool isTangentLine = ( end == 0 );

				// new arc
				Arc arc = GetArcInfo( side );
				PointD p = arc.GetPointOnArc( point, !isTangentLine );
				if( isTangentLine )
				{
					arc = new Arc( arc.Center, p, arc.EndPt, arc.Flat );
				}
				else
				{
					arc = new Arc( arc.Center, arc.StartPt, p, arc.Flat );
				}
				Polygon surfacePoly = GetSurfacePoly( side );

				// Side 1 polygons run backwards, so its end index is swapped to find the base z.
				int index = ( side == 0 ) ? ( end ) : ( end ).Other();

				// slide every vertex down to this height
				double baseHeight = surfacePoly.GetPoint( index ).Z;

				// The top point paired with index 0 is the last point; the one paired with index 1
				// is point 2.
				index = ( index == 0 ) ? ( surfacePoly.Count - 1 ) : ( 2 );
				double ceilingHeight = surfacePoly.GetPoint( index ).Z;

				Arc centerArc = GetArcInfo();
				PointD nearestConnectedPt = arc.SnapPoint( centerArc.GetCenterPointOnArc() );

				// The center arc's midpoint, snapped onto the trimmed arc, is passed on only if it
				// lies on that arc.
				PointD? nearArcCnterPt = arc.IsPointOnArc( nearestConnectedPt ) ? (PointD?)nearestConnectedPt : null;

				Polygons arcPolys = new Polygons();
				// The division value is scaled by the radius ratio; for example, a surface radius
				// of 3063.5 over a center radius of 3000 gives about 1556.
				double newArcDivs = ArcDivs * ( arc.Radius / _arcRadius );
				GenerateArcPolys( arc, newArcDivs, baseHeight, arcPolys, nearArcCnterPt );

				// Recalc ceilingHeight
				double zVal = ceilingHeight;

				// reset height and set the arcPolys
				foreach( Polygon poly in arcPolys )
				{
					// The top corners of every facet take the old ceiling z.
					for( int i = 2; i < poly.Count; i++ )
					{
						poly.SetZOnPoint( i, zVal );
					}
				}
				// Moving an end removes that side's cap at that end.
				if( end == 0 )
				{
					SktMath.ClearFlag( ref _flags, (uint)( side == 0 ? InternalFlags.IsCapped0SouthStart0 : InternalFlags.IsCapped0SouthEnd0 ) );
				}
				else
				{
					SktMath.ClearFlag( ref _flags, (uint)( side == 0 ? InternalFlags.IsCapped1NorthEnd0 : InternalFlags.IsCapped1NorthStart0 ) );
				}

				ClearDrawingCache();

				GetSurface( side ).SetArcedSurfacePolys( arcPolys );
			}
			else
			{
				Polygon poly0 = GetSurfacePoly( 0 );
				Polygon poly1 = GetSurfacePoly( 1 );

				// determine which surface to modify
				Polygon poly = ( side == 0 ) ? poly0 : poly1;

				// determine the vertex on the surface to modify
				int index = end;
				if( side == 1 )
				{
					// Side 1 runs backwards, so end 1 is its point 0 and end 0 its point 1.
					index = ( end == 1 ) ? ( 0 ) : ( 1 );
				}
				PointD pt = poly.GetPoint( index );

				// make sure the z will stay the same after the move
				pt = point.SetZ( pt.Z );

				// set an X
				poly.SetPoint( index, pt );

				// vertex on other end
				index = ( index == 0 ) ? ( poly.Count - 1 ) : ( 2 );
				pt = poly.GetPoint( index );
				pt = point.SetZ( pt.Z );
				poly.SetPoint( index, pt );

				if( end == 0 )
				{
					SktMath.ClearFlag( ref _flags, (uint)( side == 0 ? InternalFlags.IsCapped0SouthStart0 : InternalFlags.IsCapped0SouthEnd0 ) );
				}
				else
				{
					SktMath.ClearFlag( ref _flags, (uint)( side == 0 ? InternalFlags.IsCapped1NorthEnd0 : InternalFlags.IsCapped1NorthStart0 ) );
				}

				ClearDrawingCache();

				if( side == 0 )
				{
					GetSurface( 0 ).SetSurfacePoly( poly0 );
				}
				else
				{
					GetSurface( 1 ).SetSurfacePoly( poly1 );
				}
			}
		}

		/// <summary>
		/// Only Roof walls do this nowadays
		/// </summary>
		/// <param name="side"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		public PointD GetSurfacePt( int side, int end )
		{
			PointD pt;
			// Roof walls read both ends from the side-0 surface line, whatever side is asked.
			if( IsA( TypeID.RoofWall ) )
			{
				pt = GetSurfaceLine( 0 ).GetPoint( end );
			}
			else
			{
				Polygon surfaceBL = GetSurfacePolyNoCopy( side );
				// Before the surfaces exist, the center polygon's end point is returned.
				if( surfaceBL.Count == 0 )
				{
					pt = _centerPoly.GetPoint( end );
				}
				else
				{
					// Side 1 runs backwards, so the end index is swapped.
					pt = surfaceBL.GetPoint( ( side == 0 ) ? ( end ) : ( end ).Other() );
				}
			}
			return pt;
		}

		public PointD GetArcSurfacePt( int side, int end )
		{
			// Concave arcs swap the ends. End 0 is the first facet's start and end 1 the last
			// facet's point 1.
			if( IsArcConcave() ) end = end.Other();

			Polygons polys = GetSurfacePolys( side );

			PointD pt;
			if( polys.Count == 0 )
			{
				pt = _centerPoly.GetPoint( end );
			}
			else
			{
				int polyIndex = ( end == 0 ) ? 0 : polys.Count - 1;
				pt = polys[polyIndex].GetPoint( end );
			}
			return pt;
		}

		public void DrawSegments( DisplayParams dp )
		{
			// Temporarily hidden walls are skipped unless display flag bit 0x1 is set.
			if( GetTempDisplay() && !SktMath.IsFlagOn( dp.dispFlags, 0x0000001 ) ) return;

			// Arced walls draw from arcs, so plan polygons are built only for straight ones.
			if( IsPlanPolysEmpty() && !IsArcedWall )
			{
				CreatePlanPolys();
			}

			if( IsA( TypeID.Fence ) )
			{
				int endI = _planPolys?.Count ?? 0;
				for( int i = 0; i < endI; i++ )
				{
					Polygon poly = _planPolys[i];
					PointD p0 = poly.P0;
					PointD p1 = poly.P1;

					// cache the style of the drawing state
					RenderLineCap curLineCap = dp.engine.GetLineCap();
					// Cap, dash and line styles are saved, then restored after the fence stroke so
					// later drawing is unaffected.
					RenderDashCap curDashCap = dp.engine.GetDashCap();
					RenderLineStyle curLineStyle = dp.engine.GetLineStyle();

					// make it look like pen.
					dp.engine.SetLineCap( RenderLineCap.ROUND_ANCHOR );
					dp.engine.SetDashCap( RenderDashCap.ROUND );
					dp.engine.SetLineStyle( RenderLineStyle.RLS_SOLID );

					// Light gray when display flag 0x1 or DRAW_UNSET is on, the wall is
					// temporarily hidden, or 3D objects are off; brown otherwise.
					bool condition = SktMath.IsFlagOn( dp.dispFlags, 0x00000001 ) || SktMath.IsFlagOn( dp.dispFlags, DisplayFlags.DRAW_UNSET ) || GetTempDisplay() || dp.view.IsDisplayFlagOn( View.DisplayFlags.eNO_3D_OBJECTS );
					dp.engine.SetPenColor( condition ? SysCore.STDCOLOR_LIGHTGRAY : SysCore.STDCOLOR_BROWN );
					dp.engine.SetLineWidth( 2.0 );
					dp.engine.Line( p0, p1 ); // no opening transforms

					// restore original styles after drawing stopped
					dp.engine.SetLineCap( curLineCap );
					dp.engine.SetDashCap( curDashCap );
					dp.engine.SetLineStyle( curLineStyle );
				}
			}
			else if( !IsArcedWall )
			{
				int endI = _planPolys?.Count ?? 0;
				for( int i = 0; i < endI; i++ )
				{
					Polygon poly = _planPolys[i];
					dp.engine.Polygon( poly, RenderFillType.RFT_FILL );
				}
			}
			else
			{
				FillArcSegments( dp );
			}
		}

		public void FillArcSegments( DisplayParams dp )
		{
			// Builds one closed figure per solid stretch: the side-0 arc forward, a joining line,
			// the side-1 arc backward and a closing line. All figures are filled as one path.
			PathInfo ptfPath = new PathInfo( true );
			List<Arc> surf0 = GetSurfaceArcs( 0 );
			List<Arc> surf1 = GetSurfaceArcs( 1 );

			for( int i = 0; i < surf0.Count; i++ )
			{
				Arc arc0 = surf0[i];
				Arc arc1 = surf1[i];

				ptfPath.StartFigure();

				ptfPath.AddArc( ref arc0, true );

				// overlap fix.  Use end point of baseline as first point for line connecting arc0 and arc1
				if( i == 0 )
				{
					PointD bl = GetBaseLineEndPoint( IsArcConcave() ? 1 : 0 );
					ptfPath.AddLine( new PointD[] { arc0.StartPt, bl } );
					ptfPath.AddLine( new PointD[] { bl, arc1.StartPt } );
				}
				else
				{
					ptfPath.AddLine( new PointD[] { arc0.StartPt, arc1.StartPt } );
				}

				ptfPath.AddArc( ref arc1, false );

				// overlap fix.  Use end point of baseline as last point for line connecting arc1 and arc0 forming closed polygon
				if( i == surf0.Count - 1 )
				{
					PointD bl = GetBaseLineEndPoint( IsArcConcave() ? 0 : 1 );
					ptfPath.AddLine( new PointD[] { arc1.EndPt, bl } );
					ptfPath.AddLine( new PointD[] { bl, arc0.EndPt } );
				}
				else
				{
					ptfPath.AddLine( new PointD[] { arc1.EndPt, arc0.EndPt } );
				}
			}

			dp.engine.Path( RenderFillType.RFT_FILL, ptfPath );

		}

		public void FixAlign( PointD normal, PointD alignPt, ref PointD pt )
		{
			//depth along in plan
			if( SktMathExt.EQ0( normal.X ) )
			{
				// A normal with zero x means the wall runs along x, so the point takes the
				// reference point's y. With normal (0,1) and reference y 500, (120, 499.9) becomes
				// (120, 500).
				pt = new PointD( pt.X, alignPt.Y, pt.Z );
			}
			else if( SktMathExt.EQ0( normal.Y ) )
			{
				// A normal with zero y means the wall runs along y, and x is copied instead.
				// Slanted walls are left unchanged.
				pt = new PointD( alignPt.X, pt.Y, pt.Z );
			}
		}

		public List<Arc> GetSurfaceArcs( int side )
		{
			List<Arc> arcs = new List<Arc>();

			if( IsMissing() )
			{
				// Missing walls have no Surface Polys, therefore no SurfaceArcs, therefore no back or front PathInfos
				// Removing this early exit leads to the whole wall being displayed as just opening geometry
				return arcs;
			}

			// The surface arc is split at each merged opening's start and end on the center arc. a
			// is kept, c (the opening) is dropped and b carries on, so n openings give n+1 arcs.
			Arc baseArc = GetArcInfo();
			Arc surfaceArc = GetArcInfo( side );

			// Split using channel route - break opening from start to end
			List<double[]> arcOpens = GetArcOpeningInfo();
			if( arcOpens != null )
			{
				foreach( double[] openingValues in arcOpens )
				{
					PointD s = baseArc.GetPointByT( openingValues[0] );
					PointD e = baseArc.GetPointByT( openingValues[1] );
					surfaceArc.SplitArcOnPoints( s, e
						, out Arc a, out Arc c, out Arc b );
					arcs.Add( a );
					surfaceArc = b;
				}
			}
			arcs.Add( surfaceArc );
			return arcs;
		}

		/// <summary>
		/// Get paths of arcs; ending where openings begin and beginning where openings end. Arcs are returned in the
		/// format of surface 0, surface 1
		/// </summary>
		/// <returns></returns>
		public List<Arc[]> GetArcPlanPaths()
		{
			// Same splitting as GetSurfaceArcs, for both sides at once; each entry holds the
			// side-0 and side-1 pieces of one stretch.
			List<Arc[]> paths = new List<Arc[]>();

			Arc baseArc = GetArcInfo();
			Arc front = GetArcInfo( 0 );
			Arc back = GetArcInfo( 1 );
			Arc curFront = front;
			Arc curBack = back;

			// Split using channel route - break opening from start to end
			List<double[]> arcOpens = GetArcOpeningInfo();
			if( arcOpens != null )
			{
				foreach( double[] openingValues in arcOpens )
				{
					Arc[] arcs = new Arc[2];
					PointD s = baseArc.GetPointByT( openingValues[0] );
					PointD e = baseArc.GetPointByT( openingValues[1] );

					curFront.SplitArcOnPoints( s, e
						, out Arc a, out Arc c, out Arc b );
					arcs[0] = a;
					curFront = b;

					curBack.SplitArcOnPoints( s, e
						, out a, out c, out b );
					arcs[1] = a;
					curBack = b;

					paths.Add( arcs );
				}
			}

			Arc[] remainder = new Arc[2];
			remainder[0] = curFront;
			remainder[1] = curBack;
			paths.Add( remainder );

			return paths;
		}

		public Polygon CreateValidationPoly()
		{
			// Closed outline of the whole wall footprint; openings are ignored.
			Polygon poly = new Polygon();
			if( IsArcedWall )
			{
				Arc arc = GetArcInfo();
				if( !arc.Flat )
				{
					double convexRad = arc.Radius + 0.5 * Thickness;
					double concaveRad = arc.Radius - 0.5 * Thickness;

					GeomD centerPts = new GeomD();
					arc.GetPointsOnArc( ArcDivs, centerPts, null );

					GeomD cPts = new GeomD();
					GeomD ccPts = new GeomD();                      // concave points
					foreach( PointD pt in centerPts )
					{
						PointD cPt = arc.GetPointWithRadius( pt, convexRad );
						cPts.AddPoint( cPt );
						PointD ccPt = arc.GetPointWithRadius( pt, concaveRad );
						ccPts.AddPoint( ccPt );
					}

					// Starts at the vertex where the arc begins, runs along the concave points,
					// crosses at the other vertex and returns along the convex points in reverse.
					int firstI = IsArcConcave() ? 1 : 0;
					PointD pt_endPoint = GetBaseLineEndPoint( firstI );
					poly.AddPoint( pt_endPoint );
					poly.AddPoints( ccPts );
					int secondI = firstI.Other();
					PointD endPoint = GetBaseLineEndPoint( secondI );
					poly.AddPoint( endPoint );
					cPts.Reverse();
					poly.AddPoints( cPts );
					return poly;
				}
			}

			// Straight walls give six points: surface 0 at end 0 and end 1, vertex 1, surface 1 at
			// end 1, surface 1 at end 0, and vertex 0. Roof walls use surface 0's end 1 for the
			// fifth point.
			PointD start = GetSurfacePt( 0, 0 );
			PointD startCorner = IsA( TypeID.RoofWall ) ? GetSurfacePt( 0, 1 ) : GetSurfacePt( 1, 0 );
			poly.AddPoint( start );

			PointD end = GetSurfacePt( 0, 1 );
			poly.AddPoint( end );

			end = GetBaseLineEndPoint( 1 );
			poly.AddPoint( end );

			end = GetSurfacePt( 1, 1 );
			poly.AddPoint( end );

			poly.AddPoint( startCorner );

			end = GetBaseLineEndPoint( 0 );
			poly.AddPoint( end );

			return poly;
		}

		public void CreatePlanPolys()
		{
			// Rebuilds the plan outline from scratch. Straight walls get one polygon per solid
			// stretch between openings; arced walls go to CreateArcPlanPolys.
			ClearPlanPolys();

			if( IsArcedWall )
			{
				CreateArcPlanPolys();
				return;
			}

			WallOpeningInfos openingInfo = new WallOpeningInfos( this );

			WallOpeningInfo pInfo;
			Polygon newPoly = new Polygon();

			LineSeg baseLineSeg = LineSeg.Empty;
			PointD ptTmp, ptTmp2, ptTLeft, ptTRight;

			PointD pwTmpNrm = PointD.Origin;

			// The base line and the half-thickness offset are needed only when there are openings.
			if( openingInfo.Count > 0 )
			{
				ptTmp = GetBaseLineEndPoint( 0 );
				ptTmp2 = GetBaseLineEndPoint( 1 );

				baseLineSeg = new LineSeg( ptTmp, ptTmp2 );
				pwTmpNrm = GetNormal() * ( _thickness * 0.5 );
			}

			PointD surface0StartPt, surface1StartPt;
			surface0StartPt = GetSurfacePt( 0, 0 );
			if( IsA( TypeID.RoofWall ) )
			{
				surface1StartPt = GetSurfacePt( 0, 1 );
			}
			else
			{
				surface1StartPt = GetSurfacePt( 1, 0 );
			}
			PointD pwNrm = GetNormal();

			// ptTLeft and ptTRight track the surface-0 and surface-1 points where the current
			// stretch starts. They begin at the surface starts and move to each opening's far end.
			ptTLeft = surface0StartPt;
			ptTRight = surface1StartPt;
			int i = 0;
			for( ; i < openingInfo.Count; i++ )
			{
				pInfo = openingInfo[i];
				if( pInfo.valid )
				{
					// The stretch before the first opening is skipped when the wall is missing at
					// end 0.
					if( i > 0 || !openingInfo.IsEndMissing( 0 ) )
					{
						newPoly.Clear();
						newPoly.AddPoint( ptTLeft );

						// clamp to the wall; prevents something even worse from happening
						double startT = pInfo.start;
						// Opening t values are clamped to 0..1, so an opening that overhangs
						// slightly still lands on the wall.
						if( SktMathExt.LT0( startT ) )
						{
							startT = 0;
						}
						else if( SktMathExt.GT1( startT ) )
						{
							startT = 1;
						}
						PointD pwOpeningLeftEnd = baseLineSeg.GetPointByT( startT );

						// create the left poly
						ptTmp = pwOpeningLeftEnd + pwTmpNrm;
						// FixAlign puts offset points of axis-aligned walls exactly on the
						// matching surface line.
						FixAlign( pwNrm, surface0StartPt, ref ptTmp );
						newPoly.AddPoint( ptTmp );

						ptTmp = pwOpeningLeftEnd - pwTmpNrm;
						FixAlign( pwNrm, surface1StartPt, ref ptTmp );
						newPoly.AddPoint( ptTmp );

						newPoly.AddPoint( ptTRight );

						// Only the first stretch closes with a point at vertex 0, the wall's
						// corner.
						if( i == 0 )
						{
							ptTmp = GetBaseLineEndPoint( 0 );
							newPoly.AddPoint( ptTmp );
						}
						AddPlanPoly( new Polygon( newPoly ) );
					}

					double endT = pInfo.stop;
					if( SktMathExt.LT0( endT ) )
					{
						endT = 0;
					}
					else if( SktMathExt.GT1( endT ) )
					{
						endT = 1;
					}
					PointD pwOpeningRightEnd = baseLineSeg.GetPointByT( endT );

					// new right point
					ptTLeft = pwOpeningRightEnd + pwTmpNrm;
					FixAlign( pwNrm, surface0StartPt, ref ptTLeft );

					ptTRight = pwOpeningRightEnd - pwTmpNrm;
					FixAlign( pwNrm, surface1StartPt, ref ptTRight );
				}
			}

			// The last stretch, up to vertex 1, is added unless the wall is missing at end 1 or is
			// a railing wall. With no openings it is the whole wall as a six-point outline.
			if( !openingInfo.IsEndMissing( 1 ) && !IsA( TypeID.RailingWall ) )
			{
				newPoly.Clear();
				newPoly.AddPoint( ptTLeft );
				ptTmp = GetSurfacePt( 0, 1 );
				newPoly.AddPoint( ptTmp );

				ptTmp = GetBaseLineEndPoint( 1 );
				newPoly.AddPoint( ptTmp );

				ptTmp = GetSurfacePt( 1, 1 );
				newPoly.AddPoint( ptTmp );

				newPoly.AddPoint( ptTRight );

				if( i == 0 )
				{
					ptTmp = GetBaseLineEndPoint( 0 );
					newPoly.AddPoint( ptTmp );
				}
				AddPlanPoly( new Polygon( newPoly ) );
			}
		}

		public void GetPlanPolys( Polygons polys )
		{
			// Clears the caller's list and fills it with this wall's pieces (the same instances,
			// not copies). Arced walls are rebuilt on every call, straight ones only when the list
			// is empty.
			polys.Clear();

			// create 'em
			if( IsPlanPolysEmpty() || IsArcedWallIncludeDegenerate )
			{
				CreatePlanPolys();
			}

			if( !IsPlanPolysEmpty() )
			{
				polys.AddRange( _planPolys );
			}
		}

		public void DrawEndCaps( RenderEngine engine )
		{
			if( IsArcedWall )
				DrawEndCapsArcedWall( engine );
			else
				DrawEndCapsStraightWall( engine );
		}

		public void DrawEndCapsStraightWall( RenderEngine engine )
		{
			// cache the polys
			Polygon poly0 = GetSurfacePolyNoCopy( 0 );
			Polygon poly1 = GetSurfacePolyNoCopy( 1 );

			// The literals are the IsCapped bits: 0x20000 and 0x40000 for end 0, 0x80000 and
			// 0x100000 for end 1. Each draws from a surface corner to its stored cap point; an end
			// where the wall is missing draws nothing.
			if( !IsMissingAtEnd( 0 ) )
			{
				if( SktMath.IsFlagOn( _flags, 0x00020000u ) )
				{
					var surface0Start = poly0.P0;
					engine.Line( surface0Start, _capPoint00 );
				}

				if( SktMath.IsFlagOn( _flags, 0x00040000u ) )
				{
					// Side 1 runs backwards, so its end-0 corner is P1.
					var surface1End = poly1.P1;
					engine.Line( surface1End, _capPoint01 );
				}
			}

			if( !IsMissingAtEnd( 1 ) )
			{
				if( SktMath.IsFlagOn( _flags, 0x00080000u ) )
				{
					var surface0End = poly0.P1;
					engine.Line( surface0End, _capPoint10 );
				}

				if( SktMath.IsFlagOn( _flags, 0x00100000u ) )
				{
					// Its end-1 corner is P0.
					var surface1Start = poly1.P0;
					engine.Line( surface1Start, _capPoint11 );
				}
			}
		}

		public void DrawEndCapsArcedWall( RenderEngine engine )
		{
			// Needs facets on both sides; if either side has none, no caps are drawn.
			Polygons polys = GetSurfacePolys( 0 );
			if( polys.Count == 0 )
			{
				// wall could be totally missing
				return;
			}
			PointD pt;

			// points are 0 1st point and last point of the outer wall
			Polygon points0 = new Polygon( polys[polys.Count - 1] );
			Polygon points1 = new Polygon( polys[0] );

			polys = GetSurfacePolys( 1 );
			if( polys.Count == 0 )
			{
				// wall could be totally missing
				return;
			}

			Polygon points2 = new Polygon( polys[0] );
			Polygon points3 = new Polygon( polys[polys.Count - 1] );

			// handle opening ends (mostly for doing things with sticking markup)
			if( !IsMissingAtEnd( 0 ) )
			{
				if( SktMath.IsFlagOn( _flags, 0x00020000u ) )
				{
					// 0,0
					pt = points1.P0;
					engine.Line( pt, _capPoint00 );
				}

				if( SktMath.IsFlagOn( _flags, 0x00040000u ) )
				{
					// 0,1
					pt = points2.P1;
					engine.Line( pt, _capPoint01 );
				}
			}

			if( !IsMissingAtEnd( 1 ) )
			{
				if( SktMath.IsFlagOn( _flags, 0x00080000u ) )
				{
					// 1,0
					pt = points0.P1;
					engine.Line( pt, _capPoint10 );
				}

				if( SktMath.IsFlagOn( _flags, 0x00100000u ) )
				{
					// 1,1
					pt = points3.P1;
					engine.Line( pt, _capPoint11 );
				}
			}
		}

		public void CapEnd( int end )
		{
			// On a concave arc the end index is swapped to match the reversed arc order.
			if( IsArcedWall && IsArcConcave() ) end = end.Other();

			Polygon poly0, poly1;
			if( IsArcedWall )
			{
				Polygons polys = GetSurfacePolys( 0 );
				poly0 = new Polygon();
				if( polys.Count > 0 )
				{
					poly0.AddPoints( polys[0] );
				}
				polys = GetSurfacePolys( 1 );
				poly1 = new Polygon();
				if( polys.Count > 0 )
				{
					poly1.AddPoints( polys[0] );
				}
			}
			else
			{
				poly0 = GetSurfacePoly( 0 );
				poly1 = GetSurfacePoly( 1 );
			}

			PointD corner;
			if( IsArcedWall && IsArcConcave() )
			{
				corner = GetBaseLineEndPoint( end.Other() );
			}
			else
			{
				corner = GetBaseLineEndPoint( end );
			}

			// get normals if arced wall
			PointD v;
			// The cap direction is the unit chord direction for arced walls, negated at end 1, and
			// the wall normal for straight ones, scaled to half the thickness. p0 and p1 are the
			// corners either side of the vertex.
			if( IsArcedWall )
			{
				PointD BLEndPt = GetBaseLineEndPoint( end.Other() );
				v = PointD.NormalizedVector( corner, BLEndPt );
				if( end == 1 ) v = -v;
			}
			else
			{
				v = GetNormal();
			}
			v *= _thickness * 0.5;

			PointD p0 = corner + v;
			PointD p1 = corner - v;


			// south corner one
			int i0, i3;
			const int INTERIOR = 0;
			const int REVERSE = 1;
			// The start uses points 0 and 3 of the polygon and the end points 1 and 2; surface 1
			// uses the opposite pair because it runs backwards.
			if( end == 0 )
			{
				// start
				i0 = INTERIOR; i3 = 3;
			}
			else
			{
				// end
				i0 = REVERSE; i3 = 2;
			}
			PointD tmp = poly0.GetPoint( i0 );
			tmp = p0.SetZ( tmp.Z );
			poly0.SetPoint( i0, tmp );
			tmp = poly0.GetPoint( i3 );
			tmp = p0.SetZ( tmp.Z );
			poly0.SetPoint( i3, tmp );

			// north corner two
			if( end == 1 )
			{
				// start
				i0 = INTERIOR;
				i3 = 3;
			}
			else
			{
				// end
				i0 = REVERSE;
				i3 = 2;
			}
			tmp = poly1.GetPoint( i0 );
			tmp = p1.SetZ( tmp.Z );
			poly1.SetPoint( i0, tmp );
			tmp = poly1.GetPoint( i3 );
			tmp = p1.SetZ( tmp.Z );
			poly1.SetPoint( i3, tmp );

			// Sets both cap bits of the end and records the vertex itself as both cap points.
			uint flag = (uint)( ( end == 0 ) ? InternalFlags.IsCapped0Mask : InternalFlags.IsCapped1Mask );
			_flags |= flag;
			SetCapPoint( end, 0, corner );
			SetCapPoint( end, 1, corner );
		}

		/// <summary>
		/// Consider using the Baseline class, below, for InteriorBaseLine
		/// </summary>
		/// <returns></returns>
		public LineSeg Line()
		{
			PointD vert1 = GetBaseLineEndPoint( 0 );
			PointD vert2 = GetBaseLineEndPoint( 1 );

			return new LineSeg( vert1, vert2 );
		}

		public void SetConstraintInfo( out ConstraintInfo cInfo )
		{
			// Arced walls describe the arc by start, end, center, radius and concavity and ask to
			// keep the center. Straight walls give just the two ends.
			cInfo = new ConstraintInfo();
			cInfo.IsArc = IsArcedWall;
			if( cInfo.IsArc )
			{
				Arc arc = GetArcInfo();
				cInfo.Pt0 = arc.StartPt;
				cInfo.Pt1 = arc.EndPt;
				cInfo.Center = arc.Center;
				cInfo.Radius = arc.Radius;
				cInfo.Concave = IsArcConcave();
				cInfo.MaintainArcCenter = true;
			}
			else
			{
				PointD start = GetBaseLineEndPoint( 0 );
				PointD stop = GetBaseLineEndPoint( 1 );
				cInfo.Pt0 = start;
				cInfo.Pt1 = stop;
			}
		}

		public SktID GetSharedVert( WallBase pOtherWall )
		{
			// Returns the first of this wall's vertices that the other wall also has, V0 before
			// V1, or None.
			if( pOtherWall.HasVertexID( V0 ) )
			{
				return V0;
			}
			else if( pOtherWall.HasVertexID( V1 ) )
			{
				return V1;
			}
			return SktID.None;
		}

		public int GetSharedEnd( WallBase pOtherWall )
		{
			if( pOtherWall.HasVertexID( V0 ) )
				return 0;
			else if( pOtherWall.HasVertexID( V1 ) )
				return 1;
			else
				return -1;
		}

		public bool SnapToVertex( ref PointD wallPoint, ref double pointT, double snapDist )
		{
			PointD wallEnd0 = GetBaseLineEndPoint( 0 );
			PointD wallEnd1 = GetBaseLineEndPoint( 1 );
			return SnapToVertex( ref wallEnd0, ref wallEnd1, ref wallPoint, ref pointT, snapDist );
		}

		public static bool SnapToVertex( ref PointD vertex0, ref PointD vertex1, ref PointD wallPoint, ref double pointT, double snapDist )
		{
			bool end0Snap = false;
			bool end1Snap = false;
			double tempX = System.Math.Abs( wallPoint.X - vertex0.X );
			double tempY = System.Math.Abs( wallPoint.Y - vertex0.Y );
			// Uses a square window: both |dx| and |dy| must be within snapDist of a vertex. With
			// snapDist 10 and ends (0,0) and (1000,0), the point (6,-4) snaps to (0,0) with t 0.
			if( tempX <= snapDist && tempY <= snapDist ) end0Snap = true;
			tempX = System.Math.Abs( wallPoint.X - vertex1.X );
			tempY = System.Math.Abs( wallPoint.Y - vertex1.Y );
			if( tempX <= snapDist && tempY <= snapDist ) end1Snap = true;

			if( end0Snap && end1Snap )
			{
				// wall is being overlapped by some other object at both its ends, don't snap.
				pointT = 0;
				// When both ends are in range, the point is left as is, t becomes 0 and true is
				// returned. A single hit moves the point onto that vertex with t 0 or 1 and
				// returns false; no hit also returns false.
				return true;
			}

			if( end0Snap )
			{
				wallPoint = vertex0;
				pointT = 0.0;
			}
			if( end1Snap )
			{
				wallPoint = vertex1;
				pointT = 1.0;
			}
			return false;
		}

		public SktID GetOpeningAt( double t )
		{
			// Returns the first overlapping opening whose ends, snapped onto this wall, bracket t
			// (inclusive, within tolerance), or None.
			foreach( var opening in GetAllOverlappingWallOpenings() )
			{
				PointD p0 = opening.GetBaseLineEndPoint( 0 );
				PointD p1 = opening.GetBaseLineEndPoint( 1 );

				PointD dummy;
				double temp = GetSnap( p0, out dummy );
				double t1 = GetSnap( p1, out dummy );

				double min = Math.Min( temp, t1 );
				double max = Math.Max( temp, t1 );

				if( SktMathExt.GE( t, min ) && SktMathExt.LE( t, max ) )
				{
					return opening.ID;
				}
			}
			return SktID.None;
		}

		public void AddCap( int side, int end, PointD capPoint )
		{
			// Concave arcs swap the end first; an end other than 0 or 1 is ignored.
			if( IsArcedWall && IsArcConcave() ) end = end.Other();

			uint flag = 0;
			if( end == 0 )
			{
				flag = (uint)( ( side == 0 ) ? InternalFlags.IsCapped0SouthStart0 : InternalFlags.IsCapped0SouthEnd0 );
			}
			else if( end == 1 )
			{
				flag = (uint)( ( side == 0 ) ? InternalFlags.IsCapped1NorthEnd0 : InternalFlags.IsCapped1NorthStart0 );
			}
			else
			{
				return;
			}

			PointD z = _centerPoly.P0;
			// The cap point takes the z of the center polygon's first point.
			PointD newPoint = capPoint.SetZ( z.Z );

			// SetCapPoint takes (end, side), the reverse of AddCap's (side, end).
			SetCapPoint( end, side, newPoint );

			SktMath.SetFlag( ref _flags, flag );
		}

		private void SetCapPoint( int end, int side, PointD cp )
		{
			if( end == 0 )
			{
				if( side == 0 )
				{
					_capPoint00 = cp;
				}
				else
				{
					_capPoint01 = cp;
				}
			}
			else
			{
				if( side == 0 )
				{
					_capPoint10 = cp;
				}
				else
				{
					_capPoint11 = cp;
				}
			}
		}

		public bool IsSurfaceValid( int side )
		{
			bool valid;
			PointD p0 = GetSurfacePt( side, 0 );
			PointD p1 = GetSurfacePt( side, 1 );

			// A surface is valid when its end-0-to-end-1 direction agrees with the wall direction,
			// and the result (true when valid) is stored in that side's IsInWrongOrder bit. For a
			// wall along +x, surface ends at x 1000 then 200 give a negative dot product and are
			// invalid; coincident ends are invalid too.
			if( p1 == p0 )
			{
				valid = false;
			}
			else
			{
				PointD vect = ( p1 - p0 );
				valid = SktMath.DoubleGT( GetVector().DotProduct( vect ), 0.0 );
			}

			// set it
			SktMath.AssignFlag( ref _flags, (uint)( ( side == 0 ) ? InternalFlags.IsInWrongOrder0 : InternalFlags.IsInWrongOrder1 ), valid );

			return valid;
		}

		#endregion methods

		#region wall updates
		public void UpdateSectorsWM( PointD? pMoveVector )
		{
			// With a move vector, sectors contained in this wall follow the move and are
			// revalidated. The wall is marked dirty either way.
			if( pMoveVector != null )
			{
				Level level = GetLevel();
				bool bRoof = IsA( TypeID.RoofWall );

				foreach( Sector s in level.GetSectors() )
				{
					if( s.ContainWallID == ID )
					{
						s.ContainWallMoved( SktID.None, pMoveVector, bRoof );
						s.ValidatePosition();
					}
				}
			}

			Dirty = true;
		}

		#endregion

		#region shape updates
		public void UpdateShapesWM( PointD? pMoveVector, out Polygons polysRemoved )
		{
			polysRemoved = null;

			if( pMoveVector != null )
			{
				// Roof wall shapes live on the level; other walls' shapes live under the wall's
				// parent.
				Base pParent = IsA( TypeID.RoofWall ) ? GetLevel() : Parent;
				TypeID wallType = IsA( TypeID.RoofWall ) ? TypeID.RoofWall : TypeID.Wall;
				SktIDs shapesToDelete = null;

				foreach( var s in pParent.ChildrenOfType<Shape>() )
				{
					if( s.ContainWallID == ID )
					{
						// Shapes that ask to be removed are deleted after the loop, so the child
						// list is not changed while it is enumerated. Polygons removed by all
						// shapes are gathered, and the list stays null when there are none.
						s.ContainWallMoved( SktID.None, pMoveVector, wallType, out bool bRemove, out Polygons pPolysRemoved );
						if( pPolysRemoved != null )
						{
							if( polysRemoved == null ) polysRemoved = new Polygons();
							polysRemoved.AddRange( pPolysRemoved );
						}
						if( bRemove )
						{
							if( shapesToDelete == null ) shapesToDelete = new SktIDs();
							shapesToDelete.Add( s.ID );
						}
						else
						{
							s.ValidatePosition();
						}
					}
				}
				if( shapesToDelete != null ) pParent.DeleteByIDs( shapesToDelete );
			}
			Dirty = true;
		}
		#endregion
		#region vert updates

		public void UpdateSectorsVM( SktID moveVert )
		{
			foreach( Sector s in GetLevel().GetSectors() )
			{
				if( s.ContainWallID == ID )
				{
					// Passes the moved vertex and no move vector. Sectors are not revalidated
					// here.
					s.ContainWallMoved( moveVert, default, false );
				}
			}
			Dirty = true;
		}
		public void UpdateShapesVM( SktID moveVert, out Polygons polysRemoved )
		{
			polysRemoved = null;
			Base pParent = IsA( TypeID.RoofWall ) ? GetLevel() : Parent;
			SktIDs shapesToDelete = null;

			foreach( var s in pParent.ChildrenOfType<Shape>() )
			{
				if( s.ContainWallID == ID )
				{
					// As UpdateShapesWM, but for one moved vertex, with no wall type, and without
					// revalidating the shapes that stay.
					s.ContainWallMoved( moveVert, default, TypeID.None, out bool bRemove, out Polygons pPolysRemoved );
					if( pPolysRemoved != null )
					{
						if( polysRemoved == null ) polysRemoved = new Polygons();
						polysRemoved.AddRange( pPolysRemoved );
					}
					if( bRemove )
					{
						if( shapesToDelete == null ) shapesToDelete = new SktIDs();
						shapesToDelete.Add( s.ID );
					}
				}
			}
			if( shapesToDelete != null ) pParent.DeleteByIDs( shapesToDelete );
			Dirty = true;
		}

		#endregion

		#region walls

		/// <summary>
		/// Return the id of the wall that is glued to this one.
		/// </summary>
		/// <param name="side"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		public SktID GetAdjacentID( int side, int end )
		{
			return this.GetAdjacentID( side, end, null );
		}

		public SktID GetAdjacentID( int side, int end, SktIDs pFilter )
		{
			// Side 0 at end 1 and side 1 at end 0 search counter-clockwise around the end's
			// vertex; the other two combinations search clockwise.
			bool ccw1 = ( end == 1 && side == 0 ) || ( end == 0 && side == 1 );

			SktID newWallID = SktID.None;

			LevelVertex vert = this.GetByID<LevelVertex>( GetVertexID( end ) );
			if( vert != null )
			{
				// None is returned when the end has no vertex or no adjacent wall is found.
				vert.GetAdjacentWallID( ID, out newWallID, out SktID dummyID, ccw1, pFilter );
			}

			return newWallID;
		}

		public PointD GetInteriorBaseLinePoint( int index, SktID roomID )
		{
			PointD pt;

			// A room on side 0 reads surface 0 directly. Any other room reads surface 1 with the
			// index swapped, since that surface runs backwards.
			if( Room0 == roomID )
			{
				pt = GetSurface( 0 ).GetSurfacePolyNoCopy().GetPoint( index );
			}
			else
			{
				// flip it
				pt = GetSurface( 1 ).GetSurfacePolyNoCopy().GetPoint( ( index == 0 ) ? ( 1 ) : ( 0 ) );
			}

			return pt;
		}

		public LineSeg GetInteriorBaseLineSeg( SktID roomID )
		{
			// Any room ID not on side 0 falls to side 1. The segment is the first edge of the
			// surface polygon.
			int side = Room0 == roomID ? 0 : 1;
			LineSeg tmpLineSeg = GetSurface( side ).GetSurfacePolyNoCopy().GetSide( 0 );
			return tmpLineSeg;
		}

		public bool IsFreeStanding()
		{
			// True when both sides hold the same room ID, including both being None.
			return ( Room0 == Room1 );
		}

		public bool IsFreeStandingOnLevel()
		{
			return ( IsFreeStanding() && IDMethods.IsNone( Room0 ) );
		}

		public bool IsNonConnected()
		{
			return ( !IsConnectedAtEnd( 0 ) && !IsConnectedAtEnd( 1 ) );
		}

		public bool IsConnectedAtEnd( int end )
		{
			LevelVertex vert = this.GetByID<LevelVertex>( GetVertexID( end ) );
			// Connected means the end vertex holds more than one wall.
			if( vert != null && vert.Count > 1 )
			{
				return true;
			}
			return false;
		}

		public bool IsConnectedAtBoundaryWall( int end, SktIDs boundaryWallIDs )
		{
			// determine if this wall has a neighboring boundary wall. only valid if is  interior wall.
			LevelVertex vert = this.GetByID<LevelVertex>( GetVertexID( end ) );
			// True if another wall at the end vertex is in boundaryWallIDs; a null list never
			// matches.
			if( vert != null && vert.Count > 1 )
			{
				SktIDs wallIDs = vert.GetWallIDs();
				for( int i = 0; i < wallIDs.Count; i++ )
				{
					// don't count yourself
					if( wallIDs[i] == ID ) continue;

					// is the adjacent wall a boundary wall?
					if( ( boundaryWallIDs != null ) &&
						boundaryWallIDs.Contains( wallIDs[i] ) )
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool IsConnectedToWall( SktID wallID )
		{
			for( int i = 0; i < 2; i++ )
			{
				LevelVertex vert = this.GetByID<LevelVertex>( GetVertexID( i ) );
				// Checks both end vertices for the given wall.
				if( vert != null && vert.GetWallIndex( wallID ) != -1 )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// determines if towards point from end is valid for this room, usually used to determine
		/// the valid side of a wall to be modified by a room that is about to be dropped.
		/// </summary>
		/// <param name="vertID"></param>
		/// <param name="ccw"></param>
		/// <returns></returns>
		public int GetSideFromEnd( SktID vertID, bool ccw )
		{
			// End 0 clockwise or end 1 counter-clockwise gives side 0; the other two give side 1.
			// An unknown vertex counts as end 1.
			int end = GetEnd( vertID );
			if( end == 0 && !ccw )
			{
				return 0;
			}
			if( end == 1 && ccw )
			{
				return 0;
			}
			return 1;
		}

		public LineSeg GetWallSegmentBetweenSurfaces()
		{
			// get the main segment
			LineSeg baseLine = GetCenterLine();
			PointD end0 = baseLine.P0;
			PointD end1 = baseLine.P1;

			// find the midpoint
			PointD mid = baseLine.GetMidPoint();

			// build two lines from it
			LineSeg lineA = new LineSeg( end0, mid );
			// Each half of the center line is cut back to the surface end point that projects
			// strictly inside it nearest the midpoint. After the first hit the half runs from the
			// midpoint, so only points closer in replace it. With a center line from 0 to 1000 and
			// surface ends at 100 and 120 on the end-0 half, 120 is kept.
			LineSeg lineB = new LineSeg( mid, end1 );

			// loop through the segments and find the 
			// segment that doesn't contain the midPoint
			for( int i = 0; i < 2; i++ )
			{
				// Get the surface base line
				LineSeg surface = GetSurfaceLine( i );

				// test both the points
				for( int j = 0; j < 2; j++ )
				{
					PointD p0 = surface.GetPoint( j );
					double snap = lineA.SnapPoint( p0, out PointD snapPoint, 1e-6 );
					if( snap > 0.0 && snap < 1 )
					{
						lineA = new LineSeg( mid, snapPoint );
						continue;
					}
					snap = lineB.SnapPoint( p0, out snapPoint, 1e-6 );
					if( snap > 0.0 && snap < 1 )
					{
						lineB = new LineSeg( mid, snapPoint );
					}
				}
			}

			PointD line0P0 = lineB.P0;
			PointD line0P1 = lineB.P1;
			PointD line1P0 = lineA.P0;
			PointD line1P1 = lineA.P1;

			// The result runs from the end-1 side to the end-0 side, taking each half's point that
			// is not the midpoint. A half that was never cut keeps its original end.
			PointD newP0 = ( line0P0 == mid ) ? line0P1 : line0P0;
			PointD newP1 = ( line1P0 == mid ) ? line1P1 : line1P0;

			return new LineSeg( newP0, newP1 );
		}

		#endregion
		#region wall misc functions

		public double GetBaseArea()
		{
			// Length less the openings that reach the floor, times thickness. Owned openings
			// subtract their width and overlapping ones their floor perimeter on this wall: 3000
			// long, 127 thick, with one 900 door gives (3000 - 900) × 127 = 266700.
			double len = GetLength();
			foreach( WallOpening wo in GetAllOverlappingWallOpenings() )
			{
				if( wo.GetGoesToBottomOfWall( this, true ) )
				{
					// doesn't imply that the opening is in fact on this wall
					if( wo.GetOwner() == this )
					{
						len -= wo.Width;
					}
					else
					{
						len -= wo.CalcPerimFloorInSU( this, true );
					}
				}
			}
			return len * Thickness;
		}

		public double GetCeilingArea()
		{
			// Same calculation for openings that reach the top of the wall.
			double len = GetLength();
			foreach( WallOpening wo in GetAllOverlappingWallOpenings() )
			{
				if( wo.GetGoesToTopOfWall( this, false ) )
				{
					// doesn't imply that the opening is in fact on this wall
					if( wo.GetOwner() == this )
					{
						len -= wo.Width;
					}
					else
					{
						len -= wo.CalcPerimCeilingInSU( this, true );
					}
				}
			}
			return len * Thickness;
		}

		public PointD GetArcCenter()
		{
			// A height of -1 means the arc was never calculated, so it is computed first. A flat
			// arc returns the origin.
			if( _arcHeight == -1 )
			{
				CalculateArc();
			}
			if( SktMathExt.EQ0( _arcHeight ) )
			{
				return PointD.Origin;
			}
			return _arcCenter;
		}

		public double GetArcRadius()
		{
			// Recalculates only on the -1 marker. A flat wall keeps whatever radius was last
			// stored.
			if( _arcHeight == -1 )
			{
				CalculateArc();
			}
			return _arcRadius;
		}

		public bool IsArcConcave()
		{
			bool dependsOnArcCntrlPt = IsArcedWall; // wall ASSUMED BY Sketch CODE to be arced but may not be
			if( dependsOnArcCntrlPt )
			{
				// Concave when the direction from the center to the control point runs along
				// GetNormal, toward side 0. Walls that are not truly arced are never concave.
				PointD unitVectArcCenter = PointD.NormalizedVector( _arcCenter, ArcCntrlPt );

				// we need to use the far ends with the normal.
				PointD normal = GetNormal();

				// the arc control point lies on the normal side of the arc center
				if( unitVectArcCenter.DotProduct( normal ) > 0 )
				{
					return true;
				}
			}
			return false;
		}

		public bool SetArcCntrlPtFromHeight( double newHeight )
		{
			// at this point, we can fail. so what we need is an actual failure
			// that gets reported from arcwall tools, otherwise we duplicate code.

			if( newHeight == 0.0 && ArcHeight == -1 )
			{
				// Flattening an arc that was never calculated needs no change.
				return true;
			}

			if( newHeight == ArcHeight )
			{
				return true;
			}

			// The control point moves by the height difference along the midpoint-to-control-point
			// direction, or along -GetNormal when it sits on the chord. Going from height 100 to
			// 150 moves it 50 further out.
			double offset = newHeight - ArcHeight;

			// assuming the points are correct, cause they should be, then we'll
			// update the arc point.
			PointD basePt0 = GetBaseLineEndPoint( 0 );
			PointD basePt1 = GetBaseLineEndPoint( 1 );
			PointD cPt = ArcCntrlPt;
			PointD mid = PointD.GetMidPointXY( basePt0, basePt1 );

			PointD unitVect;
			if( !cPt.IsEqualByDistanceXY( mid ) )
			{
				unitVect = PointD.NormalizedVector( mid, cPt );
			}
			else
			{
				unitVect = -GetNormal();
			}

			cPt += unitVect * offset;

			// we now need to check if this wall position will generate a valid arc. If it
			// doesn't we return a failure so we can revert.
			Level contLevel = GetLevel();
			Document pDoc = contLevel.Document;
			// The trial runs on a clone that keeps IDs, so the same level and wall can be found in
			// it. The real document is untouched until every test passes.
			Document pTmpDoc = pDoc.CloneKeepIDs<Document>();
			Level pTmpLevel = pTmpDoc.GetLevelByID( contLevel.ID );
			if( pTmpLevel == null ) return false;

			WallBase pNeedy = pTmpLevel.GetByID<WallBase>( ID );
			// Setting ArcCntrlPt on the clone rebuilds its surfaces and recalculates its arc.
			pNeedy.ArcCntrlPt = cPt;

			// update surfaces, and jack up boundary walls since their arcs also need to match
			pTmpLevel.UpdateSurfaces( true, false, true, true, false );

			ValidateInfo vInfo = new ValidateInfo();
			vInfo.SetValidateFlags( ValidateInfo.VALIDATE_FLAGS.VAL_DO_EXTRA_ARCWALL_TEST );

			IValidateWallIntersection cValTool = AlgorithmFactory.NewValidateWallIntersection( vInfo, pTmpLevel, pTmpLevel, false );
			var wallsBCs = pTmpLevel.GetWallsBoundingCubes( true );
			// Validate returns true when it finds intersections, which rejects the new height.
			if( cValTool.Validate( wallsBCs, wallsBCs, pDoc ) )
			{
				// we have a problem, this new arc is invalid, so we'll just return the error.
				return false;
			}

			// if it validates, then let's see if it intrudes on any rooms.
			// If it does, return false as well, without generating an alert.
			EditPrimitive pMoveRoomOperation = new EditPrimitive( SKT_EP_TYPE.SKT_EPT_WALL_MOVE, pDoc );

			// build list of rooms that we're moving
			for( int i = 0; i < 2; i++ )
			{
				SktID tmpID = pNeedy.GetRoomID( i );
				if( IDMethods.IsValid( tmpID ) )
				{
					pMoveRoomOperation.AddAffectedRoom( tmpID );
				}
			}

			// test for room interference
			SktIDs dummyIDs = new SktIDs();

			SktID tmpLevelID = pTmpLevel.ID;
			SktID levelID = contLevel.ID;

			// A true result means a room would be intruded on, which also rejects the change,
			// without an alert.
			if( pMoveRoomOperation.RoomInTempRoomTest( pDoc, pTmpDoc, tmpLevelID, levelID, vInfo, dummyIDs, pDoc ) )
			{
				return false;
			}

			// we've survived all the tests, and we fit everywhere, so we actually move
			// this wall by adjusting the arc center!!
			ArcCntrlPt = cPt;
			// By this point the real wall has taken the new control point through the setter,
			// which rebuilt its surfaces and arc.
			return true;
		}

		public LevelVertex GetVertex( int end )
		{
			return this.GetByID<LevelVertex>( GetVertexID( end ) );
		}
		#endregion

		#region wall flags

		public bool IsArcedWall
		{
			// All three must hold: the arc flag is on, the height is above 0, and the wall is not
			// shorter than its thickness.
			get { return SktMath.IsFlagOn( _flags, (uint)InternalFlags.IsArcedWall ) && SktMath.DoubleGT( _arcHeight, 0.0 ) && !IsReallyShort(); }
			// Setting either value puts the control point on the chord midpoint, so the arc starts
			// flat (height 0) until a height is given, and the surfaces are rebuilt.
			set
			{
				SktMath.AssignFlag( ref _flags, (uint)InternalFlags.IsArcedWall, value );
				PointD p0 = _centerPoly.P0;
				PointD p1 = _centerPoly.P1;
				_arcCntrlPt = PointD.GetMidPointXY( p0, p1 );   // let's set this so we don't go crazy

				InitRawSurfaces();

				// A railing wall turned straight has its construction reset to none.
				if( !value && IsA( TypeID.RailingWall ) )
				{
					WallConstruction = WallConstructionID.WC_NONE;
				}
			}
		}

		public bool IsArcedWallIncludeDegenerate
		{
			get { return SktMath.IsFlagOn( _flags, (uint)InternalFlags.IsArcedWall ); }
		}

		/// <summary>
		/// Property getter and setter
		/// </summary>
		public PointD ArcCntrlPt
		{
			get { return _arcCntrlPt; }
			set
			{
				// Stored without z. InitRawSurfaces then recalculates height, radius and center
				// from it.
				_arcCntrlPt = value.NoZ();
				InitRawSurfaces();
			}
		}

		public int ViewedSurface
		{
			get
			{
				return SktMath.IsFlagOn( _flags, (uint)InternalFlags.SURF1_VIEWED ) ? 1 : 0;
			}
			set
			{
				// Any value other than 1 selects side 0.
				SktMath.AssignFlag( ref _flags, (uint)InternalFlags.SURF1_VIEWED, value == 1 );
			}
		}
		#endregion

		#region wall opening interface

		public IEnumerable<WallSurface> GetWallSurfaces() => ChildrenOfType<WallSurface>();

		public IEnumerable<WallOpening> GetWallOpenings() => ChildrenOfType<WallOpening>();

		/// <summary>
		/// Yields this wall's openings first, then the overlapping openings of snapped exterior surfaces.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<WallOpening> GetAllOverlappingWallOpenings()
		{
			// Show the child walls first for exact consistency with old implementation and to allow for an optimization: showing only new (not old) wideline children
			foreach( var wo in GetWallOpenings() ) yield return wo;

			var snappedSurfaces = GetAllSnappedExteriorSurfaces();

			foreach( var surf in snappedSurfaces )
			{
				foreach( var wo in surf.GetWallOpenings() )
				{
					// Openings of snapped surfaces count only when they overlap this wall.
					if( wo.CalcIsOpeningOverlappingWall( this ) )
					{
						yield return wo;
					}
				}
			}
		}

		/// <summary>
		/// for old version 3.05
		/// </summary>
		/// <param name="overlappingOpenings"></param>
		public void GetAllOverlappingOpenings_oldMethod( WallOpenings overlappingOpenings )
		{
			// Appends to the given list: own openings, then roof wall openings that overlap by the
			// older test, then overlapping snapped-surface openings, skipping any already present.
			overlappingOpenings.AddRange( GetWallOpenings() );
			foreach( WallOpening wo in this.Document.GetAllRoofWallOpenings( true ) )
			{
				if( !overlappingOpenings.Contains( wo ) )
				{
					if( WallOpening.IsOpeningOverlappingWall_oldMethod( wo, this ) )
					{
						overlappingOpenings.Add( wo );
					}
				}
			}


			foreach( ExteriorSurface surf in GetAllSnappedExteriorSurfaces() )
			{
				foreach( WallOpening wo in surf.GetWallOpenings() )
				{
					if( !overlappingOpenings.Contains( wo ) )
					{
						if( wo.CalcIsOpeningOverlappingWall( this ) )
						{
							overlappingOpenings.Add( wo );
						}
					}
				}
			}
		}

		public IEnumerable<ExteriorSurface> GetAllSnappedExteriorSurfaces()
		{
			// Yields nothing when there are no records, the wall is not inside a Document, or
			// there is no exterior level.
			if( SharedSnapRecordIDs.IsEmpty() ) yield break;

			if( !( Container.Top is Document ) ) yield break;

			Level exteriorLevel = this.Document.GetExteriorLevel();
			if( exteriorLevel == null ) yield break;

			// Really important for this to yield in the same order every time, or wide line bad behavior. 
			foreach( var exteriorSurface in exteriorLevel.GetByIDs<ExteriorSurface>( SharedSnapRecordIDs ) )
				yield return exteriorSurface;
		}

		#endregion

		#region center Line methods

		public LineSeg GetCenterLine()
		{
			return _centerPoly.GetSide( 0 );
		}

		public Polygon CenterPoly
		{
			get { return _centerPoly; }
			// Setting copies the points into the existing polygon rather than replacing it.
			set { _centerPoly.Set( value ); }
		}

		#endregion

		#region vertex methods

		public bool HasVertexID( SktID id )
		{
			return V0 == id || V1 == id;
		}

		public bool HasVertexIDs( SktID id1, SktID id2 )
		{
			// Matches the pair in either order.
			return ( V0 == id1 && V1 == id2 ) || ( V0 == id2 && V1 == id1 );
		}

		public SktID GetVertexID( int end )
		{
			return ( end == 0 ) ? ( V0 ) : ( V1 );
		}

		public void SetVertexID( int end, SktID newID )
		{
			if( end == 0 )
			{
				V0 = newID;
			}
			else
			{
				V1 = newID;
			}
		}

		public void SetVertexIDs( SktID v0, SktID v1 )
		{
			V0 = v0;
			V1 = v1;
		}

		public int GetEnd( SktID vertID )
		{
			// Any ID other than V0 gives 1.
			return ( vertID == V0 ) ? ( 0 ) : ( 1 );
		}

		public int GetOtherEnd( SktID vertID )
		{
			return GetEnd( vertID ).Other();
		}

		public bool IsCapped( int end )
		{
			if( end == 0 )
				return SktMath.IsFlagOn( _flags, (uint)InternalFlags.IsCapped0Mask );
			else if( end == 1 )
				return SktMath.IsFlagOn( _flags, (uint)InternalFlags.IsCapped1Mask );
			else
				return false;
		}
		#endregion

		#region colinear methods

		// colinear walls - wall must connect to a colin wall at one of its ends.
		// we also need to save which ends are colinear. this is a wall-to-wall flag.
		public SktID GetColinearWallID( int end )
		{
			return ( end == 0 ) ? _colinearWall0 : _colinearWall1;
		}

		public void SetColinearWallID( int end, SktID id )
		{
			if( end == 0 )
			{
				_colinearWall0 = id;
			}
			else
			{
				_colinearWall1 = id;
			}
		}

		public bool Side0IsColinear { get; set; }

		public bool Side1IsColinear { get; set; }

		public bool HasRightAngleIntersection( int side, int end )
		{
			// The side chooses between the 0x and 1x names and the end between x0 and x1; side 1
			// at end 0 reads HasRightAngle10.
			uint flag = (uint)( end == 0 ? ( side == 0 ? InternalFlags.HasRightAngle00 : InternalFlags.HasRightAngle10 ) : ( side == 0 ? InternalFlags.HasRightAngle01 : InternalFlags.HasRightAngle11 ) );
			return SktMath.IsFlagOn( _flags, flag );
		}

		public void SetRightAngleIntersection( int side, int end, bool flag )
		{
			uint theFlag = (uint)( end == 0 ? ( side == 0 ? InternalFlags.HasRightAngle00 : InternalFlags.HasRightAngle10 ) : ( side == 0 ? InternalFlags.HasRightAngle01 : InternalFlags.HasRightAngle11 ) );
			SktMath.AssignFlag( ref _flags, theFlag, flag );
		}
		#endregion

		#region surface methods

		public void SetSurfaceHeightByID( SktID roomID, double newHeight )
		{
			// Room0 takes precedence when both sides hold the same room. An ID on neither side
			// changes nothing.
			if( roomID == Room0 )
			{
				SetSurfaceHeight( 0, newHeight );
				return;
			}
			if( roomID == Room1 )
			{
				SetSurfaceHeight( 1, newHeight );
				return;
			}
		}

		public double GetSurfaceHeightByID( SktID roomID )
		{
			// An ID not on side 0 reads side 1.
			int side = GetSide( roomID );
			return GetSurfaceHeight( side );
		}

		public int GetSide( SktID roomID )
		{
			return ( roomID == Room0 ) ? ( 0 ) : ( 1 );
		}

		public int GetOtherSide( SktID roomID )
		{
			return GetSide( roomID ).Other();
		}

		public bool IsExterior()
		{
			int junk;
			return IsExterior( out junk );
		}

		#endregion
		#region build out methods

		public double GetWallOpeningContributions( string variable, bool deducted, bool specificSurface = false, int surface = 0 )
		{
			double retVal = 0.0;

			SketchBuildNumberEnum prevbN = BuildNumber; // Earlier wallOpenings have no SF (though older than attic doors have surf which acts like SF).
			IEnumerable<WallOpening> pOverlappingContainer;
			if( deducted )
			{
				// Deductions use the older overlap search, which also includes overlapping roof
				// wall openings.
				WallOpenings pTempOverlappingContainer = new WallOpenings();
				GetAllOverlappingOpenings_oldMethod( pTempOverlappingContainer );
				pOverlappingContainer = pTempOverlappingContainer;
			}
			else
			{
				pOverlappingContainer = GetAllOverlappingWallOpenings();
			}
			foreach( WallOpening wo in pOverlappingContainer )
			{
				// For deductions, only openings that take part in dimension variables and whose
				// area exceeds DeductOpeningArea count. Other requests sum every overlapping
				// opening.
				if( !deducted || wo.GetCalcDimVars() )
				{
					double tempDouble;
					wo.GetWOPVariable( this, "SF", out tempDouble, true, specificSurface, surface );
					// Builds before WALLOPEN_SF compare with a plain greater-than; later builds
					// use the tolerant GT.
					bool isLess = prevbN < SketchBuildNumberEnum.WALLOPEN_SF ? ( tempDouble > wo.DeductOpeningArea ) : ( tempDouble.GT( wo.DeductOpeningArea ) ); // greater
					if( !deducted || isLess )
					{
						wo.GetWOPVariable( this, variable, out tempDouble, true, specificSurface, surface );
						retVal += tempDouble;
					}
				}
			}
			return retVal;
		}

		public Arc GetArcInfo()
		{
			// Concave arcs run from end 1 to end 0. The arc is flat when the height is 0 or less,
			// or when the wall is really short.
			PointD start = GetBaseLineEndPoint( 0 );
			PointD stop = GetBaseLineEndPoint( 1 );
			bool concave = IsArcConcave();
			bool flat = ( SktMathExt.LE0( ArcHeight ) || IsReallyShort() );
			Arc arcInfo = new Arc( _arcCenter, concave ? stop : start, concave ? start : stop, flat );
			return arcInfo;
		}

		public Arc GetArcInfo( int side )
		{
			// Same construction around the same center, using the surface's end points.
			PointD start = GetArcSurfacePt( side, 0 );
			PointD stop = GetArcSurfacePt( side, 1 );
			bool concave = IsArcConcave();
			bool flat = ( SktMathExt.LE0( ArcHeight ) || IsReallyShort() );
			Arc arcInfo = new Arc( _arcCenter, concave ? stop : start, concave ? start : stop, flat );
			return arcInfo;
		}

		/// <summary>
		/// Whether the wall is shorter than its thickness, i.e. too short to form an arc.
		/// </summary>
		/// <returns></returns>
		public bool IsReallyShort()
		{
			// Compares the plan distance |dx| + |dy| with the thickness. Ends (0,0) and (60,50)
			// give 110, which is short for a wall 127 thick.
			PointD p0 = GetBaseLineEndPoint( 0 );
			PointD p1 = GetBaseLineEndPoint( 1 );

			// compare against the wall thickness; the manhattan distance is used for efficiency
			if( SktMathExt.LT( Math.Abs( p0.X - p1.X ) + Math.Abs( p0.Y - p1.Y ), _thickness ) )
			{
				return true;
			}
			return false;
		}

		public double GetWallPC( int side )
		{
			double retval = 0.0;

			// Measures the top edge along the arc: the arc between the center-line ends is sampled
			// every RoofFramingDeltaX, each sample is lifted to the ceiling for the side, and the
			// 3D chord lengths are summed. Side -1 uses the center arc.
			LineSeg tempLS = GetCenterLine();          // center line
			PointD start = tempLS.P0;
			PointD stop = tempLS.P1;

			Arc arcInfo = ( side == -1 ) ? GetArcInfo() : GetArcInfo( side );
			Arc info = arcInfo.GetArcSplitOnPoints( start, stop );
			double len = info.Length;

			GeomD seglist = new GeomD();
			PointD fstart = new PointD( start.X, 0.0, 0.0 );
			PointD fstop = new PointD( start.X + len, 0.0, 0.0 );

			LineSeg sectSeg = new LineSeg( fstart, fstop );
			sectSeg.GetPointsOnLine( DimDefs.RoofFramingDeltaX, seglist );

			// trapazoidal rule
			for( int i = 0; i < seglist.Count - 1; i++ )
			{
				seglist.GetSide( i, out PointD p0, out PointD p1 );

				PointD pt1 = info.GetPointOnArc( start, ( p0.X - start.X ) );
				PointD pt2 = info.GetPointOnArc( start, ( p1.X - start.X ) );
				SnapZtoCeiling( ref pt1, side );
				SnapZtoCeiling( ref pt2, side );

				LineSeg dS = new LineSeg( pt1, pt2 );

				retval += dS.GetLength();
			}

			return retval;
		}

		public void SnapZtoCeiling( Polygons polys, int side, bool forFilamentDisplay = false )
		{
			foreach( Polygon poly in polys )
			{
				SnapZtoCeiling( poly, side, forFilamentDisplay );
			}
		}

		public void SnapZtoCeiling( Polygon poly, int side, bool forFilamentDisplay = false )
		{
			for( int i = 0; i < poly.Count; i++ )
			{
				PointD pt = poly.GetPoint( i );

				// this is one temp fix for brickwidths but other pts still need to be fixed
				if( forFilamentDisplay )
				{
					SnapZtoCeiling_New( ref pt, side );
				}
				else
				{
					SnapZtoCeiling( ref pt, side );
				}

				poly.SetPoint( i, pt );
			}
		}

		public void SnapZtoCeiling( ref PointD pt, int side )
		{
			// A single side runs the loop once; side -1 visits side 0 and then side 1. A peaked,
			// sloped or attic ceiling gives the ceiling z at the point; otherwise the z is floor
			// elevation plus floor and ceiling height, or plus WallHeight when there is no room.
			double newZ = 0.0;
			bool isPeakedOrSloped = false;
			bool isWallFlat = side == -1;
			int sideStart = 1; // for a single side, only that side is evaluated; for -1, both sides are
			if( isWallFlat )
				sideStart = 0;

			double basez = GetLevel().FloorElev;
			for( ; sideStart < 2; sideStart++ )
			{
				if( isWallFlat )
					side = sideStart;

				if( IsPeakedOrSlopedWall( side ) )
				{
					Room pRoom = GetRoom( side ) ?? GetRoom( side.Other() );

					// If a ceiling lookup fails, the method returns without setting the final z.
					if( !GetZValue( pRoom, ref pt, ref newZ, out isPeakedOrSloped ) )
						return;
				}
				if( !isPeakedOrSloped )
				{
					Room pRoom = GetRoom( side );
					if( pRoom != null )
					{
						newZ = basez + pRoom.FloorHeight + pRoom.CeilingHeight;
					}
					else
					{
						newZ = basez + WallHeight;
					}
				}
			}
			pt = pt.SetZ( newZ );
		}

		public void SnapZtoCeiling_New( ref PointD pt, int side )
		{

			// Only sides 0 and 1 are handled; any other value leaves the point alone.
			if( side != 0 && ( side != 1 ) ) return;

			double newZ = 0.0;
			bool isPeakedOrSloped = false;
			double basez = GetLevel().FloorElev;
			// Falls back to the other side's room. Flat ceilings use FloorLevelOffset, and
			// staircases add their tread base height.
			Room pRoom = GetRoom( side ) ?? GetRoom( side.Other() );
			if( IsPeakedOrSlopedWall( side ) && !GetZValue( pRoom, ref pt, ref newZ, out isPeakedOrSloped ) ) return;
			if( !isPeakedOrSloped )
			{
				if( pRoom != null )
				{
					newZ = basez + pRoom.FloorLevelOffset + pRoom.CeilingHeight;
					if( pRoom is Staircase pStair )
					{
						newZ += pStair.TreadBaseHeight;
					}
				}
				else
				{
					newZ = basez + WallHeight;
				}
			}
			pt = pt.SetZ( newZ );
		}

		public bool GetZValue( Room pRoom, ref PointD pt, ref double zVal, out bool peakedOrSloped )
		{
			// Returns false, with peakedOrSloped false, when there is no room or the ceiling type
			// is flat.
			if( pRoom == null )
			{
				peakedOrSloped = false;
				return false;
			}

			peakedOrSloped = true;

			// zVal only rises, replaced by the point's ceiling z when that is higher. The point
			// itself is projected onto the ceiling plane through ref.
			if( pRoom.CeilingType == CeilingTypeID.SLOPED_CEILING )
			{
				SlopedCeiling pCeiling = pRoom.GetSlopedCeiling();
				// A missing sloped ceiling returns false after peakedOrSloped has already been set
				// to true.
				if( pCeiling == null ) return false;

				PlaneEq tmpPlane = pCeiling.Eq;
				pt = pt.ProjectZToPlane( ref tmpPlane );
				if( pt.Z > zVal ) zVal = pt.Z;
			}
			else if( pRoom.CeilingType == CeilingTypeID.PEAKED_CEILING )
			{
				PeakedCeiling pCeiling = pRoom.GetPeakedCeiling();

				LineSeg cx = pCeiling.Ridge.ExtendLarge();
				bool focus = pCeiling.IsFaceCCW( 0, cx );
				PlaneEq tmpEq = pCeiling.GetFacePlaneEq( 0 );
				PlaneEq tmpEq2 = pCeiling.GetFacePlaneEq( 1 );
				// Uses face 0 when the point lies counter-clockwise of the extended ridge and face
				// 0 is counter-clockwise; otherwise face 1.
				PlaneEq inDaZone = cx.CCW( pt ) & focus
					? tmpEq
					: tmpEq2;
				pt = pt.ProjectZToPlane( ref inDaZone );
				if( pt.Z > zVal ) zVal = pt.Z;
			}
			else if( pRoom.CeilingType == CeilingTypeID.ATTIC_CEILING )
			{
				double newZVal = pRoom.GetAtticCeiling().GetCeilingZVal( pt );
				if( newZVal > zVal ) zVal = newZVal;
			}
			else
			{
				peakedOrSloped = false;
				return false;
			}

			return true;
		}

		public bool IsPeakedOrSlopedWall( int side )
		{
			// Uses this side's room, or the other side's when this side has none. Attic ceilings
			// count too.
			Room pRoom = GetRoom( side ) ?? GetRoom( side.Other() );
			if( pRoom != null )
			{
				CeilingTypeID cType = pRoom.CeilingType;
				if( cType == CeilingTypeID.PEAKED_CEILING || cType == CeilingTypeID.SLOPED_CEILING || cType == CeilingTypeID.ATTIC_CEILING )
				{
					return true;
				}
			}
			return false;
		}

		public LineSeg GetFreeEndCap( int side )
		{
			// Only free-standing walls get caps. Side 0 gets the end-1 cap and side 1 the end-0
			// cap, each only when no other wall joins that end; otherwise null.
			if( !IsFreeStanding() ) return null;

			if( side == 0 && !IsConnectedAtEnd( 1 ) )
			{
				PointD p0 = GetSurfacePt( 0, 1 );
				PointD p1 = GetSurfacePt( 1, 1 );
				return new LineSeg( p0, p1 );
			}
			if( side == 1 && !IsConnectedAtEnd( 0 ) )
			{
				PointD p0 = GetSurfacePt( 1, 0 );
				PointD p1 = GetSurfacePt( 0, 0 );
				return new LineSeg( p0, p1 );
			}
			return null;
		}

		public void ResetArcFromHeight()
		{
			if( !IsArcedWallIncludeDegenerate ) return;

			// Rebuilds the control point from the stored height: convex arcs sit on the -normal
			// side of the chord midpoint and concave ones on the +normal side, then the arc is
			// recomputed. Flat-marked walls get the midpoint.
			bool concave = IsArcConcave();

			PointD start = GetBaseLineEndPoint( 0 );
			PointD stop = GetBaseLineEndPoint( 1 );
			PointD midpt = PointD.GetMidPointXY( start, stop );

			if( IsArcedWall )
			{
				PointD deltaArcPt = GetNormal() * _arcHeight;
				if( !concave )
				{
					deltaArcPt = -deltaArcPt;
				}
				_arcCntrlPt = midpt + deltaArcPt;
				CalculateArc();
			}
			else
			{
				_arcCntrlPt = midpt;
			}
		}

		public void IsPartOfDeck( out bool isPartDeck, out bool isPartRoom )
		{
			// A side counts as deck when its room type is Deck, and as room for Room or Staircase.
			// Other types and missing rooms set neither.
			Room pRoom0 = GetRoom( 0 );
			Room pRoom1 = GetRoom( 1 );
			isPartRoom = false;
			isPartDeck = false;
			if( pRoom0 != null )
			{
				TypeID rType = pRoom0.SketchType;
				if( rType == TypeID.Deck )
				{
					isPartDeck = true;
				}
				else if( rType == TypeID.Room || rType == TypeID.Staircase )
				{
					isPartRoom = true;
				}
			}
			if( pRoom1 != null )
			{
				TypeID rType = pRoom1.SketchType;
				if( rType == TypeID.Deck )
				{
					isPartDeck = true;
				}
				else if( rType == TypeID.Room || rType == TypeID.Staircase )
				{
					isPartRoom = true;
				}
			}
		}

		public bool AddExteriorSurfaceToSharedSnapRecord( ExteriorSurface surf, double distEps )
		{
			bool retVal = false;
			// When the surface lies on this wall within distEps, the snap is registered both ways:
			// the surface ID on this wall, and this wall plus the overlap IDs on the surface. The
			// surface then takes over openings and refreshes its rails and drawing.
			if( surf == null ) return retVal;

			SktIDs overlapIDs;
			if( surf.CalcIsSnappedToWall( this, distEps, out overlapIDs ) )
			{
				// AppendUnique keeps repeated calls from adding duplicates.
				retVal = true;
				// register the surf for the wall
				SharedSnapRecordIDs.AppendUnique( surf.ID );

				// register us back on the surface and all its opening's shared records
				surf.SharedSnapRecordIDs.AppendUnique( ID );
				surf.SharedSnapRecordIDs.AppendSetUnique( overlapIDs );

				WallBases pWallByItself = new WallBases();
				pWallByItself.Add( this );
				surf.StealOpeningsFromSnappedWalls( pWallByItself );

				foreach( WallOpening wo in surf.GetWallOpenings() )
				{
					if( wo.HasRail )
					{
						wo.RailProps.SetupRailing();
					}
					wo.ForceRedraw(null);
				}
			}
			return retVal;
		}

		public bool RemoveExteriorSurfaceFromSharedSnapRecord( ExteriorSurface surf )
		{
			if( surf == null ) return false;

			// Undoes the two-way registration, also removing this wall's surface IDs from the
			// surface's record. Render caches on both sides are cleared so they redraw.
			SharedSnapRecordIDs.RemoveID( surf.ID );
			surf.SharedSnapRecordIDs.RemoveID( ID );

			foreach( WallSurface wallSurf in GetWallSurfaces() )
			{
				surf.SharedSnapRecordIDs.RemoveID( wallSurf.ID );
				wallSurf.ClearRenderList();
			}

			foreach( WallOpening wo in surf.GetWallOpenings() )
			{
				if( wo.HasRail )
				{
					wo.RailProps.SetupRailing();
				}
				wo.ForceRedraw(null);
			}

			surf.Dirty = true;
			surf.ClearRenderList();
			Dirty = true;
			ClearRenderList();
			ClearDrawingCache();

			return true;
		}

		public void BuildSharedSnapRecordIDs( double distEps )
		{
			Level pExteriorLevel = this.Document.GetExteriorLevel(); // find the only exterior level and its snappedwalls
			if( pExteriorLevel == null ) return;

			// Starts from an empty record and tests every exterior surface again. Without an
			// exterior level, the current record is left untouched.
			SharedSnapRecordIDs.Clear();

			foreach( ExteriorSurface surf in pExteriorLevel.GetExteriorSurfaces() )
			{
				AddExteriorSurfaceToSharedSnapRecord( surf, distEps );
			}
		}

		public void ClearSharedSnapRecordIDs()
		{
			// The snapped surfaces are copied into a list first, because removal edits
			// SharedSnapRecordIDs, which the lazy enumeration reads.
			foreach( ExteriorSurface surf in new ExteriorSurfaces( GetAllSnappedExteriorSurfaces() ) )
			{
				RemoveExteriorSurfaceFromSharedSnapRecord( surf );
			}
			SharedSnapRecordIDs.Clear();
		}

		public static bool ValidateHeightBaseMaxHeightHeader( IHost iHost, WallBase pWall, double height, double baseNum ) => ValidateHeightBaseMaxHeightHeader( iHost, pWall, height, baseNum, false );
		public static bool ValidateHeightBaseMaxHeightHeader( IHost iHost, WallBase pWall, double height, double baseNum,
			bool isBearingWall ) => ValidateHeightBaseMaxHeightHeader( iHost, pWall, height, baseNum, isBearingWall, -1.0 );

		public static bool ValidateHeightBaseMaxHeightHeader( IHost iHost, WallBase pWall, double height, double baseNum,
			bool isBearingWall, double dummy )
		{
			// base + height must stay within the wall's maximum opening height less a header
			// allowance: 508 (20 in.) for framed walls, or the header item's width on bearing
			// walls when it loads, and 0 otherwise. With a framed wall and a maximum of 2438, 0 +
			// 2032 exceeds 1930 and fails. A null wall always passes.
			if( pWall != null )
			{
				double maxWallOpeningHeight;
				GetMaxOpeningHeight( pWall, out maxWallOpeningHeight );
				double header = 0;

				if( pWall.WallConstruction == WallConstructionID.WC_FRAMED )
				{
					header = 508.0;     // 20 in.
					if( isBearingWall )
					{
						SKDDItem item = iHost.LoadDDItemFromPersistName( "SKDDWH", pWall.HeaderSize );
						if( item != null )
						{
							header = item.Width;
						}
					}
				}

				if( baseNum + height > maxWallOpeningHeight - header )
				{
					return false;
				}
			}
			return true;
		}

		public static void GetMaxOpeningHeight( WallBase pWall, out double maxWallOpeningHeight )
		{
			maxWallOpeningHeight = pWall.GetMaxOpeningHeight();
		}
		#endregion

		#region misc methods

		/// <summary>
		/// This was originally to Build room intersection methods...
		/// </summary>
		/// <param name="other"></param>
		/// <param name="ptDistEps"></param>
		/// <returns></returns>
		public bool IsNormalIntersection( WallBase other, double ptDistEps )
		{
			LineSeg ls1 = Line();
			LineSeg ls2 = other.Line();

			// The plan center lines must intersect, and the intersection must be at an end vertex
			// of either wall, within ptDistEps.
			if( !ls1.IntersectsXY( ls2, out PointD intPoint, true, true ) ) return false;

			// the intersection has to be at one of the endpoints of one of the walls
			if( !IsVertexAtPoint( 0, intPoint, ptDistEps )
				&& !IsVertexAtPoint( 1, intPoint, ptDistEps )
				&& !other.IsVertexAtPoint( 0, intPoint, ptDistEps )
				&& !other.IsVertexAtPoint( 1, intPoint, ptDistEps ) )
				return false;

			// Colinear lines closer than the two half-thicknesses (at least 0.001) count as
			// overlapping walls, not a corner; walls 127 and 89 thick use 108.
			double dist = Thickness * 0.5 + other.Thickness * 0.5;
			dist = Math.Max( dist, 0.001 );

			// Corner cases: both roof walls, inside corner attic wall where it engages gable walls, etc.
			if( ls1.IsColinearPerpDistXY( ls2, dist ) ) // distance between colinear wall surfaces less than wall thicknesses
					return false;  //Colinear intersection not valid.

			return true;
		}

		public string DumpPoints()
		{
			return _centerPoly.DumpPoints();
		}

		public void ClearWallAndSurfaceRenderCache()
		{
			// Clears this wall's caches and each surface's render list.
			Dirty = true;
			ClearDrawingCache();
			ClearRenderList();
			foreach( WallSurface surface in GetWallSurfaces() )
			{
				surface.ClearRenderList();
			}
		}
		#endregion misc methods
	}
}
