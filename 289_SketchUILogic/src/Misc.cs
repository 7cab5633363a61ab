/*
 * Declares shared UI-logic types: a numbered list of sketch versions, the contract a drawing
 * surface fulfils for painting, tool tips, cursor, measurement and repainting, a serializable
 * level identifier, and a serializable set of recorded command kinds. None of these types holds
 * behaviour of its own; other code implements ISketchPad and passes the enums and struct around as
 * data.
 */
using System;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Data;
using Sketch.Data.Res;

namespace Sketch.UI.Logic {
    /// <summary>
    /// Values never decrease down the list, so versions can be compared by their integer value,
    /// e.g. v2004 (111) is less than v2004_RM (116).
    /// </summary>
    public enum SketchVersionEnum
    {
        /// <summary>
        /// First and v99_1 share 100, as do v2005_SF and v2004_SP_NOV at 117; .NET treats enum
        /// members with equal values as the same value, so ToString on such a value may return
        /// either name.
        /// </summary>
        First = 100,
        v99_1 = 100,
        v2000 = 101,
        v2000_SF = 102,
        v2001 = 103,
        v2002_SF = 104,
        v2002 = 105,
        v2002_B = 106,
        v2002_GE = 107,
        v2003_RMB = 108,
        v2003_RM = 109,
        v2003_RM2 = 110,
        v2004 = 111,
        v2004_SP_MARCH = 112,
        v2004_SP_APRIL = 113,
        v2004_SP_MAY = 114,
        /// <summary>
        /// No member has the value 115, so casting 115 to this enum gives an unnamed value for
        /// which Enum.IsDefined returns false.
        /// </summary>
        v2004_RM = 116,
        v2005_SF = 117,
        v2004_SP_NOV = 117,
        v24I = 118,
        v2006_SP_MAY = 119,
        v2006_SP_NOV = 120,
        SKT_VERSION_2006_SF = 121,
        SKT_VERSION_2008_SF = 122,
        SKT_VERSION_2009_27 = 123,       
        SKT_VERSION_2010_271A = 124,
        SKT_VERSION_2010_272 = 125,
        SKT_VERSION_2012_275UC = 126,
        SKT_VERSION_2013_28 = 127,
        /// <summary>
        /// Current aliases the highest member, 127; a newly added version must also be assigned
        /// here, or Current keeps pointing at 127.
        /// </summary>
        Current = SKT_VERSION_2013_28,
    }

    /// <summary>
    /// Lets logic code drive painting, tool tips, cursor, text measurement and invalidation without
    /// knowing the concrete control type.
    /// </summary>
    public interface ISketchPad {
        void Initialize(IWorkspaceController wc);
        void CleanUpControl();
        void ReRender();
        void InternalPaint(UIInfo info);
        void ShowScopeToolTip(UIInfo info);
        void HideScopeToolTip();
        void ScopeStatusTimer(bool start, int time);
        void ClearScopeToolTip(bool mainLines, bool statusLines);
        void AddScopeToolTipLine(string line, bool mainLine, bool isBold, int imageIdx, int indent);
        void ShowToolTip(int time);
        void UpdateTipBox();

        /// <summary>
        /// The engine comes back through a ref parameter, so the implementation can replace the
        /// caller's variable.
        /// </summary>
        void Get2DEngine(ref RenderEngine engine2D);
        void Get3DEngine(int display, IHost iHost, ref RenderEngine engine3D);
        void SetEngine(int display, IHost iHost);
        Boolean SetCursor(int cursor, bool dragging);
        void UpdateCursorPosition(PointD pos);
        void ShowCursor();
        void HideCursor();
        bool IsMouseInsideTipBox(PointD pt);

        /// <summary>
        /// Both values are returned through out parameters, which every implementation must assign.
        /// </summary>
        void GetDPI(out float dpiX, out float dpiY);
        void MeasureString(string text, bool isBold, out float width, out float height);
        PointD PointToClient(PointD pt);

        void ClearAndInvalidate();
        void ClearDrawingCache();
        void InvalidateOnly();
        void InvalidateAndUpdate();
        void InvalidateGrid();
        void OnSizeChanged(int width, int height);

        Rect PadRectSketch { get; }
        long HighlightID { get; set; }
        int PadWidth { get; }
        int PadHeight { get; }
        UIInfo CurrentUIInfo { get; set; }
    }

    /// <summary>
    /// Pairs a level's 64-bit ID with its name; as a struct it is copied on assignment, and a
    /// default instance has ID 0 and a null Name.
    /// </summary>
    [Serializable]
    public struct LevelInfo {
        public Int64 ID;
        public String Name;
    }

    /// <summary>
    /// Members have no explicit values, so they are numbered from 0 in declaration order
    /// (ADDITEMSTOESTIMATE is 0, ADDUNDO is 1); inserting or reordering members renumbers every
    /// later one and changes what previously stored numbers mean, so new members belong at the end.
    /// </summary>
    [Serializable]
    public enum RecordCommand {
        ADDITEMSTOESTIMATE,
        ADDUNDO,
        ADDSELECTION,
        COPYSELECTIONS,
        CHANGELEVEL,
        CHANGEVIEW,
        CHECKAUTOSCROLL,
        CLEAR,
        COPYUNDERLAY,
        DISPLAYALL,
        DOCGETVIEWS,
        DOCSETHOST,
        DOCSETMODIFIED,
        DORMER,
        DRAWSYMBOL,
        ELEVATORSELECT,
        ENSURESTRUCTADDED,
        EXTENDROOFWALLS,
        FINDPERIMETER,
        FINISH,
        GETTHIRDPARTYROOF,
        HANDLECCD,
        IHRETRIEVEMACRO,
        IHRETRIEVERECENTMACRO,
        IHSETCHANGED,
        KEYDOWN,
        KEYUP,
        LEVELADD,
        LEVELDELETE,
        LEVELUPDATE,
        LOADRECENTTEMPLATE,
        LOADSTYLUSWITHIMAGE,
        LOADSTYLUSWITHITEM,
        LOADVIEW,
        MEASUREMENT,
        MESSAGE,
        MOUSEDBLCLICK,
        MOUSEDOWN,
        MOUSEENTER,
        MOUSELEAVE,
        MOUSEMOVE,
        MOUSEUP,
        MOUSEWHEEL,
        POPUNDO,
        PROPERTY,
        RECROPCLOSED,
        REFRESH,
        RESELECT,
        RESET,
        RESETEDITHANDLES,
        REMOVEDELETEDIMAGESCORRESPONDENCEDATA,
        RUNALGORITHMS,
        SAVEVIEW,
        SCALEROOFS,
        SCROLL,
        SELECTGROUPS,
        SENDUINOTIFICATION,
        SEPARATEROOMS,
        SETALTMODE,
        SETASV2INT,
        SETBUSY,
        SETCOMBINEROOMS,
        SETCOPYEXISTING,
        SETCOPYMODE,
        SETCROPPEDANNORECTID,
        SETHOST,
        SETIMPORTEDUNDERLAY,
        SETLEVEL,
        SETLEVELDISPLAY,
        SETMODIFIERMODE,
        SETPADRECT,
        SETREADONLY,
        SETSELECTIONS,
        SETSHIFT,
        SETSKIPUPDATE,
        SETSKYNETFLAG,
        SETSPLITMODE,
        SETUNDERLAYVIEW,
        SETVIEWPORT,
        SETVIEWPPI,
        SETWRAPDOC,
        TIMER,
        TOGGLEEXISTING,
        TOGGLEPROPOSED,
        UPDATEUNDERLAY,
        VIEWCHANGED,
        ZOOM,
        ZOOMEXTENTS
    }
}
