using System.Collections.Generic;
using System.Text;
using System;
using Math = System.Math;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using GUID = System.String;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;

namespace Sketch.Busi{
    /// <summary>
    /// Label object for a sketch. Any member added here must also be copied in CopyFrom, because
    /// copies are built field by field there.
    /// </summary>
    [Serializable]
	public class Lbl:Base{
		#region Constants

        const string DEFAULT_FACE = "Tahoma";
		const int DEFAULT_ANNOTATION_PT_SIZE = 12;
        const int ROOF_WIRE_FRAME_LABEL_OFFSET = 1000;
        const double ANNOTATION_LINE_HEIGHT = 0.25;
		const double ANNOTATION_LINE_WIDTH = 0.15;
		const double NUM_SPACES_BETWEEN_COLUMNS = 5;
		#endregion
		// NOTE -- whenever add new members, must update copyFrom function !!!!!!!!!!!!!
        #region MemberVariables
        // these items are persisted 
		string	_text;                  //is a multiline text region, so each line is separated by a return character.
		int	_textColor;             //RGB
		string	_fontFace;              //font facename, e.g. Arial
		int	_fontPtSize;             //font point size, not height in pixels
		RenderFontStyle	_fontStyle;    //font style
        double  _fontAngle;             //rotation angle
        PointD  _textPosition;          //reference point
		/// <summary>
		/// When false, CanSelect rejects the label, and so AllowDisplay does too, until Position is
		/// assigned or a file sets this flag.
		/// </summary>
		bool	_positionInitialized;	//lablels can be stored with a place holder position and marked as uninitialized
        SK_TEXT_JUSTIFY _justify;           //left align, right align, or stradle.
        /// <summary>
        /// Holds LabelFlags bits. Constructed labels start with LF_DEFAULT, which is auto position
        /// only, so a new label is not visible until IsVisible is set.
        /// </summary>
        uint _flags; //AUTO_POSITION, hidden, not SKETCH_DYNAMIC_CONTENTS
        bool _multiline;                    //multi-line vs single. Single line is fixed width, like a parameter. Multi-line is n-number of lines.

      
        [Flags]
        private enum LabelFlags : int
        {
            LF_AUTO_POSITION = 1,
            LF_VISIBLE = 2,
            LF_DYNAMIC_CONTENTS = 4,
            LF_DEFAULT = LF_AUTO_POSITION
        }

        public enum LabelType : int
        {
            LT_UNKNOWN = 0,
            LT_DEFAULT = 1,
            LT_OBJECT = 2,
            LT_ROOM_AREA = 3
        }

        /// <summary>
        /// Setting this flag through IsRoofAnnotation also forces multiline on, and the draw path
        /// then uses the column table layout.
        /// </summary>
        bool _roofAnnotation;// these isnt redundant with label type since its used when dragging from the toolbox
        bool _valbenixItemsAnnotation;

        // these items are cached and don't need to be persisted or copied.
        LabelType _labelType = LabelType.LT_UNKNOWN; //what type of label is this?
        /// <summary>
        /// Stays at -1 until the first measurement. ShouldDisplayText treats -1 as "not measured
        /// yet" and skips the room size test.
        /// </summary>
        double  _textWidth;     //computed inside draw...
        double  _textHeight;    //computed inside draw...
        List<string> _bitmapNames;
        #endregion
        #region Construction_And_Related
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        protected static void AddToTypeIDs (TypeIDs typeIDs){
			typeIDs.Add ( TypeID.Lbl );
		}
		static TypeIDs InitTypeIDs (){
			TypeIDs typeIDs = new TypeIDs ();
			AddToTypeIDs ( typeIDs );
			return typeIDs;
		}
        public Lbl(ObjectsContainer container, SktID objID)
        : base(container, TypeID.Lbl, objID, _typeIDs)
        {
            Construct();
        }

        void Construct()
        {
            _textColor = SysCore.STDCOLOR_BLACK;
            _fontFace = DEFAULT_FACE;
            _fontPtSize = DEFAULT_ANNOTATION_PT_SIZE;
            _fontStyle = RenderFontStyle.REGULAR;
            _fontAngle = 0;
            _justify = SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
            _flags = (uint)LabelFlags.LF_DEFAULT;
            _textWidth = -1;
            _textHeight = -1;
            _multiline = false;
            _roofAnnotation = false;
            _valbenixItemsAnnotation = false;
            _textPosition = PointD.Origin;
            _positionInitialized = false;
            _text = "";
            _bitmapNames = new List<string>();
            _labelType = LabelType.LT_UNKNOWN;
        }
        #endregion
        #region Text Drawing
        /// <summary>
        /// Measures the label and computes the text it will show, including the sub-label text.
        /// This caches _textWidth and _textHeight, which selection, handles and bitmap placement
        /// read afterwards, so call it before any of those.
        /// </summary>
        void InitTextDisplay(DisplayParams dp, out string fmtText)
        {
            // the annotation labels need to have their bold setting applied before we calculate the bounding cube as it affects the size,
            // the other label types do not. So we record the current fontstyle and then if it's an annotation label we set the display bold.
            // Then when we get to the end of this method if it's an annotation label, we
            // restore the font style before attempting to draw with it.
            RenderFontStyle fontStyleCopy = _fontStyle;
            // Annotation tables are drawn with bold rows, so they are measured bold. The saved
            // style is restored at the end so the stored style does not change.
            if(_roofAnnotation || _valbenixItemsAnnotation)
            {
                _fontStyle = RenderFontStyle.BOLD;
            }
            SetFont(dp); //sets and caches ok...
            double width;
            // The line height comes from the unrotated font, so a rotated label keeps the same
            // height as an upright one.
            double height = GetSpacingHeightAndVector(dp, out PointD spacingVector, out width);
            fmtText = _text;
            if (_multiline)
            {
                GetFormattedSubLabelText(dp.view, out string formatted);
                fmtText += formatted;
                List<string> lineArray = new List<string>();
                _textWidth = 0.0;
                _textHeight = 0.0;
                SysCore.ParseMultiLineText(fmtText, lineArray);
                double totalHeight;
                foreach (string curLine in lineArray)
                {
                    // foreach line
                    dp.engine.GetTextSize(curLine, out double textWidth, out totalHeight);
                    if (textWidth > _textWidth)
                    {
                        _textWidth = textWidth;
                    }
                    // Height grows by one line height per line, not by the measured glyph height.
                    // This matches the spacing DrawMultiLineText uses.
                    _textHeight += height;
                }
                if (_roofAnnotation)
                {
                    // Adds room for the two separator lines a roof table draws. Each line is
                    // offset by ANNOTATION_LINE_HEIGHT, a quarter of a line height, so together
                    // they add half a line.
                    _textHeight += height * ANNOTATION_LINE_HEIGHT * 2.0;
                }
            }
            else
            {

                // single line
                if (Host.AreTranslationsNecessary())
                {
                    fmtText = Host.TranslateGroupNameToDisplay(fmtText);
                }
                GetFormattedSubLabelText(dp.view, out string formatted);
                bool subGroupName = false;

                // The view can ask for sub-group names. Without that display flag, a sub-group
                // label shows only its formatted number.
                if (Parent != null && Parent.IsA(TypeID.Group) && ((Group)Parent).IsSubGroup() && !dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_SUBGROUP_NAMES))
                {
                    //if the parent group is a subgroup, 'fmtText' is set to just the 'formatted' string
                    //because it contains the number. The default group name (located in the NoramlBldg.dict)
                    //is not added for sub groups unless the view asks for it.
                    subGroupName = true;
                }
                fmtText = subGroupName ? formatted : fmtText + formatted;
                dp.engine.GetTextSize(fmtText, out _textWidth, out _textHeight);
                // The text height is replaced by the "Ay" line height, so labels with and without
                // descenders measure the same height.
                _textHeight = height;
            }
            if (_roofAnnotation || _valbenixItemsAnnotation)
            {
                // The width of an annotation table is the sum of its column widths plus the column
                // gaps, not the width of the raw text. Restoring the font style has to come after
                // this measurement.
                AdjustAnnotationBoundingCubeWidth(dp, fmtText, width, out double textWidth, out List<double> colWidths);
                _textWidth = textWidth;
                _fontStyle = fontStyleCopy;
                SetFont(dp);
            }
        }
        //Used for justifying the text.
        // this is the postion of the top-left of the bounding cube!!!!!!
        // results is in display space, so if the text is rotated, the rectangle will rotate with it.
        PointD GetTextTopLeft()
        {
            // Bitmaps count toward the width used for justification, so centered or
            // right-justified text and its icons shift together.
            double totalWidth = GetTotalWidth();
            PointD topLeft = _textPosition;
            //justify relative width and height of text (as things currently stand)
            if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_CENTER)
            {
                topLeft = new PointD( topLeft.X - totalWidth / 2, topLeft.Y, topLeft.Z);
            }
            else if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_RIGHT)
            {
                topLeft = new PointD( topLeft.X - totalWidth, topLeft.Y, topLeft.Z);
            }
            //single line text is shifted up by half its height.
            if (!_multiline)
            {
                // This shift matches the half-height lift that PlanDisplay applies when drawing
                // single-line text.
                topLeft = new PointD( topLeft.X, topLeft.Y + _textHeight / 2, topLeft.Z);
            }
            //rotated text is shifted by a quarter of the average character width.
            string text = _text;
            // An empty text would divide by zero in the per-character offset below, so it is
            // excluded.
            if (!string.IsNullOrEmpty(text)
                && !SktMathExt.EQ0(_fontAngle))
            {
                // The offset is a quarter of the average character width. For example, a width of
                // 80 over 10 characters gives 8 / 4 = 2 units, turned opposite to the font angle.
                PointD offsetVector = new PointD(_textWidth / text.Length / 4, 0, 0);
                offsetVector = offsetVector.RotateXY(Angle.ToTurnDegrees(-_fontAngle));
				//Since we're trying to offset the label away from a wall, etc., we just RotateXY180.
                offsetVector = offsetVector.RotateXY180();
                topLeft += offsetVector;
            }
            return topLeft;
        }

        double GetBitmapHeight()
        {
            // Bitmap icons are square, three quarters of the text height. For example, a text
            // height of 16 gives 12.
            return _textHeight * 3.0 / 4.0;
        }

        double GetBitmapSpacing()
        {
            return  GetBitmapHeight() / 3;
        }

        void GetBitmapPosition(int index, out PointD pos)
        {
            // The gap between icons is two thirds of an icon height. For example, an icon of 12
            // gives a spacing of 4, doubled to 8.
            double spacing = 2.0 * GetBitmapSpacing();
            pos = GetTextTopLeft();
            // Icon i starts after the text plus one gap, then i times (icon + gap). With a width
            // of 100, icon 12 and gap 8: icon 0 is at x+108, icon 1 at x+128.
            double xPosLeft = pos.X + _textWidth + spacing +
                index * (GetBitmapHeight() + spacing);
            pos =  new PointD ( xPosLeft, pos.Y, pos.Z);
        }

        double GetTotalWidth()
        {
            double totalWidth = _textWidth;
            if (_bitmapNames.Count > 0)
            {
                // Each bitmap adds its height plus twice the spacing. For example, with icons of
                // 12 and spacing of 4, two bitmaps add 2 * (8 + 12) = 40.
                totalWidth += _bitmapNames.Count * (2 * GetBitmapSpacing() + GetBitmapHeight());
            }
            return totalWidth;
        }

        void SetFont(DisplayParams dp)
        {
            //set the font based on ptsize, style, and rotation angle
            dp.engine.SetFont(_fontFace, _fontPtSize, _fontStyle, _fontAngle);
        }

        // called by views
        void GetFormattedSubLabelText(View view, out string formatted)
        {
            formatted = "";
            //get the sub-label text for this main label.
            Base parent = Parent;
            // Sub-label text is only appended for the label the Labeled parent reports as its own
            // label. Other child labels get an empty string.
            if (parent != null && parent.IsA (TypeID.Labeled) )
            {
                // first check to see if this is the label assigned to this instead of one of its children
                Labeled lablbl = (Labeled)parent;
                if (lablbl.GetLabel() == this)
                {
                    lablbl.GetFormattedSubLabelText(view, out formatted);
                }
            }
        }

        void DrawBitmaps(DisplayParams dp)
        {
            double size = GetBitmapHeight();
            for (int i = 0; i < _bitmapNames.Count; i++)
            {
                PointD pos;
                GetBitmapPosition(i, out pos);
                dp.engine.Bitmap(_bitmapNames[i], pos, size, size);
            }
        }

        /// <summary>
        /// Gets the height of the "Ay" font and the "spacingVector" to be used when creating and positioning new rows
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="spacingVector"></param>
        /// <param name="singleSpaceWidth">The single space width</param>
        /// <returns>The height of the "Ay" font</returns>
        double GetSpacingHeightAndVector(DisplayParams dp, out PointD spacingVector, out double singleSpaceWidth)
        {
            // to calculate the heights correctly, need to set the non-rotated font and get the height there
            double oldFontAngle = _fontAngle;
            // The angle is zeroed temporarily and restored afterwards. Anything that reads the
            // engine font between these two calls sees an unrotated font.
            _fontAngle = 0.0;
            SetFont(dp);
            dp.engine.GetTextSize("Ay", out singleSpaceWidth, out double fontHeight);
            // Only the space width from this call is kept. The width measured for "Ay" is
            // overwritten.
            dp.engine.GetTextSize(" ", out singleSpaceWidth, out double height);//single spaceWidth
            // reset font to the correct angle again
            _fontAngle = oldFontAngle;
            SetFont(dp);

            // default is to position the next line directly under
            spacingVector = new PointD(1.0, 0.0, 0.0);
            // The unit x vector is turned to the text direction and then by -90 degrees, so each
            // new row steps perpendicular to the text, below the previous row.
            spacingVector = spacingVector.RotateXY(Angle.ToTurnDegrees(_fontAngle));
            spacingVector = spacingVector.RotateXYMinus90();
            spacingVector = spacingVector * fontHeight;
            return fontHeight;
        }

        void DrawMultiLineText(DisplayParams dp, string fmtText)
        {
            List<string> lineArray = new List<string>();
            PointD targetPoint = _textPosition;
            double height = GetSpacingHeightAndVector(dp, out PointD spacingVector, out _); //not using width
            _textWidth = 0.0;
            _textHeight = 0.0;

            SysCore.ParseMultiLineText(fmtText, lineArray);
            for (int i = 0; i < lineArray.Count; i++)
            {
                string curLine = lineArray[i];
                RenderFontStyle currFontStyle = _fontStyle;
                // A line holding a single space is drawn in the normal style, so that blank
                // separator line does not take on a bold or italic style.
                if (curLine.Equals(" "))
                {
                    _fontStyle = RenderFontStyle.REGULAR;
                    SetFont(dp);
                }
                dp.engine.Text(curLine, targetPoint, out double textWidth, out double textHeight, _justify);
                _fontStyle = currFontStyle;
                //set the font back so that it could be used when creating text labels
                SetFont(dp);
                // The position only advances between lines, so after the loop it sits on the last
                // line.
                if ((i + 1) < lineArray.Count)
                {
                    targetPoint += spacingVector;
                }
                if (textWidth > _textWidth)
                {
                    _textWidth = textWidth;
                }
                _textHeight += height;
            }
        }

        //special text annotation for the roofs, this assumes a fixed structure to the text annotation.
        //this may fail if the format of the underlying text annotation is changed.
        void DrawRoofAnnotationText(DisplayParams dp, string fmtText)
        {
            int expectedCols;
            List<SK_TEXT_JUSTIFY> colJustify;
            // Metric roof tables have three columns and imperial ones four. Columns after the
            // first are right-justified so their units line up.
            if (GetIsMetric()) // this little dance here is to have the centimeter units align like all the other annotion text columns
            {
                expectedCols = 3;
                colJustify = new List<SK_TEXT_JUSTIFY>() { SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT };
            }
            else
            {
                expectedCols = 4;
                colJustify = new List<SK_TEXT_JUSTIFY>() { SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT };
            }
            DrawAnnotationText(dp, fmtText, expectedCols, colJustify);
        }

        void DrawValbenixItemsAnnotationText(DisplayParams dp, string fmtText)
        {
            // Item tables always use five columns. Trailing ones are padded with empty strings
            // when a row has fewer fields.
            int expectedCols = 5;
            // text, count, measurement, perimeter, period
            List<SK_TEXT_JUSTIFY> colJustify = new List<SK_TEXT_JUSTIFY>() { SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT };
            DrawAnnotationText(dp, fmtText, expectedCols, colJustify);
        }

        /// <summary>
        /// Draws a "|"-separated table. Row 0 and the last row are bold, and a rule is drawn below
        /// row 0 and above the last row. With fewer than two lines nothing is drawn and the cached
        /// size stays zero.
        /// </summary>
        void DrawAnnotationText(DisplayParams dp, string fmtText, int expectedCols, List<SK_TEXT_JUSTIFY> colJustify)
        {
            List<string> lineArray = new List<string>();

            // use a boldface font to determine the line height, note that spacingVector is bold for drawing, too.
            double singleSpaceWidth;
            RenderFontStyle fontStyleCopy = _fontStyle;
			_fontStyle = RenderFontStyle.BOLD;
            // The line height is measured with the bold font, because bold rows are the tallest
            // and all rows use the same step.
            double height = GetSpacingHeightAndVector(dp, out PointD spacingVector, out singleSpaceWidth);
            _fontStyle = fontStyleCopy;

			_textWidth = 0.0;
			_textHeight = 0.0;
			SysCore.ParseMultiLineText(fmtText, lineArray);
			if (lineArray.Count < 2) { // we dont have enough lines to make a real roof annotation, so bail
				return;
			}

			// computes the space between entries in a single row
			AdjustAnnotationBoundingCubeWidth(dp, fmtText, singleSpaceWidth, out double textWidth, out List<double> colWidths);
			// Rows may have fewer fields than the expected number of columns. Padding with zero
			// width keeps the colWidths index valid for every column.
			while (colWidths.Count < expectedCols)
			{
				colWidths.Add(0.0);
			}

			// the "long line" filling up the space of the longest "www...|www..." entry
			PointD left = new PointD(textWidth, 0.0, 0.0);
			left = left.RotateXY(Angle.ToTurnDegrees(_fontAngle));

			PointD target = _textPosition;
			PointD endTarget = _textPosition + left; // for roof annotations this is justified right
			// The column gap here is 5 space widths. This has to equal NUM_SPACES_BETWEEN_COLUMNS
			// used when the total width is measured, or the right edge will not match the columns.
			double spacePerChar = 5 * singleSpaceWidth;
			PointD rowDeltaMovementDirection = spacingVector; // = spacingVector
			PointD dashedLineOffset = spacingVector * ANNOTATION_LINE_HEIGHT;
			double lWeight = _fontPtSize * ANNOTATION_LINE_WIDTH;

			for (int i = 0; i < lineArray.Count; i++)
			{
				string curLine = lineArray[i];

                // draw the line below the first row and above the last row
				if (i == 1 || i == lineArray.Count - 1)
				{
					PointD endTargetCopy = endTarget; // have to make a copy otherwise the draw-result will be directly stored in the endTarget
					PointD startTargetCopy = endTargetCopy - left; // start at the most left position of the end target
					LineSeg ls = new LineSeg(endTargetCopy, startTargetCopy);

					// The line width is saved and restored so the thicker rule does not carry over
					// into later drawing.
					double gCurrLineWeight = dp.engine.GetLineWidth();

 					dp.engine.SetLineWidth(lWeight);
					dp.engine.Line(ls);

 					dp.engine.SetLineWidth(gCurrLineWeight);
					target += dashedLineOffset;   			
				    endTarget += dashedLineOffset;
				}

				RenderFontStyle currFontBackup = _fontStyle;
				_fontStyle = (i == 0 || i == lineArray.Count - 1) ? RenderFontStyle.BOLD : RenderFontStyle.REGULAR; // bold row 1 and last row
				SetFont(dp);
				// Only the engine font becomes bold or normal here. The stored style is restored
				// right away.
				_fontStyle = currFontBackup;

				string[] substrs = curLine.Split("|".ToCharArray());
				List<string> cols = new List<string>();
				cols.AddRange(substrs);

                while (cols.Count < expectedCols)
                {
                    cols.Add(String.Empty);
                }

                // draw line by line, column by column, each takes one space
                // JUSTIFY CASES
                //    LEFT |ColSeparator| (after that the next char is the LEFT justified string.)
                // |ColSeparator| RIGHT |ColSeparator| RIGHT |ColSeparator|..... The RIGHT justified strings are shifted closer and closer to the center from the right margin.
                double singleSpaceXPos = 0.0; // no col before first col...
                // Left column positions accumulate from the left edge. For example, widths 40 and
                // 30 with a gap of 10 give positions 0, 50 and 90.
                List<double> colPositions = new List<double> { singleSpaceXPos }; // add sep width before all additional columns, not before col 0...
                for (int j = 1; j < expectedCols; j++)
                {
                    colPositions.Add(colPositions[j - 1] + colWidths[j - 1] + spacePerChar);
                }

                // draw the current line
                double outWidth = 0.0;
                double outHeight;
                PointD backupCol;
                for (int j = 0; j < expectedCols; j++)
                {
                    backupCol = new PointD(1.0, 0.0, 0.0);
                    backupCol = backupCol.RotateXY(Angle.ToTurnDegrees(_fontAngle));

                    PointD finalTarget;
                    if (colJustify[j] == SK_TEXT_JUSTIFY.SK_TEXT_LEFT)
                    {
                        backupCol *= colPositions[j];
                        finalTarget = target + backupCol;
                    }
                    else
                    {
                        double colOffset = 0.0; // no col after last col... (this is explained in the above match case "JUSTIFY CASES")
                        // A right-justified column ends at the right edge minus the widths and
                        // gaps of every column after it. For example, with widths 40, 30 and 20
                        // and a gap of 10, column 1 ends 30 before the edge and column 2 ends at
                        // the edge.
                        for (int k = j + 1; k < expectedCols; k++)
                        {
                            colOffset += colWidths[k] + spacePerChar;
                        }
                        backupCol *= colOffset;
                        finalTarget = endTarget - backupCol;
                    }
                    dp.engine.Text(cols[j], finalTarget, out outWidth, out outHeight, colJustify[j]);
                }

                if ((i + 1) < lineArray.Count)
                {
					endTarget += rowDeltaMovementDirection;
					target += rowDeltaMovementDirection;                   
                }
                // Only the width of the last column drawn in each row is compared here, so the
                // width cached here may be less than the full table width.
                if (outWidth > _textWidth)
                {
                    _textWidth = outWidth;
                }
                _textHeight += height;
            }
		}

		// computes the space between entries in a single row
		static void AdjustAnnotationBoundingCubeWidth(DisplayParams dp, string fmtText, double singleSpaceWidth, out double maxTotalWidth, out List<double> maxColWidths)
		{
			maxColWidths = new List<double>();
			List<string> lineArray = new List<string>();
			SysCore.ParseMultiLineText(fmtText, lineArray);

			// finding max (mindistance) for alignment between columns
			foreach (string curLine in lineArray)
			{
				string[] substrs = curLine.Split("|".ToCharArray());
				while (maxColWidths.Count < substrs.Length)
					maxColWidths.Add(0.0);

				for (int i = 0; i < substrs.Length; i++)
				{
					string partStr = substrs[i];
					dp.engine.GetTextSize(partStr, out double cw, out double ch);
					if (cw > maxColWidths[i])
						maxColWidths[i] = cw;
				}
			}

			// calculating width and space between columns
			double width = 0.0;
			foreach (double w in maxColWidths)
			{
				width += w;
			}
			double spacePerChar = NUM_SPACES_BETWEEN_COLUMNS * singleSpaceWidth; //5 non bold space;
			//only apply spaces between entries i there are enough
			spacePerChar = (maxColWidths.Count > 1) ? spacePerChar * (maxColWidths.Count - 1) : 0;
			width += spacePerChar;

			maxTotalWidth = width;
		}

		/// <summary>
		/// Room area labels are hidden when the ShowRoomAreas spec is off. Everything else also has
		/// to pass the display-mode CanSelect check.
		/// </summary>
		bool AllowDisplay(DisplayParams dp){
            bool invis = !IsVisible;
            bool objLabelNotOnState = (!dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_COMPONENTS) && IsObjectLabel()); //NOTE inverted logic since the default should be shown....
            bool labelsNotOff = (dp.view.IsDisplayFlagOn(DispFlags.DF_HIDE_LABELS) && !IsRoofAnnotation && !IsObjectLabel());
            bool labelsNotOffOrTranslated = IsRoofAnnotation && !dp.view.IsDisplayFlagOn(DispFlags.DF_TRANSLUCENT_WIREFRAME_ROOF);
            bool notOnValbenixItemsView = IsValbenixItemsAnnotation && !dp.view.IsExtDisplayFlagOn(ExtViewDispFlags.EDF_BIT_VALBENIX_ITEM_ANNOTATION);

            if (TypeOfLabel == LabelType.LT_ROOM_AREA && !IsOn(Spec.ShowRoomAreas))
            {
                return false;
            }
            if (invis || objLabelNotOnState || labelsNotOff || labelsNotOffOrTranslated || notOnValbenixItemsView)
            {
                return false;
            }
            return CanSelect(dp, true);
		}
        #endregion
        #region Select_Related
        public override bool CanSelect(DisplayParams dp){
            return CanSelect(dp, false);
        }

        bool IsTextAnnotation()
        {
            return Parent != null && Parent.IsA(TypeID.Level);
        }

        /// <summary>
        /// With lblDisplay true, labels with dynamic contents pass. The plain CanSelect overload
        /// passes false, so such labels can be drawn but not picked.
        /// </summary>
        public override bool CanSelect(DisplayParams dp,  bool lblDisplay)
        {
            if (!PositionInitialized || !IsVisible)
            {
                return false;
            }
            if (DynamicContents && !lblDisplay)
            {
                return false;
            }
            if (dp.view.IsExtDisplayFlagOn(ExtViewDispFlags.EDF_BIT_SHOW_WIREFRAME))
            {
                //skip labels in the wireframe view
                return false;
            }
            if (IsRoofAnnotation && GetSelectiveViewMode(null, null, dp, false) != SelectiveViewMode.SHOW)
            {
                return false;
            }
            if(IsTextAnnotation() && dp.view.IsDisplayFlagOn(DispFlags.DF_HIDE_LABELS))
            {
                //skip text labels
                return false;
            }
            Base parent = Parent;
            // Labels of items marked as under the stairs stay visible even when the view shows
            // labels as before edits.
            var doorsThatAreUnderTheStairs = IsObjectLabel() && Parent != null && Parent.IsA(TypeID.Sector) && ((Sector)Parent).UnderStairs;
            if (
                      (dp.view.Type == View.ViewType.Elevation && !parent.IsA(TypeID.Sector))       //the labels for elevations are objects NOT sectors at this time
                      || (( (dp.view.Type == View.ViewType.Plan ) && parent.IsA(TypeID.Sector) && ( parent.IsA(TypeID.LevelSlice) || ((Sector)parent).IsVertical ))
                          || (!dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_COMPONENTS) && IsObjectLabel())  //NOTE inverted logic since the default should be shown....
                          ||parent.IsA(TypeID.RefPoint) && ((RefPoint)parent).HasMILItem   
                          || (parent.IsA(TypeID.RefLine) && dp.view.Type == View.ViewType.Plan)
                          || (IsRoofAnnotation && !dp.view.IsDisplayFlagOn(DispFlags.DF_TRANSLUCENT_WIREFRAME_ROOF))
                          || (IsValbenixItemsAnnotation && !dp.view.IsExtDisplayFlagOn(ExtViewDispFlags.EDF_BIT_VALBENIX_ITEM_ANNOTATION))
                          ||(dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_LABELS_BEFORE_EDITS) && !doorsThatAreUnderTheStairs) || !parent.CanSelect(dp, lblDisplay))
                   )
            {
                //reject selection if the parent cant be selected.
                return false;
            }
            
            return IsVisible;
        }

        void AddDebugText(ref string fmtText) // NOTE if enabled must make sure an address cannot be too long
        {
            StringBuilder sb = new StringBuilder(fmtText);
            //don't want to get numbers mashed together
            sb.Append(" ");
            sb.Append(ID);
            //print the parent id as well if exists
            if (Parent != null)
            {
                sb.Append(":");
                sb.Append(Parent.ID);
                if (Parent.IsA(TypeID.Sector))
                {
                    sb.Append(":");
                    sb.Append(((Sector)Parent).ContainWallID);
                }
                else if (Parent.IsA(TypeID.Group))
                {
                    sb.Append(":GRP");
                    sb.Append(((Group)Parent).GrpID);
                }
            }
            fmtText = sb.ToString();
        }

        //Breaks apart a string into multiple lines at word boundaries
        public string LineLengthFilter(string input)
        {
            // Text of 55 characters or fewer is returned unchanged. Longer text is split only on
            // lines over 50 characters.
            if (input == null || input.Length <= 55)
            {
                return input;
            }
            //Find the insert points first, then insert them later,
            //because inserting ahead can affect the indices of text
            //later on.
            List<int> insertPoints = new List<int>();
            int start = -1;//-1 so that it starts at 0
            int end = input.IndexOf(Environment.NewLine);
            //To iterate through the text by line we break it into lines
            //by hand, and process a single line at a time.
            while (true)
            {
                //if there are no more newlines, the current line runs
                //to the end of the input.
                bool isLast = false;
                if (end < 0)
                {
                    isLast = true;
                    end = input.Length;
                }
                // Line lengths are measured from the character before each line, which is why
                // start begins at -1.
                int curLength = end - start;
                //the 50 is so that it doesnt try to wrap short lines
                if (curLength > 50)
                {
                    // A line is cut into roughly equal pieces. For example, a 120-character line
                    // gives 2 breaks at 40 and 80, each moved to the nearest space within 5
                    // characters.
                    int periods = curLength / 50;
                    int increment = curLength / (periods + 1);
                    for(int i = 0; i<periods; i++)
                    {
                        int wordMiddle = start + increment * (i + 1);
                        int wordAfter = FindClosestSpace(input, wordMiddle, 5, true, true);
                        insertPoints.Add(wordAfter);
                    }
                }
                //if it was the last line, then exit, as there is no substr seg
                //left for this function
                if (isLast)
                {
                    break;
                }
                //regardless of returned value, anything up to the end is
                //not used after this point, and is considered safe to parse.
                start = end + 1;
                end = input.IndexOf(Environment.NewLine, start);
            }
            //re-insert in the opposite order to avoid having to worry about inserts
            //messing with indexes.
            for (int i = insertPoints.Count-1; i >=0; i--)
            {
                input = input.Insert(insertPoints[i], Environment.NewLine);
            }
            return input;
        }

        //Finds the nearest space using a simple search strategy.
        //If no ideal splitting point is found, then returns pos.
        int FindClosestSpace(string input, int pos, int width, bool beforeCheck, bool afterCheck)
        {
            int start = pos;
            if (beforeCheck)
            {
                start -= width;
            }
            int end = pos;
            if (afterCheck)
            {
                end += width;
            }
            int insertPos = -1;
            int deltaMin = width + 1;
            int delta = 0;
            while (true)
            {
                int index1 = input.IndexOfAny(new char[] { ' ', '\t' }, start);
                if (index1 == -1 || index1 > end)
                {
                    break;
                }
                delta = Math.Abs(index1 - pos);
                if (delta < deltaMin)
                {
                    insertPos = index1;
                    deltaMin = delta;
                }
                start = index1 + 1;
            }
            if (insertPos >= 0)
            {
                return insertPos;
            }
            return pos;
        }

        /// <summary>
        /// The result is computed once and cached, so later changes to the parent's label
        /// assignment are not reflected. Parent must be non-null when the type is still unknown.
        /// </summary>
        LabelType DetermineLabelType()
        {
            if (_labelType == LabelType.LT_UNKNOWN ) //we always will be UNKNOWN until this is computed.
            {
                if (Parent.IsA(TypeID.Labeled))
                {
                    if (((Labeled)Parent).GetLabel() == this)
                    {
                        _labelType = LabelType.LT_OBJECT;
                    }
                    else
                    {
                        _labelType = LabelType.LT_DEFAULT;
                    }
                }
                else
                {
                    _labelType = LabelType.LT_DEFAULT;
                }
            }
            return _labelType;
        }
        #endregion
        #region Propertes_And_Methods
        // search through the child labels for the first label of type typeOfLabel
        public Lbl GetChildLabel(LabelType typeOfLabel)
        {
            foreach (Lbl l in ChildrenOfType<Lbl>())
            {
                if (l.TypeOfLabel == typeOfLabel)
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>
        /// With the bounding-box feature, text inside a room, or inside a label whose parent is a
        /// room, is hidden when the measured size is larger than the room interior. A child label
        /// defers to its parent label's decision.
        /// </summary>
        private bool ShouldDisplayText()
        {
            if (!Host.HasFeature(ClientFeature.SW2_RESPECT_LABEL_BOUNDING_BOXES))
            {
                return true;
            }

            Room room = Parent as Room;
            if (room == null && Parent != null)
            {
                room = Parent.Parent as Room;
                if (room != null)
                {
                    Lbl childLbl = Parent as Lbl;
                    if (childLbl != null)
                    {
                        return childLbl.ShouldDisplayText();
                    }
                }
            }

            if (room != null && !_textWidth.Equals(-1))
            {
                BoundingCube boundingCube = room.GetBoundsOfInteriorPolygon();
                double roomWidth = boundingCube.DeltaX;
                double roomHeight = boundingCube.DeltaY;

                if (_textWidth > roomWidth || _textHeight > roomHeight)
                {
                    return false;
                }
            }
            return true;
        }

        // Handles the case that LT_UNKNOWN is set by determining the label type when it is not set yet.
        public bool IsObjectLabel()
        {
            // if it was set see if it's the object type (otherwise we dont need to determine any type)
            if (_labelType == LabelType.LT_OBJECT)
            {
                return true;
            }
            // otherwise determine it, it may at this situation only be Default or Object
            return DetermineLabelType() == LabelType.LT_OBJECT;
        }

        public LabelType TypeOfLabel
        {
            get { return _labelType; }
            set { _labelType = value; }
        }

        /// <summary>
        /// Uses only the cached text width, so the result is only meaningful after the label has
        /// been measured or drawn.
        /// </summary>
        public void GetCenter(out PointD point)
        {
            double xPt = _textPosition.X;
            if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_LEFT)
            {
                xPt = _textPosition.X + _textWidth / 2;
            }
            else if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_RIGHT)
            {
                xPt = _textPosition.X - _textWidth / 2;
            }
            point = new PointD(xPt, _textPosition.Y, _textPosition.Z);
        }

        public void GetLeft(out PointD point)
        {
            double xPt = _textPosition.X;
            if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_CENTER)
            {
                xPt = _textPosition.X - _textWidth / 2;
            }
            else if (_justify == SK_TEXT_JUSTIFY.SK_TEXT_RIGHT)
            {
                xPt = _textPosition.X - _textWidth;
            }
            point = new PointD(xPt, _textPosition.Y, _textPosition.Z);
        }

        public bool IsPointIn(PointD point, DisplayParams dp)
        {
            return GetBoundingCube(dp).IsPtInsideXY(point);
        }

        public int PointInBitmap(PointD point, DisplayParams dp)
        {
            double size = GetBitmapHeight();
            InitTextDisplay(dp, out string _);
            for (int i = 0; i < _bitmapNames.Count; i++)
            {
                PointD pos;
                GetBitmapPosition(i, out pos);
                Rect bitmapRect = new Rect(pos.X, pos.Y, size, size);
                if (bitmapRect.PointIn(point))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool IsRectOverlap(Rect rect, DisplayParams dp)
        {
            return GetBoundingCube(dp).GetRectXY().Overlap(rect);
        }

        /// <summary>
        /// Increments outside ±360 degrees are ignored without any error. The result is wrapped
        /// back into range.
        /// </summary>
        public void RotateXY(Angle.Turn fontAnglein)
        {
            double fontAngle = fontAnglein.Degrees;
            if ( SktMathExt.LE(fontAngle, 360) && SktMathExt.GE(fontAngle, -360))
            {
                _fontAngle += fontAngle;
                _fontAngle = Angle.KeepInRange(_fontAngle, true);
            }
        }

        public void RotateXY(bool negRotation)
        {
            double amt;
            if ( negRotation )
            {
                amt = -DimDefs.StdAngleIncr;
            }
            else
            {
                amt = DimDefs.StdAngleIncr;
            }
            _fontAngle += amt;
            _fontAngle = Angle.KeepInRange(_fontAngle, true);
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        public string FontFace
        {
            get { return _fontFace; }
            set { _fontFace = value; }
        }

        public int FontPtSize
        {
            get { return _fontPtSize; }
            set { _fontPtSize = value; }
        }

        public RenderFontStyle FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; }
        }

        public bool IsMultiLine
        {
            get { return _multiline; }
            set { _multiline = value; }
        }

		public PointD Position // For room areas the parent position is the actual one
		{
			get { return _textPosition; }
			// Assigning a position always marks it as initialized, including Transform and the
			// room area placement.
			set { _textPosition = value; PositionInitialized = true; }
		}

		/// <summary>
		/// Room area labels take their initialized state from their parent label. When there is no
		/// parent label, this is false.
		/// </summary>
		bool PositionInitialized
		{
			get
			{
				if (TypeOfLabel == LabelType.LT_ROOM_AREA)
				{
					return (Parent as Lbl)?.PositionInitialized == true;
				}
				return _positionInitialized;
			}
			set
			{
				_positionInitialized = value;
			}
		}

		public bool IsAutoPosition
		{
            get { return SktMath.IsFlagOn(_flags, (uint)LabelFlags.LF_AUTO_POSITION); }
            set { SktMath.AssignFlag(ref _flags, (uint)LabelFlags.LF_AUTO_POSITION, value); }
        }

        public bool LblMove { get; set; }

		public void SetJustify(SK_TEXT_JUSTIFY justify)
		{
			_justify = justify;
		}

        public List<string> GetBitmapNames()
        {
            return _bitmapNames;
        }

        /// <summary>
        /// Replaces the list contents in place, so references to the list returned by
        /// GetBitmapNames stay in use.
        /// </summary>
        public void SetBitmapIDs(List<string> names)
        {
            string[] nameArray = new string[names.Count];
            names.CopyTo(nameArray, 0);
            _bitmapNames.Clear();
            _bitmapNames.AddRange(nameArray);
        }

        public bool IsVisible
        {
            get { return SktMath.IsFlagOn(_flags, (uint)LabelFlags.LF_VISIBLE); }
            set { SktMath.AssignFlag(ref _flags, (uint)LabelFlags.LF_VISIBLE, value); }
        }

        public bool IsRoofAnnotation // used for roof annotations
        {
            get { return _roofAnnotation; }
            set
            {
                _roofAnnotation = value;
                // Clearing the flag leaves _multiline as it was.
                if (_roofAnnotation) _multiline = _roofAnnotation; //always multiline if annotation is being set
            }
        }

        public bool IsValbenixItemsAnnotation // used for item annotations
        {
            get { return _valbenixItemsAnnotation; }
            set
            {
                _valbenixItemsAnnotation = value;
                if (_valbenixItemsAnnotation) _multiline = _valbenixItemsAnnotation; //always multiline if annotation is being set
            }
        }

        public bool DynamicContents
        {
            get { return SktMath.IsFlagOn(_flags, (uint)LabelFlags.LF_DYNAMIC_CONTENTS); }
            set { SktMath.AssignFlag(ref _flags, (uint)LabelFlags.LF_DYNAMIC_CONTENTS, value); }
        }

        protected override bool GetSelectiveViewFlags(
            out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            if (!IsRoofAnnotation)
            {
                hide = SelectiveViewFlags.NONE;
                outline = SelectiveViewFlags.NONE;
                return false;
            }

            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;
            return true;
        }

        protected override FilteredState DetermineFilteredState()
        {
            bool parentFiltered = false;
            if (Parent != null && Parent.IsA(TypeID.Dimensioned))
            {
                parentFiltered = Parent.FilterOut();
            }
            return parentFiltered ? FilteredState.FS_FILTERED : FilteredState.FS_NOT_FILTERED;
        }

        #endregion
        #region Drawing

        public override void PlanDisplay(DisplayParams dp){
			if (dp.view.IsExtDisplayFlagOn(ExtViewDispFlags.EDF_BIT_SHOW_WIREFRAME) ||
				(IsRoofAnnotation && GetSelectiveViewMode(null, null, dp, false) != SelectiveViewMode.SHOW) ||
                (IsValbenixItemsAnnotation && !dp.view.IsExtDisplayFlagOn(ExtViewDispFlags.EDF_BIT_VALBENIX_ITEM_ANNOTATION))){
				return;      
            }
			// Z order 8 puts labels above sector group items and topo display.
			dp.engine.SetZOrder ( 8 );	//above items in SectorGroup and in topoDisplay
            var doorsThatAreUnderTheStairs = IsObjectLabel() && Parent != null && Parent.IsA(TypeID.Sector) && ((Sector)Parent).UnderStairs;

			//see if we're not supposed to show door and window labels.
			if ( !SktMath.IsFlagOn( dp.dispFlags, ( uint)DispFlags.DF_DONT_DRAW_LABELS ) && (dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_LABELS_BEFORE_EDITS)==false || doorsThatAreUnderTheStairs)){
                if (AllowDisplay(dp)){
                    // The font size is overwritten for scaled text annotations and restored in
                    // finally. InitTextDisplay, called later from selection, needs the unscaled
                    // size.
                    int savedFontPtSize = _fontPtSize;
                    bool resizedForScaling = false;
                    try
                    {
                        //Labels within sections have a standard look - derived from the old structureworks..  There is a static standard for this.
                        if (IsObjectLabel() )
                        {
                            // Object labels get a fixed face, size and style on every draw, which
                            // overwrites the stored values.
                            _fontFace = DEFAULT_FACE;
                            _fontPtSize = dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, true);
                            _fontStyle = RenderFontStyle.BOLD | RenderFontStyle.ITALIC;
                        }
                        else if (TypeOfLabel == LabelType.LT_ROOM_AREA)
                        {
                            _fontFace = DEFAULT_FACE;
                            _fontPtSize = dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, true);
                        }
                        else if (Host.HasFeature(ClientFeature.SW2_RESPECT_LABEL_BOUNDING_BOXES)) 
                        {
                            // font scaling
                            if (IsRoofAnnotation)
                            {
                                _fontPtSize = dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, true);
                            }
                            if(IsTextAnnotation())
                            {
                                // Truncates to an integer, so small sizes at small scales can
                                // round down, and reach 0 when the scaled size is below 1.
                                _fontPtSize= (int)(_fontPtSize * dp.view.PrintToScaleAnnotationScale);
                                resizedForScaling = true;
                            }
                        }

                        RenderFillType okrp = RenderFillType.RFT_NONE;
                        bool filterOut = false;
                        if (IsObjectLabel() && Parent != null && Parent.IsA(TypeID.Dimensioned))
                        {
                            filterOut = FilterOut();
                        }
                        var drawingProps = filterOut ? DrawingProps.UNDERLAY : DrawingProps.LABEL;
                        StandardSetDrawProps(dp, drawingProps, out okrp);

                        string fmtText;
                        if (TypeOfLabel == LabelType.LT_ROOM_AREA)
                        {
                            // room area labels are placed below their parent label, using its justification and rotation.
                            Lbl parentLabel = Parent as Lbl;
                            if (parentLabel != null)
                            {
                                parentLabel.SetFont(dp);
                                dp.engine.GetTextSize(Text, out double areaTextWidth, out double areaTextHeight);

                                _justify = parentLabel._justify;
                                _fontAngle = parentLabel._fontAngle;

                                PrintOptionsData labelSettings = Host?.PrintOptions;
                                double distance = labelSettings != null ? areaTextHeight * labelSettings.LabelRoomAreaSpacing : areaTextHeight;
                                PointD roomAreaDelta = new PointD(distance, 0, 0);
                                // The parent's angle minus 90 degrees points below the parent
                                // text. For example, at angle 0 the area label sits one scaled
                                // text height straight below.
                                roomAreaDelta = roomAreaDelta.RotateXY(Angle.ToTurnDegrees(_fontAngle - 90));
                                PointD result = parentLabel.Position + roomAreaDelta;

                                // Goes through the Position setter, so the area label counts as
                                // initialized after being placed.
                                Position = result;
                            }
                        }

                        InitTextDisplay(dp, out fmtText);

                        if (!SktMath.IsFlagOn(dp.dispFlags, (uint)DispFlags.DF_DRAW_IN_GROUP) &&
                                 !dp.view.IsObjSelected(ID) && !filterOut)
                        {
                            // Colors whose top byte is below 0xFF, such as an RGB value with no
                            // alpha, are drawn black.
                            dp.engine.SetPenColor((uint)_textColor < 0xFF000000u ? SysCore.STDCOLOR_BLACK : _textColor);
                        }
                        if (LblMove)
                        {
                            // The move highlight only lasts while the parent is selected. A label
                            // with no parent keeps the green pen.
                            if (Parent != null && !dp.view.IsObjSelected(Parent.ID))
                            {
                                LblMove = false;
                            }
                            else
                            {
                                dp.engine.SetPenColor(SysCore.STDCOLOR_GREEN);
                            }
                        }
                        if (_roofAnnotation)
                        {
                            DrawRoofAnnotationText(dp, fmtText);
                        }
                        else if (_valbenixItemsAnnotation)
                        {
                            DrawValbenixItemsAnnotationText(dp, fmtText);
                        }
                        else if (_multiline)
                        {
                            DrawMultiLineText(dp, fmtText);
                        }
                        else
                        {
                            // text needs to be moved up half the height to center it
                            PointD targetPoint = new PointD(_textPosition.X, _textPosition.Y + _textHeight / 2, _textPosition.Z);

                            // This is a special case because in the wire frame "page", the
                            // labels are too far off to be visible when they should be in
                            // the tiny roof segment.
                            Base lblParent = Parent;
                            if (lblParent != null && lblParent.IsA(TypeID.RoofWireFrameGroup))
                            {
                                // Labels in the roof wire-frame group are raised by a fixed offset
                                // so they show in the small roof segment.
                                targetPoint = new PointD(targetPoint.X, targetPoint.Y + ROOF_WIRE_FRAME_LABEL_OFFSET, targetPoint.Z);
                            }
                            
                            double outWidth;
                            double outHeight;
                            if (ShouldDisplayText())
                            {
                                dp.engine.Text(fmtText, targetPoint, out outWidth, out outHeight, _justify); //use SetPenColors in engine rather than the  dp.engine.SetColor ( ( uint)_textColor );
                            }
                            else
                            {
                                // When the text is hidden, it is still measured, so selection and
                                // handles keep a valid size.
                                dp.engine.GetTextSize(fmtText, out outWidth, out outHeight);
                            }
                            _textWidth = outWidth;
                            _textHeight = outHeight;
                        }
                        DrawBitmaps(dp);
                    }
				    finally
				    {
                        if (resizedForScaling)
                        {
                            // InitTextDisplay is called outside this method and needs the base point fontsize,
                            // so the resizing is reset here.
                            _fontPtSize = savedFontPtSize;
                        }
                    }
				}
			}
            base.PlanDisplay ( dp );		// display components or leaf...If its a label then Object::draw will figure it out...
        }

        public override void SkyNetDisplay( DisplayParams dp){
            if (HostSettings.Debug_ShowAerialRoofResults || (Parent != null && Parent.IsA(TypeID.RoofWireFrameGroup))){
                PlanDisplay(dp);
            }
        }
        #endregion
        #region Administration
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath){
			if ( base.CopyFrom (srcObj, fixup, pPath) == false ){
				return false;
			}
			if ( !srcObj.IsA ( TypeID.Lbl ) ){
				return false;
			}
			Lbl lbl = ( Lbl ) srcObj;
			// Cached sizes and the label type are copied as well. The bitmap names are appended
			// onto the existing list.
			_text = lbl._text;
			_textColor = lbl._textColor;
			_fontFace = lbl._fontFace;
			_fontPtSize = lbl._fontPtSize;
			_fontStyle = lbl._fontStyle;
            _fontAngle = lbl._fontAngle;
			_textPosition = lbl._textPosition;
			_positionInitialized = lbl._positionInitialized;
			_justify = lbl._justify;
			_flags = lbl._flags;
			_multiline = lbl._multiline;
            string[] bitmapNamesTempArray = new string[lbl._bitmapNames.Count];
            lbl._bitmapNames.CopyTo(bitmapNamesTempArray, 0);
            _bitmapNames.AddRange(bitmapNamesTempArray);
            _textWidth = lbl._textWidth;
            _textHeight = lbl._textHeight;
            _roofAnnotation = lbl._roofAnnotation;
            _valbenixItemsAnnotation = lbl._valbenixItemsAnnotation;
            _labelType = lbl._labelType;

            return true;
		}

        public override void Transform(Transform transform, Base pSource){
			//these are position sensitvie - special thing!	14SP4 upgrade
			if ( pSource != null ){
				// When a source is given, the transform applies to the source position, not to
				// this label's own position.
				Position = ( ( Lbl ) pSource )._textPosition;
			}
			Position = transform.Matrix.Transform (_textPosition);
        }

        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null){
            if (!CanSelect(dp))
            {
                return 0;
            }
            // Measurement has to run first, because the bounding test uses the cached text size.
            InitTextDisplay(dp, out string _);
            if (!IsPointIn(pt, dp))
            {
                return 0;
            }
            return 1;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect){
            if (!CanSelect(dp))
            {
                return 0;
            }
            InitTextDisplay(dp, out string _);
            if (!IsRectOverlap(rect, dp))
            {
                return 0;
            }
            return 1;
        }

        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos){
			// Add the actual edit handle
			GetEditHandlePt (dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out PointD pt );
			ehInfos.Add ( new EditHandleInfo ( this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt ) );

			return true;
        }

        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt){
            if (dp == null)
            {
                pt = PointD.Origin;
                return false;
            }
            // Handles stay at the raw position while events are recorded or played back, so
            // replayed drags hit the same point.
            bool isPlayingBack = Host.Workspace?.IsRecordingEvents() == true || Host.Workspace?.IsPlayingBack() == true;
            pt = _textPosition;
            if (IsObjectLabel() && IsVisible && IsAutoPosition && dp.view.IsDisplayFlagOn(DispFlags.DF_SHOW_COMPONENTS) && !isPlayingBack)
            {
                InitTextDisplay(dp, out string _);
                pt = GetTextTopLeft();
                //handles are draw centered on their origin, so shift up so the 
                // handle displays in the middle of the label - NOTE GetTextTopLeft includes rotations - STET
                pt = new PointD( pt.X, pt.Y - _textHeight / 2, pt.Z);
            }
            return true;
        }
        #endregion
        #region Load_Save

        public override bool Read(InStream stream){
			int version = Version;
			//make sure there is sufficient backward compatibility
			_justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
			_flags = (uint)LabelFlags.LF_AUTO_POSITION;
			_fontAngle = 0.0;
			if ( base.Read (stream) == false ){
				return false;
			}
            bool isCData = stream.ReadEditorText(ref _text, SketchTag.ATTR_SKT_FN_CDATACHILD);
            if (isCData)
            {
                if (_roofAnnotation || _valbenixItemsAnnotation)
                {
                    // Annotation text is saved with "$$" in place of line breaks. This reverses
                    // what Write does.
                    _text = _text.Replace("$$", "\n");
                }
            }

            if (!isCData)
            {
                _text = "";
                //try to load the text name first, using the ATTR_SKT_FN_NAME field
                //if that fails, then see of the old way if it can be loaded "ATTR_SKT_FN_DEFAULT_NAME"
                string strData = string.Empty;
                // The name field is tried first. The default name field is only read when the name
                // field is absent.
                if (!stream.ReadField(SketchTag.ATTR_SKT_FN_NAME, ref strData))
                {
                    stream.ReadField(SketchTag.ATTR_SKT_FN_DEFAULT_NAME, ref strData);
                    if (!string.IsNullOrEmpty(strData))
                    {
                        _text = strData;
                    }
                }
                else
                {
                    _text = strData;
                }
            }

            stream.ReadBool(SketchTag.ATTR_SKT_FN_ROOF_ANNOTATION, ref _roofAnnotation);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_VALBENIX_ITEM_ANNOTATION, ref _valbenixItemsAnnotation);
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref _textColor);
            string data = "";
            stream.ReadField(SketchTag.ATTR_SKT_FN_FONT_FACE, ref data);
            if (data.Length > 0)
            {
                _fontFace = data;
            }
            stream.ReadField(SketchTag.ATTR_SKT_FN_FONT_SIZE, ref _fontPtSize);
            int fontSTyleOut = (int)_fontStyle;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FONT_STYLE, ref fontSTyleOut);
            _fontStyle = (RenderFontStyle)fontSTyleOut;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ANGLE, ref _fontAngle);
            stream.ReadField(SketchTag.ATTR_SKT_FN_NAME_POSITION, ref _textPosition);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_POSITION_INITIALIZED, ref _positionInitialized);
            // Files from builds before 1600 do not track initialization, so their labels are
            // treated as placed.
            if ((int)BuildNumber < 1600)
            {
                // For older floor plans, all labels will be assumed to be initialized
                // (because the data structures didn't track that information).
                _positionInitialized = true;
            }
            int justifyValue = ( int ) _justify;
			stream.ReadField ( SketchTag.ATTR_SKT_FN_JUSTIFY, ref justifyValue );
			_justify = ( SK_TEXT_JUSTIFY)justifyValue;
			stream.ReadField ( SketchTag.ATTR_SKT_FN_FLAGS, ref _flags );
			stream.ReadBool ( SketchTag.ATTR_SKT_FN_MULTILINE, ref _multiline );
			//read the label type
			int labelType = ( int ) _labelType;
			stream.ReadField ( SketchTag.ATTR_SKT_FN_LABEL_TYPE, ref labelType );
			_labelType = ( LabelType)labelType;
			// Files up to version 105 have no visible flag, so it is turned on here to keep their
			// labels visible.
			if ( version <= 105 ){
				SktMath.SetFlag ( ref _flags, ( uint)LabelFlags.LF_VISIBLE );
			}
			return true;
        }

        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_FONT_STYLE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Sys.RenderFontStyle")]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_JUSTIFY", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Sys.SK_TEXT_JUSTIFY")]
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            // CDATA requires a non-null string
            string textCData = _text ?? "";
            // to clean out any cached specialized labels
            if (TypeOfLabel == LabelType.LT_ROOM_AREA || DynamicContents)
            {
                textCData = "";
            }
            if (_roofAnnotation || _valbenixItemsAnnotation)
            {
                // Line breaks in annotation text are saved as "$$". Read converts them back.
                textCData = textCData.Replace("\n", "$$");
            }
            stream.WriteEditorText(SketchTag.ATTR_SKT_FN_CDATACHILD, textCData, true);
            //Notice, we are not writing the ID, this is unnecesarry at this point.
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _textColor, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FONT_FACE, _fontFace, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FONT_SIZE, _fontPtSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FONT_STYLE, (int)_fontStyle, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ANGLE, _fontAngle, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_NAME_POSITION, _textPosition, true);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_POSITION_INITIALIZED, _positionInitialized, false);

            int justifyvalue = (int)_justify;
            stream.WriteField(SketchTag.ATTR_SKT_FN_JUSTIFY, justifyvalue, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags, true);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_MULTILINE, _multiline, true);

            stream.WriteBool(SketchTag.ATTR_SKT_FN_ROOF_ANNOTATION, _roofAnnotation, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_VALBENIX_ITEM_ANNOTATION, _valbenixItemsAnnotation, false);

            //write the label type
            int labelType = (int)_labelType;
            stream.WriteField(SketchTag.ATTR_SKT_FN_LABEL_TYPE, labelType, false);
        }

        public override bool IncludeInFIFWrite(){
			// Parent must be non-null. Roof annotations on a level are left out of this write.
			return Parent.IsA( TypeID.Room ) || ( Parent.IsA( TypeID.Level, false ) && !IsRoofAnnotation );
		}
        #endregion
	}
}
