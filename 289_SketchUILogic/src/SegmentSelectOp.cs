/*
 * Lets the user include or exclude image segments from a roof outline and turns the chosen set
 * into a perimeter. Segments are drawn as translucent fills, and mouse moves build a tooltip from
 * the highlighted ids. A left-button release inside this operation's own annotation rectangle adds
 * or removes those ids from the roof segment set. It then recomputes the rotation line, which must
 * come first, and rebuilds the perimeter. Finish rebuilds the perimeter with rotation and commits
 * it to the roof wireframe and the annotation rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using RC = Sketch.Data.Res.RC;

namespace Sketch.UI.Logic
{
    [Serializable]
    public partial class SegmentSelectOp : EditOp
    {
        /// <summary>
        /// Fills every segment polygon, at alpha 150 when highlighted and 70 otherwise. Passing
        /// false for drawHighlightedSegments draws every segment as unhighlighted.
        /// </summary>
        public void DrawSegments(DisplayParams dp, bool drawHighlightedSegments)
        {
            if ( _segments == null || _segments.Count <= 0 )
            {
                return;
            }

            foreach ( ImageSegment seg in _segments.Values )
            {
                int id = seg.SegmentId;
                bool isHighlighted = drawHighlightedSegments && _highlightedIds.Contains(id);
                dp.engine.SetFillAlpha(isHighlighted ? 150 : 70);
                int fillColor;
                // With two or more segments highlighted, the highlighted ones show the pending
                // action: green for adding, red for removing. Otherwise the colour shows whether
                // the id is already in the roof set, so a single highlighted segment keeps its
                // membership colour.
                if ( isHighlighted && _highlightedIds.Count > 1 )
                {
                    fillColor = _isAdding ? SysCore.STDCOLOR_GREEN : SysCore.STDCOLOR_RED;
                }
                else
                {
                    fillColor = _aerialSketch.RoofSegmentIdsContainsId(id) ? SysCore.STDCOLOR_GREEN : SysCore.STDCOLOR_RED;
                }
                dp.engine.SetFillColor(fillColor);
                // The polygon is looked up by SegmentId, so each dictionary key must equal its
                // segment's SegmentId.
                dp.engine.Polygon(_segments[id].SegmentPoly, RenderFillType.FILLED);
            }
        }

        public void DrawPerimeter(DisplayParams dp)
        {
            if ( _perimeter == null )
            {
                return;
            }

            dp.engine.SetFillAlpha(255);
            dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
            dp.engine.SetLineStyle(RenderLineStyle.SOLID);
            dp.engine.SetLineWidth(4);
            foreach ( LineSeg lineSeg in _perimeter )
            {
                dp.engine.Line(lineSeg);
            }
        }

        #region Mouse Handling

        /// <summary>
        /// The tooltip is rebuilt only while something is highlighted, but the view is repainted
        /// and refocused on every move and the result is always success.
        /// </summary>
        public override EDIT_OP_RET MouseMove( UIInfo info, PT_USE_TYPE usePtAs )
        {
            if ( _highlightedIds.Count > 0 )
            {
                _wc.SendUINotification(UINotification.CLEAR_SCOPE_TOOL_TIP,
                    new List<object> { true, true });
                string toolTipText = string.Empty;
                if ( _highlightedIds.Count > 0 )
                {
                    if ( _highlightedIds.Count == 1 )
                    {
                        // The set holds exactly one id here; the loop just reads it.
                        foreach ( int id in _highlightedIds )
                        {
                            // An id already in the roof set offers to exclude it; any other id
                            // offers to include it.
                            toolTipText = RC.GetStr(_aerialSketch.RoofSegmentIdsContainsId(id) ? "TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE" : "TOOL_TIP_IMAGE_SEGMENTER_INCLUDE");
                        }
                    }
                    else
                    {
                        toolTipText = _isAdding ? RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD_ALL") : RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE_ALL");
                    }
                }
                else
                {
                    toolTipText = RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD");
                }
                _wc.SendUINotification(UINotification.ADD_SCOPE_TOOL_TIP_LINE,
                    new List<object> { toolTipText, true, false, 0, 0 });
            }
            _wc.SendUINotification(UINotification.PAINT);
            _wc.SendUINotification(UINotification.FOCUS);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Pressing does nothing; the selection is applied on release.
        /// </summary>
        public override EDIT_OP_RET LButtonDown( UIInfo info, PT_USE_TYPE usePtAs )
        {
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Returns true only when the object under the cursor is this operation's own _annoRect,
        /// and rc is then OPR_NOT_HANDLED. When it returns false, rc is OPR_ERROR for null info or
        /// an ANNO_RECT hit that is not an AnnoRectNew. It is OPR_SUCCESS for no hit, another
        /// object type or a different rectangle.
        /// </summary>
        private bool IsAnnoRectValid( UIInfo info, out EDIT_OP_RET rc, out PointD currentPoint )
        {
            currentPoint = PointD.Origin;
            if ( info == null )
            {
                rc = EDIT_OP_RET.OPR_ERROR;
                return false;
            }
            DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
            currentPoint = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);
            Base selectedObject = GetSelectedObject(dp, info);
            if ( selectedObject == null )
            {
                rc = EDIT_OP_RET.OPR_SUCCESS;
                return false;
            }
            if ( selectedObject.IsA(TypeID.ANNO_RECT) )
            {
                AnnoRectNew annoRect = selectedObject as AnnoRectNew;
                if ( annoRect == null )
                {
                    rc = EDIT_OP_RET.OPR_ERROR;
                    return false;
                }
                if ( annoRect != _annoRect )
                {
                    rc = EDIT_OP_RET.OPR_SUCCESS;
                    return false;
                }
            }
            else
            {
                rc = EDIT_OP_RET.OPR_SUCCESS;
                return false;
            }
            rc = EDIT_OP_RET.OPR_NOT_HANDLED;
            return true;
        }

        public override EDIT_OP_RET LButtonUp( UIInfo info, PT_USE_TYPE usePtAs )
        {
            // A release while the right or middle button is held, and the left is not, is ignored.
            if ( !info.IsLButtonDown() && (info.IsRButtonDown() || info.IsMButtonDown()) )
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            // A release outside the rectangle returns the helper's code unchanged, e.g. success
            // with no segment changes.
            if ( !IsAnnoRectValid(info, out EDIT_OP_RET invalidRc, out PointD _) )
            {
                return invalidRc;
            }

            if ( _isAdding )
            {
                foreach ( int segmentId in _highlightedIds )
                {
                    _aerialSketch.AddSegmentIdToRoofSegmentIds(segmentId);
                }
            }
            else
            {
                foreach ( int segmentId in _highlightedIds )
                {
                    _aerialSketch.RemoveSegmentIdFromRoofSegmentIds(segmentId);
                }
            }
            // SetRotateLine must run first, because UpdatePerimeter(false) turns the perimeter
            // back by the NewFlowRotateAngle it sets.
            SetRotateLine();
            UpdatePerimeter(false);
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY, null);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            // When the commit is ignored, only the tooltip is hidden; nothing is written to the
            // wireframe or rectangle.
            if ( IgnoreOnCommit )
            {
                _wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP, null);
                return;
            }
            UpdatePerimeter(true);
            foreach ( LineSeg roofWireLine in _perimeter )
            {
                // Each perimeter line is added to the wireframe with -1 as its second argument.
                _roofWireFrame.AddLine(roofWireLine, -1);
            }
            _annoRect.SetInitialPerimeterFromLineSegs(_perimeter);
            // Segmenter images are cleaned up only after the perimeter has been computed and
            // copied out.
            _aerialSketch.CleanUpSegmenterImages();
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY, null);
            _wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP, null);
        }

        /// <summary>
        /// Builds a roof segment image and finds segment boundaries in it. Rotation lines are
        /// derived from those boundaries using _rotateKink and filtered by the underlay's per-pixel
        /// scale. They are sorted longest first, and the first line's angle becomes
        /// NewFlowRotateAngle, which is 0 when no line survives.
        /// </summary>
        private void SetRotateLine()
        {
            _aerialSketch.SetRoofSegmentImage(3);
            int[][] segmentImage = _aerialSketch.GetRoofSegmentImage();
            int width = _aerialSketch.SourceWidth;
            int height = _aerialSketch.SourceHeight;
            List<Frame180Seg> boundariesInSegmentImage = BoundaryFinder.FindBoundariesInSegmentImage(segmentImage, out int _);
            LineSegs rotationLines = BoundaryFinder.GetRotationLines(boundariesInSegmentImage, _rotateKink);
            // Ids are reset only after the boundaries and rotation lines have been read from the
            // image.
            ImageSegmenter.ResetSegmentImageIds(segmentImage, width, height);
            LineSeg rotateLine = null;
            if ( _isRotateManual )
            {
                // In manual mode the line set by SetManualRotateLine is saved before _rotateLines
                // is replaced. _rotateLines must therefore be non-empty here.
                rotateLine = _rotateLines[ 0 ];
            }
            // A null result becomes an empty list so the later Sort and Count stay valid.
            _rotateLines = BoundaryFinder.ChooseRotationLinesFromLineSegs(_annoRect.UnderLayImageSkuPerPixelX, rotationLines) ?? new List<LineSeg>();
            if ( _isRotateManual )
            {
                _rotateLines.Clear();
                _rotateLines.Add(rotateLine);
            }
            _rotateLines.Sort(CompareLinesByLengthReverse);
            _aerialSketch.NewFlowRotateAngle = 0f;
            if ( _rotateLines.Count > 0 )
            {
                _selectedRotationLineIndex = 0;
                _aerialSketch.NewFlowRotateAngle = (float)_rotateLines[_selectedRotationLineIndex].GetVectorXY().Angle360;
            }
        }

        /// <summary>
        /// Orders lines longest first by squared length, which keeps the same order without square
        /// roots. Example: a line from (0,0) to (3,4) has 25 and one from (0,0) to (1,1) has 2, so
        /// this returns -1 and the longer line sorts first. Lengths that EQ judges equal tie.
        /// </summary>
        private static int CompareLinesByLengthReverse( LineSeg x, LineSeg y )
        {
            PointD xP0 = x.P0;
            PointD xP1 = x.P1;
            PointD yP0 = y.P0;
            PointD yP1 = y.P1;
            double xLenSquared = xP0.DistanceSquared2D(xP1);
            double yLenSquared = yP0.DistanceSquared2D(yP1);
            if ( SktMathExt.EQ(xLenSquared, yLenSquared) )
            {
                return 0;
            }
            return SktMathExt.GT(xLenSquared, yLenSquared) ? -1 : 1;
        }

        /// <summary>
        /// Keeps the drawn world line and converts both ends to image pixels. _rotateLines then
        /// holds a single image-space line, and the rotate angle updates at once.
        /// </summary>
        public void SetManualRotateLine( PointD startPt, PointD endPt )
        {
            _isRotateManual = true;
            _manualRotateLine = new LineSeg(startPt, endPt);
            GetImagePoint(startPt, out int startImageX, out int startImageY);
            GetImagePoint(endPt, out int endImageX, out int endImageY);
            PointD imagePoint = new PointD(startImageX, startImageY);
            PointD point2 = new PointD(endImageX, endImageY);
            LineSeg imageLine = new LineSeg(imagePoint, point2);
            _rotateLines = new List<LineSeg> { imageLine };
            _selectedRotationLineIndex = 0;
            _aerialSketch.NewFlowRotateAngle = (float)_rotateLines[_selectedRotationLineIndex].GetVectorXY().Angle360;
        }

        #endregion Mouse Handling

        /// <summary>
        /// Asks the perimeter finder for a perimeter and cleans the result. When rotate is false,
        /// each segment is turned by the negative of NewFlowRotateAngle about the annotation
        /// rectangle's centre; e.g. an angle of 30 turns the perimeter by -30 degrees. Scaled mode
        /// then rescales the lines.
        /// </summary>
        private void UpdatePerimeter( bool rotate )
        {
            _perimeterFinder.CalculatePerimeterWithSegmenter(
                3,
                true,
                rotate,
                _aerialSketch.PerimeterKink);
            List<LineSeg> lineSegs = _perimeterFinder.GetPerimeterAsLineSegs();
            _perimeter = _perimeterFinder.CleanupPerimeter(lineSegs);
            if ( !rotate )
            {
                PointD centerPoint = PointD.GetMidPoint(_annoRect.TopLeftPoint, _annoRect.BottomRightPoint);
                for ( int index = 0; index < _perimeter.Count; ++index )
                {
                    _perimeter[ index ] = _perimeter[ index ].RotateXY(Angle.Turn.InDegrees(-_aerialSketch.NewFlowRotateAngle), centerPoint);
                }
            }
            if ( _scaled )
            {
                _aerialSketch.ScaleLines(_perimeter);
            }

            // HasPerimeter is set from the fresh result, and PerimeterComplete is raised with a
            // null sender.
            _wc.HasPerimeter = _perimeter != null && _perimeter.Count > 0;
            PerimeterComplete?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Maps a world point to a pixel in the cropped, optionally scaled, segment image.
        /// </summary>
        private void GetImagePoint( PointD worldPoint, out int x, out int y )
        {
            PointD mdl_ptImgRectTL = _annoRect.TopLeftPoint;
            PointD m_ViewRotateCenterPt = _annoRect.CenterPointWorld;
            mdl_ptImgRectTL -= m_ViewRotateCenterPt;
            // The rectangle's top-left is rotated about its world centre by the underlay rotation.
            // This gives the image origin that WorldPtToImagePt needs.
            mdl_ptImgRectTL = mdl_ptImgRectTL.RotateXY(Angle.ToTurnDegrees(_annoRect.UnderLayImageRotation));
            mdl_ptImgRectTL += m_ViewRotateCenterPt;
            _annoRect.WorldPtToImagePt(worldPoint, out int imgRectX, out int imgRectY, mdl_ptImgRectTL, false);
            // Removes the crop offset. Example: image x 250 with crop left 50 gives 200, and a
            // scale of 0.5 then gives 100.
            imgRectX -= _aerialSketch.CropRect.Left;
            imgRectY -= _aerialSketch.CropRect.Top;
            if ( _scaled )
            {
                imgRectX = Sketch.Interface.Extras.SktMath.RoundDoubleToInt(imgRectX * _scale);
                imgRectY = Sketch.Interface.Extras.SktMath.RoundDoubleToInt(imgRectY * _scale);
            }
            x = imgRectX;
            y = imgRectY;
        }

        /// <summary>
        /// Hit-tests the non-snapping cursor position against annotation rectangles only, returning
        /// the first candidate or null.
        /// </summary>
        private Base GetSelectedObject( DisplayParams dp, UIInfo info )
        {
            if ( info == null )
            {
                return null;
            }

            UnProjectData unProjectData = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
            TypeIDs typesWanted = new TypeIDs(TypeID.ANNO_RECT);
            _wc.SelectPrim.Select(dp, ref unProjectData, typesWanted);
            return _wc.SelectPrim.GetFirstCandidate();
        }
    }
}
