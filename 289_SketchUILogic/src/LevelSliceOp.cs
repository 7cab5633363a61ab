/*
 * Runs an interactive tool that places horizontal level slices on the current level, then splits
 * that level at those heights into new levels. The constructor builds a LevelSlicePrim seeded with
 * a slice at the level's floor elevation. Mouse handlers route each event to smart tags first,
 * then to hover-driven temporary slices, and otherwise hand it to a chained navigation op that
 * returns control here. DoHover sets the temporary slice that LButtonUp commits through EndDrag.
 * ApplyLevelSlices feeds each slice to DoNextSlice, which builds a level with rooms and lowers the
 * roofs. GetSmartTags rebuilds the delete and properties tags on every call, caching ribbons by
 * slice ID.
 */
using System;
using Sketch.Busi;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using Sketch.Data.Res;
using System.Linq;
using static Sketch.Sys.SysCore;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class LevelSliceOp : EditOp
    {
        /// <summary>
        /// Navigation op that takes over clicks and drags not aimed at a slice; it is chained back
        /// to this op so control returns here afterwards.
        /// </summary>
        private Nav3dOp _navOp;
        /// <summary>
        /// Camera selector used by DoHover to hit-test the document under the cursor and report the
        /// intersection point.
        /// </summary>
        private CamSel _selPrim;
        /// <summary>
        /// Ribbons for the new textures UI, keyed by slice ID so each slice keeps one ribbon and
        /// its tags across repaints.
        /// </summary>
        private Dictionary<SktID, SmartTagComponent> _smartComponents;
        private readonly int SMART_TAG_RIBBON_COLOR = View.COLOR_XACT_BLUE;

        public LevelSliceOp(SKT_OP_ID ID, WorkspaceController wc) : base(ID, wc)
        {
            _navOp = new Nav3dOp(_wc);
            // The navigation op must point back here before it becomes _nextEditOp; the hand-offs
            // in LButtonDown and MouseMove repeat these two assignments.
            _navOp.SetNextOp(this);
            _nextEditOp = _navOp;
            _selPrim = new CamSel(_wc.GetDoc());
            _smartComponents = new Dictionary<SktID, SmartTagComponent>();

            var level = _wc.GetCurrentLevel();
            _prim = new LevelSlicePrim(SKT_EP_TYPE.ELTWORK, _wc.GetDoc(), level, _wc.GetView());
            // The base slice marks the current level's floor and is the starting elevation
            // ApplyLevelSlices reads through GetBaseSlice.
            double baseFloorElevation = level.FloorElev;
            (_prim as LevelSlicePrim).AddBaseElevationSlice(_wc.GetView(), baseFloorElevation);
        }

        /// <summary>
        /// Undoes the wire rendering that MakeCurrent enables and clears the icons that the smart
        /// tags leave on the render engine.
        /// </summary>
        public override void Finish()
        {
            _wc.GetView().SetExtDisplayFlag((uint)DisplayFlagsExt.EXT_WIRE_RENDER, false);
            (_wc.Engine as IRenderSketch)?.IconsClear();
        }

        /// <summary>
        /// Turns on wire rendering so slices show through the model, and refreshes slice
        /// measurements before the base class activates the op.
        /// </summary>
        public override void MakeCurrent(bool current)
        {
            _wc.GetView().SetExtDisplayFlag((uint)DisplayFlagsExt.EXT_WIRE_RENDER, true);
            if (_prim != null)
            {
                (_prim as LevelSlicePrim).GetMeasurements(_wc.GetView());
            }
            base.MakeCurrent(current);
        }
        #region EditOp interface overrides
        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // While keyboard entry is active, the click is swallowed without touching slices or
            // navigation.
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            if (_prim == null)
            {
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            // Hover runs first so the smart tags and the temporary-slice flag reflect the click
            // position, not the last mouse move.
            DoHover(info);

            if (GetSmartTags().LButtonDown(info))
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            LevelSlicePrim lsPrim = _prim as LevelSlicePrim;
            // With no temporary slice under the cursor, the click belongs to navigation; the
            // returned flags end this op with the event left over and the navigation op as next
            // op.
            if(!lsPrim.DisplayTempLevelSlice)
            {
                _navOp.SetNextOp(this);
                _nextEditOp = _navOp;
                return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_LEFTOVER | UiCore.EDIT_OP_RET.OPR_NEXTOP;
            }
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Commits a slice on release: smart-tag clicks are resolved first, and only a displayed
        /// temporary slice reaches EndDrag.
        /// </summary>
        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            LevelSlicePrim lsPrim = _prim as LevelSlicePrim;
            if (lsPrim == null)
            {
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            // The undo point is pushed before any change; it is popped again only when EndDrag
            // fails.
            _wc.AddUndo();
            
            SmartTagComponent smartTags = GetSmartTags();
            if (smartTags.LButtonUp(info))
            {
                ImageTags? tag = smartTags.LastResponder.ID as ImageTags?;
                if(!tag.HasValue)
                {
                    return EDIT_OP_RET.OPR_SUCCESS;
                }
                
                switch(tag.Value)
                {
                    // When we select the properties tag, the handler for the tag will be called which shows the properties window.
                    case ImageTags.Properties:
                        {
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }

                    // When we select the delete tag, the handler for the tag will be called which deletes the slice, we want to exit if we do this on the last slice.
                    case ImageTags.Delete:
                        {
                            // The delete handler has already run inside smartTags.LButtonUp, so a
                            // count of zero here means the last slice was just removed and the op
                            // ends.
                            if(lsPrim.SliceCount == 0)
                            {
                                return EDIT_OP_RET.OPR_DONE;
                            }
                            else
                            {
                                return EDIT_OP_RET.OPR_SUCCESS;
                            }
                        }

                    default:
                        {
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                }
            }

            // Nothing is shown to commit, so the release is a no-op.
            if (!lsPrim.DisplayTempLevelSlice)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            DoHover(info);
            PointD endDragPt = PointD.Origin;

            // A failed drag end discards the undo point pushed above, leaving the undo history as
            // it was.
            if (!_prim.EndDrag(_wc.GetView(), ref endDragPt))
            {
                _wc.PopUndo();
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }
    
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Repaints on every move, except that a drag starting off the smart tags is passed to the
        /// navigation op.
        /// </summary>
        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_prim == null)
            {
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            //if the mouse is near the smarttag go back to default
            bool onSmartTag = GetSmartTags().IsPointInside(info.PosWin);
            // A drag off the tags means the user is navigating; starting it over a tag leaves tag
            // handling here.
            if(info.IsLButtonDown() && !onSmartTag)
            {
                _navOp.SetNextOp(this);
                _nextEditOp = _navOp;

                _navOp.Activate();
                // The navigation op is activated and sent this button-down so it starts its drag
                // from the current point rather than missing the press.
                _navOp.LButtonDown(info, usePtAs);
                return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER | EDIT_OP_RET.OPR_NEXTOP;
            }
            DoHover(info);
            _wc.SendUINotification(UINotification.PAINT);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Turns the placed slices into new levels, one DoNextSlice call per slice, then clears
        /// every slice; an early return skips the cleanup.
        /// </summary>
        public void ApplyLevelSlices()
        {
            if(_prim == null)
            {
                return;
            }

            _wc.AddUndo();

            LevelSlicePrim lsPrim = _prim as LevelSlicePrim;
            int sliceCount = lsPrim.SliceCount;

            // No level slices were created, at a minimum we need to create one.
            // We to find the lowest top elevation above the base level, then create a slice at that height.
            if (sliceCount == 0)
            {
                // If the level has no StdRoof2 children, lowestHeight stays Double.MaxValue and
                // that value goes to AddLevelSlice.
                double lowestHeight = Double.MaxValue;
                foreach(StdRoof2 roof in _wc.GetCurrentLevel().ChildrenOfType<StdRoof2>())
                {
                    // Top of a roof's lowest point; e.g. a roof with BaseElev 8 and min height 2
                    // gives 10, which beats a roof giving 12.
                    double roofHeight = roof.BaseElev + roof.GetMinHeight();

                    if(SktMathExt.LT(roofHeight, lowestHeight))
                    {
                        lowestHeight = roofHeight;
                    }
                }

                lsPrim.AddLevelSlice(_wc.GetView(), lowestHeight);
                sliceCount++;
            }

            //iteratively splits the house into more levels, according to at what heights the given slices are
            Level level = _wc.GetCurrentLevel();
            LevelSlice baseSlice = lsPrim.GetBaseSlice();
            if(baseSlice == null)
            {
                return;
            }

            double currentLevelElevation = baseSlice.Elevation;
            double currentJoistHeight = baseSlice.JoistHeight;
            // Loops sliceCount times, a count taken before any slice is removed.
            for (int index = 0; index < sliceCount; index++)
            {
                // Index 0 is read on each pass because DoNextSlice sorts the slices and, on most
                // of its paths, removes the current slice, so the next one moves to the front.
                LevelSlice nextSlice = lsPrim.GetSlice(0);
                if (nextSlice == null)
                {
                    return;
                }
                double lowestElevation = nextSlice.Elevation;
                double joistheight = nextSlice.JoistHeight;

                // Each call receives the previous slice's elevation and joist height; the first
                // call gets the base slice's, e.g. floor 0, then a slice at 120 becomes the next
                // start.
                DoNextSlice(level, currentLevelElevation, currentJoistHeight);

                currentLevelElevation = lowestElevation;
                currentJoistHeight = joistheight;
            }
            
            // Clean up the slices once we are done.
            lsPrim.CleanUpAllSlices();
        }

        // Draws what has happen due to changes.
        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            if (_prim == null)
            {
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            // Draw order puts the dragged temporary slice first, then its measurements, then the
            // smart tags on top.
            DisplayParams dp = new DisplayParams(1u, _wc.GetView(), _wc.Engine);
            _prim.DisplayDrag(dp);
            _prim.GetMeasurementsList().Display(dp);
            GetSmartTags().Display(dp, info);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// A smart tag under the cursor sets its own pointer; otherwise cursor 1 is set and the
        /// base class applies it.
        /// </summary>
        public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
        {
            if (GetSmartTags().SetPointer(info))
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            _cursorID = 1;
            return base.SetPointer(info);
        }
        #endregion

        #region Event Handling
        
        /// <summary>
        /// Hit-tests under the cursor and decides whether a temporary slice is shown, where it sits
        /// and which cursor applies.
        /// </summary>
        private void DoHover(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            TypeIDs blackList = new TypeIDs();

            dp.view.ConfigureRenderEngine(dp.engine);

            _cursorID = 1;
            var p = ConvertPoint(info, PT_USE_TYPE.PT_NORMAL);

            // The attach reference is cleared and the blacklist left empty, so every object type
            // can be a selection candidate.
            dp.attachRef.@var = "";
            _selPrim.Select(dp, ref p, blackList);
            dp.view.ClearHighlightedObjs();

            Base obj = _selPrim.GetFirstCandidate();
            var onSmartTag = GetSmartTags().MouseLocation(info);
            // Hovering a smart tag leaves the temporary slice and cursor unchanged, so the tag can
            // be clicked.
            if (!onSmartTag)
            {
                // When we find an eligible object, we want to make a temporary Level Slice that is associated with the object.
                if (obj != null && (obj.IsA(TypeID.ExteriorSurface) ||
                                    obj.IsA(TypeID.WallOpening) ||
                                    obj.IsA(TypeID.MaterialShape)))
                {
                    SetDefaultCursor();
                    PointD hitPt = _selPrim.GetFirstCandidateIntersectPt();
                    // Without Shift the hit height snaps to the prim's best snap height; holding
                    // Shift keeps the raw intersection height.
                    if (!_shiftKeyDown)
                    {
                        double height = (_prim as LevelSlicePrim).GetBestSnapHeight(hitPt);
                        hitPt = hitPt.SetZ(height);
                    }
                    _prim.DragTo(dp.view, ref hitPt);
                    (_prim as LevelSlicePrim).DisplayTempLevelSlice = true;
                }
                // No temporary slice needed, but we want to show temporary slice if the mouse is over an existing one.
                else if (IsPointInTopSlice(dp, info.PosWin))
                {
                    SetDefaultCursor();
                    (_prim as LevelSlicePrim).DisplayTempLevelSlice = true;
                }
                else
                {
                    // Leaving every eligible target hides the temporary slice once and moves the
                    // current slice back to the top.
                    _cursorID = (int)RC.SketchCursors.CROSSHAIR;
                    // We no longer need to display a temporary slice since we are not over anything eligible.
                    if ((_prim as LevelSlicePrim).DisplayTempLevelSlice)
                    {
                        (_prim as LevelSlicePrim).DisplayTempLevelSlice = false;
                        (_prim as LevelSlicePrim).SetCurrentSliceToTop(_wc.GetView());
                    }
                }
            }
        }
        
        /// <summary>
        /// Tests whether a screen point falls inside the footprint of the current slice, counting
        /// only when the active slice is the top one.
        /// </summary>
        private bool IsPointInTopSlice(DisplayParams dp,PointD screenPt)
        {
            if (_prim == null || !(_prim as LevelSlicePrim).IsActiveSliceAtTop)
            {
                return false;
            }

            // This point will be in world coordinates.
            BoundingCube bCube = (_prim as LevelSlicePrim).GetCurrentSliceBounds();

            if (!bCube.IsEmpty())
            {
                // The footprint is the bounds' XY rectangle at the lowest Z; each corner is
                // projected to screen space so it can be compared with the window point.
                Polygon pg = bCube.GetPolygonXY(bCube.Lo.Z);
                for (int i = 0; i < pg.Count; i++)
                {
                    pg[i] = dp.engine.Project(pg[i]);
                }
                return pg.IsPtInside(screenPt);
            }

            return false;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds one new level above lowestElevation from the next slice, then lowers the roofs it
        /// moved; most outcomes end by removing the current slice.
        /// </summary>
        private void DoNextSlice(Level originalLevel, double lowestElevation, double joistHeight)
        {
            LevelSlicePrim levelSlice = _prim as LevelSlicePrim;
            if (levelSlice == null)
            {
                return;
            }
            // Sorting first makes the "next level" queries below refer to the lowest remaining
            // slice.
            levelSlice.SortLevelSlices();
            StdRoof2s newLevelRoofs;
            ExteriorSurfaces newLevelExSurfs;
            bool hasExteriorSurfaces = levelSlice.GetNextLevelSliceExSurfs(out newLevelExSurfs);

            // If there are no roofs on the next level, simply delete the slice.
            if (!levelSlice.GetNextLevelSliceRoofs(out newLevelRoofs) && !hasExteriorSurfaces)
            {
                levelSlice.RemoveCurrentSlice();
                return;
            }

            double minceilingHeight;
            double maxceilingHeight;

            // If either value can't be read, the method returns without removing the slice.
            if (!levelSlice.GetNextLevelSliceElevation(out minceilingHeight) || !levelSlice.GetNextLevelSliceJoistHeight(out maxceilingHeight))
            {
                return;
            }

            // Ceiling height is the next slice's elevation less its joist height less this level's
            // elevation, e.g. 120 - 12 - 0 = 108.
            double joistSeparation = minceilingHeight - maxceilingHeight;
            double finalCeilingHeight = joistSeparation - lowestElevation;
            DimDefs dim = DimDefs.GetDimDef(_wc.IsMetric);

            // Too low a ceiling drops the slice with no new level; too high a ceiling is clamped
            // to the maximum below.
            if (finalCeilingHeight < dim.MinCeilingHeight)
            {
                levelSlice.RemoveCurrentSlice();
                return;
            }

            if(dim.MaxCeilingHeight < finalCeilingHeight)
            {
                finalCeilingHeight = dim.MaxCeilingHeight;
            }

            Namespace names, codes;
            _wc.GetLevelNamesAndCodes(out names, out codes);

            // The number in the name is the literal 1; Uniquify then changes the name if it
            // clashes with an existing level name.
            string levelName = $"{RC.GetStr("LEVEL")} {1}";
            names.Uniquify(ref levelName);
            names.Add(levelName);

            // The joist height stored is the one passed in from the previous slice, not the next
            // slice's.
            LevelData levelData = new LevelData(levelName, finalCeilingHeight, joistHeight);
            
            // Moves the walls onto the next level.
            Level newLevel;
            double maxLeftSep;

            Polygons polys = _wc.GetCurrentLevel().GetExteriorWallPolysFromRoofs(newLevelRoofs, out maxLeftSep);
            
            // Removing from both lists at the same index keeps each polygon paired with its roof,
            // and i-- rechecks the item that shifted into place.
            for(int i = 0; i < polys.Count; i++)
            {
                // Filter polygons so any with three or less points don't get submitted to the CreateLevelFromTemplate function.
                if (polys[i].Count <= 3)
                {
                    polys.RemoveAt(i);
                    newLevelRoofs.RemoveAt(i);
                    i--;
                }
            }

            //add the exterior surfaces
            foreach (Polygon poly in _wc.GetCurrentLevel().GetExteriorWallPolysFromExSurfs(newLevelExSurfs))
            {
                // Exterior-surface polygons are appended after the roof ones and use the same
                // more-than-three-points rule, with no roof paired to them.
                if(poly.Count > 3)
                    polys.Add(poly);
            }

            WorkspaceController wc = _wc as WorkspaceController;
            // A failed cast or failed generation drops the slice without changing the level or
            // roofs.
            if (wc == null || !wc.GenerateLevelWithRooms(levelData,
                                                        polys,
                                                        lowestElevation,
                                                        codes,
                                                        out newLevel))
            {
                levelSlice.RemoveCurrentSlice();
                return;
            }

            // To get the height where we want the base elevation of the original level to be we need to subtract the new final ceiling height on the base level's roofs.
            // We already did this for the new level with the call to GenerateLevelWithRooms passing in lowestElevation.
            foreach (StdRoof2 roof in newLevelRoofs)
            {
                // Roofs moved to the new level lose the new ceiling height from their wall height,
                // e.g. a wall height of 130 with a 108 ceiling leaves 22.
                roof.RoofWallHeight -= levelData.CeilingHeight;
                roof.Dirty = true;
            }
            
            Document doc = _wc.GetDoc();
            // Wall surfaces of the original level are refreshed after its roofs were lowered.
            new UpdateWallSurfacesProcessor(false, originalLevel.ID ).Process(doc);

            // The follow-up updates and the UI exchange run only when openings were copied; the
            // slice is removed either way.
            if (originalLevel.CopyWallOpeningsToLevel(newLevel, lowestElevation, minceilingHeight))
            {
                foreach(Wall wall in newLevel.GetWalls(false))
                {
                    wall.UpdateOpenings();
                }

                new UpdateWallSurfacesProcessor(true, newLevel.ID).Process(doc);
                new UpdateAlgorithmProcessor().Process(doc);
                newLevel.UpdateFlooring();
                new UpdateGroupingProcessor(null).Process(doc);
                doc.SetModified(true);
                doc.Host.UIExchangeFromSketch();
            }
            levelSlice.RemoveCurrentSlice();
        }

        private LevelSlicePrim GetLevelSlicePrim()
        {
            return _prim as LevelSlicePrim;
        }

        /// <summary>
        /// Builds a fresh tag container on each call, so tag positions follow the current
        /// projection; with no prim or engine a no-op component is returned.
        /// </summary>
        private SmartTagComponent GetSmartTags()
        {
            LevelSlicePrim lp = GetLevelSlicePrim();
            if (lp == null || _wc.Engine == null)
            {
                //nothing to show, why even continue?
                return new NoOpSmartTagComponent(_wc);
            }
            
            View view = _wc.GetView();

            //always show smart tags when this is the active op
            SmartTagContainer tagContainer = new SmartTagContainer(_wc);

            // The older UI builds a new strip container per slice on each call; the newer one
            // reuses cached ribbons.
            if (!UseNewTexturesUI(_wc))
            {
                for (int index = 0; index < lp.SliceCount; index++)
                {
                    if (lp.GetLevelSliceHotSpot(view, index, out PointD worldAnchorPt))
                    {
                        LevelSlice slice = lp.GetSlice(index);
                        PointD screenAnchorPt = _wc.Engine.Project(worldAnchorPt);

                        //tool tags to pop up on hover
                        SmartTagContainer container = new SmartTagContainer(_wc, new StripLayoutEngine(24, 12, true));
                        // Shifts the tags 12 pixels left and up from the projected hot spot.
                        PointD offset = new PointD(-12, -12, 0);

                        container.ScreenAnchor = screenAnchorPt + offset;

                        var l = new SmartTagObject(ImageTags.Delete, _wc, ImageTags.Delete, "tab.stop.png", 14, RC.SketchCursors.DEL);
                        l.SetMouseOverHandler(GetSmartTagActionTurnOffTempLevelSlice(view));
                        l.SetMouseLButtonUpHandler(GetDeleteAction(slice.ID, view));
                        container.Add(l);

                        var p = new SmartTagObject(ImageTags.Properties, _wc, ImageTags.Properties, "ToolBars.MainToolBar.properties24.png", 24, RC.SketchCursors.ARROW);
                        p.SetMouseOverHandler(GetSmartTagActionTurnOffTempLevelSlice(view));
                        p.SetMouseLButtonUpHandler(GetPropertiesAction(slice.ID));
                        container.Add(p);

                        tagContainer.Add(container);
                    }
                }
            }
            else
            {
                for (int index = 0; index < lp.SliceCount; index++)
                {
                    LevelSlice slice = lp.GetSlice(index);
                    // The ribbon is fetched or created even when the slice has no hot spot, so it
                    // stays cached for later calls.
                    SmartTagRibbon ribbon = FindOrCreateSmartTagRibbon(slice);

                    if(lp.GetLevelSliceHotSpot(view, index, out PointD worldAnchorPt))
                    {
                        PointD screenAnchorPt = _wc.Engine.Project(worldAnchorPt);
                        PointD offset = new PointD(-12, -12, 0);
                        ribbon.ScreenAnchor = screenAnchorPt + offset;
                        // A ribbon that already has children is repositioned only; an empty one
                        // gets its delete and properties tags once.
                        if (ribbon.ChildrenCount > 0)
                        {
                            ribbon.UpdateComponentPositions();
                            tagContainer.Add(ribbon);
                        }
                        else
                        {
                            var d = new SmartTagObject(ImageTags.Delete,
                                                        _wc,
                                                        ImageTags.Delete,
                                                        "ToolBars.MainToolBar.delete24.png",
                                                        24,
                                                        RC.SketchCursors.DEL, ribbon);
                            d.SetMouseOverHandler(GetSmartTagActionTurnOffTempLevelSlice(view));
                            d.SetMouseLButtonUpHandler(GetDeleteAction(slice.ID, view));
                            ribbon.Add(d);

                            var p = new SmartTagObject(ImageTags.Properties,
                                                        _wc,
                                                        ImageTags.Properties,
                                                        "ToolBars.MainToolBar.properties24_new.png",
                                                        24,
                                                        RC.SketchCursors.ARROW, ribbon);
                            p.SetMouseOverHandler(GetSmartTagActionTurnOffTempLevelSlice(view));
                            p.SetMouseLButtonUpHandler(GetPropertiesAction(slice.ID));
                            ribbon.Add(p);

                            tagContainer.Add(ribbon);
                        }
                    }
                }
            }
            return tagContainer;
        }

        /// <summary>
        /// Returns the cached ribbon for the slice, creating and storing one on first use.
        /// </summary>
        private SmartTagRibbon FindOrCreateSmartTagRibbon(LevelSlice slice)
        {
            SmartTagRibbon ribbon = null;
            if(_smartComponents.TryGetValue(slice.ID, out SmartTagComponent c))
            {
                ribbon = c as SmartTagRibbon;
            }

            if(ribbon == null)
            {
                ribbon = new SmartTagRibbon(_wc, SMART_TAG_RIBBON_COLOR, 8.0, 12.0, true);
                _smartComponents.Add(slice.ID, ribbon);
            }

            return ribbon;
        }

        /// <summary>
        /// Mouse-over handler that hides the temporary slice while a tag is hovered, so the tag
        /// doesn't commit a slice.
        /// </summary>
        private SmartTagActionImpl GetSmartTagActionTurnOffTempLevelSlice(View view)
        {
            return new SmartTagActionImpl((SmartTagObject tag, UIInfo info) =>
            {
                LevelSlicePrim slicePrim = GetLevelSlicePrim();
                if (slicePrim == null || slicePrim.DisplayTempLevelSlice == false)
                {
                    return;
                }

                slicePrim.DisplayTempLevelSlice = false;
                slicePrim.GetMeasurements(view);
            });
        }

        /// <summary>
        /// The handler finds the slice by the ID captured here, so it acts on that slice even after
        /// the list is re-sorted.
        /// </summary>
        private SmartTagActionImpl GetDeleteAction(SktID sliceID, View view)
        {
            return new SmartTagActionImpl((SmartTagObject tag, UIInfo info) =>
            {
                LevelSlicePrim slicePrim = GetLevelSlicePrim();
                if (slicePrim == null)
                {
                    return;
                }

                slicePrim.DeleteSlice(sliceID);
                slicePrim.DisplayTempLevelSlice = false;
                slicePrim.GetMeasurements(view);
                (_wc.Engine as IRenderSketch)?.IconsClear();
            });
        }

        /// <summary>
        /// Selects the slice so the properties window shows it, and opens the window at the tag's
        /// screen anchor.
        /// </summary>
        private SmartTagActionImpl GetPropertiesAction(SktID sliceID)
        {
            return new SmartTagActionImpl((SmartTagObject tag, UIInfo info) =>
            {
                LevelSlicePrim slicePrim = GetLevelSlicePrim();
                if (slicePrim == null)
                {
                    return;
                }

                LevelSlice slice = slicePrim.GetSlice(sliceID);
                _wc.ClearSelections();
                _wc.AddSelection(slice);
                _wc.SendUINotification(UINotification.SHOW_PROPS, tag.ScreenAnchor);
            });
        }
        #endregion
    }
}
