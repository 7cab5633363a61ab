/*
 * Adds a Checked state to a ToolStripSplitButton, and a renderer that draws the button part of
 * such a button with a checked fill and border when it is checked. The renderer draws the normal
 * background first and then paints over it.
 */
#region Using

using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Core.UI;

#endregion

namespace Sketch.UI
{
    public class ToolStripSketchSplitButton : ToolStripSplitButton
    {
        /// <summary>
        /// Only Checked and Unchecked are ever assigned; Indeterminate is never used.
        /// </summary>
        private CheckState _checkState = CheckState.Unchecked;

        public bool Checked
        {
            get { return (_checkState == CheckState.Checked); }
            set
            {
                // A repaint happens only when the value changes. Without an Owner the state is
                // stored but nothing is redrawn.
                if (value != Checked)
                {
                    _checkState = (value) ? CheckState.Checked : CheckState.Unchecked;
                    
                    if(Owner != null)
                    {
                        Owner.Invalidate(Bounds);
                        // Update forces the invalidated bounds to repaint immediately instead of
                        // waiting for the next paint message.
                        Owner.Update();
                    }
                }
            }
        }
    }

    public class ToolStripSketchRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderSplitButtonBackground(e);

            ToolStripSketchSplitButton button = e.Item as ToolStripSketchSplitButton;
            
            if (button != null && button.Checked)
            {
                // ButtonBounds covers the main button part, not the drop-down arrow, so only that
                // part gets the checked look.
                Rectangle bounds = button.ButtonBounds;
                RenderCheckedButtonFill(e.Graphics, bounds, button.Selected);

                using (Pen borderPen = new Pen(ColorTable.ButtonSelectedBorder))
                {
                    // The height is reduced by one because the outline reaches one pixel past the
                    // given size; this keeps the bottom edge inside the bounds.
                    e.Graphics.DrawRectangle(borderPen, bounds.X, bounds.Y, bounds.Width, bounds.Height - 1);
                }
            }
        }

        private void RenderCheckedButtonFill(Graphics g, Rectangle bounds, bool selected)
        {
            // A zero-width or zero-height rectangle is skipped, because LinearGradientBrush
            // rejects empty rectangles.
            if (bounds.Width != 0 && bounds.Height != 0)
            {
                if (!UseSystemColors)
                {
                    // A selected button uses the pressed gradient instead of the checked one. In
                    // vertical mode the Begin colour is at the top and the End colour at the
                    // bottom.
                    Color bottomGreen = selected ? ColorTable.ButtonPressedGradientBegin : ColorTable.ButtonCheckedGradientBegin;
                    Color topGreen = selected ? ColorTable.ButtonPressedGradientEnd : ColorTable.ButtonCheckedGradientEnd;
                    
                    using (Brush brush = new LinearGradientBrush(bounds, bottomGreen, topGreen, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, bounds);
                    }
                }
                else
                {
                    using (Brush brush = new SolidBrush(ColorTable.ButtonCheckedHighlight))
                    {
                        g.FillRectangle(brush, bounds);
                    }
                }
            }
        }

        private bool UseSystemColors
        {
            // Uses a flat checked-highlight fill when the colour table asks for system colours or
            // visual styles are off.
            get { return ColorTable.UseSystemColors || !ToolStripManager.VisualStylesEnabled; }
        }
    }
}
