using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Data.Res.Extras;
using Sketch.Interface;
using Sketch.Utils;

namespace Sketch.Sys
{
    /// <summary>
    /// Static helpers shared by the drawing tool: display flags, renderer kinds, named colours,
    /// colour parsing, slope and pixel conversions, and text splitting.
    /// </summary>
    public static class SysCore
    {
        /// <summary>
        /// The render engines' default z-order (RenderBase2d starts at 0); callers draw one step above it.
        /// Named by 283/284 (Sketch.Busi), which no version of SysCore held.
        /// </summary>
        public const int ZORDER_NORM = 0;

        /// <summary>
        /// Z-orders WallSurface draws with. Named by 283/284 (Sketch.Busi), which no version of SysCore
        /// held; values assigned here from the literal z-orders of the other objects: room fills draw
        /// at 2 (Level, Deck), surfaces one step above them, a suppressed fill at the default.
        /// </summary>
        public const int Z_ORDER_ROOM_FILL = 2;
        public const int Z_ORDER_SURFACES_IN_PLAN_VIEW = 3;
        public const int Z_ORDER_FILL_SUPPRESSED = ZORDER_NORM;
        /// <summary>
        /// Named by 289 (SkyNetInteriorFinderOp): the shortest drag, in model units (mm), taken as a
        /// line; the name gives its length, one inch.
        /// </summary>
        public const double MIN_LINE_LEN_INCH = 25.4;

        private static Boolean _isPortalMode = false;
        public static Boolean IsPortalMode
        {
            get
            {
                return _isPortalMode;
            }
        }

        /// <summary>
        /// Creates the preferences object on first use and stores it in state.SketchData, so later
        /// calls return that same instance. Values are copied from state.UserPrefs only at
        /// creation, so later changes to state.UserPrefs do not reach the cached copy. SketchData
        /// must be null or hold a UserPreferences, otherwise the cast below throws.
        /// </summary>
        public static UserPreferences GetUserPrefs(StateVariables state)
        {
            if(state.SketchData == null)
            {
                var prefs = new UserPreferences();
                // The new object is filled from the current user preferences before it is stored,
                // so no caller ever sees an empty preferences object.
                prefs.SetAll(state.UserPrefs);
                state.SketchData = prefs;
            }
            return (UserPreferences)state.SketchData;
        }

        #region DisplayFlagsExt

        /// <summary>
        /// Each member is a single bit, so flags combine with | and are tested with &amp;. The
        /// underlying type is ulong, but the values are built from 1u, a 32-bit uint. A shift of 32
        /// or more would wrap, so a new flag past bit 31 must be written with 1ul.
        /// </summary>
        [Flags]
        public enum DisplayFlagsExt : ulong
        {
            DisplayBearing                  = (1u <<  0), // display the bearing toolbox dialog(normally not shown)
            ShowRoofLocks                   = (1u <<  1), // display roof panels with closed locks(default, normally set)
            SkyNet                          = (1u <<  2), // display sky net for roof hip/valley angle snapping
            Correspondence                  = (1u <<  3), // displays points which are very close (<1") to design points
            ShowTipBox                      = (1u <<  4), // displays tool type selector (pertinent to V8 only)
            LevelSlice                      = (1u <<  5), // displays cutaway representation
            HideRoofFaceLabels              = (1u <<  6), // cease display of inscribed text within roof panels
            ShowFaceNames                   = (1u <<  7), // displays roof panel names
            ShowGrid                        = (1u <<  8), // displays 2d grid lines and point snaps (layout view)
            ShowGrid3D                      = (1u <<  9), // displays 3d grid lines and point snaps (plan view)
            DisplayValidation               = (1u << 10), // in report mode, displays internal-use detail we used to validate sketch integrity, use for reporting problems to customer care (normally not set)
            DisplayFlooringCutMmts          = (1u << 11), // display wider measurements for flooring
            HideRefObjsOnReport             = (1u << 12), // no display of reference items in report
            DisplayMainDoorArrow            = (1u << 13), // display arrow (and name if named) pointing inward to main door location
            HideDimensionLines              = (1u << 14), // no dimension lines of any sort
            ShowTexture2D                   = (1u << 15), // displays the 2d texture surface pertinent to 2d views (normally sketches, usually intensive on a low powered phone).
            ShowRoomAreas                   = (1u << 16), // Show the area in a room when enclosed.
            DisplayValbenixItemsAnnotations   = (1u << 17), // display generic info in an otherwise white space in the original view of a valbenix object - like why artifacts such as gutters have points that won't go away
            ValbenixItems                     = (1u << 18), // displaying valbenix objects
            ShowIceWaterBarrier             = (1u << 19), // displaying ice & water barrier shaded area
            ImageInspection                 = (1u << 20), // displaying image inspection info for editing
            ShowTerrain3D                   = (1u << 21), // Show the Terrain when in 3D mode
            ShowDefaultTextures             = (1u << 22), // Show the default textures when in 3D mode
            DisplayLevelName                = (1u << 23), // Show the Level Name in 3D mode
            PortalReport                    = (1u << 24), // Show the Portal Report
            PortalReportGutters             = (1u << 25), // Show the Portal Report with Gutters
            /// <summary>
            /// This is the highest bit used so far, so the next free bit is 27.
            /// </summary>
            Photorealism                    = (1u << 26), // Show the Photorealism 3D rendering.
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            DisplaySkyNetExteriorAreas = (1u << 27),
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            EXT_WIRE_RENDER = (1u << 28),
        }

        #endregion DisplayFlagsExt

        #region Graphics Engine Type

        /// <summary>
        /// The members count up from 0 in declaration order. Adding a member anywhere but the end
        /// changes the numeric value of every member after it.
        /// </summary>
        public enum EngineType
        {
            RENDER_2D = 0,
            RENDER_2D_WIN,
            RENDER_PDF,
            RENDER_DXF,
            RENDER_XAML
        }

        #endregion Graphics Engine Type

        #region Colors

        /// <summary>
        /// Every colour here is a packed ARGB int from MakeArgb. The three-argument form sets alpha
        /// to 255, so the top bit is set and every opaque colour is a negative int. For example,
        /// white comes out as -1.
        /// </summary>
        public static readonly int    STDCOLOR_WHITE            = MakeArgb( 255,  255, 255 );
        public static readonly int    STDCOLOR_BLACK            = MakeArgb(   0,    0,   0 );
        public static readonly int    STDCOLOR_GREEN            = MakeArgb(   0,  128,   0 );
        public static readonly int    STDCOLOR_DARKGRAY         = MakeArgb( 169,  169, 169 );
        public static readonly int    STDCOLOR_DARKGREEN        = MakeArgb(   0,  100,   0 );
        public static readonly int    STDCOLOR_BLUE             = MakeArgb(   0,    0, 255 );
        public static readonly int    STDCOLOR_RED              = MakeArgb( 255,    0,   0 );
        public static readonly int    STDCOLOR_CYAN             = MakeArgb(   0,  255, 255 );
        public static readonly int    STDCOLOR_YELLOW           = MakeArgb( 255,  255,   0 );
        public static readonly int    STDCOLOR_DARKBLUE         = MakeArgb(   0,    0, 139 );
        public static readonly int    STDCOLOR_DARKRED          = MakeArgb( 139,    0,   0 );
        public static readonly int    STDCOLOR_DARKCYAN         = MakeArgb(   0,  139, 139 );
        public static readonly int    STDCOLOR_BROWN            = MakeArgb( 165,   42,  42 );
        public static readonly int    STDCOLOR_LIGHTGRAY        = MakeArgb( 211,  211, 211 );
        public static readonly int    STDCOLOR_GRAY             = MakeArgb( 128,  128, 128 );
        public static readonly int    STDCOLOR_ORANGE           = MakeArgb( 255,  165,   0 );
        public static readonly int    STDCOLOR_BRIGHTORANGE     = MakeArgb( 255,  195, 0 );
        public static readonly int    STDCOLOR_DARKORANGE       = MakeArgb( 255,  140,   0 );
        public static readonly int    STDCOLOR_LIMEGREEN        = MakeArgb(  50,  205,  50 );
        public static readonly int    STDCOLOR_MAGENTA          = MakeArgb( 255,    0, 255 );
        public static readonly int    STDCOLOR_LINEN            = MakeArgb(  250, 240, 230 );
        /// <summary>
        /// Alpha is 0 here, so this is fully transparent white. ParseColor returns it for any name
        /// it does not recognise.
        /// </summary>
        public static readonly int    STDCOLOR_TRANSPARENT      = MakeArgb(  0, 255, 255, 255  );

        public static readonly int    STDCOLOR_ALICEBLUE           = MakeArgb(  240, 248, 255);
        public static readonly int    STDCOLOR_ANTIQUEWHITE        = MakeArgb(  250, 235, 215);
        public static readonly int    STDCOLOR_AQUAMARINE          = MakeArgb(  127, 255, 212);
        public static readonly int    STDCOLOR_AZURE               = MakeArgb(  240, 255, 255);
        public static readonly int    STDCOLOR_BISQUE              = MakeArgb(  255, 228, 196);
        public static readonly int    STDCOLOR_BLANCHEDALMOND      = MakeArgb(  255, 235, 205);
        public static readonly int    STDCOLOR_BLUEVIOLET          = MakeArgb(  138,  43, 226);
        public static readonly int    STDCOLOR_BURLYWOOD           = MakeArgb(  222, 184, 135);
        public static readonly int    STDCOLOR_CADETBLUE           = MakeArgb(   95, 158, 160);
        public static readonly int    STDCOLOR_CHARTREUSE          = MakeArgb(  127, 255,   0);
        public static readonly int    STDCOLOR_CHOCOLATE           = MakeArgb(  210, 105,  30);
        public static readonly int    STDCOLOR_CORAL               = MakeArgb(  255, 127,  80);
        public static readonly int    STDCOLOR_CORNFLOWERBLUE      = MakeArgb(  100, 149, 237);
        public static readonly int    STDCOLOR_CORNSILK            = MakeArgb(  255, 248, 220);
        public static readonly int    STDCOLOR_CRIMSON             = MakeArgb(  220,  20,  60);
        public static readonly int    STDCOLOR_DARKGOLDENROD       = MakeArgb(  184, 134,  11);
        public static readonly int    STDCOLOR_DARKKHAKI           = MakeArgb(  189, 183, 107);
        public static readonly int    STDCOLOR_DARKMAGENTA         = MakeArgb(  139,   0, 139);
        public static readonly int    STDCOLOR_DARKOLIVEGREEN      = MakeArgb(   85, 107,  47);
        public static readonly int    STDCOLOR_DARKORCHID          = MakeArgb(  153,  50, 204);
        public static readonly int    STDCOLOR_DARKSALMON          = MakeArgb(  233, 150, 122);
        public static readonly int    STDCOLOR_DARKSEAGREEN        = MakeArgb(  143, 188, 143);
        public static readonly int    STDCOLOR_DARKSLATEBLUE       = MakeArgb(   72,  61, 139);
        public static readonly int    STDCOLOR_DARKSLATEGRAY       = MakeArgb(   47,  79,  79);
        public static readonly int    STDCOLOR_DARKTURQUOISE       = MakeArgb(    0, 206, 209);
        public static readonly int    STDCOLOR_DARKVIOLET          = MakeArgb(  148,   0, 211);
        public static readonly int    STDCOLOR_DEEPPINK            = MakeArgb(  255,  20, 147);
        public static readonly int    STDCOLOR_DEEPSKYBLUE         = MakeArgb(    0, 191, 255);
        public static readonly int    STDCOLOR_DIMGRAY             = MakeArgb(  105, 105, 105);
        public static readonly int    STDCOLOR_DODGERBLUE          = MakeArgb(   30, 144, 255);
        public static readonly int    STDCOLOR_FIREBRICK           = MakeArgb(  178,  34,  34);
        public static readonly int    STDCOLOR_FLORALWHITE         = MakeArgb(  255, 250, 240);
        public static readonly int    STDCOLOR_FORESTGREEN         = MakeArgb(   34, 139,  34);
        public static readonly int    STDCOLOR_GAINSBORO           = MakeArgb(  220, 220, 220);
        public static readonly int    STDCOLOR_GHOSTWHITE          = MakeArgb(  248, 248, 255);
        public static readonly int    STDCOLOR_GOLD                = MakeArgb(  255, 215,   0);
        public static readonly int    STDCOLOR_GOLDENROD           = MakeArgb(  218, 165,  32);
        public static readonly int    STDCOLOR_GREENYELLOW         = MakeArgb(  173, 255,  47);
        public static readonly int    STDCOLOR_HONEYDEW            = MakeArgb(  240, 255, 240);
        public static readonly int    STDCOLOR_HOTPINK             = MakeArgb(  255, 105, 180);
        public static readonly int    STDCOLOR_INDIANRED           = MakeArgb(  205,  92,  92);
        public static readonly int    STDCOLOR_INDIGO              = MakeArgb(   75,   0, 130);
        public static readonly int    STDCOLOR_IVORY               = MakeArgb(  255, 255, 240);
        public static readonly int    STDCOLOR_KHAKI               = MakeArgb(  240, 230, 140);
        public static readonly int    STDCOLOR_LAVENDER            = MakeArgb(  230, 230, 250);
        public static readonly int    STDCOLOR_LAVENDERBLUSH       = MakeArgb(  255, 240, 245);
        public static readonly int    STDCOLOR_LAWNGREEN           = MakeArgb(  124, 252,   0);
        public static readonly int    STDCOLOR_LEMONCHIFFON        = MakeArgb(  255, 250, 205);
        public static readonly int    STDCOLOR_LIGHTBLUE           = MakeArgb(  173, 216, 230);
        public static readonly int    STDCOLOR_LIGHTCORAL          = MakeArgb(  240, 128, 128);
        public static readonly int    STDCOLOR_LIGHTCYAN           = MakeArgb(  224, 255, 255);
        public static readonly int    STDCOLOR_LIGHTGOLDENRODYELLOW= MakeArgb(  250, 250, 210);
        public static readonly int    STDCOLOR_LIGHTGREEN          = MakeArgb(  144, 238, 144);
        public static readonly int    STDCOLOR_LIGHTPINK           = MakeArgb(  255, 182, 193);
        public static readonly int    STDCOLOR_LIGHTSALMON         = MakeArgb(  255, 160, 122);
        public static readonly int    STDCOLOR_LIGHTSEAGREEN       = MakeArgb(   32, 178, 170);
        public static readonly int    STDCOLOR_LIGHTSKYBLUE        = MakeArgb(  135, 206, 250);
        public static readonly int    STDCOLOR_LIGHTSLATEGRAY      = MakeArgb(  119, 136, 153);
        public static readonly int    STDCOLOR_LIGHTSTEELBLUE      = MakeArgb(  176, 196, 222);
        public static readonly int    STDCOLOR_LIGHTYELLOW         = MakeArgb(  255, 255, 224);
        public static readonly int    STDCOLOR_LIME                = MakeArgb(    0, 255,   0);
        public static readonly int    STDCOLOR_MAROON              = MakeArgb(  128,   0,   0);
        public static readonly int    STDCOLOR_MEDIUMAQUAMARINE    = MakeArgb(  102, 205, 170);
        public static readonly int    STDCOLOR_MEDIUMBLUE          = MakeArgb(    0,   0, 205);
        public static readonly int    STDCOLOR_MEDIUMORCHID        = MakeArgb(  186,  85, 211);
        public static readonly int    STDCOLOR_MEDIUMPURPLE        = MakeArgb(  147, 112, 219);
        public static readonly int    STDCOLOR_MEDIUMSEAGREEN      = MakeArgb(   60, 179, 113);
        public static readonly int    STDCOLOR_MEDIUMSLATEBLUE     = MakeArgb(  123, 104, 238);
        public static readonly int    STDCOLOR_MEDIUMSPRINGGREEN   = MakeArgb(    0, 250, 154);
        public static readonly int    STDCOLOR_MEDIUMTURQUOISE     = MakeArgb(   72, 209, 204);
        public static readonly int    STDCOLOR_MEDIUMVIOLETRED     = MakeArgb(  199,  21, 133);
        public static readonly int    STDCOLOR_MIDNIGHTBLUE        = MakeArgb(   25,  25, 112);
        public static readonly int    STDCOLOR_MINTCREAM           = MakeArgb(  245, 255, 250);
        public static readonly int    STDCOLOR_MISTYROSE           = MakeArgb(  255, 228, 225);
        public static readonly int    STDCOLOR_MOCCASIN            = MakeArgb(  255, 228, 181);
        public static readonly int    STDCOLOR_NAVAJOWHITE         = MakeArgb(  255, 222, 173);
        public static readonly int    STDCOLOR_NAVY                = MakeArgb(    0,   0, 128);
        public static readonly int    STDCOLOR_OLDLACE             = MakeArgb(  253, 245, 230);
        public static readonly int    STDCOLOR_OLIVE               = MakeArgb(  128, 128,   0);
        public static readonly int    STDCOLOR_OLIVEDRAB           = MakeArgb(  107, 142,  35);
        public static readonly int    STDCOLOR_ORANGERED           = MakeArgb(  255,  69,   0);
        public static readonly int    STDCOLOR_ORCHID              = MakeArgb(  218, 112, 214);
        public static readonly int    STDCOLOR_PALEGOLDENROD       = MakeArgb(  238, 232, 170);
        public static readonly int    STDCOLOR_PALEGREEN           = MakeArgb(  152, 251, 152);
        public static readonly int    STDCOLOR_PALETURQUOISE       = MakeArgb(  175, 238, 238);
        public static readonly int    STDCOLOR_PALEVIOLETRED       = MakeArgb(  219, 112, 147);
        public static readonly int    STDCOLOR_PAPAYAWHIP          = MakeArgb(  255, 239, 213);
        public static readonly int    STDCOLOR_PEACHPUFF           = MakeArgb(  255, 218, 185);
        public static readonly int    STDCOLOR_PERU                = MakeArgb(  205, 133,  63);
        public static readonly int    STDCOLOR_PINK                = MakeArgb(  255, 192, 203);
        public static readonly int    STDCOLOR_PLUM                = MakeArgb(  221, 160, 221);
        public static readonly int    STDCOLOR_POWDERBLUE          = MakeArgb(  176, 224, 230);
        public static readonly int    STDCOLOR_PURPLE              = MakeArgb(  128,   0, 128);
        public static readonly int    STDCOLOR_ROSYBROWN           = MakeArgb(  188, 143, 143);
        public static readonly int    STDCOLOR_ROYALBLUE           = MakeArgb(   65, 105, 225);
        public static readonly int    STDCOLOR_SADDLEBROWN         = MakeArgb(  139,  69,  19);
        public static readonly int    STDCOLOR_SALMON              = MakeArgb(  250, 128, 114);
        public static readonly int    STDCOLOR_SANDYBROWN          = MakeArgb(  244, 164,  96);
        public static readonly int    STDCOLOR_SEAGREEN            = MakeArgb(   46, 139,  87);
        public static readonly int    STDCOLOR_SEASHELL            = MakeArgb(  255, 245, 238);
        public static readonly int    STDCOLOR_SIENNA              = MakeArgb(  160,  82,  45);
        public static readonly int    STDCOLOR_SILVER              = MakeArgb(  192, 192, 192);
        public static readonly int    STDCOLOR_SKYBLUE             = MakeArgb(  135, 206, 235);
        public static readonly int    STDCOLOR_SLATEGRAY           = MakeArgb(  112, 128, 144);
        public static readonly int    STDCOLOR_SNOW                = MakeArgb(  255, 250, 250);
        public static readonly int    STDCOLOR_SPRINGGREEN         = MakeArgb(    0, 255, 127);
        public static readonly int    STDCOLOR_STEELBLUE           = MakeArgb(   70, 130, 180);
        public static readonly int    STDCOLOR_TAN                 = MakeArgb(  210, 180, 140);
        public static readonly int    STDCOLOR_TEAL                = MakeArgb(    0, 128, 128);
        public static readonly int    STDCOLOR_THISTLE             = MakeArgb(  216, 191, 216);
        public static readonly int    STDCOLOR_TOMATO              = MakeArgb(  255,  99,  71);
        public static readonly int    STDCOLOR_TURQUOISE           = MakeArgb(   64, 224, 208);
        public static readonly int    STDCOLOR_VIOLET              = MakeArgb(  238, 130, 238);
        public static readonly int    STDCOLOR_WHEAT               = MakeArgb(  245, 222, 179);
        public static readonly int    STDCOLOR_WHITESMOKE          = MakeArgb(  245, 245, 245);
        public static readonly int    STDCOLOR_YELLOWGREEN         = MakeArgb(  154, 205,  50);
        public static readonly int    STDCOLOR_BEIGE               = MakeArgb(  245, 245, 220);
        public static readonly int    STDCOLOR_CONCRETE            = MakeArgb(  205,  205,  205);
        public static readonly int    STDCOLOR_ALUMINUM            = MakeArgb(  210,  210,  210);
        public static readonly int    STDCOLOR_BRASS               = MakeArgb(  216,  192,  61);
        public static readonly int    STDCOLOR_BRONZE              = MakeArgb(  117,  97,  53);
        public static readonly int    STDCOLOR_COPPER              = MakeArgb(  183,  126,  57);
        public static readonly int    STDCOLOR_STEEL               = MakeArgb(  170,  170,  170);
        public static readonly int    STDCOLOR_OFFWHITE            = MakeArgb(  254,  252,  243);
        public static readonly int    STDCOLOR_SLATE_BLUE          = MakeArgb(  106,   90,  205);
        public static readonly int    STDCOLOR_WOOD_NATURAL        = MakeArgb(  240,  230,  208);
        public static readonly int    STDCOLOR_WOOD_PINE           = MakeArgb(  236,  222,  188);
        public static readonly int    STDCOLOR_WOOD_OAK            = MakeArgb(  230,  205,  147);
        public static readonly int    STDCOLOR_WOOD_MAPLE          = MakeArgb(  210,  171,  121);
        public static readonly int    STDCOLOR_WOOD_CHERRY         = MakeArgb(  165,  115,   78);
        public static readonly int    STDCOLOR_WOOD_MAHOGANY       = MakeArgb(  135,   82,   51);
        public static readonly int    STDCOLOR_WOOD_WALNUT         = MakeArgb(  102,   75,   49);
        public static readonly int    STDCOLOR_WOOD_EBONY          = MakeArgb(  70,   43,   15);

        /// <summary>
        /// These aliases copy values from fields declared above. Static readonly fields are set in
        /// textual order, so an alias moved above its source field would read 0 instead of the
        /// colour.
        /// </summary>
        public static readonly int STDCOLOR_DEMOLITION              = STDCOLOR_RED;
        public static readonly int STDCOLOR_HIGHLIGHT               = STDCOLOR_ORANGE;
        /// <summary>
        /// This is a darker orange than STDCOLOR_HIGHLIGHT, so a selected item can be told apart
        /// from one that is only highlighted.
        /// </summary>
        public static readonly int STDCOLOR_SELECTED                = MakeArgb(193, 97, 0);

        public static readonly int STDCOLOR_SCOPE_HOVER             = MakeArgb(215, 247, 193);
        public static readonly int STDCOLOR_SCOPE_SCOPED            = MakeArgb(233, 249, 222);

        public static readonly int STDCOLOR_ELEVATION_3D_EXT        = MakeArgb( 200, 210, 225 );
        public static readonly int STDCOLOR_ELEVATION_3D_INT        = MakeArgb( 222, 222, 202 );

        //These are VALBENIX standard colors
        public static readonly int VALBENIX_COLOR_BLUE                = MakeArgb(0, 107, 166);
        public static readonly int VALBENIX_COLOR_GREEN               = MakeArgb(130, 188, 0);
        public static readonly int VALBENIX_COLOR_GRAY                = MakeArgb(83, 87, 90);
        public static readonly int VALBENIX_COLOR_RED                 = MakeArgb(224, 58, 62);
        public static readonly int VALBENIX_COLOR_PURPLE              = MakeArgb(150, 61, 151);
        public static readonly int VALBENIX_COLOR_YELLOW              = MakeArgb(252, 184, 39);

        #endregion Colors

        #region World-View and Slope <-> Property Transforms


        /// <summary>
        /// These tolerances are in drawing units, not pixels.
        /// </summary>
        public static readonly Double epsilonVWI     =  0.001;          // closeness of world to view intersections
        public static readonly Double epsilonVOVS    =  0.035;          // solvane offset for upper and lower sloped public surfaces in IntSectVeVi
        public static readonly Double epsilonEPSORT  =  0.01;           // world-view vertical coordinates nearer zero than this are regarded as having zero vertical relief
        public static readonly Double epsilonEPSOFW  =  0.032;          // offset distance for faces in XY-space (normally invisible in 2dview)

        #endregion World-View

        #region Colors and Style

        /// <summary>
        /// Holds 16 (cos, sin) pairs at 22.5 degree steps, counterclockwise from 0 degrees. Pair k
        /// sits at indices 2k and 2k+1. For example, indices 4 and 5 hold the value for 45 degrees,
        /// and indices 8 and 9 hold (0, 1) for 90 degrees. GetAngle225 reads from it, so the order
        /// of the entries must not change.
        /// </summary>
        public static double[] CacheAngles225 =
        {
            1, 0,
            0.92387953251128675613, 0.38268343236508977173,
            0.70710678118654752440, 0.70710678118654752440,
            0.38268343236508977173, 0.92387953251128675613,
            0, 1,
            -0.38268343236508977173, 0.92387953251128675613,
            -0.70710678118654752440, 0.70710678118654752440,
            -0.92387953251128675613, 0.38268343236508977173,
            -1, 0,
            -0.92387953251128675613, -0.38268343236508977173,
            -0.70710678118654752440, -0.70710678118654752440,
            -0.38268343236508977173, -0.92387953251128675613,
            0, -1,
            0.38268343236508977173, -0.92387953251128675613,
            0.70710678118654752440, -0.70710678118654752440,
            0.92387953251128675613, -0.38268343236508977173,
        };

        #endregion Colors & Styles

        #region Colors

        public static int InvalidColor
        {
            get
            {
                return -16777217;
            }
        }

        /// <summary>
        /// Return the alpha component of the specified RGB value.
        /// </summary>
        /// <param name="argb">The int with all the components.</param>
        /// <returns>Alpha component.</returns>
        public static int GetAlpha(int argb)
        {
            // An arithmetic shift on a negative ARGB value fills the top bits with 1s. The mask
            // keeps only the low byte, so alpha always comes back in 0 to 255.
            return (argb >> 24) & 0xff;
        }

        /// <summary>
        /// Return the red component of the specified RGB value.
        /// </summary>
        /// <param name="argb">The int with all the components.</param>
        /// <returns>Red component.</returns>
        public static int GetRed(int argb)
        {
            return (argb >> 16) & 0xff;
        }

        /// <summary>
        /// Return the green component of the specified RGB value.
        /// </summary>
        /// <param name="argb">The int with all the components.</param>
        /// <returns>Green component.</returns>
        public static int GetGreen(int argb)
        {
            return (argb >> 8) & 0xff;
        }

        /// <summary>
        /// Return the blue component of the specified RGB value.
        /// </summary>
        /// <param name="argb">The int with all the components.</param>
        /// <returns>Blue component.</returns>
        public static int GetBlue(int argb)
        {
            return argb & 0xff;
        }

        /// <summary>
        /// Make a Win32 ARGB color value from discrete components.
        /// </summary>
        /// <param name="r">The R component 0-255.</param>
        /// <param name="g">The G component 0-255.</param>
        /// <param name="b">The B component 0-255.</param>
        /// <returns>Win32 ARGB color value (the high order byte (ALPHA) is always 255).</returns>
        public static int MakeArgb(int r, int g, int b)
        {
            // The result is always fully opaque. Use the four-argument form to get any other
            // alpha.
            return MakeArgb(255, r, g, b);
        }

        /// <summary>
        /// Make a Win32 ARGB color value from discrete components.
        /// </summary>
        /// <param name="a">The A component 0-255.</param>
        /// <param name="r">The R component 0-255.</param>
        /// <param name="g">The G component 0-255.</param>
        /// <param name="b">The B component 0-255.</param>
        /// <returns>Win32 ARGB color value.</returns>
        public static int MakeArgb(int a, int r, int g, int b)
        {
            // The components are joined with + rather than |, so a value outside 0 to 255 spills
            // into the next byte instead of being clipped. For example, r = 256 adds 1 to alpha.
            // An alpha of 128 or more gives a negative int.
            return (a << 24) + (r << 16) + (g << 8) + b;
        }

        /// <summary>
        /// Make a Win32 ARGB color with the low order 24 bits of an existing Win32 ARGB color but the new alpha.
        /// </summary>
        /// <param name="a">The A component 0-255 (high order byte of the color).</param>
        /// <param name="color">Existing ARGB color (may or may not have valid alpha).</param>
        /// <returns>New ARGB color.</returns>
        public static int MakeArgbWithNewAlpha(int a, int color)
        {
            // The mask keeps only the low 24 bits of the colour, so any old alpha is dropped. For
            // example, a = 128 with STDCOLOR_RED gives red at about half opacity.
            return (a << 24) + (color & 0xffffff);
        }

        /// <summary>
        /// Parse a string and return its Win32 ARGB equivalent.
        /// </summary>
        /// <param name="color">The string to parse.</param>
        /// <returns>Win32 ARGB color.</returns>
        /// <remarks>Accepts "#RRGGBB" or "#RGB"as hex values.  Otherwise these accepted string colors are from the stanardized SVG specification:
        /// http://www.w3.org/TR/SVG/types.html#ColorKeywords.  Unknown colors are returned as transparent.</remarks>
        public static int ParseColor(string color)
        {
            //This function returns a Win32 ARGBcolor based on a string.
            if (color.StartsWith("#"))
            {
                // TryParse sets its out value to 0 when it fails, so a bad hex digit gives 0 for
                // that channel instead of an error.
                int rr = 0x00;
                int gg = 0x00;
                int bb = 0x00;

                //Need to use a fixed culture. Otherwise, TryParse sometimes fails
                CultureInfo cinv = new CultureInfo("en-US");

                // In the 4-character form each digit is doubled, so "#f80" reads as ff, 88, 00,
                // which is 255, 136, 0. Any other length is read as #RRGGBB. That form needs at
                // least 7 characters or Substring throws. Characters after the seventh, such as a
                // trailing alpha pair, are ignored.
                if (color.Length == 4)
                { //#RGB format
                    int.TryParse(color.Substring(1, 1) + color.Substring(1, 1), NumberStyles.HexNumber, cinv, out rr);
                    int.TryParse(color.Substring(2, 1) + color.Substring(2, 1), NumberStyles.HexNumber, cinv, out gg);
                    int.TryParse(color.Substring(3, 1) + color.Substring(3, 1), NumberStyles.HexNumber, cinv, out bb);
                }
                else
                { //#RRGGBB format
                    int.TryParse(color.Substring(1, 2), NumberStyles.HexNumber, cinv, out rr);
                    int.TryParse(color.Substring(3, 2), NumberStyles.HexNumber, cinv, out gg);
                    int.TryParse(color.Substring(5, 2), NumberStyles.HexNumber, cinv, out bb);
                }
                return MakeArgb(rr, gg, bb);
            }
            else
            {
                // A few colours have more than one spelling, such as grey and gray, or aqua and
                // cyan, and each spelling maps to the same constant. "palegray" also maps to light
                // gray.
                switch (color)
                {
                    //Standard color search
                    case "aliceblue": return STDCOLOR_ALICEBLUE;
                    case "antiquewhite": return STDCOLOR_ANTIQUEWHITE;
                    case "aquamarine": return STDCOLOR_AQUAMARINE;
                    case "azure": return STDCOLOR_AZURE;
                    case "beige": return STDCOLOR_BEIGE;
                    case "bisque": return STDCOLOR_BISQUE;
                    case "black": return STDCOLOR_BLACK;
                    case "blanchedalmond": return STDCOLOR_BLANCHEDALMOND;
                    case "blue": return STDCOLOR_BLUE;
                    case "blueviolet": return STDCOLOR_BLUEVIOLET;
                    case "brown": return STDCOLOR_BROWN;
                    case "burlywood": return STDCOLOR_BURLYWOOD;
                    case "cadetblue": return STDCOLOR_CADETBLUE;
                    case "chartreuse": return STDCOLOR_CHARTREUSE;
                    case "chocolate": return STDCOLOR_CHOCOLATE;
                    case "coral": return STDCOLOR_CORAL;
                    case "cornflowerblue": return STDCOLOR_CORNFLOWERBLUE;
                    case "cornsilk": return STDCOLOR_CORNSILK;
                    case "crimson": return STDCOLOR_CRIMSON;
                    case "cyan":  return STDCOLOR_CYAN;
                    case "aqua": return STDCOLOR_CYAN;
                    case "darkblue" : return STDCOLOR_DARKBLUE;
                    case "darkcyan" : return STDCOLOR_DARKCYAN;
                    case "darkgoldenrod" : return STDCOLOR_DARKGOLDENROD;
                    case "darkgrey" : return STDCOLOR_DARKGRAY;
                    case "darkgray" : return STDCOLOR_DARKGRAY;
                    case "darkgreen" : return STDCOLOR_DARKGREEN;
                    case "darkkhaki" : return STDCOLOR_DARKKHAKI;
                    case "darkmagenta" : return STDCOLOR_DARKMAGENTA;
                    case "darkolivegreen" : return STDCOLOR_DARKOLIVEGREEN;
                    case "darkorange" : return STDCOLOR_DARKORANGE;
                    case "darkorchid" : return STDCOLOR_DARKORCHID;
                    case "darkred" : return STDCOLOR_DARKRED;
                    case "darksalmon" : return STDCOLOR_DARKSALMON;
                    case "darkseagreen" : return STDCOLOR_DARKSEAGREEN;
                    case "darkslateblue" : return STDCOLOR_DARKSLATEBLUE;
                    case "darkslategray" : return STDCOLOR_DARKSLATEGRAY;
                    case "darkslategrey" : return STDCOLOR_DARKSLATEGRAY;
                    case "darkturquoise" : return STDCOLOR_DARKTURQUOISE;
                    case "darkviolet" : return STDCOLOR_DARKVIOLET;
                    case "deeppink" : return STDCOLOR_DEEPPINK;
                    case "deepskyblue" : return STDCOLOR_DEEPSKYBLUE;
                    case "dimgray" : return STDCOLOR_DIMGRAY;
                    case "dimgrey" : return STDCOLOR_DIMGRAY;
                    case "dodgerblue" : return STDCOLOR_DODGERBLUE;
                    case "firebrick" : return STDCOLOR_FIREBRICK;
                    case "floralwhite" : return STDCOLOR_FLORALWHITE;
                    case "forestgreen" : return STDCOLOR_FORESTGREEN;
                    case "fuchsia" : return STDCOLOR_MAGENTA;
                    case "magenta" : return STDCOLOR_MAGENTA;
                    case "gainsboro" : return STDCOLOR_GAINSBORO;
                    case "ghostwhite" : return STDCOLOR_GHOSTWHITE;
                    case "gold" : return STDCOLOR_GOLD;
                    case "goldenrod" : return STDCOLOR_GOLDENROD;
                    case "gray" : return STDCOLOR_GRAY;
                    case "grey" : return STDCOLOR_GRAY;
                    case "green" : return STDCOLOR_GREEN;
                    case "greenyellow" : return STDCOLOR_GREENYELLOW;
                    case "honeydew" : return STDCOLOR_HONEYDEW;
                    case "hotpink" : return STDCOLOR_HOTPINK;
                    case "indianred" : return STDCOLOR_INDIANRED;
                    case "indigo" : return STDCOLOR_INDIGO;
                    case "ivory" : return STDCOLOR_IVORY;
                    case "khaki" : return STDCOLOR_KHAKI;
                    case "lavender" : return STDCOLOR_LAVENDER;
                    case "lavenderblush" : return STDCOLOR_LAVENDERBLUSH;
                    case "lawngreen" : return STDCOLOR_LAWNGREEN;
                    case "lemonchiffon" : return STDCOLOR_LEMONCHIFFON;
                    case "lightblue" : return STDCOLOR_LIGHTBLUE;
                    case "lightcoral" : return STDCOLOR_LIGHTCORAL;
                    case "lightcyan" : return STDCOLOR_LIGHTCYAN;
                    case "lightgoldenrodyellow" : return STDCOLOR_LIGHTGOLDENRODYELLOW;
                    case "lightgray" : return STDCOLOR_LIGHTGRAY;
                    case "lightgrey" : return STDCOLOR_LIGHTGRAY;
                    case "palegray" : return STDCOLOR_LIGHTGRAY;
                    case "lightgreen" : return STDCOLOR_LIGHTGREEN;
                    case "lightpink" : return STDCOLOR_LIGHTPINK;
                    case "lightsalmon" : return STDCOLOR_LIGHTSALMON;
                    case "lightseagreen" : return STDCOLOR_LIGHTSEAGREEN;
                    case "lightskyblue" : return STDCOLOR_LIGHTSKYBLUE;
                    case "lightslategray" : return STDCOLOR_LIGHTSLATEGRAY;
                    case "lightslategrey" : return STDCOLOR_LIGHTSLATEGRAY;
                    case "lightsteelblue" : return STDCOLOR_LIGHTSTEELBLUE;
                    case "lightyellow" : return STDCOLOR_LIGHTYELLOW;
                    case "lime" : return STDCOLOR_LIME;
                    case "limegreen" : return STDCOLOR_LIMEGREEN;
                    case "linen" : return STDCOLOR_LINEN;
                    case "maroon" : return STDCOLOR_MAROON;
                    case "mediumaquamarine" : return STDCOLOR_MEDIUMAQUAMARINE;
                    case "mediumblue" : return STDCOLOR_MEDIUMBLUE;
                    case "mediumorchid" : return STDCOLOR_MEDIUMORCHID;
                    case "mediumpurple" : return STDCOLOR_MEDIUMPURPLE;
                    case "mediumseagreen" : return STDCOLOR_MEDIUMSEAGREEN;
                    case "mediumslateblue" : return STDCOLOR_MEDIUMSLATEBLUE;
                    case "mediumspringgreen" : return STDCOLOR_MEDIUMSPRINGGREEN;
                    case "mediumturquoise" : return STDCOLOR_MEDIUMTURQUOISE;
                    case "mediumvioletred" : return STDCOLOR_MEDIUMVIOLETRED;
                    case "midnightblue" : return STDCOLOR_MIDNIGHTBLUE;
                    case "mintcream" : return STDCOLOR_MINTCREAM;
                    case "mistyrose" : return STDCOLOR_MISTYROSE;
                    case "moccasin" : return STDCOLOR_MOCCASIN;
                    case "navajowhite" : return STDCOLOR_NAVAJOWHITE;
                    case "navy" : return STDCOLOR_NAVY;
                    case "oldlace" : return STDCOLOR_OLDLACE;
                    case "olive" : return STDCOLOR_OLIVE;
                    case "olivedrab" : return STDCOLOR_OLIVEDRAB;
                    case "orange" : return STDCOLOR_ORANGE;
                    case "orangered" : return STDCOLOR_ORANGERED;
                    case "orchid" : return STDCOLOR_ORCHID;
                    case "palegoldenrod" : return STDCOLOR_PALEGOLDENROD;
                    case "palegreen" : return STDCOLOR_PALEGREEN;
                    case "paleturquoise" : return STDCOLOR_PALETURQUOISE;
                    case "palevioletred" : return STDCOLOR_PALEVIOLETRED;
                    case "papayawhip" : return STDCOLOR_PAPAYAWHIP;
                    case "peachpuff" : return STDCOLOR_PEACHPUFF;
                    case "peru" : return STDCOLOR_PERU;
                    case "pink" : return STDCOLOR_PINK;
                    case "plum" : return STDCOLOR_PLUM;
                    case "powderblue" : return STDCOLOR_POWDERBLUE;
                    case "purple" : return STDCOLOR_PURPLE;
                    case "red" : return STDCOLOR_RED;
                    case "rosybrown" : return STDCOLOR_ROSYBROWN;
                    case "royalblue" : return STDCOLOR_ROYALBLUE;
                    case "saddlebrown" : return STDCOLOR_SADDLEBROWN;
                    case "salmon" : return STDCOLOR_SALMON;
                    case "sandybrown" : return STDCOLOR_SANDYBROWN;
                    case "seagreen" : return STDCOLOR_SEAGREEN;
                    case "seashell" : return STDCOLOR_SEASHELL;
                    case "sienna" : return STDCOLOR_SIENNA;
                    case "silver" : return STDCOLOR_SILVER;
                    case "skyblue" : return STDCOLOR_SKYBLUE;
                    case "slateblue" : return STDCOLOR_SLATE_BLUE;
                    case "slategray" : return STDCOLOR_SLATEGRAY;
                    case "slategrey" : return STDCOLOR_SLATEGRAY;
                    case "snow" : return STDCOLOR_SNOW;
                    case "springgreen" : return STDCOLOR_SPRINGGREEN;
                    case "steelblue" : return STDCOLOR_STEELBLUE;
                    case "tan" : return STDCOLOR_TAN;
                    case "teal" : return STDCOLOR_TEAL;
                    case "thistle" : return STDCOLOR_THISTLE;
                    case "tomato" : return STDCOLOR_TOMATO;
                    case "turquoise" : return STDCOLOR_TURQUOISE;
                    case "violet" : return STDCOLOR_VIOLET;
                    case "wheat" : return STDCOLOR_WHEAT;
                    case "white" : return STDCOLOR_WHITE;
                    case "whitesmoke" : return STDCOLOR_WHITESMOKE;
                    case "yellow" : return STDCOLOR_YELLOW;
                    case "yellowgreen" : return STDCOLOR_YELLOWGREEN;
                    default:  //This has to be unknown, so make it transparent
                        return STDCOLOR_TRANSPARENT;
                }             
            }
        }

        /// <summary>
        /// Builds an opaque gray with the same value in all three channels. x should stay within 0
        /// to 255; see the packing rule in MakeArgb.
        /// </summary>
        public static int GRAY(int x)
        {
            return MakeArgb(x, x, x);
        }

        #endregion

        #region Measurements

        /// <summary>
        /// Computes the angle in degrees corresponding to a given slope.
        /// </summary>
        /// <param name="slope">A slope: a rise-over-run distance ratio which is always unitless, if expressed in architectural logical
        /// distance units the rise is in inches and the run is in feet.</param>
        /// <returns>The computed degree angle corresponding to the slope parameter.</returns>
        public static double SlopeToDegree(double slope)
        {
            // The run is fixed at 1524, which equals 12 * 127. This matches the factor in
            // DegreesToSlope, so the two methods are inverses. For example, a slope of 1524 gives
            // 45 degrees, and a slope of 762 gives about 26.57 degrees.
            return Angle.RadToDeg(System.Math.Atan2(slope, 1524));
        }

        /// <summary>
        /// Computes the slope corresponding to a given angle in degrees.
        /// </summary>
        /// <param name="degree">An angle, given in degree.</param>
        /// <returns>The computed slope corresponding to the degree parameter.</returns>
        public static double DegreesToSlope(double degree)
        {
            // For example, 45 degrees gives tan = 1, times 1524 = 1524. Near 90 degrees the
            // tangent grows without bound, so the slope becomes very large.
            return System.Math.Tan(Angle.DegToRad(degree)) * 12 * 127; // This yields a unitless ratio.
        }
        #endregion

        #region Misc

        /// <summary>
        ///  Convert a display coordinate to an SKU coordinate for a given destination.
        /// </summary>
        /// <param name="displayCoord">The point location in display pixels.</param>
        /// <param name="pixelsPerInch">The resolution of the destination in pixels per inch.</param>
        /// <param name="printScale">The print scale.</param>
        /// <returns>The SKU coordinate.</returns>
        /// <remarks>This is used to assist printing and other off screen rendering.</remarks>
        public static double PixelsToSKU(int displayCoord, int pixelsPerInch, double printScale)
        {
            // For example, 96 pixels at 96 pixels per inch and a print scale of 1 gives 127 units.
            // printScale scales the result linearly, so a scale of 2 gives 254.
            return ((double)displayCoord * printScale * 127) / pixelsPerInch;
        }

        /// <summary>
        ///  Convert an SKU coordinate to a display coordinate for a given destination.
        /// </summary>
        /// <param name="skcoord">The point location in SKU units.</param>
        /// <param name="pixelsPerInch">resolution of the destination in pixels per inch.</param>
        /// <param name="printScale">printScale.</param>
        /// <returns>the display coordinate</returns>
        /// <remarks>This is used to assist printing and other off screen rendering.</remarks>
        public static int SKUToPixels(double skcoord, int pixelsPerInch, double printScale)
        {
            // This is the inverse of PixelsToSKU, but the cast to int cuts off the fraction toward
            // zero. A round trip can therefore lose up to one pixel. For example, 127 units at 96
            // pixels per inch and scale 1 gives 96 pixels.
            return (int)((skcoord * pixelsPerInch) / (printScale * 127));
        }

        /// <summary>
        /// Convert string to "title case", an initial caps convention.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <returns>The converted string.</returns>
        public static string StringToTitle(string str)
        {
            // Works on a copy, so the caller's string is never changed. Only letters change case;
            // digits and punctuation pass through and do not start a new word.
            StringBuilder sb = new StringBuilder(str);
            bool expectCaps = true;
            bool resetIntialCaps = false;

            for (int i = 0; i < sb.Length; i++)
            {
                char ch = sb[i];

                // Only whitespace starts a new word. "o'neil" becomes "O'neil", not "O'Neil".
                if (char.IsWhiteSpace(ch))
                {
                    expectCaps = true;
                }
                else if (char.IsLetter(ch))
                {
                    if (expectCaps && !resetIntialCaps)
                    {
                        sb[i] = char.ToUpper(ch);
                        expectCaps = false;
                        // Outside en-US only the very first letter of the whole string is
                        // capitalised, and every later letter is lowercased. For example, "hello
                        // WORLD" becomes "Hello World" in en-US but "Hello world" in other
                        // cultures.
                        if (!SktSysLang.IsEnglishUS(Thread.CurrentThread.CurrentCulture.Name))
                        {
                            resetIntialCaps = true;
                        }
                    }
                    else
                    {
                        // Letters that do not start a word are forced to lowercase. Existing
                        // capitals such as acronyms are therefore lowered.
                        sb[i] = char.ToLower(ch);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parse text, finds tabs and newlines add each string to the incoming list.
        /// </summary>
        /// <param name="str">Source string to parse.</param>
        /// <param name="parse">Incoming list of strings to add newly parsed lines to.</param>
        public static void ParseMultiLineText(string str, List<string> parse)
        {
            // Appends to parse and never clears it, so results add up across calls. str must not
            // be null.
            string source = str;
            int pos;
            StringBuilder sbTab = new StringBuilder();
            sbTab.Append(' ', 12);

            //ok, we are going to seriously "jank" what is coming in by intercepting the
            //"\t" and convert it to 12 spaces. This is a hack to allow for the tab to be displayed in text.
            //We could do a better job, and maybe that time will come, but for now this yields a more acceptable 
            //looking output.
            source = source.Replace("\t", sbTab.ToString());
            // Splits only on '\n'. A '\r' from a "\r\n" ending stays at the end of each line.
            while ((pos = source.IndexOf('\n')) >= 0)
            {
                string s = source.Substring(0, pos);
                // An empty line is stored as a single space so it still takes up a line when
                // drawn. For example, "a\n\nb" gives "a", " ", "b".
                if (0 == s.Length) s = " ";
                parse.Add(s);
                source = source.Substring(pos + 1);
            }
            // A trailing newline does not add an empty final entry, and an empty input adds
            // nothing. For example, "a\n" gives just "a".
            if (source.Length > 0) parse.Add(source);
        }

        /// <summary>
        /// A point is invalid when any of X, Y or Z is NaN or infinite. Finite values of any size
        /// count as valid.
        /// </summary>
        public static bool PointIsInvalid(PointD pt)
        {
            if (Double.IsNaN(pt.X) || Double.IsInfinity(pt.X) ||
                Double.IsNaN(pt.Y) || Double.IsInfinity(pt.Y) ||
                Double.IsNaN(pt.Z) || Double.IsInfinity(pt.Z))
                return true;

            return false;
        }
        /// <summary>
        /// This method attempts to convert the passed in string to a double using Culture Invariant rules.
        /// </summary>
        /// <param name="strValue">The value to parse</param>
        /// <param name="dValue">Returns the double value</param>
        /// <returns>True if successful</returns>
        public static bool TryParseToDouble(string strValue, out double dValue)
        {
            // Null or empty input returns false with dValue set to 0, without calling the parser.
            if (!string.IsNullOrEmpty(strValue))
            {
                // NumberStyles.Any also accepts thousands separators, a currency symbol,
                // parentheses and exponents. With the invariant culture, "1,000" parses as 1000
                // and "1.5" as 1.5, whatever the user's locale.
                if (double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dValue))
                {
                    return true;
                }
            }
            dValue = 0.0;
            return false;
        }

        /// <summary>
        /// Get an angle multiple of 225 
        /// </summary>
        /// <param name="mulitpleOf225">The multiple</param>
        /// <param name="cosX">cos value in the x direciton</param>
        /// <param name="sinY">sine value in the y direction</param>
        public static void GetAngle225(int mulitpleOf225, out double cosX, out double sinY)
        {
            int index;
            if (mulitpleOf225 < 0)
            {
                // A negative multiple counts clockwise from 16. For example, -1 gives index 30,
                // which is (cos 22.5, -sin 22.5), or -22.5 degrees. Also, -3 gives index 26, or
                // -67.5 degrees.
                index = 2 * (16 - ((-mulitpleOf225) % 16));
            }
            else
            {
                // For example, 3 gives index 6, which is (0.3827, 0.9239), or 67.5 degrees. And 20
                // wraps to 4, giving index 8, which is (0, 1).
                index = 2 * (mulitpleOf225 % 16);
            }
            cosX = CacheAngles225[index];
            sinY = CacheAngles225[index + 1];
        }
        #endregion Misc

        #region ImageTags Enum

        public enum ImageTags
        {
            None,
            Properties,
            Tooltip,
            Move,
            Measurement,
            Delete,
            GenerateRooms,
            Textures,
            MaterialProperties,
            Rectangle
        }

        #endregion

    }
}
