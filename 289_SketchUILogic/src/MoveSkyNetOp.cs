/*
 * Moves roof wire lines by dragging, through a SkyNetPrim held in _prim. A line is split either up
 * front in the constructor (for break handles) or on the first mouse move past a small drag
 * threshold. Mouse moves run preview MoveTo calls. LButtonUp makes the final MoveTo, then
 * coalesces lines, removes duplicate points, commits and selects the moved lines again. If the
 * drag was too short or the move failed, it pops the undo instead. The roof-type key cycles the
 * type by building a fresh op from the same handle. _addedUndo ensures at most one undo snapshot
 * per op.
 */
using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class MoveSkyNetOp : EditOp
    {
        #region Constructors and Destructor

        /// <summary>
        /// Set once a line has been split, so neither the constructor nor MouseMove splits it
        /// again.
        /// </summary>
        private bool _lineBreaked;
        private bool _addedUndo;

        /// <summary>
        /// -1 means no type chosen yet; MouseMove resolves it from the line's connected face on the
        /// first split.
        /// </summary>
        public RoofType CurrRoofType { get; set; } = (RoofType)(-1);

        public MoveSkyNetOp(IWorkspaceController wc)
            : base(SKT_OP_ID.OP_MOVE_SKY_NET, wc)
        {
            _prim = new SkyNetPrim(_wc.GetDoc(), _wc.GetView());
            _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
        }

        public MoveSkyNetOp(IWorkspaceController wc, Base orig)
            : base(SKT_OP_ID.OP_MOVE_SKY_NET, wc)
        {
            _prim = new SkyNetPrim(_wc.GetDoc(), _wc.GetView(), orig, null);
            _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
        }

        public MoveSkyNetOp(IWorkspaceController wc, EditHandle edHandle)
           : base(SKT_OP_ID.OP_MOVE_SKY_NET, wc)
        {
            _lineBreaked = false;
            _edHandle = edHandle;

            RoofWireLine orig = null;
            Base breakParent = null;
            SktIDs fixedNodes = null;
            var newNodeID = (SktID)0;

            if (edHandle.BreakObj is object)
            {
                var pb = edHandle.BreakObj;

                orig = pb.GetObj() as RoofWireLine;
                if (orig is object)
                {
                    var id = edHandle.ID;

                    // Only the three break handles split the line here. Wire mode uses BreakLine,
                    // which returns the fixed nodes and the new node ID. Otherwise BreakLineSkyNet
                    // is used, leaving newNodeID at 0 and fixedNodes null.
                    if (id == (int)SEHID.EHID_BREAK_RIGHT || id == (int)SEHID.EHID_BREAK_LEFT || id == (int)SEHID.EHID_BREAK_MID)
                    {
                        // The undo snapshot is taken before the split so the split itself can be
                        // undone.
                        AddUndo();
                        if (RoofWireFrame2.IsWireMode(orig))
                        {
                            breakParent = orig.Parent;
                            fixedNodes = orig.BreakLine(pb, id, out newNodeID);
                        }
                        else
                        {
                            orig.BreakLineSkyNet(pb, id);
                        }
                        _lineBreaked = true;
                    }
                }
            }

            // The primitive is built after any split so it starts from the broken line; orig stays
            // null when the handle has no break object.
            var skyNetPrim = new SkyNetPrim(_wc.GetDoc(), _wc.GetView(), orig, breakParent);
            if (_lineBreaked)
            {
                skyNetPrim.SetUpGutterBreak(orig.ID, newNodeID, fixedNodes);
            }
            _prim = skyNetPrim;
            _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
        }
        #endregion Constructors and Destructor

        #region Methods: Public

        public PointD StartPt { get; set; }

        public override EDIT_OP_RET Paint(UIInfo info)
        {
            var dp = new DisplayParams(1u, _wc.GetView(), _wc.Engine);

            ((SkyNetPrim)_prim).Display(dp);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            var view = _wc.GetView();

            var clickPt = info.GetCursorPos(usePtAs);

            // StartPt anchors the minimum-drag test used by MouseMove and LButtonUp.
            StartPt = clickPt;

            var dp = new DisplayParams(0u, view, _wc.Engine);

            // Undo is recorded only when SetupMove finds something to move. Otherwise the op ends,
            // and the roof annotation is checked either way.
            if (((SkyNetPrim)_prim).SetupMove(dp, clickPt))
            {
                AddUndo();
                view.CheckRoofAnnotation();
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            view.CheckRoofAnnotation();

            return EDIT_OP_RET.OPR_DONE;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
	        if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
	        {
		        return EDIT_OP_RET.OPR_SUCCESS;
	        }
            var view = _wc.GetView();

            var ret = EDIT_OP_RET.OPR_DONE;

            var clickPt = info.GetCursorPos(usePtAs);
            // A release within tolerance of the start counts as no move: the annotation is
            // restored and the undo is popped.
            if (!ValidateMinimumDrag(clickPt))
			{
				RestoreRoofAnnotation();
				_wc.PopUndo();
				return ret;
			}

            _wc.GetDoc().SetModified(true);

            var dp = new DisplayParams(0u, view, _wc.Engine);

            var skyNetPrim = (SkyNetPrim)_prim;
            // The final MoveTo (true) commits the move; on failure the undo is popped. The op
            // returns OPR_DONE in both cases.
            if (!skyNetPrim.MoveTo(dp, clickPt, true))
			{
				_wc.PopUndo();
			}
            else
            {
                // Lines are coalesced and duplicate points removed before the changes are
                // committed.
                skyNetPrim.CoalesceAllLines();

                skyNetPrim.CleanDuplicatePoints();

                skyNetPrim.CommitChanges();

                _wc.ClearSelections();

                // The selection becomes the lines the primitive reports; a null list leaves it
                // empty.
                var rwls = skyNetPrim.GetSelectedLines(false);

                if (rwls is object)
                {
                    foreach (var elem in rwls)
                    {
                        _wc.AddSelection(elem);
                    }
                }
            }
            RestoreRoofAnnotation();
			_wc.SendUINotification(UINotification.INVALIDATE);

            return ret;
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
	        if (msg == MESSAGE_ID.IDM_SKYLINE_ROOF_TYPE)
	        {
		        // With a handle, the original wire frame is restored and this op is replaced by a
		        // new one built from the same handle. The new op carries the next roof type and
		        // the start point, and runs one move at once so the preview shows the new type.
		        // Without a handle, only the move is re-run.
		        if (_edHandle is { })
		        {
			        ((SkyNetPrim)_prim).RestoreOrigRWF();

			        var nextOp = new MoveSkyNetOp(_wc, _edHandle);
			        nextOp.CurrRoofType = GetNextRoofType(CurrRoofType);
			        nextOp.StartPt = StartPt;
			        nextOp.MouseMove(info);
			        _wc.ResetEditOp(nextOp, 0, false);
			        return EDIT_OP_RET.OPR_NEXTOP;
		        }
		        MouseMove(info);
		        return EDIT_OP_RET.OPR_SUCCESS;
	        }

	        return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public RoofType GetNextRoofType(RoofType type)
        {
            // IndexOf gives -1 for a type missing from the order, such as the initial -1 value.
            // SktMathExt.Next then picks the index that is returned.
            var index = Array.IndexOf(EnumMethods.RWF2_EXTENSION_ORDER, type);
            index = SktMathExt.Next(index, EnumMethods.RWF2_EXTENSION_ORDER.Length);
            return EnumMethods.RWF2_EXTENSION_ORDER[index];
        }

        /// <summary>
        /// Uses the fallback when the line has no parent or is not attached to exactly one face.
        /// Otherwise a positive area from GetLinesValuesForWaste gives Hip and any other value
        /// gives Flat; for example, a line shared by two faces returns the fallback.
        /// </summary>
        private RoofType GetRoofType(RoofWireLine rwl, RoofType fallback)
        {
            if (rwl is null || rwl.Parent is null)
            {
                return fallback;
            }
            var faces = rwl.GetConnectedFaces();
            if (faces.Count != 1)
            {
                return fallback;
            }
            faces[0].PolygonAsRoofWireLines.GetLinesValuesForWaste(out _, out _, out _, out var area, out _, out _, false, rwl.BuildNumber);
            return area > 0 ? RoofType.Hip : RoofType.Flat;
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            var clickPt = info.GetCursorPos(usePtAs);

            // Moves within the drag tolerance of the start point are ignored.
            if (!ValidateMinimumDrag(clickPt))
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            var isCopy = false;

            // The split is deferred to the first real move, and happens only when the constructor
            // has not already split the line.
            if (!_lineBreaked && _edHandle is { })
            {
                var id = _edHandle.ID;

                var pb = _edHandle.BreakObj;
                if (pb is object)
                {
                    isCopy = pb.IsCopy;
                    var orig = pb.GetObj();
                    var curr = ((SkyNetPrim)_prim).GetRoofWireLine(orig.ID);
                    // If the primitive has no copy of the line, the move reports an error.
                    if (curr == null)
                    {
                        return EDIT_OP_RET.OPR_ERROR;
                    }
                    if ((int)CurrRoofType < 0)
                    {
                        CurrRoofType = GetRoofType(curr, RoofType.Hip);
                    }
                    // When the line's parent is a level, the new node becomes the edge being
                    // moved.
                    var parentIsLevels = curr.Parent.IsA(TypeID.Level);
                    SktID newNodeID;
                    if (!RoofWireFrame2.IsWireMode(curr))
                    {
                        curr.BreakLineSkyNet(pb, id, clickPt, out newNodeID);
                    }
                    else
                    {
                        var fixedNodes = curr.BreakLine(pb, id, out newNodeID);
                        ((SkyNetPrim)_prim).SetUpGutterBreak(curr.ID, newNodeID, fixedNodes);
                    }
                    _lineBreaked = true;

                    if (parentIsLevels)
                    {
                        ((SkyNetPrim)_prim).SetMoveEdgeID(newNodeID);
                    }
                }
            }

            var dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);

            // The preview move passes the copy flag, the split state and the roof type.
            if (!((SkyNetPrim)_prim).MoveTo(dp, clickPt, false, isCopy, _lineBreaked, CurrRoofType))
            {
                return EDIT_OP_RET.OPR_ERROR;
            }

            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        private bool ValidateMinimumDrag(PointD clickPt)
        {
            var dist = clickPt - StartPt;
            var view = _wc.GetView();

            // Three view units converted to a model distance.
            var tolerance = view.UnProject1D(3);
            // Fails when StartPt is still zero or both offsets are under tolerance. For example,
            // with a tolerance of 0.5, an offset of (0.3, 0.8) passes because Y exceeds it.
            if (StartPt.IsZero()
                || ((SktMathExt.LT(Math.Abs(dist.X), tolerance))
                && (SktMathExt.LT(Math.Abs(dist.Y), tolerance))))
            {
                return false;
            }
            return true;
        }

        private void AddUndo()
        {
            if (!_addedUndo)
            {
                _addedUndo = true;
                _wc.AddUndo();
            }
        }
        #endregion Methods: Public
    }
}
