/*
 * Builds the ribbon bar's menu model and the display text for keyboard shortcuts, using static
 * members of RibbonBarMenu and the small data classes nested in it. GetMainGroups is the entry
 * point. It records from the host whether the client is standalone, then asks one builder per tab
 * for a MenuGroup whose SubMenuGroups point at item lists. Several of those lists read that
 * standalone flag or HostSettings debug flags while they are built. Most item lists are rebuilt on
 * every read, but the door and window submenus are cached, and setDefaultSubmenuIndex edits their
 * IsDefault flags in place. GetAccelText turns a message into shortcut text by scanning the accel
 * table and naming the key through GetKeyText.
 */
using System;
using System.Collections.Generic;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using System.Windows.Input;

namespace Sketch.Interface
{
	// ***********************************************************************************************

	public class RibbonBarMenu
	{
		/////////////////////////////////////////////////////////////////////////////////////////
		// Public
		#region Public
		//. -------------------------------------------------------------------------------------
		public static bool IsStandaloneClient { get; set; } = false;

		//. -------------------------------------------------------------------------------------
		static Key oemPipeKey = Key.Oem5; // | on US keyboards

		//. -------------------------------------------------------------------------------------
		public struct AccelInfo
		{
			/// <summary>
			/// The command this shortcut belongs to. GetAccelText matches on it and stops at the
			/// first entry that has it. When a message has several entries, such as SKE_REDO with
			/// Ctrl+Shift+Z and then Ctrl+Y, only the earlier one ever appears as menu text; later
			/// rows for the same message are still listed but never read by this class.
			/// </summary>
			public MESSAGE_ID msg;
			/// <summary>
			/// The main key, named for display by GetKeyText. It is either a Key member or a raw
			/// number cast to Key. Raw values that GetKeyText's dictionary lists get resource text;
			/// any key missing from that dictionary falls back to the Key enum's ToString name.
			/// </summary>
			public Key keyCode;
			/// <summary>
			/// Modifier bits stored in a Key-typed field. CTRL_KEY and SHIFT_KEY are OR'ed together
			/// and cast, so Ctrl+Shift is stored as (Key)768, and Key.None means no modifier.
			/// GetAccelText reads the bits back with masks rather than comparing against Key
			/// members.
			/// </summary>
			public Key modFlags;

			/// <summary>
			/// Positional constructor so that each row of the accel table reads as message, key,
			/// modifier bits.
			/// </summary>
			public AccelInfo(MESSAGE_ID m, Key kc, Key mf)
			{
				msg = m; keyCode = kc; modFlags = mf;
			}
		}

		/// <summary>
		/// Each modifier flag is a separate bit: 256 is bit 8 and SHIFT_KEY's 512 is bit 9. OR-ing
		/// them keeps both recoverable, for example 256 | 512 = 768, and 768 &amp; 256 == 256 still
		/// reports Ctrl. A new modifier flag needs its own unused bit so these masks stay
		/// independent of each other.
		/// </summary>
		public const int CTRL_KEY = 256;
		public const int SHIFT_KEY = 512;

		//. -------------------------------------------------------------------------------------
		public static string GetAccelText(MESSAGE_ID msg)
		{
			// Starts as the empty string, so a message with no accel entry returns "" rather than
			// null.
			string hk = "";

			// Linear scan in table order, so a row's position decides which shortcut wins for its
			// message. accel is initialized after oemPipeKey because static field initializers run
			// in textual order. If accel were placed above oemPipeKey, the SKE_LINE row would
			// capture default(Key), which is Key.None, instead of the pipe key.
			for (int inx = 0; inx < accel.Length; inx++)
			{
				if (accel[inx].msg == msg)
				{
					// Mapped keys get their dictionary text and every other key gets its enum
					// name. Key.Delete maps to the empty string, so SKE_DELETE, whose only row is
					// plain Delete with no modifier, comes back as empty hot key text.
					GetKeyText((Key)accel[inx].keyCode, out hk);

					// Prefixes are inserted at index 0 in the order Shift, Alt, Ctrl. Each insert
					// lands in front of the previous one, so the final text reads Ctrl, Alt,
					// Shift, key. Worked for SKE_REDO: GetKeyText(Z) gives "Z", the 512 bit puts
					// the Shift text in front, and the 256 bit then puts the Ctrl text in front of
					// that.
					if ((accel[inx].modFlags & (Key)SHIFT_KEY) == (Key)SHIFT_KEY)
						hk = hk.Insert(0, RS.SKT_ACCEL_SHIFT);
					// Alt has no bit constant of its own. It is tested by masking modFlags with
					// the Key.LeftAlt value and then the Key.RightAlt value; either full match
					// adds the Alt prefix between the Ctrl and Shift texts.
					if ((accel[inx].modFlags & (Key)Key.LeftAlt) == (Key)Key.LeftAlt || (accel[inx].modFlags & (Key)Key.RightAlt) == (Key)Key.RightAlt)
						hk = hk.Insert(0, RS.SKT_ACCEL_ALT);
					if ((accel[inx].modFlags & (Key)CTRL_KEY) == (Key)CTRL_KEY) //If the control key is down insert the control String
						hk = hk.Insert(0, RS.SKT_ACCEL_CTRL);

					// Returns on the first matching row. Worked for SKE_ZOOM_SEL: Key.Add is not
					// in GetKeyText's dictionary, so the key text is "Add", and the 512 bit puts
					// the Shift text in front of it.
					return hk;                        //return the Hot Key
				}
			}

			return hk;                      //return no Hot Key
		}

		//. -------------------------------------------------------------------------------------
		private static readonly AccelInfo[] accel = new AccelInfo[]
		{
				new AccelInfo(MESSAGE_ID.SKE_UNDO, Key.Z, (Key)RibbonBarMenu.CTRL_KEY),
				new AccelInfo(MESSAGE_ID.SKE_REDO, Key.Z, (Key)(RibbonBarMenu.CTRL_KEY | RibbonBarMenu.SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_REDO, Key.Y, (Key)RibbonBarMenu.CTRL_KEY),

				new AccelInfo(MESSAGE_ID.SKE_DELETE, Key.Delete, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_RENAME, Key.F2, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_CUT, Key.X, 				(Key)CTRL_KEY),
				new AccelInfo(MESSAGE_ID.SKE_CUT, Key.Delete, 			(Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_COPY, Key.C, 				(Key)CTRL_KEY),
				new AccelInfo(MESSAGE_ID.SKE_COPY, Key.Insert, 			(Key)CTRL_KEY),

				new AccelInfo(MESSAGE_ID.SKE_PASTE, Key.V, 				(Key)CTRL_KEY),
				new AccelInfo(MESSAGE_ID.SKE_PASTE, Key.Insert, 		(Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_PROPERTIES, Key.Return, 	(Key)CTRL_KEY),

				new AccelInfo(MESSAGE_ID.SKE_COMBINE_ROOMS, Key.C, 		(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SEPARATE_ROOMS, Key.S,		(Key)(CTRL_KEY | SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_ADD_LINE_ITEM, Key.Insert, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_SHOW_GRID, Key.G, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_SNAP_TO_GRID, Key.P, (Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_SHOW_MSR, Key.M, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_OBJECT_LABELS, Key.L, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_CEILING_SURFACES, Key.C, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_IMPORTED_UNDERLAY, Key.U, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_OUTLINE_ONLY, Key.O, (Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_NORMAL_DETAIL, Key.N, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_HIGH_DETAIL, Key.H, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_SUPER_DETAIL, Key.E, (Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_ZOOM, Key.Z, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_IN, (Key)0XBB, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_IN, Key.Add, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_OUT, (Key)0XBD, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_OUT, Key.Subtract, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_SEL, Key.Add, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_EXTENTS, Key.Subtract, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_ZOOM_DEFAULT, Key.Back, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_PLAN_VIEW, Key.D1, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_PLAN_VIEW, Key.NumPad1, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ELEVATION_VIEW, Key.D2, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ELEVATION_VIEW, Key.NumPad2, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_CAMERA_VIEW, Key.D3, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_CAMERA_VIEW, Key.NumPad3, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_SAVE_VIEW, Key.V, (Key)(SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SURFACE_TOGGLE, Key.F, (Key)(SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_TOGGLE_FULLSCREEN, Key.Return, (Key)(SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_VIEW_LIST, Key.L, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_CATALOG, Key.D1, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_ITEM_LIST, Key.D2, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_SYMBOLS, Key.D3, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_PHOTOS, Key.D4, (Key)(CTRL_KEY | SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_RESET_DOCKING_TO_DEFAULT, Key.R, (Key)(CTRL_KEY | SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_NEXT_LEVEL, Key.PageUp, (Key)CTRL_KEY),
				new AccelInfo(MESSAGE_ID.SKE_PREV_LEVEL, Key.PageDown, (Key)CTRL_KEY),

				new AccelInfo(MESSAGE_ID.SKE_SHOW_FRAMING, Key.F, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_FLOORING, Key.O, (Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_BEARING, Key.B, (Key)301),

				new AccelInfo(MESSAGE_ID.SKE_VIEW_TOP, Key.D1, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_FRONT, Key.D2, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_BACK, Key.D3, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_LEFT, Key.D4, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_RIGHT, Key.D5, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_FRONT_LEFT, Key.D6, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_FRONT_RIGHT, Key.D7, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_BACK_LEFT, Key.D8, (Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_VIEW_BACK_RIGHT, Key.D9, (Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_SELECT, Key.Escape, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_SELECT_UNDERLAY, Key.U, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_WALK, Key.K, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_STUDY, Key.Space, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_HAND, Key.Space, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_HAND, Key.H, Key.None),


				new AccelInfo(MESSAGE_ID.SKE_ROOM,		Key.R, 	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_WALL,		Key.W, 	(Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_DECK,		Key.D, 	(Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_FENCE,		Key.F, 	(Key)(CTRL_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHAPE,		Key.A,	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_STAIRS,	Key.C, 	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ROOF,		Key.F, 	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_TEXT,		Key.T, 	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ARROW,		(Key)0XBF,	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_BREAK,		Key.B, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ADD_VERTEX, Key.V, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_MISSING_WALL, Key.M, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_DOORWAY, Key.D, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_WINDOW, Key.W, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_SCALE, Key.G, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_ORIENT, Key.N, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_FLIP_HORIZ, (Key)0XDB, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_FLIP_VERT, (Key)0XDD, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_ROTATE, Key.Q, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_REF_OBJECT, Key.O, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_REF_LINE, Key.L, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_REF_POINT, Key.P, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_SNAP_LINE, Key.S,	Key.None),

				new AccelInfo(MESSAGE_ID.SKE_ABOUT, Key.A, (Key)(CTRL_KEY | SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_EXTERIORSURFACE, Key.X, Key.None),
				new AccelInfo(MESSAGE_ID.SKE_COVERFLOOR_LAYDIRECTION, (Key)0XDC, Key.None),

				new AccelInfo(MESSAGE_ID.SKE_SHOW_FLOORING_CUTS_WINDOW, Key.Q,	(Key)SHIFT_KEY),

				new AccelInfo(MESSAGE_ID.SKE_DEBUG_IDS, Key.D,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_VERT_POINTS, Key.V,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_CULL_BACK, Key.B,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_POLYS, Key.P,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_SHOW_GROUPING, Key.G,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_NORMALS, Key.N,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_ATTACHED, Key.A,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_LINE_ITEMS, Key.I,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_MENU_DEBUG_VERTEX_SNAP, Key.V, 	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_SHOW_FLOORING_CUT_PRINT_LINES, Key.F12,	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_FLOORING_CUT_PRINTOUT, Key.F11,	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_DUMP_SYMBOLS, Key.Y,	(Key)(CTRL_KEY | SHIFT_KEY)),
				new AccelInfo(MESSAGE_ID.SKE_DEBUG_CHECK_PRICELIST, Key.T,	(Key)(CTRL_KEY | SHIFT_KEY)),

				new AccelInfo(MESSAGE_ID.SKE_MACRO_SMARTLIST, Key.F10,	(Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_MACRO_SAVE, Key.F10,	Key.None),

				new AccelInfo(MESSAGE_ID.SKE_LINE, oemPipeKey,	(Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_RECT, Key.R,	(Key)SHIFT_KEY),
				new AccelInfo(MESSAGE_ID.SKE_ELLIPSE, Key.D0,	Key.None),
				new AccelInfo(MESSAGE_ID.SKE_FILL, Key.I,	(Key)SHIFT_KEY),
		};

		//. -------------------------------------------------------------------------------------
		private static void GetKeyText(Key keyCode, out string text)
		{
			// The lookup table is rebuilt on every call, so each matched shortcut builds a fresh
			// dictionary that is only read here. Its hex-cast entries are the same cast values the
			// accel table uses, so they compare equal as Key values. Digit keys map to bare
			// digits, so Key.D1 shows as "1" rather than the enum name "D1".
			var d = new Dictionary<Key, string>() {
				{(Key)0XBB, RS.XWVK_PLUS},
				{(Key)0XBD, RS.XWVK_MINUS},
				{(Key)0XBF, RS.XWVK_FORWARD_SLASH},
				{(Key)0XDB, RS.XWVK_LEFT_BRACE},
				{(Key)0XDD, RS.XWVK_RIGHT_BRACE},
				{Key.Delete, string.Empty},
				{Key.Insert, RS.XWVK_INSERT},
				{Key.Space, RS.XWVK_SPACE},
				{Key.Return, RS.XWVK_ENTER},
				{Key.Escape, RS.XWVK_ESC},
				{Key.F2, RS.XWVK_F2},
				{Key.F10, RS.XWVK_F10},
				{Key.Back, RS.XWVK_BACKSPACE},
				{Key.PageUp, RS.XWVK_PAGEUP},
				{Key.PageDown, RS.XWVK_PAGEDOWN},
				{oemPipeKey, RS.XWVK_PIPE},

				{Key.D0, "0"},
				{Key.D1, "1"},
				{Key.D2, "2"},
				{Key.D3, "3"},
				{Key.D4, "4"},
				{Key.D5, "5"},
				{Key.D6, "6"},
				{Key.D7, "7"},
				{Key.D8, "8"},
				{Key.D9, "9"},

			};

			// text starts as null. The += below relies on string concatenation treating null as
			// empty, so null + "F11" yields "F11".
			text = null;

			// A listed key returns its mapped text at once and skips the enum-name fallback. This
			// includes Key.Delete's empty string and the oemPipeKey entry, which is read from the
			// static field on every call.
			if (d.ContainsKey(keyCode))
			{
				text = d[keyCode];
				return;
			}
			// Keys not in the dictionary use the Key enum name: Key.Z gives "Z", Key.NumPad1 gives
			// "NumPad1", Key.Add gives "Add", Key.F12 gives "F12".
			text += keyCode.ToString();
		}

		//. -------------------------------------------------------------------------------------
		public static List<IMenuGroup> GetMainGroups(bool isSolveLio, bool showRibbonButtonText, IHost ihost)
		{
			// IsStandaloneClient is static and shared by every later read. ToolMoreItems4,
			// OptionsSettingsItems, OptionsSettings2Items, ImportItems and EstimateWindowItems
			// branch on it while the groups below are built, so it has to be set before them. With
			// a null ihost, the value from an earlier call, or the initial false, is kept.
			if (ihost != null)
				IsStandaloneClient = ihost.HasFeature(ClientFeature.Standalone);

			// The order in which groups are added below is the order returned: tools, options,
			// aerial sketch, annotation, then the optional debug and production-testing groups,
			// then image and the ValbenixItems group.
			List<IMenuGroup> mainGroups = new List<IMenuGroup>();

			MenuGroup MainToolGroup = null;

			// Only the SolveLio layout without button text gets seven RS.MORE subgroups. Every
			// other combination, including SolveLio with text shown, gets GetMainToolGroup's
			// structure, edit, reference, more and slice subgroups.
			if ((isSolveLio == true) && showRibbonButtonText == false)
				MainToolGroup = GetMainToolGroupSolveLioNoText();
			else
				MainToolGroup = GetMainToolGroup();

			// Each builder returns a group with only SubGroups filled in. GroupID and GroupText
			// are always assigned here, right after the call.
			MainToolGroup.GroupID = ToolBarGroupID.ToolBarGrpTools;
			MainToolGroup.GroupText = RS.TOOLS;

			var AnnotationGroup = GetMainAnnotationGroup();
			AnnotationGroup.GroupID = ToolBarGroupID.ToolBarGrpAnnotation;
			AnnotationGroup.GroupText = RS.TAB_ANNOTATION;

			var OptionsGroup = GetMainOptionsGroup();
			// The options group gets ToolBarGroupID.ToolBarGrpTools, the same ID as the main tool
			// group. The two are told apart only by GroupText and by their position in the list.
			OptionsGroup.GroupID = ToolBarGroupID.ToolBarGrpTools;
			OptionsGroup.GroupText = RS.OPTIONS;

			var AerialSketchGroup = GetMainAerialSketchGroup();
			AerialSketchGroup.GroupID = ToolBarGroupID.ToolBarGrpAerialSketch;
			AerialSketchGroup.GroupText = RS.AERIAL_SKETCH;

			mainGroups.Add(MainToolGroup);
			mainGroups.Add(OptionsGroup);
			mainGroups.Add(AerialSketchGroup);
			mainGroups.Add(AnnotationGroup);

			// DebugOnlyItems returns null unless this same flag is set. That is why
			// GetMainDebugGroup checks each subgroup's Items for null before adding it.
			if (HostSettings.Debug_ShowSketchDebugMenu == true)
			{
				var DebugGroup = GetMainDebugGroup();
				DebugGroup.GroupID = ToolBarGroupID.Debug;
				DebugGroup.GroupText = RS.PROPGROUPID_DEBUG;
				mainGroups.Add(DebugGroup);
			}

			// Needs a non-null host. With ihost null, the production-testing group is left out.
			// Unlike the other tabs, its GroupText is a literal string rather than a resource.
			if (ihost != null && ihost.HasFeature(ClientFeature.AllowRoofLineHotKeys) == true)
			{
				var TestingGroup = GetMainProductionTestingGroup();
				TestingGroup.GroupID = ToolBarGroupID.ProductionTesting;
				TestingGroup.GroupText = "ProductionTesting";
				mainGroups.Add(TestingGroup);
			}

			// The image and ValbenixItems groups are built after the optional ones, so they come
			// last whichever optional groups were added.
			var ImageGroup = GetMainImageGroup();
			ImageGroup.GroupID = ToolBarGroupID.ToolBarGrpImage;
			ImageGroup.GroupText = RS.IMAGE;

			var ValbenixItemsGroup = GetMainValbenixItemsGroup();
			ValbenixItemsGroup.GroupID = ToolBarGroupID.ToolBarGrpValbenixItems;
			ValbenixItemsGroup.GroupText = RS.TAB_VALBENIX_ITEMS;

			mainGroups.Add(ImageGroup);
			mainGroups.Add(ValbenixItemsGroup);

			return mainGroups;
		}
		//. -------------------------------------------------------------------------------------
		public static MenuGroup GetMainToolGroupSolveLioNoText()
		{
			// All seven subgroups share ToolSubGrpMore and the RS.MORE caption, so only their
			// index in SubGroups tells them apart. In order they hold: roof, scale, outline,
			// rotate and orient; structure and edit tools; calculation and flooring; framing,
			// bearing, deck, fence and footings; inspect, macros, properties and templates; text
			// and reference objects; select, underlay and clipboard.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg0.SubGroupText = RS.MORE;
			// Each Items assignment runs its property getter at this point. The lists built here,
			// including ToolMoreItems4's standalone branch, therefore reflect IsStandaloneClient
			// as GetMainGroups just set it.
			sg0.Items = ToolMoreItems0;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg1.SubGroupText = RS.MORE;
			sg1.Items = ToolMoreItems1;

			var sg2 = new SubMenuGroup();
			sg2.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg2.SubGroupText = RS.MORE;
			sg2.Items = ToolMoreItems2;

			var sg3 = new SubMenuGroup();
			sg3.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg3.SubGroupText = RS.MORE;
			sg3.Items = ToolMoreItems3;

			var sg4 = new SubMenuGroup();
			sg4.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg4.SubGroupText = RS.MORE;
			sg4.Items = ToolMoreItems4;

			var sg5 = new SubMenuGroup();
			sg5.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg5.SubGroupText = RS.MORE;
			sg5.Items = ToolMoreItems5;

			var sg6 = new SubMenuGroup();
			sg6.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg6.SubGroupText = RS.MORE;
			sg6.Items = ToolMoreItems6;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);
			tg.SubGroups.Add(sg2);
			tg.SubGroups.Add(sg3);
			tg.SubGroups.Add(sg4);
			tg.SubGroups.Add(sg5);
			tg.SubGroups.Add(sg6);

			return tg;
		}


		//. -------------------------------------------------------------------------------------
		public static IReadOnlyList<IMenuItem> GetQuickAccesButtons()
		{
			// Returns a freshly built list with new MenuItem objects on every call. Setting
			// HotKeyText or IsDefault on one result does not affect another caller's copy.
			return QuickAccessItems;
		}

		//. -------------------------------------------------------------------------------------
		public static MenuGroup GetMainToolGroup()
		{
			// Subgroups are added in the order structural, edit, reference, more, level slice. The
			// user input recorder subgroup comes last, and only when regression testing is
			// allowed.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.ToolSubGrpStructure;
			sg0.SubGroupText = RS.TOOL_STRUCTURAL;
			sg0.Items = ToolStructureItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.ToolSubGrpEdit;
			sg1.SubGroupText = RS.TOOL_EDIT;
			sg1.Items = ToolEditItems;

			var sg2 = new SubMenuGroup();
			sg2.SubGroupID = ToolBarGroupID.ToolSubGrpReference;
			sg2.SubGroupText = RS.TOOL_REFERENCE;
			sg2.Items = ToolReferenceItems;

			var sg3 = new SubMenuGroup();
			sg3.SubGroupID = ToolBarGroupID.ToolSubGrpMore;
			sg3.SubGroupText = RS.MORE;
			sg3.Items = ToolMoreItems;

			var sg4 = new SubMenuGroup();
			sg4.SubGroupID = ToolBarGroupID.ToolsSubGrpSlicer;
			// The slice subgroup's caption is the AERIAL_EXTERIOR_LEVEL_SLICE constant, not a
			// resource string. Because of that, IsAerialSketchSubGroup treats this main-tools
			// subgroup as aerial, and IsAerialSketchSubGrpVisible hides it in slope mode.
			sg4.SubGroupText = AERIAL_EXTERIOR_LEVEL_SLICE;
			sg4.Items = LevelSliceItems;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);
			tg.SubGroups.Add(sg2);
			tg.SubGroups.Add(sg3);
			tg.SubGroups.Add(sg4);

			// GetMainDebugGroup also adds a UIRItems subgroup under the debug menu flag. When both
			// flags are on, the recorder buttons appear in two tabs, each backed by its own list
			// instance.
			if (HostSettings.Debug_AllowSketchRegressionTest)
			{
				var sg5 = new SubMenuGroup();
				sg5.SubGroupID = ToolBarGroupID.UserInputRecorderGroup;
				sg5.SubGroupText = "User Input Recorder Buttons";
				sg5.Items = UIRItems;
				tg.SubGroups.Add(sg5);
			}

			return tg;
		}

		//. -------------------------------------------------------------------------------------
		private const string AERIAL_LINES = "Lines";
		/// <summary>
		/// These strings serve both as subgroup captions and as the keys that
		/// IsAerialSketchSubGrpVisible and IsAerialSketchSubGroup match on. Changing one changes
		/// the caption and the visibility rule for every subgroup captioned with it.
		/// </summary>
		private const string AERIAL_ROOFS = "Roofs";
		private const string AERIAL_TOOLS = "Tools";
		private const string AERIAL_SLOPE = "Slope";
		private const string AERIAL_EXTERIOR = "Exterior";
		private const string AERIAL_EXTERIOR_LEVEL_SLICE = "LevelSlice";
		private const string AERIAL_IMAGES = "Images";
		private const string AERIAL_EXIT = "Exit";
		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainAerialSketchGroup()
		{
			// Subgroups are added in the order lines, roofs, tools, slope, the optional exterior
			// subgroup, then images. Slope and exterior share AerialSubGrpSlope and differ only in
			// caption. The visibility check keys on the caption, so slope shows only in slope mode
			// and exterior only outside it.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.AerialSubGrpLines;
			sg0.SubGroupText = AERIAL_LINES;
			sg0.Items = AerialLinesItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.AerialSubGrpRoof;
			sg1.SubGroupText = AERIAL_ROOFS;
			sg1.Items = AerialRoofItems;

			var sg2 = new SubMenuGroup();
			sg2.SubGroupID = ToolBarGroupID.AerialSubGrpTool;
			sg2.SubGroupText = AERIAL_TOOLS;
			sg2.Items = AerialToolItems;

			var sg3 = new SubMenuGroup();
			sg3.SubGroupID = ToolBarGroupID.AerialSubGrpSlope;
			sg3.SubGroupText = AERIAL_SLOPE;
			sg3.Items = SlopeSetterItems;

			var sg4 = new SubMenuGroup();
			sg4.SubGroupID = ToolBarGroupID.AerialSubGrpSlope;
			sg4.SubGroupText = AERIAL_EXTERIOR;
			// ExteriorItems is read here even when the exterior subgroup is not added. That read
			// builds the door and window submenus, so the DoorItems and WindowItems caches are
			// filled as a side effect.
			sg4.Items = ExteriorItems;

			var sg6 = new SubMenuGroup();
			sg6.SubGroupID = ToolBarGroupID.AerialSubGrpImage;
			sg6.SubGroupText = AERIAL_IMAGES;
			sg6.Items = AerialImageItems;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);
			tg.SubGroups.Add(sg2);
			tg.SubGroups.Add(sg3);
			// Exterior is included only when Debug_AllowRoofImport is set. Otherwise sg4 is built
			// and dropped.
			if (HostSettings.Debug_AllowRoofImport)
				tg.SubGroups.Add(sg4);
			tg.SubGroups.Add(sg6);

			return tg;
		}


		private static MenuGroup GetMainImageGroup()
		{
			// Two subgroups, inspection tools then face and image browsing, both captioned from
			// resources.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.ImageSubGrpTool;
			sg0.SubGroupText = RS.IMAGE_TOOL;
			sg0.Items = ImageToolItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.ImageSubGrpBrowse;
			sg1.SubGroupText = RS.IMAGE_BROWSE;
			sg1.Items = ImageBrowseItems;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);

			return tg;
		}
		//. -------------------------------------------------------------------------------------
		public static bool IsAerialSketchSubGrpVisible(string subGrpName, bool inSlopeMode)
		{
			// Exact, case-sensitive string comparison against the caption constants. Worked: with
			// inSlopeMode true, "Slope" and "Images" are visible while "Lines" and "LevelSlice"
			// are hidden. With inSlopeMode false, "Lines" and "LevelSlice" become visible, "Slope"
			// is hidden, and "Images" stays shown.
			if ( subGrpName == AERIAL_LINES
				|| subGrpName == AERIAL_ROOFS
				|| subGrpName == AERIAL_TOOLS
				|| subGrpName == AERIAL_EXIT
				|| subGrpName == AERIAL_EXTERIOR
				|| subGrpName == AERIAL_EXTERIOR_LEVEL_SLICE
				)
				return !inSlopeMode;
			else if ( subGrpName == AERIAL_SLOPE)
				return inSlopeMode;
			else if (subGrpName == AERIAL_IMAGES)
				return true;
			// Any caption that is not one of the aerial constants also lands here. A false result
			// therefore means either hidden or not an aerial subgroup at all;
			// IsAerialSketchSubGroup separates the two cases.
			return false;
		}
		/// <summary>
		/// Checks the same eight captions that the visibility method handles. A new aerial caption
		/// has to be added to both methods to be recognised as aerial and shown at the right time.
		/// </summary>
		public static bool IsAerialSketchSubGroup(string subGrpName)
		{
			switch (subGrpName)
			{
				case AERIAL_LINES:
				case AERIAL_ROOFS:
				case AERIAL_TOOLS:
				case AERIAL_SLOPE:
				case AERIAL_IMAGES:
				case AERIAL_EXIT:
				case AERIAL_EXTERIOR:
				case AERIAL_EXTERIOR_LEVEL_SLICE:
					return true;
				default:
					return false;
			}
		}

		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainOptionsGroup()
		{
			// Four subgroups in the order settings, settings 2, text, more. The first two share
			// OptionsSubGrpSettings and have literal captions, and their item lists shrink when
			// IsStandaloneClient is true. The variable names skip sg2, which has no effect on the
			// result.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.OptionsSubGrpSettings;
			sg0.SubGroupText = "Settings";
			sg0.Items = OptionsSettingsItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.OptionsSubGrpSettings;
			sg1.SubGroupText = "Settings 2";
			sg1.Items = OptionsSettings2Items;

			var sg3 = new SubMenuGroup();
			sg3.SubGroupID = ToolBarGroupID.OptionsSubGrpText;
			sg3.SubGroupText = RS.TEXT;
			sg3.Items = OptionsTextItems;

			var sg4 = new SubMenuGroup();
			sg4.SubGroupID = ToolBarGroupID.OptionsSubGrpMore;
			sg4.SubGroupText = RS.MORE;
			sg4.Items = OptionsMoreItems;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);
			tg.SubGroups.Add(sg3);
			tg.SubGroups.Add(sg4);

			return tg;
		}
		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainAnnotationGroup()
		{
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.AnnotationSubGrpTool;
			sg0.SubGroupText = RS.TOOLS;
			sg0.Items = AnnotationToolItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.AnnotationSubGrpProperty;
			sg1.SubGroupText = RS.SKETCH_PROPERTIES;
			sg1.Items = AnnotationPropertyItems;

			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg1);

			return tg;
		}
		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainDebugGroup()
		{
			// Each subgroup is added only when its Items is non-null. DebugOnlyItems is null
			// whenever Debug_ShowSketchDebugMenu is off, while UIRItems always returns a list. The
			// recorder subgroup is therefore present in every debug group built here.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.DebugSubGrp;
			sg0.SubGroupText = RS.PROPGROUPID_DEBUG;
			sg0.Items = DebugOnlyItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.UserInputRecorderGroup;
			sg1.SubGroupText = "User Input Recorder Buttons";
			sg1.Items = UIRItems;

			if (sg0.Items != null)
				tg.SubGroups.Add(sg0);
			if (sg1.Items != null)
				tg.SubGroups.Add(sg1);

			return tg;
		}

		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainProductionTestingGroup()
		{
			// One subgroup with a literal caption, holding the roof flag buttons from
			// ProductionTestingItems.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.ProductionTesting;
			sg0.SubGroupText = "ProductionTesting";
			sg0.Items = ProductionTestingItems;

			tg.SubGroups.Add(sg0);

			return tg;
		}

		//. -------------------------------------------------------------------------------------
		private static MenuGroup GetMainValbenixItemsGroup()
		{
			// Subgroups are built as sg0 to sg6 but added in a different order: mass selection,
			// compass, openings, repair/replace, EA objects, layers, then the optional other
			// subgroup. All captions are literal strings rather than resources.
			var tg = new MenuGroup();

			tg.SubGroups = new List<IMenuSubGroup>();

			var sg0 = new SubMenuGroup();
			sg0.SubGroupID = ToolBarGroupID.RemoveRepairSelectionBtn;
			sg0.SubGroupText = "Repair/Replace Selection";
			sg0.Items = ValbenixItemsRemRepSelObjItems;

			var sg1 = new SubMenuGroup();
			sg1.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpMassSelection;
			sg1.SubGroupText = "Select All";
			sg1.Items = ValbenixItemsMassSelectItems;

			var sg2 = new SubMenuGroup();
			sg2.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpCompass;
			sg2.SubGroupText = "Compass Selection";
			sg2.Items = ValbenixItemsCompassItems;

			var sg3 = new SubMenuGroup();
			sg3.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpOpenings;
			sg3.SubGroupText = "Opening Selection";
			sg3.Items = ValbenixItemsOpeningItems;

			var sg4 = new SubMenuGroup();
			sg4.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpEach;
			sg4.SubGroupText = "EA Objects";
			sg4.Items = ValbenixItemsEaObjItems;

			var sg5 = new SubMenuGroup();
			sg5.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpLayers;
			sg5.SubGroupText = "Layers";
			sg5.Items = ValbenixItemsLayerItems;

			// sg6 is built here, and added below, only when ShowValbenixViewerButton is true. Each
			// check reads the HostSettings flag again.
			SubMenuGroup sg6 = null;
			if (ShowValbenixViewerButton)
			{
				sg6 = new SubMenuGroup();
				sg6.SubGroupID = ToolBarGroupID.ValbenixItemsSubGrpOther;
				sg6.SubGroupText = "Other";
				sg6.Items = ValbenixItemsOtherItems;
			}

			tg.SubGroups.Add(sg1);
			tg.SubGroups.Add(sg2);
			tg.SubGroups.Add(sg3);
			tg.SubGroups.Add(sg0);
			tg.SubGroups.Add(sg4);
			tg.SubGroups.Add(sg5);
			if ( ShowValbenixViewerButton)
				tg.SubGroups.Add(sg6);

			return tg;
		}
		/// <summary>
		/// Reads the HostSettings flag on every access; nothing is cached.
		/// </summary>
		private static bool ShowValbenixViewerButton { get { return HostSettings.Debug_ShowValbenixViewerButton; } }

		//. -------------------------------------------------------------------------------------
		public static void setDefaultSubmenuIndex(SubMenuType type, int val)
		{
			// Only the cached DoorItems and WindowItems lists are edited, because every other
			// submenu list is rebuilt on read and a change to it would be lost. Seperator and
			// DoorType select DoorItems, and the three window types select WindowItems. DoorStyle
			// and any other type return with no change, so the door style default stays on Flat.
			IReadOnlyList<IMenuItem> items;
			switch (type)
			{
				case SubMenuType.Seperator:
				case SubMenuType.DoorType:
					items = DoorItems; 
					break;
				case SubMenuType.DoorStyle: 
					return;
				case SubMenuType.WindowType:
				case SubMenuType.WindowStyle:
				case SubMenuType.WindowShape:
					items = WindowItems; 
					break;
				default:
					return;
			}
			// Each entry is cast to MenuItem, which holds for these two lists because they are
			// built only from MenuItem. Only entries whose SubTag.MenuType equals type are
			// touched, and each becomes default exactly when its Index equals val. Worked:
			// (WindowStyle, 3) clears Hung at index 1 and sets Casement at index 3, while
			// WindowType and WindowShape keep their defaults.
			foreach(MenuItem item in items)
			{
				if(item.SubTag.MenuType == type)
				{
					item.IsDefault = false;
					// A val that matches no Index leaves every entry of that type non-default.
					// With type Seperator and val 0, the separator entry in DoorItems is the one
					// marked default.
					if (item.SubTag.Index == val)
						item.IsDefault = true;
				}
			}
		}

		#endregion
		/////////////////////////////////////////////////////////////////////////////////////////
		// PRIVATE

		#region Private
		private static IReadOnlyList<IMenuItem> AerialRoofItems
		{
			// Most getters below build a new list and new MenuItem objects on each read, so edits
			// to one result never reach another. DoorItems and WindowItems are built once and shared.
			get
			{
				// Three normal roof buttons with no submenus: create faces, create roof, and enter
				// slope setting.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_SKYNET_CREATE, "_16.aerial_faces.png", RS.SKYNET_BTN_TIP_CREATE_FACES, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_CREATE_FACES, ""),
					new MenuItem(MESSAGE_ID.SKE_SKYNET_GO, "ToolBars.MainToolBar.roof_sm.png", RS.SKYNET_BTN_TIP_CREATE_ROOF, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_CREATE_ROOF, ""),
					new MenuItem(MESSAGE_ID.SKE_SKYNET_CORRESPOND_ENTER, "_16.slope.png", RS.SKYNET_BTN_TIP_ENTER_SLOPE_SETTER, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_SET_SLOPE, ""),
				};
			}
		}

		/// <summary>
		/// Reuses the break and add-vertex commands, icons and resource text of the main edit
		/// tools, next to aerial-specific rotate and orientation buttons.
		/// </summary>
		private static IReadOnlyList<IMenuItem> AerialToolItems
		{
			get
			{
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_BREAK, "ToolBars.MainToolBar.break_sm.png", RS.EDIT_BTN_TIP_BREAK, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_BREAK, ""),
					new MenuItem(MESSAGE_ID.SKE_ADD_VERTEX, "ToolBars.MainToolBar.addvert_sm.png", RS.EDIT_BTN_TIP_VERTEX, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_VERTEX, ""),
					new MenuItem(MESSAGE_ID.SKE_SKYNET_ROTATE, "_16.aerial_rotate.png", RS.WIRE_AREA_BTN_TIP_ROTATE, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_ROTATE, ""),
					new MenuItem(MESSAGE_ID.SKE_SKYNET_ORIENTATION, "_16.aerial_orient.png", RS.SKYNET_BTN_TIP_ORIENTATION, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_ORIENTATION, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> AerialExitItems
		{
			get
			{
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_SKYNET_EXIT, "_16.aerial_exit.png", RS.SKYNET_BTN_TIP_EXIT_AERIAL, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_EXIT_AERIAL, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> AerialImageItems
		{
			get
			{
				// Download and import buttons. Their Images caption is the only aerial caption
				// that IsAerialSketchSubGrpVisible shows in both slope and normal mode.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_SKYNET_IMAGE_DOWNLOAD, "_16.aerial_images_download.png", RS.MENU_AERIAL_IMAGE_SKYNET_TIP, ButtonType.BTN_NORMAL, RS.MENU_AERIAL_IMAGE_SKYNET, ""),
					new MenuItem(MESSAGE_ID.SKE_IMPORT_SKYNET, "_16.aerial_images_import.png", RS.MENU_IMPORT_SKYNET_TIP, ButtonType.BTN_NORMAL, RS.MENU_IMPORT_SKYNET, ""),
				};
			}
		}


		private static IReadOnlyList<IMenuItem> ImageToolItems
		{
			get
			{
				// SKE_IMAGE_WIND and SKE_IMAGE_WIND_AREA share the wind icon and differ only by
				// message and resource text.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_IMAGE_TEST_SQ, "ToolBars.MainToolBar.rectangle.png", RS.IMAGE_BTN_TIP_TEST_SQ, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_TEST_SQ, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_HAIL, "ToolBars.ImageInspectionToolBar.hail.png", RS.IMAGE_BTN_TIP_HAIL, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_HAIL, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_WIND, "ToolBars.ImageInspectionToolBar.wind.png", RS.IMAGE_BTN_TIP_WIND, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_WIND, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_WIND_AREA, "ToolBars.ImageInspectionToolBar.wind.png", RS.IMAGE_BTN_TIP_WIND_AREA, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_WIND_AREA, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_MARK_REPLACE, "ToolBars.ImageInspectionToolBar.mark_replace.png", RS.IMAGE_BTN_TIP_MARK_REPLACE, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_MARK_REPLACE, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ImageBrowseItems
		{
			get
			{
				// Face browsing and image browsing pairs. Next face uses the down icon and
				// previous face the up icon.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_IMAGE_NEXT_FACE, "ToolBars.MainToolBar.down_sm.png", RS.IMAGE_BTN_TIP_NEXT_FACE, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_NEXT_FACE, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_PREV_FACE, "ToolBars.MainToolBar.up_sm.png", RS.IMAGE_BTN_TIP_PREV_FACE, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_PREV_FACE, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_NEXT_IMAGE, "ToolBars.MainToolBar.next_sm.png", RS.IMAGE_BTN_TIP_NEXT_IMAGE, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_NEXT_IMAGE, ""),
					new MenuItem(MESSAGE_ID.SKE_IMAGE_PREV_IMAGE, "ToolBars.MainToolBar.prev_sm.png", RS.IMAGE_BTN_TIP_PREV_IMAGE, ButtonType.BTN_NORMAL, RS.IMAGE_BTN_TEXT_PREV_IMAGE, ""),
				};
			}
		}


		private static IReadOnlyList<IMenuItem> DebugWallIssues
		{
			get
			{
				// Tags run 0 to 7 in list order, all with SubMenuType.None. Index 1, the
				// DEBUG_BTN_WALL_ISSUES_ALL entry, is the default. setDefaultSubmenuIndex never
				// reaches this list because it is rebuilt on each read.
				return new List<IMenuItem>()
				{
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), false, RS.DEBUG_BTN_WALL_ISSUES_NONE),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), true, RS.DEBUG_BTN_WALL_ISSUES_ALL),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false, RS.DEBUG_BTN_WALL_ISSUES_FREEWALLS),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false, RS.DEBUG_BTN_WALL_ISSUES_GETADJWALL),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false, RS.DEBUG_BTN_WALL_ISSUES_MOVEVERTEX),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 5), false, RS.DEBUG_BTN_WALL_ISSUES_SNAPWALLMOVE),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 6), false, RS.DEBUG_BTN_WALL_ISSUES_SNAPBREAKTOOL),
					new MenuItem(new SubMenuItemTag(SubMenuType.None, 7), false, RS.DEBUG_BTN_WALL_ISSUES_REVERTTOGOODIDS),

				};
			}
		}
		private static IReadOnlyList<IMenuItem> DebugOnlyItems
		{
			get
			{
				// Gated by the same flag as the debug tab, and returns null when the flag is off.
				// Most entries share the generic icon and use one resource string for both tooltip
				// and caption. The wall issues entry is a split button carrying DebugWallIssues as
				// its submenu.
				var showDebugMenu = HostSettings.Debug_ShowSketchDebugMenu;
				if (showDebugMenu)
				{
					return new List<IMenuItem>()
					{
						new MenuItem(MESSAGE_ID.SKE_DEBUG_IDS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_IDS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_IDS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_VERT_POINTS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_VERTEXT_POINTS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_VERTEXT_POINTS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_POLYS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_POLYGONS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_POLYGONS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_NORMALS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_NORMALS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_NORMALS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_ATTACHED, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_ATTACHED, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_ATTACHED, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_LINE_ITEMS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_LINE_ITEMS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_LINE_ITEMS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_CULL_BACK, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_CULL_BACK_FACE, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_CULL_BACK_FACE, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_SHOW_GROUPING, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_GROUPING_TREE, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_GROUPING_TREE, ""),
						new MenuItem(MESSAGE_ID.SKE_MENU_DEBUG_VERTEX_SNAP, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_SNAP_POINTS_LINES, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_SNAP_POINTS_LINES, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_DUMP_SYMBOLS, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_DUMP_SYMBOLS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_DUMP_SYMBOLS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_QUADTREE, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_QUADTREE, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_QUADTREE, ""),
						new MenuItem(MESSAGE_ID.SKE_UIR_RECORD, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_RECORD_EVENTS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_RECORD_EVENTS, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_CHECK_PRICELIST, "ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_CHECK_PRICELIST, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_CHECK_PRICELIST, ""),
				        new MenuItem(MESSAGE_ID.SKE_DEBUG_IMPORT_FLOORPLAN ,"ToolBars.MainToolBar.import.png", RS.IMPORT, ButtonType.BTN_NORMAL, RS.IMPORT, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_EXPORT_FLOORPLAN ,"ToolBars.MainToolBar.export.png", RS.EXPORT_SKETCHDOC, ButtonType.BTN_NORMAL, RS.EXPORT_SKETCHDOC, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_WALLISSUES ,"ToolBars.MainToolBar.room_sm.png", RS.DEBUG_BTN_WALL_ISSUES, ButtonType.BTN_SPLIT, RS.DEBUG_BTN_WALL_ISSUES, DebugWallIssues),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_CORRUPTION_CHECK ,"ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_CORRUPTION_CHECK, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_CORRUPTION_CHECK, ""),
						new MenuItem(MESSAGE_ID.SKE_DEBUG_FIND_OBJECT ,"ToolBars.MainToolBar.icon.png", RS.DEBUG_BTN_FIND_OBJECT, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_FIND_OBJECT, ""),

					};
				}

				return null;
			}
		}


		private static IReadOnlyList<IMenuItem> ProductionTestingItems
		{
			get
			{
				// Captions and tooltips are literal strings, except the exterior entry, which
				// reuses the AERIAL_EXTERIOR caption constant. Changing that constant changes this
				// button's text as well.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_ROOF2_VALLEY_FLAGS, "ToolBars.MainToolBar.icon.png", "Valley", ButtonType.BTN_NORMAL, "Valley", ""),
					new MenuItem(MESSAGE_ID.SKE_ROOF2_INT_FLAGS, "ToolBars.MainToolBar.icon.png", "Interior", ButtonType.BTN_NORMAL, "Interior", ""),
					new MenuItem(MESSAGE_ID.SKE_ROOF2_EXT_FLAGS, "ToolBars.MainToolBar.icon.png", AERIAL_EXTERIOR, ButtonType.BTN_NORMAL, AERIAL_EXTERIOR, ""),
					new MenuItem(MESSAGE_ID.SKE_ROOF2_SHR_FLAGS, "ToolBars.MainToolBar.icon.png", "Shared", ButtonType.BTN_NORMAL, "Shared", ""),
					new MenuItem(MESSAGE_ID.SKE_ROOF2_NONE_FLAGS, "ToolBars.MainToolBar.icon.png", "None", ButtonType.BTN_NORMAL, "None", ""),
					new MenuItem(MESSAGE_ID.SKE_ROOF2_DRAW_ROOF_WALL_FLAG, "ToolBars.MainToolBar.icon.png", "RoofWall", ButtonType.BTN_NORMAL, "RoofWall", ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> UIRItems
		{
			get
			{
				// Play and record buttons. The record entry sends the same message as the record
				// button in DebugOnlyItems.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_UIR_LOAD, "ToolBars.MainToolBar.Play.png", "Play a Recording", ButtonType.BTN_NORMAL, "Play Events", ""),
					new MenuItem(MESSAGE_ID.SKE_UIR_RECORD, "ToolBars.MainToolBar.Record.png", RS.DEBUG_BTN_RECORD_EVENTS, ButtonType.BTN_NORMAL, RS.DEBUG_BTN_RECORD_EVENTS, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> WireAreaToolItems
		{
			get
			{
				// Select, draw line and rotate buttons. The rotate button reuses the aerial rotate
				// icon and message.
				return new List<IMenuItem>()
				{
					new MenuItem(MESSAGE_ID.SKE_SELECT, "ToolBars.MainToolBar.select_sm.png", RS.WIRE_AREA_BTN_SELECT, ButtonType.BTN_NORMAL, RS.WIRE_AREA_BTN_SELECT, ""),
					new MenuItem(MESSAGE_ID.SKE_AREA_DRAW_LINE, "ToolBars.MainToolBar.line.png", RS.WIRE_AREA_BTN_DRAW_LINE, ButtonType.BTN_NORMAL, RS.WIRE_AREA_BTN_DRAW_LINE, ""),
					new MenuItem(MESSAGE_ID.SKE_SKYNET_ROTATE, "_16.aerial_rotate.png", RS.WIRE_AREA_BTN_TIP_ROTATE, ButtonType.BTN_NORMAL, RS.WIRE_AREA_BTN_TEXT_ROTATE, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> SubRoofItems
		{
			get
			{
				// Two-choice submenu nested under the last RoofItems entry, with index 0 as the
				// default.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.SUBROOF_TYPE_UI_NAMES_1),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.SUBROOF_TYPE_UI_NAMES_2),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> RoofItems
		{
			get
			{
				// List position and SubTag.Index differ: the indexes read 0, 1, 2, 3, 4, 9, 5, 6,
				// 8, 7, 10 in order, so code that selects by index has to use SubTag.Index rather
				// than position. Index 10 carries SubRoofItems as a second menu level, and every
				// RoofItems read builds a fresh SubRoofItems too.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.GABLE),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.ROOF_TYPE_UI_NAMES_1),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	RS.ROOF_TYPE_UI_NAMES_2),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	RS.ROOF_TYPE_UI_NAMES_3),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	RS.DUTCH_HIP),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 9), false,	RS.ROOF_TYPE_UI_NAMES_4),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 5), false,	RS.ROOF_TYPE_UI_NAMES_5),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 6), false,	RS.ROOF_TYPE_UI_NAMES_6),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 8), false,	RS.ROOF_TYPE_UI_NAMES_8),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 7), false,	RS.DORMER),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 10), false,	RS.ROOF_TYPE_UI_NAMES_9, SubRoofItems),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> RoomItems
		{
			get
			{
				// Room is the default at index 0; index 1 is the dimension rooms choice.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.ROOM),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.DIMENSION_ROOMS),
				};
			}
		}


		private static IReadOnlyList<IMenuItem> StairItems
		{
			get
			{
				// Seven staircase shapes indexed 0 to 6 in list order, with the custom staircase
				// first and default.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.STAIRCASE_CUSTOM),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.STAIRCASE_REGULAR),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	RS.STAIRCASE_REGULAR_WITH_LANDING),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	RS.STAIRCASE_L_SHAPED),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	RS.STAIRCASE_T_SHAPED),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 5), false,	RS.STAIRCASE_U_SHAPED),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 6), false,	RS.STIARCASE_U_SHAPED_WITH_LANDING),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> AerialManualLinesItems
		{
			get
			{
				// Line kinds for the draw-lines split button, with index 0 as the default. The
				// captions reuse the aerial tooltip resources.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.SKYNET_BTN_TIP_AUTO),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.SKYNET_BTN_TIP_EDGE),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	RS.SKYNET_BTN_TIP_RIDGE),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	RS.SKYNET_BTN_TIP_VALLEY),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	RS.SKYNET_BTN_TIP_HIP),
				};
			}
		}



		/// <summary>
		/// Backing field for the lazily built door submenu. It is null until the first DoorItems
		/// read, then reused for the life of the process, and setDefaultSubmenuIndex edits the
		/// objects it holds.
		/// </summary>
		private static IReadOnlyList<IMenuItem> doorItems;
		/// <summary>
		/// The same list instance is passed as the submenu of the door buttons in
		/// ToolStructureItems, ToolMoreItems1 and ExteriorItems. A default changed through
		/// setDefaultSubmenuIndex therefore shows in all of them.
		/// </summary>
		private static IReadOnlyList<IMenuItem> DoorItems
		{
			get
			{
				// The assignment inside the parentheses both stores and returns the new list, so
				// only the first read builds it. It holds type entries 0 to 6 with Standard as
				// default, a Seperator, then style entries 0 to 4 with Flat as default. Each
				// section keeps its own default.
				return doorItems ?? (doorItems = new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 0), true,		RS.STANDARD),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 1), false,	RS.SKT_DT_BIFOLD),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 2), false,	RS.SKT_DT_SLIDING),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 3), false,	RS.SKT_DT_DUTCH),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 4), false,	RS.SKT_DT_POCKET),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 5), false,	RS.SKT_DT_OVERHEAD),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorType, 6), false,	RS.SKT_DT_GATE),

						new MenuItem(new SubMenuItemTag(SubMenuType.Seperator, 0), false,	""),

						new MenuItem(new SubMenuItemTag(SubMenuType.DoorStyle, 0), true,	RS.SKT_DS_FLAT),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorStyle, 1), false,	RS.SKT_DS_PANEL),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorStyle, 2), false,	RS.SKT_DS_FRENCH),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorStyle, 3), false,	RS.SKT_DS_LOUVER),
						new MenuItem(new SubMenuItemTag(SubMenuType.DoorStyle, 4), false,	RS.SKT_DS_HALF_LOUVER),
				});
			}
		}


		/// <summary>
		/// Cache for WindowItems, filled on the first read the same way as doorItems.
		/// </summary>
		private static IReadOnlyList<IMenuItem> windowItems;
		private static IReadOnlyList<IMenuItem> WindowItems
		{
			get
			{
				// Three sections split by two Seperator entries that both carry index 0. Types
				// default to Standard, styles default to Hung at index 1, and shapes default to
				// the rectangle at index 0. A setDefaultSubmenuIndex call for one window type
				// touches only its own section.
				return windowItems ?? (windowItems = new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 0), true,	RS.STANDARD),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 1), false,	RS.BAY),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 2), false,	RS.BOX),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 3), false,	RS.BOW),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 4), false,	RS.BAYWROOF),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 5), false,	RS.BOXWROOF),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowType, 6), false,	RS.BOWWROOF),

						new MenuItem(new SubMenuItemTag(SubMenuType.Seperator, 0), false,	""),

						new MenuItem(new SubMenuItemTag(SubMenuType.WindowStyle, 0), false,	RS.SKT_WT_FIXED),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowStyle, 1), true,	RS.SKT_WT_HUNG),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowStyle, 2), false,	RS.SKT_WT_HORIZ_SLIDING),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowStyle, 3), false,	RS.SKT_WT_CASEMENT),

						new MenuItem(new SubMenuItemTag(SubMenuType.Seperator, 0), false,	""),

						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 0), true,	RS.SKT_WSH_RECT),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 1), false,	RS.SKT_WSH_FLAT_ARCH),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 2), false,	RS.SKT_WSH_ROUND_ARCH),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 3), false,	RS.SKT_WSH_ROUND),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 4), false,	RS.SKT_WSH_OCTAGON),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 5), false,	RS.SKT_WSH_TRAPEZOID),
						new MenuItem(new SubMenuItemTag(SubMenuType.WindowShape, 6), false,	RS.SKT_WSH_TRIANGLE),
				});
			}

		}

		private static IReadOnlyList<IMenuItem> TemplateItems
		{
			get
			{
				// Six entries indexed 0 to 5. The first five have empty captions; only index 5,
				// the template list entry, has text and is the default.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 5), true,		RS.TEMPLATE_LIST),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> RotationItems
		{
			get
			{
				// Index 0, RS.ROTATE_22_5, is the default. The rotate split buttons in
				// ToolEditItems and ToolMoreItems0 each get their own freshly built copy.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.ROTATE_22_5),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.ROTATE_45),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	RS.ROTATE_90),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	RS.ROTATE_FREE),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	RS.ROTATE_ORTHO),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> OrientationItems
		{
			get
			{
				// Orientation is the default, with elevation second. Only the split orient button
				// in ToolEditItems uses this list, since the orient button in ToolMoreItems0 is a
				// normal button without a submenu.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,	RS.CHANGE_ORIENTATION),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.CHANGE_ELEVATION),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> MacroItems
		{
			get
			{
				// Eleven entries indexed 0 to 10. Ten have empty captions, and index 10 holds the
				// macro list text and is the default.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 2), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 3), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 4), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 5), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 6), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 7), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 8), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 9), false,	""),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 10), true,	RS.MACRO_LIST),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ImportItems
		{
			get
			{
				// Eight entries for a full client and six for standalone, which drops
				// SKE_ONLINE_TEMPLATE and SKE_IMPORT_ROOF_MEASUREMENTS. These use the two-argument
				// constructor, so no icon, tooltip or button type is set.
				if (IsStandaloneClient == false)
				{
					return new List<IMenuItem>()
					{
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF, RS.MENU_IMPORT_ROOF),
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF_AS_WIREFRAME, RS.STR_MENU_IMPORT_ROOF_AS_WIREFRAME),
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF_AS_LINES, RS.STR_MENU_IMPORT_ROOF_AS_LINES),

							  new MenuItem(MESSAGE_ID.SKE_IMPORT_UNDERLAY, RS.MENU_IMPORT_UNDERLAY),
							  new MenuItem(MESSAGE_ID.SKE_ONLINE_TEMPLATE, RS.MENU_ONLINE_TEMPLATE),
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF_MEASUREMENTS, RS.STR_MENU_IMPORT_ROOF_MEASUREMENTS),

							  new MenuItem(MESSAGE_ID.SKE_EXPORT_IMPORT_ROOF_XML, RS.MENU_EXPORT_IMPORT_ROOF_XML),
							  new MenuItem(MESSAGE_ID.SKE_EXPORT_IMPORT_ROOF_AS_LINES, RS.MENU_EXPORT_IMPORT_ROOF_AS_LINES),

					};
				}
				else
				{
					return new List<IMenuItem>()
					{
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF, RS.MENU_IMPORT_ROOF),
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF_AS_WIREFRAME, RS.STR_MENU_IMPORT_ROOF_AS_WIREFRAME),
							  new MenuItem(MESSAGE_ID.SKE_IMPORT_ROOF_AS_LINES, RS.STR_MENU_IMPORT_ROOF_AS_LINES),

							  new MenuItem(MESSAGE_ID.SKE_IMPORT_UNDERLAY, RS.MENU_IMPORT_UNDERLAY),

							  new MenuItem(MESSAGE_ID.SKE_EXPORT_IMPORT_ROOF_XML, RS.MENU_EXPORT_IMPORT_ROOF_XML),
							  new MenuItem(MESSAGE_ID.SKE_EXPORT_IMPORT_ROOF_AS_LINES, RS.MENU_EXPORT_IMPORT_ROOF_AS_LINES),

					};
				}
			}
		}

		private static IReadOnlyList<IMenuItem> ExportItems
		{
			get
			{
				// Five text-only export entries, the same whatever IsStandaloneClient holds.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_EXPORT_DXF, RS.EXPORT_DXF),
						new MenuItem(MESSAGE_ID.SKE_EXPORT_BMP, RS.EXPORT_BMP),
						new MenuItem(MESSAGE_ID.SKE_PRINT_LEVEL, RS.MENU_PRINT_LEVEL),
						new MenuItem(MESSAGE_ID.SKE_EXPORT_ROOF, RS.MENU_EXPORT_ROOF),
						new MenuItem(MESSAGE_ID.SKE_EXPORT_ROOF_ANNOTATION_TO_EXCEL, RS.MENU_EXPORT_ROOF_ANNOTATION_TO_EXCEL),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> EstimateWindowItems
		{
			get
			{
				// Full clients get catalog, item list, symbols, photos and docking reset;
				// standalone keeps only symbols and the docking reset. Each of these messages also
				// has a Ctrl+Shift row in accel.
				if( IsStandaloneClient == false)
				{
					return new List<IMenuItem>()
					{
							  new MenuItem(MESSAGE_ID.SKE_SHOW_CATALOG, RS.ESTIMATE_SEARCH),
							  new MenuItem(MESSAGE_ID.SKE_SHOW_ITEM_LIST, RS.ESTIMATE_ITEM_LIST),
							  new MenuItem(MESSAGE_ID.SKE_SHOW_SYMBOLS, RS.ESTIMATE_SYMBOLS),
							  new MenuItem(MESSAGE_ID.SKE_SHOW_PHOTOS, RS.ESTIMATE_IMAGES),

							  new MenuItem(MESSAGE_ID.SKE_RESET_DOCKING_TO_DEFAULT, RS.ESTIMATE_RESET),
					};

				}
				else
				{
					return new List<IMenuItem>()
					{
							  new MenuItem(MESSAGE_ID.SKE_SHOW_SYMBOLS, RS.ESTIMATE_SYMBOLS),
							  new MenuItem(MESSAGE_ID.SKE_RESET_DOCKING_TO_DEFAULT, RS.ESTIMATE_RESET),
					};
				}
			}
		}

		private static IReadOnlyList<IMenuItem> ViewLoadViewsItems
		{
			get
			{
				// Ten load-view slots and the view list entry. Slots 1 and 2 have resource
				// captions, and slots 3 to 10 are built with empty text.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_1, RS.VIEW_LOAD_DEFAULT_PRINT_VIEW),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_2, RS.VIEW_LOAD_THUMBNAIL_PRINT_VIEW),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_3, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_4, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_5, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_6, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_7, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_8, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_9, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_10, ""),
						new MenuItem(MESSAGE_ID.SKE_VIEW_LIST, RS.VIEW_LOAD_VIEW_LIST),
				};
			}
		}

		/// <summary>
		/// Public and rebuilt on every read. All three SubgroupLabel entries start with IsDefault
		/// false, so a fresh copy has no choice preselected.
		/// </summary>
		public static IReadOnlyList<IMenuItem> SubGroupLabelItems
		{
			get
			{
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.SubgroupLabel, 0), false,	RS.SUBGROUP_NAMES_ONLY),
						new MenuItem(new SubMenuItemTag(SubMenuType.SubgroupLabel, 1), false,	RS.SUBGROUP_ABBREVIATIONS_ONLY),
						new MenuItem(new SubMenuItemTag(SubMenuType.SubgroupLabel, 2), false,	RS.SUBGROUP_BOTH),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> QuickAccessItems
		{
			get
			{
				// Each entry has an icon and tooltip but an empty caption, so these buttons show
				// no text. The last entry sends SKE_RIBBON_BAR_STATE.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT, "ToolBars.MainToolBar.select_sm.png",			RS.QUICK_ACCESS_BTN_SELECT, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_UNDO, "ToolBars.MainToolBar.undo_sm.png",				RS.QUICK_ACCESS_BTN_UNDO, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_COPY, "ToolBars.MainToolBar.copy.png",				RS.QUICK_ACCESS_BTN_COPY, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_PASTE, "ToolBars.MainToolBar.paste.png",				RS.QUICK_ACCESS_BTN_PASTE, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_CUT, "ToolBars.MainToolBar.cut.png",					RS.QUICK_ACCESS_BTN_CUT, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_SHIFT, "ToolBars.MainToolBar.shift_sm.png",			RS.QUICK_ACCESS_BTN_SHIFT, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_CTRL, "ToolBars.MainToolBar.ctrl_sm.png",				RS.QUICK_ACCESS_BTN_CTRL, ButtonType.BTN_NORMAL, "", ""),
						new MenuItem(MESSAGE_ID.SKE_RIBBON_BAR_STATE, "_16.full.png",						    RS.RIBBON_BAR_MINIMIZE, ButtonType.BTN_NORMAL, "", ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolStructureItems
		{
			get
			{
				// The room, roof, stairs, door and window split buttons get their submenu list
				// through the internal list constructor. The normal buttons pass "" and go through
				// the public string constructor, which leaves SubItems null. The wall caption here
				// is STRUCT_BTN_TEXT_EXTERIOR, while ToolMoreItems1 uses STRUCT_BTN_TEXT_WALL.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_ROOM, "ToolBars.MainToolBar.room_sm.png",				RS.STRUCT_BTN_TIP_ROOM, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_ROOM, RoomItems),
						new MenuItem(MESSAGE_ID.SKE_WALL, "ToolBars.MainToolBar.wall_sm.png",				RS.STRUCT_BTN_TIP_WALL, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_EXTERIOR, ""),
						new MenuItem(MESSAGE_ID.SKE_ROOF, "ToolBars.MainToolBar.roof_sm.png",				RS.STRUCT_BTN_TIP_ROOF, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_ROOF, RoofItems),
						new MenuItem(MESSAGE_ID.SKE_STAIRS, "ToolBars.MainToolBar.stairs_sm.png",			RS.STRUCT_BTN_TIP_STAIRCASE, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_STAIRCASE, StairItems),
						new MenuItem(MESSAGE_ID.SKE_DECK, "ToolBars.MainToolBar.deck.png",				RS.STRUCT_BTN_TIP_DECK, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_DECK,""),
						new MenuItem(MESSAGE_ID.SKE_FENCE, "ToolBars.MainToolBar.fence.png",				RS.STRUCT_BTN_TIP_FENCE, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_FENCE, ""),
						new MenuItem(MESSAGE_ID.SKE_DOORWAY, "ToolBars.MainToolBar.door_sm.png",			RS.STRUCT_BTN_TIP_DOORWAY, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_DOORWAY, DoorItems),
						new MenuItem(MESSAGE_ID.SKE_WINDOW, "ToolBars.MainToolBar.window_sm.png",			RS.STRUCT_BTN_TIP_WINDOW, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_WINDOW, WindowItems),
						new MenuItem(MESSAGE_ID.SKE_MISSING_WALL, "ToolBars.MainToolBar.wopen_sm.png",	RS.STRUCT_BTN_TIP_MISSING_WALL, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_MISSING_WALL, ""),
						new MenuItem(MESSAGE_ID.SKE_SNAP_LINE, "ToolBars.ViewToolBar.snap_sm.png",			RS.MORE_BTN_TIP_SNAP_LINE, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_SNAP_LINE, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolEditItems
		{
			get
			{
				// Rotate and orient are split buttons carrying RotationItems and OrientationItems.
				// The other six are normal buttons.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_BREAK, "ToolBars.MainToolBar.break_sm.png",			RS.EDIT_BTN_TIP_BREAK, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_BREAK, ""),
						new MenuItem(MESSAGE_ID.SKE_ADD_VERTEX, "ToolBars.MainToolBar.addvert_sm.png",			RS.EDIT_BTN_TIP_VERTEX, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_VERTEX, ""),
						new MenuItem(MESSAGE_ID.SKE_FLIP_HORIZ, "ToolBars.MainToolBar.flphorz_sm.png",			RS.EDIT_BTN_TIP_FLIP_HORIZ, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLIP_HORIZ, ""),
						new MenuItem(MESSAGE_ID.SKE_FLIP_VERT, "ToolBars.MainToolBar.flpvert_sm.png",		RS.EDIT_BTN_TIPT_FLIP_VERT, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLIP_VERT, ""),
						new MenuItem(MESSAGE_ID.SKE_ROTATE, "ToolBars.MainToolBar.rotate_sm.png",			RS.EDIT_BTN_TIP_ROTATE, ButtonType.BTN_SPLIT, RS.EDIT_BTN_TEXT_ROTATE, RotationItems),
						new MenuItem(MESSAGE_ID.SKE_SCALE, "ToolBars.MainToolBar.scale.png",				RS.EDIT_BTN_TIP_SCALE, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_SCALE, ""),
						new MenuItem(MESSAGE_ID.SKE_ORIENT, "ToolBars.MainToolBar.orient_sm.png",	        RS.EDIT_BTN_TIP_ORIENTATION, ButtonType.BTN_SPLIT, RS.EDIT_BTN_TEXT_ORIENTATION, OrientationItems),
						new MenuItem(MESSAGE_ID.SKE_COVERFLOOR_LAYDIRECTION, "ToolBars.MainToolBar.coverfloor_lay_direction_sm.png",	        RS.EDIT_BTN_TIP_FLOOR_ORIENTATION, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLOOR_ORIENTATION, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolReferenceItems
		{
			get
			{
				// Reference object, area, line and point buttons, plus the split tool.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_REF_OBJECT, "ToolBars.MainToolBar.refobj_sm.png",	RS.REFERENCE_BTN_TIP_BLOCK, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_BLOCK, ""),
						new MenuItem(MESSAGE_ID.SKE_SECTOR, "ToolBars.MainToolBar.sector_sm.png",	RS.REFERENCE_BTN_TIP_AREA, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_AREA, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_LINE, "ToolBars.MainToolBar.refline_sm.png",	RS.REFERENCE_BTN_TIP_LINE, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_LINE, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT, "ToolBars.MainToolBar.refpt_sm.png",	RS.REFERENCE_BTN_TIP_POINT, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_POINT, ""),
						new MenuItem(MESSAGE_ID.SKE_SPLIT, "ToolBars.MainToolBar.splitter.png",	RS.EDIT_BTN_TIP_SPLIT, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_SPLIT, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolMoreItems
		{
			get
			{
				// Two underlay buttons. ToolMoreItems6 repeats them in the SolveLio layout.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT_UNDERLAY, "ToolBars.MainToolBar.selund_sm.png",	RS.MORE_BTN_TIP_UNDERLAY, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_UNDERLAY, ""),
						new MenuItem(MESSAGE_ID.SKE_COPY_EXISTING, "ToolBars.MainToolBar.syncund_sm.png",	RS.MORE_BTN_TIP_EXISTING, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_EXISTING, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ToolMoreItems0
		{
			get
			{
				// Mixes structure, view and edit buttons for the SolveLio layout. Orient here is a
				// normal button without OrientationItems, unlike the one in ToolEditItems.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_ROOF, "ToolBars.MainToolBar.roof_sm.png",				    RS.STRUCT_BTN_TIP_ROOF, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_ROOF, RoofItems),
						new MenuItem(MESSAGE_ID.SKE_SHOW_ROOF_ANNOTATION, "ToolBars.ViewToolBar.roofannotation_sm.png",	    RS.VIEW_BTN_TIP_ROOF_ANNOTATIONS, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_ROOF_ANNOTATIONS, ""),
						new MenuItem(MESSAGE_ID.SKE_SCALE, "ToolBars.MainToolBar.scale.png",	RS.EDIT_BTN_TIP_SCALE, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_SCALE, ""),
						new MenuItem(MESSAGE_ID.SKE_OUTLINE_ONLY, "ToolBars.ViewToolBar.outline_sm.png",	RS.VIEW_BTN_TIP_OUTLINE, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_OUTLINE, ""),
						new MenuItem(MESSAGE_ID.SKE_ROTATE, "ToolBars.MainToolBar.rotate_sm.png",			    RS.EDIT_BTN_TIP_ROTATE, ButtonType.BTN_SPLIT, RS.EDIT_BTN_TEXT_ROTATE, RotationItems),
						new MenuItem(MESSAGE_ID.SKE_ORIENT, "ToolBars.MainToolBar.orient_sm.png",	RS.EDIT_BTN_TIP_ORIENTATION, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_ORIENTATION, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ToolMoreItems1
		{
			get
			{
				// Twelve buttons that combine ToolStructureItems and ToolEditItems entries for the
				// compact layout. The door and window splits share the cached submenu lists.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_ROOM, "ToolBars.MainToolBar.room_sm.png",				RS.STRUCT_BTN_TIP_ROOM, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_ROOM, RoomItems),
						new MenuItem(MESSAGE_ID.SKE_WALL, "ToolBars.MainToolBar.wall_sm.png",				RS.STRUCT_BTN_TIP_WALL, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_WALL, ""),
						new MenuItem(MESSAGE_ID.SKE_DOORWAY, "ToolBars.MainToolBar.door_sm.png",			RS.STRUCT_BTN_TIP_DOORWAY, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_DOORWAY, DoorItems),
						new MenuItem(MESSAGE_ID.SKE_WINDOW, "ToolBars.MainToolBar.window_sm.png",			RS.STRUCT_BTN_TIP_WINDOW, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_WINDOW, WindowItems),
						new MenuItem(MESSAGE_ID.SKE_MISSING_WALL, "ToolBars.MainToolBar.wopen_sm.png",				RS.STRUCT_BTN_TIP_MISSING_WALL, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_MISSING_WALL, ""),
						new MenuItem(MESSAGE_ID.SKE_SNAP_LINE, "ToolBars.ViewToolBar.snap_sm.png",			RS.MORE_BTN_TIP_SNAP_LINE, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_SNAP_LINE, ""),
						new MenuItem(MESSAGE_ID.SKE_BREAK, "ToolBars.MainToolBar.break_sm.png",			RS.EDIT_BTN_TIP_BREAK, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_BREAK, ""),
						new MenuItem(MESSAGE_ID.SKE_ADD_VERTEX, "ToolBars.MainToolBar.addvert_sm.png",		RS.EDIT_BTN_TIP_VERTEX, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_VERTEX, ""),
						new MenuItem(MESSAGE_ID.SKE_FLIP_HORIZ, "ToolBars.MainToolBar.flphorz_sm.png",		RS.EDIT_BTN_TIP_FLIP_HORIZ, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLIP_HORIZ, ""),
						new MenuItem(MESSAGE_ID.SKE_FLIP_VERT, "ToolBars.MainToolBar.flpvert_sm.png",		RS.EDIT_BTN_TIPT_FLIP_VERT, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLIP_VERT, ""),
						new MenuItem(MESSAGE_ID.SKE_STAIRS, "ToolBars.MainToolBar.stairs_sm.png",			RS.STRUCT_BTN_TIP_STAIRCASE, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_STAIRCASE, StairItems),
						new MenuItem(MESSAGE_ID.SKE_ROOM_UNDER_FILTER, "ToolBars.ViewToolBar.understair.png",			RS.VIEW_BTN_TIP_ROOM_BELOW_STAIR, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_ROOM_BELOW_STAIR, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ToolMoreItems2
		{
			get
			{
				// Calculation toggle and flooring buttons. The flooring cuts entry also appears in
				// OptionsSettingsItems for full clients.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_CALC_MODE, "ToolBars.MainToolBar.toggle_calculations_on.png", RS.ESTIMATE_BTN_TIP_TOGGLE_CALCULATION, ButtonType.BTN_NORMAL, RS.ESTIMATE_BTN_TEXT_TOGGLE_CALCULATION, ""),
						new MenuItem(MESSAGE_ID.SKE_COVERFLOOR_LAYDIRECTION, "ToolBars.MainToolBar.coverfloor_lay_direction_sm.png", RS.EDIT_BTN_TIP_FLOOR_ORIENTATION, ButtonType.BTN_NORMAL, RS.EDIT_BTN_TEXT_FLOOR_ORIENTATION, ""),
						new MenuItem(MESSAGE_ID.SKE_SHOW_FLOORING_CUTS_WINDOW, "ToolBars.ViewToolBar.sm_show_carpet_window.png", RS.VIEW_BTN_TIP_FLOORING_CUT, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_FLOORING_CUT, ""),
						new MenuItem(MESSAGE_ID.SKE_SHOW_FLOORING, "ToolBars.ViewToolBar.sm_show_carpet.png", RS.VIEW_BTN_TIP_FLOORING_OVERLAY, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_FLOORING_OVERLAY, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ToolMoreItems3
		{
			get
			{
				// Framing, bearing wall, deck, fence and footings buttons. SKE_BEARING's accel row
				// is the one whose modifier value is not built from CTRL_KEY or SHIFT_KEY.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SHOW_FRAMING, "ToolBars.ViewToolBar.sm_framing.png", RS.VIEW_BTN_TIP_FRAMING, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_FRAMING, ""),
						new MenuItem(MESSAGE_ID.SKE_BEARING, "ToolBars.ViewToolBar.bearing.png", RS.VIEW_BTN_TIP_BEARING_WALL, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_BEARING_WALL, ""),
						new MenuItem(MESSAGE_ID.SKE_DECK, "ToolBars.MainToolBar.deck.png",				    RS.STRUCT_BTN_TIP_DECK, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_DECK,""),
						new MenuItem(MESSAGE_ID.SKE_FENCE, "ToolBars.MainToolBar.fence.png",				    RS.STRUCT_BTN_TIP_FENCE, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_FENCE, ""),
						new MenuItem(MESSAGE_ID.SKE_SHOW_FOOTINGS, "ToolBars.ViewToolBar.sm_footings.png", RS.VIEW_BTN_TIP_FOOTINGS, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_FOOTINGS, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolMoreItems4
		{
			get
			{
				// Five entries for a full client and two, macros and properties, for standalone.
				// Inspect and both template buttons are dropped.
				if (IsStandaloneClient == false)
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_INSPECT, "ToolBars.MainToolBar.inspect_sm.png",	RS.MORE_BTN_TIP_INSPECT, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_INSPECT, ""),
							new MenuItem(MESSAGE_ID.SKE_MACRO_SMARTLIST, "ToolBars.MainToolBar.macro.png",	RS.ESTIMATE_BTN_TIP_MACROS, ButtonType.BTN_SPLIT, RS.ESTIMATE_BTN_TEXT_MACROS, MacroItems),
							new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "ToolBars.MainToolBar.properties.png", RS.QUICK_ACCESS_BTN_PROPERTIES, ButtonType.BTN_NORMAL,RS.QUICK_ACCESS_BTN_PROPERTIES, ""),
							new MenuItem(MESSAGE_ID.SKE_LOAD_TEMPLATE, "ToolBars.MainToolBar.template_sm.png", RS.TEMPLATE_BTN_TIP_LOAD, ButtonType.BTN_SPLIT, RS.TEMPLATE_BTN_TEXT_LOAD, TemplateItems),
							new MenuItem(MESSAGE_ID.SKE_SAVE_TEMPLATE, "ToolBars.MainToolBar.savetemplate_sm.png", RS.TEMPLATE_BTN_TIP_SAVE, ButtonType.BTN_NORMAL, RS.TEMPLATE_BTN_TEXT_SAVE, ""),

					};

				}
				else
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_MACRO_SMARTLIST, "ToolBars.MainToolBar.macro.png",	RS.ESTIMATE_BTN_TIP_MACROS, ButtonType.BTN_SPLIT, RS.ESTIMATE_BTN_TEXT_MACROS, MacroItems),
							new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "ToolBars.MainToolBar.properties.png", RS.QUICK_ACCESS_BTN_PROPERTIES, ButtonType.BTN_NORMAL,RS.QUICK_ACCESS_BTN_PROPERTIES, ""),
					};
				}

			}
		}

		private static IReadOnlyList<IMenuItem> ToolMoreItems5
		{
			get
			{
				// Text annotation plus the reference object, area, line, point and shape buttons.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_TEXT, "ToolBars.MainToolBar.text_sm.png",	RS.ANNOTATION_BTN_TIP_TEXT, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_TEXT, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_OBJECT, "ToolBars.MainToolBar.refobj_sm.png",	RS.REFERENCE_BTN_TIP_BLOCK, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_BLOCK, ""),
						new MenuItem(MESSAGE_ID.SKE_SECTOR, "ToolBars.MainToolBar.sector_sm.png",	RS.REFERENCE_BTN_TIP_AREA, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_AREA, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_LINE, "ToolBars.MainToolBar.refline_sm.png",	RS.REFERENCE_BTN_TIP_LINE, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_LINE, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT, "ToolBars.MainToolBar.refpt_sm.png",	RS.REFERENCE_BTN_TIP_POINT, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_POINT, ""),
						new MenuItem(MESSAGE_ID.SKE_SHAPE, "ToolBars.MainToolBar.shape_sm.png",	RS.REFERENCE_BTN_TIP_SHAPE, ButtonType.BTN_NORMAL, RS.REFERENCE_BTN_TEXT_SHAPE, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ToolMoreItems6
		{
			get
			{
				// Select uses the aerial select tooltip and the wire area caption resource, the
				// same pair AerialSelectItems uses.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT, "ToolBars.MainToolBar.select_sm.png", RS.SKYNET_BTN_TIP_ENTER_SELECT_OP , ButtonType.BTN_NORMAL, RS.WIRE_AREA_BTN_SELECT, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_UNDERLAY, "ToolBars.MainToolBar.selund_sm.png",	RS.MORE_BTN_TIP_UNDERLAY, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_UNDERLAY, ""),
						new MenuItem(MESSAGE_ID.SKE_COPY_EXISTING, "ToolBars.MainToolBar.syncund_sm.png",	RS.MORE_BTN_TIP_EXISTING, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_EXISTING, ""),
						new MenuItem(MESSAGE_ID.SKE_COPY, "ToolBars.MainToolBar.copy.png", RS.QUICK_ACCESS_BTN_COPY, ButtonType.BTN_NORMAL, RS.QUICK_ACCESS_BTN_COPY, ""),
						new MenuItem(MESSAGE_ID.SKE_PASTE, "ToolBars.MainToolBar.paste.png", RS.QUICK_ACCESS_BTN_PASTE, ButtonType.BTN_NORMAL, RS.QUICK_ACCESS_BTN_PASTE, ""),
						new MenuItem(MESSAGE_ID.SKE_CUT, "ToolBars.MainToolBar.cut.png", RS.QUICK_ACCESS_BTN_CUT, ButtonType.BTN_NORMAL, RS.QUICK_ACCESS_BTN_CUT, ""),
						new MenuItem(MESSAGE_ID.SKE_UNDO, "ToolBars.MainToolBar.undo_sm.png", RS.QUICK_ACCESS_BTN_UNDO, ButtonType.BTN_NORMAL, RS.QUICK_ACCESS_BTN_UNDO, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> AnnotationToolItems
		{
			get
			{
				// Seven annotation drawing tools. Most of their messages have single-key or Shift
				// rows in accel.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_TEXT, "ToolBars.MainToolBar.text_sm.png",				RS.ANNOTATION_BTN_TIP_TEXT, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_TEXT, ""),
						new MenuItem(MESSAGE_ID.SKE_LINE, "ToolBars.MainToolBar.line.png",				RS.ANNOTATION_BTN_TIP_LINE, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_LINE, ""),
						new MenuItem(MESSAGE_ID.SKE_ARROW, "ToolBars.MainToolBar.arrow_sm.png",				RS.ANNOTATION_BTN_TIP_ARROW, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_ARROW, ""),
						new MenuItem(MESSAGE_ID.SKE_RECT, "ToolBars.MainToolBar.rectangle.png",			RS.ANNOTATION_BTN_TIP_RECTANGLE, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_RECTANGLE, ""),
						new MenuItem(MESSAGE_ID.SKE_ELLIPSE, "ToolBars.MainToolBar.circle.png",			RS.ANNOTATION_BTN_TIP_ELLIPSE, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_ELLIPSE, ""),
						new MenuItem(MESSAGE_ID.SKE_FREE_FORM, "ToolBars.MainToolBar.free_form.png",		RS.ANNOTATION_BTN_TIP_FREEFORM, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_FREEFORM, ""),
						new MenuItem(MESSAGE_ID.SKE_FILL, "ToolBars.MainToolBar.paint_bucket.png",		RS.ANNOTATION_BTN_TIP_FILL, ButtonType.BTN_NORMAL, RS.ANNOTATION_BTN_TEXT_FILL, ""),

				};
			}
		}

		private static IReadOnlyList<IMenuItem> AnnotationPropertyItems
		{
			get
			{
				// Two color pickers and a line width control, each picked by its ButtonType. The
				// pen color entry uses one resource for both tooltip and caption.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_FILL_COLOR, "ToolBars.MainToolBar.paint_bucket_fill.png",	RS.ANNOT_PROP_FILL_COLOR_TIP, ButtonType.BTN_COLOR_PICKER, RS.ANNOT_PROP_FILL_COLOR, ""),
						new MenuItem(MESSAGE_ID.SKE_PEN_COLOR, "ToolBars.MainToolBar.line_color.png",		RS.ANNOT_PROP_LINE_COLOR, ButtonType.BTN_COLOR_PICKER, RS.ANNOT_PROP_LINE_COLOR, ""),
						new MenuItem(MESSAGE_ID.SKE_LINE_WIDTH, "ToolBars.MainToolBar.line_width.png",		RS.ANNOT_PROP_LINE_WIDTH_TIP, ButtonType.BTN_LINE_WIDTH, RS.ANNOT_PROP_LINE_WIDTH, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> OptionsSettingsItems
		{
			get
			{
				// Four entries for a full client; standalone keeps only the preferences button.
				if(IsStandaloneClient == false)
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_DOC_PREFERENCES, "ToolBars.MainToolBar.sketch_preferences.png",	RS.ESTIMATE_BTN_TIP_PREFERENCES, ButtonType.BTN_NORMAL, RS.ESTIMATE_BTN_TEXT_PREFERENCES, ""),
							new MenuItem(MESSAGE_ID.SKE_SHOW_FLOORING_CUTS_WINDOW, "ToolBars.ViewToolBar.sm_show_carpet_window.png", RS.VIEW_BTN_TIP_FLOORING_CUT, ButtonType.BTN_NORMAL, RS.VIEW_BTN_TEXT_FLOORING_CUT, ""),
							new MenuItem(MESSAGE_ID.SKE_INSPECT, "ToolBars.MainToolBar.inspect_sm.png",	RS.MORE_BTN_TIP_INSPECT, ButtonType.BTN_NORMAL, RS.MORE_BTN_TEXT_INSPECT, ""),
							new MenuItem(MESSAGE_ID.SKE_CALC_MODE, "ToolBars.MainToolBar.toggle_calculations_on.png", RS.ESTIMATE_BTN_TIP_TOGGLE_CALCULATION, ButtonType.BTN_NORMAL, RS.ESTIMATE_BTN_TEXT_TOGGLE_CALCULATION, ""), 
					};
				}
				else
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_DOC_PREFERENCES, "ToolBars.MainToolBar.sketch_preferences.png",	RS.ESTIMATE_BTN_TIP_PREFERENCES, ButtonType.BTN_NORMAL, RS.ESTIMATE_BTN_TEXT_PREFERENCES, ""),

					};

				}
			}
		}

		private static IReadOnlyList<IMenuItem> OptionsSettings2Items
		{
			get
			{

				// Five entries for a full client and two, export and import, for standalone. Both
				// are dropdowns, and the ImportItems list built here branches on
				// IsStandaloneClient as well.
				if (IsStandaloneClient == false)
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_LOAD_TEMPLATE, "ToolBars.MainToolBar.template_sm.png", RS.TEMPLATE_BTN_TIP_LOAD, ButtonType.BTN_SPLIT, RS.TEMPLATE_BTN_TEXT_LOAD, TemplateItems),
							new MenuItem(MESSAGE_ID.SKE_SAVE_TEMPLATE, "ToolBars.MainToolBar.savetemplate_sm.png", RS.TEMPLATE_BTN_TIP_SAVE, ButtonType.BTN_NORMAL, RS.TEMPLATE_BTN_TEXT_SAVE, ""),
							new MenuItem(MESSAGE_ID.SKE_EXPORT, "ToolBars.MainToolBar.export.png", RS.ESTIMATE_BTN_TIP_EXPORT, ButtonType.BTN_DROPDOWN , RS.ESTIMATE_BTN_TEXT_EXPORT, ExportItems),
							new MenuItem(MESSAGE_ID.SKE_IMPORT, "ToolBars.MainToolBar.import.png", RS.ESTIMATE_BTN_TIP_IMPORT, ButtonType.BTN_DROPDOWN , RS.ESTIMATE_BTN_TEXT_IMPORT, ImportItems),
							new MenuItem(MESSAGE_ID.SKE_MACRO_SMARTLIST, "ToolBars.MainToolBar.macro.png",	RS.ESTIMATE_BTN_TIP_MACROS, ButtonType.BTN_SPLIT, RS.ESTIMATE_BTN_TEXT_MACROS, MacroItems),

					};
				}
				else
				{
					return new List<IMenuItem>()
					{
							new MenuItem(MESSAGE_ID.SKE_EXPORT, "ToolBars.MainToolBar.export.png", RS.ESTIMATE_BTN_TIP_EXPORT, ButtonType.BTN_DROPDOWN , RS.ESTIMATE_BTN_TEXT_EXPORT, ExportItems),
							new MenuItem(MESSAGE_ID.SKE_IMPORT, "ToolBars.MainToolBar.import.png", RS.ESTIMATE_BTN_TIP_IMPORT, ButtonType.BTN_DROPDOWN , RS.ESTIMATE_BTN_TEXT_IMPORT, ImportItems),
					};

				}
			}
		}

		private static IReadOnlyList<IMenuItem> OptionsTextItems
		{
			get
			{
				// The subgroup labeling entry is BTN_NORMAL yet receives SubGroupLabelItems
				// through the internal list constructor. It therefore has a submenu without being
				// a split or dropdown type.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_MENU_SPECIAL_MSR_ROUNDING, "ToolBars.MainToolBar.measurements.png", RS.MEASUREMENT_ROUNDING , ButtonType.BTN_NORMAL, RS.MEASUREMENTS, ""),
						new MenuItem(MESSAGE_ID.SKE_MENU_SPECIAL_FONT, "ToolBars.MainToolBar.font_size.png", RS.FONT_SIZE_TOOLTIP , ButtonType.BTN_NORMAL, RS.FONT_SIZE, ""),
						new MenuItem(MESSAGE_ID.SKE_MENU_SPECIAL_SUBGROUP_LABEL, "ToolBars.MainToolBar.subgroup_labeling.png", RS.SUBGROUP_LABELING_TOOLTIP , ButtonType.BTN_NORMAL, RS.SUBGROUP_LABELING, SubGroupLabelItems),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> OptionsMoreItems
		{
			get
			{
				// Visible windows and load view are dropdowns over EstimateWindowItems and
				// ViewLoadViewsItems.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_ESTIMATING_WINDOWS, "ToolBars.MainToolBar.visible_windows.png", RS.MORE_VIEW_BTN_VISIBLE_WINDOWS , ButtonType.BTN_DROPDOWN, RS.MORE_VIEW_BTN_VISIBLE_WINDOWS, EstimateWindowItems),
						new MenuItem(MESSAGE_ID.SKE_TOGGLE_FULLSCREEN, "ToolBars.MainToolBar.fullscreen_sm.png", RS.MORE_VIEW_BTN_TIP_FULLSCREEN , ButtonType.BTN_NORMAL, RS.MORE_VIEW_BTN_TEXT_FULLSCREEN, ""),
						new MenuItem(MESSAGE_ID.SKE_SAVE_VIEW, "ToolBars.MainToolBar.save_view.png", RS.MORE_VIEW_BTN_TIP_SAVE_VIEW , ButtonType.BTN_NORMAL, RS.MORE_VIEW_BTN_TEXT_SAVE_VIEW, ""),
						new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW_FLAG, "ToolBars.MainToolBar.load_view.png", RS.MORE_VIEW_BTN_LOAD_VIEW_TIP , ButtonType.BTN_DROPDOWN, RS.MORE_VIEW_BTN_LOAD_VIEW, ViewLoadViewsItems),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> AerialSelectItems
		{
			get
			{
				// One select button using the aerial select tooltip.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT, "ToolBars.MainToolBar.select_sm.png",	RS.SKYNET_BTN_TIP_ENTER_SELECT_OP, ButtonType.BTN_NORMAL, RS.WIRE_AREA_BTN_SELECT, ""),
				};
			}
		}


		private static IReadOnlyList<IMenuItem> AerialLinesItems
		{
			get
			{
				// The draw lines split button uses one resource for both tooltip and caption and
				// carries AerialManualLinesItems as its submenu.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SKYNET_CROP, "_16.crop.png", RS.SKYNET_BTN_TIP_ENTER_CROP_OP, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_CROP, ""),
						new MenuItem(MESSAGE_ID.SKE_SKYNET_PERIMETER, "_16.perimeter_finder.png", RS.SKYNET_BTN_TIP_FIND_PERIMETER_LINES, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_FIND_PERIMETER_LINES, ""),
						new MenuItem(MESSAGE_ID.SKE_SKYNET_INTERIOR_LINES, "_16.interior_finder.png", RS.SKYNET_BTN_TIP_FIND_INTERIOR_LINES, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_FIND_INTERIOR_LINES, ""),
						new MenuItem(MESSAGE_ID.SKE_SKYNET_DRAW_LINES, "_16.aerial_ridge.png", RS.SKYNET_BTN_TIP_DRAW_LINES, ButtonType.BTN_SPLIT, RS.SKYNET_BTN_TIP_DRAW_LINES, AerialManualLinesItems),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> SlopeSetterItems
		{
			get
			{
				// Shown only in slope mode, through the Slope caption. Holds the reset and exit
				// buttons for slope setting.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SKYNET_CORRESPONDENCE_RESET, "_16.slope.png", RS.MENU_SKYNET_CORRESPONDENCE_SELECT, ButtonType.BTN_NORMAL, RS.MENU_SKYNET_CORRESPONDENCE_SELECT, ""),
						new MenuItem(MESSAGE_ID.SKE_SKYNET_CORRESPOND_EXIT, "_16.aerial_exit.png", RS.SKYNET_BTN_TIP_EXIT_SLOPE, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TEXT_EXIT_SLOPE, ""),
				};
			}
		}




		/// <summary>
		/// Nine text-only entries. Each message also has a Shift+digit row in accel, D1 to D9 in
		/// this same order. Worked: for SKE_VIEW_LEFT, D4 maps to "4" in GetKeyText, and the Shift
		/// text is put in front.
		/// </summary>
		public static IReadOnlyList<IMenuItem> ViewIn3DItems
		{
			get
			{
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_VIEW_TOP, RS.MENU_VIEW_TOP),
						new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT, RS.MENU_VIEW_FRONT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_BACK, RS.MENU_VIEW_BACK),
						new MenuItem(MESSAGE_ID.SKE_VIEW_LEFT, RS.MENU_VIEW_LEFT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_RIGHT, RS.MENU_VIEW_RIGHT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT_LEFT, RS.MENU_FRONT_LEFT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT_RIGHT, RS.MENU_FRONT_RIGHT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_BACK_LEFT, RS.MENU_BACK_LEFT),
						new MenuItem(MESSAGE_ID.SKE_VIEW_BACK_RIGHT, RS.MENU_BACK_RIGHT),
				};
			}
		}


		private static IReadOnlyList<IMenuItem> ExteriorItems
		{
			get
			{
				// Door, window and missing wall buttons. The door and window splits share the
				// cached submenus with the main structure tools.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_DOORWAY, "ToolBars.MainToolBar.door_sm.png",			RS.STRUCT_BTN_TIP_DOORWAY, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_DOORWAY, DoorItems),
						new MenuItem(MESSAGE_ID.SKE_WINDOW, "ToolBars.MainToolBar.window_sm.png",			RS.STRUCT_BTN_TIP_WINDOW, ButtonType.BTN_SPLIT, RS.STRUCT_BTN_TEXT_WINDOW, WindowItems),
						new MenuItem(MESSAGE_ID.SKE_MISSING_WALL, "ToolBars.MainToolBar.wopen_sm.png",				RS.STRUCT_BTN_TIP_MISSING_WALL, ButtonType.BTN_NORMAL, RS.STRUCT_BTN_TEXT_MISSING_WALL, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> LevelSliceItems
		{
			get
			{
				// Enter level slice and apply slice buttons. Each uses its resource both as
				// tooltip and caption.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_EXTERIOR_LEVEL_SLICE, "_16.oblique_enter.png", RS.SKYNET_BTN_TIP_LEVEL_SLICE, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TIP_LEVEL_SLICE, ""),
						new MenuItem(MESSAGE_ID.SKE_EXTERIOR_APPLY_SLICE, "ToolBars.MainToolBar.room_sm.png", RS.SKYNET_BTN_TIP_LEVEL_SLICE_APPLY, ButtonType.BTN_NORMAL, RS.SKYNET_BTN_TIP_LEVEL_SLICE_APPLY, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> WallItems
		{
			get
			{
				// Wall is the default choice, with exterior second.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true,		RS.STRUCT_BTN_TEXT_WALL),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false,	RS.STRUCT_BTN_TEXT_EXTERIOR),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> CreateRoofItems
		{
			get
			{
				// Create roof is the default choice, with create wire frame second.
				return new List<IMenuItem>()
				{
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 0), true, RS.SKYNET_BTN_TEXT_CREATE_ROOF),
						new MenuItem(new SubMenuItemTag(SubMenuType.None, 1), false, RS.SKYNET_BTN_TEXT_CREATE_ROOF_WIRE_FRAME),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ValbenixItemsRemRepSelObjItems
		{
			get
			{
				// Four selection marking actions: repair, replace, unknown and none.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_REPAIR_SELECTION, "ToolBars.MainToolBar.repair.png",		RS.VALBENIX_ITEMS_REPAIR_SELECTION_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_REPAIR_SELECTION, ""),
						new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_REPLACE_SELECTION, "ToolBars.MainToolBar.replace.png",	RS.VALBENIX_ITEMS_REPLACE_SELECTION_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_REPLACE_SELECTION, ""),
						new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_UNKNOWN_SELECTION, "ToolBars.MainToolBar.unknown.png",	RS.VALBENIX_ITEMS_UNKNOWN_SELECTION_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_UNKNOWN_SELECTION, ""),
						new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_NONE_SELECTION, "ToolBars.MainToolBar.none.png",		RS.VALBENIX_ITEMS_NONE_SELECTION_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_NONE_SELECTION, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ValbenixItemsMassSelectItems
		{
			get
			{
				// Two select-all buttons. The faces entry's caption reuses the filter roof
				// resource from the layers list.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT_ALL_FACES, "ToolBars.MainToolBar.roof_sm.png", RS.VALBENIX_ITEMS_SELECT_FACES_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_ALL_MATERIAL_SHAPES, "ToolBars.MainToolBar.perimeter.png", RS.VALBENIX_ITEMS_SELECT_EXTERIOR_SURFACES_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_ELEVATIONS, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ValbenixItemsCompassItems
		{
			get
			{
				// Eight entries: four compass directions, then back, front, right and left side
				// selections.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT_NORTH_OBJS, "ToolBars.MainToolBar.north.png", RS.VALBENIX_ITEMS_NORTH_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_NORTH, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_SOUTH_OBJS, "ToolBars.MainToolBar.south.png", RS.VALBENIX_ITEMS_SOUTH_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_SOUTH, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_EAST_OBJS, "ToolBars.MainToolBar.east.png", RS.VALBENIX_ITEMS_EAST_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_EAST, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_WEST_OBJS, "ToolBars.MainToolBar.west.png", RS.VALBENIX_ITEMS_WEST_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_WEST, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_BACK_MATERIAL_SHAPES, "ToolBars.MainToolBar.rear.png", RS.VALBENIX_ITEMS_BACK_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_BACK, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_FRONT_MATERIAL_SHAPES, "ToolBars.MainToolBar.front.png", RS.VALBENIX_ITEMS_FRONT_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FRONT, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_RIGHT_MATERIAL_SHAPES, "ToolBars.MainToolBar.right.png", RS.VALBENIX_ITEMS_RIGHT_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_RIGHT, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_LEFT_MATERIAL_SHAPES, "ToolBars.MainToolBar.left.png", RS.VALBENIX_ITEMS_LEFT_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_LEFT, ""),
				};
			}
		}
		private static IReadOnlyList<IMenuItem> ValbenixItemsOpeningItems
		{
			get
			{
				// Select all windows and select all doors.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_SELECT_ALL_WINDOWS, "ToolBars.MainToolBar.windows.png", RS.VALBENIX_ITEMS_WINDOWS_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_WINDOWS, ""),
						new MenuItem(MESSAGE_ID.SKE_SELECT_ALL_DOORS, "ToolBars.MainToolBar.door.png", RS.VALBENIX_ITEMS_DOORS_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_DOORS, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ValbenixItemsEaObjItems
		{
			get
			{
				// Six point items (vents, tube, satellite, AC) followed by two line items (ridge
				// vent, gutter).
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_VENT_PIPEJACK, "ToolBars.MainToolBar.vent.png", RS.VALBENIX_ITEMS_VENT_PIPEJACK_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_VENT_PIPEJACK, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_VENT_EXHAUST, "ToolBars.MainToolBar.exhaust_vent.png", RS.VALBENIX_ITEMS_VENT_EXHAUST_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_VENT_EXHAUST, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_VENT_ATTIC, "ToolBars.MainToolBar.turtle_vent.png", RS.VALBENIX_ITEMS_VENT_ATTIC_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_VENT_ATTIC, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_REF_TUBE, "ToolBars.MainToolBar.reflective_tube.png", RS.VALBENIX_ITEMS_REF_TUBE_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_REF_TUBE, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_SAT, "ToolBars.MainToolBar.satellite.png", RS.VALBENIX_ITEMS_SATELLITE_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_SATELLITE, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_POINT_AC, "ToolBars.MainToolBar.ac.png", RS.VALBENIX_ITEMS_AC_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_AC, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_LINE_RIDGE_VENT, "ToolBars.MainToolBar.ridgevent.png", RS.VALBENIX_ITEMS_RIDGE_VENT_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_RIDGE_VENT, ""),
						new MenuItem(MESSAGE_ID.SKE_REF_LINE_GUTTER, "ToolBars.MainToolBar.raingutter.png", RS.VALBENIX_ITEMS_GUTTER_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_GUTTER, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ValbenixItemsLayerItems
		{
			get
			{
				// Four layer filters, ending with show all.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_FILTER_ROOF_AND_ROOF_OBJS, "ToolBars.MainToolBar.roof_view.png", RS.VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS, ""),
						new MenuItem(MESSAGE_ID.SKE_FILTER_ROOF_AND_WALLS, "ToolBars.MainToolBar.roof_walls.png", RS.VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS, ""),
						new MenuItem(MESSAGE_ID.SKE_FILTER_WALLS_AND_EXT, "ToolBars.MainToolBar.exterior_view.png", RS.VALBENIX_ITEMS_FILTER_WALLS_AND_EXT_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_WALLS_AND_EXT, ""),
						new MenuItem(MESSAGE_ID.SKE_FILTER_SHOW_ALL, "ToolBars.MainToolBar.other_view.png", RS.VALBENIX_ITEMS_FILTER_SHOW_ALL_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_FILTER_SHOW_ALL, ""),
				};
			}
		}

		private static IReadOnlyList<IMenuItem> ValbenixItemsOtherItems
		{
			get
			{
				// The single property viewer button, only shown when ShowValbenixViewerButton is
				// true.
				return new List<IMenuItem>()
				{
						new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_PROPERTY_VIEWER, "ToolBars.MainToolBar.property_viewer.png", RS.VALBENIX_ITEMS_PROPERTY_VIEWER_TOOLTIP, ButtonType.BTN_NORMAL, RS.VALBENIX_ITEMS_PROPERTY_VIEWER, ""),
				};


			}
		}

		//--------------
		public class MenuGroup : IMenuGroup
		{
			/// <summary>
			/// Set by GetMainGroups after the builder returns. It is not unique, since the tool
			/// group and the options group share ToolBarGrpTools.
			/// </summary>
			public ToolBarGroupID GroupID { get; set; }

			public string GroupText { get; set; }

			/// <summary>
			/// The builders here always assign a new list before adding to it; a MenuGroup created
			/// elsewhere starts with SubGroups null.
			/// </summary>
			public List<IMenuSubGroup> SubGroups { get; set; }
		}
		//--------------
		public class SubMenuGroup : IMenuSubGroup
		{
			public ToolBarGroupID SubGroupID { get; set; }

			public string SubGroupText { get; set; }

			/// <summary>
			/// Holds the list returned by one getter read, so it is a private copy except for the
			/// cached door and window lists inside it. It may be null, as DebugOnlyItems returns;
			/// GetMainDebugGroup skips that case.
			/// </summary>
			public IReadOnlyList<IMenuItem> Items { get; set; }
		}

		//. ----------------------------------------------------------------------------------------
		public class SubMenuItemTag : ISubMenuItemTag
		{
			/// <summary>
			/// The section a submenu entry belongs to, which setDefaultSubmenuIndex matches on.
			/// Most lists here use None.
			/// </summary>
			public SubMenuType MenuType { get; set; }
			/// <summary>
			/// The value code selects by. It can differ from the list position, as the RoofItems
			/// order shows.
			/// </summary>
			public int Index { get; set; }

			public SubMenuItemTag(SubMenuType type, int inx)
			{
				MenuType = type;
				Index = inx;
			}
		}

		//. ----------------------------------------------------------------------------------------
		public class MenuItem : IMenuItem
		{
			#region new code for sketch
			/// <summary>
			/// The command sent for this item. Submenu entries built from a SubMenuItemTag all hold
			/// SKE_MAX, so only SubTag tells them apart.
			/// </summary>
			public MESSAGE_ID Msg { get; internal set; }
			/// <summary>
			/// Null for items built without a list, including every button created through the
			/// string overload.
			/// </summary>
			public IReadOnlyList<IMenuItem> SubItems { get; internal set; }
			public string SubMenuText { get; internal set; }
			public string IconSource { get; internal set; }
			public string MenuText { get; internal set; }
			/// <summary>
			/// No constructor sets it. Along with IsDefault it has a public setter, so code outside
			/// the assembly can fill it, for instance with GetAccelText(Msg).
			/// </summary>
			public string HotKeyText { get; set; }
			public string ToolTip { get; internal set; }
			public ButtonType BtnType { get; internal set; }
			/// <summary>
			/// Public setter; setDefaultSubmenuIndex flips it in place on the cached door and
			/// window entries.
			/// </summary>
			public bool IsDefault { get; set; }
			public ISubMenuItemTag SubTag { get; internal set; }

			/// <summary>
			/// Text-only entries: no icon, tooltip or tag, and BtnType keeps its default value.
			/// </summary>
			public MenuItem(MESSAGE_ID messageID, string menuText)
			{
				Msg = messageID;
				SubMenuText = "";
				MenuText = menuText;
			}
			/// <summary>
			/// Sets SubItems and an empty SubMenuText, but leaves icon, tooltip and button type
			/// unset.
			/// </summary>
			internal MenuItem(MESSAGE_ID messageID, IReadOnlyList<IMenuItem> si, string menuText)
			{
				Msg = messageID;
				SubItems = si;
				SubMenuText = "";
				MenuText = menuText;
			}

			public MenuItem(MESSAGE_ID messageID, IReadOnlyList<IMenuItem> si, string smt, string menuText)
			{
				Msg = messageID;
				SubItems = si;
				SubMenuText = smt;
				MenuText = menuText;
			}

			/// <summary>
			/// Chosen whenever the last argument is a list. It does not set SubMenuText, which
			/// stays null, while the string overload below sets it.
			/// </summary>
			internal MenuItem(MESSAGE_ID messageID, string iconSource, string toolTip, ButtonType btnType, string menuText, IReadOnlyList<IMenuItem> subItems)
			{
				Msg = messageID;
				SubItems = subItems;
				MenuText = menuText;
				IconSource = iconSource;
				ToolTip = toolTip;
				BtnType = btnType;
			}

			/// <summary>
			/// Chosen when the last argument is a string, such as the "" passed throughout this
			/// class, because a string cannot convert to IReadOnlyList. SubItems then stays null.
			/// </summary>
			public MenuItem(MESSAGE_ID messageID, string iconSource, string toolTip, ButtonType btnType, string menuText, string subMenuText = "")
			{
				Msg = messageID;
				MenuText = menuText;
				IconSource = iconSource;
				ToolTip = toolTip;
				BtnType = btnType;
				SubMenuText = subMenuText;
			}


			/// <summary>
			/// Submenu entry constructor. Msg is fixed to SKE_MAX, and BtnType, icon and tooltip
			/// stay unset.
			/// </summary>
			internal MenuItem(SubMenuItemTag tag, bool isDefault, string menuText)
			{
				Msg = MESSAGE_ID.SKE_MAX;
				MenuText = menuText;
				IsDefault = isDefault;
				SubTag = tag;
			}

			/// <summary>
			/// Same as the constructor above but with a nested list, as RoofItems uses for its
			/// SubRoofItems entry.
			/// </summary>
			internal MenuItem(SubMenuItemTag tag, bool isDefault, string menuText, IReadOnlyList<IMenuItem> si)
			{
				Msg = MESSAGE_ID.SKE_MAX;
				MenuText = menuText;
				IsDefault = isDefault;
				SubTag = tag;
				SubItems = si;
			}

			#endregion



		}

		#endregion

	}
}
