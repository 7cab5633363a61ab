/*
 * Draws a small collapsible overlay: a button showing ">" when collapsed, or a bordered text box
 * followed by a "<" button when open. Each Draw records the rectangles it painted, and OnLabel and
 * OnButton hit-test against them, so their answers reflect the most recent Draw. ToggleLabelState
 * and the properties only change state, and the change appears on the next Draw.
 */
using System;
using System.Drawing;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Reporting
{
    /// <summary> overlay for GUITextToken </summary>
    internal class GUILabel: GUIObject
    {
        /// <summary>
        /// Text colors with alpha: near-opaque blue while hovered and half-transparent black
        /// otherwise. LBORDER_COLOR outlines both boxes.
        /// </summary>
        internal static Color HOVER_COLOR = Color.FromArgb(240, Color.Blue); 
        internal static Color NON_HOVER_COLOR = Color.FromArgb(128, Color.Black); 
        internal static Color LBORDER_COLOR = Color.FromArgb(160, Color.Black); 

        private RectangleF _labelRectangle;
        private RectangleF _buttonRectangle;
        private string _text = "";
        private bool _isHovering;
        /// <summary>
        /// Labels start collapsed, showing only the button.
        /// </summary>
        private LabelState _state = LabelState.Collapsed;
        private Color _backgroundColor = Color.Transparent;

        /// <summary></summary>
		internal GUILabel(IXm8State xm8State): base(xm8State)
		{
		}

        /// <summary>Draw on graphic abstraction. This method should not get called unles icon is shown</summary>
        internal override void Draw(Graphics g)
        {
            if (InBoundries())
            {
                // The rectangles recorded by the previous Draw are cleared before redrawing at the
                // current position.
                Clear(g);

                float tempX = X; 
                float tempY = Y;

                using (Font f = new Font("Arial", 10f))
                {  
                    string text = ">";
                    SizeF size;
                    Size iconSize;
                    float tempWidth = 0;

                    //only draw if it is open
                    if (_state == LabelState.Open)
                    {
                        // In the open state the label box is the measured text width plus 2 by the
                        // text height plus 2. It is filled with the background color and outlined,
                        // with the text offset 1 pixel inside.
                        size = g.MeasureString(_text, f);
                        iconSize = size.ToSize();
                        tempWidth = GraphicsHelp.MeasureDisplayStringWidth(g, _text, f);
                        RectangleF r = new RectangleF(X, Y, tempWidth + 2, iconSize.Height + 2);

                        using (SolidBrush brush = new SolidBrush(_backgroundColor)) //temporaryly transparent
                        {
                            g.FillRectangle(brush, r); //erase icons
                        }

                        if (_isHovering)
                        {
                            using (SolidBrush brush = new SolidBrush(HOVER_COLOR))
                            {
                                g.DrawString(_text, f, brush, X + 1, Y + 1, new StringFormat(StringFormatFlags.NoClip)); //tempo space
                            }
                        }
                        else
                        {
                            using (SolidBrush brush = new SolidBrush(NON_HOVER_COLOR))
                            {
                                g.DrawString(_text, f, brush, X + 1, Y + 1, new StringFormat(StringFormatFlags.NoClip)); //tempo space
                            }
                        }

                        using (Pen p = new Pen(LBORDER_COLOR, 1)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                        
                        _labelRectangle = r;

                        // The button then sits 2 pixels to the right of the label box and shows
                        // "<".
                        tempX = X + r.Width + 2;
                        text = "<";
                    }
                    else
                    {
                        // When collapsed, an empty label rectangle makes OnLabel return false.
                        _labelRectangle = new Rectangle(0, 0, 0, 0);
                    }

                    size = g.MeasureString(text, f);
                    tempWidth = GraphicsHelp.MeasureDisplayStringWidth(g, text, f);
                    iconSize = size.ToSize();
                    RectangleF r1 = new RectangleF(tempX, tempY, tempWidth + 2, iconSize.Height + 2);
                    
                    // Width and Height come only from the button glyph's measured size, so they
                    // never include the open label box. The button rectangle itself uses the
                    // display-string width instead.
                    Height = iconSize.Height + 2;
                    Width = iconSize.Width + 2;
                    
                    using (SolidBrush brush = new SolidBrush(_backgroundColor)) //temporaryly transparent
                    {
                        g.FillRectangle(brush, r1); //erase icons
                    }

                    using (Pen p = new Pen(LBORDER_COLOR, 1)) g.DrawRectangle(p, r1.X, r1.Y, r1.Width, r1.Height);

                    // Saved for hit testing by OnButton.
                    _buttonRectangle = r1;

                    if (_isHovering)
                    {
                        using (SolidBrush brush = new SolidBrush(HOVER_COLOR))
                        {
                            // The button glyph is drawn 2 pixels inside its box.
                            g.DrawString(text, f, brush, new PointF(tempX + 2, tempY + 2));
                        }
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(NON_HOVER_COLOR))
                        {
                            g.DrawString(text, f, brush, new PointF(tempX + 2, tempY + 2));
                        }
                    }
                }
            }
        }

        /// <summary></summary>
        internal override void Clear(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(Color.Transparent))
            {
                // The label rectangle is filled only when open, since it is set empty otherwise.
                if (_state == LabelState.Open)
                    g.FillRectangle(brush, _labelRectangle);
                
                g.FillRectangle(brush, _buttonRectangle);
            }
        }

        internal void ToggleLabelState()
        {
            // Flips between Open and Collapsed; Draw must run again for the change to show.
            if (_state == LabelState.Open)
                _state = LabelState.Collapsed;
            else
                _state = LabelState.Open;
        }

        internal bool OnLabel(Point p)
        {
            // Uses the rectangle from the last Draw; before any Draw it is the default empty
            // rectangle, so the result is false.
            if (_labelRectangle.Contains(p))
                return true;

            return false;
        }

        internal bool OnButton(Point p)
        {
            if (_buttonRectangle.Contains(p))
                return true;

            return false;
        }

        internal string LabelText
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        internal bool IsHovering
        {
            get
            {
                return _isHovering;
            }
            set
            {
                _isHovering = value;
            }
        }

        /// <summary>
        /// Write-only; this color fills both boxes before drawing and is transparent by default.
        /// </summary>
        internal Color BackgroundColor
        {
            set
            {
                _backgroundColor = value;
            }
        }

        internal LabelState CurrentLabelState
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
    }
}
