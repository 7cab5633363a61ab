/*
 * Lets the user add interior lines to a roof wire frame drawn over an aerial image, either by
 * picking suggested edge sets or by dragging lines by hand. Initialize must run before any mouse
 * event: it builds the line finder and snap grid from the workspace's aerial working rect and roof
 * wire frame. MouseMove snaps the cursor and asks the finder for candidate edge sets at that
 * point, and Paint draws the current candidate coloured by line type. Releasing the left button
 * writes that candidate into the wire frame and rebuilds the finder and grid, so later suggestions
 * take the new lines into account. Tab and Shift+Tab cycle through the candidates.
 */
using Sketch.Busi;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.Interface;
using System.Collections.Generic;
using Sketch.Data.Res;

namespace Sketch.UI.Logic
{
    public class SkyNetInteriorFinderOp : EditOp
    {
        private AnnoRectNew _sketchImage;
        private ASV2InteriorLineFinder _lineFinder;
        private RoofWireFrame _rwf;
        /// <summary>
        /// Each inner list is one candidate set of edges that would be added together.
        /// _currentPreviewIndex selects the previewed set, and -1 means none.
        /// </summary>
        private List<List<ASV2Edge>> _possibleEdges;
        private List<ASV2Edge> _previewEdges;
        private int _currentPreviewIndex;
        private ASV2InteriorLineSnapGrid _snapGrid;
        private List<AerialSnapLine> _snapLines;
        /// <summary>
        /// Snapped point where the left button went down, or null when no press is active. It
        /// anchors manual drags and ortho snapping.
        /// </summary>
        private PointD? _mouseDownPt;
        private PointD _currentMousePt;
        /// <summary>
        /// Cursor position at the last Tab press when there was more than one candidate. While it
        /// is set, MouseMove keeps the chosen set instead of looking up candidates again.
        /// </summary>
        private PointD? _tabPt;
        private int _curTipIdx;
        private List<string> _toolTips;

        public SkyNetInteriorFinderOp(WorkspaceController wc)
            : base(SKT_OP_ID.OP_SKY_NET_INTERIOR_FINDER, wc)
        {
        }


        /// <summary>
        /// The order matters here: the finder is reset from the wire frame before the grid is reset
        /// from the finder, and then the finder is given the grid.
        /// </summary>
        public void Initialize(WorkspaceController wc)
        {
            _sketchImage = wc.GetAerialWorkingAnnoRect();
            _rwf = SkyNetPerimeterFinderOp.GetRoofWireFrame(wc); ;
            _lineFinder = new ASV2InteriorLineFinder(_sketchImage);
            _lineFinder.Reset(_rwf);
            _snapGrid = new ASV2InteriorLineSnapGrid(_sketchImage);
            _snapGrid.Reset(_lineFinder);
            _lineFinder.SnapGrid = _snapGrid;
            _currentPreviewIndex = -1;
        }

        #region EditOp members
        /// <summary>
        /// Draws the preview set 4 wide and solid. Ridge, FORCED, HIGH and NORMAL edges get their
        /// own colours, and any other type falls back to gray. Ortho snap guides are drawn dashed
        /// and only while the ortho constraint is on.
        /// </summary>
        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.dispFlags = 1;

            if(_previewEdges != null && _previewEdges.Count > 0)
            {
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                dp.engine.SetLineWidth(4);

                foreach(ASV2Edge edge in _previewEdges)
                {
                    int color = SysCore.STDCOLOR_GRAY;
                    switch(edge.LineType)
                    {
                        case RoofWireLineType.Ridge:
                            color = SysCore.STDCOLOR_SLATE_BLUE;
                            break;
                        case RoofWireLineType.FORCED:
                            color = SysCore.STDCOLOR_DARKBLUE;
                            break;
                        case RoofWireLineType.HIGH:
                            color = SysCore.STDCOLOR_RED;
                            break;
                        case RoofWireLineType.NORMAL:
                            color = SysCore.STDCOLOR_GREEN;
                            break;
                    }

                    dp.engine.SetPenColor(color);
                    dp.engine.Line(edge.LineSeg);
                }
            }

            if(IsOrthoConstrain() && _snapLines != null && _snapLines.Count > 0)
            {
                dp.engine.SetLineWidth(1);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
                foreach(AerialSnapLine snapLine in _snapLines)
                {
                    dp.engine.Line(snapLine.Seg);
                }
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if(info == null)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            PointD p = info.GetCursorPos(usePtAs);
            PointD snappedP;
            // Snapping also refills _snapLines, which Paint draws as guides.
            _snapGrid.SnapToGrid(dp, p, out snappedP, out _snapLines, IsOrthoConstrain());
            _mouseDownPt = snappedP;
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if(info == null)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }
            // The tip advances on every release, even when nothing is committed.
            this.AdvanceToolTipIndex();
            UpdateTipInfo();

            // A null preview means there is nothing to commit, so the release only clears the
            // press point.
            if(_previewEdges != null)
            {
                // The undo point is recorded before SetWireLines changes the wire frame.
                _wc.AddUndo();
                SetWireLines(_previewEdges);
                // The finder and grid are rebuilt so that they include the lines just added.
                // FixEdges then copies the line types the finder reports as fixed back onto the
                // frame's lines.
                _lineFinder.Reset(_rwf);
                _snapGrid.Reset(_lineFinder);
                FixEdges();

                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                PointD p = info.GetCursorPos(usePtAs);
                PointD snappedP = new PointD();
                // The ortho flag is forced on for this snap, whatever the current constraint is.
                _snapGrid.SnapToGrid(dp, p, out snappedP, out _snapLines, true);

                // The old list is kept so that GetCurrentPreviewIndex can keep the user's Tab
                // choice when the new candidates are the same.
                List<List<ASV2Edge>> previousPossibleEdges = _possibleEdges;
                _possibleEdges = _lineFinder.GetAllPossibleEdgesAtPoint(snappedP);
                if(_possibleEdges.Count == 0)
                {
                    _currentPreviewIndex = -1;
                    _previewEdges = null;
                }
                else
                {
                    _currentPreviewIndex = GetCurrentPreviewIndex(previousPossibleEdges);
                    _previewEdges = _possibleEdges[_currentPreviewIndex];
                }

                _wc.GetDoc().SetModified(true);
            }

            _mouseDownPt = null;
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if(info == null)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            PointD curP = info.GetCursorPos(usePtAs);
            _currentMousePt = curP;
            PointD snappedCurP;
            // There are three snapping modes: ortho relative to the press point while one exists,
            // ortho from the cursor alone, and free snapping.
            if(IsOrthoConstrain())
            {
                if(_mouseDownPt != null)
                {
                    _snapGrid.SnapToGrid(dp, _mouseDownPt.Value, curP, out snappedCurP, out _snapLines);
                }
                else
                {
                    _snapGrid.SnapToGrid(dp, curP, out snappedCurP, out _snapLines, true);
                }
            }
            else
            {
                _snapGrid.SnapToGrid(dp, curP, out snappedCurP, out _snapLines, false);
            }

            // While dragging, the candidates are replaced by a single one-edge set running from
            // the press point to the snapped cursor. The method returns early, so no automatic
            // lookup happens.
            if(info.IsLButtonDown() && _mouseDownPt != null)
            {
                PointD downP = _mouseDownPt.Value;
                LineSeg lineSeg = new LineSeg(downP, snappedCurP);

                // A drag shorter than MIN_LINE_LEN_INCH makes no edge and clears the guides, and
                // the previous preview stays as it was.
                if(lineSeg.GetLengthXY() > SysCore.MIN_LINE_LEN_INCH)
                {
                    RoofWireLineType lineType = _lineFinder.GetEdgeType(downP, snappedCurP);
                    ASV2Edge edge = new ASV2Edge(lineSeg, lineType);
                    if(_possibleEdges == null)
                    {
                        _possibleEdges = new List<List<ASV2Edge>>();
                    }
                    _possibleEdges.Clear();
                    _possibleEdges.Add(new List<ASV2Edge> { edge });
                    _previewEdges = _possibleEdges[0];
                    _currentPreviewIndex = 0;
                }
                else
                {
                    _snapLines = null;
                }
                _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            // The Tab lock is released once the cursor moves more than a quarter of the view's
            // PixelsPerInchX from where Tab was pressed.
            if(_tabPt != null && curP.Distance2D(_tabPt.Value) > dp.view.PixelsPerInchX/4.0)
            {
                _tabPt = null;
            }

            if(_tabPt == null)
            {
                List<List<ASV2Edge>> previousPossibleEdges = _possibleEdges;
                _possibleEdges = _lineFinder.GetAllPossibleEdgesAtPoint(snappedCurP);
                if(_possibleEdges.Count == 0)
                {
                    _currentPreviewIndex = -1;
                    _previewEdges = null;
                }
                else
                {
                    _currentPreviewIndex = GetCurrentPreviewIndex(previousPossibleEdges);
                    _previewEdges = _possibleEdges[_currentPreviewIndex];
                }
            }

            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Keeps the current index only when the new candidate list matches the old one set by set.
        /// Both lists must have the same count, and each pair of sets must have equal end points
        /// once sorted. Otherwise it returns 0. Only EndPoint is compared, so order within a set is
        /// ignored. For example, with two sets and index 1, a new lookup giving the same end points
        /// in another order keeps 1, but a set gaining an edge resets the index to 0.
        /// </summary>
        private int GetCurrentPreviewIndex(List<List<ASV2Edge>> previousPossibleEdges)
        {
            if(previousPossibleEdges == null || _currentPreviewIndex >= previousPossibleEdges.Count 
                || _currentPreviewIndex == -1 || previousPossibleEdges.Count != _possibleEdges.Count)
            {
                return 0;
            }

            for(int i = 0; i < previousPossibleEdges.Count; i++)
            {
                List<ASV2Edge> prevEdges = previousPossibleEdges[i];
                List<PointD> prevEndPoints = new List<PointD>();
                foreach(ASV2Edge edge in prevEdges)
                {
                    prevEndPoints.Add(edge.EndPoint);
                }
                List<ASV2Edge> possibleEdges = _possibleEdges[i];
                List<PointD> possibleEndPoints = new List<PointD>();
                foreach(ASV2Edge edge in possibleEdges)
                {
                    possibleEndPoints.Add(edge.EndPoint);
                }
                if(prevEndPoints.Count != possibleEndPoints.Count)
                {
                    return 0;
                }
                // Sorting both lists makes the element-by-element check below ignore edge order.
                prevEndPoints.Sort(new SortPointsByXY());
                possibleEndPoints.Sort(new SortPointsByXY());
                for(int j = 0; j < prevEndPoints.Count; j++)
                {
                    if(prevEndPoints[j] != possibleEndPoints[j])
                    {
                        return 0;
                    }
                }
            }
            return _currentPreviewIndex;
        }

        /// <summary>
        /// Adds each edge to the wire frame and collects the created lines, then passes the whole
        /// batch to CleanUpRoofWireLines. The passed edges are changed in place when their type is
        /// OTHER. A null list does nothing.
        /// </summary>
        public void SetWireLines(List<ASV2Edge> asv2Edges)
        {
            if(asv2Edges == null)
            {
                return;
            }

            RoofWireLines rwls = new RoofWireLines();
            foreach(ASV2Edge asv2Edge in asv2Edges)
            {
                if(asv2Edge.LineType == RoofWireLineType.OTHER)
                {
                    //we are setting the line type of this edge we need to set the line type... bad enum value.
                    asv2Edge.LineType = RoofWireLineType.None;
                }
                // Every edge is added with -1 as the second argument and its own line type.
                rwls.Add(_rwf.AddLine(asv2Edge.LineSeg, -1, asv2Edge.LineType));
            }
            _rwf.CleanUpRoofWireLines(rwls);      
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Looks up each fixed edge by ID and overwrites the line type of the matching wire-frame
        /// line. IDs with no matching line are skipped.
        /// </summary>
        public void FixEdges()
        {
            List<IASV2Edge> fixedEdges = _lineFinder.GetFixedEdges();
            foreach(IASV2Edge fixedEdge in fixedEdges)
            {
                RoofWireLine rwl = _rwf.GetRoofWireLine(fixedEdge.ID);
                if(rwl != null)
                {
                    rwl.LineType = fixedEdge.LineType;
                }
            }
        }


        public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
        {
            _wc.SendUINotification(UINotification.SET_CURSOR, GetDefaultCursor());
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }


        /// <summary>
        /// Exit ends the operation. Tab moves forward through the candidates and Shift+Tab moves
        /// back, and then the key still goes to the base handler.
        /// </summary>
        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch(msg)
            {
                case MESSAGE_ID.MSG_ID_KC_EXIT_EDIT:
                    return UiCore.EDIT_OP_RET.OPR_DONE;

                case MESSAGE_ID.SKE_TAB:
                    {
                        IncrementEdgeSetIndex(false == this._wc.IsShiftMode);
                        _wc.SendUINotification(UINotification.INVALIDATE);
                    }
                    break;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Cycles the preview index with wraparound. For example, with 3 sets, moving forward from
        /// 2 gives 0, and moving back from 0 gives -1 + 3 = 2. It does nothing when there is no
        /// valid current index.
        /// </summary>
        private void IncrementEdgeSetIndex(bool increment)
        {
            if(_possibleEdges == null || _currentPreviewIndex == -1 || _currentPreviewIndex >= _possibleEdges.Count)
            {
                return;
            }
            int prevListSize = _possibleEdges.Count;
            if(increment)
            {
                ++_currentPreviewIndex;
                _currentPreviewIndex %= prevListSize;
            }
            else
            {
                --_currentPreviewIndex;
                if(_currentPreviewIndex < 0)
                {
                    _currentPreviewIndex += prevListSize;
                }
            }

            // With one candidate, Tab changes nothing, so no lock is set and moving the mouse
            // keeps refreshing the candidates.
            if(prevListSize > 1)
            {
                _tabPt = _currentMousePt;
            }
            else
            {
                _tabPt = null;
            }
            _previewEdges = _possibleEdges[_currentPreviewIndex];
        }

        #endregion

        #region ToolTips

        /// <summary>
        /// Built on first use from resource strings, in the order the tips cycle.
        /// </summary>
        private List<string> ToolTips
        {
            get
            {
                if(_toolTips == null)
                {
                    this._toolTips = new List<string>
                    {
                        RC.GetStr("TIP_INFO_INTERIOR_OP_ADD_LINE"),
                        RC.GetStr("TIP_INFO_INTERIOR_OP_TAB_IF_NEEDED"),
                        RC.GetStr("TIP_INFO_INTERIOR_OP_MANUAL_ADD"),
                        RC.GetStr("TIP_INFO_INTERIOR_OP_MOVE_LINE"),
                    };
                }
                return _toolTips;
            }
        }

        public override void AdvanceToolTipIndex()
        {
            // Wraps over the tip list. With 4 tips, index 3 becomes 0.
            _curTipIdx = ++_curTipIdx % this.ToolTips.Count;
        }

        #endregion
        /// <summary>
        /// Orders points by X and then by Y using the LT and GT comparisons, and returns 0 only
        /// when neither coordinate compares less or greater.
        /// </summary>
        class SortPointsByXY : Comparer<PointD>
        {
            public override int Compare(PointD p0, PointD p1)
            {
                //Sort by x then by y
                if(p0.X.LT(p1.X))
                {
                    return -1;
                }
                else if(p0.X.GT(p1.X))
                {
                    return 1;
                }
                else if(p0.Y.LT(p1.Y))
                {
                    return -1;
                }
                else if(p0.Y.GT(p1.Y))
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
