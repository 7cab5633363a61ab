/*
 * Holds shared constants for reading item definitions from XML, such as attribute names, tag
 * names, group IDs and delimiters. It also provides two static helpers that build sketch option
 * strings. GetFlooringOption turns a flooring class ID into an option of the form
 * FloorType:<name>, or null. AddSketchOption appends an option to a semicolon-separated string.
 * DimsSet is a small holder for a list of dimension values.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Utils;

namespace Sketch.Interface.Convert
{
    public class DimsSet
    {
        public List<double> dims;

        /// <summary>
        /// Basic constructor.  Defaults
        /// </summary>
        public DimsSet() 
        {
            // The list starts with four slots, each set to -1, and nothing in this class changes
            // the count.
            dims = new List<double>() { -1, -1, -1, -1 };
        }

    }

    /// <summary>
    /// Class to encapsulate an item from XML.  Encloses:
    ///   -- classes.
    /// </summary>
    public class ItemDef
    {
        // XML attribute names.
        public static readonly string ATTR_ID               = "id";
        /// <summary>
        /// These names are static readonly rather than const, so their values are read at runtime
        /// and they cannot be used as switch case labels.
        /// </summary>
        public static readonly string ATTR_UINAME           = "uiName";
        public static readonly string ATTR_CODE             = "code";
        public static readonly string ATTR_DESC             = "desc";
        public static readonly string ATTR_DIMTYPE          = "dimType";
        public static readonly string ATTR_DEF_DIMENSIONS   = "defDim";
        public static readonly string ATTR_MIN_DIMENSIONS   = "minDim";
        public static readonly string ATTR_MAX_DIMENSIONS   = "maxDim";
        public static readonly string ATTR_LOCATIONS        = "locations";
        public static readonly string ATTR_STDITEMS         = "stdItems";
        public static readonly string ATTR_CANTATTACH       = "cantAttach";
        public static readonly string ATTR_CANTPASTE        = "cantPaste";
        public static readonly string ATTR_ICONID           = "iconID";
        public static readonly string ATTR_SYMBOL_ID        = "symbolID";
        public static readonly string ATTR_MILITEM          = "milItem";
        public static readonly string ATTR_VALUETYPE        = "valueType";
        public static readonly string ATTR_USER_PROPERTY    = "userProp";
        public static readonly string ATTR_NAME             = "name";
        public static readonly string ATTR_VALUE            = "value";
        public static readonly string ATTR_ISFEATURE        = "isFeature";
        public static readonly string ATTR_DEFAULT          = "default";
        public static readonly string ATTR_MIN_RANGE        = "minRange";
        public static readonly string ATTR_MAX_RANGE        = "maxRange";
        public static readonly string ATTR_RANGE_DECR       = "rangeDecr";
        public static readonly string ATTR_RANGE_INCR       = "rangeIncr";
        public static readonly string ATTR_DEFAULT_UNITS    = "defaultUnits";
        public static readonly string ATTR_ITEM_EDITABLE    = "itemEditable";
        public static readonly string ATTR_EXCLUDE_REMOVE_ACT = "excludeRemoveAct";
        public static readonly string ATTR_OPTID            = "optID";
        public static readonly string ATTR_RULE             = "rule";
        
        public const    int     BINDEX                = 3;    // referenced in DwellingPackage and also in ItemsData...
        public const    char    OBJECT_DELIM          = ':';  // name delim between object and optionID, etc.
        public const    int     GEN_ITEM_GROUP_ID     = 9501;  // item group IDs for item grouped in general and Mil groups
        public const    int     MIL_ITEM_GROUP_ID     = 9601;  // item group IDs for item grouped in general and Mil groups
        public const    string  TAG_CLASS             = "CLASS";
        public const    string  TAG_GROUP             = "GROUP";
        public const    string  TAG_ATTRIB            = "ATTRIB";
        public const    string  TAG_OPTION            = "OPTION";
        public const    string  TAG_ITEMOPT           = "ITEMOPT";
        public const    string  TAG_ACTIVITY          = "ACTIVITY";
        public const    string  TAG_LINEITEM          = "LINEITEM";
        public const    string  QUALITY_ATTRIB_NAME   = "Quality";
        public const    string  MEASUREMENT_ATTRIB_NAME = "Measurement";
        public const    string  ATTRIB_BOOLEAN_NAME   = "bool";
        public const    string  ATTRIB_OPTION_NAME    = "option";
        public const    string  ATTRIB_QUALITY_NAME   = "quality";
        public const    string  ATTRIB_MEASUREMENT_NAME = "measurement";
        public const    int     NUM_QUALITY_DEFS_DEPR = 7;

        /// <summary>
        /// Get name of flooring option for the flooring type given by class ID.  If class ID not for flooring,
        /// returns null.
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public static string GetFlooringOption(int classID, bool excludeDemo)
        {
            // Stays null for any class ID not in the switch, which makes the method return null.
            string flooringOpt = null;
            switch (classID)
            {
                // Class IDs must match exactly; 489 gives Carpet, and the method returns
                // "FloorType:Carpet".
                case 489:     // carpet
                    flooringOpt = "Carpet";
                    break;
                case 787:     // vinyl
                    flooringOpt = "Vinyl";
                    break;
                case 768:     // wood
                    flooringOpt = "Wood";
                    break;
                case 758:     // tile
                    flooringOpt = "Tile";
                    break;
                case 10149:   // floor demolition
                    // When excludeDemo is true, ID 10149 leaves flooringOpt null, so demolition
                    // returns null just like an unknown ID.
                    if (!excludeDemo)  // handled by caller...
                    {
                        flooringOpt = "Demo";
                    }
                    break;
                case 11367:   // floor misc
                    flooringOpt = "Misc";
                    break;
            }
            if (flooringOpt != null)
            {
                // Joins the prefix and option name with ':', the same character as OBJECT_DELIM,
                // although the literal is written out here.
                return ("FloorType:" + flooringOpt);
            }
            return null;
        }

        /// <summary>
        /// Used for combining partial set of options
        /// </summary>
        /// <param name="optionsStr"></param>
        /// <param name="addOptStr"></param>
        public static void AddSketchOption(ref string optionsStr, string addOptStr)
        {
            // optionsStr must not be null, because its Length is read. An empty string gets no
            // separator, so the first option never starts with ';'.
            if (optionsStr.Length > 0)
            {
                // Adds ';' only when it is missing: "A" plus "B" gives "A;B", and "A;" plus "B"
                // also gives "A;B" rather than "A;;B".
                if (!optionsStr.EndsWith(';'.ToString()))
                {
                    optionsStr += ";";
                }
            }
            // addOptStr is appended exactly as given. An empty addOptStr still leaves the
            // separator behind, so "A" plus "" gives "A;".
            optionsStr += addOptStr;
        }
    }
}
