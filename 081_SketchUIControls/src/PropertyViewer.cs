/*
 * Cell viewers that paint property values in the grid. PropertyViewer fills the current row with
 * its colour, draws text through GDI clipped to the cell, and shows the multiple-values text when
 * the cell's Busi.Property has multiple values. Subclasses change the text (option display names,
 * colour names, texture names, plain ToString) or add painting (a 20-pixel colour or texture
 * swatch beside the text, or a push button over the whole cell).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Viewers;
using Xceed.UI;
using Core.Win32;
using Sketch.Busi.Render2D;
using Sketch.Data.Res;
using Core.UI.Extended;
using Core.Sys;
using Core.UI;
using Sketch.Sys;
using Sketch.Interface;

namespace Sketch.UI.Controls
{
    public class DummyCellViewer : CellViewerManager
    {
        /// <summary>
        /// Shows no text for any value.
        /// </summary>
        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            return string.Empty;
        }
    }

    public class PropertyViewer : CellViewerManager
    {
        /// <summary>
        /// The constructor always replaces this grey with its argument.
        /// </summary>
        private Color _backColor = Color.FromArgb(240, 240, 240);
        
        public PropertyViewer(Color c)
        {
            _backColor = c;
        }

        protected override void PaintCellBackground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            // Only the current row gets the custom fill; other rows use the base background
            // painting.
            if (cell.ParentRow.IsCurrent)
            {
                using (SolidBrush brush = new SolidBrush(_backColor))
                {
                    e.Graphics.FillRectangle(brush, ((VisualGridElement)cell).DisplayRectangle);
                    handled = true;
                }
            }
            else
            {
                base.PaintCellBackground(cell, e, ref handled);
            }
        }

        protected override void PaintCellForeground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            // While the HDC is held the Graphics object must not be used; it is released at the
            // end, after the font is restored.
            IntPtr hDC = e.Graphics.GetHdc();
            // ToHfont creates a new GDI font handle; SelectObject returns the previously selected
            // font so it can be put back.
            IntPtr hOldFont = Gdi32.SelectObject(hDC, cell.Font.ToHfont());
            Gdi32.SetBkMode(hDC, 1);  // transparent back ground.
            Gdi32.SetTextColor(hDC, ColorTranslator.ToWin32(cell.ForeColor));
            CellImageFormatInfo formatInfo = CellImageFormatInfo.CreateFromCell(cell);
            string text = base.GetText(cell.Value, formatInfo, cell);
            // The clip rectangle is the cell's area in grid coordinates: its client origin mapped
            // to the grid, sized like the display rectangle.
            Point p = ((VisualGridElement)cell).ClientPointToGrid(new Point(0, 0));
            Rectangle clientDisplayRect = new Rectangle(p, new Size(e.DisplayRectangle.Width, e.DisplayRectangle.Height));
            Core.Win32.Structures.RECT clipRect = new Core.Win32.Structures.RECT(clientDisplayRect.Left,
                                                                                 clientDisplayRect.Top,
                                                                                 clientDisplayRect.Right,
                                                                                 clientDisplayRect.Bottom);
            Point textLocation = GetTextLocation(cell, e.DisplayRectangle, hDC, text);
            // ETO_CLIPPED keeps the text inside that rectangle; the string length is passed as the
            // character count.
            Gdi32.ExtTextOut(hDC, textLocation.X, textLocation.Y, Stok.ETO_CLIPPED, ref clipRect, text, (uint)text.Length, null);
            // Selecting the old font back returns the handle made by ToHfont, which is then
            // deleted.
            Gdi32.DeleteObject(Gdi32.SelectObject(hDC, hOldFont));
            e.Graphics.ReleaseHdc(hDC);
            // Marks the foreground as drawn so the base text drawing is skipped.
            handled = true;
        }

        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            Cell cell = gridElement as Cell;
            if (cell != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                // Multi-value properties show the multiple-values text instead of their value; a
                // cell whose Tag is not a Busi.Property throws here.
                if (prop.IsMultipleValue)
                    value = RC.GetStr("SKT_PROPERTIES_MULTIPLE");
            }
            return base.GetTextCore(value, formatInfo, gridElement);
        }

        protected virtual Point GetTextLocation(Cell cell, Rectangle displayRect, IntPtr hdc, string text)
        {
            Rectangle rcImageBounds, rcTextBounds;
            // The text area is computed with no image width and empty margins, then shifted 2
            // pixels right and mapped to grid coordinates like the clip rectangle.
            base.CalculateAreas(0, Margins.Empty, base.TextPadding, displayRect, out rcImageBounds, out rcTextBounds);
            return ((VisualGridElement)cell).ClientPointToGrid(new Point(rcTextBounds.X + 2, rcTextBounds.Y));
        }
    }

    public class CustomDropDownViewer : PropertyViewer
    {
        public CustomDropDownViewer(Color c) : base(c)
        {
        }

        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            Cell cell = gridElement as Cell;
            if (cell != null)
            {
                // The value is matched to an option through a probe ListItem; Array.IndexOf
                // compares it with each option using ListItem's Equals, and when none matches the
                // raw value goes on to the base.
                ListItem[] items = ((Busi.Property)cell.Tag).GetOptions();
                ListItem oTmp = new ListItem(value, "");
                int i = Array.IndexOf(items, oTmp);
                if (i >= 0)
                    value = items[i].DisplayString;
            }
            return base.GetTextCore(value, formatInfo, gridElement);
        }
    }

    public class CustomColorViewer : PropertyViewer
    {
        public CustomColorViewer(Color c) : base(c)
        {
            // A left padding of 26 pixels leaves room for the swatch drawn from x 3 to 23.
            base.TextPadding = new Margins(26, base.TextPadding.Right, base.TextPadding.Top, base.TextPadding.Bottom);
        }

        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            Color c;
            // The value must be a packed ARGB int or a Color; a null value throws at GetType.
            if (value.GetType() == typeof(int))
                c = Color.FromArgb((int)value);
            else
                c = (Color)value;
            // The colour is shown by the name ColorLookup returns for it.
            value = ColorLookup.GetStringFromColor(c);

            return base.GetTextCore(value, formatInfo, gridElement);
        }

        protected override void PaintCellForeground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            // Text is drawn first, then the swatch over the padded strip.
            base.PaintCellForeground(cell, e, ref handled);

            Color c;
            if (cell.Value.GetType() == typeof(int))
                c = Color.FromArgb((int)cell.Value);
            else
                c = (Color)(cell.Value);
            int left = 3, top = 0, width = 20;
            // Height is one less than the cell because DrawRectangle outlines one pixel wider and
            // taller than the rectangle: an 18-pixel cell gives a 20 by 17 swatch outlined over 21
            // by 18 pixels.
            Rectangle rc = new Rectangle(left, top, width, ((VisualGridElement)cell).DisplayRectangle.Height - 1);
            using (SolidBrush b = new SolidBrush(c))
            {
                e.Graphics.FillRectangle(b, rc);
            }
            e.Graphics.DrawRectangle(SystemPens.WindowText, rc);
        }
    }

    public class CustomTextureViewer : PropertyViewer
    {
        IHost _iHost;

        public CustomTextureViewer(Color c, IHost iHost)
            : base(c)
        {
            _iHost = iHost;
            base.TextPadding = new Margins(26, base.TextPadding.Right, base.TextPadding.Top, base.TextPadding.Bottom);
        }

        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            // The value is an int texture ID; 0, or a texture whose category is NONE, shows
            // RC.StringNone, otherwise the texture's UIName.
            int id = (int)value;
            if (id != 0)
            {
                SketchTexture texEntity = new SketchTexture(id, _iHost, null);
                if (texEntity.CategoryID != Sketch.Sys.TextureCategory.TextureCategoryID.NONE)
                    value = texEntity.UIName;
                else
                    value = RC.StringNone;
            }
            else
                value = RC.StringNone;

            return base.GetTextCore(value, formatInfo, gridElement);
        }

        protected override void PaintCellForeground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            base.PaintCellForeground(cell, e, ref handled);
            // The image is decoded from the texture's bytes on every paint, scaled into the swatch
            // and disposed right after; the outline is drawn even for ID 0.
            int texID = (int)cell.Value;
            int left = 3, top = 0, width = 20;
            Rectangle rc = new Rectangle(left, top, width, ((VisualGridElement)cell).DisplayRectangle.Height - 1);
            if (texID != 0)
            {
                SketchTexture texEntity = new SketchTexture(texID, _iHost, null);
                System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)ImageHelper.ConvertByteArrayToImage(texEntity.Texture);
                if (bmp != null)
                {
                    e.Graphics.DrawImage(bmp, rc);
                    bmp.Dispose();
                }
            }
            e.Graphics.DrawRectangle(SystemPens.WindowText, rc);
        }
    }

    public class PopUpButtonViewer : PropertyViewer
    {
        public PopUpButtonViewer(Color c) : base(c)
        {
        }

        protected override void PaintCellForeground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            // The whole cell is drawn as a normal push button and the value's text is centred on
            // one line inside it, 3 pixels in from each edge, ending in an ellipsis when too long.
            Rectangle rc = ((VisualGridElement) cell).DisplayRectangle;

            ButtonRenderer.DrawButton(e.Graphics, rc, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            rc.Inflate(-3, -3);
            System.Drawing.StringFormat sft = new System.Drawing.StringFormat();
            sft.Alignment = StringAlignment.Center;
            sft.LineAlignment = StringAlignment.Center;
            sft.Trimming = StringTrimming.EllipsisCharacter;
            sft.FormatFlags = StringFormatFlags.NoWrap;
            e.Graphics.DrawString(cell.Value.ToString(), cell.Font, SystemBrushes.WindowText, rc, sft);

            // The base is not called, so the viewer's own text painting does not run.
            handled = true;
        }
    }

    public class MultiMeasureViewer : PropertyViewer
    {
        public MultiMeasureViewer(Color c)
            : base(c)
        {
        }

        protected override string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            // The base is not called, so no multiple-values substitution or cell formatting
            // applies; null shows as empty text.
            if (value != null)
            {    
                return value.ToString();
            }
            else
                return "";
        }
    }
}
