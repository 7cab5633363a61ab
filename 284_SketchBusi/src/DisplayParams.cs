/*
 * Holds the settings handed to drawing code. RoofReportParams records which roof measurements and
 * output options a report shows. DisplayParams bundles the per-draw flag bits, the view, the
 * render engine and report options. DisplayParams can also describe the view volume as text: it
 * unprojects the viewport's corners at the near and far depths through the engine and lists the
 * twelve box edges plus the center line.
 */
using System.Collections.Generic;

using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Switches for a roof report, one per measurement kind plus output options. Each constructor
    /// sets a longer leading run of them and leaves the rest at their field defaults. So
    /// _customCompass stays true unless the nine- or ten-argument form sets it, and _PIImported is
    /// only set by direct assignment.
    /// </summary>
    public class RoofReportParams
    {
        public bool _area;
        public bool _pitch;
        public bool _perimeter;
        public bool _ridge;
        public bool _hip;
        public bool _valley;

        public bool _faceNames;
        public bool _PIImported;
        public bool _terse;
        public bool _customCompass = true;
        public bool _gutters;

        /// <summary>
        /// Sets only the six measurement switches; face names, terse output and gutters stay false,
        /// and the custom compass stays true.
        /// </summary>
        public RoofReportParams(bool all)
        {
            this._area = all;
            this._pitch = all;
            this._perimeter = all;
            this._ridge = all;
            this._hip = all;
            this._valley = all;

        }
        public RoofReportParams(bool are, bool pit, bool per, bool rid, bool hip, bool val, bool faceNames)
        {
            this._area = are;
            this._pitch = pit;
            this._perimeter = per;
            this._ridge = rid;
            this._hip = hip;
            this._valley = val;
            this._faceNames = faceNames;
        }

        public RoofReportParams(bool are, bool pit, bool per, bool rid, bool hip, bool val, bool faceNames, bool terse)
        {
            this._area = are;
            this._pitch = pit;
            this._perimeter = per;
            this._ridge = rid;
            this._hip = hip;
            this._valley = val;
            this._faceNames = faceNames;
            this._terse = terse;
        }
        public RoofReportParams(bool are, bool pit, bool per, bool rid, bool hip, bool val, bool faceNames, bool terse, bool customCompass)
        {
            this._area = are;
            this._pitch = pit;
            this._perimeter = per;
            this._ridge = rid;
            this._hip = hip;
            this._valley = val;
            this._faceNames = faceNames;
            this._terse = terse;
            this._customCompass = customCompass;
        }
        public RoofReportParams(bool are, bool pit, bool per, bool rid, bool hip, bool val, bool faceNames, bool terse, bool customCompass, bool gutters)
        {
            this._area = are;
            this._pitch = pit;
            this._perimeter = per;
            this._ridge = rid;
            this._hip = hip;
            this._valley = val;
            this._faceNames = faceNames;
            this._terse = terse;
            this._customCompass = customCompass;
            this._gutters = gutters;
        }

    }

    // Contains needed parameters
    // for rendering functions.
    public class DisplayParams : IDumpableObject
    {
        public uint dispFlags;

        /// <summary>Per-draw bit: drawing a print layout (values assigned in DisplayFlags.cs).</summary>
        public const uint OD_LAYOUT = DisplayFlags.OD_LAYOUT;

        /// <summary>Per-draw bits under Room.DisplayAndRead's spelling (values assigned in DisplayFlags.cs).</summary>
        public static class DISP_FLAGS
        {
            public const uint DF_HIGHLITE = DisplayFlags.HILITE;
            public const uint DF_PLAN_2D_WALLS = DisplayFlags.DRAW_UNSET;
            // Named by 289 (Sketch.UI.Logic)'s rotate and scale ops; set there, read by no drawing code.
            public const uint NONE = 0u;
            public const uint SELECT = DisplayFlags.DRAW_UNSET;
            public const uint PASTE_DRAG = DisplayFlags.DRAW_UNSET;
            public const uint INVERT_SEL_COLOR = DisplayFlags.DRAW_UNSET;
        }
        public readonly View view;
		/// <summary>
		/// Is the engine itself when it implements IRenderSketch and null otherwise, because the
		/// constructor fills it with an as cast; check it before use.
		/// </summary>
		public Busi.Data.IRenderSketch renderer;
        public RenderEngine engine;
        public RoofReportParams roofReportParams;
        public bool ForReport;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to it directly.
        /// </summary>
        public List<string> subSelections;
        public VariableRef attachRef = new VariableRef();

        public DisplayParams(uint flags, View vw, RenderEngine eng)
        {
            this.dispFlags = flags;
            this.view = vw;
            this.engine = eng;
            subSelections = new List<string>();
			renderer = eng as Busi.Data.IRenderSketch;
        }

        /// <summary>
        /// Returns the world-space edges of the view volume as text, one segment per line, built
        /// from the engine's unprojection of window points.
        /// </summary>
        public string DumpPoints()
        {
            Rect port = view.GetViewPort();

            // Window coordinates span the viewport with the top edge at the port height, and
            // depths 0 and 1 mark the near and far clip planes. For an 800 by 600 port the center
            // is (400, 300).
            double xl = 0;
            double xr = port.Width;
            double yb = 0;
            double yt = port.Height;
            double zn = 0;  // near clip
            double zf = 1;  // far clip

            double xcenter = (xl + xr) * 0.5;
            double ycenter = (yt + yb) * 0.5;
            PointD[] in_pts = new PointD[] {
                        new PointD(xl, yt, zn),  // left, top, near
                        new PointD(xr, yt, zn),  // right, top, near
                        new PointD(xr, yb, zn),  // right, bottom, near
                        new PointD(xl, yb, zn),  // left, bottom, near
                        new PointD(xl, yt, zf),  // left, top, far
                        new PointD(xr, yt, zf),  // right, top, far
                        new PointD(xr, yb, zf),  // right, bottom, far
                        new PointD(xl, yb, zf),  // left, bottom, far
                        new PointD(xcenter, ycenter, zn),
                        new PointD(xcenter, ycenter, zf)
            };

            PointD[] wld_pts = new PointD[in_pts.Length];

            for (int i = 0; i < wld_pts.Length; i++)
            {
                // Each point's own Z is passed as the depth, so points 0 to 3 and 8 land on the
                // near plane and points 4 to 7 and 9 on the far plane.
                wld_pts[i] = engine.UnProject(in_pts[i], in_pts[i].Z);
            }

            // Adds twelve box edges: four on the near face, four on the far face and four joining
            // matching corners. The center line from point 8 to point 9 comes last.
            List<LineSeg> lines = new List<LineSeg>();
            lines.Add(new LineSeg(wld_pts[0], wld_pts[1]));
            lines.Add(new LineSeg(wld_pts[0], wld_pts[3]));
            lines.Add(new LineSeg(wld_pts[0], wld_pts[4]));
            lines.Add(new LineSeg(wld_pts[2], wld_pts[3]));
            lines.Add(new LineSeg(wld_pts[2], wld_pts[1]));
            lines.Add(new LineSeg(wld_pts[2], wld_pts[6]));
            lines.Add(new LineSeg(wld_pts[5], wld_pts[4]));
            lines.Add(new LineSeg(wld_pts[5], wld_pts[6]));
            lines.Add(new LineSeg(wld_pts[5], wld_pts[1]));
            lines.Add(new LineSeg(wld_pts[7], wld_pts[6]));
            lines.Add(new LineSeg(wld_pts[7], wld_pts[4]));
            lines.Add(new LineSeg(wld_pts[7], wld_pts[3]));
            lines.Add(new LineSeg(wld_pts[8], wld_pts[9]));
            // Each segment's dump gets a trailing newline, so the result holds thirteen
            // newline-terminated lines.
            string msg = "";
            foreach (var line in lines)
            {
                msg = msg + line.DumpPoints() + "\n";
            }

            return msg;
        }

    }


}
