/*
 * Provides the report designer's on-screen form of report tokens: it draws them on a Graphics
 * surface, checks their placement against a parent object and the visible drawing area, moves and
 * resizes them, and builds the rows a property editor shows for them. GUIToken measures its
 * "G<id>" group label during Draw and keeps that size in a field, and InBoundries then widens the
 * token's bounds upward by it. So what InBoundries returns depends on the last Draw call. GUICheck
 * adds check-mark drawing and check-specific property rows, and it reaches its token data by
 * casting MyToken to CheckToken. Its GetProperties first takes the base list and then appends its
 * own rows.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;

using Core.Rpt.Data;
using Core.Sys;
using Core.UI;

using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Adds position checks, group-label drawing, translation and property-row building to
    /// GUIObject; the token data itself is always read through MyToken.
    /// </summary>
    internal class GUIToken : GUIObject
    {
        /// <summary>
        /// Size of the "G&lt;id&gt;" label text as measured on the last Draw; it stays at zero
        /// width and height until Draw has measured it.
        /// </summary>
        private SizeF _groupTitleSize;

        internal GUIToken(IXm8State xm8State)
            : base(xm8State)
        { }

        internal GUIToken(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        { }

        /// <summary>
        /// Returns true when there is no parent; otherwise only the upper-left and lower-right
        /// corners are tested with Parent.Contains, without the rounding or padding that
        /// InvalidPosition uses.
        /// </summary>
        internal bool IsValidPosition()
        {
            bool valid = true;

            if (Parent != null)
            {
                valid = Parent.Contains(new PointF(X, Y)) && Parent.Contains(new PointF(X + Width, Y + Height));
            }

            return valid;
        }

        internal override void Draw(Graphics g)
        {
            // Eval tokens return before the label is measured, so _groupTitleSize keeps whatever
            // value an earlier Draw left in it.
            if (MyToken != null && MyToken.IsEvalToken)
            {
                return; // eval tokens are not drawn in the designer
            }

            using (Font font = new Font("Arial", 7f, FontStyle.Bold))
            {
                // Measured before InBoundries runs, so the visibility test also covers the label
                // area above the token; for example, a label 10 high on a token at Y=100 with
                // height 20 is checked from 90 to 120.
                _groupTitleSize = g.MeasureString("G" + GroupID.ToString(), font);

                if (InBoundries())
                {
                    base.Draw(g);

                    Color color = GroupColor.GetColor(GroupID);
                    SolidBrush brush = new SolidBrush(color);

                    using (brush)
                    {
                        // The label is drawn only for positive group IDs and only while the
                        // editor's ShowGroupID flag is set; it sits directly above the token's
                        // top-left corner.
                        if (GroupID > 0 && FrmReportEditor.ShowGroupID)
                        {
                            g.DrawString("G" + GroupID, font, brush, X, Y - _groupTitleSize.Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any overlap with DRAWING_BOUNDRIES counts as visible, so a token that is partly on
        /// screen is still drawn.
        /// </summary>
        internal override bool InBoundries()
        {
            RectangleF bounds = new RectangleF(X, Y - _groupTitleSize.Height, Width, Height + _groupTitleSize.Height);

            if (!DRAWING_BOUNDRIES.IntersectsWith(bounds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A negative width or height is always invalid; without a parent, no other check is made.
        /// </summary>
        internal virtual bool InvalidPosition()
        {
            if (Width < 0 || Height < 0)
            {
                return true;
            }

            if (Parent != null)
            {
                // Parent width and height get 0.0001 added before rounding because
                // RectangleF.Contains excludes the right and bottom edges; with a parent at X=0
                // and width 50, a token with x=40 and w=10 ends at 50, which lies inside the
                // padded width of 50.0001.
                RectangleF parentBounds = new RectangleF(
                    (float)Math.Round(Parent.X, 4, MidpointRounding.AwayFromZero),
                    (float)Math.Round(Parent.Y, 4, MidpointRounding.AwayFromZero),
                    (float)Math.Round(Parent.Width + .0001F, 4, MidpointRounding.AwayFromZero),
                    (float)Math.Round(Parent.Height + .0001F, 4, MidpointRounding.AwayFromZero));

                // Token values are rounded to the same four decimals as the parent, so both sides
                // of the comparison use the same precision.
                float x = (float)Math.Round(X, 4, MidpointRounding.AwayFromZero);
                float y = (float)Math.Round(Y, 4, MidpointRounding.AwayFromZero);
                float w = (float)Math.Round(Width, 4, MidpointRounding.AwayFromZero);
                float h = (float)Math.Round(Height, 4, MidpointRounding.AwayFromZero);

                PointF upperLeft = new PointF(x, y);
                PointF lowerLeft = new PointF(x, (float)Math.Round(y + h, 4, MidpointRounding.AwayFromZero));
                PointF upperRight = new PointF((float)Math.Round(x + w, 4, MidpointRounding.AwayFromZero), y);
                PointF lowerRight = new PointF((float)Math.Round(x + w, 4, MidpointRounding.AwayFromZero), (float)Math.Round(y + h, 4, MidpointRounding.AwayFromZero));

                // all corners of the token bounds must lie inside the parent bounds
                if (!parentBounds.Contains(upperLeft) || !parentBounds.Contains(lowerLeft) || !parentBounds.Contains(upperRight) || !parentBounds.Contains(lowerRight))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only shifts the coordinates with no bounds check; callers can use InvalidPosition
        /// afterwards to test the result.
        /// </summary>
        internal void TranslatePosition(float x_trans, float y_trans)
        {
            X += x_trans;
            Y += y_trans;
        }

        /// <summary>
        /// Adds the deltas as given, so a negative delta can leave a negative size, which
        /// InvalidPosition then reports.
        /// </summary>
        internal void TranslateSize(float width_trans, float height_trans)
        {
            Width += width_trans;
            Height += height_trans;
        }

        /// <summary>
        /// Rows are returned in list order, each tagged with a layout, misc, position or size
        /// category; subclasses call this method and append their own rows.
        /// </summary>
        internal virtual List<PropertyInfo> GetProperties()
        {
            List<PropertyInfo> pl = new List<PropertyInfo>();            
            Token gToken = MyToken;
            PropertyInfo pi;

            if (MyToken is LabelToken)
            {
				// Text starting with Report.RESOURCE_CONSTANT is shown in its raw stored form for
				// editing, and a read-only row with the resolved display string is added before
				// it.
				if (((LabelToken)MyToken).Text.ToString().StartsWith(Report.RESOURCE_CONSTANT))
				{
				    pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Text, ((LabelToken)MyToken).Text.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
					PropertyInfo translatedPi = new PropertyInfo(_xm8State, 
                        OprType.OprText, 
                        RS.REPORTING_UI_TRANSLATED(PropertyToolTip.Text), 
                        Report.GetDisplayString(((LabelToken)MyToken).Text, _xm8State.Translator.Culture), 
                        RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);

					translatedPi.ReadOnly = true;
					pl.Add(translatedPi);
				}
				else
				{
					// Plain label text is shown as GetText returns it for the translator's
					// culture.
					pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Text, ((LabelToken)MyToken).GetText(_xm8State.Translator.Culture), RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
				}
            }
            else
            {
			    // Non-label tokens follow the same pattern with Description in place of the text.
			    pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Description, gToken.Description, RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
                if (gToken.Description.StartsWith(Report.RESOURCE_CONSTANT))
                {
                    var ptranslatedDesc = new PropertyInfo(_xm8State, OprType.OprText, RS.REPORTING_UI_TRANSLATED(PropertyToolTip.Description), Report.GetDisplayString(gToken.Description, _xm8State.CultureCode), RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
                    ptranslatedDesc.ReadOnly = true;
                    pl.Add(ptranslatedDesc); 
                }
            }
            // Added after any translated row, so the read-only translation appears above the
            // editable raw value.
            pl.Add(pi);

			// Shows the runtime class name of the token; it is read-only.
			pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Type, gToken.GetType().Name, RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
			pi.ReadOnly = true;
			pl.Add(pi);

            pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.RightDock, gToken.DockToRight.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
            pl.Add(pi);

			// A GroupID of 0 is shown as an empty cell rather than "0".
			string grpId = "";
			if (gToken.GroupID != 0)
			{
				grpId = gToken.GroupID.ToString();
			}
			pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.GroupID, grpId, RS.REP_UI_PROP_MISC, CellEditorType.TextEdit);
            pl.Add(pi);

			PropertyInfo translatedHelpPi;
            // These template-related rows appear only when FrmMain.CanModifyPermanentTemplates is
            // true.
            if (FrmMain.CanModifyPermanentTemplates)
            {
                // The row is shown positively as ShowOnUI, so the stored NotShowOnUI flag is
                // inverted here.
                pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.ShowOnUI, (!gToken.NotShowOnUI).ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                pl.Add(pi);
                pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.NotVisibleOnProd, gToken.NotVisibleOnDef.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
                pl.Add(pi);
				pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Name, gToken.Name, RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
				pl.Add(pi);
				pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.DataPath, gToken.DataPath, RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
				pl.Add(pi);
				pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.IsIterative, gToken.IsIterative.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
				pl.Add(pi);
				// As with the description, a resource-based help text gets a read-only translated
				// row before its editable raw row.
				if (gToken.YourHelp.StartsWith(Report.RESOURCE_CONSTANT))
				{
					translatedHelpPi = new PropertyInfo(_xm8State, 
				    	OprType.OprText, 
				    	RS.REPORTING_UI_TRANSLATED(PropertyToolTip.Help), 
				    	Report.GetDisplayString(gToken.YourHelp, _xm8State.CultureCode), 
				    	RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
					translatedHelpPi.ReadOnly = true;
					pl.Add(translatedHelpPi);
				}
				pi = new PropertyInfo(_xm8State, OprType.OprText, PropertyToolTip.Help, gToken.YourHelp, RS.REP_UI_PROP_LAYOUT, CellEditorType.TextEdit);
				pl.Add(pi);
			}

			// All position and size values go through FrmMain.GetMeasurementToDisplay before being
			// turned into text.
			pi = new PropertyInfo(_xm8State, OprType.OprDecimal, PropertyToolTip.Left, FrmMain.GetMeasurementToDisplay(_xm8State, gToken.Left).ToString(), RS.REP_UI_PROP_POSITION, CellEditorType.DecimalEdit);
            pl.Add(pi);
			pi = new PropertyInfo(_xm8State, OprType.OprDecimal, PropertyToolTip.Top, FrmMain.GetMeasurementToDisplay(_xm8State, gToken.Top).ToString(), RS.REP_UI_PROP_POSITION, CellEditorType.DecimalEdit);
            pl.Add(pi);
			// Right is not stored on the token; it is derived as Left plus Width and then
			// converted, so Left 2 and Width 3 give the converted value of 5.
			float right = FrmMain.GetMeasurementToDisplay(_xm8State, gToken.Left + gToken.Width);
			pi = new PropertyInfo(_xm8State, OprType.OprDecimal, PropertyToolTip.Right, right.ToString(), RS.REP_UI_PROP_POSITION, CellEditorType.DecimalEdit);
            pl.Add(pi);

            pi = new PropertyInfo(_xm8State, OprType.OprDecimal, PropertyToolTip.Height, FrmMain.GetMeasurementToDisplay(_xm8State, gToken.Height).ToString(), RS.REP_UI_PROP_SIZE, CellEditorType.DecimalEdit);
			// Height is locked for a LineToken whose FillSection is set; every other token keeps
			// it editable.
			pi.ReadOnly = (gToken is LineToken && ((LineToken)gToken).FillSection);
            pl.Add(pi);
            pi = new PropertyInfo(_xm8State, OprType.OprDecimal, PropertyToolTip.Width, FrmMain.GetMeasurementToDisplay(_xm8State, gToken.Width).ToString(), RS.REP_UI_PROP_SIZE, CellEditorType.DecimalEdit);
            pl.Add(pi);
            pi = new PropertyInfo(_xm8State, OprType.OprColor, PropertyToolTip.BackgroundColor, gToken.BackGroundColor.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ColorEdit);
            pl.Add(pi);

            return pl;
        }
    }

    /// <summary>
    /// Check-box token whose mark properties cast MyToken to CheckToken, so its token has to be a
    /// CheckToken for them to work.
    /// </summary>
    internal class GUICheck : GUIToken
    {
        #region Constructors

        internal GUICheck(IXm8State xm8State, float x, float y, float width, float height) :
            base(xm8State, x, y, width, height)
        { }

        internal GUICheck(IXm8State xm8State)
            : base(xm8State)
        { }

        #endregion Constructors

        #region Methods

        internal override void Draw(Graphics g)
        {
            if (MyToken != null)
            {
                // Unlike the base class, tokens flagged NotShowOnUI are also skipped here.
                if (MyToken.NotShowOnUI || MyToken.IsEvalToken)
                {
                    return; // tokens hidden on ui or eval tokens are not drawn in the designer
                }
            }

            // This check runs before base.Draw measures the group label, so on the very first draw
            // _groupTitleSize is still zero; base.Draw then repeats both the eval check and the
            // bounds check.
            if (InBoundries())
            {
                base.Draw(g);

                // midpoints used for the mark
                float halfy = (Height / 2) + Y;
                float halfx = (Width / 2) + X;

                // The pen is 2 units wide and is disposed once the mark has been drawn.
                using (Pen markPen = new Pen(CheckColor, 2))
                {
                    // The Checkmark mark type is drawn as a tick: from the left midpoint down to the
                    // bottom centre, then up to the top right corner. X draws both diagonals
                    // as a cross, as the printed report does. Any other mark type draws only the box.
                    if (MarkType == CheckType.Checkmark)
                    {
                        PointF start = new PointF(X, halfy);
                        PointF middle = new PointF(halfx, Y + Height);
                        PointF end = new PointF(X + Width, Y);
                        g.DrawLine(markPen, start, middle);
                        g.DrawLine(markPen, middle, end);
                    }
                    else if (MarkType == CheckType.X)
                    {
                        PointF start = new PointF(X, Y);
                        PointF end = new PointF(X + Width, Y + Height);
                        PointF start2 = new PointF(X + Width, Y);
                        PointF end2 = new PointF(X, Y + Height);
                        g.DrawLine(markPen, start, end);
                        g.DrawLine(markPen, start2, end2);
                    }
                }
            }
        }

        internal override GUIObject Copy()
        {
            // MarkType and CheckColor are assigned after SetProperties because their setters write
            // into the copy's MyToken, which needs to be a CheckToken by then.
            GUICheck guiToken = new GUICheck(_xm8State);
            SetProperties(guiToken);
            guiToken.MarkType = MarkType;
            guiToken.CheckColor = CheckColor;

            return guiToken;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Reads and writes go straight to the underlying CheckToken, so the GUI object keeps no
        /// copy of its own.
        /// </summary>
        internal Color CheckColor
        {
            get { return ((CheckToken)MyToken).CheckColor; }
            set { ((CheckToken)MyToken).CheckColor = value; }
        }

        internal CheckType MarkType
        {
            get { return ((CheckToken)MyToken).MarkType; }
            set { ((CheckToken)MyToken).MarkType = value; }
        }

        #endregion Properties

        /// <summary>
        /// Check-specific rows are appended after all of the base rows.
        /// </summary>
        internal override List<PropertyInfo> GetProperties()
        {
            List<PropertyInfo> pl = base.GetProperties();
            CheckToken cToken = (CheckToken)MyToken;
            PropertyInfo pi = new PropertyInfo(_xm8State, OprType.OprColor, PropertyToolTip.CheckColor, cToken.CheckColor.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ColorEdit);
            pl.Add(pi);
            // The editor type of this row depends on UserCreated: user-created tokens get
            // OprNoneMarkType, and all others get OprMarkType.
            pi = new PropertyInfo(_xm8State, cToken.UserCreated ? OprType.OprNoneMarkType : OprType.OprMarkType, PropertyToolTip.MarkType, cToken.MarkType.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
            pl.Add(pi);
            pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.ReverseValue, cToken.ReverseValue.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
            pl.Add(pi);

            // The TreatAsData row is offered only for user-created tokens.
            if (MyToken.UserCreated)
            {
                pi = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.TreatAsData, cToken.TreatAsData.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
                pl.Add(pi);
            }

            return pl;
        }
    }
}
