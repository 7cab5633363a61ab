/*
 * Exposes localized text entries as static members of RS, each passing a fixed key to RC.GetStr
 * and returning its string. Every property is expression-bodied, so each read calls GetStr afresh
 * and nothing is cached in this class. The key in each call is a string literal equal to the
 * member name. Renaming a member therefore leaves its key unchanged, while editing the literal
 * changes which entry is read. One member is a method rather than a property because it forwards
 * two arguments along with its key.
 */
using System.Resources;

namespace Sketch.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The WASTE_FOR_ entries below form one group of keys. Adding an entry means adding both a
        /// property here and a resource with the same literal key, since the compiler does not
        /// check the literal against any resource.
        /// </summary>
        public static string WASTE_FOR_EAVE_STARTER => Sketch.Data.Res.RC.GetStr("WASTE_FOR_EAVE_STARTER");
        public static string WASTE_FOR_HIP_FACTOR => Sketch.Data.Res.RC.GetStr("WASTE_FOR_HIP_FACTOR");
        public static string WASTE_FOR_RAKE_EDGE => Sketch.Data.Res.RC.GetStr("WASTE_FOR_RAKE_EDGE");
        public static string WASTE_FOR_RAKE_STARTER => Sketch.Data.Res.RC.GetStr("WASTE_FOR_RAKE_STARTER");
        public static string WASTE_FOR_RIDGE_HIP_CAP => Sketch.Data.Res.RC.GetStr("WASTE_FOR_RIDGE_HIP_CAP");
        public static string WASTE_FOR_VALLEY_CLOSED_CUT => Sketch.Data.Res.RC.GetStr("WASTE_FOR_VALLEY_CLOSED_CUT");
        public static string WASTE_FOR_VALLEY_OPEN => Sketch.Data.Res.RC.GetStr("WASTE_FOR_VALLEY_OPEN");
        public static string WASTE_FOR_VALLEY_WOVEN => Sketch.Data.Res.RC.GetStr("WASTE_FOR_VALLEY_WOVEN");
        /// <summary>
        /// Property and key are both WASTE_PERCENTAGE. No formatting is applied here; the string
        /// comes back exactly as GetStr returns it.
        /// </summary>
        public static string WASTE_PERCENTAGE => Sketch.Data.Res.RC.GetStr("WASTE_PERCENTAGE");
        public static string WATERFALL => Sketch.Data.Res.RC.GetStr("WATERFALL");
        public static string WEBSITE => Sketch.Data.Res.RC.GetStr("WEBSITE");
        public static string WHITE => Sketch.Data.Res.RC.GetStr("WHITE");
        public static string WIDTH => Sketch.Data.Res.RC.GetStr("WIDTH");
        public static string WIDTH1_COLON => Sketch.Data.Res.RC.GetStr("WIDTH1_COLON");
        public static string WINDOW_COLON => Sketch.Data.Res.RC.GetStr("WINDOW_COLON");
        public static string WINDOW_DEFAULTS => Sketch.Data.Res.RC.GetStr("WINDOW_DEFAULTS");
        public static string WINDOW_PROPERTIES => Sketch.Data.Res.RC.GetStr("WINDOW_PROPERTIES");
        public static string WINDOW_SHAPE => Sketch.Data.Res.RC.GetStr("WINDOW_SHAPE");
        public static string WINDOW_TYPE => Sketch.Data.Res.RC.GetStr("WINDOW_TYPE");
        public static string WIRE_AREA_BTN_DRAW_LINE => Sketch.Data.Res.RC.GetStr("WIRE_AREA_BTN_DRAW_LINE");
        public static string WIRE_AREA_BTN_SELECT => Sketch.Data.Res.RC.GetStr("WIRE_AREA_BTN_SELECT");
        public static string WIRE_AREA_BTN_TEXT_ROTATE => Sketch.Data.Res.RC.GetStr("WIRE_AREA_BTN_TEXT_ROTATE");
        public static string WIRE_AREA_BTN_TIP_ROTATE => Sketch.Data.Res.RC.GetStr("WIRE_AREA_BTN_TIP_ROTATE");
        /// <summary>
        /// Packs arg0 and arg1, in that order, into a new object array that is passed to GetStr
        /// with the key, so GetStr receives them at index 0 and 1. A fresh array is allocated on
        /// every call.
        /// </summary>
        public static string WKSP_SKE_ABOUT(object arg0, object arg1) { return Sketch.Data.Res.RC.GetStr("WKSP_SKE_ABOUT",new object[] { arg0, arg1 }); }
        public static string WOOD_CHERRY => Sketch.Data.Res.RC.GetStr("WOOD_CHERRY");
        public static string WOOD_EBONY => Sketch.Data.Res.RC.GetStr("WOOD_EBONY");
        public static string WOOD_MAHOGANY => Sketch.Data.Res.RC.GetStr("WOOD_MAHOGANY");
        public static string WOOD_MAPLE => Sketch.Data.Res.RC.GetStr("WOOD_MAPLE");
        public static string WOOD_NATURAL => Sketch.Data.Res.RC.GetStr("WOOD_NATURAL");
        public static string WOOD_OAK => Sketch.Data.Res.RC.GetStr("WOOD_OAK");
        public static string WOOD_PANEL => Sketch.Data.Res.RC.GetStr("WOOD_PANEL");
        public static string WOOD_PARQUET => Sketch.Data.Res.RC.GetStr("WOOD_PARQUET");
        public static string WOOD_PINE => Sketch.Data.Res.RC.GetStr("WOOD_PINE");
        public static string WOOD_SOLID => Sketch.Data.Res.RC.GetStr("WOOD_SOLID");
        public static string WOOD_SOLID_HORIZ => Sketch.Data.Res.RC.GetStr("WOOD_SOLID_HORIZ");
        public static string WOOD_WALNUT => Sketch.Data.Res.RC.GetStr("WOOD_WALNUT");
        public static string WOP_POS_END_TO_END => Sketch.Data.Res.RC.GetStr("WOP_POS_END_TO_END");
        public static string WOP_POS_MISSING_ABOVE_STAIR => Sketch.Data.Res.RC.GetStr("WOP_POS_MISSING_ABOVE_STAIR");
        public static string WOP_POS_MISSING_BELOW_STAIR => Sketch.Data.Res.RC.GetStr("WOP_POS_MISSING_BELOW_STAIR");
        public static string WOP_POS_STANDARD => Sketch.Data.Res.RC.GetStr("WOP_POS_STANDARD");
        public static string WOVEN => Sketch.Data.Res.RC.GetStr("WOVEN");
        /// <summary>
        /// The two-letter name WW is used as the key verbatim, like every other member here.
        /// </summary>
        public static string WW => Sketch.Data.Res.RC.GetStr("WW");
        /// <summary>
        /// JALTEREL follows the same rule: the literal matches the member name exactly. The members
        /// are not in strict alphabetical order at this point.
        /// </summary>
        public static string JALTEREL => Sketch.Data.Res.RC.GetStr("JALTEREL");
        public static string XML_EMPTY_MESSAGE => Sketch.Data.Res.RC.GetStr("XML_EMPTY_MESSAGE");
        public static string XML_READ_ERROR_MESSAGE => Sketch.Data.Res.RC.GetStr("XML_READ_ERROR_MESSAGE");
        /// <summary>
        /// The XWVK_ members share a prefix in both name and key, so the XWVK_F2 property reads the
        /// XWVK_F2 entry. Adding a key here needs no other code change in this class.
        /// </summary>
        public static string XWVK_BACKSPACE => Sketch.Data.Res.RC.GetStr("XWVK_BACKSPACE");
        public static string XWVK_ENTER => Sketch.Data.Res.RC.GetStr("XWVK_ENTER");
        public static string XWVK_ESC => Sketch.Data.Res.RC.GetStr("XWVK_ESC");
        public static string XWVK_F10 => Sketch.Data.Res.RC.GetStr("XWVK_F10");
        public static string XWVK_F2 => Sketch.Data.Res.RC.GetStr("XWVK_F2");
        public static string XWVK_FORWARD_SLASH => Sketch.Data.Res.RC.GetStr("XWVK_FORWARD_SLASH");
        public static string XWVK_INSERT => Sketch.Data.Res.RC.GetStr("XWVK_INSERT");
        public static string XWVK_LEFT_BRACE => Sketch.Data.Res.RC.GetStr("XWVK_LEFT_BRACE");
        public static string XWVK_MINUS => Sketch.Data.Res.RC.GetStr("XWVK_MINUS");
        public static string XWVK_PAGEDOWN => Sketch.Data.Res.RC.GetStr("XWVK_PAGEDOWN");
        public static string XWVK_PAGEUP => Sketch.Data.Res.RC.GetStr("XWVK_PAGEUP");
        public static string XWVK_PIPE => Sketch.Data.Res.RC.GetStr("XWVK_PIPE");
        public static string XWVK_PLUS => Sketch.Data.Res.RC.GetStr("XWVK_PLUS");
        public static string XWVK_RIGHT_BRACE => Sketch.Data.Res.RC.GetStr("XWVK_RIGHT_BRACE");
        public static string XWVK_SPACE => Sketch.Data.Res.RC.GetStr("XWVK_SPACE");
        public static string YELLOW => Sketch.Data.Res.RC.GetStr("YELLOW");
        /// <summary>
        /// YES and the YES_ variants below are separate keys, each read independently, so YES_CMU
        /// does not fall back to YES through anything in this class.
        /// </summary>
        public static string YES => Sketch.Data.Res.RC.GetStr("YES");
        public static string YES_CASTBEAM => Sketch.Data.Res.RC.GetStr("YES_CASTBEAM");
        public static string YES_CAVITY => Sketch.Data.Res.RC.GetStr("YES_CAVITY");
        public static string YES_CHAINLINK => Sketch.Data.Res.RC.GetStr("YES_CHAINLINK");
        public static string YES_CMU => Sketch.Data.Res.RC.GetStr("YES_CMU");
        public static string YES_CONCRETE => Sketch.Data.Res.RC.GetStr("YES_CONCRETE");
        public static string YES_CONSTRUCTED => Sketch.Data.Res.RC.GetStr("YES_CONSTRUCTED");
        public static string YES_FRAMED => Sketch.Data.Res.RC.GetStr("YES_FRAMED");
        public static string YES_INCLUDE_FOOTING_CONCRETE => Sketch.Data.Res.RC.GetStr("YES_INCLUDE_FOOTING_CONCRETE");
        public static string YES_METAL_STUD => Sketch.Data.Res.RC.GetStr("YES_METAL_STUD");
        public static string YES_SOLID => Sketch.Data.Res.RC.GetStr("YES_SOLID");
        public static string YES_TIMBER_STUD => Sketch.Data.Res.RC.GetStr("YES_TIMBER_STUD");
        /// <summary>
        /// ZERO_FEET and ZERO_NOT_ALLOWED take no parameters, so they return whatever GetStr yields
        /// for the bare key.
        /// </summary>
        public static string ZERO_FEET => Sketch.Data.Res.RC.GetStr("ZERO_FEET");
        public static string ZERO_NOT_ALLOWED => Sketch.Data.Res.RC.GetStr("ZERO_NOT_ALLOWED");
        public static string ZOOM_IN_SHORTCUT => Sketch.Data.Res.RC.GetStr("ZOOM_IN_SHORTCUT");
        /// <summary>
        /// ZOOM_IN1 and ZOOM_OUT1 keep the trailing digit in both the name and the key string.
        /// </summary>
        public static string ZOOM_IN1 => Sketch.Data.Res.RC.GetStr("ZOOM_IN1");
        public static string ZOOM_MENU => Sketch.Data.Res.RC.GetStr("ZOOM_MENU");
        public static string ZOOM_OUT_SHORTCUT => Sketch.Data.Res.RC.GetStr("ZOOM_OUT_SHORTCUT");
        public static string ZOOM_OUT1 => Sketch.Data.Res.RC.GetStr("ZOOM_OUT1");
        public static string ZOOM_TO_EXTENTS_SHIFT => Sketch.Data.Res.RC.GetStr("ZOOM_TO_EXTENTS_SHIFT");
        public static string ZOOM_TO_SELECTION_SHIFT => Sketch.Data.Res.RC.GetStr("ZOOM_TO_SELECTION_SHIFT");
        /// <summary>
        /// ZZRESETCROWDIN is read the same way as the rest. Its key sorts after every other entry
        /// in this class.
        /// </summary>
        public static string ZZRESETCROWDIN => Sketch.Data.Res.RC.GetStr("ZZRESETCROWDIN");
    }

}
