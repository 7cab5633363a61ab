using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;

namespace Sketch.Interface.Convert
{
    /// <summary>
    /// class for defn of attached types
    /// </summary>
    public class AttachTypeDef
    {
        public SKT_ATTACH_TYPE _atype;   /// type as enumerated by atUnknown, atRoom, atFence, etc.
        public string _persistName;      /// string name of type - point, line, area, room, fence, etc.
        public string _newTagValue;      /// new V3 tag value for type - EA, LF, SF, RM, etc.

        /// <summary>
        /// Order matters: lookups return the first match, and atAreaEquiv shares tag "RA" with
        /// atArea, so the reverse mapping from tag to type is not unique.
        /// </summary>
        private static readonly List<AttachTypeDef> _attachTypeDefs = new List<AttachTypeDef>(new AttachTypeDef[] {
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_COUNT,     "count",        "RP"),   /// count
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_POINT,     "point",        "RP"),   /// point
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_LINE,      "line",         "RL"),   /// line
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_AREA,      "area",         "RA"),   /// area
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_BLOCK,    "block",        "RB"),   /// block
            new AttachTypeDef(SKT_ATTACH_TYPE.APTYPE_SQUARES, "squares",      "RA")    /// squares
        });

        /// <summary>
        /// Basic constructor.  Defaults to atNone with emtpy info.
        /// </summary>
        public AttachTypeDef() 
        {
            // _newTagValue stays null here, not "", so a default instance differs from a failed
            // LookupNewTagValue result.
            _atype = SKT_ATTACH_TYPE.APTYPE_NONE;
            _persistName = "";
        }

        /// <summary>
        /// Overload
        /// </summary>
        /// <param name="at"></param>
        /// <param name="pn"></param>
        /// 
        public AttachTypeDef(SKT_ATTACH_TYPE at, string pn, string newTagValue)
        {
            _atype       = at;
            _persistName = pn;
            _newTagValue = newTagValue;
        }

        /// <summary>
        /// Look up definition by attachType name (room, Room, Fence, etc.). Above three
        /// fields if found.
        /// </summary>
        /// <param name="persistName"></param>
        /// <returns></returns>
        public bool Lookup(string persistName)
        {
            // Case-insensitive under the current culture, so "Area" and "AREA" both match;
            // _newTagValue is not copied, so it keeps whatever this instance held before.
            for (int a=0; a<_attachTypeDefs.Count; a++)
             {
                if (string.Compare(_attachTypeDefs[a]._persistName ,persistName, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _atype       = _attachTypeDefs[a]._atype       ;
                    _persistName = _attachTypeDefs[a]._persistName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns "" for any type not in the table, such as atNone or atRoom, never null.
        /// </summary>
        public static string LookupNewTagValue(SKT_ATTACH_TYPE atype)
        {
            for (int a = 0; a < _attachTypeDefs.Count; a++)
            {
                if (atype == _attachTypeDefs[a]._atype)
                {
                    return (_attachTypeDefs[a]._newTagValue);
                }
            }
            return "";
        }
    }  // class AttachTypeDef
}
