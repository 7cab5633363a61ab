/*
 * Wraps one report element (a Token, a Section, or neither) so the report editor can draw,
 * hit-test, resize and stack it on screen. Position, size, border and colour are read from and
 * written to the token first, else the section, else local fields, so editing the GUIObject edits
 * the model. Model values pass through PixelSize and UnitSize, and X/Y also add or remove the
 * parent chain's offsets. Setting MyToken clears MySection and the reverse, so only one backs the
 * object. Changing a section's Top or Height re-sorts sibling or child objects by Y and calls
 * FixLineTokenHeights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Objects are ordered by Z through the explicit IComparable implementation, so sorting a list
    /// of them gives a back-to-front order.
    /// </summary>
    internal class GUIObject : IComparable
    {
        /// <summary>
        /// Used as the pen width in Clear.
        /// </summary>
        internal const int HANDLE_SIZE = 5;
        /// <summary>
        /// Border width in pixels used when no token exists; it is returned as is, without
        /// PixelSize conversion.
        /// </summary>
        internal const int BORDERWidth = 1;        
        protected float _z;
        private GUIObject _parent;
        /// <summary>
        /// _token and _section are never both non-null after a setter runs: each setter nulls the
        /// other when given a non-null value.
        /// </summary>
        private Token _token;
        private Section _section;
        /// <summary>
        /// SetProperties hands this same list reference to a copy, so a copy and its source share
        /// one children list.
        /// </summary>
        private List<GUIObject> _children = new List<GUIObject>();
        /// <summary>
        /// Written by Draw only when the object was actually drawn; Clear uses it to address the
        /// last drawn area.
        /// </summary>
        protected RectangleF _previousRectangle;
        /// <summary>
        /// Holds pixel geometry only for objects with neither token nor section, such as the
        /// temporary object built by the five-argument constructor.
        /// </summary>
        private RectangleF _pixelRectangle;
        protected IXm8State _xm8State;
        /// <summary>
        /// Static, so it switches the PixelSize/UnitSize formula for every GUIObject at once.
        /// </summary>
        protected static bool _usingMetric = false;
        
        /// <summary>
        /// When false, HandleHover reports ResizeMode.None even over a handle.
        /// </summary>
        private bool _sizeable = true;
        /// <summary>
        /// Eight handle slots; HandleHover maps indexes 0 to 3 to the corners and 4 to 7 to the
        /// side midpoints.
        /// </summary>
        private RectangleF[] _handles = new RectangleF[8];
        private Color _sectionBorderColor = Color.Black;
        private Color _sectionBGColor = Color.Transparent;
        internal static Color BORDER_COLOR = Color.Black;
        /// <summary>
        /// Draw skips any object whose rectangle does not intersect this area, so it must hold the
        /// visible region before drawing.
        /// </summary>
        internal static RectangleF DRAWING_BOUNDRIES = new RectangleF(0, 0, 0, 0);

        /// <summary>
        /// GUIObject Constructor for use when a token does not yet exist.
        /// </summary>
        /// <param name="xm8State"></param>
        internal GUIObject(IXm8State xm8State)
        {
            // With no token, section or pixel values, X, Y, Width and Height all read as 0 until
            // one is assigned.
            _xm8State = xm8State;
        }
        /// <summary>
        /// GUIObject Constructor for use when token does not yet exist.  The GUIObect is only temporary and will be discarded once it is drawn.  Give it only x,y,w,h pixel coordinates.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        internal GUIObject(IXm8State xm8State, float x, float y, float width, float height)
        {
            _xm8State = xm8State;
            // Parent, token and section are all null here, so each setter falls through to
            // _pixelRectangle and stores the raw pixel value.
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Setting Parent makes the child's X and Y relative: its getters add this object's X and
        /// Y.
        /// </summary>
        internal void AddChild(GUIObject gO)
        {
            _children.Add(gO);
            gO.Parent = this;
        }

        /// <summary>
        /// Only the list entry is removed; the removed object's Parent reference is left unchanged.
        /// </summary>
        internal virtual void RemoveChild(GUIObject gO)
        {
            _children.Remove(gO);
        }

        internal Token MyToken {
            get {
                return _token;
            }
            set {
                // Assigning a non-null token drops any section; assigning null leaves _section as
                // it is.
                _token = value;
                if (_token != null) {
                    _section = null;
                }
            }
        }

        internal bool DrawBorder {
            get {
                // Without a token the border is always drawn, and the setter has nothing to store
                // it in.
                if (this.MyToken == null) {
                    return true;
                }
                return MyToken.DrawBorder;
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.DrawBorder = value;
                }
            }
        }

        internal float BorderWidth {
            get {
                if (this.MyToken == null) {
                    return BORDERWidth;
                }
                // The token holds the width in model units, so it is converted to pixels here and
                // back with UnitSize in the setter.
                return PixelSize(this.MyToken.BorderWidth);
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.BorderWidth = UnitSize(value);
                }
            }
        }

        internal Color BackGroundColor {
            get {
                // Lookup order is token, then section, then Transparent; setting the colour with
                // neither attached is discarded.
                if (MyToken != null) {
                    return MyToken.BackGroundColor;
                }
                else if (MySection != null) {
                    return _sectionBGColor;
                }
                return Color.Transparent;
            }
            set {
                if (MyToken != null) {
                    MyToken.BackGroundColor = value;
                }
                else if (MySection != null) {
                    _sectionBGColor = value;
                }
            }
        }

        internal Color BorderColor {
            get {
                if (MyToken != null) {
                    return MyToken.BorderColor;
                }
                else if (MySection != null) {
                    return _sectionBorderColor;
                }
                return BORDER_COLOR;
            }
            set {
                if (MyToken != null) {
                    MyToken.BorderColor = value;
                }
                else if (MySection != null) {
                    _sectionBorderColor = value;
                }
            }
        }

        internal DashStyle BorderStyle {
            get {
                if (this.MyToken != null) {
                    return this.MyToken.BorderStyle;
                }
                return DashStyle.Solid;
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.BorderStyle = value;
                }
            }
        }

        /// <summary>
        /// Fills first and then strokes the border so the border stays on top of the fill. Nothing
        /// is drawn or recorded unless InBoundries is true.
        /// </summary>
        internal virtual void Draw(Graphics g) {            
            if (this.InBoundries()) {
                using (Pen p = new Pen(BorderColor, BorderWidth)) {
                    using (SolidBrush sb = new SolidBrush(BackGroundColor)) {
                        p.DashStyle = BorderStyle;
                        g.FillRectangle(sb, X, Y, Width, Height);
                        if (this.DrawBorder) {
                            // The stroke rectangle is widened by half the pen width on each side;
                            // with X = 10, Width = 100 and BorderWidth = 2 it is drawn from 9 with
                            // width 102.
                            float halfWidth = 0.5F * BorderWidth;
                            g.DrawRectangle(p, X - halfWidth, Y - halfWidth,
                                Width + BorderWidth, Height + BorderWidth);
                        }
                        _previousRectangle = new RectangleF(this.X, this.Y, this.Width, this.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Relies on _previousRectangle from the last successful Draw; before any Draw it is an
        /// empty rectangle at the origin.
        /// </summary>
        internal virtual void Clear(Graphics g) {
            using (Pen p = new Pen(Color.Transparent, HANDLE_SIZE)) {
                g.DrawRectangle(p, _previousRectangle.X,
                    _previousRectangle.Y, _previousRectangle.Width, _previousRectangle.Height);
            }
        }

        internal virtual bool Contains(PointF p) {
            RectangleF r = new RectangleF(X, Y, Width, Height);
            // A point exactly on an edge counts as inside, because only a strictly negative or
            // strictly positive comparison result excludes it.
            if (SysMath.CompareFloats(p.Y, r.Y) < 0 || SysMath.CompareFloats(p.Y, r.Y + r.Height) > 0 ||
                SysMath.CompareFloats(p.X, r.X) < 0 || SysMath.CompareFloats(p.X, r.X + r.Width) > 0)
                return false;
            else
                return true;
        }
        internal virtual bool InBoundries() {
            RectangleF r = new RectangleF(X, Y, Width, Height);
            if (!DRAWING_BOUNDRIES.IntersectsWith(r)) {
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// The argument is cast directly, so comparing against anything other than a GUIObject
        /// throws. Equal Z values compare as 0, leaving their relative order to the sort.
        /// </summary>
        int IComparable.CompareTo(Object o) {
            GUIObject x = (GUIObject)o;
            if (Z > x.Z)
                return 1;
            else if (Z < x.Z)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Datamodel to screen drawing unit conversion.
        /// </summary>
        internal static float PixelSize(float measurement) {
            // Converts model units to pixels and rounds to 4 decimals; at ZoomRatio 1 a
            // measurement of 1 gives 96, or 147.84 in the metric branch (1 × 1.54 × 96).
            if (_usingMetric) {
                return (float)SysMath.Round((measurement * 1.54) * (96F * FrmReportEditor.ZoomRatio), 4);
            }
            return (float)SysMath.Round(measurement * (96F * FrmReportEditor.ZoomRatio), 4);
        }

        /// <summary>
        /// Screen to datamodel drawing unit conversion.
        /// </summary>
        internal static float UnitSize(float pixelSize) {
            if (_usingMetric) {
                // Inverse of PixelSize: at ZoomRatio 1, 96 pixels give 1 unit, or about 0.6494 in
                // the metric branch. Rounding to 4 decimals means pixel/unit round trips can drift
                // slightly.
                return (float)SysMath.Round(SysMath.SafeDivide(SysMath.SafeDivide(((double)pixelSize), 1.54), (double)(96F * FrmReportEditor.ZoomRatio)), 4);
            }
            return (float)SysMath.Round(SysMath.SafeDivide(((double)pixelSize), (double)(96F * FrmReportEditor.ZoomRatio)), 4);
        }

        /// <summary>
        /// MySection is assigned before MyToken, so when this object is token-backed the copy ends
        /// up with the same token. The style setters that follow then write back into that shared
        /// token, or into the copy's own fields when it is section-backed.
        /// </summary>
        protected void SetProperties(GUIObject g) {
            g._z = this._z;
            g._children = this._children;
            g._parent = this._parent;
            g.MySection = this.MySection;
            g.MyToken = this.MyToken;
            g.BorderColor = this.BorderColor;
            g.BorderStyle = this.BorderStyle;
            g.BackGroundColor = this.BackGroundColor;
            g.DrawBorder = this.DrawBorder;
            g.BorderWidth = this.BorderWidth;
        }
        /// <summary>
        /// The new object is not added to the parent's children list, even though it gets the same
        /// Parent.
        /// </summary>
        internal virtual GUIObject Copy() {
            GUIObject g = new GUIObject(_xm8State);
            SetProperties(g);
            return g;
        }

        internal void IncreaseYByMinimumAmount() {
            // Moves the object down by 0.0001 model units expressed in pixels (0.0096 px at
            // ZoomRatio 1 without metric); the Y setter converts it back and rounds to 4 decimals.
            this.Y += PixelSize(.0001F);
        }

        internal void SetHandle(int index, RectangleF r) {
            // Indexes outside 0 to 7 are ignored silently.
            if (index < _handles.Length && index > -1)
                _handles[index] = new RectangleF(r.X, r.Y, r.Width, r.Height);
        }

        internal ResizeMode HandleHover(Point p) {
            ResizeMode resizeMode = ResizeMode.None;
            for (int i = 0; i < _handles.Length; i++) {
                // Unset handles are empty rectangles and contain no point. The first handle that
                // contains the point decides the mode, and the loop stops there.
                if (_handles[i].Contains(p)) {
                    switch (i) {
                        case 0:
                            resizeMode = ResizeMode.UpLeft;
                            break;
                        case 1:
                            resizeMode = ResizeMode.UpRight;
                            break;
                        case 2:
                            resizeMode = ResizeMode.DownLeft;
                            break;
                        case 3:
                            resizeMode = ResizeMode.DownRight;
                            break;
                        case 4:
                            resizeMode = ResizeMode.MiddleLeft;
                            break;
                        case 5:
                            resizeMode = ResizeMode.MiddleRight;
                            break;
                        case 6:
                            resizeMode = ResizeMode.MiddleTop;
                            break;
                        case 7:
                            resizeMode = ResizeMode.MiddleBottom;
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }
            if (!_sizeable) {
                resizeMode = ResizeMode.None;
            }
            return resizeMode;
        }

        // Use the MySection.Left, etc. to keep the model and gui synced.
        internal float X {
            get {
                // Parent X is read recursively, so the result is the sum of offsets up the chain.
                // With neither token nor section the pixel values given to this element are used.
                float parentX = 0;
                // With a parent X of 50, a token Left of 1 and ZoomRatio 1, the result is 96 + 50
                // = 146.
                if (Parent != null)
                    parentX = Parent.X;
                if (this.MyToken != null) {
                    return PixelSize(this.MyToken.Left) + parentX;
                }
                else if (this.MySection != null) {
                    return PixelSize(this.MySection.Left) + parentX;
                }
                // The pixel-rectangle fallback does not add parentX.
                return _pixelRectangle.X;
            }
            set {
                // since a token can be positioned inside another token.
                float parentX = 0;
                if (Parent != null)
                    parentX = Parent.X;
                if (this.MyToken != null) {
                    // The parent's offset is removed before converting, so the model keeps a
                    // position relative to the parent; setting 146 under a parent at 50 stores
                    // Left = 1 at ZoomRatio 1.
                    this.MyToken.Left = UnitSize(value - parentX);
                }
                else if (this.MySection != null) {
                    this.MySection.Left = UnitSize(value - parentX);
                }
                else {
                    _pixelRectangle.X = value;
                }
            }
        }

        /// <summary>
        /// Writes the same pixel Y once under the current OrientationData.orientationType and once
        /// under the opposite one, then restores the original orientation.
        /// </summary>
        internal void SetBothY(float y) {
            this.Y = y;
            PaperOrientation orientation = OrientationData.orientationType;
            OrientationData.orientationType = ((orientation == PaperOrientation.Portrait) ? PaperOrientation.Landscape : PaperOrientation.Portrait);
            this.Y = y;

            OrientationData.orientationType = orientation;
        }

        internal float Y {
            get {
                float parentY = 0;
                if (Parent != null)
                    parentY = Parent.Y;
                if (this.MyToken != null) {
                    return PixelSize(this.MyToken.Top) + parentY;
                }
                else if (this.MySection != null) {
                    return PixelSize(this.MySection.Top) + parentY;
                }
                return _pixelRectangle.Y;
            }
            set {
                float parentY = 0;
                if (Parent != null)
                    parentY = Parent.Y;
                if (this.MyToken != null) {
                    this.MyToken.Top = UnitSize(value - parentY);
                }
                else if (this.MySection != null) {
                    float newTop = UnitSize(value - parentY);
                    // The old Top is compared before it is overwritten, so re-sorting runs only
                    // when the value really changed and the section has a parent.
                    int c = SysMath.CompareFloats(MySection.Top, newTop);
                    this.MySection.Top = newTop;
                    
                    if (c != 0 && this.MySection.Parent != null) {
                        // Keeps the parent's children ordered by Y after a move, then lets the
                        // parent recompute its line token heights.
                        Section.SortObjectsByY(this.MySection.Parent.Children, false);
                        this.MySection.Parent.FixLineTokenHeights();
                    }
                }
                else {
                    _pixelRectangle.Y = value;
                }
            }
        }

        internal float Z {
            get {
                return _z;
            }
            set {
                _z = value;
            }
        }

        internal float Width {
            get {
                if (this.MyToken != null) {
                    if (MyToken is TextToken && SysMath.CompareDoubles(PixelSize(this.MyToken.Width), 0.001) < 0
                        && !(this.MyToken.IsEvalToken)) {
                        return PixelSize(this.MyToken.Width);  
                    }
                    else {
                        return PixelSize(this.MyToken.Width) ;
                    }
                }
                else if (this.MySection != null) {
                    // Section width is converted but, unlike X and Y, has no parent offset.
                    return PixelSize(this.MySection.Width);
                }
                return _pixelRectangle.Width;
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.Width = UnitSize(value);
                }
                else if (this.MySection != null) {
                    this.MySection.Width = UnitSize(value);
                }
                else {
                    _pixelRectangle.Width = value;
                }
            }
        }

        /// <summary>
        /// Sets the height under both paper orientations, in the same way as SetBothY.
        /// </summary>
        internal void SetBothHeight(float height) {
            this.Height = height;
            PaperOrientation orientation = OrientationData.orientationType;
            OrientationData.orientationType = ((orientation == PaperOrientation.Portrait) ? PaperOrientation.Landscape : PaperOrientation.Portrait);
            this.Height = height;
            OrientationData.orientationType = orientation;
        }

        internal float Height {
            get {
                if (this.MyToken != null) {
                    return PixelSize(this.MyToken.Height);
                }
                else if (this.MySection != null) {
                    return PixelSize(this.MySection.Height);
                }
                return _pixelRectangle.Height;
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.Height = UnitSize(value);
                }
                else if (this.MySection != null) {
                    // When the height changes, both the section's own children and its parent's
                    // children are re-sorted by Y and have their line token heights fixed.
                    float newHeight = UnitSize(value);
                    int c = SysMath.CompareFloats(MySection.Height, newHeight);
                    this.MySection.Height = newHeight;
                    if (c != 0) {
                        Section.SortObjectsByY(this.MySection.Children, false);
                        this.MySection.FixLineTokenHeights();

                        if (this.MySection.Parent != null) {
                            Section.SortObjectsByY(this.MySection.Parent.Children, false);
                            this.MySection.Parent.FixLineTokenHeights();
                        }
                    }
                }
                else {
                    _pixelRectangle.Height = value;
                }
            }
        }

        internal string Name {
            get {
                // Falls back to the section's name and then to an empty string.
                if (this.MyToken != null) {
                    return this.MyToken.Name;
                }
                if (this.MySection != null) {
                    return this.MySection.Name;
                }
                return "";
            }
            set {
                if (this.MyToken != null) {
                    this.MyToken.Name = value;
                }
                else if (this.MySection != null) {
                    this.MySection.Name = value;
                }
            }
        }

        internal string Description {
            set {
                if (this.MyToken != null) {
                    this.MyToken.Description = value;
                }
                else if (this.MySection != null) {
                    this.MySection.Name = value;
                }
            }
        }

        internal GUIObject Parent {
            get { return _parent; }
            set { _parent = value; }
        }

        internal List<GUIObject> Children {
            get { return _children; }
        }

        internal int GroupID {
            get {
                // Returns 0 when neither a token nor a section is attached; the setter then has
                // nowhere to store the value.
                if (this.MyToken != null) {
                    return MyToken.GroupID;
                }
                else if (this.MySection != null) {
                    return MySection.GroupID;
                }
                return 0;
            }
            set {
                if (this.MyToken != null) {
                    MyToken.GroupID = value;
                }
                else if (this.MySection != null) {
                    MySection.GroupID = value;
                }
            }
        }

        /// <summary>
        /// Assigning a non-null section clears the token, mirroring the MyToken setter.
        /// </summary>
        public virtual Section MySection {
            get {
                return _section;
            }
            set {
                _section = value;
                if (_section != null) {
                    _token = null;
                }
            }
        }

    }
}
