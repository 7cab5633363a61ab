/*
 * Draws a room in plan and camera views, hit-tests it for selection, supplies its edit handles,
 * keeps its area label current, and copies, transforms and reads its data. PlanDisplay draws the
 * interior polygon, then walls, subroom sectors and contained shapes, then ceiling ridge lines and
 * the area label. CameraDisplay builds the RenderList only when it is empty, then renders floor,
 * slab sides and ceiling from it. CopyFrom and Transform clear that list so the next camera draw
 * rebuilds it from the new _interiorPoly. Read fills the fields and keeps the ceiling height in
 * _baseCeilingHeight, and ConvertChildren later hands that value to CeilingHeight.
 */
using System;
using System.Collections.Generic;

using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

using Newtonsoft.Json;

namespace Sketch.Busi
{
public partial class Room : Group, ICanHostShape

    {
        /// <summary>
        /// Version thresholds that Read compares with Version: files at 108 or later carry ceiling
        /// and floor colors and texture IDs, and of those, files below 121 store colors that must
        /// go through BgrToArgb.
        /// </summary>
        const int ATTR_CEILING_COLOR_AND_TEXTURE_ADDED = 108;
        const int ATTR_ARGB = 121;

        // IComposite

        public override void PlanDisplay(DisplayParams dp)
        {
            // A hidden room returns before anything is drawn, so the ceiling lines, the area label
            // and base.PlanDisplay are skipped too.
            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (viewMode == SelectiveViewMode.HIDE)
                return;
            RenderFillType fillType;
            // Highlighting comes either from the call's own display flags or from the view's
            // highlight-rooms-and-roofs flag; a highlighted room gets z order 0, any other room
            // gets 2.
            bool highlight = SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayParams.DISP_FLAGS.DF_HIGHLITE) ||
                dp.view.IsDisplayFlagOn((uint)View.DISPLAY_FLAGS.DISP_FLG_HIGHLIGHT_ROOMS_AND_ROOFS);
            dp.engine.SetZOrder(highlight ? 0 : 2);

            // The Cage gets two actions, one setting the engine's current object ID to this room
            // and one resetting it to 0 with an empty name, so the floor, walls and shapes drawn
            // in the block are tagged with this room; the ceiling and label drawn below are
            // outside it.
            using (new Cage(() => { dp.engine.SetCurrentObjectID((long)ID, "room"); }, () => { dp.engine.SetCurrentObjectID(0, ""); }))
            {

                DrawingProps props = viewMode == SelectiveViewMode.OUTLINE ? DrawingProps.ROOM : DrawingProps.ROOM;

                // If StandardSetDrawProps returns false, nothing in this block is drawn: no floor,
                // walls, sectors or shapes.
                if (StandardSetDrawProps(dp, (int)props, out fillType))
                {
                    // Outline mode forces RFT_NONE, and the check just below then skips the floor
                    // and the walls as well, not only the fill.
                    if (viewMode == SelectiveViewMode.OUTLINE)
                        fillType = RenderFillType.RFT_NONE;

                    if (fillType != RenderFillType.RFT_NONE)
                    {
                        dp.engine.SetFillAlpha(200);
                        // The textured draw goes first; it returns false when there is no floor
                        // texture or the view's texture-for-floors flag is off, and the fallback
                        // then uses TextureOrColorPolygon for a nonzero texture ID and a plain
                        // polygon for ID 0.
                        if (!DrawTexturedPlanDisplay(dp, _interiorPoly, null))
                        {
                            var textureID = GetFloorTextureID(dp.view);
                            if (textureID != 0)
                            {
                                dp.view.TextureOrColorPolygon(dp.engine, _interiorPoly, fillType, textureID); 
                            }
                            else
                            {
                                dp.engine.Polygon(_interiorPoly, fillType); // Polygon already handles fill/outline color.
                            }
                        }

                        // Draw walls
                        if (SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayParams.DISP_FLAGS.DF_PLAN_2D_WALLS))
                        {
                            // Draw walls in room
                            foreach (Wall w in GetWalls())
                                w.PlanDisplay(dp);
                            // Draw walls in subroom
                            foreach (Sector sector in GetLevel().GetSectors())
                            {
                                // Sectors on this level whose ContainGroupID is this room's ID
                                // count as its subrooms; the sector and then each of its walls are
                                // drawn, and sectors of other rooms are skipped.
                                if (sector.ContainGroupID != ID)
                                    continue;
                                sector.PlanDisplay(dp);
                                foreach (Wall w in sector.GetWalls())
                                    w.PlanDisplay(dp);
                            }
                            // Draw shapes in room and subroom.
                            foreach (Shape shape in ShapeIterator.GetShapesContainedByGroup(this))
                                shape.PlanDisplay(dp);
                        }
                    }
                }

            }

            // Draw Ceiling
            if (_ceilingType == CeilingTypeID.TRAY_CEILING)
            {
                // Ceiling drawing runs after the object-ID block and does not depend on the floor
                // fill type, so it also happens in outline mode.
                DrawTrayCeiling(dp);
            }
            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
            {
                // In outline mode the ridge is drawn with whatever draw props are current;
                // otherwise it is drawn only when StandardSetDrawProps with props 0 succeeds.
                if (viewMode == SelectiveViewMode.OUTLINE || StandardSetDrawProps(dp, 0, out fillType))
                {
                    PeakedCeiling ceiling = GetPeakedCeiling();
                    dp.engine.SetLineWidth(1.0);
                    dp.engine.Line(ceiling.Ridge);
                }
            }
            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
            {
                if (viewMode == SelectiveViewMode.OUTLINE || StandardSetDrawProps(dp, 0, out fillType))
                {
                    // An attic ceiling has two ridge lines, near and far, both drawn at line width
                    // 1.0.
                    AtticCeiling ceiling = GetAtticCeiling();
                    dp.engine.SetLineWidth(1.0);
                    dp.engine.Line(ceiling.NearRidge);
                    dp.engine.Line(ceiling.FarRidge);
                }
            }

            // Draw label and children-labels
            Lbl areaLabel = GetAreaLabel();

            // The area label follows Spec.ShowRoomAreas on each plan draw: it is created when
            // missing and refreshed while the spec is on, and detached when the spec is off.
            if (IsOn(Spec.ShowRoomAreas))
            {
                if (areaLabel == null)
                    areaLabel = CreateAreaLabel();

                UpdateAreaLabel(dp, areaLabel);
            }
            else
            {
                if (areaLabel != null)
                    DeleteAreaLabel(areaLabel);
            }

            // base.PlanDisplay runs after all room-specific drawing and also after the area label
            // text has been updated.
            base.PlanDisplay(dp);
        }

        /// <summary>
        /// Draws the textured plan display.
        /// </summary>
        /// <param name="dp">The dp.</param>
        /// <param name="poly">The poly.</param>
        /// <param name="tess">The tess.</param>
        /// <returns></returns>
        private bool DrawTexturedPlanDisplay(DisplayParams dp, Polygon poly, TessInfo tess)
        {
            // Returns true only when something was actually drawn. The texture ID, turned into a
            // string, is the image key, and the view zoom is passed on. A polygon wins over a
            // tessellation; PlanDisplay passes tess as null, so it always takes the polygon path.
            int textureId = GetFloorTextureID(dp.view);
            if (textureId == 0 || !dp.view.IsExtDisplayFlagOn((uint)View.DISPLAY_FLAGS.EXT_DISP_FLG_USE_TEXTURE_FOR_FLOORS))
                return false;

            string image = textureId.ToString();
            double zoom = dp.view.GetZoom();

            if (poly != null)
            {
                dp.engine.ImagePolygon(poly.GetPoints(), poly.Count, 0, zoom, image);
                return true;
            }

            if (tess != null)
            {
                // Each triangle of the tessellation is drawn as its own image polygon with the
                // same image and zoom.
                for (int i = 0, n = tess.TriangleCount; i < n; ++i)
                {
                    tess.GetTriangle(i, out Polygon p);
                    dp.engine.ImagePolygon(p.GetPoints(), p.Count, 0, zoom, image);
                }
                return true;
            }

            return false;
        }

        // IBase
        public override void CameraDisplay(DisplayParams dp)
        {
            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (viewMode == SelectiveViewMode.HIDE)
                return;

            // The RenderList is built only when empty; CopyFrom and Transform clear it, so moving
            // or copying a room rebuilds it here.
            if (RenderListIsEmpty())
                FillRenderList(dp.view); // One RenderList can be one Interior Floor Surface = Level's Floor + SubGroup's Floors.

            // Was-rendered marks are reset only when no reset has been done yet, so a list shared
            // by several surfaces is not reset again.
            if (!RenderList.ResetWasRenderedAlreadyCalled())
                RenderList.ResetWasRendered();

            bool drawWithZoneColor = ShouldDrawWithZoneColor();

            // Wireframe view or outline mode draws every part without fill; otherwise every part
            // is filled.
            RenderFillType fillType = dp.view.IsDisplayFlagOn((uint)View.DISPLAY_FLAGS.DISP_FLG_WIREFRAME) || viewMode == SelectiveViewMode.OUTLINE
                ? RenderFillType.RFT_NONE : RenderFillType.RFT_FILL;

            {
                // Floor
                DrawProps.GetDrawProp(viewMode == SelectiveViewMode.OUTLINE ? DrawingProps.ROOM : DrawingProps.ROOM).SetProps(dp.engine);

                // The fill color is set in order of precedence: floor color, then concrete color
                // for both pen and fill, then zone color, and SetHighlightColorCamera is applied
                // last.
                dp.engine.SetFillColor(_floorColor);

                if (this.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_CONCRETE);
                    dp.engine.SetFillColor(SysCore.STDCOLOR_CONCRETE);
                }

                if (drawWithZoneColor)
                    dp.engine.SetFillColor(GetZoneColor());
                SetHighlightColorCamera(dp.engine, dp.view, ID);

                if (!dp.view.IsDisplayFlagOn((uint)DisplayFlags.HIDE_FLOOR_SURFACES))
                {
                    // Render index 0 is the floor surface, skipped when the view hides floor
                    // surfaces; the slab and ceiling below are still drawn.
                    RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, fillType);
                }


                // Cast Beams. Draw the slab form a clone region.  because 
                // RenderList and DebugDraw doesn't have StandAlone_Line and StandAlone_Polygon,
                // so Polygon was drawn separated from RenderList.
                if (this.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    // A concrete floor also renders the bottom-side index and then one quad per
                    // polygon side, joining each side to the matching side of a copy shifted by
                    // -SlabThickness in z. For a side from P0 to P1 and thickness 100, the quad is
                    // P0, P1, then P1 and P0 lowered by 100.
                    RenderList.Render((int)SubGroupRenderIndex.BOTTOM_SIDE, dp.engine, dp.view.DisplayFlagsValue, fillType);

                    Polygon topPolygon = new Polygon(_interiorPoly);
                    PointD offsetVector = new PointD(0, 0, -SlabThickness);
                    topPolygon.Translate(offsetVector);

                    for (int i = 0; i < _interiorPoly.Count; i++)
                    {
                        LineSeg line = _interiorPoly.GetSide(i);
                        LineSeg topLine = topPolygon.GetSide(i);
                        // The quad's points run along the original side and back along the shifted
                        // side, so GetSurfaceNormal gives a normal for that side face.
                        Polygon poly = new Polygon(line.P0, line.P1, topLine.P1, topLine.P0);
                        PointD norm = poly.GetSurfaceNormal();
                        dp.engine.Polygon(poly, norm, fillType);
                    }
                }

                // Ceiling
                if (dp.view.IsDisplayFlagOn((uint)View.DISPLAY_FLAGS.DISP_FLG_SHOW_CEILINGS))
                {
                    // Ceiling fill is the zone color or _ceilingColor; a highlighted room then
                    // overrides this, and a selected one does only when it is not highlighted.
                    DrawProps.GetDrawProp(DrawingProps.CEILING_SURFACE).SetProps(dp.engine);

                    // Ceiling
                    if (drawWithZoneColor)
                        dp.engine.SetFillColor(GetZoneColor());
                    else
                        dp.engine.SetFillColor(_ceilingColor);

                    // Selected/Highlighted color takes precedence over Ceiling color
                    if (dp.view.IsObjHighlighted(ID))
                        dp.engine.SetFillColor(SysCore.STDCOLOR_HIGHLIGHT);
                    else if (dp.view.IsObjSelected(ID))
                        dp.engine.SetFillColor(SysCore.STDCOLOR_SELECTED);

                    // The top-side render index holds the ceiling surfaces, drawn only when the
                    // view shows ceilings.
                    RenderList.Render((int)SubGroupRenderIndex.TOP_SIDE, dp.engine, dp.view.DisplayFlagsValue, fillType);
                }
            }

            base.CameraDisplay(dp);
        }

        /// <summary>
        /// Returns false if the base copy fails or the source is not a Room, and then none of the
        /// room fields are copied. The render list is cleared so the copy rebuilds it from the
        /// copied polygon; _attachedRoof and _waterMitigationZoneId are copied as raw IDs, and
        /// FixupIDs is where they are passed through a Fixup.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath)) return false;
            if (!srcObj.IsA(TypeID.Room)) return false;
            Room room = (Room)srcObj;

            _walls.CopyFrom(room._walls);
            _interiorPoly.Set(room._interiorPoly);
            // _currID is reset to 0 instead of being copied from the source.
            _currID = 0;

            BasicCopyFrom(srcObj);

            RenderListClear();

            _useFlooringRollFromHere = room._useFlooringRollFromHere;
            _flooringRollFromHere = room._flooringRollFromHere;
            _layDirectionVec = room._layDirectionVec;
            _useGroupLayDirection = room._useGroupLayDirection;
            _autoELEDone = room._autoELEDone;
            _autoPLMDone = room._autoPLMDone;

            _attachedRoof = room._attachedRoof;
            _waterMitigationZoneId = room._waterMitigationZoneId;

            return true;
        }

        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // Wall IDs, the attached roof and the mitigation zone ID are remapped before the base
            // class remaps its own IDs.
            fixup.FixupIDs(_walls);
            fixup.FixupID(ref _attachedRoof);
            fixup.FixupID(ref _waterMitigationZoneId);
            base.FixupIDs(fixup);
        }


        public override void Transform(Transform transform, Base pSource)
        {
            // With a source, the polygon and roll-from-here data are first reset to the source's
            // values, so the transform is applied to the source's state and not on top of this
            // room's. The source must be a Room, or the cast throws InvalidCastException.
            if (pSource != null)
            {
                Room location = (Room)pSource;
                _interiorPoly.Set(new Polygon(location._interiorPoly));
                _flooringRollFromHere = location._flooringRollFromHere;
            }

            _interiorPoly.Transform(transform);
            // The roll point goes through Matrix.Transform and its direction through
            // TransformVector; the render list is then cleared so the camera view shows the new
            // position.
            _flooringRollFromHere.Pt = transform.Matrix.Transform(_flooringRollFromHere.Pt);
            _flooringRollFromHere.Vec = transform.Matrix.TransformVector(_flooringRollFromHere.Vec);
            RenderListClear();
            base.Transform(transform, pSource);
        }

        // ICanDisplayInPlan

        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            // Returns 1 for a hit and 0 for a miss; a point hits only when the room is selectable
            // and the point lies inside the interior polygon.
            if (!CanSelect(dp))
                return 0;

            if (!_interiorPoly.IsPtInside(pt))
                return 0;

            return 1;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            // A room with an empty interior polygon is never hit by a rectangle; otherwise any
            // overlap of the rectangle with the polygon counts.
            if (!CanSelect(dp) || _interiorPoly.Count == 0)
                return 0;


            if (!rect.Overlap(_interiorPoly))
                return 0;

            return 1;
        }

        public override bool CanSelect(DisplayParams dp)
        {
            return CanSelect(dp, false);
        }
        public override bool CanSelect(DisplayParams dp, bool lblDisplay)
        { 
            // A room cannot be selected when hidden or in outline mode, in elevation views, or
            // when the view hides the level above the floor, though that last rule does not apply
            // to a Staircase. lblDisplay is passed on to GetSelectiveViewMode.
            bool isStaircase = IsA(TypeID.Staircase);
            bool hideLevelAboveFloor = dp.view.IsDisplayFlagOn((uint)DisplayFlags.HIDE_LEVEL_ABOVE_FLOOR);

            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, lblDisplay);

            if (viewMode == SelectiveViewMode.HIDE ||
                viewMode == SelectiveViewMode.OUTLINE ||
                dp.view.Type == View.ViewType.Elevation ||
                (hideLevelAboveFloor && !isStaircase)
               )
                return false;
            return true;

        }

        public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
        {
            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            // Sector objects skip the hidden/outline check and go straight to the hit test.
            if (!IsA(TypeID.Sector))
                if (viewMode == SelectiveViewMode.OUTLINE || viewMode == SelectiveViewMode.HIDE)
                {
                    intersectPt = PointD.Origin;
                    t = 0.0;
                    return 0;
                }

            // When the RenderList is empty, CameraDisplay is run first to build it, which also
            // draws the room through dp.engine, and only then is the base hit test done.
            if (RenderListIsEmpty())
                CameraDisplay(dp);

            return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
        }

        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            // There is always a move handle; only the camera view adds the height-change handle
            // and the handles of every interior wall surface.
            bool cameraView = dp.view.Type == View.ViewType.Camera;

            EHInfos ehInfosTmp = new EHInfos();
            {
                PointD pt;

                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt);
                ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt));

                if (cameraView)
                {
                    GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, out pt);
                    ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, pt));
                    
                    var interiorWallSurfaces = GetAllInteriorWallSurfaces();
                    foreach (var wallSurface in interiorWallSurfaces)
                        wallSurface.GetEditHandleInfos(dp, ehInfosTmp);
                }


                // When both R and SF are selected, and User clicked Red EH of R. 
                // Because its EHT_MOVE position is the same as EHT_STRETCH of SF, 
                // SF's EHT_STRETCH is appended in front of R's. 
                // Then later handle hit test results gets to E_OBJ_SUBFLOOR_STRETCH on the top.
                EHInfos ehInfosAdjusted = new EHInfos(10);
                // Keeps the first handle for each pair of object ID and handle type and drops
                // later ones, so the order handles were added in decides which one survives; with
                // two move handles for the same room, only the first stays.
                foreach (EditHandleInfo eh in ehInfosTmp)
                {
                    bool found = false;
                    foreach (EditHandleInfo a in ehInfosAdjusted)
                    {
                        if (a.pObj.ID == eh.pObj.ID && a.ehType == eh.ehType)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        ehInfosAdjusted.Add(eh);
                }
                ehInfosTmp = ehInfosAdjusted;

            }
            // The result is appended to the caller's list, and true is returned in every case.
            ehInfos.AddRange(ehInfosTmp);
            return true;
        }

        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            bool cameraView = dp.view.Type == View.ViewType.Camera;

            Lbl mainLabel = GetLabel();
            pt = PointD.Origin;
            // Both handle positions are taken from the main label's move point; without a main
            // label, or if that point can't be had, the method returns false.
            if (mainLabel == null || !mainLabel.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt))
                return false;

            switch (ehType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                    if (cameraView)
                    {
                        // In the camera view the move handle is placed at the room's base height,
                        // while the plan view keeps the label's own point.
                        double floorHeightInSketchUnits = GetRoomBaseHeightInSketchUnits();
                        pt = pt.SetZ(floorHeightInSketchUnits);
                    }
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                    {
                        if (!cameraView)
                            return false;

                        double ceilingHeightInSketchUnits = GetRoomCeilingHeightInSketchUnits(false);
                        // The height-change handle exists only in the camera view, at ceiling
                        // height plus 762.0; a ceiling at 10000 puts the handle at 10762.
                        pt = pt.SetZ(ceilingHeightInSketchUnits + 762.0); // Move up by a few Inches so that it becomes more visible.
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        // ILabeled
        /// <summary>
        /// Creates the area label.
        /// </summary>
        /// <returns>The area label.</returns>
        public Lbl CreateAreaLabel()
        {
            // Returns null when room areas are off or there is no main label. If an area child
            // label already exists it is returned, so repeated calls don't add duplicates; a new
            // one copies the main label's font face and size, centered, regular style and with
            // dynamic contents.
            if (!IsOn(Spec.ShowRoomAreas))
                return null;

            Lbl mainLabel = GetLabel();
            if (mainLabel == null)
                return null;

            Lbl areaLabel = mainLabel.GetChildLabel(Lbl.LabelType.LT_ROOM_AREA);
            if (areaLabel != null)
                return areaLabel;

            areaLabel = mainLabel.AddChildObject<Lbl>();

            areaLabel.TypeOfLabel = Lbl.LabelType.LT_ROOM_AREA;
            areaLabel.IsVisible = true;
            areaLabel.DynamicContents = true;
            areaLabel.SetJustify(SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
            areaLabel.FontFace = mainLabel.FontFace;
            areaLabel.FontPtSize = mainLabel.FontPtSize;
            areaLabel.FontStyle = RenderFontStyle.REGULAR;

            return areaLabel;
        }

        /// <summary>
        /// Return the label (if any) for area.
        /// </summary>
        /// <returns>The area label.</returns>
        public Lbl GetAreaLabel()
        {
            Lbl mainLabel = GetLabel();
            if (mainLabel == null)
                return null;
            // Returns null when there is no main label or it has no LT_ROOM_AREA child.
            return mainLabel.GetChildLabel(Lbl.LabelType.LT_ROOM_AREA) as Lbl;
        }

        /// <summary>
        /// Updates the area label.
        /// </summary>
        /// <param name="dp">The dp.</param>
        public void UpdateAreaLabel(DisplayParams dp)
        {
            UpdateAreaLabel(dp, GetAreaLabel());
        }

        /// <summary>
        /// Updates the area label.
        /// </summary>
        /// <param name="dp">The dp.</param>
        /// <param name="label">The label.</param>
        public void UpdateAreaLabel(DisplayParams dp, Lbl label)
        {
            if (label == null)
                return;

            // The area comes from variable "F" and is rounded to two decimals. A subroom shows it
            // in parentheses. A main room also shows "F0" in parentheses when that variable exists
            // and F0 is LT F; for example F=120.456 and F0=100.1 give "120.46 (100.1) " followed
            // by the units.
            double f;
            GetVariable("F", out f, null, false);
            int roundTo = 2;

            string area = Math.Round(f, roundTo).ToString();
            string units = SKT_DIM_FORMAT_NEW.MakeDimUnitStr(
                (SKT_DIM_UNIT)(GetIsMetric() ? (int)SKT_DIM_UNIT.SKT_DIM_SQUARE : (int)SKT_DIM_UNIT.SKT_DIM_SQUARE)
                , roundTo);

            if (IsSubGroup())
            {
                label.Text = String.Format("({0} {1})", area, units);
            }
            else
            {
                double f0;
                if (GetVariable("F0", out f0, null, false) && f0.LT(f))
                {
                    f0 = Math.Round(f0, roundTo);
                    string areaF0 = f0.ToString();
                    label.Text = String.Format("{0} ({1}) {2}", area, areaF0, units);

                }
                else
                {
                    label.Text = String.Format("{0} {1}", area, units);

                }
            }
        }



        /// <summary>
        /// Deletes the area label.
        /// </summary>
        /// <param name="areaLabel">The area label.</param>
        public void DeleteAreaLabel(Lbl areaLabel)
        {
            // Detaches the label from its parent; it must not be null, and PlanDisplay only calls
            // it with a label it found.
            areaLabel.DisconnectFromParent();
        }

        //
        // Binary serialization
        //

        /// <summary>
        /// Reads the specified stream.
        /// The caller function has to handle read value validation
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>System.Boolean.</returns>
        public override bool Read(InStream stream)
        {

            // Fields must be read in this exact order. The ceiling height is read into a local so
            // it can be scaled before it is stored.
            double ceilingHeight = 0;

            if (!base.Read(stream))
                return false;


            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_IDS, _walls);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_HEIGHT, ref _floorHeight);

            // Enum fields are read through int temporaries and cast back, because ReadField takes
            // them by ref as ints; the value that was there before stays if the field is absent.
            int ceilT = (int)_ceilingType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CEILING_TYPE, ref ceilT);
            _ceilingType = (CeilingTypeID)ceilT;

            stream.ReadField(SketchTag.ATTR_SKT_FN_CEILING_HEIGHT, ref ceilingHeight);
            int version = Version;


            // Colors and texture IDs exist only from version 108; before 121 the colors are
            // converted from BGR to ARGB after reading.
            if (version >= ATTR_CEILING_COLOR_AND_TEXTURE_ADDED)
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_CEILING_COLOR, ref _ceilingColor);
                stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_COLOR, ref _floorColor);

                if (version < ATTR_ARGB)
                {
                    // For the old one(before ATTR_ARGB)
                    _ceilingColor = DrawProps.BgrToArgb(_ceilingColor);
                    _floorColor = DrawProps.BgrToArgb(_floorColor);
                }

                stream.ReadField(SketchTag.ATTR_SKT_FN_CEILING_TEXTURE_ID, ref _ceilingTextureID);
                stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _floorTextureID);
            }

            _renderMaterialCeiling = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_CEILING);
            _renderMaterialFloor = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_FLOOR);

            // The height is always scaled outside the simple format, and in the simple format only
            // when it is LT 127. For example, 8 becomes 8 × 1524 = 12192, and a simple-format 3000
            // stays 3000.
            if (!stream.SimpleFormat || ceilingHeight.LT(127.0))
                ceilingHeight *= 1524.0;

            _baseCeilingHeight = ceilingHeight;

            // A negative height, which stays negative after scaling, switches the ceiling type to
            // vaulted; this is decided before the tray check below.
            if (_baseCeilingHeight < 0)
                _ceilingType = CeilingTypeID.CT_VAULTED;

            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOOR_ABOVE, ref _above);

            // Tray dimensions are in the stream only for tray ceilings, so this check depends on
            // the ceiling type read above.
            if (_ceilingType == CeilingTypeID.TRAY_CEILING)
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_TRAY_CEILING_HEIGHT, ref _tray.height);
                stream.ReadField(SketchTag.ATTR_SKT_FN_TRAY_CEILING_DISTANCE, ref _tray.openingDistance);
                stream.ReadField(SketchTag.ATTR_SKT_FN_TRAY_RECESSED_DISTANCE, ref _tray.recessedDistance);
            }

            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_FRAME_ORIENT, ref _floorFrameOrient);

            // FrameFloor specified union           
            int floorConstruction = (int)_floorConstruction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_CONSTRUCTION, ref floorConstruction);
            _floorConstruction = (FloorConstructionID)floorConstruction;

            int floorCenterID = (int)_floorCenters;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FFRM_CENTERS, ref floorCenterID);
            _floorCenters = (FramingCenterID)floorCenterID;

            string floorJoists = _floorJoists;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FFRM_JOISTS, ref floorJoists);
            _floorJoists = floorJoists;

            string rimBoard = _rimBoard;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FFRM_RIM_BOARD, ref rimBoard);
            _rimBoard = rimBoard;

            string floorSheathing = _floorSheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FFRM_SHEATHING, ref floorSheathing);
            _floorSheathing = floorSheathing;

            string floorBeams = _floorBeams;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FFRM_BEAMS, ref floorBeams);
            _floorBeams = floorBeams;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FFRM_DO_BEAMS, ref _floorDoBeams);

            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_THICKNESS, ref _slabThickness);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_SLAB_IS_REINFORCED, ref _slabIsReinforced);
            string slabRebarSize = _slabRebarSize;
            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_REBAR_SIZE, ref slabRebarSize);
            _slabRebarSize = slabRebarSize;

            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_VERT_SPACING, ref _slabVertSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_HORZ_SPACING, ref _slabHorzSpacing);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_USE_ROLL_CARPET_FROM_HERE, ref _useFlooringRollFromHere);
            // The roll point, vector and negate flag are read only when the use-flag was true;
            // otherwise the existing values stay.
            if (_useFlooringRollFromHere)
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_PT, ref _flooringRollFromHere.Pt);
                stream.ReadField(SketchTag.ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_VEC, ref _flooringRollFromHere.Vec);
                stream.ReadBool(SketchTag.ATTR_SKT_FN_ROLL_CARPET_NEGATE_VEC, ref _flooringRollFromHere.NegVec);
            }

            // Flooring
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT, ref _flooringMinFillCut);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT_WIDTH, ref _flooringMinFillCutWidth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_SEAM_OVERCUT, ref _seamOverCut);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_ROOM_OVERCUT, ref _roomOverCut);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOORING_USE_SCRAP, ref _useFloorScrap);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES, ref _maxNumFillPieces);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_USE_GROUP_LAY_DIR, ref _useGroupLayDirection);
            // The lay-direction vector is read only when the room uses the group lay direction.
            if (_useGroupLayDirection)
                stream.ReadField(SketchTag.ATTR_SKT_FN_GROUP_LAY_DIR_VECTOR, ref _layDirectionVec);

            // The auto-ELE flag is present only in version 111 and later.
            if (version >= 111)
                stream.ReadBool(SketchTag.ATTR_SKT_FN_AUTO_ELE_DONE, ref _autoELEDone);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_AUTO_PLM_DONE, ref _autoPLMDone);

            stream.ReadField(SketchTag.ATTR_SKT_FN_ATTACHED_ROOF, ref _attachedRoof);

            // CastBeamsOnly
            string slabType = _castBeamBeamBlock;
            // One temporary string is reused to read the six cast-beam fields, each seeded with
            // the field's current value.
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_BEAM_BLOCK, ref slabType);
            _castBeamBeamBlock = slabType;
            slabType = _castBeamInsulation;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_INSULATION, ref slabType);
            _castBeamInsulation = slabType;
            slabType = _castBeamSlab;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_SLAB, ref slabType);
            _castBeamSlab = slabType;
            slabType = _castBeamReinforce;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_REINFORCE, ref slabType);
            _castBeamReinforce = slabType;
            slabType = _castBeamReinforceMesh;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_REINFORCE_MESH, ref slabType);
            _castBeamReinforceMesh = slabType;
            slabType = _castBeamFloorScreed;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CB_FLOOR_SCREED, ref slabType);
            _castBeamFloorScreed = slabType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_LATITUDE, ref _latitude);
            stream.ReadField(SketchTag.ATTR_SKT_FN_LONGITUDE, ref _longitude);

            stream.ReadField(SketchTag.ATTR_SKT_CARPET_START_WALL_ID, ref _carpetStartingWallID);


            // The mitigation zone ID is read as a long and cast back to SktID.
            long waterMitigationZoneId = (long)_waterMitigationZoneId;
            stream.ReadField(SketchTag.ATTR_SKT_WATER_MITIGATION_ZONE_ID, ref waterMitigationZoneId);
            _waterMitigationZoneId = (SktID)waterMitigationZoneId;

            // Once base.Read succeeds, true is returned whatever the later fields held.
            return true;
        }

        /// <summary>
        /// Converts the children.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public override bool ConvertChildren()
        {
            if (!base.ConvertChildren())
                return false;

            // After the children are converted, the label bitmap is updated and the height saved
            // by Read is passed through the CeilingHeight setter.
            UpdateLabelBitmap();

            CeilingHeight = _baseCeilingHeight;
            return true;
        }

        /// <summary>
        /// Converts the client data.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public override bool ConvertClientData()
        {
            if (!base.ConvertClientData())
                return false;


            // For documents converted from versions below 125, values that parse as integers are
            // treated as numeric IDs and replaced with text or codes; values that don't parse are
            // left unchanged. For example, a rebar size of "4" becomes the SKFM_REBAR_LABOR_DESC
            // resource string with "{0}" replaced by "4".
            if(Document.ConvertedVersion < 125)
            {
                // Convert the the slab rebar size from string to ID
                if (Int32.TryParse(SlabRebarSize, out int slabRebarSizeInt))
                {
                    string adjustedSlabRebarSize = RC.GetStr("SKFM_REBAR_LABOR_DESC").Replace("{0}", slabRebarSizeInt.ToString());
                    SlabRebarSize = adjustedSlabRebarSize;
                }

                if (Int32.TryParse(FloorJoists, out int floorJoistInt))
                    FloorJoists = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)floorJoistInt);

                if (Int32.TryParse(RimBoard, out int rimBoardInt))
                    RimBoard = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)rimBoardInt);

                if (Int32.TryParse(FloorBeams, out int floorBeamsInt))
                    FloorBeams = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)floorBeamsInt);

                // Convert the String To ID, then get the code from the ID
                if (Int32.TryParse(FloorSheathing, out int sheathingInt))
                {
                    // A sheathing ID with no code yields an empty string instead of null.
                    string floorSheathingCode = SheathingMaterial.GetCode((SheathingMaterialID)sheathingInt) ?? "";
                    FloorSheathing = floorSheathingCode;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Converts from prev loss.
        /// </summary>
        public override void ConvertFromPrevLoss()
        {
            base.ConvertFromPrevLoss();
            // After the base conversion, floor construction is reset to FLC_NONE.
            _floorConstruction = FloorConstructionID.FLC_NONE;
        }

    }
}
