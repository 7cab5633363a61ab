/*
 * Holds one saved or working view of a sketch document: the level and underlay it shows, the 2D
 * projection window and 3D camera, zoom and print scale, the display, selective-view and debug
 * flag words, font and rounding settings, and the selected, highlighted and scoped object lists.
 * Construct sets fixed defaults and then overrides most of them from user preferences; Read and
 * Write move the same state through tagged streams, while CopyFrom and FixupIDs carry it across
 * duplication. In 2D, SetViewPort, SetZoom and ZoomTo all end in CalculateProjection, which sizes
 * the window from viewport pixels, print scale, DPI and zoom and clamps it to MODEL_LIMIT for the
 * internal working plan view. In 3D, ZoomTo3d, ZoomTo3dPerspective and SetTo3dElevation move the
 * eye and center, and ConfigureRenderEngine hands the setup that fits the view type to a render
 * engine. PlanDisplay draws the model-limit border and the compass on the working view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Val = Sketch.Data.Res.RS;




namespace Sketch.Busi
{

	#region	View

	/// <summary>
	/// Of the overrides, CopyFrom, Read and Write call the Base version first and FixupIDs calls it
	/// last.
	/// </summary>
	[Serializable]
	public class View : Base
	{
		#region	Definitions
		public	const string	OLD_WORKING_VIEW_NAME	= "WorkingView";
		/// <summary>
		/// Construct puts the default eye at this height on the Z axis, above a center at the
		/// origin.
		/// </summary>
		public	const double	ORTHO_EYE				= 50000;
		public	const double	ORTHO_CENTER			= 0;
		public	const double	VIEW_NEAR				= 3000; // 3000mm=10ft
		public	const double	VIEW_FAR				= 4000000; // 4000000mm=13123.36ft

		public	const double	DEGREES_PER_PIXEL		= 360.0 / 5040.0; // 0.0714;
		public	const int		VIEW_PORT_NUMBERS		= 4;
		/// <summary>
		/// Field of view in degrees passed to Perspective; ConfigureRenderEngine also uses half of
		/// it, 30 degrees, so an ortho camera's half-height is its eye distance times tan 30.
		/// </summary>
		public	const double	FIELD_OF_VIEW			= 60;
		/// <summary>
		/// Plan, Section and Elevation views get the lower shading value; Camera and Elevation3D
		/// views get CAMERA_VIEW_SHADING.
		/// </summary>
		public	const double	PLAN_VIEW_SHADING		= 0.08;
		public	const double	CAMERA_VIEW_SHADING		= 0.2;
		/// <summary>
		/// Cap on the zoom factor that font sizes follow, so text stops growing past 1.5 times its
		/// base size.
		/// </summary>
		public const	double	MAX_FONT_ZOOM			= 1.5;
		public const	double	DEFAULT_ZOOM			= 1.0;
		/// <summary>
		/// With DEFAULT_PIXELS_PER_INCH also 96, scalePrint / DPI is 1, so at zoom 1 each pixel
		/// covers 127 model units.
		/// </summary>
		public	const double	DEFAULT_PRINT_SCALE		= 96;
		/// <summary>
		/// Arrow outline sizes in model units, used by CalcCompassArrow and CalcCompassN before
		/// PlanDisplay scales the outline to screen size.
		/// </summary>
		public	const double	ARROW_BASE				= 381;
		public	const double	ARROW_LENGTH			= 2540;
		public	const double	ARROW_HEAD_LENGTH		= 889;
		// Named by 289 (Sketch.UI.Logic) as View flags; no version defines them. The view words have no
		// free bit, so they take the unset bits (see DisplayFlags.cs) and read as off until set.
		public	const uint		SHOW_ALL_LEVELS			= DisplayFlags.VIEW_UNSET;
		public	const uint		EDF_ViewAroundImgInspection	= ViewDisplayFlags.EXT_UNSET;
		public	enum ProjDispFlags : uint { ePdfSuperDetail = DisplayFlags.VIEW_UNSET }
		/// <summary>
		/// CalcCompassArrow uses half of this as the sideways offset of the arrow's tip.
		/// </summary>
		public	const double	N_BASE					= 381;

		public	static readonly int COLOR_XACT_BLUE = SysCore.MakeArgb(255, 52, 73, 94);
		public	const	int		DEFAULT_PIXELS_PER_INCH = 96;

		/// <summary>
		/// Indexed by the integer value of SKT_FONT_SIZE in GetFontPoints and GetMsrFontPoints.
		/// </summary>
		private	readonly double[]	fontScale	=		{0.6, 0.8, 1.0, 1.15, 1.5};

		//Renmenex scale: 381,000 mm -> 1,250 ft
		//Sketch scale: 3,810,000 mm -> 12,500 ft
		public const double MODEL_LIMIT = 3810000;
		/// <summary>
		/// Built once by InitTypeIDs, holding TypeID.SView, and passed to Base by every View
		/// constructor.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		[Serializable]
		public enum ViewType { Plan, Elevation, Camera, Section, Elevation3D,
			// Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
			// No code makes a view of this type, so WorkspaceController's branch for it is not taken.
			REFLECTED_CEILING_PLAN }

		/// <summary>
		/// Bits of _viewFlags: VF_WORKING_VIEW backs IsWorkingView, and Write clears bit 0,
		/// VF_BOUND_VIEW, so that bit never reaches the stream.
		/// </summary>
		private enum ViewFlags
		{
			VF_BOUND_VIEW	= 1 << 0,
			VF_WORKING_VIEW	= 1 << 1,
		};

		/// <summary>The display-flag constants under the name View.DisplayFlags (values in DisplayFlags.cs).</summary>
		public sealed class DisplayFlags : Sketch.Busi.DisplayFlags
		{
			/// <summary>
			/// With a private constructor this nested alias has no instances; callers use only the
			/// inherited constants.
			/// </summary>
			private DisplayFlags() { }
		}

		/// <summary>View-word and extended-word bits under Room.DisplayAndRead's spelling (values assigned in DisplayFlags.cs).</summary>
		public static class DISPLAY_FLAGS
		{
			public const uint DISP_FLG_WIREFRAME = ViewDisplayFlags.WIRE;
			public const uint DISP_FLG_SHOW_CEILINGS = Sketch.Busi.DisplayFlags.DF_CEILING_SURFACES;
			public const uint DISP_FLG_HIGHLIGHT_ROOMS_AND_ROOFS = Sketch.Busi.DisplayFlags.VIEW_UNSET;
			// Named by 289 (Sketch.UI.Logic): only read, the unset bit.
			public const uint VIEW_LEVELMSRS = Sketch.Busi.DisplayFlags.VIEW_UNSET;
			public const uint EXT_DISP_FLG_USE_TEXTURE_FOR_FLOORS = (uint)SysCore.DisplayFlagsExt.ShowTexture2D;
		}

		// Named by 289 (Sketch.UI.Logic), which no version of View held. DECONSTRUCTED is set and
		// cleared around GetBuddies but read by no code, and the view word has no free bit: it is 0,
		// so setting it changes nothing (assumed). SELECTEDLEVELONLY is only read: the unset bit.
		public static class SKDB_VIEW_DISPLAY_FLAGS
		{
			public const uint DECONSTRUCTED = 0u;
			public const uint SELECTEDLEVELONLY = Sketch.Busi.DisplayFlags.VIEW_UNSET;
		}

		// Named by 289 (Sketch.UI.Logic), which no version of View held; only read: the ext word's unset bit.
		public static class SKDB_VIEW_EXT_DISPLAY_FLAGS
		{
			public const uint HIDE_3D_MOVEMENT_TAG = ViewDisplayFlags.EXT_UNSET;
		}

		/// <summary>
		/// Entry of the selection, highlight and scope lists: an object ID plus either a
		/// reference-variable name or a shared face. Selection and scope entries use the name
		/// constructor, which sets SharedFaceID to All; highlight entries use the face constructor,
		/// which sets RefVar to an empty string.
		/// </summary>
		[Serializable]
		public struct VarObject
		{
			public readonly SktID ID;
			public readonly string RefVar;
			public readonly SktFaceID SharedFaceID;
			public VarObject(SktID id, string refVar)
			{
				ID = id;
				RefVar = refVar;
				SharedFaceID = SktFaceID.All;
			}

			public VarObject(SktID id, SktFaceID sharedFaceID)
			{
				ID = id;
				SharedFaceID = sharedFaceID;
				RefVar = "";
			}
		}
		#endregion
		#region	Attributes

		private string			name;  // no longer tagged. it is now stored and displayed as code
		private	ViewType		_viewType;		// bool check relies on plan view being first
		private	bool			_ortho;
		private bool			_noTransparency;
		/// <summary>
		/// Six entries, indexed as SetProj writes them: [0] left, [1] right, [2] bottom, [3] top;
		/// GetProjNear reads [4], and [5] is only copied and streamed.
		/// </summary>
		private	double []		projection;   // top,bot,left,right
		/// <summary>
		/// Camera used by Camera and Elevation3D views: eye, look-at center and up vector, passed
		/// straight to LookAt.
		/// </summary>
		private	PointD			_eyePt;
		private	PointD			_centerPt;
		private	PointD			_upVec;
		/// <summary>
		/// CalculateProjection divides by this, so it resets a zero zoom to DEFAULT_ZOOM first.
		/// </summary>
		private	double			zoom;
		private double			scalePrint;
		public	StructureType	StructType { get; set; } = StructureType.Structural;

		private SktID			_curLevelID;	// level ID
		private	SktID			_curUnderlayID;
		/// <summary>
		/// Read merges only the version-masked bits of the stored word into displayFlags;
		/// extDisplayFlags is read whole.
		/// </summary>
		private	uint			displayFlags;
		private	uint			extDisplayFlags;
		private	uint			_viewFlags;  // generic flags for bit values
		private	uint			_selectiveViewFlags;
		private SktID			_elevationWallID;
		private	int				_elevationSurface;

		/// <summary>
		/// Stays null until set or until Read finds a polygon with at least one point; Write skips
		/// it while null.
		/// </summary>
		private Polygon			_elevationView3DGeometry;
		private PointD			_elevationView3DCameraOrientation;
		// needed for calculating eye distance. otherwise we have no idea how deep Concept objects are
		public	double			ElevationView3DWallThickness { get; set; }

		/// <summary>
		/// Base and measurement font sizes in points; the public getters floor them at
		/// Glb.MIN_FONT_POINTS without changing the stored values.
		/// </summary>
		private	int				_baseFontPts;
		private	int				_msrFontPts;
		private	int				_minFontPts;
		private	bool			_isUserView;
		private	bool			_is3dNewNav;
		public	bool			IsView3D2D { get; set; }

		private	int				_wireAreaID;
		private	int				_currentObliqueImageID;
		// new screen clipping attributes
		private	Rect			_viewPort;		// new viewport rectangle
		private	bool			_needToRestoreRoofAnnotation;
		private	double			_roofMsrRounding;
		private	double			_msrRounding;

		private string			_renderTheme;

		/// <summary>
		/// Dots per inch used to turn viewport pixels into model units; if either is zero,
		/// CalculateProjection leaves the window unchanged.
		/// </summary>
		private	uint			pixelsPerInchX;
		private	uint			pixelsPerInchY;
		private	List<VarObject>	_selectedObjIDs;
		private	List<VarObject>	_highlightedObjIDs;
		private	List<VarObject>	_scopedObjs;
		/// <summary>
		/// Created on the first AddHighlightOverSelectionObj and set back to null by
		/// ClearHighlightOverSelectionObjs, so every reader checks for null.
		/// </summary>
		private	SktIDs			_highlightShowsOverSelObjIDs;
		/// <summary>
		/// Set by CheckViewProjection and cleared only by Construct; while true, CheckModelLimit is
		/// false.
		/// </summary>
		private	bool			_skipModelLimitCheck;
		private	uint			debugFlags;

		public	int				grpCnt = 1;
		public	double			PrintToScaleAnnotationScale { get; set; } = 1.0;
		#endregion
		#region	Functions
		public static string RenderThemeStatic { get; set; }

		public	string	RenderTheme { get => _renderTheme; set => _renderTheme = value; }
		/// <summary>
		/// Adds this type's ID to the set that _typeIDs hands to Base.
		/// </summary>
		protected static void	AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.SView);
		}

		private static TypeIDs	InitTypeIDs()
		{
			TypeIDs	typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		/// <summary>
		/// Construct runs after the base constructor, so every field has its default before any
		/// Read.
		/// </summary>
		public	View(ObjectsContainer container, SktID objID) : base(container, TypeID.SView, objID, _typeIDs)
		{
			Construct();
		}

		/// <summary>
		/// Creates an instance of View, intended to be used as a working
		/// view for operations, appends it to the document, and sets it as
		/// document's working view
		/// </summary>
		/// <returns>new View instance</returns>
		public	static	View	CreateView(Document doc)
		{
			View view = doc.AddChildObject<View>();
			view.SetDefaults();
			// Picks the first level whose name contains "Main" (an ordinal, case-sensitive
			// Contains), else the document's first level; with no levels at all, First throws
			// InvalidOperationException.
			IEnumerable<Level> levels = doc.GetAllLevels();
			Level level = null;
			foreach (Level l in levels)
			{
				if (l.Name.Contains("Main"))
				{
					level = l;
					break;
				}
			}
			if (level == null)
			{
				level = levels.First();
			}

			view.LevelID = level.ID;
			// CheckModelLimit compares against this exact string, so views with this code, like
			// this one, get the MODEL_LIMIT clamp and the boundary line.
			view.Code = "--Internal Working View--";
			view.IsWorkingView = true;

			return view;
		}

		public	override void SetDefaults()
		{
			Construct();
		}

		/// <summary>
		/// Resets every field in two passes: fixed defaults first, then user and document
		/// preferences overwrite most display flags, font sizes and rounding. The order decides the
		/// outcome: DF_ARMWALL is set true and then replaced by the Underlay preference,
		/// DF_NO_ANNOTATION false then !ShowAnnotations, and DF_COMPASS_LABEL true then Legend, so
		/// the preference value is what remains.
		/// </summary>
		private void	Construct()
		{
			_curLevelID = SktID.None;
			_curUnderlayID = SktID.None;
			_selectedObjIDs = new List<VarObject>();
			_highlightedObjIDs = new List<VarObject>();
			_scopedObjs = new List<VarObject>();
			name = "";
			_viewType = ViewType.Plan;
			_ortho = false;
			_noTransparency = false;
			_viewPort = new Rect(0.0, 0.0, 0.0, 0.0);
			projection = new double[6];
			_eyePt = new PointD(0.0, 0.0, ORTHO_EYE);
			_centerPt = new PointD(0.0, 0.0, 0.0);
			_upVec = new PointD(0.0, 1.0, 0.0);
			zoom = DEFAULT_ZOOM;
			scalePrint = DEFAULT_PRINT_SCALE;
			displayFlags = 0;
			extDisplayFlags = 0;
			SetDisplayFlag(DisplayFlags.DF_AUTO_UNDERLAY, true);
			SetDisplayFlag(DisplayFlags.DF_NO_ANNOTATION, false);
			SetDisplayFlag(DisplayFlags.DF_DISABLE_MEASUREMENT_SNAP, false);
			SetDisplayFlag(DisplayFlags.DF_ARMWALL, true);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_PHOTOREALISM_TEXTURE, false);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_COMPASS_LABEL, true);
			_viewFlags = 0;
			_selectiveViewFlags = 0;
			_elevationWallID = SktID.None;
			_elevationSurface = 0;
			pixelsPerInchX = DEFAULT_PIXELS_PER_INCH;
			pixelsPerInchY = DEFAULT_PIXELS_PER_INCH;
			_baseFontPts = 10;
			_msrFontPts = 10;
			_minFontPts = Glb.MIN_FONT_POINTS;
			_roofMsrRounding = Glb.MODEL_UNITS_PER_INCH;
			_msrRounding = Glb.MODEL_UNITS_PER_INCH;
			_isUserView = false;
			_is3dNewNav = false;
			_skipModelLimitCheck = false;
			_wireAreaID = -1;
			_currentObliqueImageID = -1;
			// Outside portal mode, reference areas start hidden in the selective-view filter.
			if (!SysCore.IsPortalMode)
			{
				SetSelectiveViewFlag((uint)SelectiveViewFlags.REFERENCE_AREAS_HIDE, true);
			}

			UserPreferences	userPrefs = Manager.GetUserPrefs();
			SetDisplayFlag(DisplayFlags.DF_UNDERLAY, userPrefs.Underlay);
			SetDisplayFlag(DisplayFlags.DF_ARMWALL, userPrefs.Underlay);
			SetDisplayFlag(DisplayFlags.DF_SHOWALL_MEASUREMENTS, userPrefs.ShowAllMeasurements);
			// ViewDetail turns on at most one of DF_NODETAIL, DF_ARCH and DF_PHOTOREALISM;
			// ConfigureRenderEngine tests them in that order, and a value that matches none leaves
			// renderer detail at 0.5.
			SetDisplayFlag(DisplayFlags.DF_NODETAIL, (userPrefs.ViewDetail == ViewDetailOption.Outline));
			SetDisplayFlag(DisplayFlags.DF_ARCH, (userPrefs.ViewDetail == ViewDetailOption.High));
			SetDisplayFlag(DisplayFlags.DF_PHOTOREALISM, (userPrefs.ViewDetail == ViewDetailOption.Super));
			SetDisplayFlag(DisplayFlags.DF_CEILING_SURFACES, userPrefs.CeilingSurfaces);
			SetDisplayFlag(DisplayFlags.DF_ROOF_ANNOTATION, userPrefs.RoofAnnotation);
			SetDisplayFlag(DisplayFlags.DF_NO_LABELS, userPrefs.Labels);
			SetDisplayFlag(DisplayFlags.DF_COMPASS, userPrefs.Legend);
			SetDisplayFlag(DisplayFlags.DF_FOOTINGS, userPrefs.Footings);
			SetDisplayFlag(DisplayFlags.DF_FRAMING_VIEW, userPrefs.Framing);
			SetDisplayFlag(DisplayFlags.DF_FLOORING_VIEW, userPrefs.Flooring);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_ROOF_LOCKS, userPrefs.ShowRoofLocks);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_BEARING_WALLS, userPrefs.ShowBearingWall);
			SetDisplayFlag(DisplayFlags.DF_NO_ANNOTATION, !userPrefs.ShowAnnotations);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_BATCHED_OBJECTS, userPrefs.ShowTipBox);
			// These casts need the user preferences object to also be a DocumentPreferences;
			// otherwise they throw InvalidCastException.
			SetExtDisplayFlag(DisplayFlagsExtended.DF_GRID_3D, ((DocumentPreferences)userPrefs).ShowGrid3D);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_TERRAIN_3D, ((DocumentPreferences)userPrefs).ShowTerrain3D);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_GRID, ((DocumentPreferences)userPrefs).Grid);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_VALIDATION, ((DocumentPreferences)userPrefs).DisplayValidation);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_HIDE_DIMENSION_LINES, ((DocumentPreferences)userPrefs).HideDimensionLines);
			SetExtDisplayFlag(DisplayFlagsExtended.DF_COMPASS_LABEL, userPrefs.Legend);
			SetDefaultLabelOpt();
			_baseFontPts = userPrefs.BaseFontSize;
			_msrFontPts = userPrefs.MsrFontSize;
			_roofMsrRounding = userPrefs.RoofMsrRounding;
			_msrRounding = userPrefs.MsrRounding;
			_renderTheme = Val.THEME_DEFAULT;

			debugFlags = 0;
		}

		/// <summary>
		/// Both sets DF_NO_AREA_LABEL and DF_NO_AREA_MEASURE, Name sets only the label flag, Number
		/// sets only the measure flag, and any other option clears both.
		/// </summary>
		public	void	SetDefaultLabelOpt()
		{
			SubroomLabelOption	subroomLabelOpt = Manager.GetUserPrefs().SubroomLabels;
			{
				SetDisplayFlag(DisplayFlags.DF_NO_AREA_LABEL, ((subroomLabelOpt == SubroomLabelOption.Both) || (subroomLabelOpt == SubroomLabelOption.Name)));
				SetDisplayFlag(DisplayFlags.DF_NO_AREA_MEASURE, ((subroomLabelOpt == SubroomLabelOption.Number) || (subroomLabelOpt == SubroomLabelOption.Both)));
			}
		}

		public	SktID	LevelID		{get { return _curLevelID; } set { _curLevelID = value; }}

		/// <summary>
		/// Pinning an explicit underlay turns auto-underlay off, so GetUnderlayID then returns this
		/// ID instead of deriving one; Construct turns auto back on.
		/// </summary>
		public	void	SetUnderlayID(SktID levID)
		{
			_curUnderlayID = levID;
			SetDisplayFlag(DisplayFlags.DF_AUTO_UNDERLAY, false);
		}

		/// <summary>
		/// Returns None when the view has no level or DF_UNDERLAY is off. With DF_AUTO_UNDERLAY on,
		/// the underlay is derived on every call: an exterior level uses the structure's exterior
		/// underlay level, and any other level uses the level below it. Otherwise the pinned ID is
		/// returned.
		/// </summary>
		public	SktID	GetUnderlayID()
		{
			if (IDMethods.IsNone(_curLevelID))
			{
				return SktID.None;
			}

			if (!IsDisplayFlagOn(DisplayFlags.DF_UNDERLAY))
			{
				return SktID.None;
			}

			if (IsDisplayFlagOn(DisplayFlags.DF_AUTO_UNDERLAY))
			{
				Structure structure = Document.GetStructure();
				SktID underlay;
				Level level = GetCurrentLevel();
				if (level != null && level.IsExteriorLevel)
				{
					Level underlayLevel = structure.GetExteriorUnderlayLevel();
					underlay = underlayLevel != null ? underlayLevel.ID : SktID.None;
				}
				else
				{
					underlay = structure.GetLevelBelow(_curLevelID);
				}
				return underlay;
			}
			else
			{
				return _curUnderlayID;
			}
		}

		// get the center of current view
		public	PointD	GetProjCenter()
		{
			// Midpoint of (left, bottom) and (right, top); for example left -1000, right 3000,
			// bottom 0, top 2000 gives (1000, 1000).
			PointD	pt1 = new PointD(projection[0], projection[2]);
			PointD	pt2 = new PointD(projection[1], projection[3]);
			return PointD.GetMidPoint(pt1, pt2);
		}

		/// <summary>
		/// Moves the top-left corner by the same offset that moves the center, then SetProjTopLeft
		/// recomputes right and bottom from the viewport and zoom, so the window keeps its size.
		/// </summary>
		public	void	SetProjCenter(PointD ctr)
		{
			PointD	old_ctr = GetProjCenter();
			PointD	tl = GetProjTopLeft();
			tl = tl - old_ctr + ctr;
			SetProjTopLeft(tl.Y, tl.X);
		}

		/// <summary>
		/// Derives the window from the viewport. Model width = viewport pixels × scalePrint / (DPI
		/// × zoom) × 127 model units per inch, rounded; for example 960 px, scalePrint 96, 96 DPI
		/// and zoom 2 give 960 × 96 / 192 × 127 = 60960. With anchorTopLeft the stored left and top
		/// stay put; otherwise the old window's center is kept. Right and bottom are always
		/// recomputed last from left and top.
		/// </summary>
		public	void	CalculateProjection(bool anchorTopLeft)
		{
			// Zero DPI would divide by zero, so the window stays as it is.
			if (pixelsPerInchX == 0 || pixelsPerInchY == 0)
			{
				return;
			}

			if (zoom.EQ0())
			{
				zoom = DEFAULT_ZOOM;
			}

			double projWidth = SktMath.RoundDoubleToInt(
				_viewPort.Width * scalePrint / (pixelsPerInchX * (zoom) ) * Glb.MODEL_UNITS_PER_INCH);
			double projHeight = SktMath.RoundDoubleToInt(
				_viewPort.Height * scalePrint / (pixelsPerInchY * (zoom) ) * Glb.MODEL_UNITS_PER_INCH);


			// The center comes from the old window, so a previous window is needed; SetViewPort
			// passes false when all four sides are zero, which centers the first window on the
			// origin.
			if (!anchorTopLeft)
			{
				double centerX = projection[0] / 2.0 + projection[1] / 2.0;
				double centerY = projection[2] / 2.0 + projection[3] / 2.0;
				projection[0] = centerX - projWidth / 2.0;
				projection[3] = centerY + projHeight / 2.0;
			}

			// For the internal working plan view the window is pushed inside ±MODEL_LIMIT: left
			// between -limit and limit minus width, top between -limit plus height and limit. The
			// second pair is applied last, so a window larger than the model ends with its right
			// edge on +limit and its bottom edge on -limit.
			if (CheckModelLimit)
			{
				projection[0] = Math.Max(projection[0], -MODEL_LIMIT);
				projection[3] = Math.Min(projection[3], MODEL_LIMIT);

				projection[0] = Math.Min(projection[0], MODEL_LIMIT - projWidth);
				projection[3] = Math.Max(projection[3], -MODEL_LIMIT + projHeight);
			}

			projection[1] = projection[0] + projWidth;
			projection[2] = projection[3] - projHeight;
		}

		public	void	SetViewPort(Rect vp, bool scaleProj)
		{
			bool	anchorTopLeft = true;
			// An all-zero window means none has been set yet, so the first sizing centers on the
			// origin instead of hanging the window below and to the right of a zero corner.
			if (projection[0] == 0 && projection[3] == 0 &&
				projection[1] == 0 && projection[2] == 0)
			{
				anchorTopLeft = false;
			}

			// save away the new viewport
			_viewPort = new Rect(vp.X, vp.Y, vp.Width, vp.Height);
			if (scaleProj)
			{
				CalculateProjection(anchorTopLeft);
			}
		}

		/// <summary>
		/// Centered by default, so zooming keeps the middle of the view in place.
		/// </summary>
		public void SetZoom(double newZoom)
		{
			SetZoom(newZoom, false);
		}
		public	void	SetZoom(double newZoom, bool anchorTopLeft)
		{
			zoom = newZoom;
			CalculateProjection(anchorTopLeft);
		}
		/// <summary>
		/// Fits a bounding box. Camera and Elevation3D views move the 3D camera instead. Other
		/// views add a margin of 1/50 of the box's larger side on each edge, compute the zoom that
		/// fits the padded width and height, take the smaller, cap it at 32 and, with limitToMin,
		/// floor it at 1/64. For example, a 10000 × 5000 box gets a 200 margin; in a 960 × 480
		/// viewport at print scale 96 and 96 DPI, x zoom is 121920 / 10400 ≈ 11.7 and y zoom 60960
		/// / 5400 ≈ 11.3, so 11.3 is used.
		/// </summary>
		public	void	ZoomTo(in BoundingCube bc, bool anchorTopLeft = false, bool limitToMin = true)
		{
			if (bc.IsEmpty())
			{
				return;
			}

			if (_viewType == ViewType.Camera || _viewType == ViewType.Elevation3D)
			{
				ZoomTo3d(bc);
				return;
			}

			double toolMargin = Math.Max(bc.DeltaX, bc.DeltaY) / 50.0;
			zoom = (Glb.MODEL_UNITS_PER_INCH * _viewPort.Width * scalePrint) / ((bc.DeltaX + toolMargin * 2) * (double)pixelsPerInchX);
            double yZoom= (Glb.MODEL_UNITS_PER_INCH * _viewPort.Height * scalePrint) / ((bc.DeltaY + toolMargin * 2) * (double)pixelsPerInchY);
            //view is vertically limited so we need to zoom into this extent
            if (yZoom < zoom)
            {
				zoom = yZoom;
            }
			zoom = Math.Min(zoom, 32);
			if (limitToMin)
			{
				zoom = Math.Max(zoom, DEFAULT_ZOOM / 64);
			}

			// The padded box is stored as the window only to supply its center; SetZoom then
			// resizes it to the viewport at the new zoom, centered there, or with anchorTopLeft
			// keeping its top-left corner.
			projection[0] = bc.Lo.X - toolMargin;
			projection[3] = bc.Hi.Y + toolMargin;
			projection[1] = bc.Hi.X + toolMargin;
			projection[2] = bc.Lo.Y - toolMargin;

			SetZoom(zoom, anchorTopLeft);
		}

		// Written from WorkspaceController's callers (289): zoom to everything on the view's level, to
		// the objects of some types there (with getDerived, types derived from them count too), and
		// the zoom before printing, which fits the same extents.
		public	void	ZoomExtents(DisplayParams dp)
		{
			// If the level has no objects with bounds, or no level is found, the cube is empty and
			// ZoomTo returns without change.
			ZoomTo(GetLevelObjectsBounds(dp, null, true));
		}

		public	void	ZoomToTypes(DisplayParams dp, TypeIDs types, bool getDerived = false)
		{
			ZoomTo(GetLevelObjectsBounds(dp, types, getDerived));
		}

		public	void	ZoomForPrint(DisplayParams dp)
		{
			ZoomTo(GetLevelObjectsBounds(dp, null, true));
		}

		/// <summary>
		/// Unions the non-empty bounding cubes of the current level's children. With types null
		/// every child counts; with types given and getDerived false, children whose SketchType is
		/// not in the list are skipped, so only exact type matches remain. A missing document or
		/// level gives an empty cube.
		/// </summary>
		private	BoundingCube	GetLevelObjectsBounds(DisplayParams dp, TypeIDs types, bool getDerived)
		{
			BoundingCube	bc = BoundingCube.Empty;
			Level	level = Document?.GetByID<Level>(_curLevelID);
			if (level == null)
			{
				return bc;
			}

			IEnumerable<Base>	objs = types == null ? level.ChildrenOfType<Base>() : level.ChildrenOfTypes<Base>(types);
			foreach (Base obj in objs)
			{
				if (types != null && !getDerived && !types.Contains(obj.SketchType))
				{
					continue;
				}

				BoundingCube	objBc = obj.GetBoundingCube(dp);
				if (!objBc.IsEmpty())
				{
					bc = bc + objBc;
				}
			}

			return bc;
		}

		/// <summary>
		/// Keeps the camera's viewing direction and moves it to frame the box. The center jumps to
		/// the box center, and the eye slides by the part of that move perpendicular to the old
		/// direction, so the line of sight stays parallel. A temporary perspective matching the
		/// viewport is then built; a line along the view direction from each box corner is
		/// intersected with the first five frustum planes, and the eye moves along the direction by
		/// the smallest negated intersection parameter.
		/// </summary>
		public	void	ZoomTo3d(in BoundingCube bc)
		{
			PointD	oldViewDir = _centerPt - _eyePt;
			PointD	viewDir = oldViewDir.Normalize();

			BoundingCube	bc2 = bc;
			_centerPt = bc2.CenterPoint;
			PointD	dif = PointD.ProjectAontoBPerp(_centerPt - _eyePt, oldViewDir);
			_eyePt += dif;

			// setup the new camera based on new view information and get the view volume to ensure this fits.
			if (_viewPort.Height == 0 || _viewPort.Width == 0)
			{
				return;
			}

			DummyRenderBase3d	engine = new DummyRenderBase3d();
			engine.LookAt(_eyePt.X, _eyePt.Y, _eyePt.Z, _centerPt.X, _centerPt.Y, _centerPt.Z, _upVec.X, _upVec.Y, _upVec.Z);
			engine.Perspective(FIELD_OF_VIEW, Math.Abs(_viewPort.Width / _viewPort.Height), VIEW_NEAR, VIEW_FAR);

			PlaneEq[]	planeEqs = engine.ViewVolumePlanes();
			// no idea why we would not have view volume but here is the safeguard
			if (planeEqs == null)
			{
				return;
			}
			// calc closest point distance to each of the planes that make up the view volume, excluding the far plane
			bc2 = bc;
			PointD[]	verts = bc2.GetCorners();
			double		maxDist = double.MaxValue;
			for (int j = 0; j < 5; j++)
			{
				for (int i = 0; i < verts.Length; i++)
				{
					double	t;
					if (planeEqs[j].LineIntersect(viewDir, verts[i], out t))
					{
						t = -t;
						if (t < maxDist)
						{
							maxDist = t;
						}
					}
				}
			}
			// move forward along the viewing direction the distance that it would take to entirely fit the bounding box
			PointD	newViewPoint = viewDir * maxDist;
			_eyePt += newViewPoint;
		}

		// ensure that all cardinal point will be covered while in 3d
		public	void	SetTo3dElevation()
		{
			if (Polygon.NullOrEmpty(ElevationView3DGeometry, 3) || ElevationView3DCameraOrientation.IsZero() || (!ElevationView3DGeometry.IsVertical()))
			{
				return;
			}

			BoundingCube	eleBoundingCube = ElevationView3DGeometry.GetBoundingCube();
			// Non-positive X and Y spans together mean the polygon has no extent when seen from
			// above, for example points along one vertical line.
			if (eleBoundingCube.DeltaX <= 0 && eleBoundingCube.DeltaY <= 0)
			{
				return;
			}

			_centerPt = eleBoundingCube.CenterPoint;
			_eyePt = _centerPt - ElevationView3DCameraOrientation * 1524;
			_upVec = new PointD(0.0, 0.0, 1.0);

			List<PointD>	verts = new List<PointD>();
			foreach (PointD p in ElevationView3DGeometry)
			{
				PointD	dirFromCent = p - _centerPt;
				verts.Add(_centerPt + dirFromCent * 1.1);
			}

			ZoomTo3dPerspective(verts, eleBoundingCube);
		}

		// return T on success
		// changing eye and center as needed holding _upVec
		public bool ZoomTo3dPerspective(IEnumerable<PointD> verts, in BoundingCube bc)
		{
			if (Ortho)
			{
				return false;
			}

			PointD	curViewVec = _centerPt - _eyePt;
			PointD	curViewVecNorm = curViewVec.Normalize();
			BoundingCube	bc2 = bc;
			_centerPt = bc2.CenterPoint;
			PointD	dif = PointD.ProjectAontoBPerp(_centerPt - _eyePt, curViewVec);
			_eyePt += dif;

			// setup the new camera based on new view information and get the view volume to ensure this fits.
			if (_viewPort.Height == 0 || _viewPort.Width == 0)
			{
				return false;
			}

			DummyRenderBase3d	engine = new DummyRenderBase3d();
			engine.LookAt(_eyePt.X, _eyePt.Y, _eyePt.Z, _centerPt.X, _centerPt.Y, _centerPt.Z, _upVec.X, _upVec.Y, _upVec.Z);
			engine.Perspective(FIELD_OF_VIEW, Math.Abs(_viewPort.Width / _viewPort.Height), VIEW_NEAR, VIEW_FAR);

			// calculate which corners are "extreme" in each of the frustum planes
			PlaneEq[]	volPlanes = engine.ViewVolumePlanes();
			if (volPlanes == null)
			{
				return false;
			}
			PointD[]	vectsToNewPlanes = new PointD[volPlanes.Length];
			double[]	minDist = new double[volPlanes.Length];
			for (int i = 0; i < minDist.Length; i++)
			{
				minDist[i] = double.MaxValue;
			}

			for (int i = 0; i < 5; ++i)
			{
				PlaneEq curPlaneEq = volPlanes[i];
				foreach (PointD corner in verts)
				{
					double testMinDist = curPlaneEq.Eval(corner);
					if (testMinDist < minDist[i])
					{
						minDist[i] = testMinDist;
						vectsToNewPlanes[i] = corner;
					}
				}
			}

			PlaneEq[]	newPlanes = new PlaneEq[5];
			for (int i = 0; i < 5; ++i)
			{
				PlaneEq curPlaneEq = volPlanes[i];
				PointD	dip = vectsToNewPlanes[i];
				// A plane whose minDist was never lowered, as when verts is empty, keeps its
				// original position.
				newPlanes[i] = (minDist[i] == double.MaxValue) ? curPlaneEq : new PlaneEq(dip, curPlaneEq.GetNormal());
			}

			if (!newPlanes[0].CalcIntersection(newPlanes[1], out PointD bottomMostCorner, out PointD bottomLeftDir))
			{
				return false;
			}

			if (!newPlanes[2].CalcIntersection(newPlanes[3], out PointD topMostCorner, out PointD topLeftDir))
			{
				return false;
			}

			PointD	firstPtOnClose = default;
			PointD	secondPtOnClose = default;
			if (!LineSeg.ClosestLineSeg(bottomMostCorner, bottomMostCorner + bottomLeftDir,
										topMostCorner, topMostCorner + topLeftDir,
										out firstPtOnClose, out secondPtOnClose))
			{
				return false;
			}

			// figure out which of the final corners to move to (one that results in most perspective)
			PointD	newEyePt;
			// If second minus first points against the view direction, second lies behind first;
			// for example first 10 units ahead of second gives a negative dot product and picks
			// second, so the eye always takes the rearmost point.
			PointD	curView = (secondPtOnClose - firstPtOnClose).DotProduct(curViewVecNorm) < 0 ? secondPtOnClose : firstPtOnClose;

			newEyePt = curView;

			_eyePt = newEyePt;
			// Center is one unit ahead of the eye, so the viewing direction is unchanged.
			_centerPt = _eyePt + curViewVecNorm;

			return true;
		}

		/// <summary>
		/// Compares the box's width-to-height ratio with 540:642 and scales by the side that
		/// limits: a box wider than that ratio returns viewport width / 540, otherwise height /
		/// 642. For example, a 1000 × 1000 box has ratio 1 &gt; 0.84, so a 1080 px wide viewport
		/// gives 2.
		/// </summary>
		private	double	GetPrintZoomScale(in BoundingCube bc)
		{
			// if the ratio of the bounding cube is smaller - that means we have more rows of labels than columns -
			// we should shrink based on the height. most of the time that should be the case because we should have to go down rows more often
			if (bc.DeltaX / bc.DeltaY > (540 / 642.0))
			{
				return _viewPort.Width / 540.0;
			}
			else
			{
				return _viewPort.Height / 642.0;
			}
		}

		/// <summary>
		/// Rebuilds the box with its X span scaled about its center and Y and Z kept: a span from
		/// 100 to 300 with scale 2 becomes 0 to 400.
		/// </summary>
		private	static	void	ScaleXSpanOfBounds(ref BoundingCube bc, double scale)
		{
			double	cx = bc.CenterX;
			double	half = bc.DeltaX * 0.5;
			PointD	lo = new PointD(cx - half * scale, bc.LoY, bc.LoZ);
			PointD	hi = new PointD(cx + half * scale, bc.HiY, bc.HiZ);
			bc = new BoundingCube(lo, hi);
		}

		/// <summary>
		/// Same as ScaleXSpanOfBounds for the Y span, keeping X and Z.
		/// </summary>
		private	static	void	ScaleYSpanOfBounds(ref BoundingCube bc, double scale)
		{
			double half = bc.DeltaY * 0.5;
			double	cy = bc.CenterY;
			PointD	lo = new PointD(bc.LoX, cy - half * scale, bc.LoZ);
			PointD	hi = new PointD(bc.HiX, cy + half * scale, bc.HiZ);
			bc = new BoundingCube(lo, hi);
		}
		/// <summary>
		/// Points a camera view squarely at the first of one or two selected objects. The object's
		/// normal becomes the view direction at the current eye distance, and the sample points are
		/// fitted with ZoomTo3dPerspective; ZoomTo3d on the bounding box is the fallback when there
		/// are fewer than two points or the fit fails. Returns false without touching the camera
		/// when the view is not Camera, the selection count is 0 or above 2, the object is gone, or
		/// no normal is known.
		/// </summary>
		public	bool	ZoomActLikeElevationView(DisplayParams dp)
		{
			// these preconops have to be True for us to be able to zoom act like elevation view
			if (_viewType != ViewType.Camera)
			{
				return false;
			}

			if (_selectedObjIDs.Count < 1)
			{
				return false;
			}

			if (_selectedObjIDs.Count > 2)
			{
				return false;
			}

			SktID	id = _selectedObjIDs[0].ID;
			Base	obj = Document.GetByID<Base>(id);
			if (obj == null)
			{
				return false;
			}

			BoundingCube		bc = obj.GetBoundingCube(dp);
			List<PointD>	verts = new List<PointD>();
			PointD	normal = GetNormalAndConvexHullSampleVerts(obj, verts);
			if (normal.IsZero())
			{
				return false;
			}

			SetCamera(normal, bc.CenterPoint);
			if (verts.Count < 2 || !ZoomTo3dPerspective(verts, bc))
			{
				ZoomTo3d(bc);
			}
			return true;
		}

		/// <summary>
		/// Appends the object's outline points to answerList and returns the direction to look
		/// along; the type tests run in order and the first match wins. Exterior and wall surfaces
		/// return their negated normals, roof faces their plane normal, and openings and walls
		/// their own normal; walls add both surface polygons. Any other type returns the origin,
		/// which the caller treats as no direction.
		/// </summary>
		private	PointD	GetNormalAndConvexHullSampleVerts(Base obj, List<PointD> answerList)
		{
			if (obj is ExteriorSurface surface)
			{
				answerList.AddRange(surface.GetPoints());
				return -surface.GetFaceNormal();
			}
			else if (obj is RoofWireFace)
			{
				RoofWireFace	rwf = obj as RoofWireFace;
				Polygon	surp = rwf.Polygon3D();
				answerList.AddRange(surp);
				return rwf.FacePlaneEq.GetNormal();
			}
			else if (obj is WallOpening)
			{
				WallOpening	wallOpening = obj as WallOpening;
				answerList.AddRange(wallOpening.GetCenterPoly());
				return wallOpening.GetNormal();
			}
			else if (obj is WallSurface)
			{
				WallSurface	wallSurface = obj as WallSurface;
				answerList.AddRange(wallSurface.GetSurfacePolyCopy());
				return -wallSurface.GetSurfaceNormal();
			}
			else if (obj is WallBase)
			{
				WallBase	wallBase = obj as WallBase;
				answerList.AddRange(wallBase.GetSurfacePoly(0));
				answerList.AddRange(wallBase.GetSurfacePoly(1));
				return wallBase.GetNormal();
			}
			else
			{
				return PointD.Origin;
			}
		}

		/// <summary>
		/// Places the camera over the middle of the 2D window at the mid-height of the drawing: the
		/// whole document with DF_SHOWALL, else the current level. With initOrientation the eye
		/// looks straight down from half the window height divided by tan 30°, with +Y up; for
		/// example, a window 20000 tall puts the eye 10000 / 0.577 ≈ 17320 above mid-height.
		/// Otherwise eye and center only shift in Z, so the center reaches that height.
		/// </summary>
		public	void	InitCamera(bool initOrientation)
		{
			// treat the height point at the center of the current view
			double	cx = (projection[0] + projection[1]) / 2;
			double	cy = (projection[3] + projection[2]) / 2;
			BoundingCube	bc = BoundingCube.Empty;
			if (IsDisplayFlagOn(DisplayFlags.DF_SHOWALL))
			{
				bc = Document.GetBoundingCube(null);
			}
			else
			{
				Level	curLevel = GetCurrentLevel();
				if (curLevel != null)
				{
					DisplayParams	dp = new DisplayParams(0, this, new DummyRenderEngine());
					bc = curLevel.GetBoundingCube(dp);
				}
			}

			double	tz = (bc.Lo.Z + bc.Hi.Z) / 2.0;

			if (initOrientation)
			{
				double	height = 0.0;
				double	view_height = (projection[3] - projection[2]) / 2.0;
				double	default_eye_height = Math.Tan(Angle.DegToRad(30.0));
				if (default_eye_height != 0.0)
				{
					height = view_height / default_eye_height;
				}

				_eyePt = new PointD(cx, cy, tz + height);
				_centerPt = new PointD(cx, cy, tz);
				_upVec = new PointD(0.0, 1.0, 0.0);
			}
			else
			{
				// move eye and center view so height point is same as view height point
				PointD	move_in_z = new PointD(0.0, 0.0, tz - _centerPt.Z);
				_eyePt += move_in_z;
				_centerPt += move_in_z;
			}
		}

		/// <summary>
		/// Scales the base font by the size's fontScale entry and by the zoom, capped at
		/// MAX_FONT_ZOOM; elevation views and ignoreZoom drop the zoom factor. The result is at
		/// least the larger of _minFontPts and Glb.MIN_FONT_POINTS, and out-of-range sizes get a
		/// fixed 12. For example, base 10, scale 0.8 and zoom 2 give 10 × 0.8 × 1.5 = 12.
		/// </summary>
		public	int		GetFontPoints(SKT_FONT_SIZE size, bool ignoreZoom)
		{
			if (size < SKT_FONT_SIZE.SKT_SMALL_FONT || size > SKT_FONT_SIZE.SKT_HUGE_FONT)
			{
				return 12;
			}

			double	calcZoom = Math.Min(zoom, MAX_FONT_ZOOM);
			if (_viewType == ViewType.Elevation || ignoreZoom)
			{
				calcZoom = 1.0;
			}

			// The int cast truncates, so 10 × 1.15 = 11.5 becomes 11.
			return Math.Max((int)(_baseFontPts * fontScale[(int)size] * calcZoom), Math.Max(_minFontPts, Glb.MIN_FONT_POINTS));
		}

		/// <summary>
		/// Same as GetFontPoints for the measurement font, except that elevation views and
		/// ignoreZoom drop the size scale as well as the zoom, giving exactly _msrFontPts above the
		/// minimum.
		/// </summary>
		public	int		GetMsrFontPoints(SKT_FONT_SIZE size, bool ignoreZoom)
		{
			if (size < SKT_FONT_SIZE.SKT_SMALL_FONT || size > SKT_FONT_SIZE.SKT_HUGE_FONT)
			{
				return 12;
			}

			double	calcZoom = Math.Min(zoom, MAX_FONT_ZOOM);
			double	calcFont = fontScale[(int)size];
			if (_viewType == ViewType.Elevation || ignoreZoom)
			{
				calcZoom = 1.0;
				calcFont = 1.0;
			}

			return Math.Max((int)(_msrFontPts * calcFont * calcZoom), Math.Max(_minFontPts, Glb.MIN_FONT_POINTS));
		}

		/// <summary>
		/// Pushes this view's detail, fill alpha, projection, shading and viewport into the engine.
		/// Plan, Section and Elevation use the stored window as an orthographic box. Camera uses
		/// that box for a Render3dTo2dOrtho engine, and otherwise the eye, center and up vectors
		/// with a perspective or ortho frustum. Elevation3D uses an ortho box around the elevation
		/// geometry. In the camera branches a zero-height viewport returns before the viewport is
		/// set.
		/// </summary>
		public	void	ConfigureRenderEngine(RenderEngine renderEngine)
		{
			if (renderEngine == null)
			{
				return;
			}
			// set the detail level of the renderer
			// (we want to make sure all rendering uses the same detail level)
			float	detail = 0.5f;
			if (IsDisplayFlagOn(DisplayFlags.DF_NODETAIL))
			{
				detail = 0.0f;
			}
			else if (IsDisplayFlagOn(DisplayFlags.DF_ARCH))
			{
				detail = 0.75f;
			}
			else if (IsDisplayFlagOn(DisplayFlags.DF_PHOTOREALISM))
			{
				detail = 1.0f;
			}
			renderEngine.SetDetail(detail);
			// Fills are fully opaque when transparency is off, and alpha 150 otherwise.
			renderEngine.SetFillAlpha(_noTransparency ? 255 : 150);
			// a viewport with no height or no width is made square from the side it has
			if (_viewPort.Height <= 0 && _viewPort.Width > 0)
			{
				_viewPort = new Rect(_viewPort.X, _viewPort.Y, _viewPort.Width, _viewPort.Width);
			}

			else if (_viewPort.Width <= 0 && _viewPort.Height > 0)
			{
				_viewPort = new Rect(_viewPort.X, _viewPort.Y, _viewPort.Height, _viewPort.Height);
			}
			// determines whether we are plan, elevation, or camera
			if (_viewType == ViewType.Plan || _viewType == ViewType.Section || _viewType == ViewType.Elevation)
			{
				renderEngine.OrthoProjection(projection[0], projection[1], projection[2], projection[3], VIEW_NEAR, VIEW_FAR);
				renderEngine.SetShading(PLAN_VIEW_SHADING);
			}
			else if (_viewType == ViewType.Camera)
			{
				// This engine flattens the camera view into the stored 2D window; no shading call
				// is made on this path.
				if (renderEngine is Render3dTo2dOrtho)
				{
					renderEngine.OrthoProjection(projection[0], projection[1], projection[2], projection[3], VIEW_NEAR, VIEW_FAR);
				}
				else
				{
					renderEngine.LookAt(_eyePt.X, _eyePt.Y, _eyePt.Z, _centerPt.X, _centerPt.Y, _centerPt.Z, _upVec.X, _upVec.Y, _upVec.Z);
					if (_viewPort.Height == 0)
					{
						return;
					}
					double	aspect = _viewPort.Width / _viewPort.Height;
					// For an ortho camera the half-height is the eye-to-center distance times tan
					// 30°: a distance of 10000 gives ±5774 vertically and ±5774 × aspect
					// horizontally, the size the perspective frustum has at the center.
					if (_ortho)
					{
						double	tanFovY = Math.Tan(FIELD_OF_VIEW * (Math.PI / 180.0) * 0.5);
						PointD	vec = _centerPt - _eyePt;
						double	maxY = vec.Magnitude * tanFovY;
						double	maxX = maxY * aspect;
						renderEngine.OrthoProjection(-maxX, maxX, -maxY, maxY, VIEW_NEAR, VIEW_FAR);
					}
					else
					{
						renderEngine.Perspective(FIELD_OF_VIEW, Math.Abs(aspect), VIEW_NEAR, VIEW_FAR);
					}
					renderEngine.SetShading(CAMERA_VIEW_SHADING);
				}
			}
			else if (_viewType == ViewType.Elevation3D)
			{
				renderEngine.LookAt(_eyePt.X, _eyePt.Y, _eyePt.Z, _centerPt.X, _centerPt.Y, _centerPt.Z, _upVec.X, _upVec.Y, _upVec.Z);
				if (_viewPort.Height == 0)
				{
					return;
				}
				double			aspect = _viewPort.Width / _viewPort.Height;
				BoundingCube	eleFrt = ElevationView3DGeometry.GetBoundingCube();
				// because this is basically a plan view, with a billboard pointed at it,
				// we want to position the camera so that the near plane sits as a "bubble" between the billboard and the camera

				PointD	vec = eleFrt.CenterPoint - _eyePt;
				double	distToCenter = vec.Magnitude;
				// Near sits 1524 in front of the elevation's center and far just beyond the wall
				// thickness behind it, so only that slab is drawn; the box size follows the same
				// tan 30° rule as the camera branch.
				double	near = distToCenter - 1524;
				double	far = distToCenter + ElevationView3DWallThickness + .001;
				double	tanFovY = Math.Tan(FIELD_OF_VIEW * (Math.PI / 180.0)*0.5);
				vec = eleFrt.CenterPoint - _eyePt;
				double	maxY = vec.Magnitude * tanFovY;
				double	maxX = maxY*aspect;

				renderEngine.OrthoProjection(-maxX, maxX, -maxY, maxY, near, far);
				renderEngine.SetShading(CAMERA_VIEW_SHADING);
			}
			renderEngine.ViewPort(_viewPort);
		}

		/// <summary>
		/// After the base copy succeeds and the source is a view, copies the saved view state field
		/// by field; projection is copied element by element, so the two views keep separate
		/// arrays. The selection, highlight and scope lists, the over-selection set, debug flags,
		/// the elevation-3D geometry, orientation and wall thickness, and the wire-area ID are not
		/// copied.
		/// </summary>
		protected override bool	CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
			{
				return false;
			}
			if (!srcObj.IsA(TypeID.SView))
			{
				return false;
			}

			View	srcView = (View)srcObj;
			name = srcView.name;
			_viewType = srcView._viewType;
			_ortho = srcView._ortho;
			_noTransparency = srcView._noTransparency;
			projection[0] = srcView.projection[0];
			projection[1] = srcView.projection[1];
			projection[2] = srcView.projection[2];
			projection[3] = srcView.projection[3];
			projection[4] = srcView.projection[4];
			projection[5] = srcView.projection[5];
			_eyePt = srcView._eyePt;
			_centerPt = srcView._centerPt;
			_upVec = srcView._upVec;
			zoom = srcView.zoom;
			scalePrint = srcView.scalePrint;
			_curLevelID = srcView._curLevelID;
			_curUnderlayID = srcView._curUnderlayID;
			displayFlags = srcView.displayFlags;
			extDisplayFlags = srcView.extDisplayFlags;
			_viewFlags = srcView._viewFlags;
			_selectiveViewFlags = srcView._selectiveViewFlags;
			_elevationWallID = srcView._elevationWallID;
			_elevationSurface = srcView._elevationSurface;
			_baseFontPts = srcView._baseFontPts;
			_msrFontPts = srcView._msrFontPts;
			_minFontPts = srcView._minFontPts;
			_roofMsrRounding = srcView._roofMsrRounding;
			_msrRounding = srcView._msrRounding;
			_renderTheme = srcView._renderTheme;
			_isUserView = srcView._isUserView;
			_is3dNewNav = srcView._is3dNewNav;
			_currentObliqueImageID = srcView._currentObliqueImageID;
			_viewPort = srcView._viewPort;
			pixelsPerInchX = srcView.pixelsPerInchX;
			pixelsPerInchY = srcView.pixelsPerInchY;
			PrintToScaleAnnotationScale = srcView.PrintToScaleAnnotationScale;
			return true;
		}

		/// <summary>
		/// Remaps the level, underlay and elevation-wall IDs through the fixup table; no other
		/// field here holds an object ID.
		/// </summary>
		public	override void	FixupIDs(Fixup<SktID> fixup)
		{
			fixup.FixupID(ref _curLevelID);
			fixup.FixupID(ref _curUnderlayID);
			fixup.FixupID(ref _elevationWallID);
			base.FixupIDs(fixup);
		}

		/// <summary>
		/// Reads tagged fields over the defaults Construct already set; level and underlay are
		/// stored as ID paths, and only the last ID of each is kept.
		/// </summary>
		public	override bool	Read(InStream stream)
		{
			uint	extraFlags = 0;
			if (!base.Read(stream))
			{
				return false;
			}

			stream.ReadField(SketchTag.ATTR_SKT_FN_NAME, ref name);
			{
				int	vt = 0;
				stream.ReadField(SketchTag.ATTR_SKT_FN_TYPE, ref vt);
				_viewType = (ViewType)vt;
			}
			stream.ReadBool(SketchTag.ATTR_SKT_FN_ORTHO, ref _ortho);
			stream.ReadBool(SketchTag.ATTR_SKT_FN_NOTRANSPARANCY, ref _noTransparency);
			stream.ReadField(SketchTag.ATTR_SKT_FN_ZOOM, ref zoom);
			stream.ReadField(SketchTag.ATTR_SKT_FN_SCALE, ref scalePrint);
			stream.ReadField(SketchTag.ATTR_SKT_FN_PROJECTIONS, projection);
			stream.ReadField(SketchTag.ATTR_SKT_FN_EYE_PT, ref _eyePt);
			stream.ReadField(SketchTag.ATTR_SKT_FN_CENTER_PT, ref _centerPt);
			stream.ReadField(SketchTag.ATTR_SKT_FN_UP_VEC, ref _upVec);
			{
				SktIDs	ids = new SktIDs();
				stream.ReadField(SketchTag.ATTR_SKT_FN_PATH_IDS, ids);
				_curLevelID = ids.LastOrDefault();
			}
			{
				SktIDs	UnderlaySktIDPath = new SktIDs();
				stream.ReadField(SketchTag.ATTR_SKT_FN_UNDRLY_PATH, UnderlaySktIDPath);
				_curUnderlayID = UnderlaySktIDPath.LastOrDefault();
			}
			// Display flags go into extraFlags rather than displayFlags, so they can be masked by
			// version below.
			stream.ReadField(SketchTag.ATTR_SKT_FN_DISPLAY_FLAGS, ref extraFlags);
			stream.ReadField(SketchTag.ATTR_SKT_FN_ELEVATION_WALL_ID, ref _elevationWallID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_ELEVATION_SURFACE, ref _elevationSurface);
			stream.ReadField(SketchTag.ATTR_SKT_FN_FONT_SIZE, ref _baseFontPts);
			stream.ReadField(SketchTag.ATTR_SKT_FN_MEASURE_FONT_SIZE, ref _msrFontPts);
			// measurement rounding
			stream.ReadField(SketchTag.ATTR_SKT_FN_MEASURE_ROUNDING, ref _msrRounding);
			// roof measurement rounding
			stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_MEASURE_ROUNDING, ref _roofMsrRounding);
			stream.ReadField(SketchTag.ATTR_SKT_FN_DISPLAY_FLAGS_EXT, ref extDisplayFlags);
			stream.ReadField(SketchTag.ATTR_SKT_FN_OBLIQUE_ID, ref _currentObliqueImageID);
			Polygon geometry = new Polygon();
			stream.ReadField(SketchTag.ATTR_SKT_FN_ELEVATION_VIEW_3D_GEOMETRY, geometry);
			// An empty geometry leaves _elevationView3DGeometry as it was, null for a view that
			// never had one.
			if (geometry.Count > 0)
			{
				_elevationView3DGeometry = geometry;
			}

			stream.ReadField(SketchTag.ATTR_SKT_FN_ELEVATION_VIEW_3D_CAMERA_ORIENTATION, ref _elevationView3DCameraOrientation);

			double[] viewPort = new double[4];
			stream.ReadField(SketchTag.ATTR_SKT_FN_VIEW_PORT, viewPort);
			if (viewPort.Length == 4)
			{
				_viewPort = new Rect(viewPort[0], viewPort[1], viewPort[2], viewPort[3]);
			}

			stream.ReadField(SketchTag.ATTR_SKT_FN_VIEW_FILTER_FLAGS, ref _selectiveViewFlags);
			uint	filterMask;
			// The mask decides which displayFlags bits the stream may set for its version; version
			// 103, for example, takes only the low 13 bits (0x1FFF) from the file. Versions not
			// listed, such as 113 and 115, get mask 0, so every display flag keeps its Construct
			// value.
			switch (Version)
			{
			// create a mask depending on version differences...3db17, 05
			case 103:
				filterMask = 0x1FFF;
				break;
			case 104:
			case 105:  // 3db19 is backwards compatible to 3db17
				filterMask = 0x3FFF;
				break;
			case 106:
			case 107:  // 3www13 is backwards compatible with 3db19
				filterMask = 0x3FFFFF;
				break;
			case 108:
			case 109:  // 3wwww06, 07 and 08 are backwards compatible with 3www13
			case 110:
				filterMask = 0x3FFFFFF;
				break;
			case 111:
			case 112:
			case 114:
			case 117:  // 4b3br19 is backwards copatible with Vers03W06
				filterMask = 0x3FFFFFFF;
				break;
			case 116:	// 4Bbbbbr07
			case 118:	// 4Bbbbbr08
			case 119:	// 4Bbbbbr09
			case 120:	// 4Bbbbbr10
			case 121:	// 4Bbbbbr11
			case 122:	// 4Bbbbbr12
			case 123:	// 4Bbbbbr13
			case 124:	// 4Bbbbbr14
			case 125:	// 4Bbbbbr15
			case 126:	// 4Bbbbbr16
			case 127:	// 4Bbbbbr17
				// 4Bbbbbr07 and up is backwards copatible with Vers04B03BR19
				filterMask = 0x7FFFFFFF;
				break;
			default:
				filterMask = 0;
				break;
			}

			// Bits inside the mask come from the file and bits outside keep their current value:
			// with mask 0x1FFF, file value 0xFFFF and current 0x10000, the result is 0x1FFF |
			// 0x10000 = 0x11FFF.
			extraFlags &= filterMask;
			displayFlags &= ~filterMask;
			displayFlags |= extraFlags;
			stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _viewFlags);
			stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_3D_NEW_NAV, ref _is3dNewNav);
			stream.ReadBool(SketchTag.ATTR_SKT_FN_USER_VIEW, ref _isUserView);
			stream.ReadField(SketchTag.ATTR_SKT_FN_RENDER_THEME, ref _renderTheme);

			// The compass label is not kept separately on read: it is forced to match DF_COMPASS.
			SetExtDisplayFlag(DisplayFlagsExtended.DF_COMPASS_LABEL, IsDisplayFlagOn(DisplayFlags.DF_COMPASS));
			return true;
		}

		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_TYPE", TypeOfData = SktTypeOfData.type_string, FullEnumName = "Sketch.Busi.View.ViewType")]
		public	override void	Write(OutStream stream)
		{
			// Bit 0 is VF_BOUND_VIEW, cleared so the stream never carries it, and Read restores
			// _viewFlags without it.
			int flags = (int)(_viewFlags & ~1ul);
			base.Write(stream);
			stream.WriteField(SketchTag.ATTR_SKT_FN_NAME, name, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_TYPE, (int)_viewType, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_ORTHO, _ortho, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_NOTRANSPARANCY, _noTransparency, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ZOOM, zoom, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_SCALE, scalePrint, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_PROJECTIONS, projection, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_EYE_PT, _eyePt, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_CENTER_PT, _centerPt, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_UP_VEC, _upVec, false);
			{
				// A level that cannot be found is written as an empty path instead of an ID path.
				Level	level = GetByID<Level>(_curLevelID);
				if (level == null)
				{
					stream.WriteField(SketchTag.ATTR_SKT_FN_PATH_IDS, "", false);
				}
				else
				{
					stream.WriteField(SketchTag.ATTR_SKT_FN_PATH_IDS, level.GetPath(), false);
				}
			}
			{
				Level	underlayLevel = GetByID<Level>(_curUnderlayID);
				if (underlayLevel == null)
				{
					stream.WriteField(SketchTag.ATTR_SKT_FN_UNDRLY_PATH, "", false);
				}
				else
				{
					stream.WriteField(SketchTag.ATTR_SKT_FN_UNDRLY_PATH, underlayLevel.GetPath(), false);
				}
			}
			stream.WriteField(SketchTag.ATTR_SKT_FN_DISPLAY_FLAGS, displayFlags, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_DISPLAY_FLAGS_EXT, extDisplayFlags, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, flags, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ELEVATION_WALL_ID, _elevationWallID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ELEVATION_SURFACE, _elevationSurface, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_FONT_SIZE, _baseFontPts, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_MEASURE_FONT_SIZE, _msrFontPts, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_MEASURE_ROUNDING, _msrRounding, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_MEASURE_ROUNDING, _roofMsrRounding, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_USER_VIEW, _isUserView, false);
			stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_3D_NEW_NAV, _is3dNewNav, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_OBLIQUE_ID, _currentObliqueImageID, false);

			// Left, Top, Width and Height, which Read turns back into the Rect's X, Y, width and
			// height in that order.
			double[] viewPort = new double[4];
			viewPort[0] = _viewPort.Left;
			viewPort[1] = _viewPort.Top;
			viewPort[2] = _viewPort.Width;
			viewPort[3] = _viewPort.Height;

			stream.WriteField(SketchTag.ATTR_SKT_FN_VIEW_PORT, viewPort, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_VIEW_FILTER_FLAGS, _selectiveViewFlags, false);
			if (_elevationView3DGeometry != null)
			{
				stream.WriteField(SketchTag.ATTR_SKT_FN_ELEVATION_VIEW_3D_GEOMETRY, _elevationView3DGeometry, false);
			}

			stream.WriteField(SketchTag.ATTR_SKT_FN_ELEVATION_VIEW_3D_CAMERA_ORIENTATION, _elevationView3DCameraOrientation, false);

			// Store theme
			stream.WriteField(SketchTag.ATTR_SKT_FN_RENDER_THEME, _renderTheme, false);
		}

		/// <summary>
		/// Draws overlays only on the working view and not when DF_NO_FILLS is set: first the
		/// model-limit border, then at z-order 8 the compass arrow, its N and, optionally, the
		/// level name. The compass is skipped when dp.view's compass flag is off, the view is an
		/// elevation, or a layout is being drawn.
		/// </summary>
		public	override void	PlanDisplay(DisplayParams dp)
		{
			if (!IsWorkingView)
			{
				return;
			}

			if (IsExtDisplayFlagOn(DisplayFlagsExtended.DF_NO_FILLS))
			{
				return;
			}
			DrawModelBoundary(dp);
			dp.engine.SetZOrder(8);

			if (dp.view.IsDisplayFlagOn(DisplayFlags.DF_COMPASS) &&
				dp.view.Type != ViewType.Elevation && !dp.dispFlags.IsFlagOn(DisplayParams.OD_LAYOUT))
			{
				// Retrieve the current DPI from the render engine
				int	dotsPerInchX = (int)PixelsPerInchX;
				int dotsPerInchY = (int)PixelsPerInchY;
				if (dp.engine is RenderBase2d engine2D)
				{
					engine2D.GetDPI(out int dotsPerInchXActual, out int dotsPerInchYActual);
					// The engine's own DPI replaces PixelsPerInchX/Y only when both values lie
					// strictly between 90 and 200.
					if (dotsPerInchXActual > 90 && dotsPerInchXActual < 200 && dotsPerInchYActual > 90 && dotsPerInchYActual < 200)
					{
						dotsPerInchX = dotsPerInchXActual;
						dotsPerInchY = dotsPerInchYActual;
					}
				}

				// Draw the arrow
				Polygon arrow = new Polygon();
				PointD	baspt = PointD.Origin;
				PointD	vec = new PointD(0.0, 1.0, 0.0);
				// Compass anchor in model units: half an inch of pixels in from the right edge and
				// 1/2 + 1/7 inch up from the bottom; at 96 DPI that is 48 pixels in and 48 + 13 =
				// 61 pixels up, since integer division drops the fraction.
				PointD	pt3 = new PointD(
					projection[1] - UnProject1D(dotsPerInchX / 2),
					projection[2] + UnProject1D(dotsPerInchY / 2 + dotsPerInchY / 7), 0.0);
				double rotation = Document.CompassRotation;
				CalcCompassArrow(vec, baspt, arrow);

				// Both factors go through UnProject1D, so the outline's fixed model-unit size maps
				// to a set number of pixels and the compass keeps its screen size at any zoom.
				double	scale = UnProject1D(dotsPerInchX / 5) / 1143.0;
				double	scaleY = UnProject1D(dotsPerInchY / 4) / 3429.0;
				PointD	pt = baspt;
				PointD	rot90 = vec.RotateXY90() * 190.5;
				pt -= rot90;
				PointD	ptOffset = vec * 1714.5;
				pt -= ptOffset;

				// The order matters: translate the outline, scale it about the origin, rotate it
				// by the document's compass rotation, then move it to the anchor, so the rotation
				// happens before placement.
				arrow.Translate(pt);
				PointD	xyz3 = new PointD(scale, scaleY, 1.0);
				arrow.Scale(xyz3, baspt);

				arrow.RotateXY(Angle.ToTurnDegrees(rotation));
				arrow.Translate(pt3);

				DrawProps.GetDrawProp(DrawingProps.COMPASS).SetProps(dp.engine);
				dp.engine.Polygon(arrow, RenderFillType.RFT_FILL);

				// Draw the N
				Polygon n = new Polygon();
				PointD nBaspt = PointD.Origin;
				scale = UnProject1D(dotsPerInchX / 6) / 1143.0;
				scaleY = UnProject1D(dotsPerInchY / 5) / 2286.0;
				xyz3 = new PointD(scale, scaleY, 1.0);
				// The N is built the same way and shifted up by a third of an inch of pixels
				// before rotating, so it turns with the arrow about the same anchor.
				CalcCompassN(vec, baspt, n);
				ptOffset = vec * UnProject1D(dotsPerInchY / 3);
				nBaspt = nBaspt + ptOffset;
				n.Scale(xyz3, baspt);
				n.Translate(nBaspt);
				n.RotateXY(Angle.ToTurnDegrees(rotation));
				n.Translate(pt3);

				dp.engine.Polygon(n, RenderFillType.RFT_FILL);

				// Display compass label
				if (dp.view.IsExtDisplayFlagOn(DisplayFlagsExtended.DF_COMPASS_LABEL))
				{
					Level level = GetCurrentLevel();
					if (level != null)
					{
						string fontName = "Arial";
						string	wideStrLevel;
						// Portal mode shows the raw level name; otherwise it goes through
						// Host.TranslateGroupNameToDisplay.
						if (SysCore.IsPortalMode)
						{
							wideStrLevel = level.Name;
						}
						else
						{
							wideStrLevel = Host.TranslateGroupNameToDisplay(level.Name);
						}
						dp.engine.SetFont(fontName, 15, RenderFontStyle.BOLD, 0.0);
						// The label sits a third of an inch of pixels right of the compass anchor
						// and somewhat below it.
						pt3 = new PointD(
							pt3.X + UnProject1D(dotsPerInchX / 3),
							pt3.Y - UnProject1D(dotsPerInchX / 2 - (dotsPerInchY / 14)),
							pt3.Z);
						dp.engine.Text(wideStrLevel, pt3, out _, out _, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
					}
				}
			}
		}

		/// <summary>
		/// When the internal working plan view's window reaches or crosses ±MODEL_LIMIT on any
		/// side, draws a dashed 2-pixel line along each such window edge; the bottom and right
		/// lines are drawn 4 pixels inside the edge. Pen width, style and colour are saved first
		/// and restored at the end.
		/// </summary>
		private	void	DrawModelBoundary(DisplayParams dp)
		{
			if (!CheckModelLimit)
			{
				return;
			}

			if (dp == null || dp.engine == null)
			{
				return;
			}

			// Renmenex scale: 381,000 mm -> 1,250 ft
			// Sketch scale: 3,810,000 mm -> 12,500 ft
			if (projection[2] > -MODEL_LIMIT && projection[3] < MODEL_LIMIT && projection[0] > -MODEL_LIMIT &&
				projection[1] < MODEL_LIMIT)
			{
				return;
			}

			double	oldLineWidth = dp.engine.GetLineWidth();
			RenderLineStyle	oldLineStyle = dp.engine.GetLineStyle();
			int		oldColor = dp.engine.GetPenColor();
			dp.engine.SetLineWidth(2);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
			dp.engine.SetPenColor(SysCore.MakeArgb(27, 27, 27));

			PointD	lhs;
			PointD	rhs;
			if (projection[2] <= -MODEL_LIMIT)
			{
				double	borderMargin = UnProject1D(4);
				lhs = new PointD(projection[0], projection[2] + borderMargin);
				rhs = new PointD(projection[1], projection[2] + borderMargin);
				dp.engine.Line(lhs, rhs);
			}
			if (projection[3] >= MODEL_LIMIT)
			{
				lhs = new PointD(projection[0], projection[3]);
				rhs = new PointD(projection[1], projection[3]);
				dp.engine.Line(lhs, rhs);
			}
			if (projection[0] <= -MODEL_LIMIT)
			{
				lhs = new PointD(projection[0], projection[3]);
				rhs = new PointD(projection[0], projection[2]);
				dp.engine.Line(lhs, rhs);
			}
			if (projection[1] >= MODEL_LIMIT)
			{
				double	borderMargin = UnProject1D(4);
				lhs = new PointD(projection[1] - borderMargin, projection[3]);
				rhs = new PointD(projection[1] - borderMargin, projection[2]);
				dp.engine.Line(lhs, rhs);
			}

			dp.engine.SetLineWidth(oldLineWidth);
			dp.engine.SetLineStyle(oldLineStyle);
			dp.engine.SetPenColor(oldColor);
		}

		public void GetCamera(out PointD eye, out PointD center, out PointD up)
		{
			eye = _eyePt;
			center = _centerPt;
			up = _upVec;
		}

		/// <summary>
		/// Stores the three vectors as given, with no normalization and no check that up is
		/// perpendicular.
		/// </summary>
		public	void	SetCamera(PointD eye, PointD center, PointD up)
		{
			_eyePt = eye;
			_centerPt = center;
			_upVec = up;
		}

		/// <summary>
		/// Aims the camera along dir at the point to, keeping the current eye-to-center distance.
		/// Up is made perpendicular to the new direction from world +Z, or from world +Y when
		/// looking straight up or down, where a cross product with Z would be zero.
		/// </summary>
		private	void	SetCamera(PointD dir, PointD to)
		{
			if (dir.IsZero())
			{
				return;
			}

			PointD	newViewDir = dir.Normalize();
			GetCamera(out PointD eye, out PointD center, out PointD up);

			double	dist = (eye - center).Magnitude;
			center = to;
			eye = center - newViewDir * dist;

			if (newViewDir.MagnitudeXY.EQ0())
			{
				up = PointD.CrossProduct(PointD.CrossProduct(newViewDir, new PointD(0.0, 1.0, 0.0)), newViewDir).Normalize();
			}
			else
			{
				up = PointD.CrossProduct(PointD.CrossProduct(newViewDir, new PointD(0.0, 0.0, 1.0)), newViewDir).Normalize();
			}

			SetCamera(eye, center, up);
		}

		public	bool	CanDelete()
		{
			return true;
		}

		/// <summary>
		/// Orders by Code, ignoring case under the current culture; its signature fits
		/// Comparison&lt;View&gt; for sorting.
		/// </summary>
		public	static	int	CompareNames(View p1, View p2)
		{
			return string.Compare(p1.Code, p2.Code, StringComparison.CurrentCultureIgnoreCase);
		}

		#region	Helpers

		/// <summary>
		/// Appends seven outline points built at basePt from vec and its left and right
		/// perpendiculars, with the farthest point 3429 along vec; PlanDisplay later scales,
		/// rotates and places the polygon.
		/// </summary>
		private	static	void	CalcCompassArrow(PointD vec, PointD basePt, Polygon arrow)
		{
			// Calculate the Start Point + (1 ft) of the arrow
			PointD	pt = basePt;
			arrow.AddPoint(pt);
			// Calculate the Tail Out + (1 ft) of the arrow counter clockwise
			PointD	rot90 = vec.RotateXY90() * ARROW_BASE;
			pt = basePt + rot90;
			arrow.AddPoint(pt);
			// Calculate the Tail In + (1 ft) of the arrow counter clockwise
			rot90 = vec.RotateXY90() * ARROW_BASE;
			pt = basePt + rot90;
			PointD	ray = vec * ARROW_LENGTH;
			pt = pt + ray;
			arrow.AddPoint(pt);
			// Calculate the Wing Out + (1 ft) of the arrow counter clockwise
			rot90 = vec.RotateXY90() * 762;
			pt = basePt + rot90;
			ray = vec * ARROW_LENGTH;
			pt = pt + ray;
			arrow.AddPoint(pt);
			// Calculate the Head + (3.5 ft) of the arrow counter clockwise
			rot90 = vec.RotateXY90() * N_BASE / 2;
			pt = basePt + rot90;
			ray = vec * 3429;
			pt = pt + ray;
			arrow.AddPoint(pt);
			// Calculate the Wing Out + (1 ft) of the arrow clockwise
			rot90 = vec.RotateXYMinus90() * ARROW_BASE;
			pt = basePt + rot90;
			ray = vec * ARROW_LENGTH;
			pt = pt + ray;
			arrow.AddPoint(pt);
			// Calculate the Tail Out + (1 ft) of the arrow clockwise
			ray = vec * ARROW_LENGTH;
			pt = basePt + ray;
			arrow.AddPoint(pt);
		}

		/// <summary>
		/// Appends ten points in two passes of five; the second pass mirrors the first, swapping
		/// west with east and top with bottom.
		/// </summary>
		private	static	void	CalcCompassN(PointD vec, PointD ctrPt, Polygon poly)
		{
			PointD	dirTop = vec;
			PointD	dirBtm = - vec;
			PointD	dirWest = vec.RotateXY90();
			PointD	dirEast = vec.RotateXYMinus90();

			for (int i = 0; i < 2; i++ )
			{
				// first time
				// calculate tail out
				PointD	rot90 = (i == 0 ? dirWest : dirEast) * ARROW_BASE / 2;
				PointD	curPt = ctrPt + rot90;
				poly.AddPoint(curPt);
				// second time
				// calculate tail in
				PointD ray = (i == 0 ? dirBtm : dirTop) * ARROW_LENGTH * 9 / 20;
				curPt = curPt + ray;
				poly.AddPoint(curPt);
				rot90 = (i == 0 ? dirWest : dirEast) * ARROW_BASE;
				curPt = curPt + rot90;
				poly.AddPoint(curPt);
				ray = (i == 0 ? dirTop : dirBtm) * ARROW_LENGTH * 9 / 10;
				curPt = curPt + ray;
				poly.AddPoint(curPt);
				rot90 = (i == 0 ? dirEast : dirWest) * ARROW_BASE;
				curPt = curPt + rot90;
				poly.AddPoint(curPt);
			}
		}

		public	double	GetZoom()
		{
			return zoom;
		}

		#endregion
		#region	Properties

		#region	Accessors

		public	ViewType	Type
		{
			get
			{
				return _viewType;
			}
			set
			{
				_viewType = value;
				// need zoom for every view type change. tools must set the zoom.
			}
		}
		public	bool	Ortho
		{
			get	{ return _ortho; }
			set { _ortho = value; }
		}
		public	bool	NoTransparency
		{
			get	{ return _noTransparency; }
			set { _noTransparency = value; }
		}

		/// <summary>
		/// This name is being used for "code" in 3db20 and vers04B03.
		/// It was a "name" in earlier versions, but after a lot of
		/// requests we removed name and used code instead
		/// </summary>
		public	string		Code
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Once the window lies partly outside ±MODEL_LIMIT, this turns the clamp and boundary off
		/// for this view for good; only Construct sets _skipModelLimitCheck back to false.
		/// </summary>
		public	void	CheckViewProjection()
		{
			// Renmenex scale: 381,000 mm -> 1,250 ft
			// Sketch scale: 3,810,000 mm -> 12,500 ft

			if (projection[2] < -MODEL_LIMIT || projection[3] > MODEL_LIMIT || projection[0] < -MODEL_LIMIT ||
				projection[1] > MODEL_LIMIT)
			{
				_skipModelLimitCheck = true;
			}
		}

		/// <summary>
		/// True only for Plan views whose Code is the internal working-view string and whose check
		/// has not been skipped.
		/// </summary>
		private	bool	CheckModelLimit { get { return ((_viewType == ViewType.Plan) && (!_skipModelLimitCheck) && Code == "--Internal Working View--"); } }

		// get the top left corner of current viewport
		public	PointD	GetProjTopLeft()
		{
			PointD	pt = new PointD(0.0, 0.0);
			pt = new PointD(projection[0], projection[3]);
			return pt;
		}

		// set the top left corner of current viewport
		public	void	SetProjTopLeft(double top, double left)
		{
			projection[0] = left;
			projection[3] = top;
			CalculateProjection(true);
		}

		/// <summary>
		/// Clips a snap line to the visible window: when it crosses the window rectangle, the first
		/// resulting segment is returned; otherwise the line comes back unchanged.
		/// </summary>
		public	LineSeg	GetDisplayLine(LineSeg snapLine)
		{
			LineSeg	answer = snapLine;

			double	l = GetProjLeft();
			double	r = GetProjRight();
			double	t = GetProjTop();
			double	b = GetProjBottom();

			PointD[]	polyPoints = new PointD[4];
			polyPoints[0] = new PointD(l, t);
			polyPoints[1] = new PointD(r, t);
			polyPoints[2] = new PointD(r, b);
			polyPoints[3] = new PointD(l, b);

			Polygon		poly = new Polygon(polyPoints);
			LineSegs	lines = new LineSegs();
			if (snapLine.IntersectsXY(poly, lines, false, false))
			{
				answer = lines[0];
			}
			return answer;
		}

		public	double	GetProjLeft()
		{
			return projection[0];
		}

		public	double	GetProjRight()
		{
			return projection[1];
		}

		public	double	GetProjBottom()
		{
			return projection[2];
		}

		public	double	GetProjTop()
		{
			return projection[3];
		}

		/// <summary>
		/// Only Read and CopyFrom fill index 4; Construct leaves it 0.
		/// </summary>
		public	double	GetProjNear()
		{
			return projection[4];
		}

		// accessors for the display flags
		public	bool	IsDisplayFlagOn(uint flag)
		{
			return displayFlags.IsFlagOn(flag);
		}

		public	void	SetDisplayFlag(uint flag, bool value)
		{
			SktMath.AssignFlag(ref displayFlags, flag, value);
		}

		// accessors for the extended display flags
		public	bool	IsExtDisplayFlagOn(uint flag)
		{
			if (flag == DisplayFlagsExtended.DF_PHOTOREALISM_TEXTURE)
			{
				if (!IsPhotoRealismEnabled)
				{
					return false;
				}

				return extDisplayFlags.IsFlagOn(flag);
			}

			return extDisplayFlags.IsFlagOn(flag);
		}

		public	void	SetExtDisplayFlag(uint flag, bool value)
		{
			SktMath.AssignFlag(ref extDisplayFlags, flag, value);
		}

		public bool IsDebugFlagOn(DEBUG_FLAGS flag)
		{
			return debugFlags.IsFlagOn((uint)flag);
		}

		public void ToggleDebugFlag(DEBUG_FLAGS flag)
		{
			SktMath.ToggleFlag(ref debugFlags, (uint)flag);
		}

		// accessors for selective view filters
		public	bool	IsSelectiveViewFlagOn(uint flag)
		{
			// In custom-group mode the stored flags are ignored and a fixed mask answers instead.
			if (Host.IsValbenixCustomGroupMode)
			{
				//Show everything but measurements, valbenix names and names
				return 0xFFFFFFCFu.IsFlagOn(flag);
			}
			return _selectiveViewFlags.IsFlagOn(flag);
		}

		public	void	SetSelectiveViewFlag(uint flag, bool value)
		{
			SktMath.AssignFlag(ref _selectiveViewFlags, flag, value);
		}

		public	void	ToggleSelectiveViewFlag(uint flag)
		{
			SktMath.ToggleFlag(ref _selectiveViewFlags, flag);
		}

		public	uint	GetSelectiveViewFlags()
		{
			return _selectiveViewFlags;
		}

		public	void 	SetSelectiveViewFlags(uint flags)
		{
			_selectiveViewFlags = flags;
		}

		public	void 	SelectiveViewShowAll()
		{
			_selectiveViewFlags = 0;
		}

		/// <summary>
		/// Sets every odd bit below the number of SelectiveViewFlags names and clears the even
		/// ones: with six names, bits 1, 3 and 5 give 0x2A.
		/// </summary>
		public	void	SelectiveViewHideAll()
		{
			int eNumNames = Enum.GetNames(typeof(SelectiveViewFlags)).Length;
			int val = 0;
			for (int i = 1; i < eNumNames; i += 2)
			{
				val += (1 << i);  // Only turn on the hide flags
			}
			_selectiveViewFlags = (uint)val;
		}

		/// <summary>
		/// Uses the box's XY extent as the window as it is, with no fitting to viewport or zoom
		/// until CalculateProjection runs.
		/// </summary>
		public	void	SetProj(in BoundingCube bc)
		{
			SetProj(bc.Hi.Y, bc.Lo.X, bc.Lo.Y, bc.Hi.X);
		}

		public	void	SetProj(double top, double left, double bot, double right)
		{
			projection[0] = left;
			projection[3] = top;
			projection[2] = bot;
			projection[1] = right;
		}

		public	Rect	GetViewPort()
		{
			return _viewPort;
		}

		// resolution, in dots per inch, of view being rendered
		public	uint	PixelsPerInchX { get { return pixelsPerInchX; } set { pixelsPerInchX = value; } }
		public	uint	PixelsPerInchY { get { return pixelsPerInchY; } set { pixelsPerInchY = value; } }

		// accessors for font stuff
		public	int		BaseFontPoints { get { return Math.Max(_baseFontPts, Glb.MIN_FONT_POINTS); }
				set		{ _baseFontPts = value; }}
		public	int		MsrFontPoints { get { return Math.Max(_msrFontPts, Glb.MIN_FONT_POINTS); }
				set		{ _msrFontPts = value; }}
		public	int		MinFontPoints { get { return _minFontPts; }
				set		{ _minFontPts = value; }}

		public	double	RoofMsrRounding { get { return _roofMsrRounding; }
				set		{ _roofMsrRounding = value; }}
		public	double	MsrRounding { get { return _msrRounding; }
				set		{ _msrRounding = value; }}

		public	bool	IsWorkingView	{ get { return _viewFlags.IsFlagOn((uint)ViewFlags.VF_WORKING_VIEW); }
				set { SktMath.AssignFlag(ref _viewFlags, (uint)ViewFlags.VF_WORKING_VIEW, value); }}
		// Returns the length in model units for the distance between two
		//   horizontal pixels.
		public	double	UnProject1D(int screenDist)
		{
			if (_viewPort.Width == 0)
			{
				return 0;
			}
			return ((projection[1] - projection[0]) * screenDist)/_viewPort.Width;
		}
		/// <summary>
		/// The selection tolerance is 16 screen pixels in model units, so it shrinks as the view
		/// zooms in.
		/// </summary>
		public	double	GetSelectionDistance()
		{
			return UnProject1D(16);
		}

		// for elevation views
		public	SktID	ElevationWallID	{ get { return _elevationWallID; } set { _elevationWallID = value; }}
		public	int		ElevationWallSurface { get { return _elevationSurface; } set { _elevationSurface = value; } }

		// cached elevation view geometry for 2d tools which want to be talking 3d coordinates during rubber banding
		public	Polygon	ElevationView3DGeometry { get { return _elevationView3DGeometry; } set { _elevationView3DGeometry = value; } }
		public	PointD	ElevationView3DCameraOrientation { get { return _elevationView3DCameraOrientation; } set { _elevationView3DCameraOrientation = value; } }

		public	int		WireAreaID	{ get { return _wireAreaID; } set { _wireAreaID = value; }}
		public	int		CurrentObliqueImageID	{ get { return _currentObliqueImageID; } set { _currentObliqueImageID = value; }}
		#endregion
		#region	selection related flags

		public	bool	IsObjSelected(SktID id)
		{
			bool	answer = false;
			foreach (VarObject varObject in _selectedObjIDs)
			{
				if (varObject.ID == id)
				{
					answer = true;
					break;
				}
			}
			return answer;
		}

		// set the selected object IDs
		public	void	SetSelectedObjs(Selections selections)
		{
			// Replaces the list; each selection keeps only its first sub-selection name, or an
			// empty string when it has none.
			_selectedObjIDs.Clear();
			foreach (Selection sel in selections)
			{
				_selectedObjIDs.Add(new VarObject(sel.SktObject.ID, sel.GetSubSelections().FirstOrDefault() ?? string.Empty));
			}
		}

		// set the selected object IDs
		public	void	SetSelectedObj(SktID id)
		{
			_selectedObjIDs.Clear();
			_selectedObjIDs.Add(new VarObject(id, string.Empty));
		}

		// get an object ID list of all current selected objects
		public	SktIDs	GetSelectedObjIDs()
		{
			SktIDs	ids = new SktIDs();
			foreach (VarObject varObject in _selectedObjIDs)
			{
				ids.Add(varObject.ID);
			}
			return ids;
		}

		public		void	AddSelectedObj(SktID id, string refVar)
		{
			_selectedObjIDs.Add(new VarObject(id, refVar));
		}
		#endregion
		#region	highlighted related flags

		/// <summary>
		/// Also true for IDs in the over-selection set, even when they are not in the highlight
		/// list.
		/// </summary>
		public	bool	IsObjHighlighted(SktID id)
		{
			bool	answer = false;
			foreach (VarObject varObject in _highlightedObjIDs)
			{
				if (varObject.ID == id)
				{
					answer = true;
					break;
				}
			}

			return answer || _highlightShowsOverSelObjIDs != null && _highlightShowsOverSelObjIDs.Contains(id);
		}

		public	int		GetHighlightedCount()
		{
			return _highlightedObjIDs.Count;
		}

		// add a single object to the highlight list
		public	void	AddHighlightedObj(SktID id, SktFaceID sharedFaceID)
		{
			_highlightedObjIDs.Add(new VarObject(id, sharedFaceID));
		}

		/// <summary>
		/// The set is created on first use, and AppendUnique keeps each ID only once.
		/// </summary>
		public	void	AddHighlightOverSelectionObj(SktID id)
		{
			if (_highlightShowsOverSelObjIDs == null)
			{
				_highlightShowsOverSelObjIDs = new SktIDs();
			}
			_highlightShowsOverSelObjIDs.AppendUnique(id);
		}

		public	bool	ShouldHighlightShowOverSelection(SktID id)
		{
			return _highlightShowsOverSelObjIDs != null && _highlightShowsOverSelObjIDs.Contains(id);
		}

		public	void	ClearHighlightOverSelectionObjs()
		{
			_highlightShowsOverSelObjIDs = null;
		}

		/// <summary>
		/// One object may appear several times with different names; every matching name is
		/// returned, in list order.
		/// </summary>
		public	List<string>	GetSelectedVars(SktID id)
		{
			List<string>	varNames = new List<string>();
			foreach (VarObject varObject in _selectedObjIDs)
			{
				if (varObject.ID == id)
				{
					varNames.Add(varObject.RefVar);
				}
			}
			return varNames;
		}

		/// <summary>
		/// The loop does not stop at the first match, so the last matching entry's face wins; None
		/// when the ID is not highlighted.
		/// </summary>
		public	SktFaceID	GetHighlightedSharedFaceID(SktID id)
		{
			SktFaceID	answer = SktFaceID.None;
			foreach (VarObject varObject in _highlightedObjIDs)
			{
				if (varObject.ID == id)
				{
					answer = varObject.SharedFaceID;
				}
			}
			return answer;
		}

		// get an object ID list of all current highlighted objects
		public	SktIDs	GetHighlightedObjIDs()
		{
			SktIDs	ids = new SktIDs();
			foreach (VarObject varObject in _highlightedObjIDs)
			{
				ids.Add(varObject.ID);
			}
			return ids;
		}

		/// <summary>
		/// Leaves the over-selection set alone; ClearHighlightOverSelectionObjs clears that.
		/// </summary>
		public	void	ClearHighlightedObjs()
		{
			_highlightedObjIDs.Clear();
		}
		#endregion
		#region	scoping related functions

		public	bool	IsObjScoped(SktID id)
		{
			bool	answer = false;
			foreach (VarObject varObject in _scopedObjs)
			{
				if (varObject.ID == id)
				{
					answer = true;
					break;
				}
			}
			return answer;
		}

		/// <summary>
		/// Like GetSelectedVars, returns every name recorded for the ID in the scope list, in
		/// order.
		/// </summary>
		public	List<string>	GetScopedVars(SktID id)
		{
			List<string>	varNames = new List<string>();
			foreach (VarObject varObject in _scopedObjs)
			{
				if (varObject.ID == id)
				{
					varNames.Add(varObject.RefVar);
				}
			}
			return varNames;
		}

		// get an object ID list of all current scoped objects
		public	SktIDs	GetScopedObjIDs()
		{
			SktIDs	ids = new SktIDs();
			foreach (VarObject varObject in _scopedObjs)
			{
				ids.Add(varObject.ID);
			}
			return ids;
		}

		public	void	AddScopedObj(SktID id, string refVar)
		{
			_scopedObjs.Add(new VarObject(id, refVar));
		}

		public	void	ClearScopedObjs()
		{
			_scopedObjs.Clear();
		}
		#endregion
		#region	other props
		// there are two types of user views
		// 1. user saved views
		// 2. user working views that should not be messed with under normal circumstances
		public	bool	IsUserView	{ get { return _isUserView; } set { _isUserView = value; }}
		public	bool	IsNew3dNav	{ get { return _is3dNewNav; } set { _is3dNewNav = value; }}
		public	bool	IsPhotoRealismEnabled { get { return IsExtDisplayFlagOn(DisplayFlagsExtended.DF_PHOTOREALISM); } }


		public	uint	DisplayFlagsValue { get { return displayFlags; } set { displayFlags = value; } }
		public	uint	ExtDisplayFlags { get { return extDisplayFlags; } set { extDisplayFlags = value; } }


		public	double	PrintScale { get { return scalePrint; } set { scalePrint = value; } }

		/// <summary>
		/// Pairs with RestoreRoofAnnotation. When roof annotation is on and the current level has a
		/// roof, or no current level is found, it turns the flag off and records that it must come
		/// back; Restore turns it on again once and reports whether it did.
		/// </summary>
		public	void	CheckRoofAnnotation()
		{
			bool	flagIsSet = IsDisplayFlagOn(DisplayFlags.DF_ROOF_ANNOTATION);
			if (flagIsSet)
			{
				Level	lev = GetCurrentLevel();
				if (lev != null)
				{
					flagIsSet = lev.HasRoof();
				}
				if (flagIsSet)
				{
					_needToRestoreRoofAnnotation = true;
					SetDisplayFlag(DisplayFlags.DF_ROOF_ANNOTATION, false);
				}
			}
		}

		public	bool	RestoreRoofAnnotation()
		{
			if (_needToRestoreRoofAnnotation)
			{
				_needToRestoreRoofAnnotation = false;
				SetDisplayFlag(DisplayFlags.DF_ROOF_ANNOTATION, true);
				return true;
			}
			return false;
		}

		public	bool	IsScoping { get; set; }
		#endregion
		#endregion
		#endregion
		#region	Visible Level Methods

		/// <summary>
		/// Null-safe wrapper: a null view yields nothing.
		/// </summary>
		public static IEnumerable<Level> GetVisibleLevels(View view)
		{
			if (view == null)
			{
				yield break;
			}
			foreach (Level level in view.GetVisibleLevels())
			{
				yield return level;
			}
		}
		/// <summary>
		/// Camera views yield every level with DF_SHOWALL, else only the current one. Other views
		/// yield the current level and then its underlay, when GetUnderlayID gives a valid ID that
		/// differs from the current level and resolves to a level. As an iterator it runs only when
		/// enumerated, and rereads the flags on each enumeration.
		/// </summary>
		public	IEnumerable<Level>	GetVisibleLevels()
		{
			Document	doc = Document;
			if (Type == ViewType.Camera)
			{
				if (IsDisplayFlagOn(DisplayFlags.DF_SHOWALL))
				{
					foreach (Level level in doc.GetAllLevels())
					{
						yield return level;
					}
				}
				else
				{
					Level	lev = GetCurrentLevel();
					if (lev != null)
					{
						yield return lev;
					}
				}
			}
			else
			{
				Level	currentLevel = GetCurrentLevel();
				if (currentLevel != null)
				{
					yield return currentLevel;
					SktID	underlayId = GetUnderlayID();
					if (IDMethods.IsValid(underlayId) && currentLevel.ID != underlayId)
					{
						Level	underlayLevel = doc.GetLevelByID(underlayId);
						if (underlayLevel != null)
						{
							yield return underlayLevel;
						}
					}
				}
			}
		}

		/// <summary>
		/// Null when LevelID does not resolve to a Level in the document.
		/// </summary>
		public	Level	GetCurrentLevel()
		{
			return GetByID<Level>(LevelID);
		}

		#endregion
		#region	Texture & Fill

		/// <summary>
		/// A nonzero texture ID is returned as it is. Otherwise a default texture for drawProp is
		/// given only with photorealistic textures on, which also needs DF_PHOTOREALISM, and no
		/// items script in the document; every other case returns 0.
		/// </summary>
		public int GetTexture(int id, DrawingProps drawProp)
		{
			if (id != 0)
			{
				return id;
			}

			if (IsExtDisplayFlagOn(DisplayFlagsExtended.DF_PHOTOREALISM_TEXTURE))
			{
				if (Document.HasValbenixItemsScript())
				{
					return 0;
				}
				return DrawProps.GetTexture(drawProp);
			}
			return 0;
		}

		/// <summary>
		/// Draws the polygon with the given fill type; a null engine or polygon draws nothing.
		/// </summary>
		public	void	TextureOrColorPolygon(RenderEngine engine, Polygon polygon, RenderFillType rft, int texId)
		{
			if (null == engine || null == polygon)
			{
				return;
			}
			engine.Polygon(polygon, rft);
		}

		#endregion
	}

	#endregion

	/// <summary>
	/// The global constants View names: the smallest font in points (SkConstants.MIN_FONT_POINTS)
	/// and the model units in an inch (a sketch unit is 1/127 inch, SkConstants.INCH_PER_SKU).
	/// </summary>
	internal static class Glb
	{
		/// <summary>
		/// Floor for the font getters and for both font-point calculations.
		/// </summary>
		public const int MIN_FONT_POINTS = (int)SkConstants.MIN_FONT_POINTS;
		/// <summary>
		/// CalculateProjection and ZoomTo multiply inches by this to get model units.
		/// </summary>
		public const double MODEL_UNITS_PER_INCH = 127.0;
	}
}
