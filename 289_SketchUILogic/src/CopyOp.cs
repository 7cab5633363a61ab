/*
 * Carries out cut, copy and delete on the workspace's current selection through a Copy primitive,
 * built in the constructor from the view's level, the selection and, in elevation views, the
 * elevation wall. Cut and Copy first check that the selection's object type can be copied and
 * refuse a custom roof attached over a room; both then set the host's line-item-loss flag before
 * the primitive runs. Cut and Delete pass update flags from the primitive to
 * Property.UpdateAfterSetProperty when they succeed. Delete always records an undo first and rolls
 * it back on failure. The mouse handlers do nothing, so the op is driven only by direct calls.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class CopyOp : EditOp
    {
        private readonly Copy _pCopyPrim;

        /// <summary>
        /// The elevation wall id is passed only from elevation views; in other views it stays
        /// SktID.None.
        /// </summary>
        public CopyOp(WorkspaceController wc)
            : base(SKT_OP_ID.OP_COPY, wc)
        {
            SktID elevationID = SktID.None;
            View pView = _wc.GetView();
            if (pView.Type == View.ViewType.Elevation)
            {
                elevationID = pView.ElevationWallID;
            }

            // The selection is read here, so Cut, Copy and Delete act on whatever was selected
            // when the op was built.
            _pCopyPrim = new Copy(_wc.GetDoc(), pView.LevelID, _wc.GetSelections(), elevationID, pView);
        }

        public bool Cut()
        {
            Selections sels = _wc.GetSelections();
            TypeID curType = sels.ObjectType;
            if (!Validate.IsCopyable(curType))
            {
                return false;
            }

            // If this is a roof over a room and room is windowed, the result of cut will be the non-windowed roof. 
            // The behavior here is inconsistent with copy/paste. So if the roof is windowed avoid cut.
            if (IsCustomRoofOverWindow(sels))
            {
                return false;
            }
            // An undo is recorded only when the host reports that it handles undos and the object
            // type supports undoing inserts and deletes. Delete, by contrast, records one every
            // time.
            if (_wc.IHost.HasFeature(ClientFeature.HandlesUndos) && Validate.CanUndoInsertDelete(curType))
            {
                _wc.AddUndo();
            }
            SendMessageForLineItemLoss(sels);

            uint updateFlags = 0;
            // The primitive adds its update bits to updateFlags. They are applied to the document
            // only when the cut succeeds.
            bool bStatus = _pCopyPrim.Cut(ref updateFlags);
            if (bStatus)
            {
                Property.UpdateAfterSetProperty(_wc.GetDoc(), _wc.GetCurrentLevel(), updateFlags);
            }

            return bStatus;
        }

        public bool Copy()
        {
            Selections sels = _wc.GetSelections();
            if (!Validate.IsCopyable(sels.ObjectType))
            {
                return false;
            }
            // If this is roof over a room and room is windowed, the result of copy will be the non-windowed roof. 
            // The behavior here is inconsistent with cut. So if the roof is windowed avoid copy.
            if (IsCustomRoofOverWindow(sels))
            {
                return false;
            }
            SendMessageForLineItemLoss(sels);

            // Copy changes no model data, so unlike Cut and Delete it records no undo and makes no
            // property update.
            return _pCopyPrim.DoCopy();
        }

        public bool Delete()
        {
            TypeID curType = _wc.GetSelections().ObjectType;
            if (curType == TypeID.None)
            {
                return false;
            }

            // ELEVATION objects pass even when Validate.IsDeleteable rejects them.
            if (!Validate.IsDeleteable(curType) && curType != TypeID.ELEVATION)
            {
                return false;
            }

            // Add undo info
            _wc.AddUndo();

            // Check the selected object to engage the spot image inspection feature.
            // Assuming only one single selected object.
            Base[] curSelectedObjs = _wc.GetSelectedObjs();
            IImageInspectable faceIAmOn = null;
            if (curSelectedObjs != null && curSelectedObjs.Length > 0)
            {
                // When the object reports no face, its parent is used if that parent is an
                // ExteriorSurface. The face is found before the delete so the image-inspection
                // check afterwards gets the object's surface.
                faceIAmOn = curSelectedObjs[0].GetFaceIAmOn();
                if (faceIAmOn == null)
                {
                    ExteriorSurface parentExteriorSurface = curSelectedObjs[0].Parent as ExteriorSurface;
                    if (parentExteriorSurface != null)
                    {
                        faceIAmOn = parentExteriorSurface;
                    }
                }
            }

            // Perform the delete action
            uint flags = 0;
            bool bRet = _pCopyPrim.Delete(ref flags);

            if (bRet)
            {
                Property.UpdateAfterSetProperty(_wc.GetDoc(), _wc.GetCurrentLevel(), flags);

                // ImageInspection: delete image anno.
                if ((curType == TypeID.AnnoRectImageInspection || curType == TypeID.DamagedAreaShape || curType == TypeID.DamagedAreaShape || curType == TypeID.IMAGELIDARALIGNMENTPOINTS)
                    && curSelectedObjs != null && curSelectedObjs.Length > 0)
                {
                    CheckThresholdAndNotifyImageInspection(curSelectedObjs[0], faceIAmOn);
                }

                _wc.ClearSelections();
            }
            else
            {
                // This rolls back the undo entry recorded just before the failed delete, so a
                // failure leaves no stray undo step.
                _wc.Undo();
            }
            // Toolbars are refreshed after every delete attempt, whether it succeeded or not.
            _wc.SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
            return bRet;
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
        }

        private static bool IsCustomRoofOverWindow(Selections sels)
        {
            bool hasWindowedRoofOverRoom = false;

            // For any other selection type this is false. When the type is StdRoof2, every
            // selection is cast to StdRoof2 and then Roof2, and one valid CustomRoomAttach is
            // enough.
            if (sels.ObjectType == TypeID.StdRoof2)
            {
                foreach (Selection selection in sels)
                {
                    Roof2 roof2 = (Roof2)(((StdRoof2)selection.SktObject));
                    if (roof2.CustomRoomAttach.IsValid())
                    {
                        hasWindowedRoofOverRoom = true;
                        break;
                    }
                }
            }

            return hasWindowedRoofOverRoom;
        }

        private void SendMessageForLineItemLoss(Selections sels)
        {
            // The flag is reset on every call, so a result from an earlier cut or copy never
            // carries over.
            _wc.SendLineItemLossMessage = false;
            IHost host = _wc.IHost;

            foreach (Selection selection in sels)
            {
                // The scan stops at the first selection that is not a Room. The flag becomes true
                // only if a room reached before that point matches.
                if (!(selection.SktObject is Room room))
                    return;

                GroupingElement groupingElement = new GroupingElement();
                room.GetLevel().InitializeGrpElem(groupingElement);

                IEnumerable<WallSurface> wallSurfaces = room.GetAllWallSurfaces();
                
                // The codes of all the room's wall surfaces are passed to the host, together with
                // the room's level grouping element and '.' as the separator argument.
                List<string> carrierCodelets = new List<string>();
                foreach (var wallSurface in wallSurfaces)
                {
                    carrierCodelets.Add(wallSurface.Code);
                }

                if (host.ContainsSpecifiedLineItem(groupingElement, carrierCodelets, '.'))
                {
                    _wc.SendLineItemLossMessage = true;
                    return;
                }
            }
        }
    }
}
