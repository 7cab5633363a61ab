using System;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;

namespace XV.UI
{
	public abstract class FormUtils
	{
		#region Constants
		public const int VERTICAL_BUFFER_SPACE = 4;
		public const int HORIZONTAL_BUFFER_SPACE = 4;
		private const int SCROLL_BAR_ADJUST = 20;
		#endregion
		#region Methods

		/// <summary>
		/// Returns the lowest child bottom plus 4 pixels of padding, or 4 if there are no children.
		/// </summary>
		public static int AdjustControlHeight(Control ctrl)
		{
			int height = 0;
			foreach (Control c in ctrl.Controls)
			{
				// Get the height 
				if (c.Bottom > height)
				{
					height = c.Bottom;
				}
			}

			return height + VERTICAL_BUFFER_SPACE;
		}

		public static void AdjustDropdownWidth([NotNull]ComboBox cb, [NotNull]string text,
			ref int greatestWidth)
		{
			// Empty entries are padding and never widen the list.
			if (text.Length > 0) // blank padding
			{
				int pixel = TextRenderer.MeasureText(text, cb.Font).Width;

				// Add extra width if adding a new item will require the addition
				// of a vertical scrollbar
				if (cb.Items.Count == cb.MaxDropDownItems + 1)
				{
					// Only add the extra width if the dropdown width
					// will not be adjusted down below
					if (greatestWidth + SCROLL_BAR_ADJUST > cb.Width)
					{
						greatestWidth += SCROLL_BAR_ADJUST;
						cb.DropDownWidth = greatestWidth;
					}
					pixel += SCROLL_BAR_ADJUST;
				}
				// If the scroll bar is already there, keep increasing the dropdown
				// width to accomadate the added width of the vertical scrollbar
				else if (cb.Items.Count > cb.MaxDropDownItems + 1)
				{
					pixel += SCROLL_BAR_ADJUST;
				}
				// Otherwise, just save the greatest width as a desirable default for later
				else if (pixel > greatestWidth)
				{
					greatestWidth = pixel;
				}

				// Adjust the dropdown to accomodate the new item when needed
				// Right now we still use greatestWidth to limit the size of
				// the dropdown entries if we were forced to expand the dropdown size
				// at any time.  We may want it to even out when the size is reduced,
				// but I don't see any obvious benefit to doing so, at least not yet.
				if (pixel >= greatestWidth && pixel > cb.Width && pixel > cb.DropDownWidth)
				{
					cb.DropDownWidth = pixel;
					greatestWidth = pixel;
				}
			}
		}

		public static void AdjustComboBoxWidth([NotNull]ComboBox cb)
		{
			int pixel = 0;
			foreach (object o in cb.Items)
			{
				// Handle entries of "----" which should be ignored
				string item = o as string;
				// Non-string and empty entries are skipped; separator entries are excluded this
				// way.
				if (!string.IsNullOrEmpty(item))
				{
					Size size = TextRenderer.MeasureText(item, cb.Font);
					int itemWidth = size.Width;
					pixel = Math.Max(pixel, itemWidth);
				}
			}

			// Twenty pixels are added for a scroll bar, and the box never gets narrower. For
			// example, a widest item of 150 on a 120-wide box gives 170.
			cb.Width = Math.Max(cb.Width, pixel + SCROLL_BAR_ADJUST);
		}

		#endregion
	}

	public class GridCellOption
	{
		public int ID;
		public object Text;

		public GridCellOption()
		{
			ID = 0;
			Text = "";
		}

        public GridCellOption(int id, object text)
		{
			ID = id;
			Text = text;
		}

		#region ToString
		public override string ToString()
		{
			// Throws if Text was set to null.
			return Text.ToString();
		}
		#endregion
	}

	public class GridColumnSettings : IFormatProvider
	{
		public CellEditorType ColumnEditor;
		public bool UseColumnEditor;

		public System.Drawing.StringAlignment Alignment;
		public bool UseAlignment;

		public GridColumnSettings()
		{
			ColumnEditor = CellEditorType.None;
		}

		#region IFormatProvider Members
		public object GetFormat(Type formatType)
		{
			// Only a request for this exact type returns the settings; every other type gets null.
			if (GetType() == formatType)
			{
				return this;
			}
			else
			{
				return null;
			}
		}
		#endregion
	}


	public class EditorMaskData
	{
        protected EditorMaskType _type;
		public int Dig;
		public int Dec;
		public bool Neg;
		public int MaxLength;
		public string Mask = "";

        public EditorMaskType MaskType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                switch(_type)
                {
                // An unlisted mask type is stored without changing Dig, Dec or Mask.
                default:
                    return;

                // None and Other reset the digit counts but keep any custom Mask.
                case EditorMaskType.None:
                case EditorMaskType.Other:
                    Dig = 0;
                    Dec = 0;
                    break;

                case EditorMaskType.Currency:
                    // Currency allows 7 integer digits and 2 decimals, for example 1234567.89.
                    Dig = 7;
                    Dec = 2;
                    Mask = "";
                    break;

                case EditorMaskType.Percentage:
                    Dig = 3;
                    Dec = 0;
                    Mask = "";
                    break;
                }
            }
        }


		public EditorMaskData()
		{
		}

		public EditorMaskData(EditorMaskType type)
		{
			MaskType = type;
		}
	}
}
