/*
 * Holds one fixed table of standard items and finds an entry in it by persisted name. Each entry
 * stores an item kind, a rank, an attachment point, an attachment index, a resource display string
 * and a persisted name. Lookup walks the table from the start, compares names ignoring case and
 * returns the first match, or null when none matches. Ranks start again at 1 within each group of
 * entries, so a rank only orders items inside its group and never identifies an entry by itself.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using System.Collections.Generic;

namespace Sketch.Interface.Convert
{
    // Constants and defs for standard item
    public class StandardItemDef
    {
        public SKT_STDITEM stdItem;
        /// <summary>
        /// Position inside the entry's group: the floor and ceiling run goes 1 to 6, wall
        /// construction 1 to 2, roof 1 to 2, openings 1 to 10 and wall finishes 1 to 7.
        /// </summary>
        public int rank;
        public SKT_ATTACH_POINT attachPt;
        /// <summary>
        /// Tells apart entries that share an attach point: the three AP_PERIM casings use 0, 1 and
        /// 2, and every other entry uses 0.
        /// </summary>
        public int attachIndex;
        /// <summary>
        /// Not unique, because RS.COVERING and RS.FINISH each sit on two entries.
        /// </summary>
        public string uiName;
        /// <summary>
        /// The key Lookup matches on; every name in the table differs from the others, even
        /// ignoring case.
        /// </summary>
        public string persistName;

        /// <summary>
        /// Stores each argument exactly as given with no checks, so null strings are accepted.
        /// </summary>
        public StandardItemDef(SKT_STDITEM si, int r, SKT_ATTACH_POINT ap, int ai,
            string un, string pn)
        {
            stdItem = si;
            rank = r;
            attachPt = ap;
            attachIndex = ai;
            uiName = un;
            persistName = pn;
        }

        /// <summary>
        /// Returns the shared table instance rather than a copy, so a change to a returned entry's
        /// fields shows up in every later lookup.
        /// </summary>
        public static StandardItemDef Lookup(string persistNameIn)
        {
            for (int i = 0; i < standardItemDefs.Count; i++)
            {
                // Culture-aware and case-insensitive, so "roofwallsheathing" finds the
                // RoofWallSheathing entry. A null argument compares unequal to every non-null
                // name, so it ends at the null return.
                if (string.Compare(standardItemDefs[i].persistName, persistNameIn, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                    return standardItemDefs[i];
            }

            // Reached for any unknown name, including an empty string, because no stored name is
            // empty.
            return null;
        }

        /// <summary>
        /// Built once when the type is initialized; Lookup scans it in this order.
        /// </summary>
        private static readonly List<StandardItemDef> standardItemDefs = new List<StandardItemDef>
        {
            new StandardItemDef(SKT_STDITEM.STDITEM_FLOOR_COVERING, 1, SKT_ATTACH_POINT.AP_DEFAULT,  0, RS.SKETCH_FLOOR_COVERING, "floorCovering"),
            new StandardItemDef(SKT_STDITEM.STDITEM_FLOOR_PAD, 2, SKT_ATTACH_POINT.AP_DEFAULT,  0, RS.FLOOR_PAD, "floorPad"),
            new StandardItemDef(SKT_STDITEM.STDITEM_UNDERLAYMENT, 3, SKT_ATTACH_POINT.AP_DEFAULT,  0, RS.UNDERLAYMENT, "underlayment"),

            new StandardItemDef(SKT_STDITEM.STDITEM_CEILING_SURFACE, 4, SKT_ATTACH_POINT.AP_CEILING, 0, RS.CEILING_SURFACE, "ceilingSurface"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CEILING_TEXTURE, 5, SKT_ATTACH_POINT.AP_CEILING, 0, RS.CEILING_TEXTURE, "ceilingTexture"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CEILING_FINISH,  6, SKT_ATTACH_POINT.AP_CEILING, 0, RS.CEILING_FINISH, "ceilingFinish"),

            new StandardItemDef(SKT_STDITEM.STDITEM_WALL_CONSTRUCTION, 1, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.CONSTRUCTION, "wallConstruction"),
            new StandardItemDef(SKT_STDITEM.STDITEM_INSULATION,         2, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.INSULATION, "wallInsulation"),

            new StandardItemDef(SKT_STDITEM.STDITEM_ROOF_SHEATHING,  1, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.SHEATHING, "RoofWallSheathing"),
            new StandardItemDef(SKT_STDITEM.STDITEM_ROOF_COVERING,   2, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.COVERING, "roofCovering"),

            new StandardItemDef(SKT_STDITEM.STDITEM_FRAME,     1, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.FRAME, "frame"),

            new StandardItemDef(SKT_STDITEM.STDITEM_WINDOW,    2, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.SKETCH_WINDOW, "window"),
            new StandardItemDef(SKT_STDITEM.STDITEM_SILL,      3, SKT_ATTACH_POINT.AP_BASE,    0, RS.SILL, "sill"),

            new StandardItemDef(SKT_STDITEM.STDITEM_DOOR,      4, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.SKETCH_DOOR, "door"),
            new StandardItemDef(SKT_STDITEM.STDITEM_LOCKSET,   5, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.LOCKSET, "lockset"),
            new StandardItemDef(SKT_STDITEM.STDITEM_THRESHOLD, 6, SKT_ATTACH_POINT.AP_BASE,    0, RS.THRESHOLD, "threshold"),

            new StandardItemDef(SKT_STDITEM.STDITEM_CASING_IN,          7, SKT_ATTACH_POINT.AP_PERIM, 0, RS.CASING_IN,   "insideCasing"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CASING_OUT,         8, SKT_ATTACH_POINT.AP_PERIM, 1, RS.CASING_OUT,  "outsideCasing"),
            new StandardItemDef(SKT_STDITEM.STDITEM_OPENING_FINISH,      9, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.FINISH,     "openingFinish"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CASING_BOTH,       10, SKT_ATTACH_POINT.AP_PERIM, 2, RS.CASING_BOTH, "bothCasing"),

            new StandardItemDef(SKT_STDITEM.STDITEM_WALL_SURFACE, 1, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.WALL_SURFACE, "wallSurface"),
            new StandardItemDef(SKT_STDITEM.STDITEM_WALL_TEXTURE, 2, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.WALL_TEXTURE, "wallTexture"),
            new StandardItemDef(SKT_STDITEM.STDITEM_WALL_COVERING, 3, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.COVERING, "wallCovering"),
            new StandardItemDef(SKT_STDITEM.STDITEM_WALL_FINISH, 4, SKT_ATTACH_POINT.AP_DEFAULT, 0, RS.FINISH, "wallFinish"),

            new StandardItemDef(SKT_STDITEM.STDITEM_BASE_TRIM,    5, SKT_ATTACH_POINT.AP_PERIM_FLOOR, 0, RS.BASE_TRIM, "baseTrim"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CEILING_TRIM, 6, SKT_ATTACH_POINT.AP_PERIM_CEILING, 0, RS.CEILING_TRIM, "ceilingTrim"),
            new StandardItemDef(SKT_STDITEM.STDITEM_CHAIR_RAIL,   7, SKT_ATTACH_POINT.AP_MIDLINE, 0, RS.CHAIR_RAIL, "chairRail"),
        };
    }
}
