/*
 * Builds the right-click menu for a sketch object: GetContextMenuItems maps the target's
 * SketchType to one of the static item lists below, trims a trailing IDM_INVALID entry, and fills
 * each item's HotKeyText through SetHotKeysForItems. Each list is an expression-bodied property,
 * so every read builds a new List with new MenuItem objects, and trimming or hot-key assignment on
 * one returned menu never carries into the next call. The public tab and level-tab lists are built
 * the same way but are returned as they are, without the trimming or hot-key pass. IDM_INVALID
 * entries with empty text split the lists into groups of commands.
 */
using System.Collections.Generic;

using Sketch.Busi;
using Sketch.Interface;
using static Sketch.Interface.RibbonBarMenu;

namespace Sketch.UI.Logic
{
    public partial class MenuDataNew
    {
        /// <summary>
        /// Picks the item list for pTarget's type, then trims and labels it before returning it;
        /// the caller gets a list built for this call alone.
        /// </summary>
        public List<IMenuItem> GetContextMenuItems(Base pTarget)
        {
            // A null target gives TypeID.None, which no case names, so it falls to default and
            // gets the workspace menu, the same as clicking empty space.
            var type = pTarget?.SketchType ?? TypeID.None;

            List<IMenuItem> items;

            // Several type ids share one list (rooms with eDimRoom, four wall and surface kinds
            // with wallItems), so editing one of those lists changes the menu for every id that
            // maps to it.
            switch (type)
            {
                case TypeID.Room:
                case TypeID.eDimRoom:
                    items = roomItems;
                    break;
                case TypeID.Staircase:
                    items = stairItems;
                    break;
                // The roof surface: a StdRoof2, the one kind of Roof2 (which is abstract, so no object's type).
                case TypeID.StdRoof2:
                    items = roofItems;
                    break;
                case TypeID.Sector:
                    items = sectorItems;
                    break;
                case TypeID.eDimSurface:
                case TypeID.eGhostWall:
                case TypeID.eWallSegment:
                case TypeID.Wall:
                    items = wallItems;
                    break;
                case TypeID.WallOpening:
                    items = wallOpeningItems;
                    break;
                case TypeID.Photo:
                    items = photoPOVItems;
                    break;
                case TypeID.Lbl:
                    items = labelItems;
                    break;
                case TypeID.AnnoArrow:
                    items = arrowItems;
                    break;
                case TypeID.RefPoint:
                    items = refPtItems;
                    break;
                case TypeID.RefLine:
                    items = refLineItems;
                    break;
                case TypeID.SnapLine:
                    items = snapLineItems;
                    break;
                // Roof wireframe faces and lines get their own lists, separate from roofItems used
                // for StdRoof2.
                case TypeID.RoofWireFace:
                    items = roofWireFaceItems;
                    break;
                case TypeID.RoofWireLine:
                    items = roofWireLineItems;
                    break;
                // An AnnoRectNew has two menus, chosen by whether it carries an underlay image.
                case TypeID.AnnoRectNew:
                {
                    // The IsA check guards the cast to AnnoRectNew before HasUnderLayImage is
                    // read.
                    if (pTarget.IsA(TypeID.AnnoRectNew) && ((AnnoRectNew)pTarget).HasUnderLayImage)
                    {
                        items = underlayImageItems;
                    }
                    else
                    {
                        // Without an underlay image the rectangle gets the workspace menu, as if
                        // nothing were under the cursor.
                        items = wkspItems;
                    }
                    break;
                }
                case TypeID.eSurface:
                    items = exSurfLineItems;
                    break;
                // Any type not listed above, None included, gets the workspace menu.
                default:
                    items = wkspItems;
                    break;
            }

            // Only the last entry is checked and at most one is removed, so a list that ends in
            // two IDM_INVALID entries keeps one.
            var count = items.Count;

            // Example: arrowItems has 5 entries, the last being IDM_INVALID, so count is 5, index
            // 4 matches, and 4 entries are returned; snapLineItems has 1 entry, SKE_DELETE, so
            // nothing is removed; the count > 0 test keeps an empty list from indexing at -1.
            if (count > 0 && items[count - 1].Msg == MESSAGE_ID.IDM_INVALID)
            {
                items.RemoveAt(count - 1);
            }

            // Hot keys are set after trimming, so the removed entry is never looked up.
            SetHotKeysForItems(items);

            return items;
        }

        /// <summary>
        /// Sets HotKeyText on every item from RibbonBarMenu.GetAccelText of its Msg, walking into
        /// sub-menus by recursion.
        /// </summary>
        private static void SetHotKeysForItems(List<IMenuItem> items)
        {
            // An empty list returns at once; the loop below would do nothing for it anyway.
            if (items.Count == 0) { return; }

            for(int i=0;i<items.Count; i++)
            {
                // This runs for every entry, IDM_INVALID ones included, and for sub-menu parents:
                // the zoom parent in wkspItems carries SKE_ZOOM_IN, so it gets the same
                // accelerator text as the zoom-in entry inside it.
                string hotKeyText = RibbonBarMenu.GetAccelText(items[i].Msg);
                items[i].HotKeyText = hotKeyText;

                // A null SubItems marks an item with no sub-menu; only non-null ones are walked.
                if (items[i].SubItems != null)
                {
                    // The copy gives the recursive call a List; HotKeyText is assigned to the item
                    // objects the copy holds, which are the ones SubItems enumerated, not to the
                    // copied list itself.
                    var subItems = new List<IMenuItem>(items[i].SubItems);
                    SetHotKeysForItems(subItems);
                }
            }
        }
        #region Workspace
        /// <summary>
        /// Zoom sub-menu of the workspace menu: the zoom commands that have accelerators in
        /// RibbonBarMenu, with their MENU_ZOOM_* texts.
        /// </summary>
        private static List<IMenuItem> ZoomItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_ZOOM_IN,                "MENU_ZOOM_IN"),
            new MenuItem(MESSAGE_ID.SKE_ZOOM_OUT,               "MENU_ZOOM_OUT"),
            new MenuItem(MESSAGE_ID.SKE_ZOOM_SEL,               "MENU_ZOOM_SEL"),
            new MenuItem(MESSAGE_ID.SKE_ZOOM_EXTENTS,           "MENU_ZOOM_EXTENTS"),
            new MenuItem(MESSAGE_ID.SKE_ZOOM_DEFAULT,           "MENU_ZOOM_DEFAULT"),
        };

        /// <summary>
        /// Workspace menu, used for the default case, for a null target and for an AnnoRectNew
        /// without an underlay image. It ends with a normal command, so the trailing IDM_INVALID
        /// trim leaves it whole. The zoom entry passes ZoomItems as its sub-items, and ZoomItems is
        /// also rebuilt on each read.
        /// </summary>
        private static List<IMenuItem> wkspItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_UNDO,              "MENU_UNDO"),
            new MenuItem(MESSAGE_ID.SKE_REDO,              "MENU_REDO"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,             "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PLAN_VIEW,              "MENU_PLAN_VIEW"),
            new MenuItem(MESSAGE_ID.SKE_ELEVATION_VIEW,         "MENU_ELEVATION_VIEW"),
            new MenuItem(MESSAGE_ID.SKE_CAMERA_VIEW,            "MENU_CAMERA_VIEW"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_VIEW_TOP,               "MENU_VIEW_TOP"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT,             "MENU_VIEW_FRONT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_BACK,              "MENU_VIEW_BACK"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_LEFT,              "MENU_VIEW_LEFT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_RIGHT,             "MENU_VIEW_RIGHT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT_LEFT,        "MENU_FRONT_LEFT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_FRONT_RIGHT,       "MENU_FRONT_RIGHT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_BACK_LEFT,         "MENU_BACK_LEFT"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_BACK_RIGHT,        "MENU_BACK_RIGHT"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_WALK,                   "MENU_WALK"),
            new MenuItem(MESSAGE_ID.SKE_STUDY,                 "MENU_STUDY"),
            new MenuItem(MESSAGE_ID.SKE_HAND,                   "MENU_HAND"),
            new MenuItem(MESSAGE_ID.SKE_ZOOM_IN,                ZoomItems,  "ZOOM_MENU", "ZOOM_MENU"),
            new MenuItem(MESSAGE_ID.SKE_SAVE_VIEW,    "MENU_SAVE_VIEW"),
            new MenuItem(MESSAGE_ID.SKE_LOAD_VIEW,    "MENU_LOAD_VIEW"),
            new MenuItem(MESSAGE_ID.SKE_VIEW_PROPERTIES,          "MENU_VIEW_PROPERTIES"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_ADD_LINE_ITEM,          "MENU_ADD_LINE_ITEM"),
            new MenuItem(MESSAGE_ID.SKE_GLOBAL_EST_CHANGES, "MENU_GLOBAL_EST_CHANGES"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_CONVERT_WIREFRAME_TO_ROOF,     "MENU_CONVERT_WIREFRAME_TO_ROOF"),
            new MenuItem(MESSAGE_ID.SKE_EXPORT_ROOF_ANNOTATION_TO_EXCEL,    "MENU_EXPORT_ROOF_ANNOTATION_TO_EXCEL"),
            new MenuItem(MESSAGE_ID.SKE_CREATE_EXTERIORSURFACES_FROM_ROOF,    "MENU_CREATE_EXTERIORSURFACES_FROM_WIREFRAME"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES"),
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ALL_ANSWERS, "MENU_VALBENIX_ITEMS_RESET_ALL_ANSWERS")
        };
        #endregion Workspace

        #region Room

        /// <summary>
        /// Room menu, also shown for eDimRoom. The exterior wall width entry sits only in this
        /// list; stairItems is the same list without it.
        /// </summary>
        private static List<IMenuItem> roomItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_RENAME,             "MENU_RENAME"),
            new MenuItem(MESSAGE_ID.SKE_CHANGE_EXTERIOR_WALL_WIDTH,             "MENU_CHANGE_EXT_WALL_WIDTH"),
            new MenuItem(MESSAGE_ID.SKE_COMBINE_ROOMS,      "MENU_COMBINE_ROOMS"),
            new MenuItem(MESSAGE_ID.SKE_SEPARATE_ROOMS,     "MENU_SEPARATE_ROOMS"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_ADD_LINE_ITEM,          "MENU_ADD_LINE_ITEM"),
            new MenuItem(MESSAGE_ID.SKE_GLOBAL_EST_CHANGES, "MENU_GLOBAL_EST_CHANGES"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
    };
        #endregion Room
        #region Stair

        /// <summary>
        /// Staircase menu: the room commands without SKE_CHANGE_EXTERIOR_WALL_WIDTH, including
        /// combine and separate rooms.
        /// </summary>
        private static List<IMenuItem> stairItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_RENAME,             "MENU_RENAME"),
            new MenuItem(MESSAGE_ID.SKE_COMBINE_ROOMS,      "MENU_COMBINE_ROOMS"),
            new MenuItem(MESSAGE_ID.SKE_SEPARATE_ROOMS, "MENU_SEPARATE_ROOMS"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_ADD_LINE_ITEM,          "MENU_ADD_LINE_ITEM"),
            new MenuItem(MESSAGE_ID.SKE_GLOBAL_EST_CHANGES, "MENU_GLOBAL_EST_CHANGES"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };

        #endregion Stair
        #region Roof Surface

        /// <summary>
        /// Menu for a StdRoof2: the stair entries plus a group of roof height, custom roof dialog
        /// and room generation commands before the line-item group.
        /// </summary>
        private static List<IMenuItem> roofItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_RENAME,             "MENU_RENAME"),
            new MenuItem(MESSAGE_ID.SKE_COMBINE_ROOMS,      "MENU_COMBINE_ROOMS"),
            new MenuItem(MESSAGE_ID.SKE_SEPARATE_ROOMS,     "MENU_SEPARATE_ROOMS"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_ROOF_HEIGHT,        "MENU_ROOF_HEIGHT"),
            new MenuItem(MESSAGE_ID.SKE_CUSTOM_ROOF_DLG,        "MENU_CUSTOM_ROOF"),
            new MenuItem(MESSAGE_ID.SKE_GENERATE_ROOMS,     "MENU_GENERATE_ROOMS_FROM_SURFS"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_ADD_LINE_ITEM,          "MENU_ADD_LINE_ITEM"),
            new MenuItem(MESSAGE_ID.SKE_GLOBAL_EST_CHANGES, "MENU_GLOBAL_EST_CHANGES"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
    };
        #endregion Roof Surface
        #region Roof Surface Group

        /// <summary>
        /// Roof wireframe face menu. It has no SKE_PROPERTIES entry and ends with
        /// SKE_SEPARATE_ROOMS, so trimming does not touch it.
        /// </summary>
        private static List<IMenuItem> roofWireFaceItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),
            new MenuItem(MESSAGE_ID.SKE_ROOF_HEIGHT,        "MENU_ROOF_HEIGHT"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.SKE_COMBINE_ROOMS,      "MENU_COMBINE_ROOMS"),
            new MenuItem(MESSAGE_ID.SKE_SEPARATE_ROOMS,     "MENU_SEPARATE_ROOMS")
        };

        #endregion Roof Surface Group
        #region Roof LINE

        /// <summary>
        /// Roof wireframe line menu. Its line-type entries pass text arguments without the MENU_
        /// prefix that most other entries use.
        /// </summary>
        private static List<IMenuItem> roofWireLineItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),
            new MenuItem(MESSAGE_ID.SKE_SKYNET_LINE_TYPE_EDGE,              "EDGE"),
            new MenuItem(MESSAGE_ID.SKE_SKYNET_LINE_TYPE_FLAT_RIDGE,        "FLAT_RIDGE"),
            new MenuItem(MESSAGE_ID.SKE_SKYNET_LINE_TYPE_HIP_RIDGE,      "HIP_RIDGE"),
            new MenuItem(MESSAGE_ID.SKE_SKYNET_LINE_TYPE_VALLEY,            "VALLEY"),
            new MenuItem(MESSAGE_ID.SKE_SKYNET_LINE_TYPE_AUTO,              "LINE_TYPE_AUTO"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };

        #endregion Roof LINE

        #region Sector

        /// <summary>
        /// Sector menu: edit commands, rename and add line item, without the global estimate
        /// changes entry that rooms have.
        /// </summary>
        private static List<IMenuItem> sectorItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_RENAME,             "MENU_RENAME"),
            new MenuItem(MESSAGE_ID.SKE_ADD_LINE_ITEM,          "MENU_ADD_LINE_ITEM"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };
        #endregion Sector

        #region Wall Segment, Wall Opening

        /// <summary>
        /// Shared by eDimSurface, eGhostWall, eWallSegment and Wall, so a change here reaches all
        /// four; it offers paste but not cut or copy.
        /// </summary>
        private static List<IMenuItem> wallItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };

        /// <summary>
        /// Wall opening menu: the label and reference menus' cut, copy, paste and delete group,
        /// preceded by the SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS entry.
        /// </summary>
        private static List<IMenuItem> wallOpeningItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };

        #endregion Wall Segment, Wall Opening

        #region CamView

        /// <summary>
        /// Menu for TypeID.Photo: delete and properties only.
        /// </summary>
        private static List<IMenuItem> photoPOVItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };
        #endregion CamView

        #region Label

        /// <summary>
        /// Label menu: cut, copy, paste, delete and properties.
        /// </summary>
        private static List<IMenuItem> labelItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };
        #endregion Label

        #region Arrow
        /// <summary>
        /// Arrow menu. Its last entry is IDM_INVALID, so GetContextMenuItems removes it and returns
        /// the 4 edit commands.
        /// </summary>
        private static List<IMenuItem> arrowItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, "")
        };
        #endregion Arrow

        #region RefPt
        /// <summary>
        /// Reference point menu; its entries match refLineItems one for one.
        /// </summary>
        private static List<IMenuItem> refPtItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),

            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };
        #endregion RefPt

        #region RefLine
        /// <summary>
        /// Reference line menu, with the same entries as refPtItems.
        /// </summary>
        private static List<IMenuItem> refLineItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_PROPERTIES, "MENU_PROPERTIES")
        };

        #endregion RefLine
        #region SnapLine
        /// <summary>
        /// Snap line menu with a single delete entry; trimming checks it and removes nothing.
        /// </summary>
        private static List<IMenuItem> snapLineItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE")
        };

        #endregion SnapLine
        #region AnnoRect

        /// <summary>
        /// Underlay image menu for an AnnoRectNew with an image. Its delete entry sends SKE_DELETE
        /// under its own text argument, so it shares the message, and through GetAccelText the
        /// hot-key text, of the other delete entries.
        /// </summary>
        private static List<IMenuItem> underlayImageItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_INVERT_IMAGE,           "MENU_INVERT_IMAGE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE_UNDERLAY_IMAGE")
        };
        #endregion AnnoRect
        #region ExtSurf - Roof Line
         /// <summary>
         /// Menu for TypeID.eSurface: the reset entry and edit commands, then
         /// SKE_EXTERIOR_SURFACE_RESET as its last entry.
         /// </summary>
         private static List<IMenuItem> exSurfLineItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS,      "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS"),
            new MenuItem(MESSAGE_ID.SKE_CUT,           "MENU_CUT"),
            new MenuItem(MESSAGE_ID.SKE_COPY,          "MENU_COPY"),
            new MenuItem(MESSAGE_ID.SKE_PASTE,         "MENU_PASTE"),
            new MenuItem(MESSAGE_ID.SKE_DELETE,        "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_EXTERIOR_SURFACE_RESET,          "MENU_EXTERIOR_SURFACE_RESET")
        };
        #endregion ExtSurf - Roof Line

        #region Tabs

        /// <summary>
        /// Sketch tab menu. It is public and not routed through GetContextMenuItems, so no trailing
        /// entry is trimmed and no hot-key text is set in this class.
        /// </summary>
        public static List<IMenuItem> TabContextMenuItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_ADD_NEW_SKETCH,  "MENU_ADD_NEW_SKETCH"),
            new MenuItem(MESSAGE_ID.SKE_SKETCH_DELETE,  "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_SKETCH_RENAME,  "MENU_RENAME"),
        };

        /// <summary>
        /// Same entries as TabContextMenuItems except that rename sends SKE_RENAME instead of
        /// SKE_SKETCH_RENAME, under the same MENU_RENAME text.
        /// </summary>
        public static List<IMenuItem> NewTabContextMenuItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_ADD_NEW_SKETCH,  "MENU_ADD_NEW_SKETCH"),
            new MenuItem(MESSAGE_ID.SKE_SKETCH_DELETE,  "MENU_DELETE"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_RENAME,  "MENU_RENAME"),
        };
        #endregion Tabs

        #region LevelsTabs

        /// <summary>
        /// Level tab menu; the SKE_EDIT_LEV entry appears under the MENU_PROPERTIES text. Like the
        /// tab lists, it skips trimming and hot keys here.
        /// </summary>
        public static List<IMenuItem> LevelsTabContextMenuItems => new List<IMenuItem>()
        {
            new MenuItem(MESSAGE_ID.SKE_ADD_LEV_ABOVE,  "MENU_ADD_LEV_ABOVE"),
            new MenuItem(MESSAGE_ID.SKE_ADD_LEV_BELOW,  "MENU_ADD_LEV_BELOW"),
            new MenuItem(MESSAGE_ID.SKE_DEL_LEV,        "MENU_DEL_LEV"),
            new MenuItem(MESSAGE_ID.SKE_ADD_EXT_LEVEL,  "ADD_EXTERIOR_LEVEL"),
            new MenuItem(MESSAGE_ID.IDM_INVALID, ""),
            new MenuItem(MESSAGE_ID.SKE_EDIT_LEV,  "MENU_PROPERTIES")
        };
        #endregion LevelsTabs
    }
}
