/*
 * Keeps a fixed table that pairs an attach type and a short dimension code with the persist name
 * of a measurement and the name of the object that owns it, in a standard-unit variant and a
 * metric variant. GetAttachPointDefs builds each variant through LoadAttachPointDefs on first
 * request and caches it in its own static field, so later calls for the same mode share one list
 * instance. Lookup searches that list by object name and measurement name and copies the first
 * matching row into the calling instance. DumpAttPts reads the same list and prints the codes
 * grouped by owning object.
 */
using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;

namespace Sketch.Interface.Convert
{
    /// <summary>
    /// Defines V1 dimtypes and defines translation to V3 objPersistName/persistName/AttachType (EA/F+WC ;SF/Room/area;etc.)
    /// </summary>
    public class AttachPtDef
    {
        /// <summary>
        /// Attach type of the row. The parameterless constructor sets it to APTYPE_NONE, and a
        /// successful Lookup overwrites it with the matched row's value.
        /// </summary>
        public SKT_ATTACH_TYPE _atype;
        /// <summary>
        /// Dimension code such as F, SF, M2 or EA. Lookup never compares on this field; it only
        /// carries the code back to the caller after a match.
        /// </summary>
        public string _dimType;
        public string _persistName;     /// V3 object/item data object persistName, e.g., floor/walls/ceilng, fence/surface
        /// <summary>
        /// Owning object name such as Room, Fence or Stairs. Lookup matches on it case-sensitively,
        /// and DumpAttPts groups its output lines by it.
        /// </summary>
        public string _objPersistName;  /// V3 object name as in V3 item data (e.g. "Room")

        /// <summary>
        /// Standard-unit table. It stays null until the first GetAttachPointDefs(false) call fills
        /// it, and after that it is never rebuilt.
        /// </summary>
        private static List<AttachPtDef> _attachPointDefsStd = null;
        /// <summary>
        /// Metric table, filled by the first GetAttachPointDefs(true) call. It is built separately
        /// from the standard table, so the two never share row objects.
        /// </summary>
        private static List<AttachPtDef> _attachPointDefsMetric = null;

        /// <summary>
        /// Returns list of all att pts where 'objPersistName' = persist name of the item defn
        /// </summary>
        /// <returns></returns>
        public static string DumpAttPts(bool metric)
        {
            // The result grows by concatenation, so an empty table would give an empty string.
            string str = "";
            // Maps each object name to its dimension codes in table order. Duplicate codes are
            // kept, so in standard mode Fence collects W, EA, LF, EA from its point and count
            // rows.
            Dictionary<string, List<string>> map = new Dictionary<string, List<string>>();
            foreach (AttachPtDef apt in GetAttachPointDefs(metric))
            {
                string objname = apt._objPersistName;
                // Only the first row seen for an object name creates its list, so each object
                // produces exactly one output line.
                if (!map.ContainsKey(objname))
                {
                    map[objname] = new List<string>();
                }
                map[objname].Add(apt._dimType);
            }
            // Fence in standard mode prints as "Fence" padded to 25 characters, then " : W EA LF
            // EA" and a newline. PadRight never truncates, so a longer name would simply push the
            // colon to the right.
            foreach (KeyValuePair<string, List<string>> kv in map)
            {
                // construct a line per kv
                str += kv.Key.PadRight(25) + " :";
                foreach (string s in kv.Value)
                {
                    str += " " + s;
                }
                // Each object line ends with a bare "\n", whatever the platform's line ending is.
                str += "\n";
            } 
            return str;
        }

        /*
        F  = area of floor
        C  = area of ceiling
        WC = walls & ceiling area
        W  = walls area
        PF = floor perimiter
        PC = ceiling perimiter
         */
        private static List<AttachPtDef> GetAttachPointDefs(bool metric)
        {
            // Each mode has its own cache, so a metric request never gets the standard rows and a
            // standard request never gets the metric rows.
            if (metric)
            {
                // The first metric request builds the list. Later requests return that same
                // instance without copying it, so Lookup and DumpAttPts always read one shared
                // list.
                if (_attachPointDefsMetric == null)
                {
                    _attachPointDefsMetric = LoadAttachPointDefs(metric);
                }
                return _attachPointDefsMetric;
            }
            // Standard mode follows the same lazy, build-once pattern.
            if (_attachPointDefsStd == null)
            {
                _attachPointDefsStd = LoadAttachPointDefs(metric);
            }
            return _attachPointDefsStd;
        }
        private static List<AttachPtDef> LoadAttachPointDefs(bool metric)
        {
            // Row order matters. Lookup returns the first row whose object name and persist name
            // both match, so an earlier row hides any later row with the same pair.
            List<AttachPtDef> list = new List<AttachPtDef>();
            // Level has a single row, and its attach type is APTYPE_NONE rather than one of the
            // measurement types.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_NONE, "F", "level", "Level"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F", "floor", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SY", "floorSY", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "C", "ceiling", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WC", "wallsCeiling", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F+WC", "floorWallsCeiling", "Room"));
            // v3.1 - added wall surface
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "W", "walls", "Room"));
            // atLine.  Use LF to get lineal units
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PF", "floorPerimeter", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PC", "ceilingPerimeter", "Room"));
            // Room reuses codes F and C here with APTYPE_BLOCK. These rows differ from the earlier
            // F and C area rows only in their persist names, and persist names are what Lookup
            // keys on.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "F", "floorInsulation", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "C", "ceilingInsulation", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RPL", "flrRpl", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RMV", "flrRmv", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "point", "Room"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "V", "volume", "Room"));
            
            // Fence
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "W", "walls", "Fence"));  // only one wall surface object
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "point", "Fence"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LF", "length", "Fence"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_COUNT, "EA", "count", "Fence"));
            // Wall
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "W", "", "Wall"));
            // Standard mode uses SF and LF codes, and metric mode uses M2 and LM. The persist
            // names are the same in both modes, so a lookup by name works either way and only the
            // returned code differs.
            if (!metric)
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "SF", "insulation", "Wall"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LF", "length", "Wall"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "M2", "insulation", "Wall"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LM", "length", "Wall"));
            }
            if (!metric)
            {
                // WallSurface's unnamed area row. Its code is SF or M2, depending on the mode.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "", "WallSurface"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "", "WallSurface"));
            }
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PF", "perimFloor", "WallSurface"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PC", "perimCeiling", "WallSurface"));
            // v3.1 added area types for surfaces above and below
            if (!metric)
            {
                // The above and below areas follow the same unit split: SFAS and SFBS in standard
                // mode, M2AS and M2BS in metric mode.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SFAS", "areaAbove", "WallSurface"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SFBS", "areaBelow", "WallSurface"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2AS", "areaAbove", "WallSurface"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2BS", "areaBelow", "WallSurface"));
            }
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PBS", "perimFloorUnder", "WallSurface"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PAS", "perimFloorAbove", "WallSurface"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PCBS", "perimCeilingUnder", "WallSurface"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PCAS", "perimCeilingAbove", "WallSurface"));
            // WallOpening
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "EA", "point", "WallOpening"));
            // WallOpening perimeter row. Its code P does not depend on the mode, unlike the base
            // and area rows that follow.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "P", "perim", "WallOpening"));
            if (!metric)
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LF", "base", "WallOpening"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "area", "WallOpening"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LM", "base", "WallOpening"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "area", "WallOpening"));
            }
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_COUNT, "EA", "count", "WallOpening"));
            // Stair
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "F", "", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F", "stairSurface", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SY", "stairSurfaceSY", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_COUNT, "TC", "treads", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_COUNT, "RC", "risers", "Stairs"));
            // add V3 dims types for attaching to new V3 objs - wall, ceiling and floor
            // note some copiedd from room, but only to make same as similar for room items
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "C", "ceiling", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WC", "wallsCeiling", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "W", "walls", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PF", "floorPerimeter", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PC", "ceilingPerimeter", "Stairs"));
            
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RPL", "flrRpl", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RMV", "flrRmv", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RPL_AS", "flrRplAs", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RMV_AS", "flrRmvAs", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RPL_BS", "flrRplBs", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RMV_BS", "flrRmvBs", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F+WC", "floorWallsCeiling", "Stairs"));
            // The AS and BS suffixes in these codes pair with the Above and Under persist names,
            // e.g. FWCAS with wallAndCeilingAndFloorAbove.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FWCAS", "wallAndCeilingAndFloorAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WCAS", "wallAndCeilingAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WAS", "wallsAbove", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FWCBS", "wallAndCeilingAndFloorUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WCBS", "wallAndCeilingUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "WBS", "wallsUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FBS", "floorUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SYBS", "floorUnderSY", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FAS", "floorAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "CAS", "ceilingAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "CBS", "ceilingUnder", "Stairs"));


            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PBS", "perimFloorUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PAS", "perimFloorAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PCBS", "perimCeilingUnder", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "PCAS", "perimCeilingAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "V", "volume", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "VAS", "volumeAbove", "Stairs"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "VBS", "volumeUnder", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "point", "Stairs"));

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "insulation", "Wall"));

            // Roof
            if (!metric)
            {
                // In standard mode, Roof keeps separate codes for area (SF) and squares (SQ). In
                // metric mode, the squares rows below reuse the area codes M2 and F[0-9]+M2.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "", "Roof"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "SQ", "squares", "Roof"));
                // Face codes are stored as the literal text F[0-9]+SF. This class never expands
                // them or matches anything against them.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F[0-9]+SF", "face", "Roof"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "F[0-9]+SQ", "faceSQ", "Roof"));
            }
            else
            { 
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "", "Roof"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "M2", "squares", "Roof"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "F[0-9]+M2", "face", "Roof"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "F[0-9]+M2", "faceSQ", "Roof"));
            }
            
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "P", "perim", "Roof"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "VAL", "valley", "Roof"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "R", "ridge", "Roof"));

            // The Point object has only one row: an unnamed point row with code EA.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "", "Point"));

            // Area
            if (!metric)
            {
                // In standard mode, the RefLine row sits among the Area rows. Standard mode also
                // adds Area rows (SY, SQ, CY, CF) that metric mode does not have.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LF", "", "RefLine"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "", "Area"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SY", "areaSY", "Area"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "SQ", "squares", "Area"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "CY", "volumeCY", "Area"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "CF", "volume", "Area"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "", "Area"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LM", "", "RefLine"));
            }
            // These Area rows are added in both modes after the unit-specific ones.
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_COUNT, "EA", "count", "Area"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "V", "volume", "Area"));
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_BLOCK, "LL", "length", "Area")); // cabinet locations
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RPL", "flrRpl", "Area")); // cabinet floor replacement
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "FLR_RMV", "flrRmv", "Area")); // cabinet floor removal
            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "point", "Area"));

            // RoofWall
            if (!metric)
            {
                // RoofWall gets an unnamed area row and a length row, with codes chosen by mode.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "", "RoofWall"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LF", "length", "RoofWall"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "", "RoofWall"));
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_LINE, "LM", "length", "RoofWall"));
            }

            // Deck
            if (!metric)
            {
                // Deck has only one unit-dependent row, its unnamed area row.
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "SF", "", "Deck"));
            }
            else
            {
                list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_AREA, "M2", "", "Deck"));
            }

            list.Add(new AttachPtDef(SKT_ATTACH_TYPE.APTYPE_POINT, "EA", "point", "Deck"));

            // The fresh list goes to GetAttachPointDefs, which stores it as that mode's shared
            // cache.
            return list;
        }
       
        /// <summary>
        /// Basic constructor.  Sets type to unknown (none).
        /// </summary>
        public AttachPtDef() 
        {
            // Uses empty strings rather than null, so an instance whose Lookup never matched still
            // has non-null fields.
            _atype = SKT_ATTACH_TYPE.APTYPE_NONE;
            _dimType = "";
            _persistName = "";
            _objPersistName = "";
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="at"></param>
        /// <param name="dt"></param>
        /// <param name="pn"></param>
        /// <param name="opn"></param>
        public AttachPtDef(SKT_ATTACH_TYPE at, string dt, string pn, string opn)
        {
            // Stores the arguments exactly as given. Nothing checks the codes or names, and empty
            // persist names are allowed.
            _atype          = at;
            _dimType        = dt;
            _persistName    = pn;
            _objPersistName = opn;
        }

        /// <summary>
        /// Copy data from the given object.
        /// </summary>
        /// <param name="obj"></param>
        private void CopyIt(AttachPtDef obj)
        {
            // Copies all four fields. Strings are immutable, so sharing references with the table
            // row cannot alter the cached table.
            _atype          = obj._atype;
            _dimType        = obj._dimType;
            _persistName    = obj._persistName;
            _objPersistName = obj._objPersistName;
        }

        /// <summary>
        /// Look up persistance names using object and def names.  Values here if found.
        /// </summary>
        /// <param name="objPersistName"></param>
        /// <param name="persistName"></param>
        /// <returns></returns>
        public bool Lookup(string objPersistName, string persistName, bool metric)
        {
            // Uses the table for the requested mode, so the same pair can return different codes;
            // Wall/length gives LF in standard mode and LM in metric mode.
            List<AttachPtDef> list = GetAttachPointDefs(metric);
            for (int a=0; a<list.Count; a++)
            {
                // string.Compare with two string arguments is case-sensitive, so "room" does not
                // match "Room". Both names must match, and _dimType plays no part.
                if (string.Compare(list[a]._objPersistName, objPersistName) == 0 &&
                   string.Compare(list[a]._persistName, persistName) == 0)
                {
                    // The first match wins. Lookup("Room", "floor") copies APTYPE_AREA, F, floor
                    // and Room into this instance and stops searching.
                    CopyIt(list[a]);
                    return true;
                }
            }
            // When no row matches, every field of this instance is left as it was.
            return false;
        }

    }  // class AttachPtDef
}
