/*
 * Lets the user pick one of the exterior level's roof wire lines and draw a vent or gutter line
 * along it. While idle, every candidate is highlighted, and mouse moves narrow the highlight to
 * the best candidate. A press on a best candidate pushes an undo step and starts the line, moves
 * update its end, and release finalizes it and ends the op. Finish rolls back a started line, or
 * completes a finished one and hands its reference line to the scripter.
 */
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    using System;
    
    [Serializable()]
    public class ValbenixRoofWireLineOp : EditOp
    {
        /// <summary>
        /// Not_Started becomes Started on a press with a best candidate, and Started becomes
        /// Finished on release; Finish acts on whichever state was last reached.
        /// </summary>
        private enum State
        {
            Not_Started,
            Started,
            Finished
        }

        private State _state;

        public ValbenixRoofWireLineOp(IWorkspaceController wc, string type) :
            base(SKT_OP_ID.OP_VALBENIX_ROOF_WIRE_LINE, wc, UiCore.EDIT_MODE.EM_NORMAL)
        {
            // Candidates are gathered and highlighted before any mouse input, so every eligible
            // line is visible from the start.
            CreatePrim(type, _wc.SktDoc);
            FindCandidates();
            HighlightAllCandidates();
            SetDefaultCursor();
        }

        private void CreatePrim(string type, Document doc)
        {
            // Only "ROOFVENT" and "RAINGUTTER" assign a primitive; any other string leaves _prim
            // as it was.
            switch (type)
            {
                case "ROOFVENT":
                    _prim = new ValbenixRidgeVentLinePrim(doc);
                    break;
                case "RAINGUTTER":
                    _prim = new ValbenixGutterLinePrim(doc);
                    break;
            }
        }

        private ValbenixRoofWireLinePrim RWLPrim
        {
            // The as-cast yields null when _prim is not a ValbenixRoofWireLinePrim.
            get { return _prim as ValbenixRoofWireLinePrim; }
        }

        private void FindCandidates()
        {
            // Without an exterior level no candidates are populated.
            Level exteriorLevel = _wc.SktDoc.GetExteriorLevel();
            if (exteriorLevel != null)
            {
                IEnumerable<RoofWireLine> wireLines = exteriorLevel.GetAllWireLines();
                RWLPrim.PopulateCandidates(wireLines);
            }
        }

        private void HighlightAllCandidates()
        {
            // Each candidate ID is mapped to an empty string, and the whole set replaces the
            // current highlights.
            Dictionary<SktID, string> cascadingWireLines = new Dictionary<SktID, string>();
            foreach (RoofWireLine roofVent in RWLPrim.GetCandidates())
            {
                cascadingWireLines[roofVent.ID] = string.Empty;
            }
            _wc.SetNonHoverHighlightObjIDs(cascadingWireLines);
        }

        private void HighlightLine(RoofWireLine line)
        {
            _wc.SetNonHoverHighlightObjIDs(new Dictionary<SktID, string>() {{line.ID, string.Empty}});
        }

        private void ClearHighlights()
        {
            _wc.SetNonHoverHighlightObjIDs(new Dictionary<SktID, string>());
        }

        public override void Finish()
        {
            ClearHighlights();
            // Started means the user pressed but never released, so the undo step pushed by
            // LButtonDown is popped and the primitive aborted. Not_Started needs nothing beyond
            // clearing highlights.
            switch (_state)
            {
                case State.Started:
                    _wc.PopUndo();
                    RWLPrim.Abort();
                    break;
                case State.Finished:
                    RWLPrim.Finish();
                    RefLine refLine = RWLPrim.RefLine;
                    if (refLine != null)
                    {
                        _wc.AddObjToScripter(refLine.ID);
                    }
                    break;
            }
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // A press with no best candidate does nothing, and the op stays in Not_Started.
            if (RWLPrim.BestCandidate != null)
            {
                ClearHighlights();
                _wc.AddUndo();
                RWLPrim.SetSelectedLine(RWLPrim.BestCandidate, info.PosWorld);
                _state = State.Started;
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Release ends the op only after a started line; otherwise it is ignored.
            if (_state == State.Started)
            {
                RWLPrim.FinalizeLine(info.PosWorld);
                _state = State.Finished;
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            PointD point = info.PosWorld;
            switch (_state)
            {
                // While idle, the best candidate is recomputed on every move; if there is none,
                // the highlight falls back to all candidates.
                case State.Not_Started:
                    RWLPrim.FindBestCandidate(point);
                    if (RWLPrim.BestCandidate == null)
                    {
                        HighlightAllCandidates();
                    }
                    else
                    {
                        HighlightLine(RWLPrim.BestCandidate);
                    }
                    break;
                case State.Started:
                    RWLPrim.UpdateEndPoint(info.PosWorld);
                    _wc.SendUINotification(UINotification.PAINT);
                    break;
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            // During a drag the line being drawn is shown; while idle, only the snap onto the best
            // candidate is shown, if there is one.
            if (_state == State.Started)
            {
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                RWLPrim.DisplayDrag(dp);
            }
            else if (RWLPrim.BestCandidate != null)
            {
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                RWLPrim.DisplayCandidateSnap(dp, info.PosWorld);
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }
    }
}
