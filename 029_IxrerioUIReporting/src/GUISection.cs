/*
 * Draws a report section as a bordered rectangle topped by a label that shows the section's
 * ancestry path, and holds token and nested section children. Each child is added to or removed
 * from both the GUI child list and the underlying Section model, so the two trees stay in step.
 * Draw paints children first (unless collapsed), then the group tag, label, fill or custom
 * pattern, and border. RepositionChildren sorts children by Y and pushes later ones down where
 * sections overlap, recursing into nested sections, then grows Height to fit via TotalHeight.
 * Focus changes open the label and restore its earlier state when focus is lost.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
    internal class GUISection : GUIObject, IDisposable
    {
        /// <summary>
        /// Border widths and colours used by Draw, switched by _hasFocus; the unfocused colour is
        /// replaced with dark orange for iterative sections.
        /// </summary>
        private const int _unFocusedBorderWidth = 1;
        private const int _focusedBorderWidth = 3;
        private Color _unFocusedBorderColor = BORDER_COLOR; 
        private Color _focusedBorderColor = Color.DodgerBlue;

        internal const int ZERO_SPACING = 5;
        
        private GUILabel _label;
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; }
        }
        private bool _collapsed;
        /// <summary>
        /// Height captured by DrawLabel on every draw; Draw reassigns it to Height when the section
        /// is not collapsed.
        /// </summary>
        private float _uncollapsedHeight;

        private bool _hasFocus;
        /// <summary>
        /// Label state saved when focus arrives, so HasFocus can put it back when focus leaves.
        /// </summary>
        private LabelState _oldState = LabelState.Collapsed;

        public string LabelText
        {
            get { return _label.LabelText; }
        }
        public GUILabel Label
        {
            get { return _label; }
        }



        // This is so that we don't try to draw when showing an EditorControl
        private bool _drawSection = true;
        public bool DrawSection
        {
            get { return _drawSection; }
            set { _drawSection = value; }
        }
        #region Constructors and Destructor

        /// <summary>
        /// Creates only the label with an empty token; size, position, text and MySection are left
        /// for the caller, and Draw reads MySection, so it must be set before drawing.
        /// </summary>
        public GUISection(IXm8State xm8State) : base(xm8State)
        {
            _label = new GUILabel(_xm8State);
            _label.MyToken = new Token();
        }
        
        /// <summary>
        /// Dispose(false) does nothing here, because only the disposing branch acts on children.
        /// </summary>
        ~GUISection()
        {
            // Calls the protected Dispose method
            // with false as the argument.
            Dispose(false);
        }

        public void Dispose()
        {
            // Calls the protected Dispose method
            // with true as the argument.
            Dispose(true);

            // Take yourself off of the Finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only on an explicit Dispose are children that implement IDisposable disposed; nested
        /// GUISections are among them, so disposal runs down the whole tree.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // If the managed resources have not been disposed, then attempt to dispose their managed resources.
            if (disposing)
            {
                foreach (object obj in Children)
                {
                    IDisposable disposable = obj as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
        
        /// <summary>
        /// Fully sets up a section: size, label text, model section and Y, with a fresh token for
        /// the label.
        /// </summary>
        public GUISection(IXm8State xm8State, float height, float width, float y, string text, Section s)
            : base(xm8State)
        {
            _label = new GUILabel(_xm8State);
            Height = height;
            Width = width;
            _label.LabelText = text;
            MySection = s;
            Y = y;
            _label.MyToken = new Token();
        }

        #endregion

        #region Static Methods

        // Bubble sort of the objects by Y.
        private static void SortObjectsByY(List<GUIObject> objects)
        {
            int swaps = -1;
            while (swaps != 0)
            {
                swaps = 0;
                for (int i = 0; i < objects.Count; i++)
                {
                    if (i + 1 < objects.Count)
                    {
                        GUIObject first = objects[i];
                        GUIObject next = objects[i + 1];
                        if (first != null && next != null && SysMath.CompareFloats(first.Y, next.Y) == 1)
                        {
                            objects[i] = next;
                            objects[i + 1] = first;
                            ++swaps;
                        }
                    }
                }
            }
        }

        #endregion

        private void DrawLabel(Graphics g)
        {
            // The text is rebuilt on every draw, so renaming a parent section shows up at once.
            _label.LabelText = SetLabelText();

            // The label sits one pixel inside the top-left corner, clear of the one-pixel
            // unfocused border.
            _label.X = X + 1;
            _label.Y = Y + 1;
            _label.Draw(g);

            _uncollapsedHeight = Height;
        }

        internal override void Draw(Graphics g)
        {

            // A collapsed section skips its children entirely; each branch below calls Draw on the
            // child.
            if (!_collapsed)
            {
                foreach (GUIObject obj in Children)
                {
                    GUIToken tkn = obj as GUIToken;
                    if (tkn != null)
                        tkn.Draw(g);
                    else
                    {
                        GUISection section = obj as GUISection;
                        if (section != null)
                            section.Draw(g);
                        else
                            obj.Draw(g);
                    }
                }
            }

            if (InBoundries())
            {
                using (Font font = new Font("Arial", 7f))
                {
                    // The group tag, e.g. "G3", is placed so its measured height ends at the
                    // section's top edge, putting it just above the border.
                    if (GroupID > 0 && FrmReportEditor.ShowGroupID)
                    {
                        Color s1Color = GroupColor.GetColor(GroupID);
                        using (SolidBrush sBrush1 = new SolidBrush(s1Color))
                        {
                            SizeF tl = g.MeasureString("G" + GroupID.ToString(), font);
                            g.DrawString("G" + GroupID.ToString(), font, sBrush1, X, Y-tl.Height);
                        }
                    }
                }

                Color borderColor;
                int borderWidth;
                // A focused section gets a translucent label background and a thicker blue border.
                if (_hasFocus)
                {
                    _label.BackgroundColor = Color.FromArgb(100, SystemColors.ControlLight);
                    borderColor = _focusedBorderColor;
                    borderWidth = _focusedBorderWidth;
                }
                else
                {
                    _label.BackgroundColor = Color.Transparent;
                    // This writes the orange into the field, so every later unfocused draw of this
                    // section uses it.
                    if (MySection.IsIterative)
                        _unFocusedBorderColor = Color.DarkOrange;
                    borderColor = _unFocusedBorderColor;
                    borderWidth = _unFocusedBorderWidth;
                }
                
                if (_drawSection)
                {
                    // DrawLabel runs before the height switch, so _uncollapsedHeight takes
                    // whatever Height holds at that moment.
                    DrawLabel(g);
                    // Collapsing shrinks the section to its label's height; expanding restores the
                    // height captured by DrawLabel.
                    if (_collapsed)
                        Height = _label.Height;
                    else
                        Height = _uncollapsedHeight;
                    using (Pen p = new Pen(borderColor, borderWidth))
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        // Custom sections get a dotted pattern in place of the plain background
                        // fill.
                        if (!CustomSection)
                        {
                            using (SolidBrush sBrush = new SolidBrush(BackGroundColor))
                            {
                                g.FillRectangle(sBrush, X, Y, Width, Height);
                            }
                        }
                        else
                        {
                            DrawCustomSection(g);//when a section is custom draw a custom section
                        }
                        
                        

                        g.DrawRectangle(p, X, Y, Width, Height);
                        // Records the bounds just drawn in the base class field.
                        _previousRectangle = new RectangleF(X, Y, Width, Height);

                    }
                }
            }

        }
        
        /// <summary>
        /// Fills the rectangle with a translucent dark colour, then places one-pixel black dots on
        /// a 15-pixel grid that starts 15 pixels in from the top-left and stays strictly inside;
        /// for a width of 40, dots fall at X+15 and X+30 in each row.
        /// </summary>
        private void DrawCustomSection(Graphics g)
        {
            float startY = 15 + Y;

            Color c = Color.FromArgb(130, SystemColors.ControlDark); 
            SolidBrush brush = new SolidBrush(c);
            g.FillRectangle(brush, X, Y, Width, Height);

            while (startY < Y + Height)
            {
                brush = new SolidBrush(Color.Black);

                for (float startX = 15+X; startX < X+Width; startX += 15)
                {
                    g.FillRectangle(brush, startX, startY, 1, 1);
                }
                startY += 15;
            }
            brush.Dispose();
        }

        /// <summary>
        /// Walks up through parent sections recursively and joins their descriptions in the current
        /// culture with "-&gt;", root first; a section inside "Header" described as "Detail" yields
        /// "Header-&gt;Detail".
        /// </summary>
        public string SetLabelText()
        {
            string result = "";
            if (Parent != null && (Parent is GUISection))
                result = ((GUISection)Parent).SetLabelText();

            if (result.Length > 0)
                result += "->";
            result += MySection.GetDescription(_xm8State.CultureCode);
            return result;
        }

        internal override void Clear(Graphics g)
        {
            base.Clear(g);
            _label.Clear(g);
        }

        /// <summary>
        /// Returns true as soon as any child would stick out past the edge being dragged to point
        /// p. Right-edge drags test a child's right edge against p.X; left-edge drags test it
        /// against p.X + Width; bottom drags test its bottom against p.Y, and top drags against p.Y
        /// + Height. Section-filling lines that start above the boundary are skipped in the
        /// vertical tests. No children gives false.
        /// </summary>
        public bool InvalidResize(Point p, ResizeMode r)
        {
            foreach (GUIObject gObj in Children)
            {
                if (((r == ResizeMode.DownRight) || (r == ResizeMode.MiddleRight) || (r == ResizeMode.UpRight)) 
                    && (gObj.X + gObj.Width > p.X))
                    return true;
                if (((r == ResizeMode.DownLeft) || (r == ResizeMode.UpLeft) || (r == ResizeMode.MiddleLeft)) 
                    && (gObj.X + gObj.Width > p.X + Width))
                    return true;
                if (((r == ResizeMode.DownLeft) || (r == ResizeMode.DownRight) || (r == ResizeMode.MiddleBottom)) 
                    && (gObj.Y + gObj.Height > p.Y)
                    && !IsIgnorableLineToken(gObj, p.Y))
                    return true;
                if (((r == ResizeMode.UpLeft) || (r == ResizeMode.UpRight) || (r == ResizeMode.MiddleTop))
                    && (gObj.Y + gObj.Height > p.Y + Height)
                    && !IsIgnorableLineToken(gObj, p.Y + Height))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// A line whose token fills the section and which starts above the boundary is ignored,
        /// since it is not held to the section's own size.
        /// </summary>
        private static bool IsIgnorableLineToken(GUIObject gObj, float boundary)
        {
            GUILine gLine = gObj as GUILine;
            return gLine != null && ((LineToken)gLine.MyToken).FillSection && gObj.Y < boundary;
        }

        /// <summary>
        /// Height needed to hold the objects: the largest Top + Height of each token's or section's
        /// model, converted by PixelSize. Section-filling lines are skipped, and a null or empty
        /// list gives 0. For tokens ending at Top+Height 40 and 55, the result is PixelSize(55).
        /// </summary>
        public static float TotalHeight(List<GUIObject> objects)
        {
            float h = 0;
            if (objects != null)
            {
                float c = 0;
                int gobjCount = objects.Count;
                for (int i = 0; i < gobjCount; ++i)
                {
                    GUILine gline = objects[i] as GUILine;
                    if (gline != null)
                    {
                        LineToken l = (LineToken)gline.MyToken;
                        if (l.FillSection)
                            continue;
                    }

                    GUIToken gToken = objects[i] as GUIToken;
                    if (gToken != null)
                        c = GUIObject.PixelSize(gToken.MyToken.Top + gToken.MyToken.Height);
                    else
                    {
                        GUISection gSection = objects[i] as GUISection;
                        if (gSection != null)
                            c = GUIObject.PixelSize(gSection.MySection.Top + gSection.MySection.Height);
                        
                    }

                    // An object that is neither token nor section leaves c at the previous value,
                    // which cannot raise the maximum.
                    if (c > h)
                        h = c;
                }
            }
            return h;
        }

        /// <summary>
        /// Sorts children by Y, then checks each child against the next one that is not an eval
        /// token. Only pairs where at least one is a section and whose rectangles intersect are
        /// considered; the vertical overlap and the signed horizontal overlap are compared, and the
        /// smaller magnitude plus spacingAmount must exceed spacingAmount for anything to move.
        /// When it does, every later child shifts down by the vertical overlap and the scan
        /// restarts from index 0.
        /// </summary>
        public void RepositionChildren(float spacingAmount)
        {
            SortObjectsByY(Children);
            for (int i = 0; i < Children.Count; i++)
            {
                GUIObject gObj1 = Children[i];
                GUISection gSec1 = gObj1 as GUISection;
                // The first child, if a section, is tidied before being compared; every later
                // section is tidied when it appears as gObj2.
                if (gSec1 != null && i == 0)
                {
                    gSec1.RepositionChildren(spacingAmount);
                }

                RectangleF r1 = new RectangleF(gObj1.X, gObj1.Y, gObj1.Width,
                    gObj1.Height);
                if (i + 1 < Children.Count)
                {
                    // If the GUIToken is an eval token, let's go to the next one until it's not
                    GUIObject gObj2;

                    // Steps past eval tokens; the i-- leaves i so that gObj2 sits at index i+1,
                    // which is where the shift loop begins. An eval token in the last slot is
                    // still used as gObj2.
                    do
                    {
                        gObj2 = Children[i + 1];
                        i++;
                    } while (gObj2 is GUIToken && (((GUIToken)gObj2).MyToken.IsEvalToken && (i + 1 < Children.Count)));
                    i--;

                    GUISection gSec2 = gObj2 as GUISection;
                    if (gSec2 != null)
                    {
                        gSec2.RepositionChildren(spacingAmount);
                    }

                    RectangleF r2 = new RectangleF(gObj2.X, gObj2.Y, gObj2.Width,
                        gObj2.Height);
                    if (gSec1 != null || gSec2 != null)
                        if (r1.IntersectsWith(r2))
                        {
                            // e.g. gObj1 at Y=10, Height=20 and gObj2 at Y=25 give a vertical
                            // overlap of 5; with gObj1 spanning X 0..50 and gObj2 starting at X
                            // 40, the horizontal overlap is 10; 5 is smaller, so 5 plus a spacing
                            // of 5 gives 10, above 5, and the following children move down by 5.
                            float leftIntersection = gObj1.Y + gObj1.Height - gObj2.Y;
                            float distance;
                            if (SysMath.CompareFloats(gObj1.X, gObj2.X) < 0)
                            {
                                distance = gObj1.X + gObj1.Width - gObj2.X;
                            }
                            else
                            {
                                distance = 0 - (gObj2.X + gObj2.Width - gObj1.X);
                            }
                            int whichOneToUse = SysMath.CompareFloats(System.Math.Abs(leftIntersection), System.Math.Abs(distance));
                            float chosenDistance = (whichOneToUse < 0 ? leftIntersection : distance) + spacingAmount;

                            // Rounding to three places keeps float noise from triggering a shift;
                            // a horizontal overlap of -5 with spacing 5 gives 0, and nothing
                            // moves.
                            if (SysMath.CompareFloats((float)Math.Abs(Math.Round(chosenDistance, 3)), spacingAmount) > 0)
                            {
                                chosenDistance = leftIntersection;
                                for (int j = i + 1; j < Children.Count; j++)
                                {
                                    GUIObject gObjL = Children[j];
                                    float tempY = gObjL.Y;
                                    gObjL.Y = gObjL.Y + chosenDistance;
                                    // If adding the overlap left Y unchanged (overlap of zero or
                                    // too small to register), the child is nudged by the minimum
                                    // step so the pair stops intersecting.
                                    if (SysMath.CompareFloats(gObjL.Y, tempY) == 0)
                                        gObjL.IncreaseYByMinimumAmount();
                                }
                                // The for loop's increment turns -1 into 0, so the whole sorted
                                // list is checked again after each shift.
                                i = -1;
                            }
                        }
                }
            }
            // The section grows to fit its children but never shrinks here.
            if (SysMath.CompareFloats(Height, TotalHeight(Children)) < 0)
                Height = TotalHeight(Children);
        }

        /// <summary>
        /// Sets the token's model parent, appends it to MySection's model children, then links the
        /// GUI parent and list, keeping both trees in step.
        /// </summary>
        public void AddChild(GUIToken t)
        {
            if (MySection != null)
                t.MyToken.Parent = MySection;
            MySection.Add(t.MyToken);
            t.Parent = this;
            base.AddChild(t);
        }
        /// <summary>
        /// Same as the token overload, applied to a nested section's model.
        /// </summary>
        public void AddChild(GUISection s)
        {
            if (MySection != null)
                s.MySection.Parent = MySection;
            MySection.Add(s.MySection);
            s.Parent = this;
            base.AddChild(s);
        }
        /// <summary>
        /// Removes from the model children first, then from the GUI list.
        /// </summary>
        public void RemoveChild(GUIToken t)
        {
            MySection.Children.Remove(t.MyToken);
            base.RemoveChild(t);
        }

        public void RemoveChild(GUISection s)
        {
            MySection.Children.Remove(s.MySection);
            base.RemoveChild(s);
        }
        
        /// <summary>
        /// Routes to the typed overload; an object that is neither token nor section is left in
        /// place.
        /// </summary>
        internal override void RemoveChild(GUIObject o)
        {
            GUIToken token = o as GUIToken;
            if (token != null)
            {
                RemoveChild(token);
            }
            else
            {
                GUISection section = o as GUISection;
                if (section != null)
                {
                    RemoveChild(section);
                }
            }
        }

        /// <summary>
        /// Looks only at direct token children and stops at the first exact name match; nested
        /// sections are not searched.
        /// </summary>
        public bool ContainTokenWithName(string tokenName)
        {
           bool contain = false;
            for (int c2 = 0; c2 < Children.Count; c2++)
            {
                if (Children[c2] is GUIToken)
                {
                    GUIToken token=(GUIToken)Children[c2];
                    if (token.MyToken.Name == tokenName)
                    {
                        contain = true;
                        break;
                    }
                }
            }
            return contain;                
        }
        /// <summary>
        /// Direct token children only, with an exact description match.
        /// </summary>
        public bool ContainTokenWithDesc(string tokenDesc)
        {
            bool contain = false;
            for (int c2 = 0; c2 < Children.Count; c2++)
            {
                if (Children[c2] is GUIToken)
                {
                    GUIToken token = (GUIToken)Children[c2];
                    if (token.MyToken.Description == tokenDesc)
                    {
                        contain = true;
                        break;
                    }
                }
            }
            return contain;
        }
        /// <summary>
        /// Direct section children only, matched on the model section's name.
        /// </summary>
        public bool ContainSectionWithName(string secName)
        {
            bool contain = false;
            for (int c2 = 0; c2 < Children.Count; c2++)
            {
                if (Children[c2] is GUISection)
                {
                    GUISection section = (GUISection)Children[c2];
                    if (section.MySection.Name == secName)
                    {
                        contain = true;
                        break;
                    }
                }
            }
            return contain;
        }
        /// <summary>
        /// Direct section children only, compared with the description in the current culture.
        /// </summary>
        public bool ContainSectionWithDesc(string secDesc)
        {
            bool contain = false;
            for (int c2 = 0; c2 < Children.Count; c2++)
            {
                if (Children[c2] is GUISection)
                {
                    GUISection section = (GUISection)Children[c2];
                    if (section.MySection.GetDescription(_xm8State.CultureCode) == secDesc)
                    {
                        contain = true;
                        break;
                    }
                }
            }
            return contain;
        }
        /* <summary>
         * Gets the sections that have their Section.Top = 0;
         * </summary>
         * <returns>A list of GUISections.</returns>
         */
        internal List<GUISection> GetZeroSections()
        {
            List<GUISection> result = new List<GUISection>();
            for (int i = 0; i < Children.Count; ++i)
            {
                GUISection gSection = Children[i] as GUISection;
                if (gSection != null && Children[i].MySection.Top == 0)
                {
                    result.Add(gSection);
                    result.AddRange(gSection.GetZeroSections());
                }
            }
            return result;
        }

        /* <summary>
         * Search Children to find the GUISection whose Node_Path is nodePath.
         * </summary>
         * <remarks>Returns Nothing if one isn't found.</remarks>
         */
        internal GUISection FindSectionByNodePath(string nodePath)
        {
            GUISection result = null;
            if (MySection.NodePath == nodePath)
            {
                result = this;
            }
            else
            {
                foreach (GUIObject gObj in Children)
                {
                    GUISection gSection = gObj as GUISection;
                    if (gSection != null)
                    {
                        result = gSection.FindSectionByNodePath(nodePath);
                        if (result != null)
                            break;
                    }
                }
            }
            return result;
        }

        public Section SectionHeader
        {
            // Null when no model section is attached.
            get
            {
                if (MySection != null)
                    return MySection.SectionHeader;
                else
                    return null;
            }
        }

        /// <summary>
        /// Passes the handler down through nested sections; among other children only text tokens
        /// receive it.
        /// </summary>
        public void SetResizeToFontHandler(ResizeTokenToFontEventHandler handler)
        {
            foreach (GUIObject obj in Children)
            {
                GUISection section = obj as GUISection;
                if (section != null)
                    section.SetResizeToFontHandler(handler);
                else
                {
                    GUITextToken textToken = obj as GUITextToken;
                    if (textToken != null)
                        textToken.SetResizeToFontHandler(handler);
                }
            }
        }

        /// <summary>
        /// Sets a fixed 12-point Courier New font on every text token and on each nested section's
        /// default font, recursing downward; this section's own default font is left as it is.
        /// </summary>
        internal void FormatForText()
        {
            foreach (GUIObject obj in Children)
            {
                GUITextToken textToken = obj as GUITextToken;
                if (textToken != null)
                {
                    TextToken t = (TextToken)textToken.MyToken;
                    t.Font = new Font("Courier New", 12f);
                }
                else
                {
                    GUISection gSection = obj as GUISection;
                    if (gSection != null)
                    {
                        gSection.MySection.DefaultFont = new Font("Courier New", 12f);
                        gSection.FormatForText();
                    }
                }
            }
        }

        public bool HasFocus
        {
            get { return _hasFocus; }
            // Gaining focus saves the label state and opens the label; losing it restores the
            // saved state; setting the same value again leaves the label untouched.
            set
            {
                if (value && !_hasFocus)
                {
                    _oldState = _label.CurrentLabelState;
                    _label.CurrentLabelState = LabelState.Open;
                }

                if (_hasFocus && !value)
                {
                    _label.CurrentLabelState = _oldState;
                }

                _hasFocus = value;
            }
        }
        

        public bool CustomSection 
        {
            // Read from the model each time, so Draw follows any change to the model.
            get { return MySection.CustomSection; } 
        }

    }
}
