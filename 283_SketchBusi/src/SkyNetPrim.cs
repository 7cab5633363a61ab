/*
 * Lets the user draw and edit a roof wire frame on a working copy, then writes the result back to
 * the level. The constructor clones either the level's frame or a given RoofWireFrame2 into a
 * temporary document, and every later edit changes only that clone until CommitChanges copies it
 * over the original with the same IDs and updates attached gutters. Drawing runs BeginDrag,
 * DragTo, EndDrag on _curWireLine. Moving runs SetupMove, then MoveTo or the correspondence calls,
 * on _movePointID or _moveEdgeID. Both paths share the snap lists, built by SetupSnap or
 * SetupMoveSnap, and the snap indices that Display reads to draw guides.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Interface;
using System.Linq;

namespace Sketch.Busi
{

    /// <summary>
    /// Edit primitive for the sky-net / roof wire frame tool; all geometry work goes through
    /// _roofWireFrame, the working copy, while _level and _originalRWF are only read until
    /// CommitChanges.
    /// </summary>
    [Serializable]
	public class SkyNetPrim : EditPrimitive
    {
        #region Constants

        /// <summary>
        /// Minimum XY length a newly drawn line must reach by EndDrag; a 2-foot drag is shorter
        /// than 2.5 feet, so that line is deleted instead of kept.
        /// </summary>
        private const double MIN_DRAG = 2.5 * Length.FOOT;
        /// <summary>
        /// Snap tolerance is PixelsPerInchX times this factor, compared against projected screen
        /// distances; at 96 pixels per inch that is 6 units, whatever the zoom.
        /// </summary>
        private const double SNAP_RANGE_FACTOR = 1.0 / 16;
        // No wire area: RoofWireFrame reads an area ID of zero or less as any area.
        private const int DUMMY_AREA_ID = 0;

        #endregion

        #region Fields
        /// <summary>
        /// Chooses what ResolveMoveConnections does to one endpoint of a moved edge: Point_Value
        /// only relocates the vertex, Single_Line adds a new edge from the old vertex to the new
        /// one, Update_IDs reattaches lines to a vertex already at the target, Split_Line cuts a
        /// neighboring line at the target.
        /// </summary>
        private enum OperationCases
        {
            Point_Value = 0,
            Single_Line = 1,
            Update_IDs = 2,
            Split_Line = 3
        }
        /// <summary>
        /// Type of the line being drawn; SetupSnap uses it to decide whether edge and/or ridge snap
        /// lines are built, and None builds both.
        /// </summary>
        private RoofWireLineType _curWireLineType = RoofWireLineType.None;
        /// <summary>
        /// Index of the snap point whose guide lines Display draws, or -1; cleared whenever a snap
        /// to existing geometry wins, so guides show only for snaps to helper lines and points.
        /// </summary>
        private int _snapPointIdx = -1;
        /// <summary>
        /// Index into _snapLines of the line the last SnapToSnapLine hit, or -1; Display draws it
        /// unless it is an Ortho ray.
        /// </summary>
        private int _snapLineIdx = -1;
        /// <summary>
        /// Intersections between snap lines, each with the snap lines passing through it; rebuilt
        /// by SetupSnapPoints after the lines are final.
        /// </summary>
        private readonly List<SnapPoint> _snapPoints = new List<SnapPoint>();
        /// <summary>
        /// Every candidate snap line for the current operation; filled by the SetupSnap /
        /// SetupMoveSnap family and emptied by ClearSnap.
        /// </summary>
        private  List<AerialSnapLine> _snapLines = new List<AerialSnapLine>();
        /// <summary>
        /// Face-intersection lines for wire-mode editing; they are also in _snapLines, but this
        /// list is drawn on every Display regardless of the current snap.
        /// </summary>
        private  List<AerialSnapLine> _snapLinesDisplayRWF2Editing = new List<AerialSnapLine>();
        /// <summary>
        /// Level of the view given to the constructor; if the level is not found the constructor
        /// returns early, leaving this and _roofWireFrame null.
        /// </summary>
        private readonly Level _level;
        /// <summary>
        /// Line currently being drawn; BeginDrag creates it, DragTo moves its Pt1, EndDrag may
        /// delete it or drop the reference.
        /// </summary>
        private RoofWireLine _curWireLine;
        /// <summary>
        /// Working copy that every edit changes; it lives under the temporary level so the
        /// temporary document draws it.
        /// </summary>
        private RoofWireFrame _roofWireFrame;
        /// <summary>
        /// Vertex picked by SetupMove (or set via MoveIndexPt); when valid it takes priority over
        /// _moveEdgeID in MoveTo, CorrespondenceMoveTo and GetMeasurements.
        /// </summary>
        private SktID _movePointID;
        /// <summary>
        /// Edge picked by SetupMove or SetMoveEdgeID; SetupMove resets it to 0 whenever a vertex is
        /// picked.
        /// </summary>
        private SktID _moveEdgeID;
        /// <summary>
        /// Edges created by an extension that later non-copy MoveTo calls drag together; cleared at
        /// the end of a drag.
        /// </summary>
        private List<SktID> _moveEdgeIDs;
        /// <summary>
        /// Vertex IDs an extension built, translated together with the new face planes when
        /// _moveEdgeIDs are dragged.
        /// </summary>
        private List<SktID> _moveVerts;
        /// <summary>
        /// Wire area ID taken from the view on each drag or move call; CommitChanges builds wire
        /// areas from lines only when it is above zero.
        /// </summary>
        private int _curWireAreaID;
        /// <summary>
        /// RoofWireFrame2 being edited in wire mode, or null when the level's frame is edited;
        /// IsWireMode returns whether it is set.
        /// </summary>
        private RoofWireFrame2 _originalRWF;

        /// <summary>
        /// Gutters attached to edges affected by the current move; UpdateGutters repositions them
        /// on commit.
        /// </summary>
        private RefLines _moveGutters;
        /// <summary>
        /// Two values per entry of _moveGutters, in the same order: the parameters of the gutter's
        /// two control points along its attached line, projected to that line's face plane.
        /// </summary>
        private List<double> _moveGuttersTVals;

        /// <summary>
        /// Break line IDs recorded by SetUpGutterBreak and consumed by BreakGutters on the next
        /// SetUpGutterMove.
        /// </summary>
        private SktIDs _gutterAllBreakLineIds;
        private SktID _gutterOrigBreakLineId;
        private SktID _gutterNewBreakLineId;

        /// <summary>
        /// New gutter pieces keyed by ID; UpdateGutters moves them under the frame group on commit.
        /// </summary>
        private Dictionary<SktID, RefLine> _guttersBroken;
        /// <summary>
        /// Gutters that UpdateGutters deletes from the group on commit because they were split or
        /// reattached.
        /// </summary>
        private RefLines _guttersRemoved;

        #endregion

        #region Constructors

        /// <summary>
        /// Edits the level's own frame rather than a given RoofWireFrame2.
        /// </summary>
        public SkyNetPrim(Document doc, View view)
            : this(doc, view, null)
        {
        }

        /// <summary>
        /// Picks the RoofWireFrame2 to edit from original, then original's parent, then
        /// originalParent; if none of them is one, the level's frame is edited instead.
        /// </summary>
        public SkyNetPrim(Document doc, View view, Base original, Base originalParent = null)
            : base(SKT_EP_TYPE.SKY_NET, doc)
        {
            if (original == null)
            {
                _originalRWF = null;
            }
            else
            {
                _originalRWF = original as RoofWireFrame2;
                if (_originalRWF == null)
                {
                    _originalRWF = original.Parent as RoofWireFrame2;
                    if (_originalRWF == null)
                    {
                        _originalRWF = originalParent as RoofWireFrame2;
                    }
                }
            }


            // Without a level nothing else is set up, and later calls that use _roofWireFrame or
            // _level depend on this lookup having succeeded.
            var level = doc.GetByID<Level>(view.LevelID);
            if (level == null)
                return;
            _level = level;

            // The temporary level takes the real floor elevation, so the working copy is drawn and
            // measured at the same height as the original.
            var tempID = InitTempDoc();
            var tempLevel = _tempDoc.GetByID<Level>(tempID);
            if (tempLevel == null)
                return;
            tempLevel.FloorElev = _level.FloorElev;

            // CloneKeepIDs keeps the working copy's IDs equal to the original's, which
            // CommitChanges relies on when copying back; with no frame on the level, an empty
            // temporary frame is created.
            if (_originalRWF == null)
            {
                var origRoofWireFrame = _level.GetRoofWireFrame();
                if (origRoofWireFrame != null)
                    _roofWireFrame = origRoofWireFrame.CloneKeepIDs<RoofWireFrame>();
                else
                    _roofWireFrame = _level.Manager.CreateTempObject<RoofWireFrame>();
            }
            else
            {
                _roofWireFrame = _originalRWF.CloneKeepIDs<RoofWireFrame2>();
            }

            // Placing the clone under the temporary level is what makes the temporary document's
            // SkyNetDisplay draw it.
            _roofWireFrame.MoveUnder(tempLevel);
        }

        #endregion

        #region Properties

		/// <summary>
		/// True only when the drawn line exists and both its endpoints are still in the frame;
		/// FinishDrag cleanup or a deletion can remove them even while _curWireLine is set.
		/// </summary>
		public bool DoesCurrentWireLineExist
		{
			get
			{
				if (_curWireLine == null)
					return false;

				return _roofWireFrame.GetPoint(_curWireLine.Pt0Id) != null &&
					_roofWireFrame.GetPoint(_curWireLine.Pt1Id) != null;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Draws the working frame, the wire-mode face guides, the active snap guide, angle arcs
		/// around a moved vertex, ridge symmetry hints, ticks on the drawn line, then measurements;
		/// the snap point guide takes priority over a single snap line guide.
		/// </summary>
		public void Display(DisplayParams dp)
		{
			_tempDoc.SkyNetDisplay(dp);

            DisplayRWF2Editing(dp);

            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
            dp.engine.SetLineWidth(1);
            if (_snapPointIdx >= 0)
            {
                foreach (var snapLine in _snapPoints[_snapPointIdx].SnapLines)
                {
                    LineSeg line = dp.view.GetDisplayLine(snapLine.Seg);
                    dp.engine.Line(line);
                }
            }
            else if (_snapLineIdx >= 0 && _snapLines[_snapLineIdx].SnapLineType != SnapLineType.Ortho)
            {
                LineSeg line = dp.view.GetDisplayLine(_snapLines[_snapLineIdx].Seg);
                dp.engine.Line(line);
            }
            // With two or more lines at the moved vertex, each gets ortho ticks and the angle
            // between neighbors is shown.
            if (_movePointID.IsValid())
            {
                RoofWireLines connectingLines = _roofWireFrame.FindEdges(_movePointID);
                if (connectingLines.Count > 1)
                {

                    dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
                    dp.engine.SetLineWidth(2);
                    dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                    foreach (RoofWireLine line in connectingLines)
                    {
                        PointD pt0 = _roofWireFrame.GetPointXY(line.Pt0Id);
                        PointD pt1 = _roofWireFrame.GetPointXY(line.Pt1Id);
                        RoofWireFrame.DrawOrthoTicks(dp, pt0, pt1);
                    }

                    // Each arc runs from line i to the line at i.Next(cnt); an arc wider than 180
                    // degrees is removed and i is stepped back so the next entry is tried at the
                    // same index. With two lines at 0 and 90 degrees the arcs are 90 and 270, and
                    // only the 90 arc is kept.
                    var lineAngles = connectingLines.GetLineAngles(_movePointID, true);
                    int cnt = lineAngles.Count;
                    PointD center = _roofWireFrame.GetPointXY(_movePointID);
                    for (int i = 0; i < cnt; i++)
                    {
                        int j = i.Next(cnt);
                        Arc arc = new Arc(center, _roofWireFrame.GetPointXY(lineAngles[i].Line.GetOppPtID(_movePointID)),
                                _roofWireFrame.GetPointXY(lineAngles[j].Line.GetOppPtID(_movePointID)));
                        if (arc.SweepAngle > 180)
                        {
                            lineAngles.RemoveAt(i);
                            cnt--;
                            i--;
                            continue;
                        }
                        lineAngles[i].AngleArc = arc;
                        // Highlighted when the sweep is a multiple of the standard angle
                        // increment.
                        lineAngles[i].Highlight = IsOrthoSnapAngle(arc.SweepAngle, DimDefs.StdAngleIncr);
                    }

                    DisplayAnglarMeasurements(dp, lineAngles);
                }
            }
            // A moved ridge shows the hip angles at both of its ends.
            if (_moveEdgeID.IsValid())
            {
                var roofLine = _roofWireFrame.GetByID<RoofWireLine>(_moveEdgeID);
                if (roofLine != null && roofLine.LineType == RoofWireLineType.Ridge)
                {
                    DrawMovingRidge(dp, roofLine);
                }
            }
            // The line being drawn gets solid highlight ticks.
            if (DoesCurrentWireLineExist)
            {
                var pt0 = _roofWireFrame.GetPointXY(_curWireLine.Pt0Id);
                var pt1 = _roofWireFrame.GetPointXY(_curWireLine.Pt1Id);
                dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
                dp.engine.SetLineWidth(2);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                RoofWireFrame.DrawOrthoTicks(dp, pt0, pt1);

            }
            DisplayMeasurements(dp);
		}
        
        /// <summary>
        /// Draws every wire-mode face-intersection guide, dashed at width 2.
        /// </summary>
        private void DisplayRWF2Editing(DisplayParams dp)
        {
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
            dp.engine.SetLineWidth(2);
            foreach (var snapLine in _snapLinesDisplayRWF2Editing)
            {
                LineSeg line = dp.view.GetDisplayLine(snapLine.Seg);
                dp.engine.Line(line);
            }
        }

        /// <summary>
        /// Steps from 0 toward 360 by angleIncr and compares each step with EQ's tolerance; with
        /// 45, a 135 sweep matches and a 100 sweep does not. angleIncr must be positive or the loop
        /// never ends.
        /// </summary>
        private static bool IsOrthoSnapAngle(double angle, double angleIncr)
        {
            for (double startAngle = 0; startAngle < 360; startAngle += angleIncr)
            {
                if (SktMathExt.EQ(startAngle, angle))
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Draws each arc as an outline of radius 15 feet and its sweep, one decimal, at the
        /// midpoint of the same arc at 17.5 feet; highlighted arcs use the highlight color.
        /// </summary>
        private static void DisplayAnglarMeasurements(DisplayParams dp, List<RoofWireLines.LineAngle> lineAngles)
        {
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);
            dp.engine.SetLineWidth(1);
            dp.engine.SetFont(@"Arial", 12, RenderFontStyle.BOLD, 0);
            int count = lineAngles.Count;
            for (int i = 0; i < count; i++)
            {
                RoofWireLines.LineAngle la = lineAngles[i];
                Arc arc = la.AngleArc;
                if (la.Highlight)
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
                }
                else
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);
                }

                string s = string.Format(@"{0:F1}", arc.SweepAngle);
                double tx;
                double ty;
                if (i == 0)
                {
                    // The text size is measured only for the first label; if its height is over
                    // 7.5 feet the loop stops before drawing any arc or label.
                    dp.engine.GetTextSize(s, out tx, out ty);
                    if (ty > 7.5 * Length.FOOT)
                        break;
                }
                dp.engine.Arc(arc.Center, 15 * Length.FOOT, RenderFillType.RFT_OUTLINE, arc.StartAngle, arc.EndAngle);
                arc = arc.GetArcWithDiffRadius(17.5 * Length.FOOT);
                PointD center = arc.MidPoint;
                dp.engine.Text(s, center, out tx, out ty, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
            }
        }

        /// <summary>
        /// Runs the hip symmetry display for the ridge's Pt0 end and then its Pt1 end.
        /// </summary>
        private void DrawMovingRidge(DisplayParams dp, RoofWireLine line)
        {
            DrawMovingRidgeWithConnectedHips(dp, line, 0);
            DrawMovingRidgeWithConnectedHips(dp, line, 1);
        }

        /// <summary>
        /// At one ridge end, with at least two HipRidge lines there, builds the arcs between
        /// neighboring lines, finds the arc that starts at the ridge, and highlights it and the
        /// preceding arc when their sweeps are equal, which is when the ridge splits the hips
        /// evenly.
        /// </summary>
        private void DrawMovingRidgeWithConnectedHips(DisplayParams dp, RoofWireLine line, long linePointIndex)
        {
            var moveID = linePointIndex == 0 ? line.Pt0Id : line.Pt1Id;
            var connectingLines = _roofWireFrame.FindEdges(moveID);
            if (connectingLines.Count <= 1)
                return;

            var hips = new RoofWireLines(2);
            foreach (var rl in connectingLines)
            {
                if (rl.LineType == RoofWireLineType.HipRidge)
                    hips.Add(rl);
            }
            if (hips.Count < 2)
                return;

            var lineAngles = connectingLines.GetLineAngles(moveID, true);
            int targetID = -1;
            int cnt = lineAngles.Count;
            var center = _roofWireFrame.GetPointXY(moveID);
            for (int i = 0; i < cnt; i++)
            {
                int j = i.Next(cnt);
                var lineAngle = lineAngles[i];
                Arc arc = new Arc(center, _roofWireFrame.GetPointXY(lineAngle.Line.GetOppPtID(moveID)),
                        _roofWireFrame.GetPointXY(lineAngles[j].Line.GetOppPtID(moveID)));
                // Arcs over 180 degrees are removed from the list before the symmetry check.
                if (arc.SweepAngle > 180)
                {
                    lineAngles.RemoveAt(i);
                    cnt--;
                    continue;
                }
                lineAngle.AngleArc = arc;
                if (line == lineAngle.Line)
                    targetID = i;
            }
            // If the ridge's own arc was removed or not found, nothing is drawn.
            if (targetID < 0)
                return;

            // The arc before the ridge's arc is taken with Prev(cnt), the other side of the ridge.
            int prevHipIndex = targetID.Prev(cnt);
            var targetLineAngle = lineAngles[targetID];
            var prevLineAngle = lineAngles[prevHipIndex];
            if (targetLineAngle.AngleArc.SweepAngle.EQ(prevLineAngle.AngleArc.SweepAngle))
            {
                targetLineAngle.Highlight = true;
                prevLineAngle.Highlight = true;
            }
			DisplayAnglarMeasurements(dp, lineAngles);
        }
  
        /// <summary>
        /// Set by BeginDrag and cleared by EndDrag; DragTo moves the line's end only while it is
        /// true.
        /// </summary>
        public bool DragStarted { get; private set; }

		/// <summary>
		/// Rebuilds snap lines for drawing, snaps the start first to a snap point, else a snap
		/// line, then to existing vertices or lines, and creates the line from there to a point
		/// offset by (1,1,0) so both endpoints exist for DragTo to move. A start at (10,20) gets a
		/// temporary end at (11,21). The point argument itself is not written.
		/// </summary>
		public void BeginDrag(DisplayParams dp, ref PointD point, RoofWireLineType type)
		{
			_curWireAreaID = dp.view.WireAreaID;
			PointD snapPt = point;
            _curWireLineType = type;
            SetupSnap(dp, false);
            if (!MultiLineSnapToStdAngle(dp, ref snapPt))
    			SnapToSnapLine(dp, ref snapPt);
			// A snap to existing geometry overrides the helper snap, so the guide indices are
			// cleared and no guide is drawn.
			if (SnapPoint(dp, ref snapPt, null, true))
			{
				_snapPointIdx = -1;
				_snapLineIdx = -1;
			}

			PointD p2 = snapPt + new PointD(1, 1, 0);
			_curWireLine = _roofWireFrame.AddLine(new LineSeg(snapPt, p2), _curWireAreaID, type);
			GetMeasurements();
			DragStarted = true;
		}

        /// <summary>
        /// Moves Pt1 of the drawn line toward point, with snapping; P0 stays fixed. Returns true
        /// only when the end landed on existing geometry, either a line crossing along the drag
        /// direction or a nearby vertex or line.
        /// </summary>
        public bool DragTo(DisplayParams dp, ref PointD point)
		{
			bool snapped = false;
			_curWireAreaID = dp.view.WireAreaID;
			if ( DragStarted)
			{
                // The drawn line is excluded so its own end is never a snap target.
                var excludeIDs = new SktIDs { _curWireLine.ID };
                PointD dragPt = point;
                PointD startPt = _roofWireFrame.GetLineSeg(_curWireLine).P0;
                if (IsOrthoConstrain())
                {
                    // Keeps the angle-snapped position, because the snap-line step below may move
                    // dragPt again.
                    PointD snapStdAngle = PointD.Origin;
                    Boolean snapStdAngleWorked = SnapToStdAngle(dp, startPt, ref dragPt, DimDefs.StdAngleIncr);
                    if (snapStdAngleWorked)
                        snapStdAngle = dragPt;
                    LineSeg snapLineSeg = null;
                    if (!MultiLineSnapToStdAngle(dp, ref dragPt) && SnapToSnapLine(dp, ref dragPt))
                        snapLineSeg = _snapLines[_snapLineIdx].Seg;
                    if (snapStdAngleWorked && snapLineSeg != null)
                    {
                        // When both an angle snap and a snap line hit, the angle ray, extended
                        // 5000 feet both ways, is intersected with the extended snap line, and the
                        // crossing is taken if it is within a quarter inch of screen pixels of the
                        // drag point.
                        LineSeg stdAngleSeg = LineSeg.CreateExtended(startPt, snapStdAngle, 5000 * Length.FOOT, LineSeg.ExtendDirection.Both);
                        snapLineSeg = snapLineSeg.ExtendLarge();
                        uint info;
                        bool isEqual;
                        PointD intsPt;
                        // Nearly colinear lines (within 0.01) are skipped because their crossing
                        // is not a single useful point.
                        if (!stdAngleSeg.IsColinearPerpDistXY(snapLineSeg, 0.01) && stdAngleSeg.IntersectsXY(snapLineSeg, out info, out isEqual, out intsPt))
                        {
                            if (ViewPortDistance(dp, dragPt, intsPt) < dp.view.PixelsPerInchX / 4)
                                dragPt = intsPt;
                        }
                    }
                }
                else
                {
                    _snapPointIdx = -1;
                    _snapLineIdx = -1;
                }

                // The crossing along the drag direction is tried first; a nearby vertex or line
                // found by SnapPoint then overrides it.
                PointD intPt;
                if (SnapPointAlongVector(dp, startPt, dragPt, out intPt, excludeIDs))
                {
                    dragPt = intPt;
                    snapped = true;
                }
				if (SnapPoint(dp, ref dragPt, excludeIDs, false))
					snapped = true;
				if (snapped)
				{
					_snapPointIdx = -1;
					_snapLineIdx = -1;
				}
				_roofWireFrame.MovePoint(_curWireLine.Pt1Id, dragPt);
			}
			// Measurements are refreshed even when no drag is in progress.
			GetMeasurements();
			return snapped;
		}
  
        /// <summary>
        /// Runs the same snap chain as BeginDrag's start point, building snap lines only if none
        /// exist; its effect is on the snap indices Display reads, since point is not modified.
        /// </summary>
        public void SnapToLines(DisplayParams dp, ref PointD point, RoofWireLineType type)
        {
            PointD snapPt = point;
            _curWireLineType = type;
            if (_snapLines.Count == 0)
                SetupSnap(dp, false);
            if (!MultiLineSnapToStdAngle(dp, ref snapPt))
                SnapToSnapLine(dp, ref snapPt);
            SnapPoint(dp, ref snapPt, null, true);
        }
        
        /// <summary>
        /// Ends a drawn line: lines under MIN_DRAG in XY are deleted, otherwise point receives the
        /// final end position and the frame cleanup runs. If cleanup removed an endpoint, the
        /// current line and measurements are dropped. It returns false in every case.
        /// </summary>
        public bool EndDrag(DisplayParams dp, ref PointD point)
		{
            if (_curWireLine == null)
                return false;
			ClearSnap();
		    _curWireAreaID = dp.view.WireAreaID;
			if (_roofWireFrame.GetLineSeg(_curWireLine).GetLengthXY().LT(MIN_DRAG))
			{
				_roofWireFrame.DeleteByID(_curWireLine.ID);
			}
			else
			{
				point = _roofWireFrame.GetPointXY(_curWireLine.Pt1Id);
				FinishDrag(_roofWireFrame, _curWireLine, dp.view.WireAreaID);
                if (!DoesCurrentWireLineExist)
                {
                    _curWireLine = null;
                    _measurements.Clear();
                }
			}

			DragStarted = false;
			return false;
		}

        /// <summary>
        /// Looks up the frame's correspondence for the given sketch image.
        /// </summary>
        public RoofWireCorrespondence GetCorrespondence(long sketchImageID)
        {
            return _roofWireFrame.GetCorrespondenceByImageID(sketchImageID);
        }
	    /// <summary>
	    /// Moves the grabbed correspondence point (_movePointID) to clickPt and every other point
	    /// whose parent is a RoofWirePoint to the transform of that parent's XY, resetting stored
	    /// originals and per-face positions. Then the transform is stored on the correspondence and
	    /// the projection is recalculated. Returns false when transform is null or the
	    /// correspondence is missing.
	    /// </summary>
	    public bool TransformRoofWireCorrespondencePointFromRoofWirePoint(PointD clickPt, Mat4 transform, SktID correspondenceID, bool endDrag)
	    {
            if (transform == null)
                return false;
            var rwcpts = _roofWireFrame.GetCorrespondencePoints(correspondenceID);
	        foreach (var rwcpt in rwcpts)
	        {
	            if (rwcpt.ID == _movePointID)
	            {
	                rwcpt.PointXY = clickPt;
                    rwcpt.OriginalPointXY = clickPt;
                    rwcpt.PointXYFace.Clear();
                    continue;
                }
	            // Points without a RoofWirePoint parent keep their positions.
	            var rwp = rwcpt.Parent is RoofWirePoint ? (RoofWirePoint) rwcpt.Parent : null;
	            if (rwp == null)
	                continue;
	            PointD newPointXY = transform.Transform(rwp.PointXY);
	            rwcpt.PointXY = newPointXY;
                rwcpt.OriginalPointXY = newPointXY;
                rwcpt.PointXYFace.Clear();
	        }
            var corr = _roofWireFrame.GetCorrespondence(correspondenceID);
            if (corr == null)
                return false;
            corr.AffineImageTransform = transform;
	        // The projected transform is cleared so RecalculateRz can rebuild it from the new
	        // affine transform.
	        corr.ProjectedTransform = null;

            // A result above 0.15 resets the correspondence's Z axis and clears the frame cache.
            if (corr.RecalculateRz(_roofWireFrame).GT(0.15))
	        {
	            corr.ZAxis = PointD.Origin;
	            _roofWireFrame.ClearCache();
	        }

            // Points are projected only when the recalculation produced a projected transform.
            if (corr.ProjectedTransform != null)
                _roofWireFrame.ProjectCorrespondencePoints(corr, _movePointID, endDrag);
            return true;
	    }

        /// <summary>
        /// Returns null for an invalid ID rather than asking the frame.
        /// </summary>
        public RoofWireCorrespondencePoint GetRoofWireCorrespondencePoint(SktID corrPtID)
        {
            if (!corrPtID.IsValid())
                return null;
            return _roofWireFrame.GetCorrespondencePoint(corrPtID);
        }

        public void UpdateRoofWireCorrespondencePointLabels(RoofWireCorrespondence corr)
        {
            corr.UpdateCorrespondencePointLabels(_roofWireFrame);
        }

        public void UpdateRoofWireCorrespondencePointGrades(SktID correspondenceID)
        {
            RoofWireCorrespondence.UpdatePerimeterGrade(_roofWireFrame, correspondenceID);
        }

        public void UpdateRoofWireCorrespondencePointBehindStates(SktID correspondenceID)
        {
            RoofWireFrame.UpdatePointsBehindStates(_roofWireFrame, correspondenceID, true);
        }
        /// <summary>
        /// Prepares a correspondence drag and reports its anchor. For a Perimeter or Alignment
        /// point the point joins AffinePointIDs, at most three; a full list replaces its third
        /// entry unless the point is already first or second. With [A,B,C] and D moved, the list
        /// becomes [A,B,D] and C reverts to Perimeter. Returns false only when the picked point has
        /// no correspondence point.
        /// </summary>
        public bool SetupCorrespondenceMove(RoofWireCorrespondence corr, PointD clickPt, ref PointD startPt, ref PointD lastPt, out SktIDs selectedFaceIDs)
        {
            selectedFaceIDs = new SktIDs();
            if (_movePointID.IsValid())
            {
                var movePt = _roofWireFrame.GetCorrespondencePoint(_movePointID);
                if (movePt == null)
                    return false;
                if (movePt.CorrespondenceType == CorrespondenceType.Perimeter || movePt.CorrespondenceType == CorrespondenceType.Alignment)
                {
                    if (corr.AffinePointIDs.Count < 3)
                    {
                        corr.AffinePointIDs.AppendUnique(_movePointID);
                    }
                    else if (corr.AffinePointIDs[0] != _movePointID && (corr.AffinePointIDs[1] != _movePointID))
                    {
                        var rwcp = _roofWireFrame.GetCorrespondencePoint(corr.AffinePointIDs[2]);
                        if (rwcp != null)
                            rwcp.CorrespondenceType = CorrespondenceType.Perimeter;
                        corr.AffinePointIDs[2] = _movePointID;
                    }
                    // Affine points anchor the drag at their stored original position, not at the
                    // click.
                    startPt = movePt.OriginalPointXY;
                    lastPt = movePt.OriginalPointXY;
                }
                else
                {
                    // Other point types carry their selected faces to CorrespondenceMoveTo and
                    // anchor at the click.
                    selectedFaceIDs.CopyFrom(movePt.SelectedFaceIDs);

                    lastPt = clickPt;
                    startPt = clickPt;
                }
            }
            else 
            {
                lastPt = clickPt;
                startPt = clickPt;
            }
            return true;
        }

        /// <summary>
        /// Routes a correspondence drag: a picked point moves by the delta from startPt; a picked
        /// edge either changes the eave height of connected faces or, with slopeAdjust, their
        /// slope. The slope call takes point before startPt. Returns false when nothing is picked.
        /// </summary>
        public bool CorrespondenceMoveTo(PointD startPt, PointD point, bool endDrag, RoofWireCorrespondence corr, bool slopeAdjust, SktIDs selectedFaceIDs)
        {
            var result = false;
            if (_movePointID.IsValid())
                result = _roofWireFrame.MoveCorrespondencePointDelta(_movePointID, startPt, point, endDrag, corr, selectedFaceIDs);
            else if (_moveEdgeID.IsValid() && !slopeAdjust)
            {
                _roofWireFrame.MoveConnectedFacesEaveHeight(_moveEdgeID, startPt, point, endDrag, corr);
                result = true;
            }
            else if (_moveEdgeID.IsValid() && slopeAdjust)
            {
                 result = _roofWireFrame.MoveConnectedFacesSlopeSet(_moveEdgeID, point, startPt, endDrag, corr);
            }
            return result;
        }

        /// <summary>
        /// Returns the level's first AnnoRectNew child only when it has an underlay image, else
        /// null.
        /// </summary>
        public AnnoRectNew GetSketchImage()
        {
            var annoRect = _level.GetFirstChildOfType<AnnoRectNew>();
            if (annoRect != null && annoRect.HasUnderLayImage)
                return annoRect;
            return null;
        }

        /// <summary>
        /// Picks what to move at point, trying a vertex first and then an edge. A vertex gets full
        /// move snap lines built here. An edge only has its snap-ignore points set, since MoveTo
        /// rebuilds edge snap lines on each constrained call. Gutter tracking is then prepared for
        /// whichever was picked. Returns true if either was picked.
        /// </summary>
        public bool SetupMove(DisplayParams dp, PointD point)
        {
            _movePointID = 0;
            _moveEdgeID = 0;
            _curWireAreaID = dp.view.WireAreaID;
            if (_roofWireFrame != null)
            {
                _movePointID = _roofWireFrame.PointSelect(dp, point);
                if (_movePointID.IsValid())
                {
                    SetupSnap(dp, true);
                }
                else
                {
                    _moveEdgeID = _roofWireFrame.LineSelect(dp, point);
                    _roofWireFrame.SetLineSnapIgnorePoints(_moveEdgeID);
                }
                SetUpGutterMove();
            }
            GetMeasurements();
            return _movePointID.IsValid() || _moveEdgeID.IsValid();
        }
        
        /// <summary>
        /// Moves the picked vertex to point with no snapping or cleanup.
        /// </summary>
        public void MovePoints(ref PointD point)
        {
            _roofWireFrame.MovePoint(_movePointID, point);
        }

        /// <summary>
        /// Plain move: no copy, no broken line, with Hip as the unused default extension type.
        /// </summary>
        public bool MoveTo(DisplayParams dp, PointD point, bool endDrag)
	    {
            return MoveTo(dp, point, endDrag, false, false, RoofType.Hip);
		}
		/// <summary>
		/// Moves the picked vertex or edge toward point. A vertex is snapped with its own lines
		/// excluded and cleaned up on endDrag. An edge is constrained by snapping, then moved by
		/// one of several strategies picked by frame type and flags. Returns false when nothing is
		/// picked or the move is refused.
		/// </summary>
		public bool MoveTo(DisplayParams dp, PointD point, bool endDrag, bool isCopy, bool isLineBroken, RoofType roofType)
		{
		    if (_roofWireFrame == null)
                return false;
			_curWireAreaID = dp.view.WireAreaID;
			if (_movePointID.IsValid())
			{
				// A vertex with no lines cannot be moved by this path.
				var connectingLines = _roofWireFrame.FindEdges(_movePointID);
				if (connectingLines.Count == 0) return false;
			    // Every line at the vertex is excluded from snapping so the vertex does not snap
			    // onto its own lines.
			    var excludeIDs = new HashSet<SktID>();
                foreach (RoofWireLine line in connectingLines)
                {
                    excludeIDs.Add(line.ID);
                }


			    var dragPt = point;
                var rwl = connectingLines[0];
                // The far end of the first connected line is the anchor for angle snapping and for
                // the drag-direction snap.
                var oppPtID = _movePointID == rwl.Pt0Id ? rwl.Pt1Id : rwl.Pt0Id;
                var oppPt = _roofWireFrame.GetPointXY(oppPtID);
                if (IsOrthoConstrain())
                {
                    // Only a vertex with a single line gets standard-angle snapping from its far
                    // end.
                    if (connectingLines.Count == 1)
			            SnapToStdAngle(dp, oppPt, ref dragPt, DimDefs.StdAngleIncr);
                    // The | operator always evaluates MultiLineSnapToStdAngle, which may move
                    // dragPt to a snap point; SnapToSnapLine then runs when there is at most one
                    // line or no snap point was hit.
                    if (connectingLines.Count <= 1 | !MultiLineSnapToStdAngle(dp, ref dragPt))
					    SnapToSnapLine(dp, ref dragPt);
                }
                
                PointD intPt;
                if (SnapPointAlongVector(dp, oppPt, dragPt, out intPt, excludeIDs))
                {
                    dragPt = intPt;
                    _snapPointIdx = -1;
                    _snapLineIdx = -1;
                }
				if (SnapPoint(dp, ref dragPt, excludeIDs, false))
				{
					_snapPointIdx = -1;
					_snapLineIdx = -1;
				}
				// A refused MovePoint ends the call with false and no cleanup.
				if (!_roofWireFrame.MovePoint(_movePointID, dragPt))
					return false;
				if (endDrag)
					FinishDrag(_roofWireFrame, null, dp.view.WireAreaID);
				// The vertex branch returns here, before the measurement refresh at the end of the
				// method.
				return true;
			}
			else if (_moveEdgeID.IsValid())
			{
				PointD snapPt = point;
                if (IsOrthoConstrain())
                {
                    // Edge snap lines are rebuilt on every constrained call from the edge's
                    // current geometry; a snap line hit wins, otherwise a vertex the translated
                    // edge would pass through.
                    SetupMoveSnap();
                    if (!SnapToSnapLine(dp, ref snapPt))
                        SnapToVertex(dp, ref snapPt);
                }
                else
                {
                    _snapPointIdx = -1;
                    _snapLineIdx = -1;
                }
                // Frames that are not RoofWireFrame2 use the sky-net edge move; wire-mode frames
                // choose between extension, group drag, split move and face drag.
                if (!(_roofWireFrame is RoofWireFrame2))
                {

                    if (!MoveEdgeInSkyNet(_moveEdgeID, ref snapPt))
                        return false;
                }
                else
                {
                    // With isCopy the call builds extension geometry and fills _moveEdgeIDs and
                    // _moveVerts, which later non-copy calls then drag.
                    if (isCopy)
                    {
                        if (!MoveEdgeAndCreateExtension(_moveEdgeID, snapPt, roofType))
                            return false;
                    }
                    else
                    {
                        if (_moveEdgeIDs != null)
                        {
                            // Every extension edge is dragged with the shared vertices; the first
                            // failure ends the call with false.
                            if (_moveEdgeIDs.Any(idx => !DragFaceByEdge(idx, _moveVerts, snapPt)))
                                return false;
                        }
                        else if (isLineBroken)
                        {
                            if (!MoveEdge(_moveEdgeID, snapPt))
                                return false;
                        }
                        else
                        {
                            if (!DragFaceByEdge(_moveEdgeID, _moveVerts, snapPt))
                                return false;
                        }
                    }
                }
				// On endDrag the frame is cleaned up and the extension edges and picked edge stop
				// ignoring their snap points.
				if (endDrag)
				{
					FinishDrag(_roofWireFrame, null, dp.view.WireAreaID);
					if (_moveEdgeIDs != null)
					{
						foreach (var id in _moveEdgeIDs)
						{
							_roofWireFrame.RemoveSnapIgnoreIds(id);
						}
						_moveEdgeIDs = null;
					}
					_roofWireFrame.RemoveSnapIgnoreIds(_moveEdgeID);
				}
			}
			else
				return false;
			GetMeasurements();
			return true;
		}

		/// <summary>
		/// Returns the lines at the picked vertex, or the picked edge alone, from the committed
		/// frame (temp false) or the working copy; IDs match between them because the copy keeps
		/// IDs. Returns null when nothing is picked or found.
		/// </summary>
		public RoofWireLines GetSelectedLines(bool temp)
		{
			RoofWireFrame rwf = null;
			if (!temp)
			{
				var origRWF = _level.GetRoofWireFrame();
				if (origRWF != null)
					rwf = origRWF;
			}
			else
				rwf = _roofWireFrame;
			if (rwf != null)
			{
                if (_movePointID.IsValid())
					return rwf.FindEdges(_movePointID);
                if (_moveEdgeID.IsValid())
				{
					var line = rwf.GetByID<RoofWireLine>(_moveEdgeID);
					if (line != null)
					{
						var rwls = new RoofWireLines();
						rwls.Add(line);
						return rwls;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Looks up a line of the working copy by ID.
		/// </summary>
		public RoofWireLine GetRoofWireLine(SktID lineID)
		{
			return _roofWireFrame.GetRoofWireLine(lineID);
		}

		/// <summary>
		/// The working copy's vertex for _movePointID.
		/// </summary>
		public RoofWirePoint GetSelectedPoint()
		{
			return _roofWireFrame.GetPoint(_movePointID);
        }

        /// <summary>
        /// The RoofWireFrame2 being edited, else the level's frame, which can be null.
        /// </summary>
        private RoofWireFrame GetOrigRWF()
        {
            if (_originalRWF != null)
                return _originalRWF;
            return _level.GetRoofWireFrame();
        }
        
        /// <summary>
        /// Discards edits by recloning the working copy; without an original, it clones the level's
        /// first RoofWireFrame2 if there is one, otherwise it starts from an empty temporary frame.
        /// </summary>
        public void RestoreOrigRWF()
        {
            if (_originalRWF == null)
            {
                var origRWFs = new List<RoofWireFrame2>(_level.GetRoofWireFrame2s());
                if (origRWFs.Count > 0)
                    _roofWireFrame = origRWFs[0].CloneKeepIDs<RoofWireFrame2>();
                else
                    _roofWireFrame = _level.Manager.CreateTempObject<RoofWireFrame>();
            }
            else
                _roofWireFrame = _originalRWF.CloneKeepIDs<RoofWireFrame2>();
        }

        public bool IsWireMode()
        {
            return _originalRWF != null;
        }

        public void CreateFaces()
        {
            _roofWireFrame.CreateFaces();
        }
        
        /// <summary>
        /// Writes edits back in order: wire areas from lines when an area ID is set, unknown line
        /// types resolved, gutters updated while the working frame still holds the moved lines,
        /// then the frame copied over the original keeping IDs. With no original, a new frame with
        /// new IDs is placed under the level only if the copy has any lines.
        /// </summary>
        public void CommitChanges()
        {
            if (_curWireAreaID > 0)
                _roofWireFrame.CreateWireAreasFromLines(_curWireAreaID);
            _roofWireFrame.UpdateUnknownLineTypes();
            UpdateGutters();
            var rwf = GetOrigRWF();
            if (rwf != null)
            {
                rwf.CopyFromKeepIDs(_roofWireFrame);
                rwf.ClearCache();
            }
            else if (_roofWireFrame.GetLineSegs(null).Count > 0)
            {
                rwf = _roofWireFrame.CloneWithNewIDs<RoofWireFrame>(null);
                rwf.MoveUnder(_level);
            }
            // Wire-mode frames inside a group also recalculate the group's quantities and refresh
            // the UI, and every RoofWireFrame2 rebuilds the level's roof surfaces.
            if (rwf != null && rwf is RoofWireFrame2)
            {
                var rwfGroup = rwf.Parent as RoofWireFrameGroup;
                if (rwfGroup != null)
                {
                    var group = rwfGroup.GetGroup();
                    var elem = new GroupingElement();
                    group.InitializeGrpElem(elem);
                    Host.RecalculateAllQuantities(elem);
                    UIExchangeFromSketch();
                }
                RoofWireFrame2.UpdateRoofSurfaces(rwf.GetLevel(), true, true);
            }
        }

        /// <summary>
        /// Deletes the drawn line by ID; _curWireLine must be set.
        /// </summary>
        public void UndoLastLine()
        {
            _roofWireFrame.DeleteWireLine(_curWireLine.ID, false, true);
        }

        /// <summary>
        /// Coalesces the working copy's lines, then clears its cache.
        /// </summary>
        public void CoalesceAllLines()
        {
            _roofWireFrame.CoalesceLines();
            _roofWireFrame.ClearCache();
        }

        public void CleanDuplicatePoints()
        {
            _roofWireFrame.CleanupPoints();
        }

        /// <summary>
        /// Removes any later snap line of the same type that lies on an earlier one within 0.001; j
        /// is stepped back after a removal so the entry shifted into that slot is still checked.
        /// </summary>
        public void CoalesceSnapLines()
        {
            for (int i = 0; i < _snapLines.Count; i++)
            {
                AerialSnapLine currSnapLine = _snapLines[i];
                for (int j = i + 1; j < _snapLines.Count; j++)
                {
                    AerialSnapLine nextSnapLine = _snapLines[j];
                    if (currSnapLine.SnapLineType == nextSnapLine.SnapLineType && currSnapLine.Seg.IsSegOnSegXY(nextSnapLine.Seg, 0.001))
                    {
                        _snapLines.RemoveAt(j);
                        j--;   
                    }
                }
            }
        }

        /// <summary>
        /// Sets the edge to move without touching _movePointID and recomputes gutter tracking for
        /// it.
        /// </summary>
        public void SetMoveEdgeID(SktID newID)
        {
            _moveEdgeID = newID;
            SetUpGutterMove();
        }

        /// <summary>
        /// Gets or sets the picked vertex directly, with no snap or gutter setup.
        /// </summary>
        public SktID MoveIndexPt
		{
			get { return _movePointID; }
			set { _movePointID = value; }
		}

        /// <summary>
        /// Records how an edge was broken so that the next SetUpGutterMove splits or reattaches its
        /// gutters; the ID list is copied, and earlier break results are cleared.
        /// </summary>
        public void SetUpGutterBreak(SktID originalEdgeId, SktID breakEdgeId, SktIDs allBreakLineIds)
        {
            _gutterOrigBreakLineId = originalEdgeId;
            _gutterNewBreakLineId = breakEdgeId;
            _gutterAllBreakLineIds = new SktIDs(allBreakLineIds);
            _guttersBroken = null;
            _guttersRemoved = null;
        }

        /// <summary>
        /// Prepares gutter tracking for a move: pending breaks are applied first, then every gutter
        /// attached to an Edge line near the picked edge or vertex, and whose line has an existing
        /// first face, has its endpoint parameters recorded. Needs a wire-mode original whose
        /// parent is a RoofWireFrameGroup.
        /// </summary>
        private void SetUpGutterMove()
        {
            BreakGutters();

            _moveGutters = null;
            _moveGuttersTVals = null;

            bool hasEdgeId = _moveEdgeID.IsValid();
            bool hasPointId = _movePointID.IsValid();

            if (_originalRWF == null || (!hasEdgeId && !hasPointId))
                return;

            var rwfGroup = _originalRWF.Parent as RoofWireFrameGroup;
            if (rwfGroup == null)
                return;
            var gutters = new RefLines(rwfGroup.GetGutters(0));
            if (gutters.Count == 0)
                return;
            // Pieces from a break are tracked too, since they are not yet children of the group.
            if (_guttersBroken != null)
            {
                foreach (var gutterBroken in _guttersBroken.Values)
                {
                    gutters.Add(gutterBroken);
                }
            }
            var attachLines = new Dictionary<SktID, RoofWireLine>();
            // For an edge, the Edge lines of each adjacent face and Edge lines touching those
            // lines' vertices are gathered; for a vertex, the Edge lines at it.
            if (hasEdgeId)
            {
                var line = _roofWireFrame.GetRoofWireLine(_moveEdgeID);
                foreach (var faceId in line.FaceIDs)
                {
                    var wireArea = _roofWireFrame.GetFaceByFaceID(faceId);

                    foreach (var l in _roofWireFrame.GetLinesAndSetUpLineFaceIDs(wireArea))
                    {
                        if (l.LineType == RoofWireLineType.Edge && !attachLines.ContainsKey(l.ID))
                            attachLines.Add(l.ID, l);

                        AddLinesConnectedToPoint(l.Pt0Id, attachLines, RoofWireLineType.Edge);
                        AddLinesConnectedToPoint(l.Pt1Id, attachLines, RoofWireLineType.Edge);
                    }
                }
            }
            if (hasPointId)
                AddLinesConnectedToPoint(_movePointID, attachLines, RoofWireLineType.Edge);

            if (attachLines.Count == 0)
                return;

            _moveGutters = new RefLines(gutters.Count);
            foreach (var gutter in gutters)
            {
                RoofWireLine line;
                if (attachLines.TryGetValue(gutter.AttachedToObjId, out line) && line.FaceIDs.Count > 0 &&
                    _roofWireFrame.GetFaceByFaceID(line.FaceIDs[0]) != null)
                {
                    _moveGutters.Add(gutter);
                }
            }
            if (_moveGutters.Count == 0)
            {
                _moveGutters = null;
                return;
            }
            // A gutter running from 25 to 75 percent of its line records 0.25 and 0.75; a line
            // with zero XY length records 0 and 1.
            _moveGuttersTVals = new List<double>(_moveGutters.Count * 2);
            foreach (var gutter in _moveGutters)
            {
                var wireLine = _roofWireFrame.GetRoofWireLine(gutter.AttachedToObjId);
                var lineSeg = wireLine.GetLine();
                var faceId = wireLine.FaceIDs[0];
                var face = _roofWireFrame.GetFaceByFaceID(faceId);
                // The line is projected to its face plane before measuring, the same projection
                // UpdateGutters uses to place the gutter again.
                lineSeg = lineSeg.ProjectZToPlane(face.FacePlaneEq);
                double len = lineSeg.GetLengthSquaredXY();
                var controlPoints = gutter.GetControlPoints();
                var p0 = controlPoints.P0;
                var p1 = controlPoints.P1;
                double t0 = 0;
                double t1 = 1;
                if (len.GT0())
                {
                    t0 = lineSeg.SnapTXY(p0);
                    t1 = lineSeg.SnapTXY(p1);
                }
                _moveGuttersTVals.Add(t0);
                _moveGuttersTVals.Add(t1);
            }
        }

        /// <summary>
        /// Adds the lines at pointId, of lineType or of any type when lineType is None, skipping
        /// IDs already present.
        /// </summary>
        private void AddLinesConnectedToPoint(SktID pointId, Dictionary<SktID, RoofWireLine> connectedLines, RoofWireLineType lineType)
        {
            var lines = _roofWireFrame.FindEdges(pointId);
            foreach (var l in lines)
            {
                if (l.LineType != lineType && lineType != RoofWireLineType.None)
                    continue;
                if (!connectedLines.ContainsKey(l.ID))
                    connectedLines.Add(l.ID, l);
            }
        }

        /// <summary>
        /// Splits or reattaches gutters on the original break line according to the recorded break.
        /// Gutters of 2.5 inches or less are skipped. Each longer gutter is oriented like the first
        /// break line, then cut at the first break point lying more than 2.5 inches inside it.
        /// Uncut gutters are reattached to the best break line. Without break info all break fields
        /// are reset.
        /// </summary>
        private void BreakGutters()
        {
            _guttersBroken = null;
            _guttersRemoved = null;

            if (_gutterAllBreakLineIds == null || _gutterAllBreakLineIds.Count == 0 ||
                !_gutterOrigBreakLineId.IsValid())
            {
                _gutterAllBreakLineIds = null;
                _gutterOrigBreakLineId = 0;
                _gutterNewBreakLineId = 0;
                return;
            }

            var rwfGroup = _originalRWF.Parent as RoofWireFrameGroup;
            if (rwfGroup == null)
                return;
            var gutters = new RefLines(rwfGroup.GetGutters(_gutterOrigBreakLineId));
            if (!gutters.Any())
                return;

            PointDs breakPoints;
            SktIDs breakIds;
            GetGutterBreakPointsAndLineIds(out breakPoints, out breakIds);

            _guttersBroken = new Dictionary<SktID, RefLine>();
            _guttersRemoved = new RefLines();

            var names = new Namespace();
            var codes = new Namespace();
            _level.GetDimensionedNamesAndCodes(names, codes, null);
            PointD facadeVec = _roofWireFrame.GetRoofWireLine(_gutterAllBreakLineIds[0]).GetLine().GetVectorXY();

            var filledTs = new List<double>(2);
            for (int i = 0; i < gutters.Count; i ++ )
            {
                var gutter = gutters[i];
                var controlPoints = gutter.GetControlPoints();
                var p0 = controlPoints.P0;
                var p1 = controlPoints.P1;
                var lineSeg = new LineSeg(p0, p1);
                double len = lineSeg.GetLengthXY();
                if (len.LE(2.5 * Length.INCH))
                    continue;
                // A gutter pointing against the first break line is reversed so its t values
                // follow the same order as the break points and IDs.
                if (PointD.DotProductXY(lineSeg.GetVectorXY(), facadeVec).LT0())
                {
                    var temp = p0;
                    p0 = p1;
                    p1 = temp;
                    lineSeg = new LineSeg(p0, p1);
                }
                bool gutterWasBroken = false;
                filledTs.Clear();
                // 2.5 inches expressed in t; for a 100-inch gutter that is 0.025.
                double tValEpsilon = 2.5 * Length.INCH / len;
                for (int j = 0; j < breakPoints.Count; j++)
                {
                    var breakPoint = breakPoints[j];
                    double t = lineSeg.SnapTXY(breakPoint);
                    filledTs.Add(t);
                    if (t.GT0(tValEpsilon) && t.LT1(tValEpsilon))
                    {
                        var newP1 = lineSeg.GetPointByT(t);
                        // The piece before the break point attaches to break ID j and the piece
                        // after it to j+1, matching the order GetGutterBreakPointsAndLineIds
                        // produces.
                        RefLine breakGutter0 = CreateBreakGutter(gutter, p0, newP1, breakIds[j], names, codes);
                        RefLine breakGutter1 = CreateBreakGutter(gutter, newP1, p1, breakIds[j + 1], names, codes);
                        // Pieces are appended to the list being iterated, so the outer loop also
                        // tests them against the break points; a piece that is cut again is
                        // replaced in _guttersBroken.
                        gutters.Add(breakGutter0);
                        gutters.Add(breakGutter1);
                        if (gutter.AttachedToObjId == _gutterOrigBreakLineId)
                            _guttersRemoved.Add(gutter);
                        if (_guttersBroken.ContainsKey(gutter.ID))
                            _guttersBroken.Remove(gutter.ID);
                        _guttersBroken.Add(breakGutter0.ID, breakGutter0);
                        _guttersBroken.Add(breakGutter1.ID, breakGutter1);
                        gutterWasBroken = true;
                        break;
                    }
                }
                if (!gutterWasBroken && gutter.AttachedToObjId == _gutterOrigBreakLineId)
                {
                    ReattachGutter(filledTs, breakIds, gutter, tValEpsilon, names, codes);
                }
            }
        }

        /// <summary>
        /// With two break lines the break point is their shared vertex and both IDs are used.
        /// Otherwise the point at the new line's Pt0 follows the previous ID and the point at its
        /// Pt1 its own ID, and the last ID always closes the list. For [L0,L1,L2] with L1 new, that
        /// gives points Pt0 and Pt1 of L1 and IDs [L0,L1,L2].
        /// </summary>
        private void GetGutterBreakPointsAndLineIds(out PointDs breakPoints, out SktIDs breakIds)
        {
            breakPoints = new PointDs(2);
            breakIds = new SktIDs();
            if (_gutterAllBreakLineIds.Count == 2)
            {
                var rwlA = _roofWireFrame.GetRoofWireLine(_gutterAllBreakLineIds[0]);
                var rwlB = _roofWireFrame.GetRoofWireLine(_gutterAllBreakLineIds[1]);
                SktID breakPtID;
                if (rwlA.Pt0Id == rwlB.Pt0Id || rwlA.Pt0Id == rwlB.Pt1Id)
                    breakPtID = rwlA.Pt0Id;
                else 
                    breakPtID = rwlA.Pt1Id;
                breakPoints.Add(_roofWireFrame.GetPoint(breakPtID).PointXY);
                breakIds.AddRange(_gutterAllBreakLineIds);
            }
            else
            {
                int currLineIndex = 0;
                foreach (var lineID in _gutterAllBreakLineIds)
                {
                    if (lineID == _gutterNewBreakLineId)
                        break;
                    currLineIndex++;
                }
                var origLine = _roofWireFrame.GetRoofWireLine(_gutterNewBreakLineId);
                if (currLineIndex > 0)
                {
                    breakPoints.Add(_roofWireFrame.GetPoint(origLine.Pt0Id).PointXY);
                    breakIds.Add(_gutterAllBreakLineIds[currLineIndex - 1]);
                }
                if (currLineIndex < _gutterAllBreakLineIds.Count - 1)
                {
                    breakPoints.Add(_roofWireFrame.GetPoint(origLine.Pt1Id).PointXY);
                    breakIds.Add(_gutterAllBreakLineIds[currLineIndex]);
                }
                
                breakIds.Add(_gutterAllBreakLineIds[_gutterAllBreakLineIds.Count - 1]);
            }

        }

        private void ReattachGutter(List<double> breakTVals, SktIDs breakIds, RefLine gutter, double tValEpsilon, Namespace names, Namespace codes)
        {
            //break lines won't be the same but overlapping, so use the t values to attach gutter to the best break line
            int breakIndex;
            // Counts how many break points lie before the gutter's start; with t values [-0.3,
            // 1.4] the first is before it and the second is not, so index 1 is chosen.
            if (breakTVals.Count == 1)
            {
                breakIndex = breakTVals[0].LT0(tValEpsilon) ? 1 : 0;
            }
            else
            {
                if (breakTVals[0].LT0(tValEpsilon))
                {
                    breakIndex = breakTVals[1].LT0(tValEpsilon) ? 2 : 1;
                }
                else
                    breakIndex = 0;
            }
            RefLine newGutter = CopyGutter(gutter, breakIds[breakIndex], names, codes);
            _guttersBroken.Add(newGutter.ID, newGutter);
            _guttersRemoved.Add(gutter);
        }

        /// <summary>
        /// Clones the gutter with new IDs, keeps ForceDims, attaches it to attachLineId and makes
        /// its name and code unique, adding them to the namespaces so later copies in the same pass
        /// do not collide.
        /// </summary>
        private RefLine CopyGutter(RefLine origGutter, SktID attachLineId, Namespace names, Namespace codes)
        {
            var newGutter = origGutter.CloneWithNewIDs<RefLine>(null);
            newGutter.ForceDims = origGutter.ForceDims;
            newGutter.AttachedToObjId = attachLineId;
            _level.MakeNamesUnique(names, codes, newGutter, true, true, false);
            names.Add(newGutter.Name);
            codes.Add(newGutter.Code);
            return newGutter;
        }

        /// <summary>
        /// A copy whose two control points are replaced by pt0 and pt1.
        /// </summary>
        private RefLine CreateBreakGutter(RefLine origGutter, PointD pt0, PointD pt1, SktID attachLineId, Namespace names, Namespace codes)
        {
            var newGutter = CopyGutter(origGutter, attachLineId, names, codes);
            var newGutterGeom = newGutter.GetLine();
            newGutterGeom.SetControlPoint(0, pt0);
            newGutterGeom.SetControlPoint(1, pt1);
            return newGutter;
        }

        /// <summary>
        /// Applies gutter edits to the group: removed gutters are deleted, new pieces moved under
        /// it, and tracked gutters placed at their recorded t values along the moved line,
        /// projected to the face plane and offset by the face's gutter vector times 45 inches. All
        /// gutter state is then cleared.
        /// </summary>
        private void UpdateGutters()
        {
            if (_originalRWF == null || _originalRWF.Parent == null)
                return;
            var rwfGroup = _originalRWF.Parent as RoofWireFrameGroup;
            if (_guttersRemoved != null)
            {
                foreach (var gutter in _guttersRemoved)
                {
                    rwfGroup.DeleteChild(gutter);
                }
            }
            if (_guttersBroken != null)
            {
                foreach (var gutter in _guttersBroken.Values)
                {
                    gutter.MoveUnder(rwfGroup);
                }
            }
            if (_moveGutters != null)
            {
                int idx = 0;
                foreach (var gutter in _moveGutters)
                {
                    var line = _roofWireFrame.GetRoofWireLine(gutter.AttachedToObjId);
                    if (line == null)
                    {
                        rwfGroup.DeleteChild(gutter);
                        // A gutter whose line no longer exists is deleted, and idx still skips its
                        // two t values so later gutters stay paired with theirs.
                        idx += 2;
                        continue;
                    }
                    var t0 = _moveGuttersTVals[idx++];
                    var t1 = _moveGuttersTVals[idx++];
                    var lineSeg = line.GetLine();
                    var faceId = line.FaceIDs[0];
                    var face = _roofWireFrame.GetFaceByFaceID(faceId);
                    lineSeg = lineSeg.ProjectZToPlane(face.FacePlaneEq);
                    var newP0 = lineSeg.GetPointByT(t0);
                    var newP1 = lineSeg.GetPointByT(t1);
                    var gutVec = face.GetGutterOffsetVector();
                    gutVec *= 45 * Length.INCH;
                    newP0 += gutVec;
                    newP1 += gutVec;

                    var gutLine = gutter.GetLine();
                    gutLine.SetControlPoint(0, newP0);
                    gutLine.SetControlPoint(1, newP1);
                }
            }

            _moveGutters = null;
            _moveGuttersTVals = null;

            _gutterAllBreakLineIds = null;
            _gutterNewBreakLineId = 0;
            _gutterOrigBreakLineId = 0;
            _guttersBroken = null;
            _guttersRemoved = null;
        }

        /// <summary>
        /// The drawn line's measurements take priority. Otherwise a moved ridge shows its
        /// neighbors' measurements at each end, other moved edges show their neighbors' and their
        /// own, and a moved vertex shows every line at it.
        /// </summary>
        private void GetMeasurements()
        {
            _measurements.Clear();
            if (DoesCurrentWireLineExist)
            {
                _curWireLine.GetMeasurements(_measurements, uint.MaxValue, false);
            }
            else
            {
				if (_moveEdgeID.IsValid())
				{
                    var line = _roofWireFrame.GetByID<RoofWireLine>(_moveEdgeID);
					if (line != null)
					{
						if (line.LineType == RoofWireLineType.Ridge)
						{
							_measurements.AddRange(GetMeasurementsFromMovingRidge(line, 0));
							_measurements.AddRange(GetMeasurementsFromMovingRidge(line, 1));
						}
						else
						{
							UpdateMeasurementsFromMovingLine(line);
						}
                        line.GetMeasurements(_measurements, uint.MaxValue, false);
					}
				}
				if (_movePointID.IsValid())
                {
                    foreach (var l in _roofWireFrame.FindEdges(_movePointID))
                    {
                        l.GetMeasurements(_measurements, uint.MaxValue, false);
                    }
                }
			}

            _measurements.Update();
		}
		/// <summary>
		/// Adds measurements of the lines at both endpoints of line, leaving line itself out.
		/// </summary>
		private void UpdateMeasurementsFromMovingLine(RoofWireLine line)
		{
			if (_roofWireFrame == null || line == null)
				return;
			for (int i = 0; i < 2; i++)
			{
				var pointID = (i == 0) ? line.Pt0Id : line.Pt1Id;
				var connectingLines = _roofWireFrame.FindEdges(pointID);
				connectingLines.Remove(line);
				foreach (var rwl in connectingLines)
				{
					rwl.GetMeasurements(_measurements, uint.MaxValue, false);
				}
			}
		}
		/// <summary>
		/// With exactly two other lines at the ridge end, their measurements go into the returned
		/// set and are highlighted when their XY lengths are equal, unless both are HipRidge. With
		/// one or three or more lines they are written straight into _measurements and an empty set
		/// is returned.
		/// </summary>
		private Measurements GetMeasurementsFromMovingRidge(RoofWireLine line, long linePointIndex)
		{
			var moveID = (linePointIndex == 0) ? line.Pt0Id : line.Pt1Id;
			var connectingLines = _roofWireFrame.FindEdges(moveID);
			connectingLines.Remove(line);
			if (connectingLines.Any() == false)
				return new Measurements();
			var measureLine = new Measurements();
			int count = connectingLines.Count;
			if (count == 1)
			{
				connectingLines[0].GetMeasurements(_measurements, uint.MaxValue, false);
			}
			else if (count == 2)
			{
				var line0 = connectingLines[0];
				var line1 = connectingLines[1];
				line0.GetMeasurements(measureLine, uint.MaxValue, false);
				line1.GetMeasurements(measureLine, uint.MaxValue, false);
				if (!(line0.LineType == RoofWireLineType.HipRidge && line1.LineType == RoofWireLineType.HipRidge) &&
					(line0.GetLine().GetLengthXY().EQ(line1.GetLine().GetLengthXY())))
				{
					measureLine.SetHighlighted(true);
				}
			}
			else
				connectingLines.ForEach(l => l.GetMeasurements(_measurements, uint.MaxValue, false));
			return measureLine;
		}
                
        /// <summary>
        /// Extends the ray from startPt through endPt 500 feet past endPt and returns the crossing
        /// with an existing line, excluded IDs left out, that is nearest endPt on screen and within
        /// snap range; otherwise false with intPt at the origin.
        /// </summary>
        private bool SnapPointAlongVector(DisplayParams dp, PointD startPt, PointD endPt, out PointD intPt, ICollection<SktID> excludeIDs)
        {
            double minDist = Double.MaxValue, checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;  
            PointD bestPt = PointD.Origin;    
            LineSeg lineSeg = LineSeg.CreateExtended(startPt, endPt, 500 * Length.FOOT, LineSeg.ExtendDirection.End1);
            foreach (var line in _roofWireFrame.GetLineSegs(excludeIDs))
            {
                uint info;
                bool isEqual;
                PointD intsPt;
                if (line.IntersectsXY(lineSeg, out info, out isEqual, out intsPt))
                {
                    double dist = ViewPortDistance(dp, endPt, intsPt);
                    if (dist <= checkDist && dist < minDist)
                    {
                        minDist = dist;
                        bestPt = intsPt;
                    }
                }
            }
            bool snapped = false;
            if (minDist <= checkDist)
            {
                intPt = bestPt; 
                snapped = true;
            }
            else
            {
                intPt = PointD.Origin;
            }
            return snapped;
        }

		/// <summary>
		/// Endpoints of existing lines win when any is in range; only then is the nearest
		/// projection onto a line, with t between 0 and 1 and snapToLine set, used. Returns whether
		/// pt was changed.
		/// </summary>
		private bool SnapPoint(DisplayParams dp, ref PointD pt, ICollection<SktID> excludeIDs, bool snapToLine)
		{
			double minDist = Double.MaxValue;
			double minLineDist = Double.MaxValue;
			PointD bestSnapPoint = PointD.Origin;
			PointD bestLineSnapPoint = PointD.Origin;
			double checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;
			foreach (LineSeg line in _roofWireFrame.GetLineSegs(excludeIDs))
			{
                int cnt = 2;
                for (int i = 0; i < cnt; i++)
                {
                    var ptt = line.GetPoint(i);
					double dist = ViewPortDistance(dp, ptt, pt);
					if (dist <= checkDist && dist < minDist)
					{
						minDist = dist;
						bestSnapPoint = ptt;
					}
				}
				if (snapToLine)
				{
				    PointD lineSnap;
                    if (line.SnapPointXY(pt, out lineSnap).Range0_1())
                    {
                        var dist = ViewPortDistance(dp, lineSnap, pt);
                        if (dist <= checkDist && dist < minLineDist)
                        {
                            minLineDist = dist;
                            bestLineSnapPoint = lineSnap;
                        }
                    }
				}
			}
			bool snapped = false;
			if (minDist <= checkDist)
			{
				pt = bestSnapPoint;
				snapped = true;
			}
			else if (minLineDist <= checkDist)
			{
				pt = bestLineSnapPoint;
				snapped = true;
			}
			return snapped;
		}

		/// <summary>
		/// Both points are projected by the render engine, so the distance is in screen units and
		/// snap range does not change with zoom.
		/// </summary>
		private static double ViewPortDistance(DisplayParams dp, PointD pt0, PointD pt1)
		{
			PointD viewPt0 = dp.engine.Project(pt0);
			PointD viewPt1 = dp.engine.Project(pt1);
			return viewPt0.Distance2D(viewPt1);
		}

        /// <summary>
        /// Tries lines through startPt at each step from 0 up to 180 degrees and moves snapPt to
        /// its projection on the nearest one, if closer than snap range; the range test here is
        /// strict. Returns false when dp is null or none is in range.
        /// </summary>
        private static bool SnapToStdAngle(DisplayParams dp, PointD startPt, ref PointD snapPt, double angleIncr)
        {
            if (dp == null)
                return false;

            double checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;
            double minDist = double.MaxValue;
            bool snapped = false;
            PointD bestSnapPt = snapPt;

            PointD ptArbitrary = new PointD(1, 0, 0);

            double endAngle = 180;
            for (double angle = 0; angle < endAngle; angle += angleIncr)
            {

                // Each angle gives a unit direction from startPt, and the projection onto the
                // segment toward it is the candidate.
                PointD rotatedVector = ptArbitrary.RotateXY(Angle.ToTurnDegrees(angle));
                PointD timesAFoot = rotatedVector;
                PointD newPoint = startPt + timesAFoot;
                PointD testPoint = new LineSeg(startPt, newPoint).SnapPointXY(snapPt);
                var dist = ViewPortDistance(dp, snapPt, testPoint);

                if (dist < checkDist && dist < minDist)
                {
                    minDist = dist;
                    bestSnapPt = testPoint;
                    snapped = true;
                }
            }
            if (snapped)
                snapPt = bestSnapPt;
            return snapped;
        }
        
        /// <summary>
        /// Moves snapPoint to the nearest snap-line intersection in range and records its index for
        /// the guide display; otherwise the index is reset and false returned.
        /// </summary>
        private bool MultiLineSnapToStdAngle(DisplayParams dp, ref PointD snapPoint)
        {
            double checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;
            double minDist = double.MaxValue;
            PointD? closestPt = null;
            for (int i = 0; i < _snapPoints.Count; i++)
            {
                var currPt = _snapPoints[i].Position;
                double dist = ViewPortDistance(dp, currPt, snapPoint);
                if (dist <= checkDist && dist < minDist)
                {
                    minDist = dist;
                    closestPt = currPt;
                    _snapPointIdx = i;
                }
            }
            if (closestPt != null)
            {
                snapPoint = (PointD)closestPt;
                return true;
            }
            
            _snapPointIdx = -1;
            return false;
        }

        /// <summary>
        /// Moves snapPt to the nearest projection onto a snap line that lies on that line's segment
        /// and is in range, recording its index; otherwise the index is reset.
        /// </summary>
        private bool SnapToSnapLine(DisplayParams dp, ref PointD snapPt)
        {
            double checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;
            double minDist = double.MaxValue;
             PointD? closestSnap = null;

            for (int i = 0; i < _snapLines.Count; i++)
            {
                var snapLine = _snapLines[i];
                var testSnap = snapLine.Seg.SnapPointXY(snapPt);
                double dist = ViewPortDistance(dp, testSnap, snapPt);
                if (snapLine.Seg.IsPtOnSegXY(testSnap) && dist <= checkDist && dist < minDist)
                {
                    minDist = dist;
                    closestSnap = testSnap;
                    _snapLineIdx = i;
                }
            }
            if (closestSnap != null)
            {
                snapPt = (PointD)closestSnap;
                return true;
            }
            _snapLineIdx = -1;
            return false;
        }

        /// <summary>
        /// Translates the moved edge's line so it passes through snapPt, then looks for the
        /// existing vertex nearest to that line within range whose projection lies on it, skipping
        /// the edge's snap-ignore points. snapPt becomes that vertex, so the edge will pass through
        /// it. Returns false when dp is null, the edge is missing, or nothing is in range.
        /// </summary>
        private bool SnapToVertex(DisplayParams dp, ref PointD snapPt)
        {
            if (dp == null)
                return false;
            RoofWireLine roofWireLine = _roofWireFrame.GetByID<RoofWireLine>(_moveEdgeID);
            if (roofWireLine == null)
                return false;
            var roofLineSeg = roofWireLine.GetLine();
            var diff = snapPt - roofLineSeg.SnapPointXY(snapPt);
            roofLineSeg = roofLineSeg.Translate(diff);
            double checkDist = dp.view.PixelsPerInchX * SNAP_RANGE_FACTOR;
            double minDist = double.MaxValue;
            PointD? closestSnap = null;
            var roofWirePoints = _roofWireFrame.GetPoints(-1);
            if (!roofWirePoints.Any())
                return false;
            foreach (var rwp in roofWirePoints)
            {
                if (roofWireLine.SnapIgnoreIds.Contains(rwp.ID))
                    continue;
                var p = rwp.PointXY;
                var testSnap = roofLineSeg.SnapPointXY(p);
                double dist = ViewPortDistance(dp, testSnap, p);
                if (dist <= checkDist && dist < minDist && roofLineSeg.IsPtOnSegXY(testSnap, 0.001))
                {
                    minDist = dist;
                    closestSnap = p;
                }
            }
            if (closestSnap != null)
            {
                snapPt = (PointD)closestSnap;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds snap lines. For a vertex move: ortho rays from the far end of each connected
        /// line, document snap lines, ridge helpers and every wire line. Then edge and/or ridge
        /// lines according to the connected lines and the drawn line type. Lines are deduplicated
        /// before snap points are built from them.
        /// </summary>
        private void SetupSnap(DisplayParams dp, bool isMove)
        {
            ClearSnap();
        	var connectedLines = _roofWireFrame.FindEdges(_movePointID);
			if (isMove)
			{
				foreach (var rwl in connectedLines)
				{
                    SktID connPt = (rwl.Pt0Id != _movePointID) ? rwl.Pt0Id : rwl.Pt1Id;
					SetupOrthoSnapLines(_roofWireFrame.GetPointXY(connPt), _snapLines, DimDefs.StdAngleIncr);
				}

				SetupSnapLines(dp, connectedLines, _movePointID);
			}

			if (connectedLines.GetLinesByType(RoofWireLineType.Edge).Count > 0 ||
                _curWireLineType == RoofWireLineType.Edge || _curWireLineType == RoofWireLineType.None)
			{
				SetupEdgeSnapLines();
			}

			if (connectedLines.GetLinesByType(RoofWireLineType.Ridge).Count > 0 || 
                _curWireLineType == RoofWireLineType.Ridge || _curWireLineType == RoofWireLineType.None)
			{
                SetupRidgeSnapLines(null);
			}

		    CoalesceSnapLines();
			SetupSnapPoints();
		}
        /// <summary>
        /// Rebuilds snap lines for moving the picked edge: parallel edges for Edge or None lines,
        /// ridge candidates for Ridge or None, then the same dedupe and snap points as SetupSnap.
        /// </summary>
        private void SetupMoveSnap()
        {
            ClearSnap();
            var roofWireLine = _roofWireFrame.GetByID<RoofWireLine>(_moveEdgeID);
            if (roofWireLine == null)
                return;

            if (roofWireLine.LineType == RoofWireLineType.Edge ||
                roofWireLine.LineType == RoofWireLineType.None)
            {
                SetupEdgeMoveSnapLines(roofWireLine);
            }

            if (roofWireLine.LineType == RoofWireLineType.Ridge ||
                roofWireLine.LineType == RoofWireLineType.None)
            {
                SetupRidgeSnapLines(roofWireLine);
            }

            CoalesceSnapLines();
            SetupSnapPoints();
        }

        /// <summary>
        /// Empties all snap lists and resets both guide indices.
        /// </summary>
        private void ClearSnap()
        {
            _snapLines.Clear();
            _snapLinesDisplayRWF2Editing.Clear();
            _snapPoints.Clear();
            _snapPointIdx = -1;
            _snapLineIdx = -1;
        }
        
        /// <summary>
        /// Adds one 5000-foot ray from startPt for each angle step around the full circle; an
        /// increment of 45 gives 8 rays.
        /// </summary>
        private static void SetupOrthoSnapLines(PointD startPt, List<AerialSnapLine> snapLines, double angleIncr)
        {
            PointD ptArbitrary = new PointD(1, 0, 0);
            double endAngle = 360;
            for (double angle = 0; angle < endAngle; angle += angleIncr)
            {
                PointD rotatedVector = ptArbitrary.RotateXY(Angle.ToTurnDegrees(angle));
                PointD timesAFoot = rotatedVector * 5000 * Length.FOOT;
                PointD newPoint = startPt + timesAFoot;
                snapLines.Add(new AerialSnapLine(new LineSeg(startPt, newPoint), SnapLineType.Ortho));
            }
        }

        /// <summary>
        /// Adds wire-mode face lines first so they take part, then records each pairwise crossing
        /// of snap lines; a crossing at exactly the same position as an existing snap point joins
        /// it, adding only the lines it lacks.
        /// </summary>
        private void SetupSnapPoints()
        {
            SetupSnapLinesForRWF2Editing();
            for (int i = 0; i < _snapLines.Count; i++)
            {
                var smallestSnapLine = _snapLines[i];
                if (smallestSnapLine == null)
                    continue;
                for (int j = i + 1; j < _snapLines.Count; j++)
                {
                    var testSnapLine = _snapLines[j];
                    if (testSnapLine == null)
                        continue;
                    uint info;
                    bool isEqual;
                    PointD intsPt;
                    if (smallestSnapLine.Seg.IntersectsXY(testSnapLine.Seg, out info, out isEqual, out intsPt))
                    {
                        bool addedToSnapPoint = false;
                        foreach (var snapPoint in _snapPoints)
                        {
                            if (snapPoint.Position != intsPt) continue;
                            bool smalPointInSnapPointLines = false;
                            bool testPointInSnapPointLines = false;
                            foreach (var snapLine in snapPoint.SnapLines)
                            {
                                if (smalPointInSnapPointLines && testPointInSnapPointLines)
                                    break;
                                if (!smalPointInSnapPointLines && snapLine.Equals(smallestSnapLine))
                                    smalPointInSnapPointLines = true;
                                if (!testPointInSnapPointLines && snapLine.Equals(testSnapLine))
                                    testPointInSnapPointLines = true;
                            }
                            if (!smalPointInSnapPointLines)
                                snapPoint.SnapLines.Add(smallestSnapLine);
                            if (!testPointInSnapPointLines)
                                snapPoint.SnapLines.Add(testSnapLine);

                            addedToSnapPoint = true;
                            break;
                        }
                        if (!addedToSnapPoint)
                        {
                            var aerialSnapLines = new List<AerialSnapLine>() { smallestSnapLine, testSnapLine };
                            _snapPoints.Add(new SnapPoint(aerialSnapLines, intsPt));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds face-intersection guides for the picked vertex and the picked edge; either may be
        /// absent.
        /// </summary>
        private void SetupSnapLinesForRWF2Editing()
        {
            //setup move point snapping
            var rwp = _roofWireFrame.GetByID<RoofWirePoint>(_movePointID);
            SetupSnapLinesForRWF2Editing(rwp);

            //setup move line snapping
            var rwl = _roofWireFrame.GetByID<RoofWireLine>(_moveEdgeID);
            SetupSnapLinesForRWF2Editing(rwl);
        }

        /// <summary>
        /// Only wire-mode vertices get guides, from the faces at that vertex.
        /// </summary>
        private void SetupSnapLinesForRWF2Editing(RoofWirePoint rwp)
        {
            if (rwp == null || !RoofWireFrame2.IsWireMode(rwp))
                return;
            var rwfs = _roofWireFrame.FindFaces(rwp.ID);
            SetupSnapLinesForRWF2Editing(rwfs);
        }

        /// <summary>
        /// Only wire-mode lines get guides, from the faces sharing both endpoints.
        /// </summary>
        private void SetupSnapLinesForRWF2Editing(RoofWireLine rwl)
        {
            if (rwl == null || !RoofWireFrame2.IsWireMode(rwl))
                return;
            var rwfs = _roofWireFrame.FindFaces(rwl.Pt0Id, rwl.Pt1Id);
            SetupSnapLinesForRWF2Editing(rwfs);
        }
        
        /// <summary>
        /// Needs at least two faces; each pair whose planes intersect adds their extended line of
        /// intersection as a Face snap line, both to the snap list and to the display list.
        /// </summary>
        private void SetupSnapLinesForRWF2Editing(RoofWireFaces rwfs)
        {
            if (rwfs == null || rwfs.Count < 2)
                return;
            for (int i = 0; i < rwfs.Count; i++)
            {
                var p1 = rwfs[i].FacePlaneEq;
                for (int j = i + 1; j < rwfs.Count; j++)
                {
                    var p2 = rwfs[j].FacePlaneEq;
                    PointD direction;
                    PointD pointOnLine;
                    if (p1.CalcIntersection(p2, out direction, out pointOnLine))
                    {
                        var sl = new AerialSnapLine(new LineSeg(pointOnLine, direction, 1).ExtendLarge(), SnapLineType.Face);
                        _snapLines.Add(sl);
                        _snapLinesDisplayRWF2Editing.Add(sl);
                    }
                }
            }
        }

        /// <summary>
        /// Adds document snap lines as display segments, zero-length ones skipped, a ridge helper
        /// when the vertex joins at least two HipRidge or None lines, and every wire line typed by
        /// its line type.
        /// </summary>
        private void SetupSnapLines(DisplayParams dp, RoofWireLines rwls, SktID movePtIdx)
        {
            foreach (var snapLine in _level.Document.GetSnapLines())
            {
                LineSeg displaySeg0;
                LineSeg displaySeg1;
                snapLine.GetDisplayLines(dp, out displaySeg0, out displaySeg1);
                if (displaySeg0.GetLength() != 0)
                    _snapLines.Add(new AerialSnapLine(displaySeg0, SnapLineType.SnapLine));
                if (displaySeg1.GetLength() != 0)
                    _snapLines.Add(new AerialSnapLine(displaySeg1, SnapLineType.SnapLine));
            }

            var copiedRwls = rwls.GetLinesByType(RoofWireLineType.HipRidge);
			copiedRwls.AddRange(rwls.GetLinesByType(RoofWireLineType.None));
			if (copiedRwls.Count >= 2)
			{
				// Only the first two HipRidge or None lines are used for the ridge helper.
				var ptIDs = new SktIDs()
                     {
                         copiedRwls[0].Pt0Id,
                         copiedRwls[0].Pt1Id,
                         copiedRwls[1].Pt0Id,
                         copiedRwls[1].Pt1Id
                     };
				var rwfs = new RoofWireFaces(_roofWireFrame.GetFaces());
				if (rwfs.Any())
				{
					RoofWireFaces foundRWFs = rwfs.FindFacesByPoints(ptIDs);
					// With faces present, the helper is added only when exactly one face holds
					// these points and the two far ends sit at equal distance along its
					// orientation; it then runs 250 feet from their midpoint along that
					// orientation.
					if (foundRWFs.Count == 1)
					{
                        var line0PaintIdx = copiedRwls[0].GetOppPtID(movePtIdx);
                        var line1PaintIdx = copiedRwls[1].GetOppPtID(movePtIdx);
                        var line0Pt = _roofWireFrame.GetPointXY(line0PaintIdx);
                        var line1Pt = _roofWireFrame.GetPointXY(line1PaintIdx);
						if (line0Pt.DistanceAlongVecXY(line1Pt, foundRWFs[0].Orientation).EQ0())
						{
							var snapLine = new LineSeg(PointD.GetMidPoint(line0Pt, line1Pt), foundRWFs[0].Orientation, 250 * Length.FOOT );
							_snapLines.Add(new AerialSnapLine(snapLine, SnapLineType.Ridge));
						}
					}
				}
                else if (copiedRwls.Count == 2)
                {
                    // With no faces and exactly two lines, the helper is the perpendicular
                    // bisector of the two far ends, extended 250 feet each way.
                    var line0PaintIdx = copiedRwls[0].GetOppPtID(movePtIdx);
                    var line1PaintIdx = copiedRwls[1].GetOppPtID(movePtIdx);
                    var line0Pt = _roofWireFrame.GetPointXY(line0PaintIdx);
                    var line1Pt = _roofWireFrame.GetPointXY(line1PaintIdx);
                    var line = new LineSeg(line0Pt, line1Pt);
                    var snapLine = new LineSeg(line.GetMidPoint(), line.GetVectorXY().RotateXY90(), 5 * Length.FOOT);
                    snapLine = snapLine.Extend(250 * Length.FOOT, LineSeg.ExtendDirection.Both);
                    _snapLines.Add(new AerialSnapLine(snapLine, SnapLineType.Ridge));
                }
			}

			foreach (var line in _roofWireFrame.GetRoofWireLines(-1))
			{
                var lineType = line.LineType;
                SnapLineType snapLineType;
                switch (lineType)
                {
                    case RoofWireLineType.Edge:
                        snapLineType = SnapLineType.Edge;
                        break;
                    case RoofWireLineType.Ridge:
                        snapLineType = SnapLineType.Ridge;
                        break;
                    default:
                        snapLineType = SnapLineType.SnapLine;
                        break;
                }
                _snapLines.Add(new AerialSnapLine(line.GetLine(), snapLineType));
            }
		}
		/// <summary>
		/// Adds every Edge or None line, extended, as an Edge snap line; at an end where it is the
		/// only such line, which is checked at Pt0 first, a perpendicular through that end is added
		/// too.
		/// </summary>
		private void SetupEdgeSnapLines()
		{
		    var childLines = new RoofWireLines(_roofWireFrame.ChildrenOfType<RoofWireLine>());
            var lineList = childLines.GetLinesByType(RoofWireLineType.Edge);
			lineList.AddRange(childLines.GetLinesByType(RoofWireLineType.None));
			foreach (var roofWireLine in lineList)
			{
                var snapLine = new AerialSnapLine(roofWireLine.GetLine().ExtendLarge(), SnapLineType.Edge) { RoofWireEdgeID = roofWireLine.ID };
                _snapLines.Add(snapLine);
				SktID ptID = 0;
				if (lineList.GetLinesByPt(roofWireLine.Pt0Id).Count == 1)
					ptID = roofWireLine.Pt0Id;
				else if (lineList.GetLinesByPt(roofWireLine.Pt1Id).Count == 1)
					ptID = roofWireLine.Pt1Id;
                if (ptID.IsValid())
				{
					PointD basePt = _roofWireFrame.GetPointXY(ptID);

                    var offsetSnapLine = new AerialSnapLine(roofWireLine.GetLine().RotateXY(Angle.Turn.Deg90_0, basePt).ExtendLarge(), SnapLineType.Edge) { RoofWireEdgeID = roofWireLine.ID };
                    _snapLines.Add(offsetSnapLine);
				}
			}
		}
        /// <summary>
        /// Adds other Edge or None lines that are parallel to the moved edge, which the colinear
        /// test after translation to a shared P0 detects, as extended snap lines so the edge can
        /// line up with them.
        /// </summary>
        private void SetupEdgeMoveSnapLines(RoofWireLine roofWireLine)
        {
             if (roofWireLine == null)
                 return;
             var childLines = new RoofWireLines(_roofWireFrame.ChildrenOfType<RoofWireLine>());
            var lineList = childLines.GetLinesByType(RoofWireLineType.Edge);
			lineList.AddRange(childLines.GetLinesByType(RoofWireLineType.None));
        	var movingLine = roofWireLine.GetLine();
			foreach (var rwl in lineList)
			{
                if (rwl.ID == roofWireLine.ID)
                    continue;
                var geom = rwl.GetLine();
                var diff = movingLine.P0 - geom.P0;
                geom = geom.Translate(diff);
                if (geom.IsColinearPerpDistXY(movingLine, 0.001))
                {
                    var snapLine = new AerialSnapLine(rwl.GetLine().ExtendLarge(), SnapLineType.Edge) { RoofWireEdgeID = rwl.ID };
                    _snapLines.Add(snapLine);
                }
            }
        }
        /// <summary>
        /// Asks ASV2InteriorLineSnapGrid for ridge candidates from the Edge or None lines and all
        /// other lines. When moving a line, only candidates parallel to it are kept; a moving
        /// ridge's own connecting lines are left out and it also gets symmetry snap lines.
        /// </summary>
        private void SetupRidgeSnapLines(RoofWireLine roofLine)
        {
            LineSeg moveSeg = roofLine == null ? null : roofLine.GetLine();

            var childLines = new RoofWireLines(_roofWireFrame.ChildrenOfType<RoofWireLine>());
            var ridges = new LineSegs(childLines.Count);
            bool moving = roofLine != null && roofLine.LineType == RoofWireLineType.Ridge;
            if (moving)
            {
                foreach (var rwl in _roofWireFrame.GetConnectingLines(roofLine))
                {
                    childLines.Remove(rwl);
                }
            }
            foreach (var l in childLines)
            {
                if (roofLine == null || l.ID != roofLine.ID)
                    ridges.Add(l.GetLine());
            }
            var hips = childLines.GetLinesByType(RoofWireLineType.Edge);
            hips.AddRange(childLines.GetLinesByType(RoofWireLineType.None));

            var hipSegs = new LineSegs();
            foreach (var line in hips)
            {
                hipSegs.Add(line.GetLine());
            }
            var ridgeSnapLines = ASV2InteriorLineSnapGrid.GetRidgeSnapLines(hipSegs, ridges);
            foreach (var line in ridgeSnapLines)
            {
                if (moveSeg != null)
                {
                    var diff = moveSeg.P0 - line.Seg.P0;
                    var tmpSeg = line.Seg.Translate(diff);
                    if (!tmpSeg.IsColinearPerpDistXY(moveSeg, 0.001))
                        continue;
                }
                _snapLines.Add(line);
            }
            if (moving)
                GetSymetricalSnapAngles(roofLine);
        }
        /// <summary>
        /// Adds symmetry snap lines for both ends of the ridge.
        /// </summary>
        public void GetSymetricalSnapAngles(RoofWireLine mainLine)
        {
            GetSymetricalSnapAnglesAtPoint(mainLine, 0);
            GetSymetricalSnapAnglesAtPoint(mainLine, 1);
        }
        /// <summary>
        /// At one ridge end with at least two hips, finds the two lines saddling the ridge and,
        /// unless either angle is 90 degrees, adds a ridge-parallel snap line placed so the ridge
        /// would sit symmetrically between the two hips' far ends.
        /// </summary>
        public void GetSymetricalSnapAnglesAtPoint(RoofWireLine mainLine, int pID)
        {
            SktID mainConnectID = (pID == 0) ? mainLine.Pt0Id : mainLine.Pt1Id;
            var connectedLines = _roofWireFrame.FindEdges(mainConnectID);
            RoofWireLines.LineAngle saddlingLine1 = null;
            RoofWireLines.LineAngle saddlingLine2 = null;
            int hipCount = 0;
            foreach (var line in connectedLines)
            {
                if (line.LineType == RoofWireLineType.HipRidge)
                    hipCount++;
            }
            if (hipCount < 2) //need at least 2
                return;
            LineAngles lineAngles = new LineAngles();
            if (!lineAngles.InitalizeAll(_roofWireFrame, mainLine, mainConnectID, connectedLines))
                return;
             if (!lineAngles.GetSaddlingLines(ref saddlingLine1, ref saddlingLine2))
                return;
            if (saddlingLine1.Line.LineType != RoofWireLineType.HipRidge || saddlingLine2.Line.LineType != RoofWireLineType.HipRidge)
                return; 
            if (saddlingLine1.AngleArc.SweepAngle.EQ(90) || lineAngles.GetMainLineAngle().AngleArc.SweepAngle.EQ(90))
                return; 
            SktID blockPointID = (saddlingLine1.Line.Pt0Id == mainConnectID) ? saddlingLine1.Line.Pt1Id : saddlingLine1.Line.Pt0Id;
            PointD blockLineInitPoint = _roofWireFrame.GetPoint(blockPointID).PointXY;
            SktID endPointID = (saddlingLine2.Line.Pt0Id == mainConnectID) ? saddlingLine2.Line.Pt1Id : saddlingLine2.Line.Pt0Id;
            PointD endLinePoint = _roofWireFrame.GetPoint(endPointID).PointXY;
            PointD pt0 = _roofWireFrame.GetPointXY(mainConnectID);
            PointD pt1 = _roofWireFrame.GetPointXY(mainLine.Pt0Id == mainConnectID ? mainLine.Pt1Id : mainLine.Pt0Id);
            LineSeg moveLine = new LineSeg(pt0, pt1);
            LineSeg rotMLine = moveLine.RotateXY(Angle.Turn.Neg90_0, pt0);
            double totalLen = rotMLine.GetLengthXY();
            // SnapT on the ridge turned -90 degrees gives signed side distances of the two far
            // ends; after negating blockLen, both must be non-negative, which means the ends lie
            // on opposite sides of the ridge.
            double blockLen = totalLen * rotMLine.SnapT(blockLineInitPoint), finalLen = totalLen * rotMLine.SnapT(endLinePoint);
            blockLen = -blockLen;
            if (blockLen < 0 || finalLen < 0)
                return;
            double finLen = 0;
            double tVal2 = moveLine.SnapT(endLinePoint), tVal1 = moveLine.SnapT(blockLineInitPoint);
			// Along-ridge positions of the far ends; a zero would make the ratio below undefined.
			if (tVal1.EQ0() || tVal2.EQ0())
				return;
            double len2 = tVal1 / tVal2;
            // With blockLen 4, finalLen 2 and equal along-ridge positions, len2 is 1 and finLen is
            // 6/2-2 = 1, so the ridge shifts 1 unit sideways to sit 3 from each end.
            finLen = (blockLen + finalLen) / (1 + len2) - finalLen;
            PointD perpend = PointD.NormalizedVectorXY(pt0, pt1);
            perpend = perpend.RotateXY90();
            perpend *= finLen;
            var newSnap = new AerialSnapLine(moveLine.Translate(perpend), SnapLineType.Ridge);
            _snapLines.Add(newSnap);
        }
        /// <summary>
        /// Tries candidates stepping back from intersectPt along the given vector by moveDistance
        /// each time, starting with intersectPt itself, for at most 10 steps and until the step
        /// reaches maxDistance. A candidate passes when no vertex lies within 15 inches and the
        /// segments to a and to b cross no edge except at their own ends.
        /// </summary>
        private bool GetValidatedIntersectPt(RoofWireLines edges, PointD intersectPt, PointD intersectPtToMidPointVector, PointD a, PointD b,
            double maxDistance, double moveDistance, out PointD newIntersectPt)
        {
            newIntersectPt = PointD.Origin;
            for (int i = 0; i < 10; i++) //10 test limit
            {
                var currDist = moveDistance * i;
                if (currDist.GE(maxDistance))
                    return false;
                var newIntPt = intersectPt - intersectPtToMidPointVector * currDist;
                if (_roofWireFrame.FindPointXY(newIntPt, 0, 15 * Length.INCH) != null)
                    continue;
                var newSeg0 = new LineSeg(a, newIntPt);
                if (!NewLineValidation(edges, newSeg0))
                    continue;
                var newSeg1 = new LineSeg(b, newIntPt);
                if (!NewLineValidation(edges, newSeg1))
                    continue;
                newIntersectPt = newIntPt;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rejects the new segment when it crosses any of the lines anywhere other than its own
        /// endpoints; null input also rejects.
        /// </summary>
        private bool NewLineValidation(RoofWireLines faceLines, LineSeg newLine)
        {
            if (faceLines == null || newLine == null)
                return false;
            foreach (var rwl in (IEnumerable<RoofWireLine>)faceLines)
            {
                var oldLine = rwl.GetLine();
                PointD intPt;
                if (newLine.IntersectsXY(oldLine, out intPt) && 
                    !intPt.IsEqualByDistanceXY(newLine.P0) && !intPt.IsEqualByDistanceXY(newLine.P1))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// A 20-foot line gives 5 feet.
        /// </summary>
        private double GetMoveDistance(LineSeg l)
        {
            //dynamic move distance so corners and vertices don't get lost
            return l.GetLengthXY() * 0.25;
        }

		/// <summary>
		/// Extends a roof off a rake edge: flat extensions go to SetupFlatRoofRake. Other types
		/// order the edge low end first, find the face side from whether the overhang point lands
		/// inside the face polygon, delete the rake and add the new points and lines before
		/// CompleteRakeOverbuild builds the type-specific part.
		/// </summary>
		private bool MoveRakeEdgeAndCopy(SktID edgeID, PointD point, RoofWireLine line, RoofType extensionType)
	    {
            if (line == null)
                return false;
            if (extensionType == RoofType.Flat)
                return SetupFlatRoofRake(line, point);
	        LineSeg origLine = _roofWireFrame.GetLineSeg(line);
	        PointD lineOrientation = origLine.GetVectorXY();
	        PointD lineMidPoint = origLine.GetMidPoint();
            PointD faceLineP0 = origLine.P0;
            PointD faceLineP1 = origLine.P1;
	        RoofWireFace origFace = _roofWireFrame.GetSingleFaceOfTwoPoints(line.Pt0Id, line.Pt1Id);
	        if (origFace == null)
	            return false;
	        RoofWireFace origFaceWithProfile = ((RoofWireFrame)_originalRWF).GetFace(origFace.ID);
	        PointD intPtHeight;
            // P0 becomes the lower end, and intPtHeight is the upper end dropped to the lower Z.
            if (faceLineP0.Z > faceLineP1.Z)
            {
                intPtHeight = faceLineP0.SetZ(faceLineP1.Z);
                PointD tmpP = faceLineP1;
                faceLineP1 = faceLineP0;
                faceLineP0 = tmpP;
            }
            else
            {
                intPtHeight = faceLineP1.SetZ(faceLineP0.Z);
            }
			double movDist = GetMoveDistance(origLine);
	        PointD normLineOrientation = lineOrientation.RotateXY90();
	        PointD normDir = normLineOrientation.NormalizeXY();
			PointD normOnFace = normDir;
			PointD newOverhang = normOnFace * DimDefs.DefaultRakeOverhang;
			PointD intPoint = intPtHeight - newOverhang;
			Polygon polygon = origFace.Polygon2D;
			_roofWireFrame.DeleteWireLine(edgeID, false, false);
			int jdx;
			// The overhang point is tested inside the face, with the opposite normal tried next;
			// if neither lands inside, the call fails.
			if (!polygon.IsPtInside(intPoint, false, out jdx, 0.1))
			{
				normOnFace = -normDir;
				newOverhang = -newOverhang;
				intPoint = intPtHeight - newOverhang;
				if (!polygon.IsPtInside(intPoint, false, out jdx, 0.1))
					return false;
			}
		    PointD faceLineP0Move = normOnFace * movDist;
            LineSeg newLine = new LineSeg(faceLineP1, lineMidPoint);
            LineSeg ridgeLine = new LineSeg(faceLineP0, normOnFace, movDist);
            PointD newP0 = faceLineP0 + faceLineP0Move;
            PointD newP1 = intPtHeight + faceLineP0Move;
            PointD newP2 = lineMidPoint - newOverhang;
            LineSeg p2Line = new LineSeg(intPoint, newP2);
            LineSeg eaveBefore = new LineSeg(p2Line.P1, lineMidPoint);
            LineSeg eaveAfter = new LineSeg(intPoint, newP1);
            _roofWireFrame.AddPointXY(newP0);
            _roofWireFrame.AddPointXY(newP1);
            _roofWireFrame.AddPointXY(lineMidPoint);
            _roofWireFrame.AddPointXY(intPtHeight);
            _roofWireFrame.AddPointXY(intPoint);
            _roofWireFrame.AddPointXY(newP2);
            _roofWireFrame.AddLine(ridgeLine, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(eaveAfter, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(newLine, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(p2Line, DUMMY_AREA_ID, RoofWireLineType.Flash);
            _roofWireFrame.AddLine(eaveBefore, DUMMY_AREA_ID, RoofWireLineType.Edge);
            CompleteRakeOverbuild(origFace, origFaceWithProfile, lineMidPoint, faceLineP0, faceLineP1,
                intPoint, newP2, intPtHeight, normOnFace, movDist, extensionType);
			return true;
		}

        /// <summary>
        /// Builds the hip, gable or partial-hip end of a rake extension offset by norm times
        /// moveDistance, creates the new faces, splices new vertices into the existing face, and
        /// records the edges and vertices that later MoveTo calls drag.
        /// </summary>
        private void CompleteRakeOverbuild(RoofWireFace face, RoofWireFace origFace, PointD midPoint, PointD a, PointD b,
            PointD rakeFlashPt, PointD rakeMidPoint, PointD newRakePt, PointD norm, double moveDistance, RoofType extensionType)
        {
            PointD offset = norm * moveDistance;
            PointD newPA = a + offset;
            PointD newPRake = newRakePt + offset;
            PointD ridgePt = PointD.GetMidPoint(a, b);
            _moveVerts = new List<SktID>();
            _moveEdgeIDs = new List<SktID>(1);
            PointD newPC = default(PointD);
            PointD newPD = default(PointD);
            SktID ptIDC = 0;
            SktID ptIDD = 0;
            if (extensionType == RoofType.Hip)
            {
                // For a hip the ridge end sits 10 percent of the offset past the midpoint; for a
                // gable it sits at the full offset.
                ridgePt = midPoint + offset * 0.1;
                LineSeg hip0 = new LineSeg(newPA, ridgePt);
                LineSeg hip1 = new LineSeg(newPRake, ridgePt);
                LineSeg eave = new LineSeg(newPA, newPRake);
                _roofWireFrame.AddLine(hip0, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                _roofWireFrame.AddLine(hip1, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                var line = _roofWireFrame.AddLine(eave, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
                _moveEdgeIDs.Add(shouldMoveEdgeId);
                _roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
            }
            else if (extensionType == RoofType.Gable)
            {
                ridgePt = midPoint + offset;
                LineSeg eave0 = new LineSeg(newPA, ridgePt);
                LineSeg eave1 = new LineSeg(newPRake, ridgePt);
                var line = _roofWireFrame.AddLine(eave0, DUMMY_AREA_ID, RoofWireLineType.Edge);
                _roofWireFrame.AddLine(eave1, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
                _moveEdgeIDs.Add(shouldMoveEdgeId);
                _roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
            }
            else if (extensionType == RoofType.PartialHip)
            {
                LineSeg newEave = new LineSeg(newPA, newPRake);
                PointD newEaveCtr = newEave.GetMidPoint();
                // The partial-hip edge C-D is centered on the new eave, and both ends get the Z of
                // a plane through the midpoint, so they sit level.
                PointD newEaveVec = newEave.GetVectorXY() * moveDistance;
                newPC = newEaveCtr - newEaveVec;
                newPD = newEaveCtr + newEaveVec;
                ridgePt = midPoint + offset * 0.1;
                ridgePt = ridgePt.SetZ(midPoint.Z);
                PlaneEq tmpPE = new PlaneEq(midPoint, ridgePt - midPoint, a - midPoint);
                double newZ = tmpPE.GetZ(newPC.X, newPC.Y);
                newPC = newPC.SetZ(newZ);
                newPD = newPD.SetZ(newZ);
                _roofWireFrame.AddPointXY(newPC);
                _roofWireFrame.AddPointXY(newPD);
                ptIDC = _roofWireFrame.FindPointXYID(newPC, _curWireAreaID);
                ptIDD = _roofWireFrame.FindPointXYID(newPD, _curWireAreaID);
                LineSeg hip0 = new LineSeg(newPC, ridgePt);
                LineSeg hip1 = new LineSeg(newPD, ridgePt);
                LineSeg newHip = new LineSeg(newPC, newPD);
                LineSeg eave0 = new LineSeg(newPC, newPA);
                LineSeg eave1 = new LineSeg(newPD, newPRake);
                _roofWireFrame.AddLine(hip0, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                _roofWireFrame.AddLine(hip1, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                _roofWireFrame.AddLine(eave0, DUMMY_AREA_ID, RoofWireLineType.Edge);
                _roofWireFrame.AddLine(eave1, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var line = _roofWireFrame.AddLine(newHip, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
                _moveEdgeIDs.Add(shouldMoveEdgeId);
                _roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
                _moveVerts.Add(ptIDC);
                _moveVerts.Add(ptIDD);
            }
            _roofWireFrame.AddPointXY(ridgePt);
            LineSeg midPointLine = new LineSeg(ridgePt, midPoint);
            _roofWireFrame.AddLine(midPointLine, DUMMY_AREA_ID, RoofWireLineType.Ridge);
            var ridgePtID = _roofWireFrame.FindPointXYID(ridgePt, _curWireAreaID);
            var midPtID = _roofWireFrame.FindPointXYID(midPoint, _curWireAreaID);
            var newPAID = _roofWireFrame.FindPointXYID(newPA, _curWireAreaID);
            var newRakePtID = _roofWireFrame.FindPointXYID(newPRake, _curWireAreaID);
            var bPtID = _roofWireFrame.FindPointXYID(b, _curWireAreaID);
            var aPtID = _roofWireFrame.FindPointXYID(a, _curWireAreaID);
            var rakeFlashPtID = _roofWireFrame.FindPointXYID(rakeFlashPt, _curWireAreaID);
            var rakeMidPtID = _roofWireFrame.FindPointXYID(rakeMidPoint, _curWireAreaID);
            // Plane of the new side face through the ridge point and the two rake points.
            PlaneEq newEqn = new PlaneEq(ridgePt, newPRake - ridgePt, newRakePt - ridgePt);
            var allFaceIDs = _level.GetExistingFaceIds();
            if (extensionType == RoofType.PartialHip)
            {
                var ptIDs = new[] { rakeFlashPtID, newRakePtID, ptIDD, ridgePtID, midPtID, rakeMidPtID };
                CreateFaceFromPoints(origFace, newEqn, ptIDs, allFaceIDs);
                SktIDs curFaceIDs = face.PointIDs;
                // If b follows a in the face's point order, counting the wrap from last to first,
                // the new vertices go before b; otherwise after b, so the face's winding stays
                // consistent.
                if (curFaceIDs.GetNext(aPtID).Equals(bPtID) ||
                    (!curFaceIDs.GetNext(bPtID).Equals(aPtID) && curFaceIDs.GetLast().Equals(aPtID)))
                {
                    face.InsertPointBefore(newPAID, bPtID);
                    face.InsertPointAfter(ptIDC, newPAID);
                    face.InsertPointAfter(ridgePtID, ptIDC);
                    face.InsertPointAfter(midPtID, ridgePtID);
                }
                else
                {
                    face.InsertPointAfter(midPtID, bPtID);
                    face.InsertPointAfter(ridgePtID, midPtID);
                    face.InsertPointAfter(ptIDC, ridgePtID);
                    face.InsertPointAfter(newPAID, ptIDC);
                }
            }
            else
            {
                var ptIDs = new[] { rakeFlashPtID, newRakePtID, ridgePtID, midPtID, rakeMidPtID };
                CreateFaceFromPoints(origFace, newEqn, ptIDs, allFaceIDs);
                SktIDs curFaceIDs = face.PointIDs;
                if (curFaceIDs.GetNext(aPtID).Equals(bPtID) ||
                    (!curFaceIDs.GetNext(bPtID).Equals(aPtID) && curFaceIDs.GetLast().Equals(aPtID)))
                {
                    face.InsertPointBefore(newPAID, bPtID);
                    face.InsertPointAfter(ridgePtID, newPAID);
                    face.InsertPointAfter(midPtID, ridgePtID);
                }
                else
                {
                    face.InsertPointAfter(midPtID, bPtID);
                    face.InsertPointAfter(ridgePtID, midPtID);
                    face.InsertPointAfter(newPAID, ridgePtID);
                }
            }

            // Hip and partial-hip ends get a triangular end face; a gable has none.
            if (extensionType == RoofType.PartialHip)
            {
                var ptIDs = new[] { ptIDC, ptIDD, ridgePtID };
                PlaneEq endPlane = new PlaneEq(ridgePt, newPC - ridgePt, newPD - ridgePt);
                CreateFaceFromPoints(origFace, endPlane, ptIDs, allFaceIDs);
            }
            else if (extensionType == RoofType.Hip)
            {
                var ptIDs = new[] { newPAID, newRakePtID, ridgePtID };
                PlaneEq endPlane = new PlaneEq(ridgePt, newPA - ridgePt, newPRake - ridgePt);
                CreateFaceFromPoints(origFace, endPlane, ptIDs, allFaceIDs);
            }
            _moveVerts.Add(ridgePtID);
            _moveVerts.Add(newPAID);
            _moveVerts.Add(newRakePtID);
        }

        /// <summary>
        /// Builds a flat extension off a rake: the lower-ordered end and its partner are offset
        /// away from the drag side by a quarter of the edge length at the lower Z, joined to rake
        /// overhang points, and made into a five-point face oriented by the drag normal. The
        /// original rake stays in place.
        /// </summary>
        private bool SetupFlatRoofRake(RoofWireLine rwl, PointD point)
        {
            RoofWireFace origFace = _roofWireFrame.GetSingleFaceOfTwoPoints(rwl.Pt0Id, rwl.Pt1Id);
            if (origFace == null)
                return false;
            LineSeg origLine = _roofWireFrame.GetLineSeg(rwl);
            double movDist = GetMoveDistance(origLine);
            PointD faceLineP0 = origLine.P0;
            PointD faceLineP1 = origLine.P1;
            PointD norm = origLine.GetDragNormalXY(point);
            PointD intPtHeight;
            if (faceLineP0.Z > faceLineP1.Z)
            {
                intPtHeight = faceLineP0.SetZ(faceLineP1.Z);
                PointD tmpP = faceLineP1;
                faceLineP1 = faceLineP0;
                faceLineP0 = tmpP;
            }
            else
            {
                intPtHeight = faceLineP1.SetZ(faceLineP0.Z);
            }
            double tempZ = faceLineP0.Z;
            RoofWireFace origFaceWithProfile = ((RoofWireFrame)_originalRWF).GetFace(origFace.ID);
            PointD outDir = -norm;
            PointD offset = outDir * movDist;
            PointD newP0 = faceLineP0 + offset;
            PointD newP1 = faceLineP1 + offset;
            newP0 = newP0.SetZ(tempZ);
            newP1 = newP1.SetZ(tempZ);
            _roofWireFrame.AddPointXY(newP0);
            _roofWireFrame.AddPointXY(newP1);
            var rwdidIDS0 = _roofWireFrame.FindPointXYID(newP0, DUMMY_AREA_ID);
            var rwdidIDS1 = _roofWireFrame.FindPointXYID(newP1, DUMMY_AREA_ID);
            var rwdidIDF0 = _roofWireFrame.FindPointXYID(faceLineP0, DUMMY_AREA_ID);
            LineSeg eave = new LineSeg(newP0, newP1);
            _roofWireFrame.AddLine(eave, DUMMY_AREA_ID, RoofWireLineType.Edge);

            PointD rakeOverhang = outDir * DimDefs.DefaultRakeOverhang;
            PointD rakePt0 = intPtHeight - rakeOverhang;
            PointD rakePt1 = faceLineP0 - rakeOverhang;
            _roofWireFrame.AddPointXY(rakePt0);
            _roofWireFrame.AddPointXY(rakePt1);
            var rakeID1 = _roofWireFrame.FindPointXYID(rakePt1, DUMMY_AREA_ID);
            var rakeID0 = _roofWireFrame.FindPointXYID(rakePt0, DUMMY_AREA_ID);
            LineSeg rakeEdge0 = new LineSeg(rakePt0, rakePt1);
            _roofWireFrame.AddLine(rakeEdge0, DUMMY_AREA_ID, RoofWireLineType.Edge);
            LineSeg rakeEdge1 = new LineSeg(rakePt1, faceLineP0);
            LineSeg hip0 = new LineSeg(faceLineP0, newP0);
            LineSeg hip1 = new LineSeg(rakePt0, newP1);
            _roofWireFrame.AddLine(rakeEdge1, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(hip0, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(hip1, DUMMY_AREA_ID, RoofWireLineType.Edge);

            var allFaceIDs = _level.GetExistingFaceIds();

            SktID[] ptIDs = new[] { rwdidIDS1, rwdidIDS0, rwdidIDF0, rakeID1, rakeID0 };
            PlaneEq polyPlane = new PlaneEq(rakePt0, newP0 - rakePt0, rakePt1 - rakePt0);
            return CreateFaceFromPoints(origFaceWithProfile, polyPlane, ptIDs, allFaceIDs, norm);
        }
        /// <summary>
        /// Builds a flat extension off an eave: a parallel edge a quarter of the length away
        /// becomes the new moving edge, and the old edge is re-added as RakeWallLine on a Deck
        /// face, else RakeLine. The four points form a new face oriented by the drag normal.
        /// </summary>
        private bool SetupFlatRoofEave(RoofWireLine rwl, PointD point)
        {
            if (rwl == null)
                return false;
            RoofWireFace origFace = _roofWireFrame.GetSingleFaceOfTwoPoints(rwl.Pt0Id, rwl.Pt1Id);
            if (origFace == null)
                return false;
            LineSeg origLine = _roofWireFrame.GetLineSeg(rwl);
            double movDist = GetMoveDistance(origLine);
            PointD faceLineP0 = origLine.P0;
            PointD faceLineP1 = origLine.P1;
            PointD norm = origLine.GetDragNormalXY(point);
            double tempZ = faceLineP0.Z;
            RoofWireFace origFaceWithProfile = _originalRWF.GetFace(origFace.ID);
            PointD offset = -norm * movDist;
            PointD newP0 = faceLineP0 + offset;
            PointD newP1 = faceLineP1 + offset;
            newP0 = newP0.SetZ(tempZ);
            newP1 = newP1.SetZ(tempZ);
            _roofWireFrame.AddPointXY(newP0);
            _roofWireFrame.AddPointXY(newP1);
            var rwdidIDS0 = _roofWireFrame.FindPointXYID(newP0, DUMMY_AREA_ID);
            var rwdidIDS1 = _roofWireFrame.FindPointXYID(newP1, DUMMY_AREA_ID);
            var rwdidIDF0 = _roofWireFrame.FindPointXYID(faceLineP0, DUMMY_AREA_ID);
            var rwdidIDF1 = _roofWireFrame.FindPointXYID(faceLineP1, DUMMY_AREA_ID);
            LineSeg hip0 = new LineSeg(faceLineP0, newP0);
            LineSeg hip1 = new LineSeg(faceLineP1, newP1);
            LineSeg eave = new LineSeg(newP0, newP1);
            var line = _roofWireFrame.AddLine(eave, DUMMY_AREA_ID, RoofWireLineType.Edge);

            _roofWireFrame.DeleteWireLine(rwl.ID, false, false);
            var newLineType = origFace.IsOn(Spec.Deck) ? RoofWireLineType.RakeWallLine : RoofWireLineType.RakeLine;
            _roofWireFrame.AddLine(origLine, DUMMY_AREA_ID, newLineType);
            _roofWireFrame.AddLine(hip0, DUMMY_AREA_ID, RoofWireLineType.Edge);
            _roofWireFrame.AddLine(hip1, DUMMY_AREA_ID, RoofWireLineType.Edge);

            _moveEdgeID = line.ID;

            var allFaceIDs = _level.GetExistingFaceIds();

            SktID[] ptIDs = new[] { rwdidIDS1, rwdidIDS0, rwdidIDF0, rwdidIDF1 };
            PlaneEq polyPlane = new PlaneEq(faceLineP0, newP0 - faceLineP0, faceLineP1 - faceLineP0);
            return CreateFaceFromPoints(origFaceWithProfile, polyPlane, ptIDs, allFaceIDs, norm);
        }

        /// <summary>
        /// Extends the roof off an Edge or None line. Rakes and flat types have their own builders.
        /// Otherwise a peak height comes from the face slope, or a neighbor's slope, and the peak
        /// point is validated and projected onto the face. The edge is replaced by two eave pieces
        /// through the peak, and CompleteEaveOverbuild builds the rest on the side opposite the
        /// drag normal.
        /// </summary>
        private bool MoveEdgeAndCreateExtension(SktID edgeID, PointD point, RoofType extensionType)
	    {
            RoofWireLine rwl = GetRoofWireLine(edgeID);
            if (rwl == null || (rwl.LineType != RoofWireLineType.Edge && rwl.LineType != RoofWireLineType.None))
                return false;
            if (rwl.IsRake)
                return MoveRakeEdgeAndCopy(edgeID, point, rwl, extensionType);
            
            if (extensionType == RoofType.Flat)
                return SetupFlatRoofEave(rwl, point);
            
            LineSeg origLine = _roofWireFrame.GetLineSeg(rwl);
	        PointD lineMidPoint = origLine.GetMidPoint();
            PointD faceLineP0 = origLine.P0;
            PointD faceLineP1 = origLine.P1;
	        RoofWireFace origFace = _roofWireFrame.GetSingleFaceOfTwoPoints(rwl.Pt0Id, rwl.Pt1Id);
	        if (origFace == null)
	            return false;
	        RoofWireFace origFaceWithProfile = ((RoofWireFrame)_originalRWF).GetFace(origFace.ID);
	        RoofWireLines connectedLines0 = new RoofWireLines(_roofWireFrame.GetLinesByPoint(rwl.Pt0Id));
	        RoofWireLines connectedLines1 = new RoofWireLines(_roofWireFrame.GetLinesByPoint(rwl.Pt1Id));
            bool pt0SharesHip = false;
	        bool pt1SharesHip = false;
	        bool inheritSlope = false;
	        RoofWireLine shareEdgeHip = null;
	        
            PlaneEq pe = origFace.FacePlaneEq;
	        double grade = pe.GetSlopeSKU();
	        var degrees = 90 - pe.GetSlopeDegrees();
            GetFaceGradesAndSharedHip(connectedLines0, connectedLines1, origFace, rwl, faceLineP0, faceLineP1,
                ref shareEdgeHip, ref pt0SharesHip, ref pt1SharesHip, ref inheritSlope, ref grade, ref degrees);

            double midDistFromP0 = faceLineP0.Distance(lineMidPoint);
            double radian = Angle.DegToRad(degrees);
            // With degrees = 90 minus slope, a 30 degree slope and a 10-foot distance to the
            // midpoint give 10/tan(60) ≈ 5.77 feet above the midpoint's Z.
            double moveDistance = midDistFromP0 / Math.Tan(radian) + lineMidPoint.Z;

            PointD intPtHeight = lineMidPoint.SetZ(moveDistance);
            PointD norm = origLine.GetDragNormalXY(point);
            PointD intersectPt;
            if (!pe.LineIntersect(norm, intPtHeight, out intersectPt))
                return false;
	        double movDist = GetMoveDistance(origLine);
	        RoofWireLines linesOnface = _roofWireFrame.WireLines;
	        //Validate new sections
	        LineSeg tmpLine = new LineSeg(intPtHeight, intersectPt);
	        PointD newOverhang = tmpLine.GetVectorXY();
	        PointD newPoint;
	        if (!GetValidatedIntersectPt(linesOnface, intersectPt, newOverhang, faceLineP0, faceLineP1,
                tmpLine.GetLengthXY(), movDist, out newPoint))
		        return false;
	        // Sharing the hip at P0 holds only if the validated point is the first intersection
	        // itself, with no step-back.
	        if (shareEdgeHip != null && pt0SharesHip)
		        pt0SharesHip = intersectPt.IsEqualByDistanceXY(newPoint);
	        LineSeg upperEave = new LineSeg(faceLineP0, newPoint);
	        LineSeg lowerEave = new LineSeg(faceLineP1, newPoint);
            PlaneEq pe2 = origFace.FacePlaneEq;
            // The eave pieces are rebuilt after the peak point is projected onto the face plane.
            newPoint = newPoint.ProjectZToPlane(ref pe2);
			upperEave = new LineSeg(faceLineP0, newPoint);
			lowerEave = new LineSeg(faceLineP1, newPoint);
			_roofWireFrame.DeleteWireLine(edgeID, false, false);
            _roofWireFrame.AddPointXY(newPoint);
            // Without a hip shared at P0, the eave is rebuilt through the peak as one run and both
            // sharing flags are cleared.
            if (shareEdgeHip == null || !pt0SharesHip)
            {
                var eavePoints = new List<PointD> { faceLineP0, newPoint, faceLineP1 };
                SktID newLinePtID;
                _roofWireFrame.AddLines(eavePoints, _curWireAreaID, RoofWireLineType.Edge, RoofWireLineType.Edge, 1, rwl.Overhang, out newLinePtID);
                pt1SharesHip = pt0SharesHip = false;
			}
			if (pt1SharesHip)
				_roofWireFrame.AddLine(lowerEave, _curWireAreaID, RoofWireLineType.Edge);
			if (pt0SharesHip)
				_roofWireFrame.AddLine(upperEave, _curWireAreaID, RoofWireLineType.Edge);
			var tempPt = -norm;
			return CompleteEaveOverbuild(origFace, origFaceWithProfile, newPoint, 
                faceLineP0, faceLineP1, tempPt, movDist, extensionType, pt0SharesHip, pt1SharesHip, shareEdgeHip);
		}

		/// <summary>
		/// With create set, adds a side face from the intersection, midpoint, offset end and
		/// original end, plus the pivot for a partial hip; otherwise reshapes the faces around the
		/// shared hip. Returns false when origFace is null or the reshaping fails.
		/// </summary>
		private bool CreateOrUpdateEaveExtensionFace(RoofWireFace face, RoofWireFace origFace,
			PointD intersectPt, PointD midPt, PointD endEdgePt, PointD innerEdgePt, PointD pivotPt,
            RoofType extensionType, bool create, 
			ICollection<SktFaceID> allFaceIDs, RoofWireLine sharedLine)
		{
			if (origFace == null) return false;
			var ptID0 = _roofWireFrame.FindPointXYID(intersectPt, _curWireAreaID);
			var ptID1 = _roofWireFrame.FindPointXYID(midPt, _curWireAreaID);
			var ptID2 = _roofWireFrame.FindPointXYID(endEdgePt, _curWireAreaID);
			var ptID3 = _roofWireFrame.FindPointXYID(innerEdgePt, _curWireAreaID);
			if (create)
			{
                SktID[] ptIDs;
                if (extensionType == RoofType.PartialHip)
                {
                    var ptID4 = _roofWireFrame.FindPointXYID(pivotPt, _curWireAreaID);
                    ptIDs = new[] {ptID0, ptID1, ptID4, ptID2, ptID3};
                }
                else
                {
                    ptIDs = new[] { ptID0, ptID1, ptID2, ptID3 };
                }
                PlaneEq newPE = new PlaneEq(intersectPt, midPt - intersectPt, endEdgePt - intersectPt);
                CreateFaceFromPoints(origFace, newPE, ptIDs, allFaceIDs);
            }
            else
            {
                if (extensionType == RoofType.PartialHip)
                {
                    var ptID4 = _roofWireFrame.FindPointXYID(pivotPt, _curWireAreaID);
                    return CreatePartialHipWithSharedHip(face, sharedLine, ptID3, ptID2, ptID4, ptID1, ptID0);
                }
                return CreateNewFaceOffOfFaceWithSharedHip(face, sharedLine, ptID3, ptID2, ptID1, ptID0);
			}
		    return true;
		}

        /// <summary>
        /// Offsets a and b by norm times moveDistance, builds gable, hip or partial-hip lines to a
        /// new midpoint joined by a ridge to intersectPt, adds side faces, and adds the top face
        /// only when shared-hip updates succeeded. Returns whether they did.
        /// </summary>
        private bool CompleteEaveOverbuild(RoofWireFace face, RoofWireFace origFace, PointD intersectPt, 
            PointD a, PointD b, PointD norm, double moveDistance, RoofType extensionType,
			bool ptASharesHip, bool ptBSharesHip, RoofWireLine sharedHip)
		{
			LineSeg l0 = new LineSeg(a, norm, moveDistance);
			LineSeg l1 = new LineSeg(b, norm, moveDistance);
			PointD offset = norm * moveDistance;
			PointD newPA = a + offset;
			PointD newPB = b + offset;
			_roofWireFrame.AddPointXY(newPA);
			_roofWireFrame.AddPointXY(newPB);
			var ptIDA = _roofWireFrame.FindPointXYID(newPA, _curWireAreaID);
			var ptIDB = _roofWireFrame.FindPointXYID(newPB, _curWireAreaID);
			PointD midPoint = PointD.GetMidPoint(a, b);
			_moveEdgeIDs = new List<SktID>();
			_moveVerts = new List<SktID>();
			PointD newPC = default(PointD);
            PointD newPD = default(PointD);
			SktID ptIDC = 0;
			SktID ptIDD = 0;
			if (extensionType == RoofType.Gable)
			{
				// For a gable the midpoint follows the offset but keeps the intersection's height.
				midPoint += offset;
                midPoint = midPoint.SetZ(intersectPt.Z);
				LineSeg hipToMid = new LineSeg(newPA, midPoint);
				LineSeg hip = new LineSeg(newPB, midPoint);
				var line = _roofWireFrame.AddLine(hipToMid, DUMMY_AREA_ID, RoofWireLineType.Edge);
				var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
                _roofWireFrame.AddLine(hip, DUMMY_AREA_ID, RoofWireLineType.Edge);
				_moveEdgeIDs.Add(shouldMoveEdgeId);
				_roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
			}
            else if (extensionType == RoofType.Hip)
            {
                midPoint = intersectPt + offset;
                LineSeg hip0 = new LineSeg(newPA, midPoint);
                LineSeg hip1 = new LineSeg(newPB, midPoint);
                LineSeg eave = new LineSeg(newPA, newPB);
                _roofWireFrame.AddLine(hip0, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                _roofWireFrame.AddLine(hip1, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                var line = _roofWireFrame.AddLine(eave, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
                _moveEdgeIDs.Add(shouldMoveEdgeId);
                _roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
            }
            else if (extensionType == RoofType.PartialHip)
			{
				LineSeg lineAB = new LineSeg(newPA, newPB);
				PointD lineABMid = lineAB.GetMidPoint();
                PointD lineABVec = lineAB.GetVectorXY() * moveDistance;
				newPC = lineABMid - lineABVec;
				newPD = lineABMid + lineABVec;
                midPoint = lineABMid - offset;
                midPoint = midPoint.SetZ(intersectPt.Z);
                PlaneEq tmpPE = new PlaneEq(intersectPt, midPoint - intersectPt, a - intersectPt);
                double newZ = tmpPE.GetZ(newPC.X, newPC.Y);
                newPC = newPC.SetZ(newZ);
                newPD = newPD.SetZ(newZ);
                _roofWireFrame.AddPointXY(newPC);
				_roofWireFrame.AddPointXY(newPD);
				ptIDC = _roofWireFrame.FindPointXYID(newPC, _curWireAreaID);
				ptIDD = _roofWireFrame.FindPointXYID(newPD, _curWireAreaID);
				LineSeg hipToMidC = new LineSeg(newPC, midPoint);
				LineSeg hipToMidD = new LineSeg(newPD, midPoint);
				LineSeg newHip = new LineSeg(newPC, newPD);
                LineSeg eave0 = new LineSeg(newPC, newPA);
                LineSeg eave1 = new LineSeg(newPD, newPB);
                _roofWireFrame.AddLine(hipToMidC, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
				_roofWireFrame.AddLine(hipToMidD, DUMMY_AREA_ID, RoofWireLineType.HipRidge);
                _roofWireFrame.AddLine(eave0, DUMMY_AREA_ID, RoofWireLineType.Edge);
                _roofWireFrame.AddLine(eave1, DUMMY_AREA_ID, RoofWireLineType.Edge);
                var line = _roofWireFrame.AddLine(newHip, DUMMY_AREA_ID, RoofWireLineType.Edge);
				var shouldMoveEdgeId = (SktID)(line?.ID ?? 0);
				_moveEdgeIDs.Add(shouldMoveEdgeId);
				_roofWireFrame.SetLineSnapIgnorePoints(shouldMoveEdgeId);
                _moveVerts.Add(ptIDC);
                _moveVerts.Add(ptIDD);
            }
			
			_roofWireFrame.AddPointXY(midPoint);
			LineSeg newRidgeLine = new LineSeg(midPoint, intersectPt);

			SktID ptIDMiddle = _roofWireFrame.FindPointXYID(midPoint, _curWireAreaID);
			_moveVerts.Add(ptIDMiddle);
			_moveVerts.Add(ptIDA);
			_moveVerts.Add(ptIDB);
			_roofWireFrame.AddLine(newRidgeLine, DUMMY_AREA_ID, RoofWireLineType.Ridge);
			var allFaceIDs = _level.GetExistingFaceIds();
			var createFaces = true;
			// An end without a shared hip gets a new edge from the original point to its offset
			// and a new side face; an end with one reshapes the existing faces.
			if (!ptASharesHip)
			{
				_roofWireFrame.AddLine(l0, DUMMY_AREA_ID, RoofWireLineType.Edge);
				CreateOrUpdateEaveExtensionFace(face, origFace, intersectPt, midPoint, newPA, a, newPC, extensionType, true,
					allFaceIDs, null);
			}
			else
			{
				createFaces = CreateOrUpdateEaveExtensionFace(face, origFace, intersectPt, midPoint, newPA, a, newPC, extensionType, false,
					allFaceIDs, sharedHip) && createFaces;
			}
			if (!ptBSharesHip)
			{
				_roofWireFrame.AddLine(l1, DUMMY_AREA_ID, RoofWireLineType.Edge);
				CreateOrUpdateEaveExtensionFace(face, origFace, intersectPt, midPoint, newPB, b, newPD, extensionType, true,
					allFaceIDs, null);
			}
			else
			{
				createFaces = CreateOrUpdateEaveExtensionFace(face, origFace, intersectPt, midPoint, newPB, b, newPD, extensionType, false,
					allFaceIDs, sharedHip) && createFaces;
			}
			if (createFaces)
			{
				//top face
                if (extensionType == RoofType.PartialHip)
                {
                    var ptIDs = new[] { ptIDC, ptIDD, ptIDMiddle };
                    PlaneEq newPE = new PlaneEq(midPoint, newPC - midPoint, newPD - midPoint);
                    CreateFaceFromPoints(origFace, newPE, ptIDs, allFaceIDs);
                }
                else if(extensionType == RoofType.Hip)
				{
					var ptIDs = new[] { ptIDA, ptIDB, ptIDMiddle };
					PlaneEq newPE = new PlaneEq(midPoint, newPA - midPoint, newPB - midPoint);
					CreateFaceFromPoints(origFace, newPE, ptIDs, allFaceIDs);
				}
			}
			return createFaces;
		}

        /// <summary>
        /// Needs at least three point IDs. Takes the first face ID from 1 up that is not in
        /// allFaceIDs, adds the face, then records the ID so later faces in the same build get
        /// different ones.
        /// </summary>
        private bool CreateFaceFromPoints(RoofWireFace origFace, PlaneEq planeEq, SktID[] pointIds, ICollection<SktFaceID> allFaceIDs)
        {
            if (pointIds == null || pointIds.Length < 3)
                return false;
            var ptIDs = new SktIDs(pointIds);
            SktFaceID faceId = (SktFaceID)1;
            _level.GetUniqueFaceID(allFaceIDs, ref faceId);
            _roofWireFrame.AddFace(ptIDs, planeEq, faceId, origFace);
            allFaceIDs.Add(faceId);
            return true;
        }

        /// <summary>
        /// After a face is created, finds it by the last ID in allFaceIDs and sets its Orientation;
        /// false if creation or lookup fails.
        /// </summary>
        private bool CreateFaceFromPoints(RoofWireFace origFace, PlaneEq planeEq, SktID[] pointIds, ICollection<SktFaceID> allFaceIDs, PointD orientation)
		{
		    if (CreateFaceFromPoints(origFace, planeEq, pointIds, allFaceIDs))
		    {
                var id = allFaceIDs.Last();
                var face = _roofWireFrame.GetFaceByFaceID(id);
                if (face != null)
                {
                    face.Orientation = orientation;
                    return true;
                }
            }
            return false;
		}

        /// <summary>
        /// Finds a HipRidge at P0, else at P1, and for a hip at P1 checks the angle to an Edge at
        /// P1. An acute angle (dot above 0.01) fails, an obtuse one drops the sharing, and a right
        /// angle keeps it and takes grade and degrees from another face at P1.
        /// </summary>
        private bool GetFaceGradesAndSharedHip(RoofWireLines pt0Connections, RoofWireLines pt1Connections,
            RoofWireFace face, RoofWireLine line, PointD a, PointD b,
            ref RoofWireLine sharedHip, ref bool ptASharesHip, ref bool ptBSharesHip, ref bool inheritOtherFaceSlope, ref double grade, ref double degrees)
        {
            if (pt0Connections == null || pt1Connections == null || face == null || line == null)
                return false;
            foreach (var rwl in (IEnumerable<RoofWireLine>)pt0Connections)
            {
                if (rwl.LineType == RoofWireLineType.HipRidge)
                {
                    sharedHip = rwl;
                    ptASharesHip = true;
                    break;
                }
            }
            if (sharedHip == null)
            {
                foreach (var rwl in (IEnumerable<RoofWireLine>)pt1Connections)
                {
                    if (rwl.LineType == RoofWireLineType.HipRidge)
                    {
                        sharedHip = rwl;
                        ptBSharesHip = true;
                        break;
                    }
                }
            }
            if (ptBSharesHip)
            {
                pt1Connections.Remove(line);
                // If P1 has no other Edge line, a temporary line stands in as the basis.
                var astraySlopeBasisLine = _roofWireFrame.Manager.CreateTempObject<RoofWireLine>();
                foreach (var tmpLine in (IEnumerable<RoofWireLine>)pt1Connections)
                {
                    if (tmpLine.LineType != RoofWireLineType.Edge)
                        continue;
                    astraySlopeBasisLine = tmpLine;
                    break;
                }

                SktID insertPointIndex = (sharedHip.Pt1Id == line.Pt1Id) ? sharedHip.Pt1Id : sharedHip.Pt0Id;
                SktID detachPointIndex = astraySlopeBasisLine.Pt1Id == insertPointIndex
                    ? astraySlopeBasisLine.Pt0Id
                    : astraySlopeBasisLine.Pt1Id;
                var detachPoint = _roofWireFrame.GetPointXY(detachPointIndex);
                var normVecAB = PointD.NormalizedVectorXY(b, a);
                var normVecBTemp = PointD.NormalizedVectorXY(b, detachPoint);
                var isEaveObtuse = PointD.DotProductXY(normVecAB, normVecBTemp);
                if (isEaveObtuse.GT0(0.01))
                    return false;
                if (isEaveObtuse.LT0(0.01))
                {
                    sharedHip = null;
                    ptBSharesHip = false;
                }
                else
                {
                    inheritOtherFaceSlope = true;
                }
            }
            if (inheritOtherFaceSlope)
            {
                var facesAtPt = _roofWireFrame.FindFaces(line.Pt1Id);
                foreach (var rwf in (IEnumerable<RoofWireFace>)facesAtPt)
                {
                    if (rwf.ID != face.ID)
                    {
                        var pe = rwf.FacePlaneEq;
                        grade = pe.GetSlopeSKU();
                        degrees = 90 - pe.GetSlopeDegrees();
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reshapes the face across the shared hip: the hip's endPt end moves to intPt, the face
        /// below gets intPt, midPt and endPtNorm spliced in its winding order, its lines at endPt
        /// move to endPtNorm, and the current face swaps endPt for intPt.
        /// </summary>
        private bool CreateNewFaceOffOfFaceWithSharedHip(RoofWireFace face, RoofWireLine sharedHip,
            SktID endPt, SktID endPtNorm, SktID midPt, SktID intPt)
        {
            if (face == null || sharedHip == null)
                return false;
            var faceBelow =
                _roofWireFrame.GetFacesOfTwoPoints(sharedHip.Pt0Id, sharedHip.Pt1Id).FirstOrDefault(
                    rwf => rwf.ID != face.ID);
            if (faceBelow == null)
                return false;

            //adjust existing hip lines
            SktID ptIDIndex;
            // The other end of the hip decides which way the face below's point order runs.
            if (sharedHip.Pt0Id == endPt)
            {
                sharedHip.Pt0Id = intPt;
                ptIDIndex = sharedHip.Pt1Id;
            }
            else
            {
                sharedHip.Pt1Id = intPt;
                ptIDIndex = sharedHip.Pt0Id;
            }

            //adjust below face
            SktIDs facePts = faceBelow.PointIDs;
            if (facePts.GetNext(ptIDIndex).Equals(endPt) || (facePts.GetLast() == ptIDIndex && facePts[0] == endPt))
            {
                faceBelow.InsertPointBefore(intPt, endPt);
                faceBelow.InsertPointAfter(midPt, intPt);
                faceBelow.InsertPointAfter(endPtNorm, midPt);
            }
            else
            {
                faceBelow.InsertPointAfter(endPtNorm, endPt);
                faceBelow.InsertPointAfter(midPt, endPtNorm);
                faceBelow.InsertPointAfter(intPt, midPt);
            }
            faceBelow.GetLinesByPt(_roofWireFrame, endPt).ReplacePtInLines(endPt, endPtNorm);
            faceBelow.RemovePoint(endPt);

            //adjust current face
            face.InsertPointAfter(intPt, endPt);
            face.RemovePoint(endPt);
            
			return true;
		}
        
		/// <summary>
		/// Same reshaping as the hip-sharing face case, with hipPt spliced between midPt and
		/// endPtNorm for a partial hip.
		/// </summary>
		private bool CreatePartialHipWithSharedHip(RoofWireFace face, RoofWireLine sharedHip, 
            SktID endPt, SktID endPtNorm, SktID hipPt, SktID midPt, SktID intPt)
        {
            if (face == null || sharedHip == null)
                return false;
            var faceBelow = 
                _roofWireFrame.GetFacesOfTwoPoints(sharedHip.Pt0Id, sharedHip.Pt1Id).FirstOrDefault(
                    rwf => rwf.ID != face.ID);
            if (faceBelow == null)
                return false;

            //adjust existing hip lines
            SktID ptIDIndex;
            if (sharedHip.Pt0Id == endPt)
            {
                sharedHip.Pt0Id = intPt;
                ptIDIndex = sharedHip.Pt1Id;
            }
            else
            {
                sharedHip.Pt1Id = intPt;
                ptIDIndex = sharedHip.Pt0Id;
            }

            //adjust below face
            SktIDs facePts = faceBelow.PointIDs;
            if (facePts.GetNext(ptIDIndex).Equals(endPt) || (facePts.GetLast() == ptIDIndex && facePts[0] == endPt))
            {
                faceBelow.InsertPointBefore(intPt, endPt);
                faceBelow.InsertPointAfter(midPt, intPt);
                faceBelow.InsertPointAfter(hipPt, midPt);
                faceBelow.InsertPointAfter(endPtNorm, hipPt);
            }
            else
            {
                faceBelow.InsertPointAfter(endPtNorm, endPt);
                faceBelow.InsertPointAfter(hipPt, endPtNorm);
                faceBelow.InsertPointAfter(midPt, hipPt);
                faceBelow.InsertPointAfter(intPt, midPt);
            }
            faceBelow.GetLinesByPt(_roofWireFrame, endPt).ReplacePtInLines(endPt, endPtNorm);
            faceBelow.RemovePoint(endPt);
            
            //adjust current face
            face.InsertPointAfter(intPt, endPt);
            face.RemovePoint(endPt);
			
			return true;
		}

		/// <summary>
		/// Tries sliding the edge's ends along their best neighbors. If that is not possible,
		/// wire-mode lines are refused, and other lines move their ends along perpendiculars.
		/// Returns false only for a missing line or a refused wire-mode line.
		/// </summary>
		public bool MoveEdgeInSkyNet(SktID edgeID, ref PointD point)
		{
            RoofWireLine line = _roofWireFrame.GetByID<RoofWireLine>(edgeID);
            if (line == null)
                return false;
            if (MoveEdgeAlongBestNeighborsAndHandled(line, point))
                return true;
            if (RoofWireFrame2.IsWireMode(line)) //do not do it being in wire mode
                return false;
            MoveEdgeInSkyNet(line, point);
            return true;
		}
		/// <summary>
		/// Each end slides along a perpendicular through its current position onto the line through
		/// point parallel to the edge; an edge from (0,0) to (10,0) dragged to (3,4) ends at (0,4)
		/// and (10,4).
		/// </summary>
		private void MoveEdgeInSkyNet(RoofWireLine rwl, PointD point)
		{
			//get line vector
			PointD ptA = _roofWireFrame.GetPointXY(rwl.Pt0Id);
			PointD ptB = _roofWireFrame.GetPointXY(rwl.Pt1Id);
			LineSeg lineSeg = new LineSeg(ptA, ptB);
			PointD vecLine = lineSeg.GetVectorXY();
			PointD vecNorm = vecLine.RotateXY90();
			LineSeg moveLine = new LineSeg(point, vecLine, 5 * Length.FOOT); 
			LineSeg ptALine = new LineSeg(ptA, vecNorm, 5 * Length.FOOT);
			LineSeg ptBLine = new LineSeg(ptB, vecNorm, 5 * Length.FOOT);
			LineSeg extALine = moveLine.ExtendLarge(), extPtALine = ptALine.ExtendLarge(), extPtBLine = ptBLine.ExtendLarge();
			uint info;
			bool isEqual;
			PointD newPoint;
			if (extALine.IntersectsXY(extPtALine, out info, out isEqual, out newPoint))
				_roofWireFrame.SetPointXY(rwl.Pt0Id, newPoint);
			if (extALine.IntersectsXY(extPtBLine, out info, out isEqual, out newPoint))
				_roofWireFrame.SetPointXY(rwl.Pt1Id, newPoint);
		}
        private bool MoveEdgeAlongBestNeighborsAndHandled(RoofWireLine line, PointD point)
		{
			return MoveEdgeAlongBestNeighborsAndHandled(line, point, false);
		}
		/// <summary>
		/// Needs an Edge or Flash line and a usable neighbor at each end. With test set it only
		/// reports that; otherwise each end becomes the crossing of its extended neighbor with the
		/// line through point parallel to the edge, so the ends slide along the neighbors.
		/// </summary>
		private bool MoveEdgeAlongBestNeighborsAndHandled(RoofWireLine rwl, PointD point, bool test)
		{
			if (rwl.LineType != RoofWireLineType.Edge &&
				rwl.LineType != RoofWireLineType.Edge &&
				rwl.LineType != RoofWireLineType.Flash)
				return false;
			RoofWireLine line0;
			RoofWireLine line1;
			PickBestNeighbors(rwl, out line0, out line1);
			if (line0 == null || line1 == null)
				return false;
			if (test)
				return true;
			PointD oldLinePt0 = _roofWireFrame.GetPointXY(rwl.Pt0Id);
			PointD oldLinePt1 = _roofWireFrame.GetPointXY(rwl.Pt1Id);
			PointD vectorOfOldLine = new LineSeg(oldLinePt0, oldLinePt1).GetVectorXY();
			LineSeg extendedMoveLineVector = new LineSeg(point, vectorOfOldLine, 5 * Length.FOOT);
			PointD finalLine0Pt0 = _roofWireFrame.GetPointXY(line0.Pt0Id);
			PointD finalLine0Pt1 = _roofWireFrame.GetPointXY(line0.Pt1Id);
			PointD finalLine1Pt0 = _roofWireFrame.GetPointXY(line1.Pt0Id);
            PointD finalLine1Pt1 = _roofWireFrame.GetPointXY(line1.Pt1Id);
			LineSeg finalLine0 = new LineSeg(finalLine0Pt0, finalLine0Pt1);
			LineSeg finalLine1 = new LineSeg(finalLine1Pt0, finalLine1Pt1);
			LineSeg extendedLMLVector = extendedMoveLineVector.ExtendLarge(), extendedNeighbor0 = finalLine0.ExtendLarge(), extendedNeighbor1 = finalLine1.ExtendLarge();
			uint info;
			bool isEqual;
			PointD newPoint;
			if (extendedLMLVector.IntersectsXY(extendedNeighbor0, out info, out isEqual, out newPoint))
				_roofWireFrame.SetPointXY(rwl.Pt0Id, newPoint);
			if (extendedLMLVector.IntersectsXY(extendedNeighbor1, out info, out isEqual, out newPoint))
				_roofWireFrame.SetPointXY(rwl.Pt1Id, newPoint);
			return true;
		}

        /// <summary>
        /// The neighbor at Pt1 is looked up only when Pt0 has one.
        /// </summary>
        private void PickBestNeighbors(RoofWireLine line, out RoofWireLine line0, out RoofWireLine line1)
		{
            line0 = PickBestNeighbor(line, line != null ? line.Pt0Id : 0);
            line1 = line0 != null ? PickBestNeighbor(line, line.Pt1Id) : null;
		}
        /// <summary>
        /// Returns the single line at ptid the edge can slide along: any RakeLine, HipRidge or
        /// RakeWallLine there gives null. Only None, Ridge, Edge and Flash are kept, narrowed to
        /// the edges of the one face bordering line when more than one remains. A zero-length or
        /// parallel result is rejected.
        /// </summary>
        private RoofWireLine PickBestNeighbor(RoofWireLine line, SktID ptid)
		{
			if (line == null)
				return null;
            var lines0 = new RoofWireLines(_roofWireFrame.GetLinesByPoint(ptid));
			lines0.Remove(line);
			for (int i = lines0.Count - 1; i >= 0; i--)
			{
				var lineType = lines0[i].LineType;
				if (lineType == RoofWireLineType.RakeLine || 
					lineType == RoofWireLineType.HipRidge ||
					lineType == RoofWireLineType.RakeWallLine)
					return null;
				switch (lineType)
				{
					case RoofWireLineType.None:
					case RoofWireLineType.Ridge:
						continue;
				}
				switch (lineType)
				{
					case RoofWireLineType.Edge:
						continue;
				}
				if (lineType != RoofWireLineType.Flash)
					lines0.RemoveAt(i);
			}
			if (lines0.Count != 1)
			{
				var rwfs = _roofWireFrame.GetFaces();
				if (!rwfs.Any())
					return null;
                var orgRwfAtLine = new RoofWireFaces();
				WireArea.FindFacesByEdge<RoofWireFace>(rwfs, _roofWireFrame, line, orgRwfAtLine);
				if (orgRwfAtLine.Count != 1)
					return null;
				var orgRwf = _roofWireFrame.FindFaceEdges(orgRwfAtLine[0]);
				for (int i = lines0.Count - 1; i >= 0; i--)
				{
					if (orgRwf.Contains(lines0[i]) == false)
					{
						lines0.RemoveAt(i);
					}
				}
				if (lines0.Count != 1)
					return null;
			}
			var line0 = lines0[0];
			var v0 = _roofWireFrame.GetPointXY(line.Pt1Id) - _roofWireFrame.GetPointXY(line.Pt0Id);
			var v1 = _roofWireFrame.GetPointXY(line0.Pt1Id) - _roofWireFrame.GetPointXY(line0.Pt0Id);
			double m0 = v0.MagnitudeXY;
            double m1 = v1.MagnitudeXY;
			if (m0.EQ0() || m1.EQ0())
				return null;
			var nv0 = v0.NormalizeXY();
		    var nv1 = v1.NormalizeXY();
			if (PointD.CrossProductXY(nv0, nv1).EQ0())
				return null;
			return line0;
		}
		/// <summary>
		/// In a wire-mode frame, moves a non-Edge line shared by at least two faces by translating
		/// both endpoints by the perpendicular offset from the line to point.
		/// </summary>
		private bool MoveEdgeRWF2Editing(SktID edgeID, PointD point)
		{
			if (!(_roofWireFrame is RoofWireFrame2))
				return false;
			var line = GetRoofWireLine(edgeID);
			if (line == null || line.LineType == RoofWireLineType.Edge)
				return false;
			var wareas = _roofWireFrame.GetFacesOfTwoPoints(line.Pt0Id, line.Pt1Id);
			if (wareas == null || wareas.Count < 2)
				return false;
			var pt0 = _roofWireFrame.GetPoint(line.Pt0Id);
			var pt1 = _roofWireFrame.GetPoint(line.Pt1Id);
			if (pt0 == null || pt1 == null)
				return false;
			var pt = _roofWireFrame.GetLineSeg(line).SnapPointXY(point);
			var diff = point - pt;
			pt0.SetPointXY(pt0.PointXY + diff);
			pt1.SetPointXY(pt1.PointXY + diff);
			return true;
		}

		/// <summary>
		/// Wire-mode interior lines move directly; otherwise only Edge or None lines. If neither
		/// end joins 3 or more lines, MoveEdge handles it. With verts, each vertex and every face
		/// touching them shift by the perpendicular offset. Without them, the line's single face
		/// shifts and its vertices realign with neighboring planes; rakes use MoveEdge.
		/// </summary>
		private bool DragFaceByEdge(SktID edgeID, List<SktID> verts, PointD movePoint)
		{
			if (MoveEdgeRWF2Editing(edgeID, movePoint))
				return true;
			var line = GetRoofWireLine(edgeID);
			if (line == null || (line.LineType != RoofWireLineType.Edge && line.LineType != RoofWireLineType.None))
				return false;

			var connectingLines0 = _roofWireFrame.GetLinesByPoint(line.Pt0Id);
            var connectingLines1 = _roofWireFrame.GetLinesByPoint(line.Pt1Id);
			if (connectingLines0.Count() < 3 && connectingLines1.Count() < 3)
				return MoveEdge(edgeID, movePoint);
			var perpR = _roofWireFrame.GetLineSeg(line).SnapPointXY(movePoint);
			var offsetPoint = movePoint - perpR;
			RoofWireFace changedFace;
			PlaneEq newPE;
            if (verts != null)
            {
                var faceids = new RoofWireFaces();
                foreach (var v0Id in verts)
                {
                    var rwfs = _roofWireFrame.GetFacesConnectedToPoint(v0Id);
                    var rwp = _roofWireFrame.GetPoint(v0Id);
                    PointD finalPt0 = rwp.PointXY + offsetPoint;
                    rwp.SetPointXY(finalPt0);
                    foreach (var inrwf in rwfs)
                    {
                        // AddUnique keeps a face shared by several vertices from having its plane
                        // translated more than once.
                        faceids.AddUnique(inrwf);
                    }
                }
                foreach (var newFace in faceids)
                {
					newFace.FacePlaneEq = newFace.FacePlaneEq.Translate2(offsetPoint);
                }
                return true;
            }
            else
            {
                if (line.IsRake)
                    return MoveEdge(edgeID, movePoint);
                changedFace = _roofWireFrame.GetSingleFaceOfTwoPoints(line.Pt0Id, line.Pt1Id);
                if (changedFace == null)
                    return false;
                newPE = changedFace.FacePlaneEq;
                foreach (var ptID in changedFace.GetPoints())
                {
                    PointD finalPt = ptID.PointXY + offsetPoint;
                    ptID.SetPointXY(finalPt);
                }
                changedFace.FacePlaneEq = newPE.Translate2(offsetPoint);
                TryAlignPointsOfFaceWithNeighborPlanes(changedFace);
            }
			return true;
		}

		/// <summary>
		/// Realigns each vertex of the face with the planes of the faces around it.
		/// </summary>
		private void TryAlignPointsOfFaceWithNeighborPlanes(RoofWireFace face)
		{
			foreach (RoofWirePoint testPoint in face.GetPoints())
			{
				TryAlignPointWithNeighborPlanes(testPoint);
			}
		}

        private void TryAlignPointWithNeighborPlanes(RoofWirePoint point)
        {
            var planes = _roofWireFrame.GetFacesConnectedToPoint(point.ID);
            if (planes.Count < 2)
                return;
            //Don't adjust unless point is connected two or three faces
            if (planes.Count > 3)
                return;
            // Only vertices on two or three faces are adjusted: two planes project it onto their
            // line of intersection, three put it at their common point.
            if (planes.Count == 2)
            {
                TryAlignPointWithPlanes(point, planes[0].FacePlaneEq, planes[1].FacePlaneEq);
            } 
            if (planes.Count == 3)
            {
                TryAlignPointWithPlanes(point, planes[0].FacePlaneEq, planes[1].FacePlaneEq, planes[2].FacePlaneEq);
            }
        }

        /// <summary>
        /// Projects the vertex onto the line of intersection of the two planes; parallel planes
        /// leave it unchanged.
        /// </summary>
        private void TryAlignPointWithPlanes(RoofWirePoint point, PlaneEq p1, PlaneEq p2)
        {
            PointD dir;
            PointD pointOnLine;
            if (!p1.CalcIntersection(p2, out dir, out pointOnLine))
                return;
            PointD vec = PointD.ProjectAontoB(point.PointXY - pointOnLine, dir);
            PointD newPointOnLine = pointOnLine + vec;
            point.SetPointXY(newPointOnLine);
        }

        /// <summary>
        /// Three-plane intersection by Cramer's rule: the point is (-d1(n2×n3) - d2(n3×n1) -
        /// d3(n1×n2)) / (n1·(n2×n3)); a zero triple product means no single point, and the vertex
        /// is left unchanged.
        /// </summary>
        private void TryAlignPointWithPlanes(RoofWirePoint point, PlaneEq p1, PlaneEq p2, PlaneEq p3)
        {
            var norm0 = p1.GetNormal();
            var norm1 = p2.GetNormal();
            var norm2 = p3.GetNormal();
            var c12 = PointD.CrossProduct(norm1, norm2);
            var dotr = norm0.DotProduct(c12);
            if (dotr.EQ0())
                return;
            var c20 = PointD.CrossProduct(norm2, norm0);
            var c01 = PointD.CrossProduct(norm0, norm1);
            var v0 = c12 * -p1.D;
            var v1 = c20 * -p2.D;
            var v2 = c01 * -p3.D;
            var v3 = v0 + v1 + v2;
            var v4 = v3 * (1.0 / dotr);
            point.SetPointXY(v4);
        }

		/// <summary>
		/// Moves an edge by resolving each end separately against the other lines there, after the
		/// wire-mode shortcut; needs an Edge or None line with a single face.
		/// </summary>
		private bool MoveEdge(SktID edgeID, PointD point)
		{
			if (MoveEdgeRWF2Editing(edgeID, point))
				return true;
			var line = GetRoofWireLine(edgeID);
            if (line == null || (line.LineType != RoofWireLineType.Edge && line.LineType != RoofWireLineType.None))
				return false;
            var connectedLines0 = new RoofWireLines(_roofWireFrame.GetLinesByPoint(line.Pt0Id));
            var connectedLines1 = new RoofWireLines(_roofWireFrame.GetLinesByPoint(line.Pt1Id));
		    connectedLines0.Remove(line);
            connectedLines1.Remove(line);
			PointD vec = _roofWireFrame.GetLineSeg(line).GetVectorXY();
			RoofWireFace face = _roofWireFrame.GetSingleFaceOfTwoPoints(line.Pt0Id, line.Pt1Id);
			if (face == null)
				return false;
			bool isEave = line.IsEave;
			ResolveMoveConnections(connectedLines0, line, vec, point, face, true, isEave);
			ResolveMoveConnections(connectedLines1, line, vec, point, face, false, isEave);
            return true;
		}

        /// <summary>
        /// Finds where one end of the moved edge should go: the most aligned neighbor on each side
        /// of the edge serves as a rail, the line through movePoint parallel to the edge is
        /// intersected with the first rail it hits, and the result is projected to the face plane.
        /// An OperationCases value then decides whether the vertex moves, merges, gains a new edge
        /// or splits a neighbor.
        /// </summary>
        private void ResolveMoveConnections(RoofWireLines connLines, RoofWireLine moveLine, PointD vec, PointD movePoint, RoofWireFace face, bool pt0Origin, bool isEave)
        {
            if (connLines == null || moveLine == null)
                return;
            int numOfConnLines = connLines.Count;
            SktID moveVertID = pt0Origin ? moveLine.Pt0Id : moveLine.Pt1Id;
            RoofWireLines validRails = new RoofWireLines(connLines);
            EliminateRailCandidates(ref validRails, moveLine, vec, pt0Origin);
            int numberOfValidRails = validRails.Count;

            var rails = SetUpMissingRails(validRails, vec, moveVertID);
            // Fewer than two rail segments means the end is treated as having no connections.
            if (rails.Count < 2)
            {
                numOfConnLines = 0;
            }
        
            PointD origPt = _roofWireFrame.GetPointXY(moveVertID);  
            LineSeg ls = new LineSeg(movePoint, vec, 5 * Length.FOOT); //move vector
            PointD intPt = FindMoveIntersect(rails, ls, moveVertID);
            PointD p1 = PointD.Origin;
            PointD p2 = PointD.Origin;
            if (rails.Count == 0)
            {
                numOfConnLines = 0;
            }
            else
            {
                p1 = rails[0].P0;
                p2 = rails[0].P1;
            }
            // connectLine is the real neighbor whose endpoints match the rail that was hit, if
            // any.
            RoofWireLine connectLine = null;

            foreach (var rwTestLine in validRails)
            {
                LineSeg tmpLS = rwTestLine.GetLine();
                if (tmpLS == null)
                    continue;
                PointD a = tmpLS.P0;
                PointD b = tmpLS.P1;
                if (a.IsEqualByDistanceXY(p1) && b.IsEqualByDistanceXY(p2) ||
                    a.IsEqualByDistanceXY(p2) && b.IsEqualByDistanceXY(p1))
                {
                    connectLine = rwTestLine;
                    break;
                }
            }

            // A vertex already at the target position is reused, with its exact position, as an
            // Update_IDs case.
            var ptAtNewPos = _roofWireFrame.FindPointXY(intPt, moveLine.WireAreaID);

            if (face != null)
            {
                PlaneEq pe = face.FacePlaneEq;
                intPt = intPt.ProjectZToPlane(ref pe);
            }

            OperationCases opCase;
            if (ptAtNewPos != null)
            {
                intPt = ptAtNewPos.PointXY;
                opCase = OperationCases.Update_IDs;
            }
            else
            {
                // No connections just move the vertex. One connection with no valid rail adds a
                // new line. With more, no valid rail adds a line, one rail splits it if it was
                // hit, and two parallel rails add a line; any other count splits. A split without
                // connectLine falls back to adding a line.
                switch (numOfConnLines)
                {
                    case 0:
                        opCase = OperationCases.Point_Value;
                        break;
                    case 1:
                        opCase = numberOfValidRails == 0 ? OperationCases.Single_Line : OperationCases.Point_Value;
                        break;
                    default:
                        if (numberOfValidRails == 0)
                            opCase = OperationCases.Single_Line;
                        else if (numberOfValidRails == 1)
                            opCase = connectLine == null ? OperationCases.Single_Line : OperationCases.Split_Line;
                        else if (numOfConnLines == numberOfValidRails && numberOfValidRails == 2)
                            opCase = _roofWireFrame.AreParallel(validRails[0], validRails[1]) ? OperationCases.Single_Line : OperationCases.Split_Line;
                        else
                            opCase = OperationCases.Split_Line;
                        break;
                }
            }
            if (connectLine == null && opCase == OperationCases.Split_Line)
                opCase = OperationCases.Single_Line;

            var ptsCol = new List<PointD>();
            var qtyRwlPtr2 = new List<RoofWireLine>();
            SktID otherPtID;

            switch (opCase)
            {
                // The old vertex stays and is joined to the new one by an Edge whose overhang, for
                // Edge lines, depends on IsEave; the moved line is reattached to the new vertex,
                // ignores it for snapping, and the faces gain it.
                case OperationCases.Single_Line:
                    if (origPt.IsEqualByDistanceXY(intPt))
                        return;
                    ptsCol.Add(origPt);
                    ptsCol.Add(intPt);
                    var offsetDist = moveLine.Overhang;
                    if (moveLine.LineType == RoofWireLineType.Edge)
                        offsetDist = isEave ? DimDefs.DefaultRakeOverhang : DimDefs.DefaultEaveOverhang;
                    _roofWireFrame.AddLines(ptsCol,
                                            moveLine.WireAreaID,
                                            RoofWireLineType.Edge, 1, offsetDist, out SktID newLinePtID);
                    var pt = _roofWireFrame.FindPointXY(intPt, moveLine.WireAreaID);
                    if (pt == null)
                        return;
                    if (pt0Origin)
                    {
                        moveLine.Pt0Id = pt.ID;
                        otherPtID = moveLine.Pt1Id;
                    }
                    else
                    {
                        moveLine.Pt1Id = pt.ID;
                        otherPtID = moveLine.Pt0Id;
                    }
                    moveLine.SnapIgnoreIds.Add(pt.ID);
                    qtyRwlPtr2.Add(_roofWireFrame.GetRoofWireLine(newLinePtID));
                    _roofWireFrame.AddPointsToFaces(qtyRwlPtr2, moveVertID, otherPtID);
                    break;
                case OperationCases.Split_Line:
                    // The hit neighbor is replaced by two pieces through the new point; faces
                    // shared by both lines drop the old vertex and the moved line is reattached.
                    if (connectLine != null)
                    {
                        PointD splitP0 = _roofWireFrame.GetPointXY(connectLine.Pt0Id);
                        PointD splitP1 = _roofWireFrame.GetPointXY(connectLine.Pt1Id);
                        ptsCol.Add(splitP0);
                        ptsCol.Add(intPt);
                        ptsCol.Add(splitP1);
                        _roofWireFrame.AddLines(ptsCol,
                                                moveLine.WireAreaID,
                                                connectLine.LineType, 
                                                -1, moveLine.Overhang,
                                                out SktID vSktID);
                        var belowFaces = _roofWireFrame.GetFacesOfTwoPoints(moveLine.Pt0Id, moveLine.Pt1Id);
                        var otherFaces = _roofWireFrame.GetFacesOfTwoPoints(connectLine.Pt0Id, connectLine.Pt1Id);
                        foreach (var rwf in (IEnumerable<RoofWireFace>)belowFaces)
                        {
                            if (otherFaces.Contains(rwf))
                            {
								rwf.RemovePoint(moveVertID);
							}
						}
                        _roofWireFrame.DeleteWireLine(connectLine.ID, false, false);

                        var pt2 = _roofWireFrame.FindPointXY(intPt, moveLine.WireAreaID);
                        if (pt0Origin)
                        {
                            moveLine.Pt0Id = pt2.ID;
                            otherPtID = moveLine.Pt1Id;
                        }
                        else
                        {
                            moveLine.Pt1Id = pt2.ID;
                            otherPtID = moveLine.Pt0Id;
                        }
                        moveLine.SnapIgnoreIds.Add(pt2.ID);
                        qtyRwlPtr2.Add(moveLine);
                        _roofWireFrame.AddPointsToFaces(qtyRwlPtr2, moveVertID, otherPtID);
                    }
                    break;
                case OperationCases.Update_IDs:
                    // The moved line and its neighbors are reattached to the existing vertex,
                    // zero-length neighbors are deleted, and an old vertex with no lines left is
                    // replaced in faces and deleted.
                    if (ptAtNewPos != null)
                    {
                        if (pt0Origin)
                            moveLine.Pt0Id = ptAtNewPos.ID;
                        else
                            moveLine.Pt1Id = ptAtNewPos.ID;
                        foreach (var connLine in connLines)
                        {
                            if (connLine.Pt0Id.Equals(moveVertID))
                                connLine.Pt0Id = ptAtNewPos.ID;
                            else
                                connLine.Pt1Id = ptAtNewPos.ID;
                            if (connLine.Pt0Id.Equals(connLine.Pt1Id))
                                _roofWireFrame.DeleteWireLine(connLine.ID, false, false);
                        }
                        if (!_roofWireFrame.GetLinesByPoint(moveVertID).Any())
                        {
                            _roofWireFrame.ReplaceFacePoint(moveVertID, ptAtNewPos.ID);
                            _roofWireFrame.DeleteByID(moveVertID);
                        }
                    }
                    return;
                case OperationCases.Point_Value:
                default:
                    var roofWirePoint = _roofWireFrame.GetPoint(moveVertID);
                    if (roofWirePoint != null)
                        roofWirePoint.SetPointXY(intPt);
                    break;
            }
        }
        /// <summary>
        /// Returns the crossing of the extended move line with the first rail it meets, reducing
        /// railLines to that rail; with fewer than two rails, or no crossing, the vertex's current
        /// position is returned, and in the no-crossing case railLines is left empty.
        /// </summary>
        private PointD FindMoveIntersect(LineSegs railLines, LineSeg moveLineSeg, SktID connectPtId)
        {
            PointD pt = _roofWireFrame.GetPointXY(connectPtId);
            PointD origPt = pt;
            LineSeg moveOrtho = null;
            if (moveLineSeg == null || railLines == null || railLines.Count < 2)
                return pt;
            var moveLineExtended = moveLineSeg.ExtendLarge();
            foreach (var rail in railLines)
            {
                uint info;
                bool isEqual;
                if (moveLineExtended.IntersectsXY(rail, out info, out isEqual, out pt))
                {
                    moveOrtho = rail;
                    break;
                }
            }
            railLines.Clear();
            if (moveOrtho == null)
                pt = origPt;
            else
                railLines.Add(moveOrtho);
            return pt;
        }
        //connect lines determined by vector
        private LineSegs SetUpMissingRails(RoofWireLines rails, PointD movingVec, SktID connectPtId)
        {
            // A zero moving vector or null rails gives no segments; a vertex exactly at the origin
            // also gives none, since it equals the initial p0.
            LineSegs result = new LineSegs();
            if ((movingVec.X.Equals(0) && movingVec.Y.Equals(0)) || rails == null)
                return result;
            PointD p0 = PointD.Origin;
            PointD p1 = PointD.Origin;
            PointD p2 = PointD.Origin;
            PointD p3 = PointD.Origin;
            var connectPt = _roofWireFrame.GetPointXY(connectPtId);
            if (connectPt == p0)
                return result;
            LineSeg.ExtendDirection Neig0 = 0, Neig1 = 0;
            // No rails: both segments lie on the perpendicular through the vertex, so no extended
            // copies are added.
            if (rails.Count == 0) //get ortho vecs
            {
                PointD ortho = movingVec.RotateXY90().NormalizeXY();
                LineSeg lOrtho = new LineSeg(connectPt, ortho, 5 * Length.FOOT).ExtendLarge();
                p0 = connectPt.NoZ(); //p0 to connectpt
                p1 = lOrtho.P0.NoZ();
                Neig0 = LineSeg.ExtendDirection.Both;
                p2 = connectPt.NoZ(); // connectpt to p1
                p3 = lOrtho.P1.NoZ();
                Neig1 = LineSeg.ExtendDirection.Both;
            }
            else if (rails.Count == 1) //rail p0-p1
            {
                p0 = _roofWireFrame.GetPointXY(rails[0].Pt0Id).NoZ();
                p1 = _roofWireFrame.GetPointXY(rails[0].Pt1Id).NoZ();
                var c0p0 = rails[0].Pt0Id == connectPtId;
                //extend p0 to p1 to intersect with p2 to p3, extend based on c0p0
                Neig0 = c0p0 ? LineSeg.ExtendDirection.End1 : LineSeg.ExtendDirection.End0;
                // One rail: the rail, and a second segment that extends it beyond the vertex; each
                // is also added extended as chosen by Neig0 and Neig1.
                var missedOrtho = new LineSeg(p0, p1);
                Neig1 = c0p0 ? LineSeg.ExtendDirection.End0 : LineSeg.ExtendDirection.End1;
                missedOrtho = missedOrtho.ExtendLarge(Neig1);
                p2 = c0p0 ? missedOrtho.P0 : connectPt;
                p3 = c0p0 ? connectPt : missedOrtho.P1;
                
            }
            else//rail p0-p1 2-3
            {
                // Two rails: each rail plus a copy extended with End1 when the vertex is its Pt0,
                // else End0.
                p0 = _roofWireFrame.GetPointXY(rails[0].Pt0Id).NoZ();
                p1 = _roofWireFrame.GetPointXY(rails[0].Pt1Id).NoZ();
                Neig0 = (rails[0].Pt0Id == connectPtId) ? LineSeg.ExtendDirection.End1 : LineSeg.ExtendDirection.End0;
                p2 = _roofWireFrame.GetPointXY(rails[1].Pt0Id).NoZ();
                p3 = _roofWireFrame.GetPointXY(rails[1].Pt1Id).NoZ();
                Neig1 = (rails[1].Pt0Id == connectPtId) ? LineSeg.ExtendDirection.End1 : LineSeg.ExtendDirection.End0;
            }
            LineSeg l0 = new LineSeg(p0, p1);
            result.Add(l0);
            LineSeg l2 = new LineSeg(p0, p1);
            if (Neig0 != LineSeg.ExtendDirection.Both)
            {
                l2 = l2.ExtendLarge(Neig0);
                result.Add(l2);
            }
            LineSeg l1 = new LineSeg(p2, p3);
            result.Add(l1);
            LineSeg l3 = new LineSeg(p2, p3);
            if (Neig1 != LineSeg.ExtendDirection.Both)
            {
                l3 = l3.ExtendLarge(Neig1);
                result.Add(l3);
            }
            return result;
        }
        //take out bad rails lined up with moving vector
        private void EliminateRailCandidates(ref RoofWireLines connLines, RoofWireLine movingEdge, PointD movingVec, bool pt0Origin)
        {
            // A null moving edge clears the candidates.
            if (movingEdge == null)
            {
                connLines.Clear();
                return;
            }
            var moveLinePt = movingEdge.Pt0Id;
            // For the Pt1 end the vector is reversed so it points from that end.
            if (!pt0Origin)
            {
                movingVec = -movingVec;//get vector from pt1 to pt0
                moveLinePt = movingEdge.Pt1Id;
            }
            movingVec = movingVec.NoZ();
            PointD norm = movingVec.Normalize();
            RoofWireLine max1 = null;
            double maxR = double.NaN;
            PointD vR = PointD.Origin;
            RoofWireLine max2 = null;
            double max2R = double.NaN;
            PointD max2Vec = PointD.Origin;
            // Lines parallel to the moving vector are skipped; of the rest, the one on each side
            // (sign of the cross product) whose direction away from the vertex has the largest dot
            // with the vector is kept, so at most two remain, left side first.
            foreach (var line in (IEnumerable<RoofWireLine>)connLines)
            {
                if (_roofWireFrame.AreVectorsEqual(line, movingVec))
                    continue;
                PointD v;
                if (moveLinePt.Equals(line.Pt0Id))
                    v = _roofWireFrame.GetPointXY(line.Pt1Id) - _roofWireFrame.GetPointXY(line.Pt0Id);
                else
                    v = _roofWireFrame.GetPointXY(line.Pt0Id) - _roofWireFrame.GetPointXY(line.Pt1Id);
                PointD normVec = v.NormalizeXY();
                double cross = PointD.CrossProductXY(norm, normVec);
                if (cross > 0)
                {
                    if (max1 == null)
                    {
                        max1 = line;
                        vR = normVec;
                        continue;
                    }
                    if (double.IsNaN(maxR))
                        maxR = PointD.DotProductXY(vR, norm);
                    double temp = PointD.DotProductXY(normVec, norm);
                    if (temp <= maxR) 
                        continue;
                    maxR = temp;
                    max1 = line;
                    vR = normVec;
                }
                else if (cross < 0)
                {
                    if (max2 == null)
                    {
                        max2 = line;
                        max2Vec = normVec;
                        continue;
                    }
                    if (double.IsNaN(max2R))
                        max2R = PointD.DotProductXY(max2Vec, norm);
                    double temp = PointD.DotProductXY(normVec, norm);
                    if (temp <= max2R) 
                        continue;
                    max2R = temp;
                    max2 = line;
                    max2Vec = normVec;
                }
            }
            connLines.Clear();
            if (max1 != null)
                connLines.Add(max1);
            if (max2 != null)
                connLines.Add(max2);
        }

        /// <summary>
        /// Runs the frame's line cleanup with a list holding only newLine, which is null when
        /// called after a move.
        /// </summary>
        public static void FinishDrag(RoofWireFrame rwf, RoofWireLine newLine, int wireAreaID)
        {
            var lines = new RoofWireLines();
            lines.Add(newLine);
            rwf.CleanUpRoofWireLines(lines);
        }
        #endregion
    }
}
