/*
 * Collects the keys for this assembly's embedded resources and the static methods that load them.
 * The keys cover images, icons, cursors, XML files, illustrations and string table entries. A
 * caller passes one of these constants to a loader, which returns a WPF BitmapImage, a
 * System.Drawing.Image, raw bytes, a Stream, a string or a WinForms Cursor. Each loading method
 * goes through the single static SketchResourceBase in _rb, which is built when the type
 * initializes, so callers need no setup call first. String keys go through GetStr, which can
 * format the text with arguments, and two helpers strip the & marker. GetSketchCursor maps a
 * SketchCursors number through a fixed table to a .cur resource and turns its bytes into a Cursor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

namespace Sketch.Data.Res
{
    /// <summary>
    /// Holds only static members, so callers use it as a namespace of keys and loaders and never
    /// need an instance. The constants are compile-time strings, so each one is copied into the
    /// assemblies that reference it. Changing a value here therefore reaches those callers only
    /// after they are rebuilt.
    /// </summary>
    public class RC
    {
        /// <summary>
        /// Shared by every loader in this class, built once during type initialization from the
        /// namespace string and the assembly that holds RC. Because the assembly comes from
        /// typeof(RC), resources are looked up in this library even when the caller lives in
        /// another assembly. Nothing reassigns the field, so every call sees the same instance.
        /// </summary>
        private static SketchResourceBase _rb = new SketchResourceBase("Sketch.Data.Res", typeof(RC).Assembly);

        #region Miscellaneous Resources

        // 16x16 pixel, Icons for Catalog
        public const string CATALOG_16 = "_16.Catalog.png";
        /// <summary>
        /// The text before the first dot groups the entries: _16 here, then ico, Rend2D, Rend3D,
        /// cursors, ToolBars, tab, xml and illus further down. The whole value, extension included,
        /// is the key that the loaders below pass on to _rb unchanged.
        /// </summary>
        public const string LINLIST_16 = "_16.LinList.png";
        public const string PHOTOS_16 = "_16.Photos.png";
        public const string PROPERTIES_16 = "_16.Properties.png";
        public const string CARPET_16 = "_16.carpet.png";
        public const string VINYL_16 = "_16.vinyl.png";
        public const string WOOD_16 = "_16.wood.png";
        public const string TILE_16 = "_16.tile.png";
        public const string ANGLE = "_16.angle.png";

        // Icons for Toolbar
        public const string SKETCH_ICON = @"ico.sketch.ico";
        /// <summary>
        /// These point at .ico entries rather than .png. They use the same key scheme, so the
        /// caller decides which loader fits the data it needs.
        /// </summary>
        public const string ACI_ICON = @"ico.ACI.ico";
        public const string NEW_ACI_ICON = @"ico.ACI_icon.ico";

        // Rendering Icons
        public const string REND2D_DIM = "Rend2D.dim.png";
        public const string REND2D_MILBOX = "Rend2D.cube.png";
        public const string REND2D_PHOTO = "Rend2D.photo.png";
        public const string REND2D_PHOTO_TEMP = "Rend2D.phototmp.png";
        /// <summary>
        /// These lock and details entries carry a REND2D prefix in their constant names, but their
        /// values sit under _16. Only the value decides which resource is loaded; the constant name
        /// plays no part in the lookup.
        /// </summary>
        public const string REND2D_LOCK_NONE = "_16.lock_none.png";
        public const string REND2D_LOCK_LOCKED = "_16.lock_locked.png";
        public const string REND2D_LOCK_UNLOCKED = "_16.lock_unlocked.png";
        public const string REND2D_LOCK_LOCKED_GREEN = "_16.lock_locked_green.png";
        public const string REND2D_LOCK_UNLOCKED_GREEN = "_16.lock_unlocked_green.png";
        public const string REND2D_LOCK_LOCKED_RED = "_16.lock_locked_red.png";
        public const string REND2D_LOCK_UNLOCKED_RED = "_16.lock_unlocked_red.png";
        public const string REND2D_LOCK_LOCKED_DARK = "_16.lock_locked_dark.png";
        public const string REND2D_LOCK_LOCKED_LIGHT = "_16.lock_locked_light.png";
        public const string REND2D_LOCK_LOCKED_OLD = "_16.lock_locked_old.png";
        public const string REND2D_LOCK_UNLOCKED_OLD = "_16.lock_unlocked_old.png";
        public const string REND2D_DETAILS_COLLAPSED = "_16.details_collapsed.png";
        public const string REND2D_DETAILS_EXPANDED = "_16.details_expanded.png";
        /// <summary>
        /// This is the only Rend3D entry, and it is fetched the same way as the Rend2D images
        /// above.
        /// </summary>
        public const string REND3D_MOVE = "Rend3D.move3D.png";

        #endregion Miscellaneous Resources

        #region Cursors

        /// <summary>
        /// These are .png pictures of cursors, kept apart from the .cur entries in desktopCursors.
        /// GetSketchCursor never reads these constants, so editing one affects only code that loads
        /// it as an image, not the WinForms cursor shown for the matching SketchCursors value.
        /// </summary>
        public const string CURSOR_NO = "cursors.no.png";
        public const string CURSOR_ADD_VERT = "cursors.addvert.png";
        public const string CURSOR_CORNER_MOVE = "cursors.cnmove.png";
        public const string CURSOR_CROSS_HAIR = "cursors.crosshair.png";
        public const string CURSOR_DELETE = "cursors.delete.png";
        public const string CURSOR_DEMOLITION = "cursors.demolition.png";
        public const string CURSOR_DOORWAY = "cursors.doorway.png";
        public const string CURSOR_DORMER = "cursors.dormer.png";
        public const string CURSOR_ELEVATION = "cursors.elevation.png";
        public const string CURSOR_HAND = "cursors.hand.png";
        public const string CURSOR_LINK = "cursors.link.png";
        public const string CURSOR_MISSING = "cursors.missing.png";
        public const string CURSOR_MOVE = "cursors.move.png";
        public const string CURSOR_MOVE_HORIZ = "cursors.mvhz.png";
        public const string CURSOR_MOVE_VERT = "cursors.mvvt.png";
        public const string CURSOR_NO_STAIRS = "cursors.nostairs.png";
        public const string CURSOR_ORIENT_AREA = "cursors.orientarea.png";
        public const string CURSOR_ORIENT_NONE = "cursors.orientnone.png";
        public const string CURSOR_ORIENT_RIDGE = "cursors.orientridge.png";
        public const string CURSOR_ORIENT_ROLL = "cursors.orientroll.png";
        public const string CURSOR_ORIENT_SLOPE = "cursors.orientslope.png";
        public const string CURSOR_ORIENT_STAIRS = "cursors.orientstairs.png";
        public const string CURSOR_PAINT_BUCKET = "cursors.paint_bucket.png";
        public const string CURSOR_PASTE = "cursors.paste.png";
        /// <summary>
        /// The room, sector, reference object and roof paste keys reuse the rect and roof base
        /// names. The .cur table below uses the same base names for RECTRM, RECTSECT, REFOBJ and
        /// ROOF.
        /// </summary>
        public const string CURSOR_PASTE_ROOM = "cursors.rectrm.png";
        public const string CURSOR_PASTE_SECTOR = "cursors.rectsect.png";
        public const string CURSOR_PASTE_REF_OBJ = "cursors.refobj.png";
        public const string CURSOR_PASTE_ROOF = "cursors.roof.png";
        public const string CURSOR_ROOF_OP = "cursors.roofop.png";
        public const string CURSOR_ROTATE = "cursors.rotate.png";
        public const string CURSOR_ROTATE2 = "cursors.rotate2.png";
        public const string CURSOR_RT_ANGLE_BRK = "cursors.rtab.png";
        public const string CURSOR_SCOPE = "cursors.scope.png";
        public const string CURSOR_STAIRS = "cursors.stairs.png";
        public const string CURSOR_SYNC_UNDER = "cursors.syncunder.png";
        public const string CURSOR_TEXT = "cursors.text.png";
        public const string CURSOR_COPY_UNDERLAY = "cursors.under.png";
        public const string CURSOR_UNKNOWN = "cursors.unknown.png";
        public const string CURSOR_WINDOW = "cursors.window.png";
        public const string CURSOR_WSSEL = "cursors.wssel.png";
        public const string CURSOR_ZOOM = "cursors.zoom.png";
        public const string CURSOR_ZOOM_EXT = "cursors.zoomext.png";
        public const string CURSOR_ZOOM_IN = "cursors.zoomin.png";
        public const string CURSOR_ZOOM_OUT = "cursors.zoomout.png";
        public const string CURSOR_ROTATE_3D = "cursors.rotate3D.png";
        public const string CURSOR_NO_INTERSECTION = "cursors.nointersection.png";
        public const string CURSOR_NO_MEASUREMENT = "cursors.nomeasurement.png";
        public const string CURSOR_NO_OVERLAPPING = "cursors.nooverlapping.png";
        public const string CURSOR_NO_ROOM_INSIDE_ROOM = "cursors.noroominsideroom.png";
        public const string CURSOR_CROSSHAIR_BLACK_WHITE = "cursors.crosshairblackwhite.png";

        #endregion Cursors

        #region Images traditional .png files

        /// <summary>
        /// Forwards to GetImageResource, so an illustration key gives exactly the same BitmapImage
        /// as any other image key. It exists as a separate entry point for the illus entries listed
        /// near the end of the class.
        /// </summary>
        public static BitmapImage GetIllusImageSource(string resource)
        {
            return RC.GetImageResource(resource);
        }

        /// <summary>
        /// Returns a GDI+ image for WinForms code, in contrast to the WPF BitmapImage returned by
        /// GetImageResource. The bytes come whole from _rb and are decoded by
        /// GetImageFromByteArray. The caller owns the returned Image and is the one to dispose it.
        /// </summary>
        public static System.Drawing.Image GetImageResourceWin(string resourceName)
        {
            byte[] buffer = RC._rb.GetImageResource(resourceName);
            return RC.GetImageFromByteArray(buffer);
        }

        /// <summary>
        /// Decodes a byte array into an Image that no longer depends on the array or the stream.
        /// The stream and the first Bitmap are both disposed by their using blocks before the
        /// method returns. The returned copy must therefore hold its own pixels, which is why the
        /// copy is made.
        /// </summary>
        private static System.Drawing.Image GetImageFromByteArray(byte[] buffer)
        {
            using( MemoryStream m = new MemoryStream( buffer ) )
            {
                using (System.Drawing.Bitmap source = new System.Drawing.Bitmap(m))
                {
                    // GDI+ requires the stream behind a Bitmap made from a stream to stay open for
                    // that Bitmap's whole lifetime. Constructing a second Bitmap from the first
                    // copies the pixels into memory, so disposing m and source afterwards leaves
                    // tmp usable. Returning source itself would hand back an image whose stream
                    // was already closed.
                    System.Drawing.Image tmp = new System.Drawing.Bitmap(source);
                    return tmp;
                }
            }
        }

        /// <summary>
        /// Gives the raw encoded bytes, the same array GetImageResourceWin decodes. Use it when the
        /// data must be stored, hashed or decoded elsewhere.
        /// </summary>
        public static byte[] GetImageResourceBytes(string resourceName)
        {
            return RC._rb.GetImageResource(resourceName);
        }

        /// <summary>
        /// Builds a WPF BitmapImage straight from the resource stream. Source properties such as
        /// StreamSource may be set only between BeginInit and EndInit, so the three calls must stay
        /// in this order. The image is not frozen, so as a DispatcherObject it can be used only on
        /// the thread that created it.
        /// </summary>
        public static BitmapImage GetImageResource(string resourceName)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            // The stream from _rb is not disposed here. It stays referenced by bi.StreamSource,
            // and no CacheOption is set that would force the image to read all of it during
            // EndInit.
            bi.StreamSource = RC._rb.GetResourceStream(resourceName);
            // EndInit applies the settings made since BeginInit. Setting StreamSource after this
            // call would throw instead of reloading the image.
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// Returns the stream unopened and unread, for callers that parse the data themselves. It
        /// calls the same _rb method as GetStreamResource further down, so the two are
        /// interchangeable.
        /// </summary>
        public static Stream GetResourceStream(string resourceName)
        {
            return RC._rb.GetResourceStream(resourceName);
        }

        #endregion Images traditional .png files

        #region Strings

        /// <summary>
        /// This is the character that marks a keyboard access key in menu text. GetStrNoAmpersand
        /// and RemoveMnemonics use their own literal '&amp;' and "&amp;" rather than this constant,
        /// so changing it leaves both methods unchanged.
        /// </summary>
        public const string MNEMONIC_MARKER = "&";

        /// <summary>
        /// Looks up text by key through _rb and returns it as is, with &amp; markers and {0}-style
        /// placeholders still in place. The keys are the values of the STR_ constants below, not
        /// their field names.
        /// </summary>
        public static string GetStr(string resourceName)
        {
            string result = _rb.GetStringResource(resourceName);
            return result;
        }

        /// <summary>
        /// Returns the looked-up text with every '&amp;' removed, including doubled ones. So a
        /// literal ampersand written as &amp;&amp; in menu text disappears completely instead of
        /// becoming one '&amp;'. Example: "Save &amp;As" becomes "Save As", and "A&amp;&amp;B"
        /// becomes "AB". The result matches RemoveMnemonics applied to GetStr.
        /// </summary>
        public static string GetStrNoAmpersand(string resourceName)
        {
            string result = GetStr(resourceName);
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] == '&')
                {
                    result = result.Remove(i, 1);
                    // Remove shifts every later character one place left, so the index is stepped
                    // back to test the character that now sits at i. Example: "&&X" with i = 0
                    // becomes "&X", i goes to -1, the loop adds 1 back to 0, and that '&' is
                    // removed too, leaving "X". Without the step back, the second '&' would be
                    // skipped.
                    i--;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the text and fills its placeholders from args. A call such as GetStr(key) with
        /// no extra arguments binds to the one-parameter overload above, because C# prefers a
        /// method that needs no params expansion. GetStr(key, null) reaches this overload with args
        /// null and returns the text unformatted.
        /// </summary>
        public static string GetStr(string resourceName, params Object[] args)
        {
            string s = GetStr(resourceName);
            // A null array skips formatting, so braces in the text are returned untouched in that
            // case.
            if (args != null)
            {
                // string.Format throws FormatException when a placeholder index is not below
                // args.Length, or when braces are unbalanced. Literal braces in the resource text
                // must therefore be written as {{ and }}. Example: "Level {0} of {1}" with args 2
                // and 5 gives "Level 2 of 5", but the same text with only one argument throws.
                s = string.Format(s, args);
            }

            return s;
        }

        /// <summary>
        /// Used for non-image data such as the xml.* entries, and it forwards to the same _rb call
        /// as GetResourceStream.
        /// </summary>
        public static Stream GetStreamResource(string resourceName)
        {
            return RC._rb.GetResourceStream(resourceName);
        }

        /// <summary>
        /// Forwards to the _rb variant named NoThrow. A caller that must handle a missing resource
        /// should check the result here rather than rely on an exception.
        /// </summary>
        public static Stream GetStreamResourceNoThrow(string resourceName)
        {
            return RC._rb.GetResourceStreamNoThrow(resourceName);
        }

        /// <summary>
        /// Removes every "&amp;" from text the caller already holds, without any lookup. Null and
        /// empty input are returned as they came, so a null label stays null. Example: "&amp;File"
        /// becomes "File", and "Fish &amp;&amp; Chips" becomes "Fish  Chips" with two spaces.
        /// </summary>
        public static string RemoveMnemonics(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                return s.Replace("&", "");
            }
            return s;
        }

        #region Menus

        /// <summary>
        /// From here to the end of the Menus region, STR_ constants hold keys for GetStr, not
        /// display text. The value is what gets looked up, so a value must match an entry in the
        /// string table. Renaming a field changes only the C# name.
        /// </summary>
        public const string STR_LOAD_VIEW_MENU = "LOAD_VIEW_MENU";

        // We are going to pull the menu items from the toolbar menu items and use those as the source for both of the menus.

        public const string STR_MENU_CUT = "MENU_CUT";
        public const string STR_MENU_COPY = "MENU_COPY";
        public const string STR_MENU_PASTE = "MENU_PASTE";
        public const string STR_MENU_DELETE = "MENU_DELETE";
        public const string STR_MENU_DELETE_UNDERLAY_IMAGE = "MENU_DELETE_UNDERLAY_IMAGE";
        public const string STR_MENU_ATTACH_TO_HEADER = "MENU_ATTACH_TO_HEADER";
        public const string STR_MENU_COMBINE_ROOMS = "MENU_COMBINE_ROOMS";
        public const string STR_MENU_SEPARATE_ROOMS = "MENU_SEPARATE_ROOMS";
        public const string STR_MENU_ADD_LEV_ABOVE = "MENU_ADD_LEV_ABOVE";
        public const string STR_MENU_ADD_LEV_BELOW = "MENU_ADD_LEV_BELOW";
        public const string STR_MENU_DEL_LEV = "MENU_DEL_LEV";
        /// <summary>
        /// Several values here do not follow the MENU_ + field-name pattern, for example
        /// ADD_EXTERIOR_LEVEL. Copy the value as written when adding a matching string entry; do
        /// not rebuild it from the constant's name.
        /// </summary>
        public const string STR_MENU_ADD_EXTERIOR_LEVEL = "ADD_EXTERIOR_LEVEL";
        public const string STR_MENU_SHOW_UNDERLAY = "MENU_SHOW_UNDERLAY";
        public const string STR_MENU_CEILING_SURFACES = "MENU_CEILING_SURFACES";

        public const string STR_MENU_SAVE_VIEW = "MENU_SAVE_VIEW";
        public const string STR_MENU_LOAD_VIEW = "MENU_LOAD_VIEW";
        public const string STR_MENU_NORMAL_DETAIL = "MENU_NORMAL_DETAIL";
        public const string STR_MENU_HIGH_DETAIL = "MENU_HIGH_DETAIL";
        public const string STR_MENU_ZOOM_SEL = "MENU_ZOOM_SEL";
        public const string STR_MENU_ZOOM_EXTENTS = "MENU_ZOOM_EXTENTS";
        public const string STR_MENU_ZOOM_FOR_PRINT = "MENU_ZOOM_FOR_PRINT";
        public const string STR_MENU_ZOOM_DEFAULT = "MENU_ZOOM_DEFAULT";
        public const string STR_MENU_SUBLABEL_NAMES = "MENU_SUBLABEL_NAMES";
        public const string STR_MENU_SUBLABEL_NUMBERS = "MENU_SUBLABEL_NUMBERS";
        public const string STR_MENU_SUBLABEL_BOTH = "MENU_SUBLABEL_BOTH";

        public const string STR_MENU_DOC_PREFERENCES = "MENU_DOC_PREFERENCES";
        public const string STR_MENU_EXPORT_DXF = "MENU_EXPORT_DXF";
        public const string STR_MENU_EXPORT_BMP = "MENU_EXPORT_BMP";
        public const string STR_MENU_PRINT_LEVEL = "MENU_PRINT_LEVEL";
        public const string STR_MENU_IMPORT_UNDERLAY = "MENU_IMPORT_UNDERLAY";
        public const string STR_MENU_IMPORT_ROOF = "MENU_IMPORT_ROOF";
        public const string STR_MENU_EXPORT_ROOF = "MENU_EXPORT_ROOF";
        public const string STR_MENU_EXPORT_ROOF_ANNOTATION_EXCEL = "MENU_EXPORT_ROOF_ANNOTATION_TO_EXCEL";
        public const string STR_MENU_EXPORT_IMPORT_ROOF_AS_LINES = "MENU_EXPORT_IMPORT_ROOF_AS_LINES";
        public const string STR_MENU_EXPORT_IMPORT_ROOF_XML = "MENU_EXPORT_IMPORT_ROOF_XML";
        public const string STR_MENU_ONLINE_TEMPLATE = "MENU_ONLINE_TEMPLATE";
        public const string STR_MENU_ROOF_HEIGHT = "MENU_ROOF_HEIGHT";


        public const string STR_MENU_CONVERT_WIREFRAME_TO_ROOF = "MENU_CONVERT_WIREFRAME_TO_ROOF";
        public const string STR_MENU_CREATE_EXTSURF_FROM_ROOF = "MENU_CREATE_EXTERIORSURFACES_FROM_WIREFRAME";

        public const string STR_MENU_VIEW_PROPERTIES = "MENU_VIEW_PROPERTIES";
        public const string STR_MENU_SHOW_ANNOTATIONS = "MENU_SHOW_ANNOTATIONS";
        public const string STR_MENU_ABOUT = "MENU_ABOUT";
        public const string STR_MENU_SHOW_PHOTOS = "MENU_SHOW_PHOTOS";
        public const string STR_MENU_SHOW_SYMBOLS = "MENU_SHOW_SYMBOLS";
        public const string STR_MENU_DEBUG_IDS = "MENU_DEBUG_IDS";
        public const string STR_MENU_DEBUG_VERT_POINTS = "MENU_DEBUG_VERT_POINTS";
        public const string STR_MENU_DEBUG_POLYS = "MENU_DEBUG_POLYS";
        public const string STR_MENU_DEBUG_NORMALS = "MENU_DEBUG_NORMALS";
        public const string STR_MENU_DEBUG_ATTACHED = "MENU_DEBUG_ATTACHED";
        public const string STR_MENU_DEBUG_LINE_ITEMS = "MENU_DEBUG_LINE_ITEMS";
        public const string STR_MENU_DEBUG_VERTEX_SNAP = "MENU_DEBUG_VERTEX_SNAP";
        public const string STR_MENU_SHOW_FLOORING_CUT_LINES = "MENU_SHOW_FLOORING_CUT_LINES";
        public const string STR_MENU_SHOW_FLOORING_CUT_PRINT_LINES = "MENU_SHOW_FLOORING_CUT_PRINT_LINES";
        public const string STR_MENU_DEBUG_CULL_BACK = "MENU_DEBUG_CULL_BACK";
        public const string STR_MENU_DEBUG_SHOW_GROUPING = "MENU_DEBUG_SHOW_GROUPING";

        public const string STR_MENU_UNDO = "MENU_UNDO";
        public const string STR_MENU_REDO = "MENU_REDO";
        public const string STR_MENU_RENAME = "MENU_RENAME";
        public const string STR_MENU_PROPERTIES = "MENU_PROPERTIES";
        public const string STR_MENU_SELECT = "MENU_SELECT";
        public const string STR_MENU_SELECT_UNDERLAY = "MENU_SELECT_UNDERLAY";
        public const string STR_MENU_COPY_EXISTING = "MENU_COPY_EXISTING";
        public const string STR_MENU_ROOM = "MENU_ROOM";
        public const string STR_MENU_DECK = "MENU_DECK";
        public const string STR_MENU_WALL = "MENU_WALL";
        public const string STR_MENU_DORMER = "MENU_DORMER";
        public const string STR_MENU_SECTOR = "MENU_SECTOR";
        public const string STR_MENU_STAIRS = "MENU_STAIRS";
        public const string STR_MENU_TEXT = "MENU_TEXT";
        public const string STR_MENU_ARROW = "MENU_ARROW";
        public const string STR_MENU_LINE = "MENU_LINE";
        public const string STR_MENU_RECT = "MENU_RECT";
        public const string STR_MENU_ELLIPSE = "MENU_ELLIPSE";
        public const string STR_MENU_PHOTO = "MENU_PHOTO";
        public const string STR_MENU_ADD_LINE_ITEM = "MENU_ADD_LINE_ITEM";
        public const string STR_MENU_BREAK = "MENU_BREAK";
        public const string STR_MENU_ADD_VERTEX = "MENU_ADD_VERTEX";
        public const string STR_MENU_MISSING_WALL = "MENU_MISSING_WALL";
        public const string STR_MENU_DOORWAY = "MENU_DOORWAY";
        public const string STR_MENU_WINDOW = "MENU_WINDOW";
        public const string STR_MENU_ORIENT = "MENU_ORIENT";
        public const string STR_MENU_ORIENT_LAYDIRECTION = "MENU_ORIENT_LAYDIRECTION";
        public const string STR_MENU_SCALE = "MENU_SCALE";
        public const string STR_MENU_FLIP_HORIZ = "MENU_FLIP_HORIZ";
        public const string STR_MENU_FLIP_VERT = "MENU_FLIP_VERT";
        public const string STR_MENU_ROTATE = "MENU_ROTATE";
        public const string STR_MENU_SHOW_ITEM_LIST = "MENU_SHOW_ITEM_LIST";
        public const string STR_MENU_REF_OBJECT = "MENU_REF_OBJECT";
        public const string STR_MENU_ROOF = "MENU_ROOF";
        public const string STR_MENU_LOAD_TEMPLATE = "MENU_LOAD_TEMPLATE";
        public const string STR_MENU_SAVE_TEMPLATE = "MENU_SAVE_TEMPLATE";
        public const string STR_MENU_INSPECT = "MENU_INSPECT";
        public const string STR_MENU_MACRO_SMARTLIST = "MENU_MACRO_SMARTLIST";
        public const string STR_MENU_REF_LINE = "MENU_REF_LINE";
        public const string STR_MENU_REF_POINT = "MENU_REF_POINT";
        public const string STR_MENU_SHOW_ROOF_ANNOTATION = "MENU_SHOW_ROOF_ANNOTATION";
        public const string STR_MENU_DEMOLITION = "MENU_DEMOLITION";

        public const string STR_MENU_WALK = "MENU_WALK";
        public const string STR_MENU_STUDY = "MENU_STUDY";
        public const string STR_MENU_HAND = "MENU_HAND";
        public const string STR_MENU_ZOOM_IN = "MENU_ZOOM_IN";
        public const string STR_MENU_ZOOM_OUT = "MENU_ZOOM_OUT";
        public const string STR_MENU_ZOOM = "MENU_ZOOM";
        public const string STR_MENU_SHOW_GRID = "MENU_SHOW_GRID";
        public const string STR_MENU_SNAP_TO_GRID = "MENU_SNAP_TO_GRID";
        public const string STR_MENU_SHOW_MSR = "MENU_SHOW_MSR";
        public const string STR_MENU_SHOW_OBJECT_LABELS = "MENU_SHOW_OBJECT_LABELS";
        public const string STR_MENU_OUTLINE_ONLY = "MENU_OUTLINE_ONLY";
        public const string STR_MENU_SHOW_SCOPE = "MENU_SHOW_SCOPE";
        public const string STR_MENU_ELEVATION_VIEW = "MENU_ELEVATION_VIEW";
        public const string STR_MENU_PLAN_VIEW = "MENU_PLAN_VIEW";
        public const string STR_MENU_CAMERA_VIEW = "MENU_CAMERA_VIEW";

        public const string STR_MENU_SHOW_CATALOG = "MENU_SHOW_CATALOG";
        public const string STR_MENU_SHOW_PROP_WIN = "MENU_SHOW_PROP_WIN";
        public const string STR_MENU_RESET_DOCKING_TO_DEFAULT = "MENU_RESET_DOCKING_TO_DEFAULT";

        public const string STR_MENU_SHOW_FILTER = "MENU_SHOW_FILTER";
        public const string STR_MENU_SNAP_LINE = "MENU_SNAP_LINE";

        /// <summary>
        /// These keys have no MENU_ prefix, and they sit alongside the item keys above in the same
        /// lookup through GetStr.
        /// </summary>
        public const string STR_VIEW_DETAIL_MENU = "VIEW_DETAIL_MENU";
        public const string STR_SUBLABELS_MENU = "SUBLABELS_MENU";
        public const string STR_GROUPING_MENU = "GROUPING_MENU";

        public const string STR_VIEW_PANE_MENU = "VIEW_PANE_MENU";
        public const string STR_VIEW_TOOLBAR_MENU = "VIEW_TOOLBAR_MENU";

        public const string STR_ZOOM_MENU = "ZOOM_MENU";
        public const string STR_INSERT_MENU = "INSERT_MENU";
        public const string STR_EXPORT_MENU = "EXPORT_MENU";
        public const string STR_IMPORT_MENU = "IMPORT_MENU";

        public const string STR_MENU_VIEW_LIST = "MENU_VIEW_LIST";
        public const string STR_MENU_TEMPLATE_LIST = "MENU_TEMPLATE_LIST";
        public const string STR_MENU_GLOBAL_EST_CHANGES = "MENU_GLOBAL_EST_CHANGES";

        public const string STR_MENU_FACTORING = "MENU_FACTORING";
        public const string STR_MENU_ADD_NEW_SKETCH = "MENU_ADD_NEW_SKETCH";
        public const string STR_MENU_TOOLBAR_TOOLS = "MENU_TOOLBAR_TOOLS";
        public const string STR_MENU_TOOLBAR_ANNOTATION = "MENU_TOOLBAR_ANNOTATION";

        public const string STR_MENU_DEBUG_DUMP_SYMBOLS = "MENU_DEBUG_DUMP_SYMBOLS";
        public const string STR_MENU_DEBUG_DUMP_ITEM_DEFS = "MENU_DEBUG_DUMP_ITEM_DEFS";
        public const string STR_MENU_DEBUG_RECORD = "MENU_DEBUG_RECORD";
        public const string STR_MENU_DEBUG_RENUMBER_IDS = "MENU_DEBUG_RENUMBER_IDS";
        public const string STR_MENU_ADD_ROOF = "MENU_ADD_ROOF";
        /// <summary>
        /// The field name says ADD_FENCE, but the value is MENU_FENCE.
        /// </summary>
        public const string STR_MENU_ADD_FENCE = "MENU_FENCE";
        public const string STR_MENU_CUSTOM_ROOF = "MENU_CUSTOM_ROOF";
        public const string STR_MENU_GENERATE_EXT = "MENU_GENERATE_EXT_WALLS";
        public const string STR_MENU_GENERATE_ROOMS = "MENU_GENERATE_ROOMS_FROM_SURFS";
        public const string STR_MENU_EXTERIOR_SURFACE_RESET = "MENU_EXTERIOR_SURFACE_RESET";
        public const string STR_MENU_EXSURFACE_DEBUG_ONLY_ONE = "MENU_EXTERIOR_SURFACE_DEBUG_ONLY_ONE";
        public const string STR_MENU_EXSURFACE_DEBUG_CLEAR = "MENU_EXTERIOR_SURFACE_DEBUG_CLEAR";

        /// <summary>
        /// This value comes from a SKPROPDEF_ family of keys rather than MENU_, so a menu entry and
        /// that property share one piece of text. Changing the string behind the key changes both.
        /// </summary>
        public const string STR_MENU_ROOM_UNDER_STAIR = "SKPROPDEF_ROOM_UNDER";

        public const string STR_MENU_EXPORT_XAML = "MENU_EXPORT_XAML";

        /// <summary>
        /// These two values keep the STR_ prefix inside the key itself, unlike their neighbours.
        /// The string table entry has to carry that prefix as well.
        /// </summary>
        public const string STR_MENU_IMPORT_ROOF_AS_WIREFRAME = "STR_MENU_IMPORT_ROOF_AS_WIREFRAME";
        public const string STR_MENU_IMPORT_ROOF_AS_LINES = "STR_MENU_IMPORT_ROOF_AS_LINES";
        public const string STR_MENU_IMPORT_SKYNET = "MENU_IMPORT_SKYNET";
        public const string STR_MENU_CHANGE_EXT_WALL_WIDTH = "MENU_CHANGE_EXT_WALL_WIDTH";

        public const string STR_MENU_SPLIT_HORIZONTAL = "MENU_SPLIT_HORIZONTAL";
        public const string STR_MENU_SPLIT_VERTICAL = "MENU_SPLIT_VERTICAL";
        public const string STR_MENU_EXIT_SPLIT = "MENU_EXIT_SPLIT";

        public const string STR_MENU_VIEW_TOP = "MENU_VIEW_TOP";
        public const string STR_MENU_VIEW_FRONT = "MENU_VIEW_FRONT";
        public const string STR_MENU_VIEW_BACK = "MENU_VIEW_BACK";
        public const string STR_MENU_VIEW_LEFT = "MENU_VIEW_LEFT";
        public const string STR_MENU_VIEW_RIGHT = "MENU_VIEW_RIGHT";
        public const string STR_MENU_FRONT_LEFT = "MENU_FRONT_LEFT";
        public const string STR_MENU_FRONT_RIGHT = "MENU_FRONT_RIGHT";
        public const string STR_MENU_BACK_LEFT = "MENU_BACK_LEFT";
        public const string STR_MENU_BACK_RIGHT = "MENU_BACK_RIGHT";

        public const string STR_MENU_SKYNET_ROTATE = "MENU_SKYNET_ROTATE";
        public const string STR_MENU_SKYNET_EDGE = "MENU_SKYNET_EDGE";
        public const string STR_MENU_SKYNET_FLAT_RIDGE = "MENU_SKYNET_FLAT_RIDGE";
        public const string STR_MENU_SKYNET_VALLEY = "MENU_SKYNET_VALLEY";
        public const string STR_MENU_SKYNET_HIP_RIDGE = "MENU_SKYNET_HIP_RIDGE";
        public const string STR_MENU_SKYNET_CREATE = "MENU_SKYNET_CREATE";
        public const string STR_MENU_SKYNET_ORIENTATION = "MENU_SKYNET_ORIENTATION";
        public const string STR_MENU_SKYNET_GO = "MENU_SKYNET_GO";
        public const string STR_MENU_SKYNET_CORRESPOND_ENTER = "MENU_SKYNET_CORRESPOND_ENTER";
        public const string STR_MENU_SKYNET_CORRESPONDENCE_SELECT = "MENU_SKYNET_CORRESPONDENCE_SELECT";
        public const string STR_MENU_SKYNET_CROP = "MENU_SKYNET_CROP_IMAGE";
        public const string STR_MENU_SKYNET_PERIMETER = "MENU_SKYNET_PERIMETER";
        public const string STR_MENU_SKYNET_INTERIOR_LINES = "MENU_SKYNET_INTERIOR_LINES";
        public const string STR_MENU_SKYNET_ROTATE_AUTO = "MENU_SKYNET_ROTATE_AUTO";
        /// <summary>
        /// These values are short, unprefixed keys such as EDGE and VALLEY. Because they are so
        /// generic, a new key elsewhere with the same text would resolve to the same string.
        /// </summary>
        public const string STR_MENU_SKYNET_LINE_TYPE_EDGE = "EDGE";
        public const string STR_MENU_SKYNET_LINE_TYPE_FLAT_RIDGE = "FLAT_RIDGE";
        public const string STR_MENU_SKYNET_LINE_TYPE_HIP_RIDGE = "HIP_RIDGE";
        public const string STR_MENU_SKYNET_LINE_TYPE_VALLEY = "VALLEY";
        public const string STR_MENU_SKYNET_LINE_TYPE_AUTO = "LINE_TYPE_AUTO";

        public const string STR_MENU_INVERT_IMAGE = "MENU_INVERT_IMAGE";
        public const string STR_MENU_GRAYSCALE = "MENU_GRAYSCALE";

        public const string STR_MENU_DISPLAY_TIP = "MENU_DISPLAY_TIP";
        /// <summary>
        /// These keys have no MENU_ or STR_ prefix in their values, and they are looked up through
        /// GetStr like the rest.
        /// </summary>
        public const string STR_TIP_MANUALLY_PLACED_CUTS_WERE_MODIFIED = "MANUALLY_PLACED_CUTS_WERE_MODIFIED";
        public const string STR_TIP_OPENING_SHAPES_CHANGED_IN_ARCED_WALL = "OPENING_SHAPES_CHANGED_IN_ARCED_WALL";

        public const string STR_MENU_EXTERIOR_CLEAR = "MENU_EXTERIOR_CLEAR";

        public const string STR_MENU_VALBENIX_ITEMS_RESET_ALL_ANSWERS = "MENU_VALBENIX_ITEMS_RESET_ALL_ANSWERS";
        public const string STR_MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS = "MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS";

        /// <summary>
        /// Callers identify a cursor by the int behind each member, and GetSketchCursor casts that
        /// int back to this enum. The numbers are the real contract, so existing values must not be
        /// renumbered. Members from 101 up are looked up in desktopCursors; any number without an
        /// entry there, including the ones below 101, yields null.
        /// </summary>
        public enum SketchCursors
        {
            /// <summary>
            /// CURRENT, DEFAULT, NO and ARROW have no entry in desktopCursors, so GetSketchCursor
            /// returns null for -1, 1, 2 and 3. Any cursor for these values has to come from
            /// somewhere other than this class.
            /// </summary>
            CURRENT = -1,
            DEFAULT = 1,
            NO = 2,
            ARROW = 3,
            /// <summary>
            /// SKETCH_CURSORS_BEGIN and ZOOMOUT share the value 101, so the two names are the same
            /// enum value. desktopCursors keys the zoomout cursor under SKETCH_CURSORS_BEGIN, and
            /// ZOOMOUT finds it too. Adding a separate ZOOMOUT entry would make Dictionary.Add
            /// throw a duplicate-key ArgumentException during type initialization, and RC would
            /// then fail with TypeInitializationException.
            /// </summary>
            SKETCH_CURSORS_BEGIN = 101,
            ZOOMOUT = 101,
            ADDVERT = 102,
            CNMOVE = 103,
            CROSSHAIR = 104,
            DEL = 105,
            DEMOLITION = 106,
            DOORWAY = 107,
            DORMER = 108,
            EDMOVE = 109,
            ELEV = 110,
            HAND = 111,
            LINK = 112,
            MISSING = 113,
            MOVING = 114,
            MVHZ = 115,
            MVVT = 116,
            NOSTAIRS = 117,
            ORIENTAREA = 118,
            ORIENTFRAME = 119,
            ORIENTNONE = 120,
            ORIENTRIDGE = 121,
            ORIENTROLL = 122,
            ORIENTSLOPE = 123,
            ORIENTSTAIRS = 124,
            PASTE = 125,
            /// <summary>
            /// RECT_ROO maps to the same unknown.cur file as UNKNOWN, so both numbers show the same
            /// cursor.
            /// </summary>
            RECT_ROO = 126,
            RECTRM = 127,
            RECTSECT = 128,
            REFOBJ = 129,
            ROOF = 130,
            ROOFE = 131,
            ROOFOP = 132,
            ROTATE2 = 133,
            ROTATE = 134,
            RTAB = 135,
            SCOPE2 = 136,
            SCOPE = 137,
            STAIRS = 138,
            SYNCUNDER = 139,
            ADDTEXT = 140,
            UNDER = 141,
            UNKNOWN = 142,
            WINDOW_COLON = 143,
            WSSEL = 144,
            ZOOM = 145,
            ZOOMEXT = 146,
            ZOOMIN = 147,
            PAINTBUCKET = 148,
            ROTATE3D = 149,
            WIRE = 150,
            WIRELINE = 151,
            WIREPOINT = 152,
            NO_INTERSECTION = 153,
            NO_MEASUREMENT = 154,
            NO_OVERLAPPING = 155,
            NO_ROOM_INSIDE_ROOM = 156,
            CROSSHAIR_BLACK_WHITE = 157,
            // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
            // (sketchpad's cursor table: a second move key, and cursors with no .cur file here).
            MOVING2 = 158,
            ORIENTFIXED = 159,
            POINT = 160,
            ROOFLAYER = 161,
            RESIZE_NS = 162,
            RESIZE_WE = 163
        };

        /// <summary>
        /// Maps each cursor number from 101 to 157 to a .cur key. The names follow the enum
        /// loosely, for example DEL to delete, ELEV to elevation, MOVING to move, ADDTEXT to text
        /// and WINDOW_COLON to window. The collection initializer calls Add for each pair, so a
        /// repeated key throws while the type initializes. The dictionary is readonly and is never
        /// written after construction, so lookups do not change it.
        /// </summary>
        private static readonly Dictionary<SketchCursors, string> desktopCursors = new Dictionary<SketchCursors, string>()
        {
            {SketchCursors.SKETCH_CURSORS_BEGIN, "cursors.zoomout.cur"},
            {SketchCursors.ADDVERT, "cursors.addvert.cur"},
            {SketchCursors.CNMOVE,"cursors.cnmove.cur"},
            {SketchCursors.CROSSHAIR, "cursors.crosshair.cur"},
            {SketchCursors.DEL, "cursors.delete.cur"},
            {SketchCursors.DEMOLITION, "cursors.demolition.cur"},
            {SketchCursors.DOORWAY, "cursors.doorway.cur"},
            {SketchCursors.DORMER, "cursors.dormer.cur"},
            {SketchCursors.EDMOVE, "cursors.edmove.cur"},
            {SketchCursors.ELEV, "cursors.elevation.cur"},
            {SketchCursors.HAND, "cursors.hand.cur"},
            {SketchCursors.LINK, "cursors.link.cur"},
            {SketchCursors.MISSING, "cursors.missing.cur"},
            {SketchCursors.MOVING, "cursors.move.cur"},
            {SketchCursors.MVHZ, "cursors.mvhz.cur"},
            {SketchCursors.MVVT, "cursors.mvvt.cur"},
            {SketchCursors.NOSTAIRS, "cursors.nostairs.cur"},
            {SketchCursors.ORIENTAREA, "cursors.orientarea.cur"},
            {SketchCursors.ORIENTFRAME, "cursors.orientframe.cur"},
            {SketchCursors.ORIENTNONE, "cursors.orientnone.cur"},
            {SketchCursors.ORIENTRIDGE, "cursors.orientridge.cur"},
            {SketchCursors.ORIENTROLL, "cursors.orientroll.cur"},
            {SketchCursors.ORIENTSLOPE, "cursors.orientslope.cur"},
            {SketchCursors.ORIENTSTAIRS, "cursors.orientstairs.cur"},
            {SketchCursors.PASTE, "cursors.paste.cur"},
            {SketchCursors.RECT_ROO, "cursors.unknown.cur"},
            {SketchCursors.RECTRM, "cursors.rectrm.cur"},
            {SketchCursors.RECTSECT, "cursors.rectsect.cur"},
            {SketchCursors.REFOBJ, "cursors.refobj.cur"},
            {SketchCursors.ROOF, "cursors.roof.cur"},
            {SketchCursors.ROOFE, "cursors.roofe.cur"},
            {SketchCursors.ROOFOP, "cursors.roofop.cur"},
            {SketchCursors.ROTATE2, "cursors.rotate2.cur"},
            {SketchCursors.ROTATE, "cursors.rotate.cur"},
            {SketchCursors.RTAB, "cursors.rtab.cur"},
            {SketchCursors.SCOPE2, "cursors.scope2.cur"},
            {SketchCursors.SCOPE, "cursors.scope.cur"},
            {SketchCursors.STAIRS, "cursors.stairs.cur"},
            {SketchCursors.SYNCUNDER, "cursors.syncunder.cur"},
            {SketchCursors.ADDTEXT, "cursors.text.cur"},
            {SketchCursors.UNDER, "cursors.under.cur"},
            {SketchCursors.UNKNOWN, "cursors.unknown.cur"},
            {SketchCursors.WINDOW_COLON, "cursors.window.cur"},
            {SketchCursors.WSSEL, "cursors.wssel.cur"},
            {SketchCursors.ZOOM, "cursors.zoom.cur"},
            {SketchCursors.ZOOMEXT, "cursors.zoomext.cur"},
            {SketchCursors.ZOOMIN, "cursors.zoomin.cur"},
            {SketchCursors.PAINTBUCKET, "cursors.paint_bucket.cur"},
            {SketchCursors.ROTATE3D, "cursors.rotate3D.cur"},
            {SketchCursors.WIRE, "cursors.wire.cur"},
            {SketchCursors.WIRELINE, "cursors.wireline.cur"},
            {SketchCursors.WIREPOINT, "cursors.wirepoint.cur"},
            {SketchCursors.NO_INTERSECTION, "cursors.nointersection.cur"},
            {SketchCursors.NO_MEASUREMENT, "cursors.nomeasurement.cur"},
            {SketchCursors.NO_OVERLAPPING, "cursors.nooverlapping.cur"},
            {SketchCursors.NO_ROOM_INSIDE_ROOM, "cursors.noroominsideroom.cur"},
            {SketchCursors.CROSSHAIR_BLACK_WHITE, "cursors.crosshairblackwhite.cur"}
        };
        /// <summary>
        /// Takes a plain int so callers can pass stored or enum-cast numbers. The number is cast to
        /// SketchCursors, mapped through desktopCursors, and the .cur bytes are handed to
        /// CursorResourceLoader. It returns null when the number has no table entry. Example: 134
        /// casts to ROTATE, maps to cursors.rotate.cur, and that file's bytes are loaded.
        /// </summary>
        public static Cursor GetSketchCursor(int cursor)
        {
            string cursorFileName;
            // Casting an int to an enum never fails, even for numbers with no named member. An
            // unknown number such as 999 simply misses in TryGetValue and falls to the null
            // return.
            if (!desktopCursors.TryGetValue((SketchCursors)cursor, out cursorFileName))
            {
                // Callers must handle null. This happens for -1, 1, 2, 3, every number from 158 to
                // 163, and any other number absent from the table.
                return null;
            }
            
            // .cur files are binary files representing cursors for winforms; to use them we need to get the byte array from the stream.
            Stream cursorStream = GetResourceStream(cursorFileName);
            // CopyTo reads from the stream's current position to its end. ToArray returns exactly
            // the bytes written, not the MemoryStream's larger internal buffer, so the loader
            // receives a correctly sized array.
            var memStream = new MemoryStream();
            cursorStream.CopyTo(memStream);
            return CursorResourceLoader.LoadEmbeddedCursor(memStream.ToArray(), 0);
        }
        #endregion Menus

        #endregion Strings

        #region ToolBar
        /// <summary>
        /// The Catalog subgroup under ToolBars, fetched through the image loaders like every other
        /// key.
        /// </summary>
        public const string TOOLBAR_PALETTE = "ToolBars.Catalog.catalog_pal_sm.png";
        public const string TOOLBAR_FINE_TUNE = "ToolBars.Catalog.catalog_fine_sm.png";
        public const string TOOLBAR_QUICK_EST = "ToolBars.Catalog.quickest_sm.png";
        public const string TOOLBAR_DISPLAY_ITEM_DEF = "ToolBars.Catalog.info_sm.png";

        /// <summary>
        /// The MainToolBar subgroup. Small variants mostly end in _sm, while others such as
        /// line.png and copy.png do not, so take each value from its constant rather than from the
        /// pattern.
        /// </summary>
        public const string TOOLBAR_SELECT_SM = "ToolBars.MainToolBar.select_sm.png";
        public const string TOOLBAR_SELUND_SM = "ToolBars.MainToolBar.selund_sm.png";
        public const string TOOLBAR_SYNCUND_SM = "ToolBars.MainToolBar.syncund_sm.png";
        public const string TOOLBAR_UNDO_SM = "ToolBars.MainToolBar.undo_sm.png";
        public const string TOOLBAR_ROOM_SM = "ToolBars.MainToolBar.room_sm.png";
        public const string TOOLBAR_ROOF_SM = "ToolBars.MainToolBar.roof_sm.png";
        public const string TOOLBAR_ROOF_GABLE_SM = "ToolBars.MainToolBar.roof_gable_sm.png";
        public const string TOOLBAR_ROOF_SHED_SM = "ToolBars.MainToolBar.roof_shed_sm.png";
        public const string TOOLBAR_ROOF_HIP_SM = "ToolBars.MainToolBar.roof_hip_sm.png";
        public const string TOOLBAR_ROOF_PARTIAL_HIP_SM = "ToolBars.MainToolBar.roof_partial_hip_sm.png";
        public const string TOOLBAR_ROOF_DUTCH_HIP_SM = "ToolBars.MainToolBar.roof_dutch_sm.png";
        public const string TOOLBAR_ROOF_HALF_HIP_SM = "ToolBars.MainToolBar.roof_half_hip_sm.png";
        public const string TOOLBAR_ROOF_GAMBREL_SM = "ToolBars.MainToolBar.roof_gambrel_sm.png";
        public const string TOOLBAR_ROOF_BARREL_SM = "ToolBars.MainToolBar.roof_barrel_sm.png";
        public const string TOOLBAR_ROOF_TURRET_SM = "ToolBars.MainToolBar.roof_turret_sm.png";
        public const string TOOLBAR_DORMER_SM = "ToolBars.MainToolBar.dormer_sm.png";
        public const string TOOLBAR_WALL_SM = "ToolBars.MainToolBar.wall_sm.png";
        public const string TOOLBAR_STAIRS_SM = "ToolBars.MainToolBar.stairs_sm.png";
        public const string TOOLBAR_DOOR_SM = "ToolBars.MainToolBar.door_sm.png";
        public const string TOOLBAR_DOOR_STANDARD_SM = "ToolBars.MainToolBar.door_standard_sm.png";
        public const string TOOLBAR_DOOR_BIFOLD_SM = "ToolBars.MainToolBar.door_bifold_sm.png";
        public const string TOOLBAR_DOOR_SLIDING_SM = "ToolBars.MainToolBar.door_sliding_sm.png";
        public const string TOOLBAR_DOOR_DUTCH_SM = "ToolBars.MainToolBar.door_dutch_sm.png";
        public const string TOOLBAR_DOOR_POCKET_SM = "ToolBars.MainToolBar.door_pocket_sm.png";
        public const string TOOLBAR_DOOR_OVERHEAD_SM = "ToolBars.MainToolBar.door_overhead_sm.png";
        public const string TOOLBAR_DOOR_GATE_SM = "ToolBars.MainToolBar.door_gate_sm.png";
        public const string TOOLBAR_WINDOW_SM = "ToolBars.MainToolBar.window_sm.png";
        public const string TOOLBAR_WINDOW_STANDARD_SM = "ToolBars.MainToolBar.window_standard_sm.png";
        public const string TOOLBAR_WINDOW_BAY_SM = "ToolBars.MainToolBar.window_bay_sm.png";
        public const string TOOLBAR_WINDOW_BOX_SM = "ToolBars.MainToolBar.window_box_sm.png";
        public const string TOOLBAR_WINDOW_BOW_SM = "ToolBars.MainToolBar.window_bow_sm.png";
        public const string TOOLBAR_WINDOW_BAY_ROOF_SM = "ToolBars.MainToolBar.window_bay_roof_sm.png";
        public const string TOOLBAR_WINDOW_BOX_ROOF_SM = "ToolBars.MainToolBar.window_box_roof_sm.png";
        public const string TOOLBAR_WINDOW_BOW_ROOF_SM = "ToolBars.MainToolBar.window_bow_roof_sm.png";
        public const string TOOLBAR_WOPEN_SM = "ToolBars.MainToolBar.wopen_sm.png";
        public const string TOOLBAR_TEMPLATE_SM = "ToolBars.MainToolBar.template_sm.png";
        public const string TOOLBAR_SAVETEMPLATE_SM = "ToolBars.MainToolBar.savetemplate_sm.png";
        public const string TOOLBAR_BREAK_SM = "ToolBars.MainToolBar.break_sm.png";
        public const string TOOLBAR_ADDVERT_SM = "ToolBars.MainToolBar.addvert_sm.png";
        public const string TOOLBAR_FLPHORZ_SM = "ToolBars.MainToolBar.flphorz_sm.png";
        public const string TOOLBAR_FLPVERT_SM = "ToolBars.MainToolBar.flpvert_sm.png";
        public const string TOOLBAR_ROTATE_SM = "ToolBars.MainToolBar.rotate_sm.png";
        public const string TOOLBAR_ORIENT_SM = "ToolBars.MainToolBar.orient_sm.png";
        public const string TOOLBAR_COVFLOOR_DIR_SM = "ToolBars.MainToolBar.coverfloor_lay_direction_sm.png";
        public const string TOOLBAR_REFOBJ_SM = "ToolBars.MainToolBar.refobj_sm.png";
        public const string TOOLBAR_SECTOR_SM = "ToolBars.MainToolBar.sector_sm.png";
        public const string TOOLBAR_SHAPE_SM = "ToolBars.MainToolBar.shape_sm.png";
        public const string TOOLBAR_SPLITTER = "ToolBars.MainToolBar.splitter.png";
        public const string TOOLBAR_REFLINE_SM = "ToolBars.MainToolBar.refline_sm.png";
        public const string TOOLBAR_REFPT_SM = "ToolBars.MainToolBar.refpt_sm.png";
        public const string TOOLBAR_TEXT_SM = "ToolBars.MainToolBar.text_sm.png";
        public const string TOOLBAR_ARROW_SM = "ToolBars.MainToolBar.arrow_sm.png";
        public const string TOOLBAR_LINE_SM = "ToolBars.MainToolBar.line.png";
        public const string TOOLBAR_RECT_SM = "ToolBars.MainToolBar.rectangle.png";
        public const string TOOLBAR_CIRCLE_SM = "ToolBars.MainToolBar.circle.png";
        public const string TOOLBAR_FREE_FORM = "ToolBars.MainToolBar.free_form.png";
        public const string TOOLBAR_FILL_SM = "ToolBars.MainToolBar.paint_bucket.png";
        public const string TOOLBAR_COPY = "ToolBars.MainToolBar.copy.png";
        public const string TOOLBAR_CUT = "ToolBars.MainToolBar.cut.png";
        public const string TOOLBAR_PASTE = "ToolBars.MainToolBar.paste.png";
        public const string TOOLBAR_FILL_COLOR_SM = "ToolBars.MainToolBar.paint_bucket_fill.png";
        public const string TOOLBAR_LINE_COLOR_SM = "ToolBars.MainToolBar.line_color.png";
        public const string TOOLBAR_LINE_WIDTH_SM = "ToolBars.MainToolBar.line_width.png";
        /// <summary>
        /// This toolbar key points into _16 rather than ToolBars, which shows that the constant's
        /// group does not decide the folder.
        /// </summary>
        public const string TOOLBAR_RIBBON_BAR_STATE = "_16.full.png";
        public const string TOOLBAR_INSPECT_SM = "ToolBars.MainToolBar.inspect_sm.png";
        public const string TOOLBAR_PROPERTIES = "ToolBars.MainToolBar.properties.png";
        public const string TOOLBAR_SHIFT_SM = "ToolBars.MainToolBar.shift_sm.png";
        public const string TOOLBAR_CTRL_SM = "ToolBars.MainToolBar.ctrl_sm.png";
        /// <summary>
        /// These two keys are a pair, one picture for each state of the same toggle.
        /// </summary>
        public const string TOOLBAR_ALGO_GO = "ToolBars.MainToolBar.toggle_calculations_on.png";
        public const string TOOLBAR_ALGO_STOP = "ToolBars.MainToolBar.toggle_calculations_off.png";
        /// <summary>
        /// The numeric suffixes select pixel-size variants of one icon, and the _NEW entries are a
        /// second set at the same sizes. The caller chooses the key that fits its button size.
        /// </summary>
        public const string TOOLBAR_TEXTURE24 = "ToolBars.MainToolBar.texture24.png";
        public const string TOOLBAR_TEXTURE32 = "ToolBars.MainToolBar.texture32.png";
        public const string TOOLBAR_PROPERTIES24 = "ToolBars.MainToolBar.properties24.png";
        public const string TOOLBAR_PROPERTIES32 = "ToolBars.MainToolBar.properties32.png";
        public const string TOOLBAR_PROPERTIES48 = "ToolBars.MainToolBar.properties48.png";
        public const string TOOLBAR_PROPERTIES_NEW = "ToolBars.MainToolBar.properties_new.png";
        public const string TOOLBAR_PROPERTIES24_NEW = "ToolBars.MainToolBar.properties24_new.png";
        public const string TOOLBAR_PROPERTIES32_NEW = "ToolBars.MainToolBar.properties32_new.png";
        public const string TOOLBAR_PROPERTIES48_NEW = "ToolBars.MainToolBar.properties48_new.png";
        public const string TOOLBAR_DELETE24 = "ToolBars.MainToolBar.delete24.png";
        /// <summary>
        /// This value is the same file as TOOLBAR_ROOM_SM, while the _NEW entries point to separate
        /// generate_rooms images. Changing that one file changes every button that uses either
        /// constant.
        /// </summary>
        public const string TOOLBAR_GEN_ROOMS24 = "ToolBars.MainToolBar.room_sm.png";
        public const string TOOLBAR_GEN_ROOMS24_NEW = "ToolBars.MainToolBar.generate_rooms24.png";
        public const string TOOLBAR_GEN_ROOMS32_NEW = "ToolBars.MainToolBar.generate_rooms32.png";
        public const string TOOLBAR_DECK = "ToolBars.MainToolBar.deck.png";
        public const string TOOLBAR_FENCE = "ToolBars.MainToolBar.fence.png";
        /// <summary>
        /// Shares the wopen_sm.png value with TOOLBAR_WOPEN_SM, so both constants load one image.
        /// </summary>
        public const string TOOLBAR_MISSING_WALL = "ToolBars.MainToolBar.wopen_sm.png";
        public const string TOOLBAR_MACRO = "ToolBars.MainToolBar.macro.png";
        public const string TOOLBAR_SET_SCALE = "ToolBars.MainToolBar.scale.png";
        public const string TOOLBAR_ICON = "ToolBars.MainToolBar.icon.png";
        public const string TOOLBAR_NEW = "ToolBars.MainToolBar.new.png";
        public const string TOOLBAR_PREFERENCES = "ToolBars.MainToolBar.sketch_preferences.png";
        public const string TOOLBAR_EXPORT = "ToolBars.MainToolBar.export.png";
        public const string TOOLBAR_IMPORT = "ToolBars.MainToolBar.import.png";
        public const string TOOLBAR_MESURMENT_ROUNDING = "ToolBars.MainToolBar.measurements.png";
        public const string TOOLBAR_FONT_SIZE = "ToolBars.MainToolBar.font_size.png";
        public const string TOOLBAR_SUBGROUP_LABELING = "ToolBars.MainToolBar.subgroup_labeling.png";
        public const string TOOLBAR_VISIBLE_WINDOWS = "ToolBars.MainToolBar.visible_windows.png";
        public const string TOOLBAR_LOAD_VIEW = "ToolBars.MainToolBar.load_view.png";
        public const string TOOLBAR_SAVE_VIEW = "ToolBars.MainToolBar.save_view.png";
        public const string TOOLBAR_FULLSCREEN_SM = "ToolBars.MainToolBar.fullscreen_sm.png";

        /// <summary>
        /// These values start with capital letters. Keys go to _rb exactly as written, so the
        /// letter case here has to match the resource names.
        /// </summary>
        public const string TOOLBAR_RECORD = "ToolBars.MainToolBar.Record.png";
        public const string TOOLBAR_PAUSE = "ToolBars.MainToolBar.Pause.png";
        public const string TOOLBAR_PLAY = "ToolBars.MainToolBar.Play.png";
        public const string TOOLBAR_UNLOAD = "ToolBars.MainToolBar.Unload.png";
        public const string TOOLBAR_RAGE_LOAD = "ToolBars.MainToolBar.RageLoad.png";

        public const string TOOLBAR_NEXT_SM = "ToolBars.MainToolBar.next_sm.png";
        public const string TOOLBAR_PREV_SM = "ToolBars.MainToolBar.prev_sm.png";
        public const string TOOLBAR_UP_SM = "ToolBars.MainToolBar.up_sm.png";
        public const string TOOLBAR_DOWN_SM = "ToolBars.MainToolBar.down_sm.png";

        /// <summary>
        /// The ViewToolBar subgroup, loaded through the same image methods as the main toolbar.
        /// </summary>
        public const string TOOLBAR_ANNOTATION = "ToolBars.ViewToolBar.annotation.png";
        public const string TOOLBAR_SHOWMSR_SM = "ToolBars.ViewToolBar.showmsr_sm.png";
        public const string TOOLBAR_SHOWLABELS_SM = "ToolBars.ViewToolBar.showlabels_sm.png";
        public const string TOOLBAR_SHOWGRID_SM = "ToolBars.ViewToolBar.showgrid_sm.png";
        public const string TOOLBAR_OUTLINE_SM = "ToolBars.ViewToolBar.outline_sm.png";
        public const string TOOLBAR_PLFILTER = "ToolBars.ViewToolBar.plfilter.png";
        public const string TOOLBAR_SM_FOOTINGS = "ToolBars.ViewToolBar.sm_footings.png";
        public const string TOOLBAR_SM_FRAMING = "ToolBars.ViewToolBar.sm_framing.png";
        public const string TOOLBAR_SM_SHOW_CARPET = "ToolBars.ViewToolBar.sm_show_carpet.png";
        public const string TOOLBAR_SM_SHOW_CARPET_WINDOW = "ToolBars.ViewToolBar.sm_show_carpet_window.png";
        public const string TOOLBAR_SM_SHOW_CARPET_WINDOW_HAS_MANUAL_ROLL = "ToolBars.ViewToolBar.sm_show_carpet_window_has_manual_roll.png";
        public const string TOOLBAR_SNAP_SM = "ToolBars.ViewToolBar.snap_sm.png";
        public const string TOOLBAR_ROOFANNOTATION_SM = "ToolBars.ViewToolBar.roofannotation_sm.png";
        public const string TOOLBAR_BEARING_WALL = "ToolBars.ViewToolBar.bearing.png";
        public const string TOOLBAR_UNDERSTAIRS = "ToolBars.ViewToolBar.understair.png";

        public const string TOOLBAR_SM_SHOW_CARPET_OVERLAY = "ToolBars.ViewToolBar.sm_show_carpet_overlay.png";
        public const string TOOLBAR_ROOF_MEASUREMENT_LOCKS = "ToolBars.ViewToolBar.Roof_Measurement_Locks.png";
        public const string TOOLBAR_SHOW_IMAGE_UNDERLAY = "ToolBars.ViewToolBar.Show_Image_Underlay.png";

        /// <summary>
        /// The ViewRightToolBar subgroup, holding the view and zoom buttons.
        /// </summary>
        public const string TOOLBAR_DIRECTIONVIEW_SM = "ToolBars.ViewRightToolBar.directionview_sm.png";
        public const string TOOLBAR_ESURF_SM = "ToolBars.ViewRightToolBar.esurf_sm.png";
        public const string TOOLBAR_WALK_SM = "ToolBars.ViewRightToolBar.walk_sm.png";
        public const string TOOLBAR_STUDY_SM = "ToolBars.ViewRightToolBar.study_sm.png";
        public const string TOOLBAR_HAND_SM = "ToolBars.ViewRightToolBar.hand_sm.png";
        public const string TOOLBAR_ZOOMOUT_SM = "ToolBars.ViewRightToolBar.zoomout_sm.png";
        public const string TOOLBAR_ZOOMIN_SM = "ToolBars.ViewRightToolBar.zoomin_sm.png";
        public const string TOOLBAR_ZOOM_SM = "ToolBars.ViewRightToolBar.zoom_sm.png";
        public const string TOOLBAR_PLANVIEW_SM = "ToolBars.ViewRightToolBar.planview_sm.png";
        public const string TOOLBAR_ELEVATIONVIEW_SM = "ToolBars.ViewRightToolBar.elevationview_sm.png";
        public const string TOOLBAR_3DVIEW_SM = "ToolBars.ViewRightToolBar.3dview_sm.png";
        public const string TOOLBAR_ZOOM_EXT_SM = "ToolBars.ViewRightToolBar.zoomext_sm.png";
        public const string TOOLBAR_ZOOM_SEL_SM = "ToolBars.ViewRightToolBar.zoomsel_sm.png";

        /// <summary>
        /// The three Bluetooth keys give one picture per connection state, so the caller switches
        /// between them.
        /// </summary>
        public const string TOOLBAR_BLUETOOTH_OFF = "ToolBars.ViewTopRightToolBar.bluetooth_off.png";
        public const string TOOLBAR_BLUETOOTH_ON = "ToolBars.ViewTopRightToolBar.bluetooth_on.png";
        public const string TOOLBAR_BLUETOOTH_CONNECTING = "ToolBars.ViewTopRightToolBar.bluetooth_connecting.png";
        public const string TOOLBAR_THIRD_PARTY_ROOF = "ToolBars.ViewTopRightToolBar.rooficon.png";
        public const string TOOLBAR_PICTOMETRY_IMAGE = "ToolBars.ViewTopRightToolBar.pictometryicon.png";

        /// <summary>
        /// Most aerial tool icons live under _16, not ToolBars.
        /// </summary>
        public const string TOOLBAR_AERIAL_EDGE = "_16.aerial_edges.png";
        public const string TOOLBAR_AERIAL_EXIT = "_16.aerial_exit.png";
        public const string TOOLBAR_AERIAL_FACES = "_16.aerial_faces.png";
        public const string TOOLBAR_AERIAL_HIP = "_16.aerial_hip.png";
        public const string TOOLBAR_AERIAL_RIDGE = "_16.aerial_ridge.png";
        public const string TOOLBAR_AERIAL_ROTATE = "_16.aerial_rotate.png";
        public const string TOOLBAR_AERIAL_VALLEY = "_16.aerial_valley.png";
        /// <summary>
        /// Reuses the main toolbar roof_sm.png, the same file as TOOLBAR_ROOF_SM.
        /// </summary>
        public const string TOOLBAR_AERIAL_ROOF = "ToolBars.MainToolBar.roof_sm.png";
        public const string TOOLBAR_AERIAL_ORIENT = "_16.aerial_orient.png";
        public const string TOOLBAR_AERIAL_ENTER = "_16.aerial_enter.png";
        public const string TOOLBAR_AERIAL_CROP = "_16.crop.png";
        public const string TOOLBAR_AERIAL_PERIMETER_FINDER = "_16.perimeter_finder.png";
        public const string TOOLBAR_AERIAL_INTERIOR_FINDER = "_16.interior_finder.png";
        public const string TOOLBAR_AERIAL_SLOPE_SETTER = "_16.slope.png";
        public const string TOOLBAR_AERIAL_EXTERIOR_MODE = "_16.oblique_enter.png";
        public const string TOOLBAR_AERIAL_IMAGE_DOWNLOAD = "_16.aerial_images_download.png";
        public const string TOOLBAR_AERIAL_IMAGE_IMPORT = "_16.aerial_images_import.png";

        /// <summary>
        /// These VALBENIX keys all point into MainToolBar, and several use very plain file names
        /// such as door.png and all.png.
        /// </summary>
        public const string TOOLBAR_VALBENIX_DOOR = "ToolBars.MainToolBar.door.png";
        public const string TOOLBAR_VALBENIX_WINDOW = "ToolBars.MainToolBar.windows.png";
        public const string TOOLBAR_VALBENIX_PERIMETER = "ToolBars.MainToolBar.perimeter.png";
        public const string TOOLBAR_VALBENIX_STRUCTURE = "ToolBars.MainToolBar.structure.png";

        public const string TOOLBAR_VALBENIX_COMP_NORTH = "ToolBars.MainToolBar.north.png";
        public const string TOOLBAR_VALBENIX_COMP_SOUTH = "ToolBars.MainToolBar.south.png";
        public const string TOOLBAR_VALBENIX_COMP_EAST = "ToolBars.MainToolBar.east.png";
        public const string TOOLBAR_VALBENIX_COMP_WEST = "ToolBars.MainToolBar.west.png";
        public const string TOOLBAR_VALBENIX_COMP_ALL = "ToolBars.MainToolBar.all.png";

        public const string TOOLBAR_VALBENIX_EXT_FRONT = "ToolBars.MainToolBar.front.png";
        public const string TOOLBAR_VALBENIX_EXT_RIGHT = "ToolBars.MainToolBar.right.png";
        public const string TOOLBAR_VALBENIX_EXT_LEFT = "ToolBars.MainToolBar.left.png";
        public const string TOOLBAR_VALBENIX_EXT_REAR = "ToolBars.MainToolBar.rear.png";

        public const string TOOLBAR_VALBENIX_AC_UNIT = "ToolBars.MainToolBar.ac.png";
        public const string TOOLBAR_VALBENIX_PROP_VIEWER = "ToolBars.MainToolBar.property_viewer.png";
        public const string TOOLBAR_VALBENIX_REF_TUBE = "ToolBars.MainToolBar.reflective_tube.png";
        public const string TOOLBAR_VALBENIX_SATELLITE = "ToolBars.MainToolBar.satellite.png";
        public const string TOOLBAR_VALBENIX_SKYLIGHT = "ToolBars.MainToolBar.skylight.png";

        public const string TOOLBAR_VALBENIX_VENT_PIPEJACK = "ToolBars.MainToolBar.vent.png";
        public const string TOOLBAR_VALBENIX_VENT_EXHAUST = "ToolBars.MainToolBar.exhaust_vent.png";
        public const string TOOLBAR_VALBENIX_VENT_TURTLE = "ToolBars.MainToolBar.turtle_vent.png";
        public const string TOOLBAR_VALBENIX_VIEW_EXTERIOR = "ToolBars.MainToolBar.exterior_view.png";
        public const string TOOLBAR_VALBENIX_VIEW_OTHER = "ToolBars.MainToolBar.other_view.png";
        public const string TOOLBAR_VALBENIX_VIEW_ROOF = "ToolBars.MainToolBar.roof_view.png";
        public const string TOOLBAR_VALBENIX_VIEW_TREE = "ToolBars.MainToolBar.tree_view.png";
        public const string TOOLBAR_VALBENIX_RIDGE_VENT = "ToolBars.MainToolBar.ridgevent.png";
        public const string TOOLBAR_VALBENIX_GUTTER = "ToolBars.MainToolBar.raingutter.png";
        public const string TOOLBAR_VALBENIX_VIEW_ROOF_AND_WALLS = "ToolBars.MainToolBar.roof_walls.png";

        /// <summary>
        /// The four selection keys give one picture per choice.
        /// </summary>
        public const string TOOLBAR_VALBENIX_REPAIR_SELECTION = "ToolBars.MainToolBar.repair.png";
        public const string TOOLBAR_VALBENIX_REPLACE_SELECTION = "ToolBars.MainToolBar.replace.png";
        public const string TOOLBAR_VALBENIX_UNKNOWN_SELECTION = "ToolBars.MainToolBar.unknown.png";
        public const string TOOLBAR_VALBENIX_NONE_SELECTION = "ToolBars.MainToolBar.none.png";

        /// <summary>
        /// The ImageInspectionToolBar subgroup.
        /// </summary>
        public const string TOOLBAR_IMAGE_INSPECT_HAIL = "ToolBars.ImageInspectionToolBar.hail.png";
        public const string TOOLBAR_IMAGE_INSPECT_WIND = "ToolBars.ImageInspectionToolBar.wind.png";
        public const string TOOLBAR_IMAGE_INSPECT_MARK_REPLACE = "ToolBars.ImageInspectionToolBar.mark_replace.png";

        /// <summary>
        /// Tab button images under a separate tab group.
        /// </summary>
        public const string TAB_DELETE = "tab.stop.png";
        public const string TAB_CLOSE = "tab.close.png";

        #endregion ToolBar

        /// <summary>
        /// XML data rather than images, meant to be read as streams through GetStreamResource or
        /// GetStreamResourceNoThrow. The image loaders would try to decode these as pictures.
        /// </summary>
        public const string FRAMING_LABOR = "xml.FramingLabor.xml";
        public const string FRAMING_MATERIALS = "xml.FramingMaterials.xml";
        public const string ITEM_CONVERT_XML = "xml.item_convert.xml";
        public const string DEFAULT_XML = "xml.default.xml";
        /// <summary>
        /// Several files come in a plain and a UK version, for example default, rect0 and the stair
        /// set. The caller picks which key to load; nothing in this class chooses between them. The
        /// UK suffix appears as _uk in one value and as _UK in the others.
        /// </summary>
        public const string DEFAULT_UK_XML = "xml.default_uk.xml";
        public const string DECK_XML = "xml.deck.xml";
        public const string DORMER_XML = "xml.dormer.xml";
        public const string OBJECTBUILDER_XML = "xml.objectbuilder.xml";
        public const string PHOTOPOV_XML = "xml.photopov.xml";
        public const string RECT0_XML = "xml.rect0.xml";
        public const string RECT0_UK_XML = "xml.rect0_UK.xml";
        public const string RECTSECT_XML = "xml.rectsect.xml";
        public const string RECTOPEN_XML = "xml.rectopen.xml";
        public const string REFPT_XML = "xml.refpt.xml";
        public const string ROOF2_XML = "xml.roof2.xml";
        public const string HALF_HIP_XML = "xml.half_hip.xml";
        public const string SNAPLINE_XML = "xml.snapline.xml";
        public const string STDITEMS_XML = "xml.stditems.xml";
        public const string STATIC_TEXT_XML = "xml.static_text.xml";
        public const string TEXT_XML = "xml.text.xml";
        public const string STAIR_1_LAND_XML = "xml.stair_1_land.xml";
        public const string STAIR_BIG_XML = "xml.stair_big_u.xml";
        public const string STAIR_REG_XML = "xml.stair_reg.xml";
        public const string STAIR_L_XML = "xml.stair_l.xml";
        public const string STAIR_T_XML = "xml.stair_t.xml";
        public const string STAIR_U_XML = "xml.stair_u.xml";
        public const string BAY_XML = "xml.Bay.xml";
        public const string BOX_XML = "xml.Box.xml";
        public const string BOW_XML = "xml.Bow.xml";
        public const string BAY_ROOF_XML = "xml.bay_roof.xml";
        public const string FAN_ROOF_XML = "xml.fan_roof.xml";
        public const string BAY_W_ROOF_XML = "xml.bay_w_roof.xml";
        public const string BOX_W_ROOF_XML = "xml.box_w_roof.xml";
        public const string BOW_W_ROOF_XML = "xml.bow_w_roof.xml";
        /// <summary>
        /// Named like the other item definition data, and loaded as a stream by the same methods.
        /// </summary>
        public const string DEPRECATED_ITEMDEFS = "xml.DeprecatedItemDefs.xml";
        /// <summary>
        /// The UK stair set mirrors the six stair keys above, one for one.
        /// </summary>
        public const string STAIR_REG_UK_XML = "xml.stair_reg_UK.xml";
        public const string STAIR_1_LAND_UK_XML = "xml.stair_1_land_UK.xml";
        public const string STAIR_L_UK_XML = "xml.stair_l_UK.xml";
        public const string STAIR_T_UK_XML = "xml.stair_t_UK.xml";
        public const string STAIR_U_UK_XML = "xml.stair_u_UK.xml";
        public const string STAIR_BIG_UK_XML = "xml.stair_big_u_UK.xml";

        #region Roof Type & Roof Call Out Illustrations
        /// <summary>
        /// From here to the end, the illus entries are illustrations, usually shown through
        /// GetIllusImageSource. Both .jpg and .png appear, and the extension is part of the key.
        /// </summary>
        public const string BARREL = "illus.barrel.jpg";
        public const string BARREL_EAVE_HT = "illus.barrel_eave_ht.jpg";
        public const string BARREL_EAVE_OH = "illus.barrel_eave_o.jpg";
        public const string BARREL_HT = "illus.barrel_ht.jpg";
        public const string BARREL_RAKE_OH = "illus.barrel_rake_o.png";

        public const string COMPASS = "illus.compass.png";

        public const string DOOR_BIFOLD_DOUBLE_1 = "illus.door_bifold_double_1.png";
        public const string DOOR_BIFOLD_DOUBLE_2 = "illus.door_bifold_double_2.png";
        public const string DOOR_BIFOLD_DOUBLE_3 = "illus.door_bifold_double_3.png";
        public const string DOOR_BIFOLD_LEFT_2 = "illus.door_bifold_left_2.png";
        public const string DOOR_BIFOLD_LEFT_3 = "illus.door_bifold_left_3.png";
        public const string DOOR_BIFOLD_1 = "illus.door_bifold_1.png";
        public const string DOOR_BIFOLD_RIGHT_2 = "illus.door_bifold_right_2.png";
        public const string DOOR_BIFOLD_RIGHT_3 = "illus.door_bifold_right_3.png";

        public const string DOOR_DUTCH_DOUBLE_1 = "illus.door_dutch_double_1.png";
        public const string DOOR_DUTCH_DOUBLE_2 = "illus.door_dutch_double_2.png";
        public const string DOOR_DUTCH_DOUBLE_3 = "illus.door_dutch_double_3.png";
        public const string DOOR_DUTCH_LEFT_1 = "illus.door_dutch_left_1.png";
        public const string DOOR_DUTCH_LEFT_2 = "illus.door_dutch_left_2.png";
        public const string DOOR_DUTCH_LEFT_3 = "illus.door_dutch_left_3.png";
        public const string DOOR_DUTCH_RIGHT_1 = "illus.door_dutch_right_1.png";
        public const string DOOR_DUTCH_RIGHT_2 = "illus.door_dutch_right_2.png";
        public const string DOOR_DUTCH_RIGHT_3 = "illus.door_dutch_right_3.png";

        public const string DOOR_OVERHEAD = "illus.door_overhead.png";

        public const string DOOR_POCKET_DOUBLE = "illus.door_pocket_double.png";
        public const string DOOR_POCKET_LEFT = "illus.door_pocket_left.png";
        public const string DOOR_POCKET_RIGHT = "illus.door_pocket_right.png";

        public const string DOOR_SLIDING = "illus.door_sliding.png";

        public const string DOOR_STANDARD_DOUBLE_1 = "illus.door_standard_double_1.png";
        public const string DOOR_STANDARD_DOUBLE_2 = "illus.door_standard_double_2.png";
        public const string DOOR_STANDARD_DOUBLE_3 = "illus.door_standard_double_3.png";
        public const string DOOR_STANDARD_LEFT_1 = "illus.door_standard_left_1.png";
        public const string DOOR_STANDARD_LEFT_2 = "illus.door_standard_left_2.png";
        public const string DOOR_STANDARD_LEFT_3 = "illus.door_standard_left_3.png";
        public const string DOOR_STANDARD_RIGHT_1 = "illus.door_standard_right_1.png";
        public const string DOOR_STANDARD_RIGHT_2 = "illus.door_standard_right_2.png";
        public const string DOOR_STANDARD_RIGHT_3 = "illus.door_standard_right_3.png";

        public const string DORMER = "illus.dormer.jpg";
        public const string DORMER_EAVE = "illus.dormer_eave.jpg";
        public const string DORMER_EAVE_OVER = "illus.dormer_eave_over.png";
        public const string DORMER_RAKE_OVER = "illus.dormer_rake_over.png"; 

        public const string DHIP_EAVE_L = "illus.dhip_eaveheight_a.jpg";
        public const string DHIP_EAVE_R = "illus.dhip_eaveheight_b.jpg";
        public const string DHIP_EAVE_A = "illus.dhip_eaveheight_c.jpg";
        public const string DHIP_EAVE_B = "illus.dhip_eaveheight_d.jpg";
        public const string DHIP_EAVE_OH = "illus.dhip_eave_o.png";
        public const string DHIP_ENDS = "illus.dhip.jpg";
        public const string DHIP_GABLE_HEIGHT = "illus.dhip_gableheight.jpg";
        public const string DHIP_RIDGE_HEIGHT = "illus.dhip_ridge.jpg";
        public const string DHIP_RIDGE_LEFT = "illus.dhip_ridgdist_l.jpg";
        public const string DHIP_RIDGE_RIGHT = "illus.dhip_ridgdist_r.png";

        /// <summary>
        /// DHIP_SLOPE and DHIP_SLOPE_L hold the same value, so both load dhip_slo_a.jpg.
        /// </summary>
        public const string DHIP_SLOPE = "illus.dhip_slo_a.jpg";
        public const string DHIP_SLOPE_L = "illus.dhip_slo_a.jpg";
        public const string DHIP_SLOPE_R = "illus.dhip_slo_b.jpg";
        public const string DHIP_SLOPE_A = "illus.dhip_slo_c.jpg";
        public const string DHIP_SLOPE_B = "illus.dhip_slo_d.jpg";

        /// <summary>
        /// DUTCH_HIP holds the same value as DHIP_ENDS, so both load one file.
        /// </summary>
        public const string DUTCH_HIP = "illus.dhip.jpg";
        public const string DHIP_RAFTER_L = "illus.dhip_rafter_l.jpg";
        public const string DHIP_RAFTER_R = "illus.dhip_rafter_r.jpg";
        public const string DHIP_SPAN = "illus.dhip_span.jpg";
        public const string DHIP_RIDGE_LEN = "illus.dhip_ridgelen.jpg";


        public const string GABLE = "illus.gable2.jpg"; // was gabl_hip2.jpg is others could use a look
        public const string GABLE_EAVE_L = "illus.gabl_eave_a.jpg";
        public const string GABLE_EAVE_OH = "illus.gabl_eave_o.png";
        public const string GABLE_EAVE_R = "illus.gabl_eave_b.jpg";
        public const string GABLE_RAKE_OH = "illus.gabl_rake_o.png";
        public const string GABLE_RIDGE_DIST_L = "illus.gabl_rdgdist-l.jpg";
        public const string GABLE_RIDGE_DIST_R = "illus.gabl_rdgdist-r.jpg";
        public const string GABLE_RIDGE_SPAN = "illus.gabl_span3.jpg";
        public const string GABLE_RIDGE_HT = "illus.gabl_rdght.jpg";

        /// <summary>
        /// GABLE_SLOPE and GABLE_SLOPE_L point at one file.
        /// </summary>
        public const string GABLE_SLOPE = "illus.gabl_slope_a.jpg";
        public const string GABLE_SLOPE_L = "illus.gabl_slope_a.jpg";
        public const string GABLE_SLOPE_R = "illus.gabl_slope_b.jpg";
        public const string GABLE_RAFTER_L = "illus.gable_rafter_l.jpg";
        public const string GABLE_RAFTER_R = "illus.gable_rafter_r.jpg";

        public const string GAMBREL = "illus.gambrel.jpg";
        public const string GAMBREL_EAVE = "illus.gamb_eave.jpg";
        public const string GAMBREL_EAVE_OH = "illus.gamb_eave_o.jpg";
        public const string GAMBREL_LOWER_DIST = "illus.gamb_lowdist.jpg";
        public const string GAMBREL_LOWER_HT = "illus.gamb_lowht.jpg";
        public const string GAMBREL_LOWER_LEN = "illus.gamb_lowlen.jpg";
        public const string GAMBREL_RAKE_OH = "illus.gamb_rake_o.png";
        public const string GAMBREL_UPPER_HT = "illus.gamb_upht.jpg";
        public const string GAMBREL_UPPER_LEN = "illus.gamb_uplen.jpg";
        public const string GAMBREL_UPPER_SLOPE = "illus.gamb_slopup.jpg";
        public const string GAMBREL_LOWER_SLOPE = "illus.gamb_slopdn.jpg";
        public const string GAMBREL_SPAN = "illus.gambrel_span.jpg"; // was gamb_span.jpg

        public const string HALF_HIP = "illus.half_hip.jpg";
        public const string HHIP_EAVE_R = "illus.half_hip_eaveheight_a.jpg";
        public const string HHIP_EAVE_C = "illus.half_hip_eaveheight_c.jpg";
        public const string HHIP_EAVE_D = "illus.half_hip_eaveheight_d.jpg";
        public const string HHIP_EAVE_L = "illus.half_hip_ridgeheight.jpg";
        public const string HHIP_EAVE_OH = "illus.half_hip_eave_o.png";
        public const string HHIP_RAFTER = "illus.half_hip_rafter.jpg";
        public const string HHIP_SLOPE_A = "illus.half_hip_slope_c.jpg";
        public const string HHIP_SLOPE_B = "illus.half_hip_slope_d.jpg";
        public const string HHIP_SLOPE = "illus.half_hip_slope_a.jpg";
        /// <summary>
        /// HHIP_HIPENDS repeats the value of HALF_HIP.
        /// </summary>
        public const string HHIP_HIPENDS = "illus.half_hip.jpg";
        public const string HHIP_RIDGE_LEN = "illus.half_hip_ridgelen.jpg";
        public const string HHIP_SPAN = "illus.half_hip_span.jpg";

        public const string HIP = "illus.hipend.jpg";
        public const string HIP_EAVE_L = "illus.hip_eave-a.jpg";
        public const string HIP_EAVE_R = "illus.hip_eave-b.jpg";
        public const string HIP_EAVE_A = "illus.hip_eave-c.jpg";
        public const string HIP_EAVE_B = "illus.hip_eave-d.jpg";
        public const string HIP_EAVE_OH = "illus.hip_eave_o.png";
        public const string HIP_RIDGE_HEIGHT = "illus.hip_ridge_height.jpg";
        public const string HIP_RIDGE_LEFT = "illus.hip_span_ridgdist_l.jpg";
        public const string HIP_RIDGE_RIGHT = "illus.hip_span_ridgdist_r.jpg";

        /// <summary>
        /// HIP_SLOPE and HIP_SLOPE_L share one value, just as HIP and HIP_HIPENDS do.
        /// </summary>
        public const string HIP_SLOPE = "illus.hipend_slop_a.jpg";
        public const string HIP_SLOPE_L = "illus.hipend_slop_a.jpg";
        public const string HIP_SLOPE_R = "illus.hipend_slop_b.jpg";
        public const string HIP_SLOPE_A = "illus.hipend_slop_c.jpg";
        public const string HIP_SLOPE_B = "illus.hipend_slop_d.jpg";
        public const string HIP_RAFTER_L = "illus.hipend_rafter-a2.jpg";
        public const string HIP_RAFTER_R = "illus.hipend_rafter-b3.jpg";
        public const string HIP_SPAN = "illus.hip_span.jpg";
        public const string HIP_HIPENDS = "illus.hipend.jpg";
        public const string HIP_RIDGE_LEN = "illus.hip_ridgelen.jpg";


        public const string PARTIAL_HIP = "illus.phip.jpg";
        public const string PHIP_EAVE_L = "illus.phip_eave_a.jpg";
        public const string PHIP_EAVE_R = "illus.phip_eave_b.jpg";
        public const string PHIP_EAVE_A = "illus.phip_eave_c.jpg";
        public const string PHIP_EAVE_B = "illus.phip_eave_d.jpg";
        public const string PHIP_EAVE_OH = "illus.phip_eave2.png";
        public const string PHIP_HIPENDS = "illus.phip_ends.jpg";
        public const string PHIP_RAKE_OH = "illus.phip_rake_o.png";
        public const string PHIP_RIDGE_HEIGHT = "illus.phip_ridge.jpg";
        public const string PHIP_RIDGE_LEFT = "illus.phip_ridgdist_l.jpg";
        public const string PHIP_RIDGE_RIGHT = "illus.phip_ridgdist_r.jpg";

        /// <summary>
        /// PHIP_SLOPE and PHIP_SLOPE_L share one value.
        /// </summary>
        public const string PHIP_SLOPE = "illus.phip_slo_a.jpg";
        public const string PHIP_SLOPE_L = "illus.phip_slo_a.jpg";
        public const string PHIP_SLOPE_R = "illus.phip_slo_b.jpg";
        public const string PHIP_SLOPE_A = "illus.phipend_slo_c.jpg";
        public const string PHIP_SLOPE_B = "illus.phipend_slo_d.jpg";
        public const string PHIP_WIDTH = "illus.phip_width.jpg";
        public const string PHIP_RAFTER_L = "illus.phip_rafter_a.jpg";
        public const string PHIP_RAFTER_R = "illus.phip_rafter_b.jpg";
        public const string PHIP_SPAN = "illus.phip_span.png";
        public const string PHIP_RIDGE_LEN = "illus.phip_ridgelen.jpg";

        /// <summary>
        /// The ceiling keys are grouped by ceiling type, each with a general picture followed by
        /// its measurements. The Ibeam regions at the end add length and width pictures for several
        /// of these types.
        /// </summary>
        public const string FLAT_CEILING = "illus.propcf.jpg";
        public const string FLAT_CEILING_HEIGHT = "illus.propcf0.jpg";
        public const string FLAT_CEILING_TOP_HEIGHT = "illus.propcf1.jpg";
        public const string FLAT_CEILING_BASE_HEIGHT = "illus.propcf2.jpg";
        public const string FLAT_CEILING_LEVEL_HEIGHT = "illus.propsclt.jpg";
        public const string FLAT_CEILING_STCS = "illus.propcfst.png";
        /// <summary>
        /// The MISSING_ shapes mirror most of the WINDOW_ shapes near the end of this region, such
        /// as flatarch, octagon, trapezoid, triangle, rect, round and roundarch, each with its own
        /// file.
        /// </summary>
        public const string MISSING_FLATARCH = "illus.missing_flatarch.png";
        public const string MISSING_NOT_TO_TOP = "illus.missing_not_to_top.png";
        public const string MISSING_OCTAGON = "illus.missing_octagon.png";
        public const string MISSING_TRAPEZOID = "illus.missing_trap.png";
        public const string MISSING_TRIANGLE = "illus.missing_triangle.png";
        public const string MISSING_RECT = "illus.missing_rect.png";
        public const string MISSING_ROUND = "illus.missing_round.png";
        public const string MISSING_ROUNDARCH = "illus.missing_roundarch.png";
        public const string MISSING_TO_TOP = "illus.missing_to_top.png";
        public const string PEAKED_CEILING = "illus.propcpk.jpg";
        public const string PEAKED_CEILING_SHORT_HEIGHT = "illus.propcpk1.jpg";
        public const string PEAKED_CEILING_TALL_HEIGHT = "illus.propcpk2.jpg";
        public const string PEAKED_CEILING_PEAK_HEIGHT = "illus.propcpk3.jpg";
        public const string PEAKED_CEILING_PEAK_DISTANCE = "illus.propcpk4.jpg";
        public const string SLOPED_CEILING = "illus.propcsl.jpg";
        public const string SLOPED_CEILING_TOP_HEIGHT = "illus.propcsl1.jpg";
        public const string SLOPED_CEILING_BASE_HEIGHT = "illus.propcsl2.jpg";
        public const string SLOPED_CEILING_SHORT_HEIGHT = "illus.propcsl3.jpg";
        public const string SLOPED_CEILING_TALL_HEIGHT = "illus.propcsl4.jpg";
        public const string SLOPED_CEILING_STCS = "illus.propcsls.jpg";

        public const string STEP_CEILING_STCS = "illus.propcst.jpg";
        public const string STEP_CEILING_TOP_HEIGHT = "illus.propcst1.jpg";
        public const string STEP_CEILING_BASE_HEIGHT = "illus.propcst2.jpg";
        public const string STEP_CEILING_STEP_LENGTH = "illus.propcst3.jpg";

        public const string TRAY_CEILING = "illus.propctray.jpg";
        public const string TRAY_CEILING_HEIGHT = "illus.propctray_height.jpg";
        public const string TRAY_CEILING_OPENING_DISTANCE = "illus.propctray_opening.png";
        public const string TRAY_CEILING_OPENING_HEIGHT = "illus.propctray_open_height.jpg";
        public const string TRAY_CEILING_RECESSED_DISTANCE = "illus.propctray_recess.png";

        public const string ATTIC_CEILING = "illus.propcat.jpg";
        public const string ATTIC_CEILING_SHORT_HEIGHT = "illus.propcat1.jpg";
        public const string ATTIC_CEILING_TALL_HEIGHT = "illus.propcat7.jpg";
        public const string ATTIC_CEILING_ATTIC_HEIGHT = "illus.propcat4.jpg";
        public const string ATTIC_CEILING_ATTIC_DISTANCE = "illus.propcat2.jpg";
        public const string ATTIC_CEILING_ATTIC_WIDTH = "illus.propcat3.jpg";


        /// <summary>
        /// Turret illustrations. The matching angle picture is TURRET_DEGREE further down.
        /// </summary>
        public const string TURRET_GENERAL = "illus.turret.jpg";
        public const string TURRET_SLOPE = "illus.turret_slope.jpg";
        public const string TURRET_SIDES = "illus.turret_sides.jpg";
        public const string TURRET_HIPLENGTH = "illus.turret_hiplength.jpg";
        public const string TURRET_RAFTERLENGTH = "illus.turret_rafterlength.jpg";
        public const string TURRET_RADIUS = "illus.turret_radius.jpg";
        public const string TURRET_PEAK_HEIGHT = "illus.turret_peakheight.jpg";
        public const string TURRET_EAVE_HEIGHT = "illus.turret_eaveheight.jpg";
        public const string TURRET_EAVE_OVERHANG = "illus.turret_eave_o.jpg";

        public const string CALC_TOP_SURFACES = "illus.propsct.jpg";

        /// <summary>
        /// Stair measurement illustrations, mixing .jpg and .png.
        /// </summary>
        public const string RISER_COUNT = "illus.propsnr.jpg";
        public const string RISER_HEIGHT = "illus.propsrh.png";
        public const string TOTAL_RISE = "illus.propstr.jpg";
        public const string TREAD_BASE_HEIGHT = "illus.propstbh.jpg";
        public const string TREAD_DEPTH = "illus.propstd.png";
        public const string TREAD_OVERHANG = "illus.propsto.png";
        public const string SHED = "illus.shed.jpg";
        public const string SHED_EAVE_L = "illus.shed_eave_l.jpg";
        public const string SHED_EAVE_OH = "illus.shed_eave_o.jpg";
        public const string SHED_EAVE_R = "illus.shed_eave_r.jpg";
        public const string SHED_RAKE_OH = "illus.shed_rake_o.png";
        public const string SHED_SLOPE = "illus.shed_slo.jpg";
        public const string SHED_RAFTER = "illus.shed_rafter.jpg";
        public const string SHED_SPAN = "illus.shed_span.jpg"; // Was shed_span2.png

        /// <summary>
        /// These opening and window pictures are loaded through the same illus path as the roof
        /// illustrations.
        /// </summary>
        public const string OPENING_BASE = "illus.wop_base.png";
        public const string OPENING_HEIGHT = "illus.wop_ht.png";
        public const string OPENING_WIDTH = "illus.wop_width.png";
        public const string WINDOW_CASEMENT = "illus.window_casement.png";
        public const string WINDOW_FLATARCH = "illus.window_flatarch.png";
        public const string WINDOW_GRID = "illus.window_grid.png";
        public const string WINDOW_HORIZ_SLIDING = "illus.window_horiz_sliding.png";
        public const string WINDOW_HUNG = "illus.window_hung.png";
        public const string WINDOW_NO_GRID = "illus.window_no_grid.png";
        public const string WINDOW_OCTAGON = "illus.window_octagon.png";
        public const string WINDOW_TRAPEZOID = "illus.window_trap.png";
        public const string WINDOW_TRIANGLE = "illus.window_triangle.png";
        public const string WINDOW_PICTURE = "illus.window_picture.png";
        public const string WINDOW_RECT = "illus.window_rect.png";
        public const string WINDOW_ROUND = "illus.window_round.png";
        public const string WINDOW_ROUNDARCH = "illus.window_roundarch.png";
        #endregion Roof Type & Roof Call Out Illustrations

        #region Ibeam Angled Corner Illustrations
        /// <summary>
        /// Angle pictures that accompany the slope illustrations above, grouped by roof type. They
        /// use the same lettering as the slope keys where both exist.
        /// </summary>
        public const string DHIP_DEGREES_A = "illus.dhip_degree_a.jpg";
        public const string DHIP_DEGREES_B = "illus.dhip_degree_b.jpg";
        public const string DHIP_DEGREES_C = "illus.dhip_degree_c.jpg";
        public const string DHIP_DEGREES_D = "illus.dhip_degree_d.jpg";
        public const string GABLE_DEGREE_A = "illus.gabl_degree_a.jpg";
        public const string GABLE_DEGREE_B = "illus.gabl_degree_b.jpg";
        public const string GAMBREL_LOWER_DEGREE = "illus.gamb_degree_dn.jpg";
        public const string GAMBREL_UPPER_DEGREE = "illus.gamb_degree_up.jpg";
        public const string HHIP_DEGREES = "illus.half_hip_degree_a.jpg";
        public const string HHIP_DEGREES_C = "illus.half_hip_degree_c.jpg";
        public const string HHIP_DEGREES_D = "illus.half_hip_degree_d.jpg";
        public const string HIP_DEGREES_A = "illus.hip_degree_a.jpg";
        public const string HIP_DEGREES_B = "illus.hip_degree_b.jpg";
        public const string HIP_DEGREES_C = "illus.hip_degree_c.jpg";
        public const string HIP_DEGREES_D = "illus.hip_degree_d.jpg";
        public const string PHIP_DEGREES_A = "illus.phip_degree_a.jpg";
        public const string PHIP_DEGREES_B = "illus.phip_degree_b.jpg";
        public const string PHIP_DEGREES_C = "illus.phip_degree_c.jpg";
        public const string PHIP_DEGREES_D = "illus.phip_degree_d.jpg";
        public const string SHED_DEGREE = "illus.shed_degree.jpg"; // was shed_degree.gif
        public const string TURRET_DEGREE = "illus.turret_degree.jpg";
        #endregion Ibeam Angled Corner Illustrations

        #region Angled Corner Illustrations
        /// <summary>
        /// A general corner picture followed by one picture per measurement.
        /// </summary>
        public const string ANGLED_CORNER = "illus.anglecorner.png";
        public const string ANGLED_CORNER_HEIGHT = "illus.anglecorner_height.png";
        public const string ANGLED_CORNER_LONG = "illus.anglecorner_long.png";
        public const string ANGLED_CORNER_OPP_LONG = "illus.anglecorner_opplong.png";
        public const string ANGLED_CORNER_WIDE = "illus.anglecorner_wide.png";
        public const string ANGLED_CORNER_OPP_WIDE = "illus.anglecorner_oppWide.png";
        #endregion Angled Corner Illustrations

        #region L Shape Room Illustrations
        /// <summary>
        /// The room keys for the A to D sides and the height come in .png, while the general
        /// picture is .jpg.
        /// </summary>
        public const string L_SHAPE_ROOM = "illus.l_shape_rm.jpg"; // was .gif
        public const string L_SHAPE_ROOM_A = "illus.l_shape_rm_A.png";
        public const string L_SHAPE_ROOM_B = "illus.l_shape_rm_B.png";
        public const string L_SHAPE_ROOM_C = "illus.l_shape_rm_C.png";
        public const string L_SHAPE_ROOM_D = "illus.l_shape_rm_D.png";
        public const string L_SHAPE_ROOM_HEIGHT = "illus.l_shape_rm_hieght.png";
        #endregion L Shape Room Illustrations

        #region Ibeam Flat Ceiling
        /// <summary>
        /// This region and the Ibeam regions below add length and width pictures for the flat,
        /// peaked, sloped, tray and attic ceiling groups defined above.
        /// </summary>
        public const string FLAT_CEILING_LENGTH = "illus.propcf3.jpg";
        public const string FLAT_CEILING_WIDTH = "illus.propcf4.jpg";
        #endregion Ibeam Flat Ceiling

        #region Ibeam Peaked Ceiling
        public const string PEAKED_CEILING_LENGTH = "illus.propcpk5.jpg";
        public const string PEAKED_CEILING_WIDTH = "illus.propcpk6.jpg";
        #endregion Ibeam Peaked Ceiling

        #region Ibeam Sloped Ceiling
        public const string SLOPED_CEILING_LENGTH = "illus.propcsl5.jpg";
        public const string SLOPED_CEILING_WIDTH = "illus.propcsl6.jpg";
        #endregion Ibeam Sloped Ceiling

        #region Ibeam Tray Ceiling
        public const string TRAY_CEILING_LENGTH = "illus.propctray_length.jpg";
        public const string TRAY_CEILING_WIDTH = "illus.propctray_width.jpg";
        #endregion Ibeam Tray Ceiling

        #region Ibeam Attic Ceiling
        /// <summary>
        /// The attic entries continue the propcat numbering used by the attic keys above.
        /// </summary>
        public const string ATTIC_CEILING_LENGTH = "illus.propcat5.jpg";
        public const string ATTIC_CEILING_WIDTH = "illus.propcat6.jpg";
        #endregion Ibeam Attic Ceiling
    }
}
