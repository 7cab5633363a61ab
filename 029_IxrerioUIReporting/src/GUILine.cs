/*
 * Draws a line token as a filled band centered across its box, lists its property-grid entries and
 * checks its placement. A line set to fill its section must reach down either to the next
 * qualifying section among the parent's later children or to the parent's bottom. Any other height
 * makes the position invalid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Core.Data.Res;

namespace Ixrerio.UI.Reporting
{
    /// <summary></summary>
    internal class GUILine : GUIToken
    {
        /// <summary></summary>
        internal GUILine(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {
        }

        internal GUILine(IXm8State xm8State)
            : base(xm8State)
        {
        }

        /// <summary>
        /// Token thickness converted through PixelSize.
        /// </summary>
        internal float LineHeight
        {
            get
            {
                return PixelSize(((LineToken)MyToken).LineHeight);
            }
        }

        internal Color LineColor
        {
            get
            {
                return ((LineToken)MyToken).LineColor;
            }
        }

        internal LineDirection Direction
        {
            get
            {
                return ((LineToken)MyToken).Direction;
            }
        }

		/// <summary></summary>
		internal override void Draw(Graphics g)
		{
            // Tokens flagged not-shown-on-UI or evaluation-only are skipped when MyToken is set.
            // Out-of-bounds objects are skipped either way, because || binds looser than &&.
            if (MyToken != null && (MyToken.NotShowOnUI || MyToken.IsEvalToken) /*don't show output only tokens*/ || !InBoundries())
                return;

            base.Draw(g);
            
            // The band is centered on the box's midline and is at least 1 pixel thick. For
            // example, Height 20 and LineHeight 4 give halfLine 2 and a band from Y + 8 to Y + 12.
            // Horizontal lines span the full Width and vertical ones the full Height.
            float halfLine = LineHeight / 2f;
			// halfLine uses the unrounded thickness, while the band's thickness uses the rounded
			// value.
			int lineH = (int)Math.Round(LineHeight, 0);
			if (lineH < 1) lineH = 1;

			using (SolidBrush brush = new SolidBrush(LineColor))
			{
				float halfSpot;
				if (Direction == LineDirection.Horizontal)
				{
					halfSpot = Height / 2f;
					g.FillRectangle(brush, X, (float)SysMath.Round(halfSpot - halfLine + Y, 0), Width, lineH);
				}
				else
				{
					halfSpot = Width / 2f;
					g.FillRectangle(brush, (float)SysMath.Round(halfSpot - halfLine + X, 0), Y, lineH, Height);
				}
			}
		}

        /// <summary></summary>
        internal override List<PropertyInfo> GetProperties()
        {
            List<PropertyInfo> infoList = base.GetProperties();

            LineToken lt = (LineToken)MyToken;

            PropertyInfo info;
            string group = RS.REP_UI_PROP_MISC;
            info = new PropertyInfo(_xm8State, OprType.OprColor, PropertyToolTip.LineColor, lt.LineColor.ToString(), group, CellEditorType.ColorEdit);
            infoList.Add(info);
            
            info = new PropertyInfo(_xm8State, OprType.OprDirection, PropertyToolTip.LineDirection, lt.Direction.ToString(), group, CellEditorType.ComboBox);
            infoList.Add(info);

            // The thickness entry shows the token's raw value, not the pixel size from LineHeight.
            info = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.LineThickness, lt.LineHeight.ToString(), group, CellEditorType.TextEdit);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.FillSection, lt.FillSection.ToString(), group, CellEditorType.ComboBox);
            // Fill-section is read-only for horizontal lines.
            info.ReadOnly = lt.Direction == LineDirection.Horizontal;
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.TreatAsData, lt.TreatAsData.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
            infoList.Add(info);

            return infoList;
        }

        internal override bool InvalidPosition()
        {
            if (base.InvalidPosition())
                return true;

            LineToken lt = MyToken as LineToken;

            // Only fill-section lines that have a parent get the length check.
            if (lt != null && lt.FillSection && Parent != null)
            {
                float sLength = 0;
                // Scanning starts after the child whose Name equals this one's, so earlier
                // children are ignored. The first GUISection lying below this line whose
                // horizontal span covers X sets the required length to the gap between them.
                bool firstPass = false;
                List<GUIObject> secList = Parent.Children;
                foreach (GUIObject guiObj in secList)
                {
                    if (!firstPass)
                        firstPass = guiObj.Name == this.Name;
                    else
                    {
                        GUISection guiCheckObj = guiObj as GUISection;
                        if (guiCheckObj != null && guiCheckObj.Y > this.Y && X >= guiCheckObj.X && X <= guiCheckObj.X + guiCheckObj.Width)
                        {
                            sLength = guiCheckObj.Y - this.Y;
                            break;
                        }
                    }
                }

                // With no such section, the line must reach the parent's bottom. For example, a
                // parent at Y 0 with Height 300 and the line at Y 50 give 250, so any other Height
                // is reported invalid.
                if (sLength == 0)
                    sLength = Parent.Height - (Y - Parent.Y);

                return SysMath.CompareFloats(sLength, this.Height) != 0;
            }

            return false;
        }
    }
}
